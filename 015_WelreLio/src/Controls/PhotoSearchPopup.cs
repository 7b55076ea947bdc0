/*
 * Shows a popup tied to an anchor widget where the user searches for images by text, source and a
 * filter checkbox. Results appear in a grid with paging, and the URL under the pointer is
 * previewed in a text field. The constructor trims the context and calls BuildLayout, which places
 * the window, builds and wires the widgets and starts the first search. Typing, source changes,
 * filter toggles and the paging buttons all set pageOffset and call RunSearchAsync, which stores
 * currentResults. The hover and click handlers read currentResults to turn a grid hit into a URL,
 * and a click closes the popup and invokes ImageSelected.
 */
namespace WelreLio.Controls;

using Xwt;
using System;
using Ixlerio.ImageSearch;
using WelreLio.Common;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Controls;
using Ixlerio.Views;

public class ImageSelectedEventArgs : EventArgs
{
    public readonly string ImageUrl;

    public ImageSelectedEventArgs(string imageUrl)
    {
        ImageUrl = imageUrl;
    }
}
public class PhotoSearchPopup : PopupWindow
{
    private Xwt.Widget anchorWidget;
    /// <summary>
    /// Gap in pixels between the anchor and the popup edge, 5 on Mac and 10 elsewhere.
    /// </summary>
    private static readonly int AnchorGap = Platform.IsMac?5:10;
    /// <summary>
    /// Set once in BuildLayout and read later by DrawBackground, so the arrow margin and the drawn
    /// bubble stay consistent.
    /// </summary>
    private BubbleShape.ArrowSide arrowSide;
    /// <summary>
    /// Invoked by OnResultClicked after Close, carrying the clicked URL.
    /// </summary>
    public EventHandler<ImageSelectedEventArgs> ImageSelected;
    private string contextText;
    private IxlerioWidgets.TextField previewBox, searchBox;
    private Xwt.ComboBox sourceCombo;
    private ThemedCheckBox filterCheckBox;
    private IIxlerioWrapperView resultsView;
    private Label statusLabel;
    private Button previousButton, nextButton;
    /// <summary>
    /// Built once from two Unscramble results and used by PreviewText as the trailing note.
    /// </summary>
    private static readonly string defaultNoteText = Unscramble(")\u0003\u0001\u001Fì¨ææîÑÆ\u0092Ý¯«¡§ü\u0090\u0083\u0085Øajka0\u0003I^VL#. >\u0016\u001C\u0002W\u001FáåãóÒËÆØÚä®¾°\u0094ËÎ\u0086\u0099`+vv\0BG@O.%5x+\u0003\0\u0004\u0014ð©ùùýÌÈÚÞ´¦»ö¨\u0090Ë\u009E\u0098cg}s=A_\u0012]/+!'9C\u0007\u0010\u001F\u0011ç\u00ADõ÷ËØÅÖ\u0090å", "\u008BG[7\u0093ãÄ\u000Cä¬") + Unscramble("aC_U3h<39D\u001D\u001B\u000Fåõüô¼ÊÚÂÍÒæ£¡µ\u0081É\u0091\u009B\u0097wxqo\u0002KYU[+(&7A\r\u0001\u001F\u0010ª«Û÷\u0080ÊÏÆÏ¢ê¥½²\u0096\u0082\u0086Ûmor8yCXSR#=~w\u0010\u0010\u0002\u0010ZàäæçèÁß\u0092Û©¥«»¸\u0096\u0087Ñ\u009Dnnc5zBIXTV5$'{\u0005\u001B\u0011\u0001\u0017áí½ºïÁÜÚ\u009Dª¾¼ºÀ\u008A\u0087Õ\u0095txgt\0AO@_*($+\u007F\u0010\u0004\0\u001Aç©ñû÷ÔÙÖÎá¦ªµý\u0091\u0087\u009E\u0098lk`dmAY\u001C", "ïVéôt\u0016");
    const int PopupHeight = 585;
    /// <summary>
    /// Index of the first result on the current page; the buttons move it by 25, and any new query
    /// resets it to 0.
    /// </summary>
    private int pageOffset;
    /// <summary>
    /// Null until the first search completes, so the hover and click handlers return early until
    /// then.
    /// </summary>
    private ImageSearchService.Results? currentResults;
    /// <summary>
    /// Starts as the URL passed to the constructor, then follows the last hovered or clicked
    /// result.
    /// </summary>
    public string SelectedImageUrl {get;private set;}

    /// <summary>
    /// Chosen by DesktopHost.LegacyMode; sent with every search and included in the preview text.
    /// </summary>
    private string imageOptions=DesktopHost.LegacyMode?Unscramble("ÞÙ\u00A0«²½", "g/ÖKö¾ñX"):Unscramble("\u000Fv}dkR","");

