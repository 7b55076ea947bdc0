/*
 * A dialog that searches a local brain by title and description text and then imports what it
 * finds. The constructor builds the layout and then wires input events. Changing any input
 * re-enables the search button through UpdateActionButton. PerformSearchAction runs
 * SourceDlg.SearchByDescription on a worker task, fills the list on the UI thread, and decides
 * whether the apply button may be used. PerformApplyResults then passes AllResults to
 * SourceDlg.ImportResults and blocks closing until the import ends. Every displayed string goes
 * through Decode and then Translator.Tr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Data;
using WelreLio.LocalBrain;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.ValviDex
{
    public class DescriptionDlg : BaseWindowSimple
    {
        /// <summary>
        /// Upper bound on the rows put into the list after a search. The header gets an extra note
        /// when more results than this were found.
        /// </summary>
        public const int OutputDlgMAXRESULTS = 50;
        readonly LocalBrainSourceDlg SourceDlg;
        /// <summary>
        /// Written by the worker task in PerformSearchAction and read later on the UI thread, both
        /// when the list is filled and when the results are imported.
        /// </summary>
        List<SearchResult> AllResults;
        Widget MainControlPane;
        Widget ProgressPane;
        TextEntry txtSearch;
        TextEntry txtCompare;
        ComboBox OutputFormat;
        Button btnActionButton;
        Label lblHelpText;
        Label lblPleaseWait;
        ListView lstResults;
        CheckBox chkExpandExtendedResults;
        CheckBox chkExpandVerboseLogging;
        readonly DataField<string> DFHeading = new DataField<string>();
        readonly DataField<string> DFSource = new DataField<string>();
        ListStore store;
        /// <summary>
        /// These translated labels are used twice: as the items of the format combo and as the
        /// values PerformSearchAction compares the selected text against. Both uses must keep the
        /// same strings.
        /// </summary>
        string V6 = Translator.Tr(Decode("\u001E6\u0008\t5\u0015æÛõçòÄÏÖþ¨©£¹ºÊ®\u008A\u008DdzawqhDQX4.!;/", "5îÞU&·Ýü"), 0, false);
        string V7 = Translator.Tr(Decode("Ag{xbDUjZ6!58\u0007-\u0019\u0016\u0012êë½ÎÉÇÚÑÕ°\u0085³´\u0085\u0094", "Ë\råH"), 0, false);
        string V9 = Translator.Tr(Decode("Fn`q]MNc]O*,7>&\0\u0011\u001B\u0011â¢ÇòÎÝÈÞÉ\u0088ª°¼\u008C\u0094", "T\u009ECÉï\u0090ÆfOz"), 0, false);
        string V10 = Translator.Tr(Decode(@"RZQOHctlud{nt~}&G In,\", "Qe*b¯\u0004\"ª\u0087v³\u0091¨"), 0, false);
        string VX = Translator.Tr(Decode(@"r_R]V.U\", ""), 0, false);
        /// <summary>
        /// Signature of the inputs from the last UpdateActionButton call. It lets that method tell
        /// a real change from a repeated event.
        /// </summary>
        string lastqq = "";
        /// <summary>
        /// Read by OnCloseRequested. It is false only while an import is running.
        /// </summary>
        bool _CanClosePane = true;

        public DescriptionDlg(LocalBrainSourceDlg sourcedlg) : base()
        {
            SourceDlg = sourcedlg;
            // Initialize must run first because ConnectEvents subscribes to widgets that
            // Initialize creates.
            Initialize();
            ConnectEvents();
        }

        void ConnectEvents()
        {
            // Every input change leads to UpdateActionButton, so editing the search after a run
            // disables applying the old results.
            txtSearch.Changed += delegate { UpdateActionButton(); };
            txtCompare.Changed += delegate { UpdateActionButton(); };
            OutputFormat.SelectionChanged += delegate { UpdateActionButton(); };
            chkExpandExtendedResults.Toggled += delegate { UpdateActionButton(); };
            chkExpandVerboseLogging.Toggled += delegate { UpdateActionButton(); };
            btnActionButton.Clicked += delegate { PerformSearchAction(); };
        }

        void PerformSearchAction()
        {
            // Maps the selected combo text back to a format. Text that matches none of the five
            // labels throws rather than running a search in an unknown format.
            OutputHandler.FormatIndex OPFORMAT;
            if (OutputFormat.SelectedText == V6)
            {
                OPFORMAT = OutputHandler.FormatIndex.TDPFOR6;
            }
            else if (OutputFormat.SelectedText == VX)
            {
                OPFORMAT = OutputHandler.FormatIndex.TDPFORX;
            }
            else if (OutputFormat.SelectedText == V7)
            {
                OPFORMAT = OutputHandler.FormatIndex.NEWEXP;
            }
            else if (OutputFormat.SelectedText == V9)
            {
                OPFORMAT = OutputHandler.FormatIndex.EXPORT7;
            }
            else if (OutputFormat.SelectedText == V10)
            {
                OPFORMAT = OutputHandler.FormatIndex.LEGACYEXP;
            }
            else
            {
                throw new InvalidOperationException();
            }
            // Hides the input table behind the progress pane so nothing can be edited while the
            // search runs.
            btnActionButton.Sensitive = false;
            MainControlPane.Visible = false;
            ProgressPane.Visible = true;
            var OBJ = ProgressInfo.Create(Translator.Tr(Decode("ÉÿóÀêÜÝ\u0092¢¾¹½\u0080\u008Fµ\u0091akar2eC_\\V(*", "ßðC{S\u0087@äê~"), 0, false), SourceDlg.Brain, SourceDlg.Host.Window, ProgressInfo.ProgressStatus.Running, ProgressKind.Indeterminate);
            Dialogs.Current.SetProgress(OBJ);
            // Widget values are read here on the UI thread and captured for the worker task, which
            // never touches the widgets.
            string SearchTitle = txtSearch.Text;
            string Description = txtCompare.Text;
            bool ExtraInfo = chkExpandExtendedResults.State == CheckBoxState.On;
            bool Verbose = chkExpandVerboseLogging.State == CheckBoxState.On;
            Task.Run(() =>
            {
                var Errored = false;
                try
                {
                    // On failure, the catch below logs the error and leaves an empty list. The UI
                    // callback then still runs, and Errored selects the error header.
                    AllResults = SourceDlg.SearchByDescription(OPFORMAT, SearchTitle, Description, ExtraInfo, Verbose);
                }
                catch (Exception e)
                {
                    L.E(LogText.Format(Decode("×áÃÂÞÁÕ¬¤ñ¼ª\u0094\u0084\u009A\u009C#Zc}iOHC}+'4\u00160\u0001>\u0016\níéìó½\u0089\u008B", "Wv%\u009FÚ×\u0083íu") + e.Message + Decode("\r ", "-=R?") + $"{e}"));
                    Errored = true;
                    AllResults = new List<SearchResult>();
                }
                OBJ.Status = ProgressInfo.ProgressStatus.Finished;
                Dialogs.Current.SetProgress(OBJ);
                // Back on the UI thread, this restores the panes and rebuilds the list from
                // AllResults.
                Application.Invoke(() =>
                {
                    MainControlPane.Visible = true;
                    ProgressPane.Visible = false;
                    // SrvRes counts every result, before any filtering.
                    var SrvRes = AllResults.Count;
                    store.Clear();
                    // Within this callback, L is this list of results that did not come from the
                    // local brain. It is not the logger.
                    var L = AllResults.Where(r => r.SourceType != OutputHandler.SourceType.LocalBrain).ToList();
                    // True when any result came from elsewhere. In that case only those results
                    // are listed, and applying is disabled below.
                    bool LowCount = L.Count > 0;
                    List<SearchResult> Filtered;
                    if (LowCount)
                    {
                        Filtered = L;
                        lblPleaseWait.Text = Translator.Tr(Decode(@"֠ܿݱǸؓга69.4gsh", "Añ\u009C~|S\u0001AÏ"), 0, false) + Decode("ï", "@t\u0004\u001DÂ");
                    }
                    else
                    {
                        Filtered = AllResults;
                        lblPleaseWait.Text = Translator.Tr(Decode("¡\u0087\u009B\u0098EevKEWBT_&\u000E893\t\nZ)çúåûêÖ", "\u000Bümr:¯\u0089S\u0017äïÉ"), 0, false) + Decode("«", "þ\u0010R0");
                    }
                    var TotalCount = Filtered.Count;
                    int Rows = 0;
                    string HeaderText;
                    // Stops after OutputDlgMAXRESULTS rows. For example, 120 results produce 50
                    // rows, and TotalCount stays at 120 for the header.
                    foreach (var Res in Filtered)
                    {
                        var Row = store.AddRow();
                        store.SetValue(Row, DFHeading, Res.Heading);
                        store.SetValue(Row, DFSource, Res.Source);
                        Rows++;
                        if (Rows == OutputDlgMAXRESULTS)
                        {
                            break;
                        }
                    }
                    // The header has three cases. If all results are local and nothing failed, it
                    // shows the total. If the search failed, it shows an error text. Otherwise it
                    // shows the filtered count against the total.
                    if (LowCount is false && !Errored)
                    {
                        HeaderText = Translator.Tr(Decode(@"ԣڣѱ֠ݻݱItmstnu4+trrvxz|rb(,;dwc`h^", "kz0'nczÂ\u0089"), SrvRes.ToString(Decode("\u001Dj", "(")));
                    }
                    else if (Errored)
                    {
                        HeaderText = Translator.Tr(Decode("|(&+\u00173\09\u0017\tìæíðØÊËÝ×Øè\u0088¬¸\u0087\u0099\u0084\u009E\u0091hNunEAD", "\u0013Ânõ~$"), 0, false);
                    }
                    else
                    {
                        HeaderText = Translator.Tr(Decode(@"DcziR\I9897;da<irmwmnsϞğϜႀ\", "LܙǬdŅ["), TotalCount.ToString(Decode("\u0008}", "g¨\u008A«o²(_\u00AD§Ä")), SrvRes.ToString(Decode("Ò\u0093", "Q\r[")));
                    }
                    if (TotalCount > OutputDlgMAXRESULTS)
                    {
                        HeaderText += Decode("+", "bːٕ") + Translator.Tr(Decode("\u0094°\u008E\u0083¯\u009B\u0098VnbuADKqU\"&>?q \u0004\u0006\u0008öÄñïÍÍÃÄÔ", "\u001C¢\u001DöIr²S÷½F"), OutputDlgMAXRESULTS.ToString(Decode("\u0085â", "")));
                    }
                    lblHelpText.Text = HeaderText;
                    // Applying is allowed only when every result is from the local brain and at
                    // least one exists. In that case Filtered is AllResults, so the import
                    // receives exactly the listed set. After an error, SrvRes is 0, so the button
                    // stays off.
                    DefaultButton.Sensitive = !LowCount && SrvRes > 0;
                    lblPleaseWait.Visible = true;
                    lstResults.Visible = true;
                }, true);
            });
        }

        void PerformApplyResults()
        {
            // Disables both buttons and closing, so the dialog cannot be dismissed or re-applied
            // while the import runs.
            DefaultButton.Sensitive = false;
            CloseButton.Sensitive = false;
            MainControlPane.Visible = false;
            ProgressPane.Visible = true;
            _CanClosePane = false;
            var OBJ = ProgressInfo.Create(Translator.Tr(Decode("V~pAm]^\u0013-?:<\u0007\u000E6\u0010áëáò²ñÏÁÔÞ¥¤º¼", "s\u008DÓ;·ÈU3"), 0, false), SourceDlg.Brain, SourceDlg.Host.Window, ProgressInfo.ProgressStatus.Running, ProgressKind.Determinate);
            Dialogs.Current.SetProgress(OBJ);
            Task.Run(() =>
            {
                var Errored = false;
                try
                {
                    // The callback updates the shared progress object on each report, which gives
                    // a determinate progress bar.
                    SourceDlg.ImportResults(AllResults, Progress =>
                    {
                        OBJ.Progress = Progress;
                        Dialogs.Current.SetProgress(OBJ);
                    });
                }
                catch (Exception e)
                {
                    L.E(LogText.Format(Decode("\u0095¯½\u0080\u009C\u0087\u0093mg0skWE]]a\r73>\u0011\u001F\u0017?ééêÔòÇøÔÈÓ§®±ûÏÉ", "A1~@E:L") + e.Message + Decode("¡\u009C", "Ö=ò\u0088 ") + $"{e}"));
                    Errored = true;
                }
                OBJ.Status = ProgressInfo.ProgressStatus.Finished;
                Dialogs.Current.SetProgress(OBJ);
                Application.Invoke(() =>
                {
                    // The flag is reset before Close because OnCloseRequested returns it. If it
                    // were still false, the close would be refused.
                    _CanClosePane = true;
                    Close();
                    // The error dialog appears only after this window has closed.
                    if (Errored)
                    {
                        Dialogs.Current.ShowError(Translator.Tr(Decode(@"ۚև", "OösÛ-\u0004"), 0, false), Translator.Tr(Decode("\u0093µ\u008D\u008E°\u0096dUkepBIT|V'!;<L,\u0008\u0014\u001BõøúõÏëÎÃÚ¬¿", "O:\u0091ºÛ\u000C"), 0, false));
                    }
                }, true);
            });
        }

        /// <summary>
        /// Returning false while _CanClosePane is unset keeps the window open during an import.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            return _CanClosePane;
        }

        /// <summary>
        /// Updates the ActionButton according to the textEntries changes
        /// </summary>
        void UpdateActionButton()
        {
            // Joins both texts, the format index and both check states, with separators into one
            // signature. Any change to an input changes qq.
            string qq = txtSearch.Text + Decode("$", "µx \n\u0011à¸-EÈ¸") + txtCompare.Text + Decode("Z", "e\raR\u008EH") + OutputFormat.SelectedIndex.ToString() + Decode("\u0019", "J\u001DÔ)þ¨*ÁÏ") + (chkExpandExtendedResults.State == CheckBoxState.On).ToString() + Decode(")", ";\u001Fñ\tO\u0091") + (chkExpandVerboseLogging.State == CheckBoxState.On).ToString();
            // An empty search text always disables the search button, whatever else changed.
            if (txtSearch.Text.Length == 0)
            {
                btnActionButton.Sensitive = false;
            }
            else if (qq != lastqq)
            {
                btnActionButton.Sensitive = true;
                DefaultButton.Sensitive = false;
            }
            // The signature is stored in every case. Clearing the text and then typing it back
            // therefore counts as a change.
            lastqq = qq;
        }

        void Initialize()
        {
            Title = Translator.Tr(Decode("NfxyeEVk%7\"4?\u0006.\u0018\u0019\u0013éêºÏËÝÜÒ", "«\u000B|Ôð:¥\u009A~"), 0, false);
            // The table holds all the inputs. The progress pane sits under it in the same VBox,
            // and PerformSearchAction and PerformApplyResults toggle between the two.
            var tbl = new Table();
            MainControlPane = tbl;
            {
                // ProgressPane starts hidden, and it is shown only while a search or an import
                // runs.
                var Prog = new Controls.ProgressPanel(SourceDlg.Host.Window, SourceDlg, false, false, 4);
                Prog.HeightRequest = 100;
                ProgressPane = Prog;
            }
            ;
            {
                var Pnl = new VBox();
                Content = Pnl;
                Pnl.PackStart(MainControlPane);
                Pnl.PackStart(ProgressPane);
                ProgressPane.MarginTop = 25;
                ProgressPane.MarginLeft = ProgressPane.MarginRight = 200;
                ProgressPane.Visible = false;
            }
            ;
            Widget Widget5ed1e33;

            // Each label is placed in column 0, and its input is placed in column 1 of the same
            // row.
            tbl.Add(new LabelEx(Translator.Tr(Decode("i_S \n<=2\u0002\u001E\u0019\u001DàïÕñþÊÂÓ\u0095\u0084\u00A0¾³", " RH+&Of"), 0, false) + Decode("á", "؆۬昌ޑ")), 0, 0, 1, 1, false, false,
                WidgetPlacement.End,
                WidgetPlacement.End
            );
            Widget5ed1e33 = new TextEntryEx
            {
                WidthRequest = 300
            };
            txtSearch = (TextEntry)Widget5ed1e33;
            tbl.Add(txtSearch, 1, 0, 1, 1, false, false,
                WidgetPlacement.End,
                WidgetPlacement.Center
            );
            tbl.Add(new LabelEx(Translator.Tr(Decode(@"Rط٭ݐљۣߥRnhsU]^\\K`\`kp|ܼ̉+̆Qܥؤ|ר̶", "\u0011Ý\u0014@"), 0, false) + Decode("\u00AD", "¢úÌ-\\¾î\u0016\u0091U")), 0, 1, 1, 1, false, false,
                WidgetPlacement.End,
                WidgetPlacement.End
            );
            txtCompare = new TextEntryEx();
            tbl.Add(txtCompare, 1, 1, 1, 1, false, false,
                WidgetPlacement.End,
                WidgetPlacement.End
            );
            tbl.Add(new LabelEx(Translator.Tr(Decode("ÉÿóÀêÜÝ\u0092¢¾¹½\u0080\u008Fµ\u0091akar2jD", " RH+&Of"), 0, false) + Decode("Â", "óp^6þU¸ñ«ª\u0004")), 2, 0, 1, 1, false, false,
                WidgetPlacement.End,
                WidgetPlacement.End
            );
            Widget W33f6fb9;
            {
                // The item order here decides the default. SelectedIndex 0 selects V7, which
                // PerformSearchAction maps to NEWEXP.
                var o46 = new ComboBoxEx { WidthRequest = 300};
                {
                    o46.Items.Add(V7);
                    o46.Items.Add(V9);
                    o46.Items.Add(V10);
                    o46.Items.Add(V6);
                    o46.Items.Add(VX);
                    OutputFormat = o46;
                    OutputFormat.SelectedIndex = 0;
                    W33f6fb9 = o46;
                }
            }
            tbl.Add(W33f6fb9, 3, 0, 1, 1, false, false,
                 WidgetPlacement.End,
                WidgetPlacement.End
            );
            var HBox30a2e97 = new HBox();
            chkExpandExtendedResults = new CheckBoxEx(Translator.Tr(Decode(@"˲پۙԭ؞Τڛӆ+l EY|p|~pԸ˹ƽ̪±ͺ}@Ђ", "\rió¬\u0098àa9îÏØ"), 0, false));
            chkExpandExtendedResults.State = CheckBoxState.Off;
            chkExpandVerboseLogging = new CheckBoxEx(Translator.Tr(Decode("`DZ_\u0003'4\u0005;\u0015\0\u0012\u0019äÌæ÷ñËÌ\u009Cë¥\u00A0«\u00AD", "{E"), 0, false));
            chkExpandVerboseLogging.State = CheckBoxState.Off;
            HBox30a2e97.PackStart(chkExpandExtendedResults);
            HBox30a2e97.PackStart(chkExpandVerboseLogging);
            tbl.Add(HBox30a2e97, 3, 1, 1, 1, false, false,
                WidgetPlacement.End,
                WidgetPlacement.End
            );
            {
                var pnl104 = new HBox();
                // The search button starts disabled, and UpdateActionButton enables it once the
                // search text is non-empty.
                btnActionButton = new ButtonEx(Translator.Tr(Decode(@"泣+j~zxx\\|vﭟ+~vyp~{:mqahݥԩؤср", "\u0089Ç\u0093MïÎè`õÉ_KÐ"), 0, false)) { Sensitive = false};
                lblHelpText = new LabelEx();
                pnl104.PackStart(btnActionButton);
                pnl104.PackStart(lblHelpText);
                tbl.Add(pnl104, 1, 2, 1, 3, false, false,
                     WidgetPlacement.Start,
                     WidgetPlacement.Center
                );
            }
            ;
            // The wait label and the results list stay hidden until the first search completes.
            lblPleaseWait = new LabelEx(Translator.Tr(Decode("I\u007Fs@j\\]\u0012\">9=\0\u000F5\u0011\u001EêâóµðÌÃÂÒ±¿", "໑㽑Npc(۶ȫ"), 0, false) + Decode("Ý", "/>W)"));
            tbl.Add(lblPleaseWait, 0, 3, 1, 1, false, false,
                WidgetPlacement.End,
                WidgetPlacement.End
            );
            lstResults = new ListView { HeightRequest = 180};
            tbl.Add(lstResults, 1, 3, 1, 3, false, false,
                WidgetPlacement.End,
                WidgetPlacement.End
            );
            // The store's two columns match the two ListView columns, which show the heading and
            // the source of each result.
            store = new ListStore(DFHeading, DFSource);
            lstResults.DataSource = store;
            lstResults.Columns.Add(new ListViewColumn(Translator.Tr(Decode("+\u001D\u0015æÈþóÌÀÜßÛ¢\u00AD\u008B¿¼\u0088\u0084\u0095×CmiyoA", "§\u001D\t\u009FdÇ÷P"), 0, false), new TextCellView(DFHeading)));
            lstResults.Columns.Add(new ListViewColumn(Translator.Tr(Decode("i_S \n<=2\u0002\u001E\u0019\u001DàïÕñþÊÂÓ\u0095\u0083¯¤²¬", "+Ú«}\u009DÜ"), 0, false), new TextCellView(DFSource)));
            lblPleaseWait.Visible = false;
            lstResults.Visible = false;
            Label w0 = new LabelEx(Translator.Tr(Decode(@"༓㌂۔ﲏಖǇ̃̈́L!OIC#᰼Ͼ⻸`brw5<KB@BA32&;76JUYʸΈ缀", "㺉蹣ﭧ푬ݕ"), 0, false));
            w0.Wrap = WrapMode.Word;
            tbl.Add(w0, 1, 4, 1, 3, false, false,
                WidgetPlacement.End,
                WidgetPlacement.End
            );
            // This button starts the import of AllResults.
            AddButton(Translator.Tr(Decode("Ag{xbDUjZ6!58\u0007-\u0019\u0016\u0012êë½ÈÄØÃ×Þ¡", "ͧ"), 0, false), delegate
            {
                PerformApplyResults();
            });
            // DefaultButton stays disabled until a finished search allows applying.
            DefaultButton.Sensitive = false;
            FinishLayout();
        }

        static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char.
            char Seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] Chars = text.ToCharArray();
            for (int i = 0; i < Chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (Seed + 7·i) mod
                // 255. For example, with a seed of 100, index 2 uses 114. Applying the same key a
                // second time restores the input.
                Chars[i] = (char)(Chars[i] ^ (Seed + i * 7) % 255);
            }
            return new string(Chars);
        }

        /// <summary>
        /// A shared static logger used by both worker tasks to record failures.
        /// </summary>
        static readonly ILogger L = LogManager.GetLogger(Decode("MHBlG]*$\u007F\u001C:\u0015\u0006\0\u0014ò§ÖþðÁíÝÞ\u0093\u00AD¿º¼\u0087\u008E¶\u0090`d`q", "\u0012$µ-*3"));
    }
}
