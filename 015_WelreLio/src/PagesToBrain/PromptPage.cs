/*
 * Runs a popup dialog where the user writes a prompt for one thought, picks options and asks an AI
 * service either to generate an outline or to expand the thought's children. The constructor
 * copies the starting values from PromptSettings into fields, builds the widgets, wires events and
 * loads the values into the controls. Those fields are the shared state that the event handlers
 * update and that RunAsync reads. RunAsync closes the dialog, sends the request, tracks progress
 * through notifications, imports the reply as an outline under the thought, and opens a
 * PromptResultPage listing the created thoughts. Brain change events keep the dialog in sync, and
 * close it when its thought is deleted or hidden.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using OpenAI.ObjectModels;
using Ixlerio.Widgets;
using CalsaVia;
using Ixlerio.Events;
using WelreLio.Engine;
using WelreLio.Engine.Rendering;
using WelreLio.Common;
using WelreLio.Common.Model;
using WelreLio.Common.Results;
using WelreLio.Common.DataExchange.Import;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.PagesToBrain.Controls;

namespace WelreLio.PagesToBrain {
	public class PromptPage : PopupDialog, CancellableDialog
	{
		/// <summary>
		/// Logger shared by all instances, created once when the type initializes; its name comes
		/// from Decode.
		/// </summary>
		private static readonly ILogger Log = LogManager.GetLogger ( Decode ( "ËÎÈöÉ£\u00A0¾ù\u009A\u0080\u009F\u0098\u008Emy>VwqD\\O& ;\u00118\n\u000E\0\u0018ôîáûØÊËÝ×Ø", "\u0080\u000F%ê×Hh³Ç*\u0003v¹ò" ) );

		/// <summary>
		/// Set to the newest instance at the end of the constructor and reset to null in
		/// OnDisposed, so it refers to at most one open dialog.
		/// </summary>
		public static PromptPage Current = null;

		/// <summary>
		/// Dialog height before the prompt header grows; HeightChanged adds the header's
		/// ExtraHeight to it for the dialog, canvas and main box.
		/// </summary>
		private const int BaseHeight = 380;

		private Screen _screen;

		private ThoughtNode _thoughtNode;

		private BrainWindow _window;

		private SearchPopup _searchPopup;

		private string _prompt;

		private AiService _aiService;

		private Brain _brain;

		private string _fontName;

		private float _fontSize;

		private bool _handled;

		private Thought _targetThought;

		private bool _includeChildren;

		private OutputFormat _format;

		private float _creativity;

		private GenerationMode _mode;

		private string _childrenNames;

		private Thought _thought;

		private string _language;

		private VBox _mainBox;

		private Canvas _canvas;

		private HBox _targetBox;

		private PromptHeader _header;

		private FlatButton _targetButton;

		private ToggleCheckBox _includeChildrenCheck;

		private TextLabel _creativityLabel;

		private StepSlider _creativitySlider;

		private DropDown _formatCombo;

		private DropDown _languageCombo;

		private FlatButton _generateButton;

		private FlatButton _expandButton;

		/// <summary>
		/// Needs _brain and _thought, so it only works once the constructor has set both. RunAsync
		/// checks it before sending anything, and BuildLayout passes its negation to the header.
		/// </summary>
		private bool CanEditThought => _brain.HasAccess ( AccessLevel.Write, _thought.Id );

		/// <summary>
		/// Collects the ids of thoughts created by every import this instance runs, and is handed
		/// to PromptResultPage.
		/// </summary>
		private List<Guid> _createdThoughtIds = new List<Guid> ();

		/// <summary>
		/// The order matters: BuildLayout reads the fields filled here (font, creativity, thought),
		/// AttachEvents and LoadValues need the widgets that BuildLayout creates, and
		/// EnableControls runs last so sensitivity reflects the loaded values.
		/// </summary>
		public PromptPage ( Screen screen, ThoughtNode thoughtNode, BrainWindow window, Brain brain, PromptSettings settings ) : base ( window )
		{
			_screen = screen;
			_thoughtNode = thoughtNode;
			_window = window;
			_brain = brain;
			_prompt = settings.Prompt;
			_targetThought = settings.TargetThought;
			_includeChildren = settings.IncludeChildren;
			_creativity = settings.Creativity;
			_format = settings.Format;
			_thought = settings.Thought;
			// BuildLayout later overwrites this with the display name of the language picked in
			// the language combo.
			_language = settings.Language;
			var displaySettings = brain.Session.DisplaySettings;
			_fontName = displaySettings.FontName;
			// The active thought gets a 20% larger font; for example a view size of 12 gives 14.4.
			// BuildLayout then raises anything below 14 to 14.
			_fontSize = PlexView.Current.FontSize * ( _thought.Id == PlexView.Current.ActiveThoughtId ? 1.2f : 1f );
			CreateAiService ();
			BuildLayout ();
			AttachEvents ();
			LoadValues ();
			EnableControls ();
			Current = this;
		}

		/// <summary>
		/// Reverses a character XOR: the seed is the sum of the first four key characters, and
		/// character i is XORed with (seed + 7*i) % 255, because % binds tighter than ^. With a
		/// seed of 10, index 0 uses 10, index 1 uses 17 and index 36 uses (10+252)%255 = 7. Since
		/// XOR undoes itself, applying it twice with the same key gives back the input.
		/// </summary>
		private static string Decode ( string text, string key )
		{
			char seed = ( char )( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray ();
			for ( int i = 0; i < chars.Length; i++ )
			{
				chars[i] = ( char )( chars[i] ^ ( seed + ( i * 7 ) ) % 255 );
			}
			return new string ( chars );
		}

		private void CreateAiService ()
		{
			// Creates a fresh HTTP client from the registered factory each time this runs; the
			// constructor calls it once per dialog.
			_aiService = new AiService ( App.Configuration, App.Services.Get<IHttpClientFactory> ().CreateClient () );
		}

		private void OnHelpClicked ( object sender, EventArgs e )
		{
			HelpViewer.Open ( Decode ( "qTS^F\u0006le3*>H\u0004\u001ATµÿÑåóÄ", "" ), true );
		}

		private void OnTargetButtonClicked ( object sender, EventArgs e )
		{
			// The popup is placed at the button's screen position, but widened to a fixed 300.
			Rectangle bounds = App.ScreenHelper.GetScreenBounds ( _targetButton );
			bounds.Width = 300;
			var popup = new ThoughtSearchPopup ( _targetButton, bounds, this, _brain, CreatePopupToolbar () );
			_searchPopup = popup;
			// When the popup is disposed, whether by choosing a result or by the Clear item, focus
			// goes back to the prompt header.
			_searchPopup.Disposed += ( popupSender, popupArgs ) =>
			{
				_header.SetFocus ();
			};
			popup.ResultChosen += OnSearchResultChosen;
			// Keeps the two options mutually exclusive: a target can only be picked while "include
			// children" is off, and that box can only be changed while no target is set. The same
			// pair of lines recurs in every handler that changes either one.
			_targetButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
			_includeChildrenCheck.Sensitive = _targetThought is null;
		}

		private void OnSearchResultChosen ( object sender, SearchResultEventArgs args )
		{
			// A placeholder "no result" row does nothing, and the popup stays open.
			if ( args.Item is NoResultItem ) {
				return;
			}
			if ( args.SelectedCount > 0 ) {
				if ( args.Item.Kind == SearchResultKind.Thought ) {
					// With Navigate set, the app jumps to the thought and returns at once, so the
					// popup stays open and no target is stored.
					if ( args.Navigate ) {
						MainController.NavigateTo ( args.Item.Thought.Id );
						return;
					}
					// The thought is looked up again in the brain instead of taking the search
					// item's copy, so the stored target is the brain's current object.
					_targetThought = _brain.GetThought ( args.Item.Thought.Id ).Thought;
					_targetButton.Label = _targetThought.Name;
				}
				// Any selected result closes the popup, including non-thought kinds, which leave
				// the target unchanged.
				CloseSearchPopup ();
			}
			_targetButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
			_includeChildrenCheck.Sensitive = _targetThought is null;
		}

		/// <summary>
		/// Disposes the popup most recently opened by OnTargetButtonClicked, which fires its
		/// Disposed handler.
		/// </summary>
		private void CloseSearchPopup () => _searchPopup.Dispose ();

		private Widget CreatePopupToolbar ()
		{
			var toolbar = new HBox {
				Spacing = 5,
				MinHeight = 24,
			};
			// The toolbar background follows the platform's dark or light mode.
			toolbar.BackgroundColor = Platform.IsDarkMode ? PopupColors.DarkBackground : PopupColors.LightBackground;

			IconButton optionsButton = new IconButton ( Decode ( "\u00025\u0001)\0\u0018éé\u00A0ÑùÐÁÅ×Ïè\u0084¹º\u0085\u008C\u0083Ù½i`yzLMrBJ1#=t\0\u000B\u001B\u001F\u0012êø¼éÎÀ", "" ), null )
			{
				MinWidth = 24,
				MinHeight = 24,
				ShowsMenu = true,
				TooltipText = Localization.GetString ( Decode ( "ÆàñûñÂ\u0082òÓ\u0095\u00A0\u00A0£º\u008C\u009Fµ\u009Com}wiMD\\})&\":;M'\u001E\n\u001AÇîàòÍÇÃãÑª\u00A0§³\u0091", "" ), 0, false ),
			};
			optionsButton.Pressed += ( buttonSender, buttonArgs ) =>
			{
				var menu = CreateOptionsMenu ( optionsButton );

				// On macOS the button is shown as pressed until its menu closes.
				if ( Platform.IsMac ) {
					optionsButton.IsActive = true;
					menu.Closed += ( menuSender, menuArgs ) => {
						optionsButton.IsActive = false;
					};
				}
			};
			toolbar.PackEnd ( optionsButton );

			return toolbar;
		}

		private Menu CreateOptionsMenu ( IconButton button )
		{
			var menu = MainController.CreateMenu ();

			var clearItem = new MenuItem ();
			clearItem.Label = Localization.GetString ( Decode ( "", "" ), 0, false );
			// Clearing is only offered when a target exists.
			clearItem.Sensitive = _targetThought is not null;
			clearItem.Clicked += ( itemSender, itemArgs ) =>
			{
				_targetThought = null;
				// Clearing puts the default localized label back, closes the popup and re-enables
				// "include children".
				_targetButton.Label = Localization.GetString ( Decode ( "\r962\n\u000B];èÜçùèÃÃÆþ¥©«§½\u0097\u0083\u009E\u0096DnoysD\u0004b]K\u0005\":/\u0007\u0011\u0004#\u0016êùôòÕ", "" ), 0, false );
				CloseSearchPopup ();
				_targetButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
				_includeChildrenCheck.Sensitive = _targetThought is null;
			};
			menu.Items.Add ( clearItem );

			// Shared entries are added after the Clear item, so Clear stays first.
			UiHelper.AppendStandardItems ( menu, button );
			return menu;
		}

		private void OnSourceTypeChanged ( object sender, SourceTypeChangedEventArgs e )
		{
			// _prompt is refreshed from the header text only here and in the constructor.
			_prompt = _header.Text;
		}

		private void OnIncludeChildrenClicked ( object sender, EventArgs e )
		{
			_includeChildren = _includeChildrenCheck.Active;
			if ( _includeChildren ) {
				// The children names are read once, when the box is switched on; switching it off
				// keeps the old string but clears _includeChildren, which RunAsync passes along
				// with it.
				_childrenNames = GetChildrenNames ();
			}

			_targetButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
			_includeChildrenCheck.Sensitive = _targetThought is null;
		}

		private void OnCreativityChanged ( object sender, EventArgs e )
		{
			const int interval = 5;
			// Snaps the slider to multiples of 5 with Math.Round's default round-half-to-even: 37
			// becomes 7.4→7→35, 38 becomes 7.6→8→40, and 42.5 becomes 8.5→8→40.
			var roundedValue = Math.Round ( _creativitySlider.Value / interval ) * interval;

			// Setting Value may raise ValueChanged again; on that second pass the value is already
			// a multiple of 5, so the guard stops the loop.
			if ( _creativitySlider.Value != roundedValue ) {
				_creativitySlider.Value = roundedValue;
			}
			_creativity = ( float )_creativitySlider.Value;
			_creativityLabel.Text = $"{Localization.GetString ( Decode ( "", "" ), 0, false )}{Decode ( "jw", "½YÔdÍUÆ\u0098ñRúf\u0096\r\u0095" )}{_creativity}{Decode ( ";", "^>¬ÔZ" )}";
		}

		private void OnFormatChanged ( object sender, EventArgs e )
		{
			// The selected text is parsed as an OutputFormat member name; when it matches no
			// member, _format keeps its previous value.
			if ( Enum.TryParse ( _formatCombo.SelectedText, out OutputFormat format ) ) {
				_format = format;
				Log.Debug ( LogMessage.Create ( Decode ( "", ";æ·nµw" ) + _format.ToString (), Array.Empty<object> () ), 225 );
			}
		}

		private void OnLanguageChanged ( object sender, EventArgs e )
		{
			_language = _languageCombo.SelectedText;
			// The combo leaves out Localization.DefaultLanguage, so its index is one lower than
			// the list index. The +1 here pairs with the -1 in BuildLayout, and the pairing holds
			// when the default language is the first entry.
			App.Settings.AiLanguage = Localization.Languages[_languageCombo.SelectedIndex + 1];
		}

		/// <summary>
		/// async void because this is a UI event handler; RunAsync catches its own exceptions, so
		/// none escape here.
		/// </summary>
		private async void OnGenerateClicked ( object sender, EventArgs e )
		{
			_mode = GenerationMode.Generate;
			await RunAsync ( _mode );
		}

		private async void OnExpandClicked ( object sender, EventArgs e )
		{
			_mode = GenerationMode.Expand;
			await RunAsync ( _mode );
		}

		/// <summary>
		/// Runs one AI request from start to finish. The permission check comes first, so a
		/// read-only thought does nothing at all, not even a notification.
		/// </summary>
		private async Task RunAsync ( GenerationMode mode )
		{
			if ( !CanEditThought ) {
				return;
			}
			Notification notification = StartNotification ( mode );
			// The dialog closes before the request goes out. Its fields stay readable, but
			// disposal runs OnDisposed and unsubscribes from brain changes, so later edits to the
			// thought no longer reach this instance.
			Dispose ();
			// The token source is published on MainController so other code can cancel the
			// request. A local copy is kept because the finally block clears the shared one.
			MainController.AiRequestCancellation = new CancellationTokenSource ();
			CancellationTokenSource cancellation = MainController.AiRequestCancellation;
			// A separate source that only stops the progress ticker, so success can stop it
			// without looking like a cancellation.
			CancellationTokenSource progressCancellation = new CancellationTokenSource ();
			try {
				string systemPrompt = _aiService.BuildSystemPrompt ( _mode, _language );
				string context = _aiService.BuildContext ( _mode, _prompt, _format, _targetThought, _includeChildren, _childrenNames );
				string instructions = _aiService.GetInstructions ( _mode );
				string userPrompt = _aiService.BuildUserPrompt ( _mode, instructions, context, _prompt, _language );
				// Creativity 0–100 becomes a temperature of 0–1; for example 35 gives 0.35.
				float temperature = _creativity / 100f;
				string model = App.Settings.AiModel == AiModel.Gpt4o ? Models.Gpt_4o : _aiService.GetModelName ( App.Settings.AiModel );
				notification = UpdateNotification ( notification, null, 10 );
				// Started without being awaited. It raises the percent from 10 toward 90, 1% every
				// 50/80 = 0.625 s, until the response arrives or the request is cancelled.
				_ = AdvanceProgressAsync ( notification, progressCancellation.Token, cancellation.Token, 10, 90, TimeSpan.FromSeconds ( 50 ) );
				cancellation.Token.ThrowIfCancellationRequested ();
				string response = await _aiService.CompleteAsync ( systemPrompt, userPrompt, temperature, model, cancellation.Token );
				// A blank reply is logged and turned into an exception, so it ends in
				// HandleFailure like any other error.
				if ( string.IsNullOrWhiteSpace ( response ) ) {
					Log.Error ( LogMessage.Create ( Decode ( "½\u0093\u008Euc}iD\u0008IDR)k\u001D)\u0005\t/<\\ôëâ¸ñÓÁØ\u009B\u00AD»ð²³\u0095\u0098\u008AÔ", "ë´'(ù{ " ), Array.Empty<object> () ), 276 );
					throw new Exception ( Decode ( "", "@æ9zµåaÅ¦>" ) );
				}
				Log.Debug ( LogMessage.Create ( Decode ( "", "ü~\u009B9Ý\u0002)¡D²2Ó<" ) + response, Array.Empty<object> () ), 281 );
				cancellation.Token.ThrowIfCancellationRequested ();
				// The ticker is stopped before the percent is set to 90, so it can't push past the
				// value set here.
				progressCancellation.Cancel ();
				notification = UpdateNotification ( notification, Localization.GetString ( Decode ( "lFWQ+,|\u0018\t3\u0006\u001A\täâåßúÈÈÆÚ¶\u00A0¿¹\u009A\u008C\u008D\u009F\u0095e'V~pL_[S//\u000C93\u0012\u000E\0\néèà", "Æ\u001CnÖQ!\u0011ue" ), 0, false ), 90 );
				// When Generate runs with the prompt unchanged from the thought's name, the
				// reply's root line would repeat the thought, so ImportOutlineAsync drops that
				// line and outdents the rest.
				bool replaceRoot = mode == GenerationMode.Generate && _prompt == _thought.Name;
				cancellation.Token.ThrowIfCancellationRequested ();
				await ApplyResponseAsync ( response, _thought.Id, _mode, replaceRoot );
				// Saved only after a successful apply, so a failed run leaves the previous
				// settings in place.
				App.LastPromptSettings = new PromptSettings ( _prompt, _targetThought, _includeChildren, _creativity, _format, _thought, _language );
				var resultPage = new PromptResultPage ( _screen, _thoughtNode, _window, _brain, _createdThoughtIds, App.LastPromptSettings );
				resultPage.PlaceNear ( _window );
				resultPage.Show ();
			} catch ( Exception ex ) {
				HandleFailure ( ex, notification, progressCancellation );
				return;
			} finally {
				// Runs on success and on failure, so a later request never sees a stale token
				// source.
				MainController.AiRequestCancellation = null;
			}
			CompleteNotification ( _mode, notification );
		}

		private Notification StartNotification ( GenerationMode mode )
		{
			// The message is chosen by mode, with the thought's name put between a decoded
			// separator and suffix.
			Notification notification = Notification.Create ( mode == GenerationMode.Generate
				? Localization.GetString ( Decode ( "\r962\n\u000B];èÜçùèÃÃÆþ¥©«§½\u0097\u0083\u009E\u0096DnoysD\u0004v]Q#?5/\u000B\u0007\u0017#\u0016êùôòÕûÛÄÈ§¿§«\u0085", "&eãÙù¸\u0092Á" ), 0, false ) + Decode ( "¨\u00AD", "" ) + _thought.Name + Decode ( "", "\u000F¼æùU67`" )
				: Localization.GetString ( Decode ( "ÏûøÌÈÉ\u009Býª\u009E¹·ª\u0081\u0085\u0080¼fdtj~RD[U\u0006 1;1\u0002B4\u001Fïíý÷éÍÅÕú¨®¢±\u0088\u008B\u0085\u0084\u009Fhs}", "\u00A0hâ\u009F" ), 0, false ) + Decode ( "[\u00A0", "Zè\u009E\u0099ºO:\"Q" ) + _thought.Name + Decode ( "\u0011\u0014of", "\u0006Ù\u00A0²¾Æê" ),
				Notification.DisplayMode.Progress, NotificationState.Queued );
			// Created as Queued, then set to 1% and Running before the first publish, so it first
			// appears already running.
			notification.Percent = 1;
			notification.State = NotificationState.Running;
			App.Notifications.Publish ( notification );
			return notification;
		}

		/// <summary>
		/// Only applies the arguments that were given (non-blank text, a percent or a mode),
		/// republishes every time, and returns the same object.
		/// </summary>
		private Notification UpdateNotification ( Notification notification, string text = null, int? percent = default, Notification.DisplayMode? mode = default )
		{
			if ( !string.IsNullOrWhiteSpace ( text ) ) {
				notification.Text = text;
			}
			if ( percent.HasValue ) {
				notification.Percent = percent.Value;
			}
			if ( mode.HasValue ) {
				notification.Mode = mode.Value;
			}
			App.Notifications.Publish ( notification );
			return notification;
		}

		private void CompleteNotification ( GenerationMode mode, Notification notification )
		{
			string message = mode == GenerationMode.Generate
				? Localization.GetString ( Decode ( "", "\u0092¬\u001E\u0003.Võ#ÀH¢ÎÉ" ), 0, false ) + Decode ( "óø", "\u008E£÷©ûØ©" ) + _thought.Name + Decode ( "[®", "" )
				: Localization.GetString ( Decode ( "BduwMN\u001EvW\u0011$</\u0006\0\u001B1\u0018êîàøÔÎÁÛøª«½·¸È©\u009B\u0095fMtvzTL@R,.\u0013?7\t\u0008'\u0012îýèþé×", "Ä\u0003`ÝÉ4\u000C" ), 0, false ) + Decode ( "\u0081\u008A", "Râ-?ë!" ) + _thought.Name + Decode ( "bi", ">w-]\u0098Ã¨A£-" );
			// Finishes the progress entry at 100% and then shows a separate toast with the result.
			UpdateNotification ( notification, null, 100, Notification.DisplayMode.Completed );
			Notification finished = Notification.Create ( message, Notification.DisplayMode.Toast, NotificationState.None );
			App.Notifications.Publish ( finished );
		}

		private void HandleFailure ( Exception exception, Notification notification, CancellationTokenSource progressCancellation )
		{
			// The ticker is stopped on every failure. The progress entry is marked Completed at
			// whatever percent it had reached.
			progressCancellation.Cancel ();
			// A cancelled request gets its own toast, without the error text.
			if ( exception is OperationCanceledException ) {
				UpdateNotification ( notification, null, null, Notification.DisplayMode.Completed );
				Notification cancelled = Notification.Create ( Localization.GetString ( Decode ( "cGTP,-\u007F\u001962\u0005\u001B\u000EåáäÐûËÉÁÛµ¡\u00A0¸\u0099\u008D\u008A\u009E\u0096f&LwsGN^U%#", "" ), 0, false ), Notification.DisplayMode.Toast, NotificationState.None );
				App.Notifications.Publish ( cancelled );
				return;
			}
			UpdateNotification ( notification, null, null, Notification.DisplayMode.Completed );
			// Other errors show a toast that ends with the exception message.
			Notification failed = Notification.Create ( Localization.GetString ( Decode ( "LfwqKL\u001Cx)\u0013&:)\u0004\u0002\u0005?\u001AèèæúÖÀßÙú¬\u00AD¿µ\u0086Æ©\u0097\u0094iiw", "Tá¿\u0012ª" ), 0, false ) + Decode ( "éÐ", "º5¶-Çß)8c5\nð" ) + exception.Message, Notification.DisplayMode.Toast, NotificationState.None );
			App.Notifications.Publish ( failed );
		}

		private async Task AdvanceProgressAsync ( Notification notification, CancellationToken stopToken, CancellationToken cancelToken, double startPercent, double endPercent, TimeSpan duration )
		{
			while ( !stopToken.IsCancellationRequested && !cancelToken.IsCancellationRequested && notification.Percent < endPercent ) {
				// Each step waits duration / (end − start); with 50 s over 10→90 that is 0.625 s.
				await Task.Delay ( TimeSpan.FromSeconds ( duration.TotalSeconds / ( endPercent - startPercent ) ) );
				// Checked again after the delay because RunAsync may have set the percent to 90
				// while this was waiting.
				if ( notification.Percent < endPercent ) {
					notification.Percent += 1;
					App.Notifications.Publish ( notification );
				}
			}
		}

		private async Task ApplyResponseAsync ( string response, Guid parentId, GenerationMode mode, bool replaceRoot )
		{
			// Expand replies go through NormalizeList first; Generate replies are checked as they
			// came in.
			if ( mode == GenerationMode.Expand ) {
				response = _aiService.NormalizeList ( response );
			}
			if ( BrainImportTarget.IsValidOutline ( response ) ) {
				await ImportOutlineAsync ( response, parentId, replaceRoot, mode );
			} else {
				Log.Error ( LogMessage.Create ( Decode ( "", "\u009FdA+=Xµ'\u0011ü\u001CDW" ), Array.Empty<object> () ), 387 );
			}
		}

		private async Task ImportOutlineAsync ( string outline, Guid parentId, bool replaceRoot, GenerationMode mode )
		{
			string tempFolder = App.Paths.GetTempFolder ();
			string fileName = Guid.NewGuid ().ToString ();
			// A unique temporary file name, so runs that overlap don't overwrite each other's
			// outline.
			string filePath = Path.Combine ( tempFolder, fileName ) + Decode ( "ªÿêí", "»Î¶CÅ!" );
			if ( replaceRoot ) {
				outline = _aiService.RemoveRootLine ( outline );
				outline = _aiService.Outdent ( outline );
			}
			// In Expand mode, lines that exactly equal an existing child's name are dropped.
			// Except also removes lines repeated within the reply and compares whole lines, so an
			// indented line never matches a name. For example, lines A, B, A with an existing
			// child B leave only A.
			if ( mode == GenerationMode.Expand && _brain.Content.Thoughts.Count > 0 ) {
				List<string> lines = outline.Split ( '\n', StringSplitOptions.RemoveEmptyEntries ).ToList ();
				var children = _brain.GetChildren ( parentId, false, false );
				if ( children.IsSuccess () ) {
					List<string> existingNames = children.Data.Thoughts.Select ( thought => thought.Name ).ToList ();
					List<string> newLines = lines.Except ( existingNames ).ToList ();
					// The outline is rebuilt only when something was removed; otherwise the
					// original text, blank lines included, is written unchanged.
					if ( newLines.Count != lines.Count ) {
						outline = string.Join ( '\n', newLines );
					}
				}
			}
			await File.WriteAllTextAsync ( filePath, outline );
			Guid sessionId = Guid.NewGuid ();
			Guid importId = Guid.NewGuid ();
			// Imports the file under parentId for the brain's current user. The empty callback
			// ignores progress messages.
			ImportResult importResult = App.Services.Get<IImportService> ().Import ( new BrainImportTarget ( _brain, false ), filePath, importId, _brain.Identity.UserId, true, sessionId, parentId, null, message => { } );
			// On failure the temporary file is deleted before the exception goes up to RunAsync's
			// catch.
			if ( !importResult.Succeeded ) {
				Log.Error ( LogMessage.Create ( Decode ( "", "´ò\u001C\u0016RC" ) + importResult.Error, Array.Empty<object> () ), 421 );
				File.Delete ( filePath );
				throw new Exception ( Decode ( "¦\u0083\u009D\u008Cg{c~qK\u000CU[($*2gD", "\u0088¼f:$'õ" ) + importResult.Error );
			}
			ImportSet.Batch batch = _brain.LoadImport ( importId, sessionId );
			Result<AttachOutcome> attachResult = _brain.AttachImport ( parentId, batch, true, false );
			// Every duplicate reported by the attach is resolved as KeepBoth and logged with its
			// id and text.
			if ( attachResult.Item.HasDuplicates ) {
				var resolution = new DuplicateResolution ();
				Log.Warn ( LogMessage.Create ( Decode ( "", "W`è\u001Fdê\u008FÒ" ), Array.Empty<object> () ), 433 );
				foreach ( KeyValuePair<Guid, string> duplicate in attachResult.Item.Duplicates ) {
					resolution.Actions.Add ( duplicate.Key, DuplicateAction.KeepBoth );
					Log.Warn ( LogMessage.Create ( string.Concat ( $"{duplicate.Key}", Decode ( "", "IÁ¶ëÈ\u0084\u001BT" ), duplicate.Value ), Array.Empty<object> () ), 437 );
				}
				Result<ImportSet.Batch> resolved = _brain.ResolveDuplicates ( attachResult.Item.Pending, resolution, true );
				// batch takes the resolved batch before the failure check; on failure the method
				// throws, so that batch is never used.
				batch = resolved.Item;
				if ( resolved.IsFailure () ) {
					Log.Error ( LogMessage.Create ( string.Concat ( Decode ( "", "ØªB\u0093NF" ), $"{resolved.Errors}" ), Array.Empty<object> () ), 445 );
					File.Delete ( filePath );
					throw new Exception ( Decode ( "", "·\u00025áUr$\u007F" ) + resolved.Errors.FirstOrDefault () );
				}
				Log.Info ( LogMessage.Create ( Decode ( "", "\u0010r\u009CypC>8\\jðj\u0090$\u0086°½" ), Array.Empty<object> () ), 450 );
			}
			// The created thoughts come from the final batch, which is the resolved one when there
			// were duplicates.
			RememberCreated ( batch.CreatedThoughts.ToList () );
			File.Delete ( filePath );
		}

		private void RememberCreated ( List<Thought> thoughts )
		{
			// Appends without clearing, so ids from earlier imports by this instance stay in the
			// list.
			foreach ( Thought thought in thoughts ) {
				_createdThoughtIds.Add ( thought.Id );
			}
		}

		private string GetChildrenNames ()
		{
			var names = new List<string> ();
			// Reads only the direct children of the dialog's own thought, not of the chosen
			// target.
			var children = _brain.GetChildren ( _thought.Id, false, false );
			if ( !children.IsSuccess () ) {
				Log.Error ( LogMessage.Create ( string.Concat ( Decode ( "\u0007$'5\u0004G\0\u001A\u0008£íôì¿ÒÅÛÎ¥¡¤÷¹\u0097\u008D\u0083\u0092\"o\u007Fe>qD\\O& ;v", "c\u0006sg\\þJ" ), $"{_thought.Id}", Decode ( "74", "?«e¼\u0014fCóä\u009DHÏõ÷\u0008" ), children.Errors.FirstOrDefault () ), Array.Empty<object> () ), 470 );
			}
			foreach ( Thought child in children.Data.Thoughts ) {
				names.Add ( child.Name );
			}
			// Names are joined in the brain's child order with a decoded separator; with no
			// children the result is an empty string.
			return string.Join ( Decode ( "\u0019\u001C", "a½SÂ\u00A0Y" ), names );
		}

		private void AttachEvents ()
		{
			_header.KeyReleased += ( sender, args ) => { };
			// The prompt text is capped at 1024 characters.
			_header.SetMaxLength ( 1024 );
			_header.KeyPressed += ( sender, args ) => { };
			// A taller multi-line header grows the dialog, the canvas and the main box by the same
			// ExtraHeight, and the box is laid out again within the new bounds.
			_header.HeightChanged += ( sender, args ) =>
			{
				Height = BaseHeight + args.ExtraHeight;
				_canvas.HeightRequest = BaseHeight + args.ExtraHeight;
				UiHelper.Reposition ( _canvas, _mainBox, new Rectangle ( 0, 0, Width, Height ) );
				_mainBox.HeightRequest = BaseHeight + args.ExtraHeight;
			};
			// Matched by the unsubscribe in Dispose(bool), so a closed dialog no longer reacts to
			// brain changes.
			_brain.Session.ThoughtsChanged += OnBrainChanged;
			Disposed += OnDisposed;
		}

		private void EnableControls ()
		{
			_header.Sensitive = true;
			// The same mutually exclusive sensitivity rule used by the target and include-children
			// handlers.
			_targetButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
			_includeChildrenCheck.Sensitive = _targetThought is null;
			_creativitySlider.Sensitive = true;
			_formatCombo.Sensitive = true;
			_generateButton.Sensitive = true;
			_expandButton.Sensitive = true;
		}

		public void MarkHandled ()
		{
			_handled = true;
		}

		private void LoadValues ()
		{
			// Selecting all the text means the user's first keystroke replaces the loaded prompt.
			_header.Text = _prompt;
			_header.SelectAll ();
			_targetButton.Label = _targetThought is not null ?
				_targetThought.Name :
				_targetButton.Label = Localization.GetString ( Decode ( "{/,84\u0005G1\u001E*íãæýÉÜèÓÓ¡¹³\u00AD\u0089\u0088\u0080±\u0095eg}~\u000EtKA\u007F,$%='\u00129\u001C\u0014÷îøã", "$i8y¥\u0092;ïwÒ" ), 0, false );
			_includeChildrenCheck.State = _includeChildren ? CheckBoxState.On : CheckBoxState.Off;
			// The creativity value is shown as a whole number here, but as a float in
			// OnCreativityChanged and BuildLayout.
			_creativityLabel.Text = $"{Localization.GetString ( Decode ( "ãÇÔÐ¬\u00ADÿ\u0099¶²\u0085\u009B\u008Edbe_zHHFZ6 ?9\u001A\u000C\r\u001F\u0015æ¦ÌäøÅßÛÏ©³·", "J2\u008F\u009B^áÏ[" ), 0, false )}{Decode ( "12", "" )}{( int )_creativity}{Decode ( "\\", "x\u00ADþT@(3" )}";
			// Assigning Value may raise ValueChanged, which snaps the value to a multiple of 5
			// through OnCreativityChanged.
			_creativitySlider.Value = _creativity;
			// Filled only once, so running this again from OnBrainChanged doesn't add duplicate
			// items.
			if ( _formatCombo.Items.Count == 0 ) {
				_formatCombo.Items.Add ( Localization.GetString ( Decode ( "", "5å¢1Ô©" ), 0, false ) );
				_formatCombo.Items.Add ( Localization.GetString ( Decode ( "°\u0092bf~\u007F1gD`S-<7?*\"\t\u001D\u001FóéûÿòÊïÛØ¬¨©û\u0090\u008A\u0099\u0085", "mÔJh)\u0099\u008EÁ£m" ), 0, false ) );
			}
			// Index 1 for any non-default format and 0 for the default one. Changing the index may
			// raise SelectionChanged and run OnFormatChanged.
			_formatCombo.SelectedIndex = _format != default ? 1 : 0;
		}

		private void OnDisposed ( object sender, EventArgs e )
		{
			// Also clears the thought highlight in the view when one exists.
			Current = null;
			if ( PlexView.Current != null ) {
				PlexView.Current.SetHighlight ( null );
			}
		}

		private void OnBrainChanged ( object sender, BrainChangedEventArgs args )
		{
			// Looks for a change that concerns this dialog's thought. A result equal to default
			// means no entry was found, and then nothing happens.
			ThoughtChange change = args.Changes.Thoughts.FirstOrDefault ( item => item.ThoughtId == _thought.Id );
			if ( !EqualityComparer<ThoughtChange>.Default.Equals ( change, default ) ) {
				// A deleted thought closes the dialog.
				if ( change.Deleted ) {
					Dispose ();
					return;
				}
				ThoughtLookup lookup = _brain.GetThought ( _thought.Id );
				_thought = lookup.Thought;
				// A thought that is forgotten while forgotten thoughts are hidden also closes the
				// dialog.
				if ( _thought.ForgottenDateTime.HasValue && !_brain.ShowForgotten ) {
					Dispose ();
					return;
				}
				// The event may arrive on a non-UI thread, so the widgets are reloaded through
				// Application.Invoke.
				Application.Invoke ( () => {
					LoadValues ();
				}, true );
			}
		}

		/// <summary>
		/// Keeps the dialog from closing automatically while the language list is open.
		/// </summary>
		public override bool CanAutoClose => _languageCombo == null || !_languageCombo.IsDropDownOpen;

		protected override void Dispose ( bool disposing )
		{
			// Unsubscribes before the base disposal so no brain event reaches a half-disposed
			// dialog.
			_brain.Session.ThoughtsChanged -= OnBrainChanged;
			base.Dispose ( disposing );
		}

		private void BuildLayout ()
		{
			Width = 450;
			Height = BaseHeight;

			_mainBox = new VBox () {
				Margin = new WidgetSpacing ( 0, 0, 0, 0 ),
				Spacing = 0
			};

			var content = new VBox () {
				Margin = new WidgetSpacing ( 20, 20, 20, 20 ),
				Spacing = Platform.IsMac ? 15 : 13
			};

			var title = new TextLabel ( Localization.GetString ( DecodeText ( "", "rå\u0097yÁ" ), 0, false ) + DecodeText ( "Ó", "6\u001D\u00A0õÊ»\u000C" ) ) { TextAlignment = Alignment.Center };
			title.Font = title.Font.WithSize ( 18 ).WithWeight ( FontWeight.Medium );

			var titleBox = new HBox ();
			titleBox.PackStart ( title, true );
			content.PackStart ( titleBox );

			// The third argument comes from CanEditThought, so this requires _brain and _thought
			// to be set already.
			_header = new PromptHeader ( RelationKind.Child, true, !CanEditThought, true );
			_header.Entry.Mode = EntryMode.Multiline;
			_header.Placeholder = Localization.GetString ( DecodeText ( "\u0007#040\u0001C5\u0012ÖáÿâùÍØôß¯\u00AD½·©\u008D\u0084\u009C½hicyz\n\u007F]I)$\041\u0006:\u001D\u0019\u001Cãåû÷ÆÌÂãÛ½¸", "}19[ò¸h" ), 0, false );
			_header.TooltipText = Localization.GetString ( DecodeText ( "MyvrJK\u001D{(\u001C'9(\u0003\u0003\u0006>åéëçý×ÃÞÖû¯¬¸´\u0085Ç¤\u0098\u008EonZzOLdXQ)8:*", "" ), 0, false );
			_header.SourceTypeChanged += OnSourceTypeChanged;

			// Sets a minimum font size of 14, whatever the scaled view size.
			_fontSize = Math.Max ( 14f, _fontSize );
			Font headerFont = Font.FromName ( _fontName ).WithSize ( _fontSize );
			_header.Font = headerFont;

			content.PackStart ( _header );

			_targetButton = new FlatButton ( Localization.GetString ( DecodeText ( "bDUW-.~\u001671\u0004\u001C\u000FæàûÑøÊÎÀØ´®¡»\u0098\u008A\u008B\u009D\u0097g)]ph`E_LZ>9\03\r\u001C\u0017\u001F\n", "" ), 0, false ) ) {
				HeightRequest = 30,
				WidthRequest = 200
			};
			_targetButton.TooltipText = Localization.GetString ( DecodeText ( "\u0088º»\u008D\u0087\u0088Ø¼lX{uTOGBz!%7+\u0001\u0013\u0007\u001A\u0012ÇãðôðÁ\u0083çÞ¶\u008A¿¹ª\u0080\u0094\u0087®jfepvQx\\U-<&&", "³\u001C\u001EÞtwpp" ), 0, false );
			_targetButton.Clicked += OnTargetButtonClicked;

			_targetBox = new HBox ();
			_targetBox.HorizontalPlacement = WidgetPlacement.Center;
			_targetBox.PackStart ( _targetButton, false );
			content.PackStart ( _targetBox, false );

			_includeChildrenCheck = new ToggleCheckBox ( Localization.GetString ( DecodeText ( "", "" ), 0, false ) );
			_includeChildrenCheck.TooltipText = Localization.GetString ( DecodeText ( "¿jk}wx\u0008l]o*&%06\u0011+\u0016\u0014äúîâôËÅöÐ¡«¡²ò¶\u0099\u0094»hnbqnFDwWM\u0005\":/\u0007\u0011\u0004#\u0011êàçóÑ", "S\u008DOËÒïëÀ_" ), 0, false );
			_includeChildrenCheck.Clicked += OnIncludeChildrenClicked;

			var checkBoxRow = new HBox ();
			// Two expanding empty labels on either side keep the checkbox centered in its row.
			Widget leftSpacer = new Label ( "" ) { WidthRequest = 10 };
			Widget rightSpacer = new Label ( "" ) { WidthRequest = 10 };
			checkBoxRow.PackStart ( leftSpacer, true );
			checkBoxRow.PackStart ( _includeChildrenCheck, false );
			checkBoxRow.PackStart ( rightSpacer, true );
			content.PackStart ( checkBoxRow );

			var creativityBox = new VBox () { Spacing = 5 };
			_creativityLabel = new TextLabel ( string.Concat ( Localization.GetString ( DecodeText ( "ÞÈÉÃÙÚê\u008A»\u008D\u0088\u0088\u009B\u0092\u0094pLwwEUOAU,$\u00151>\n\u0002\u0013UÁûõöêÌÚÚÎ¸", "e¹U&\u0088L!Å§\u0081Cæ" ), 0, false ), DecodeText ( "ÓÐ", "Ñ\u00974L" ), $"{_creativity}", DecodeText ( "C", "\"\u008B{=\u008A7" ) ) ) { TextAlignment = Alignment.Center };
			_creativityLabel.Font = _creativityLabel.Font.WithSize ( 14 );

			var creativityLabelBox = new HBox ();
			creativityLabelBox.HorizontalPlacement = WidgetPlacement.Center;
			creativityLabelBox.PackStart ( _creativityLabel, true );
			creativityBox.PackStart ( creativityLabelBox, true );

			// The range 0–100 is what RunAsync divides by 100 to get the temperature.
			_creativitySlider = new StepSlider {
				MinimumValue = 0,
				Value = _creativity,
				MaximumValue = 100,
				WidthRequest = 200
			};
			_creativitySlider.TooltipText = Localization.GetString ( DecodeText ( "ÃçôðÌÍ\u009FùÖ\u0092¥»®\u0085\u0081\u0084°\u009BhhfzV@_Yz,-?5\u0006F,\u0004\u0018åÿûïÉÓ×áÓ¬¦¥±¯", "²½¡u\u0090×@\u0085-¨Ä)\u0004" ), 0, false );
			_creativitySlider.ValueChanged += OnCreativityChanged;

			var sliderBox = new HBox ();
			sliderBox.HorizontalPlacement = WidgetPlacement.Center;
			sliderBox.PackStart ( _creativitySlider, false );
			creativityBox.PackStart ( sliderBox, false );
			content.PackStart ( creativityBox, false );

			var formatBox = new HBox () { HorizontalPlacement = WidgetPlacement.Center };
			var formatLabel = new TextLabel ( Localization.GetString ( DecodeText ( "¾kh|xy\u000BmZn)':15\u0010,\u0017\u0017åõïáõÌÄõÑÞª¢³õ¯\u0086\u0094\u0092", "" ), 0, false ) + DecodeText ( "2", "Ã\u00A0Áá\u0087" ) );
			formatLabel.MarginBottom = Platform.IsMac ? 0 : 5;
			formatBox.PackStart ( formatLabel, false );

			_formatCombo = new DropDown () { WidthRequest = 100 };
			_formatCombo.TooltipText = Localization.GetString ( DecodeText ( "F`q{qB\u0002rS\u0015  #:\u000C\u001F5\u001CîâüôèÊÅßüÖ§¡»¼Ìª\u0091\u0083\u009BabfrGZ|^M1\u0018<5\r\u001C\u0006\u0006", ">?T0\u0015è\u008A»k" ), 0, false );
			_formatCombo.SelectionChanged += OnFormatChanged;
			// Off macOS the combo is widened from 100 to 120.
			if ( !Platform.IsMac ) {
				_formatCombo.WidthRequest = 120;
			}
			formatBox.PackStart ( _formatCombo, false );
			content.PackStart ( formatBox, false );

			var languageBox = new HBox () { HorizontalPlacement = WidgetPlacement.Center };
			_languageCombo = new DropDown ();
			_languageCombo.WidthRequest = 200;
			// Every language except the default is listed, by its CultureInfo display name, in the
			// order of Localization.Languages.
			foreach ( string languageCode in Localization.Languages.Where ( code => code != Localization.DefaultLanguage ) ) {
				_languageCombo.Items.Add ( new CultureInfo ( languageCode ).DisplayName );
			}
			// Uses the saved AI language, or the UI language when none is saved, matched against
			// the available languages with a decoded fallback.
			string selectedLanguage = LanguageMatcher.BestMatch ( App.Settings.AiLanguage == null ? App.Settings.UiLanguage : App.Settings.AiLanguage, Localization.Languages, DecodeText ( "_/e\u001A\u0005", "Æ\u0084¼2B°u/r" ) );
			// Minus one because the default language was left out of the combo; this pairs with
			// the +1 in OnLanguageChanged.
			_languageCombo.SelectedIndex = Localization.Languages.IndexOf ( selectedLanguage ) - 1;
			// Sets _language from the chosen culture's display name, replacing the value copied
			// from the settings.
			_language = new CultureInfo ( selectedLanguage ).DisplayName;
			_languageCombo.SelectionChanged += OnLanguageChanged;
			languageBox.PackStart ( _languageCombo );
			content.PackStart ( languageBox, false );

			_generateButton = new FlatButton ( Localization.GetString ( DecodeText ( "\u00124\u0005\u0007\u001D\u001E®ÆçÁôÌßÖÐË\u0081¨º¾\u0090\u0088\u0084\u009E\u0091hI}zNFW\u0019y \"6(\0\u001C\n\"\u0015ëþõñÔôÚÇÉ\u00A0¾¤ªº", "" ), 0, false ) ) {
				HeightRequest = 30,
				WidthRequest = 300
			};
			_generateButton.TooltipText = Localization.GetString ( DecodeText ( "F`q{qB\u0002rS\u0015  #:\u000C\u001F5\u001CîâüôèÊÅßüÖ§¡»¼Ì®\u0095\u0099\u009Btl`~vA_BY-8\0.\u0013\u001D\u000C\u0002\u0008öîÆöÏËÚÜÌ", "" ), 0, false );
			_generateButton.Clicked += OnGenerateClicked;

			var generateBox = new HBox ();
			generateBox.HorizontalPlacement = WidgetPlacement.Center;
			generateBox.PackStart ( _generateButton, false );
			content.PackStart ( generateBox, false );

			_expandButton = new FlatButton ( Localization.GetString ( DecodeText ( "", "" ), 0, false ) ) {
				HeightRequest = 30,
				WidthRequest = 300
			};
			_expandButton.TooltipText = Localization.GetString ( DecodeText ( "YMJ^V'i\u000F<\u0008\u000B\u0005\u0004\u001F\u0017òÊñõÇÛÑÃ×ª¢\u0097³\u0080\u0084\u0080\u0091ÓBi}\u007FSI[S~,\">=4\u000F\u0001\0\u001BëþâÌðÉÁÀÒ²", "¬Fï:\u0095ÝÐyü" ), 0, false );
			_expandButton.Clicked += OnExpandClicked;

			var expandBox = new HBox ();
			expandBox.HorizontalPlacement = WidgetPlacement.Center;
			expandBox.PackStart ( _expandButton, false );
			content.PackStart ( expandBox, false );

			_mainBox.PackStart ( content, false );

			_canvas = new Canvas ();
			// The main box fills the canvas at the initial size; HeightChanged repositions it
			// later.
			_canvas.AddChild ( _mainBox, new Rectangle ( 0, 0, Width, Height ) );

			var helpButton = new FlatButton ( DecodeText ( "õãÃ", "" ) );
			helpButton.TooltipText = Localization.GetString ( DecodeText ( "k_\\($5w!\u000E:\u001D\u0013öíùìØÃÃÑÉ£½¹¸°¡\u0085\u0092\u0096mn>_{I\\", "" ), 0, false );
			helpButton.Clicked += OnHelpClicked;
			// The help button is placed absolutely in the top-right corner, 30 from the right edge
			// on macOS and 50 elsewhere, at y = 8.
			double helpX = Platform.IsMac ? Width - 30 : Width - 50;
			_canvas.AddChild ( helpButton, helpX, 8 );

			Content = _canvas;
		}

		protected override void FocusFirstControl ()
		{
			// Focus goes to the header only when it is sensitive.
			if ( _header.Sensitive ) {
				_header.SetFocus ();
			}
		}

		public void PlaceAt ( BrainWindow window, ThoughtNode node )
		{
			Point origin = App.ScreenHelper.ToScreen ( window.Origin );
			// Centers the dialog on the node. With Width 450 and a node at x = 100, x = origin.X +
			// 100 − 225; vertically the default height of 380 shifts it up by 190.
			double x = origin.X + node.Position.X + Width / -2;
			double y = origin.Y + node.Position.Y + Height / -2;
			Location = new Point ( x, y );
		}

		/// <summary>
		/// Same transform as Decode, character for character; BuildLayout uses this copy.
		/// </summary>
		private static string DecodeText ( string text, string key )
		{
			char seed = ( char )( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray ();
			for ( int i = 0; i < chars.Length; i++ )
			{
				chars[i] = ( char )( chars[i] ^ ( seed + ( i * 7 ) ) % 255 );
			}
			return new string ( chars );
		}
	}
}
