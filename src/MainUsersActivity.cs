/*
 * Lists the users held in the shared users cache. Tapping a user opens a private chat with them
 * and shows a toast saying so. The list redraws on resume, on each join or leave that
 * EngineService reports while the screen is in front, and through MainTabActivity.RefreshUsers.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;

using XBSlink.Android.Grid;
using XBSlink.Android.Messages;

namespace XBSlink.Android {
	///////////////////////////////////////////////////////////////////////////////
	[Activity(Label = "Users : XBSlink Remote", Icon = "@drawable/icon")]
	public class MainUsersActivity : MasterTabActivity {

		///////////////////////////////////////////////////////////////////////////////
		private TextView txtUsersCount;
		private UsersListAdapter adapter;
		/// <summary>
		/// One handler serves both the join event and the leave event, because either one only
		/// needs a redraw from the cache.
		/// </summary>
		public Action<string> UserJoinOrLeave;

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnCreate (Bundle bundle) {
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.MainTabUsers);

			///////////////////////////////////////////////////////////////////////////////
			txtUsersCount = FindViewById<TextView>(Resource.Id.txtUsersCount);
			ListView LstUsersList = FindViewById<ListView>(Resource.Id.LstUsersList);
			// The adapter is bound to the cache's own element list, as on the clouds screen, so a
			// redraw shows whatever was added to that list.
			adapter = new UsersListAdapter(this, EnvironmentEx._users_cache._elements);
			LstUsersList.Adapter = adapter;

			///////////////////////////////////////////////////////////////////////////////
			LstUsersList.ItemClick += (sender, e) => {
				// Items in this list are plain user names, so the name goes straight to the toast
				// and to StartPmChat.
				string user = adapter.GetItemAtPosition (e.Position);
				Toast.MakeText (this, SystemMessagesHelper.GetSystemOpentingPmChat (user), ToastLength.Short).Show ();
				StartPmChat (user);
			};

			///////////////////////////////////////////////////////////////////////////////
			UserJoinOrLeave = (username) => RefreshList ();
			// This is a static hook, so each new instance of the screen overwrites it.
			MainTabActivity.RefreshUsers = RefreshList;
		}

		///////////////////////////////////////////////////////////////////////////////
		public void RefreshList () {
			RefreshListView (txtUsersCount, adapter);
		}

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnResume () {
			base.OnResume ();
			RefreshList ();
			EngineService.UserJoin += UserJoinOrLeave;
			EngineService.UserLeave += UserJoinOrLeave;
		}

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnPause () {
			base.OnPause ();
			EngineService.UserJoin -= UserJoinOrLeave;
			EngineService.UserLeave -= UserJoinOrLeave;
		}
	}
}
