using System;

namespace WelreLio.Client.Sync
{
    /// <summary>
    /// Questions and messages of the sync orchestrator.
    /// </summary>
    public interface IUserDialogs
    {
        /// <summary>
        /// Returns the option the user picked.
        /// </summary>
        string Ask(string title, string message, string[] options);

        void ShowMessage(string title, string message);
    }

    /// <summary>
    /// Questions, messages and transfer state of the sync job manager.
    /// </summary>
    public interface ISyncUserInterface
    {
        /// <summary>
        /// Returns the option the user picked.
        /// </summary>
        string Ask(string title, string message, string[] options);

        void ShowMessage(string title, string message);
    }
}
