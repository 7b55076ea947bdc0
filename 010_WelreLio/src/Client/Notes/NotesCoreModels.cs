using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using WelreLio.Client.Pages;
using WelreLio.Core;
using WelreLio.Core.Data.Sqlite;
using WelreLio.Core.Model;
using WelreLio.Core.Services;
using WelreLio.Core.Services.Notes;
using WelreLio.Core.Net;
using static WelreLio.Core.CoreUtilities;

namespace WelreLio.Client.Notes
{
    public class NotesUiLink
    {
        public const string Protocol = "ui://";

        public readonly NotesUiCommand Command;

        /// <summary>
        /// Text arguments after the command, in address order; the attachment and calendar event
        /// ids are read from the first one.
        /// </summary>
        public readonly string[] Parts;

        public bool IsAttachmentAvailable { get { return Command == NotesUiCommand.Attachment; } }

        public global::Ixlerio.Model.TextPosition Position { get; set; }

        public bool IsCalendarEventAvailable { get { return Command == NotesUiCommand.CalendarEvent; } }

        public Guid? AttachmentId
        {
            get
            {
                if (!IsAttachmentAvailable)
                    return null;
                // Throws if the link has no parts or if the first part is not valid Guid text.
                return Guid.Parse(Parts[0]);
            }
        }

        public Guid? CalendarEventId
        {
            get
            {
                if (!IsCalendarEventAvailable)
                    return null;
                return Guid.Parse(Parts[0]);
            }
        }
        
        /// <summary>
        /// Each part is turned into text with ToString, so a null part throws.
        /// </summary>
        public NotesUiLink(NotesUiCommand command, params object[] parts)
        {
            Command = command;
            Parts = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                Parts[i] = parts[i].ToString();
                // ToString joins parts with "/" and the string constructor splits on it, so a
                // slash inside a part would split it into two parts when the link is parsed back.
                if (Parts[i].Contains("/"))
                    throw new Exception("`/` in a parameter is not supported by NotesUiLink");
            }
        }

        public NotesUiLink(string address)
        {
            if (!address.StartsWith(Protocol))
            {
                throw new Exception("Invalid protocol");
            }
            address = address.Substring(5);
            string[] arguments = address.Split('/');

            // If the first segment names no command, TryParse fails and Command keeps the enum's
            // default value instead of throwing.
            Enum.TryParse(arguments[0], out Command);
            Parts = new string[arguments.Length - 1];
            for (int i = 0; i < Parts.Length; i++)
            {
                Parts[i] = arguments[i + 1];
            }
        }

