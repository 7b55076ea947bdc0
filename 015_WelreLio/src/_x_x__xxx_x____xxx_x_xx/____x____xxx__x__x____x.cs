/*
 * Implements a window for importing data: the user picks a format, chooses a file or folder for
 * it, waits for a background analysis, and then imports into a fixed target folder, either locally
 * or into the organization offered by the second radio button. The state field decides which
 * widgets UpdateControls shows. Choosing a source calls Analyze, which sets that state when its
 * worker ends. The import button then runs RunImport or, for one importer type with the
 * organization target, TransferBrain. Every background path reports through one progress object
 * tied to sessionId, which ClearProgress ends; closing the window cancels both token sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio._x_x__xxx_x____xxx_x_xx._xx_xxx__x_x_x_x_x_x__x_;
using WelreLio._x_x__xxx_x____xxx_x_xx;
using WelreLio._x_x__xxx_x___xx4;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    /// <summary>
    /// Window class whose base supplies Title, Width, Content, Close and OnClosed; the constructor
    /// builds the widgets, so every widget field is set before any handler can run.
    /// </summary>
    public class ____x____xxx__x__x____x : ___xxx___x____xxx__xx_x
    {
        /// <summary>
        /// Result of the latest Analyze call; RunImport and the post-import folder lookup read its
        /// values, so it must come from a finished analysis of the current source.
        /// </summary>
        private WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_._x_xxx_xx__xxx__x_xxx_x analysis;
        /// <summary>
        /// Fixed importer instances whose order matches the rows of formatList, because handlers
        /// index this list with formatList.SelectedRow.
        /// </summary>
        private readonly List<WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_._xxxx_x__x_xx_x__x_____x> importers;
        /// <summary>
        /// Importer used by the next Analyze and import; set from the list in OnChooseClicked or to
        /// a fresh instance in the public path setter.
        /// </summary>
        private WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_._xxxx_x__x_xx_x__x_____x selectedImporter;
        private WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx brain;
        private readonly Guid targetFolderId;
        private readonly string targetFolderName;
        private WelreLio._x_x__xxx_x____xxx_x_xx._xx_xxx__x_x_x_x_x_x__x_._____x__x___xx_xxxx__xx previewPanel;
        /// <summary>
        /// Drives UpdateControls; Analyze moves it from Analyzing to ReadyToImport or
        /// AnalysisFailed when its worker ends.
        /// </summary>
        private ImportState state;
        /// <summary>
        /// True only while the shared radio button is active; it decides the confirmation prompt,
        /// the target passed to the import, and whether TransferBrain is used.
        /// </summary>
        private bool importToOrganization;
        /// <summary>
        /// Null when no operation is reporting; ReportProgress silently drops messages while it is
        /// null.
        /// </summary>
        private WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x progress;
        /// <summary>
        /// Time of the previous press on the format list, used to detect a double click within half
        /// a second.
        /// </summary>
        private DateTime? lastClickTime;
        /// <summary>
        /// An empty string means no source has been chosen, which stops the radio handler from
        /// starting an analysis.
        /// </summary>
        private string selectedPath = "";
        private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Log = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(Decode("tOKwN\"#?v\u001B\u0003\u001E\u001F\u000Fíù¾ÞóÕÃÁÎ\u0089\u00AD£¦\u0089\u0081\u0093\u0086¦df\"CN\n_JM", "\u008B#&ïÕüx"));
        private string helpText;
        private WelreLio._xxxxx_____xx_xx__x_xxxx.__x____x___xxx_xxx_x_x_ importService;
        /// <summary>
        /// Both token sources are created once per window and cancelled only in OnClosed, so a
        /// cancelled window cannot start further work on them.
        /// </summary>
        private CancellationTokenSource importCancellation;
        private Xwt.TextEntry fileEntry;
        private Xwt.ListBox formatList;
        private Xwt.Button chooseButton;
        private Xwt.Button importButton;
        private Xwt.Button cancelButton;
        private Ixlerio.IIxlerioWrapperView helpView;
        private CancellationTokenSource analyzeCancellation;
        private Xwt.HBox helpBox;
        private Xwt.RadioButton localRadio;
        private Xwt.RadioButton sharedRadio;
        private Xwt.HBox fileBox;
        /// <summary>
        /// Fresh for each analysis and reset to Guid.Empty by ClearProgress; the import and
        /// transfer calls reuse the value from the last analysis.
        /// </summary>
        private Guid sessionId;
        private Guid accountId;
        /// <summary>
        /// Window phases; each value has its own widget layout in UpdateControls.
        /// </summary>
        private enum ImportState : int
        {
            SelectSource = 0,
            Analyzing = 1,
            ReadyToImport = 2,
            Importing = 3,
            AnalysisFailed = 4
        }
        /// <summary>
        /// Order matters: help text must be loaded before BuildLayout, because BuildLayout selects
        /// the first format row and the selection handler searches helpText; UpdateControls must
        /// follow BuildLayout because it touches the widgets it creates.
        /// </summary>
        public ____x____xxx__x__x____x(WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx __xx_x___xx_x___x_x_x_x_)
        {
            brain = __xx_x___xx_x___x_x_x_x_;
            // Seven importers are listed; only the second receives the brain, and OnImportClicked
            // checks for that type to route organization imports to TransferBrain.
            importers = new List<WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_._xxxx_x__x_xx_x__x_____x> {
                new WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_._x__xx_x_xxx_xx_xx__x_xx(),
                new WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.___xx_x_x_xxx_______xx(brain),
                new WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.___x_x_x_x________xxxx_(),
                new WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.__xx__x_x_x_xx__xx___x_x(),
                new WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_._x_x__x____x_xx____x__x(),
                new WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_._xxxx___x_xx__xxxx__xxxx(),
                new WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.___x_x__xxx__x____xxxx_x()
            };
            // The target folder is read once from a static member, so every analysis and import in
            // this window goes to the same folder.
            targetFolderId = _xxx_x__x__x__xxxx__xx__.__x___x_xx____xx_x__x_xx;
            targetFolderName = _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._x_x_x_xxx___x__x_______(targetFolderId);
            importToOrganization = false;
            importService = _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<WelreLio._xxxxx_____xx_xx__x_xxxx.__x____x___xxx_xxx_x_x_>();
            analyzeCancellation = new CancellationTokenSource();
            importCancellation = new CancellationTokenSource();
            // GetManifestResourceStream returns null when the resource is not embedded, and
            // StreamReader then throws, so the constructor fails unless the help resource is
            // present.
            using (Stream manifestResourceStream = System.Reflection.Assembly.GetAssembly(typeof(____x____xxx__x__x____x)).GetManifestResourceStream(Decode("tOKwN\"#?v\u001B\u0003\u001E\u001F\u000Fíù¾ÞóÕÃÁÎ\u0089\u00AD£¦\u0089\u0081\u0093\u0086¦df\"CN\n_JM", "")))
            {
                using (StreamReader sr = new StreamReader(manifestResourceStream))
                {
                    helpText = sr.ReadToEnd();
                }
            }
            state = ImportState.SelectSource;
            BuildLayout();
            UpdateControls();
        }
        /// <summary>
        /// Starts an analysis for a given path without showing a file dialog, using a new instance
        /// of the first importer type rather than the list entry.
        /// </summary>
        public void _xxxx_x_xx_x_x_xx___xx(string path)
        {
            selectedPath = path;
            fileEntry.Text = Path.GetFileName(selectedPath);
            selectedImporter = new WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_._x__xx_x_xxx_xx_xx__x_xx();
            Analyze();
        }
        private void OnFormatSelectionChanged(object sender, EventArgs e)
        {
            ((Xwt.Widget)chooseButton).Sensitive = !(formatList.SelectedRow == -1);
            // The help text is only looked up when a row is selected; with no selection only the
            // choose button's sensitivity changes.
            if (formatList.SelectedRow != -1)
            {
                // Finds the start of this format's section by a marker built around the importer's
                // name; if the marker is absent the help view keeps its previous text.
                int num = helpText.IndexOf(Decode("LG", "\u0091ûL\u008C") + importers[formatList.SelectedRow]._xx__xxxx_xx_xx_xxx + Decode("OF", "ËN\u00156\u0092aâ"), StringComparison.Ordinal);
                if (num != -1)
                {
                    string text = helpText.Substring(num);
                    // The section is cut at the next terminator when one is found, otherwise it
                    // runs to the end of helpText; trailing newlines are then trimmed.
                    if (text.IndexOf(Decode("éöïô", "\u000C9T+\u0018M"), StringComparison.Ordinal) != -1)
                    {
                        text = text.Substring(0, text.IndexOf(Decode("¿¤\u009D\u008A", "`9b\u0096LØÎO\u0003½\u0017.½î"), StringComparison.Ordinal));
                    }
                    text = text.TrimEnd('\n');
                    helpView._xxxxxxx_x___xx_x_xx_x__.__xx__x_x_x_x_xx__x_x._______xx_xxx__x_x_x____(helpView._xxxxxxx_x___xx_x_xx_x__.__xx__x_x_x_x_xx__x_x._xxxxx_xx__xx_x_xx______, text);
                }
                // This importer type is the one OnChooseClicked opens a folder dialog for, so the
                // button gets a different label than for file-based formats.
                if (importers[formatList.SelectedRow] is WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.___x_x_x_x________xxxx_)
                {
                    chooseButton.Label = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "\u0008uÝd>gö"), 0, false);
                    return;
                }
                chooseButton.Label = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("\u008B¤\u00A0¸¬\u0091¨\u009A\u009Bnfw9M@@VY5\u000E&:8", "EÖºë$Z¶ò:\u009E\u0011"), 0, false);
            }
        }
        /// <summary>
        /// Only organization imports are confirmed; local imports start at once.
        /// </summary>
        private void OnImportClicked(object sender, EventArgs e)
        {
            if (importToOrganization)
            {
                string cancelText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("\u0008$,+\t\u0003Z8ãçóòò", "Í.î_x[\u00166z\u001D"), 0, false);
                string text;
                // The same two answers are offered on every platform, but cancel is placed second
                // on Mac and first elsewhere.
                if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
                {
                    text = _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xxxx_x_x_x___xxxxxxx__(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "F\u008B])Tål\u0085¿¼"), 0, false), WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("ÕÎÚÞÊË\u0082¤µ·\u008D\u008EÞ\u00A0\u009Ftc}uE`]GQ78:4\u0006<\03\u0005íøæðÎÀìÇÝª¤", ""), new string[]
					{
						Path.GetFileName(selectedPath),
						brain._xxx_x_____xxxx_x__xx_xx._x_xx____x_xx____x_____x
					}), new string[]
					{
						WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "\u0090A°N\u0090åc"), 0, false),
						cancelText
					});
                }
                else
                {
                    text = _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xxxx_x_x_x___xxxxxxx__(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("w(<<(\u0015,\u0006\u0017\u0011ëì¼ÍÉÓÂÐ", "Pcä¥Åñ.\u008E"), 0, false), WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "j4§++] \u001A\u008AJ²Ø\u0099ÓÐ"), new string[]
					{
						Path.GetFileName(selectedPath),
						brain._xxx_x_____xxxx_x__xx_xx._x_xx____x_xx____x_____x
					}), new string[]
					{
						cancelText,
						WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("ÜñÓÅÃÌû¯¬¸´\u0085Ç¹\u009A\u008Ei\u007F`YW]DXP", ""), 0, false)
					});
                }
                // A null answer, meaning the dialog was dismissed, is treated like cancel, and the
                // widgets stay enabled.
                if (text == null || text == cancelText)
                {
                    return;
                }
            }
            ((Xwt.Widget)importButton).Sensitive = false;
            ((Xwt.Widget)localRadio).Sensitive = false;
            ((Xwt.Widget)sharedRadio).Sensitive = false;
            // The target radios and import button are disabled first, so the target cannot change
            // while the background work runs.
            ReportProgress(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("5îúþêëâÄÕ×\u00AD®þ\u0084ª\u0084\u009E\u0087\u0093lnYznJ^G", ""), 0, false), 0);
            // Only the importer built with the brain uses the transfer path, and only for the
            // organization target; every other combination goes through RunImport.
            if (importToOrganization && selectedImporter is WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.___xx_x_x_xxx_______xx)
            {
                TransferBrain();
                return;
            }
            RunImport();
        }
        /// <summary>
        /// Runs on a worker thread: it builds a value from the brain with the current sessionId,
        /// submits it to the organization, and then moves to the UI thread for an optional folder
        /// choice before closing the window.
        /// </summary>
        private void TransferBrain()
        {
            WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.EnableExceptionLogging(Task.Run(delegate
            {
                WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____xx_xx_x_x___x___xx_x value = brain.__xxxx__xx_x__xx_xxxxxx_(sessionId, Guid.NewGuid());
                WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<WelreLio.___xx_xxx_________xx_x__.___xxx_xx____x_x_xxxxxx_> result = brain._x_xx__xx____xxx____x___(((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x__xx_x_x__xx_x_x_)brain._xxx_____xx___x_xxx_xx__).Id, value, true, false);
                // On failure the message is reported and the method returns without closing the
                // window, so the user still sees the progress text.
                if (result._xxx____xxx_xxx_xx___xx_())
                {
                    ReportProgress(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("\u0016\u000B\u001D\u001B\tö§ÀöíÑÉüÊ¤º®¢´\u008B\u0085´\u0098hdjr", "\u000EJ©]á\u001D"), 0, false), 0);
                    return;
                }
                // Folder selection needs a window, so the rest runs on the application thread.
                Xwt.Application.ExecuteOnApplicationThread(delegate
                {
                    // The folder dialog only appears when the result item's flag is set; otherwise
                    // a single message is reported.
                    if (result.Item.__x_____x___xxx_xxxxx__)
                    {
                        _x___xx__x_xx_x_____x___ folderSelection = new _x___xx__x_xx_x_____x___(result.Item);
                        folderSelection._xxxx__x_x_xxx_xx___x(__x___x_x__xxxx_xx_x___x.Current);
                        // A null selection means the dialog was cancelled, so nothing is reported
                        // for that case.
                        if (folderSelection.__xx_xx__xxxxxx________x != null)
                        {
                            if (brain._x_xx_xx___x_xxxxx_x__x(result.Item.__x_x_x__xx__xxx_xxx___, folderSelection.__xx_xx__xxxxxx________x, true)._xxx____xxx_xxx_xx___xx_())
                            {
                                ReportProgress(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("\u008D¦¢¶\u0092\u0093À\u00A0\u0092asb|CSKQz\"#=--\u0003", ""), 0, false), 0);
                            }
                            else
                            {
                                ReportProgress(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "éoÏwÝ;\u009AS¯"), 0, false), 0);
                            }
                        }
                    }
                    else
                    {
                        ReportProgress(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "Ó´ó\u0017Èä©M"), 0, false), 0);
                    }
                    // The window closes on every path through this block, which triggers OnClosed
                    // and ends the progress entry.
                    base.Close();
                }, true);
            }, importCancellation.Token));
        }
        /// <summary>
        /// XORs each character with a value derived from the key: the first four key characters are
        /// summed into c, and character i is XORed with (c + 7·i) % 255. For example, with c = 10,
        /// character 0 uses 10, character 1 uses 17 and character 2 uses 24. Applying the same key
        /// twice returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum is cast to char, so it wraps modulo 65536; the key must have at least four
            // characters or indexing throws.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The modulo keeps each mask in 0 to 254, so only the low byte of each character
                // changes.
                array[i] ^= (char)(((int)c + i * 7) % 255);
            }
            return new string(array);
        }
        /// <summary>
        /// Runs the import on a worker thread with the values from the last analysis, logs the
        /// created items, and then closes the window on the UI thread, optionally opening the
        /// created folder.
        /// </summary>
        private void RunImport()
        {
            WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.EnableExceptionLogging(Task.Run(delegate
            {
                // A null target means a local import; the organization target is read from the
                // current account only when importToOrganization is set.
                WelreLio.___xx_xxx_________xx_x__.____xxxxx_xxxx_____xxx? target = null;
                if (importToOrganization)
                {
                    target = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx._xxx_x_____xxxx_x__xx_xx._xx_x_x_xx__x_x__x_xx__x;
                }
                WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<List<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x>> value = importService._x_x_x_x___x________x_xx(sessionId, analysis._xx_x_x_x_x_____x___xxx, targetFolderId, targetFolderName, target, analysis.__xx__x___x___xxxxx___, selectedImporter.__xx__xxx___x___xx_xx_xx, analysis.__xxx_x___xxxx__x_x__, importCancellation.Token, new Action<string, int>(ReportProgress));
                // On failure only the first error is reported, or an empty message if there is
                // none, and the window stays open.
                if (value._xxx____xxx_xxx_xx___xx_())
                {
                    ReportProgress(value.Errors.FirstOrDefault() ?? "", 0);
                    return;
                }
                ReportProgress(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("ô©»½«\u0094É\u00AD\u009A\u0091tgwmE", ""), 0, false), 0);
                // The log is written on the worker thread before the UI step, and only when at
                // least one item was created.
                if (value.Item.Count > 0)
                {
                    WriteImportLog(value.Item, selectedPath);
                }
                Xwt.Application.Invoke(delegate
                {
                    // The ids and item list are copied into locals before Close, because closing
                    // runs OnClosed, and the later steps must not depend on the window.
                    Guid createdId = analysis._xx_x_x_x_x_____x___xxx;
                    Guid parent = targetFolderId;
                    List<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x> items = value.Item;
                    base.Close();
                    if (items.Count > 0)
                    {
                        _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("2ïùÿåêáÅÒÖ®¯á\u0093¯\u0096\u0084\u0080\u008AEm{s~PNV}55';;*\u0007\u0001\u0017\rò", "¥X\u0083ù}q\u0091â"), 0, false), WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("e^J.:;\u00124\u0005\u0007\u001D\u001E®ÂüçóÑÙõÝË£®\u00A0¾\u0086\u00AD\u0085\u0085\u0097hj]vRFBC", ""), 1, new string[]
						{
							items.Count.ToString(Decode("Ê»", ""))
						}));
                    }
                    // The offer to open the result is only made for local imports.
                    if (!importToOrganization)
                    {
                        string openOption = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "\u0093O\u00964dú?_ÄÄ"), 0, false);
                        string closeOption = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("#\u001D\u001B\u0002\u0012ê¥ÑøÎÄËÙ", ""), 0, false);
                        if (_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xxxx_x_x_x___xxxxxxx__(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("ZwQG]By-*>6\u0007I'\u0018\u000CìøåÛðËÝØÞ¶¬", "\u009Dõh\u0017Î\\¸@"), 0, false), WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("Êçá÷íÒéÝÚ®¦·ù\u009A\u008Aµ\u009C\u008FUh~cJJcC_/\n=74\n", "¥¢Ëoó"), 0, false), new string[]
							{
								openOption,
								closeOption
							}) == openOption)
                        {
                            // The created folder is found among the children of the target folder
                            // by matching its id to the analysis value passed to the import; if no
                            // child matches, nothing is opened.
                            WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x folderById = _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._____xxxx______x_xx__xxx(parent, true, true, false).Find(delegate(WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x t)
							{
								return t._x_x__x____xx_xx__xx_xxx == createdId;
							});
                            if (folderById != null)
                            {
                                // With a current window, one of two methods on it opens the
                                // folder, chosen by whether a second static member is set; without
                                // a current window a static method opens it instead.
                                if (__x___x_x__xxxx_xx_x___x.Current != null)
                                {
                                    if (__x___x_x__xxxx_xx_x___x.__x_xx___xx_x_x__x___x__ != null)
                                    {
                                        __x___x_x__xxxx_xx_x___x.Current._x_x_x_xx___x_x_x_xx_x__(folderById);
                                        return;
                                    }
                                    __x___x_x__xxxx_xx_x___x.Current._xxxxx_xx__x____xxxx_xxx(folderById, (WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x____x_x_x_x_x_xxxx__)null, parent, true);
                                    return;
                                }
                                __x___x_x__xxxx_xx_x___x.____x__x___xxx_x__x____x(folderById, default(Guid?), default(Xwt.Rectangle?));
                            }
                        }
                    }
                }, true);
            }, importCancellation.Token));
        }
        /// <summary>
        /// Builds a text log of an import, with a header of version, platform, UTC time and source
        /// path, then one line per created item, and writes it to a new file in the log folder.
        /// </summary>
        private void WriteImportLog(List<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x> items, string sourcePath)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Only the Windows check picks the platform text; every other platform gets the second
            // string.
            string value = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows ? Decode("\"\u0015íîþïì", "") : Decode("", "8Çì\u0081¶%Tï\u0092");
            // Version uses the null-conditional operator, so a missing version leaves that part
            // empty instead of throwing.
            stringBuilder.Append(Decode("@sGkBVW+l", "\u0095\u0008H.3¾4/[\u008AÃDë") + System.Reflection.Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("¾", "¸y\u001FM") + value + Decode("õñÃ", "") + __x_xxx__xx__xx__x__x__._xxx_xx_x_x__x_x_x____xx + Environment.NewLine);
            stringBuilder.Append(DateTime.UtcNow.ToString(Decode("", "2Ò\u008CÈàû")) + Environment.NewLine);
            stringBuilder.Append(Decode("éÁÈ®º¼ö¹\u0091\u0099\u009B\u0097f(f{mKYF\u0019&5!8|", "") + sourcePath + Environment.NewLine);
            stringBuilder.Append(Decode("wBT\u0018Y)!84\u0015\0\u001E\u0010^êîùÿÂÜÜ\u0096Þ«¾¾½À\u0089\u0081\u0081Üfn2pNTKGH&.q<*\u0014\u0004\u001A\u001C¢ýøò¾ÌÁÃÕ³¼ï¦¯\u008B\u0088\u0097\u008Ar&/BuMX\u0012T!>n79C\u000E\u0004\u001D_òâ´ú\u0082ÙÂØÜ©©¾ú\u0088\u0086Ï\u0082\u0095`,`uTZLS\u001D *&8N", "") + Environment.NewLine);
            foreach (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x current in items)
            {
                string text = "";
                // Only the two item types tested here supply a name; any other item type is logged
                // without one.
                if (current is WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x)
                {
                    text = ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x)current).Name;
                }
                else
                {
                    if (current is WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__)
                    {
                        text = ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__)current).Name;
                    }
                }
                string name = current.GetType().Name;
                // Every item is cast to the base type to read its Id; an item not derived from it
                // would throw InvalidCastException.
                string text2 = ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x__xx_x_x__xx_x_x_)current).Id.ToString();
                string value2;
                // Example: an item with no name gives "id, separator, type name", while a named
                // item also gets the name between two more decoded strings.
                if (string.IsNullOrEmpty(text))
                {
                    value2 = text2 + Decode("X[", "") + name;
                }
                else
                {
                    value2 = text2 + Decode("8;", "") + name + Decode("~yB", "Î½Qt^IçdT\u001Cã'") + text + Decode("«", "");
                }
                stringBuilder.Append(value2 + Environment.NewLine);
            }
            // CreateDirectory does nothing when the folder already exists, so the write only fails
            // for reasons such as permissions.
            string logFolder = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x.__x_x__x_x__xxxx_x_x_x__();
            Directory.CreateDirectory(logFolder);
            // The file name is formatted from the current UTC time, so each import gets its own
            // log file.
            File.WriteAllText(Path.Combine(logFolder, string.Format(Decode("ÕÎÚÞÊË\u0083¿¦´\u0090\u009A¯\u008CÎ<tmb[\u0004}z\u0013!(\u000C\u0012)E\u0002\u001BP÷øï·ÌÈÉ", "ZùmÚÝ\t\u0091\u000F"), DateTime.UtcNow)), stringBuilder.ToString());
        }
        /// <summary>
        /// Precondition: a format row is selected; the button is disabled when SelectedRow is -1,
        /// and the double-click handler checks that before calling here.
        /// </summary>
        private void OnChooseClicked(object sender, EventArgs e)
        {
            selectedImporter = importers[formatList.SelectedRow];
            List<string> list = new List<string>();
            string[] extensions = selectedImporter._xx_xxx__x_xx_xx_xxx___x;
            for (int i = 0; i < extensions.Length; i++)
            {
                string text = extensions[i];
                // Mac filters take bare extensions; other platforms get a prefix added to each
                // one.
                string item = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? text : (Decode("ÎÅ", "ï\u009AÇ\u0092") + text);
                list.Add(item);
            }
            // The path is cleared before the dialog, so cancelling leaves no source selected, and
            // the radio handler then skips re-analysis.
            selectedPath = "";
            if (selectedImporter is WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.___x_x_x_x________xxxx_)
            {
                Xwt.SelectFolderDialog selectFolderDialog = new Xwt.SelectFolderDialog(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("hE_YO0\u000F;8\u000C\u0008\t[/ææôûëàÂØß§»\u0094¾¿\u0089\u0083\u0094®k}|r", ""), 0, false));
                selectFolderDialog.Multiselect = false;
                if (!selectFolderDialog.Run(__x___x_x__xxxx_xx_x___x.Current))
                {
                    return;
                }
                selectedPath = selectFolderDialog.Folder;
            }
            else
            {
                Xwt.OpenFileDialog openFileDialog = new Xwt.OpenFileDialog(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("ÆûíËÙÆý©¦¢º»Í¹\u0094\u0094edzSuOOuQ^*\"3\u000F\u000B\u001D\u001C\u0012", "ý\u0001k%m\u0097\u00A0Çæ+M"), 0, false));
                // A single filter holds all of the importer's patterns and is made the active one.
                openFileDialog.Filters.Add(new Xwt.FileDialogFilter(Decode("G~rsO[", "õ¬îsP\n"), list.ToArray()));
                openFileDialog.ActiveFilter = openFileDialog.Filters[0];
                openFileDialog.Multiselect = false;
                if (!openFileDialog.Run(__x___x_x__xxxx_xx_x___x.Current))
                {
                    return;
                }
                selectedPath = openFileDialog.FileName;
            }
            fileEntry.Text = Path.GetFileName(selectedPath);
            Analyze();
        }
        /// <summary>
        /// Switches the window to the analyzing layout at once, then runs the analysis on a worker
        /// thread and applies the final state on the UI thread.
        /// </summary>
        private void Analyze()
        {
            state = ImportState.Analyzing;
            UpdateControls();
            ((Xwt.Widget)importButton).Sensitive = false;
            // Ends any previous progress entry and resets sessionId before the worker creates new
            // ones.
            ClearProgress();
            // The token only stops the task from starting if the window is already closed; it is
            // also passed into the analysis call.
            WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.EnableExceptionLogging(Task.Run(delegate
            {
                try
                {
                    Guid orgId;
                    if (importToOrganization)
                    {
                        accountId = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx._xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx;
                        orgId = ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x__xx_x_x__xx_x_x_)__x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx._xxx_____xx___x_xxx_xx__).Id;
                    }
                    else
                    {
                        accountId = Guid.Empty;
                        orgId = Guid.Empty;
                    }
                    // Each analysis gets a new session id, and the new progress entry is tagged
                    // with it.
                    sessionId = Guid.NewGuid();
                    progress = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x._x_xxx_____x__x__x__xx_("", WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx.Active, WelreLio.___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx.None);
                    progress._xxxxx_xx_x_xx_xx_x = sessionId;
                    // Progress messages from the analysis are reported with a percent of -1; the
                    // final message of the analysis is reported the same way.
                    analysis = _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_.__xx__x__xxxxx_x_x__xx__>()._x_xxx_x___xxxx__x_x__x(selectedImporter, selectedPath, sessionId, targetFolderId, importToOrganization, accountId, orgId, analyzeCancellation.Token, delegate(string name)
                    {
                        ReportProgress(name, -1);
                    });
                    ReportProgress(analysis._xxxx___x________x____xx, -1);
                }
                catch (Exception ex)
                {
                    // Any exception is logged in full, and the user sees a failure text followed
                    // by the exception message.
                    Log._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("|^RF5)0.\u0004\u000CO\u0010\u001CíççëÅ\u0087ÊÀÎª¤¶ø¶\u008B\u009D\u009B\u0089w*rwqPHFH+&>m~", "Ó\u0099¿ûù\u0081·") + $"{ex}"));
                    ReportProgress(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("=\u0016òæâã°ðÂÖÂ±\u00AD¬¢¸\u0080\u00AD\u0093\u0090m}}s", "§òlmE"), 0, false) + Environment.NewLine + ex.Message, -1);
                }
                // If no analysis result exists, for example when the first analysis threw, the
                // state becomes AnalysisFailed.
                state = (analysis?.___xx__x__x__xxxxxx__x__ ?? false) ? ImportState.ReadyToImport : ImportState.AnalysisFailed;
                // Widget changes are marshalled to the UI thread; the import button is re-enabled
                // here, but AnalysisFailed hides it.
                Xwt.Application.Invoke(delegate
                {
                    ((Xwt.Widget)importButton).Sensitive = true;
                    UpdateControls();
                }, true);
            }, analyzeCancellation.Token));
        }
        /// <summary>
        /// Cancelling first stops running work from reporting, and ClearProgress then marks any
        /// progress entry completed before the base close logic runs.
        /// </summary>
        protected override void OnClosed()
        {
            analyzeCancellation.Cancel();
            importCancellation.Cancel();
            ClearProgress();
            helpView._xxx___xxxx____xxx_x_x_();
            base.OnClosed();
        }
        private void OnCancelClicked(object sender, EventArgs e)
        {
            base.Close();
        }
        /// <summary>
        /// Marks the current progress entry completed, publishes it once more and drops it, so
        /// later ReportProgress calls do nothing until Analyze creates a new one.
        /// </summary>
        private void ClearProgress()
        {
            sessionId = Guid.Empty;
            if (progress != null)
            {
                progress._xxx__xxxxx____xxxxx_xx_ = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx.Completed;
                _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(progress);
                progress = null;
            }
        }
        /// <summary>
        /// Overwrites the message and percent on the shared entry and republishes it; calls made
        /// with no active entry are ignored.
        /// </summary>
        private void ReportProgress(string message, int percent)
        {
            if (progress == null)
            {
                return;
            }
            progress._xxx__xx__xx___xxx_x_x_ = message;
            progress.__xxxxx_xxxxx__x_xxxxxxx = percent;
            _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(progress);
        }
        /// <summary>
        /// Builds the target radios, the two-column area with the format list on the left and the
        /// file, preview and help widgets on the right, and the button row.
        /// </summary>
        private void BuildLayout()
        {
            base.Title = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("¿\u0090ucaneANZR#e\u00060\u0014\u000B\u000B", ""), 0, false);
            base.Width = 550;
            base.Padding = 0;
            Xwt.VBox mainBox = new Xwt.VBox();
            Content = mainBox;
            Xwt.VBox targetBox = new Xwt.VBox();
            targetBox.Margin = 15;
            targetBox.MarginBottom = 0;
            mainBox.PackStart(targetBox);
            localRadio = new _x_x__x__xx_x____xxxx(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("=\u0016òæâãÚÌÍßÕ¦æ\u008C¤¸\u0085\u009F\u0097·d\u007FMd|ME", "\u0008$&\"/\\B×"), 0, false));
            string sharedLabel = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("ÞóÕÃÁÎ\u0085¡®º²\u0083Å³\u009De\\`ToEB\\w/\u0005<45\r", ""), 0, false);
            // The shared option is usable only when the brain and both of its members exist and
            // the static flag is set.
            bool hasOrganization = brain != null && brain._xxx_x_____xxxx_x__xx_xx != null && brain._xxx_____xx___x_xxx_xx__ != null && _xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____;
            if (hasOrganization)
            {
                sharedLabel = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("Êçá÷íÒéÝÚ®¦·ù\u009F\u0081\u0088§\u0095@{q~p", "ëùp-\u009C¦"), new string[]
				{
					brain._xxx_x_____xxxx_x__xx_xx._x_xx____x_xx____x_____x,
					brain._xxx_____xx___x_xxx_xx__.Name
				});
            }
            // When the static flag is off, an extra explanation is appended to the shared label.
            if (!_xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____)
            {
                sharedLabel = sharedLabel + DecodeText("\u0012", "\\pc\u0002<") + WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("]PLUrZ,8:5\u000FF \u0018\u0011ýÂüÍÈÂìÇÝª¤\u0081ª°", ""), 0, false);
            }
            localRadio.Active = true;
            sharedRadio = new _x_x__x__xx_x____xxxx(sharedLabel)
            {
                WidthRequest = 500
            };
            ((Xwt.Widget)sharedRadio).Sensitive = hasOrganization;
            sharedRadio.Active = false;
            // Putting both radios in one group makes them mutually exclusive, and the handler
            // below runs when the choice changes.
            sharedRadio.Group = localRadio.Group;
            targetBox.PackStart(localRadio);
            targetBox.PackStart(sharedRadio);
            // Switching target ends the current progress entry and, if a source was already
            // chosen, analyzes it again for the new target.
            localRadio.Group.ActiveRadioButtonChanged += delegate
            {
                ClearProgress();
                importToOrganization = (localRadio.Group.ActiveRadioButton == sharedRadio);
                if (selectedPath != "")
                {
                    Analyze();
                }
            };
            Xwt.HBox columnsBox = new Xwt.HBox();
            mainBox.PackStart(columnsBox);
            Xwt.VBox leftBox = new Xwt.VBox();
            // Each column asks for half the window width, 550 / 2 = 275.
            leftBox.WidthRequest = (double)base.Width / 2.0;
            leftBox.Margin = 15;
            columnsBox.PackStart(leftBox);
            Xwt.VBox rightBox = new Xwt.VBox();
            rightBox.WidthRequest = (double)base.Width / 2.0;
            rightBox.Margin = 15;
            rightBox.MarginLeft = 0;
            columnsBox.PackStart(rightBox);
            formatList = new _x__xxxx_x_x__x___x_x___();
            ((Xwt.Widget)formatList).HeightRequest = 220;
            for (int i = 0; i < importers.Count; i++)
            {
                // A row shows the importer's name, a separator and, when it has extensions, the
                // list of them inside delimiters.
                string text = importers[i]._xx_xxx__x_xx_xx_xxx___x.Length != 0 ? (DecodeText("Ö(", "þ@Fy\u0085Ð") + string.Join(DecodeText("KN", "z^DJ0"), importers[i]._xx_xxx__x_xx_xx_xxx___x) + DecodeText("Ñ", "ÊÛrß\u001CJ")) : "";
                string item = importers[i]._xx__xxxx_xx_xx_xxx + DecodeText("\u009F", "¡èqÃÙä\u0010l") + text;
                formatList.Items.Add(item);
            }
            leftBox.PackStart(formatList, true);
            formatList.SelectionChanged += OnFormatSelectionChanged;
            ((Xwt.Widget)formatList).ButtonPressed += delegate(object sender, Xwt.ButtonEventArgs e)
            {
                if (!((Xwt.Widget)formatList).Sensitive)
                {
                    return;
                }
                // A press counts as a double click when the toolkit reports two presses or when it
                // comes within 0.5 seconds of the previous press. Example: presses at 0.0 s and
                // 0.3 s trigger, and a third at 0.6 s also triggers, because the time is updated
                // on every press.
                if (e.MultiplePress == 2 || (lastClickTime.HasValue && DateTime.Now - lastClickTime.Value < TimeSpan.FromSeconds(0.5)))
                {
                    if (((Xwt.Widget)chooseButton).Sensitive)
                    {
                        OnChooseClicked(null, null);
                    }
                    e.Handled = true;
                }
                lastClickTime = new DateTime?(DateTime.Now);
            };
            fileBox = new Xwt.HBox();
            rightBox.PackStart(fileBox);
            ___x__xx___xx__x_xx__x__ fileLabel = new ___x__xx___xx__x_xx__x__(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("ØõïÉßÀÿ«¨¼¸¹Ë¿\u009C\u008Fpju", "Á\u0087\u0081ÆP\tÆ/äD"), 0, false));
            fileBox.PackStart(fileLabel);
            fileEntry = new __x_x_x_xxxxx_____xxxxxx();
            fileEntry.PlaceholderText = DecodeText("", "ÁÖ\u0083À");
            if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
            {
                ((Xwt.Widget)fileEntry).MarginTop = 5;
                ((Xwt.Widget)fileEntry).MarginBottom = 7;
            }
            // The entry is read-only and only shows the chosen file name; the full path stays in
            // selectedPath.
            fileEntry.ReadOnly = true;
            fileBox.PackStart(fileEntry, true);
            previewPanel = new WelreLio._x_x__xxx_x____xxx_x_xx._xx_xxx__x_x_x_x_x_x__x_._____x__x___xx_xxxx__xx(targetFolderId, brain, false, false, 8, null);
            ((Xwt.Widget)previewPanel).HeightRequest = 178;
            ((Xwt.Widget)previewPanel).WidthRequest = 225;
            rightBox.PackStart(previewPanel, true, false);
            Xwt.HBox buttonBox = new Xwt.HBox();
            buttonBox.MarginRight = 15.0;
            buttonBox.MarginBottom = 15.0;
            mainBox.PackStart(buttonBox);
            cancelButton = new _xx_x____x___xxx____x__x(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("\u00AD\u0083\u0089qc}4bIAUX(", "Ã$´Sµ\u009Diª]ÍM«"), 0, false));
            importButton = new _xx_x____x___xxx____x__x(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("\u000B$ 8,\u0011(\u001A\u001Bíçè¸ÔÉÛÝË´\u0085»¡¨\u008C\u0084", "z\u000B²\n§½Åüá>ð\u009C\u008D\u0092¨"), 0, false));
            chooseButton = new _xx_x____x___xxx____x__x(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", ""), 0, false));
            // All three buttons are passed to a static helper on the base class before packing.
            ___xxx___x____xxx__xx_x.______x__x__xx_x___xx__x(new Xwt.Widget[]
			{
				cancelButton,
				importButton,
				chooseButton
			});
            // PackEnd fills from the right edge, so on Mac import is rightmost with cancel to the
            // left, and elsewhere cancel is rightmost with import leftmost.
            if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
            {
                buttonBox.PackEnd(importButton);
                buttonBox.PackEnd(chooseButton);
                buttonBox.PackEnd(cancelButton);
            }
            else
            {
                buttonBox.PackEnd(cancelButton);
                buttonBox.PackEnd(chooseButton);
                buttonBox.PackEnd(importButton);
            }
            cancelButton.Clicked += OnCancelClicked;
            importButton.Clicked += OnImportClicked;
            chooseButton.Clicked += OnChooseClicked;
            ((Xwt.Widget)importButton).Visible = false;
            // The factory returns the widget to pack and sets helpView through the out parameter;
            // OnFormatSelectionChanged and OnClosed use that view later.
            Xwt.Widget widget = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_x_x_xx__x_x__xxx_xx_(Ixlerio._xxxx__x_x_x_x____x_xxx_.ScriptFunction, true, out helpView);
            _xxxxxx_x_xxx__xxxx_xx_x._x_xx__xx__xxxx_xxxxx__x(helpView._xxxxxxx_x___xx_x_xx_x__);
            helpView._xxxxxxx_x___xx_x_xx_x__._xx_xx_x_xxxx_x____x__xx(5, 5, 5, 5);
            helpView._xxxxxxx_x___xx_x_xx_x__._xxxxx_xx__x_xx_x_x_x__x();
            helpView._xxxxxxx_x___xx_x_xx_x__._____x__x_x___xxxx__x = 90;
            widget.HeightRequest = 270;
            widget.Margin = 1;
            helpBox = new Xwt.HBox
            {
                BackgroundColor = __xxx___x__xx__xx__x_.___xxx____x____xxxx__
            };
            helpBox.PackStart(widget, true);
            rightBox.PackStart(helpBox);
            // The first row is selected after its handler and chooseButton exist, so the selection
            // event can set the help text and the button label.
            formatList.SelectRow(0);
        }
        /// <summary>
        /// Same transform as Decode: the sum of the first four key characters plus 7·i, modulo 255,
        /// is XORed into character i.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] ^= (char)(((int)c + i * 7) % 255);
            }
            return new string(array);
        }
        /// <summary>
        /// Sets only visibility and the format list's sensitivity for each state; the import
        /// button's enabled flag is handled separately by Analyze and OnImportClicked.
        /// </summary>
        private void UpdateControls()
        {
            switch (state)
            {
                case ImportState.SelectSource:
                    ((Xwt.Widget)importButton).Visible = false;
                    ((Xwt.Widget)chooseButton).Visible = true;
                    ((Xwt.Widget)previewPanel).Visible = false;
                    ((Xwt.Widget)helpBox).Visible = true;
                    ((Xwt.Widget)fileBox).Visible = false;
                    ((Xwt.Widget)formatList).Sensitive = true;
                    return;
                // Analyzing and ReadyToImport share one layout: the import button is shown and the
                // format list is locked.
                case ImportState.Analyzing:
                    ((Xwt.Widget)importButton).Visible = true;
                    ((Xwt.Widget)chooseButton).Visible = false;
                    ((Xwt.Widget)previewPanel).Visible = true;
                    ((Xwt.Widget)helpBox).Visible = false;
                    ((Xwt.Widget)fileBox).Visible = true;
                    ((Xwt.Widget)formatList).Sensitive = false;
                    return;
                case ImportState.ReadyToImport:
                    ((Xwt.Widget)importButton).Visible = true;
                    ((Xwt.Widget)chooseButton).Visible = false;
                    ((Xwt.Widget)previewPanel).Visible = true;
                    ((Xwt.Widget)helpBox).Visible = false;
                    ((Xwt.Widget)fileBox).Visible = true;
                    ((Xwt.Widget)formatList).Sensitive = false;
                    return;
                // Importing and AnalysisFailed match the analyzing layout except that the import
                // button is hidden.
                case ImportState.Importing:
                    ((Xwt.Widget)importButton).Visible = false;
                    ((Xwt.Widget)chooseButton).Visible = false;
                    ((Xwt.Widget)previewPanel).Visible = true;
                    ((Xwt.Widget)helpBox).Visible = false;
                    ((Xwt.Widget)fileBox).Visible = true;
                    ((Xwt.Widget)formatList).Sensitive = false;
                    return;
                case ImportState.AnalysisFailed:
                    ((Xwt.Widget)importButton).Visible = false;
                    ((Xwt.Widget)chooseButton).Visible = false;
                    ((Xwt.Widget)previewPanel).Visible = true;
                    ((Xwt.Widget)helpBox).Visible = false;
                    ((Xwt.Widget)fileBox).Visible = true;
                    ((Xwt.Widget)formatList).Sensitive = false;
                    return;
                default:
                    return;
            }
        }
    }
}
