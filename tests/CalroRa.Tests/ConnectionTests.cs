/*
 * Drives the app through a DeviceRun with text commands (tap, type, toggle, pick, answer, scan)
 * and checks two things: the text the pages print and the profiles left in the phone's SQLite
 * file. Add builds the commands that fill in the profile form, Commands joins several such lists
 * into one run, and Saved reads the database back from the device's home folder. Each test has its
 * own DeviceRun in a using block, and only the sign-in test resets the server first. Output is
 * checked by slicing the printed text at the "> command" echo lines.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CalroRa.Models.DB;
using SQLite;
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// Connection profiles before any sign-in: choose the active one (J1), add, edit and import (J2), delete (J3),
    /// About (J4), and the checks a profile must pass.
    /// </summary>
    public class ConnectionTests
    {
        /// <summary>
        /// The commands that add a profile named name from the Connections page, with the given extra commands
        /// before Save.
        /// </summary>
        static string[] Add(string name, params string[] more) => new[]
        {
            "tap Options", "tap AddConnection",
            "type ConnectionName " + name,
            "type ConnectionURL https://" + name.ToLowerInvariant() + ".test",
            "type AzureADClientId 11111111-2222-3333-4444-555555555555",
            "type AzureADAuthority https://" + name.ToLowerInvariant() + ".test/adfs",
            "type AzureADReturnURI calrora://auth",
        }.Concat(more).Concat(new[] { "tap Save" }).ToArray();

        /// <summary>
        /// Flattens in order, so each Add sequence runs to its Save before the next list starts.
        /// </summary>
        static string[] Commands(params string[][] parts) => parts.SelectMany(p => p).ToArray();

        /// <summary>
        /// The profiles the phone has saved, in id order.
        /// </summary>
        static ConnectionSettings[] Saved(DeviceRun device)
        {
            // Ordering by ConnectionId fixes the indexes the tests use: saved[0] is the profile
            // with the lowest id.
            using (var db = new SQLiteConnection(Path.Combine(device.Home, "DBSQLite.db3")))
                return db.Table<ConnectionSettings>().OrderBy(c => c.ConnectionId).ToArray();
        }

        [Fact]
        public void ProfilesAreAddedImportedAndEdited()
        {
            using (var device = new DeviceRun())
            {
                // Alpha sets every optional field. Beta comes from percent-encoded text answered
                // to the import prompt and Gamma from a scanned code. Beta is then reopened,
                // renamed Bravo and given ping timeout 9.
                var output = device.Run(Commands(
                    Add("Alpha", "type Password secret", "type ConnectionDataTimeout 30", "type ConnectionPingTimeout 5",
                        "toggle ErrorReporting", "tap ColorPicker", "pick ConnColorThemePicker #ff0000", "tap Ok"),
                    new[]
                    {
                        "tap Options", "tap AddConnection", "tap Options", "tap ImportConnSettings", "tap Text",
                        "answer ConnectionName=Beta&ConnectionURL=https%3A%2F%2Fbeta.test&AzureADClientId=b&AzureADAuthority=https://beta.test/adfs&AzureADReturnURI=calrora://b",
                        "tap Save",
                        "tap Options", "tap AddConnection", "tap Options", "tap ImportConnSettings", "tap QRCode",
                        "scan ConnectionName=Gamma&ConnectionURL=https://gamma.test&AzureADClientId=g&AzureADAuthority=https://gamma.test/adfs&AzureADReturnURI=calrora://g",
                        "tap Save",
                        "tap Beta", "type ConnectionName Bravo", "type ConnectionPingTimeout 9", "tap Save",
                    }));
                Assert.Contains("toast: Success: ConnSavedSuccessMsg", output);
                // ".*" does not cross a newline, so each row must be followed by exactly one line
                // before the next row, in the order Alpha, Bravo, Gamma.
                Assert.Matches(@"row: Alpha\n.*\n  row: Bravo\n.*\n  row: Gamma\n", DeviceRun.Last(output));
                var saved = Saved(device);
                Assert.Equal(new[] { "Alpha", "Bravo", "Gamma" }, saved.Select(c => c.ConnectionName));
                var alpha = saved[0];
                // The picked "#ff0000" comes back as "#FFFF0000", with full alpha and in upper
                // case. One toggle of ErrorReporting leaves it true.
                Assert.Equal(("https://alpha.test", "https://alpha.test/adfs", "calrora://auth", "secret", 30, 5, "#FFFF0000", true),
                    (alpha.ConnectionURL, alpha.AzureADAuthority, alpha.AzureADReturnURI, alpha.Password, alpha.ConnectionDataTimeout,
                        alpha.ConnectionPingTimeout, alpha.ConnectionColorTheme, alpha.EnableErrorReporting));
                // Beta's imported URL "https%3A%2F%2Fbeta.test" is stored decoded, and editing
                // changed only the name and ping timeout.
                Assert.Equal(("https://beta.test", "b", "https://beta.test/adfs", "calrora://b", 9),
                    (saved[1].ConnectionURL, saved[1].AzureADClientId, saved[1].AzureADAuthority, saved[1].AzureADReturnURI, saved[1].ConnectionPingTimeout));
                Assert.Equal(("https://gamma.test", "g"), (saved[2].ConnectionURL, saved[2].AzureADClientId));
            }
        }

        /// <summary>
        /// An imported profile names no timeouts, so it signs in with those a new profile opens with.
        /// </summary>
        [Fact]
        public void AProfileImportedFromTextSignsIn()
        {
            // This test signs in, so the server must be in its known state, and the profile's URLs
            // point at DeviceRun.ServerUrl.
            DeviceRun.ResetServer();
            using (var device = new DeviceRun())
            {
                var url = DeviceRun.ServerUrl;
                // "toggle Local" ticks the only profile as active, Save leaves the list, and
                // AuthADUsr signs in with it.
                var output = device.Run("tap Options", "tap AddConnection", "tap Options", "tap ImportConnSettings", "tap Text",
                    $"answer ConnectionName=Local&ConnectionURL={url}&AzureADClientId=11111111-2222-3333-4444-555555555555&AzureADAuthority={url}/adfs&AzureADReturnURI=calrora://auth",
                    "tap Save", "toggle Local", "tap Save", "tap AuthADUsr");
                var signedIn = DeviceRun.Last(output);
                Assert.Contains("== Driver (ActivityDriverModePage) ==", signedIn);
                Assert.Contains("row: ACT-1001", signedIn);
                Assert.DoesNotContain("toast:", signedIn);
                // Import gave no timeouts, yet 30 and 5 are saved, the same values Alpha set by
                // hand in the test above.
                Assert.Equal((30, 5), (Saved(device)[0].ConnectionDataTimeout, Saved(device)[0].ConnectionPingTimeout));
            }
        }

        [Fact]
        public void AMistakeInAProfileGivesItsAlertAndSavesNothing()
        {
            using (var device = new DeviceRun())
            {
                // The steps are: a missing name, a URL without a scheme, an authority on http
                // instead of https, text missing required keys, and a scan naming only the name.
                // Cancel then leaves with nothing stored.
                var output = device.Run(
                    "tap Options", "tap AddConnection",
                    "type ConnectionURL https://delta.test", "type AzureADClientId d", "type AzureADReturnURI calrora://auth",
                    "tap Save", "answer Ok",
                    "type AzureADAuthority https://delta.test/adfs", "type ConnectionURL delta.test", "tap Save", "answer Ok",
                    "type ConnectionURL https://delta.test", "type AzureADAuthority http://delta.test/adfs", "tap Save", "answer Ok",
                    "tap Options", "tap ImportConnSettings", "tap Text", "answer ConnectionName=Delta&ConnectionURL=https://delta.test",
                    "answer Ok", "tap Options", "tap ImportConnSettings", "tap QRCode", "scan ConnectionName=Delta", "answer Ok", "tap Cancel");
                Assert.Contains("alert: Alert: ConnSettingRequiredFieldErrorMsg [Ok]", output);
                Assert.Contains("alert: Alert: ConnectionUrlInvErrorMsg [Ok]", output);
                Assert.Contains("alert: Alert: AzureADAuthInvErrorMsg [Ok]", output);
                Assert.Contains("alert: Alert: ParseConnSettingsErrorMsg", output);
                // Searching only after "> scan" shows that the QR path raises the parse alert too,
                // not just the text import before it.
                Assert.Contains("alert: Alert: ParseConnSettingsErrorMsg", output.Substring(output.IndexOf("> scan")));
                Assert.DoesNotContain("crash:", output);
                Assert.DoesNotContain("ConnSavedSuccessMsg", output);
                // The Connections page falls back to its empty-list label.
                Assert.Contains("label: NoConnections", DeviceRun.Last(output));
                Assert.Empty(Saved(device));
            }
        }

        [Fact]
        public void ExactlyOneTickedProfileBecomesActiveAndAPasswordGuardsEditing()
        {
            using (var device = new DeviceRun())
            {
                // Saving with none ticked, then with both ticked, must each be refused. Unticking
                // Beta leaves Alpha alone. Reopening Alpha asks for its password, first answered
                // wrongly, then correctly.
                var output = device.Run(Commands(
                    Add("Alpha", "type Password secret", "tap ColorPicker", "pick ConnColorThemePicker #ff0000", "tap Ok"),
                    Add("Beta"),
                    new[]
                    {
                        "tap Save", "answer Ok", "toggle Alpha", "toggle Beta", "tap Save", "answer Ok", "toggle Beta", "tap Save",
                        "tap Connections", "tap Alpha", "answer wrong", "answer Ok", "tap Alpha", "answer secret",
                    }));
                Assert.Contains("alert: Alert: ActiveConnAtleastOneMsg [Ok]", output);
                Assert.Contains("alert: Alert: ActiveConnOnlyOneErrorMsg [Ok]", output);
                // The last "> tap Save" is the accepted one, which moves to the AuthenticationPage
                // in Alpha's colour.
                var saved = output.Substring(output.LastIndexOf("> tap Save"));
                Assert.Contains("(AuthenticationPage) ==", saved);
                Assert.Contains("bar: #FFFF0000", saved);
                Assert.Contains("prompt: Connections: ConnectionEnterPwdMsg [Ok] [Cancel]", output);
                Assert.Contains("alert: Info: InvPwd [Ok]", output);
                // After the right password Alpha's settings open as a modal page.
                Assert.Contains("== Alpha (ConnectionSettingsPage, modal) ==", DeviceRun.Last(output));
                Assert.Equal(new[] { true, false }, Saved(device).Select(c => c.ActiveConnection));
            }
        }

        [Fact]
        public void ProfilesAreDeletedTheActiveOneAfterTheConfirm()
        {
            using (var device = new DeviceRun())
            {
                // Beta is not active, so it is deleted at once. Alpha is active, so it asks first:
                // Cancel keeps it and Ok deletes it.
                var output = device.Run(Commands(Add("Alpha"), Add("Beta"), new[]
                {
                    "toggle Alpha", "tap Save", "tap Connections",
                    "tap Beta", "tap Options", "tap DeleteConnection",
                    "tap Alpha", "tap Options", "tap DeleteConnection", "answer Cancel", "tap Options", "tap DeleteConnection", "answer Ok",
                }));
                // Starts at the first delete, Beta's, and stops at the next "> tap Alpha", so only
                // the page shown right after that delete is checked.
                var other = output.Substring(output.IndexOf("> tap DeleteConnection"));
                Assert.DoesNotContain("row: Beta", other.Substring(0, other.IndexOf("> tap Alpha")));
                Assert.Contains("alert: Alert: ActiveConnDelMsg [Ok] [Cancel]", output);
                // Once Alpha is deleted its settings page must be gone from the front.
                Assert.DoesNotContain("== Alpha (ConnectionSettingsPage", DeviceRun.Last(output));
                Assert.Empty(Saved(device));
            }
        }

        [Fact]
        public void AboutShowsTheDeviceAndTheAttributions()
        {
            using (var device = new DeviceRun())
            {
                // About is reached from the Connections page with no profile saved.
                var about = DeviceRun.Last(device.Run("tap Options", "tap About"));
                Assert.Contains("== About (AttributionPage, modal) ==", about);
                // The device line is its name, the network in brackets and a three-part version.
                Assert.Matches(@"\nlabel: Stand-in phone \(Stand-in network\) \d+\.\d+\.\d+\n", about);
                using (var stream = typeof(App).Assembly.GetManifestResourceStream("CalroRa.Attributions.xml"))
                {
                    var names = XDocument.Load(stream).Root.Elements().Select(e => (string)e.Element("Name") + " | " + (string)e.Element("License")).ToList();
                    Assert.NotEmpty(names);
                    // Each indented row must be "Name | License" from the embedded
                    // Attributions.xml, in file order, with no extra rows.
                    Assert.Equal(names, Regex.Matches(about, @"  row: (.*)").Select(m => m.Groups[1].Value));
                }
            }
        }

        [Fact]
        public void ConnectionStringIsReadIntoItsKeys()
        {
            // The value is percent-decoded. "&&" and "=x" add no key. A value is cut only at its
            // first "=". A repeated key keeps its last value, trimmed, so " Two " becomes "Two".
            var keys = Utils.Extensions.ParseConnectionString("ConnectionURL=https%3A%2F%2Fd.test%3Fa%3Db&&=x&AzureADClientId=a=b&ConnectionName=One&ConnectionName= Two ");
            Assert.Equal("https://d.test?a=b", keys["ConnectionURL"]);
            Assert.Equal("a=b", keys["AzureADClientId"]);
            Assert.Equal("Two", keys["ConnectionName"]);
            // Three keys: ConnectionURL, AzureADClientId and ConnectionName.
            Assert.Equal(3, keys.Count);
        }
    }
}
