/*
 * Shows three section buttons over three text panels and opens the chosen section's reading in
 * activity_textView. The device language is read once, when the activity instance is constructed,
 * and kept in a field. Each click handler combines it with its section number into a file name
 * passed under the "Filename" extra. In OnCreate, IsTablet decides which of two text sizes every
 * panel and button gets.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Widget;
using Android.Views;
using Xamarin.Essentials;
using System;
using Android.Util;

namespace Droga_Krzyzowa
{
    [Activity(Label = "activity_gorzkieZale", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ResizeableActivity = false)]
    public class activity_gorzkieZale : AppCompatActivity
    {
        Button button1, button2, button3;
        TextView textView1, textView2, textView3;
        string filename;

        /// <summary>
        /// Evaluated at construction, so a language change is seen only by a new instance of this
        /// screen; any value other than "pl" selects the English name.
        /// </summary>
        string language = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToString();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Xamarin.Essentials needs this initialisation with the current activity before its
            // APIs are used.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            SetContentView(Resource.Layout.layout_gorzkieZale);

            textView1 = FindViewById<TextView>(Resource.Id.textView1);
            textView2 = FindViewById<TextView>(Resource.Id.textView2);
            textView3 = FindViewById<TextView>(Resource.Id.textView3);

            // Alpha runs from 0 to 255, so 50 leaves each panel background only about 20 percent
            // opaque.
            textView1.Background.Alpha = 50;
            textView2.Background.Alpha = 50;
            textView3.Background.Alpha = 50;

            button1 = FindViewById<Button>(Resource.Id.ButtonCzesc1);
            button2 = FindViewById<Button>(Resource.Id.ButtonCzesc2);
            button3 = FindViewById<Button>(Resource.Id.ButtonCzesc3);


            button1.Click += button1_Click;
            button2.Click += button2_Click;
            button3.Click += button3_Click;

            bool isTablet = IsTablet();

            // Tablets get 22 sp panel text and 26 sp buttons, phones 14 and 16, matching the sizes
            // used on the station screen.
            if(isTablet ==true)
            {
                textView1.SetTextSize(ComplexUnitType.Sp, 22);
                textView2.SetTextSize(ComplexUnitType.Sp, 22);
                textView3.SetTextSize(ComplexUnitType.Sp, 22);

                button1.SetTextSize(ComplexUnitType.Sp, 26);
                button2.SetTextSize(ComplexUnitType.Sp, 26);
                button3.SetTextSize(ComplexUnitType.Sp, 26);
            }
            else
            {
                textView1.SetTextSize(ComplexUnitType.Sp, 14);
                textView2.SetTextSize(ComplexUnitType.Sp, 14);
                textView3.SetTextSize(ComplexUnitType.Sp, 14);

                button1.SetTextSize(ComplexUnitType.Sp, 16);
                button2.SetTextSize(ComplexUnitType.Sp, 16);
                button3.SetTextSize(ComplexUnitType.Sp, 16);
            }
            
        }
        public void button1_Click(object sender, EventArgs e)
        {
            // Unlike the station screen, these names carry no .txt extension; a Polish locale
            // gives Czesc_1_pl.
            if (language == "pl") { filename = "Czesc_1_pl"; }
            else { filename = "Czesc_1_en"; }

            Intent dzialka = new Intent(this, typeof(activity_textView));
            dzialka.PutExtra("Filename", filename);
            StartActivity(dzialka);
        }

        public void button2_Click(object sender, EventArgs e)
        {
            if(language == "pl")
            { filename = "Czesc_2_pl"; }         
            else
            { filename = "Czesc_2_en"; }

            Intent dzialka = new Intent(this, typeof(activity_textView));
            dzialka.PutExtra("Filename", filename);
            StartActivity(dzialka);

        }

        public void button3_Click(object sender, EventArgs e)
        {
            if (language == "pl")
            { filename = "Czesc_3_pl"; }
            else
            { filename = "Czesc_3_en"; }

            Intent dzialka = new Intent(this, typeof(activity_textView));
            dzialka.PutExtra("Filename", filename);
            StartActivity(dzialka);

        }

        /// <summary>
        /// Uses the same diagonal estimate as the other screens: width and height in pixels divided
        /// by DensityDpi give inches, and a diagonal of 7 or more counts as a tablet.
        /// </summary>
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

    }
}
