// Stand-in for Xamarin.Forms.Platform.Android (and Rg.Plugins.Popup's page renderer): the activity that loads
// the Forms app, renderers created from [assembly: ExportRenderer], and effects attached to the native views.
using System;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using AButton = Android.Widget.Button;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;
using TabbedPageSpecific = Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage;

// the platform's own renderer for an entry that no app renderer is exported for
[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Entry), typeof(Xamarin.Forms.Platform.Android.EntryRenderer))]

namespace Xamarin.Forms.Platform.Android
{
    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) => new AColor(ToByte(self.A), ToByte(self.R), ToByte(self.G), ToByte(self.B));

        static byte ToByte(double value) => (byte)Math.Round(value * 255);
    }

    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle) => Context = activity;
    }

    public class FormsAppCompatActivity : Activity
    {
        // Renders the app's main page into the content view.
        protected void LoadApplication(Application application)
        {
            SetContentView(Platform.CreateRendererWithContext(application.MainPage, this).View);
            application.MainPage.SendAppearing();
        }
    }

    public static class Platform
    {
        // The renderer exported for the element's type, or else for its nearest base type; null when none is.
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var exports = Registrar.Find<ExportRendererAttribute>().Select(x => x.Attribute).ToList();
            for (var type = element.GetType(); type != null; type = type.BaseType)
            {
                var export = exports.FirstOrDefault(x => x.HandlerType == type);
                if (export == null) continue;
                var renderer = (IVisualElementRenderer)Activator.CreateInstance(export.TargetType, context);
                renderer.SetElement(element);
                return renderer;
            }
            return null;
        }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement>(TElement oldElement, TElement newElement) : EventArgs where TElement : Element
    {
        public TElement OldElement { get; } = oldElement;
        public TElement NewElement { get; } = newElement;
    }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView> { }

    public abstract class VisualElementRenderer<TElement>(Context context) : ViewGroup(context), IVisualElementRenderer, IEffectControlProvider where TElement : VisualElement
    {
        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public AView View => this;
        public ViewGroup ViewGroup => this;
        internal virtual AView EffectControl => this;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Unsubscribe();
            Element = (TElement)element;
            Element.PropertyChanged += OnElementPropertyChanged;
            Element.SizeChanged += OnElementSizeChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
            Element.EffectControlProvider = this;
        }

        void Unsubscribe()
        {
            if (Element == null) return;
            Element.PropertyChanged -= OnElementPropertyChanged;
            Element.SizeChanged -= OnElementSizeChanged;
            Element.EffectControlProvider = null;
        }

        // lays this view out where the element was laid out, in pixels
        void OnElementSizeChanged(object sender, EventArgs e)
        {
            float density = Context.Resources.DisplayMetrics.Density;
            Layout((int)(Element.X * density), (int)(Element.Y * density), (int)((Element.X + Element.Width) * density), (int)((Element.Y + Element.Height) * density));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect)
                (platformEffect.Container, platformEffect.Control) = (this, EffectControl);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Unsubscribe();
            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView>(Context context) : VisualElementRenderer<TView>(context) where TView : View where TNativeView : AView
    {
        public TNativeView Control { get; private set; }
        internal override AView EffectControl => Control;

        protected virtual TNativeView CreateNativeControl() => (TNativeView)Activator.CreateInstance(typeof(TNativeView), Context);

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (Control == null && e.NewElement != null) SetNativeControl(CreateNativeControl());
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => Control?.Layout(0, 0, r - l, b - t);
    }

    public class ButtonRenderer(Context context) : ViewRenderer<Button, AButton>(context);

    public class TimePickerRenderer(Context context) : ViewRenderer<TimePicker, EditText>(context);

    public class SliderRenderer(Context context) : ViewRenderer<Slider, SeekBar>(context);

    public class EntryRenderer(Context context) : ViewRenderer<Entry, EditText>(context)
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement?.IsPassword == true) Control.TransformationMethod = PasswordTransformationMethod.Instance;
        }
    }

    public class PageRenderer(Context context) : VisualElementRenderer<Page>(context);
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class TabbedPageRenderer(Context context) : VisualElementRenderer<TabbedPage>(context)
    {
        // Tabs at the bottom: a BottomNavigationView with a menu item a page.
        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            // Only bottom placement produces anything here, and only a navigation bar. The
            // AppCompat renderer also hosts the child pages, and for top placement it builds tabs,
            // whereas this stub adds nothing.
            if (e.NewElement == null || TabbedPageSpecific.GetToolbarPlacement(e.NewElement) != ToolbarPlacement.Bottom) return;
            var bottomNavigation = new BottomNavigationView(Context);
            for (int i = 0; i < e.NewElement.Children.Count; i++)
                bottomNavigation.Menu.Add(0, i, 0, e.NewElement.Children[i].Title);
            AddView(bottomNavigation);
        }
    }
}

namespace Rg.Plugins.Popup.Droid.Renderers
{
    public class PopupPageRenderer(Context context) : Xamarin.Forms.Platform.Android.PageRenderer(context);
}
