using Android.Content.Res;
using Android.OS;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

// The tests share one device.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileControls.Tests
{
    // An app's MainActivity, started as the device starts it.
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Each Start makes a new activity and re-runs these inits with it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Forms.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Android.MobileControls.Init(this);
        }

        public static MainActivity Start() => Launch<MainActivity>();

        // the element rendered by the platform on a device of that density and font scale
        public static T Render<T>(VisualElement element, float density = 1, float fontScale = 1)
        {
            (Resources.System.DisplayMetrics.Density, Resources.System.Configuration.FontScale) = (density, fontScale);
            // Density and font scale stay set on the shared Resources.System for later tests, so
            // each test that depends on them passes its own.
            return (T)Platform.CreateRendererWithContext(element, Start());
        }
    }
}
