using System;
using System.Linq;
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// Blind unload (J30): plates unloaded into a dock activity, the success and fail counters and their lists, the
    /// End button, and the rules they rest on.
    /// </summary>
    public class BlindUnloadTests
    {
        /// <summary>
        /// The commands that sign the dock worker in from a fresh start and open the blind unload of DOCK-2001 with
        /// the INBOUND order type.
        /// </summary>
        static string[] OpenBlindUnload(params string[] then)
        {
            return DeviceRun.SignIn().Concat(new[] { "tap Activity", "tap DOCK-2001", "tap Options", "tap Blind unload", "tap INBOUND" }).Concat(then).ToArray();
        }

        static string After(string output, string command)
        {
            var at = output.IndexOf("\n> " + command + "\n", StringComparison.Ordinal);
            Assert.True(at >= 0, "not run: " + command);
            var next = output.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
            return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
        }

        [Fact]
        public void UnloadsNewPlatesCountsTheKnownOneAsFailedAndEndsTheActivity()
        {
            DeviceRun.ResetServer("dock@calrora.test");
            lock (DeviceRun.Store)
            {
                var activity = DeviceRun.Store.Activity(5637150011);
                activity["StartDateTime"] = D365.Store.Date(DateTimeOffset.UtcNow.AddMinutes(-5));
                activity["State"] = "InUse";
            }
            using (var device = new DeviceRun())
            {
                var output = device.Run(OpenBlindUnload("invoke SetupMockCacheData 1", "pick picker CARTON",
                    "type BlindDemandEntry BU-9001", "tap BlindDemandEntryTapped", "scan BU-9002", "type BlindDemandEntry BU-9003", "type BlindDemandEntry LP-1001", "tap OK", "answer OK",
                    "tap Successful unloads", "tap BU-9001", "tap Cancel", "tap Failed unloads", "tap LP-1001", "tap Cancel", "tap End", "invoke GetCacheData"));
                Assert.Contains("label: INBOUND\nbutton: [End]", After(output, "tap INBOUND"));
                Assert.DoesNotContain("unloads", After(output, "tap INBOUND"));
                Assert.Contains("alert: Alert: Enter a licence plate. [OK]", After(output, "tap OK"));
                Assert.Contains("label: Successful unloads (tap)\nlabel: 3 (tap)\nlabel: Failed unloads (tap)\nlabel: 1 (tap)", After(output, "answer OK"));
                Assert.Contains("row: BU-9001 | icon f106 | Licence plate BU-9001 unloaded on order BU-", After(output, "tap BU-9001"));
                Assert.Contains("row: LP-1001 | icon f106 | Licence plate LP-1001 already exists.", After(output, "tap LP-1001"));
                var end = After(output, "tap End");
                Assert.Contains("toast: Success: Activity ended.", end);
                Assert.DoesNotContain("[End]", end);
                // End sends its own action and leaves another queued one in the queue.
                Assert.Contains("\\\"SYTATIAActionType\\\":\\\"Generic\\\"", DeviceRun.Last(output));
                lock (DeviceRun.Store)
                {
                    var store = DeviceRun.Store;
                    Assert.Equal("Completed", D365.Store.Str(store.Activity(5637150011), "StatusId"));
                    foreach (var plate in new[] { "BU-9001", "BU-9002", "BU-9003" })
                    {
                        var unit = store.Rows("SYTATIAHandlingUnits").Single(h => D365.Store.Str(h, "WHSLicensePlateId") == plate);
                        Assert.Equal("CARTON", D365.Store.Str(unit, "SYTATIAObjectType_SYTATIAObjectTypeId"));
                        Assert.Contains(store.Rows("ActivityLogisticsHandlingUnits"), l => D365.Store.Long(l, "ActivityTableRecId") == 5637150011 && D365.Store.Long(l, "HandlingUnitRecId") == D365.Store.Long(unit, "HandlingUnit"));
                    }
                }
            }
        }

        /// <summary>
        /// Offline nothing reaches the server, so the plate counts as failed with the reason; an activity that is not
        /// started offers no End, and the first unit type is picked for the user.
        /// </summary>
        [Fact]
        public void OfflinePlateFailsWithoutEndForAnActivityNotStarted()
        {
            DeviceRun.ResetServer("dock@calrora.test");
            using (var device = new DeviceRun())
            {
                var output = device.Run(OpenBlindUnload("network off", "type BlindDemandEntry BU-9001", "tap Failed unloads", "tap BU-9001"));
                var page = After(output, "tap INBOUND");
                Assert.Contains("picker picker (Select handling unit type): PALLET of PALLET, CARTON", page);
                Assert.DoesNotContain("[End]", page);
                Assert.Contains("row: BU-9001 | icon f106 | Not connected.", DeviceRun.Last(output));
                lock (DeviceRun.Store)
                    Assert.DoesNotContain(DeviceRun.Store.Rows("SYTATIAHandlingUnits"), h => D365.Store.Str(h, "WHSLicensePlateId") == "BU-9001");
            }
        }
    }
}
