/*
 * Splits text at whitespace only, lowercases each token and then deletes commas inside tokens. For
 * example, "Red, Blue" yields "red" and "blue".
 */
using J2N;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Miscellaneous;
using Standard = Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Snowball;
using Lucene.Net.Tartarus.Snowball;
using Lucene.Net.Tartarus.Snowball.Ext;
using Lucene.Net.Util;
using System.Diagnostics.CodeAnalysis;

namespace WelreLio.Search
{
    public class WhitespaceCommaAnalyzer : Analyzer
    {
        protected override TokenStreamComponents CreateComponents(
             string fieldName,
             TextReader reader)
        {
            // WhitespaceTokenizer leaves punctuation attached, which is why commas are stripped
            // afterwards. A lone "," token becomes an empty term.
            Tokenizer tokenizer = 
                new WhitespaceTokenizer(LuceneVersion.LUCENE_48, reader);

            TokenStream stream = new LowerCaseFilter(LuceneVersion.LUCENE_48, tokenizer);
            stream = new CommaRemovingFilter(stream);

            return new TokenStreamComponents(tokenizer, stream);
        }
    }
}
