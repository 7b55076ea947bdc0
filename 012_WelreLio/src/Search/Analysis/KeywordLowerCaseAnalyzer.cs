/*
 * Treats the whole field value as a single token and lowercases it, so matching is exact apart
 * from letter case.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Util;
using System.IO;

namespace WelreLio.Search.Analysis;

public class KeywordLowerCaseAnalyzer : Analyzer
{
    protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
    {
        var tokenizer = new KeywordTokenizer(reader);
        TokenStream tokenstream = new LowerCaseFilter(LuceneVersion.LUCENE_48, tokenizer);
        return new TokenStreamComponents(tokenizer, tokenstream);
    }
}
