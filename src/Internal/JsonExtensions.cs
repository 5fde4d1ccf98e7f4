/*
 * Reads typed values out of System.Text.Json nodes and walks node trees. The int and DateTime
 * readers return a default on a null node. On a node they cannot convert, they either throw
 * ArgumentException or return a default, as noThrowException chooses. GetAt splits a path string
 * into keys with JsonUtils.GetComponents and descends one key at a time through GetChildNode. The
 * descendant enumerations hand a child selector to RecursiveEnumerableExtensions.Traverse, giving
 * a lazy depth-first, pre-order walk.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace IxvoNo.Internal
{
    public static class JsonExtensions
    {
        /// <summary>
        /// Serializes the node into a JsonElement and builds a node of the same kind from it, so
        /// the copy has no parent and edits to it don't reach the original tree; null returns null.
        /// </summary>
        public static JsonNode Clone(this JsonNode jNode)
        {
            if (jNode == null)
            {
                return jNode;
            }

            if (jNode is JsonObject jObject)
            {
                return JsonObject.Create(JsonSerializer.Deserialize<JsonElement>(jNode), default);
            }

            if (jNode is JsonArray jArray)
            {
                return JsonArray.Create(JsonSerializer.Deserialize<JsonElement>(jNode), default);
            }

            if (jNode is JsonValue jValue)
            {
                return JsonValue.Create(JsonSerializer.Deserialize<JsonElement>(jNode), default);
            }

            throw new InvalidOperationException($"Clone {jNode.GetType()} failed.");
        }

        /// <param name="noThrowException">
        /// when true, when convert failded, return default(int), it's 0
        /// </param>
        public static int IntVal(this JsonNode jNode, bool noThrowException = false)
            => jNode.NullableIntVal(noThrowException) ?? default;

        /// <summary>
        /// A null node returns null, which IntVal turns into 0.
        /// </summary>
        public static int? NullableIntVal(this JsonNode jNode, bool noThrowException = false)
        {
            if (jNode == null)
            {
                return default;
            }

            if (jNode is JsonValue jValue)
            {
                var str = jValue.ToString();
                // A value containing '.' is parsed as an invariant-culture double and rounded by
                // Convert.ToInt32, which rounds halves to even: "2.5" gives 2 and "3.5" gives 4. A
                // value outside the int range throws OverflowException whatever noThrowException
                // says.
                if (str.Contains('.'))
                {
                    if(double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var number))
                    {
                        return Convert.ToInt32(number);
                    }
                }
                else
                {
                    // Without a '.', parsing uses the current culture and integer-only style, so
                    // "1e3" or "1,000" fails here.
                    if (int.TryParse(str, out int ret))
                    {
                        return ret;
                    }
                }
            }

            // when throw
            if (!noThrowException)
            {
                // Objects, arrays and values that fail both parses arrive here.
                throw new ArgumentException($"Get Int from JsonNode \"{jNode}\" failed.", nameof(jNode));
            }

            // when no throw and failed
            return default;
        }

        public static DateTime DateTimeVal(this JsonNode jNode, bool noThrowException = false)
        {
            if (jNode == null)
            {
                return default;
            }

            // Round-trips the node into a JsonElement so that its ValueKind and TryGetDateTime can
            // be used.
            var element = JsonSerializer.Deserialize<JsonElement>(jNode, JsonSerializerOptionsEx.Default);

            if (element.ValueKind == JsonValueKind.String)
            {
                var str = element.ToString().ToLower();
                if (str.StartsWith(@"/date(", StringComparison.InvariantCultureIgnoreCase)
                    && str.EndsWith(@")/"))
                {
                    // Strips the six-character "/date(" prefix and the two-character ")/" suffix:
                    // "/Date(1000)/" yields 1000, which is one second after the Unix epoch, in
                    // UTC.
                    long ms = long.Parse(str.Substring(6, str.Length - 8));

                    return DateTime.UnixEpoch.AddMilliseconds(ms);
                }
                else if (element.TryGetDateTime(out var dateTime))
                {
                    // Other strings must be formats that JsonElement.TryGetDateTime accepts (ISO
                    // 8601); anything else falls through to the failure handling.
                    return dateTime;
                }
            }
            else if (element.ValueKind == JsonValueKind.Number)
            {
                // Numbers are taken as DateTime ticks (100-nanosecond units from year 1), not Unix
                // milliseconds: 0 gives DateTime.MinValue marked Utc, and a fractional number
                // makes GetInt64 throw.
                return new DateTime(element.GetInt64(), DateTimeKind.Utc);
            }

            // when throw
            if (!noThrowException)
            {
                throw new ArgumentException($"Get DateTime from JsonNode \"{jNode}\" failed.", nameof(jNode));
            }

            // when no throw and failed
            return default;
        }

        /// <summary>
        /// Applies converter to each array element, and elements may be null; a null node yields an
        /// empty list, and a non-array node makes AsArray throw.
        /// </summary>
        public static IReadOnlyList<T> ListVal<T>(this JsonNode jNode, Func<JsonNode, T> converter)
        {
            if (jNode == null)
            {
                return Array.Empty<T>();
            }
            else
            {
                return jNode.AsArray().Select(converter).ToList();
            }
        }

        /// <param name="path">
        /// example path:
        /// ["searchResults"][1]["value"]["quotes"][0]
        /// </param>
        public static JsonNode? GetAt(this JsonNode jNode, string path)
        {
            if (jNode == null)
            {
                return default;
            }

            if (string.IsNullOrEmpty(path))
            {
                return jNode;
            }

            var remaingPath = path;
            string key;
            var st = new Stack<string>();

            do
            {
                JsonUtils.GetComponents(remaingPath, out remaingPath, out key);
                st.Push(key);
            } while (!string.IsNullOrEmpty(remaingPath));

            var child = jNode;
            // Enumerating a Stack is last-in-first-out, so the key from the last GetComponents
            // call is applied first.
            foreach (var indexOrKey in st)
            {
                // A missing key yields null, and every later step then returns null instead of
                // throwing.
                child = GetChildNode(child, indexOrKey);
            }

            return child;
        }

        public static JsonNode? GetChildNode(this JsonNode jNode, string indexOrKey)
        {
            if (jNode == null)
            {
                return default;
            }

            if (string.IsNullOrEmpty(indexOrKey))
            {
                throw new ArgumentException("indexOrKey shouldn't be empty", nameof(indexOrKey));
            }

            if (jNode is JsonObject jObj)
            {
                // On an object the key is looked up exactly as given, returning null when it is
                // absent.
                return jObj[indexOrKey];
            }
            
            // Any non-object node needs a bracketed index: "[2]" becomes Substring(1, 1), which is
            // "2".
            if (indexOrKey[0] != '[' || indexOrKey[indexOrKey.Length-1] != ']')
            {
                throw new ArgumentException("index should embraced in []: '" + indexOrKey + "'", nameof(indexOrKey));
            }

            int index = int.Parse(indexOrKey.Substring(1, indexOrKey.Length - 2));

            // AsArray throws on a JsonValue, and an index past the end throws
            // ArgumentOutOfRangeException.
            return jNode.AsArray()[index];
        }

        public static IEnumerable<JsonNode?> Descendants(this JsonNode root)
            => root.DescendantsAndSelf(false);

        /// <summary>
        /// If root is null, no exception is thrown.
        /// </summary>
        public static IEnumerable<JsonNode?> DescendantsAndSelf(this JsonNode root, bool includeSelf = true)
            => RecursiveEnumerableExtensions.Traverse(root, n =>
            {
                // Null and value nodes have no children, so null entries are yielded but never
                // descended into.
                return n is JsonObject je
                    ? je.AsDictionary().Values
                    : n is JsonArray ja
                        ? ja
                        : n.ToEmptyEnumerable<JsonNode>();
            }, includeSelf);

        /// <returns>
        /// Node:    Item1
        /// Index:   Item2
        /// Key:     Item3
        /// Parent:  Item4
        /// </returns>
        public static IEnumerable<(JsonNode? Node, int? Index, string? Key, JsonNode? Parent)> DescendantItemsAndSelf(this JsonNode root, bool includeSelf = true)
            => RecursiveEnumerableExtensions.Traverse((root, default(int?), default(string), default(JsonNode)), i =>
            {
                // Each item carries its key (object members) or its index (array elements), plus
                // its parent; the root tuple has all three set to null.
                return i.Item1 is JsonObject jObj
                    ? jObj.AsDictionary().Select(p => (p.Value, default(int?), p.Key.AsNullableReference(), i.Item1.AsNullableReference()))
                    : i.Item1 is JsonArray jAry
                        ? jAry.Select((item, index) => (item, index.AsNullableValue(), default(string), i.Item1.AsNullableReference()))
                        : i.ToEmptyEnumerable();
            }, includeSelf);

        /// <summary>
        /// Ignores item and only infers T, giving the selectors an empty sequence of the right
        /// element type.
        /// </summary>
        private static IEnumerable<T> ToEmptyEnumerable<T>(this T item)
            => Enumerable.Empty<T>();

        /// <summary>
        /// These conversions make each branch's tuple match the nullable tuple type that the
        /// conditional expression needs.
        /// </summary>
        private static T? AsNullableReference<T>(this T item) where T : class
            => item;

        private static T? AsNullableValue<T>(this T item) where T : struct
             => item;

        /// <summary>
        /// JsonObject implements IDictionary&lt;string, JsonNode?&gt;; the cast exposes Values for
        /// child enumeration.
        /// </summary>
        private static IDictionary<string, JsonNode?> AsDictionary(this JsonObject o)
            => o;

    }
}
