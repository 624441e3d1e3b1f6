// Stand-in for Xamarin.Forms (Xamarin.Forms.Core): colours, MessagingCenter, Device, and the registrations
// ([assembly: Dependency], [assembly: ExportRenderer], [assembly: ExportEffect]) read from the loaded assemblies.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public readonly record struct Color(double R, double G, double B, double A)
    {
        public static readonly Color White = new Color(1, 1, 1, 1);

        // #RRGGBB or #AARRGGBB
        public static Color FromHex(string hex)
        {
            // Xamarin.Forms also accepts three- and four-digit shorthand and returns a default
            // colour for bad input; this stub reads only six or eight digits and throws on text
            // that is not hex.
            hex = hex.TrimStart('#');
            uint value = Convert.ToUInt32(hex, 16) | (hex.Length == 6 ? 0xFF000000 : 0);
            return new Color((value >> 16 & 255) / 255.0, (value >> 8 & 255) / 255.0, (value & 255) / 255.0, (value >> 24) / 255.0);
        }
    }

    public static class Device
    {
        /// <summary>
        /// Runs the action at once on the calling thread, unlike Xamarin.Forms, which queues it for
        /// the main thread.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action) => action();
    }

    public static class MessagingCenter
    {
        static readonly List<(string Message, Type Sender, Action<object> Callback)> subscriptions = new List<(string, Type, Action<object>)>();

        /// <summary>
        /// The subscriber argument is ignored, unlike Xamarin.Forms, which keys subscriptions by it
        /// for Unsubscribe; here a subscription lasts for the process.
        /// </summary>
        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
            => subscriptions.Add((message, typeof(TSender), sender => { if (source == null || sender == source) callback((TSender)sender); }));

        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            foreach (var subscription in subscriptions.Where(s => s.Message == message && s.Sender == typeof(TSender)).ToList())
                subscription.Callback(sender);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class DependencyAttribute(Type implementorType) : Attribute
    {
        public Type Implementor { get; } = implementorType;
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute(Type handler, Type target) : Attribute
    {
        // the element type, and the renderer type that renders it
        public Type HandlerType { get; } = handler;
        public Type TargetType { get; } = target;
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportEffectAttribute(Type effectType, string uniqueName) : Attribute
    {
        public Type EffectType { get; } = effectType;
        public string UniqueName { get; } = uniqueName;
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResolutionGroupNameAttribute(string shortName) : Attribute
    {
        public string ShortName { get; } = shortName;
    }

    internal static class Registrar
    {
        internal static IEnumerable<(Assembly Assembly, T Attribute)> Find<T>() where T : Attribute
            => AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetCustomAttributes<T>().Select(x => (a, x)));
    }

    public static class DependencyService
    {
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static T Get<T>() where T : class
        {
            if (instances.TryGetValue(typeof(T), out var instance)) return (T)instance;
            var type = Registrar.Find<DependencyAttribute>().Select(x => x.Attribute.Implementor).FirstOrDefault(typeof(T).IsAssignableFrom);
            return type == null ? null : (T)(instances[typeof(T)] = Activator.CreateInstance(type));
        }
    }

    public interface IEffectControlProvider
    {
        void RegisterEffect(Effect effect);
    }

    public abstract class Effect
    {
        public Element Element { get; internal set; }
        public bool IsAttached { get; private set; }

        protected abstract void OnAttached();
        protected abstract void OnDetached();

        internal void SendAttached()
        {
            if (IsAttached) return;
            OnAttached();
            IsAttached = true;
        }

        internal void SendDetached()
        {
            if (!IsAttached) return;
            OnDetached();
            IsAttached = false;
        }

        internal virtual void SendOnElementPropertyChanged(PropertyChangedEventArgs args) { }

        // name is "ResolutionGroupName.ExportEffect name"; null when no assembly exports it
        public static Effect Resolve(string name)
        {
            // Xamarin.Forms returns a do-nothing effect for an unknown name rather than null.
            var export = Registrar.Find<ExportEffectAttribute>()
                .FirstOrDefault(x => x.Assembly.GetCustomAttribute<ResolutionGroupNameAttribute>()?.ShortName + "." + x.Attribute.UniqueName == name);
            return export.Attribute == null ? null : (Effect)Activator.CreateInstance(export.Attribute.EffectType);
        }
    }

    public abstract class PlatformEffect<TContainer, TControl> : Effect where TContainer : class where TControl : class
    {
        public TContainer Container { get; internal set; }
        public TControl Control { get; internal set; }

        protected virtual void OnElementPropertyChanged(PropertyChangedEventArgs args) { }

        internal override void SendOnElementPropertyChanged(PropertyChangedEventArgs args)
        {
            if (IsAttached) OnElementPropertyChanged(args);
        }
    }
}
