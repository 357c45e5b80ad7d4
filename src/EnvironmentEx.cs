using System.Collections.Generic;
using Android.Content;
using XBSlink.Android.Pm;

namespace XBSlink.Android
{
    /// <summary>
    /// The state that the engine service and the screens share.
    /// </summary>
    public class EnvironmentEx
    {
        public enum ConnectionState
        {
            Disconnected,
            DisconnectedWaitingDiscovery,
            CloudDisconnected
        }

        /// <summary>
        /// The UDP port the engine listens on, a setting that the engine shares.
        /// </summary>
        public static int ENGINE_PORT = 34522;

        public static Intent _ENGINE_SERVICE;
        public static ConnectionState APP_ACTUALSTATE = ConnectionState.Disconnected;
        public static AndroidClientEngine udp_client;
        public static string MOBILE_LOCAL_IP;

        public static string NICKNAME;
        public static string XBSLINK_SERVER_HUB_IP;
        public static string XBSLINK_SERVER_NAME;
        public static string XBSLINK_SERVER_STATE;
        public static string XBSLINK_SERVER_CLOUD_SERVER_IP;
        public static string XBSLINK_SERVER_CLOUD_SERVER_PORT;
        public static string XBSLINK_SERVER_VERSION;
        public static string XBSLINK_SERVER_CHANNEL = "";

        public static bool play_sound_new_message = true;
        public static SoundManager _audioManager = new SoundManager();

        public static ChatEngine.ChatEngine _chat = new ChatEngine.ChatEngine();
        public static List<UserPM> _pm_conversation = new List<UserPM>();
        public static List<string> _log_cache = new List<string>();
        public static xbs_element_collection _users_cache = new xbs_element_collection();
        public static xbs_cloud_collection _clouds_cache = new xbs_cloud_collection();
        public static List<string> _friends = new List<string>();

        public static void AddConversation(List<UserPM> conversations, xbs_element message, bool is_mine)
        {
            AddConversation(conversations, message.first_value, message.second_value, is_mine);
        }

        /// <summary>
        /// Appends the line to the conversation with username, created if new, and sets its
        /// last_message. A line of one's own is stored under NICKNAME.
        /// </summary>
        public static void AddConversation(List<UserPM> conversations, string username, string message, bool is_mine)
        {
            UserPM conversation = FindPmItem(conversations, username);
            if (conversation == null)
            {
                conversation = new UserPM() { username = username };
                conversations.Add(conversation);
            }
            lock (conversation.conversation)
            {
                conversation.conversation.Add(new xbs_element(is_mine ? NICKNAME : username, message));
            }
            conversation.last_message = message;
        }

        /// <summary>
        /// The conversation with username, or null.
        /// </summary>
        public static UserPM FindPmItem(List<UserPM> conversations, string username)
        {
            return conversations.Find(conversation => conversation.username == username);
        }
    }
}
