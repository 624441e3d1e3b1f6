/*
 * Replaces the default renderer for every Xamarin.Forms Slider on Android. The thumb becomes a 50
 * by 50 oval, and both the progress track and the thumb are tinted with one fixed colour. Setup
 * and disposal errors are swallowed.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables.Shapes;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Widget;
using Android.Graphics;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(Slider), typeof(MobileControls.Android.Renderers.CustomSliderRenderer))]

namespace MobileControls.Android.Renderers
{
    public class CustomSliderRenderer: SliderRenderer
    {
        public CustomSliderRenderer(Context context): base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            try
            {
                base.OnElementChanged(e);

                if (Control != null)
                {
                    // The intrinsic size is in raw pixels, so the thumb's physical size changes
                    // with screen density.
                    ShapeDrawable shapeDrawable = new ShapeDrawable(new OvalShape());
                    shapeDrawable.SetIntrinsicHeight(50);
                    shapeDrawable.SetIntrinsicWidth(50);
                    Control.SetThumb(shapeDrawable);

                    // SrcIn keeps each drawable's shape and alpha but replaces its colour. The
                    // thumb is tinted after SetThumb, so the filter lands on the new oval.
                    Control.ProgressDrawable.SetColorFilter(Color.FromHex("#FFC81C5D").ToAndroid(), PorterDuff.Mode.SrcIn);
                    Control.Thumb.SetColorFilter(Color.FromHex("#FFC81C5D").ToAndroid(), PorterDuff.Mode.SrcIn);
                }
            }
            catch (Exception ex)
            {

            }
        }

        private bool _disposed = false;
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Uses the same guard as the other renderers: only the first call reaches
                // base.Dispose.
                if (_disposed) return;

                if (disposing)
                {
                }

                _disposed = true;

                base.Dispose(disposing);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
