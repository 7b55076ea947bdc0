/*
 * Strips every comma from each token's text in place as tokens pass through the analysis chain.
 * All other characters keep their order.
 */
using J2N;
using System;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;

namespace WelreLio.Search
{
    public class CommaRemovingFilter : TokenFilter
    {
        private readonly ICharTermAttribute _termAttribute;
        private readonly TokenStream _source;

        public CommaRemovingFilter(TokenStream input) : base(input)
        {
            _termAttribute = AddAttribute<ICharTermAttribute>();
            _source = input;
        }

        public sealed override bool IncrementToken()
        {
            if (!_source.IncrementToken())
            {
                return false;
            }
            char[] buffer = _termAttribute.Buffer;
            int length = _termAttribute.Length;//char[]길이
            int writeIndex = 0;
            // Compacts the buffer in place: writeIndex trails readIndex and only non-comma
            // characters are copied forward. For example, "1,000" (length 5) becomes "1000" with
            // writeIndex 4.
            for (int readIndex = 0; readIndex < length; readIndex++)
            {
                if (buffer[readIndex] != ',')
                {
                    buffer[writeIndex++] = buffer[readIndex];
                }
            }
            // Setting the length cuts off the stale tail left in the buffer. A token made only of
            // commas ends up empty but is still emitted.
            _termAttribute.Length = writeIndex;
            return true;
        }
    }
}
