/*
 * Only stores two bindable colours, StartColor and EndColor, and leaves painting the gradient to
 * platform code.
 */
using Xamarin.Forms;

namespace MobileControls.Controls
{
    /// <summary>
    /// A page drawn with a gradient from StartColor (bottom left) to EndColor (top right)
    /// </summary>
    public class GradientContentPage : ContentPage
    {
        /// <summary>
        /// Both properties are created with no default value and no change callback.
        /// </summary>
        public static readonly BindableProperty StartColorProperty = BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(GradientContentPage));
        public static readonly BindableProperty EndColorProperty = BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(GradientContentPage));

        public Color StartColor
        {
            get { return (Color)GetValue(StartColorProperty); }
            set { SetValue(StartColorProperty, value); }
        }

        public Color EndColor
        {
            get { return (Color)GetValue(EndColorProperty); }
            set { SetValue(EndColorProperty, value); }
        }
    }
}
