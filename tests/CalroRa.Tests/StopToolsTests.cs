/*
 * Checks the driver's stop tools on a started activity, plus collection data for both driver and
 * dock users, by running scripted commands on a simulated device. Most device tests use
 * RunStarted, which resets the server, signs in and starts ACT-1001 before running the test's own
 * commands. They then read the server store directly: Documents turns stored attachments into
 * "type|table|record|note" keys, and CollectionValues unpacks the JSON string kept on an activity
 * or stop row. Both helpers lock DeviceRun.Store because the server shares it. The last test
 * exercises validation and change tracking on the collection DTO alone.
 */
using System.Linq;
using System.Text.Json.Nodes;
using CalroRa.Models.DTOs;
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// The driver's stop tools on a started activity: contact (J16), directions (J17), order details (J18),
    /// signature (J19), photo (J20) and collection data (J21), with the collection validation rules.
    /// </summary>
    public class StopToolsTests
    {
        /// <summary>
        /// The record id of ACT-1001. Documents filters on it, and it is the RefRecId that a photo
        /// taken on the activity itself is stored under.
        /// </summary>
        const long Activity = 5637150001;

        /// <summary>
        /// Signs in, opens ACT-1001, starts it, then carries out the commands.
        /// </summary>
        static string RunStarted(DeviceRun device, params string[] commands)
        {
            // Resets the server itself, so callers must not seed data they want to keep before
            // calling this.
            DeviceRun.ResetServer();
            return device.Run(DeviceRun.SignIn().Concat(new[] { "tap ACT-1001", "tap Start" }).Concat(commands).ToArray());
        }

        /// <summary>
        /// The attachments stored for ACT-1001 as "type|RefTableId|RefRecId|note", with their sizes.
        /// </summary>
        static (string Key, long Size)[] Documents()
        {
            // Both sides are compared as text because the stored JSON value may be a number or a
            // string. Each key joins four fields, for example "Signature|10002|5637160001|Left at
            // dock".
            lock (DeviceRun.Store)
                return DeviceRun.Store.Rows("Documents").Where(d => d["Activity"].ToString() == Activity.ToString())
                    .Select(d => ($"{d["DocuTypeId"]}|{d["RefTableId"]}|{d["RefRecId"]}|{d["Notes"]}", long.Parse(d["Size"].ToString()))).ToArray();
        }

        /// <summary>
        /// The stored collection values of a row as "TypeId=value" for its type.
        /// </summary>
        static string[] CollectionValues(JsonObject row)
        {
            // CollectionData is stored as a JSON string whose own "CollectionData" property holds
            // the item array, so it is parsed again here.
            lock (DeviceRun.Store)
                return JsonNode.Parse((string)row["CollectionData"])["CollectionData"].AsArray().Select(i =>
                {
                    // The value field is picked by the item's type; any type not listed falls
                    // through to the Real field.
                    var value = (string)i["SYTATIACollectionDataType"] switch
                    {
                        "String" => i["SYTATIAActivityCollectionDataValueString"],
                        "Boolean" => i["SYTATIAActivityCollectionDataValueBoolean"],
                        "Integer" => i["SYTATIAActivityCollectionDataValueInt"],
                        _ => i["SYTATIAActivityCollectionDataValueReal"],
                    };
                    // For example, an Integer item with id Odometer and value 12345 gives
                    // "Odometer=12345". Boolean items keep their stored "Yes"/"No" text.
                    return i["SYTATIAActivityCollectionDataTypeId"] + "=" + value;
                }).ToArray();
        }

        [Fact]
        public void CallTextAndEmailTheStopContactOfferedOnlyWhereSet()
        {
            using (var device = new DeviceRun())
            {
                // Each contact tap closes the stop's action sheet, so the stop is tapped again
                // before the next action. The final tap opens the sheet of a stop with no contact
                // set.
                var output = RunStarted(device, "tap Ralla Foods", "tap Call contact - Ana Ralla", "tap Ralla Foods", "tap Text contact - Ana Ralla",
                    "tap Ralla Foods", "tap Email contact - Ana Ralla", "tap Calro Depot");
                Assert.Contains("messaging: call 562-555-0110", output);
                Assert.Contains("messaging: sms 562-555-0111", output);
                Assert.Contains("messaging: email ana@ralla.test", output);
                // The sheet for this stop lists no call, text or email entries because that stop
                // has no contact.
                Assert.Contains("action sheet: Activity options: [Get directions] [View line info] [Capture signature] [Take photo] [Cancel]", DeviceRun.Last(output));
            }
        }

        [Fact]
        public void DirectionsOpenTheGeoUriOfTheStopAddress()
        {
            using (var device = new DeviceRun())
            {
                var output = RunStarted(device, "tap Nex Market", "tap Get directions");
                // The address is form-encoded into the geo query: spaces become "+" and the comma
                // becomes "%2C".
                Assert.Contains("opened: geo:0,0?q=45+Colorado+Blvd+Pasadena%2C+CA+91105", DeviceRun.Last(output));
            }
        }

        [Fact]
        public void OrderDetailsShowEachOrderOfTheStop()
        {
            using (var device = new DeviceRun())
            {
                // This stop is the origin of both orders, so both orders and their lines appear on
                // the page.
                var last = DeviceRun.Last(RunStarted(device, "tap Calro Depot", "tap View line info"));
                Assert.Contains("(LogisticsLineDataPage, modal) ==\ntoolbar: [Cancel]\nlabel: LO-0001 (tap)\nlabel: Customer:\nlabel: Ralla Foods\n"
                    + "label: Origin:\nlabel: Calro Depot, 100 Harbor Way, Long Beach, CA 90802\nlabel: Destination:\n"
                    + "label: Ralla Foods, 2200 E 7th St, Los Angeles, CA 90021\nlabel: Reference:\nlabel: PO-7781\n", last);
                Assert.Contains("  row: Pallet 1 | ITM-FLOUR | 1 | 480\n  row: Carton 1 | ITM-FLOUR | 20 | 240\n  row: Carton 2 | ITM-SUGAR | 20 | 240\nlabel: LO-0002 (tap)\nlabel: Customer:\nlabel: Nex Market", last);
                Assert.Contains("  row: Pallet 2 | ITM-OIL | 1 | 510", last);
            }
        }

        [Fact]
        public void SignatureWithNoteIsStoredForEveryLineOfTheStop()
        {
            using (var device = new DeviceRun())
            {
                var output = RunStarted(device, "tap Calro Depot", "tap Capture signature", "type SignatureNoteEntry Left at dock", "tap Save");
                Assert.Contains("toast: Success: Signature uploaded.", DeviceRun.Last(output));
                var documents = Documents();
                // The stop has two lines, so one signature document is stored for each line record
                // with the same note. The keys are sorted because the order of the store rows is
                // not checked.
                Assert.Equal(new[] { "Signature|10002|5637160001|Left at dock", "Signature|10002|5637160002|Left at dock" }, documents.Select(d => d.Key).OrderBy(k => k));
                // A positive size shows that image content was stored, not just an empty record.
                Assert.All(documents, d => Assert.True(d.Size > 0));
            }
        }

        [Fact]
        public void PhotoWithNoteOnTheActivityAndOnTheChosenOrderOfAStop()
        {
            using (var device = new DeviceRun())
            {
                // Camera on the activity page stores a photo on the activity with note "Truck
                // side". The first stop photo is cancelled at the order sheet; the second picks
                // LO-0002 and gives the note "Pallet 2".
                var output = RunStarted(device, "tap Camera", "answer Truck side",
                    "tap Calro Depot", "tap Take photo", "answer Cancel",
                    "tap Calro Depot", "tap Take photo", "answer LO-0002", "answer Pallet 2");
                Assert.Contains("action sheet: Select a logistics order: [LO-0001] [LO-0002] [Cancel]", output);
                Assert.Contains("toast: Success: Image uploaded.", DeviceRun.Last(output));
                var documents = Documents();
                // Exactly two documents, in store order, show that the cancelled photo stored
                // nothing.
                Assert.Equal(new[] { "Image|10001|5637150001|Truck side", "Image|10002|5637160002|Pallet 2" }, documents.Select(d => d.Key));
                Assert.All(documents, d => Assert.True(d.Size > 0));
            }
        }

        [Fact]
        public void ActivityCollectionDataIsValidatedSentAndRestoredOnCancel()
        {
            using (var device = new DeviceRun())
            {
                // The first OK with empty fields raises the validation alert. After the values are
                // typed, OK saves them. The page is then reopened, edited to XX and cancelled, and
                // opened once more to see what it restores.
                var output = RunStarted(device, "tap Options", "tap Collection data", "tap OK", "answer OK",
                    "type SealNo SEAL-42", "type Odometer 12345", "type FuelLevel 62.5", "tap OK",
                    "tap Options", "tap Collection data", "type SealNo XX", "tap Cancel", "tap Options", "tap Collection data");
                Assert.Contains("alert: Validation error: SealNo is required. [OK]", output);
                Assert.Contains("toast: Success: Collection data saved.", output);
                // The reopened page still shows SEAL-42, so Cancel dropped the XX edit.
                Assert.Contains("  row: SealNo | Trailer seal number\n    entry: SEAL-42\n  row: Odometer | Odometer at start\n    entry: 12345\n  row: FuelLevel | Fuel level (%)\n    entry: 62.5", DeviceRun.Last(output));
                // The stored values keep the order of the page rows.
                Assert.Equal(new[] { "SealNo=SEAL-42", "Odometer=12345", "FuelLevel=62.5" }, CollectionValues(DeviceRun.Store.Activity(Activity)));
            }
        }

        [Fact]
        public void StopCollectionDataOpensAfterArriveAndIsStored()
        {
            using (var device = new DeviceRun())
            {
                // Arrive is offered once the started activity is reloaded.
                var output = RunStarted(device, "tap Refresh", "tap Arrive", "tap Ralla Foods", "tap Submit", "type Pallets 7", "toggle TempOk", "tap OK");
                // Submit after arriving opens the stop's collection data page directly.
                Assert.Contains("> tap Submit\n== Stop 2 Collection data (ActivityCollectionDataPage) ==", output);
                Assert.Contains("toast: Success: Collection data saved.", DeviceRun.Last(output));
                Assert.Equal(new[] { "Pallets=7", "TempOk=Yes" }, CollectionValues(DeviceRun.Store.StopOfLine(5637160003)));
            }
        }

        [Fact]
        public void DockPopupOffersActivityAndSelectedStopCollectionData()
        {
            // The dock user reaches collection data through a popup instead of the driver's stop
            // sheet.
            DeviceRun.ResetServer("dock@calrora.test");
            using (var device = new DeviceRun())
            {
                var output = device.Run(DeviceRun.SignIn().Concat(new[]
                {
                    "tap Activity", "tap DOCK-2001", "tap Dock Door 3", "tap Options", "tap Collection data", "tap Stop 1 - Dock Door 3", "toggle SealOk", "tap OK"
                }).ToArray());
                // The popup offers the activity and the stop selected before Options was tapped,
                // plus Cancel.
                Assert.Contains("-- popup CollectionDataPopup --\nlabel: Select collection data\nbutton: [Activity DOCK-2001]\nbutton: [Stop 1 - Dock Door 3]\nbutton: [Cancel]", output);
                Assert.Contains("toast: Success: Collection data saved.", DeviceRun.Last(output));
                Assert.Equal(new[] { "SealOk=Yes" }, CollectionValues(DeviceRun.Store.StopOfLine(5637160041)));
            }
        }

        [Fact]
        public void RequiredEntriesNeedAValueOfTheirTypeAndChangesAreTrackedFromTheSnapshot()
        {
            // Each entry starts empty for its type: Boolean "No", String a single space, and Real
            // and Int left at their defaults.
            SYTATIAActivityCollectionDTO Entry(string type, string required) => new SYTATIAActivityCollectionDTO
            {
                SYTATIAActivityCollectionDataTypeId = type + "Id", SYTATIACollectionDataType = type, SYTATIARequired = required,
                SYTATIAActivityCollectionDataValueBoolean = "No", SYTATIAActivityCollectionDataValueString = " ",
            };

            foreach (var type in new[] { "String", "Boolean", "Real", "Integer" })
            {
                // An entry that is not required passes even when empty.
                Assert.True(Entry(type, "No").Validate());
                // A null Required value fails just like "Yes", so only "No" lets an empty entry
                // through.
                foreach (var required in new[] { "Yes", null })
                {
                    var entry = Entry(type, required);
                    Assert.False(entry.Validate());
                    // The message uses the type id, such as "StringId is required.".
                    Assert.Equal(type + "Id is required.", entry.ErrorMsg);
                }
            }

            var filled = new[] { Entry("String", "Yes"), Entry("Boolean", "Yes"), Entry("Real", "Yes"), Entry("Integer", "Yes") };
            filled[0].SYTATIAActivityCollectionDataValueString = "A";
            // Setting the bool property writes "Yes" into the Boolean text field, which is checked
            // below.
            filled[1].DataValueBoolean = true;
            // A negative non-zero real counts as a value.
            filled[2].SYTATIAActivityCollectionDataValueReal = -0.5m;
            filled[3].SYTATIAActivityCollectionDataValueInt = 3;
            Assert.All(filled, e => Assert.True(e.Validate()));
            Assert.Equal("Yes", filled[1].SYTATIAActivityCollectionDataValueBoolean);

            var edited = Entry("Integer", "Yes");
            // SetOrigDataValue takes the snapshot that DataChanged compares against and that
            // ResetDataValue restores.
            edited.SetOrigDataValue();
            Assert.False(edited.DataChanged());
            edited.SYTATIAActivityCollectionDataValueInt = 9;
            Assert.True(edited.DataChanged());
            edited.ResetDataValue();
            Assert.False(edited.DataChanged());
            // The reset restores the snapshot's Int value of 0, not the edited 9.
            Assert.Equal(0, edited.SYTATIAActivityCollectionDataValueInt);
        }
    }
}
