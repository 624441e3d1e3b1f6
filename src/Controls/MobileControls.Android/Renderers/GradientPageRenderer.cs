/*
 * Draws a GradientContentPage on Android over a diagonal linear gradient. The start and end
 * colours are copied from the page on first attach and again when its StartColor or EndColor
 * property changes. DispatchDraw fills the whole canvas with the gradient and then draws the
 * page's child views on top.
 */
using System;
using Android.Content;
using Android.Graphics;
using MobileControls.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(GradientContentPage), typeof(MobileControls.Android.Renderers.GradientPageRenderer))]

namespace MobileControls.Android.Renderers
{
	public class GradientPageRenderer : PageRenderer
	{
        private bool _disposed = false;
        /// <summary>
        /// Colour cache written by OnElementChanged and OnElementPropertyChanged and read by
        /// DispatchDraw.
        /// </summary>
        Color StartColor { get; set; }
       
        Color EndColor { get; set; }

        public GradientPageRenderer(Context context): base(context)
        {

        }

        protected override void DispatchDraw(Canvas canvas)
        {
            try
            {
                // The gradient runs from the bottom-left corner (0, Height) to the top-right
                // corner (Width, 0). Every canvas point projects between those two corners, so the
                // tiling mode never shows and the page is a single diagonal blend.
                var gradient = new LinearGradient(0, Height, Width, 0, StartColor.ToAndroid(), EndColor.ToAndroid(), Shader.TileMode.Mirror);
                var paint = new Paint() { Dither = true };
                paint.SetShader(gradient);
                // DrawPaint covers the whole canvas before base.DispatchDraw, so the children are
                // drawn over the gradient.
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

			// Returns early when an old element is being replaced or there is no element, so
			// colours are read only on a first attach.
			if (e.OldElement != null || Element == null)
			{
				return;
			}

			try
			{
				// If the element is not a GradientContentPage, the as cast yields null; the
				// exception that follows is swallowed and the colours stay unchanged.
				GradientContentPage page = e.NewElement as GradientContentPage;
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

                switch (e.PropertyName)
                {
                    // Property names are compared as string literals, so they must match the names
                    // GradientContentPage raises; all other changes are ignored.
                    case "StartColor":
                        StartColor = ((GradientContentPage)sender).StartColor;
                        break;
                    case "EndColor":
                        EndColor = ((GradientContentPage)sender).EndColor;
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
                // A second Dispose returns here, so base.Dispose runs once.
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
