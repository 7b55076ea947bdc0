/*
 * Three Xwt windows: a debug window that turns a typed tick count into a formatted date, a small
 * overlay test window, and a dialog that lets the user pick one thought and exposes it through
 * SelectedThought. Most displayed strings are stored scrambled and unscrambled at runtime by a
 * private Decode helper that each class repeats. In ActionSelectorDialog the constructor builds
 * the message and the picker, picker events open a search popup, and the popup's selection event
 * sets SelectedThought and calls UpdateSelection. The searchPopup field is the state shared by the
 * picker handler, the selection handler and OnClosed, which closes any popup still open.
 */
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.____x_x_____x_x____xxx_;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x_x_x___x_xxxxxxxxx;
using WelreLio.____xx__x__x__x__x.Error;
using WelreLio.____xx__x__x__x__x.Hotkey._x__x_xxxx_x_x;
using WelreLio.____xx__x__x__x__x.ImageAllocator;
using WelreLio.____xx__x__x__x__x.____;
using WelreLio.__x___x_x____x_x_x___x;
using Xwt;
using System;
using System.Linq;
using System.Collections.Generic;
using WelreLio.______xx_xx_x_x_x_x;
using WelreLio.______xx_xx_x_x_x_x.xontrol;
using WelreLio._xxxxxxxxxx____xx_xxxxxx;
using Color = Xwt.Drawing.Color;
using VBox = Xwt.VBox;
using Xwt.Drawing;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio._x_x___x_xx_xx_xx______x.Thought;
using WelreLio.Jo;
using WelreLio.Api;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

/// <summary>
/// Tool window that stays out of the taskbar and cannot be resized; the constructor builds all of
/// its widgets and then calls Show, so creating one displays it.
/// </summary>
public class DebugWindow : Xwt.Window
{
    public DebugWindow()
    {
        this.ShowInTaskbar = false;
        this.Resizable = false;
        this.Title = Decode("⸇鬛쓂꯸邾茧┦· تႶﶞ", "\u0093¿~F\"");
        var mainBox = new VBox();
        this.Content = mainBox;

        var ticksEntry = new _____xx_xxxx______xx_xx()
        {
            PlaceholderText = Decode("ÞÌÝÕÅ\u009E©£½½Á\u008E\u0080\u0084\u0090dx3^@\\JbT).r1\u0005\u0015\u000B", "*\u008F{fU|"),
        };

        // Kept insensitive so it only displays the converted date and cannot be edited.
        var dateEntry = new _____xx_xxxx______xx_xx()
        {
            PlaceholderText = Decode("4\u0016\nàØú÷Ä\u0088ÎÅ\u009D¥ë¡\u00AD\u0092\u008E\u0080\u0092Üsb~u\0F^EY\"8q0:\u0014\u0008T\u001Aìí°õû\u0085ÏÜÊ¨\u00AD«ö©\u008BË\u0091\u0095hxmy|VO", ""),
            Sensitive = false,
        };

        // Runs on every edit, so the date and the clipboard follow each keystroke; only text that
        // does not parse as a long takes the else branch.
        ticksEntry.Changed += (sender, e) => {
            if (long.TryParse(ticksEntry.Text, out long ticks))
            {
                // The parsed number is used directly as DateTime ticks, for example 0 becomes
                // midnight of 1 January of year 1.
                dateEntry.Text = string.Format(Decode("\u0012@M9ø", "-h\\w_áa=_\u001D-"), new DateTime(ticks));

                // Each successful conversion overwrites the clipboard with the formatted date.
                Clipboard.SetText(dateEntry.Text);
            }
            else
            {
                dateEntry.Text = Decode("㨇\uf1eb엉겜硉毂⃿晖p歩㍏䔪", "\u009A_á¿`ÇØàx\u0011«£¼");
            }
        };

        mainBox.PackStart(ticksEntry);
        mainBox.PackStart(dateEntry);

        var itemList = CreateItemList();
        itemList.WidthRequest = 400;

        mainBox.PackStart(itemList);

        var firstButton = new _x_x_xx__x_xxxx_x__xxxxx(Decode("ûÆÙã\u0089¤««\u0089\u0080Ô¨kkuwh", "\u001FÉe`7\u000C\u0098"));
        firstButton.Clicked += (sender, e) => {
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxx_x_x__xx_xx_x(this);
        };

        var secondButton = new _x_x_xx__x_xxxx_x__xxxxx(Decode("ÇÿùÁ\u008BáÍ¡©ª´®\u0087Ê¢\u0090acab", "\u0098>\u00853±ô"));
        secondButton.Clicked += (sender, e) => {
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x_xxxxx_xx_xxx_x_xx_x(this, false);
        };

        // Packed in reverse of creation order, so the second button appears above the first.
        mainBox.PackStart(secondButton);
        mainBox.PackStart(firstButton);

        _xxxxxxxxx_x__x____x_x_x imageButton = new _xxxxxxxxx_x__x____x_x_x(_x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(Decode("", ":\u0013\u0092ú"), true).WithBoxSize(100),
            _xxxxxxxxx_x__x____x_x_x._xxx__xx____x_xx_xx__xxx.__x___xx_xxx__xx_x__xx_);

        mainBox.PackStart(imageButton);

        // Marking the press handled stops it from being passed on to other handlers; the release
        // handler only logs.
        imageButton.ButtonPressed += (sender, e) => {
            e.Handled = true;
            Console.WriteLine(Decode("KecjJBcH$;<39", ""));
        };

        imageButton.ButtonReleased += (sender, e) => {
            Console.WriteLine(Decode("挙苭栓竨\u0087䱳㛶䂥䂧", ".ì\u0084BkO"));
        };

        var sampleCanvas = new DebugWindow.SampleCanvas();
        mainBox.PackStart(sampleCanvas);

        // The same static helper is used with a label in OverlayTestWindow.
        __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx__x__xxx_x_xxxx___x_x(sampleCanvas, true);

        // With this size the SampleCanvas inset gives a 400 by 200 rectangle at (50, 100).
        sampleCanvas.WidthRequest = 500;
        sampleCanvas.HeightRequest = 400;

        // Focus starts in the ticks entry so the user can type immediately.
        ticksEntry.SetFocus();

        Show();
    }

