/*
 * Skill reference pop-up with eight job tabs. UIHelper.AddMultiToggles sends tab changes to
 * OnTabIndexChanged with a zero-based index. Each change destroys the previous rows, scrolls back
 * to the top and clones one row per configured skill of the chosen job. HandleItem fills in the
 * skill's name and damage type. It also fills a description whose placeholders take the skill
 * factors multiplied by 20.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    /// <summary>
    /// WindowSkillInfo
    /// </summary>
    public class WindowSkillInfo : PopUpWindow
    {
        /// <summary>
        /// Rows of the current tab, kept so that the next tab change can destroy them before it
        /// builds new ones.
        /// </summary>
        private readonly List<GameObject> items = new List<GameObject>();

        public override void Awake()
        {
            LoadRes("UI/Main/Hero/UIPop_SkillInfo.prefab");

            UIHelper.AddMultiToggles(
                new Toggle[]
                {
                    UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleHero1"),
                    UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleHero2"),
                    UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleHero3"),
                    UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleHero4"),
                    UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleHero5"),
                    UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleHero6"),
                    UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleHero7"),
                    UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleHero8")
                },
                OnTabIndexChanged,
                null
            );
        }

        private void OnTabIndexChanged(int index)
        {
            foreach (var item in items)
            {
                UObjectHelper.Destroy(item);
            }

            items.Clear();

            UIHelper.GetRefComponent<ScrollRect>(gameObject, "Scroll View").verticalNormalizedPosition = 1;

            var itemBase = GOHelper.Get<GameObject>(gameObject, "Item");
            var content = UIHelper.GetRefComponent<RectTransform>(gameObject, "Content");

            // The tab index is zero-based, but the job lookup takes 1 to 8, so tab 0 maps to type
            // 1.
            var heroType = SkillsNumbericHelper.GetHeroTypeByType(index + 1);
            var skills = ConfigSkill.GetHeroSkills(heroType);
            foreach (var skill in skills)
            {
                var item = UObjectHelper.InstantiateToGameObject(itemBase);
                items.Add(item);

                item.SetActive(true);
                item.transform.SetParent(content, false);
                HandleItem(item, skill);
            }
        }

        private void HandleItem(GameObject item, Skill skill)
        {
            UIHelper.GetRefComponent<Text>(item, "Name").text = skill.Name;
            UIHelper.GetRefComponent<Text>(item, "Type").text = skill.IsMagicSkill ? "<color=#038CE6>魔法</color>" : "<color=#8C0000>物理</color>";

            // Factors are multiplied by 20 for display; for example, a Factor of 2 fills the first
            // placeholder with 40.
            var factor1 = skill.Factor * 20;
            var factor2 = skill.Factor2 * 20;

            // Desc is used as a format string, with factor1 going to placeholder 0 and factor2 to
            // placeholder 1.
            UIHelper.GetRefComponent<Text>(item, "Desc").text = string.Format(skill.Desc, factor1, factor2);
        }
    }
}
