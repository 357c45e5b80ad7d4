/*
 * Lists the clouds held in the shared clouds cache and lets the user refresh that list, or create
 * or join a cloud by name, password and maximum. Each request is a call to an EngineService IN_
 * method followed by StartService with the shared service intent. The list redraws on resume, on
 * each cloud the service reports while the screen is in front, and through
 * MainTabActivity.RefreshClouds.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;

using XBSlink.Android.Grid;

namespace XBSlink.Android {
	///////////////////////////////////////////////////////////////////////////////
	[Activity(Label = "Clouds : XBSlink Remote", Icon = "@drawable/icon")]
	public class MainCloudsActivity : MasterTabActivity {

		///////////////////////////////////////////////////////////////////////////////
		private EditText txtCloudsName;
		private EditText txtCloudsPassword;
		private EditText txtCloudsMax;
		private TextView txtCloudsCount;
		private CloudsListAdapter adapter;
		/// <summary>
		/// Built once in OnCreate; OnResume adds this same delegate to the static EngineService
		/// event and OnPause removes it, so the screen hears of clouds only while it is in front.
		/// </summary>
		public Action<xbs_cloud> CloudReceived;

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnCreate (Bundle bundle) {
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.MainTabClouds);

			///////////////////////////////////////////////////////////////////////////////
			txtCloudsName = FindViewById<EditText>(Resource.Id.txtCloudsName);
			txtCloudsPassword = FindViewById<EditText>(Resource.Id.txtCloudsPassword);
			txtCloudsMax = FindViewById<EditText>(Resource.Id.txtCloudsMax);
			txtCloudsCount = FindViewById<TextView>(Resource.Id.txtCloudsCount);
			ListView LstCloudsList = FindViewById<ListView>(Resource.Id.LstCloudsList);
			// The adapter holds the cache's own list, so it shows what the service adds.
			adapter = new CloudsListAdapter(this, EnvironmentEx._clouds_cache._elements);
			LstCloudsList.Adapter = adapter;

			///////////////////////////////////////////////////////////////////////////////
			// An empty name sends nothing.
			FindViewById<Button>(Resource.Id.btnCloudsAdd).Click += delegate {
				if (txtCloudsName.Text != "")
					JoinCloud (txtCloudsName.Text, txtCloudsMax.Text);
			};

			///////////////////////////////////////////////////////////////////////////////
			FindViewById<Button>(Resource.Id.btnCloudsRefresh).Click += delegate {
				// The list redraws at once from the cache as it stands, before any reply; clouds
				// the service then reports redraw it again through CloudReceived while the screen
				// is resumed.
				EngineService.IN_REFRESH_CLOUDS ();
				StartService (EnvironmentEx._ENGINE_SERVICE);
				RefreshList ();
			};

			///////////////////////////////////////////////////////////////////////////////
			LstCloudsList.ItemClick += (sender, e) => {
				// A tapped cloud is joined with its own maximum as text, so a cloud whose
				// max_nodes is 8 sends "8", together with whatever is typed in the password box.
				xbs_cloud cloud = adapter.GetItemAtPosition (e.Position);
				JoinCloud (cloud.name, cloud.max_nodes.ToString ());
			};

			///////////////////////////////////////////////////////////////////////////////
			CloudReceived = (cloud) => RefreshList ();
			// This is a static hook, so each new instance of the screen overwrites it, and it
			// still points at this instance after the screen is paused.
			MainTabActivity.RefreshClouds = RefreshList;
		}

		///////////////////////////////////////////////////////////////////////////////
		private void JoinCloud (string name, string max) {
			// The password always comes from the box, whether the join came from the button or
			// from a tapped entry; the maximum is passed on as the text it was given.
			EngineService.IN_CREATE_JOIN_CHANNEL (name, txtCloudsPassword.Text, max);
			StartService (EnvironmentEx._ENGINE_SERVICE);
		}

		///////////////////////////////////////////////////////////////////////////////
		public void RefreshList () {
			RefreshListView (txtCloudsCount, adapter);
		}

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnResume () {
			base.OnResume ();
			RefreshList ();
			EngineService.CloudReceived += CloudReceived;
		}

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnPause () {
			base.OnPause ();
			EngineService.CloudReceived -= CloudReceived;
		}
	}
}
