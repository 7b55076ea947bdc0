/*
 * Checks a Thought's Name and Label, repairs them in place, and reports each repair. Validate
 * first edits the entity: a blank name is replaced with one built from its Id, breaks in the name
 * are removed or turned into spaces, and name or label text longer than MaxTextLength is cut. Each
 * repair sets a flag and logs a warning. If any flag is set, the entity is saved and its Id marked
 * changed before one ValidationIssue per flag is added to the context. Decode turns the encoded
 * literals into the text used for log messages and text lookups.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Face.Code
{
    internal sealed class ThoughtValidator : EntityValidator<Thought>
    {
        /// <summary>
        /// Limit in characters for both Name and Label; longer text keeps only its first 1024
        /// characters.
        /// </summary>
        private const int MaxTextLength = 1024;

        private static readonly ILogger Logger = LogManager.GetLogger(Decode("é¬®\u0090«\u0081\u008E\u0080Û¿kyw7dFZTu->4?-\u000F\u0019\rUÖèãüí\u008BéÞÊµ±\u009B¾²\u0091\u008C\u009A\u008DOibsYE_Sp.3+2.\n\u001E\u0008,\u001Eõæ", "ï%\u0004¤#x\u008Aó¼Ò«W"));

        public override void Validate(ValidationContext context, Thought thought)
        {
            // These flags record which repairs were made, so the save and the issue reporting
            // below run only after all edits are done.
            bool nameMissing = false;
            bool nameHadBreaks = false;
            bool nameTooLong = false;
            bool labelTooLong = false;
            // The values before any edit are kept so the issue details can report how many
            // characters were cut.
            string originalName = thought.Name;
            string originalLabel = thought.Label;

            // Null, empty and whitespace-only names all take this branch; only a non-null name is
            // included in the warning text.
            if (string.IsNullOrWhiteSpace(thought.Name))
            {
                if (thought.Name == null)
                {
                    Logger.Warn(LogMessage.Create(string.Concat(Decode("\u001B>2\u0011\u000C\u001A\r\u00A0", "Ó½¾þ ð¡Ä"), $"{((Entity)thought).Id}", Decode("íè\u0081·°\u0081ËÏÙO]CZ", "\u0099©3K"))));
                }
                else
                {
                    Logger.Warn(LogMessage.Create(string.Concat(new string[] { Decode("º\u009D\u0093qlzm\0", "^\u009Dxz4¡í<ü\u0001Ô\u0090QÏTÃ"), $"{((Entity)thought).Id}", Decode("\u0089\u008CýÛ¬\u00ADïëýÆ", "ùN^þs\u0015°\u0019\u008C&v©b"), thought.Name, Decode("\u0017", "û\u0091u2Ê") })));
                }
                // The generated name ends with the first five characters of the Id's default
                // string form, e.g. an Id starting 3f2a9c1e contributes 3f2a9.
                thought.Name = Decode("", "?\u0012\u001B'Ê\u0099kK\u008A¦\u000C¥Q") + ((Entity)thought).Id.ToString().Substring(0, 5);
                nameMissing = true;
            }
            else
            {
                if (thought.Name.Contains('\n') || thought.Name.Contains('\t') || thought.Name.Contains(Decode("R", "¬~Ïddu°²0à¾\t>\u007Fm")))
                {
                    Logger.Warn(LogMessage.Create(string.Concat(Decode("\\gyhCCF\u0019.&#0|\0\u0005\u001F\u000C\u001Eïãç»ÌÌÇÛ×«©ó¹\u0089\u0089\u009D\u0097\u009Eqiai\u000F\u0008}SP+=;7\u0007G\0\u0010\u000Bïãÿý¿ÅÅÕÉ£ª¤²¬\u0096ÂÓ®jfepvQeW\0a", ""), $"{((Entity)thought).Id}", Decode("9", "©~º4ý\u001FÂ"))));
                    // The one-character decoded string is dropped entirely, while newlines and
                    // tabs each become a single space so words stay apart.
                    thought.Name = thought.Name.Replace(Decode("À", "ã\u00AD\u0099¢®§s.Ak"), "");
                    thought.Name = thought.Name.Replace('\n', ' ');
                    thought.Name = thought.Name.Replace('\t', ' ');
                    nameHadBreaks = true;
                }
                if (thought.Name.Length > MaxTextLength)
                {
                    Logger.Warn(LogMessage.Create(string.Concat(new string[] { Decode("", "\u0013oFàGVg²Y"), $"{MaxTextLength}", Decode("Æ\u008E\u009C\u009AqkrlzT^\u001A\u001B\u0016;9:3\u000C\u0002\u0014T¡ÜçùèÃÃÆð¤ýî", "\u008BTs\u0093Å\u001B\u0019è\\ç¨\u000CÔ"), $"{((Entity)thought).Id}", Decode("J", "»#v\u000F<²ÚpgoéJ") })));
                    // Remove(1024) keeps characters 0 through 1023, so a 1500-character name
                    // becomes 1024 characters long.
                    thought.Name = thought.Name.Remove(MaxTextLength);
                    nameTooLong = true;
                }
                // Label may be null. It is checked only on this branch, so a thought whose name
                // was blank keeps its label as it is.
                if (thought.Label != null && thought.Label.Length > MaxTextLength)
                {
                    Logger.Warn(LogMessage.Create(string.Concat(new string[] { Decode("äßÑ°«»®Á\u0084\u008E\u0094\u0098i,vbBMJRNd", "ü\u0011ìµ\u0003tÛ"), $"{MaxTextLength}", Decode("¼ÀÂÐÊÞ¥¹±©\u0091ÇÐ£\u008Co`yrLN\u001E\u0017j-#&=\t\u001C&\u0012G¤", "\u00ADZè«Áéo|\u008C\u0093z"), $"{((Entity)thought).Id}", Decode("\u0019", "Î]UµT),") })));
                    thought.Label = thought.Label.Remove(MaxTextLength);
                    labelTooLong = true;
                }
            }

            // Non-short-circuit OR over plain flags; the result is the same as with ||.
            if (nameMissing | nameHadBreaks | nameTooLong | labelTooLong)
            {
                // Persists the repaired entity before its Id is marked changed; when no repair
                // happened, nothing is saved or marked.
                context.Store.Save<Thought>(thought, true, false);
                context.Changes.MarkChanged(new Guid[] { ((Entity)thought).Id });
            }

            if (nameMissing)
            {
                context.Issues.Add(new ValidationIssue
                {
                    Message = Texts.Get(Decode("", "-\u0081£v»\u008EÌX²"), new string[] { thought.Name }),
                    Details = Texts.Get(Decode("", "Å·þÙ±«#\u0017S¤=Ç+m"), 0, false),
                    Entity = thought
                });
            }
            if (nameHadBreaks)
            {
                context.Issues.Add(new ValidationIssue
                {
                    Message = Texts.Get(Decode("fHDVw+86=\u0013\u0001\u001B\u000FSÖîâøÉÕËÑè«¥¤¿·\u0092£\u0095\u0096fYywmRiQH!;9'*\u000C\u0003\u001D", "õ\u0016y\u009C:1\r¢á\u00A0"), new string[] { thought.Name }),
                    Details = Texts.Get(Decode("", "yp\u000Eçøi"), 0, false),
                    Entity = thought
                });
            }
            // For a 1500-character original name, the detail argument is 1500 - 1024 = 476.
            if (nameTooLong)
            {
                context.Issues.Add(new ValidationIssue
                {
                    Message = Texts.Get(Decode("=áóïÜò×ÏÖÊÖ²´ú\u008F\u0090\u0080\u009D\u009A\u009BbY|tWNXCp$!6\t\t\u0007\u001D\u00029áøñëÉ×ÚÜÓ\u00AD", "\tF'\u0003Ã"), 0, false),
                    Details = Texts.Get(Decode("ÃïáýêÄÅÝØ´¤\u00A0¢Ì½\u0082\u009E\u0093khpOJFEPV1\u000227\u0004$\0\u0018\u001AÀîáúÒÎÞÁÕ¬¤", ""), new string[] { (originalName.Length - MaxTextLength).ToString() }),
                    Entity = thought
                });
            }
            // The cut count is taken from originalLabel, which is non-null here because
            // labelTooLong is only set after a null check.
            if (labelTooLong)
            {
                context.Issues.Add(new ValidationIssue
                {
                    Message = Texts.Get(Decode("", ""), 0, false),
                    Details = Texts.Get(Decode("dFZTu->4?-\u000F\u0019\rUÖûùúóÀÈçÒ®½¨¾©¨\u008A\u0090\u009CmD`xz`NAZ2.>!5\u000C\u0004", "\u0098\u0089'Ö"), new string[] { (originalLabel.Length - MaxTextLength).ToString() }),
                    Entity = thought
                });
            }
        }

        /// <summary>
        /// Sums the key's first four characters into a char seed, which wraps at 16 bits. Each text
        /// character at index i is then XORed with (seed + 7i) % 255, and % binds before ^. Running
        /// the result through again with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
