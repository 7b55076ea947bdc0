using System;
using System.Linq;
using Xunit;
using SearchToken = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.SearchToken;
using SearchTokenizer = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.SearchTokenizer;

namespace WelreLio.Tests
{
    // The search tokenizer of 014, run headless.
    public class CoreSearchTokenizerTests
    {
        // The search tokenizer turns a thought into its search tokens: the words of its name (accents dropped, lower
        // case) and their initials under the name field, the words of its label under the label field, each token
        // carrying the thought's brain and id.
        [Fact]
        public void Tokenizer_TurnsAThoughtsNameAndLabelIntoSearchTokens()
        {
            var thought = WelreLio.Core.Model.Thought.Create("Café Plan");
            thought.BrainId = Guid.NewGuid();
            thought.Label = "Weekly";

            var tokens = SearchTokenizer.CreateTokens(thought);

            Assert.All(tokens, token =>
            {
                Assert.Equal(thought.Id, token.SourceId);
                Assert.Equal(thought.BrainId, token.BrainId);
            });
            var nameField = SearchToken.SourceField.___xx____xx____x__x_x_;
            var labelField = SearchToken.SourceField.__xx__x__x_x_xx__x____x_;
            Assert.Equal(new[] { "cafe", "plan", "cp" },
                tokens.Where(token => token.__xxx_xxx_x_x__x__x_x__x == nameField).Select(token => token.Term));
            Assert.Equal(new[] { "weekly" },
                tokens.Where(token => token.__xxx_xxx_x_x__x__x_x__x == labelField).Select(token => token.Term));
        }
    }
}
