/*
 * Shows a date range, by default one month back through tomorrow, and a label with how many
 * calendar events the current provider returns for that range. The count is recomputed at
 * construction and whenever either picker changes. OK fetches the events for the chosen range
 * again and, if there are any, imports them on a background task. That task reports progress and a
 * final summary through the notifier, while the dialog closes at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
public class CalendarImportDialog : ButtonDialog
{
private readonly Canvas canvas;

private readonly VBox contentBox;
private readonly _____x_____xxx__x__x_xx_ startDatePicker;
private readonly _____x_____xxx__x__x_xx_ endDatePicker;
private readonly _x_x__xxxx_x_xx_xx_x____ countLabel;
public CalendarImportDialog()
{
AddCancelButton();

SetupOkButton(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("¨\u0084\u008Cth`;XFFTLZ", "oI\u0083®Í&[\u0094¦òÌ©ìí"), 0, false), ImportEvents);

contentBox = new VBox();
var headerLabel = new _x_x__xxxx_x_xx_xx_x____(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("ª\u009C\u009Dhdu7dBBPH&\u000F'=1\u0012\u001EZ3çèôòì", "ÓiâÎ:ör\u0016"), 0, false));
headerLabel.MarginTop = 10;
headerLabel.MarginLeft = 10;
contentBox.PackStart(headerLabel);

var dateRow = new HBox();

var today = DateTime.Today;

startDatePicker = new _____x_____xxx__x__x_xx_();
startDatePicker.WidthRequest = 75;
// Start defaults to one month before today and end to the day after today, so the default range
// covers today.
startDatePicker._xx_x_xx__x_x__xx__xxx_ = today.AddMonths(-1);
startDatePicker.Changed += OnDateChanged;

endDatePicker = new _____x_____xxx__x__x_xx_();
endDatePicker.WidthRequest = 75;
endDatePicker._xx_x_xx__x_x__xx__xxx_ = today + TimeSpan.FromDays(1);
endDatePicker.Changed += OnDateChanged;

dateRow.PackStart(startDatePicker);
dateRow.PackStart(new _x_x__xxxx_x_xx_xx_x____(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("", "¤x\u0091¬3¼Â#"), 0, false)));
dateRow.PackStart(endDatePicker);

dateRow.MarginLeft = 20;
dateRow.MarginTop = 10;
contentBox.PackStart(dateRow);

countLabel = new _x_x__xxxx_x_xx_xx_x____("");
countLabel.MarginTop = 10;
countLabel.MarginLeft = 10;
contentBox.PackStart(countLabel);

canvas = new Canvas();
canvas.AddChild(contentBox);
canvas.BoundsChanged += OnCanvasBoundsChanged;

Height = 170;
Width = 300;
Content = canvas;
Title = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("", "Ö¯]húMU|Ö"), 0, false);
UpdateEventCount();
}

private void OnDateChanged(object sender, EventArgs e)
{
UpdateEventCount();
}

private static string Unscramble(string text, string key)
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
/// Counts each non-recurring event once and each recurring series once, keyed by RecurringEventId.
/// No provider or any fetch error gives 0. For example, 3 single events plus 4 occurrences of one
/// series and 2 of another give 3 + 2 = 5.
/// </summary>
private int CountEvents(DateTime from, DateTime to)
{
var provider = __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x;

if (provider is null)
{
return 0;
}

var recurringEvents = new List<_x__xx_x_x__xx_xxxx>();

var result = provider.___xxxx_x__xx_x_xxx__x(from, to, true);
if (result.HasAnyErrors())
{
return 0;
}

foreach (var calendarEvent in result.CalendarEvents)
{
if (calendarEvent.HasRecurrence && !recurringEvents.Any(x => x.RecurringEventId == calendarEvent.RecurringEventId))
{
recurringEvents.Add(calendarEvent);
}
}

// This overwrites result.CalendarEvents with only the non-recurring events, and the sum adds one
// per distinct series to those.
result.CalendarEvents = result.CalendarEvents.Where(x => !x.HasRecurrence).ToList();
return result.CalendarEvents.Count + recurringEvents.Count;
}

private void UpdateEventCount()
{
int recordCount = 0;
// With no provider, the label shows 0 without calling CountEvents.
if (!(__x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x is null))
{
recordCount = CountEvents(startDatePicker._xx_x_xx__x_x__xx__xxx_, endDatePicker._xx_x_xx__x_x__xx__xxx_);
}

countLabel.Text = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("6\u0010áëáò²çÏÝÝË£\u0088¢¾\u008C\u009D\u0083Ù»phzoQo_BP!", ""), new string[] { recordCount.ToString(Unscramble("\u0096ï", "")) });
}

/// <summary>
/// Fetches the events again with the current picker dates instead of reusing the shown count. With
/// no provider, a failed fetch or an empty result, nothing is imported and the dialog just closes.
/// </summary>
private void ImportEvents()
{
var provider = __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x;
if (!(provider is null))
{
var result = provider.___xxxx_x__xx_x_xxx__x(startDatePicker._xx_x_xx__x_x__xx__xxx_, endDatePicker._xx_x_xx__x_x__xx__xxx_, true);
int importedCount = 0;

if (result.Succeeded() && result.CalendarEvents.Count > 0)
{
// The task is handed to EnableExceptionLogging and not awaited, so Close below runs while the
// import is still going.
__x__x_x___xxxx__x_xx__.EnableExceptionLogging(Task.Run(() =>
{
// The Guid obtained here is passed back in the last call of the task, so the two calls bracket the
// whole import.
Guid batchId = _xxxxx_____x_xxxx___x.__x__x__xxxx__xxx_x___x_._x_xx_xx__x__xxx___x__(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("", "¤\u0095[\u000EhçÞâ"), 0, false));
var notifier = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__;
// A progress entry starts in the Running state and is sent to the notifier before any event is
// imported.
var progress = _x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("", "ÌrÕÁBy½#÷"), 0, false), provider.____x_xxxx_____xxx_xxxx_, provider._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_, _x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Running, _x_x___xxxx__xx____xx_x_.Progress);
notifier._xxx______xxx_____xxxxx_(progress);

// The callback stores each reported count in the same progress entry and sends it again, so the
// notifier gets running updates.
var importResult = provider._x_x__x_xxx______xxxx(result.CalendarEvents, count =>
{
progress.___xx___x__xxx_x___xx_x = count;
_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
});

progress.____x_x__x_x_xx_x_xxx_x = _x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Completed;
notifier._xxx______xxx_____xxxxx_(progress);

// Errors show a message but do not end the task; the success summary below is still posted with
// importResult.Item as the count.
if (importResult.HasAnyErrors())
{
_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("ÜöÇÁÛÜì\u008Dµ»»\u0091\u0089¶\u008Cggdd0qEGV$", ""), 0, false), _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("ðÒ£¥¿°ð¡\u0089\u009F\u009FvlUa{KX@\u0014\u0014&$82\u0013\u00057\u000Bòèü", "¹fW=2»Ê\u008D"), 0, false));
}

importedCount = importResult.Item;
__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x.__xx_xxxx_xx__xxxx___x__();

_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(_x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("", "qTS\u0003~à\u008Cßa/\u000CL%6Ä"), new string[] { importedCount.ToString(Unscramble("\u0094Ñ", "£\u00895x¸I")) }), provider.____x_xxxx_____xxx_xxxx_, provider._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_, _x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Succeeded, _x_x___xxxx__xx____xx_x_.None));

_xxxxx_____x_xxxx___x.__x__x__xxxx__xxx_x___x_._x_x__x__xx__xxx_x_xx_xx(batchId);
}));
}
}

Close();
}

private void OnCanvasBoundsChanged(object sender, EventArgs e)
{
// Keeps contentBox sized to the whole canvas whenever the canvas bounds change.
canvas.SetChildBounds(contentBox, canvas.Bounds);
}
}
}
