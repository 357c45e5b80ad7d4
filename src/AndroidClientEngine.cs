using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using XBSlink.XlinkKai;

namespace XBSlink.Android
{
    /// <summary>
    /// The UDP client of the engine's text protocol. Each datagram received raises
    /// ProcessReceivedMessage and goes to Process.ProcessMessage, on the client's own thread.
    /// </summary>
    public class AndroidClientEngine
    {
        /// <summary>
        /// The last message received, recorded by ProcessMessage: requests go back to its sender.
        /// </summary>
        public static xlink_msg last_logged_engine;

        public AndroidClientEngineProcess Process;
        private volatile UdpClient udp;

        public event Action<xlink_msg> ProcessReceivedMessage;
        public event Action LoginAccepted;
        public event Action Disconnect;
        public event Action<xbs_cloud> CloudReceived;
        public event Action<xbs_cloud> CloudRemoved;
        public event Action<string> FriendReceived;
        public event Action<string, string> ChatMessage;
        public event Action<string, string> PmMessage;
        public event Action<string> UserJoins;
        public event Action<string> UserLeave;
        public event Action<string> DebugMessage;

        public AndroidClientEngine()
        {
            Process = new AndroidClientEngineProcess(this);
        }

        /// <summary>
        /// Opens a socket on a free port, closing any earlier one, and receives on a background thread.
        /// </summary>
        public void Start()
        {
            Stop();
            UdpClient socket = new UdpClient(0) { EnableBroadcast = true };
            udp = socket;
            new Thread(() => Receive(socket)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The socket is forgotten before it closes, so its receive thread ends without logging.
        /// </summary>
        public void Stop()
        {
            UdpClient socket = udp;
            udp = null;
            if (socket != null)
                socket.Close();
        }

        private void Receive(UdpClient socket)
        {
            while (socket == udp)
            {
                IPEndPoint source = null;
                byte[] data;
                try
                {
                    data = socket.Receive(ref source);
                    // Closed by Stop, which may instead make the receive return an empty datagram.
                    if (socket != udp)
                        return;
                }
                catch (Exception) when (socket != udp)
                {
                    // Closed by Stop, which may make the receive fail in any way.
                    return;
                }
                catch (SocketException e)
                {
                    // Such as an unreachable engine: logged, and the client goes on.
                    cDebugMessage(e.Message);
                    continue;
                }
                xlink_msg msg = new xlink_msg(Encoding.UTF8.GetString(data), source.Address);
                if (ProcessReceivedMessage != null)
                    ProcessReceivedMessage(msg);
                Process.ProcessMessage(msg);
            }
        }

        /// <summary>
        /// Sends to the engine that wrote last, at the engine port.
        /// </summary>
        public void SendMessage(string message)
        {
            Send(message, last_logged_engine.src_ip);
        }

        /// <summary>
        /// Sends to the broadcast address of the phone's own network, taken as MOBILE_LOCAL_IP's /24.
        /// </summary>
        public void SendBroadCast(string message)
        {
            byte[] address = IPAddress.Parse(EnvironmentEx.MOBILE_LOCAL_IP).GetAddressBytes();
            address[3] = 255;
            Send(message, new IPAddress(address));
        }

        private void Send(string message, IPAddress address)
        {
            UdpClient socket = udp;
            if (socket == null)
            {
                cDebugMessage("client stopped, not sent: " + message);
                return;
            }
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(message);
                socket.Send(data, data.Length, new IPEndPoint(address, EnvironmentEx.ENGINE_PORT));
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                cDebugMessage(e.Message);
            }
        }

        public void cLoginAcceptedHandler()
        {
            if (LoginAccepted != null)
                LoginAccepted();
        }

        public void cDisconnectHandler()
        {
            if (Disconnect != null)
                Disconnect();
        }

        public void cCloudReceivedHandler(xbs_cloud cloud)
        {
            if (CloudReceived != null)
                CloudReceived(cloud);
        }

        public void cChatMessageHandler(string username, string message)
        {
            if (ChatMessage != null)
                ChatMessage(username, message);
        }

        public void cPmMessageHandler(string username, string message)
        {
            if (PmMessage != null)
                PmMessage(username, message);
        }

        public void cUserJoinsHandler(string username)
        {
            if (UserJoins != null)
                UserJoins(username);
        }

        public void cUserLeaveHandler(string username)
        {
            if (UserLeave != null)
                UserLeave(username);
        }

        private void cDebugMessage(string message)
        {
            if (DebugMessage != null)
                DebugMessage(message);
        }
    }
}
