using System.Collections.Generic;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;

namespace WelreLio.EV2.Search;
/// <summary>
/// A custom filter that splits tokens based on provided split characters.
/// </summary>
/// <remarks>
/// The RemovePunctuation class extends the TokenFilter class and provides 
/// additional functionality for splitting tokens based on specified split 
/// characters.
/// </remarks>
public class RemovePunctuation : TokenFilter
{
    private readonly ICharTermAttribute _termAttribute;
    private readonly TokenStream _input;
    private readonly string _splitChars;
    private readonly Queue<string> _tokenQueue = new Queue<string>();

    public RemovePunctuation(TokenStream input, string splitChars) : base(input)
    {
        _termAttribute = AddAttribute<ICharTermAttribute>();
        _input = input;
        _splitChars = splitChars;
    }

    public sealed override bool IncrementToken()
    {
        // If there are tokens in the queue, dequeue and return the next token
        if (_tokenQueue.Count > 0)
        {
            string token = _tokenQueue.Dequeue();
            _termAttribute.SetEmpty().Append(token);
            return true;
        }

        if (!_input.IncrementToken())
        {
            return false;
        }

        // Split the token based on the specified split characters
        string[] tokens = _termAttribute.ToString().Split(_splitChars.ToCharArray());
        foreach (string token in tokens)
        {
            _tokenQueue.Enqueue(token);
        }

        // If there are tokens in the queue after splitting, dequeue and return the first one
        if (_tokenQueue.Count > 0)
        {
            string token = _tokenQueue.Dequeue();
            _termAttribute.SetEmpty().Append(token);
            return true;
        }

        return false;
    }

    public override void Reset()
    {
        base.Reset();
        _tokenQueue.Clear();
    }
}
