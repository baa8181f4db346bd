/*
 * Drives a DeviceRun through scripted commands in driver mode and checks both the printed
 * transcript and the server's shared store. Each test resets the server data through Server, which
 * then applies its change under a lock on DeviceRun.Store, the same lock that Read and the other
 * helpers take, because the running server uses that store too. Output is checked by slicing the
 * transcript between "> command" echoes, and DeviceRun.Last gives the screen after the final
 * command. Started and RunStarted put an activity in use on the server, so the sign-in raises a
 * resume alert that the scripts answer before going on. Relay sits between phone and server so a
 * test can cut the connection and restore it on the same port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Xunit;
using static D365.Store;

namespace CalroRa.Tests
{
    /// <summary>
    /// Driver mode: the activity list (J9), an activity's execution page (J10), its actions Start, Arrive, Depart, End
    /// and a generic one (J11-J15), GPS fixes while in use (N2), and the stop grouping and current-stop rules.
    /// </summary>
    public class DriverModeTests
    {
        /// <summary>
        /// Store keys used for ACT-1001 and ACT-1002, both in store lookups and in ActionLog
        /// counts.
        /// </summary>
        const long Act1001 = 5637150001, Act1002 = 5637150002;

        /// <summary>
        /// Puts the server's data back, then changes it under the store's lock.
        /// </summary>
        static void Server(Action<D365.Store> change = null)
        {
            // The reset runs first so every test starts from the same data, whatever earlier tests
            // changed; a change applied before it would be wiped.
            DeviceRun.ResetServer();
            // The server edits and reads this store while handling the phone's requests, so test
            // edits hold the same lock.
            lock (DeviceRun.Store)
                change?.Invoke(DeviceRun.Store);
        }

        /// <summary>
        /// Runs a query on the shared store under its lock. Callers finish the query inside the
        /// lambda, with Count or ToList, so no lazy enumeration runs after the lock is released.
        /// </summary>
        static T Read<T>(Func<D365.Store, T> read)
        {
            lock (DeviceRun.Store)
                return read(DeviceRun.Store);
        }

        /// <summary>
        /// Marks an activity started on the server, so the driver's sign-in resumes it.
        /// </summary>
        static void Started(D365.Store store, long activity)
        {
            // A start time an hour back together with State InUse is what makes sign-in resume the
            // activity and show the "is in progress" alert.
            store.Activity(activity)["StartDateTime"] = Date(DateTimeOffset.UtcNow.AddHours(-1));
            store.Activity(activity)["State"] = "InUse";
        }

        /// <summary>
        /// Sequence numbers start at 1 while the stop list starts at 0, so stop 1 is element 0.
        /// </summary>
        static JsonObject Stop(D365.Store store, long activity, int sequence) => store.Stops(activity)[sequence - 1];

        /// <summary>
        /// ActionLog holds the actions the server received, so this count shows whether an action
        /// arrived once, twice or not yet.
        /// </summary>
        static int Logged(string type, long activity) => Read(s => s.Rows("ActionLog").Count(a => Str(a, "Type") == type && Long(a, "Activity") == activity));

        /// <summary>
        /// Signs in with ACT-1002 started on the server, answers the resume alert, then runs the commands.
        /// </summary>
        static string RunStarted(DeviceRun device, Action<D365.Store> change, params string[] commands)
        {
            // Started and the caller's change both run inside the one Server call, after the
            // reset, so neither is lost.
            Server(s => { Started(s, Act1002); change?.Invoke(s); });
            // The "answer OK" dismisses the resume alert for ACT-1002, so the caller's commands
            // start on that activity's execution page.
            return device.Run(DeviceRun.SignIn().Concat(new[] { "answer OK" }).Concat(commands).ToArray());
        }

        [Fact]
        public void ListShowsTodayTogglesAllAndUnavailableSearchesAndResumesTheActivityInUse()
        {
            Server(s => Started(s, Act1002));
            using (var device = new DeviceRun())
            {
                // After resuming ACT-1002, the script goes back to the list, turns on All
                // activities, opens Filter and searches for 1003.
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "answer OK", "back", "tap All activities", "tap Filter", "type search 1003" }).ToArray());
                Assert.Contains("alert: : ACT-1002 is in progress. [OK]", output);
                Assert.Contains("> answer OK\n== ACT-1002 (ActivityExecutionPage) ==", output);
                // Everything from "> back" on is list screens; each slice below is cut between two
                // command echoes so an assertion sees only one screen.
                var back = output.Substring(output.IndexOf("> back"));
                // The default list holds only today's two activities, with ACT-1002 as the last
                // row before the bar.
                Assert.Contains("list listview:\n  row: ACT-1001 | Stops: 3 | Distance: 42.5 | Assigned\n  row: ACT-1002 | Stops: 2 | Distance: 18.2 | Assigned\nbar", back.Substring(0, back.IndexOf("> tap All")));
                var all = back.Substring(back.IndexOf("> tap All"), back.IndexOf("> tap Filter") - back.IndexOf("> tap All"));
                Assert.Contains("row: ACT-1003", all);
                // All activities adds ACT-1003 but still hides ACT-1004, which appears only once
                // Filter is tapped, marked Unavailable.
                Assert.DoesNotContain("ACT-1004", all);
                var filtered = back.Substring(back.IndexOf("> tap Filter"), back.IndexOf("> type") - back.IndexOf("> tap Filter"));
                Assert.Contains("row: ACT-1004 | Stops: 2 | Distance: 12.0 | Unavailable", filtered);
                var searched = DeviceRun.Last(output);
                Assert.Contains("row: ACT-1003", searched);
                // The search on 1003 leaves exactly one row.
                Assert.Single(searched.Split('\n'), l => l.Contains("row:"));
            }
        }

        [Fact]
        public void ListOfADayWithoutActivitiesEmptiesAfterAllActivities()
        {
            // Both activities of today move two days ahead, so today's list has none.
            Server(s =>
            {
                s.Activity(Act1001)["RequestedStartDateTime"] = Date(DateTimeOffset.UtcNow.AddDays(2));
                s.Activity(Act1002)["RequestedStartDateTime"] = Date(DateTimeOffset.UtcNow.AddDays(2));
            });
            using (var device = new DeviceRun())
            {
                // The first tap turns All activities on and shows the later rows; the second turns
                // it off, and the list is empty.
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "tap All activities", "tap All activities" }).ToArray());
                Assert.Contains("row: ACT-1001", output.Substring(output.IndexOf("> tap All activities")));
                Assert.DoesNotContain("row: ACT-", DeviceRun.Last(output));
            }
        }

        [Fact]
        public void OpeningShowsTitleCurrentStopAllowedActionsAndOneRowPerStop()
        {
            // With no change, this only resets the data.
            Server();
            using (var device = new DeviceRun())
            {
                // GetActivityLines prints the lines the phone keeps for the activity as JSON after
                // "=> ".
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "tap ACT-1001", "invoke GetActivityLines " + Act1001 }).ToArray());
                var page = output.Substring(output.IndexOf("> tap ACT-1001"));
                // On an activity not yet started, the current stop is stop 1 and Start is the only
                // action button; rows follow stop sequence.
                Assert.Contains("== ACT-1001 (ActivityExecutionPage) ==\ntoolbar: [Refresh] [Camera] [Options]\nlabel: Calro Depot\nlabel: 100 Harbor Way\nlabel: Long Beach, CA 90802\nlabel: Assigned\nbutton: [Start]\nlist listview:\n"
                    + "  row: 1 | Calro Depot | 100 Harbor Way | Long Beach, CA 90802\n  row: 2 | Ralla Foods | 2200 E 7th St | Los Angeles, CA 90021\n  row: 3 | Nex Market | 45 Colorado Blvd | Pasadena, CA 91105\nbar", page);
                // Stop 1 has two logistics lines: two rows kept on the phone, one row shown.
                Assert.Contains("\"LogisticsOrderID\":\"LO-0001\"", output);
                // Splitting on a substring gives one more piece than there are matches, so two
                // matches give three pieces and Length - 1 is 2.
                Assert.Equal(2, output.Split("\"LocationName\":\"Calro Depot\"").Length - 1);
            }
        }

        [Fact]
        public void StartAsksForALaterDaySendsOnceAndSaysAlreadyStarted()
        {
            // ACT-1003 is not in today's list, hence the tap on All activities before opening it.
            Server();
            using (var device = new DeviceRun())
            {
                // The first Start is cancelled at the later-day prompt, the second is confirmed,
                // and the third is tapped on an activity already started.
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "tap All activities", "tap ACT-1003", "tap Start", "answer Cancel", "tap Start", "answer OK", "tap Start", "answer OK" }).ToArray());
                Assert.Contains("alert: Alert: This activity is planned for a later day. Start it now? [OK] [Cancel]", output);
                // The slice runs from the first "answer OK", after the second Start, up to the
                // last Start, so it covers the one confirmed send.
                var sent = output.Substring(output.IndexOf("> answer OK"), output.LastIndexOf("> tap Start") - output.IndexOf("> answer OK"));
                Assert.Contains("label: InProgress", sent);
                // The action is queued first, then reported sent with the current stop's name.
                Assert.Contains("toast: Info: Action queued.\ntoast: Success: Start: Calro Depot", sent);
                Assert.Contains("toast: Info: The activity is already started.", DeviceRun.Last(output));
                // A single ActionLog row means the confirmed Start reached the server once and the
                // third tap sent nothing.
                Assert.Equal(1, Logged("Start", 5637150003));
                Assert.Equal("InUse", Read(s => Str(s.Activity(5637150003), "State")));
            }
        }

        [Fact]
        public void StartAtAStopThatArrivesOnStartOpensItsCollectionData()
        {
            // Stop 1 is set to arrive on start and given stop 2's collection data; DeepClone is
            // needed because a JsonNode can belong to only one parent.
            Server(s =>
            {
                Stop(s, Act1001, 1)["SYTATIAAutoArriveOnStart"] = "Yes";
                Stop(s, Act1001, 1)["CollectionData"] = Stop(s, Act1001, 2)["CollectionData"].DeepClone();
            });
            using (var device = new DeviceRun())
            {
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "tap ACT-1001", "tap Start" }).ToArray());
                // Start at an auto-arrive stop leaves the execution page for the collection data
                // page.
                Assert.Contains("(ActivityCollectionDataPage) ==", DeviceRun.Last(output));
                Assert.Equal(1, Logged("Start", Act1001));
            }
        }

        [Fact]
        public void ArriveAtAChosenStopDatesThatStop()
        {
            using (var device = new DeviceRun())
            {
                // Arrive opens a stop picker with the current stop preselected; tapping another
                // stop and submitting arrives there instead.
                var output = RunStarted(device, null, "tap Arrive", "tap Harbor Cafe", "tap Submit");
                Assert.Contains("row: 1 | Calro Depot | 100 Harbor Way | Long Beach, CA 90802 (selected)", output);
                var last = DeviceRun.Last(output);
                Assert.Contains("label: Harbor Cafe\nlabel: 12 Pine Ave", last);
                Assert.Contains("toast: Success: Arrive: Harbor Cafe", last);
                Assert.DoesNotContain("popup", last);
                // Only the chosen stop 2 gets an arrival time; the preselected stop 1 stays
                // without one.
                Assert.True(Read(s => Str(Stop(s, Act1002, 2), "ArrivalDateTime") != null && Str(Stop(s, Act1002, 1), "ArrivalDateTime") == null));
            }
        }

        [Fact]
        public void DepartLeavesTheArrivedStopAndTheNextBecomesCurrent()
        {
            using (var device = new DeviceRun())
            {
                // Stop 1 is already arrived, so it is current; the first Depart leaves it and
                // makes stop 2 current, and the second Depart is tried on that last stop.
                var output = RunStarted(device, s => Stop(s, Act1002, 1)["ArrivalDateTime"] = Date(DateTimeOffset.UtcNow), "tap Depart", "tap Depart", "invoke GetActivityLines " + Act1002);
                var departed = output.Substring(output.IndexOf("> tap Depart"));
                Assert.Contains("label: Harbor Cafe", departed);
                Assert.Contains("toast: Success: Depart: Calro Depot", departed);
                Assert.Equal("Yes", Read(s => Str(Stop(s, Act1002, 1), "Complete")));
                // The second Depart is on the last stop: End leaves it, so the phone keeps that stop open too.
                var last = output.Substring(output.LastIndexOf("> tap Depart"));
                Assert.Contains("toast: Error: Use End to leave the last stop.", last);
                // The JSON is the text after "=> " up to the end of that line.
                var lines = JsonNode.Parse(last.Substring(last.IndexOf("=> ") + 3).Split('\n')[0]).AsArray();
                // Distinct turns a stop that has several lines into one entry, leaving one
                // name|Complete pair per stop.
                Assert.Equal(new[] { "Calro Depot|Yes", "Harbor Cafe|No" }, lines.Select(l => l["LocationName"] + "|" + l["Complete"]).Distinct());
                // Only the first Depart reached the server.
                Assert.Equal(1, Logged("Depart", Act1002));
            }
        }

        [Fact]
        public void EndCompletesTheActivityOnceAndStopsGps()
        {
            using (var device = new DeviceRun())
            {
                // The GPS fix comes after End, and the second End is tried on an activity that is
                // already complete.
                var output = RunStarted(device, null, "tap End", "gps 33.77 -118.19", "tap End");
                Assert.Contains("label: Completed", output.Substring(output.IndexOf("> tap End")));
                Assert.Contains("toast: Info: The activity is already complete.", DeviceRun.Last(output));
                Assert.Equal("Complete", Read(s => Str(s.Activity(Act1002), "State")));
                Assert.Equal(1, Logged("End", Act1002));
                // No fix was stored at all: the one made after End was never sent.
                Assert.Empty(Read(s => s.Rows("GpsFixes").ToList()));
            }
        }

        [Fact]
        public void GenericActionTakesTheActionsStatus()
        {
            using (var device = new DeviceRun())
            {
                // Delay is one of the actions the page offers; the server logs it as Generic and
                // sets StatusId to that action's status.
                var output = RunStarted(device, null, "tap Delay");
                Assert.Contains("label: Delayed", DeviceRun.Last(output));
                Assert.Equal("Delayed", Read(s => Str(s.Activity(Act1002), "StatusId")));
                Assert.Equal(1, Logged("Generic", Act1002));
            }
        }

        [Fact]
        public void GpsFixesWhileInUseAreSentAndNoneOnceTheActivityIsClosed()
        {
            using (var device = new DeviceRun())
            {
                // One fix while the activity is open, then back to the list and a second fix;
                // GetCacheData printing [] shows nothing was left queued either.
                var output = RunStarted(device, null, "gps 33.77 -118.19", "back", "gps 34.0 -118.2", "invoke GetCacheData");
                Assert.Contains("=> []", output);
                var fixes = Read(s => s.Rows("GpsFixes").ToList());
                // Only the first fix arrived; the one after leaving the page was never sent or
                // queued.
                Assert.Single(fixes);
                Assert.Equal(Act1002, Long(fixes[0], "Activity"));
                Assert.Equal(33.77m, Dec(fixes[0], "Latitude"));
            }
        }

        [Fact]
        public void ActionWithTheServerGoneStaysQueuedAndALaterSyncSendsIt()
        {
            Server(s => Started(s, Act1002));
            // The relay listens on its own port and forwards to the server's port, so the phone
            // can be pointed at the relay instead.
            using (var relay = new Relay(new Uri(DeviceRun.ServerUrl).Port))
            using (var device = new DeviceRun())
            {
                var url = "https://localhost:" + relay.Port;
                // The sign-in commands carry the server URL; swapping in the relay's URL routes
                // all later traffic through it, and "answer OK" dismisses the resume alert.
                device.Run(DeviceRun.SignIn().Select(c => c.Replace(DeviceRun.ServerUrl, url)).Concat(new[] { "answer OK" }).ToArray());
                // Closing the listener and every open connection makes the phone's next request
                // fail as if the server were down.
                relay.Stop();
                var output = device.Run("answer OK", "tap Delay", "invoke GetCacheData");
                Assert.Contains("toast: Info: Action queued.", output);
                // The queued row keeps its payload as a JSON string, so its quotes appear escaped
                // in the printed cache JSON.
                Assert.Contains("\"SYTATIAActionType\\\":\\\"Generic\\\"", output);
                // Nothing reached the server while the relay was cut.
                Assert.Equal(0, Logged("Generic", Act1002));
                // Reopening on the same port makes the phone's stored URL work again, so the next
                // run's sync sends the queued action once.
                relay.Start();
                output = device.Run("answer OK", "invoke GetCacheData");
                Assert.Contains("=> []", output);
                Assert.Equal(1, Logged("Generic", Act1002));
            }
        }

        [Fact]
        public void CurrentStopIsTheArrivedOneElseTheFirstNotDepartedElseTheLast()
        {
            Server(s => Started(s, Act1001));
            using (var device = new DeviceRun())
            {
                // Set writes one timestamp into a stop under the store lock; the next device.Run
                // shows the current stop for the changed data.
                var when = Date(DateTimeOffset.UtcNow);
                void Set(int sequence, string field) { lock (DeviceRun.Store) Stop(DeviceRun.Store, Act1001, sequence)[field] = when; }
                var output = device.Run(DeviceRun.SignIn().Concat(new[] { "answer OK" }).ToArray());
                // No stop is arrived, so the first stop not departed, stop 1, is current.
                Assert.Contains("label: Calro Depot\nlabel: 100 Harbor Way", DeviceRun.Last(output));
                // Stop 1 is departed and stop 3 is arrived but not departed: the arrived stop is
                // current, ahead of stop 2, the first not departed.
                Set(1, "ArrivalDateTime"); Set(1, "DepartDateTime"); Set(3, "ArrivalDateTime");
                Assert.Contains("label: Nex Market\nlabel: 45 Colorado Blvd", DeviceRun.Last(device.Run("answer OK")));
                // With stop 3 departed, no stop is arrived and open, so stop 2, the first not
                // departed, is current.
                Set(3, "DepartDateTime");
                Assert.Contains("label: Ralla Foods\nlabel: 2200 E 7th St", DeviceRun.Last(device.Run("answer OK")));
                // Every stop is departed, so the last stop, 3, is current.
                Set(2, "ArrivalDateTime"); Set(2, "DepartDateTime");
                Assert.Contains("label: Nex Market\nlabel: 45 Colorado Blvd", DeviceRun.Last(device.Run("answer OK")));
            }
        }

        /// <summary>
        /// A TCP relay to the server stand-in that can be cut, so the phone finds the server gone and back again.
        /// </summary>
        sealed class Relay : IDisposable
        {
            /// <summary>
            /// Port of the server that accepted connections are forwarded to.
            /// </summary>
            readonly int target;
            /// <summary>
            /// Both sockets of every forwarded connection, kept so Stop can close them; its own
            /// lock guards it because Accept adds to it from async continuations.
            /// </summary>
            readonly List<TcpClient> open = new List<TcpClient>();
            /// <summary>
            /// Not readonly because Start builds a new listener after Stop.
            /// </summary>
            TcpListener listener;

            public int Port { get; }

            public Relay(int target)
            {
                this.target = target;
                // Port 0 lets the system pick a free port, read back into Port so Start can reopen
                // the same one.
                listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // Accept returns at its first await and keeps accepting in the background.
                Accept(listener);
            }

            /// <summary>
            /// async void so the loop runs without being awaited; it ends when the listener stops,
            /// as AcceptTcpClientAsync then throws one of the caught exceptions.
            /// </summary>
            async void Accept(TcpListener from)
            {
                try
                {
                    while (true)
                    {
                        var inbound = await from.AcceptTcpClientAsync();
                        var outbound = new TcpClient();
                        // Each accepted client gets its own connection to the target, opened
                        // before any bytes are copied.
                        await outbound.ConnectAsync(IPAddress.Loopback, target);
                        lock (open)
                            open.AddRange(new[] { inbound, outbound });
                        // Two copies pump bytes each way; when one direction ends, the opposite
                        // socket is closed so its peer sees the end too.
                        _ = inbound.GetStream().CopyToAsync(outbound.GetStream()).ContinueWith(t => outbound.Close());
                        _ = outbound.GetStream().CopyToAsync(inbound.GetStream()).ContinueWith(t => inbound.Close());
                    }
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                }
            }

            public void Stop()
            {
                // Stopping the listener ends Accept, and closing the open sockets breaks
                // connections the phone already holds, which would otherwise keep working.
                listener.Stop();
                lock (open)
                {
                    open.ForEach(c => c.Close());
                    open.Clear();
                }
            }

            public void Start()
            {
                // A new listener on the old Port, so URLs built from Port stay valid.
                listener = new TcpListener(IPAddress.Loopback, Port);
                listener.Start();
                Accept(listener);
            }

            /// <summary>
            /// Dispose only stops the relay; it closes the listener and sockets the same way Stop
            /// does.
            /// </summary>
            public void Dispose() => Stop();
        }
    }
}
