/*
 * Shows a small three-button overlay while dragged items hover over a screen area. The constructor
 * stores that area in the shared static DropContext.CurrentArea and hands the dragged ids to the
 * parent window as its drop items. The first button tells the parent window to close and clear its
 * drop squares. The second opens a follow-up selection overlay, but only when the hovered item has
 * a kind-2 link to the current drop target. The third only releases the items, under the same link
 * check. Every path that ends in Dispose clears the drag selection and the parent's drop items
 * through the Disposed handler.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Drop;
using WelreLio.Model;
using WelreLio.Model.Plex;
using WelreLio.Sys.Logging;

namespace WelreLio.Views.Base
{
    public class OverlayWindowDropSquare : OverlayWindowBase
    {
        private Screen _screen;
        private PlexView _thoughtViewEdit;
        private Thought _item;
        private TheWindow _parentFrame;
        private List<Guid> _dataToSend;
        private bool _ReadyToDrop;
        /// <summary>
        /// Set to true by each button handler before anything else, so CloseDropWindowAfterSending
        /// reports true even when the link check returns early.
        /// </summary>
        private bool _CloseAfterDrop;
        private VBox _mainFrame;
        private HBox _buttonFrame;
        private PortalBox _selectToParentButton;
        private PortalBox _selectToBrainButton;
        private PortalBox _cancelButton;
        private Canvas _mainCanvas;

        /// <summary>
        /// Reads the shared DropContext.CurrentArea, so it checks against whatever area was stored
        /// most recently, not necessarily the one this window was built with.
        /// </summary>
        private bool _IsPortal_IsNotAttachement
        {
            get { return _item.IsLinkedTo((LinkKind)2, ((DropTarget)DropContext.CurrentArea.Target).Id); }
        }

        public override bool NeedkeyUpByClosingParentFrame
        {
            get { return false; }
        }

        public override bool KeepWindowsOpacityWhenInactive
        {
            get { return false; }
        }

        public override bool CloseDropWindowAfterSending
        {
            get { return _CloseAfterDrop; }
        }

        /// <summary>
        /// activeThoughView serves as the base window's widget and as the parent frame, cast to
        /// TheWindow. dataToSend is copied into a new HashSet for the parent, while the list itself
        /// is kept for ReleaseItems.
        /// </summary>
        public OverlayWindowDropSquare(Screen activeWindow, PlexView plexView, Widget activeThoughView, Thought activeItem, List<Guid> dataToSend, ScreenArea areaOnScreen) : base(activeThoughView)
        {
            _screen = activeWindow;
            _thoughtViewEdit = plexView;
            _parentFrame = activeThoughView as TheWindow;
            _item = activeItem;
            _dataToSend = dataToSend;
            DropContext.CurrentArea = areaOnScreen;
            _parentFrame.SetDropItems(new HashSet<Guid>(dataToSend));
            Initialize();
            // Hooks the Disposed handler last, after the buttons exist, so any later Dispose
            // undoes the drop items set above.
            ConfigureDisposingObject();
        }

        /// <summary>
        /// Disposes without releasing _dataToSend, unlike the other two buttons.
        /// </summary>
        private void _ParentFrame_Closed(object sender, EventArgs e)
        {
            _CloseAfterDrop = true;
            _parentFrame.CloseAndClearDropsquares();
            Dispose();
        }

        private void SelectToBrainFrame_Drop(object sender, EventArgs e)
        {
            _CloseAfterDrop = true;
            if (!_IsPortal_IsNotAttachement) return;
            // The new overlay gets the same shared CurrentArea, which is still set at this point.
            OverlayWindowDropSquaresSelection overlayWindowDropSquaresSelection = new OverlayWindowDropSquaresSelection(_screen, _thoughtViewEdit, _parentFrame, _item, DropContext.CurrentArea);
            overlayWindowDropSquaresSelection.SetProperties(_parentFrame, _thoughtViewEdit);
            overlayWindowDropSquaresSelection.SetScreen(_screen);
            overlayWindowDropSquaresSelection.Show();
            // Items are released only after the follow-up overlay is shown, then this window is
            // disposed.
            _item.ReleaseItems(_dataToSend);
            Dispose();
        }

        private static string DecodeName(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            // Each char is XORed with a mask that shifts by 7 per index. With a seed of 300, index
            // 2 uses (300 + 14) % 255 = 59. Applying it twice with the same key restores the
            // input.
            for (int i = 0; i < chars.Length; ++i) chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }
        private void CancelButton_Dropped(object sender, EventArgs e)
        {
            _CloseAfterDrop = true;
            // If the item is not linked to the target, the window stays open and nothing is
            // released.
            if (!_IsPortal_IsNotAttachement) return;
            _item.ReleaseItems(_dataToSend);
            Dispose();
        }

        private void ConfigureDisposingObject()
        {
            Disposed += OverlayWindowDropSquare_Disposed;
        }

        /// <summary>
        /// Runs on every disposal path, and clearing the parent's drop items with null undoes what
        /// the constructor set.
        /// </summary>
        private void OverlayWindowDropSquare_Disposed(object sender, EventArgs e)
        {
            if (ThoughtDragging.Current != null)
            {
                ThoughtDragging.Current.SetSelection(null);
            }
            _parentFrame.SetDropItems(null);
        }

        /// <summary>
        /// Sizes and spacing switch on compact mode: height 30 or 40, spacing 40 or 20, and button
        /// width 80 or 100 inside a fixed width of 350.
        /// </summary>
        private void Initialize()
        {
            Width = 350.0;
            Height = DisplaySettings.IsCompactMode ? 30.0 : 40.0;
            _mainFrame = new VBox();
            _buttonFrame = new HBox();
            _buttonFrame.Spacing = DisplaySettings.IsCompactMode ? 40.0 : 20.0;
            _buttonFrame.HorizontalPlacement = WidgetPlacement.Center;
            _buttonFrame.VerticalPlacement = WidgetPlacement.Center;
            _buttonFrame.HeightRequest = DisplaySettings.IsCompactMode ? 30.0 : 40.0;
            var w = DisplaySettings.IsCompactMode ? 80.0 : 100.0;
            _selectToParentButton = new PortalBox(Localizer.GetText(DecodeText("°\u0092bf~\u007F1gD`S-<7?*\"\t\u001D\u001FóéûÿòÊèÝ×¦®¼¸\u0098\u008A\u008B\u009D\u0097g)Ov\u007FFZE", "U2\u001BRª"), 0, false)){WidthRequest = w};
            _selectToParentButton.TooltipText = Localizer.GetText(DecodeText("·\u0093ce\u007Fp0dEgR.=(>)#\u000E\u001C\u001CòæúüóÍéÞÖÙ¯¿¹\u009F\u008B\u0088\u009C\u0098\u0099(LwxGYDcQ* '3\u0011", "æln2¾±ð¨}Ë`Z|"), 0, false);
            _selectToParentButton.Clicked += _ParentFrame_Closed;
            _selectToParentButton.VerticalPlacement = WidgetPlacement.Center;
            _buttonFrame.PackStart(_selectToParentButton);
            _selectToBrainButton = new PortalBox(Localizer.GetText(DecodeText("\u0087£°´°\u0081Ãµ\u0092Wb~mxNYs^,,\"6*\u000C\u0003\u001D9îæéÿïÉïÛØ¬¨©û\u008E\u0086\u008E\u009E", "ß\u001B£%Ì¥\\ßì¦1"), 0, false)){WidthRequest = w};
            _selectToBrainButton.TooltipText = Localizer.GetText(DecodeText("ú¬\u00AD¿µ\u0086Æ®\u009F©mcf}I\\hSS!93-\t\u0008\06\u0013íìøêòâÄÕ×\u00AD®þ\u0085»\u0081\u0083§\u0095med~n", "ÞÇê-K"), 0, false);
            _selectToBrainButton.Clicked += SelectToBrainFrame_Drop;
            _selectToBrainButton.VerticalPlacement = WidgetPlacement.Center;
            _buttonFrame.PackStart(_selectToBrainButton);
            _cancelButton = new PortalBox(Localizer.GetText(DecodeText("+\u001F\u001Cèäõ·áÎúÝÓ¶\u00AD¹¬\u0098\u0083\u0083\u0091\u0089b~xwqeBZ]+;=\u00137\u0004\0\u001C\u001D¯ÌæåþÅÙÖ", "¶¬t\u0097ý@\u000Br¤\u0018"), 0, false)){WidthRequest = w};
            _cancelButton.TooltipText = Localizer.GetText(DecodeText("\r962\n\u000B];èÜçùèÃÃÆþ¥©«§½\u0097\u0083\u009E\u0096Ch`suQGuQ^*\"3u&\0\u0003\u0014\u001F÷èÇõÎÄÛßÍ", "rpjû¼"), 0, false);
            _cancelButton.Clicked += CancelButton_Dropped;
            _cancelButton.VerticalPlacement = WidgetPlacement.Center;
            _buttonFrame.PackStart(_cancelButton);
            _mainFrame.PackStart(_buttonFrame);
            _mainCanvas = new Canvas();
            var y = DisplaySettings.IsCompactMode ? 10.0 : 19.0;
            // Places the box at Height / 2 − y to centre the buttons vertically. In non-compact
            // mode that is 40 / 2 − 19 = 1.
            _mainCanvas.AddChild(_mainFrame, new Rectangle(0.0, Height / 2.0 - y, Width, Height));
            Content = _mainCanvas;
        }

        /// <summary>
        /// Offsets the window 5 units right and down from the layout origin of the given window's
        /// active screen.
        /// </summary>
        public void SetFrameLocation(TheWindow areaOnScreen)
        {
            Point origin = DropContext.Layout.GetOrigin(areaOnScreen.ActiveScreen);
            var x = origin.X + 5.0;
            var y = origin.Y + 5.0;
            Location = new Point(x, y);
        }

        private static string DecodeText(string encoded, string key)
        {
            // Builds the seed from the first four chars of the key, so keys shorter than four
            // chars throw IndexOutOfRangeException. Their sum is cast to char and wraps at 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; ++i) chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }

        /// <summary>
        /// One logger, created when the type is initialized and shared by all instances.
        /// </summary>
        private static readonly ILogger _logger = LogManager.GetLogger(DecodeName("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÏüÈËÅÄß×²\u008A±µ\u0087\u009B\u0091\u0083\u0097icPrCE_P", ""));
    }
}
