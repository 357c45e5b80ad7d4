using Android.App;
using Android.Content;

namespace XBSlink.Android
{
    public class AlertMessage
    {
        /// <summary>
        /// Shows the message in a dialog.
        /// </summary>
        public static void ShowMessage(Context context, string message)
        {
            new AlertDialog.Builder(context).SetMessage(message).Show();
        }
    }
}
