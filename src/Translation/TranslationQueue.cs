/*
 * Holds jobs under a lock and hands out the one with the smallest Priority value, taking the most
 * recently enqueued among equals. CreateBatches splits a sentence list into consecutive chunks.
 */
namespace IxvoNo.Translation;

public sealed class TranslationQueue
{
    private readonly List<(TranslationJob Job, long SeqNo)> _items = new();
    private readonly object _lock = new();
    private long _seq;

    public int Count { get { lock (_lock) return _items.Count; } }

    public void Enqueue(TranslationJob job)
    {
        lock (_lock) _items.Add((job, _seq++));
    }

    public TranslationJob? TryDequeue()
    {
        lock (_lock)
        {
            if (_items.Count == 0) return null;
            var best = 0;
            for (var i = 1; i < _items.Count; i++)
            {
                // Example: enqueue A (priority 1), B (priority 0), C (priority 0); C beats B on
                // its higher sequence number, so the order out is C, B, A.
                if (_items[i].Job.Priority < _items[best].Job.Priority ||
                    (_items[i].Job.Priority == _items[best].Job.Priority &&
                     _items[i].SeqNo > _items[best].SeqNo))
                    best = i;
            }
            var job = _items[best].Job;
            _items.RemoveAt(best);
            return job;
        }
    }

    public void Clear() { lock (_lock) _items.Clear(); }

    public void RemoveByRequestId(string requestId)
    {
        lock (_lock) _items.RemoveAll(x => x.Job.RequestId == requestId);
    }

    public static List<List<SentenceInfo>> CreateBatches(IReadOnlyList<SentenceInfo> sentences, int maxBatchSize)
    {
        var batches = new List<List<SentenceInfo>>();
        // maxBatchSize must be above zero for the index to advance. Example: 7 sentences with size
        // 3 give batches of 3, 3 and 1; an empty list gives no batches.
        for (var i = 0; i < sentences.Count; i += maxBatchSize)
        {
            var batchCount = Math.Min(maxBatchSize, sentences.Count - i);
            var batch = new List<SentenceInfo>(batchCount);
            for (var j = 0; j < batchCount; j++)
                batch.Add(sentences[i + j]);
            batches.Add(batch);
        }
        return batches;
    }
}
