/*
 * Shows a private-message chat with one peer, whose nickname arrives as the "_nickname" intent
 * extra. On each resume it copies that peer's stored conversation under locks, replays it into the
 * text view and only then subscribes to the engine's incoming-PM event. It unsubscribes again on
 * pause. Sending passes the text to EngineService, starts the engine service, records the line in
 * the shared conversation store and echoes it locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using XBSlink.Android.Pm;

namespace XBSlink.Android
{
    [Activity (Label = "PM : XBSlink Remote")]			
    public class PMChatActivity : Activity
    {
        private EditText txtPMMessage1;
        private Button btnPMSend1;
        private ScrollView chatPMScrollView1;
        private TextView txtPMGeneral1;
        private CheckBox chkPMChatLogScrollToCarret1;
        /// <summary>
        /// Snapshot of the stored conversation, filled in OnResume so the history can be replayed
        /// after the locks are released.
        /// </summary>
        private List<xbs_element> elementos = new List<xbs_element> ();

        //Envriroment Variable.......
        public string _nickname;
        /// <summary>
        /// Set once in OnCreate; OnResume adds and OnPause removes this same delegate, so
        /// reassigning it elsewhere would leave the old handler subscribed.
        /// </summary>
        public event Action<string,string> PmReceived;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView (Resource.Layout.PMChat);
            _nickname = Intent.GetStringExtra("_nickname");
            Title = _nickname + " : XBSlink Remote";
            InitilizeObjects ();
            PmReceived = (username, message) => {
                AppendChat(username,message);
            };
        }

        #region Events......
        public void InitilizeObjects()
        {
            txtPMMessage1 = FindViewById<EditText> (Resource.Id.txtPMMessage);
            btnPMSend1 = FindViewById<Button> (Resource.Id.btnPMSend);
                // The click handler is attached once here, so calling InitilizeObjects a second
                // time would send each message twice.
                btnPMSend1.Click += btnPMSend1_Click;
            chatPMScrollView1 = FindViewById<ScrollView> (Resource.Id.chatPMScrollView);
            txtPMGeneral1 = FindViewById<TextView> (Resource.Id.txtPMGeneral);
            chkPMChatLogScrollToCarret1 = FindViewById<CheckBox> (Resource.Id.chkPMChatScrollToCarret);
        }


        private void btnPMSend1_Click (object sender, EventArgs e)
        {
            // An empty box sends nothing; the text is read several times below and cleared only at
            // the end, so the clearing must stay last.
            if (txtPMMessage1.Text != "" ) {
                EngineService.IN_SEND_PM(_nickname,txtPMMessage1.Text);
                StartService (EnvironmentEx._ENGINE_SERVICE);
                // Own lines are written under this peer's nickname, so OnResume finds them again
                // with FindPmItem.
                EnvironmentEx.AddConversation(EnvironmentEx._pm_conversation,_nickname,txtPMMessage1.Text,true);
                // Using the own-nickname overload makes the echo appear without a "[name]: "
                // prefix.
                AppendChat(txtPMMessage1.Text);
                // Scrolls even when the auto-scroll box is unchecked; Post defers the scroll until
                // the new text has been laid out.
                chatPMScrollView1.Post (() => {
                    chatPMScrollView1.FullScroll (FocusSearchDirection.Down);
                });
                txtPMMessage1.Text = "";
            }
        }
        #endregion

        #region Methods ......
        public void StartActivity(Java.Lang.Class activity_class)
        {
            var go_to = new Intent(BaseContext, activity_class);
            StartActivity(go_to);
        }

        //Menu
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);
            // Item id 0 is the value OnOptionsItemSelected matches to close the screen.
            menu.Add(1,0,0,"Close");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId) {
            case 0:
                Finish ();
                return true;
            }
            return base.OnOptionsItemSelected (item);
        }


        void AppendChat(string message)
        {
            AppendChat (EnvironmentEx.NICKNAME,message);
        }


        void AppendChat(xbs_element chat)
        {
            AppendChat (chat.first_value, chat.second_value);
        }

        /// <summary>
        /// Lines from the local nickname appear bare; others are prefixed, so user "bob" with "hi"
        /// becomes "[bob]: hi". RunOnUiThread lets this be called off the UI thread.
        /// </summary>
        void AppendChat(string username, string message)
        {
            if (username == EnvironmentEx.NICKNAME) {
                RunOnUiThread(() =>
                {
                    txtPMGeneral1.Append(message + System.Environment.NewLine);
                });
            } else {
                RunOnUiThread(() =>
                {
                    txtPMGeneral1.Append("["+username+"]: " + message + System.Environment.NewLine);
                });
            }
            // This runs outside the posted appends, but it queues its own UI-thread work after
            // them, so the scroll follows the new text.
            CheckGoLastLine();
        }

        public void CheckGoLastLine()
        {
            RunOnUiThread(() =>
            {
                // The checkbox is read on the UI thread, and scrolling happens only when it is
                // ticked.
                if (chkPMChatLogScrollToCarret1.Checked) {
                    chatPMScrollView1.Post (() => {
                        chatPMScrollView1.FullScroll (FocusSearchDirection.Down);
                    });
                }
            });
        }

        protected override void OnResume()
        {
            base.OnResume ();
            // The history is rebuilt on every resume, so clearing first keeps the list and the
            // text view from holding the previous pass.
            elementos.Clear ();
            txtPMGeneral1.Text = "";
            UserPM usePM;
            // Lookup and copy each hold the lock of the collection they read, while the text view
            // is filled after both locks are released.
            lock (EnvironmentEx._pm_conversation) {
                usePM = EnvironmentEx.FindPmItem (EnvironmentEx._pm_conversation, _nickname);
            }
            if (usePM != null) {
                lock (usePM.conversation) {
                    foreach (xbs_element xls in usePM.conversation) {
                        elementos.Add (xls);
                    }
                }
            }

            foreach (xbs_element xbs in elementos) {
                AppendChat(xbs);
            }
            CheckGoLastLine ();
            // Subscribing after the replay keeps live messages from being appended ahead of the
            // history.
            EngineService.PmReceived += PmReceived;
        }

        protected override void OnPause()
        {
            base.OnPause ();
            EngineService.PmReceived -= PmReceived;
        }

        private class MyRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            ScrollView tmp_ScrollView;
            public MyRunnable(ScrollView ChatScrollView)
            {
                tmp_ScrollView = ChatScrollView;
            }

            public void Run()
            {
                tmp_ScrollView.FullScroll(FocusSearchDirection.Down);
            }
        }
            #endregion
        }
    }
