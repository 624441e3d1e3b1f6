/*
 * Choices for how long a toast message stays and where it appears.
 */
namespace MobileControls.Common
{
    public enum ToastDuration
    {
        Short,
        Long
    }

    public enum ToastLocation
    {
        Top,
        Middle,
        Bottom,
        BelowMiddle
    }
}
