/*
 * Search box that sends the typed text to the data-exchange access, awaits the matching entity ids
 * and hands that set to the callback given at construction. It sets a translated placeholder and
 * single-line mode, leaving input handling to SearchViewBase.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.DataExchange;

namespace WelreLio.Desktop.DataExchange;

public class MergeView : SearchViewBase
{
    private readonly IDataExchangeAccess _access;
    private readonly Action<HashSet<Guid>> _onResults;

    public MergeView(
        IDataExchangeAccess access,
        Action<HashSet<Guid>> onResults)
    {
        _access = access;
        _onResults = onResults;
        PlaceholderText = Localization.Translator.Translate(Decode(
           "3H\u001b!4O94LL.\n>~MD!KZC\nTAOCR\u007f[B_D]]%x?;xlat#", "m@BA-x"
        ), 0, false);
        IsSingleLine = true;
    }

    /// <summary>
    /// The callback runs only after the lookup completes; a failed lookup propagates out and the
    /// callback is not called.
    /// </summary>
    protected override async Task OnSearchAsync(
        SearchRequest request)
    {
        var entityLinks = await _access.FindEntityIdsAsync(
            request.SearchText);
        _onResults(entityLinks);
    }

    /// <summary>
    /// Same scheme as IxlerioWrapper.Decode: seed from the sum of the first four key characters,
    /// then each character XORed with (seed + 7i) % 255.
    /// </summary>
    private static string Decode(
        string text,
        string key)
    {
        var seed = (char)(key[0] +
                          key[1] +
                          key[2] +
                          key[3]);
        var chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++) 
            chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);

        return new string(chars);
    }
}
