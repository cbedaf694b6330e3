/*
 * Shows a portrait-only screen of four images, each of which opens a store details page for one
 * fixed package id. OnCreate inflates the layout, looks up the four views by id and attaches one
 * click handler to each. The handlers share no state and differ only in the package id they put
 * into the URI.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Net;
using System;
using Android.Widget;
using Xamarin.Essentials;
using Android.Views;

namespace Droga_Krzyzowa
{//Android.Content.PM.ScreenOrientation = Vertical orientation, important to fixed screen orientation
    [Activity(Label = "Activity_apps", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ResizeableActivity = false)]
    public class Activity_apps : AppCompatActivity
    {
        /// <summary>
        /// Set once in OnCreate; each id must exist in the apps layout, or FindViewById returns
        /// null and attaching the Click handler below throws.
        /// </summary>
        ImageView img1, img2, img3, img4;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.layout_apps);

            img1 = FindViewById<ImageView>(Resource.Id.imageView_app1);
            img2 = FindViewById<ImageView>(Resource.Id.imageView_app2);
            img3 = FindViewById<ImageView>(Resource.Id.imageView_app3);
            img4 = FindViewById<ImageView>(Resource.Id.imageView_app4);

            img1.Click += delegate
            {
                // A market URI sent with ACTION_VIEW lets the system pick a store app to show that
                // package; the other three images repeat this pattern with their own ids.
                var uri = Android.Net.Uri.Parse("market://details?id=zenvovia.m_j_r_aniec");
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
            img2.Click += delegate
            {
                var uri = Android.Net.Uri.Parse("market://details?id=pakiet.rachuneksumienia");
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
            img3.Click += delegate
            {
                var uri = Android.Net.Uri.Parse("market://details?id=zenvovia.niewolnik_maryi");
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
            img4.Click += delegate
            {
                var uri = Android.Net.Uri.Parse("market://details?id=kalkulator.cnc");
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
        }
    }
}
