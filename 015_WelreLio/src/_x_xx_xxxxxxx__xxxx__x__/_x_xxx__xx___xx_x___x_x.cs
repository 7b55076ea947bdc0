/*
 * Builds and runs an undecorated, fixed-width popup window that lists items and accounts and acts
 * on the user's choice. The constructor builds the whole widget tree in one pass. When the given
 * id is not the sentinel and matches an item, the tree includes a header and a details section for
 * that item. Below that come rows for the other items, split into two groups by a boolean flag and
 * sorted, and then one row per account. The row builder registers each item's name label in a
 * shared dictionary, and the public refresh method later rewrites those labels. The refresh method
 * also fills the details labels from a background task, so it must be called after construction.
 * Every selection handler disposes the window first and then acts on the main view or on static
 * state.
 */
using System.Linq;
using Account = WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.__xxxx___xx__xxx_xxx___x;
using Item = WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx;
using ItemDetails = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xxx_x____x___xxxx_x;
using Logging = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using Platform = WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_;
using Translations = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    /// <summary>
    /// Popup window whose content is fixed by the constructor; only label texts and the details box
    /// change afterwards.
    /// </summary>
    public sealed class _x_xxx__xx___xx_x___x_x: __xx__xx__xx_x_x_xxx_xx {
        /// <summary>
        /// Taken in the constructor through an `as` cast of a static member. It is used only when
        /// an item row is selected, to switch what that view shows.
        /// </summary>
        private readonly _xxx_x_xxx______x___xx _mainView;
        
        /// <summary>
        /// Kept apart from `_item` because `_item` can be null when the lookup fails. The code
        /// guards on both values together before touching the details widgets.
        /// </summary>
        private readonly System.Guid _itemId;
        private readonly Item _item;
        
        private Xwt.Label _titleLabel;
        private Xwt.Label _subtitleLabel;
        private Xwt.Label _statusLabel;
        private Xwt.Label _infoLabel;

        /// <summary>
        /// Filled by the row builder with one name label per listed item, keyed by the item. The
        /// refresh method walks it to rewrite every label's text.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Item, Xwt.Label> _itemLabels;

        /// <summary>
        /// Static logger, created once when the type is initialised. `FindItem` and the refresh
        /// task's failure path write to it.
        /// </summary>
        private static readonly Logging.ILogger Log = Logging.____x_xxx__xx_x___xxx_x.GetLogger(Decode("¤\u009F\u009BD\u007FurL\u0007tRM.8<*O)\u000C\u0015\u0012ñåæÝÉÆÂÚÛ", "\u00048D")); 
        private readonly _x__x_x_____x_xx__xxx_x _owner;

        private readonly Xwt.VBox _detailsBox;
        private Xwt.VBox _contentBox;

        /// <summary>
        /// Chosen once per process from the platform flag: 0 when the flag is set, otherwise 5.
        /// </summary>
        private static readonly double ButtonRightMargin =
            Platform.____xxxx__xx_xx_xx____xx
                ? 0d
                : 5d;

        
        private const int ButtonSize = 25;
        /// <summary>
        /// Window width is 25 + 325 = 350. Row labels get this width minus the icon, the button and
        /// 20 units of padding.
        /// </summary>
        private const int WindowWidth = ButtonSize + 325;

        public _x_xxx__xx___xx_x___x_x(_x__x_x_____x_xx__xxx_x owner, System.Guid itemId)
            : base(owner) {
            _owner = owner;

            // The window has no frame, cannot be resized, does not show in the taskbar and has no
            // padding. Only its width is fixed; the height follows the content.
            Decorated = false;
            Resizable = false;
            ShowInTaskbar = false;
            Padding = 0;
            Width = WindowWidth;
            
            _itemId = itemId;
            // Null for the sentinel id or for an id with no match, and the rest of the constructor
            // branches on that.
            _item = FindItem(itemId);
            
            _mainView =
                _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_._xx_x_xxxx__xxxxxx_x_xx.__xx_xx_xx__xxx____xx_x_._x__xxx__x_____xx___x as
                    _xxx_x_xxx______x___xx;
            
            // The content box is a field because the refresh method adds labels to its details
            // section later.
            _contentBox = new() {
                Margin = 1,
                BackgroundColor = _xxxxx_x_x_xx___xxxx._x_xx_x___xxx_xx_xxx_xx_
            };

            const Xwt.Alignment defaultAlignment = Xwt.Alignment.Start;

            // The title label is a field so that the refresh method can replace its text with the
            // item's combined fields.
            _titleLabel = new ____xx_x______x_xx__x_(
                Translations.GetText(Decode("áÅÒÖ®¯á\u0097¾\u0087\u0084\u0087\u0097u&Cy~EG}W,>", "\u001Bù\u0012~\u0016uÓ8â\u00ADØ"), 0, false)) {
                TextAlignment = Xwt.Alignment.Center,
                Margin = 5
            };
            
            _titleLabel.Font = _titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            Xwt.VBox labelBox = new() {
                BackgroundColor = _xxxxx_x_x_xx___xxxx._x_x__x__x___x______x_x,
                Margin = 0,
                Spacing = 0
            };
            
            labelBox.PackStart(_titleLabel, expand: true);

            _subtitleLabel = new ____xx_x______x_xx__x_ {
                TextAlignment = Xwt.Alignment.Center,
                MarginBottom = 5
            };
            
            // The subtitle shows only for a found, non-sentinel item. The title's bottom margin
            // drops to 0 so the two labels read as one block.
            if (itemId != Item._x_xx__x______x_xxx_xx_x && _item != null) {
                _subtitleLabel.Text = _item._x_xxxx_x____xx__x__;
                
                _titleLabel.MarginBottom = 0;
                labelBox.PackStart(_subtitleLabel, expand: true);
            }
            
            Xwt.VBox bodyBox = new() { BackgroundColor = _xxxxx_x_x_xx___xxxx.__x_x_xxxx_x_xxx__xxx_xx };
            bodyBox.PackStart(labelBox, expand: true);
            
            _contentBox.PackStart(bodyBox);

            // The same guard as above. When it fails, `_detailsBox`, `_statusLabel` and
            // `_infoLabel` stay null, which is why the refresh method repeats this exact check
            // before using them.
            if (itemId != Item._x_xx__x______x_xxx_xx_x && _item != null) {
                _detailsBox = new() {
                    Spacing = 2,
                    MarginRight = 5
                };
                
                _statusLabel = new ____xx_x______x_xx__x_ {
                    TextAlignment = defaultAlignment,
                    MarginLeft = 5
                };
                
                _detailsBox.PackStart(_statusLabel);

                _infoLabel = new ____xx_x______x_xx__x_ {
                    TextAlignment = defaultAlignment,
                    MarginLeft = 5
                };
                
                _detailsBox.PackStart(_infoLabel);
                
                // `FindAccount` uses `First`, so construction throws `InvalidOperationException`
                // if the item's account id matches no account.
                Account account = FindAccount(_item._x__xxx_xx_xxxx_x__xx_xx);

                Xwt.Label accountLabel = new ____xx_x______x_xx__x_(
                    Translations.GetText(Decode("äÎÏÙÓ¤ä\u0090»¼\u0089\u0098\u009A\u008F-YtjiC_", "ï¿¤LUÖ\u0088æ\u001Bª"), account._x_x_xx_xxxx___xx____x_x, account.__x_x__xx___x_xx___xxx_)) {
                    TextAlignment = defaultAlignment,
                    MarginLeft = 5
                };
                
                _detailsBox.PackStart(accountLabel);
                
                _contentBox.PackStart(_detailsBox);

                Xwt.LinkLabel openLink = new() {
                    Text = Translations.GetText(Decode("\"\u0004\u0015\u0017íî¾ÖýÆÃÆÔµæ\u008C¹³\u0082\u0082\u0095\u008Csm[arbJQM/5\u000F (\u000B", "¿&z\u0006h"), 0, false),
                    MarginLeft = 5
                };
                
                // The target passed on is a static account member with a decoded suffix appended,
                // plus `true`.
                openLink.NavigateToUrl += (sender, args) => {
                    _x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x(
                        Account._x_xx_x_x_x_xxxx__xxxx + Decode("\u0081Ôß\u00A0¥¤¶«É\u0099\u0083\u0094.lp{kI_\u0019Z7=8", "f\u0093ZZ\u00AD§Ú\u0015"), true);
                };
                
                _contentBox.PackStart(openLink);

                Xwt.LinkLabel editLink = new() {
                    Text = Translations.GetText(Decode("©©¬±¯©³¿·ÊØíÏøáôì»º³°", "ÑXÊ9)"), 0, false),
                    MarginLeft = 5
                };
                
                // Calls the window method with `false` first, then creates an editor panel for the
                // same item id and hands it the static view member.
                editLink.NavigateToUrl += (sender, args) => {
                    ____x_x_xx_xx________x(false);
                    
                    ___________xx____xx_x_x_ editorPanel = new(itemId);
                    editorPanel.___xx_xxxxx_________xx_x(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_);
                };
                
                _contentBox.PackStart(editLink);

                Xwt.HBox buttonBox = new() { Spacing = 0 };

                Xwt.Button actionButton = new _xxx____xx___x_xxx_x_x(Translations.GetText(Decode("ÊüýÏÅÖ\u0096þ¥®»®\u008C\u009DÞ»\u0091abao", "»ÎÁ½§¼ÂÓÎ±¤"), 0, false)) {
                    MarginRight = ButtonRightMargin,
                    MarginLeft = 5
                };

                // The click passes this window's item and `false` to the static handler. The
                // window is not disposed here.
                actionButton.Clicked += (sender, args) => {
                    _x__x_x__x_xxxx________x._x__x_xx____xx__xxxx___(_item, false);
                };

                if (defaultAlignment == Xwt.Alignment.End) {
                    buttonBox.PackEnd(actionButton);
                } else {
                    buttonBox.PackStart(actionButton);
                }

                _contentBox.PackStart(buttonBox);
            }

            // Collects every item except the one whose id equals the main view's current id.
            // `ToList` takes a snapshot, so later changes to the source do not affect the rows.
            var others = _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__
                ._xx_x_xxxx__x_x__x_____x
                .Where(other => other._x_x__x___x_x__x__xxxx_x != _mainView._xxxx_x___xx_x_xxx_xx__x)
                .ToList();
            
            // The boolean flag splits the items into two lists. `Sort` with the default comparer
            // relies on `Item`'s own ordering, and the list throws `InvalidOperationException` if
            // `Item` has none.
            var primaryItems = others.Where(other => other.____xx___xxxxx_x__x___).ToList();
            var secondaryItems = others.Where(other => !other.____xx___xxxxx_x__x___).ToList();
            
            primaryItems.Sort();
            secondaryItems.Sort();
            
            _itemLabels = new();
            
            // The primary header and box are added only when there is at least one primary item.
            // The secondary section below is always built, because the account rows live in it
            // even when the list is empty.
            if (primaryItems.Count > 0) {
                Xwt.Widget primaryHeader = CreateHeader(Translations.GetText(Decode("~()#9:J*\u0011\u001Aïòàá²âßÅÐÚ¨¹½¸\u0083\u009D\u0095\u0093¿en{nL]C", "!³²Ó"), 0, false));
                
                _contentBox.PackStart(primaryHeader);
                
                Xwt.VBox primaryBox = new() {
                    MarginLeft = 5, 
                    MarginBottom = 5
                };
                
                _contentBox.PackStart(primaryBox);

                foreach (Item primaryItem in primaryItems) {
                    // Passes the window's own selection and button handlers, so a click on any row
                    // closes this window before acting.
                    Xwt.Widget row = __xx___xxxxx_x___xxx_xx_(
                        primaryItem,
                        WindowWidth,
                        _xx_x_x______xx___xxxx_x.___x_____xxx__xx___xx___,
                        _itemLabels,
                        OnItemSelected,
                        OnItemButtonClicked);
                    
                    primaryBox.PackStart(row);
                }
            }

            {
                Xwt.Widget secondaryHeader =
                    CreateHeader(Translations.GetText(Decode("âÔãÞÊÔÐãÏÞÒÐÀÁý\u00A1ãÒã\x93\x95Èáãã\u0094åå×æÐÒÓÌÍÊÑÒÊÙå",
                        ".»¤Ã\u0090gÂ"), 0, false));
                
                _contentBox.PackStart(secondaryHeader);

                {
                    Xwt.VBox secondaryBox = new() {
                        MarginLeft = 5, 
                        MarginBottom = 5
                    };
                    
                    _contentBox.PackStart(secondaryBox);

                    foreach (Item secondaryItem in secondaryItems) {
                        Xwt.Widget row = __xx___xxxxx_x___xxx_xx_(
                            secondaryItem,
                            WindowWidth,
                            _xx_x_x______xx___xxxx_x.___x_____xxx__xx___xx___,
                            _itemLabels, OnItemSelected, OnItemButtonClicked);
                        
                        secondaryBox.PackStart(row);
                    }

                    {
                        // One image is loaded once and shared by all account buttons.
                        Xwt.Drawing.Image accountImage =
                            _x_xx_xxx_xxx_____x__xxx._x_xxxx____x__x_x_x___xx(Decode("\u00014\u0006(\u0003\u0019\u0016è£ÐþÑÂÄØÎë\u0085¾»\u0086\u008D\u009CØ¼ahRyBGZXIj;<>",
                                "ÕaÎO±vgx7ì"), true);

                        // Each account gets a row with an icon button and a label. Both dispose
                        // this window and then call the static view method with that account.
                        foreach (Account account in _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__
                                     .__x_x___x___x_x_______x()) {
                            Xwt.HBox accountRow = new();

                            accountRow.HeightRequest = _xx_x_x______xx___xxxx_x.___x_____xxx__xx___xx___;
                            __x______xxx___x_x__xx_x accountButton = new(accountImage, Xwt.ButtonStyle.AlwaysBorderless);
                            
                            accountButton._xx__xxxxxxxx_xx_x_xxx__ += (sender, args) => {
                                Dispose();
                                _xxxx__x__x___xx_xxx____._x_x_xx_x_x_xx_xxx__x__x(account);
                            };
                            
                            // Centres the icon in a square of icon size. For example, with a size
                            // of 24 and an image width of 16, each side margin is (24 − 16) × 0.5
                            // = 4.
                            accountButton.MarginLeft = accountButton.MarginRight = (_xx_x_x______xx___xxxx_x.___x_____xxx__xx___xx___ - accountImage.Width) * 0.5;
                            
                            accountRow.PackStart(accountButton);

                            Xwt.Label accountLabel = new ____xx_x______x_xx__x_(
                                Translations.GetText(Decode("", "<û\u00AD¼4\u0003d\u00888C"), 0, false) + Decode("Î", "\u000BGJR\u0097ï") + account._x_x_xx_xxxx___xx____x_x);
                            
                            accountRow.PackStart(accountLabel);
                            
                            // `Handled = true` stops the press from being processed any further
                            // once the window has been disposed.
                            accountLabel.ButtonPressed += (sender, args) => {
                                args.Handled = true;
                                Dispose();
                                _xxxx__x__x___xx_xxx____._x_x_xx_x_x_xx_xxx__x__x(account);
                            };
                            
                            // The row whose account id equals the static account member is greyed
                            // out, but only while the static flag is also true. It stays visible
                            // but does not respond.
                            if (account._x____x___x__xx_x_xxx_x == Account.___xx__xxxx__xxxx___x__ && Account._________x_x________xx_) {
                                accountButton.Sensitive = false;
                                accountLabel.Sensitive = false;
                                accountLabel.TextColor = _xxxxx_x_x_xx___xxxx.__x__xxx__xx_____xxx____;
                            }
                            
                            secondaryBox.PackStart(accountRow);
                        }
                    }
                    
                    // The content is wrapped in a box with a different background. Because
                    // `_contentBox` has a margin of 1, a one-unit border shows around it.
                    // `Content` is assigned last, after every child has been packed.
                    Xwt.VBox outerBox = new() { BackgroundColor = _xxxxx_x_x_xx___xxxx.__x_x_xxxx_x_xxx__xxx_xx };
                    outerBox.PackStart(_contentBox);
                    Content = outerBox;
                }
            }
        }

        /// <summary>
        /// Centres the text in a horizontal box and wraps it in a vertical box with the body
        /// background. The 1-unit top and bottom margins let that colour show as thin lines around
        /// the header.
        /// </summary>
        private Xwt.Widget CreateHeader(string text) {
            Xwt.HBox headerBox = new() {
                BackgroundColor = _xxxxx_x_x_xx___xxxx._x_x__x__x___x______x_x, 
                MarginTop = 1, 
                MarginBottom = 1,
                MarginRight = 0
            };

            Xwt.Label headerLabel = new ____xx_x______x_xx__x_(text){ 
                TextAlignment = Xwt.Alignment.Center, 
                Margin = 5 
            };

            headerBox.PackStart(headerLabel, expand: true, fill: true);
            Xwt.VBox outerBox = new() { BackgroundColor = _xxxxx_x_x_xx___xxxx.__x_x_xxxx_x_xxx__xxx_xx };
            outerBox.PackStart(headerBox, expand: true, fill: true);
            return outerBox;
        }

        /// <summary>
        /// Builds one item row: an icon, a name label limited to the remaining width, and, when the
        /// conditions below hold, a trailing button. Releasing the mouse anywhere on the row calls
        /// `onSelected`. `labels` may be null, in which case the label is not registered.
        /// </summary>
        public static Xwt.Widget __xx___xxxxx_x___xxx_xx_(
            Item item, int width,
            int iconSize, System.Collections.Generic.Dictionary<Item, Xwt.Label> labels,
            System.Action<Item> onSelected,
            System.Action<Item> onButtonClicked) {

            Xwt.HBox row = new() { Spacing = 5 };
            row.ButtonReleased += (sender, args) => {
                onSelected(item);
            };

            row.PackStart(
                new __x__x_x_x__x__x_x__xxx_(
                    _x__x_x__x_xxxx________x.__x__xxxxx_x_x_xx___x._x__x__x_xxx___xx__xx(item._x_x__x___x_x__x__xxxx_x,
                        iconSize), 
                iconSize * 0.5));

            // The label width is what is left after the icon, the button and 20 units of gaps. For
            // example, with a width of 350 and an icon size of 24, it is 350 − (24 + 25 + 20) =
            // 281. Longer text is cut with an ellipsis at the end.
            Xwt.Label nameLabel = new ____xx_x______x_xx__x_(item._x_xxxx_x____xx__x__) {
                Ellipsize = Xwt.EllipsizeMode.End,
                WidthRequest = width - (iconSize + ButtonSize + 20)
            };
            
            // When the third text member is non-null, the label shows three of the item's members
            // joined by decoded separators instead of the plain name. The account name is added
            // only when the item's account id differs from the static account member.
            if (item._____x__xxxx___x_xx_x_ != null) {
                // This lookup runs before the account-id comparison, so a missing account throws
                // even in the branch that does not use it.
                Account account = FindAccount(item._x__xxx_xx_xxxx_x__xx_xx);

                nameLabel.Text = item._x_xx__x_xx_x____xxx_ + Decode("þ", "d^ÅVÒ") +
                                 item.___x_xx__x_xx__x__xxx + Decode("\u0017\u0016", "ñn\u0019½ÇÔ'\u0099¶") +
                                 item._____x__xxxx___x_xx_x_ + Decode("5", "Fñ\u0081bæ3â-");

                if (item._x__xxx_xx_xxxx_x__xx_xx != Account.___xx__xxxx__xxxx___x__) {
                    nameLabel.Text += $" - {account._x_x_xx_xxxx___xx____x_x}";
                }
            }

            // `Dictionary.Add` throws `ArgumentException` if the same item is already registered
            // in this dictionary.
            labels?.Add(item, nameLabel);
            
            row.PackStart(nameLabel);
            
            // The button appears only for items without the flag, and only when the static lookup
            // for this item's id, called with (false, true, false), returns an empty collection.
            if (!item.____xx___xxxxx_x__x___ && 
                _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.___xxx_x_xxx_xx_xxxxx_(item._x_x__x___x_x__x__xxxx_x, false, true, false)
                .Count == 0) {
                __x______xxx___x_x__xx_x itemButton = new(
                    _x_xx_xxx_xxx_____x__xxx._x_xxxx____x__x_x_x___xx(Decode("\u0096¡µ\u0095¬\u0084\u0085\u009DÔFlc|jJ\\\u001Ds,)(3.J9\u0017\u0014ïñëÔÿÀÅÄÖËè½º¼",
                        "Z*ª\u0093ä\u0004"), true).WithSize(ButtonSize), Xwt.ButtonStyle.AlwaysBorderless);

                itemButton._xx__xxxxxxxx_xx_x_xxx__
                    += (sender, args) => {
                        onButtonClicked.Invoke(item);
                    };
                
                row.PackEnd(itemButton);
            }

            return row;
        }

        /// <summary>
        /// `First` throws `InvalidOperationException` when no account has the id; callers do not
        /// catch it.
        /// </summary>
        private static Account FindAccount(System.Guid accountId) {
            return _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__
                .__x_x___x___x_x_______x()
                .First(account => account._x____x___x__xx_x_xxx_x == accountId);
        }

        /// <summary>
        /// The sentinel id returns null without searching. Otherwise `SingleOrDefault` returns null
        /// when nothing matches, and that case is logged. It throws if two items share the id.
        /// </summary>
        private Item FindItem(System.Guid itemId) {
            if (itemId == Item._x_xx__x______x_xxx_xx_x) return null;
            var item = _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__
                ._xx_x_xxxx__x_x__x_____x
                .SingleOrDefault(other => other._x_x__x___x_x__x__xxxx_x == itemId);

            if (item == null) {
                Log._xxxx_xx_x_x__x_x(Logging._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("T\u007FKB\\Na$ 5<\u0010\u000ER\u0018ãäáàò×\u008A××Íæ¶ä¦Ì", "$6%\u0097Çc2K"), itemId));
            }

            return item;
        }

        
        /// <summary>
        /// The window is disposed before the static call, so the popup is gone whatever the call
        /// then does.
        /// </summary>
        private void OnItemButtonClicked(Item item) {
            Dispose();
            _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__._xxx_x_xx_x__xxxx_x__x(item);
        }

        /// <summary>
        /// Flagged items become the static selection directly. Other items first open a dialog for
        /// their account, and only a non-empty Guid read back from it changes the selection. When
        /// the Guid is `Guid.Empty`, no state changes and no redraw is queued.
        /// </summary>
        private void OnItemSelected(Item item) {
            Dispose();
            
            if (item.____xx___xxxxx_x__x___) {
                _x__x_x__x_xxxx________x.__xx_xx_xx_x_xx___x____ = item._x_x__x___x_x__x__xxxx_x;
                
                // When the view member checked here is set, the view gets the id through one
                // method. Otherwise it gets the id through another method called with `false`.
                if (_mainView.__x____xxxxxxx_x_____x_ != null) {
                    _mainView._x_x___x__x_xxx_x_x_x__x(item._x_x__x___x_x__x__xxxx_x);
                } else {
                    _mainView._xx_xxxx__x_x__x_xxx__(item._x_x__x___x_x__x__xxxx_x, false);
                }

                // Asks the owner widget to repaint so that it reflects the new selection.
                _owner.QueueDraw();
            } else {
                __xx_xx_xxxxxxxxxx dialog = new(FindAccount(item._x__xxx_xx_xxxx_x__xx_xx), item._x_xxxx_x____xx__x__);
                dialog.___xx_xxxxx_________xx_x(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_);

                if (dialog._xxxxx_xxxx_x_xxxxxx___x != System.Guid.Empty) {
                    _x__x_x__x_xxxx________x.__xx_xx_xx_x_xx___x____ = dialog._xxxxx_xxxx_x_xxxxxx___x;

                    if (_mainView.__x____xxxxxxx_x_____x_ != null) {
                        _mainView._x_x___x__x_xxx_x_x_x__x(dialog._xxxxx_xxxx_x_xxxxxx___x);
                    } else {
                        _mainView._xx_xxxx__x_x__x_xxx__(item._x_x__x___x_x__x__xxxx_x, false);
                    }
                    
                    _owner.QueueDraw();
                }
            }
        }

        /// <summary>
        /// Public refresh. It rewrites the header from the item's fields, shows a placeholder in
        /// the info label, loads details in the background and then rewrites every registered row
        /// label. It must run after the constructor, because it uses the labels and the dictionary
        /// that the constructor creates.
        /// </summary>
        public void _xx____xxx__x___x_xxx_() {
            if (_itemId != Item._x_xx__x______x_xxx_xx_x && _item != null) {
                _titleLabel.Text =
                    _item._x_xx__x_xx_x____xxx_ + Decode(",", "àÓ\u0008Od#fÚ0Ô") +
                    _item.___x_xx__x_xx__x__xxx + " " +
                    _item._____x__xxxx___x_xx_x_ + Decode("k", "ì\u00A0\u000F¥À\u0082");

                _subtitleLabel.Text = _item._x_xxxx_x____xx__x__;

                _infoLabel.Text = Translations.GetText(
                    Decode("\u0084®¯¹³\u0084Ä°\u009Bch{{h\ri^VK'. 2\u000C\u000E#\u0012\u000Cóéá", "Þ\u001Däßd"), 0, false);

                // The details call and its `.Data` run on the thread pool. The continuation is
                // scheduled on the caller's synchronization context so that the widgets are
                // updated on that context. `FromCurrentSynchronizationContext` throws
                // `InvalidOperationException` if the caller has no such context.
                System.Threading.Tasks.Task.Run(
                        () => _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.___x___xxx___xxxxx____xx(_itemId)._xx___xxx_x_x_x_x__x__xx().Data)
                    .ContinueWith(task => {
                        // On failure the exception text is logged, `details` becomes null, and the
                        // info label shows a translated message instead.
                        if (task.IsFaulted) {
                            Log.__xx_xxx_x_xxxxx__xxxx(Logging._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(task.Exception.ToString()));
                        }

                        ItemDetails details = task.IsFaulted ? null : task.Result;

                        if (details != null) {
                            _statusLabel.Text = details.__xxx__x_x__xx_xx_xxx_x;
                            _infoLabel.Text = details.____x_xx_xxx______xxxxx;
                            
                            // The heading and the per-entry labels are added only when the list is
                            // non-empty. Each entry's two members are joined by " - " and indented
                            // 20 units.
                            if (details._x___xxxx_x___x_x_x_xxxx.Count > 0) {
                                _detailsBox.PackStart(new ____xx_x______x_xx__x_ {
                                    Text = Translations.GetText(
                                        Decode("(\u001A\u001Bíçè¸ÜÇÈÝÌ®³à\u0090¤\u0097\u008F\u0083\u0096akOv\u007FL__LL",
                                            "Wþú\u001BK\u0086W\u0019D2"), 0, false) + ":",
                                    MarginLeft = 5
                                });

                                foreach (ItemDetails.__xxx___xxxx__x_x_xx_x__ entry in details._x___xxxx_x___x_x_x_xxxx) {
                                    _detailsBox.PackStart(new ____xx_x______x_xx__x_ {
                                        Text = $"{entry._x___x__xxxxxx___x_x____} - {entry._x___xxxxxx____x____}",
                                        MarginLeft = 20
                                    });
                                }
                            }
                        } else {
                            _infoLabel.Text = Translations.GetText(
                                Decode("/\u001B\u0018ìèé»ÝÀÉÞÍÑ²ã\u0097´\u0097\u0085\u0094¹\u0091rN{uLLSCj*\u001F6(\u0017\r\u001D",
                                    "\u00ADø/\u0095Y\u0007Ø¶"), 0, false);
                        }
                    }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }

            // Rewrites each registered label from the item's three members and the account name,
            // whether or not the third member is null. This format differs from the row builder's,
            // which uses decoded separators and keeps the plain name when that member is null.
            foreach (var kvp in _itemLabels) {
                var account = FindAccount(kvp.Key._x__xxx_xx_xxxx_x__xx_xx);
                
                kvp.Value.Text = $"{kvp.Key._x_xx__x_xx_x____xxx_}" + 
                                 $" - {kvp.Key.___x_xx__x_xx__x__xxx}" + 
                                 $" {kvp.Key._____x__xxxx___x_xx_x_}" + 
                                 Decode(".", "-¨r¾:ÈãYÙ°K\u001Dy");
                
                if (kvp.Key._x__xxx_xx_xxxx_x__xx_xx != Account.___xx__xxxx__xxxx___x__) {
                    var label = kvp.Value;
                    label.Text = $"{label.Text} - {account._x_x_xx_xxxx___xx____x_x}";
                }
            }
        }

        /// <summary>
        /// Transforms each character with an XOR mask that depends on its position. Applying it
        /// twice with the same key gives back the input, and an empty `text` returns an empty
        /// string.
        /// </summary>
        private static string Decode(string text, string key) {
            // The seed is the sum of the first four key characters, cut to 16 bits by the `char`
            // cast. A key shorter than four characters throws `IndexOutOfRangeException`.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int pos = 0; pos < chars.Length; pos++) {
                // `%` binds tighter than `^`, so the mask is `(seed + pos * 7) % 255`, which
                // ranges from 0 to 254. For example, at position 3 the mask is `(seed + 21) %
                // 255`.
                chars[pos] = (char)(chars[pos] ^ (seed + pos * 7) % 255);
            }
            return new string(chars);
        }
    }
}
