namespace WelreLio.Client
{
    /// <summary>
    /// Tells the user about sync and import results (BrainSyncService, AttachmentImportBatch).
    /// </summary>
    public interface IUserNotifier
    {
        void ShowMessage(string title, string message);
    }
}
