/*
 * Screen with one text view that is filled once, in OnCreate, with the whole contents of an app
 * asset chosen by the caller through the intent; the file is read in one pass and closed before
 * OnCreate returns.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Widget;
using System.IO;

namespace Droga_Krzyzowa
{
    /// <summary>
    /// Shows the text of the asset named by the "Filename" extra.
    /// </summary>
    [Activity(Label = "activity_textView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ResizeableActivity = false)]
    public class activity_textView : AppCompatActivity
    {
        TextView textView1;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.layout_textView);

            textView1 = FindViewById<TextView>(Resource.Id.textView1);
            string filename = Intent.GetStringExtra("Filename");
            // An asset name with no matching file makes Assets.Open throw, so OnCreate fails.
            using (StreamReader reader = new StreamReader(Assets.Open(filename)))
            {
                textView1.Text = reader.ReadToEnd();
            }
        }
    }
}
