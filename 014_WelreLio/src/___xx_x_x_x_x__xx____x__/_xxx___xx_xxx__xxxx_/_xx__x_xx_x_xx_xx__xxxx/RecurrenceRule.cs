/*
 * Holds a calendar repeat rule and converts it between four forms: a JSON array of rule strings
 * (Parse and ToJson), an eight-field legacy record (ParseLegacy), dated occurrences of an event
 * (GetOccurrences), and a summary built from Localization.GetText pieces (GetDescription). Parse
 * fills frequency, end condition, interval and days from key=value parts. ToJson writes those same
 * fields back and keeps whether the end date carried a time. Failures go through SetError, which
 * clears Frequency to None; ToJson then writes nothing and GetOccurrences yields only the original
 * event. Most string constants pass through Decode at run time, including the regex patterns and
 * logger name held in static fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx
{
    /// <summary>
    /// Instances are mutable. GetOccurrences may add to Days, and ParseLegacy adds to Days rather
    /// than replacing it. Reusing one instance across several legacy parses therefore accumulates
    /// days.
    /// </summary>
    public class RecurrenceRule
    {
        /// <summary>
        /// Set only by Parse, when the end date matched the date-only form. ToJson reads it to
        /// write the end date back as eight date digits instead of date plus time. Assigning Until
        /// directly leaves this flag unchanged.
        /// </summary>
        private bool untilIsDateOnly;
        public RecurrenceFrequency Frequency { get; set; }

        /// <summary>
        /// Selects whether Count or Until bounds GetOccurrences; the field that is not selected is
        /// ignored.
        /// </summary>
        public RecurrenceEndType EndType { get; set; } = RecurrenceEndType.Never;
        /// <summary>
        /// For weekly rules these are the days to repeat on. In monthly weekday mode the set is
        /// expected to hold exactly one day, and ToJson throws otherwise.
        /// </summary>
        public System.Collections.Generic.HashSet<System.DayOfWeek> Days { get; set; } = new System.Collections.Generic.HashSet<System.DayOfWeek>();
        public MonthlyRecurrenceType MonthlyMode { get; set; } = MonthlyRecurrenceType.DayOfMonth;
        public int Count { get; set; }
        /// <summary>
        /// Parse accepts only -1 or 1 to 4. GetOccurrences treats 1 to 4 as the nth matching
        /// weekday, and any other value, such as -1 or the unset 0, as the last matching weekday of
        /// the month.
        /// </summary>
        public int WeekOfMonth { get; set; }
        public System.DateTime? Until { get; set; }
        /// <summary>
        /// Null means the default interval of 1, and ToJson writes an interval part only when this
        /// is non-null.
        /// </summary>
        public int? IntervalValue { get; private set; }
        /// <summary>
        /// Setting 1 stores null, so the default interval is written with no explicit part. For
        /// example, Interval = 3 stores 3, while Interval = 1 stores null and still reads back as
        /// 1. Zero and negative values are stored as given.
        /// </summary>
        public int Interval { get { return IntervalValue ?? 1; } set { if (value == 1) { IntervalValue = null; } else { IntervalValue = value; } } }
        /// <summary>
        /// Read only by ParseLegacy, as the fallback weekday when monthly weekday mode has no days,
        /// so it must be set before that call.
        /// </summary>
        public System.DateTime StartDateTime { get; set; }

        /// <summary>
        /// Sums the char codes of the first four characters of key into a seed. Each character is
        /// then XORed with (seed + 7 × position) mod 255; % binds tighter than ^. For example, a
        /// seed of 300 at position 2 gives (300 + 14) mod 255 = 59. Characters of key after the
        /// fourth have no effect. Applying the same key twice returns the original text, because
        /// the mask depends only on the seed and the position.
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

        /// <summary>
        /// A single logger, created once at type initialization under a name built by Decode. Parse
        /// and ParseLegacy log through it before recording a failure.
        /// </summary>
        static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Logger = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Decode("№ддцлт▓", "G¤]÷c"));
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Built once at type initialization. Parse reads six named groups from it, which become
        /// the year, month, day, hour, minute and second of a UTC end date.
        /// </summary>
        static readonly System.Text.RegularExpressions.Regex UntilDateTimeRegex = new System.Text.RegularExpressions.Regex(Decode("!/+G@MA\u0004\u001Axbo\0\u001F_\u000FP¨¸²ØóÍÞÙ\u0086äöàí\u0086\u0099Û\u008DÞÖ91Pz[\u0017k\u0007\u0013|\u0011(h\u001CA;^B¸ÃýìÒ\u0099õ\u0085\u0091ú\u0097ªê¢ÏÅËÇNc\u007FmkC\u0013o\u000Bop\r,l\u0018E[E½ÛêõòÊÏ\u008Câðê÷\u0088§Ñ\u0097Ø¢", "8\u008F|Äd"));
        /// <summary>
        /// Tried only after UntilDateTimeRegex fails. Its three groups give year, month and day.
        /// Parse also requires the whole value to be exactly eight characters, so a regex match
        /// inside a longer value is rejected.
        /// </summary>
        static readonly System.Text.RegularExpressions.Regex UntilDateRegex = new System.Text.RegularExpressions.Regex(Decode("\u0016zp\n?\0\u001AQ-M©²Ïâ\u0094Ú\u0087\u009D\u0083ÿ\u0087¾¶«\u008EÓ¯Ë.3Lc-[\u0004\u001C\u0004~\r1.`>\\^CÜó½ë´", "├═ей╕╔р╥░"));

        /// <summary>
        /// These are the only week numbers Parse accepts for monthly weekday rules: -1 for the last
        /// such weekday, or 1 to 4.
        /// </summary>
        static readonly int[] AllowedWeekOfMonth = new int[] { -1, 1, 2, 3, 4 };

        /// <summary>
        /// Setting Frequency to None makes ToJson return an empty string and GetOccurrences yield
        /// only the original event. GetDescription returns this message instead of a summary.
        /// </summary>
        public void SetError(string message)
        {
            ErrorMessage = message;
            Frequency = RecurrenceFrequency.None;
        }

        /// <summary>
        /// ParseLegacy failures clear Frequency without setting a message, so they are not reported
        /// here.
        /// </summary>
        public bool HasError
        {
            get { return !string.IsNullOrEmpty(ErrorMessage); }
        }

        /// <summary>
        /// Only count-bounded rules change, and Count never drops below 1. For example, Count 5
        /// reduced by 7 gives -2, which is clamped to 1.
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
        /// Expects a JSON array of strings and reads only the entries that start with a fixed
        /// six-character prefix. Each entry is split into ';'-separated key=value parts, which are
        /// applied to a fresh rule. Every failure ends in SetError, so callers check HasError
        /// instead of catching exceptions. Fields set before the failure remain on the returned
        /// rule.
        /// </summary>
        public static RecurrenceRule Parse(string json)
        {
            var rule = new RecurrenceRule();
            // Null or empty input returns a rule with all defaults and no error.
            if (string.IsNullOrEmpty(json))
            {
                return rule;
            }
            try
            {
                // Text that is not valid JSON throws here, and the outer catch turns it into an
                // error.
                foreach (string line in JsonConvert.DeserializeObject<List<string>>(json))
                {
                    if (!line.StartsWith(Decode("BEKii\t", "©ây\n±-(Ç¡\u0018")))
                    {
                        continue;
                    }
                    // Substring(6) drops the prefix just checked. If a recognised key has no '=',
                    // pair has one element, so reading pair[1] throws and the outer catch records
                    // the error.
                    foreach (string part in line.Substring(6).Split(new char[] { ';' }))
                    {
                        string[] pair = part.Split(new char[] { '=' });
                        if (pair[0] == Decode("ÔËåö", ""))
                        {
                            // Values other than the four listed leave Frequency unchanged and
                            // raise no error.
                            switch (pair[1])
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
                            }
                        }
                        else if (pair[0] == Decode("ÅÂÁÕö", ""))
                        {
                            // int.Parse throws on a non-number, which the outer catch turns into
                            // an error. Zero and negative counts are kept as given.
                            rule.EndType = RecurrenceEndType.Count;
                            rule.Count = int.Parse(pair[1]);
                        }
                        else if (pair[0] == Decode("Xxlno", "ù²;2;Ö\\o\u009B"))
                        {
                            try
                            {
                                // The meaning of these values depends on Frequency at this point,
                                // so the days are kept only when the frequency part came earlier
                                // in the same line. For any frequency other than weekly or
                                // monthly, they are dropped without error.
                                string[] dayValues = pair[1].Split(new char[] { ',' });
                                if (rule.Frequency == RecurrenceFrequency.Weekly)
                                {
                                    foreach (string dayValue in dayValues)
                                    {
                                        rule.Days.Add(ParseDayOfWeek(dayValue));
                                    }
                                }
                                else if (rule.Frequency == RecurrenceFrequency.Monthly)
                                {
                                    // Monthly accepts a single value of three or four characters:
                                    // a week number followed by a two-character day code. For
                                    // example, a three-character value takes its week from the
                                    // first character and its day from the last two. A
                                    // four-character value starting with -1 gives week -1.
                                    if (dayValues.Count() == 1 && dayValues[0].Length > 2 && dayValues[0].Length < 5)
                                    {
                                        rule.MonthlyMode = MonthlyRecurrenceType.WeekdayOfMonth;
                                        rule.Days.Add(ParseDayOfWeek(dayValues[0].Substring(dayValues[0].Length - 2)));
                                        rule.WeekOfMonth = int.Parse(dayValues[0].Substring(0, dayValues[0].Length - 2));
                                        // These bare exceptions only jump to the catch below,
                                        // which logs the failure and returns the error rule at
                                        // once.
                                        if (!AllowedWeekOfMonth.Contains(rule.WeekOfMonth))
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
                                // Any failure in the days part, such as an unknown code from
                                // ParseDayOfWeek, a non-numeric week or a week outside the allowed
                                // set, is logged with the whole line and ends parsing.
                                Logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "\u00A0À×\u0010¾<¤¯\u008DÆ") + line + Decode("¤", ""), System.Array.Empty<object>()));
                                rule.SetError(Decode("ËÅÄÛÇÎ¦¤²½ÿ\u0094\u0098\u0098\u009E#l~jrGY\u0014R1i>8*E\u001F\u0006\nñçýâøÀ\u0085", ">Ðú\u008FkÖ"));
                                return rule;
                            }
                        }
                        else if (pair[0] == Decode("ÅÙÊìà", ""))
                        {
                            // EndType is set before the value is checked, so an end date that
                            // fails to parse still leaves EndType as Until on the errored rule.
                            rule.EndType = RecurrenceEndType.Until;
                            var match = UntilDateTimeRegex.Match(pair[1]);
                            if (match.Success)
                            {
                                // Components are passed to the constructor in year, month, day,
                                // hour, minute, second order and stored as UTC. Out-of-range
                                // values make the constructor throw, and the outer catch handles
                                // it.
                                rule.Until = new DateTime(int.Parse(match.Groups[Decode("%æëã", "Ü\u008F\u0019öÆ¢;Ï")].Value),
                                    int.Parse(match.Groups[Decode("nE_LW", "éMúð\u0013Þ°å1")].Value),
                                    int.Parse(match.Groups[Decode("¹du", "Å\u00936né²ðwa5\u0001ÜÙ®")].Value),
                                    int.Parse(match.Groups[Decode("q/2<", "xvoÚ\u0016Ã\u0085")].Value),
                                    int.Parse(match.Groups[Decode("", "\u0011[³+êa\u0098TYÑnz")].Value),
                                    int.Parse(match.Groups[Decode("ÊÅÄÁÛØ", ")øc\u0014$ÖÌk¬+")].Value),
                                    DateTimeKind.Utc);
                                continue;
                            }
                            match = UntilDateRegex.Match(pair[1]);
                            // The date-only form becomes midnight UTC, and the flag lets ToJson
                            // write it back without a time.
                            if (match.Success && pair[1].Length == 8)
                            {
                                rule.Until = new DateTime(int.Parse(match.Groups[Decode("Þëôî", "\u0012\u008A3··\u000CÓ")].Value),
                                    int.Parse(match.Groups[Decode("ÁüôÕÀ", "")].Value),
                                    int.Parse(match.Groups[Decode("\u0006()", ",xó©ê#\u001Et")].Value),
                                    0, 0, 0, DateTimeKind.Utc);
                                rule.untilIsDateOnly = true;
                                continue;
                            }
                            // Neither form matched, so the line is logged and parsing stops with
                            // an error.
                            Logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("ÐüÍÇ×Ýà³¡õ¬\u0082\u0098\u0082\u009D  [[Hjf\u0016\u0018K)&15B\0\u001EW", "VaT\u008AL\u0082\nÚtîF") + line + Decode("ñ", "ï¿s¼<h<7¨à0"), System.Array.Empty<object>()));
                            rule.SetError(Decode("", "\u00ADT\u000F´¶Oé\u009Dv¶H"));
                            return rule;
                        }
                        else if (pair[0] == Decode("ÍÅÆÜòñïù", "¦\u0091óXî½"))
                        {
                            // Assigned through the Interval setter, so a value of 1 is stored as
                            // null and omitted by ToJson.
                            rule.Interval = int.Parse(pair[1]);
                        }
                        else if (pair[0] != Decode("7,=!", "S\\ò½J[¦j9"))
                        {
                            Logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "\u000B,ÎÄ»Ð?B<ñ÷ÓWjæF") + pair[0] + Decode("E\u0005\u001DZ", "\u0005£Íî$\u0084ºÂ") + line + Decode("", "\u008FÝåY\u0018I"), System.Array.Empty<object>()));
                            rule.SetError(Decode("\u001F18\u0017\u001B\u0002\u0012\u0010æé³èÔÄÊ\u0096Û«¹¿¸\u0094Ç\u0087\u0086Üjdf9SR^ES1>4<q", "tå\u0086l¿"));
                            return rule;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by invalid JSON, a non-numeric count or interval, an out-of-range date,
                // or a missing '='. The raw input and the exception are logged.
                Logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "Æº\u00137.\"Õ\u008B") + json + Decode("", "p28u\u008AD\u0084") + ex.ToString(), System.Array.Empty<object>()));
                rule.SetError(Decode("ÿÑØ·»¢²°\u0086\u0089Ó\u0088weu7xJ^^[5h&%}\n\u0004\u0006YóòþåóÑÞÔÜ\u0091", ""));
            }
            return rule;
        }

        /// <summary>
        /// Collects parts in this order: frequency, the end condition, a non-default interval, then
        /// days. They are joined with a separator built by Decode into one prefixed string. That
        /// string is serialized as a one-element JSON array, the container shape Parse reads.
        /// </summary>
        public string ToJson()
        {
            // None, including after SetError, gives an empty string rather than an empty array.
            // Parse reads an empty string back as a default rule.
            if (Frequency == RecurrenceFrequency.None)
            {
                return "";
            }

            var rules = new List<string>();
            var parts = new List<string>();

            // A Frequency outside the four cases leaves this empty, so the frequency part is
            // written with no value.
            var frequencyText = "";
            switch (Frequency)
            {
                case RecurrenceFrequency.Daily:
                    frequencyText = Decode("ÅÉÆÚÄ", "ы");
                    break;
                case RecurrenceFrequency.Weekly:
                    frequencyText = Decode("єЁЄ╪┌ц⌐ф│╛?¤╔м", "\u0007\u0005iLÑÅý*\u001B±ð8æK");
                    break;
                case RecurrenceFrequency.Monthly:
                    frequencyText = Decode(",'!\"5ÈÒ", "\u0097\u0007Xj@XQë");
                    break;
                case RecurrenceFrequency.Yearly:
                    frequencyText = Decode("ÕÖÛóäö", "╥");
                    break;
            }
            parts.Add(Decode("ðï\u0081\u009Aï", "о") + frequencyText);

            // Only the active end condition is written; Never adds no part.
            if (EndType == RecurrenceEndType.Count)
            {
                parts.Add(Decode("I^MQr\u0010", "\u00ADI ò7>e\u009E-") + string.Format("{0}", Count));
            }
            else if (EndType == RecurrenceEndType.Until)
            {
                // Follows the form Parse saw: eight date digits for a date-only end, otherwise
                // date and time, with T and Z as literal letters in the format. Until is formatted
                // as stored, with no time-zone conversion.
                if (untilIsDateOnly)
                {
                    parts.Add(Decode("фъ∙вь", "8\u0083¡Zh\u0007") + string.Format("{0:yyyyMMdd}", Until));
                }
                else
                {
                    parts.Add(Decode("vvВ", "EF\u009B©øÉ") + string.Format("{0:yyyyMMddTHHmmssZ}", Until));
                }
            }

            if (IntervalValue != null)
            {
                parts.Add(Decode("IIZPNuk}\u0005", "äóàF´õXì±x[pÕ\u0007\u009EÃ") + string.Format("{0}", IntervalValue));
            }

            // Each code is the first two letters of the enum name in upper case; for example,
            // DayOfWeek.Wednesday gives WE. Codes follow the HashSet enumeration order, which is
            // not guaranteed to be sorted.
            var dayCodes = new List<string>();
            foreach (System.DayOfWeek day in Days)
            {

                dayCodes.Add(day.ToString().ToUpper().Substring(0, 2));
            }
            // Weekly rules write their days when there are any. Monthly day-of-month mode and the
            // other frequencies write no day part, even when Days is non-empty.
            if (Frequency == RecurrenceFrequency.Weekly)
            {
                if (dayCodes.Count > 0)
                {
                    parts.Add(Decode("¸[MQN#", "¶?\u009Fe*¥") + string.Join(Decode("|", "V\\o.Fº\u0019"), dayCodes));
                }
            }
            else if (Frequency == RecurrenceFrequency.Monthly && MonthlyMode != MonthlyRecurrenceType.DayOfMonth)
            {
                 if(MonthlyMode == MonthlyRecurrenceType.WeekdayOfMonth)
                {
                    // Weekday-of-month needs exactly one day. The value is the week number
                    // followed by the code; for example, WeekOfMonth -1 with Friday gives -1FR,
                    // the four-character shape Parse accepts.
                    if (dayCodes.Count == 1)
                    {
                        parts.Add(Decode("LLXbs\u000C", "ъ©┌▒") + string.Format("{0}{1}", WeekOfMonth, dayCodes[0]));
                    }
                    else
                    {
                        // Unlike Parse, this method throws to the caller instead of recording an
                        // error.
                        throw new Exception(Decode("¥\u009BexfiGGSR\u001E >!5\u0013RO\u0012\u001Cý«ýÿ\u0080ÓÆÐ\u009C´¯´³ÿ\u008F\u009EÔ\u0095l~1koCN]]+,4w7\u000BL\u0007\u0012ä¨âùóÐÃÞÀàµ«¶©\u0091\u0098\u0094\u0096cb ", "o\u0095¸:\t@KÔ&"));
                    }
                }
                else
                {
                    throw new Exception(Decode("ZPHZOb$?9*\r\0\nZóíìãïÖÎÜÚ¥ç§¦ü\u008D\u0085\u0085Ødbh|rFN\u0011[P4?18\u0016\u0005\tY", "e¥\u0081\u0092å"));
                }
            }

            rules.Add(Decode("öùçõ\u0085ý", "ы") + string.Join(Decode("×", ";\u008B¦\u007F÷\r*£é"), parts));

            return JsonConvert.SerializeObject(rules);
        }
        /// <summary>
        /// Builds a summary in three steps: a frequency phrase with the interval, then detail for
        /// weekly, monthly or yearly rules, then the end condition. The monthly and yearly detail
        /// describes whatever date is passed as start, not the rule's Days or WeekOfMonth.
        /// </summary>
        public string GetDescription(System.DateTime start)
        {
            // A stored error takes precedence over any summary.
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                return ErrorMessage;
            }
            if (Frequency == RecurrenceFrequency.None)
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "¯$U2«Jk"), 0, false);
            }

            var description = "";
            if (Frequency == RecurrenceFrequency.Daily)
            {
                // Interval 1 uses a fixed phrase. Other intervals pass the number to GetText as an
                // argument, and the same pattern repeats for each frequency below.
                if (Interval == 1)
                {
                    // every day
                    description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("SgxyOC_]\u0011\u0014(7.\u0010\u001B\u0015\u0019\u001Dà¢×ûÈÄÖ", "█"), 0, false);
                }
                else
                {
                    // every N days
                    description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("WЫ∙╩", "s ШШ╒ыЯ╒╤ Ъ╘╕Ш♀▓a"), new string[] { Interval.ToString() });
                }
            }
            else if (Frequency == RecurrenceFrequency.Weekly)
            {
                if (Interval == 1)
                {
                    // every week
                    description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("°\u0082\u009F\u009Cmaas3vNQL25+;?\u0006D&\u001D\u001Aíáí", "vШ – в Свтнtуц"), 0, false);
                }
                else
                {
                    // every N weeks
                    description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\n\u000C\u0001\u0016\u0016èæê¸ÏÁÈÇË²¢\u00A0¶¹Í½\u0094\u009DkkwAuNOxVK#?\":\u000E", "\u000BG\u0092y\u007F©"), new string[] { Interval.ToString() });
                }
                // Day names are the enum names from ToString, listed in the set's enumeration
                // order.
                System.Collections.Generic.List<string> dayNames = new System.Collections.Generic.List<string>();
                foreach (System.DayOfWeek day in Days)
                {
                    dayNames.Add(day.ToString());
                }
                description = description + Decode("·", "&ц#6зТ▐K╥└╞к╢┘И┬ч")
                    + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ìÖ«¨¸²\u008C\u008CÞ¥\u009BexfiGGSR\u0010\n\"", "╪8<Д═@┘Г╔m"), 0, false)
                    + Decode("À", "ÎÄ¯\u009D2Î5¯\u0086Ã\u0011üu³");
                // When all seven days are present, they collapse into one phrase instead of a
                // list.
                if (dayNames.Count == 7)
                {
                    description += global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("y]V'%99;K>\u0016\u0019ôúýóóÇÎ\u009Cø¬«\u008A´¥\u0090", "óå:\u0019ë\u008Den"), 0, false);
                }
                else
                {
                    description += string.Join(Decode("øû", "dL\t\u001B\u0092z)\u0011{"), dayNames);
                }
            }
            else if (Frequency == RecurrenceFrequency.Monthly)
            {
                if (Interval == 1)
                {
                    // every month
                    description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("æÐ\u00AD¢¢¼²\u0086Ä£\u009Dcr|gyMIT\u0016r)# 3\u000E\u0010", "§ü¢kÆ¹"), 0, false);
                }
                else
                {
                    // every N months
                    description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("äÞÓ\u00A0\u00A0º´\u0084Æ½\u0093\u009Ep~a\u007FOKJ\u0018p+%&1\u000C\u001E:\u001C\u0011æÃÿìúÔÛÕ×", "Â\u009A\u0095½0ç«.ÌCM"), new string[] { Interval.ToString() });
                }
                description = description + Decode("Q", "мИСК8іТ ¤ераюiв╥╜┌x╘╨┌T▓v")
                    + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false)
                    + Decode("y", "");
                // Day-of-month mode shows start's day number; for example, the 15th shows 15.
                if (MonthlyMode == MonthlyRecurrenceType.DayOfMonth)
                {
                    description = description + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("<\u0006\u001B\u0018èâüü\u008EõËÖÉ±¸´¶¼\u0083Ã°\u009Az", "<\u008A\u0080!Ì"), 0, false)
                        + Decode("ÿ", "\u001A>°ÖÛ") + string.Format("{0}", start.Date.Day);
                }
                else if (MonthlyMode == MonthlyRecurrenceType.WeekdayOfMonth)
                {
                    description = description + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\rQó\n(ü"), 0, false)
                        + Decode("Ê", "{¦\u0012¶º");
                    // Computes the week from start's day with integer division, (day − 1) / 7 + 1.
                    // The 15th gives 14 / 7 + 1 = 3. The 29th gives 5, which maps to -1: days 29
                    // to 31 are always the last such weekday of their month.
                    int weekOfMonth = (start.Date.Day - 1) / 7 + 1;
                    if (weekOfMonth == 5)
                    {
                        weekOfMonth = -1;
                    }
                    switch (weekOfMonth)
                    {
                        case 1:
                            description = description + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("AuNO]QQ#c\u0006>\u0001\u001C\u0002\u0005\u001Bëïö´çÁÝÅÉ", "\r\u0089\u0083úÏ©ëÊ"), 0, false) + Decode("Ô", "cÈÝêÒ");
                            break;
                        case 2:
                            description = description + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("òÄÙÞ®\u00A0¾²ð·\u0089\u0090\u008Fp{uy}@\u0002`_\"'!2", ""), 0, false) + Decode("R", "");
                            break;
                        case 3:
                            description = description + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "lÉÑÅ\u0003"), 0, false) + Decode("£", "¯H\u009BïÉ|ì");
                            break;
                        case 4:
                            description = description + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("GsLMC_S!e\0<\u0003\u0012\u001C\u0007\u0019íéô¶ÙÉØÆÏª", ""), 0, false) + Decode("[", "\u009DÅj\u00AD¤¼\u009Bâ/");
                            break;
                        case -1:
                            description = description + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false) + Decode("î", ":\u008CV±\u0089Þ");
                            break;
                    }
                    // The weekday name comes from start, not from Days.
                    description += start.Date.DayOfWeek.ToString();
                }
            }
            else if (Frequency == RecurrenceFrequency.Yearly)
            {
                if (Interval == 1)
                {
                    // every year
                    description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("«╕▓▒╞╜1%┐▀\\й╫┌ы(olnь", "rjку▀╝"), 0, false);
                }
                else
                {
                    // every N years
                    description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¹\u009D\u0096ffxvz\u0008\u007FQX7;\"20\u0006\t]#äéýúäðÂßÜ\u0089©º°®\u0095\u008B\u009D", "дох╧єФGzo:/"), new string[] { Interval.ToString() });
                }
                // Shows start's full month name and day through the {0:MMMM d} format, using the
                // current culture.
                description = description + Decode("Ø", "ÜÚ@\u0001qµ")
                    + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("4\u000E\u0003\u0010\u0010êäô¶ÍÃÎÁÉ°¬¾´»Ë£\u009D", "ХаД∙N&have xdh"), 0, false)
                    + Decode("\u00A0", "Õ9\u0097Ù¡Gx\u00A0") + string.Format("{0:MMMM d}", start.Date);
            }
            if (EndType == RecurrenceEndType.Count)
            {
                // Count is shown as stored, which reflects any earlier ReduceCount.
                description = description + Decode("P£", "ÙÓäéÎ") + string.Format("{0}", Count) +
                    Decode("Î", "Òm\u001C\u0092î\\ÇÙU;") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("BIG<7!/>\0Э%.Q ", "bEaG!4\"wÙ\u0002?[èI"), 0, false);
            }
            else if (EndType == RecurrenceEndType.Until)
            {
                // Until is converted to local time before formatting, so the shown date follows
                // the machine's time zone.
                description = description + Decode("5\0", "ХаД∙NжjйВ") +
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u00A0\u0092no}qqC\u0003f^!<\"%;\u000B\u000F\u0016TÔæûÿñ", "I²\u0016âÉ\u008EÈV"), 0, false) +
                    Decode("û", "·a\rµ/ÛjÚ") + string.Format("{0:MMM d, yyyy}", Until.Value.ToLocalTime());
            }

            return description;
        }
        /// <summary>
        /// Maps a two-character day code to a DayOfWeek by exact, case-sensitive comparison. Any
        /// other input throws, and Parse catches that and records an error.
        /// </summary>
        public static System.DayOfWeek ParseDayOfWeek(string day)
        {
            if (day == Decode("yd", "u¿U\u009F=#\u000B%"))
            {
                return System.DayOfWeek.Sunday;
            }
            else if (day == Decode("´N", "ÙXZmÀÈ"))
            {
                return System.DayOfWeek.Monday;
            }
            else if (day == Decode("àî", "⌡╩▀▐τ2юn"))
            {
                return System.DayOfWeek.Tuesday;
            }
            else if (day == Decode("¶\u00AD", "Aвж╞у├qBюР"))
            {
                return System.DayOfWeek.Wednesday;
            }
            else if (day == Decode("¯K", "]ñï¼["))
            {
                return System.DayOfWeek.Thursday;
            }
            else if (day == Decode("©¤", "zØ¹â³\u00A0"))
            {
                return System.DayOfWeek.Friday;
            }
            else if (day == Decode("<7", "\u0013°åÅÆ\u001B¦í]Î"))
            {
                return System.DayOfWeek.Saturday;
            }
            else
            {
                throw new Exception(Decode("ёДўЗi╣шуxЛо#^&Lu9\bзд╚─╘╘Яи2YнЁКц╤╤;d╥両█╓╒▐в█ы▀╤щ√@3]R╙▓╝╒╘░р", "EÑT\u0007L¼ÍgÖiÞV"));
            }
        }
        /// <summary>
        /// Runs as an iterator, so nothing executes until the result is enumerated, and the weekly
        /// branch may change Days at that point. Candidates start at item's local start. Each one
        /// that overlaps the window yields a copy from CalendarEvent.CreateNew with its running
        /// index. The window bounds and Until are converted to local time before comparison.
        /// </summary>
        public System.Collections.Generic.IEnumerable<CalendarEvent> GetOccurrences(CalendarEvent item, System.DateTime from, System.DateTime to)
        {
            // A non-repeating rule yields the event once, with index 0, whether or not it falls
            // inside the window.
            if (Frequency == RecurrenceFrequency.None)
            {
                yield return CalendarEvent.CreateNew(item, item.LocalStartDateTime, 0);
                yield break;
            }

            var index = 0;
            var current = item.LocalStartDateTime;
            // Every candidate keeps the original event's length, which the overlap test below
            // uses.
            var duration = item.EndDateTime - item.StartDateTime;
            // Continues while the end condition allows another candidate and the candidate starts
            // before to. Never stops only at to. Count limits candidates counted from the first
            // start, including those before from.
            while ((EndType == RecurrenceEndType.Never || (EndType == RecurrenceEndType.Count && index < Count)
                || (EndType == RecurrenceEndType.Until && current.Date <= Until.Value.ToLocalTime()))
                && current < to.ToLocalTime())
            {
                // Yields the candidate if it ends at or after from, so an occurrence that started
                // before the window but is still running is included.
                if (current + duration >= from.ToLocalTime())
                {
                    CalendarEvent occurrence = CalendarEvent.CreateNew(item, current, index);
                    yield return occurrence;
                }
                // Advances for every candidate, yielded or not, so the index is always the
                // position counted from the first start.
                index++;
                switch (Frequency)
                {
                    case RecurrenceFrequency.Daily:
                        current = current.AddDays(Interval);
                        break;
                    case RecurrenceFrequency.Weekly:
                        // A weekly rule with no days repeats on the start's weekday. That day is
                        // added to the rule's own Days set.
                        if (Days.Count == 0)
                        {
                            Days.Add(current.DayOfWeek);
                        }
                        // Steps one day at a time to the next listed weekday, and on reaching
                        // Sunday jumps (Interval − 1) whole weeks, so weeks run Sunday to
                        // Saturday. For example, with Interval 2 and Days {Monday} from a Monday:
                        // Tuesday to Saturday miss, Sunday jumps 7 days to the next Sunday, and
                        // the following Monday, 14 days after the start, is returned.
                        while (true)
                        {
                            current = current.AddDays(1);
                            var day = current.DayOfWeek;
                            if (day == System.DayOfWeek.Sunday)
                            {
                                current = current.AddDays((Interval - 1) * 7);
                            }
                            if (Days.Contains(day))
                            {
                                break;
                            }
                        }
                        break;
                    case RecurrenceFrequency.Monthly:
                        if (MonthlyMode == MonthlyRecurrenceType.DayOfMonth)
                        {
                            // AddMonths keeps the day number but clamps it to the target month's
                            // last day when that month is shorter. For example, the 31st plus one
                            // month into a 30-day month gives the 30th, and the next step starts
                            // from there.
                            current = current.AddMonths(Interval);
                        }
                        else
                        {
                            var next = current.AddMonths(Interval);
                            // For weeks 1 to 4, starts on the 1st of the target month at current's
                            // hour and minute, dropping seconds. It walks forward to the first
                            // listed weekday, then adds whole weeks. For example, WeekOfMonth 3
                            // with Tuesday gives the first Tuesday plus 14 days, which is the
                            // third Tuesday.
                            if (WeekOfMonth > 0 && WeekOfMonth < 5)
                            {
                                current = new DateTime(next.Year, next.Month, 1,
                                    current.Hour, current.Minute, 0);
                                while (true)
                                {
                                    if (Days.Contains(current.DayOfWeek))
                                    {
                                        break;
                                    }
                                    current = current.AddDays(1);
                                }
                                current = current.AddDays((WeekOfMonth - 1) * 7);
                            }
                            else
                            {
                                // Any other week value, including -1 and an unset 0, starts on the
                                // month's last day and walks back to the last listed weekday.
                                current = new DateTime(next.Year, next.Month,
                                    System.DateTime.DaysInMonth(next.Year, next.Month),
                                    current.Hour, current.Minute, 0);
                                while (true)
                                {
                                    if (Days.Contains(current.DayOfWeek))
                                    {
                                        break;
                                    }
                                    current = current.AddDays(-1);
                                }
                            }
                        }
                        break;
                    case RecurrenceFrequency.Yearly:
                        // AddYears moves a leap day to the last day of February in years without
                        // one.
                        current = current.AddYears(Interval);
                        break;

                }
            }
        }
        /// <summary>
        /// Reads an eight-field ';'-separated record into this rule, which must already have a
        /// Frequency other than None. Fields 0, 6 and 7 are not read. On failure it logs, sets
        /// Frequency to None and returns early without setting ErrorMessage. Fields already applied
        /// stay set.
        /// </summary>
        public void ParseLegacy(string value)
        {
            if (Frequency == RecurrenceFrequency.None)
            {
                return;
            }
            var fields = value.Split(new char[] { ';' });
            if (fields.Count() != 8)
            {
                Logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("îÛÎ®\u00AD¾ðªÅ\u0098\u0081\u009Blz|vj@\u000CqH !!n}\u0016\u000E\u0011\u000CòõëûÿÆ\u008AÂÌÍ¯£³õ", ""), System.Array.Empty<object>()));
                Frequency = RecurrenceFrequency.None;
                return;
            }
            // Field 1 can only switch the end condition to Never; a count in field 5 later
            // overrides it.
            if (fields[1] == Decode("M22+", "ÏÞ\u00ADÜé¾ë\u000B\u009A\u008AÔ\u0097¬"))
            {
                EndType = RecurrenceEndType.Never;
            }
            // Unless field 2 equals a fixed constant, each of its characters must be a digit from
            // 1 to 7. Each digit maps to a DayOfWeek by subtracting one, so 1 is Sunday and 7 is
            // Saturday. Days added before an invalid character stay in Days.
            if (fields[2] != Decode("}oMD", "µÑÔ¶\u0083\u0016-Üs3§"))
            {
                foreach (char dayChar in fields[2])
                {
                    int dayNumber;
                    if (!int.TryParse(dayChar.ToString(), out dayNumber) || dayNumber < 1 || dayNumber > 7)
                    {
                        Logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "") + fields[2], System.Array.Empty<object>()));
                        Frequency = RecurrenceFrequency.None;
                        return;
                    }
                    Days.Add((System.DayOfWeek)(dayNumber - 1));
                }
            }
            // Field 3 equal to a fixed constant selects weekday-of-month; any other value selects
            // day-of-month. WeekOfMonth is never set here, so GetOccurrences treats an unset 0 as
            // the last weekday of the month.
            MonthlyMode = fields[3] == Decode("", "æù>\"04\u008B¤®\u001E") ? MonthlyRecurrenceType.WeekdayOfMonth : MonthlyRecurrenceType.DayOfMonth;
            // The interval must parse as a whole number of at least 1. It goes through the
            // Interval setter, so 1 is stored as null.
            if (fields[4] != Decode("ф▌ш▐Ц\u008dя▀▒ь╧Н", "®v\u0002¼\u008Fò-"))
            {
                int interval;
                if (!int.TryParse(fields[4], out interval) || interval < 1)
                {
                    Logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("ýª¹¿¾\u008FÏ\u009BÖ\u0089wm}iMI[S\u001D\u0006930\u000E_N\u0007\u0019àÿãêúÈÎÑ\u009B±½¢¾°\u0082ÂÓ¨gjeel@BP_a!!\"8\u0016\u001D\u0013\u0015\u00A0îýµõÍÜÐÔÖ¢÷ô", "ёZS┼│ ї╢Ъ") + fields[4], System.Array.Empty<object>()));
                    Frequency = RecurrenceFrequency.None;
                    return;
                }
                Interval = interval;
            }
            // A valid count also switches EndType to Count, overriding field 1.
            if (fields[5] != Decode("\u001F\r\u0013ê", ""))
            {
                int count;
                if (!int.TryParse(fields[5], out count) || count < 1)
                {
                    Logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("ÃèûùøÍ\u008DÅ\u0098Ë´¬º¨\u008E\u0088\u0084\u0092ÞD\u007FurL\u0011\u0010E[&9!(\u0004\u0006\u000C\u0013]÷ÿàðÎÀ\u0080\u0095ò¶§³½\u00ADÆ\u0082\u0092ÛlirmmCCW^1i9$~\u000C\u0002\u0005\u001Bíáë¬½", "e╟ЖнCБ┐ш\u0096н") + fields[5], System.Array.Empty<object>()));
                    Frequency = RecurrenceFrequency.None;
                    return;
                }
                Count = count;
                EndType = RecurrenceEndType.Count;
            }
            // With no days given, weekday-of-month falls back to StartDateTime's weekday.
            if (MonthlyMode == MonthlyRecurrenceType.WeekdayOfMonth && Days.Count == 0)
            {
                Days.Add(StartDateTime.DayOfWeek);
            }
        }
    }
}
