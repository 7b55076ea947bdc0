using System.Collections.Generic;
using System.IO;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Util;
using WelreLio.Search;
using Xunit;

namespace WelreLio.Tests
{
    public class SearchDelimiterSplitTests
    {
        [Fact]
        public void ATokenHoldingDelimitersComesOutAsItsPartsInOrder()
        {
            var tokens = new List<string>();
            using (var stream = new DelimiterSplitFilter(new WhitespaceTokenizer(LuceneVersion.LUCENE_48, new StringReader("alpha/beta.gamma delta")), "/."))
            {
                var term = stream.GetAttribute<ICharTermAttribute>();
                stream.Reset();
                while (stream.IncrementToken())
                    tokens.Add(term.ToString());
                stream.End();
            }

            Assert.Equal(new[] { "alpha", "beta", "gamma", "delta" }, tokens);
        }
    }
}
