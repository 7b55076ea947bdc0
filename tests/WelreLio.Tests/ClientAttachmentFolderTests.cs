using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using TinyIoC;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Core;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Undo;
using WelreLio.Data.Sqlite;
using Xunit;

namespace WelreLio.Tests
{
    // The attachment-folder verifier (010 Client/AttachmentSourceDirectoryVerifier.4.cs) and the file-system event processor
    // that hands it changed paths (FileSystemEventProcessor.2.cs), on a brain database in a temp folder as the registered brain
    // data manager lays it out and a source's folder as the client's own folder factory (ClientBrainFilePathResolverFactory)
    // lays it out (brains root / account key / brain key of the meta database / source id): a file whose size or date changed
    // gets its record updated, a file reported deleted loses its record, and a change under a source's folder reaches the verifier.
    [Collection("Spelling languages")] // CoreSettings takes its default language from Ixlerio.SpellChecker.Dictionaries, which these tests fill once
    public class ClientAttachmentFolderTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("client-attachments-").FullName;
        readonly Guid brainId = Guid.NewGuid(), userId = Guid.NewGuid(), sourceId = Guid.NewGuid();
        readonly BrainFilePathResolverFactory folders;
        readonly SqliteBrainDataConnectionManager brains;
        readonly ClientLogic clientLogic;
        readonly ClientBrainFilePathResolverFactory clientFolders;
        readonly string sourceFolder;

