/*
 * Lets the user choose which calendar from their linked calendar accounts is tied to the current
 * thought, or clear that link. A background task loads the accounts and the current link, then the
 * list is rebuilt on the UI thread with row 0 as a "no calendar" choice. Each selection change is
 * confirmed in a dialog and then linked or unlinked in the background. `_selectedRow` always holds
 * the row that matches the stored link, and the list reverts to it whenever the user cancels or
 * the service fails.
 */
using WelreLio.Business;
using WelreLio.Business.Integrations;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Integrations.Google.Calendar;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.XwtUi.UserControls;

public class ChangeCalendarUserControl : BaseWindow
{
    /// <summary>
    /// Holds the account authorization and calendar ids that a list row needs to be linked; row 0
    /// has no entry.
    /// </summary>
    struct CalendarEntry
    {
        public Guid AuthorizationId;
        public string CalendarId;
    }

    /// <summary>
    /// Built once at type initialization by passing the name through Decrypt.
    /// </summary>
    private static readonly ILogger Logger =
        LogManager.GetLogger(Decrypt(
            "cV \u000E!;\u0008\u0006A2\u0018÷àæöÐ\u0089éÚÓ¤¦´\u009B¾\u008A\u0088\u009A\u009FbxB}kRDZ\\1\r962\n\u000B",
            "\u009D´e\u007F7àEÔ\u008CéÂd¯Ç½$"));

    /// <summary>
    /// XORs each character with (seed + i*7) % 255, where seed is the sum of the first four key
    /// characters truncated to a char. For example, character 2 is XORed with (seed + 14) % 255.
    /// The key must have at least four characters. Applying the same key twice gives back the
    /// input.
    /// </summary>
    private static string Decrypt(string text, string key)
    {
        char seed = (char)(key[0] + key[1] +
                           key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0, length = chars.Length;
             i < length;
             i++)
            chars[i] = (char)(chars[i] ^
                              (seed +
                               i * 7) % 255);

        return new string(chars);
    }

    private Button _addAccountButton;
    private ListView _calendarList;
    private ListStore _calendarStore;
    private Label _descriptionLabel;
    private DataField<string> _nameField = new();

    /// <summary>
    /// BuildUi must come first because RefreshCalendars fills the widgets it creates.
    /// `_linkService` must be set before RefreshCalendars runs.
    /// </summary>
    public
        ChangeCalendarUserControl(ThoughtContext context)
    {
        _context = context;
        BuildUi();
        _linkService =
            AppServices.Integrations.GetLinkIntegrationService(context
                .Brain);
        RefreshCalendars();
        // Reloads the list whenever the application regains focus, so accounts authorized
        // elsewhere show up.
        Application.Activated += OnApplicationActivated;
    }

    private ILinkIntegrationService _linkService;

    /// <summary>
    /// The row that matches the stored link; 0 means no calendar. It changes only after a link or
    /// unlink succeeds.
    /// </summary>
    private int _selectedRow;

    private ThoughtContext _context;

    /// <summary>
    /// Maps store row indexes to their entries; it is rebuilt together with the store on each
    /// refresh.
    /// </summary>
    private Dictionary<int, CalendarEntry> _calendarEntries =
        new Dictionary<int, CalendarEntry>();

    private void OnApplicationActivated(object sender, EventArgs e)
    {
        RefreshCalendars();
    }

