// Stand-in for the Dynamics 365 server (see Server.cs): the SOAP 1.1 service SYTATIAServices of the generated client
// (SYTATIAExternalDeviceDataService, namespace http://tempuri.org). Each operation takes one JSON string and answers
// one, and does its work on the store; errors come back as SYTATIAHasError "Yes" with SYTATIAMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;
using static D365.Store;

namespace D365
{
    /// <summary>
    /// The SOAP operations the app calls.
    /// </summary>
    public static class Soap
    {
        static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Service = "http://tempuri.org";
        static readonly JsonNodeOptions Options = new() { PropertyNameCaseInsensitive = true };

        /// <summary>
        /// A refusal of an operation, answered as SYTATIAHasError "Yes".
        /// </summary>
        sealed class Refusal : Exception
        {
            public Refusal(string message) : base(message)
            {
            }
        }

        static readonly Dictionary<string, Action<Store, JsonObject, JsonObject>> Operations = new()
        {
            ["getWorkerByUser"] = GetWorkerByUser,
            ["loadMobileLabels"] = LoadMobileLabels,
            ["getMobilePermissions"] = GetMobilePermissions,
            ["getValidActionsForActivity"] = GetValidActionsForActivity,
            ["executeStartAction"] = (s, q, a) => ExecuteAction(s, q, a, "Start"),
            ["executeArriveAction"] = (s, q, a) => ExecuteAction(s, q, a, "Arrive"),
            ["executeDepartAction"] = (s, q, a) => ExecuteAction(s, q, a, "Depart"),
            ["executeEndAction"] = (s, q, a) => ExecuteAction(s, q, a, "End"),
            ["executeGenericAction"] = (s, q, a) => ExecuteAction(s, q, a, "Generic"),
            ["executeInboundGPSTransaction"] = ExecuteInboundGPSTransaction,
            ["executeDocuRefAction"] = ExecuteDocuRefAction,
            ["updateActivityHeaderCollectionData"] = UpdateActivityHeaderCollectionData,
            ["updateActivityStopCollectionData"] = UpdateActivityStopCollectionData,
            ["createInspectionLog"] = CreateInspectionLog,
            ["completeTask"] = CompleteTask,
            ["retrieveSuggestedPosition"] = RetrieveSuggestedPosition,
            ["retrieveActiveAsset"] = RetrieveActiveAsset,
            ["transferHandlingUnitToPosition"] = TransferHandlingUnitToPosition,
            ["retrieveDemandNextActivity"] = RetrieveDemandNextActivity,
            ["executeBlindUnload"] = ExecuteBlindUnload,
            ["addHandlingUnit"] = AddHandlingUnit,
            ["printHandlingUnitLabel"] = PrintHandlingUnitLabel,
            ["printLogisticsOrderHandlingUnitLabels"] = PrintLogisticsOrderHandlingUnitLabels,
            ["executeAddTagAction"] = ExecuteAddTagAction,
            ["handlingUnitChangeParent"] = HandlingUnitChangeParent,
        };

        /// <summary>
        /// Reads the envelope, runs the operation named by the body element (or the SOAPAction) and answers
        /// &lt;op&gt;Response/result, or a SOAP fault for an unknown operation or a malformed request.
        /// </summary>
        public static async Task<IResult> Post(Store store, HttpRequest request)
        {
            // Post checks no credentials and runs the request without reading any Authorization
            // header, unlike the real service's SOAP endpoint, which refuses calls that carry no
            // valid bearer token.
            string operation = null;
            try
            {
                var envelope = XDocument.Parse(await new StreamReader(request.Body).ReadToEndAsync());
                var call = envelope.Root?.Element(Envelope + "Body")?.Elements().FirstOrDefault();
                operation = call?.Name.LocalName ?? request.Headers["SOAPAction"].ToString().Trim('"').Split('/').Last();
                if (!Operations.TryGetValue(operation, out var run))
                {
                    return Fault($"Unknown operation '{operation}'.");
                }
                var json = call?.Elements().FirstOrDefault()?.Value;
                var input = string.IsNullOrWhiteSpace(json) ? new JsonObject(Options) : JsonNode.Parse(json, Options).AsObject();
                var answer = input.DeepClone().AsObject();
                answer["SYTATIAHasError"] = "No";
                answer["SYTATIAMessage"] = "";
                try
                {
                    lock (store)
                    {
                        run(store, input, answer);
                    }
                }
                catch (Refusal refusal)
                {
                    answer["SYTATIAHasError"] = "Yes";
                    answer["SYTATIAMessage"] = refusal.Message;
                }
                answer.Remove("HasError");
                var reply = new XDocument(new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Envelope),
                    new XElement(Envelope + "Body", new XElement(Service + (operation + "Response"), new XElement(Service + "result", answer.ToJsonString())))));
                return Results.Text(reply.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
            }
            catch (Exception e) when (e is System.Xml.XmlException || e is System.Text.Json.JsonException || e is InvalidOperationException)
            {
                return Fault($"{operation}: {e.Message}");
            }
        }

