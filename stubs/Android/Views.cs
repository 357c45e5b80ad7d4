// Stand-in for the Android platform: Android.Views, only what the app calls. LayoutInflater builds
// the views that the app's layout files name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public int Id { get; set; }

        /// <summary>
        /// The android:id that the layout gave, by its name.
        /// </summary>
        internal string IdName { get; set; }

        public event EventHandler Click;

        public virtual bool PerformClick()
        {
            if (Click == null)
                return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public bool Post(Action action)
        {
            // Runs the action at once instead of queuing it as Android does, so it finishes before
            // Post returns.
            Device.RunOnUiThread(action);
            return true;
        }

        public bool Post(Java.Lang.IRunnable action)
        {
            return Post(action.Run);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Find(v => v.Id == id);
        }

        internal View Find(Func<View, bool> match)
        {
            return Tree().FirstOrDefault(match);
        }

        internal virtual IEnumerable<View> Tree()
        {
            yield return this;
        }

        /// <summary>
        /// What the device's screen shows of this view after its id and type.
        /// </summary>
        internal virtual string Describe()
        {
            return "";
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public void AddView(View child)
        {
            children.Add(child);
        }

        internal override IEnumerable<View> Tree()
        {
            return new[] { this }.Concat(children.SelectMany(c => c.Tree()));
        }
    }

    /// <summary>
    /// Loads Resources/layout/NAME.axml, NAME being the app's Resource.Layout field with that value.
    /// An element names a view class of Android.Widget or Android.Views; any other one is a plain
    /// ViewGroup, or a View when it has no children.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public View Inflate(int resource, ViewGroup root)
        {
            View view = Build(XElement.Load(Device.ResourceFile("Layout", resource)));
            if (root != null)
                root.AddView(view);
            // The inflated view is returned even when it is attached to root, where Android
            // returns root itself.
            return view;
        }

        private static View Build(XElement element)
        {
            string name = element.Name.LocalName;
            // An element naming no known class becomes a plain view here, where Android fails to
            // inflate it.
            Type type = typeof(View).Assembly.GetType("Android.Widget." + name)
                ?? typeof(View).Assembly.GetType("Android.Views." + name)
                ?? (element.HasElements ? typeof(ViewGroup) : typeof(View));
            View view = (View)Activator.CreateInstance(type);
            string id = (string)element.Attribute(android + "id");
            // Ids written @id/ are skipped, though Android accepts them too; only the id, text and
            // checked attributes are read, and a @string/ text is kept as written.
            if (id != null && id.StartsWith("@+id/"))
            {
                view.IdName = id.Substring(5);
                view.Id = Device.ResourceId("Id", view.IdName);
            }
            if (view is Android.Widget.TextView)
                ((Android.Widget.TextView)view).Text = (string)element.Attribute(android + "text");
            if (view is Android.Widget.CheckBox)
                ((Android.Widget.CheckBox)view).Checked = (string)element.Attribute(android + "checked") == "true";
            foreach (XElement child in element.Elements())
                ((ViewGroup)view).AddView(Build(child));
            return view;
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128
    }

    public enum FocusSearchDirection
    {
        Down = 130
    }

    public class Window : Java.Lang.Object
    {
        internal string Title { get; private set; }

        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags)
        {
            Flags |= flags;
        }

        public void SetTitle(string title)
        {
            Title = title;
        }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetIcon(int iconRes);
    }

    internal class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            MenuItem item = new MenuItem() { ItemId = itemId, Title = title, Visible = true };
            Items.Add(item);
            return item;
        }
    }

    internal class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        internal string Title { get; set; }
        internal bool Visible { get; set; }

        public IMenuItem SetVisible(bool visible)
        {
            Visible = visible;
            return this;
        }

        public IMenuItem SetIcon(int iconRes)
        {
            Device.ResourceFile("Drawable", iconRes);
            return this;
        }
    }
}
