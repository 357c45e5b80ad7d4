/*
 * Runs a UDP client engine inside an Android service, taking commands in and passing events out.
 * Callers write a command type and its parameters as extras on the shared intent
 * EnvironmentEx._ENGINE_SERVICE through the static IN_ methods. OnStart then reads
 * EnvironmentEx.APP_ACTUALSTATE to decide whether to start the engine, repeat discovery or
 * dispatch the command. The engine callbacks are wired once, when the client is first created.
 * They update the shared caches in EnvironmentEx under locks, play sounds, post notifications and
 * re-raise the service's static events. Binding hands out the service instance through
 * EngineServiceBinder.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;

using XBSlink.XlinkKai;
using XBSlink.Android.Network;
using XBSlink.Android.Messages;

namespace XBSlink.Android
{
	[Service]
	public class EngineService : IntentService
	{
		//	commands
		public static string _ACTION_COMMAND_TYPE 			= "action.COMMAND_TYPE";
		
		public static string _ACTION_STOP 					= "action.STOP";
		public static string _ACTION_START 					= "action.START";
		
		public static string _ACTION_REFRESH_CLOUDS			= "action.REFRESH_CLOUDS";
		public static string _ACTION_CREATE_JOIN_CLOUD		= "action.CREATE_JOIN_CLOUD";
		
		public static string _ACTION_SEND_CHAT				= "action.SEND_CHAT";
		public static string _ACTION_SEND_PM				= "action.SEND_PM";
		
		//	parameters commands
		public static string _PARAM_CHANNEL 				= "parameter.CHANNEL";
		public static string _PARAM_CHANNEL_PASSWORD 		= "parameter.CHANNEL_PASSWORD";
		public static string _PARAM_CHANNEL_MAX 			= "parameter.CHANNEL_MAX";
		public static string _PARAM_USERNAME 				= "parameter.USERNAME";
		public static string _PARAM_MESSAGE 				= "parameter.MESSAGE";

		/// <summary>
		/// ProcessStart sets this to true and ProcessStop sets it to false; nothing in this class
		/// reads it.
		/// </summary>
		public static bool is_started = false;
		
		/// <summary>
		/// Each IN_ method only writes extras onto the shared intent and sends nothing itself.
		/// Because the intent is shared, extras from earlier commands stay on it. For example,
		/// after IN_SEND_PM and then IN_SEND_CHAT, the username extra remains, but the chat branch
		/// never reads it.
		/// </summary>
		public static void IN_STOP()
		{
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_ACTION_COMMAND_TYPE, _ACTION_STOP);
		}
		
		public static void IN_START()
		{
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_ACTION_COMMAND_TYPE, _ACTION_START);
		}
		
		public static void IN_REFRESH_CLOUDS()
		{
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_ACTION_COMMAND_TYPE, _ACTION_REFRESH_CLOUDS);
		}

		/// <summary>
		/// Writes three parameter extras next to the command type; the create/join branch reads
		/// them back by the same keys.
		/// </summary>
		public static void IN_CREATE_JOIN_CHANNEL(string channel, string password, string max)
		{
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_ACTION_COMMAND_TYPE, _ACTION_CREATE_JOIN_CLOUD);
			
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_PARAM_CHANNEL, channel);
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_PARAM_CHANNEL_PASSWORD, password);
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_PARAM_CHANNEL_MAX, max);
		}

		public static void IN_SEND_CHAT(string message)
		{
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_ACTION_COMMAND_TYPE, _ACTION_SEND_CHAT);
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_PARAM_MESSAGE, message);
		}

		public static void IN_SEND_PM(string username, string message)
		{
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_ACTION_COMMAND_TYPE, _ACTION_SEND_PM);
			
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_PARAM_USERNAME, username);
			EnvironmentEx._ENGINE_SERVICE.PutExtra(_PARAM_MESSAGE, message);
		}
		
		
		/// <summary>
		/// Carries the service object through the IBinder returned by OnBind, so a client bound in
		/// the same process can reach the service instance directly.
		/// </summary>
		public class EngineServiceBinder : Binder
		{
			public EngineServiceBinder(EngineService service)
			{
				this.ServiceInstance = service;
			}
			
			public EngineService ServiceInstance { get; private set; }
		}
		
		public class EngineServiceConnection : Java.Lang.Object, IServiceConnection
		{
			public event Action<EngineService> Connected;
			public event Action Disconnected;
			
			/// <summary>
			/// Casts the binder with as, which yields the instance only when the binder is the
			/// EngineServiceBinder from OnBind; Connected fires only if a handler is attached.
			/// </summary>
			public void OnServiceConnected(ComponentName className, IBinder serviceBinder)
			{
				if (this.Connected != null)
					this.Connected((serviceBinder as EngineServiceBinder).ServiceInstance);
			}
			
			public void OnServiceDisconnected(ComponentName className)
			{
				if (this.Disconnected != null)
					this.Disconnected();
			}
		}
		
		/// <summary>
		/// The default Handler constructor binds to the looper of the thread that built the
		/// service. ShowMessage posts through it, so engine callbacks running on other threads can
		/// still raise toasts.
		/// </summary>
		private Handler handler = new Handler();
		private EngineServiceBinder binder;
		
		/// <summary>
		/// The engine is a single shared object in EnvironmentEx. It is created and its events
		/// wired only when none exists, so a recreated service reuses the existing client instead
		/// of subscribing its handlers a second time.
		/// </summary>
		public EngineService()
		{
			this.binder = new EngineServiceBinder(this);
			
			this.InitializeEvents();

			if (EnvironmentEx.udp_client == null)
			{
				this.InitializeUdpServer();
			}
		}
		
		private void InitializeEvents()
		{
		}
		
		
		
		public override StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId)
		{
			return base.OnStartCommand (intent, flags, startId);
		}

		/// <summary>
		/// Every call uses notification id 1, so each new notification replaces the last one
		/// instead of stacking. The lights blink 1000 ms on and 2000 ms off, and sound plus default
		/// lights are added only when IsSound is true. The badge number is fixed at 2, and
		/// AutoCancel clears the notification when it is tapped.
		/// </summary>
		public void CallNotification(Intent intent, string ToolbarTittle, string NotificationTittle, string NotificationDescription, bool IsSound ){

			NotificationManager notificationManager = NotificationManager.FromContext(this);

			var pendingIntent = PendingIntent.GetActivity (this, 0, intent, 0);

	        Notification notification = new Notification (Resource.Drawable.icon, ToolbarTittle);
	        notification.Flags = NotificationFlags.ShowLights | NotificationFlags.AutoCancel;
			if (IsSound) notification.Defaults = NotificationDefaults.Sound | NotificationDefaults.Lights;
	        notification.Number = 2;
			notification.LedOnMS = 1000;
			notification.LedOffMS = 2000;
	        notification.SetLatestEventInfo (this, NotificationTittle, NotificationDescription, pendingIntent);
	        notificationManager.Notify (1, notification);
		}

		/// <summary>
		/// Uses the same text for both the ticker and the title.
		/// </summary>
		public void CallNotification(Intent intent, string NotificationTittle, string NotificationDescription, bool IsSound ){
			this.CallNotification(intent, NotificationTittle, NotificationTittle, NotificationDescription, IsSound);
		}
		
		/// <summary>
		/// Routes on the shared connection state. From Disconnected, any intent starts the engine
		/// without reading its command extras; while waiting for discovery, any intent repeats
		/// discovery. Only in later states is the command dispatched, so IN_SEND_CHAT sent before
		/// login just triggers discovery and the message is not sent.
		/// </summary>
		public override void OnStart(Intent intent, int startId)
		{
			base.OnStart(intent, startId);
			
			if (EnvironmentEx.APP_ACTUALSTATE == EnvironmentEx.ConnectionState.Disconnected)
			{
				// Refreshes the local wifi address each time the engine is started from
				// Disconnected.
				EnvironmentEx.MOBILE_LOCAL_IP = NetworkCardManager.GetWifiIp(this);

				this.ProcessStart();

				CallNotification(EnvironmentEx._ENGINE_SERVICE, "Engine Connected", "Connected Successfully", true);
			}
			else
			{
				if (EnvironmentEx.APP_ACTUALSTATE == EnvironmentEx.ConnectionState.DisconnectedWaitingDiscovery)
				{
					EnvironmentEx.udp_client.Process.KAI_CLIENT_DISCOVER();
				}
				else
				{
					ProcessReceiveMessage(intent);
				}
				
			}
		}
		
		public void ProcessStart()
		{
			// The state moves to waiting-for-discovery before the client starts, so a later
			// OnStart repeats discovery instead of starting the engine again.
			EnvironmentEx.APP_ACTUALSTATE = EnvironmentEx.ConnectionState.DisconnectedWaitingDiscovery;
			EngineService.is_started = true;

			
			this.ShowMessage("Connecting to Engine...");

			EnvironmentEx.udp_client.Start();
			EnvironmentEx.udp_client.Process.KAI_CLIENT_DISCOVER();
		}
		
		public void ProcessStop()
		{
			EnvironmentEx.APP_ACTUALSTATE = EnvironmentEx.ConnectionState.Disconnected;
			EngineService.is_started = false;

			// The logout is issued while the client is still running, before Stop shuts it down.
			EnvironmentEx.udp_client.Process.KAI_CLIENT_LOGOUT();
			EnvironmentEx.udp_client.Stop();
			
			this.ShowMessage("Disconected from Engine.");
		}

		public void InitializeUdpServer()
		{
			EnvironmentEx.udp_client = new AndroidClientEngine();
			
			// Login acceptance is the only step that moves the state past discovery, which is what
			// lets OnStart dispatch commands.
			EnvironmentEx.udp_client.LoginAccepted += () =>
			{	
				EnvironmentEx.APP_ACTUALSTATE = EnvironmentEx.ConnectionState.CloudDisconnected;
				
				if (Login != null)
					Login();
				
			};

			// Resetting to Disconnected makes the next OnStart start the engine again.
			EnvironmentEx.udp_client.Disconnect += () =>
			{	
				EnvironmentEx.APP_ACTUALSTATE = EnvironmentEx.ConnectionState.Disconnected;
				
								
				if (Disconnect != null)
					Disconnect();
			};

			// For chat, both the sound and the notification depend on play_sound_new_message;
			// without that setting only the chat log and ChatReceived are updated.
			EnvironmentEx.udp_client.ChatMessage += (username, message) =>
			{
				EnvironmentEx._chat.ChatAppendLineUsers(username, message);
				
				if (EnvironmentEx.play_sound_new_message)
				{
					EnvironmentEx._audioManager.PlayIncommingChatMsg(this);
					this.CallNotification(EnvironmentEx._ENGINE_SERVICE, "CHAT " + username, message, true);
				}

				if (ChatReceived != null)
					ChatReceived(username, message);
				
			};

			// A PM always posts a notification, and the setting decides only whether it sounds;
			// the lock guards the conversation list, which other threads share.
			EnvironmentEx.udp_client.PmMessage += (username, message) =>
			{
				lock (EnvironmentEx._pm_conversation)
				{
					EnvironmentEx.AddConversation(EnvironmentEx._pm_conversation, new xbs_element(){first_value = username, second_value = message}, false);
				}
				
				if (EnvironmentEx.play_sound_new_message)
				{
					EnvironmentEx._audioManager.PlayIncommingChatMsg(this);
				}

				this.CallNotification(EnvironmentEx._ENGINE_SERVICE, "PM " + username, message, EnvironmentEx.play_sound_new_message);

				if (PmReceived != null)
					PmReceived(username, message);
				
			};

			// Received message data and debug lines from the handler further down go into the same
			// log cache.
			EnvironmentEx.udp_client.ProcessReceivedMessage += (msg) =>
			{
				lock (EnvironmentEx._log_cache)
				{
					EnvironmentEx._log_cache.Add(msg.data_msg);
				}
			};

			EnvironmentEx.udp_client.UserJoins += (username) =>
			{
				lock (EnvironmentEx._users_cache)
				{
					EnvironmentEx._users_cache.Add(username);
				}
				
				EnvironmentEx._audioManager.PlayNewNode(this);
				
				EnvironmentEx._chat.ChatAppendLineSystem(SystemMessagesHelper.GetChatUserJoins(username));

				// Uses the five-argument overload: the system text becomes the ticker, "USER JOIN"
				// the title and the username the description.
				CallNotification(EnvironmentEx._ENGINE_SERVICE, SystemMessagesHelper.GetSystemCreatedJoinedChannel(username), "USER JOIN", username, false);

				if (UserJoin != null)
					UserJoin(username);
				
			};

			EnvironmentEx.udp_client.UserLeave += (username) =>
			{
				lock (EnvironmentEx._users_cache)
				{
					EnvironmentEx._users_cache.Del(username);
				}
				
				EnvironmentEx._audioManager.PlayLeftNode(this);
				
				EnvironmentEx._chat.ChatAppendLineSystem(SystemMessagesHelper.GetChatUserLeave(username));

				CallNotification(EnvironmentEx._ENGINE_SERVICE, SystemMessagesHelper.GetSystemUserLeft(username), "USER LEFT", username, false);
				
				if (UserLeave != null)
					UserLeave(username);
				
			};

			EnvironmentEx.udp_client.FriendReceived += (friend) =>
			{
				lock (EnvironmentEx._friends)
				{
					EnvironmentEx._friends.Add(friend);	
				}
			};

			// Clouds are appended as they arrive. The refresh command empties the cache first, so
			// the next response rebuilds it from scratch.
			EnvironmentEx.udp_client.CloudReceived += (cloud) =>
			{
				lock (EnvironmentEx._clouds_cache)
				{
					EnvironmentEx._clouds_cache.Add(cloud);
				}
				
				if (CloudReceived != null)
				{
					CloudReceived(cloud);
				}
			};

			EnvironmentEx.udp_client.CloudRemoved += (cloud) =>
			{
				lock (EnvironmentEx._clouds_cache)
				{
					EnvironmentEx._clouds_cache.Del(cloud);
				}
			};


			EnvironmentEx.udp_client.DebugMessage += (message_debug) =>
			{
				lock (EnvironmentEx._log_cache)
				{
					EnvironmentEx._log_cache.Add(message_debug);
				}
			};
		}
		
		public void ShowMessage(string text)
		{
			this.handler.Post(() =>
			{
				global::Android.Widget.Toast.MakeText(this, text, global::Android.Widget.ToastLength.Short).Show();
			});
		}
		
		/// <summary>
		/// Returns the binder created in the constructor, so every binding gets the same
		/// EngineServiceBinder.
		/// </summary>
		public override IBinder OnBind(Intent intent)
		{
			base.OnBind(intent);
			
			return this.binder;
		}
		
		/// <summary>
		/// A missing or empty command type does nothing, and a value matching none of the action
		/// fields falls through every branch.
		/// </summary>
		private void ProcessReceiveMessage(global::Android.Content.Intent intent)
		{
			string action_type = intent.GetStringExtra(_ACTION_COMMAND_TYPE);
			
			if (!string.IsNullOrEmpty(action_type))
			{			
				if (action_type == _ACTION_STOP)
				{
					this.ProcessStop();
				}
				else if (action_type == _ACTION_START)
				{
					this.ProcessStart();
				}
				else if (action_type == _ACTION_REFRESH_CLOUDS)
				{
					// Clearing before the request leaves only clouds from the new response in the
					// cache once CloudReceived refills it.
					lock (EnvironmentEx._clouds_cache)
					{
						EnvironmentEx._clouds_cache.Clear();
					}
					EnvironmentEx.udp_client.Process.KAI_CLIENT_GET_VECTORS();
				}
				else if (action_type == _ACTION_CREATE_JOIN_CLOUD)
				{
					

					string channel = intent.GetStringExtra(_PARAM_CHANNEL);
					string max = intent.GetStringExtra(_PARAM_CHANNEL_MAX);
					string password = intent.GetStringExtra(_PARAM_CHANNEL_PASSWORD);

					EnvironmentEx.udp_client.Process.KAI_CLIENT_VECTOR(channel, password);

					CallNotification(EnvironmentEx._ENGINE_SERVICE, SystemMessagesHelper.GetSystemCreatedJoinedChannel(channel), channel, true);

					// Resets the chat view for the joined channel before JoinCloud subscribers are
					// told about it.
					EnvironmentEx._chat.ClearNewChannel(channel);

						if (JoinCloud != null)
							JoinCloud(channel);
				
				}
				else if (action_type == _ACTION_SEND_CHAT)
				{
					string message = intent.GetStringExtra(_PARAM_MESSAGE);

					EnvironmentEx.udp_client.Process.KAI_CLIENT_CHAT(message);
				}
				else if (action_type == _ACTION_SEND_PM)
				{
					string username = intent.GetStringExtra(_PARAM_USERNAME);
					string message = intent.GetStringExtra(_PARAM_MESSAGE);

					EnvironmentEx.udp_client.Process.KAI_CLIENT_PM(username, message);
				}
			}
		}
		
		protected override void OnHandleIntent(global::Android.Content.Intent intent)
		{
		}

		/// <summary>
		/// These static events are raised by the engine handlers only after the shared caches have
		/// been updated, so subscribers already see the new state.
		/// </summary>
		public static event Action Login;
		public static event Action<string> JoinCloud;
		public static event Action<xbs_cloud> CloudReceived;
		public static event Action Disconnect;
		public static event Action<string> UserJoin;
		public static event Action<string> UserLeave;
		public static event Action<string, string> PmReceived;
		public static event Action<string, string> ChatReceived;
		
	}
}
