/*
 * A dialog that runs a query through a CarefulCopyTool, lists what it found, and then copies those
 * results. Every input widget reports to OnInputChanged, which turns the query button on only when
 * the first entry has text and the input differs from its last snapshot. RunQuery turns the combo
 * text into a QueryKind, runs the query on a background task and fills the list on the UI thread,
 * adding at most MaxListedResults rows. The action button is turned on only after a query with
 * results and no problems, and it starts RunCopy, which copies the stored _results, reports
 * progress and closes the dialog. _results and _canClose are shared between the UI thread and
 * these background tasks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using WelreLio.CarefulCopy;
using System.Threading.Tasks;
using WelreLio.Diagnostics;
using System.Linq;
using WelreLio;
using WelreLio.CarefulCopyToolDesktop;
using WelreLio.Common;

namespace WelreLio.CarefulCopyToolDesktop
{
	public class CarefulCopyToolWindow : ToolDialog
	{
		/// <summary>
		/// Caps how many rows the results list receives; when the shown set is larger, the summary
		/// gets an extra note with this number.
		/// </summary>
		public const int MaxListedResults = 50;

        /// <summary>
        /// Supplies the query and copy operations plus the session and target id used for progress
        /// reports and the progress widget.
        /// </summary>
        private WelreLio.CarefulCopy.CarefulCopyTool _tool;

        /// <summary>
        /// Written by the background task in RunQuery and read on the UI thread afterwards. RunCopy
        /// passes the whole list to CopyResults, not just the rows listed on screen.
        /// </summary>
        private List<WelreLio.Common.QueryResult> _results;

        /// <summary>
        /// The form and progress panels are swapped while an operation runs, so only one of them is
        /// visible at a time.
        /// </summary>
        private Widget _formPanel;

        private Widget _progressPanel;

        /// <summary>
        /// The query button stays off while this entry is empty.
        /// </summary>
        private TextEntry _queryEntry;
        private TextEntry _secondQueryEntry;

        /// <summary>
        /// Its items are the five _queryTypeText strings, and RunQuery selects the query kind by
        /// matching SelectedText against them.
        /// </summary>
        private ComboBox _queryTypeCombo;

        private Button _queryButton;

        private Label _summaryLabel;
        private Label _resultsLabel;

        private ListView _resultsList;

        private CheckBox _firstOptionCheck;
        private CheckBox _secondOptionCheck;

        private ListStore _resultsStore;

        /// <summary>
        /// These five localized labels are both the combo items and the keys RunQuery matches
        /// against. In that order they map to QueryKind First through Fifth, so a label and its
        /// kind must stay paired.
        /// </summary>
        private string _queryTypeText1 = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
            "\u008C¸¶»§\u0083\u0090©fz}y|Ci]Z.&7y\n\r\u0003\u0006\u001DéüÁ÷ðÁØ",
            "f\u000CM\u000B©e¼\u0084RÎ/\u0080o"
        ), 0, false);
		
		private string _queryTypeText2 = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
            "sU-.\u00106;4\u0008\u0004\u0017ãêõÓ÷ÄÀÜÝï\u009C§¹¨\u0083\u0083\u0086µ`jjzn",
            "®äE\\T\u008C"
        ), 0, false);
		
		private string _queryTypeText3 = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
            "¶\u009E\u0090bLz\u007FpL@[_&)\u00173\0\u0004\0\u0011SÈâüòìÆÌÐÐ°",
            "æ\u0013½9ñ\u008C\u0087ÃGÎ¹'S\u0085z=\u0083ÕEVË"
        ), 0, false);
		
		private string _queryTypeText4 = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
            "", "Iá5\u0094ªç.uiP"
        ), 0, false);
		
		private string _queryTypeText5 = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
            "\n:4\u0005)\u0001\u0012/áûþøÃÂêÜÝ¯¥¶ö\u009E\u0092\u0099\u0095\u0098kouMmJ^",
            "v\u009AâXO¦¤"
        ), 0, false);
        
        /// <summary>
        /// Holds the previous input snapshot so that OnInputChanged can tell a real change from a
        /// repeated event.
        /// </summary>
        private string _lastInputState = "";        
                
		/// <summary>
		/// Set to false while a copy runs; OnCloseRequested returns it, so the dialog can't be
		/// closed during a copy.
		/// </summary>
		private bool _canClose = true;
        
		/// <summary>
		/// XORs each character with (seed + i*7) % 255, where seed is the sum of the key's first
		/// four characters. For example, a seed of 300 gives the character at i = 2 the mask (300 +
		/// 14) % 255 = 59.
		/// </summary>
		static string Decode(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);

			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + (i*7)) % 255);
			return new string(chars);
		}

		/// <summary>
		/// The two columns of the results store, filled from each result's Name and Details.
		/// </summary>
		readonly DataField<string> _nameField = new DataField<string>();
		readonly DataField<string> _detailsField = new DataField<string>();

        /// <summary>
        /// BuildUi has to run before AttachEvents, because the handlers attach to widgets that
        /// BuildUi creates.
        /// </summary>
        public CarefulCopyToolWindow(WelreLio.CarefulCopy.CarefulCopyTool tool)
		{
            _tool = tool;

            BuildUi();
            AttachEvents();
		}

        /// <summary>
        /// Every input change goes to the same OnInputChanged check; only the query button starts a
        /// query.
        /// </summary>
        void AttachEvents()
		{
            _queryEntry.Changed += (sender, e) =>
            {
                OnInputChanged();
            };
            _secondQueryEntry.Changed += (sender, e) =>
            {
                OnInputChanged();
            };

            _queryTypeCombo.SelectionChanged += (sender, e) =>
            {
                OnInputChanged();
            };
            _firstOptionCheck.Toggled += (sender, e) =>
            {
                OnInputChanged();
            };
            _secondOptionCheck.Toggled += (sender, e) =>
            {
                OnInputChanged();
            };
			
            _queryButton.Clicked += (sender, e) =>
            {
                RunQuery();
            };
		}

        /// <summary>
        /// Runs the selected query off the UI thread, then shows its results and sets the summary
        /// and the copy button's state.
        /// </summary>
        void RunQuery()
		{
            QueryTypes.QueryKind queryKind;
            // Matching is on the displayed text. If nothing matches, the method throws before it
            // changes any UI state.
            if (_queryTypeCombo.SelectedText == _queryTypeText1)
			{queryKind = QueryTypes.QueryKind.First;
			}
			else if (_queryTypeCombo.SelectedText == _queryTypeText2)
			{queryKind = QueryTypes.QueryKind.Second;
			}
			else if (_queryTypeCombo.SelectedText == _queryTypeText3)
			{queryKind = QueryTypes.QueryKind.Third;
			}
			else if (_queryTypeCombo.SelectedText == _queryTypeText4)
			{queryKind = QueryTypes.QueryKind.Fourth;
			}
			else if (_queryTypeCombo.SelectedText == _queryTypeText5)
			{queryKind = QueryTypes.QueryKind.Fifth;
			}
			else throw new NotImplementedException();

            // Disables the query button and shows the progress panel. The button stays off until
            // OnInputChanged sees a changed input.
            _queryButton.Sensitive = false;
			_formPanel.Visible = false;
			_progressPanel.Visible = true;

            // The progress entry is reported as Running now and reported again as Finished after
            // the query, whether or not it failed.
            ProgressInfo queryProgress = ProgressInfo.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "S%\u0086±"), 0, false), _tool.Session, _tool.Target.Id, ProgressInfo.ProgressState.Running, ProgressKind.Query);

			ProgressCenter.Instance.Report(queryProgress);

			// Widget values are read here on the UI thread, so the background task only uses these
			// copies.
			var s1 = _queryEntry.Text;
			var s2 = _secondQueryEntry.Text;
			var b1 = _firstOptionCheck.State == CheckBoxState.On;
			var b2 = _secondOptionCheck.State == CheckBoxState.On;

			Task.Run(() =>
				{
					var failed = false;
					try
					{
						// If the query throws, the error is logged, the run is marked as failed,
						// and _results is set to an empty list so the UI step can still count it.
						_results = _tool.Query(queryKind, s1, s2, b1, b2);
					}
					catch (Exception exc)
					{
						Log.Error(WelreLio.Diagnostics.Logging.LogText.Format(Decode("mWUX4?;6\u000EG\n\0\u000Eêäö¸ÏÔÈÂÒ§¾\u0096¾°\u0081\u00AD\u009D\u009EPl`{\u007FFI\u0013\u0017a", "*pÔ¸´Ý\u009C") + exc.Message + Decode("ri", "") + String.Format("{0}", exc), Array.Empty<object>()), 103);
						failed = true;
						_results = new List<WelreLio.Common.QueryResult>();
					}

					queryProgress.State = ProgressInfo.ProgressState.Finished;
					ProgressCenter.Instance.Report(queryProgress);

					// All widget updates are sent through Application.Invoke so they run on the UI
					// thread.
					Xwt.Application.Invoke(() =>
						{
							_formPanel.Visible = true;
							_progressPanel.Visible = false;

							// a is the total result count, used in the summaries and in the copy
							// button check.
							var a = _results.Count;

							_resultsStore.Clear();

							List<WelreLio.Common.QueryResult> shown;
							// Any result whose status isn't Ok counts as a problem. If there are
							// problems, only those rows are listed and the label text changes to
							// match.
							var problems = _results.Where(r => r.Status != QueryTypes.ResultStatus.Ok).ToList();
							var hasProblems = problems.Count() > 0;

							if (hasProblems)
							{
								shown = problems;
								_resultsLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false) + Decode("o", "Á}W¾\u0090+ÇU");
							}
							else
							{
								shown = _results;
								_resultsLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÚÊÄÕùÑ¢\u009F±«\u008E\u0088\u0093\u0092ºolxtE\u0007bRM0 ')", "¼V\u00ADÛòç}"), 0, false) + Decode(";", "uý\u0080\râî§");
							}

							int shownCount = shown.Count;
							int i = 0;
							// Rows are added until MaxListedResults is reached. For 120 results, i
							// reaches 50 and the loop breaks after the 50th row.
							foreach (var r in shown)
							{
								int row = _resultsStore.AddRow();
								_resultsStore.SetValue(row, _nameField, r.Name);
								_resultsStore.SetValue(row, _detailsField, r.Details);

								++i;
								if (i == MaxListedResults)
									break;
							}

							string summary;

							// There are three summaries: a clean success with the total a, a
							// failure message, or a problem summary with the shown count and the
							// total.
							if (!hasProblems && !failed)
							{
								summary = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u00140\u000E\u0003/\u001B\u0018ÑïáôþÅÈðÒ£¥¿°ð¨\u008D\u0087\u0099jlcQqPBW", ""), new string[] { a.ToString(Decode("Y.", "qbsÏ´\t\u000F")) ?? "" });
							}
							else if (failed)
							{
								summary = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÒòÌÍñÙÚ\u0097©£¶\u0080\u008B\u008A²\u0094d`|}\u000FmWUX4?;6\u000E$\u000F\0\u001Bëþ", "Xû>\u0002]Ó"), 0, false);
							}
							else
							{
								summary = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("6\u001E\u0010áÍýþóÍßÚÜ§®\u0096°\u0081\u008B\u0081\u0092ÒAy`vRThZI-.", ""), new string[] { shownCount.ToString(Decode("L9", "¶áF#\u001E\u0088")) ?? "", a.ToString(Decode("-Z", "")) ?? "" });
							}

							// shownCount is the size of the whole shown list, not the rows added.
							// For example, 120 results add the note with the value 50.
							if (shownCount > MaxListedResults)
							{
								summary = summary + Decode("7", "aÛX\u0081s[i':[\u0005") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¿hfkWs@yWI,&-0\u0018\n\u000B\u001D\u0017\u0018¨ËýéÑÝýÖÆ\u0096¤¼\u00AD\u008F", "\u0097\u0010tÝÄ¶\r«Eê1á\u009C"), new string[] { MaxListedResults.ToString(Decode("]*", "$Ú\u000C\u0008ØÂd\u009Fë")) ?? "" });
							}

							_summaryLabel.Text = summary;

							// Copy is possible only with no problems and at least one result. A
							// failed query leaves _results empty, so a is 0 and copy stays off.
							_actionButton.Sensitive = !hasProblems && a > 0;

							_resultsLabel.Visible = true;
							_resultsList.Visible = true;
						}, true);
				});
		}
		
		/// <summary>
		/// Copies the stored _results on a background task, reporting percent progress, then closes
		/// the dialog and shows an error if the copy failed.
		/// </summary>
		void RunCopy()
		{
			// Both buttons are turned off and closing is blocked, so the dialog can't be used or
			// dismissed while the copy runs.
			_actionButton.Sensitive = false;
			_cancelButton.Sensitive = false;

			_formPanel.Visible = false;
			_progressPanel.Visible = true;

            _canClose = false;

            ProgressInfo copyProgress = ProgressInfo.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÄàþóßËÈáß±¤®µ¸\u00A0\u0082\u0093\u0095no!DxTGSZ)))", "V¥\u0082\u0004¬m"), 0, false), _tool.Session, _tool.Target.Id, ProgressInfo.ProgressState.Running, ProgressKind.Copy);

			ProgressCenter.Instance.Report(copyProgress);

			Task.Run(() =>
				{
					var failed = false;
					try
					{
						// Each percent reported by the tool is stored on copyProgress and the
						// entry is reported again.
						_tool.CopyResults(_results, new Action<int>((percent) =>
						{
							copyProgress.Percent = percent;
							ProgressCenter.Instance.Report(copyProgress);
						}));
					}
					catch (Exception exc)
					{
						// Logs the failure and marks the run as failed; Finished is still reported
						// afterwards.
						Log.Error(WelreLio.Diagnostics.Logging.LogText.Format(Decode("´\u0080cb~auLD\u0011\\J4$:<B,\u0008\u0012\u001DðøöÜÈÆË÷Ó\u00A0\u0099·©\u008C\u0086\u008D\u0090Ü)+", "") + exc.Message + Decode("\u0093Î", "") + String.Format("{0}", exc), Array.Empty<object>()), 180);
						failed = true;
					}
					
					copyProgress.State = ProgressInfo.ProgressState.Finished;
					ProgressCenter.Instance.Report(copyProgress);

					Xwt.Application.Invoke(() =>
						{
							// _canClose must be restored before Close, otherwise OnCloseRequested
							// would refuse to close.
							_canClose = true;
							this.Close();

							// The error is shown through ProgressCenter after the dialog has
							// closed.
							if (failed)
							{
								ProgressCenter.Instance.ShowError(
									global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "F~{ì)Ð\u007FK\u008B"), 0, false),
									global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u000F99:$\u0002\u0017(äøã÷þÁïÛØ¬¨©û\u0099\u009B\u0089\u0094\u0088tna{_B_VPK", "S\u0018Í\u0010\ríÔK\"Í"), 0, false));
							}
						}, true);
				});
		}

		/// <summary>
		/// The dialog closes only when this returns true, which is false while a copy runs.
		/// </summary>
		protected override bool OnCloseRequested()
		{
			return _canClose;
		}

		/// <summary>
		/// Keeps the query and copy buttons in step with the current input.
		/// </summary>
		void OnInputChanged()
		{
			// The snapshot joins both entries, the combo index and both check states with
			// separators, so a change to any of them changes the string.
			var s = _queryEntry.Text + Decode("K", "©µ\u000BÌò<\"¿Æ") + _secondQueryEntry.Text + Decode("²", "") + _queryTypeCombo.SelectedIndex + Decode("ã", "êî`eèÅJj\u0093\u0017") + (_firstOptionCheck.State == CheckBoxState.On) + Decode("H", "ð7ð\u001B\\µ(\u00041O") + (_secondOptionCheck.State == CheckBoxState.On);

			// An empty first entry always turns off the query button. Otherwise only a changed
			// snapshot turns it on and turns off copy, because the shown results no longer match
			// the input.
			if (_queryEntry.Text.Length == 0)
			{
				_queryButton.Sensitive = false;
			}
			else if (s != _lastInputState)
			{
				_queryButton.Sensitive = true;
				_actionButton.Sensitive = false;
			}

			// The snapshot is updated even when the entry is empty, so typing the same text again
			// later counts as a change.
			_lastInputState = s;
		}

        /// <summary>
        /// Lays out the form as a table (the first two numbers of each Add are column and row),
        /// builds the progress panel and the results list, and adds the copy action button.
        /// </summary>
        void BuildUi()
		{
			Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
				"¨\u001CX|4.6\u000E\u0001\u001F;/.9EQ@8\u001FøÚßáïàõÝÔÔ®¤¬¼¼oor~xblRuT6",
				"\u0094iIý\u000F6B!/"), 0, false);

			var b = new Table();
            _formPanel = b;

            // The progress panel is tied to the tool's target id and stays hidden until a query or
            // copy runs.
            var progressWidget = new ToolWidgets.ProgressWidget(_tool.Target.Id, _tool, false, false, 4, null);
			progressWidget.HeightRequest = 100;
            _progressPanel = progressWidget;
			_progressPanel.MarginTop = 25;
			_progressPanel.MarginLeft = _progressPanel.MarginRight = 200;
			_progressPanel.Visible = false;

			var vbox1 = new VBox();
			this.Content = vbox1;

			// Both panels are packed once; after that, operations only switch their visibility.
			vbox1.PackStart(_formPanel);
			vbox1.PackStart(_progressPanel);

			b.Add(new ContainerLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
                                     "¶\u009E\u0090bLz\u007FpL@[_&)\u00173\0\u0004\0\u0011SÂâüý",
                                     "¥c\u0099N°\u0085£ì«îÔ"), 0, false) + Decode("v","")), 0, 0, 1, 1);

            _queryEntry = new ContainerTextEntry() { WidthRequest = 300 };
			b.Add(_queryEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Center);

			b.Add(new ContainerLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
                                     "", 
                                     "ø`é\u0002ê\u009Bd"), 0, false) + Decode("Ä", "Ý¹\u0019NÅîÂ@")), 0, 1, 1, 1);

            _secondQueryEntry = new ContainerTextEntry();
			b.Add(_secondQueryEntry, 1, 1, 1, 1);

			b.Add(new ContainerLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
                                     "!\u0007\u001B\u0018ÂäõÊúÖÁÕØ§\u008D¹¶²\u008A\u008BÝ³l", 
				"Ì@µ¤ou\u000E[\u0013¦¾WtÎ"), 0, false) + Decode( "\u0001","¶8\u008AÁ\u000E¶\nÆe\u001B")), 2, 0, 1, 1);

            // The items are added in the order RunQuery maps to kinds. Index 0 is selected so that
            // a kind is always set.
            _queryTypeCombo = new ContainerComboBox() { WidthRequest = 300 };
            _queryTypeCombo.Items.Add(_queryTypeText1);
            _queryTypeCombo.Items.Add(_queryTypeText2);
            _queryTypeCombo.Items.Add(_queryTypeText3);
            _queryTypeCombo.Items.Add(_queryTypeText4);
            _queryTypeCombo.Items.Add(_queryTypeText5);
			_queryTypeCombo.SelectedIndex = 0;
			b.Add(_queryTypeCombo, 3, 0, 1, 1);

			var hboxt1 = new HBox();
			
			_firstOptionCheck = new ContainerCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                                Decode("", "XQ\u00A0úB9\u0011\u0016c"), 0, false));
			_firstOptionCheck.State = CheckBoxState.Off;

			_secondOptionCheck = new ContainerCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                                       Decode(
                                                                           "rR,-\u00119:7\t\u0003\u0016àëêÒôÅÇÝÞî\u0095«²¹\u009B",
                                                                           ""), 0, false));
			_secondOptionCheck.State = CheckBoxState.Off;

			hboxt1.PackStart(_firstOptionCheck);
			hboxt1.PackStart(_secondOptionCheck);

			b.Add(hboxt1, 3, 1, 1, 1);

			var hboxt = new HBox();

            // The button starts off and is turned on the first time OnInputChanged sees text in
            // the first entry.
            _queryButton = new ContainerButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                                       Decode(
                                                                           "¨\u009C\u0092`J|}rB^Y] /\u00151>\n\u0002\u0013UÒûõá÷ÀÛ",
                                                                           "iÜ\n\u009EÌ\u0013`¡"), 0, false)) { Sensitive = false };
			
            _summaryLabel = new ContainerLabel();

            hboxt.PackStart(_queryButton);
			hboxt.PackStart(_summaryLabel);

			b.Add(hboxt, 1, 2, 1, 3, false, false, WidgetPlacement.Start, WidgetPlacement.Center);

            _resultsLabel = new ContainerLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				Decode("", "Xf%ÀåK2\u008A_"), 0, false) + Decode("#", "[0@M"));

            b.Add(_resultsLabel, 0, 3, 1, 1);

            // The list is bound to _resultsStore, which has a text column for the name and one for
            // the details.
            _resultsList = new Xwt.ListView { HeightRequest = 180 };
            b.Add(_resultsList, 1, 3, 1, 3);

            _resultsStore = new ListStore(_nameField, _detailsField);
            _resultsList.DataSource = _resultsStore;

            _resultsList.Columns.Add(new ListViewColumn(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				Decode("Lxv{gCPi'9<6=\0(\u001A\u001Bíçè¸ßÁÍÝË¥", "Øb7\u0097"), 0, false),
                new TextCellView(_nameField)));

			_resultsList.Columns.Add(new ListViewColumn(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode(
                        "¤\u0080\u009E\u0093¿hiF~REQT[\u0001%26\u000E\u000FA7\u001Bðîà",
                        "(.´×ê%«\u0082Z\u009F"), 0, false),
                new TextCellView(_detailsField)));

			// The results label and list stay hidden until the first query finishes.
			_resultsLabel.Visible = false;
			_resultsList.Visible = false;

            var hintLabel = new ContainerLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                                           Decode(
                                                                               "",
                                                                               ""), 0, false))
			{ Wrap = WrapMode.Word};

            b.Add(hintLabel, 1, 4, 1, 3);

            // The action button runs RunCopy. It is turned off here, and only RunQuery's
            // clean-result check turns it on.
            AddActionButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				Decode(
                    "",
                    ";ÕfPfù\u001FNÐ¨¾/'ä"), 0, false), () =>
			{
                RunCopy();
			});

            _actionButton.Sensitive = false;
            
            FinishLayout();
		}

        /// <summary>
        /// A shared static logger used for the query and copy failure messages.
        /// </summary>
        static readonly WelreLio.Diagnostics.Logging.ILogger Log = WelreLio.Diagnostics.Logging.LogManager.GetLogger(
            Decode(
                "&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ì¯\u0099\u0099\u009AGcpIGY\\V] \u0008:;\r\u0007\u0008",
                ""));
	}
}
