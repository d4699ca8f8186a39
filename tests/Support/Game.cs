using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using GameServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game server stand-in, one per test run, on the address the client's editor start names.
    /// </summary>
    public static partial class TestServer
    {
        private static readonly Lazy<Server> server = new Lazy<Server>(() =>
        {
            var s = new Server();
            s.Start();
            return s;
        });

        public static Server Instance => server.Value;

        private static int next;

        /// <summary>
        /// A new user name of the server's length rule, unique in this run.
        /// </summary>
        public static string NewName(string prefix = "user")
        {
            return $"{prefix}{Environment.ProcessId % 10000:0000}{Interlocked.Increment(ref next):000}";
        }

        /// <summary>
        /// Registers an account through the server's own endpoint, and creates its player when a nickname is given.
        /// </summary>
        public static PlayerState NewAccount(string userName, string password, string nickName = null)
        {
            var http = new HttpClient { BaseAddress = new Uri(Instance.BaseAddress) };
            Post(http, "/v1/account/regUsername", null, ("UserName", userName), ("Password", password));
            if (nickName == null)
            {
                return null;
            }
            var token = Post(http, "/v1/account/loginUsername", null, ("UserName", userName), ("Password", password))
                .Headers.GetValues("x-token").First();
            Post(http, "/v1/player/createPlayer", token, ("Name", nickName));
            lock (Instance.State)
            {
                return Instance.State.Players.Values.First(p => p.Player.Name == nickName);
            }
        }

        private static HttpResponseMessage Post(HttpClient http, string path, string token, params (string, string)[] fields)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, path)
            {
                Content = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))
            };
            if (token != null)
            {
                request.Headers.Add("x-token", token);
            }
            var response = http.Send(request);
            var text = response.Content.ReadAsStringAsync().Result;
            Assert.Contains("\"status\":true", text);
            return response;
        }
    }

    /// <summary>
    /// The README's start: the player program, run as its own process, driven by its typed commands.
    /// </summary>
    public sealed partial class Game : IDisposable
    {
        private readonly Process process;
        private readonly List<string> output = new List<string>();
        private readonly List<string> log = new List<string>();
        private int sync;

        public string Folder { get; }

        public Game(string folder = null)
        {
            TestServer.Instance.ToString();
            Folder = folder ?? Directory.CreateTempSubdirectory("player").FullName;
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"))
            {
                WorkingDirectory = Folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            process = Process.Start(info);
            process.OutputDataReceived += (_, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
            process.ErrorDataReceived += (_, e) => { if (e.Data != null) lock (log) log.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        /// <summary>
        /// The log lines that tell of a failure.
        /// </summary>
        public List<string> Errors
        {
            get
            {
                lock (log)
                {
                    return log.Where(l => l.StartsWith("Error") || l.StartsWith("Exception") || l.Contains("Exception:")).ToList();
                }
            }
        }

        public string Log
        {
            get
            {
                lock (log)
                {
                    return string.Join("\n", log);
                }
            }
        }

        public void Send(string command)
        {
            process.StandardInput.WriteLine(command);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// Runs the commands and waits until the player has run them; returns what they printed.
        /// </summary>
        public List<string> Run(params string[] commands)
        {
            var marker = $"__sync{++sync}";
            foreach (var c in commands)
            {
                Send(c);
            }
            Send("click " + marker);
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                lock (output)
                {
                    var end = output.FindIndex(l => l == "click: no " + marker);
                    if (end >= 0)
                    {
                        var lines = output.Take(end).ToList();
                        output.RemoveRange(0, end + 1);
                        return lines;
                    }
                }
                Assert.False(process.HasExited, "the player ended:\n" + Log);
                Thread.Sleep(20);
            }
            throw new TimeoutException(string.Join(" | ", commands));
        }

        /// <summary>
        /// The `show` lines: path and values of each active object with a UI component.
        /// </summary>
        public List<string> Show()
        {
            return Run("show").Where(l => l != "--- show").ToList();
        }

        public void Click(string name)
        {
            Assert.Empty(Run("click " + name));
        }

        public void Type(string name, string text)
        {
            Assert.Empty(Run($"type {name} {text}"));
        }

        /// <summary>
        /// Runs frames until a `show` line holds every one of the parts, and returns that line.
        /// </summary>
        public string WaitFor(params string[] parts)
        {
            for (var i = 0; i < 100; i++)
            {
                var line = Show().LastOrDefault(l => parts.All(l.Contains));
                if (line != null)
                {
                    return line;
                }
                Run("wait 0.1");
            }
            throw new TimeoutException($"no line with {string.Join(", ", parts)}:\n{string.Join("\n", Show())}\n{Log}");
        }

        /// <summary>
        /// Runs frames until no `show` line holds the text.
        /// </summary>
        public void WaitGone(string part)
        {
            for (var i = 0; i < 100; i++)
            {
                if (!Show().Any(l => l.Contains(part)))
                {
                    return;
                }
                Run("wait 0.1");
            }
            throw new TimeoutException($"still shown: {part}");
        }

        /// <summary>
        /// Logs in with the account through the login window and enters the zone: the main screen is shown.
        /// </summary>
        public void EnterMain(string userName, string password)
        {
            WaitFor("UILogin(Clone)/ButtonLogin");
            Click("UILogin(Clone)/ButtonLogin");
            Type("LoginName", userName);
            Type("LoginPsw", password);
            Click("UIPop_AccountLogin(Clone)/ButtonLogin");
            WaitFor("ButtonJoin");
            Click("ButtonJoin");
            WaitFor("TextFightPower");
        }

        /// <summary>
        /// Quits as the user does; the player must end by itself.
        /// </summary>
        public void Quit()
        {
            Send("quit");
            Assert.True(process.WaitForExit(20000), "the player did not end");
            Assert.Equal(0, process.ExitCode);
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill(true);
            }
            process.Dispose();
        }
    }
}
