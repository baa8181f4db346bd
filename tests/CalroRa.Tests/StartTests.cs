/*
 * Starts a fresh device and checks its first screens: the Connections modal shown over the sign-in
 * page when no profile exists, and how back acts on that modal and on a popup opened from it.
 */
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// The start through the head's launcher activity, the theme without an active connection (N6), and the back
    /// button (N5).
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void FreshStartShowsConnectionsOverSignInWithKeysAndTheDefaultTheme()
        {
            using (var device = new DeviceRun())
            {
                // With no profiles, Connections opens over the sign-in page, and back dismisses it
                // to leave the sign-in page with the default bar colour.
                var output = device.Run("back");
                Assert.Contains("== Connections (ConnectionsPage, modal) ==\ntoolbar: [Cancel] [Save] [Options]\nlabel: NoConnections", output);
                Assert.Contains("(AuthenticationPage) ==\ntoolbar: [SignOut] [Connections]\nlabel: AuthADUsr (tap)\nbar: #FF183C57", DeviceRun.Last(output));
            }
        }

        [Fact]
        public void BackClosesOnlyTheOpenPopup()
        {
            using (var device = new DeviceRun())
            {
                // Options on the Connections modal opens the popup, and back must close only that
                // popup.
                var output = device.Run("tap Options", "back");
                Assert.Contains("-- popup QuickNavigationPopup --", output);
                var last = DeviceRun.Last(output);
                Assert.Contains("(ConnectionsPage, modal)", last);
                Assert.DoesNotContain("popup", last);
                // "rror" matches both "error" and "Error".
                Assert.DoesNotContain("rror", output);
            }
        }
    }
}
