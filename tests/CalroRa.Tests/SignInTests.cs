/*
 * Drives a simulated device through scripted commands and checks the text screens it prints around
 * signing in, signing out, choosing a mode and using the Options popup. Each device test first
 * resets the shared server data, or points a new profile at a port with no listener. It then runs
 * the commands through DeviceRun and uses After or DeviceRun.Last to cut one screen out of the
 * output before asserting on it. Server data lives in DeviceRun.Store, which is locked while a
 * test edits it. The last test checks the mode rules on the permission DTOs directly, without a
 * device.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using CalroRa.Models.DTOs;
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// Sign-in (J5), sign-out (J6), mode selection and the Options popup (J7), and the server calls they rest on.
    /// </summary>
    public class SignInTests
    {
        /// <summary>
        /// The screen printed after the command, from the run's output.
        /// </summary>
        static string After(string output, string command)
        {
            // Only the first echo of the command counts, so a command run twice (such as "back")
            // selects the screen after its first use. If the command never appears, at is -1 and
            // Substring throws, which fails the test.
            var at = output.IndexOf("\n> " + command + "\n", StringComparison.Ordinal);
            // Searching from at + 1 skips the command's own "\n> " prefix, so next is the echo of
            // the following command. The slice therefore holds the command line plus everything
            // printed up to the next command, or up to the end of the output.
            var next = output.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
            return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
        }

        /// <summary>
        /// Nothing failed: no command error and no exception printed.
        /// </summary>
        static void NoFault(string output)
        {
            // The leading newline matches error lines only where they start a line.
            Assert.DoesNotContain("\nerror: ", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void SignInOpensTheOnlyModeAndARestartSignsInSilently()
        {
            // The server is reset before the device starts, so earlier tests cannot leave sign-ins
            // or edits behind.
            DeviceRun.ResetServer();
            using (var device = new DeviceRun())
            {
                // The first back leaves the driver page for mode selection; the second back closes
                // the app.
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "back", "back" }).ToArray());
                // The default driver user can use Driver only, so sign-in goes straight to the
                // driver page and skips mode selection.
                var signedIn = After(output, "tap AuthADUsr");
                Assert.Contains("== Driver (ActivityDriverModePage) ==\ntoolbar: [All activities] [Filter] [Options]", signedIn);
                Assert.Contains("row: ACT-1001", signedIn);
                var modes = After(output, "back");
                Assert.Contains("== Deliver (ModeSelectionPage) ==\ntoolbar: [Sign out]\nbutton ModeSelectionDriver", modes);
                // The absence of a Dock button shows that Driver is the only mode offered.
                Assert.DoesNotContain("ModeSelectionDock", modes);
                Assert.Contains("(app closed)", DeviceRun.Last(output));
                // After the sign-in tap, the sign-in page must never be shown again.
                Assert.DoesNotContain("AuthenticationPage", output.Substring(output.IndexOf("\n> tap AuthADUsr")));

                // Running the same device with no commands shows the start-up screen after the
                // server restart. It must open the driver page without a toast or the sign-in
                // page, so the earlier sign-in is reused.
                DeviceRun.RestartServer();
                var restart = device.Run();
                Assert.Contains("== Driver (ActivityDriverModePage) ==", restart);
                Assert.Contains("row: ACT-1001", restart);
                Assert.DoesNotContain("toast:", restart);
                Assert.DoesNotContain("AuthenticationPage", restart);
                NoFault(output + restart);
            }
        }

        [Fact]
        public void UserWithoutWorkerIsToldSoAndStaysOnSignIn()
        {
            // Resetting for this user makes the sign-in resolve to an account that, as the test
            // name says, has no worker.
            DeviceRun.ResetServer("visitor@calrora.test");
            using (var device = new DeviceRun())
            {
                // "answer Ok" dismisses the alert so the final screen can be checked.
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "answer Ok" }).ToArray());
                Assert.Contains("alert: Alert: AuthWrkErrorMsg [Ok]", After(output, "tap AuthADUsr"));
                var last = DeviceRun.Last(output);
                Assert.Contains("(AuthenticationPage) ==\ntoolbar: [SignOut] [Connections]\nlabel: PullWrkSettings (tap)", last);
                Assert.DoesNotContain("ModeSelectionPage", output);
            }
        }

        [Fact]
        public void SignOutFromModeSelectionAndFromSignIn()
        {
            DeviceRun.ResetServer();
            using (var device = new DeviceRun())
            {
                // back returns to mode selection. The first Sign out runs from there and lands on
                // the sign-in page, where the second Sign out runs.
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "back", "tap Sign out", "tap Sign out" }).ToArray());
                var signedOut = After(output, "tap Sign out");
                Assert.Contains("(AuthenticationPage) ==\ntoolbar: [Sign out] [Connections]\nlabel: Tap to sign in (tap)", signedOut);
                Assert.Contains("toast: Success: Signed out", signedOut);
                // The second sign-out, made from the sign-in page, shows a different toast from
                // the first.
                Assert.Contains("toast: Success: Signed out of Azure AD", DeviceRun.Last(output));

                // Signed out, a restart stays on the sign-in page.
                Assert.Contains("(AuthenticationPage) ==", device.Run());
            }
        }

        [Fact]
        public void ModeSelectionAndOptionsPopupReachEveryArea()
        {
            DeviceRun.ResetServer();
            // Emptying the driver user's navigation permissions enables both modes (see the last
            // test), so sign-in stops at mode selection. The store is locked because the server
            // reads it too.
            lock (DeviceRun.Store)
                DeviceRun.Store.Users().First(u => (string)u["Upn"] == "driver@calrora.test")["Permissions"]["NavigationPermissions"] = new JsonArray();
            using (var device = new DeviceRun())
            {
                var output = device.Run(DeviceRun.SignIn().Concat(new[]
                {
                    "tap ModeSelectionDock", "tap Options", "tap Connections", "tap Cancel", "tap Options", "tap Driver", "tap Options", "tap Home",
                }).ToArray());
                Assert.Contains("== Deliver (ModeSelectionPage) ==\ntoolbar: [Sign out]\nbutton ModeSelectionDriver: []\nlabel: icon f4df\nlabel: Driver\nbutton ModeSelectionDock", After(output, "tap AuthADUsr"));
                Assert.Contains("== Dock (DockOptionsPage) ==", After(output, "tap ModeSelectionDock"));
                // Searched in the whole output because the popup opens three times in this run.
                Assert.Contains("-- popup QuickNavigationPopup --\nbutton: [Home]\nbutton: [Driver]\nbutton: [Dock]\nbutton: [Connections]", output);
                Assert.Contains("== Connections (ConnectionsPage, modal) ==", After(output, "tap Connections"));
                Assert.Contains("== Driver (ActivityDriverModePage) ==", After(output, "tap Driver"));
                // Last starts at the echo of the final command, so StartsWith confirms that Home
                // led straight to mode selection.
                Assert.StartsWith("> tap Home\n== Deliver (ModeSelectionPage) ==", DeviceRun.Last(output));
                NoFault(output);
            }
        }

        [Fact]
        public void SignInWithTheServerStoppedIsNotConnected()
        {
            // Binding to port 0 makes the OS pick a free port. Stopping the listener leaves
            // nothing on that port, so the URL refuses connections.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var url = "https://localhost:" + ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            using (var device = new DeviceRun())
            {
                // The profile commands are reused with the test server URL swapped for the closed
                // one. The profile is then switched on and saved before sign-in is tried.
                var output = device.Run(DeviceRun.AddProfile("Local").Select(c => c.Replace(DeviceRun.ServerUrl, url))
                    .Concat(new[] { "toggle Local", "tap Save", "tap AuthADUsr", "answer Ok" }).ToArray());
                Assert.Contains("alert: Alert: NotConnected [Ok]", After(output, "tap AuthADUsr"));
                // The sign-in label is still shown, so the failed call did not leave the page.
                Assert.Contains("label: AuthADUsr (tap)", DeviceRun.Last(output));
                NoFault(output);
            }
        }

        [Fact]
        public void NavigationPermissionsDecideTheModes()
        {
            // Builds a permission set with one Navigation entry per option name.
            SYTATIAMobilePermissionsDTO Permissions(params string[] options) => new SYTATIAMobilePermissionsDTO
            {
                NavigationPermissions = options.Select(o => new SYTATIAMobilePermissionDTO { MobilePermissionsArea = "Navigation", MobilePermissionsOptions = o }).ToList(),
            };
            // An empty list enables both modes, while a single option enables only the mode it
            // names.
            Assert.True(Permissions().DriverEnabled() && Permissions().DockEnabled());
            Assert.True(!Permissions("Dock").DriverEnabled() && Permissions("Dock").DockEnabled());
            Assert.True(Permissions("Driver").DriverEnabled() && !Permissions("Driver").DockEnabled());
        }
    }
}
