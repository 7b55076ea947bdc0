using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	#nullable enable
	/// <summary>
	/// Dialog for triggering an AI brain scan.
	/// </summary>
	public class AiBrainstormDialog : PopupDialog, CancellableDialog
	{
		static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble("", ""));
		/// <summary>
		/// Screen information.
		/// </summary>
		readonly Xwt.Screen _screen;
		/// <summary>
		/// The current view.
		/// </summary>
		readonly WelreLio.Client.Views.BrainView _view;
		/// <summary>
		/// The owner window.
		/// </summary>
		readonly MainWindow _owner;
		/// <summary>
		/// The thought selector, when open.
		/// </summary>
		SearchPopup _contextSelector;
		/// <summary>
		/// The prompt text.
		/// </summary>
		string _prompt;
		/// <summary>
		/// The AI assistant.
		/// </summary>
		WelreLio.Core.AiAssistant _assistant;
		/// <summary>
		/// Welrelio client.
		/// </summary>
		readonly WelreLio.Client.BrainClient _brain;
		/// <summary>
		/// Height of the dialog.
		/// </summary>
		const int DialogHeight = 380;
		/// <summary>
		/// Font used.
		/// </summary>
		string _fontName;
		/// <summary>
		/// Size of the text font.
		/// </summary>
		float _fontSize;
		bool _isReplacement;
		/// <summary>
		/// The thought giving context to the request.
		/// </summary>
		WelreLio.Core.Model.Thought _contextThought;
		/// <summary>
		/// Indicates if the existing children are included.
		/// </summary>
		bool _useChildren;
		WelreLio.Core.Model.ThoughtStyle _thoughtStyle;
		float _creativity;
		WelreLio.Core.Model.AiAction _action;
		string _childrenText;
		WelreLio.Core.Model.Thought _parentThought;
		string _language;
		Xwt.VBox _mainBox;
		Xwt.Canvas _canvas;
		Xwt.HBox _contextButtonBox;
		WelreLio.Desktop.Controls.PromptTextBox _promptInput;
		DialogButton _contextButton;
		DialogCheckBox _useChildrenCheckBox;
		DialogLabel _creativityLabel;
		DialogSlider _creativitySlider;
		DialogComboBox _styleComboBox;
		DialogComboBox _languageComboBox;
		DialogButton _startButton;
		DialogButton _regenerateButton;

		/// <summary>
		/// Gets if the parent thought can be edited.
		/// </summary>
		bool CanEdit => _brain.CanEdit(WelreLio.Core.Model.EntityKind.Thought, _parentThought.Id);

		/// <summary>
		/// List of thoughts that were created.
		/// </summary>
		readonly List<System.Guid> _createdThoughtIds = new List<System.Guid>();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="screen">Screen information.</param>
		/// <param name="view">The current view.</param>
		/// <param name="owner">The owner window.</param>
		/// <param name="brain">Welrelio client.</param>
		/// <param name="settings">The settings to start from.</param>
		public AiBrainstormDialog(
			Xwt.Screen screen,
			WelreLio.Client.Views.BrainView view,
			MainWindow owner,
			WelreLio.Client.BrainClient brain,
			WelreLio.Core.Model.AiBrainstormSettings settings) : base (owner)
		{
			_screen = screen;
			_view = view;
			_owner = owner;
			_brain = brain;
			_prompt = settings.Prompt;
			_contextThought = settings.ContextThought;
			_useChildren = settings.UseChildren;
			_creativity = settings.Creativity;
			_thoughtStyle = settings.Style;
			_parentThought = settings.ParentThought;
			_language = settings.Language;
			var theme = brain.Context.Theme;
			_fontName = theme.FontName;
			_fontSize = PlexHost.Current.ThoughtFontSize * (_parentThought.Id == PlexHost.Current.ActiveThoughtId ? 1.2f : 1f);

			InitializeAssistant();
			InitializeComponent();
			HookEvents();
			LoadSettings();
			UpdateControls();
			Instance = this;
		}

		/// <summary>
		/// Initializes the fields.
		/// </summary>
		void InitializeAssistant()
		{
			_assistant = new WelreLio.Core.AiAssistant(App.Configuration, App.Services.Resolve<WelreLio.Client.IHttpClientFactory>().CreateClient());
		}

		/// <summary>
		/// Cancel.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
		void OnCancelClicked(object sender, System.EventArgs e)
		{
			CommandRunner.Run(Unscramble("¢¥¬¯\u0095×ÛÔaxp6vH\u0002\u0003M\u0003;=6", ""), true);
		}

		/// <summary>
		/// Shows the thought selector.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
		void OnContextButtonClicked(object sender, System.EventArgs e)
		{
			// First calculate an appropriate size.
			var bounds = App.WidgetLocator.GetScreenBounds(_contextButton);
			bounds.Width = 300;

			// Open it.
			var selector = new ThoughtSearchPopup(_contextButton, bounds, this, _brain, BuildHeader());
			_contextSelector = selector;

			// Return focus to the prompt when it closes.
			_contextSelector.Disposed += (s, args) =>
			{
				_promptInput.SetFocus();
			};

			// Listen for thoughts to select.
			selector.ThoughtSelected += OnThoughtSelected;

			// Update controls.
			_contextButton.Sensitive = _useChildrenCheckBox.State == Xwt.CheckBoxState.Off;
			_useChildrenCheckBox.Sensitive = _contextThought == null;
		}

		/// <summary>
		/// Thought selected.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event arguments.</param>
		private void OnThoughtSelected(
			object sender,
			SearchSelectionEventArgs args)
		{
			if (args.Item is SearchCommandItem) return;

			if (args.Count > 0)
			{
				if (args.Item.Kind == SearchItemKind.Thought)
				{
					if (args.OpenRequested)
					{
						PlexCommands.ActivateThought(args.Item.Entity.Id);
						return;
					}

					// Use the selected thought.
					_contextThought = _brain.GetThought(args.Item.Entity.Id).Thought;
					_contextButton.Label = _contextThought.Name;
				}
				CloseSelector();
			}

			// Update controls.
			_contextButton.Sensitive = _useChildrenCheckBox.State == Xwt.CheckBoxState.Off;
			_useChildrenCheckBox.Sensitive = _contextThought == null;
		}

		/// <summary>
		/// Closes the thought selector.
		/// </summary>
		void CloseSelector()
		{
			_contextSelector.Dispose();
		}

		/// <summary>
		/// Builds a dialog header.
		/// </summary>
		/// <returns>The widget.</returns>
		Xwt.Widget BuildHeader()
		{
			var header = new Xwt.HBox
			{
				Spacing = 5,
				MinHeight = 24,
			};
			header.BackgroundColor = WelreLio.Core.PlatformInfo.IsDarkTheme ? ThemeColors.HeaderDark : ThemeColors.HeaderLight;

			var menuButton = new IconButton(
					Unscramble("", "²Eßó/ØCô×"), null)
			{
				MinWidth = 24,
				MinHeight = 24,
				IsFlat = true,
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
					Unscramble("", "\u001C®Þñè¨«"), 0, false),
			};

			menuButton.Activated += (s, e) =>
			{
				var menu = BuildMenu(menuButton);

				if (WelreLio.Core.PlatformInfo.IsMac)
				{
					menuButton.IsPressed = true;

					// Release the button when the menu closes.
					menu.Closed += (menuSender, menuArgs) =>
					{
						menuButton.IsPressed = false;
					};
				}
			};

			header.PackEnd(menuButton);

			return header;
		}
		
		static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Builds a context menu.
		/// </summary>
		/// <param name="button">Triggering button.</param>
		Xwt.Menu BuildMenu(IconButton button)
		{
			var menu = PlexCommands.CreateMenu();

			var clearItem = new Xwt.MenuItem();
			clearItem.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				Unscramble("rT%'=>N&\u0007!\u0014ìÿöðëáÈÚÞ°¨¤¾±\u008B¨\u009A\u009Bnfw9]IIRH\u0002'!\"8\u001C\u001F&\u0011ïòéýè", "Þ;YÂè\u009F\u008D\rF"), 0, false);
			clearItem.Sensitive = _contextThought != null;

			// On clicked, clear the thought and update the controls.
			clearItem.Clicked += (s, e) =>
			{
				_contextThought = null;
				_contextButton.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				Unscramble("rT%'=>N&\u0007!\u0014ìÿöðëáÈÚÞ°¨¤¾±\u008B¨\u009A\u009Bnfw9M@XpU/<*.)0\u0003\u001D\u000Cçïú", "pÒD®\u0080|í`\u000B"), 0, false);
				CloseSelector();
				_contextButton.Sensitive = _useChildrenCheckBox.State == Xwt.CheckBoxState.Off;
				_useChildrenCheckBox.Sensitive = _contextThought == null;
			};
			menu.Items.Add(clearItem);

			WidgetHelper.ShowMenu(menu, button);

			return menu;
		}

		private void OnPromptChanged(
			object sender,
			Ixlerio.Text.TextChangedEventArgs e)
		{
			_prompt = _promptInput.Text;
		}

		/// <summary>
		/// Use all.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
		void OnUseChildrenClicked(
			object sender,
			System.EventArgs e)
		{
			_useChildren = _useChildrenCheckBox.Active;
			if (_useChildren)
			{
				_childrenText = GetChildrenText();
			}

			// Update (disable) controls.
			_contextButton.Sensitive = _useChildrenCheckBox.State == Xwt.CheckBoxState.Off;
			_useChildrenCheckBox.Sensitive = _contextThought == null;
		}

		/// <summary>
		/// Enforce multiple of five increase for weight.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
		void OnCreativityChanged(object sender, System.EventArgs e)
		{
			int step = 5;
			var rounded = System.Math.Round(_creativitySlider.Value / step) * step;
			if (_creativitySlider.Value != rounded)
			{
				_creativitySlider.Value = rounded;
			}
			_creativity = (float)_creativitySlider.Value;

			_creativityLabel.Text = $"{global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("µ\u0091akar2bCePP3*</%\u000C\u001E\u0012\u000CäøúõÏìÆ×Ñ«¬ü\u009A\u0092\u0082\u008F\u0081\u0095rbf`", ""), 0, false)}{Unscramble("~k", "")}{_creativity}{Unscramble("à", "ezØ\r¸ÞâÇT^ø")}";
		}

		/// <summary>
		/// Set the creation type.
		/// </summary>
		/// <param name="sender">Event source.</param>
		/// <param name="e">Event arguments.</param>
		void OnStyleChanged(object sender, System.EventArgs e)
		{
			if (System.Enum.TryParse(_styleComboBox.SelectedText, out WelreLio.Core.Model.ThoughtStyle style))
			{
				_thoughtStyle = style;
				Log.Info(WelreLio.Sys.Logging.LogMessage.Format(
					$"{Unscramble("", "É¬ödg\u009DG6ÓïÏ^")}{_thoughtStyle}"));
			}
		}

		/// <summary>
		/// Set the language.
		/// </summary>
		/// <param name="sender">Event source.</param>
		/// <param name="e">Event arguments.</param>
		void OnLanguageChanged(object sender, System.EventArgs e)
		{
			_language = _languageComboBox.SelectedText;
			App.Preferences.AiLanguage = WelreLio.Core.Localization.SupportedCultures[_languageComboBox.SelectedIndex + 1];
		}

		/// <summary>
		/// Create thoughts.
		/// </summary>
		/// <param name="sender">Event source.</param>
		/// <param name="e">Event arguments.</param>
		async void OnStartClicked(object sender, System.EventArgs e)
		{
			_action = WelreLio.Core.Model.AiAction.Start;

			await GenerateAsync(_action);
		}

		/// <summary>
		/// Regenerate new list.
		/// </summary>
		/// <param name="sender">Event source.</param>
		/// <param name="e">Event arguments.</param>
		async void OnRegenerateClicked(object sender, System.EventArgs e)
		{
			_action = WelreLio.Core.Model.AiAction.Regenerate;

			await GenerateAsync(_action);
		}

		/// <summary>
		/// Starts the creation of thoughts.
		/// </summary>
		/// <param name="action">The action to perform.</param>
		async System.Threading.Tasks.Task GenerateAsync(
			WelreLio.Core.Model.AiAction action)
		{
			if (!CanEdit) return;

			var progress = CreateProgress(action);

			// Close the dialog now, it will be replaced with a thought info dialog of the new thought (the old one will in
			// effect refresh on the new ones)
			Dispose();

			PlexCommands.AiCancellation = new CancellationTokenSource();
			var cancellation = PlexCommands.AiCancellation;
			var progressCancellation = new CancellationTokenSource();

			try
			{
				// Set up our request
				var systemPrompt = _assistant.BuildSystemPrompt(
					_action, _language);
				var userPrompt = _assistant.BuildPrompt(
					_action, _prompt, _thoughtStyle, _contextThought,
					_useChildren,
					_childrenText);

				var instructions = _assistant.GetInstructions(_action);
				var request = _assistant.BuildRequest(
					_action, instructions, userPrompt, _prompt,
					_language);
				var temperature = _creativity / 100f;
				var model = App.Preferences.AiModel ==
					WelreLio.Core.Model.AiModel.Gpt4o
						? OpenAI.ObjectModels.Models.Gpt_4o
						: _assistant.GetModelName(
						App.Preferences.AiModel);

				// Generate the request
				progress = UpdateProgress(progress, count: 10);

				// Advance the progress indicator while waiting for a response.
				WaitOnProgressAsync(progress, progressCancellation.Token, cancellation.Token, 10, 90, System.TimeSpan.FromSeconds(50));
				cancellation.Token.ThrowIfCancellationRequested();

				var response = await _assistant.SendAsync(
					systemPrompt, request, temperature, model, cancellation.Token);
				if (string.IsNullOrWhiteSpace(response))
				{
					Log.Error(WelreLio.Sys.Logging.LogMessage.Format($"{Unscramble(".æùá÷ñÕÈ\u0094Ý°¦½÷\u0091\u0095\u0089\u009D»K)gvm\u0005BFV-h $}\u0001\u0006\u0002\rù©", "cØ\u0083¼L\u0004\u00A0É")}"));
					throw new System.Exception(Unscramble("BrmUC]I$h)$2\tK=\tåéÏÜ¼ÔËÂ\u0098Ñ³¡¸û\u008D\u009BÐ\u0092\u0093vym5", "G]b\tÇ\u0013^"));
				}
				Log.Info(WelreLio.Sys.Logging.LogMessage.Format($"{Unscramble("$\u0018÷ûý÷ÓÂ\u008EÓÎ¬§ñ\u0097¯\u0083\u0083µ²9*", "Â\u0095ÕH\u0005ñÒ")}{response}"));
				cancellation.Token.ThrowIfCancellationRequested();

				// Make the add call.
				progressCancellation.Cancel();
				progress = UpdateProgress(progress, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
									Unscramble("\u008C¦·±\u008B\u008CÜ¸h\\gyhCCF~%)+'=\u0017\u0003\u001E\u0016;ïìøôÅ\u0087öÞÐ¬¿»³\u008F\u008F¬\u0099\u0093siaiHGA", "wgË\u001EÙ°u8ã\u0085Ä:"), 0, false), count: 90);
				var isNameOnly = action == WelreLio.Core.Model.AiAction.Start &&
					_prompt == _parentThought.Name;
				cancellation.Token.ThrowIfCancellationRequested();
				await ParseResponseAsync(response, _parentThought.Id, _action, isNameOnly);

				// Remember to update on close.
				App.LastBrainstormSettings = new WelreLio.Core.Model.AiBrainstormSettings(
					_prompt, _contextThought, _useChildren, _creativity, _thoughtStyle, _parentThought, _language);

				// Finish.
				var resultDialog = new AiResultDialog(_screen,
					_view, _owner, _brain,
					_createdThoughtIds, App.LastBrainstormSettings);
				resultDialog.CenterOn(_owner);
				resultDialog.Show();
			}
			catch (System.Exception ex)
			{
				HandleFailure(ex, progress, progressCancellation);
				return;
			}
			finally
			{
				PlexCommands.AiCancellation = null;
			}

			// Mark it as done.
			MarkDone(action, progress);
		}

		/// <summary>
		/// Creates a tracking object for the dialog.
		/// </summary>
		/// <param name="action">The type of request.</param>
		private WelreLio.Core.WorkInProgress CreateProgress(
			WelreLio.Core.Model.AiAction action)
		{
			var progress = WelreLio.Core.WorkInProgress.Create(
				action == WelreLio.Core.Model.AiAction.Start ?
					global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ôÞß©£´ô\u00A0\u0081»\u009E\u0092pk{nfMASO%?;6\u000E#\u0007\u0014\u0010ìí¿ßúÈÈÆÚ¶\u00A0¾°\u008A\u008D\u0083\u0086\u009Dj}CclPOGO3-", "\u000BÆ±-XM\u008C~çv"), 0, false) + Unscramble("\u0085\u008E", "`0X¼ÓLùæ\u0082\u0017A\u0011b¸¿") + _parentThought.Name + Unscramble("", "l}é×*·\u000CÚeèÄ.\u008F")
						: global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false) + Unscramble("#(", "YC Fí¢ù$ø\"k") + _parentThought.Name + Unscramble("¬»²\u008D", "}\u00AD\u001DFÌ}i1\u007FÉ"),
				WelreLio.Core.WorkInProgress.WorkIcon.Hourglass,
				WelreLio.Core.ProgressStyle.Start);
			progress.Progress = 1;
			progress.Style = WelreLio.Core.ProgressStyle.Clear;
			App.ProgressTracker.Update(progress);
			return progress;
		}

		/// <summary>
		/// Updates the indicator.
		/// </summary>
		/// <param name="progress">The indicator to update.</param>
		/// <param name="text">New text.</param>
		/// <param name="count">New count.</param>
		/// <param name="icon">New icon.</param>
		/// <returns>The indicator.</returns>
		private WelreLio.Core.WorkInProgress UpdateProgress(
			WelreLio.Core.WorkInProgress progress,
			string? text = null,
			int? count = null,
			WelreLio.Core.WorkInProgress.WorkIcon? icon = null
			)
		{
			if (!string.IsNullOrWhiteSpace(text))
			{
				progress.Text = text;
			}

			if (count.HasValue)
			{
				progress.Progress = count.Value;
			}

			if (icon.HasValue)
			{
				progress.Icon = icon.Value;
			}

			App.ProgressTracker.Update(progress);
			return progress;
		}

		/// <summary>
		/// Marked a WIP as done.
		/// </summary>
		/// <param name="action">Action that was completed.</param>
		/// <param name="progress">WIP to mark as done.</param>
		private void MarkDone(
			WelreLio.Core.Model.AiAction action,
			WelreLio.Core.WorkInProgress progress)
		{
			var text = action == WelreLio.Core.Model.AiAction.Start
				? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("§\u0083\u0090\u0094o` TuwB^MX.9\u0013>\u000C\u000C\u0002\u0016\nìãýÞÈÉÃÙÚê\u008F½·\u0085\u00A0\u008B\u009B\u0099vjfpN@z]S6-9,\u000C\u0012\u001F\u0001\u0018öüâò", "ß\u0008¼?ð.Ìùw7V"), 0, false) + Unscramble("8=", "·\u0084\u00A0;Ú)ßBÉú\u0087l3nØ") + _parentThought.Name + Unscramble("cf", "\u009EtRÛT¾¨Ñ\u0014ª!5Û")
				: global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "<È\nV\u0019îmGdeå*B"), 0, false) + Unscramble("ÌÑ", "\u009CÞº¶¶zV") + _parentThought.Name + Unscramble("qt", "");
			UpdateProgress(progress, null, 100,
				 WelreLio.Core.WorkInProgress.WorkIcon.Check);
			var notice =
				WelreLio.Core.WorkInProgress.Create(
					text,
					WelreLio.Core.WorkInProgress.WorkIcon.Message,
					WelreLio.Core.ProgressStyle.None);
			App.ProgressTracker.Update(notice);
		}

		/// <summary>
		/// Handles a failure to send a request.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="progress">Work currently underway.</param>
		/// <param name="source">Source to cancel.</param>
		private void HandleFailure(
			System.Exception exception, WelreLio.Core.WorkInProgress progress,
			System.Threading.CancellationTokenSource source)
		{
			source.Cancel();
			if (exception is System.Threading.Tasks.TaskCanceledException)
			{
				UpdateProgress(progress,
					icon: WelreLio.Core.WorkInProgress.WorkIcon.Check);
				var cancelledNotice = WelreLio.Core.WorkInProgress.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
					Unscramble("VpAKAR\u0012\u0002#\u000500\u0013\n\u001C\u000FÅìþòìÄØÚÕ¯\u008C¦·±\u008B\u008CÜº`flsqHNV", "v\u000Fç¤"), 0, false),
					WelreLio.Core.WorkInProgress.WorkIcon.Message,
					WelreLio.Core.ProgressStyle.None);
				App.ProgressTracker.Update(cancelledNotice);
			}
			else
			{
				UpdateProgress(progress,
					icon: WelreLio.Core.WorkInProgress.WorkIcon.Check);
				var errorNotice = WelreLio.Core.WorkInProgress.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				   Unscramble("Âäõ÷ÍÎ\u009Eö×\u0091¤¼¯\u0086\u0080\u009B±\u0098kia{UA@Xy-*>6\u0007I(\u0014\u0015ïïõ", "_ýIßo"), 0, false) + Unscramble("Øã", "") + exception.Message,
					WelreLio.Core.WorkInProgress.WorkIcon.Message,
					WelreLio.Core.ProgressStyle.None);
				App.ProgressTracker.Update(errorNotice);
			}
		}

		/// <summary>
		/// Wait on progress.
		/// </summary>
		/// <param name="progress">Indicator to update.</param>
		/// <param name="mainToken">Main cancellation.</param>
		/// <param name="progressToken">Indicator cancellation.</param>
		/// <param name="minimum">Minimum count.</param>
		/// <param name="maximum">Maximum count.</param>
		/// <param name="duration">Total time.</param>
		private async System.Threading.Tasks.Task WaitOnProgressAsync(
			WelreLio.Core.WorkInProgress progress,
			System.Threading.CancellationToken mainToken,
			System.Threading.CancellationToken progressToken,
			double minimum,
			double maximum,
			System.TimeSpan duration)
		{
			var secondsPerStep = duration.TotalSeconds / (maximum - minimum);
			var delay = System.TimeSpan.FromSeconds(secondsPerStep);

			while (!(mainToken.IsCancellationRequested || progressToken.IsCancellationRequested) &&
				progress.Progress < maximum)
			{
				await System.Threading.Tasks.Task.Delay(delay);
				if (progress.Progress < maximum)
				{
					progress.Progress += 1;
					App.ProgressTracker.Update(progress);
				}
			}
		}

		/// <summary>
		/// Parses the response from an AI that is to return thoughts.
		/// </summary>
		/// <param name="response">Response to parse.</param>
		/// <param name="parentId">Parent thought.</param>
		/// <param name="action">The type of task.</param>
		/// <param name="convertFormat">Whether the response is converted before import.</param>
		private async System.Threading.Tasks.Task ParseResponseAsync(
			string response,
			System.Guid parentId,
			WelreLio.Core.Model.AiAction action,
			bool convertFormat)
		{
			if (action == WelreLio.Core.Model.AiAction.Regenerate)
			{
				response = _assistant.CleanResponse(response);
			}

			// Import only what the importer accepts.
			if (WelreLio.Core.DataExchange.Import.TextImporter.CanImport(response))
			{
				await ImportResponseAsync(response, parentId, convertFormat, action);
			}
			else
			{
				Log.Error(WelreLio.Sys.Logging.LogMessage.Format(
					$"{Unscramble("\u0084¯¿½\u00AD\u0087\u0099\u0091\u009F#~t`k\u0006BAO. >2~\u0012\r\0ZìéãðòÖÆ×Ýî", "÷#´óó\u008C¸3¥ØR\u0080V\u00AD¾")}"));
			}
		}

		/// <summary>
		/// Parses a response to create thoughts.
		/// </summary>
		/// <param name="response">Response to parse.</param>
		/// <param name="parentId">Parent thought.</param>
		/// <param name="convertFormat">Whether the response is converted before import.</param>
		/// <param name="action">The type of task.</param>
		private async System.Threading.Tasks.Task ImportResponseAsync(
			string response,
			System.Guid parentId,
			bool convertFormat,
			WelreLio.Core.Model.AiAction action)
		{
			// Save to file.
			var tempFolder = App.Paths.GetTempFolder();
			var fileName = System.Guid.NewGuid().ToString();
			var filePath = System.IO.Path.Combine(tempFolder, fileName) + Unscramble("»èÛÞ", "");
			if (convertFormat)
			{
				// Convert the "conversation format" to something canvas friendly.
				response = _assistant.ConvertConversation(response);

				// Escape the quotes
				response = _assistant.EscapeQuotes(response);
			}

			// Skip lines that already exist as children.
			if (action == WelreLio.Core.Model.AiAction.Regenerate && _brain.ActiveFamily.Children.Count > 0)
			{
				var lines = response.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).ToList();
				var family = _brain.GetFamily(parentId, false, false);
				if (family.IsSuccess())
				{
					var existing = family.Data.Children.Select(thought => thought.Name).ToList();
					var remaining = lines.Except(existing).ToList();
					if (remaining.Count != lines.Count)
					{
						response = string.Join('\n', remaining);
					}
				}
			}
			await System.IO.File.WriteAllTextAsync(filePath, response);

			// Now create all the thoughts.
			var batchId = System.Guid.NewGuid();
			var importId = System.Guid.NewGuid();
			var importResult = App.Services.Resolve<WelreLio.Core.DataExchange.Import.ImportManager>()
				.Import(new WelreLio.Core.DataExchange.Import.TextImporter(_brain, false), filePath,
							importId, _brain.Identity.BrainId,
							true, batchId, parentId, null, _ => { });
			if (!importResult.Succeeded)
			{
				Log.Error(WelreLio.Sys.Logging.LogMessage.Format($"{Unscramble("\u00174\u000C\u001F\u0015\u0005\rìãýºÇÉÆÚØ\u00A0ñò", "åÔè°.E½Z<\n")}{importResult.Message}"));
				System.IO.File.Delete(filePath);
				throw new System.Exception($"{Unscramble("»oixpnPC^V\u001F ,=7\u0007\rJW", "\u009Fá®È41çù")}{importResult.Message}");
			}
			var batch = _brain.GetImportedBatch(importId, batchId);
			var merge = _brain.MergeBatch(
					parentId,
					batch,
					true, false);

			// Resolve any conflicts.
			if (merge.Item.HasConflicts)
			{
				var resolution = new WelreLio.Core.Results.ConflictResolution();
				Log.Debug(WelreLio.Sys.Logging.LogMessage.Format(Unscramble("\u001A\u0001\u0005\u0017\u000Báóëñ¼ÌßÅÔÖ¨¨ô¸\u008D\u0087\u0084\u0096\u0097h~4xMGV[W&8 `", "u\u0085\u000CVø`y\u009B")));
				foreach (var conflict in merge.Item.Conflicts)
				{
					resolution.Decisions.Add(conflict.Key, WelreLio.Core.Model.ConflictChoice.KeepBoth);
					Log.Debug(WelreLio.Sys.Logging.LogMessage.Format($"{conflict.Key}" +
						$"{Unscramble("BDP", "%ï=\u0010\u0097b^ÇJð")}" +
						$"{conflict.Value}"));
				}

				var resolved = _brain.ResolveConflicts(merge.Item.PendingMerge, resolution, true);
				batch = resolved.Item;
				if (resolved.HasErrors())
				{
					// Failed.
					Log.Error(WelreLio.Sys.Logging.LogMessage.Format($"{Unscramble("QvNAB\\_7j#=,\t\u0001\u0001\u000Fëæþ·øÄÅßß¥òï", "")}" +
						$"{resolved.Errors}"));
					System.IO.File.Delete(filePath);
					throw new System.Exception(Unscramble("", "\u0094Àç¸Î²\u0088·¦") + System.Linq.Enumerable.FirstOrDefault(resolved.Errors));
				}
				Log.Verbose(WelreLio.Sys.Logging.LogMessage.Format(
					$"{Unscramble("\u009E\u008B\u0085\u0094\u0095hk{6oAX]U53':2C\u001D\u0010\u000B_õø÷øÇÚÃÑË©â", "u.´\u0085»¸")}"));
			}

			RememberCreatedThoughts(batch.Thoughts.ToList());

			// Finish.
			System.IO.File.Delete(filePath);
		}

		/// <summary>
		/// Remembers the thoughts generated.
		/// </summary>
		/// <param name="thoughts">The generated thoughts.</param>
		private void RememberCreatedThoughts(List<WelreLio.Core.Model.Thought> thoughts)
		{
			foreach (var thought in thoughts)
			{
				_createdThoughtIds.Add(thought.Id);
			}
		}

		/// <summary>
		/// Return the names of the children of the parent thought.
		/// </summary>
		string GetChildrenText()
		{
			var names = new List<string>();
			var family = _brain.GetFamily(_parentThought.Id, false, false);
			if (!family.IsSuccess())
			{
				Log.Error(WelreLio.Sys.Logging.LogMessage.Format($"{Unscramble("J\u007FbrA\u000C]U5h(3)D\u001F\u001A\u0016õàæá¼ÄØÐÈ×æ«»©Â½\u0098\u0098\u008Bae`;", "¿\u0007zÇ8åîØ")}" +
					$"{_parentThought.Id}" +
					$"{Unscramble("G¤", "i~k*Ä¢÷áb")}" +
					$"{family.Errors.FirstOrDefault()}"));
			}

			foreach (var child in family.Data.Children)
			{
				names.Add(child.Name);
			}
			return string.Join(Unscramble("\u0013f", "½Xþ*\u0002kË"), names);
		}

		/// <summary>
		/// Hooks up the events.
		/// </summary>
		void HookEvents()
		{
			_promptInput.SetMaxLength(1024);

			_promptInput.HeightChanged += (s, args) =>
			{
				base.Height = 380 + args.ExtraHeight;
				_canvas.HeightRequest = 380 + args.ExtraHeight;
				WidgetHelper.SetChildBounds(_canvas, _mainBox, new Xwt.Rectangle(0, 0, base.Width, base.Height));
				_mainBox.HeightRequest = 380 + args.ExtraHeight;
			};

			_brain.Context.ThoughtsChanged += OnThoughtsChanged;
			Disposed += OnDisposed;
		}

		/// <summary>
		/// Updates controls.
		/// </summary>
		void UpdateControls()
		{
			_promptInput.Sensitive = true;

			_contextButton.Sensitive = _useChildrenCheckBox.State == Xwt.CheckBoxState.Off;
			_useChildrenCheckBox.Sensitive = _contextThought == null;
			_creativitySlider.Sensitive = true;
			_styleComboBox.Sensitive = true;
			_startButton.Sensitive = true;
			_regenerateButton.Sensitive = true;
		}

		public void MarkAsReplacement()
		{
			_isReplacement = true;
		}

		/// <summary>
		/// Updates data from settings.
		/// </summary>
		void LoadSettings()
		{
			_promptInput.Text = _prompt;
			_promptInput.Refresh();
			_contextButton.Label = _contextThought != null ? _contextThought.Name : _contextButton.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);
			_useChildrenCheckBox.State = _useChildren ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_creativityLabel.Text = $"{(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("i]Z.&7y\u001F\u000C8\u001B\u0015ôïçâÚÁÅ×Ë¡³§º²§\u0083\u0090\u0094o` VnFKEQI/9-", "o\u0003\u0016¤*\n"), 0, false))}{Unscramble("´µ", "©2bPý$")}{(int)_creativity}{Unscramble("ó", "")}";
			_creativitySlider.Value = _creativity;
			if (_styleComboBox.Items.Count == 0)
			{
				_styleComboBox.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("?ëèüøù\u008BíÚî©§º±µ\u0090¬\u0097\u0097dznbtKEvP!+!2r \u000B\u0005\u001D\u0018éÿýþÑ", "W\u001BÚ."), 0, false));
				_styleComboBox.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("·\u0093ce\u007Fp0dEgR.=(>)#\u000E\u001C\u001CòæúüóÍîØÙÓ©ªú\u0097\u008B\u009A\u0084", "c\u0002¡ì\nT*"), 0, false));
			}
			_styleComboBox.SelectedIndex = _thoughtStyle == WelreLio.Core.Model.ThoughtStyle.Fuzzy ?
				0 : 1;
		}

		/// <summary>
		/// Clears refs.
		/// </summary>
		/// <param name="sender">Event source.</param>
		/// <param name="e">Event arguments.</param>
		private void OnDisposed(object sender, System.EventArgs e)
		{
			Instance = null;
			if (PlexHost.Current != null)
			{
				PlexHost.Current.SetActivePopup((WelreLio.Client.Views.IPopupView)null);
			}
		}

		/// <summary>
		/// Thought updated.
		/// </summary>
		/// <param name="sender">Event source.</param>
		/// <param name="args">Event arguments.</param>
		private void OnThoughtsChanged(object sender, WelreLio.Core.ThoughtsChangedEventArgs args)
		{
			var change = args.Changes.ThoughtChanges.FirstOrDefault(thoughtChange =>
				thoughtChange.ThoughtId == _parentThought.Id);
			if (!EqualityComparer<WelreLio.Core.ThoughtChange>.Default.Equals (change, default(WelreLio.Core.ThoughtChange)))
			{
				if (change.IsDeleted)
				{
					Dispose();
					return;
				}

				var result = _brain.GetThought(_parentThought.Id);
				_parentThought = result.Thought;

				// Do not update forgotten thoughts
				if (_parentThought.ForgottenDateTime.HasValue &&
				   !_brain.ShowForgotten)
				{
					Dispose();
					return;
				}

				Xwt.Application.Invoke(() =>
				{
					// Just refresh the data styles (the result dialog will call its own refresh)
					LoadSettings();
				});
			}
		}

		/// <summary>
		/// If the control is ready to close.
		/// </summary>
		public override bool CanClose => _languageComboBox == null || !_languageComboBox.IsDropDownOpen;

		/// <summary>
		/// Dispose the object.
		/// </summary>
		/// <param name="disposing">If we are calling in code.</param>
		protected override void Dispose(bool disposing)
		{
			// Remove event handler.
			_brain.Context.ThoughtsChanged -= OnThoughtsChanged;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Initialize components.
		/// </summary>
		void InitializeComponent()
		{
			// Widget stuff.
			base.Width = 450;
			base.Height = 380;
			_mainBox = new Xwt.VBox { Margin = new Xwt.WidgetSpacing(0, 0, 0, 0), Spacing = 0 };

			var contentBox = new Xwt.VBox
			{
				Margin = new Xwt.WidgetSpacing(20, 20, 20, 20),
				Spacing = WelreLio.Core.PlatformInfo.IsMac ? 15 : 13,
			};

			var titleLabel = new DialogLabel(
				global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("³\u0097ga{|\u000ChYcV*942\u0015/\n\u0018\u0018öêæðÏÉêÜÝ¯¥¶ö\u008B\u0089\u009D\u009D\u0098Mk|}", "á±Ú\u0089v\u001E{`"), 0, false) + UnscrambleText("+", "6\u000FtWJå\u000F7"))
			{
				TextAlignment = Xwt.Alignment.Center,
			};
			titleLabel.Font = titleLabel.Font.WithSize(18).WithWeight(Xwt.Drawing.FontWeight.Medium);

			var titleBox = new Xwt.HBox();
			titleBox.PackStart(titleLabel, true);
			contentBox.PackStart(titleBox);

			_promptInput = new WelreLio.Desktop.Controls.PromptTextBox(
				Ixlerio.Text.TextMode.MultiLine, true, !CanEdit, true)
			{
				Scroller = { Mode = Ixlerio.ScrollMode.Automatic },
				Placeholder = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("", "Ù«)\u00AD\u00ADóG\u0099¾"), 0, false),
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("", "àèèò"), 0, false),
			};
			_promptInput.TextChanged += OnPromptChanged;
			_fontSize = (float)System.Math.Max(14f, _fontSize);

			var font = Xwt.Drawing.Font.FromName(_fontName).WithSize(_fontSize);
			_promptInput.Font = font;

			contentBox.PackStart(_promptInput);

			_contextButton = new DialogButton(
				global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("\u00151>\n\u0002\u0013UÃàÄÿñÐËÛÎ\u0086\u00AD¡³¯\u0085\u009F\u009B\u0096oLfwqKL\u001Cj%3\r:2\u0017\u000F\t\u000C+îâáüÊÝ", ""), 0, false))
			{
				HeightRequest = 30,
				WidthRequest = 200,
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("Âäõ÷ÍÎ\u009Eö×\u0091¤¼¯\u0086\u0080\u009B±\u0098kia{UA@Xy-*>6\u0007I=\u0010\u0008ÀåÿìúÞÙàÓ\u00AD¼·¿ª±\u0083\u009C\u0096v``", "<\u0088\u0087:ÖRÚ&¢\u000BA"), 0, false),
			};
			_contextButton.Clicked += OnContextButtonClicked;

			_contextButtonBox = new Xwt.HBox();
			_contextButtonBox.HorizontalPlacement = Xwt.WidgetPlacement.Center;
			_contextButtonBox.PackStart(_contextButton, false);

			contentBox.PackStart(_contextButtonBox, false);

			_useChildrenCheckBox = new DialogCheckBox(
				global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("", "æ\u000F\u0002^Ï¹yT"), 0, false))
			{
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("½hicyz\nj[m((;24\u0017-\u0014\u0016\u001AôìàòÍÇôÞß©£´ô´\u009B\u008Aµ\u0095l`whDFiYO\u0007$<-\u0005\u001F\u001A!\u0013ìæåñï", "\u001Bé\u0016Þ"), 0, false),
			};

			_useChildrenCheckBox.Clicked += OnUseChildrenClicked;

			var checkBoxRow = new Xwt.HBox();
			Xwt.Widget leftSpacer = new Xwt.Label("") { WidthRequest = 10 };
			Xwt.Widget rightSpacer = new Xwt.Label("") { WidthRequest = 10 };
			checkBoxRow.PackStart(leftSpacer, true);
			checkBoxRow.PackStart(_useChildrenCheckBox, false);
			checkBoxRow.PackStart(rightSpacer, true);
			contentBox.PackStart(checkBoxRow);

			var creativityBox = new Xwt.VBox { Spacing = 5 };
			_creativityLabel = new DialogLabel(
				global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("\u000E893\t\nZ:ëÝøøëÂÄÇý¤¦ª¤¼\u0090\u0082\u009D\u0097EanzrC\u0005qK%&:<*\n\u001E\u0008", ""), 0, false) + UnscrambleText("Á#", "\u008FkÜ$*") + $"{_creativity}" + UnscrambleText("¯", "öH;\u0010\u0081¼ümòk\u00150M"))
			{
				TextAlignment = Xwt.Alignment.Center,
			};
			_creativityLabel.Font = _creativityLabel.Font.WithSize(14);

			var creativityLabelRow = new Xwt.HBox();
			creativityLabelRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
			creativityLabelRow.PackStart(_creativityLabel, true);
			creativityBox.PackStart(creativityLabelRow, true);

			_creativitySlider = new DialogSlider
			{
				MinimumValue = 0d,
				Value = _creativity,
				MaximumValue = 100d,
				WidthRequest = 200,
			};

			_creativitySlider.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText(",\u0006\u0017\u0011ëì¼ØÉóÆÚÉ¤¢¥\u009Fº\u0088\u0088\u0086\u009Awc~v[OLXT%g\u0013%;\u0004\u0018\u001A\u000CèüöÂòËÇÆÐ°", ")o\u000BÄ71kë"), 0, false);
			_creativitySlider.ValueChanged += OnCreativityChanged;

			var sliderRow = new Xwt.HBox();
			sliderRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
			sliderRow.PackStart(_creativitySlider, false);
			creativityBox.PackStart(sliderRow, false);

			contentBox.PackStart(creativityBox, false);

			var styleRow = new Xwt.HBox {HorizontalPlacement = Xwt.WidgetPlacement.Center};

			DialogLabel styleLabel = new DialogLabel(
				global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("^HICYZj\n;\r\u0008\u0008\u001B\u0012\u0014÷ÍôöúÔÌÀÒ\u00AD§\u0094¾¿\u0089\u0083\u0094ÔOftr", "e\tõµé:C\u0099\u009B±>"), 0, false) + UnscrambleText("\u0081", "Ö3;v'E\u000C·³Ë\u0089\u0001"))
			{
				MarginBottom = WelreLio.Core.PlatformInfo.IsMac ? 0 : 5,
			};
			styleRow.PackStart(styleLabel);

			_styleComboBox = new DialogComboBox
			{
				WidthRequest = 100,
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("\u0089½º\u008E\u0086\u0097Ù¿oY|tWNXCy \"6(\0\u001C\u0006\u0019\u0013ÀâóõÏÀ\u0080öÝ·¯¶·\u00AD\u008F\u0088\u0087·jyeLpIA@R2", "û<o&á\u001CSú¸5"), 0, false),
			};
			_styleComboBox.SelectionChanged += OnStyleChanged;
			if (!WelreLio.Core.PlatformInfo.IsMac)
			{
				_styleComboBox.WidthRequest = 120;

			}
			styleRow.PackStart(_styleComboBox);
			contentBox.PackStart(styleRow);

			var languageRow = new Xwt.HBox { HorizontalPlacement = Xwt.WidgetPlacement.Center };

			_languageComboBox = new DialogComboBox();
			_languageComboBox.WidthRequest = 200;

			foreach (var culture in WelreLio.Core.Localization.SupportedCultures
				.Where(c => c != WelreLio.Core.Localization.NeutralCulture))
			{
				_languageComboBox.Items.Add(new System.Globalization.CultureInfo(culture).DisplayName);
			}

			var selectedCulture = WelreLio.Sys.CultureMatcher.BestMatch(App.Preferences.AiLanguage ?? App.Preferences.UiLanguage, WelreLio.Core.Localization.SupportedCultures, UnscrambleText("\u0096\u0094/\\C", "]È\u0005È¸\u0093"));
			_languageComboBox.SelectedIndex = WelreLio.Core.Localization.SupportedCultures.IndexOf(selectedCulture) - 1;
			_language = new System.Globalization.CultureInfo(selectedCulture).DisplayName;
			_languageComboBox.SelectionChanged += OnLanguageChanged;
			languageRow.PackStart(_languageComboBox);

			contentBox.PackStart(languageRow, false);

			_startButton = new DialogButton(
				global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("CgtpLM\u001FyV\u0012%;.\u0005\u0001\u00040\u001BëéáûÕÁÀØù\u00ADª¾¶\u0087É©\u0090\u0092aysmEsFZI$\"%\u000B+\u0014\u0018\u0017\u000F÷ûõ", "þB\u009B*éãJÃ\u0083"), 0, false))
			{
				HeightRequest = 30,
				WidthRequest = 300,
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("", "6´P\u008Eä\u001D"), 0, false),
			};
			_startButton.Clicked += OnStartClicked;

			var startRow = new Xwt.HBox();
			startRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
			startRow.PackStart(_startButton, false);
			contentBox.PackStart(startRow, false);

			_regenerateButton = new DialogButton(
				global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("GcptpA\u0003uR\u0016!?\"9\r\u00184\u001Fïíý÷éÍÄÜý©¦¢º»Í\u00AD\u0094\u0096euoay`BXT[\u0012%;.\u0005\u0001\u0004\u0004", "ª®\u0008¡a\u0010H"), 0, false))
			{
				HeightRequest = 30,
				WidthRequest = 300
			};
			_regenerateButton.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("\0\"35\u000F\0@4\u0015×âþíøÎÙóÞ¬¬¢¶ª\u008C\u0083\u009D¾kh|xy\u000BkVT$:.\"8'\u0003\u001B\u0015äÓæúéÄÂÅËë©¢¸¯\u008B\u0099", "VÖk«¥<Õ^º\u009D\u0090·"), 0, false);
			_regenerateButton.Clicked += OnRegenerateClicked;

			var regenerateRow = new Xwt.HBox();
			regenerateRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
			regenerateRow.PackStart(_regenerateButton, false);
			contentBox.PackStart(regenerateRow, false);
			_mainBox.PackStart(contentBox, false);

			// We need to use a canvas because we may need to resize.
			_canvas = new Xwt.Canvas();
			_canvas.AddChild(_mainBox, new Xwt.Rectangle(0, 0, base.Width, base.Height));

			// Action buttons:
			// Escape.
			var closeButton = new DialogButton(UnscrambleText("5#\u0003", ""));
			closeButton.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleText("i]Z.&7y\u001F\u000C8\u001B\u0015ôïçâÚÁÅ×Ë¡³§º²§\u0083\u0090\u0094o` ]yOZ", "\t)¢XÙç¥\u0095"), 0, false);
			closeButton.Clicked += OnCancelClicked;
			var closeButtonX = WelreLio.Core.PlatformInfo.IsMac ? base.Width - 30 : base.Width - 50;
			_canvas.AddChild(closeButton, closeButtonX, 8d);

			Content = _canvas;
		}

		protected override void FocusDefault()
		{
			if (_promptInput.Sensitive)
			{
				_promptInput.SetFocus();
			}
		}

		static string UnscrambleText(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}
			return new string(chars);
		}

		public static AiBrainstormDialog? Instance = null;

		public void PositionOver(MainWindow owner, WelreLio.Client.Views.BrainView view)
		{
			var origin = App.WidgetLocator.ToScreen(owner.ContentOrigin);

			// Centre on parent
			var x = origin.X + view.Center.X + (Width / -2);
			var y = origin.Y + view.Center.Y + (Height / -2);

			// Move us
			Location = new Xwt.Point(x, y);
		}
	}
}
