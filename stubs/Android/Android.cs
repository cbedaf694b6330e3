// Stand-in for Mono.Android: only the members that the app calls, run on Android.Device.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label, Theme;
        public bool MainLauncher, NoHistory, ResizeableActivity;
        public Android.Content.PM.ScreenOrientation ScreenOrientation;
    }

    public class Activity : Context
    {
        internal View Content;
        public Intent Intent { get; set; }
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        internal void Create() { OnCreate(null); OnResume(); }
        internal void Resume() => OnResume();
        internal void Pause() => OnPause();
        public void SetContentView(int layoutResID) => Content = Device.Inflate(layoutResID);
        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);
        public void Finish() => Device.Finish(this);
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Dialog
    {
        public View View;
        public string Message, PositiveText;
        public bool Cancelable = true;
        public EventHandler<DialogClickEventArgs> Positive;

        public void Show()
        {
            lock (Device.Lock) Device.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            lock (Device.Lock) Device.Dialogs.Remove(this);
        }
    }

    public enum NotificationImportance { Default = 3 }

    public class NotificationChannel
    {
        public string Id, Name, Description;
        /// <summary>
        /// Importance is dropped and Description is left unset, while Android's channel keeps its
        /// importance.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; }
    }

    public class Notification
    {
        public string ChannelId, Title, Text;
        public PendingIntent ContentIntent;
    }

    public class NotificationManager
    {
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (Device.Lock) Device.Channels.TryAdd(channel.Id, channel);
        }

        /// <summary>From Android 8 a notification on a channel that does not exist is not shown.</summary>
        public void Notify(int id, Notification notification)
        {
            lock (Device.Lock)
                if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.O || Device.Channels.ContainsKey(notification.ChannelId))
                    Device.Notifications[id] = notification;
        }
    }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000 }

    public class PendingIntent
    {
        public Intent Intent;
        /// <summary>
        /// Context, request code and flags are ignored; the intent is only held, for Device.Screen
        /// and the tests to read.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { Intent = intent };
    }

    public class DownloadManager { }
}

namespace Android.Content
{
    public class Context
    {
        public const string NotificationService = "notification";
        public string PackageName => Device.Package;
        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
        public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();
        public string GetString(int resId) => Resources.GetString(resId);
        public void StartActivity(Intent intent) => Device.StartActivity(intent);
        public void StartActivity(Type type) => Device.StartActivity(new Intent(this, type));
        /// <summary>
        /// Gives a new manager on each call and null for every other name, while Android returns a
        /// system service for each known name.
        /// </summary>
        public object GetSystemService(string name) => name == NotificationService ? new Android.App.NotificationManager() : null;
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public Type Component;
        public string Action;
        public Android.Net.Uri Data;
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public string GetStringExtra(string name) => extras.GetValueOrDefault(name);
    }

    public class DialogClickEventArgs : EventArgs { }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public string GetString(int id) => Device.Values[Device.Name(id)][0];
        public string[] GetStringArray(int id) => Device.Values[Device.Name(id)];
    }

    public class AssetManager
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Device.Folder, "Assets", fileName));
    }
}

namespace Android.Graphics
{
    public class Bitmap
    {
        public string Name;
    }

    public static class BitmapFactory
    {
        /// <summary>Reads the drawable or mipmap PNG; a missing file throws.</summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            File.ReadAllBytes(Device.File(id) + ".png");
            // The bytes are read but not decoded, so any file gives a bitmap that holds only the
            // resource name; Android returns null for data it cannot decode.
            return new Bitmap { Name = Device.Name(id) };
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public int Alpha { get; set; } = 255;
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uri;
        Uri(string uriString) { uri = uriString; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => uri;
    }
}

namespace Android.OS
{
    public class Bundle { }

    public enum BuildVersionCodes { O = 26, Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at API 29, where Android reports the running device's level, so Notify always
            /// checks the channel.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }
}

namespace Android.Runtime
{
    /// <summary>Keeps a member from the linker on Android; nothing to do here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute { }
}

namespace Android.Util
{
    public enum ComplexUnitType { Sp = 2 }

    public class DisplayMetrics
    {
        public int WidthPixels, HeightPixels, DensityDpi;
    }

    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            Console.Error.WriteLine($"D/{tag}: {msg}");
            return 0;
        }
    }
}
