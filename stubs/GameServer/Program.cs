// Stand-in for the game's web server: the console program that runs it (see Server.cs). Not the real
// server's code.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// --port N (default 8080), --state FILE (default state.json here), --data FILE (default data.json
        /// beside the program). Runs until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = 8080;
            string stateFile = Path.Combine(Directory.GetCurrentDirectory(), "state.json");
            string dataFile = Path.Combine(AppContext.BaseDirectory, "data.json");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port":
                        port = int.Parse(args[i + 1]);
                        break;
                    case "--state":
                        stateFile = args[i + 1];
                        break;
                    case "--data":
                        dataFile = args[i + 1];
                        break;
                }
            }
            Server server = new Server(stateFile, dataFile);
            server.Start(port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
