namespace Ixlerio
{
    /// <summary>
    /// Recognizes phrases of a note's text (for example the names of thoughts mentioned in it).
    /// The client derives from it (WelreLio.Client.Notes.ThoughtTextRecognizer).
    /// </summary>
    public abstract class TextRecognizer
    {
        public enum PhraseStatus
        {
            Nothing,
            Recognized,
            Ignored
        }

        /// <summary>Tells whether the phrase is recognized; id is what it was recognized as.</summary>
        public abstract PhraseStatus IsRecognized(string originalPhrase, out object id, bool useCache);
    }
}
