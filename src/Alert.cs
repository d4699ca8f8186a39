/*
 * Shows modal alert dialogs built from one shared prefab. Every overload ends in the full Show. It
 * creates a uniquely keyed UI, records it in the static map, fills the texts and picks a
 * one-button or two-button layout. It then wires each visible button to run the caller's callback
 * and then Remove. Remove is private, so an alert closes only through its own buttons.
 */
using Model;
using System;
using System.Collections.Generic;

namespace Hotfix
{
    public class Alert
    {
        /// <summary>
        /// Holds the open alerts, keyed by the string Show returns. An entry is added right after
        /// the UI is created and is taken out by Remove before the UI is disposed.
        /// </summary>
        private static Dictionary<string, UI> alertMap = new Dictionary<string, UI>();

        private const string DefaultTitle = "提示";
        private const string DefaultOkLabel = "确定";
        private const string DefaultCancelLabel = "取消";

        public static string Show(string content)
        {
            return Show(content, DefaultTitle, null, false, null, null, null);
        }

        public static string Show(string content, Action ok)
        {
            return Show(content, DefaultTitle, ok, false, null, null, null);
        }

        public static string Show(string content, Action ok, string okLabel)
        {
            return Show(content, DefaultTitle, ok, false, null, okLabel, null);
        }

        /// <summary>
        /// The layout depends only on whether cancel is non-null. Show(text, ok, null) gives the
        /// single-button layout with just the OK callback.
        /// </summary>
        public static string Show(string content, Action ok, Action cancel)
        {
            return Show(content, DefaultTitle, ok, cancel != null, cancel, null, null);
        }

        public static string Show(string content, Action ok, Action cancel, string okLabel, string cancelLabel)
        {
            return Show(content, DefaultTitle, ok, cancel != null, cancel, okLabel, cancelLabel);
        }

        public static string Show(string content, string title, Action ok = null, bool hashCancel = false, Action cancel = null, string oklabel = null, string cancelLabel = null)
        {
            // The key joins a prefix with a freshly generated id, so repeated alerts get distinct
            // UI names. A repeated key would make the map Add throw.
            string alertKey = $"Alert{IdGenerater.GenerateId()}";

            var ui = UIFactory.Create(alertKey, "UI/Global/UI_Alert.prefab", true);
            alertMap.Add(alertKey, ui);
            ui.Get<UnityEngine.UI.Text>("Content").text = content;
            ui.Get<UnityEngine.UI.Text>("Title").text = title;
            var single = ui.Get<UnityEngine.UI.Text>("ButtonSingleText");
            var single2 = ui.Get<UnityEngine.UI.Text>("ButtonOKText");
            // Both OK-style texts get the OK label before the layout is chosen. Each branch then
            // rewrites the labels of the buttons it keeps visible.
            var label = oklabel ?? DefaultOkLabel;
            single2.text = oklabel ?? DefaultOkLabel;
            single.text = label;
            if (hashCancel)
            {
                ui.GetGameObject("ButtonSingle").SetActive(false);
                ui.GetGameObject("ButtonOK").SetActive(true);
                ui.GetGameObject("ButtonCancel").SetActive(true);
                ui.Get<UnityEngine.UI.Text>("ButtonCancelText").text = cancelLabel ?? DefaultCancelLabel;
                ui.Get<UnityEngine.UI.Text>("ButtonOKText").text = oklabel ?? DefaultOkLabel;
                UIActionHelper
                    .Add(ui.Get<UnityEngine.UI.Button>("ButtonOK")
                    .onClick, () =>
                {
                    ok?.Invoke();
                    // The callback runs before Remove. If ok throws, Remove is skipped and the
                    // alert stays open and stays in the map.
                    Remove(alertKey, true);
                });
                UIActionHelper
                    .Add(ui.Get<UnityEngine.UI.Button>("ButtonCancel")
                    .onClick, () =>
                {
                    cancel?.Invoke();
                    Remove(alertKey, true);
                });
            }
            else
            {
                ui.GetGameObject("ButtonSingle").SetActive(true);
                ui.GetGameObject("ButtonOK").SetActive(false);
                ui.GetGameObject("ButtonCancel").SetActive(false);
                ui.Get<UnityEngine.UI.Text>("ButtonSingleText").text = oklabel ?? DefaultOkLabel;
                UIActionHelper
                    .Add(ui.Get<UnityEngine.UI.Button>("ButtonSingle")
                    .onClick, () =>
                {
                    ok?.Invoke();
                    Remove(alertKey, true);
                });
            }

            var body = ui.Get<UnityEngine.Transform>("Body");
            var mask = ui.Get<UnityEngine.UI.Image>("Mask");
            PopUpHelper.AddPopUp(body, mask);
            return alertKey;
        }

        /// <summary>
        /// Drops the map entry first. It then disposes at once, or with tween lets RemovePopUp play
        /// and dispose in its completion callback. A second call for the same key finds no entry
        /// and throws.
        /// </summary>
        private static void Remove(string key, bool tween = false)
        {
            if (alertMap.TryGetValue(key, out var ui))
            {
                alertMap.Remove(key);
                if (tween)
                {
                    var body = ui.Get<UnityEngine.Transform>("Body");
                    var mask = ui.Get<UnityEngine.UI.Image>("Mask");
                    PopUpHelper.RemovePopUp(body, mask, () => ui.Dispose());
                }
                else
                {
                    ui.Dispose();
                }
            }
            else
            {
                throw new Exception($"Can't find alert key: {key} when removing");
            }
        }


    }
}
