// Stand-in for an Android device, part of the stand-in for the Android platform: it runs one app's
// activities and services on one UI thread (a lock), finds the app's resources beside its
// assembly, and reads typed taps on its console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Device
    {
        public static readonly object UiLock = new object();
        public static TextWriter Out = Console.Out;

        private static readonly List<Activity> activities = new List<Activity>();
        private static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        private static Assembly app;
        private static int startId;

        public static Activity Top { get { lock (UiLock) return activities.LastOrDefault(); } }

        /// <summary>
        /// Starts the app's MainLauncher activity.
        /// </summary>
        public static void Start(Assembly application)
        {
            app = application;
            Type main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>() != null && t.GetCustomAttribute<ActivityAttribute>().MainLauncher);
            StartActivity(new Intent(null, main));
        }

        /// <summary>
        /// Forgets every activity and service, as when the app's process ends.
        /// </summary>
        public static void Reset()
        {
            lock (UiLock)
            {
                activities.Clear();
                services.Clear();
                startId = 0;
            }
        }

        public static void RunOnUiThread(Action action)
        {
            // The action runs at once on the caller's thread under UiLock, which the same thread
            // may take again, so nested calls run inline, where Android's runOnUiThread posts to
            // the UI thread when called from another thread.
            lock (UiLock) action();
        }

        public static void Print(string line)
        {
            lock (UiLock) Out.WriteLine(line);
        }

        internal static Activity Create(Intent intent, Activity parent)
        {
            Activity activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            activity.Parent = parent;
            activity.PerformCreate();
            return activity;
        }

        internal static void StartActivity(Intent intent)
        {
            RunOnUiThread(() =>
            {
                if (Top != null && Top.Resumed)
                    Top.PerformPause();
                Activity activity = Create(intent, null);
                activities.Add(activity);
                activity.PerformResume();
            });
        }

        internal static void Finish(Activity activity)
        {
            RunOnUiThread(() =>
            {
                if (!activities.Contains(activity))
                    return;
                if (activity.Resumed)
                    activity.PerformPause();
                activities.Remove(activity);
                if (Top == null)
                    Print("app closed");
                else if (!Top.Resumed)
                    Top.PerformResume();
            });
        }

        private static Service ServiceFor(Intent intent)
        {
            Service service;
            if (!services.TryGetValue(intent.Component, out service))
                services[intent.Component] = service = (Service)Activator.CreateInstance(intent.Component);
            return service;
        }

        internal static void StartService(Intent intent)
        {
            // OnStartCommand runs before StartService returns, with flags 0 and a startId counted
            // across all services since the last Reset, where Android delivers it later on the
            // main thread and numbers each service's starts apart.
            RunOnUiThread(() => ServiceFor(intent).OnStartCommand(intent, 0, ++startId));
        }

        internal static bool BindService(Intent intent, IServiceConnection connection, Bind flags)
        {
            lock (UiLock)
            {
                // Without AutoCreate, binding to a service not yet made returns false here, where
                // Android returns true and connects once the service is started.
                if (!services.ContainsKey(intent.Component) && (flags & Bind.AutoCreate) == 0)
                    return false;
                // OnServiceConnected runs before BindService returns and OnBind runs on every
                // bind, where Android connects later on the main thread and calls OnBind once per
                // intent.
                connection.OnServiceConnected(new ComponentName(), ServiceFor(intent).OnBind(intent));
                return true;
            }
        }

        private static Type ResourceClass(string kind)
        {
            return app.GetTypes().First(t => t.Name == kind && t.DeclaringType != null && t.DeclaringType.Name == "Resource");
        }

        internal static int ResourceId(string kind, string name)
        {
            FieldInfo field = ResourceClass(kind).GetField(name);
            if (field == null)
                throw new ArgumentException("no Resource." + kind + "." + name);
            return (int)field.GetRawConstantValue();
        }

        /// <summary>
        /// The file of the resource of that kind with that value: Resources/KIND/NAME.*, NAME being
        /// the app's Resource.KIND field. A missing file throws, as a missing resource does on a phone.
        /// </summary>
        internal static string ResourceFile(string kind, int value)
        {
            FieldInfo field = ResourceClass(kind).GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == value);
            string folder = Path.Combine(Path.GetDirectoryName(app.Location), "Resources", kind.ToLowerInvariant());
            string file = field != null && Directory.Exists(folder) ? Directory.GetFiles(folder, field.Name + ".*").FirstOrDefault() : null;
            if (file == null)
                throw new FileNotFoundException("missing resource " + kind.ToLowerInvariant() + " " + (field != null ? field.Name : value.ToString()));
            return file;
        }

        /// <summary>
        /// The top screen as text: title, tabs with the current one marked, then each view that has
        /// an id or text.
        /// </summary>
        public static string Screen()
        {
            lock (UiLock)
            {
                if (Top == null)
                    return "app closed";
                string screen = Top.Title;
                TabActivity tabs = Top as TabActivity;
                if (tabs != null)
                    screen += "\ntabs:" + string.Concat(tabs.TabHost.Tabs.Select((t, i) => i == tabs.TabHost.CurrentTab ? " [" + t.Tag + "]" : " " + t.Tag));
                foreach (View view in Shown().Content.Tree())
                {
                    string description = view.Describe();
                    if (view.IdName != null || description != "")
                        screen += "\n  " + (view.IdName != null ? view.IdName + " " : "") + view.GetType().Name + description;
                }
                return screen;
            }
        }

        private static Activity Shown()
        {
            TabActivity tabs = Top as TabActivity;
            return tabs != null && tabs.CurrentTabActivity != null ? tabs.CurrentTabActivity : Top;
        }

        private static T ViewNamed<T>(string name) where T : View
        {
            T view = Shown().Content.Find(v => v.IdName == name) as T;
            if (view == null)
                throw new ArgumentException("no " + typeof(T).Name + " " + name + " on this screen");
            return view;
        }

        /// <summary>
        /// One typed tap: screen, tab ID, type ID TEXT, tap ID, item ID N, menu, menu N, back.
        /// </summary>
        public static void Command(string line)
        {
            string[] words = line.Trim().Split(' ', 3);
            lock (UiLock)
            {
                if (Top == null)
                {
                    Print("app closed");
                    return;
                }
                switch (words[0])
                {
                    case "screen":
                        Print(Screen());
                        break;
                    case "tab":
                        TabHost host = ((TabActivity)Top).TabHost;
                        host.CurrentTab = host.Tabs.FindIndex(t => t.Tag == words[1]);
                        break;
                    case "type":
                        ViewNamed<EditText>(words[1]).Text = words.Length > 2 ? words[2] : "";
                        break;
                    case "tap":
                        ViewNamed<View>(words[1]).PerformClick();
                        break;
                    case "item":
                        ViewNamed<ListView>(words[1]).PerformItemClick(int.Parse(words[2]));
                        break;
                    case "menu":
                        Activity activity = Top;
                        // A fresh menu is built by OnCreateOptionsMenu each time the menu opens,
                        // where Android builds it once and keeps it.
                        Menu menu = new Menu();
                        activity.OnCreateOptionsMenu(menu);
                        IEnumerable<Android.Views.MenuItem> items = menu.Items.Where(i => i.Visible);
                        if (words.Length == 1)
                        {
                            foreach (Android.Views.MenuItem item in items)
                                Print("  " + item.ItemId + " " + item.Title);
                            break;
                        }
                        activity.OnOptionsItemSelected(items.First(i => i.ItemId == int.Parse(words[1])));
                        activity.OnOptionsMenuClosed(menu);
                        break;
                    case "back":
                        Top.Finish();
                        break;
                    default:
                        Print("commands: screen, tab ID, type ID TEXT, tap ID, item ID N, menu, menu N, back, quit");
                        break;
                }
            }
        }

        /// <summary>
        /// Reads typed taps until quit, the end of input or the app's closing. What the app throws is
        /// printed, and the console goes on.
        /// </summary>
        public static void Run(TextReader input)
        {
            string line;
            while (Top != null && (line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Command(line);
                }
                catch (Exception e)
                {
                    Print("error: " + e.Message);
                }
            }
        }
    }
}
