// Stand-in for Mono.Android's views and widgets: each keeps what is set on it (padding, layout, background,
// text, drawables, focus) and passes layout, draw, touch and key calls on as a device would.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags { CenterHorizontal = 1, Center = 17, Top = 48, Bottom = 80 }

    public enum TextAlignment { Inherit = 0, Center = 4 }

    public enum MotionEventActions { Down = 0, Up = 1 }

    public enum KeyEventActions { Down = 0, Up = 1 }

    public enum Keycode { Del = 67 }

    public class MotionEvent : Java.Lang.Object
    {
        float x;
        public MotionEventActions Action { get; private set; }

        public float GetX() => x;

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
            => new MotionEvent { Action = action, x = x };
    }

    public class KeyEvent(KeyEventActions action, Keycode code) : Java.Lang.Object
    {
        public KeyEventActions Action { get; } = action;
        public Keycode KeyCode { get; } = code;
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem GetItem(int index);
    }

    public class View(Context context) : Java.Lang.Object
    {
        IOnTouchListener touchListener;

        public Context Context { get; } = context;
        /// <summary>
        /// Ids default to 0 here, where Android uses NO_ID (-1), so FindViewById(0) matches any
        /// view without an id.
        /// </summary>
        public int Id { get; set; }
        public Drawable Background { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public GravityFlags ForegroundGravity { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public bool IsFocused { get; private set; }
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public void SetBackground(Drawable background) => Background = background;
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetForegroundGravity(GravityFlags gravity) => ForegroundGravity = gravity;
        public void SetPadding(int left, int top, int right, int bottom) => (PaddingLeft, PaddingTop, PaddingRight, PaddingBottom) = (left, top, right, bottom);
        // left to right: start is left
        public void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);
        /// <summary>
        /// This always succeeds here; Android returns false for a view that cannot take focus.
        /// </summary>
        public bool RequestFocus() => IsFocused = true;
        public void SetOnTouchListener(IOnTouchListener listener) => touchListener = listener;

        public void Layout(int left, int top, int right, int bottom)
        {
            bool changed = (Left, Top, Right, Bottom) != (left, top, right, bottom);
            (Left, Top, Right, Bottom) = (left, top, right, bottom);
            OnLayout(changed, left, top, right, bottom);
            // The event fires on every call, even when the bounds are unchanged; Android notifies
            // layout-change listeners only when a layout was needed.
            LayoutChange?.Invoke(this, new LayoutChangeEventArgs(left, top, right, bottom));
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        /// <summary>
        /// Only the children are drawn. Android's View.draw first draws the background and calls
        /// onDraw.
        /// </summary>
        public void Draw(Canvas canvas) => DispatchDraw(canvas);

        protected virtual void DispatchDraw(Canvas canvas) { }

        /// <summary>
        /// Without a listener, or when the listener returns false, nothing else handles the event
        /// here; Android then calls onTouchEvent.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) => touchListener?.OnTouch(this, e) ?? false;

        /// <summary>
        /// Always unhandled here; Android passes key events to key listeners and onKeyDown or
        /// onKeyUp.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e) => false;

        public virtual View FindViewById(int id) => Id == id ? this : null;

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class LayoutChangeEventArgs(int left, int top, int right, int bottom) : EventArgs
        {
            public int Left { get; } = left;
            public int Top { get; } = top;
            public int Right { get; } = right;
            public int Bottom { get; } = bottom;
        }
    }

    public class ViewGroup(Context context) : View(context)
    {
        readonly List<View> children = new List<View>();

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => children[index];
        /// <summary>
        /// This accepts a child that already has a parent, and it does not record the parent;
        /// Android throws in that case.
        /// </summary>
        public void AddView(View child) => children.Add(child);
        public void RemoveAllViews() => children.Clear();

        public override View FindViewById(int id) => base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);

        /// <summary>
        /// Every child draws onto the same canvas without translation; Android offsets and clips
        /// the canvas to each child's bounds.
        /// </summary>
        protected override void DispatchDraw(Canvas canvas) => children.ForEach(c => c.Draw(canvas));

        public class LayoutParams(int width, int height) : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2;
            public int Width { get; set; } = width;
            public int Height { get; set; } = height;
        }

        public class MarginLayoutParams(int width, int height) : LayoutParams(width, height)
        {
            public int LeftMargin { get; private set; }
            public int TopMargin { get; private set; }
            public int RightMargin { get; private set; }
            public int BottomMargin { get; private set; }

            public void SetMargins(int left, int top, int right, int bottom) => (LeftMargin, TopMargin, RightMargin, BottomMargin) = (left, top, right, bottom);
        }
    }
}

namespace Android.Widget
{
    public class FrameLayout(Context context) : ViewGroup(context)
    {
        public new class LayoutParams(int width, int height) : MarginLayoutParams(width, height)
        {
            public GravityFlags Gravity { get; set; }
        }
    }

    public class TextView(Context context) : View(context)
    {
        readonly Drawable[] compoundDrawables = new Drawable[4];

        public string Text { get; set; } = "";
        // in pixels
        public float TextSize { get; private set; }
        public int MaxLines { get; private set; } = int.MaxValue;
        public TextUtils.TruncateAt? Ellipsize { get; set; }
        public GravityFlags Gravity { get; set; }
        public InputTypes InputType { get; private set; }
        public ITransformationMethod TransformationMethod { get; set; }
        // the font's height, ascent to descent
        public int LineHeight => (int)Math.Round(TextSize * 1.17f);

        public int Length() => Text.Length;
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public void SetRawInputType(InputTypes type) => InputType = type;

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            var resources = Context.Resources;
            // Any unit other than Dip and Sp is taken as pixels here; Android scales points,
            // inches and millimetres by the screen's dpi.
            TextSize = size * unit switch
            {
                ComplexUnitType.Dip => resources.DisplayMetrics.Density,
                ComplexUnitType.Sp => resources.DisplayMetrics.Density * resources.Configuration.FontScale,
                _ => 1
            };
        }

        // left, top, right, bottom
        public Drawable[] GetCompoundDrawables() => (Drawable[])compoundDrawables.Clone();

        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom)
        {
            int[] ids = { start, top, end, bottom };
            for (int i = 0; i < ids.Length; i++)
            {
                var drawable = ids[i] == 0 ? null : Context.GetDrawable(ids[i]);
                drawable?.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
                compoundDrawables[i] = drawable;
            }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Background = new Drawable(); // the edit line
        }

        public int SelectionStart { get; private set; }

        public void SetSelection(int index) => SelectionStart = index;
    }

    public class Button(Context context) : TextView(context);

    public class SeekBar(Context context) : View(context)
    {
        public Drawable ProgressDrawable { get; set; } = new Drawable();
        public Drawable Thumb { get; private set; } = new Drawable();

        public void SetThumb(Drawable thumb) => Thumb = thumb;
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { ClassText = 1, ClassNumber = 2 }

    public interface ISpanned : Java.Lang.ICharSequence { }

    public interface IInputFilter
    {
        Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public static class TextUtils
    {
        public enum TruncateAt { Start, Middle, End, Marquee }
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod { }

    public class PasswordTransformationMethod : ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}
