/*
 * Serializes dictionary entry content compactly: a flag byte, a 12-byte Krid, then only the
 * optional fields the flags mark. A flag byte of zero means empty content. Read restores fields
 * that were left out: RefId to Krid, HeadWord to the entry key, and Phonetic and Definition to
 * empty strings.
 */
using IxvoNo.Internal.Bson;
using IxvoNo.Internal.Extensions;
using IxvoNo.Lexicon.Kbase;

namespace IxvoNo.Lexicon;

public class KbaseDictEntryContentOp : IContentOp<string, KbaseDictEntryContent>
{
    /// <summary>
    /// Bit flags in the leading byte, one per optional field.
    /// </summary>
    static readonly byte HasHeadWordFlag = 0x01;
    static readonly byte HasPhonecticFlag = 0x02;
    static readonly byte HasDefinitionFlag = 0x04;
    static readonly byte HasRefIdFlag = 0x08;

    public KbaseDictEntryContent Read(BinaryReader reader, string key)
    {
        var opFlags = reader.ReadByte();
        if (opFlags == 0x00)
        {
            return KbaseDictEntryContent.Empty;
        }

        var krid = new MongoId(reader.ReadBytes(12));
        var refId = (opFlags & HasRefIdFlag) != 0 ? new MongoId(reader.ReadBytes(12)) : krid;
        // A head word left out, including one that was empty at write time, reads back as the key.
        var headWord = (opFlags & HasHeadWordFlag) != 0 ? reader.ReadString() : key;
        var phonetic = (opFlags & HasPhonecticFlag) != 0 ? reader.ReadString() : string.Empty;
        var definition = (opFlags & HasDefinitionFlag) != 0 ? reader.ReadString() : string.Empty;

        return new KbaseDictEntryContent.Builder
        {
            Krid = krid,
            RefId = refId,
            HeadWord = headWord,
            Phonetic = phonetic,
            Definition = definition
        }.Build();
    }

    public void Write(BinaryWriter writer, string key, KbaseDictEntryContent content)
    {
        if (content.IsEmpty)
        {
            writer.Write((byte)0);
            return;
        }

        var writeHeadWord = !string.IsNullOrEmpty(content.HeadWord);
        var writePhonetic = !string.IsNullOrEmpty(content.Phonetic);
        var writeDefinition = !string.IsNullOrEmpty(content.Definition);
        // A default ref id, or one equal to Krid, is left out and read back as Krid, unless no other field is stored.
        var writeRefId = (!content.RefId.IsDefault() && content.RefId != content.Krid) ||
                         !(writeHeadWord || writePhonetic || writeDefinition);

        // Setting the RefId flag when nothing else is stored keeps this byte nonzero, so Read does
        // not mistake the content for Empty. Example: head word and definition only, with a
        // default RefId, gives 0x01 | 0x04 = 0x05.
        var opFlags = (byte)((writeHeadWord ? HasHeadWordFlag: 0) |
                             (writePhonetic ? HasPhonecticFlag: 0) |
                             (writeDefinition ? HasDefinitionFlag: 0) |
                             (writeRefId ? HasRefIdFlag: 0));

        writer.Write(opFlags);
        writer.Write(content.Krid.ToByteArray());
        if (writeRefId)
            writer.Write(content.RefId.ToByteArray());
        // Strings use BinaryWriter's length prefix and are read back by ReadString in this same
        // order.
        if (writeHeadWord)
            writer.Write(content.HeadWord);
        if (writePhonetic)
            writer.Write(content.Phonetic);
        if (writeDefinition)
            writer.Write(content.Definition);
    }
}