        public ClientAttachmentFolderTests()
        {
            folders = new BrainFilePathResolverFactory(new BrainStorageSettings { BrainsFolderPath = Path.Combine(directory, "BrainData") });
            brains = new SqliteBrainDataConnectionManager(new BrainDataSettings(), folders);
            brains.CreateDatabase(new BrainDescriptor { Id = brainId });
            Directory.CreateDirectory(Path.Combine(directory, "MetaDB"));
            using (var sqlite = new SqliteConnection("Data Source=" + Path.Combine(directory, "MetaDB", "WelreLioMeta.db")))
            {
                sqlite.Open();
                var cmd = sqlite.CreateCommand();
                cmd.CommandText =
                    "CREATE TABLE ClientBrains (Id TEXT PRIMARY KEY, BrainId TEXT, UserId TEXT, AutoSync INTEGER, BrainKey INTEGER, LastSyncDate INTEGER, BrainStatus INTEGER, ConsecutiveSyncFailureCount INTEGER);" +
                    "CREATE TABLE BrainAccessEntries (Id TEXT PRIMARY KEY, AccessorId TEXT, BrainId TEXT, AccessType INTEGER);" +
                    "CREATE TABLE ClientSyncJobs (Id TEXT PRIMARY KEY, Data TEXT);" +
                    "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);" +
                    "INSERT INTO ClientBrains VALUES ($c, $b, $u, 0, 1, 0, 0, 0);" +
                    "INSERT INTO BrainAccessEntries VALUES ($e, $u, $b, 3);";
                cmd.Parameters.AddWithValue("$c", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("$e", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("$b", brainId.ToString());
                cmd.Parameters.AddWithValue("$u", userId.ToString());
                cmd.ExecuteNonQuery();
            }
            var configuration = new CoreConfiguration { ApplicationDataDirectory = directory, BrainDataDirectory = Path.Combine(directory, "Brains") };
            var meta = new SqliteClientDataConnectionManager(configuration);
            var container = new TinyIoCContainer();
            var resolver = new TinyIoCDependencyResolver(container);
            clientLogic = new ClientLogic(new WelreLio.Client.Connections.DataConnectionManager(), brains,
                new WelreLio.Client.Connections.FolderResolver(configuration), folders,
                WelreLio.Desktop.MessageService.Default, resolver, meta, null, new Unlicensed(), new WelreLio.Client.Connections.ApplicationFolderResolver());
            clientLogic.LoadBrains();
            if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
            {
                Ixlerio.SpellChecker.Dictionaries.Add("en-US");
            }
            var settings = new CoreSettings(meta);
            container.Register(clientLogic);
            container.Register(settings);
            container.Register(new ApplicationFilePathResolver(configuration, new WelreLio.Core.FileSystem.CoreFilePathResolver(configuration), settings));
            clientFolders = new ClientBrainFilePathResolverFactory(resolver, configuration);
            sourceFolder = Path.Combine(directory, "Brains", "A01", "B01", sourceId.ToString());
            Directory.CreateDirectory(sourceFolder);
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        sealed class Notifier : IUserNotifier
        {
            public void ShowMessage(string title, string message) { }
            public void ShowWarning(string title, string message) { }
        }

        sealed class Unlicensed : IAllowProProvider
        {
            public bool IsProAllowed(Guid brainId) => false;
            public bool IsEditingAllowed(Guid brainId) => false;
            public DateTime GetExpirationDate(Guid brainId) => DateTime.MinValue;
        }

        AttachmentSourceDirectoryVerifier CreateVerifier() =>
            new AttachmentSourceDirectoryVerifier(brains, clientFolders,
                new BrainTransactionProvider(new WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x(), null, new UndoRedoManager(), brains),
                new BrainLogic(brains), clientLogic, new NotificationManager(new Notifier()), null);

        Attachment AddRecord(string name, long length, DateTime written)
        {
            var attachment = new Attachment(brainId, sourceId, Attachment.SourceKind.Thought, name, name, length, written, AttachmentType.File);
            using var context = brains.CreateContext(new BrainDescriptor { Id = brainId });
            context.Add(attachment);
            context.SaveChanges();
            return attachment;
        }

        Attachment Find(Guid id)
        {
            using var context = brains.CreateContext(new BrainDescriptor { Id = brainId });
            return context.Set<Attachment>().AsNoTracking().SingleOrDefault(attachment => attachment.Id == id);
        }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void Verifier_UpdatesAChangedFile_AndRemovesOneReportedDeleted()
        {
            var changedPath = Path.Combine(sourceFolder, "report.txt");
            File.WriteAllText(changedPath, "twelve bytes");
            var written = File.GetLastWriteTimeUtc(changedPath);
            var changed = AddRecord("report.txt", 5, written.AddMinutes(-10));
            var gone = AddRecord("gone.txt", 3, written);
            var kept = AddRecord("moved.txt", 3, written);
            var verifier = CreateVerifier();

            verifier.AddDeletedFilePath(Path.Combine(sourceFolder, "gone.txt"));
            verifier.AddWork(sourceId, Attachment.SourceKind.Thought, new AccessContext(userId, "A01", brainId, "B01", AccessType.Write, false));

            WaitFor(() => Find(gone.Id) == null);
            Assert.Null(Find(gone.Id));
            Assert.Equal(12, Find(changed.Id).DataLength);
            Assert.Equal(written, Find(changed.Id).FileModificationDateTime.Value, TimeSpan.FromSeconds(1));
            Assert.NotNull(Find(kept.Id));
        }

        [Fact]
        public void Processor_HandsAChangeUnderASourceFolder_ToTheVerifier()
        {
            var changedPath = Path.Combine(sourceFolder, "report.txt");
            File.WriteAllText(changedPath, "twelve bytes");
            var changed = AddRecord("report.txt", 5, File.GetLastWriteTimeUtc(changedPath).AddMinutes(-10));
            var container = new TinyIoCContainer();
            container.Register(CreateVerifier());
            IFileSystemEventProcessor processor = new FileSystemEventProcessor(new TinyIoCDependencyResolver(container), clientLogic);

            processor.FileSystemEvent(new FileSystemEvent { FilePath = Path.Combine(sourceFolder, ".hidden"), EventType = FileSystemEventType.Modified });
            processor.FileSystemEvent(new FileSystemEvent { FilePath = changedPath, EventType = FileSystemEventType.Modified });

            WaitFor(() => Find(changed.Id).DataLength == 12);
            Assert.Equal(12, Find(changed.Id).DataLength);
        }
    }
}