    /// <summary>
    /// Unsubscribes from the application-wide event so a disposed window is no longer refreshed or
    /// kept alive by it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        Application.Activated -= OnApplicationActivated;
        base.Dispose(disposing);
    }

    private void BuildUi()
    {
        Title = Localizer.GetText(
            Decrypt("ôÞß©£´ô¦\u0087\u0080\u0091\u0091`OrvDFKWO\u0017.&-\t\t\t\u0006R×ãåôú",
                "Øð¤Ë¿T))#/(\"<=ñïëèû:=\"\r\u001A@78&4 <VhwpªÃÍÝÌ×ÐÂ½ÏæÏ"), 0, false);
        Padding = 0;
        var mainVBox = new VBox();
        Content = mainVBox;
        var contentVBox = new VBox();
        contentVBox.Margin = 15;
        mainVBox.PackStart(contentVBox);
        _descriptionLabel = new TextLabel(
            Localizer.GetText(
                Decrypt("\u0099\u008D\u008A\u009E\u0096f&HyrCGWz!++;8\u0002\u0018\"\u001D\u000BòäúüÑ\u0087üØß¡¥½½",
                    "ÉëîÌ®\u0098ÐìëÏ÷å´Ïç²"), 0, false));
        _descriptionLabel.Wrap = WrapMode.Word;
        contentVBox.PackStart(_descriptionLabel);
        _calendarList = new();
        _calendarList.SelectionMode = SelectionMode.None;
        _calendarList.SelectionChanged += OnSelectionChanged;
        _calendarList.WidthRequest = 400;
        _calendarList.HeightRequest = 260;
        // The store has a single text column, which is shown as the only list column.
        _calendarStore = new(_nameField);
        _calendarList.DataSource = _calendarStore;
        _calendarList.Columns.Add(
            Decrypt("=\u001Bìí", "¦\u0010½þ¢l\u0082&KzËÜ^Í\u0088"), _nameField);
        _calendarList.HeadersVisible = false;
        contentVBox.PackStart(_calendarList, true);
        _calendarList.SetFocus();
        _addAccountButton =
            new ActionButton(Localizer.GetText(
                Decrypt("", ""), 0, false));
        contentVBox.PackStart(_addAccountButton);
        // Refreshes after authorizing so the new account's calendars appear.
        _addAccountButton.Clicked += (sender, args) =>
        {
            IntegrationAuthorizer authorizer =
                new IntegrationAuthorizer(_context.Brain);
            authorizer.Authorize(
                IntegrationType.GoogleCalendar);
            RefreshCalendars();
        };
    }

    /// <summary>
    /// Runs the service calls off the UI thread, then marshals the result back with
    /// Application.Invoke before touching any widget. Exceptions from the task are only logged.
    /// </summary>
    private void RefreshCalendars()
    {
        TaskUtils.EnableExceptionLogging(Task.Run(() =>
        {
            var accounts =
                _linkService.GetGoogleCalendarAccounts();

            // The current link is read before the error check, so it is fetched even when loading
            // the accounts failed.
            var calendarId = _linkService.GetCalendarLink(
                                            _context
                                                .ThoughtId).CalendarId;
            Application.Invoke(() =>
            {
                // On failure it shows a message, logs only the first error and returns, leaving
                // the previous list as it was.
                if (((IServiceResult<ServiceResult<List<GoogleCalendarAccount>>>)accounts).HasErrors())
                {
                    AppServices.Dialogs.ShowMessage(
                        Localizer.GetText(
                            Decrypt("",
                                "3\u0096PÆ"), 0, false),
                        Localizer.GetText(
                            Decrypt(
                                "\u0093ü\u0080äÈÎýÙýÃ¥úþ\u0019pog\u007fO43!\u001C3G%0$4", "\u009BÒú°\u00AD¤¸\u000F"), 0, false),
                        new[]
                            { Localizer.GetText(
                                Decrypt(
                                    "²Áýû\u0096ÆÅ\u009B\t", "3Ü·göú´ºØ8$a"), 0, false) });
                    Logger.Error(
                        LogMessage.Format(
                            Decrypt(
                                "äÁÀÐ§¤ö¬ÿ\u0081\u0088\u0080Û`k}}qBLFHb%9$*KL!\u001Fàûàø§\u0084",
                                "\u0091{ÓÆ\u0087Ú\u0002e¼mýÝæ") +
                            ((IServiceResult<ServiceResult<List<GoogleCalendarAccount>>>)accounts).Errors[0],
                            Array.Empty<object>()), 100);
                    return;
                }

                _calendarStore.Clear();
                _calendarEntries.Clear();
                bool hasCalendars = false;
                // Row 0 is the "no calendar" placeholder and gets no `_calendarEntries` entry,
                // which is why OnSelectionChanged treats row 0 as unlink.
                _calendarStore.SetValue(_calendarStore.AddRow(),
                    _nameField,
                    Localizer.GetText(
                        Decrypt(
                            "]IFBZ[m\r>78\n\u00087\u001Aîìþóÿ×ÿÖÎµ¡¡±®Ê¥\u009Dªxfl~oKE[C!3':2",
                            "+\u0080ß\u008D"), 0,
                        false));
                // Falls back to the placeholder when no calendar matches the stored link.
                _selectedRow = 0;
                foreach (GoogleCalendarAccount account in accounts.Item)
                {
                    string emailAddress = account.EmailAddress;
                    foreach (GoogleCalendar calendar in account.Calendars)
                    {
                        int row = _calendarStore.AddRow();
                        _calendarStore.SetValue(row,
                            _nameField, calendar.Summary +
                                        Decrypt("àï", "<Ð\u0006\u00ADÏÊ¨ND\u0097¡|") + emailAddress +
                                        Decrypt("Ý", "~Ú~\u0004c"));
                        _calendarEntries[row] =
                            new CalendarEntry
                            {
                                AuthorizationId = account.OAuth2AuthorizationId,
                                CalendarId = calendar.Id
                            };
                        hasCalendars = true;
                        // If the linked calendar was at row 3, then `_selectedRow` becomes 3.
                        if (calendar.Id == calendarId)
                        {
                            _selectedRow = row;
                        }
                    }
                }

                // `_selectedRow` is set before SelectRow, so the SelectionChanged this may raise
                // hits the equal-row guard and opens no dialog.
                _calendarList.SelectRow(_selectedRow);
                // The description depends only on whether any account had at least one calendar.
                if (hasCalendars)
                {
                    _descriptionLabel.Text =
                        Localizer.GetText(
                            Decrypt(
                                "j\\]/%6v\u0018\t\u0002\u0013\u0017çÊñûûËÈÒÈ\u0092\u00AD»¢´\u008A\u008C\u0081×ImcfIASF",
                                "ërÑýJ"), 0, false);
                }
                else
                {
                    _descriptionLabel.Text =
                        Localizer.GetText(
                            Decrypt(
                                "uA03$'#),\"':.72sx{", "ß\u0012)\u00180Ó"), 0, false);
                }
            }, true);
        }));
    }

    /// <summary>
    /// Handles a user's pick by confirming it, then linking or unlinking, and restoring the
    /// previous row on cancel or failure.
    /// </summary>
    private void OnSelectionChanged(object sender, EventArgs e)
    {
        if (_calendarList.DataSource.RowCount == 0)
        {
            return;
        }

        // Ignores programmatic reselection of the current row, including the reverts below.
        if (_selectedRow == _calendarList.SelectedRow)
        {
            return;
        }

        // A cleared selection is not a valid choice, so the committed row is reselected.
        if (_calendarList.SelectedRow == -1)
        {
            _calendarList.SelectRow(_selectedRow);
            return;
        }

        bool unlink = false;
        string message;
        // Moving from row 0 creates a new link. Moving to row 0 (for example from row 3) unlinks.
        // Any other move replaces the link.
        if (_selectedRow == 0)
        {
            message = Localizer.GetText(
                Decrypt(
                    "i]Z.&7y\u0019\n\u0003\u0014\u0016äËîúøÊÏÓË\u0093¢º¡µ\u008D\u008D\u0082ÖFn|fh`E_VZ%91?!\u0008\u001C\u0012\u0010áíáÍÀÚÁßÓ£",
                    "Lª´\u0081Ùjâ"), 0, false);
        }
        else if (_calendarList.SelectedRow == 0)
        {
            message = Localizer.GetText(
                Decrypt("",
                    "@¼8\u00A0\u0016Ûj"), 0, false);
            unlink = true;
        }
        else
        {
            message = Localizer.GetText(
                Decrypt(
                    "/\u001B\u0018ìèé»ÛÌÅÖÔÚ\u0085¬¸¾\u008C\u008D\u0091\u0085\u00ADcy`rLNC\u0019}--==\u0008\u0006\u00085\u001CèîüýÁÕùÔÎ\u00AD£¿¿",
                    "\u0090ØT\u00AD|'\r"), 0, false);
        }

        string cancelText = Localizer.GetText(
            Decrypt("", "²\u008bã¨t"), 0, false);
        // Ask returns the text of the clicked button, so cancel is detected by comparing it with
        // cancelText.
        if (AppServices.Dialogs.Ask(
                Localizer.GetText(
                    Decrypt("MyvrJK\u001D}.'(:8'\n\u001E\u001CîãïçÏÆÞÅÑÑ¡¾ú\u008F\u008B\u009D\u009C\u0092",
                        "\u000C*\u0092@W½\u0011QÊÏTð"), 0, false), message,
                new[]
                {
                    cancelText,
                    Localizer.GetText(
                        Decrypt(
                            "VnV]_Y\u0010\n\u0007",
                            "}³\u0087[µ÷\u008C»gRq"), 0, false)
                }) == cancelText)
        {
            _calendarList.SelectRow(_selectedRow);
            return;
        }

        // Captured now because the selection may change before the background task finishes.
        var newRow = _calendarList.SelectedRow;
        // Only the link case reads `_calendarEntries`, since row 0 has no entry. The continuation
        // runs on the synchronization context captured here on the UI thread, so it can update the
        // list.
        Task.Run(() => unlink
                ? _linkService
                    .UnlinkCalendar(_context
                        .ThoughtId)
                : _linkService.LinkCalendar(
                    _context.ThoughtId,
                    _calendarEntries[newRow].AuthorizationId,
                    _calendarEntries[newRow].
                    CalendarId)).ContinueWith(task =>
        {
            // An exception is logged and the selection is reverted without a message to the user.
            if (task.IsFaulted)
            {
                Logger.Error(
                    LogMessage
                        .Format(task.Exception.ToString(), Array.Empty<object>()),
                    183);
                _calendarList.SelectRow(_selectedRow);
                return;
            }

            // A service error shows a message, logs only the first error and reverts the
            // selection.
            if (((IServiceResult<OperationResult>)task.Result).HasErrors())
            {
                AppServices.Dialogs.ShowMessage(Localizer.GetText(
                        Decrypt("", "ïÅÂp>\u00ADÕ\u0013^Rw9À"),
                        0, false),
                    Localizer.GetText(
                        Decrypt(
                            "°\u008Evd`7gB@PN*)\u0014*-\t\u001F0\u001EöèùûíéÃÔÝ¤¬",
                            "z\u0011øñ~TØÀ[ì·\u0016"), 0, false),
                    new[]
                        { Localizer.GetText(
                            Decrypt(
                                "ÓíëÒÂÚ\u0095\u0081¥¿¤»", "IQÖ 8"), 0, false) });
                Logger.Error(
                    LogMessage
                        .Format(
                            Decrypt(
                                "ÛðÓÁÐÕå½ð°»\u0091Ì\u0090\u009Bnl~s\u007FW_\u0013V(;;x}6\u000E\u0013\nïé´µ",
                                "Î^ù\"\u0019¼LJ5Ç\u009c") +
                            ((IServiceResult<OperationResult>)task.Result).Errors[0],
                            Array.Empty<object>()), 187);
                _calendarList.SelectRow(_selectedRow);
                return;
            }

            // The new row is committed only after success, so later reverts return to it.
            _selectedRow = newRow;
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }
}
