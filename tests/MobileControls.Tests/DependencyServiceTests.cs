/*
 * Tests the Android services fetched through DependencyService: location, accessibility, display
 * sizes and toasts. Each test starts a new MainActivity, whose OnCreate initialises Forms,
 * Xamarin.Essentials, the current-activity plugin and the library. It then sets device state on a
 * system service or on Resources.System before calling the service. Those services and resources
 * are kept once per process, so values set by one test are still there in the next. A test must
 * therefore set every value it depends on.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Locations;
using Android.Provider;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using Google.Android.Material.Snackbar;
using MobileControls.Common;
using MobileControls.Common.DependancyService;
using MobileControls.Common.DependencyService;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xunit;
using Color = Android.Graphics.Color;

namespace MobileControls.Tests
{
    public class DependencyServiceTests
    {
        [Fact]
        public void LocationIsOnWhileGpsOrNetworkIsOn()
        {
            var activity = MainActivity.Start();
            // EnabledProviders is the set the LocationManager reads, so editing it here changes
            // what the service sees.
            var providers = ((LocationManager)activity.GetSystemService(Context.LocationService)).EnabledProviders;
            var location = DependencyService.Get<ILocationService>();

            // With no providers location is off; GPS alone or the network provider alone is each
            // enough to turn it on.
            providers.Clear();
            Assert.False(location.IsGlobalLocationServiceEnabled());
            providers.Add(LocationManager.GpsProvider);
            Assert.True(location.IsGlobalLocationServiceEnabled());
            providers.Clear();
            providers.Add(LocationManager.NetworkProvider);
            Assert.True(location.IsGlobalLocationServiceEnabled());
        }

        [Fact]
        public void EnableLocationServiceOpensTheSettingsScreen()
        {
            var activity = MainActivity.Start();

            Assert.True(DependencyService.Get<ILocationService>().EnableLocationService());
            // Single() also checks that the call started exactly one activity, the location source
            // settings screen.
            Assert.Equal(Settings.ActionLocationSourceSettings, activity.StartedActivities.Single().Action);
        }

        [Fact]
        public void EnableLocationServiceFailsWithNoActivity()
        {
            // Initialises Xamarin.Essentials again with the application rather than an activity;
            // after that the service is expected to return false.
            Xamarin.Essentials.Platform.Init(MainActivity.Start().Application);

            Assert.False(DependencyService.Get<ILocationService>().EnableLocationService());
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void AccessibilityIsEnabledOnlyWithTouchExploration(bool touchExploration, bool expected)
        {
            var activity = MainActivity.Start();
            var manager = (AccessibilityManager)activity.GetSystemService(Context.AccessibilityService);
            (manager.IsEnabled, manager.IsTouchExplorationEnabled) = (true, touchExploration);

            Assert.Equal(expected, DependencyService.Get<IAccessibilityService>().IsAccessibilityEnabled());

            // With no current activity the service is expected to report false even though the
            // manager is still enabled.
            CrossCurrentActivity.Current.Activity = null;
            Assert.False(DependencyService.Get<IAccessibilityService>().IsAccessibilityEnabled());
        }

        [Fact]
        public async Task SendAccessibilityTextAnnouncesTheText()
        {
            var activity = MainActivity.Start();

            await DependencyService.Get<IAccessibilityService>().SendAccessibilityText("Saved");

            // Last() takes the newest event, because earlier tests may have left events on the
            // same shared manager.
            var sent = ((AccessibilityManager)activity.GetSystemService(Context.AccessibilityService)).SentEvents.Last();
            Assert.Equal(EventTypes.Announcement, sent.EventType);
            Assert.Equal("Saved", sent.Text.Single().ToString());
        }

        [Fact]
        public void DisplayValuesComeFromTheDevice()
        {
            MainActivity.Start();
            var resources = Resources.System;
            // At density 2, each dp value below is doubled when read as a pixel size: a 24 dp
            // status bar gives 48 px and a 48 dp navigation bar gives 96 px.
            resources.DisplayMetrics.Density = 2;
            resources.Identifiers["android:dimen/status_bar_height"] = 1;
            // A navigation mode value of 2 is expected to mean a gesture bar and no soft buttons;
            // setting it to 0 at the next step reverses both.
            resources.Identifiers["android:integer/config_navBarInteractionMode"] = 2;
            resources.Identifiers["android:dimen/navigation_bar_height"] = 3;
            (resources.Values[1], resources.Values[2], resources.Values[3]) = (24, 2, 48);
            var display = DependencyService.Get<IDisplayService>();

            Assert.Equal(96, display.GetSoftButtonsHeight());
            Assert.Equal(48, display.GetStatusBarHeight());
            Assert.False(display.HasSoftButtonBar());
            Assert.True(display.HasGestureBar());
            resources.Values[2] = 0;
            Assert.True(display.HasSoftButtonBar());
            Assert.False(display.HasGestureBar());

            // With no identifiers, GetIdentifier gives 0 for every name. No value is stored for id
            // 0, so reading it would throw NotFoundException. The expected -1 and the two true
            // results therefore need the service to handle a missing id itself.
            resources.Identifiers.Clear();
            Assert.Equal(-1, display.GetStatusBarHeight());
            Assert.True(display.HasSoftButtonBar());
            Assert.True(display.HasGestureBar());
        }

        [Theory]
        [InlineData(ToastLocation.Top, GravityFlags.Top | GravityFlags.CenterHorizontal, 200, 0)]
        [InlineData(ToastLocation.Middle, GravityFlags.Center, 0, 0)]
        [InlineData(ToastLocation.Bottom, GravityFlags.Bottom | GravityFlags.CenterHorizontal, 0, 40)]
        [InlineData(ToastLocation.BelowMiddle, GravityFlags.Bottom | GravityFlags.CenterHorizontal, 0, 200)]
        public void ToastShowsASnackbarOnTheActivity(ToastLocation location, GravityFlags gravity, int topMargin, int bottomMargin)
        {
            var activity = MainActivity.Start();
            // A fixed screen height of 1000 pixels makes the expected margins exact: 200 for Top
            // and BelowMiddle, and 40 for Bottom.
            Resources.System.DisplayMetrics.HeightPixels = 1000;

            DependencyService.Get<IToast>().ShowToast("Saved", ToastDuration.Short, "#112233", location);

            var text = (TextView)activity.FindViewById(Android.Resource.Id.snackbar_text);
            Assert.Equal(("Saved", 5, TextAlignment.Center), (text.Text, text.MaxLines, text.TextAlignment));
            Assert.Equal(Snackbar.LengthShort, Snackbar.Shown.Duration);
            // The gravity is read from the snackbar view's layout parameters, and the margins from
            // those of its first child.
            Assert.Equal(gravity, ((FrameLayout.LayoutParams)Snackbar.Shown.View.LayoutParameters).Gravity);
            var content = ((ViewGroup)Snackbar.Shown.View).GetChildAt(0);
            var margins = (FrameLayout.LayoutParams)content.LayoutParameters;
            Assert.Equal((topMargin, bottomMargin), (margins.TopMargin, margins.BottomMargin));
            Assert.Equal(Android.Resource.Drawable.toastBackground, content.Background.ResourceId);
            // The background keeps the toast drawable and is tinted with the colour parsed from
            // the hex string.
            Assert.Equal(Color.ParseColor("#112233"), ((PorterDuffColorFilter)content.Background.ColorFilter).Color);
        }

        [Fact]
        public void ToastWithABadColourShowsNothing()
        {
            var activity = MainActivity.Start();

            DependencyService.Get<IToast>().ShowToast("Saved", hexColor: "red");

            // No snackbar text view is expected on the activity, so nothing is shown for the
            // colour string "red".
            Assert.Null(activity.FindViewById(Android.Resource.Id.snackbar_text));
        }
    }
}