    /// <summary>
    /// Debounce stamp: each keystroke overwrites it, so only the newest pending timer still matches
    /// it.
    /// </summary>
    private DateTime lastTypingTime=DateTime.UtcNow;

    public PhotoSearchPopup(Xwt.Widget anchor, string selectedImageUrl, string context, Xwt.Point location): base(anchor)
    {
        anchorWidget = anchor;
        SelectedImageUrl = selectedImageUrl;
        // Context longer than 500 characters keeps only its first 500, which bounds what each
        // search and the preview receive.
        if (context != null && context.Length > 500) {
            context = context.Substring(0, 500);
        }
        contextText = context;
        BuildLayout(location);
    }

    /// <summary>
    /// Gives the localized title shown in the source combo; values not listed return null.
    /// </summary>
    private string GetSourceTitle(Ixlerio.ImageSource source)
    {
        switch (source)
        {
            case ImageSource.Web:
                return Strings.Get(Unscramble("", "\u0012F(Lîh£ú+ /\\ö72\u0016"), 0);
            case ImageSource.Stock:
                return Strings.Get(Unscramble("", "\u009E!¶B+S%çh®\u008D"), 0);
            case ImageSource.Generated:
                return Strings.Get(Unscramble("ÿ«¨¼¸¹Ëª\u009C\u0094vZu{{FX\\Ho\u0018 &(\u0008\n\0\u0010ôþ", ""), 0);
            case ImageSource.Illustrations:
                return Strings.Get(Unscramble("", "\u000FèÆ\\6\u0090XþÛ"), 0);
            case ImageSource.Other:
                return Strings.Get(Unscramble("", ""), 0);
            default:
                return null;
        }
    }

