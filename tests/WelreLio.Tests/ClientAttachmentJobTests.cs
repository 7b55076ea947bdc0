using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using WelreLio.Client;
using WelreLio.Client.AttachmentCreation;
using WelreLio.Client.Export;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Data;
using WelreLio.Core.Model.Transient;
using Xunit;

namespace WelreLio.Tests
{
    // Attachment added: a dropped file becomes an attachment operation; an internal attachment's name is clipped to
    // 150 characters and keeps its extension, a dropped path that is not there is refused with an alert.
    public class ClientAttachmentJobTests
    {
        [Fact]
        public void DroppedFile_InternalNameClippedWithExtension_MissingFileRefused()
        {
            string folder = Path.Combine(Path.GetTempPath(), "attach4-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string path = Path.Combine(folder, new string('r', 200) + ".pdf");
                File.WriteAllText(path, "report");

                var operation = new AttachmentCreationOperation(new Uri(path).AbsoluteUri, true, UrlUpdateType.AsProjected);

                Assert.True(operation.CanContinue);
                Assert.Equal(BasicAttachmentType.File, operation.BasicAttachmentType);
                Assert.Equal(path, operation.SourcePath);
                Assert.Equal(6, operation.AttachmentLength);
                Assert.Equal(150, operation.AttachmentName.Length);
                Assert.EndsWith(".pdf", operation.AttachmentName);
                Assert.Equal(operation.AttachmentName, operation.AttachmentLocation);

                var missing = new AttachmentCreationOperation(new Uri(Path.Combine(folder, "gone.txt")).AbsoluteUri, true, UrlUpdateType.AsProjected);
                Assert.False(missing.CanContinue);
                Assert.Equal(AttachmentOperationAlert.FileNotFound, missing.Alerts.Single());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    
        // A dropped web link is attached with its address as the attachment's location.
        [Fact]
        public void DroppedWebLink_KeepsItsAddressAsLocation()
        {
            var operation = new AttachmentCreationOperation("https://example.test/page", false, UrlUpdateType.AsProjected, "Example");

            Assert.Equal(BasicAttachmentType.WebPage, operation.BasicAttachmentType);
            Assert.Equal("https://example.test/page", operation.AttachmentLocation);
        }

        // Import and export: a brain exported to folders walks its thoughts in natural order ("Item 2" before
        // "Item 10"), hands each thought's newest notes to the notes writer and reports its progress up to the links step.
        [Fact]
        public void BrainFolderExport_NaturalOrder_NotesHandedOn_ProgressReported()
        {
            string root = Path.Combine(Path.GetTempPath(), "attach4-" + Guid.NewGuid().ToString("N"));
            try
            {
                var brain = new BrainData();
                var item10 = new Thought { Id = Guid.NewGuid(), Name = "Item 10", DisplayName = "Item 10" };
                var item2 = new Thought { Id = Guid.NewGuid(), Name = "Item 2", DisplayName = "Item 2" };
                brain.Thoughts.AddRange(new[] { item10, item2 });
                var notes = new Attachment { Id = Guid.NewGuid(), SourceId = item2.Id, Type = AttachmentType.Note, NoteType = NoteFormat.MarkdownText, Location = "notes.md" };
                brain.Attachments.Add(notes);
                Directory.CreateDirectory(Path.Combine(root, "attachments", item2.Id.ToString()));
                File.WriteAllText(Path.Combine(root, "attachments", item2.Id.ToString(), "notes.md"), "second item");

                var exporter = new BrainFolderExporter(new AttachmentStore(Path.Combine(root, "attachments"), brain.Attachments), brain);
                exporter.BuildTree();
                var written = new List<(Guid, string)>();
                var reported = new List<(ProgressPhase, int)>();
                exporter.ExportToFolder(Path.Combine(root, "export"), new ProgressInfo(), new ProgressReporter(p => reported.Add((p.Phase, p.Percentage))),
                    System.Threading.CancellationToken.None, (link, target) => { }, (export, folder, notesFolder) => written.Add((export.ThoughtId, export.Notes)));

                Assert.Equal(new[] { (item2.Id, "second item"), (item10.Id, "") }, written);
                Assert.Equal((ProgressPhase.Thoughts, 5), reported.First());
                Assert.Equal((ProgressPhase.Links, 98), reported.Last());
            }
            finally
            {
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }

        // Attachments from a drop: each dropped path gets its own destination from the caller, and a dropped folder
        // is walked breadth first into operations that share its destination, located under the folder's own name,
        // hidden dot entries left out; a file:// address is read as its path.
        [Fact]
        public void DroppedPaths_OneDestinationEach_FolderWalkedUnderItsName()
        {
            string root = Path.Combine(Path.GetTempPath(), "drop13-" + Guid.NewGuid().ToString("N"));
            string folder = Path.Combine(root, "trip");
            Directory.CreateDirectory(Path.Combine(folder, "photos"));
            Directory.CreateDirectory(Path.Combine(folder, ".cache"));
            File.WriteAllText(Path.Combine(folder, "plan.txt"), "plan");
            File.WriteAllText(Path.Combine(folder, ".hidden"), "x");
            File.WriteAllText(Path.Combine(folder, "photos", "beach.jpg"), "jpg");
            string single = Path.Combine(root, "ticket.pdf");
            File.WriteAllText(single, "pdf");
            try
            {
                var destinations = new List<IAttachmentDestination>();
                var group = new AttachmentCreationOperationGroup(new[] { folder, "file://" + single }, AttachmentDisposition.Copy,
                    AttachmentConflictResolution.KeepBoth, null, new NotificationManager(new RecordingNotifier()),
                    () => { var destination = new ExistingEntityAttachmentDestination(Guid.NewGuid(), WelreLio.Core.Model.EntityType.Thought); destinations.Add(destination); return destination; });

                var operations = group.Operations.ToList();
                Assert.Equal(2, destinations.Count);
                Assert.Equal(new[] { "trip", "trip/plan.txt", "trip/photos", "trip/photos/beach.jpg", "ticket.pdf" },
                    operations.Select(o => o.AttachmentLocation.Replace('\\', '/')).ToArray());
                Assert.All(operations.Take(4), o => Assert.Same(destinations[0], o.Destination));
                Assert.Same(destinations[1], operations[4].Destination);
                Assert.Equal(new[] { false, true, true, true, false }, operations.Select(o => o.IsSubOperation).ToArray());
                Assert.Equal(single, operations[4].SourcePath);
                Assert.True(group.CanContinue);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        // A move of a file that cannot be moved (here read-only) becomes a copy for the whole drop, and the user is told.
        [Fact]
        public void DroppedPaths_MoveOfReadOnlyFile_CopiedInsteadAndUserTold()
        {
            string root = Path.Combine(Path.GetTempPath(), "drop13-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string locked = Path.Combine(root, "locked.txt");
            string free = Path.Combine(root, "free.txt");
            File.WriteAllText(locked, "a");
            File.WriteAllText(free, "b");
            new FileInfo(locked).IsReadOnly = true;
            try
            {
                var notifier = new RecordingNotifier();
                var group = new AttachmentCreationOperationGroup(new[] { free, locked }, AttachmentDisposition.Move,
                    AttachmentConflictResolution.Replace, null, new NotificationManager(notifier),
                    () => new ExistingEntityAttachmentDestination(Guid.NewGuid(), WelreLio.Core.Model.EntityType.Thought));

                Assert.Equal(AttachmentDisposition.Copy, group.AttachmentDisposition);
                Assert.Single(notifier.Messages);
                Assert.Equal(2, group.Operations.Count);

                var movable = new AttachmentCreationOperationGroup(new[] { free }, AttachmentDisposition.Move,
                    AttachmentConflictResolution.Replace, null, new NotificationManager(notifier),
                    () => new ExistingEntityAttachmentDestination(Guid.NewGuid(), WelreLio.Core.Model.EntityType.Thought));
                Assert.Equal(AttachmentDisposition.Move, movable.AttachmentDisposition);
                Assert.Single(notifier.Messages);
            }
            finally
            {
                new FileInfo(locked).IsReadOnly = false;
                Directory.Delete(root, true);
            }
        }

        // A linked folder is attached as one item: it is not walked.
        [Fact]
        public void DroppedPaths_LinkedFolder_NotWalked()
        {
            string folder = Path.Combine(Path.GetTempPath(), "drop13-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "inner"));
            File.WriteAllText(Path.Combine(folder, "inner", "note.txt"), "n");
            try
            {
                var group = new AttachmentCreationOperationGroup(new[] { folder }, AttachmentDisposition.Link,
                    AttachmentConflictResolution.Skip, null, new NotificationManager(new RecordingNotifier()),
                    () => new ExistingEntityAttachmentDestination(Guid.NewGuid(), WelreLio.Core.Model.EntityType.Thought));

                var operation = Assert.Single(group.Operations);
                Assert.Equal(BasicAttachmentType.Folder, operation.BasicAttachmentType);
                Assert.False(operation.IsSubOperation);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private sealed class RecordingNotifier : IUserNotifier
        {
            public List<string> Messages { get; } = new List<string>();

            public void ShowMessage(string title, string message) => Messages.Add(message);

            public void ShowWarning(string title, string message) => Messages.Add(message);
        }
    }
}
