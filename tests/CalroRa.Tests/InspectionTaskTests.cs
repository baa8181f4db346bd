/*
 * Runs the inspection and task flows from the Options page of ACT-1001, on a new device after a
 * server reset, then checks the printed screens and copies of the rows the server stored.
 * RunOnActivity disposes the device before returning the whole transcript, and Rows clones stored
 * rows under the store lock so assertions can read them after the lock is released.
 */
using System.Linq;
using System.Text.Json.Nodes;
using D365;
using Xunit;

namespace CalroRa.Tests
{
    /// <summary>
    /// An inspection of a driver activity (J22) with its step rules, and the activity's tasks (J23).
    /// </summary>
    public class InspectionTaskTests
    {
        /// <summary>
        /// Runs the commands from a fresh start, signed in as the driver with the activity ACT-1001 open.
        /// </summary>
        static string RunOnActivity(params string[] commands)
        {
            // The reset clears logs from earlier tests, which Assert.Single on InspectionLogs
            // depends on.
            DeviceRun.ResetServer();
            using (var device = new DeviceRun())
            {
                return device.Run(DeviceRun.SignIn().Concat(new[] { "tap ACT-1001", "tap Options" }).Concat(commands).ToArray());
            }
        }

        static JsonObject[] Rows(string table)
        {
            var store = DeviceRun.Store;
            lock (store)
            {
                // DeepClone gives detached copies, so they can be read outside the lock while the
                // server keeps the originals.
                return store.Rows(table).Select(r => r.DeepClone().AsObject()).ToArray();
            }
        }

        [Fact]
        public void InspectionStepsThroughTheCodesAndStoresTheLog()
        {
            // The steps are TIRES with an option and a comment, LIGHTS with an option only, and
            // BRAKES with a comment only; the last step shows Finish instead of Next.
            var output = RunOnActivity("tap Inspection", "type HandlingUnitEntry LP-1001", "tap PRE-TRIP", "pick OptionPicker Worn", "type CommentEntry tread low", "tap Next",
                "pick OptionPicker Working", "tap Next", "type CommentEntry pads ok", "tap Finish");
            Assert.Contains("== PRE-TRIP (InspectionPage) ==\nlabel: BRAKES\nlabel: Brake notes\nentry CommentEntry (Comment): \nbutton: [Finish]", output);
            var last = DeviceRun.Last(output);
            Assert.Contains("(InspectionTypePage)", last);
            Assert.Contains("toast: Success: Inspection saved.", last);

            var log = Assert.Single(Rows("InspectionLogs"));
            Assert.Equal("PRE-TRIP", Store.Str(log, "InspectionTypeId"));
            Assert.Equal(5637150001, Store.Long(log, "Activity"));
            Assert.Equal(5637190001, Store.Long(log, "HandlingUnit"));
            Assert.Equal(5637144576, Store.Long(log, "Worker"));
            // Each detail becomes code=option/comment, with an empty side where nothing was given,
            // in step order.
            var details = log["InspectionDetails"].AsArray().Select(d => $"{Store.Str(d, "SYTATIAInspectionCode")}={Store.Str(d, "SYTATIAInspectionCodeOptionValue")}/{Store.Str(d, "SYTATIAComment")}");
            Assert.Equal(new[] { "TIRES=Worn/tread low", "LIGHTS=Working/", "BRAKES=/pads ok" }, details);
        }

        [Fact]
        public void InspectionStepNeedsAnOptionAndARequiredComment()
        {
            // LP-2001 is an unknown plate, so the first DAMAGE tap stays on the type page; with
            // the entry cleared, the second tap opens the inspection, and two taps on Next are
            // refused before the third moves on.
            var output = RunOnActivity("tap Inspection", "type HandlingUnitEntry LP-2001", "tap DAMAGE", "type HandlingUnitEntry", "tap DAMAGE", "tap Next", "pick OptionPicker Torn", "tap Next", "type CommentEntry corner torn", "tap Next");
            var unknown = output.Substring(output.IndexOf("> tap DAMAGE"));
            Assert.Contains("(InspectionTypePage) ==", unknown.Substring(0, unknown.IndexOf("\n> ")));
            Assert.Contains("toast: Error: Licence plate not found.", unknown);
            // Next without an option redraws the same WRAP step.
            Assert.Contains("> tap Next\n== DAMAGE (InspectionPage) ==\nlabel: WRAP", output);
            Assert.Contains("toast: Error: Select an option.", output);
            Assert.Contains("toast: Error: A comment is required.", output);
            // With the option and the required comment given, Next moves to the LABEL step.
            Assert.Contains("label: LABEL\n", DeviceRun.Last(output));
        }

        [Fact]
        public void TaskCompletesWithWorkerAndTime()
        {
            // The first open is cancelled without change, the second completes the task, and the
            // third reopens it to show the result.
            var output = RunOnActivity("tap Tasks", "tap T-01", "tap Cancel", "tap T-01", "tap Complete", "tap T-01");
            Assert.Contains("toast: Success: Task completed.", output);
            var last = DeviceRun.Last(output);
            Assert.Contains("row: T-01 | Collect the signed delivery note | Complete", last);
            Assert.Contains("label: Completed worker\nlabel: Dana Reyes", last);
            // A completed task no longer offers Complete.
            Assert.DoesNotContain("[Complete]", last);

            var task = Rows("ActivityTasks").Single(t => Store.Str(t, "SYTATIATaskId") == "T-01");
            Assert.Equal("ACT-1001", Store.Str(task, "SYTATIACompletedActivityId"));
            Assert.Equal(5637144576, Store.Long(task, "SYTATIACompletedWorker"));
            // Only the UTC date prefix is compared, so the time of day of the run does not matter.
            Assert.StartsWith(System.DateTime.UtcNow.ToString("yyyy-MM-dd"), Store.Str(task, "SYTATIACompletedDateTime"));
        }
    }
}
