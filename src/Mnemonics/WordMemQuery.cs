/*
 * Streams an LLM answer for one word. Each completed line is parsed into a growing WordMem, and
 * snapshots go to a callback while the stream runs. The raw answer text is returned, and
 * Deserialize later rebuilds a WordMem from it with the same parser.
 */
using Microsoft.Extensions.Logging;
using IxvoNo.Internal;
using IxvoNo.Llm;
using IxvoNo.Mnemonics;

namespace IxvoNo.Mnemonics;

public class WordMemQuery: IWordMemQuery
{
    private readonly ILoggerFactory _loggerFactory;
    private readonly ILlmQuery _llmQuery;

    public WordMemQuery(ILoggerFactory loggerFactory, ILlmQuery llmQuery)
    {
        _loggerFactory = loggerFactory;
        _llmQuery = llmQuery;
    }

    public string ComputeHash(string key)
    {
        return _llmQuery.ComputeHash(key);
    }
    
    public async Task<string> QueryAsync(string word, Action<WordMem> updateAction, CancellationToken ct)
    {
        var batchText = string.Empty;
        // The cast holds for queries built by WordMemQueryFactory, which sets ApiOptions to the
        // WordMemQueryOptions it was given.
        var options = (WordMemQueryOptions)_llmQuery.QueryOptions.ApiOptions!;

        var wordMem = new WordMem{Word = word, SourceLang = options.SourceLang, TargetLang = options.TargetLang};

        // 这个队列执行任务，不需要返回值。仅通知正在翻译中...目的是为了让UX显示进度。而UI无需等待
        var updateTaskSequence = new QueueTaskSequence<WordMem>((a, ct) => Task.Run(()=> {updateAction?.Invoke(a);}, ct), 1);
        
        var parser = new WordMemParser(_loggerFactory.CreateLogger<WordMemParser>());
        var result = await _llmQuery.QueryAsync(word, s =>
        {
            // An empty chunk adds a newline instead, which can end a final unterminated line left
            // in the buffer.
            if (s.Length == 0) s = "\n";
            batchText += s;

            var line = StringUtils.ReadLines(batchText, out batchText);
            if (!string.IsNullOrEmpty(line))
            {
                wordMem = parser.Parse(line, wordMem);
            }

            // The current WordMem is queued on every chunk, whether or not a new line was parsed.
            updateTaskSequence.Add(wordMem, false);
        }, ct);

        // await the last complete task
        await updateTaskSequence.WaitAllTasksCompletedAsync();

        return result;
    }

    public WordMem? Deserialize(string raw)
    {
        // Null or empty stored text gives null rather than an empty WordMem.
        if (string.IsNullOrEmpty(raw))
        {
            return null;
        }
        
        var parser = new WordMemParser(_loggerFactory.CreateLogger<WordMemParser>());
        return parser.Parse(raw, new WordMem());
    }
}
