/*
 * Builds a preferences panel for editing a note style: a column of controls on the left and a
 * read-only preview on the right that is filled with text from an embedded resource. The
 * constructor stores a copy of the given NoteInfo in NoteTypeInfo, and every control reads from
 * and writes to that working copy. Colour rows, the scale list, the preset list and the preview's
 * context menu change NoteTypeInfo. Most edits then call ApplyStyle, which redraws the preview and
 * rebuilds the preset list so the selected preset matches the new style. Clipboard methods move
 * the style in and out as text through Serialize and Parse, and the menu-open flags control
 * CanAutoClose.
 */
namespace WelreLio.Preferences
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using Ixlerio;
    using Ixlerio.Geometry;
    using Ixlerio.Views;
    using SkiaSharp;
    using WelreLio.Sys;
    using Xwt;

    /// <summary>
    /// Title, Content, SetHelp and CanAutoClose are used here as members inherited from CommonPost.
    /// </summary>
    public class Post : CommonPost
    {
        #region Members

        /// <summary>
        /// The out parameter of CreateBrainView sets this field; its Renderer receives every style
        /// change and does the hit testing for the context menu.
        /// </summary>
        IIxlerioWrapperView _mView;
        /// <summary>
        /// The preview widget shown in the frame; it is also the anchor for the font picker and the
        /// text colour dialog.
        /// </summary>
        Widget _mMainNoteView;
        /// <summary>
        /// Items are NoteInfo presets, null-valued group header rows, and sometimes the current
        /// unmatched style inserted at the top.
        /// </summary>
        ListBox _mFeatured;
        /// <summary>
        /// Items are the boxed float scale values from NoteInfo.Options; they are compared with
        /// NoteTypeInfo.Scale.
        /// </summary>
        ListBox _mNoteType;
        /// <summary>
        /// AddColorRow fills the six colour button fields, and UpdateColorButtons reads all six, so
        /// each type must be added before it runs.
        /// </summary>
        ColorButton _mNoteColorChild;
        ColorButton _mNoteColorLink;
        ColorButton _mNoteColorThought;
        ColorButton _mNoteColorParent;
        ColorButton _mNoteColorSlaveLink;
        ColorButton _mNoteColorSlaveUpDown;
        /// <summary>
        /// Set to DateTime.MaxValue while the context menu is open and to the close time after it
        /// closes, so the "in the future" test in OnContextMenu is true only while a menu is
        /// showing.
        /// </summary>
        DateTime _mMenuCloseTime;
        IconButton _mMenuButton;
        Menu _mCurMenu;
        /// <summary>
        /// True while the button menu or the context menu is open on platforms that track menus;
        /// CanAutoClose returns its negation.
        /// </summary>
        bool _mIsMenuOpen;
        /// <summary>
        /// Only one colour dialog exists at a time; each new request disposes the previous one
        /// first.
        /// </summary>
        ColorDialog _mColorDialog;

        #endregion

        /// <summary>
        /// The working style that all controls edit; presets and paste operations can replace the
        /// whole instance.
        /// </summary>
        public NoteInfo NoteTypeInfo { get; private set; }

        /// <summary>
        /// Builds a key n from the sum of the first four characters of cc, so cc must hold at least
        /// four characters. It then XORs each character of mm with (n + 7·i) % 255, which changes
        /// only the low eight bits. For example, with n = 400, index 0 uses 145 and index 1 uses
        /// 407 % 255 = 152.
        /// </summary>
        static String Decode(string mm, string cc)
        {
            var n = (char)(cc[0] + cc[1] + cc[2] + cc[3]);
            var chars = mm.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((n + i * 7) % 255));
            return new String(chars);
        }

        /// <summary>
        /// Supplies the preset keys and the NoteInfo for each key that FillPresets lists.
        /// </summary>
        NotePresets _mPresets = new NotePresets();
        protected readonly IMessageService _mMessages = AppServices.Messages;

        /// <summary>
        /// A null argument becomes a fresh NoteInfo. The copy must be in place before BuildContent,
        /// because BuildContent applies it to the preview and matches it against the scale list and
        /// the presets.
        /// </summary>
        public Post(NoteInfo noteInfo)
        {
            if (noteInfo == null)
                noteInfo = new NoteInfo();
            NoteTypeInfo = noteInfo.Copy();

            BuildContent();
        }

        /// <summary>
        /// Makes a 24×24 icon button with a localized tooltip and no label text.
        /// </summary>
        static IconButton CreateIconButton(string icon, string tooltip)
        {
            return new IconButton(icon, (string)null) { TooltipText = Localizer.GetText(tooltip, 0, false), WidthRequest = 24, HeightRequest = 24 };
        }

        /// <summary>
        /// The order of steps matters. The view is created first because _mView is needed for
        /// styling and handlers. All colour rows exist before UpdateColorButtons. Each list is
        /// filled and its initial selection made before its SelectionChanged handler is attached.
        /// </summary>
        private void BuildContent()
        {
            _mMainNoteView = AppServices.Views.CreateBrainView(BrainViewMode.Preview, true, out _mView);
            _mView.Renderer.ApplyStyle(NoteTypeInfo, false);
            _mView.ClickCallback = new ClickHandler(OnViewClick);
            _mView.MouseDown += OnViewMouseDown;
            // Title and help text come from the localizer, keyed by decoded strings.
            Title = Localizer.GetText(Decode("{/,84\u0005G>\u0018\nàÿÇòÄÅÊ\u0098é\u00AD¿¾¼", ""), 0, false);
            SetHelp(Localizer.GetText(Decode("bRZAS-d\u0010(/\n\u0014", "Draw Thoughts"), 0, false), new string[] { Localizer.GetText(Decode("", ";ÚuÄ"), 0, false) });
            // The horizontal box holds the left column of controls and the right column with the
            // preview.
            var hstack = new HBox();
            Content = hstack;

            var left = new VBox();
            hstack.PackStart(left);
            var right = new VBox();
            hstack.PackStart(right);

            left.PackStart(new TextLabel(Localizer.GetText(Decode("Color", "Draw Thoughts"), 0, false)));
            var cr = new TextLabel(Localizer.GetText(Decode("", "7y\u0090 /ëÀ\u0011"), 0, false));
            cr.Font = cr.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            cr.MarginTop = 20;
            left.PackStart(cr);

            var vb = new VBox { MarginLeft = 20, MarginRight = 20 };
            left.PackStart(vb);
            // Each call adds a label, a colour button and click handlers, and stores the button in
            // its matching field.
            AddColorRow(NoteColorType.Link, vb);
            AddColorRow(NoteColorType.Thought, vb);
            AddColorRow(NoteColorType.Child, vb);
            AddColorRow(NoteColorType.Parent, vb);
            AddColorRow(NoteColorType.SlaveUpDown, vb);
            AddColorRow(NoteColorType.SlaveLink, vb);
            // The buttons were created with SKColor.Empty; this gives them the colours from
            // NoteTypeInfo.
            UpdateColorButtons();

            var t = new TextLabel(Localizer.GetText(Decode("\u008E¸¹³\u0089\u008AÚµl~tkKNHY^l\u000156:\u000C\u0002\u0014)èòêå", "å÷·5½;S"), 0, false)) { MarginTop = 20 };
            t.Font = cr.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            left.PackStart(t);
            // The list height differs on Mac (74) from other platforms (77).
            _mNoteType = new ThemedListBox { WidthRequest = 150, HeightRequest = PlatformInfo.IsMac ? 74 : 77 };
            // Each item is inserted at index 0, so the final order is reversed: Options[0] on top,
            // then Options[1], then Options[2].
            _mNoteType.Items.Insert(0, NoteInfo.Options[2], Localizer.GetText(Decode("", "w¥½\u0006\u0011×"), 0, false));
            _mNoteType.Items.Insert(0, NoteInfo.Options[1], Localizer.GetText(Decode("àÂÓÕ¯\u00A0à\u009B³\u0097\u008F\u0082¬hbcp2pCK]r#)=.\u000F", "ëïüö±ÝÌÍÎÏ\u0098"), 0, false));
            _mNoteType.Items.Insert(0, NoteInfo.Options[0], Localizer.GetText(Decode("", "q½W\"v0\u007F$\u0001ÕkÕ<"), 0, false));
            // Selection is made before OnScaleChanged is attached, so the initial selection does
            // not write Scale back or re-apply the style.
            SelectScaleItem();
            _mNoteType.SelectionChanged += OnScaleChanged;
            left.PackStart(_mNoteType);

            var f = new TextLabel(Localizer.GetText(Decode("Ð", "åé3«õâ\tå\u000B¨"), 0, false));
            f.Font = cr.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            var mt = new HBox { MarginTop = 30 };
            mt.PackStart(f);

            // The menu button sits at the far end of the presets header row.
            _mMenuButton = CreateIconButton(Decode("ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-C|yxC^\u001Ay7=$80\u0016B2\u0019õáàø³ÔÅÕ", "6uh~&ºÝ¶"), Decode("2¼íÎ­ä¿)å", "\u0097}\u0018»Àa<"));
            _mMenuButton.HasMenu = true;
            _mMenuButton.MenuRequested += OnMenuButtonClicked;
            mt.PackEnd(_mMenuButton);

            left.PackStart(mt);
            _mFeatured = new ThemedListBox { WidthRequest = 150, HeightRequest = 180 };
            // Filling the list can set NoteTypeInfo.Name and insert the current style; this
            // happens before the change handler is attached.
            FillPresets();
            _mFeatured.SelectionChanged += OnPresetChanged;
            left.PackStart(_mFeatured);

            // The preview only displays the style: zoom is reset, editing is disabled and scroll
            // bars are hidden.
            _mView.Renderer.ResetZoom();
            _mView.Renderer.IsReadOnly = true;
            _mView.Renderer.HideScrollBars = true;
            _mView.ContextMenuRequested += OnContextMenu;

            _mMainNoteView.WidthRequest = 600;

            FrameBox mainFb = new FrameBox(_mMainNoteView) { BorderWidth = 1, BorderColor = Skin.FrameBorder };
            right.PackStart(mainFb, true, true);

            // The sample content comes from a manifest resource in this assembly. If the resource
            // is missing, the stream is null and the StreamReader constructor throws
            // ArgumentNullException.
            var asm = Assembly.GetAssembly(typeof(Post));
            var resourceName = Decode("ÑäöØÓÉÆØ\u0093\u0080®¡²\u0094\u0088\u009EÛ¯k~`zE\tj\\]/%6+q(\u0002\0\u001EñÝøòóÀÿÒ×±¤ªø°\u0080", "");
            string info;
            using (var stream = asm.GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                info = reader.ReadToEnd();
            // The resource text is loaded under the model's root so that the applied style has
            // content to show.
            _mView.Renderer.Model.LoadText(_mView.Renderer.Model.Root, info);
        }

        /// <summary>
        /// Marks every mouse-down on the preview as handled.
        /// </summary>
        void OnViewMouseDown(object s, ViewClickEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Does nothing; BuildContent installs it as the preview's click callback.
        /// </summary>
        public void OnViewClick(float x, float y, ModelPoint point)
        {
        }

        /// <summary>
        /// Takes the button's menu from Menus.ForButton. On platforms that track menus, it keeps
        /// the button pressed and CanAutoClose false until the menu's Closed event resets both.
        /// </summary>
        void OnMenuButtonClicked(object sender, EventArgs e)
        {
            _mCurMenu = Menus.ForButton(_mMenuButton);
            if (PlatformInfo.TracksMenus)
            {
                _mMenuButton.IsPressed = true;
                _mIsMenuOpen = true;
                _mCurMenu.Closed += (x, y) => { _mMenuButton.IsPressed = false; _mIsMenuOpen = false; };
            }
        }

        /// <summary>
        /// Scans the scale options in order and selects the first whose value equals Scale exactly.
        /// If no option matches, the current selection is left as it is.
        /// </summary>
        void SelectScaleItem()
        {
            IEnumerator<object> items = _mNoteType.Items.GetEnumerator();
            while (items.MoveNext())
            {
                if ((float)items.Current == NoteTypeInfo.Scale) { _mNoteType.SelectedItem = items.Current; return; }
            }
        }

        /// <summary>
        /// Builds one row with a 90-wide label and a colour button. The button starts with
        /// SKColor.Empty until UpdateColorButtons sets its colour. A click on the row opens the
        /// colour dialog.
        /// </summary>
        void AddColorRow(NoteColorType type, VBox box)
        {
            var row = new HBox();
            string text = null;
            // Picks the localized label for the colour type; a value not in the switch leaves text
            // null.
            switch (type)
            {
                case NoteColorType.Child:
                    text = Localizer.GetText(Decode("lFWQ+,|\u0017\u000F\u0013\u000B\u0006(ëïüý±öÌÓÞ", "Ùß\u0096×»a"), 0, false);
                    break;
                case NoteColorType.Link:
                    text = Localizer.GetText(Decode("", "ìI\u0007ÒFõEÚ\u0087"), 0, false);
                    break;
                case NoteColorType.Thought:
                    text = Localizer.GetText(Decode("\u000E893\t\nZ5íýõäÊÍÉÞßï\u0084¦¸¶", ""), 0, false);
                    break;
                case NoteColorType.Parent:
                    text = Localizer.GetText(Decode("9íêþöÇ\u0089àÚÈ¦¹\u0085°º\u008B\u0088Ú¸vxbwm", "ù\u0084Ü\"\u008BdLÑ~È"), 0, false);
                    break;
                case NoteColorType.SlaveLink:
                    text = Localizer.GetText(Decode("\u00A0\u0082\u0093\u0095no!XrPNAm(\"#0r'\u000F\u0002\u0013\u000Béý", "\u0095m+¶µý\u0018"), 0, false);
                    break;
                case NoteColorType.SlaveUpDown:
                    text = Localizer.GetText(Decode("", ""), 0, false);
                    break;
            }
            var label = new TextLabel(text) { WidthRequest = 90 };
            row.PackStart(label);
            var button = CreateColorButton(SKColor.Empty);
            row.PackStart(button);
            box.PackStart(row);
            row.ButtonReleased += CreateColorClickHandler(button, type);
            // On Mac, the button and the label also get their own handlers.
            if (PlatformInfo.IsMac)
            {
                button.ButtonReleased += CreateColorClickHandler(button, type);
                label.ButtonReleased += CreateColorClickHandler(button, type);
            }
            // Stores the button in the field that UpdateColorButtons and the preset logic refresh
            // for this type.
            switch (type)
            {
                case NoteColorType.Child:
                    _mNoteColorChild = button;
                    break;
                case NoteColorType.Link:
                    _mNoteColorLink = button;
                    break;
                case NoteColorType.Thought:
                    _mNoteColorThought = button;
                    break;
                case NoteColorType.Parent:
                    _mNoteColorParent = button;
                    break;
                case NoteColorType.SlaveLink:
                    _mNoteColorSlaveLink = button;
                    break;
                case NoteColorType.SlaveUpDown:
                    _mNoteColorSlaveUpDown = button;
                    break;
            }
        }

        /// <summary>
        /// Alpha is forced to 255, so the buttons always show the colour as opaque, whatever alpha
        /// is stored.
        /// </summary>
        void UpdateColorButtons()
        {
            _mNoteColorChild.Color = XwtUtil.ToXwtColor(NoteTypeInfo.ChildColor.WithAlpha(255));
            _mNoteColorLink.Color = XwtUtil.ToXwtColor(NoteTypeInfo.LinkColor.WithAlpha(255));
            _mNoteColorThought.Color = XwtUtil.ToXwtColor(NoteTypeInfo.ThoughtColor.WithAlpha(255));
            _mNoteColorParent.Color = XwtUtil.ToXwtColor(NoteTypeInfo.ParentColor.WithAlpha(255));
            _mNoteColorSlaveLink.Color = XwtUtil.ToXwtColor(NoteTypeInfo.SlaveLinkColor.WithAlpha(255));
            _mNoteColorSlaveUpDown.Color = XwtUtil.ToXwtColor(NoteTypeInfo.SlaveUpDownColor.WithAlpha(255));
        }

        /// <summary>
        /// Creates the small swatch button used in each colour row.
        /// </summary>
        ColorButton CreateColorButton(SKColor color)
        {
            return new ColorButton(XwtUtil.ToXwtColor(color), 6, 6, 8) { HeightRequest = 14, WidthRequest = 12 };
        }

        /// <summary>
        /// Returns a closure over the button and the colour type. Each click disposes any previous
        /// dialog and opens a new one at the button, seeded with the button's colour. When the
        /// dialog finishes with a colour, the button, the matching NoteTypeInfo property and the
        /// preview are all updated.
        /// </summary>
        EventHandler<ButtonEventArgs> CreateColorClickHandler(ColorButton button, NoteColorType type)
        {
            return (sender, e) =>
            {
                if (_mColorDialog != null)
                    _mColorDialog.Dispose();
                _mColorDialog = new ColorDialog(button, ColorUtil.FromXwt(button.Color), WelreLio.Graphics.Color.Empty, false, 0, -8);
                _mColorDialog.Finished += () =>
                {
                    if (_mColorDialog.SelectedColor.HasValue)
                    {
                        // The chosen colour goes to the button first, and the property is then
                        // read back from button.Color, so NoteTypeInfo holds exactly what the
                        // button shows.
                        button.Color = ColorUtil.ToXwt(_mColorDialog.SelectedColor.Value);
                        switch (type)
                        {
                            case NoteColorType.Child:
                                NoteTypeInfo.ChildColor = XwtUtil.ToSKColor(button.Color);
                                break;
                            case NoteColorType.Link:
                                NoteTypeInfo.LinkColor = XwtUtil.ToSKColor(button.Color);
                                break;
                            case NoteColorType.Thought:
                                NoteTypeInfo.ThoughtColor = XwtUtil.ToSKColor(button.Color);
                                break;
                            case NoteColorType.Parent:
                                NoteTypeInfo.ParentColor = XwtUtil.ToSKColor(button.Color);
                                break;
                            case NoteColorType.SlaveLink:
                                NoteTypeInfo.SlaveLinkColor = XwtUtil.ToSKColor(button.Color);
                                break;
                            case NoteColorType.SlaveUpDown:
                                NoteTypeInfo.SlaveUpDownColor = XwtUtil.ToSKColor(button.Color);
                                break;
                        }
                        // Redraws the preview and rebuilds the preset list to match the new
                        // colour.
                        ApplyStyle();
                    }
                };
                // The cast to HBox depends on AddColorRow packing the button directly into its
                // row.
                var row = (HBox)button.Parent;
                var oldBackground = row.BackgroundColor;
                row.BackgroundColor = Skin.SelectedRowBackground;
                // The row stays highlighted while the dialog is alive. The old background comes
                // back when the dialog is disposed, for example when the next click replaces it.
                _mColorDialog.Disposed += (s, a) => { row.BackgroundColor = oldBackground; };
                _mColorDialog.Show();
            };
        }

        /// <summary>
        /// Unboxes the selected option as the new scale and re-applies the style, which also
        /// rebuilds the preset list.
        /// </summary>
        void OnScaleChanged(object sender, EventArgs e)
        {
            NoteTypeInfo.Scale = (float)_mNoteType.SelectedItem;
            ApplyStyle();
        }

        /// <summary>
        /// Header rows carry null and are ignored. The preview is styled from the preset itself,
        /// and a copy becomes the working style. ApplyStyle is not called here, so the preset list
        /// is not rebuilt from inside its own selection change.
        /// </summary>
        void OnPresetChanged(object sender, EventArgs e)
        {
            var info = (NoteInfo)_mFeatured.SelectedItem;
            if (info != null)
            {
                _mView.Renderer.ApplyStyle(info, false);
                NoteTypeInfo = info.Copy();
                UpdateColorButtons();
                SelectScaleItem();
            }
        }

        /// <summary>
        /// Rebuilds the list. For each of three categories it adds a null header row, then every
        /// preset whose Category equals that category, in GetKeys order. A preset that matches the
        /// working style gives its Name to NoteTypeInfo. If none matches, the working style is
        /// inserted at the top under a localized name, and the matching row is then selected.
        /// </summary>
        void FillPresets()
        {
            _mFeatured.Items.Clear();
            var notFound = true;
            var keys = _mPresets.GetKeys();
            foreach (string category in new string[] { Decode("ÃÿúÌß", ""), Decode("/\u0013\u000Bë", "\u0091ªÆh"), Decode("Oey", "b\u0018®ßþìòé") }) {
                // The header text is localized from a fixed prefix joined with the category.
                var group = Localizer.GetText(Decode("\u00012ÞåêíÜßéëålVJAQLIÀÈÊßæÆæ¡¾´»¾äîðïá¿", "N\u0014ãOí\u00ADoM\u009B»5l1") + category, 0, false);
                _mFeatured.Items.Add(null, group);
                foreach (string key in keys) {
                    var info = _mPresets.Get(key);
                    // A preset whose Category is none of the three is never listed.
                    if (info.Category == category) {
                        _mFeatured.Items.Add(info, Decode("õüÃÊ", "aD\u0005+1\u0080°ü") + key);
                        if (info.Matches(NoteTypeInfo))
                        {
                            notFound = false;
                            // When several presets match, the last one listed decides the name.
                            NoteTypeInfo.Name = info.Name;
                        }
                    }
                }

            }
            if (notFound)
            {
                NoteTypeInfo.Name = Localizer.GetText(Decode("1Ô·ë²\u0081b5\u007f[]Ù", ")`ôIJ~Þ"), 0, false);
                // The working instance itself, not a copy, becomes the top row.
                _mFeatured.Items.Insert(0, NoteTypeInfo, NoteTypeInfo.Name);
            }
            SelectPreset();
        }

        /// <summary>
        /// Selects and scrolls to the first row whose NoteInfo Name equals the working style's
        /// Name; header rows are null and skipped. With no match, the selection is left unchanged.
        /// </summary>
        private void SelectPreset()
        {
            IEnumerator<object> items = _mFeatured.Items.GetEnumerator();
            while (items.MoveNext())
            {
                var info = (NoteInfo)items.Current;
                if (info != null && info.Name == NoteTypeInfo.Name)
                {
                    _mFeatured.SelectedItem = info;
                    _mFeatured.ScrollToRow(_mFeatured.SelectedRow);
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the preview's context menu for whatever the click point hits. On menu-tracking
        /// platforms, requests are ignored while a menu is open. Items for font and weight are
        /// always added. Text colour, baseline, underline and shadow are added for kinds in the
        /// Link to SlaveLink range. Alignment and bold or italic are added for every kind other
        /// than General.
        /// </summary>
        void OnContextMenu(object sender, ViewMenuEventArgs e)
        {
            e.Handled = true;
            if (PlatformInfo.TracksMenus && _mMenuCloseTime > DateTime.UtcNow)
                return;

            // Mouse coordinates are turned into model coordinates before hit testing.
            var point = _mView.Renderer.ToModelPoint(new SKPoint(e.X, e.Y), true);
            LabelAlignment hitAlignment = default;
            var t = _mView.Renderer.Model.HitTestLink(point, point, ref hitAlignment, false);
            // The test relies on the numeric order of LinkKind: any result below Link or above
            // SlaveLink is treated as General.
            if (t < LinkKind.Link || t > LinkKind.SlaveLink)
                t = LinkKind.General;

            var menu = Menus.Create();
            var title = "";
            switch(t)
            {
                case LinkKind.General:
                    title = Localizer.GetText(Decode("¨Ý©¯«³\u00ad§ÔÚÚ¦Ç¢\u0082ßÒÑàá", "t¶ÎÍ\nª?ó]Ë\u001D"), 0, false);
                    break;
                case LinkKind.Link:
                    title = Localizer.GetText(Decode("", "ýù\u0086 ßNÇv"), 0, false);
                    break;
                case LinkKind.Relationship:
                    title = Localizer.GetText(Decode("êÜÝ¯¥¶ö\u0091\u0089\u0099\u0091\u0088Wbtuz\u0008~AY6 $;;", "©«S\u0006ø¦¹Ù\r\u0002"), 0, false);
                    break;
                case LinkKind.Note:
                    title = Localizer.GetText(Decode("ËÿüÈÄÕ\u0097\u008E¨º°¯·\u0082\u0094\u0095e)Fp}GC__\u000E", "`ÓÊ\u0090ý\u009A=\u0010$?·L°"), 0, false);
                    break;
                case LinkKind.ParentLink:
                    title = Localizer.GetText(Decode("¶\u0090`d`q3jDF\\3\u0013&01\u0006D9\u001D\u001Eâäúü\u0090", "\u0010£Ã{Ù\u00A0eB\u0011^q"), 0, false);
                    break;
                case LinkKind.SlaveUpDownLink:
                    title = Localizer.GetText(Decode("EanzrC\u0005|V4\"=\u00014\u0006\u0007\u0014V7ãìðòÌÎ\u0083", "Á¢/mjÃ5L'úPX"), 0, false);
                    break;
                case LinkKind.SlaveLink:
                    title = Localizer.GetText(Decode("âÄÕ×\u00AD®þ\u0099±\u0091\u0089\u0080®jl}r0mIR^(&(b", "ÞÝÎ\u001BSk\u009Cíß"), 0, false);
                    break;
            }

            var header = new MenuItem(title);
            // The disabled first item only shows which kind of element the menu edits.
            header.Sensitive = false;
            menu.Items.Add(header);
            menu.Items.Add(Menus.Separator());

            // The item text joins a localized label, a separator and the current font name for
            // this kind.
            var changeFont = new MenuItem(string.Concat(Localizer.GetText(Decode("", ""), 0, false), Decode("iz", "¸òù\u00AD!é\u0015Ë'k"), NoteTypeInfo.GetFont(t)));
            changeFont.Clicked += (s, a) =>
            {
                // The font picker opens over the preview at the click position. Each FontChanged
                // event stores the font for this kind and re-applies the style.
                var fd = new FontPickerDialog(_mMainNoteView, NoteTypeInfo.GetFont(t), null, new Xwt.Point(e.X, e.Y));
                fd.FontChanged += (s2, a2) =>
                {
                    NoteTypeInfo.SetFont(t, fd.SelectedFont);
                    ApplyStyle();
                };
                fd.Show();
            };
            menu.Items.Add(changeFont);

            var sm = new MenuItem(Localizer.GetText(Decode("\u0084®¯¹³\u0084Ä¿\u0097tb}AtFGT\u0016h#$33\u0016", "¸å¯ãï²"), 0, false));
            sm.SubMenu = new ThemedMenu();
            menu.Items.Add(sm);
            var items = sm.SubMenu.Items;

            // Offers nine weights, 100 to 900 in steps of 100. w is copied on each pass because a
            // for-loop variable is shared by all iterations, and without the copy every closure
            // would see the final value.
            for (var a = 100; a <= 900; a += 100)
            {
                var w = a;
                CheckBoxMenuItem item = CheckItem.Create(w.ToString() ?? "", false);
                item.Clicked += (s, ea) =>
                {
                    NoteTypeInfo.SetFontWeight(t, w);
                    ApplyStyle();
                };
                // Only an exact match is checked, so a stored weight that is not one of the nine
                // leaves every item unchecked.
                item.Checked = NoteTypeInfo.GetFontWeight(t) == w;
                items.Add(item);
            }

            // Runs after the submenu items are added.
            XwtUtil.AdjustMenu(sm.SubMenu);

            if (t >= LinkKind.Link && t <= LinkKind.SlaveLink)
            {
                sm = new MenuItem(Localizer.GetText(Decode("7\u0013àäàñ³êÄÆÜ³\u0093¦°±\u0086Ä²\u0097lh|", "N!3Ð\u009E+Ô;´1\u0082E"), 0, false));
                sm.SubMenu = new ThemedMenu();
                menu.Items.Add(sm);
                var colorItems = sm.SubMenu.Items;
                // "Default" clears the text colour (null), so GetTextColor has no value; exactly
                // one of the two items is checked.
                var defaultColorItem = CheckItem.Create(Localizer.GetText(Decode("", ""), 0, false), false);
                defaultColorItem.Clicked += (s, ea) =>
                {
                    NoteTypeInfo.SetTextColor(t, null);
                    ApplyStyle();
                };
                var isDefaultColor = !NoteTypeInfo.GetTextColor(t).HasValue;
                defaultColorItem.Checked = isDefaultColor;
                colorItems.Add(defaultColorItem);
                var customColorItem = CheckItem.Create(Localizer.GetText(Decode("_KH\\XYk\u0002<.\u0004\u001B;\u001E\u0018éî¼ÚÕÔÚÚÑ\u0080¥½·\u00AD", "Êù¿\u0096"), 0, false), false);
                customColorItem.Clicked += (s, ea) =>
                {
                    // "Custom" opens the dialog, seeded with the current text colour or the link
                    // colour.
                    ShowTextColorDialog(t);
                };
                customColorItem.Checked = !isDefaultColor;
                colorItems.Add(customColorItem);
                XwtUtil.AdjustMenu(sm.SubMenu);

                sm = new MenuItem(Localizer.GetText(Decode("", ""), 0, false));
                var defaultText = Localizer.GetText(Decode("êÜÝ¯¥¶ö\u0091\u0089\u0099\u0091\u0088Wbtuz\u0008iQ]#<<#", ""), 0, false);
                sm.SubMenu = new ThemedMenu();
                menu.Items.Add(sm);
                var _items = sm.SubMenu.Items;
                CheckBoxMenuItem underlineItem, shadowItem;
                // Offsets are whole hundredths: -6 becomes -0.06 and 14 becomes 0.14, giving 13
                // items. An item is checked only when the stored float equals o / 100f exactly.
                foreach (var o in new int[] { -6, -4, -2, -1, 0, 1, 2, 4, 6, 8, 10, 12, 14 })
                {
                    var offset = o / 100f;
                    // Only the zero entry gets an extra label built around the default text.
                    var name = o == 0 ? string.Concat(Decode("yH", "\\õ¥a\\\u008AEáËÏ"), defaultText, Decode("Õ", "[bã[")) : "";
                    CheckBoxMenuItem offsetItem = CheckItem.Create(string.Concat(o.ToString(), Decode("C", "ØØÇÑ"), name), false);
                    offsetItem.Clicked += (s, ea) =>
                    {
                        NoteTypeInfo.SetBaselineOffset(t, offset);
                        ApplyStyle();
                    };
                    offsetItem.Checked = NoteTypeInfo.GetBaselineOffset(t) == offset;
                    _items.Add(offsetItem);
                }

                XwtUtil.AdjustMenu(sm.SubMenu);

                // Underline and shadow each flip their current value when clicked; the check mark
                // shows the state when the menu was built.
                underlineItem = CheckItem.Create(Localizer.GetText(Decode("", "é$Vj*"), 0, false), false);
                underlineItem.Checked = NoteTypeInfo.HasUnderline(t);
                underlineItem.Clicked += (x, ea) =>
                {
                    NoteTypeInfo.SetUnderline(t, !NoteTypeInfo.HasUnderline(t));
                    ApplyStyle();
                };
                menu.Items.Add(underlineItem);

                shadowItem = CheckItem.Create(Localizer.GetText(Decode("", ";\u008Fè%Y´]g"), 0, false), false);
                shadowItem.Checked = NoteTypeInfo.HasShadow(t);
                shadowItem.Clicked += (x, ea) =>
                {
                    NoteTypeInfo.SetShadow(t, !NoteTypeInfo.HasShadow(t));
                    ApplyStyle();
                };
                menu.Items.Add(shadowItem);
            }

            // The three alignment items write one LabelAlignment each, and the item matching the
            // current alignment is checked.
            if (t != LinkKind.General)
            {
                menu.Items.Add(Menus.Separator());
                CheckBoxMenuItem alignItem = CheckItem.Create(Localizer.GetText(Decode("ÛýèÓóÉ¾ïçõæîÆËÙÐÞ×ñâÞûæñ¿", "\u00999\u0007["), 0, false), false);
                alignItem.Clicked += (x, ea) =>
                {
                    NoteTypeInfo.SetAlignment(t, LabelAlignment.Left);
                    ApplyStyle();
                };
                alignItem.Checked = NoteTypeInfo.GetAlignment(t) == LabelAlignment.Left;
                menu.Items.Add(alignItem);

                alignItem = CheckItem.Create(Localizer.GetText(Decode("ñÕçéÕ³âîÊÌÖÕ×ÐÞºþP:ZWQkNZP", "bGl7\u001FÁ-"), 0, false), false);
                alignItem.Clicked += (x, ea) =>
                {
                    NoteTypeInfo.SetAlignment(t, LabelAlignment.Center);
                    ApplyStyle();
                };
                alignItem.Checked = NoteTypeInfo.GetAlignment(t) == LabelAlignment.Center;
                menu.Items.Add(alignItem);

                alignItem = CheckItem.Create(Localizer.GetText(Decode("àÂÓÕ¯\u00A0à\u009B³\u0097\u008F\u0082¬hbcp2qCVPK\u000C8'/\u000B\u000F\t", "É¢ôCòP"), 0, false), false);
                alignItem.Clicked += (x, ea) =>
                {
                    NoteTypeInfo.SetAlignment(t, LabelAlignment.Right);
                    ApplyStyle();
                };
                alignItem.Checked = NoteTypeInfo.GetAlignment(t) == LabelAlignment.Right;
                menu.Items.Add(alignItem);
                menu.Items.Add(Menus.Separator());

                // Toggles only the bold part and keeps italic: Regular↔Bold and Italic↔BoldItalic.
                // Any other style value is written back unchanged.
                alignItem = CheckItem.Create(Localizer.GetText(Decode("=éæâúû\u008DäÞÌÚµ\u0099¼¾\u008F\u008CÞ»\u0097hhUyM_U", "a\u0019©U\u0086V"), 0, false), false);
                alignItem.Clicked += (x, ea) =>
                {
                    var style = NoteTypeInfo.GetFontStyle(t);
                    if (style == LabelFontStyle.BoldItalic)
                        style = LabelFontStyle.Italic;
                    else if (style == LabelFontStyle.Regular)
                        style = LabelFontStyle.Bold;
                    else if (style == LabelFontStyle.Bold)
                        style = LabelFontStyle.Regular;
                    else if (style == LabelFontStyle.Italic)
                        style = LabelFontStyle.BoldItalic;
                    NoteTypeInfo.SetFontStyle(t, style);
                    ApplyStyle();
                };
                alignItem.Checked = NoteTypeInfo.GetFontStyle(t) == LabelFontStyle.Bold || NoteTypeInfo.GetFontStyle(t) == LabelFontStyle.BoldItalic;
                menu.Items.Add(alignItem);

                // Toggles only the italic part and keeps bold: Regular↔Italic and Bold↔BoldItalic.
                alignItem = CheckItem.Create(Localizer.GetText(Decode("J|}OEV\u0016q)91(6\u0001\u0015\u001A\u001B«ÀúôÄêÊÚÒ³", "\u008B÷1YQ"), 0, false), false);
                alignItem.Clicked += (x, ea) =>
                {
                    var style = NoteTypeInfo.GetFontStyle(t);
                    if (style == LabelFontStyle.BoldItalic)
                        style = LabelFontStyle.Bold;
                    else if (style == LabelFontStyle.Regular)
                        style = LabelFontStyle.Italic;
                    else if (style == LabelFontStyle.Bold)
                        style = LabelFontStyle.BoldItalic;
                    else if (style == LabelFontStyle.Italic)
                        style = LabelFontStyle.Regular;
                    NoteTypeInfo.SetFontStyle(t, style);
                    ApplyStyle();
                };
                alignItem.Checked = NoteTypeInfo.GetFontStyle(t) == LabelFontStyle.Italic || NoteTypeInfo.GetFontStyle(t) == LabelFontStyle.BoldItalic;
                menu.Items.Add(alignItem);
            }

            // The flag and the MaxValue close time are set before Popup. Closed then records the
            // real close time, which ends the block at the top of this method.
            if (PlatformInfo.TracksMenus)
            {
                _mIsMenuOpen = true;
                menu.Closed += (x, ea) => { _mMenuCloseTime = DateTime.UtcNow; _mIsMenuOpen = false; };
                _mMenuCloseTime = DateTime.MaxValue;
            }

            // The menu pops up over the panel's content.
            menu.Popup(Content);
        }

        /// <summary>
        /// Auto-close is held back while a tracked menu is open, so choosing a menu item does not
        /// close the panel.
        /// </summary>
        public override bool CanAutoClose
        {
            get
            {
                return !_mIsMenuOpen;
            }
        }

        /// <summary>
        /// Copies the RGB channels and forces alpha to 255.
        /// </summary>
        static WelreLio.Graphics.Color ToBrainColor(SKColor color) { return WelreLio.Graphics.Color.FromArgb(255, (int)color.Red, (int)color.Green, (int)color.Blue); }
        /// <summary>
        /// Disposes any earlier dialog and opens a colour dialog over the preview. It is seeded
        /// with the kind's text colour, or LinkColor if none is set, and LinkColor is always passed
        /// as the second colour. On a finished selection it stores the text colour for the kind and
        /// re-applies the style.
        /// </summary>
        private void ShowTextColorDialog(LinkKind kind)
        {
            if (_mColorDialog != null)
                _mColorDialog.Dispose();

            SKColor? l = NoteTypeInfo.GetTextColor(kind);

            WelreLio.Graphics.Color? proColor = ToBrainColor(NoteTypeInfo.LinkColor);
            if (l.HasValue)
                proColor = ToBrainColor(l.Value);

            WelreLio.Graphics.Color oldcol = ToBrainColor(NoteTypeInfo.LinkColor);
            _mColorDialog = new ColorDialog(_mMainNoteView, proColor, oldcol, false, 0, -8);
            _mColorDialog.Finished += () =>
            {
                if (_mColorDialog.SelectedColor.HasValue)
                {
                    NoteTypeInfo.SetTextColor(kind, ColorUtil.ToSKColor(_mColorDialog.SelectedColor.Value));
                    ApplyStyle();
                }
            };
            _mColorDialog.Show();
        }
        /// <summary>
        /// Every edit made through the controls and menus ends here. Rebuilding the presets keeps
        /// the selected row and the unmatched entry in step with the edited style.
        /// </summary>
        void ApplyStyle()
        {
            _mView.Renderer.ApplyStyle(NoteTypeInfo, false);
            FillPresets();
        }

        /// <summary>
        /// Puts the serialized style on the clipboard in the text form that Parse reads back.
        /// </summary>
        public void CopyStyle()
        {
            Xwt.Clipboard.SetText(GetStyleText());
        }

        /// <summary>
        /// Returns null when the clipboard holds no text or Parse throws. A parse failure is logged
        /// as a warning with the exception and the clipboard text.
        /// </summary>
        public NoteInfo ReadStyleFromClipboard()
        {
            if (Xwt.Clipboard.ContainsText())
            {
                var s = Xwt.Clipboard.GetText();

                NoteInfo nt = null;
                try
                {
                    nt = NoteInfo.Parse(s);
                }
                catch (Exception ex)
                {
                    _m_logger.Warn(WelreLio.Core.Logging.LogMessage.Format(Decode("´\u0099\u009D\u009Bmmb6mEYAP. n60\n\u001A\u0013\u0017\u001Eôé´ïÇÑÄ½", "\u0089£Îèø") + string.Format("{0}", ex) + Decode("L`yvh", "\u0096\u0097³dLÛ")
                                                                     + s, Array.Empty<object>()), 634);
                }
                return nt;
            }
            return null;
        }
        #region Add

        /// <summary>
        /// Merges the clipboard style into the working style instead of replacing it; nothing
        /// changes when the clipboard gives null.
        /// </summary>
        public void PasteStyleInto()
        {
            var nt = ReadStyleFromClipboard();
            if (nt != null)
            {
                NoteTypeInfo.Merge(nt);
                ApplyStyle();
            }
        }
        /// <summary>
        /// Replaces the working style with the parsed instance itself and re-applies it.
        /// </summary>
        public void PasteStyle()
        {
            var nt = ReadStyleFromClipboard();
            if (nt != null)
            {
                NoteTypeInfo = nt;
                ApplyStyle();
            }
        }
        public string GetStyleText()
        {
            return NoteTypeInfo.Serialize();
        }
        /// <summary>
        /// If parsing fails, it shows an error, logs the exception with the text, and leaves the
        /// style unchanged. On success, the text is parsed again and that second result becomes the
        /// working style.
        /// </summary>
        public void SetStyleText(string c)
        {
            NoteInfo r = null;
            try
            {
                r = NoteInfo.Parse(c);
            }
            catch (Exception ex)
            {
                _mMessages.ShowError(Localizer.GetText(Decode("", ""), 0, false),
                Localizer.GetText(Decode("\u008E¸¹³\u0089\u008AÚµl~tkKNHY^l\0='1\u0017\u0018#\u001BóûêÆïËÉÞÜ\u00AD", ""), 1, false));
                _m_logger.Error(WelreLio.Core.Logging.LogMessage.Format(Decode("", "\u0085E\"6ÂÞÅ¢â") + string.Format("{0}", ex) + Decode("", "")
                + c, Array.Empty<object>()), 669);
            }
            if (r != null)
            {
                NoteTypeInfo = NoteInfo.Parse(c);
                ApplyStyle();
            }
        }
        #endregion

        /// <summary>
        /// Static logger used by the clipboard and text parsing paths.
        /// </summary>
        protected static readonly WelreLio.Core.Logging.ILogger _m_logger = WelreLio.Core.Logging.LogManager.For(Decode("", "¶ûX¼#"));

        /// <summary>
        /// Selects one of the six colour buttons and its NoteInfo colour property in AddColorRow
        /// and the colour click handler.
        /// </summary>
        private enum NoteColorType
        {
            Child = 0,
            Link = 1,
            Thought = 2,
            Parent = 3,
            SlaveLink = 4,
            SlaveUpDown = 5,
        }
    }

}