        public override string ToString()
        {
            return Protocol + Command.ToString() + "/" + string.Join("/", Parts);
        }
    }

    public class ThoughtTextRecognizer : global::Ixlerio.TextRecognizer
    {
        public Guid ThoughtIdToIgnore { get; set; }

        private BrainContext BrainContext;

        private Core.SpellChecker SpellChecker;

        public NotesMentionedThoughtNamesPreferences NotesMentionedThoughtNames;

        const int MinPhraseLength = 2;

        public ThoughtTextRecognizer(BrainContext brainContext, Core.SpellChecker spellChecker)
        {
            this.BrainContext = brainContext;
            this.SpellChecker = spellChecker;
        }

        global::Ixlerio.View.SimpleCache<string, Tuple<PhraseStatus, object>> phraseCache = new global::Ixlerio.View.SimpleCache<string, Tuple<PhraseStatus, object>>(5000, 4);

        /// <summary>
        /// Returns Nothing with a null id while the preference is Unfocused, whatever the cache
        /// holds.
        /// </summary>
        public override PhraseStatus IsRecognized(string originalPhrase, out object id, bool useCache)
        {
            if (NotesMentionedThoughtNames == NotesMentionedThoughtNamesPreferences.Unfocused)
            {
                id = null;
                return PhraseStatus.Nothing;
            }
            if (useCache)
            {
                Tuple<PhraseStatus, object> value;
                if (phraseCache.TryGetValue(originalPhrase, out value))
                {
                    id = value.Item2;
                    return value.Item1;
                }
                // With useCache set, a phrase not yet in the cache reports Nothing without
                // querying welrelio; only an uncached call fills the cache.
                id = null;
                return PhraseStatus.Nothing;
            }

            // Only origCand is used for the lookup, while candidate is kept as a second form that
            // may equal the thought's name.
            string candidate = GetOtherPhrasePluralOrSingular(originalPhrase, out string origCand);
            Core.Model.Thought thought = this.BrainContext.GetFirstThoughtStartingWith(origCand);

            // A missing thought and the thought with ThoughtIdToIgnore are both cached as Nothing.
            if (thought == null || thought.Id == ThoughtIdToIgnore)
            {
                id = null;
                phraseCache.Set(originalPhrase, new Tuple<PhraseStatus, object>(PhraseStatus.Nothing, null));
                return PhraseStatus.Nothing;
            }

            id = thought.Id;

            string name = thought.CleanedUpName;
            // Trailing punctuation is trimmed only when the raw cleaned-up name differs from the
            // phrase, so a name that already equals the phrase is kept as it is.
            if (originalPhrase != name)
            {
                // remove punctuation
                name = StripEndingPunctuation(name);
            }

            if (name.Equals(originalPhrase, StringComparison.InvariantCultureIgnoreCase) ||
                name.Equals(candidate, StringComparison.InvariantCultureIgnoreCase))
            {
                if (NotesMentionedThoughtNames == NotesMentionedThoughtNamesPreferences.IgnoreCommonWords && SpellChecker != null)
                {
                    // Single-character phrases are always ignored under IgnoreCommonWords.
                    bool isIgnored = originalPhrase.Length == 1;

                    // Phrases containing a breaking or punctuation character skip the spell check
                    // and stay Recognized.
                    bool isBreakingWord = SkiaCommon.WordBreaker.ContainsBreakingOrPunctuation(origCand);

                    if (!isIgnored && !isBreakingWord)
                    {
                        bool isMisSpelled = false;
                        string phraseLower = originalPhrase.ToLower(System.Globalization.CultureInfo.CurrentCulture);
                        isMisSpelled = !SpellChecker.IsSpelledCorrectly(phraseLower);
                        // On Mac a correctly spelled phrase is ignored only if the suggestions for
                        // the phrase plus an appended character include the phrase itself, and a
                        // misspelled one stays Recognized.
                        if (PlatformInfo.IsMac)
                        {
                            if (isMisSpelled == false)
                            {
                                // Correction suggestions ignore what the spell checker considers exceptions. At least one example why this must be ignored is "can".
                                // OTOH an input "cañ" gets proper correction suggestions
                                string input = phraseLower + "ž";
                                isIgnored = SpellChecker.GetCorrectionSuggestions(input).Contains(phraseLower);
                            }
                        }
                        else
                        {
                            // Elsewhere, any correctly spelled phrase is treated as a common word
                            // and ignored.
                            isIgnored = !isMisSpelled;
                        }
                    }

                    if (isIgnored)
                    {
                        // The out id still holds the thought's id, but the cache stores null, so a
                        // later cached call returns Ignored with a null id.
                        phraseCache.Set(originalPhrase, new Tuple<PhraseStatus, object>(PhraseStatus.Ignored, null));
                        return PhraseStatus.Ignored;
                    }
                }

                phraseCache.Set(originalPhrase, new Tuple<PhraseStatus, object>(PhraseStatus.Recognized, id));
                return PhraseStatus.Recognized;
            }
            else
            {
                // A thought was found but its name did not match, so the result is Ignored while
                // the id is kept in both the out value and the cache.
                phraseCache.Set(originalPhrase, new Tuple<PhraseStatus, object>(PhraseStatus.Ignored, id));

                return PhraseStatus.Ignored;
            }
        }

        /// <summary>
        /// Cuts the run of breaking or punctuation characters from the end, such as "Plans!!"
        /// becoming "Plans" if '!' counts as punctuation.
        /// </summary>
        private string StripEndingPunctuation(string text)
        {
            int cutoff = text.Length;
            // The loop stops before index 0, so the first character is never examined.
            for (int i = text.Length - 1; i > 0; i--)
            {
                if (!SkiaCommon.WordBreaker.IsBreakingOrPunctuation(text[i]))
                {
                    cutoff = i + 1;    // could be text.Length
                    break;
                }
            }
            if (cutoff == text.Length)
                return text;
            return text.Remove(cutoff);
        }
    }
}
