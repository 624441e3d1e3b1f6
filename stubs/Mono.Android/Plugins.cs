// Stand-ins for the Android plug-ins: Xamarin.Essentials (Platform, DeviceDisplay), Plugin.CurrentActivity,
// Google.Android.Material (bottom navigation with badges, Snackbar with its view tree), AndroidX.Core.Graphics
// and Xamarin.CommunityToolkit's initialiser.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Badge;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Context AppContext { get; private set; }
        public static Activity CurrentActivity { get; private set; }

        // the application only: no activity is known until one is created
        public static void Init(Application application) => (AppContext, CurrentActivity) = (application, null);

        public static void Init(Activity activity, Bundle bundle) => (AppContext, CurrentActivity) = (activity.Application, activity);
    }

    public readonly record struct DisplayInfo(double Width, double Height, double Density);

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo
        {
            get
            {
                var metrics = Resources.System.DisplayMetrics;
                return new DisplayInfo(metrics.WidthPixels, metrics.HeightPixels, metrics.Density);
            }
        }
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();
        public Activity Activity { get; set; }
        public Context AppContext => Application.Context;

        /// <summary>
        /// Activity is set only here. The plug-in also registers lifecycle callbacks, so Activity
        /// follows activities created later.
        /// </summary>
        public void Init(Activity activity, Bundle bundle) => Activity = activity;
    }
}

namespace Google.Android.Material.Badge
{
    public class BadgeDrawable : Drawable { }
}

namespace Google.Android.Material.Navigation
{
    public class NavigationBarView(Context context) : FrameLayout(context)
    {
        public const int LabelVisibilityAuto = -1, LabelVisibilitySelected = 0, LabelVisibilityLabeled = 1;
        readonly Dictionary<int, BadgeDrawable> badges = new Dictionary<int, BadgeDrawable>();

        public IMenu Menu { get; } = new MenuBuilder();
        public int LabelVisibilityMode { get; set; } = LabelVisibilityAuto;
        /// <summary>
        /// This stub never raises ItemReselected; Material raises it when the selected item is
        /// tapped again.
        /// </summary>
        public event EventHandler<ItemReselectedEventArgs> ItemReselected;

        public BadgeDrawable GetBadge(int menuItemId) => badges.GetValueOrDefault(menuItemId);
        public BadgeDrawable GetOrCreateBadge(int menuItemId) => badges.TryGetValue(menuItemId, out var badge) ? badge : badges[menuItemId] = new BadgeDrawable();
        public void RemoveBadge(int menuItemId) => badges.Remove(menuItemId);

        public class ItemReselectedEventArgs(IMenuItem item) : EventArgs
        {
            public IMenuItem Item { get; } = item;
        }

        class MenuBuilder : IMenu
        {
            readonly List<IMenuItem> items = new List<IMenuItem>();

            /// <summary>
            /// groupId and order are ignored, so items keep insertion order; an Android menu sorts
            /// its items by order.
            /// </summary>
            public IMenuItem Add(int groupId, int itemId, int order, string title)
            {
                var item = new MenuItem(itemId, title);
                items.Add(item);
                return item;
            }

            public IMenuItem GetItem(int index) => items[index];
        }

        record MenuItem(int ItemId, string Title) : IMenuItem;
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView(Context context) : Google.Android.Material.Navigation.NavigationBarView(context);
}

namespace Google.Android.Material.Snackbar
{
    public class BaseTransientBottomBar
    {
        public const int AnimationModeSlide = 0, LengthShort = -1, LengthLong = 0;
    }

    public class SnackbarContentLayout(Context context) : ViewGroup(context);

    public class Snackbar : BaseTransientBottomBar
    {
        // Material's R.id.snackbar_text
        const int SnackbarTextId = 0x7f0a01c6;
        ViewGroup parent;

        // the snackbar on screen, as Material's SnackbarManager keeps it
        public static Snackbar Shown { get; private set; }
        public View View { get; private set; }
        public int Duration { get; private set; }
        public int AnimationMode { get; private set; }

        // The bar's layout holding its content layout, which holds the message.
        public static Snackbar Make(View view, string text, int duration)
        {
            var context = view.Context;
            var content = new SnackbarContentLayout(context) { LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) };
            content.AddView(new TextView(context) { Id = SnackbarTextId, Text = text });
            var layout = new FrameLayout(context) { LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) };
            layout.AddView(content);
            // Material walks up from the view to a CoordinatorLayout or the window's content
            // frame. Here the given view itself must be a ViewGroup, and it becomes the parent.
            return new Snackbar { parent = (ViewGroup)view, View = layout, Duration = duration };
        }

        public BaseTransientBottomBar SetAnimationMode(int animationMode)
        {
            AnimationMode = animationMode;
            return this;
        }

        public void Show()
        {
            // Adds the bar immediately; Material queues it through its SnackbarManager and
            // animates it in.
            parent.AddView(View);
            Shown = this;
        }
    }
}

namespace AndroidX.Core.Graphics
{
    public enum BlendModeCompat { SrcIn, SrcAtop }

    public static class BlendModeColorFilterCompat
    {
        // the PorterDuff filter of the same mode
        public static ColorFilter CreateBlendModeColorFilterCompat(Color color, BlendModeCompat blendModeCompat)
            => new PorterDuffColorFilter(color, Enum.Parse<PorterDuff.Mode>(blendModeCompat.ToString()));
    }
}

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        // Nothing to set up in this stand-in.
        public static void Init() { }
    }
}
