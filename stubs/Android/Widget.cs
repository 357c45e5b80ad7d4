// Stand-in for the Android platform: Android.Widget, only what the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string text = "";
        private Java.Lang.ICharSequence formatted;

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                formatted = null;
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get { return formatted; }
            set
            {
                text = value.ToString();
                formatted = value;
            }
        }

        public IMovementMethod MovementMethod { get; set; }

        public void Append(string more)
        {
            // Any spans set through TextFormatted are dropped here, where Android keeps them on
            // append.
            Text = text + more;
        }

        /// <summary>
        /// The text in quotes, then a line for each styled run: its styles and its text.
        /// </summary>
        internal override string Describe()
        {
            string description = " \"" + text + "\"";
            SpannableString spannable = formatted as SpannableString;
            if (spannable != null)
                foreach (var run in spannable.Spans.GroupBy(s => (s.start, s.end)))
                    description += "\n" + string.Join(" ", run.Select(s => s.what)) + ": \"" + text.Substring(run.Key.start, run.Key.end - run.Key.start) + "\"";
            return description.Replace("\n", "\n      ");
        }
    }

    public class EditText : TextView
    {
    }

    public class Button : TextView
    {
    }

    public class CheckBox : Button
    {
        public bool Checked { get; set; }

        /// <summary>
        /// A tap toggles the box before the click handlers run.
        /// </summary>
        public override bool PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
            // Always reports true, where Android's CompoundButton reports whether a click handler
            // ran.
            return true;
        }

        internal override string Describe()
        {
            return base.Describe() + (Checked ? " [x]" : " [ ]");
        }
    }

    public class ScrollView : ViewGroup
    {
        public bool FullScroll(FocusSearchDirection direction)
        {
            // Scrolls nothing and always reports true, where Android reports whether the view
            // moved.
            return true;
        }
    }

    public class ImageView : View
    {
        private string image;

        /// <summary>
        /// 0 clears the image; any other id needs its drawable file.
        /// </summary>
        public void SetImageResource(int resId)
        {
            image = resId == 0 ? null : System.IO.Path.GetFileNameWithoutExtension(Device.ResourceFile("Drawable", resId));
        }

        internal override string Describe()
        {
            return image != null ? " image=" + image : "";
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>
        /// The device's screen asks the adapter for its rows each time it shows the list.
        /// </summary>
        public void NotifyDataSetChanged()
        {
        }
    }

    public class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        internal void PerformItemClick(View view, int position, long id)
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this, view, position, id));
        }
    }

    /// <summary>
    /// Its rows are made by the adapter's GetView, which is offered the row views made before.
    /// </summary>
    public class ListView : AdapterView
    {
        private readonly List<View> rows = new List<View>();

        public BaseAdapter Adapter { get; set; }

        internal int Count { get { return Adapter != null ? Adapter.Count : 0; } }

        internal View Row(int position)
        {
            if (position < 0 || position >= Count)
                throw new ArgumentOutOfRangeException("position", "the list has " + Count + " rows");
            // The view offered back is the one made earlier for this same position, where Android
            // may offer any row that has left the screen.
            View row = Adapter.GetView(position, position < rows.Count ? rows[position] : null, this);
            if (position < rows.Count)
                rows[position] = row;
            else
                rows.Add(row);
            return row;
        }

        internal void PerformItemClick(int position)
        {
            PerformItemClick(Row(position), position, Adapter.GetItemId(position));
        }

        internal override string Describe()
        {
            string description = "";
            for (int i = 0; i < Count; i++)
                description += "\n      " + i + ":" + string.Concat(Row(i).Tree().Select(v => v.Describe()));
            return description;
        }
    }

    /// <summary>
    /// Its tabs' activities are created when first shown, with Parent set to the hosting activity.
    /// </summary>
    public class TabHost : ViewGroup
    {
        public class TabSpec : Java.Lang.Object
        {
            internal string Tag { get; set; }
            internal Intent Content { get; private set; }
            internal Activity Activity { get; set; }

            public TabSpec SetIndicator(string label, Drawable icon)
            {
                // The label and icon are ignored, so the device's screen lists tabs by their tag.
                return this;
            }

            public TabSpec SetContent(Intent intent)
            {
                Content = intent;
                return this;
            }
        }

        public class TabChangeEventArgs : EventArgs
        {
            public TabChangeEventArgs(string tabId)
            {
                TabId = tabId;
            }

            public string TabId { get; private set; }
        }

        internal readonly List<TabSpec> Tabs = new List<TabSpec>();
        private int current = -1;

        internal Activity Host { get; set; }

        internal Activity CurrentActivity { get { return current >= 0 ? Tabs[current].Activity : null; } }

        public event EventHandler<TabChangeEventArgs> TabChanged;

        public TabSpec NewTabSpec(string tag)
        {
            return new TabSpec() { Tag = tag };
        }

        /// <summary>
        /// The first tab added becomes current.
        /// </summary>
        public void AddTab(TabSpec tabSpec)
        {
            Tabs.Add(tabSpec);
            if (current < 0)
                CurrentTab = 0;
        }

        /// <summary>
        /// Pauses the old tab's activity, creates the new one's when first shown and resumes it
        /// while the host is resumed, then raises TabChanged with the tab's id.
        /// </summary>
        public int CurrentTab
        {
            get { return current; }
            set
            {
                // An index out of range throws here, where Android's TabHost ignores it; a tab
                // command with an unknown tag gives -1 and so throws.
                if (value < 0 || value >= Tabs.Count)
                    throw new ArgumentOutOfRangeException("value", "no tab " + value);
                if (value == current)
                    return;
                if (CurrentActivity != null && CurrentActivity.Resumed)
                    CurrentActivity.PerformPause();
                current = value;
                TabSpec tab = Tabs[current];
                if (tab.Activity == null)
                    tab.Activity = Device.Create(tab.Content, Host);
                if (Host.Resumed)
                    tab.Activity.PerformResume();
                if (TabChanged != null)
                    TabChanged(this, new TabChangeEventArgs(tab.Tag));
            }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    /// <summary>
    /// Show prints the toast on the device's console.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        private string text;

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            // The duration is ignored.
            return new Toast() { text = text };
        }

        public void Show()
        {
            Device.Print("toast: " + text);
        }
    }
}
