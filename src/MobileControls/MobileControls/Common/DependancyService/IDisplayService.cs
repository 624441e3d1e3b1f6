/*
 * Platform queries for the heights of the status bar and soft buttons, and for which navigation
 * bar is present.
 */
namespace MobileControls.Common.DependancyService
{
    public interface IDisplayService
    {
        int GetSoftButtonsHeight();

        int GetStatusBarHeight();

        bool HasSoftButtonBar();

        bool HasGestureBar();
    }
}
