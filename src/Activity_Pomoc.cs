/*
 * Shows a fixed help screen: OnCreate only inflates the help layout, and the pause and resume
 * overrides do nothing beyond calling the base class, so the activity keeps no state of its own.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Net;
using Android.Widget;
using Xamarin.Essentials;

namespace Droga_Krzyzowa
{
    [Activity(Label = "Activity_Pomoc", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ResizeableActivity = false)]
    public class Activity_Pomoc : AppCompatActivity
    {
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.layout_help);
        
        }
  
        protected override void OnPause()
        {
            base.OnPause();
      
        }

        protected override void OnResume()
        {
            base.OnResume();
           
        }
    }
}
