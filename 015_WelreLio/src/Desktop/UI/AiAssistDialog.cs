/*
 * A modal dialog that gathers a prompt, an optional source thought or the current thought's
 * children, a creativity level, a response style and an output language, then asks an AI service
 * to write an outline or a list of child thoughts for the dialog's thought. The constructor copies
 * the passed settings into fields, builds the widgets, wires events and loads the values back into
 * the controls. Pressing a generate button closes the dialog at once, then builds prompts, calls
 * the service under a shared cancellation token and reports progress through one pinned
 * notification. The reply is saved to a temporary file and imported as children of the thought.
 * The new thought ids go to a follow-up window.
 */
using Ixlerio;
using Ixlerio.Controls;
using Ixlerio.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Views;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop.UI.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.UI;

/// <summary>
/// Works as a non-modal panel over the brain view. It is also reachable through the static
/// Instance, and it closes itself when its thought is deleted or hidden.
/// </summary>
public class AiAssistDialog : BrainDialog, CancellableDialog
{
	/// <summary>
	/// Base height of the dialog before the multi-line prompt grows; the extra height from the
	/// prompt entry is added to it.
	/// </summary>
	private const int DialogHeight = 380;

	/// <summary>
	/// Logger shared by every instance. Its name comes from DecodeText at class load.
	/// </summary>
	private static readonly ILogger Log = LogManager.GetLogger(DecodeText("ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006n_i,$'>\u0008\u0013)\u0010\u0012æøðìöÉÃðÒ£¥¿°", ":´ËüÅÑ\u0018!¥¯ÄÁÝ"));

	/// <summary>
	/// Set as the last step of the constructor and cleared in OnDisposed, so it points to the
	/// dialog that is currently open, if there is one.
	/// </summary>
	public static AiAssistDialog Instance = null;

	private Screen screen;

	private PlexView plexView;

	private MainWindowFrame parentWindow;

	private PopupWindow thoughtPicker;

	private string promptText;

	private AiService aiService;

	private Brain brain;

	private string fontName;

	private float fontSize;

	private bool cancelled;

	private Thought selectedThought;

	private bool includeChildren;

	private ResponseStyle responseStyle;

	private float creativity;

	private GenerationMode generationMode;

	private string childNames;

	private Thought thought;

	private string languageName;

	private VBox rootBox;

	private Canvas canvas;

	private HBox pickThoughtRow;

	private PromptEntry promptEntry;

	private BrainButton pickThoughtButton;

	private BrainCheckBox includeChildrenCheckBox;

	private BrainLabel creativityLabel;

	private BrainSlider creativitySlider;

	private BrainComboBox styleComboBox;

	private BrainComboBox languageComboBox;

	private BrainButton generateOutlineButton;

	private BrainButton generateChildrenButton;

	/// <summary>
	/// Ids of every thought imported by this dialog, collected in ImportTextAsync and passed to the
	/// follow-up window. The list is never cleared, so a second run on the same instance would add
	/// to it.
	/// </summary>
	private List<Guid> createdThoughtIds = new List<Guid>();

	/// <summary>
	/// Generation is allowed only when the brain grants Modify on the target thought. GenerateAsync
	/// checks this, and BuildLayout uses it to make the prompt entry read-only.
	/// </summary>
	private bool CanGenerate
	{
		get
		{
			return brain.HasPermission(Permission.Modify, thought.Id);
		}
	}

	/// <summary>
	/// Escape is ignored while the language drop-down is open, so the key closes the list rather
	/// than the whole dialog. Before BuildLayout creates the combo box, Escape is allowed.
	/// </summary>
	public override bool CanCloseWithEscape
	{
		get
		{
			return languageComboBox == null || !languageComboBox.IsDropDownOpen;
		}
	}

	/// <summary>
	/// The order of the steps matters. Fields must be filled before BuildLayout, which reads
	/// creativity, fontName, fontSize and CanGenerate (brain and thought). AttachEvents and
	/// LoadValues need the widgets that BuildLayout creates.
	/// </summary>
	public AiAssistDialog(Screen screen, PlexView plexView, MainWindowFrame parentWindow, Brain brain, AiGenerationSettings settings)
		: base(parentWindow)
	{
		this.screen = screen;
		this.plexView = plexView;
		this.parentWindow = parentWindow;
		this.brain = brain;
		promptText = settings.Prompt;
		selectedThought = settings.SourceThought;
		includeChildren = settings.IncludeChildren;
		creativity = settings.Creativity;
		responseStyle = settings.Style;
		thought = settings.Thought;
		languageName = settings.Language;
		BrainStyle style = brain.Store.Style;
		fontName = style.NotesFontName;
		// Notes text is 20% larger when the dialog's thought is the active one. For example, size
		// 12 becomes 14.4; BuildLayout then raises anything below 14 to 14.
		fontSize = PlexWindow.Current.NotesFontSize * (thought.Id == PlexWindow.Current.ActiveThoughtId ? 1.2f : 1f);
		CreateAiService();
		BuildLayout();
		AttachEvents();
		LoadValues();
		UpdateSensitivity();
		// Published only after construction has finished, so other code never sees a half-built
		// dialog through Instance.
		Instance = this;
	}

	/// <summary>
	/// Each dialog gets its own service, built from the app-wide AI configuration and an HTTP
	/// client from the service container.
	/// </summary>
	private void CreateAiService()
	{
		aiService = new AiService(App.AiConfiguration, App.Services.GetService<IHttpClientFactory>().CreateClient());
	}

	private void OnHelpClicked(object sender, EventArgs e)
	{
		HelpCenter.Open(DecodeText("¬¿¦©\u0093ÝÁÚ\u009Evj<pN\u0008\u0019C}1'0", ""), true);
	}

