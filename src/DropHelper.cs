/*
 * Shows one pickup tip per item name, each with the name highlighted and x1 after it. The tips are
 * spaced 500 ms apart in a fire-and-forget coroutine. An empty list shows nothing.
 */
using System;
using System.Collections.Generic;
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    public static class DropHelper
    {
        public static void DropItemsTip(List<string> itemsName)
        {
            if (itemsName.Count > 0)
            {
                ItemDropAsync(itemsName).Coroutine();
            }
        }

        private static async XVoid ItemDropAsync(List<string> items)
        {
            foreach (var item in items)
            {
                Tip.Show("获得<color=#ff1016>" + item + "</color> x1");
                await TimerComponent.Instance.WaitAsync(500);
            }
        }
    }
}
