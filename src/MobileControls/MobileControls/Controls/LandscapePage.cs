using Xamarin.Forms;

namespace MobileControls.Controls
{
    /// <summary>
    /// A page shown in landscape: MobileControls.Android.MobileControls.Init turns the activity on these messages
    /// </summary>
    public class LandscapePage : ContentPage
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Send(this, "setLandscape");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Send(this, "setPortrait");
        }
    }
}
