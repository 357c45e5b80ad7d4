// Stand-in for the Android platform: Android.OS, only what the app calls.
using System;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    /// <summary>
    /// Posts to the device's one UI thread.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        public bool Post(Action action)
        {
            Device.RunOnUiThread(action);
            return true;
        }
    }
}
