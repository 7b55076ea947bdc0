using System;
using System.Collections.Generic;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using WelreLio.Client.Integrity.Checkers;
using WelreLio.Client.Integrity.Checks;
using WelreLio.Core.Model;
using WelreLio.Search;
using Xunit;

namespace WelreLio.Tests
{
    // Jobs of built files of parts 010, 011 and 012: the searcher's analyzers and the thought-name check.
    public class SearchAnalyzersAndThoughtNameCheckTests
    {
        static List<string> Tokens(Analyzer analyzer, string text)
        {
            var tokens = new List<string>();
            using (var stream = analyzer.GetTokenStream("field", new StringReader(text)))
            {
                var term = stream.AddAttribute<ICharTermAttribute>();
                stream.Reset();
                while (stream.IncrementToken())
                {
                    tokens.Add(term.ToString());
                }
                stream.End();
            }
            return tokens;
        }

        // The searcher's analyzer of its tag-like fields (WhitespaceCommaAnalyzer): words split at spaces, lowercased, and
        // the commas of a written list taken out by CommaRemovingFilter, so "Red," is indexed as "red".
        [Fact]
        public void WhitespaceCommaAnalyzer_SplitsAtSpacesLowercasesAndDropsCommas()
        {
            using var analyzer = new WhitespaceCommaAnalyzer();
            Assert.Equal(new[] { "red", "blue", "green" }, Tokens(analyzer, "Red, Blue, ,Green,"));
        }

        // The searcher's analyzer of its description and path fields (LowercaseKeywordAnalyzer): the whole value is one
        // lowercased term, spaces and separators kept.
        [Fact]
        public void LowercaseKeywordAnalyzer_KeepsTheWholeValueAsOneLowercasedTerm()
        {
            using var analyzer = new LowercaseKeywordAnalyzer();
            Assert.Equal(new[] { "projects/archive two" }, Tokens(analyzer, "Projects/Archive Two"));
        }

        // The thought-name check: a name longer than 1024 characters is cut to 1024, the thought saved and marked
        // modified, and one issue reported for it; a thought with a short name is left alone.
        [Fact]
        public void ThoughtNameLengthChecker_CutsLongNamesAndReportsThem()
        {
            var context = new IntegrityCheckContext();
            var longThought = new Thought { Id = Guid.NewGuid(), Name = new string('n', 1500) };
            var shortThought = new Thought { Id = Guid.NewGuid(), Name = "Garden" };
            context.Repository.Save(longThought, true, false);
            context.Repository.Save(shortThought, true, false);

            new ThoughtNameLengthChecker().Run(context);

            Assert.Equal(1024, longThought.Name.Length);
            Assert.Equal("Garden", shortThought.Name);
            Assert.Equal(new[] { longThought.Id }, context.ChangeTracker.Modified);
            Assert.Same(longThought, Assert.Single(context.Issues).Entity);
        }
    }
}
