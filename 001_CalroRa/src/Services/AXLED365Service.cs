/*
 * Connects the mobile app to the back-office service. Reads use OData REST, with a new HttpClient
 * for each call. Writes and server-side lookups use a SOAP client: each event-based call registers
 * a completion handler, starts the call inside an OperationContextScope, and awaits a
 * TaskCompletionSource that the handler completes. Most reads check connectivity and
 * authentication first; online they fetch and often replace or upsert a table in App.Database, and
 * offline or after a logged exception many read that table back. Many write methods catch their
 * own exceptions and report being offline or failing through SYTATIAHasError and SYTATIAMessage on
 * the DTO they return. SyncCache replays queued GenericObjectCacheDB rows through those write
 * methods, deletes rows that succeed and keeps failed rows with their message for a later retry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Interfaces;
using CalroRa.Utils;
using System.Globalization;
using CalroRa.Models.Wrappers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Xamarin.Forms;
using CalroRa.Models.DB;
using System.ServiceModel;
using FormsToolkit;
using CalroRa.Models.Tables;
using CalroRa.Models.DTOs;
using static CalroRa.Models.Settings;
using Xamarin.Essentials;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using CalroRa.Data;
using DBType = CalroRa.Enums.Enum.DBType;
using ActionType = CalroRa.Enums.Enum.ActionType;
using System.Threading;

namespace CalroRa.Services
{
    /// <summary>
    /// Implements IAXLEService. An instance keeps AuthResponse between SyncCache runs. The
    /// fire-and-forget methods call back through App.AXLEService rather than through this instance,
    /// so the registered service object does the work and holds any state it uses.
    /// </summary>
    public class AXLED365Service : IAXLEService
    {
        /// <summary>
        /// Optional callback that SyncCache calls once for each queued row it attempts, passing the
        /// 1-based count so far. Rows it skips do not advance the count. When null, no progress is
        /// reported.
        /// </summary>
        public SyncProgressUpdate SyncProgressUpdate { get; set; }
        /// <summary>
        /// Filled by SyncCache on its first connected run while the app is not in the background,
        /// then reused. Nothing in this class resets it to null, so later SyncCache runs skip that
        /// authentication call.
        /// </summary>
        public AuthenticationResultRespDTO AuthResponse { get; set; } = null;

        /// <summary>
        /// Prepares a value for a quoted OData string literal in a URL. A single quote is doubled,
        /// which is how OData writes a quote inside a literal, so "O'Neil" becomes "O''Neil" before
        /// encoding. Uri.EscapeDataString then percent-encodes the result, so "A B" becomes
        /// "A%20B". A null value gives an empty string, so the filter compares against '' instead
        /// of throwing.
        /// </summary>
        private static string ODataString(string value)
        {
            return value == null ? string.Empty : Uri.EscapeDataString(value.Replace("'", "''"));
        }

        /// <summary>
        /// Builds a new HttpClient on every call. The base address ends in "/data/", so relative
        /// paths such as "SYTATIATags?..." resolve to ConnectionURL/data/SYTATIATags?.... Timeout
        /// is ConnectionDataTimeout in seconds: a setting of 30 gives a 30-second limit for each
        /// request made with this client.
        /// </summary>
        private async Task<HttpClient> GenerateD365HttpClient()
        {
            //generates HttpClient to make REST API calls
            var client = new HttpClient
            {
                BaseAddress = new Uri(App.ActiveConnection.ConnectionURL + "/data/"),
                Timeout = new TimeSpan(0, 0, App.ActiveConnection.ConnectionDataTimeout)
            }; //= base url of d365 odata

            // Authentication runs each time a client is created. When it returns null, the client
            // is still returned without an Authorization header, and its requests are sent as they
            // are.
            var responseData = await D365AuthHelper.AuthenticateUser();

            if (responseData != null)
            {
                string result = responseData.AuthenticationResult.CreateAuthorizationHeader();
                // TryAddWithoutValidation stores the string as given, without the typed header
                // parser checking its format. The value is whatever CreateAuthorizationHeader
                // produces from the authentication result.
                client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", result);
            }
            
            return client;
        }

        #region Data Service Calls
        
       
        /// <summary>
        /// Fetches one activity by record id. Online, the first match from the server is upserted
        /// into the local cache, and it can be flagged as the active activity. Offline, or after
        /// any exception, the method reads the cached row through
        /// SYTATIAActivity.GetSYTATIAActivity instead, so callers get a cached copy when the server
        /// can't be reached.
        /// </summary>
        public async Task<SYTATIAActivity> GetSYTATIAActivity(long activityRecId, bool setAsActive = false)
        {
            SYTATIAActivity leXActivity = null;

            try
            {
                // Both checks must pass before any request is built. IsConnected is awaited first,
                // and VerifyAuthentication runs only when the device reports a connection.
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    #region Server Call

                    var client = await GenerateD365HttpClient();
                    // The record id is a number, so it goes into the filter unquoted: an id of 42
                    // gives "SYTATIAActivityTableMobiles?$filter=ActivityRecId eq 42".
                    var responseStr = await client.GetStringAsync($"SYTATIAActivityTableMobiles?$filter=ActivityRecId eq {activityRecId}");

                    // The custom contract resolver is used only by the activity, dock-mode, tag,
                    // object-type, activity handling-unit and task reads in this class. The other
                    // reads deserialize with Json.NET's default settings.
                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    var jsonOut = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAActivity>>(responseStr, serializerSettings);
                    // The null-conditional chain turns a missing body or an empty Value list into
                    // a null activity instead of an exception.
                    leXActivity = jsonOut?.Value?.FirstOrDefault();

                    // The previous active activity is cleared in the database before the new one
                    // is flagged. The flag is set on the object before the upsert below, so the
                    // newly stored row carries ActiveActivity true.
                    if (setAsActive)
                    {
                        //get current active activity and make it inactive
                        SYTATIAActivity activeActivity = SYTATIAActivity.GetActiveActivity();
                        if (activeActivity != null)
                        {
                            activeActivity.ActiveActivity = false;
                            App.Database.Update(activeActivity);
                        }

                        leXActivity.ActiveActivity = true;
                    }

                    // Insert-or-replace keeps any other cached activities, unlike
                    // GetSYTATIAActivities, which resets the table.
                    App.Database.InsertOrReplace(leXActivity);

                    #endregion
                }
                else
                {
                    // The offline path reads only the local cache and never contacts the server.
                    // The setAsActive argument has no effect here.
                    leXActivity = SYTATIAActivity.GetSYTATIAActivity(activityRecId);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                // Any failure in the online branch, including a failed HTTP call, a
                // deserialization error or a database error, falls back to the cached row for the
                // same record id.
                leXActivity = SYTATIAActivity.GetSYTATIAActivity(activityRecId);
            }

            return leXActivity;
        }

        /// <summary>
        /// Loads the activity list and replaces the local activity cache with it. Offline, the
        /// method returns at most the one cached active activity, not the whole cached table. After
        /// an exception it returns the list as it stood when the failure happened: empty if the
        /// failure came before the assignment, otherwise the server data.
        /// </summary>
        public async Task<List<SYTATIAActivity>> GetSYTATIAActivities(bool hideUnavailableActivites = false, bool showAllDriverActivities = false, long activeWorkerId = 0)
        {
            var vehicleActivitiesData = new List<SYTATIAActivity>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    #region Server Call

                    //gets new access token if previous has expired

                    var client = await GenerateD365HttpClient();

                    // With activeWorkerId 0 or less, no $filter is added at all. The whole entity
                    // set is requested, and showAllDriverActivities and hideUnavailableActivites
                    // have no effect.
                    var urlStr = $"SYTATIAActivityTableMobiles";

                    if (activeWorkerId > 0)
                    {
                        urlStr += $"?$filter=ActiveWorkerRecId eq {activeWorkerId}";
                        #region Hide Assigned not for Today
                        if (!showAllDriverActivities)
                        {
                            // Limits the list to activities requested for today. The window runs
                            // from local midnight today, inclusive, to local midnight tomorrow,
                            // exclusive. DateTime.Today has Local kind, so the "o" round-trip
                            // format writes each bound with the device's UTC offset.
                            urlStr += $" and RequestedStartDateTime ge {DateTime.Today.ToString("o")} and RequestedStartDateTime lt {DateTime.Today.AddDays(1).ToString("o")}";
                        }
                        #endregion

                        if (hideUnavailableActivites)
                        {
                            // The OData enum literal is written as the qualified enum type name
                            // followed by the quoted member name. Here it excludes activities
                            // whose State is Unavailable.
                            urlStr += $" and State ne Microsoft.Dynamics.DataEntities.SYTATIAState'Unavailable'";
                        }
                    }

                    var responseStr = await client.GetStringAsync($"{urlStr}");
                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    vehicleActivitiesData = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAActivity>>(responseStr, serializerSettings).Value;

                    //insert the data into the database
                    App.Database.ResetTable<SYTATIAActivity>(); //clear SYTATIAActivity table
                    // Because the table is reset first, the cache afterwards holds exactly this
                    // response. Activities cached earlier by GetSYTATIAActivity or by the
                    // dock-mode reads are dropped.
                    App.Database.InsertOrReplaceMultiple(vehicleActivitiesData);

                    #endregion
                }
                else
                {
                    // Offline, only the cached active activity is returned. An empty list means
                    // that no activity is flagged active.
                    SYTATIAActivity activeActivity = SYTATIAActivity.GetActiveActivity();
                    if (activeActivity != null)
                    {
                        vehicleActivitiesData.Add(activeActivity);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. The caller cannot tell a failure from
                // an empty server result by the return value alone.
                LogHelper.Exception(ex);
            }

            return vehicleActivitiesData;
        }

        /// <summary>
        /// Loads the dock-mode activity list for a facility, or for all facilities when
        /// activeWorkerFacility is 0 or less. Unavailable activities are always excluded. The
        /// result replaces the same SYTATIAActivity table that GetSYTATIAActivities fills, so
        /// whichever of the two ran last determines the cached activities.
        /// </summary>
        public async Task<List<SYTATIAActivity>> GetSYTATIADockModeActivities(long activeWorkerFacility)
        {
            // Stays null when offline or on failure. Unlike GetSYTATIAActivities, there is no cached
            // fallback.
            List<SYTATIAActivity> vehicleActivitiesData = null;
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    #region Server Call

                    //gets new access token if previous has expired

                    var client = await GenerateD365HttpClient();

                    var urlStr = $"SYTATIAMobileActivityDockModes";
                    // The filter is assembled in two parts so the State clause is always present.
                    // Facility 7 gives "?$filter=Facility eq 7 and State ne ...'Unavailable'".
                    // Facility 0 gives "?$filter=State ne ...'Unavailable'".
                    urlStr += (activeWorkerFacility > 0) ? $"?$filter=Facility eq {activeWorkerFacility} and " : "?$filter=";
                    urlStr +=  $"State ne Microsoft.Dynamics.DataEntities.SYTATIAState'Unavailable'";
                    var responseStr = await client.GetStringAsync($"{urlStr}");
                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    vehicleActivitiesData = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAActivity>>(responseStr, serializerSettings).Value;

                    //insert the data into the database
                    App.Database.ResetTable<SYTATIAActivity>(); //clear SYTATIAActivity table
                    // Dock-mode rows go into the SYTATIAActivity table as well. A later offline
                    // GetSYTATIAActivities call therefore looks for the active activity among
                    // these rows.
                    App.Database.InsertOrReplaceMultiple(vehicleActivitiesData);

                    #endregion
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return vehicleActivitiesData;
        }

        /// <summary>
        /// Fetches one activity from the dock-mode entity set instead of the worker activity set.
        /// It uses the same record-id filter and the same cache fallback as GetSYTATIAActivity, but
        /// has no option to mark the activity as active.
        /// </summary>
        public async Task<SYTATIAActivity> GetSYTATIADockModeActivity(long activityRecId)
        {
            SYTATIAActivity leXActivity = null;

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    #region Server Call

                    var client = await GenerateD365HttpClient();

                    var urlFilter = $"SYTATIAMobileActivityDockModes?$filter=ActivityRecId eq {activityRecId}";
                    // Only ActivityRecId is filtered. Facility and State are not checked here, so
                    // an activity hidden from the dock-mode list can still be read by its id.
                    var responseStr = await client.GetStringAsync(urlFilter);

                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    var jsonOut = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAActivity>>(responseStr, serializerSettings);
                    leXActivity = jsonOut?.Value?.FirstOrDefault();
                    // Dock-mode reads upsert into the shared activity cache. Offline reads come
                    // back through SYTATIAActivity.GetSYTATIAActivity.
                    App.Database.InsertOrReplace(leXActivity);

                    #endregion
                }
                else
                {
                    leXActivity = SYTATIAActivity.GetSYTATIAActivity(activityRecId);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex, false);
                leXActivity = SYTATIAActivity.GetSYTATIAActivity(activityRecId);
            }

            return leXActivity;
        }

        /// <summary>
        /// Reads the tag stack for one record, limited to tags whose origin is HandlingUnit.
        /// Nothing is cached: the result is null when offline or after a logged failure, and
        /// otherwise it is the deserialized list, which may be empty.
        /// </summary>
        public async Task<List<SYTATIATagStackDTO>> GetTagStackData(long refRecId)
        {
            List<SYTATIATagStackDTO> tagStack = null;
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    // Both conditions are joined with "and": RefRecId 10 gives "...RefRecId eq 10
                    // and SYTATIATagOrigin eq ...'HandlingUnit'".
                    var filterStr = $"SYTATIATagStacks?$filter=RefRecId eq {refRecId} and SYTATIATagOrigin eq Microsoft.Dynamics.DataEntities.SYTATIATagOrigin'HandlingUnit'";

                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync(filterStr);

                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    tagStack = JsonConvert.DeserializeObject<DataEntityJson<SYTATIATagStackDTO>>(responseStr, serializerSettings)?.Value;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
            return tagStack;
        }

        /// <summary>
        /// Reads every tag whose type is HandlingUnit. There is no local cache and no offline
        /// fallback, so callers receive null whenever the service can't be reached or the request
        /// fails.
        /// </summary>
        public async Task<List<SYTATIATagDTO>> GetTagData()
        {
            List<SYTATIATagDTO> tag = null;
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {

                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync("SYTATIATags?$filter=SYTATIATagType eq Microsoft.Dynamics.DataEntities.SYTATIATagType'HandlingUnit'");

                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    tag = JsonConvert.DeserializeObject<DataEntityJson<SYTATIATagDTO>>(responseStr, serializerSettings)?.Value;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
            return tag;
        }

        /// <summary>
        /// Reads object types in the LogisticsOrder category. GetHandlingUnitObjectTypeData makes
        /// the same request with the HandlingUnit category. Neither caches anything, and both
        /// return null when offline or after a failure.
        /// </summary>
        public async Task<List<SYTATIAObjectTypeDTO>> GetObjectTypeData()
        {
            List<SYTATIAObjectTypeDTO> objectType = null;
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {

                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync("SYTATIAObjectTypeDatas?$filter=LogisticsTypeCategory eq Microsoft.Dynamics.DataEntities.SYTATIAObjectTypeCategory'LogisticsOrder'");

                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    objectType = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAObjectTypeDTO>>(responseStr, serializerSettings)?.Value;

                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
            return objectType;
        }

        /// <summary>
        /// Same request as GetObjectTypeData except for the category literal. The two lists come
        /// from one entity set and are told apart only by LogisticsTypeCategory.
        /// </summary>
        public async Task<List<SYTATIAObjectTypeDTO>> GetHandlingUnitObjectTypeData()
        {
            List<SYTATIAObjectTypeDTO> objectType = null;
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {

                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync("SYTATIAObjectTypeDatas?$filter=LogisticsTypeCategory eq Microsoft.Dynamics.DataEntities.SYTATIAObjectTypeCategory'HandlingUnit'");

                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    objectType = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAObjectTypeDTO>>(responseStr, serializerSettings)?.Value;

                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
            return objectType;
        }        

        /// <summary>
        /// Loads the handling units of an activity, optionally narrowed to one activity line and to
        /// top-level units. The cache is replaced with exactly what this call returned. Offline and
        /// after a failure, the whole cached table is returned, without applying activityRecId,
        /// activitySequence or parentOnly.
        /// </summary>
        public async Task<List<SYTATIAActivityHandlingUnit>> GetSYTATIAActivityHandlingUnits(long activityRecId, int activitySequence = 0, bool parentOnly = false)
        {
            var activityHandlingUnitData = new List<SYTATIAActivityHandlingUnit>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();

                    var responseStr = "";

                    var urlFilter = $"ActivityLogisticsHandlingUnits?$filter=ActivityTableRecId eq {activityRecId}";

                    // A sequence of 0 means no line filter. For activity 100, sequence 2 and
                    // parentOnly, the URL is
                    // "ActivityLogisticsHandlingUnits?$filter=ActivityTableRecId eq 100 and
                    // ActivityLineSequence eq 2 and SYTATIAParentHandlingUnit eq 0".
                    if (activitySequence != 0)
                    {
                        urlFilter += $" and ActivityLineSequence eq {activitySequence}";
                    }

                    if (parentOnly)
                    {
                        // SYTATIAParentHandlingUnit eq 0 selects top-level units only.
                        urlFilter += " and SYTATIAParentHandlingUnit eq 0";
                    }

                    responseStr = await client.GetStringAsync(urlFilter);


                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    activityHandlingUnitData = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAActivityHandlingUnit>>(responseStr, serializerSettings)?.Value;

                    //insert the data into the database
                    App.Database.ResetTable<SYTATIAActivityHandlingUnit>();
                    // Each row gets a freshly generated Guid in Id before a plain Insert. Rows
                    // never keep an Id from an earlier download.
                    foreach(var hu in activityHandlingUnitData)
                    {
                        hu.Id = Guid.NewGuid();
                        App.Database.Insert(hu);
                    }
                }
                else
                {
                    // The table check avoids reading a table that may never have been created, for
                    // example before the first online load. In that case the empty list created
                    // above is returned.
                    if (App.Database.TableExists<SYTATIAActivityHandlingUnit>())
                    {
                        activityHandlingUnitData = App.Database.GetData<SYTATIAActivityHandlingUnit>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);

                if (App.Database.TableExists<SYTATIAActivityHandlingUnit>())
                {
                    activityHandlingUnitData = App.Database.GetData<SYTATIAActivityHandlingUnit>();
                }
            }

            return activityHandlingUnitData;
        }
        
        /// <summary>
        /// Loads an activity's stop lines and merges lines that describe the same stop into one
        /// entry. Online, lines are cached with two connection flags set. Offline, the cached lines
        /// are used. The grouping below runs on whichever list is present, so the merged entries
        /// that callers see have the same shape online and offline.
        /// </summary>
        public async Task<List<SYTATIAActivityLineLogisticsLine>> GetSYTATIAActivityLineLogisticsLines(long activityRecId)
        {
            var logisticsLines = new List<SYTATIAActivityLineLogisticsLine>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    // The server orders by Sequence, and the grouping below sorts by Sequence
                    // again. The result is therefore ordered even when it comes from the cache.
                    var responseStr = await client.GetStringAsync($"SYTATIAActivityLineLogisticsLines?$filter=Activity eq {activityRecId}&$orderby=Sequence");

                    logisticsLines = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAActivityLineLogisticsLine>>(responseStr)?.Value;

                    App.Database.ResetTable<SYTATIAActivityLineLogisticsLine>(); //clear SYTATIAActivityLineLogisticsLine table
                    foreach (var logisticsLine in logisticsLines)
                    {
                        // Constants.MinDate marks a time that has not been recorded. A line with a
                        // real arrival or departure time gets the matching WithConnection flag
                        // before it is cached, so the flag is still present when the line is read
                        // back offline.
                        if(logisticsLine.ArrivalDateTime != Constants.MinDate)
                            logisticsLine.ArrivalWtihConnection = true;
                        if (logisticsLine.DepartDateTime != Constants.MinDate)
                            logisticsLine.DepartWithConnection = true;

                        App.Database.Insert(logisticsLine);
                    }

                }
                else
                {
                    if (App.Database.TableExists<SYTATIAActivityLineLogisticsLine>())
                    {
                        logisticsLines = App.Database.GetData<SYTATIAActivityLineLogisticsLine>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            // Lines are grouped on every stop-level field: location, address, times, flags,
            // completion and table id. Only lines that agree on all of them merge. Three lines for
            // sequence 2 with identical coordinates, address and times become one entry, while a
            // fourth line with a different DepartDateTime stays a separate entry.
            var groupedLogistics = logisticsLines.OrderBy(o => o.Sequence).GroupBy(o => new {o.Latitude, o.Longitude, o.Sequence, o.Activity, o.LocationName, o.City, o.State, o.Street, o.ZipCode, o.DepartDateTime, o.ArrivalDateTime, o.ArrivalWtihConnection, o.DepartWithConnection, o.Complete, o.ActivityLineTableId}).Select(grp => new SYTATIAActivityLineLogisticsLine
            {
                Latitude = grp.Key.Latitude, Longitude = grp.Key.Longitude, Sequence = grp.Key.Sequence, ActivityLineRecId = grp.Select(x => x.ActivityLineRecId).First(),
                Activity = grp.Key.Activity, LocationName = grp.Key.LocationName, City = grp.Key.City, State = grp.Key.State, ZipCode = grp.Key.ZipCode, Street = grp.Key.Street, DepartDateTime = grp.Key.DepartDateTime,
                ArrivalDateTime = grp.Key.ArrivalDateTime, ArrivalWtihConnection = grp.Key.ArrivalWtihConnection, DepartWithConnection = grp.Key.DepartWithConnection, Complete = grp.Key.Complete, ActivityLineTableId = grp.Key.ActivityLineTableId
            }).ToList();

            foreach (var lg in groupedLogistics)
            {
                // The member lines are collected again using only latitude, longitude and
                // sequence, which is looser than the grouping key. Two entries that differ only
                // in, say, DepartDateTime each receive the lines of both.
                var group = logisticsLines.Where(d => d.Latitude == lg.Latitude && d.Longitude == lg.Longitude && d.Sequence == lg.Sequence).ToList();

                lg.SYTATIAActivityLineLogisticsLineGrouped = group;
                // Contact details are not part of the group key. They come from the first
                // collected line, so when lines in a group disagree, the first one decides.
                lg.PrimaryContactName = group[0].PrimaryContactName;
                lg.PrimaryContactPhone = group[0].PrimaryContactPhone;
                lg.PrimaryContactEmail = group[0].PrimaryContactEmail;
                lg.PrimaryContactMobile = group[0].PrimaryContactMobile;
            }

            return groupedLogistics;
        }

        /// <summary>
        /// Fetches the lines for one activity line sequence and returns the first of them, with all
        /// matching lines attached in SYTATIAActivityLineLogisticsLineGrouped. Nothing is cached or
        /// read from the cache. Offline, the blank instance created at the start is returned.
        /// </summary>
        public async Task<SYTATIAActivityLineLogisticsLine> GetSYTATIAActivityLineLogisticsLinesBySequence(long activityRecId, int sequence)
        {
            var logisticsLines = new List<SYTATIAActivityLineLogisticsLine>();
            var activityLine = new SYTATIAActivityLineLogisticsLine();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    // This filter uses ActivityLineSequence, while the ordering uses Sequence. The
                    // line returned first is the one with the lowest Sequence among the lines of
                    // that activity line.
                    var responseStr = await client.GetStringAsync($"SYTATIAActivityLineLogisticsLines?$filter=Activity eq {activityRecId} and ActivityLineSequence eq {sequence}&$orderby=Sequence");

                    logisticsLines = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAActivityLineLogisticsLine>>(responseStr)?.Value;
                    
                    // An empty result makes [0] throw. The catch then returns the blank
                    // SYTATIAActivityLineLogisticsLine created above rather than null.
                    activityLine = logisticsLines[0];
                    activityLine.SYTATIAActivityLineLogisticsLineGrouped = logisticsLines;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return activityLine;
        }

        /// <summary>
        /// Reads one logistics line by record id and upserts it into the cache. Offline, or after a
        /// failure, the method reads the cached row when the table exists. When the table does not
        /// exist, the blank instance created at the start is returned.
        /// </summary>
        public async Task<SYTATIALogisticsLine> GetSYTATIALogisticsLine(long logisticsLineRecId)
        {
            var logisticsLine = new SYTATIALogisticsLine();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    // $select limits the reply to the order reference, the logistics id and the
                    // record id. Other properties of the cached row are left at their default
                    // values.
                    var responseStr = await client.GetStringAsync($"SYTATIALogisticsLines?$select=LogisticsOrder,SYTATIALogisticsTable_SYTATIALogisticsId,LogisticsLineRecId&$filter=LogisticsLineRecId eq {logisticsLineRecId}");

                    logisticsLine = JsonConvert.DeserializeObject<DataEntityJson<SYTATIALogisticsLine>>(responseStr)?.Value?.FirstOrDefault();

                    App.Database.InsertOrReplace(logisticsLine);
                }
                else
                {
                    if (App.Database.TableExists<SYTATIALogisticsLine>())
                    {
                        logisticsLine = SYTATIALogisticsLine.GetSYTATIALogisticsLine(logisticsLineRecId);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                if (App.Database.TableExists<SYTATIALogisticsLine>())
                {
                    logisticsLine = SYTATIALogisticsLine.GetSYTATIALogisticsLine(logisticsLineRecId);
                }
            }

            return logisticsLine;
        }

        /// <summary>
        /// Reads one logistics order header by order id and upserts it into the cache. The id is a
        /// string, so it is quoted and escaped. Offline and after a failure, the matching cached
        /// row is returned, or the blank instance when the table does not exist.
        /// </summary>
        public async Task<SYTATIALogisticsTable> GetSYTATIALogisticsTable(string logisticsOrderId)
        {
            var logisticsTable = new SYTATIALogisticsTable();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    // With order id "LO-1" the filter reads "LogisticsOrderID eq 'LO-1'". Only
                    // five columns are requested through $select.
                    var responseStr = await client.GetStringAsync($"SYTATIALogisticsTables?$select=LogisticsOrderID,StartLogisticsAddress,EndLogisticsAddress,ReferenceID1,ReferenceID2&$filter=LogisticsOrderID eq '{ODataString(logisticsOrderId)}'");

                    logisticsTable = JsonConvert.DeserializeObject<DataEntityJson<SYTATIALogisticsTable>>(responseStr)?.Value?.FirstOrDefault();

                    App.Database.InsertOrReplace(logisticsTable);
                }
                else
                {
                    if (App.Database.TableExists<SYTATIALogisticsTable>())
                    {
                        // SingleOrDefault requires at most one cached row per order id. It returns
                        // null when no row matches.
                        logisticsTable = App.Database.GetData<SYTATIALogisticsTable>().SingleOrDefault(x => x.LogisticsOrderID == logisticsOrderId);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);

                if (App.Database.TableExists<SYTATIALogisticsTable>())
                {
                    logisticsTable = App.Database.GetData<SYTATIALogisticsTable>().SingleOrDefault(x => x.LogisticsOrderID == logisticsOrderId);
                }
            }

            return logisticsTable;
        }

        /// <summary>
        /// Asks the SOAP service which actions are valid next for an activity. The id list is
        /// parsed out of the reply and mirrored into NextActivityActionIdDB, so offline and failure
        /// paths can still offer the ids from the last successful reply, wrapped in a new DTO whose
        /// other fields are defaults.
        /// </summary>
        public async Task<ValidActionsForActivityDTO> GetNextActionIdsForActivity(string _requestJSON)
        {
            ValidActionsForActivityDTO result = new ValidActionsForActivityDTO();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    // The handler below runs on whatever thread raises the completed event. This
                    // TaskCompletionSource carries its outcome back to the awaiting code.
                    var tcs = new TaskCompletionSource<ValidActionsForActivityDTO>();

                    // AddSoapAuth receives the scope's current OperationContext, and the call is
                    // started before the scope is disposed. Whatever AddSoapAuth sets on that
                    // context therefore applies to this call.
                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);
                        
                        // The handler is attached before the async call starts, so a fast
                        // completion can't be missed.
                        client.getValidActionsForActivityCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                // A blank reply completes the task with null. The method then
                                // returns null rather than a DTO, and the cached ids stay as they
                                // were.
                                if (string.IsNullOrWhiteSpace(e.Result))
                                {
                                    tcs.SetResult(null);
                                }
                                else
                                {
                                    result = JsonConvert.DeserializeObject<ValidActionsForActivityDTO>(e.Result);

                                    // AvailableActions is a comma-separated list of ids, so
                                    // "5,7,12" gives [5, 7, 12]. Blank entries are skipped, since a
                                    // throw inside the completion handler would leave the task
                                    // never completed.
                                    result.AvailableActionIds = result.AvailableActions.Split(',').Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => Convert.ToInt64(x)).ToList();

                                    // The cached ids are replaced only when a non-blank reply was
                                    // parsed. For example, the ids [5, 7, 12] become three
                                    // NextActivityActionIdDB rows.
                                    App.Database.ResetTable<NextActivityActionIdDB>();
                                    List<NextActivityActionIdDB> activityActionIds = new List<NextActivityActionIdDB>();

                                    result.AvailableActionIds.ForEach(d => activityActionIds.Add(
                                        new NextActivityActionIdDB { ActivityActionId = d }));
                                    App.Database.InsertOrReplaceMultiple(activityActionIds);

                                    tcs.SetResult(result);
                                }
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.getValidActionsForActivityAsync(_requestJSON);                        
                    }
                    // The await is outside the using block, which is fine because the call was
                    // already started inside the scope. An error reply is rethrown here and
                    // handled by the catch below.
                    result = await tcs.Task;
                }
                else
                {
                    // Offline, a DTO is built from the cached ids alone. An empty cache gives an
                    // empty id list, not null.
                    var data = App.Database.GetData<NextActivityActionIdDB>();
                    result.AvailableActionIds = data.Select(x => x.ActivityActionId).ToList();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                var data = App.Database.GetData<NextActivityActionIdDB>();
                result.AvailableActionIds = data.Select(x => x.ActivityActionId).ToList();
            }

            return result;
        }

        /// <summary>
        /// Loads every action of the Start, Arrive, Depart, End and Generic types and replaces the
        /// action cache with them. Offline, and after a failure, the cached actions are read
        /// directly.
        /// </summary>
        public async Task<List<SYTATIAActivityAction>> GetActivityActions()
        {
            List<SYTATIAActivityAction> activityActionData = new List<SYTATIAActivityAction>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    #region Server Call

                    //gets new access token if previous has expired
                    var client = await GenerateD365HttpClient();
                    string responseStr = "";
                    // The five types are combined with "or". Adding another action type means
                    // adding one more "or SYTATIAActionType eq ...'Name'" clause to this string.
                    string filterStr = "SYTATIAActions?$filter=SYTATIAActionType eq Microsoft.Dynamics.DataEntities.SYTATIAActionType'Start' or SYTATIAActionType eq Microsoft.Dynamics.DataEntities.SYTATIAActionType'Arrive' or SYTATIAActionType eq Microsoft.Dynamics.DataEntities.SYTATIAActionType'Depart' or SYTATIAActionType eq Microsoft.Dynamics.DataEntities.SYTATIAActionType'End' or SYTATIAActionType eq Microsoft.Dynamics.DataEntities.SYTATIAActionType'Generic'";
                    responseStr = await client.GetStringAsync($"{filterStr}");


                    activityActionData = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAActivityAction>>(responseStr)?.Value;
                    App.Database.ResetTable<SYTATIAActivityAction>(); //clear SYTATIAActivityAction table
                    App.Database.InsertOrReplaceMultiple(activityActionData);
                    #endregion

                }
                else
                {
                    activityActionData = App.Database.GetData<SYTATIAActivityAction>();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                activityActionData = App.Database.GetData<SYTATIAActivityAction>();
            }
            return activityActionData;
        }

        /// <summary>
        /// Loads the actions of one action type, passed as the enum member name, for example
        /// "Arrive". The result is cached, and the cache is read back offline or after a failure.
        /// </summary>
        public async Task<List<SYTATIAActivityAction>> GetSingleAction(string action)
        {
            List<SYTATIAActivityAction> activityActionData = new List<SYTATIAActivityAction>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    #region Server Call

                    //gets new access token if previous has expired
                    var client = await GenerateD365HttpClient();
                    string responseStr = "";
                    // The type name is escaped and placed between the quotes of the enum literal.
                    // "Arrive" gives "...SYTATIAActionType'Arrive'".
                    string filterStr = $"SYTATIAActions?$filter=SYTATIAActionType eq Microsoft.Dynamics.DataEntities.SYTATIAActionType'{ODataString(action)}'";
                    responseStr = await client.GetStringAsync($"{filterStr}");


                    activityActionData = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAActivityAction>>(responseStr)?.Value;
                    // This resets the same table that GetActivityActions fills. After this call
                    // the cache holds only actions of this one type until GetActivityActions runs
                    // again.
                    App.Database.ResetTable<SYTATIAActivityAction>(); //clear SYTATIAActivityAction table
                    App.Database.InsertOrReplaceMultiple(activityActionData);
                    #endregion

                }
                else
                {
                    if (App.Database.TableExists<SYTATIAActivityAction>())
                    {
                        activityActionData = App.Database.GetData<SYTATIAActivityAction>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                if (App.Database.TableExists<SYTATIAActivityAction>())
                {
                    activityActionData = App.Database.GetData<SYTATIAActivityAction>();
                }
            }
            return activityActionData;
        }

        /// <summary>
        /// Loads the handling units of one logistics order and replaces the handling-unit cache
        /// with them. Offline, and after a failure, the whole cached table is returned. That is the
        /// last order loaded, or the single unit stored by GetSingleHandlingUnit, whichever ran
        /// last.
        /// </summary>
        public async Task<List<SYTATIAHandlingUnit>> GetSYTATIAHandlingUnits(string logisticsOrderId)
        {
            List<SYTATIAHandlingUnit> data = new List<SYTATIAHandlingUnit>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    // The order id is quoted and escaped because the key is a string. It is
                    // compared with the order's logistics id field.
                    var responseStr = await client.GetStringAsync($"SYTATIAHandlingUnits?$filter=SYTATIALogisticsTable_SYTATIALogisticsId eq '{ODataString(logisticsOrderId)}'");
                    data = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAHandlingUnit>>(responseStr)?.Value;

                    App.Database.ResetTable<SYTATIAHandlingUnit>();
                    App.Database.InsertOrReplaceMultiple(data);
                }
                else
                {
                    if (App.Database.TableExists<SYTATIAHandlingUnit>())
                    {
                        data = App.Database.GetData<SYTATIAHandlingUnit>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex); 
                if (App.Database.TableExists<SYTATIAHandlingUnit>())
                {
                    data = App.Database.GetData<SYTATIAHandlingUnit>();
                }
            }

            return data;
        }

        /// <summary>
        /// Reads one handling unit, expands its embedded JSON lists, and makes it the only row in
        /// the handling-unit cache. A record id of 0 online gives an empty list without any
        /// request. Offline and after a failure, every cached unit is returned, not only the
        /// requested one.
        /// </summary>
        public async Task<List<SYTATIAHandlingUnit>> GetSingleHandlingUnit(long handlingUnitRecId)
        {
            List<SYTATIAHandlingUnit> formattedData = new List<SYTATIAHandlingUnit>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    if (handlingUnitRecId != 0)
                    {
                        var client = await GenerateD365HttpClient();
                        var responseStr = await client.GetStringAsync($"SYTATIAHandlingUnits?$filter=HandlingUnit eq {handlingUnitRecId}");

                        if (!string.IsNullOrEmpty(responseStr))
                        {
                            // The server filter already limits the result to this unit. Find
                            // repeats the match on the client, and the unit is taken only when
                            // HandlingUnit equals the requested id.
                            var data = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAHandlingUnit>>(responseStr)?.Value?.Find(x => x.HandlingUnit == handlingUnitRecId);
                            if (data != null)
                            {
                                // PairedActivities, SiblingHandlingUnits and ChildHandlingUnits
                                // arrive as JSON text inside the row. Each is parsed into its
                                // wrapper type, and the list inside it is stored on the unit for
                                // callers to use.
                                data.PairedActivitiesList = JsonConvert.DeserializeObject<PairedActivityJson>(data.PairedActivities).pairedActivities;
                                data.SiblingHandlingUnitList = JsonConvert.DeserializeObject<SiblingHandlingUnitsJson>(data.SiblingHandlingUnits).siblingHandlingUnits;
                                data.ChildHandlingUnitList = JsonConvert.DeserializeObject<ChildHandlingUnitsJson>(data.ChildHandlingUnits).childHandlingUnits;
                                formattedData.Add(data);
                                // Resetting before the insert leaves this one unit as the whole
                                // cache. Any order-level list stored by GetSYTATIAHandlingUnits is
                                // replaced.
                                App.Database.ResetTable<SYTATIAHandlingUnit>();
                                App.Database.Insert(data);
                            }
                        }
                    }
                }
                else
                {
                    if (App.Database.TableExists<SYTATIAHandlingUnit>())
                    {
                        formattedData = App.Database.GetData<SYTATIAHandlingUnit>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                if (App.Database.TableExists<SYTATIAHandlingUnit>())
                {
                    formattedData = App.Database.GetData<SYTATIAHandlingUnit>();
                }

            }

            return formattedData;
        }
        /// <summary>
        /// Finds handling units by logistics order id and license plate together, with both values
        /// quoted and escaped. Nothing is cached. When offline, or after a failure that happens
        /// before the assignment, the empty list created at the start is returned.
        /// </summary>
        public async Task<List<SYTATIAHandlingUnit>> GetHandlingUnitLogisticsOrderLicensePlate(string logisticsOrderId, string licensePlateId)
        {
            List<SYTATIAHandlingUnit> data = new List<SYTATIAHandlingUnit>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync($"SYTATIAHandlingUnits?$filter=SYTATIALogisticsTable_SYTATIALogisticsId eq '{ODataString(logisticsOrderId)}' and WHSLicensePlateId eq '{ODataString(licensePlateId)}'");
                    data = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAHandlingUnit>>(responseStr)?.Value;

                }

            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return data;
        }

        /// <summary>
        /// Reads the service parameters row and caches it. Two map keys are copied into static
        /// settings, and "MapKeysSet" is then sent so listeners can act on the new keys. Offline,
        /// and after a failure, the cached row is returned; that path does not touch the key
        /// settings and sends no message.
        /// </summary>
        public async Task<SYTATIAParameter> GetSYTATIAParameter()
        {
            SYTATIAParameter data = null;

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync("SYTATIAParameters");
                    data = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAParameter>>(responseStr)?.Value?.FirstOrDefault();

                    // The keys are assigned before the message is sent, so any subscriber that
                    // reads them while handling "MapKeysSet" sees the values from this reply.
                    BingMapsKey = data.SYTATIAMobileBingKey;
                    GoogleDirectionsKey = data.SYTATIAMobileGoogleDirectionsKey;

                    App.Database.ResetTable<SYTATIAParameter>();
                    App.Database.InsertOrReplace(data);
                    MessagingService.Current.SendMessage("MapKeysSet");
                }
                else
                {
                    // SingleOrDefault expects at most one cached parameters row. The online path
                    // keeps it that way by resetting the table before inserting.
                    data = App.Database.GetData<SYTATIAParameter>().SingleOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                data = App.Database.GetData<SYTATIAParameter>().SingleOrDefault();
            }

            return data;
        }

        /// <summary>
        /// Reads the parameters of one operation by record id. Nothing is cached, so the result is
        /// null offline, after a failure, or when no row matches.
        /// </summary>
        public async Task<SYTATIAOperationParametersDTO> GetSYTATIAOperationParameters(long operation)
        {
            SYTATIAOperationParametersDTO data = null;

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync($"SYTATIAOperationParameters?$filter=Operation eq {operation}");
                    data = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAOperationParametersDTO>>(responseStr)?.Value?.FirstOrDefault();

                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return data;
        }

        /// <summary>
        /// Looks up the worker linked to the signed-in user through SOAP. The request carries the
        /// app version and the user's displayable id as Email. Offline, or after a logged failure,
        /// the caller gets an empty DTO, so an unmatched user and an unreachable server look alike.
        /// </summary>
        public async Task<GetWorkerByUserDTO> GetWorkerByAuthenticatedAzureADUser(Action showLoadingUI)
        {
            GetWorkerByUserDTO workerByUserDTO = new GetWorkerByUserDTO();

            var versionStr = AppInfo.VersionString;
            string[] version = versionStr.Split('.');
            workerByUserDTO.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
            workerByUserDTO.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
            workerByUserDTO.SYTATIABuildVersion = Convert.ToInt32(version[2]);
            // SYTATIAVersion is the version string with its dots removed: "1.2.3" gives 123 and
            // "1.10.3" gives 1103. The three parts are also sent separately. The string must have
            // at least three numeric parts; otherwise indexing or Convert throws. That code sits
            // outside the try, so the exception reaches the caller.
            workerByUserDTO.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));
            // The email comes from AzureADUserInfo.DisplayableId, so the lookup is keyed on the
            // identity that was signed in when this call ran.
            workerByUserDTO.Email = AzureADUserInfo.DisplayableId;

            var returnDTO = new GetWorkerByUserDTO();
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var tcs = new TaskCompletionSource<string>();
                    var client = D365SoapHelper.GenerateD365SOAPClient();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.getWorkerByUserCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        // The loading callback runs only on the connected path, just before the
                        // SOAP call starts. It does not run when offline, or when the connection
                        // or authentication check fails.
                        showLoadingUI?.Invoke();
                        
                        client.getWorkerByUserAsync(JsonConvert.SerializeObject(workerByUserDTO));
                    }
                    string data = await tcs.Task;

                    // The reply string is parsed into the same DTO type that was sent. The caller
                    // reads the worker details from the parsed object.
                    returnDTO = JsonConvert.DeserializeObject<GetWorkerByUserDTO>(data);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return returnDTO;
        }

        /// <summary>
        /// Reads the list of document types with no caching and no filter. The result is null when
        /// offline or after a logged failure.
        /// </summary>
        public async Task<List<DocumentTypeDTO>> GetDocumentTypes()
        {
            List<DocumentTypeDTO> data = null;

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync("DocumentTypes");
                    data = JsonConvert.DeserializeObject<DataEntityJson<DocumentTypeDTO>>(responseStr)?.Value;
                  

                }

            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return data;
        }
        #endregion

        #region SOAP Calls

        /// <summary>
        /// Shared setup for the Execute* calls: it creates a SOAP client, opens an
        /// OperationContextScope, applies AddSoapAuth and runs the action inside the scope. Nothing
        /// is awaited here, so the action, which attaches the handler and starts the call, finishes
        /// before this returns. Callers then await their own TaskCompletionSource.
        /// </summary>
        private async Task ExecuteInboundTransactionSetup(Action<SYTATIAServices.SYTATIAExternalDeviceDataServiceClient> action)
        {
            var client = D365SoapHelper.GenerateD365SOAPClient();

            using (new OperationContextScope(client.InnerChannel))
            {
                D365SoapHelper.AddSoapAuth(OperationContext.Current);

                // The action must both attach the completed handler and start the call. Anything
                // started after the scope ends would not run inside this operation context.
                action(client);
            }
        }

        /// <summary>
        /// Sends one queued or direct generic action to the executeGenericAction operation and
        /// parses the JSON reply into ExecuteActionDTO. SyncCache sends action types other than
        /// Start, End, Arrive and Depart here, including any type string it cannot parse.
        /// </summary>
        public async Task<ExecuteActionDTO> ExecuteInboundTransactionGeneric(string _requestJSON)
        {
            ExecuteActionDTO result = new ExecuteActionDTO();
            // Created outside the try so the handler inside the setup action and the await below
            // refer to the same task.
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    // This pattern is shared by the Execute* methods. Offline, or on any
                    // exception, they never throw. They return a DTO with SYTATIAHasError "Yes" and a
                    // message, and SyncCache reads that message to decide on retries.
                    await ExecuteInboundTransactionSetup((axClient) =>
                    {
                        axClient.executeGenericActionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        axClient.executeGenericActionAsync(_requestJSON);
                    });

                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<ExecuteActionDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Same flow as ExecuteInboundTransactionGeneric, through the executeDepartAction
        /// operation. SyncCache sends queued Depart actions here.
        /// </summary>
        public async Task<ExecuteActionDTO> ExecuteInboundTransactionDepart(string _requestJSON)
        {
            ExecuteActionDTO result = new ExecuteActionDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    await ExecuteInboundTransactionSetup((axClient) =>
                    {
                        axClient.executeDepartActionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        axClient.executeDepartActionAsync(_requestJSON);
                    });


                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<ExecuteActionDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Same flow as ExecuteInboundTransactionGeneric, through the executeArriveAction
        /// operation. SyncCache fills in the logistics line reference only for this action type
        /// before sending it.
        /// </summary>
        public async Task<ExecuteActionDTO> ExecuteInboundTransactionArrive(string _requestJSON)
        {
            ExecuteActionDTO result = new ExecuteActionDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    await ExecuteInboundTransactionSetup((axClient) =>
                    {
                        axClient.executeArriveActionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        axClient.executeArriveActionAsync(_requestJSON);
                    });

                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<ExecuteActionDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Same flow as ExecuteInboundTransactionGeneric, through the executeStartAction operation.
        /// SyncCache sends queued Start actions here.
        /// </summary>
        public async Task<ExecuteActionDTO> ExecuteInboundTransactionStart(string _requestJSON)
        {
            ExecuteActionDTO result = new ExecuteActionDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    await ExecuteInboundTransactionSetup((axClient) =>
                    {
                        axClient.executeStartActionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        axClient.executeStartActionAsync(_requestJSON);
                    });

                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<ExecuteActionDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Same flow as ExecuteInboundTransactionGeneric, through the executeEndAction operation.
        /// SyncCache sends queued End actions here.
        /// </summary>
        public async Task<ExecuteActionDTO> ExecuteInboundTransactionEnd(string _requestJSON)
        {
            ExecuteActionDTO result = new ExecuteActionDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    await ExecuteInboundTransactionSetup((axClient) =>
                    {
                        axClient.executeEndActionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        axClient.executeEndActionAsync(_requestJSON);
                    });


                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<ExecuteActionDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Same flow as ExecuteInboundTransactionGeneric, through the executeAddTagAction
        /// operation. The request JSON is passed through unchanged.
        /// </summary>
        public async Task<ExecuteActionDTO> ExecuteInboundTransactionAddTag(string _requestJSON)
        {
            ExecuteActionDTO result = new ExecuteActionDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    await ExecuteInboundTransactionSetup((axClient) =>
                    {
                        axClient.executeAddTagActionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        axClient.executeAddTagActionAsync(_requestJSON);
                    });

                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<ExecuteActionDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Same flow as ExecuteInboundTransactionGeneric, through the executeDocuRefAction
        /// operation. SyncCache sends queued document attachments here with the image as Base64.
        /// </summary>
        public async Task<ExecuteActionDTO> ExecuteDocumentRefAction(string _requestJSON)
        {
            ExecuteActionDTO result = new ExecuteActionDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    await ExecuteInboundTransactionSetup((axClient) =>
                    {
                        axClient.executeDocuRefActionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        axClient.executeDocuRefActionAsync(_requestJSON);
                    });

                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<ExecuteActionDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Sends one GPS point through the executeInboundGPSTransaction operation. It sets up the
        /// SOAP scope inline instead of through ExecuteInboundTransactionSetup, but reports offline
        /// and failure the same way, with "Not Connected." or the exception message in
        /// SYTATIAMessage.
        /// </summary>
        public async Task<InboundGPSTransactionDTO> MarkInboundGPS(string _requestJSON)
        {
            InboundGPSTransactionDTO result = new InboundGPSTransactionDTO();

            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.executeInboundGPSTransactionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.executeInboundGPSTransactionAsync(_requestJSON);

                    }
                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<InboundGPSTransactionDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }

            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Asks the SOAP service for a suggested position for a demand id, on behalf of the active
        /// worker. The version fields are filled as in GetWorkerByAuthenticatedAzureADUser, outside
        /// the try. Offline, or after a failure, a blank DTO with no error fields set is returned.
        /// </summary>
        public async Task<RequestSuggestedPositionDTO> requestSuggestedPosition(string demandId)
        {
            RequestSuggestedPositionDTO requestSuggestedPositionDTO = new RequestSuggestedPositionDTO();

            var versionStr = AppInfo.VersionString;
            string[] version = versionStr.Split('.');
            requestSuggestedPositionDTO.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
            requestSuggestedPositionDTO.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
            requestSuggestedPositionDTO.SYTATIABuildVersion = Convert.ToInt32(version[2]);
            requestSuggestedPositionDTO.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));

            requestSuggestedPositionDTO.SYTATIAExternalDemandId = demandId;
            // ActiveWorkerId is read from the static settings when the request is built, so the
            // worker who is active at call time is the one sent.
            requestSuggestedPositionDTO.HcmWorkerRecId = ActiveWorkerId;

            var returnDTO = new RequestSuggestedPositionDTO();
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.retrieveSuggestedPositionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.retrieveSuggestedPositionAsync(JsonConvert.SerializeObject(requestSuggestedPositionDTO));
                    }
                    string data = await tcs.Task;

                    returnDTO = JsonConvert.DeserializeObject<RequestSuggestedPositionDTO>(data);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return returnDTO;
        }

        /// <summary>
        /// Asks the SOAP service for the active asset of an activity id. The request carries the
        /// version fields built as in the other SOAP lookups. Offline, or after a failure, a blank
        /// DTO with no error fields set is returned.
        /// </summary>
        public async Task<RetrieveActiveAssetDTO> retrieveActiveAsset(string activityId)
        {
            RetrieveActiveAssetDTO activeAssetDTO = new RetrieveActiveAssetDTO();

            var versionStr = AppInfo.VersionString;
            string[] version = versionStr.Split('.');
            activeAssetDTO.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
            activeAssetDTO.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
            activeAssetDTO.SYTATIABuildVersion = Convert.ToInt32(version[2]);
            activeAssetDTO.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));

            activeAssetDTO.SYTATIAActivityId = activityId;

            var returnDTO = new RetrieveActiveAssetDTO();
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.retrieveActiveAssetCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.retrieveActiveAssetAsync(JsonConvert.SerializeObject(activeAssetDTO));
                    }
                    string data = await tcs.Task;

                    returnDTO = JsonConvert.DeserializeObject<RetrieveActiveAssetDTO>(data);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return returnDTO;
        }

        /// <summary>
        /// Loads every inspection type and replaces the cache with them using InsertAll. Offline,
        /// and after a failure, the cached list is returned when the table exists.
        /// </summary>
        public async Task<List<SYTATIAInspectionType>> GetInspectionTypes()
        {
            List<SYTATIAInspectionType> data = new List<SYTATIAInspectionType>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync("InspectionTypes");
                    data = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAInspectionType>>(responseStr)?.Value;

                    App.Database.ResetTable<SYTATIAInspectionType>();
                    App.Database.InsertAll(data);
                }
                else
                {
                    if (App.Database.TableExists<SYTATIAInspectionType>())
                    {
                        data = App.Database.GetData<SYTATIAInspectionType>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                if (App.Database.TableExists<SYTATIAInspectionType>())
                {
                    data = App.Database.GetData<SYTATIAInspectionType>();
                }
            }

            return data;
        }

        /// <summary>
        /// Downloads all inspection type codes, caches the complete list, and only then filters in
        /// memory. With inspectionType "T1", only codes whose SYTATIAInspectionTypeId is "T1" are
        /// returned. An empty argument returns every code. The same filter applies to cached data
        /// offline.
        /// </summary>
        public async Task<List<SYTATIAInspectionTypeCode>> GetInspectionTypeCodes(string inspectionType = "")
        {
            List<SYTATIAInspectionTypeCode> data = new List<SYTATIAInspectionTypeCode>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync("InspectionTypeCodes");
                    data = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAInspectionTypeCode>>(responseStr)?.Value;

                    App.Database.ResetTable<SYTATIAInspectionTypeCode>();
                    App.Database.InsertAll(data);
                }
                else
                {
                    if (App.Database.TableExists<SYTATIAInspectionTypeCode>())
                    {
                        data = App.Database.GetData<SYTATIAInspectionTypeCode>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                if (App.Database.TableExists<SYTATIAInspectionTypeCode>())
                {
                    data = App.Database.GetData<SYTATIAInspectionTypeCode>();
                }
            }

            // The filter runs after the try, so it also applies to data read from the cache
            // offline. An empty list skips it.
            if(data.Count > 0 && !string.IsNullOrEmpty(inspectionType))
            {
                data = data.Where(x => x.SYTATIAInspectionTypeId == inspectionType).ToList();
            }

            return data;
        }

        /// <summary>
        /// Downloads all inspection codes, caches them unfiltered, and then keeps only the codes
        /// equal to inspectionCode when one is given. An empty string returns every code, whether
        /// online or from the cache.
        /// </summary>
        public async Task<List<SYTATIAInspectionCodes>> GetInspectionCodes(string inspectionCode = "")
        {
            List<SYTATIAInspectionCodes> data = new List<SYTATIAInspectionCodes>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync("InspectionCodes");
                    data = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAInspectionCodes>>(responseStr)?.Value;

                    App.Database.ResetTable<SYTATIAInspectionCodes>();
                    App.Database.InsertAll(data);
                }
                else
                {
                    if (App.Database.TableExists<SYTATIAInspectionCodes>())
                    {
                        data = App.Database.GetData<SYTATIAInspectionCodes>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                if (App.Database.TableExists<SYTATIAInspectionCodes>())
                {
                    data = App.Database.GetData<SYTATIAInspectionCodes>();
                }
            }

            if (data.Count > 0 && !string.IsNullOrEmpty(inspectionCode))
            {
                data = data.Where(x => x.SYTATIAInspectionCode == inspectionCode).ToList();
            }

            return data;
        }

        /// <summary>
        /// Downloads all options for every inspection code and caches them. When an inspection code
        /// is given, only its options are returned; an empty string returns them all. Filtering
        /// happens in memory after the download or the cache read.
        /// </summary>
        public async Task<List<SYTATIAInspectionCodeOptions>> GetInspectionCodeOptions(string inspectionCode = "")
        {
            List<SYTATIAInspectionCodeOptions> data = new List<SYTATIAInspectionCodeOptions>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();
                    var responseStr = await client.GetStringAsync("InspectionCodeOptions");
                    data = JsonConvert.DeserializeObject<DataEntityJson<SYTATIAInspectionCodeOptions>>(responseStr)?.Value;

                    App.Database.ResetTable<SYTATIAInspectionCodeOptions>();
                    App.Database.InsertAll(data);

                }
                else
                {
                    if (App.Database.TableExists<SYTATIAInspectionCodeOptions>())
                    {
                        data = App.Database.GetData<SYTATIAInspectionCodeOptions>();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                if (App.Database.TableExists<SYTATIAInspectionCodeOptions>())
                {
                    data = App.Database.GetData<SYTATIAInspectionCodeOptions>();
                }
            }

            if (data.Count > 0 && !string.IsNullOrEmpty(inspectionCode))
            {
                data = data.Where(x => x.SYTATIAInspectionCode == inspectionCode).ToList();
            }

            return data;
        }

        /// <summary>
        /// Starts the transfer on a thread-pool task and returns at once, without waiting for the
        /// result. Its outcome is reported only through the toast that the thread method shows.
        /// </summary>
        public void transferHandlingUnitToPositionAsync(string _requestJSON)
        {
            //Set with Task.Run() to delay service call while UI returns from operation.
            Task.Run(async () =>
            {
                // The call goes through App.AXLEService with notifications turned on, so the toast
                // shows whichever outcome the registered service reports.
                await App.AXLEService.transferHandlingUnitToPositionAsyncThread(_requestJSON, true);
            });
        }

        /// <summary>
        /// Sends a put-to-position transfer through SOAP and, when asked, reports the result as a
        /// toast. Offline, and after a failure, the DTO carries "Yes" and a message. The method
        /// does not throw, so the fire-and-forget caller cannot lose an exception.
        /// </summary>
        public async Task<TransferHandlingUnitToPositionDTO> transferHandlingUnitToPositionAsyncThread(string _requestJSON, bool _showNotification)
        {
            var returnDTO = new TransferHandlingUnitToPositionDTO();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);
                        client.transferHandlingUnitToPositionCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.transferHandlingUnitToPositionAsync(_requestJSON);
                    }
                    string data = await tcs.Task;

                    returnDTO = JsonConvert.DeserializeObject<TransferHandlingUnitToPositionDTO>(data);
                }
                else
                {
                    returnDTO.SYTATIAHasError = "Yes";
                    returnDTO.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex, false);
                returnDTO.SYTATIAHasError = "Yes";
                returnDTO.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            // An unsent transfer fails like one the server refused, so the unit is not shown as
            // moved.
            if (_showNotification)
            {
                if (returnDTO.HasError)
                {
                    // This code may run on a pool thread started by
                    // transferHandlingUnitToPositionAsync, so the toast is posted to the main
                    // thread. The error text is the localized TransferFailed label followed by the
                    // service or exception message.
                    Device.BeginInvokeOnMainThread(async () => await ToastHelper.Error($"{AppHelper.getCurLngLbl("TransferFailed")} {returnDTO.SYTATIAMessage}", 2));
                }
                else
                {
                    // On success, the license plate id from the reply comes first, followed by the
                    // localized PutToPositionSuccess label.
                    Device.BeginInvokeOnMainThread(async () => await ToastHelper.Success($"{returnDTO.WHSLicensePlateId} {AppHelper.getCurLngLbl("PutToPositionSuccess")}", 2));
                }
            }

            return returnDTO;
        }

        /// <summary>
        /// Asks the SOAP service to print the label of one handling unit for the active worker. A
        /// failure sets the error fields from the exception. Offline, the method returns a blank
        /// DTO with no error fields set, so the caller gets no message.
        /// </summary>
        public async Task<PrintHandlingUnitLabelDTO> printHandlingUnitLabel(long handlingUnitRecId)
        {
            PrintHandlingUnitLabelDTO dto = new PrintHandlingUnitLabelDTO();

            var versionStr = AppInfo.VersionString;
            string[] version = versionStr.Split('.');
            dto.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
            dto.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
            dto.SYTATIABuildVersion = Convert.ToInt32(version[2]);
            dto.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));
            dto.HandlingUnitRecId = handlingUnitRecId;
            dto.HcmWorkerRecId = ActiveWorkerId;

            var returnDTO = new PrintHandlingUnitLabelDTO();
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);
                        client.printHandlingUnitLabelCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.printHandlingUnitLabelAsync(JsonConvert.SerializeObject(dto));
                    }
                    string data = await tcs.Task;

                    returnDTO = JsonConvert.DeserializeObject<PrintHandlingUnitLabelDTO>(data);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                returnDTO.SYTATIAHasError = "Yes";
                returnDTO.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return returnDTO;
        }

        /// <summary>
        /// Asks the SOAP service to print the handling-unit labels of a whole logistics order for
        /// the active worker. It follows the same pattern as printHandlingUnitLabel: the error
        /// fields are set after exceptions but not when offline.
        /// </summary>
        public async Task<PrintLogisticsOrderHandlingUnitLabelsDTO> printLogisticsOrderHandlingUnitLabel(long logisticsOrderRecId)
        {
            PrintLogisticsOrderHandlingUnitLabelsDTO dto = new PrintLogisticsOrderHandlingUnitLabelsDTO();

            var versionStr = AppInfo.VersionString;
            string[] version = versionStr.Split('.');
            dto.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
            dto.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
            dto.SYTATIABuildVersion = Convert.ToInt32(version[2]);
            dto.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));
            dto.LogisticsTableRefRecId = logisticsOrderRecId;
            dto.HcmWorkerRecId = ActiveWorkerId;

            var returnDTO = new PrintLogisticsOrderHandlingUnitLabelsDTO();
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);
                        client.printLogisticsOrderHandlingUnitLabelsCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.printLogisticsOrderHandlingUnitLabelsAsync(JsonConvert.SerializeObject(dto));
                    }
                    string data = await tcs.Task;

                    returnDTO = JsonConvert.DeserializeObject<PrintLogisticsOrderHandlingUnitLabelsDTO>(data);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                returnDTO.SYTATIAHasError = "Yes";
                returnDTO.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return returnDTO;
        }

        /// <summary>
        /// Sends an add-handling-unit request JSON unchanged through SOAP and returns the parsed
        /// reply. Exceptions set the error fields. Offline, a blank DTO with no error fields set is
        /// returned.
        /// </summary>
        public async Task<AddHandlingUnitDTO> addHandlingUnit(string _requestJSON)
        {
            AddHandlingUnitDTO dto = new AddHandlingUnitDTO();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);
                        client.addHandlingUnitCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.addHandlingUnitAsync(_requestJSON);
                    }
                    string data = await tcs.Task;

                    dto = JsonConvert.DeserializeObject<AddHandlingUnitDTO>(data);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                dto.SYTATIAHasError = "Yes";
                dto.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return dto;
        }

        /// <summary>
        /// Sends a change-parent request JSON unchanged through SOAP and returns the parsed reply.
        /// Exceptions set the error fields. Offline, a blank DTO with no error fields set is
        /// returned.
        /// </summary>
        public async Task<HandlingUnitChangeParentDTO> handlingUnitChangeParent(string _requestJSON)
        {
            HandlingUnitChangeParentDTO dto = new HandlingUnitChangeParentDTO();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);
                        client.handlingUnitChangeParentCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.handlingUnitChangeParentAsync(_requestJSON);
                    }
                    string data = await tcs.Task;

                    dto = JsonConvert.DeserializeObject<HandlingUnitChangeParentDTO>(data);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                dto.SYTATIAHasError = "Yes";
                dto.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return dto;
        }

        /// <summary>
        /// Loads the mobile labels through SOAP. Online, the reply is converted to a dictionary and
        /// then saved, in that order. Offline, the dictionary is rebuilt from
        /// AppSettings.LabelJSON, the same setting that GetLabelsJS writes. Failures are logged,
        /// and the DTO as it stood is returned.
        /// </summary>
        public async Task<LoadMobileLabelsDTO> GetLabels(string _requestJSON)
        {
            LoadMobileLabelsDTO dto = new LoadMobileLabelsDTO();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);
                        client.loadMobileLabelsCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.loadMobileLabelsAsync(_requestJSON);
                    }
                    string data = await tcs.Task;

                    dto = JsonConvert.DeserializeObject<LoadMobileLabelsDTO>(data);
                    // The reply is first turned into a dictionary and then saved. The dictionary
                    // is available on the DTO before saveMobileLabels runs.
                    dto.convertMobileLabelsToDictionary();
                    dto.saveMobileLabels();
                }
                else
                {
                    // Without saved settings, MobileLabelsDict stays as the new DTO left it.
                    var activeSettings = AppSettings.GetAppSettings();
                    if (activeSettings != null)
                    {
                        dto.MobileLabelsDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(activeSettings.LabelJSON);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return dto;
        }

        /// <summary>
        /// Downloads a JavaScript label resource and returns its entries keyed by the part of each
        /// key after the last underscore. The result is also stored in AppSettings.LabelJSON for
        /// offline use. Offline, the dictionary is read back from LabelJSON, and a missing settings
        /// row gives an empty dictionary.
        /// </summary>
        public async Task<Dictionary<string, string>> GetLabelsJS(string language)
        {
            Dictionary<string, string> formattedLangLblDict = new Dictionary<string, string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = await GenerateD365HttpClient();

                    var responseStr = await client.GetStringAsync("/Resources/Labels/SYTATIAMobile.js/?lng=" + language);

                    // An empty body falls back first to the device culture and then to "en-US". A
                    // non-success status makes GetStringAsync throw instead, which skips these
                    // fallbacks and goes to the catch.
                    if (string.IsNullOrEmpty(responseStr))
                    {
                        responseStr = await client.GetStringAsync("/Resources/Labels/SYTATIAMobile.js/?lng=" + CultureInfo.CurrentCulture.Name);
                    }

                    if (string.IsNullOrEmpty(responseStr))
                    {
                        responseStr = await client.GetStringAsync("/Resources/Labels/SYTATIAMobile.js/?lng=" + "en-US");
                    }

                    // The label object is taken as the text from the last "{" to the last "}". The
                    // JSON object is therefore expected to be the last braces in the script. If
                    // the text has no braces, Substring throws and the empty dictionary is
                    // returned.
                    int start = responseStr.LastIndexOf('{');
                    int end = responseStr.LastIndexOf('}');

                    string labelJson = responseStr.Substring(start, end - start + 1);

                    Dictionary<string, string> langLblDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(labelJson);

                    foreach (KeyValuePair<string, string> keyValuePair in langLblDict)
                    {
                        // The key is cut after its last underscore: "Prefix_Sub_Save" becomes
                        // "Save". A key with no underscore stays whole, because LastIndexOf
                        // returns -1 and the start becomes 0.
                        int startIndex = keyValuePair.Key.LastIndexOf('_') + 1;
                        string formattedKey = keyValuePair.Key.Substring(startIndex, keyValuePair.Key.Length - startIndex);

                        // Add throws when two keys shorten to the same name. The general catch
                        // then returns the entries added so far, and LabelJSON is not updated.
                        formattedLangLblDict.Add(formattedKey, keyValuePair.Value);
                    }

                    var activeSettings = Models.Tables.AppSettings.GetAppSettings();

                    if (activeSettings == null)
                    {
                        activeSettings = new AppSettings();
                    }

                    // An existing settings row is updated, or a new one is created, so the
                    // shortened labels survive for the offline branch below and for GetLabels.
                    activeSettings.LabelJSON = JsonConvert.SerializeObject(formattedLangLblDict);
                    App.Database.InsertOrReplace(activeSettings);

                }
                else
                {
                    var activeSettings = Models.Tables.AppSettings.GetAppSettings();

                    if (activeSettings != null)
                    {
                        formattedLangLblDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(activeSettings.LabelJSON);
                    }
                }
            }
            catch (JsonException jex)
            {
                // JSON errors are caught separately from other exceptions and logged with a
                // different LogHelper argument. In both cases the dictionary built so far is
                // returned.
                LogHelper.Exception(jex, false);
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }

            return formattedLangLblDict;
        }

        #endregion

        #region Background Sync
        /// <summary>
        /// Replays queued offline work to the server. Rows come from GenericObjectCacheDB, filtered
        /// by type and activity, and each eligible row is sent through the matching write method.
        /// Rows that succeed are deleted; failed rows are saved with their message. The list that
        /// was read is returned with any updated messages. The method has no try: cancellation,
        /// malformed queued JSON and version parsing throw to the caller.
        /// </summary>
        public async Task<List<GenericObjectCacheDB>> SyncCache(DBType dbType = DBType.All, long activityRecId = 0, bool forceSync = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Cancellation is checked before the queue is read, and again before each row. A row
            // that is already being sent is allowed to finish.
            cancellationToken.ThrowIfCancellationRequested();

            var jsonSubmissionData = GenericObjectCacheDB.GetGenericObjectDBs(dbType, activityRecId);
            int numberProcessing = 1;

            // With an empty queue, or no connection, nothing is sent and the list is returned
            // unchanged. This check does not call VerifyAuthentication; each write method checks
            // that itself.
            if (jsonSubmissionData.Count > 0 && await AppHelper.IsConnected())
            {
                // Authentication is attempted once per service instance, and only while the app is
                // in the foreground. A background run with AuthResponse still null skips it.
                if (AuthResponse == null && !App.InBackground)
                {
                    AuthResponse = await D365AuthHelper.AuthenticateUser();
                }

                foreach (var subData in jsonSubmissionData)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    ExternalDeviceBaseDTO returnDTO = null;

                    // A row is sent when it has no error, when forceSync is set, or when its error
                    // is exactly "Not Connected.", the text the write methods use when offline. A
                    // row that failed while offline retries by itself, while a row the server
                    // rejected waits for forceSync.
                    if (string.IsNullOrWhiteSpace(subData.ErrorMsg) || forceSync || subData.ErrorMsg == "Not Connected.")
                    {
                        // The version is parsed again for every row. A version string with fewer
                        // than three numeric parts throws here and stops the whole sync.
                        var versionStr = AppInfo.VersionString;
                        string[] version = versionStr.Split('.');
                        switch (subData.DBType)
                        {
                            case DBType.InboundGPS:

                                var gpsData = JsonConvert.DeserializeObject<InboundGPSDTO>(subData.JSONObject);
                                var dto = new InboundGPSTransactionDTO();
                                dto.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
                                dto.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
                                dto.SYTATIABuildVersion = Convert.ToInt32(version[2]);
                                dto.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));
                                dto.SYTATIAActivityTableRefRecId = gpsData.ActivityRecId;
                                dto.SYTATIALatitude = gpsData.Latitude;
                                dto.SYTATIALongitude = gpsData.Longitude;
                                dto.SYTATIASpeed = gpsData.Speed;
                                // The worker id is sent as text, so 42 becomes "42". It is the
                                // worker active at sync time, not the one stored in the queued
                                // point.
                                dto.SYTATIAExternalWorkerId = ActiveWorkerId.ToString();
                                // Timestamps use the "/Date(ms)/" form the service expects. The
                                // value comes from the queued row's CreatedOn, so the server
                                // receives the time the item was captured, not the time it was
                                // sent. DateTimeOffset(DateTime) honours the DateTime's Kind, so a
                                // Local CreatedOn is converted to UTC milliseconds using the
                                // device offset.
                                dto.SYTATIAActionSubmittedDateTime = $"/Date({new DateTimeOffset(subData.CreatedOn).ToUnixTimeMilliseconds()})/";

                                returnDTO = await MarkInboundGPS(JsonConvert.SerializeObject(dto));

                                break;
                            case DBType.ActivityActionDB:

                                // The queued action is rebuilt into a fresh ExecuteActionDTO, so
                                // only the fields set here reach the server, with the current
                                // worker and Process set to true.
                                var aaDTO = JsonConvert.DeserializeObject<ActivityActionDTO>(subData.JSONObject);
                                var newActiveActionDTO = new ExecuteActionDTO();
                                newActiveActionDTO.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
                                newActiveActionDTO.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
                                newActiveActionDTO.SYTATIABuildVersion = Convert.ToInt32(version[2]);
                                newActiveActionDTO.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));
                                newActiveActionDTO.SYTATIAActionRefRecId = aaDTO.ActivityActionRecId;
                                newActiveActionDTO.SYTATIAActivityTableRefRecId = aaDTO.ActivityTableRecId;

                                newActiveActionDTO.SYTATIAActionSubmittedDateTime = $"/Date({new DateTimeOffset(subData.CreatedOn).ToUnixTimeMilliseconds()})/";// our datetime needs to be enclosed in /Date()/ to work.
                                
                                newActiveActionDTO.HcmWorkerRecId = ActiveWorkerId;
                                newActiveActionDTO.Process = true;

                                // Enum.TryParse is case-sensitive here, so "Arrive" selects Arrive
                                // while "arrive" fails and goes to the generic call. Any name
                                // other than Start, End, Arrive or Depart, including Generic, also
                                // uses the generic call.
                                if (Enum.TryParse<ActionType>(aaDTO.SYTATIAActionType, out ActionType actionType))
                                {
                                    switch (actionType)
                                    {
                                        case ActionType.Start:
                                            returnDTO = await ExecuteInboundTransactionStart(JsonConvert.SerializeObject(newActiveActionDTO));
                                            break;
                                        case ActionType.End:
                                            returnDTO = await ExecuteInboundTransactionEnd(JsonConvert.SerializeObject(newActiveActionDTO));
                                            break;
                                        case ActionType.Arrive:
                                            // Only an arrival refers to a specific stop, so only
                                            // this branch copies the activity line logistics line
                                            // id into the request.
                                            newActiveActionDTO.SYTATIAActivityLineLogisticsLineRefRecId = aaDTO.ActivityLineLogisticsLineRecId;
                                            returnDTO = await ExecuteInboundTransactionArrive(JsonConvert.SerializeObject(newActiveActionDTO));
                                            break;
                                        case ActionType.Depart:
                                            returnDTO = await ExecuteInboundTransactionDepart(JsonConvert.SerializeObject(newActiveActionDTO));
                                            break;
                                        default:
                                            returnDTO = await ExecuteInboundTransactionGeneric(JsonConvert.SerializeObject(newActiveActionDTO));
                                            break;

                                    }
                                }
                                else
                                {
                                    returnDTO = await ExecuteInboundTransactionGeneric(JsonConvert.SerializeObject(newActiveActionDTO));
                                }

                                break;
                            case DBType.ActivityDocumentRefActionDB:

                                // A row whose JSON parses to null produces no request. returnDTO
                                // stays null, and the row is left in the queue untouched.
                                var docRefDTO = JsonConvert.DeserializeObject<ActivityDocumentRefActionDTO>(subData.JSONObject);
                                if (docRefDTO != null)
                                {
                                    var newActiveActionDTODocRef = new ExecuteActionDTO();
                                    newActiveActionDTODocRef.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
                                    newActiveActionDTODocRef.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
                                    newActiveActionDTODocRef.SYTATIABuildVersion = Convert.ToInt32(version[2]);
                                    newActiveActionDTODocRef.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));
                                    newActiveActionDTODocRef.SYTATIAActionRefRecId = docRefDTO.ActivityActionRecId;
                                    newActiveActionDTODocRef.RefTableId = docRefDTO.RefTableId;
                                    newActiveActionDTODocRef.RefRecId = docRefDTO.RefRecId;
                                    newActiveActionDTODocRef.SYTATIAActivityTableRefRecId = docRefDTO.ActivityTableRecId;
                                    newActiveActionDTODocRef.DocuTypeId = docRefDTO.DocumentType;
                                    // The attachment name uses the time of sending, not the time
                                    // of capture, as 14 digits of local year through second. The
                                    // submitted time below comes from CreatedOn.
                                    newActiveActionDTODocRef.AttachmentName = $"axle-{DateTime.Now:yyyyMMddHHmmss}.png";
                                    newActiveActionDTODocRef.FileName = newActiveActionDTODocRef.AttachmentName;

                                    if (docRefDTO.Image != null)
                                    {
                                        // The image bytes travel as Base64 text inside the JSON. A
                                        // null image leaves the field unset, and a note-only
                                        // attachment is still sent.
                                        newActiveActionDTODocRef.SYTATIAImageBase64 = Convert.ToBase64String(docRefDTO.Image);
                                    }

                                    newActiveActionDTODocRef.Notes = docRefDTO.Note;
                                    newActiveActionDTODocRef.SYTATIAActionSubmittedDateTime = $"/Date({new DateTimeOffset(subData.CreatedOn).ToUnixTimeMilliseconds()})/";
                                    newActiveActionDTODocRef.HcmWorkerRecId = ActiveWorkerId;
                                    newActiveActionDTODocRef.Process = true;
                                    returnDTO = await ExecuteDocumentRefAction(JsonConvert.SerializeObject(newActiveActionDTODocRef));
                                }

                                break;
                            case DBType.ActivityCollectionDataDB:

                                var colData = JsonConvert.DeserializeObject<ActivityCollectionDataDTO>(subData.JSONObject);

                                // An activity reference takes priority: a row with a non-zero
                                // activity id goes to the header update even when it also has a
                                // line id. A row with both ids at 0 sends nothing and stays
                                // queued.
                                if(colData.ActivityTableRefRecId != 0)
                                {
                                    var dtoHeader = new SYTATIAActivityCollectionOutboundDTO()
                                    {
                                        SYTATIAActivityTableRefRecId = colData.ActivityTableRefRecId,
                                        SYTATIAHcmWorkerRefRecId = colData.WorkerRefRecId,
                                        SYTATIASubmittedDateTime = colData.SubmittedDateTime,
                                        CollectionData = colData.CollectionData
                                    };
                                    returnDTO = await updateActivityHeaderCollectionData(JsonConvert.SerializeObject(dtoHeader));

                                } else if (colData.ActivityLineLogisticsLineRefRecId != 0)
                                {
                                    var dtoStop = new SYTATIAStopCollectionOutboundDTO()
                                    {
                                        SYTATIAActivityLineLogisticsLineRefRecId = colData.ActivityLineLogisticsLineRefRecId,
                                        SYTATIAHcmWorkerRefRecId = colData.WorkerRefRecId,
                                        SYTATIASubmittedDateTime = colData.SubmittedDateTime,
                                        CollectionData = colData.CollectionData
                                    };
                                    returnDTO = await updateActivityStopCollectionData(JsonConvert.SerializeObject(dtoStop));

                                }
                                break;
                            case DBType.InspectionDB:

                                var inspect = JsonConvert.DeserializeObject<InspectionDTO>(subData.JSONObject);

                                // A fresh DTO is built with six fields copied from the queued one.
                                // Any other field in the queued JSON does not reach the server.
                                var dtoInsp = new InspectionDTO
                                {
                                    InspectionTypeId = inspect.InspectionTypeId,
                                    InspectionDetails = inspect.InspectionDetails,
                                    ActivityTableRefRecId = inspect.ActivityTableRefRecId,
                                    HandlingUnitRefRecId = inspect.HandlingUnitRefRecId,
                                    WorkerRefRecId = inspect.WorkerRefRecId,
                                    SubmittedDateTime = inspect.SubmittedDateTime
                                };

                                returnDTO = await createInspectionLog(JsonConvert.SerializeObject(dtoInsp));

                                break;
                            case DBType.TaskDB:

                                // Queued tasks are sent exactly as they were stored, after a JSON
                                // round trip through TasksDTO.
                                var task = JsonConvert.DeserializeObject<TasksDTO>(subData.JSONObject);

                                returnDTO = await completeTask(JsonConvert.SerializeObject(task));

                                break;
                        }

                        // Progress is reported after the send, with a 1-based count of attempted
                        // rows. The third row attempted reports 3, even if earlier rows in the
                        // list were skipped.
                        if (SyncProgressUpdate != null)
                        {
                            SyncProgressUpdate(numberProcessing);
                        }

                        numberProcessing++;

                        // A null result means no request was sent for this row. It is neither
                        // deleted nor updated and stays in the queue as it was.
                        if (returnDTO != null)
                        {
                            if (!returnDTO.HasError)
                            {
                                // A successful reply for an activity action can still carry
                                // ProcessIPQSuccessful false. The row is deleted anyway, and the
                                // message remains only on the in-memory row in the returned list.
                                if (subData.DBType == DBType.ActivityActionDB && returnDTO?.ProcessIPQSuccessful == false)
                                //Process IPQ Error.
                                {
                                    if (string.IsNullOrWhiteSpace(returnDTO.SYTATIAMessage))
                                    {
                                        subData.ErrorMsg = $"{AppHelper.getCurLngLbl("ServerErrorContactAdmin")}";
                                    }
                                    else
                                    {
                                        subData.ErrorMsg = returnDTO.SYTATIAMessage;
                                    }
                                }
                                else
                                {
                                    subData.ErrorMsg = string.Empty;
                                }
                                // A successful row is removed from the queue even when an error
                                // message was just set on it. The message does not persist in the
                                // database.
                                App.Database.Delete(subData);
                            }
                            else
                            {
                                // A blank server message is replaced by the localized
                                // ServerErrorContactAdmin text, so a failed row always saves a
                                // non-blank ErrorMsg. That text is not "Not Connected.", so the
                                // row is retried only with forceSync.
                                if (string.IsNullOrWhiteSpace(returnDTO.SYTATIAMessage))
                                {
                                    subData.ErrorMsg = $"{AppHelper.getCurLngLbl("ServerErrorContactAdmin")}";
                                }
                                else
                                {
                                    subData.ErrorMsg = returnDTO.SYTATIAMessage;
                                }

                                // The failed row is written back with its message, and the next
                                // run's retry check reads that message.
                                App.Database.InsertOrReplace(subData);
                            }
                        }
                    }
                }
            }

            // The whole list that was read is returned, including rows that were skipped, deleted
            // or left untouched. Callers can tell them apart by ErrorMsg.
            return jsonSubmissionData;
        }

        #endregion

        #region Background Task
        /// <summary>
        /// Starts the blind unload on a thread-pool task and returns at once. The result appears on
        /// the passed object through Success and ErrorMsg after the thread method finishes.
        /// </summary>
        public void executeBlindUnloadAsync(BlindUnloadResultDTO blindUnload)
        {
            //Set with Task.Run() to delay service call while UI returns from operation.
            Task.Run(async () =>
            {
                await App.AXLEService.executeBlindUnloadAsyncThread(blindUnload);
            });
        }

        /// <summary>
        /// Builds and sends a blind-unload request through SOAP, then writes the outcome onto the
        /// caller's BlindUnloadResultDTO. Activity, ObjectType and HandlingUnitObjectType must be
        /// non-null: they are read before the try, so a null throws out of this method.
        /// </summary>
        public async Task<ExecuteBlindUnloadDTO> executeBlindUnloadAsyncThread(BlindUnloadResultDTO blindUnload)
        {
            ExecuteBlindUnloadDTO blindUnloadDTO = new ExecuteBlindUnloadDTO();

            var versionStr = AppInfo.VersionString;
            string[] version = versionStr.Split('.');
            blindUnloadDTO.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
            blindUnloadDTO.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
            blindUnloadDTO.SYTATIABuildVersion = Convert.ToInt32(version[2]);
            blindUnloadDTO.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));
            blindUnloadDTO.ActivityTableRecId = blindUnload.Activity.ActivityRecId;
            blindUnloadDTO.ObjectTypeRecId = blindUnload.ObjectType.LogisticsTypeRecId;
            blindUnloadDTO.LicensePlateId = blindUnload.LicensePlateId;
            blindUnloadDTO.HcmWorkerRecId = ActiveWorkerId;
            // The submitted time is the current UTC time in the "/Date(ms)/" form. The Utc kind
            // gives a zero offset, so no local conversion applies.
            blindUnloadDTO.ActionSubmittedDateTime = $"/Date({new DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds()})/";
            blindUnloadDTO.HandlingUnitObjectTypeRecId = blindUnload.HandlingUnitObjectType.LogisticsTypeRecId;

            var returnDTO = new ExecuteBlindUnloadDTO();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);
                        client.executeBlindUnloadCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.executeBlindUnloadAsync(JsonConvert.SerializeObject(blindUnloadDTO));

                    }
                    string data = await tcs.Task;

                    returnDTO = JsonConvert.DeserializeObject<ExecuteBlindUnloadDTO>(data);

                }
                else
                {
                    returnDTO.SYTATIAHasError = "Yes";
                    // Offline, the message is the localized NotConnected label, not the literal
                    // "Not Connected." that the other write methods use.
                    returnDTO.SYTATIAMessage = AppHelper.getCurLngLbl("NotConnected");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex, false);
                returnDTO.SYTATIAHasError = "Yes";
                returnDTO.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            // Success and ErrorMsg are set on the caller's object on every path; offline the
            // unload fails with the NotConnected label.
            blindUnload.Success = !returnDTO.HasError;
            blindUnload.ErrorMsg = returnDTO.SYTATIAMessage;
            return returnDTO;
        }

        /// <summary>
        /// Sends header-level collection data for an activity through SOAP. SyncCache calls this
        /// for queued rows that carry a non-zero activity id. Offline, and after a failure, it
        /// reports through the error fields and does not throw.
        /// </summary>
        public async Task<SYTATIAActivityCollectionOutboundDTO> updateActivityHeaderCollectionData(string collectionDataJson)
        {
            SYTATIAActivityCollectionOutboundDTO result = new SYTATIAActivityCollectionOutboundDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.updateActivityHeaderCollectionDataCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.updateActivityHeaderCollectionDataAsync(collectionDataJson);
                    }
                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<SYTATIAActivityCollectionOutboundDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Asks the SOAP service for the next activity of a license plate within a logistics order
        /// and facility. The version fields are built before the try. Offline, the reply is marked
        /// with "Not Connected.", and failures carry the exception message.
        /// </summary>
        public async Task<SYTATIARetrieveDemandNextActivityDTO> retrieveDemandNextActivity(string licensePlateId, long logisticsTableRecId, long facilityRecId)
        {
            SYTATIARetrieveDemandNextActivityDTO nextActivityDTO = new SYTATIARetrieveDemandNextActivityDTO();

            var versionStr = AppInfo.VersionString;
            string[] version = versionStr.Split('.');
            nextActivityDTO.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
            nextActivityDTO.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
            nextActivityDTO.SYTATIABuildVersion = Convert.ToInt32(version[2]);
            nextActivityDTO.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));

            nextActivityDTO.LicensePlateId = licensePlateId;
            nextActivityDTO.SYTATIALogisticsTableRecId = logisticsTableRecId;
            nextActivityDTO.SYTATIAFacilityRecId = facilityRecId;

            var returnDTO = new SYTATIARetrieveDemandNextActivityDTO();
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();
                    var tcs = new TaskCompletionSource<string>();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.retrieveDemandNextActivityCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.retrieveDemandNextActivityAsync(JsonConvert.SerializeObject(nextActivityDTO));
                    }
                    string data = await tcs.Task;

                    returnDTO = JsonConvert.DeserializeObject<SYTATIARetrieveDemandNextActivityDTO>(data);
                }
                else
                {
                    returnDTO.SYTATIAHasError = "Yes";
                    returnDTO.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                returnDTO.SYTATIAHasError = "Yes";
                returnDTO.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return returnDTO;
        }

        /// <summary>
        /// Sends stop-level collection data through SOAP. SyncCache calls this for queued rows that
        /// have no activity id but do have a logistics line id. Offline, and after a failure, it
        /// reports through the error fields.
        /// </summary>
        public async Task<SYTATIAStopCollectionOutboundDTO> updateActivityStopCollectionData(string collectionDataJson)
        {
            SYTATIAStopCollectionOutboundDTO result = new SYTATIAStopCollectionOutboundDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.updateActivityStopCollectionDataCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.updateActivityStopCollectionDataAsync(collectionDataJson);
                    }
                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<SYTATIAStopCollectionOutboundDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Loads the active worker's mobile permissions through SOAP. The request is built from
        /// ActiveWorkerId in the static settings.
        /// </summary>
        public async Task<SYTATIAMobilePermissionsDTO> getMobilePermissions(long workerRecId)
        {
            SYTATIAMobilePermissionsDTO mobilePermissionsDTO = new SYTATIAMobilePermissionsDTO();

            var versionStr = AppInfo.VersionString;
            string[] version = versionStr.Split('.');
            mobilePermissionsDTO.SYTATIAMajorVersion = Convert.ToInt32(version[0]);
            mobilePermissionsDTO.SYTATIAMinorVersion = Convert.ToInt32(version[1]);
            mobilePermissionsDTO.SYTATIABuildVersion = Convert.ToInt32(version[2]);
            mobilePermissionsDTO.SYTATIAVersion = Convert.ToInt32(versionStr.Replace(".", ""));
            mobilePermissionsDTO.HcmWorkerRecId = ActiveWorkerId;

            var returnDTO = new SYTATIAMobilePermissionsDTO();
            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var tcs = new TaskCompletionSource<string>();
                    var client = D365SoapHelper.GenerateD365SOAPClient();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.getMobilePermissionsCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.getMobilePermissionsAsync(JsonConvert.SerializeObject(mobilePermissionsDTO));

                    }
                    string data = await tcs.Task;

                    returnDTO = JsonConvert.DeserializeObject<SYTATIAMobilePermissionsDTO>(data);
                    // Only a parsed online reply replaces the global permissions. Offline, or
                    // after a failure, the previous Settings.Permissions stays in place, and the
                    // returned DTO does not reflect it.
                    Models.Settings.Permissions = returnDTO;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                returnDTO.SYTATIAHasError = "Yes";
                returnDTO.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return returnDTO;
        }


        /// <summary>
        /// Sends one inspection log through SOAP. SyncCache calls this with queued inspections
        /// rebuilt into a fresh DTO. Offline, the DTO carries "Not Connected.", so the queued row
        /// retries automatically on a later sync.
        /// </summary>
        public async Task<InspectionDTO> createInspectionLog(string inspectionLogJson)
        {
            InspectionDTO result = new InspectionDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.createInspectionLogCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.createInspectionLogAsync(inspectionLogJson);
                    }
                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<InspectionDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Sends one task completion through SOAP. SyncCache calls this for queued task rows.
        /// Offline, the DTO carries "Not Connected." and failures carry the exception message, and
        /// the queue uses either to decide on retries.
        /// </summary>
        public async Task<TasksDTO> completeTask(string completeTaskJson)
        {
            TasksDTO result = new TasksDTO();
            var tcs = new TaskCompletionSource<string>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    var client = D365SoapHelper.GenerateD365SOAPClient();

                    using (new OperationContextScope(client.InnerChannel))
                    {
                        D365SoapHelper.AddSoapAuth(OperationContext.Current);

                        client.completeTaskCompleted += (sender, e) =>
                        {
                            if (e.Error == null)
                            {
                                tcs.SetResult(e.Result);
                            }
                            else
                            {
                                tcs.SetException(e.Error);
                            }
                        };

                        client.completeTaskAsync(completeTaskJson);
                    }
                    string data = await tcs.Task;
                    result = JsonConvert.DeserializeObject<TasksDTO>(data);
                }
                else
                {
                    result.SYTATIAHasError = "Yes";
                    result.SYTATIAMessage = "Not Connected.";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                result.SYTATIAHasError = "Yes";
                result.SYTATIAMessage = LogHelper.GetExceptionMessage(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Loads the tasks of one activity id, sets their labels, and upserts them into the task
        /// cache. The table is not reset, so tasks of other activities stay cached. Offline, and
        /// after a failure, the method reads the tasks of this activity from the cache when the
        /// table exists.
        /// </summary>
        public async Task<List<SYTATIATask>> GetSYTATIAActivityTasks (string activityId)
        {
            var tasks = new List<SYTATIATask>();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    #region Server Call

                    var responseStr = "";
                    var client = await GenerateD365HttpClient();
                    var filterStr = $"ActivityTasks?$filter=SYTATIAActivityId eq '{ODataString(activityId)}'";
                    responseStr = await client.GetStringAsync($"{filterStr}");

                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    var jsonOut = JsonConvert.DeserializeObject<DataEntityJson<SYTATIATask>>(responseStr, serializerSettings);
                    tasks = jsonOut?.Value?.ToList();

                    foreach(var task in tasks)
                    {
                        // setLabels runs before caching, so rows read back offline already carry
                        // what it sets.
                        task.setLabels();
                    }

                    // The table is created on first use because the offline branch and the catch
                    // check TableExists before reading it.
                    if (!App.Database.TableExists<SYTATIATask>())
                    {
                        App.Database.CreateTable<SYTATIATask>();
                    }

                    App.Database.InsertOrReplaceMultiple(tasks);
                    #endregion
                }
                else
                {
                    if (App.Database.TableExists<SYTATIATask>())
                    {
                        tasks = SYTATIATask.GetActivityTasks(activityId);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                if (App.Database.TableExists<SYTATIATask>())
                {
                    tasks = SYTATIATask.GetActivityTasks(activityId);
                }
            }

            return tasks;
        }

        /// <summary>
        /// Reads one task identified by activity id, logistics id and task id, all as escaped
        /// string literals. It sets the task's labels and upserts it into the task cache without
        /// touching other rows. Offline, and after a failure, the cached copy is returned when the
        /// table exists.
        /// </summary>
        public async Task<SYTATIATask> GetSYTATIAActivityTask(string activityId, string logisticsId, string taskId)
        {
            var task = new SYTATIATask();

            try
            {
                if (await AppHelper.IsConnected() && await AppHelper.VerifyAuthentication())
                {
                    #region Server Call

                    var responseStr = "";
                    var client = await GenerateD365HttpClient();
                    // All three keys must match: activity "A1", logistics "L1" and task "T1" give
                    // "...SYTATIAActivityId eq 'A1' and SYTATIALogisticsId eq 'L1' and
                    // SYTATIATaskId eq 'T1'".
                    var filterStr = $"ActivityTasks?$filter=SYTATIAActivityId eq '{ODataString(activityId)}' and SYTATIALogisticsId eq '{ODataString(logisticsId)}' and SYTATIATaskId eq '{ODataString(taskId)}'";
                    responseStr = await client.GetStringAsync($"{filterStr}");

                    var serializerSettings = new JsonSerializerSettings
                    {
                        ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                    };

                    var jsonOut = JsonConvert.DeserializeObject<DataEntityJson<SYTATIATask>>(responseStr, serializerSettings);
                    // First throws on an empty result, and the catch then returns the cached task.
                    // If there is no cache, a blank SYTATIATask is returned.
                    task = jsonOut?.Value?.ToList().First();

                    task.setLabels();

                    if (!App.Database.TableExists<SYTATIATask>())
                    {
                        App.Database.CreateTable<SYTATIATask>();
                    }

                    // An upsert rather than a reset, so refreshing one task leaves the other
                    // cached tasks of the activity in place.
                    App.Database.InsertOrReplace(task);
                    #endregion
                }
                else
                {
                    if (App.Database.TableExists<SYTATIATask>())
                    {
                        task = SYTATIATask.GetActivityTask(activityId, logisticsId, taskId);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                if (App.Database.TableExists<SYTATIATask>())
                {
                    task = SYTATIATask.GetActivityTask(activityId, logisticsId, taskId);
                }
            }

            return task;
        }
        #endregion
    }

}
