/*
 * System panel with shop and setting tabs. Awake loads the prefab, registers both toggles through
 * the base class and attaches the shop group. Switching tabs only shows or hides that group.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    public class UISystemAwakeSystem : AwakeSystem<UISystem>
    {
        public override void Awake(UISystem self)
            => self.Awake();
    }

    public class UISystem : UIMainNavEntiry
    {
        #region Actions
        #endregion

        #region Const Values
        #endregion

        #region Inner Data
        #endregion

        public void Awake()
        {
            LoadRes("UI/Main/System/UISystem.prefab");
            var tgShop = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleShop");
            var tgSetting = UIHelper.GetRefComponent<Toggle>(gameObject, "ToggleSetting");
            SetToggles(new Toggle[] { tgShop, tgSetting});
            var go = GOHelper.Get<GameObject>(gameObject, "GroupShop");
            AddComponent<UISysShop, GameObject>(go);
        }

        public override void SetActive(bool value)
        {
            base.SetActive(value);

            // Showing the panel reapplies the remembered tab so the shop group matches the
            // selection.
            if(value)
            {
                ToggleChanged(tgIndex);
            }
        }

        /// <summary>
        /// Refreshes the current tab only while the panel is active.
        /// </summary>
        public void UpdateAll()
        {
            if(isActive)
            {
                ToggleChanged(tgIndex);
            }
        }

        /// <summary>
        /// Index 0 shows the shop and index 1 hides it; any other index changes nothing.
        /// </summary>
        protected override void ToggleChanged(int index)
        {
            switch(index)
            {
                case 0:
                    GetComponent<UISysShop>().SetActive(true);
                    break;
                case 1:
                    GetComponent<UISysShop>().SetActive(false);
                    break;
            }
        }
    }
}
