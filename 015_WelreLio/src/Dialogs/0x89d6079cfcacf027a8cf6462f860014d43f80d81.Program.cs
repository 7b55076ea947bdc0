/*
 * A dialog for choosing one source thought, with a message that names which properties the given
 * target thoughts carry. The constructor checks the targets to pick the property labels and the
 * message, then builds a message row and a selector row inside a canvas. Clicking the selector
 * opens a browser popup. Activating an entry there sets SourceThought, closes the popup and calls
 * UpdateSelection, which shows the choice and enables OK only while a source is set. OK only
 * closes the dialog, and SourceThought is still readable afterwards.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs
{
    public class CopyFromThoughtDialog : DialogBase
    {
        /// <summary>
        /// Holds _mainBox as its only child; OnCanvasBoundsChanged refits the box to the canvas
        /// whenever the canvas bounds change.
        /// </summary>
        private readonly Canvas _canvas;
        private readonly VBox _mainBox;

        private readonly ThoughtSelector _thoughtSelector;
        /// <summary>
        /// Null until the first OpenBrowser call, and replaced by a new popup on each later call.
        /// </summary>
        private ThoughtBrowserPopup _browserPopup;
        private readonly WelreLio.Data.Brain _brain;

        /// <summary>
        /// Read once to choose the message text, then passed unchanged to every browser popup.
        /// </summary>
        private readonly System.Collections.Generic.List<WelreLio.Sys.Entities.Thought
        > _targetThoughts;

        /// <summary>
        /// Stays null until an entry is activated in the popup; while it is null the OK button is
        /// disabled.
        /// </summary>
        public WelreLio.Sys.Entities.Thought SourceThought { get; set; }

        public
            CopyFromThoughtDialog(WelreLio.Data.Brain brain,
                System.Collections.Generic.List<WelreLio.Sys.Entities.
                    Thought> targetThoughts)
        {
            _brain = brain;
            _targetThoughts = targetThoughts;
            _mainBox = new VBox();

            // Starting at null makes the UpdateSelection call at the end of the constructor leave
            // OK disabled.
            SourceThought = null;

            var propertyNames =
                new System.Collections.Generic.List<string>();

            var typeText = Localizer.
                GetText(Decode("", ""), 0, false);
            var modelText = Localizer.
                GetText(Decode("9íêþöÇ\u0089ãÐÎ¤¯\u0082½³\u0083\u008E\u0080\u0092ldRwq@A]X6g\u001941\u000B", ""), 0,
                    false);
            var colorsText = Localizer.
                GetText(Decode("pR#%?0p(\t\u0001\u001DäÛêúøÇßÛÖ®\u0084¡»º\u008F\u0083\u0092\u008C.DaysQ", "C¾GêÛ"), 0,
                    false);

            // Each check adds at most one label, always in the order type, model, colors. For
            // example, targets where only one thought has a background colour give a list holding
            // just the colors text.
            if (System.Linq.Enumerable.Any(_targetThoughts, thought =>
                thought.TypeId.HasValue))
                propertyNames.Add(typeText);

            if (System.Linq.Enumerable.Any(_targetThoughts, thought =>
                thought.Target.Kind == WelreLio.Sys.Entities.ThoughtKind.Model))
                propertyNames.Add(modelText);

            if (System.Linq.Enumerable.Any(_targetThoughts, thought =>
                thought.BackgroundColorInt.HasValue ||
                thought.ForegroundColorInt.HasValue))
                propertyNames.Add(colorsText);

            // Two labels use a message formatted with both, and three use a fixed message with no
            // arguments. Any other count formats a message with only the first label.
            string messageText;
            if (propertyNames.Count == 2)
                messageText = Localizer.
                    GetText(
                        Decode("½hicyz\nfWK'\"\u001D00\u0006\t\u0005\u0011\u0010èÎûõÄÅÙÔÊë\u0098¤µ¢\u0087\u0081\u0090\u0091log[U\\]__1?7*-\u0002\u001D\u0006\u001Däï", "\u0002U»æ¾\u0096ÄC"),
                        new[]
                        {
                            System.Linq.Enumerable.ElementAt(propertyNames, 0),
                            System.Linq.Enumerable.ElementAt(propertyNames, 1)
                        }
                    );
            else if (propertyNames.Count == 3)
                messageText = Localizer.
                    GetText(
                        Decode("6\u0010áëáò²îÏÃßÚ\u0095¨¸¾\u0081\u009D\u0099\u0098\u0090Ebz}N@SC\u0010\u0011$!?\u0004+\0\u0018\u001BèâñíáÓÚÇÕ¡¿¥½¬«\u0088\u0087\u0088bmt", ""),
                        0, false);
            else
                messageText = Localizer.
                    GetText(
                        Decode("YMJ^V'i\u00030.\u0004\u000F\"\u001D\u0013ãîàòÍÇóØÐ£\u00A0º¹\u0095Æ¢\u0093\u008Evmt\u007F", "ÈÕ\u0082û*ÄlÑ|"),
                        new[] { System.Linq.Enumerable.ElementAt(propertyNames, 0) });

            // The label is 45 high on Mac and 50 elsewhere, inside a 460-wide area that wraps on
            // word boundaries.
            Label messageLabel = new TextLabel(messageText)
            {
                MarginTop =
                    10,
                MarginLeft =
                    10,
                WidthRequest = 460,
                HeightRequest = WelreLio.Sys.Platform.IsMac
                    ? 45
                    : 50,
                Wrap = WrapMode.Word
            };


            var messageRow = new HBox();
            messageRow.PackStart(messageLabel);
            _mainBox.PackStart(messageRow);


            var selectorRow = new HBox
            {
                MarginLeft = 10,
            };

            var selectorLabel = new TextLabel(Localizer.
                GetText(
                    Decode("¸mj~vG\tcPN$/\u0002=3\u0003\u000E\0\u0012íçÓøðÃÀÚÙµæ\u009F¤´\u0089\u008A\u0080\u0080U``czL_", "\u008C\u0003K\"N2"), 0, false) + Decode("o", ""));

            // Starts with no thought shown. Both the browse click and the text click are routed to
            // OnSelectorActivated below.
            _thoughtSelector = new ThoughtSelector(_brain, null
                , Localizer.
                    GetText(Decode("", "©UtØS\u0012\u000CW"), 0, false))
            {
                WidthRequest = 180,
                HeightRequest = 30,
                MarginLeft = 10,
            };

            selectorRow.PackStart(selectorLabel);

            _thoughtSelector.BrowseClicked += OnSelectorActivated;
            _thoughtSelector.TextClicked += OnSelectorActivated;

            selectorRow.PackStart(_thoughtSelector);
            _mainBox.PackStart(selectorRow);

            _canvas = new Canvas();

            _canvas.AddChild(_mainBox);

            _canvas.BoundsChanged += OnCanvasBoundsChanged;

            Height = 180;
            Width = 525;

            Content = _canvas;
            Title =
                Localizer.
                    GetText(Decode("%\u0001\u000E\u001A\u0012ã¥ßüÒÀËæÙ¯¯²¬¶\u0089\u0083·\u0094ml}q|R\u0003`R6%5", "\u000B¬HaÒ7Áª"), 0, false);

            AddActionButton(
                Localizer.GetText(
                    Decode("wI7>>6q)&", "\u0018Êoâ\u0096NÁXe,¡Ë"), 0, false),
                OnOk
            );

            AddCancelButton();

            // Runs last, after the action button is added, so OK starts out insensitive.
            UpdateSelection();
        }

        /// <summary>
        /// Returns early while an existing popup is filtering, so that popup is kept instead of
        /// being replaced.
        /// </summary>
        private void OnSelectorActivated(
            object sender,
            System.EventArgs args
        )
        {
            // can't open while another filter is active already
            if (_browserPopup != null && _browserPopup.IsFiltering)
                return;
            OpenBrowser();
        }

        private void OpenBrowser()
        {
            // Takes the selector's screen rectangle and widens it from 180 to 300, so the popup
            // anchors at the selector but is wider than it.
            var rect = WidgetBounds.GetScreenRect(
                _thoughtSelector);

            // extend it to allow for more space for popup
            rect.Width = 300;

            //open
            _browserPopup = new ThoughtBrowserPopup(
                Content,
                rect,
                _thoughtSelector.ParentWindow,
                _brain,
                _targetThoughts);

            // The popup's close action just closes the popup itself.
            _browserPopup.CloseAction = delegate {
                _browserPopup.Close(); };

            _browserPopup.
                ThoughtActivated += delegate(
                    object sender,
                    ThoughtActivatedEventArgs args
                )
                {
                    // Only counted clicks on an entry with a non-empty id are used; anything else
                    // leaves SourceThought and the OK state unchanged.
                    if (args.ClickCount > 0 &&
                        args.Item.Entry.Id !=
                        System.Guid.Empty)
                    {
                        SourceThought = _brain.GetThoughtInfo(
                                args.Item.Entry.Id)
                            .Thought;

                        // The IsDisposed check skips a popup that has already gone away, so it is
                        // not closed a second time.
                        if (_browserPopup != null && !_browserPopup.IsDisposed)
                            _browserPopup.Close();

                        UpdateSelection();
                    }
                };
        }

        /// <summary>
        /// Keeps the selector display and the OK button in step with SourceThought, and is called
        /// after every change to it.
        /// </summary>
        private void UpdateSelection()
        {
            _thoughtSelector.Thought = SourceThought;
            ActionButton.Sensitive = SourceThought != null;
        }

        /// <summary>
        /// Performs no copying here; the dialog's result is whatever SourceThought holds when it
        /// closes.
        /// </summary>
        private void OnOk()
        {
            Close();
        }

        /// <summary>
        /// Closes a popup that is still open so it does not outlive the dialog.
        /// </summary>
        protected override void OnClosed()
        {
            // close the new thought browser if it is open
            if (_browserPopup != null && !_browserPopup.IsDisposed)
                _browserPopup.Close();

            base.OnClosed();
        }

        void OnCanvasBoundsChanged(object sender, EventArgs args) =>
            CanvasLayout.FillChild(_canvas, _mainBox,
                _canvas.Bounds);

        /// <summary>
        /// The seed is the sum of the first four key characters. Each character is XORed with (seed
        /// + 7·i) mod 255. With seed 300, index 0 uses mask 45 and index 1 uses mask 52. Because
        /// XOR undoes itself, running the same key twice returns the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            var seed =
                (char)(key[0] + key[1] + key
                    [2] + key[3]); // A pseudo-random seed 
            var chars = text.ToCharArray();

            for (var i = 0; i < chars.Length;
                 i++)
            {
                chars[i] =
                    (char)(chars[i] ^
                           ((seed + (i * 7)) %
                            255));
            }

            return new string(chars);
        }
    }
}
