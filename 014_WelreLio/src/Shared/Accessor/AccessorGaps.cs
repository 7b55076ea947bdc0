// Gap: the types AccessorContentsPath names and no file declares, written from its calls.
using System;

namespace WelreLio.Shared.Accessor
{
    // A file of a brain's data: what kind it is, the id of the brain or item it belongs to, and its location there.
    public class AccessorDataFile
    {
        public AccessorDataFileType Type { get; set; }

        public Guid SourceId { get; set; }

        public string Location { get; set; }
    }

    // The kinds of data file AccessorContentsPath.GetPath places, in the order it tests them.
    public enum AccessorDataFileType
    {
        Attachments,
        BrainAttachments,
        BrainLinks,
        Links,
        Thoughts,
        MindMaps,
        VectorIcons,
        Notes,
        BrainNotes,
        Backgrounds
    }

    // The folder and file names of a brain's layout. Their texts stand nowhere in the tree: unset, so the paths under
    // them (contents, resources, vector icons, notes) can't be made.
    public static class BrainFolderNames
    {
        public static readonly string ResourcesFolder;

        public static readonly string ContentFolder;

        public static readonly string VectorIconsFolder;

        public static readonly string BrainNotesFileName;
    }
}
