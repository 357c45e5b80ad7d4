using System;
using System.Linq;
using System.Net;

namespace XBSlink.XlinkKai
{
    /// <summary>
    /// One datagram received from the engine: "TYPE;field;...;" in the engine's text protocol.
    /// </summary>
    public class xlink_msg
    {
        public enum xbs_xlink_message_type
        {
            UNKNOWN,
            KAI_CLIENT_ENGINE_HERE,
            KAI_CLIENT_ENGINE_IN_USE,
            KAI_CLIENT_ATTACH,
            KAI_CLIENT_DETACH,
            KAI_CLIENT_VECTOR,
            KAI_CLIENT_STATUS,
            KAI_CLIENT_SESSION_KEY,
            KAI_CLIENT_USER_DATA,
            KAI_CLIENT_ARENA_STATUS,
            KAI_CLIENT_CONNECTED_MESSENGER,
            KAI_CLIENT_ADMIN_PRIVILEGES,
            KAI_CLIENT_MODERATOR_PRIVILEGES,
            KAI_CLIENT_ADD_CONTACT,
            KAI_SERVER_INFO,
            KAI_CLIENT_USER_SUB_VECTOR,
            KAI_CLIENT_CHAT,
            KAI_CLIENT_PM,
            KAI_CLIENT_JOINS_CHAT,
            KAI_CLIENT_LEAVES_CHAT
        }

        public xbs_xlink_message_type msg_type;
        public IPAddress src_ip;
        public string data_msg;

        /// <summary>
        /// A type name that the enum does not hold gives UNKNOWN.
        /// </summary>
        public xlink_msg(string data, IPAddress source)
        {
            data_msg = data;
            src_ip = source;
            string type_name = data.Split(';')[0];
            msg_type = Enum.GetNames(typeof(xbs_xlink_message_type)).Contains(type_name)
                ? (xbs_xlink_message_type)Enum.Parse(typeof(xbs_xlink_message_type), type_name)
                : xbs_xlink_message_type.UNKNOWN;
        }

        /// <summary>
        /// The fields after the type; the ';' that ends the message opens no empty field.
        /// </summary>
        public string[] GetParameters()
        {
            string[] fields = data_msg.Split(';');
            int count = fields.Length - 1 - (data_msg.EndsWith(";") ? 1 : 0);
            return fields.Skip(1).Take(count).ToArray();
        }
    }
}
