/*
 * Shared lexicon constants: the signature prefix, default data set and index names, and the
 * encoding names written in headers.
 */
using System.Text;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.Lexicon;

/// <summary>
/// 所有字典类的定义
/// </summary>
public static class LexiconDef
{
    /// <summary>
    /// 签名前缀
    /// </summary>
    public static string SignaturePrefix { get; } = "LEXICON-";

    public static string DefaultDataSetName { get; } = "main";

    public static string DefaultPrimaryIndexName { get; } = "primary";

    public static string DefaultDawgIndexName { get; } = "dawg";

    public static string Utf8 { get; } = "utf8";

    public static string Unicode { get; } = "unicode";

    public static string MakeSignature(int signatureVersion)
    {
        // Version 3 gives "LEXICON-3".
        return $"{SignaturePrefix}{signatureVersion}";
    }

    public static bool VerifySignature(string signature)
    {
        // Only the prefix is checked; the version number after it is not parsed.
        return signature.StartsWith(SignaturePrefix);
    }

    /// <summary>
    /// Get Encoding From Name writes in header
    /// </summary>
    public static Encoding FromName(string name)
    {
        // Null or empty names default to UTF-8. Names match case-insensitively, "unicode" selects
        // UTF-16 little-endian, and any other name throws.
        if (string.IsNullOrEmpty(name))
            return Encoding.UTF8;

        if (name.EqualsOrdinalIgnoreCase(Utf8))
            return Encoding.UTF8;

        if (name.EqualsOrdinalIgnoreCase(Unicode))
            return Encoding.Unicode;

        throw new Exception("Unknown encoding " + name);
    }
}
