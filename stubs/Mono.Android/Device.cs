// Stand-in for Mono.Android: the device's application, activities, contexts, resources and system services.
// Device settings (font scale, density, display size, resource identifiers, location providers,
// accessibility state) are plain settable state; what the app sends to the services is kept to be read.
using System;
using System.Collections.Generic;
using Android.AccessibilityServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Views.InputMethods;
using Android.Widget;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() => Dispose(true);

        /// <summary>
        /// Releases nothing in this stub, unlike Android, where disposing drops the managed
        /// object's handle to its Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
    }

    public interface ICharSequence { }

    public sealed class String(string value) : Object, ICharSequence
    {
        public override string ToString() => value;
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Content = 16908290;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // Ids are fixed in this stand-in: nothing to update.
        public static void UpdateIdValues() { }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public class DisplayMetrics
    {
        public float Density { get; set; } = 1;
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.Content.Res
{
    public class Configuration
    {
        public float FontScale { get; set; } = 1;
    }

    public class Resources
    {
        public static Resources System { get; } = new Resources();
        public Configuration Configuration { get; } = new Configuration();
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        // "package:type/name" to id, and id to value (dimensions in dp)
        public Dictionary<string, int> Identifiers { get; } = new Dictionary<string, int>();
        public Dictionary<int, float> Values { get; } = new Dictionary<int, float>();

        public int GetIdentifier(string name, string defType, string defPackage)
            => Identifiers.TryGetValue(defPackage + ":" + defType + "/" + name, out var id) ? id : 0;

        /// <summary>
        /// Every value is taken as dp and rounded to the nearest pixel; Android instead gives at
        /// least 1 pixel for any positive size that rounds to 0.
        /// </summary>
        public int GetDimensionPixelSize(int id) => (int)(Value(id) * DisplayMetrics.Density + 0.5f);

        public int GetInteger(int id) => (int)Value(id);

        float Value(int id) => Values.TryGetValue(id, out var value) ? value : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));

        public class NotFoundException(string message) : Exception(message);
    }
}

namespace Android.Content
{
    public class Intent(string action) : Java.Lang.Object
    {
        public string Action { get; } = action;
    }

    public class Context : Java.Lang.Object
    {
        public const string LocationService = "location", AccessibilityService = "accessibility", InputMethodService = "input_method";
        // the device's system services, one of each
        static readonly Dictionary<string, object> services = new Dictionary<string, object>();

        public Resources Resources => Resources.System;

        public object GetSystemService(string name)
        {
            if (!services.TryGetValue(name, out var service))
                services[name] = service = name switch
                {
                    LocationService => new LocationManager(),
                    AccessibilityService => new AccessibilityManager(),
                    InputMethodService => new InputMethodManager(),
                    _ => null
                };
            return service;
        }

        // the drawable resource with that id
        public Drawable GetDrawable(int id) => new Drawable { ResourceId = id };
    }
}

namespace Android.App
{
    public class Application : Context
    {
        static Application current;

        // the process's one application
        public static Context Context => current ??= new Application();
    }

    public class Activity : Context
    {
        readonly FrameLayout content;

        public Activity()
        {
            content = new FrameLayout(this) { Id = global::Android.Resource.Id.Content };
        }

        public Application Application => (Application)Application.Context;
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public List<Intent> StartedActivities { get; } = new List<Intent>();

        /// <summary>
        /// This stub only records the intent and starts nothing, unlike Android, which launches the
        /// matching activity or throws ActivityNotFoundException.
        /// </summary>
        public void StartActivity(Intent intent) => StartedActivities.Add(intent);

        public View FindViewById(int id) => content.FindViewById(id);

        public void SetContentView(View view)
        {
            content.RemoveAllViews();
            content.AddView(view);
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        // The device starting an activity: it is made and its OnCreate runs.
        public static T Launch<T>() where T : Activity, new()
        {
            var activity = new T();
            activity.OnCreate(null);
            return activity;
        }
    }
}

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps", NetworkProvider = "network";
        public HashSet<string> EnabledProviders { get; } = new HashSet<string>();

        public bool IsProviderEnabled(string provider) => EnabledProviders.Contains(provider);
    }
}

namespace Android.AccessibilityServices
{
    [Flags]
    public enum FeedbackFlags { FeedbackAll = -1 }

    public class AccessibilityServiceInfo : Java.Lang.Object { }
}

namespace Android.Views.Accessibility
{
    public enum EventTypes { Announcement = 16384 }

    public class AccessibilityEvent : Java.Lang.Object
    {
        public EventTypes EventType { get; set; }
        public IList<Java.Lang.ICharSequence> Text { get; } = new List<Java.Lang.ICharSequence>();

        public static AccessibilityEvent Obtain() => new AccessibilityEvent();
    }

    public class AccessibilityManager : Java.Lang.Object
    {
        public bool IsEnabled { get; set; }
        public bool IsTouchExplorationEnabled { get; set; }
        public List<AccessibilityServiceInfo> EnabledServices { get; } = new List<AccessibilityServiceInfo>();
        public List<AccessibilityEvent> SentEvents { get; } = new List<AccessibilityEvent>();

        /// <summary>
        /// The feedback flags are ignored here; Android returns only the services that match the
        /// given feedback types.
        /// </summary>
        public IList<AccessibilityServiceInfo> GetEnabledAccessibilityServiceList(FeedbackFlags feedbackTypeFlags) => EnabledServices;

        /// <summary>
        /// The event is recorded even while IsEnabled is false; Android refuses events while
        /// accessibility is off.
        /// </summary>
        public void SendAccessibilityEvent(AccessibilityEvent e) => SentEvents.Add(e);
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowFlags { Implicit = 1, Forced = 2 }

    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    public class InputMethodManager : Java.Lang.Object
    {
        ShowFlags shownWith;
        public View ServedView { get; private set; }
        public bool IsSoftInputShown { get; private set; }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            if (!view.IsFocused) return false;
            (ServedView, IsSoftInputShown, shownWith) = (view, true, flags);
            return true;
        }

        // Hides the shown keyboard unless the hide flags spare how it was shown; else shows it.
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            if (!IsSoftInputShown)
                (IsSoftInputShown, shownWith) = (true, showFlags);
            else if (!(hideFlags.HasFlag(HideSoftInputFlags.ImplicitOnly) && shownWith != ShowFlags.Implicit || hideFlags.HasFlag(HideSoftInputFlags.NotAlways) && shownWith.HasFlag(ShowFlags.Forced)))
                IsSoftInputShown = false;
        }
    }
}
