/*
 * Static helpers for a brain: they turn counts, byte sizes and dates into localized display text,
 * parse save-location strings into a kind plus owner and brain ids, and rewrite text into note
 * format. They also build the system and default thought types with ids derived from the brain id,
 * probe whether a file or a whole directory tree can be opened for writing, and switch a word
 * between singular and plural. Nearly every literal passes through the private Unscramble before
 * use, and many results then go through Localizer.GetText, so the text a caller sees comes from
 * those two steps. Failures in save-location parsing, note conversion and word forms are logged
 * through the shared Logger and become a fallback return value instead of an exception.
 */
using System;
using System.IO;
using System.Linq;
using Humanizer;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using FileReadiness = WelreLio.Core.Enums.BrainState;
using ThoughtType = WelreLio.Core.Model.Thought;
using ThoughtTypeKind = WelreLio.Core.Model.ThoughtKind;
using NoteFormat = WelreLio.Core.Model.Text.NoteFormat;

namespace WelreLio.Core;

public static class BrainUtils
{
    /// <summary>
    /// Picks a decimal scale from the thresholds 1000, 1000000 and 1000000000 and passes the scaled
    /// double to a format string joined with a localized unit. For example, 2500 falls in the
    /// second branch and is formatted as 2.5. Values below 1000, including negatives, take the
    /// first branch unscaled.
    /// </summary>
    public static string FormatCount(long count)
    {
        if (count < 1000)
        {
            var unit = Localizer.GetText(Unscramble(".öàüä°öØÁÓ¯¯á\u0094¤\u0090\u008E\u0081", "îµ2¤Kå"), 0, false);
            return string.Format(Unscramble("¤Ö\u0090Ô", "Lz$ZB")+ unit, count);
        }

        if (count < 1000000)
        {
            var unit = Localizer.GetText(Unscramble("Usgyo\ryEJV(*z\u0010 ", "¨ä§ÊFëCY)e®eº"), 0, false);
            return string.Format(Unscramble("<d", "¤X,\u0088\u001CpÞ,\"l")+ unit, count / 1000.0);
        }

        if (count < 1000000000)
        {
            var unit = Localizer.GetText(Unscramble("'\réëý»Ï×ØØÖØè\u0080\u0096", "·e\u0004QQNþ\u0004Îô-"), 0, false);
            return string.Format(Unscramble("ú¸µØ¬Ù\u008B", "i!\u008Di\u0085)D")+ unit, count / 1000000.0);
        }

        var billionUnit = Localizer.GetText(Unscramble("|qy<ywYC_Ojo<I<6D", "³\u0087\u001Bö1ÜÛ*«ð\u001DÊâ\u0012\u000C"), 0, false);
        return string.Format(Unscramble("9yj\u0019l\u0018L",
            "ö")
                         + billionUnit,
            count / 1000000000.0);
    }

    /// <summary>
    /// Has the same shape as FormatCount but uses binary steps of 1024. For example, 1536 bytes is
    /// below 1048576, so it is formatted as 1536 / 1024.0 = 1.5 with the second unit. Negative
    /// sizes take the first branch.
    /// </summary>
    public static string FormatByteSize(long bytes)
    {
        if (bytes < 1024) //under 1KB?
        {
            var unit =
                Localizer.GetText(Unscramble("\u009D»¿±\u0097Å¡\u008Dsaaq3fRF\\3", "Êì7Ùø9 µ¥7"),
                    0, false);
            return string.Format(Unscramble("Í\u008D¹ë",
                    "»\u0003Ï(î")
                                 + unit,
                bytes);
        }

        if (bytes < 1048576) //under 1MB?
        {
            var unit =
                Localizer.GetText(Unscramble("AAbgiL", "x}ÂøÜØL\u0006igÏ"),
                    0, false);
            return string.Format(Unscramble("\u0096ÄÁMw1", "°")
                                 + unit,
                bytes / 1024.0);
        }

        if (bytes < 1073741824) //under 1GB?
        {
            var unit =
                Localizer.GetText(Unscramble("pRy.:U6@7NR@9", ""),
                    0, false);
            return string.Format(Unscramble("\u008656]+\\\u0008"
                                                                  ,
                    "DoøQ÷þËÖ")
                                 + unit,
                bytes / 1048576.0);
        }

        var gigabyteUnit =
            Localizer.GetText(Unscramble("»\u0081\u0095hx<JTUG[[m\r8\u001A", "p«@\u0092\u0002, -±H03\u007F"),
                0, false);
        return string.Format(Unscramble("Dvw\u001Ai\u001FI", "̉Þm")
                             + gigabyteUnit,
            bytes / 1073741824.0);
    }

