/*
 * Serves a translation request from what is already known and sends only the rest to AIWorker. A
 * run loads matching disk-cache entries into the registry as Completed, asks the registry which
 * sentences still need work, and delivers every completed translation through onSentenceReady. It
 * then marks the remainder InFlight under a fresh request id and streams worker results, each
 * marked Completed, saved to the disk cache and delivered. Sentences the worker reports missing
 * become Failed, and any exception returns this request's InFlight entries to NotTranslated.
 */
using System.Diagnostics;
using IxvoNo.Translation;

namespace IxvoNo.Translation;

public sealed class TranslationCoordinator
{
    private readonly AIWorker _worker;
    private readonly ITranslationCache? _cache;
    /// <summary>
    /// Registry state belongs to this coordinator instance; only the optional cache is shared
    /// beyond it.
    /// </summary>
    private readonly SentenceRegistry _registry = new();

    public TranslationCoordinator(HttpClient http, ITranslationCache? cache = null)
    {
        _worker = new AIWorker(http);
        _cache = cache;
    }

    /// <summary>
    /// 句リストを翻訳する。既存キャッシュは即時配信し、残りを AIWorker に渡す。
    /// </summary>
    public async Task TranslateAsync(
        TranslationRequest request,
        Func<SentenceInfo, string, Task> onSentenceReady,
        Func<SentenceInfo, string, Task>? onPartialPreview = null,
        Func<TranslationError, Task>? onError = null,
        Action<IReadOnlyList<SentenceInfo>>? onApiSubmit = null,
        CancellationToken ct = default)
    {
        // A missing or whitespace key ends the call before any cache or registry work; with no
        // onError handler the return is silent.
        if (string.IsNullOrWhiteSpace(request.ApiKey))
        {
            if (onError is not null) await onError(new TranslationError(TranslationErrorKind.ApiKeyMissing, "API Key is not configured."));
            return;
        }

        var cid = request.ContentId;

        // ディスクキャッシュを読み込み、該当する句を Register して Completed にする
        if (_cache is not null)
        {
            // Cached ids with no matching sentence in the request are ignored by the null check
            // below.
            foreach (var (id, translation) in await _cache.LoadAsync(cid, request.Sentences.Select(s => s.Id).ToList(), request.SourceLang, request.TargetLang, ct))
            {
                var sentence = request.Sentences.Find(s => s.Id == id);
                if (sentence is not null)
                {
                    _registry.Register(cid, sentence, request.SourceLang, request.TargetLang);
                    // ディスクから読んだ内容を Registry の Memory キャッシュに同期 (再確認も Completed 扱いにする)
                    _registry.MarkCompleted(cid, sentence, request.SourceLang, request.TargetLang, translation);
                }
            }
        }

        // 処理対象からインメモリ完了分を除外
        var needTranslation = _registry.FilterNeedTranslation(cid, request.Sentences, request.SourceLang, request.TargetLang);

        // Completed 済みの句を即時 onSentenceReady で配信
        var cached = _registry.GetCompletedTranslations(cid, request.Sentences, request.SourceLang, request.TargetLang);
        // Delivers every Completed sentence of the request, both those just loaded from disk and
        // those finished by earlier calls, before any API work starts.
        foreach (var (id, translation) in cached)
        {
            var sentence = request.Sentences.Find(s => s.Id == id);
            if (sentence is not null)
                await onSentenceReady(sentence, translation);
        }

        // API に送る直前に、送信対象の句を通知する
        onApiSubmit?.Invoke(needTranslation);

        // onApiSubmit has already run, even with an empty list, so callers learn when nothing will
        // be sent.
        if (needTranslation.Count == 0)
            return;

        // リクエスト ID を払い出して InFlight マーク
        var requestId = Guid.NewGuid().ToString("N");
        // The 32-hex-digit id ties these InFlight entries to this call, so the catch blocks reset
        // only them.
        foreach (var sentence in needTranslation)
            _registry.MarkInFlight(cid, sentence, request.SourceLang, request.TargetLang, requestId);

        var apiSw = Stopwatch.StartNew();
        // Captured by the result callback so the elapsed time is logged only for the first API
        // result.
        bool firstApiResult = true;

        try
        {
            // AIWorker に remaining を渡す（AIWorker 自体はキャッシュを見ない）
            var result = await _worker.TranslateAsync(
                needTranslation,
                request.SourceLang,
                request.TargetLang,
                request.ApiKey,
                async (sentence, translation) =>
                {
                    if (firstApiResult)
                    {
                        Console.WriteLine($"[Coordinator] T+{apiSw.ElapsedMilliseconds}ms: first API sentence ready: {sentence.Id}");
                        firstApiResult = false;
                    }
                    // 完了エントリを更新
                    _registry.MarkCompleted(cid, sentence, request.SourceLang, request.TargetLang, translation);

                    // ディスク保存
                    if (_cache is not null)
                    {
                        // Any exception from the save is swallowed, so the delivery below still
                        // happens and the entry stays Completed.
                        try { await _cache.SaveAsync(cid, sentence.Id, request.SourceLang, request.TargetLang, translation, ct); } catch { }
                    }

                    await onSentenceReady(sentence, translation);
                },
                onPartialPreview is not null
                    ? async (sentence, partial) =>
                    {
                        // The preview is recorded before the caller's handler runs; without a
                        // handler, null is passed and previews are not recorded at all.
                        _registry.UpdatePartialPreview(cid, sentence, request.SourceLang, request.TargetLang, partial);
                        await onPartialPreview(sentence, partial);
                    }
                    : null,
                request.Endpoint,
                request.Model,
                ct);

            // 訳文が返らなかった句 → Failed としてマーク
            foreach (var missing in result.Missing)
                _registry.MarkFailed(cid, missing, request.SourceLang, request.TargetLang);
        }
        catch (OperationCanceledException)
        {
            // キャンセル時は InFlight → NotTranslated にリセットして再スローする
            _registry.ResetInFlight(requestId);
            // Rethrown after the reset so cancellation reaches the caller; unlike the other
            // failures it is not reported through onError.
            throw;
        }
        catch (HttpRequestException ex)
        {
            // Resetting instead of marking Failed means network errors do not count toward the
            // retry limit, and the sentences are offered again on the next call.
            _registry.ResetInFlight(requestId);
            if (onError is not null) await onError(new TranslationError(TranslationErrorKind.NetworkError, ex.Message));
        }
        catch (Exception ex)
        {
            _registry.ResetInFlight(requestId);
            // Any other exception is reported as Unknown with its message and not rethrown.
            if (onError is not null) await onError(new TranslationError(TranslationErrorKind.Unknown, ex.Message));
        }
    }

