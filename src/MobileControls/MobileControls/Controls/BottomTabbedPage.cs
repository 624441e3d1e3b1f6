using Xamarin.Forms;

namespace MobileControls.Controls
{
    /// <summary>
    /// A tabbed page with its tabs at the bottom and a notification badge on one of them
    /// </summary>
    public class BottomTabbedPage : TabbedPage
    {
        public static readonly BindableProperty HasUnreadNotificationsProperty = BindableProperty.Create(nameof(HasUnreadNotifications), typeof(bool), typeof(BottomTabbedPage), false);

        public BottomTabbedPage()
        {
            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.SetToolbarPlacement(this, Xamarin.Forms.PlatformConfiguration.AndroidSpecific.ToolbarPlacement.Bottom);
        }

        public int TabIndexForNotificationIcon { get; set; }

        public bool HasUnreadNotifications
        {
            get { return (bool)GetValue(HasUnreadNotificationsProperty); }
            set { SetValue(HasUnreadNotificationsProperty, value); }
        }
    }
}
