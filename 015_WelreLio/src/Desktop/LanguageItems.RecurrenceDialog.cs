/*
 * Declares the translatable texts of the recurrence dialog as static fields of the partial
 * LanguageItems class, each tagged with the RC context and given English text. The dialog passes
 * them to CoreApi.Translate for its labels, weekday boxes, radio buttons and frequency items.
 * Short labels carry English only. The longer sentence templates also carry French, simplified and
 * traditional Chinese, Polish, Russian and Spanish versions, and contain brace-delimited
 * placeholders such as {DAY_NTH} and {DAYS}.
 */
namespace WelreLio.Desktop
{
  public partial class LanguageItems
  {
    /// <summary>
    /// The dialog appends ":" to these header labels, so the texts themselves end without one.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_RecurrenceIs = new EmptyText { Context = RC, English = "Recurrence is" };
    public static ITranslatableText RecurrenceDialog_Frequency = new EmptyText { Context = RC, English = "Frequency" };
    public static ITranslatableText RecurrenceDialog_On = new EmptyText { Context = RC, English = "On" };
    public static ITranslatableText RecurrenceDialog_End = new EmptyText { Context = RC, English = "End" };
    public static ITranslatableText RecurrenceDialog_Day = new EmptyText { Context = RC, English = "Day" };
    public static ITranslatableText RecurrenceDialog_Until = new EmptyText { Context = RC, English = "Until" };

    /// <summary>
    /// Item texts of the frequency combo box, one for each Freq value added there.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_Freq_None = new EmptyText { Context = RC, English = "Does not repeat" };
    public static ITranslatableText RecurrenceDialog_Freq_Daily = new EmptyText { Context = RC, English = "Daily" };
    public static ITranslatableText RecurrenceDialog_Freq_Weekly = new EmptyText { Context = RC, English = "Weekly" };
    public static ITranslatableText RecurrenceDialog_Freq_Monthly = new EmptyText { Context = RC, English = "Monthly" };
    public static ITranslatableText RecurrenceDialog_Freq_Yearly = new EmptyText { Context = RC, English = "Yearly" };

    /// <summary>
    /// Unit shown after the interval combo box; SetRecurDialog picks one according to the
    /// frequency.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_Days = new EmptyText { Context = RC, English = "day(s)" };
    public static ITranslatableText RecurrenceDialog_Weeks = new EmptyText { Context = RC, English = "week(s)" };
    public static ITranslatableText RecurrenceDialog_Months = new EmptyText { Context = RC, English = "month(s)" };
    public static ITranslatableText RecurrenceDialog_Years = new EmptyText { Context = RC, English = "year(s)" };

    public static ITranslatableText RecurrenceDialog_End_Never = new EmptyText { Context = RC, English = "never" };
    public static ITranslatableText RecurrenceDialog_End_DateCount = new EmptyText { Context = RC, English = "after {#} time(s)" };
    /// <summary>
    /// Label of the end-date radio, which sits before the date picker.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_End_DateEnd = new EmptyText { Context = RC, English = "on {#}" };

    /// <summary>
    /// The dialog shows the count phrase as three widgets: this radio label, the number entry, then
    /// RecurrenceDialog_End_DateCountTimes.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_End_DateCountWord = new EmptyText { Context = RC, English = "after {#}" };
    public static ITranslatableText RecurrenceDialog_End_DateCountTimes = new EmptyText { Context = RC, English = "time(s)" };

    /// <summary>
    /// Labels of the two monthly radios, tagged Date and NthWeekday.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_Day_PerDate = new EmptyText { Context = RC, English = "on date" };
    public static ITranslatableText RecurrenceDialog_Day_PerWord = new EmptyText { Context = RC, English = "on day of week" };

    /// <summary>
    /// Three-letter labels of the weekday check boxes. The dialog packs them Sunday first, whatever
    /// order they are declared in here.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_Freq_Day_Monday = new EmptyText { Context = RC, English = "Mon" };
    public static ITranslatableText RecurrenceDialog_Freq_Day_Tuesday = new EmptyText { Context = RC, English = "Tue" };
    public static ITranslatableText RecurrenceDialog_Freq_Day_Wednesday = new EmptyText { Context = RC, English = "Wed" };
    public static ITranslatableText RecurrenceDialog_Freq_Day_Thursday = new EmptyText { Context = RC, English = "Thu" };
    public static ITranslatableText RecurrenceDialog_Freq_Day_Friday = new EmptyText { Context = RC, English = "Fri" };
    public static ITranslatableText RecurrenceDialog_Freq_Day_Saturday = new EmptyText { Context = RC, English = "Sat" };
    public static ITranslatableText RecurrenceDialog_Freq_Day_Sunday = new EmptyText { Context = RC, English = "Sun" };