    /// <summary>
    /// 完了済み(Completed) の句の翻訳結果辞書を返す。
    /// </summary>
    public Dictionary<string, string> GetCachedTranslations(
        string contentId,
        IEnumerable<SentenceInfo> sentences,
        string sourceLang,
        string targetLang)
        => _registry.GetCompletedTranslations(contentId, sentences, sourceLang, targetLang);

    /// <summary>
    /// 指定句のキャッシュを無効化し、NotTranslated にリセットして再翻訳を可能にする。
    /// </summary>
    public async Task InvalidateCacheAsync(
        string contentId,
        string sourceLang,
        string targetLang,
        IEnumerable<SentenceInfo>? sentences = null)
    {
        // With null sentences nothing is invalidated, neither in memory nor on disk.
        if (sentences is not null)
        {
            // Materialized once because the sequence is read twice, for the registry and for the
            // id list.
            var sentenceList = sentences.ToList();
            foreach (var s in sentenceList)
            {
                _registry.Invalidate(contentId, s, sourceLang, targetLang);
            }

            if (_cache is not null)
            {
                var ids = sentenceList.Select(s => s.Id).ToList();
                try
                {
                    // Registry entries are already reset at this point; a failure here is
                    // swallowed, and no cancellation token is passed.
                    await _cache.InvalidateAsync(contentId, ids, sourceLang, targetLang);
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// コンテンツ・言語ペアの全キャッシュを無効化し、再翻訳を可能にする。
    /// </summary>
    public async Task InvalidateAllCacheAsync(string contentId, string sourceLang, string targetLang, CancellationToken ct = default)
    {
        // Entries are removed rather than reset; later calls recreate them as NotTranslated.
        _registry.InvalidateAll(contentId, sourceLang, targetLang);

        if (_cache is not null)
        {
            try
            {
                await _cache.InvalidateAllAsync(contentId, sourceLang, targetLang, ct);
            }
            catch { }
        }
    }

    // 同期バリアント（既存呼出互換）
    public void InvalidateCache(string contentId, string sourceLang, string targetLang, IEnumerable<SentenceInfo>? sentences = null)
    {
        // Touches only the in-memory registry; disk-cache entries remain and come back as
        // Completed on the next TranslateAsync.
        if (sentences is not null)
        {
            foreach (var s in sentences)
            {
                _registry.Invalidate(contentId, s, sourceLang, targetLang);
            }
        }
    }

    public void InvalidateAllCache(string contentId, string sourceLang, string targetLang)
    {
        // Same as InvalidateAllCacheAsync but leaves the disk cache untouched.
        _registry.InvalidateAll(contentId, sourceLang, targetLang);
    }
}
