/*
 * Builds three Xwt windows: a node-editing window with text entries, a two-branch item tree, a
 * colour combo and a drawn rounded box; a small overlay window; and a dialog for choosing the
 * thought a new link points to. Each class has its own private L helper, which makes a display
 * string by XOR-ing each character of its first argument with a key taken from its second. In the
 * link dialog, the constructor builds the layout and a message about which attributes the given
 * thoughts carry. Clicking the picker button opens a ThoughtPickerWin. A valid pick stores
 * SelectedThought and enables the OK button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Models;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Browser
{
    public class MockNodeEditWin : Window
    {
        /// <summary>
        /// Widgets are packed in order, so they stack top to bottom: entry, hint, tree, Create,
        /// Cancel, combo, then the rounded box.
        /// </summary>
        public MockNodeEditWin()
        {
            ShowInTaskbar = false;
            Resizable = false;
            Title = L("New node", "¤c\u0015/");

            VBox vbox = new VBox();
            Content = vbox;

            var entry = new MockTextEntry() { PlaceholderText = L("ÕùêÀÞ\u0093Ö®¦¨ö»\u008B\u0099\u009F\u0098u(KwiA\u007F[T%g&0.\u0006", "XXðîw»Ü·\u0080S") };
            // The hint entry is insensitive, so it only shows the result computed from the first
            // entry.
            var accHint = new MockTextEntry() { PlaceholderText = L("", ""), Sensitive = false };
            entry.Changed += delegate
            {
                long ticks;
                // The entry text is read as DateTime ticks. The DateTime(long) constructor accepts
                // only 0 through DateTime.MaxValue.Ticks and throws outside that range.
                if (long.TryParse(entry.Text, out ticks))
                {
                    accHint.Text = string.Format(L("p\"#gZ", ""), new System.DateTime(ticks));
                    // The formatted hint is copied to the clipboard every time the text parses,
                    // which means on each matching keystroke.
                    Xwt.Clipboard.SetText(accHint.Text);
                }
                else
                    accHint.Text = L("<bad ticks>", "\u0005GÕ7ê§*Ü?ÔqL");
            };
            vbox.PackStart(entry);
            vbox.PackStart(accHint);

            var temp = MakeIconVBox();
            temp.WidthRequest = 400;
            vbox.PackStart(temp);

            var btnCancel = new MockNodeEditWinButton(L("\u008A\u0095\u0088Ô¸vyewr\u0006~\\Z&&'", "中止"));
            btnCancel.Clicked += delegate
            {
                // Cancel passes this window to the manager, which is told to close all node-edit
                // windows.
                App.MockWindowManagers.CloseAllNodeEditWindows(this);
            };
            var btnCreate = new MockNodeEditWinButton(L("ÝõÇÏ\u0091ëË§£°º\u0090\u008DÐ¤\u0096gi{l", "ûÐÅ\u0003¹\u0093G`ý"));
            btnCreate.Clicked += delegate
            {
                App.MockWindowManagers.CreateMockNodeGraphWindow(this, false);
            };
            vbox.PackStart(btnCreate);
            vbox.PackStart(btnCancel);

            var cb = new VisibilityColorComboBox(Visibility.LoadImage(L("ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐO`u|GZ\u001EtQ7\"6(-\u0007\u0008\u00195íìú·ÐÉÉ", "Û\u0091ÝC"), true).WithBoxSize(100), VisibilityColorComboBox.ComboType.Color)
            {
            };
            vbox.PackStart(cb);

            cb.ButtonPressed += (o, e) =>
            {
                // Setting Handled marks the press as consumed, so Xwt does no further processing
                // of it. The release handler only logs.
                e.Handled = true;
                Console.WriteLine(L("cb button pressed", "³x\u000Cª2ßEù\u0007"));
            };

            cb.ButtonReleased += (o, e) =>
            {
                Console.WriteLine(L("#\u001D\u001B\u0002\u0012êÙ÷õÅÆÝÐØ", ""));
            };

            var box = new RoundedBoxCanvas();
            vbox.PackStart(box);
            // NodeLoaded is called before the size requests are set, so the canvas has no
            // requested size yet at that point.
            App.MockWindowManagers.NodeLoaded(box, true);
            box.WidthRequest = 500;
            box.HeightRequest = 400;

            // Focus is requested before Show, so typing goes straight to the ticks entry.
            entry.SetFocus();

            Show();
        }

        /// <summary>
        /// Despite its name, this returns an ItemTree 100 high. It holds two top-level TextItems,
        /// the first with two children and the second with one, and both are expanded so their
        /// children show at once.
        /// </summary>
        ItemTree MakeIconVBox()
        {
            var rv = new ItemTree() { HeightRequest = 100 };

            var iconItem = new TextItem(rv, L("ûÕ§", "\u0004\u0002±ü$"));
            iconItem.AddChild(new TextItem(rv, L("ÚÉá¼§³ý\u0088\u0084\u009C\u009Cmajei\u0004EGT\"\"<", "")));
            iconItem.AddChild(new TextItem(rv, L("", "")));
            iconItem.IsExpanded = true;

            var typeItem = new TextItem(rv, L("?\u0005\u0016", "î7\u00150ï\tvç\u0082"));
            typeItem.AddChild(new TextItem(rv, L("ÊÜÈá¼ª·", "\u0014âïÅÔ4\u008C\tóÐ?ß\u009DÐÈ`P")));
            typeItem.IsExpanded = true;

            rv.AddItem(iconItem);
            rv.AddItem(typeItem);
            return rv;
        }

        /// <summary>
        /// The key i is the sum of b's first four characters, truncated to 16 bits by the char
        /// cast, so b needs at least four characters or indexing throws IndexOutOfRangeException.
        /// Character d is XOR-ed with (i + 7d) % 255. For example, with i = 100, characters 0, 1
        /// and 2 are XOR-ed with 100, 107 and 114. Because the mask is below 255, only the low
        /// eight bits of each character change. An empty a yields an empty string.
        /// </summary>
        static string L(string a, string b)
        {
            char i = (char)(b[0] + b[1] + b[2] + b[3]);
            var c = a.ToCharArray();
            for (int d = 0; d < c.Length; d++)
            {
                c[d] = (char)(c[d] ^ ((i + d * 7) % 255));
            }
            return new string(c);
        }

        class TextItem : ItemTreeNode
        {
            string _text;

            public TextItem(ItemTree tree, string text) : base(tree, 20, 20)
            {
                _text = text;
            }

            /// <summary>
            /// The text is measured first and then drawn in black, vertically centred in the row.
            /// For example, bounds.Y = 40, bounds.Height = 20 and a text height of 14 give a
            /// drawing y of 40 + 3 = 43.
            /// </summary>
            public override void Draw(Context ctx, Rectangle bounds, bool selected)
            {
                using (var layout = new TextLayout())
                {
                    layout.Text = _text;
                    ctx.SetColor(Colors.Black);
                    double height = layout.GetSize().Height;
                    layout.Height = height;
                    ctx.DrawTextLayout(layout, bounds.X, bounds.Y + (bounds.Height - height) / 2);
                }
            }
        }

        class RoundedBoxCanvas : Canvas
        {
            /// <summary>
            /// The fill is inset 50 on the left and right and 100 on the top and bottom. With the
            /// 500×400 request, a 400×200 highlight-coloured box with 5-radius corners is drawn at
            /// (50,100).
            /// </summary>
            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                var rect = Bounds;
                rect.X += 50;
                rect.Y += 100;
                rect.Width -= 100;
                rect.Height -= 200;
                ctx.RoundRectangle(rect, 5);
                ctx.SetColor(AppColors.Highlight);
                ctx.Fill();
            }
        }
    }

    public class OverlayTestWin : Window
    {
        public OverlayTestWin()
        {
            Width = 200;
            Height = 100;

            var button = new MockNodeEditWinButton(L("×óÌ\u008B", "Ý\u0014>e\u0093"));
            var label = new MockLabel(L("", ""));
            var canvas = new Canvas();
            canvas.BackgroundColor = new Color(1, 0, 0);
            // The overlay is attached with a hit-test callback that always returns false and a
            // rectangle callback that always returns Rectangle.Zero.
            App.MockWindowManagers.AttachOverlay(this, canvas, 42, 10, (host, x, y, pointerButton) => false, () => Rectangle.Zero);
            // Children are placed at fixed canvas coordinates: the label at (10,20) and the button
            // below it at (10,40).
            canvas.AddChild(button, 10, 40);
            canvas.AddChild(label, 10, 20);
            label.BackgroundColor = new Color(0, 1, 0);
            App.MockWindowManagers.NodeLoaded(label, true);

            Show();
        }

        static string L(string a, string b)
        {
            char i = (char)(b[0] + b[1] + b[2] + b[3]);
            var c = a.ToCharArray();
            for (int d = 0; d < c.Length; d++)
            {
                c[d] = (char)(c[d] ^ ((i + d * 7) % 255));
            }
            return new string(c);
        }
    }

    public class AddLinkEditWin : BaseDialogWin
    {
        /// <summary>
        /// _overlay is the window content and hosts _behind. _behind_BoundsChanged keeps _behind
        /// the same size as _overlay.
        /// </summary>
        readonly Canvas _overlay;
        readonly VBox _behind;
        readonly ThoughtPickerButton _add;
        /// <summary>
        /// The current picker popup. It is replaced on each click that passes the check in
        /// _add_Clicked, and it is closed on a valid pick or when the dialog closes.
        /// </summary>
        ThoughtPickerWin _win;
        readonly BrainModel _ntV;
        readonly List<Entities.Thought> _listWhereIsLocal;

        public Entities.Thought SelectedThought { get; set; }

        public AddLinkEditWin(BrainModel ntV, List<Entities.Thought> listWhereInLocalNodes)
        {
            _ntV = ntV;
            _listWhereIsLocal = listWhereInLocalNodes;
            _behind = new VBox();
            SelectedThought = null;

            var parts = new List<string>();
            string typeText = Localization.GetText(L("XJK]WXh\01)\u0005\u000C#\u0012\u0012àïçóÎÆìÙÓ¢§»º\u0094Éº\u008C\u008Ca", ""), 0, false);
            string tagText = Localization.GetText(L("", "-ÜoLÏ\u0080ä\u0017"), 0, false);
            string colorText = Localization.GetText(L("QuBF^_\u0011\u000B(&<\u0007:\u0015\u001B\u001BæøúõÏëÀØÛ¨¢±\u00ADÎ¤\u0081\u0099\u0093v", ";>\u001F|~H\u00ADBµ"), 0, false);
            // Each of the three checks adds its text at most once, in the fixed order type, tag,
            // colour, so parts holds zero to three entries.
            if (_listWhereIsLocal.Any(t => t.TypeId.HasValue))
                parts.Add(typeText);
            if (_listWhereIsLocal.Any(t => t.Info.Kind == Entities.ThoughtKind.Tag))
                parts.Add(tagText);
            if (_listWhereIsLocal.Any(t => t.BackgroundColorInt.HasValue || t.ForegroundColorInt.HasValue))
                parts.Add(colorText);

            string message;
            // Two parts fill a two-argument text and three use a fixed text. Any other count reads
            // parts[0], so at least one check must match, because an empty list throws
            // ArgumentOutOfRangeException.
            if (parts.Count == 2)
                message = Localization.GetText(L("", "c\u000BÊ6\u008DR"), new string[] { parts[0], parts[1] });
            else if (parts.Count == 3)
                message = Localization.GetText(L("y-*>6\u0007I#\u0010\u000EäïÂýóÃÎÀÒ\u00AD§\u0093¸°\u0083\u0080\u009A\u0099v'D\u007Fl@IpU/.#?>\u0010*\u0006\ròîìàèÆÙüÝÌµ¬³¾", "A\u0094Ç\u009F"), 0, false);
            else
                message = Localization.GetText(L("ÐòÃÅßÐ\u0090\u0088©¡½\u0084»\u008A\u009A\u0098fxzuOk@X[(\"1-N*\u000B\u0006\u000Fâíô", ""), new string[] { parts[0] });

            var messageLabel = new MockLabel(message);
            messageLabel.MarginTop = 10;
            messageLabel.MarginLeft = 10;
            messageLabel.WidthRequest = 460;
            // The label is 45 high on Mac and 50 elsewhere. It is wrapped by word within a width
            // of 460.
            messageLabel.HeightRequest = Platform.IsMac ? 45 : 50;
            messageLabel.Wrap = WrapMode.Word;
            var messageBox = new HBox();
            messageBox.PackStart(messageLabel);
            _behind.PackStart(messageBox);

            var pickerBox = new HBox() { MarginLeft = 10 };
            var pickerLabel = new MockLabel(Localization.GetText(L("RtEG]^n\n+';\u00069\u0014\u0014\u001AåùýôÌêßÙØ©¥°®Ï¸\u009D\u009F\u0090d~jNIGZQU0", "ÙØÛ\u0087¤pê`á"), 0, false) + L("g", ""));
            _add = new ThoughtPickerButton(_ntV, null, Localization.GetText(L("T~\u007FICT\u0014\u000C-=187\u000E\u001E\u001CãóçúòàÅßÞÓ¯®\u00A0õ±\u008C\u009C\u0092\u009DrY|tWNXC", ""), 0, false))
            {
                WidthRequest = 180,
                HeightRequest = 30,
                MarginLeft = 10
            };
            pickerBox.PackStart(pickerLabel);
            // Click and keyboard activation share one handler, so either way opens the picker.
            _add.Clicked += _add_Clicked;
            _add.KeyActivated += _add_Clicked;
            pickerBox.PackStart(_add);
            _behind.PackStart(pickerBox);

            _overlay = new Canvas();
            _overlay.AddChild(_behind);
            _overlay.BoundsChanged += _behind_BoundsChanged;

            this.Height = 180;
            Width = 525;

            Content = _overlay;
            Title = Localization.GetText(L("Add a new link from one to another", "\u0084§çoðÁ·\u0011"), 0, false);
            // _ok comes from the base dialog. The closing SetupCombos call disables it because
            // SelectedThought starts null.
            AddCancelButton(Localization.GetText(L("\n:\")\u000B\u0005\\6Ë", "Ý-þ>?S¡K"), 0, false), DoCancel);
            SetupLeftRightSwitch();
            SetupCombos();
        }

        static string L(string a, string b)
        {
            char i = (char)(b[0] + b[1] + b[2] + b[3]);
            var c = a.ToCharArray();
            for (int d = 0; d < c.Length; d++)
            {
                c[d] = (char)(c[d] ^ ((i + d * 7) % 255));
            }
            return new string(c);
        }

        /// <summary>
        /// No new picker opens while the current one has _doNotUpdateBut set.
        /// </summary>
        void _add_Clicked(object sender, EventArgs e)
        {
            if (_win != null && _win._doNotUpdateBut)
                return;
            switchToNormal();
        }

        void switchToNormal()
        {
            // The picker is anchored at the button's screen rectangle, widened to 300, and
            // receives the local-thought list.
            var rect = WidgetExtensions.GetScreenRect(_add);
            rect.Width = 300;
            _win = new ThoughtPickerWin(Content, rect, _add.ParentWindow, _ntV, this._listWhereIsLocal);
            _win.CancelCallback = new System.Action(() =>
            {
                _win.Close();
            });
            _win.ItemChanged += delegate (object sender, ThoughtPickedEventArgs e)
            {
                // A pick is accepted only if its Id is positive and its entity Guid is not empty.
                // The thought is then looked up again through the model, the popup is closed if
                // still alive, and the button and OK state are refreshed.
                if (e.Id > 0 && e.NewThought.Entity.Id != Guid.Empty)
                {
                    SelectedThought = _ntV.GetThoughtById(e.NewThought.Entity.Id).Thought;
                    if (_win != null && !_win.IsDisposed)
                    {
                        _win.Close();
                    }
                    SetupCombos();
                }
            };
        }

        /// <summary>
        /// Keeps the button's displayed thought and the OK button's enabled state in step with
        /// SelectedThought.
        /// </summary>
        void SetupCombos()
        {
            _add.Thought = SelectedThought;
            _ok.Sensitive = SelectedThought != null;
        }

        void DoCancel()
        {
            Close();
        }

        /// <summary>
        /// Closes a still-open picker before the base close runs, so the popup does not stay open
        /// after the dialog closes.
        /// </summary>
        protected override void OnClosed()
        {
            if (_win != null && !_win.IsDisposed)
            {
                _win.Close();
            }
            base.OnClosed();
        }

        void _behind_BoundsChanged(object sender, EventArgs e)
        {
            _overlay.SetChildBounds(_behind, _overlay.Bounds);
        }
    }
}
