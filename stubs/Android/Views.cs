// Stand-in for Mono.Android's views and widgets: only the members that the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    /// <summary>A view; one made from any element but Button, TextView or ImageView is a container.</summary>
    public class View
    {
        public int Id;
        public ViewStates Visibility { get; set; }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public readonly List<View> Children = new List<View>();
        public event EventHandler Click;

        /// <summary>A tap: only a visible view takes it.</summary>
        internal void PerformClick()
        {
            if (Visibility == ViewStates.Visible) Click?.Invoke(this, EventArgs.Empty);
        }

        public T FindViewById<T>(int id) where T : View
        {
            // A view of another type gives null here, where Xamarin's FindViewById<T> throws
            // InvalidCastException.
            return Id == id ? this as T : Children.Select(child => child.FindViewById<T>(id)).FirstOrDefault(view => view != null);
        }
    }

    public class LayoutInflater
    {
        public static LayoutInflater From(Context context) => new LayoutInflater();
        /// <summary>
        /// The root is ignored and the new view is returned, where Android attaches the view to a
        /// non-null root and returns the root.
        /// </summary>
        public View Inflate(int resource, View root) => Device.Inflate(resource);
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    class WindowManagerImpl : IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Display
    {
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = Device.Width;
            outMetrics.HeightPixels = Device.Height;
            outMetrics.DensityDpi = Device.Dpi;
        }
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public string Text { get; set; }
        /// <summary>In sp, once set.</summary>
        public float? TextSize;
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
    }

    public class Button : TextView { }

    public class ImageView : Android.Views.View
    {
        public Bitmap Bitmap;
        public void SetImageBitmap(Bitmap bm) => Bitmap = bm;
    }
}
