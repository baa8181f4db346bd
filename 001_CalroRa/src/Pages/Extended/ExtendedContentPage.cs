using System;

using Xamarin.Forms;

namespace CalroRa.Pages.Extended
{
    /// <summary>
    /// ExtendedContentPage
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentPage" />
    public class ExtendedContentPage : ContentPage
    {
        /// <summary>
        /// Gets or sets the custom popped action.
        /// </summary>
        /// <value>The custom popped action.</value>
        public Action CustomPoppedAction
        {
            // Null by default; the navigation page invokes it with a null check after this page is
            // popped.
            get;
            set;
        }
	}
}