    /// <summary>
    /// Builds a list of two top-level items, the first with two children and the second with one;
    /// children are attached and the flag set before each parent is added to the list.
    /// </summary>
    private __x_x_____x_______x_xxx_ CreateItemList()
    {
        var list = new __x_x_____x_______x_xxx_
        {
            HeightRequest = 100
        };

        var firstItem = new TextItem(list, Decode("Æþò", ""));

        firstItem.______xxxx___x_x_xx_x_x_(new TextItem(list, Decode("¨»ï¢µ\u0081Ë\u009E\u0096omc\u007FxW_\u0012W5*,0.", "\n÷\u0013¬ü2p\u009EÅI0\u0012¦")));
        firstItem.______xxxx___x_x_xx_x_x_(new TextItem(list, Decode("+,?>\u0011I\u0011\u001B\u0012¥øûÿ\u0081ÌÆÐÛ¡¹¼º\u0085", "ò\u0012>\u0003_!¹ÐÙ\u0010\"52")));

        firstItem.__x_xxxx____xxx_xxxxxx = true;

        var secondItem = new TextItem(list, Decode("öÞß", "é\u001Eg3\röó)®Ãi"));

        secondItem.______xxxx___x_x_xx_x_x_(new TextItem(list, Decode("王䏝砨耋찄쿖뚔紑哠睱啌餳", "»¥\u0092æºµm")));
        secondItem.__x_xxxx____xxx_xxxxxx = true;

        list._xx_x_xxx_xxxx_x_x__x(firstItem);
        list._xx_x_xxx_xxxx_x_x__x(secondItem);

        return list;
    }

