/*
 * Lists the private conversations held in EnvironmentEx._pm_conversation and opens the chat for
 * one when it is tapped. The list redraws on resume and, while the screen is in front, on each
 * private message that EngineService reports.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;

using XBSlink.Android.Grid;

namespace XBSlink.Android {
	///////////////////////////////////////////////////////////////////////////////
	[Activity(Label = "PM : XBSlink Remote", Icon = "@drawable/icon")]
	public class MainPMActivity : MasterTabActivity {

		///////////////////////////////////////////////////////////////////////////////
		private TextView txtPMCount;
		private PMListAdapter adapter;
		public Action<string, string> PmReceived;

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnCreate (Bundle bundle) {
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.MainTabPM);

			///////////////////////////////////////////////////////////////////////////////
			txtPMCount = FindViewById<TextView>(Resource.Id.txtPMCount);
			ListView LstPMList = FindViewById<ListView>(Resource.Id.LstPMList);
			// The adapter holds the shared list itself, so conversations appended to that list
			// show on the next redraw without a new adapter.
			adapter = new PMListAdapter(this, EnvironmentEx._pm_conversation);
			LstPMList.Adapter = adapter;

			///////////////////////////////////////////////////////////////////////////////
			LstPMList.ItemClick += (sender, e) => {
				// The tapped item is a UserPM; only its username goes on to StartPmChat.
				StartPmChat (adapter.GetItemAtPosition (e.Position).username);
			};

			///////////////////////////////////////////////////////////////////////////////
			PmReceived = (username, message) => RefreshList ();
		}

		///////////////////////////////////////////////////////////////////////////////
		public void RefreshList () {
			RefreshListView (txtPMCount, adapter);
		}

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnResume () {
			base.OnResume ();
			RefreshList ();
			EngineService.PmReceived += PmReceived;
		}

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnPause () {
			base.OnPause ();
			// Removing the handler on pause keeps the static event from calling into a screen that
			// is not in front.
			EngineService.PmReceived -= PmReceived;
		}
	}
}