        static IResult Fault(string message)
        {
            var fault = new XDocument(new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Envelope),
                new XElement(Envelope + "Body", new XElement(Envelope + "Fault",
                    new XElement("faultcode", "s:Client"), new XElement("faultstring", message)))));
            return Results.Text(fault.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8", statusCode: 500);
        }

        static void GetWorkerByUser(Store store, JsonObject input, JsonObject answer)
        {
            var user = store.Users().FirstOrDefault(u => string.Equals(Str(u, "Upn"), Str(input, "Email"), StringComparison.OrdinalIgnoreCase));
            answer["User"] = Long(user, "Worker");
            answer["UserFacility"] = Long(user, "Facility");
            answer["UserLanguage"] = Str(user, "Language") ?? "en-US";
        }

        /// <summary>
        /// The labels of LanguageId (quoted or not) as the JSON text MobileLabels, keyed as in the label script.
        /// </summary>
        static void LoadMobileLabels(Store store, JsonObject input, JsonObject answer)
        {
            var language = Str(input, "LanguageId")?.Trim('"') ?? "en-US";
            answer["MobileLabels"] = (store.Labels(language) ?? throw new Refusal($"No labels for language '{language}'.")).ToJsonString();
        }

        static void GetMobilePermissions(Store store, JsonObject input, JsonObject answer)
        {
            var user = store.Users().FirstOrDefault(u => Long(u, "Worker") == Long(input, "HcmWorkerRecId") && Long(u, "Worker") != 0)
                ?? throw new Refusal($"Worker {Long(input, "HcmWorkerRecId")} not found.");
            foreach (var area in new[] { "NavigationPermissions", "ActivityPermissions", "OrderPermissions", "ActivityHUPermissions" })
            {
                answer[area] = user["Permissions"]?[area]?.DeepClone() ?? new JsonArray();
            }
        }

        /// <summary>
        /// The actions valid in the activity's state: Start until it started; then Arrive while a stop is not arrived,
        /// Depart while one is arrived and not departed, End and the generic ones; after the end, the generic ones.
        /// </summary>
        static void GetValidActionsForActivity(Store store, JsonObject input, JsonObject answer)
        {
            var activity = FindActivity(store, input);
            var stops = store.Stops(Long(activity, "ActivityRecId"));
            var types = new List<string> { "Generic" };
            if (!IsSet(activity, "StartDateTime"))
            {
                types = new List<string> { "Start" };
            }
            else if (!IsSet(activity, "EndDateTime"))
            {
                if (stops.Any(s => !IsSet(s, "ArrivalDateTime")))
                {
                    types.Add("Arrive");
                }
                if (stops.Any(s => IsSet(s, "ArrivalDateTime") && !IsSet(s, "DepartDateTime")))
                {
                    types.Add("Depart");
                }
                types.Add("End");
            }
            var ids = store.Rows("SYTATIAActions").Where(a => types.Contains(Str(a, "SYTATIAActionType"))).Select(a => Long(a, "SYTATIAActionRecId")).ToList();
            if (ids.Count == 0)
            {
                throw new Refusal($"No valid actions for activity {Str(activity, "ActivityID")}.");
            }
            answer["AvailableActions"] = string.Join(",", ids);
        }

        /// <summary>
        /// Records an action on an activity and changes its state: Start puts it in use, Arrive and Depart date the stop,
        /// End departs the open stop and completes the activity. The action's target status becomes the activity's.
        /// </summary>
        static void ExecuteAction(Store store, JsonObject input, JsonObject answer, string type)
        {
            var activity = FindActivity(store, input);
            var action = store.Rows("SYTATIAActions").FirstOrDefault(a => Long(a, "SYTATIAActionRecId") == Long(input, "SYTATIAActionRefRecId"));
            if (action != null && Str(action, "SYTATIAActionType") != type && type != "Generic")
            {
                throw new Refusal($"Action {Str(action, "SYTATIAActionId")} is not a {type} action.");
            }
            var when = Date(Submitted(input, "SYTATIAActionSubmittedDateTime"));
            var stops = store.Stops(Long(activity, "ActivityRecId"));
            var open = stops.FirstOrDefault(s => IsSet(s, "ArrivalDateTime") && !IsSet(s, "DepartDateTime"));
            if (type != "Start" && !IsSet(activity, "StartDateTime"))
            {
                throw new Refusal($"Activity {Str(activity, "ActivityID")} is not started.");
            }
            if (type != "Generic" && IsSet(activity, "EndDateTime"))
            {
                throw new Refusal($"Activity {Str(activity, "ActivityID")} is already complete.");
            }
            switch (type)
            {
                case "Start":
                    if (IsSet(activity, "StartDateTime"))
                    {
                        throw new Refusal($"Activity {Str(activity, "ActivityID")} is already started.");
                    }
                    activity["StartDateTime"] = when;
                    activity["State"] = "InUse";
                    break;
                case "Arrive":
                    var stop = store.StopOfLine(Long(input, "SYTATIAActivityLineLogisticsLineRefRecId"));
                    stop = stop != null && Long(stop, "Activity") == Long(activity, "ActivityRecId") ? stop : stops.FirstOrDefault(s => !IsSet(s, "ArrivalDateTime"));
                    if (stop == null || IsSet(stop, "ArrivalDateTime"))
                    {
                        throw new Refusal("The stop has already arrived.");
                    }
                    stop["ArrivalDateTime"] = when;
                    break;
                case "Depart":
                    open ??= stops.FirstOrDefault(s => !IsSet(s, "DepartDateTime")) ?? throw new Refusal("Every stop has departed.");
                    Depart(open, when);
                    break;
                case "End":
                    if (open != null)
                    {
                        Depart(open, when);
                    }
                    activity["EndDateTime"] = when;
                    activity["State"] = "Complete";
                    break;
            }
            if (!string.IsNullOrEmpty(Str(action, "SYTATIAActivityToStatus_SYTATIAStatusId")))
            {
                activity["StatusId"] = Str(action, "SYTATIAActivityToStatus_SYTATIAStatusId");
                activity["HexColor"] = Str(action, "Color") ?? Str(activity, "HexColor");
            }
            store.Table("ActionLog").Add(new JsonObject
            {
                ["Type"] = type,
                ["Action"] = Long(input, "SYTATIAActionRefRecId"),
                ["Activity"] = Long(activity, "ActivityRecId"),
                ["Worker"] = Long(input, "HcmWorkerRecId"),
                ["DateTime"] = when,
            });
            answer["ProcessIPQSuccessful"] = true;
        }

        static void Depart(JsonObject stop, string when)
        {
            if (!IsSet(stop, "ArrivalDateTime"))
            {
                stop["ArrivalDateTime"] = when;
            }
            stop["DepartDateTime"] = when;
            stop["Complete"] = "Yes";
        }

        static void ExecuteInboundGPSTransaction(Store store, JsonObject input, JsonObject answer)
        {
            if (Long(input, "SYTATIAActivityTableRefRecId") != 0)
            {
                FindActivity(store, input);
            }
            store.Table("GpsFixes").Add(new JsonObject
            {
                ["Activity"] = Long(input, "SYTATIAActivityTableRefRecId"),
                ["Worker"] = Str(input, "SYTATIAExternalWorkerId"),
                ["Latitude"] = Dec(input, "SYTATIALatitude"),
                ["Longitude"] = Dec(input, "SYTATIALongitude"),
                ["Speed"] = Dec(input, "SYTATIASpeed"),
                ["DateTime"] = Date(Submitted(input, "SYTATIAActionSubmittedDateTime")),
            });
        }

        /// <summary>
        /// Stores an attachment record (document type, note, file name, size of the image) on the referenced row.
        /// </summary>
        static void ExecuteDocuRefAction(Store store, JsonObject input, JsonObject answer)
        {
            var type = Str(input, "DocuTypeId");
            var parameters = store.Rows("SYTATIAParameters").FirstOrDefault();
            if (string.IsNullOrEmpty(type) || !new[] { "SYTATIADocuTypeImage", "SYTATIADocuTypeSignature", "SYTATIADocuTypeNote" }.Any(p => Str(parameters, p) == type))
            {
                throw new Refusal($"Unknown document type '{type}'.");
            }
            if (Long(input, "RefRecId") == 0)
            {
                throw new Refusal("The attachment has no record to go on.");
            }
            var image = Str(input, "SYTATIAImageBase64");
            store.Table("Documents").Add(new JsonObject
            {
                ["RefTableId"] = Long(input, "RefTableId"),
                ["RefRecId"] = Long(input, "RefRecId"),
                ["Activity"] = Long(input, "SYTATIAActivityTableRefRecId"),
                ["DocuTypeId"] = type,
                ["Notes"] = Str(input, "Notes"),
                ["FileName"] = Str(input, "FileName"),
                ["Size"] = string.IsNullOrEmpty(image) ? 0 : Convert.FromBase64String(image).Length,
                ["Worker"] = Long(input, "HcmWorkerRecId"),
                ["DateTime"] = Date(Submitted(input, "SYTATIAActionSubmittedDateTime")),
            });
            answer.Remove("SYTATIAImageBase64");
        }

        static void UpdateActivityHeaderCollectionData(Store store, JsonObject input, JsonObject answer)
        {
            var activity = store.Activity(Long(input, "SYTATIAActivityTableRefRecId")) ?? throw new Refusal($"Activity {Long(input, "SYTATIAActivityTableRefRecId")} not found.");
            WriteCollectionData(activity, input);
        }

        static void UpdateActivityStopCollectionData(Store store, JsonObject input, JsonObject answer)
        {
            var stop = store.StopOfLine(Long(input, "SYTATIAActivityLineLogisticsLineRefRecId")) ?? throw new Refusal($"Activity line {Long(input, "SYTATIAActivityLineLogisticsLineRefRecId")} not found.");
            WriteCollectionData(stop, input);
        }

        /// <summary>
        /// Writes the sent values into the row's CollectionData, matched by SYTATIAActivityCollectionDataTypeId.
        /// </summary>
        static void WriteCollectionData(JsonObject row, JsonObject input)
        {
            var data = JsonNode.Parse(Str(row, "CollectionData") ?? "{\"CollectionData\":[]}", Options).AsObject();
            var items = data["CollectionData"]?.AsArray() ?? new JsonArray();
            foreach (var sent in input["CollectionData"]?.AsArray().OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                var typeId = Str(sent, "SYTATIAActivityCollectionDataTypeId");
                var item = items.OfType<JsonObject>().FirstOrDefault(i => Str(i, "SYTATIAActivityCollectionDataTypeId") == typeId)
                    ?? throw new Refusal($"Unknown collection data '{typeId}'.");
                item["SYTATIAActivityCollectionDataValueBoolean"] = Str(sent, "SYTATIAActivityCollectionDataValueBoolean") ?? "No";
                item["SYTATIAActivityCollectionDataValueInt"] = Long(sent, "SYTATIAActivityCollectionDataValueInt");
                item["SYTATIAActivityCollectionDataValueReal"] = Dec(sent, "SYTATIAActivityCollectionDataValueReal");
                item["SYTATIAActivityCollectionDataValueString"] = Str(sent, "SYTATIAActivityCollectionDataValueString") ?? "";
            }
            row["CollectionData"] = data.ToJsonString();
        }

        /// <summary>
        /// Stores an inspection log with its details, each code checked against the inspection type.
        /// </summary>
        static void CreateInspectionLog(Store store, JsonObject input, JsonObject answer)
        {
            var type = Str(input, "InspectionTypeId");
            if (!store.Rows("InspectionTypes").Any(t => Str(t, "SYTATIAInspectionTypeId") == type))
            {
                throw new Refusal($"Unknown inspection type '{type}'.");
            }
            var details = input["InspectionDetails"]?.AsArray().OfType<JsonObject>().ToList() ?? new List<JsonObject>();
            foreach (var detail in details)
            {
                var code = store.Rows("InspectionTypeCodes").FirstOrDefault(c => Str(c, "SYTATIAInspectionTypeId") == type && Str(c, "SYTATIAInspectionCode") == Str(detail, "SYTATIAInspectionCode"))
                    ?? throw new Refusal($"Code '{Str(detail, "SYTATIAInspectionCode")}' is not part of inspection '{type}'.");
                if (Str(code, "SYTATIACommentRequired") == "Yes" && string.IsNullOrWhiteSpace(Str(detail, "SYTATIAComment")))
                {
                    throw new Refusal($"Code '{Str(detail, "SYTATIAInspectionCode")}' needs a comment.");
                }
            }
            store.Table("InspectionLogs").Add(new JsonObject
            {
                ["InspectionTypeId"] = type,
                ["Activity"] = Long(input, "ActivityTableRefRecId"),
                ["HandlingUnit"] = Long(input, "HandlingUnitRefRecId"),
                ["Worker"] = Long(input, "WorkerRefRecId"),
                ["DateTime"] = Date(Submitted(input, "SubmittedDateTime")),
                ["InspectionDetails"] = new JsonArray(details.Select(d => d.DeepClone()).ToArray()),
            });
        }

        /// <summary>
        /// Completes a task of an activity: the activity, worker and time it was completed with.
        /// </summary>
        static void CompleteTask(Store store, JsonObject input, JsonObject answer)
        {
            var task = store.Rows("ActivityTasks").FirstOrDefault(t => Str(t, "SYTATIAActivityID") == Str(input, "SYTATIAActivityID")
                && Str(t, "SYTATIALogisticsId") == Str(input, "SYTATIALogisticsId") && Str(t, "SYTATIATaskId") == Str(input, "SYTATIATaskId"))
                ?? throw new Refusal($"Task {Str(input, "SYTATIATaskId")} not found.");
            if (!string.IsNullOrWhiteSpace(Str(task, "SYTATIACompletedActivityId")))
            {
                throw new Refusal($"Task {Str(task, "SYTATIATaskId")} is already complete.");
            }
            var worker = Long(input, "HcmWorkerRecId") != 0 ? Long(input, "HcmWorkerRecId") : Long(input, "SYTATIACompletedWorker");
            var user = store.Users().FirstOrDefault(u => Long(u, "Worker") == worker && worker != 0) ?? throw new Refusal($"Worker {worker} not found.");
            task["SYTATIACompletedActivityId"] = string.IsNullOrWhiteSpace(Str(input, "SYTATIACompletedActivityId")) ? Str(task, "SYTATIAActivityID") : Str(input, "SYTATIACompletedActivityId");
            task["SYTATIACompletedWorker"] = worker;
            task["CompletedWorkerName"] = $"{Str(user, "GivenName")} {Str(user, "FamilyName")}";
            task["SYTATIACompletedDateTime"] = Date(Submitted(input, "SubmittedDateTime"));
        }

        /// <summary>
        /// Looks up scanned text: an order id gives the order (IsOrder), a licence plate the unit with its order, its
        /// current and next activity and the position to put it.
        /// </summary>
        static void RetrieveSuggestedPosition(Store store, JsonObject input, JsonObject answer)
        {
            var demand = Str(input, "SYTATIAExternalDemandId")?.Trim() ?? "";
            var order = store.Rows("SYTATIALogisticsTables").FirstOrDefault(o => string.Equals(Str(o, "LogisticsOrderID"), demand, StringComparison.OrdinalIgnoreCase));
            answer["IsOrder"] = order != null;
            if (order == null)
            {
                var unit = FindUnitByPlate(store, demand);
                order = store.Order(Str(unit, "SYTATIALogisticsTable_SYTATIALogisticsId"));
                var parent = store.HandlingUnit(Long(unit, "ParentHandlingUnit"));
                answer["HandlingUnitName"] = Str(unit, "Name");
                answer["HandlingUnitItemId"] = Str(unit, "ItemId");
                answer["HandlingUnitQty"] = Dec(unit, "Qty");
                answer["HandlingUnitUOM"] = Str(unit, "UnitOfMeasure");
                answer["HandlingUnitWeight"] = Dec(unit, "Weight");
                answer["HandlingUnitTableId"] = Long(unit, "HandlingUnitTableId");
                answer["HandlingUnitRecId"] = Long(unit, "HandlingUnit");
                answer["HandlingUnitLicensePlateId"] = Str(unit, "WHSLicensePlateId");
                answer["HandlingUnitParentName"] = Str(parent, "Name") ?? "";
                answer["HandlingUnitParentLicensePlateId"] = Str(parent, "WHSLicensePlateId") ?? "";
                answer["HandlingUnitLocation"] = Str(unit, "Position") ?? "";
                answer["SuggestedPosition"] = Str(unit, "SuggestedPosition") ?? Str(order, "SuggestedPosition") ?? "";
                var current = CurrentLink(store, unit);
                answer["HandlingUnitActivityId"] = Str(store.Activity(Long(current, "ActivityTableRecId")), "ActivityID") ?? "";
                answer["HandlingUnitActivity"] = Long(current, "ActivityTableRecId");
                answer["HandlingUnitActivityLine"] = Long(current, "ActivityLineLogisticsLineRecId");
                answer["HandlingUnitNextActivityId"] = Str(current, "HandlingUnitNextActivity") ?? "";
                answer["HandlingUnitNextSequence"] = Long(current, "HandlingUnitNextSequence");
            }
            FillOrder(answer, order);
        }

        static void RetrieveActiveAsset(Store store, JsonObject input, JsonObject answer)
        {
            var activity = store.Rows("SYTATIAActivityTableMobiles").FirstOrDefault(a => Str(a, "ActivityID") == Str(input, "SYTATIAActivityId"))
                ?? throw new Refusal($"Activity '{Str(input, "SYTATIAActivityId")}' not found.");
            answer["SYTATIAAssetId"] = Str(activity, "AssetId") ?? throw new Refusal($"Activity '{Str(activity, "ActivityID")}' has no asset.");
        }

        /// <summary>
        /// Moves a unit to a position (or onto an asset), keeping the one it leaves; a Load or Unload also completes the
        /// unit on its current activity line.
        /// </summary>
        static void TransferHandlingUnitToPosition(Store store, JsonObject input, JsonObject answer)
        {
            var unit = FindUnitByPlate(store, Str(input, "WHSLicensePlateId"));
            var target = Str(input, "SYTATIAPositionId");
            target = string.IsNullOrWhiteSpace(target) ? Str(input, "SYTATIAAssetId") : target;
            if (string.IsNullOrWhiteSpace(target))
            {
                throw new Refusal("No position given.");
            }
            unit["Previous Position"] = Str(unit, "Position") ?? "";
            unit["Position"] = target;
            unit["SYTATIAStatusAgingDateTime"] = Date(DateTimeOffset.UtcNow);
            var operation = Str(input, "TransferOperation");
            if (operation == "Load" || operation == "Unload")
            {
                var current = CurrentLink(store, unit);
                if (current != null)
                {
                    current["Complete"] = "Yes";
                }
            }
            store.Table("Transfers").Add(new JsonObject
            {
                ["HandlingUnit"] = Long(unit, "HandlingUnit"),
                ["From"] = Str(unit, "Previous Position"),
                ["To"] = target,
                ["Operation"] = operation,
                ["Facility"] = Long(input, "SYTATIAFacilityRefRecId"),
                ["Worker"] = Long(input, "HcmWorkerRecId"),
            });
            answer["WHSLicensePlateId"] = Str(unit, "WHSLicensePlateId");
        }

        static void RetrieveDemandNextActivity(Store store, JsonObject input, JsonObject answer)
        {
            var unit = FindUnitByPlate(store, Str(input, "LicensePlateId"));
            if (Long(input, "SYTATIALogisticsTableRecId") != 0 && Long(input, "SYTATIALogisticsTableRecId") != Long(unit, "LogisticsTable"))
            {
                throw new Refusal($"{Str(unit, "WHSLicensePlateId")} is not on that order.");
            }
            var current = CurrentLink(store, unit);
            answer["HandlingUnitNextActivityId"] = Str(current, "HandlingUnitNextActivity") ?? "";
            answer["HandlingUnitNextSequence"] = Long(current, "HandlingUnitNextSequence");
        }

        /// <summary>
        /// Creates, for a licence plate not known yet, an order of the chosen type with the unit on it, unloaded at
        /// the activity's first stop.
        /// </summary>
        static void ExecuteBlindUnload(Store store, JsonObject input, JsonObject answer)
        {
            var plate = Str(input, "LicensePlateId")?.Trim();
            if (string.IsNullOrEmpty(plate))
            {
                throw new Refusal("No licence plate given.");
            }
            if (store.Rows("SYTATIAHandlingUnits").Any(h => string.Equals(Str(h, "WHSLicensePlateId"), plate, StringComparison.OrdinalIgnoreCase)))
            {
                throw new Refusal($"Licence plate {plate} already exists.");
            }
            var activity = store.Activity(Long(input, "ActivityTableRecId")) ?? throw new Refusal($"Activity {Long(input, "ActivityTableRecId")} not found.");
            var orderType = ObjectType(store, Long(input, "ObjectTypeRecId"), "LogisticsOrder");
            var unitType = ObjectType(store, Long(input, "HandlingUnitObjectTypeRecId"), "HandlingUnit");
            var stop = store.Stops(Long(activity, "ActivityRecId")).FirstOrDefault();
            var orderRecId = store.NewRecId();
            var order = new JsonObject(Options)
            {
                ["LogisticsOrderID"] = $"BU-{orderRecId}",
                ["LogisticsOrderRecId"] = orderRecId,
                ["ObjectType"] = Str(orderType, "LogisticsType"),
                ["CustName"] = "",
                ["ReferenceID1"] = "",
                ["ReferenceID2"] = "",
                ["SuggestedPosition"] = Str(activity, "PositionId") ?? "",
            };
            store.Table("SYTATIALogisticsTables").Add(order);
            var unit = NewUnit(store, order, plate, plate, "", 1, "ea");
            unit["SYTATIAObjectType_SYTATIAObjectTypeId"] = Str(unitType, "LogisticsType");
            unit["Position"] = Str(activity, "PositionId") ?? "";
            store.Table("ActivityLogisticsHandlingUnits").Add(new JsonObject(Options)
            {
                ["ActivityTableRecId"] = Long(activity, "ActivityRecId"),
                ["ActivityLineSequence"] = Long(stop, "Sequence"),
                ["HandlingUnitRecId"] = Long(unit, "HandlingUnit"),
                ["Complete"] = "Yes",
            });
            answer["LogisticsTableRecId"] = orderRecId;
            answer["SYTATIAMessage"] = $"Licence plate {plate} unloaded on order BU-{orderRecId}.";
        }

        /// <summary>
        /// Adds a unit with a new licence plate to an order and answers it with its order's details.
        /// </summary>
        static void AddHandlingUnit(Store store, JsonObject input, JsonObject answer)
        {
            var plate = Str(input, "HandlingUnitLicensePlateId")?.Trim();
            if (string.IsNullOrEmpty(plate))
            {
                throw new Refusal("No licence plate given.");
            }
            if (store.Rows("SYTATIAHandlingUnits").Any(h => string.Equals(Str(h, "WHSLicensePlateId"), plate, StringComparison.OrdinalIgnoreCase)))
            {
                throw new Refusal($"Licence plate {plate} already exists.");
            }
            var order = store.Order(Long(input, "LogisticsTableRefRecId")) ?? throw new Refusal($"Order {Long(input, "LogisticsTableRefRecId")} not found.");
            var unit = NewUnit(store, order, plate, Str(input, "HandlingUnitName") ?? plate, Str(input, "HandlingUnitItemId") ?? "", Dec(input, "HandlingUnitQty"), Str(input, "HandlingUnitUOM") ?? "");
            answer["HandlingUnitRecId"] = Long(unit, "HandlingUnit");
            answer["HandlingUnitTableId"] = Long(unit, "HandlingUnitTableId");
            answer["HandlingUnitLocation"] = "";
            answer["SuggestedPosition"] = Str(order, "SuggestedPosition") ?? "";
            answer["HcmWorker"] = Long(input, "HcmWorkerRecId");
            FillOrder(answer, order);
        }

        static void PrintHandlingUnitLabel(Store store, JsonObject input, JsonObject answer)
        {
            var unit = store.HandlingUnit(Long(input, "HandlingUnitRecId")) ?? throw new Refusal($"Handling unit {Long(input, "HandlingUnitRecId")} not found.");
            store.Table("Prints").Add(new JsonObject { ["Kind"] = "HandlingUnit", ["RecId"] = Long(unit, "HandlingUnit"), ["Labels"] = 1, ["Worker"] = Long(input, "HcmWorkerRecId") });
        }

        static void PrintLogisticsOrderHandlingUnitLabels(Store store, JsonObject input, JsonObject answer)
        {
            var order = store.Order(Long(input, "LogisticsTableRefRecId")) ?? throw new Refusal($"Order {Long(input, "LogisticsTableRefRecId")} not found.");
            var count = store.Rows("SYTATIAHandlingUnits").Count(h => Long(h, "LogisticsTable") == Long(order, "LogisticsOrderRecId"));
            if (count == 0)
            {
                throw new Refusal($"Order {Str(order, "LogisticsOrderID")} has no handling units.");
            }
            store.Table("Prints").Add(new JsonObject { ["Kind"] = "LogisticsOrder", ["RecId"] = Long(order, "LogisticsOrderRecId"), ["Labels"] = count, ["Worker"] = Long(input, "HcmWorkerRecId") });
        }

        /// <summary>
        /// Puts a tag with a note on a handling unit's tag stack.
        /// </summary>
        static void ExecuteAddTagAction(Store store, JsonObject input, JsonObject answer)
        {
            var tag = store.Rows("SYTATIATags").FirstOrDefault(t => Long(t, "TagRecId") == Long(input, "SYTATIATag")) ?? throw new Refusal($"Tag {Long(input, "SYTATIATag")} not found.");
            var unit = store.HandlingUnit(Long(input, "RefRecId")) ?? throw new Refusal($"Handling unit {Long(input, "RefRecId")} not found.");
            store.Table("SYTATIATagStacks").Add(new JsonObject(Options)
            {
                ["RefRecId"] = Long(unit, "HandlingUnit"),
                ["SYTATIATagOrigin"] = Str(input, "SYTATIATagOrigin") ?? "HandlingUnit",
                ["SYTATIATag_SYTATIATagId"] = Str(tag, "SYTATIATagId"),
                ["SYTATIATag_SYTATIATagType"] = Str(tag, "SYTATIATagType"),
                ["Notes"] = Str(input, "Notes") ?? "",
                ["Worker"] = Long(input, "HcmWorkerRecId"),
                ["DateTime"] = Date(Submitted(input, "SYTATIAActionSubmittedDateTime")),
            });
        }

        /// <summary>
        /// Sets a unit's parent to the unit of the same order with the given plate, or clears it for an empty plate.
        /// </summary>
        static void HandlingUnitChangeParent(Store store, JsonObject input, JsonObject answer)
        {
            var unit = store.HandlingUnit(Long(input, "SYTATIAHandlingUnitRefRecId")) ?? throw new Refusal($"Handling unit {Long(input, "SYTATIAHandlingUnitRefRecId")} not found.");
            var plate = Str(input, "WHSLicensePlateId");
            if (string.IsNullOrWhiteSpace(plate))
            {
                unit["ParentHandlingUnit"] = 0;
                return;
            }
            var parent = store.Rows("SYTATIAHandlingUnits").FirstOrDefault(h => Str(h, "WHSLicensePlateId") == plate && Long(h, "LogisticsTable") == Long(unit, "LogisticsTable"))
                ?? throw new Refusal($"{plate} is not on order {Str(unit, "SYTATIALogisticsTable_SYTATIALogisticsId")}.");
            for (var up = parent; up != null; up = store.HandlingUnit(Long(up, "ParentHandlingUnit")))
            {
                if (up == unit)
                {
                    throw new Refusal($"{plate} cannot be the parent of {Str(unit, "WHSLicensePlateId")}.");
                }
            }
            unit["ParentHandlingUnit"] = Long(parent, "HandlingUnit");
        }

        static JsonObject FindActivity(Store store, JsonObject input)
        {
            return store.Activity(Long(input, "SYTATIAActivityTableRefRecId")) ?? throw new Refusal($"Activity {Long(input, "SYTATIAActivityTableRefRecId")} not found.");
        }

        static JsonObject FindUnitByPlate(Store store, string plate)
        {
            return store.Rows("SYTATIAHandlingUnits").FirstOrDefault(h => string.Equals(Str(h, "WHSLicensePlateId"), plate?.Trim(), StringComparison.OrdinalIgnoreCase))
                ?? throw new Refusal($"{plate} is neither an order nor a licence plate.");
        }

        static JsonObject ObjectType(Store store, long recId, string category)
        {
            return store.Rows("SYTATIAObjectTypeDatas").FirstOrDefault(t => Long(t, "LogisticsTypeRecId") == recId && Str(t, "LogisticsTypeCategory") == category)
                ?? throw new Refusal($"No {category} object type {recId}.");
        }

        /// <summary>
        /// The activity line the unit is on now: its first one not complete.
        /// </summary>
        static JsonObject CurrentLink(Store store, JsonObject unit)
        {
            return store.Rows("ActivityLogisticsHandlingUnits").FirstOrDefault(u => Long(u, "HandlingUnitRecId") == Long(unit, "HandlingUnit") && Str(u, "Complete") != "Yes");
        }

        static JsonObject NewUnit(Store store, JsonObject order, string plate, string name, string item, decimal qty, string unitOfMeasure)
        {
            var unit = new JsonObject(Options)
            {
                ["HandlingUnit"] = store.NewRecId(),
                ["Name"] = name,
                ["WHSLicensePlateId"] = plate,
                ["ItemId"] = item,
                ["Qty"] = qty,
                ["UnitOfMeasure"] = unitOfMeasure,
                ["Weight"] = 0,
                ["SYTATIALogisticsTable_SYTATIALogisticsId"] = Str(order, "LogisticsOrderID"),
                ["LogisticsTable"] = Long(order, "LogisticsOrderRecId"),
                ["Position"] = "",
                ["HandlingUnitTableId"] = Long(store.Rows("SYTATIAHandlingUnits").FirstOrDefault(), "HandlingUnitTableId"),
                ["HandlingUnitCreatedDateTime"] = Date(DateTimeOffset.UtcNow),
                ["SYTATIAStatusAgingDateTime"] = Date(DateTimeOffset.UtcNow),
                ["ParentHandlingUnit"] = 0,
            };
            store.Table("SYTATIAHandlingUnits").Add(unit);
            return unit;
        }

        /// <summary>
        /// The order fields of an answer: ids, customer, reference, origin and destination.
        /// </summary>
        static void FillOrder(JsonObject answer, JsonObject order)
        {
            answer["LogisticsId"] = Str(order, "LogisticsOrderID");
            answer["LogisticsTableRefRecId"] = Long(order, "LogisticsOrderRecId");
            answer["OrderReferenceId"] = Str(order, "ReferenceID1") ?? "";
            answer["CustomerName"] = Str(order, "CustName") ?? "";
            foreach (var part in new[] { "Name", "Street", "City", "State", "ZipCode" })
            {
                answer["Origin" + part] = Str(order, "Origin" + part) ?? "";
                answer["Destination" + part] = Str(order, "Destination" + part) ?? "";
            }
        }

        /// <summary>
        /// True when a date field holds a date after the server's empty date.
        /// </summary>
        static bool IsSet(JsonObject row, string field)
        {
            var text = Str(row, field);
            return !string.IsNullOrEmpty(text) && DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date) && date.Year > 1900;
        }

        /// <summary>
        /// A "/Date(ms)/" time sent by the app, else now.
        /// </summary>
        static DateTimeOffset Submitted(JsonObject input, string field)
        {
            var text = Str(input, field) ?? "";
            var digits = text.StartsWith("/Date(") ? text.Substring(6).TrimEnd('/', ')') : null;
            return long.TryParse(digits, out var ms) ? DateTimeOffset.FromUnixTimeMilliseconds(ms) : DateTimeOffset.UtcNow;
        }
    }
}
