// Stand-in for the game server (not the real one): the console host; runs until Ctrl+C or SIGTERM.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // An optional prefix (e.g. "http://127.0.0.1:8091/") replaces the default address.
            var server = args.Length > 0 ? new Server(args[0]) : new Server();
            server.Start();

            var quit = new ManualResetEventSlim(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => quit.Set();
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
                   {
                       context.Cancel = true;
                       quit.Set();
                   }))
            {
                quit.Wait();
            }
            server.Stop();
            Console.Error.WriteLine("[GameServer] stopped");
        }
    }
}
