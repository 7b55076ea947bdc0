using System;
using WelreLio.Collections;
using WelreLio.Core.Model;
using Xunit;
using LinkTypeCache = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.LinkTypeCache;

namespace WelreLio.Tests
{
    public class CoreScrambledTypeCacheTests
    {
        // The link type cache walks a loaded type tree: a sub type fills its unset name and thickness from its parent,
        // an id met twice is skipped, and a link later resolved against a known type inherits, against an unknown one not.
        [Fact]
        public void LinkTypeCache_Load_InheritsFromParents_SkipsDuplicates_AndResolvesLinksByType()
        {
            var causes = new Link { Id = Guid.NewGuid(), Name = "Causes", Thickness = 40, Direction = 1 };
            var strong = new Link { Id = Guid.NewGuid(), TypeId = causes.Id, Thickness = -1, Direction = -1 };
            var causesNode = new KeyedTreeNode<Link, Guid> { Value = causes };
            causesNode.Children.Add(new KeyedTreeNode<Link, Guid> { Value = strong });
            var root = new KeyedTreeNode<Link, Guid>();
            root.Children.Add(causesNode);
            root.Children.Add(new KeyedTreeNode<Link, Guid> { Value = causes });

            var cache = new LinkTypeCache();
            cache.Load(root);

            Assert.True(cache.IsCached);
            Assert.Equal(2, cache.Count);
            Assert.Equal("Causes", strong.EffectiveName);
            Assert.Equal(40, strong.EffectiveThickness);
            Assert.Equal(1, strong.EffectiveDirection);

            var typed = new Link { Id = Guid.NewGuid(), TypeId = strong.Id, Thickness = 10 };
            cache.ApplyInheritance(typed);
            Assert.Equal("Causes", typed.EffectiveName);
            Assert.Equal(10, typed.EffectiveThickness);

            var untyped = new Link { Id = Guid.NewGuid(), TypeId = Guid.NewGuid(), Thickness = 10 };
            cache.ApplyInheritance(untyped);
            Assert.Equal(0, untyped.EffectiveThickness);
        }
    }
}
