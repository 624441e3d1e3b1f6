/*
 * MainActivity brings up Xamarin.Forms, Xamarin.Essentials, the current-activity plug-in and the
 * library's Android setup. It then loads App, whose main page is a BottomTabbedPage with its tabs
 * at the bottom and tab index 1, Inbox, flagged for unread notifications, and asks the IToast
 * service to show a message. Main starts that activity and prints what its views show: whether the
 * second navigation item has a badge, and the text of the view with the snackbar_text id.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using MobileControls.Common.DependancyService;
using MobileControls.Controls;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MobileControls.Example
{
    // What an app's MainActivity does.
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Forms.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Android.MobileControls.Init(this);
            LoadApplication(new App());
            DependencyService.Get<IToast>().ShowToast("You have unread notifications");
        }
    }

    public class App : Xamarin.Forms.Application
    {
        public App()
        {
            MainPage = new BottomTabbedPage
            {
                TabIndexForNotificationIcon = 1,
                HasUnreadNotifications = true,
                Children = { new ContentPage { Title = "Home" }, new ContentPage { Title = "Inbox" } }
            };
        }
    }

    public static class Program
    {
        // The device starts the activity; what it shows is read from its views.
        public static void Main()
        {
            var activity = global::Android.App.Activity.Launch<MainActivity>();
            // The content view holds the page renderer's view set by LoadApplication; its first
            // child is the BottomNavigationView that the tabbed renderer adds for bottom
            // placement.
            var page = (ViewGroup)((ViewGroup)activity.FindViewById(global::Android.Resource.Id.Content)).GetChildAt(0);
            var navigation = (BottomNavigationView)page.GetChildAt(0);
            var toast = (TextView)activity.FindViewById(Android.Resource.Id.snackbar_text);
            Console.WriteLine("Inbox tab badge: " + (navigation.GetBadge(navigation.Menu.GetItem(1).ItemId) != null ? "shown" : "none"));
            Console.WriteLine("Toast on screen: " + toast.Text);
        }
    }
}