    /// <summary>
    /// Has no English text of its own; its Alias is set to RecurrenceDialog_DayMonth.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_DayMonthDisableAll = new AliasText { Context = RC, Alias = RecurrenceDialog_DayMonth };
    /// <summary>
    /// Takes three placeholders, the selected weekday, its ordinal and the resulting date, and each
    /// translation keeps the same three names as the English text.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_DayMonth = new EmptyText
    {
      Context = RC,
      English = @"The {DAY_OF_WEEK_SELECTED} next month is the {DAY_NTH} day of the month, which is {DAY_DATE}.",
      French = @"Le prochain {DAY_OF_WEEK_SELECTED} du prochain mois est le {DAY_NTH}, soit le {DAY_DATE}.",
      ChineseSimplified = @"预约日期是{DAY_OF_WEEK_SELECTED}， 是下个月的第{DAY_NTH}天， 就是每个月{DAY_DATE}号。",
      ChineseTraditional = @"預約日期是{DAY_OF_WEEK_SELECTED}， 是下個月的第{DAY_NTH}天， 就是每個月{DAY_DATE}號。",
      Polish = @"{DAY_OF_WEEK_SELECTED} następnego miesiąca to {DAY_NTH} dzień miesiąca, a to {DAY_DATE}.",
      Russian = @"Следующий месяц {DAY_OF_WEEK_SELECTED} будет {DAY_NTH} днем ​​месяца, который будет {DAY_DATE}.",
      Spanish = @"El próximo mes {DAY_OF_WEEK_SELECTED} es el {DAY_NTH} día del mes, que es {DAY_DATE}.",
    };

    /// <summary>
    /// Takes two placeholders, {DAY_NTH} and {DAY_DATE}, in every language given.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_MonthlyOn = new EmptyText
    {
      Context = RC,
      English = @"On the {DAY_NTH} next month, which is the {DAY_DATE}.",
      French = @"Le {DAY_NTH} du prochain mois, soit le {DAY_DATE}.",
      ChineseSimplified = @"预约日期是下个月的第{DAY_NTH}天， 就是每个月{DAY_DATE}号。",
      ChineseTraditional = @"預約日期是下個月的第{DAY_NTH}天， 就是每個月{DAY_DATE}號。",
      Polish = @"W następnym miesiącu {DAY_NTH} który jest {DAY_DATE}.",
      Russian = @"Во {DAY_NTH} следующего месяца, который будет {DAY_DATE}.",
      Spanish = @"El siguiente mes {DAY_NTH}, que es el {DAY_DATE}.",
    };

    /// <summary>
    /// This text and RecurrenceDialog_YearlyOnLastDayFormat provide no Chinese versions, unlike the
    /// other templates.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_WeeksFormat = new EmptyText
    {
      Context = RC,
      English = @"weeks on {DAYS}",
      French = @"semaines chaque {DAYS}",
      Polish = @"tygodni w {DAYS}",
      Russian = @"{DAYS} в неделю",
      Spanish = @"semanas en {DAYS}",
    };

    /// <summary>
    /// Takes a single placeholder, {DAY_MONTH}, which each translation places differently within
    /// its sentence.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_YearlyOnFormat = new EmptyText
    {
      Context = RC,
      English = @"On {DAY_MONTH} each year",
      French = @"Chaque année, le {DAY_MONTH}",
      ChineseSimplified = @"每年{DAY_MONTH}号",
      ChineseTraditional = @"每年{DAY_MONTH}號",
      Polish = @"w {DAY_MONTH} roku",
      Russian = @"На {DAY_MONTH} каждый год",
      Spanish = @"El {DAY_MONTH} de cada año",
    };

    /// <summary>
    /// Takes two placeholders, {LAST_DAY} and {LAST_DAY_MONTH}. The Chinese versions put them in
    /// the opposite order, so a translation must keep both names rather than their position.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_YearlyLastDayFormat = new EmptyText
    {
      Context = RC,
      English = @"The last next year, which is the {LAST_DAY} of {LAST_DAY_MONTH}",
      French = @"Le dernier du prochain année, c'est à dire le {LAST_DAY} de {LAST_DAY_MONTH} de l'an prochain",
      ChineseSimplified = @"明年{LAST_DAY_MONTH}的最后一天就是{LAST_DAY}",
      ChineseTraditional = @"明年{LAST_DAY_MONTH}的最後一天就是{LAST_DAY}",
      Polish = @"ostatni przyszłym roku, to {LAST_DAY} w {LAST_DAY_MONTH}",
      Russian = @"Последнее следующего года будет {LAST_DAY} {LAST_DAY_MONTH}",
      Spanish = @"El último próximo año, el {LAST_DAY} de {LAST_DAY_MONTH}",
    };

    /// <summary>
    /// Takes only {LAST_DAY_MONTH}, the same month placeholder used by
    /// RecurrenceDialog_YearlyLastDayFormat.
    /// </summary>
    public static ITranslatableText RecurrenceDialog_YearlyOnLastDayFormat = new EmptyText
    {
      Context = RC,
      English = @"On the last day of {LAST_DAY_MONTH} each year",
      French = @"Chaque année, le dernier jour de {LAST_DAY_MONTH}",
      Polish = @"w ostatnim dniu {LAST_DAY_MONTH} roku",
      Russian = @"В последний день {LAST_DAY_MONTH} каждый год",
      Spanish = @"El último día de {LAST_DAY_MONTH} de cada año",
    };
  }
}
