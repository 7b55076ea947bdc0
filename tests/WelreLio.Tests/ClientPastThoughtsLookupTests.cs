using System;
using WelreLio.Client;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    // The past-thoughts list, through the program's own class.
    public class ClientPastThoughtsLookupTests
    {
        // Past thoughts: from a thought the user stood on, the list gives the one visited just before it.
        [Fact]
        public void PastThoughts_FirstAfterAThought_IsTheOneVisitedBeforeIt()
        {
            var past = new PastThoughtsList();
            var older = new Thought { Id = Guid.NewGuid() };
            var newer = new Thought { Id = Guid.NewGuid() };
            past.Push(older.Id);
            past.Push(newer.Id);

            Assert.Equal(older.Id, past.GetFirstAfter(newer));
        }
    }
}
