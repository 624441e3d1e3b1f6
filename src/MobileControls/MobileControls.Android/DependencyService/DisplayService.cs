/*
 * Reads navigation and status bar sizes and the navigation mode from Android's own system
 * resources, looked up by name at runtime. GetIdentifier returns 0 for an unknown name, and each
 * method chooses its own fallback for that case.
 */
using Android.Content;
using MobileControls.Common.DependancyService;

[assembly: Xamarin.Forms.Dependency(typeof(MobileControls.Android.DependencyService.DisplayService))]

namespace MobileControls.Android.DependencyService
{
    public class DisplayService : IDisplayService
    {
        public int GetSoftButtonsHeight()
        {
            // A missing resource gives a height of 0.
            var resourceId = MobileControls.Application.Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
            return resourceId > 0 ? MobileControls.Application.Resources.GetDimensionPixelSize(resourceId) : 0;
        }

        public int GetStatusBarHeight()
        {
            // The result stays -1 when status_bar_height is not found, unlike
            // GetSoftButtonsHeight, which gives 0.
            int result = -1;
            int resourceId = MobileControls.Application.Resources.GetIdentifier("status_bar_height", "dimen",
              "android");

            if (resourceId > 0)
            {
                result = MobileControls.Application.Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }

        public bool HasSoftButtonBar()
        {
            try
            {
                var resources = MobileControls.Application.Resources;
                var resourceId = resources.GetIdentifier("config_navBarInteractionMode", "integer", "android");
                // Only three-button mode counts as a soft button bar.
                if (resourceId > 0)
                {
                    return resources.GetInteger(resourceId) == 0;   // 0 = NavigationMode.THREE_BUTTONS, 1 = NavigationMode.TWO_BUTTONS, 2 = NavigationMode.GESTURE_NAVIGATION
                }
                else
                {
                    // A missing resource or any exception gives true here, and HasGestureBar gives
                    // true in the same cases, so both can report true together.
                    return true;
                }
            }
            catch { 
                return true;
            }
        }

        public bool HasGestureBar()
        {
            try
            {
                var resources = MobileControls.Application.Resources;
                var resourceId = resources.GetIdentifier("config_navBarInteractionMode", "integer", "android");
                if (resourceId > 0)
                {
                    // Both two-button mode (1) and gesture mode (2) count as a gesture bar.
                    return resources.GetInteger(resourceId) > 0;   // 0 = NavigationMode.THREE_BUTTONS, 1 = NavigationMode.TWO_BUTTONS, 2 = NavigationMode.GESTURE_NAVIGATION
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return true;
            }
        }
    }
}
