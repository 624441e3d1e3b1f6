/*
 * Drawable that paints a filled, anti-aliased circle in the top-right of its canvas as a badge.
 * Nothing is drawn until SetVisible(true) is called, and each SetVisible call requests a redraw.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using System;

namespace MobileControls.Android.Renderers.Utils
{
    public class BadgeDrawable : Drawable
    {
        readonly Paint mBadgePaint;
        bool mWillDraw = false;

        public BadgeDrawable(Context context)
        {
            mBadgePaint = new Paint()
            {
                Color = Color.ParseColor("#E43E5C"),
                AntiAlias = true
            };
            mBadgePaint.SetStyle(Paint.Style.Fill);
        }

        public override int Opacity
        {
            get { return 100; }
        }

        public override void Draw(Canvas canvas)
        {
            if (!mWillDraw)
            {
                return;
            }

            // Size comes from the canvas clip, not from the drawable's own Bounds.
            Rect bounds = canvas.ClipBounds;
            float width = bounds.Right - bounds.Left;
            float height = bounds.Bottom - bounds.Top;

            // Position the badge in the top-right quadrant of the icon.
            float radius = (Math.Min(width, height) / 2 - 10) / 2;
            // For example, a 96 by 96 clip gives radius (48 - 10) / 2 = 19 and centre (77, 19), so
            // the circle touches the top and right edges.
            float centerX = width - radius;

            float centerY = radius;

            canvas.DrawCircle(centerX, centerY, radius, mBadgePaint);
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public void SetVisible(bool visible)
        {
            mWillDraw = visible;
            InvalidateSelf();
        }
    }
}
