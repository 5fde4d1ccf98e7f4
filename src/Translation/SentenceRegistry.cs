/*
 * Tracks per-sentence translation progress in memory, one mutable entry per (content, sentence id,
 * source language, target language) tuple, all guarded by one lock. Entries move from
 * NotTranslated to InFlight when a request takes them, then to Completed with a translation or to
 * Failed with a growing fail count. ResetInFlight and Invalidate move them back to NotTranslated,
 * and InvalidateAll drops them. State-changing methods create a missing entry first, so they
 * accept sentences never registered, and the query methods read this state to decide what still
 * needs sending and what can be served at once.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace IxvoNo.Translation;

/// <summary>
/// 単一句の翻訳状態を管理するレジストリ。
/// keyed by (ContentId, SentenceId, SourceLang, TargetLang)
/// </summary>
public sealed class SentenceRegistry
{
    /// <summary>
    /// Tuple keys compare each string ordinally, so ids and language codes must match exactly, case
    /// included; two sentences sharing an Id under the same content and language pair share one
    /// entry.
    /// </summary>
    private readonly Dictionary<(string ContentId, string SentenceId, string Src, string Tgt), SentenceEntry> _entries = new();
    /// <summary>
    /// Every read and write of _entries and of entry fields goes through this single lock,
    /// including the mutations made after GetOrRegister returns.
    /// </summary>
    private readonly object _lock = new();

    /// <summary>
    /// 句を登録する (既存なら何もしない)。
    /// </summary>
    public void Register(string contentId, SentenceInfo sentence, string sourceLang, string targetLang)
    {
        var key = MakeKey(contentId, sentence, sourceLang, targetLang);
        lock (_lock)
        {
            // TryAdd leaves an existing entry untouched, so registering again never resets a
            // Completed or Failed status.
            _entries.TryAdd(key, new SentenceEntry(sentence));
        }
    }

    /// <summary>
    /// (ContentId, SentenceId, Src, Tgt) に対応する SentenceEntry を取得する。
    /// </summary>
    public SentenceEntry? Get(string contentId, SentenceInfo sentence, string sourceLang, string targetLang)
    {
        var key = MakeKey(contentId, sentence, sourceLang, targetLang);
        lock (_lock)
        {
            return _entries.GetValueOrDefault(key);
        }
    }

    // -------------------------------------------------------------------------
    // 状態遷移メソッド
    // -------------------------------------------------------------------------

    /// <summary>
    /// 句を InFlight に遷移させ、リクエスト ID を紐づける。
    /// </summary>
    public void MarkInFlight(string contentId, SentenceInfo sentence, string sourceLang, string targetLang, string requestId)
    {
        var entry = GetOrRegister(contentId, sentence, sourceLang, targetLang);
        lock (_lock)
        {
            entry.Status = SentenceStatus.InFlight;
            // The request id lets ResetInFlight later find exactly the entries this request took.
            entry.RequestId = requestId;
        }
    }

    /// <summary>
    /// 句を Completed に遷移させ、訳文を記録する。
    /// </summary>
    public void MarkCompleted(string contentId, SentenceInfo sentence, string sourceLang, string targetLang, string translation)
    {
        var entry = GetOrRegister(contentId, sentence, sourceLang, targetLang);
        lock (_lock)
        {
            entry.Status = SentenceStatus.Completed;
            entry.Translation = translation;
            // Completion discards any streamed preview and detaches the request id; the final
            // translation replaces both.
            entry.PartialPreview = null;
            entry.RequestId = null;
        }
    }

    /// <summary>
    /// 句を Failed に遷移させ、FailCount をインクリメントする。
    /// </summary>
    public void MarkFailed(string contentId, SentenceInfo sentence, string sourceLang, string targetLang)
    {
        var entry = GetOrRegister(contentId, sentence, sourceLang, targetLang);
        lock (_lock)
        {
            entry.Status = SentenceStatus.Failed;
            // FailCount only grows here and returns to zero only in Invalidate;
            // FilterNeedTranslation compares it with maxRetries to stop retrying.
            entry.FailCount++;
            entry.RequestId = null;
        }
    }

    /// <summary>
    /// partial preview テキストを更新する。
    /// </summary>
    public void UpdatePartialPreview(string contentId, SentenceInfo sentence, string sourceLang, string targetLang, string preview)
    {
        var entry = GetOrRegister(contentId, sentence, sourceLang, targetLang);
        lock (_lock)
        {
            // Only the preview text changes; the status is left as it is.
            entry.PartialPreview = preview;
        }
    }

    // -------------------------------------------------------------------------
    // クエリメソッド
    // -------------------------------------------------------------------------

    /// <summary>
    /// 未翻訳 (NotTranslated / Failed でリトライ上限未満) の句一覧を返す。
    /// 登録されていない句は NotTranslated として登録して含める。
    /// </summary>
    public List<SentenceInfo> FilterNeedTranslation(string contentId, IEnumerable<SentenceInfo> sentences, string sourceLang, string targetLang, int maxRetries = 3)
    {
        // Results keep input order. Example with maxRetries 3: an entry that failed twice
        // (FailCount 2) is returned, one that failed three times is not, and InFlight or Completed
        // entries are never returned, so a second call does not resend sentences already in
        // flight.
        var result = new List<SentenceInfo>();
        lock (_lock)
        {
            foreach (var s in sentences)
            {
                var key = MakeKey(contentId, s, sourceLang, targetLang);
                if (!_entries.TryGetValue(key, out var entry))
                {
                    // 未登録も NotTranslated として返す
                    entry = new SentenceEntry(s);
                    // Unseen sentences are stored here as a side effect, so later MarkInFlight
                    // calls find an existing entry.
                    _entries[key] = entry;
                }

                var status = entry.Status;
                if (status == SentenceStatus.NotTranslated)
                {
                    result.Add(s);
                }
                else if (status == SentenceStatus.Failed && entry.FailCount < maxRetries)
                {
                    result.Add(s);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 完了済み (Completed) の句の翻訳結果辞書: key=SentenceId, value=Translation。
    /// </summary>
    public Dictionary<string, string> GetCompletedTranslations(string contentId, IEnumerable<SentenceInfo> sentences, string sourceLang, string targetLang)
    {
        var result = new Dictionary<string, string>(StringComparer.Ordinal);
        lock (_lock)
        {
            foreach (var s in sentences)
            {
                var key = MakeKey(contentId, s, sourceLang, targetLang);
                // Unregistered sentences and Completed entries with a null translation are
                // skipped; unlike FilterNeedTranslation, this never adds entries.
                if (_entries.TryGetValue(key, out var entry)
                    && entry.Status == SentenceStatus.Completed
                    && entry.Translation is not null)
                {
                    // Keyed by sentence id; if the input repeats an id, the same entry's
                    // translation is simply written again.
                    result[s.Id] = entry.Translation;
                }
            }
        }
        return result;
    }

    // -------------------------------------------------------------------------
    // リセット / 無効化
    // -------------------------------------------------------------------------

    /// <summary>
    /// 指定 RequestId に紐づく InFlight エントリを NotTranslated に戻す。
    /// </summary>
    public void ResetInFlight(string requestId)
    {
        lock (_lock)
        {
            // Scans every entry across all contents; entries from this request that are already
            // Completed or Failed keep their state because the status check fails.
            foreach (var entry in _entries.Values)
            {
                if (entry.Status == SentenceStatus.InFlight && entry.RequestId == requestId)
                {
                    entry.Status = SentenceStatus.NotTranslated;
                    entry.RequestId = null;
                    entry.PartialPreview = null;
                }
            }
        }
    }

    /// <summary>
    /// 指定句のエントリを NotTranslated にリセットして再翻訳可能にする。
    /// </summary>
    public void Invalidate(string contentId, SentenceInfo sentence, string sourceLang, string targetLang)
    {
        var key = MakeKey(contentId, sentence, sourceLang, targetLang);
        lock (_lock)
        {
            if (_entries.TryGetValue(key, out var entry))
            {
                entry.Status = SentenceStatus.NotTranslated;
                // Unlike ResetInFlight, this also clears the stored translation and the fail
                // count, so retries start again from zero; an unregistered sentence stays
                // unregistered.
                entry.Translation = null;
                entry.PartialPreview = null;
                entry.RequestId = null;
                entry.FailCount = 0;
            }
        }
    }

    /// <summary>
    /// 指定コンテンツ・言語ペアの全エントリを削除する。
    /// </summary>
    public void InvalidateAll(string contentId, string sourceLang, string targetLang)
    {
        lock (_lock)
        {
            // Keys are copied into a list first because removing from a Dictionary while
            // enumerating its Keys throws.
            var keysToRemove = _entries.Keys
                .Where(k => k.ContentId == contentId && k.Src == sourceLang && k.Tgt == targetLang)
                .ToList();
            foreach (var k in keysToRemove)
            {
                _entries.Remove(k);
            }
        }
    }

    // -------------------------------------------------------------------------
    // 内部ヘルパー
    // -------------------------------------------------------------------------

    private SentenceEntry GetOrRegister(string contentId, SentenceInfo sentence, string sourceLang, string targetLang)
    {
        var key = MakeKey(contentId, sentence, sourceLang, targetLang);
        lock (_lock)
        {
            // Creating a NotTranslated entry when one is missing lets each state-transition method
            // target sentences never passed to Register.
            if (!_entries.TryGetValue(key, out var entry))
            {
                entry = new SentenceEntry(sentence);
                _entries[key] = entry;
            }
            return entry;
        }
    }

    /// <summary>
    /// Only the sentence Id enters the key; other SentenceInfo fields do not affect lookup.
    /// </summary>
    private static (string ContentId, string SentenceId, string Src, string Tgt) MakeKey(
        string contentId, SentenceInfo s, string src, string tgt)
        => (contentId, s.Id, src, tgt);
}
