// Stand-in for AndroidX AppCompat and Core and for Xamarin.Essentials: only the members that the
// app calls, run on Android.Device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity { }

    public class AlertDialog : Dialog
    {
        public class Builder : IDisposable
        {
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) { }
            /// <summary>
            /// Both constructors ignore their arguments, so a theme id changes nothing here.
            /// </summary>
            public Builder(Context context, int themeResId) { }
            public Builder SetView(View view) { dialog.View = view; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }

            /// <summary>Pressing it runs the handler, then closes the dialog.</summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.PositiveText = text;
                dialog.Positive = handler;
                return this;
            }

            /// <summary>
            /// Returns the same dialog on every call, where Android's Builder makes a new one each
            /// time.
            /// </summary>
            public AlertDialog Create() => dialog;
            public void Dispose() { }
        }
    }
}

namespace AndroidX.Core.App
{
    public class NotificationCompat
    {
        public class Builder
        {
            readonly Notification notification = new Notification();
            public Builder(Context context, string channelId) { notification.ChannelId = channelId; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetLargeIcon(Bitmap icon) => this;
            public Notification Build() => notification;
        }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Does nothing here, while Xamarin.Essentials sets up its platform state from the
        /// activity.
        /// </summary>
        public static void Init(Activity activity, Android.OS.Bundle bundle) { }
    }

    /// <summary>Kept as key=value lines in LocalApplicationData/PACKAGE/preferences.</summary>
    public static class Preferences
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Device.Package, "preferences");

        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
        }

        public static int Get(string key, int defaultValue)
        {
            lock (Device.Lock) return Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static void Set(string key, int value)
        {
            lock (Device.Lock)
            {
                Dictionary<string, string> values = Read();
                values[key] = value.ToString();
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "=" + pair.Value));
            }
        }
    }
}
