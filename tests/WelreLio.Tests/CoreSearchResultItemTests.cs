using System;
using WelreLio.Core.Model;
using Xunit;
using SearchResultItem = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.SearchResultItem;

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

        // A search entry made from free text shows that text and keeps a custom value and detail; one made from an
        // entity carries the entity's id, shows its name and drops custom values; a prefixed entry shows its prefix
        // before the name and is the only kind that carries a parent.
        [Fact]
        public void SearchEntry_KeepsCustomValuesOnlyForText_AndShowsItsKindsName()
        {
            SearchResultItem text = SearchResultItem.FromText("meeting");
            text.CustomValue = "value";
            text.CustomDetail = "detail";
            Assert.Equal("meeting", text.DisplayName);
            Assert.Equal("value", text.CustomValue);
            Assert.Equal("detail", text.CustomDetail);
            Assert.Equal(Guid.Empty, text.Id);

            var entity = new Entity { Id = Guid.NewGuid(), NameForSearch = "Plan" };
            SearchResultItem fromEntity = SearchResultItem.FromEntity(entity);
            fromEntity.CustomValue = "value";
            Assert.Null(fromEntity.CustomValue);
            Assert.Equal(entity.Id, fromEntity.Id);
            Assert.Equal("Plan", fromEntity.DisplayName);
            Assert.Equal(Guid.Empty, fromEntity.ParentId);

            Guid parentId = Guid.NewGuid();
            SearchResultItem prefixed = SearchResultItem.FromPrefixedId(Guid.NewGuid(), "Tag", parentId);
            prefixed.Entity = entity;
            Assert.Equal("Tag" + SearchResultItem.Separator + "Plan", prefixed.DisplayName);
            Assert.Equal(parentId, prefixed.ParentId);
        }
    }
}