    /// <summary>
    /// Unscrambles a string by XOR: a seed is the 16-bit sum of the first four key characters, so
    /// the key needs at least four characters, and character i is XORed with (seed + 7*i) % 255.
    /// For a seed of 300, character 2 is XORed with (300 + 14) % 255 = 59.
    /// </summary>
    private static string Decode(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // The remainder binds tighter than XOR, so the mask is always between 0 and 254 and
            // only the low byte of each character changes.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// List entry that draws a single line of text in black.
    /// </summary>
    private class TextItem : _x_xxx_xxx_xxx____xxx
    {
        private string text;

        public TextItem(__x_x_____x_______x_xxx_ owner,
            string itemText) : base(owner, 20, 20)
        {
            text = itemText;
        }

        public override void __xx_xx___x_x__x_xx_x__x(Context context, Rectangle bounds,
            bool selected)
        {
            using var layout = new TextLayout();

            layout.Text = text;

            context.SetColor(Colors.Black);

            var textHeight = layout.GetSize().Height;

            layout.Height = textHeight;

            // Draws at the left edge and centers vertically: with a 20-high row and a 14-high
            // text, the text starts 3 below the row top.
            context.DrawTextLayout(layout, bounds.X, bounds.Y + (bounds.Height - textHeight) / 2);
        }
    }

    /// <summary>
    /// Draws one rounded rectangle in the theme background color, inset from its own edges.
    /// </summary>
    private class SampleCanvas : Canvas
    {
        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            var area = Bounds;

            // Insets 50 from the left and right and 100 from the top and bottom; a canvas narrower
            // than 100 or shorter than 200 gives a negative width or height.
            area.X += 50;
            area.Y += 100;
            area.Width -= 100;
            area.Height -= 200;

            context.RoundRectangle(area, 5);

            context.SetColor(global::WelreLio.ThemeColors.Background);

            context.Fill();
        }
    }
}



/// <summary>
/// Small 200 by 100 test window with a red canvas holding a label and a button, registered through
/// a shared static helper.
/// </summary>
public class OverlayTestWindow : Xwt.Window
{
    private static string Decode(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    public OverlayTestWindow()
    {
        Width = 200;
        Height = 100;

        var button = new _x_x_xx__x_xxxx_x__xxxxx(Decode("Çãü»", "±\u008F\u000E6Ü@À"));
        var label = new ____x_x_xx_x_x_xxx__x__x(Decode("ý²¦©õ±\u0086Ä", "æñO\u0091/\u0019"));

        var canvas = new Canvas();
        canvas.BackgroundColor = new Color(1, 0, 0);

        // The callback always returns false and the rectangle callback always returns
        // Rectangle.Zero.
        __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x___x_x____xx__x_x_xxx_(this, canvas, 42, 10,
            (widget, x, y, pointerButton) => { return false; },
            () => Rectangle.Zero);

        // Positions are in canvas coordinates, placing the label at y 20 and the button below it
        // at y 40.
        canvas.AddChild(button, 10, 40);
        canvas.AddChild(label, 10, 20);

        label.BackgroundColor = new Color(0, 1, 0);

        __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx__x__xxx_x_xxxx___x_x(label, true);

        Show();
    }
}




/// <summary>
/// Dialog that explains which attributes the given thoughts carry and asks the user to choose one
/// target thought; the choice is read from SelectedThought after the dialog closes.
/// </summary>
public class ActionSelectorDialog : __xx__xx___x____x_______
{
    private readonly Canvas rootCanvas;
    private readonly VBox contentBox;

    private readonly __xx____xx_xxxx___x__x
        thoughtPicker;

    /// <summary>
    /// Replaced by each new popup and read by the picker handler and OnClosed to avoid duplicates
    /// and to close leftovers.
    /// </summary>
    private _xxx_x__x____x__x_____x_ searchPopup;
    private readonly _xxxxx_xxx__x_x_xxx_xxx brain;
    /// <summary>
    /// Holds the caller's list itself, not a copy, and hands the same list to every search popup.
    /// </summary>
    private readonly List<___x______x_xx__x__x__> sourceThoughts;

    public ___x______x_xx__x__x__? SelectedThought { get; set; }

