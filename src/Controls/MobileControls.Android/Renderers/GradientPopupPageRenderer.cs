/*
 * Gives a GradientPopupPage a diagonal linear gradient background on Android, built on
 * MobileControlsBasePopupPageRenderer, so touch dispatch errors are caught there. Colours are
 * cached from the popup page on first attach and on StartColor or EndColor changes. Every draw
 * paints the gradient beneath the popup's child views.
 */
using System;
using Android.Content;
using Android.Graphics;
using MobileControls.Controls;
using MobileControls.Common.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(GradientPopupPage), typeof(MobileControls.Android.Renderers.GradientPopupPageRenderer))]

namespace MobileControls.Android.Renderers
{
	public class GradientPopupPageRenderer : MobileControlsBasePopupPageRenderer
	{
        private bool _disposed = false;
        /// <summary>
        /// Cached colours that DispatchDraw converts to Android colours on every draw.
        /// </summary>
        Color StartColor { get; set; }

        Color EndColor { get; set; }

        public GradientPopupPageRenderer(Context context) : base(context)
        {

        }

        protected override void DispatchDraw(Canvas canvas)
        {
            try
            {
                // The start colour sits at the bottom-left (0, Height) and the end colour at the
                // top-right (Width, 0). A new shader and paint are built on each draw, so the
                // current Width and Height are always used.
                var gradient = new LinearGradient(0, Height, Width, 0, StartColor.ToAndroid(), EndColor.ToAndroid(), Shader.TileMode.Mirror);
                var paint = new Paint() { Dither = true };
                paint.SetShader(gradient);
                // Painting before base.DispatchDraw keeps the popup's content visible above the
                // gradient.
                canvas.DrawPaint(paint);
                base.DispatchDraw(canvas);
            }
            catch (Exception ex)
            {

            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);

			// Skips colour setup when an old element is being replaced or there is no element.
			if (e.OldElement != null || Element == null)
			{
				return;
			}

			try
			{
				// A non-GradientPopupPage element yields null here; the resulting exception is
				// caught and the colours keep their previous values.
				GradientPopupPage page = e.NewElement as GradientPopupPage;
                StartColor = page.StartColor;
                EndColor = page.EndColor;
			}
			catch (Exception ex)
			{

			}
		}

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                base.OnElementPropertyChanged(sender, e);
                if (Element == null)
                    return;

                // The names must exactly match the properties GradientPopupPage raises changes
                // for; any other property change is ignored.
                switch (e.PropertyName)
                {
                    case "StartColor":
                        StartColor = ((GradientPopupPage)sender).StartColor;
                        break;
                    case "EndColor":
                        EndColor = ((GradientPopupPage)sender).EndColor;
                        break;
                }
            }
            catch (Exception ex)
            {

            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Only the first Dispose call reaches base.Dispose.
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
