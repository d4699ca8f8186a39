/*
 * Shows a message in its own newly created tip UI and disposes that UI after 2000 ms, so several
 * tips can be on screen at once.
 */
using Model;
using System;
using UnityEngine;

namespace Hotfix
{
    public class Tip
    {
        public static void Show(string msg)
        {
            var ui = UIFactory.Create($"Tip{IdGenerater.GenerateId()}", "UI/Global/UI_Tip.prefab", true);
            ui.Get<UnityEngine.UI.Text>("ContentText").text = msg;
            ShowAsync(ui).Coroutine();
        }

        private static async XVoid ShowAsync(UI ui)
        {
            await TimerComponent.Instance.WaitAsync(2000);
            ui.Dispose();
        }
    }
}
