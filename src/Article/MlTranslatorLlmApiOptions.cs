/*
 * Adds a source language, a list of target languages and a partial flag to the shared LLM API
 * options.
 */
using IxvoNo.Llm;

namespace IxvoNo.Article;

public class MlTranslatorLlmApiOptions : LlmApiOptions
{
    public string? SourceLang { get; set; }
    public IReadOnlyList<string> TargetLangs { get; set; } = Array.Empty<string>();
    public bool IsPartial { get; set; }
}
