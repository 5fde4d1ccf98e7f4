/*
 * An IExsLexicon with no items: its metadata comes from one fixed info record with English to
 * Chinese and a zero count, LookupExses returns a new empty list, both GetExs overloads return
 * ExsEntity.Empty, and Dispose does nothing.
 */
using System.Collections.Generic;

namespace IxvoNo.Lexicon;

public class DummyExsLexicon : IExsLexicon
{
	public string Id => Info.Id;

	public string Name => Info.Name;

	public string FromLangTag => Info.FromLangTag;

	public string ToLangTag => Info.ToLangTag;

	public ExsCategory Category => Info.Category;

	public int ItemCount => Info.ItemCount;

	public IExsLexiconInfo Info { get; } = new ExsLexiconInfo
	{
		Id = "5e418db6ab0b9400009822b0",
		Name = "Dummy Exses",
		FromLangTag = "en",
		ToLangTag = "zh",
		ItemCount = 0,
	};

	public IReadOnlyList<IExs> LookupExses(string lemma) => new List<IExs>();

	public IExs GetExs(int exsIid) => ExsEntity.Empty;

	public IExs GetExs(string exsId) => ExsEntity.Empty;

	public void Dispose()
	{}
}
