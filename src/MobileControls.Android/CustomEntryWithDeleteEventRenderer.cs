/*
 * Android renderer for CustomEntryWithDeleteEvent that asks for a numeric keyboard and tells the
 * element when backspace is pressed on a blank field. Two paths call the element's
 * OnBackspacePressed. The first is a Del key-down seen in DispatchKeyEvent while the native text
 * is empty or whitespace. The second is FilterFormatted, when the incoming source text is blank.
 * Both paths cast Element to CustomEntryWithDeleteEvent, so they rely on the renderer being
 * attached only to that control type, which the ExportRenderer attribute arranges.
 */
using Android.Content;
using Android.Text;
using MobileControls.Controls;
using MobileControls.Droid.Renderers;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CustomEntryWithDeleteEvent), typeof(CustomEntryWithDeleteEventRenderer))]

namespace MobileControls.Droid.Renderers
{
    public class CustomEntryWithDeleteEventRenderer : EntryRenderer, IInputFilter
    {
        public CustomEntryWithDeleteEventRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
                return;

            // Only the raw input type is changed, so the soft keyboard offers digits; the step is
            // skipped while no native control exists.
            Control.SetRawInputType(InputTypes.ClassNumber);
        }

        public override bool DispatchKeyEvent(global::Android.Views.KeyEvent e)
        {
            if (e.Action == global::Android.Views.KeyEventActions.Down)
            {
                if (e.KeyCode == global::Android.Views.Keycode.Del)
                {
                    // A backspace on a field that still has text is not reported; either way the
                    // key is passed on to the base handler afterwards.
                    if (string.IsNullOrWhiteSpace(Control.Text)) { 
                        var el = (CustomEntryWithDeleteEvent)Element;
                        el.OnBackspacePressed();
                    }
                }
            }

            return base.DispatchKeyEvent(e);
        }

        /// <summary>
        /// A blank source means nothing is being inserted, as when a deletion replaces the dest
        /// range with empty text; returning source unchanged accepts the edit as given.
        /// </summary>
        Java.Lang.ICharSequence IInputFilter.FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            //Detect when the backspace button is pressed while in the MaxLength input validation
            if (string.IsNullOrWhiteSpace(source.ToString()))
            {
                var el = (CustomEntryWithDeleteEvent)Element;
                el.OnBackspacePressed();
            }
            return source;
        }
    }
}
