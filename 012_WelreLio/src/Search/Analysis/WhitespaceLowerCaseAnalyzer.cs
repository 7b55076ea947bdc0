/*
 * Splits text only at whitespace, lowercases each token and then deletes commas inside it, so
 * "Smith,John" stays one token "smithjohn".
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Util;
using System.IO;

namespace WelreLio.Search.Analysis;

public class WhitespaceLowerCaseAnalyzer : Analyzer
{
    protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
    {
        var tokenizer = new WhitespaceTokenizer(LuceneVersion.LUCENE_48, reader);
        TokenStream tokenstream = new LowerCaseFilter(LuceneVersion.LUCENE_48, tokenizer);
        tokenstream = new CommaRemovalFilter(tokenstream);
        return new TokenStreamComponents(tokenizer, tokenstream);
    }
}
