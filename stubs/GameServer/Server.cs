// Stand-in for the game's login and game server, written for this project: it speaks the
// client's own wire format (MySerializer), answers the logon commands, enters the client into the
// game, prints what it receives and sends the messages of a scenario. It holds no game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        readonly TcpListener listener;
        readonly List<string> scenario;
        readonly List<NetworkStream> clients = new List<NetworkStream>();
        public readonly List<object> Received = new List<object>();
        public TextWriter Log = Console.Out;
        public int MapID = 1;

        public Server(int port, IEnumerable<string> scenario = null)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.scenario = scenario == null ? new List<string>() : scenario.ToList();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
                clients.ForEach(c => c.Close());
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    lock (clients)
                        clients.Add(client.GetStream());
                    new Thread(() => ClientLoop(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        void ClientLoop(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            var reader = new BinaryReader(stream);
            try
            {
                while (true)
                {
                    byte[] frame = reader.ReadBytes(reader.ReadInt32());
                    object msg = MySerializer.Decode(frame, "MSGC2S_");
                    if (msg == null)
                    {
                        Print("recv unknown " + BitConverter.ToString(frame));
                        continue;
                    }
                    lock (Received)
                        Received.Add(msg);
                    Print("recv " + msg.GetType().Name + " " + JsonSerializer.Serialize(msg, msg.GetType(), json));
                    Answer(stream, client, msg);
                }
            }
            catch (Exception)
            {
                Print("client left");
            }
            lock (clients)
                clients.Remove(stream);
        }

        void Print(string line)
        {
            lock (Log)
            {
                Log.WriteLine(line);
                Log.Flush();
            }
        }

        void Answer(NetworkStream stream, TcpClient client, object msg)
        {
            if (msg is UserVerifyVerCmd)
            {
                ReturnClientIP ip = new ReturnClientIP();
                ip.pstrIP = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                Send(stream, ip);
            }
            else if (msg is UserLoginInLoginCmd || msg is UserLoginBaseInLoginCmd || msg is UserLoginnewInLoginCmd)
            {
                LoginReturnServerListCmd list = new LoginReturnServerListCmd();
                list.accid = 1000;
                list.data = new[] { Zone(1, "Server 1"), Zone(2, "Server 2") };
                Send(stream, list);
            }
            else if (msg is SelectServerQuestCmd)
            {
                // As a game server: the player's data, then the region enter, then the rest.
                foreach (string line in scenario.Where(IsPlayer))
                    SendLine(stream, line);
                MSGS2C_RGNENTER enter = new MSGS2C_RGNENTER();
                enter.nMapID = MapID;
                enter.nMapResID = MapID;
                enter.nRegionID = MapID;
                enter.nRegionResID = MapID;
                enter.fX = 10;
                enter.fZ = 10;
                Send(stream, enter);
                foreach (string line in scenario.Where(l => !IsPlayer(l)))
                    SendLine(stream, line);
            }
        }

        static bool IsPlayer(string line)
        {
            return line.TrimStart().StartsWith(typeof(MSGS2C_MAINPLAYER_INFO).Name + " ");
        }

        static ServerInfo Zone(int id, string name)
        {
            ServerInfo zone = new ServerInfo();
            zone.zoneid = id;
            zone.zoneindex = id;
            zone.showindex = id;
            zone.state = 1;
            zone.szName = name;
            zone.szZoneName = name;
            return zone;
        }

        public void Send(NetworkStream stream, object msg)
        {
            byte[] data = MySerializer.Serialize(msg);
            lock (stream)
            {
                stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
                stream.Write(data, 0, data.Length);
            }
            Print("sent " + msg.GetType().Name);
        }

        /// <summary>Sends a line of the scenario form (class name, then its fields as JSON) to every client.</summary>
        public void SendLine(string line)
        {
            List<NetworkStream> all;
            lock (clients)
                all = clients.ToList();
            foreach (NetworkStream stream in all)
                SendLine(stream, line);
        }

        void SendLine(NetworkStream stream, string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return;
            try
            {
                Send(stream, Parse(line));
            }
            catch (Exception e)
            {
                Print("bad line: " + line + ": " + e.Message);
            }
        }

        public static object Parse(string line)
        {
            int space = line.IndexOf(' ');
            string name = space < 0 ? line : line.Substring(0, space);
            Type type = typeof(NullUserCmd).Assembly.GetType(name);
            if (type == null)
                throw new ArgumentException("no message " + name);
            object msg = Activator.CreateInstance(type, true);
            if (space > 0)
                Fill(msg, JsonDocument.Parse(line.Substring(space + 1)).RootElement);
            return msg;
        }

        /// <summary>
        /// A field's value from its JSON; a byte array given as {"lzw":"base64"} is those bytes packed
        /// as the server packs player data (LZW.lzw_encode).
        /// </summary>
        static object Value(JsonElement value, Type type)
        {
            JsonElement plain;
            if (type == typeof(byte[]) && value.ValueKind == JsonValueKind.Object && value.TryGetProperty("lzw", out plain))
            {
                byte[] bytes = plain.GetBytesFromBase64();
                return LZW.Instance.lzw_encode(bytes, (uint)bytes.Length);
            }
            return value.Deserialize(type, json);
        }

        static void Fill(object target, JsonElement fields)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null)
                    throw new ArgumentException("no field " + p.Name);
                f.SetValue(target, Value(p.Value, f.FieldType));
            }
        }
    }
}
