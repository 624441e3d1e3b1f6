/*
 * Shows a message as a Material Snackbar styled like a toast over the current activity's content
 * view. ShowToast builds the snackbar and places it by changing the gravity and margins of its
 * layout parameters for the requested location. It then swaps the background for a tinted copy of
 * a drawable resource, centres the text and shows it. Any exception along the way is caught and
 * discarded, so a failed call shows nothing and reports nothing.
 */
using Plugin.CurrentActivity;
using Google.Android.Material.Snackbar;
using Android.Widget;
using Android.Views;
using Xamarin.Essentials;
using MobileControls.Common.DependancyService;
using MobileControls.Common;

[assembly: Xamarin.Forms.Dependency(typeof(MobileControls.Android.DependancyObjects.Toast))]

namespace MobileControls.Android.DependancyObjects
{
    /// <summary>
    /// Responsible for creating and showing toast
    /// </summary>
    public class Toast : IToast
    {
        /// <summary>
        /// Method that accepts Toast properties and creates
        /// Android specific toast
        /// </summary>
        public void ShowToast(string message, ToastDuration duration = ToastDuration.Long, string hexColor = "#D7324F", ToastLocation toastPosition = ToastLocation.Bottom)
        {
            // Every step runs inside one try, so a failed cast, a missing view or a colour string
            // that cannot be parsed ends the call without showing anything.
            try
            {
                var activity = CrossCurrentActivity.Current.Activity;
                var context = CrossCurrentActivity.Current.AppContext;
                // The content frame of the activity in front is the view the snackbar is made
                // from.
                var root = activity.FindViewById(global::Android.Resource.Id.Content);
                // Only Short maps to LengthShort; every other duration gives LengthLong.
                var snackbar = Snackbar.Make(root, message, duration == ToastDuration.Short ? Snackbar.LengthShort : Snackbar.LengthLong);
                snackbar.SetAnimationMode(Google.Android.Material.Snackbar.BaseTransientBottomBar.AnimationModeSlide);
                // The cast expects FrameLayout parameters; any other kind throws and is swallowed
                // by the catch.
                var layoutParams = (FrameLayout.LayoutParams)snackbar.View.LayoutParameters;
                // The first child of the snackbar view is used as the content layout, and margins
                // and background go on it rather than on the outer view.
                var content = (SnackbarContentLayout)((ViewGroup)snackbar.View).GetChildAt(0);

                switch (toastPosition)
                {
                    case ToastLocation.Top:
                        // Top pushes the content down by a fifth of the display height in pixels,
                        // e.g. a 2400 px display gives a 480 px top margin.
                        layoutParams.Gravity = GravityFlags.Top | GravityFlags.CenterHorizontal;
                        ((FrameLayout.LayoutParams)content.LayoutParameters).SetMargins(0, (int)(DeviceDisplay.MainDisplayInfo.Height * 0.2), 0, 0);
                        break;

                    case ToastLocation.Middle:
                        // Middle sets no margins, so the content layout keeps whatever margins it
                        // already has.
                        layoutParams.Gravity = GravityFlags.Center;
                        break;

                    case ToastLocation.Bottom:
                        // Bottom uses a fixed bottom margin of 40 pixels.
                        layoutParams.Gravity = GravityFlags.Bottom | GravityFlags.CenterHorizontal;
                        ((FrameLayout.LayoutParams)content.LayoutParameters).SetMargins(0, 0, 0, 40);
                        break;
                    case ToastLocation.BelowMiddle:
                        // BelowMiddle anchors at the bottom like Bottom but lifts the content by
                        // 20% of the display height.
                        layoutParams.Gravity = GravityFlags.Bottom | GravityFlags.CenterHorizontal;
                        ((FrameLayout.LayoutParams)content.LayoutParameters).SetMargins(0, 0, 0, (int)(DeviceDisplay.MainDisplayInfo.Height * 0.2));
                        break;
                }

                // WrapContent makes the snackbar only as wide as its content, and the parameters
                // are assigned back so the view applies the changes.
                layoutParams.Width = ViewGroup.LayoutParams.WrapContent;
                snackbar.View.LayoutParameters = layoutParams;

                snackbar.View.SetPadding(10, 0, 10, 0);

                // NewDrawable().Mutate() gives this snackbar its own copy, so the colour filter
                // does not tint other users of the same drawable resource.
                var drawable = context.GetDrawable(Resource.Drawable.toastBackground).GetConstantState().NewDrawable().Mutate();
                // SrcAtop paints the colour only where the drawable is opaque, keeping its shape.
                drawable.SetColorFilter(AndroidX.Core.Graphics.BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat(global::Android.Graphics.Color.ParseColor(hexColor), AndroidX.Core.Graphics.BlendModeCompat.SrcAtop));
                content.Background = drawable;

                snackbar.View.SetForegroundGravity(GravityFlags.CenterHorizontal);
                // The outer view is made transparent so only the tinted content background is
                // visible.
                snackbar.View.SetBackgroundColor(global::Android.Graphics.Color.Transparent);

                var textView = (TextView)snackbar.View.FindViewById(Resource.Id.snackbar_text);
                textView.TextAlignment = TextAlignment.Center;
                // Long messages wrap to at most five lines.
                textView.SetMaxLines(5);
                textView.Gravity = GravityFlags.CenterHorizontal;

                snackbar.Show();
            }
            catch { }
        }
    }
}
