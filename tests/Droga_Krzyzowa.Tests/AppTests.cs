/*
 * Runs the app end to end on Device: each test restarts the device with Start or Launch, acts
 * through Tap, Ok and Back, and checks the top activity's views, the showing dialog, posted
 * notifications and intents sent to other apps. Device keeps all of this in static fields, so the
 * tests rely on xUnit running the methods of one class one after another.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android;
using Android.Views;
using Android.Widget;
using Xunit;

namespace Droga_Krzyzowa.Tests
{
    /// <summary>
    /// Drives the app on the stand-in device as a user would; each test has its own data folder.
    /// </summary>
    public class AppTests
    {
        public AppTests()
        {
            // Xamarin.Essentials.Preferences writes under LocalApplicationData, which .NET on
            // Linux and other Unix systems takes from XDG_DATA_HOME, so the launch counter starts
            // from nothing in each test.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            // Set so that the English asset files are the expected ones unless a test switches to
            // pl-PL.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            (Device.Width, Device.Height, Device.Dpi) = (1080, 1920, 420);
        }

        /// <summary>
        /// Looks only in the top activity's views, not in a dialog, and gives null for an absent
        /// id.
        /// </summary>
        static T Find<T>(int id) where T : View => Device.Top.FindViewById<T>(id);

        static string Asset(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", name));

        /// <summary>Opens a screen from the menu, and a text in it when given.</summary>
        static void Open(string menuButton, string button = null)
        {
            // Start clears activities, dialogs, notifications and sent intents, so each Open
            // begins at a fresh menu even when a test calls it twice.
            Device.Start(typeof(activity_main));
            Device.Tap(menuButton);
            if (button != null) Device.Tap(button);
        }

        [Fact]
        public void Start_ShowsSplashThenMenuWithNoWayBack()
        {
            Device.Launch(typeof(activity_main).Assembly);
            Assert.IsType<activity_startScreen>(Device.Top);
            // The menu is started from the splash's background task, so the test polls up to 100
            // times at 100 ms, ten seconds in all.
            for (int i = 0; i < 100 && !(Device.Top is activity_main); i++) Thread.Sleep(100);
            Assert.IsType<activity_main>(Device.Top);
            Device.Back();
            Assert.Null(Device.Top);
        }

        [Fact]
        public void MenuButtons_OpenTheirScreensAndBackReturns()
        {
            Device.Start(typeof(activity_main));
            // The prayers button opens the general text screen, activity_textView.
            var screens = new (string, Type)[] { ("ButtonDrogaKrzyzowa", typeof(activity_drogaKrzyzowa)), ("ButtonGorzkieZale", typeof(activity_gorzkieZale)),
                ("ButtonModlitwy", typeof(activity_textView)), ("ButtonApps", typeof(Activity_apps)), ("ButtonPomoc", typeof(Activity_Pomoc)) };
            foreach (var (button, screen) in screens)
            {
                Device.Tap(button);
                Assert.IsType(screen, Device.Top);
                Device.Back();
                Assert.IsType<activity_main>(Device.Top);
            }
        }

        [Theory]
        [InlineData(1080, 1920, 420, 16, 14)]
        [InlineData(1600, 2560, 320, 26, 22)]
        public void TextSizes_FollowTheScreenDiagonal(int width, int height, int dpi, float button, float text)
        {
            (Device.Width, Device.Height, Device.Dpi) = (width, height, dpi);
            Device.Start(typeof(activity_main));
            // The two rows give diagonals of sqrt(1080² + 1920²) / 420 ≈ 5.2 in and sqrt(1600² +
            // 2560²) / 320 ≈ 9.4 in; each row expects its own button and text sizes in sp.
            Assert.Equal(button, Find<Button>(Resource.Id.ButtonModlitwy).TextSize);
            // TextSize stays null until SetTextSize is called, so the help button keeps the size
            // from its layout.
            Assert.Null(Find<Button>(Resource.Id.ButtonPomoc).TextSize);
            Device.Tap("ButtonDrogaKrzyzowa");
            Assert.Equal(button, Find<Button>(Resource.Id.buttonCenter).TextSize);
            Assert.Equal(text, Find<TextView>(Resource.Id.textView1).TextSize);
            Device.Back();
            Device.Tap("ButtonGorzkieZale");
            Assert.Equal(button, Find<Button>(Resource.Id.ButtonCzesc3).TextSize);
            Assert.Equal(text, Find<TextView>(Resource.Id.textView3).TextSize);
        }

        [Fact]
        public void InfoDialog_ClosesByOkOrTextButNotBack()
        {
            Device.Start(typeof(activity_main));
            Device.Tap("imageView3");
            Android.App.Dialog first = Device.Dialog;
            Assert.NotNull(first.View.FindViewById<TextView>(Resource.Id.textView8));
            // Back leaves the dialog in place, because this dialog is not cancelable.
            Device.Back();
            Assert.Same(first, Device.Dialog);
            Device.Ok();
            Assert.Null(Device.Dialog);
            Device.Tap("imageView3");
            Assert.NotSame(first, Device.Dialog);
            // Tap searches the showing dialog first, so this hits the text inside the dialog, and
            // tapping that text closes the dialog.
            Device.Tap("textView8");
            Assert.Null(Device.Dialog);
            Assert.IsType<activity_main>(Device.Top);
        }

        [Fact]
        public void RatingReminder_PostsOnTheFifteenthLaunchAndStartsAgain()
        {
            for (int launch = 1; launch <= 14; launch++)
            {
                // Each Start counts as a launch in the rateCount preference, which survives Start
                // because Preferences keeps it in a file.
                Device.Start(typeof(activity_main));
                Assert.Empty(Device.Notifications);
            }
            Assert.Equal(14, new Preferences().LoadPreferencesInt("rateCount"));
            Device.Start(typeof(activity_main));
            // Start clears the channels too, so the app must create DrogaKrzyzowa_NC on this
            // launch; Notify drops a notification whose channel does not exist.
            Android.App.Notification reminder = Device.Notifications[0];
            Assert.Equal("DrogaKrzyzowa_NC", reminder.ChannelId);
            Assert.Equal(Device.Top.GetString(Resource.String.rate_title), reminder.Title);
            Assert.Equal(Device.Top.GetString(Resource.String.rate_msg), reminder.Text);
            Assert.Equal("market://details?id=com.companyname.droga_krzyzowa", reminder.ContentIntent.Intent.Data.ToString());
            // After the post, the count starts again from 0.
            Assert.Equal(0, new Preferences().LoadPreferencesInt("rateCount"));
        }

        [Fact]
        public void WayOfTheCross_WalksToTheLastStationAndBack()
        {
            Open("ButtonDrogaKrzyzowa");
            // Drawable names do not follow station order: index 4 expects Obrazek5 and index 8
            // expects Obrazek4, so the list is written out.
            string[] pictures = "0 1 2 3 5 6 7 8 4 9 A B C D".Split(' ').Select(c => "Obrazek" + c).ToArray();
            var left = Find<ImageView>(Resource.Id.buttonLeft);
            var right = Find<ImageView>(Resource.Id.buttonRight);
            for (int station = 0; station < 14; station++)
            {
                if (station > 0) Device.Tap("buttonRight");
                Assert.Equal(pictures[station], Find<ImageView>(Resource.Id.imageView_Stacja).Bitmap.Name);
            }
            Assert.Equal("Stacja XIV", Find<Button>(Resource.Id.buttonCenter).Text);
            Assert.Equal("Pan Jezus złożony do grobu", Find<TextView>(Resource.Id.textView1).Text);
            Assert.Equal((ViewStates.Visible, ViewStates.Invisible), (left.Visibility, right.Visibility));
            // Tapping the hidden arrow does nothing, since PerformClick ignores a view that is not
            // visible, so the station stays XIV.
            Device.Tap("buttonRight");
            Assert.Equal("Stacja XIV", Find<Button>(Resource.Id.buttonCenter).Text);
            for (int station = 13; station > 0; station--) Device.Tap("buttonLeft");
            Assert.Equal("Stacja I", Find<Button>(Resource.Id.buttonCenter).Text);
            Assert.Equal("Pan Jezus na śmierć skazany", Find<TextView>(Resource.Id.textView1).Text);
            Assert.Equal("Obrazek0", Find<ImageView>(Resource.Id.imageView_Stacja).Bitmap.Name);
            Assert.Equal((ViewStates.Invisible, ViewStates.Visible), (left.Visibility, right.Visibility));
        }

        [Fact]
        public void WayOfTheCross_PictureThatCannotBeReadShowsItsMessage()
        {
            string picture = Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", "Obrazek1.png");
            Open("ButtonDrogaKrzyzowa");
            // With the PNG gone, DecodeResource throws when the app loads the next station's
            // picture.
            File.Move(picture, picture + ".away");
            try
            {
                Device.Tap("buttonRight");
            }
            finally
            {
                // Restored in finally because all tests share the build output and Tap could
                // throw.
                File.Move(picture + ".away", picture);
            }
            // The app reports the failure in a dialog that names the file, and it still moves to
            // station II.
            Assert.Contains("Obrazek1.png", Device.Dialog.Message);
            Assert.Equal("Stacja II", Find<Button>(Resource.Id.buttonCenter).Text);
        }

        [Fact]
        public void StationMeditation_OpensTheTextOfTheDeviceLanguage()
        {
            // Opening with buttonRight leaves the Way of the Cross at station II, whose center
            // button opens the meditation.
            Open("ButtonDrogaKrzyzowa", "buttonRight");
            Device.Tap("buttonCenter");
            Assert.Equal(Asset("Tajemnica_II_en.txt"), Find<TextView>(Resource.Id.textView1).Text);
            Device.Back();
            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
            Device.Tap("buttonCenter");
            Assert.Equal(Asset("Tajemnica_II_pl.txt"), Find<TextView>(Resource.Id.textView1).Text);
        }

        [Fact]
        public void GorzkieZale_EachPartOpensItsText()
        {
            Open("ButtonGorzkieZale");
            foreach (int text in new[] { Resource.Id.textView1, Resource.Id.textView2, Resource.Id.textView3 })
                Assert.Equal(50, Find<TextView>(text).Background.Alpha);
            foreach (int part in new[] { 1, 2, 3 })
            {
                Device.Tap("ButtonCzesc" + part);
                Assert.Equal(Asset($"Czesc_{part}_en"), Find<TextView>(Resource.Id.textView1).Text);
                Device.Back();
            }
            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
            // Open restarts from the menu, so the pl-PL culture applies to a freshly opened part.
            Open("ButtonGorzkieZale", "ButtonCzesc2");
            Assert.Equal(Asset("Czesc_2_pl"), Find<TextView>(Resource.Id.textView1).Text);
        }

        [Fact]
        public void Prayers_OpenInTheDeviceLanguage()
        {
            Open("ButtonModlitwy");
            Assert.Equal(Asset("Modlitwy_en"), Find<TextView>(Resource.Id.textView1).Text);
            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
            Open("ButtonModlitwy");
            Assert.Equal(Asset("Modlitwy_pl"), Find<TextView>(Resource.Id.textView1).Text);
        }

        [Fact]
        public void OtherApps_EachPictureOpensItsOwnListing()
        {
            Open("ButtonApps");
            // Each picture sends an intent with no component, which Device keeps in Sent in order,
            // so the package ids are compared in tap order.
            foreach (int app in new[] { 1, 2, 3, 4 }) Device.Tap("imageView_app" + app);
            Assert.Equal(new[] { "zenvovia.m_j_r_aniec", "pakiet.rachuneksumienia", "zenvovia.niewolnik_maryi", "kalkulator.cnc" },
                Device.Sent.Select(intent => intent.Data.ToString().Replace("market://details?id=", "")));
            Assert.All(Device.Sent, intent => Assert.Equal("android.intent.action.VIEW", intent.Action));
        }

        [Fact]
        public void Help_ShowsTheHelpText()
        {
            Open("ButtonPomoc");
            // Screen prints each text on one line, with newlines turned into spaces, so the phrase
            // is found even where the help text breaks it.
            Assert.Contains("Droga Krzyżowa: czternaście stacji", Device.Screen());
        }
    }
}
