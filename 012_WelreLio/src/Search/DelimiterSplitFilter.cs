/*
 * Splits each incoming token on any of a set of delimiter characters and emits the pieces one at a
 * time as separate tokens. The pieces of one source token wait in a queue, so IncrementToken
 * drains the queue before pulling the next source token. Reset clears the queue so that leftovers
 * never carry into a new stream.
 */
using J2N;
using System.Collections.Generic;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;

namespace WelreLio.Search
{
    public class DelimiterSplitFilter : TokenFilter
    {
        private readonly ICharTermAttribute _termAttribute;
        private readonly TokenStream _source;
        private readonly string _delimiters;

        private readonly Queue<string> _pendingTokens = new Queue<string>();

        public DelimiterSplitFilter(TokenStream input, string delimiters) : base(input)
        {
            _termAttribute = AddAttribute<ICharTermAttribute>();
            _source = input;
            _delimiters = delimiters;
        }

        public sealed override bool IncrementToken()
        {
            if (_pendingTokens.Count > 0)
            {
                string pending = _pendingTokens.Dequeue();
                // Only the term text is replaced, so the other attributes still hold the values
                // set for the source token.
                _termAttribute.SetEmpty().Append(pending);

                return true;
            }

            if (!_source.IncrementToken())
            {

                return false;
            }
            // Split with a char array treats each character of _delimiters as its own delimiter
            // and keeps empty pieces. For example, "a,,b" split on "," yields "a", "" and "b".
            foreach (string elem in (_termAttribute).ToString().Split(_delimiters.ToCharArray()))
            {
                _pendingTokens.Enqueue(elem);
            }
            if (_pendingTokens.Count > 0)
            {
                string pending = _pendingTokens.Dequeue();
                _termAttribute.SetEmpty().Append(pending);

                return true;
            }

            return false;

        }

        public override void Reset()
        {
            base.Reset();
            _pendingTokens.Clear();
        }


    }
}
