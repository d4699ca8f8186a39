/*
 * Checks equipment rules the client enforces or shows. These cover composing and inlaying a worn
 * piece opened from its backpack copy, which pieces may serve as compose material, and the
 * overwrite prompt for a piece with four bonus lines. They also cover the locked and carded
 * refusals and the storage tab drawn after a late fetch. Players are built through
 * TestServer.NewPlayer with a setup callback, and their state is read back through
 * TestServer.Read. Several tests fill the backpack to one below its maximum, so the piece given
 * last sits in the slot ClickLastSlot opens.
 */
using System.Linq;
using Hotfix;
using Hotfix.Dto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Rules
{
    /// <summary>
    /// The rules under the equipment jobs: worn pieces edited from the backpack, the material filter, the refusals.
    /// </summary>
    public class EquipRulesTests
    {
        /// <summary>
        /// Path prefix of the item detail panel that opens when a slot is clicked.
        /// </summary>
        private const string Panel = "ItemPanel(Clone)/";

        [Fact]
        public void ComposeAWornPieceFromTheBackpack_ReachesBothCopies()
        {
            var (user, _) = TestServer.NewPlayer(p =>
            {
                p.Player.Coin = 1000;
                // PackageMaxCount - 1 filler pieces plus the given one fill the backpack exactly,
                // so the given piece is the last slot.
                TestServer.Fill(p.Package.Equipments, NumbericHelper.PackageMaxCount - 1);
                TestServer.Give(p, 1, true);
            });
            using var game = new Game();
            game.OpenEquip(user);
            // The fight power text is kept so a change can be seen after composing the worn piece.
            var power = game.WaitFor("TextFightPower");
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonComposite");
            game.Click("UIPop_EquipComposite(Clone)/Toggle");
            game.Click("UIPop_EquipComposite(Clone)/ButtonGen");
            game.WaitFor("TextStatusNew", ": +");
            game.Click("UIPop_EquipComposite(Clone)/ButtonClose");
            Assert.NotEqual(power, game.WaitFor("TextFightPower"));
            // The new bonus line must show both from worn slot E1 and from the last backpack slot,
            // so both copies carry it.
            game.Click("E1/Border");
            game.WaitFor(Panel + "Wash1", ": +");
            game.Click(Panel + "Close");
            game.ClickLastSlot();
            game.WaitFor(Panel + "Wash1", ": +");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void InlayAWornPieceFromTheBackpack_KeepsTheCard()
        {
            var (user, _) = TestServer.NewPlayer(p =>
            {
                // The single item given here is what the inlay select list offers as its one row.
                TestServer.GiveItem(p, 1000, 1);
                TestServer.Fill(p.Package.Equipments, NumbericHelper.PackageMaxCount - 1);
                TestServer.Give(p, 5, true);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonInlay");
            game.Click("UIPop_EquipInlay(Clone)/Item/AddBtn");
            game.Click("UIPop_EquipInlaySelect(Clone)/Content/Item(Clone)/Border");
            game.WaitGone("UIPop_EquipInlaySelect");
            game.WaitFor("UIPop_EquipInlay(Clone)/Item/ButtonUnload");
            game.Click("UIPop_EquipInlay(Clone)/ButtonClose");
            // The inlay line is checked from worn slot E5, not from the backpack, so it shows that
            // the worn copy kept the card.
            game.Click("E5/Border");
            game.WaitFor(Panel + "Inlay1", "受到的最终伤害-8%");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Material_IsNeverLockedWornOrCarded()
        {
            var (user, p) = TestServer.NewPlayer(p =>
            {
                // Besides worn piece 1, the only pieces are a locked one, another worn one and a
                // carded one, so no piece qualifies as material.
                TestServer.Give(p, 1, true);
                TestServer.Give(p, 2).Locked = true;
                TestServer.Give(p, 3, true);
                TestServer.Give(p, 4).InlayCards.Add(1002);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.Click("E1/Border");
            game.Click(Panel + "ButtonGroup/ButtonComposite");
            game.Click("UIPop_EquipComposite(Clone)/ButtonGen");
            game.WaitFor("ContentText", "装备材料不足");
            // The count staying at 4 shows that no piece was used up.
            Assert.Equal(4, TestServer.Read(() => p.Package.Equipments.Count));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void FourLines_AreOverwrittenOnlyBy覆盖()
        {
            var (user, p) = TestServer.NewPlayer(p =>
            {
                p.Player.Coin = 1000;
                var piece = TestServer.Give(p, 1, true);
                // Four Hit lines give the piece a full set, which makes composing ask before it
                // overwrites.
                for (var i = 0; i < 4; i++)
                {
                    piece.BonusValues.Add(new ClientEquipBase { ValueType = EquipmentValueType.Hit, Value = 3, RareType = 0 });
                }
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.Click("E1/Border");
            game.Click(Panel + "ButtonGroup/ButtonComposite");
            game.Click("UIPop_EquipComposite(Clone)/Toggle");
            game.Click("UIPop_EquipComposite(Clone)/ButtonGen");
            // In this alert ButtonOK carries the cancel text and ButtonCancel the overwrite text,
            // so pressing ButtonOK must spend nothing.
            game.WaitFor("UI_Alert(Clone)/ButtonOKText", "取消");
            game.Click("UI_Alert(Clone)/ButtonOK");
            // The wait gives any stray request time to land before the coin is read.
            game.Run("wait 0.5");
            Assert.Equal(1000, TestServer.Read(() => p.Player.Coin));
            game.Click("UIPop_EquipComposite(Clone)/ButtonGen");
            game.WaitFor("UI_Alert(Clone)/ButtonCancelText", "覆盖");
            game.Click("UI_Alert(Clone)/ButtonCancel");
            game.WaitFor("TextStatusNew", ": +");
            // A lower coin shows that the overwrite press went through.
            Assert.True(TestServer.Read(() => p.Player.Coin) < 1000);
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void ALockedPiece_IsNotComposedOrWashed_AndWashNeedsLines()
        {
            var (user, _) = TestServer.NewPlayer(p =>
            {
                p.Player.Coin = 1000;
                // Piece 1 is locked with no bonus lines, and piece 2 is locked with one Def line,
                // so each refusal below has its own cause.
                TestServer.Give(p, 1, true).Locked = true;
                var washed = TestServer.Give(p, 2, true);
                washed.Locked = true;
                washed.BonusValues.Add(new ClientEquipBase { ValueType = EquipmentValueType.Def, Value = 30 });
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.Click("E1/Border");
            game.Click(Panel + "ButtonGroup/ButtonWash");
            // Washing a piece with no lines is blocked in the panel itself, with ButtonGen not
            // interactable, before any lock check can show.
            game.WaitFor("UIPop_EquipWash(Clone)/TextStatus", "未合成任何属性");
            game.WaitFor("UIPop_EquipWash(Clone)/ButtonGen", "interactable=False");
            game.Click("UIPop_EquipWash(Clone)/ButtonClose");
            game.Click("E1/Border");
            game.Click(Panel + "ButtonGroup/ButtonComposite");
            game.Click("UIPop_EquipComposite(Clone)/ButtonGen");
            game.WaitFor("ContentText", "锁定的装备不能合成");
            game.Click("UIPop_EquipComposite(Clone)/ButtonClose");
            game.Click("E2/Border");
            game.Click(Panel + "ButtonGroup/ButtonWash");
            game.Click("UIPop_EquipWash(Clone)/ButtonGen");
            game.WaitFor("ContentText", "锁定的装备不能洗炼");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        /// <summary>
        /// The storage tab shown before the storage has come (the fetch Awake starts) draws it once it comes.
        /// </summary>
        [Fact]
        public void StorageShownBeforeItsFetchEnds_IsDrawnWhenItEnds()
        {
            Engine.Start();
            // Engine.Enter runs the client inside this process, and its storage is filled only
            // after entering.
            var p = Engine.Enter();
            lock (TestServer.Instance.State)
            {
                TestServer.Fill(p.Storage.Equipments, 3);
            }
            var store = Hotfix.App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipStore>();
            // Clearing Data.Storage shows the tab before the storage has come; UpdateAll and
            // SetActive must still lead to a draw once it arrives.
            Data.Storage = null;
            store.UpdateAll();
            store.SetActive(true);
            // Runs frames for up to ten seconds and stops as soon as Data.Storage is set.
            for (var i = 0; i < 10 * PlayerLoopHost.FrameRate && Data.Storage == null; i++)
            {
                PlayerLoopHost.RunFrameInRealTime();
            }
            // The three filler pieces must be counted against the 240 capacity.
            Assert.Equal("仓库 3/240", store.GameObject.GetRefComponent<Text>("TextCnt").text);
            store.SetActive(false);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ACardedPiece_IsNotSold()
        {
            var (user, p) = TestServer.NewPlayer(p =>
            {
                TestServer.Fill(p.Package.Equipments, NumbericHelper.PackageMaxCount - 1);
                TestServer.Give(p, 5).InlayCards.Add(1000);
            });
            using var game = new Game();
            game.OpenEquip(user);
            game.ClickLastSlot();
            game.Click(Panel + "ButtonGroup/ButtonSell");
            game.WaitFor("ContentText", "已镶嵌卡片的装备不能出售");
            // The refusal must be a plain message, with no alert asking to confirm the sale.
            Assert.DoesNotContain(game.Show(), l => l.Contains("UI_Alert"));
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
