/*
 * Holds two static string-to-string dictionaries, empty at start, shared by every instance of this
 * partial class.
 */
using System.Collections.Generic;

namespace WelreLio.CanalAssistCore
{
    public partial class GitIgnoreCommentParser
    {

        private static readonly Dictionary<string, string> _artifactToCommentMap = new();
        private static readonly Dictionary<string, string> _commentToArtifactMap = new();
    }
}
