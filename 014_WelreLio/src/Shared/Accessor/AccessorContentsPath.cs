/*
 * Maps an accessor data file to a full path. Every path starts from a brain folder returned by the
 * delegate given at construction. GetPath picks a subfolder according to the file type and
 * combines it with the file's location, while the other public methods expose those folder paths
 * directly. Types that match no branch fall through to the raw location.
 */
using System;
using System.IO;
using WelreLio.Shared.Access;

namespace WelreLio.Shared.Accessor
{
    public sealed class AccessorContentsPath
    {
        private readonly Func<Guid, String> _brainPathProvider;

        public AccessorContentsPath(Func<Guid, String> brainPathProvider)
        {
            _brainPathProvider = brainPathProvider;
        }

        /// <summary>
        /// Attachments, brain attachments and backgrounds sit directly under the brain folder.
        /// Thoughts and mind maps go under the content folder, vector icons under resources and
        /// then the vector icons folder, and notes under resources. Brain notes resolve to one
        /// fixed file, whatever Location holds.
        /// </summary>
        public String GetPath(AccessorDataFile dataFile)
        {
            if (dataFile.Type ==
                AccessorDataFileType.Attachments ||
                dataFile.Type ==
                AccessorDataFileType.BrainAttachments)
            {
                // Path.Combine returns the second argument alone when it is rooted, so an absolute
                // Location bypasses the brain folder.
                return Path.Combine(
                    GetBrainPath
                        (dataFile.SourceId), dataFile.Location);
            }
            // Link locations may use forward slashes. Where the separator is a backslash they are
            // converted first, so "a/b.txt" becomes "a\b.txt" before combining; elsewhere the
            // location is combined unchanged.
            if (dataFile.Type ==
                AccessorDataFileType.BrainLinks ||
                dataFile.Type ==
                AccessorDataFileType.Links)
            {
                String location =
                    dataFile
                        .Location;
                if
                    (Path.DirectorySeparatorChar ==
                     '\\')
                {
                    location =
                        location
                            .Replace('/', '\\');
                }
                return
                    Path.Combine(
                        GetBrainPath
                            (dataFile
                                 .SourceId),
                        location);
            }
            if (dataFile.Type ==
                AccessorDataFileType.Thoughts)
            {
                return GetThoughtPath(dataFile);
            }
            if (dataFile.Type ==
                AccessorDataFileType.MindMaps)
            {
                return Path.Combine(GetContentPath(dataFile.SourceId), dataFile.Location);
            }
            if (dataFile.Type ==
                AccessorDataFileType.VectorIcons)
            {
                return Path.Combine(GetVectorIconsPath(dataFile.SourceId), dataFile.Location);
            }
            if (dataFile.Type ==
                AccessorDataFileType.Notes)
            {
                return Path.Combine(GetNotesPath(dataFile.SourceId), dataFile.Location);
            }
            if (dataFile.Type ==
                AccessorDataFileType.BrainNotes)
            {
                return GetBrainNotesPath(dataFile.SourceId);
            }
            if (dataFile.Type ==
                AccessorDataFileType.Backgrounds)
            {
                return Path.Combine(GetBrainPath(dataFile.SourceId), dataFile.Location);
            }
            // Any other type returns Location as it is, with no brain folder in front of it.
            return dataFile.Location;
        }

        /// <summary>
        /// Each call invokes the provider again, since no result is cached.
        /// </summary>
        public String GetBrainPath(Guid brainId)
        {
            return _brainPathProvider.Invoke(brainId);
        }

        public String GetResourcesPath(Guid brainId)
        {
            return Path.Combine(GetBrainPath(brainId), BrainFolderNames.ResourcesFolder);
        }

        public String GetContentPath(Guid brainId)
        {
            return Path.Combine(GetBrainPath
                                    (brainId), BrainFolderNames.ContentFolder);
        }

        public String GetVectorIconsPath(Guid brainId)
        {
            return Path.Combine(
                GetBrainPath(
                    brainId), BrainFolderNames.ResourcesFolder,
                BrainFolderNames.VectorIconsFolder);
        }

        /// <summary>
        /// Gives the same folder as GetResourcesPath, but builds it separately from the brain path.
        /// </summary>
        public String GetNotesPath(Guid brainId)
        {
            return Path.Combine(GetBrainPath(
                                    brainId), BrainFolderNames.ResourcesFolder);
        }

        public String GetBrainNotesPath(Guid brainId)
        {
            return Path.Combine(
                GetResourcesPath(
                    brainId), BrainFolderNames.BrainNotesFileName);
        }

        /// <summary>
        /// Resolves exactly as the MindMaps branch does: content folder followed by the file's
        /// location.
        /// </summary>
        public String GetThoughtPath
            (AccessorDataFile dataFile)
        {
            return Path.Combine(GetContentPath(dataFile.SourceId), dataFile.Location);
        }
    }
}
