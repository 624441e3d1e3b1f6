/*
 * Replaces the default renderer for every Xamarin.Forms TimePicker on Android. It clears the
 * native control's background so no underline or border is drawn, and it fixes the text size at 14
 * sp. Errors during setup and disposal are swallowed.
 */
using System;
using Android.Content;
using Android.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(TimePicker), typeof(MobileControls.Android.Renderers.BorderlessTimePickerRenderer))]

namespace MobileControls.Android.Renderers
{
    public class BorderlessTimePickerRenderer : TimePickerRenderer
    {
        public BorderlessTimePickerRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            try
            {
                base.OnElementChanged(e);

                if (Control == null || e.NewElement == null)
                    return;

                Control.Background = null;

                // Normalises FontAttributes: Bold stays Bold, and every other value, Italic
                // included, becomes None.
                if (Element.FontAttributes == FontAttributes.Bold)
                {
                    Element.FontAttributes = FontAttributes.Bold;
                }
                else
                {
                    Element.FontAttributes = FontAttributes.None;
                }

                Control.SetTextSize(ComplexUnitType.Sp, 14);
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
                // Repeated Dispose calls return early here, so base.Dispose runs only once.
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
