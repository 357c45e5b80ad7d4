// Stand-in for the Android platform: Android.Text and its spans, only what the app calls.
using System;
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Text
{
    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }

    public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        private readonly string text;
        internal readonly List<(Java.Lang.Object what, int start, int end)> Spans = new List<(Java.Lang.Object, int, int)>();

        public SpannableString(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Throws when the range lies outside the text, as the platform does.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // The exception is .NET's IndexOutOfRangeException, where Java throws
            // IndexOutOfBoundsException.
            if (start < 0 || end < start || end > text.Length)
                throw new IndexOutOfRangeException("span " + start + "..." + end + " lies outside length " + text.Length);
            // A span object set twice is kept twice here, where Android moves it to the new range;
            // flags is ignored.
            Spans.Add((what, start, end));
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
            ForegroundColor = color;
        }

        public Color ForegroundColor { get; private set; }

        public override string ToString()
        {
            return ForegroundColor.ToString();
        }
    }

    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; private set; }

        public override string ToString()
        {
            return Style.ToString().ToLowerInvariant();
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static readonly LinkMovementMethod Instance = new LinkMovementMethod();
    }
}
