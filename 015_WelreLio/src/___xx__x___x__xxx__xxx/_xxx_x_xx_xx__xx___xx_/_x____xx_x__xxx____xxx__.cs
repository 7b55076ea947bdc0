/*
 * Shows the operations of an operation history as a scrollable list, optionally under a header row
 * that holds a filter ribbon and option buttons. The constructor resolves the view model for a
 * graph id, builds the widget tree with BuildView and fills it with LoadOperations, which has to
 * run second because it puts its content into the scroll view that BuildView creates. Later,
 * selection messages, filter-ribbon callbacks and history updates all go through ReloadOperations,
 * which rebuilds the list and then puts the earlier selection back. Two static helpers build the
 * header and footer option buttons, and both use CreateOption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio.___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio.___xx_xxxx_x_xx_xx_xx__x_x_x_._xxxx_____xx_x____;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x;
using WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x.__x__x__x_xx_x_x__x_x__x__;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_
{
    /// <summary>
    /// A view that shows the operations in the operation history.
    /// </summary>
    public class _x____xx_x__xxx____xxx__ : Canvas, AttachmentSelectionInfoProvider
    {
        /// <summary>
        /// One logger is shared by all instances, and its name is worked out by Decode when the
        /// type is first used.
        /// </summary>
        private readonly static WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯ËàøéÖÄÞÊî\u008E\u00A0·³\u009B¦\u0098\u008Bt", "óS\u0018±H½\u001Cj"));

        /// <summary>
        /// A value of 0 or less means LoadOperations leaves HeightRequest alone, and a positive
        /// value caps the height it computes.
        /// </summary>
        private readonly int maxHeight;

        /// <summary>
        /// This is handed to every operations control that LoadOperations creates.
        /// </summary>
        private readonly bool showFilterRibbon;

        /// <summary>
        /// This is only set when the view has a header, so it stays null otherwise and callers test
        /// it before use.
        /// </summary>
        private _xxxx_xx_xxx_xxxx__xxxx filterRibbon;

        /// <summary>
        /// This is replaced on each load that finds operations, and it is left as it was when a
        /// load finds none; it stays null until the first non-empty load.
        /// </summary>
        private _xx___xxx_xx_xxxx_x_x_x_ operationsControl;

        private Widget rootWidget;

        private ScrollView scrollView;

        /// <summary>
        /// The "no operations" view is built once, on the first unfiltered empty load, and is kept
        /// here with emptyWidget so later empty loads reuse it.
        /// </summary>
        private Ixlerio.IIxlerioWrapperView emptyView;

        private Widget emptyWidget;

        /// <summary>
        /// This is used as the row height when there are no operations, giving 40 + 35 + 2 = 77 as
        /// the requested height before the cap.
        /// </summary>
        private int emptyHeight = 35;

        /// <summary>
        /// Dispose sets this, and OnHistoryUpdated reads it to detach itself.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Gets the associated main view model.
        /// </summary>
        /// <value>The main view model.</value>
        public WelreLio.___x__xx_xxx__x__xx_xx_._x__x__xx_x___x_x_____x_ __xxxxxx____x_x_____x__
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets whether the view has a header.
        /// </summary>
        public bool ____xx_______xx____xxxxx
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the view.
        /// </summary>
        /// <param name="__x_x_xx______xxxxx____x">Maximum height of the view, or 0 for no limit.</param>
        /// <param name="_____x_x_xx___x__xxx_x_">True to have a header above the operations.</param>
        /// <param name="__xxxx____x_x___xxxx_x">True to show the filter operations ribbon.</param>
        /// <param name="___xx_xxxxx_x_xx___x_xxx">The graph of interest or empty if all graphs.</param>
        public _x____xx_x__xxx____xxx__(
            int __x_x_xx______xxxxx____x,
            bool _____x_x_xx___x__xxx_x_,
            bool __xxxx____x_x___xxxx_x,
            Guid ___xx_xxxxx_x_xx___x_xxx)
        {
            maxHeight = __x_x_xx______xxxxx____x;
            ____xx_______xx____xxxxx = _____x_x_xx___x__xxx_x_;
            showFilterRibbon = __xxxx____x_x___xxxx_x;
            // The view model is looked up from the graph id before BuildView runs, because the
            // filter ribbon is built from it.
            __xxxxxx____x_x_____x__ = _xx_____xx_xxxx_xx__xxx_.
                _____x__x___x__xxxx_x__.__xxxx__x_x_x_x__xxx____(___xx_xxxxx_x_xx___x_xxx);
            // This is detached again in Dispose.
            WelreLio._x_x___xxx_xx___xxx__x_._xx_____x__xx____x__x__._x_x__x________xxxxx_xx_ += OnSelectionMessage;
            // BuildView must come before LoadOperations, which writes into scrollView.Content.
            BuildView();
            LoadOperations();
            // Setting the focus is pushed onto a background task that then goes back to the UI
            // thread, so it runs after construction ends rather than inside it.
            Task.Run(
                delegate
                {
                    Application.Invoke(
                        delegate
                        {
                            if (_____x_x_xx___x__xxx_x_ && filterRibbon != null)
                            {
                                // Set focus onto the shown list.
                                filterRibbon.SetFocus();
                            }
                        }, true);
                });
            // Dispose does not detach this handler; instead OnHistoryUpdated removes itself on the
            // first update that arrives after disposal.
            WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx._x__xx________xx___x__xx += OnHistoryUpdated;
        }

        /// <summary>
        /// Occurs when an operation is selected.
        /// </summary>
        public event EventHandler<WelreLio._x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x>
            __xx_xx___xxxxx_xxxxx__;

        /// <summary>
        /// Occurs after the view has scrolled.
        /// </summary>
        public event EventHandler ____x__xxx___xx_xx___xxx;

        /// <summary>
        /// Gets the selected attachments.
        /// </summary>
        /// <value>The selected attachments.</value>
        public List<__xx_x_______xxxx__xxx> __xxxx_x__x___x_xxx_x_x_
        {
            get
            {
                // This returns null, not an empty list, when no operations have been loaded yet.
                if (operationsControl != null)
                {
                    return operationsControl._x__x__x__x_xxxx___xx__x;
                }

                return null;
            }
        }

        /// <summary>
        /// Handles the selection of an operation in the operations control.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void OnOperationSelected(object sender, _x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x e)
        {
            // The operation is selected in the list by its id with false, and listeners are told
            // afterwards.
            operationsControl.__x__x_x_xxx___x_xx_xx(
                e._xxxx_x_x_xxxx_x_x_x_xx, false);

            // This does nothing when no one is subscribed.
            __xx_xx___xxxxx_xxxxx__?.Invoke(this, e);
        }

        /// <summary>
        /// Gets a copy of our operations.
        /// </summary>
        /// <returns>The operations.</returns>
        public List<_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x> _xxxxxxx_x_x_x_x_______()
        {
            // When there is no operations control, callers get a new empty list instead of null.
            if (operationsControl != null)
            {
                return operationsControl._xxxxxxx_x_x_x_x_______();
            }

            return new List<_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x>();
        }

        /// <summary>
        /// Decodes a string with the given key.
        /// </summary>
        /// <returns>The decoded string.</returns>
        /// <param name="value">The encoded string.</param>
        /// <param name="key">The key.</param>
        private static string Decode(string value, string key)
        {
            // The key needs at least four characters, and their char codes are added up and cut to
            // 16 bits as one char.
            var x = (char)(key[0] + key[1] + key[2] + key[3]);
            var data = value.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                // The % 255 is applied before the XOR, so each mask is in 0..254. For example, a
                // sum of 100 at index 2 gives (100 + 14) % 255 = 114, which is XORed with that
                // char.
                data[i] = (char) (data[i] ^ (x + i * 7) % 255);
            }

            return new string(data);
        }

        /// <summary>
        /// Selects the given operation.
        /// </summary>
        /// <param name="_xx__x______x___xxxxxxx_">The operation.</param>
        public void _x__xx_xxx_xx_xx____x_x_(_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x _xx__x______x___xxxxxxx_)
        {
            // This selects by id like OnOperationSelected, but it passes true and raises no event.
            operationsControl.__x__x_x_xxx___x_xx_xx(_xx__x______x___xxxxxxx_._xxxx_x_x_xxxx_x_x_x_xx, true);
        }

        /// <summary>
        /// Selects the operation and tells the listeners.
        /// </summary>
        /// <param name="operation">The operation.</param>
        private void RaiseOperationSelected(_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x operation)
        {
            // The sender is null because the call comes from a footer option and not from the
            // control.
            OnOperationSelected(null, operation);
        }

        /// <summary>
        /// Shows the view.
        /// </summary>
        void BuildView()
        {
            // Horizontal scrolling is turned off, so the list only ever scrolls vertically.
            scrollView = new __x_____xx_x__xxxxxx_x_x
            {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Automatic,
                BorderVisible = false,
                CanGetFocus = false
            };

            scrollView.ExpandVertical = true;

            if (____xx_______xx____xxxxx)
            {
                // The one-unit margin around the scroll view lets the Border background of the
                // surrounding vbox show as a thin frame.
                scrollView.Margin = 1;
                
                var vbox = new VBox
                {
                    BackgroundColor = _x_x_____x____xx___xx_.Border,
                    Spacing = 0
                };

                var hbox = new HBox
                {
                    Margin = 1,
                    MarginBottom = 0,
                    HeightRequest = 39,
                    BackgroundColor = _x_x_____x____xx___xx_._xxx___x_x_xxxxx_x_xx_xx,
                    Spacing = 0
                };

                // The ribbon is given the public filter-reload method, so changing its filter
                // rebuilds the list through ReloadOperations.
                filterRibbon = new _xxxx_xx_xxx_xxxx__xxxx(
                    __xxxxxx____x_x_____x__, __________xxx_xxxxxx__x)
                    {
                        Margin = 9
                    };

                hbox.PackStart(filterRibbon, true);

                // The header buttons are packed after the ribbon and do not expand, so the ribbon
                // takes up the rest of the 39-unit row.
                foreach (var headerOption in _xxx___x_xx_x______x__x())
                {
                    hbox.PackStart(headerOption, false, WidgetPlacement.Center, (WidgetPlacement)4);
                }

                vbox.PackStart(hbox);

                vbox.PackStart(scrollView, true, true);
                vbox.ExpandVertical = true;

                rootWidget = vbox;
            }
            else
            {
                // Without a header the scroll view is the only child, and filterRibbon stays null.
                rootWidget = scrollView;
            }


            // UpdateLayout later places this single child over the whole of Bounds.
            AddChild(rootWidget);
        }

        /// <summary>
        /// Reloads the operations.
        /// </summary>
        private void LoadOperations(HashSet<Guid> filter = null)
        {
            // Create the list of affected operations.
            var context = new _x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_(
                                           Guid.Empty, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x
                                           ._xxx_x___x_x__xxxx_xx_.__x_x__x________x_xxxxxx,
                                           _x___x__xx_x_xxx_xxxxx_.__xx__xx__x_x_xxx_x_xxx_.All);

            // Fill in the operations.
            var operations = __xxxxxx____x_x_____x__._xxxxxxx___x_xxxx___xxxx();

            // Duplicates are removed on every load, before the filter is applied, so duplicates
            // that the filter would hide are still removed.
            operations =
                RemoveDuplicateAttachments(operations);

            // Only operations whose ____xxx_x___x___xxxxxxxx.Id is in the set are kept, and an
            // empty set keeps none.
            if (filter != null)
            {
                operations = operations
                    .Where(operation =>
                        filter.Contains(operation.____xxx_x___x___xxxxxxxx.Id))
                    .ToList();
            }

            int rowHeight;
            // A new control is built on every non-empty load, and the old one is simply replaced
            // as the scroll view's content.
            if (operations.Count > 0)
            {
                operationsControl = new _xx___xxx_xx_xxxx_x_x_x_(
                    null,
                    false,
                    context, 
                    operations,
                    true,
                    showFilterRibbon,
                    true,
                    this);
                // Clicks in the control go through OnOperationSelected, which re-selects by id and
                // then passes the event on.
                operationsControl._xxx__xxx____xx__xxxx += OnOperationSelected;
                
                operationsControl.ExpandVertical = true;
                
                // This is the control's own height value, which is used below to size the view.
                rowHeight = operationsControl._x_x____x_x__x__xxxx__x;
                // When the control raises this event, ___x_x__xxx__xxxx_xxx is called with null.
                operationsControl._x_xxxxxx__xxx_x__x__xx += delegate
                {
                    __x_xxxxxxxx___x_x_xx_xx.___x_x__xxx__xxxx_xxx(null);
                };

                // The control's event is passed on as this view's scrolled event, with null event
                // args.
                operationsControl.__xx___x__xxx_xx__xxx_xx += delegate
                {
                    ____x__xxx___xx_xx___xxx?.Invoke(this, null);
                };
                scrollView.Content = operationsControl;
            }
            else
            {
                // The empty case still uses a fixed row height so that the height cap below gives
                // a definite value.
                rowHeight = emptyHeight;
                // Only an unfiltered empty history shows the "no operations" view; an empty result
                // from a filter shows a blank label instead.
                if (filter == null)
                {
                    // If no operations set up the "no operations" setting.
                    if (emptyView == null)
                    {
                    	// The empty widget and its view come back together from one call, with the
                    	// view returned through the out parameter.
                    	emptyWidget = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.
                    		________x_xx_x_x_x___x__(
                            Ixlerio._xxx___x_____x__xx__x__x.NotActive, 
                            true, 
                            out emptyView);

                        _x_xxxx_xx_xxxx___x_x_xx._x_x____xxx__x_____xxx__(emptyView.____x_x_xxx__xxxx_xx_xx_);

                        emptyView.____x_x_xxx__xxxx_xx_xx_.___xxxxx__x__x__x_xx__xx(
                            10, 10, 15, 5);
                        
                        emptyView.____x_x_xxx__xxxx_xx_xx_._x___x_x___x__x___x___();
                        
                        emptyView.____x_x_xxx__xxxx_xx_xx_
                            ._x___x_xx_xxxx_x_xxxx__x = 90;
                        
                        var text = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.
                            GetText(Decode("éÉÌÚÄí\u008F¼¨«\u009F\u00A0\u0095\u0089hn~oq", "\u0001¡Ô)6\u0086Î5·"), 0, false);
                        emptyView.____x_x_xxx__xxxx_xx_xx_._x_x__x_xxx___x____xxxx.
                        	__xx_x_xx__xxxxx__x_x_x(
                                emptyView.____x_x_xxx__xxxx_xx_xx_._x_x__x_xxx___x____xxxx.
                                    _xxx__x__xxx_x__xx___xx, text);

                        emptyWidget.Margin = 1;
                        
                        emptyView.__xx_x_x__xxxxxxxx_xxx += OnEmptyViewLinkClicked;
                    }

                    // The cached widget is reused every time the unfiltered history becomes empty
                    // again.
                    scrollView.Content = emptyWidget;
                }
                else
                {
                    // A new empty label is created on each filtered load that finds nothing.
                    scrollView.Content = new Label();
                }
            }

            // The requested height is 40 + rowHeight + 2, capped at maxHeight. For example,
            // rowHeight 35 gives 77, and with maxHeight 60 the request becomes 60.
            if (maxHeight > 0)
            {
                // Determine how high we want the view to be. 40 is the min height.
                var height = 40 + rowHeight + 2;

                // Set the height so we can scroll.
                HeightRequest = Math.Min(height, maxHeight);
            }
        }

        /// <summary>
        /// Handles a link click in the "no operations" view.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void OnEmptyViewLinkClicked(object sender, Ixlerio._x____x_x_xx_xxxx__xxxx._xx__x_xxxxxx_x_x_ e)
        {
            _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.OpenUrl(e.___xxxxxxxxx__x_x_xx_x__);
            // After the URL is opened, the event args flag is set to true.
            e._xxx_x_____x_x_xxxxx_x_x = true;
        }

        /// <summary>
        /// Removes the duplicate attachment operations and deletes them.
        /// </summary>
        /// <returns>The operations without duplicate attachments.</returns>
        /// <param name="operations">The operations.</param>
        private List<_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x> RemoveDuplicateAttachments(
            List<_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x> operations)
        {
            var result = new List<_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x>();
            var duplicates = new List<_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x>();
            var keys = new HashSet<string>();

            // The first attachment-data operation for each key is kept and every later one is
            // counted as a duplicate, and all other kinds are kept unchanged. For example, for
            // A(key k), B(non-attachment) and C(key k), the result is A, B and the duplicate is C.
            foreach (var operation in operations)
            {
                if (operation._x__xx___xxx_xxx_x_xxxx != WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.AttachmentData)
                {
                    result.Add(operation);
                    continue;
                }

                // A HashSet accepts one null entry, so a null key is treated like any other key.
                var key = operation._x____x___x_x___xxxxxx;
                if (keys.Contains(key))
                {
                    duplicates.Add(operation);
                    continue;
                }

                keys.Add(key);

                result.Add(operation);
                continue;
            }

            // Logging and removal only happen when at least one duplicate was found.
            if (duplicates.Count > 0)
            {
                logger.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x.
                    _x___xx_x_x_x_xx__xxxxxx(Decode("ø¶º½±¼\u0087\u0099\u0091ÛVX]k?@BAU&i99~'\u001E\u0012\u0013ïÊàî³\u0084ù×Ô¯±§»»Ã", "\u0099\t¿ZèÙ\u0017Ý@\\")
                        + $"{duplicates.Count}" + Decode("", "")), 238);

                // Delete the duplicates.
                foreach (var duplicate in duplicates)
                {
                    // Each duplicate's id is passed to the view model with false, in the order
                    // they were found.
                    __xxxxxx____x_x_____x__.____x_xxxx___x_xx_xxxxxx(duplicate._xxxx_x_x_xxxx_x_x_x_xx, false);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the header.
        /// </summary>
        /// <returns>The header.</returns>
        public static List<___xxxx_____x__x_____x> _xxx___x_xx_x______x__x()
        {
            // The first header button's click handler passes a fixed value to a method on the same
            // type that supplies the view model.
            var headers = new List<___xxxx_____x__x_____x>
            {
                CreateOption(Decode("WbtZmGDZ\u0015\u0006,#<*\n\u001C]3ìéèóî\u008AÿÝÖ¬¥¯§òµ\u0083\u0094\u008F.UksnFYYzM'$:(.\0\u0003\u0003Põâô", "5Á\u0092yü!§Yçv"), Decode("\t),:$M>\u001E\u0017\u0013äìæµðÌÖÅÛ¶¤", "Ò9z¹!Sé\u001C"), delegate (object sender, EventArgs e)
                {
                    _xx_____xx_xxxx_xx__xxx_._____x__x___x__xxxx_x__._xxxx___xx___xxx_xx_x_xx(_xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__);
                }, ""),
            };

            // The variable is declared before it is assigned so that the click handler can capture
            // the option it belongs to; the handler only runs after the assignment, so it sees the
            // option and not null.
            ___xxxx_____x__x_____x lastOption = null;
            lastOption = CreateOption(Decode("", ""), Decode("r,+?/p1\u0003\u001C\u0016ãéý¸ÎÌÄÅú¯ª£´²\u0087\u0099", ""), delegate (object sender, EventArgs e)
            {
            	// The clicked option itself is passed here.
            	__x_xxxxxxxx___x_x_xx_xx.__xx___x____x__xx_xxxx(lastOption);
            }, "");
            headers.Add(lastOption);

            return headers;
        }

        /// <summary>
        /// Builds the footer.
        /// </summary>
        /// <returns>The footer.</returns>
        /// <param name="______xx_xxx_xxxx_____xx">The operation.</param>
        /// <param name="_x__xxx_xxx__x_x___xxxxx">The view showing the operation.</param>
        /// <param name="__xx_xxxxxxxx_x_xx__x_">True to add the extra options.</param>
        public static List<___xxxx_____x__x_____x> _x____x___xxxxx_xxx_xxxx(_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x ______xx_xxx_xxxx_____xx, _x____xx_x__xxx____xxx__ _x__xxx_xxx__x_x___xxxxx, bool __xx_xxxxxxxx_x_xx__x_)
        {
            var footers = new List<___xxxx_____x__x_____x>();
            // The two extra options are added only when asked for; the last two options are always
            // added.
            if (__xx_xxxxxxxx_x_xx__x_)
            {
                footers.Add(CreateOption(Decode("ÛþøæÙÓÐ®é\u008A°¯\u0088\u009E\u009E\u0088.Nct{FY\u001FzJ29;5\u0011G1\u0013\u001AÄÿÐòÈÄË\u0098Íª¬", "\u009C9Éï]Z¦=7%"), Decode("", "p\u0012±-©Mý|¾î\u009Fû"), delegate (object sender, EventArgs e)
                {
                    // The view may be null, and in that case the operation is not selected and
                    // only the message is sent.
                    _x__xxx_xxx__x_x___xxxxx?.RaiseOperationSelected(______xx_xxx_xxxx_____xx);
                    __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x._xxx_x_____xxxx___xxxxx>()
                        .___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
                }, ""));

                // The tooltip argument is a null-conditional chain, so it can be null, and
                // string.Format in CreateOption then puts an empty string there.
                footers.Add(CreateOption(Decode("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÒÏÈ×ÒÍë\u008E¦®\u0095\u0087\u0081\u0085ÓDhwNNiLBT+%\u001B-\u0005\n@\u0005\u0012ä", "\u000C»8$\u0018I\u007FÛ"), Decode("1\u0011äâìµöÆßÛÜ¤¾ý\u009B\u0085\u008C»\u0099¼fxzuOa[SP", "¸ì\u0013¿HÅo¥¤4"), delegate (object sender, EventArgs e)
                    {
                    _x__xxx_xxx__x_x___xxxxx?.RaiseOperationSelected(______xx_xxx_xxxx_____xx);
                    __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x._x__x_xx___x_x_x_xxxx_x_>()
                        .___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
                },
                    WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x.
                        __x_x_xxxxx____x__xxxx_x._xxxxxxxxx_xxxx_xx___xx_?.__x_xx_x__x_x_xx__x___x));
            }

            // Each footer handler selects the operation in the given view first, then sends the
            // message for its own type.
            footers.Add(CreateOption(Decode("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¼\u0091elwj\u000EiAAY0d\u001F7+\u0003\u001EZ4òìþÞðçÞÜÍ²\u00AD½ø\u00AD\u008A\u008C", ""), Decode("ÏãöôÚ\u0087äØÑ©®²¨Ï§\u009F\u0093\u0093", "«vJ\u001A\u000C\u0086&ê_:9u"), delegate (object sender, EventArgs e)
            {
                _x__xxx_xxx__x_x___xxxxx?.RaiseOperationSelected(______xx_xxx_xxxx_____xx);
                __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x.__x_____x_x__x_x___x_x_x>()
                    .___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
            }, ""));

            // The same self-capture pattern as in the header is used, so the handler can pass its
            // own option to ___x_x__xxx__xxxx_xxx.
            ___xxxx_____x__x_____x lastOption = null;
            lastOption = CreateOption(Decode("²\u0085\u0091¹qkxv1bHGP6& y\u0017\u0008\r\u0014\u001Fò¦ÍãéÐÄÜÊî\u0086\u00AD¡µ\u008C\u0084ß\u0088n`", ""), Decode("Û÷ÂÈÖ\u009Bè¬¥½º¾\u0094Ã§\u0093l}RwrKLZ_1", "wéÔ\\H\u0007"), delegate (object sender, EventArgs e)
            {
                _x__xxx_xxx__x_x___xxxxx?.RaiseOperationSelected(______xx_xxx_xxxx_____xx);
                __x_xxxxxxxx___x_x_xx_xx.___x_x__xxx__xxxx_xxx(lastOption);
            }, "");
            footers.Add(lastOption);

            return footers;
        }

        /// <summary>
        /// Creates a filter option.
        /// </summary>
        /// <returns>The filter option.</returns>
        /// <param name="image">The image of the option.</param>
        /// <param name="tooltipKey">The key of the tooltip text.</param>
        /// <param name="clicked">The click handler.</param>
        /// <param name="tooltipArgument">The argument of the tooltip text.</param>
        private static ___xxxx_____x__x_____x CreateOption(string image, string tooltipKey, EventHandler<EventArgs> clicked, string tooltipArgument = "")
        {
            // Each option is 24 by 24, and its tooltip is the localized text for the key with the
            // argument put into its {0} placeholder.
            var option = new ___xxxx_____x__x_____x(image, null)
            {
                WidthRequest = 24,
                HeightRequest = 24,
                TooltipText = string.Format(_x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.
                    GetText(tooltipKey, 0, false), tooltipArgument),  
            };
            // The handler is attached after the initializer, so creating the option never runs it.
            option._______xx__xx__x_____x_x += clicked;

            return option;
        }

        /// <summary>
        /// Reloads the operations with the given filter.
        /// </summary>
        /// <param name="_x_xx_x____x_____x">The ids of the operations to show, or null for all.</param>
        public void __________xxx_xxxxxx__x(HashSet<Guid> _x_xx_x____x_____x)
        {
            // A null set shows all operations, and otherwise only the listed ids are shown.
            ReloadOperations(_x_xx_x____x_____x);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The history-updated handler is not detached here; OnHistoryUpdated removes it once
            // isDisposed is true.
            WelreLio._x_x___xxx_xx___xxx__x_._xx_____x__xx____x__x__._x_x__x________xxxxx_xx_ -= OnSelectionMessage;

            if (emptyView != null)
            {
                emptyView.__xx_x_x__xxxxxxxx_xxx -= OnEmptyViewLinkClicked;
            }

            // This flag has to be set here so that the next history update unsubscribes the
            // handler.
            isDisposed = true;
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles the history updated message.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="group">The group of operations.</param>
        private void OnHistoryUpdated(object sender, WelreLio.___x__xx_xxx__x__xx_xx_.____xx___________xxx_xx_._x_____x___xxx_____xx__x group)
        {
            // Attachments are only matched while both static flags are false and a control exists.
            if (!___x_xx__x____xx_xxx_x_x._x_x__x_____x__xx__x_xx &&
                !___x_xx__x____xx_xxx_x_x._x_xx__xxx__x____x__x___ &&
                operationsControl != null)
            {
                // Select is lazy, so the attachment list is read again each time the Where below
                // is evaluated.
                var attachmentOperations = operationsControl._x__x__x__x_xxxx___xx__x.Select(
                    attachment =>
                        attachment._xxx__x_x__x_x___x_____);

                foreach (var operation in group._xxxx_xxx_xxxx_xxx_)
                {
                    // Only Unreplay operations whose _xx_xxx___xx___x__xxxx_ flag is false have
                    // their matching attachment removed.
                    if (operation._xx_x___xx__xx__xx_x___ == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__x_____x_x_xx_xx.
                        Unreplay && !operation._xx_xxx___xx___x__xxxx_)
                    {
                        // Immediately remove the matching attachment.
                        var match = attachmentOperations.Where(
                            candidate =>
                                candidate.____xxx_x___x___xxxxxxxx.Location == operation.
                            __xxxx_xxx_xx____x__ && candidate.____xxx_x___x___xxxxxxxx.Type ==
                            WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.AttachmentData).FirstOrDefault();
                        // When no attachment has that location and type, the operation is skipped.
                        if (match != null)
                        {
                            __xxxxxx____x_x_____x__.____x_xxxx___x_xx_xxxxxx(match._xxxx_x_x_xxxx_x_x_x_xx, true);
                        }
                    }
                }
            }

            // This check runs after the work above, so one last update is still handled after
            // disposal.
            if (isDisposed)
            {
                WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx._x__xx________xx___x__xx -= OnHistoryUpdated;
            }
        }

        /// <summary>
        /// Reloads the operations.
        /// </summary>
        void ReloadOperations(HashSet<Guid> filter = null)
        {
            // With no control there is no selection to keep, so a plain load is enough.
            if (operationsControl == null)
            {
                LoadOperations(filter);
                return;
            }
            
            // Grab which are selected.
            var selected = operationsControl._x___xxx_x___x_xxxx_x_xx();

            // Rebuild them.
            LoadOperations(filter);

            // Restore the selections.
            operationsControl.__x__x_x_xxx___x_xx_xx(selected, false);

            // Did we still have the same selected?
            var reselected = operationsControl._x___xxx_x___x_xxxx_x_xx();
            // Only the counts are compared. For example, if one operation was selected and the
            // filter now hides it, reselected is empty and listeners get null; if a different one
            // of the same count were selected, no event is raised.
            if (reselected.Count != selected.Count && __xx_xx___xxxxx_xxxxx__ != null)
            {
                // Tell our client our selection changed.
                if (reselected.Count == 0)
                {
                    // Null tells listeners that nothing is selected any more.
                    __xx_xx___xxxxx_xxxxx__.Invoke(this, null);
                }
                else
                {
                    // Convert the new to the old.
                    var operation =
                        operationsControl.___xxx_xx_x_x__x__xxxxx(reselected[0]);

                    // More than 1 impossible since we didn't change the selections.
                    __xx_xx___xxxxx_xxxxx__.Invoke(this, operation);
                }
            }
        }

        /// <summary>
        /// Handles a selection message and reloads the operations when it concerns this view.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="message">The selection message.</param>
        private void OnSelectionMessage(object sender, WelreLio._x_x___xxx_xx___xxx__x_._x________xxx_____x_x_x_ message)
        {
            // Messages are ignored when there is no view model or when the message is for a
            // different graph id.
            if (__xxxxxx____x_x_____x__ == null ||
                 message._xxx_xxxx_____xx_xx_xxx_.__xxxx_xxx__xxx___x___x !=
                    __xxxxxx____x_x_____x__._xxx____xx_x___xx_x__xx_)
            {
                return;
            }

            // This location is built from the view model and is checked against the message's
            // location list below.
            var location = new WelreLio._x_x___xxx_xx___xxx__x_._____x_xx__x___x____(__xxxxxx____x_x_____x__.___x_xx_____xx_xx_xxxx_, false);

            // Make sure there's a selection showing and it has this, since the message may come from another operation history that has no relevance here.
            if ((message._xxx_xxxx_____xx_xx_xxx_.____xxxxx_x______xx != null && message._xxx_xxxx_____xx_xx_xxx_.____xxxxx_x______xx.Count > 0) ||
                (message._xxx_xxxx_____xx_xx_xxx_._xxxx_x_x__xx_x___xxxx != null && message._xxx_xxxx_____xx_xx_xxx_._xxxx_x_x__xx_x___xxxx.Contains(location)))
            {
                // The reload runs on the UI thread; the filter lookup is awaited there before the
                // list is rebuilt.
                Application.Invoke(
                    async delegate
                    {
                        HashSet<Guid> filter = null;
                        // Only a non-empty ribbon text is turned into a filter; no ribbon or empty
                        // text reloads everything.
                        if (!string.IsNullOrEmpty(filterRibbon?._xxx_x_xx_xx____xx____x))
                        {
                            filter =
                            	await __xxxxxx____x_x_____x__._x___xx__x__xxx___x__x(
                                    filterRibbon._xxx_x_xx_xx____xx____x);
                        }

                        // The current selection is kept across this reload, as ReloadOperations
                        // does.
                        ReloadOperations(filter);
                    }, true);
            }
        }

        /// <summary>
        /// Tell the attachments the page update is complete (caller will call Update
        /// LayoutEntireWidget later).
        /// </summary>
        public void ______xx__xxx___x_____x()
        {
            // This does nothing until a non-empty load has created the control.
            operationsControl?._x_x____x_xxxx_xxx_x__x();
        }

        /// <summary>
        /// Called when attached view's Bounds or Widget attachment changes.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            // Every bounds change lays out the root widget again.
            UpdateLayout();
        }

        /// <summary>
        /// Updates the layout entire widget.
        /// </summary>
        void UpdateLayout()
        {
            // rootWidget is placed over the whole of this canvas's Bounds.
            XwtWidgetHelper.__x___xxx___xxxxx__(this, rootWidget, Bounds);
        }
    }
}
