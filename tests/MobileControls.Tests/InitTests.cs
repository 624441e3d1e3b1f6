/*
 * Checks that a LandscapePage turns the activity to landscape while it is shown and back to
 * portrait after it is hidden.
 */
using Android.Content.PM;
using MobileControls.Controls;
using Xunit;

namespace MobileControls.Tests
{
    public class InitTests
    {
        [Fact]
        public void LandscapePageTurnsTheActivityWhileItIsShown()
        {
            var activity = MainActivity.Start();
            var page = new LandscapePage();

            // SendAppearing runs OnAppearing, which sends the message that the activity's
            // orientation depends on.
            page.SendAppearing();
            Assert.Equal(ScreenOrientation.Landscape, activity.RequestedOrientation);

            page.SendDisappearing();
            Assert.Equal(ScreenOrientation.Portrait, activity.RequestedOrientation);
        }
    }
}
