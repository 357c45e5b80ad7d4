// Stand-in for the Android platform: Android.Graphics, Android.Media and Android.Net.Wifi, only what the app calls.
namespace Android.Graphics
{
    public readonly record struct Color(string Name)
    {
        public static Color Black { get { return new Color("black"); } }
        public static Color Green { get { return new Color("green"); } }
        public static Color Red { get { return new Color("red"); } }

        public override string ToString()
        {
            return Name;
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }
}

namespace Android.Media
{
    /// <summary>
    /// Needs the raw file; Start prints the sound's name.
    /// </summary>
    public class MediaPlayer : Java.Lang.Object
    {
        private string name;

        public static MediaPlayer Create(Android.Content.Context context, int resid)
        {
            return new MediaPlayer() { name = System.IO.Path.GetFileNameWithoutExtension(Device.ResourceFile("Raw", resid)) };
        }

        public void Start()
        {
            Device.Print("sound: " + name);
        }
    }
}

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        public WifiInfo ConnectionInfo { get { return new WifiInfo(); } }
    }

    /// <summary>
    /// The device's wifi address is the loopback address, as an int with its low byte first.
    /// </summary>
    public class WifiInfo : Java.Lang.Object
    {
        public int IpAddress { get { return 0x0100007F; } }
    }
}
