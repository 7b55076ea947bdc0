/*
 * Removes every comma from each token produced by the wrapped stream. The term is compacted inside
 * its own buffer and its length shortened, so no new buffer is created.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using System.Diagnostics.CodeAnalysis;

namespace WelreLio.Search.Analysis;

public class CommaRemovalFilter : TokenFilter
{
    private readonly ICharTermAttribute _termAttribute;
    private readonly TokenStream _input;

    public CommaRemovalFilter(TokenStream input) : base(input)
    {
        _termAttribute = AddAttribute<ICharTermAttribute>();
        _input = (input);
    }

    public override sealed bool IncrementToken()
    {
        if (!_input.IncrementToken())
        {
            return false;
        }

        var buffer = _termAttribute.Buffer;
        var length = _termAttribute.Length;

        int newIndex = 0;
        for (int i = 0; i < length; i++)
        {
            if (buffer[i] != ',')
            {
                // Writing in place is safe because newIndex never passes i; for example "1,000"
                // becomes "1000" and Length becomes 4.
                buffer[newIndex++] = buffer[i];
            }
        }

        _termAttribute.Length = newIndex;
        return true;
    }
}
