// Stands in for the DAWG library's graph (namespace IxvoNo.Dawg): a read-only map from char
// sequences to payloads with prefix look-ups and its own binary layout. Written from the callers;
// keys are held sorted (ordinal) and searched by binary search. The payload is stored as an int.

using System.Collections;

namespace IxvoNo.Dawg;

/// <summary>
/// A read-only key/payload map built by <see cref="DawgBuilder{TPayload}"/>, saved and loaded in
/// place in a binary stream.
/// </summary>
public class Dawg<TPayload> : IDawg<TPayload>, IEnumerable<KeyValuePair<string, TPayload>>
{
    private readonly string[] _keys;
    private readonly TPayload[] _values;

    internal Dawg(string[] sortedKeys, TPayload[] values)
    {
        _keys = sortedKeys;
        _values = values;
    }

    internal static string ToKey(IEnumerable<char> chars) => chars as string ?? new string(chars.ToArray());

    /// <summary>The payload of the key, or the default payload when the key is absent.</summary>
    public TPayload this[IEnumerable<char> word]
    {
        get
        {
            var i = Array.BinarySearch(_keys, ToKey(word), StringComparer.Ordinal);
            return i >= 0 ? _values[i] : default!;
        }
    }

    /// <summary>The length of the longest prefix of the word that begins some key.</summary>
    public int GetLongestCommonPrefixLength(IEnumerable<char> word)
    {
        var key = ToKey(word);
        var i = Array.BinarySearch(_keys, key, StringComparer.Ordinal);
        if (i >= 0) return key.Length;
        // The keys sharing the longest prefix with the word sort next to where it would stand.
        i = ~i;
        var before = i > 0 ? CommonPrefixLength(_keys[i - 1], key) : 0;
        var after = i < _keys.Length ? CommonPrefixLength(_keys[i], key) : 0;
        return Math.Max(before, after);
    }

    /// <summary>The keys starting with the prefix, with their payloads, in ordinal order.</summary>
    public IEnumerable<KeyValuePair<string, TPayload>> MatchPrefix(IEnumerable<char> prefix)
    {
        var p = ToKey(prefix);
        var i = Array.BinarySearch(_keys, p, StringComparer.Ordinal);
        for (i = i >= 0 ? i : ~i; i < _keys.Length && _keys[i].StartsWith(p, StringComparison.Ordinal); i++)
            yield return new KeyValuePair<string, TPayload>(_keys[i], _values[i]);
    }

    /// <summary>The number of nodes of the character tree the keys make, the root included.</summary>
    public int GetNodeCount()
    {
        var count = 1;
        for (var i = 0; i < _keys.Length; i++)
            count += _keys[i].Length - (i > 0 ? CommonPrefixLength(_keys[i - 1], _keys[i]) : 0);
        return count;
    }

    /// <summary>Writes the graph at the writer's position: the count, then each key and payload.</summary>
    public void SaveTo(BinaryWriter writer)
    {
        writer.Write(_keys.Length);
        for (var i = 0; i < _keys.Length; i++)
        {
            writer.Write(_keys[i]);
            writer.Write((int)(object)_values[i]!);
        }
    }

    /// <summary>Reads a graph written by <see cref="SaveTo"/> from the reader's position.</summary>
    public static Dawg<TPayload> Load(BinaryReader reader)
    {
        var count = reader.ReadInt32();
        var keys = new string[count];
        var values = new TPayload[count];
        for (var i = 0; i < count; i++)
        {
            keys[i] = reader.ReadString();
            values[i] = (TPayload)(object)reader.ReadInt32();
        }
        return new Dawg<TPayload>(keys, values);
    }

    public IEnumerator<KeyValuePair<string, TPayload>> GetEnumerator()
    {
        for (var i = 0; i < _keys.Length; i++)
            yield return new KeyValuePair<string, TPayload>(_keys[i], _values[i]);
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private static int CommonPrefixLength(string a, string b)
    {
        var n = 0;
        while (n < a.Length && n < b.Length && a[n] == b[n]) n++;
        return n;
    }
}
