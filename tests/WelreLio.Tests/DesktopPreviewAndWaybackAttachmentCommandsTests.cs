using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop;
using WelreLio.Desktop.Commands;
using WelreLio.Desktop.Plugins;
using Xunit;

namespace WelreLio.Tests
{
    // Attachment.PreviewAttachment and Attachment.OpenWaybackAttachment (Desktop/Plugins, on AttachmentCommand), reached by
    // their names through the command manager on the attachments selected in the tab in front.
    [Collection("Chosen brain and desktop")] // the commands' tab in front and attachment selection are one shared store
    public class DesktopPreviewAndWaybackAttachmentCommandsTests
    {
        private sealed class TabDouble : ITabContent
        {
            public readonly List<string> Previewed = new List<string>();
            public PreviewPanel PreviewPane { get; } = new PreviewPanel();
            public void ShowPreview(string location) => Previewed.Add(location);
        }

        private static AttachmentItem Item(AttachmentType type, string location)
            => new AttachmentItem(new Attachment { Type = type, Location = location }, null);

        private static void Select(bool focused, params AttachmentItem[] items)
        {
            AttachmentCommand.AttachmentsFocused = focused;
            AttachmentCommand.SelectedAttachments = new List<AttachmentItem>(items);
        }

        // One attachment selected in the focused list is previewed in the tab; two, or a list without focus, are not.
        [Fact]
        public void PreviewAttachment_PreviewsTheOneSelectedAttachmentOfTheFocusedList()
        {
            var tab = new TabDouble();
            AttachmentItem pdf = Item(AttachmentType.Pdf, "/tmp/paper.pdf");
            try
            {
                AppCommand.CurrentTab = tab;
                Select(true, pdf, Item(AttachmentType.File, "/tmp/other.txt"));
                Assert.False(CommandManager.Execute("Attachment.PreviewAttachment", new CommandContext()));
                Select(false, pdf);
                Assert.False(CommandManager.Execute("Attachment.PreviewAttachment", new CommandContext()));

                Select(true, pdf);
                Assert.True(CommandManager.Execute("Attachment.PreviewAttachment", new CommandContext()));
                Assert.Equal(new[] { "/tmp/paper.pdf" }, tab.Previewed);
            }
            finally
            {
                AppCommand.CurrentTab = null;
                Select(false);
            }
        }

        // The archived copy is offered for a selected web link only.
        [Fact]
        public void OpenWaybackAttachment_IsShownForASelectedWebLinkOnly()
        {
            AppCommand command = CommandManager.Get("Attachment.OpenWaybackAttachment");
            try
            {
                Select(true, Item(AttachmentType.File, "/tmp/other.txt"));
                Assert.False(command.IsVisible(new CommandContext()));

                Select(true, Item(AttachmentType.Url, "https://example.org/"));
                Assert.True(command.IsVisible(new CommandContext()));
                Assert.True(command.IsEnabled(new CommandContext()));
            }
            finally
            {
                Select(false);
            }
        }
    }
}
