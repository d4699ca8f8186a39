using Xunit;

namespace Tests.Jobs
{
    public class AccountJobsTests
    {
        [Fact]
        public void Register_ShowsTheZoneGroup()
        {
            using var game = new Game();
            var name = TestServer.NewName();
            game.WaitFor("UILogin(Clone)/ButtonReg");
            game.Click("UILogin(Clone)/ButtonReg");
            game.Type("InputFieldNameR", name);
            game.Type("InputFieldPswR", "secret1");
            game.Type("InputFieldPswRR", "secret1");
            game.Click("UIPop_AccountReg(Clone)/ButtonReg");
            game.WaitFor("TextZone", "[1区]");
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
