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
    }
}
