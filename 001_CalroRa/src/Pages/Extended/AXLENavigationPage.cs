using Xamarin.Forms;

using CalroRa.Utils;

namespace CalroRa.Pages.Extended
{
    /// <summary>
    /// AXLENavigationPage
    /// </summary>
    /// <seealso cref="Xamarin.Forms.NavigationPage" />
    public class AXLENavigationPage : NavigationPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AXLENavigationPage" /> class.
        /// </summary>
        /// <param name="root">The root.</param>
        public AXLENavigationPage(Page root)
            : base(root)
        {
            // Binds the bar colour to the "ThemeColor" resource, so the resource writes below
            // recolour this bar and any other page bound to the same key.
            this.SetDynamicResource(BarBackgroundColorProperty, "ThemeColor");

			if (App.ActiveConnection != null)
            {
                // Overwrites the app-wide resource, so every page bound to "ThemeColor" takes the
                // active connection's colour.
                Application.Current.Resources["ThemeColor"] = App.ActiveConnection.ConnectionColorThemeARGB;
            }
            else
            {
                /// If the connection is null it means we are on the login page, set the theme to default.
                Application.Current.Resources["ThemeColor"] = Color.FromHex(Constants.DefaultThemeColor);
            }

            BarTextColor = Color.White;

            // Runs the popped page's own cleanup hook; pages that are not ExtendedContentPage are
            // ignored.
            Popped += (sender, e) =>
            {
                if (e.Page is ExtendedContentPage extPage)
                {
                    extPage.CustomPoppedAction?.Invoke();
                }
            };
        }

        /// <summary>
        /// Sets a fixed bar colour without the "ThemeColor" binding, so later theme changes do not
        /// affect this page.
        /// </summary>
        public AXLENavigationPage()
		{
			/// used for login page.
			BarBackgroundColor = Color.FromHex(Constants.DefaultThemeColor);
			BarTextColor = Color.White;
			// Same popped hook as the other constructor; keep the two in step.
			Popped += (sender, e) =>
			{
				if (e.Page is ExtendedContentPage extPage)
				{
					extPage.CustomPoppedAction?.Invoke();
				}
			};
		}
    }
}
