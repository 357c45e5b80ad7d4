/*
 * Holds one setting as a parameter name and its string value.
 */
namespace XBSlink.Android.Database
{
    public class configuration
    {
        public string parameter { get; set; }
        public string value { get; set; }
    }

}
