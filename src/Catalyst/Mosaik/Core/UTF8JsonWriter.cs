/*
 * Adapts a System.Text.Json Utf8JsonWriter to the IJsonWriter interface, so callers can emit JSON
 * through that interface. Nearly every method forwards its arguments unchanged to the single
 * wrapped writer, which holds all the state: nesting depth, pending output and validation of JSON
 * structure. The output therefore depends only on the order of calls made here. The wrapper adds
 * overloads for UID64 and UID128 that write these identifiers as JSON strings built from their
 * ToString text. Flushing and disposal also pass through, so the wrapped writer's lifetime ends
 * with this wrapper's.
 */
using System.Buffers;
using System.Diagnostics.CodeAnalysis;
using System.Text.Encodings.Web;
using System.Text.Json;
using IxvoNo.Catalyst.UID;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    public class UTF8JsonWriter : IJsonWriter
    {
        /// <summary>
        /// The wrapped writer, stored as given and never replaced; this class keeps no buffer or
        /// state of its own.
        /// </summary>
        private readonly Utf8JsonWriter W;

        public UTF8JsonWriter(Utf8JsonWriter utf8Writer)
        {
            W = utf8Writer;
        }

        /// <summary>
        /// Utf8JsonWriter buffers what it writes, so output reaches the underlying stream or buffer
        /// writer only after a flush or dispose.
        /// </summary>
        public void Flush() { W.Flush(); }
        public Task FlushAsync(CancellationToken cancellationToken = default(CancellationToken)) { return W.FlushAsync(cancellationToken); }
        /// <summary>
        /// Each write has string and ReadOnlySpan&lt;char&gt; property-name overloads; both reach
        /// the same Utf8JsonWriter method, which escapes the name with the writer's configured
        /// encoder.
        /// </summary>
        public void WriteBoolean(string propertyName, bool value) { W.WriteBoolean(propertyName, value); }
        public void WriteBoolean(ReadOnlySpan<char> propertyName, bool value) { W.WriteBoolean(propertyName, value); }
        public void WriteBooleanValue(bool value) { W.WriteBooleanValue(value); }
        public void WriteNull(string propertyName) { W.WriteNull(propertyName); }
        public void WriteNull(ReadOnlySpan<char> propertyName) { W.WriteNull(propertyName); }
        public void WriteNullValue() { W.WriteNullValue(); }
        public void WriteNumber(string propertyName, long value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(string propertyName, ulong value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(string propertyName, uint value) { W.WriteNumber(propertyName, value); }
        /// <summary>
        /// Utf8JsonWriter rejects NaN and infinity for float and double with an ArgumentException,
        /// since JSON has no literal for them.
        /// </summary>
        public void WriteNumber(string propertyName, float value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(string propertyName, int value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(ReadOnlySpan<char> propertyName, decimal value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(string propertyName, decimal value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(ReadOnlySpan<char> propertyName, ulong value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(ReadOnlySpan<char> propertyName, uint value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(ReadOnlySpan<char> propertyName, float value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(ReadOnlySpan<char> propertyName, long value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(ReadOnlySpan<char> propertyName, int value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(ReadOnlySpan<char> propertyName, double value) { W.WriteNumber(propertyName, value); }
        public void WriteNumber(string propertyName, double value) { W.WriteNumber(propertyName, value); }
        public void WriteNumberValue(ulong value) { W.WriteNumberValue(value); }
        public void WriteNumberValue(float value) { W.WriteNumberValue(value); }
        public void WriteNumberValue(long value) { W.WriteNumberValue(value); }
        public void WriteNumberValue(decimal value) { W.WriteNumberValue(value); }
        public void WriteNumberValue(int value) { W.WriteNumberValue(value); }
        public void WriteNumberValue(uint value) { W.WriteNumberValue(value); }
        public void WriteNumberValue(double value) { W.WriteNumberValue(value); }
        /// <summary>
        /// A property name must be followed by exactly one value or a start of an array or object;
        /// unless the wrapped writer skips validation, it throws InvalidOperationException when the
        /// order is broken.
        /// </summary>
        public void WritePropertyName(string propertyName) { W.WritePropertyName(propertyName); }
        public void WritePropertyName(ReadOnlySpan<char> propertyName) { W.WritePropertyName(propertyName); }
        public void WriteStartArray() { W.WriteStartArray(); }
        public void WriteStartArray(ReadOnlySpan<char> propertyName) { W.WriteStartArray(propertyName); }
        public void WriteStartArray(string propertyName) { W.WriteStartArray(propertyName); }
        public void WriteEndArray() { W.WriteEndArray(); }
        public void WriteStartObject(string propertyName) { W.WriteStartObject(propertyName); }
        public void WriteStartObject(ReadOnlySpan<char> propertyName) { W.WriteStartObject(propertyName); }
        public void WriteStartObject() { W.WriteStartObject(); }
        public void WriteEndObject() { W.WriteEndObject(); }
        public void WriteString(string propertyName, string value) { W.WriteString(propertyName, value); }
        public void WriteString(string propertyName, ReadOnlySpan<char> value) { W.WriteString(propertyName, value); }
        /// <summary>
        /// Guid values are written in Utf8JsonWriter's default hyphenated form, and DateTime and
        /// DateTimeOffset values in ISO 8601 format.
        /// </summary>
        public void WriteString(string propertyName, Guid value) { W.WriteString(propertyName, value); }
        public void WriteString(string propertyName, DateTime value) { W.WriteString(propertyName, value); }
        public void WriteString(string propertyName, DateTimeOffset value) { W.WriteString(propertyName, value); }
        public void WriteString(ReadOnlySpan<char> propertyName, DateTime value) { W.WriteString(propertyName, value); }
        public void WriteString(ReadOnlySpan<char> propertyName, DateTimeOffset value) { W.WriteString(propertyName, value); }
        public void WriteString(ReadOnlySpan<char> propertyName, Guid value) { W.WriteString(propertyName, value); }
        public void WriteString(ReadOnlySpan<char> propertyName, string value) { W.WriteString(propertyName, value); }
        public void WriteString(ReadOnlySpan<char> propertyName, ReadOnlySpan<char> value) { W.WriteString(propertyName, value); }
        public void WriteStringValue(DateTime value) { W.WriteStringValue(value); }
        public void WriteStringValue(DateTimeOffset value) { W.WriteStringValue(value); }
        public void WriteStringValue(Guid value) { W.WriteStringValue(value); }
        public void WriteStringValue(ReadOnlySpan<char> value) { W.WriteStringValue(value); }
        public void WriteStringValue(string value) { W.WriteStringValue(value); }

        /// <summary>
        /// Writes a UID64 as a JSON string value.
        /// </summary>  
        public void WriteString(string propertyName, UID64 value)
        {
            // Utf8JsonWriter has no overload for this type, so the name and the string value are
            // written in two calls; the resulting JSON is the same as a single WriteString(name,
            // text) call.
            W.WritePropertyName(propertyName);
            W.WriteStringValue(value.ToString());
        }

        /// <summary>
        /// Writes a UID128 as a JSON string value.
        /// </summary>  
        public void WriteString(string propertyName, UID128 value)
        {
            // Same two-step pattern as the UID64 overload, using the UID128 ToString text as the
            // value.
            W.WritePropertyName(propertyName);
            W.WriteStringValue(value.ToString());
        }

        /// <summary>
        /// Writes a UID64 as a string.
        /// </summary>     
        public void WriteStringValue(UID64 value) { W.WriteStringValue(value.ToString()); }

        /// <summary>
        /// Writes a UID128 as a string.
        /// </summary>
        public void WriteStringValue(UID128 value) { W.WriteStringValue(value.ToString()); }

        /// <summary>
        /// Disposing flushes pending output and disposes the wrapped writer, so the Utf8JsonWriter
        /// passed to the constructor cannot be used again afterward.
        /// </summary>
        public ValueTask DisposeAsync() { return W.DisposeAsync(); }

        /// <summary>
        /// Same ownership rule as DisposeAsync: the wrapped writer is flushed and disposed along
        /// with this wrapper.
        /// </summary>
        public void Dispose() { W.Dispose(); }

    }

}
