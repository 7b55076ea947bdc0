using System;
using System.Linq;
using WelreLio.Controllers;
using WelreLio.Core.Model;
using WelreLio.Desktop.Actions;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // the actions' controller in front is one shared store
    public class ThoughtLinkJobTests
    {
        // Selection.LinkAsChildren links every selected thought to the thought in focus and stores the links in the brain:
        // a link that already joins two of them is turned, not doubled; a brain that can't be edited gets no link.
        [Fact]
        public void LinkAsChildren_StoresOneLinkPerSelectedThought_AndTurnsAnExistingOne()
        {
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid() };
            Thought focus = Thought.Create("Plan"), first = Thought.Create("Step 1"), second = Thought.Create("Step 2");
            brain.GetThoughts().AddRange(new[] { focus, first, second });
            Link existing = Link.CreateNew();
            existing.ThoughtIdA = focus.Id;
            existing.ThoughtIdB = first.Id;
            existing.Relation = LinkRelation.Jump;
            brain.GetLinks().Add(existing);

            var controller = new BrainController(brain);
            controller.Selection.FocusThought = focus;
            controller.Selection.SelectedIds.AddRange(new[] { first.Id, second.Id });
            try
            {
                ActionBase.Controller = controller;
                controller.IsEditable = false;
                Assert.False(new LinkAsChildrenAction().Run(new ActionContext()));
                Assert.Single(brain.GetLinks());

                controller.IsEditable = true;
                Assert.True(new LinkAsChildrenAction().Run(new ActionContext()));
            }
            finally
            {
                ActionBase.Controller = null;
            }

            Assert.Equal(2, brain.GetLinks().Count);
            Assert.Equal(LinkRelation.Parent, existing.Relation);
            Link added = brain.GetLinks().Single(link => link != existing);
            Assert.Equal((second.Id, focus.Id, LinkRelation.Child, brain.Id), (added.ThoughtIdA, added.ThoughtIdB, added.Relation, added.BrainId));
        }
    }
}
