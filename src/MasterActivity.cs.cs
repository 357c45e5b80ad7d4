/*
 * Base tab-host activity that keeps the screen on and builds a four-item options menu, each item
 * routed by its id in OnOptionsItemSelected.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.OS;
using Android.Views;


namespace XBSlink.Android
{
    public class MasterActivity : TabActivity
    {
        private IMenuItem menu_start_engine;

        public void ShowMessage(string message)
        {
            AlertMessage.ShowMessage(this, message);
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);            
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);        
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);

            // menu.Add takes group, id, order and title; ids 1 to 4 must match the cases in
            // OnOptionsItemSelected.
            menu_start_engine = menu.Add(1, 1, 0, "Connect to Engine");
            menu_start_engine.SetVisible(false);

            var log = menu.Add( 1, 2, 1 , "Show Log");
            log.SetIcon(Resource.Drawable.log);

            var about = menu.Add(1, 3, 2, "About");
            about.SetIcon(Resource.Drawable.info);

            var preferences = menu.Add(1, 4, 3, "Preferences");
            preferences.SetIcon(Resource.Drawable.config);
            return true;
        }

        /// <summary>
        /// Starts the activity of the given Java class with an intent built on the base context.
        /// </summary>
        public void StartActivity(Java.Lang.Class activity_class)
        {
            var new_intent = new Intent(BaseContext, activity_class);
            StartActivity(new_intent);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case 1:

                    return true;
                case 2:
                    // An instance is created only to read its Java class for the intent.
                    StartActivity(new LogActivity().Class);
                    return true;
                case 3:
                    StartActivity(new AboutActivity().Class);
                    return true;
                case 4:
                    // Finishes this activity, then asks to finish a child started with request
                    // code 1.
                    this.Finish();
                    FinishActivityFromChild(this, 1);
                    return true;
            }
            // Ids outside 1 to 4 fall back to the base handling.
            return base.OnOptionsItemSelected(item);
        }

        public override void OnOptionsMenuClosed(IMenu menu)
        {
            base.OnOptionsMenuClosed(menu);
        }
    }
}
