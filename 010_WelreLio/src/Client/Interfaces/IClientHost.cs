namespace WelreLio.Client.Files
{
    /// <summary>
    /// Host that shows the client's messages and state (BrainClient, BrainFileMessageHandler).
    /// </summary>
    public interface IClientHost
    {
        void ShowMessage(string title, string message, params string[] details);
    }
}
