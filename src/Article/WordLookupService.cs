/*
 * Resolves a batch of words to dictionary entries by trying three sources in turn: a lookup cache,
 * the offline lexicons, and then an AI word translator for whatever is left. LookupAsync
 * normalizes and de-duplicates the words. It then passes one shared unresolved set, plus shared
 * result, partial-fallback and upgrade collections, through the cache and lexicon steps, and each
 * step removes the words it settles. Lexicon and AI hits are written back to the cache when one is
 * present. Words still unresolved at the end either take a stored lower-detail partial, if the
 * request allows it, or are reported as missing.
 */
using IxvoNo.Lexicon;

namespace IxvoNo.Article;

public sealed class WordLookupService
{
    /// <summary>
    /// Builds a translator for each AI batch from options derived from the request.
    /// </summary>
    private readonly IWordTranslatorFactory _wordTranslatorFactory;
    /// <summary>
    /// Searched in list order by TryLookupOffline, where the first lexicon that matches the
    /// languages and yields definitions wins; it is empty when none are supplied, so the offline
    /// step then finds nothing.
    /// </summary>
    private readonly IReadOnlyList<ILiteralLexicon> _lexicons;
    /// <summary>
    /// Optional; when null, both the cache read and every write-back are skipped.
    /// </summary>
    private readonly IWordLookupCache? _cache;
    private readonly WordLookupServiceOptions _options;

    public WordLookupService(
        IWordTranslatorFactory wordTranslatorFactory,
        IEnumerable<ILiteralLexicon>? lexicons = null,
        IWordLookupCache? cache = null,
        WordLookupServiceOptions? options = null)
    {
        _wordTranslatorFactory = wordTranslatorFactory;
        // The sequence is copied into a list once, so repeated offline lookups don't enumerate the
        // caller's sequence again.
        _lexicons = lexicons?.ToList() ?? new List<ILiteralLexicon>();
        _cache = cache;
        _options = options ?? WordLookupServiceOptions.Default;
    }

    public async Task<WordLookupBatchResult> LookupAsync(WordLookupRequest request, CancellationToken ct = default)
    {
        // Trims and lower-cases each word, drops blank ones and removes duplicates; for example ["
        // Cat", "cat ", ""] becomes ["cat"].
        var normalizedWords = request.Words
            .Select(NormalizeWord)
            .Where(word => !string.IsNullOrWhiteSpace(word))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        // When nothing usable remains, an empty result is returned without touching the cache, the
        // lexicons or the AI.
        if (normalizedWords.Count == 0)
        {
            return new WordLookupBatchResult();
        }

        // Every collection compares keys ignoring case, so keys from cache records, lexicons and
        // AI entries line up with the normalized words.
        var results = new Dictionary<string, WordLookupResult>(StringComparer.OrdinalIgnoreCase);
        var missing = new List<string>();
        var upgradeRequired = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Starts with every normalized word, and each stage removes the words it settles, so later
        // stages only see what earlier ones could not answer.
        var unresolved = new HashSet<string>(normalizedWords, StringComparer.OrdinalIgnoreCase);
        // Holds lower-detail results kept aside for non-Light requests; they are used only if no
        // later stage produces a proper result.
        var fallbackPartials = new Dictionary<string, WordLookupResult>(StringComparer.OrdinalIgnoreCase);

        // Order matters: the cache goes first so stored results avoid lexicon and AI work, and the
        // lexicon goes second so only words it cannot answer reach the AI.
        await LoadFromCacheAsync(request, unresolved, results, fallbackPartials, upgradeRequired, ct);

        await LoadFromLexiconAsync(request, unresolved, results, fallbackPartials, upgradeRequired, ct);

        // The AI step runs only when it is enabled, a non-blank key is present and words remain.
        if (request.EnableAi && !string.IsNullOrWhiteSpace(request.ApiKey) && unresolved.Count > 0)
        {
            var aiResults = await LoadFromAiAsync(request, unresolved, ct);
            foreach (var pair in aiResults)
            {
                // Keys come from the words the model returned, normalized; removing a key that was
                // not unresolved has no effect.
                results[pair.Key] = pair.Value;
                unresolved.Remove(pair.Key);
                // An AI result replaces any partial kept from the cache or the lexicon step.
                fallbackPartials.Remove(pair.Key);
            }
        }

        foreach (var word in unresolved)
        {
            // A partial is used only if the request allows it, and the word is then also flagged
            // for upgrade; otherwise the word is reported missing even when a partial exists.
            if (fallbackPartials.TryGetValue(word, out var partialResult) && request.AllowsPartialFallback)
            {
                results[word] = partialResult;
                upgradeRequired.Add(word);
                continue;
            }

            missing.Add(word);
        }

        return new WordLookupBatchResult
        {
            Results = results,
            MissingWords = missing,
            UpgradeRequiredWords = upgradeRequired.OrderBy(word => word, StringComparer.OrdinalIgnoreCase).ToArray()
        };
    }

