/*
 * Helpers for formatting byte sizes and dates through the Localization layer, parsing URLs that
 * begin with UrlPrefix into a kind and brain and item ids, cutting a delimited section out of
 * header text, building system and normal entries whose ids are tied to a brain id, checking files
 * and directory trees for lock or access problems, and converting words between singular and
 * plural. Almost every string literal goes through the private Unscramble routine before it is
 * used. The static fields at the bottom (Log, UrlPrefix, SpecialUrls, Pluralizer) are shared by
 * the methods above.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    public static class CoreHelpers
    {
        /// <summary>
        /// Picks one of four bands at powers of 1000, divides the size by that band's base and
        /// appends a localized unit label to the format string. For example, 1500 falls in the
        /// second band and is formatted from 1.5, while 999 stays in the first band and is
        /// formatted as the raw long. Negative sizes always land in the first band.
        /// </summary>
        public static string FormatDecimalSize(long size)
        {
            string result = null;

            if (size < 1000)
            {
                string unit = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Bytes", "£3Ø.ù"), 0, false);
                result = string.Format(Unscramble("Àò´ð", "") + unit, size);
            }
            else if (size < 1000000)
            {
                string unit = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0016>84,H>\0\tëç÷¹Õç", "\u0004¶ÀÇ&eAÝÂ|ÎG2"), 0, false);
                result = string.Format(Unscramble("´æçª\u0096Ò", "{4LÓ\u008E") + unit, size / 1000.0);
            }
            else if (size < 1000000000)
            {
                string unit = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("MB", "\u0010nÔÎÁ"), 0, false);
                result = string.Format(Unscramble("!QR!G\0¤", "ÔL®\u008A¯îsue") + unit, size / 1000000.0);
            }
            else
            {
                string unit = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("k1%?)O;\u001B\u0004\u0014êì¼Þâ", ""), 0, false);
                result = string.Format(Unscramble("¬îß¢Á\u0087\"", "") + unit, size / 1000000000.0);
            }

            return result;
        }

        /// <summary>
        /// Uses the same band logic as FormatDecimalSize but with powers of 1024: 1048576 is 1024
        /// squared and 1073741824 is 1024 cubed. So 1536 falls in the second band and is formatted
        /// from 1.5.
        /// </summary>
        public static string FormatBinarySize(long size)
        {
            string result = null;

            if (size < 1024)
            {
                string unit = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);
                result = string.Format(Unscramble("\u0007³÷±", "S®ÄµùáâÛ\u0005ív") + unit, size);
            }
            else if (size < 1048576)
            {
                string unit = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);
                result = string.Format(Unscramble("", "") + unit, size / 1024.0);
            }
            else if (size < 1073741824)
            {
                string unit = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("/õáãå³÷ßÀÐ®\u00A0à\u0098µ¡", ""), 0, false);
                result = string.Format(Unscramble("'SP?I\u0002¦", "") + unit, size / 1048576.0);
            }
            else
            {
                string unit = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0016>84,H>\0\tëç÷¹ÙÌî", "¶pç4bÓ"), 0, false);
                result = string.Format(Unscramble("\u000CN¿Â¡ç\u0081", "ô\u0013\u000BdvÊh") + unit, size / 1073741824.0);
            }

            return result;
        }

        /// <summary>
        /// Compares against midnight today and checks three windows in order: the day after today,
        /// today, and the day before today. Each window returns its own localized label. The
        /// windows are half-open, so exactly midnight tomorrow counts as the next day, not today.
        /// Anything outside them falls through to a full or short localized date, depending on
        /// longFormat.
        /// </summary>
        public static string ToRelativeDateString(this DateTime date, bool longFormat = false)
        {
            DateTime today = DateTime.Today;

            if (date >= today + TimeSpan.FromDays(1) &&
                date < today + TimeSpan.FromDays(2))
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Tomorrow", "\u001A¯ÝñÅ"), 0, false);
            }

            if (date >= today &&
                date < today + TimeSpan.FromDays(1))
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("uZ5>5<\u0007G$\u0018\u001Aäõ", "\u000C*B¿îé"), 0, false);
            }

            if (date >= today - TimeSpan.FromDays(1) &&
                date < today)
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("/\u000C\u0003\u0004\u001Fâé½ÃÄÛÛÓÏ\u00A0ª«", ""), 0, false);
            }

            if (longFormat)
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.FormatDate(date, false, true, true, false, false);
            }
            else
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(date, true, true, false, false);
            }
        }
        /// <summary>
        /// XORs each character with a value derived from the key. The seed is the sum of the first
        /// four key characters, and character i is XORed with (seed + 7*i) % 255. For example, with
        /// seed 100, index 2 uses (100 + 14) % 255 = 114. Because XOR is its own inverse, the same
        /// routine maps the result back.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                                          ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }
        /// <summary>
        /// Joins the short relative date from ToRelativeDateString, the localization separator and
        /// a second FormatShortDate rendering; detailedTime only changes the last flag of that
        /// second call.
        /// </summary>
        public static string ToRelativeDateTimeString(this DateTime date, bool detailedTime = true)
        {
            return ToRelativeDateString(date, false) + global::WelreLio.___xx_xxx_________xx_x__.Localization.DateTimeSeparator +
                (detailedTime ? global::WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(date, false, false, true, true) : global::WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(date, false, false, true, false));
        }

        /// <summary>
        /// Turns a positive percentage into a multiplier, so 150 gives 1.5 and 25 gives 0.25. Zero
        /// and negative input skip the division and return the fixed 1.5.
        /// </summary>
        public static double PercentToFactor(int percent)
        {
            if (percent > 0)
            {
                return (1.0 * percent) / 100;
            }

            return 1.5;
        }

        /// <summary>
        /// Only URLs starting with UrlPrefix are parsed; any other URL returns the final fallback
        /// kind. Both out ids are reset first, so every return path leaves them assigned.
        /// </summary>
        public static ______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__ ParseBrainUrl(string url, out Guid brainId, out Guid itemId)
        {
            brainId = default(Guid);
            itemId = default(Guid);

            if (url.StartsWith(UrlPrefix))
            {
                url = url.Substring(UrlPrefix.Length);

                // Drops one trailing character matching this suffix, so the URL compares the same
                // against SpecialUrls with or without it.
                if (url.EndsWith(Unscramble("Ä", "")))
                {
                    url = url.Remove(url.Length - 1);
                }

                // SpecialUrls alternates path and kind, hence the step of two: index i holds the
                // path and i + 1 the kind returned for it.
                for (int i = 0; i < SpecialUrls.Length; i += 2)
                {
                    if (url == (string)SpecialUrls[i])
                    {
                        brainId = Guid.Empty;
                        itemId = Guid.Empty;
                        return (______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__)SpecialUrls[i + 1];
                    }
                }

                // Split always returns at least one element, so once the prefix matches, one of
                // the two branches below returns and the final fallback is never reached.
                string[] parts = url.Split('/');

                // With three or more segments, the second and third are parsed as brain and item
                // ids, so x/B/I takes brainId from B and itemId from I; the first segment is
                // ignored. On a FormatException the error is logged and the error kind returned,
                // and brainId may already be set if only the item id failed to parse.
                if (parts.Length >= 3)
                {
                    try
                    {
                        brainId = WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._x_xxx_x__xxx_xx_xx_____(parts[1]);
                        itemId = WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._x_xxx_x__xxx_xx_xx_____(parts[2]);
                    }
                    catch (FormatException ex)
                    {
                        Log.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("IixtpJN\u0011\u007Fj\u000F\t|(KI\u0019\u0019^çþòóÏ\u0092\u0080\u0099Õ«¸¦ö¢µ¯¼²)LGPd\u0008z}s\u0016\r\u0019\u000Cr!8=?\u00ADÁåúÿËþÖÛ¥©\u00ADº¸ÄÑÒ", "") + ex.Message, Array.Empty<object>()), 130);
                        return ______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__._xx_x_xxx_x_xx_xx__xxxx_;
                    }

                    return ______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__.___x____xxx______xxxx_xx;
                }

                // With one or two segments, only the first is parsed, as the item id, and brainId
                // stays empty; a second segment is ignored.
                if (parts.Length >= 1)
                {
                    try
                    {
                        itemId = WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._x_xxx_x__xxx_xx_xx_____(parts[0]);
                    }
                    catch (FormatException ex)
                    {
                        Log.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("2ìÿñû÷Á\u008Côï\u0088\u008Cï¿³Ä\u0089\u0080\u0098hf592pc}l\u0007\u000F\u001Ax\u001B6#5W7óàõõðÌÑÓß§\u00A0¶úÛÈ", "¸®ËHqÁô") + ex.Message, Array.Empty<object>()), 139);
                        return ______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__._xx_x_xxx_x_xx_xx__xxxx_;
                    }

                    return ______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__.___x__x__xxxx__x_xxxxx_x;
                }
            }

            return ______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__._xxxxx_x_x___xx___xx_xxx;
        }

        /// <summary>
        /// Returns the input unchanged when it already starts with the marker field or when either
        /// delimiter is missing. Otherwise it keeps the trimmed text between the first opening
        /// delimiter and the last closing one, puts the marker and a newline in front, and replaces
        /// one fixed substring.
        /// </summary>
        public static string NormalizeHeaderText(string text)
        {
            try
            {
                if (string.IsNullOrEmpty(text))
                {
                    return "";
                }

                if (text.IndexOf(______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx._xx__x___x_xxx_x_xxxx) == 0)
                {
                    return text;
                }

                int start = text.IndexOf(Unscramble("¨ùÍÍÉ\u0089", "s@Ã\u001D\\Ô\u00103Q¯¼"));

                if (start == -1)
                {
                    return text;
                }

                // Moves start six characters past the match; the kept text begins there.
                start += 6;

                int end = text.LastIndexOf(Unscramble("cI\u000F\u001B\u001Fû·", "0å&#h9"));

                if (end == -1)
                {
                    return text;
                }

                // If the last closing delimiter lies before start, Substring throws and the catch
                // below returns the original text.
                text = ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx._xx__x___x_xxx_x_xxxx + "\n" + text.Substring(start, end - start).Trim();

                text = text.Replace(Unscramble("nxMJ\u001A\u001D\u0013öíùìÝÇÞÑî\u0090\u0085ýúàµ\u0089\u0081\u0089mgq{\\WMZTa\u0006 \"8\u0017D", "+~(\u00804j¬6U^Ã\u0086·"), ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xxxx__x_x___xx____x__ + Unscramble("_", ""));

                return text;
            }
            catch (Exception)
            {
                // Any failure is logged, and the text as it stood at that point is returned, so
                // callers get text back instead of an exception.
                Log.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("Æøã÷í\u0086ØÄß£½¹¹¹Å\u0082\u009C\u008Egz0qqWARNmh=3)\u0011\u0019\u001C\u0010îà®ðäÊÙÅÑÑ¡íº´\u0096\u008C\u0083×\u0098i\u007FyzV", "\u001Aû MsQ"), Array.Empty<object>()), 181);
                return text;
            }
        }
        /// <summary>
        /// Passes the brain id and a fixed string to the same helper that GetNormalEntryId calls
        /// with a different string.
        /// </summary>
        public static Guid GetSystemEntryId(Guid brainId)
        {
            return WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._____xx___xxx_xxxx_x__xx(
                brainId, Unscramble("µ\u0085\u009D®jfepvQeW", "à¹kß\u0005î"));
        }

        /// <summary>
        /// Builds the entry through the factory, then sets Id from GetSystemEntryId, BrainId and
        /// the System kind. Its id therefore matches what GetSystemEntryId returns for the same
        /// brain.
        /// </summary>
        public static ______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ CreateSystemEntry(Guid brainId)
        {
            ______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ entry =
                ______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____._x_xxx_x__x__x_x__x___x_(Unscramble("õÅÝÔ¤¬", ""));
            entry.Id = GetSystemEntryId(brainId);
            entry.BrainId = brainId;
            entry.Kind = ______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.System;
            return entry;
        }

        public static Guid GetNormalEntryId(Guid brainId)
        {
            return WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._____xx___xxx_xxxx_x__xx(
                brainId, Unscramble("", "\u0089O?\u008FM\"ÝÐQ"));
        }

        /// <summary>
        /// Built the same way as CreateSystemEntry, but the factory gets a localized name, and the
        /// entry takes the Normal kind and GetNormalEntryId's id.
        /// </summary>
        public static ______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ CreateNormalEntry(Guid brainId)
        {
            ______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ entry =
                ______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____._x_xxx_x__x__x_x__x___x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("«\u0084\u0080\u0098\u008Cr#[iRAQY[!\r'.\0\u000B\u0007\u001B\u0018êÿáÍÈÈÛÒÔ·\u0084°µº", "®@¸;7"), 0, false));
            entry.Id = GetNormalEntryId(brainId);
            entry.BrainId = brainId;
            entry.Kind = ______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal;
            return entry;
        }

        /// <summary>
        /// Probes a file by opening it with FileMode.Open and closing it at once. The two-argument
        /// File.Open asks for read-write access with no sharing, so a file held open elsewhere, or
        /// one that can't be written, fails here.
        /// </summary>
        public static ______xx_____xx______xxx.___xx_x_______x_xx_x___x GetFileState(string path)
        {
            try
            {
                using (File.Open(path, FileMode.Open))
                {
                }
            }
            catch (IOException ex)
            {
                // Only the low 16 bits of HResult are compared, and codes 32 and 33 map to Locked.
                // Any other IOException leaves this catch, and the method goes on to return Ready.
                int errorCode = ex.HResult & 0xffff;
                if (((errorCode == 32) || (errorCode == 33)))
                {
                    return ______xx_____xx______xxx.___xx_x_______x_xx_x___x.Locked;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // UnauthorizedAccessException, for example from a read-only file or a missing
                // permission, is reported as ReadOnly; any other exception type is reported as
                // UnknownNotReady.
                return ______xx_____xx______xxx.___xx_x_______x_xx_x___x.ReadOnly;
            }
            catch (Exception)
            {
                return ______xx_____xx______xxx.___xx_x_______x_xx_x___x.UnknownNotReady;
            }

            return ______xx_____xx______xxx.___xx_x_______x_xx_x___x.Ready;
        }

        /// <summary>
        /// Scans depth-first: all files in a directory are checked before its subdirectories. The
        /// first state that isn't Ready stops the scan and is returned, with blockingPath naming
        /// that file. Exceptions from listing the directory are not caught here.
        /// </summary>
        public static ______xx_____xx______xxx.___xx_x_______x_xx_x___x GetDirectoryState(
            string directory,
            out string blockingPath)
        {
            List<string> files = Directory.GetFiles(directory).ToList();
            List<string> directories = Directory.GetDirectories(directory).ToList();

            foreach (string itemPath in files)
            {
                ______xx_____xx______xxx.___xx_x_______x_xx_x___x state = GetFileState(itemPath);

                if (state != ______xx_____xx______xxx.___xx_x_______x_xx_x___x.Ready)
                {
                    blockingPath = itemPath;
                    return state;
                }
            }

            foreach (string subDirectory in directories)
            {
                // The recursive call already sets blockingPath to the blocking file, so it is
                // passed up unchanged.
                ______xx_____xx______xxx.___xx_x_______x_xx_x___x state = GetDirectoryState(subDirectory,
                    out blockingPath);

                if (state != ______xx_____xx______xxx.___xx_x_______x_xx_x___x.Ready)
                {
                    return state;
                }
            }

            blockingPath = null;
            return ______xx_____xx______xxx.___xx_x_______x_xx_x___x.Ready;
        }
        /// <summary>
        /// Returns the other grammatical number of word through the shared Pluralizer: a plural is
        /// singularized, anything else is pluralized. commonPrefix receives the leading characters
        /// that both forms share. Words shorter than two characters get themselves back for both
        /// results, and so does any word whose conversion throws, after the exception is logged.
        /// </summary>
        public static string GetSingularOrPluralForm(string word,
            out string commonPrefix)
        {
            if (word.Length < 2)
            {
                commonPrefix = word;
                return word;
            }

            try
            {
                string otherForm;

                if (Pluralizer.IsPlural(word))
                {
                    otherForm = Pluralizer.Singularize(word);
                }
                else
                {
                    otherForm = Pluralizer.Pluralize(word);
                }

                commonPrefix = GetCommonPrefix(word, otherForm);

                return otherForm;
            }
            catch (Exception ex)
            {
                Log.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("óÅ§®¢\u00AD\u0089\u0088\u0080Õ\u009Dp\u007FwtPSG[[c>>x8\u0003\u0019T\u000Bîüâöò\u008AßÚÔ¦½£·¯Ä\u009D\u0097\u008Bra`x=BD@\u0019g", "") + word + Unscramble("", "") + ex.Message, Array.Empty<object>()), 279);
                commonPrefix = word;
                return word;
            }
        }

        /// <summary>
        /// Walks both strings up to the shorter length and stops at the first character that
        /// differs, so carts and cartons give cart; an empty input gives an empty string.
        /// </summary>
        public static string GetCommonPrefix(string first, string second)
        {
            StringBuilder prefix = new StringBuilder();
            for (int i = 0;
                i < first.Length && i < second.Length;
                i++)
            {
                if (first[i] != second[i])
                {
                    break;
                }

                prefix.Append(first[i]);
            }

            return prefix.ToString();
        }

        /// <summary>
        /// Logger shared by every logging call in this class.
        /// </summary>
        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log = WelreLio._xxx______xxxxx_xx__xxx_
            .___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Unscramble("", "ô©TQL4"));

        /// <summary>
        /// Public read-only prefix that ParseBrainUrl requires and strips before parsing.
        /// </summary>
        public static readonly string UrlPrefix = Unscramble("\u009Fwmzt\u001B\u0007\0", "\u0086´\u0010²\\¬¾");
        /// <summary>
        /// Path and kind pairs that ParseBrainUrl checks before splitting; each path is compared
        /// after the prefix and the trailing character have been removed.
        /// </summary>
        private static object[] SpecialUrls = {
            Unscramble("", "Æ÷¢ó0O-"), ______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__.___xx__x__x___xx_xxx_xxx,
            Unscramble("mgh\u007Fs\tI@X))=x0\n\u0019\u0005", ""), ______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__._xxx__x__xx_xx__xxx____x,
            Unscramble("\u009F\u0095e`~:|WMZT2e#?.\u0010F\u001A\u001Còâ", ""), ______xx_____xx______xxx._xxxx_x___x_xxxxxx_xxx__.__x_x___x__x__x_xxxx_x__ };

        /// <summary>
        /// Single Pluralize.NET instance used by GetSingularOrPluralForm.
        /// </summary>
        private static Pluralize.NET.IPluralize Pluralizer = new Pluralize.NET.Pluralizer();
    }
}
