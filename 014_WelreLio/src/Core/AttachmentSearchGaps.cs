namespace WelreLio.Core
{
    // Gap: the attachment search service the core's BrainDataService takes and the client registrations register
    // (010 Client/AttachmentSearchLogic.cs and Client/ClientAttachmentSearchLogic.cs implement it); declared nowhere.
    // No caller in the tree calls a member through it, so it names none.
    public interface IAttachmentSearchLogic
    {
    }

    // Gap: the option types 010 ClientSync/SyncModel.cs imports statically (using static WelreLio.Core.SyncEnums /
    // UpdateOptions) for its two mode properties; declared nowhere, and no caller reads a value of them.
    public static class SyncEnums
    {
        public enum JsonFormatType
        {
        }
    }

    public static class UpdateOptions
    {
        public enum SwitchUpdateMode
        {
        }
    }
}
