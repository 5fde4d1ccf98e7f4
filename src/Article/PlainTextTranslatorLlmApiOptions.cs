/*
 * Adds one source language and one target language to the shared LLM API options.
 */
using IxvoNo.Llm;

namespace IxvoNo.Article;

public class PlainTextTranslatorLlmApiOptions : LlmApiOptions
{
    public string? SourceLang { get; set; }
    public string? TargetLang { get; set; }
}
