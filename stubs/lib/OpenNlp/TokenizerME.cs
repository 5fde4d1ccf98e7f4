// Stands in for the OpenNLP tokenizer runtime (no registry serves it). The real one evaluates the
// maximum-entropy tokenizer model of a language pack's OpenNLP archive; this stand-in opens the archive
// through the file store, requires a tokenizer model in it, and splits text by rule instead: white space
// separates words, and punctuation at either end of a word is a token of its own.
using System.IO.Compression;
using IxvoNo.Internal.File;

namespace IxvoNo.OpenNlp.Tokenize
{
    public class TokenizerME
    {
        /// <summary>
        /// Throws <see cref="InvalidDataException"/> when the archive at <paramref name="modelArchivePath"/>
        /// holds no tokenizer model (an entry with "token" in its name).
        /// </summary>
        public TokenizerME(IFileStore fileStore, string modelArchivePath)
        {
            using var archive = new ZipArchive(fileStore.OpenRead(modelArchivePath), ZipArchiveMode.Read);
            if (!archive.Entries.Any(e => e.Name.Contains("token", StringComparison.OrdinalIgnoreCase)))
            {
                throw new InvalidDataException($"{modelArchivePath} holds no tokenizer model");
            }
        }

        /// <summary>
        /// The tokens of <paramref name="text"/> as (start, end) character positions, end exclusive.
        /// </summary>
        public List<(int Start, int End)> TokenizePos(string text)
        {
            var tokens = new List<(int Start, int End)>();
            for (var i = 0; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    continue;
                }
                var start = i;
                while (i + 1 < text.Length && !char.IsWhiteSpace(text[i + 1]))
                {
                    i++;
                }
                var end = i + 1;
                while (start < end && IsPunctuation(text[start]))
                {
                    tokens.Add((start, ++start));
                }
                var trailing = end;
                while (trailing > start && IsPunctuation(text[trailing - 1]))
                {
                    trailing--;
                }
                if (start < trailing)
                {
                    tokens.Add((start, trailing));
                }
                for (var p = trailing; p < end; p++)
                {
                    tokens.Add((p, p + 1));
                }
            }
            return tokens;
        }

        private static bool IsPunctuation(char c) => char.IsPunctuation(c) || char.IsSymbol(c);
    }
}
