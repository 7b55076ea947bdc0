/*
 * Builds the assistant prompt panel's whole widget tree in one pass and wires each control to the
 * panel's fields. A header column holds labelled rows for request type, source, target, mode,
 * hint, prompt, context, reference, instructions, output and tool, plus run and menu buttons. A
 * scrolling results list and a status line follow. Combo and entry handlers copy the user's
 * choices into fields such as requestType, requestMode, promptText and selectedTool, which the run
 * and reload methods read later. When the session feature is off, the results and status are
 * hidden and an enable prompt is added instead; ReloadResults runs last, once every widget exists.
 */
using System.Linq;

using Xwt;
using WelreLio.Shared;

namespace WelreLio.Assistant
{
	public partial class PromptPanel : VBox
	{
		void BuildLayout()
		{
			BackgroundColor = ThemeColors.PanelBackground;

			this.Spacing = 2;

			// In compact layout the header drops its top and bottom margins, and the options
			// column below drops its spacing, so the rows sit tighter.
			HBox headerBox = new HBox() { MarginLeft = 5, MarginRight = 5, MarginTop = PlatformInfo.IsCompactLayout ? 0 : 5, MarginBottom = PlatformInfo.IsCompactLayout ? 0 : 5 };
			this.PackStart(headerBox, false);

			VBox optionsColumn = new VBox() { Spacing = PlatformInfo.IsCompactLayout ? 0 : 5 };
			headerBox.PackStart(optionsColumn, true);

			HBox typeRow = new HBox();
			typeRow.Spacing = 5;
			// The caption labels in every row share a width of 64, so the controls after them line
			// up in one column.
			typeRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("", "(8¡Ïé·¨"), 0, false) + Decode("\u0089", "")) { WidthRequest = 64 });

			requestTypeCombo = new StyledComboBox();
			if (PlatformInfo.IsCompactLayout)
				requestTypeCombo.MarginLeft = 8;

			requestTypeCombo.Items.Add(Localizer.GetText(Decode("", "óöñÏ\u0017"), 0, false));
			requestTypeCombo.Items.Add(Localizer.GetText(Decode("", "~mÅ\"Q\u008E\u000B,°tnLb"), 1, false));
			requestTypeCombo.Items.Add(Localizer.GetText(Decode("", "ÃrrÀø\"05\u0015"), 2, false));
			requestTypeCombo.Items.Add(Localizer.GetText(Decode("~VJ.:;x\u000F\u0001\u001B\u001D\u000BôÓ÷åùÐ", "]³-í\u0080/Ø"), 3, false));
			requestTypeCombo.Items.Add(Localizer.GetText(Decode("4\u0008\u0004\u0014ðý¾ÅûÕÃÁÎ\u0095±¿³®", ""), 4, false));
			requestTypeCombo.Items.Add(Localizer.GetText(Decode("", "Í>\u000E\u008E¢ö/l"), 5, false));
			requestTypeCombo.Items.Add(Localizer.GetText(Decode("ï¡»½«\u0094É¼\u0090\u008CkyfMYWKF", ""), 6, false));
			requestTypeCombo.Items.Add(Localizer.GetText(Decode("·\u0089\u0083\u0095p}>E{UCAN\u00151?3.", " ]\"F\u0095\u0012Ó"), 7, false));
			typeRow.PackStart(requestTypeCombo);
			// The default index is set before SelectionChanged is subscribed, so this first
			// selection does not write requestType; that field keeps its initial value until the
			// user picks an item.
			requestTypeCombo.SelectedIndex = 0;
			requestTypeCombo.SelectionChanged += (sender, e) =>
			{
				// Combo positions are zero-based but the enum starts one higher, so index 0 maps
				// to value 1 and index 7 maps to value 8. Reordering the items above changes which
				// enum value each one produces.
				requestType = (AssistantEnums.RequestType)(requestTypeCombo.SelectedIndex + 1);
			};

			Button typeButton = new StyledButton(Localizer.GetText(Decode("/áûýëÔ\u0089üÐÏ¦¾", "J\u0007s¸ôåé}"), 0, false));
			typeRow.PackStart(typeButton);
			typeButton.Clicked += OnTypeButtonClicked;

			optionsColumn.PackStart(typeRow);

			{
				sourceRow = new HBox();
				sourceRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("&\u001Eòæâã°ñÕÃß²", "\u00ADÄ!àÙ\" áà"), 0, false) + Decode("÷", "\"\u0081ºoÃ®pßßmÛÒ")) { WidthRequest = 64 });

				sourceButton = new StyledButton(Localizer.GetText(Decode("Ù÷éÏÕÚ\u009Bý¯¦", "¡\"nY"), 0, false)) { WidthRequest = 64 };
				sourceRow.PackStart(sourceButton, true);
				sourceButton.Clicked += OnSourceButtonClicked;
				optionsColumn.PackStart(sourceRow);
			}
			{
				targetRow = new HBox();
				targetRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("\\plLXE\u0016k'*'", "z\u0002ä¬HlÇ¼"), 0, false) + Decode("ù", "")) { WidthRequest = 64 });

				targetButton = new StyledButton(Localizer.GetText(Decode("L@\\\\H5f\u000E:1", "óÖ@\u0013#"), 0, false)) { WidthRequest = 64 };
				targetRow.PackStart(targetButton, true);
				targetButton.Clicked += OnTargetButtonClicked;
				optionsColumn.PackStart(targetRow);
			}
			{
				modeRow = new HBox();
				modeRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("¿\u0091\u008Blxe6^RYUX*$59*\u00168\n\nä", "Å>D¥"), 0, false) + Decode("\u0095", "")) { WidthRequest = 64 });

				modeCombo = new StyledComboBox();
				if (PlatformInfo.IsCompactLayout)
					modeCombo.MarginLeft = 4;

				modeCombo.Items.Add(Localizer.GetText(Decode("ÃýïÉßÀ\u0095\u0083½¤¶½\u008D\u0081\u0096\u0094vz>^pQIAT $", ""), 0, false));
				modeCombo.Items.Add(Localizer.GetText(Decode("e[5#!.O)\u001B\u0002\u001CçãÿüÎÓÝ\u009Bù»¾´ª±\u0087\u0081", "ÊóU#%7\u0083"), 0, false));
				modeCombo.Items.Add(Localizer.GetText(Decode("", "4\u0010\u0019çµÇq\u001B4â\n\nûÚ"), 0, false));
				modeCombo.Items.Add(Localizer.GetText(Decode("\"\u0012\u000Eêþç´àÜÛ×Þ¬¦··\u0094\u0094À»\u0093pna", "\u000Fp\u000Cäl\\"), 0, false));
				modeCombo.Items.Add(Localizer.GetText(Decode("", "(\u009Aîû´"), 0, false));
				modeCombo.Items.Add(Localizer.GetText(Decode("tHDT0=~\u0016*\u0011\r\u0010\u0012ìíáâî\u008AîÊÍ¥µ\u00A0´°¥\u0085\u009D\u009Ceu}", ""), 0, false));
				modeCombo.Items.Add(Localizer.GetText(Decode("çÙ³¥£¬ñ§\u0099\u0080\u009A`b|}qR^\u001Ak#=8$\n\n8\u0001\u0013ì", "{\u0099=c1æ\u0011W"), 0, false));
				// This handler is attached before the default index is set, so it can also run
				// during build if setting the index raises the event. Each mode change resets the
				// stored prompt text but leaves promptEntry's visible text untouched, so the two
				// can differ until the entry is edited again.
				modeCombo.SelectionChanged += (sender, e) =>
				{
					promptText = "";
					// Uses the same index-plus-one mapping as the request type combo.
					requestMode = (AssistantEnums.RequestMode)(modeCombo.SelectedIndex + 1);
				};
				modeCombo.SelectedIndex = 0;
				modeRow.PackStart(modeCombo, true);
				optionsColumn.PackStart(modeRow);
			}
			{
				hintRow = new HBox();
				// This localizer overload takes an argument array, and the number 150 is passed as
				// a string into the hint text.
				Label hintLabel = new CaptionLabel(Localizer.GetText(Decode("", ""), 0, new string[] { 150.ToString() }))
				{
					// A left margin of 79 lets the wrapped hint start under the controls rather
					// than under the caption column.
					MarginLeft = 79,
					Wrap = WrapMode.Word,
					WidthRequest = 220,
					MarginBottom = 2
				};
				hintRow.PackStart(hintLabel);
				optionsColumn.PackStart(hintRow);
			}
			{
				promptRow = new HBox();
				promptRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("ÖîâöÒÓ\u0080ôÈ·«²°²\u0083\u0083\u0080\u0088Mk|}", "Oç¼\u009037M@v¢"), 0, false) + Decode("·", "\u000E\u0005N,\tåóÂú$¹ò\rP")) { WidthRequest = 64 });

				promptEntry = new PromptEntry() {
					PlaceholderText = Localizer.GetText(Decode("\u0011/!7-\u0012C5\u000FöèóÿóÀÂÇô\u00A0¥ª\u0097³\u0080¤\u0080¿hdjBdTN", "\u0001\u000CcÒ`ß"), 0, false)
				};
				// Each edit copies the entry's text into promptText, so the field always holds the
				// latest typed value.
				promptEntry.Changed += (sender, e) =>
				{
					promptText = promptEntry.Text;
				};

				if (PlatformInfo.IsCompactLayout)
				{
					promptEntry.MarginLeft =
					promptEntry.MarginRight = 7;
				}
				// Return and the keypad Enter both start a run. runFromKeyboard is set before
				// OnRunRequested is called so that handler can tell a keyboard run from a click on
				// the run button, which never sets the flag.
				promptEntry.KeyPressed += (sender, e) =>
				{
					if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
					{
						runFromKeyboard = true;
						OnRunRequested(sender, e);
					}
				};
				promptRow.PackStart(promptEntry, true);
				optionsColumn.PackStart(promptRow);
			}
			{
				contextRow = new HBox();
				contextRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("", "%<!&ïýð¯©ÒÜüñýê"), 0, false) + Decode("ì", "T´©$nV\u009E-")) { WidthRequest = 64 });

				contextEntry = new PromptEntry() {
					PlaceholderText = Localizer.GetText(Decode("©fz~jk\u0008l@O#*8:;\u000B\u0018\0)èòêßóÂÄ", ""), 0, false)
				};
				// Follows the same text-to-field sync and Enter-to-run pattern as the prompt
				// entry, with its own contextText field.
				contextEntry.Changed += (sender, e) =>
				{
					contextText = contextEntry.Text;
				};

				if (PlatformInfo.IsCompactLayout)
				{
					contextEntry.MarginLeft =
					contextEntry.MarginRight = 7;
				}
				contextEntry.MarginTop = 5;
				contextEntry.KeyPressed += (sender, e) =>
				{
					if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
					{
						runFromKeyboard = true;
						OnRunRequested(sender, e);
					}
				};
				contextRow.PackStart(contextEntry, true);
				optionsColumn.PackStart(contextRow);
			}
			{
				referenceRow = new HBox();
				referenceRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("", "C!}äd\r\n?"), 0, false) + Decode("\u0013", "V§fÄ²\u009DÃ")) { WidthRequest = 64 });

				referenceButton = new StyledButton(Localizer.GetText(Decode("e[5#!.O)\u0003\u001A", "|Ã}yj\u001E¡ÕÌbôD\u008C"), 0, false)) { WidthRequest = 64 };
				referenceRow.PackStart(referenceButton, true);
				referenceButton.Clicked += OnReferenceButtonClicked;
				optionsColumn.PackStart(referenceRow);
			}
			{
				instructionsRow = new HBox();
				instructionsRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("¨gy\u007Fej\u000B\u007FV[3+'", "ÕÅdú\u0004±¢V\u000B\u000FÊ"), 0, false) + Decode("\u0099", "©½Û`Ã\u0016")) { WidthRequest = 64 });

				instructionsEntry = new PromptEntry() {
					PlaceholderText = Localizer.GetText(Decode("", "â\u001Cv]Vr"), 0, false)
				};
				// Follows the same sync and Enter handling for instructionsText, so Enter in any
				// of the three entries behaves the same.
				instructionsEntry.Changed += (sender, e) =>
				{
					instructionsText = instructionsEntry.Text;
				};

				if (PlatformInfo.IsCompactLayout)
				{
					instructionsEntry.MarginLeft =
					instructionsEntry.MarginRight = 7;
				}
				instructionsEntry.KeyPressed += (sender, e) =>
				{
					if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
					{
						runFromKeyboard = true;
						OnRunRequested(sender, e);
					}
				};
				instructionsRow.PackStart(instructionsEntry, true);
				optionsColumn.PackStart(instructionsRow);
			}
			{
				outputRow = new HBox() { MarginTop = 4 };
				outputRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("", "\u0089.\u009CïvÔ"), 0, false) + Decode("\u000B", "²¨\u0014Á~R\u0014\u0006EàÊ~q")) { WidthRequest = 64 });

				outputCombo = new StyledComboBox() {
					WidthRequest = 64
				};
				if (PlatformInfo.IsCompactLayout)
				{
					outputCombo.MarginLeft =
					outputCombo.MarginRight = 4;
				}

				outputCombo.Items.Add(Localizer.GetText(Decode("", "Qf\u0082»Ë¦³EW67\u0007"), 0, false));
				outputCombo.Items.Add(Localizer.GetText(Decode("", "\u008Bc%<YÑÐ%"), 1, false));
				outputCombo.Items.Add(Localizer.GetText(Decode("", "ø\u0004\\s9\u001B×Bâ"), 2, false));
				outputRow.PackStart(outputCombo, true);
				// As with the request type combo, the default index is set before the handler is
				// attached, so outputOption is not written for the initial item.
				outputCombo.SelectedIndex = 0;
				optionsColumn.PackStart(outputRow);
				outputCombo.SelectionChanged += (sender, e) =>
				{
					// Index 0 maps to OutputOption value 1, following the same offset used by the
					// other combos.
					outputOption = (AssistantEnums.OutputOption)(outputCombo.SelectedIndex + 1);
				};
			}
			{
				HBox toolRow = new HBox();

				toolCombo = new StyledComboBox();
				if (PlatformInfo.IsCompactLayout)
					toolCombo.MarginLeft = 4;

				toolCombo.Items.Add(Localizer.GetText(Decode("gY3%#,q(\u000C\u0019\u001E", ""), 0, false));
				toolCombo.Items.Add(Localizer.GetText(Decode("", "¢¦m%Í\u0012Vç\u000BÓj±\u0097"), 0, false));
				toolCombo.Items.Add(Localizer.GetText(Decode("{UGQ78}\u001B\u0015\u001C\u000E\u0015\u0015éîüíÓôÇÏÙ\u0090¥£¬", "Ü§\u0088\u001C"), 0, false));
				toolCombo.WidthRequest = 145;

				// This is the reverse of the handler's mapping: a defaultTool of 1 selects index
				// 0. It runs before the handler is attached, so selectedTool is not set from
				// defaultTool here.
				toolCombo.SelectedIndex = (int)defaultTool - 1;
				toolCombo.SelectionChanged += (sender, e) =>
				{
					selectedTool = (AssistantEnums.ToolKind)(toolCombo.SelectedIndex + 1);
				};

				toolRow.PackStart(new CaptionLabel(Localizer.GetText(Decode("$\u0018ôäàí\u008EôÁÇÈ", "í\u001B´¸\u009D"), 0, false) + Decode("a", "ÈhÊ_e")) { WidthRequest = 64 });
				toolRow.PackStart(toolCombo);

				IconButton runButton = new IconButton(Decode("½\u0098\u0092¼tl}u\u000CmUDU1##t(\u0005\u000E\u0011\u0018÷¥ÐëÏÐÝÐÎ\u0097¥¾´½\u0087\u009FÚ©ff~y{\u0008]Z\\", "\u0099ý\u00AD¤×¤ç"), null) {
					IsPressed = false,
					MarginLeft = 5,
					VerticalPlacement = WidgetPlacement.Center,
					MinWidth = 24,
					MinHeight = 24
				};
				if (PlatformInfo.IsCompactLayout)
				{
					runButton.MarginTop = 4;
					runButton.MarginBottom = 4;
				}
				// The run button calls the same OnRunRequested as the Enter key but leaves
				// runFromKeyboard unchanged.
				runButton.Activated += OnRunRequested;
				toolRow.PackStart(runButton);

				menuButton = new IconButton(Decode("", ""), null) {
					IsPressed = false,
					VerticalPlacement = WidgetPlacement.Center,
					MinWidth = 24,
					MinHeight = 24,
					HasDropDown = true
				};
				if (PlatformInfo.IsCompactLayout)
				{
					menuButton.MarginTop = 4;
					menuButton.MarginBottom = 4;
				}
				menuButton.Activated += (sender, e) =>
				{
					// ShowToolMenu shows the tool menu anchored to menuButton and returns it so
					// its close can be observed.
					Menu menu = MenuFactory.ShowToolMenu(menuButton);
					// On platforms that report menu closing, the button stays visually pressed
					// while the menu is open and is released by the Closed handler. Elsewhere
					// IsPressed stays false.
					if (PlatformInfo.TracksMenuClose)
					{
						menuButton.IsPressed = true;
						menu.Closed += (closedSender, closedArgs) =>
						{
							menuButton.IsPressed = false;
						};
					}
				};
				toolRow.PackStart(menuButton);
				optionsColumn.PackStart(toolRow);
			}

			{
				resultsBox = new VBox() { Spacing = 0, BackgroundColor = resultsBackground };
				// Horizontal scrolling is off, so results can only scroll vertically, which the
				// row-index calculation below relies on.
				resultsScroll = new ResultsScrollView() { HorizontalScrollPolicy = ScrollPolicy.Never, Content = resultsBox };

				resultsScroll.VisibleRectChanged += (sender, e) =>
				{
					Rectangle rect = resultsScroll.VisibleRect;
					// The visible window is recomputed only when the view has real height and
					// there are more results than one page holds. Otherwise every result is
					// already shown and no paging is needed.
					if ((rect.Height > 0) && (resultCount > pageSize))
					{
						// The first visible row is the scroll offset divided by the fixed row
						// height, truncated to an integer. For example, a top of 250 with
						// rowHeight 25 gives index 10, and a top of 260 also gives 10.
						firstVisibleIndex = (int)rect.Top / rowHeight;
						RefreshVisibleResults();
					}
				};

				base.PackStart(resultsScroll, true);
			}

			HBox statusRow = new HBox();
			base.PackStart(statusRow, false);

			statusRow.MarginLeft = 4;
			statusRow.MarginRight = 4;
			// The count is read once, when the panel is built, so this text only changes where
			// statusLabel is updated elsewhere.
			statusLabel = new CaptionLabel(resultCount.ToString() + Decode("3", "·Ö&^é©\u001C") + Localizer.GetText(Decode("", ".ô+Dd^Q*_"), 0, false));
			statusRow.PackStart(statusLabel);

			// With the feature disabled, the results and status rows are still created but hidden.
			// That keeps fields like resultsScroll and statusLabel non-null for the other methods.
			if (!AppSession.IsFeatureEnabled)
			{
				resultsScroll.Visible = false;
				statusRow.Visible = false;

				HBox enableRow = new HBox() { MarginLeft = 5, MarginTop = 40 };
				base.PackStart(enableRow);

				Label enableLabel = new CaptionLabel(Localizer.GetText(Decode("", "Â\u0080¤lÇÝ\u009Aä¨¹"), 0, false))
				{
					MarginBottom = 2
				};
				enableRow.PackStart(enableLabel);

				ActionButton enableButton = new ActionButton(AppSession.TextResources.Lookup(Decode("", "ØÂ\u0001)r\u008BÎà")), ButtonStyle.Flat) {
					ExpandVertical = false
				};
				// The enable button only opens the account settings. Nothing here shows the
				// results again after the feature is turned on.
				enableButton.Activated += (sender, e) =>
				{
					AppSession.OpenAccountSettings(null, false);
				};

				enableRow.PackStart(enableButton);
			}

			// ReloadResults runs last because it fills resultsBox and the status, which must
			// already exist.
			ReloadResults();
		}
	}
}
