/*
 * Checks the phone's offline queue from end to end: rows are queued by actions taken without a
 * connection or by SetupMockCacheData, shown and resent on the Cache page, and sent when the
 * connection returns or at sign-in. Printed pulls the JSON array that the last invoke wrote, and
 * ActionsLogged counts what the server received, so each test compares the phone's queue with the
 * server's log. The last test also edits the phone's SQLite file directly between two runs of the
 * same device.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using CalroRa.Models.Tables;
using SQLite;
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// The offline queue: the Cache page (J8), the sync on reconnecting (N1), the test hooks (N4) and the rules of
    /// SyncCache.
    /// </summary>
    public class OfflineQueueTests
    {
        /// <summary>
        /// Store id of ACT-1001 as text, compared with JSON values through ToString.
        /// </summary>
        const string Activity = "5637150001";

        /// <summary>
        /// The JSON the last invoke of the output printed (GetCacheData, GetActivityLines).
        /// </summary>
        static JsonArray Printed(string output)
        {
            // Finds the last line starting with "=> [" and parses to that line's end; the 4 skips
            // the newline, the arrow and the space.
            var at = output.LastIndexOf("\n=> [");
            return JsonNode.Parse(output.Substring(at + 4, output.IndexOf('\n', at + 1) - at - 4)).AsArray();
        }

        static int ActionsLogged(string type)
        {
            // The store is shared with the running server, so it is read under its lock.
            lock (DeviceRun.Store)
                return DeviceRun.Store.Rows("ActionLog").Count(a => (string)a["Type"] == type && a["Activity"].ToString() == Activity);
        }

        [Fact]
        public void CachePageShowsResendsAndPurgesTheQueue()
        {
            DeviceRun.ResetServer();
            using (var device = new DeviceRun())
            {
                // The queued action goes out before Start, so the server refuses it and it stays with its message.
                var output = device.Run(DeviceRun.SignIn().Concat(new[]
                {
                    "tap ACT-1001", "invoke SetupMockCacheData 1", "tap Start",
                    "tap Options", "tap Connections", "tap Local", "tap Options", "tap Cache", "tap ActivityActionDB", "answer OK",
                    "tap Sync", "wait 5000", "invoke SetupMockCacheData 2", "refresh", "tap Delete", "answer Yes", "invoke GetCacheData"
                }).ToArray());
                // A queued row that carries an error is drawn with a background colour.
                var cache = output.Substring(output.IndexOf("> tap Cache"));
                Assert.Matches(@"^  row: ActivityActionDB \| .* \(background #FF8B0000\)$", cache.Split('\n').First(l => l.Contains("row:")));
                // Opening the row shows the message stored with it.
                Assert.Contains("alert: Data: Error: Activity ACT-1001 is not started.", output);
                // Sync after Start sends the held row, and the server now accepts it.
                Assert.Contains("toast: Success: 1 / 1 items synced.", output);
                var refreshed = output.Substring(output.IndexOf("> refresh"));
                // SetupMockCacheData 2 adds a row with no error, so after refresh no row has a
                // background.
                Assert.Contains("\n  row: ActivityActionDB", refreshed);
                Assert.DoesNotContain("(background", refreshed);
                Assert.Contains("alert: Delete: Delete all queued data? [Yes] [Cancel]", output);
                // Delete, confirmed with Yes, empties the queue.
                Assert.Empty(Printed(output));
                Assert.DoesNotContain("row:", DeviceRun.Last(output));
                // The one Generic action on the server is the row resent by Sync; the deleted row
                // was never sent.
                Assert.Equal(1, ActionsLogged("Generic"));
            }
        }

        [Fact]
        public void ReconnectSendsWhatWasQueuedOffline()
        {
            DeviceRun.ResetServer();
            using (var device = new DeviceRun())
            {
                // With the network off, Start and one GPS fix are queued; turning it on syncs
                // both.
                var output = device.Run(DeviceRun.SignIn().Concat(new[]
                {
                    "tap ACT-1001", "network off", "tap Start", "gps 33.77 -118.19", "invoke GetCacheData", "network on", "invoke GetCacheData"
                }).ToArray());
                var queued = output.Substring(0, output.IndexOf("> network on"));
                // The two queued rows appear in the order they were made, the action first and
                // then the fix.
                Assert.Equal(new[] { "1", "3" }, Printed(queued).Select(r => r["DBType"].ToString()));
                var reconnected = output.Substring(queued.Length);
                Assert.Contains("toast: Info: Connected", reconnected);
                Assert.Contains("toast: Success: Processed Data.", reconnected);
                Assert.Empty(Printed(reconnected));
                Assert.Equal(1, ActionsLogged("Start"));
                lock (DeviceRun.Store)
                    Assert.Contains(DeviceRun.Store.Rows("GpsFixes"), f => f["Activity"].ToString() == Activity);
            }
        }

        /// <summary>
        /// The mock service is installed before the sign-in, whose profile then replaces the Loon one; its switch
        /// holds an action back while off, and the next sync sends it once it is on.
        /// </summary>
        [Fact]
        public void TestHooksSwitchTheConnectionAndReadTheQueueAndLines()
        {
            DeviceRun.ResetServer();
            using (var device = new DeviceRun())
            {
                var output = device.Run(new[] { "invoke SetupMockData" }.Concat(DeviceRun.SignIn()).Concat(new[]
                {
                    "tap ACT-1001", "invoke ChangeConnectionState false", "tap Start", "invoke GetCacheData",
                    "invoke ChangeConnectionState true", "network off", "network on", "invoke GetCacheData", "invoke GetActivityLines " + Activity
                }).ToArray());
                // No command failed.
                Assert.DoesNotContain("error:", output);
                // The slice ends at the switch back on, so it holds the queue as printed while the
                // connection was off.
                var off = output.Substring(0, output.IndexOf("> invoke ChangeConnectionState true"));
                Assert.Contains("toast: Info: Action queued.", off.Substring(off.IndexOf("> tap Start")));
                Assert.Equal(new[] { "1" }, Printed(off).Select(r => r["DBType"].ToString()));
                var on = output.Substring(off.Length);
                // The queue read before GetActivityLines is empty, since the network toggle synced
                // the held action.
                Assert.Empty(Printed(on.Substring(0, on.IndexOf("> invoke GetActivityLines"))));
                Assert.Equal(1, ActionsLogged("Start"));
                var lines = Printed(output);
                // Each logistics order appears twice in the lines, and all of them belong to
                // ACT-1001.
                Assert.Equal(new[] { "LO-0001", "LO-0002", "LO-0001", "LO-0002" }, lines.Select(l => (string)l["LogisticsOrderID"]));
                Assert.All(lines, l => Assert.Equal(Activity, l["Activity"].ToString()));
            }
        }

        [Fact]
        public void SyncSendsNewAndNotConnectedRowsAndKeepsRefusedOnes()
        {
            DeviceRun.ResetServer();
            using (var device = new DeviceRun())
            {
                // SetupMockCacheData 3 queues rows after Start, so the server accepts them once
                // they are sent.
                device.Run(DeviceRun.SignIn().Concat(new[] { "tap ACT-1001", "tap Start", "invoke SetupMockCacheData 3" }).ToArray());
                // The device's home folder holds the app's SQLite file, opened directly while no
                // run is in progress.
                using (var db = new SQLiteConnection(Path.Combine(device.Home, "DBSQLite.db3"), storeDateTimeAsTicks: true))
                {
                    var rows = db.Table<GenericObjectCacheDB>().OrderBy(r => r.Id).ToList();
                    // "Not Connected." marks a row as never sent, so sync retries it; any other
                    // message marks a refused row that stays queued.
                    rows[0].ErrorMsg = "Not Connected.";
                    rows[1].ErrorMsg = "Refused before.";
                    db.Update(rows[0]);
                    db.Update(rows[1]);
                }
                // The sign-in at start sends the queue without forcing it.
                var left = Printed(device.Run("invoke GetCacheData"));
                // Only the row marked refused is left, with its message unchanged.
                Assert.Equal("Refused before.", (string)Assert.Single(left)["ErrorMsg"]);
                // The Not Connected row and the row with no message were both sent.
                Assert.Equal(2, ActionsLogged("Generic"));
            }
        }
    }
}
