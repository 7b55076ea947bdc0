/*
 * Builds file paths for brain attachments under the attachment payload root taken from the
 * injected folder layout. Each brain gets its own subfolder named after its Id. The resolvers
 * handed out map an attachment Id to a file in either that subfolder or a caller-given archive
 * folder.
 */
using System;
using System.IO;
using WelreLio.Backup;

namespace WelreLio.Backup.FileManagement
{
    public sealed class BrainFilePathResolverFactory : IBrainFilePathResolverFactory
    {
        private readonly BrainFolderLayout _brainFolderLayout;


        public BrainFilePathResolverFactory(BrainFolderLayout brainFolderLayout)
        {
            _brainFolderLayout = brainFolderLayout;
        }


        public void Initialize(Guid brainId, string brainFolder)
        {
        }


        public string GetAttachmentHierarchyPath(Brain brain)
        {
            // Example: root R and a brain with Id G give R/G, joined with the platform's path
            // separator.
            return Path.Combine(_brainFolderLayout.AttachmentPayloadRoot, brain.Id.ToString());
        }


        public BrainFilePathResolver GetBrainFilePathResolver(Brain brain)
        {
            // The lambda captures the brain and recomputes the brain folder on every call, so the
            // layout root is read when a path is resolved, not when the resolver is made.
            return new BrainFilePathResolver(attachmentId => Path.Combine(GetAttachmentHierarchyPath(brain), attachmentId.ToString()));
        }


        public BrainFilePathResolver GetArchivedAttachmentFilePathResolver(string attachmentFolder)
        {
            // Unlike the brain resolver, no brain subfolder is inserted, so attachment files sit
            // directly in attachmentFolder.
            return new BrainFilePathResolver(attachmentId => Path.Combine(attachmentFolder, attachmentId.ToString()));
        }
    }
}