    /// <summary>
    /// Reads the cached records for the unresolved words under the request's languages, provider
    /// and model, and settles each word that has a candidate acceptable for the requested detail
    /// level. For a non-Light request, a word with only Light candidates gets a partial kept aside
    /// instead and stays unresolved.
    /// </summary>
    private async Task LoadFromCacheAsync(
        WordLookupRequest request,
        HashSet<string> unresolved,
        IDictionary<string, WordLookupResult> results,
        IDictionary<string, WordLookupResult> fallbackPartials,
        ISet<string> upgradeRequired,
        CancellationToken ct)
    {
        if (_cache == null || unresolved.Count == 0)
        {
            return;
        }

        var cacheRecords = await _cache.LoadAsync(unresolved.ToArray(), request.SourceLang, request.TargetLang, request.ProviderId, request.Model, ct);
        // Groups records by word key, since the cache may return several records for one word at
        // different detail levels.
        var grouped = cacheRecords
            .GroupBy(record => record.Result.WordKey, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.Select(record => record.Result).ToList(), StringComparer.OrdinalIgnoreCase);

        // Iterates a copy because unresolved is modified inside the loop.
        foreach (var key in unresolved.ToArray())
        {
            if (!grouped.TryGetValue(key, out var candidates))
            {
                continue;
            }

            var bestMatch = SelectBestCandidate(candidates, request.RequestedDetailLevel);
            if (bestMatch == null)
            {
                var partialMatch = SelectPartialCandidate(candidates, request.RequestedDetailLevel);
                if (partialMatch != null)
                {
                    fallbackPartials[key] = partialMatch with
                    {
                        Source = WordLookupSource.Cache,
                        NeedsUpgrade = true
                    };
                }
                continue;
            }

            var needsUpgrade = request.RequestedDetailLevel == WordLookupDetailLevel.Full && bestMatch.DetailLevel == WordLookupDetailLevel.Light;
            // Source is set here because records are stored with Source Unknown by
            // BuildCacheRecord.
            results[key] = bestMatch with
            {
                Source = WordLookupSource.Cache,
                NeedsUpgrade = needsUpgrade
            };

            unresolved.Remove(key);
            if (needsUpgrade)
            {
                upgradeRequired.Add(key);
            }
        }
    }

