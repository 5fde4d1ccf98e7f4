/*
 * A synset data set entry keyed by part-of-speech byte and offset.
 */
using System;
using IxvoNo.Internal.Extensions;
using IxvoNo.Lexicon;

namespace IxvoNo.Omw
{
    public class OmwSynsetDataSetEntry : DataSetEntry<Tuple<byte, int>, OmwSynsetContent>
    {
    }
}
