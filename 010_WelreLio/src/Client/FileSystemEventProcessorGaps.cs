// Gap: ClientLogic.TryParseAttachmentPath, which the file-system event processor (FileSystemEventProcessor.2.cs) calls to
// turn a changed path into its source and access context; written after its version in ClientLogic.7.cs (not built), on
// the layout of the client's own folder factory (ClientBrainFilePathResolverFactory.cs): under the brains root
// (ApplicationFilePathResolver.ResolveBrainsRoot, resolved as the factory resolves its collaborators) lie the account
// key's folder, the brain key's folder and one folder per source. System files are ignored, a path needs those three
// folders; the brain is the meta database's entry of that key (keys are unique there), and the access context is that
// entry's user's, with the access type of its entry in the client database (none without one) and pro only as the
// licence allows. ClientLogic.7.cs's Windows-only repair of a drive letter's case is left to that version.
using System;
using System.IO;
using System.Linq;
using WelreLio.Core.Model;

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

            var brainRoot = _dependencyResolver.Resolve<ApplicationFilePathResolver>().ResolveBrainsRoot();
            if (!filePath.StartsWith(brainRoot, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            var pathParts = filePath.Substring(brainRoot.Length + 1).Split(Path.DirectorySeparatorChar);
            if (pathParts.Length < 3)
            {
                return false;
            }

            var entryBrainKey = pathParts[1];
            var entry = _brainEntries.SingleOrDefault(brain => brain.BrainKey == entryBrainKey);
            if (entry == null || !Guid.TryParse(pathParts[2], out sourceId))
            {
                return false;
            }

            accountKey = pathParts[0];
            brainKey = entry.BrainKey;
            pathRelativeToSource = string.Join(Path.DirectorySeparatorChar.ToString(), pathParts.Skip(3));
            AccessType accessType;
            using (var connection = _clientDataConnectionManager.GetConnection())
            {
                accessType = connection.GetBrainAccessEntry(entry.BrainId, entry.UserId)?.AccessType ?? AccessType.None;
            }
            accessContext = new AccessContext(entry.UserId, accountKey, entry.BrainId, brainKey, accessType, _allowProProvider.IsProAllowed(entry.BrainId));
            return true;
        }
    }
}