    /// <summary>
    /// Looks up each unresolved word in the offline lexicons, whose results are always Light. For a
    /// Light request a hit settles the word; for any other level the hit is only kept as an
    /// upgradeable partial, and the word stays unresolved for the AI step.
    /// </summary>
    private async Task LoadFromLexiconAsync(
        WordLookupRequest request,
        HashSet<string> unresolved,
        IDictionary<string, WordLookupResult> results,
        IDictionary<string, WordLookupResult> fallbackPartials,
        ISet<string> upgradeRequired,
        CancellationToken ct)
    {
        if (!request.EnableOfflineLexicon || unresolved.Count == 0)
        {
            return;
        }

        var offlineCacheRecords = new List<WordLookupCacheRecord>();
        foreach (var key in unresolved.ToArray())
        {
            var result = TryLookupOffline(key, request.SourceLang, request.TargetLang);
            if (result == null)
            {
                continue;
            }

            // Every lexicon hit is queued for the cache, whether or not it settles the word, so a
            // later request can find it in the cache step.
            offlineCacheRecords.Add(BuildCacheRecord(request.ProviderId, request.Model, request.SourceLang, request.TargetLang, result));
            if (request.RequestedDetailLevel == WordLookupDetailLevel.Light)
            {
                results[key] = result with { Source = WordLookupSource.Lexicon, NeedsUpgrade = false };
                unresolved.Remove(key);
                continue;
            }

            // TryAdd keeps a partial already found in the cache step rather than replacing it with
            // the lexicon one.
            fallbackPartials.TryAdd(key, result with
            {
                Source = WordLookupSource.Lexicon,
                NeedsUpgrade = true
            });
        }

        if (_cache != null && offlineCacheRecords.Count > 0)
        {
            await _cache.SaveAsync(offlineCacheRecords, ct);
        }
    }

    /// <summary>
    /// Sends the words to the translator in batches of at most MaxWordsPerAiBatch, maps each
    /// returned entry, and saves all mapped results to the cache in one call at the end. With the
    /// default of 256, 600 words go as batches of 256, 256 and 88.
    /// </summary>
    private async Task<Dictionary<string, WordLookupResult>> LoadFromAiAsync(
        WordLookupRequest request,
        IEnumerable<string> words,
        CancellationToken ct)
    {
        var results = new Dictionary<string, WordLookupResult>(StringComparer.OrdinalIgnoreCase);
        var recordsToSave = new List<WordLookupCacheRecord>();

        foreach (var batch in BatchWords(words.ToList(), _options.MaxWordsPerAiBatch))
        {
            // A new translator is created for each batch, with the same options.
            var translationResult = await _wordTranslatorFactory.Create(BuildAiOptions(request)).TranslateAsync(batch, ct);
            // A null translator result is treated as no entries.
            foreach (var entry in translationResult ?? Array.Empty<MlWord>())
            {
                var mapped = MapAiResult(entry, request.RequestedDetailLevel);
                // Entries whose word normalizes to blank are skipped, since they have no key to
                // store under.
                if (string.IsNullOrWhiteSpace(mapped.WordKey))
                {
                    continue;
                }

                // A later entry for the same key overwrites an earlier one.
                results[mapped.WordKey] = mapped;
                recordsToSave.Add(BuildCacheRecord(request.ProviderId, request.Model, request.SourceLang, request.TargetLang, mapped));
            }
        }

        if (_cache != null && recordsToSave.Count > 0)
        {
            await _cache.SaveAsync(recordsToSave, ct);
        }

        return results;
    }

    /// <summary>
    /// Copies the request's provider, key, endpoint, model and languages into translator options
    /// with a single target language; a Light request sets the no-lemma, no-pos and no-IPA flags.
    /// </summary>
    private WordTranslatorLlmApiOptions BuildAiOptions(WordLookupRequest request)
    {
        return new WordTranslatorLlmApiOptions
        {
            ApiName = request.ProviderId,
            ApiKey = request.ApiKey ?? string.Empty,
            Endpoint = request.Endpoint,
            Model = request.Model,
            SourceLang = request.SourceLang,
            TargetLangs = new[] { request.TargetLang },
            NoLemma = request.RequestedDetailLevel == WordLookupDetailLevel.Light,
            NoPos = request.RequestedDetailLevel == WordLookupDetailLevel.Light,
            NoIpa = request.RequestedDetailLevel == WordLookupDetailLevel.Light
        };
    }

