// Entry of the server stand-in: GameServer [--port N] [scenario file]; lines typed on standard
// input (class name, then its fields as JSON) are sent to the connected client.
using System;
using System.IO;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            LoginInfo.Load(Path.Combine(App.DataPath, "settings.xml"));
            int port = LoginInfo.ServerPort;
            string scenario = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[++i]);
                else
                    scenario = args[i];
            }
            Server server = new Server(port, scenario == null ? null : File.ReadAllLines(scenario));
            server.Start();
            Console.WriteLine("server: listening on port " + server.Port);
            string line;
            while ((line = Console.ReadLine()) != null)
                server.SendLine(line);
            while (Console.IsInputRedirected)
                System.Threading.Thread.Sleep(1000);
        }
    }
}
