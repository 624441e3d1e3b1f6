namespace MobileControls.Common.DependancyService
{
    public interface ILocationService
    {
        bool IsGlobalLocationServiceEnabled();

        /// <summary>
        /// Opens the device's location settings; false when they cannot be opened
        /// </summary>
        bool EnableLocationService();
    }
}
