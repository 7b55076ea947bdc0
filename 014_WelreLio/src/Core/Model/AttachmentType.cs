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
        // Named by the attachment-folder verifier (010 Client/AttachmentSourceDirectoryVerifier.4.cs): a file or folder in a
        // subfolder of a source's attachment folder, the notes file itself, a link attachment.
        NoteFile,
        NoteFolder,
        NotesNote,
        LinkAttachment,
    }
}
