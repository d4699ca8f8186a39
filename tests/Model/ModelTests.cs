/*
 * Checks the client framework inside the test process, not through a separate game. It covers
 * XTask exceptions, cancelled timer waits, HTTP error statuses, the dictionary pool behind request
 * bodies, and a login token kept across a new player process. The tests start the engine with
 * Engine.Start where they need it. They drive async work to its end through Engine.Await or
 * PlayerLoopHost.RunFor.
 */
using System.Collections.Generic;
using System.IO;
using BestHTTP;
using Hotfix;
using Model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        [Fact]
        public void AwaitedXTaskException_ReachesTheCaller()
        {
            Engine.Start();

            async XTask<int> Fail()
            {
                // Fail throws only after a timer wait, so the exception has to cross a resumed,
                // awaited task rather than a synchronous throw.
                await TimerComponent.Instance.WaitAsync(10);
                throw new HttpException(HttpExceptionType.HttpError, 500, "down");
            }

            async XTask<string> Call()
            {
                try
                {
                    await Fail();
                    return "no exception";
                }
                catch (HttpException e)
                {
                    return "caught " + e.StatusCode;
                }
            }

            // Engine.Await runs the loop until Call ends, and the string shows that the catch
            // block saw status 500.
            Assert.Equal("caught 500", Engine.Await(Call()));
        }

        [Fact]
        public void CancelledWait_NeverResumes()
        {
            Engine.Start();
            var resumed = new List<string>();

            async XVoid Wait(string name, XCancellationToken token)
            {
                await TimerComponent.Instance.WaitAsync(50, token);
                resumed.Add(name);
            }

            var cancel = new XCancellationToken();
            // Both waits start before the cancel, so only the cancelled one may be dropped; 0.3
            // seconds of loop is well past the 50 ms timer.
            Wait("cancelled", cancel).Coroutine();
            Wait("kept", new XCancellationToken()).Coroutine();
            cancel.Cancel();
            PlayerLoopHost.RunFor(0.3f);

            // A list holding only "kept" shows that the cancelled wait never ran the line after
            // its await.
            Assert.Equal(new[] { "kept" }, resumed);
        }

        [Fact]
        public void HttpErrorStatus_BecomesHttpExceptionWithThatStatus()
        {
            Engine.Start();
            // Posting to a path the test server does not serve yields a 404 for the client to turn
            // into an exception.
            var task = HttpComponent.Instance.ReqUrlEncodeAsync(TestServer.Instance.BaseAddress + "/v1/no/such",
                HTTPMethods.Post, new Dictionary<string, string> { { "A", "1" } });

            var e = Assert.Throws<HttpException>(() => Engine.Await(task));
            Assert.Equal(HttpExceptionType.HttpError, e.Type);
            Assert.Equal(404, e.StatusCode);
        }

        [Fact]
        public void PoolRecycle_EmptiesTheDictionary()
        {
            var body = ServiceHelper.CreateBody();
            body["UserName"] = "someone";
            ServiceHelper.kvPool.Recycle(body);

            // The pool hands back the dictionary just recycled, and it must be empty, so the
            // earlier UserName is gone.
            var next = ServiceHelper.CreateBody();
            Assert.Same(body, next);
            Assert.Empty(next);
            // Recycling it again leaves the pool as the test found it.
            ServiceHelper.kvPool.Recycle(next);
        }

        /// <summary>
        /// The token the login stores through LocalStorage is read by a new player process, which logs in with it
        /// and shows the zone without the login form.
        /// </summary>
        [Fact]
        public void LocalStorageValue_SurvivesANewProcess()
        {
            Engine.Start();
            var folder = Directory.CreateTempSubdirectory("player").FullName;
            // A fresh temp folder keeps the stored token apart from other tests, and the same
            // folder is passed to the new Game.
            PlayerLoopHost.PersistentDataPath = Path.Combine(folder, ".unity");
            var user = TestServer.NewName();
            TestServer.NewAccount(user, "secret1");
            Assert.True(Engine.Await(ApiAccount.Login(user, "secret1")));

            using var game = new Game(folder);
            game.WaitFor("TextZone", "[1区]");
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
