using System.Net.Http;

namespace WelreLio.Client
{
    /// <summary>
    /// Interface for native client utility methods.
    /// </summary>
    public partial interface INativeClientUtilities
    {
        /// <summary>
        /// Copies a string to the clipboard.
        /// </summary>
        /// <param name="text">The string to copy.</param>
        void CopyToClipboard(string text);

        /// <summary>
        /// Gets the clipboard content as a string, or null if unable to get clipboard content.
        /// </summary>
        /// <returns>String from the clipboard or null.</returns>
        string GetClipboardText();

        System.Collections.Generic.List<string> GetFileFormFields(string filePath, string fieldName, bool includeFileData, bool includePreview);

        /// <summary>
        /// Determines whether the specified directory and file or directory name combination pattern is well formed.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        bool IsWellFormedPath(string path);

        /// <summary>
        /// Gets the byte count as a string.
        /// </summary>
        /// <param name="byteCount">The byte count.</param>
        /// <returns></returns>
        string FormatByteCount(long byteCount);
    }

    /// <summary>
    /// A factory for <see cref="T:System.Net.Http.HttpClient"/>
    /// </summary>
    public interface IHttpClientFactory
    {
        /// <summary>
        /// Gets the <see cref="T:System.Net.Http.HttpClient"/>
        /// </summary>
        /// <returns></returns>
        HttpClient CreateClient();
    }

    /// <summary>
    /// Describes the Illustration state of a Note
    /// </summary>
    public enum IllustrationState
    {
        /// <summary>
        /// No illustration for this note
        /// </summary>
        None,

        /// <summary>
        /// A Picture is used for the Thought.
        /// </summary>
        Picture,

        /// <summary>
        /// A Path to a file is used.
        /// </summary>
        FilePath,

        /// <summary>
        /// A Embedded Web Page address is used.
        /// </summary>
        WebPage
    }

    /// <summary>
    /// Where in a move operation were we?
    /// </summary>
    public enum MoveStage
    {
        Unknown = -1,
        /// <summary>
        /// An unhandled error.
        /// </summary>
        Error = 0,
        /// <summary>
        /// The source has no more references.
        /// </summary>
        SourceUnreferenced,
        /// <summary>
        /// The source is read to be moved
        /// </summary>
        SourceReady,
        /// <summary>
        /// The destination is ready to be moved to
        /// </summary>
        DestinationReady
    }

    /// <summary>
    /// The options available to the user when undeleting a thought
    /// </summary>
    public enum UndeleteOption
    {
        Cancel = 0,
        Restore = 1,
        RestoreWithLinks = 2,
        RestoreAsNew = 3
    }

    /// <summary>
    /// The mode of connection
    /// </summary>
    public enum ConnectionMode
    {
        Disconnected = 0,
        Connected = 1,
        Syncing = 2
    }

    public enum SyncState
    {
        Idle = 0,
        Running = 1,
        Failed = 2
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public enum ThoughtAnchor
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }

    public enum ExpandState
    {
        Collapsed = 0,
        Partial = 1,
        Expanded = 2
    }
}