    /// <summary>
    /// Converts a DateTime to a human readable form and return a string.
    /// </summary>
    /// <param name="date">DateTime to humanize</param>
    /// <param name="showTime">If true, include the time for dates other than yesterday, today and tomorrow</param>
    public static string ToFriendlyDate(this DateTime date,
        bool showTime = false)
    {
        // The three windows are measured from midnight of the local current day, so 09:00 tomorrow
        // lies between today + 1 and today + 2 and returns the first localized text.
        var today = DateTime.Today;

        if (date > today +
            TimeSpan.FromDays(1)
            && date < today + TimeSpan.FromDays(2))
        {
            return Localizer.GetText(Unscramble("", "P|v\r7XX>"), 0, false);
        }

        if (date > today
            && date < today +
            TimeSpan.FromDays(1))
        {
            return Localizer.GetText(Unscramble("GtklGJQ\u0015\u0016&46'", ""), 0, false);
        }

        if (date > today -
            TimeSpan.FromDays(1)
            && date < today)
        {
            return Localizer.GetText(Unscramble("s ? ;\u0006\rA/\u0018÷ÿ÷ëÄÆ×", "©\u0016\u0086÷x0\\"), 0, false);
        }

        // Dates outside the three one-day windows fall back to Localizer formatting, and showTime
        // picks the format with time flags over the short date.
        if (showTime)
        {
            return Localizer.FormatDate(
                date, false, true, true, false, false);
        }

        return Localizer.FormatShortDate(
            date, true, true, false, false);
    }

    /// <summary>
    /// Joins the friendly date, always requested without its own time, to the separator and a
    /// time-only short format; withSeconds flips only the last FormatShortDate flag.
    /// </summary>
    public static string ToFriendlyDateTime(this DateTime date,
        bool withSeconds = true)
    {
        return ToFriendlyDate(date, false) + Localizer.DateTimeSeparator
            + (withSeconds
                ? Localizer.FormatShortDate(
                    date, false, false, true, true)
                : Localizer.FormatShortDate(
                    date, false, false, true, false));
    }

    /// <summary>
    /// Zero or negative percentages map to a fixed factor of 1.5 instead of a zero or negative
    /// zoom; otherwise 125 becomes 1.25.
    /// </summary>
    public static double ZoomFromPercent(int percent)
    {
        if (percent <= 0)
        {
            return 1.5;
        }
        else
        {
            return percent / 100.0;
        }
    }

