/*
 * Drives the game client through the equipment tab against a test server, and checks both the
 * screen and the server's stored player. Each test first builds a player through a setup callback
 * passed to TestServer.NewPlayer, then opens the tab with game.OpenEquip and steps through it with
 * clicks and waits. Filling a list before the last Give puts the piece under test in the last
 * slot, so ClickLastSlot opens it. The counts in the tab text imply a backpack of 120 slots and a
 * storage of 240. Every test ends with Quit and then checks that the client logged no errors.
 */
using System.Collections.Generic;
using Hotfix;
using Hotfix.Dto;
using Xunit;

namespace Tests.Jobs
{
    /// <summary>
    /// The equipment tab's jobs (19-33), each from the start with a player given pieces, cards and storage in the server state.
    /// </summary>
    public class EquipJobsTests
    {
        /// <summary>
        /// Path prefix of the item detail panel, which each click on a piece opens; WaitGone on
        /// this prefix confirms the panel has closed.
        /// </summary>
        private const string Panel = "ItemPanel(Clone)/";

        [Fact]
        public void Browse_ShowsTheBackpackAndTheItems()
        {
            // The worn piece is counted as well: the backpack text below expects 2 pieces, one
            // worn and one loose.
            var (user, _) = TestServer.NewPlayer(p =>
            {
                TestServer.Give(p, 1, true);
                TestServer.Give(p, 2);
                TestServer.GiveItem(p, 1000, 2);
                TestServer.GiveItem(p, 10, 3);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.WaitFor("GroupEquip/TextCnt", "背包 2/120");
            // Only the body piece beats what is worn (nothing); the worn sword does not beat itself.
            Assert.Equal(1, game.Count("TextBetter Text=\"强\""));
            // Switches the same group to the items list; the TextBetter labels there show stack
            // counts rather than the better-piece mark.
            game.Click("ToggleItem");
            game.WaitFor("GroupEquip/TextCnt", "道具 2/120");
            game.WaitFor("TextBetter Text=\"2\"");
            game.WaitFor("TextBetter Text=\"3\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Sort_OrdersTheShownGroup()
        {
            var (user, _) = TestServer.NewPlayer(p =>
            {
                // Fill comes first and Give(31) last, so the last slot holds that piece until the
                // sort moves it.
                TestServer.Fill(p.Package.Equipments, 119);
                TestServer.Give(p, 31);
                TestServer.GiveItem(p, 1001, 3);
                TestServer.GiveItem(p, 10, 1);
                TestServer.GiveItem(p, 1000, 2);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.WaitFor(Panel + "Name", "月魔剑");
            // Sorting closes any open detail panel, and WaitGone waits for that before the last
            // slot is clicked again.
            game.Click("GroupEquip/ButtonRefresh");
            game.WaitGone(Panel);
            // The best piece goes first, so the last slot now holds a plain one.
            game.ClickLastSlot();
            game.WaitFor(Panel + "Name", "布靴");

            game.Click("ToggleItem");
            game.WaitFor("ButtonRefresh", "整理道具");
            game.Click("GroupEquip/ButtonRefresh");
            // The three items were given with counts 3, 1 and 2. Reading back 1, 2, 3 shows that
            // the sort changed their order. Split('"')[1] takes the first quoted value on each
            // line, which is the label's text.
            Assert.Equal(new[] { "1", "2", "3" }, game.Show().FindAll(l => l.Contains("TextBetter")).ConvertAll(l => l.Split('"')[1]));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Inspect_ShowsThePieceAndCloses()
        {
            var (user, _) = TestServer.NewPlayer(p =>
            {
                // This piece is worn, so it fills slot E1, which the test clicks first. Its one
                // card and its one Hp bonus of 77 become the Inlay1 and Wash1 lines of the panel.
                var worn = TestServer.Give(p, 1, true);
                worn.InlayCards.Add(1001);
                worn.BonusValues.Add(new ClientEquipBase { ValueType = EquipmentValueType.Hp, Value = 77, RareType = 1 });
                TestServer.Fill(p.Package.Equipments, 119);
                TestServer.Give(p, 11);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.Click("E1/Border");
            game.WaitFor(Panel + "Name", "厚剑");
            game.WaitFor(Panel + "Type", "武器");
            // Only a "+" is looked for, since the base value depends on the piece's config.
            game.WaitFor(Panel + "Base2", "+");
            game.WaitFor(Panel + "Wash1", "生命: +77");
            game.WaitFor(Panel + "Inlay1", "暴击伤害+5000%");
            game.Click(Panel + "Close");
            game.WaitGone(Panel);

            // A backpack piece of a worn type shows the worn one beside it, and the mask closes both.
            game.ClickLastSlot();
            // Both names are awaited, because the clicked piece and the worn one it is compared
            // with are on screen together.
            game.WaitFor(Panel + "Name", "钢剑");
            game.WaitFor(Panel + "Name", "厚剑");
            game.Click("UIFightAbs(Clone)/Mask");
            game.WaitGone(Panel);
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Lock_IsKeptAndStopsTheSale()
        {
            ClientEquipment piece = null;
            var (user, player) = TestServer.NewPlayer(p =>
            {
                TestServer.Fill(p.Package.Equipments, 119);
                // The piece is kept so the test can poll its Locked flag directly after the server
                // changes it.
                piece = TestServer.Give(p, 2);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            // The panel closes while the lock is on its way: the answer still reaches the backpack's piece.
            lock (TestServer.Instance.State)
            {
                game.Click(Panel + "ToggleLock");
                game.Click(Panel + "Close");
            }
            // The backpack piece itself must end up locked, even though its panel closed before
            // the reply arrived.
            game.WaitUntil(() => piece.Locked);
            game.ClickLastSlot();
            game.WaitFor(Panel + "ToggleLock", "isOn=True");
            game.Click(Panel + "ButtonGroup/ButtonSell");
            // The sale is refused while the piece is locked, and the popup text says why.
            game.WaitFor("ContentText", "锁定的装备不能出售");

            game.Click(Panel + "Close");
            game.ClickLastSlot();
            // Reopening the panel shows the lock still on, so the lock state comes from the piece,
            // not from the earlier panel.
            game.WaitFor(Panel + "ToggleLock", "isOn=True");
            game.Click(Panel + "ToggleLock");
            game.WaitUntil(() => !piece.Locked);

            // A refused change turns the toggle back once, and sends nothing more.
            TestServer.Read(() => player.Package.Equipments.Remove(piece));
            game.Click(Panel + "ToggleLock");
            // The one-second wait gives any repeated request time to show up before the message
            // count is checked.
            game.Run("wait 1");
            Assert.Equal(1, game.Count("装备不存在"));
            game.WaitFor(Panel + "ToggleLock", "isOn=False");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Equip_WearsThePiece()
        {
            ClientEquipment piece = null;
            var (user, _) = TestServer.NewPlayer(p =>
            {
                TestServer.Give(p, 1, true);
                TestServer.Fill(p.Package.Equipments, 119);
                piece = TestServer.Give(p, 31);
            });
            using var game = new Game();
            game.OpenEquip(user);
            // The fight power is read before equipping, so a change can be detected afterwards
            // without knowing its value.
            var power = game.WaitFor("TextFightPower");
            game.ClickLastSlot();
            game.WaitFor(Panel + "Name", "月魔剑");
            game.Click(Panel + "ButtonGroup/ButtonLoad");
            game.WaitGone(Panel);
            game.Click("E1/Border");
            game.WaitFor(Panel + "Name", "月魔剑");
            Assert.NotEqual(power, game.WaitFor("TextFightPower"));
            game.Click("ButtonHero");
            // The hero tab's base attack must equal the new piece's Atk base value. The trailing
            // space stops the pattern matching inside longer names that begin the same way.
            game.WaitFor("TexValueBAtk ", $"\"{piece.BaseValues.Find(b => b.ValueType == EquipmentValueType.Atk).Value}\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Unequip_TakesThePieceOff()
        {
            // The only piece is worn, so taking it off leaves the worn list on the server empty.
            var (user, p) = TestServer.NewPlayer(p => TestServer.Give(p, 1, true));
            using var game = new Game();
            game.OpenEquip(user);
            var power = game.WaitFor("TextFightPower");
            game.Click("E1/Border");
            game.Click(Panel + "ButtonGroup/ButtonUnload");
            game.WaitGone(Panel);
            Assert.NotEqual(power, game.WaitFor("TextFightPower"));
            // The slot is empty now: a click opens nothing.
            game.Click("E1/Border");
            Assert.DoesNotContain(game.Show(), l => l.Contains(Panel));
            // The server's worn list is read under TestServer.Read, not inferred from the screen.
            Assert.Empty(TestServer.Read(() => p.Player.Equipments));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Sell_GivesCoinAndDropsThePiece()
        {
            var (user, _) = TestServer.NewPlayer(p =>
            {
                TestServer.Fill(p.Package.Equipments, 119);
                TestServer.Give(p, 31);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonSell");
            // ButtonOK confirms the sale in the confirmation prompt that the sell button opens.
            game.Click("ButtonOK");
            game.WaitFor("GroupEquip/TextCnt", "背包 119/120");
            // The coin shown must equal exactly one sale price, so this new player is expected to
            // start with no coin.
            game.WaitFor("UIMain(Clone)/TextC ", $"\"{ConfigEquipment.Equipments[31].GetSalePrice()}\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void AutoSale_KeepsTheFlagsAndSellsTheMatchingPieces()
        {
            var (user, p) = TestServer.NewPlayer(p =>
            {
                TestServer.Give(p, 1);
                TestServer.Give(p, 2);
                // Three loose pieces are given, so the expected 1/120 below means the auto sale
                // sold two of them.
                TestServer.Give(p, 11);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.Click("GroupEquip/ButtonSell");
            game.Click("UIPop_PkgAutoSale(Clone)/Toggle1");
            game.Click("UIPop_PkgAutoSale(Clone)/Button");
            game.Click("ButtonOK");
            game.WaitFor("GroupEquip/TextCnt", "背包 1/120");
            // The coin equals twice piece 1's sale price, so both pieces sold must sell at that
            // price.
            game.WaitFor("UIMain(Clone)/TextC ", $"\"{2 * ConfigEquipment.Equipments[1].GetSalePrice()}\"");
            // The chosen toggle is stored on the server as a flag value, and reopening the popup
            // reads it back.
            Assert.Equal((int)PackageAutoSellFlag.L1, TestServer.Read(() => p.Package.AutoSaleFlag));
            game.Click("GroupEquip/ButtonSell");
            game.WaitFor("UIPop_PkgAutoSale(Clone)/Toggle1", "isOn=True");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Compose_WithCoinOrMaterial_RerollsTheBonusLines()
        {
            ClientEquipment piece = null;
            var (user, p) = TestServer.NewPlayer(p =>
            {
                // The coin is set to 1000 so the expected balance is 1000 minus the generation
                // price.
                p.Player.Coin = 1000;
                // Piece 2 is the plain piece of the same quality that the second, coin-free
                // generation uses up.
                TestServer.Give(p, 2);
                TestServer.Fill(p.Package.Equipments, 119);
                piece = TestServer.Give(p, 1);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonComposite");
            game.Click("UIPop_EquipComposite(Clone)/Toggle");
            game.Click("UIPop_EquipComposite(Clone)/ButtonGen");
            game.WaitFor("TextStatusNew", ": +");
            game.WaitFor("UIMain(Clone)/TextC ", $"\"{1000 - ConfigEquipment.Equipments[1].GetGenPrice()}\"");
            // Piece 1 started with no bonus lines, so any line here came from the generation.
            Assert.NotEmpty(TestServer.Read(() => piece.BonusValues));

            // Toggle off: a plain piece of the same quality is used up instead of coin.
            game.Click("UIPop_EquipComposite(Clone)/Toggle");
            game.Click("UIPop_EquipComposite(Clone)/ButtonGen");
            // The new roll is accepted, and the backpack drop from 120 to 119 shows that one piece
            // was used up as material.
            game.Overwrite();
            game.WaitFor("GroupEquip/TextCnt", "背包 119/120");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Wash_RerollsTheBonusValues_OrTellsOfTooLittleCoin()
        {
            var (user, p) = TestServer.NewPlayer(p =>
            {
                // The coin is exactly one wash price, so the first wash leaves 0 and the second
                // must fail.
                p.Player.Coin = ConfigEquipment.Equipments[1].GetWashPrice();
                TestServer.Fill(p.Package.Equipments, 119);
                var piece = TestServer.Give(p, 1);
                // A known bonus line, Atk +3, gives the popup's current-status text a value it can
                // be checked against.
                piece.BonusValues.Add(new ClientEquipBase { ValueType = EquipmentValueType.Atk, Value = 3, RareType = 3 });
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonWash");
            // The popup first shows the piece's existing bonus line before any wash.
            game.WaitFor("UIPop_EquipWash(Clone)/TextStatus", "物攻: +3");
            game.Click("UIPop_EquipWash(Clone)/ButtonGen");
            game.WaitFor("UIPop_EquipWash(Clone)/TextStatusNew", "物攻: +");
            game.WaitFor("UIMain(Clone)/TextC ", "\"0\"");
            game.Click("UIPop_EquipWash(Clone)/ButtonGen");
            game.WaitFor("ContentText", "金币不足");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Inlay_PutsAFittingCardIn()
        {
            ClientEquipment piece = null;
            var (user, p) = TestServer.NewPlayer(p =>
            {
                // Card 1000 is given as a stack of 2 and card 1001 as a stack of 1. The one entry
                // expected in the select list, with count 2, is therefore card 1000.
                TestServer.GiveItem(p, 1000, 2);
                TestServer.GiveItem(p, 1001, 1);
                TestServer.Fill(p.Package.Equipments, 119);
                piece = TestServer.Give(p, 5);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonInlay");
            game.Click("UIPop_EquipInlay(Clone)/Item/AddBtn");
            // Only the head card fits a helmet.
            game.WaitFor("UIPop_EquipInlaySelect(Clone)/Content/Item(Clone)/Text", "\"2\"");
            Assert.Equal(1, game.Count("UIPop_EquipInlaySelect(Clone)/Content/Item(Clone)/Text"));
            game.Click("UIPop_EquipInlaySelect(Clone)/Content/Item(Clone)/Border");
            game.WaitGone("UIPop_EquipInlaySelect");
            game.WaitFor("UIPop_EquipInlay(Clone)/Item/ButtonUnload");
            // After the inlay, the server's piece holds card 1000.
            Assert.Equal(new List<int> { 1000 }, TestServer.Read(() => piece.InlayCards));
            game.Click("ToggleItem");
            // In the items list the inlaid card's stack has gone from 2 to 1.
            game.WaitFor("TextBetter Text=\"1\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void RemoveCard_PutsItBackIntoThePackage()
        {
            var (user, p) = TestServer.NewPlayer(p =>
            {
                TestServer.Fill(p.Package.Equipments, 119);
                // The helmet starts with card 1000 already inlaid, and removing it is the only
                // source of the single item expected later.
                TestServer.Give(p, 5).InlayCards.Add(1000);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.WaitFor(Panel + "Inlay1", "受到的最终伤害-8%");
            game.Click(Panel + "ButtonGroup/ButtonInlay");
            game.Click("UIPop_EquipInlay(Clone)/Item/ButtonUnload");
            // Taking the card out closes the inlay popup.
            game.WaitGone("UIPop_EquipInlay");
            game.Click("ToggleItem");
            // The items tab shows one stack holding one card, the one taken back out of the
            // helmet.
            game.WaitFor("GroupEquip/TextCnt", "道具 1/120");
            game.WaitFor("TextBetter Text=\"1\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }
            [Fact]
        public void Storage_ShowsAndSorts()
        {
            var (user, _) = TestServer.NewPlayer(p =>
            {
                // The storage gets one slot short of full, and the last Give targets the storage
                // list, so storage reads 240/240 with piece 31 in the last slot.
                TestServer.Fill(p.Storage.Equipments, NumbericHelper.StoreMaxCount - 1);
                TestServer.Give(p, 31, false, p.Storage.Equipments);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.Click("Toggle2");
            game.WaitFor("GroupStore/TextCnt", "仓库 240/240");
            game.ClickLastSlot();
            game.WaitFor(Panel + "Name", "月魔剑");
            // A piece opened from storage offers a move back to the backpack instead of the
            // backpack actions.
            game.WaitFor(Panel + "ButtonGroup/ButtonFromStore");
            game.Click("GroupStore/ButtonRefresh");
            game.WaitGone(Panel);
            game.ClickLastSlot();
            // The sort in storage likewise moves the better piece forward, leaving a plain one
            // last.
            game.WaitFor(Panel + "Name", "布靴");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Move_ToStorageAndBack()
        {
            var (user, _) = TestServer.NewPlayer(p =>
            {
                // Both sides start one short of full. The backpack's last piece then makes it
                // full, and moving that piece makes storage full instead.
                TestServer.Fill(p.Storage.Equipments, NumbericHelper.StoreMaxCount - 1);
                TestServer.Fill(p.Package.Equipments, NumbericHelper.PackageMaxCount - 1);
                TestServer.Give(p, 31);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonToStore");
            game.WaitFor("GroupEquip/TextCnt", "背包 119/120");
            game.Click("Toggle2");
            game.WaitFor("GroupStore/TextCnt", "仓库 240/240");
            game.ClickLastSlot();
            game.WaitFor(Panel + "Name", "月魔剑");
            game.Click(Panel + "ButtonGroup/ButtonFromStore");
            // Moving the piece back leaves storage one short of full again.
            game.WaitFor("GroupStore/TextCnt", "仓库 239/240");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Move_AFullSideRefuses()
        {
            var (user, p) = TestServer.NewPlayer(p =>
            {
                // Both sides are full, so a move in either direction has nowhere to go.
                TestServer.Fill(p.Storage.Equipments, NumbericHelper.StoreMaxCount);
                TestServer.Fill(p.Package.Equipments, NumbericHelper.PackageMaxCount);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonToStore");
            game.WaitFor("ContentText", "仓库已满");
            game.Click("Toggle2");
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonFromStore");
            game.WaitFor("ContentText", "背包已满");
            game.WaitFor("GroupStore/TextCnt", "仓库 240/240");
            // The server's backpack count is unchanged, so the refused move lost no piece.
            Assert.Equal(NumbericHelper.PackageMaxCount, TestServer.Read(() => p.Package.Equipments.Count));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void ItemInfo_ShowsTheNameAndDescription()
        {
            var (user, _) = TestServer.NewPlayer(p =>
            {
                for (var i = 0; i < NumbericHelper.PackageMaxCount - 1; i++)
                {
                    // i % 48 repeats the ids. The expected 120/120 still counts one slot per call,
                    // with the last slot given by the call after the loop.
                    TestServer.GiveItem(p, 1000 + i % 48, 1);
                }
                TestServer.GiveItem(p, 10, 5);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.Click("ToggleItem");
            game.WaitFor("GroupEquip/TextCnt", "道具 120/120");
            game.ClickLastSlot();
            game.WaitFor("UIPop_ItemInfo(Clone)/ItemInfo/Item(Clone)/Name", "BOSS入场券");
            game.WaitFor("UIPop_ItemInfo(Clone)/ItemInfo/Item(Clone)/Desc", "挑战BOSS时使用");
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
