// Stand-in for the game's server (not rebuilt): answers the client's requests on 127.0.0.1.
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// Usage: GameServer [port]. Without a port it takes the one the client's config names
        /// (the first http://127.0.0.1:PORT under 001_Rambo/Assets/Resources). The players and clans
        /// are kept in players.json beside the program, so a client's saved player is known at the next run.
        /// </summary>
        public static int Main(string[] args)
        {
            var root = GameServerHost.FindRoot(Directory.GetCurrentDirectory()) ?? GameServerHost.FindRoot(AppContext.BaseDirectory);
            if (root == null)
            {
                Console.Error.WriteLine("Rambo.sln not found above the current directory");
                return 1;
            }

            int port;
            if (args.Length == 0 || !int.TryParse(args[0], out port))
            {
                port = ConfiguredPort(root);
            }
            if (port <= 0)
            {
                Console.Error.WriteLine("No port given and none in the client's config");
                return 1;
            }

            using (var host = new GameServerHost(port, root) { SavePath = Path.Combine(AppContext.BaseDirectory, "players.json") })
            using (var chat = new ChatServerHost(host, port + 1))
            {
                host.Start();
                chat.Start();
                Console.WriteLine("Game server stand-in on " + host.BaseUrl + ", chat on 127.0.0.1:" + chat.Port);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }

        private static int ConfiguredPort(string root)
        {
            var resources = Path.Combine(root, "001_Rambo", "Assets", "Resources");
            if (!Directory.Exists(resources))
            {
                return 0;
            }
            foreach (var file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
            {
                var match = Regex.Match(File.ReadAllText(file), @"http://127\.0\.0\.1:(\d+)");
                if (match.Success)
                {
                    return int.Parse(match.Groups[1].Value);
                }
            }
            return 0;
        }
    }
}
