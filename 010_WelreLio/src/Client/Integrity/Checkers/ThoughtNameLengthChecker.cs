/*
 * Truncates thought names longer than 1024 characters and repairs them immediately rather than
 * through a deferred fix. A null or whitespace-only name is never touched. When truncation
 * happens, the thought is saved through the context repository and its id is marked modified in
 * the change tracker. After that, an issue is appended whose resolution text receives the number
 * of characters removed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using WelreLio.Client.Integrity.Checks;

namespace WelreLio.Client.Integrity.Checkers {
    internal sealed class ThoughtNameLengthChecker : IntegrityCheck<WelreLio.Core.Model.Thought>
    {
        public override void Check(IntegrityCheckContext context, WelreLio.Core.Model.Thought thought)
        {
            bool changed = false;
            // The name is kept before truncation because the issue text later needs the original
            // length.
            string originalName = thought.Name;
            if (!string.IsNullOrWhiteSpace(thought.Name) && thought.Name.Length > 1024)
            {
                Log.Warn(WelreLio.Sys.Logging.LogMessage.Create(string.Concat(new string[]{Decode("\u00195\r\u0001Q\u0016\u001Eëè´þÚÊÕÒÚ¶ì", ""), $"{1024}", Decode("b*86,\u0004\u000F\u0007\u001Fóû¡¶ÉÖÂßÔ©©©ûü¯\u0083\u009F\u0093Ic45", ""), $"{thought.Id}", Decode("%", "æ\u009D5QI\n")}), System.Array.Empty<object>()), 22);
                // Remove(1024) keeps indices 0 to 1023; a 1030-character name becomes 1024
                // characters long.
                thought.Name = thought.Name.Remove(1024);
                changed = true;
            }
            if (changed)
            {
                // Saving and marking happen before the issue is recorded, so the issue describes a
                // change already persisted.
                context.Repository.Save<WelreLio.Core.Model.Thought>(thought, true, false);
                context.ChangeTracker.MarkModified(new System.Guid[]{thought.Id});
            }
            if (changed)
            {
                System.Collections.Generic.List<IntegrityIssue> issues = context.Issues;
                IntegrityIssue issue = new IntegrityIssue();
                issue.Description = Localization.GetText(Decode("", "ÝÎQÈÁ"), 0, false);
                // For the 1030-character example this passes "6", the count of removed characters.
                issue.Resolution = Localization.GetText(Decode("ÉõïÃàÞÃÛ¢¾º®\u0098Æ»\u0084\u0094hav~mAA]s%&7\u0015\u000F\t\t1\u0019ðéãñïÒÄÛÕ", ""), new string[]{(originalName.Length - 1024).ToString()});
                issue.Entity = thought;
                issues.Add(issue);
            }
        }

        private static string Decode(string text, string key)
        {
            // With a key under four characters the text is returned unchanged, so such calls pass
            // their string through as is.
            if (key.Length < 4) return text;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("µ\u0080\u008A´\u008Fde}4bG]S\u0013\0*&8)\t\u001A\u0010\u001Bñãåá±òÌÇÐ±ç\u009C¾°\u008E¢\u0092\u0097gMqc\u007FlBG_&:&\"$0\n\u0001\u0012", ""));
    } }
