/*
 * A popup dialog that gathers a topic, an optional context thought or the target thought's child
 * names, a creativity level, a response style and a language, asks an AI service for an outline or
 * a child list, and imports the reply under the target thought. The constructor copies
 * AiGenerationSettings into private fields, builds the widgets, wires events and fills the
 * controls, and each handler keeps those fields in step with its widget. A generate click disposes
 * the dialog, builds prompts from the fields and awaits the completion while a progress item
 * advances. It then writes the reply to a temporary outline file, imports it with duplicates
 * resolved to existing thoughts, and passes the new thought ids and the settings used to an
 * AiResultDialog.
 */
using OpenAI;
using OpenAI.ObjectModels;
using Ixlerio;
using Ixlerio.Widgets;
using SkiaSharp;
using WelreLio.Client;
using WelreLio.Client.Views;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop.Controls;
using Xwt;
using Xwt.Drawing;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio.Desktop
{
	/// <summary>
	/// Implements CancellableDialog; the static Current field points at the instance from the end
	/// of the constructor until OnDisposed clears it.
	/// </summary>
	public class AiGenerateDialog : PopupDialog, CancellableDialog
	{
		private Xwt.Screen _screen;
		private WelreLio.Client.Views.PlexView _plexView;
		private BrainWindow _window;
		private Popup _thoughtPicker;
		private string _topic;
		private WelreLio.Core.AiService _aiService;
		private WelreLio.Client.Brain _brain;
		/// <summary>
		/// Base dialog height; the editor's HeightChanged handler adds the editor's extra height to
		/// the same value 380.
		/// </summary>
		private const int BaseHeight = 380;
		private string _fontName;
		private float _fontSize;
		private bool _cancelRequested;
		private WelreLio.Core.Model.Thought _contextThought;
		private bool _includeChildren;
		private WelreLio.Core.Model.AiResponseStyle _responseStyle;
		private float _creativity;
		private WelreLio.Core.Model.AiGenerationMode _mode;
		/// <summary>
		/// Child names of _thought, joined by GetChildrenText; filled only when the
		/// include-children box is turned on, and passed to BuildContext with _includeChildren.
		/// </summary>
		private string _childrenText;
		private WelreLio.Core.Model.Thought _thought;
		private string _languageName;
		private Xwt.VBox _contentBox;
		private Xwt.Canvas _canvas;
		private Xwt.HBox _contextButtonBox;
		private WelreLio.Desktop.Controls.PromptTextEditor _topicEditor;
		private FlatButton _contextButton;
		private StyledCheckBox _includeChildrenCheckBox;
		private StyledLabel _creativityLabel;
		private StyledSlider _creativitySlider;
		private StyledComboBox _styleComboBox;
		private StyledComboBox _languageComboBox;
		private FlatButton _generateOutlineButton;
		private FlatButton _generateChildrenButton;
		/// <summary>
		/// Checked before generation and at layout time, so both depend on _thought being set first
		/// in the constructor.
		/// </summary>
		private bool CanEditThought =>
			_brain.HasPermission(WelreLio.Core.Model.ThoughtPermission.Edit, _thought.Id);
		/// <summary>
		/// Ids of thoughts created by every import this dialog runs; handed to AiResultDialog after
		/// a successful generation.
		/// </summary>
		private System.Collections.Generic.List<System.Guid> _createdThoughtIds = new System.Collections.Generic.List<System.Guid>();
		/// <summary>
		/// Field assignments must come before BuildLayout, since layout reads _creativity,
		/// _fontName, _fontSize and CanEditThought, and RefreshControls then pushes the copied
		/// values into the widgets.
		/// </summary>
		public AiGenerateDialog(Xwt.Screen screen, WelreLio.Client.Views.PlexView plexView, BrainWindow window, WelreLio.Client.Brain brain, WelreLio.Core.Model.AiGenerationSettings settings) 
			: base(window)
		{
			_screen = screen;
			_plexView = plexView;
			_window = window;
			_brain = brain;
			_topic = settings.Topic;
			_contextThought = settings.ContextThought;
			_includeChildren = settings.IncludeChildren;
			_creativity = settings.Creativity;
			_responseStyle = settings.Style;
			_thought = settings.Thought;
			_languageName = settings.Language;
			WelreLio.Core.ThoughtStyle style = brain.Data.DefaultStyle;
			_fontName = style.FontName;
			// Uses a 1.2 times larger font when the target thought is the active one; for example
			// a host size of 12 gives 14.4, and BuildLayout then raises anything below 14 to 14.
			_fontSize = PlexHost.Active.FontSize * (_thought.Id == PlexHost.Active.ActiveThoughtId ? 1.2f : 1f);
			CreateAiService();
			BuildLayout();
			AttachEvents();
			RefreshControls();
			UpdateSensitivity();
			// Published only once the dialog is fully built, so code reading Current never sees
			// half-made widgets.
			Current = this;
		}
		/// <summary>
		/// Reverses a character-wise XOR: the seed is the sum of the first four key characters, and
		/// character i is XORed with (seed + 7 * i) mod 255, so applying it twice with the same key
		/// gives back the input; the output has the same length as text.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
		private void CreateAiService()
		{
			// Builds one AiService per dialog from the app's AI configuration and a fresh HTTP
			// client from the service container.
			_aiService = new WelreLio.Core.AiService(App.AiConfiguration, App.Services.GetService<WelreLio.Client.IHttpClientFactory>().CreateClient());
		}
		private void OnHelpClicked(object sender, System.EventArgs e)
		{
			// Opens the help address produced by Decode through UrlLauncher.
			UrlLauncher.Open(Decode("ny`kQ\u0013\u001F\u0018\\7-}3\u000FGX\0<öæó", "¡Þè\u009CãÃ"), true);
		}
		private void OnContextButtonClicked(object sender, System.EventArgs e)
		{
			// The picker opens at the button's screen bounds, widened to 300 so thought names fit.
			Xwt.Rectangle bounds = App.Screens.GetScreenBounds(_contextButton);
			bounds.Width = 300d;
			ThoughtPickerPopup picker = new ThoughtPickerPopup(_contextButton, bounds, this, _brain, CreatePickerHeader());
			_thoughtPicker = picker;
			((System.ComponentModel.Component) _thoughtPicker).Disposed += new System.EventHandler((object disposedSender, System.EventArgs disposedArgs) =>
			{
				// When the picker is disposed, by ClosePicker or otherwise, focus goes back to the
				// topic editor.
				_topicEditor.SetFocus();
				return;
			});
			// Item activation is routed to OnThoughtPicked, which chooses the context thought and
			// closes the picker.
			picker.ItemActivated += new System.EventHandler<PickerItemEventArgs>(OnThoughtPicked);
			((Xwt.Widget)_contextButton).Sensitive = _includeChildrenCheckBox.State == Xwt.CheckBoxState.Off;
			((Xwt.Widget)_includeChildrenCheckBox).Sensitive = _contextThought == null;
		}
		private void OnThoughtPicked(object sender, PickerItemEventArgs e)
		{
			// Separator rows are not selectable, so activating one changes nothing, not even
			// sensitivity.
			if ((e.Item is PickerSeparatorItem))
			{
				return;
			}
			// A zero click count leaves the picker open and only refreshes sensitivity below.
			if (e.ClickCount > 0)
			{
				if (e.Item.Kind == PickerItemKind.Thought)
				{
					// Opening a thought activates it in the app and returns early, leaving the
					// picker open and the context unchanged.
					if (e.OpenThought)
					{
						DesktopUi.ActivateThought(e.Item.Entry.Id);
						return;
					}
					// The chosen entry is looked up again in the brain, so the stored context is
					// the brain's Thought object, and the button shows its name.
					_contextThought = _brain.GetThought(e.Item.Entry.Id).Thought;
					_contextButton.Label = _contextThought.Name;
				}
				// Any clicked non-separator item closes the picker, including kinds other than
				// Thought, which leave the context as it was.
				ClosePicker();
			}
			((Xwt.Widget)_contextButton).Sensitive = _includeChildrenCheckBox.State == Xwt.CheckBoxState.Off;
			((Xwt.Widget)_includeChildrenCheckBox).Sensitive = _contextThought == null;
		}
		/// <summary>
		/// Disposing the picker also fires its Disposed handler, which refocuses the topic editor.
		/// </summary>
		private void ClosePicker()
		{
			((System.ComponentModel.Component) _thoughtPicker).Dispose();
		}
		/// <summary>
		/// Builds the picker's top bar: a panel coloured for the current theme with a menu button
		/// packed at the end.
		/// </summary>
		private Xwt.Widget CreatePickerHeader()
		{
			Xwt.HBox header = new Xwt.HBox()
			{
				Spacing = 5d,
				MinHeight = 24d
			};
			((Xwt.Widget) header).BackgroundColor = (WelreLio.Core.Platform.IsDarkTheme) ? ThemeColors.DarkPanelBackground : ThemeColors.LightPanelBackground;
			IconMenuButton menuButton = new IconMenuButton(Decode("y\\^\0;1>0K(\u0016\têüàæ³íÆÓÞ¥´à\u0096³\u008E\u0087\u0090\u0096dE{ahLD\u001FY\\2$;5\u0011G\0\u0019\u0019", "Ãf\u0089yïD'"), (string)null)
			{
				MinWidth = 24d,
				MinHeight = 24d,
				ShowsMenuIndicator = true,
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0080¢³µ\u008F\u0080À´\u0095Pc}lGOZrY-/#9+\u000F\u0002\u001A?ëèüøù\u008BáÜÈ¤\u0089¬¢´\u008B\u0085\u0081\u00ADngcbtT", "AáIX{Ù³"), 0, false)
			};
			// The menu is built and shown on each request; on macOS the button is held pressed
			// until the menu's Closed event releases it.
			menuButton.MenuRequested += new System.EventHandler<System.EventArgs>((object menuSender, System.EventArgs menuArgs) =>
			{
				Xwt.Menu menu = CreatePickerMenu(menuButton);
				if ((WelreLio.Core.Platform.IsMac))
				{
					menuButton.IsPressed = true;
					menu.Closed += new System.EventHandler((object closedSender, System.EventArgs closedArgs) =>
					{
						menuButton.IsPressed = false;
						return;
					});
				}
				return;
			});
			((Xwt.Box) header).PackEnd((Xwt.Widget) menuButton);
			return header;
		}
		/// <summary>
		/// Builds and shows the picker menu, which has one item that clears the context thought;
		/// the menu is returned so the caller can hook its Closed event.
		/// </summary>
		private Xwt.Menu CreatePickerMenu(IconMenuButton menuButton)
		{
			Xwt.Menu menu = DesktopUi.CreateMenu();
			Xwt.MenuItem clearItem = new Xwt.MenuItem();
			clearItem.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "j6ÜP¤\u0006ñÃ÷"), 0, false);
			// Clearing is offered only when a context thought is set.
			clearItem.Sensitive = _contextThought != null;
			clearItem.Clicked += new System.EventHandler((object clickSender, System.EventArgs clickArgs) =>
			{
				// Clearing resets the button label to its default text, closes the picker and
				// re-enables the include-children box, since that box is sensitive only when no
				// context is chosen.
				_contextThought = null;
				_contextButton.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("!\u0005\u0012\u0016îï¡×ôðÃÝÌ§¯º\u0092¹\u008D\u008F\u0083\u0099tna{XJK]WXh\u001E1/!\u0006\u001E\u0003\u001BýøÇòÎÝÈÞÉ", "ëÃSbpönÅ\u008Ff"), 0, false);
				ClosePicker();
				((Xwt.Widget)_contextButton).Sensitive = _includeChildrenCheckBox.State == Xwt.CheckBoxState.Off;
				((Xwt.Widget)_includeChildrenCheckBox).Sensitive = _contextThought == null;
				return;
			});
			((System.Collections.ObjectModel.Collection<Xwt.MenuItem>) menu.Items).Add(clearItem);
			// The menu is already shown when this method returns.
			WidgetUtil.ShowMenu(menu, menuButton);
			return menu;
		}
		private void OnTopicChanged(object sender, Ixlerio.Widgets.TextChangedEventArgs e)
		{
			// Keeps _topic in step with the editor on every change; generation and stripRoot read
			// the field, not the widget.
			_topic = _topicEditor.Text;
		}
		private void OnIncludeChildrenClicked(object sender, System.EventArgs e)
		{
			// The child names are captured at the moment the box is ticked; unticking keeps the
			// old _childrenText, but _includeChildren false tells BuildContext to leave it out.
			_includeChildren = _includeChildrenCheckBox.Active;
			if (_includeChildren)
			{
				// The two lines after this make the context button and this box exclusive: the
				// button is sensitive only while the box is off, and the box only while no context
				// thought is set.
				_childrenText = GetChildrenText();
			}
			((Xwt.Widget)_contextButton).Sensitive = _includeChildrenCheckBox.State == Xwt.CheckBoxState.Off;
			((Xwt.Widget)_includeChildrenCheckBox).Sensitive = _contextThought == null;
		}
		private void OnCreativityChanged(object sender, System.EventArgs e)
		{
			// Snaps the slider to multiples of 5; for example 47 gives Round(9.4) = 9, times 5 =
			// 45, and 48 gives Round(9.6) = 10, so 50.
			int step = 5;
			double rounded = System.Math.Round(((Xwt.Slider) _creativitySlider).Value / step) * step;
			if (((Xwt.Slider) _creativitySlider).Value != rounded)
			{
				((Xwt.Slider) _creativitySlider).Value = rounded;
			}
			// Stored as 0 to 100; GenerateAsync divides by 100 to get the temperature.
			_creativity = (float) ((Xwt.Slider) _creativitySlider).Value;
			_creativityLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false) + Decode("12", "") + $"{_creativity}" + Decode("|", "ORqF³\u00ADê.ø\u0083k");
		}
		private void OnStyleChanged(object sender, System.EventArgs e)
		{
			WelreLio.Core.Model.AiResponseStyle style;
			// The style changes only if the combo text parses as an AiResponseStyle name; text
			// that does not parse leaves _responseStyle as it was.
			if (Enum.TryParse<WelreLio.Core.Model.AiResponseStyle>(_styleComboBox.SelectedText, out style))
			{
				_responseStyle = style;
				Logger.Debug(WelreLio.Sys.Logging.LogMessage.Format(Decode("", "¤Q.\u0098\u0083ìg¿") + _responseStyle.ToString(), new object[]
				{
				}), 225);
			}
		}
		private void OnLanguageChanged(object sender, System.EventArgs e)
		{
			// The display name goes into the prompts, while the preference stores the language
			// code.
			_languageName = _languageComboBox.SelectedText;
			// The offset of one matches the list built in BuildLayout, which leaves out
			// Localizer.DefaultLanguage; the index lines up with Localizer.Languages when that
			// language sits at index 0.
			App.Preferences.AiLanguage = Localizer.Languages[_languageComboBox.SelectedIndex + 1];
		}
		private async void OnGenerateOutlineClicked(object sender, System.EventArgs e)
		{
			// async void handlers: any exception that GenerateAsync does not catch itself would go
			// to the synchronization context instead of a caller.
			_mode = WelreLio.Core.Model.AiGenerationMode.Outline;
			await GenerateAsync(_mode);
		}
		private async void OnGenerateChildrenClicked(object sender, System.EventArgs e)
		{
			_mode = WelreLio.Core.Model.AiGenerationMode.Children;
			await GenerateAsync(_mode);
		}
		private async System.Threading.Tasks.Task GenerateAsync(WelreLio.Core.Model.AiGenerationMode mode)
		{
			// Without edit permission on the target thought nothing happens and nothing is
			// reported.
			if ((!(CanEditThought)))
			{
				return;
			}
			// The progress item is reported before the dialog is disposed, and the method keeps
			// running on fields that the disposal leaves in place.
			WelreLio.Core.ProgressItem progress = StartProgress(mode);
			((System.ComponentModel.Component) this).Dispose();
			// Exposed on DesktopUi for the length of the generation and cleared in finally,
			// whether generation succeeds, fails or is cancelled.
			DesktopUi.AiCancellation = new System.Threading.CancellationTokenSource();
			System.Threading.CancellationTokenSource cancellation = DesktopUi.AiCancellation;
			// A separate source that stops only the progress animation, so the animation can end
			// on success without cancelling the request.
			System.Threading.CancellationTokenSource progressCancellation = new System.Threading.CancellationTokenSource();
			try
			{
				string systemPrompt = _aiService.BuildSystemPrompt(_mode, _languageName);
				string context = _aiService.BuildContext(_mode, _topic, _responseStyle, _contextThought, _includeChildren, _childrenText);
				string instructions = _aiService.GetInstructions(_mode);
				string userPrompt = _aiService.BuildUserPrompt(_mode, instructions, context, _topic, _languageName);
				// For example a creativity of 70 gives a temperature of 0.7, and 0 gives 0.
				float temperature = _creativity / 100f;
				// The Gpt4o preference maps to the OpenAI library's model constant; every other
				// preference is turned into a name by the service.
				string model = App.Preferences.AiModel == WelreLio.Core.Model.AiModel.Gpt4o ? OpenAI.ObjectModels.Models.Gpt_4o : _aiService.GetModelName(App.Preferences.AiModel);
				progress = UpdateProgress(progress, null, 10, default(WelreLio.Core.ProgressItem.ProgressState?));
				// Not awaited: it raises the percentage by one per step from 10 toward 90 across
				// about 50 seconds while the completion is pending.
				AdvanceProgressAsync(progress, progressCancellation.Token, cancellation.Token, 10d, 90d, System.TimeSpan.FromSeconds(50d));
				// Cancellation is checked before each costly step: the request, the progress
				// update and the import.
				cancellation.Token.ThrowIfCancellationRequested();
				string response = await _aiService.CompleteAsync(systemPrompt, userPrompt, temperature, model, cancellation.Token);
				// A blank reply counts as a failure and is thrown into the catch block, so it ends
				// as an error notice.
				if ((string.IsNullOrWhiteSpace(response)))
				{
					Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("ÿÑÈ²¦¾¤»Å\u008A\u0081\u0095o)_g{Kmz\u001A6)<v3\u0011\u0007\u001EYïõ®ðñÓÞÈ\u0096", "\u009F°¼\u00A0ÖdF\u00AD"), new object[]
					{
					}), 276);
					throw new System.Exception(Decode("ËÅÔÞÚÒ°¯ñ¾\u00AD\u0089\u0080Ô´so\u007FYV\u0006ZUHb'%;2E\u0003\u0001Zäåÿâä\u008A", "\r°$·´\u009D)K\u0004"));
				}
				Logger.Debug(WelreLio.Sys.Logging.LogMessage.Format(Decode("HD[_YS7.r?\u0012\u0008\u0003U3óïÿÙÖ\u009C\u008D", "1Ó¬h-") + response, new object[]
				{
				}), 281);
				cancellation.Token.ThrowIfCancellationRequested();
				// Stops the animation before setting 90 percent, so the animation cannot add steps
				// after the text update.
				progressCancellation.Cancel();
				progress = UpdateProgress(progress, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("õÑÞª¢³õ£\u0080¤\u009F\u0091sj|oeL^RL$8:5\u000F,\u0006\u0017\u0011ëì¼ßÉÉÇÆÔª¤¶\u009B°\u0088\u009B\u0091\u0089pc~v", ""), 0, false), 90, default(WelreLio.Core.ProgressItem.ProgressState?));
				// Only in outline mode, and only when the topic is exactly the thought's name,
				// does the import drop the reply's root line.
				bool stripRoot = (mode == WelreLio.Core.Model.AiGenerationMode.Outline) && (_topic == _thought.Name);
				cancellation.Token.ThrowIfCancellationRequested();
				// Imports under _thought.Id and fills _createdThoughtIds before the result dialog
				// is built.
				await ImportResponseAsync(response, _thought.Id, _mode, stripRoot);
				// Saved for the next dialog, so a later open can start from the same topic,
				// context, creativity, style, thought and language.
				App.LastAiGenerationSettings = new WelreLio.Core.Model.AiGenerationSettings(_topic, _contextThought, _includeChildren, _creativity, _responseStyle, _thought, _languageName);
				// The result dialog receives the same list instance of created ids that the import
				// filled.
				AiResultDialog resultDialog = new AiResultDialog(_screen, _plexView, _window, _brain, _createdThoughtIds, App.LastAiGenerationSettings);
				resultDialog.PlaceOver(_window);
				resultDialog.Show();
			}
			catch (System.Exception ex)
			{
				// Every failure, blank replies and import errors included, ends here; the early
				// return skips CompleteProgress.
				HandleGenerationError(ex, progress, progressCancellation);
				return;
			}
			finally
			{
				// Runs before both the error return and the success path.
				DesktopUi.AiCancellation = null;
			}
			// Reached only after a run without exceptions; it sets 100 percent and posts a
			// completion notice.
			CompleteProgress(mode, progress);
		}
		private WelreLio.Core.ProgressItem StartProgress(WelreLio.Core.Model.AiGenerationMode mode)
		{
			// The title text depends on the mode and embeds the target thought's name.
			WelreLio.Core.ProgressItem progress = WelreLio.Core.ProgressItem.Create(mode == WelreLio.Core.Model.AiGenerationMode.Outline ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("]IFBZ[m\u000B8\u000C7\t\u0018\u0013\u0013öÎõùû×ÍÇÓ®¦\u008B¿¼\u0088\u0084\u0095×FmasoE_[W'\u0013&:)\u0004\u0002\u0005+\u000Bôø÷ï×ÛÕ", "\u0012\"\u008CX ¼ô¹\u008CÂXýN"), 0, false) + Decode("¬±", "\u0016rÏ4LÏRÄ{Ç") + _thought.Name + Decode("", "\u008FNih»A×9Åø¡") : global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("rT%'=>N&\u0007!\u0014ìÿöðëáÈÚÞ°¨¤¾±\u008B¨\u009A\u009Bnfw9Y@BVH <&8:'\u0003\u001B\u0015äÓæúéÄÂÅË", "b×J±p\u0092íÀ"), 0, false) + Decode("\"+", "Kõ¢\u001Em\u0091ã¼") + _thought.Name + Decode("öõÌÇ", "Kï¤ô<®:\u0095¢½F"), WelreLio.Core.ProgressItem.ProgressState.Running, WelreLio.Core.ProgressKind.Indeterminate);
			// Created as indeterminate, then switched to determinate at 1 percent, so the bar
			// starts visibly from near zero.
			progress.Percent = 1;
			progress.Kind = WelreLio.Core.ProgressKind.Determinate;
			App.Progress.Report(progress);
			return progress;
		}
		/// <summary>
		/// Applies only the arguments given: blank text, a null percent and a null state leave
		/// those fields unchanged, but the item is always reported again.
		/// </summary>
		private WelreLio.Core.ProgressItem UpdateProgress(WelreLio.Core.ProgressItem progress, string text = null, int? percent = null, WelreLio.Core.ProgressItem.ProgressState? state = null)
		{
			if ((!string.IsNullOrWhiteSpace(text)))
			{
				progress.Text = text;
			}
			if (percent.HasValue)
			{
				progress.Percent = (int) percent;
			}
			if (state.HasValue)
			{
				progress.State = (WelreLio.Core.ProgressItem.ProgressState) state;
			}
			App.Progress.Report(progress);
			return progress;
		}
		private void CompleteProgress(WelreLio.Core.Model.AiGenerationMode mode, WelreLio.Core.ProgressItem progress)
		{
			string message = (mode == WelreLio.Core.Model.AiGenerationMode.Outline) ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("âÄÕ×\u00AD®þ\u0096·±\u0084\u009C\u008FeadP{KIA[5! 8\u0019\r\n\u001E\u0016ç©ÊúòÆíÔÖÚ´¬\u00A0²\u008C\u008E¤\u009F\u0091sj|oq]BB]19!?", "Î:Ý¿õ°²\u00A0I\u007Ft(kÊ÷Û"), 0, false) + Decode("¸½", "gö\u00073þ´«\u0084CW") + _thought.Name + Decode("Þ*", "k[çNëÚëð\u0014·Y") : global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ïÛØ¬¨©û\u009D\u008A¾\u0099\u0097u`fa[FDTJ^2$;5&\0\u0011\u001B\u0011â¢×õÏÍèÓÓ¡¹³\u00AD\u0089\u0089\u0089¶\u0094mgvMHH[RT79", "ûy\u00024/ÏÃC\u0091»"), 0, false) + Decode(":\u0003", "") + _thought.Name + Decode("\u0091\u0094", "Zy÷çQv\u0098ª");
			// Marks the running item finished at 100 percent, then posts a separate notice item
			// with no progress bar.
			UpdateProgress(progress, null, 100, (WelreLio.Core.ProgressItem.ProgressState?) WelreLio.Core.ProgressItem.ProgressState.Finished);
			WelreLio.Core.ProgressItem notice = WelreLio.Core.ProgressItem.Create(message, WelreLio.Core.ProgressItem.ProgressState.Notice, WelreLio.Core.ProgressKind.None);
			App.Progress.Report(notice);
		}
		private void HandleGenerationError(System.Exception ex, WelreLio.Core.ProgressItem progress, System.Threading.CancellationTokenSource progressCancellation)
		{
			// Stops the progress animation first, so it cannot move the bar after the item is
			// marked finished.
			progressCancellation.Cancel();
			WelreLio.Core.ProgressItem notice;
			WelreLio.Core.ProgressItem.ProgressState? state;
			// A TaskCanceledException, such as one raised by a cancelled awaited call, is reported
			// as a cancellation notice instead of an error.
			if ((ex is System.Threading.Tasks.TaskCanceledException))
			{
				WelreLio.Core.ProgressItem cancelledProgress = progress;
				state = (WelreLio.Core.ProgressItem.ProgressState ?) WelreLio.Core.ProgressItem.ProgressState.Finished;
				UpdateProgress(cancelledProgress, null, null, (WelreLio.Core.ProgressItem.ProgressState?) state);
				notice = WelreLio.Core.ProgressItem.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("`BSU/ `\u001457\u0002\u001E\r\u0018îùÓþÌÌÂÖÊ¬£½\u009E\u0088\u0089\u0083\u0099\u009A+OrtBMCZX ", "d\u008AFî'qF\u00A0À5\r"), 0, false), WelreLio.Core.ProgressItem.ProgressState.Notice, WelreLio.Core.ProgressKind.None);
				App.Progress.Report(notice);
				return;
			}
			// Any other exception finishes the item and posts a notice with a localized prefix
			// followed by the exception message.
			WelreLio.Core.ProgressItem failedProgress = progress;
			state = (WelreLio.Core.ProgressItem.ProgressState ?) WelreLio.Core.ProgressItem.ProgressState.Finished;
			UpdateProgress(failedProgress, null, null, (WelreLio.Core.ProgressItem.ProgressState?) state);
			WelreLio.Core.ProgressItem errorNotice = WelreLio.Core.ProgressItem.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ÌÏ\u0013¥µ\u0097"), 0, false) + Decode("[b", "'hðà\u0092\u0082\tè") + ex.Message, WelreLio.Core.ProgressItem.ProgressState.Notice, WelreLio.Core.ProgressKind.None);
			App.Progress.Report(errorNotice);
		}
		private async System.Threading.Tasks.Task AdvanceProgressAsync(WelreLio.Core.ProgressItem progress, System.Threading.CancellationToken stopToken, System.Threading.CancellationToken cancelToken, double startPercent, double endPercent, System.TimeSpan duration)
		{
			// Ends when either token is cancelled or the bar reaches endPercent; the tokens are
			// checked only before each delay.
			while ((!(stopToken.IsCancellationRequested)) && (!(cancelToken.IsCancellationRequested)) && (!(progress.Percent >= endPercent)))
			{
				// Step length is duration divided by the span; with 50 seconds over 90 - 10 = 80
				// steps each wait is 0.625 seconds.
				await System.Threading.Tasks.Task.Delay(System.TimeSpan.FromSeconds(duration.TotalSeconds / (endPercent - startPercent)));
				if (progress.Percent < endPercent)
				{
					// The bound is checked again after the wait because other code may have set
					// the percentage meanwhile.
					progress.Percent = progress.Percent + 1;
					App.Progress.Report(progress);
				}
			}
		}
		private async System.Threading.Tasks.Task ImportResponseAsync(string response, System.Guid parentId, WelreLio.Core.Model.AiGenerationMode mode, bool stripRoot)
		{
			// Child replies are normalized into list form before the validity check.
			if (mode == WelreLio.Core.Model.AiGenerationMode.Children)
			{
				response = _aiService.NormalizeList(response);
			}
			// A reply that is not a valid outline is only logged, with no exception, so the caller
			// goes on to show the result dialog with no new thoughts.
			if (WelreLio.Core.Import.Outline.BrainImportTarget.IsValidOutline(response))
			{
				await ImportOutlineAsync(response, parentId, stripRoot, mode);
			}
			else
			{
				// Nothing is imported on this path, and no temporary file has been created yet.
				Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("\u0097²°\u0080\u009E\u0092\u008Egm0c{]X\u0013U4<#?3\u0001K\u0005\u0018ó§ãôðÅÅÃÕÚ¢ã", ""), new object[]
				{
				}), 387);
			}
		}
		/// <summary>
		/// Imports through a temporary file because the outline importer takes a file path; the
		/// file is deleted on success and on both failure paths shown below.
		/// </summary>
		private async System.Threading.Tasks.Task ImportOutlineAsync(string outline, System.Guid parentId, bool stripRoot, WelreLio.Core.Model.AiGenerationMode mode)
		{
			string tempFolder = App.Paths.GetTempFolder();
			string fileName = System.Guid.NewGuid().ToString();
			// A new GUID file name in the app temp folder keeps runs from colliding.
			string tempPath = System.IO.Path.Combine(tempFolder, fileName) + Decode("X\tüÿ", "\u0090ßÊ;.É$Â");
			// Removes the reply's top line and unindents the rest, so the remaining lines import
			// directly under parentId.
			if (stripRoot)
			{
				outline = _aiService.RemoveRootLine(outline);
				outline = _aiService.Unindent(outline);
			}
			System.Guid batchId;
			System.Guid importId;
			WelreLio.Core.Import.Outline.ImportResult importResult;
			WelreLio.Core.Model.Imports.ImportBatch batch;
			WelreLio.Core.Operations.ValueResult<WelreLio.Core.ImportAnalysis> analysis;
			// The filter runs only when the current plex already has children; it removes reply
			// lines equal to names of existing children of parentId.
			if ((mode == WelreLio.Core.Model.AiGenerationMode.Children) && ((_brain.CurrentPlex.Children.Count > 0)))
			{
				// Splitting on '\n' with RemoveEmptyEntries drops blank lines; a trailing '\r'
				// stays on each line and then no longer matches a name.
				System.Collections.Generic.List<string> lines = ((outline.Split('\n', System.StringSplitOptions.RemoveEmptyEntries)).ToList());
				WelreLio.Core.Operations.ChildrenResult children = _brain.GetChildren((parentId), false, false);
				if ((((WelreLio.Core.Operations.OperationResult<WelreLio.Core.Operations.ChildrenResult>) children).Succeeded()))
				{
					System.Collections.Generic.List<string> existingNames = ((children.Data.Children.Select(child => (( child).Name)).ToList()));
					// Except works as a set operation, so it also removes repeated lines; for
					// example lines A, B, A with an existing child B give just A.
					System.Collections.Generic.List<string> newLines = (lines.Except(existingNames).ToList());
					// The outline is rebuilt only when something was removed; otherwise the
					// original text, blank lines included, is written.
					if ((newLines.Count != lines.Count))
					{
						outline = string.Join<string>('\n', newLines);
					}
				}
			}
			// The text is written and the GUIDs are created before the importer runs; the progress
			// callback passed to it does nothing.
			await System.IO.File.WriteAllTextAsync(tempPath, outline);
			batchId = System.Guid.NewGuid();
			importId = System.Guid.NewGuid();
			// Imports into the brain under parentId with fresh import and batch ids; the same ids
			// are then used to create the import batch.
			importResult = App.Services.GetService<WelreLio.Core.Import.Outline.OutlineImporter>().Import((WelreLio.Core.Import.Outline.IImportTarget) new WelreLio.Core.Import.Outline.BrainImportTarget(_brain, false), tempPath, importId, _brain.Info.BrainId, true, batchId, parentId, default(System.Threading.CancellationToken?), new System.Action<string>(message => {
			}));
			// A failed import deletes the temp file and throws, which GenerateAsync turns into an
			// error notice.
			if (!(importResult.Succeeded))
			{
				Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("ÄáûêÆØÂÑÐ¨í²º\u008B\u0085\u0095\u0093Ä&", "") + importResult.ErrorMessage, new object[]
				{
				}), 421);
				System.IO.File.Delete(tempPath);
				throw new System.Exception(Decode("", "°Ø;\u0019") + importResult.ErrorMessage);
			}
			// The batch that results is what RememberCreatedThoughts reads when no duplicates are
			// found.
			batch = _brain.CreateImportBatch(importId, batchId);
			// Analysis flags items that match existing thoughts under parentId; without duplicates
			// the batch from CreateImportBatch is used as it is.
			analysis = _brain.AnalyzeImport(parentId, batch, true, false);
			if ((analysis.Item.HasDuplicates))
			{
				WelreLio.Core.Operations.DuplicateResolutionOptions options = new WelreLio.Core.Operations.DuplicateResolutionOptions();
				Logger.Info(WelreLio.Sys.Logging.LogMessage.Format(Decode("°\u009BhhfzVLT\u0017Q08?3\u000F\rO\u0015\u0012êÿóðÎÔ\u008EÖÓ\u00AD¬½±¼\u0092\u009EÎ", "ä¡\u0010aõ"), new object[]
				{
				}), 433);
				WelreLio.Core.Operations.ValueResult<WelreLio.Core.Model.Imports.ImportBatch> committed;
				{
					foreach (System.Collections.Generic.KeyValuePair<System.Guid, string> duplicate in analysis.Item.Duplicates)
					{
						// Every duplicate is resolved to the existing thought, so a repeated name
						// never creates a second copy.
						options.Resolutions.Add(duplicate.Key, WelreLio.Core.Model.DuplicateResolution.UseExisting);
						Logger.Info(WelreLio.Sys.Logging.LogMessage.Format(duplicate.Key + Decode("?\u000B\r", "") + duplicate.Value, new object[]
						{
						}), 437);
					}
				}
				// Committing replaces batch with the committed result, so only the thoughts of the
				// committed batch are remembered.
				committed = _brain.CommitImport(analysis.Item.PendingImport, options, true);
				batch = committed.Item;
				// A failed commit deletes the temp file and throws with its first error.
				if ((((WelreLio.Core.Operations.OperationResult<WelreLio.Core.Operations.ValueResult<WelreLio.Core.Model.Imports.ImportBatch>>) committed).Failed()))
				{
					Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("N{uDEYTJe>6)\u000E\u0004\u001A\u0002\u0014ëå²ÿÁÎÂÐØùê", "\u0085 25Ó") + $"{((WelreLio.Core.Operations.OperationResult<WelreLio.Core.Operations.ValueResult<WelreLio.Core.Model.Imports.ImportBatch>>)committed).Errors}", new object[]
					{
					}), 445);
					System.IO.File.Delete(tempPath);
					throw new System.Exception(Decode("°\u0095lo|~}Q\u000CA_2'##)\r\u0004\u001CYææçùùÇ\u0090\u0091", "\u0011\t#¶ì{Wå\u0093") + System.Linq.Enumerable.FirstOrDefault<string>(((WelreLio.Core.Operations.OperationResult<WelreLio.Core.Operations.ValueResult<WelreLio.Core.Model.Imports.ImportBatch>>)committed).Errors));
				}
				Logger.Warn(WelreLio.Sys.Logging.LogMessage.Format(Decode("0\u0015ïîãÿþÐ\u008BÀÜ³¨¢\u00A0¨\u008A\u0085\u009FØwf}5oVIR]L5+!7L",""), new object[]
				{
				}), 450);
			}
			// Records the ids of the batch's thoughts for the result dialog, then removes the
			// temporary file.
			RememberCreatedThoughts(System.Linq.Enumerable.ToList<WelreLio.Core.Model.Thought>(batch.Thoughts));
			System.IO.File.Delete(tempPath);
		}
		/// <summary>
		/// Appends; ids from earlier imports in the same dialog stay in the list.
		/// </summary>
		private void RememberCreatedThoughts(System.Collections.Generic.List<WelreLio.Core.Model.Thought> thoughts)
		{
			{
				foreach (WelreLio.Core.Model.Thought thought in thoughts)
				{
					_createdThoughtIds.Add(thought.Id);
				}
			}
		}
		/// <summary>
		/// Joins the names of _thought's children in the brain's order with a separator; a thought
		/// with no children gives an empty string.
		/// </summary>
		private string GetChildrenText()
		{
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			WelreLio.Core.Operations.ChildrenResult children = _brain.GetChildren((_thought.Id), false, false);
			if ((!((WelreLio.Core.Operations.OperationResult<WelreLio.Core.Operations.ChildrenResult>) children).Succeeded()))
			{
				Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("", "\u008AÇÚ¥U\u0092") + $"{_thought.Id}" + Decode("÷ô", "") + System.Linq.Enumerable.FirstOrDefault<string>(((WelreLio.Core.Operations.OperationResult<WelreLio.Core.Operations.ChildrenResult>) children).Errors), new object[]
				{
				}), 470);
			}
			{
				foreach (WelreLio.Core.Model.Thought child in children.Data.Children)
				{
					names.Add(child.Name);
				}
			}
			// The separator comes from Decode.
			return string.Join(Decode("\u001A\u001D", "g\u0003n]Ê0t9YrÅÝ)\u000B\u0090\u008A"), names);
		}
		private void AttachEvents()
		{
			_topicEditor.KeyReleased += new System.EventHandler<Xwt.KeyEventArgs>((object keySender, Xwt.KeyEventArgs keyArgs) =>
			{
				return;
			});
			// Caps the topic at 1024 characters.
			_topicEditor.SetMaxLength(1024);
			_topicEditor.KeyPressed += new System.EventHandler<Xwt.KeyEventArgs>((object keySender, Xwt.KeyEventArgs keyArgs) =>
			{
				return;
			});
			// The dialog, the canvas and the content box grow with the editor; for example 40
			// extra pixels make all three 420 high, and the content box is re-placed at the new
			// size.
			_topicEditor.HeightChanged += new System.EventHandler<Ixlerio.Text.HeightChangedEventArgs>((object heightSender, Ixlerio.Text.HeightChangedEventArgs args) =>
			{
				base.Height = (380f + args.ExtraHeight);
				((Xwt.Widget) _canvas).HeightRequest = (380f + args.ExtraHeight);
				WidgetUtil.SetChildBounds(_canvas, _contentBox, new Xwt.Rectangle(0d, 0d, base.Width, base.Height));
				((Xwt.Widget) _contentBox).HeightRequest = (380f + args.ExtraHeight);
				return;
			});
			// Brain changes are watched to refresh or close the dialog; Dispose detaches this
			// handler.
			_brain.Data.Changed += new System.EventHandler<WelreLio.Core.BrainChangedEventArgs>(OnBrainChanged);
			((System.ComponentModel.Component) this).Disposed += new System.EventHandler(OnDisposed);
		}
		/// <summary>
		/// Only the context button and the include-children box change sensitivity; the other
		/// controls are always enabled.
		/// </summary>
		private void UpdateSensitivity()
		{
			((Xwt.Widget) _topicEditor).Sensitive = true;
			((Xwt.Widget) _contextButton).Sensitive = _includeChildrenCheckBox.State == Xwt.CheckBoxState.Off;
			((Xwt.Widget) _includeChildrenCheckBox).Sensitive = _contextThought == null;
			((Xwt.Widget) _creativitySlider).Sensitive = true;
			((Xwt.Widget) _styleComboBox).Sensitive = true;
			((Xwt.Widget) _generateOutlineButton).Sensitive = true;
			((Xwt.Widget) _generateChildrenButton).Sensitive = true;
		}
		/// <summary>
		/// Only sets the flag.
		/// </summary>
		public void Cancel()
		{
			_cancelRequested = true;
		}
		private void RefreshControls()
		{
			// Writes the stored fields back into the widgets; it runs at startup and again after
			// brain changes, so it must be safe to repeat.
			_topicEditor.Text = _topic;
			_topicEditor.MoveCaretToEnd();
			FlatButton contextButton = _contextButton;
			// With no context thought the default text is assigned twice, once inside the
			// conditional and again on the next line; otherwise the thought name is used.
			string label = _contextThought == null ? (_contextButton.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("T~\u007FICT\u0014\0!\u001B>2\u0011\u000C\u001A\rÇâàðîÂÞØ×Ñ\u0082¤µ·\u008D\u008EÞ¤\u009BrN{uVLHCj-#&=\t\u001C", "ô>jr\n'Ã"), 0, false)) : _contextThought.Name;
			contextButton.Label = label;
			_includeChildrenCheckBox.State = _includeChildren ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_creativityLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("rT%'=>N&\u0007!\u0014ìÿöðëáÈÚÞ°¨¤¾±\u008B¨\u009A\u009Bnfw9]WIRN(>&\"$", "\u0004Ï\u0015Mäõ¯Î"), 0, false) + Decode("\u0088\u0099", "`¤P]Áþ") + $"{(int)_creativity}" + Decode("M", "");
			((Xwt.Slider) _creativitySlider).Value = _creativity;
			// Items are added only on the first call, so refreshing after a brain change does not
			// repeat the style entries.
			if ((((System.Collections.ObjectModel.Collection<object>) _styleComboBox.Items).Count == 0))
			{
				((System.Collections.ObjectModel.Collection<object>) _styleComboBox.Items).Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ý©¦¢º»Í«\u0098¬hh{rtWmTVZ4, 2\r\u00074\u001E\u001Féãô´âÉÛÓÚ«¹»¼\u0093", "*$\u0097ÓÂõÐ±\u009D\u0022wz;"), 0, false));
				((System.Collections.ObjectModel.Collection<object>) _styleComboBox.Items).Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u008D¹¶²\u008A\u008BÝ»k]xxkBDG}$&*$<\u0010\u0002\u001D\u0017ÄîïùóÄ\u0084ýÑÌ²", "Î~â\u0099kqÆ"), 0, false));
			}
			// Index 0 is used only for the Concise style; every other style selects index 1.
			_styleComboBox.SelectedIndex = _responseStyle != WelreLio.Core.Model.AiResponseStyle.Concise ? 1 : 0;
		}
		/// <summary>
		/// Clears the static Current and resets the active plex host's view state.
		/// </summary>
		private void OnDisposed(object sender, System.EventArgs e)
		{
			Current = null;
			if ((PlexHost.Active != null))
			{
				PlexHost.Active.SetViewState((WelreLio.Client.Views.ViewState)null);
			}
		}
		private void OnBrainChanged(object sender, WelreLio.Core.BrainChangedEventArgs e)
		{
			// Only the first change for the target thought in the change set is looked at.
			WelreLio.Core.ThoughtChange change = e.ChangeSet.ThoughtChanges.FirstOrDefault(thoughtChange => (( thoughtChange).ThoughtId == _thought.Id));
			// ThoughtChange is compared with its default value, so an absent change is detected
			// through equality and not through a null check.
			if ((!(System.Collections.Generic.EqualityComparer<WelreLio.Core.ThoughtChange>.Default.Equals(change, default(WelreLio.Core.ThoughtChange)))))
			{
				// The dialog closes once its target thought is deleted.
				if ((change.IsDeleted))
				{
					((System.ComponentModel.Component) this).Dispose();
					return;
				}
				// _thought is replaced by a fresh copy, so later prompts and progress titles use
				// its current name.
				WelreLio.Core.Operations.ThoughtResult lookup = _brain.GetThought(_thought.Id);
				_thought = lookup.Thought;
				// A forgotten thought closes the dialog unless the brain is set to show forgotten
				// thoughts.
				if ((_thought.ForgottenDateTime.HasValue && (!(_brain.ShowForgotten))))
				{
					((System.ComponentModel.Component) this).Dispose();
					return;
				}
				// The event may arrive off the UI thread, so the widget refresh is sent to the Xwt
				// application loop.
				Xwt.Application.Invoke(delegate
				{
					RefreshControls();
				}, true);
			}
		}
		/// <summary>
		/// Blocks closing while the language drop-down is open, so a click inside the list does not
		/// dismiss the dialog.
		/// </summary>
		public override bool CanClose => (_languageComboBox == null) || !(_languageComboBox.IsDropDownOpen);
		/// <summary>
		/// Removing a new delegate works because delegates compare equal by target and method.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_brain.Data.Changed -= new System.EventHandler<WelreLio.Core.BrainChangedEventArgs>(OnBrainChanged);
			base.Dispose(disposing);
		}
		/// <summary>
		/// Stacks the controls in a margined VBox inside _contentBox, which is placed on a canvas
		/// so the help button can sit on top at fixed coordinates.
		/// </summary>
		private void BuildLayout()
		{
			base.Width = 450d;
			base.Height = 380d;
			_contentBox = new Xwt.VBox()
			{
				Margin = new Xwt.WidgetSpacing(0d, 0d, 0d, 0d),
				Spacing = 0d
			};
			Xwt.VBox body = new Xwt.VBox()
			{
				Margin = new Xwt.WidgetSpacing(20d, 20d, 20d, 20d),
				Spacing = (double)(WelreLio.Core.Platform.IsMac ? 15 : 13)
			};
			StyledLabel titleLabel = new StyledLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("t^_)#4t \u0001;\u001E\u0012ñìúíçÂÀÐÎ¢¾¸·±¢\u0084\u0095\u0097lm?LpVDWu#$5", "\u000EÊø^±©\u009DÌIÞ"), 0, false) + DecodeText("\u008A", "vM{q\u0087£´45")){TextAlignment = Xwt.Alignment.Center};
			((Xwt.Widget) titleLabel).Font = ((Xwt.Widget) titleLabel).Font.WithSize(18d).WithWeight(Xwt.Drawing.FontWeight.Medium);
			Xwt.HBox titleBox = new Xwt.HBox();
			((Xwt.Box) titleBox).PackStart((Xwt.Widget) titleLabel, true);
			((Xwt.Box) body).PackStart((Xwt.Widget) titleBox);
			// The fourth argument is the negation of CanEditThought, so the editor's state follows
			// the edit permission on the target thought.
			_topicEditor = new WelreLio.Desktop.Controls.PromptTextEditor(Ixlerio.Widgets.EditorAlignment.Start, true, (!(CanEditThought)), true);
			_topicEditor.Style.Size = Ixlerio.ControlSize.ExtraLarge;
			_topicEditor.Placeholder = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ª\u009C\u009Dhdu7aNz]S6-9,\u0018\u0003\u0003\u0011\tãýùøðáÅÒÖ®¯á\u0082²\u0094\u0082\u0091·`ejFqEHWQ/+*0.7\u000F\t\u000C", ""), 0, false);
			((Xwt.Widget) _topicEditor).TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u0002$57\r\u000E^6\u0017ÑäüïÆÀÛñØª®\u00A0¸\u0094\u008E\u0081\u009B¸mj~vG\tzZL*)\u001F92\u00039\u001B\u0014îýùç", "Ðà\u009BøTn\u001FøU¯Kº\u0005eÛ"), 0, false);
			_topicEditor.TextChanged += new System.EventHandler<Ixlerio.Widgets.TextChangedEventArgs>(OnTopicChanged);
			// Raises small fonts to 14; for example 12 becomes 14 and 14.4 stays 14.4.
			_fontSize = System.Math.Max(14f, _fontSize);
			Xwt.Drawing.Font editorFont = Xwt.Drawing.Font.FromName(_fontName).WithSize(_fontSize);
			_topicEditor.Font = editorFont;
			((Xwt.Box) body).PackStart((Xwt.Widget) _topicEditor);
			_contextButton = new FlatButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("þ¨©£¹ºÊª\u009B\u00ADigzquPlWW%5/!5\u000C\u00045\u0011\u001EêâóµñÌÄôÑ«¸¶¢\u0095¼\u0087\u0099\u0088bdg", "C>Iï²\\Õ/2"), 0, false))
			{
				HeightRequest = 30d,
				WidthRequest = 200d
			};
			((Xwt.Widget) _contextButton).TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u0086\u00A0±»±\u0082Â²\u0093Va\u007FbyMXt_/-=7)\r\u0004\u001C=éæâúû\u008DùÔÌü©£\u00A0¾\u009A\u009D¤\u009F\u0091sj|ovF_[J,<", "¦nlAW¸^"), 0, false);
			_contextButton.Clicked += new System.EventHandler(OnContextButtonClicked);
			_contextButtonBox = new Xwt.HBox();
			((Xwt.Widget) _contextButtonBox).HorizontalPlacement = Xwt.WidgetPlacement.Center;
			((Xwt.Box) _contextButtonBox).PackStart((Xwt.Widget) _contextButton, false);
			((Xwt.Box) body).PackStart((Xwt.Widget) _contextButtonBox, false);
			_includeChildrenCheckBox = new StyledCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\0\"35\u000F\0@4\u0015×âþíøÎÙóÞ¬¬¢¶ª\u008C\u0083\u009D¾kh|xy\u000By@_\u0002 &:9\u0016\u000E\u001C?ïõÍúò×ÏÉÌ", "\u0006v·\u0010xÓÖh"), 0, false));
			((Xwt.Widget) _includeChildrenCheckBox).TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\0\"35\u000F\0@4\u0015×âþíøÎÙóÞ¬¬¢¶ª\u008C\u0083\u009D¾kh|xy\u000By@_\u0002 &:9\u0016\u000E\u001C?ïõÍúò×ÏÉÌë©¢¸¯\u008B\u0099", "\u008AzcÛ0\u000Bðñ\u0002"), 0, false);
			_includeChildrenCheckBox.Clicked += new System.EventHandler(OnIncludeChildrenClicked);
			Xwt.HBox checkBoxRow = new Xwt.HBox();
			// Equal expanding spacers on both sides centre the checkbox in its row.
			Xwt.Widget leftSpacer = new Xwt.Label(""){WidthRequest = 10d};
			Xwt.Widget rightSpacer = new Xwt.Label(""){WidthRequest = 10d};
			((Xwt.Box) checkBoxRow).PackStart(leftSpacer, true);
			((Xwt.Box) checkBoxRow).PackStart((Xwt.Widget) _includeChildrenCheckBox, false);
			((Xwt.Box) checkBoxRow).PackStart(rightSpacer, true);
			((Xwt.Box) body).PackStart((Xwt.Widget) checkBoxRow);
			Xwt.VBox creativityBox = new Xwt.VBox()
			{
				Spacing = 5d
			};
			_creativityLabel = new StyledLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false) + DecodeText("ÓÐ", "") + $"{_creativity}" + DecodeText("Þ", ""))
			{TextAlignment = Xwt.Alignment.Center};
			((Xwt.Widget) _creativityLabel).Font = ((Xwt.Widget) _creativityLabel).Font.WithSize(14d);
			Xwt.HBox creativityLabelRow = new Xwt.HBox();
			((Xwt.Widget) creativityLabelRow).HorizontalPlacement = Xwt.WidgetPlacement.Center;
			((Xwt.Box) creativityLabelRow).PackStart((Xwt.Widget) _creativityLabel, true);
			((Xwt.Box) creativityBox).PackStart((Xwt.Widget) creativityLabelRow, true);
			AiGenerateDialog dialog = this;
			StyledSlider slider = new StyledSlider();
			((Xwt.Slider) slider).MinimumValue = 0d;
			((Xwt.Slider) slider).Value = _creativity;
			((Xwt.Slider) slider).MaximumValue = 100d;
			((Xwt.Widget) slider).WidthRequest = 200d;
			dialog._creativitySlider = slider;
			((Xwt.Widget) _creativitySlider).TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("÷Ó\u00A0¤\u00A0±ó¥\u0082¦\u0091n}h~icN\\\\2&:<3\r.\u0018\u0019\u0013éêºØÐÌÑÃ×³¥§£µ\u0087\u0080\u009A\u0089l|", ""), 0, false);
			((Xwt.Slider) _creativitySlider).ValueChanged += new System.EventHandler(OnCreativityChanged);
			Xwt.HBox sliderRow = new Xwt.HBox();
			((Xwt.Widget) sliderRow).HorizontalPlacement = Xwt.WidgetPlacement.Center;
			((Xwt.Box) sliderRow).PackStart((Xwt.Widget) _creativitySlider, false);
			((Xwt.Box) creativityBox).PackStart((Xwt.Widget) sliderRow, false);
			((Xwt.Box) body).PackStart((Xwt.Widget) creativityBox, false);
			Xwt.HBox styleRow = new Xwt.HBox()
			{
				HorizontalPlacement = Xwt.WidgetPlacement.Center
			};
			StyledLabel styleLabel = new StyledLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("+\u001F\u001Cèäõ·áÎúÝÓ¶\u00AD¹¬\u0098\u0083\u0083\u0091\u0089b~xwqbDUW-.~\u001A1\u0001\t", "\u0082\u0093{ÝØ"), 0, false) + DecodeText("<", "Âþ¨\u009B"));
			((Xwt.Widget) styleLabel).MarginBottom = (WelreLio.Core.Platform.IsMac ? 0 : 5);
			((Xwt.Box) styleRow).PackStart((Xwt.Widget) styleLabel, false);
			_styleComboBox = new StyledComboBox(){WidthRequest = 100d};
			((Xwt.Widget) _styleComboBox).TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("Uq~JBS\u0015\u0003 \u0004?1\u0010\u000B\u001B\u000EÆíáóïÅßÛÖ®\u0083§´°\u008C\u008Dß»askrsQCTKs/> \u000F\r\u0006\u001C\u0003\u0017õ", "=\ncf\t@&Ý\u0087ín\u0085\u0005"), 0, false);
			_styleComboBox.SelectionChanged += new System.EventHandler(OnStyleChanged);
			if ((!(WelreLio.Core.Platform.IsMac)))
			{
				((Xwt.Widget) _styleComboBox).WidthRequest = 120d;
			}
			((Xwt.Box) styleRow).PackStart((Xwt.Widget) _styleComboBox, false);
			((Xwt.Box) body).PackStart((Xwt.Widget) styleRow, false);
			Xwt.HBox languageRow = new Xwt.HBox()
			{
				HorizontalPlacement = Xwt.WidgetPlacement.Center
			};
			_languageComboBox = new StyledComboBox();
			((Xwt.Widget) _languageComboBox).WidthRequest = 200d;
			string language;
			Xwt.HBox outlineRow, childrenRow;
			FlatButton helpButton;
			double helpButtonX;
			{
				foreach (string languageCode in Localizer.Languages.Where(code => (code != Localizer.DefaultLanguage)))
				{
					((System.Collections.ObjectModel.Collection<object>) _languageComboBox.Items).Add(new CultureInfo(languageCode).DisplayName);
				}
			}
			// The AI language preference wins over the UI language; the best match is taken from
			// Localizer.Languages, with a fallback produced by Decode.
			language = WelreLio.Sys.CultureHelper.FindBestMatch(App.Preferences.AiLanguage ?? App.Preferences.UiLanguage, Localizer.Languages, DecodeText("Ù\u00ADç\u0084\u008B", "2\u0004i\u001Dt²Ëþ÷²â"));
			// Minus one because the combo leaves out the default language; see OnLanguageChanged
			// for the reverse mapping.
			_languageComboBox.SelectedIndex = Localizer.Languages.IndexOf(language) - 1;
			// Initialised here, after the constructor copied the settings' language into
			// _languageName, so the display name of the matched culture is used.
			_languageName = new CultureInfo(language).DisplayName;
			_languageComboBox.SelectionChanged += new System.EventHandler(OnLanguageChanged);
			((Xwt.Box) languageRow).PackStart((Xwt.Widget) _languageComboBox);
			((Xwt.Box) body).PackStart((Xwt.Widget) languageRow, false);
			_generateOutlineButton = new FlatButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("§\u0083\u0090\u0094o` TuwB^MX.9\u0013>\u000C\u000C\u0002\u0016\nìãýÞÈÉÃÙÚê\u008C··\u0085\u0095\u008F\u0081\u0099Pc}lGOZfH1?2,*\u0014\u0008", ""), 0, false))
			{
				HeightRequest = 30d,
				WidthRequest = 300d
			};
			((Xwt.Widget) _generateOutlineButton).TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("bDUW-.~\u001671\u0004\u001C\u000FæàûÑøÊÎÀØ´®¡»\u0098\u008A\u008B\u009D\u0097g)IprFXPLZ\u0012%;.\u0005\u0001\u0004$\n÷ùðîÔÚÊâÒ«§¦°\u0090", "$^ÓÏïj"), 0, false);
			_generateOutlineButton.Clicked += new System.EventHandler(OnGenerateOutlineClicked);
			outlineRow = new Xwt.HBox();
			((Xwt.Widget) outlineRow).HorizontalPlacement = Xwt.WidgetPlacement.Center;
			((Xwt.Box) outlineRow).PackStart((Xwt.Widget) _generateOutlineButton, false);
			((Xwt.Box) body).PackStart((Xwt.Widget) outlineRow, false);
			_generateChildrenButton = new FlatButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("nXYS)*z\u001A\u000B=\u0018\u0018\u000BâäçÝÄÆÊÄÜ°¢½·¤\u008E\u008F\u0099\u0093c%U|NB\\TH&\t913\u00029\u001C\u0014÷îøãí", ""), 0, false))
			{
				HeightRequest = 30d,
				WidthRequest = 300d
			};
			((Xwt.Widget) _generateChildrenButton).TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u0007#040\u0001C5\u0012ÖáÿâùÍØôß¯\u00AD½·©\u008D\u0084\u009C½hicyz\nlWW%5/!9 \u0002\u0018\u0014\u001BÒåûîÅÁÄÄêª£¿®\u0088\u0098", "qíG\u009CU"), 0, false);
			_generateChildrenButton.Clicked += new System.EventHandler(OnGenerateChildrenClicked);
			childrenRow = new Xwt.HBox();
			((Xwt.Widget) childrenRow).HorizontalPlacement = Xwt.WidgetPlacement.Center;
			((Xwt.Box) childrenRow).PackStart((Xwt.Widget) _generateChildrenButton, false);
			((Xwt.Box) body).PackStart((Xwt.Widget) childrenRow, false);
			((Xwt.Box) _contentBox).PackStart((Xwt.Widget) body, false);
			_canvas = new Xwt.Canvas();
			// The content box is placed at the full dialog size, 450 by 380 at this point.
			_canvas.AddChild(_contentBox, new Xwt.Rectangle(0d, 0d, base.Width, base.Height));
			helpButton = new FlatButton(DecodeText("ÑÇ ", "~IÂgéâ¦"));
			((Xwt.Widget) helpButton).TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("üÖ§¡»¼Ì¨\u0099£\u0096ixssVnUY[7-'3\u000E\u0006+\u001F\u001Cèäõ·èÂÂÅ", "÷4ç¤fí¤I\u0019\u008Câ"), 0, false);
			helpButton.Clicked += new System.EventHandler(OnHelpClicked);
			// The help button sits near the top right: x is 420 on macOS and 400 elsewhere for a
			// width of 450, and y is 8.
			helpButtonX = (WelreLio.Core.Platform.IsMac) ? base.Width - 30d : base.Width - 50d;
			_canvas.AddChild(helpButton, helpButtonX, 8d);
			Content = _canvas;
		}
		protected override void OnFocusRequested()
		{
			if (((Xwt.Widget) _topicEditor).Sensitive)
			{
				_topicEditor.SetFocus();
			}
		}
		/// <summary>
		/// Same transform as Decode: the seed is the sum of the first four key characters and
		/// character i is XORed with (seed + 7 * i) mod 255.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
		/// <summary>
		/// Centres the dialog on the plex view's position in screen coordinates.
		/// </summary>
		public void PositionNear(BrainWindow window, WelreLio.Client.Views.PlexView plexView)
		{
			Xwt.Point location = App.Screens.GetScreenLocation(window.Frame);
			// For example a window at x 100, a view position of 300 and a width of 450 give 100 +
			// 300 - 225 = 175.
			double x = (location.X + plexView.Position.X) + (base.Width / -2d);
			double y = (location.Y + plexView.Position.Y) + (base.Height / -2d);
			base.Location = new Xwt.Point(x, y);
		}
		
		/// <summary>
		/// Shared logger, with a name produced by Decode.
		/// </summary>
		private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V>ïÙüô×ÎØÃù\u00A0¢¶¨\u0080\u009C\u0086\u0099\u0093AervNO", "N¡¿Xéxi\u008E"));
		/// <summary>
		/// Set by the constructor and cleared by OnDisposed, so it holds the dialog that is open,
		/// or null.
		/// </summary>
		public static AiGenerateDialog Current = null;
	}
}
