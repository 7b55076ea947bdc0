using System;
using System.Collections.Generic;
using WelreLio.Controllers;
using WelreLio.Core.Model;
using WelreLio.Desktop.Actions;
using Xunit;

namespace WelreLio.Tests
{
    // Link.DeleteLinkType (Desktop/Actions DeleteLinkTypeAction), run through its own class on the link selected in
    // the plex of the brain in front.
    [Collection("Chosen brain and desktop")] // the actions' brain and controller in front are one shared store
    public class DesktopLinkTypeActionTests
    {
        private sealed class PlexDouble : IActionPlex
        {
            public object SelectedItem { get; set; }
            public bool CanCollapseAll() => false;
            public void CollapseAll() { }
            public void ExpandAll() { }
            public void MoveDown() { }
            public void MoveLeft() { }
            public void CancelSelection() { }
            public IActionPlexSettings Settings => null;
            public void SetViewMode(WelreLio.Model.Views.ViewMode viewMode) { }
        }

        private sealed class BrainDouble : IActionBrain
        {
            public readonly List<Guid> DeletedLinkTypes = new List<Guid>();
            public IActionPlex Plex { get; } = new PlexDouble();
            public bool IsPlexActive => true;
            public IThoughtHistory History => null;
            public IActionBrainInfo Info => null;
            public void Navigate(Guid thoughtId, bool isHome, object origin) { }
            public void DeleteLinkType(Guid linkTypeId) => DeletedLinkTypes.Add(linkTypeId);
        }

        // The selected link's type is deleted only while the brain can be edited; a link without a type deletes nothing.
        [Fact]
        public void DeleteLinkType_DeletesTheSelectedLinksTypeWhileTheBrainCanBeEdited()
        {
            var brain = new BrainDouble();
            Link link = Link.CreateNew();
            link.TypeId = Guid.NewGuid();
            ((PlexDouble)brain.Plex).SelectedItem = link;
            var controller = new BrainController(new WelreLio.Core.Brain { Id = Guid.NewGuid() }) { IsEditable = false };
            try
            {
                ActionBase.Brain = brain;
                ActionBase.Controller = controller;
                Assert.False(new DeleteLinkTypeAction().Run(new ActionContext()));

                controller.IsEditable = true;
                Assert.True(new DeleteLinkTypeAction().Run(new ActionContext()));
                Guid typeId = link.TypeId.Value;
                link.TypeId = null;
                Assert.True(new DeleteLinkTypeAction().Run(new ActionContext()));
                Assert.Equal(new[] { typeId }, brain.DeletedLinkTypes);
            }
            finally
            {
                ActionBase.Brain = null;
                ActionBase.Controller = null;
            }
        }
    }
}
