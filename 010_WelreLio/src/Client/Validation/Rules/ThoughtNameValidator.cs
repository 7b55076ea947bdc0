/*
 * Repairs a thought's name and label in place and reports each repair as a validation issue. A
 * blank name is replaced by fixed text plus the start of the thought's Id. Otherwise, newline, tab
 * and one further character are cleaned from the name, and a name or label over 1024 characters is
 * cut. Any repair tracks the thought as changed and invalidates its index entry once, then adds
 * one issue per kind of repair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Validation.Rules
{
    internal sealed class ThoughtNameValidator : EntityValidator<Thought>
    {
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("ÉÌÎðË¡®\u00A0û\u009F\u008C\u0098\u0094ÖDfztUM^T_M/9-u6\u0008\u0003\u001C\r«ÉþêÕÑûÞÒ±¬º\u00AD®\u0086\u0083\u0090¸e\u007FsPNSKRN*>(\u000C>\u0015\u0006", ">©\u001C\u0099"));

        public override void Validate(ValidationContext context, Thought thought)
        {
            // The flags collect all repairs first, so tracking and invalidation happen once
            // however many repairs apply.
            bool nameMissing = false;
            bool nameSanitized = false;
            bool nameTruncated = false;
            bool labelTruncated = false;

            // Originals are kept before mutation; the truncation messages use them to count the
            // removed characters.
            var name = thought.Name;
            var label = thought.Label;

            // Whitespace-only names count as missing too; only the log message differs between
            // null and whitespace.
            if (string.IsNullOrWhiteSpace(thought.Name))
            {
                if (thought.Name == null)
                {
                    Logger.Warn(LogText.Format(Decode("", "¼ü¦twÚQù") + $"{thought.Id}" + Decode("\u0096á\u0086®»¸ÄÖÒ·TDC", "")));
                }
                else Logger.Warn(LogText.Format(Decode("", "s®öVÝ(X") + $"{thought.Id}" + Decode("", "") + thought.Name + Decode("\u00A0", "")));
                // Takes the first five characters of the Id's text, so two thoughts whose Ids
                // share that prefix get the same generated name.
                thought.Name = Decode("©fzpqmCI\u0014o*&%06\u0011L", ",\u0092aÛ\"H>r") + thought.Id.ToString().Substring(0, 5);

                nameMissing = true;
            }
            else
            {
                // The label is checked only in this branch, so a thought with a blank name keeps
                // its label untouched.
                if (thought.Name.Contains("\n")
                    || thought.Name.Contains("\t")
                    || thought.Name.Contains(Decode("\"", "\u0001Â^\rÆ d"))
                    )
                {
                    Logger.Warn(LogText.Format(Decode("±\u0084\u009C\u008Fead7pDAV\u001A\"'!\"<\r\u0005\u0001YîâùùõÍÏ\u0091Û×§¿µ¸\u0096\u008C\u0082\u0084Ð&_qvM_YYYe\"6-\r\u0001\u0001\u0013]çãóëÁÄÚÐÎ°äñ\u008C·\u0089\u0098\u0093\u0093wCu\"?", "OgÅiáK\u0084Ã%é\u0018é\u001CÍúlgC") + $"{thought.Id}" + Decode("\u0088", "/ø®Ï\tð³×Õ~")));
                    // That character is removed outright, while newlines and tabs become spaces,
                    // so "a\tb" becomes "a b".
                    thought.Name = thought.Name.Replace(Decode("ô", "§xte\u009D8påa²"), "");
                    thought.Name = thought.Name.Replace('\n', ' ');
                    thought.Name = thought.Name.Replace('\t', ' ');
                    nameSanitized = true;
                }

                // Runs after sanitizing, so the length tested is the cleaned one; Remove(1024)
                // keeps the first 1024 characters.
                if (thought.Name.Length > 1024)
                {
                    Logger.Warn(LogText.Format(Decode("", "\u0019#_XÂ¢\\¿") + $"{1024}" + Decode("", "") + $"{thought.Id}" + Decode("N", "")));
                    thought.Name = thought.Name.Remove(1024);
                    nameTruncated = true;
                }
                // A null label yields a null comparison, which is false, so it is skipped.
                if (thought.Label?.Length > 1024)
                {
                    Logger.Warn(LogText.Format(Decode("", "ìË\u0014\u0089\u00A0 4") + $"{1024}" + Decode("V\u001EìêàøÃÓËÇÏíê\u0085ª¶\u008B\u0080\u009D\u0095d$1LwIXSS6\04m~", "iÅ\u008F·\u0001fðá") + $"{thought.Id}" + Decode("\u0006", "Nj³»4Ü-")));
                    thought.Label = thought.Label.Remove(1024);
                    labelTruncated = true;
                }
            }

            // Tracks the thought with the flags true and false, and invalidates its index entry by
            // Id.
            if (nameMissing || nameSanitized || nameTruncated || labelTruncated)
            {
                context.Changes.Track<Thought>(thought, true, false);
                context.Index.Invalidate(new[] { thought.Id });
            }

            // The summary shows the newly generated name.
            if (nameMissing)
            {
                context.Issues.Add(new ValidationIssue
                {
                    Summary = Texts.Localize(Decode("", "Ñ%vQ0¤\u0008½£"), new[] { thought.Name }),
                    Details = Texts.Localize(Decode("", ""), 0, false),
                    Entity = thought
                });
            }
            if (nameSanitized)
            {
                context.Issues.Add(new ValidationIssue
                {
                    Summary = Texts.Localize(Decode("", ""), new[] { thought.Name }),
                    Details = Texts.Localize(Decode("R|PJ{W4\")'5\u0017\u0013_*\u001AöìýéÇÍäßÑ°«»®¯\u0089\u0082\u0093±jbt^D[LDT4?;6\u000E", ""), 0, false),
                    Entity = thought
                });
            }
            // The count comes from the original name; for example, a 1500-character name reports
            // 476.
            if (nameTruncated)
            {
                context.Issues.Add(new ValidationIssue
                {
                    Summary = Texts.Localize(Decode("S\u007FQMzT5-($4\u0010\u0012\\-òîãøùÇþÙ×Ê¡¥\u00A0\u0095\u0083\u0084\u0095¤\u0096i\u007F`_GZSEW58:5\u000F", "2\u0094Ût\u000Bç"), 0, false),
                    Details = Texts.Localize(Decode("1\u001D÷ëØöëÃÊÆÒ¶°þ\u0083¬\u008C\u0081\u009E\u009Ff]xxkBDGt %*\u001A2\n\u000C6\u001Cóäüüì×ÃÞÖ", "R\u0016P¼7ÝfZä\u009C!"), new[] { (name.Length - 1024).ToString() }),
                    Entity = thought
                });
            }
            // Same count as for the name, taken from the original label; a 2048-character label
            // reports 1024.
            if (labelTruncated)
            {
                context.Issues.Add(new ValidationIssue
                {
                    Summary = Texts.Localize(Decode("-\u0011\u0003\u001FÌâçÿÆÚÆÂÄê\u009F\u00A0°\u008D\u008A\u008B\u0091¨ldg~HSbT^&&\u000200\u0014\u00190\u001EñêâþîÑÅÜÔ", ""), 0, false),
                    Details = Texts.Localize(Decode("", "³\u0080{¤ÉAé'w(Ô"), new[] { (label.Length - 1024).ToString() }),
                    Entity = thought
                });
            }
        }

        /// <summary>
        /// Keys shorter than four characters return the text unchanged; otherwise the XOR scheme is
        /// applied per character.
        /// </summary>
        private static string Decode(string text, string key)
        {
            if (key.Length < 4) return text;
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
