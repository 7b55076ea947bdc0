/*
 * Implements a popup dialog that edits one thought of a brain session: its name, label, icon,
 * colors, type, brain membership and privacy, plus an optional details area showing creation time,
 * modification time and id. The constructor fits the font to the name, builds the widget table,
 * wires the handlers and then loads the thought's values through Refresh. Later session
 * data-change events call Refresh again on the UI thread, or close the dialog when the thought is
 * deleted or hidden as forgotten. Colors, type and brains go to the session as soon as they are
 * picked. Name and label are written only by SaveChanges when the dialog is disposed, for example
 * after Return. The static Current field points at the open dialog while it exists.
 */
using Ixlerio.Layout;
using Ixlerio.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Results;
using WelreLio.Desktop.Commands;
using WelreLio.Desktop.Controls;
using WelreLio.Dialogs.LinkEdit;
using WelreLio.Dialogs.ThoughtEdit;
using WelreLio.Drawing;
using WelreLio.Session;
using WelreLio.Session.Layout;
using WelreLio.Widgets;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	public class ThoughtEditDialog : PopupDialog, CancellableDialog
	{
		/// <summary>
		/// Session that supplies the thought and receives every change made here; it is also the
		/// source of data-change events.
		/// </summary>
		private BrainSession _session;

		/// <summary>
		/// The edited thought. OnDataChanged replaces it with a fresh copy from the session, so
		/// don't keep references to an older instance.
		/// </summary>
		private Thought _thought;

		/// <summary>
		/// Set only for type thoughts: while true, typing in the name field overwrites the label
		/// field with the label taken from the name.
		/// </summary>
		private bool _labelFollowsName;

		private string _fontName;

		private float _fontSize;

		private Xwt.Menu _iconMenu;

		/// <summary>
		/// True while one of the Windows context menus is open; CanAutoClose checks it so the popup
		/// stays open while the menu has focus.
		/// </summary>
		private bool _popupOpen;

		private Xwt.Menu _moreMenu;

		private Xwt.Menu _idMenu;

		/// <summary>
		/// Once set by SuppressSave, SaveChanges does nothing, so closing the dialog leaves name
		/// and label untouched.
		/// </summary>
		private bool _saveSuppressed;

		private const float MinFontSize = 12f;

		public ChoicePopup ActivePopup;

		private Xwt.Button _typeButton;

		private Xwt.Button _brainsButton;

		private BrainPickerPopup _brainPicker;

		private TypePickerPopup _typePicker;

		private ThoughtTextField _nameField;

		private ThoughtTextField _labelField;

		private ThoughtEditDialog.IconWidget _iconWidget;

		private ImageWidget _kindWidget;

		private ThoughtEditDialog.KindImage _kindImage;

		private IconButton _moreButton;

		private Xwt.Label _idLabel;

		private bool _showDetails;

		private const double LayoutExtraWidth = 165d;

		private const double MinDialogWidth = 535d;

		private const double MaxDialogWidth = 700d;

		private const int ExtraHeight = 18;

		private const int DetailsHeight = 48;

		/// <summary>
		/// Heights reported by the two text fields through PreferredHeightChanged. Both are 0 until
		/// the fields first report, and UpdateHeight adds them to the dialog height.
		/// </summary>
		private double _nameHeight;

		private double _labelHeight;

		private const double IconSize = 67d;

		private const double ButtonSize = 24d;

		private const double PointerOffsetX = -8d;

		private const double PointerOffsetY = 6d;

		private ThoughtColorEditor _colorEditor;

		private double _originWidth;

		public Thought Thought
		{
			get
			{
				return _thought;
			}
		}

		public bool IsPinned { get; set; }

		private string _noTypeText = Localization.GetText(Decode("8êëý÷ø\u0088ùÜÔ·®¸£\u008E\u0097\u0083\u0083\u009Fp}yrm\u000BxJJ$", "\u0017\u0095ª%g"), 0, false);

		private string _noBrainText = Localization.GetText(Decode("DnoysD\u0004ePP3*</2\u001B\u001F\u0007\u001B÷øúÿÒ\u0086û×Ú·", "Ýu,\u0080ÕjÂ\u009A]\""), 0, false);

		/// <summary>
		/// Name, display name and label as they were last loaded from the thought. Refresh compares
		/// the fields against them to detect user edits, and SaveChanges compares against them to
		/// decide what to write.
		/// </summary>
		private string _originalName = "";

		private string _originalDisplayName = "";

		private string _originalLabel = "";

		/// <summary>
		/// Field initializers can call only static members, which is why CreateIconButton is
		/// static.
		/// </summary>
		private IconButton _privacyButton = CreateIconButton(DecodeAlt("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0088¤¬«\u0089\u0083\u0087ÕMeeHmO[UO'g 99", "\t©ç\u0087¹B"), DecodeAlt("0\u0012ãåÿð°ñÄÜÏ¦\u00A0»\u0086¯\u008B\u009B\u0097\u008Buaje3t^PU)$", "_ÕËsS<Ñ\u0096ÍjgÜ"));

		private IconButton _infoButton = CreateIconButton(DecodeAlt("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖIjoryP\u0004sMK2\":(L!\u0019\u0004\nêþê´ÑÆÈ", ""), DecodeAlt("", ""));

		private IconButton _swapLabelButton = CreateIconButton(DecodeAlt("", ""), DecodeAlt("ØÊËÝ×Øè\u0099¼´\u0097\u008E\u0098\u0083®tbd~P]YRMk\u001F$3\u0015\u000B\u00078\u001CéîÓ÷ÄëÏ×Ù¯", "þ6ç\u007FÁ\u0083"));

		/// <summary>
		/// Widgets that OnShown passes to the theme service once the dialog is visible.
		/// </summary>
		private List<Widget> _themedWidgets = new List<Widget>();

		/// <summary>
		/// Widgets that the details toggle shows or hides together.
		/// </summary>
		private List<Widget> _detailWidgets = new List<Widget>();

		private LinkButton _detailsButton = new LinkButton(DecodeAlt("\u001D82\u001C\u0017\r\u001A\u0014¯ÌêåöÐÄÂ\u0097\u0089ª¯²¹\u0090Ä³\u008Dtsa{o\rkCJP1\t;,\u000CG\0\u0019\u0019", ""), ButtonStyle.AlwaysBorderless, true);

		/// <summary>
		/// Width beyond which the constructor shrinks the name font.
		/// </summary>
		private double _maxNameWidth = 535d;

		private class KindImage : DrawingImage
		{
			public ThoughtKind Kind;

			public KindImage(ThoughtKind kind)
			{
				Kind = kind;
			}

			/// <summary>
			/// Nothing is drawn for normal thoughts. Other kinds get a centered caption inside an
			/// outline: a rounded rectangle for types, and for any other kind a shape with the
			/// top-left and bottom-right corners cut. Example with the default 67×24 size: the
			/// frame is inset 1.5 on each side to 64×21, the cut is 0.4×24 = 9.6, and the type
			/// radius is 0.6×24 = 14.4.
			/// </summary>
			protected override void OnDraw(Context ctx, Rectangle bounds)
			{
				if (Kind == ThoughtKind.Normal)
				{
					return;
				}
				bool isType = Kind == ThoughtKind.Type;
				// Insetting by 1.5 keeps the half-pixel stroke inside the drawn bounds.
				Rectangle frame = bounds;
				frame.X += 1.5;
				frame.Y += 1.5;
				frame.Width -= 3d;
				frame.Height -= 3d;
				using (TextLayout textLayout = new TextLayout())
				{
					ctx.SetColor(ThemeColors.SecondaryText);
					textLayout.Text = (isType ? Decode("ÄîîÀ", "\u0002\\UÜ?\u008C©]\u0014U³â}") : Decode("ðÊÕ", "ûN\\ýÈdÏÒà\u0082å!"));
					// Centers the caption by subtracting its measured size from the frame size and
					// halving the remainder.
					ctx.DrawTextLayout(textLayout, frame.X + (frame.Width - textLayout.GetSize().Width) / 2.0, frame.Y + (frame.Height - textLayout.GetSize().Height) / 2.0);
				}
				if (isType)
				{
					ctx.RoundRectangle(frame, bounds.Height * 0.6);
				}
				else
				{
					double corner = bounds.Height * 0.4;
					ctx.MoveTo(frame.Left, frame.Top + corner);
					ctx.LineTo(frame.Left + corner, frame.Top);
					ctx.LineTo(frame.Right, frame.Top);
					ctx.LineTo(frame.Right, frame.Bottom - corner);
					ctx.LineTo(frame.Right - corner, frame.Bottom);
					ctx.LineTo(frame.Left, frame.Bottom);
					ctx.LineTo(frame.Left, frame.Top + corner);
					ctx.ClosePath();
				}
				ctx.SetLineWidth(0.5);
				ctx.SetColor(ThemeColors.SecondaryText);
				ctx.Stroke();
			}

			/// <summary>
			/// The size matches the icon column width (67) and the button height (24), so the badge
			/// lines up under the icon.
			/// </summary>
			protected override Size GetDefaultSize()
			{
				return new Size(IconSize, ButtonSize);
			}

			/// <summary>
			/// Each character is XORed with (seed + 7·i) mod 255, where the seed is the sum of the
			/// key's first four characters. The same call with the same key reverses it.
			/// </summary>
			private static string Decode(string value, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = value.ToCharArray();
				for (int i = 0; i < chars.Length; i = i + 1)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}
		}

		private class IconWidget : ImageWidget
		{
			/// <summary>
			/// When set, the widget draws a dashed frame and the image at a quarter opacity,
			/// marking an empty or stand-by icon slot.
			/// </summary>
			public bool IsPlaceholder;

			public IconWidget(Image image, ImageWidget.ScaleMode scaleMode)
				: base(image, scaleMode)
			{
			}

			/// <summary>
			/// In placeholder mode the dashed rounded frame is inset 1.5, and the image is inset a
			/// further 5 on each side so it sits inside the frame. Otherwise the image fills the
			/// full bounds at full opacity.
			/// </summary>
			protected override void OnDraw(Context ctx, Rectangle dirtyRect)
			{
				Rectangle bounds = base.Bounds;
				if (IsPlaceholder)
				{
					bounds.X += 1.5;
					bounds.Y += 1.5;
					bounds.Width -= 3d;
					bounds.Height -= 3d;
					ctx.SetColor(ThemeColors.DropHint);
					ctx.SetLineDash(0.0, 4d, 4d);
					ctx.SetLineWidth(1d);
					ctx.RoundRectangle(bounds, 8.0);
					ctx.Stroke();
					bounds.X += 5d;
					bounds.Y += 5d;
					bounds.Width -= 10d;
					bounds.Height -= 10d;
				}
				ImageOpacity = (IsPlaceholder ? 0.25 : 1.0);
				DrawImage(ctx, bounds);
			}
		}

		private static readonly ILogger _log = LogManager.GetLogger(Decode("", "P~®Ñ/g\u001B\u001Eq×Îe"));

		/// <summary>
		/// Points at the most recently constructed dialog; OnDisposed sets it back to null.
		/// </summary>
		public static ThoughtEditDialog Current = null;

		/// <summary>
		/// Platform-specific pixel offsets used by PlaceNear to position the dialog relative to the
		/// thought's origin on the canvas.
		/// </summary>
		private static readonly int OffsetLeft = (PlatformInfo.IsMac ? (-85) : (-89));

		private static readonly int OffsetTop = (PlatformInfo.IsMac ? (-16) : (-15));

		/// <summary>
		/// Fixed part of the dialog height that UpdateHeight adds to the two field heights.
		/// </summary>
		private static readonly double BaseHeight = (PlatformInfo.IsMac ? 76.0 : 72.0);

		/// <summary>
		/// Width of the type and brains buttons. UpdateBrainsButton switches to a count label when
		/// the names don't fit in it.
		/// </summary>
		private static readonly double ButtonWidth = (PlatformInfo.IsMac ? 170.0 : 155.0);

		/// <summary>
		/// The call order matters. BuildContent creates every widget that WireEvents subscribes to
		/// and that Refresh fills, so neither can run before it. The label-follows-name check runs
		/// after Refresh so it compares the loaded values.
		/// </summary>
		public ThoughtEditDialog(Widget parent, BrainSession session, Guid thoughtId, bool isActiveThought)
			: base(parent)
		{
			_session = session;
			// GetThought is assumed to return a result with a non-null Thought for this id;
			// everything below dereferences it.
			_thought = session.GetThought(thoughtId).Thought;
			_showDetails = App.Settings.ShowThoughtDetails;
			ThoughtStyle style = session.Data.DefaultStyle;
			// The color callbacks update the name field preview first and then store the color.
			// The boolean argument passed to SetThoughtColor distinguishes text color (true) from
			// background color (false).
			_colorEditor = new ThoughtColorEditor
			{
				ShowOtherBrains = true,
				TextColorSelected = delegate(BrainColor? color)
				{
					_log.Info(LogText.Format(Decode("", "Âé\u0094\u001B%\u000EÀîi\u0018ÅWÝ"), color), 113);
					UpdateTextColor();
					session.SetThoughtColor(_thought.Id, color, true);
				},
				BackColorSelected = delegate(BrainColor? color)
				{
					_log.Info(LogText.Format(Decode("ÏÆÞ\u0091Ì×©¸³³\u0096É\u0092\u0096\u009Dm-siM\\^S\u001E&#?5\u0013H\u001B\u0019]ÿ»ï", "\u008Bpµê!"), color), 118);
					UpdateBackgroundColor();
					session.SetThoughtColor(_thought.Id, color, false);
				}
			};
			Stores.TypeStore typeStore = session.GetTypes();
			Thought type = null;
			// The thought's type is loaded so its colors can replace the style defaults that the
			// color editor shows when nothing is set.
			if (_thought.TypeId.HasValue)
			{
				type = session.GetThought(_thought.TypeId.Value).Thought;
				typeStore.Update(type);
			}
			_colorEditor.DefaultTextColor = style.Colors.TextColor;
			if (type != null && type.ForegroundColor.HasValue)
			{
				_colorEditor.DefaultTextColor = type.ForegroundColor.Value;
			}
			_colorEditor.DefaultBackColor = style.Colors.BackgroundColor;
			if (type != null && type.BackgroundColor.HasValue)
			{
				_colorEditor.DefaultBackColor = type.BackgroundColor.Value;
			}
			_fontName = style.FontName;
			// The name starts 1.2 times larger only when this thought is the plex's active thought
			// and the caller says it is being edited as such.
			_fontSize = AppState.Plex.ThoughtFontSize * ((_thought.Id == AppState.Plex.ActiveThoughtId && isActiveThought) ? 1.2f : 1f);
			double requiredWidth = MeasureTextWidth(_fontName, _fontSize, _thought.Name);
			// Shrinks the font so the name fits the maximum width, but never below 12. Example: a
			// name measuring 1070 at size 20 gives f = 535/1070 = 0.5, so 10, which is raised to
			// 12. BuildContent then raises it again to at least 14.
			if (requiredWidth > _maxNameWidth)
			{
				double f = _maxNameWidth / requiredWidth;
				_fontSize = (float)Math.Max((double)_fontSize * f, 12.0);
			}
			// The width measured at the unshrunk size is passed on, so the dialog width still
			// grows for long names.
			BuildContent((int)requiredWidth);
			WireEvents();
			Refresh();
			if (_thought.Kind == ThoughtKind.Type && _thought.DisplayName == _thought.Label)
			{
				_labelFollowsName = true;
			}
			Current = this;
		}

		/// <summary>
		/// Lays out the text with the dialog's font name at the given size and returns the width of
		/// the result.
		/// </summary>
		private double MeasureTextWidth(string fontName, double fontSize, string text)
		{
			TextLayout textLayout = new TextLayout();
			textLayout.Font = Font.FromName(_fontName).WithSize(fontSize);
			textLayout.Text = text;
			return textLayout.GetSize().Width;
		}

		/// <summary>
		/// Moves the label part of the name into the label field. Every occurrence of the extracted
		/// text is removed from the name, and the old label text is appended to what remains. If
		/// nothing can be extracted, the name field receives only the old label text and the label
		/// field is emptied.
		/// </summary>
		public void MoveLabelFromName()
		{
			string name = _nameField.Text;
			string label = _labelField.Text;
			string extracted = TextUtils.ExtractLabel(name);
			string rest = "";
			if (extracted.Length > 0)
			{
				rest = name.Replace(extracted, "");
			}
			_nameField.Text = rest + label;
			_labelField.Text = extracted;
		}

		/// <summary>
		/// True only when both the name and the label field yield a non-blank extracted label.
		/// </summary>
		public bool CanSwapLabel
		{
			get
			{
				string name = _nameField.Text;
				string label = _labelField.Text;
				if (TextUtils.ExtractLabel(name).Trim().Length > 0)
				{
					return TextUtils.ExtractLabel(label).Trim().Length > 0;
				}
				return false;
			}
		}

		public bool IsNameFocused
		{
			get
			{
				return _nameField.HasFocus;
			}
		}

		public bool IsLabelFocused
		{
			get
			{
				return _labelField.HasFocus;
			}
		}

		public bool NameHasSelection
		{
			get
			{
				return _nameField.Editor.Selection.HasSelection;
			}
		}

		/// <summary>
		/// Same character transform as the nested KindImage.Decode: XOR with (sum of the key's
		/// first four characters + 7·i) mod 255.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i = i + 1)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public bool LabelHasSelection
		{
			get
			{
				return _labelField.Editor.Selection.HasSelection;
			}
		}

		/// <summary>
		/// Called once from the constructor after BuildContent. Every handler here closes over the
		/// dialog's fields, so they must already exist.
		/// </summary>
		private void WireEvents()
		{
			WireBrainsButton();
			WireTypeButton();
			_privacyButton.Pressed += delegate(object sender, EventArgs e)
			{
				UiServices.Get<TogglePrivacyCommand>().Execute(new CommandContext(CommandOrigin.ThoughtEditDialog));
				UpdatePrivacyButton();
			};
			_infoButton.Pressed += delegate(object sender, EventArgs e)
			{
				UiServices.Get<CopyLinkCommand>().Execute(new CommandContext(CommandOrigin.ThoughtEditDialog));
			};
			_swapLabelButton.Pressed += delegate(object sender, EventArgs e)
			{
				UiServices.Get<SwapLabelCommand>().Execute(new CommandContext(CommandOrigin.ThoughtEditDialog));
			};
			// On key release the name text already holds the typed character. A type thought's
			// label either keeps mirroring the name, or starts mirroring it again as soon as the
			// two match.
			_nameField.KeyReleased += delegate(object sender, KeyEventArgs e)
			{
				if (_labelFollowsName)
				{
					_labelField.Text = TextUtils.ExtractLabel(_nameField.Text);
				}
				else if (_thought.Kind == ThoughtKind.Type && TextUtils.ExtractLabel(_nameField.Text) == _labelField.Text)
				{
					_labelFollowsName = true;
				}
			};
			_nameField.SetMaxLength(1024);
			_nameField.KeyPressed += delegate(object sender, KeyEventArgs e)
			{
				// Return or keypad Enter closes the dialog; disposal then runs OnDisposed, which
				// saves the name and label.
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					Dispose();
				}
			};
			_labelField.KeyPressed += delegate(object sender, KeyEventArgs e)
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					Dispose();
				}
				// For type thoughts, following is switched on or off depending on whether the
				// label currently equals the label taken from the name.
				if (_thought.Kind == ThoughtKind.Type)
				{
					bool flag = _labelField.Text == TextUtils.ExtractLabel(_nameField.Text);
					_labelFollowsName = flag;
				}
			};
			_labelField.SetMaxLength(1024);
			_moreButton.Pressed += delegate(object sender, EventArgs e)
			{
				// The menu service opens the menu. On Windows the button stays highlighted and
				// _popupOpen is held until the menu's Closed event, which keeps CanAutoClose
				// false.
				_moreMenu = UiServices.ShowMoreMenu(_moreButton);
				if (PlatformInfo.IsWindows)
				{
					_moreButton.IsActive = true;
					_popupOpen = true;
					_moreMenu.Closed += delegate
					{
						_moreButton.IsActive = false;
						_popupOpen = false;
					};
				}
			};
			// Both the press and the release of a mouse button open the icon menu, and both mark
			// the event handled.
			_iconWidget.ButtonPressed += OnIconButton;
			_iconWidget.ButtonReleased += OnIconButton;
			_idLabel.ButtonReleased += delegate(object sender, ButtonEventArgs e)
			{
				_idMenu = UiServices.ShowIdMenu(_idLabel);
				if (PlatformInfo.IsWindows)
				{
					_popupOpen = true;
					_idMenu.Closed += delegate
					{
						_popupOpen = false;
					};
				}
			};
			// Removed again in Dispose(bool) so the session no longer calls into a closed dialog.
			_session.Data.Changed += OnDataChanged;
			Disposed += OnDisposed;
		}

		/// <summary>
		/// Shows the icon menu anchored to the icon widget. As with the other menus, _popupOpen
		/// tracks it only on Windows.
		/// </summary>
		private void OnIconButton(object sender, ButtonEventArgs e)
		{
			e.Handled = true;
			_iconMenu = UiServices.ShowIconMenu(_iconWidget);
			if (PlatformInfo.IsWindows)
			{
				_popupOpen = true;
				_iconMenu.Closed += delegate
				{
					_popupOpen = false;
				};
			}
		}

		/// <summary>
		/// Call before disposing when the dialog must close without writing name or label changes.
		/// </summary>
		public void SuppressSave()
		{
			_saveSuppressed = true;
		}

		/// <summary>
		/// Reloads the widgets from _thought. Name and label are overwritten only while the field
		/// still equals the value last loaded, so an outside change arriving during typing does not
		/// erase the user's edit. Every other widget (icon, colors, type, brains, privacy,
		/// sensitivity) is always refreshed.
		/// </summary>
		private void Refresh()
		{
			((BrainSession)AppState.Session).Data.Types.Update(_thought);
			Thought type = GetThoughtType();
			if (_originalName == _nameField.Text)
			{
				_nameField.Text = _thought.Name;
				_nameField.SelectAll();
				_originalName = _thought.Name ?? "";
				_originalDisplayName = _thought.DisplayName ?? "";
			}
			if (_originalLabel == _labelField.Text)
			{
				_labelField.Text = _thought.Label;
				_originalLabel = _thought.Label ?? "";
			}
			UpdateSwapButton();
			// With a type, the label placeholder shows the type's display name; otherwise a
			// generic hint, with a separate hint for tag thoughts.
			if (!string.IsNullOrEmpty(type?.DisplayName))
			{
				_labelField.Placeholder = type?.DisplayName;
			}
			else
			{
				_labelField.Placeholder = Localization.GetText(Decode("[OLXT%g\u0004?1\u0010\u000B\u001B\u000EÑúàæøÖßÛÜ³é\u0082´¾\u0086\u0086", "Ê\u00AD\u001B\u008B6Û\u000Ce"), 0, false);
				if (_thought.Kind == ThoughtKind.Tag)
				{
					_labelField.Placeholder = Localization.GetText(Decode("", "ÚÖª´}Û"), 0, false);
				}
			}
			Image image = null;
			// Icons are loaded from the data folder, from embedded resources or from the trash
			// folder, depending on where the reference points. A load exception is logged, and the
			// image stays null, which produces the placeholder look.
			if (!_thought.Icon.IsEmpty)
			{
				try
				{
					if (_thought.Icon.Location == IconLocation.DataFolderFile)
					{
						image = App.Images.LoadFromDataFolder(_thought.Icon.Path, -1, -1);
					}
					else if (_thought.Icon.Location == IconLocation.MemoryFile)
					{
						image = App.Images.LoadEmbedded(_thought.Icon.Path);
					}
					else if (_thought.Icon.Location == IconLocation.TrashFolderFile)
					{
						image = App.Images.LoadFromTrash(_thought.Icon.Path, null);
					}
				}
				catch (Exception)
				{
					_log.Error(LogText.Format(Decode("\u0012&\u0006\t\u0003\u000Eèçá¶êÌÂÞÜà³¼¬µ\u008D\u008DÑ\u008Co'bz}G\nXU^!(ty\u0019Y\rU", "ò*ÃvÅ\u008C7µ\u0003"), _thought.Icon.Path), 387);
				}
			}
			if (image != null)
			{
				// The box size is the smaller of 67 and the image's shorter side, so small images
				// are not scaled up.
				_iconWidget.Image = image.WithBoxSize(Math.Min(IconSize, Math.Min(image.Width, image.Height)));
				_iconWidget.WidthRequest = _iconWidget.HeightRequest = IconSize;
				_iconWidget.IsPlaceholder = !(_thought.IconInfo.SourceType == IconSourceType.PdfFile);
			}
			else
			{
				_iconWidget.Image = null;
				_iconWidget.IsPlaceholder = true;
			}
			// The editor gets only the thought's own colors; inherited type colors go into the
			// separate Type fields, so the editor can tell what is set directly.
			_colorEditor.TextColor = _thought.OwnForegroundColor;
			_colorEditor.BackColor = _thought.OwnBackgroundColor;
			if (type != null)
			{
				_colorEditor.TypeTextColor = type.ForegroundColor;
				_colorEditor.TypeBackColor = type.BackgroundColor;
			}
			UpdateColors();
			_colorEditor.UpdateSwatches();
			UpdateBrainsButton();
			if (type != null)
			{
				_typeButton.Label = type.DisplayName;
			}
			else
			{
				_typeButton.Label = _noTypeText;
			}
			UpdatePrivacyButton();
			// Read-only users can still see the values, but color, icon, brains and type controls
			// are disabled. The type button is also disabled for tag thoughts.
			bool flag = CanEdit;
			_colorEditor.Sensitive = flag;
			_iconWidget.Sensitive = flag;
			_brainsButton.Sensitive = flag;
			_typeButton.Sensitive = flag && _thought.Kind != ThoughtKind.Tag;
			_kindImage.Kind = _thought.Kind;
		}

		private bool CanEdit
		{
			get
			{
				return _session.HasAccess(AccessRight.Edit, _thought.Id);
			}
		}

		/// <summary>
		/// The swap button is enabled only when the label field contains text from which a
		/// non-blank label can be extracted.
		/// </summary>
		private void UpdateSwapButton()
		{
			_swapLabelButton.Sensitive = TextUtils.ExtractLabel(_labelField.Text).Trim().Length > 0;
		}

		private void UpdatePrivacyButton()
		{
			// An ACType of 1 selects the first icon and tooltip pair; every other value selects
			// the second.
			if (_thought.ACType == 1)
			{
				_privacyButton.Image = UiUtil.GetIcon(Decode("", "%®Û$3Â\u0080R"), fill: true);
				_privacyButton.TooltipText = Localization.GetText(Decode("", ""), 0, false);
			}
			else
			{
				_privacyButton.Image = UiUtil.GetIcon(Decode("", "\u009C-Î;U%\u0014)5\u0091\u00AD*Á"), fill: true);
				_privacyButton.TooltipText = Localization.GetText(Decode("ºolxtE\u0007d_Q0+;.1\u001A\0\u0006\u0018öÿûüÓ\u0089þÀÞ¯£²", "hÁeoÝ\u00834Ö\\"), 0, false);
			}
		}

		private void WireTypeButton()
		{
			// A second click while the picker is open is ignored rather than opening another one.
			_typeButton.Clicked += delegate
			{
				if (_typePicker != null && _typePicker.IsOpen)
				{
					return;
				}
				ShowTypePicker();
			};
		}

		/// <summary>
		/// ClosePickers runs first, so at most one type or brain picker exists at a time. The popup
		/// is anchored at the button's screen bounds, widened to 300.
		/// </summary>
		public void ShowTypePicker()
		{
			ClosePickers();
			Rectangle bounds = ScreenHelper.GetScreenBounds(_typeButton);
			bounds.Width = 300.0;
			_typePicker = new TypePickerPopup(Content, bounds, _typeButton.ParentWindow, _session, _thought.TypeId, true, true, Localization.GetText(Decode("û¯¬¸´\u0085Ç¤\u009F\u0091sj|or[_G[78:?\u0012F.\u0005\u000EíìüÍÙ×Ë", "\u0018q·~Xð*É,Ó\u008AË"), 0, false));
			_typePicker.CloseRequested = delegate
			{
				_typePicker.Dispose();
			};
			// Only events that carry at least one choice are forwarded; empty events leave the
			// picker open.
			_typePicker.ChoiceMade += delegate(object sender, PickerChoiceEventArgs e)
			{
				if (e.ChoiceCount > 0)
				{
					OnTypeChosen(_typePicker, e.Choice);
				}
			};
		}

		/// <summary>
		/// Sets the type on the local copy and in the session, then recolors the preview. A
		/// non-null id must appear exactly once among the session's types, or Single throws.
		/// Clearing the type also resets the button label, since no type name is left to show.
		/// </summary>
		private void ChangeType(Guid? typeId)
		{
			_thought.TypeId = typeId;
			if (typeId.HasValue)
			{
				_session.SetThoughtType(_thought.Id, typeId.Value);
				Thought type = Enumerable.Single(_session.GetTypes().All(), (Thought t) => t.Id == typeId.Value);
				_colorEditor.TypeTextColor = type.ForegroundColor;
				_colorEditor.TypeBackColor = type.BackgroundColor;
			}
			else
			{
				_typeButton.Label = _noTypeText;
				_session.ClearThoughtType(_thought.Id);
				_colorEditor.TypeTextColor = null;
				_colorEditor.TypeBackColor = null;
			}
			ApplyTypeColors();
		}

		/// <summary>
		/// The flag decides whether the picker is closed at the end. It stays open only when Create
		/// is chosen with blank search text, so the warning shown in the picker remains visible. A
		/// failed type creation is logged as a warning and the picker still closes.
		/// </summary>
		private void OnTypeChosen(PickerPopup picker, PickerChoice choice)
		{
			bool flag = true;
			if (choice.Action == ChoiceAction.Picked)
			{
				if (!choice.IsRemoval)
				{
					ChangeType(choice.Thought.Id);
				}
				else
				{
					ChangeType(null);
				}
			}
			else if (choice.Action == ChoiceAction.Create)
			{
				if (picker.SearchText.Trim().Length == 0)
				{
					flag = false;
					picker.ShowMessage(Localization.GetText(Decode("", "OáÊ¥o"), 0, false), true);
				}
				else
				{
					// Creates a new type from the typed text, then assigns it to this thought
					// through ChangeType using the id from the result.
					CreateThoughtResult result = ThoughtFactory.CreateType(_session, _thought.Id, picker.SearchText);
					if (result.Succeeded())
					{
						ChangeType(result.Id);
					}
					else
					{
						_log.Warn(LogText.Format(Decode("¶\u0096\u0097jhp;VF\u0010TL -'?A\u001C\u0007\u0019\u0008ããæ¹ÔÞÞÐ\u009C¸ú¬", "\u009B®ÑÔ.b\u008AïÃõ}\u00A0à"), picker.SearchText), 512);
					}
				}
			}
			else if (choice.Action == ChoiceAction.Clear)
			{
				ChangeType(null);
			}
			if (flag && picker != null)
			{
				picker.Dispose();
			}
		}

		/// <summary>
		/// After the type store update, the thought's effective colors (own or inherited) are
		/// copied into the editor, and the swatches and name field preview are redrawn.
		/// </summary>
		private void ApplyTypeColors()
		{
			((BrainSession)AppState.Session).Data.Types.Update(_thought);
			_colorEditor.TextColor = _thought.ForegroundColor;
			_colorEditor.BackColor = _thought.BackgroundColor;
			_colorEditor.UpdateSwatches();
			UpdateColors();
		}

		private void WireBrainsButton()
		{
			_brainsButton.Clicked += delegate
			{
				if (_brainPicker != null && _brainPicker.IsOpen)
				{
					return;
				}
				ShowBrainPicker();
			};
		}

		/// <summary>
		/// The current brain ids are passed so the picker can mark the brains this thought already
		/// belongs to.
		/// </summary>
		public void ShowBrainPicker()
		{
			ClosePickers();
			Rectangle bounds = ScreenHelper.GetScreenBounds(_brainsButton);
			bounds.Width = 300.0;
			_brainPicker = new BrainPickerPopup(Content, bounds, _brainsButton.ParentWindow, _session, GetBrainIds(), true, true, Localization.GetText(Decode("]IFBZ[m\u001E97*\u0001\u0005\0+ðæàòìÑÅÖÉï\u0089¼¥´\u0083\u0085¦\u0098f{", "\u0090-&5[\u008Eyõu'Ïû"), 0, false));
			_brainPicker.CloseRequested = delegate
			{
				_brainPicker.Dispose();
			};
			_brainPicker.ChoiceMade += delegate(object sender, PickerChoiceEventArgs e)
			{
				if (e.ChoiceCount > 0)
				{
					OnBrainChosen(_brainPicker, e.Choice);
				}
			};
		}

		/// <summary>
		/// Hides and disposes any picker that is still alive, then forgets it, so later IsOpen
		/// checks see null instead of a disposed popup.
		/// </summary>
		private void ClosePickers()
		{
			if (_brainPicker != null)
			{
				if (!_brainPicker.IsDisposed)
				{
					_brainPicker.Hide();
					_brainPicker.Dispose();
				}
				_brainPicker = null;
			}
			if (_typePicker != null)
			{
				if (!_typePicker.IsDisposed)
				{
					_typePicker.Hide();
					_typePicker.Dispose();
				}
				_typePicker = null;
			}
		}

		/// <summary>
		/// Picking a brain that the thought already belongs to removes it; picking any other brain
		/// adds it. The picker stays open in both cases so several brains can be toggled. Create
		/// with non-blank text makes a new brain, then replaces the picker with a fresh one so the
		/// new brain appears in the list.
		/// </summary>
		private void OnBrainChosen(PickerPopup picker, PickerChoice choice)
		{
			if (choice.Action == ChoiceAction.Picked && choice.Thought != null)
			{
				if (choice.IsRemoval)
				{
					_session.RemoveFromBrain(_thought.Id, choice.Thought.Id);
					return;
				}
				_session.AddToBrain(_thought.Id, choice.Thought.Id);
				return;
			}
			if (choice.Action == ChoiceAction.Create)
			{
				if (picker.SearchText.Trim().Length == 0)
				{
					picker.ShowMessage(Localization.GetText(Decode("RC^GZ%,~\u00120\u0011\t\u0001;Ïéâó", "§Ox¯\\T4n"), 0, false), true);
					return;
				}
				ThoughtFactory.CreateBrain(_session, _thought.Id, picker.SearchText, delegate(Guid brainId)
				{
				});
				picker.Dispose();
				ShowBrainPicker();
			}
		}

		/// <summary>
		/// Runs when the dialog closes by any path. It disposes the menus that were opened, saves
		/// name and label, keeps the details toggle for next time, and clears Current and the
		/// plex's edited-thought marker.
		/// </summary>
		private void OnDisposed(object sender, EventArgs e)
		{
			if (_iconMenu != null)
			{
				_iconMenu.Dispose();
			}
			if (_moreMenu != null)
			{
				_moreMenu.Dispose();
			}
			if (_idMenu != null)
			{
				_idMenu.Dispose();
			}
			SaveChanges();
			App.Settings.ShowThoughtDetails = _showDetails;
			Current = null;
			if (AppState.Plex != null)
			{
				AppState.Plex.SetEditedThought(null);
			}
		}

		/// <summary>
		/// Reacts only to changes for this thought. FirstOrDefault yields the default value when
		/// none matches, which is what the comparison tests for. A deletion closes the dialog, and
		/// so does forgetting the thought while forgotten thoughts are hidden. Otherwise the fresh
		/// thought is stored and Refresh is queued on the UI thread.
		/// </summary>
		private void OnDataChanged(object sender, DataChangedEventArgs e)
		{
			ThoughtChange change = Enumerable.FirstOrDefault(e.Changes.Thoughts, (ThoughtChange c) => c.ThoughtId == _thought.Id);
			if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
			{
				if (change.Deleted)
				{
					Dispose();
					return;
				}
				ThoughtResult result = _session.GetThought(_thought.Id);
				_thought = result.Thought;
				if (_thought.ForgottenDateTime.HasValue && !_session.ShowForgotten)
				{
					Dispose();
					return;
				}
				Xwt.Application.Invoke(() => Refresh(), true);
			}
		}

		/// <summary>
		/// Splits both strings on commas, trims each item and returns the non-empty items of after
		/// that are missing from before, in order and keeping duplicates. Example: before "a, b",
		/// after "b, c, c" gives ["c", "c"].
		/// </summary>
		private static List<string> GetAddedItems(string before, string after)
		{
			List<string> list = Enumerable.ToList(Enumerable.Select(before.Split(','), (string item) => item.Trim()));
			List<string> list2 = Enumerable.ToList(Enumerable.Select(after.Split(','), (string item) => item.Trim()));
			List<string> list3 = new List<string>();
			foreach (string v in list2)
			{
				if (v.Length > 0 && !list.Contains(v))
				{
					list3.Add(v);
				}
			}
			return list3;
		}

		/// <summary>
		/// Swapping the arguments returns the items of before that are missing from after. Example:
		/// before "a, b", after "b, c" gives ["a"].
		/// </summary>
		private static List<string> GetRemovedItems(string before, string after)
		{
			return GetAddedItems(after, before);
		}

		/// <summary>
		/// Runs on disposal. If the name was cleared and the user may edit and it isn't the home
		/// thought, the thought is forgotten, or deleted when it was already forgotten. Otherwise a
		/// changed, non-blank name is saved trimmed, and a changed label is saved as typed.
		/// </summary>
		private void SaveChanges()
		{
			if (!_saveSuppressed)
			{
				if (_nameField.Text.Trim().Length == 0 && CanEdit && _session.Info.HomeThoughtId != _thought.Id)
				{
					if (!_thought.ForgottenDateTime.HasValue)
					{
						_session.ForgetThoughts(new List<Guid>
						{
							_thought.Id
						});
					}
					else
					{
						_session.DeleteThoughts(new List<Guid>
						{
							_thought.Id
						});
					}
				}
				else
				{
					if (_originalName != _nameField.Text && _nameField.Text.Trim().Length > 0)
					{
						RenameThought(_session, _thought.Id, _thought.Kind, _nameField.Text.Trim(), _originalName, _originalDisplayName);
					}
					if (_originalLabel != _labelField.Text)
					{
						// A thought that had no label and whose field is still blank is left
						// alone, so a null label is not turned into an empty one.
						if (_thought.Label == null && _labelField.Text.Trim().Length == 0)
						{
							return;
						}
						_log.Info(LogText.Format(Decode("©g}0cvJYTR5h#7?\u0001\u0007R\rï½®î¬Þ", "H,û\u008Az½Eü±Rè\u009D"), _labelField.Text), 668);
						_session.SetLabel(_labelField.Text, _thought.Id);
					}
				}
			}
		}

		/// <summary>
		/// Saves the new name and, when the setting is on, records the rename. For normal thoughts
		/// with tag renaming enabled, it compares the comma-separated items of the old display name
		/// with the label of the new name. Exactly one added and one removed item count as a tag
		/// rename. Example: "report, alpha" becoming "report, beta" gives added beta and removed
		/// alpha. If alpha is used elsewhere, the user is asked later whether to rename the tag
		/// everywhere.
		/// </summary>
		public static void RenameThought(BrainSession session, Guid thoughtId, ThoughtKind kind, string newName, string oldName, string oldDisplayName)
		{
			_log.Info(LogText.Format(Decode("", "þ¯\u0091\u0011Ê+"), newName), 674);
			if (App.Settings.LogRenames)
			{
				RenameLog.Current?.Record(thoughtId, ActivityEntry.ActivityKind.Renamed, oldName, newName);
			}
			session.SetName(newName, thoughtId);
			if (App.Settings.RenameTagsOnEdit && kind == ThoughtKind.Normal)
			{
				List<string> added = GetAddedItems(oldDisplayName, TextUtils.ExtractLabel(newName));
				List<string> removed = GetRemovedItems(oldDisplayName, TextUtils.ExtractLabel(newName));
				if (added.Count == 1 && removed.Count == 1)
				{
					// The count of other uses decides whether the question is worth asking; zero
					// uses skip the dialog.
					int count = session.CountTagUses(thoughtId, TextUtils.ExtractLabel(removed[0]));
					if (count > 0)
					{
						// The question is queued to run later rather than shown inside the caller;
						// the tag is renamed only when the answer matches the confirming button
						// text.
						UiUtil.RunLater(0, () =>
						{
							if (App.Dialogs.Ask(Localization.GetText(Decode("{/,84\u0005G$\u001F\u0011ðëûîñÚÀÆØ¶¿»¼\u0093É¼\u0090\u0092efwKEKOAY'\u001E97*\u0001\u0005\0\u0008", "BØ*ùF\u0098"), 0, false), Localization.GetText(Decode("ù\u00ADª¾¶\u0087Éº\u009D\u0093qlzmpUAEY1>8=,H?\u0011\u0015ãäõÅûÉÍÇß¥\u009C§¹¨\u0083\u0083\u0086\u008A", "O¹ËèÊLY\u0013"), 1, new string[]
							{
								removed[0],
								count.ToString(Decode("^'", "âêxÉÙ"))
							}), new string[]
							{
								Localization.GetText(Decode("", ""), 0, false),
								Localization.GetText(Decode("qO5< 8s'\n\u001C\u001Aåë", ""), 0, false)
							}) == Localization.GetText(Decode("", "u\u0012{&OØv\u0087î¶öZ"), 0, false))
							{
								_log.Info(LogText.Format(Decode("", ""), count.ToString(Decode("wp", "ª_´z³\u001C:Ù/"))), 693);
								session.RenameTag(thoughtId, TextUtils.ExtractLabel(removed[0]), TextUtils.ExtractLabel(added[0]));
							}
							return false;
						});
					}
				}
			}
		}

		private void UpdateColors()
		{
			UpdateTextColor();
			UpdateBackgroundColor();
		}

		/// <summary>
		/// Colors are chosen in order of precedence: the thought's own text color, then its type's,
		/// then the style default.
		/// </summary>
		private void UpdateTextColor()
		{
			Color foregroundColor;
			if (_colorEditor.TextColor.HasValue)
			{
				foregroundColor = UiUtil.ToXwtColor(_colorEditor.TextColor.Value);
			}
			else if (_colorEditor.TypeTextColor.HasValue)
			{
				foregroundColor = UiUtil.ToXwtColor(_colorEditor.TypeTextColor.Value);
			}
			else
			{
				foregroundColor = UiUtil.ToXwtColor(_colorEditor.DefaultTextColor);
			}
			// On Mac pure black is raised by one step of 255 in the red channel, so the field
			// never receives exactly Colors.Black.
			if (foregroundColor == Colors.Black && PlatformInfo.IsMac)
			{
				foregroundColor.Red = 0.00392156862745098;
			}
			_nameField.TextColor = foregroundColor;
		}

		/// <summary>
		/// Same precedence as the text color: own background, then the type's, then the style
		/// default.
		/// </summary>
		private void UpdateBackgroundColor()
		{
			if (_colorEditor.BackColor.HasValue)
			{
				_nameField.BackgroundColor = UiUtil.ToXwtColor(_colorEditor.BackColor.Value);
			}
			else if (_colorEditor.TypeBackColor.HasValue)
			{
				_nameField.BackgroundColor = UiUtil.ToXwtColor(_colorEditor.TypeBackColor.Value);
			}
			else
			{
				_nameField.BackgroundColor = UiUtil.ToXwtColor(_colorEditor.DefaultBackColor);
			}
		}

		/// <summary>
		/// The popup may close by itself only when the color editor allows it, no choice popup is
		/// active, no tracked menu is open and the user has not pinned it.
		/// </summary>
		public override bool CanAutoClose
		{
			get
			{
				if (_colorEditor.AllowsClose && ActivePopup == null && !_popupOpen && !IsPinned)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Shows the brain names joined by a separator, or the no-brain text when there are none.
		/// If the joined label is wider than the button, it is replaced by the number of brains
		/// followed by a suffix.
		/// </summary>
		private void UpdateBrainsButton()
		{
			List<string> brainNames = GetBrainNames();
			string str = string.Join(Decode("\u0083\u0096", "Ö\u0011B\u0085½;#"), brainNames);
			if (str == "")
			{
				str = _noBrainText;
			}
			_brainsButton.Label = str;
			if (_brainsButton.Surface.GetPreferredSize(false).Width > ButtonWidth)
			{
				_brainsButton.Label = brainNames.Count.ToString() + Decode("!", "dÑ\u0006Äá<") + _noBrainText;
			}
		}

		/// <summary>
		/// Both this and GetBrainNames query the session separately, each returning the brains the
		/// thought belongs to in the order given by the result.
		/// </summary>
		private List<Guid> GetBrainIds()
		{
			return Enumerable.ToList(Enumerable.Select(_session.GetBrains(_thought.Id, false, true).Data.Items, (Thought brain) => brain.Id));
		}

		private List<string> GetBrainNames()
		{
			return Enumerable.ToList(Enumerable.Select(_session.GetBrains(_thought.Id, false, true).Data.Items, (Thought brain) => brain.DisplayName));
		}

		/// <summary>
		/// Loads the image from the data folder first. On failure it logs and returns with nothing
		/// changed. On success it shows the image at 67 and stores the path on the thought in the
		/// session.
		/// </summary>
		public void SetIconFromFile(string path)
		{
			Image image;
			try
			{
				image = App.Images.LoadFromDataFolder(path, -1, -1);
			}
			catch (Exception)
			{
				_log.Info(LogText.Format(Decode("çÞ®¬³£»\u0081Ì\u0095\u0093nl0t\u007FK\u000BG\u001A#-o?3\r\u001F\u001B\u0018ìîôðø\u0083ËÂ\u0098Ö«¬³¾ÃÉ", "cõ\u0097Ã¹`") + path, Array.Empty<object>()), 785);
				return;
			}
			if (image != null)
			{
				_iconWidget.Image = image.WithBoxSize(IconSize);
				_iconWidget.IsPlaceholder = false;
				_session.SetIcon(_thought.Id, path);
			}
		}

		public string ThoughtName => _thought.Name;

		/// <summary>
		/// Resets the icon on the dialog's copy of the thought and switches the widget to its empty
		/// placeholder look.
		/// </summary>
		public void ClearIcon()
		{
			_thought.Icon = IconReference.Empty;
			_iconWidget.Image = null;
			_iconWidget.IsPlaceholder = true;
		}

		/// <summary>
		/// Looks the type up in the application session's type store by id; returns null when the
		/// thought has no type.
		/// </summary>
		private Thought GetThoughtType()
		{
			if (_thought.TypeId.HasValue)
			{
				return ((BrainSession)AppState.Session).Data.Types.Get(_thought.TypeId.Value);
			}
			return null;
		}

		/// <summary>
		/// Unsubscribes from the session before the base disposal, which also raises Disposed and
		/// so runs OnDisposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_session.Data.Changed -= OnDataChanged;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates a square 24×24 icon button whose tooltip is the localized text for the given
		/// key.
		/// </summary>
		private static IconButton CreateIconButton(string icon, string tooltipKey)
		{
			return new IconButton(icon, (string)null)
			{
				TooltipText = Localization.GetText(tooltipKey, 0, false),
				WidthRequest = ButtonSize,
				HeightRequest = ButtonSize
			};
		}

		private bool DetailsAvailable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Same transform as Decode, used for the icon names, tooltip keys and captions that the
		/// field initializers and BuildContent need.
		/// </summary>
		private static string DecodeAlt(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i = i + 1)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Recomputes the height before toggling the detail widgets, swaps the toggle's icon to
		/// match, and returns focus to the name field, which the toggle click would otherwise keep.
		/// </summary>
		private void UpdateDetailsVisibility()
		{
			UpdateHeight();
			bool showDetails = _showDetails && DetailsAvailable;
			_detailsButton.Image = (showDetails ? UiUtil.GetIcon(DecodeAlt("Ì÷ÃïÆÚ«§þ\u0093»\u0096\u0087\u0087\u0095r'Yz\u007FBI@\u0014\u0003=;\"2\n\u0018\\8òõáâÉÓ\u0084ÁÖØ", "v>`\u0083±U\u0006ÙC\u001B"), true) : UiUtil.GetIcon(DecodeAlt("ÄÿûçÞÒÓ¯æ\u008B³®\u008F\u009F\u009D\u0089/AbwzAX\u001C{53::2\u0010D0\n\réúÐôÕÇ\u009EÇÐ¢", ""), true));
			foreach (Widget widget in _detailWidgets)
			{
				widget.Visible = showDetails;
			}
			_nameField.SetFocus();
		}

		/// <summary>
		/// Height = name field + label field + 18 + base height, plus 48 with details. Example on
		/// Windows or Linux: 30 + 20 + 18 + 72 = 140, or 188 with details shown.
		/// </summary>
		private void UpdateHeight()
		{
			bool showDetails = _showDetails && DetailsAvailable;
			double height = _nameHeight + _labelHeight + 18.0 + BaseHeight;
			if (showDetails)
			{
				height += 48.0;
			}
			base.Height = height;
		}

		/// <summary>
		/// Creates every widget and lays them out in a table. Columns: icon; name and label
		/// (spanning two columns, with the swap button between them); type and brains below them;
		/// and color editor, privacy and more on the right. The table sits in a padded box with the
		/// details toggle underneath. It must run before WireEvents and Refresh.
		/// </summary>
		private void BuildContent(int requiredWidth)
		{
			_iconWidget = new IconWidget(null, ImageWidget.ScaleMode.Fit)
			{
				WidthRequest = IconSize,
				HeightRequest = IconSize
			};
			_iconWidget.SetDragDropTarget(TransferDataType.Text);
			// Any text drag is accepted as a copy, and every drop reports success. The text is
			// applied as an icon only when the command exists and can handle it, and not on
			// Windows.
			_iconWidget.DragOver += delegate(object sender, DragOverEventArgs e)
			{
				e.AllowedAction = DragDropAction.Copy;
			};
			_iconWidget.DragDrop += delegate(object sender, DragEventArgs e)
			{
				e.Success = true;
				SetIconFromUrlCommand command = UiServices.Get<SetIconFromUrlCommand>();
				if (_thought != null && e.Data.HasType(TransferDataType.Text) && command != null && command.CanHandle(e.Data.Text) && !PlatformInfo.IsWindows)
				{
					command.Apply(_thought.Id, e.Data.Text);
				}
			};
			_kindImage = new ThoughtEditDialog.KindImage(ThoughtKind.Normal);
			_kindWidget = new ImageWidget(_kindImage, ImageWidget.ScaleMode.Fit)
			{
				MarginTop = 4.0,
				MarginBottom = 4.0
			};
			_themedWidgets.Add(_kindWidget);
			// Both fields are created read-only when the user lacks edit rights on the thought.
			_nameField = new ThoughtTextField(AutoCorrect.No, true, !CanEdit, true);
			// Raises the font to at least 14, above the 12 floor used by the constructor's
			// shrinking.
			_fontSize = (float)Math.Max(14.0, (double)_fontSize);
			Font font = Font.FromName(_fontName).WithSize(_fontSize);
			_nameField.Font = font;
			// Each height report from a field is stored and the dialog height recomputed, so
			// multi-line names and labels grow the popup.
			_nameField.PreferredHeightChanged += delegate(object sender, PreferredHeightEventArgs e)
			{
				_nameHeight = e.PreferredHeight;
				UpdateHeight();
			};
			_labelField = new ThoughtTextField(AutoCorrect.No, true, !CanEdit, true);
			_labelField.TextChanged += delegate
			{
				UpdateSwapButton();
			};
			_labelField.PreferredHeightChanged += delegate(object sender, PreferredHeightEventArgs e)
			{
				_labelHeight = e.PreferredHeight;
				UpdateHeight();
			};
			_privacyButton.Visible = UiServices.Get<TogglePrivacyCommand>().IsVisible(new CommandContext(CommandOrigin.ThoughtEditDialog));
			_privacyButton.Sensitive = UiServices.Get<TogglePrivacyCommand>().CanExecute(new CommandContext(CommandOrigin.ThoughtEditDialog));
			_privacyButton.HorizontalPlacement = WidgetPlacement.Center;
			_moreButton = CreateIconButton(DecodeAlt("\u0015 *\u0014/\u0005\u0002\u001CWÄâýþèÌÚ\u009FñÒ§ª±¨Ì«\u0085\u0083\u008Aicg5cJD^Q+b#4\u0006", "jLá¨$?W"), DecodeAlt("ù\u00ADª¾¶\u0087Éº\u009D\u0093qlzmpUAEY1>8=,H,\u0017\u000Fëæþä", "s\u00AD¯ì\u0096tyîo\u0013"));
			_moreButton.ShowsMenuArrow = true;
			// The type and brains buttons use 80 percent of the more button's font size.
			Font smallFont = _moreButton.Font.WithSize(_moreButton.Font.Size * 0.8);
			_typeButton = new DropDownButton
			{
				Font = smallFont,
				MinWidth = ButtonWidth,
				WidthRequest = ButtonWidth
			};
			_brainsButton = new DropDownButton
			{
				Font = smallFont,
				MinWidth = ButtonWidth,
				WidthRequest = ButtonWidth
			};
			// Without the full version the type and brains buttons are hidden.
			if (!App.IsFullVersion)
			{
				_brainsButton.Visible = false;
				_typeButton.Visible = false;
				new LinkButton(App.Images.LoadEmbedded(DecodeAlt("\u009Fº¼¢\u0095\u008F\u009C\u0092*OwjKSAE\u0012\n'0?:\u0015C$\tí§àùù", "")), ButtonStyle.Flat)
				{
					MarginBottom = 4.0
				}.Pressed += delegate
				{
					App.ShowUpgrade(null, false);
				};
			}
			Xwt.Label modifiedCaption = new CaptionLabel(Localization.GetText(DecodeAlt("º\u009Bu~u|G\u0007d_Q0+;.1\u001A\0\u0006\u0018öÿûüÓ\u0089ãÚØª¬¸½»", ""), 0, false) + DecodeAlt("\u0002", "WAÀÞ\u0083"))
			{
				WidthRequest = IconSize
			};
			Xwt.Label modifiedValue = new CaptionLabel(DateFormatter.Format(Localization.ToLocalTime(_thought.ModificationDateTime), true));
			Xwt.Label createdCaption = new CaptionLabel(Localization.GetText(DecodeAlt("xY090?:H9\u001C\u0014÷îøãÎ×ÃÃß³¼¦³®Ê¨\u0080\u009C`|jr", ""), 0, false) + DecodeAlt("\u0081", "K\u008Eüä¨í\u0014#"))
			{
				WidthRequest = IconSize
			};
			Xwt.Label createdValue = new CaptionLabel(DateFormatter.Format(Localization.ToLocalTime(_thought.CreationDateTime), true));
			Xwt.Label idCaption = new CaptionLabel(Localization.GetText(DecodeAlt("ýÒÍ¶\u00AD´¿Ï¼\u0087\u0099\u0088bdgJSG_SO0\"7*N.*", "Æ¬&\u0017ìZ.3N¿"), 0, false) + DecodeAlt("Ó", ""))
			{
				WidthRequest = IconSize
			};
			_idLabel = new CaptionLabel(_thought.Id.ToString());
			// Width = required name width + 165, clamped to 535…700. Example: 300 gives 535, 500
			// gives 665, 600 gives 700.
			base.Width = Math.Min(Math.Max(MinDialogWidth, requiredWidth + LayoutExtraWidth), MaxDialogWidth);
			UpdateHeight();
			Table mainTable = new Table();
			_themedWidgets.Add(mainTable);
			// The table arguments are column, row, row span and column span: the icon covers rows
			// 0–3 of the first column and is aligned to the top.
			mainTable.Add(_iconWidget, 0, 0, 4, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Start);
			mainTable.Add(_kindWidget, 0, 3, 1, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			_swapLabelButton.HeightRequest = 12.0;
			// The swap button sits in row 1, between the name row (0) and the label row (2),
			// across the same two columns.
			mainTable.Add(_swapLabelButton, 1, 1, 1, 2, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
			mainTable.Add(_nameField, 1, 0, 1, 2, true, false, WidgetPlacement.Default, WidgetPlacement.Center);
			mainTable.Add(_labelField, 1, 2, 1, 2, true, false, WidgetPlacement.Default, WidgetPlacement.Center);
			mainTable.Add(_typeButton, 1, 3, 1, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			mainTable.Add(_brainsButton, 2, 3, 1, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			mainTable.Add(_colorEditor, 3, 0, 2, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			mainTable.Add(_privacyButton, 3, 2, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
			mainTable.Add(_moreButton, 3, 3, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
			Table table = new Table
			{
				DefaultRowSpacing = 0.0
			};
			_themedWidgets.Add(table);
			table.Add(createdCaption, 0, 0, 1, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			table.Add(modifiedCaption, 0, 1, 1, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			table.Add(idCaption, 0, 2, 1, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			table.Add(createdValue, 1, 0, 1, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			table.Add(modifiedValue, 1, 1, 1, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			table.Add(_idLabel, 1, 2, 1, 1, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			// The detail table occupies row 4 below the buttons, and the info button shares that
			// row on the right. Both are listed as detail widgets so the toggle hides them
			// together.
			mainTable.Add(table, 1, 4, 1, 2, false, false, WidgetPlacement.Default, WidgetPlacement.Default);
			mainTable.Add(_infoButton, 3, 4, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.End);
			_detailWidgets.Add(table);
			_detailWidgets.Add(_infoButton);
			// Mac gets a little extra spacing around the swap button row; the detail rows get
			// none.
			mainTable.SetRowSpacing(1, (double)(PlatformInfo.IsMac ? 2 : 0));
			mainTable.SetRowSpacing(2, (double)(PlatformInfo.IsMac ? 1 : 0));
			mainTable.SetRowSpacing(4, 0.0);
			mainTable.SetRowSpacing(5, 0.0);
			mainTable.SetRowSpacing(6, 0.0);
			HBox hBox = new HBox
			{
				MarginTop = 10.0
			};
			hBox.PackEnd(_detailsButton);
			// Empty labels serve as fixed spacers: 10 above the table and 10 on each side of it.
			Widget widget = new Xwt.Label("")
			{
				HeightRequest = 10.0
			};
			Widget widget2 = new Xwt.Label("")
			{
				WidthRequest = 10.0
			};
			Widget widget3 = new Xwt.Label("")
			{
				WidthRequest = 10.0
			};
			VBox vBox = new VBox
			{
				Spacing = 0.0
			};
			vBox.PackStart(widget);
			HBox hBox2 = new HBox
			{
				Spacing = 0.0
			};
			hBox2.PackStart(widget2);
			hBox2.PackStart(mainTable, true, true);
			hBox2.PackStart(widget3);
			vBox.PackStart(hBox2);
			vBox.PackStart(hBox);
			_themedWidgets.Add(widget);
			_themedWidgets.Add(widget2);
			_themedWidgets.Add(widget3);
			_themedWidgets.Add(hBox);
			base.Content = vBox;
			base.Shown += OnShown;
			_detailsButton.Pressed += delegate
			{
				_showDetails = !_showDetails;
				UpdateDetailsVisibility();
			};
			// Applies the saved details setting to the new layout before the dialog is shown.
			UpdateDetailsVisibility();
		}

		/// <summary>
		/// Themes are applied once the dialog is shown, first to the containers collected during
		/// layout and then to the interactive controls.
		/// </summary>
		private void OnShown(object sender, EventArgs e)
		{
			foreach (Widget widget in _themedWidgets)
			{
				App.Widgets.ApplyTheme(widget, true);
			}
			App.Widgets.ApplyControlTheme(new Widget[] { _nameField, _labelField, _privacyButton, _typeButton, _brainsButton, _moreButton, _detailsButton, _infoButton, _iconWidget });
		}

		/// <summary>
		/// Focus goes to the name field only when it is sensitive.
		/// </summary>
		protected override void FocusInitialWidget()
		{
			if (_nameField.Sensitive)
			{
				_nameField.SetFocus();
			}
		}

		protected override double PointerOffset => -18.0;

		/// <summary>
		/// Places the dialog at the canvas's screen origin plus the thought's origin, shifted by
		/// the platform offsets, and stores twice the thought's width.
		/// </summary>
		public void PlaceNear(PlexView plex, ThoughtBounds thoughtBounds)
		{
			Xwt.Point origin = App.Widgets.GetScreenOrigin(plex.Canvas);
			double x = origin.X + thoughtBounds.Origin.X + OffsetLeft;
			double y = origin.Y + thoughtBounds.Origin.Y + OffsetTop;
			_originWidth = (thoughtBounds.EndPoint.X - thoughtBounds.StartPoint.X) * 2.0;
			base.Location = new Xwt.Point(x, y);
		}
	}
}
