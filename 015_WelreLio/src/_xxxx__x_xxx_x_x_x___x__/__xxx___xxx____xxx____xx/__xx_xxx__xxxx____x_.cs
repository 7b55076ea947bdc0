/*
 * Shows the attachments of one thought on an Xwt canvas, optionally under a header with a filter
 * box and action buttons, and reports which attachment gets picked. The constructor fetches the
 * data object for the thought id, builds the layout, loads the list and subscribes to two static
 * events: property changes and applied operations. Each load drops repeated WebLink entries,
 * applies an optional Guid filter, and puts either a __x___x_xx_____xxx_x___ list or an empty
 * placeholder into the scroll view, capping the height at maxHeight. Property changes and filter
 * requests go through Reload, which carries the earlier selection over to the new list and raises
 * ___x__xxxxx___xxxx_xx_x when the selected count changes. Static helpers build the header buttons
 * and the per-attachment buttons.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx
{
    /// <summary>
    /// this dialog shows a list of all attachments associated with a thought
    /// and lets the user pick one of them as the selected attachment
    /// </summary>
    public class __xx_xxx__xxxx____x_ : Xwt.Canvas, AttachmentSelectionInfoProvider
    {
        /// <summary>
        /// Raised with the picked attachment on a list click or a button click; Reload raises it
        /// with null when the selection becomes empty, or with the first remaining selected item.
        /// </summary>
        public EventHandler<_____x__x__x__xxx_______._xxxx__x_x____xx_____> ___x__xxxxx___xxxx_xx_x;

        /// <summary>
        /// Raised with null arguments whenever the current list view fires its
        /// _x___xx__xxx_x_xx____xxx event; the handler is attached in LoadAttachments.
        /// </summary>
        public EventHandler _xxx__xxxx__xx__xx____;

        /// <summary>
        /// Created only when the header is shown and null otherwise, which is why the constructor
        /// and OnPropertiesChanged check it before use.
        /// </summary>
        private ____x__x_x__xx__xx___x__ filterBox;

        /// <summary>
        /// Either the VBox holding header and scroll view, or the scroll view itself; it is the
        /// canvas's single child and UpdateLayout stretches it to the canvas bounds.
        /// </summary>
        private Widget rootWidget;

        /// <summary>
        /// sometimes we are popped in a list where we should not expand to maximum size but
        /// just use what we need. Then this value is set to the maximum we are allowed to
        /// expand to.
        /// </summary>
        private int maxHeight;

        /// <summary>
        /// Passed unchanged to every __x___x_xx_____xxx_x___ that LoadAttachments creates.
        /// </summary>
        private bool integratedView;

        /// <summary>
        /// this is a simple wrapping control that contains all the different controls
        /// that handle the different representations for attachments.
        /// </summary>
        private __x___x_xx_____xxx_x___ attachmentsView;

        private ScrollView scrollView;

        /// <summary>
        /// Built lazily on the first unfiltered load that finds no attachments, together with
        /// emptyWidget, and reused on later empty loads.
        /// </summary>
        private Ixlerio.IIxlerioWrapperView emptyView;

        private Widget emptyWidget;

        private readonly static _____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = _____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("", "¥´¯Â\u0091¶*£Üw±\u0096\u0014eªöÇ!"));

        /// <summary>
        /// contains all the data for the attachments
        /// </summary>
        public _xx_x_____x___x._____x__x___xxx__xxxx_x _xxx_xx_x___x__xx___ { get; private set; }

		/// <summary>
		/// Copied from the constructor's showHeader and read by BuildLayout, so it must be set
		/// before BuildLayout runs.
		/// </summary>
		public bool _xxx___xx_x__x_____x__ { get; private set; }

        /// <summary>
        /// Stands in for the list's content height in the height calculation when a load finds
        /// nothing.
        /// </summary>
        private int emptyHeight = 35;

        /// <summary>
        /// Set by Dispose; OnOperationsApplied checks it to remove its own subscription, which
        /// Dispose leaves in place.
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// The order is required: the data object must exist before BuildLayout, because the filter
        /// box is built from it, and BuildLayout must run before LoadAttachments, which writes into
        /// scrollView.
        /// </summary>
        public __xx_xxx__xxxx____x_(int maxHeight, bool showHeader, bool integratedView, Guid thoughtId)
        {
            this.maxHeight = maxHeight;
            this._xxx___xx_x__x_____x__ = showHeader;
            this.integratedView = integratedView;

			this._xxx_xx_x___x__xx___ = _x_xx__xx__x_xxx___x_xx_.__xx___xxxx__xxx__x_.__x_x_x_x_x____x_xxx_xx_(thoughtId);
            _____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._xxx___x_____x____xxx__x += OnPropertiesChanged;

            BuildLayout();

            LoadAttachments(null);
            // The focus request is queued from a worker thread back onto the UI thread, so it runs
            // after the constructor has returned and the layout exists.
            Task.Run(() =>
            {
                Application.Invoke(() =>
                {
                    if (showHeader && filterBox != null)
                    {
                        filterBox.SetFocus();
                    }
                }, true);
            });

            // This subscription is removed only inside OnOperationsApplied, once isDisposed is
            // set.
            _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx.__x__xxxx___x____xxx_x += OnOperationsApplied;
        }

        /// <summary>
        /// a list of all attachments this dialog has - only valid if there are any attachments
        /// </summary>
        public List<___x____xx___xx_xxx__x__> _x__x_xxx_x_______x__x
        {
            // Null only while no load has found attachments; after that it reflects the last list
            // view built, even if a later load came up empty.
            get
            {
                if (attachmentsView != null)
                {
                    return attachmentsView.____xx_________x__xxx_xx;
                }
                return null;
            }

        }

        /// <summary>
        /// Marks the attachment in the list with false as the second argument before passing it on
        /// to subscribers; SelectAttachment calls this with a null sender.
        /// </summary>
        void OnAttachmentSelected(Object sender, _____x__x__x__xxx_______._xxxx__x_x____xx_____ attachment)
        {
            attachmentsView._xx_x__x_xx_x__x__x_xxxx(attachment.__x__x_xxxxx__xx_xxxx___, false);
            ___x__xxxxx___xxxx_xx_x?.Invoke(this, attachment);
        }

		/// <summary>
		/// Returns a new empty list rather than null when no list view exists yet.
		/// </summary>
		public List<_____x__x__x__xxx_______._xxxx__x_x____xx_____> _xxxxxxxxx_x__x_x_xxxx()
        {
            if (attachmentsView != null)
            {
                return attachmentsView._xxxxxxxxx_x__x_x_xxxx();
            }

            return new List<_____x__x__x__xxx_______._xxxx__x_x____xx_____>();
        }

        /// <summary>
        /// Sums the first four key characters into a seed, then XORs each character with (seed + i
        /// * 7) % 255; for seed 100 the character at i = 2 is XORed with 114. Applying it twice
        /// with the same key restores the input, since XOR undoes itself.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Same call as in OnAttachmentSelected but with true, and no selection event is raised.
        /// </summary>
        public void _xxx____x_xx_xxxxx___x__(_____x__x__x__xxx_______._xxxx__x_x____xx_____ attachment)
        {
            attachmentsView._xx_x__x_xx_x__x__x_xxxx(attachment.__x__x_xxxxx__xx_xxxx___, true);
        }

        /// <summary>
        /// Lets the button callbacks from __x__xxx____xx__xx_xxx__ select their attachment through
        /// the normal event path.
        /// </summary>
        private void SelectAttachment(_____x__x__x__xxx_______._xxxx__x_x____xx_____ attachment)
        {

            OnAttachmentSelected(null, attachment);
        }

        /// <summary>
        /// With a header, the scroll view sits under a 39-pixel HBox holding the filter box, which
        /// takes the spare width, and the buttons from _____xx_xxx_xxx___x____x(); without one the
        /// scroll view is the root.
        /// </summary>
        private void BuildLayout()
        {
            scrollView = new _x__x__xxx__xx__x___xx_x();
            scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
            scrollView.VerticalScrollPolicy = ScrollPolicy.Automatic;
            scrollView.BorderVisible = false;
            scrollView.CanGetFocus = false;
            scrollView.ExpandVertical = true;

            if (_xxx___xx_x__x_____x__)
            {
                scrollView.Margin = 1;
                var border = new VBox();
                border.BackgroundColor = GuiColors.__xxx_____x_xx___x____xx;
                border.Spacing = 0;
                var header = new HBox();
                header.Margin = 1;
                header.MarginBottom = 0;
                header.HeightRequest = 39;
                header.BackgroundColor = GuiColors.__xxxx_x_xx__xxxx_____xx;
                header.Spacing = 0;
                filterBox = new ____x__x_x__xx__xx___x__(_xxx_xx_x___x__xx___, __x___x__x_xxx_x__xx___);
                filterBox.Margin = 9;
                header.PackStart(filterBox, true);
                foreach (var button in _____xx_xxx_xxx___x____x())
                {
                    header.PackStart(button, false, WidgetPlacement.Center, (WidgetPlacement)4);
                }
                border.PackStart(header);
                border.PackStart(scrollView, true, true);
                border.ExpandVertical = true;
                rootWidget = border;
            }
            else
            {
                rootWidget = scrollView;
            }

            // Only the root is added; its size comes from UpdateLayout when the canvas bounds
            // change.
            AddChild(rootWidget);
        }

        /// <summary>
        /// Each call creates a new list view with fresh handlers and replaces the scroll view
        /// content. The filter keeps attachments whose ___xx____xxxx_xx______x, cast to
        /// _x_x___xxxx__xxx__xx__x, has an Id in the set, so an empty set leaves none.
        /// </summary>
        private void LoadAttachments(HashSet<Guid> filter = null)
        {
            var viewSettings = new _xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(Guid.Empty, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Attachments, _xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.None);
            var attachments = _xxx_xx_x___x__xx___.___x_xxxx_x_x_x_xx_x_xx_();

            // Runs before filtering, so duplicates are removed and logged on every load whatever
            // filter is given.
            attachments = RemoveDuplicates(attachments);

            if (filter != null)
            {
                attachments = attachments.Where(attachment => filter.Contains(((_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)attachment.___xx____xxxx_xx______x).Id)).ToList();
            }

            int contentHeight;
            if (attachments.Count > 0)
            {
                attachmentsView = new __x___x_xx_____xxx_x___(null, false, viewSettings, attachments, true, integratedView, true, this);
                attachmentsView.__xxx_x__x_x_xx__xxxxxx += OnAttachmentSelected;
                attachmentsView.ExpandVertical = true;
                contentHeight = attachmentsView.___xx___x__x_xxx__xxx___;
                attachmentsView._x_____x_x_x_xxxxx___xx_ += (sender, e) => MainMenu.__xxx__xx______xxx_xxx_x(null);
                attachmentsView._x___xx__xxx_x_xx____xxx += (sender, e) => _xxx__xxxx__xx__xx____?.Invoke(this, null);

                scrollView.Content = attachmentsView;
            }
            else
            {
                contentHeight = emptyHeight;

                // the empty message is only shown when no filter is applied
                if (filter == null)
                {
                    if (emptyView == null)
                    {
                        // there are no attachments in this thought: show a message
                        emptyWidget = _x_xx__xx__x_xxx___x_xx_.Platform._x_x_xx_x__xx_x___x_x(Ixlerio.__xx__xxxx_x_____xxxxxx.Message, true, out emptyView);
                        ___xxx__xx_____x_x_xxxxx.______x___xxx_xx________(emptyView._xxx_xx__x___x_x_x____x);
                        emptyView._xxx_xx__x___x_x_x____x.__xx_xxx__x_xx_xx_xx_x(10, 10, 15, 5);
                        emptyView._xxx_xx__x___x_x_x____x._xxx____x_x_____x_x_x_x();
                        emptyView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx = 90;
                        emptyView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxx_xxxxx__xx_x_x_x___(emptyView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_, _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("w+.<\"O-\u0002\u0006\týÆóëËÃÁÂÒ", ""), 0, false));
                        emptyWidget.Margin = 1;
                    }

                    scrollView.Content = emptyWidget;
                }
                else
                {
                    // A filter that matched nothing gets a blank label instead of the empty
                    // message.
                    scrollView.Content = new Xwt.Label();
                }
            }

            if (maxHeight > 0)
            {
                // Adds 40 plus 2 pixels to the content height; for content 100 and maxHeight 120
                // the request is 142 and HeightRequest becomes 120. A maxHeight of zero or less
                // leaves the height unset.
                var requestedHeight = 40 + contentHeight + 2;
                HeightRequest = Math.Min(requestedHeight, maxHeight);
            }
        }

        /// <summary>
        /// Only WebLink attachments are compared, by _x_xx__x______x__x__x_; all others pass
        /// straight through, and input order is kept. For links A, B, C where C shares A's key, A
        /// and B are kept and C goes to duplicates. Duplicates are counted in a log entry and each
        /// is handed to _xx____xx_x_xx__xx__x_xx on the data object with false.
        /// </summary>
        private List<_____x__x__x__xxx_______._xxxx__x_x____xx_____> RemoveDuplicates(List<_____x__x__x__xxx_______._xxxx__x_x____xx_____> attachments)
        {
            List<_____x__x__x__xxx_______._xxxx__x_x____xx_____> kept = new List<_____x__x__x__xxx_______._xxxx__x_x____xx_____>();
            List<_____x__x__x__xxx_______._xxxx__x_x____xx_____> duplicates = new List<_____x__x__x__xxx_______._xxxx__x_x____xx_____>();
            HashSet<string> seenKeys = new HashSet<string>();

            foreach (var attachment in attachments)
            {
                if (attachment._x_xxxxxx_xxx_xxxx_xxxxx != _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.WebLink)
                {
                    kept.Add(attachment);
                }
                else
                {
                    // only the first attachment with the same key is kept
                    if (seenKeys.Contains(attachment._x_xx__x______x__x__x_))
                    {
                        duplicates.Add(attachment);
                    }
                    else
                    {
                        seenKeys.Add(attachment._x_xx__x______x__x__x_);
                        kept.Add(attachment);
                    }
                }
            }

            if (duplicates.Count > 0)
            {
                Log._____x_x___x_xxxxx_x_x_x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("_1#7b\u001A6EI>", "eýúâêéë®") + string.Format("{0}", duplicates.Count) + Decode("Á¡Â¥вÈÆÅñÛî¼ÙÁÈÌÑ", "7øVBëôv%Ó")), 230);
                foreach (var duplicate in duplicates)
                {
                    _xxx_xx_x___x__xx___._xx____xx_x_xx__xx__x_xx(duplicate.__x__x_xxxxx__xx_xxxx___, false);
                }
            }

            return kept;
        }

        /// <summary>
        /// Header buttons: the first passes the active user id to _xxx_xxxx_xx_x__xx______; the
        /// second opens a MainMenu menu anchored on itself.
        /// </summary>
        public static List<__xxxxxx_x__xxxx_xx___xx> _____xx_xxx_xxx___x____x()
        {
            List<__xxxxxx_x__xxxx_xx___xx> buttons = new List<__xxxxxx_x__xxxx_xx___xx>()
            {

                CreateButton(Decode("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÊçðÿúÕ\u0083àÔ\u00AD¥²¶¬Ëº\u009A\u009Fu'BrxWI@R\u0003:.?3\u0017'\u001B\nô©þûû", "tÂ\u0016¾Ç¿Þ¡¯\u009D,L×"), Decode("ÔÊÉÝÁî\u0093¡º°\u0081\u008B\u0083ÖRbhgyPB", "M\u008C¤\u001Fë1"), (sender, e) =>
                {
                _x_xx__xx__x_xxx___x_xx_.__xx___xxxx__xxx__x_._xxx_xxxx_xx_x__xx______(_x_xx__xx__x_xxx___x_xx_.ActiveUserId);
}),
            };

            // Declared null first so the click lambda can capture the variable; the handler only
            // runs after the button has been assigned to it.
            __xxxxxx_x__xxxx_xx___xx menuButton = null;
            menuButton = CreateButton(Decode("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v\u001D\u0013\u0019\0\u0014ìú¾ÖýÑÅÜÔï¸¡±", ""), Decode("ZtCGW\u0018i+$>;\u0001\u0015@&\u0014ìýÒ÷òËÌÚß±", ""), (sender, e) =>
            {
            MainMenu.___xx__xx_x__x__x_xxx_xx(menuButton);
} );
            buttons.Add(menuButton);

            return buttons;
        }

        /// <summary>
        /// Returns four buttons when showAll is true and two otherwise. Each handler first selects
        /// the attachment through dialog when dialog is not null, then opens a MainMenu action fed
        /// with a Mouse input, or, for the last button, a menu anchored on that button.
        /// </summary>
        public static List<__xxxxxx_x__xxxx_xx___xx> __x__xxx____xx__xx_xxx__(_____x__x__x__xxx_______._xxxx__x_x____xx_____ attachment,
__xx_xxx__xxxx____x_ dialog, bool showAll) 
        {
            List<__xxxxxx_x__xxxx_xx___xx> buttons = new List<__xxxxxx_x__xxxx_xx___xx>();
            
            if(showAll)
            {
                buttons.Add(CreateButton(Decode("", ""), Decode("]u@FH\u0019j*#?8\0\u001AA5\u000FáêæüãÏÇÙØ\u0097¢¾\u00AD¸\u008E\u0099", ""),
                (sender, e) =>
                {
                    dialog?.SelectAttachment(attachment);
                    MainMenu.Get<_____xx_xx_x__x_x__xx._x_x_x____xxxx_x___xx_x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
                }));
                // The trailing argument is read through a null-conditional chain and may be null;
                // string.Format in CreateButton renders a null argument as empty.
                buttons.Add(CreateButton(Decode("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¤\u0099\u009Adob6]SY@T,:~\u0016:\u00018\u001C;âüæùóíß×Ôî·\u00A0²", "¿>\u000Cl$\\=Z=Ëj"), Decode("", ""),
                (sender, e) =>
                {
                    dialog?.SelectAttachment(attachment);
                    MainMenu.Get<_____xx_xx_x__x_x__xx._x__x__x_x__xx__xxxxxxx_>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
                }, _____xx_xx_x__x_x__xx.________x_x_x__xxxx___xx._xxx_____x_xx_x_xx_x__xx?._xx__xxxxxx__x______xx));
            }
            
            buttons.Add(CreateButton(Decode("z]Y\u00018011H)\u0011\u0008éýÿç°ìÁÒÝ¤»á\u0098²\u0090\u008E\u0081×Og{sn\ndB\\.\u000E \u0017.\u000C\u001D\u0002\u001D\r¨ýúü", "A\u000BïñÄ"), Decode("Xv}IU\u001Ao-&<5?\u0017B<\näæ", "\u0091\rÛ\u0096^"),
            (sender, e) =>
            {
                dialog?.SelectAttachment(attachment);
                MainMenu.Get<_____xx_xx_x__x_x__xx.__xxx__x_x__xxxx_xx__xx>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
            }));


            __xxxxxx_x__xxxx_xx___xx menuButton = null;
            menuButton = CreateButton(Decode("ReqYPHYY\u0010\u0001) 1\u0015\u0007\u001FX4éêõüÓ\u0089ìÀÈ·¥¿«ñ§\u008E\u0080\u0092ld?hqA", "!DFZãº¬\u0098BâWsö"), Decode("¬\u0082\u0091\u0095z'DxqINRHo\u001B'9*'\u0004\u001F\u0014áéêæ", "Ð*Ù\u0011)È"), (sender, e) =>
            {
                dialog?.SelectAttachment(attachment);
                MainMenu.__xxx__xx______xxx_xxx_x(menuButton);
} );
            buttons.Add(menuButton);


            return buttons;
        }

        /// <summary>
        /// Makes a 24-by-24 button; the tooltip is looked up with GetText and then formatted with
        /// tooltipArgument filling the {0} placeholder, empty by default.
        /// </summary>
        private static __xxxxxx_x__xxxx_xx___xx CreateButton(string image, string tooltip, EventHandler<EventArgs> onClicked, string tooltipArgument = "") 
        {
            var button = new __xxxxxx_x__xxxx_xx___xx(image, (string)null);
            button.WidthRequest = 24;
            button.HeightRequest = 24;
            button.TooltipText = string.Format(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(tooltip, 0, false), tooltipArgument);
            button.___xx___xx__xxx______x += onClicked;

            return button;
        }

        /// <summary>
        /// Public entry for applying a filter; a null set shows all attachments.
        /// </summary>
        public void __x___x__x_xxx_x__xx___(HashSet<Guid> filter)
        {
            Reload(filter);
        }

        /// <summary>
        /// Removes only the property-change handler; the operations handler is removed later by
        /// OnOperationsApplied itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._xxx___x_____x____xxx__x -= OnPropertiesChanged;
            isDisposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Acts only when both static flags are false and a list exists. For each Modified
        /// operation whose flag is false, it takes the first selected WebLink whose Location equals
        /// the operation's value and passes it to _xx____xx_x_xx__xx__x_xx with true. The selection
        /// is a lazy Select, so it is re-read for every operation.
        /// </summary>
        private void OnOperationsApplied(object sender, _xx_x_____x___x._xxxxxxxxx_____x__x__xxx._xx__xx___xx_x_xx__x_x_ group)
        {
            if (!_x__x____xx__x____x_x_x_._xx___x__xxx___xxx_x__x && !_x__x____xx__x____x_x_x_.__xxxx_xxxxx_x__xxxx_xxx)
            {
                if (attachmentsView != null)
                {
                    var selectedAttachments = attachmentsView.____xx_________x__xxx_xx.Select(item => item.___xxx_x__xxx_____x_xxxx);
                    foreach (var operation in group._xxxxx___xxxxx______xx_x)
                    {
                        if (operation.__xx_x_x__xxx__x__xxx_x == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx____xxx___x_x_x___.Modified && !operation._xx_xxxxxx__x_x_x_____x_)
                        {
                            var match = selectedAttachments.Where(attachment => attachment.___xx____xxxx_xx______x.Location == operation.__x_xx___xx_____xxxx__x && attachment.___xx____xxxx_xx______x.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.WebLink).FirstOrDefault();
                            if (match != null)
                            {
                                _xxx_xx_x___x__xx___._xx____xx_x_xx__xx__x_xx(match.__x__x_xxxxx__xx_xxxx___, true);
                            }
                        }
                    }
                }
            }

            // The first operation group that arrives after disposal removes this handler, so it
            // runs at most once more.
            if (isDisposed)
            {
                _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx.__x__xxxx___x____xxx_x -= OnOperationsApplied;
            }
        }
        
        /// <summary>
        /// Without a list view it just loads. Otherwise the selection taken before loading is
        /// reapplied to the new view, and the counts decide the event: 3 selected before and 2
        /// after raises with the item for after[0]; 0 after raises with null; equal counts raise
        /// nothing.
        /// </summary>
        private void Reload(HashSet<Guid> filter = null)
        {
			if (attachmentsView == null)
			{
				LoadAttachments(filter);
				return;
			}
			var before = attachmentsView._xxx_x___xx__x_x_______x();

			LoadAttachments(filter);
			attachmentsView._xx_x__x_xx_x__x__x_xxxx(before, false);
            var after = attachmentsView._xxx_x___xx__x_x_______x();
            if(after.Count != before.Count && ___x__xxxxx___xxxx_xx_x != null)
            {
                if (after.Count == 0)
                {
                    ___x__xxxxx___xxxx_xx_x.Invoke(this, null);
                }
                else
                {
                    var first = attachmentsView.___x____xxx_xx_x__x_xxx(after[0]);
                    ___x__xxxxx___xxxx_xx_x.Invoke(this, first);
                }
            }
		}

        /// <summary>
        /// Ignores events for other data objects by comparing ids. It reloads when the event
        /// carries any _xxx__xx______xxxxxx entries, or when its _x_x___x_x_xxx_xxxxxxxx contains a
        /// new __x_x_x_xxxx_x____xx__ built from this data, so the match relies on that type's
        /// equality.
        /// </summary>
        private void OnPropertiesChanged(object sender, _____x__x__x__xxx_______._x___x____xx______x_x__ e)
        {
            if (_xxx_xx_x___x__xx___ == null || e.___x___xx_x_x__x_x__xx_.__xxx__x______x______x != _xxx_xx_x___x__xx___.__xxxxx__x_x_xxxxx_x_xx_)
            {
                return;
            }
            var newselect = new _____x__x__x__xxx_______.__x_x_x_xxxx_x____xx__(_xxx_xx_x___x__xx___.__xxxx_x__x_xx_x_xxxxx_x, false);
            if ((e.___x___xx_x_x__x_x__xx_._xxx__xx______xxxxxx != null && e.___x___xx_x_x__x_x__xx_._xxx__xx______xxxxxx.Count > 0)
                ||(e.___x___xx_x_x__x_x__xx_._x_x___x_x_xxx_xxxxxxxx != null && e.___x___xx_x_x__x_x__xx_._x_x___x_x_xxx_xxxxxxxx.Contains(newselect)))
            {
                // Runs on the UI thread; the current filter text, if any, is turned into an id set
                // by the awaited lookup before Reload, so the visible filter survives the refresh.
                Xwt.Application.Invoke(async () =>
                {
                    HashSet<Guid> filter = null;
                    if (!string.IsNullOrEmpty(filterBox?.___xx_____xxxxxxx_xx_xx))
                    {
                        filter = await _xxx_xx_x___x__xx___._xxxxxx___xx__x_xxx___x(filterBox.___xx_____xxxxxxx_xx_xx);
                    }
                    Reload(filter);
                }, true);
            }
        }

        public void ____x_xx__xx____x___x__()
        {
            // Does nothing until a list view exists.
            attachmentsView?.___xxxxxx_x_x__x_xxxx_();
        }

        protected override void OnBoundsChanged()
        {
            // Keeps the root widget filling the canvas after every resize.
            UpdateLayout();
        }

        private void UpdateLayout()
        {
            SetChildBounds(rootWidget, Bounds);
        }
    }
}
