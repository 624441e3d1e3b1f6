/*
 * Base renderer for popup pages from the Rg.Plugins.Popup library. It passes touch events on
 * unchanged, but any exception thrown during dispatch becomes a false result, meaning the event is
 * treated as not handled.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Rg.Plugins.Popup.Droid.Renderers;

namespace MobileControls.Android.Renderers
{
    public class MobileControlsBasePopupPageRenderer : PopupPageRenderer
    {
        public MobileControlsBasePopupPageRenderer(Context context) : base(context) { }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            try
            {
                return base.DispatchTouchEvent(e);
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
