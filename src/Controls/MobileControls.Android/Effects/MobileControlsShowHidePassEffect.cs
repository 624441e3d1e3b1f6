/*
 * Adds a show/hide toggle to a password entry on Android. An eye icon is drawn at the end of the
 * native EditText, and OnDrawableTouchListener switches the text between masked and plain when a
 * touch is released over that icon. A release anywhere else on the field focuses it and forces the
 * soft keyboard open. Element property changes reapply the end padding.
 */
using System;
using System.ComponentModel;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using MobileControls.Common.Utils;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportEffect(typeof(MobileControls.Android.Effects.MobileControlsShowHidePassEffect), "ShowHidePassEffect")]

namespace MobileControls.Android.Effects
{
    public class MobileControlsShowHidePassEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            this.ConfigureControl();
        }

        protected override void OnDetached()
        {

        }

        protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
        {
            try
            {
                if (Control != null)
                {
                    // Runs on every element property change, not only on attach, so the 60 px end
                    // padding is set again after each update.
                    Control.SetPaddingRelative(0, 0, 60, 0);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void ConfigureControl()
        {
            try
            {
                // The cast requires an EditText as the native control; any other control throws,
                // and the exception is logged.
                EditText editText = (EditText)Control;
                editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.ic_small_eye_slash, 0);
                editText.SetOnTouchListener(new OnDrawableTouchListener());
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "ConfigureControl", typeof(MobileControlsShowHidePassEffect).ToString());
            }
        }
    }

    public class OnDrawableTouchListener : Java.Lang.Object, View.IOnTouchListener
    {

        public bool OnTouch(View v, MotionEvent e)
        {
            if (v is EditText && e.Action == MotionEventActions.Up)
            {
                try
                {
                    EditText editText = (EditText)v;

                    // A release counts as an icon tap when its x is at or past the icon's left
                    // edge, which is taken as Right minus the right padding minus the width of
                    // compound drawable 2 (the right-hand one).
                    if (e.GetX() >= (editText.Right - editText.PaddingRight - editText.GetCompoundDrawables()[2].Bounds.Width()))
                    {
                        // A null TransformationMethod means the text is currently plain, so this
                        // branch masks it and shows the slashed eye. The else branch unmasks it
                        // and shows the open eye. Both branches put the cursor back at the end of
                        // the text.
                        if (editText.TransformationMethod == null)
                        {
                            editText.TransformationMethod = PasswordTransformationMethod.Instance;
                            editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.ic_small_eye_slash, 0);
                            editText.SetSelection(editText.Length());
                        }
                        else
                        {
                            editText.TransformationMethod = null;
                            editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.ic_small_eye, 0);
                            editText.SetSelection(editText.Length());
                        }

                        // Returning true consumes the icon tap so the EditText does not also
                        // handle it; every other touch falls through to return false and gets
                        // normal handling.
                        return true;
                    }

                    ShowKeyboard(v);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, "OnTouch", typeof(MobileControlsShowHidePassEffect).ToString());
                }

            }

            return false;
        }

        public static void ShowKeyboard(View pView)
        {
            // Focus is requested first so that the keyboard has a view to target before both
            // Forced calls are made.
            pView.RequestFocus();

            var inputManager = global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.InputMethodService) as global::Android.Views.InputMethods.InputMethodManager;
            inputManager.ShowSoftInput(pView, global::Android.Views.InputMethods.ShowFlags.Forced);
            inputManager.ToggleSoftInput(global::Android.Views.InputMethods.ShowFlags.Forced, global::Android.Views.InputMethods.HideSoftInputFlags.ImplicitOnly);
        }
    }
}
