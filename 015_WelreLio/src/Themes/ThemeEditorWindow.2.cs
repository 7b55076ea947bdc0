/*
 * Builds a dialog for editing a map theme. A settings column holds six colour swatches, a scale
 * list and a list of library themes, and it sits beside a read-only preview view that renders
 * sample text with the working theme. The constructor clones the given theme into Theme. Each edit
 * path (swatch pickers, the scale list, the preview's right-click style menu, paste and load)
 * changes Theme and then calls RefreshPreview. That call reapplies Theme to the preview and
 * rebuilds the theme list so the matching entry stays selected. On macOS, flags track open menus
 * so the dialog refuses to close, and the preview ignores right-clicks, while a menu is up.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

using Ixlerio;
using Ixlerio.Scene;
using Ixlerio.Views;

using SkiaSharp;

using WelreLio.ColorPicking;
using WelreLio.Common.Diagnostics;
using WelreLio.Desktop;

namespace WelreLio.Themes
{
	/// <summary>
	/// Dialog that edits a private working copy of a theme; Theme holds the result, which
	/// GetThemeText and CopyThemeToClipboard export as serialized text.
	/// </summary>
	public class ThemeEditorWindow
		: EditorDialog
	{
		/// <summary>
		/// Interface side of the preview; CreateView hands it back through an out parameter
		/// together with the widget stored in _previewWidget, and both refer to the same view.
		/// </summary>
		private IIxlerioWrapperView
			_previewView
			;
		
		/// <summary>
		/// Widget side of the preview, placed in the layout, used as the anchor for the font dialog
		/// and the per-element text colour picker.
		/// </summary>
		private Xwt.Widget
			_previewWidget
			;
		
		/// <summary>
		/// Library themes grouped under category header rows; header rows carry a null item, so
		/// code reading items must allow for null.
		/// </summary>
		private Xwt.ListBox
			_themeList
			;
		
		/// <summary>
		/// Scale choices whose items are the boxed Single values from MapTheme.ScaleOptions.
		/// </summary>
		private Xwt.ListBox
			_scaleList
			;
		
		/// <summary>
		/// Swatch fields are assigned in AddColorRow and read in UpdateColorSwatches, so they stay
		/// null until every AddColorRow call has run.
		/// </summary>
		private ColorSwatch
			_textSwatch
			;
		
		private ColorSwatch
			_lineSwatch
			;
		
		private ColorSwatch
			_backgroundSwatch
			;
		
		private ColorSwatch
			_highlightSwatch
			;
		
		private ColorSwatch
			_accentSwatch
			;
		
		private ColorSwatch
			_notesSwatch
			;
		
		/// <summary>
		/// Used only on macOS: set to DateTime.MaxValue while the context menu is open and to the
		/// close time when it closes, so OnPreviewContextClick can ignore right-clicks until the
		/// menu has closed.
		/// </summary>
		private DateTime
			_menuReopenAfter
			;
		
		private ImageButton
			_themeMenuButton
			;
		
		private Xwt.Menu
			_themeMenu
			;
		
		/// <summary>
		/// True while a macOS menu opened by this dialog is showing; CanClose returns its negation.
		/// </summary>
		private bool
			_menuOpen
			;
		
		/// <summary>
		/// At most one picker is kept; each new picker disposes the previous one first.
		/// </summary>
		private ColorPickerWindow
			_colorPicker
			;
		
		
		/// <summary>
		/// Working copy of the theme being edited; it is replaced outright by theme selection,
		/// PasteTheme and LoadThemeText, and mutated in place by the other edits.
		/// </summary>
		public MapTheme Theme
		{get; private set;}
		
		
		private ThemeLibrary
			_themeLibrary
			= new ThemeLibrary()
		;
		
		protected readonly DialogService
			_dialogs
			= DesktopApp.Dialogs
			;
		
		
		/// <summary>
		/// Cloning means edits never touch the caller's object; a null argument starts from a new
		/// default MapTheme.
		/// </summary>
		public ThemeEditorWindow (
			MapTheme
				theme)
		{
			if (theme == null)
				theme = new MapTheme();
			
			Theme =
				theme.Clone()
				;
			
			
			// BuildUi needs Theme already set, because it applies Theme to the preview and fills
			// the swatches and selections from it.
			BuildUi();
		}
		
		
		/// <summary>
		/// Makes a 24 by 24 image button whose tooltip is the localized text for the given key.
		/// </summary>
		private static ImageButton
			CreateIconButton(
				string
					icon,
				string
					tooltip
				)
		{
			return new ImageButton(
						icon,
						(string) null)
					{
						TooltipText = Localization.GetText(
								tooltip,
								0,
								false),
						WidthRequest = 24,
						HeightRequest = 24,
					};
		}
		
		
		/// <summary>
		/// Builds the whole layout. Order matters: every colour row must exist before
		/// UpdateColorSwatches reads the swatch fields, and the scale and theme lists are given
		/// their first selection before their SelectionChanged handlers are attached, so that
		/// initial setup does not run the edit handlers.
		/// </summary>
		private void
			BuildUi()
		{
			_previewWidget =
				DesktopApp
					.ViewFactory
					.CreateView(
						ViewKind.Default,
						true,
						out _previewView);
			
			_previewView
				.Renderer
				.ApplyTheme(
						Theme,
						false);
			
			// The preview's OnClick is replaced with a handler that does nothing, so clicks in the
			// sample map make no changes.
			_previewView
				.OnClick
				= new ClickHandler(
					OnPreviewClick)
					;
			
			// Dragging inside the preview is cancelled in OnPreviewDragStarting so the sample
			// content cannot be rearranged.
			_previewView
				.DragStarting
				+= OnPreviewDragStarting;
			
			
			Title = Localization.GetText(
					Decode(
							"ÿ«¨¼¸¹Ë¢\u009C\u008EgzD\u007F{HI\u001Ds/;;$(\u0007\u001F\u001B\u0016îô",
							"i³²ö-0"),
					0,
					false);
			
			
			SetDescription(
					Localization.GetText(
							Decode(
									"PlTSA[\u0012\u0002:!4&",
									"¬§÷Å[¬\u0094j"),
							0,
							false),
					
					new string[]
					{
						Localization.GetText(
								Decode(
										"\u0088¤¬«\u0089\u0083Ú¸bdr}s",
										"d9,\u0001-No\u001CrÎ"),
								0,
								false),
					});
			
			
			var
				mainBox =
					new Xwt.HBox()
				;
			
			Content =
				mainBox
				;
			
			
			var
				settingsColumn =
					new Xwt.VBox()
				;
			
			mainBox
				.PackStart(
					settingsColumn)
				;
			
			
			var
				previewColumn =
					new Xwt.VBox()
				;
			
			mainBox
				.PackStart(
					previewColumn)
				;
			
			
			settingsColumn
				.PackStart(
					new TextLabel(
							Localization.GetText(
									Decode(
											"ÿ«¨¼¸¹Ë¢\u009C\u008EgzD\u007F{HI\u001Ds/;;$(\u0007\u001F\u001B\u0016îô",
											"Ì\u0015|]\\eºð¼È"),
									0,
									false)
							));
			
			
			var
				colorsHeader =
					new TextLabel(
							Localization.GetText(
									Decode(
											"",
											""),
									0,
									false))
							;
			
			// The bold font taken from colorsHeader is reused below for the scale and themes
			// headers.
			colorsHeader.Font = colorsHeader.Font
				.WithWeight(
					Xwt.Drawing.FontWeight.Bold)
				;
			
			colorsHeader.MarginTop = 20;
			
			settingsColumn
				.PackStart(
					colorsHeader)
				;
			
			
			var
				colorRows =
					new Xwt.VBox()
				{
					MarginLeft = 20,
					MarginRight = 20,
				};
			
			settingsColumn
				.PackStart(
					colorRows)
				;
			
			
			AddColorRow(
					ColorRole.Text,
					colorRows)
				;
			
			AddColorRow(
					ColorRole.Lines,
					colorRows)
				;
			
			AddColorRow(
					ColorRole.Background,
					colorRows)
				;
			
			AddColorRow(
					ColorRole.Highlight,
					colorRows)
				;
			
			AddColorRow(
					ColorRole.Notes,
					colorRows)
				;
			
			AddColorRow(
					ColorRole.Accent,
					colorRows)
				;
			
			
			// Colour rows are created with empty swatches; this call paints them from Theme.
			UpdateColorSwatches();
			
			
			var
				scaleHeader =
					new TextLabel(
							Localization.GetText(
									Decode(
											"³\u0097ga{|\u000Cg_C[6\u0018;?\u000C\rA>\u0018åïû÷ÇôÇÏÙ°",
											"P!\"d"),
									0,
									false))
					{
						MarginTop = 20,
					};
			
			scaleHeader.Font = colorsHeader.Font
				.WithWeight(
					Xwt.Drawing.FontWeight.Bold)
				;
			
			settingsColumn
				.PackStart(
					scaleHeader)
				;
			
			
			_scaleList =
				new StyledListBox()
				;
			
			_scaleList.WidthRequest = 150;
			
			// The list height differs by platform: 74 on Windows, 77 elsewhere.
			_scaleList.HeightRequest = Platform.IsWindows
					? 74
					: 77;
			
			
			// Each option is inserted at index 0, so inserting index 2, then 1, then 0 leaves the
			// list in ScaleOptions order 0, 1, 2.
			_scaleList
				.Items.Insert(
					0,
					MapTheme.ScaleOptions[2],
					Localization.GetText(
							Decode(
									"Hz{MGH\u0018s+?7*4\u000F\u000B\u0018\u0019\u00ADÙøâúêÌÆÜ§",
									""),
							0,
							false)
				);
			
			_scaleList
				.Items.Insert(
					0,
					MapTheme.ScaleOptions[1],
					Localization.GetText(
							Decode(
									"8êëý÷ø\u0088ãÛÏ§º\u0084¿»\u0088\u0089Ý©ksuZ{AEFW",
									"ËX\rKPßÍ"),
							0,
							false)
				);
			
			_scaleList
				.Items.Insert(
					0,
					MapTheme.ScaleOptions[0],
					Localization.GetText(
							Decode(
									"",
									"\u0092È¸.\u0017åõYÝ"),
							0,
							false)
				);
			
			
			// Selects the entry equal to Theme.Scale before the handler is attached, so the
			// initial selection does not write back to Theme or refresh the preview.
			SelectCurrentScale();
			
			_scaleList
				.SelectionChanged +=
				OnScaleSelectionChanged
				;
			
			
			settingsColumn
				.PackStart(
					_scaleList)
				;
			
			
			var
				themesHeader =
					new TextLabel(
							Localization.GetText(
									Decode(
											" \u0002\u0013\u0015ïà\u00A0Ûó×ÏÂì×£\u00A0±õ²\u009B\u0095\u0095\u008Boa`OJL]RM",
											"ô¿\u0091\u001E"),
									0,
									false))
							;
			
			themesHeader.Font = colorsHeader.Font
				.WithWeight(
					Xwt.Drawing.FontWeight.Bold)
				;
			
			
			var
				themesHeaderRow =
					new Xwt.HBox()
				{
					MarginTop = 30,
				};
			
			themesHeaderRow
				.PackStart(
					themesHeader)
				;
			
			_themeMenuButton =
				CreateIconButton(
						Decode(
								"\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V6ëìóþÑ\u0087òÂÊ±£½©Ï©\u008C\u0082\u0094jb=jOO",
								"Å\u0019¯ysø*cÝ¨ËÈz"),
						Decode(
								"\u0082¤µ·\u008D\u008EÞ£\u0096ixssVyBXN >'3\u0004\u001BA7\u001Eðâý÷Ó",
								"Â\u009397Pç"));

			// Marks the button as a menu button; its Pressed event opens the theme menu in
			// OnThemeMenuButtonClicked.
			_themeMenuButton.IsMenuButton = true;
			
			_themeMenuButton.Pressed +=
				OnThemeMenuButtonClicked;
			
			themesHeaderRow.
				PackEnd(
					_themeMenuButton)
					;
			
			
			settingsColumn
				.PackStart(
					themesHeaderRow)
					;
			
			
			_themeList =
				new StyledListBox()
				;
			
			_themeList.WidthRequest = 150;
			
			_themeList.HeightRequest = 180;
			
			// Fills the list, and selects the current theme, before SelectionChanged is hooked up.
			PopulateThemeList();
			
			_themeList
				.SelectionChanged += 
				OnThemeSelectionChanged
				;
			
			
			settingsColumn
				.PackStart(
					_themeList)
				;
			
			
			// The preview is given sample content and made read-only and preview-only, so it shows
			// the theme without accepting edits.
			_previewView
				.Renderer
				.LoadSampleContent();
			
			_previewView
				.Renderer
				.IsReadOnly = true;
			
			_previewView
				.Renderer
				.IsPreview = true;
			
			// Right-clicks in the preview open the per-element style menu built in
			// OnPreviewContextClick.
			_previewView
				.ContextClicked +=
					OnPreviewContextClick;
			
			
			_previewWidget
				.WidthRequest = 600;
			
			var
				previewFrame =
					new Xwt.FrameBox(
						_previewWidget)
					{
						BorderWidth = 1,
						BorderColor = UiColors.Border,
					}
					;
			
			previewColumn
				.PackStart(
					previewFrame,
					true,
					true)
				;
			
			
			// Sample text for the preview is an embedded resource in this assembly. If the
			// resource name is not found, GetManifestResourceStream returns null and the
			// StreamReader constructor throws.
			Assembly
				assembly =
					Assembly.GetAssembly(
						typeof (
							ThemeEditorWindow))
				;
			
			String
				resourceName =
					Decode(
						"!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¿\u009C\u008Fpju9ZLM_U&;a\u00182\u0010\u000E\u0001-èâãðÏÂÇÁÔÚè\u00A0°",
						""
						);

			String
				sampleText;
			
			using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
			using (StreamReader reader = new StreamReader(resourceStream, Encoding.UTF8))
			{
				sampleText =
					reader.
						ReadToEnd();
			}


			// The UTF-8 sample text is imported as children of the scene's root thought, so the
			// preview shows all element kinds the menu can style.
			_previewView
				.Renderer
				.Scene
				.ImportText(
					_previewView
						.Renderer
						.Scene
						.RootThought,
					sampleText
				);
		} // void BuildUi()
		
		
		
		/// <summary>
		/// Cancels every drag that starts in the preview.
		/// </summary>
		private void OnPreviewDragStarting(
				object
					sender,
				DragStartingEventArgs
					args)
		{
			args
				.Cancel = true;
		} // void OnPreviewDragStarting()
		
		
		/// <summary>
		/// Left empty on purpose as the preview's click handler, so clicks have no effect.
		/// </summary>
		public
		void
		OnPreviewClick(
				float
					x,
				float
					y,
				SceneElement
					element)
		{
		} // void OnPreviewClick()
		
		
		/// <summary>
		/// Shows the shared theme menu under the button. On macOS it also highlights the button and
		/// sets _menuOpen until the menu's Closed event clears both, which makes CanClose refuse
		/// while the menu is up.
		/// </summary>
		private
		void
		OnThemeMenuButtonClicked(
				object
					sender,
				EventArgs
					args)
		{
			_themeMenu =
				MenuHelper.
					ShowThemeMenu(_themeMenuButton)
					;
			
			if (Platform.IsMacOS)
			{
				_themeMenuButton.IsHighlighted = true;
				_menuOpen = true;
				
				_themeMenu.Closed +=
					delegate
					{
						_themeMenuButton.IsHighlighted
							= false;
						_menuOpen
							= false;
					};
			}
		} // void OnThemeMenuButtonClicked()
		
		
		/// <summary>
		/// Selects the first scale entry whose value equals Theme.Scale exactly, using float
		/// equality. When no option matches, the selection is left as it was.
		/// </summary>
		private
		void
		SelectCurrentScale()
		{
			foreach (Object item in
					_scaleList.Items)
			{
				if ((Single) item
						== Theme
						.Scale)
				{
					_scaleList.SelectedItem =
						item;
					return;
				}
			}
		} // void SelectCurrentScale()
		
		
		/// <summary>
		/// Adds one labelled swatch row for a colour role and stores the swatch in a field for
		/// later repainting. Clicking the row opens a colour picker for that role through
		/// CreateSwatchClickHandler.
		/// </summary>
		private
		void
		AddColorRow(
				ColorRole
					role,
				Xwt.VBox
					column)
		{
			var
				row =
					new Xwt.HBox()
					;
			
			String
				labelText =
					null
				;
			
			// Chooses the localized label for the role; any unlisted role leaves labelText null.
			switch (role)
			{
				case ColorRole.Background:
					labelText
						= Localization.GetText(
								Decode(
										"9íêþöÇ\u0089àÚÈ¦¹\u0085°º\u008B\u0088Ú«bmt",
										"z\u0004ð\u000Ei¨\u001B"),
								0,
								false);
					break;
				
				case ColorRole.Text:
					labelText
						= Localization.GetText(
								Decode(
										"½hicyz\ne]M%4\u001A=9\u000E\u000F_,\u001Aþù",
										""),
								0,
								false);
					break;
				
				case ColorRole.Lines:
					labelText
						= Localization.GetText(
								Decode(
										"",
										"ãyò^»ü¾»\u00AD"),
								0,
								false);
					break;
				
				case ColorRole.Highlight:
					labelText
						= Localization.GetText(
								Decode(
										"\u0004./93\u0004D?\u0017\u000BãþÀóÇÄÕ\u0099ý°¾\u00A0µ\u0093",
										""),
								0,
								false);
					break;
				
				case ColorRole.Accent:
					labelText
						= Localization.GetText(
								Decode(
										"\u000E893\t\nZ5íýõäÊÍÉÞßï\u008Cª¥¶\u0090\u0084\u0082",
										"{<ÀÑY\u0099ã\u0080*"),
								0,
								false);
					break;
				
				case ColorRole.Notes:
					labelText
						= Localization.GetText(
								Decode(
										"ÕñþÊÂÓ\u0095\u008C¦¤²\u00AD±\u0084\u0096\u0097g'@vy@iW]$",
										"@nÏ\u0013O\u00AD"),
								0,
								false);
					break;
			}

			var nameLabel =
				new TextLabel(
					labelText)
				{
					WidthRequest = 90,
				};
			
			row
				.PackStart(
						nameLabel)
					;

			// Starts with SKColor.Empty; the real colour is set later by UpdateColorSwatches.
			var
				swatch =
					CreateColorSwatch(
							SKColor.Empty)
			;
			
			row
				.PackStart(
					swatch)
				;

			column
				.PackStart(
					row)
				;
			
			// The whole row reacts to a button release, and on Windows the swatch and label get
			// their own copy of the handler as well.
			row.ButtonReleased +=
					CreateSwatchClickHandler(
							swatch,
							role);
			
			if (Platform.IsWindows)
			{
				swatch.
					ButtonReleased +=
					CreateSwatchClickHandler(
							swatch,
							role);

				nameLabel.
					ButtonReleased +=
					CreateSwatchClickHandler(
							swatch,
							role);
			}


			// Keeps a reference to the swatch so UpdateColorSwatches can repaint it when Theme
			// changes; roles outside the enum are ignored.
			switch (role)
			{
				case ColorRole.Background:
					_textSwatch =
						swatch;
					return;
				
				case ColorRole.Text:
					_lineSwatch =
						swatch;
					return;
				
				case ColorRole.Lines:
					_backgroundSwatch =
						swatch;
					return;
				
				case ColorRole.Highlight:
					_highlightSwatch =
						swatch;
					return;
				
				case ColorRole.Accent:
					_accentSwatch =
						swatch;
					return;
				
				case ColorRole.Notes:
					_notesSwatch =
						swatch;
					return;
				
				default:
					return;
			}
		} // void AddColorRow()
		
		
		/// <summary>
		/// Repaints each swatch from the current Theme colours with alpha forced to 0xff, so
		/// swatches always show opaque colours even if the theme stores translucent ones.
		/// </summary>
		private
		void
		UpdateColorSwatches()
		{
			_textSwatch
				.SwatchColor
					=
						XwtUtil.
						ToXwtColor(
								Theme
									.BackgroundColor
									.WithAlpha(0xff))
					;
			
			_lineSwatch
				.SwatchColor
					=
						XwtUtil.
						ToXwtColor(
								Theme
									.TextColor
									.WithAlpha(0xff))
						;
			
			_backgroundSwatch
				.SwatchColor
					=
						XwtUtil.
						ToXwtColor(
								Theme
									.LineColor
									.WithAlpha(0xff))
						;
			
			_highlightSwatch
				.SwatchColor
					=
						XwtUtil.
						ToXwtColor(
								Theme
									.HighlightColor
									.WithAlpha(0xff))
						;
			
			_accentSwatch
				.SwatchColor
					=
						XwtUtil.
						ToXwtColor(
								Theme
									.AccentColor
									.WithAlpha(0xff))
						;
			
			_notesSwatch
				.SwatchColor
					=
						XwtUtil.
						ToXwtColor(
								Theme
									.NotesColor
									.WithAlpha(0xff))
						;
		} // void UpdateColorSwatches()
		
		
		/// <summary>
		/// Wraps an SKColor in a ColorSwatch of 12 by 14 pixels; the 6, 6 and 8 arguments pass
		/// straight to the ColorSwatch constructor.
		/// </summary>
		private ColorSwatch
			CreateColorSwatch(
				SKColor
					color)
		{
			return new ColorSwatch(
					XwtUtil.ToXwtColor(color),
					6,
					6,
					8
					)
				{
					HeightRequest = 14,
					WidthRequest = 12,
				};
		} // ColorSwatch CreateColorSwatch()
		
		
		/// <summary>
		/// Returns a handler that opens a picker for one swatch and role. The picker starts from
		/// the swatch's current colour and is anchored on the swatch. A chosen colour updates the
		/// swatch, copies it into the matching Theme colour and refreshes the preview. The row
		/// stays highlighted until the picker is disposed.
		/// </summary>
		private
		EventHandler<Xwt.ButtonEventArgs>
			CreateSwatchClickHandler(
				ColorSwatch
					swatch,
				ColorRole
					role
				)
		{
			return
				delegate(
						object
							sender,
						Xwt.ButtonEventArgs
							args)
				{
					// Only one picker is open at a time, so an earlier one is disposed before a
					// new one is made.
					if (_colorPicker != null)
						_colorPicker.Dispose();
					
					_colorPicker =
						new ColorPickerWindow(
							swatch,
							ColorConvert.
								ToPickerColor(
									swatch.SwatchColor),
							PickerColor.Default,
							false,
							0,
							-8);
					
					// Runs only when the picker reports a value; a choice with no value leaves the
					// swatch and Theme unchanged.
					_colorPicker.ColorChosen +=
						delegate ()
						{
							if (
									_colorPicker.SelectedColor
										.HasValue)
							{
								// The swatch is updated first, and its colour is then converted
								// back to SKColor, so Theme receives the same value the swatch
								// displays.
								swatch.
									SwatchColor
										=
										ColorConvert
											.ToXwtColor(
												_colorPicker.SelectedColor
													.Value)
										;
								
								switch (
										role)
								{
									case ColorRole.Background:
										Theme.
											BackgroundColor = 
												XwtUtil.
													ToSKColor(
														swatch.
															SwatchColor)
											;
										break;

									case ColorRole.Text:
										Theme.
											TextColor = 
												XwtUtil.
													ToSKColor(
														swatch.
															SwatchColor)
											;
										break;

									case ColorRole.Lines:
										Theme.
											LineColor =
												XwtUtil.
													ToSKColor(
														swatch.
															SwatchColor)
											;
										break;

									case ColorRole.Highlight:
										Theme
											.HighlightColor =
												XwtUtil.
													ToSKColor(
														swatch.
															SwatchColor)
											;
										break;

									case ColorRole.Accent:
										Theme.
											AccentColor =
												XwtUtil.
													ToSKColor(
														swatch.
															SwatchColor)
											;
										break;

									case ColorRole.Notes:
										Theme.
											NotesColor =
												XwtUtil.
													ToSKColor(
														swatch.
															SwatchColor)
											;
										break;
								}
		
								RefreshPreview();
							}
						};
					
					
					// The swatch's parent is the row HBox made in AddColorRow; the cast depends on
					// that layout.
					var
						row
							=
							(Xwt.HBox)
							swatch
								.Parent
						;

					var
						previousBackground =
							row
								.BackgroundColor
						;
					
					// The row's previous background is captured so the Disposed handler below can
					// restore it, whether the picker is dismissed or replaced by a newer one.
					row
						.BackgroundColor =
								UiColors
								.SelectedRowBackground;
					
					
					_colorPicker.Disposed +=
						delegate(
								object
									disposedSender,
								EventArgs
									disposedArgs)
						{
							row
								.BackgroundColor =
									previousBackground;
						};
					
					
					_colorPicker.Show();
				}
				;
		} // EventHandler<Xwt.ButtonEventArgs> CreateSwatchClickHandler()
		
		
		/// <summary>
		/// Copies the selected scale into Theme and refreshes. The cast assumes a selected item,
		/// because every list item is a boxed Single.
		/// </summary>
		private
		void
		OnScaleSelectionChanged(
				object
					sender,
				EventArgs
					args)
		{
			Theme.
				Scale =
					(Single) _scaleList.SelectedItem
					;
			
			
			RefreshPreview();
		} // void OnScaleSelectionChanged()
		
		
		/// <summary>
		/// Selecting a library theme applies it to the preview and makes a clone of it the working
		/// Theme, so later edits never change the library copy. Swatches and scale are then
		/// resynced. Header rows hold null items, so selecting one changes nothing.
		/// </summary>
		private
		void OnThemeSelectionChanged(
				object
					sender,
				EventArgs
					args)
		{
			var
				selectedTheme
				=
				(MapTheme)
				_themeList.SelectedItem;

			if (selectedTheme != null)
			{
				_previewView
					.Renderer
					.ApplyTheme(
							selectedTheme,
							false);
				
				
				Theme =
					selectedTheme
					.Clone();
				
				
				UpdateColorSwatches();
				SelectCurrentScale();
			}	
		} // void OnThemeSelectionChanged()
		
		
		/// <summary>
		/// Rebuilds the theme list. For each category a header row with a null item is followed by
		/// the library themes of that category. A library theme that IsSameAs the working Theme
		/// lends Theme its name. If none matches, Theme is given a localized name and inserted at
		/// the top. The matching row is then selected by name.
		/// </summary>
		private
		void PopulateThemeList()
		{
			_themeList.Items.Clear();
			
			Boolean
				currentNotListed =
					true
				;
			
			var 
				themeNames =
					_themeLibrary.
						GetThemeNames()
						;
			
			// Three fixed categories give the header order. Each library theme is loaded once per
			// category, so a library of n themes costs 3n LoadTheme calls per rebuild.
			foreach (String
					category
					in
					new[]
					{
						Decode(
							"ÈâõñÔ",
							""),
						
						Decode(
							"",
							"HàÔê\u00082j¼\u001B"),
						
						Decode(
							"\u0014,\u000E",
							"\u0089²û\u001AOÈT·nñ"),
					})
			{
				// The header text is a localized key built by appending the category to a fixed
				// prefix.
				var
					header =
						Localization.GetText(
							Decode(
								"ËÿüÈÄÕ\u0097\u008E¨º°¯·\u0082\u0094\u0095e)IgsVZ",
								"")
								+ category, 0, false)
					;

				_themeList.
					Items.
					Add(null, header)
					;
				
				
				foreach (String
						themeName
						in themeNames
					)
				{
					MapTheme
						libraryTheme =
							_themeLibrary.
								LoadTheme(
									themeName);
					
					if (libraryTheme
						.Category == category)
					{
						// The row text is a fixed prefix followed by the theme name, while the row
						// item is the loaded MapTheme itself.
						_themeList.
							Items.Add(
									libraryTheme,
									Decode(
										"¨¯¶½",
										"Çg\rLåv³\u008FÕ")
									+
									themeName
									)
								;
						
						if (libraryTheme.IsSameAs(
								Theme))
						{
							currentNotListed = false;
							
							Theme.
								Name =
									libraryTheme.
										Name
										;
						}
					}
				}
			}
			
			
			// The edited theme matched no library entry, so it gets its own row at index 0. This
			// is how an edited theme stays visible and selected after RefreshPreview.
			if (currentNotListed)
			{
				Theme.
					Name = 
				Localization.GetText(
					Decode(
						"\\vGA[\\l\u0007?#;\u00168\u001B\u001Fìí¡Õè×ßÝÔ",
						""),
					0,
					false)
					;
				
				_themeList.
						Items.Insert(
							0,
							Theme,
							Theme.Name)
						;
			}
			
			
			// Selection is by Name, and the loop above has just made Theme's name match either a
			// library row or its own inserted row.
			SelectCurrentTheme();
			
		} // void PopulateThemeList()
		
		
		/// <summary>
		/// Maps each character by XOR with (seed + i * 7) % 255. The seed is the char sum of the
		/// first four characters of key, and i is the character's index. The result has the same
		/// length as text, and no character outside text is read.
		/// </summary>
		private static
		string
		Decode(
				string
					text,
				string
					key)
		{
			// The sum is computed as an int and then truncated to a char.
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			
			char[] chars = text.ToCharArray();
			
			for (int i = 0; i < chars.Length; i++)
			{
				// The % binds before ^, so the XOR mask for position i is (seed + 7i) mod 255 and
				// always falls in 0 to 254.
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}
			
			return new string(chars);
		} // string Decode()
		
		
		/// <summary>
		/// Selects the first list item whose Name equals Theme.Name and scrolls it into view.
		/// Header rows give a null item and are skipped by the null check.
		/// </summary>
		private
		void
		SelectCurrentTheme()
		{
			foreach (Object item
						in _themeList.Items)
			{
				MapTheme
					listedTheme = 
						(MapTheme) item
							;
				
				
				if (listedTheme != null &&
						listedTheme.Name ==
						Theme.Name)
				{
					_themeList.
						SelectedItem = listedTheme;
					
					_themeList.
						ScrollToRow(
							_themeList.
								SelectedRow);
					return;
				}
			}
		} // void SelectCurrentTheme()
		
		
		/// <summary>
		/// Builds and shows a context menu for the element under the pointer. The menu covers the
		/// font family and weight for every kind; text colour, letter spacing, bold and italic for
		/// kinds from Thought to Note; and alignment and decoration for every kind but General.
		/// Each choice writes to Theme for that kind and refreshes the preview.
		/// </summary>
		private
		void
		OnPreviewContextClick(
				Object
					sender,
				ViewPointerEventArgs
					args)
		{
			// The event is marked handled before the macOS check, so the view's own handling is
			// suppressed even when the menu is not shown.
			args
				.Handled = true;
			
			// While a menu from this method is open on macOS, _menuReopenAfter is
			// DateTime.MaxValue and this test ignores the click. After the menu closes, the stored
			// time is in the past and clicks go through again.
			if (Platform.IsMacOS &&
				_menuReopenAfter > DateTime.UtcNow)
			{
				return;
			}
			
			SceneElement
				element =
					_previewView
					.Renderer
					.HitTest(
					new SKPoint(
						args
							.X,
						args
							.Y),
					true);
			
			
			TextAlignment
				alignment =
					default;
			
			// Classifies the element hit by the click; the element is passed as both arguments,
			// and alignment is filled in by reference but not used afterwards.
			ElementKind
				kind =
					_previewView
					.Renderer
					.Scene
					.ResolveElementKind(
						element,
						element,
						ref alignment,
						false)
					;
			
			// Any kind outside the Thought to Note range, such as a click on empty space, is
			// styled as General.
			if (kind < ElementKind.Thought || kind > ElementKind.Note)
			{
				kind = ElementKind.General;
			}
			
			
			Xwt.Menu
				menu =
					MenuHelper
					.CreateMenu()
					;
			
			String
				menuTitle =
					""
				;
			
			switch (kind)
			{
				case ElementKind.General:
					menuTitle =
						Localization.GetText(
							Decode("µ\u0091akar2mEE]L\u0012%16\u0007G>\u0018\u000Cèíÿ", "?×~\\B¼"),
							0,
							false);
					break;
					
				case ElementKind.Thought:
					menuTitle =
						Localization.GetText(
							Decode("", "ò±\u0089\u0098Î"),
							0,
							false);
					break;
					
				case ElementKind.ActiveThought:
					menuTitle =
						Localization.GetText(
							Decode("ª\u009C\u009Dhdu7nHZPO\u0017\"45:H>\u0001\u0019öàäûû", "=¡¦i\u000CÒá"),
							0,
							false);
					break;
					
				case ElementKind.Link:
					menuTitle =
						Localization.GetText(
							Decode("÷Ó\u00A0¤\u00A0±óª\u0084\u0086\u009Cr\\gspA\u0005z\\!#';;R", ""),
							0,
							false);
					break;
					
				case ElementKind.Label:
					menuTitle =
						Localization.GetText(
							Decode("òÔ¥§½¾Î©\u0081\u0081\u0099w_z|MB\0}Y\".868T", "xd4¥\\;tIèÛ\u0091w\u0096JM³"),
							0,
							false);
					break;
					
				case ElementKind.Tag:
					menuTitle =
						Localization.GetText(
							Decode("cGTP,-\u007F\u00160\u0012\u0008\u0007/êìýò°íÉÒÞ¨¦¨å", ""),
							0,
							false);
					break;
					
				case ElementKind.Note:
					menuTitle =
						Localization.GetText(
							Decode("ZLM_U&f\u00019)\u0001\u0018&\u0011åêë»ÔÆËÕÑÑ¡ù", "-\u0006\u0003ç"),
							0,
							false);
					break;
			}
			
			
			// A disabled first item names the element kind being styled, followed by a separator.
			var
				menuItem =
					new Xwt.MenuItem(menuTitle)
				;

			menuItem.Sensitive = false;
			
			menu.
					Items.Add(menuItem)
				;
			
			menu.
					Items.Add(
						MenuHelper
						.CreateSeparator()
						)
					;
			
			
			// The font item's label is the localized text, a separator string and the kind's
			// current font name, so the menu shows the active font.
			menuItem =
				new Xwt.MenuItem(
					string.Concat(
						Localization.GetText(
							Decode("BduwMN\u001EyQ1) \u000E\t\r\u0002\u0013SÂäüí", "FäüÝ$¹\u00A0t"),
							0,
							false),
						Decode("£\u0080", "IP ß%\u0092|m"),
						Theme.GetFontName(kind)));
			
			menuItem.Clicked +=
					delegate(
								object
									itemSender,
								EventArgs
									itemArgs)
						{
							// The font dialog opens at the click position in the preview and
							// starts from the kind's current font; the chosen font is stored for
							// that kind.
							FontDialog fontDialog =
								new FontDialog(
									_previewWidget,
									Theme
										.GetFontName(
											kind),
									null,
									new Xwt.Point(
										args.X,
										args.Y)
								);
							
							fontDialog.
								FontSelected +=
									delegate(
												object
													fontSender,
												FontSelectedEventArgs
													fontArgs)
									{
										Theme
											.SetFontName(
												kind,
												fontDialog
													.SelectedFont
												);
												
										RefreshPreview();
									};
							
							fontDialog.Show();
						};
			
			menu.
				Items.Add(
						menuItem);

			
			menuItem =
				new Xwt.MenuItem(
					Localization.GetText(
						Decode("", "©i\u001EUpÚdºÓ "),
						0,
						false)
				)
				;
			
			menuItem.
				SubMenu =
					new PopupMenu()
				;

			menu.
				Items.
				Add(menuItem)
				;
			
			var weightItems =
					menuItem.
						SubMenu.
						Items
					;

			// Nine weight items from 100 to 900 in steps of 100. The item matching the kind's
			// current weight is checked.
			for (int
					weight =
						100;
					weight <= 900;
					weight += 100)
			{
				// A for-loop variable is shared by all iterations, so each lambda captures this
				// per-iteration copy; without it every item would set the final value 1000.
				int selectedWeight = weight;
				
				var
					weightItem =
						CheckMenuItem.
							Create(
								selectedWeight.
									ToString()
								,
								false);
				
				weightItem.Clicked +=
						(object itemSender,
						EventArgs itemArgs) =>
				{
					Theme.
						SetFontWeight(
								kind, selectedWeight);
						
					RefreshPreview();
				};
				
				weightItem.Checked =
						Theme.
							GetFontWeight(
								kind) ==
						selectedWeight;
				
				weightItems.Add(weightItem);
			}
			
			
			XwtUtil.
						AdjustMenu(
							menuItem
								.SubMenu);
			

			// The colour, spacing, bold and italic options are offered only for kinds inside the
			// Thought to Note range.
			if (kind >= ElementKind.Thought && kind <= ElementKind.Note)
			{
				menuItem =
						new Xwt.MenuItem(
							Localization.GetText(
								Decode("\u000F;8\u000C\u0008\t[2ìþôëËÎÈÙÞì\u008A¿»±\u0097", "uK\n\u0080L¦ËX\u0006Ð%"),
								0,
								false)
						);
			
				menuItem.
					SubMenu =
						new PopupMenu()
					;

				menu.
					Items.
					Add(
						menuItem)
					;

				var 
					colorItems =
						menuItem.
							SubMenu.
							Items
					;
				
				var
					defaultColorItem =
						CheckMenuItem.
							Create(
								Localization.GetText(
									Decode("¯\u009B\u0098mgh8SK_WJ\u0014/+89M.\u0014\u001E\u001EóáàØÍÅßÅ", "Ñ\u009Ai\u0016ø>"),
									0,
									false),
								false);
				
				// Setting null clears the per-kind colour, so the kind falls back to the theme's
				// text colour; the item is checked when no per-kind colour is stored.
				defaultColorItem.Clicked +=
						(object itemSender,
						EventArgs itemArgs) =>
				{
					Theme.
						SetTextColor(
							kind,
							null);
					
					RefreshPreview();
				};
				
				bool usesDefaultColor =
					!Theme.
						GetTextColor(kind).
						HasValue;
				
				defaultColorItem.Checked = usesDefaultColor;
				
				colorItems.Add(defaultColorItem);
				
				
				var
					customColorItem =
						CheckMenuItem.
							Create(
								Localization.GetText(
									Decode("", "ä\u0011\u0010U#ì"),
									0,
									false),
								false);
				
				// Opens the per-element colour picker; the item is checked whenever a per-kind
				// colour is set.
				customColorItem.Clicked +=
						(object itemSender,
						EventArgs itemArgs) =>
				{
					ShowTextColorPicker(kind);
				};
				
				customColorItem.Checked = !usesDefaultColor;
				
				colorItems.Add(customColorItem);
				
				
				XwtUtil.
							AdjustMenu(
								menuItem
									.SubMenu);
				
				
				menuItem =
					new Xwt.MenuItem(
						Localization.GetText(
							Decode("®\u0098\u0099lhi;RL^TKk.(9>L%\u0015\u0003\nàþÀêÀËÆØÚ", "Ù\u0005ô\u0017Á(ö²"),
							0,
							false)
						);
				
				String
					defaultLabel =
						Localization.GetText(
							Decode("ÈúûÍÇÈ\u0098ó«¿·ª´\u008F\u008B\u0098\u0099*Ow\u007FARBA", ""),
							0,
							false)
					;
				
				menuItem.
						SubMenu =
							new PopupMenu()
							;

				menu.
					Items.
						Add(
							menuItem
						)
					;
				
				var
					spacingItems =
						menuItem.
									SubMenu.
									Items
						;
				
				// Spacing values are in hundredths, for example 4 becomes letterSpacing 0.04f.
				// Only the 0 entry gets the default-label suffix.
				foreach (int
						spacing
						in new int[] { -6, -4, -2, -1, 0, 1, 2, 4, 6, 8, 10, 12, 14 })
				{
					Single
						letterSpacing =
							spacing / 100f;

					String
						defaultSuffix =
							spacing == 0
							?
							string.Concat(
								Decode("?\u000E", "¼½^FHOL"),
								defaultLabel,
								Decode("i", "ýmgm"))
							: "";
					
					var
						spacingItem =
							CheckMenuItem.
								Create(
									string.Concat(
										spacing.ToString(),
										Decode("Ñ", ""),
										defaultSuffix),
									false);
					
					spacingItem.Clicked +=
						(object itemSender,
						EventArgs itemArgs) =>
						{
							Theme.
								SetLetterSpacing(
									kind,
									letterSpacing);
					
							RefreshPreview();
						};
					
					// The check uses exact float equality, so a stored spacing that is not one of
					// these thirteen values leaves every item unchecked.
					spacingItem.Checked =
							Theme.
								GetLetterSpacing(
									kind) ==
							letterSpacing;
					
					spacingItems.
						Add(spacingItem);
				}
				
				
				XwtUtil.
							AdjustMenu(
								menuItem
									.SubMenu)
								;
				
				
				var
					boldItem =
						CheckMenuItem.
							Create(
								Localization.GetText(
									Decode("_KH\\XYk\u0002<.\u0004\u001B;\u001E\u0018éî¼ÐÔÆÂÜß", "\u0012èÖIK\u0081»þm"),
									0,
									false),
								false);
					
				boldItem.Checked =
							Theme.
									GetBold(
										kind);
				
				// Toggles bold by reading the current value and storing its negation.
				boldItem.
							Clicked +=
							(object itemSender,
								EventArgs
									itemArgs) =>
								{
									Theme.
										SetBold(
											kind,
											!Theme.
												GetBold(
														kind
												)
										)
										;
									RefreshPreview();
								};

				menu.
							Items.Add(boldItem)
							;
				

				var
					italicItem = 
					CheckMenuItem.
						Create(
							Localization.GetText(
								Decode("ÀâóõÏÀ\u0080ûÓ·¯¢\u008C·\u0083\u0080\u0091ÕBf}[~V^", ""),
								0,
								false),
							false);
				
				italicItem.Checked =
							Theme.
								GetItalic(
									kind);
				
				// Toggles italic the same way bold is toggled.
				italicItem.
					Clicked +=
						(object itemSender,
								EventArgs
									itemArgs) =>
						{
							Theme.
								SetItalic(
									kind,
									!Theme.
										GetItalic(
											kind)
									)
								;

							RefreshPreview();
						};

				menu.
							Items.Add(italicItem)
							;
			}
			
			
			// Alignment and decoration are offered for every kind except General; exactly one
			// alignment item is checked, the one equal to the kind's stored alignment.
			if (kind != ElementKind.General)
			{
				menu.
					Items.Add(
							MenuHelper
								.CreateSeparator()
							)
						;
				
				
				var
					checkItem =
						CheckMenuItem.
							Create(
								Localization.GetText(
									Decode("âÄÕ×\u00AD®þ\u0099±\u0091\u0089\u0080®jl}r0iIUN\u000B=<\"4\u0002\u0012", ".êð\u009Cò"),
									0,
									false)
							,
							false)
							;
				
				checkItem.
					Clicked +=
						(object itemSender,
									EventArgs
										itemArgs) =>
							{
								Theme.
									SetAlignment(
										kind,
										TextAlignment.Left
										);
										
								RefreshPreview();
							};
				
				checkItem.
					Checked =
						Theme.
							GetAlignment(
								kind) ==
						TextAlignment.Left
						;
				
				menu.
					Items.Add(
						checkItem
						);
				

				checkItem =
					CheckMenuItem.
						Create(
							Localization.GetText(
								Decode("!\u0005\u0012\u0016îï¡ØòÐÎÁí¨¢£°ò\u00A0\u008F\u009F\u008CeuD`oWCWA", ""),
								0,
								false)
						,
						false)
						;
				
				checkItem.
					Clicked +=
						(object itemSender,
									EventArgs
										itemArgs) =>
							{
								Theme.
									SetAlignment(
										kind,
										TextAlignment.Center
										);
										
								RefreshPreview();
							};
				
				checkItem.
					Checked =
						Theme.
							GetAlignment(
								kind) ==
						TextAlignment.Center
						;

				menu.
					Items.Add(
						checkItem);


				checkItem =
					CheckMenuItem.
						Create(
							Localization.GetText(
								Decode("", "yÛ\u0099Ö8q)"),
								0,
								false)
						,
						false)
						;
				
				checkItem.
					Clicked +=
						(object itemSender,
									EventArgs
										itemArgs) =>
							{
								Theme.
									SetAlignment(
										kind,
										TextAlignment.Right
										);
										
								RefreshPreview();
							};
				
				checkItem.
					Checked =
						Theme.
							GetAlignment(
								kind) ==
						TextAlignment.Right
						;

				menu.
					Items.Add(
						checkItem);
				
				
				menu.
					Items.Add(
						MenuHelper
							.CreateSeparator()
						)
					;


				checkItem =
					CheckMenuItem.
						Create(
							Localization.GetText(
								Decode("i]Z.&7y\u0010\n\u0018\u0016\tÕàêûø\u008AçÛ×¥\u0086¬ºª\u0086", "íÅ³Å;\u0016\u0094]¡"),
								0,
								false)
						,
						false)
						;
				
				// Toggles only the underline part and keeps strikethrough: None becomes Underline,
				// Underline becomes None, Strikethrough becomes UnderlineStrikethrough, and
				// UnderlineStrikethrough becomes Strikethrough. Any other value is stored
				// unchanged.
				checkItem.
					Clicked +=
						(object itemSender,
									EventArgs
										itemArgs) =>
							{
								TextDecoration decoration =
									Theme.
										GetDecoration(
											kind);
								
								if (decoration == TextDecoration.UnderlineStrikethrough)
								{
									decoration = TextDecoration.Strikethrough;
								}
								else if (decoration == TextDecoration.None)
								{
									decoration = TextDecoration.Underline;
								}
								else if (decoration == TextDecoration.Underline)
								{
									decoration = TextDecoration.None;
								}
								else if (decoration == TextDecoration.Strikethrough)
								{
									decoration = TextDecoration.UnderlineStrikethrough;
								}
					
								Theme.
									SetDecoration(
										kind,
										decoration);
						
								RefreshPreview();
							};
				
				// Checked whenever the decoration includes underline, alone or with strikethrough.
				checkItem.
					Checked =
						Theme.
							GetDecoration(
								kind) ==
						TextDecoration.Underline ||
						Theme.
							GetDecoration(
								kind) ==
						TextDecoration.UnderlineStrikethrough;
				
				menu.
					Items.Add(
						checkItem);


				checkItem =
					CheckMenuItem.
						Create(
							Localization.GetText(
								Decode("", "Ævé»;è$\n\u0080\u0091óQ¤u)"),
								0,
								false)
						,
						false)
						;
				
				// Toggles only the strikethrough part and keeps underline: for example Underline
				// becomes UnderlineStrikethrough, and UnderlineStrikethrough becomes Underline.
				checkItem.
					Clicked +=
						(object itemSender,
									EventArgs
										itemArgs) =>
							{
								TextDecoration decoration =
									Theme.
										GetDecoration(
											kind);
								
								if (decoration == TextDecoration.UnderlineStrikethrough)
								{
									decoration = TextDecoration.Underline;
								}
								else if (decoration == TextDecoration.None)
								{
									decoration = TextDecoration.Strikethrough;
								}
								else if (decoration == TextDecoration.Underline)
								{
									decoration = TextDecoration.UnderlineStrikethrough;
								}
								else if (decoration == TextDecoration.Strikethrough)
								{
									decoration = TextDecoration.None;
								}
					
								Theme.
									SetDecoration(
										kind,
										decoration);
						
								RefreshPreview();
							};
				
				checkItem.
					Checked =
						Theme.
							GetDecoration(
								kind) ==
						TextDecoration.Strikethrough ||
						Theme.
							GetDecoration(
								kind) ==
						TextDecoration.UnderlineStrikethrough;
				
				menu.
					Items.Add(
						checkItem);
			}
			
			
			// On macOS the menu is marked open, and the reopen time is pushed to MaxValue before
			// it pops up, so clicks during the menu are ignored. The Closed handler then records
			// the close time and clears the flag.
			if (Platform.IsMacOS)
			{
				_menuOpen = true;
				
				menu.
					Closed +=  
					(object closedSender,
						EventArgs closedArgs) =>
					{
						_menuReopenAfter = DateTime.UtcNow;
						_menuOpen = false;
					};
				
				_menuReopenAfter = DateTime.MaxValue;
			}
			
			
			menu.Popup(Content);
			
		} // void OnPreviewContextClick()


		/// <summary>
		/// Refuses to close while a macOS menu opened by this dialog is still showing.
		/// </summary>
		public
		override
		Boolean CanClose
		{
			get
			{
				return !_menuOpen;
			}
		}
		
		
		/// <summary>
		/// Converts an SKColor to a PickerColor, always with alpha 255, so any transparency in the
		/// theme colour is dropped.
		/// </summary>
		private
		static
		PickerColor
			SKColorToPickerColor(
				SKColor
					color)
		{
			return PickerColor
					.FromArgb(
						255,
						color.Red,
						color.Green,
						color.Blue
					);
		} // PickerColor SKColorToPickerColor()
		
		
		/// <summary>
		/// Opens a colour picker for a kind's own text colour, anchored on the preview. It starts
		/// from the kind's colour when one is set, otherwise from the theme's text colour, which is
		/// also given as the picker's default. A chosen colour is stored for the kind and the
		/// preview is refreshed.
		/// </summary>
		private
		void
		ShowTextColorPicker(
			ElementKind
				kind)
		{
			if (_colorPicker != null)
				_colorPicker.Dispose();
			
			SKColor?
				elementColor =
					Theme.
						GetTextColor(kind)
					;
			
			PickerColor?
				initialColor =
					SKColorToPickerColor(
						Theme.
							TextColor)
					;
			
			if (elementColor.HasValue)
			{
				initialColor =
					SKColorToPickerColor(
						elementColor.Value);
			}
			
			PickerColor
				defaultColor =
					SKColorToPickerColor(
						Theme.
							TextColor)
					;
			
			
			_colorPicker =
					new ColorPickerWindow(
						_previewWidget,
						initialColor,
						defaultColor,
						false, 0, -8)
					;
			
			_colorPicker.
				ColorChosen +=
						delegate()
						{
							if (_colorPicker.
									SelectedColor.
										HasValue)
							{
								Theme.
									SetTextColor(
										kind,
										ColorConvert.
											ToSKColor(
												_colorPicker.
													SelectedColor.
														Value)
										);
										
								RefreshPreview();
							}
						};
			
			_colorPicker.Show();
		} // void ShowTextColorPicker()
		
		
		/// <summary>
		/// Pushes Theme to the preview and rebuilds the theme list, so the list selection follows
		/// edits: a theme edited away from every library entry appears as its own top row.
		/// </summary>
		private
		void
		RefreshPreview()
		{
			_previewView
				.Renderer.
				ApplyTheme(
						Theme,
						false);
			
			PopulateThemeList();
		} // void RefreshPreview()
		
		
		public
		void
		CopyThemeToClipboard()
		{
			Xwt.Clipboard.SetText(GetThemeText());
		} // void CopyThemeToClipboard()
		
		
		/// <summary>
		/// Returns the theme parsed from clipboard text, or null when there is no text or parsing
		/// throws; a parse failure is logged as a warning with the exception and the text.
		/// </summary>
		public
		MapTheme
		ReadThemeFromClipboard()
		{
			if (Xwt.Clipboard.ContainsText())
			{
				var
					clipboardText =
						Xwt.Clipboard.GetText()
						;
				
				MapTheme
					pastedTheme =
						null;
				
				try
				{
					pastedTheme =
						MapTheme.Deserialize(
							clipboardText);
				}
				
				catch (Exception ex)
				{
					_log.Warn(
						LogFormat.Format(
								Decode(
										"û¢ÐÐÙÚÏÝÒ¨ßÈÔÓÓÂÆÏÄÍ³¯¼¿°¶»ºÀ¸éé¶ÁåÔÕ®¡·¤°¡¿¼²",
										"¾\u00A0pk¼"
								) + string.Format("{0}", ex)
								+ Decode(
										"\u0002\";0.",
										"`s9ú  \u0094»"
										 ) + clipboardText
						),
						634
					);
				}// catch
				
				return pastedTheme;
			} // if (Xwt.Clipboard.ContainsText())
			
			return null;
			
		} // MapTheme ReadThemeFromClipboard()
		
		
		/// <summary>
		/// Applies the pasted theme onto the existing Theme object through ApplyFrom, unlike
		/// PasteTheme, which replaces Theme; nothing happens when the clipboard holds no valid
		/// theme.
		/// </summary>
		public
		void PasteThemeStyles()
		{
			MapTheme
				pastedTheme =
					ReadThemeFromClipboard();

			if (pastedTheme != null)
			{
				Theme.
					ApplyFrom(
							pastedTheme
						);
				
				RefreshPreview();
			}
		} // void PasteThemeStyles()
		
		
		/// <summary>
		/// Replaces the working Theme with the pasted theme object itself, without cloning it.
		/// </summary>
		public
		void PasteTheme()
		{
			MapTheme
				pastedTheme =
					ReadThemeFromClipboard();

			if (pastedTheme != null)
			{
				Theme =
					pastedTheme
					;
				
				RefreshPreview();
			}
		} // void PasteTheme()
		
		
		public
		String
		GetThemeText()
		{
			return
				Theme.
					Serialize();
		} // String GetThemeText()
		

		/// <summary>
		/// Parses a serialized theme and makes it the working Theme. On a parse exception an error
		/// dialog is shown, the failure is logged and Theme is left unchanged.
		/// </summary>
		public
		void LoadThemeText(
					String themeText)
		{
			MapTheme
				loadedTheme =
					null
					;
				
			try
			{
				loadedTheme =
					MapTheme.Deserialize(
						themeText
						)
						;
			}
			
			catch (Exception ex)
			{
				_dialogs.ShowError(
						Localization.GetText(
								Decode(
								"",
								"\"±\u000FP<@çÑ\u0003B3" ),
								0,
								false
						),
					Localization.GetText(
							Decode(
								"",
								"JM\u0015\u007FÅô¾\\" ),
							1,
							false
						)
					);
					
				_log.
					Error(
						LogFormat.Format(
								Decode(
										"",
										"\u0093ùKÃèÑóF§"
								) + string.Format("{0}", ex)
								+ Decode(
										"RrK@~",
										"¬\u0089?â\u0086"
								) + themeText
						),
						669
					);
			}// catch
			
			if (loadedTheme != null)
			{
				// The text is parsed again here, so Theme gets a fresh object rather than
				// loadedTheme.
				Theme =
					MapTheme
						.Deserialize(
							themeText)
							;
					
				RefreshPreview();
			}
			
		} // void LoadThemeText(String themeText)
		
		
		/// <summary>
		/// A static logger shared by all instances, used for clipboard and load failures.
		/// </summary>
		protected
		static
		readonly
		ILogger
			_log
			= LogManager
				.GetLogger(
					Decode(
						"ê§Ð§²ØçèÈåèîóè¶Ðè\u0092ð\u0091»©º\u0096¥\u00A0©",
						"QýãÌÀ¨æ4"
					));
		
		
		/// <summary>
		/// Identifies which theme colour a swatch row edits. The numbers are fixed at 0 to 5,
		/// though BuildUi adds the rows in a different order.
		/// </summary>
		private enum ColorRole : int
		{
			Background = 0,
			Text = 1,
			Lines = 2,
			Highlight = 3,
			Accent = 4,
			Notes = 5,
		}
	}
}
