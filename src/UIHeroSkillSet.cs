/*
 * Skill queue editor that lists one row per slot of the saved skill queue. Each slot can be cycled
 * through the learned skills with previous and next buttons. Edits go to queueClone, a copy of the
 * queue, while skillIdList holds the learned skill ids in order. Save sends the copy to the server
 * only if it differs from the stored queue, then rebuilds from the returned queue. Rebuilding on
 * each activation replaces the copy, so unsaved edits are dropped when the tab is reopened.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UIHeroSkillSetAwakeSystem : AwakeSystem<UIHeroSkillSet, GameObject>
    {
        public override void Awake(UIHeroSkillSet self, GameObject go)
        {
            self.Awake(go);
        }
    }
    public class UIHeroSkillSet:UIEntity
    {
        /// <summary>
        /// Rows instantiated from itemBase, kept so the next rebuild can destroy them.
        /// </summary>
        private List<GameObject> items = new List<GameObject>();
        private RectTransform container;
        private GameObject itemBase;

        public void Awake(GameObject go)
        {
            gameObject = go;
            container = UIHelper.GetRefComponent<RectTransform>(gameObject, "Content");
            itemBase = GOHelper.Get<GameObject>(gameObject, "a0");
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "Save").onClick, () => SaveAsync().Coroutine());
            UpdateAll();
        }

        public override void SetActive(bool value)
        {
            base.SetActive(value);
            if (value)
            {
                UpdateAll();
            }
        }

        /// <summary>
        /// Editable copy of Data.Skills.SkillQueue, index for index with the rows.
        /// </summary>
        private List<int> queueClone;
        private List<int> skillIdList;

        private async XVoid SaveAsync()
        {
            var queue = Data.Skills.SkillQueue;
            bool changed = false;
            // The copy was made from the same queue, so the counts match; the first differing slot
            // is enough to send.
            for(int i = 0; i < queue.Count; i++)
            {
                if(queue[i] != queueClone[i])
                {                    
                    changed = true;
                    break;
                }
            }
            if(!changed)
            {
                // With no change, the success tip is shown without a request.
                Tip.Show("保存成功");
                return;
            }
            var result = await ApiHero.SaveQueue(Data.Hero.HeroType, queueClone);
            if(result != null)
            {
                // The server's queue replaces the stored one and the rows are rebuilt from it,
                // which also resets queueClone.
                Data.Skills.SkillQueue = result;
                UpdateAll();
                Tip.Show("保存成功");
            }
        }
        public void UpdateAll()
        {
            foreach (GameObject item in items)
            {
                UObjectHelper.Destroy(item);
            }
            items.Clear();
            skillIdList = new List<int>();
            //添加当前的技能
            var skills = Data.Skills.Skills;
            foreach (var skill in skills)
            {
                skillIdList.Add(skill.Id);
            }
            //复制技能队列
            var queue = Data.Skills.SkillQueue;
            queueClone = new List<int>();
            for (int i = 0; i < queue.Count; i++)
            {
                queueClone.Add(queue[i]);
            }
            //刷新便利
            for (int i = 0; i < queueClone.Count; i++)
            {
                GameObject item = itemBase.InstantiateToGameObject();
                item.SetActive(true);
                items.Add(item);
                // Passing false keeps the template's local layout instead of its world position.
                item.transform.SetParent(container, false);
                HandleItem(item, i);
            }
        }

        /// <summary>
        /// 刷新一条
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="index">Index.</param>
        private void HandleItem(GameObject item, int index)
        {
            Image icon = UIHelper.GetRefComponent<Image>(item, "Icon");
            int skillId = queueClone[index];
            UpdateIcon(icon, skillId);
            // Each closure captures its own icon and index, so a click edits only that slot.
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(item, "ButtonPrev").onClick, () => OnPrev(icon, index));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(item, "ButtonNext").onClick,()=> OnNext(icon, index));

        }

        private void UpdateIcon(Image icon, int skillId)        
        {
            Skill skill = ConfigSkill.GetHeroSkill(skillId);
            // Falls back to the "None" icon when no skill config is found for the id.
            icon.sprite = IconsHelper.GetSkillIcon(skill == null ? "None" : skill.Key);
        }

        private void OnPrev(Image icon, int index)
        {
            int queueSkillId = queueClone[index];
            int indexOfSkill = skillIdList.IndexOf(queueSkillId);
            int newSkillId;
            // 0 acts as an empty slot between both ends of the list, and an id not among the
            // learned skills is treated the same way. With skillIdList [11, 12, 13], Prev from 11
            // gives 0, from 0 gives 13, and from 13 gives 12; with no learned skills every press
            // gives 0.
            if(indexOfSkill == -1)
            {
                newSkillId = skillIdList.Count == 0 ? 0 : skillIdList[skillIdList.Count - 1];
            }else if(indexOfSkill == 0)
            {
                newSkillId = 0;
            }else
            {
                newSkillId = skillIdList[indexOfSkill - 1];
            }
            UpdateIcon(icon, newSkillId);
            queueClone[index] = newSkillId;
        }

        private void OnNext(Image icon, int index)
        {
            int queueSkillId = queueClone[index];
            int indexOfSkill = skillIdList.IndexOf(queueSkillId);
            int newSkillId;
            if (indexOfSkill == -1)
            {
                newSkillId = skillIdList.Count == 0 ? 0 : skillIdList[0];
            }
            else if (indexOfSkill == skillIdList.Count-1)
            {
                newSkillId = 0;
            }
            else
            {
                newSkillId = skillIdList[indexOfSkill + 1];
            }
            UpdateIcon(icon, newSkillId);
            queueClone[index] = newSkillId;
        }

    }
}
