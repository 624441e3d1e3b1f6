/*
 * Tests the library's custom renderers through MainActivity.Render, which sets density and font
 * scale before the platform creates the renderer. Each test then lays out or changes the Forms
 * element and checks the native control, a drawing on a test canvas, or its bottom navigation
 * view. A view's pixel values are its layout in dp multiplied by the density.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Text;
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using MobileControls.Android.Renderers;
using MobileControls.Controls;
using MobileControls.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Color = Android.Graphics.Color;
using View = Android.Views.View;

namespace MobileControls.Tests
{
    public class RendererTests
    {
        [Theory]
        [InlineData(2f, 21)]
        [InlineData(0.5f, 11.9)]
        public void RoundedButtonScalesItsTextWithinBounds(float fontScale, double fontSize)
        {
            var button = new RoundedButton { FontAttributes = FontAttributes.Bold, Padding = new Thickness(1, 2, 3, 4) };
            // At density 2 the control's TextSize in pixels is twice the button's FontSize. Font
            // scales of 2 and 0.5 are expected to give 21 and 11.9, so the size is kept within
            // limits rather than scaled freely.
            var control = MainActivity.Render<RoundedButtonRenderer>(button, 2, fontScale).Control;

            Assert.Equal(fontSize, button.FontSize, 4);
            Assert.Equal(fontSize * 2, control.TextSize, 4);
            Assert.Equal(FontAttributes.Bold, button.FontAttributes);
            // Padding reaches the control unchanged, in pixels, and is not scaled by density.
            Assert.Equal((1, 2, 3, 4), (control.PaddingLeft, control.PaddingTop, control.PaddingRight, control.PaddingBottom));
        }

        [Fact]
        public void RoundedButtonRoundsAndFitsItsTextOnResize()
        {
            var button = new RoundedButton();
            var control = MainActivity.Render<RoundedButtonRenderer>(button).Control;

            button.Layout(new Rectangle(0, 0, 200, 50));

            // At a height of 50 the expected corner radius is 50, and the text is limited to three
            // lines, ending in an ellipsis.
            Assert.Equal(50, button.CornerRadius);
            Assert.Equal((3, TextUtils.TruncateAt.End), (control.MaxLines, control.Ellipsize));
        }

        [Fact]
        public void BackspaceOnAnEmptyEntryRaisesItsEvent()
        {
            var entry = new CustomEntryWithDeleteEvent();
            int raised = 0;
            entry.BackspacePressed += (sender, e) => raised++;
            var renderer = MainActivity.Render<CustomEntryWithDeleteEventRenderer>(entry);
            var backspace = new KeyEvent(KeyEventActions.Down, Keycode.Del);

            // The entry is expected to accept numbers only.
            Assert.Equal(InputTypes.ClassNumber, renderer.Control.InputType);
            renderer.Control.Text = "4";
            // With text present, backspace does not raise the event; it is raised only once the
            // text is empty.
            renderer.DispatchKeyEvent(backspace);
            Assert.Equal(0, raised);
            renderer.Control.Text = "";
            renderer.DispatchKeyEvent(backspace);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void TimePickerHasNoBackgroundAndSmallText()
        {
            var picker = new TimePicker { FontAttributes = FontAttributes.Bold };
            var control = MainActivity.Render<BorderlessTimePickerRenderer>(picker, 2, 1.5f).Control;

            Assert.Null(control.Background);
            // TextSize is in pixels, after both density 2 and font scale 1.5 are applied.
            Assert.Equal(42, control.TextSize);
            Assert.Equal(FontAttributes.Bold, picker.FontAttributes);
        }

        [Fact]
        public void SliderHasARoundTintedThumb()
        {
            var control = MainActivity.Render<CustomSliderRenderer>(new Slider()).Control;

            var thumb = Assert.IsType<ShapeDrawable>(control.Thumb);
            Assert.IsType<OvalShape>(thumb.Shape);
            Assert.Equal((50, 50), (thumb.IntrinsicWidth, thumb.IntrinsicHeight));
            // The same tint colour and SrcIn mode are expected on both the thumb and the progress
            // track.
            foreach (var drawable in new[] { control.Thumb, control.ProgressDrawable })
            {
                var tint = (PorterDuffColorFilter)drawable.ColorFilter;
                Assert.Equal((Color.ParseColor("#C81C5D"), PorterDuff.Mode.SrcIn), (tint.Color, tint.Mode));
            }
        }

        [Theory]
        [InlineData(typeof(GradientContentPage))]
        [InlineData(typeof(GradientPopupPage))]
        public void GradientPageIsDrawnWithItsColours(Type pageType)
        {
            var page = (Page)Activator.CreateInstance(pageType);
            // dynamic lets one test set StartColor and EndColor on either page type, since the two
            // types share no declared base that has these colours.
            dynamic colours = page;
            (colours.StartColor, colours.EndColor) = (Xamarin.Forms.Color.FromHex("#FF0000"), Xamarin.Forms.Color.FromHex("#0000FF"));
            var renderer = MainActivity.Render<View>(page, 2);
            // A 100 by 200 dp layout at density 2 fills the 200 by 400 pixel canvas.
            page.Layout(new Rectangle(0, 0, 100, 200));
            var canvas = new Canvas(200, 400);

            renderer.Draw(canvas);
            colours.StartColor = Xamarin.Forms.Color.FromHex("#00FF00");
            // Drawing again after the colour change is expected to use the new start colour, so
            // the renderer reads the colours each time it draws.
            renderer.Draw(canvas);

            var first = (LinearGradient)canvas.Paints[0].Shader;
            // The gradient runs from (0, 400), the bottom left, to (200, 0), the top right.
            Assert.Equal((0f, 400f, 200f, 0f), first.Line);
            Assert.Equal((Color.ParseColor("#FF0000"), Color.ParseColor("#0000FF")), (first.Color0, first.Color1));
            Assert.Equal(Color.ParseColor("#00FF00"), ((LinearGradient)canvas.Paints[1].Shader).Color0);
        }

        [Fact]
        public void GradientPopupPageSwallowsTouchErrors()
        {
            var renderer = MainActivity.Render<View>(new GradientPopupPage());
            renderer.SetOnTouchListener(new FailingTouchListener());

            // The listener throws, yet the dispatch is expected to return false rather than let
            // the exception escape.
            Assert.False(renderer.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 1, 1, 0)));
        }

        class FailingTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            /// <summary>
            /// The listener inherits Java.Lang.Object so that it can be passed as an Android
            /// listener.
            /// </summary>
            public bool OnTouch(View v, MotionEvent e) => throw new InvalidOperationException();
        }

        [Fact]
        public void BottomTabbedPageBadgesItsTabWhileNotificationsAreUnread()
        {
            var page = new BottomTabbedPage { TabIndexForNotificationIcon = 1, HasUnreadNotifications = true, Children = { new ContentPage(), new ContentPage() } };
            // The renderer's first child is the bottom navigation view.
            var navigation = (BottomNavigationView)MainActivity.Render<BottomNavTabPageRenderer>(page).GetChildAt(0);

            // Only the tab at TabIndexForNotificationIcon gets a badge, and the badge is removed
            // once HasUnreadNotifications is false.
            Assert.Null(navigation.GetBadge(0));
            Assert.NotNull(navigation.GetBadge(1));
            page.HasUnreadNotifications = false;
            Assert.Null(navigation.GetBadge(1));
        }

        [Theory]
        [InlineData(1.0f, NavigationBarView.LabelVisibilityLabeled)]
        [InlineData(1.3f, NavigationBarView.LabelVisibilitySelected)]
        public void BottomTabbedPageLabelsFollowTheFontScale(float fontScale, int labelVisibility)
        {
            var page = new BottomTabbedPage { Children = { new ContentPage() } };
            var renderer = MainActivity.Render<BottomNavTabPageRenderer>(page, 1, fontScale);

            // Layout triggers the label setup: a font scale of 1.3 shows only the selected tab's
            // label, while 1.0 labels every tab.
            page.Layout(new Rectangle(0, 0, 360, 640));

            Assert.Equal(labelVisibility, ((BottomNavigationView)renderer.GetChildAt(0)).LabelVisibilityMode);
        }
    }
}
