/*
 * Models a calendar recurrence rule. It is read from a JSON array of rule strings, written back to
 * that form, turned into localized display text and expanded into dated occurrences. Parse reads
 * each NAME=VALUE token in order, so the frequency must come before the day list, whose meaning
 * depends on it. Any parse failure records the raw text through SetUnsupportedRule and resets
 * Frequency to None; ToRRule then returns an empty string and GetOccurrences yields just the
 * original item. ApplyLegacyRule overlays an eight-field semicolon string onto a rule that already
 * has a frequency and start date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using System.Text.RegularExpressions;
using WelreLio.Sys.Logging;
using CalendarItem = WelreLio.Core.Entities.CalendarEvent;

namespace WelreLio.Core.FileTypes.WelreLio
{
    public class RecurrenceRule
    {
        /// <summary>
        /// Set only when Parse took the end date from the eight-character date-only pattern;
        /// ToRRule checks it so a date-only end is written back as yyyyMMdd rather than as a full
        /// UTC timestamp.
        /// </summary>
        private bool _isUntilDateOnly;

        public RecurrenceFrequency Frequency { get; set; }
        /// <summary>
        /// For weekly rules these are the repeat days; for monthly day-of-week rules Parse puts
        /// exactly one day here. GetOccurrences may add the start weekday to this set, so
        /// enumerating occurrences can change the rule.
        /// </summary>
        public HashSet<DayOfWeek> ByDays { get; set; } = new HashSet<DayOfWeek>();
        public RecurrenceEndType EndType { get; set; } = RecurrenceEndType.Never;
        public MonthlyRecurrenceType MonthlyType { get; set; } = MonthlyRecurrenceType.DayOfMonth;

        /// <summary>
        /// Only meaningful when EndType is Count; Parse, ApplyLegacyRule and DecreaseCount are the
        /// writers shown here.
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 1 to 4 selects the nth matching weekday of the month and -1 selects the last one; Parse
        /// rejects values outside ValidWeekPositions.
        /// </summary>
        public int WeekOfMonth { get; set; }
        public DateTime? Until { get; set; }

        private static string Decode(string text, string key)
        {
            // The four leading key characters are summed into one char, so two keys with the same
            // four-character sum produce the same output.
            var keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
            var arrr = text.ToCharArray();
            for (var i = 0; i < arrr.Length; i++)
            {
                // Each character is XORed with (keyChar + i * 7) % 255, so the mask moves by 7 per
                // position; with keyChar 100, position 2 uses (100 + 14) % 255 = 114.
                arrr[i] = (char)(arrr[i] ^ ((int)keyChar + i * 7) % 255);
            }

            return new string(arrr);
        }

        /// <summary>
        /// Null stands for the default interval of 1. Only other values are stored, which is how
        /// ToRRule knows to leave the interval out.
        /// </summary>
        public int? RawInterval { get; private set; }

        /// <summary>
        /// The getter maps null to 1 and the setter maps 1 to null, so Interval = 1 gives
        /// RawInterval null while Interval = 3 gives RawInterval 3; a value of 0 is stored as it
        /// is.
        /// </summary>
        public int Interval
        {
            get
            {
                var key = RawInterval;
                if (key == null)
                {
                    return 1;
                }

                return key.GetValueOrDefault();
            }

            set
            {
                if (value == 1)
                {
                    RawInterval = null;
                }
                else
                {
                    RawInterval = value;
                }
            }
        }

        public DateTime StartDate { get; set; }

        public string UnsupportedRule { get; set; }

        /// <summary>
        /// Keeps the raw text so that ToReadableString shows it verbatim. Setting Frequency to None
        /// is what makes ToRRule and GetOccurrences treat the rule as non-recurring.
        /// </summary>
        public void SetUnsupportedRule(string rawRrule)
        {
            UnsupportedRule = rawRrule;
            Frequency = RecurrenceFrequency.None;
        }

        public bool IsUnsupported => !string.IsNullOrEmpty(UnsupportedRule);

        /// <summary>
        /// Has an effect only for count-ended rules and never lets the count fall below 1; Count 5
        /// with offset 7 gives -2, which is clamped to 1.
        /// </summary>
        public void DecreaseCount(int offset)
        {
            if (EndType == RecurrenceEndType.Count)
            {
                Count -= offset;
                if (Count < 1)
                {
                    Count = 1;
                }
            }
        }

        public static RecurrenceRule Parse(string rawRrseq)
        {
            var result = new RecurrenceRule();

            // Null or empty input yields a rule with default values and no unsupported text.
            if (string.IsNullOrEmpty(rawRrseq))
            {
                return result;
            }

            try
            {
                // The input must be a JSON array of strings. Elements without the six-character
                // prefix checked below are skipped silently.
                var parts = JsonConvert.DeserializeObject<List<string>>(rawRrseq);
                foreach (var part in parts)
                {
                    if (part.StartsWith(Decode("²µ»¹¹>", "")))
                    {
                        // The first six characters are stripped and the rest is split on ';' into
                        // NAME=VALUE tokens.
                        var tokens = part.Substring(6).Split(';');

                        foreach (var add in tokens)
                        {
                            // A token without '=' has no token[1], and the resulting exception
                            // falls through to the outer catch, which marks the rule unsupported.
                            var token = add.Split('=');
                            if (token[0] == Decode("ÎÝÓÌ", "p6Õ\u000Cú"))
                            {
                                // An unrecognised frequency value leaves Frequency unchanged
                                // rather than failing.
                                switch (token[1])
                                {
                                    case "DAILY":
                                        result.Frequency = RecurrenceFrequency.Daily;
                                        break;
                                    case "WEEKLY":
                                        result.Frequency = RecurrenceFrequency.Weekly;
                                        break;
                                    case "MONTHLY":
                                        result.Frequency = RecurrenceFrequency.Monthly;
                                        break;
                                    case "YEARLY":
                                        result.Frequency = RecurrenceFrequency.Yearly;
                                        break;
                                }
                            }
                            else if (token[0] == Decode("", "CØLUÎãB"))
                            {
                                result.EndType = RecurrenceEndType.Count;
                                // A non-numeric count makes int.Parse throw into the outer catch;
                                // EndType is already Count at that point.
                                result.Count = int.Parse(token[1]);
                            }
                            else if (token[0] == Decode("âþêôå", "!}v\u008B»êoU®Ö\n"))
                            {
                                try
                                {
                                    // How the list is read depends on the Frequency parsed so far.
                                    // If this token comes before the frequency token, or the
                                    // frequency is daily or yearly, the days are ignored.
                                    var byDays = token[1].Split(',');

                                    if (result.Frequency == RecurrenceFrequency.Weekly)
                                    {
                                        foreach (var day in byDays)
                                        {
                                            result.ByDays.Add(ParseDayOfWeek(day));
                                        }
                                    }
                                    else if (result.Frequency == RecurrenceFrequency.Monthly)
                                    {
                                        // A monthly rule accepts exactly one entry of 3 or 4
                                        // characters: a week number followed by a two-letter day
                                        // code. For example "3XX" gives week 3, and "-1XX" gives
                                        // week -1 with day "XX".
                                        if (byDays.Count() == 1 && byDays[0].Length > 2 && byDays[0].Length < 5)
                                        {
                                            result.MonthlyType = MonthlyRecurrenceType.DayOfWeek;

                                            result.ByDays.Add(ParseDayOfWeek(byDays[0].Substring(byDays[0].Length - 2)));

                                            result.WeekOfMonth = int.Parse(byDays[0].Substring(0, byDays[0].Length - 2));
                                            if (!ValidWeekPositions.Contains(result.WeekOfMonth))
                                            {
                                                // This throw and the one below are caught locally,
                                                // so an invalid position or list shape ends up as an
                                                // unsupported rule.
                                                throw new Exception();
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception();
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // The failing part is logged, and the early return stops all
                                    // remaining tokens and parts from being read.
                                    Log.Error(LogMessage.Format(Decode("ÙÇÄØÞ¦é¤¸þ\u0095\u008D\u0081\u0089g)7UGamj\u001Da< =8\nK\u001B\u0017\u00A0", "¥6µ\u000E`\u0008Bó") + part + Decode("×", "µ:ÂGh_\u00A0")));
                                    result.SetUnsupportedRule(Decode("\u001F18\u0017\u001B\u0002\u0012\u0010æé³èÔÄÊ\u0096Û«¹¿¸\u0094Ç\u0087\u0086Üjdf9SR^ES1>4<q", ""));
                                    return result;
                                }
                            }
                            else if (token[0] == Decode("õéúüð", "ýÓ\u009B3Qà°\u0088ÞR6µ©µN²"))
                            {
                                // EndType is set before the value is checked; if the value fails
                                // both patterns, the rule is returned as unsupported anyway.
                                result.EndType = RecurrenceEndType.Until;

                                // The full date-time pattern is tried first. Its groups feed year,
                                // month, day, hour, minute and second, and the result is built as
                                // UTC.
                                var match = UntilDateTimeRegex.Match(token[1]);
                                if (match.Success)
                                {
                                    var dt = new DateTime(
                                        int.Parse(match.Groups[Decode("5\u0016\u001Bó", "8\u0006Éd\u0004è")].Value),
                                        int.Parse(match.Groups[Decode("PKEFQ", "mÃôö\u0013âÔUy\u001B²\u008FF\u0010")].Value),
                                        int.Parse(match.Groups[Decode("\u0092¼\u009D", "")].Value),
                                        int.Parse(match.Groups[Decode("", "\u0090eJ¥aÈ÷s")].Value),
                                        int.Parse(match.Groups[Decode("±megmE", "")].Value),
                                        int.Parse(match.Groups[Decode("öÉÐÕ¯¬", "ÚU\tl \u0098")].Value)
                                        , DateTimeKind.Utc);

                                    result.Until = new DateTime(dt.Ticks, DateTimeKind.Utc);
                                }
                                else
                                {
                                    match = UntilDateRegex.Match(token[1]);
                                    // The fallback also requires exactly eight characters, so a
                                    // longer string that merely contains a date is rejected. The
                                    // time is midnight UTC.
                                    if (match.Success && token[1].Length == 8)
                                    {
                                        var dt = new DateTime(
                                            int.Parse(match.Groups[Decode("<\t\u0012\u0008", "ÆèñÃz\u0007/\u009F#G¸ô")].Value),
                                            int.Parse(match.Groups[Decode("|WQ2%", "s]ló")].Value),
                                            int.Parse(match.Groups[Decode("\u0001-*", "Pßr¢¨")].Value),
                                            0, 0, 0, DateTimeKind.Utc);

                                        result.Until = new DateTime(dt.Ticks, DateTimeKind.Utc);
                                        result._isUntilDateOnly = true;
                                    }
                                    else
                                    {
                                        Log.Error(LogMessage.Format(Decode("ÎîÿñÁÏ\u0092Í¯ç¾´®\u0090\u008FÑßUIZ\\P\u0004\nEWT##t2\u000CI", "\u00037<\u0012") + part + Decode("À", "")));
                                        result.SetUnsupportedRule(Decode("\u009D³¾\u0091\u0099\u0080\u009Cokj6oQGW\u0019&(<8=\u0017J\u0018\u000B_èâà»ÑÜÀÇÑ·¸¶¾Ï", "LF\u009A¢\u0081"));
                                        return result;
                                    }
                                }
                            }
                            else if (token[0] == Decode("iizpn\u0015\u000B\u001D", ""))
                            {
                                // Goes through the Interval setter, so a value of 1 is stored as
                                // null and is not written back out.
                                result.Interval = int.Parse(token[1]);
                            }
                            else if (token[0] == Decode("½º«T", ""))
                            {
                            }
                            else
                            {
                                // Any token name not handled above is logged together with its
                                // part, and the whole rule becomes unsupported.
                                Log.Error(LogMessage.Format(Decode("!\u0014æªå÷ôÃÃ\u0094", "y \u007F\\«\u009B[;") + token[0] + Decode("?OC\u0014", "\u0093·s`©#ð") + part + Decode("`.=u2\u000C\u001EQ\u000B\nöýûéÖÌÔ\u0099", "ÎC¸u\u0083Â\u001B")));
                                result.SetUnsupportedRule(Decode("", ""));
                                return result;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Catches malformed JSON, missing values and number parse failures. Fields already
                // set are kept, but Frequency becomes None.
                Log.Error(LogMessage.Format(Decode("y'$8>\u0006I\u0004\u0018^áéàÿÓÁÎÚÔ¾®ò«\u0085\u0084\u009B\u0087\u008Eaeq|\0TZGU--kx", "ÖG\u0098\u0088ô¦w") + rawRrseq + Decode("", "") + e.ToString()));
                result.SetUnsupportedRule(Decode("", ""));
            }

            return result;
        }

        /// <summary>
        /// Serializes the rule back into the single-element JSON array form that Parse reads. Rules
        /// with no frequency, including unsupported ones, produce an empty string instead.
        /// </summary>
        public string ToRRule()
        {
            if (Frequency == RecurrenceFrequency.None)
            {
                return "";
            }

            var result = new List<string>();
            var options = new List<string>();

            var freq = "";
            // A frequency outside these four cases leaves freq empty, but the frequency option is
            // still written.
            switch (Frequency)
            {
                case RecurrenceFrequency.Daily:
                    freq = Decode("Zde\u007Fc", "7z\u0001kF*lÎµ");
                    break;
                case RecurrenceFrequency.Weekly:
                    freq = Decode("909ÈÆÈ", "");
                    break;
                case RecurrenceFrequency.Monthly:
                    freq = Decode("\u0017.&;>1Ý", "");
                    break;
                case RecurrenceFrequency.Yearly:
                    freq = Decode("¹¢¯§°]", "±\u0004>ìI\u00ADäÙZö\u000BÀ\u001B");
                    break;
            }

            options.Add(Decode("BYWH\u001D", "°4'÷^{F'") + freq);
            if (EndType == RecurrenceEndType.Count)
            {
                options.Add(Decode("", "") + string.Format("{0}", Count));
            }
            else if (EndType == RecurrenceEndType.Until)
            {
                // Until is formatted without any time-zone conversion, so the timestamp branch
                // relies on Until holding UTC as Parse stores it. 'T' and 'Z' in the format are
                // literal characters.
                if (_isUntilDateOnly)
                {
                    options.Add(Decode("\u0007\u00174.\"H", "\u000BXã\u000B\tWF") + string.Format("{0:yyyyMMdd}", Until));
                }
                else
                {
                    options.Add(Decode("\u0003\u00130\">D", "") + string.Format("{0:yyyyMMddTHHmmssZ}", Until));
                }
            }

            // Only a non-default interval is written, which matches how Parse treats a missing
            // interval as 1.
            if (RawInterval != null)
            {
                options.Add(Decode("", "") + string.Format("{0}", RawInterval));
            }

            var byDays = new List<string>();
            foreach (var day in ByDays)
            {
                // Day codes are the first two letters of the English enum name in upper case, so
                // Wednesday becomes "WE". They appear in the set's enumeration order.
                byDays.Add(day.ToString().ToUpper().Substring(0, 2));
            }

            if (Frequency == RecurrenceFrequency.Weekly)
            {
                if (byDays.Count > 0)
                {
                    options.Add(Decode(",,8ÂÓ¬", "") + string.Join(Decode("}", "r'NiÜ\u009EÓ>å"), byDays));
                }
            }
            else if (Frequency == RecurrenceFrequency.Monthly)
            {
                // A day-of-week monthly rule is written as WeekOfMonth followed by the day code,
                // for example 2 and "TU" give "2TU". Having more than one day, or any other
                // monthly type, throws instead of writing output.
                if (MonthlyType != MonthlyRecurrenceType.DayOfMonth)
                {
                    if (MonthlyType == MonthlyRecurrenceType.DayOfWeek)
                    {
                        if (byDays.Count == 1)
                        {
                            options.Add(Decode("UGamj\u0007", "$^\u0087\r\u0087") + string.Format("{0}{1}", WeekOfMonth, byDays[0]));

                        }
                        else
                        {
                            throw new Exception(Decode("", "8.P\u0090v\u0018"));
                        }
                    }
                    else
                    {
                        throw new Exception(Decode("J`xJ_\u0012T/):=0\u001AJ\u0003\u001D\u001CóÿæþÌÊÕ\u0097×¶ì½µ\u0095È\u008B\u0093\u009Blbv~\u0001K@DO!(&5\u0019I", "`s4\u0007×\nr\u0090"));
                    }
                }
            }

            // All options are joined into one string with a separator and a prefix, and that
            // string becomes the only array element.
            result.Add(Decode("", "") + string.Join(Decode("\u0004", ""), options));
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Builds display text from localized fragments. The day of month, the weekday position and
        /// the yearly date all come from fetchUpTo, not from StartDate.
        /// </summary>
        public string ToReadableString(DateTime fetchUpTo)
        {
            // Unsupported rules display their raw text as it was recorded.
            if (!string.IsNullOrEmpty(UnsupportedRule))
            {
                return UnsupportedRule;
            }

            if (Frequency == RecurrenceFrequency.None)
            {
                return Localizer.GetText(Decode("§\u0093ol|~p@\u0002a_\"==$8\n\u0008\u0017WÎâøðî", ""), 0, false);
            }

            var result = "";
            if (Frequency == RecurrenceFrequency.Daily)
            {
                // An interval of 1 uses a fixed phrase, while other intervals pass the number as a
                // format argument; the monthly and yearly branches follow the same pattern.
                if (Interval == 1)
                {
                    result = Localizer.GetText(Decode("²\u0084\u0099\u009Eoc\u007F}1tHWN0;59=\0B7\u001Bèäö", "\u0089\u0019ÖmN\u0007àgÄr8½á4\u001B"), 0, false);
                }
                else
                {
                    result = Localizer.GetText(Decode("NHEJZT*.|\u000B\u0005\u0004\u001B\u0007\u000Eæäòý±âÌÝ×»\u009D¹º»¬\u0082\u0087\u009Fp\u007Fq{",""), new[] { Interval.ToString() });
                }
            }
            else if (Frequency == RecurrenceFrequency.Weekly)
            {
                if (Interval == 1)
                {
                    result = Localizer.GetText(Decode(")íæ÷õÉÉË\u009Bî¦©¤ª\u00AD\u0083\u0083\u0097\u009E-]t}tJT", "\u0008\u009D,«u"), 0, false);
                }
                else
                {
                    result = Localizer.GetText(Decode("", "î*\u0014\u001A¾S¸"), new[] { Interval.ToString() });
                }

                var byDayStrings = new List<string>();
                // Weekday names are the English enum names, not localized text.
                foreach (var day in ByDays)
                {
                    byDayStrings.Add(day.ToString());
                }

                result += Decode("r", "");
                result += Localizer.GetText(Decode("ÉÍÆ×Õ©©«û\u008E\u0086\u0089\u0084\u008Arb`vy\re_", "¢÷ð\u0012ç~Õ"), 0, false);
                result += Decode("\u009E", "\u0005à!·\r±\u0001pÃ _®zú\u0082");
                // When all seven weekdays are selected, a single localized phrase replaces the
                // list of names.
                if (byDayStrings.Count == 7)
                {
                    result += Localizer.GetText(Decode("¦\u0090lmc\u007FsA\u0005`\\#2<'9\r\t\u0014V>êáÐúÛÚ", ""), 0, false);
                }
                else
                {
                    result += string.Join(Decode(";>", "¢;}»ÁD\u008DEÊ"), byDayStrings);
                }
            }
            else if (Frequency == RecurrenceFrequency.Monthly)
            {
                if (Interval == 1)
                {
                    result = Localizer.GetText(Decode("%\u0011\u0012ãáýõÇ\u0087âÒÝ°¾¡¿\u008F\u008B\u008AØ°jbgrMQ", "¾{ø>ËÜ\u0018"), 0, false);
                }
                else
                {
                    result = Localizer.GetText(Decode("ÊÌÁÖÖ¨¦ªø\u008F\u0081\u0088\u0087\u008Bsmaux\nf]W4/\",\u0008\n\u0007\u00141\u0011òèæíÃÅ", "/5Þ[\u0094\u009EtâÈº\u0080ÜÖ<"), new[] { Interval.ToString() });
                }

                result += Decode("á", "5¨E\u009Ew5ýp¯\u0081\u008Cnª") + Localizer.GetText(Decode("&\u0010íââüòÆ\u0084ãÝÜ³¿¦¾\u008C\u008A\u0095Ù±h","`°\u007FáF"), 0, false) + Decode("n", "t«\\Ñ_D#XáJeÙ\n¨");

                if (MonthlyType == MonthlyRecurrenceType.DayOfMonth)
                {
                    result += Localizer.GetText(Decode("<\u0006\u001B\u0018èâüü\u008EõËÖÉ±¸´¶¼\u0083Ã°\u009Az", "\u009Ehìt|,ß^áâC^ó"), 0, false) + Decode("¸", "\n\u007F7×ÚøÍ¦cO") + string.Format("{0}", fetchUpTo.Date.Day);
                }
                else if (MonthlyType == MonthlyRecurrenceType.DayOfWeek)
                {
                    result += Localizer.GetText(Decode("8\u001A\u0017ääæøø\u008Aù×Úµµ¼°²\u0080\u008Fß¬hb","\u0010\u008E¨%õå°9"), 0, false) + Decode(".","¥\u0099çæ[ñ¢¾9F\u0082j\u000F¦I\t");
                    // Gives the weekday's position in the month: days 1–7 give 1, 8–14 give 2, and
                    // day 16 gives (15 / 7) + 1 = 3 after truncation. Days 29–31 give 5, which is
                    // changed to -1 for the last position, while days 22–28 stay at 4 even when
                    // that week is also the last.
                    var wn = (int)(((fetchUpTo.Date.Day - 1) / 7d) + 1);
                    if (wn == 5)
                    {
                        wn = -1;
                    }

                    switch (wn)
                    {
                        case 1:
                            result += Localizer.GetText(Decode("Y}vGEYY[k\u001E69\u0014\u001A\u001D\u0013\u0013çî¼ßÉÕÝÁ", "6\u0099½\u007F¦Íì"), 0, false) + Decode("G", "5ùNé\u0081");
                            break;
                        case 2:
                            result += Localizer.GetText(Decode("ùÝÖ§¥¹¹»Ë¾\u0096\u0099w{brpFI\u001Di$+ 89", "¿j\u001Fd"), 0, false) + Decode("\u0017", "u³\u001Cñaã'3");
                            break;
                        case 3:
                            result += Localizer.GetText(Decode("", "D»5Ùr"), 0, false) + Decode("o", "\u0014þ¤\u0097");
                            break;
                        case 4:
                            result += Localizer.GetText(Decode("", "Nxó(Û"), 0, false) + Decode(">", "¶\u0010\u008BËUsÎ");
                            break;
                        case -1:
                            result += Localizer.GetText(Decode("h*'446\u0008\u0008Z)çêååìÀÂÐßï\u0084®¥©", "âØ×¨µ(Æ"), 0, false) + Decode("Ç", "");
                            break;
                    }

                    // The weekday name is also the English enum name of fetchUpTo.
                    result += fetchUpTo.Date.DayOfWeek.ToString();
                }
            }
            else if (Frequency == RecurrenceFrequency.Yearly)
            {
                if (Interval == 1)
                {
                    result = Localizer.GetText(Decode("¾\u0098\u0095ekg{y\rxT[J4?15\u0001\u000C^.\u001Bäþÿã", "ïL\u0004ª;Õý2Ü¸\u00AD"), 0, false);
                }
                else
                {
                    result = Localizer.GetText(Decode("", ""), new[] { Interval.ToString() });
                }

                result += Decode("\u001E", "\u0010Ï¾\u009FRé\r³Ë");
                // Month name and day come from fetchUpTo and are formatted with the current
                // culture.
                result += Localizer.GetText(Decode("", "5Hï6ÐíH"), 0, false) + Decode("j", "{}+&\u001Cvo") + string.Format("{0:MMMM d}", fetchUpTo.Date);
            }

            if (EndType == RecurrenceEndType.Count)
            {
                result += Decode("éì", "È¡nìÆ") + string.Format("{0}", Count) + Decode("·", ",B®z6Ñé\\") + Localizer.GetText(Decode("~XUZ*$:>L;\u0015\u0014\u000B÷þöôÂÍ\u0081âÔ©®¡", "ªa\u0082\u009B"), 0, false);
            }
            else if (EndType == RecurrenceEndType.Until)
            {
                // Until is converted to local time for display; Until.Value throws if an
                // until-ended rule has no date.
                result += Decode("do", "ßnp\u0089¡¯") + Localizer.GetText(Decode("ÅñòÃÁÝÕ§ç\u0082²½\u0090\u009E\u0081\u009Flju9KKXZV", "\\L°8!ù8n"), 0, false) + Decode("=", "u-í\u008Cq\u0012q¬A«") + string.Format("{0:MMM d, yyyy}", Until.Value.ToLocalTime());
            }

            return result;
        }

        /// <summary>
        /// Matches exactly one of seven two-letter codes and throws on anything else; inside Parse,
        /// that throw is caught and turns the rule into an unsupported one.
        /// </summary>
        public static DayOfWeek ParseDayOfWeek(string str)
        {
            if (str == Decode("}`", "\u0004Ý\u0092¹Ì\u001B")) return DayOfWeek.Sunday;
            if (str == Decode("94", "")) return DayOfWeek.Monday;
            if (str == Decode("Ow", "")) return DayOfWeek.Tuesday;
            if (str == Decode("ê\u0081", "")) return DayOfWeek.Wednesday;
            if (str == Decode("\u008A\u00AD", "äå¡r\"\u0085X©")) return DayOfWeek.Thursday;
            if (str == Decode("\u0081\u009C", "ã@n5ø")) return DayOfWeek.Friday;
            if (str == Decode("0+", "")) return DayOfWeek.Saturday;
            throw new Exception(Decode("", ""));
        }

        /// <summary>
        /// A lazy iterator. Each yielded instance comes from CalendarItem.CreateNew and carries its
        /// index in the series.
        /// </summary>
        public IEnumerable<CalendarItem> GetOccurrences(
            CalendarItem item, DateTime from, DateTime to)
        {
            // A rule with no frequency, including an unsupported one, yields only the item itself
            // with index 0.
            if (Frequency == RecurrenceFrequency.None)
            {
                yield return CalendarItem.CreateNew(item, item.LocalStartDateTime, 0);
                yield break;
            }

            var ii = 0;
            var current = item.LocalStartDateTime;
            // The event length is kept so that occurrences which start before from but are still
            // running can be included.
            var duration = item.EndDateTime - item.StartDateTime;
            // Stops when the end rule is reached or current reaches to. An until-ended rule
            // compares the occurrence's date at midnight against the local end time, so an
            // occurrence later on the final day is still produced; for example 15:00 on a day
            // whose end is 10:00 passes because midnight is earlier than 10:00.
            while ((EndType == RecurrenceEndType.Never
                || (EndType == RecurrenceEndType.Count && ii < Count)
                || (EndType == RecurrenceEndType.Until && current.Date <= Until.Value.ToLocalTime()))
                   && (current < to.ToLocalTime()))
            {
                // An occurrence is yielded if it ends at or after from, so one that overlaps the
                // start of the window is included.
                if (current + duration >= @from.ToLocalTime())
                {
                    var instance = CalendarItem.CreateNew(item, current, ii);
                    yield return instance;
                }
                // The index grows for skipped occurrences too. This makes Count and instance
                // indices count from the start of the series, not from the window.
                ii++;

                switch (Frequency)
                {
                    case RecurrenceFrequency.Daily:
                        current = current.AddDays(Interval);
                        break;
                    case RecurrenceFrequency.Weekly:
                        // An empty day set gets the start weekday so that the day-stepping loop
                        // below can find a match.
                        if (ByDays.Count == 0)
                        {
                            ByDays.Add(current.DayOfWeek);
                        }

                        // Steps one day at a time. Each Sunday jumps (Interval - 1) extra weeks,
                        // which makes weeks start on Sunday. With Interval 2 and Monday only, from
                        // a Monday the loop reaches Sunday, jumps 7 days to the next Sunday, then
                        // stops on the Monday after it, two weeks on.
                        while (true)
                        {
                            current = current.AddDays(1);
                            var dow = current.DayOfWeek;
                            if (dow == DayOfWeek.Sunday)
                            {
                                current = current.AddDays((Interval - 1) * 7);
                            }

                            if (ByDays.Contains(dow))
                            {
                                break;
                            }
                        }

                        break;
                    case RecurrenceFrequency.Monthly:
                        if (MonthlyType == MonthlyRecurrenceType.DayOfMonth)
                        {
                            // AddMonths clamps to the month length. For example, the 31st becomes
                            // February 28 or 29, and later months then keep the smaller day.
                            current = current.AddMonths(Interval);
                        }
                        else
                        {
                            // For positions 1–4 the loop starts on the first of the target month,
                            // moves forward to the first matching weekday, then adds whole weeks.
                            // For example, if the 1st is a Wednesday and the rule is the 2nd
                            // Tuesday, it finds the 7th and then moves to the 14th; seconds are
                            // dropped.
                            var dt = current.AddMonths(Interval);
                            if (WeekOfMonth > 0 && WeekOfMonth < 5)
                            {
                                current = new DateTime(dt.Year, dt.Month, 1, current.Hour, current.Minute, 0);

                                while (!ByDays.Contains(current.DayOfWeek))
                                {
                                    current = current.AddDays(1);
                                }

                                current = current.AddDays((WeekOfMonth - 1) * 7);
                            }
                            else
                            {
                                // Any other position, including -1, starts from the month's last
                                // day and walks backwards to the matching weekday.
                                current = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month), current.Hour, current.Minute, 0);

                                while (!ByDays.Contains(current.DayOfWeek))
                                {
                                    current = current.AddDays(-1);
                                }
                            }
                        }
                        break;
                    case RecurrenceFrequency.Yearly:
                        current = current.AddYears(Interval);
                        break;
                }
            }
        }


        /// <summary>
        /// Reads fields 1 to 5 of an exactly eight-field string. Each failing check logs a warning,
        /// sets Frequency to None and returns, and changes already made by earlier fields stay in
        /// place.
        /// </summary>
        public void ApplyLegacyRule(string rrule)
        {
            if (Frequency == RecurrenceFrequency.None)
            {
                return;
            }
            var dd = rrule.Split(';');
            // The field count is checked before anything else, so a string with the wrong count
            // changes nothing except Frequency.
            if (dd.Count() != 8)
            {
                Log.Warn(LogMessage.Format(Decode("XM\\\\SPb8s.\u0013\t\u0001\u0005\u0011åÿ÷¹âÕÏÜÒûê£½¼\u0093\u009F\u0086\u009Emit8lR_]U%g", "\"\u0014¡C^Ê¸£\u0003øzÉÉ´»\nö")));
                Frequency = RecurrenceFrequency.None;
                return;
            }

            // Only a matching marker changes EndType; any other value leaves it as it was.
            if (dd[1] == Decode("ÃÌ°©", "Ñ\u0095:\u00166ì"))
            {
                EndType = RecurrenceEndType.Never;
            }

            // Unless field 2 equals a marker, each character must be a digit from 1 to 7. The
            // digit maps to DayOfWeek val - 1, so 1 is Sunday and 7 is Saturday.
            if (dd[2] != Decode("", "\u00ADyÁt9"))
            {
                foreach (var d in dd[2])
                {
                    int val;
                    if (!int.TryParse(d.ToString(), out val) || val < 1 || val > 7)
                    {
                        Log.Warn(LogMessage.Format(Decode("ßÌßÝÜÑá¹ô¯\u0090\u0088\u009E\u0084\u0092gyq;`[Q^P}l!?\u0002\u001D\u001D\u0004\u0018êè÷¹ÓÓÜÜÒ¤äñ\u008Fº\u0083\u0086\u0090\u009Azy1ymC\r]U4(<>:_L", ",Õà¹ò\u0006è") + dd[2]));
                        Frequency = RecurrenceFrequency.None;
                        return;
                    }

                    ByDays.Add((DayOfWeek)val - 1);
                }
            }

            // Any value other than the one marker gives DayOfMonth.
            MonthlyType = dd[3] == Decode("\u001A$5,5Ç×ØÓØï", "<%\u0088tì") ? MonthlyRecurrenceType.DayOfWeek : MonthlyRecurrenceType.DayOfMonth;

            // The interval must parse as an integer of at least 1 and is assigned through the
            // Interval setter.
            if (dd[4] != Decode("nrby", "¥c~x\u0083ÆC,ô\u000C"))
            {
                int mm;
                if (!int.TryParse(dd[4], out mm) || mm < 1)
                {
                    Log.Warn(LogMessage.Format(Decode("]JY_^/o;v)\u0016\n\u001C\nìæúð¼áØÐÑÑþí¦¾\u0081\u009C\u0082\u0085\u009Bhnq;Q]B^P\"bs\u0008\u0004\u000B\u001A\u0004\u000Fáåñü\u0080ÎÀÁÙ±¼°´ÿ\u008F\u009EÔ\u0092m|ptvB\u0017\u0014", "\u0093Ê³\u000C\u00155¯Ã") + dd[4]));
                    Frequency = RecurrenceFrequency.None;
                    return;
                }
                else
                {
                    Interval = mm;
                }
            }

            // A valid count of at least 1 also switches the end type to Count.
            if (dd[5] != Decode("¶ª\u008A\u0081", "\u0012:ÂÉ\u008Csª"))
            {
                int d;
                if (!int.TryParse(dd[5], out d) || d < 1)
                {
                    Log.Warn(LogMessage.Format(Decode("^K^^].`:u(\u0011\u000B\u001F\u000B\u0013çùñ»àÛÑÞÐýì¡¿\u0082\u009D\u009D\u0084\u0098kov:R\\]_S#er\u0017\u0015\n\u000C\u0010\u000E£å÷¸ðÅÎÁÉ§§³²\u00ADÅ\u0085\u0080ÚkgfvrLH\t\u001A", "") + dd[5]));
                    Frequency = RecurrenceFrequency.None;
                    return;
                }
                else
                {
                    Count = d;
                    EndType = RecurrenceEndType.Count;
                }
            }

            // A day-of-week monthly rule with no day falls back to StartDate's weekday, so
            // StartDate must be set before this call.
            if (MonthlyType == MonthlyRecurrenceType.DayOfWeek && ByDays.Count == 0)
            {
                ByDays.Add(StartDate.DayOfWeek);
            }
        }

        /// <summary>
        /// One logger shared by every instance and by the static Parse.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("!\u0014æÈãùöÈ\u0083÷Ô°¬þ\u009A±\u0081\u0089\u009FÔV{qymLI]No\u001A*5(\u0016\u0019\u0017\u0017ãâÃúøÆÆ", "\u001By\u001AÆ*\"Àçc-"));

        /// <summary>
        /// Named-group pattern for a full date-time end value; Parse reads six of its groups.
        /// </summary>
        private static readonly Regex UntilDateTimeRegex =
            new Regex(
                Decode("\\D¾Ðõöì\u009B÷\u0083\u0097ø\u0095´â\u00A0ÍÃÍÅLgabu\u001Ap\u0002\u0014y\u001A5g!JBND;çôªÀ\u0092\u0084\u0089êÅ÷±ú\u008EÉ×Ó¾\u0092p~-A\u0011\u0005\u0016kFv6{q_[#\u001C\u0012öþô¦Ä\u0096\u0080\u008Dæ¹û\u00ADþöÚÐ\u00A0\u009Faf~s ~\u001C\u001E\u0003\u001C3}+t>", "©5Õ¿¸\u0011FÍ§\u0095Aõ"));
        /// <summary>
        /// Date-only pattern; Parse also requires an exact eight-character match for it.
        /// </summary>
        private static readonly Regex UntilDateRegex =
            new Regex(Decode("", "Ô\u0094|Ý\u0086#"));
        /// <summary>
        /// -1 means last, and 1 to 4 mean the nth week; 0 and 5 are rejected.
        /// </summary>
        private static readonly int[] ValidWeekPositions = { -1, 1, 2, 3, 4 };
    }
}
