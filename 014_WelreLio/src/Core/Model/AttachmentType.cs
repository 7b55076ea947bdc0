namespace WelreLio.Core.Model
{
    // Declared nowhere in the first commit: the members that Attachment and its callers name.
    public enum AttachmentType
    {
        Note,
        InternalFile,
        InternalDirectory,
        ExternalFile,
        ExternalDirectory,
        WebLink,
        Image,
        Audio,
        Video,
        Pdf,
        Text,
        File,
        Folder,
        InternalFolder,
        ExternalFolder,
        Url,
        Icon,
        ExternalUrl,
        NotesFile,
        ImportedFile,
        ExternalLink,
        FileLink,
        FolderLink,
        NotesImage,
        NotesResource,
    }
}
