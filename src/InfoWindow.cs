/*
 * Pop-up that shows a title and a body text. Show opens a new window through PopUpWindow.PopUp and
 * fills it with SetData.
 */
using UnityEngine.UI;

namespace Hotfix
{
    /// <summary>
    /// InfoWindow
    /// </summary>
    public class InfoWindow : PopUpWindow
    {
        private Text textTitle;
        private Text textContent;

        public static void Show(string title, string content)
        {
            var w = PopUpWindow.PopUp<InfoWindow>();
            // SetData writes through the Text fields that Awake caches, so it must run after Awake
            // has loaded the prefab.
            w.SetData(title, content);
        }

        public override void Awake()
        {
            LoadRes("UI/Main/UIPop_InfoWindow.prefab");
            
            textTitle = UIHelper.GetRefComponent<Text>(gameObject, "Title");
            textContent = UIHelper.GetRefComponent<Text>(gameObject, "Content");
        }

        public void SetData(string title, string content)
        {
            textTitle.text = title;
            textContent.text = content;
        }
    }
}
