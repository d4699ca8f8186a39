/*
 * Base class for tabbed main panels. SetToggles registers the toggles with one handler. That
 * handler stores the chosen index, highlights that toggle's label in yellow and greys the rest,
 * then calls the subclass's ToggleChanged.
 */
using Model;
using UnityEngine.UI;
using UnityEngine;

namespace Hotfix
{
    public abstract class UIMainNavEntiry : UIEntity
    {
        #region Actions

        #endregion

        #region Const Values

        #endregion

        #region Inner Data

        /// <summary>
        /// Index of the selected toggle. It stays 0 until a toggle fires, so subclasses reapply tab
        /// 0 by default.
        /// </summary>
        protected int tgIndex;
        private Toggle[] toggles;

        #endregion

        protected abstract void ToggleChanged(int index);

        protected void SetToggles(params Toggle[] tgs)
        {
            toggles = tgs;
            UIHelper.AddMultiToggles(toggles, OnToggleChanged);
        }

        private void OnToggleChanged(int index)
        {
            tgIndex = index;
            for (var i = 0; i < toggles.Length; i++)
            {
                var text = toggles[i].GetComponentInChildren<Text>();
                if (i == index)
                {

                    text.color = new Color(1, 248 / 255.0f, 28 / 255.0f);
                }
                else
                {

                    text.color = new Color(188 / 255.0f, 188 / 255.0f, 188 / 255.0f);
                }
            }

            ToggleChanged(index);
        }

    }

}
