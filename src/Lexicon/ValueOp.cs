/*
 * Reads and writes one data-set entry in a binary layout: the key, then, when links are supported,
 * a byte link count and that many Int32 offsets, then an Int16 content count and the contents.
 * KeyOp and ContentOp encode the keys and the content items. With links, Read follows link offsets
 * transitively from the current stream position. It then reads the key and contents of every entry
 * it reached into one merged entry.
 */
using System.Collections.Generic;
using System.IO;
using MessagePack;
using MessagePack.Formatters;

namespace IxvoNo.Lexicon;

public class ValueOp<TKey, TContent> : IValueOp<TKey, TContent>
{
	public ValueOp(IKeyOp<TKey> keyOp, IContentOp<TKey, TContent> contentOp)
	{
		KeyOp = keyOp;
		ContentOp = contentOp;
	}

	public IKeyOp<TKey> KeyOp { get; }

	public IContentOp<TKey, TContent> ContentOp { get; }

	public IDataSetEntry<TKey, TContent> Read(BinaryReader reader,
		long contentOffset, bool supportLink)
	{
		var entryValue = DataSetEntry<TKey, TContent>.Empty;
		List<long> linkOffsets = null;

		// Replaces the shared Empty instance with a new entry on first use, so AddContent and
		// AddLink never change the shared Empty.
		DataSetEntry<TKey, TContent> EntryValue()
		{
			if (ReferenceEquals(entryValue, DataSetEntry<TKey, TContent>.Empty))
			{
				entryValue = new DataSetEntry<TKey, TContent>();
			}
			return entryValue;
		}

		void ReadContents(TKey key)
		{
			var contentCount = reader.ReadInt16();
			for (var iContent = 0; iContent < contentCount; iContent++)
			{
				var content = ContentOp.Read(reader, key);
				EntryValue().AddContent(content);
			}
		}

		// Reads each entry depth-first, reading its key only to skip it, and uses linkOffsets as
		// the visited set so cycles end. Stored offsets are relative: a stored 100 with
		// contentOffset 4096 seeks to 4196.
		void ReadLinks()
		{
			KeyOp.Read(reader);
			var linkCount = reader.ReadByte();
			var linkOffsetsTemp = new List<long>();
			for (var iLink = 0; iLink < linkCount; iLink++)
			{
				var iEntryOffset = reader.ReadInt32();
				var entryOffset =  iEntryOffset + contentOffset;
				if (!linkOffsets.Contains(entryOffset))
				{
					linkOffsets.Add(entryOffset);
					linkOffsetsTemp.Add(entryOffset);
				}
			}
			foreach (var linkOffset in linkOffsetsTemp)
			{
				reader.BaseStream.Seek(linkOffset, SeekOrigin.Begin);
				ReadLinks();
			}
		}

		if (!supportLink)
		{
			var key = KeyOp.Read(reader);
			ReadContents(key);
			return EntryValue();
		}

		var currentOffset = reader.BaseStream.Position;
		linkOffsets = new List<long>() { currentOffset };
		ReadLinks();
		// The second pass visits offsets in discovery order and skips each link table by linkCount
		// * 4 bytes, one Int32 per link, before reading its contents under that entry's own key.
		foreach (var linkOffset in linkOffsets)
		{
			reader.BaseStream.Seek(linkOffset, SeekOrigin.Begin);
			var key = KeyOp.Read(reader);
			EntryValue().AddLink(key);
			var linkCount = reader.ReadByte();
			reader.BaseStream.Seek(linkCount * 4, SeekOrigin.Current);
			ReadContents(key);
		}
		return EntryValue();
	}

	public void Write(BinaryWriter writer, TKey key, IDataSetEntry<TKey, TContent> value,
		bool supportLink, IDictionary<TKey, int> keyOffsets)
	{
		KeyOp.Write(writer, key);
		if (supportLink)
		{
			if (value.Links != null)
			{
				var linkCount = value.Links.Count;
				// More than 255 links cannot fit the count byte and throw.
				if (linkCount < byte.MinValue || linkCount > byte.MaxValue)
				{
					throw new InvalidDataException($"Link count({linkCount}) can't store in a {typeof(byte).Name}.");
				}
				writer.Write((byte)linkCount);
				for (var iLink = 0; iLink < linkCount; iLink++)
				{
					if (keyOffsets != null)
					{
						var linkKey = value.Links[iLink];
						if (!keyOffsets.TryGetValue(linkKey, out var offset))
						{
							throw new Exception($"{linkKey} not found in {nameof(keyOffsets)}");
						}
						writer.Write(offset);
					}
					else
					{
						// Without keyOffsets, a 0 is written for each link, so the record still
						// has linkCount Int32 slots for the reader to skip.
						writer.Write(0);
					}
				}
			}
			else
			{
				// A null Links still writes a zero count byte, so the reader finds the layout it
				// expects.
				writer.Write((byte)0);
			}
		}
		// A null Contents writes a count of 0 and no content items.
		var contentCount = value.Contents?.Count ?? 0;
		if (contentCount < short.MinValue || contentCount > short.MaxValue)
		{
			throw new InvalidDataException($"Content count({contentCount}) can't store in a {typeof(short).Name}.");
		}
		writer.Write((short)contentCount);
		if (value.Contents != null)
		{
			foreach (var content in value.Contents)
			{
				ContentOp.Write(writer, key, content);
			}
		}
	}
}
