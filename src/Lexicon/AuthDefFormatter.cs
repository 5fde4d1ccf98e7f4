/*
 * Turns a lemma entity's JSON definition text into nested markup built with the AppendDiv,
 * AppendSpan and EncloseInDiv builder helpers. Format deserializes Def into an AuthDef and writes
 * the headword. For each part-of-speech group it then renders numbered verbose definitions and,
 * when the group has any, numbered idiom definitions, and wraps the whole result with the class
 * "row auth-def". Each definition and idiom is wrapped in its own "def-group" block, and shared
 * example rendering is used by both paths. An empty entity, an empty Def, a failed deserialize
 * (which is logged) or a group list with zero items all yield an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using IxvoNo.Internal;
using IxvoNo.Internal.DataStore;
using IxvoNo.Internal.Extensions;

namespace IxvoNo.Lexicon;

public class AuthDefFormatter : ILemmaEntityFormatter<LemmaEntity>
{
	readonly ILogger<AuthDefFormatter> _logger;

	public AuthDefFormatter(ILogger<AuthDefFormatter> logger)
	{
		_logger = logger;
	}

	public string Format(LemmaEntity entity)
	{
		if (entity.IsNullOrEmpty() ||
			string.IsNullOrEmpty(entity.Def))
		{
			return string.Empty;
		}

		AuthDef authDef;
		try
		{
			// A JSON null literal deserializes to null, and the fallback turns it into an AuthDef
			// with no headword and an empty group list, which then returns early below.
			authDef = JsonSerializer.Deserialize<AuthDef>(entity.Def,
				JsonSerializerOptionsEx.Default) ?? new AuthDef();
		}
		catch (Exception e)
		{
			_logger.LogError(e, "Failed to deserialize AuthDef.");
			return string.Empty;
		}
		// When PosVerboseDefs is null, null == 0 is false, so execution continues and the output
		// holds only the wrapped headword.
		if (authDef.PosVerboseDefs?.Count == 0)
		{
			return string.Empty;
		}

		var sb = new StringBuilder();

		sb.AppendDiv(authDef.Headword, "hw");

		if (authDef.PosVerboseDefs?.Count == 0)
		{
			return sb.ToString();
		}

		// pvdCount is an int?, so a null list makes "ipvd < pvdCount" false and the loop runs zero
		// times.
		var pvdCount = authDef.PosVerboseDefs?.Count;
		for (var ipvd = 0; ipvd < pvdCount; ipvd++)
		{
			var pvd = authDef.PosVerboseDefs[ipvd];
			sb.AppendDiv(pvd.Pos, "pos");
			sb.AppendDiv(FormatVerboseDefs(pvd.VerboseDefs));
			if (pvd.IdiomDefs?.Count > 0)
			{
				sb.AppendDiv($"Idioms ({pvd.Pos})", "lexicon-name");
				// The part of speech becomes the prefix of each idiom number, for example "verb 1)
				// ".
				sb.AppendDiv(FormatIdiomDefs(pvd.IdiomDefs, pvd.Pos ?? string.Empty));
			}
		}

		sb.EncloseInDiv("row auth-def");

		return sb.ToString();
	}

	string FormatVerboseDefs(IReadOnlyList<VerboseDef> verboseDefs)
	{
		var sb = new StringBuilder();

		for (var idef = 0; idef < verboseDefs.Count; idef++)
		{
			// Numbering is 1-based, so the first definition shows "1. ".
			var text = FormatVerboseDef(verboseDefs[idef], idef + 1);
			sb.AppendDivStart("def-group");
			{
				sb.Append(text);
			}
			sb.AppendDivEnd();
		}

		return sb.ToString();
	}

	string FormatVerboseDef(VerboseDef verboseDef, int num)
	{
		var sb = new StringBuilder();

		if (verboseDef.BlTitles != null)
		{
			foreach (var blTitle in verboseDef.BlTitles)
			{
				sb.AppendSpan(blTitle.TargetText, "def-title")
					.Append(" / ")
					.AppendSpan(blTitle.SourceText, "def-title");
			}
		}

		// Wraps only the bilingual titles gathered so far, so the numbered definition line below
		// becomes a separate block after them.
		sb.EncloseInDiv();
		sb.AppendDivStart();
		{
			sb.AppendSpan($"{num}. ", "def-num");

			if (verboseDef.Poses != null && verboseDef.Poses.Count > 0)
			{
				sb.AppendSpan(verboseDef.Poses.Join(", "), "pos")
					.Append(" ");
			}

			if (verboseDef.Compile != null)
			{
				sb.Append("(")
					.AppendSpan(verboseDef.Compile, "def-compile")
					.Append(") ");
			}

			if (verboseDef.BlDefs != null)
			{
				foreach (var blDef in verboseDef.BlDefs)
				{
					sb.AppendSpan(blDef.TargetText)
						.Append(" / ")
						.AppendSpan(blDef.SourceText);
				}
			}
		}
		sb.AppendDivEnd();
		// Examples are appended after the numbered block, outside it.
		sb.Append(FormatBlExamples(verboseDef.BlExamples));

		return sb.ToString();
	}

	string FormatBlExamples(IReadOnlyList<BilingualText> blExamples)
	{
		// A null example list adds nothing, while an empty list also adds nothing through the
		// loop.
		if (blExamples == null)
		{
			return string.Empty;
		}

		var sb = new StringBuilder();
		foreach (var blText in blExamples)
		{
			sb.AppendDivStart("def-example-lang")
				.AppendDiv(blText.SourceText,"def-example-lang1")
				.AppendDiv(blText.TargetText, "def-example-lang2")
				.AppendDivEnd();
		}

		return sb.ToString();
	}

	string FormatIdiomDefs(IReadOnlyList<IdiomDef> idiomDefs, string pos)
	{
		var sb = new StringBuilder();

		for (var idef = 0; idef < idiomDefs.Count; idef++)
		{
			var text = FormatIdiomDef(idiomDefs[idef], idef + 1, pos);
			sb.AppendDivStart("def-group");
			{
				sb.Append(text);
			}
			sb.AppendDivEnd();
		}

		return sb.ToString();
	}

	string FormatIdiomDef(IdiomDef def, int num, string pos)
	{
		var sb = new StringBuilder();
		// With pos "noun" and num 2 this writes "noun 2) ".
		sb.AppendSpan($"{pos} {num}) ", "def-num");
		sb.AppendSpan(def.Title, "def-title");
		if (!string.IsNullOrEmpty(def.Pos))
		{
			sb.Append(" (")
				.AppendSpan(def.Pos, "pos")
				.Append(")");
		}
		// Encloses the number, title and pos, leaving the bilingual definition and the examples
		// after that block.
		sb.EncloseInDiv();

		if (def.BlDef != null)
		{
			sb.AppendSpan(def.BlDef.TargetText)
				.Append(" / ")
				.AppendSpan(def.BlDef.SourceText);
		}
		sb.Append(FormatBlExamples(def.Examples));

		return sb.ToString();
	}
}
