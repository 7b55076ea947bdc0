// Gap: the import the import dialog (Desktop/ImportDialog.5.cs) runs, in the namespace it imports
// (WelreLio.Core.DataExchange.Import); no file declares it under these or other names (its twins name it
// ImportService/ImportPreviewService, IImportService, BrainImportService and ThoughtImporter, none of them declared either).
// - Importer: a format the dialog lists by its Name and file Extensions, whose Options go with the items into the import.
//   Options carry the importer, which does the import of the items its preview found.
// - BrainZipImporter: a brain archive (written by the export, Dialogs/ExportBrainDialogGaps.cs BrainExporter) taken in by
//   the client's built archive import, UserImportExport.VerifyAndImport (010 Client/UserImportExport.cs): the preview lays the
//   archive where the import job's data lies (CoreFilePathResolver.GetSyncImportDir of the dialog's operation id, as the
//   sync's incoming container), checks it is a whole archive and lists its entries; the import brings it into a new brain
//   owned by the user (or into the current brain, through its access) and answers the objects that failed, which the
//   dialog counts and writes into its import log. The dialog's brain id and path (DesktopApp.CurrentBrainId, its
//   GetBrainPath) are the user's (its twins pass a user id there): the user's folder is named after the account key, as
//   ClientLogic.7.cs lays the users' folders under the brains root. The archive's extension and the importers' names are
//   hidden text wherever they stand: none is given here (no plain text in their place).
// - ImportPreview: what CreatePreview found: the brain it goes into, the items and attachments, a summary, whether it can be
//   imported.
// - ImportPreviewService.CreatePreview / ImportService.Import: the dialog's two steps, handed on to the importer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Client;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Results;

namespace WelreLio.Core.DataExchange.Import
{
    public abstract class Importer
    {
        protected Importer()
        {
            Options = new ImportOptions(this);
        }

        public abstract string Name { get; }

        public abstract string[] Extensions { get; }

        public ImportOptions Options { get; }

        internal abstract ImportPreview CreatePreview(ImportPreviewService service, string sourcePath, Guid operationId, bool intoCurrentBrain, Guid targetBrainId, Action<string> progress);

        internal abstract Result<List<BrainEntity>> Import(ImportService service, Guid operationId, Guid newBrainId, Guid userId, string userPath, AccessContext access, List<string> items, CancellationToken cancellation, Action<string, int> progress);
    }

    public class ImportOptions
    {
        public ImportOptions(Importer importer)
        {
            Importer = importer;
        }

        public Importer Importer { get; }
    }

    public class ImportPreview
    {
        public Guid NewBrainId { get; set; }

        public List<string> Items { get; } = new List<string>();

        public List<string> Attachments { get; } = new List<string>();

        public string Summary { get; set; }

        public bool IsValid { get; set; }
    }

    public class ImportPreviewService
    {
        public ImportPreviewService(CoreFilePathResolver paths)
        {
            Paths = paths;
        }

        internal CoreFilePathResolver Paths { get; }

        public ImportPreview CreatePreview(Importer importer, string sourcePath, Guid operationId, Guid brainId, bool intoCurrentBrain, Guid targetBrainId, Guid thoughtId, CancellationToken cancellation, Action<string> progress)
        {
            cancellation.ThrowIfCancellationRequested();
            return importer.CreatePreview(this, sourcePath, operationId, intoCurrentBrain, targetBrainId, progress);
        }
    }

    public class ImportService
    {
        public ImportService(UserImportExport archiveImport)
        {
            ArchiveImport = archiveImport;
        }

        internal UserImportExport ArchiveImport { get; }

        public Result<List<BrainEntity>> Import(Guid operationId, Guid newBrainId, Guid brainId, string brainPath, AccessContext access, List<string> items, ImportOptions options, List<string> attachments, CancellationToken cancellation, Action<string, int> progress)
        {
            return options.Importer.Import(this, operationId, newBrainId, brainId, brainPath, access, items, cancellation, progress);
        }
    }

    public class BrainZipImporter : Importer
    {
        public override string Name => string.Empty;

        public override string[] Extensions => Array.Empty<string>();

        internal override ImportPreview CreatePreview(ImportPreviewService service, string sourcePath, Guid operationId, bool intoCurrentBrain, Guid targetBrainId, Action<string> progress)
        {
            var preview = new ImportPreview { NewBrainId = intoCurrentBrain ? targetBrainId : Guid.NewGuid() };
            string container = Path.Combine(service.Paths.GetSyncImportDir(operationId), WelreLio.Core.Brains.SyncFileNames.IncomingArchive);
            Directory.CreateDirectory(Path.GetDirectoryName(container));
            File.Copy(sourcePath, container, true);
            using (var archive = new ZipFile(File.OpenRead(container)))
            {
                preview.IsValid = archive.TestArchive(true);
                foreach (ZipEntry entry in archive)
                {
                    if (!entry.IsFile)
                    {
                        continue;
                    }
                    preview.Items.Add(entry.Name);
                    if (entry.Name.Contains('/'))
                    {
                        preview.Attachments.Add(entry.Name);
                    }
                }
            }
            preview.Summary = preview.IsValid
                ? $"{Path.GetFileName(sourcePath)}: {preview.Items.Count} files, {preview.Attachments.Count} of them attachments"
                : $"{Path.GetFileName(sourcePath)} is a damaged archive";
            return preview;
        }

        internal override Result<List<BrainEntity>> Import(ImportService service, Guid operationId, Guid newBrainId, Guid userId, string userPath, AccessContext access, List<string> items, CancellationToken cancellation, Action<string, int> progress)
        {
            var owner = new CoreBrainAccessEntry { BrainId = newBrainId, AccessorId = userId, AccessType = AccessType.Owner };
            var response = service.ArchiveImport.VerifyAndImport(operationId, newBrainId, userId, Path.GetFileName(userPath), access, new[] { owner }, false, 0, cancellation, progress);
            return response.IsSuccess() ? Result<List<BrainEntity>>.Success(response.Item) : Result<List<BrainEntity>>.Failure(response.Errors);
        }
    }
}
