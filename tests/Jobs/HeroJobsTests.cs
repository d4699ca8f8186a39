/*
 * Drives the hero screens: stats, stat points, skills, the skill queue, class changes and rebirth.
 * Each test builds a player through a setup callback, either with Game.EnterNewPlayer or with
 * TestServer.NewPlayer plus game.EnterMain. It reads on-screen text through TextOf, Show or
 * WaitFor, and where it matters also reads the server's stored values through TestServer.Read.
 * Every test ends with Quit and then checks that the client logged no errors.
 */
using System.Collections.Generic;
using System.Linq;
using Hotfix;
using Hotfix.Dto;
using Xunit;

namespace Tests.Jobs
{
    public class HeroJobsTests
    {
        [Fact]
        public void ViewStats_ShowsLevelExpAndStats()
        {
            using var game = Game.EnterNewPlayer(p =>
            {
                p.Hero.Level = 2;
                p.Hero.Exp = 40;
                p.Hero.Str = 20;
                p.Hero.Vit = 30;
                p.Hero.Int = 10;
                // The piece goes into both the worn list and the backpack list, so the hero sees
                // it as worn.
                var piece = new ClientEquipment
                {
                    Id = TestServer.Instance.State.NewId(),
                    EquipmentId = 1,
                    BaseValues = new List<ClientEquipBase>
                    {
                        new ClientEquipBase { ValueType = EquipmentValueType.Atk, Value = 7 },
                        new ClientEquipBase { ValueType = EquipmentValueType.Def, Value = 5 },
                    },
                    BonusValues = new List<ClientEquipBase>(),
                    InlayCards = new List<int>(),
                };
                p.Player.Equipments.Add(piece);
                p.Package.Equipments.Add(piece);
            });
            game.WaitFor("GroupStatus/Level/Name", "Text=\"h");
            Assert.Equal("2", game.TextOf("GroupStatus/Level/Level"));
            // With Exp set to 40, the screen shows 30/60, and the slider at 0.5 matches that
            // ratio.
            Assert.Equal("30/60", game.TextOf("GroupStatus/Level/Exp"));
            game.WaitFor("GroupStatus/Level/ExpSlider Slider=0.5");
            Assert.Equal("24", game.TextOf("TexValueAtk"));
            Assert.Equal("162", game.TextOf("TexValueDef"));
            Assert.Equal("11-14", game.TextOf("TexValueMatk"));
            // The base attack and base defense equal the piece's base values of 7 and 5.
            Assert.Equal("7", game.TextOf("TexValueBAtk"));
            Assert.Equal("5", game.TextOf("TexValueBDef"));
            game.Click("GroupStatus/Detail/ButtonInfo");
            game.WaitFor("UIPop_InfoWindow(Clone)", "Title", "属性说明");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void AssignPoints_ClickAndLongPress_SaveAndDrop()
        {
            var (user, player) = TestServer.NewPlayer(p => p.Hero.Points = 5);
            using var game = new Game();
            game.EnterMain(user, "secret1");
            game.WaitFor("TextPointNum", "Text=\"5\"");
            // Lowering a stat with nothing added does nothing, so the points stay at 5.
            game.Click("ItemStr/ButtonRed");
            Assert.Equal("5", game.TextOf("TextPointNum"));
            game.Click("ItemStr/ButtonAdd");
            // One Str point costs 2 stat points here: 5 becomes 3 after one click.
            Assert.Equal("3", game.TextOf("TextPointNum"));
            Assert.Equal("+1", game.TextOf("ItemStr/TextAdded"));
            Assert.Equal("+1", game.TextOf("TexAddAtk"));
            // Holding the add button for 1 second adds one more Str point, taking the points from
            // 3 to 1.
            game.Run("press ItemStr/ButtonAdd 1");
            Assert.Equal("1", game.TextOf("TextPointNum"));
            Assert.Equal("+2", game.TextOf("ItemStr/TextAdded"));
            game.Click("ItemVit/ButtonAdd");
            Assert.Equal("1", game.TextOf("TextPointNum"));
            // With 1 point left, Vit cannot be raised, so nothing is added.
            Assert.Equal("", game.TextOf("ItemVit/TextAdded"));

            game.Click("ButtonNo");
            // ButtonNo throws away the unsaved additions, returns the points to 5 and hides the
            // save button.
            Assert.Equal("5", game.TextOf("TextPointNum"));
            Assert.Equal("", game.TextOf("ItemStr/TextAdded"));
            Assert.DoesNotContain(game.Show(), l => l.Contains("ButtonYes"));

            game.Click("ItemStr/ButtonAdd");
            game.Click("ItemStr/ButtonAdd");
            // Two adds and one removal leave a net +1 Str, at a cost of 2 of the 5 points.
            game.Click("ItemStr/ButtonRed");
            Assert.Equal("3", game.TextOf("TextPointNum"));
            game.Click("ButtonYes");
            game.WaitGone("ButtonYes");
            Assert.Equal("2", game.TextOf("ItemStr/TextBase"));
            Assert.Equal("3", game.TextOf("TextPointNum"));
            // The save reaches the server: Str goes from 1 to 2 and 3 points are left.
            Assert.Equal((2, 3), TestServer.Read(() => (player.Hero.Str, player.Hero.Points)));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void RefundPoints_AsksThenRestoresStatsAndPoints()
        {
            using var game = Game.EnterNewPlayer(p =>
            {
                p.Hero.Str = 10;
                p.Hero.Points = 0;
            });
            game.WaitFor("ItemStr/TextBase", "Text=\"10\"");
            game.Click("ButtonRevert");
            game.WaitFor("UI_Alert", "Content", "是否重置属性点");
            game.Click("ButtonOK");
            // Resetting Str from 10 back to 1 gives 20 points.
            game.WaitFor("TextPointNum", "Text=\"20\"");
            Assert.Equal("1", game.TextOf("ItemStr/TextBase"));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void LevelSkill_SpendsCoinAndRaisesTheLevel()
        {
            var cost = 0;
            // cost is set inside the setup callback, so the checks below rely on NewPlayer having
            // run the callback before returning. The coin equals exactly the cost of taking skill
            // 15 to level 2.
            var (user, player) = TestServer.NewPlayer(p => p.Player.Coin = cost = ConfigSkill.GetHeroSkill(15).GetLvUpCost(2));
            using var game = new Game();
            game.EnterMain(user, "secret1");
            game.Click("ToggleSkill");
            var name = ConfigSkill.GetHeroSkill(15).Name;
            game.WaitFor("GroupSkills/Content/Item(Clone)/Name", name);
            // The skill list holds 15 entries.
            Assert.Equal(15, game.Show().Count(l => l.Contains("GroupSkills/Content/Item(Clone)/Name")));
            Assert.Equal("Lv.1", game.TextOf("Item(Clone)/Level"));
            Assert.Equal(NumberHelper.NumToShortString(cost), game.TextOf("Item(Clone)/LevelUpText"));
            Assert.EndsWith("(interactable=True)", game.Show().Last(l => l.Contains("Item(Clone)/ButtonLevelUp")));

            game.Click("Item(Clone)/ButtonLevelUp");
            game.WaitFor("Item(Clone)/Level", "Lv.2");
            Assert.Equal("0", game.TextOf("UIMain(Clone)/TextC"));
            // After the level-up the coin is 0, so every level-up button is disabled.
            Assert.All(game.Show().Where(l => l.Contains("Item(Clone)/ButtonLevelUp")), l => Assert.EndsWith("(interactable=False)", l));
            Assert.Equal((2, 0L), TestServer.Read(() => (player.Skills.GetSkill(15).Lv, player.Player.Coin)));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void SkillQueue_SaveSendsTheQueueOnceAndAnUnchangedOneSaysSaved()
        {
            var (user, player) = TestServer.NewPlayer();
            using var game = new Game();
            game.EnterMain(user, "secret1");
            game.Click("ToggleSet");
            game.WaitFor("GroupSet/Content/a0(Clone)/ButtonNext");
            // Two presses of Next on the first slot give the queue that is checked below.
            game.Click("a0(Clone)/ButtonNext");
            game.Click("a0(Clone)/ButtonNext");
            game.Click("GroupSet/Save");
            game.WaitFor("UI_Tip", "ContentText", "保存成功");
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 2 }, TestServer.Read(() => player.Skills.SkillQueue.ToArray()));
            // The 2.5-second wait lets the first tip go away before the second save.
            game.Run("wait 2.5");
            game.Click("GroupSet/Save");
            game.WaitFor("UI_Tip", "ContentText", "保存成功");
            // Only one saveSkillQueue request appears in the log, so saving an unchanged queue
            // shows the tip without sending anything.
            Assert.Single(game.Log.Split('\n'), l => l.Contains("Req:") && l.Contains("saveSkillQueue"));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void SkillCatalogue_EachClassTabListsThatClassSkills()
        {
            using var game = Game.EnterNewPlayer();
            game.Click("ToggleChange");
            game.Click("GroupChange/ButtonInfo");
            game.WaitFor("UIPop_SkillInfo(Clone)/ToggleHero8");
            for (var i = 1; i <= 8; i++)
            {
                game.Click("ToggleHero" + i);
                // Each tab must list exactly that class's skills, in config order. Cutting each
                // line at "Text=" leaves only the text to compare.
                var expected = ConfigSkill.GetHeroSkills(SkillsNumbericHelper.GetHeroTypeByType(i)).Select(s => $"Text=\"{s.Name}\"");
                var shown = game.Show().Where(l => l.Contains("UIPop_SkillInfo(Clone)") && l.Contains("Item(Clone)/Name "))
                    .Select(l => l.Substring(l.IndexOf("Text=")));
                Assert.Equal(expected, shown);
            }
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void ChangeClass_WithTheRequiredSkillsChangesClassSkillsAndFight()
        {
            var (user, player) = TestServer.NewPlayer(p =>
            {
                p.Hero.Level = 10;
                // Every skill that the change to Knight requires is set to the maximum level.
                foreach (var id in SkillsNumbericHelper.GetRequireSKillByChange(HeroType.Knight))
                {
                    p.Skills.GetSkill(id).Lv = NumbericHelper.SkillMaxLevel;
                }
            });
            using var game = new Game();
            game.EnterMain(user, "secret1");
            // The fight card shows 120 HP before the change and 165 after it.
            game.WaitFor("SSlot11/Card1(Clone)/Text", "Text=\"120/120\"");
            game.Click("ToggleChange");
            game.Click("UnReady/ButtonChange");
            game.Click("UIPop_ChangeHero(Clone)/ButtonChange1");
            game.WaitFor("UI_Alert", "Content", "剑卫");
            game.Click("ButtonOK");
            game.WaitFor("GroupChange/Ready/Desc", "当前职业", "剑卫");
            game.WaitGone("UIPop_ChangeHero(Clone)");
            game.WaitFor("SSlot11/Card1(Clone)/Text", "Text=\"165/165\"");
            Assert.Equal(HeroType.Knight, TestServer.Read(() => player.Hero.HeroType));
            game.Click("ToggleSkill");
            // The skill list now holds skill 101, which replaces the previous class's skills.
            game.WaitFor("GroupSkills/Content/Item(Clone)/Name", ConfigSkill.GetHeroSkill(101).Name);
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void ChangeClass_WithoutTheRequiredSkillsTellsWhatIsMissing()
        {
            using var game = Game.EnterNewPlayer();
            game.Click("ToggleChange");
            game.Click("UnReady/ButtonChange");
            game.Click("UIPop_ChangeHero(Clone)/ButtonChange1");
            game.WaitFor("UI_Tip", "ContentText", "转职剑卫所需技能等级不满足");
            Assert.DoesNotContain(game.Show(), l => l.Contains("ButtonVip"));
            // Missing skills give only a tip: no VIP option and no confirmation alert appear.
            Assert.DoesNotContain(game.Show(), l => l.Contains("UI_Alert"));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void VipClassChange_ChangesTheClass()
        {
            // With Vip set, the class change goes through the VIP popup, and the fifth button
            // changes the class to Wizard.
            var (user, player) = TestServer.NewPlayer(p => p.Player.Vip = true);
            using var game = new Game();
            game.EnterMain(user, "secret1");
            game.Click("ToggleChange");
            game.Click("GroupChange/ButtonVip");
            game.Click("UIPop_VipChange(Clone)/ButtonChange5");
            game.WaitFor("GroupChange/Ready/Desc", "当前职业", "大法师");
            game.WaitGone("UIPop_VipChange(Clone)");
            Assert.Equal(HeroType.Wizard, TestServer.Read(() => player.Hero.HeroType));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Rebirth_AtLevel99OverwritesTheHero()
        {
            var (user, player) = TestServer.NewPlayer(p =>
            {
                p.Hero.HeroType = HeroType.Knight;
                p.Hero.Level = NumbericHelper.HeroMaxLevel;
                // Five coins more than the rebirth cost, so exactly 5 must be left afterwards.
                p.Player.Coin = NumbericHelper.GetHeroResetCostCoin(1) + 5;
            });
            using var game = new Game();
            game.EnterMain(user, "secret1");
            game.Click("ToggleChange");
            game.Click("Ready/ButtonReset");
            game.WaitFor("UI_Alert", "Content", "转生");
            game.Click("ButtonOK");
            game.WaitFor("UIMain(Clone)/TextC", "Text=\"5\"");
            game.WaitFor("GroupChange/UnReady/ButtonChange");
            game.Click("ToggleStatus");
            game.WaitFor("GroupStatus/Level/Level", "Text=\"1\"");
            // Rebirth resets the class to Sword and the level to 1, and raises ResetProgress from
            // 0 to 1.
            Assert.Equal((HeroType.Sword, 1, 1), TestServer.Read(() => (player.Hero.HeroType, player.Hero.Level, player.Hero.ResetProgress)));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Rebirth_UnderLevel99SaysTheLevelIsTooLow()
        {
            using var game = Game.EnterNewPlayer(p =>
            {
                p.Hero.HeroType = HeroType.Knight;
                // One level short of the maximum, with enough coin, so only the level can cause
                // the refusal.
                p.Hero.Level = NumbericHelper.HeroMaxLevel - 1;
                p.Player.Coin = NumbericHelper.GetHeroResetCostCoin(1);
            });
            game.Click("ToggleChange");
            game.Click("Ready/ButtonReset");
            game.Click("ButtonOK");
            game.WaitFor("UI_Tip", "ContentText", "英雄等级不足");
            game.Quit();
            Assert.Empty(game.Errors);
            // No heroReset request is logged, so the refusal happens in the client without asking
            // the server.
            Assert.DoesNotContain("heroReset", game.Log);
        }

        [Fact]
        public void AssignPoints_StopsAtTheCapWhichGrowsWithRebirths()
        {
            using var game = Game.EnterNewPlayer(p =>
            {
                p.Hero.ResetProgress = 1;
                p.Hero.Str = 100;
                p.Hero.Agi = 105;
                // After one rebirth, the Agi add is refused and the Str add is accepted, although
                // 100 points are free. The cap is therefore reached at Agi 105 but not at Str 101.
                p.Hero.Points = 100;
            });
            game.WaitFor("TextPointNum", "Text=\"100\"");
            game.Click("ItemAgi/ButtonAdd");
            Assert.Equal("100", game.TextOf("TextPointNum"));
            game.Click("ItemStr/ButtonAdd");
            Assert.Equal("+1", game.TextOf("ItemStr/TextAdded"));
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
