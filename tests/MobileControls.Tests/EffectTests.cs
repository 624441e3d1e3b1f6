/*
 * Tests the library's entry effects and its badge drawable on rendered Android controls. Effects
 * are resolved by name and added to, or removed from, a Forms entry after the entry has been
 * rendered. The border test shows that removing an effect puts back the exact background object
 * the control had before.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using MobileControls.Android.Renderers.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Color = Android.Graphics.Color;

namespace MobileControls.Tests
{
    public class EffectTests
    {
        [Fact]
        public void BorderEffectRoundsTheBackgroundWhileAttached()
        {
            var entry = new Entry();
            // The entry is rendered at density 2.
            var control = MainActivity.Render<EntryRenderer>(entry, 2).Control;
            var original = control.Background;

            entry.Effects.Add(Effect.Resolve("MobileControls.BorderEffect"));
            var border = Assert.IsType<GradientDrawable>(control.Background);
            Assert.Equal((ShapeType.Rectangle, 50f, Color.ParseColor("#FFFFFF")), (border.Shape, border.CornerRadius, border.Color));
            Assert.Equal((2, Color.ParseColor("#C81C5D")), (border.StrokeWidth, border.StrokeColor));

            entry.Effects.RemoveAt(0);
            // Assert.Same checks that the original drawable object itself is restored, not a copy.
            Assert.Same(original, control.Background);
        }

        [Fact]
        public void PasswordEffectTogglesMaskingFromItsIcon()
        {
            var entry = new Entry { IsPassword = true, Effects = { Effect.Resolve("MobileControls.ShowHidePassEffect") } };
            var control = MainActivity.Render<EntryRenderer>(entry).Control;
            control.Text = "secret";
            MotionEvent Release(float x) => MotionEvent.Obtain(0, 0, MotionEventActions.Up, x, 10, 0);
            // Index 2 of the compound drawables is the right-hand (end) icon.
            int Icon() => control.GetCompoundDrawables()[2].ResourceId;

            Assert.Equal(Android.Resource.Drawable.ic_small_eye_slash, Icon());
            entry.Layout(new Rectangle(0, 0, 300, 40));
            // A 300 by 40 layout is expected to reserve 60 pixels on the right for the icon.
            Assert.Equal(60, control.PaddingRight);

            Assert.True(control.DispatchTouchEvent(Release(control.Right)));
            // Unmasking removes the transformation and puts the cursor at 6, the length of
            // "secret".
            Assert.Equal((null, Android.Resource.Drawable.ic_small_eye, 6), (control.TransformationMethod, Icon(), control.SelectionStart));
            Assert.True(control.DispatchTouchEvent(Release(control.Right)));
            Assert.Equal((PasswordTransformationMethod.Instance, Android.Resource.Drawable.ic_small_eye_slash), (control.TransformationMethod, Icon()));

            // A tap at x = 0 is away from the icon, so the effect does not handle it. After the
            // taps, the entry is expected to be focused, with the keyboard shown for it.
            Assert.False(control.DispatchTouchEvent(Release(0)));
            var keyboard = (InputMethodManager)control.Context.GetSystemService(Context.InputMethodService);
            Assert.True(control.IsFocused && keyboard.IsSoftInputShown && keyboard.ServedView == control);
        }

        [Fact]
        public void BadgeDrawsADotInTheTopRightWhileVisible()
        {
            var badge = new BadgeDrawable(MainActivity.Start());
            var canvas = new Canvas(100, 60);

            badge.Draw(canvas);
            // A badge that is not visible draws no circle.
            Assert.Empty(canvas.Circles);

            badge.SetVisible(true);
            badge.Draw(canvas);
            var dot = Assert.Single(canvas.Circles);
            // On a 100 by 60 canvas, the dot of radius 10 is centred at (90, 10), one radius in
            // from the top and right edges.
            Assert.Equal((90f, 10f, 10f, Color.ParseColor("#E43E5C")), (dot.X, dot.Y, dot.Radius, dot.Paint.Color));
        }
    }
}
