/*
 * Defines Xwt test windows and a thought chooser dialog. TestWindow stacks a tick-to-date
 * converter, a small tree, buttons, a clickable image and a canvas that paints a rounded
 * rectangle. CanvasTestWindow places a label and a button on a canvas passed to the dragging
 * helper. ThoughtChooserDialog builds a message from the properties found on the given thoughts,
 * then lets the user pick a thought through a search popup. ChosenThought holds the pick, and
 * UpdateSelection copies it into the picker and enables OK only when it is set. Each class has its
 * own static XOR helper that produces its display strings at runtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio.Data;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    /// <summary>
    /// A test window with a text entry which has a placeholder text and dynamically updates a second entry.
    /// </summary>
    public class TestWindow : Xwt.Window
    {
        /// <summary>
        /// Builds the whole layout and then calls Show, so the window is displayed as soon as it is
        /// constructed.
        /// </summary>
        public TestWindow()
        {
            ShowInTaskbar = false;
            Resizable = false;
            Title = X_DECODER(".\u0010\u000C\u001AÒäùþ\u0082êßÙÈ\u00A0¾§¿\u0093ÈÀÖ©`\u007Fg:eANZR#", "O¤¹¼ß\u000B×£µ\u009D\u0080");
            var box = new Xwt.VBox();
            Content = box;

            var textEntry = new CustomTextEntry() { PlaceholderText = X_DECODER("", "Î\u0006Õé") };
            // The output entry is insensitive so the user cannot edit it; only the Changed handler
            // below writes to it.
            var output = new CustomTextEntry() { PlaceholderText = X_DECODER("", "êtðî\u0092ñ"), Sensitive = false };

            textEntry.Changed += (sender, e) =>
            {
                long digits;
                // TryParse rejects non-numeric text and values beyond the long range, and the tick
                // bounds keep new DateTime from throwing ArgumentOutOfRangeException. For example,
                // "0" gives midnight on 1 January of year 1.
                if (long.TryParse(textEntry.Text, out digits) && digits >= DateTime.MinValue.Ticks && digits <= DateTime.MaxValue.Ticks)
                {
                    output.Text = string.Format(X_DECODER("\u001E\\I=ü", ""), new DateTime(digits));
                    // Every keystroke that yields a valid tick count overwrites the clipboard with
                    // the formatted date.
                    Xwt.Clipboard.SetText(output.Text);
                }
                else
                    output.Text = X_DECODER("", "7¸oC)ì\t");
            };

            box.PackStart(textEntry);
            box.PackStart(output);


            var ewwe = CreateTree();
            ewwe.WidthRequest = 400;
            box.PackStart(ewwe);

            var buttonOK = new ThemedButton(X_DECODER("çÊ¥ç\u008D\u00A0¯\u0097\u0085\u009CØSooqsT", "aT3ÉÁT\u0093ð\u008F¨§"));
            buttonOK.Clicked += (sender, e) =>
            {
                Ui.WindowHelper.Accept(this);
            };
            var buttonCancel = new ThemedButton(X_DECODER("6g<Ҩ", "ù\u009A\u0010NÉÝ"));
            buttonCancel.Clicked += (sender, e) =>
            {
                Ui.WindowHelper.Cancel(this, false);
            };

            // Cancel is packed before OK, so it appears above OK in the vertical box.
            box.PackStart(buttonCancel);
            box.PackStart(buttonOK);

            var loader = new ImageWidget(
                ImageLoader.Load(X_DECODER("", "}^\u009CÝ&)[\u009E0¦"), true).WithBoxSize(100),
                ImageWidget.Scaling.Fit
            );

            box.PackStart(loader);

            loader.ButtonPressed += (sender, e) =>
            {
                // Marking the press as handled stops further processing of it; the release still
                // reaches its own handler below.
                e.Handled = true;
                Console.WriteLine(X_DECODER("", ""));
            };

            loader.ButtonReleased += (sender, e) =>
            {
                Console.WriteLine(X_DECODER("", "d\\æ+\u0016©\u000Cubù"));
            };

            var canvas = new RoundedRectCanvas();
            box.PackStart(canvas);
            Ui.WindowHelper.ForceSize(canvas, true);
            canvas.WidthRequest = 500;
            canvas.HeightRequest = 400;
            // Focus goes to the first entry so typing reaches the converter straight away.
            textEntry.SetFocus();

            Show();
        }

        /// <summary>
        /// Builds two top-level items, each with children added before the item joins the tree, and
        /// each set to expanded.
        /// </summary>
        TreeWidget CreateTree()
        {
            var ducks = new TreeWidget() { HeightRequest = 100 };

            var xzc = new TestWindow.TextTreeItem(ducks, X_DECODER("¬\u0084\u0094", char.ConvertFromUtf32(0x2A661) + "Q" + char.ConvertFromUtf32(0x10E866) + "ԉҊ؋¹" + char.ConvertFromUtf32(0xDFB71) + char.ConvertFromUtf32(0x104C9E)));
            xzc.AddChild(new TestWindow.TextTreeItem(ducks, X_DECODER("؀͗Ϙ", "\u009C*%¼àaU§")));
            xzc.AddChild(new TestWindow.TextTreeItem(ducks, X_DECODER("ÁÒÑ¤»ï·±\u0088Ë\u0086\u0091d(k\u007F{BN@W#\"", "ìå]|.\u0082×\u000Cë³IÐ")));
            xzc.IsExpanded = true;

            var qsde = new TestWindow.TextTreeItem(ducks, X_DECODER("_ev", "¥t\u0081oÛw/\u009B\rÒÍ"));
            qsde.AddChild(new TestWindow.TextTreeItem(ducks, X_DECODER("", "")));
            qsde.IsExpanded = true;


            ducks.AddItem(xzc);
            ducks.AddItem(qsde);

            return ducks;
        }

        /// <summary>
        /// XORs each character of message with a mask built from the first four characters of
        /// encoder. Example: if those four characters add up to 300, the masks are 300 % 255 = 45
        /// at index 0, 52 at index 1 and 59 at index 2. Each mask is below 256, so only the low
        /// eight bits of a character change. Applying the same key twice restores the input.
        /// </summary>
        static string X_DECODER(string message, string encoder)
        {
            // The int sum is cast to char, which wraps modulo 65536 before the mask arithmetic.
            var c = (char)(encoder[0] + encoder[1] + encoder[2] + encoder[3]);
            var chars = message.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((c + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Tree row that stores one string and draws it in black inside the row bounds.
        /// </summary>
        class TextTreeItem : TreeItem
        {
            string text;
            public TextTreeItem(TreeWidget owner, string itemText) : base(owner, 20, 20)
            {
                text = itemText;
            }

            public override void DrawContent(Context ctx, Rectangle bounds, bool selected)
            {
                // The layout is disposed at the end of each draw call.
                using (var lay = new TextLayout())
                {
                    lay.Text = text;
                    ctx.SetColor(Colors.Black);
                    // Measures the text and centres it vertically. For example, bounds at Y 40
                    // with height 20 and text 14 high give a draw Y of 40 + 3 = 43.
                    var yasd = lay.GetSize().Height;
                    lay.Height = yasd;
                    ctx.DrawTextLayout(lay, bounds.X, bounds.Y + (bounds.Height - yasd) / 2);
                }
            }
        }

        class RoundedRectCanvas : Xwt.Canvas
        {
            protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
            {
                // Insets the canvas bounds by 50 on the left and right and 100 on the top and
                // bottom. With the 500 by 400 size requested above, this fills a 400 by 200
                // rectangle at (50, 100).
                var rect = Bounds;
                rect.X += 50;
                rect.Y += 100;
                rect.Width -= 100;
                rect.Height -= 200;
                ctx.RoundRectangle(rect, 5);
                // The fill uses the theme's accent colour, so the shape follows the active theme.
                ctx.SetColor(Theme.AccentColor);
                ctx.Fill();
            }
        }
    }

    /// <summary>
    /// A test window using canvas as root for draggable widgets
    /// </summary>
    public class CanvasTestWindow : Xwt.Window
    {
        /// <summary>
        /// Fixed 200 by 100 window with a red canvas and a green label, so each widget's extent is
        /// visible.
        /// </summary>
        public CanvasTestWindow()
        {
            Width = 200;
            Height = 100;
            var b = new ThemedButton(X_DECODER("æÄÝ\u0098", "2=¨\u008CQÐ"));
            var l = new ThemedLabel(X_DECODER("8ܰԑ եմؐ", "p\r\u00968:¿"));
            var canvas = new Xwt.Canvas();
            canvas.BackgroundColor = new Color(1, 0, 0);
            // Both callbacks given to the dragging helper return fixed values: false for every
            // item and an empty rectangle.
            Ui.WindowHelper.EnableDragging(this, canvas, 42, 10, (item, x, y, button) =>
            {
                return false;
            }
            , () =>
            {
                return Xwt.Rectangle.Zero;
            });

            // Children sit at fixed canvas offsets, with the label at y 20 above the button at y
            // 40.
            canvas.AddChild(b, 10, 40);
            canvas.AddChild(l, 10, 20);
            l.BackgroundColor = new Color(0, 1, 0);
            Ui.WindowHelper.ForceSize(l, true);

            Show();
        }

        /// <summary>
        /// Same XOR routine as TestWindow's copy.
        /// </summary>
        static string X_DECODER(string message, string encoder)
        {
            var c = (char)(encoder[0] + encoder[1] + encoder[2] + encoder[3]);
            var chars = message.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((c + i * 7) % 255));
            return new string(chars);
        }
    }

    /// <summary>
    /// A dialog for choosing a thought
    /// </summary>
    public class ThoughtChooserDialog : DialogWindow
    {
        readonly Canvas rootCanvas;
        readonly VBox mainBox;
        readonly ThoughtPicker thoughtPicker;
        /// <summary>
        /// Not readonly, because each call to ShowSearchPopup replaces it with a new popup.
        /// </summary>
        ThoughtSearchPopup searchPopup;
        readonly Brain brain;
        /// <summary>
        /// Holds the caller's list by reference and hands the same list to every search popup.
        /// </summary>
        readonly List<WelreLio.Core.Model.ThoughtRecord> selectedThoughts;
        public WelreLio.Core.Model.ThoughtRecord ChosenThought { get; set; }
        public ThoughtChooserDialog(Brain currentBrain,
                                    List<WelreLio.Core.Model.ThoughtRecord>
                                        thoughts)
        {

            brain = currentBrain;
            selectedThoughts = thoughts;

            mainBox = new Xwt.VBox();

            // Starts empty, so the UpdateSelection call at the end of the constructor disables OK.
            ChosenThought = null;

            var messages = new List<string>();


            var cra = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("_i[\t", "o_°WôÈÊ\u009BhÞÄ\u0089."), 0, false);
            var kindMessage = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("ñÕ¢¦¾¿ñ«\u0088\u0086\u009CfYttzEY]T,\n?98\t\u0005\u0010\u000E¯Áìùó", ""), 0, false);
            var colorMessage = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("ïÛØ¬¨©û\u0091\u0086\u0098\u0096\u009DSbbp\u007FWC^V|)#27\u000B\n\u0004Y=êàüè", ""), 0, false);

            // Each check adds at most one message, so the list holds up to three entries in a
            // fixed order: type, tag kind, then colour.
            if (selectedThoughts.Any(se => se.TypeId != null))
                messages.Add(cra);
            if (selectedThoughts.Any(se => se.Info.Kind == WelreLio.Core.Model.ThoughtKind.Tag))
                messages.Add(kindMessage);
            if (selectedThoughts.Any(se => se.BackgroundColorInt != null || se.ForegroundColorInt != null))
                messages.Add(colorMessage); //paint


            string message;
            // Two messages use a two-argument template and three use a template with no arguments;
            // any other count uses a one-argument template filled with the first message.
            if (messages.Count == 2)
                message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("dNOYS$d\u001C=-\u0001\u0008'\u001Eîìóã÷ÊÂðÕ¯®£¿¾\u0090Å¦\u008EnK`x{HBQM\u00013:'5\u0001\u001F\u0005\u001D\u000CËèçèÃÎÕ", ""), new[] { messages.ElementAt(0), messages.ElementAt(1) });
            else if (messages.Count == 3)
                message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("\u0014>?\t\u0003\u0014TÌíýñø÷ÎÞÜ£³§º²\u00A0\u0085\u009F\u009Elnma2wBC]Z\u0005\":=\u000E\0\u0013\u0003?ñøáóÃÝÛÓÎ\u0089®¡ª\u0081\u0080\u008B", "\u008FÀ-Ò$x:"), 0, false);
            else
                message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("åÁÎÚÒ£å\u009F¼\u0092\u0080\u008B¦\u0099hnqmIH@vS-,=1<\u0012C9\u001Eñúñðû", ""), new[] { messages.ElementAt(0) });

            var xzc = new ThemedLabel(message);
            xzc.MarginTop = 10;
            xzc.MarginLeft = 10;
            xzc.WidthRequest = 460;
            // The label is 45 high on Mac and 50 elsewhere.
            xzc.HeightRequest = WelreLio.Core.PlatformInfo.IsMac ? 45 : 50;
            xzc.Wrap = Xwt.WrapMode.Word;
            var hb = new HBox();
            hb.PackStart(xzc);
            mainBox.PackStart(hb);

            var hbox = new HBox() { MarginLeft = 10 };

            var xzc2 = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("¾kh|xy\u000BaVH&-\u001C31\u0001\u0008\u0006\u0010ïéÍúòÅÆØÛËè\u009D¦²\u008F\u0088\u0082\u008Eªnba|J]", "Þ)«G¨úëì\u001B"), 0, false) + X_DECODER("-", "DDÇÆ¹\u0096mor"));
            thoughtPicker = new ThoughtPicker(brain, null, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("sW$ <=O%\n\u0004\u001AáØ÷õÅÄÚÜÓ\u00AD\u0089¾¶¹\u008A\u0084\u0097\u008F-YttzEY`S-<7?*", "6X\u0002¦¹®ë"), 0, false))
            {
                WidthRequest = 180,
                HeightRequest = 30,
                MarginLeft = 10
            };
            hbox.PackStart(xzc2);

            // Click and focus both route to OnPickerActivated, which ignores the event while a
            // popup is open, so only one popup shows at a time.
            thoughtPicker.EntryClicked += OnPickerActivated;
            thoughtPicker.EntryFocused += OnPickerActivated;

            hbox.PackStart(thoughtPicker);

            mainBox.PackStart(hbox);


            rootCanvas = new Xwt.Canvas();
            rootCanvas.AddChild(mainBox);
            // Refits mainBox on each canvas resize, because a canvas does not size its children by
            // itself.
            rootCanvas.BoundsChanged += OnCanvasBoundsChanged;
            Height = 180;
            Width = 525;


            Content = rootCanvas;
            Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("\u0097³\u0080\u0084\u0080\u0091ÓHia}D{JZX'?;6\u000E$\u0001\u001B\u001Aïãòì±òÄÀ×§", "Dª\r×\u0094J.2Å"), 0, false);

            AddButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(X_DECODER("bRZAS-d\u001E\u0013", "ÌÂ\u0091þ\u0085'R"), 0, false), () => { OnCloseClicked(); });

            // UpdateSelection runs last, once the picker and buttons exist, so both start in the
            // no-choice state.
            PackButtons();
            UpdateSelection();
        }

        void OnPickerActivated(object sender, EventArgs e)
        {
            if (searchPopup != null && searchPopup.IsOpen)
                return;
            ShowSearchPopup();
        }

        static string X_DECODER(string message, string encoder)
        {
            var c = (char)(encoder[0] + encoder[1] + encoder[2] + encoder[3]);
            var chars = message.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((c + i * 7) % 255));
            return new string(chars);
        }

        void ShowSearchPopup()
        {
            // The popup is anchored to the picker's screen position, with its width widened to
            // 300.
            var bounds = WidgetGeometry.GetScreenBounds(thoughtPicker);
            bounds.Width = 300;
            // CloseRequested closes whatever popup the field refers to when it is invoked.
            searchPopup = new ThoughtSearchPopup(Content, bounds, thoughtPicker.ParentWindow, brain, selectedThoughts)
            {
                CloseRequested = () =>
                {
                    searchPopup.Close();
                }
            };
            searchPopup.MatchChosen += (sender, args) =>
            {
                // Results with no matches or an empty Guid are ignored. Otherwise the thought is
                // looked up by id, the popup is closed if it still exists, and the picker and OK
                // button are refreshed.
                if (args.MatchCount > 0 && args.Match.Entry.Id != Guid.Empty)
                {
                    ChosenThought = brain.FindThought(args.Match.Entry.Id).Thought;
                    if (searchPopup != null && !searchPopup.IsDisposed)
                        searchPopup.Close();
                    UpdateSelection();
                }
            };
        }

        void UpdateSelection()
        {
            thoughtPicker.SelectedThought = ChosenThought;
            // OK can be pressed only after a thought has been chosen.
            OkButton.Sensitive = ChosenThought != null;
        }

        void OnCloseClicked()
        {
            Close();
        }

        /// <summary>
        /// Closes any popup that is still open so it does not outlive the dialog, then runs the
        /// base close logic.
        /// </summary>
        protected override void OnClosed()
        {
            if (searchPopup != null && !searchPopup.IsDisposed)
                searchPopup.Close();
            base.OnClosed();
        }

        void OnCanvasBoundsChanged(object sender, EventArgs e)//canvas
        {
            // Sizes mainBox to the canvas's full current bounds.
            CanvasLayout.FitChild(rootCanvas, mainBox, rootCanvas.Bounds);
        }
    }
}
