namespace WelreLio.Core.Model
{
    // Gap: the members that Attachment and its callers name.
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
        // Named by the brain client (010 ___xxxx____x___x___xx_x_/_____xxx__x_x____x___x_.cs; NestedFile, NestedFolder and the
        // note's copied image in the readable Client/WelreLioClient.cs): a file copied in for a note, a file or folder imported
        // inside an imported folder.
        CopiedFile,
        InternalSubFile,
        InternalSubFolder,
        // The attachment kinds the brain client's base (010 ___x__x_x____xxxx__x_xxx.cs) lists for display, under its scrambled
        // names, in the order of the readable Client/BrainContext.cs (Thought, Jump, WebPage, RDFResource, File, Application,
        // Directory, Executable, Image, Mail, MagnetLink); File and Image are the values above.
        __xx___x__xxxx_x__xxxx____,
        __xxx__x_xxxx__x___,
        ______xx____xxxx___x,
        __xxxxx__x_x_xx_xx___,
        __x______xxxx___xxx_x,
        __xx_______x__x_xxxx_,
        __xxxxx___xx_x__xx_x_,
        __x_______x__x__x___,
        __x__xxx__x______x_x_,
        __x_x__x_xxx_x_x_____ = File,
        ________x__x_x__x___ = Image,
        // The internal and external file of the base's attachment creation (010 ___x__x_x____xxxx__x_xxx.6.cs; InternalFile and
        // ExternalFile in the readable Sync/ThoughtServiceBase.3.cs).
        On = InternalFile,
        W64 = ExternalFile,
        // The kind of the note attachments the base's .3.cs looks up by the note file's location (File in the readable
        // Client/BrainContext.3.cs, GetAttachmentsByLocation).
        __xxxx____x = File,
        // The note's copied image, taken into the brain as an internal file (010 the base's long-named partial; the readable
        // Client/WelreLioClient.cs copies it as CopiedFile's internal file).
        ___xxx_x__x___x_ = InternalFile,
    }
}
