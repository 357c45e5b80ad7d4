// Stand-in for the Android platform: Android.Content, only what the app calls.
using System;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string WifiService = "wifi";

        /// <summary>
        /// Gives back this context itself, where Android's ContextWrapper gives the context it
        /// wraps.
        /// </summary>
        public Context BaseContext { get { return this; } }

        public Res.Resources Resources { get { return new Res.Resources(); } }

        public void StartActivity(Intent intent)
        {
            Device.StartActivity(intent);
        }

        public void StartService(Intent service)
        {
            Device.StartService(service);
        }

        public bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            return Device.BindService(service, conn, flags);
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            return name == WifiService ? new Android.Net.Wifi.WifiManager() : null;
        }
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class ComponentName : Java.Lang.Object
    {
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    /// <summary>
    /// An explicit intent: the class to start and its string extras.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        private readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        /// <summary>
        /// packageContext is ignored, where Android takes the component's package from it.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(Context packageContext, Java.Lang.Class cls) : this(packageContext, cls.Type)
        {
        }

        internal Type Component { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            string value;
            extras.TryGetValue(name, out value);
            return value;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        /// <summary>
        /// Throws when the drawable's file is missing, as a missing resource does on a phone.
        /// </summary>
        public Drawable GetDrawable(int id)
        {
            // The Drawable returned is empty, and a missing file throws FileNotFoundException
            // here, where Android throws Resources.NotFoundException.
            Device.ResourceFile("Drawable", id);
            return new Drawable();
        }
    }
}
