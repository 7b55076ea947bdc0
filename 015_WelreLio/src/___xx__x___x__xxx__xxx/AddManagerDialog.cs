/*
 * Collects a user name, password, authentication method and three options, runs a lookup through
 * the injected service on a background task, lists the results, and later saves them through the
 * same service. The constructor must call BuildLayout before WireEvents, because the handlers
 * attach to widgets that BuildLayout creates. Both background operations publish a progress object
 * first as IN_PROGRESS and then as COMPLETE, and they move every widget update back through
 * Application.Invoke. _foundManagers is the shared state: the lookup task writes it, the UI
 * callback reads it, and the save step passes the whole list on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx;

/// <summary>
/// Modal-style form. It swaps between an input table and a spinner while work runs, and it refuses
/// to close while a save is in progress.
/// </summary>
public class AddManagerDialog : __x_xx_x_xx_x_____x__x
{
    /// <summary>
    /// Caps how many rows are added to the list store. Past this cap, the result message gets an
    /// extra note.
    /// </summary>
    public const int MaxDisplayedManagers = 50;
    private __xx__xxx__xx__xxx _managerService;
    /// <summary>
    /// Assigned on the lookup's background thread. On failure it is set to an empty list, so the UI
    /// callback can always read Count. SaveManagersAndClose passes the whole list, including rows
    /// filtered out of the view or cut off by the display cap.
    /// </summary>
    private List<___xx__xx__x___x__x_x_x_> _foundManagers;
    private Widget _formWidget;
    private Widget _progressWidget;
    private TextEntry _userEntry;
    private TextEntry _passwordEntry;
    private ComboBox _authTypeCombo;
    private Button _addButton;
    private Label _resultLabel;
    private Label _availableLabel;
    private ListView _managerList;
    private CheckBox _saveTwoFactorCheckBox;
    private CheckBox _keepBetweenPromptsCheckBox;
    private CheckBox _saveLocallyCheckBox;
    private ListStore _managerStore;
    /// <summary>
    /// These five option texts fill the combo and are later compared with SelectedText by string
    /// equality. If two of them resolve to the same text, the earlier branch in AddManagers wins.
    /// </summary>
    private string _twoFactorOption = __xx_xx_x_x_xx__x___xx__.GetText(
        Decode("¦\u008E\u0080\u0091½jo@|PKOVY\u0007#040\u0001C \u0013íü÷ÿêëÍÞß²", ""), 0, false);
    private string _emailOption = __xx_xx_x_x_xx__x___xx__.GetText(
        Decode("/\u0019\u0019\u001AÄâ÷ÈÄØÃ×Þ¡\u008F»¸\u008C\u0088\u0089Û¨ldg~HSbT^&&\"", "mXq2çW\u0083ð"), 0, false);
    private string _exchangeOption = __xx_xx_x_x_xx__x___xx__.GetText(
        Decode("¢\u0082\u009C\u009D@fkDxTGSZ%\u0003'40\u000C\r_4\u0016èæØúÀÌÜÄ", "\u009BÜ>.56ø%"), 0, false);
    private string _ldapOption = __xx_xx_x_x_xx__x___xx__.GetText(
        Decode("", "§\nóL?åzÔ\u008AzìXm\u0084\u0099H5"), 0, false);
    private string _oidcOption = __xx_xx_x_x_xx__x___xx__.GetText(
        Decode("k]U&\u0008>3\u000C\0\u001C\u001F\u001BâíËÿüÈÄÕ\u0097\u0081³º´¿\u008B\u008F\u0095\u00ADrk}", "»x\u0099_ÏR\u0008ÐdXdµ}"), 0, false);
    /// <summary>
    /// Snapshot of every input, taken at the previous UpdateAddButton call. It starts empty, so the
    /// first non-empty user entry counts as a change.
    /// </summary>
    private string _lastInputState = "";
    /// <summary>
    /// Returned by OnCloseRequested. It is false only while the save task runs.
    /// </summary>
    private bool _canClose = true;
    /// <summary>
    /// Column keys shared by the list store, the two list columns and the row filling in
    /// AddManagers.
    /// </summary>
    private readonly DataField<string> _nameField = new DataField<string>();
    private readonly DataField<string> _descriptionField = new DataField<string>();

    /// <summary>
    /// The service is stored first because BuildLayout reads its members to set up the spinner and
    /// the save-locally checkbox.
    /// </summary>
    public AddManagerDialog(__xx__xxx__xx__xxx managerService)
    {
        _managerService = managerService;
        BuildLayout();
        WireEvents();
    }

    /// <summary>
    /// Every input change funnels into UpdateAddButton, so the add button's state is always derived
    /// from the full set of inputs rather than from the single control that changed.
    /// </summary>
    private void WireEvents()
    {
        _userEntry.Changed += (sender, args) =>
                              {
                                  UpdateAddButton();
                              };
        _passwordEntry.Changed += (sender, args) =>
                                  {
                                      UpdateAddButton();
                                  };
        _authTypeCombo.SelectionChanged += (sender, args) =>
                                           {
                                               // With the exchange option, saving locally is
                                               // disabled and forced off. Any other option
                                               // re-enables it only when the service's collection
                                               // is non-empty, which is the same rule BuildLayout
                                               // applies at startup.
                                               if (_authTypeCombo.SelectedText == _exchangeOption)
                                               {
                                                   _saveLocallyCheckBox.Sensitive = false;
                                                   _saveLocallyCheckBox.State = CheckBoxState.Off;
                                               }
                                               else
                                               {
                                                   _saveLocallyCheckBox.Sensitive =
                                                       _managerService._x_xxxxxx__x___x__x____.Count > 0;
                                               }

                                               UpdateAddButton();
                                           };
        _saveTwoFactorCheckBox.Toggled += (sender, args) =>
                                          {
                                              UpdateAddButton();
                                          };
        _keepBetweenPromptsCheckBox.Toggled += (sender, args) =>
                                               {
                                                   UpdateAddButton();
                                               };
        _saveLocallyCheckBox.Toggled += (sender, args) =>
                                        {
                                            UpdateAddButton();
                                        };
        // Clicking Add starts the background lookup. The button is disabled at the start of
        // AddManagers, so a second click cannot start an overlapping lookup.
        _addButton.Clicked += (sender, args) =>
                              {
                                  AddManagers();
                              };
    }

    /// <summary>
    /// Maps the selected combo text to the authentication enum. Text that matches no option throws
    /// InvalidOperationException before any widget or progress state is touched.
    /// </summary>
    private void AddManagers()
    {
        ___x___xxx_x_x__x_____x_._____xxx__xxx__x_x_x_x_x authType;
        if (_authTypeCombo.SelectedText == _twoFactorOption)
        {
            authType = ___x___xxx_x_x__x_____x_._____xxx__xxx__x_x_x_x_x.TWO_FACTOR_AUTHENTICATION;
        }
        else if (_authTypeCombo.SelectedText == _emailOption)
        {
            authType = ___x___xxx_x_x__x_____x_._____xxx__xxx__x_x_x_x_x.EMAIL_AUTHENTICATION;
        }
        else if (_authTypeCombo.SelectedText == _exchangeOption)
        {
            authType = ___x___xxx_x_x__x_____x_._____xxx__xxx__x_x_x_x_x.EXCHANGE_AUTHENTICATION;
        }
        else if (_authTypeCombo.SelectedText == _ldapOption)
        {
            authType = ___x___xxx_x_x__x_____x_._____xxx__xxx__x_x_x_x_x.LDAP_AUTHENTICATION;
        }
        else if (_authTypeCombo.SelectedText == _oidcOption)
        {
            authType = ___x___xxx_x_x__x_____x_._____xxx__xxx__x_x_x_x_x.OIDC_AUTHENTICATION;
        }
        else
        {
            throw new InvalidOperationException();
        }

        // The add button is disabled and the form swapped for the spinner. The add button stays
        // disabled after the lookup and is only re-enabled when UpdateAddButton sees changed
        // input.
        _addButton.Sensitive = false;
        _formWidget.Visible = false;
        _progressWidget.Visible = true;
        // Indeterminate because the lookup reports no count. The same object is reused and marked
        // COMPLETE when the task ends.
        _xx_xx_x_x_x__x_x_xxxxx_ progress = _xx_xx_x_x_x__x_x_xxxxx_._x__xxx_x__xx_x__xx__x__(
            __xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false),
            _managerService.____x____x_xx_xx_x_xxx__,
            _managerService._x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx,
            _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.IN_PROGRESS,
            _xxxx_xx__xx_xx__xx__xx_.INDETERMINATE);
        _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(progress);

        // Widget values are read here on the UI thread. The task below uses only these captured
        // locals and authType, never the widgets themselves.
        var user = _userEntry.Text;
        var password = _passwordEntry.Text;
        var saveTwoFactor = _saveTwoFactorCheckBox.State == CheckBoxState.On;
        var keepBetweenPrompts = _keepBetweenPromptsCheckBox.State == CheckBoxState.On;
        var saveLocally = _saveLocallyCheckBox.State == CheckBoxState.On;
        Task.Run(() =>
                 {
                     bool failed = false;
                     try
                     {
                         // Runs the lookup off the UI thread with the captured credentials and
                         // options. The result replaces any list from an earlier lookup.
                         _foundManagers = _managerService._xxx__xxx_xx_x_xxx___x(
                             authType,
                             user,
                             password,
                             saveTwoFactor,
                             keepBetweenPrompts,
                             saveLocally);
                     }
                     catch (Exception e)
                     {
                         // Logs the exception message followed by the full exception text. The
                         // lookup failure is then reported to the user through the result label,
                         // not through a dialog.
                         Logger.________x_xxx___x__xxxxx(
                             ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                                 Decode("NjzEWZ\\S-j5--\u000F\u0003\u0013[Òûõá÷ÀÛõÓ¯¬\u008E¸¹¶\u008E\u0082\u0095`kj60\u0004", "]Þìá\u001F\u0019Ì") +
                                 e.Message +
                                 Decode("/\u0002", "") +
                                 $"{e}"),
                             113);
                         // Marks the failure and replaces the list with an empty one, so the UI
                         // callback below still runs and chooses the failure message.
                         failed = true;
                         _foundManagers = [];
                     }

                     // Progress is marked COMPLETE on both the success path and the failure path
                     // before the UI is updated.
                     progress.____xxxxxxx_xxx__x__x___ = _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.COMPLETE;
                     _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(progress);
                     Application.Invoke(() =>
                                        {
                                            _formWidget.Visible = true;
                                            _progressWidget.Visible = false;
                                            var foundCount = _foundManagers.Count;
                                            _managerStore.Clear();
                                            List<___xx__xx__x___x__x_x_x_> shownManagers;
                                            // Candidates whose status is
                                            // PENDING_TWO_FACTOR_AUTHENTICATION are dropped.
                                            var nonPendingManagers = _foundManagers.Where(candidate =>
                                                {
                                                    return !(candidate.____x______x___x_xx_xx ==
                                                             ___x___xxx_x_x__x_____x_.__x____x_x__xx__x_____xx.PENDING_TWO_FACTOR_AUTHENTICATION);
                                                })
                                                .ToList();
                                            var hasNonPending = nonPendingManagers.Count > 0;
                                            // If any candidate is not pending, only those are
                                            // shown. Otherwise the full list is shown, which then
                                            // holds only pending candidates or nothing. For
                                            // example, 3 pending and 2 other candidates show 2
                                            // rows; 3 pending and no others show all 3 rows.
                                            if (hasNonPending)
                                            {
                                                shownManagers = nonPendingManagers;
                                                _availableLabel.Text =
                                                    __xx_xx_x_x_xx__x___xx__.GetText(
                                                        Decode("\u00117\u000B\u00082\u0014åÚêæñÅÈ×ý©¦¢º»Í¯\u0083\u008Aou}", "7fñÇç°àúÂ"), 0, false) +
                                                    Decode("Ï", "þ2ßä\u0081(«Ís«");
                                            }
                                            else
                                            {
                                                shownManagers = _foundManagers;
                                                _availableLabel.Text =
                                                    __xx_xx_x_x_xx__x___xx__.GetText(
                                                        Decode("ÔðÎÃïÛØ\u0091¯¡´¾\u0085\u0088°\u0092bf~\u007F1tHGN.=#", "ÅlM\u0013\"\u00A0ða"), 0, false) +
                                                    Decode("6", "");
                                            }

                                            // Counts the whole shown list, not the rows added.
                                            // This count can exceed the display cap and is what
                                            // the overflow note tests.
                                            var shownCount = shownManagers.Count;
                                            var rowCount = 0;
                                            string message;
                                            foreach (var manager in shownManagers)
                                            {
                                                var row = _managerStore.AddRow();
                                                _managerStore.SetValue(row, _nameField, manager._x_x____x_x__x__x_x_x);
                                                _managerStore.SetValue(row, _descriptionField, manager._x__xx__x_xxxx_xxx_x_xxx);
                                                rowCount++;
                                                // Stops filling the store at the cap. For example,
                                                // 120 shown candidates produce 50 rows, while
                                                // shownCount stays 120.
                                                if (rowCount == MaxDisplayedManagers)
                                                {
                                                    break;
                                                }
                                            }

                                            // Picks the message: no non-pending candidates and no
                                            // failure gives the found-count message, even when
                                            // zero were found; a failure gives its own text;
                                            // otherwise both counts are reported, for example 2
                                            // shown of 5 found. A failure always has no
                                            // non-pending candidates, so the failure check must
                                            // not come before the !failed test in the first
                                            // branch.
                                            if (!hasNonPending && !failed)
                                            {
                                                message = __xx_xx_x_x_xx__x___xx__.GetText(
                                                    Decode("ÐôÊÏó×¤\u0095«¥°\u0082\u0089\u0094¼ifbz{\rgPL\\.('\u001D\r\u001C\u001E\u0013", "r\u009A=L¦\u0097"),
                                                    new[] { foundCount.ToString(Decode("Ë¼", "")) ?? "" });
                                            }
                                            else if (failed)
                                            {
                                                message = __xx_xx_x_x_xx__x___xx__.GetText(
                                                    Decode("", ""), 0, false);
                                            }
                                            else
                                            {
                                                message = __xx_xx_x_x_xx__x___xx__.GetText(
                                                    Decode("", "O©ág\u0010¨<Òx\u0086¬"),
                                                    new[]
                                                    {
                                                        shownCount.ToString(Decode("ä\u0081", "xeÃ\tq2ï=")) ?? "",
                                                        foundCount.ToString(Decode("c\u0004", "\u0016.\u009CL¬m±û_")) ?? ""
                                                    });
                                            }

                                            // Strictly greater, so exactly 50 shown candidates
                                            // fill every row and add no note.
                                            if (shownCount > MaxDisplayedManagers)
                                            {
                                                message +=
                                                    Decode("c", "") +
                                                    __xx_xx_x_x_xx__x___xx__.GetText(
                                                        Decode("qW+(\u00124\u0005:\n\u0006\u0011åè÷ÝÉÆÂÚÛí\u008C¸ª¬\u0092\u00A0\u0095\u0083Pb~oq", "óÀAAH\u000B\u0011\u0088"),
                                                        new[] { MaxDisplayedManagers.ToString(Decode("¿È", "éWëÄ¤-×")) ?? "" });
                                            }

                                            _resultLabel.Text = message;
                                            // Enabled only when something was found and every
                                            // found candidate is pending. Four candidates that are
                                            // all pending enable it. Four candidates with one
                                            // non-pending, or a failed lookup with zero found,
                                            // leave it disabled.
                                            ___xx_x___x__xxxxx__x_x_.Sensitive = !hasNonPending && foundCount > 0;
                                            _availableLabel.Visible = true;
                                            _managerList.Visible = true;
                                        }, true);
                 });
    }

    /// <summary>
    /// Locks the dialog while the found list is saved. _canClose goes false first, so
    /// OnCloseRequested vetoes any close until the task finishes.
    /// </summary>
    private void SaveManagersAndClose()
    {
        ___xx_x___x__xxxxx__x_x_.Sensitive = false;
        wc.Sensitive = false;
        _formWidget.Visible = false;
        _progressWidget.Visible = true;
        _canClose = false;

        // Determinate, because the save reports progress. Each value from the service's callback
        // is written to this object and published again, on whichever thread the service uses to
        // call it.
        _xx_xx_x_x_x__x_x_xxxxx_ progress = _xx_xx_x_x_x__x_x_xxxxx_._x__xxx_x__xx_x__xx__x__(
            __xx_xx_x_x_xx__x___xx__.GetText(Decode("", "\u0094'þîÃ"), 0, false),
            _managerService.____x____x_xx_xx_x_xxx__,
            _managerService._x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx,
            _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.IN_PROGRESS,
            _xxxx_xx__xx_xx__xx__xx_.DETERMINATE);
        _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(progress);
        Task.Run(() =>
                 {
                     bool failed = false;
                     try
                     {
                         // Passes the full list from the last lookup, not only the rows visible in
                         // the list view.
                         _managerService.__xx_xxx_xxxx__x_xx__x_x(
                             _foundManagers, value =>
                             {
                                 progress.__x____xx_xx_xx_____x_xx = value;
                                 _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(progress);
                             });
                     }
                     catch (Exception e)
                     {
                         Logger.________x_xxx___x__xxxxx(
                             ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                                 Decode("ÁóñüÐÓÇÚÒã®¤ª¶\u0088\u008AÔ¾{ormkCk]U&\u0008>3\u000C\0\u001C\u001F\u001Bâí¯»½", "¦ØÈ<-ÙÜt\u0010") +
                                 e.Message +
                                 Decode("Åø", "ÁÄyë(\u0019\\ªê") +
                                 $"{e}"),
                             190);
                         // The exception is logged here. The user only sees the error dialog after
                         // the window closes.
                         failed = true;
                     }

                     progress.____xxxxxxx_xxx__x__x___ = _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.COMPLETE;
                     _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(progress);
                     Application.Invoke(() =>
                                        {
                                            // _canClose must be restored before Close(), or
                                            // OnCloseRequested would return false and the dialog
                                            // would stay open. The error dialog appears only after
                                            // the form has closed.
                                            _canClose = true;
                                            Close();
                                            if (failed)
                                            {
                                                _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(
                                                    __xx_xx_x_x_xx__x___xx__.GetText(
                                                        Decode("\u0015%,\n\u001E]?óúàäÉÍßÞÜ", "\u0092óÀ\tÆm»1;"), 0, false),
                                                    __xx_xx_x_x_xx__x___xx__.GetText(
                                                        Decode("", "Óo,KëàÃ±r!\u009C+¨T"), 0, false));
                                            }
                                        }, true);
                 });
    }

    /// <summary>
    /// Vetoes closing while a save runs. At every other time, closing is allowed.
    /// </summary>
    protected override bool OnCloseRequested()
    {
        return _canClose;
    }

    /// <summary>
    /// Joins all inputs into one string with separators. An empty user name disables Add outright.
    /// Otherwise Add is enabled only when the joined string differs from the previous call, so an
    /// unchanged state leaves the button as AddManagers left it. The snapshot is stored even when
    /// the user name is empty.
    /// </summary>
    private void UpdateAddButton()
    {
        string inputState =
            _userEntry.Text + Decode("Þ", "") +
            _passwordEntry.Text +
            Decode(" ", "¯Ùbp\u0098\u009AP") +
            _authTypeCombo.SelectedIndex +
            Decode("t", "5º\u001Bü\u00AD") +
            (_saveTwoFactorCheckBox.State == CheckBoxState.On) +
            Decode("3", "") +
            (_keepBetweenPromptsCheckBox.State == CheckBoxState.On) +
            Decode("`", "ëê\t<.") +
            (_saveLocallyCheckBox.State == CheckBoxState.On);
        if (_userEntry.Text.Length == 0)
        {
            _addButton.Sensitive = false;
        }
        else if (inputState != _lastInputState)
        {
            _addButton.Sensitive = true;
            // Any real input change disables ___xx_x___x__xxxxx__x_x_, so its action needs a fresh
            // lookup for the current inputs. Only the lookup's UI callback enables it again.
            ___xx_x___x__xxxxx__x_x_.Sensitive = false;
        }

        _lastInputState = inputState;
    }

    /// <summary>
    /// Stacks the input table and the spinner in one VBox. Only one of them is visible at a time:
    /// the spinner starts hidden, and AddManagers and SaveManagersAndClose toggle both.
    /// </summary>
    private void BuildLayout()
    {
        Title = __xx_xx_x_x_xx__x___xx__.GetText(
            Decode("jZT%\t!2\u000F\u0001\u001B\u001E\u0018ãâÊüýÏÅÖ\u0096ë¯¹¸¾", ""), 0, false);
        var table = new Table();
        _formWidget = table;
        var spinner = new __x_xxx_xxxx___xx__x__x(
            _managerService._x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx,
            _managerService,
            false,
            false,
            4,
            null);
        spinner.HeightRequest = 100;
        _progressWidget = spinner;
        _progressWidget.MarginTop = 25;
        // Side margins narrow the spinner horizontally within the VBox.
        _progressWidget.MarginLeft = _progressWidget.MarginRight = 200;
        _progressWidget.Visible = false;
        var layout = new VBox();
        Content = layout;
        layout.PackStart(_formWidget);
        layout.PackStart(_progressWidget);
        table.Add(
            new ___xx_____x_x_x__xx_x_(
                __xx_xx_x_x_xx__x___xx__.GetText(
                    Decode("8ìâ÷ÛÏÌýÓÍ¨ª±¼¤\u008E\u008F\u0099\u0093c%TpNC", "ï\u009D.Â\u00A0ÂÝmQ@\nVÒ6v"), 0, false) +
                Decode("t", "ÒÀ9\u0081è\u008E[>A¿")),
            0, 0, 1, 1);
        _userEntry = new ___xxxxx_xx_______xxx_
        {
            WidthRequest = 300
        };
        table.Add(_userEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Center);
        table.Add(
            new ___xx_____x_x_x__xx_x_(
                __xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false) +
                Decode("\u008C", "")),
            0, 1);
        _passwordEntry = new ___xxxxx_xx_______xxx_();
        table.Add(_passwordEntry, 1, 1);
        table.Add(
            new ___xx_____x_x_x__xx_x_(
                __xx_xx_x_x_xx__x___xx__.GetText(Decode("", "u}°\u0002~]+l93µµÝ?"), 0, false) +
                Decode("ø", "ZÎÝ»qÖf\u0081U")),
            2, 0);
        _authTypeCombo = new _xxxx_x_xx_x___x___xx_x
        {
            WidthRequest = 300
        };
        // The item order matches the if-chain in AddManagers. Index 0 is selected by default, so
        // the initial selection always maps to an authentication type.
        _authTypeCombo.Items.Add(_twoFactorOption);
        _authTypeCombo.Items.Add(_emailOption);
        _authTypeCombo.Items.Add(_exchangeOption);
        _authTypeCombo.Items.Add(_ldapOption);
        _authTypeCombo.Items.Add(_oidcOption);
        _authTypeCombo.SelectedIndex = 0;
        table.Add(_authTypeCombo, 3, 0);
        HBox twoFactorBox = new();
        _saveTwoFactorCheckBox = new __xxx_x___xxxx_____x_xxx(
            __xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false));
        _saveTwoFactorCheckBox.State = CheckBoxState.Off;
        _keepBetweenPromptsCheckBox = new __xxx_x___xxxx_____x_xxx(
            __xx_xx_x_x_xx__x___xx__.GetText(
                Decode("©\u009F\u0093aM}~sM_Z\\'.\u00160\u0001\u000B\u0001\u0012RÑïöýç", ""), 0, false));
        _keepBetweenPromptsCheckBox.State = CheckBoxState.Off;
        twoFactorBox.PackStart(_saveTwoFactorCheckBox);
        twoFactorBox.PackStart(_keepBetweenPromptsCheckBox);
        table.Add(twoFactorBox, 3, 1);
        HBox saveLocallyBox = new();
        _saveLocallyCheckBox = new __xxx_x___xxxx_____x_xxx(
            __xx_xx_x_x_xx__x___xx__.GetText(Decode("", "c§\u0094\u001F~v"), 0, false));
        // Same rule as the selection handler. It is applied here because setting SelectedIndex
        // earlier happens before the handler is attached.
        _saveLocallyCheckBox.Sensitive = _managerService._x_xxxxxx__x___x__x____.Count > 0;
        _saveLocallyCheckBox.State = CheckBoxState.Off;
        saveLocallyBox.PackStart(_saveLocallyCheckBox);
        table.Add(saveLocallyBox, 3, 2);
        HBox addBox = new();
        _addButton = new _xxx__xxxx__xxxx_xx_xx__(
            __xx_xx_x_x_xx__x___xx__.GetText(
                Decode(".\u0006\u0018\u0019ÅåöËÅ×ÂÔß¦\u008E¸¹³\u0089\u008AÚ«qogqzQ", "¬£\u00ADjÍ"), 0, false))
        {
            // Disabled until UpdateAddButton sees a non-empty user name.
            Sensitive = false
        };
        _resultLabel = new ___xx_____x_x_x__xx_x_();
        addBox.PackStart(_addButton);
        addBox.PackStart(_resultLabel);
        table.Add(addBox, 1, 2, 1, 2, false, false, WidgetPlacement.Start, WidgetPlacement.Center);
        _availableLabel = new ___xx_____x_x_x__xx_x_(
            __xx_xx_x_x_xx__x___xx__.GetText(
                Decode("9ïãðÚÌÍâÒÎ©\u00AD°¿¥\u0081\u008E\u009A\u0092b\"A\u007FR]CBN", "º\u0081Nô\u009BðÍz"), 0, false) +
            Decode("ë", "õÑ\u0083\u0086«%Þ\t\u001B\u000BÆ»j8'ò"));
        table.Add(_availableLabel, 0, 3);
        _managerList = new ListView { HeightRequest = 180 };
        table.Add(_managerList, 1, 3, 1, 3);
        // The store's fields are the same DataField instances that the columns display and that
        // AddManagers fills.
        _managerStore = new ListStore(
            [
                _nameField,
                _descriptionField
            ]);
        _managerList.DataSource = _managerStore;
        _managerList.Columns.Add(new ListViewColumn(
                                     __xx_xx_x_x_xx__x___xx__.GetText(
                                         Decode(".\u0006\u0018\u0019ÅåöËÅ×ÂÔß¦\u008E¸¹³\u0089\u008AÚ¹fl~jz", "QìSÖvx\u0012Á\\"), 0, false),
                                     new TextCellView(_nameField)));
        _managerList.Columns.Add(new ListViewColumn(
                                     __xx_xx_x_x_xx__x___xx__.GetText(
                                         Decode("", "Éñúî&e\u0008e\u001F"), 0, false),
                                     new TextCellView(_descriptionField)));
        // The list and its label stay hidden until the first lookup result arrives. They are never
        // hidden again.
        _availableLabel.Visible = false;
        _managerList.Visible = false;
        Label hintLabel = new ___xx_____x_x_x__xx_x_(
            __xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false))
        {
            Wrap = WrapMode.Word
        };
        table.Add(hintLabel, 1, 4, 1, 3);
        // Registers a labelled action whose callback runs SaveManagersAndClose.
        __x__xx___xxx_xx_x_x___x(
            __xx_xx_x_x_xx__x___xx__.GetText(Decode("", "¬\u008F,]t@\u0080"), 0, false),
            () =>
            {
                SaveManagersAndClose();
            });
        // Starts disabled. Only a lookup where every candidate is pending enables it.
        ___xx_x___x__xxxxx__x_x_.Sensitive = false;
        _x_xx_x_x___x______xx_xx();
    }

    /// <summary>
    /// Symmetric XOR transform: applying it again with the same key restores the input. The mask
    /// depends on the first four key characters and on each character's position.
    /// </summary>
    private static string Decode(string data, string key)
    {
        // The four key characters are summed as integers and truncated to a 16-bit char. For
        // example, characters with codes 70, 80, 90 and 60 give a seed of 300.
        var seed = (char)(key[0] +
                          key[1] +
                          key[2] +
                          key[3]);
        var chars = data.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // % binds tighter than ^, so each character is XORed with (seed + 7i) % 255. With seed
            // 300, index 0 uses 45, index 1 uses 52 and index 2 uses 59.
            chars[i] = (char)(chars[i] ^
                              (seed + (i * 7)) %
                              255);
        }

        // Builds the result from the transformed buffer. The input string is left unchanged.
        return new(chars);
    }

    /// <summary>
    /// A single logger shared by all instances, used only in the two catch blocks.
    /// </summary>
    private static readonly ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger =
        ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(
            Decode("9\u001C\u001EÀûñþð\u008BèÖÉª¼\u00A0¦ó¢\u0082\u009C\u009D@fkDxTGSZ%\u0003'40\u000C\r", "_H£\"wÚ\u0008S\u008Fõ]"));
}
