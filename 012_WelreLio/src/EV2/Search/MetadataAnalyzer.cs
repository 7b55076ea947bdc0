/*
 * Splits metadata values on whitespace only, then lowercases each token and strips its commas. For
 * example, "Smith, John" becomes "Smith," and "John", then "smith" and "john".
 */
using System;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Util;

namespace WelreLio.EV2.Search;
/// <summary>
/// A custom analyzer for metadata fields.
/// </summary>
public class MetadataAnalyzer : Analyzer
{
    protected override TokenStreamComponents CreateComponents(String fieldName, TextReader reader)
    {
        Tokenizer source = new WhitespaceTokenizer(LuceneVersion.LUCENE_48, reader);
        TokenStream filter = new LowerCaseFilter(LuceneVersion.LUCENE_48, source);
        filter = new RemoveCommaFilter(filter);
        return new TokenStreamComponents(source, filter);
    }
}
