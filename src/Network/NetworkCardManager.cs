using Android.Content;
using Android.Net.Wifi;

namespace XBSlink.Android.Network
{
    public class NetworkCardManager
    {
        /// <summary>
        /// The phone's wifi address as dotted text; the platform gives it as an int, low byte first.
        /// </summary>
        public static string GetWifiIp(Context context)
        {
            WifiManager wifi = (WifiManager)context.GetSystemService(Context.WifiService);
            int ip = wifi.ConnectionInfo.IpAddress;
            return string.Format("{0}.{1}.{2}.{3}", ip & 0xff, (ip >> 8) & 0xff, (ip >> 16) & 0xff, (ip >> 24) & 0xff);
        }
    }
}
