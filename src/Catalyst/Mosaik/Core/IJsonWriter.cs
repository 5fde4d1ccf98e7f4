using System;
using System.Buffers;
using System.Threading;
using System.Threading.Tasks;
using IxvoNo.Catalyst.UID;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Provides an abstraction for writing JSON tokens such as objects, arrays,
    /// primitives, and strings in a streaming fashion.
    /// 
    /// The API follows a document-style construction model:
    /// begin or end containers, write property names, then write values.
    /// </summary>
    public interface IJsonWriter : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Flushes the internal buffer so that any pending JSON output is written
        /// to the underlying stream.
        /// </summary>
        void Flush();

        /// <summary>
        /// Asynchronously flushes the internal buffer to the underlying stream.
        /// </summary>
        Task FlushAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Writes a JSON boolean property.
        /// </summary>
        void WriteBoolean(string propertyName, bool value);

        /// <summary>
        /// Writes a JSON boolean property using a span-based property name.
        /// </summary>
        void WriteBoolean(ReadOnlySpan<char> propertyName, bool value);

        /// <summary>
        /// Writes a boolean value as a JSON literal.
        /// </summary>
        void WriteBooleanValue(bool value);

        /// <summary>
        /// Writes a JSON null property.
        /// </summary>
        void WriteNull(string propertyName);

        /// <summary>
        /// Writes a JSON null property using a span-based property name.
        /// </summary>
        void WriteNull(ReadOnlySpan<char> propertyName);

        /// <summary>
        /// Writes a JSON null literal.
        /// </summary>
        void WriteNullValue();

        /// <summary>
        /// Writes a JSON numeric property using derived numeric types.
        /// </summary>
        void WriteNumber(string propertyName, long value);
        /// <summary>
        /// Each numeric type has its own overload, so the argument's static type picks the method:
        /// an int goes to the int overload and a 3.5m literal to the decimal one, with no
        /// conversion at the call site.
        /// </summary>
        void WriteNumber(string propertyName, ulong value);
        void WriteNumber(string propertyName, uint value);
        void WriteNumber(string propertyName, float value);
        void WriteNumber(string propertyName, int value);
        void WriteNumber(ReadOnlySpan<char> propertyName, decimal value);
        void WriteNumber(string propertyName, decimal value);
        void WriteNumber(ReadOnlySpan<char> propertyName, ulong value);
        void WriteNumber(ReadOnlySpan<char> propertyName, uint value);
        void WriteNumber(ReadOnlySpan<char> propertyName, float value);
        void WriteNumber(ReadOnlySpan<char> propertyName, long value);
        void WriteNumber(ReadOnlySpan<char> propertyName, int value);
        void WriteNumber(ReadOnlySpan<char> propertyName, double value);
        void WriteNumber(string propertyName, double value);

        /// <summary>
        /// Writes numeric values as JSON literals.
        /// </summary>
        void WriteNumberValue(ulong value);
        /// <summary>
        /// These write a bare value with no name, so inside an object call WritePropertyName first;
        /// inside an array they stand alone.
        /// </summary>
        void WriteNumberValue(float value);
        void WriteNumberValue(long value);
        void WriteNumberValue(decimal value);
        void WriteNumberValue(int value);
        void WriteNumberValue(uint value);
        void WriteNumberValue(double value);

        /// <summary>
        /// Writes a JSON property name.
        /// </summary>
        void WritePropertyName(string propertyName);

        /// <summary>
        /// Writes a JSON property name using a span.
        /// </summary>
        void WritePropertyName(ReadOnlySpan<char> propertyName);

        /// <summary>
        /// Starts a JSON array context.
        /// </summary>
        void WriteStartArray();

        /// <summary>
        /// Starts a JSON array within the current object.
        /// </summary>
        void WriteStartArray(ReadOnlySpan<char> propertyName);
        /// <summary>
        /// The named forms start the array as a property of the current object, and the unnamed
        /// form is for array elements. Every start needs a matching WriteEndArray.
        /// </summary>
        void WriteStartArray(string propertyName);

        /// <summary>
        /// Ends the current JSON array.
        /// </summary>
        void WriteEndArray();

        /// <summary>
        /// Starts a JSON object within the current object.
        /// </summary>
        void WriteStartObject(string propertyName);

        /// <summary>
        /// Starts a JSON object within the current object using a span-based property name.
        /// </summary>
        void WriteStartObject(ReadOnlySpan<char> propertyName);

        /// <summary>
        /// Starts a JSON object context.
        /// </summary>
        void WriteStartObject();

        /// <summary>
        /// Ends the current JSON object.
        /// </summary>
        void WriteEndObject();

        /// <summary>
        /// Writes a JSON string property.
        /// </summary>
        void WriteString(string propertyName, string value);
        /// <summary>
        /// A ReadOnlySpan&lt;char&gt; value lets a slice of a larger string be written without
        /// first building a substring.
        /// </summary>
        void WriteString(string propertyName, ReadOnlySpan<char> value);
        void WriteString(string propertyName, Guid value);
        void WriteString(string propertyName, UID64 value);
        void WriteString(string propertyName, UID128 value);
        void WriteString(string propertyName, DateTime value);
        void WriteString(string propertyName, DateTimeOffset value);

        /// <summary>
        /// UID64 and UID128 have no span-named overloads; with a span name, call WritePropertyName
        /// and then WriteStringValue.
        /// </summary>
        void WriteString(ReadOnlySpan<char> propertyName, DateTime value);
        void WriteString(ReadOnlySpan<char> propertyName, DateTimeOffset value);
        void WriteString(ReadOnlySpan<char> propertyName, Guid value);
        void WriteString(ReadOnlySpan<char> propertyName, string value);
        void WriteString(ReadOnlySpan<char> propertyName, ReadOnlySpan<char> value);

        /// <summary>
        /// Writes string values as JSON literals.
        /// </summary>
        void WriteStringValue(DateTime value);
        /// <summary>
        /// The value forms mirror the named forms, including UID64 and UID128, for use after
        /// WritePropertyName or inside arrays.
        /// </summary>
        void WriteStringValue(DateTimeOffset value);
        void WriteStringValue(Guid value);
        void WriteStringValue(UID64 value);
        void WriteStringValue(UID128 value);
        void WriteStringValue(ReadOnlySpan<char> value);
        void WriteStringValue(string value);
    }
}
