/*
 * Shows and edits the properties of one thought in a popup: its name, label, icon, colors, type
 * and tags, plus its creation time, modification time and id. The constructor reads the thought
 * from the brain and derives a font size from the name's measured width. It then builds the widget
 * tree, attaches handlers and fills the widgets in that order, because each step uses fields the
 * step before it set. Colors, type, tags and icons are sent to the brain as soon as they are
 * picked. Name and label are written only when the popup is disposed, through OnDisposed and
 * SaveChanges, unless Cancel was called first. Store change events reload the widgets, or close
 * the popup when the thought is deleted or hidden as forgotten.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Layout;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Collections;
using WelreLio.Core.Operations;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Panels;
using WelreLio.Drawing;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.Desktop
{
    public class ThoughtPropertiesPopup : PopupDialog, CancellableDialog
    {
        private BrainClient _brain;
        private Thought _thought;
        /// <summary>
        /// When true, every key release in the name entry copies the cleaned name into the label
        /// entry. It is set only for thoughts of kind Type whose label matches their name, and only
        /// the label's key handler turns it off.
        /// </summary>
        private bool _mirrorNameToLabel;
        private string _fontName;
        private float _fontSize;
        private Menu _iconMenu;
        /// <summary>
        /// Set only on Mac while a menu opened from this popup is showing, and cleared by that
        /// menu's Closed event; while it is set, CanCloseOnFocusLost returns false.
        /// </summary>
        private bool _menuOpen;
        private Menu _moreMenu;
        private Menu _idMenu;
        /// <summary>
        /// Set by Cancel; SaveChanges returns at once when it is true, so name and label edits are
        /// dropped on close.
        /// </summary>
        private bool _skipSave;
        private const float MinFontSize = 12f;
        public ChildDialog ActiveChildDialog;
        private Button _typeButton;
        private Button _tagsButton;
        private TagPickerPopup _tagPicker;
        private TypePickerPopup _typePicker;
        private ThoughtTextEntry _nameEntry;
        private ThoughtTextEntry _labelEntry;
        private IconImageView _iconView;
        private ScaledImageView _kindView;
        private KindBadgeImage _kindImage;
        private IconButton _moreButton;
        private Label _idLabel;
        /// <summary>
        /// Whether the details block (dates, id, history button) is visible. It starts from the app
        /// settings and is written back to them in OnDisposed.
        /// </summary>
        private bool _showDetails;
        /// <summary>
        /// BuildLayout sets the popup width to the measured name width plus ExtraWidth, held
        /// between MinimumWidth and MaximumWidth: a 300 wide name gives 465, raised to 535; 450
        /// gives 615; 600 gives 765, cut to 700.
        /// </summary>
        private const double ExtraWidth = 165d;
        private const double MinimumWidth = 535d;
        private const double MaximumWidth = 700d;
        /// <summary>
        /// UpdateHeight adds the same values, 18 and 48, as literals rather than reading these
        /// constants.
        /// </summary>
        private const int VerticalPadding = 18;
        private const int DetailsHeight = 48;
        /// <summary>
        /// Last heights reported by the name and label entries' HeightChanged events; UpdateHeight
        /// sums them into the popup height.
        /// </summary>
        private double _nameHeight;
        private double _labelHeight;
        private const double IconSize = 67d;
        private const double ButtonSize = 24d;
        private const double EdgeOffset = -8d;
        private const double EdgeSpacing = 6d;
        private ThoughtColorPicker _colorPicker;
        /// <summary>
        /// Set by PlaceAt to twice the width of the thought's layout box.
        /// </summary>
        private double _anchorWidth;
        public Thought Thought
        {
            get
            {
                return _thought;
            }
        }
        /// <summary>
        /// Fallback captions: the type button shows _typeCaption when the thought has no type, and
        /// the tags button shows _tagsCaption when it has no tags or when the joined tag names are
        /// too wide.
        /// </summary>
        private string _typeCaption = Strings.Get(Decode("", ""), 0, false);
        private string _tagsCaption = Strings.Get(Decode("\u0004./93\u0004D%\u0010\u0010óêüïòÛßÇÛ·¸º¿\u0092Æ»\u0097\u009Av", "¥hOâ¸\u0004Ûòl\u0011"), 0, false);
        /// <summary>
        /// Name, display name and label as they were when first loaded. LoadThought only overwrites
        /// an entry that still equals its original, and SaveChanges compares against them to decide
        /// what to write.
        /// </summary>
        private string _originalName = "";
        private string _originalDisplayName = "";
        private string _originalLabel = "";
        /// <summary>
        /// Built in field initializers through the static CreateIconButton, so these buttons
        /// already exist when BuildLayout places them and WireEvents attaches handlers.
        /// </summary>
        private IconButton _accessButton = CreateIconButton(DecodeText("", ",\u0015}!\u0096å"), DecodeText("", "*²«Ï>»ãEÂ\u0081â¥ GÉ\u000C9"));
        private IconButton _historyButton = CreateIconButton(DecodeText("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v\u001D\u0013\u0019\0\u0014ìú¾ß÷ÖØÜÈ¸æ¿¸º", "³\u007F#`"), DecodeText("", "3&¬Og\u008Eâ\u001Ce"));
        private IconButton _labelButton = CreateIconButton(DecodeText("þÙÝý´¬½µÌ\u00AD\u0095\u0084\u0095rbd5kDQP[6b\0*\r\u0001\u001B\u0002\u0018ö¥ÁéÌÎÚÁÙ±\u0099¦¹¯°\u0088\u0086Õsdv", ""), DecodeText("\u0084®¯¹³\u0084Ä¥\u0090ori}hsX^HZ49=>\u0011G#\0\u0017ñïûÔÀÅÊ÷Ó\u00A0\u0087³»\u0085\u008B", ""));
        /// <summary>
        /// _themedWidgets get the theme applied in OnShown; _detailWidgets have their visibility
        /// switched by UpdateDetails.
        /// </summary>
        private List<Widget> _themedWidgets = new List<Widget>();
        private List<Widget> _detailWidgets = new List<Widget>();
        private ImageButton _detailsToggle = new ImageButton(DecodeText("àÓ§\u008B¢¶·\u008BÂ·\u009Fqbdxn\u000Be^[&-<x\u001F\u0011\u001F\u0006\u0016îô\u00A0ÔîÑÅÆüÐ±£ú«\u008C\u008E", "å©×MtS=¦ñªü]"), ButtonStyle.AlwaysBorderless);
        /// <summary>
        /// A name measured wider than this at the starting font size makes the constructor shrink
        /// the font in proportion.
        /// </summary>
        private double _maxNameWidth = 535d;
        /// <summary>
        /// Horizontal shift of the popup's pointer arrow, which the base class reads.
        /// </summary>
        protected override double ArrowOffset
        {
            get
            {
                return -18d;
            }
        }
        /// <summary>
        /// The isActiveThought flag only affects the font size: the name is drawn 1.2 times larger
        /// when it is also the active plex's active thought.
        /// </summary>
        public ThoughtPropertiesPopup(Widget parent, BrainClient brain, Guid thoughtId, bool isActiveThought) : base(parent)
        {
            _brain = brain;
            _thought = brain.GetThought(thoughtId).Thought;
            _showDetails = DesktopApp.Settings.ShowThoughtDetails;
            BrainSettings settings = brain.Store.Settings;
            _colorPicker = new ThoughtColorPicker();
            _colorPicker.AllowDefault = true;
            // Both color callbacks repaint the name entry first and then store the color; the
            // final argument is true for foreground and false for background.
            _colorPicker.ForegroundChanged = (color) =>
            {
                _logger.Debug(LogFormat.Format(Decode("", ""), color), 122);
                ApplyForeground();
                brain.SetThoughtColor(((BrainEntity)_thought).Id, color, true);
            };
            _colorPicker.BackgroundChanged = (color) =>
            {
                _logger.Debug(LogFormat.Format(Decode("", ""), color), 127);
                ApplyBackground();
                brain.SetThoughtColor(((BrainEntity)_thought).Id, color, false);
            };
            // When the thought has a type, that type is fetched and added to the collection
            // returned by GetTypes.
            ThoughtTypeCollection types = brain.GetTypes();
            Thought type = null;
            if (_thought.TypeId.HasValue)
            {
                type = brain.GetThought(_thought.TypeId.Value).Thought;
                ((IEntityCollection<Thought>)types).Add(type);
            }
            // The picker's default colors come from the brain settings, and a color set on the
            // thought's type replaces each one.
            _colorPicker.DefaultForeground = settings.Defaults.ForegroundColor;
            if (type != null)
            {
                if (type.ForegroundColor.HasValue)
                {
                    _colorPicker.DefaultForeground = type.ForegroundColor.Value;
                }
            }
            _colorPicker.DefaultBackground = settings.Defaults.BackgroundColor;
            if (type != null)
            {
                if (type.BackgroundColor.HasValue)
                {
                    _colorPicker.DefaultBackground = type.BackgroundColor.Value;
                }
            }
            _fontName = settings.FontName;
            // Example: a plex font size of 20 becomes 24 when this thought is the plex's active
            // thought and isActiveThought is true, and stays 20 otherwise.
            _fontSize = Workspace.ActivePlex.ThoughtFontSize * (((BrainEntity)_thought).Id == Workspace.ActivePlex.ActiveThoughtId & isActiveThought ? 1.2f : 1f);
            // The name is measured at the starting size. If the width is over 535, the size is
            // scaled by 535 / width, with a floor of 12: a 700 wide name at 20 becomes 20 × 0.764
            // ≈ 15.3.
            double nameWidth = MeasureTextWidth(_fontName, _fontSize, _thought.Name);
            if (nameWidth > _maxNameWidth)
            {
                double scale = _maxNameWidth / nameWidth;
                _fontSize = (float)Math.Max(_fontSize * scale, MinFontSize);
            }
            // BuildLayout receives the width measured before shrinking, so the popup width follows
            // the unshrunk name. BuildLayout also raises the font size to at least 14, so the
            // floor of 12 never takes effect.
            BuildLayout((int)nameWidth);
            WireEvents();
            LoadThought();
            // A Type thought whose display name already equals its label starts in mirror mode, so
            // editing the name keeps the label in step.
            if (_thought.Kind == ThoughtKind.Type && _thought.DisplayName == _thought.Label)
            {
                _mirrorNameToLabel = true;
            }
            // Published through the static Current until OnDisposed clears it.
            Current = this;
        }
        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the first four
        /// characters of key, so each position gets a different mask. Running it again with the
        /// same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Lays the text out in a TextLayout and returns its width. The font family is taken from
        /// the _fontName field; the fontName parameter is not read.
        /// </summary>
        private double MeasureTextWidth(string fontName, double size, string text)
        {
            Font font = Font.FromName(_fontName).WithSize(size);
            return new TextLayout
            {
                Font = font, Text = text
            }.GetSize().Width;
        }
        /// <summary>
        /// Moves the cleaned form of the name into the label entry. The name entry becomes whatever
        /// of the raw name is not that cleaned text, followed by the old label. When cleaning
        /// yields nothing, the name entry is left holding only the old label.
        /// </summary>
        public void SplitLabelFromName()
        {
            string text = _nameEntry.Text;
            string text2 = _labelEntry.Text;
            string text3 = TextCleaner.Clean(text);
            string text4 = "";
            if (text3.Length > 0)
            {
                text4 = text.Replace(text3, "");
            }
            _nameEntry.Text = text4 + text2;
            _labelEntry.Text = text3;
        }
        /// <summary>
        /// True only when both entries still have visible characters after cleaning and trimming.
        /// </summary>
        public bool HasNameAndLabel
        {
            get
            {
                string text = _nameEntry.Text;
                string value = _labelEntry.Text;
                return TextCleaner.Clean(text).Trim().Length > 0 && TextCleaner.Clean(value).Trim().Length > 0;
            }
        }
        /// <summary>
        /// While true, CanCloseOnFocusLost returns false, so the popup stays open when it loses
        /// focus.
        /// </summary>
        public bool KeepOpen
        {
            get;
            set;
        }
        public bool NameHasFocus
        {
            get
            {
                return _nameEntry.HasFocus;
            }
        }
        public bool LabelHasFocus
        {
            get
            {
                return _labelEntry.HasFocus;
            }
        }
        /// <summary>
        /// These report on the entries' current editor selections and are read by code outside this
        /// class.
        /// </summary>
        public bool NameSelectionEmpty
        {
            get
            {
                return _nameEntry.Editor.Selection.IsEmpty;
            }
        }
        public bool LabelSelectionEmpty
        {
            get
            {
                return _labelEntry.Editor.Selection.IsEmpty;
            }
        }
        /// <summary>
        /// Runs once from the constructor after BuildLayout, because every widget it subscribes to
        /// is created there.
        /// </summary>
        private void WireEvents()
        {
            WireTagsButton();
            WireTypeButton();
            // Opening or closing the sharing panel refreshes the access icon right away from the
            // thought's ACType.
            _accessButton.Activated += (object sender, EventArgs e) =>
            {
                UiServices.Get<SharingPanel>().Toggle(new PanelRequest(PanelOrigin.ThoughtProperties));
                UpdateAccessButton();
            };
            _historyButton.Activated += (object sender, EventArgs e) =>
            {
                UiServices.Get<HistoryPanel>().Toggle(new PanelRequest(PanelOrigin.ThoughtProperties));
            };
            _labelButton.Activated += (object sender, EventArgs e) =>
            {
                UiServices.Get<LabelFormatPanel>().Toggle(new PanelRequest(PanelOrigin.ThoughtProperties));
            };
            // In mirror mode each key release copies the cleaned name into the label. Otherwise a
            // Type thought whose cleaned name now equals its label switches mirror mode on. This
            // handler never switches it off.
            _nameEntry.KeyReleased += (object sender, KeyEventArgs e) =>
            {
                if (_mirrorNameToLabel)
                {
                    _labelEntry.Text = TextCleaner.Clean(_nameEntry.Text);
                    return;
                }
                if (_thought.Kind == ThoughtKind.Type && TextCleaner.Clean(_nameEntry.Text) == _labelEntry.Text)
                {
                    _mirrorNameToLabel = true;
                }
            };
            // Both entries accept at most 1024 characters.
            _nameEntry.SetMaxLength(1024);
            // Return or keypad Enter disposes the popup. Disposal runs OnDisposed and so
            // SaveChanges, so Enter commits the edits.
            _nameEntry.KeyPressed += (object sender, KeyEventArgs e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Dispose();
                }
            };
            // Besides closing on Enter, each key press on a Type thought sets mirror mode from
            // whether the label equals the cleaned name, which lets the user leave mirror mode by
            // typing a different label.
            _labelEntry.KeyPressed += (object sender, KeyEventArgs e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Dispose();
                }
                if (_thought.Kind == ThoughtKind.Type)
                {
                    if (_labelEntry.Text == TextCleaner.Clean(_nameEntry.Text))
                    {
                        _mirrorNameToLabel = true;
                        return;
                    }
                    _mirrorNameToLabel = false;
                }
            };
            _labelEntry.SetMaxLength(1024);
            // On Mac only, the more button is shown pressed and _menuOpen is held true until the
            // menu's Closed event, so the popup does not close on focus loss while the menu is up.
            _moreButton.Activated += (object sender, EventArgs e) =>
            {
                _moreMenu = UiServices.ShowMoreMenu(_moreButton);
                if (Platform.IsMac)
                {
                    _moreButton.IsActive = true;
                    _menuOpen = true;
                    _moreMenu.Closed += (menuSender, menuArgs) =>
                    {
                        _moreButton.IsActive = false;
                        _menuOpen = false;
                    };
                }
            };
            // Both press and release are routed to the same handler, which marks the event handled
            // and opens the icon menu.
            _iconView.ButtonPressed += OnIconViewButton;
            _iconView.ButtonReleased += OnIconViewButton;
            _idLabel.ButtonReleased += (object sender, ButtonEventArgs e) =>
            {
                _idMenu = UiServices.ShowIdMenu(_idLabel);
                if (Platform.IsMac)
                {
                    _menuOpen = true;
                    _idMenu.Closed += (menuSender, menuArgs) =>
                    {
                        _menuOpen = false;
                    };
                }
            };
            // Unsubscribed in Dispose(bool). OnDisposed does the menu cleanup and the final save.
            _brain.Store.Changed += OnStoreChanged;
            Disposed += OnDisposed;
        }
        /// <summary>
        /// On Mac it also holds _menuOpen true until the menu closes, like the other menus.
        /// </summary>
        private void OnIconViewButton(object sender, ButtonEventArgs e)
        {
            e.Handled = true;
            _iconMenu = UiServices.ShowIconMenu(_iconView);
            if (Platform.IsMac)
            {
                _menuOpen = true;
                _iconMenu.Closed += (menuSender, menuArgs) =>
                {
                    _menuOpen = false;
                };
            }
        }
        /// <summary>
        /// Stops only the name and label save on close. Colors, type, tags and icon changes were
        /// already sent to the brain.
        /// </summary>
        public void Cancel()
        {
            _skipSave = true;
        }
        /// <summary>
        /// Called by the constructor and, on the UI thread, after each store change that touches
        /// this thought. It copies the thought's state into every widget.
        /// </summary>
        private void LoadThought()
        {
            ((IEntityCollection<Thought>)Workspace.CurrentBrain.Store.Types).Add(_thought);
            Thought type = GetThoughtType();
            // An entry is refilled only while its text still equals the last loaded value, so a
            // reload after a store change does not overwrite what the user is typing. On the first
            // call the original is empty, so an empty entry is filled.
            if (_originalName == _nameEntry.Text)
            {
                _nameEntry.Text = _thought.Name;
                _nameEntry.MoveCursorToEnd();
                _originalName = (_thought.Name ?? "");
                _originalDisplayName = (_thought.DisplayName ?? "");
            }
            if (_originalLabel == _labelEntry.Text)
            {
                _labelEntry.Text = _thought.Label;
                _originalLabel = (_thought.Label ?? "");
            }
            UpdateLabelButton();
            // The label placeholder shows the type's display name when it has one; otherwise a
            // generic text, replaced by another text for thoughts of kind Tag.
            if (!string.IsNullOrEmpty(type?.DisplayName))
            {
                _labelEntry.Placeholder = type?.DisplayName;
            }
            else
            {
                _labelEntry.Placeholder = Strings.Get(Decode("MyvrJK\u001Dn)':15\u0010;\0\u0016ðâüáõÆÙ\u009FôÞ¤¨¸", "H\u0006þ»\u0019K"), 0, false);
                if (_thought.Kind == ThoughtKind.Tag)
                {
                    _labelEntry.Placeholder = Strings.Get(Decode("", "*·\u008D\u00187Í:ô¢n"), 0, false);
                }
            }
            Image image = null;
            // Loads from a file, a resource or a URL, depending on the icon's source. A load error
            // is logged as a warning, and the view then falls back to the empty framed state.
            if (!_thought.Icon.IsEmpty)
            {
                try
                {
                    if (_thought.Icon.Source == IconSourceType.File)
                    {
                        image = DesktopApp.Images.LoadFromFile(_thought.Icon.Location, -1, -1);
                    }
                    else if (_thought.Icon.Source == IconSourceType.Resource)
                    {
                        image = DesktopApp.Images.FromResource(_thought.Icon.Location);
                    }
                    else if (_thought.Icon.Source == IconSourceType.Url)
                    {
                        image = DesktopApp.Images.FromUrl(_thought.Icon.Location, null);
                    }
                }
                catch (Exception)
                {
                    _logger.Warn(LogFormat.Format(Decode("Uo}@\\GS.&o!5\r\u0007\u0017Yôõ÷üòÄ\u008AÅ×\u009Fª¢µ¿Â\u0080\u009D\u0096\u0099c-6`\u0012T\u0012", "_jÌyéömÎ\u0011v<(ª\u0007"), _thought.Icon.Location), 405);
                }
            }
            if (image != null)
            {
                // The box is min(67, min(width, height)): a 200×100 image is fitted to 67, and a
                // 40×50 image to 40, so small images are not enlarged. Custom appearance images
                // are shown without the dashed frame.
                _iconView.Image = image.WithBoxSize(Math.Min(IconSize, Math.Min(image.Width, image.Height)));
                _iconView.WidthRequest = _iconView.HeightRequest = IconSize;
                _iconView.ShowFrame = (_thought.Appearance.ImageKind != AppearanceImageKind.Custom);
            }
            else
            {
                _iconView.Image = null;
                _iconView.ShowFrame = true;
            }
            // The picker gets the thought's own colors and, when there is a type, the type's
            // colors. ApplyColors then resolves which one the name entry shows.
            _colorPicker.ThoughtForeground = _thought.OwnForegroundColor;
            _colorPicker.ThoughtBackground = _thought.OwnBackgroundColor;
            if (type != null)
            {
                _colorPicker.TypeForeground = type.ForegroundColor;
                _colorPicker.TypeBackground = type.BackgroundColor;
            }
            ApplyColors();
            _colorPicker.Refresh();
            UpdateTagsButton();
            if (type != null)
            {
                _typeButton.Label = type.DisplayName;
            }
            else
            {
                _typeButton.Label = _typeCaption;
            }
            UpdateAccessButton();
            // Without edit rights the color picker, icon, tags and type controls are disabled. The
            // type button is also disabled for thoughts of kind Tag.
            bool flag = CanEdit;
            _colorPicker.Sensitive = flag;
            _iconView.Sensitive = flag;
            _tagsButton.Sensitive = flag;
            _typeButton.Sensitive = (flag && _thought.Kind != ThoughtKind.Tag);
            _kindImage.Kind = _thought.Kind;
        }
        /// <summary>
        /// Asked of the brain on every read and never cached, so permission changes show up on the
        /// next reload or save.
        /// </summary>
        private bool CanEdit => _brain.HasPermission(AccessRight.Edit, ((BrainEntity)_thought).Id);
        /// <summary>
        /// Enabled only while the cleaned label has visible text; the label entry's TextChanged
        /// event calls this again after every edit.
        /// </summary>
        private void UpdateLabelButton()
        {
            _labelButton.Sensitive = (TextCleaner.Clean(_labelEntry.Text).Trim().Length > 0);
        }
        /// <summary>
        /// An ACType of 1 gets one icon and tooltip; every other value gets the other pair.
        /// </summary>
        private void UpdateAccessButton()
        {
            if (_thought.ACType == 1)
            {
                _accessButton.Icon = UiHelper.LoadIcon(Decode("ËÎÈöÉ£\u00A0¾ù\u009A\u0080\u009F\u0098\u008Emy>^sDKVIo\n:\")\u000B\u0005\u0001WÐõçãý×Ï\u009FÈÑ¡", "Ø9å§\u0016±\t/"), true);
                _accessButton.TooltipText = Strings.Get(Decode("", "é\u001BØ1Ùs_\u0086ü°"), 0, false);
                return;
            }
            _accessButton.Icon = UiHelper.LoadIcon(Decode("i,.\u0010+\u0001\u000E\0[8æùúìðÖ\u0083ýÖ£®µ¤ð§\u0099\u0087\u008Emgc9PJXcH(>.\"8J\u001B\u001C\u001E", ";\u009B\u0011Uèk\""), true);
            _accessButton.TooltipText = Strings.Get(Decode("", "\u0001_7\u008F"), 0, false);
        }
        /// <summary>
        /// A click opens a new picker unless an existing picker reports SuppressReopen.
        /// </summary>
        private void WireTypeButton()
        {
            _typeButton.Clicked += (object sender, EventArgs e) =>
            {
                if (_typePicker == null || !_typePicker.SuppressReopen)
                {
                    ShowTypePicker();
                }
            };
        }
        /// <summary>
        /// ClosePickers runs first, so at most one type or tag picker is open. The picker is
        /// anchored under the type button, 300 wide, and is given the current TypeId.
        /// </summary>
        public void ShowTypePicker()
        {
            ClosePickers();
            Rectangle bounds = WidgetGeometry.GetScreenBounds(_typeButton);
            bounds.Width = 300.0;
            _typePicker = new TypePickerPopup(Content, bounds, ((Widget)_typeButton).ParentWindow, _brain, _thought.TypeId, true, true, Strings.Get(Decode("\u00151>\n\u0002\u0013UÖáÿâùÍØãÈ®¸ª¤©\u008D\u008E\u0081×@{|\u007FzJ\u007FKI%", ""), 0, false));
            _typePicker.OnCancel = (Action)delegate
            {
                _typePicker.Dispose();
            };
            // Only events with at least one chosen item reach OnTypeChosen.
            _typePicker.ItemChosen += delegate(object sender, PickerChosenEventArgs e)
            {
                if (e.ChosenCount > 0)
                {
                    OnTypeChosen(_typePicker, e.Item);
                }
            };
        }
        /// <summary>
        /// A non-null id is stored on the thought and sent to the brain, and its colors come from
        /// the single matching entry in GetTypes; Single throws unless exactly one type has that
        /// id. A null id resets the button caption, clears the type in the brain and removes the
        /// type colors from the picker.
        /// </summary>
        private void SetType(Guid? typeId)
        {
            _thought.TypeId = typeId;
            if (typeId.HasValue)
            {
                _brain.SetThoughtType(((BrainEntity)_thought).Id, typeId.Value);
                Thought type = (from candidate in ((IEntityCollection<Thought>)_brain.GetTypes()).GetAll()
                                where ((BrainEntity)candidate).Id == typeId.Value
                                select candidate).Single();
                _colorPicker.TypeForeground = type.ForegroundColor;
                _colorPicker.TypeBackground = type.BackgroundColor;
            }
            else
            {
                _typeButton.Label = _typeCaption;
                _brain.ClearThoughtType(((BrainEntity)_thought).Id);
                ThoughtColorPicker picker = _colorPicker;
                BrainColor? color;
                color = null;
                picker.TypeForeground = color;
                ThoughtColorPicker picker2 = _colorPicker;
                color = null;
                picker2.TypeBackground = color;
            }
            RefreshColors();
        }
        /// <summary>
        /// Picking the already selected type clears it, and picking any other existing type sets
        /// it. CreateNew with blank search text shows a message and leaves the picker open.
        /// Otherwise a type named by the search text is created and assigned, and a failure is only
        /// logged. None clears the type.
        /// </summary>
        private void OnTypeChosen(ThoughtPickerPopup picker, PickerItem item)
        {
            bool flag = true;
            if (item.ItemType == PickerItemType.Existing)
            {
                if (!item.IsSelected)
                {
                    SetType(new Guid?(item.Thought.Id));
                }
                else
                {
                    SetType(null);
                }
            }
            else if (item.ItemType == PickerItemType.CreateNew)
            {
                if (picker.SearchText.Trim().Length == 0)
                {
                    flag = false;
                    picker.ShowMessage(Strings.Get(Decode("", "\u0094sOxi"), 0, false), true);
                }
                else
                {
                    TypeCreateResult result = ThoughtOperations.CreateType(_brain, ((BrainEntity)_thought).Id, picker.SearchText);
                    if (((IOperationResult<TypeCreateResult>)result).Succeeded())
                    {
                        SetType(new Guid?(result.Id));
                    }
                    else
                    {
                        _logger.Error(LogFormat.Format(Decode("", "yM\u0086°uÁÕ%'z\u001EP(í"), picker.SearchText), 530);
                    }
                }
            }
            else if (item.ItemType == PickerItemType.None)
            {
                SetType(null);
            }
            // The picker is disposed after every choice except the blank CreateNew case, where
            // flag stays false.
            if (flag && picker != null)
            {
                ((Component)picker).Dispose();
            }
        }
        /// <summary>
        /// Reads the thought's ForegroundColor and BackgroundColor, where LoadThought reads
        /// OwnForegroundColor and OwnBackgroundColor, and then repaints the name entry.
        /// </summary>
        private void RefreshColors()
        {
            ((IEntityCollection<Thought>)Workspace.CurrentBrain.Store.Types).Add(_thought);
            _colorPicker.ThoughtForeground = _thought.ForegroundColor;
            _colorPicker.ThoughtBackground = _thought.BackgroundColor;
            _colorPicker.Refresh();
            ApplyColors();
        }
        /// <summary>
        /// Same reopen rule as the type button, applied to the tag picker.
        /// </summary>
        private void WireTagsButton()
        {
            _tagsButton.Clicked += (object sender, EventArgs e) =>
            {
                if (_tagPicker == null || !_tagPicker.SuppressReopen)
                {
                    ShowTagPicker();
                }
            };
        }
        /// <summary>
        /// The picker opens with the thought's current tag ids, which mark those tags as selected;
        /// each chosen item goes to OnTagChosen.
        /// </summary>
        public void ShowTagPicker()
        {
            ClosePickers();
            Rectangle bounds = WidgetGeometry.GetScreenBounds(_tagsButton);
            bounds.Width = 300.0;
            _tagPicker = new TagPickerPopup(Content, bounds, ((Widget)_tagsButton).ParentWindow, _brain, GetTagIds(), true, true, Strings.Get(Decode("\u0008:;\r\u0007\u0008X)ìäçþÈÓþÇÓ³¯£¬¶\u0083\u009EÚºpyx\u007FqrLSH", ""), 0, false));
            _tagPicker.OnCancel = (Action)delegate
            {
                _tagPicker.Dispose();
            };
            _tagPicker.ItemChosen += delegate(object sender, PickerChosenEventArgs e)
            {
                if (e.ChosenCount > 0)
                {
                    OnTagChosen(_tagPicker, e.Item);
                }
            };
        }
        /// <summary>
        /// Hides and disposes each picker that is not yet disposed, and clears both fields in every
        /// case, so a later click always builds a new picker.
        /// </summary>
        private void ClosePickers()
        {
            if (_tagPicker != null)
            {
                if (!_tagPicker.IsDisposed)
                {
                    _tagPicker.Hide();
                    ((Component)_tagPicker).Dispose();
                }
                _tagPicker = null;
            }
            if (_typePicker != null)
            {
                if (!_typePicker.IsDisposed)
                {
                    _typePicker.Hide();
                    ((Component)_typePicker).Dispose();
                }
                _typePicker = null;
            }
        }
        /// <summary>
        /// An existing tag toggles: it is removed if selected and added otherwise, and the picker
        /// stays open for more picks. CreateNew with blank search text shows a message and returns.
        /// Otherwise a tag is created, and the picker is rebuilt so it opens with the updated tag
        /// ids.
        /// </summary>
        private void OnTagChosen(ThoughtPickerPopup picker, PickerItem item)
        {
            if (item.ItemType == PickerItemType.Existing && item.Thought != null)
            {
                if (item.IsSelected)
                {
                    _brain.RemoveTag(((BrainEntity)_thought).Id, item.Thought.Id);
                }
                else
                {
                    _brain.AddTag(((BrainEntity)_thought).Id, item.Thought.Id);
                }
            }
            else if (item.ItemType == PickerItemType.CreateNew)
            {
                if (picker.SearchText.Trim().Length == 0)
                {
                    picker.ShowMessage(Strings.Get(Decode("\u0088©\u00A0©\u0080\u008F\u008AØ¸kxvh`fN[X", ""), 0, false), true);
                    return;
                }
                ThoughtOperations.CreateTag(_brain, ((BrainEntity)_thought).Id, picker.SearchText, tagId => { });
                picker.Dispose();
                ShowTagPicker();
            }
        }
        /// <summary>
        /// Runs once when the popup is disposed. It disposes any menus it opened, saves the edits,
        /// stores the details toggle state, and clears Current and the active plex's editing popup.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            if (_iconMenu != null)
            {
                ((Component)_iconMenu).Dispose();
            }
            if (_moreMenu != null)
            {
                ((Component)_moreMenu).Dispose();
            }
            if (_idMenu != null)
            {
                ((Component)_idMenu).Dispose();
            }
            SaveChanges();
            DesktopApp.Settings.ShowThoughtDetails = _showDetails;
            Current = null;
            if (Workspace.ActivePlex != null)
            {
                Workspace.ActivePlex.SetEditingPopup(null);
            }
        }
        /// <summary>
        /// Only the first change entry for this thought is used. A deletion closes the popup. So
        /// does a thought that is now forgotten while forgotten thoughts are hidden. Any other
        /// change refetches the thought and reloads the widgets on the UI thread through
        /// Application.Invoke.
        /// </summary>
        private void OnStoreChanged(object sender, StoreChangedEventArgs e)
        {
            ThoughtChange change = (from candidate in e.Changes.Thoughts
                                    where candidate.ThoughtId == ((BrainEntity)_thought).Id
                                    select candidate).FirstOrDefault();
            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
            {
                if (change.IsDeleted)
                {
                    Dispose();
                    return;
                }
                _thought = _brain.GetThought(((BrainEntity)_thought).Id).Thought;
                if (_thought.ForgottenDateTime.HasValue && !_brain.ShowForgotten)
                {
                    Dispose();
                    return;
                }
                Xwt.Application.Invoke(delegate
                {
                    LoadThought();
                }, true);
            }
        }
        /// <summary>
        /// Splits both strings on commas, trims each item and returns the non-empty items of
        /// newText that are not in oldText. Example: old "a, b" and new "a, c" give ["c"]. A
        /// repeated new item appears once per repeat.
        /// </summary>
        static List<string> GetAddedItems(string oldText, string newText)
        {
            List<string> list = (from item in oldText.Split(',')
                                 select item.Trim()).ToList<string>();
            List<string> collection = (from item in newText.Split(',')
                                       select item.Trim()).ToList<string>();
            List<string> list2 = new List<string>();
            using (List<string>.Enumerator enumerator = collection.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string text = enumerator.Current;
                    if (text.Length > 0 && !list.Contains(text))
                    {
                        list2.Add(text);
                    }
                }
            }
            return list2;
        }
        /// <summary>
        /// Swaps the arguments, so old "a, b" and new "a, c" give ["b"].
        /// </summary>
        static List<string> GetRemovedItems(string oldText, string newText)
        {
            return GetAddedItems(newText, oldText);
        }
        /// <summary>
        /// A blank name, on a thought the user can edit that is not the brain's home thought,
        /// deletes the thought, or purges it if it is already forgotten, and nothing else is saved.
        /// Otherwise a changed, non-blank name is renamed using its trimmed text. A changed label
        /// is then written, unless the thought had no label and the entry is blank.
        /// </summary>
        private void SaveChanges()
        {
            if (_skipSave)
            {
                return;
            }
            if (_nameEntry.Text.Trim().Length == 0 && CanEdit && _brain.Info.HomeThoughtId != ((BrainEntity)_thought).Id)
            {
                if (!_thought.ForgottenDateTime.HasValue)
                {
                    _brain.DeleteThoughts(new List<Guid>
                    {
                        ((BrainEntity)_thought).Id
                    });
                    return;
                }
                _brain.PurgeThoughts(new List<Guid>
                {
                    ((BrainEntity)_thought).Id
                });
                return;
            }
            else
            {
                if (_originalName != _nameEntry.Text && _nameEntry.Text.Trim().Length > 0)
                {
                    RenameThought(_brain, ((BrainEntity)_thought).Id, _thought.Kind, _nameEntry.Text.Trim(), _originalName, _originalDisplayName);
                }
                if (_originalLabel != _labelEntry.Text)
                {
                    if (_thought.Label == null && _labelEntry.Text.Trim().Length == 0)
                    {
                        return;
                    }
                    _logger.Debug(LogFormat.Format(Decode("=\u0010\u0008£þù÷êÁÅÀ\u009B®¨²²²Å\u0098\u009CÀ\"r j", "/)-è\u009Aç"), _labelEntry.Text), 686);
                    _brain.SetThoughtLabel(_labelEntry.Text, ((BrainEntity)_thought).Id);
                    return;
                }
                return;
            }
        }
        /// <summary>
        /// Records a rename in history when history is enabled and sets the name. For Normal
        /// thoughts, with reference updating switched on, it compares the comma-separated items of
        /// the old display name with the cleaned new name. Only an exact one-for-one swap, such as
        /// "Rome, Italy" becoming "Rome, Lazio", continues to the reference count. In that example
        /// added is ["Lazio"] and removed is ["Italy"].
        /// </summary>
        public static void RenameThought(BrainClient brain, Guid thoughtId, ThoughtKind kind, string newName, string oldName, string oldDisplayName)
        {
            List<string> removed;
            List<string> added;
            _logger.Debug(LogFormat.Format(Decode("", "µ}i!\u0089¬\u008CJ"), newName), 692);
            if (DesktopApp.Settings.RecordHistory)
            {
                HistoryRecorder.Instance?.Record(thoughtId, HistoryItem.ChangeType.Rename, oldName, newName);
            }
            brain.SetThoughtName(newName, thoughtId);
            if (DesktopApp.Settings.UpdateNameReferences && kind == ThoughtKind.Normal)
            {
                added = GetAddedItems(oldDisplayName, TextCleaner.Clean(newName));
                removed = GetRemovedItems(oldDisplayName, TextCleaner.Clean(newName));
                if (added.Count == 1 && removed.Count == 1)
                {
                    int count = brain.CountNameReferences(thoughtId, TextCleaner.Clean(removed[0]));
                    if (count > 0)
                    {
                        // When other thoughts reference the removed item, the question runs later
                        // through RunLater. The references are replaced only when the answer
                        // equals the first button's text.
                        UiHelper.RunLater(0, delegate
                        {
                            if (DesktopApp.Dialogs.Ask(Strings.Get(Decode("(\u001A\u001Bíçè¸ÉÌÄÇÞ¨³\u009E§³\u0093\u008F\u0083\u008Cib};NFDPUZ\u0014(8:\u0016\u000C\u0014#\u0016êùôòÕÛ", "¨Ç\u00ADNd\u0093\u007F7"), 0, false), Strings.Get(Decode("ÞÈÉÃÙÚê\u009Fº¶\u0095\u0080\u0086\u0081¬vdb|RSGPOm\u001846>\u000B\u0008&\u001EîèäòúñÄÜÏ¦\u00A0»¥", "¹ó\u0006æ\u0089/¹"), 1, new string[]
                            {
                                removed[0],
                                count.ToString(Decode("ö\u008F", ""))
                            }), new string[]
                            {
                                Strings.Get(Decode("", ""), 0, false),
                                Strings.Get(Decode("\t'-\u0014\u0008\0[?âäòýó", "#®Å³s³ë¡\u009B/9¿"), 0, false)
                            }) == Strings.Get(Decode("", ""), 0, false))
                            {
                                _logger.Debug(LogFormat.Format(Decode("bRP$!6z\u001AX\u0012V\u000FáçóíÅÃ\u008EÁÔ¬¿¶°«\u0095", ">«\u0080ÅE¤"), count.ToString(Decode("e\u0002", ""))), 711);
                                brain.ReplaceNameReferences(thoughtId, TextCleaner.Clean(removed[0]), TextCleaner.Clean(added[0]));
                            }
                            return false;
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Foreground and background are resolved on their own, each with the same priority order.
        /// </summary>
        private void ApplyColors()
        {
            ApplyForeground();
            ApplyBackground();
        }
        /// <summary>
        /// The thought's own color comes first, then the type's color, then the default. On Windows
        /// exact black gets a red channel of 1/255, so the color set on the entry is no longer
        /// equal to Colors.Black.
        /// </summary>
        private void ApplyForeground()
        {
            Color color;
            if (_colorPicker.ThoughtForeground.HasValue)
            {
                color = UiHelper.ToXwtColor(_colorPicker.ThoughtForeground.Value);
            }
            else if (_colorPicker.TypeForeground.HasValue)
            {
                color = UiHelper.ToXwtColor(_colorPicker.TypeForeground.Value);
            }
            else
            {
                color = UiHelper.ToXwtColor(_colorPicker.DefaultForeground);
            }
            if (color == Colors.Black && Platform.IsWindows)
            {
                color.Red = 0.0039215686274509803;
            }
            _nameEntry.TextColor = color;
        }
        /// <summary>
        /// Same own, then type, then default order as the foreground, with no platform adjustment.
        /// </summary>
        private void ApplyBackground()
        {
            if (_colorPicker.ThoughtBackground.HasValue)
            {
                _nameEntry.BackgroundColor = UiHelper.ToXwtColor(_colorPicker.ThoughtBackground.Value);
                return;
            }
            if (_colorPicker.TypeBackground.HasValue)
            {
                _nameEntry.BackgroundColor = UiHelper.ToXwtColor(_colorPicker.TypeBackground.Value);
                return;
            }
            _nameEntry.BackgroundColor = UiHelper.ToXwtColor(_colorPicker.DefaultBackground);
        }
        /// <summary>
        /// Focus loss closes the popup only when the color popup is closed, no child dialog is set,
        /// no Mac menu is open and KeepOpen is false.
        /// </summary>
        public override bool CanCloseOnFocusLost
        {
            get
            {
                return _colorPicker.IsPopupClosed && ActiveChildDialog == null && !_menuOpen && !KeepOpen;
            }
        }
        /// <summary>
        /// Shows the joined tag names, or the caption when there are none. If the button would then
        /// need more than SideButtonWidth, it shows the tag count, a separator and the caption
        /// instead, for example 5 followed by the caption.
        /// </summary>
        private void UpdateTagsButton()
        {
            List<string> source = GetTagNames();
            string text = string.Join(Decode("ôÿ", "møë\u0086¾«]÷"), source);
            if (text == "")
            {
                text = _tagsCaption;
            }
            _tagsButton.Label = text;
            if (((Widget)_tagsButton).Surface.GetPreferredSize(false).Width > SideButtonWidth)
            {
                _tagsButton.Label = source.Count.ToString() + Decode("þ", ",Êüê\u0086Þ-µ2\u0002$O6\u001F") + _tagsCaption;
            }
        }
        /// <summary>
        /// Both helpers ask the brain for the thought's tags on every call and return them in the
        /// order it gives.
        /// </summary>
        private List<Guid> GetTagIds()
        {
            return (from tag in _brain.GetThoughtTags(((BrainEntity)_thought).Id, false, true).Data.Thoughts
                    select ((BrainEntity)tag).Id).ToList<Guid>();
        }
        private List<string> GetTagNames()
        {
            return (from tag in _brain.GetThoughtTags(((BrainEntity)_thought).Id, false, true).Data.Thoughts
                    select tag.DisplayName).ToList<string>();
        }
        /// <summary>
        /// A failed load is logged and leaves the current icon as it is. A loaded image is fitted
        /// into a 67 box, shown without a frame, and its file path is stored on the thought.
        /// </summary>
        public void SetIconFromFile(string path)
        {
            Image image;
            try
            {
                image = DesktopApp.Images.LoadFromFile(path, -1, -1);
            }
            catch (Exception)
            {
                _logger.Debug(LogFormat.Format(Decode("4\u000B\u0019\u0019àþôü¿ÀÄØÞâª±¹ù\u0091Ì\u0091\u009F\"`~~jLM_S;-+v<\u0017K\u001B\u0014áàë´¼", "æjCÒ.§·`\u0004rÉ³") + path, Array.Empty<object>()), 803);
                return;
            }
            if (image != null)
            {
                _iconView.Image = image.WithBoxSize(IconSize);
                _iconView.ShowFrame = false;
                _brain.SetThoughtIconFile(((BrainEntity)_thought).Id, path);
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
        /// Clears the icon on the local thought object and resets the view to its empty, framed
        /// state.
        /// </summary>
        public void RemoveIcon()
        {
            _thought.Icon = ThoughtIcon.Empty;
            _iconView.Image = null;
            _iconView.ShowFrame = true;
        }
        /// <summary>
        /// Looks the type up in the current brain's Types store, which is the collection
        /// LoadThought and RefreshColors add this thought to.
        /// </summary>
        private Thought GetThoughtType()
        {
            if (_thought.TypeId.HasValue)
            {
                return ((IEntityCollection<Thought>)Workspace.CurrentBrain.Store.Types).Get(_thought.TypeId.Value);
            }
            return null;
        }
        /// <summary>
        /// The store handler is detached before the base disposal, so no reload can run once the
        /// popup is torn down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _brain.Store.Changed -= OnStoreChanged;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Static so the field initializers can call it. The tooltip key is resolved through
        /// Strings.Get, and every button made here is 24 by 24.
        /// </summary>
        private static IconButton CreateIconButton(string iconName, string tooltipKey)
        {
            return new IconButton(iconName, null)
            {
                TooltipText = Strings.Get(tooltipKey, 0, false),
                WidthRequest = ButtonSize,
                HeightRequest = ButtonSize
            };
        }
        private bool DetailsAllowed
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Recomputes the height first, then switches the toggle icon and the visibility of the
        /// detail widgets, and finally puts focus back in the name entry.
        /// </summary>
        private void UpdateDetails()
        {
            UpdateHeight();
            bool sensitive = _showDetails && DetailsAllowed;
            _detailsToggle.Icon = (sensitive ? UiHelper.LoadIcon(DecodeText("_z|bUO\\Rm\u000E4+4\u0012\u0002\u0004UËäñðûÖ\u0082ñÏµ¼\u00A0¸®Êª\u0080\u008Bn\u007FZf3TEU", ""), true) : UiHelper.LoadIcon(DecodeText("", "qâztM?çª¢Iéo\u008D3L"), true));
            foreach (Widget widget in _detailWidgets)
            {
                widget.Visible = sensitive;
            }
            _nameEntry.SetFocus();
        }
        /// <summary>
        /// Height = name height + label height + 18 + BaseHeight, plus 48 with details shown. On
        /// Windows, a 30 name and a 20 label give 30 + 20 + 18 + 76 = 144, or 192 with details.
        /// </summary>
        private void UpdateHeight()
        {
            bool flag = _showDetails && DetailsAllowed;
            double num = _nameHeight + _labelHeight + 18.0 + BaseHeight;
            if (flag)
            {
                num += 48.0;
            }
            base.Height = num;
        }
        /// <summary>
        /// Creates every widget field the rest of the class uses, sets the popup width and height,
        /// and hooks the Shown and details toggle handlers. It ends by applying the initial details
        /// state.
        /// </summary>
        private void BuildLayout(int nameWidth)
        {
            _iconView = new IconImageView(null, ScaledImageView.ScaleMode.Fit)
            {
                WidthRequest = IconSize,
                HeightRequest = IconSize
            };
            _iconView.SetDragDropTarget(new TransferDataType[]
            {
                TransferDataType.Text
            });
            // Text dragged onto the icon is offered as a copy. On drop it is passed to the
            // attachments panel when that panel exists and accepts it, except on Mac. Success is
            // reported in every case.
            _iconView.DragOver += delegate(object sender, DragOverEventArgs e)
            {
                e.AllowedAction = DragDropAction.Copy;
            };
            _iconView.DragDrop += delegate(object sender, DragEventArgs e)
            {
                e.Success = true;
                AttachmentsPanel panel = UiServices.Get<AttachmentsPanel>();
                if (_thought != null && e.Data.HasType(TransferDataType.Text) && panel != null && panel.CanAccept(e.Data.Text) && !Platform.IsMac)
                {
                    panel.AddFromText(((BrainEntity)_thought).Id, e.Data.Text);
                }
            };
            // Starts as Normal, which draws nothing; LoadThought sets the real kind.
            _kindImage = new KindBadgeImage(ThoughtKind.Normal);
            _kindView = new ScaledImageView(_kindImage, ScaledImageView.ScaleMode.Fit)
            {
                MarginTop = 4.0,
                MarginBottom = 4.0
            };
            _themedWidgets.Add(_kindView);
            _nameEntry = new ThoughtTextEntry(Ixlerio.Editing.TextWrapMode.Word, true, !CanEdit, true);
            // Raises the size to at least 14, above the constructor's floor of 12, before the name
            // font is built.
            _fontSize = (float)Math.Max(14.0, (double)_fontSize);
            Font font = Font.FromName(_fontName).WithSize((double)_fontSize);
            _nameEntry.Font = font;
            // Each entry reports its wrapped height, which drives UpdateHeight, so the popup grows
            // and shrinks as text wraps.
            _nameEntry.HeightChanged += delegate(object sender, Ixlerio.Widgets.HeightChangedEventArgs e)
            {
                _nameHeight = e.Height;
                UpdateHeight();
            };
            _labelEntry = new ThoughtTextEntry(Ixlerio.Editing.TextWrapMode.Word, true, !CanEdit, true);
            _labelEntry.TextChanged += delegate(object sender, Ixlerio.Editing.TextChangedEventArgs e)
            {
                UpdateLabelButton();
            };
            _labelEntry.HeightChanged += delegate(object sender, Ixlerio.Widgets.HeightChangedEventArgs e)
            {
                _labelHeight = e.Height;
                UpdateHeight();
            };
            // Visibility and enabled state come from the sharing panel's answers for requests from
            // this popup.
            _accessButton.Visible = UiServices.Get<SharingPanel>().IsAvailable(new PanelRequest(PanelOrigin.ThoughtProperties));
            _accessButton.Sensitive = UiServices.Get<SharingPanel>().IsEnabled(new PanelRequest(PanelOrigin.ThoughtProperties));
            _accessButton.HorizontalPlacement = WidgetPlacement.Center;
            _moreButton = CreateIconButton(DecodeText("\u00A0\u0093fHcyvH\u0003p^1\"$8.K%\u001E\u001Bæíü¸ßÑßÆÖ®´à\u0094¿\u0097\u0083\u009E\u0096.w`r", "mtZ¸ög"), DecodeText("ºolxtE\u0007d_Q0+;.1\u001A\0\u0006\u0018öÿûüÓ\u0089ïÖÈª¥¿«", "mYãT\u008Eµ"));
            _moreButton.ShowsMenu = true;
            // The type and tag pill buttons use 80% of the more button's font size and are
            // SideButtonWidth wide.
            Font font2 = _moreButton.Font.WithSize(_moreButton.Font.Size * 0.8);
            _typeButton = new PillButton
            {
                Font = font2,
                MinWidth = SideButtonWidth,
                WidthRequest = SideButtonWidth
            };
            _tagsButton = new PillButton
            {
                Font = font2,
                MinWidth = SideButtonWidth,
                WidthRequest = SideButtonWidth
            };
            // Outside the full version the type and tag buttons are hidden.
            if (!DesktopApp.IsFullVersion)
            {
                _tagsButton.Visible = false;
                _typeButton.Visible = false;
                new ImageButton(DesktopApp.Images.FromResource(DecodeText("\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V6ëìóþÑ\u0087àÅÑë¼½½", "")), ButtonStyle.Flat)
                {
                    MarginBottom = 4.0
                }.Activated += (object sender, EventArgs e) =>
                {
                    DesktopApp.ShowUpgrade(null, false);
                };
            }
            // Three caption and value pairs: modification time, creation time and id. Each caption
            // is IconSize wide, so the values line up with the column under the icon.
            Label label = new SelectableLabel(Strings.Get(DecodeText("_|STORYm\u001E97*\u0001\u0005\0+ðæàòìÑÅÖÉï\u0085\u00A0²´\u0082\u0082\u0097\u009D", "r5\u0003g\u000B¬ì\u001EÓ)"), 0, false) + DecodeText("M", "\u0018\tØ}Ü)4¼<"))
            {
                WidthRequest = IconSize
            };
            Label label2 = new SelectableLabel(DateFormat.Format(Strings.ToLocalTime(((TrackedEntity)_thought).ModificationDateTime), true));
            Label label3 = new SelectableLabel(Strings.Get(DecodeText("", ""), 0, false) + DecodeText("?", "¯õ\u0083Û«u\u009F]µöÓ"))
            {
                WidthRequest = IconSize
            };
            Label label4 = new SelectableLabel(DateFormat.Format(Strings.ToLocalTime(((TrackedEntity)_thought).CreationDateTime), true));
            Label label5 = new SelectableLabel(Strings.Get(DecodeText("ÌíüåüÃÎ\u009Cí¨¨»²´\u0097º\u0083\u0097pb|auFY\u001Fq{", ""), 0, false) + DecodeText("õ", "ù\u0097\u001C\" Ì2"))
            {
                WidthRequest = IconSize
            };
            _idLabel = new SelectableLabel(((BrainEntity)_thought).Id.ToString());
            base.Width = Math.Min(Math.Max(MinimumWidth, nameWidth + ExtraWidth), MaximumWidth);
            UpdateHeight();
            // The main table puts the icon and kind badge in column 0. Column 1 holds the name,
            // label, type button and details table, column 2 the tags button, and column 3 the
            // color picker, access, more and history buttons.
            Table table = new Table();
            _themedWidgets.Add(table);
            table.Add(_iconView, 0, 0, 4, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Start, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(_kindView, 0, 3, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            _labelButton.HeightRequest = 12.0;
            table.Add(_labelButton, 1, 1, 1, 2, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(_nameEntry, 1, 0, 1, 2, true, false, WidgetPlacement.Fill, WidgetPlacement.Center, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(_labelEntry, 1, 2, 1, 2, true, false, WidgetPlacement.Fill, WidgetPlacement.Center, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(_typeButton, 1, 3, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(_tagsButton, 2, 3, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(_colorPicker, 3, 0, 2, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(_accessButton, 3, 2, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(_moreButton, 3, 3, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1.0, -1.0, -1.0, -1.0, -1.0);
            Table table2 = new Table
            {
                DefaultRowSpacing = 0.0
            };
            _themedWidgets.Add(table2);
            table2.Add(label3, 0, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table2.Add(label, 0, 1, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table2.Add(label5, 0, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table2.Add(label4, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table2.Add(label2, 1, 1, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table2.Add(_idLabel, 1, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(table2, 1, 4, 1, 2, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(_historyButton, 3, 4, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.End, -1.0, -1.0, -1.0, -1.0, -1.0);
            // Only the details table and the history button are shown and hidden by the details
            // toggle.
            _detailWidgets.Add(table2);
            _detailWidgets.Add(_historyButton);
            // Rows 1 and 2 get platform-specific spacing; rows 4 to 6 have none.
            table.SetRowSpacing(1, (double)((!Platform.IsWindows) ? 0 : 2));
            table.SetRowSpacing(2, (double)((Platform.IsWindows != false) ? 1 : 0));
            table.SetRowSpacing(4, 0.0);
            table.SetRowSpacing(5, 0.0);
            table.SetRowSpacing(6, 0.0);
            // The table sits between 10 wide spacer labels on the left and right, under a 10 high
            // spacer, with the details toggle packed at the end of a bottom row.
            HBox hbox = new HBox
            {
                MarginTop = 10.0
            };
            hbox.PackEnd(_detailsToggle);
            Widget widget = new Label("")
            {
                HeightRequest = 10.0
            };
            Widget widget2 = new Label("")
            {
                WidthRequest = 10.0
            };
            Widget widget3 = new Label("")
            {
                WidthRequest = 10.0
            };
            VBox vbox = new VBox
            {
                Spacing = 0.0
            };
            vbox.PackStart(widget);
            HBox hbox2 = new HBox
            {
                Spacing = 0.0
            };
            hbox2.PackStart(widget2);
            hbox2.PackStart(table, true, true);
            hbox2.PackStart(widget3);
            vbox.PackStart(hbox2);
            vbox.PackStart(hbox);
            _themedWidgets.Add(widget);
            _themedWidgets.Add(widget2);
            _themedWidgets.Add(widget3);
            _themedWidgets.Add(hbox);
            base.Content = vbox;
            base.Shown += OnShown;
            _detailsToggle.Activated += (object sender, EventArgs e) =>
            {
                _showDetails = !_showDetails;
                UpdateDetails();
            };
            UpdateDetails();
        }
        /// <summary>
        /// The theme is applied only once the popup is shown, to every widget collected in
        /// _themedWidgets. The focus chain runs from the name entry through the buttons to the
        /// icon.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            foreach (Widget widget in _themedWidgets)
            {
                DesktopApp.Theme.Apply(widget, true);
            }
            DesktopApp.Theme.SetFocusChain(new Widget[]
            {
                _nameEntry,
                _labelEntry,
                _accessButton,
                _typeButton,
                _tagsButton,
                _moreButton,
                _detailsToggle,
                _historyButton,
                _iconView
            });
        }
        /// <summary>
        /// Focus goes to the name entry only while it is sensitive.
        /// </summary>
        protected override void OnFocusRequested()
        {
            if (_nameEntry.Sensitive)
            {
                _nameEntry.SetFocus();
            }
        }
        /// <summary>
        /// Same character transform as Decode: XOR with (seed + 7·i) mod 255, where seed is the sum
        /// of the first four key characters.
        /// </summary>
        static string DecodeText(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }
        /// <summary>
        /// Puts the popup at the plex's screen origin plus the thought's layout position plus a
        /// platform offset. On Windows, origin (100, 200) and position (50, 40) give (65, 224).
        /// </summary>
        public void PlaceAt(PlexView plexView, ThoughtLayout layout)
        {
            Point origin = DesktopApp.Theme.ToScreen(plexView.ScreenOrigin);
            double x = origin.X + layout.Position.X + AnchorOffsetX;
            double y = origin.Y + layout.Position.Y + AnchorOffsetY;
            _anchorWidth = (layout.Max.X - layout.Min.X) * 2f;
            base.Location = new Point(x, y);
        }
        /// <summary>
        /// Shared by every instance and by the static RenameThought.
        /// </summary>
        static readonly ILogger _logger = LogManager.GetLogger(Decode("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tz]S6-9,\u000F\u0014\u0002\u0004\u001EðýùòíáÅÒÖ®¯", "¬¨4-\t\u0013\u008A"));
        public static ThoughtPropertiesPopup Current = null;
        /// <summary>
        /// These platform-specific values place the popup, set its base height and fix the width of
        /// the type and tag buttons.
        /// </summary>
        private static readonly int AnchorOffsetX = Platform.IsWindows ? -85 : -89;
        private static readonly int AnchorOffsetY = Platform.IsWindows ? -16 : -15;
        private static readonly double BaseHeight = (double)(Platform.IsWindows ? 76 : 72);
        private static readonly double SideButtonWidth = (double)(Platform.IsWindows ? 170 : 155);
        /// <summary>
        /// Draws a small outlined badge for non-Normal kinds. Type thoughts get their text in a
        /// rounded rectangle; other kinds get a box with its top-left and bottom-right corners cut.
        /// The drawing rectangle is inset 1.5 on each side, so the 0.5 wide outline stays inside
        /// the bounds.
        /// </summary>
        private class KindBadgeImage : DrawingImage
        {
            public ThoughtKind Kind;
            public KindBadgeImage(ThoughtKind kind)
            {
                Kind = kind;
            }
            protected override void OnDraw(Context ctx, Rectangle bounds)
            {
                if (Kind == ThoughtKind.Normal)
                {
                    return;
                }
                bool flag = Kind == ThoughtKind.Type;
                Rectangle rect = bounds;
                rect.X += 1.5;
                rect.Y += 1.5;
                rect.Width -= 3.0;
                rect.Height -= 3.0;
                using (TextLayout layout = new TextLayout())
                {
                    ctx.SetColor(ThemeColors.BadgeOutline);
                    layout.Text = (flag ? Decode("rTD^", "¶\u0017¥²úíË") : Decode("õÉÈ", ""));
                    ctx.DrawTextLayout(layout, rect.X + (rect.Width - layout.GetSize().Width) / 2.0, rect.Y + (rect.Height - layout.GetSize().Height) / 2.0);
                }
                if (flag)
                {
                    ctx.RoundRectangle(rect, bounds.Height * 0.6);
                }
                else
                {
                    // The corner cut is 0.4 of the bounds height: for a 24 high badge each cut is
                    // 9.6 along both edges. The path starts and ends at the same left-edge point
                    // before it is closed.
                    double num = bounds.Height * 0.4;
                    ctx.MoveTo(rect.Left, rect.Top + num);
                    ctx.LineTo(rect.Left + num, rect.Top);
                    ctx.LineTo(rect.Right, rect.Top);
                    ctx.LineTo(rect.Right, rect.Bottom - num);
                    ctx.LineTo(rect.Right - num, rect.Bottom);
                    ctx.LineTo(rect.Left, rect.Bottom);
                    ctx.LineTo(rect.Left, rect.Top + num);
                    ctx.ClosePath();
                }
                ctx.SetLineWidth(0.5);
                ctx.SetColor(ThemeColors.BadgeOutline);
                ctx.Stroke();
            }
            static string Decode(string text, string key)
            {
                char c = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = text.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
                }
                return new string(array);
            }
            /// <summary>
            /// Default size is IconSize by ButtonSize, 67 by 24.
            /// </summary>
            protected override Size GetDefaultSize()
            {
                return new Size(ThoughtPropertiesPopup.IconSize, ThoughtPropertiesPopup.ButtonSize);
            }
        }
        /// <summary>
        /// With ShowFrame set, it draws a dashed rounded frame (radius 8, 4 on and 4 off) inset
        /// 1.5. The image is then drawn a further 5 inside it at 25% opacity. Without the frame the
        /// image fills the bounds at full opacity.
        /// </summary>
        private class IconImageView : ScaledImageView
        {
            public bool ShowFrame;
            public IconImageView(Image image, ScaledImageView.ScaleMode scaleMode) : base(image, scaleMode)
            {
            }
            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                Rectangle bounds = base.Bounds;
                if (ShowFrame)
                {
                    bounds.X += 1.5;
                    bounds.Y += 1.5;
                    bounds.Width -= 3.0;
                    bounds.Height -= 3.0;
                    ctx.SetColor(ThemeColors.PlaceholderFrame);
                    ctx.SetLineDash(0.0, new double[]
                    {
                        4.0,
                        4.0
                    });
                    ctx.SetLineWidth(1.0);
                    ctx.RoundRectangle(bounds, 8.0);
                    ctx.Stroke();
                    bounds.X += 5.0;
                    bounds.Y += 5.0;
                    bounds.Width -= 10.0;
                    bounds.Height -= 10.0;
                }
                Opacity = (ShowFrame ? 0.25 : 1.0);
                DrawImage(ctx, bounds);
            }
        }
    }
}