    /// <summary>
    /// Both ids start as Guid.Empty and stay so for known locations, so callers can read them after
    /// any return. A string without SaveLocationPrefix gives Unknown.
    /// </summary>
    public static BrainSaveLocationKind ParseSaveLocation(string location,
        out Guid ownerId, out Guid brainId)
    {
        ownerId = Guid.Empty;
        brainId = Guid.Empty;
        if (location.StartsWith(SaveLocationPrefix))
        {
            location =
                location[SaveLocationPrefix.Length..];
            // At most one trailing character matching the unscrambled suffix is removed before the
            // lookups.
            if (location.EndsWith(Unscramble("°", "x/K¬\u000E")))
            {
                location = location.Remove(location.Length - 1);
            }

            // KnownLocations holds pairs, a string at each even index followed by its kind, which
            // is why the loop steps by two and casts the entry at index + 1.
            for (var index = 0; index < KnownLocations.Length;
                 index += 2)
            {
                if (location == (string)KnownLocations[index])
                {
                    ownerId = Guid.Empty;
                    brainId = Guid.Empty;
                    return
                        (BrainSaveLocationKind)KnownLocations[
                            index + 1];
                }
            }

            // With three or more segments, the first segment is skipped and the second and third
            // are parsed as owner and brain ids, so "x/A/B" yields UserBrain with ownerId A and
            // brainId B.
            var parts = location.Split('/');
            if (parts.Length >= 3)
            {
                try
                {
                    ownerId =
                        GuidUtils.Parse(parts[1]);
                    brainId =
                        GuidUtils.Parse(parts[2]);
                }
                catch (FormatException ex)
                {
                    // If the brain id fails after the owner id parsed, ownerId keeps its parsed
                    // value even though Invalid is returned.
                    Logger.Error(
                        LogText.Format(
                            Unscramble("2ìÿñû÷Á\u008Côï\u0088\u008Cç¥ôÄ\u0082\u009CÙczn\u007Fs\u001E\u0004\u001DQ/4:z\u001E1+86RÁØÝß\u008Dýøøë\u0082\u0084\u0087÷¦½¦²ÒMy~{OzJWY%)><@]N", "úÃñÊæF\u0098\u0008")
                            + ex.Message), 119);
                    return BrainSaveLocationKind.Invalid;
                }

                return BrainSaveLocationKind.UserBrain;
            }

            // Fewer than three segments use only the first one as the brain id and give
            // OtherBrain; any second segment is ignored.
            if (parts.Length >= 1)
            {
                try
                {
                    brainId = GuidUtils.Parse(parts[0]);
                }
                catch (FormatException ex)
                {
                    Logger.Error(
                        LogText.Format(
                            Unscramble("'\u001B\nâæøü¿áøýÿâ\u00A0¾÷¼\u0097\u008D\u009A\u00948&?CVjytr\u0015e\u0008\u0003\u0014 D:\u000CíæàÇùÂÎÐÚÓ£íîû", "I;³6§ç¬¼")
                            + ex.Message), 128);
                    return BrainSaveLocationKind.Invalid;
                }

                return BrainSaveLocationKind.OtherBrain;
            }
        }

        return BrainSaveLocationKind.Unknown;
    }

