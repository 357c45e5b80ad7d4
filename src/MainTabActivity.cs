/*
 * Builds the app's main tabbed screen and holds helpers that format chat, system and title
 * strings. OnCreate sets the window title, loads the layout, binds the engine service and then
 * adds four tabs. Each tab hosts its own activity through an intent. When the user switches tabs,
 * the handler runs the static refresh callback that matches the tab id, if one has been assigned.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Views.InputMethods;
using Android.Media;
using Android.Bluetooth;
using Java.Lang;
using Java.Util;
using Java.IO;

using XBSlink.Android.Messages;

namespace XBSlink.Android
{
	[Activity(Label = "XBSlink Remote", Icon = "@drawable/icon", MainLauncher = true)]
	public class MainTabActivity : MasterActivity
	{
        /// <summary>
        /// Static refresh hooks that TabHost_TabChanged calls by tab id; a hook left null is
        /// skipped, so switching to that tab refreshes nothing.
        /// </summary>
        public static Action RefreshClouds;
        public static Action RefreshUsers;
        public static Action RefreshChat;
        public static Action RefreshLog;


        /// <summary>
        /// Filled by InitializeTabs with the specs that AddTab returns, one per tab id.
        /// </summary>
        public static  global::Android.Widget.TabHost.TabSpec tab_clouds;
        public static  global::Android.Widget.TabHost.TabSpec tab_chat;
        public static  global::Android.Widget.TabHost.TabSpec tab_pm;
        public static  global::Android.Widget.TabHost.TabSpec tab_users;

		/// <summary>
		/// Called when [create].
		/// </summary>
		/// <param name="bundle">The bundle.</param>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate (bundle);

            // The title is read once here, so it shows XBSlink Remote plus the server channel as
            // it stands at creation.
            this.Window.SetTitle(SystemMessagesHelper.GetAppTittle());
			SetContentView (Resource.Layout.Main);

            // The intent is kept in EnvironmentEx._ENGINE_SERVICE; Bind.AutoCreate creates the
            // service if it is not already running when bound.
            EnvironmentEx._ENGINE_SERVICE = new Intent(this, typeof(EngineService));
            BindService(EnvironmentEx._ENGINE_SERVICE, new EngineService.EngineServiceConnection(), Bind.AutoCreate);

            InitializeTabs(); 
		}





        private void InitializeTabs()
        {
            tab_clouds = this.AddTab("clouds", "Clouds", Resource.Drawable.ic_tab_main, typeof(MainCloudsActivity));
            tab_chat = this.AddTab("chat", "Chat", Resource.Drawable.ic_tab_chat, typeof(MainChatActivity));
            tab_users = this.AddTab("users", "Users", Resource.Drawable.ic_tab_users, typeof(MainUsersActivity));
            tab_pm = this.AddTab("pm", "PM", Resource.Drawable.ic_tab_pm, typeof(MainPMActivity));
            // Index 1 is the second tab added, chat. The TabChanged handler is attached only after
            // this, so this first selection does not run RefreshChat.
            TabHost.CurrentTab = 1;
            TabHost.TabChanged += new EventHandler<global::Android.Widget.TabHost.TabChangeEventArgs>(TabHost_TabChanged);
        }

        /// <summary>
        /// Ids compared here must match the id strings passed to AddTab; an id with no branch, such
        /// as pm, triggers no refresh.
        /// </summary>
        void TabHost_TabChanged(object sender, global::Android.Widget.TabHost.TabChangeEventArgs e)
        {
            if (e.TabId == "clouds")
            {
                if (RefreshClouds != null)
                {
                    RefreshClouds();
                }
            }
            else if (e.TabId == "users")
            {
                if (RefreshUsers != null)
                {
                    RefreshUsers();
                }
            }
            else if (e.TabId == "chat")
            {
                if (RefreshChat != null)
                {
                    RefreshChat();
                }
            }
            else if (e.TabId == "log")
            {
                if (RefreshLog != null)
                {
                    RefreshLog();
                }
            }
        }

        /// <summary>
        /// Each tab's content is a separate activity launched from an intent flagged NewTask; the
        /// indicator shows the description text and the drawable for resourceId.
        /// </summary>
        public global::Android.Widget.TabHost.TabSpec AddTab(string id, string description, int resourceId, Type activity)
        {
            var intent = new Intent(this, activity);            
            intent.AddFlags(ActivityFlags.NewTask);

            var tabSpec = this.TabHost.NewTabSpec(id);
            tabSpec.SetIndicator(description, Resources.GetDrawable(resourceId));
            tabSpec.SetContent(intent);

            TabHost.AddTab(tabSpec);
            return tabSpec;
        }

	}
}

namespace XBSlink.Android.Messages
{
    public class SystemMessagesHelper
    {
        public static string GetChatUserJoins(string username)
        {
            return username + " has joined.";
        }

        public static string GetChatUserLeave(string username)
        {
            return username + " has leave.";
        }


        public static string GetJoinNewChannel(string channel)
        {
            // {2} inserts the platform newline, giving e.g. "14:05 : Joining to lobby chat.", a
            // rule of '=' and a blank line.
            return string.Format("{0} : Joining to {1} chat.{2}==============================={2}{2}", DateTime.Now.ToShortTimeString(), channel, System.Environment.NewLine);
        }

        public static string GetSystemCreatedJoinedChannel(string channel)
        {
            return "Creating/joined " + channel + "...";
        }

        public static string GetSystemUserLeft(string username)
        {
            return "User left:" + username;
        }

        public static string GetSystemOpentingPmChat(string user_selected)
        {
            return "OPENING PM CHAT " + user_selected;
        }

        /// <summary>
        /// With channel lobby this yields "XBSlink Remote &gt; Channel: lobby"; an empty channel
        /// leaves the base title, and a null channel appends the suffix with nothing after it,
        /// since null concatenates as empty.
        /// </summary>
        public static string GetAppTittle()
        {
            string tittle = "XBSlink Remote";

            if (EnvironmentEx.XBSLINK_SERVER_CHANNEL != "")
            {
                tittle += " > Channel: " + EnvironmentEx.XBSLINK_SERVER_CHANNEL;
            }

            return tittle;
        }
    }
}
