// Stand-in for the Android entry of Rg.Plugins.Popup (assembly Rg.Plugins.Popup), which is not served: the calls
// MainActivity makes. The parameters are plain objects so that no Android assembly is needed.
using System;
using Rg.Plugins.Popup.Services;

namespace Rg.Plugins.Popup
{
    /// <summary>
    /// Connects the popups to the activity.
    /// </summary>
    public static class Popup
    {
        /// <summary>
        /// Prepares the popups for the activity; without an Android window there is nothing to prepare.
        /// </summary>
        public static void Init(object context, object bundle)
        {
        }

        /// <summary>
        /// Sends the back button to the top popup, which is closed unless it handles the press itself, and
        /// returns true; with no popup open it calls backPressedHandler and returns false.
        /// </summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            var popupStack = PopupNavigation.Instance.PopupStack;
            if (popupStack.Count > 0)
            {
                if (!popupStack[popupStack.Count - 1].SendBackButtonPressed())
                    PopupNavigation.Instance.PopAsync();
                return true;
            }
            backPressedHandler?.Invoke();
            return false;
        }
    }
}
