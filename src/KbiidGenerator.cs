/*
 * Maps a language code to a compact integer id and back, reading the code's lowercase letters as a
 * base-26 number. Two-letter codes get ids 101 to 776, and three-letter codes get ids from 777 up.
 * GenKbiid normalises its input through LangTag before encoding. GetLangCode picks the code length
 * from the id's range and rebuilds the letters in small inline buffers.
 */
using IxvoNo.Internal.Locale;
using System.Runtime.CompilerServices;

namespace IxvoNo
{
    /// <summary>
    /// KbiId (Sequential Language Identifier) generator.
    /// </summary>
    public static class KbiidGenerator
    {
        /// <summary>Offset added to the index of 2-letter codes.</summary>
        private const int CompatibleOffset = 101;

        /// <summary>Highest id in the 2-letter code range.</summary>
        private const int TwoLetterMax = 776;

        /// <summary>Offset added to the index of 3-letter codes.</summary>
        private const int ThreeLetterOffset = 777;

        /// <summary>
        /// Inline char storage, so the decoded letters are assembled without a separate array
        /// before the string is built.
        /// </summary>
        [InlineArray(2)]
        private struct TwoCharBuffer
        {
            private char _element0;
        }

        [InlineArray(3)]
        private struct ThreeCharBuffer
        {
            private char _element0;
        }

        /// <summary>
        /// Generates a KBIID from an iso639 code.
        /// </summary>
        public static int GenKbiid(string lang)
        {
            string langCode = LangTag.GetLangCode(lang);
            if (string.IsNullOrEmpty(langCode))
            {
                return 0;
            }
            if (langCode.Length == 2)
            {
                // Example: "en" is 4*26+13 = 117, and adding 101 gives 218.
                return ((langCode[0] - 'a') * 26 + (langCode[1] - 'a')) + CompatibleOffset;
            }
            else if (langCode.Length == 3)
            {
                // Example: "eng" is 4*676+13*26+6 = 3048, and adding 777 gives 3825.
                return ((langCode[0] - 'a') * 676 + (langCode[1] - 'a') * 26 + (langCode[2] - 'a')) + ThreeLetterOffset;
            }

            // Codes of any other length have no id and yield 0, the same result as an empty code.
            return 0;
        }

        public static string GetLangCode(int kbiid)
        {
            if (kbiid <= TwoLetterMax)
            {
                // Reverses the two-letter encoding: 218 becomes 117, whose quotient 4 and
                // remainder 13 by 26 give "en".
                kbiid -= CompatibleOffset; // Shift to 0-675 range
                char c1 = (char)('a' + (kbiid / 26));
                char c2 = (char)('a' + (kbiid % 26));

                var twoLetterBuffer = new TwoCharBuffer();
                twoLetterBuffer[0] = c1;
                twoLetterBuffer[1] = c2;
                return new string(twoLetterBuffer[..2]);
            }
            else
            {
                kbiid -= ThreeLetterOffset; // Shift to 0-17575 range
                char c1 = (char)('a' + (kbiid / 676));
                char c2 = (char)('a' + ((kbiid % 676) / 26));
                char c3 = (char)('a' + (kbiid % 26));

                var threeLetterBuffer = new ThreeCharBuffer();
                threeLetterBuffer[0] = c1;
                threeLetterBuffer[1] = c2;
                threeLetterBuffer[2] = c3;
                return new string(threeLetterBuffer[..3]);
            }
        }
    }
}
