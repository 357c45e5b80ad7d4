// Stand-in for the Android platform: Android.App, only what the app calls. The device (Device.cs)
// drives the lifecycles.
using System;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// Imitates the Android.App classes the app calls; lifecycles run through the internal Perform
    /// methods, and TabActivity passes resume and pause on to its current tab.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    public class Activity : Context
    {
        private readonly Window window = new Window();

        public Intent Intent { get; set; }

        public Activity Parent { get; internal set; }

        public Window Window { get { return window; } }

        /// <summary>
        /// The window's title, or the Activity attribute's label until one is set.
        /// </summary>
        public string Title
        {
            get
            {
                ActivityAttribute attribute = GetType().GetCustomAttribute<ActivityAttribute>();
                return window.Title ?? (attribute != null ? attribute.Label : GetType().Name);
            }
            set { window.SetTitle(value); }
        }

        public LayoutInflater LayoutInflater { get { return new LayoutInflater(); } }

        internal View Content { get; private set; }

        internal bool Resumed { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        public void SetContentView(int layoutResID)
        {
            Content = LayoutInflater.Inflate(layoutResID, null);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Content != null ? Content.FindViewById<T>(id) : null;
        }

        public void RunOnUiThread(Action action)
        {
            Device.RunOnUiThread(action);
        }

        public void Finish()
        {
            Device.Finish(this);
        }

        public void FinishActivityFromChild(Activity child, int requestCode)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnOptionsMenuClosed(IMenu menu)
        {
        }

        internal void PerformCreate()
        {
            OnCreate(null);
        }

        internal virtual void PerformResume()
        {
            Resumed = true;
            OnResume();
        }

        internal virtual void PerformPause()
        {
            Resumed = false;
            OnPause();
        }
    }

    /// <summary>
    /// Hosts the activities of its TabHost's tabs, pausing and resuming the current one with itself.
    /// </summary>
    public class TabActivity : Activity
    {
        public TabHost TabHost
        {
            get
            {
                TabHost host = (TabHost)Content.Find(v => v is TabHost);
                host.Host = this;
                return host;
            }
        }

        internal Activity CurrentTabActivity
        {
            get
            {
                View host = Content != null ? Content.Find(v => v is TabHost) : null;
                return host != null ? ((TabHost)host).CurrentActivity : null;
            }
        }

        internal override void PerformResume()
        {
            base.PerformResume();
            Activity tab = CurrentTabActivity;
            if (tab != null)
                tab.PerformResume();
        }

        internal override void PerformPause()
        {
            Activity tab = CurrentTabActivity;
            if (tab != null && tab.Resumed)
                tab.PerformPause();
            base.PerformPause();
        }
    }

    public enum StartCommandResult
    {
        Sticky = 1,
        NotSticky = 2
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2
    }

    public abstract class Service : Context
    {
        /// <summary>
        /// Calls OnStart, as the platform's base does.
        /// </summary>
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            OnStart(intent, startId);
            return StartCommandResult.Sticky;
        }

        public virtual void OnStart(Intent intent, int startId)
        {
        }

        public abstract IBinder OnBind(Intent intent);
    }

    public abstract class IntentService : Service
    {
        /// <summary>
        /// Hands the intent to OnHandleIntent.
        /// </summary>
        public override void OnStart(Intent intent, int startId)
        {
            // Runs the intent at once on the caller's thread, unlike the platform's IntentService,
            // which queues it for a worker thread and stops itself once the queue is empty.
            OnHandleIntent(intent);
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        protected abstract void OnHandleIntent(Intent intent);
    }

    [Flags]
    public enum NotificationFlags
    {
        ShowLights = 1,
        AutoCancel = 16
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Lights = 4
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x8000000
    }

    public class PendingIntent : Java.Lang.Object
    {
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            // All arguments are ignored and the result launches nothing, unlike the platform,
            // whose pending intent later starts the given activity.
            return new PendingIntent();
        }
    }

    public class Notification : Java.Lang.Object
    {
        private string title;
        private string text;

        public Notification(int icon, string tickerText)
        {
            // The ticker text is ignored in this stub, unlike the platform, which shows it in the
            // status bar.
            Device.ResourceFile("Drawable", icon);
        }

        public NotificationFlags Flags { get; set; }
        public NotificationDefaults Defaults { get; set; }
        public int Number { get; set; }
        public int LedOnMS { get; set; }
        public int LedOffMS { get; set; }

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            title = contentTitle;
            text = contentText;
        }

        public override string ToString()
        {
            return title + ": " + text + ((Defaults & NotificationDefaults.Sound) != 0 ? " (sound)" : "");
        }
    }

    /// <summary>
    /// Notify prints the notification on the device's console.
    /// </summary>
    public class NotificationManager : Java.Lang.Object
    {
        public static NotificationManager FromContext(Context context)
        {
            return new NotificationManager();
        }

        public void Notify(int id, Notification notification)
        {
            // The id is ignored, so nothing is replaced, unlike the platform, where a later
            // notification with the same id updates the earlier one.
            Device.Print("notification: " + notification);
        }
    }

    public class AlertDialog : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            private string message;

            public Builder(Context context)
            {
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public AlertDialog Show()
            {
                Device.Print("dialog: " + message);
                return new AlertDialog();
            }
        }
    }
}
