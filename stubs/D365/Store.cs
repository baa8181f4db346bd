// Stand-in for the Dynamics 365 server (see Server.cs): the data of data.json in memory, and the entity sets the
// OData routes read from it. Lock the store while reading or changing it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace D365
{
    /// <summary>
    /// The server's rows. Tables named as entity sets are served as they are, after the fields worked out from other
    /// rows are filled in; "Stops" gives the activity lines, one row per logistics line of a stop.
    /// </summary>
    public class Store
    {
        /// <summary>
        /// The server's empty date.
        /// </summary>
        public const string MinDate = "1900-01-01T00:00:00Z";

        static readonly JsonNodeOptions Options = new() { PropertyNameCaseInsensitive = true };

        /// <summary>
        /// The whole data file, changed in place by the SOAP operations.
        /// </summary>
        public JsonObject Data { get; }

        public Store(string path)
        {
            Data = JsonNode.Parse(File.ReadAllText(path), Options).AsObject();
            ResolveDates(Data);
            // Collection data is written as a list in the file and sent as JSON text.
            foreach (var row in Rows("SYTATIAActivityTableMobiles").Concat(Rows("Stops")))
            {
                if (row["CollectionData"] is JsonArray items)
                {
                    row["CollectionData"] = new JsonObject { ["CollectionData"] = items.DeepClone() }.ToJsonString();
                }
            }
        }

        /// <summary>
        /// The rows of a table, created empty when missing.
        /// </summary>
        public JsonArray Table(string name)
        {
            if (Data[name] is not JsonArray table)
            {
                Data[name] = table = new JsonArray(Options);
            }
            return table;
        }

        public IEnumerable<JsonObject> Rows(string table)
        {
            return Table(table).OfType<JsonObject>();
        }

        public IEnumerable<JsonObject> Users()
        {
            return Rows("Users");
        }

        public JsonObject Activity(long recId)
        {
            return Rows("SYTATIAActivityTableMobiles").FirstOrDefault(a => Long(a, "ActivityRecId") == recId);
        }

        public JsonObject HandlingUnit(long recId)
        {
            return Rows("SYTATIAHandlingUnits").FirstOrDefault(h => Long(h, "HandlingUnit") == recId);
        }

        public JsonObject Order(string orderId)
        {
            return Rows("SYTATIALogisticsTables").FirstOrDefault(o => Str(o, "LogisticsOrderID") == orderId);
        }

        public JsonObject Order(long recId)
        {
            return Rows("SYTATIALogisticsTables").FirstOrDefault(o => Long(o, "LogisticsOrderRecId") == recId);
        }

        /// <summary>
        /// The labels of a language keyed as the server sends them ("SYTATIA_Mobile_&lt;key&gt;"), or null.
        /// </summary>
        public JsonObject Labels(string language)
        {
            return Data["Labels"]?[language] is JsonObject labels
                ? new JsonObject(labels.Select(l => new KeyValuePair<string, JsonNode>("SYTATIA_Mobile_" + l.Key, l.Value?.DeepClone())))
                : null;
        }

        /// <summary>
        /// The stops of an activity by sequence.
        /// </summary>
        public List<JsonObject> Stops(long activityRecId)
        {
            return Rows("Stops").Where(s => Long(s, "Activity") == activityRecId).OrderBy(s => Long(s, "Sequence")).ToList();
        }

        /// <summary>
        /// The stop holding the activity line row recId.
        /// </summary>
        public JsonObject StopOfLine(long recId)
        {
            return Rows("Stops").FirstOrDefault(s => s["Lines"]?.AsArray().Any(l => Long(l, "ActivityLineRecId") == recId) == true);
        }

        /// <summary>
        /// A new RecId, above every number in the data.
        /// </summary>
        public long NewRecId()
        {
            var next = Long(Data, "NextRecId");
            if (next == 0)
            {
                next = 5637300000;
            }
            Data["NextRecId"] = next + 1;
            return next;
        }

        /// <summary>
        /// The rows of an entity set as sent (copies), or null for an unknown set.
        /// </summary>
        public IEnumerable<JsonObject> EntitySet(string name)
        {
            switch (name)
            {
                case "SYTATIAActivityTableMobiles":
                    return Rows(name).Select(ActivityRow);
                case "SYTATIAMobileActivityDockModes":
                    return Rows("SYTATIAActivityTableMobiles").Where(a => Long(a, "Facility") != 0).Select(ActivityRow);
                case "SYTATIAActivityLineLogisticsLines":
                    return LineRows();
                case "SYTATIALogisticsLines":
                    return LineRows().Select(l => new JsonObject(Options)
                    {
                        ["SYTATIALogisticsTable_SYTATIALogisticsId"] = Str(l, "LogisticsOrderID"),
                        ["LogisticsOrder"] = Long(Order(Str(l, "LogisticsOrderID")), "LogisticsOrderRecId"),
                        ["LogisticsLineRecId"] = Long(l, "LogisticsLineRecId"),
                    });
                case "SYTATIALogisticsTables":
                    return Rows(name).Select(OrderRow);
                case "SYTATIAHandlingUnits":
                    return Rows(name).Select(HandlingUnitRow);
                case "ActivityLogisticsHandlingUnits":
                    return Rows(name).Select(ActivityHandlingUnitRow);
                case "ActivityTasks":
                    return Rows(name).Select(t => WithDefaults(t, "SYTATIACompletedDateTime"));
                default:
                    return Data[name] is JsonArray table ? table.OfType<JsonObject>().Select(r => r.DeepClone().AsObject()) : null;
            }
        }

        /// <summary>
        /// An activity with its stop counts and unset dates filled in.
        /// </summary>
        JsonObject ActivityRow(JsonObject activity)
        {
            var row = WithDefaults(activity, "StartDateTime", "EndDateTime", "RequestedStartDateTime", "RequestedEndDateTime");
            var stops = Stops(Long(activity, "ActivityRecId"));
            var units = Rows("ActivityLogisticsHandlingUnits").Where(u => Long(u, "ActivityTableRecId") == Long(activity, "ActivityRecId")).ToList();
            row["NumOfStops"] = stops.Count;
            row["NumOfCompletedStops"] = stops.Count(s => Str(s, "Complete") == "Yes");
            row["NumOfHandlingUnits"] = units.Select(u => Long(u, "HandlingUnitRecId")).Distinct().Count();
            row["NumOfLogisticsOrders"] = units.Select(u => Str(HandlingUnit(Long(u, "HandlingUnitRecId")), "SYTATIALogisticsTable_SYTATIALogisticsId")).Distinct().Count();
            row["CollectionData"] ??= "{\"CollectionData\":[]}";
            return row;
        }

        /// <summary>
        /// One row per logistics line of each stop, repeating the stop's address, dates and collection data.
        /// </summary>
        IEnumerable<JsonObject> LineRows()
        {
            foreach (var stop in Rows("Stops"))
            {
                foreach (var line in stop["Lines"]?.AsArray().OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                {
                    var row = WithDefaults(stop, "ArrivalDateTime", "DepartDateTime");
                    row.Remove("Lines");
                    foreach (var field in line)
                    {
                        row[field.Key] = field.Value?.DeepClone();
                    }
                    row["ActivityLineSequence"] = Long(stop, "Sequence");
                    row["Complete"] ??= "No";
                    row["CollectionData"] ??= "{\"CollectionData\":[]}";
                    yield return row;
                }
            }
        }

        /// <summary>
        /// An order with its start and end addresses written out.
        /// </summary>
        JsonObject OrderRow(JsonObject order)
        {
            var row = order.DeepClone().AsObject();
            row["StartLogisticsAddress"] = Address(order, "Origin");
            row["EndLogisticsAddress"] = Address(order, "Destination");
            return row;
        }

        /// <summary>
        /// A handling unit with its parent, children, siblings and paired activities worked out from the other rows.
        /// </summary>
        JsonObject HandlingUnitRow(JsonObject unit)
        {
            var row = WithDefaults(unit, "SYTATIAStatusAgingDateTime", "HandlingUnitCreatedDateTime");
            var recId = Long(unit, "HandlingUnit");
            var parentId = Long(unit, "ParentHandlingUnit");
            var parent = HandlingUnit(parentId);
            row["SYTATIAParentHandlingUnit_Name"] = Str(parent, "Name") ?? "";
            row["SYTATIAParentHandlingUnit_WHSLicensePlateId"] = Str(parent, "WHSLicensePlateId") ?? "";
            row["Previous Position"] ??= "";
            var children = Rows("SYTATIAHandlingUnits").Where(h => Long(h, "ParentHandlingUnit") == recId);
            var siblings = Rows("SYTATIAHandlingUnits").Where(h => parentId != 0 && Long(h, "ParentHandlingUnit") == parentId && Long(h, "HandlingUnit") != recId);
            row["ChildHandlingUnits"] = new JsonObject { ["ChildHandlingUnits"] = new JsonArray(children.Select(UnitItem).ToArray()) }.ToJsonString();
            row["SiblingHandlingUnits"] = new JsonObject { ["SiblingHandlingUnits"] = new JsonArray(siblings.Select(UnitItem).ToArray()) }.ToJsonString();
            var paired = Rows("ActivityLogisticsHandlingUnits").Where(u => Long(u, "HandlingUnitRecId") == recId)
                .Select(u => Activity(Long(u, "ActivityTableRecId"))).Where(a => a != null).Distinct()
                .Select(a => (JsonNode)new JsonObject { ["ActivityId"] = Str(a, "ActivityID"), ["StatusId"] = Str(a, "StatusId"), ["StatusColor"] = Str(a, "HexColor") });
            row["PairedActivities"] = new JsonObject { ["PairedActivities"] = new JsonArray(paired.ToArray()) }.ToJsonString();
            return row;
        }

        /// <summary>
        /// A handling unit as an item of a child or sibling list.
        /// </summary>
        JsonNode UnitItem(JsonObject unit)
        {
            var parent = HandlingUnit(Long(unit, "ParentHandlingUnit"));
            return new JsonObject
            {
                ["HandlingUnitRecId"] = Long(unit, "HandlingUnit"),
                ["Name"] = Str(unit, "Name"),
                ["LicensePlateId"] = Str(unit, "WHSLicensePlateId"),
                ["ItemId"] = Str(unit, "ItemId"),
                ["Qty"] = Dec(unit, "Qty"),
                ["UnitOfMeasure"] = Str(unit, "UnitOfMeasure"),
                ["Weight"] = Dec(unit, "Weight"),
                ["LogisticsOrderId"] = Str(unit, "SYTATIALogisticsTable_SYTATIALogisticsId"),
                ["LogisticsTableRecId"] = Long(unit, "LogisticsTable"),
                ["PositionId"] = Str(unit, "Position"),
                ["PreviousPositionId"] = Str(unit, "Previous Position"),
                ["HandlingUnitTableId"] = Long(unit, "HandlingUnitTableId"),
                ["ParentHandlingUnitName"] = Str(parent, "Name"),
                ["ParentHandlingUnitLicensePlateId"] = Str(parent, "WHSLicensePlateId"),
            };
        }

        /// <summary>
        /// A handling unit of an activity line, with the unit's and its order's fields.
        /// </summary>
        JsonObject ActivityHandlingUnitRow(JsonObject link)
        {
            var row = link.DeepClone().AsObject();
            var unit = HandlingUnit(Long(link, "HandlingUnitRecId"));
            var order = Order(Str(unit, "SYTATIALogisticsTable_SYTATIALogisticsId"));
            var stop = Stops(Long(link, "ActivityTableRecId")).FirstOrDefault(s => Long(s, "Sequence") == Long(link, "ActivityLineSequence"));
            row["ActivityId"] = Str(Activity(Long(link, "ActivityTableRecId")), "ActivityID");
            row["LicensePlateId"] = Str(unit, "WHSLicensePlateId");
            row["HandlingUnitName"] = Str(unit, "Name");
            row["ItemId"] = Str(unit, "ItemId");
            row["Qty"] = (long)Math.Round(Dec(unit, "Qty"));
            row["Weight"] = Dec(unit, "Weight");
            row["SYTATIAParentHandlingUnit"] = Long(unit, "ParentHandlingUnit");
            row["LogisticsOrderId"] = Str(order, "LogisticsOrderID");
            row["LogisticsTableRecId"] = Long(order, "LogisticsOrderRecId");
            row["CustName"] = Str(order, "CustName");
            row["CustAccount"] = Str(order, "CustAccount");
            row["ReferenceId1"] = Str(order, "ReferenceID1");
            row["ReferenceId2"] = Str(order, "ReferenceID2");
            row["LocationName"] = Str(stop, "LocationName");
            foreach (var part in new[] { "Name", "Street", "City", "State", "ZipCode" })
            {
                row["Destination" + part] = Str(order, "Destination" + part);
            }
            row["Complete"] ??= "No";
            return row;
        }

        /// <summary>
        /// "Name, Street, City, State ZipCode" of an order's origin or destination.
        /// </summary>
        static string Address(JsonObject order, string which)
        {
            return $"{Str(order, which + "Name")}, {Str(order, which + "Street")}, {Str(order, which + "City")}, {Str(order, which + "State")} {Str(order, which + "ZipCode")}";
        }

        /// <summary>
        /// A copy of row with the named dates set to the empty date where missing.
        /// </summary>
        static JsonObject WithDefaults(JsonObject row, params string[] dates)
        {
            var copy = row.DeepClone().AsObject();
            foreach (var date in dates)
            {
                copy[date] ??= MinDate;
            }
            return copy;
        }

        /// <summary>
        /// Replaces date values written relative to the day the server starts, "todayT08:00" or "today+1T09:30" (local
        /// time), with UTC dates.
        /// </summary>
        static void ResolveDates(JsonNode node)
        {
            if (node is JsonObject obj)
            {
                foreach (var key in obj.Select(p => p.Key).ToList())
                {
                    if (obj[key] is JsonValue value && value.TryGetValue(out string text) && Regex.Match(text, @"^today([+-]\d+)?T(\d\d):(\d\d)$") is { Success: true } m)
                    {
                        var local = DateTime.Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0)
                            .AddHours(int.Parse(m.Groups[2].Value)).AddMinutes(int.Parse(m.Groups[3].Value));
                        obj[key] = Date(new DateTimeOffset(local));
                    }
                    else
                    {
                        ResolveDates(obj[key]);
                    }
                }
            }
            else if (node is JsonArray array)
            {
                foreach (var item in array)
                {
                    ResolveDates(item);
                }
            }
        }

        /// <summary>
        /// A date as the server writes it, in UTC.
        /// </summary>
        public static string Date(DateTimeOffset date)
        {
            return date.UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A field as text (numbers too), or null.
        /// </summary>
        public static string Str(JsonNode node, string field)
        {
            var value = node is JsonObject obj ? obj[field] : null;
            return value is JsonValue v && v.TryGetValue(out string s) ? s : value?.ToJsonString();
        }

        /// <summary>
        /// A field as a whole number (numbers or numeric text), else 0.
        /// </summary>
        public static long Long(JsonNode node, string field)
        {
            return (long)Dec(node, field);
        }

        /// <summary>
        /// A field as a decimal (numbers or numeric text), else 0.
        /// </summary>
        public static decimal Dec(JsonNode node, string field)
        {
            var value = node is JsonObject obj ? obj[field] as JsonValue : null;
            if (value == null)
            {
                return 0;
            }
            var text = value.TryGetValue(out string s) ? s : value.ToJsonString();
            return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed) ? parsed : 0;
        }
    }
}
