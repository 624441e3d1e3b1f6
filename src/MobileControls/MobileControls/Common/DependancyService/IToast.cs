/*
 * Shows a message; by default it stays for the long duration at the bottom, in the given hex
 * colour.
 */
namespace MobileControls.Common.DependancyService
{
    public interface IToast
    {
        void ShowToast(string message, ToastDuration duration = ToastDuration.Long, string hexColor = "#D7324F", ToastLocation toastPosition = ToastLocation.Bottom);
    }
}
