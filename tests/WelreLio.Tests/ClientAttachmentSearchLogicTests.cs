using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Data.Sqlite;
using Xunit;

namespace WelreLio.Tests
{
    // The client's attachment search (010 Client/ClientAttachmentSearchLogic.cs) over a brain database in a temp folder,
    // as the registered brain data manager lays it out: an external file the platform's file search finds is looked up
    // among the file attachments recorded at that location, so a web link to the same place or a file recorded elsewhere
    // is no hit; a listed file that is gone is skipped; an empty query answers nothing and both kinds at once are refused.
    public class ClientAttachmentSearchLogicTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("client-search-").FullName;

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        // The platform's file search (Spotlight on the Mac): here the files it would list.
        public class NativeSearch : DispatchProxy
        {
            public List<string> Files;

            protected override object Invoke(MethodInfo targetMethod, object[] args) =>
                targetMethod.Name == nameof(INativeClientUtilities.FileSearch) ? new List<string>(Files) : throw new NotSupportedException(targetMethod.Name);
        }

        sealed class BrainFolders : WelreLio.Core.FileSystem.IBrainFilePathResolverFactory
        {
            readonly string folder;
            public BrainFolders(string folder) => this.folder = folder;
            public void RegisterSpecialBrainDirectory(Guid brainId, string path) => throw new NotSupportedException();
            public string ResolveBrainDirectory(AccessContext accessContext) => folder;
            public BrainFilePathResolver CreateWithAccessContext(AccessContext accessContext) => throw new NotSupportedException();
        }

        [Fact]
        public void ExternalSearchLooksUpOnlyFileAttachmentsAtTheFoundLocation()
        {
            Guid brainId = Guid.NewGuid(), sourceId = Guid.NewGuid();
            var brains = new SqliteBrainDataConnectionManager(new BrainDataSettings(),
                new BrainFilePathResolverFactory(new BrainStorageSettings { BrainsFolderPath = Path.Combine(directory, "BrainData") }));
            brains.CreateDatabase(new BrainDescriptor { Id = brainId });
            string report = Path.Combine(directory, "Documents", "report.pdf");
            Directory.CreateDirectory(Path.GetDirectoryName(report));
            File.WriteAllText(report, "pdf");
            using (var context = brains.CreateContext(new BrainDescriptor { Id = brainId }))
            {
                context.Add(new Attachment(brainId, sourceId, Attachment.SourceKind.Thought, "report.pdf", Path.Combine(directory, "Old", "report.pdf"), 3, DateTime.UtcNow, AttachmentType.File));
                context.Add(new Attachment(brainId, sourceId, Attachment.SourceKind.Thought, "report.pdf", report, 3, DateTime.UtcNow, AttachmentType.Url));
                context.Add(new Attachment(brainId, sourceId, Attachment.SourceKind.Thought, "report.pdf", report, 3, DateTime.UtcNow, AttachmentType.File));
                context.SaveChanges();
            }
            var native = DispatchProxy.Create<INativeClientUtilities, NativeSearch>();
            ((NativeSearch)(object)native).Files = new List<string> { Path.Combine(directory, "Documents", "gone.pdf"), report };
            var search = new ClientAttachmentSearchLogic(brains, new BrainFolders(Path.Combine(directory, "BrainData")), native, null);
            var accessContext = new AccessContext(Guid.NewGuid(), "A01", brainId, "B01", AccessType.Write);

            var results = search.AttachmentSearch(accessContext, "report", false, true);

            Assert.Equal(sourceId, Assert.Single(results).OwnerId);
            Assert.Empty(search.AttachmentSearch(accessContext, " ", false, true));
            Assert.ThrowsAny<Exception>(() => search.AttachmentSearch(accessContext, "report", true, true));
        }
    }
}
