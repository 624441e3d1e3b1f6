/*
 * Implements the shared ILocationService on Android and registers it with the Xamarin.Forms
 * dependency service. Both methods look up the app context or current activity from
 * Xamarin.Essentials at call time and keep no state.
 */
using System;
using Android.Content;
using Android.Locations;
using MobileControls.Common.DependancyService;

[assembly: Xamarin.Forms.Dependency(typeof(MobileControls.Android.DependancyObjects.LocationService))]

namespace MobileControls.Android.DependancyObjects
{
    public class LocationService : ILocationService
    {
        public bool IsGlobalLocationServiceEnabled()
        {
            LocationManager locationManager = (LocationManager)Xamarin.Essentials.Platform.AppContext.GetSystemService(Context.LocationService);
            var isGpsEnabled = locationManager.IsProviderEnabled(LocationManager.GpsProvider);
            var isNetworkEnabled = locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
            // Location counts as enabled when either the GPS or the network provider is on; only
            // both being off gives false.
            if (isGpsEnabled || isNetworkEnabled)
            {
                return true;
            }
            return false;
        }

        public bool EnableLocationService()
        {
            // True means only that the system location settings screen was launched, not that
            // location is now on; any exception from creating the intent or starting the activity
            // gives false.
            try
            {
                var intent = new Intent(global::Android.Provider.Settings.ActionLocationSourceSettings);
                Xamarin.Essentials.Platform.CurrentActivity.StartActivity(intent);
                return true;
            }
            catch(Exception ex)
            {
                return false;
            }
        }
    }
}
