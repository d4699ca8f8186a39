using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using Hotfix;
using Model;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The player's start run inside the test process: the start scene's Model.Init, the hotfix it loads, frames
    /// driven by the tests. Engine state is static, so it starts once per process; tests run one at a time.
    /// </summary>
    public static class Engine
    {
        private static readonly LogWriter log = new LogWriter();
        private static bool started;

        /// <summary>
        /// Starts the engine on the first call (the hotfix reaches the login screen); every call starts a new log.
        /// </summary>
        public static void Start()
        {
            if (!started)
            {
                started = true;
                Console.SetError(log);
                PlayerLoopHost.IsEditor = true;
                PlayerLoopHost.PersistentDataPath = Path.Combine(Directory.CreateTempSubdirectory("engine").FullName, ".unity");
                // The server stand-in in this process has registered the skills; the client's start registers them
                // itself.
                TestServer.Instance.ToString();
                ((System.Collections.IDictionary)typeof(SkillHelper).GetField("skillMap",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
                new GameObject("Init").AddComponent<global::Model.Init>();
                PlayerLoopHost.RunFor(0.2f);
                Assert.NotNull(Hotfix.App.Scene.GetComponent<Login>());
            }
            log.Clear();
        }

        /// <summary>
        /// Log lines since Start that tell of a failure.
        /// </summary>
        public static List<string> Errors => log.Lines()
            .Where(l => l.StartsWith("Error") || l.StartsWith("Exception") || l.Contains("Exception:")).ToList();

        /// <summary>
        /// Runs frames until the task completes; its result, or its exception thrown here.
        /// </summary>
        public static T Await<T>(XTask<T> task)
        {
            for (var i = 0; i < 10 * PlayerLoopHost.FrameRate && !task.IsCompleted; i++)
            {
                PlayerLoopHost.RunFrameInRealTime();
            }
            return task.GetResult();
        }

        /// <summary>
        /// A new account with a player on the server, logged in and in the zone through the client's Api classes,
        /// with the client's Data filled and the main screen entered as LoginUI does (once per process).
        /// </summary>
        public static PlayerState Enter()
        {
            var user = TestServer.NewName();
            var p = TestServer.NewAccount(user, "secret1", TestServer.NewName("n"));
            Assert.True(Await(ApiAccount.Login(user, "secret1")));
            Assert.True(Await(ApiAccount.LoginZone(1)));
            var info = Await(ApiPlayer.GetPlayerInfo());
            Data.Player = info.Player;
            Data.Hero = info.Hero;
            Data.Skills = info.Skills;
            Data.Daily = info.Daily;
            Data.FightData = info.FightData;
            // The program makes the main screen once; later players keep it (its effect pools outlive it).
            if (Hotfix.App.Scene.GetComponent<Main>() == null)
            {
                Hotfix.App.EventSystem.Dispatch(new Hotfix.AppEvent.Main.Init());
            }
            return p;
        }

        /// <summary>
        /// Keeps the lines written to standard error (the engine's log, the server's log) and passes them on.
        /// </summary>
        private sealed class LogWriter : StringWriter
        {
            private readonly TextWriter inner = Console.Error;
            private readonly List<string> lines = new List<string>();

            public override void WriteLine(string value)
            {
                lock (lines)
                {
                    lines.Add(value);
                }
                inner.WriteLine(value);
            }

            public List<string> Lines()
            {
                lock (lines)
                {
                    return lines.ToList();
                }
            }

            public void Clear()
            {
                lock (lines)
                {
                    lines.Clear();
                }
            }
        }
    }
}
