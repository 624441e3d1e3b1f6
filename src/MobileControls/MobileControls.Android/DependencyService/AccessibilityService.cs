/*
 * Reports whether a touch-exploring screen reader is running and sends spoken announcements
 * through the system accessibility manager of the current activity. Both methods fetch the manager
 * again on each call and keep no state.
 */
using Plugin.CurrentActivity;
using Android.Content;
using Android.Views.Accessibility;
using MobileControls.Common.DependencyService;
using System.Threading.Tasks;
using MobileControls.Common.Utils;

[assembly: Xamarin.Forms.Dependency(typeof(MobileControls.Android.DependencyService.AccessibilityService))]

namespace MobileControls.Android.DependencyService
{
    public class AccessibilityService : IAccessibilityService
    {
        public bool IsAccessibilityEnabled()
        {
            // Failures, such as no current activity, are logged and reported as false.
            try
            {
                var am = (AccessibilityManager)CrossCurrentActivity.Current.Activity.GetSystemService(Context.AccessibilityService);
                var enabled = am.GetEnabledAccessibilityServiceList(global::Android.AccessibilityServices.FeedbackFlags.FeedbackAll);
                // Both the manager being enabled and touch exploration being on are required;
                // accessibility services running without touch exploration give false.
                if (am.IsEnabled && am.IsTouchExplorationEnabled)
                {
                    System.Console.WriteLine("DROID voice over is active");
                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                Logger.LogEvent("Error checking if voice over is active: " + ex.Message, nameof(IsAccessibilityEnabled), typeof(AccessibilityService).ToString());
                return false;
            }
        }

        /// <summary>
        /// There is no try here, so a missing activity throws to the caller; the returned task is
        /// already complete because the event is sent synchronously.
        /// </summary>
        public Task SendAccessibilityText(string text)
        {
            var am = (AccessibilityManager)CrossCurrentActivity.Current.Activity.GetSystemService(Context.AccessibilityService);

            AccessibilityEvent e = AccessibilityEvent.Obtain();
            // An announcement event has its text read aloud by the active screen reader.
            e.EventType = EventTypes.Announcement;
            e.Text.Add(new Java.Lang.String(text));
            am.SendAccessibilityEvent(e);
            return Task.FromResult(true);
        }
    }
}
