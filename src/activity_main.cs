/*
 * Serves as the menu opened after the splash screen. Its buttons open the station walk, the
 * three-part section screen, a prayers reading, the other-apps list and the help screen. OnCreate
 * first registers the notification channel and then runs the launch counter, which on every
 * fifteenth creation posts a notification linking to this app's store page. An information image
 * opens a custom dialog, and IsTablet chooses the text size of the first three buttons.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Widget;
using Xamarin.Essentials;
using Android.Views;
using Android.Util;
using Android.Graphics;
using System;

namespace Droga_Krzyzowa
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", MainLauncher = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ResizeableActivity = false)]
    public class activity_main : AppCompatActivity
    {
        Button button1, button2, button3, button4, button5;
        ImageView imageView1;

        /// <summary>
        /// Shared by CreateNotificationChannel and ShowNotification; both must use the same id, or
        /// the notification is posted to a channel that was never created.
        /// </summary>
        string CHANNEL_ID = "DrogaKrzyzowa_NC";
        string filename;

        string language = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToString();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            SetContentView(Resource.Layout.layout_main);
            // The channel is created before RateingMode because that call may post a notification,
            // and on Android 8 and later the channel must already exist for it to appear.
            CreateNotificationChannel();
            RateingMode();

            imageView1 = FindViewById<ImageView>(Resource.Id.imageView3);
            button1 = FindViewById<Button>(Resource.Id.ButtonDrogaKrzyzowa);
            button2 = FindViewById<Button>(Resource.Id.ButtonGorzkieZale);
            button3 = FindViewById<Button>(Resource.Id.ButtonModlitwy);
            button4 = FindViewById<Button>(Resource.Id.ButtonApps);
            button5 = FindViewById<Button>(Resource.Id.ButtonPomoc);


            button1.Click += button1_Click;
            button2.Click += button2_Click;
            button3.Click += button3_Click;
            button4.Click += button4_Click;
            button5.Click += button5_Click;

            //Click information image and create dialog
            imageView1.Click += delegate
            {
                LayoutInflater inflater = LayoutInflater.From(this);
                View dialoglayout = inflater.Inflate(Resource.Layout.dialog_information, null);
                //Create dialog
                AndroidX.AppCompat.App.AlertDialog.Builder alertDialogBulider = new AndroidX.AppCompat.App.AlertDialog.Builder(this,Resource.Style.AppCompatAlertDialogStyle);              
                alertDialogBulider.SetView(dialoglayout);
                    // The dialog cannot be closed with back or an outside tap, so the OK button
                    // and the textView8 click below are the ways to close it.
                    alertDialogBulider.SetCancelable(false)
                    .SetPositiveButton(GetString(Resource.String.ok), (senderAlert, args) =>
                    { alertDialogBulider.Dispose(); });
               AndroidX.AppCompat.App.AlertDialog alertDialogAndroid = alertDialogBulider.Create();
                    //Show dialog
                    alertDialogAndroid.Show();

                // Looked up on the inflated view after Show; that view is the dialog's content, so
                // this handler dismisses the same dialog instance.
                TextView textView8 = dialoglayout.FindViewById<TextView>(Resource.Id.textView8);
                textView8.Click += delegate
                {
                    alertDialogAndroid.Dismiss();
                };
            };

            bool isTablet = IsTablet();

            // Only the first three buttons are resized; the apps and help buttons keep the size
            // the layout gives them.
            if(isTablet == true)
            {
                button1.SetTextSize(ComplexUnitType.Sp, 26);
                button2.SetTextSize(ComplexUnitType.Sp, 26);
                button3.SetTextSize(ComplexUnitType.Sp, 26);
            }
            else
            {
                button1.SetTextSize(ComplexUnitType.Sp, 16);
                button2.SetTextSize(ComplexUnitType.Sp, 16);
                button3.SetTextSize(ComplexUnitType.Sp, 16);
            }

        }

        public void button1_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(activity_drogaKrzyzowa));
        }

        public void button2_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(activity_gorzkieZale));
        }

        public void button3_Click(object sender, EventArgs e)
        {
            // Like the section screen's names, these carry no extension; any language except "pl"
            // gets Modlitwy_en.
            if (language == "pl") { filename = "Modlitwy_pl"; }
            else { filename = "Modlitwy_en"; }

            Intent dzialka = new Intent(this, typeof(activity_textView));
            dzialka.PutExtra("Filename", filename);
            StartActivity(dzialka);
        }

        public void button4_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(Activity_apps));
        }

        public void button5_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(Activity_Pomoc));
        }
        public bool IsTablet()
        {
            bool state;
            Display display = WindowManager.DefaultDisplay;
            DisplayMetrics realMetrics = new DisplayMetrics();
            display.GetMetrics(realMetrics);
            double x = (double)realMetrics.WidthPixels / (int)realMetrics.DensityDpi;
            double y = (double)realMetrics.HeightPixels / (int)realMetrics.DensityDpi;
            double screenInches = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
            if (screenInches >= 7)
            {
                state = true;
            }
            else
            {
                state = false;
            }
            return state;
        }

        //Methods for rating mode
        public void RateingMode()
        {
            const string rat = "rateCount";
            Preferences preferences = new Preferences();
            int saveRateCount = preferences.LoadPreferencesInt(rat); //Get current value
            // Counts creations of this screen, not of the process, since each OnCreate adds one.
            // Example: a stored 14 becomes 15, the notification is shown and 0 is saved; the next
            // creation stores 1.
            saveRateCount++;
            if (saveRateCount == 15) //15 times launch the app send message
            {
                ShowNotification();
                saveRateCount = 0;
            }
            preferences.SavePreferencesInt(rat, saveRateCount); //Save value


        }
        /// <summary>
        /// Returns early below API 26, where NotificationChannel does not exist. Creating a channel
        /// with an already registered id on later runs does not add a second one.
        /// </summary>
        public void CreateNotificationChannel()
        {

            //At least Android 8 required
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }
            string name = Resources.GetString(Resource.String.channel_name);
            string description = GetString(Resource.String.channel_description);
            var channel = new NotificationChannel(CHANNEL_ID, name, NotificationImportance.Default)
            {
                Description = description
            };
            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }

        public void ShowNotification()
        {
            // Builds the store link from this app's own package name, so the code does not depend
            // on a hard-coded id.
            Intent notificationIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + Application.Context.PackageName));

            // OneShot lets the pending intent fire only once; request code 0 ties it to this
            // single prompt.
            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, notificationIntent, PendingIntentFlags.OneShot);

            AndroidX.Core.App.NotificationCompat.Builder builder = new AndroidX.Core.App.NotificationCompat.Builder(this, CHANNEL_ID)
                .SetContentIntent(pendingIntent)
                .SetContentTitle(GetString(Resource.String.rate_title))
                .SetContentText(GetString(Resource.String.rate_msg))
                .SetSmallIcon(Resource.Mipmap.ic_launcher_foreground)
                .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Mipmap.ic_launcher));

            var notification = builder.Build();
            NotificationManager notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

            // The notification id is fixed at 0, so a new rate prompt replaces one still on screen
            // instead of stacking.
            notificationManager.Notify(0, notification);
        }
    }

}
