using System.Collections.Generic;

namespace Ixlerio
{
    /// <summary>
    /// Base of the platform spell checkers. Dictionaries lists the spelling languages (culture
    /// names) a platform checker has registered; the settings pick one of them.
    /// </summary>
    public abstract class SpellChecker
    {
        public static List<string> Dictionaries { get; } = new List<string>();

        public static IEnumerable<string> Languages => Dictionaries;

        public static List<string> SupportedSpellcheckLanguages => Dictionaries;

        /// <summary>
        /// Readies the platform checker for a spelling language, with the application's data folder (its user
        /// dictionary) and the folder its dictionaries are installed in (ClientContainer.Initialize).
        /// </summary>
        public abstract void Init(string language, string applicationDataDirectory, string dictionaryLocation);

        /// <summary>Whether the word stands in the language's dictionary (the name linkers: BelleRenResolver,
        /// ThoughtNameLinker, ThoughtNameMatcher).</summary>
        public abstract bool IsKnownWord(string word);
    }
}
