/*
 * Adapts a Newtonsoft.Json JsonWriter to the IJsonWriter interface, so code written against that
 * interface can emit JSON through Newtonsoft. Every method passes straight through to the wrapped
 * writer. The overloads that take a property name write the name and then the value, so they
 * belong inside an open object. The ...Value methods and the bare Start/End methods write in array
 * or root position. Span arguments are copied into new strings first, and Guid, date and UID
 * values are written as JSON strings through their ToString(). Disposing this wrapper disposes the
 * wrapped writer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    public class NewtonsoftJsonWriter : IJsonWriter, IDisposable, IAsyncDisposable
    {
        // Newtonsoft.Json
        private readonly JsonWriter W;
        /// <summary>
        /// Keeps the given writer as is, with no checks or copying; this instance later disposes it
        /// in Dispose and DisposeAsync, so ownership of the writer passes here.
        /// </summary>
        public NewtonsoftJsonWriter(JsonWriter jsonTextWriter)
        {
            W = jsonTextWriter;
        }

        public void Flush()
        {
            W.Flush();
        }

        /// <summary>
        /// Returns the wrapped writer's own flush task, so completion and cancellation behave
        /// exactly as in Newtonsoft's asynchronous flush.
        /// </summary>
        public Task FlushAsync(CancellationToken cancellationToken = default)
        {
            return W.FlushAsync(cancellationToken);
        }

        public void WritePropertyName(string propertyName)
        {
            W.WritePropertyName(propertyName);
        }

        public void WritePropertyName(ReadOnlySpan<char> propertyName)
        {
            // Allocates a string copy of the span on every call because the wrapped writer only
            // accepts string names; every span overload below pays the same allocation for names
            // and values.
            W.WritePropertyName(new String(propertyName));
        }


        public void WriteStartArray()
        {
            W.WriteStartArray();
        }

        public void WriteEndArray()
        {
            W.WriteEndArray();
        }

        public void WriteStartObject()
        {
            W.WriteStartObject();
        }

        public void WriteEndObject()
        {
            W.WriteEndObject();
        }

        /// <summary>
        /// Writes a name and its value in one call; Newtonsoft tracks writer state and rejects a
        /// property name when no object is open, so callers must have started an object first.
        /// </summary>
        public void WriteBoolean(string propertyName, bool value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value);
        }

        public void WriteBoolean(ReadOnlySpan<char> propertyName, bool value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value);
        }

        /// <summary>
        /// Writes a bare value with no name, as used for array elements or a single root value.
        /// </summary>
        public void WriteBooleanValue(bool value)
        {
            W.WriteValue(value);
        }

        public void WriteNull(string propertyName)
        {
            W.WritePropertyName(propertyName); W.WriteNull();
        }

        public void WriteNull(ReadOnlySpan<char> propertyName)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteNull();
        }

        public void WriteNullValue()
        {
            W.WriteNull();
        }


        /// <summary>
        /// Each numeric type has its own overload so the value reaches the matching Newtonsoft
        /// WriteValue overload without conversion; for example a uint of 4000000000 goes through
        /// WriteValue(uint) instead of overflowing an int.
        /// </summary>
        public void WriteNumber(string propertyName, long value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value);
        }

        public void WriteNumber(string propertyName, ulong value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value);
        }

        public void WriteNumber(string propertyName, uint value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value);
        }

        public void WriteNumber(string propertyName, float value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value);
        }

        public void WriteNumber(string propertyName, int value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value);
        }

        public void WriteNumber(string propertyName, decimal value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value);
        }

        public void WriteNumber(ReadOnlySpan<char> propertyName, decimal value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value);
        }

        public void WriteNumber(ReadOnlySpan<char> propertyName, ulong value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value);
        }

        public void WriteNumber(ReadOnlySpan<char> propertyName, uint value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value);
        }

        public void WriteNumber(ReadOnlySpan<char> propertyName, float value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value);
        }

        public void WriteNumber(ReadOnlySpan<char> propertyName, long value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value);
        }

        public void WriteNumber(ReadOnlySpan<char> propertyName, int value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value);
        }

        public void WriteNumber(ReadOnlySpan<char> propertyName, double value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value);
        }

        public void WriteNumber(string propertyName, double value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value);
        }

        public void WriteNumberValue(ulong value)
        {
            W.WriteValue(value);
        }

        public void WriteNumberValue(float value)
        {
            W.WriteValue(value);
        }

        public void WriteNumberValue(long value)
        {
            W.WriteValue(value);
        }

        public void WriteNumberValue(decimal value)
        {
            W.WriteValue(value);
        }

        public void WriteNumberValue(int value)
        {
            W.WriteValue(value);
        }

        public void WriteNumberValue(uint value)
        {
            W.WriteValue(value);
        }

        public void WriteNumberValue(double value)
        {
            W.WriteValue(value);
        }


        /// <summary>
        /// These overloads only write the name and open the container; the caller still has to
        /// close it with the matching WriteEndArray or WriteEndObject.
        /// </summary>
        public void WriteStartArray(string propertyName)
        {
            W.WritePropertyName(propertyName);
            W.WriteStartArray();
        }

        public void WriteStartArray(ReadOnlySpan<char> propertyName)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteStartArray();
        }

        public void WriteStartObject(string propertyName)
        {
            W.WritePropertyName(propertyName);
            W.WriteStartObject();
        }

        public void WriteStartObject(ReadOnlySpan<char> propertyName)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteStartObject();
        }

        public void WriteString(string propertyName, string value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value);
        }

        public void WriteString(string propertyName, ReadOnlySpan<char> value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(new String(value));
        }

        /// <summary>
        /// Guid.ToString() gives the default form of 32 hex digits grouped 8-4-4-4-12 with hyphens,
        /// written as a JSON string, not as a number or byte array.
        /// </summary>
        public void WriteString(string propertyName, Guid value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value.ToString());
        }

        /// <summary>
        /// DateTime.ToString() with no arguments formats with the current thread culture's general
        /// pattern, so the written text depends on that culture rather than following a fixed
        /// round-trip form; the DateTimeOffset overloads below do the same and also include the
        /// offset.
        /// </summary>
        public void WriteString(string propertyName, DateTime value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value.ToString());
        }

        public void WriteString(string propertyName, DateTimeOffset value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value.ToString());
        }

        public void WriteString(ReadOnlySpan<char> propertyName, DateTime value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value.ToString());
        }

        public void WriteString(ReadOnlySpan<char> propertyName, DateTimeOffset value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value.ToString());
        }

        public void WriteString(ReadOnlySpan<char> propertyName, Guid value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value.ToString());
        }

        public void WriteString(ReadOnlySpan<char> propertyName, string value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(value);
        }

        public void WriteString(ReadOnlySpan<char> propertyName, ReadOnlySpan<char> value)
        {
            W.WritePropertyName(new String(propertyName));
            W.WriteValue(new String(value));
        }

        /// <summary>
        /// Uses the same culture-dependent ToString() formatting as the named DateTime overloads
        /// above.
        /// </summary>
        public void WriteStringValue(DateTime value)
        {
            W.WriteValue(value.ToString());
        }

        public void WriteStringValue(DateTimeOffset value)
        {
            W.WriteValue(value.ToString());
        }

        public void WriteStringValue(Guid value)
        {
            W.WriteValue(value.ToString());
        }

        public void WriteStringValue(ReadOnlySpan<char> value)
        {
            W.WriteValue(new String(value));
        }

        public void WriteStringValue(string value)
        {
            W.WriteValue(value);
        }


        /// <summary>
        /// UID64 and UID128 values are written as whatever text their ToString() returns, always as
        /// a JSON string.
        /// </summary>
        public void WriteString(string propertyName, IxvoNo.Catalyst.UID.UID64 value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value.ToString());
        }

        public void WriteString(string propertyName, IxvoNo.Catalyst.UID.UID128 value)
        {
            W.WritePropertyName(propertyName);
            W.WriteValue(value.ToString());
        }

        public void WriteStringValue(IxvoNo.Catalyst.UID.UID64 value)
        {
            W.WriteValue(value.ToString());
        }

        public void WriteStringValue(IxvoNo.Catalyst.UID.UID128 value)
        {
            W.WriteValue(value.ToString());
        }

        /// <summary>
        /// Runs the same synchronous disposal of the wrapped writer as Dispose and then returns an
        /// already completed ValueTask.
        /// </summary>
        public ValueTask DisposeAsync()
        {
            ((IDisposable)W).Dispose();
            return default;
        }

        public void Dispose()
        {
            ((IDisposable)W).Dispose();
        }
    }
}
