/*
 * Shows a chat log fed by the engine service. On resume it copies the cached chat text and its
 * style spans, renders them into a styled text view, and attaches four handlers to the service's
 * static events until pause. Each handler appends a line through the chat engine to the shared
 * _chat string and _chat_style list, rebuilds the styled text, and scrolls down if the checkbox is
 * checked. Sending hands the typed text to the service through a static call and then starts the
 * service.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Widget;
using Android.Text;
using Android.Text.Method;
using XBSlink;
using XBSlink.Android;

using XBSlink.Android.ChatEngine;
using XBSlink.Android.Messages;

namespace XBSlink.Android {
	///////////////////////////////////////////////////////////////////////////////
	[Activity(Label = "Chat : XBSlink Remote", Icon = "@drawable/icon")]
	public class MainChatActivity : MasterTabActivity {

		///////////////////////////////////////////////////////////////////////////////
		private TextView txtChatGeneral;
		private EditText txtChatMessage;
		private ScrollView chat_ScrollView;
		private CheckBox chkChatLogScrollToCarret1;
		/// <summary>
		/// _chat holds the plain log text and _chat_style holds span ranges into it, so the two
		/// must change together through the chat engine calls; _chat_style is also the lock that
		/// guards both during refresh.
		/// </summary>
		public string _chat = "";
		public List<SpanConfigs> _chat_style = new List<SpanConfigs>();
		/// <summary>
		/// These delegates are created once in OnCreate and attached in OnResume; OnPause detaches
		/// the same instances, which works only because they are stored fields rather than fresh
		/// lambdas.
		/// </summary>
		public Action<string, string> ChatReceived;
		public Action<string> JoinCloud;
		public Action<string> UserJoin;
		public Action<string> UserLeave;

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnCreate (Bundle bundle) {
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.MainChat);

			///////////////////////////////////////////////////////////////////////////////
			chkChatLogScrollToCarret1 = FindViewById<CheckBox>(Resource.Id.chkChatLogScrollToCarret1);
			chat_ScrollView = FindViewById<ScrollView>(Resource.Id.chat_ScrollView);
			txtChatGeneral = chat_ScrollView.FindViewById<TextView>(Resource.Id.txtChatGeneral);
			txtChatMessage = FindViewById<EditText>(Resource.Id.txtChatMessage);

			///////////////////////////////////////////////////////////////////////////////
			Button bt;
			bt = FindViewById<Button>(Resource.Id.btnChatMessage);
			bt.Click += delegate {
				// The scroll here is posted regardless of the checkbox, unlike ScrollDown; the
				// input box is cleared after the text has been handed to the service.
				EngineService.IN_SEND_CHAT (txtChatMessage.Text);
				StartService (EnvironmentEx._ENGINE_SERVICE);
				chat_ScrollView.Post(new MyRunnable(this.chat_ScrollView));
				txtChatMessage.Text =  "";
				return;
			};

			///////////////////////////////////////////////////////////////////////////////
			UserJoin = (username) => {
				ChatAppendLineSystem (SystemMessagesHelper.GetChatUserJoins (username));
				RefreshChat();
				ScrollDown();
				return;
			};

			///////////////////////////////////////////////////////////////////////////////
			UserLeave = (username) => {
				ChatAppendLineSystem (SystemMessagesHelper.GetChatUserLeave (username));
				RefreshChat();
				ScrollDown();
				return;
			};

			///////////////////////////////////////////////////////////////////////////////
			ChatReceived = (username, message) => {

				// RefreshChat does its view update through RunOnUiThread, so these handlers do not
				// need to run on the UI thread themselves.
				ChatAppendLineUsers (username, message);
				RefreshChat();
				ScrollDown();
				return;
			};

			///////////////////////////////////////////////////////////////////////////////
			JoinCloud = (channel) => {
				ChatAppendLineSystem (SystemMessagesHelper.GetJoinNewChannel (channel));
				RefreshChat();
				ScrollDown();
				return;
			};
		}

		///////////////////////////////////////////////////////////////////////////////
		public void ChatAppendLineSystem (string text) {
			ChatEngine.ChatEngine.ChatAppendLineSystem (ref _chat, ref _chat_style, text);
		}

		///////////////////////////////////////////////////////////////////////////////
		public void ChatAppendLineUsers (string UserName, string text) {
			ChatEngine.ChatEngine.ChatAppendLineUsers (ref _chat, ref _chat_style, UserName, text);
		}

		///////////////////////////////////////////////////////////////////////////////
		public void ChatAppendMyText (string text) {
			ChatEngine.ChatEngine.ChatAppendMyText (ref _chat, ref _chat_style, text);
		}

		///////////////////////////////////////////////////////////////////////////////
		private void RefreshFromCacheValues () {
			// Holds the local lock and then the cache lock, so neither list changes mid-copy,
			// while replacing the local text with the cached text and re-adding each cached span
			// entry.
			lock (_chat_style) {
				_chat_style.Clear();
				lock (EnvironmentEx._chat._chat_style) {
					_chat = EnvironmentEx._chat._chat_cache;
					foreach (SpanConfigs e in EnvironmentEx._chat._chat_style) _chat_style.Add (e);
				}
			}
		}

		///////////////////////////////////////////////////////////////////////////////
		private void RefreshChat () {
			// Spans are applied to a snapshot of _chat; a span whose range falls outside the text
			// makes SetSpan throw and is skipped, e.g. a span 10..20 on a 15-character log is
			// dropped while the rest still render.
			string str = _chat;
			SpannableString ss = new SpannableString(str);
			lock (_chat_style) {
				foreach (SpanConfigs e in _chat_style) {
					try {
						ss.SetSpan(e.what, e.start, e.end, e.flags);
					} catch (Exception) { }
				}
			}
			this.RunOnUiThread(() => {
				txtChatGeneral.TextFormatted = ss;
				// LinkMovementMethod lets clickable spans in the log respond to taps.
				txtChatGeneral.MovementMethod = LinkMovementMethod.Instance;
			});
		}

		///////////////////////////////////////////////////////////////////////////////
		public void ScrollDown () {
			// Posting defers the scroll until pending layout is done, so it reaches the bottom of
			// the newly set text.
			if (chkChatLogScrollToCarret1.Checked) chat_ScrollView.Post(new MyRunnable(this.chat_ScrollView));
		}

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnResume () {
			base.OnResume ();
			// The log is rebuilt from the cache before subscribing, so lines that arrived while
			// paused show up and live events append after them.
			RefreshFromCacheValues();
			RefreshChat();
			ScrollDown();
			EngineService.ChatReceived += ChatReceived;
			EngineService.JoinCloud += JoinCloud;
			EngineService.UserJoin += UserJoin;
			EngineService.UserLeave += UserLeave;
		}

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnPause()
		{
			base.OnPause();
			// Detaching while paused stops the service from updating this activity's views while
			// it is not visible.
			EngineService.ChatReceived -= ChatReceived;
			EngineService.JoinCloud -= JoinCloud;
			EngineService.UserJoin -= UserJoin;
			EngineService.UserLeave -= UserLeave;
		}

		///////////////////////////////////////////////////////////////////////////////
		class MyRunnable : Java.Lang.Object, Java.Lang.IRunnable{
			private ScrollView tmp_ScrollView;

			///////////////////////////////////////////////////////////////////////////////
			public MyRunnable(ScrollView ChatScrollView){
				tmp_ScrollView=ChatScrollView;
			}

			///////////////////////////////////////////////////////////////////////////////
			public void Run()
			{
				tmp_ScrollView.FullScroll(FocusSearchDirection.Down);
			}
		}
	}
}
