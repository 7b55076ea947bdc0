using System;
using System.Linq;
using WelreLio.Client;
using Xunit;

namespace WelreLio.Tests
{
    // The list of past thoughts a brain keeps while the user moves through it: a thought visited again moves to the
    // front instead of standing twice, and once more than 100 are kept the 25 oldest are dropped.
    public class ClientPastThoughtsTests
    {
        [Fact]
        public void VisitedAgain_MovesToTheFront_AndTheOldestAreDroppedPastAHundred()
        {
            var past = new PastThoughtsList();
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            past.Push(first);
            past.Push(second);
            past.Push(first);

            Assert.Equal(new[] { first, second }, past.AsList());

            var visited = Enumerable.Range(0, 99).Select(_ => Guid.NewGuid()).ToList();
            visited.ForEach(past.Push);

            Assert.Equal(76, past.Count);
            Assert.Equal(visited.Last(), past.Peek());
            Assert.DoesNotContain(first, past.AsList());
        }
    }
}
