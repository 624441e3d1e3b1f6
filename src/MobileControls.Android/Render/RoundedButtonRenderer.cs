/*
 * Android renderer for RoundedButton that scales its font to the system font setting within
 * bounds, keeps the corner radius tied to the button's size, and limits the text to the lines that
 * fit. OnElementChanged stores the new element in _button, applies font and padding, and then
 * hooks SizeChanged on the element and LayoutChange on the native control. Dispose removes those
 * same handlers once. Errors in these paths are logged or swallowed instead of thrown.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Text;
using Android.Util;
using Android.Views;
using MobileControls.Common.Utils;
using MobileControls.Controls;
using MobileControls.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(RoundedButton), typeof(RoundedButtonRenderer))]

namespace MobileControls.Droid.Renderers
{
    public class RoundedButtonRenderer : ButtonRenderer
    {
        private bool _disposed;
        /// <summary>
        /// The element cast as a RoundedButton; it is null when there is no native control or when
        /// the element is not a RoundedButton.
        /// </summary>
        private RoundedButton _button;
        // logical default for Xamarin.Forms button
        // the logic to change this inside Xamarin.Forms is internal to that library
        const int DefaultFontSize = 14;

        public RoundedButtonRenderer(Context context) : base(context)             
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            try
            {
                base.OnElementChanged(e);

                _button = null;

                if (Control != null)
                {
                    // you can set defaults here on the native control
                    _button = e.NewElement as RoundedButton;
                    SetFontForAccessibility(DefaultFontSize, _button);

                    // Padding is pushed to the native view only when some side is non-zero, and
                    // each side is truncated to an int, so 10.7 becomes 10.
                    if (_button.Padding.HorizontalThickness > 0 || _button.Padding.VerticalThickness > 0)
                    {
                        Control.SetPadding((int)_button.Padding.Left, (int)_button.Padding.Top, (int)_button.Padding.Right, (int)_button.Padding.Bottom);
                    }
                }

                // unsubscribe
                if (e.OldElement != null)
                {
                    if (_button != null)
                    {
                        _button.SizeChanged -= SizeChanged;
                    }
                    if (Control != null)
                    {
                        Control.LayoutChange -= LayoutChanged;
                    }
                }

                // subscribe
                if (e.NewElement != null)
                {
                    if (_button != null)
                    {
                        _button.SizeChanged += SizeChanged;
                    }
                    if (Control != null)
                    {
                        Control.LayoutChange += LayoutChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        protected void SetFontForAccessibility(double fontSize, RoundedButton button)
        {
            // FontScale is clamped to 0.85–1.5, so with the default size of 14, a system scale of
            // 2.0 gives 14 × 1.5 = 21 and a scale of 0.8 gives 14 × 0.85 = 11.9.
            var scaleFactor = Resources.System.Configuration.FontScale;
            if (scaleFactor > 1.5)
            {
                scaleFactor = 1.5F;
            }

            if (scaleFactor < 0.85)
            {
                scaleFactor = 0.85F;
            }
            var fSize = fontSize * scaleFactor;
            button.FontSize = fSize;
            // Any attribute other than plain Bold, such as Italic or Bold|Italic, is reset to
            // None.
            button.FontAttributes = button.FontAttributes == FontAttributes.Bold ? FontAttributes.Bold : FontAttributes.None;
            // The size is given in Dip, which is not scaled by the system font setting, so the
            // clamped scale above is the only scaling applied.
            Control.SetTextSize(ComplexUnitType.Dip, (float)fSize);
        }


        private void SizeChanged(object sender, System.EventArgs e)
        {
            // this gets around having to calculate the corner radius dependant on the platform
            // iOS corner radius is dependant on the diameter hence this is the best workaround
            // to resize on orientation change
            try
            {
                if (Element != null)
                {
                    // The radius equals the smaller side, so a 200×50 button gets 50;
                    // Convert.ToInt32 rounds .5 to the nearest even number.
                    int resizeVal = Convert.ToInt32(Math.Min(Element.Width, Element.Height));
                    Element.CornerRadius = resizeVal;
                }
            }
            catch
            {
            }
        }

        private void LayoutChanged(object sender, global::Android.Views.View.LayoutChangeEventArgs e)
        {
            // Fits the text into the button
            try
            {
                if (Control != null)
                {
                    Control.Ellipsize = TextUtils.TruncateAt.End;
                    // Integer division of the view's pixel height by LineHeight gives the line
                    // count, so 100 / 40 gives 2 lines with an ellipsis after; a zero LineHeight
                    // throws and is swallowed.
                    Control.SetMaxLines((e.Bottom - e.Top) / Control.LineHeight);
                }
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Guards against a second Dispose removing handlers again and calling the base
                // Dispose twice.
                if (_disposed) return;
                if (disposing)
                {
                    if (_button != null)
                    {
                        _button.SizeChanged -= SizeChanged;
                    }
                    if (Control != null)
                    {
                        Control.LayoutChange -= LayoutChanged;
                    }
                }
                _disposed = true;
                base.Dispose(disposing);
            }
            catch
            {
            }
        }
    }
}
