/*
 * Builds an English full-text chain that tokenizes on word boundaries, lowercases, drops English
 * stop words, applies Snowball stemming and folds accented characters to ASCII. It then splits the
 * resulting tokens on the characters in x.S.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Snowball;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Tartarus.Snowball.Ext;
using Lucene.Net.Util;
using System.IO;

namespace WelreLio.Search.Analysis;

public class StemmingAnalyzer : Analyzer
{
    protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
    {
        var tokenizer = new StandardTokenizer(LuceneVersion.LUCENE_48, reader);
        TokenStream tokenstream = new StandardFilter(LuceneVersion.LUCENE_48, tokenizer);
        tokenstream = new LowerCaseFilter(LuceneVersion.LUCENE_48, tokenstream);
        // Stop words are matched after lowercasing, so "The" is removed like "the".
        tokenstream = new StopFilter(LuceneVersion.LUCENE_48, tokenstream, StopAnalyzer.ENGLISH_STOP_WORDS_SET);
        tokenstream = new SnowballFilter(tokenstream, new EnglishStemmer());
        // Folding runs after stemming, so the stemmer sees accented letters before they become
        // ASCII.
        tokenstream = new ASCIIFoldingFilter(tokenstream);
        tokenstream = new SplitTokenFilter(tokenstream, x.S);
        return new TokenStreamComponents(tokenizer, tokenstream);
    }
}
