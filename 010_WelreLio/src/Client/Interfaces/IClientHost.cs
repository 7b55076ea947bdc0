namespace WelreLio.Client.Files
{
    /// <summary>
    /// Host that shows the client's messages and state (BrainClient, BrainFileMessageHandler).
    /// </summary>
    public interface IClientHost
    {
        /// <summary>
        /// Returns the option the user picked.
        /// </summary>
        string ShowChoiceDialog(string title, string message, string[] options);

        void ShowMessage(string title, string message, params string[] details);
    }
}
