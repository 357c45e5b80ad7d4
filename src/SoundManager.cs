using Android.Content;
using Android.Media;

namespace XBSlink.Android
{
    /// <summary>
    /// Plays the app's sounds for chat lines and for nodes joining or leaving.
    /// </summary>
    public class SoundManager
    {
        public void PlayIncommingChatMsg(Context context)
        {
            Play(context, Resource.Raw.incoming_chat_msg);
        }

        public void PlayNewNode(Context context)
        {
            Play(context, Resource.Raw.new_node);
        }

        public void PlayLeftNode(Context context)
        {
            Play(context, Resource.Raw.node_left);
        }

        private static void Play(Context context, int sound)
        {
            MediaPlayer.Create(context, sound).Start();
        }
    }
}
