/*
 * Skills tab listing each learned skill as a row with name, level-scaled description, level,
 * physical or magic type, icon and a level-up button. UpdateSKills rebuilds all rows and keeps
 * items and itemSkills parallel by index. CheckLevelUpCost then refreshes the level-dependent
 * texts and enables each button only when the player's coin covers the next level's cost. After a
 * level-up request succeeds, the rows are refreshed in place rather than rebuilt.
 */
using System.Collections.Generic;
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UIHeroSkillsAwakeSystem : AwakeSystem<UIHeroSkills, GameObject>
    {
        public override void Awake(UIHeroSkills self, GameObject a)
        {
            self.Awake(a);
        }
    }
    public class UIHeroSkills:UIEntity
    {
        private List<GameObject> items = new List<GameObject>();
        private RectTransform container;
        private GameObject itemBase;
        /// <summary>
        /// Skill data per row: itemSkills[i] belongs to items[i], and CheckLevelUpCost relies on
        /// that pairing.
        /// </summary>
        private List<ClientHeroSkill> itemSkills = new List<ClientHeroSkill>();
        public void Awake(GameObject go)
        {
            gameObject = go;
            container = UIHelper.GetRefComponent<RectTransform>(gameObject, "Content");
            itemBase = GOHelper.Get<GameObject>(gameObject, "Item");
            UpdateSKills();
        }

        public override void SetActive(bool value)
        {
            base.SetActive(value);
            if(value)
            {
                UpdateSKills();
            }
        }

        private void UpdateSkillsLevelCost()
        {
            for(int i = 0; i < items.Count; i++)
            {
                CheckLevelUpCost(i);
            }
        }

        public void UpdateSKills()
        {
            foreach (GameObject item in items)
            {
                UObjectHelper.Destroy(item);
            }
            itemSkills.Clear();
            items.Clear();
            
            for(int i = 0; i < Data.Skills.Skills.Count; i++)
            {
                ClientHeroSkill skill = Data.Skills.Skills[i];                
                GameObject item = itemBase.InstantiateToGameObject();
                // SetParent without the false flag keeps world position, so the scale is reset to
                // 1 afterwards.
                item.transform.SetParent(container);
                item.transform.SetLocalScale(1);
                item.SetActive(true);
                items.Add(item);
                itemSkills.Add(skill);
                HandleItem(item, skill, i);
            }
            // Runs after all rows exist, so the cost texts set in HandleItem are overwritten with
            // checked ones and the button states are set.
            UpdateSkillsLevelCost();
        }

        /// <summary>
        /// After a successful level-up every row is refreshed, since the coin left changed for all of them.
        /// </summary>
        private async XVoid LevelUpSkill(int skillId, int index)
        {
            if(await ApiHero.SkillLevelUp(skillId))
            {
                UpdateSkillsLevelCost();
            }
        }

        private void HandleItem(GameObject item, ClientHeroSkill skill, int index)
        {
            Skill config = ConfigSkill.GetHeroSkill(skill.Id);
            Text name = UIHelper.GetRefComponent<Text>(item, "Name");
            name.text = config.Name;
            Text desc = UIHelper.GetRefComponent<Text>(item, "Desc");
            if(config.Factor2 != 0)
            {
                // Descriptions scale linearly with level: a config with Factor 5 at Lv 3 formats
                // 15 into the first placeholder; the second placeholder is filled only when
                // Factor2 is nonzero.
                desc.text = string.Format(config.Desc, config.Factor * skill.Lv, config.Factor2 * skill.Lv);
            }else
            {
                desc.text = string.Format(config.Desc, config.Factor * skill.Lv);
            }

            Text level = UIHelper.GetRefComponent<Text>(item, "Level");
            level.text = $"Lv.{skill.Lv}";
            Text type = UIHelper.GetRefComponent<Text>(item, "Type");
            type.text = config.IsMagicSkill?  "<color=#038CE6>魔法</color>" : "<color=#8C0000>物理</color>";
            Image icon = UIHelper.GetRefComponent<Image>(item, "Icon");
            icon.sprite = IconsHelper.GetSkillIcon(config.Key);
            Text levelUpText = UIHelper.GetRefComponent<Text>(item, "LevelUpText");
            // The cost shown is for the next level, Lv + 1; CheckLevelUpCost recomputes it and
            // handles the maximum level.
            levelUpText.text = NumberHelper.NumToShortString(SkillEx.GetLvUpCost(config, skill.Lv+1));
            var btnLevelUp = UIHelper.GetRefComponent<LongPressButton>(item, "ButtonLevelUp");
            // Listeners are cleared before binding, so the row carries a single level-up action.
            UIActionHelper.RemoveAll(btnLevelUp.onClick);
            UIActionHelper.Add(btnLevelUp.onClick, () =>
             {
                 LevelUpSkill(skill.Id, index).Coroutine();
             });

            Text awaken = UIHelper.GetRefComponent<Text>(item, "Awaken");
            Button btnItem = item.GetComponent<Button>();
            UIActionHelper.RemoveAll(btnItem.onClick);
            // Awakening is not available: the label is emptied, and clicking the row only shows a
            // tip.
            awaken.text = string.Empty;
            UIActionHelper.Add(btnItem.onClick, () =>
            {
                Tip.Show("觉醒未开放");
            });
        }       
            

        private void CheckLevelUpCost(int i)
        {
            var skill = itemSkills[i];
            Skill config = ConfigSkill.GetHeroSkill(skill.Id);
            // Coin is read on each call, so a refresh after a level-up reflects the amount spent.
            long coin = Data.Player.Coin;
            var item = items[i];
            
            Text desc = UIHelper.GetRefComponent<Text>(item, "Desc");
            if (config.Factor2 != 0)
            {
                desc.text = string.Format(config.Desc, config.Factor * skill.Lv, config.Factor2 * skill.Lv);
            }
            else
            {
                desc.text = string.Format(config.Desc, config.Factor * skill.Lv);
            }

            Text level = UIHelper.GetRefComponent<Text>(item, "Level");
            level.text = $"Lv.{skill.Lv}";


            int levelCost = SkillEx.GetLvUpCost(config, skill.Lv + 1);
            var btnLevelUp = UIHelper.GetRefComponent<Button>(item, "ButtonLevelUp");
            Text levelUpText = UIHelper.GetRefComponent<Text>(item, "LevelUpText");

            // At SkillMaxLevel the button is disabled and shows a max-level label instead of a
            // cost.
            if (skill.Lv >= NumbericHelper.SkillMaxLevel)
            {
                btnLevelUp.interactable = false;
                levelUpText.text = "已满级";
            }
            else
            {
                // With 900 coin and a cost of 1000 the button is disabled; it turns on once coin
                // reaches 1000.
                btnLevelUp.interactable = coin >= levelCost;
                levelUpText.text = NumberHelper.NumToShortString(levelCost);
            }
        }
    }
}