    /// <summary>
    /// Text that already starts with NoteFormat.Header is returned untouched. Otherwise the span
    /// from the found start plus six up to the last end marker is trimmed and prefixed with the
    /// header and a newline. Then a fixed sequence is replaced with NoteFormat.LineBreak followed
    /// by an unscrambled string.
    /// </summary>
    public static string ToNoteText(string text)
    {
        try
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            if (text.IndexOf(NoteFormat.Header) == 0)
            {
                return text;
            }

            var start = text.IndexOf(Unscramble("", ""));

            if (start == -1)
            {
                return text;
            }

            // Skips six characters past the found position, so a start of 10 makes the slice begin
            // at 16.
            start += 6;
            var end =
                text.LastIndexOf(Unscramble("q{9\r\r\tI",
                    "ÉQ?òÁ\u0019¨ÉI"));

            // If the end lies before the adjusted start, the range slice throws and the catch
            // below logs and returns the text.
            if (end == -1)
            {
                return text;
            }

            text = NoteFormat.Header + "\n"
                + text[start..end].Trim();
            text =
                text.Replace(Unscramble("{t~\"G%ZVU2\x1d\x03b", "«\u00ADP\u00130Zþ=8+Ï$Ñ"),
                    NoteFormat.LineBreak + Unscramble("Ì", "O®O\u00960\u001Bç\rW"));
            return text;
        }
        catch (Exception)
        {
            // Any failure returns text as it stands, so callers always get a string back.
            Logger.Error(
                LogText.Format(Unscramble("", "")), 170);
            return text;
        }
    }

    /// <summary>
    /// Passes the brain id and a fixed string to GuidUtils.Derive. CreateSystemType assigns this
    /// result as the type's Id, and GetDefaultTypeId pairs with CreateDefaultType the same way.
    /// </summary>
    public static Guid GetSystemTypeId(Guid brainId)
    {
        return GuidUtils.Derive(brainId,
            Unscramble("ŗ", "Æ¯\u0017Õ\u008AQ@Á"));
    }

    public static ThoughtType CreateSystemType(Guid brainId)
    {
        var type = ThoughtType.Create(Unscramble("ÜúôÏÍË", "\u0097(ùÒ+\u009FdÊ"));
        type.Id = GetSystemTypeId(brainId);
        type.BrainId = brainId;
        type.Kind = ThoughtTypeKind.System;
        return type;
    }

    public static Guid GetDefaultTypeId(Guid brainId)
    {
        return GuidUtils.Derive(brainId,
            Unscramble("^joNLZ^&\u0008$#?\u0006\u0004\u001E\u001FïüüÂõËÞÕÑ´\u008Eª", "ÀÊõ\u008FH7,\u008F;"));
    }

    /// <summary>
    /// Unlike the system type, the default type's name comes through Localizer.GetText and its Kind
    /// is Normal.
    /// </summary>
    public static ThoughtType CreateDefaultType(Guid brainId)
    {
        var type = ThoughtType.Create(Localizer.GetText(
            Unscramble("\u0085¾ª\u008E\u009A\u009BØ²w|{{OMKwI0*11\r\u0002\0\u0001\u000F×âþíøÎÙúÚ¯¬", "\u00A0\u001B\u0090\u0080¿LâB"), 0, false));
        type.Id = GetDefaultTypeId(brainId);
        type.BrainId = brainId;
        type.Kind = ThoughtTypeKind.Normal;
        return type;
    }

    public static FileReadiness
        GetFileReadiness(string path)
    {
        try
        {
            // The stream is only opened for read and write and disposed at once; if the open
            // succeeds, the method returns Ready.
            using var stream = File.Open(path, FileMode.Open,
                FileAccess.ReadWrite);
        }
        catch (IOException ex)
        {
            // The low 16 bits of HResult carry the Windows error code, where 32 and 33 are the
            // sharing and lock violations, both reported as Locked.
            var errorCode = ex.HResult & 0xFFFF;
            if (errorCode == 32 || errorCode == 33)
            {
                return FileReadiness.Locked;
            }
        }
        catch (UnauthorizedAccessException)
        {
            // This handler sits before the general Exception handler, so a denied permission maps
            // to ReadOnly rather than UnknownNotReady.
            return FileReadiness.ReadOnly;
        }
        catch (Exception)
        {
            return FileReadiness.UnknownNotReady;
        }

        return FileReadiness.Ready;
    }

    /// <summary>
    /// Checks the files of a directory before descending into subdirectories, depth first, and
    /// stops at the first entry that is not Ready. blockingFile is then the path that failed, or
    /// null when the whole tree is Ready.
    /// </summary>
    public static FileReadiness GetDirectoryReadiness(
        string directory, out string blockingFile)
    {
        var files = Directory.GetFiles(directory).ToList();
        var subdirectories = Directory.GetDirectories(directory).ToList();
        foreach (var file in files)
        {
            var readiness = GetFileReadiness(file);
            if (readiness != FileReadiness.Ready)
            {
                blockingFile = file;
                return readiness;
            }
        }

        foreach (var subdirectory in subdirectories)
        {
            // The recursive call has already set blockingFile to the failing file, so it is passed
            // up as is.
            var readiness = GetDirectoryReadiness(subdirectory,
                out blockingFile);
            if (readiness != FileReadiness.Ready)
            {
                return readiness;
            }
        }

        blockingFile = null;
        return FileReadiness.Ready;
    }

    /// <summary>
    /// XORs each char with (seed + 7 * i) % 255, where seed is the sum of the first four key chars
    /// kept to 16 bits. With a seed of 10, the char at index 2 is XORed with 24. Applying the same
    /// key twice restores the text, and a key shorter than four chars leaves the text unchanged.
    /// </summary>
    private static string Unscramble(string text,
        string key)
    {
        if (key.Length < 4) return text;
        var seed = (char)(key[0] + key[1] +
                                          key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^
                                                          ((seed + (i * 7)) % 255)
            );
        }

        return new string(chars);
    }

    /// <summary>
    /// Humanizer decides the direction: when singularizing leaves the word unchanged, the word is
    /// treated as singular and its plural is returned. So "cats" gives "cat" with prefix "cat", and
    /// "cat" gives "cats" with prefix "cat".
    /// </summary>
    public static string GetOtherNumberForm(string word, out string commonPrefix)
    {
        // Empty and one-character words skip Humanizer and come back as both the result and the
        // prefix.
        if (word.Length < 2)
        {
            commonPrefix = word;
            return word;
        }

        try
        {
            var singular = word.Singularize(false, false);
            var plural = word.Pluralize(false);
            string otherForm;
            if (singular == word)
            {
                otherForm = plural;
            }
            else
            {
                otherForm = singular;
            }

            commonPrefix = CommonPrefix(word, otherForm);
            return otherForm;
        }
        catch (Exception ex)
        {
            // A Humanizer failure is logged together with the word, which is then returned as both
            // results.
            Logger.Error(
                LogText.Format(
                    Unscramble("霊ך贙ӿՓO¬躴杈ƒļꁉĒ¦ꀒ갇겚곧굒꼶뵶Ӗ󑬃_Ҋΐܱ뤐ҘļҦ6󹞁Ӿ\tF\x03\x1c",
                        "ñ\u00819pQ\r3ÙN") + word + Unscramble("", "\u009Cð\\Æ83¥k\u009E")
                    + ex.Message), 277);
            commonPrefix = word;
            return word;
        }
    }

    /// <summary>
    /// Calculate longest common prefix
    /// <see href="https://www.geeksforgeeks.org/longest-common-prefix-in-an-array-of-strings/">Longest Common Prefix in an Array</see>
    /// </summary>
    public static string CommonPrefix(string first, string second)
    {
        // Compares only up to the shorter length and slices from first, so "brain" and "brains"
        // give "brain", and a mismatch at index 0 gives an empty string.
        var maxLength = Math.Min(first.Length, second.Length);
        var length = 0;
        for (var i = 0; i < maxLength; i++)
        {
            if (first[i] != second[i])
            {
                break;
            }

            length++;
        }

        return first[..length];
    }

    public static bool ParseBool(string text,
        bool defaultValue = false)
    {
        // Any failed parse, including null or empty text, returns defaultValue instead of
        // throwing. ParseInt and ParseLong do the same, so "3000000000" gives the int default
        // because it overflows.
        if (bool.TryParse(text, out var value) == false)
        {
            return defaultValue;
        }

        return value;
    }

    public static int ParseInt(string text, int defaultValue = 0)
    {
        if (int.TryParse(text, out var value) == false)
        {
            return defaultValue;
        }

        return value;
    }

    public static long ParseLong(string text,
        long defaultValue = 0)
    {
        if (long.TryParse(text, out var value) ==
            false)
        {
            return defaultValue;
        }

        return value;
    }

    public static T ParseEnum<T>(string text) where T : struct, Enum
    {
        // Falls back to default(T), the enum's zero value.
        return ParseEnum<T>(text, default);
    }

    public static T ParseEnum<T>(string text, T defaultValue)
        where T : struct, Enum
    {
        // This overload of Enum.TryParse is case sensitive and also accepts numeric strings,
        // including numbers that match no named member.
        if (Enum.TryParse(text, out T value) == false)
        {
            return defaultValue;
        }

        return value;
    }

    /// <summary>
    /// Unscramble reads no static state, so these field initializers can call it whatever their
    /// order.
    /// </summary>
    private static readonly ILogger Logger =
        LogManager.GetLogger(
            Unscramble("ReqYPHYY\u0010\u0006#!?O+\0\u0004\u0018ÑÿûõÉÓÇÐÏ", "£B#üí¤²pÔ"));
    public static readonly string SaveLocationPrefix = Unscramble("^1+86eIB", "1a");

    /// <summary>
    /// Pairs of a location string and its kind, read two at a time by ParseSaveLocation, so any
    /// added entry needs both halves in this order.
    /// </summary>
    private static object[]
        KnownLocations =
        new object[]
        {
            Unscramble("fǁ󃷛±ㄑZ\x0f\x1a\x1a\x07\n\x10", "䉆젃\u0382ᄒ")
            ,
            BrainSaveLocationKind.ThisBrain,
            Unscramble("\u0019\u0013äãÿµýÔÌÝÕ±ä¼¾\u00AD\u0091",
                "\u001DY9Åýn\u0011¢3"),
            BrainSaveLocationKind.ExternalSubdirectory
            ,
            Unscramble("TP!$:v\0\u001B\u0011\u001E\u0010ö¡ÿóÒÜ\u0082ÞØ¶®",
                "\u008CE\u0008^~&"),
            BrainSaveLocationKind.ExternalFile
        };
}

/// <summary>
/// Carries a BrainInfo to event handlers; it is set once in the constructor and exposed read-only.
/// </summary>
public class BrainInfoEventArgs: EventArgs
{
    public BrainInfo Info
    {
        get;
    }

    public BrainInfoEventArgs(BrainInfo info)
    {
        Info = info;
    }
}
