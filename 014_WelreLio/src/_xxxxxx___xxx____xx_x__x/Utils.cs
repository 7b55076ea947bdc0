/*
 * Static helpers turn counts and byte sizes into short display text and label dates relative to
 * today. They also parse app links into brain and thought ids, build the two per-brain data
 * records, and probe files and folders for locks. The rest parse numbers, enums and word forms,
 * and serve random lines from embedded resources. Every constant string is stored encoded and
 * turned back into text at runtime by DecodeString. Resource lines load lazily into a static list
 * on the first request that finds it empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
namespace WelreLio._xxxxxx___xxx____xx_x__x;

public static class Utils
{
    /// <summary>
    /// Built once when the class is first used; every failure path in this class writes its message
    /// through this logger.
    /// </summary>
    private static readonly ILogger Logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(DecodeString("KNHvI# >y\u001D\n\u001E\u0016TÂçýóÈÐÂÞÐ´®«¦", "¨YPÌz1R"));

    /// <summary>
    /// One shared instance serves every GetRandomResourceLine call, so picks come from a single
    /// sequence rather than from fresh generators seeded close together.
    /// </summary>
    private static Random RandomGenerator = new Random();
    /// <summary>
    /// ParseLink strips exactly this prefix; a link that does not start with it is rejected before
    /// any other check.
    /// </summary>
    public static readonly string LinkPrefix = DecodeString("ËÂÖ×«öüõ", "ùr^ÞÂ\tnóì");
    /// <summary>
    /// Entries are read in pairs: each even index holds a link text and the next odd index holds
    /// the link type ParseLink returns for it. The even entries must stay strings because ParseLink
    /// casts them with (string).
    /// </summary>
    private static readonly object[] SpecialLinkTypes =
    {
        DecodeString("", "A»\u008FäYwÁ"),
        ___xxxx________xxx_____x._xx_____x_xx_x___x___xx_,
        DecodeString("\t\u0003\u0014\u0013ï¥íäüÍÅÁ\u0094¬®½¡", "Ò½øÛV6."),
        ___xxxx________xxx_____x._xx_x_xxxx_xx_x_x____x,
        DecodeString("", ""),
        ___xxxx________xxx_____x.__x__xx_xxx_x_xx_xx__x_
    };
    /// <summary>
    /// Cache that starts empty and is filled only by LoadResourceLines; lines are appended and
    /// never cleared.
    /// </summary>
    private static List<string> ResourceLines = new List<string>();

    /// <summary>
    /// Picks a unit by decimal thresholds, divides by that unit and formats the quotient with the
    /// unit text from GetText. For example, 1500 falls in the &lt; 1000000 case and 1.5 is
    /// formatted.
    /// </summary>
    public static string FormatCount(long count)
    {
        string? text;
        switch (count)
        {
            // Negative counts also land here, because every negative value is below 1000.
            case < 1000:
            {
                string text3 = __x____x____x___xxx__x_x.GetText(DecodeString("", "J\u0087\u00A0»ô"), 0, false);
                // The unit text is appended to the decoded format string before string.Format
                // runs, so the unit text is itself parsed as part of the format.
                text = string.Format(DecodeString("ü¾è¼", ":C\u0001\t\u009D,à") + text3, count);
                break;
            }
            case < 1000000:
            {
                string text2 = __x____x____x___xxx__x_x.GetText(DecodeString("EcwI_\u001Di5:&8:J 0", ""), 0, false);
                text = string.Format(DecodeString("K\u0007\u0004\u000B1s", "Ï-ö<Yì") + text2, (double)count / 1000.0);
                break;
            }
            default:
            {
                if (count < 1000000000)
                {
                    string text4 = __x____x____x___xxx__x_x.GetText(DecodeString("", ""), 0, false);
                    text = string.Format(DecodeString("\u008BÇÄH<i;", "½#´[\t½²r~") + text4, (double)count / 1000000.0);
                }
                else
                {
                    string text5 = __x____x____x___xxx__x_x.GetText(DecodeString("\u0012:<0\u0010D\"\u000C\rïãóµåë", "ä\u0091 °¥"), 0, false);
                    text = string.Format(DecodeString("2`m\u0010W\u0011S", "£¬\u008ClßsD\u008E·´²ã\u0008") + text5, (double)count / 1000000000.0);
                }
                break;
            }
        }
        return text;
    }

    /// <summary>
    /// Symmetric XOR: the seed is the sum of the first four key characters, and character i is
    /// XORed with (seed + 7*i) % 255. Running the same key over the output gives the input back.
    /// For example, with a seed of 100, the character at index 2 is XORed with 114.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        // The sum is cast to char, so it wraps at 16 bits. Only the first four key characters
        // count; any further characters have no effect.
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 0xFF));
        }
        return new string(array);
    }

    /// <summary>
    /// Same scheme as FormatCount but with binary units: 1024, 1048576 (1024²) and 1073741824
    /// (1024³). For example, 1536 divides by 1024.0 and formats 1.5.
    /// </summary>
    public static string FormatByteSize(long size)
    {
        string? text;
        switch (size)
        {
            case < 1024:
            {
                string text3 = __x____x____x___xxx__x_x.GetText(DecodeString("\u00139=7\u0011G#\u0003\u000Cìâô´ãÑÛÓÎ", "J²¯\u0099"), 0, false);
                text = string.Format(DecodeString("_\u001BO\u0019", "a±²^i}(\u001A") + text3, size);
                break;
            }
            case < 1048576L:
            {
                string text2 = __x____x____x___xxx__x_x.GetText(DecodeString("DlvJ^\u001Ah6;999K'\u001A8", ""), 0, false);
                text = string.Format(DecodeString("\u0001±²Áë½", "") + text2, (double)size / 1024.0);
                break;
            }
            default:
            {
                if (size < 1073741824)
                {
                    string text4 = __x____x____x___xxx__x_x.GetText(DecodeString("", "µ¥\u0092w\u0085"), 0, false);
                    text = string.Format(DecodeString("Î\u008Cù\u0084à¥ÿ", "´\u000B½8²\u0018") + text4, (double)size / 1048576.0);
                }
                else
                {
                    string text5 = __x____x____x___xxx__x_x.GetText(DecodeString("Öþøôì\u0088þÀÉ«§·ù\u0099\u008C®", "µ¯¾_°P[´"), 0, false);
                    text = string.Format(DecodeString("f\u0014\u0011|\u000B=g", "ë\u00A0\u0080\u0010JôYÜzÑ\r¥(\u000CØ") + text5, (double)size / 1073741824.0);
                }
                break;
            }
        }
        return text;
    }

    /// <summary>
    /// Compares against DateTime.Today, which is midnight of the current day, using strict bounds.
    /// A date exactly at midnight of today, tomorrow or yesterday matches none of the three ranges
    /// and falls through to the full formatting calls.
    /// </summary>
    public static string ToRelativeDayString(this DateTime date, bool useAlternateFormat = false)
    {
        DateTime today = DateTime.Today;
        // Strictly between midnight tomorrow and midnight the day after, i.e. some time during
        // tomorrow.
        if (date > today + TimeSpan.FromDays(1.0) && date < today + TimeSpan.FromDays(2.0))
        {
            return __x____x____x___xxx__x_x.GetText(DecodeString("", ""), 0, false);
        }
        // For example, with today at 00:00, a date of today 08:00 passes this test.
        if (date > today && date < today + TimeSpan.FromDays(1.0))
        {
            return __x____x____x___xxx__x_x.GetText(DecodeString("", ""), 0, false);
        }
        if (date > today - TimeSpan.FromDays(1.0) && date < today)
        {
            return __x____x____x___xxx__x_x.GetText(DecodeString("åÊÅÎ¥¬·÷¹\u0082\u009D\u0081\u0099vos`", "\u0003¨1Ës\u008C!ÜmÈ"), 0, false);
        }
        // Both fallback calls format the full date and differ only in the flags passed to
        // __x____x____x___xxx__x_x.
        if (useAlternateFormat)
        {
            return __x____x____x___xxx__x_x._xx__xxx___x__x_xxx_xx_(date, false, true, true, false, false);
        }
        return __x____x____x___xxx__x_x._xx___x_xxx_x_xx__xxxxx_(date, true, true, false, false);
    }

    /// <summary>
    /// Joins three parts: the relative-day text, the separator
    /// __x____x____x___xxx__x_x._xx_xx_x_xxxx_x___x_xx_, and a date string. The two date calls
    /// differ only in their last flag, which addTodayAndTomorrow chooses.
    /// </summary>
    public static string ToRelativeDayAndDateString(this DateTime date, bool addTodayAndTomorrow = true)
    {
        return date.ToRelativeDayString(false) + __x____x____x___xxx__x_x._xx_xx_x_xxxx_x___x_xx_ + (addTodayAndTomorrow ? __x____x____x___xxx__x_x._xx___x_xxx_x_xx__xxxxx_(date, false, false, true, true) : __x____x____x___xxx__x_x._xx___x_xxx_x_xx__xxxxx_(date, false, false, true, false));
    }

    /// <summary>
    /// Turns a positive percentage into a fraction, e.g. 25 gives 0.25. Zero and any negative value
    /// instead return the fixed 1.5.
    /// </summary>
    public static double PercentToFactor(int percent)
    {
        if (percent <= 0)
        {
            return 1.5;
        }
        return (double)percent * 1.0 / 100.0;
    }

    /// <summary>
    /// Both out ids start as Guid.Empty and stay empty unless parsing succeeds. After the prefix
    /// and an optional single trailing character are removed, the rest is first matched against
    /// SpecialLinkTypes. Otherwise it is split on '/' and read as a brain and thought path or as a
    /// single thought id.
    /// </summary>
    public static ___x_xx_x___xxx_x__xxxx_.___xxxx________xxx_____x ParseLink(string link, out Guid brainId, out Guid thoughtId)
    {
        brainId = Guid.Empty;
        thoughtId = Guid.Empty;
        if (link.StartsWith(LinkPrefix))
        {
            link = link.Substring(LinkPrefix.Length);
            if (link.EndsWith(DecodeString("Ë", "ìÄw»6ö_v\u0089")))
            {
                link = link.Remove(link.Length - 1);
            }
            // Steps by two so that i always lands on a link text and i + 1 on its paired type.
            for (int i = 0; i < SpecialLinkTypes.Length; i += 2)
            {
                if (link == (string)SpecialLinkTypes[i])
                {
                    brainId = Guid.Empty;
                    thoughtId = Guid.Empty;
                    return (___x_xx_x___xxx_x__xxxx_.___xxxx________xxx_____x)SpecialLinkTypes[i + 1];
                }
            }
            // Split always yields at least one element, so a prefixed link that matches no special
            // entry is handled by one of the two branches below.
            string[] array = link.Split('/');
            // For "a/b/c" the first segment is skipped: brainId comes from "b" and thoughtId from
            // "c".
            if (array.Length >= 3)
            {
                try
                {
                    brainId = global::WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx._x_x_x_x_x_____x(array[1]);
                    thoughtId = global::WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx._x_x_x_x_x_____x(array[2]);
                }
                catch (FormatException value)
                {
                    Logger.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("PNQOYU'j\u0016\r\u0016\"E\u0007R¢àþ·ü×ÍÚÔûçà¾²\u0097\u009FÝ»SIFX0c~{}o\u0013\u0006\u001A\t$\"%U8ÓÄÐ´êÜÝÖÐ\u0097©²¾\u0080\u008A\u0083\u0093Ý?,", "Ó¿ô\u0090\u008Eg×Ö") + value.Message));
                    return ___x_xx_x___xxx_x__xxxx_.___xxxx________xxx_____x._x__x____x___xxx_xxx_xxx;
                }
                return ___x_xx_x___xxx_x__xxxx_.___xxxx________xxx_____x._x_xx__xx_xx__xxxx_x_x_;
            }
            // With fewer than three segments only the first segment is read, and only as a thought
            // id; brainId stays empty.
            if (array.Length >= 1)
            {
                try
                {
                    thoughtId = global::WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx._x_x_x_x_x_____x(array[0]);
                }
                catch (FormatException value2)
                {
                    Logger.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("n@C]/#5x\u00183$0[ëç°õìÄÅÝ\u0080îç\u009B\u009E\u0092±¬º\u00AD,OZ_Y\u000BcGT!)\u001C0=\u0007\u000B\u0013\u0014\u001A¦·´", "\u001E\u008B¸ÄçBY<\\") + value2.Message));
                    return ___x_xx_x___xxx_x__xxxx_.___xxxx________xxx_____x._x__x____x___xxx_xxx_xxx;
                }
                return ___x_xx_x___xxx_x__xxxx_.___xxxx________xxx_____x._xxxx__xxxxxxxx_x_x_x_;
            }
        }
        // Reached when the link lacks LinkPrefix.
        return ___x_xx_x___xxx_x__xxxx_.___xxxx________xxx_____x._x_x__x____x_xxxx_x_____;
    }

    /// <summary>
    /// Content that is empty, already starts with the marker, or lacks either tag comes back
    /// unchanged. Otherwise the trimmed text between the first opening tag and the last closing tag
    /// is rebuilt as the marker, a newline and that text, and then a decoded substring is replaced.
    /// </summary>
    public static string ExtractTaggedContent(string content)
    {
        try
        {
            if (string.IsNullOrEmpty(content))
            {
                return "";
            }
            if (content.IndexOf(___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx.__x__x__xxx___x___x_x_xx) == 0)
            {
                return content;
            }
            int num = content.IndexOf(DecodeString("", "(¯r\u0095\u0089"));
            if (num == -1)
            {
                return content;
            }
            // Moves the start six characters past the match so the opening tag itself is not
            // copied.
            num += 6;
            int num2 = content.LastIndexOf(DecodeString("¤°ÄÂÐÂü", "½®OÜN\u0084"));
            if (num2 == -1)
            {
                return content;
            }
            // If the last closing tag sits before the opening tag, the length is negative and
            // Substring throws. The catch below then logs the error and returns the content.
            content = ___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx.__x__x__xxx___x___x_x_xx + "\n" + content.Substring(num, num2 - num).Trim();
            content = content.Replace(DecodeString("èúÏÄ\u0084\u009F\u0091sj|o`HCRk\u0017\0~w_8\n\u0004\u000EëåóõâÕÏÜÒã\u0084¾¬º\u0095Â", "\u00834ÊR\u0082^Käô»"), __xx___xxxx__xx__xxxxxx._x___x_x___xx___xxx_x_ + DecodeString("\u0098", "ì;\u0097÷\u009A¾ÜßÞ"));
            return content;
        }
        catch (Exception)
        {
            Logger.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("LbeqW\u000CFJ%);?3\u0003K\u001C\u0016ôâýµúÌØÜÙËêí¦¾\u0096\u009C\u0082\u0099\u0097hj4~Z@CCW++s4\u000E\u001C\n\u0005]âäàôÁÓ", "a±Ê+lV")));
            return content;
        }
    }

    /// <summary>
    /// The id depends only on brainId and a fixed decoded string passed to
    /// ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx.
    /// </summary>
    public static Guid GetSystemDataId(Guid brainId)
    {
        return global::WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, DecodeString("", "ó.zP"));
    }

    /// <summary>
    /// Builds the record through the type's factory and then stamps its Id from GetSystemDataId,
    /// its BrainId and a Kind of System.
    /// </summary>
    public static _xxxx_____xx____xxx CreateSystemData(Guid brainId)
    {
        _xxxx_____xx____xxx obj = _xxxx_____xx____xxx._xx_____xx_xx_xxx__xx_x_(DecodeString("¬me||D", "EV^\u0003ÎÖ¨~íý"));
        obj.Id = GetSystemDataId(brainId);
        obj.BrainId = brainId;
        obj.Kind = ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.System;
        return obj;
    }

    /// <summary>
    /// Same derivation as GetSystemDataId but with a different constant string.
    /// </summary>
    public static Guid GetNormalDataId(Guid brainId)
    {
        return global::WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, DecodeString("", "\\ä\"[´YèÊXø"));
    }

    /// <summary>
    /// Unlike CreateSystemData, the name passed to the factory comes from GetText rather than
    /// straight from a decoded string.
    /// </summary>
    public static _xxxx_____xx____xxx CreateNormalData(Guid brainId)
    {
        _xxxx_____xx____xxx obj = _xxxx_____xx____xxx._xx_____xx_xx_xxx__xx_x_(__x____x____x___xxx__x_x.GetText(DecodeString("v+=;)\u0016G?\u0005\u000EííýÿÅéÛÂÜ§£¿¼\u008E\u0093\u009D¡\u0094k~uqTiOXY", "2îy¤\u008BÁû#ô\u000C"), 0, false));
        obj.Id = GetNormalDataId(brainId);
        obj.BrainId = brainId;
        obj.Kind = ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal;
        return obj;
    }

    /// <summary>
    /// Probes by opening the file for read and write access and closing it at once. Whether the
    /// open fails, and how, decides the status.
    /// </summary>
    public static ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx GetFileStatus(string path)
    {
        try
        {
            File.Open(path, FileMode.Open, FileAccess.ReadWrite).Dispose();
        }
        catch (IOException ex)
        {
            // The low 16 bits of HResult hold the underlying error code; codes 32 and 33 are
            // reported as Locked.
            int num = ex.HResult & 0xFFFF;
            if (num == 32 || num == 33)
            {
                return ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.Locked;
            }
        }
        catch (UnauthorizedAccessException)
        {
            return ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.ReadOnly;
        }
        catch (Exception)
        {
            return ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.UnknownNotReady;
        }

        return ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.Ready;
    }

    /// <summary>
    /// Depth-first: the files in this folder are checked before any subfolder, and the first status
    /// other than Ready is returned. On a recursive hit, blockingFile has already been set by the
    /// nested call. Exceptions thrown while listing the folder are not caught.
    /// </summary>
    public static ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx GetFolderStatus(string folder, out string? blockingFile)
    {
        List<string> list = Directory.GetFiles(folder).ToList();
        List<string> list2 = Directory.GetDirectories(folder).ToList();
        foreach (string item in list)
        {
            ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx status = GetFileStatus(item);
            if (status != ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.Ready)
            {
                blockingFile = item;
                return status;
            }
        }
        foreach (string item2 in list2)
        {
            ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx status2 = GetFolderStatus(item2, out blockingFile);
            if (status2 != ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.Ready)
            {
                return status2;
            }
        }
        blockingFile = null;
        return ___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.Ready;
    }

    /// <summary>
    /// Returns the other number form of the word using Humanizer, along with the prefix both forms
    /// share. "cats" singularizes to "cat", which differs, so "cat" is returned with prefix "cat".
    /// "cat" singularizes to itself, so the plural "cats" is returned instead.
    /// </summary>
    public static string GetSingularPluralCounterpart(string word, out string commonPrefix)
    {
        // Words of zero or one character are returned as their own counterpart and prefix.
        if (word.Length < 2)
        {
            commonPrefix = word;
            return word;
        }
        try
        {
            string text = global::Humanizer.InflectorExtensions.Singularize(word, false, false);
            string text2 = global::Humanizer.InflectorExtensions.Pluralize(word, false);
            string text3 = ((!(text == word)) ? text : text2);
            commonPrefix = CommonPrefix(word, text3);
            return text3;
        }
        catch (Exception ex)
        {
            Logger.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("", "ØX[\u000F(ð\"Æ\u0081K") + word + DecodeString("Þ!%/", "") + ex.Message));
            commonPrefix = word;
            return word;
        }
    }

    /// <summary>
    /// Counts matching leading characters up to the shorter length. For example, "mouse" and "mice"
    /// give "m", and two words with different first characters give "".
    /// </summary>
    public static string CommonPrefix(string first, string second)
    {
        int num = Math.Min(first.Length, second.Length);
        int num2 = 0;
        for (int i = 0; i < num && first[i] == second[i]; i++)
        {
            num2++;
        }
        return first.Substring(0, num2);
    }

    /// <summary>
    /// Any text TryParse rejects, null included, yields defaultValue; ParseInt and ParseLong below
    /// follow the same rule.
    /// </summary>
    public static bool ParseBool(string value, bool defaultValue = false)
    {
        if (bool.TryParse(value, out var result))
        {
            return result;
        }
        return defaultValue;
    }

    public static int ParseInt(string value, int defaultValue = 0)
    {
        if (int.TryParse(value, out var result))
        {
            return result;
        }
        return defaultValue;
    }

    public static long ParseLong(string value, long defaultValue = 0L)
    {
        if (long.TryParse(value, out var result))
        {
            return result;
        }
        return defaultValue;
    }

    /// <summary>
    /// Falls back to default(T), the enum member whose value is zero.
    /// </summary>
    public static T ParseEnum<T>(string value) where T : struct, Enum
    {
        return ParseEnum(value, default(T));
    }

    /// <summary>
    /// Enum.TryParse here is case-sensitive and also accepts numeric strings, even numbers that
    /// match no defined member.
    /// </summary>
    public static T ParseEnum<T>(string value, T defaultValue) where T : struct, Enum
    {
        if (Enum.TryParse<T>(value, out var result))
        {
            return result;
        }
        return defaultValue;
    }

    /// <summary>
    /// Appends every line of each embedded resource whose name ends with the decoded suffix, read
    /// as UTF-8. A failure is logged, and lines already added from earlier resources stay in
    /// ResourceLines.
    /// </summary>
    private static void LoadResourceLines()
    {
        try
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string[] manifestResourceNames = executingAssembly.GetManifestResourceNames();
            foreach (string text in manifestResourceNames)
            {
                if (!text.EndsWith(DecodeString("ÜôòÇÅÜýÑ¡¡½¨\u008A¾\u009F\u0085\u009Au#`cV", "")))
                {
                    continue;
                }
                using Stream stream = executingAssembly.GetManifestResourceStream(text);
                if (stream != null)
                {
                    using StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
                    string item;
                    while ((item = streamReader.ReadLine()) != null)
                    {
                        ResourceLines.Add(item);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("", "ÉOfÇÂS\rh@;±cg¯¯4") + $"{ex}"));
        }
    }

    /// <summary>
    /// Loads resource lines on first use. It then draws random indexes until it finds a line that
    /// is not blank, and returns "" when nothing was loaded.
    /// </summary>
    public static string GetRandomResourceLine()
    {
        if (ResourceLines.Count == 0)
        {
            // This runs on every call that finds the list empty, so a load that found no lines is
            // retried on the next call.
            LoadResourceLines();
        }
        if (ResourceLines.Count > 0)
        {
            string text = "";
            while (string.IsNullOrWhiteSpace(text))
            {
                // The upper bound of Next is exclusive, so every index from 0 to Count - 1 can be
                // picked.
                int index = RandomGenerator.Next(0, ResourceLines.Count);
                text = ResourceLines[index];
            }
            return text;
        }
        return "";
    }
}
