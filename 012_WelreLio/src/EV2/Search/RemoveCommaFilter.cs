/*
 * Token filter that deletes every comma from each term in place and passes the shortened term on.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;

namespace WelreLio.EV2.Search;

public class RemoveCommaFilter : TokenFilter
{
    private readonly ICharTermAttribute _termAttribute;
    private readonly TokenStream _input;

    public RemoveCommaFilter(TokenStream input) : base(input)
    {
        _termAttribute = AddAttribute<ICharTermAttribute>();
        _input = input;
    }

    public sealed override bool IncrementToken()
    {
        if (!_input.IncrementToken())
        {
            return false;
        }

        char[] buffer = _termAttribute.Buffer;
        int length = _termAttribute.Length;
        int newPos = 0;

        // Compacts the buffer in one pass by copying non-comma characters down over the gaps, so
        // "a,b," of length 4 becomes "ab" of length 2; a term made only of commas is still
        // emitted, with length zero.
        for (int i = 0; i < length; i++)
        {
            if (buffer[i] != ',')
            {
                buffer[newPos++] = buffer[i];
            }
        }

        _termAttribute.Length = newPos;
        return true;
    }
}
