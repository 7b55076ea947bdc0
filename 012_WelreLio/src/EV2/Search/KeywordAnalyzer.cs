/*
 * Indexes each field value as one lowercased token, so a match needs the whole value, ignoring
 * case.
 */
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Util;

namespace WelreLio.EV2.Search;

public class KeywordAnalyzer : Analyzer
{
    protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
    {
        Tokenizer source = new KeywordTokenizer(reader);
        TokenStream filter = new LowerCaseFilter(LuceneVersion.LUCENE_48, source);
        return new TokenStreamComponents(source, filter);
    }
}
