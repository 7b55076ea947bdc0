/*
 * Lets the user edit one thought in place, reading it from the brain controller and writing
 * changes back. The constructor sizes the name font to fit, then builds the widgets, wires events
 * and fills the fields from the thought, in that order. Color, type, tag, icon and access changes
 * go to the brain as soon as they are made, through the controller or desktop commands. Name and
 * label edits are written by SaveChanges when the dialog is disposed, unless Cancel ran first.
 * While the dialog is open, ThoughtsChanged notifications reload the thought and refresh the
 * fields on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Controls;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop.Commands;
using WelreLio.Desktop.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	/// <summary>
	/// Implements CancellableDialog through Cancel, which makes disposal skip writing the name and
	/// label fields.
	/// </summary>
	public class PickThoughtWikiLinkDialog : DialogTools, CancellableDialog
    {
        #region Constants and readonly

        /// <summary>
        /// Static so that the static RenameThought can log through the same logger as the instance
        /// methods.
        /// </summary>
        static readonly ILogger _log = LogManager.GetLogger(Decode("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÐãýìÇÏÚåÎ¬º´ª«\u008F\u0088\u0087¿jk}wx", "æ`oV¹ì\u0084d"));

        /// <summary>
        /// Assigned at the end of the constructor and reset to null in OnDisposed. If two dialogs
        /// are alive it refers to the newer one, and disposing either one clears it.
        /// </summary>
        public static PickThoughtWikiLinkDialog Instance = null;

        /// <summary>
        /// Platform-specific offsets that PositionNear adds to the entry's screen location.
        /// </summary>
        static readonly int _extraX = Constants.IsMac ? -85 : -89;
        static readonly int _extraY = Constants.IsMac ? -16 : -15;
        /// <summary>
        /// Used as both width and height of every button made by CreateIconButton, and as the
        /// default height of KindImage.
        /// </summary>
        const double _AW = 24.0D;
        /// <summary>
        /// Fixed part of the dialog height that UpdateHeight adds to the measured field heights.
        /// </summary>
        static readonly double _EH = Constants.IsMac ? 76 : 72;

        /// <summary>
        /// Width given to the type and tag buttons. UpdateTagsButton also uses it as the limit
        /// above which the tag list is replaced by a count.
        /// </summary>
        static readonly double MinTextFieldWidth = Constants.IsMac ? 170 : 155;

        /// <summary>
        /// Lower bound when the constructor shrinks the font for a long name; BuildLayout later
        /// raises the size to at least 14.
        /// </summary>
        const float MinFontSize = 12f;

        /// <summary>
        /// Badge shown under the icon. A Type thought gets a rounded rectangle, any other
        /// non-Normal kind gets a shape with two cut corners, and each has a short centered text.
        /// </summary>
        class KindImage : DrawingImage
        {
            public EThoughtKind Kind;
            public KindImage(EThoughtKind kind)
            {
                Kind = kind;
            }

            protected override void OnDraw(Context context, Rectangle bounds)
            {
                // A Normal thought draws nothing, so the badge area stays blank.
                if (Kind == EThoughtKind.Normal) return;
                bool isType = Kind == EThoughtKind.Type;

                // Insets by 1.5 on every side so the 0.5-wide outline drawn later stays inside the
                // bounds.
                var rc = bounds;
                rc.X += 1.5;
                rc.Y += 1.5;
                rc.Width -= 3;
                rc.Height -= 3;
                using (var layoutw = new TextLayout())
                {

                    context.SetColor(ThemeColors.KindBadgeColor);
                    layoutw.Text = isType ? Decode("¤\u008E\u008Ec", "A\u0005æÃ\u0099{(¾ ") : Decode("\u0007;\u0006", "\t3\r\n\u008Cé\tl\u0015W,");
                    // Centers the text in the inset rectangle. For example, a 64-wide rectangle
                    // with 20-wide text puts the text 22 in from the left edge.
                    context.DrawTextLayout(layoutw,
                        rc.X + (rc.Width - layoutw.GetSize().Width) / 2,
                        rc.Y + (rc.Height - layoutw.GetSize().Height) / 2);
                }
                if (isType)
                {
                    // The corner radius is 0.6 of the full bounds height, not of the inset height.
                    context.RoundRectangle(rc, bounds.Height * 0.6);
                }
                else
                {
                    // Cuts the top-left and bottom-right corners by 0.4 of the height, so a
                    // 24-high badge loses 9.6 on each cut edge. The path runs clockwise back to
                    // its start.
                    double _chamfer = bounds.Height * 0.4;
                    context.MoveTo(rc.Left, rc.Top + _chamfer);
                    context.LineTo(rc.Left + _chamfer, rc.Top);
                    context.LineTo(rc.Right, rc.Top);
                    context.LineTo(rc.Right, rc.Bottom - _chamfer);
                    context.LineTo(rc.Right - _chamfer, rc.Bottom);
                    context.LineTo(rc.Left, rc.Bottom);
                    context.LineTo(rc.Left, rc.Top + _chamfer);
                    context.ClosePath();
                }

                context.SetLineWidth(0.5);
                context.SetColor(ThemeColors.KindBadgeColor);

                // Strokes the shape path after the text is drawn, so only the outline is painted
                // and the shape is never filled.
                context.Stroke();
            }
            protected override Size GetDefaultSize()
            {
                // Default width is _heightMore (67) and height is _AW (24), which matches the icon
                // column width.
                return new Size(_heightMore, _AW);
            }
        }

        /// <summary>
        /// Framed icon that can add a dashed rounded outline and fade the image, marking the icon
        /// as not used as the thought's shape or as missing.
        /// </summary>
        class IconView : FramedImage
        {
            public bool DrawPlaceholder;

            public IconView(Image image, FramedImage.FrameStyle frameStyle) : base(image, frameStyle)
            {
            }

            protected override void OnDraw(Context context, Rectangle dirtyRect)
            {
                var rc = Bounds;
                // With the placeholder on, the dashed outline goes 1.5 inside the bounds and the
                // image is drawn a further 5 inside that, so the two never overlap.
                if (DrawPlaceholder)
                {
                    rc.X += 1.5;
                    rc.Y += 1.5;
                    rc.Width -= 3;
                    rc.Height -= 3;
                    context.SetColor(ThemeColors.IconPlaceholderColor);
                    context.SetLineDash(0, 4, 4);
                    context.SetLineWidth(1);
                    context.RoundRectangle(rc, 8);
                    context.Stroke();
                    rc.X += 5;
                    rc.Y += 5;
                    rc.Width -= 10;
                    rc.Height -= 10;
                }
                // Sets opacity before DrawImage, so a placeholder icon is drawn at a quarter
                // strength and any other icon at full strength.
                _opacity = DrawPlaceholder ? 0.25D : 1;
                DrawImage(context, rc);
            }
        }


        #endregion

        #region Fields
        readonly BrainController _brain;
        /// <summary>
        /// Replaced with a fresh copy from the brain whenever ThoughtsChanged reports this thought.
        /// </summary>
        Thought _thought;
        /// <summary>
        /// When true, each key release in the name field copies the cleaned name into the label.
        /// Only Type thoughts ever turn it on.
        /// </summary>
        bool _labelFollowsName;
        string _fontName;
        float _fontSize;
        Menu _iconMenu;
        /// <summary>
        /// Set only on Windows while a color, icon or id menu is open, and it blocks CanAutoClose
        /// during that time.
        /// </summary>
        bool _isMenuOpen;
        Menu _colorMenu;
        Menu _idMenu;
        /// <summary>
        /// Set by Cancel; SaveChanges returns at once when it is true.
        /// </summary>
        bool _cancelled;

        /// <summary>
        /// While this is non-null, CanAutoClose returns false.
        /// </summary>
        public ChildDialog ActiveChildDialog;

        Button _typeButton;
        Button _tagsButton;
        TagPickerPopup _tagsPopup;
        TypePickerPopup _typePopup;

        ThoughtTextField _textFieldName;
        ThoughtTextField _textFieldLabel;
        IconView _iconView;
        FramedImage _kindImageView;
        KindImage _kindImage;
        IconButton _colorButton;
        Label _idLabel;
        /// <summary>
        /// Starts from the desktop settings, is flipped by the more button, and is written back to
        /// the settings in OnDisposed.
        /// </summary>
        bool _showDetails;

        /// <summary>
        /// BuildLayout adds this to the measured name width before it clamps the dialog width.
        /// </summary>
        const double _wNameField = 165;
        /// <summary>
        /// Used by BuildLayout as the minimum dialog width, while _hDragWithAlert is used as the
        /// maximum.
        /// </summary>
        const double _hDialogWithAttachment = 535;
        const double _hDragWithAlert = 700;
        const int _margin = 18;
        const int _wDialogMin = 48;
        /// <summary>
        /// Latest heights reported by the two text fields' HeightChanged events; UpdateHeight sums
        /// them. Both are zero until the first event arrives.
        /// </summary>
        double _hNameField, _hLabel;
        /// <summary>
        /// Size of the icon view and the boxed icon image, and the width of the detail caption
        /// labels.
        /// </summary>
        const double _heightMore = 67;
        const double _xDialogOnCommaSeparatorAdded = -8;
        const double _xDrag = 6;

        ColorSwatches _colorsView;
        /// <summary>
        /// Set by PositionNear to twice the width of the laid-out entry.
        /// </summary>
        double _placementWidth;

        public BrainController Brain
        {
            get
            {
                return _brain;
            }
        }

        public bool KeepOpen { get; set; }

        string _noTypeText = Translation.T(Decode("\u0002$57\r\u000E^#\u0016êùôòÕøÝÙÍ¡¹¦°\u0085\u0094À¡\u0085tn", "0É\u00AD\u009E'\u008Bóub"), 0, false);
        string _noTagsText = Translation.T(Decode("\u00160\u0001\u000B\u0001\u0012R×âþíøÎÙäÉ\u00AD¹µ¥ª\u008C\u0089\u0080ÔVhwd", "HqDT+ÞHW\u0090kµ{\u0080"), 0, false);
        /// <summary>
        /// Snapshots of the texts last loaded from the thought. RefreshFromThought overwrites a
        /// field only while its text still equals the snapshot, so a user's edits survive
        /// refreshes, and SaveChanges compares against them to find changes.
        /// </summary>
        string _originalName = "";
        string _originalDisplayName = "";
        string _originalLabel = "";
        /// <summary>
        /// Field initializers build these buttons through the static CreateIconButton, so they
        /// exist before BuildLayout places them and AttachEvents subscribes to them.
        /// </summary>
        IconButton _accessButton = CreateIconButton(Decode("", "É\u0012\u001CØüp7"), Decode("", "Ô\u001EC;G¾h%"));
        IconButton _forgetButton = CreateIconButton(Decode("@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÂÿøÇÂÝ\u009Bþ¶¾¥·±\u0095Ã¼\u0092p~~jf\u0008]Z\\", ":`¿¹Ù}ªq?©"), Decode("ÆàñûñÂ\u0082çÒ®½¨¾©´\u0099\u009D\u0089dz{\u007FxW\u0005zP33!'%", "\u0002\u008Dµ=j·°|ÑF"));
        IconButton _swapButton = CreateIconButton(Decode("", ""), Decode("", ""));
        /// <summary>
        /// OnShown makes these widgets transparent; _detailWidgets below are shown or hidden
        /// together by RefreshDetails.
        /// </summary>
        List<Widget> _layoutWidgets = new List<Widget>();
        List<Widget> _detailWidgets = new List<Widget>();

        FlatButton _buttonMore = new FlatButton(Decode("'\u0012äÊý÷ôÊ\u0085öÜ³¬ºº¬Í£\u009C\u0099gb};^V^EWQ5c\u0015)\u0010\u0006\u00073\u0011òâ½êÏÏ", ""), ButtonStyle.AlwaysBorderless);

        /// <summary>
        /// Widest name, in pixels, the constructor allows before it scales the font down.
        /// </summary>
        double _maxNameWidth = 535;


        #endregion

        public PickThoughtWikiLinkDialog(Widget parent, BrainController brain, Guid thoughtId, bool isActiveThought) : base(parent)
        {
            _brain = brain;
            // The dialog edits a local copy of the thought, and most changes are also sent to the
            // brain through the controller.
            _thought = brain.GetThought(thoughtId).Thought;
            _showDetails = DesktopApp.Settings.ShowThoughtDetails;

            var settings = brain.Data.Settings;

            _colorsView = new ColorSwatches();
            _colorsView.ShowBackground = true;
            // Each swatch callback updates the name field's preview first and then stores the
            // color. The boolean says whether it is the foreground color (true) or the background
            // color (false).
            _colorsView.ForegroundChanged = (color) =>
            {
                _log.Info(LogFormat.Format(Decode("`_5h;>2\u0011\u000C\u001A\r\u00A0áüúò×\u008AÒ×Ó©¿ô¯\u008DÉ\u008BÇ\u0083", ""), new object[] { color }), 122);
                UpdateForeground();
                brain.SetThoughtColor(_thought.Id, color, true);
            };
            _colorsView.BackgroundChanged = (color) =>
            {
                _log.Info(LogFormat.Format(Decode("", ")dæWC%"), new object[] { color }), 127);
                UpdateBackground();
                brain.SetThoughtColor(_thought.Id, color, false);
            };

            var types = brain.GetTypes();
            // Stays null when the thought has no type, and then both default colors below keep the
            // brain's own defaults.
            Thought typeThought = null;
            if (_thought.TypeId.HasValue)
            {
                typeThought = brain.GetThought(_thought.TypeId.Value).Thought;
                types.AddOrUpdate(typeThought);
            }

            // A type's own colors take the place of the brain's defaults only when the type has
            // them set.
            _colorsView.DefaultForeground = settings.Defaults.ForegroundColor;
            if (typeThought != null && typeThought.ForegroundColor.HasValue)
            {
                _colorsView.DefaultForeground = typeThought.ForegroundColor.Value;
            }
            _colorsView.DefaultBackground = settings.Defaults.BackgroundColor;
            if (typeThought != null && typeThought.BackgroundColor.HasValue)
            {
                _colorsView.DefaultBackground = typeThought.BackgroundColor.Value;
            }

            _fontName = settings.NameFontName;
            // The name is drawn 1.2 times larger only when this thought is the window's active
            // thought and the caller also passed isActiveThought.
            _fontSize = BrainWindow.Current.NameFontSize * (_thought.Id == BrainWindow.Current.ActiveThoughtId && isActiveThought ? 1.2f : 1f);

            double nameWidth = MeasureTextWidth(_fontName, _fontSize, _thought.Name);
            // Scales the font so the name fits _maxNameWidth. For example, a name 1070 wide gives
            // a ratio of 0.5, so size 20 becomes 10 and is then clamped to 12. The unscaled width
            // is still passed to BuildLayout.
            if (nameWidth > _maxNameWidth)
            {
                double ratio = _maxNameWidth / nameWidth;
                _fontSize = (float)Math.Max(_fontSize * ratio, MinFontSize);
            }

            // Order matters here: AttachEvents and RefreshFromThought use widgets that BuildLayout
            // creates.
            BuildLayout((int)nameWidth);
            AttachEvents();
            RefreshFromThought();

            // A Type thought whose label equals its display name starts in follow mode, so
            // renaming it also renames the label.
            if (_thought.Kind == EThoughtKind.Type && _thought.DisplayName == _thought.Label)
            {
                _labelFollowsName = true;
            }

            Instance = this;
        }

        /// <summary>
        /// Sums the first four key characters into a seed, wrapping to 16 bits through the char
        /// cast. Each character is then XORed with (seed + 7·i) mod 255, because % binds tighter
        /// than ^. Running it again with the same key gives back the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        double MeasureTextWidth(string fontName, double fontSize, string text)
        {
            Font font = Font.FromName(fontName).WithSize(fontSize);
            // Measures the text's width in the given font and size using a TextLayout.
            return new TextLayout() { Font = font, Text = text }.GetSize().Width;
        }

        /// <summary>
        /// The cleaned name becomes the label. The new name is the old label with anything the
        /// cleaning dropped put in front of it, found by removing every occurrence of the cleaned
        /// text from the raw name. If cleaning leaves nothing, the name becomes just the old label.
        /// </summary>
        public void SwapNameAndLabel()
        {
            string name = _textFieldName.Text;
            string label = _textFieldLabel.Text;
            string cleanName = TextTools.Clean(name);
            string rest = "";
            if (cleanName.Length > 0)
            {
                rest = name.Replace(cleanName, "");
            }
            _textFieldName.Text = rest + label;
            _textFieldLabel.Text = cleanName;
        }

        /// <summary>
        /// True only when both fields still have non-whitespace text after cleaning.
        /// </summary>
        public bool CanSwapNameAndLabel
        {
            get
            {
                string name = _textFieldName.Text;
                string label = _textFieldLabel.Text;
                return TextTools.Clean(name).Trim().Length > 0 && TextTools.Clean(label).Trim().Length > 0;
            }
        }

        public bool IsNameEditing
        {
            get
            {
                return _textFieldName.IsEditing;
            }
        }

        public bool IsLabelEditing
        {
            get
            {
                return _textFieldLabel.IsEditing;
            }
        }

        public bool IsNameSelectionActive
        {
            get
            {
                return _textFieldName.Editor.Selection.IsActive;
            }
        }

        public bool IsLabelSelectionActive
        {
            get
            {
                return _textFieldLabel.Editor.Selection.IsActive;
            }
        }

        /// <summary>
        /// Must run after BuildLayout, because every handler here is attached to a widget that
        /// BuildLayout or a field initializer created.
        /// </summary>
        void AttachEvents()
        {
            AttachTagsButton();
            AttachTypeButton();

            // After the toggle command runs, the button is updated to show the thought's new
            // access state.
            _accessButton.Activated += (sender, e) =>
            {
                DesktopUi.Get<ToggleAccessCommand>().Execute(new CommandContext(CommandSource.ThoughtDialog));
                UpdateAccessButton();
            };
            _forgetButton.Activated += (sender, e) =>
            {
                DesktopUi.Get<ForgetThoughtCommand>().Execute(new CommandContext(CommandSource.ThoughtDialog));
            };
            _swapButton.Activated += (sender, e) =>
            {
                DesktopUi.Get<SwapNameAndLabelCommand>().Execute(new CommandContext(CommandSource.ThoughtDialog));
            };

            _textFieldName.KeyReleased += (sender, e) =>
            {
                // In follow mode the label is rewritten on every key release. Otherwise a Type
                // thought goes back into follow mode as soon as the cleaned name matches the label
                // again.
                if (_labelFollowsName)
                {
                    _textFieldLabel.Text = TextTools.Clean(_textFieldName.Text);
                    return;
                }
                if (_thought.Kind == EThoughtKind.Type && TextTools.Clean(_textFieldName.Text) == _textFieldLabel.Text)
                {
                    _labelFollowsName = true;
                }
            };
            _textFieldName.SetMaxLength(1024);
            // Enter closes the dialog; disposal runs OnDisposed, which saves the fields.
            _textFieldName.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Dispose();
                }
            };

            // For Type thoughts, follow mode is decided on each key press: on only while the label
            // equals the cleaned name, so typing a different label stops the name being copied
            // into it. The check still runs after Enter starts disposal.
            _textFieldLabel.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Dispose();
                }
                if (_thought.Kind == EThoughtKind.Type)
                {
                    if (_textFieldLabel.Text == TextTools.Clean(_textFieldName.Text))
                    {
                        _labelFollowsName = true;
                        return;
                    }
                    _labelFollowsName = false;
                }
            };
            _textFieldLabel.SetMaxLength(1024);

            // Only on Windows does the button stay pressed and the dialog stay open until the
            // menu's Closed event fires.
            _colorButton.Activated += (sender, e) =>
            {
                _colorMenu = DesktopUi.ShowColorMenu(_colorButton);
                if (Constants.IsWindows)
                {
                    _colorButton.IsPressed = true;
                    _isMenuOpen = true;
                    _colorMenu.Closed += (s, args) =>
                    {
                        _colorButton.IsPressed = false;
                        _isMenuOpen = false;
                    };
                }
            };

            // Both press and release open the icon menu, and each marks the event as handled.
            _iconView.ButtonPressed += IconView_ButtonEvent;
            _iconView.ButtonReleased += IconView_ButtonEvent;

            _idLabel.ButtonReleased += (sender, e) =>
            {
                _idMenu = DesktopUi.ShowIdMenu(_idLabel);
                if (Constants.IsWindows)
                {
                    _isMenuOpen = true;
                    _idMenu.Closed += (s, args) =>
                    {
                        _isMenuOpen = false;
                    };
                }
            };

            // Removed again in Dispose(bool) so the brain does not keep calling into a closed
            // dialog.
            _brain.Data.ThoughtsChanged += Brain_ThoughtsChanged;
            Disposed += OnDisposed;
        }

        void IconView_ButtonEvent(object sender, ButtonEventArgs e)
        {
            e.Handled = true;
            _iconMenu = DesktopUi.ShowIconMenu(_iconView);
            if (Constants.IsWindows)
            {
                _isMenuOpen = true;
                _iconMenu.Closed += (s, args) =>
                {
                    _isMenuOpen = false;
                };
            }
        }

        public void Cancel()
        {
            _cancelled = true;
        }

        /// <summary>
        /// Puts the current thought into the active brain's cache first, because GetTypeThought
        /// reads the type from that cache.
        /// </summary>
        void RefreshFromThought()
        {
            BrainWindow.ActiveBrain.Data.ThoughtCache.AddOrUpdate(_thought);
            Thought typeThought = GetTypeThought();

            // Reloads the name only if the user has not changed it since the last load, then
            // selects it all. Null names and display names are kept as empty strings in the
            // snapshots.
            if (_originalName == _textFieldName.Text)
            {
                _textFieldName.Text = _thought.Name;
                _textFieldName.SelectAll();
                _originalName = _thought.Name ?? "";
                _originalDisplayName = _thought.DisplayName ?? "";
            }
            // The label follows the same rule as the name: it is only replaced while its text
            // still equals the last loaded label.
            if (_originalLabel == _textFieldLabel.Text)
            {
                _textFieldLabel.Text = _thought.Label;
                _originalLabel = _thought.Label ?? "";
            }
            UpdateSwapButton();

            // The label placeholder shows the type's display name if there is one; otherwise it
            // shows a generic text, or a tag-specific text for Tag thoughts.
            if (!string.IsNullOrEmpty(typeThought?.DisplayName))
            {
                _textFieldLabel.PlaceholderText = typeThought?.DisplayName;
            }
            else
            {
                _textFieldLabel.PlaceholderText = Translation.T(Decode("7\u0013àäàñ³ðÃÝÌ§¯º\u0085®\u008C\u009A\u0094\u008Atnkf2oKS]S", ""), 0, false);
                if (_thought.Kind == EThoughtKind.Tag)
                {
                    _textFieldLabel.PlaceholderText = Translation.T(Decode("\u008B¿¼\u0088\u0084\u0095×U``czL_bK/7+'(\n\u000F\u0002V+çêÕùÀÛÕÁ×¤¸ºµ\u008F", "\u009Eª\u0015q¢¿>Q"), 0, false);
                }
            }

            Image icon = null;
            // The icon source picks the loader. A load that throws is logged and leaves icon null,
            // so the placeholder is shown.
            if (!_thought.Icon.IsEmpty)
            {
                try
                {
                    if (_thought.Icon.Source == IconSource.File)
                    {
                        icon = DesktopApp.Images.LoadFile(_thought.Icon.Path, -1, -1);
                    }
                    else if (_thought.Icon.Source == IconSource.Resource)
                    {
                        icon = DesktopApp.Images.LoadResource(_thought.Icon.Path);
                    }
                    else if (_thought.Icon.Source == IconSource.Stock)
                    {
                        icon = DesktopApp.Images.LoadStock(_thought.Icon.Path, null);
                    }
                }
                catch (Exception)
                {
                    _log.Warn(LogFormat.Format(Decode("¶\u0082al`cwJB\u0013M)!#3}\u0010\u0019\u000B\u0010îà®áó\u0083ÆÞÙÛæ¤¹º\u0085\u008CÐÕ\u00856p6", "QQÌ\u00840\u008DB#"), new object[] { _thought.Icon.Path }), 405);
                }
            }
            if (icon != null)
            {
                // Boxes the image to the smaller of 67 and its shorter side, so a 200×50 image is
                // boxed to 50 and a 30×30 image stays at 30. The view itself stays 67 square.
                _iconView.Image = icon.WithBoxSize(Math.Min(_heightMore, Math.Min(icon.Width, icon.Height)));
                _iconView.WidthRequest = _iconView.HeightRequest = _heightMore;
                // A loaded icon is faded behind the dashed placeholder unless the thought's shape
                // is Icon.
                _iconView.DrawPlaceholder = !(_thought.Appearance.Shape == ThoughtShape.Icon);
            }
            else
            {
                _iconView.Image = null;
                _iconView.DrawPlaceholder = true;
            }

            // The swatches show the thought's custom colors; the type colors are updated only when
            // the thought has a type.
            _colorsView.Foreground = _thought.CustomForegroundColor;
            _colorsView.Background = _thought.CustomBackgroundColor;
            if (typeThought != null)
            {
                _colorsView.TypeForeground = typeThought.ForegroundColor;
                _colorsView.TypeBackground = typeThought.BackgroundColor;
            }
            UpdateNameColors();
            _colorsView.UpdateSwatches();

            UpdateTagsButton();
            if (typeThought != null)
            {
                _typeButton.Label = typeThought.DisplayName;
            }
            else
            {
                _typeButton.Label = _noTypeText;
            }
            UpdateAccessButton();

            // Without edit permission the colors, icon, tags and type are all disabled; the type
            // button is also disabled for Tag thoughts.
            bool canEdit = CanEdit;
            _colorsView.Sensitive = canEdit;
            _iconView.Sensitive = canEdit;
            _tagsButton.Sensitive = canEdit;
            _typeButton.Sensitive = canEdit && _thought.Kind != EThoughtKind.Tag;
            _kindImage.Kind = _thought.Kind;
        }

        bool CanEdit
        {
            get
            {
                return _brain.HasPermission(Permission.Edit, _thought.Id);
            }
        }

        /// <summary>
        /// The swap button is enabled only while the label has non-whitespace text after cleaning.
        /// </summary>
        void UpdateSwapButton()
        {
            _swapButton.Sensitive = TextTools.Clean(_textFieldLabel.Text).Trim().Length > 0;
        }

        /// <summary>
        /// An ACType of 1 shows one icon and tooltip, and any other value shows the other pair.
        /// </summary>
        void UpdateAccessButton()
        {
            if (_thought.ACType == 1)
            {
                _accessButton.Icon = UiTools.GetIcon(Decode("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085ûÔ¡\u00A0«¦ò¡\u009F\u0085\u008Coi};LQCGYK#c$5\u0005", ""), true);
                _accessButton.TooltipText = Translation.T(Decode("", "$ç£²ÉH\u0017!Ä"), 0, false);
                return;
            }
            _accessButton.Icon = UiTools.GetIcon(Decode("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕGobskI]\u001Ar/(72-K.\u0006\u000Eõçáå³êÄÆé²®¸´¨\u0086Ä\u0081\u0096g", "\u000BÆ?²ÁþÌAã\u0087"), true);
            _accessButton.TooltipText = Translation.T(Decode("Uq~JBS\u0015\u0016!?\"9\r\u0018#\u0008îøêäéÍÎÁ\u0097\u0090²¬¹µ\u0080", ",;ÓÕ,"), 0, false);
        }

        void AttachTypeButton()
        {
            // A click while the type popup is open does nothing, so no second popup is stacked on
            // it.
            _typeButton.Clicked += (sender, e) =>
            {
                if (_typePopup != null && _typePopup.IsOpen)
                    return;

                ShowTypePopup();
            };
        }

        /// <summary>
        /// Closes both popups first, so at most one is open. The new popup is anchored to the type
        /// button's screen bounds widened to 300, and the current type id is passed in.
        /// </summary>
        public void ShowTypePopup()
        {
            ClosePopups();
            Rectangle rc = WidgetGeometry.GetScreenBounds(_typeButton);
            rc.Width = 300;
            _typePopup = new TypePickerPopup(Content, rc, _typeButton.ParentWindow, _brain, _thought.TypeId, true, true, Translation.T(Decode("\u001A\u000C\r\u001F\u0015æ¦ÛþòÑÌÚÍ\u0090µ¡¥¹\u0091\u009E\u0098\u009Ds)OfoJM_lF6(", ""), 0, false));
            _typePopup.CancelAction = () =>
            {
                _typePopup.Dispose();
            };
            _typePopup.ResultChosen += (sender, e) =>
            {
                // Only results with a nonzero count reach OnTypeChosen.
                if (e.Count > 0)
                {
                    OnTypeChosen(_typePopup, e.Result);
                }
            };
        }

        /// <summary>
        /// Updates the local copy and the brain together. When setting a type, Single needs exactly
        /// one type with that id in GetTypes and throws otherwise. When clearing, the type colors
        /// are reset so the swatches and name fall back to the defaults.
        /// </summary>
        void SetType(Guid? typeId)
        {
            _thought.TypeId = typeId;
            if (typeId.HasValue)
            {
                _brain.SetThoughtType(_thought.Id, typeId.Value);
                Thought typeThought = _brain.GetTypes().Items.Single(x => x.Id == typeId.Value);
                _colorsView.TypeForeground = typeThought.ForegroundColor;
                _colorsView.TypeBackground = typeThought.BackgroundColor;
            }
            else
            {
                _typeButton.Label = _noTypeText;
                _brain.ClearThoughtType(_thought.Id);
                _colorsView.TypeForeground = null;
                _colorsView.TypeBackground = null;
            }
            OnThoughtColorsChanged();
        }

        /// <summary>
        /// A checked existing result is the current type, so choosing it clears the type, and an
        /// unchecked one sets it. Create with blank search text shows a message and keeps the popup
        /// open. Otherwise it creates the type and assigns it, or logs a failure. None clears the
        /// type. In every case except the blank create, the popup is disposed.
        /// </summary>
        void OnTypeChosen(PickerPopup popup, PickerResult result)
        {
            bool disposePopup = true;
            if (result.Kind == PickerResultKind.Existing)
            {
                if (!result.IsChecked)
                {
                    SetType(result.Thought.Id);
                }
                else
                {
                    SetType(null);
                }
            }
            else if (result.Kind == PickerResultKind.Create)
            {
                if (popup.SearchText.Trim().Length == 0)
                {
                    disposePopup = false;
                    popup.ShowMessage(Translation.T(Decode("", "N74=i;Ü\u007FV\u00ADºÒìµ8»"), 0, false), true);
                }
                else
                {
                    CreatedThought created = ThoughtCreation.CreateType(_brain, _thought.Id, popup.SearchText);
                    if (created.Succeeded())
                    {
                        SetType(created.Id);
                    }
                    else
                    {
                        _log.Error(LogFormat.Format(Decode("ÞþÏÁÑßâ½¿÷½\u0097\u0089\u0092\u008Eg)d\u007FqPK[Na<6&8D\u0010B\u0004", "ùK\u000BHö\u0015)Ø-"), new object[] { popup.SearchText }), 530);
                    }
                }
            }
            else if (result.Kind == PickerResultKind.None)
            {
                SetType(null);
            }

            if (disposePopup && popup != null)
            {
                popup.Dispose();
            }
        }

        /// <summary>
        /// Refreshes the cache and swatches from the thought's colors, then repaints the name field
        /// to match.
        /// </summary>
        void OnThoughtColorsChanged()
        {
            BrainWindow.ActiveBrain.Data.ThoughtCache.AddOrUpdate(_thought);
            _colorsView.Foreground = _thought.ForegroundColor;
            _colorsView.Background = _thought.BackgroundColor;
            _colorsView.UpdateSwatches();
            UpdateNameColors();
        }

        void AttachTagsButton()
        {
            _tagsButton.Clicked += (sender, e) =>
            {
                // Like the type button, a click is ignored while the tag popup is open.
                if (_tagsPopup != null && _tagsPopup.IsOpen)
                    return;

                ShowTagsPopup();
            };
        }

        public void ShowTagsPopup()
        {
            ClosePopups();
            Rectangle rc = WidgetGeometry.GetScreenBounds(_tagsButton);
            rc.Width = 300;
            // The thought's current tag ids are passed to the popup.
            _tagsPopup = new TagPickerPopup(Content, rc, _tagsButton.ParentWindow, _brain, GetTagIds(), true, true, Translation.T(Decode("¶\u0090`d`q3pC]L'/:\u0005.\u000C\u001A\u0014\n\u000BïèçµãÚÃÞÙ«\u0098²½\u0092", "FÜñÝ\u0017¥\u0005p"), 0, false));
            _tagsPopup.CancelAction = () =>
            {
                _tagsPopup.Dispose();
            };
            _tagsPopup.ResultChosen += (sender, e) =>
            {
                if (e.Count > 0)
                {
                    OnTagChosen(_tagsPopup, e.Result);
                }
            };
        }

        /// <summary>
        /// Hides and disposes each popup that is not already disposed, then nulls the field so the
        /// next click opens a fresh one.
        /// </summary>
        void ClosePopups()
        {
            if (_tagsPopup != null)
            {
                if (!_tagsPopup.IsDisposed)
                {
                    _tagsPopup.Hide();
                    _tagsPopup.Dispose();
                }
                _tagsPopup = null;
            }
            if (_typePopup != null)
            {
                if (!_typePopup.IsDisposed)
                {
                    _typePopup.Hide();
                    _typePopup.Dispose();
                }
                _typePopup = null;
            }
        }

        /// <summary>
        /// A checked existing tag is already on the thought, so choosing it removes the tag, and an
        /// unchecked one adds it. Create with blank search text shows a message; otherwise the tag
        /// is created, and the popup is disposed and reopened so it is built from tag ids fetched
        /// again.
        /// </summary>
        void OnTagChosen(PickerPopup popup, PickerResult result)
        {
            if (result.Kind == PickerResultKind.Existing && result.Thought != null)
            {
                if (result.IsChecked)
                {
                    _brain.RemoveTag(_thought.Id, result.Thought.Id);
                    return;
                }
                _brain.AddTag(_thought.Id, result.Thought.Id);
                return;
            }
            if (result.Kind == PickerResultKind.Create)
            {
                if (popup.SearchText.Trim().Length == 0)
                {
                    popup.ShowMessage(Translation.T(Decode("ÑÆÙÂÙØ£ã\u0091µ\u0096\u008C\u0082¶°g`q", ""), 0, false), true);
                    return;
                }
                ThoughtCreation.CreateTag(_brain, _thought.Id, popup.SearchText, (tagId) => { });
                popup.Dispose();
                ShowTagsPopup();
            }
        }

        /// <summary>
        /// Disposes any menus that were opened, saves the fields, stores the details setting,
        /// clears Instance and removes the window's highlight.
        /// </summary>
        void OnDisposed(object sender, EventArgs e)
        {
            if (_iconMenu != null)
            {
                _iconMenu.Dispose();
            }
            if (_colorMenu != null)
            {
                _colorMenu.Dispose();
            }
            if (_idMenu != null)
            {
                _idMenu.Dispose();
            }
            SaveChanges();
            DesktopApp.Settings.ShowThoughtDetails = _showDetails;

            Instance = null;
            if (BrainWindow.Current != null)
            {
                BrainWindow.Current.SetHighlight((ThoughtLayout.Highlight)null);
            }
        }

        void Brain_ThoughtsChanged(object sender, ThoughtsChangedEventArgs e)
        {
            // FirstOrDefault returns the default ThoughtChange when no entry names this thought,
            // and the comparison with default skips that case.
            ThoughtChange change = e.Changes.Thoughts.FirstOrDefault(x => x.ThoughtId == _thought.Id);
            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
            {
                if (change.IsDeleted)
                {
                    Dispose();
                    return;
                }
                ThoughtResult result = _brain.GetThought(_thought.Id);
                _thought = result.Thought;
                // A thought that became forgotten closes the dialog unless the brain is showing
                // forgotten thoughts.
                if (_thought.ForgottenDateTime.HasValue && !_brain.ShowForgotten)
                {
                    Dispose();
                    return;
                }
                // The refresh is sent to the UI thread through Application.Invoke, because it
                // updates widgets.
                Application.Invoke(() => RefreshFromThought(), true);
            }
        }

        /// <summary>
        /// Splits both lists on commas and trims each item, then returns the non-empty items of
        /// newList missing from oldList, keeping duplicates. For example, old "Apple, Pear" and new
        /// "Apple, Plum" give ["Plum"].
        /// </summary>
        static List<string> GetAddedItems(string oldList, string newList)
        {
            List<string> oldItems = oldList.Split(new char[] { ',' }).Select(x => x.Trim()).ToList();
            List<string> newItems = newList.Split(new char[] { ',' }).Select(x => x.Trim()).ToList();
            List<string> added = new List<string>();
            foreach (string item in newItems)
            {
                if (item.Length > 0 && !oldItems.Contains(item))
                {
                    added.Add(item);
                }
            }
            return added;
        }

        /// <summary>
        /// Same comparison with the two lists swapped, so it returns the items of oldList missing
        /// from newList.
        /// </summary>
        static List<string> GetRemovedItems(string oldList, string newList)
        {
            return GetAddedItems(newList, oldList);
        }

        void SaveChanges()
        {
            if (_cancelled)
            {
                return;
            }
            // An emptied name, with edit permission, on any thought but the home thought forgets
            // the thought, or deletes it if it was already forgotten. Both paths return before the
            // label is checked.
            if (_textFieldName.Text.Trim().Length == 0 && CanEdit && _brain.BrainInfo.HomeThoughtId != _thought.Id)
            {
                if (!_thought.ForgottenDateTime.HasValue)
                {
                    _brain.ForgetThoughts(new List<Guid>() { _thought.Id });
                    return;
                }
                _brain.DeleteThoughts(new List<Guid>() { _thought.Id });
                return;
            }
            // Renames only when the text changed and is not blank. The trimmed name is stored,
            // while the untrimmed original is passed along for history.
            if (_originalName != _textFieldName.Text && _textFieldName.Text.Trim().Length > 0)
            {
                RenameThought(_brain, _thought.Id, _thought.Kind, _textFieldName.Text.Trim(), _originalName, _originalDisplayName);
            }
            if (_originalLabel != _textFieldLabel.Text)
            {
                // A thought with no label and a blank label field is left alone, so no empty label
                // is created.
                if (_thought.Label == null && _textFieldLabel.Text.Trim().Length == 0)
                {
                    return;
                }
                _log.Info(LogFormat.Format(Decode("", "°vÆÖ\u008Ag\u0096»"), new object[] { _textFieldLabel.Text }), 686);
                _brain.SetThoughtLabel(_textFieldLabel.Text, _thought.Id);
            }
        }

        /// <summary>
        /// Records history if enabled, then renames. For Normal thoughts with replace-on-rename
        /// enabled, it compares the old display name with the cleaned new name as comma lists. Only
        /// when exactly one item was removed and one added, as in "Apple, Pear" to "Apple, Plum",
        /// does it count where the removed item appears.
        /// </summary>
        public static void RenameThought(BrainController brain, Guid thoughtId, EThoughtKind kind, string newName, string oldName, string oldDisplayName)
        {
            List<string> removed;
            List<string> added;
            int count;
            _log.Info(LogFormat.Format(Decode("Ytl?RE[N%!$w0\u0004\u0001\u0016Zõçµ¶æ\u0094Ö", "¤½q6ÑÖ"), new object[] { newName }), 692);
            if (DesktopApp.Settings.RecordHistory)
            {
                HistoryRecorder.Instance?.Record(thoughtId, HistoryEntry.EntryKind.Renamed, oldName, newName);
            }
            brain.RenameThought(newName, thoughtId);
            if (DesktopApp.Settings.OfferReplaceOnRename && kind == EThoughtKind.Normal)
            {
                added = GetAddedItems(oldDisplayName, TextTools.Clean(newName));
                removed = GetRemovedItems(oldDisplayName, TextTools.Clean(newName));
                if (added.Count == 1 && removed.Count == 1)
                {
                    count = brain.CountOccurrences(thoughtId, TextTools.Clean(removed[0]));
                    if (count > 0)
                    {
                        // The question is asked in a later UI callback, so the rename is done
                        // before the user answers. The replacement runs only if the answer matches
                        // the confirming option.
                        UiTools.RunLater(0, () =>
                        {
                            string answer = DesktopApp.Messages.Ask(
                                Translation.T(Decode("", "°ò\u0001¶Ý"), 0, false),
                                Translation.T(Decode("k_\\($5w4\u000F\u0001\0\u001BëþÁêðÖÈÆÏ«¬£ù\u008C\u0080\u0082\u0092\u0097g[u{\u007FQIWn)':15\u0010\u0018", "FFÇÚ\u0001\u0013x×à7Õjú"), 1, new string[] { removed[0], count.ToString(Decode("d\u0001", "rqÛj\u0017¾\u008F")) }),
                                new string[] { Translation.T(Decode("\u000E893\t\nZ/êæåðöÑüÁÕ±\u00AD½¢´\u0081\u0098Ü«dfn{x", "d=dD-^Fõ\u0082\u0094"), 0, false), Translation.T(Decode("", "\u008B\u0083Üùe8°"), 0, false) });
                            if (answer == Translation.T(Decode("õÑÞª¢³õ¶\u0081\u009F\u0082\u0099nyDiMYUEJ,) t3\r\u0001\u0017\u0010á", "¶\u0005¿6\u0005VTI"), 0, false))
                            {
                                _log.Info(LogFormat.Format(Decode("", "ò¬Êr\u0090\u00A0Ü"), new object[] { count.ToString(Decode("\u008E÷", "")) }), 711);
                                brain.ReplaceInThoughts(thoughtId, TextTools.Clean(removed[0]), TextTools.Clean(added[0]));
                            }
                            return false;
                        });
                    }
                }
            }
        }

        void UpdateNameColors()
        {
            UpdateForeground();
            UpdateBackground();
        }

        /// <summary>
        /// Chooses the custom foreground first, then the type's foreground, then the default.
        /// </summary>
        void UpdateForeground()
        {
            Color color;
            if (_colorsView.Foreground.HasValue)
            {
                color = UiTools.ToXwtColor(_colorsView.Foreground.Value);
            }
            else if (_colorsView.TypeForeground.HasValue)
            {
                color = UiTools.ToXwtColor(_colorsView.TypeForeground.Value);
            }
            else
            {
                color = UiTools.ToXwtColor(_colorsView.DefaultForeground);
            }
            // On Mac, pure black gets a red channel of 1/255, so the value passed to the field is
            // no longer exactly black.
            if (color == Colors.Black && Constants.IsMac)
            {
                color.Red = 0.00392156862745098;
            }
            _textFieldName.TextColor = color;
        }

        /// <summary>
        /// Uses the same order of choices as UpdateForeground: custom, then type, then default.
        /// </summary>
        void UpdateBackground()
        {
            if (_colorsView.Background.HasValue)
            {
                _textFieldName.BackgroundColor = UiTools.ToXwtColor(_colorsView.Background.Value);
                return;
            }
            if (_colorsView.TypeBackground.HasValue)
            {
                _textFieldName.BackgroundColor = UiTools.ToXwtColor(_colorsView.TypeBackground.Value);
                return;
            }
            _textFieldName.BackgroundColor = UiTools.ToXwtColor(_colorsView.DefaultBackground);
        }

        /// <summary>
        /// Auto-close is allowed only when the color picker is closed, no child dialog is active,
        /// no tracked menu is open and KeepOpen is false.
        /// </summary>
        public override bool CanAutoClose
        {
            get
            {
                return _colorsView.IsPickerClosed && ActiveChildDialog == null && !_isMenuOpen && !KeepOpen;
            }
        }

        /// <summary>
        /// Shows the tag names joined by a separator, or the no-tags text if there are none. If the
        /// label is wider than MinTextFieldWidth, it becomes the count, a separator and the no-tags
        /// text; for example, five tags show as 5 followed by that text.
        /// </summary>
        void UpdateTagsButton()
        {
            List<string> names = GetTagNames();
            string text = string.Join(Decode("µ\u0080", ""), names);
            if (text == "")
            {
                text = _noTagsText;
            }
            _tagsButton.Label = text;
            if (_tagsButton.Surface.GetPreferredSize(false).Width > MinTextFieldWidth)
            {
                _tagsButton.Label = names.Count.ToString() + Decode("ñ", "ÁÃæeyä\n\u0084Ó\u0003ud") + _noTagsText;
            }
        }

        /// <summary>
        /// Each call asks the brain for the thought's tags again; the list is not stored.
        /// </summary>
        List<Guid> GetTagIds()
        {
            return _brain.GetTags(_thought.Id, false, true).Data.Tags.Select(x => x.Id).ToList();
        }

        List<string> GetTagNames()
        {
            return _brain.GetTags(_thought.Id, false, true).Data.Tags.Select(x => x.DisplayName).ToList();
        }

        /// <summary>
        /// A file that fails to load is logged and nothing changes. A loaded image is shown boxed
        /// to 67 without the placeholder, and the path is saved to the thought.
        /// </summary>
        public void SetIcon(string path)
        {
            Image image;
            try
            {
                image = DesktopApp.Images.LoadFile(path, -1, -1);
            }
            catch (Exception)
            {
                _log.Info(LogFormat.Format(Decode("6\t\u001F\u001Fâüêò½ÂÂÞÜà¤¯»û\u0097Ê\u0093\u009D n`|hJK]QE#)t:\u0011I\u0019\u001A\u001Fâé²º", "GXyL") + path, Array.Empty<object>()), 803);
                return;
            }

            if (image != null)
            {
                _iconView.Image = image.WithBoxSize(_heightMore);
                _iconView.DrawPlaceholder = false;
                _brain.SetThoughtIcon(_thought.Id, path);
            }
        }

        public string ThoughtName
        {
            get
            {
                return _thought.Name;
            }
        }

        /// <summary>
        /// Changes only the local copy of the thought and the view.
        /// </summary>
        public void ClearIcon()
        {
            _thought.Icon = ThoughtIcons.None;

            _iconView.Image = null;

            _iconView.DrawPlaceholder = true;
        }

        /// <summary>
        /// Looks the type up in the active brain's cache rather than asking the controller, so the
        /// cache must already hold it.
        /// </summary>
        Thought GetTypeThought()
        {
            if (_thought.TypeId.HasValue)
            {
                return BrainWindow.ActiveBrain.Data.ThoughtCache.Find(_thought.TypeId.Value);
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes before the base disposal.
            _brain.Data.ThoughtsChanged -= Brain_ThoughtsChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Static so that field initializers can call it. Every button it makes is _AW (24) square,
        /// with its tooltip translated from the given key.
        /// </summary>
        static IconButton CreateIconButton(string text, string tooltipKey)
        {
            return new IconButton(text, null)
            {
                TooltipText = Translation.T(tooltipKey, 0, false),
                WidthRequest = _AW,
                HeightRequest = _AW
            };
        }

        bool CanShowDetails
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Recomputes the height, switches the more-button icon, shows or hides the detail widgets,
        /// and puts focus back on the name field.
        /// </summary>
        void RefreshDetails()
        {
            UpdateHeight();
            bool visible = _showDetails && CanShowDetails;
            _buttonMore.Icon = visible
                ? UiTools.GetIcon(Decode("\u0016!5\u0015,\u0004\u0005\u001DTÅíüýéËÛ\u009Cð\u00AD¦©°¯Í¨\u0084\u008Cth`f2bXCWH\u0013=z+\u000C\u000E", "úµMDF\u0006"), true)
                : UiTools.GetIcon(Decode("", "Úq?\u008Ea5V\u009D5z"), true);

            foreach (Widget ww in _detailWidgets)
            {
                ww.Visible = visible;
            }

            _textFieldName.SetFocus();
        }

        /// <summary>
        /// Example: on Mac, name height 30 and label height 20 give 30 + 20 + 18 + 76 = 144, or 192
        /// once the 48 for details is added.
        /// </summary>
        void UpdateHeight()
        {
            bool visible = _showDetails && CanShowDetails;
            double calculatedDynamicHeight = _hNameField + _hLabel + _margin + _EH;
            if (visible)
            {
                calculatedDynamicHeight += _wDialogMin;
            }
            Height = calculatedDynamicHeight;
        }

        /// <summary>
        /// Creates every widget the other methods use. It needs _thought and _fontName already set,
        /// since it checks permissions and builds the name font from them.
        /// </summary>
        void BuildLayout(int nameWidth)
        {
            _iconView = new IconView(null, FramedImage.FrameStyle.Rounded) { WidthRequest = _heightMore, HeightRequest = _heightMore };
            _iconView.SetDragDropTarget(TransferDataType.Text);
            _iconView.DragOver += (sender, e) =>
            {
                e.AllowedAction = DragDropAction.Copy;
            };
            // A dropped text is handled only when not on Windows and when the icon drop handler
            // exists and accepts it. The drop reports success in every case.
            _iconView.DragDrop += (sender, e) =>
            {
                e.Success = true;
                var h = DesktopUi.Get<IconDropHandler>();
                if (_thought != null && e.Data.HasType(TransferDataType.Text) && h != null && h.CanHandle(e.Data.Text) && !Constants.IsWindows)
                {
                    h.Handle(_thought.Id, e.Data.Text);
                }
            };

            _kindImage = new KindImage(EThoughtKind.Normal);
            _kindImageView = new FramedImage(_kindImage, FramedImage.FrameStyle.Rounded) { MarginTop = 4, MarginBottom = 4 };
            _layoutWidgets.Add(_kindImageView);

            _textFieldName = new ThoughtTextField(EditType.AlwaysEditable, true, !CanEdit, true);
            // Raises the name font to at least 14. This comes after the constructor's shrink, so a
            // long name cannot go below 14.
            _fontSize = (float)Math.Max(14f, _fontSize);
            Font font = Font.FromName(_fontName).WithSize(_fontSize);
            _textFieldName.Font = font;
            // Each change in field height is stored and the dialog is resized from it.
            _textFieldName.HeightChanged += (sender, e) =>
            {
                _hNameField = e.Height;
                UpdateHeight();
            };

            _textFieldLabel = new ThoughtTextField(EditType.AlwaysEditable, true, !CanEdit, true);
            _textFieldLabel.TextChanged += (sender, e) =>
            {
                UpdateSwapButton();
            };
            _textFieldLabel.HeightChanged += (sender, e) =>
            {
                _hLabel = e.Height;
                UpdateHeight();
            };

            // Whether the access button is visible or enabled is decided once here by the toggle
            // command, not rechecked later.
            _accessButton.Visible = DesktopUi.Get<ToggleAccessCommand>().IsVisible(new CommandContext(CommandSource.ThoughtDialog));
            _accessButton.Sensitive = DesktopUi.Get<ToggleAccessCommand>().IsEnabled(new CommandContext(CommandSource.ThoughtDialog));
            _accessButton.HorizontalPlacement = WidgetPlacement.Center;

            _colorButton = CreateIconButton(Decode("sFP~1+86q\"\u0008\u0007\u0010öæà¹×ÈÍÔß²æ\u008D£©\u0090\u0084\u009C\u008A/IlbtKE\u001CI. ", "`ù\u0089CH£\"@"), Decode("¨\u009A\u009Bnfw9JMCF])<\u001F$2\u0014\u000E\0\réâý»ÝÀÞØ×Ñµ", ""));
            _colorButton.HasMenu = true;

            Font smallFont = _colorButton.Font.WithSize(_colorButton.Font.Size * 0.8);

            _typeButton = new TextButton()
            {
                Font = smallFont,
                MinWidth = MinTextFieldWidth,
                WidthRequest = MinTextFieldWidth
            };
            _tagsButton = new TextButton()
            {
                Font = smallFont,
                MinWidth = MinTextFieldWidth,
                WidthRequest = MinTextFieldWidth
            };

            // Without a license the tag and type buttons are hidden.
            if (!DesktopApp.IsLicensed)
            {
                _tagsButton.Visible = false;
                _typeButton.Visible = false;
                var upgradeButton = new FlatButton(DesktopApp.Images.LoadResource(Decode("\u00ADimMd|ME\u001C}%4%!3\u0013D8\u0015\u001EáèçµòÛß\u0099Î««", "")), ButtonStyle.Flat) { MarginBottom = 4 };
                upgradeButton.Activated += (sender, e) => DesktopApp.ShowUpgrade(null, false);
            }

            Label captionModified = new CaptionLabel(Translation.T(Decode("\u0087´«¬\u0087\u008A\u0091ÕWb~mxNYdI-95%*\u000C\t\0TÌçëÿûÍÎÖ", "ª\u0082c:§©\u0099"), 0, false) + Decode("\u0005", "")) { WidthRequest = _heightMore };
            Label valueModified = new CaptionLabel(DateFormat.FormatDateTime(Translation.ToDisplayTime(_thought.ModificationDateTime), true));
            Label captionCreated = new CaptionLabel(Translation.T(Decode("´d{|wzA\u0005fQ/2)=(3\u0018\u001E\u0008\u001AôùýþÑ\u0087óÅÛ¤¸¶¾", "&U-Q4ÃW\u0006+"), 0, false) + Decode("í", "")) { WidthRequest = _heightMore };
            Label valueCreated = new CaptionLabel(DateFormat.FormatDateTime(Translation.ToDisplayTime(_thought.CreationDateTime), true));
            Label captionId = new CaptionLabel(Translation.T(Decode("´d{|wzA\u0005fQ/2)=(3\u0018\u001E\u0008\u001AôùýþÑ\u0087ùó", ""), 0, false) + Decode("Í", "(1x&")) { WidthRequest = _heightMore };
            _idLabel = new CaptionLabel(_thought.Id.ToString());

            // Clamps nameWidth + 165 into the range 535 to 700. Widths 300, 450 and 600 give 535,
            // 615 and 700.
            Width = Math.Min(Math.Max(_hDialogWithAttachment, nameWidth + _wNameField), _hDragWithAlert);
            UpdateHeight();

            Table tableBasics = new Table();
            _layoutWidgets.Add(tableBasics);

            // Table.Add takes column, row, row span and column span. The icon fills column 0
            // across rows 0 to 3, and the kind badge sits below it in row 3.
            tableBasics.Add(_iconView, 0, 0, 4, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Start);
            tableBasics.Add(_kindImageView, 0, 3);
            _swapButton.HeightRequest = 12;
            tableBasics.Add(_swapButton, 1, 1, 1, 2, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            tableBasics.Add(_textFieldName, 1, 0, 1, 2, true, false, WidgetPlacement.Fill, WidgetPlacement.Center);
            tableBasics.Add(_textFieldLabel, 1, 2, 1, 2, true, false, WidgetPlacement.Fill, WidgetPlacement.Center);
            tableBasics.Add(_typeButton, 1, 3);
            tableBasics.Add(_tagsButton, 2, 3);
            tableBasics.Add(_colorsView, 3, 0, 2, 1);
            tableBasics.Add(_accessButton, 3, 2, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            tableBasics.Add(_colorButton, 3, 3, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

            Table tableInfos = new Table() { DefaultRowSpacing = 0 };
            _layoutWidgets.Add(tableInfos);

            tableInfos.Add(captionCreated, 0, 0);
            tableInfos.Add(captionModified, 0, 1);
            tableInfos.Add(captionId, 0, 2);
            tableInfos.Add(valueCreated, 1, 0);
            tableInfos.Add(valueModified, 1, 1);
            tableInfos.Add(_idLabel, 1, 2);

            // The detail grid and forget button go in row 4, and both are listed as detail widgets
            // so the more button can hide them.
            tableBasics.Add(tableInfos, 1, 4, 1, 2);
            tableBasics.Add(_forgetButton, 3, 4, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.End);
            _detailWidgets.Add(tableInfos);
            _detailWidgets.Add(_forgetButton);

            // Row spacings differ by platform; rows 4 to 6 have no spacing.
            tableBasics.SetRowSpacing(1, Constants.IsMac ? 2 : 0);
            tableBasics.SetRowSpacing(2, Constants.IsMac ? 1 : 0);
            tableBasics.SetRowSpacing(4, 0d);
            tableBasics.SetRowSpacing(5, 0d);
            tableBasics.SetRowSpacing(6, 0d);

            // The empty labels are 10-pixel spacers above and beside the table; the more button is
            // packed at the right end.
            HBox hboxMore = new HBox() { MarginTop = 10 };
            hboxMore.PackEnd(_buttonMore);
            Widget vw = new Label("") { HeightRequest = 10 };
            Widget vwx = new Label("") { WidthRequest = 10 };
            Widget vf3 = new Label("") { WidthRequest = 10 };

            VBox superContainer = new VBox() { Spacing = 0 };
            superContainer.PackStart(vw);
            HBox hbox2 = new HBox() { Spacing = 0 };
            hbox2.PackStart(vwx);
            hbox2.PackStart(tableBasics, true, true);
            hbox2.PackStart(vf3);

            superContainer.PackStart(hbox2);
            superContainer.PackStart(hboxMore);
            _layoutWidgets.Add(vw);
            _layoutWidgets.Add(vwx);
            _layoutWidgets.Add(vf3);
            _layoutWidgets.Add(hboxMore);
            Content = superContainer;

            Shown += OnShown;
            _buttonMore.Activated += (sender, e) =>
            {
                _showDetails = !_showDetails;
                RefreshDetails();
            };

            // Applies the saved details state once the layout is complete.
            RefreshDetails();
        }

        /// <summary>
        /// Sets transparent backgrounds and turns off focus rings once the dialog is shown, not
        /// while it is being built.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            foreach (Widget w in _layoutWidgets)
            {
                DesktopApp.Ui.SetTransparentBackground(w, true);
            }

            DesktopApp.Ui.DisableFocusRing(new Widget[] { _textFieldName, _textFieldLabel, _accessButton, _typeButton, _tagsButton,
                _colorButton, _buttonMore, _forgetButton, _iconView });
        }

        protected override void FocusFirstField()
        {
            // Focus moves to the name field only when it is sensitive.
            if (_textFieldName.Sensitive)
            {
                _textFieldName.SetFocus();
            }
        }

        protected override double VerticalOffset
        {
            get
            {
                return -18;
            }
        }

        /// <summary>
        /// Converts the view origin to screen coordinates and adds the entry's location and the
        /// platform offsets. For example, origin (100, 200) and entry location (40, 60) on Mac
        /// place the dialog at (55, 244).
        /// </summary>
        public void PositionNear(BrainView view, ThoughtLayout.Entry entry)
        {
            Point origin = DesktopApp.Ui.ToScreen(view.Origin);
            double x = origin.X + entry.Location.X + _extraX;
            double y = origin.Y + entry.Location.Y + _extraY;
            _placementWidth = (entry.BottomRight.X - entry.TopLeft.X) * 2f;
            Location = new Point(x, y);
        }
    }
}
