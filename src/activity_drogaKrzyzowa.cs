/*
 * Steps through stations at positions 0 to 13, each with a number label, a text and a picture, and
 * opens a reading for the current one. The public index field is the one shared position. The two
 * arrow handlers move it, refresh the centre button and text from two string arrays, call
 * change_image, and show or hide the arrows so the user cannot step outside that range. The centre
 * button turns the same index and the device language into a file name for activity_textView.
 * IsTablet picks larger text for screens of seven inches or more, and ShowMassage reports
 * picture-decoding errors in a dialog.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Widget;
using Android.Views;
using Xamarin.Essentials;
using static Android.App.DownloadManager;
using Android.Graphics;
using System;
using Android.Util;

namespace Droga_Krzyzowa
{
    [Activity(Label = "activity_drogaKrzyzowa", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ResizeableActivity = false)]
    public class activity_drogaKrzyzowa : AppCompatActivity
    {
        /// <summary>
        /// The arrows are ImageViews rather than Buttons, so their Visibility, not an enabled flag,
        /// is what stops navigation past either end.
        /// </summary>
        ImageView button_left, button_right,image_stacja;
        Button button_center;
        TextView textView1;

        /// <summary>
        /// Both arrays are loaded from resources in OnCreate and read with the same index, so each
        /// must hold at least 14 entries in matching order; a shorter array throws
        /// IndexOutOfRangeException when an arrow reaches the missing position.
        /// </summary>
        string[] stacje_nr, stacje_tekst;
        /// <summary>
        /// The current station, kept between 0 and 13; as an int field it starts at 0, so the first
        /// station is shown on creation.
        /// </summary>
        public int index;
        Bitmap bitmap;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.layout_drogaKrzyzowa);
            
            button_left = FindViewById<ImageView>(Resource.Id.buttonLeft);
            button_right = FindViewById<ImageView>(Resource.Id.buttonRight);
            button_center = FindViewById<Button>(Resource.Id.buttonCenter);
            textView1 = FindViewById<TextView>(Resource.Id.textView1);
            image_stacja = FindViewById<ImageView>(Resource.Id.imageView_Stacja);

            stacje_nr = Resources.GetStringArray(Resource.Array.stacje_nr);
            stacje_tekst = Resources.GetStringArray(Resource.Array.stacje_tekst);
            // The left arrow starts hidden because index is 0 here; the right arrow keeps whatever
            // visibility the layout gives it.
            button_left.Visibility = ViewStates.Invisible;

            button_left.Click += button_left_Click;
            button_right.Click += button_right_Click;
            button_center.Click += button_center_Click;

            button_center.Text = stacje_nr[index];
            textView1.Text = stacje_tekst[index];

            // The first picture is decoded here directly instead of through change_image(0), but
            // it uses the same drawable and the same error dialog on failure.
            try
            {
                bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek0);
                image_stacja.SetImageBitmap(bitmap);
            }
            catch (Exception ex)
            {
                ShowMassage(ex.Message);
            }

            // Sizes are given in sp, so they still follow the user's font scale: tablets get 26
            // for the button and 22 for the text, phones 16 and 14.
            bool isTablet = IsTablet();

            if(isTablet == true)
            {
                button_center.SetTextSize(ComplexUnitType.Sp, 26);
                textView1.SetTextSize(ComplexUnitType.Sp, 22);
            }
            else
            {
                button_center.SetTextSize(ComplexUnitType.Sp, 16);
                textView1.SetTextSize(ComplexUnitType.Sp, 14);
            }

        }

        /// <summary>
        /// The order of the checks matters. The right arrow is shown again before the step, because
        /// leaving position 13 is the only way it becomes usable after being hidden. The step
        /// itself is guarded by index &gt; 0, and the last check hides the left arrow once position
        /// 0 is reached. Example: index 1 becomes 0, entry 0 is shown, and the left arrow is
        /// hidden.
        /// </summary>
        public void button_left_Click(object sender, EventArgs e)
        {
            if (index == 13)
            {
                button_right.Visibility = ViewStates.Visible;
            }
            if (index > 0)
            {
                index--;
                button_center.Text = stacje_nr[index];
                textView1.Text = stacje_tekst[index];
                change_image(index);
            }
            if (index == 0)
            {
                button_left.Visibility = ViewStates.Invisible;
            }
                
        }

        /// <summary>
        /// The guard allows up to 14, but the arrow is hidden as soon as index reaches 13, so 13 is
        /// the largest value reached. Example: index 12 becomes 13, the left arrow is shown and the
        /// right arrow is hidden.
        /// </summary>
        public void button_right_Click(object sender, EventArgs e)
        {
            if (index < 14)
            {
                index++;
                button_center.Text = stacje_nr[index];
                textView1.Text = stacje_tekst[index];
                change_image(index);
            }
            if (index > 0)
            {
                button_left.Visibility = ViewStates.Visible;
            }
            if(index == 13)
            {
                button_right.Visibility = ViewStates.Invisible;
            }   
        }

        public void button_center_Click(object sender, EventArgs e)
        {   
           // Stays empty when index is outside 0 to 13, since no case below assigns it.
           string filename = "";
           // Read on every click, so a language change made while this screen is open is picked
           // up. Any language other than "pl" falls back to the English file.
           var language = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToString();
           
            switch (index)
                {
                     case 0:
                     if (language == "pl") { filename = "Tajemnica_I_pl.txt"; }
                     else { filename = "Tajemnica_I_en.txt"; }
                    break;

                     case 1:
                    if (language == "pl") { filename = "Tajemnica_II_pl.txt"; }
                    else { filename = "Tajemnica_II_en.txt"; }
                    break;

                    case 2:
                    if (language == "pl") { filename = "Tajemnica_III_pl.txt"; }
                    else { filename = "Tajemnica_III_en.txt"; }
                    break;

                    case 3:
                    if (language == "pl") { filename = "Tajemnica_IV_pl.txt"; }
                    else { filename = "Tajemnica_IV_en.txt"; }
                    break;

                    case 4:
                    if (language == "pl") { filename = "Tajemnica_V_pl.txt"; }
                    else { filename = "Tajemnica_V_en.txt"; }
                    break;

                    case 5:
                    if (language == "pl") { filename = "Tajemnica_VI_pl.txt"; }
                    else { filename = "Tajemnica_VI_en.txt"; }
                    break;

                    case 6:
                    if (language == "pl") { filename = "Tajemnica_VII_pl.txt"; }
                    else { filename = "Tajemnica_VII_en.txt"; }
                    break;

                    case 7:
                    if (language == "pl") { filename = "Tajemnica_VIII_pl.txt"; }
                    else { filename = "Tajemnica_VIII_en.txt"; }
                    break;

                    case 8:
                    if (language == "pl") { filename = "Tajemnica_IX_pl.txt"; }
                    else { filename = "Tajemnica_IX_en.txt"; }
                    break;

                    case 9:
                    if (language == "pl") { filename = "Tajemnica_X_pl.txt"; }
                    else { filename = "Tajemnica_X_en.txt"; }
                    break;

                    case 10:
                    if (language == "pl") { filename = "Tajemnica_XI_pl.txt"; }
                    else { filename = "Tajemnica_XI_en.txt"; }
                    break;

                    case 11:
                    if (language == "pl") { filename = "Tajemnica_XII_pl.txt"; }
                    else { filename = "Tajemnica_XII_en.txt"; }
                    break;

                    case 12:
                    if (language == "pl") { filename = "Tajemnica_XIII_pl.txt"; }
                    else { filename = "Tajemnica_XIII_en.txt"; }
                    break;

                    case 13:
                    if (language == "pl") { filename = "Tajemnica_XIV_pl.txt"; }
                    else { filename = "Tajemnica_XIV_en.txt"; }
                    break;             
                }

           
            // The name travels under the extra key "Filename", the same key the other screens use
            // when they open activity_textView.
            Intent dzialka = new Intent(this, typeof(activity_textView));
            dzialka.PutExtra("Filename", filename);
            StartActivity(dzialka);
        }

        
        /// <summary>
        /// Decodes the picture for idx and puts it in the station view; an idx outside 0 to 13
        /// matches no case and leaves the current picture in place. Each case names its drawable
        /// explicitly, and the suffix does not follow idx everywhere (index 4 uses Obrazek5, index
        /// 8 uses Obrazek4), so check the case before swapping a picture.
        /// </summary>
        public void change_image(int idx)
        {
            try
            {
                switch (idx)
                {
                    case 0:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek0);
                            image_stacja.SetImageBitmap(bitmap);
                            break;
                        }
                    case 1:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek1);
                            image_stacja.SetImageBitmap(bitmap);
                            break;
                        }
                    case 2:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek2);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 3:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek3);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 4:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek5);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 5:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek6);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 6:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek7);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 7:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek8);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 8:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek4);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 9:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.Obrazek9);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 10:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.ObrazekA);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 11:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.ObrazekB);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 12:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.ObrazekC);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                    case 13:
                        {
                            bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.ObrazekD);
                            image_stacja.
                                    SetImageBitmap(bitmap);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // If decoding or setting the bitmap throws, the message is shown in a dialog, and
                // the previous picture stays because SetImageBitmap was not reached.
                ShowMassage(ex.Message);
            }

        }

        /// <summary>
        /// Estimates the screen diagonal in inches from pixel size divided by density, and counts 7
        /// inches or more as a tablet. Example: 1200×1920 px at 240 dpi gives 5 and 8 inches, a
        /// diagonal of √89 ≈ 9.4, so true. 1080×1920 at 420 dpi gives about 2.57 and 4.57 inches, a
        /// diagonal of ≈ 5.2, so false.
        /// </summary>
        public bool IsTablet()
        {
            bool state;
            Display display = WindowManager.DefaultDisplay;
            DisplayMetrics realMetrics = new DisplayMetrics();
            display.GetMetrics(realMetrics);
            // DensityDpi is the generalised density rather than the exact physical dpi, so the
            // result is an estimate; casting the pixel count to double keeps the division from
            // truncating.
            double x = (double)realMetrics.WidthPixels / (int)realMetrics.DensityDpi;
            double y = (double)realMetrics.HeightPixels / (int)realMetrics.DensityDpi;
            double screenInches = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
            if(screenInches >= 7)
            {
                state = true;
            }
            else
            {
                state = false;
            }
            return state;
        }

        /// <summary>
        /// Shows str in a dialog that back or an outside tap cannot close. The OK button's empty
        /// handler is enough, because an AlertDialog button dismisses the dialog by itself.
        /// </summary>
        public void ShowMassage(string str)
        {
            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            builder.SetMessage(str);
            builder.SetCancelable(false);
            builder.SetPositiveButton("OK", (senderAlert, args) =>
            {
                ;
            });

            //Create alert dialog
            Dialog dialog = builder.Create();

            //Display alert dialog
            dialog.Show();
        }
    }
}
