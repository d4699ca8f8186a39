/*
 * Hosts the dungeon tab page, which has two toggles that switch between two child groups. Awake
 * loads the prefab and wires the toggles. It then attaches a UIFBCommon and a UIFBChallenge
 * component, each bound to its own group object. ToggleChanged shows exactly one group for index 0
 * or 1, and SetActive re-applies the current toggle each time the page is shown.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UIFBAwakeSystem : AwakeSystem<UIFB>
    {
        public override void Awake(UIFB self)
        {
            self.Awake();
        }
    }


    public class UIFB : UIMainNavEntiry
    {
        public void Awake()
        {
            LoadRes("UI/Main/FB/UIFB.prefab");
            var tg1 = UIHelper.GetRefComponent<Toggle>(gameObject, "Toggle1");
            var tg2 = UIHelper.GetRefComponent<Toggle>(gameObject, "Toggle2");
            SetToggles(tg1, tg2);

            var normal = GOHelper.Get<GameObject>(gameObject, "GroupCommon");
            AddComponent<UIFBCommon, GameObject>(normal);
            var challenge = GOHelper.Get<GameObject>(gameObject, "GroupChallenge");
            AddComponent<UIFBChallenge, GameObject>(challenge);
        }

        public override void SetActive(bool value)
        {
            base.SetActive(value);
            // Re-applying tgIndex on show restores the right group, because hiding the page may
            // have left both groups in any state.
            if (value)
                ToggleChanged(tgIndex);
        }

        protected override void ToggleChanged(int index)
        {
            // Indexes other than 0 and 1 leave both groups unchanged.
            switch (index)
            {
                case 0:
                    GetComponent<UIFBCommon>().SetActive(true);
                    GetComponent<UIFBChallenge>().SetActive(false);
                    break;
                case 1:
                    GetComponent<UIFBCommon>().SetActive(false);
                    GetComponent<UIFBChallenge>().SetActive(true);
                    break;
            }
        }
    }
}
