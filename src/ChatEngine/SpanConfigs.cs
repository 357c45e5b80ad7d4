namespace XBSlink.Android.ChatEngine
{
    /// <summary>
    /// One style span over the transcript, as SpannableString.SetSpan takes it.
    /// </summary>
    public class SpanConfigs
    {
        public int start;
        public int end;
        public global::Android.Text.SpanTypes flags;
        public Java.Lang.Object what;
    }
}
