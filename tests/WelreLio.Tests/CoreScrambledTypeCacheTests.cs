using System;
using WelreLio.Collections;
using WelreLio.Core.Model;
using Xunit;
using KeyedEntityCollection = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.KeyedEntityCollection<WelreLio.Core.Model.Thought>;
using LabelCollection = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.LabelCollection;

namespace WelreLio.Tests
{
    public class CoreScrambledTypeCacheTests
    {
        sealed class ThoughtCollection : KeyedEntityCollection
        {
            public readonly System.Collections.Generic.List<(Thought Parent, Thought Item)> Added = new();

            protected override void OnItemAdded(Thought reference, Thought element) => Added.Add((reference, element));
        }

        // A keyed thought collection loaded from a tree hands each item with its parent to the subclass once, keeps it
        // by id, and takes a later item only when its type is one it holds (an untyped one has no type item).
        [Fact]
        public void KeyedEntityCollection_Load_AddsEachItemOnceWithItsParent_AndAddLooksUpTheType()
        {
            var tags = new Thought { Id = Guid.NewGuid(), Name = "Tags" };
            var urgent = new Thought { Id = Guid.NewGuid(), Name = "Urgent", TypeId = tags.Id };
            var tagsNode = new KeyedTreeNode<Thought, Guid> { Value = tags };
            tagsNode.Children.Add(new KeyedTreeNode<Thought, Guid> { Value = urgent });
            var root = new KeyedTreeNode<Thought, Guid>();
            root.Children.Add(tagsNode);
            root.Children.Add(new KeyedTreeNode<Thought, Guid> { Value = tags });

            var collection = new ThoughtCollection();
            Assert.Equal(0, collection.Count);
            collection.Load(root);

            Assert.True(collection.IsLoaded);
            Assert.Equal(2, collection.Count);
            Assert.Equal((null, tags), collection.Added[0]);
            Assert.Equal((tags, urgent), collection.Added[1]);
            Assert.Same(urgent, collection.Get(urgent.Id));

            var typed = new Thought { Id = Guid.NewGuid(), TypeId = urgent.Id };
            collection.Add(typed);
            Assert.Equal((urgent, typed), collection.Added[2]);
            collection.Add(new Thought { Id = Guid.NewGuid(), TypeId = Guid.NewGuid() });
            Assert.Equal(3, collection.Added.Count);
        }

        // The label collection (link types kept by the keyed collection) resolves a label from its parent label as it
        // loads: unset thickness and direction come from the parent, its own name stays.
        [Fact]
        public void LabelCollection_Load_FillsUnsetLabelValuesFromTheParent()
        {
            var parent = new Link { Id = Guid.NewGuid(), Name = "Depends on", Thickness = 25, Direction = 2 };
            var child = new Link { Id = Guid.NewGuid(), Name = "Blocks", TypeId = parent.Id };
            var parentNode = new KeyedTreeNode<Link, Guid> { Value = parent };
            parentNode.Children.Add(new KeyedTreeNode<Link, Guid> { Value = child });
            var root = new KeyedTreeNode<Link, Guid>();
            root.Children.Add(parentNode);

            var labels = new LabelCollection();
            labels.Load(root);

            Assert.Equal("Blocks", child.EffectiveName);
            Assert.Equal(25, child.EffectiveThickness);
            Assert.Equal(2, child.EffectiveDirection);
            Assert.Same(child, labels.Get(child.Id));
        }
    }
}
