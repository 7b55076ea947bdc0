/*
 * Provides two windows: a small frameless progress box with a centred message and spinner, and a
 * calendar settings window that lets the user pick which calendar, from any authorized account, is
 * linked to a brain. The settings window loads account profiles on a background task, then
 * rebuilds its list on the UI thread with row 0 as the "no calendar" entry and one row per
 * calendar after it. The rowChoices map ties each later row index to its authorization and
 * calendar ids. The selectedRow field holds the row that is known to be saved, so a cancelled or
 * failed change can restore it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Calendars;
using WelreLio.Core;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Settings
{
    public class ProgressWindow : BaseWindow
    {
        /// <summary>
        /// Builds a fixed 300 by 170 window with no frame that cannot be resized, with the message
        /// stacked above a 30 by 30 spinner.
        /// </summary>
        public ProgressWindow(string message)
        {
            Width = 300;
            Height = 170;
            Padding = 30;
            Decorated = false;
            Resizable = false;
            var vbox = new VBox()
            {
            };
            Content = vbox;
            vbox.PackStart(new TextLabel(message)
            {
                HorizontalPlacement = WidgetPlacement.Center,
            });
            vbox.PackStart(new BusySpinner()
            {
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 20,
                WidthRequest = 30,
                HeightRequest = 30,
            });
        }

        /// <summary>
        /// Turns the window frame back on and then closes through the base class.
        /// </summary>
        public void Close()
        {
            Decorated = true;
            base.Close();
        }
    }

    public class CalendarSettingsWindow : BaseWindow
    {
        private Button addAccountButton;
        private ListView calendarListView;
        private Xwt.ListStore calendarStore;
        private Label infoLabel;
        /// <summary>
        /// Row index of the calendar known to be saved; 0 is the entry that Refresh adds first,
        /// which has no calendar behind it.
        /// </summary>
        private int selectedRow = 0;

        private CalendarSync.Service calendarService;
        private Brain brain;

        private DataField<string> nameField = new DataField<string>();
        /// <summary>
        /// Keys are row indices returned by calendarStore.AddRow; row 0 never gets an entry, so it
        /// must be handled apart from the map.
        /// </summary>
        private Dictionary<int, CalendarChoice> rowChoices = new Dictionary<int, CalendarChoice>();

        private struct CalendarChoice
        {
            public Guid AuthorizationId;
            public string CalendarId;
        }

        /// <summary>
        /// BuildUi must run before Refresh, because Refresh writes into calendarStore and
        /// infoLabel, and the service must exist before Refresh's task calls it.
        /// </summary>
        public CalendarSettingsWindow(Brain brain)
        {
            this.brain = brain;
            BuildUi();
            calendarService = Platform.CalendarServices.Create(brain.Client);
            Refresh();

            // Reloads the list each time the application is activated, so accounts authorized
            // elsewhere appear without reopening the window.
            Application.Activated += OnApplicationActivated;
        }

        private void OnApplicationActivated(object sender, EventArgs e)
        {
            Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches from the static Application event so a disposed window no longer runs
            // Refresh.
            Application.Activated -= OnApplicationActivated;
            base.Dispose(disposing);
        }

        private void BuildUi()
        {
            Title = Localizer.GetText(Unscramble("XJK]WXh\n;4\u0005\u0005\u00154\u001FééýþÀÚüÓÉ°¢¼¾\u0093Éº\u009C\u0088hn", ""));

            Padding = 0;

            var vbox = new VBox()
            {
            };
            Content = vbox;

            var vbox2 = new VBox()
            {
                Margin = 15,
            };
            vbox.PackStart(vbox2);

            infoLabel = new TextLabel(Localizer.GetText(Unscramble("\u0084®¯¹³\u0084Ä¶\u0097o`bp_BFTV['?\u0007>\u0016\u001D\u0019\u0019\u0019ö¢ßõÀÌÆØÚ", "TË\u0015\u008B")))
            {
            };
            infoLabel.Wrap = WrapMode.Word;
            vbox2.PackStart(infoLabel);

            calendarListView = new ListView()
            {
                SelectionMode = SelectionMode.None,
            };
            calendarListView.SelectionChanged += OnSelectionChanged;
            calendarListView.WidthRequest = 400;
            calendarListView.HeightRequest = 260;
            calendarStore = new Xwt.ListStore(nameField);
            calendarListView.DataSource = calendarStore;
            calendarListView.Columns.Add(Unscramble("w!*+", "ÊNNÑöÜºÔ\u0087ÈâÌþ"), nameField);
            calendarListView.HeadersVisible = false;
            vbox2.PackStart(calendarListView, true);
            calendarListView.SetFocus();

            addAccountButton = new TextButton(Localizer.GetText(Unscramble(">èéãùú\u008AìÝÖ§««\u0096½\u008F\u008F\u009F\u009Cau]phWC__Lh\055\u0003\u000E\u00152\u0006ñéáôÀÄîÕÞ«¾¼\u00AD\u0093", "sáDàðMû¡2")))
            {
            };
            vbox2.PackStart(addAccountButton);
            // Authorization runs synchronously inside the click handler, and Refresh follows so
            // the new account's calendars are listed.
            addAccountButton.Clicked += (sender, args) =>
            {
                var r = new AccountAuthorizer(brain.Client);
                r.Authorize(AuthorizationScopes.Calendar);
                Refresh();
            };
        }

        /// <summary>
        /// Loads profiles and the brain's current calendar id on the thread pool, then switches to
        /// the UI thread with Application.Invoke before touching widgets; TaskLogging records any
        /// exception the background task throws.
        /// </summary>
        private void Refresh()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                var profiles = calendarService.GetCalendarProfiles();
                var currentCalendarId = calendarService.GetSettings(brain.Id).CalendarId;
                Application.Invoke(() =>
                {
                    // When loading fails, it shows a message, logs only the first error and leaves
                    // the current rows as they are.
                    if (profiles.HasErrors())
                    {
                        Platform.Dialogs.ShowMessage(Localizer.GetText(Unscramble("2\u0014åçýþ\u008EàÁÚÛ¯¯\u0092¹³\u0083\u0083\u0090\u009AqYtlkOCSHl\u001D9#2\0", "")), Localizer.GetText(Unscramble("", "\t\u0003Iõ)q\u0089")),
                            new string[] { Localizer.GetText(Unscramble("", "ôï·KÌ=\u0080è")) });
                        Log.Error(LogMessage.Format(Unscramble("mZI/.?\u007F+F\n\u0011\u000F¢êñûûËÈÒÈ²è£¿®\u0090ÅÒ«di|ys\u001E\u000B", "Ñgï\u0005\u0092L") + profiles.Errors[0]));
                        return;
                    }

                    // Both are cleared together so the row numbers and the map keys stay in step.
                    calendarStore.Clear();
                    rowChoices.Clear();
                    var foundProfile = false;

                    calendarStore.SetValue(calendarStore.AddRow(), nameField, Localizer.GetText(Unscramble("ÉýúÎÆ×\u0099ùª£´¶\u0084«\u008E\u009A\u0098khrhrM[BT*,!w.\u0008=\u000C\u0012àâã÷ñÏ×ÕÏ«¦¾", "U\u0099ø¥`ìçb")));
                    // The selection falls back to row 0 when no calendar matches the saved id.
                    selectedRow = 0;
                    foreach (var profile in profiles.Item)
                    {
                        var text = profile.EmailAddress;
                        // Every calendar of every profile gets its own row; for example, profiles
                        // with 2 and 1 calendars fill rows 1, 2 and 3.
                        foreach (var cal in profile.Calendars)
                        {
                            var nr = calendarStore.AddRow();
                            calendarStore.SetValue(nr, nameField, cal.Summary + Unscramble("¥¤", "þHbÛ\u009D\u0019,JÊ)öÕ_.") + text + Unscramble("Y", ""));
                            CalendarChoice choice = default;
                            choice.AuthorizationId = profile.OAuth2AuthorizationId;
                            choice.CalendarId = cal.Id;
                            rowChoices[nr] = choice;
                            foundProfile = true;
                            // If the same calendar id shows up in more than one row, the last one
                            // found is selected.
                            if (cal.Id == currentCalendarId)
                            {
                                selectedRow = nr;
                            }
                        }
                    }

                    // selectedRow is set first, so if this selection raises SelectionChanged, the
                    // handler sees no change and returns early.
                    calendarListView.SelectRow(selectedRow);
                    if (foundProfile)
                    {
                        infoLabel.Text = Localizer.GetText(Unscramble("", ""));
                    }
                    else
                    {
                        infoLabel.Text = Localizer.GetText(Unscramble("]IFBZ[m\r>78\n\u00087\u001Aîìþóÿ×ÿÖÎµ¡¡±®Ê£\u0097\u0095q\\jnijDqX,\" 1=\u0011\u0019", "ÓlüÛÒ]nÁ"));
                    }
                }, true);
            }));
        }

        /// <summary>
        /// Asks the user to confirm a new calendar, then saves it in the background. The selection
        /// is put back to selectedRow on cancel, fault or service error.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs args)
        {
            if (calendarListView.DataSource.RowCount == 0)
            {
                return; // Nothing there
            }

            if (selectedRow == calendarListView.SelectedRow)
            {
                return; // Did not change
            }

            // A row of -1 means nothing is selected, so the saved row is selected again.
            if (calendarListView.SelectedRow == -1)
            {
                calendarListView.SelectRow(selectedRow);
                return;
            }

            // The dialog text depends on the change: from no calendar to one, from a calendar to
            // none (which clears the setting), or from one calendar to another.
            var isClearSelection = false;
            string profileText;
            if (selectedRow == 0)
            {
                profileText = Localizer.GetText(Unscramble("", "\u0099.®îM6"));
            }
            else if (calendarListView.SelectedRow == 0)
            {
                profileText = Localizer.GetText(Unscramble("\u0014>?\t\u0003\u0014TÆçàññÁèÓÕ¥©ª´®°\u008F\u0085\u008Ciiif2gCB[P(#18\u0016\0\u001E\u0010=äàöôÅÉÝáÜ¶¥»·\u0087", ""));
                isClearSelection = true;
            }
            else
            {
                profileText = Localizer.GetText(Unscramble("", "ÀÉH¾l"));
            }

            var cancelText = Localizer.GetText(Unscramble("ÎæîÕÇÁ\u0098þ¥¥±¼\u008C", "[ïòN$Kj\u0086l\u000B"));
            // The answer is checked by comparing the returned button text with cancelText.
            if (Platform.Dialogs.Ask(
                        Localizer.GetText(Unscramble("\u0095±¾\u008A\u0082\u0093ÕDe~\u007FsCnUW''46,6\t\u0007\u000Eèæèå³ðÂÆÕ¥", "±\u00030ìË]")),
                        profileText,
                        new[] { cancelText, Localizer.GetText(Unscramble("", "_!vòè\u0005\u0012ZB")) }
                ) == cancelText
            )
            {
                calendarListView.SelectRow(selectedRow);
                return;
            }

            var e = calendarListView.SelectedRow;	// Because Invoke is async, and the value changes by the time we get back into it
            // Row 0 clears the brain's calendar; any other row sends that row's authorization and
            // calendar ids from rowChoices.
            Task.Run<ServiceResults.Result>(() =>
            {
                if (isClearSelection)
                {
                    return calendarService.ClearCalendar(brain.Id);
                }

                return calendarService.SetCalendar(brain.Id, rowChoices[e].AuthorizationId, rowChoices[e].CalendarId);
            }).ContinueWith((task) =>
            {
                // An exception is logged and the earlier selection is restored.
                if (task.IsFaulted)
                {
                    Log.Error(LogMessage.Format(task.Exception.ToString()));
                    calendarListView.SelectRow(selectedRow);
                    return;
                }

                if (task.Result.HasErrors())
                {
                    Platform.Dialogs.ShowMessage(Localizer.GetText(Unscramble("¢\u0084\u0095\u0097lm?_pIJX^\u0001(<20\u0001\r\u0001)äüûÿóÃØ\u009Cí©³¢°", "ÃêÑfÕS=\u0007yLé\u001C")), Localizer.GetText(Unscramble("5\u0005\u000Cêþ½ÝÄÆÊÄÔ§\u008E\u00A0«\u008F\u0095ª\u0090\u0088eb~jlHIRY'", ",ÝX\u000EkâÌ®P²\u001CÙU")),
                        new string[] { Localizer.GetText(Unscramble("[USZZRm\t=7,\u0003", "\u0014òÐA\u009AjÝÜÆó")) });
                    Log.Error(LogMessage.Format(Unscramble("\u009C\u0089\u0098\u0098\u009Fm-e8xCY\u0014X#%59:\u0004\u001E\0Zíáüâ³\u0084ù×Ø³¨\u00A0ïü", "") + task.Result.Errors[0]));
                    calendarListView.SelectRow(selectedRow);

                    return;
                }

                // selectedRow changes only after a successful save, so later reverts go back to
                // this row.
                selectedRow = e;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("\u000F\n\u000C2\u0005\u001Fìâ½ÞÄÛÄÂÒ´å\u0095¶\u008F\u0080\u0082\u0090¿egwwDF\\fY7>868\u0015)\u001D\u001Aîæ÷", "sY\u000B\u0083\u009Cª"));

        /// <summary>
        /// Adds the first four key characters into a char seed, then XORs each text character with
        /// (seed + i * 7) % 255. For example, a seed of 100 gives 100 at i = 0 and 114 at i = 2.
        /// The result has the same length as the text.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(
                key[0] +
                key[1] +
                key[2] +
                key[3]
            );

            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }
    }
}
