using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Hotfix.Dto;
using Xunit;

namespace Tests
{
    public static partial class TestServer
    {
        /// <summary>
        /// A new piece of that config id put into the list (a backpack or storage), and worn when asked; under the state lock.
        /// </summary>
        public static ClientEquipment Give(PlayerState p, int equipmentId, bool worn = false, List<ClientEquipment> list = null)
        {
            var equipment = Instance.CreateEquipment(equipmentId);
            (list ?? p.Package.Equipments).Add(equipment);
            if (worn)
            {
                p.Player.Equipments.Add(equipment);
            }
            return equipment;
        }

        /// <summary>
        /// Fills the list with plain pieces (config 6, L1 shoes) up to the count. The player's `click` hits the newest of the
        /// same-named grid slots, which is the grid's last slot, so a piece to click goes last into a full grid.
        /// </summary>
        public static void Fill(List<ClientEquipment> equipments, int count)
        {
            while (equipments.Count < count)
            {
                equipments.Add(Instance.CreateEquipment(6));
            }
        }

        public static ClientItem GiveItem(PlayerState p, int itemId, int count)
        {
            var item = new ClientItem { Id = Instance.State.NewId(), ItemId = itemId, Count = count };
            p.Package.Items.Add(item);
            return item;
        }
    }

    public sealed partial class Game
    {
        /// <summary>
        /// Logs in, opens the equipment tab, its backpack and the equipment group: the grid is drawn.
        /// </summary>
        public void OpenEquip(string userName)
        {
            EnterMain(userName, "secret1");
            Click("ButtonEquip");
            Click("Toggle1");
            Click("ToggleEquip");
            WaitFor("GroupEquip/TextCnt", "背包");
        }

        /// <summary>
        /// Clicks the last grid slot of the shown group (the newest of the same-named slots).
        /// </summary>
        public void ClickLastSlot()
        {
            Click("Content/Item(Clone)/Border");
        }

        public int Count(string part)
        {
            return Show().Count(l => l.Contains(part));
        }

        /// <summary>
        /// Runs frames until the server state fulfils the check.
        /// </summary>
        public void WaitUntil(Func<bool> check)
        {
            for (var i = 0; i < 100 && !TestServer.Read(check); i++)
            {
                Run("wait 0.1");
            }
            Assert.True(TestServer.Read(check));
        }

        /// <summary>
        /// Compose asks before it overwrites four bonus lines (the server rolls 1-4); its "覆盖" is the cancel button.
        /// </summary>
        public void Overwrite()
        {
            if (Show().Any(l => l.Contains("是否覆盖4词条属性")))
            {
                Click("UI_Alert(Clone)/ButtonCancel");
            }
        }
    }
}