    public ActionSelectorDialog(_xxxxx_xxx__x_x_xxx_xxx brain,
        List<___x______x_xx__x__x__> thoughts)
    {
        this.brain = brain;
        sourceThoughts = thoughts;

        contentBox = new VBox();

        // Starts empty, so UpdateSelection at the end of the constructor leaves the dependent
        // control insensitive.
        SelectedThought = null;

        var attributes = new List<string>();

        var typeText = _x__x__x_xx_x__x_x.GetText(Decode("\u0097³\u0080\u0084\u0080\u0091ÓHia}D{JZX'?;6\u000E$\u0001\u001B\u001Aïãòì±òÔÄÞ", ""), 0, false);
        var commentText = _x__x__x_xx_x__x_x.GetText(Decode("·\u0093ce\u007Fp0hIA]$\u001B*:8\u0007\u001F\u001B\u0016îÄáûúÏÃÒÌ\u0091\u008F®»µ", "éxµÛ¿ wû¢ú\u001EÛ"), 0, false);
        var colorText = _x__x__x_xx_x__x_x.GetText(Decode("\u0094¾¿\u0089\u0083\u0094ÔOlbp{vI__\"<&93'\u0004\u001C\u001Fìîíá²àÅÝ×Í", ";\u0018\u0001|Qe»e³"), 0, false);

        // Attributes are gathered in a fixed order of type, comment, color; for example a set with
        // a TypeId and a background color gives two entries, type then color.
        if (sourceThoughts.Any(thought => thought.TypeId.HasValue))
        {
            attributes.Add(typeText);
        }
        if (sourceThoughts.Any(thought => thought.__x_x_xx__xx_xx___xxxx__._____xxxxxxxx____xx_xx_x == _x___x_xxx__x__x_x___x_.Comment))
        {
            attributes.Add(commentText);
        }
        if (sourceThoughts.Any(thought => thought.BackgroundColorInt.HasValue
                                          || thought.ForegroundColorInt.HasValue))
        {
            attributes.Add(colorText);
        }

        string message;
        // Two names fill a two-argument template, three use a fixed text with no arguments, and
        // any other count fills a template with only the first name.
        if (attributes.Count == 2)
        {
            message = _x__x__x_xx_x__x_x.GetText(Decode("\u00151>\n\u0002\u0013UÏìâðûöÉßß¢¼¦¹³§\u0084\u009C\u009Fmalb3p\\]z/)(95\0\u001E0\u000C\u000BôäöîÖÌÃúÛ¶¿²½\u0084", "Öñ\u009FèëÎ0á"),
                new[] { attributes.ElementAt(0), attributes.ElementAt(1) });
        }
        else if (attributes.Count == 3)
        {
            message = _x__x__x_xx_x__x_x.GetText(Decode("ËÿüÈÄÕ\u0097\u008D¢¼²¹°\u008F\u009D\u009Dcsgzr`E_^S/. u6\u0001\u0002\u0012\u001BÆãýüÍÁÌÂü°¿\u00A0°\u0082\u0092\u009A\u0090\u008FInajA@K", "Oâ\u0002[Æ"), 0, false);
        }
        else
        {
            message = _x__x__x_xx_x__x_x.GetText(Decode("凟⌃ᤏ\ud96f蒴靆饴↗੉⤕ſ窆ᨪ\u195f狨ڱ떰", "ðu\u007F\u0011æý³ï\u0007fP4`"),
                new[] { attributes.ElementAt(0) });
        }

        var messageLabel = new ____x_x_xx_x_x_xxx__x__x(message);

        messageLabel.MarginTop = 10;
        messageLabel.MarginLeft = 10;
        messageLabel.WidthRequest = 460;
        // The label is made 5 pixels shorter when accessibility features are on.
        messageLabel.HeightRequest = global::WelreLio.AppInfo.Features.AccessibilityEnabled ? 45 : 50;
        messageLabel.Wrap = WrapMode.Word;

        var messageRow = new HBox();

        messageRow.PackStart(messageLabel);

        contentBox.PackStart(messageRow);

        var pickerRow = new HBox() { MarginLeft = 10 };

        var pickerLabel = new ____x_x_xx_x_x_xxx__x__x(_x__x__x_xx_x__x_x.GetText(Decode("½hicyz\nfWK'\"\u001D00\u0006\t\u0005\u0011\u0010èÎûõÄÅÙÔÊë\u009C¡³\u008C\u0089\u009D\u008F©mcf}I\\", ""), 0, false)
                                                      + Decode("\u00A0", "¹Î ñ¹ý¤j"));

        thoughtPicker = new __xx____xx_xxxx___x__x(this.brain, null,
            _x__x__x_xx_x__x_x.GetText(Decode("ßËÈÜØÙë\u0081¶¨\u0086\u008D¼\u0093\u0091`ogsNFlYS\"';:\u0014I=\u0010\u0010æéåÌ÷ÉØÓÓ¶", "ö5\u0087ç\u0012RóüÉ"), 0, false))
        {
            // Six 30-pixel units, 180 wide.
            WidthRequest = 6 * 30,
            HeightRequest = 30,
            MarginLeft = 10
        };

        pickerRow.PackStart(pickerLabel);

        // Both picker events lead to the same handler, which opens at most one popup at a time.
        this.thoughtPicker.__xx__x_x__x_xx_x___x_x_ += OnPickerActivated;

        this.thoughtPicker._xx_x_x_x_x_x___x_x__x_ += OnPickerActivated;

        pickerRow.PackStart(thoughtPicker);

        contentBox.PackStart(pickerRow);

        rootCanvas = new Canvas();
        rootCanvas.AddChild(contentBox);

        // The content box is placed on a plain canvas, so its layout is redone by a helper
        // whenever the canvas bounds change.
        rootCanvas.BoundsChanged += OnCanvasBoundsChanged;

        Height = 180;
        Width = 525;

        Content = rootCanvas;

        Title = _x__x__x_xx_x__x_x.GetText(Decode("᥺㶬ꧭ壣딼炲潴ᅚ䖤≴泱烪", "8xÀ\u0001\u008Fò=[ä=4N>"), 0, false);

        _x__xxx___xx_x____x__xxx(_x__x__x_xx_x__x_x.GetText(Decode("ÔèÐßÝ×î\u0088\u0085", "fÎi÷©p\u0087A\u008D5N"), 0, false), CloseDialog);

        _xxxxx___x_____x__x_x___();
        // Runs last so the picker already exists when the selection is pushed to it.
        UpdateSelection();
    }

