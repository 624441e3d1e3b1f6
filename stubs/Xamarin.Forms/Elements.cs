// Stand-in for Xamarin.Forms (Xamarin.Forms.Core): bindable objects, elements, pages and the controls
// that MobileControls uses, keeping their values and raising PropertyChanged, SizeChanged, Appearing and Disappearing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public sealed class BindableProperty
    {
        public string PropertyName { get; private init; }
        public object DefaultValue { get; private init; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null)
            => new BindableProperty { PropertyName = propertyName, DefaultValue = defaultValue ?? (returnType.IsValueType ? Activator.CreateInstance(returnType) : null) };
    }

    public class BindableObject : INotifyPropertyChanged
    {
        readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
        public event PropertyChangedEventHandler PropertyChanged;

        public object GetValue(BindableProperty property) => values.TryGetValue(property, out var value) ? value : property.DefaultValue;

        public void SetValue(BindableProperty property, object value)
        {
            if (Equals(GetValue(property), value)) return;
            values[property] = value;
            OnPropertyChanged(property.PropertyName);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public class Element : BindableObject
    {
        readonly ObservableCollection<Effect> effects = new ObservableCollection<Effect>();
        IEffectControlProvider effectControlProvider;

        public Element()
        {
            effects.CollectionChanged += (sender, e) =>
            {
                foreach (Effect effect in e.OldItems ?? Array.Empty<Effect>()) effect.SendDetached();
                foreach (Effect effect in e.NewItems ?? Array.Empty<Effect>()) Attach(effect);
            };
        }

        public IList<Effect> Effects => effects;

        // Set by the platform's renderer: effects attach to its native views while it is set.
        public IEffectControlProvider EffectControlProvider
        {
            get => effectControlProvider;
            set
            {
                foreach (var effect in effects) effect.SendDetached();
                effectControlProvider = value;
                foreach (var effect in effects) Attach(effect);
            }
        }

        void Attach(Effect effect)
        {
            if (effectControlProvider == null) return;
            effect.Element = this;
            effectControlProvider.RegisterEffect(effect);
            effect.SendAttached();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            foreach (var effect in effects.ToList()) effect.SendOnElementPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }

    public readonly record struct Rectangle(double X, double Y, double Width, double Height);

    public readonly record struct Thickness(double Left, double Top, double Right, double Bottom)
    {
        public double HorizontalThickness => Left + Right;
        public double VerticalThickness => Top + Bottom;
    }

    [Flags]
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }

    public class VisualElement : Element
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Width { get; private set; } = -1;
        public double Height { get; private set; } = -1;
        public event EventHandler SizeChanged;

        public void Layout(Rectangle bounds)
        {
            bool sizeChanged = Width != bounds.Width || Height != bounds.Height;
            (X, Y, Width, Height) = (bounds.X, bounds.Y, bounds.Width, bounds.Height);
            // Xamarin.Forms also raises PropertyChanged for X and Y when the bounds move; this
            // stub raises nothing for a move that keeps the size, and only Width and Height
            // otherwise.
            if (!sizeChanged) return;
            OnPropertyChanged(nameof(Width));
            OnPropertyChanged(nameof(Height));
            SizeChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class View : VisualElement { }

    /// <summary>
    /// These are plain properties in this stub, unlike Xamarin.Forms, where they are bindable;
    /// setting them here raises no PropertyChanged, so attached effects are not told of the change.
    /// </summary>
    public class Button : View
    {
        public double FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public Thickness Padding { get; set; }
        public int CornerRadius { get; set; }
    }

    public class Entry : View
    {
        public bool IsPassword { get; set; }
    }

    public class TimePicker : View
    {
        public FontAttributes FontAttributes { get; set; }
    }

    public class Slider : View { }

    public class Page : VisualElement
    {
        public string Title { get; set; }
        public event EventHandler Appearing, Disappearing;

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }

        /// <summary>
        /// Xamarin.Forms ignores a repeated SendAppearing until the page has disappeared; this stub
        /// runs OnAppearing and raises Appearing on every call.
        /// </summary>
        public void SendAppearing()
        {
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
        }

        public void SendDisappearing()
        {
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ContentPage : Page { }

    public class TabbedPage : Page
    {
        public IList<Page> Children { get; } = new List<Page>();
    }

    public class Application
    {
        public Page MainPage { get; set; }
    }
}

namespace Xamarin.Forms.PlatformConfiguration.AndroidSpecific
{
    public enum ToolbarPlacement { Default, Top, Bottom }

    public static class TabbedPage
    {
        public static readonly BindableProperty ToolbarPlacementProperty = BindableProperty.Create("ToolbarPlacement", typeof(ToolbarPlacement), typeof(TabbedPage));

        public static void SetToolbarPlacement(BindableObject element, ToolbarPlacement value) => element.SetValue(ToolbarPlacementProperty, value);
        public static ToolbarPlacement GetToolbarPlacement(BindableObject element) => (ToolbarPlacement)element.GetValue(ToolbarPlacementProperty);
    }
}

namespace Rg.Plugins.Popup.Pages
{
    // Stand-in for Rg.Plugins.Popup's page: a content page shown as a popup.
    public class PopupPage : Xamarin.Forms.ContentPage { }
}
