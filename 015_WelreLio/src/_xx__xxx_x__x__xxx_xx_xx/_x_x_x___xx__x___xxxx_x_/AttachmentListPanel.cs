/*
 * Shows the attachments of one brain, looked up by id, in a scrolling list inside an Xwt canvas,
 * optionally under a header with a search box and two icon buttons. The constructor builds the
 * layout, loads the list and subscribes to two static events. Search input and brain changes both
 * go through Reload, which rebuilds the list with LoadAttachments, puts back the earlier selection
 * and raises AttachmentSelected when the number of selected items changes. Static helpers build
 * icon buttons whose icon names and tooltip keys are XOR-encoded and decoded when used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.Design;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_
{
    public class AttachmentListPanel : Xwt.Canvas, AttachmentSelectionInfoProvider
    {
        /// <summary>
        /// Raised with the chosen attachment when the list or a button selects one, and with null
        /// when a reload leaves nothing selected.
        /// </summary>
        public EventHandler<__xx_x___x_x__xx__x__> AttachmentSelected;
        /// <summary>
        /// Raised with null arguments whenever the current list reports its activation event.
        /// </summary>
        public EventHandler ItemActivated;

        /// <summary>
        /// The logger name is decoded once, while the type is initialized, because the field is
        /// static readonly.
        /// </summary>
        private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Log = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("·\u0082\u0094ºrfg{2gOBSK)=z\u0018\r\u0007\u0004\u0005\u0011éÿ½ÓÏÊÀÎñ\u00AD¸¦", "CýÈÙï¡¡T"));
        private _x___xxx_x__x__xx_xx____ searchBox;
        private Xwt.Widget rootWidget;
        /// <summary>
        /// A HeightRequest is set only when this is above zero, so zero or less leaves the height
        /// uncapped.
        /// </summary>
        private int maxHeight;
        private bool listOption;
        /// <summary>
        /// Stays null until a load finds at least one attachment, which is why the public members
        /// guard it with ?.
        /// </summary>
        private _x_x_______xxxxx__x___ attachmentList;
        private Xwt.ScrollView scrollView;
        /// <summary>
        /// Built on the first empty, unfiltered load and reused on later ones, so the empty-state
        /// setup runs only once.
        /// </summary>
        private Ixlerio.IIxlerioWrapperView emptyView;
        private Xwt.Widget emptyWidget;
        /// <summary>
        /// Read by OnOperationsApplied, which removes its own static subscription on the first
        /// event it gets after disposal.
        /// </summary>
        private bool isDisposed;

        public WelreLio.__xx__x___x_xxxx____x_x._xx_x_xx_xx_x__x__x__x__ Brain { get; private set; }
        public bool ShowHeader { get; private set; }
        /// <summary>
        /// Content height used for the empty state when the panel height is worked out.
        /// </summary>
        private int emptyHeight = 35;

        /// <summary>
        /// Fields are set before BuildLayout because it reads ShowHeader and passes Brain to the
        /// search box, and BuildLayout runs before LoadAttachments because loading sets
        /// scrollView.Content. The focus request goes through Task.Run and then Application.Invoke,
        /// so it is queued to the UI thread and runs after the constructor has returned.
        /// </summary>
        public AttachmentListPanel(int maxHeight, bool showHeader, bool listOption, Guid brainId)
        {
            this.maxHeight = maxHeight;
            ShowHeader = showHeader;
            this.listOption = listOption;
            Brain = __x____x__x_xx_xxxx_xxx.___x____x_xx_x_xxx_xxx_x._xxxxx_xxxxx_xx__xxxxx(brainId);
            // A static subscription; Dispose removes it so the panel stops reacting to brain
            // changes.
            WelreLio.____x___xxxxx_x_xx_xxxx._____x___x_xxx__xxx__xxx._xx_x_x_________xx__x__ += OnBrainChanged;
            BuildLayout();
            LoadAttachments();
            Task.Run(() =>
            {
                Xwt.Application.Invoke(() =>
                {
                    if (showHeader && searchBox != null)
                    {
                        searchBox.SetFocus();
                    }
                }, true);
            });
            // Unlike the brain subscription, this one is not removed in Dispose but inside
            // OnOperationsApplied.
            WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____._xxx_xx___x________x_xx += OnOperationsApplied;
        }

        public List<_x_______x_x__xx_x__xxx> ListItems => attachmentList?._xxxxx_x__x___xxx_x_x___;

        /// <summary>
        /// The sender is ignored, so RaiseAttachmentSelected can pass null. The attachment is
        /// marked in the list with the false flag before listeners hear of it.
        /// </summary>
        private void OnAttachmentSelected(object sender, __xx_x___x_x__xx__x__ attachment)
        {
            attachmentList._x_xx______x_x__xx______(attachment._xx_xx___x_xx___xx___x_x, false);
            AttachmentSelected?.Invoke(this, attachment);
        }

        /// <summary>
        /// Returns an empty list instead of null when no list has been built yet.
        /// </summary>
        public List<__xx_x___x_x__xx__x__> GetSelectedAttachments() => attachmentList?.____x________xx_____x_xx() ?? new List<__xx_x___x_x__xx__x__>();

        /// <summary>
        /// The seed is the sum of the first four key characters. Each text character is XORed with
        /// (seed + 7 * index) % 255, since % binds tighter than ^. For key codes 1, 2, 3 and 4 the
        /// seed is 10, so the masks are 10, 17 and 24 for positions 0 to 2. Because XOR undoes
        /// itself, the same call with the same key both encodes and decodes.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Uses the same list call as OnAttachmentSelected but with true, and does not raise
        /// AttachmentSelected.
        /// </summary>
        public void SelectAttachment(__xx_x___x_x__xx__x__ attachment) => attachmentList._x_xx______x_x__xx______(attachment._xx_xx___x_xx___xx___x_x, true);

        /// <summary>
        /// Lets the static button handlers reach the panel's normal selection path.
        /// </summary>
        private void RaiseAttachmentSelected(__xx_x___x_x__xx__x__ attachment) => OnAttachmentSelected(null, attachment);

        private void BuildLayout()
        {
            // Only vertical scrolling is allowed, and the view expands to fill the height left by
            // the header.
            scrollView = new _xx_xx_xxx_xxx___xxx__x_(){HorizontalScrollPolicy = Xwt.ScrollPolicy.Never,VerticalScrollPolicy = Xwt.ScrollPolicy.Automatic,BorderVisible = false,CanGetFocus = false,ExpandVertical = true};
            if (ShowHeader)
            {
                // With a header, the scroll view sits in a VBox whose background uses the
                // Separator colour, and 1-pixel margins on both leave that colour showing around
                // the edges.
                scrollView.Margin = 1;
                var container = new Xwt.VBox()
                {
                    BackgroundColor = _x__x_xx__xxx_x_xx___.Separator,
                    Spacing = 0
                };

                var header = new Xwt.HBox()
                {
                    Margin = 1,
                    MarginBottom = 0,
                    HeightRequest = 39,
                    BackgroundColor = _x__x_xx__xxx_x_xx___._x_xxx_xxx___xxxxxxxx_xx,
                    Spacing = 0
                };

                searchBox = new _x___xxx_x__x__xx_xx____(Brain, ApplyFilter)
                {
                    Margin = 9
                };
                header.PackStart(searchBox, true);
                foreach (var button in CreateHeaderButtons())
                {
                    header.PackStart(button, false, Xwt.WidgetPlacement.Center, (Xwt.WidgetPlacement)4);
                }

                container.PackStart(header);
                container.PackStart(scrollView, true, true);
                ((Xwt.Widget)container).ExpandVertical = true;
                rootWidget = container;
            }
            else
            {
                // Without a header the scroll view is the root, and searchBox stays null, which
                // the focus code and OnBrainChanged allow for.
                rootWidget = scrollView;
            }

            // The canvas does not lay the child out by itself; OnBoundsChanged sizes it to the
            // full bounds.
            base.AddChild(rootWidget);
        }

        /// <summary>
        /// A null filter shows every attachment. A set keeps only attachments whose item Id it
        /// contains, so an empty set shows none.
        /// </summary>
        private void LoadAttachments(HashSet<Guid> filter = null)
        {
            var options = new WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(Guid.Empty, (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__)2, unchecked((WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_)(-1)));
            var attachments = Brain.___x__x___xx_xx_xx____();
            // Duplicates are dropped before filtering, so the brain call for duplicates runs on
            // every load, filtered or not.
            attachments = RemoveDuplicates(attachments);
            if (filter != null)
                attachments = attachments.Where(attachment => filter.Contains(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)attachment.__xxx___xx_x_xx__x_xx).Id)).ToList();
            int contentHeight;
            if (attachments.Count > 0)
            {
                // A new list widget is created on each load that finds attachments, and the
                // panel's handlers are attached to it again.
                attachmentList = new _x_x_______xxxxx__x___(null, false, options, attachments, true, listOption, true, this);
                attachmentList.______xxx_x_x___xxx___ += OnAttachmentSelected;
                ((Xwt.Widget)attachmentList).ExpandVertical = true;
                contentHeight = attachmentList.__xxxx__x___xxx______xx;
                attachmentList._____xxxxx__xxxx_xx__xxx += (sender, args) => _xx_xxxx_x_xxxxxxx___x.__xx____xxxx___x_x_x(null);
                attachmentList.___xx_x___xxx__xx____xxx += (sender, args) => ItemActivated?.Invoke(this, null);
                scrollView.Content = attachmentList;
            }
            else
            {
                contentHeight = emptyHeight;
                // The empty-state view appears only when no filter is active; a search with no
                // hits shows a blank Label instead.
                if (filter == null)
                {
                    if (emptyView == null)
                    {
                        emptyWidget = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x_x__xx_xx_x___xxxxx((Ixlerio._xxx_xxxxxx_xx_xx____x_)1, true, out emptyView);
                        __x__xxx_x___xx__x__xx.__x__xxxx___xx_xx_xxx_xx(emptyView._xx_x__xx_xx_x__x__x__xx);
                        emptyView._xx_x__xx_xx_x__x__x__xx._xxxx_x_____xx_xxx____xx(10, 10, 15, 5);
                        emptyView._xx_x__xx_xx_x__x__x__xx._xx__xx__xxxx_xxxx_x_x_x();
                        emptyView._xx_x__xx_xx_x__x__x__xx.____xxxx_xxxxxx____x__x = 90;
                        emptyView._xx_x__xx_xx_x__x__x__xx._x___xxxxxx_xx_xxx_x_x._xx_x_xx__xx_xx_xx_x____(emptyView._xx_x__xx_xx_x__x__x__xx._x___xxxxxx_xx_xxx_x_x.__xxxxxxxx__x______xx___, WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("õ\u00AD¨¾\u00A0ñ£\u0080\u0084\u008FzGpjtBBCU", ""), 0, false));
                        emptyWidget.Margin = 1;
                    }

                    scrollView.Content = emptyWidget;
                }
                else
                {
                    scrollView.Content = new Xwt.Label();
                }
            }

            if (maxHeight > 0)
            {
                // The request is 40 plus the content height plus 2, capped at maxHeight. For the
                // empty state that is 40 + 35 + 2 = 77, so a maxHeight of 60 gives 60. The 40 is
                // added even when the header is hidden.
                var requestedHeight = 40 + contentHeight + 2;
                HeightRequest = Math.Min(requestedHeight, maxHeight);
            }
        }

        /// <summary>
        /// Only attachments whose type equals enum value 3 are checked, by their location string;
        /// all others pass through even if locations repeat. The first occurrence is kept and order
        /// is preserved: three such entries at locations A, B, A keep the first two, and the third
        /// is a duplicate.
        /// </summary>
        private List<__xx_x___x_x__xx__x__> RemoveDuplicates(List<__xx_x___x_x__xx__x__> attachments)
        {
            var result = new List<__xx_x___x_x__xx__x__>();
            var duplicates = new List<__xx_x___x_x__xx__x__>();
            var seenLocations = new HashSet<string>();
            foreach (var attachment in attachments)
            {
                if (attachment._xx__x_x_xxx__x_x_xx_x_ != (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x)3)
                {
                    result.Add(attachment);
                }
                else if (seenLocations.Contains(attachment._x____x_xxxxxxxxxxx__x_))
                {
                    duplicates.Add(attachment);
                }
                else
                {
                    seenLocations.Add(attachment._x____x_xxxxxxxxxxx__x_);
                    result.Add(attachment);
                }
            }

            if (duplicates.Count > 0)
            {
                // The message is built from a decoded prefix, the duplicate count and a fixed
                // suffix.
                Log._xx__x__x__xx_xx_xxxx_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("óËµ\u00A0º¹\u0080\u009C\u008AÖ¨W@`:GGZXYd\"<y\"\u0015\u000F\u001C\u0012Áåé¶¿ôÈÙÔ´\u00A0¾°þ", "V\u0099\u008A=²&Mo¨n&")
                                          + $"{duplicates.Count}" + " duplicate topics while preparing group", Array.Empty<object>()), 230);
                foreach (var duplicate in duplicates)
                {
                    // Each duplicate's id goes to the brain with the false flag, and those entries
                    // are already left out of the returned list.
                    Brain.___xx_x_xxxxxx_x_xxx___x(duplicate._xx_xx___x_xx___xx___x_x, false);
                }
            }
            return result;
        }

        /// <summary>
        /// Always returns two buttons, in header order: the first runs a brain command and the
        /// second opens something anchored at the add button.
        /// </summary>
        public static List<_x___xxx____xxxx__x_x__x> CreateHeaderButtons()
        {
            var buttons = new List<_x___xxx____xxxx__x_x__x>
            {
                CreateButton(DecodeString("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4hENQX7e\u00066\u000F\u000B\u000C\u0014\u000E\u00ADÜøýè\u0088ÿÑÝ°¬£¿\u009C\u0097\u008D\u009A\u0094qEydj\u000B\\]]",
                    "®ü\u0096gS÷+êkJf\u0098"),
                    DecodeString("", ""),
                    (sender, e) => __x____x__x_xx_xxxx_xxx.___x____x_xx_x_xxx_xxx_x.__x__x_xx________x___xx_(__x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_), "")
            };

            // Declared before it is assigned so the click lambda captures the variable and, by the
            // time of a click, receives the button itself as its anchor.
            _x___xxx____xxxx__x_x__x addButton = null;
            addButton = CreateButton(DecodeString("åÐÚ\u0084¿µ²\u008CÇ´\u0092\u008Dmy{k\u000C`]VY ?}\u0018\u0014\u001C\u001B\u0019\u0013÷¥ÓúÔÎÁÛ\u0092³¤¶",
                    "\u0012g\u008Dª(P½GßM\u0089Ù°À0SVY"),
                    DecodeString("ÀþõñÝ\u0082çÕ®¤\u00AD·¯Ê¸\u009A\u0096vK`{pEEVJ",
                    "EÜ\u0091Õ¢ä~Aø\u000EÌÞ"),
                    (sender, e) => _xx_xxxx_x_xxxxxxx___x._x_x__xx___x__x_xxxx__x(addButton), "");
            buttons.Add(addButton);

            return buttons;
        }

        /// <summary>
        /// Returns four buttons when includeOpenButtons is true and two otherwise, and the last one
        /// is always the menu button. Every handler first selects the attachment on the panel, if
        /// one is given, so the command that follows acts on it.
        /// </summary>
        public static List<_x___xxx____xxxx__x_x__x> CreateAttachmentButtons(__xx_x___x_x__xx__x__ attachment, AttachmentListPanel panel, bool includeOpenButtons)
        {
            var buttons = new List<_x___xxx____xxxx__x_x__x>();
            if (includeOpenButtons)
            {
                buttons.Add(CreateButton(
                    DecodeString("", "åác6÷\\ë=/äÛ"),
                    DecodeString("¢\u009C\u009Bnp!BrKGPX2i\r'9\u0002\u001E\u0014;\u0017ïáðÏÊÆÅÐÖ±", ""),
                    (sender, e) =>
                    {
                        panel?.RaiseAttachmentSelected(attachment);
                        _xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<WelreLio._xx__xxx_x__x__xxx_xx_xx.
                            _x_x_____x__________x_x_._x_xxx_x_xx_x_xxx_xx>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.
                            ____xx____xx_xxxxxxx_xxx));
                    }, ""));
                buttons.Add(CreateButton(DecodeString("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÃüùøÃÞ\u009Aù·½¤¸°\u0096Â²\u009Ef]\u007FV}QE\\T\u0008<*;s\u0014\u0005\u0015",
                    "55*~À\u009Eáz"),
                    DecodeString("", "ÆóF´ev\u009E"),
                    (sender, e) =>
                    {
                        panel?.RaiseAttachmentSelected(attachment);
                        _xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<WelreLio._xx__xxx_x__x__xxx_xx_xx.
                                _x_x_____x__________x_x_.___x__x_xxxx__x___x__x>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
                    },
                    WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_._xxx_xxxx_xx_xxxx_x_xx_x.___x_xxxx_xxx___x_xxx_x_?._x_x___xx__x_xxxxx_x_x_));
            }

            buttons.Add(CreateButton(DecodeString("NIMmD\\-%|\u001D\u0005\u0014\u0005\u0001\u0013ó¤ØõþÁÈÇ\u0095\u008C¦¤²\u00ADË¢\u009C\u008Egz>Xn@BzT\u0003: !.\u0001\u0019\\\tîà",
                    "\u0012-O\u008Béý¹ýL"),
                    DecodeString("", "!é2,j]suQ#®"),
                    (sender, e) =>
                    {
                        panel?.RaiseAttachmentSelected(attachment);
                        _xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<WelreLio._xx__xxx_x__x__xxx_xx_xx.
                                _x_x_____x__________x_x_._x___xx_x____xx__x______>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
                    }, ""));

            // Uses the same capture pattern as addButton so the handler can pass the menu button
            // as its own anchor.
            _x___xxx____xxxx__x_x__x menuButton = null;
            menuButton = CreateButton(DecodeString("$\u001F\u001BÇþòóÏ\u0086ëÓÎ¯¿½©Î®\u0083\u0094\u009Bax<[USZZR0d\u0010;+\u000F\u0002\u001AUòç÷",
                    "\u008D#jUI¦N\u0018Q"),
                    DecodeString("Aatr\\\u0005fV/+,4.M9\u0019\u0017\u0008ÅâùöÃÇÔÄ",
                    "ÛgwMÚ±·>\u009BbÉ.\u0012³Ò"), (sender, e) =>
                    {
                        panel?.RaiseAttachmentSelected(attachment);
                        _xx_xxxx_x_xxxxxxx___x.__xx____xxxx___x_x_x(menuButton);
                    }, "");
            buttons.Add(menuButton);

            return buttons;
        }

        private static _x___xxx____xxxx__x_x__x CreateButton(string iconName,
            string tooltipKey, EventHandler<EventArgs> onClick,
            string shortcut = "")
        {
            // The tooltip is localized text looked up by tooltipKey, then formatted with shortcut
            // as its only argument.
            var button = new _x___xxx____xxxx__x_x__x(iconName, null)
            {
                WidthRequest = 24, HeightRequest = 24,
                TooltipText = string.Format(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(tooltipKey, 0, false),
                        shortcut)
            };
            button._xx__xxxx_xxx_x_xxxx__x += onClick;
            return button;
        }

        /// <summary>
        /// Passed to the search box in BuildLayout as its callback, so every filter change rebuilds
        /// the list.
        /// </summary>
        public void ApplyFilter(HashSet<Guid> ids) => Reload(ids);

        protected override void Dispose(bool disposing)
        {
            // Only the brain subscription is removed here; the operations handler removes itself
            // after isDisposed is set.
            WelreLio.____x___xxxxx_x_xx_xxxx._____x___x_xxx__xxx__xxx._xx_x_x_________xx__x__ -= OnBrainChanged;
            isDisposed = true;
            base.Dispose(disposing);
        }

        private void OnOperationsApplied(object sender, WelreLio.__xx__x___x_xxxx____x_x.___x_x_x__xxx___x____x_.__x__xx_xx_x___x_ group)
        {
            // Nothing is done while either static flag is set or before a list exists.
            if (!___xx_xxxxx____x_x_x____._xxxxx___x_xx___xx_x___ &&
                !___xx_xxxxx____x_x_x____._xx__xx_xxx_x_x________ && attachmentList != null)
            {
                // The query is lazy, so each operation below walks the currently shown items
                // again.
                var shownAttachments =
                    attachmentList._xxxxx_x__x___xxx_x_x___.Select(item =>
                        item.____xxxx_xx___xxx__x_xx_);
                foreach (var operation in group._xxx_x_x_x_x_x_x__x_x_x_)
                {
                    // Only operations whose kind is enum value 2 and whose boolean flag is false
                    // are matched, against the first shown item with the same location and type
                    // value 3.
                    if (operation.______x_x_x_xx_____xx_ == (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x_xxxxx_x_x___xx__xxx)2 && !operation.__x__x_xx_xxx_xxxx_x___x)
                    {
                        var match =
                            shownAttachments.Where(attachment =>
                                attachment.__xxx___xx_x_xx__x_xx.Location == operation._________xx_x_x__xxx_x_ &&
                                attachment.__xxx___xx_x_xx__x_xx.Type ==
                                (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x)3).FirstOrDefault();
                        if (match != null)
                        {
                            Brain.___xx_x_xxxxxx_x_xxx___x(match._xx_xx___x_xx___xx___x_x, true);
                        }
                    }
                }
            }

            // The static event keeps this panel reachable until it fires once more after disposal,
            // and the handler is removed then.
            if (isDisposed)
            {
                WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____._xxx_xx___x________x_xx -= OnOperationsApplied;
            }
        }

        /// <summary>
        /// When a list already exists, the old selection is applied to the new list without raising
        /// events, and AttachmentSelected is raised only if the selection count changed. For
        /// example, two selected items with one filtered out leave one, so the event gets the first
        /// remaining item. Two selected items swapped for two others raise nothing, because only
        /// counts are compared.
        /// </summary>
        private void Reload(HashSet<Guid> filter = null)
        {
            if (attachmentList == null)
            {
                LoadAttachments(filter);
            }
            else
            {
                var previousSelection = attachmentList.__x__xxx_xx_x_x_xx_x__xx();
                LoadAttachments(filter);
                attachmentList._x_xx______x_x__xx______(previousSelection, false);
                var currentSelection = attachmentList.__x__xxx_xx_x_x_xx_x__xx();
                if (currentSelection.Count != previousSelection.Count && AttachmentSelected != null)
                {
                    if (currentSelection.Count == 0)
                    {
                        AttachmentSelected.Invoke(this, null);
                    }
                    else
                    {
                        var selectedAttachment =
                            attachmentList._xx___xx_x__x___xxx_xxx(currentSelection[0]);
                        AttachmentSelected.Invoke(this, selectedAttachment);
                    }
                }
            }
        }

        private void OnBrainChanged(object sender, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x__x__xxx_xxxxxx args)
        {
            // Events for other brains are ignored.
            if (Brain == null ||
                args._________xxx_____x_____._xx_x___xxxxx___xxxx_ !=
                Brain._____xxxxxxxx__x_xxxxxx)
            {
                return;
            }

            var entry = new WelreLio.____x___xxxxx_x_xx_xxxx.__xxx__xx___x_x_x_x_(Brain._xx_____xx____x__x_x__, false);
            // && binds tighter than ||, so a reload happens when the first collection is
            // non-empty, or when the second contains an entry built from this brain.
            if (args._________xxx_____x_____._xxxxxx_x__xx_x__x_____ != null &&
                args._________xxx_____x_____._xxxxxx_x__xx_x__x_____.Count > 0 ||
                args._________xxx_____x_____._xx_x_x__xx______x_x_xx != null &&
                args._________xxx_____x_____._xx_x_x__xx______x_x_xx.Contains(entry))
            {
                // Runs on the UI thread. The current search text is run again first so the rebuilt
                // list keeps the active filter; with no text, the matches stay null and everything
                // is shown.
                Xwt.Application.Invoke(async () =>
                {
                    HashSet<Guid> matches = null;
                    if (!string.IsNullOrEmpty(searchBox?.__xx______x____xx_xx_x__))
                    {
                        matches = await Brain.____x_xxx_xxx_xxx___x(searchBox.
                            __xx______x____xx_xx_x__);
                    }

                    Reload(matches);
                }, true);
            }
        }

        public void UpdateList() => attachmentList?._xxx_xxx_xxxx_x_xx_x_xxx();

        /// <summary>
        /// Keeps the root widget filling the whole canvas each time the canvas is resized.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            UpdateChildBounds();
        }

        private void UpdateChildBounds() => SetChildBounds(rootWidget, Bounds);
    }
}
