/*
 * Drives the phone app through the Demand page as the dock worker and checks both the printed
 * screens and the rows the server stores. Each test calls RunOnDemand, which resets the server
 * data, starts a device with an empty home folder, signs in and taps Demand before the test's own
 * commands; the whole printout comes back as one string. After and DeviceRun.Last cut single
 * screens out of that string. Rows and Parent read server tables under the store's lock to confirm
 * that saves, prints, tags, parent changes and inspections arrived.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using D365;
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// Dock demand as the dock worker works it: looking up a plate or an order (J33), the order's units (J34), adding
    /// a unit and its options (J35), labels (J36), damage tags (J37), a new parent (J38) and an inspection of an
    /// order's unit (J22).
    /// </summary>
    public class DemandTests
    {
        /// <summary>
        /// Runs the commands from a fresh start, signed in as the dock worker on the Demand page.
        /// </summary>
        static string RunOnDemand(params string[] commands)
        {
            // Resetting first means each test sees the data as data.json has it, with the dock
            // worker as the sign-in user; the store is shared by all tests, which the assembly
            // runs one at a time.
            DeviceRun.ResetServer("dock@calrora.test");
            // A new DeviceRun has its own empty home folder, so the app starts with no saved
            // profile and SignIn must add one; disposing deletes the folder.
            using (var device = new DeviceRun())
            {
                // The echoed 'tap Demand' line that this prefix always prints is the anchor After
                // searches from.
                return device.Run(DeviceRun.SignIn().Concat(new[] { "tap Demand" }).Concat(commands).ToArray());
            }
        }

        /// <summary>
        /// The commands that open the unit LP-1002 of the order LO-0001 and choose option from its Options.
        /// </summary>
        static string[] OnUnit(string option, params string[] then)
        {
            // Typing the order id opens the order page, where LP-1002 is one of the listed units;
            // tapping it, then Options and the option name, leaves the option's page open for the
            // commands in then.
            return new[] { "type DemandEntry LO-0001", "tap LP-1002", "tap Options", "tap " + option }.Concat(then).ToArray();
        }

        /// <summary>
        /// The screen printed after the first run of command on the Demand page or past it.
        /// </summary>
        static string After(string output, string command)
        {
            // Searching from the 'tap Demand' echo skips the sign-in commands, which also send
            // 'tap Options' and 'tap Save'; without that start, After(output, "tap Save") would
            // return the connection form's save. The command must sit between newlines, so 'type
            // QtyEntry 5' cannot match 'type QtyEntry 50'.
            var at = output.IndexOf("\n> " + command + "\n", output.IndexOf("\n> tap Demand\n", StringComparison.Ordinal), StringComparison.Ordinal);
            Assert.True(at >= 0, "not run: " + command);
            var next = output.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
            // The slice runs from the newline before the echo up to the next echoed command, or to
            // the end when command was the last one, so it holds the echo line and the screen that
            // command produced.
            return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
        }

        /// <summary>
        /// Copies each row of table while holding the store's lock, the same lock ResetServer
        /// takes, so assertions read a snapshot that later server writes cannot change.
        /// </summary>
        static JsonObject[] Rows(string table)
        {
            var store = DeviceRun.Store;
            lock (store)
            {
                // DeepClone returns a detached JsonNode; AsObject turns it back into the
                // JsonObject the rows are.
                return store.Rows(table).Select(r => r.DeepClone().AsObject()).ToArray();
            }
        }

        [Fact]
        public void DemandOpensAPlatesUnitOrAnOrder()
        {
            var output = RunOnDemand("tap Next", "type DemandEntry NOPE-99", "type DemandEntry LP-1002", "back", "type DemandEntry LO-0001", "back",
                "tap DemandEntryTapped", "scan LP-2006");
            // Next with nothing typed only shows a hint toast.
            Assert.Contains("toast: Info: Demand entry", After(output, "tap Next"));
            // An id that is neither an order nor a plate keeps the entry page and empties the
            // entry, as the entry line ending right after its label shows.
            var unknown = After(output, "type DemandEntry NOPE-99");
            Assert.Contains("(DemandEntryPage)", unknown);
            Assert.Contains("entry DemandEntry (Demand entry): \n", unknown);
            Assert.Contains("toast: Info: NOPE-99 is neither an order nor a licence plate.", unknown);
            // A plate opens its unit under its order, with plate and name shown but disabled.
            var unit = After(output, "type DemandEntry LP-1002");
            Assert.Contains("(OrderHandlingUnitDetailsPage)", unit);
            Assert.Contains("label: LO-0001\n", unit);
            Assert.Contains("entry LicensePlateEntry (Enter licence plate:): LP-1002 (disabled)", unit);
            Assert.Contains("entry NameEntry (Enter name:): Carton 1 (disabled)", unit);
            Assert.Contains("== Order details (OrderDetailsPage) ==", After(output, "type DemandEntry LO-0001"));
            // The plate taken through the entry's scan button opens that unit just as typing does.
            Assert.Contains("entry LicensePlateEntry (Enter licence plate:): LP-2006 (disabled)", DeviceRun.Last(output));
        }

        [Fact]
        public void OrderListsItsUnitsAndOpensOneLocked()
        {
            var output = RunOnDemand("type DemandEntry LO-0001", "tap LP-1003");
            // The order page lists its units in stored order with item, quantity and position.
            Assert.Contains("label: Ralla Foods\nlabel: Order info:\nlabel: LO-0001\nlabel: PO-7781\nlist HUListView:\n"
                + "  row: LP-1001 | Item: ITM-FLOUR | Qty: 1 | Position: STAGE-A1\n"
                + "  row: LP-1002 | Item: ITM-FLOUR | Qty: 20 | Position: STAGE-A1\n"
                + "  row: LP-1003 | Item: ITM-SUGAR | Qty: 20 | Position: STAGE-A1\n", After(output, "type DemandEntry LO-0001"));
            // A unit opened from the order list is read-only: both the plate and the Save button
            // are disabled.
            var unit = DeviceRun.Last(output);
            Assert.Contains("entry LicensePlateEntry (Enter licence plate:): LP-1003 (disabled)", unit);
            Assert.Contains("button: [Save] (disabled)", unit);
        }

        [Fact]
        public void AddedUnitJoinsTheOrderAndReachesThePositionPage()
        {
            // Adds a unit from the order's Options, tries Unload before saving, saves with a taken
            // plate, then with a quantity that is not a number, then with 5, and finally opens
            // Load, Transfer and Unload, each followed by back, and backs out twice to the order
            // page.
            var output = RunOnDemand("type DemandEntry LO-0001", "tap Options", "tap Add handling unit", "tap Options", "tap Unload",
                "type LicensePlateEntry LP-1001", "type NameEntry Carton 9", "type ItemIdEntry ITM-SALT", "type QtyEntry 5", "type UOMEntry ea", "tap Save",
                "type QtyEntry five", "type LicensePlateEntry LP-9001", "tap Save", "type QtyEntry 5", "tap Save",
                "tap Options", "tap Load", "back", "tap Options", "tap Transfer", "back", "tap Options", "tap Unload", "back", "back");
            // The first 'tap Unload' is the one before any save, so only the hint appears.
            Assert.Contains("toast: Info: Save the handling unit first.", After(output, "tap Unload"));
            // The first save uses LP-1001, a plate the order already lists, and is refused.
            Assert.Contains("toast: Info: Licence plate LP-1001 already exists.", After(output, "tap Save"));
            // A quantity that is not a number saves nothing and leaves the form open.
            var five = output.IndexOf("> type QtyEntry five");
            // The slice starts at the 'five' echo and ends before the later 'type QtyEntry 5'
            // echo; searching from five skips the 'type QtyEntry 5' of the first fill.
            var notANumber = output.Substring(five, output.IndexOf("> type QtyEntry 5\n", five) - five);
            Assert.Contains("toast: Info: The handling unit could not be saved.", notANumber);
            // The screen after the slice's last command, the failed 'tap Save', still shows Carton
            // 9 without '(disabled)', so the form stays editable.
            Assert.Contains("entry NameEntry (Enter name:): Carton 9\n", notANumber.Substring(notANumber.LastIndexOf("\n> ")));
            Assert.DoesNotContain("crash:", output);
            // After the good save the name locks and the success toast appears.
            Assert.Contains("entry NameEntry (Enter name:): Carton 9 (disabled)", output);
            Assert.Contains("toast: Success: Handling unit saved.", output);
            // Splitting on the title and subtracting one counts its appearances: Load, Transfer
            // and Unload of the saved unit each open the position page, giving three, so Unload
            // works once the unit is saved.
            Assert.Equal(3, output.Split("== LO-0001 (PositionSelectionPage) ==").Length - 1);
            // Transfer fills the plate entry with the new unit and locks it.
            Assert.Contains("entry HandlingUnitEntry (Scan handling unit): LP-9001 (disabled)", After(output, "tap Transfer"));
            // After the two backs the order page lists the new unit; its quantity prints as 5.0
            // and it has no position yet.
            Assert.Contains("  row: LP-9001 | Item: ITM-SALT | Qty: 5.0 | Position: \n", DeviceRun.Last(output));
            // Single throws if the plate was stored twice or not at all.
            var added = Rows("SYTATIAHandlingUnits").Single(h => Store.Str(h, "WHSLicensePlateId") == "LP-9001");
            // LogisticsTable holds the same value the order print row records in
            // LabelsPrintForAUnitAndForTheWholeOrder, tying the unit to LO-0001.
            Assert.Equal(5637180001, Store.Long(added, "LogisticsTable"));
            Assert.Equal("Carton 9", Store.Str(added, "Name"));
        }

        [Fact]
        public void LabelsPrintForAUnitAndForTheWholeOrder()
        {
            // The first Print comes from the order's Options, the second from unit LP-1002's
            // Options.
            var output = RunOnDemand("type DemandEntry LO-0001", "tap Options", "tap Print", "tap LP-1002", "tap Options", "tap Print");
            Assert.Contains("toast: Success: Label sent to the printer.", After(output, "tap Print"));
            Assert.Contains("toast: Success: Label sent to the printer.", DeviceRun.Last(output));
            // Each print row renders as kind, record value and label count; the order print
            // records 3 labels and the unit print 1, in the order printed.
            var prints = Rows("Prints").Select(p => $"{Store.Str(p, "Kind")} {Store.Long(p, "RecId")} {Store.Long(p, "Labels")}");
            Assert.Equal(new[] { "LogisticsOrder 5637180001 3", "HandlingUnit 5637190002 1" }, prints);
        }

        [Fact]
        public void DamageTagsShowWhenThePageAppearsAgain()
        {
            // Adds two tags, each picked from the action sheet and given a comment by answering
            // the prompt, then leaves and reopens the Damage page.
            var output = RunOnDemand(OnUnit("Damage", "tap Options", "tap Add tag", "tap DMG-CRUSH", "answer Corner crushed",
                "tap Options", "tap Add tag", "tap DMG-TORN", "answer Wrap torn", "back", "tap Options", "tap Damage"));
            Assert.Contains("action sheet: Select a tag: [DMG-CRUSH] [DMG-WET] [DMG-TORN] [Cancel]", After(output, "tap Add tag"));
            Assert.Contains("toast: Success: Tag added.", After(output, "answer Corner crushed"));
            // The last screen is the reopened tag page, which lists both tags with their comments.
            Assert.Contains("== LP-1002 (TagStackPage) ==", DeviceRun.Last(output));
            Assert.Contains("list AppliedTagsList:\n  row: DMG-CRUSH | HandlingUnit | Corner crushed\n  row: DMG-TORN | HandlingUnit | Wrap torn\n", DeviceRun.Last(output));
            // RefRecId keeps only LP-1002's tags, its value being the one the unit print row
            // records; both carry the Worker value the inspection test also expects.
            var tags = Rows("SYTATIATagStacks").Where(t => Store.Long(t, "RefRecId") == 5637190002).Select(t => Store.Str(t, "SYTATIATag_SYTATIATagId") + " " + Store.Long(t, "Worker"));
            Assert.Equal(new[] { "DMG-CRUSH 5637144577", "DMG-TORN 5637144577" }, tags);
        }

        [Fact]
        public void UnitTakesANewParentOnItsOrderThenIsOrphaned()
        {
            // LP-2001 is tried first and refused, then LP-1003 of the same order is confirmed.
            var output = RunOnDemand(OnUnit("Change parent", "type NewParentEntry LP-2001", "type NewParentEntry LP-1003", "answer Confirm"));
            Assert.Contains("toast: Error: The licence plate is not on this order.", After(output, "type NewParentEntry LP-2001"));
            // The confirmation names the chosen parent, Carton 2 with plate LP-1003.
            Assert.Contains("alert: Selection confirmation: Assign new parent\nName: Carton 2\nLicence plate: LP-1003 [Confirm] [Cancel]", output);
            Assert.Contains("toast: Success: Parent changed.", DeviceRun.Last(output));
            Assert.Equal(5637190003, Parent(5637190002));

            // No ResetServer here: the server keeps the parent just set, while the new device
            // folder means signing in again.
            using (var device = new DeviceRun())
            {
                // Saving with no new parent typed asks to remove the parent.
                output = device.Run(DeviceRun.SignIn().Concat(new[] { "tap Demand" }).Concat(OnUnit("Change parent", "tap Save", "answer Confirm")).ToArray());
            }
            // The page now shows the order, then the current parent's name and plate.
            Assert.Contains("label: LO-0001\nlabel: Carton 2\nlabel: LP-1003\n", After(output, "tap Change parent"));
            Assert.Contains("alert: Selection confirmation: Remove the handling unit from its parent? [Confirm] [Cancel]", After(output, "tap Save"));
            Assert.Contains("(OrderHandlingUnitDetailsPage)", DeviceRun.Last(output));
            // Confirming the removal leaves 0 as the stored parent.
            Assert.Equal(0, Parent(5637190002));
        }

        /// <summary>
        /// Reads ParentHandlingUnit of the row whose HandlingUnit equals unit; Single throws when
        /// no row or more than one matches.
        /// </summary>
        static long Parent(long unit)
        {
            return Store.Long(Rows("SYTATIAHandlingUnits").Single(h => Store.Long(h, "HandlingUnit") == unit), "ParentHandlingUnit");
        }

        [Fact]
        public void InspectionOfAnOrdersUnitIsLoggedForTheUnit()
        {
            // Picks the DAMAGE inspection type, answers its first question with Torn and a
            // comment, the next with Yes, then finishes.
            var output = RunOnDemand(OnUnit("Inspection", "tap DAMAGE", "pick OptionPicker Torn", "type CommentEntry corner torn", "tap Next",
                "pick OptionPicker Yes", "tap Finish"));
            Assert.Contains("toast: Success: Inspection saved.", DeviceRun.Last(output));
            // Assert.Single holds only if finishing wrote exactly one log row.
            var log = Assert.Single(Rows("InspectionLogs"));
            Assert.Equal("DAMAGE", Store.Str(log, "InspectionTypeId"));
            Assert.Equal(5637190002, Store.Long(log, "HandlingUnit"));
            Assert.Equal(5637144577, Store.Long(log, "Worker"));
        }
    }
}
