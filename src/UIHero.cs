/*
 * Hero screen with four tabs: status, skills, class change and skill queue. Each tab is backed by
 * a child entity bound to its own group object under the loaded prefab. Awake wires the toggles
 * and creates the children, and ToggleChanged then keeps one child visible for the selected index.
 * Showing the screen again, or calling UpdateAll while it is shown, reapplies the current tab so
 * the visible child refreshes through its own SetActive.
 */
using DG.Tweening;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UIHero : UIMainNavEntiry
    {

        /// <summary>
        /// 唤醒
        /// </summary>
        public void Awake()
        {
            LoadRes("UI/Main/Hero/UIHero.prefab");
            Toggle togStatus = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleStatus");
            Toggle togSkill = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleSkill");
            Toggle togChange = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleChange");
            Toggle togSet = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleSet");
            // The array order fixes the index each toggle reports, so it must match the cases in
            // ToggleChanged: status 0, skill 1, change 2, set 3.
            SetToggles(new Toggle[] {togStatus, togSkill, togChange, togSet });
            GameObject groupStatus = GOHelper.Get<GameObject>(gameObject, "GroupStatus");
            // Each AddComponent passes the group object to the child's awake system, which stores
            // it as that child's gameObject; all four must exist before ToggleChanged looks them
            // up.
            AddComponent<UIHeroStatus, GameObject>(groupStatus);
            GameObject groupSkills = GOHelper.Get<GameObject>(gameObject, "GroupSkills");
            AddComponent<UIHeroSkills, GameObject>(groupSkills);
            GameObject groupChange = GOHelper.Get<GameObject>(gameObject, "GroupChange");
            AddComponent<UIHeroChangeType, GameObject>(groupChange);
            GameObject groupSet = GOHelper.Get<GameObject>(gameObject, "GroupSet");
            AddComponent<UIHeroSkillSet, GameObject>(groupSet);
        }

        public override void SetActive(bool value)
        {
            base.SetActive(value);
            if(value)
            {
                // Reapplying tgIndex turns the chosen child on again, which makes it rebuild its
                // content.
                ToggleChanged(tgIndex);
            }
        }

        public void UpdateAll()
        {
            if (isActive)
                ToggleChanged(tgIndex);
        }

        protected override void ToggleChanged(int index)
        {
            // An index outside 0 to 3 matches no case and leaves every panel as it was.
            switch (index)
            {
                case 0:
                    GetComponent<UIHeroStatus>().SetActive(true);
                    GetComponent<UIHeroSkills>().SetActive(false);
                    GetComponent<UIHeroChangeType>().SetActive(false);
                    GetComponent<UIHeroSkillSet>().SetActive(false);
                    break;
                case 1:
                    GetComponent<UIHeroStatus>().SetActive(false);
                    GetComponent<UIHeroSkills>().SetActive(true);
                    GetComponent<UIHeroChangeType>().SetActive(false);
                    GetComponent<UIHeroSkillSet>().SetActive(false);
                    break;
                case 2:
                    GetComponent<UIHeroStatus>().SetActive(false);
                    GetComponent<UIHeroSkills>().SetActive(false);
                    GetComponent<UIHeroChangeType>().SetActive(true);
                    GetComponent<UIHeroSkillSet>().SetActive(false);
                    break;
                case 3:
                    GetComponent<UIHeroStatus>().SetActive(false);
                    GetComponent<UIHeroSkills>().SetActive(false);
                    GetComponent<UIHeroChangeType>().SetActive(false);
                    GetComponent<UIHeroSkillSet>().SetActive(true);
                    break;

            }
        }
    }
}
