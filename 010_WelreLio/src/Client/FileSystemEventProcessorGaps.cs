// Gap: ClientLogic.TryParseAttachmentPath, which the file-system event processor (FileSystemEventProcessor.2.cs) calls to
// turn a changed path into its source and access context; its written version (ClientLogic.7.cs, not built) parses the
// account-key and brain-key folder layout of the client's own folder factory (not built either). Written here after it
// for the layout the built client uses (the registered factory's folder of each brain of the meta database, one folder
// per source under it, as the attachment-folder verifier resolves it): system files are ignored, the first folder under
// a brain's folder is the source (the brain's own id is not one), and the access context is the brain owner's, with the
// access type of the owner's entry in the client database (none without one) and pro only as the licence allows.
using System;
using System.IO;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Data.Sqlite;

namespace WelreLio.Client
{
    public partial class ClientLogic
    {
        public bool TryParseAttachmentPath(string filePath, out string accountKey, out string brainKey, out Guid sourceId, out string pathRelativeToSource, out AccessContext accessContext)
        {
            accountKey = "";
            brainKey = "";
            sourceId = Guid.Empty;
            pathRelativeToSource = "";
            accessContext = null;

            string fileName = Path.GetFileName(filePath);
            if (string.IsNullOrEmpty(fileName) || fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$' ||
                fileName == "Brain.db" || fileName == "Brain.db-journal" || fileName.EndsWith(".Ignore", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            foreach (var entry in _brainEntries)
            {
                string brainFolder = _filePathResolverFactory.GetBrainFolder(new BrainDescriptor { Id = entry.BrainId });
                if (!filePath.StartsWith(brainFolder + Path.DirectorySeparatorChar, StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                var pathParts = filePath.Substring(brainFolder.Length + 1).Split(Path.DirectorySeparatorChar);
                if (!Guid.TryParse(pathParts[0], out sourceId) || sourceId == entry.BrainId)
                {
                    return false;
                }

                pathRelativeToSource = string.Join(Path.DirectorySeparatorChar.ToString(), pathParts.Skip(1));
                brainKey = entry.BrainKey;
                AccessType accessType;
                using (var connection = _clientDataConnectionManager.GetConnection())
                {
                    accessType = connection.GetBrainAccessEntry(entry.BrainId, entry.UserId)?.AccessType ?? AccessType.None;
                }
                accessContext = new AccessContext(entry.UserId, accountKey, entry.BrainId, brainKey, accessType, _allowProProvider.IsProAllowed(entry.BrainId));
                return true;
            }

            return false;
        }
    }
}