	/// <summary>
	/// Returns text in which each character is XORed with a value derived from the key. The key's
	/// first four characters are summed into a seed. For character i the mask is (seed + 7·i) mod
	/// 255, because % binds tighter than ^. For example, key "abcd" gives seed 394, so the masks
	/// are 139 for i=0, 146 for i=1 and 153 for i=2. XOR undoes itself, so the same call both
	/// encodes and decodes.
	/// </summary>
	private static string DecodeText(string text, string key)
	{
		// The sum is cast to char, so a total above 65535 wraps around.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}

	/// <summary>
	/// Opens a thought picker under the pick button, widened to 300 pixels. The popup is stored so
	/// that ClosePicker and the menu can dispose of it later.
	/// </summary>
	private void OnPickThoughtClicked(object sender, EventArgs e)
	{
		Rectangle bounds = App.ScreenHelper.GetScreenBounds(pickThoughtButton);
		bounds.Width = 300.0;
		ThoughtPickerPopup popup = new ThoughtPickerPopup(pickThoughtButton, bounds, this, brain, CreatePickerHeader());
		thoughtPicker = popup;
		// Focus returns to the prompt however the picker closes, whether by choosing an item,
		// clearing or dismissing.
		thoughtPicker.Disposed += delegate
		{
			promptEntry.SetFocus();
		};
		popup.ItemChosen += OnPickerItemChosen;
		// These two lines keep the source choices exclusive. Picking a thought is possible only
		// while "include children" is off, and the checkbox is enabled only while no thought is
		// picked. The same pair is repeated after every change to either choice.
		pickThoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
		includeChildrenCheckBox.Sensitive = selectedThought == null;
	}

	/// <summary>
	/// Handles a picker item. Command entries are ignored. A click on a thought either opens it in
	/// the brain, leaving the picker open, or makes it the source thought and puts its name on the
	/// button. Any clicked item closes the picker.
	/// </summary>
	private void OnPickerItemChosen(object sender, PickerSelectionEventArgs e)
	{
		if (e.Item is PickerCommandItem)
		{
			return;
		}
		if (e.ClickCount > 0)
		{
			if (e.Item.Kind == PickerItemKind.Thought)
			{
				// When the picker asks to open the thought in the brain, the thought is activated
				// and no source is selected, so the early return also skips the sensitivity update
				// below.
				if (e.OpenInBrain)
				{
					Shell.ActivateThought(e.Item.Thought.Id);
					return;
				}
				// The thought is read again from the brain by id, so the stored source is the
				// brain's current copy and not the picker item's.
				selectedThought = brain.GetThought(e.Item.Thought.Id).Thought;
				pickThoughtButton.Label = selectedThought.Name;
			}
			ClosePicker();
		}
		pickThoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
		includeChildrenCheckBox.Sensitive = selectedThought == null;
	}

	private void ClosePicker()
	{
		thoughtPicker.Dispose();
	}

	/// <summary>
	/// Builds the picker's header strip: a themed background with a menu button at its right end
	/// that opens CreatePickerMenu.
	/// </summary>
	private Widget CreatePickerHeader()
	{
		HBox header = new HBox
		{
			Spacing = 5.0,
			MinHeight = 24.0
		};
		header.BackgroundColor = Platform.IsDarkTheme ? PanelColors.DarkHeaderBackground : PanelColors.LightHeaderBackground;
		IconButton menuButton = new IconButton(DecodeText(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã½\u0096bmtk1eBYV#'4\u0015+\u0011\u0018\u001C\u0014¯éìâôËÅÁ\u0097°©©", "\u0093Jë³öz"), null)
		{
			MinWidth = 24.0,
			MinHeight = 24.0,
			Flat = true,
			TooltipText = Localization.GetText(DecodeText("", "BÜ{¶Ò"), 0, false)
		};
		menuButton.ButtonClicked += delegate
		{
			Menu menu = CreatePickerMenu(menuButton);
			// On macOS the button stays highlighted until the menu's Closed event, so it looks
			// pressed while its menu is open.
			if (Platform.IsMac)
			{
				menuButton.KeepHighlighted = true;
				menu.Closed += delegate
				{
					menuButton.KeepHighlighted = false;
				};
			}
		};
		header.PackEnd(menuButton);
		return header;
	}

	/// <summary>
	/// The menu has a single entry, which clears the picked source thought. The entry is enabled
	/// only when a thought is selected.
	/// </summary>
	private Menu CreatePickerMenu(IconButton anchor)
	{
		Menu menu = Shell.CreateMenu();
		MenuItem clearItem = new MenuItem();
		clearItem.Label = Localization.GetText(DecodeText("EanzrC\u0005sP\u0014/! ;\u000B\u001E6\u001D\u0011ãÿõïËÆÞó×¤\u00A0¼½Ï«\u0083\u0093\u009CwO|tUMWBi,$'>\u0008\u0013", "#ó\u0012×J-à+\n\u000Bà"), 0, false);
		clearItem.Sensitive = selectedThought != null;
		clearItem.Clicked += delegate
		{
			// Clearing resets the source to null and restores the placeholder label, which makes
			// the "include children" checkbox available again.
			selectedThought = null;
			pickThoughtButton.Label = Localization.GetText(DecodeText("PrCE_P\u0010\u0004%\u00072\u000E\u001D\u0008\u001E\tÃîüüÒÆÚÜÓ\u00AD\u008E¸¹³\u0089\u008AÚ¨f~RwqRHLO\u0016!?\"9\r\u0018", ""), 0, false);
			ClosePicker();
			pickThoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
			includeChildrenCheckBox.Sensitive = selectedThought == null;
		};
		menu.Items.Add(clearItem);
		UiHelper.ShowMenu(menu, anchor);
		return menu;
	}

	private void OnPromptChanged(object sender, TextEditedEventArgs e)
	{
		promptText = promptEntry.Text;
	}

	/// <summary>
	/// The children's names are read only when the box is checked, so they reflect the children at
	/// that moment. Unchecking leaves childNames as it was and only changes includeChildren.
	/// </summary>
	private void OnIncludeChildrenClicked(object sender, EventArgs e)
	{
		includeChildren = includeChildrenCheckBox.Active;
		if (includeChildren)
		{
			childNames = GetChildNames();
		}
		pickThoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
		includeChildrenCheckBox.Sensitive = selectedThought == null;
	}

	/// <summary>
	/// Snaps the slider to multiples of 5. For example, 47 becomes round(9.4)·5 = 45. Math.Round
	/// rounds midpoints to even, so 12.5 becomes 10 and 17.5 becomes 20.
	/// </summary>
	private void OnCreativityChanged(object sender, EventArgs e)
	{
		int step = 5;
		double rounded = Math.Round(creativitySlider.Value / (double)step) * (double)step;
		// The value is written back only when it is off the grid, so a value that is already a
		// multiple of 5 is not set again.
		if (creativitySlider.Value != rounded)
		{
			creativitySlider.Value = rounded;
		}
		creativity = (float)creativitySlider.Value;
		creativityLabel.Text = $"{Localization.GetText(DecodeText("hZ[-'(x\u001C\r?\u001A\u0016õàæáÛÆÄÔÊÞ²¤»µ¦\u0080\u0091\u009B\u0091a#WiGHD^H,8*", "\u0005Ê\tSpÚz\u0013K"), 0, false)}{DecodeText("=.", "!u«Ä]")}{creativity}{DecodeText("§", "\u0081ÉsÃ#jáó\t\u00ADºµ")}";
	}

	/// <summary>
	/// ResponseStyle changes only when the combo box text parses as an enum name. If the text does
	/// not parse, the previous style is kept.
	/// </summary>
	private void OnStyleChanged(object sender, EventArgs e)
	{
		if (Enum.TryParse<ResponseStyle>(styleComboBox.SelectedText, out var result))
		{
			responseStyle = result;
			Log.Debug(LogMessage.Format(DecodeText("Üí\u008BõÜ®¢¼´¨\u008A\u0085\u009FØmhjp<POE\u0018K)wt", "Bþ¯¬ò£.ë¦b\u008B") + responseStyle.ToString(), new object[0]), 225);
		}
	}

	private void OnLanguageChanged(object sender, EventArgs e)
	{
		languageName = languageComboBox.SelectedText;
		// The combo box leaves out the default language, so list index k maps to
		// Localization.Languages[k + 1]. This holds while the default language is the first entry
		// of that list; BuildLayout's setup uses the reverse offset.
		App.Settings.AiLanguage = Localization.Languages[languageComboBox.SelectedIndex + 1];
	}

	/// <summary>
	/// Both button handlers record the mode in the field before starting. GenerateAsync reads the
	/// field rather than its parameter for the prompts, the import and the saved settings.
	/// </summary>
	private async void OnGenerateOutlineClicked(object sender, EventArgs e)
	{
		generationMode = GenerationMode.Outline;
		await GenerateAsync(generationMode);
	}

	private async void OnGenerateChildrenClicked(object sender, EventArgs e)
	{
		generationMode = GenerationMode.ChildList;
		await GenerateAsync(generationMode);
	}

	/// <summary>
	/// Runs one generation from start to finish. A progress notification is shown and the dialog is
	/// disposed. Prompts are built and the model is called. The reply is imported under the thought
	/// and a follow-up window opens. Any exception goes to HandleFailure. Success ends with
	/// ShowCompleted.
	/// </summary>
	private async Task GenerateAsync(GenerationMode mode)
	{
		// Without Modify permission the click does nothing: no notification appears and the dialog
		// stays open.
		if (!CanGenerate)
		{
			return;
		}
		Notification notification = CreateProgressNotification(mode);
		// The dialog closes before the request starts. The rest of the method works only from the
		// fields captured in this instance.
		Dispose();
		// A fresh token source is published through Shell so code outside the dialog can cancel
		// the running request. The finally block clears it again.
		Shell.AiCancellation = new CancellationTokenSource();
		CancellationTokenSource cancellation = Shell.AiCancellation;
		CancellationTokenSource progressCancellation = new CancellationTokenSource();
		try
		{
			string systemPrompt = aiService.BuildSystemPrompt(generationMode, languageName);
			string context = aiService.BuildContext(generationMode, promptText, responseStyle, selectedThought, includeChildren, childNames);
			string task = aiService.GetTaskDescription(generationMode);
			string userPrompt = aiService.BuildUserPrompt(generationMode, task, context, promptText, languageName);
			// The slider's 0–100 range maps to a temperature of 0–1. For example, creativity 45
			// gives 0.45.
			float temperature = creativity / 100f;
			// The Basic plan always uses the GPT-3.5 Turbo 16k model. For other plans the service
			// chooses the model name.
			string model = ((App.Settings.AiPlan == AiPlan.Basic) ? OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_16k : aiService.GetModelName(App.Settings.AiPlan));
			notification = UpdateNotification(notification, null, 10);
			// Runs without being awaited, so the progress bar creeps from 10 to 90 while the
			// request is in flight. Either token stops it.
			AnimateProgressAsync(notification, progressCancellation.Token, cancellation.Token, 10.0, 90.0, TimeSpan.FromSeconds(50.0));
			cancellation.Token.ThrowIfCancellationRequested();
			string response = await aiService.CompleteAsync(systemPrompt, userPrompt, temperature, model, cancellation.Token);
			if (string.IsNullOrWhiteSpace(response))
			{
				Log.Error(LogMessage.Format(DecodeText("", "ªCN\tÏÜ\u0003U\u007F\u001B"), new object[0]), 276);
				throw new Exception(DecodeText("ÜðïÓÅßËÚæ«¦´\u008FÉ¿\u0087\u009BhL];UHC\u0017P0 ?z\u000E\u001AO\u0013\u0010ôÿë·", "²»BÝêã\u0003Ý"));
			}
			Log.Debug(LogMessage.Format(DecodeText("ZjemKEA\\`!<:1C%\u0001\u001D\u0011ÇÄ®»", "å\u0011FÊüC\u000B\u0095") + response, new object[0]), 281);
			cancellation.Token.ThrowIfCancellationRequested();
			// The animation stops before the bar is set to 90, so it cannot keep adding steps
			// after that update.
			progressCancellation.Cancel();
			notification = UpdateNotification(notification, Localization.GetText(DecodeText("\u0001%26\u000E\u000FA7\u0014ÐãýìÇÏÚòÙ\u00AD¯£¹«\u008F\u0082\u009A¿jk}wx\u0008k]U+:8>0\u0002/\u001C\u0014÷íýåôËÅ", ")\u0006TÁo"), 0, false), 90);
			// Counts as a default prompt only in outline mode with the prompt left equal to the
			// thought's name. ImportTextAsync then strips the title and normalises indentation.
			bool isDefaultPrompt = mode == GenerationMode.Outline && promptText == thought.Name;
			cancellation.Token.ThrowIfCancellationRequested();
			await ApplyResultAsync(response, thought.Id, generationMode, isDefaultPrompt);
			// The settings of this run are stored app-wide and passed to the follow-up window,
			// which receives the ids of the thoughts just created.
			App.LastAiGenerationSettings = new AiGenerationSettings(promptText, selectedThought, includeChildren, creativity, responseStyle, thought, languageName);
			AiFollowUpWindow followUpWindow = new AiFollowUpWindow(screen, plexView, parentWindow, brain, createdThoughtIds, App.LastAiGenerationSettings);
			followUpWindow.PositionOver(parentWindow);
			followUpWindow.Show();
		}
		catch (Exception exception)
		{
			// Failures end the method here, so ShowCompleted runs only after a full success.
			HandleFailure(exception, notification, progressCancellation);
			return;
		}
		finally
		{
			// Runs on success and failure alike, so a finished or failed run never leaves a stale
			// token for Shell to cancel.
			Shell.AiCancellation = null;
		}
		ShowCompleted(mode, notification);
	}

	/// <summary>
	/// Creates the progress notification with a mode-specific text around the thought's name,
	/// starting at progress 1. The level is then raised from Important to Pinned before publishing.
	/// </summary>
	private Notification CreateProgressNotification(GenerationMode mode)
	{
		Notification notification = Notification.Create((mode == GenerationMode.Outline) ? (Localization.GetText(DecodeText("\u0080¢³µ\u008F\u0080À´\u0095Pc}lGOZrY-/#9+\u000F\u0002\u001A?ëèüøù\u008BëÖÔ¤º®¢´\u008A\u008C¦\u0091n}h~iw_@L#3;'9", "GÝ¥ùL¨57p"), 0, false) + DecodeText("U^", "¢Õ\u0091k") + thought.Name + DecodeText("\u0019lg~", "I»åPøY\u0085¹Ð")) : (Localization.GetText(DecodeText("~()#9:J*\u001B-èèûòô×íÔÖÚ´¬\u00A0²\u008D\u0087´\u009E\u009Fjbs5eL^RL$8:4\u0006+\u0007\u001F\u0011àßúöÕÀÆÁÏ", "å\u0086¤)"), 0, false) + DecodeText("\u009Fä", "\u0090òVåO\u000BÓ") + thought.Name + DecodeText("qtOF", "")), Notification.Kind.Progress, NotificationLevel.Important);
		notification.Progress = 1;
		notification.Level = NotificationLevel.Pinned;
		App.Notifications.Publish(notification);
		return notification;
	}

	/// <summary>
	/// Applies only the parts that are given. Text that is blank or whitespace is ignored, and a
	/// null progress or kind leaves those values unchanged. The notification is published again
	/// every time, and the same object is returned.
	/// </summary>
	private Notification UpdateNotification(Notification notification, string text = null, int? progress = null, Notification.Kind? kind = null)
	{
		if (!string.IsNullOrWhiteSpace(text))
		{
			notification.Text = text;
		}
		if (progress.HasValue)
		{
			notification.Progress = progress.Value;
		}
		if (kind.HasValue)
		{
			notification.NotificationKind = kind.Value;
		}
		App.Notifications.Publish(notification);
		return notification;
	}

	/// <summary>
	/// Completes the progress notification at 100 and publishes a separate informational notice
	/// that names the outline or child list created for the thought.
	/// </summary>
	private void ShowCompleted(GenerationMode mode, Notification notification)
	{
		string text = ((mode == GenerationMode.Outline) ? (Localization.GetText(DecodeText(",\u0006\u0017\u0011ëì¼ØÉóÆÚÉ¤¢¥\u009Fº\u0088\u0088\u0086\u009Awc~v[OLXT%g\u001480\0+\u0016\u0014äúîâôÊÌæÑ¯²©½¨°\u009E\u0083\u008Dcs{gy", "QfjFaWãv\u0006ý"), 0, false) + DecodeText("OT", "âùX:O¬\u009F") + thought.Name + DecodeText("\u0096\u0095", "\u00049ýyC8÷")) : (Localization.GetText(DecodeText("åÁÎÚÒ£å\u0093°´\u008F\u0081\u0080\u009Bl\u007FU|NB\\TH*%?\u001C6\u0007\u0001\u001B\u001C¬ÍÿùûâÉÝß³©»¿³\u0083¨\u009A\u0090ml[~rQLZM3", "äcM\u000C8¶øn\u0085Ê"), 0, false) + DecodeText("\u0015\u001E", "") + thought.Name + DecodeText("zq", "")));
		UpdateNotification(notification, null, 100, Notification.Kind.Completed);
		Notification completedNotification = Notification.Create(text, Notification.Kind.Info, NotificationLevel.Normal);
		App.Notifications.Publish(completedNotification);
	}

	/// <summary>
	/// Stops the progress animation, then marks the progress notification completed without
	/// changing its progress. A TaskCanceledException is reported as a cancellation notice. Any
	/// other exception gives a failure notice that ends with the exception's message.
	/// </summary>
	private void HandleFailure(Exception exception, Notification notification, CancellationTokenSource progressCancellation)
	{
		progressCancellation.Cancel();
		if (exception is TaskCanceledException)
		{
			UpdateNotification(notification, null, null, Notification.Kind.Completed);
			Notification cancelledNotification = Notification.Create(Localization.GetText(DecodeText("", "oNGË\u0095Cµ»§"), 0, false), Notification.Kind.Info, NotificationLevel.Normal);
			App.Notifications.Publish(cancelledNotification);
			return;
		}
		UpdateNotification(notification, null, null, Notification.Kind.Completed);
		Notification failedNotification = Notification.Create(Localization.GetText(DecodeText("]IFBZ[m\u000B8\u000C7\t\u0018\u0013\u0013öÎõùû×ÍÇÓ®¦\u008B¿¼\u0088\u0084\u0095×Gifzx@", ""), 0, false) + DecodeText("\u00118", "_\u0087\"\"i~") + exception.Message, Notification.Kind.Info, NotificationLevel.Normal);
		App.Notifications.Publish(failedNotification);
	}

	/// <summary>
	/// Adds 1 to the progress at a fixed pace until endProgress is reached or either token is
	/// cancelled. For example, 10 to 90 over 50 seconds waits 50/80 = 0.625 s per step. The delay
	/// itself takes no token, so cancellation is noticed only after the current wait ends.
	/// </summary>
	private async Task AnimateProgressAsync(Notification notification, CancellationToken progressToken, CancellationToken cancellationToken, double startProgress, double endProgress, TimeSpan duration)
	{
		while (!progressToken.IsCancellationRequested && !cancellationToken.IsCancellationRequested && notification.Progress < endProgress)
		{
			await Task.Delay(TimeSpan.FromSeconds(duration.TotalSeconds / (endProgress - startProgress)));
			// Checked again after the wait, because UpdateNotification may have moved the progress
			// meanwhile.
			if (notification.Progress < endProgress)
			{
				notification.Progress++;
				App.Notifications.Publish(notification);
			}
		}
	}

	/// <summary>
	/// Child-list replies are turned into a bullet list first. Text that the outline converter
	/// cannot read is only logged and nothing is imported; no exception is raised, so the caller
	/// still opens the follow-up window.
	/// </summary>
	private async Task ApplyResultAsync(string text, Guid thoughtId, GenerationMode mode, bool isDefaultPrompt)
	{
		if (mode == GenerationMode.ChildList)
		{
			text = aiService.ToBulletList(text);
		}
		if (OutlineTextConverter.CanConvert(text))
		{
			await ImportTextAsync(text, thoughtId, isDefaultPrompt, mode);
		}
		else
		{
			Log.Error(LogMessage.Format(DecodeText("ÕüÎÂÜÔÈ¦®ñ¬º\u009E\u0099Ô\u0094v~}qqC\rCZ1i=62\u0003\u0003\u0001\u0017äì¡", "g9\rä+éÓá\u0093¨,7\u0081"), new object[0]), 387);
		}
	}

	/// <summary>
	/// Writes the text to a temporary file with a unique name and imports it under parentId. Any
	/// conflicts are resolved by keeping both copies. The ids of the imported thoughts are recorded
	/// and the file is then deleted. An import or resolution error deletes the file and throws,
	/// which leads GenerateAsync into HandleFailure.
	/// </summary>
	private async Task ImportTextAsync(string text, Guid parentId, bool isDefaultPrompt, GenerationMode mode)
	{
		string path = App.Paths.GetTempDirectory();
		string path2 = Guid.NewGuid().ToString();
		string path3 = Path.Combine(path, path2) + DecodeText("\u0091²µ\u00A0", "[aÓ/\u0086");
		if (isDefaultPrompt)
		{
			text = aiService.RemoveTitle(text);
			text = aiService.NormalizeIndentation(text);
		}
		// In child-list mode, lines that exactly match the name of an existing child are dropped.
		// Except also merges duplicate lines. For example, lines A, B, A with an existing child B
		// become just A. The text is rebuilt only when the count changed.
		if (mode == GenerationMode.ChildList && brain.ActivePlex.Children.Count > 0)
		{
			List<string> list = text.Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
			ChildrenResult childrenResult = brain.GetChildren(parentId, false, false);
			if (childrenResult.Succeeded())
			{
				List<string> list2 = childrenResult.Data.Children.Select((Thought child) => child.Name).ToList();
				List<string> list3 = list.Except(list2).ToList();
				if (list3.Count != list.Count)
				{
					text = string.Join('\n', list3);
				}
			}
		}
		await File.WriteAllTextAsync(path3, text);
		Guid importProcessId = Guid.NewGuid();
		Guid documentId = Guid.NewGuid();
		// The final empty delegate is the progress callback, which ignores all reports.
		ImportResult importResult = App.Services.GetService<IImportService>().Import(new OutlineTextConverter(brain, false), path3, documentId, brain.Preferences.ImportLinkType, true, importProcessId, parentId, null, delegate
		{
		});
		if (!importResult.Success)
		{
			Log.Error(LogMessage.Format(DecodeText("", "E\"}~0º£") + importResult.Message, new object[0]), 421);
			File.Delete(path3);
			throw new Exception(DecodeText("", "") + importResult.Message);
		}
		ImportData.ImportedItems importedItems = brain.GetImportedItems(documentId, importProcessId);
		ValueResult<ImportCheck> importCheck = brain.CheckImportConflicts(parentId, importedItems, true, false);
		// Every conflicting item is set to KeepBoth, so an import is never refused because of a
		// clash. Each conflict's key and value are logged as a warning.
		if (importCheck.Item.HasConflicts)
		{
			ConflictResolutions resolutions = new ConflictResolutions();
			Log.Warn(LogMessage.Format(DecodeText("kVT$:.\"8\0K\u001D\u000Côëçûù\u0083ÉÞÖË§¤º¨Â\u008A\u009F\u0099\u0098jdwoQ\u0013", "_+àÀ²\u0019\r\u0019£«¾t®\u007FbØ~"), new object[0]), 433);
			foreach (KeyValuePair<Guid, string> conflict in importCheck.Item.Conflicts)
			{
				resolutions.Actions.Add(conflict.Key, ConflictAction.KeepBoth);
				Log.Warn(LogMessage.Format(string.Concat($"{conflict.Key}", DecodeText("ôöÂ", "\u008CÝ\taÚ"), conflict.Value), new object[0]), 437);
			}
			ValueResult<ImportData.ImportedItems> resolved = brain.ResolveImportConflicts(importCheck.Item.Imported, resolutions, true);
			// The resolved set replaces the first import result, so AddCreatedThoughts records the
			// thoughts as they stand after resolution.
			importedItems = resolved.Item;
			if (resolved.HasErrors())
			{
				Log.Error(LogMessage.Format(string.Concat(DecodeText("", "ç0H\u0014¾:,\u0018T"), $"{resolved.Errors}"), new object[0]), 445);
				File.Delete(path3);
				throw new Exception(DecodeText("y.&):4\u0007\u001FR\u000Båôáùé×ÃÞÖ\u009F\u00A0¬½·\u0087\u008DÊ×", "") + resolved.Errors.FirstOrDefault());
			}
			Log.Info(LogMessage.Format(DecodeText("àÅßÞÓ¯®\u00A0û\u0090\u008C\u0083\u0098\u0092sy}tL\tGVMe?&9\u0002\r\u001C\u0005\u001Bñç¼", "ï¼¿7dS\u0097"), new object[0]), 450);
		}
		AddCreatedThoughts(importedItems.Thoughts.ToList());
		File.Delete(path3);
	}

	/// <summary>
	/// Adds the ids in the order given. Nothing is deduplicated, so repeated ids would appear more
	/// than once.
	/// </summary>
	private void AddCreatedThoughts(List<Thought> thoughts)
	{
		foreach (Thought item in thoughts)
		{
			createdThoughtIds.Add(item.Id);
		}
	}

	/// <summary>
	/// Collects the names of the dialog thought's direct children and joins them with a decoded
	/// separator. A failed lookup is logged and the method still goes on to read the result's
	/// children.
	/// </summary>
	private string GetChildNames()
	{
		List<string> list = new List<string>();
		ChildrenResult childrenResult = brain.GetChildren(thought.Id, false, false);
		if (!childrenResult.Succeeded())
		{
			Log.Error(LogMessage.Format(string.Concat(DecodeText("MziON\u0011VP2m3>\u0016I\u0004\u001F\u0011ðëûî\u0081ÏÝ×Í¬ë´¶\u0092Çº\u009D\u0093qlzm\0", "z±\u0084]þ\u000Fê"), $"{thought.Id}", DecodeText("¬½", "æÁ¥H5âû"), childrenResult.Errors.FirstOrDefault()), new object[0]), 470);
		}
		foreach (Thought child in childrenResult.Data.Children)
		{
			list.Add(child.Name);
		}
		return string.Join(DecodeText("¡´", "þ¶¹\u001E §L\u0098Càà¿"), list);
	}

	/// <summary>
	/// Wires the prompt, the brain store and disposal. This must run after BuildLayout, because it
	/// uses promptEntry, canvas and rootBox.
	/// </summary>
	private void AttachEvents()
	{
		promptEntry.KeyReleased += delegate
		{
		};
		// The prompt is limited to 1024 characters.
		promptEntry.SetMaxLength(1024);
		promptEntry.KeyPressed += delegate
		{
		};
		// When the multi-line prompt grows, the same extra height is added to the dialog, the
		// canvas and the root box, and rootBox is refitted to the new size. For example, 40 extra
		// pixels make all of them 420 tall.
		promptEntry.HeightChanged += delegate(object _, HeightChangedEventArgs args)
		{
			Height = DialogHeight + args.ExtraHeight;
			canvas.HeightRequest = DialogHeight + args.ExtraHeight;
			UiHelper.SetChildBounds(canvas, rootBox, new Rectangle(0.0, 0.0, Width, Height));
			rootBox.HeightRequest = DialogHeight + args.ExtraHeight;
		};
		// Unsubscribed in Dispose, so a closed dialog no longer reacts to changes in the brain.
		brain.Store.Changed += OnBrainChanged;
		Disposed += OnDisposed;
	}

	/// <summary>
	/// Sets the start-up enabled state: every control is on except the two source choices, which
	/// follow their exclusive rule.
	/// </summary>
	private void UpdateSensitivity()
	{
		promptEntry.Sensitive = true;
		pickThoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
		includeChildrenCheckBox.Sensitive = selectedThought == null;
		creativitySlider.Sensitive = true;
		styleComboBox.Sensitive = true;
		generateOutlineButton.Sensitive = true;
		generateChildrenButton.Sensitive = true;
	}

	public void Cancel()
	{
		cancelled = true;
	}

	/// <summary>
	/// Copies the field values into the controls. It runs from the constructor and again, on the UI
	/// thread, after every change to the thought, so every step must be safe to repeat.
	/// </summary>
	private void LoadValues()
	{
		promptEntry.Text = promptText;
		// Selecting the whole text lets the user replace the suggested prompt by simply typing.
		promptEntry.SelectAll();
		pickThoughtButton.Label = (selectedThought != null) ? selectedThought.Name : Localization.GetText(DecodeText("})&\":;M+\u0018,\u0017éøóóÖîÕÙÛ·\u00AD§³\u008E\u0086«\u009F\u009Cict4rM[uR*?7!\u00143\u0006\u001A\täâå", ""), 0, false);
		includeChildrenCheckBox.State = includeChildren ? CheckBoxState.On : CheckBoxState.Off;
		creativityLabel.Text = $"{Localization.GetText(DecodeText("", "(òjÉ4fßy"), 0, false)}{DecodeText("E¦", "ûâh8lV¦P½")}{(int)creativity}{DecodeText("r", "\nDï\u0019\u0096ÚEµ\u0092u¬§=2°\u0095v,")}";
		creativitySlider.Value = creativity;
		// The guard stops a second call from adding the two style entries again.
		if (styleComboBox.Items.Count == 0)
		{
			styleComboBox.Items.Add(Localization.GetText(DecodeText("æÀÑÛÑ¢â\u0092³µ\u0080\u0080\u0083\u009AmxT\u007FOM]WI-$<\u001D\t\u0006\u0002\u001A\u001B\u00ADÉðìúÁÂÆÒ§º", "¾²%\u000CsÞû"), 0, false));
			styleComboBox.Items.Add(Localization.GetText(DecodeText("6\u0010áëáò²âÃåÐÐ³ª¼¯¥\u008C\u009E\u0092\u008Cgy}tLmYVR*+}\u0016\u0008\u001B\u001B", "\u0098Ô¸L/«ÑÍ"), 0, false));
		}
		// Index 0 stands for Standard; every other style selects index 1.
		styleComboBox.SelectedIndex = (responseStyle != ResponseStyle.Standard) ? 1 : 0;
	}

	/// <summary>
	/// Clears the static Instance and removes any overlay from the current plex window.
	/// </summary>
	private void OnDisposed(object sender, EventArgs e)
	{
		Instance = null;
		if (PlexWindow.Current != null)
		{
			PlexWindow.Current.SetOverlay(null);
		}
	}

	/// <summary>
	/// Reacts only to changes to this dialog's thought. If the thought is deleted, or forgotten
	/// while forgotten thoughts are hidden, the dialog closes; otherwise the controls are reloaded.
	/// </summary>
	private void OnBrainChanged(object sender, BrainChangedEventArgs e)
	{
		ThoughtChange change = e.Changes.Thoughts.FirstOrDefault((ThoughtChange item) => item.ThoughtId == thought.Id);
		// FirstOrDefault gives the default value when no change matches, so comparing with default
		// means the thought was not touched.
		if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
		{
			if (change.IsDeleted)
			{
				Dispose();
				return;
			}
			ThoughtResult thoughtResult = brain.GetThought(thought.Id);
			// The thought field is replaced with the brain's new copy, so later name checks and
			// generation use up-to-date data.
			thought = thoughtResult.Thought;
			if (thought.ForgottenDateTime.HasValue && !brain.ShowForgottenThoughts)
			{
				Dispose();
				return;
			}
			// Reloading runs through Application.Invoke because the store event may be raised off
			// the UI thread.
			Application.Invoke(delegate
			{
				LoadValues();
			}, true);
		}
	}

	protected override void Dispose(bool disposing)
	{
		brain.Store.Changed -= OnBrainChanged;
		base.Dispose(disposing);
	}

	/// <summary>
	/// Lays out a 450×380 column with a title, prompt, source picker, children checkbox, creativity
	/// slider, style and language selectors and two generate buttons. A help button sits on a
	/// canvas over the top-right corner.
	/// </summary>
	private void BuildLayout()
	{
		Width = 450.0;
		Height = DialogHeight;
		rootBox = new VBox
		{
			Margin = new WidgetSpacing(0.0, 0.0, 0.0, 0.0),
			Spacing = 0.0
		};
		VBox content = new VBox
		{
			Margin = new WidgetSpacing(20.0, 20.0, 20.0, 20.0),
			Spacing = Platform.IsMac ? 15 : 13
		};
		BrainLabel titleLabel = new BrainLabel(Localization.GetText(DecodeLayoutText("i]Z.&7y\u001F\u000C8\u001B\u0015ôïçâÚÁÅ×Ë¡³§º²§\u0083\u0090\u0094o` AsSCRv^+(", "U[û\u0080×ü\u0003ð³{"), 0, false) + DecodeLayoutText("5", "Ui\u0082Í¾"))
		{
			TextAlignment = Alignment.Center
		};
		titleLabel.Font = titleLabel.Font.WithSize(18.0).WithWeight(FontWeight.Medium);
		HBox titleRow = new HBox();
		titleRow.PackStart(titleLabel, true);
		content.PackStart(titleRow);
		// The prompt entry is made read-only when the user cannot modify the thought; see the note
		// at CanGenerate.
		promptEntry = new PromptEntry(EditorMode.MultiLine, true, !CanGenerate, true);
		promptEntry.Editor.Wrapping = TextWrapping.WordAndCharacter;
		promptEntry.PlaceholderText = Localization.GetText(DecodeLayoutText("íÙÖÒª«ý\u009B\u0088¼\u0087\u0099\u0088bdg]DFJD\\0\"=7$\u000E\u000F\u0019\u0013ä¤Å÷ïÏÎúÚ¯¬\u0080»¿\u0086\u0089\u009B\u0095nmueJ@TG", "ò-P9ç`lÑV\u0018"), 0, false);
		promptEntry.TooltipText = Localization.GetText(DecodeLayoutText("ª\u009C\u009Dhdu7aNz]S6-9,\u0018\u0003\u0003\u0011\tãýùøðáÅÒÖ®¯á\u0082²\u0094\u0082\u0091·`ejBrKGFP0", ""), 0, false);
		promptEntry.PromptChanged += OnPromptChanged;
		// Prompt text is never smaller than 14 points, whatever the notes font size is.
		fontSize = Math.Max(14f, fontSize);
		Font font = Font.FromName(fontName).WithSize(fontSize);
		promptEntry.Font = font;
		content.PackStart(promptEntry);
		pickThoughtButton = new BrainButton(Localization.GetText(DecodeLayoutText("õÑÞª¢³õ£\u0080¤\u009F\u0091sj|oeL^RL$8:5\u000F,\u0006\u0017\u0011ëì¼ÊÅÓíÚÒ·¯©¬\u008B\u008E\u0082\u0081\u009Ck~", ""), 0, false))
		{
			HeightRequest = 30.0,
			WidthRequest = 200.0
		};
		pickThoughtButton.TooltipText = Localization.GetText(DecodeLayoutText("ÔþÿÉÃÔ\u0094\u0080¡\u009B¾²\u0091\u008C\u009A\u008DFmasoE_[V.\u0003'40\u000C\r_+\u001AòÎûõÖÌÈÃê\u00AD£¦½\u0089\u009C»\u0099\u0092ixzj", "=\u0097¼þ"), 0, false);
		pickThoughtButton.Clicked += OnPickThoughtClicked;
		pickThoughtRow = new HBox();
		pickThoughtRow.HorizontalPlacement = WidgetPlacement.Center;
		pickThoughtRow.PackStart(pickThoughtButton, false);
		content.PackStart(pickThoughtRow, false);
		includeChildrenCheckBox = new BrainCheckBox(Localization.GetText(DecodeLayoutText("})&\":;M+\u0018,\u0017éøóóÖîÕÙÛ·\u00AD§³\u008E\u0086«\u009F\u009Cict4t[JuU-'6+\u0005\t(\u001A\u000EÀåÿìúÞÙ", "Ý2o¹\u000C4\u0080Ö"), 0, false));
		includeChildrenCheckBox.TooltipText = Localization.GetText(DecodeLayoutText("", ""), 0, false);
		includeChildrenCheckBox.Clicked += OnIncludeChildrenClicked;
		HBox checkBoxRow = new HBox();
		Widget leftSpacer = new Label("")
		{
			WidthRequest = 10.0
		};
		Widget rightSpacer = new Label("")
		{
			WidthRequest = 10.0
		};
		checkBoxRow.PackStart(leftSpacer, true);
		checkBoxRow.PackStart(includeChildrenCheckBox, false);
		checkBoxRow.PackStart(rightSpacer, true);
		content.PackStart(checkBoxRow);
		VBox creativityBox = new VBox
		{
			Spacing = 5.0
		};
		creativityLabel = new BrainLabel($"{Localization.GetText(DecodeLayoutText("7\u0013àäàñ³åÂæÑ¯²©½¨¤\u008F\u009F\u009Drfz|sMnXYS)*z\u0018\u0010\u000C\u0011\u0003\u0017óåçã", "*m¡:\u008A"), 0, false)}{DecodeLayoutText("þë", "\u0001>\u009Eæºª")}{creativity}{DecodeLayoutText("x", "")}")
		{
			TextAlignment = Alignment.Center
		};
		creativityLabel.Font = creativityLabel.Font.WithSize(14.0);
		HBox creativityLabelRow = new HBox();
		creativityLabelRow.HorizontalPlacement = WidgetPlacement.Center;
		creativityLabelRow.PackStart(creativityLabel, true);
		creativityBox.PackStart(creativityLabelRow, true);
		creativitySlider = new BrainSlider
		{
			MinimumValue = 0.0,
			Value = creativity,
			MaximumValue = 100.0,
			WidthRequest = 200.0
		};
		creativitySlider.TooltipText = Localization.GetText(DecodeLayoutText("¾kh|xy\u000BmZn)':15\u0010,\u0017\u0017åõïáõÌÄõÑÞª¢³õ¡\u009B\u0095\u0096\u008Ao{}o[}_XR1%#", ""), 0, false);
		creativitySlider.ValueChanged += OnCreativityChanged;
		HBox sliderRow = new HBox();
		sliderRow.HorizontalPlacement = WidgetPlacement.Center;
		sliderRow.PackStart(creativitySlider, false);
		creativityBox.PackStart(sliderRow, false);
		content.PackStart(creativityBox, false);
		HBox styleRow = new HBox
		{
			HorizontalPlacement = WidgetPlacement.Center
		};
		BrainLabel styleLabel = new BrainLabel(Localization.GetText(DecodeLayoutText("", ""), 0, false) + DecodeLayoutText("\u007F", "?û:Ï4X"));
		styleLabel.MarginBottom = Platform.IsMac ? 0 : 5;
		styleRow.PackStart(styleLabel, false);
		styleComboBox = new BrainComboBox
		{
			WidthRequest = 100.0
		};
		styleComboBox.TooltipText = Localization.GetText(DecodeLayoutText("\u008C¦·±\u008B\u008CÜ¸h\\gyhCCF~%)+'=\u0017\u0003\u001E\u0016;ïìøôÅ\u0087óÖÊ\u00A0«¼¨\u0088\u008D\u009Cº\u0094vxGuND[_M", "íÅ!óNe\u007F\u00A0\u008FÁ\u000C"), 0, false);
		styleComboBox.SelectionChanged += OnStyleChanged;
		if (!Platform.IsMac)
		{
			styleComboBox.WidthRequest = 120.0;
		}
		styleRow.PackStart(styleComboBox, false);
		content.PackStart(styleRow, false);
		HBox languageRow = new HBox
		{
			HorizontalPlacement = WidgetPlacement.Center
		};
		languageComboBox = new BrainComboBox();
		languageComboBox.WidthRequest = 200.0;
		// The default language is left out of the list; see OnLanguageChanged for how the indices
		// map.
		foreach (string code in Localization.Languages.Where((string languageCode) => languageCode != Localization.DefaultLanguage))
		{
			languageComboBox.Items.Add(new CultureInfo(code).DisplayName);
		}
		// The saved AI language is used first, falling back to the UI language. The best match is
		// chosen from the supported languages.
		string language = LanguageMatcher.FindBestMatch((App.Settings.AiLanguage == null) ? App.Settings.UiLanguage : App.Settings.AiLanguage, Localization.Languages, DecodeLayoutText(":\u0008@!(", "ñ@¸tö\u000B\u0091\u0080G"));
		languageComboBox.SelectedIndex = Localization.Languages.IndexOf(language) - 1;
		// This replaces the language name that the constructor copied from the settings, so the
		// prompt language always follows the combo box's initial choice.
		languageName = new CultureInfo(language).DisplayName;
		languageComboBox.SelectionChanged += OnLanguageChanged;
		languageRow.PackStart(languageComboBox);
		content.PackStart(languageRow, false);
		generateOutlineButton = new BrainButton(Localization.GetText(DecodeLayoutText("1\u0015âæþÿ±çÄàÓ\u00AD¼·¿ª¢\u0089\u009D\u009Fphd~qKhZ[-'(x\u001A\u0001\u0005\u0017\u000BáóëÁôÌßÖÐË\u0095¹¦®\u0081\u009D\u0085\u0085\u009B", "Ñ¦õ\u0007´fNU\u0092E"), 0, false))
		{
			HeightRequest = 30.0,
			WidthRequest = 300.0
		};
		generateOutlineButton.TooltipText = Localization.GetText(DecodeLayoutText("", "hçIFù\r("), 0, false);
		generateOutlineButton.Clicked += OnGenerateOutlineClicked;
		HBox outlineRow = new HBox();
		outlineRow.HorizontalPlacement = WidgetPlacement.Center;
		outlineRow.PackStart(generateOutlineButton, false);
		content.PackStart(outlineRow, false);
		generateChildrenButton = new BrainButton(Localization.GetText(DecodeLayoutText("BduwMN\u001EvW\u0011$</\u0006\0\u001B1\u0018êîàøÔÎÁÛøª«½·¸Èª\u0091\u0095fxplzeE]W&\u001D88+\u0002\u0004\u0007\t", "jÀM\u008DBûBì\u009E"), 0, false))
		{
			HeightRequest = 30.0,
			WidthRequest = 300.0
		};
		generateChildrenButton.TooltipText = Localization.GetText(DecodeLayoutText("", ""), 0, false);
		generateChildrenButton.Clicked += OnGenerateChildrenClicked;
		HBox childrenRow = new HBox();
		childrenRow.HorizontalPlacement = WidgetPlacement.Center;
		childrenRow.PackStart(generateChildrenButton, false);
		content.PackStart(childrenRow, false);
		rootBox.PackStart(content, false);
		canvas = new Canvas();
		canvas.AddChild(rootBox, new Rectangle(0.0, 0.0, Width, Height));
		BrainButton helpButton = new BrainButton(DecodeLayoutText("", "¡\u000EO©¹i\t×"));
		helpButton.TooltipText = Localization.GetText(DecodeLayoutText("ÈúûÍÇÈ\u0098ü\u00AD\u009Fº¶\u0095\u0080\u0086\u0081»aewkASGZR\u0007#040\u0001C<\u001Eîù", ""), 0, false);
		helpButton.Clicked += OnHelpClicked;
		// The help button sits 30 pixels from the right edge on macOS and 50 elsewhere. At width
		// 450 that puts its X at 420 or 400.
		double helpButtonX = Platform.IsMac ? (Width - 30.0) : (Width - 50.0);
		canvas.AddChild(helpButton, helpButtonX, 8.0);
		Content = canvas;
	}

	protected override void OnDialogShown()
	{
		if (promptEntry.Sensitive)
		{
			promptEntry.SetFocus();
		}
	}

	/// <summary>
	/// Centres the dialog on the view's centre point in screen coordinates. For example, origin X
	/// 100, centre X 500 and width 450 give 100 + 500 − 225 = 375.
	/// </summary>
	public void CenterOn(MainWindowFrame parent, PlexView view)
	{
		Point origin = App.ScreenHelper.ToScreenPoint(parent.ContentOrigin);
		double x = origin.X + view.CenterPoint.X - Width / 2.0;
		double y = origin.Y + view.CenterPoint.Y - Height / 2.0;
		Location = new Point(x, y);
	}

	/// <summary>
	/// Works exactly like DecodeText, with the same seed and mask for each character, and is used
	/// for the strings of the layout.
	/// </summary>
	private static string DecodeLayoutText(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
