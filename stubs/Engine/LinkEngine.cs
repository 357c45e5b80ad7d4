// Stand-in for the desktop link engine that the app remote-controls: it keeps real state, answers
// on UDP each request that the app can send, and prints every message it receives and sends. Its
// console stands for the rest of the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Engine
{
    public class LinkEngine : IDisposable
    {
        private class Cloud
        {
            public int Max;
            public string Password = "";
            public readonly List<string> Nodes = new List<string>();
        }

        public const int DEFAULT_PORT = 34522;

        private readonly UdpClient socket;
        private readonly TextWriter output;
        private readonly string nickname;
        // The clouds by name; "" is where the engine's nodes are before it joins a cloud.
        private readonly Dictionary<string, Cloud> clouds = new Dictionary<string, Cloud>() { { "", new Cloud() } };
        private string current = "";
        private IPEndPoint client;
        private volatile bool closed;

        /// <summary>
        /// Listens on the port (0 takes a free one) on every local address, so that discovery sent to
        /// a broadcast address reaches it.
        /// </summary>
        public LinkEngine(int port, string nickname, TextWriter output)
        {
            this.nickname = nickname;
            this.output = output;
            socket = new UdpClient(new IPEndPoint(IPAddress.Any, port));
            Port = ((IPEndPoint)socket.Client.LocalEndPoint).Port;
            new Thread(Receive) { IsBackground = true }.Start();
        }

        public int Port { get; private set; }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DEFAULT_PORT;
            using (LinkEngine engine = new LinkEngine(port, args.Length > 1 ? args[1] : "me", Console.Out))
            {
                Console.WriteLine("engine on UDP port " + engine.Port + "; type help for the network's commands");
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    try
                    {
                        engine.Command(line);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                    }
                }
            }
        }

        private void Receive()
        {
            while (!closed)
            {
                try
                {
                    IPEndPoint from = null;
                    byte[] data = socket.Receive(ref from);
                    if (closed)
                        return;
                    lock (clouds)
                        Handle(Encoding.UTF8.GetString(data), from);
                }
                catch (Exception) when (closed)
                {
                    return;
                }
                catch (SocketException)
                {
                    // A client that went away makes the next receive fail; the engine goes on.
                }
            }
        }

        private static string Field(string[] fields, int index)
        {
            return index < fields.Length ? fields[index] : "";
        }

        private void Handle(string message, IPEndPoint from)
        {
            Print("received from " + from + ": " + message);
            string[] fields = message.Split(';');
            switch (fields[0])
            {
                case "KAI_CLIENT_DISCOVER":
                    Send(from, client == null || client.Equals(from) ? "KAI_CLIENT_ENGINE_HERE;" : "KAI_CLIENT_ENGINE_IN_USE;");
                    break;
                case "KAI_CLIENT_TAKEOVER":
                    if (client != null && !client.Equals(from))
                        Send(client, "KAI_CLIENT_DETACH;");
                    goto case "KAI_CLIENT_ATTACH";
                case "KAI_CLIENT_ATTACH":
                    client = from;
                    Send(from, "KAI_CLIENT_ATTACH;");
                    break;
                case "KAI_CLIENT_GETSTATE":
                    Send(from, "KAI_CLIENT_USER_DATA;" + nickname + ";");
                    break;
                case "KAI_GET_SERVER_INFO":
                    Send(from, "KAI_SERVER_INFO;Engine stand-in;Online;" + nickname + ";localhost;" + Port + ";1.0;");
                    break;
                case "KAI_CLIENT_LOGOUT":
                case "KAI_CLIENT_DETACH":
                    client = null;
                    break;
                case "KAI_CLIENT_GET_VECTORS":
                    foreach (KeyValuePair<string, Cloud> cloud in clouds.Where(c => c.Key != ""))
                        Send(from, "KAI_CLIENT_USER_SUB_VECTOR;" + cloud.Key + ";" + cloud.Value.Nodes.Count + ";0;" + (cloud.Value.Password != "" ? "1" : "0") + ";" + cloud.Value.Max + ";");
                    break;
                case "KAI_CLIENT_VECTOR":
                    Join(from, Field(fields, 1), Field(fields, 2));
                    break;
                case "KAI_CLIENT_CHAT":
                    Send(from, "KAI_CLIENT_CHAT;" + current + ";" + nickname + ";" + Field(fields, 1) + ";");
                    break;
                case "KAI_CLIENT_PM":
                    Print("pm to " + Field(fields, 1) + ": " + Field(fields, 2));
                    break;
            }
        }

        /// <summary>
        /// Joins the cloud, created if new, and tells the client who is in it already.
        /// </summary>
        private void Join(IPEndPoint from, string name, string password)
        {
            Cloud cloud;
            if (!clouds.TryGetValue(name, out cloud))
                clouds[name] = cloud = new Cloud() { Max = 32, Password = password };
            if (cloud.Password != password)
            {
                Print("wrong password for " + name);
                return;
            }
            current = name;
            foreach (string node in cloud.Nodes)
                Send(from, "KAI_CLIENT_JOINS_CHAT;" + name + ";" + node + ";");
        }

        /// <summary>
        /// The rest of the network: cloud NAME MAX [PASSWORD], join NAME, leave NAME, say NAME TEXT,
        /// pm NAME TEXT, detach.
        /// </summary>
        public void Command(string line)
        {
            string[] words = line.Trim().Split(' ', 3);
            string argument = Field(words, 2);
            lock (clouds)
            {
                switch (words[0])
                {
                    case "cloud":
                        string[] settings = argument.Split(' ');
                        Cloud cloud;
                        if (!clouds.TryGetValue(words[1], out cloud))
                            clouds[words[1]] = cloud = new Cloud();
                        cloud.Max = int.Parse(settings[0]);
                        cloud.Password = Field(settings, 1);
                        break;
                    case "join":
                        clouds[current].Nodes.Add(words[1]);
                        SendClient("KAI_CLIENT_JOINS_CHAT;" + current + ";" + words[1] + ";");
                        break;
                    case "leave":
                        clouds[current].Nodes.Remove(words[1]);
                        SendClient("KAI_CLIENT_LEAVES_CHAT;" + current + ";" + words[1] + ";");
                        break;
                    case "say":
                        SendClient("KAI_CLIENT_CHAT;" + current + ";" + words[1] + ";" + argument + ";");
                        break;
                    case "pm":
                        SendClient("KAI_CLIENT_PM;" + words[1] + ";" + argument + ";");
                        break;
                    case "detach":
                        SendClient("KAI_CLIENT_DETACH;");
                        client = null;
                        break;
                    default:
                        Print("commands: cloud NAME MAX [PASSWORD], join NAME, leave NAME, say NAME TEXT, pm NAME TEXT, detach, quit");
                        break;
                }
            }
        }

        private void SendClient(string message)
        {
            if (client == null)
                Print("no client attached: " + message);
            else
                Send(client, message);
        }

        private void Send(IPEndPoint to, string message)
        {
            Print("sent to " + to + ": " + message);
            byte[] data = Encoding.UTF8.GetBytes(message);
            socket.Send(data, data.Length, to);
        }

        private void Print(string line)
        {
            lock (output)
                output.WriteLine(line);
        }

        public void Dispose()
        {
            closed = true;
            socket.Close();
        }
    }
}
