/*
 * Builds a borderless, fixed-width popup that lists items from a shared collection, split by a
 * boolean flag into a first section and a closing section, and follows them with one row per entry
 * of a second collection. When the file identity is not the special static value and a matching
 * info record exists, it also shows a header with that record's name, a remote zone with status
 * labels, two link labels and a cancel button. The constructor builds every widget once and keeps
 * the labels it later rewrites. Refresh then fills the remote labels from a background task and
 * rewrites each kept item label, so it only works after construction. Selecting or closing
 * anything disposes the popup first and then acts on the chosen item or entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._interfaces_;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio.__xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xxxxx___x____x_______
{
    /// <summary>
    /// Popup built entirely in the constructor; no layout changes happen later except the text
    /// rewrites and label additions done by Refresh.
    /// </summary>
    public sealed class FileOpeningDialog : MenuPopup
    {
        private const int CloseButtonSize = 25;
        /// <summary>
        /// Read once at type initialization from a static flag: 0 when the flag is true, otherwise
        /// 5, and used as the cancel button's right margin.
        /// </summary>
        private static readonly double ButtonMarginRight = __xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___ ? 0 : 5;
        private const int DialogWidth = 350;

        /// <summary>
        /// Set through an 'as' cast, so it holds null when the source object is of another type;
        /// the item filter and OpenItem read its members.
        /// </summary>
        private __x___xx_x_x___xx_xx_ exchangeConverter;
        private Guid fileIdentity;
        private ___x_x___xxxx_x_xx_ fileOpeningInfo;
        private Label titleLabel;
        private Label fileNameLabel;
        private Label remoteStatusLabel;
        private Label remoteDetailLabel;
        /// <summary>
        /// Maps each listed item to the label showing it, so Refresh can rewrite the text without
        /// rebuilding rows; Dictionary.Add throws if the same item is registered twice.
        /// </summary>
        private Dictionary<___x_x___xxxx_x_xx_, Label> itemLabels;
        private __x_x_x__xx______xxxx_x_ brainView;
        private VBox remoteBox;
        private VBox contentBox;

        public FileOpeningDialog(__x_x_x__xx______xxxx_x_ db, Guid fileIdentity) : base(db)
        {
            brainView = db;
            Decorated = false;
            Resizable = false;
            ShowInTaskbar = false;
            Padding = 0;
            Width = DialogWidth;

            this.fileIdentity = fileIdentity;
            // Returns null both for the special identity and when no record matches, which is why
            // both header and remote zone test identity and record together.
            fileOpeningInfo = FindFileOpeningInfo(fileIdentity);
            exchangeConverter = __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___.__x_x__xxxx_x__xxxxx._x_x_x__xx_x____x_xxxx__.___xx_x_xx______x__xxx__ as __x___xx_x_x___xx_xx_;

            contentBox = new VBox {Margin = 1, BackgroundColor = __xx___xx__xx_xxxxx_x_.__x_____x__x_xxxx__};
            var align = Alignment.Start;

            titleLabel = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(T("ý©¦¢º»Í«\u0092\u009Bor`a2oERYS\t#8\"", "i×0Hd·Mr$:\u0001"), 0, false)) {TextAlignment = Alignment.Center, Margin = 5};
            titleLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
            var headerVBox = new VBox {BackgroundColor = __xx___xx__xx_xxxxx_x_._x_x____x____xx__x___x_, Margin = 0, Spacing = 0};
            headerVBox.PackStart(titleLabel, true, true);

            // Remote opened info
            fileNameLabel = new __xx___xxx__x___x__xx__x
            {
                TextAlignment = Alignment.Center,
                MarginBottom = 5,
            };
            // The file name row exists only with a real record; the title's bottom margin is
            // dropped so the name sits directly under it.
            if (fileIdentity != ___x_x___xxxx_x_xx_._xxx_xxx_xxxxx___xxxxx && fileOpeningInfo != null)
            {
                fileNameLabel.Text = fileOpeningInfo._x_xxx_x__xx____xxxxxxx;
                titleLabel.MarginBottom = 0;
                headerVBox.PackStart(fileNameLabel, true, true);
            }

            // Nesting the header in a second box with another background gives it a backdrop
            // distinct from the title area.
            var headerVBox2 = new VBox {BackgroundColor = __xx___xx__xx_xxxxx_x_._xxx____xx_____x____x_x_};
            headerVBox2.PackStart(headerVBox, true, true);
            contentBox.PackStart(headerVBox2);

            // Remote zone
            if (fileIdentity != ___x_x___xxxx_x_xx_._xxx_xxx_xxxxx___xxxxx && fileOpeningInfo != null)
            {
                // The remote box and both status labels are created only in this branch; Refresh
                // writes them only under the same condition.
                remoteBox = new VBox
                {
                    Spacing = 2,
                    MarginRight = 5
                };

                remoteStatusLabel = new __xx___xxx__x___x__xx__x
                {
                    TextAlignment = align,
                    MarginLeft = 5
                };
                remoteBox.PackStart(remoteStatusLabel);

                remoteDetailLabel = new __xx___xxx__x___x__xx__x
                {
                    TextAlignment = align,
                    MarginLeft = 5,
                };
                remoteBox.PackStart(remoteDetailLabel);

                // FindBrain uses First, so this throws when no entry carries the record's zone id.
                var zoneDto = FindBrain(fileOpeningInfo._______xxx_xx_xxx__x__x_);

                // Formatted text built from two fields of the found entry, passed as a two-element
                // argument array.
                var bVBoxChild4a = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(T("z,-?5\u0006F.\u0015\u001Eëþüí\u008EôËÇÊ¦¸", "\u0013Y\u001B¶jîª\u0019"), new string[2] { zoneDto._xxx_xxxx__x_xx__x_x___, zoneDto._xx__xxx_____xxxxx__x_xx }))
                {
                    TextAlignment = align,
                    MarginLeft = 5
                };
                remoteBox.PackStart(bVBoxChild4a);
                contentBox.PackStart(remoteBox);

                var linkLabel = new LinkLabel {Text = ______x_x__xxxx_x_xx__.GetText(T("ẰẪỌẵặắồ.", "·0\u0019ÒérT"), 0, false), MarginLeft = 5};
                // The link's handler joins a static base string with a T result and passes true.
                linkLabel.NavigateToUrl += (sender, e) =>
                {
                    ___xxxxx_xxxxxx_x_xxx___.__x_xxxx_x__x_xx__x_x_x(__x_x_____x____x_x__x_x._x___xxx___x__xx__x_xxxx + T("\u000BJQZ/2 !s\u0017\u001D\u001EU\u0019çîàôÐ\u0084ÑÂÊ\u00AD", "\n¤üxV¦óbÞ"), true);
                };
                contentBox.PackStart(linkLabel);

                // Remote
                linkLabel = new LinkLabel {Text = ______x_x__xxxx_x_xx__.GetText(T("ẰẪỌẵặắồàöéòẻñeùừNệẦẦởửẻầẻằàặởiẻội", "æ Ä.4"), 0, false), MarginLeft = 5};
                // The second link first calls a method with false, then builds an object from this
                // file identity and hands it a static field.
                linkLabel.NavigateToUrl += (sender, e) =>
                {
                    __x_xx____xxx__x_x_xxxxx(false);
                    var v = new _xx___x__xx__x__xx__xxxx(fileIdentity);
                    v._x_____x___x_xx__x____x(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___);
                };
                contentBox.PackStart(linkLabel);
                
                // Option buttons
                var optionsHBox = new HBox {Spacing = 0};
                var cancelButton = new __x__x__x___x______xxxx_(______x_x__xxxx_x_xx__.GetText(T("ù\u00ADª¾¶\u0087É¯\u0096\u009Fk~|m\u000EkARS6>", ""), 0, false))
                {
                    MarginRight = ButtonMarginRight,
                };
                cancelButton.MarginLeft = 5;
                
                // Cancel passes the current record and false to a static member; it does not
                // dispose the popup itself.
                cancelButton.Clicked += (sender, e) =>
                {
                    _xx__xx__x_x_xxx_xx_x_x_.__x_xx_x___xx_____x__(fileOpeningInfo, false);
                };

                // Since align was set to Start above, the cancel button is packed from the left.
                if (align == Alignment.End)
                {
                    optionsHBox.PackEnd(cancelButton);
                }
                else
                {
                    optionsHBox.PackStart(cancelButton);
                }

                contentBox.PackStart(optionsHBox);
            }

            // DTO's
            var nViewsList = _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___.Where(nView => nView.__xx_x_x___x_xx_x___xx_ != exchangeConverter._x__xxx_xxx_____x____x).ToList();
            var nViews = nViewsList.Where(nView => nView.____xxx_xx__x___x____xxx).ToList();
            var nViewsToClose = nViewsList.Where(nView => !nView.____xxx_xx__x___x____xxx).ToList();
            // Both lists rely on the item type's default ordering; List.Sort throws
            // InvalidOperationException if that type has no comparison.
            nViews.Sort();
            nViewsToClose.Sort();

            itemLabels = new Dictionary<___x_x___xxxx_x_xx_, Label>();

            // The first section and its header appear only when it has items, whereas the closing
            // header below always shows, because vbox6 also receives the rows of the second
            // collection.
            if (nViews.Count > 0)
            {
                var opentheseNViewsLabel = CreateSectionHeader(______x_x__xxxx_x_xx__.GetText(T("ãÇÔÐ¬\u00ADÿ\u0099¼\u0085\u0082\u0081\u0095w$PmkNHZO+*1#;\u0001-\u0010\u0019îýáâî", "ë?2J\u0089<PÙ"), 0, false));
                contentBox.PackStart(opentheseNViewsLabel);

                var bVBox = new VBox {MarginLeft = 5, MarginBottom = 5};
                contentBox.PackStart(bVBox);

                foreach (var dataExchangeNView in nViews)
                {
                    // Each row registers its label in itemLabels and routes clicks to OpenItem and
                    // the close button to CloseItem.
                    var nViewHBox = CreateItemRow(
                        dataExchangeNView,
                        DialogWidth,
                        _x_x_xxxx____xxx_x___xxx.___x_xxx__xxxx_x_____xxx,
                        itemLabels,
                        OpenItem,
                        CloseItem
                    );
                    bVBox.PackStart(nViewHBox);
                }
            }

            var opentheseNViewsToClose = CreateSectionHeader(______x_x__xxxx_x_xx__.GetText(T("¹lm\u007FuF\u0006nU^+><-N(\u001A\u001D\u0019ñËòûðÓÃÀÈ", ""), 0, false));
            contentBox.PackStart(opentheseNViewsToClose);

            var vbox6 = new VBox {MarginLeft = 5, MarginBottom = 5};
            contentBox.PackStart(vbox6);
            foreach (var nViewToClose in nViewsToClose)
            {
                var nViewHBox = CreateItemRow(
                    nViewToClose,
                    DialogWidth,
                    _x_x_xxxx____xxx_x___xxx.___x_xxx__xxxx_x_____xxx,
                    itemLabels,
                    OpenItem,
                    CloseItem
                );
                vbox6.PackStart(nViewHBox);
            }

            // One icon is loaded here and shared by the close button of every entry row.
            var fileNotExisting = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(T("¢\u0095`Na{HF\u0001rX7 &6\u0010I'\u0018\u001Däïâ¶ÞÂÉõØ¡¦¥¹ªË\u009C\u009D\u009D", ""), true);
            foreach (var dataExchangeNView in _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_.___xx_x_______xxxxxxx())
            {
                var brain = dataExchangeNView;
                var nViewHBox2 = new HBox();
                nViewHBox2.HeightRequest = _x_x_xxxx____xxx_x___xxx.___x_xxx__xxxx_x_____xxx;

                // close button
                var closeButton = new __x_xxx___xx__x_x_xxx_x(fileNotExisting, ButtonStyle.AlwaysBorderless);
                // Disposes the popup before passing the entry on, so the popup is gone whatever
                // that call does.
                closeButton._x___xxxx___x_x_x____xx += (sender, e) =>
                {
                    Dispose();
                    __xxxx_xxxx___x__xxx_xx_.____x__x___x__x___xx_x_(brain);
                };
                // Centers the icon in a square of the row height; for example, a height of 24 and
                // an icon 16 wide give margins of (24 - 16) * 0.5 = 4 on each side.
                closeButton.MarginLeft = closeButton.MarginRight = (_x_x_xxxx____xxx_x___xxx.___x_xxx__xxxx_x_____xxx - fileNotExisting.Width) * 0.5d;
                nViewHBox2.PackStart(closeButton);

                // name
                var nView = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(T("ƠẾẫ", ""), 0, false) + T("\u000B", "\u000BU\u008F;XÜj!") + brain._xxx_xxxx__x_xx__x_x___);

                nViewHBox2.PackStart(nView);
                // Marking the event handled stops the press from also reaching enclosing widgets
                // before the popup is disposed.
                nView.ButtonPressed += (sender, e) =>
                {
                    e.Handled = true;
                    Dispose();
                    __xxxx_xxxx___x__xxx_xx_.____x__x___x__x___xx_x_(brain);
                };

                // The entry whose id equals a particular static id is shown greyed and cannot be
                // clicked while a static flag is true; the cast throws for entries of other types.
                if (((____xxx___x__xx_xxxxx_x_) brain).__x__x____x___x__xxx___x == __x_x_____x____x_x__x_x.___x__xx__xxx_x____ && __x_x_____x____x_x__x_x._xxx__x____xxxx________)
                {
                    closeButton.Sensitive = false;
                    nView.Sensitive = false;
                    nView.TextColor = __xx___xx__xx_xxxxx_x_.__xxx__x____x_x__xxxxxx;
                }

                vbox6.PackStart(nViewHBox2);
            }

            // contentBox's margin of 1 leaves a thin strip of this box's background around the
            // whole content, acting as a frame.
            var alignment2 = new VBox {BackgroundColor = __xx___xx__xx_xxxxx_x_._xxx____xx_____x____x_x_};
            alignment2.PackStart(contentBox);
            Content = alignment2;
        }

        /// <summary>
        /// Uses the same framing as the dialog: the inner box's top and bottom margins of 1 let the
        /// outer box's background show as lines above and below the centered text.
        /// </summary>
        private Widget CreateSectionHeader(string text)
        {
            var hBox = new HBox
            {
                BackgroundColor = __xx___xx__xx_xxxxx_x_._x_x____x____xx__x___x_,
                MarginTop = 1,
                MarginBottom = 1,
                MarginRight = 0
            };
            hBox.PackStart(new __xx___xxx__x___x__xx__x(text)
            {
                TextAlignment = Alignment.Center,
                Margin = 5
            }, true, true);
            var alignment = new VBox {BackgroundColor = __xx___xx__xx_xxxxx_x_._xxx____xx_____x____x_x_};
            alignment.PackStart(hBox, true, true);

            return alignment;
        }

        /// <summary>
        /// Public and static, so other code can build the same rows; releasing a mouse button
        /// anywhere on the row calls onSelect, and the optional close button calls onClose.
        /// </summary>
        public static Widget CreateItemRow(___x_x___xxxx_x_xx_ item, int width, int iconSize, Dictionary<___x_x___xxxx_x_xx_, Label> labels, Action<___x_x___xxxx_x_xx_> onSelect, Action<___x_x___xxxx_x_xx_> onClose)
        {
            var hBox = new HBox {Spacing = 5};
            hBox.ButtonReleased += (sender, e) =>
            {
                onSelect(item);
            };

            // The icon is looked up by the item's id at iconSize and gets a second argument of
            // half that size.
            hBox.PackStart(new __xx_xx_xx_xx____xxxxx_x(_xx__xx__x_x_xxx_xx_x_x_._xxxx______x_x_x_xxx__xx._xx__xx___x___x_xx_x___x(item.__xx_x_x___x_xx_x___xx_, iconSize, null), iconSize * 0.5));
            // Leaves room for the icon, the close button and 20 units of padding; with a width of
            // 350 and an icon size of 24, the label asks for 350 - (24 + 25 + 20) = 281 and
            // ellipsizes beyond that.
            var label = new __xx___xxx__x___x__xx__x(item._x_xxx_x__xx____xxxxxxx)
            {
                Ellipsize = EllipsizeMode.End,
                WidthRequest = width - (iconSize + CloseButtonSize + 20)
            };
            // When this field is set, the plain name is replaced by a composite of three fields
            // and separators; FindBrain runs first and throws if the item's zone id matches no
            // entry.
            if (item._x____xx__xx__xxx__xx != null)
            {
                var zoneDto = FindBrain(item._______xxx_xx_xxx__x__x_);
                label.Text = item.__xxx_xx__x_____x__x_x__ + T("\u0013", "ÓÔ|\u000EK¥cåà_") + item._x_x_x_x_xxxx____xx__x__ + T(")8", "â9\u0016Öåí\u000C") + item._x____xx__xx__xxx__xx + T("×", "\u009Dªw?ëãq!B\u008D~");
                // The zone name is appended for every zone except the one equal to a particular
                // static value.
                if (item._______xxx_xx_xxx__x__x_ != __x_x_____x____x_x__x_x.___x__xx__xxx_x____)
                {
                    label.Text += T("ûÏÉ", "") + zoneDto._xxx_xxxx__x_xx__x_x___;
                }
            }

            // The null-conditional call lets callers pass null when they do not need labels kept
            // for later updates.
            labels?.Add(item, label);

            hBox.PackStart(label);

            // A close button is offered only for items in the closing group and only when the
            // query for the item's id returns no results.
            if (!item.____xxx_xx__x___x____xxx && _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._xxxx__xxx_xxx_x__xxxx_(item.__xx_x_x___x_xx_x___xx_, false, true, false).Count == 0)
            {
                var closeButton = new __x_xxx___xx__x_x_xxx_x(___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(T("fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CàÝÖÙ\u00A0¿ý\u0088\u0084\u0085\u0080\u0080\u0098DopuTF[\u0018M*,", ",\u00A0\u0002cõNmH6"), true).WithSize(CloseButtonSize), ButtonStyle.AlwaysBorderless);
                closeButton._x___xxxx___x_x_x____xx += (sender, e) =>
                {
                    onClose(item);
                };
                hBox.PackEnd(closeButton);
            }

            return hBox;
        }

        /// <summary>
        /// XORs each character with a mask of (n + 7 * i) % 255, where n is the sum of the key's
        /// first four characters cut to a char, so masks lie in 0..254 and the key must have at
        /// least four characters or indexing throws. Example: key characters summing to 300 give
        /// masks 45 for i = 0 and 52 for i = 1. Running the result through again with the same key
        /// gives back the input.
        /// </summary>
        private static string T(string value, string key) //XOR
        {
            var n = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                char t = chars[i];
                t = (char) (t ^ ((n + i * 7) % 255));
                chars[i] = t;
            }

            return new string(chars);
        }

        // Helper function
        private static __x_x_____x____x_x__x_x FindBrain(Guid brainId)
        {
            // Throws InvalidOperationException when no entry has the id, and InvalidCastException
            // when an entry checked is not of the cast type.
            return _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_.___xx_x_______xxxxxxx().First(brain => ((____xxx___x__xx_xxxxx_x_) brain).__x__x____x___x__xxx___x == brainId);
        }

        /// <summary>
        /// SingleOrDefault throws if two records share the identity; a missing record is logged and
        /// null is returned to the constructor.
        /// </summary>
        private ___x_x___xxxx_x_xx_ FindFileOpeningInfo(Guid fileIdentity)
        {
            if (fileIdentity == ___x_x___xxxx_x_xx_._xxx_xxx_xxxxx___xxxxx)
            {
                return null;
            }

            var fileOpeningInfo = _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___.SingleOrDefault(info => info.__xx_x_x___x_xx_x___xx_ == fileIdentity);
            if (fileOpeningInfo == null)
            {
                logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(T("P{OF@B\u001D($18\u0014\u0002N\u0014\u001Fàåäöë\u0086ËÛÉâ²àªð", "\u0006&üé\u008Di?"), new object[] { fileIdentity }), 256);
            }

            return fileOpeningInfo;
        }

        /// <summary>
        /// Disposes first, then passes the item to the shared collection's member.
        /// </summary>
        private void CloseItem(___x_x___xxxx_x_xx_ item)
        {
            Dispose();
            _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_.___xxxx_____xxx__x_xx(item);
        }

        /// <summary>
        /// Items from the first group are activated directly by id. Others first go through an
        /// object built from their zone entry and name, and continue only if it yields a non-empty
        /// Guid. In that case nothing more happens and no redraw is queued.
        /// </summary>
        private void OpenItem(___x_x___xxxx_x_xx_ item)
        {
            Dispose();
            if (item.____xxx_xx__x___x____xxx)
            {
                _xx__xx__x_x_xxx_xx_x_x_.___xxx_x_x_xx____xxxx_ = item.__xx_x_x___x_xx_x___xx_;
                // When this converter member is set, the id goes to one method; otherwise a second
                // method receives it together with false.
                if (exchangeConverter.___x_____x_xx____x_xx_x != null)
                {
                    exchangeConverter.__x____xx__x__x______x_(item.__xx_x_x___x_xx_x___xx_);
                }
                else
                {
                    exchangeConverter._x__xxx_xx_xx_____x_xx(item.__xx_x_x___x_xx_x___xx_, false);
                }

                // The redraw is queued on the view passed to the constructor; the return skips the
                // second path.
                brainView.QueueDraw();
                return;
            }

            var brain = FindBrain(item._______xxx_xx_xxx__x__x_);
            var nvm = new _x_xxxxx___x__xx_______(brain, item._x_xxx_x__xx____xxxxxxx);
            nvm._x_____x___x_xx__x____x(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___);
            if (nvm.___x__xx_xx__xx_x_xxxx_ != Guid.Empty)
            {
                _xx__xx__x_x_xxx_xx_x_x_.___xxx_x_x_xx____xxxx_ = nvm.___x__xx_xx__xx_x_xxxx_;
                if (exchangeConverter.___x_____x_xx____x_xx_x != null)
                {
                    exchangeConverter.__x____xx__x__x______x_(nvm.___x__xx_xx__xx_x_xxxx_);
                }
                else
                {
                    exchangeConverter._x__xxx_xx_xx_____x_xx(item.__xx_x_x___x_xx_x___xx_, false);
                }

                brainView.QueueDraw();
            }
        }

        /// <summary>
        /// Rewrites the title and placeholder detail text, fetches remote status in the background
        /// and then rewrites every kept item label. FromCurrentSynchronizationContext throws when
        /// there is no synchronization context, so this must run on the UI thread.
        /// </summary>
        public void Refresh()
        {
            if (fileIdentity != ___x_x___xxxx_x_xx_._xxx_xxx_xxxxx___xxxxx && fileOpeningInfo != null)
            {
                titleLabel.Text = fileOpeningInfo.__xxx_xx__x_____x__x_x__ + T("C", "£#ö¥\u0014*e\u0088R") + fileOpeningInfo._x_x_x_x_xxxx____xx__x__ + T("¬»", "R³Z,o\u009Ey¬") + fileOpeningInfo._x____xx__xx__xxx__xx + T("ë", "«J\u001B±½Ê6J\t\u0083\u0086\u009Fï");
                fileNameLabel.Text = fileOpeningInfo._x_xxx_x__xx____xxxxxxx;
                remoteDetailLabel.Text = ______x_x__xxxx_x_xx__.GetText(T("µ\u0091akar2bIRWJ(9z\u0018\r\u0007\u0004\u0016\u001DñåýýòÍÝÀØ¶", "Ý`dOlY£¨\u008Eá©"), 0, false);
                // Only the fetch runs off the UI thread; the continuation below touches widgets
                // and runs on the captured context.
                Task.Run(() => { return _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._xx_xxxxx_xx__xx_x_xx__x(fileIdentity)._xxxxx_xxxxx_x_xx___().Data; })
                    .ContinueWith(task =>
                    {
                        // A faulted fetch is logged with its full exception text and then treated
                        // like a null result.
                        if (task.IsFaulted)
                        {
                            logger.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(task.Exception.ToString(), Array.Empty<object>()), 320);
                        }

                        var remoteInfo = task.IsFaulted ? null : task.Result;
                        if (remoteInfo != null)
                        {
                            remoteStatusLabel.Text = remoteInfo.__xxx_x_xxx__x_xx__xxx_x;
                            remoteDetailLabel.Text = remoteInfo.______x_x_x___xxxx_xx_xx;
                            // On each successful call these labels are packed after the children
                            // remoteBox already has, one per exchange entry, indented by 20.
                            if (remoteInfo._x_xxxx_xx_x_xx___x__x_.Count > 0)
                            {
                                remoteBox.PackStart(new __xx___xxx__x___x__xx__x { Text = ______x_x__xxxx_x_xx__.GetText(T("äáằẾẪlằẫàậẤếẵắ‣", "e«Ì\u0082jyÌ~¸"), 0, false) + T("¦", ""), MarginLeft = 5 });
                                foreach (var nViewExchangeInfo in remoteInfo._x_xxxx_xx_x_xx___x__x_)
                                {
                                    remoteBox.PackStart(new __xx___xxx__x___x__xx__x
                                    {
                                        Text = $"{nViewExchangeInfo._xxxxx__x__x_x____xxx_x_}" + T("äÅ", "ô³Nç¹~ÃHÜÉ\u0087Ý") + nViewExchangeInfo.__xxxxx_x________xxxxxx,
                                        MarginLeft = 20
                                    });
                                }
                            }
                        }
                        else
                        {
                            // A null or failed result replaces the placeholder detail text with a
                            // fixed message.
                            remoteDetailLabel.Text = ______x_x__xxxx_x_xx__.GetText(T("Ạéẳởúạữ", "ÅÐT\u0010.!ÃÇX@"), 0, false);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            // Every kept label gets the composite text, built with the same pattern CreateItemRow
            // uses.
            foreach (var nViewExchangeInfoLabel in itemLabels)
            {
                var zoneDto = FindBrain(nViewExchangeInfoLabel.Key._______xxx_xx_xxx__x__x_);
                nViewExchangeInfoLabel.Value.Text = nViewExchangeInfoLabel.Key.__xxx_xx__x_____x__x_x__ + T("È", "Ëlw9)=OM") + nViewExchangeInfoLabel.Key._x_x_x_x_xxxx____xx__x__ + T("¥¤", "\u00ADA¼ÙT\u0088\u000E") + nViewExchangeInfoLabel.Key._x____xx__xx__xxx__xx + T("ð", "å9ÊïbûX\u008B");
                if (nViewExchangeInfoLabel.Key._______xxx_xx_xxx__x__x_ != __x_x_____x____x_x__x_x.___x__xx__xxx_x____)
                {
                    nViewExchangeInfoLabel.Value.Text += T("]©«", "\u001CXê\u001E4dÚ") + zoneDto._xxx_xxxx__x_xx__x_x___;
                }
            }
        }

        private void LogStatus()
        {
            logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(T("", ""), Array.Empty<object>()), 360);
        }

        /// <summary>
        /// The logger's name is produced by T when the type is initialized.
        /// </summary>
        private static readonly ILogger logger = _x_x_xxxx_x__xxxxx____x_.GetLogger(T("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085óÚ£¨»»¨§\u0083\u0090\u0094o`", "V¼\u0091\u0096§x7¤"));
    }
}
