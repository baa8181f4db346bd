using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Models.DB;
using CalroRa.Models.DTOs;
using Newtonsoft.Json;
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
            var at = output.IndexOf("\n> " + command + "\n", StringComparison.Ordinal);
            var next = output.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
            return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
        }

        /// <summary>
        /// An access token of the server's sign-in, got as the app gets one: authorize, then the code for a token.
        /// </summary>
        static string AccessToken(HttpClient http)
        {
            var redirect = http.GetAsync("/adfs/oauth2/authorize?response_type=code&client_id=c&redirect_uri=calrora%3A%2F%2Fauth&state=s").Result.Headers.Location;
            var code = Uri.UnescapeDataString(Regex.Match(redirect.Query, "code=([^&]+)").Groups[1].Value);
            var token = http.PostAsync("/adfs/oauth2/token", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "authorization_code", ["code"] = code, ["client_id"] = "c", ["resource"] = DeviceRun.ServerUrl,
            })).Result;
            return JsonNode.Parse(token.Content.ReadAsStringAsync().Result)["access_token"].GetValue<string>();
        }

        /// <summary>
        /// Nothing failed: no command error and no exception printed.
        /// </summary>
        static void NoFault(string output)
        {
            Assert.DoesNotContain("\nerror: ", output);
            Assert.DoesNotContain("Exception", output);
        }

        static HttpClient Server()
        {
            var handler = new HttpClientHandler
            {
                AllowAutoRedirect = false,
                ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator,
            };
            return new HttpClient(handler) { BaseAddress = new Uri(DeviceRun.ServerUrl) };
        }

        [Fact]
        public void SignInOpensTheOnlyModeAndARestartSignsInSilently()
        {
            DeviceRun.ResetServer();
            using (var device = new DeviceRun())
            {
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "back", "back" }).ToArray());
                var signedIn = After(output, "tap AuthADUsr");
                Assert.Contains("== Driver (ActivityDriverModePage) ==\ntoolbar: [All activities] [Filter] [Options]", signedIn);
                Assert.Contains("row: ACT-1001", signedIn);
                var modes = After(output, "back");
                Assert.Contains("== Deliver (ModeSelectionPage) ==\ntoolbar: [Sign out]\nbutton ModeSelectionDriver", modes);
                Assert.DoesNotContain("ModeSelectionDock", modes);
                Assert.Contains("(app closed)", DeviceRun.Last(output));
                Assert.DoesNotContain("AuthenticationPage", output.Substring(output.IndexOf("\n> tap AuthADUsr")));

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
            DeviceRun.ResetServer("visitor@calrora.test");
            using (var device = new DeviceRun())
            {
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
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "back", "tap Sign out", "tap Sign out" }).ToArray());
                var signedOut = After(output, "tap Sign out");
                Assert.Contains("(AuthenticationPage) ==\ntoolbar: [Sign out] [Connections]\nlabel: Tap to sign in (tap)", signedOut);
                Assert.Contains("toast: Success: Signed out", signedOut);
                Assert.Contains("toast: Success: Signed out of Azure AD", DeviceRun.Last(output));

                // Signed out, a restart stays on the sign-in page.
                Assert.Contains("(AuthenticationPage) ==", device.Run());
            }
        }

        [Fact]
        public void ModeSelectionAndOptionsPopupReachEveryArea()
        {
            DeviceRun.ResetServer();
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
                Assert.Contains("-- popup QuickNavigationPopup --\nbutton: [Home]\nbutton: [Driver]\nbutton: [Dock]\nbutton: [Connections]", output);
                Assert.Contains("== Connections (ConnectionsPage, modal) ==", After(output, "tap Connections"));
                Assert.Contains("== Driver (ActivityDriverModePage) ==", After(output, "tap Driver"));
                Assert.StartsWith("> tap Home\n== Deliver (ModeSelectionPage) ==", DeviceRun.Last(output));
                NoFault(output);
            }
        }

        [Fact]
        public void SignInWithTheServerStoppedIsNotConnected()
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var url = "https://localhost:" + ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            using (var device = new DeviceRun())
            {
                var output = device.Run(DeviceRun.AddProfile("Local").Select(c => c.Replace(DeviceRun.ServerUrl, url))
                    .Concat(new[] { "toggle Local", "tap Save", "tap AuthADUsr", "answer Ok" }).ToArray());
                Assert.Contains("alert: Alert: NotConnected [Ok]", After(output, "tap AuthADUsr"));
                Assert.Contains("label: AuthADUsr (tap)", DeviceRun.Last(output));
                NoFault(output);
            }
        }

        [Fact]
        public void NavigationPermissionsDecideTheModes()
        {
            SYTATIAMobilePermissionsDTO Permissions(params string[] options) => new SYTATIAMobilePermissionsDTO
            {
                NavigationPermissions = options.Select(o => new SYTATIAMobilePermissionDTO { MobilePermissionsArea = "Navigation", MobilePermissionsOptions = o }).ToList(),
            };
            Assert.True(Permissions().DriverEnabled() && Permissions().DockEnabled());
            Assert.True(!Permissions("Dock").DriverEnabled() && Permissions("Dock").DockEnabled());
            Assert.True(Permissions("Driver").DriverEnabled() && !Permissions("Driver").DockEnabled());
        }

        [Fact]
        public void ODataAnswersTheFiltersTheServiceSends()
        {
            DeviceRun.ResetServer();
            using (var http = Server())
            {
                Assert.Equal(HttpStatusCode.Unauthorized, http.GetAsync("/data/SYTATIAParameters").Result.StatusCode);
                http.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", "Bearer " + AccessToken(http));
                string[] Field(string query, string field) =>
                    JsonNode.Parse(http.GetStringAsync("/data/" + query).Result)["value"].AsArray().Select(r => r[field].ToString()).ToArray();

                Assert.Equal(new[] { "ACT-1001", "ACT-1002" }, Field("SYTATIAActivityTableMobiles?$filter=ActiveWorkerRecId eq 5637144576"
                    + $" and RequestedStartDateTime ge {DateTime.Today:o} and RequestedStartDateTime lt {DateTime.Today.AddDays(1):o}"
                    + " and State ne Microsoft.Dynamics.DataEntities.SYTATIAState'Unavailable'", "ActivityID"));
                Assert.Equal(new[] { "Start", "End" }, Field("SYTATIAActions?$filter=SYTATIAActionType eq Microsoft.Dynamics.DataEntities.SYTATIAActionType'Start'"
                    + " or SYTATIAActionType eq Microsoft.Dynamics.DataEntities.SYTATIAActionType'End'", "SYTATIAActionId"));
                Assert.Equal(new[] { "1", "1", "2", "3" }, Field("SYTATIAActivityLineLogisticsLines?$filter=Activity eq 5637150001&$orderby=Sequence", "Sequence"));
                var order = JsonNode.Parse(http.GetStringAsync("/data/SYTATIALogisticsTables?$select=LogisticsOrderID,ReferenceID1&$filter=LogisticsOrderID eq 'LO-0001'").Result)["value"].AsArray().Single().AsObject();
                Assert.Equal(new[] { "LogisticsOrderID", "ReferenceID1" }, order.Select(p => p.Key).ToArray());
                Assert.Empty(Field("ActivityTasks?$filter=SYTATIAActivityId eq 'O%27%27Brien'", "SYTATIATaskId"));
            }
        }

        [Fact]
        public void SoapRoundTripThroughTheGeneratedClient()
        {
            DeviceRun.ResetServer();
            string token;
            using (var http = Server())
                token = AccessToken(http);
            var active = App.ActiveConnection;
            App.ActiveConnection = new ConnectionSettings { ConnectionURL = DeviceRun.ServerUrl, ConnectionDataTimeout = 30 };
            var client = D365SoapHelper.GenerateD365SOAPClient();
            App.ActiveConnection = active;
            client.ClientCredentials.ServiceCertificate.SslCertificateAuthentication = new X509ServiceCertificateAuthentication
            {
                CertificateValidationMode = X509CertificateValidationMode.None,
            };
            var worker = new TaskCompletionSource<string>();
            client.getWorkerByUserCompleted += (s, e) => { if (e.Error == null) worker.SetResult(e.Result); else worker.SetException(e.Error); };
            using (new OperationContextScope(client.InnerChannel))
            {
                var request = new HttpRequestMessageProperty();
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = request;
                client.getWorkerByUserAsync(JsonConvert.SerializeObject(new GetWorkerByUserDTO { Email = "dock@calrora.test", SYTATIAVersion = 100, SYTATIAMajorVersion = 1 }));
            }
            var answer = JsonConvert.DeserializeObject<GetWorkerByUserDTO>(worker.Task.Result);
            Assert.Equal(5637144577, answer.User);
            Assert.Equal(5637145326, answer.UserFacility);
            Assert.Equal("en-US", answer.UserLanguage);
        }
    }
}
