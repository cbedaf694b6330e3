// Stand-in for the phone itself, which tests and the launcher drive: the activities' back stack,
// the dialogs on screen, notifications and channels, the intents sent to other apps, the screen's
// size, and the app's resources read from the build output through its Resource class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Device
    {
        /// <summary>The splash starts the menu from a background task: one lock guards the device.</summary>
        public static readonly object Lock = new object();
        public static int Width = 1080, Height = 1920, Dpi = 420;
        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        public static readonly SortedDictionary<int, Notification> Notifications = new SortedDictionary<int, Notification>();
        public static readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();
        public static readonly List<Intent> Sent = new List<Intent>();

        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        internal static readonly Dictionary<string, string[]> Values = new Dictionary<string, string[]>();
        internal static string Folder => AppContext.BaseDirectory;
        static string package;
        internal static string Package => package ??= (string)XDocument.Load(Path.Combine(Folder, "Properties", "AndroidManifest.xml")).Root.Attribute("package");

        public static Activity Top { get { lock (Lock) return Stack.LastOrDefault(); } }
        public static Dialog Dialog { get { lock (Lock) return Dialogs.LastOrDefault(); } }

        /// <summary>Starts the app's activity marked MainLauncher.</summary>
        public static void Launch(Assembly app)
        {
            Start(app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        }

        /// <summary>A fresh device that starts the given activity.</summary>
        public static void Start(Type activity)
        {
            lock (Lock)
            {
                Stack.Clear(); Dialogs.Clear(); Notifications.Clear(); Channels.Clear(); Sent.Clear();
                names.Clear(); ids.Clear(); Values.Clear();
                foreach (Type kind in activity.Assembly.GetTypes().First(t => t.Name == "Resource").GetNestedTypes())
                    foreach (FieldInfo field in kind.GetFields())
                    {
                        int value = (int)field.GetValue(null);
                        names[value] = kind.Name.ToLowerInvariant() + "/" + field.Name;
                        ids[(kind.Name + "/" + field.Name).ToLowerInvariant()] = value;
                    }
                foreach (string file in Directory.GetFiles(Path.Combine(Folder, "Resources", "values"), "*.xml"))
                    foreach (XElement e in XDocument.Load(file).Root.Elements())
                        Values[(string)e.Attribute("name")] = e.Name == "string-array" ? e.Elements().Select(i => i.Value).ToArray() : new[] { e.Value };
                StartActivity(new Intent(Application.Context, activity));
            }
        }

        internal static void StartActivity(Intent intent)
        {
            lock (Lock)
            {
                if (intent.Component == null)
                {
                    // An intent with no component class is only recorded in Sent; Android would
                    // resolve it to another app's activity or throw ActivityNotFoundException.
                    Sent.Add(intent);
                    return;
                }
                Activity top = Stack.LastOrDefault();
                if (top != null)
                {
                    top.Pause();
                    if (top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Stack.Remove(top);
                }
                // The new activity is created and resumed before StartActivity returns, while
                // Android's startActivity returns at once and starts the activity later on the
                // main thread.
                Activity activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                Stack.Add(activity);
                activity.Create();
            }
        }

        internal static void Finish(Activity activity)
        {
            lock (Lock)
            {
                bool top = Stack.LastOrDefault() == activity;
                Stack.Remove(activity);
                if (top) Stack.LastOrDefault()?.Resume();
            }
        }

        /// <summary>Taps the view with that id: in the showing dialog first, else on the screen.</summary>
        public static void Tap(string id)
        {
            lock (Lock)
            {
                int viewId = Id("id/" + id);
                View view = Dialog?.View?.FindViewById<View>(viewId) ?? Top.FindViewById<View>(viewId);
                if (view == null) throw new ArgumentException("no view " + id + " on screen");
                view.PerformClick();
            }
        }

        /// <summary>Presses the showing dialog's positive button.</summary>
        public static void Ok()
        {
            lock (Lock)
            {
                Dialog dialog = Dialog ?? throw new InvalidOperationException("no dialog");
                dialog.Positive?.Invoke(dialog, new DialogClickEventArgs());
                dialog.Dismiss();
            }
        }

        /// <summary>The Back key: closes a cancelable dialog, else finishes the top activity.</summary>
        public static void Back()
        {
            lock (Lock)
            {
                if (Dialog != null)
                {
                    if (Dialog.Cancelable) Dialog.Dismiss();
                }
                else Top?.Finish();
            }
        }

        /// <summary>Turns the screen off and on: the top activity pauses, then resumes.</summary>
        public static void ScreenOffAndOn()
        {
            lock (Lock)
            {
                // Only Pause and Resume run; Android also stops and restarts the activity when the
                // screen goes off and on.
                Top?.Pause();
                Top?.Resume();
            }
        }

        internal static int Id(string reference)
        {
            return ids[reference.TrimStart('@', '+').ToLowerInvariant()];
        }

        internal static string Name(int id)
        {
            return names[id].Split('/')[1];
        }

        /// <summary>The file of a resource, e.g. Resources/drawable/Obrazek0 for Resource.Drawable.Obrazek0.</summary>
        internal static string File(int id)
        {
            return Path.Combine(Folder, "Resources", names[id]);
        }

        internal static View Inflate(int layout)
        {
            return Build(XDocument.Load(File(layout) + ".xml").Root);
        }

        static View Build(XElement e)
        {
            // Any element other than these three becomes a plain container View, whatever its tag,
            // and attributes other than id, background, text and src are ignored, so visibility,
            // sizes and styles set in the XML are lost, unlike Android's inflater.
            View view = e.Name.LocalName == "Button" ? new Button() : e.Name.LocalName == "TextView" ? new TextView() : e.Name.LocalName == "ImageView" ? new ImageView() : new View();
            if (e.Attribute(A + "id") != null) view.Id = Id((string)e.Attribute(A + "id"));
            if (e.Attribute(A + "background") != null) view.Background = new Android.Graphics.Drawables.Drawable();
            string text = (string)e.Attribute(A + "text");
            if (view is TextView textView && text != null) textView.Text = text.StartsWith("@string/") ? Values[text.Substring(8)][0] : text;
            if (view is ImageView image && e.Attribute(A + "src") != null)
                image.SetImageBitmap(Android.Graphics.BitmapFactory.DecodeResource(null, Id((string)e.Attribute(A + "src"))));
            view.Children.AddRange(e.Elements().Select(Build));
            return view;
        }

        /// <summary>What the screen shows: the top activity and its views, the dialog, notifications and sent intents.</summary>
        public static string Screen()
        {
            lock (Lock)
            {
                StringBuilder screen = new StringBuilder((Top?.GetType().Name ?? "(no activity)") + "\n");
                Print(Top?.Content, screen);
                if (Dialog != null)
                {
                    screen.Append("dialog:\n");
                    Print(Dialog.View, screen);
                    if (Dialog.Message != null) screen.Append($"  message \"{Dialog.Message}\"\n");
                    if (Dialog.PositiveText != null) screen.Append($"  button \"{Dialog.PositiveText}\"\n");
                }
                foreach (var n in Notifications)
                    screen.Append($"notification {n.Key} on {n.Value.ChannelId}: \"{n.Value.Title}\" \"{n.Value.Text}\" opens {n.Value.ContentIntent?.Intent.Data}\n");
                foreach (Intent intent in Sent)
                    screen.Append($"sent to another app: {intent.Action} {intent.Data}\n");
                return screen.ToString();
            }
        }

        static void Print(View view, StringBuilder screen)
        {
            if (view == null) return;
            if (view.GetType() != typeof(View))
            {
                screen.Append("  " + view.GetType().Name + (view.Id != 0 ? " " + Name(view.Id) : ""));
                if (view is TextView textView)
                    screen.Append($" \"{textView.Text?.Trim().Replace("\n", " ")}\"" + (textView.TextSize != null ? $" {textView.TextSize}sp" : ""));
                if (view.Visibility != ViewStates.Visible) screen.Append(" hidden");
                if (view is ImageView image && image.Bitmap != null) screen.Append(" " + image.Bitmap.Name);
                screen.Append("\n");
            }
            view.Children.ForEach(child => Print(child, screen));
        }
    }
}
