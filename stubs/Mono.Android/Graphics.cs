// Stand-in for Mono.Android's graphics: colours, paints, shaders, colour filters, drawables keeping what is set
// on them, and a canvas that keeps what is drawn on it instead of rasterising it.
using System;
using System.Collections.Generic;
using Android.Graphics.Drawables.Shapes;

namespace Android.Graphics
{
    public readonly record struct Color(byte A, byte R, byte G, byte B)
    {
        public static readonly Color Transparent = new Color(0, 0, 0, 0);

        // #RRGGBB or #AARRGGBB
        public static Color ParseColor(string colorString)
        {
            // Only the two hex forms parse here; Android's Color.parseColor also accepts colour
            // names such as red.
            if (colorString?.Length is not (7 or 9) || colorString[0] != '#')
                throw new ArgumentException("Unknown color: " + colorString);
            uint value = Convert.ToUInt32(colorString.Substring(1), 16) | (colorString.Length == 7 ? 0xFF000000 : 0);
            return new Color((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }
    }

    public class Rect(int left, int top, int right, int bottom)
    {
        public int Left { get; } = left;
        public int Top { get; } = top;
        public int Right { get; } = right;
        public int Bottom { get; } = bottom;

        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }

    public class Canvas(int width, int height)
    {
        public Rect ClipBounds => new Rect(0, 0, width, height);
        public List<Paint> Paints { get; } = new List<Paint>();
        public List<(float X, float Y, float Radius, Paint Paint)> Circles { get; } = new List<(float, float, float, Paint)>();

        public void DrawPaint(Paint paint) => Paints.Add(paint);
        public void DrawCircle(float cx, float cy, float radius, Paint paint) => Circles.Add((cx, cy, radius, paint));
    }

    public class Paint
    {
        Style style;

        public enum Style { Fill, Stroke, FillAndStroke }

        public Color Color { get; set; }
        public bool AntiAlias { get; set; }
        public bool Dither { get; set; }
        public Shader Shader { get; private set; }

        public void SetStyle(Style style) => this.style = style;
        public Style GetStyle() => style;
        public Shader SetShader(Shader shader) => Shader = shader;
    }

    public class Shader
    {
        public enum TileMode { Clamp, Repeat, Mirror }
    }

    public class LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, Shader.TileMode tile) : Shader
    {
        public (float X0, float Y0, float X1, float Y1) Line { get; } = (x0, y0, x1, y1);
        public Color Color0 { get; } = color0;
        public Color Color1 { get; } = color1;
        public TileMode Tile { get; } = tile;
    }

    public class PorterDuff
    {
        public enum Mode { SrcIn, SrcAtop }
    }

    public class ColorFilter { }

    public class PorterDuffColorFilter(Color color, PorterDuff.Mode mode) : ColorFilter
    {
        public Color Color { get; } = color;
        public PorterDuff.Mode Mode { get; } = mode;
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        // the drawable resource it was loaded from, 0 when made in code
        public int ResourceId { get; init; }
        public Rect Bounds { get; private set; } = new Rect(0, 0, 0, 0);
        public ColorFilter ColorFilter { get; private set; }
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public virtual int Opacity => -3;

        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
        public virtual void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => SetColorFilter(new PorterDuffColorFilter(color, mode));
        public virtual void SetAlpha(int alpha) { }
        public virtual void Draw(Canvas canvas) { }
        public void InvalidateSelf() { }
        public Drawable Mutate() => this;
        /// <summary>
        /// Android's base Drawable returns null here; this stub always returns a state whose
        /// NewDrawable makes a plain Drawable with the same ResourceId.
        /// </summary>
        public ConstantState GetConstantState() => new ConstantState(ResourceId);

        public class ConstantState(int resourceId)
        {
            public Drawable NewDrawable() => new Drawable { ResourceId = resourceId };
        }
    }

    public enum ShapeType { Rectangle, Oval }

    public class GradientDrawable : Drawable
    {
        public ShapeType Shape { get; private set; }
        public float CornerRadius { get; private set; }
        public Color Color { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }

        public void SetShape(ShapeType shape) => Shape = shape;
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        public void SetColor(Color color) => Color = color;
        public void SetStroke(int width, Color color) => (StrokeWidth, StrokeColor) = (width, color);
    }

    public class ColorDrawable(Color color) : Drawable
    {
        public Color Color { get; } = color;
    }

    public class ShapeDrawable(Shape shape) : Drawable
    {
        int width = -1, height = -1;

        public Shape Shape { get; } = shape;
        public override int IntrinsicWidth => width;
        public override int IntrinsicHeight => height;

        public void SetIntrinsicWidth(int width) => this.width = width;
        public void SetIntrinsicHeight(int height) => this.height = height;
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public class Shape { }

    public class OvalShape : Shape { }
}
