/*
 * Builds the text of each request the client sends to the engine. Every method passes the request
 * name and its fields to Build, which joins them with ';' and closes the message with one more
 * ';'.
 */
namespace XBSlink.Shared
{
    /// <summary>
    /// The requests a client sends to the engine, as the protocol's text: "NAME;field;...;".
    /// </summary>
    public class xlink_client_messages_helper
    {
        /// <summary>
        /// Fields go in exactly as given, so Build("KAI_CLIENT_PM", "user1", "hi") gives
        /// "KAI_CLIENT_PM;user1;hi;", and a request with no fields gives just its name followed by
        /// ';'.
        /// </summary>
        private static string Build(params string[] fields)
        {
            return string.Join(";", fields) + ";";
        }

        public static string KAI_GET_SERVER_INFO()
        {
            return Build("KAI_GET_SERVER_INFO");
        }

        public static string KAI_CLIENT_DISCOVER()
        {
            return Build("KAI_CLIENT_DISCOVER");
        }

        public static string KAI_CLIENT_DETACH()
        {
            return Build("KAI_CLIENT_DETACH");
        }

        public static string KAI_CLIENT_ATTACH()
        {
            return Build("KAI_CLIENT_ATTACH");
        }

        public static string KAI_CLIENT_TAKEOVER()
        {
            return Build("KAI_CLIENT_TAKEOVER");
        }

        public static string KAI_CLIENT_GETSTATE()
        {
            return Build("KAI_CLIENT_GETSTATE");
        }

        public static string KAI_CLIENT_LOGOUT()
        {
            return Build("KAI_CLIENT_LOGOUT");
        }

        public static string KAI_CLIENT_CHATMODE()
        {
            return Build("KAI_CLIENT_CHATMODE");
        }

        /// <summary>
        /// An empty password still keeps its field, so ("lobby", "") gives
        /// "KAI_CLIENT_VECTOR;lobby;;".
        /// </summary>
        public static string KAI_CLIENT_VECTOR(string cloud, string password)
        {
            return Build("KAI_CLIENT_VECTOR", cloud, password);
        }

        public static string KAI_CLIENT_GET_VECTORS()
        {
            return Build("KAI_CLIENT_GET_VECTORS");
        }

        public static string KAI_CLIENT_CHAT(string message)
        {
            return Build("KAI_CLIENT_CHAT", message);
        }

        public static string KAI_CLIENT_PM(string username, string message)
        {
            return Build("KAI_CLIENT_PM", username, message);
        }
    }
}
