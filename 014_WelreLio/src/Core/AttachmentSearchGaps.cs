namespace WelreLio.Core
{
    // Gap: the attachment search service the core's BrainDataService takes and the client registrations register
    // (010 Client/AttachmentSearchLogic.cs and Client/ClientAttachmentSearchLogic.cs implement it); declared nowhere.
    // No caller in the tree calls a member through it, so it names none.
    public interface IAttachmentSearchLogic
    {
    }
}