    /// <summary>
    /// Tries each lexicon in order and returns the first hit that has at least one definition, or
    /// null if there is none. Lexicons whose language tags don't match are skipped, and every
    /// result is marked Light.
    /// </summary>
    private WordLookupResult? TryLookupOffline(string word, string sourceLang, string targetLang)
    {
        foreach (var lexicon in _lexicons)
        {
            if (!MatchesLanguages(lexicon, sourceLang, targetLang))
            {
                continue;
            }

            // A lemma lexicon that finds nothing is passed over entirely; the plain text lookup
            // below runs only for lexicons that are not lemma lexicons.
            if (lexicon is ILiteLemmaLexicon liteLemmaLexicon)
            {
                var liteLemma = liteLemmaLexicon.LookupWithMorph(word);
                if (liteLemma == null || liteLemma.IsEmpty)
                {
                    continue;
                }

                var definitions = liteLemma.GetDefs();
                if (definitions.Count <= 0)
                {
                    continue;
                }

                return new WordLookupResult
                {
                    WordKey = NormalizeWord(word),
                    Headword = liteLemma.DisplayTitle,
                    Lemma = liteLemma.Key,
                    Pos = liteLemma.PosMultipleDefs?.FirstOrDefault()?.Pos,
                    Phonetic = liteLemma.PhoneticA,
                    Definitions = definitions,
                    ReferenceId = liteLemma.GetRefId(),
                    FrequencyRank = liteLemma.FreqRank,
                    IsProperNoun = liteLemma.IsProperNoun,
                    DetailLevel = WordLookupDetailLevel.Light,
                    Source = WordLookupSource.Lexicon
                };
            }

            var textResult = lexicon.LookupTextResult(word, null);
            if (textResult != null && textResult.Definitions.Count > 0)
            {
                return new WordLookupResult
                {
                    WordKey = NormalizeWord(word),
                    Headword = textResult.HeadWord,
                    Definitions = textResult.Definitions.ToArray(),
                    ReferenceId = NormalizeWord(word),
                    DetailLevel = WordLookupDetailLevel.Light,
                    Source = WordLookupSource.Lexicon
                };
            }
        }

        return null;
    }

    /// <summary>
    /// Splits the words into consecutive chunks of batchSize, with the last one shorter; 5 words at
    /// size 2 give [w0,w1], [w2,w3] and [w4]. A size of zero or less, or a list that already fits,
    /// yields the whole list as one batch, so an empty list still yields one empty batch.
    /// </summary>
    private static IEnumerable<IReadOnlyList<string>> BatchWords(IReadOnlyList<string> words, int batchSize)
    {
        if (batchSize <= 0 || words.Count <= batchSize)
        {
            yield return words.ToArray();
            yield break;
        }

        for (var index = 0; index < words.Count; index += batchSize)
        {
            var count = Math.Min(batchSize, words.Count - index);
            var batch = new string[count];
            for (var innerIndex = 0; innerIndex < count; innerIndex++)
            {
                batch[innerIndex] = words[index + innerIndex];
            }

            yield return batch;
        }
    }

    /// <summary>
    /// Blank lemma, pos and IPA become null, and every translation text becomes a definition. The
    /// detail level is the requested one, not derived from which fields came back.
    /// </summary>
    private static WordLookupResult MapAiResult(MlWord entry, WordLookupDetailLevel detailLevel)
    {
        // A null word normalizes to an empty key, which the caller skips; Headword then falls back
        // to that key.
        var normalizedWord = NormalizeWord(entry.Word);
        return new WordLookupResult
        {
            WordKey = normalizedWord,
            Headword = entry.Word ?? normalizedWord,
            Lemma = string.IsNullOrWhiteSpace(entry.Lemma) ? null : entry.Lemma,
            Pos = string.IsNullOrWhiteSpace(entry.Pos) ? null : entry.Pos,
            Phonetic = string.IsNullOrWhiteSpace(entry.Ipa) ? null : entry.Ipa,
            Definitions = entry.Translations.Select(translation => translation.Text).ToArray(),
            ReferenceId = normalizedWord,
            DetailLevel = detailLevel,
            Source = WordLookupSource.Ai
        };
    }

