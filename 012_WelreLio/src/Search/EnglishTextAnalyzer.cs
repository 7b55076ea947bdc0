/*
 * Builds the English analysis chain: standard tokenization, lowercasing, removal of English stop
 * words, Snowball English stemming, folding of non-ASCII letters to ASCII, and finally splitting
 * on delimiter characters produced at runtime by DecodeString. Each filter wraps the previous one,
 * so stop words are dropped before stemming and splitting runs last on stemmed, folded text.
 */
using J2N;
using System;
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
    public class EnglishTextAnalyzer : Analyzer
    {
        protected override TokenStreamComponents CreateComponents(
        string fieldName,
        TextReader reader)
        {
            Tokenizer tokenizer = new Standard.StandardTokenizer(LuceneVersion.LUCENE_48, reader);
            TokenStream stream = new Standard.StandardFilter(LuceneVersion.LUCENE_48, tokenizer);
            stream = new LowerCaseFilter(LuceneVersion.LUCENE_48, stream);
            stream = new StopFilter(LuceneVersion.LUCENE_48, stream, StopAnalyzer.ENGLISH_STOP_WORDS_SET);
            stream = new SnowballFilter(stream, new EnglishStemmer());
            stream = new ASCIIFoldingFilter(stream);
            stream = new DelimiterSplitFilter(stream, DecodeString("LHWß", "ü\u0091\u0097Eßå"));

            // The tokenizer is passed on its own so that Lucene can give it a new reader when the
            // components are reused.
            return new TokenStreamComponents(tokenizer, stream);
        }
        private static String DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, so key must have at least four
            // characters or indexing throws.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7·i) mod 255, so the mask changes with
                // position. Running the result through again with the same key restores the input.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
