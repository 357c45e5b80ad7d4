/*
 * Dispatches incoming Kai-style client messages for the Android engine and builds the outgoing
 * commands it sends back. ProcessMessage switches on the message type. It answers the discovery
 * handshake by sending attach or takeover. On ATTACH it requests state, records the hub address
 * and signals login. Other handled types either copy parameters into static EnvironmentEx settings
 * or forward them to the engine's handler callbacks, and several matched types are left empty.
 * Outgoing commands are text built by xlink_client_messages_helper and passed to the engine for
 * sending.
 */
using System;
using XBSlink.Shared;
using XBSlink.XlinkKai;

namespace XBSlink.Android
{ 
    public class AndroidClientEngineProcess
    {
        /// <summary>
        /// The engine that both sends the outgoing commands and receives the handler callbacks; it
        /// is set by the constructor.
        /// </summary>
        public AndroidClientEngine _engine;


        public AndroidClientEngineProcess(AndroidClientEngine engine)
        {
            _engine = engine;
        }
        #region "Process Messages"
        // Begin process the messages
        public void ProcessMessage(xlink_msg msg)
        {
            // Stores every incoming message in a static field on the engine class before dispatch,
            // including types that are otherwise ignored.
            AndroidClientEngine.last_logged_engine = msg;
            // The handshake runs in steps: ENGINE_HERE is answered with an attach, IN_USE with a
            // takeover, and ATTACH completes login.
            if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_ENGINE_HERE)
            {
                KAI_CLIENT_ATTACH();
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_ENGINE_IN_USE)
            {
                KAI_CLIENT_TAKEOVER();
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_ATTACH)
            {
                KAI_CLIENT_GETSTATE();
                // The sender's address becomes the stored hub IP, and it is set before the
                // login-accepted handler runs.
                EnvironmentEx.XBSLINK_SERVER_HUB_IP = msg.src_ip.ToString();
                _engine.cLoginAcceptedHandler();
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_VECTOR)
            {

            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_STATUS)
            {

            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_SESSION_KEY)
            {

            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_USER_DATA)
            {
                string[] parameters = msg.GetParameters();
                // Here and in the cases below, a message with fewer fields than the case reads is
                // dropped silently, and a null parameter array counts as too short.
                if (!HasParameters(parameters, 1))
                    return;
                // Only the first field is used, with surrounding whitespace trimmed.
                EnvironmentEx.NICKNAME = parameters[0].Trim();
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_ARENA_STATUS)
            {

            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_CONNECTED_MESSENGER)
            {

            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_ADMIN_PRIVILEGES)
            {

            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_MODERATOR_PRIVILEGES)
            {

            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_ADD_CONTACT)
            {

            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_SERVER_INFO)
            {
                string[] parameters = msg.GetParameters();
                // The six fields are read by position as server name, state, nickname, cloud
                // server IP, cloud server port and version, and all are stored as strings.
                if (!HasParameters(parameters, 6))
                    return;
                EnvironmentEx.XBSLINK_SERVER_NAME = parameters[0];
                EnvironmentEx.XBSLINK_SERVER_STATE = parameters[1];
                EnvironmentEx.NICKNAME = parameters[2];
                EnvironmentEx.XBSLINK_SERVER_CLOUD_SERVER_IP = parameters[3];
                EnvironmentEx.XBSLINK_SERVER_CLOUD_SERVER_PORT = parameters[4];
                EnvironmentEx.XBSLINK_SERVER_VERSION = parameters[5];
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_DETACH)
            {
                _engine.cDisconnectHandler();
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_USER_SUB_VECTOR)
            {
                string[] paramter = msg.GetParameters();
                // Five fields are required, though field 2 is never read.
                if (!HasParameters(paramter, 5))
                    return;
                int first;
                int second;
                // Fields 1 and 4 must parse as integers. For example, "3" and "8" give first=3 and
                // second=8, while a non-numeric value drops the whole message.
                if (!int.TryParse(paramter[1], out first) || !int.TryParse(paramter[4], out second))
                    return;
                // The flag is true only when field 3 is exactly "1", so "true" or " 1" give false.
                xbs_cloud cloud = new xbs_cloud(paramter[0], first, second, paramter[3] == "1");
                _engine.cCloudReceivedHandler(cloud);
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_CHAT)
            {
                string[] parameters = msg.GetParameters();
                if (!HasParameters(parameters, 3))
                    return;
                // Field 0 is required by the check but not passed on. The handler receives fields
                // 1 and 2.
                _engine.cChatMessageHandler(parameters[1], parameters[2]);
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_PM)
            {
                string[] parameters = msg.GetParameters();
                if (!HasParameters(parameters, 2))
                    return;
                // Unlike chat, a private message passes fields 0 and 1.
                _engine.cPmMessageHandler(parameters[0], parameters[1]);
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_JOINS_CHAT)
            {
                string[] parameters = msg.GetParameters();
                if (!HasParameters(parameters, 2))
                    return;
                // The joining user is taken from field 1, and field 0 is ignored.
                _engine.cUserJoinsHandler(parameters[1]);
            }
            else if (msg.msg_type == xlink_msg.xbs_xlink_message_type.KAI_CLIENT_LEAVES_CHAT)
            {
                string[] parameters = msg.GetParameters();
                if (!HasParameters(parameters, 2))
                    return;
                _engine.cUserLeaveHandler(parameters[1]);
            }
        }

        private static bool HasParameters(string[] parameters, int count)
        {
            // Extra fields are allowed. For example, a seven-field array passes a check for six.
            return parameters != null && parameters.Length >= count;
        }
        #endregion
        #region "Build & Send Messages"
        // Send a message
        public void SendMessage(string message)
        {
            // Every command except discovery goes through this method to the engine's send path.
            _engine.SendMessage(message);
        }

        public void KAI_GET_SERVER_INFO()
        {
            SendMessage(xlink_client_messages_helper.KAI_GET_SERVER_INFO());
        }
        public void KAI_CLIENT_DISCOVER()
        {
            // Discovery goes out as a broadcast. The hub address is only recorded later, when an
            // ATTACH reply arrives.
            _engine.SendBroadCast(xlink_client_messages_helper.KAI_CLIENT_DISCOVER());
        }

        public void KAI_CLIENT_DETACH()
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_DETACH());

        }
        public void KAI_CLIENT_ATTACH()
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_ATTACH());
        }
        public void KAI_CLIENT_TAKEOVER()
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_TAKEOVER());
        }
        public void KAI_CLIENT_GETSTATE()
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_GETSTATE());
        }
        public void KAI_CLIENT_LOGOUT()
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_LOGOUT());
        }

        public void KAI_CLIENT_CHATMODE()
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_CHATMODE());
        }
       
        /// <summary>
        /// The cloud name and password are handed to the helper unchanged, with no empty or null
        /// checks here.
        /// </summary>
        public void KAI_CLIENT_VECTOR(string cloud, string password)
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_VECTOR(cloud, password));
        }
        public void KAI_CLIENT_GET_VECTORS()
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_GET_VECTORS());
        }

        public void KAI_CLIENT_CHAT(string message)
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_CHAT(message));
        }

        /// <summary>
        /// The username and message are passed through as given.
        /// </summary>
        public void KAI_CLIENT_PM(string username, string message)
        {
            SendMessage(xlink_client_messages_helper.KAI_CLIENT_PM(username, message));
        }
       
        #endregion
    }
}
