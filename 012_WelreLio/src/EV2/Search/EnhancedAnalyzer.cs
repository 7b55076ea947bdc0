/*
 * Builds the analysis chain for full-text fields. It splits text into standard tokens, lowercases
 * them, drops English stop words, applies English Snowball stemming and folds accented letters to
 * ASCII. A final RemovePunctuation pass then splits tokens on the characters that DecodeString
 * returns. The tokenizer is returned as the source so Lucene can reset it with each new reader.
 */
using System;
using System.IO;
using System.Linq;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Snowball;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Util;

namespace WelreLio.EV2.Search;

public class EnhancedAnalyzer : Analyzer
{
    protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
    {
        Tokenizer source = new StandardTokenizer(LuceneVersion.LUCENE_48, reader);
        TokenStream filter = new StandardFilter(LuceneVersion.LUCENE_48, source);
        filter = new LowerCaseFilter(LuceneVersion.LUCENE_48, filter);
        filter = new StopFilter(LuceneVersion.LUCENE_48, filter, StopAnalyzer.ENGLISH_STOP_WORDS_SET);
        // Stemming runs before ASCII folding, so the stemmer sees accented letters as they were
        // typed.
        filter = new SnowballFilter(filter, new Lucene.Net.Tartarus.Snowball.Ext.EnglishStemmer());
        filter = new ASCIIFoldingFilter(filter);

        filter = new RemovePunctuation(filter, DecodeString("èìó»", "0"));
        return new TokenStreamComponents(source, filter);
    }

    static String DecodeString(String encoded, String key)
    {
        char seed = (char)(key.ElementAt(0) + key.ElementAt(1) + key.ElementAt(2) + key.ElementAt(3));
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {

            // Each character is XORed with a mask that grows by 7 per position and is taken modulo
            // 255, so the same key applied again restores the input.
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(chars);
    }
}
