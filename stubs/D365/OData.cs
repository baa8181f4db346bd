// Stand-in for the Dynamics 365 server (see Server.cs): the OData reads GET /data/<EntitySet> with $filter, $orderby
// and $select, over the rows of the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace D365
{
    /// <summary>
    /// The OData reads: comparisons eq, ne, gt, ge, lt, le joined by and, or and parentheses, on numbers, 'strings',
    /// dates and enum literals (Namespace.Type'Value'); field names match regardless of case, as the app's binding does.
    /// </summary>
    public static class OData
    {
        public static IResult Get(Store store, string entitySet, HttpRequest request)
        {
            // The raw query is read so that a '+' of a time offset stays a '+'.
            var query = new Dictionary<string, string>();
            foreach (var part in request.QueryString.Value?.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>())
            {
                var at = part.IndexOf('=');
                query[Uri.UnescapeDataString(at < 0 ? part : part.Substring(0, at))] = at < 0 ? "" : Uri.UnescapeDataString(part.Substring(at + 1));
            }

            List<JsonObject> rows;
            try
            {
                lock (store)
                {
                    var set = store.EntitySet(entitySet);
                    if (set == null)
                    {
                        return Results.NotFound(new { error = new { message = $"Entity set '{entitySet}' not found." } });
                    }
                    rows = set.ToList();
                }
                // This stub reads only $filter, $orderby and $select. Other OData query options,
                // such as $top, $skip, $count and $expand, are ignored here, while the OData
                // protocol applies them.
                if (query.TryGetValue("$filter", out var filter))
                {
                    var condition = new Parser(filter).Parse();
                    rows = rows.Where(condition).ToList();
                }
                if (query.TryGetValue("$orderby", out var orderBy))
                {
                    rows = Order(rows, orderBy);
                }
                if (query.TryGetValue("$select", out var select))
                {
                    var fields = select.Split(',').Select(f => f.Trim()).ToList();
                    rows = rows.Select(r => new JsonObject(r.Where(p => fields.Contains(p.Key, StringComparer.OrdinalIgnoreCase))
                        .Select(p => new KeyValuePair<string, JsonNode>(p.Key, p.Value?.DeepClone())))).ToList();
                }
            }
            catch (FormatException e)
            {
                return Results.BadRequest(new { error = new { message = e.Message } });
            }
            // The body holds only the value array. An OData JSON response also carries
            // @odata.context, which this stub leaves out.
            return Results.Json(new JsonObject { ["value"] = new JsonArray(rows.Select(r => (JsonNode)r).ToArray()) });
        }

        static List<JsonObject> Order(List<JsonObject> rows, string orderBy)
        {
            IOrderedEnumerable<JsonObject> ordered = null;
            foreach (var clause in orderBy.Split(','))
            {
                var words = clause.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var field = words[0];
                var descending = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                Comparison<JsonObject> compare = (a, b) => CompareValues(a[field], b[field]);
                var comparer = Comparer<JsonObject>.Create(compare);
                ordered = ordered == null
                    ? (descending ? rows.OrderByDescending(r => r, comparer) : rows.OrderBy(r => r, comparer))
                    : (descending ? ordered.ThenByDescending(r => r, comparer) : ordered.ThenBy(r => r, comparer));
            }
            return ordered?.ToList() ?? rows;
        }

        /// <summary>
        /// Compares two row values: numbers as numbers, dates as dates, else as text without regard to case.
        /// </summary>
        static int CompareValues(JsonNode a, JsonNode b)
        {
            var x = Text(a);
            var y = Text(b);
            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }
            if (decimal.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out var m) && decimal.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out var n))
            {
                return m.CompareTo(n);
            }
            if (IsDate(x) && IsDate(y))
            {
                return DateTimeOffset.Parse(x, CultureInfo.InvariantCulture).CompareTo(DateTimeOffset.Parse(y, CultureInfo.InvariantCulture));
            }
            return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
        }

        static string Text(JsonNode node)
        {
            return node is JsonValue v && v.TryGetValue(out string s) ? s : node?.ToJsonString();
        }

        static bool IsDate(string text)
        {
            return text.Length >= 10 && char.IsDigit(text[0]) && text[4] == '-' && DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out _);
        }

        /// <summary>
        /// A literal of the filter (Quoted for 'strings' and enum values), or a field name when Field is set.
        /// </summary>
        sealed record Operand(string Field, string Value, bool IsNull = false, bool Quoted = false);

        /// <summary>
        /// Reads a $filter into a condition on a row.
        /// </summary>
        sealed class Parser
        {
            readonly List<string> tokens = new();
            readonly List<Operand> literals = new();
            int at;

            public Parser(string filter)
            {
                var i = 0;
                while (i < filter.Length)
                {
                    var c = filter[i];
                    if (char.IsWhiteSpace(c))
                    {
                        i++;
                    }
                    else if (c == '(' || c == ')')
                    {
                        tokens.Add(c.ToString());
                        i++;
                    }
                    else
                    {
                        // A word, a number, a date, a 'string' or an enum literal Type'Value'.
                        var word = new StringBuilder();
                        string quoted = null;
                        while (i < filter.Length && !char.IsWhiteSpace(filter[i]) && filter[i] != '(' && filter[i] != ')')
                        {
                            if (filter[i] == '\'')
                            {
                                var text = new StringBuilder();
                                i++;
                                while (true)
                                {
                                    if (i >= filter.Length)
                                    {
                                        throw new FormatException("Unterminated string in $filter.");
                                    }
                                    if (filter[i] == '\'' && i + 1 < filter.Length && filter[i + 1] == '\'')
                                    {
                                        text.Append('\'');
                                        i += 2;
                                    }
                                    else if (filter[i] == '\'')
                                    {
                                        i++;
                                        break;
                                    }
                                    else
                                    {
                                        text.Append(filter[i++]);
                                    }
                                }
                                quoted = text.ToString();
                                break;
                            }
                            word.Append(filter[i++]);
                        }
                        if (quoted != null)
                        {
                            literals.Add(new Operand(null, quoted, false, true));
                            tokens.Add("\0" + (literals.Count - 1));
                        }
                        else
                        {
                            tokens.Add(word.ToString());
                        }
                    }
                }
            }

            public Func<JsonObject, bool> Parse()
            {
                var condition = Or();
                if (at < tokens.Count)
                {
                    throw new FormatException($"Unexpected '{tokens[at]}' in $filter.");
                }
                return condition;
            }

            Func<JsonObject, bool> Or()
            {
                var left = And();
                while (Next("or"))
                {
                    var a = left;
                    var b = And();
                    left = r => a(r) || b(r);
                }
                return left;
            }

            Func<JsonObject, bool> And()
            {
                var left = Comparison();
                while (Next("and"))
                {
                    var a = left;
                    var b = Comparison();
                    left = r => a(r) && b(r);
                }
                return left;
            }

            Func<JsonObject, bool> Comparison()
            {
                if (Next("("))
                {
                    var inner = Or();
                    if (!Next(")"))
                    {
                        throw new FormatException("Missing ')' in $filter.");
                    }
                    return inner;
                }
                var left = Term();
                // Only eq, ne, gt, ge, lt and le are known here, joined by and or or. OData's not,
                // in and functions such as contains or startswith are rejected: not reaches this
                // point as a field name with the next word as its operator, and a function reaches
                // it with '(' as the operator. In both cases the request is answered 400, where
                // the OData protocol would evaluate them.
                var op = Take().ToLowerInvariant();
                var right = Term();
                Func<int, bool> test = op switch
                {
                    "eq" => c => c == 0,
                    "ne" => c => c != 0,
                    "gt" => c => c > 0,
                    "ge" => c => c >= 0,
                    "lt" => c => c < 0,
                    "le" => c => c <= 0,
                    _ => throw new FormatException($"Unknown operator '{op}' in $filter."),
                };
                return row =>
                {
                    var x = Resolve(left, row);
                    var y = Resolve(right, row);
                    if (x.IsNull || y.IsNull)
                    {
                        return op == "eq" ? x.IsNull && y.IsNull : op == "ne" && x.IsNull != y.IsNull;
                    }
                    // A 'string' compares as text, so '0012' is not 12.
                    return test(left.Quoted || right.Quoted
                        ? string.Compare(x.Value, y.Value, StringComparison.OrdinalIgnoreCase)
                        : CompareValues(JsonValue.Create(x.Value), JsonValue.Create(y.Value)));
                };
            }

            Operand Term()
            {
                var token = Take();
                if (token.StartsWith('\0'))
                {
                    return literals[int.Parse(token.Substring(1))];
                }
                if (token == "null")
                {
                    return new Operand(null, null, true);
                }
                if (token == "true" || token == "false" || char.IsDigit(token[0]) || token[0] == '-')
                {
                    return new Operand(null, token);
                }
                return new Operand(token, null);
            }

            static Operand Resolve(Operand operand, JsonObject row)
            {
                if (operand.Field == null)
                {
                    return operand;
                }
                var value = Text(row[operand.Field]);
                return new Operand(null, value, value == null);
            }

            bool Next(string token)
            {
                if (at < tokens.Count && tokens[at].Equals(token, StringComparison.OrdinalIgnoreCase))
                {
                    at++;
                    return true;
                }
                return false;
            }

            string Take()
            {
                if (at >= tokens.Count)
                {
                    throw new FormatException("Unexpected end of $filter.");
                }
                return tokens[at++];
            }
        }
    }
}
