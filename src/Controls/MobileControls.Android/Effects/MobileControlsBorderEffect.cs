/*
 * Gives the attached native control a white rounded-rectangle background with a thin coloured
 * outline, exported as the "MobileControls.BorderEffect" effect. OnAttached stores the control's
 * previous background so that OnDetached can put it back. Failures in either step are written to
 * the console instead of being thrown.
 */
using System;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("MobileControls")]
[assembly: ExportEffect(typeof(MobileControls.Android.Effects.MobileControlsBorderEffect), "BorderEffect")]

namespace MobileControls.Android.Effects
{
    public class MobileControlsBorderEffect : PlatformEffect
    {
        /// <summary>
        /// Background the control had before the effect replaced it; OnDetached restores it.
        /// </summary>
        private Drawable originalBackground;

        protected override void OnAttached()
        {
            try
            {
                originalBackground = this.Control.Background;

                GradientDrawable gradientDrawable = new GradientDrawable();
                gradientDrawable.SetShape(ShapeType.Rectangle);
                // The 25 radius is in dp and is converted to device pixels, while the stroke width
                // of 2 on the next lines is passed as raw pixels.
                gradientDrawable.SetCornerRadius(this.getPixelSize(25));
                gradientDrawable.SetColor(Color.White.ToAndroid());
                gradientDrawable.SetStroke(2, Color.FromHex("#FFC81C5D").ToAndroid());
                this.Control.SetBackground(gradientDrawable);
            }
            catch (Exception ex)
            {
                // Catch any exceptions here, otherwise it will crash the app, depends from platform to platform
                Console.WriteLine("Cannot set property on attached control. Error: " + ex.Message);
            }
        }

        private int getPixelSize(int dp)
        {
            // Multiplies by screen density and adds 0.5 before truncating, which rounds to the
            // nearest pixel: 25 dp at density 2.625 gives 65.625 + 0.5 = 66.125, so 66.
            return (int)(0.5f + dp * Xamarin.Essentials.Platform.AppContext.Resources.DisplayMetrics.Density);
        }

        protected override void OnDetached()
        {
            try
            {
                this.Control.Background = originalBackground;
            }
            catch (Exception ex)
            {
                // Catch any exceptions here, otherwise it will crash the app, depends from platform to platform
                Console.WriteLine("Cannot set property on attached control. Error: " + ex.Message);
            }
        }
    }
}
