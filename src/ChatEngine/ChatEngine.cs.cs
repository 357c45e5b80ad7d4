/*
 * Builds a chat transcript as one growing string plus a list of SpanConfigs, each marking a colour
 * or bold range by character offset in that string. The instance methods lock _chat_style and pass
 * both fields by ref to the static helpers, which all end in the five-argument ChatAppendLine.
 * Every appended line is preceded by a newline, so even the first line starts after one.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.OS;

using Android.Text.Style;
using Android.Graphics;

namespace XBSlink.Android.ChatEngine
{
    /// <summary>
    /// Keeps the transcript as one string plus the spans that style it. Span offsets index into
    /// _chat_cache, so the text and the span list change together, under the lock on _chat_style.
    /// </summary>
    public class ChatEngine
    {        
        public string _chat_cache = "";
        public List<SpanConfigs> _chat_style = new List<SpanConfigs>();
        

        /// <summary>
        /// Each wrapper holds the lock while the helper adds spans and replaces _chat_cache, so
        /// other locking callers never see spans pointing past the text.
        /// </summary>
        public void ChatAppendLineSystem(string text)
        {
            lock (_chat_style)
            {
                ChatAppendLineSystem(ref _chat_cache, ref _chat_style, text);
            }
        }
        public void ChatAppendLineUsers(string UserName, string text)
        {
            lock (_chat_style)
            {
                ChatAppendLineUsers(ref _chat_cache, ref _chat_style, UserName, text);
            }
        }
        public void ChatAppendMyText(string text)
        {
            lock (_chat_style)
            {
                ChatAppendMyText(ref _chat_cache, ref _chat_style, text);
            }
        }

        public static void ChatAppendLineSystem(ref string total_text, ref List<SpanConfigs> total_styles, string text)
        {
            ChatAppendLine(ref total_text, ref total_styles, text, true, Color.Green);
        }
        public static void ChatAppendLineUsers(ref string total_text, ref List<SpanConfigs> total_styles, string UserName, string text)
        {
            // User lines are red but not bold; UserName "ann" and text "hi" give "[ann] >> hi",
            // and the red span covers the name too.
            ChatAppendLine(ref total_text, ref total_styles, String.Format("[{0}] >> {1}", UserName, text), Color.Red );
        }
        public static void ChatAppendMyText(ref string total_text, ref List<SpanConfigs> total_styles, string text)
        {
            // Black adds no colour span, so own text gets only a bold span over the view's default
            // colour.
            ChatAppendLine(ref total_text, ref total_styles, text, true, Color.Black);
        }
       
        public static void ChatAppendLine(ref string total_text, ref List<SpanConfigs> total_styles, string text, bool IsBold)
        {
            ChatAppendLine(ref total_text, ref total_styles, text, IsBold, Color.Black);
        }
        public static void ChatAppendLine(ref string total_text, ref List<SpanConfigs> total_styles, string text, Color color)
        {
            ChatAppendLine(ref total_text, ref total_styles, text, false, color);
        }
        public static void ChatAppendLine(ref string total_text, ref List<SpanConfigs> total_styles, string text)
        {
            ChatAppendLine(ref total_text, ref total_styles, text, false);
        }
               

        /// <summary>
        /// Offsets come from new_text, so spans cover the text but not the newline before it: with
        /// total_text "ab", a one-character newline and text "hi", new_text has length 5, giving
        /// start 3 and end 5. ExclusiveExclusive keeps a span from spreading to text inserted at
        /// its edges. Nothing here locks.
        /// </summary>
        public static void ChatAppendLine(ref string total_text, ref List<SpanConfigs> total_styles, string text, bool IsBold, Color color)
        {
            string new_text = total_text + System.Environment.NewLine +  text;
            if (color != Color.Black)
                total_styles.Add(
                    new SpanConfigs()
                    {
                        start = new_text.Length - text.Length,
                        end = new_text.Length,
                        flags = global::Android.Text.SpanTypes.ExclusiveExclusive,
                        what = new ForegroundColorSpan(color)
                    }
                );

            if (IsBold)
                total_styles.Add(
                    new SpanConfigs()
                    {
                        start = new_text.Length - text.Length,
                        end = new_text.Length,
                        flags = global::Android.Text.SpanTypes.ExclusiveExclusive,
                        what = new StyleSpan(TypefaceStyle.Bold)
                    }
                );


            total_text = new_text;
        }


        /// <summary>
        /// The span is stored as given and its offsets are not checked against _chat_cache.
        /// </summary>
        public void AddStyle(SpanConfigs newSpan)
        {
            lock (_chat_style)
            {
                _chat_style.Add(newSpan);
            }
        }

        /// <summary>
        /// Text and spans are reset together so no span is left pointing into text that is gone.
        /// </summary>
        public void ClearAll()
        {
            lock (_chat_style)
            {
                _chat_cache = "";
                _chat_style.Clear();
            }
        }

        public void ClearNewChannel(String  channel)
        {            
            // Holding the lock across both steps keeps other threads from appending between the
            // clear and the join message; ClearAll's lock on the same object re-enters, since C#
            // locks are reentrant on one thread.
            lock (_chat_style)
            {
                ClearAll();
                ChatAppendLineSystem(ref _chat_cache, ref _chat_style, Messages.SystemMessagesHelper.GetJoinNewChannel(channel));
            }
        }

        
    }
}
