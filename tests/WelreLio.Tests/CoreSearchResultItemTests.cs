using System;
using WelreLio.Core.Model;
using Xunit;
using SearchResult = WelreLio.Core.SearchResult;

namespace WelreLio.Tests
{
    public class CoreSearchResultItemTests
    {
        private sealed class Entity : ISearchableEntity
        {
            public Guid Id { get; set; }
            public Guid BrainId { get; set; }
            public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType SearchableEntityType { get; set; }
            public string NameForSearch { get; set; }
            public string NameForSearchSort { get; set; }
        }

        // A search entry made from free text shows that text and keeps a description and hint; one made from an
        // entity carries the entity's id, shows its name and drops them; a nested entry shows its prefix before the
        // name and is the only kind that carries an owner.
        [Fact]
        public void SearchEntry_KeepsCustomValuesOnlyForText_AndShowsItsKindsName()
        {
            SearchResult text = SearchResult.FromText("meeting");
            text.Description = "value";
            text.Hint = "detail";
            Assert.Equal("meeting", text.DisplayName);
            Assert.Equal("value", text.Description);
            Assert.Equal("detail", text.Hint);
            Assert.Equal(Guid.Empty, text.Id);

            var entity = new Entity { Id = Guid.NewGuid(), NameForSearch = "Plan" };
            SearchResult fromEntity = SearchResult.FromEntity(entity);
            fromEntity.Description = "value";
            Assert.Null(fromEntity.Description);
            Assert.Equal(entity.Id, fromEntity.Id);
            Assert.Equal("Plan", fromEntity.DisplayName);
            Assert.Equal(Guid.Empty, fromEntity.OwnerId);

            Guid parentId = Guid.NewGuid();
            SearchResult prefixed = SearchResult.FromNested(Guid.NewGuid(), "Tag", parentId);
            prefixed.Entity = entity;
            Assert.Equal("Tag" + SearchResult.Separator + "Plan", prefixed.DisplayName);
            Assert.Equal(parentId, prefixed.OwnerId);
        }
    }
}
