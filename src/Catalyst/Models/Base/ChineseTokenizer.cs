namespace IxvoNo.Catalyst.Models.Base;

using IxvoNo.Catalyst.Base;
using Interfaces;
using Mosaik;
using Mosaik.Core;
using IxvoNo.Jieba.Segmenter;

/// <summary>
/// A Chinese tokenizer.
/// </summary>
public class ChineseTokenizer : ITokenizer
{
    private readonly JiebaSegmenter _segmenter;

    /// <summary>
    /// Initializes a new instance of the <see cref="ChineseTokenizer"/> class.
    /// </summary>
    public ChineseTokenizer()
    {
        _segmenter = new JiebaSegmenter();
    }

    /// <summary>
    /// Gets the language.
    /// </summary>
    public Language Language => Language.Chinese;

    /// <summary>
    /// Gets the type.
    /// </summary>
    public string Type => typeof(ChineseTokenizer).FullName;

    /// <summary>
    /// Gets the tag.
    /// </summary>
    public string Tag => "";

    /// <summary>
    /// Gets the version.
    /// </summary>
    public int Version => 0;

    /// <summary>
    /// Processes a Chinese document.
    /// </summary>
    /// <param name="document">The incoming Chinese document.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    public void Process(IDocument document, CancellationToken cancellationToken = default)
    {
        Parse(document, cancellationToken);
    }

    /// <summary>
    /// ChineseTokenizer Parse Method.
    /// </summary>
    /// <param name="document">Incoming Chinese document.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public void Parse(IDocument document, CancellationToken cancellationToken = default)
    {
        if (!document.Spans.Any())
        {
            // With no sentence spans, the whole document becomes one span. End indices are
            // inclusive, hence Length - 1.
            document.AddSpan(0, document.Length - 1);
        }

        foreach (var sentence in document.Spans)
        {
            Parse(sentence, cancellationToken);
        }
    }

    /// <summary>
    /// ChineseTokenizer Parse Method.
    /// </summary>
    /// <param name="sentence">Incoming Chinese sentence which is a Catalyst Span.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public void Parse(Span sentence, CancellationToken cancellationToken = default)
    {
        var text = sentence.Value;

        // Segments are matched back to the text in order to recover character offsets, e.g. "我爱北京"
        // cut as 我/爱/北京 yields tokens 0–0, 1–1 and 2–3.
        var tokenWords = _segmenter.Cut(text).ToList();
        if (tokenWords.Count == 0)
        {
            return;
        }

        var tokenIndex = 0;
        var nextWord = tokenWords[tokenIndex];
        var charIndex = 0;

        while (charIndex < sentence.Value.Length)
        {
            // The current segment no longer fits in the rest of the text, so it and any later
            // segments get no token.
            if (charIndex + nextWord.Length > text.Length)
            {
                break;
            }

            if (text.Substring(charIndex, nextWord.Length) != nextWord)
            {
                // Characters that do not start the current segment are skipped one at a time and
                // get no token.
                charIndex += 1;
            }
            else
            {
                sentence.AddToken(charIndex, charIndex + nextWord.Length - 1);
                // Stop once every segment is placed; advancing further would index past the end of
                // tokenWords.
                if (sentence.TokensCount == tokenWords.Count)
                {
                    break;
                }

                charIndex += nextWord.Length;
                tokenIndex += 1;
                nextWord = tokenWords[tokenIndex];
            }
        }
    }
}
