/*
 * Renders a lemma's Def, a JSON array of web definitions, as HTML showing each entry's title,
 * detail markup and Href title. An empty entity, an empty Def and JSON that fails to deserialize
 * all render as an empty string, and a deserialization failure is logged.
 */
namespace IxvoNo.Lexicon;

using Microsoft.Extensions.Logging;
using IxvoNo.Internal;
using IxvoNo.Internal.DataStore;
using IxvoNo.Internal.Extensions;
using System;
using System.Net;
using System.Text;
using System.Text.Json;

public class WebDefsFormatter : ILemmaEntityFormatter<LemmaEntity>
{
    private readonly Microsoft.Extensions.Logging.ILogger<WebDefsFormatter> _logger;

    /// <summary>
    /// Initializes an instance of <see cref="WebDefsFormatter"/>.
    /// </summary>
    public WebDefsFormatter(Microsoft.Extensions.Logging.ILogger<WebDefsFormatter> logger)
    {
        this._logger = logger;
    }

    /// <inheritdoc/>
    public string Format(LemmaEntity entity)
    {
        if (entity.IsNullOrEmpty())
        {
            return string.Empty;
        }

        if (string.IsNullOrEmpty(entity.Def))
        {
            return string.Empty;
        }

        IReadOnlyList<WebDef> webDefs;

        try
        {
            // A JSON null deserializes to null and is replaced by an empty list, which renders
            // just the empty outer div.
            webDefs = JsonSerializer.Deserialize<List<WebDef>>(entity.Def, 
                        JsonSerializerOptionsEx.Default) ??
                        new List<WebDef>();
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Failed to deserialize WebDefs.");
            return string.Empty;
        }

        var sb = new StringBuilder();

        sb.Append("<div class='row web-def'>");

        // Numbers appear only when there are two or more definitions: one entry shows no number,
        // while three show "1. " to "3. ".
        for (int i = 0; i < webDefs.Count; i++)
        {
            var webDef = webDefs[i];
            sb.Append("<div>")
              .Append("<span class='def-num'>")
              .Append(webDefs.Count > 1 ? $"{(i + 1)}. " : string.Empty)
              .Append("</span>")
              .Append($"<span class='def-title'>{WebUtility.HtmlEncode(webDef.Def)}</span>")
              .Append("</div>");
            
            sb.Append("<div>")
              .Append(webDef.DetailHtml)
              .Append("</div>");
            
            // Href is optional; its Title is HTML-encoded in the same way as the definition title.
            sb.Append("<div class='def-href right-align'>")
              .Append(WebUtility.HtmlEncode(webDef.Href?.Title))
              .Append("</div>");
        }

        sb.Append("</div>");

        return sb.ToString();
    }
}
