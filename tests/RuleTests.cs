/*
 * Tests the app's pieces directly, with no device or engine. Raw text becomes an xlink_msg with a
 * loopback sender and is fed to an AndroidClientEngine's ProcessMessage. Results are read back
 * from EnvironmentEx statics or from the client's events. The chat and PM tests build ChatEngine
 * and conversation lists themselves and inspect their cache, spans and entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using XBSlink.Android;
using XBSlink.Android.ChatEngine;
using XBSlink.Android.Pm;
using XBSlink.Shared;
using XBSlink.XlinkKai;

namespace XBSlink.Tests
{
    /// <summary>
    /// The rules beneath the jobs: the protocol's text, ProcessMessage, the collections, the chat
    /// transcript and the PM conversations.
    /// </summary>
    public class RuleTests
    {
        public RuleTests()
        {
            // App statics outlive a test in the same process, so each test restores them before it
            // runs.
            AppTest.ResetStatics();
        }

        private static xlink_msg Message(string text)
        {
            return new xlink_msg(text, IPAddress.Loopback);
        }

        [Fact]
        public void Requests_are_the_protocols_text()
        {
            // A request is its type and then each field, every one ended by ';', so an empty
            // password gives "den;;".
            Assert.Equal("KAI_CLIENT_DISCOVER;", xlink_client_messages_helper.KAI_CLIENT_DISCOVER());
            Assert.Equal("KAI_CLIENT_VECTOR;den;;", xlink_client_messages_helper.KAI_CLIENT_VECTOR("den", ""));
            Assert.Equal("KAI_CLIENT_PM;bob;hi there;", xlink_client_messages_helper.KAI_CLIENT_PM("bob", "hi there"));
        }

        [Fact]
        public void Messages_parse_their_type_and_fields()
        {
            xlink_msg msg = Message("KAI_CLIENT_VECTOR;den;;");
            Assert.Equal(xlink_msg.xbs_xlink_message_type.KAI_CLIENT_VECTOR, msg.msg_type);
            // The type is not among the parameters, and the empty password field is kept as "".
            Assert.Equal(new[] { "den", "" }, msg.GetParameters());
            // An unknown name and a number in the type position both parse as UNKNOWN.
            Assert.Equal(xlink_msg.xbs_xlink_message_type.UNKNOWN, Message("KAI_CLIENT_NEW_THING;x;").msg_type);
            Assert.Equal(xlink_msg.xbs_xlink_message_type.UNKNOWN, Message("3;x;").msg_type);
        }

        [Fact]
        public void ProcessMessage_stores_user_data_and_server_info_and_drops_short_ones()
        {
            AndroidClientEngine client = new AndroidClientEngine();
            // The nickname field is trimmed before it is stored.
            client.Process.ProcessMessage(Message("KAI_CLIENT_USER_DATA; me ;"));
            Assert.Equal("me", EnvironmentEx.NICKNAME);
            // Six fields are too few for server info, so the message is dropped and the server
            // name keeps its reset value of null.
            client.Process.ProcessMessage(Message("KAI_SERVER_INFO;hub;Online;nick;cloudhost;34525;"));
            Assert.Null(EnvironmentEx.XBSLINK_SERVER_NAME);
            xlink_msg info = Message("KAI_SERVER_INFO;hub;Online;nick;cloudhost;34525;2.0;");
            client.Process.ProcessMessage(info);
            // The third field of server info overwrites the nickname set above.
            Assert.Equal(new[] { "hub", "Online", "nick", "cloudhost", "34525", "2.0" }, new[] { EnvironmentEx.XBSLINK_SERVER_NAME,
                EnvironmentEx.XBSLINK_SERVER_STATE, EnvironmentEx.NICKNAME, EnvironmentEx.XBSLINK_SERVER_CLOUD_SERVER_IP,
                EnvironmentEx.XBSLINK_SERVER_CLOUD_SERVER_PORT, EnvironmentEx.XBSLINK_SERVER_VERSION });
            Assert.Same(info, AndroidClientEngine.last_logged_engine);
        }

        [Fact]
        public void ProcessMessage_hands_clouds_chat_pms_joins_and_leaves_to_the_events()
        {
            AndroidClientEngine client = new AndroidClientEngine();
            List<string> events = new List<string>();
            client.CloudReceived += c => events.Add("cloud " + c.name + " " + c.node_count + "/" + c.max_nodes + " " + c.is_private);
            client.ChatMessage += (user, text) => events.Add("chat " + user + " " + text);
            client.PmMessage += (user, text) => events.Add("pm " + user + " " + text);
            client.UserJoins += user => events.Add("joins " + user);
            client.UserLeave += user => events.Add("leaves " + user);
            // Malformed forms are dropped: a non-numeric count ("two"), a sub-vector without its
            // max field, and chat, PM, join or leave messages missing a field. "true" in the
            // private field is not "1" and gives False, yet the cloud is still passed on.
            foreach (string text in new[] { "KAI_CLIENT_USER_SUB_VECTOR;den;2;0;1;8;", "KAI_CLIENT_USER_SUB_VECTOR;x;two;0;1;8;",
                "KAI_CLIENT_USER_SUB_VECTOR;y;2;0;true;8;", "KAI_CLIENT_USER_SUB_VECTOR;z;2;0;1;", "KAI_CLIENT_CHAT;den;bob;hi;",
                "KAI_CLIENT_CHAT;den;bob;", "KAI_CLIENT_PM;bob;yo;", "KAI_CLIENT_PM;bob;", "KAI_CLIENT_JOINS_CHAT;den;ann;",
                "KAI_CLIENT_JOINS_CHAT;ann;", "KAI_CLIENT_LEAVES_CHAT;den;ann;", "KAI_CLIENT_LEAVES_CHAT;ann;" })
                client.Process.ProcessMessage(Message(text));
            Assert.Equal(new[] { "cloud den 2/8 True", "cloud y 2/8 False", "chat bob hi", "pm bob yo", "joins ann", "leaves ann" }, events);
        }

        [Fact]
        public void Collections_keep_one_entry_a_name()
        {
            xbs_element_collection users = new xbs_element_collection();
            users.Add("bob");
            // A second Add of the same name is ignored. Names compare case-sensitively, so "Bob"
            // is kept. Deleting an absent name does nothing.
            users.Add("bob");
            users.Add("Bob");
            users.Del("bob");
            users.Del("nobody");
            Assert.Equal(new[] { "Bob" }, users._elements);
            xbs_cloud_collection clouds = new xbs_cloud_collection();
            clouds.Add(new xbs_cloud("den", 1, 8, false));
            // A cloud with a name already present is ignored even with other values, so max_nodes
            // stays 8. Del matches by name alone.
            clouds.Add(new xbs_cloud("den", 5, 4, true));
            Assert.Equal(8, clouds._elements.Single().max_nodes);
            clouds.Del(new xbs_cloud("den", 0, 0, false));
            Assert.Equal(0, clouds.Count);
        }

        [Fact]
        public void Transcript_lines_carry_spans_over_their_own_text()
        {
            ChatEngine chat = new ChatEngine();
            chat.ChatAppendLineUsers("bob", "hi");
            chat.ChatAppendMyText("me too");
            string nl = Environment.NewLine;
            Assert.Equal(nl + "[bob] >> hi" + nl + "me too", chat._chat_cache);
            // Each user line starts with a newline and the own line is unprefixed. With "\n"
            // (length 1), red covers 1 to 12 ("[bob] >> hi" is 11 characters), and bold covers 13
            // to the cache length of 19.
            Assert.Equal(new[] { "red " + nl.Length + "-" + (nl.Length + 11), "bold " + (2 * nl.Length + 11) + "-" + chat._chat_cache.Length },
                chat._chat_style.Select(s => s.what + " " + s.start + "-" + s.end));
        }

        [Fact]
        public void Joining_a_new_channel_leaves_only_its_notice_and_spans()
        {
            ChatEngine chat = new ChatEngine();
            chat.ChatAppendLineUsers("bob", "a line longer than the notice that follows it, so its spans would fall outside");
            // The new channel's notice replaces the whole transcript, so the old line's spans,
            // which would fall outside the shorter text, must be gone.
            chat.ClearNewChannel("den");
            Assert.Contains(" : Joining to den chat.", chat._chat_cache);
            Assert.Equal(new[] { "green", "bold" }, chat._chat_style.Select(s => s.what.ToString()));
            Assert.All(chat._chat_style, s => Assert.Equal(chat._chat_cache.Length, s.end));
        }

        [Fact]
        public void Lines_arriving_while_a_channel_is_joined_keep_their_spans_on_their_text()
        {
            for (int round = 0; round < 100; round++)
            {
                ChatEngine chat = new ChatEngine();
                // 2000 lines make the cache long, so the other thread is still appending when
                // ClearNewChannel runs.
                for (int i = 0; i < 2000; i++)
                    chat.ChatAppendLineUsers("bob", "hi");
                int before = chat._chat_cache.Length;
                Thread engine = new Thread(() => { for (int i = 0; i < 100; i++) chat.ChatAppendLineUsers("bob", "hi"); });
                engine.Start();
                // Volatile.Read lets this loop see the other thread's writes; it waits until the
                // first new line lands.
                while (Volatile.Read(ref chat._chat_cache).Length == before) { }
                chat.ClearNewChannel("den");
                engine.Join();
                string text = chat._chat_cache;
                Assert.Matches("^\\s+.* : Joining to den chat\\.", text);
                // After the clear, one red span must remain per bob line still in the text. Every
                // span must cover exactly one bob line or the notice, with its trailing whitespace
                // or '=' characters.
                Assert.Equal(Regex.Matches(text, "\\[bob\\] >> hi").Count, chat._chat_style.Count(s => s.what.ToString() == "red"));
                Assert.All(chat._chat_style, s => Assert.Matches("^(\\[bob\\] >> hi|.* : Joining to den chat\\.(\\s|=)*)$", text.Substring(s.start, s.end - s.start)));
            }
        }

        [Fact]
        public void AddConversation_appends_to_the_users_conversation_and_files_own_lines_under_the_nickname()
        {
            EnvironmentEx.NICKNAME = "me";
            List<UserPM> conversations = new List<UserPM>();
            // Incoming lines are filed under the sender, and last_message follows the newest line.
            EnvironmentEx.AddConversation(conversations, new xbs_element("bob", "hi"), false);
            // An own line (true) is stored with NICKNAME, "me", as its first value.
            EnvironmentEx.AddConversation(conversations, "bob", "hello", true);
            EnvironmentEx.AddConversation(conversations, "ann", "yo", false);
            UserPM bob = EnvironmentEx.FindPmItem(conversations, "bob");
            Assert.Equal(2, conversations.Count);
            Assert.Equal("hello", bob.last_message);
            Assert.Equal(new[] { "bob: hi", "me: hello" }, bob.conversation.Select(e => e.first_value + ": " + e.second_value));
            // An unknown user gives null, not a new conversation.
            Assert.Null(EnvironmentEx.FindPmItem(conversations, "carl"));
        }
    }
}
