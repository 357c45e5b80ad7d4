/*
 * Shows the shared log cache as one block of text, rebuilt each time the screen resumes, so lines
 * added to the cache while it was hidden appear on return.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace XBSlink.Android {
	///////////////////////////////////////////////////////////////////////////////
	[Activity(Label = "Log : XBSlink Remote", Icon = "@drawable/log")]
	public class LogActivity : Activity {

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnCreate (Bundle bundle) {
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Log);
		}

		///////////////////////////////////////////////////////////////////////////////
		// The received and debug lines, scrolled to the end while the box is ticked.
		protected override void OnResume () {
			base.OnResume ();
			ScrollView scrollLogGeneral = FindViewById<ScrollView>(Resource.Id.scrollLogGeneral);
			// The lock is taken on the list object itself, so it keeps out only writers that lock
			// that same list.
			lock (EnvironmentEx._log_cache) {
				FindViewById<TextView>(Resource.Id.txtLogGeneral).Text = string.Join (System.Environment.NewLine, EnvironmentEx._log_cache);
			}
			// The scroll is posted so that it runs after the new text is laid out; run at once, it
			// would stop at the old end of the text.
			if (FindViewById<CheckBox>(Resource.Id.chkTabLogScrolltoCarret).Checked)
				scrollLogGeneral.Post (() => scrollLogGeneral.FullScroll (FocusSearchDirection.Down));
		}
	}
}
