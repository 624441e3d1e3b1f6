/*
 * Renders BottomTabbedPage on Android through the AppCompat tabbed page renderer and customises
 * its Material bottom navigation bar. When a page is attached, it searches its own view tree for
 * the BottomNavigationView and stores it in bNav. It then adds or removes a badge on the tab at
 * TabIndexForNotificationIcon according to HasUnreadNotifications, and subscribes to tab
 * reselection. Later HasUnreadNotifications changes update the badge on the main thread. Each
 * layout pass picks the label mode from the system font scale, and disposal unsubscribes the
 * handler.
 */
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using MobileControls.Android.Renderers.Utils;
using MobileControls.Common.Utils;

using MobileControls.Controls;
using System;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Linq;
using Google.Android.Material.Badge;
using static Google.Android.Material.BottomNavigation.BottomNavigationView;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(BottomTabbedPage), typeof(MobileControls.Android.Renderers.BottomNavTabPageRenderer))]

namespace MobileControls.Android.Renderers
{
    public class BottomNavTabPageRenderer : Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer
    {
        /// <summary>
        /// Holds the bar found in the view tree. If none is found it stays null, and the badge and
        /// event steps all return or skip.
        /// </summary>
        BottomNavigationView bNav;
        private bool _disposed = false;
        int Badge;

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);

            try
            {
                if (e.NewElement != null)
                {
                    List<View> viewList = GetAllChildViews(this.ViewGroup);
                    // SingleOrDefault throws if the tree holds more than one BottomNavigationView;
                    // the outer catch then takes the exception and the remaining setup is skipped.
                    BottomNavigationView bottomNavigationView = viewList.SingleOrDefault(x => x is BottomNavigationView) as BottomNavigationView;
                    if (bottomNavigationView != null)
                    {
                        bNav = bottomNavigationView;
                    }
                }

                #region Nav Bar Notification Icon Logics
                try
                {
                    // The inner try stops a badge error, such as a tab index outside the menu,
                    // from skipping the event wiring below. Its return statements still exit the
                    // whole method, not just this block.
                    if (e.NewElement == null)
                        return;
                    BottomTabbedPage page = (BottomTabbedPage)e.NewElement;
                    if (page == null || bNav == null)
                        return;

                    // GetItem takes a menu position, so TabIndexForNotificationIcon is a
                    // zero-based tab position; the badge itself is keyed by the item's ItemId.
                    IMenuItem item = bNav.Menu.GetItem(page.TabIndexForNotificationIcon);

                    // GetOrCreateBadge reuses an existing badge, so repeated true values keep a
                    // single badge; with no number set it is drawn as a dot.
                    if (page.HasUnreadNotifications)
                        bNav.GetOrCreateBadge(item.ItemId);
                    else
                        bNav.RemoveBadge(item.ItemId);
                }
                catch (Exception ex)
                {

                }
                #endregion

                // Unsubscribing for the old element before subscribing for the new one keeps the
                // reselection handler attached only once.
                if (e.OldElement != null)
                {
                    if (bNav != null)
                    {
                        bNav.ItemReselected -= BottomNavigation_NavigationItemReselected;
                    }
                }

                if (e.NewElement != null)
                {
                    if (bNav != null)
                    {
                        bNav.ItemReselected += BottomNavigation_NavigationItemReselected;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_disposed) return;

                // Only an explicit dispose detaches the handler from the native bar; the _disposed
                // flag makes every later call return early.
                if (disposing)
                {
                    if (bNav != null)
                    {
                        bNav.ItemReselected -= BottomNavigation_NavigationItemReselected;
                    }
                }

                _disposed = true;

                base.Dispose(disposing);
            }
            catch (Exception ex)
            {

            }

        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // The badge update is posted to the UI thread, whichever thread raised the change; the
            // property-name check runs inside the posted action.
            Device.BeginInvokeOnMainThread(() => {
                if (e.PropertyName == BottomTabbedPage.HasUnreadNotificationsProperty.PropertyName)
                {
                    try
                    {
                        if (Element == null)
                            return;
                        BottomTabbedPage page = (BottomTabbedPage)Element;
                        if (page == null || bNav == null)
                            return;

                        IMenuItem item = bNav.Menu.GetItem(page.TabIndexForNotificationIcon);

                        if (page.HasUnreadNotifications)
                            bNav.GetOrCreateBadge(item.ItemId);
                        else
                            bNav.RemoveBadge(item.ItemId);
                    }
                    catch (Exception ex)
                    {

                    }
                }
            });
        }

        public BottomNavTabPageRenderer(global::Android.Content.Context context) : base(context)
        {

        }

        public BottomNavTabPageRenderer(global::Android.Content.Context context, int badge) : base(context)
        {
            Badge = badge;
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            try
            {
                // A font scale of 1.1 or less labels every tab, while a larger scale, for example
                // 1.3, shows a label only on the selected tab. The full view-tree search runs
                // again on every layout pass.
                float fontScale = Resources.System.Configuration.FontScale;
                if (fontScale <= 1.1)
                {
                    List<View> viewList = GetAllChildViews(this.ViewGroup);
                    BottomNavigationView bottomNavigationView = viewList.SingleOrDefault(x => x is BottomNavigationView) as BottomNavigationView;
                    if (bottomNavigationView != null)
                    {
                        bottomNavigationView.LabelVisibilityMode = NavigationBarView.LabelVisibilityLabeled;
                    }
                }
                else
                {
                    List<View> viewList = GetAllChildViews(this.ViewGroup);
                    BottomNavigationView bottomNavigationView = viewList.SingleOrDefault(x => x is BottomNavigationView) as BottomNavigationView;
                    if (bottomNavigationView != null)
                    {
                        bottomNavigationView.LabelVisibilityMode = NavigationBarView.LabelVisibilitySelected;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Error setting ShiftMode: {0}", ex));
            }
        }

        /// <summary>
        /// Subscribed in OnElementChanged and removed when the element is replaced or when the
        /// renderer is disposed.
        /// </summary>
        void BottomNavigation_NavigationItemReselected(object sender, NavigationBarView.ItemReselectedEventArgs e)
        {
            try
            {
                IMenuItem item = e.Item;

                if (item.ItemId == 0)
                {

                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Collects descendants depth first. A non-ViewGroup returns a list holding just itself,
        /// and a group returns only its descendants, not itself. Each child is added and then
        /// followed by its own result, which for a leaf repeats that leaf, so Distinct removes the
        /// duplicate. For example, a group with one leaf child gives [child, child] before Distinct
        /// and [child] after.
        /// </summary>
        private List<View> GetAllChildViews(View view)
        {
            var vg = view as ViewGroup;
            if (vg == null)
            {
                var result = new List<View>();
                result.Add(view);
                return result;
            }

            var meAndAllMyChildren = new List<View>();
            for (int childIndex = 0; childIndex < vg.ChildCount; childIndex++)
            {
                var childView = vg.GetChildAt(childIndex);

                var thisViewAndAllItsChildren = new List<View>
                {
                    childView
                };
                thisViewAndAllItsChildren.AddRange(this.GetAllChildViews(childView));

                meAndAllMyChildren.AddRange(thisViewAndAllItsChildren);
            }

            return meAndAllMyChildren.Distinct().ToList();
        }
    }
}
