/*
 * Opens the app as a splash screen that waits two seconds in a task started on resume, then opens
 * activity_main and closes itself. NoHistory keeps it out of the back stack. The startupWork check
 * in OnResume makes the delay run only once, even if the activity is resumed again.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.App;
using Xamarin.Essentials;

namespace Droga_Krzyzowa
{
    [Activity(Label = "@string/app_name", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MyTheme.Splash", MainLauncher = true, NoHistory = true, ResizeableActivity = false)]
    public class activity_startScreen : AppCompatActivity
    {
        static readonly string TAG = "X:" + typeof(activity_startScreen).Name;
        Task startupWork;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Log.Debug(TAG, "SplashActivity.OnCreate");
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (startupWork != null) return;
            startupWork = new Task(() =>
            {
                SimulateStartup();
            });
            startupWork.Start();
        }

        async void SimulateStartup()
        {
            Log.Debug(TAG, "Performing some startup work that takes a bit of time.");
            await Task.Delay(2000); // Simulate a bit of startup work.
            Log.Debug(TAG, "Startup work is finished - starting MainActivity.");
            // Finish after starting the menu removes the splash, so pressing back from the menu
            // does not return here.
            StartActivity(new Intent(Application.Context, typeof(activity_main)));
            Finish();
        }
    }
}
