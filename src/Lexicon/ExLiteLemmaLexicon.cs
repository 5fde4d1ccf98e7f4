/*
 * Combines three lemma lexicons, user, main and ex, behind one lexicon interface. Single lookups
 * try user, then main, then ex, moving on whenever a result is null or empty, and fall back to the
 * type's Empty value. Batch lookups hand each lexicon only the keys the earlier ones missed and
 * merge the three dictionaries, while LookupByRefId gathers matches from all three. Plain writes
 * go to the ex lexicon, which the method names call the cache dictionary, and user writes need
 * their own methods. Metadata and frequency sampling come from main.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoNo.Internal.DataStore;

namespace IxvoNo.Lexicon;

public class ExLiteLemmaLexicon : IExLiteLemmaLexicon
{
	public ExLiteLemmaLexicon
	(
		ILiteLemmaLexicon mainLexicon,
		IEditableLiteLemmaLexicon exLexicon,
		IEditableLiteLemmaLexicon userLexicon
	)
	{
		_mainLexicon = mainLexicon;
		_exLexicon = exLexicon;
		_userLexicon = userLexicon;
	}

	ILiteLemmaLexicon _mainLexicon;
	IEditableLiteLemmaLexicon _exLexicon;
	IEditableLiteLemmaLexicon _userLexicon;

	/// <summary>
	/// Each field is nulled after disposal, so a later call through ?. gets an empty result, and a
	/// second Dispose touches nothing.
	/// </summary>
	public void Dispose()
	{
		_mainLexicon?.Dispose();
		_mainLexicon = null;

		_exLexicon?.Dispose();
		_exLexicon = null;

		_userLexicon?.Dispose();
		_userLexicon = null;

		IsDisposed = true;
	}

	public bool IsDisposed { get; private set; }

	public string ShortName => _mainLexicon?.ShortName ?? string.Empty;

	public string Name => _mainLexicon?.Name ?? string.Empty;

	public string Title
	{
		get => _mainLexicon?.Title ?? string.Empty;
		// The setter is silently ignored once main is null, for example after Dispose.
		set
		{
			if (_mainLexicon == null)
			{
				return;
			}

			_mainLexicon.Title = value;
		}
	}

	public string FromLangTag => _mainLexicon?.FromLangTag ?? string.Empty;

	public string ToLangTag => _mainLexicon?.ToLangTag ?? string.Empty;

	public HtmlResult LookupHtmlResult(string searchString, string langCode = null)
	{
		// User is asked first, so its entries take precedence over main and ex for the same
		// search.
		var result = _userLexicon?.LookupHtmlResult(searchString, langCode);
		if (result == null || result.IsEmpty)
		{
			result = _mainLexicon?.LookupHtmlResult(searchString, langCode);
		}
		if (result == null || result.IsEmpty)
		{
			result = _exLexicon?.LookupHtmlResult(searchString, langCode);
		}

		return result ?? HtmlResult.Empty;
	}

	public TextResult LookupTextResult(string searchString, string langCode = null)
	{
		var result = _userLexicon?.LookupTextResult(searchString, langCode);
		if (result == null || result.IsEmpty())
		{
			result = _mainLexicon?.LookupTextResult(searchString, langCode);
		}
		if (result == null || result.IsEmpty())
		{
			result = _exLexicon?.LookupTextResult(searchString, langCode);
		}

		return result ?? TextResult.Empty;
	}

	public LiteLemmaEntity Lookup(string searchString)
	{
		var entity = _userLexicon?.Lookup(searchString);
		if (entity == null || entity.IsEmpty)
		{
			entity = _mainLexicon?.Lookup(searchString);
		}
		if (entity == null || entity.IsEmpty)
		{
			entity = _exLexicon?.Lookup(searchString);
		}

		return entity ?? LiteLemmaEntity.Empty;
	}

	public IReadOnlyDictionary<string, LiteLemmaEntity> BatchLookup(IReadOnlyList<string> keys)
	{
		// For keys [a, b, c], if user returns a, then main is asked for [b, c], and if it returns
		// b, ex is asked for [c]. Except also drops repeated input keys.
		var userDict = _userLexicon?.BatchLookup(keys) ?? new Dictionary<string, LiteLemmaEntity>();

		var keys2 = keys.Except(userDict.Keys).ToList();
		var mainDict = _mainLexicon?.BatchLookup(keys2) ?? new Dictionary<string, LiteLemmaEntity>();

		var keys3 = keys2.Except(mainDict.Keys).ToList();
		var exDict = _exLexicon?.BatchLookup(keys3) ?? new Dictionary<string, LiteLemmaEntity>();

		// If a key appears in more than one dictionary, GroupBy with Last keeps the value from the
		// later lexicon in user, main, ex order.
		return userDict.Concat(mainDict).Concat(exDict)
			.GroupBy(p => p.Key)
			.ToDictionary(g => g.Key, g => g.Last().Value);
	}

	/// <summary>
	/// Unlike the single lookups, this one collects matches from all three lexicons in user, main,
	/// ex order and keeps duplicates.
	/// </summary>
	public IReadOnlyList<LiteLemmaEntity> LookupByRefId(string refId)
	{
		var lst = new List<LiteLemmaEntity>();
		var entities = _userLexicon?.LookupByRefId(refId);
		if(entities != null)
			lst.AddRange(entities);

		entities = _mainLexicon?.LookupByRefId(refId);
		if(entities != null)
			lst.AddRange(entities);

		entities = _exLexicon?.LookupByRefId(refId);
		if(entities != null)
			lst.AddRange(entities);
		return lst;
	}

	public LiteLemmaEntity LookupById(string id)
	{
		var entity = _userLexicon?.LookupById(id);
		if (entity == null || entity.IsEmpty)
		{
			entity = _mainLexicon?.LookupById(id);
		}
		if (entity == null || entity.IsEmpty)
		{
			entity = _exLexicon?.LookupById(id);
		}

		return entity ?? LiteLemmaEntity.Empty;
	}

	public LiteLemmaEntity LookupByIid(long iid)
	{
		var entity = _userLexicon?.LookupByIid(iid);
		if (entity == null || entity.IsEmpty)
		{
			entity = _mainLexicon?.LookupByIid(iid);
		}
		if (entity == null || entity.IsEmpty)
		{
			entity = _exLexicon?.LookupByIid(iid);
		}

		return entity ?? LiteLemmaEntity.Empty;
	}

	/// <summary>
	/// Same staged narrowing and merge as BatchLookup, applied to ids.
	/// </summary>
	public IReadOnlyDictionary<string, LiteLemmaEntity> BatchLookupIds(IReadOnlyList<string> ids)
	{
		var userDict = _userLexicon?.BatchLookupIds(ids) ?? new Dictionary<string, LiteLemmaEntity>();

		var ids2 = ids.Except(userDict.Keys).ToList();
		var mainDict = _mainLexicon?.BatchLookupIds(ids2) ?? new Dictionary<string, LiteLemmaEntity>();

		var ids3 = ids2.Except(mainDict.Keys).ToList();
		var exDict = _exLexicon?.BatchLookupIds(ids3) ?? new Dictionary<string, LiteLemmaEntity>();

		return userDict.Concat(mainDict).Concat(exDict)
			.GroupBy(p => p.Key)
			.ToDictionary(g => g.Key, g => g.Last().Value);
	}

	public LiteLemmaEntity LookupWithMorph(string word)
	{
		var entity = _userLexicon?.LookupWithMorph(word);
		if (entity == null || entity.IsEmpty)
		{
			entity = _mainLexicon?.LookupWithMorph(word);
		}
		if (entity == null || entity.IsEmpty)
		{
			entity = _exLexicon?.LookupWithMorph(word);
		}

		return entity ?? LiteLemmaEntity.Empty;
	}

	public IReadOnlyList<LiteLemmaEntity> SampleByMaxFreqRank(int maxFreqRank, int limit)
	{
		// Samples come only from main.
		return _mainLexicon.SampleByMaxFreqRank(maxFreqRank, limit);
	}

	/// <summary>
	/// Creates and updates go to the ex lexicon, and the result is Empty when ex is null.
	/// </summary>
	public LiteLemmaEntity CreateOrUpdate(LiteLemmaEntity entity)
	{
		return CreateOrUpdateInCacheDict(entity);
	}

	public IReadOnlyList<LiteLemmaEntity> BatchCreateOrUpdate(IEnumerable<LiteLemmaEntity> entities)
	{
		return BatchCreateOrUpdateInCacheDict(entities);
	}

	public LiteLemmaEntity CreateOrUpdateInCacheDict(LiteLemmaEntity entity)
	{
		return _exLexicon?.CreateOrUpdate(entity) ?? LiteLemmaEntity.Empty;
	}

	/// <summary>
	/// This is the only single-entity path that writes to the user lexicon.
	/// </summary>
	public LiteLemmaEntity CreateOrUpdateInUserDict(LiteLemmaEntity entity)
	{
		return _userLexicon?.CreateOrUpdate(entity) ?? LiteLemmaEntity.Empty;
	}

	public IReadOnlyList<LiteLemmaEntity> BatchCreateOrUpdateInCacheDict(IEnumerable<LiteLemmaEntity> entities)
	{
		return _exLexicon?.BatchCreateOrUpdate(entities) ?? Array.Empty<LiteLemmaEntity>();
	}

	public IReadOnlyList<LiteLemmaEntity> BatchCreateOrUpdateInUserDict(IEnumerable<LiteLemmaEntity> entities)
	{
		return _userLexicon?.BatchCreateOrUpdate(entities) ?? Array.Empty<LiteLemmaEntity>();
	}
}
