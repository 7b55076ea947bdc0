/*
 * Repairs a file entry's name and label during sync validation. A null or blank name is replaced
 * by a generated one. Otherwise listed characters are removed or turned into spaces, and the name
 * and label are cut to 1024 characters. Each repair sets its own flag; if any flag is set, the
 * entry is saved once and its id marked modified, then one report per flag is added to the
 * context. Log texts, text keys and the logger name are built at run time by Decode.
 */
namespace WelreLio.Sync.Validation.Fixers
{
    internal sealed class FileNameFixer : ItemFixer<WelreLio.Model.Entities.FileEntry>
    {
        public override void Fix(FixContext context, WelreLio.Model.Entities.FileEntry file)
        {
            // One flag per repair; the flags gate both the single save and the reports, so a
            // repair that does not set its flag is neither persisted nor reported.
            var nameWasEmpty = false;
            var hadInvalidChars = false;
            var labelTruncated = false;
            var nameTruncated = false;
            // Captured before any change so the truncation reports can count characters against
            // the values as they arrived.
            var originalName = file.Name;
            var originalLabel = file.Label;

            if (string.IsNullOrWhiteSpace(file.Name))
            {
                // Null and whitespace-only names get different warnings; only the second logs the
                // current value.
                if (file.Name == null)
                {
                    Log.Warn(WelreLio.Diagnostics.Logging.LogText.Format(Decode("(ëåäÿ÷Ò\u008D", "ö=rÕ\u008C.¸u") + $"{((WelreLio.Model.Entities.Entity)file).Id}" + Decode(@"? file name.", @""), System.Array.Empty<object>()), 26);
                }
                else
                {
                    Log.Warn(WelreLio.Diagnostics.Logging.LogText.Format(Decode("\u0011$</\u0006\0\u001BV", "·y®eMÔDyGæ") + $"{((WelreLio.Model.Entities.Entity)file).Id}" + Decode("GR7áêëµ¡\u0083\u0088", "Ü\u000C\u0010rµ") + file.Name + Decode("\u000B", @""), System.Array.Empty<object>()), 30);
                }
                // The new name is a decoded prefix followed by the first five characters of the
                // id's text form.
                file.Name = Decode(@"", "\u009A|¹=\n¥\u0010\u008F`;W\rQ\u0089¨cx") + ((WelreLio.Model.Entities.Entity)file).Id.ToString().Substring(0, 5);
                nameWasEmpty = true;
            }
            else
            {
                // Newlines and tabs become spaces and keep the length, while the decoded string is
                // removed outright; this runs before the length check, so truncation sees the
                // cleaned name.
                if (file.Name.Contains("\n") || file.Name.Contains("\t") || file.Name.Contains(Decode(@"~", @"")))
                {
                    Log.Warn(WelreLio.Diagnostics.Logging.LogText.Format(Decode("\u0093¦º©\u0084\u0082\u0085Ønfcp<@E_L^/#'{\u000C\u000C\u0007\u001B\u0017ëé³ùÉÉÝ×Þ°®\u00A0ªÎÇ¼\u0090\u0091k}{wG\u0007@PK/#?=\u007F\u0005\u0005\u0015\tãêäòìÖ\u0082\u0093î©§º±µ\u0090¢\u0096Ã!", @"gÎÉ") + $"{((WelreLio.Model.Entities.Entity)file).Id}" + Decode("ô", "j2\u000B3\u001B¬\u0086.9"), System.Array.Empty<object>()), 39);
                    file.Name = file.Name.Replace(Decode("\u0002", "gÎÉ\u000FZì"), "");
                    file.Name = file.Name.Replace('\n', ' ');
                    file.Name = file.Name.Replace('\t', ' ');
                    hadInvalidChars = true;
                }
                if (file.Name.Length > 1024)
                {
                    Log.Warn(WelreLio.Diagnostics.Logging.LogText.Format(Decode("¸\u009B\u0095wnxc>KM^_a-758\u0001\u000F\u0001Y", "pBêO\u0083õõ¿\u00AD\nü¤") + $"{1024}" + Decode(@" characters on file name id=", @"") + $"{((WelreLio.Model.Entities.Entity)file).Id}" + Decode("î", "\u0087(\u0097ykÐTI"), System.Array.Empty<object>()), 50);
                    file.Name = file.Name.Remove(1024);
                    nameTruncated = true;
                }
                // The label is checked only in this branch, so it is left as it is when the name
                // was null or blank.
                if (file.Label != null && file.Label.Length > 1024)
                {
                    Log.Warn(WelreLio.Diagnostics.Logging.LogText.Format(Decode(@"; truncating Label=", "\u008BYÕ%?ý®(<µ-") + $"{1024}" + Decode("6~LJ@X#3+'/MJ%\n\u0016ëàýõÅ\u0087\u0090ãÖª¹´²\u0095¡\u008BÌÝ", @"~L") + $"{((WelreLio.Model.Entities.Entity)file).Id}" + Decode("Q", "·k\u0081Ú"), System.Array.Empty<object>()), 57);
                    file.Label = file.Label.Remove(1024);
                    labelTruncated = true;
                }
            }

            if (nameWasEmpty || hadInvalidChars || nameTruncated || labelTruncated)
            {
                // Runs once even when several repairs applied, so the entry is written and marked
                // a single time.
                context.Database.Save<WelreLio.Model.Entities.FileEntry>(file, true, false);
                context.Changes.MarkModified(new[] { ((WelreLio.Model.Entities.Entity)file).Id });
            }
            // Reports read file.Name after the repair, so they carry the new value rather than the
            // original.
            if (nameWasEmpty)
            {
                var report = new FixReport
                {
                    Problem = WelreLio.Model.Texts.Get(Decode(@"w3U6wVH2LFAtN7na", "TÚÐº\u008B¹wb¹\u0003"), new[] { file.Name }),
                    Resolution = WelreLio.Model.Texts.Get(Decode(@"vwpWSNTVuOD", "\u001AË\u0004âAU5~½\u001Dçáß"), 0, false),

                    Item = file
                };
                context.Reports.Add(report);
            }
            if (hadInvalidChars)
            {
                var report = new FixReport
                {
                    Problem = WelreLio.Model.Texts.Get(Decode("ÜþÒÌýÕ¶¬·¥·\u0091\u0095Ý¨gyq~l@HgR.=(>)*\n\u001F\u001CÓïáçèçÏÂÛÍ¯½\u00A0²\u008D\u0087", @"÷ůń"), new[] { file.Name }),
                    Resolution = WelreLio.Model.Texts.Get(Decode(@"OuYLxH0R4NCAyiyxme43PTbq4MZwuoCLYBJLI1L9ZIsr4G", @".͛"), 0, false),
                    Item = file
                };
                context.Reports.Add(report);
            }
            // For a 1500-character original name the removed count is 1500 - 1024 = 476, passed as
            // text.
            if (nameTruncated)
            {
                var report = new FixReport
                {
                    Problem = WelreLio.Model.Texts.Get(Decode(@"ATPKsRxqXDHKOO", @"úÓ+"), 0, false),
                    Resolution = WelreLio.Model.Texts.Get(Decode("ÏóíÁîÀÁÙ¤¸¸¬¦È¹\u0086\u0092ngt|KNBA\\*=\u001E63\0 \u001C\u0014æÌêåþÖÂÂÍ©¨\u00A0", "úÓ+\u0091ºJZ\\"), new[] { (originalName.Length - 1024).ToString() } ),
                    Item = file
                };
                context.Reports.Add(report);
            }
            // originalLabel is non-null here because labelTruncated is only set after Label was
            // checked against null.
            if (labelTruncated)
            {
                var report = new FixReport
                {
                    Problem = WelreLio.Model.Texts.Get(Decode("×ûÕÉæØÉ¡¬\u00A0°\u0094\u009EÀ¡\u008Emf\u007F|DsFZI$\"%\u0014>\u0004\u0008\u0018(êæâãÚÀßÐÈ¨¸»¿²\u008A", @"÷ůń"), 0, false),
                    Resolution = WelreLio.Model.Texts.Get(Decode(@"C5gXdabbCpo5F", "\u009Dïgø\u0096"), new[] { (originalLabel.Length - 1024).ToString() }),
                    Item = file
                };
                context.Reports.Add(report);
            }
            return;
        }

        /// <summary>
        /// Each character is XORed with (salt + 7*i) % 255, since % binds tighter than ^. The salt
        /// is the sum of the key's first four characters wrapped to a char, so the key needs at
        /// least four characters. With a salt of 300, position 0 uses 45 and position 1 uses 52.
        /// The mask stays within 0 to 254, so only the low byte changes, and running Decode again
        /// with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char serverSalt = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (serverSalt + (i * 7)) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Created during type initialisation under a name produced by Decode, so it is ready
        /// before Fix first logs.
        /// </summary>
        private static readonly WelreLio.Diagnostics.Logging.ILogger Log = WelreLio.Diagnostics.Logging.LogManager.GetLogger(Decode("»\u009E\u0098G~rsO\u0006lYO!e\u00168\u0014\u0006'\u001B\u0008æíãñëß\u0083àÚ±¢£ù\u009B\u0088\u009C\u0087\u0083Va\u007FbyMX}[,-\u000B7)\u0005\"\u001C\råàüüèÚþÐËÔ", "a®\u007F`e\u0087r²"));
    }
}
