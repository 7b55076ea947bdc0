/*
 * Splits each incoming term on any of the given separator characters and emits the pieces as
 * separate tokens, one per call. Pieces wait in a queue, and later calls drain it before the
 * wrapped stream is advanced again. Reset clears the queue so no pieces carry over to the next
 * stream.
 */
using J2N.Text;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace WelreLio.Search.Analysis;

public class SplitTokenFilter : TokenFilter
{
    private readonly ICharTermAttribute _termAttribute;

    private readonly TokenStream _input;

    private readonly string _separators;

    private readonly Queue<string> _pendingTokens = new Queue<string>();

    public SplitTokenFilter(TokenStream input, string separators) : base(input)
    {
        _termAttribute = AddAttribute<ICharTermAttribute>();
        _input = (input);
        _separators = separators;
    }

    public override sealed bool IncrementToken()
    {
        if (_pendingTokens.Count > 0)
        {
            var token = _pendingTokens.Dequeue();
            // Only the term text changes, so every piece keeps the offsets and position of the
            // source token.
            _termAttribute.SetEmpty().Append(token);
            return true;
        }

        if (!_input.IncrementToken())
        {
            return false;
        }

        // Split keeps empty pieces, so "a--b" split on "-" yields "a", "", "b", including an empty
        // token.
        foreach (var token in _termAttribute.ToString().Split(_separators.ToCharArray()))
        {
            _pendingTokens.Enqueue(token);
        }

        if (_pendingTokens.Count > 0)
        {
            var token = _pendingTokens.Dequeue();
            _termAttribute.SetEmpty().Append(token);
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
