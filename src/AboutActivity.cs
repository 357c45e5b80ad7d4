/*
 * Shows the About layout as its own activity, with the title and icon taken from its Activity
 * attribute; it keeps no state and sets no handlers.
 */
using Android.App;
using Android.OS;

namespace XBSlink.Android {
	///////////////////////////////////////////////////////////////////////////////
	[Activity(Label = "About : XBSlink Remote", Icon = "@drawable/info")]
	public class AboutActivity : Activity {

		///////////////////////////////////////////////////////////////////////////////
		protected override void OnCreate (Bundle bundle) {
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.About);
		}
	}
}
