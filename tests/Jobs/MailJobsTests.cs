/*
 * Drives a client session against the test server to check the reward-mail popup. It checks that
 * system mails come before common mails, that the list is empty when every mail is already
 * received, and that receiving both starting mails counts the badge down. Each test makes a fresh
 * player with TestServer.NewPlayer and enters the main scene with the shared password. It then
 * acts by clicking object paths and waits on the text those paths show. Any server state a test
 * changes is changed under the lock on TestServer.Instance.State before the client starts, and
 * each test ends by quitting and expecting no client errors.
 */
using Hotfix;
using Xunit;

namespace Tests.Jobs
{
    public class MailJobsTests
    {
        [Fact]
        public void MailList_ShowsSystemMailsThenCommonMails()
        {
            var (user, me) = TestServer.NewPlayer();
            using var game = new Game();
            game.EnterMain(user, TestServer.Password);
            game.Click("RewardGroup/Group/Item(Clone)");
            game.WaitFor("UIPop_RewardMail(Clone)/Content/Item(Clone)/Type", "通用邮件");
            var show = game.Show();
            // Show yields one line per object as its path plus its text, so FindIndex gives each
            // row's position, or -1 when that label is absent.
            var system = show.FindIndex(l => l.EndsWith("Content/Item(Clone)/Type Text=\"系统邮件\""));
            var common = show.FindIndex(l => l.EndsWith("Content/Item(Clone)/Type Text=\"通用邮件\""));
            // InRange with 0 and common - 1 fails both when the system row is missing (-1) and
            // when it comes after the common row; system at 0 and common at 3 passes.
            Assert.InRange(system, 0, common - 1);
            // The line right after the system row's Type must be its Title, which ties the welcome
            // title to that row.
            Assert.Equal("UIPop_RewardMail(Clone)/Content/Item(Clone)/Title Text=\"欢迎\"", show[system + 1]);
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void MailList_WithNoUnreadMail_ShowsNoRowsAndAsksNothing()
        {
            var (user, me) = TestServer.NewPlayer();
            lock (TestServer.Instance.State)
            {
                // Marking every mail received leaves nothing unread for the popup to list.
                me.Mails.ForEach(m => m.Received = true);
            }
            using var game = new Game();
            game.EnterMain(user, TestServer.Password);
            game.Click("RewardGroup/Group/Item(Clone)");
            game.WaitFor("UIPop_RewardMail(Clone)/ButtonClose");
            // The extra half second gives a late list fill time to appear before the check that no
            // row exists.
            game.Run("wait 0.5");
            Assert.DoesNotContain(game.Show(), l => l.Contains("UIPop_RewardMail(Clone)/Content/Item(Clone)"));
            game.Quit();
            // With no mail to list, the client must not send a detail request at all.
            Assert.DoesNotContain("getMailDetails", game.Log);
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void ReceiveMail_GrantsCoinAndPiece_RemovesTheRowAndCountsDown()
        {
            var (user, me) = TestServer.NewPlayer();
            using var game = new Game();
            game.EnterMain(user, TestServer.Password);
            // The badge starts at 2, one for each mail a new player has.
            game.WaitFor("RewardGroup/Group/Item(Clone)/TextCnt", "\"2\"");
            game.Click("RewardGroup/Group/Item(Clone)");
            game.WaitFor("UIPop_RewardMail(Clone)/Content/Item(Clone)/Type", "通用邮件");

            // The newest row is the common mail with the piece.
            game.Click("UIPop_RewardMail(Clone)/Content/Item(Clone)");
            game.WaitFor("UIPop_ReceiveMail(Clone)/BtnText", "领取");
            game.WaitFor("UIPop_ReceiveMail(Clone)/Expired", "保存期限：");
            game.Click("UIPop_ReceiveMail(Clone)/Button");
            // The received row must leave the list and the detail popup must close before the
            // badge is expected to drop from 2 to 1.
            game.WaitGone("通用邮件");
            game.WaitGone("UIPop_ReceiveMail(Clone)");
            game.WaitFor("RewardGroup/Group/Item(Clone)/TextCnt", "\"1\"");

            game.Click("UIPop_RewardMail(Clone)/Content/Item(Clone)");
            game.WaitFor("UIPop_ReceiveMail(Clone)/BtnText", "确认");
            game.Click("UIPop_ReceiveMail(Clone)/Button");
            game.WaitGone("系统邮件");
            // The coin label uses the client's own short number format, so the expected text is
            // built with the same helper for 10000.
            game.WaitFor("UIMain(Clone)/TextC", $"\"{NumberHelper.NumToShortString(10000)}\"");

            game.Click("ButtonEquip");
            // The received piece shows up as one item in the backpack count.
            game.WaitFor("GroupEquip/TextCnt", "背包 1/");
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
