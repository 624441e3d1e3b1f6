/*
 * Keeps the app's activity and Application for the rest of the library, and lets LandscapePage
 * lock the screen orientation through MessagingCenter. Init must run once the first activity
 * exists. It stores both references and subscribes that activity to the "setLandscape" and
 * "setPortrait" messages, each of which sets RequestedOrientation on the activity captured in that
 * call.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using MobileControls.Controls;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MobileControls.Android
{
    public static class MobileControls
    {
        /// <summary>
        /// Set only by Init and null until it has run.
        /// </summary>
        public static global::Android.App.Application Application { get; private set; }

        public static FormsAppCompatActivity MainActivity { get; private set; }

        /// <summary>
        /// Initializes MobileControls.Android
        /// <para>Should be called in the OnCreate method of the first screen opened</para>
        /// </summary>
        /// <param name="mainActivity">MainActivity</param>
        public static void Init(FormsAppCompatActivity mainActivity)
        {
            MainActivity = mainActivity;
            Application = mainActivity.Application;

            // The activity is the subscriber, so the handler is tied to that activity's
            // registration rather than to the static class.
            MessagingCenter.Subscribe<LandscapePage>(mainActivity, "setLandscape", (sender) => {
                mainActivity.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Landscape;
            });

            MessagingCenter.Subscribe<LandscapePage>(mainActivity, "setPortrait", (sender) => {
                mainActivity.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;
            });
        }
    }
}
