using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace MobileControls.Controls
{
    /// <summary>
    /// A popup page drawn with a gradient from StartColor (bottom left) to EndColor (top right)
    /// </summary>
    public class GradientPopupPage : PopupPage
    {
        public static readonly BindableProperty StartColorProperty = BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(GradientPopupPage));
        public static readonly BindableProperty EndColorProperty = BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(GradientPopupPage));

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
