// Test helper: the server stand-in in this process, and the phone (stubs/Device) as its own process with a home
// folder of its own, driven with the phone's commands as a person types them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalroRa.Tests
{
    /// <summary>
    /// One phone: a home folder that stays across runs (a restart keeps the app's data), each run a new device
    /// process that starts the app, carries out the commands and quits.
    /// </summary>
    public sealed class DeviceRun : IDisposable
    {
        static readonly object serverLock = new object();
        static WebApplication server;
        static string serverUrl;

        /// <summary>
        /// The server stand-in, started once for the test run on a free port, its data fresh from data.json.
        /// </summary>
        public static string ServerUrl
        {
            get
            {
                lock (serverLock)
                {
                    if (server == null)
                    {
                        server = D365.Server.Start("https://127.0.0.1:0");
                        serverUrl = "https://localhost:" + new Uri(server.Urls.First()).Port;
                    }
                    return serverUrl;
                }
            }
        }

        /// <summary>
        /// Stops the server and starts it again on its port, its data fresh from data.json.
        /// </summary>
        public static void RestartServer()
        {
            lock (serverLock)
            {
                var port = new Uri(ServerUrl).Port;
                server.StopAsync().Wait();
                server = D365.Server.Start("https://127.0.0.1:" + port);
            }
        }

        /// <summary>
        /// The server's data, locked while a test reads or changes it.
        /// </summary>
        public static D365.Store Store
        {
            get
            {
                _ = ServerUrl;
                return server.Services.GetRequiredService<D365.Store>();
            }
        }

        /// <summary>
        /// Puts the server's data back as data.json has it and signs in as user at the next interactive sign-in.
        /// </summary>
        public static void ResetServer(string user = "driver@calrora.test")
        {
            var store = Store;
            var fresh = new D365.Store(Path.Combine(AppContext.BaseDirectory, "data.json")).Data;
            lock (store)
            {
                store.Data.Clear();
                foreach (var key in fresh.Select(p => p.Key).ToList())
                {
                    var value = fresh[key];
                    fresh.Remove(key);
                    store.Data[key] = value;
                }
                store.Data["signInUser"] = user;
            }
        }

        public string Home { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "calrora-test-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Starts the phone, carries out the commands and returns what it printed: the start screen, then each
        /// command after a "> command" line.
        /// </summary>
        public string Run(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", "Device.dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["HOME"] = Home;
            start.Environment["SSL_CERT_DIR"] = "/etc/ssl/certs:" + D365.Server.CertificateFolder;
            using (var device = Process.Start(start))
            {
                var error = device.StandardError.ReadToEndAsync();
                foreach (var command in commands)
                    device.StandardInput.WriteLine(command);
                device.StandardInput.WriteLine("quit");
                var output = device.StandardOutput.ReadToEnd();
                Assert.True(device.WaitForExit(120000), "the device did not quit");
                return output + error.Result;
            }
        }

        /// <summary>
        /// The commands that add a connection profile for the server stand-in from the Connections page.
        /// </summary>
        public static string[] AddProfile(string name) => new[]
        {
            "tap Options", "tap AddConnection",
            "type ConnectionName " + name,
            "type ConnectionURL " + ServerUrl,
            "type AzureADClientId 11111111-2222-3333-4444-555555555555",
            "type AzureADAuthority " + ServerUrl + "/adfs",
            "type AzureADReturnURI calrora://auth",
            "tap Save",
        };

        /// <summary>
        /// The commands that, from a fresh start, add a profile for the server, make it the active one and sign in.
        /// </summary>
        public static string[] SignIn() => AddProfile("Local").Concat(new[] { "toggle Local", "tap Save", "tap AuthADUsr" }).ToArray();

        /// <summary>
        /// The screen printed after the last command.
        /// </summary>
        public static string Last(string output)
        {
            var at = output.LastIndexOf("\n> ", StringComparison.Ordinal);
            return at < 0 ? output : output.Substring(at + 1);
        }

        public void Dispose()
        {
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }
    }
}
