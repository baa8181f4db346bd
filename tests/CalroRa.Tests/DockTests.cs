/*
 * Drives the phone app through Dock mode as the dock worker and checks the printed screens against
 * server rows for activities, handling units, transfers and the action log. Tests either reset the
 * server plainly, leaving activities as data.json has them, or call ResetStarted, which marks one
 * activity as started so plates can be scanned and moved without tapping Start. OpenUnits supplies
 * sign-in and the way to the first line's units under Unload, Load or Transfer. After and
 * DeviceRun.Last cut screens from the printout, while Activity, Unit and Positions read rows
 * inside the store's lock.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// Dock mode as the dock worker works it: the dock list (J25, J26), an activity's lines (J27), loading and
    /// unloading their units (J28), starting and ending the activity (J29), moving units to positions (J31) and the
    /// unit inquiry (J32), with the plate and position checks they rest on.
    /// </summary>
    public class DockTests
    {
        /// <summary>
        /// The commands that sign the dock worker in from a fresh start and open the units of the first line of an
        /// activity for an option of the activity's Options (Unload, Load, Transfer).
        /// </summary>
        static string[] OpenUnits(string activityId, string option, params string[] then)
        {
            // 'tap 1' selects the activity's first line before Options; without a selected line
            // Options gives the 'Select an activity line first' alert instead of the units.
            return DeviceRun.SignIn().Concat(new[] { "tap Activity", "tap " + activityId, "tap 1", "tap Options", "tap " + option }).Concat(then).ToArray();
        }

        /// <summary>
        /// The screen printed after the first run of command.
        /// </summary>
        static string After(string output, string command)
        {
            // Unlike the Demand tests' version this searches from the start of the printout, so a
            // command the sign-in prefix also sends, such as 'tap Options' or 'tap Save', would
            // match there; the tests here look up only commands the prefix does not send, or 'tap
            // AuthADUsr', its last one.
            var at = output.IndexOf("\n> " + command + "\n", StringComparison.Ordinal);
            Assert.True(at >= 0, "not run: " + command);
            // The slice ends before the next echoed command, or at the end of the output when
            // command was the last.
            var next = output.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
            return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
        }

        /// <summary>
        /// First throws if no activity has that id; callers hold the store's lock around the call
        /// and their use of the row.
        /// </summary>
        static JsonObject Activity(string activityId)
        {
            return DeviceRun.Store.Rows("SYTATIAActivityTableMobiles").First(a => D365.Store.Str(a, "ActivityID") == activityId);
        }

        static JsonObject Unit(string plate)
        {
            return DeviceRun.Store.Rows("SYTATIAHandlingUnits").First(h => D365.Store.Str(h, "WHSLicensePlateId") == plate);
        }

        /// <summary>
        /// Puts the server's data back, the dock worker signing in, with the activity already started.
        /// </summary>
        static void ResetStarted(string activityId)
        {
            // Starts from data.json with the dock worker as sign-in user, then edits the activity
            // row under the store's lock.
            DeviceRun.ResetServer("dock@calrora.test");
            lock (DeviceRun.Store)
            {
                var activity = Activity(activityId);
                // A start five minutes back, state InUse and status InProgress let the tests that
                // use this scan and move plates without tapping Start, which a plain reset
                // requires.
                activity["StartDateTime"] = D365.Store.Date(DateTimeOffset.UtcNow.AddMinutes(-5));
                activity["State"] = "InUse";
                activity["StatusId"] = "InProgress";
            }
        }

        /// <summary>
        /// Position and previous position of a unit on the server.
        /// </summary>
        static string Positions(string plate)
        {
            // Gives 'position from previous position', e.g. 'TRL-22 from STAGE-C1' once LP-2005
            // has been loaded onto TRL-22.
            lock (DeviceRun.Store)
                return D365.Store.Str(Unit(plate), "Position") + " from " + D365.Store.Str(Unit(plate), "Previous Position");
        }

        [Fact]
        public void ActivityShowsTheOpenDockActivitiesOfTheWorkersFacility()
        {
            DeviceRun.ResetServer("dock@calrora.test");
            using (var device = new DeviceRun())
            {
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "tap Activity" }).ToArray());
                // Signing in as the dock worker lands on the Dock page with Activity and Demand.
                Assert.Contains("== Dock (DockOptionsPage) ==\ntoolbar: [Options]\nbutton: [Activity]\nbutton: [Demand]", After(output, "tap AuthADUsr"));
                var list = DeviceRun.Last(output);
                Assert.Contains("(ActivityDockModePage) ==", list);
                Assert.Contains("row: DOCK-2001 | Position: DOOR-03 | Logistics orders: 2 | Handling units: 4 | Assigned", list);
                Assert.Contains("row: DOCK-2002", list);
                // DOCK-2003 is unavailable, the ACT activities belong to no facility.
                Assert.DoesNotContain("DOCK-2003", list);
                Assert.DoesNotContain("ACT-", list);
            }
        }

        [Fact]
        public void SearchFiltersAndAScannedIdOfOneActivityOpensIt()
        {
            DeviceRun.ResetServer("dock@calrora.test");
            using (var device = new DeviceRun())
            {
                // Typing DOCK filters the list and keeps both rows; the scan button then takes
                // DOCK-2002 and opens its details directly.
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "tap Activity", "type Search DOCK", "tap SearchScanTapped", "scan DOCK-2002" }).ToArray());
                var searched = After(output, "type Search DOCK");
                Assert.Contains("(ActivityDockModePage) ==", searched);
                Assert.Contains("row: DOCK-2001", searched);
                Assert.Contains("row: DOCK-2002", searched);
                Assert.Contains("== Activity details (ActivityDetailsPage) ==\ntoolbar: [Refresh] [Options]\nlabel: DOCK-2002", DeviceRun.Last(output));
            }
        }

        [Fact]
        public void DetailsListTheLinesAndAnOptionWorksOnTheSelectedLine()
        {
            DeviceRun.ResetServer("dock@calrora.test");
            using (var device = new DeviceRun())
            {
                var output = device.Run(DeviceRun.SignIn().Concat(new[]
                {
                    "tap Activity", "tap DOCK-2001", "tap Options", "tap Load", "answer OK", "tap 2", "tap Options", "tap Unload",
                }).ToArray());
                var details = After(output, "tap DOCK-2001");
                // The details show the counts, the status and both lines with dock door and
                // address.
                Assert.Contains("label: DOCK-2001\nlabel: Orders: 2\nlabel: Handling units: 4\nlabel: Assigned\nlist ActivityLineListView:\n"
                    + "  row: 1 | Dock Door 3 | 100 Harbor Way | Long Beach, CA 90802\n  row: 2 | Dock Door 3", details);
                Assert.Contains("alert: Alert: Select an activity line first. [OK]", After(output, "tap Load"));
                var units = DeviceRun.Last(output);
                Assert.Contains("== Handling unit details (ActivityHandlingUnitDetailsPage) ==", units);
                Assert.Contains("row: LP-2004 | Inbound pallet 3", units);
                Assert.DoesNotContain("LP-2001", units);
            }
        }

        [Fact]
        public void UnloadOpensTheScannedPlateOfTheLineOrTheSelectedOnes()
        {
            ResetStarted("DOCK-2001");
            using (var device = new DeviceRun())
            {
                // Searches a plate of another line, scans one of this line, goes back, then
                // selects two units and goes on with Next.
                var output = device.Run(OpenUnits("DOCK-2001", "Unload", "type Search LP-2004", "tap OnSearchScanButtonClicked", "scan LP-2003", "back",
                    "toggle LP-2001", "toggle LP-2003", "tap Next"));
                // Unload lists the units without a parent: the carton LP-2002 is not offered.
                var units = After(output, "tap Unload");
                Assert.Contains("row: LP-2001 | Inbound pallet 1", units);
                Assert.Contains("row: LP-2003 | Inbound pallet 2", units);
                Assert.DoesNotContain("LP-2002", units);
                Assert.Contains("toast: Error: Licence plate not found.", After(output, "type Search LP-2004"));
                // A scanned plate opens the position page for that unit alone, plate filled and
                // locked and RACK-01-01 suggested.
                var scanned = After(output, "scan LP-2003");
                Assert.Contains("== LO-0005 (PositionSelectionPage) ==", scanned);
                Assert.Contains("label: Inbound pallet 2", scanned);
                Assert.Contains("entry HandlingUnitEntry (Scan handling unit): LP-2003 (disabled)", scanned);
                Assert.Contains("entry SuggestedPositionEntry (Scan position): RACK-01-01\n", scanned);
                // With two units selected, Next opens Inbound pallet 1's page with an empty plate
                // entry to scan, and Unload shows no position verification entry, unlike Transfer.
                var next = DeviceRun.Last(output);
                Assert.Contains("label: Inbound pallet 1", next);
                Assert.Contains("entry HandlingUnitEntry (Scan handling unit): \n", next);
                Assert.DoesNotContain("PositionVerificationEntry", next);
            }
        }

        [Fact]
        public void LoadPutsTheScannedPlateOnTheActivitysAsset()
        {
            ResetStarted("DOCK-2002");
            using (var device = new DeviceRun())
            {
                // On Load a typed plate is put onto TRL-22 at once, without the position page;
                // LP-2006 is then selected and opened.
                var output = device.Run(OpenUnits("DOCK-2002", "Load", "type Search LP-2005", "toggle LP-2006", "tap Next"));
                Assert.Contains("toast: Success: LP-2005 put to position.", After(output, "type Search LP-2005"));
                // The previous position keeps where the unit stood before, STAGE-C1.
                Assert.Equal("TRL-22 from STAGE-C1", Positions("LP-2005"));
                var next = DeviceRun.Last(output);
                Assert.Contains("label: Outbound pallet 2", next);
                // The page for the next unit suggests the same TRL-22.
                Assert.Contains("entry SuggestedPositionEntry (Scan position): TRL-22\n", next);
            }
        }

        [Fact]
        public void StartAndEndTheActivityFromItsUnits()
        {
            // A plain reset leaves DOCK-2001 assigned, so its units page offers Start.
            DeviceRun.ResetServer("dock@calrora.test");
            using (var device = new DeviceRun())
            {
                var output = device.Run(OpenUnits("DOCK-2001", "Unload", "tap Start", "back", "tap 1", "tap Options", "tap Unload", "tap End"));
                Assert.Contains("label: DOCK-2001\nlabel: Assigned\nbutton: [Start]", After(output, "tap Unload"));
                Assert.Contains("label: InProgress", After(output, "tap Start"));
                Assert.Contains("toast: Success: Activity started.", After(output, "tap Start"));
                var ended = DeviceRun.Last(output);
                Assert.Contains("label: Completed", ended);
                Assert.Contains("toast: Success: Activity ended.", ended);
                // Exactly two action log rows, Start then End, must exist, in that order.
                lock (DeviceRun.Store)
                {
                    var activity = Activity("DOCK-2001");
                    Assert.Equal("Completed", D365.Store.Str(activity, "StatusId"));
                    Assert.Equal(new[] { "Start", "End" }, DeviceRun.Store.Rows("ActionLog").Select(a => D365.Store.Str(a, "Type")));
                }
            }
        }

        [Fact]
        public void MoveTheSelectedUnitsToTheSuggestedThenATypedPosition()
        {
            ResetStarted("DOCK-2001");
            using (var device = new DeviceRun())
            {
                // The first page is for LP-2001, so scanning LP-2003 there is refused; LP-2001
                // then goes to the suggested position, and on the second page a typed position
                // replaces the suggestion before LP-2003 is scanned.
                var output = device.Run(OpenUnits("DOCK-2001", "Unload", "toggle LP-2001", "toggle LP-2003", "tap Next",
                    "type HandlingUnitEntry LP-2003", "type HandlingUnitEntry LP-2001", "type SuggestedPositionEntry RACK-09-09", "type HandlingUnitEntry LP-2003"));
                Assert.Contains("toast: Info: The scanned licence plate does not match.", After(output, "type HandlingUnitEntry LP-2003"));
                var second = After(output, "type HandlingUnitEntry LP-2001");
                Assert.Contains("toast: Success: LP-2001 put to position.", second);
                Assert.Contains("label: Inbound pallet 2", second);
                // After the first move the page turns to Inbound pallet 2, with next activity and
                // sequence labels, here sequence 0, and a cleared plate entry.
                Assert.Contains("label: Next activity:\nlabel: Item:", second);
                Assert.Contains("label: Next sequence:\nlabel: 0\n", second);
                Assert.Contains("entry HandlingUnitEntry (Scan handling unit): \n", second);
                // Moving the last selected unit returns to the units page.
                var back = DeviceRun.Last(output);
                Assert.Contains("(ActivityHandlingUnitDetailsPage) ==", back);
                Assert.Contains("toast: Success: LP-2003 put to position.", back);
                // Both units came from TRL-21; LP-2001 took the suggested RACK-01-01, LP-2003 the
                // typed RACK-09-09.
                Assert.Equal("RACK-01-01 from TRL-21", Positions("LP-2001"));
                Assert.Equal("RACK-09-09 from TRL-21", Positions("LP-2003"));
            }
        }

        [Fact]
        public void AMoveThatCannotBeSentFailsAndKeepsTheUnitOnThePage()
        {
            ResetStarted("DOCK-2001");
            using (var device = new DeviceRun())
            {
                // 'network off' cuts the device's connection before OK sends the move for LP-2001.
                var output = device.Run(OpenUnits("DOCK-2001", "Unload", "toggle LP-2001", "tap Next", "network off", "tap OK"));
                var failed = DeviceRun.Last(output);
                Assert.Contains("== LO-0005 (PositionSelectionPage) ==", failed);
                // The error keeps the position page open.
                Assert.Contains("toast: Error: Transfer failed: Not Connected.", failed);
                // No transfer row reached the server.
                lock (DeviceRun.Store)
                    Assert.Empty(DeviceRun.Store.Rows("Transfers"));
            }
        }

        [Fact]
        public void InquiryShowsTheUnitItsParentChildrenSiblingsAndPairedActivities()
        {
            DeviceRun.ResetServer("dock@calrora.test");
            using (var device = new DeviceRun())
            {
                // Inquiry is tried with no unit selected, then for LP-2002, opening its child,
                // sibling and paired activity sections in turn; Transfer lists LP-2002 although
                // Unload leaves it out.
                var output = device.Run(OpenUnits("DOCK-2001", "Transfer", "tap Options", "tap Handling unit inquiry", "toggle LP-2002", "tap Options",
                    "tap Handling unit inquiry", "tap Child handling units", "tap Sibling handling units", "tap Paired activities"));
                Assert.Contains("toast: Info: Select a handling unit first.", After(output, "tap Handling unit inquiry"));
                var inquiry = DeviceRun.Last(output);
                // The last screen holds the unit's name, plate, parent and position plus the rows
                // each section added.
                Assert.Contains("== Handling unit inquiry (HandlingUnitInquiry) ==\nlabel: Name\nlabel: Inbound carton 1\nlabel: Licence plate\nlabel: LP-2002", inquiry);
                Assert.Contains("label: Parent handling unit\nlabel: Inbound pallet 1\n", inquiry);
                Assert.Contains("label: Position\nlabel: TRL-21\n", inquiry);
                Assert.Contains("row: Inbound box 1 | LP-2009 | ITM-OATS | 6 | LO-0005 | TRL-21", inquiry);
                Assert.Contains("row: Inbound carton 2 | LP-2008 | ITM-OATS | 12 | LO-0005 | TRL-21", inquiry);
                // DOCK-2001 shows as Assigned because the plain reset left it unstarted.
                Assert.Contains("list PairedActivityList:\nlabel: Activity\nlabel: Status\n  row: DOCK-2001 | Assigned", inquiry);
            }
        }

        [Fact]
        public void PlateChecksNeedAStartedActivityAndAPlateOfTheList()
        {
            DeviceRun.ResetServer("dock@calrora.test");
            using (var device = new DeviceRun())
            {
                // Search and Next come before Start and are refused; after Start a lowercase plate
                // is searched, the search is emptied, two units are selected and LP-2001 is
                // scanned in lowercase.
                var output = device.Run(OpenUnits("DOCK-2001", "Unload", "type Search LP-2003", "tap Next", "tap Start", "type Search lp-2003",
                    "type Search", "toggle LP-2001", "toggle LP-2003", "tap Next", "type HandlingUnitEntry lp-2001"));
                Assert.Contains("toast: Error: Start the activity first.", After(output, "type Search LP-2003"));
                Assert.Contains("toast: Error: Start the activity first.", After(output, "tap Next"));
                // The list's plates match exactly; the position page takes the plate in any case.
                Assert.Contains("toast: Error: Licence plate not found.", After(output, "type Search lp-2003"));
                // The lowercase scan still moves LP-2001 to the suggested RACK-01-01.
                Assert.Contains("toast: Success: LP-2001 put to position.", DeviceRun.Last(output));
                Assert.Equal("RACK-01-01 from TRL-21", Positions("LP-2001"));
            }
        }

        [Fact]
        public void PositionVerificationMustMatchThePosition()
        {
            ResetStarted("DOCK-2001");
            using (var device = new DeviceRun())
            {
                // Transfer asks to verify the position: a wrong one is tried first, then the right
                // one in lowercase.
                var output = device.Run(OpenUnits("DOCK-2001", "Transfer", "toggle LP-2003", "tap Next", "type PositionVerificationEntry RACK-01-02", "tap OK",
                    "type PositionVerificationEntry rack-01-01", "tap OK"));
                Assert.Contains("entry PositionVerificationEntry (Position verification): \n", After(output, "tap Next"));
                // A mismatch keeps the page open.
                Assert.Contains("toast: Info: The position does not match.", After(output, "tap OK"));
                Assert.Contains("toast: Success: LP-2003 put to position.", DeviceRun.Last(output));
                Assert.Equal("RACK-01-01 from TRL-21", Positions("LP-2003"));
                // Exactly one transfer row exists, so the refused verification sent none.
                lock (DeviceRun.Store)
                    Assert.Single(DeviceRun.Store.Rows("Transfers"));
            }
        }
    }
}