    private void BuildLayout(Xwt.Point location)
    {
        base.Width = 500;
        base.Height = 585;
        base.Padding = 0;
        // Point.Zero means "no explicit location": the popup is centred below the anchor, or above
        // it if there is no room. Any other point places it there with no arrow.
        if (location == Xwt.Point.Zero) {
            var anchorBounds = WidgetUtil.GetScreenBounds(anchorWidget);
            var position = anchorBounds.Center;
            // Example: anchor centre (300,200), height 20, gap 10 gives X = 300 - 250 = 50 and Y =
            // 200 + 10 + 10 = 220.
            position.X += -(base.Width / 2);
            position.Y += anchorBounds.Height / 2 + AnchorGap;
            var screenBounds = anchorWidget.ParentWindow.Screen.VisibleBounds;
            // Flip example: anchor centre Y 700, height 20, gap 10 gives Y 720, and 720 + 585
            // passes a bottom of 1000. The new Y is 720 - 625 = 95, so the popup ends at 680, 10
            // pixels above the anchor's top at 690.
            if (position.Y + base.Height > screenBounds.Bottom) {
                position.Y = position.Y - (base.Height + anchorWidget.ScreenBounds.Height + AnchorGap * 2);
                arrowSide = BubbleShape.ArrowSide.Bottom;
            } else {
                arrowSide = BubbleShape.ArrowSide.Top;
            }

            base.Location = position;
        } else {
            PlaceAt(location.X, location.Y, anchorWidget);
            arrowSide = BubbleShape.ArrowSide.None;
        }
        var root = new VBox();
        var body = new VBox
        {
            Spacing = 0,
            Margin = 5,
        };
        // The 17-pixel margin on the arrow side leaves room for the arrow that DrawBackground
        // draws.
        if (arrowSide == BubbleShape.ArrowSide.Bottom) {
            body.MarginBottom = 17;
        } else if (arrowSide == BubbleShape.ArrowSide.Top) {
            body.MarginTop = 17;
        }
        body.Spacing = 0;
        root.PackStart(body);
        Content = root;
        var previewArea = new VBox
        {
            HeightRequest = 100,
        };
        body.PackStart(previewArea);
        
        previewBox = new IxlerioWidgets.TextField(TextFieldStyle.Preview, false, true, false);
previewBox.Text = PreviewText;
previewBox.Wrapper.InnerView.SetPadding(0, 0, 0, 10);
previewArea.PackStart(previewBox);
var searchRow = new HBox
{
    MarginTop = 5,
    MarginBottom = 10,
};
body.PackStart(searchRow);
searchBox = new IxlerioWidgets.TextField(TextFieldStyle.Search, true, false, true)
{
    WidthRequest = 150,
};
searchBox.Placeholder = Strings.Get(Unscramble("", "<3\u008Bã\\\u0098d"), 0);
// Every keystroke goes through the debounce in OnSearchTextChanged rather than searching at once.
searchBox.TextChanged += OnSearchTextChanged;
searchBox.ShowClearButton = true;
searchRow.PackStart(searchBox);
 searchRow.PackStart(new ThemedLabel(Strings.Get(Unscramble("\u00A0\u0082\u0093\u0095no!PrJ_a\\,\"-!3\u0011D\"\u0017\rò", "nÎ^I\u00147¶¦ç×"), 0) + Unscramble("c@", "É.\u008AÖå\u009D}ô\u0097«¼ÌÀGÏ")));
sourceCombo = new ThemedComboBox();
 sourceCombo.Items.Add(ImageSource.Web, GetSourceTitle(ImageSource.Web));
 sourceCombo.Items.Add(ImageSource.Generated, GetSourceTitle(ImageSource.Generated));
 sourceCombo.Items.Add(ImageSource.Stock, GetSourceTitle(ImageSource.Stock));
 sourceCombo.Items.Add(ImageSource.Illustrations, GetSourceTitle(ImageSource.Illustrations));
 // Selection is set before SelectionChanged is attached, so this initial choice does not start an
 // extra search.
 sourceCombo.SelectedItem = ImageSource.Generated;
 sourceCombo.SelectionChanged += OnSourceChanged;
searchRow.PackStart(sourceCombo);
filterCheckBox = new ThemedCheckBox(Strings.Get(Unscramble("+\u001F\u001Cèäõ·æÈÀÁï¦¦´»«\u0089\u009FÚ´mfhJzEHZO\u0004&>#-","\u009E×9¿ÕºD1\u0089³"), 0)){MarginTop=4,MarginBottom=4};
filterCheckBox.TooltipText = Strings.Get(Unscramble("\u000EÄÐÚÐÑÒ»\u007F\u006Fhi|\u007F\u0080PM?86&!$@\u0013\u0014\u0007N\bï®®ÿ\u00AF³\u00A2ú", "NH\t^´"), 1);
filterCheckBox.Toggled += OnFilterToggled;
searchRow.PackStart(filterCheckBox);

 // Also returns the grid view through resultsView, which holds the items, hit tests and pointer
 // events used below.
 var resultsWidget = DesktopHost.UI.CreateIxlerioView(IxlerioViewKind.ImageGrid, true, out resultsView);
IxlerioTheme.Apply(resultsView.InnerView);
resultsView.InnerView.SetPadding(5, 5, 5, 5);
resultsView.InnerView.Reset();
resultsView.InnerView.IsSelectable = true;
resultsView.InnerView.ShowsHoverHighlight = true;
resultsView.InnerView.ScrollsVertically = true;
resultsView.ItemClicked += OnResultClicked;
resultsView.ItemHovered += OnResultHovered;
resultsWidget.HeightRequest = 400;
resultsWidget.Margin = 1;
var resultsFrame = new HBox
{
    BackgroundColor = Theme.ResultsBackground,
};
resultsFrame.PackStart(resultsWidget, true);
body.PackStart(resultsFrame, true, true);
var footer = new HBox();
footer.MarginTop = 3;
body.PackEnd(footer);
statusLabel = new ThemedLabel();
footer.PackStart(statusLabel);

previousButton = new ThemedButton(Strings.Get(Unscramble("i]Z.&7y\u0018\n\u0002\u0007)ääêõéËÙ\u009Cé²¢¸", "*²zÕÙ0\u000Fví"), 0));
nextButton = new ThemedButton(Strings.Get(Unscramble("pR#%?0p#\u0003\u001D\u000EÒíãóþÐÄÀ\u0097\u008E¢¶¡", ""), 0));
// The paging step of 25 is kept in pageOffset. RunSearchAsync enables each button only when a page
// exists in its direction.
nextButton. Clicked += (sender, args) => {
pageOffset += 25;
RunSearchAsync();
};

previousButton. Clicked += (sender, args) => {
pageOffset -= 25;
RunSearchAsync();
};
footer.PackStart(previousButton);
 footer.PackStart(nextButton);
// Runs the first search as soon as the layout is built, without awaiting it.
RunSearchAsync();
searchBox.SetFocus();
}

    private void OnResultHovered(object sender, PointerEventArgs e)
    {
        if (currentResults == null) 
        {return;}
// The pointer position is hit-tested against the grid, and the hit item is mapped to its URL, so
// the preview follows the pointer.
var hit = resultsView.InnerView.HitTest(new(e.X, e.Y), true);
SelectedImageUrl = currentResults.GetImageUrl(hit.Item);
previewBox.Text = PreviewText;
        }

    private void OnResultClicked(object sender, PointerEventArgs e)
    {
        if (currentResults == null) 
        {return;}
// Close runs before ImageSelected is invoked, so subscribers receive the URL after the popup is
// already closed.
e.Handled = true;
var hit = resultsView.InnerView.HitTest(new(e.X, e.Y), true);
SelectedImageUrl = currentResults.GetImageUrl(hit.Item);
       Close();

        ImageSelected?.Invoke(this, new ImageSelectedEventArgs(SelectedImageUrl));
    }
    protected override void OnClosed()
    {
        base.OnClosed();
    }
    private void OnFilterToggled(object sender, EventArgs e)
    {
        // A changed filter starts again from the first page.
        pageOffset = 0;
        _ = RunSearchAsync();
    }