    /// <summary>
    /// Normalizes the lookup context (blank becomes null, otherwise trimmed and lower-cased) and
    /// clears Source and NeedsUpgrade from the result. Those two fields describe a single request,
    /// so the reader sets them again.
    /// </summary>
    private static WordLookupCacheRecord BuildCacheRecord(
        string? providerId,
        string? model,
        string sourceLang,
        string targetLang,
        WordLookupResult result)
    {
        return new WordLookupCacheRecord
        {
            ProviderId = NormalizeValue(providerId),
            Model = NormalizeValue(model),
            SourceLang = NormalizeValue(sourceLang),
            TargetLang = NormalizeValue(targetLang),
            Result = result with
            {
                WordKey = NormalizeWord(result.WordKey),
                Source = WordLookupSource.Unknown,
                NeedsUpgrade = false
            }
        };
    }

    /// <summary>
    /// A Full candidate always wins. For a Light request a Light candidate is accepted when no Full
    /// one exists, while for any other level only Full qualifies, so null tells the caller to try a
    /// partial.
    /// </summary>
    private static WordLookupResult? SelectBestCandidate(IReadOnlyList<WordLookupResult> candidates, WordLookupDetailLevel requestedDetail)
    {
        var fullMatch = candidates.FirstOrDefault(candidate => candidate.DetailLevel == WordLookupDetailLevel.Full);
        if (requestedDetail == WordLookupDetailLevel.Light)
        {
            return fullMatch ?? candidates.FirstOrDefault(candidate => candidate.DetailLevel == WordLookupDetailLevel.Light);
        }

        return fullMatch;
    }

    /// <summary>
    /// Only non-Light requests can use a partial, and it is the first Light candidate, which the
    /// caller keeps as an upgradeable fallback.
    /// </summary>
    private static WordLookupResult? SelectPartialCandidate(IReadOnlyList<WordLookupResult> candidates, WordLookupDetailLevel requestedDetail)
    {
        if (requestedDetail == WordLookupDetailLevel.Light)
        {
            return null;
        }

        return candidates.FirstOrDefault(candidate => candidate.DetailLevel == WordLookupDetailLevel.Light);
    }

    /// <summary>
    /// Compares only primary language subtags, ignoring case, and a lexicon with a blank tag
    /// accepts any language on that side. For example, a lexicon tagged en-US to zh_CN matches a
    /// request from EN to zh-TW, but a blank request language fails against a tagged lexicon.
    /// </summary>
    private static bool MatchesLanguages(ILiteralLexicon lexicon, string sourceLang, string targetLang)
    {
        var lexiconFrom = GetPrimaryLanguage(lexicon.FromLangTag);
        if (!string.IsNullOrWhiteSpace(lexiconFrom)
            && !string.Equals(lexiconFrom, GetPrimaryLanguage(sourceLang), StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var lexiconTo = GetPrimaryLanguage(lexicon.ToLangTag);
        if (!string.IsNullOrWhiteSpace(lexiconTo)
            && !string.Equals(lexiconTo, GetPrimaryLanguage(targetLang), StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the trimmed tag up to the first '-' or '_', or null when the tag is blank; a
    /// separator at position 0 keeps the whole trimmed tag, so "-x" stays "-x".
    /// </summary>
    private static string? GetPrimaryLanguage(string? language)
    {
        if (string.IsNullOrWhiteSpace(language))
        {
            return null;
        }

        var trimmed = language.Trim();
        var separatorIndex = trimmed.IndexOfAny(new[] { '-', '_' });
        return separatorIndex > 0 ? trimmed[..separatorIndex] : trimmed;
    }

    private static string NormalizeWord(string? word)
    {
        // Null becomes empty, and the invariant lower-casing keeps keys independent of the current
        // culture.
        return (word ?? string.Empty).Trim().ToLowerInvariant();
    }

    private static string? NormalizeValue(string? value)
    {
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim().ToLowerInvariant();
    }
}
