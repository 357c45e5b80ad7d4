using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;

using XBSlink.Android.Grid;


namespace XBSlink.Android
{
    /// <summary>
    /// Base for tab content screens, which keep the screen on while shown.
    /// </summary>
    public class MasterTabActivity : Activity
    {
        /// <summary>
        /// Valid only when hosted as a tab in a MainTabActivity. Any other parent makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public MainTabActivity _mainActivity { get { return (MainTabActivity)this.Parent; } }        

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);            
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);         
        }

        /// <summary>
        /// Shows the adapter's row count in txtCount and redraws its list, on the UI thread.
        /// </summary>
        public void RefreshListView(TextView txtCount, BaseAdapter adapter)
        {
            RunOnUiThread(() =>
            {
                txtCount.Text = adapter.Count.ToString();
                adapter.NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Opens the PM chat with username, which PMChatActivity reads from the extra "_nickname".
        /// </summary>
        public void StartPmChat(string username)
        {
            var intent = new Intent(this, typeof(PMChatActivity));
            intent.PutExtra("_nickname", username);
            StartActivity(intent);
        }
    }    
    
}