    private void OnSourceChanged(object sender, EventArgs e)
    {
        // A changed source starts again from the first page.
        pageOffset = 0;
        _ = RunSearchAsync();
    }

    private void OnSearchTextChanged(object sender, Ixlerio.Controls.TextChangedEventArgs e)
    {
        // Each change stamps the time and starts a 500 ms timer that captures that stamp. When it
        // fires, it searches only if no later keystroke replaced the stamp, so fast typing leads
        // to one search 500 ms after the last key.
        lastTypingTime = DateTime.UtcNow;
        var typingTime = lastTypingTime;
        UiTimer.Start(500, () =>
        {
            if (lastTypingTime == typingTime)
            {
                pageOffset = 0;
                _ = RunSearchAsync();
            }
            return false;
        });
    }

    /// <summary>
    /// The seed is the sum of the key's first four characters, truncated to a char. Each character
    /// is XORed with (seed + 7i) % 255. For example, seed 300 at index 1 gives mask 307 % 255 = 52.
    /// Applying it twice with the same key restores the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed =(char)(key[0]+key[1]+key[2]+key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] =  (char)(chars[i] ^ (seed + i * 7) % 255);

        }
        return new string(chars);
    }

    /// <summary>
    /// Queries with the current source, text, filter state, context, options and offset, then
    /// replaces the grid's items with the results.
    /// </summary>
    private async Task RunSearchAsync()
    {
        currentResults = await ImageSearchService.SearchAsync((ImageSource)sourceCombo.SelectedItem, searchBox.Text, filterCheckBox.State == CheckBoxState.On, contextText, imageOptions, pageOffset);
        resultsView.InnerView.Document.ReplaceChildren(resultsView.InnerView.Document.RootNode, currentResults.Items);
        // The status shows the first and last result numbers on the page and the total. Example:
        // offset 25, Count 25, total 60 gives 26, 50 and 60.
        statusLabel.Text = Strings.Get(Unscramble("¦\u0080\u0091\u009B\u0091a#RtL]cRR /'5\u0013F\"\u0017\tçã÷êóÏÁÂÒ", ""), (1 + pageOffset)+"", (currentResults.Count + pageOffset)+"", currentResults.TotalCount+"");
        // In that example both buttons are on, because 25 > 0 and 60 > 50. At offset 50 with Count
        // 10, 60 > 60 fails, so Next turns off.
        previousButton.Sensitive = pageOffset > 0; nextButton.Sensitive = currentResults.TotalCount > pageOffset + currentResults.Count;
    }

    private string PreviewText {
        get {
            // With no URL selected there is nothing to preview, and the field is cleared.
            if (SelectedImageUrl == null) {
                return null;
            }
            string imagePart = Unscramble("", "") + SelectedImageUrl + Unscramble("NZ@", "èH$\u0017");
            // The context, when present, comes first, followed by the default note. The
            // URL-bearing imagePart follows each of them.
            var notePart = string.IsNullOrEmpty(contextText) ? defaultNoteText+imagePart : contextText+imagePart+Unscramble("hc", "\u0089Ü/Ì\u0087*ë")+defaultNoteText+imagePart;
            return   SelectedImageUrl + Unscramble("<%go[EU\n\u001C##=.L\u000E\u000E\u001B\u0014èò¨·", "SQ\u0003^\u000B£\u0014ðªb£") + SelectedImageUrl + Unscramble("\u0016RT,=}$7\u001F\tIH¯½êû¦ÇÄÞÖ²ýí", "\u0084ÕÕü±Ä") + imageOptions+ Unscramble("", "ä[¢Ætq¨c\u0097\u009BÉ\u0015þí[") + notePart;
        }
    }

    protected override void DrawBackground(Xwt.Drawing.Context context, Rectangle dirtyRect,Rectangle bounds)
    {

        // The half-pixel inset and one-pixel shrink put the outline's edges on pixel centres so
        // one-pixel strokes draw crisply.
        bounds.X += .5;
        bounds.Y += .5;
        bounds.Width -= 1;
        bounds.Height -= 1;
        bounds.Height += ExtraHeight;
        bounds.Width += ExtraWidth;
        if (arrowSide == BubbleShape.ArrowSide.Top)
        {
            // The 12 pixels reserved for the arrow come off the height. They are also moved to the
            // top when the arrow points up, so the bubble body starts below it.
            bounds.Y += 12;
        }
        bounds.Height -= 12;
        
PopupWindow.DrawBubble(context, bounds,  Platform.IsMac ? 5 : 0, Theme.PopupBackground,arrowSide);
    }

}