    private void OnPickerActivated(object sender, EventArgs e)
    {
        // Returns when the current popup reports this flag as true, so a repeat activation does
        // not stack a second popup; with no popup yet the null check makes the test false.
        if (searchPopup?._xxx___x___x__xxx__xx___ == true)
        {
            return;
        }

        ShowSearchPopup();
    }

    private void ShowSearchPopup()
    {
        // Bounds are taken from the picker's position and then widened to a fixed 300.
        var popupBounds = ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(thoughtPicker);

        popupBounds.Width = 300;

        searchPopup = new _xxx_x__x____x__x_____x_(Content, popupBounds,
            thoughtPicker.ParentWindow,
            brain, sourceThoughts);

        // This callback closes the popup without changing SelectedThought.
        searchPopup._xxx_x____xx___x_x____x_ = () =>
        {
            searchPopup.Close();
        };

        searchPopup._xx__xxx_x_x_xx__xx_xxx += (sender, e) =>
        {
            // A result is accepted only when the count is positive and the chosen entry has a
            // non-empty id; otherwise the popup stays open and nothing changes.
            if (e.__xxxx__xx_x__xx__ > 0
                && e._x_x_x___xx_x_____x_xx_x.__x_xxx_xx__xx____xxxxxx.Id != Guid.Empty)
            {
                // The thought is looked up again through the brain by id instead of using the
                // popup's own object.
                SelectedThought = brain.___xx__x_xx___xxx___x_x_(
                        e._x_x_x___xx_x_____x_xx_x.__x_xxx_xx__xx____xxxxxx.Id)
                    .Thought;

                // The popup may already be disposed by the time its own event fires, so it is
                // closed only if it is still alive.
                if (searchPopup != null
                    && !searchPopup.IsDisposed)
                {
                    searchPopup.Close();
                }

                UpdateSelection();
            }
        };
    }

    private static string Decode(string value,
        string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] =
                (char)(chars[i] ^
                       (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Pushes SelectedThought into the picker's display and enables the inherited control only when
    /// a thought is chosen.
    /// </summary>
    private void UpdateSelection()
    {
        this.thoughtPicker.__xx__x____xxxxxx_x_x_ = SelectedThought;

        this.___x_xx_x____xx_x_x_xxxx.Sensitive = SelectedThought != null;
    }

    private void CloseDialog()
    {
        Close();
    }

    /// <summary>
    /// Closes a still-open search popup first so it does not stay on screen after the dialog is
    /// gone.
    /// </summary>
    protected override void OnClosed()
    {
        if (searchPopup != null
            && !searchPopup.IsDisposed)
        {
            searchPopup.Close();
        }

        base.OnClosed();
    }

    /// <summary>
    /// Called on every bounds change, passing the canvas, its content box and the new bounds to a
    /// shared layout helper.
    /// </summary>
    private void OnCanvasBoundsChanged(object sender, EventArgs e)
    {
        _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(rootCanvas, contentBox, rootCanvas.Bounds);
    }
}
