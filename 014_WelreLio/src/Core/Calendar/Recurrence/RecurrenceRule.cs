/*
 * Holds one repeating-event rule (frequency, interval, end by count or until-time, weekdays,
 * monthly style) and converts it between a JSON array of rule strings, a semicolon-separated
 * legacy record, a readable description and a lazy sequence of concrete occurrences. FromRRule
 * fills a fresh rule from JSON, and anything it cannot handle goes through MarkUnsupported. That
 * stores a message and sets Frequency to None, so ToRRule then returns an empty string and
 * GetOccurrences yields only the base event. ToRRule writes the same properties back, using the
 * private _untilIsDateOnly flag that FromRRule sets to choose the form of the until value.
 * ParseLegacy works on a rule whose Frequency is already set, and GetOccurrences may add a weekday
 * to DaysOfWeek while it runs, so the rule is shared, mutable state.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text.RegularExpressions;
using LogMessage = WelreLio.Common.Logging.LogMessage;


namespace WelreLio.Core.Calendar.Recurrence
{
    /// <summary>
    /// Every literal compared, logged or formatted below is first passed through DecodeString, so
    /// the plain text never appears in the source; only the frequency names in FromRRule's switch
    /// are literal.
    /// </summary>
    public class RecurrenceRule
    {
        /// <summary>
        /// Set only by FromRRule when the until value has the date-only form. ToRRule then writes
        /// it as yyyyMMdd rather than yyyyMMddTHHmmssZ, so a parse-and-write round trip keeps the
        /// original form.
        /// </summary>
        private bool _untilIsDateOnly;


        public RecurrenceFrequency Frequency { get; set; }
        /// <summary>
        /// Read only when EndType is Count. GetOccurrences counts every step from the series start
        /// against it, including steps that fall before the requested window.
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// Used only by weekday-of-month rules: 1 to 4 pick the nth matching weekday in
        /// GetOccurrences, and any other value (FromRRule admits only -1) picks the last one.
        /// </summary>
        public int WeekOfMonth { get; set; }
        public DateTime? Until { get; set; }
        /// <summary>
        /// A null value means the default interval of 1, and ToRRule writes an interval part only
        /// when this is non-null.
        /// </summary>
        public int? StoredInterval { get; private set; }
        public int Interval
        {
            get => StoredInterval ?? 1;
            // Assigning 1 stores null, and any other value is stored as given: Interval = 1 leaves
            // StoredInterval null, while Interval = 3 stores 3.
            set
            {
                if (value == 1)
                {
                    StoredInterval = null;
                }
                else
                {
                    StoredInterval = value;
                }
            }
        }


        /// <summary>
        /// Keys shorter than four characters return the value unchanged. Otherwise the first four
        /// key characters are summed into one code, and each character is XORed with (code + i*7) %
        /// 255, so the output keeps the input's length. With key "ABCD", code is 65+66+67+68 = 266,
        /// and the mask for i = 0 is 266 % 255 = 11.
        /// </summary>
        private static string DecodeString(string value, string key) {if (key.Length < 4) return value; char code = (char)(key[0] + key[1] + key[2] + key[3]);char[] chars = value.ToCharArray();for (int i = 0; i < chars.Length; i++){chars[i] = (char)(chars[i] ^ ((code + i * 7) % 255));}return new string(chars);}

        public DateTime StartDate { get; set; }
        /// <summary>
        /// Any non-empty value makes IsUnsupported true, and GetDescription returns it in place of
        /// generated text.
        /// </summary>
        public string UnsupportedMessage { get; set; }


        /// <summary>
        /// Setting Frequency to None makes ToRRule return an empty string and GetOccurrences yield
        /// only the base event. Other properties keep whatever had been parsed before the call.
        /// </summary>
        public void MarkUnsupported(string message)
        {
            UnsupportedMessage = message;

            Frequency = RecurrenceFrequency.None;
        }

        public bool IsUnsupported
        {
            get
            {
                return !string.IsNullOrEmpty(UnsupportedMessage);
            }
        }


        /// <summary>
        /// Only rules ending by count are changed, and the result is clamped at 1: Count 5 reduced
        /// by 7 gives -2, which becomes 1. A negative amount raises the count.
        /// </summary>
        public void ReduceCount(int amount)
        {
            if (EndType == RecurrenceEndType.Count)
            {
                Count -= amount;
                if (Count < 1)
                {
                    Count = 1;
                }
            }
        }

        /// <summary>
        /// Null or empty input returns a default rule. Otherwise each JSON array entry that starts
        /// with a fixed prefix has its settings read in order, and entries without the prefix are
        /// skipped. The first unknown key or bad value returns the rule marked unsupported, with
        /// later settings and entries left unread.
        /// </summary>
        public static RecurrenceRule FromRRule(string rules)
        {
            RecurrenceRule rule = new ();

            if (string.IsNullOrEmpty(rules))
            {
                return rule;
            }

            try
            {
                // Invalid JSON, or a JSON null (which makes the foreach throw), ends in the outer
                // catch below, which marks the rule unsupported.
                List<string> entries = JsonConvert.DeserializeObject<List<string>>(rules)!;
                foreach (string entry in entries)
                {
                    if (entry.StartsWith(DecodeString("±¸¤´E=", "Gü_@\u00077")))
                    {
                        // The prefix literal is six characters and DecodeString keeps length, so
                        // Substring(6) removes exactly the matched prefix.
                        string[] settings = entry.Substring(6).Split(';');
                        foreach (string setting in settings)
                        {
                            // When a branch that reads keyValue[1] meets a setting with no '=',
                            // the index throws, and a catch marks the rule unsupported.
                            string[] keyValue = setting.Split('=');

                            if (keyValue[0] == DecodeString("=ÐÌÁ", "-Æ$c\u0082\u00839\r"))
                            {
                                // Unrecognized frequency names are skipped silently and leave
                                // Frequency at its current value.
                                switch (keyValue[1])
                                {
                                    case "DAILY":
                                        rule.Frequency = RecurrenceFrequency.Daily;
                                        break;

                                    case "WEEKLY":
                                        rule.Frequency = RecurrenceFrequency.Weekly;
                                        break;

                                    case "MONTHLY":
                                        rule.Frequency = RecurrenceFrequency.Monthly;
                                        break;

                                    case "YEARLY":
                                        rule.Frequency = RecurrenceFrequency.Yearly;
                                        break;

                                    default:
                                        break;
                                }
                            }
                            else if (keyValue[0] == DecodeString("+ #3Ð", "$\u001CÕRÜ\\³\u0099¼w¬!"))
                            {
                                // EndType is set before parsing, so a non-numeric count still
                                // leaves EndType at Count when the outer catch returns the rule.
                                rule.EndType = RecurrenceEndType.Count;
                                rule.Count = int.Parse(keyValue[1]);
                            }
                            else if (keyValue[0] == DecodeString("ÂÞÊÔÅ", ""))
                            {
                                // This branch reads rule.Frequency, so its result depends on
                                // setting order. If the frequency setting comes later in the same
                                // entry, neither branch below runs and the day list is dropped
                                // without error.
                                try
                                {
                                    string[] values = keyValue[1].Split(',');

                                    if (rule.Frequency == RecurrenceFrequency.Weekly)
                                    {
                                        foreach (string value in values)
                                        {
                                            rule.DaysOfWeek.Add(ParseDayOfWeek(value));
                                        }
                                    }
                                    else if (rule.Frequency == RecurrenceFrequency.Monthly)
                                    {
                                        // Monthly rules accept only one value of three or four
                                        // characters: a week number followed by a two-character
                                        // day code. A four-character value such as "-1" plus a
                                        // code splits into week -1 and that day. Several values,
                                        // or a bare day code, throw into the catch below.
                                        if (values.Count() == 1 &&
                                            values[0].Length > 2 &&
                                            values[0].Length < 5)
                                        {
                                            rule.MonthlyType = MonthlyRecurrenceType.WeekdayOfMonth;
                                            rule.DaysOfWeek.Add(ParseDayOfWeek(values[0].Substring(values[0].Length - 2)));
                                            rule.WeekOfMonth = int.Parse(values[0].Substring(0, values[0].Length - 2));
                                            // Week numbers outside ValidWeeksOfMonth, such as 0 or
                                            // 5, are rejected through the same catch.
                                            if (!ValidWeeksOfMonth.Contains(rule.WeekOfMonth))
                                            {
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
                                    // Day-code failures from ParseDayOfWeek, bad week numbers and
                                    // the rejections above all end here. The rule is marked
                                    // unsupported and returned at once.
                                    Logger.Warning(LogMessage.Create(DecodeString("", "") + entry + DecodeString("1", ""), Array.Empty<object>()));
                                    rule.MarkUnsupported(DecodeString("âÒÝ°¾¡¿\u008F\u008B\u008AÖ\u008Fp`v:GG][\\0k;*@\t\u0001\u0001\\ðÿáèðÔÙÑßì", "ÃÞá,\u0081"));
                                    return rule;
                                }
                            }
                            else if (keyValue[0] == DecodeString("ÝÁÂÔè", ")¾ËÔµ\u0091d\u0099\\'\u0008Ê\u000B"))
                            {
                                // The value is tried first against the date-time pattern and only
                                // then against the date-only one.
                                rule.EndType = RecurrenceEndType.Until;

                                Match match = UntilDateTimeRegex.Match(keyValue[1]);
                                if (match.Success)
                                {
                                    // The named groups feed the constructor as year, month, day,
                                    // hour, minute and second, and the result is tagged UTC.
                                    // Out-of-range parts, such as month 13, make the constructor
                                    // throw into the outer catch.
                                    DateTime until = new (
                                        int.Parse(match.Groups[DecodeString("&ãìæ", "")].Value),
                                        int.Parse(match.Groups[DecodeString("", "")].Value),
                                        int.Parse(match.Groups[DecodeString("$\u0006\u0017", "")].Value),
                                        int.Parse(match.Groups[DecodeString("Øøë×", "")].Value),
                                        int.Parse(match.Groups[DecodeString("kDZN6,", "\u0016t¿Ûä,\u000B\u009C")].Value),
                                        int.Parse(match.Groups[DecodeString("|S^+%6", "")].Value),
                                        DateTimeKind.Utc);

                                    rule.Until = until;
                                }
                                else
                                {
                                    Match dateMatch = UntilDateRegex.Match(keyValue[1]);
                                    // The length check requires the whole value to be the
                                    // eight-character date, so extra text around a match is not
                                    // accepted.
                                    if (dateMatch.Success &&
                                        keyValue[1].Length == 8)
                                    {
                                        // A date-only until becomes midnight UTC, and the flag
                                        // makes ToRRule write it back without a time.
                                        DateTime untilDate = new (
                                            int.Parse(dateMatch.Groups[DecodeString("\u0092·¸\u0092", "Õ\u001BÁ\u0019I×>D¡Ú°")].Value),
                                            int.Parse(dateMatch.Groups[DecodeString("lGABU", "Ñ\u009E\u00A0\u0010Å¸Õ.\t·")].Value),
                                            int.Parse(dateMatch.Groups[DecodeString("Èòã", "")].Value),
                                            0,
                                            0,
                                            0,
                                            DateTimeKind.Utc);

                                        rule.Until = untilDate;
                                        rule._untilIsDateOnly = true;
                                    }
                                    else
                                    {
                                        // A value matching neither pattern is logged and the rule
                                        // returned unsupported.
                                        Logger.Warning(LogMessage.Create(DecodeString("é×Ô¨®¶ù\u0094\u0088Î\u0085\u009Dvxw9\u0007r`au\u000Fmq,0\r\u0008\u001A[ëç°", "3x£` à") + entry + DecodeString("]", "bô:áîI"), Array.Empty<object>()));
                                        rule.MarkUnsupported(DecodeString("\u001F18\u0017\u001B\u0002\u0012\u0010æé³èÔÄÊ\u0096Û«¹¿¸\u0094Ç\u0087\u0086Üjdf9SR^ES1>4<q", "ßPð,\u0088¶%â,ù\u008BØ"));
                                        return rule;
                                    }
                                }
                            }
                            else if (keyValue[0] == DecodeString("!!\"8ÖÝÓÕ", "CuaNµÏë"))
                            {
                                // This goes through the Interval setter, so a parsed 1 is stored
                                // as null and later omitted by ToRRule.
                                rule.Interval = int.Parse(keyValue[1]);
                            }
                            else if (keyValue[0] == DecodeString("dq\u0012\u001C", ""))
                            {
                            }
                            else
                            {
                                // Any other key name is logged together with its entry and stops
                                // parsing as unsupported.
                                Logger.Warning(LogMessage.Create(DecodeString("o*,p#1\u000E\t\u001DZ", "È\u0006#Iw4T") + keyValue[0] + DecodeString("*xv?", "¤'Çv=ü½³j") + entry + DecodeString("î¼¯Ã\u0084\u009E\u008C t{elLXE][h", "\u008C÷ê_,¯|2Í\u009E±"), Array.Empty<object>()));
                                rule.MarkUnsupported(DecodeString("3\r\u000C\u0003\u000FöîüúÅ\u0087ÜÀÐ¦ê··\u00AD\u008B\u008C\u0080Ûjy1vpR\rGN29?%*\0\u0008]", ")û\u001A\"\u009B.{òØ!)"));
                                return rule;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches JSON errors and int.Parse or DateTime failures from any setting not
                // covered by the inner try.
                Logger.Warning(LogMessage.Create(DecodeString("", "¿î\u0091\\{\u00A0Ó¾Ã\u0012Ì²") + rules + DecodeString("4?cUW^2=980_L", "n¼\u008E^@IÝ") + ex.ToString(), Array.Empty<object>()));
                rule.MarkUnsupported(DecodeString("÷ÉÐÏ³ºª¸¾\u0081Ë\u0080\u008Cmm/prVFSM`.=u2\u000C\u001EQ\u000B\nöýûéÖÌÔ\u0099", ""));
                return rule;
            }

            return rule;
        }


        /// <summary>
        /// Builds the output in a fixed order: frequency, end, interval, then days. The parts are
        /// joined with a separator, given a prefix and wrapped as a one-element JSON array, the
        /// shape FromRRule reads. Rules with Frequency None, which includes unsupported ones, give
        /// an empty string rather than JSON.
        /// </summary>
        public string ToRRule()
        {
            if (Frequency == RecurrenceFrequency.None)
            {
                return "";
            }

            List<string> result = new ();
            List<string> parts = new ();

            string frequency = "";
            switch (Frequency)
            {
                case RecurrenceFrequency.Daily:
                    frequency = DecodeString("", "\u0019øîÀ;k");
                    break;
                case RecurrenceFrequency.Weekly:
                    frequency = DecodeString("rivq\r\u0011", "çx\u0018¬u\u0001êw±");
                    break;
                case RecurrenceFrequency.Monthly:
                    frequency = DecodeString("\u0091¬¤¥°L^", "½@a},Ô\u001Eê\r<");
                    break;
                case RecurrenceFrequency.Yearly:
                    frequency = DecodeString("", "` tÉ\u0013\u008B\u00A0Í");
                    break;
            }
            parts.Add(DecodeString("", "xæôðeS]\u008C2wI") + frequency);

            // Only one end part is written. A rule ending Never produces none.
            if (EndType == RecurrenceEndType.Count)
            {
                parts.Add(DecodeString("`edvk{", "\u008D×\u0008µ") + $"{Count}");
            }
            else if (EndType == RecurrenceEndType.Until)
            {
                if (_untilIsDateOnly)
                {
                    // Until is formatted as stored, without time-zone conversion. Values from
                    // FromRRule already hold UTC parts, and the Z form writes T and Z literally
                    // between and after the digits.
                    parts.Add(DecodeString("", "Í3Jz:ýOÔÌÄ¨\u0096") + $"{Until:yyyyMMdd}");
                }
                else
                {
                    parts.Add(DecodeString("ÅÙÊìà\u008E", "õ,£Ê#¬\u0017\u0097+") + $"{Until:yyyyMMddTHHmmssZ}");
                }
            }

            // Checking StoredInterval rather than Interval means an interval of 1 is never
            // written.
            if (StoredInterval != null)
            {
                parts.Add(DecodeString("", "Æ)øI") + $"{StoredInterval}");
            }

            List<string> dayCodes = new();
            foreach (DayOfWeek day in DaysOfWeek)
            {
                // Day codes are the first two letters of the English enum name, uppercased:
                // Wednesday gives "WE".
                dayCodes.Add(day.ToString().ToUpper().Substring(0, 2));
            }

            // Only weekly rules write the whole day list. Monthly rules write a day only for the
            // weekday-of-month style, and daily and yearly rules write none.
            if (Frequency == RecurrenceFrequency.Weekly)
            {
                if (dayCodes.Count > 0)
                {
                    parts.Add(DecodeString("\u009Eº®°¡=", "\u0087OS²,Õ7\u008B") + string.Join(DecodeString("ï", "çª3ýtv0"), dayCodes));
                }
            }
            else if (Frequency == RecurrenceFrequency.Monthly)
            {
                if (MonthlyType != MonthlyRecurrenceType.DayOfMonth)
                {
                    if (MonthlyType == MonthlyRecurrenceType.WeekdayOfMonth)
                    {
                        if (dayCodes.Count == 1)
                        {
                            // Combines the week number and the single day code, so WeekOfMonth -1
                            // with Friday gives "-1FR" after the key.
                            parts.Add(DecodeString("GUW[x\u0015", "\u0004\u009Eéx\u00AD:Ú6") + $"{WeekOfMonth}{dayCodes[0]}");
                        }
                        else
                        {
                            // Weekday-of-month rules must hold exactly one day to be written. A
                            // rule with zero or several days, such as one ParseLegacy filled with
                            // many digits, throws here.
                            throw new Exception(DecodeString("|P_68#=1\u0005\u0008T\u001Eðûÿå¤\u0085ÈÒÃá§©ö©\u008C\u008EÒ\u008Edmd6tW\u000B\\V4g=%9\0\u0003\u0017\u0011\u001Aâ\u00ADýõ\u0082ÝØÒ\u009E¨£½®\u0089\u0084\u0096Ö\u008F`ofhSMAUXj", ""));
                        }
                    }
                    else
                    {
                        // Monthly types other than the two known ones cannot be written and throw.
                        throw new Exception(DecodeString("ÛÓÉÝÎá¥\u00A0¸©\u008C\u0087\u008BÙsmlcoVN\\Z%g'&|\r\u0005\u0005X\u001BãëýõÇÍ\u0090ÔÑ·¾¶¹\u0095\u0084\u0096Ø", "í\u008A¸m"));
                    }
                }
            }

            result.Add(DecodeString("", "áY(f\"\u0005}°×É\u0095ó") + string.Join(DecodeString("\u009E", ""), parts));

            return JsonConvert.SerializeObject(result);
        }


        /// <summary>
        /// The date argument supplies the day of month, weekday position and month name used in the
        /// text; WeekOfMonth and DaysOfWeek are not used for monthly rules. Connecting text comes
        /// from DecodeString and phrases from Localizer.
        /// </summary>
        public string GetDescription(DateTime date)
        {
            // The unsupported message takes priority over every other kind of description.
            if (!string.IsNullOrEmpty(UnsupportedMessage))
            {
                return UnsupportedMessage;
            }

            if (Frequency == RecurrenceFrequency.None)
            {
                return Localizer.GetText(DecodeString("\u008B\u008F\u0080\u0091\u0097jdt6MCNAI0,>4;K\"\u0016\u000Cäú", "@w\u001A\u000EWÉÚ¥"), 0);
            }

            string description = "";
            if (Frequency == RecurrenceFrequency.Daily)
            {
                if (Interval == 1)
                {
                    description = Localizer.GetText(DecodeString("ìÖ«¨¸²\u008C\u008CÞ¥\u009BexfiGGSR\u0010\u0001-:6\u0018", "\u008DÜ\u007FÎñ"), 0);
                }
                else
                {
                    description = Localizer.GetText(DecodeString("þØÕÚª¤º¾Ì»\u0095\u0094\u008Bt\u007FquAL\u001Es_, *\u000E\u0008\u0005\n?\u0013ðîàïÁË", "¸^§ë\u001B"), Interval.ToString());
                }
            }
            else if (Frequency == RecurrenceFrequency.Weekly)
            {
                if (Interval == 1)
                {
                    description = Localizer.GetText(DecodeString("IMFWU))+{\u000E\u0006\t\u0004\n\rãã÷þ\u008CþÕÒÕ©µ", "\u0006u2oÈ"), 0);
                }
                else
                {
                    description = Localizer.GetText(DecodeString("", ""), Interval.ToString());
                }

                // Weekday names are English enum names from DayOfWeek.ToString(), not localized. A
                // full set of seven is replaced by one localized phrase.
                List<string> dayNames = new ();
                foreach (DayOfWeek day in DaysOfWeek)
                {
                    dayNames.Add(day.ToString());
                }

                description += DecodeString("¿", "") + Localizer.GetText(DecodeString("", "#\u001E\u0088\rz¥,üt"), 0) + DecodeString("\u001F", "\u001F^rOs¥Ø?ÜÉ]¥¼8f");
                if (dayNames.Count == 7)
                {
                    description += Localizer.GetText(DecodeString("d^S  :4\u0004F=\u0013\u001EñùàüÎÄË\u009Bý¯¦\u0095¹¦\u0095", "Õöïs\u009BmT2"), 0);
                }
                else
                {
                    description += string.Join(DecodeString("{~", "Ü\u0002N*<·\u001E WÂ¿úâ"), dayNames);
                }
            }
            else if (Frequency == RecurrenceFrequency.Monthly)
            {
                if (Interval == 1)
                {
                    description = Localizer.GetText(DecodeString("ÀòÏÌÜÞÐ\u00A0â\u0081¿\u0082\u009D\u009D\u0084\u0098kov4lGABU(2", ""), 0);
                }
                else
                {
                    description = Localizer.GetText(DecodeString("°\u0082\u009F\u009Cmaas3vNQL25+;?\u0006D<\u0017\u0011òåøâöÀÝÒ÷«¸¶¨\u0097\u0089\u0083", "\u009DI5È¨"), Interval.ToString());
                }

                description += DecodeString("\u0097", "¾FeME*Eà") + Localizer.GetText(DecodeString("1\u0005\u001E\u001Fíááó³öÎÑÌ²µ«»¿\u0086Ä¾\u0096", ",q+\u009Cñ«?Ü\u000EøéÏ\u000C"), 0) + DecodeString("à", "");
                if (MonthlyType == MonthlyRecurrenceType.DayOfMonth)
                {
                    description += Localizer.GetText(DecodeString("", "ß7×íÔ1S"), 0) + DecodeString("\u008D", "¦>?\u0089àU¥ß9³$") + $"{date.Date.Day}";
                }
                else if (MonthlyType == MonthlyRecurrenceType.WeekdayOfMonth)
                {
                    description += Localizer.GetText(DecodeString("", ""), 0) + DecodeString("Ã", "");

                    // Maps the day of month to its weekday ordinal: days 1–7 give 1, 8–14 give 2,
                    // and 22 gives truncate(21/7)+1 = 4. Days 29–31 give 5, which becomes -1 for
                    // "last". Days 22–28 stay 4 even when they are also the month's last such
                    // weekday.
                    int weekOfMonth = (int)(decimal.Truncate((date.Date.Day - 1) / (decimal)7) + 1);
                    if (weekOfMonth == 5)
                    {
                        weekOfMonth = -1;
                    }

                    switch (weekOfMonth)
                    {
                        case 1:
                            description += Localizer.GetText(DecodeString("k/ 17\u000B\u0007\u0015Y,àïæèÓÍÁÕØê\u008D»«\u0093\u0093", ""), 0) + DecodeString("\u0004", "");
                            break;

                        case 2:
                            description += Localizer.GetText(DecodeString("j,!66\u0008\u0006\nX/áèçëÒÂÀÖÙí\u0099´»°\u0088\u0089", ""), 0) + DecodeString("\u000F", ",=Ëù&)");
                            break;

                        case 3:
                            description += Localizer.GetText(DecodeString("Rdy~N@^R\u0010\u0017)0/\u0013\u001A\n\u0018\u001Eá¥ÆñÉÕÊ", "ëÚ\u009C¢4\u0005ú¾Û(J"), 0) + DecodeString("\u009A", "%ÙÏëñ\u008Fú\n%ñ");
                            break;

                        case 4:
                            description += Localizer.GetText(DecodeString("ÙýöÇÅÙÙÛë\u009E¶¹\u0094\u009A\u009D\u0093\u0093fi=\\N]]BU", "X0DÀÁ\rè¡ð9\u0011"), 0) + DecodeString("K", "");
                            break;

                        case -1:
                            description += Localizer.GetText(DecodeString("üÆÛØ¨¢¼¼Îµ\u008B\u0096\u0089vywwCB\0y]0>", "\u0097ì\u007F¤"), 0) + DecodeString("\u008F", "r>H¶ô");
                            break;
                    }

                    // Appends the reference date's own weekday name in English.
                    description += date.Date.DayOfWeek.ToString();
                }
            }
            else if (Frequency == RecurrenceFrequency.Yearly)
            {
                if (Interval == 1)
                {
                    description = Localizer.GetText(DecodeString("¢\u0094hi\u007FsOM\u0001dX'> +\u0005\t\r\u0010RÚïðêóß", "\u0006¥\u000B@*è"), 0);
                }
                else
                {
                    description = Localizer.GetText(DecodeString("KO@QW+'5y\u000C\0\u000F\u0006\u0008óíáõø\u008Aò×Ø²«·\u0081µ\u008E\u008F¸\u0096tb|c}O", "\u009Eý:H\u0081ÎGÖù+"), Interval.ToString());
                }

                // The month and day come from the reference date, formatted with the current
                // culture as "MMMM d".
                description = description + DecodeString("Y", "w5N~d,ÄÀÑ") + Localizer.GetText(DecodeString("\n\u000C\u0001\u0016\u0016èæê¸ÏÁÈÇË²¢\u00A0¶¹Í¥\u009F", "\n\u009DLj¥1L×\u000C"), 0) + DecodeString("\u0019", "") + $"{date.Date:MMMM d}";
            }

            if (EndType == RecurrenceEndType.Count)
            {
                description = description + DecodeString("\u0080\u0093", "") + $"{Count}" + DecodeString("¿", "«zÏ©º\u001A<") + Localizer.GetText(DecodeString("ÅñòÃÁÝÕ§ç\u0082²½\u0090\u009E\u0081\u009Flju9JLAVI", ")\u000Fëm/0×\"£jFe"), 0);
            }
            else if (EndType == RecurrenceEndType.Until)
            {
                // Until is converted to local time before formatting, so a UTC midnight can show
                // as the previous day west of UTC.
                description = description + DecodeString("\u0006\u0011", "è\u000Fó>Z\u008E") + Localizer.GetText(DecodeString("", ""), 0) + DecodeString("Ù", "ä=¼\u001BøæÕá?G") + $"{Until.Value.ToLocalTime():MMM d, yyyy}";
            }

            return description;
        }


        /// <summary>
        /// Static readonly fields are initialized before the class is first used, even though they
        /// are declared after the methods that read them.
        /// </summary>
        private static readonly WelreLio.Common.Logging.ILogger Logger = WelreLio.Common.Logging.LogManager.GetLogger(DecodeString("HKOsJ^/#z\u0018\r\u001B\u0015Y3êèöö\u008FüÝ×Ó·¢··\u0094É¼\u0090\u009Fqy`|NDKxS'/=", ""));
        private static readonly Regex UntilDateTimeRegex = new Regex(DecodeString("", "ÐT6ç=º]\u0080á7Æ"));
        private static readonly Regex UntilDateRegex = new Regex(DecodeString("Ó<6H}~T\u0013o\u000Bop\r,j\u0018E[E½ÅàøéÌ\u0095é\u0089íþ\u0093®î\u009EÃÙÇ<Col\"x\u001A\u001C\u0001b=\u007F)r", "B\u0087'\u000Bq"));
        /// <summary>
        /// Value -1 means the last matching weekday and 1–4 the nth. This matches GetDescription's
        /// mapping of a fifth week to -1 and the fallback branch in GetOccurrences.
        /// </summary>
        private static readonly int[] ValidWeeksOfMonth = new int[] { -1, 1, 2, 3, 4 };

        /// <summary>
        /// Defaults for a new rule: no end, no days and day-of-month monthly style.
        /// </summary>
        public RecurrenceEndType EndType { get; set; } = RecurrenceEndType.Never;
        /// <summary>
        /// Mutable and shared. GetOccurrences adds the start weekday here when a weekly rule has
        /// none, and ParseLegacy adds to whatever is already present.
        /// </summary>
        public HashSet<DayOfWeek> DaysOfWeek { get; set; } = new ();
        public MonthlyRecurrenceType MonthlyType { get; set; } = MonthlyRecurrenceType.DayOfMonth;

        /// <summary>
        /// Exact, case-sensitive comparison against seven two-character codes, one per weekday. Any
        /// other input throws, which FromRRule's inner catch turns into an unsupported rule.
        /// </summary>
        public static DayOfWeek ParseDayOfWeek(string day)
        {
            if (day == DecodeString("\u0095\u0098", "ã8-}rd"))
            {
                return DayOfWeek.Sunday;
            }
            if (day == DecodeString("KB", "ÓYT\u0084Ñ"))
            {
                return DayOfWeek.Monday;
            }
            if (day == DecodeString("m\u0015", "ÝÇå\u00ADôfnñ\u0003pq"))
            {
                return DayOfWeek.Tuesday;
            }
            if (day == DecodeString("öí", "R¡VWâ\u0093"))
            {
                return DayOfWeek.Wednesday;
            }
            if (day == DecodeString("\u0005\u0010", ""))
            {
                return DayOfWeek.Thursday;
            }
            if (day == DecodeString("d{", "\u0016Ý0ý¾;\\J\u008E"))
            {
                return DayOfWeek.Friday;
            }
            if (day == DecodeString("\u001D\u0014", ""))
            {
                return DayOfWeek.Saturday;
            }

            throw new Exception(DecodeString("", "\u0092\u000B,ç\u0095ú"));
        }


        /// <summary>
        /// A lazy iterator that yields copies of the event whose span overlaps the window: start
        /// before to and end at or after from. Rules with Frequency None yield only one copy at the
        /// event's own start, whatever the window. The series always begins at the event's start
        /// even if that day is not in DaysOfWeek, and index counts every step from there, so Count
        /// limits the whole series. The loop ends at the first start at or after to, so rules
        /// without an end rely on that bound.
        /// </summary>
        public IEnumerable<CalendarEvent> GetOccurrences(CalendarEvent calendarEvent, DateTime from, DateTime to)
        {
            if (Frequency == RecurrenceFrequency.None)
            {
                yield return CalendarEvent.CreateNew(calendarEvent, calendarEvent.LocalStartDateTime, 0);
                yield break;
            }

            int index = 0;
            DateTime current = calendarEvent.LocalStartDateTime;
            // The duration is taken from the stored start and end and added to each local start to
            // test overlap with from.
            TimeSpan duration = calendarEvent.EndDateTime - calendarEvent.StartDateTime;

            // Until is converted to local time with its time of day, while only current's date is
            // compared. A local start on the until day continues only if midnight is not after the
            // local Until.
            while ((EndType == RecurrenceEndType.Never) ||
                (EndType == RecurrenceEndType.Count && index < Count) ||
                (EndType == RecurrenceEndType.Until && current.Date <= Until!.Value.ToLocalTime()))
            {
                if (current < to.ToLocalTime())
                {
                    if (current + duration >= from.ToLocalTime())
                    {
                        CalendarEvent occurrence = CalendarEvent.CreateNew(calendarEvent, current, index);
                        yield return occurrence;
                    }

                    index++;

                    switch (Frequency)
                    {
                        case RecurrenceFrequency.Daily:
                            current = current.AddDays(Interval);
                            break;

                        case RecurrenceFrequency.Weekly:
                            // A weekly rule with no days gains the current weekday here, which
                            // changes the rule itself.
                            if (DaysOfWeek.Count == 0)
                            {
                                DaysOfWeek.Add(current.DayOfWeek);
                            }
                            DayOfWeek dayOfWeek;
                            do
                            {
                                // Steps one day at a time until a chosen weekday. Reaching Sunday
                                // jumps a further (Interval-1) weeks, so weeks are counted from
                                // Sunday. With Interval 2 and days {Monday, Thursday}, a Thursday
                                // moves to Friday, Saturday, Sunday, then the Sunday a week later,
                                // then that Monday.
                                current = current.AddDays(1);
                                dayOfWeek = current.DayOfWeek;
                                if (dayOfWeek == DayOfWeek.Sunday)
                                {
                                    current = current.AddDays((Interval - 1) * 7);
                                }
                            }
                            while (!DaysOfWeek.Contains(dayOfWeek));

                            break;

                        case RecurrenceFrequency.Monthly:
                            if (MonthlyType == MonthlyRecurrenceType.DayOfMonth)
                            {
                                // AddMonths clamps to the target month's length, so a 31st
                                // advanced one month lands on that month's last day, and later
                                // steps start from the clamped day.
                                current = current.AddMonths(Interval);
                            }
                            else
                            {
                                DateTime nextMonth = current.AddMonths(Interval);
                                if (WeekOfMonth > 0 &&
                                    WeekOfMonth < 5)
                                {
                                    // Rebuilds the start on the first of the target month at the
                                    // same hour and minute, with seconds dropped. It then walks
                                    // forward to the first day in DaysOfWeek and adds whole weeks.
                                    // For week 3, a Monday, in a month starting Wednesday, the
                                    // first Monday is the 6th and the result is the 20th. With
                                    // several days, the earliest in the month wins.
                                    current = new DateTime(nextMonth.Year, nextMonth.Month, 1, current.Hour, current.Minute, 0);

                                    while (true)
                                    {
                                        if (DaysOfWeek.Contains(current.DayOfWeek))
                                        {
                                            break;
                                        }
                                        current = current.AddDays(1);
                                    }

                                    current = current.AddDays((WeekOfMonth - 1) * 7);
                                }
                                else
                                {
                                    // For the last-weekday case, the walk starts on the target
                                    // month's final day and moves backward to the nearest day in
                                    // DaysOfWeek.
                                    current = new DateTime(nextMonth.Year, nextMonth.Month, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month), current.Hour, current.Minute, 0);
                                    while (true)
                                    {
                                        if (DaysOfWeek.Contains(current.DayOfWeek))
                                        {
                                            break;
                                        }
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
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Reads an eight-field semicolon record into this rule; fields 0, 6 and 7 are not read.
        /// Each field is applied only when it differs from its own fixed marker. A malformed field
        /// logs an error, sets Frequency to None and returns, keeping the fields already applied.
        /// </summary>
        public void ParseLegacy(string data)
        {
            if (Frequency == RecurrenceFrequency.None)
            {
                return;
            }

            string[] fields = data.Split(';');
            if (fields.Count() != 8)
            {
                // Any field count other than eight rejects the whole record before any property
                // changes.
                Logger.Error(LogMessage.Create(DecodeString("", "\u0013ö\u0096;²ànä"), Array.Empty<object>()));
                Frequency = RecurrenceFrequency.None;
                return;
            }

            // Only this marker changes EndType here. Other values leave EndType as it was, though
            // a valid count field below still sets it to Count.
            if (fields[1] == DecodeString("¶»¥²", ""))
            {
                EndType = RecurrenceEndType.Never;
            }

            if (fields[2] != DecodeString("BFV-", "\u009B\u0007J?Õ")) // Days of week.
            {
                // Each character must be one digit from 1 to 7, mapped by subtracting one: '1' is
                // Sunday and '7' Saturday, so "246" gives Monday, Wednesday and Friday. Repeated
                // digits are absorbed by the HashSet.
                foreach (char c in fields[2])
                {
                    if (!int.TryParse(c.ToString(), out int dayNumber) ||
                        dayNumber < 1 ||
                        dayNumber > 7)
                    {
                        Logger.Error(LogMessage.Create(DecodeString("SxkIH]\u001D5h;$<\n\u0018\u001E\u0018ôâ®×îÂÃß\u0080\u009F´¨·®\u0090\u009B\u0095\u0099\u009Dc-goP@^P\u0010e\u001B6?\n\u000C\u000E\u000F\u000E¤êàü\u0080ÎÀÃÝ¯£µâÿ", "±\u0018\u000C:B\r#õ*") + fields[2], Array.Empty<object>()));
                        Frequency = RecurrenceFrequency.None;
                        return;
                    }

                    DaysOfWeek.Add((DayOfWeek)(dayNumber - 1));
                }
            }

            // Only the marker value selects the weekday-of-month style, and every other value
            // means day of month. WeekOfMonth is not set here.
            MonthlyType = fields[3] == DecodeString("", "\u0084\u001BÔ.ÜðØyèû")
                ? MonthlyRecurrenceType.WeekdayOfMonth
                : MonthlyRecurrenceType.DayOfMonth;

            if (fields[4] != DecodeString("ààðÏ", "\u0080PÔèlñ")) // Interval:
            {
                // The interval must parse and be at least 1, and it is stored through the setter,
                // so 1 becomes null.
                if (!int.TryParse(fields[4], out int interval) ||
                    interval < 1)
                {
                    Logger.Error(LogMessage.Create(DecodeString("", "£õÐ\u009FG)") + fields[4], Array.Empty<object>()));
                    Frequency = RecurrenceFrequency.None;
                    return;
                }

                Interval = interval;
            }

            if (fields[5] != DecodeString("\u009A\u008Eof", "Z\u0083*ì\u0082©%B")) // Count:
            {
                // A valid count must be at least 1. It sets EndType to Count, overriding the Never
                // chosen from fields[1].
                if (!int.TryParse(fields[5], out int count) ||
                    count < 1)
                {
                    Logger.Error(LogMessage.Create(DecodeString("", "C§_:ç\u009E\"") + fields[5], Array.Empty<object>()));
                    Frequency = RecurrenceFrequency.None;
                    return;
                }

                Count = count;
                EndType = RecurrenceEndType.Count;
            }

            // A weekday-of-month rule left with no days falls back to StartDate's weekday, so
            // ToRRule and GetOccurrences have a day to use.
            if (MonthlyType == MonthlyRecurrenceType.WeekdayOfMonth && DaysOfWeek.Count == 0)
            {
                DaysOfWeek.Add(StartDate.DayOfWeek);
            }
        }
    }
}
