/*
 * Drives the app end to end: each test issues screen commands through Do and network events
 * through Network to the LinkEngine, then checks three texts. These are the rendered Screen, the
 * Phone log of toasts, notifications and sounds, and the EngineLog of every UDP message the engine
 * received and sent. The app handles engine traffic off the test thread, so checks that wait on
 * that traffic go through WaitFor, which polls every 20 ms and fails after five seconds. Most jobs
 * start with Connect, since they need an attached, logged-in engine.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android;
using Android.Content;
using Xunit;
using XBSlink.Android;

namespace XBSlink.Tests
{
    /// <summary>
    /// The jobs of the app, through its screens as the stand-in device runs them, against the engine
    /// stand-in.
    /// </summary>
    public class JobTests : AppTest
    {
        /// <summary>
        /// Blocks until one datagram arrives and returns it decoded as UTF-8, discarding the
        /// sender. Callers set a ReceiveTimeout first, so a missing reply ends in a SocketException
        /// instead of a hang.
        /// </summary>
        private static string Receive(UdpClient socket)
        {
            IPEndPoint from = null;
            return Encoding.UTF8.GetString(socket.Receive(ref from));
        }

        [Fact]
        public void Start_opens_the_tabs_on_chat_with_the_service_bound()
        {
            // In the tab row the bracketed name marks the selected tab.
            Assert.StartsWith("XBSlink Remote\ntabs: clouds [chat] users pm\n", Screen);
            Assert.Contains("btnChatMessage Button \"Send\"", Screen);
            // The client exists once the device has started, yet the state stays Disconnected,
            // since nothing has reached the service yet.
            Assert.NotNull(EnvironmentEx.udp_client);
            Assert.Equal(EnvironmentEx.ConnectionState.Disconnected, EnvironmentEx.APP_ACTUALSTATE);
        }

        [Fact]
        public void Connect_discovers_attaches_a_free_engine_and_logs_in()
        {
            Connect();
            Assert.Contains("toast: Connecting to Engine...", Phone);
            Assert.Contains("notification: Engine Connected: Connected Successfully (sound)", Phone);
            Assert.Equal(EnvironmentEx.ConnectionState.CloudDisconnected, EnvironmentEx.APP_ACTUALSTATE);
            Assert.Equal(IPAddress.Loopback.ToString(), EnvironmentEx.XBSLINK_SERVER_HUB_IP);
            // Each engine log line ends in its message, and .* skips the direction and address
            // before it. The engine answers HERE because no client is attached, the app attaches,
            // the engine echoes the attach, and the app then asks for its state.
            Assert.Matches(": KAI_CLIENT_DISCOVER;\n.*: KAI_CLIENT_ENGINE_HERE;\n.*: KAI_CLIENT_ATTACH;\n.*: KAI_CLIENT_ATTACH;\n.*: KAI_CLIENT_GETSTATE;", EngineLog);
        }

        [Fact]
        public void Connect_takes_over_an_engine_in_use()
        {
            using (UdpClient other = new UdpClient(0))
            {
                // The five-second timeout turns a missing DETACH into a failure rather than a
                // hang.
                other.Client.ReceiveTimeout = 5000;
                // 18 is the byte length of "KAI_CLIENT_ATTACH;" in UTF-8.
                other.Send(Encoding.UTF8.GetBytes("KAI_CLIENT_ATTACH;"), 18, new IPEndPoint(IPAddress.Loopback, engine.Port));
                Assert.Equal("KAI_CLIENT_ATTACH;", Receive(other));
                // The engine already has this other client, so it answers the app's discovery with
                // IN_USE. The app's TAKEOVER then makes the engine send DETACH to the other
                // socket.
                Connect();
                Assert.Equal("KAI_CLIENT_DETACH;", Receive(other));
                Assert.Contains(": KAI_CLIENT_ENGINE_IN_USE;", EngineLog);
                Assert.Contains(": KAI_CLIENT_TAKEOVER;", EngineLog);
            }
        }

        [Fact]
        public void A_start_while_waiting_for_discovery_repeats_it()
        {
            using (UdpClient silent = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                silent.Client.ReceiveTimeout = 5000;
                // Must be set before the first tap, because the tap is what starts discovery. This
                // socket never answers, so the app stays waiting.
                EnvironmentEx.ENGINE_PORT = ((IPEndPoint)silent.Client.LocalEndPoint).Port;
                // The second tap comes while the first discovery is unanswered and must send
                // discovery again. Each Receive below takes one of the two datagrams.
                Do("tap btnChatMessage", "tap btnChatMessage");
                Assert.Equal("KAI_CLIENT_DISCOVER;", Receive(silent));
                Assert.Equal("KAI_CLIENT_DISCOVER;", Receive(silent));
                Assert.Equal(EnvironmentEx.ConnectionState.DisconnectedWaitingDiscovery, EnvironmentEx.APP_ACTUALSTATE);
            }
        }

        [Fact]
        public void The_engines_detach_disconnects()
        {
            Connect();
            // The engine sends KAI_CLIENT_DETACH to the app and forgets its client.
            Network("detach");
            WaitFor(() => EnvironmentEx.APP_ACTUALSTATE == EnvironmentEx.ConnectionState.Disconnected);
        }

        [Fact]
        public void Stop_logs_out_and_stops_the_client()
        {
            Connect();
            Thread.Sleep(100); // the receive thread waits on the socket again when Stop closes it
            EngineService.IN_STOP();
            Device.Top.StartService(EnvironmentEx._ENGINE_SERVICE);
            // The logout reaches the engine on its own thread, so the test waits for it in the
            // log.
            WaitFor(() => EngineLog.Contains(": KAI_CLIENT_LOGOUT;"));
            Assert.Contains("toast: Disconected from Engine.", Phone);
            Assert.Equal(EnvironmentEx.ConnectionState.Disconnected, EnvironmentEx.APP_ACTUALSTATE);
            // After the stop, a request through the client is not sent but is written to the log
            // cache with its text.
            EnvironmentEx.udp_client.Process.KAI_CLIENT_CHAT("late");
            Assert.Contains("client stopped, not sent: KAI_CLIENT_CHAT;late;", EnvironmentEx._log_cache);
            Assert.DoesNotContain("", EnvironmentEx._log_cache);
        }

        [Fact]
        public void Clouds_refresh_lists_the_engines_clouds_and_a_tap_joins_one()
        {
            Connect();
            // The second cloud has a password. The engine sends nothing to the app until the app
            // asks.
            Network("cloud lobby 8", "cloud den 4 pw");
            Do("tab clouds", "tap btnCloudsRefresh");
            // Refresh sends KAI_CLIENT_GET_VECTORS. The engine answers with one
            // KAI_CLIENT_USER_SUB_VECTOR per named cloud, so two clouds give the count 2.
            WaitFor(() => Screen.Contains("txtCloudsCount TextView \"2\""));
            // "0 / 8" is the node count over the maximum. The key icon on the next line marks the
            // cloud with a password.
            Assert.Contains("0: \"lobby\" \"0 / 8\"\n", Screen);
            Assert.Contains("1: image=icon_key \"den\" \"0 / 4\"", Screen);
            Do("item LstCloudsList 0");
            // The list tap joins with an empty password, which gives the trailing ";;".
            WaitFor(() => EngineLog.Contains(": KAI_CLIENT_VECTOR;lobby;;"));
        }

        [Fact]
        public void Clouds_add_joins_the_named_cloud_and_an_empty_name_sends_nothing()
        {
            Connect();
            // The first Add tap has an empty name and must send nothing. The second tap sends the
            // join, and the single KAI_CLIENT_VECTOR match below proves only one request went out.
            // The braces check that the name is sent as typed.
            Do("tab clouds", "tap btnCloudsAdd", "type txtCloudsName {den}", "type txtCloudsPassword pw", "tap btnCloudsAdd");
            WaitFor(() => EngineLog.Contains(": KAI_CLIENT_VECTOR;{den};pw;"));
            Assert.Single(Regex.Matches(EngineLog, "KAI_CLIENT_VECTOR"));
            Assert.Contains("notification: Creating/joined {den}...: {den} (sound)", Phone);
            Do("tab chat");
            Assert.Matches("green bold: \".* : Joining to \\{den} chat\\.", Screen);
        }

        [Fact]
        public void Chat_sends_lines_shows_them_styled_and_rebuilds_from_the_cache()
        {
            Connect();
            Do("type txtChatMessage hello", "tap btnChatMessage");
            // These make the engine push KAI_CLIENT_JOINS_CHAT, KAI_CLIENT_CHAT and
            // KAI_CLIENT_LEAVES_CHAT to the app.
            Network("join bob", "say bob hi", "leave bob");
            WaitFor(() => Screen.Contains("bob has leave.") && Screen.Contains("[me] >> hello"));
            string chat = Screen;
            Assert.Contains(": KAI_CLIENT_CHAT;hello;", EngineLog);
            Assert.Contains("red: \"[me] >> hello\"", chat);
            Assert.Contains("red: \"[bob] >> hi\"", chat);
            Assert.Contains("green bold: \"bob has joined.\"", chat);
            Assert.Contains("green bold: \"bob has leave.\"", chat);
            // Leaving the chat tab and coming back rebuilds the view from the app's cache. The
            // screen text, styles included, must match the copy taken before.
            Do("tab users", "tab chat");
            Assert.Equal(chat, Screen);
        }

        [Fact]
        public void Users_follow_joins_and_leaves_and_a_tap_opens_a_pm_chat()
        {
            Connect();
            Do("tab users");
            Network("join bob", "join ann");
            WaitFor(() => Screen.Contains("txtUsersCount TextView \"2\""));
            // With ann removed, bob is the only entry and sits at index 0.
            Network("leave ann");
            WaitFor(() => Screen.Contains("txtUsersCount TextView \"1\""));
            // The icon name is matched as the screen spells it.
            Assert.Contains("0: image=proflie \"bob\"", Screen);
            Do("item LstUsersList 0");
            Assert.Contains("toast: OPENING PM CHAT bob", Phone);
            Assert.StartsWith("bob : XBSlink Remote", Screen);
        }

        [Fact]
        public void Pm_tab_lists_the_conversations_and_a_tap_opens_one()
        {
            Connect();
            Do("tab pm");
            // Each engine PM from a new sender adds one conversation in arrival order, so ann is
            // at index 1.
            Network("pm bob hi", "pm ann yo");
            WaitFor(() => Screen.Contains("txtPMCount TextView \"2\""));
            Assert.Contains("1: \"ann\" \"yo\"", Screen);
            Do("item LstPMList 1");
            Assert.Contains("txtPMGeneral TextView \"[ann]: yo", Screen);
        }

        [Fact]
        public void Pm_chat_sends_shows_incoming_lines_and_closes()
        {
            Connect();
            Network("join bob");
            Do("tab users");
            WaitFor(() => Screen.Contains("\"bob\""));
            // The first Send tap has an empty message and must send nothing. The single "pm to
            // bob" match at the end of the test checks this.
            Do("item LstUsersList 0", "tap btnPMSend", "type txtPMMessage hello", "tap btnPMSend");
            WaitFor(() => EngineLog.Contains("pm to bob: hello"));
            Network("pm bob hi");
            WaitFor(() => Screen.Contains("[bob]: hi"));
            // Own lines show as bare text and incoming ones as [sender]: text. The screen text
            // indents each later line of a view.
            Assert.Contains("txtPMGeneral TextView \"hello\n      [bob]: hi", Screen);
            // Going to another screen and back must not add the incoming line to the PM view a
            // second time.
            Device.Top.StartActivity(new Intent(Device.Top, typeof(AboutActivity)));
            Do("back");
            Assert.Single(Regex.Matches(Screen, "\\[bob\\]: hi"));
            Assert.Single(Regex.Matches(EngineLog, "pm to bob"));
            // Menu item 0 closes the PM chat and returns to the tabs.
            Do("menu 0");
            Assert.StartsWith("XBSlink Remote\ntabs:", Screen);
        }

        [Fact]
        public void Menu_shows_the_log_and_about_and_preferences_closes_the_tabs()
        {
            Connect();
            Do("menu");
            Assert.Contains("  2 Show Log\n  3 About\n  4 Preferences\n", Phone);
            Do("menu 2");
            // The log view lists the three messages the engine sent during Connect.
            Assert.Contains("txtLogGeneral TextView \"KAI_CLIENT_ENGINE_HERE;\n      KAI_CLIENT_ATTACH;\n      KAI_CLIENT_USER_DATA;me;\"", Screen);
            Do("back", "menu 3");
            Assert.StartsWith("About : XBSlink Remote", Screen);
            Do("back", "menu 4");
            // Preferences ends with the app closed rather than on another screen.
            Assert.Equal("app closed", Screen);
        }

        [Fact]
        public void Chat_pms_joins_and_leaves_notify_with_sounds()
        {
            Connect();
            Network("join bob", "say bob hi", "pm bob yo", "leave bob");
            WaitFor(() => Phone.Contains("USER LEFT"));
            // Chat and PM notifications carry "(sound)". Join and leave play their own sound but
            // their notifications carry no suffix.
            Assert.Contains("sound: new_node\nnotification: USER JOIN: bob\nsound: incoming_chat_msg\nnotification: CHAT bob: hi (sound)\n"
                + "sound: incoming_chat_msg\nnotification: PM bob: yo (sound)\nsound: node_left\nnotification: USER LEFT: bob\n", Phone);
        }

        [Fact]
        public void With_sounds_off_chat_has_no_notification_and_pms_are_silent()
        {
            // Set before Connect, because the sound setting is read when messages arrive.
            EnvironmentEx.play_sound_new_message = false;
            Connect();
            Network("say bob hi", "pm bob yo");
            // With sounds off a PM still notifies, only without "(sound)", while chat gives no
            // notification at all.
            WaitFor(() => Phone.Contains("notification: PM bob: yo\n"));
            Assert.DoesNotContain("CHAT bob", Phone);
            Assert.DoesNotContain("incoming_chat_msg", Phone);
        }
    }
}
