/*
 * Shows a list of thoughts as fixed-height rows on an Xwt canvas and handles their selection,
 * clicks and drag-and-drop. The constructor wires a drop handler, then BuildItems creates one
 * child item for each thought of a supported kind and routes each item's press and release to
 * OnItemButtonPressed and OnItemButtonReleased. Selection lives in each item's selected flag.
 * _selectedIndexes, _anchorIndex and _lastClickedIndex track modifier clicks. SelectItems only
 * changes flags, so callers then call RaiseSelectionChangedIfNeeded, which compares the result
 * with _lastSelectedIds. Drag events set _dropLineIndex, which OnDraw draws as a line between
 * rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class ThoughtListCanvas : Xwt.Canvas, AttachmentSelectionInfoProvider
    {
        #region events
        /// <summary>
        /// Item events carry the thought of the item involved, ListContextMenuRequested carries the
        /// list's source, and SelectionChanged carries no data.
        /// </summary>
        public EventHandler<_x__xx_x_x_xx_x_x____xxx> ItemClicked;
        public EventHandler<_x__xx_x_x_xx_x_x____xxx> ItemContextMenuRequested;
        public EventHandler<__x__x_xxx_x_x_xx__x___x> ListContextMenuRequested;
        public EventHandler<_x__xx_x_x_xx_x_x____xxx> ItemDoubleClicked;
        public EventHandler SelectionChanged;
        public EventHandler<_x__xx_x_x_xx_x_x____xxx> ItemActionRequested;
        #endregion

        #region private fields
        private _xx__x_xx__xxxx_xxx___x_ _context;
        private __x__x_xxx_x_x_xx__x___x _source;
        private List<_x__xx_x_x_xx_x_x____xxx> _thoughts;
        /// <summary>
        /// Selection ids reported by the last SelectionChanged, used by
        /// RaiseSelectionChangedIfNeeded to skip raising when nothing changed.
        /// </summary>
        private List<Guid> _lastSelectedIds;
        private bool _showDetails;
        private bool _allowMultiSelect;
        private bool _allowDragDrop;
        private bool _extraOption;
        private _x__xx____xxxx______x_ _dropHandler;
        private bool _dragLeavePending;
        /// <summary>
        /// Set on a single left press and read on release, so a click is only handled as a click
        /// when press and release come as a pair.
        /// </summary>
        private bool _singleClickPending;
        private _xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx _displayMode;
        /// <summary>
        /// Row indexes chosen by modifier clicks; rebuilt after a range click and toggled by
        /// multi-select clicks.
        /// </summary>
        private List<int> _selectedIndexes = new List<int>();
        /// <summary>
        /// Index of the last row left-clicked that ended up selected; -1 until then. It seeds the
        /// anchor of a range selection.
        /// </summary>
        private int _lastClickedIndex = -1;
        /// <summary>
        /// Fixed end of a range selection; -1 means none, and it is reset whenever a plain click
        /// replaces the selection.
        /// </summary>
        private int _anchorIndex = -1;
        /// <summary>
        /// Row boundary where the drop line is drawn; -1 means no line, and Items.Count means the
        /// bottom edge.
        /// </summary>
        private int _dropLineIndex = -1;
        #endregion

        #region properties
        public List<____xxxxx_x_xx__xx_____x> Items { get; private set; }
        /// <summary>
        /// Rows are laid out at multiples of this height, so row 3 starts at 108.
        /// </summary>
        public int ItemHeight { get; private set; } = 36;
        /// <summary>
        /// Counts every thought passed in, not only those that got an item.
        /// </summary>
        public int TotalHeight { get { return ItemHeight * ItemCount; } }
        public int ItemCount { get { return _thoughts.Count; } }
        #endregion

        #region constructor
        public ThoughtListCanvas(_xx__x_xx__xxxx_xxx___x_ context, bool selectFirst, __x__x_xxx_x_x_xx__x___x source, List<_x__xx_x_x_xx_x_x____xxx> thoughts, bool showDetails, bool allowMultiSelect, bool allowDragDrop, _xx___x__xx_xxxxx_x__x_x._xx_x__xx__x___x_xxxxxx displayMode)
        {
            _context = context;
            _displayMode = displayMode;
            _source = source;
            _thoughts = thoughts;
            _showDetails = showDetails;
            _allowMultiSelect = allowMultiSelect;
            _allowDragDrop = allowDragDrop;
            _extraOption = _extraOption;
            _lastSelectedIds = new List<Guid>();

            // The handler receives allowDragDrop, and its three events below drive the drop line
            // and the drop itself.
            _dropHandler = new _x__xx____xxxx______x_(this, context, source);
            _dropHandler._x_x_x_xx_x_xx____xxx__x = allowDragDrop;
            _dropHandler._xxxx_xxx_xxxxxx_xx_xx += (object sender, __xx___xx_x_xx__x____x__ e) => {
                // While a drag is over the list, the line goes to the boundary nearest the pointer
                // and the items being dragged get their drag flag set. Otherwise the line goes to
                // the bottom edge.
                if (e.____xx__x___xxx_x_x__)
                {
                    _dropLineIndex = GetDropIndex(e._xxx___xxxx_x__x_x_xx__x);
                    foreach (____xxxxx_x_xx__xx_____x item in Items)
                    {
                        if (e._x_xxxxxxx_xx_xxxxxx__x_.Contains(item.___x____x__x____x_x_x___))
                        {
                            item.____x_xx__xx_x_____xxxx = true;
                        }
                    }
                }
                else
                {
                    _dropLineIndex = Items.Count;
                }
                QueueDraw();
                // Clearing the pending flag cancels any leave check scheduled by the handler
                // below, so a drag that moves from one row to the next keeps its highlight.
                _dragLeavePending = false;
                return;
            };
            _dropHandler.____x____xxxx_xx__x_xx_x += (object sender, __xx___xx_x_xx__x____x__ e) =>
            {
                // Leave is not acted on at once: a deferred callback is scheduled with 50, and it
                // only clears the highlight if no drag-over event has reset the flag before it
                // runs. The callback returns false.
                _dragLeavePending = true;
                _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(50, () => {
                    if (_dragLeavePending)
                    {
                        ClearDropHighlight();
                    }
                    return false;
                });
                return;
            };
            _dropHandler.____xxx____xx_xxxxx__x += (object sender, __xx___xx_x_xx__x____x__ e) => {
                // The drop is only accepted, and marked as handled, when it carries a list of
                // thoughts.
                if (e._x_xxxxxxx_xx_xxxxxx__x_ != null)
                {
                    int index = GetDropIndex(e._xxx___xxxx_x__x_x_xx__x);
                    DropThoughts(index, e._x_xxxxxxx_xx_xxxxxx__x_);
                    e.____x_x_xxxxxx__xx___ = true;
                }
                return;
            };
            BuildItems(selectFirst);
        }
        #endregion

        #region protected

        //Modifier to use
        private ModifierKeys _multiSelectModifier = global::WelreLio.Common.RuntimeOptions.IsWindows ? ModifierKeys.Command : ModifierKeys.Control;

        //Modifier to use
        private ModifierKeys _rangeSelectModifier = ModifierKeys.Shift;

        /// <summary>
        /// Runs a cleanup helper for this canvas on the application thread before the base class
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Application.ExecuteOnApplicationThread(() => {
                __x__x___x_xx_x__xxx__x_.__xxx_x_x_xxxx_x_x__(this);
            }, true);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Resets both parts of the drag feedback, the line and each item's drag flag, and redraws.
        /// </summary>
        private void ClearDropHighlight()
        {
            _dropLineIndex = -1;
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                item.____x_xx__xx_x_____xxxx = false;
            }
            QueueDraw();
        }

        /// <summary>
        /// Gives each child the canvas's X and width, a height of ItemHeight and a Y of index times
        /// ItemHeight, so with height 36 the third item sits at 72.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            var bounds = Bounds;
            int index = 0;
            bounds.Height = ItemHeight;
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                bounds.Y = index * ItemHeight;
                __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, item, bounds);
                index++;
            }
        }

        /// <summary>
        /// Maps a pointer position to a row boundary, using the bounds the platform reports for
        /// each item. Example with height 36: item 2 spans 72 to 108 with centre 90, so Y 80 gives
        /// 2 (above it) and Y 100 gives 3 (below it). A position inside no item gives Items.Count.
        /// </summary>
        private int GetDropIndex(Point position)
        {
            int index = 0;
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                Rectangle itemBounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(item);
                if (itemBounds.Contains(position))
                {
                    if (position.Y <= itemBounds.Center.Y)
                    {
                        break;
                    }
                    index++;
                    break;
                }
                index++;
            }
            return index;
        }

        /// <summary>
        /// Hands the context the insert index and one value taken from each dropped thought. The
        /// context must be the cast type.
        /// </summary>
        private void DropThoughts(int index, List<_x__xx_x_x_xx_x_x____xxx> thoughts)
        {
            ((_x_x___xxxxx_x_x___x_xxx)_context).__xx__xxx_xx_xx_x____x__(index, thoughts.Select(thought => thought._x_xxx___x_x___xx_x_xx__).ToList());
        }

        public void OnItemButtonPressed(____xxxxx_x_xx__xx_____x item, _x__xx_x_x_xx_x_x____xxx thought, ButtonEventArgs args)
        {
            // Marked handled so the canvas-level press handler in BuildItems does not clear the
            // selection.
            args.Handled = true;

            var isRightClick = _x__x_xx__x_x_____xxx_.___xx_x__x______x_xxx(args);
            // A right-click on an unselected row selects it first, so the context menu opened on
            // release applies to that row. A right-click on a selected row keeps a multi-row
            // selection.
            if (isRightClick && !item.___xx_x___xx__x____xxxx_)
            {
                SelectItems(item.___x____x__x____x_x_x___._xx____x__x__x____x__x_, false);
            }

            if (args.MultiplePress == 2 && ItemDoubleClicked != null)
            {
                ItemDoubleClicked(this, thought);
            }

            // Only a single left press arms the release handler's click logic; double presses and
            // right-clicks do not.
            _singleClickPending = !isRightClick && args.MultiplePress == 1;

            RaiseSelectionChangedIfNeeded();
        }

        /// <summary>
        /// Clears only the item flags. _selectedIndexes and the anchor are left as they are, and no
        /// event is raised.
        /// </summary>
        public void ClearSelection()
        {
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                item.___xx_x___xx__x____xxxx_ = false;
            }
        }

        public void SelectItems(Guid id, bool scrollIntoView)
        {
            var ids = new List<Guid>();
            ids.Add(id);
            SelectItems(ids, scrollIntoView);
        }

        /// <summary>
        /// Replaces the selection unless multi-select is on and the multi or range modifier is
        /// held, in which case the given ids are added to it. It never raises SelectionChanged.
        /// </summary>
        public void SelectItems(List<Guid> ids, bool scrollIntoView)
        {
            //if we are multiselecting, do not reset the selected list
            if (!(_allowMultiSelect && (Keyboard.CurrentModifiers.HasFlag(_multiSelectModifier) || Keyboard.CurrentModifiers.HasFlag(_rangeSelectModifier))))
            {
                ClearSelection();
                _selectedIndexes.Clear();
                _anchorIndex = -1;
            }

            // The top and bottom of all matching rows are gathered so they can be scrolled into
            // view together. If no id matches, both stay 0.
            int top = 0;
            int bottom = 0;
            int count = 0;

            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                if (ids.Contains(item.___x____x__x____x_x_x___._xx____x__x__x____x__x_))
                {
                    item.___xx_x___xx__x____xxxx_ = true;

                    //0004935: Scroll to the bottom when pasting inside a right panel
                    var itemHeight = (int)item.HeightRequest;
                    // Position comes from the item's requested height times its list index, not
                    // from its laid-out bounds.
                    int itemTop = itemHeight * Items.IndexOf(item);
                    int itemBottom = itemTop + itemHeight;
                    if (count == 0)
                    {
                        top = itemTop;
                        bottom = itemBottom;
                    }
                    else
                    {
                        if (itemTop < top)
                        {
                            top = itemTop;
                        }
                        if (itemBottom > bottom)
                        {
                            bottom = itemBottom;
                        }
                    }

                    count++;
                }
            }

            if (scrollIntoView)
            {
                var scrollView = Parent as ScrollView;
                if (scrollView != null)
                {
                    int visibleTop = (int)scrollView.VisibleRect.Top;
                    int visibleBottom = (int)scrollView.VisibleRect.Bottom;
                    // If the selection starts above the view, it is scrolled up to the top of the
                    // selection. If the selection ends below the view, it is scrolled so the
                    // bottom of the selection meets the bottom of the view. Example: view 0 to
                    // 200, row at 216 to 252, so it scrolls to 52 and the view becomes 52 to 252.
                    // When both apply, the second scroll wins.
                    if (top < visibleTop)
                    {
                        scrollView.ScrollToPoint(new Point(0, top));
                    }
                    if (bottom > visibleBottom)
                    {
                        scrollView.ScrollToPoint(new Point(0, bottom - visibleBottom + visibleTop));
                    }
                }
            }
        }

        /// <summary>
        /// The target becomes each item that follows a selected one, starting with the first item.
        /// So with A, B, C and B selected it picks C. With nothing selected, or only C selected, it
        /// wraps to A.
        /// </summary>
        public void SelectNext()
        {
            ____xxxxx_x_xx__xx_____x target = null;
            bool takeNext = true;
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                if (takeNext)
                {
                    target = item;
                }
                takeNext = item.___xx_x___xx__x____xxxx_;
            }
            if (target != null)
            {
                SelectItems(target.___x____x__x____x_x_x___._xx____x__x__x____x__x_, true);
                RaiseSelectionChangedIfNeeded();
            }
        }

        /// <summary>
        /// Picks the item before the last selected one that has a predecessor. If there is none,
        /// such as when only the first item or nothing is selected, it wraps to the last item.
        /// </summary>
        public void SelectPrevious()
        {
            ____xxxxx_x_xx__xx_____x target = null;
            ____xxxxx_x_xx__xx_____x previous = null;
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                if (item.___xx_x___xx__x____xxxx_ && previous != null)
                {
                    target = previous;
                }
                previous = item;
            }
            if (target == null)
            {
                target = previous;
            }
            if (target != null)
            {
                SelectItems(target.___x____x__x____x_x_x___._xx____x__x__x____x__x_, true);
                RaiseSelectionChangedIfNeeded();
            }
        }

        /// <summary>
        /// When several rows are selected, the last one in list order is reported.
        /// </summary>
        public void ActivateSelected()
        {
            ____xxxxx_x_xx__xx_____x target = null;
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                if (item.___xx_x___xx__x____xxxx_)
                {
                    target = item;
                }
            }

            if (ItemClicked != null && target != null)
            {
                ItemClicked(this, target.___x____x__x____x_x_x___);
            }

        }

        public void OnItemButtonReleased(____xxxxx_x_xx__xx_____x clickedItem, _x__xx_x_x_xx_x_x____xxx thought, ButtonEventArgs args)
        {
            args.Handled = true;
            var isRightClick = _x__x_xx__x_x_____xxx_.___xx_x__x______x_xxx(args);

            // if has right-clicked an item, we need to display the context menu
            if (isRightClick)
            {
                if (ItemContextMenuRequested != null)
                {
                    ItemContextMenuRequested(this, thought);
                }
            }
            else
            {
                // With multi-select off, a left release only raises ItemClicked and leaves the
                // selection as it is.
                if (_singleClickPending)
                {
                    if (ItemClicked != null && !Keyboard.CurrentModifiers.HasFlag(_multiSelectModifier) && !Keyboard.CurrentModifiers.HasFlag(_rangeSelectModifier)) //fire singleclick event only if we don't multiselect
                    {
                        ItemClicked(this, thought);
                    }

                    if (_allowMultiSelect)
                    {
                        int clickedIndex = Items.FindIndex(item => item == clickedItem);
                        if (Keyboard.CurrentModifiers.HasFlag(_rangeSelectModifier))
                        {
                            // Shift multi selection!
                            if (_anchorIndex == -1)
                            {
                                _anchorIndex = _lastClickedIndex;

                                //could be the case if only shift + key down triggered a selection
                                if (_anchorIndex == -1)
                                {
                                    _anchorIndex = 0;
                                }
                            }

                            var ids = new List<Guid>();

                            // The range includes both ends in either direction: anchor 2 and click
                            // 5 gives rows 2 to 5, while a click on 0 gives rows 2, 1, 0.
                            if (clickedIndex < _anchorIndex)
                            {
                                for (int i = _anchorIndex; i >= clickedIndex; i--)
                                {
                                    ids.Add(Items[i].___x____x__x____x_x_x___._xx____x__x__x____x__x_);
                                }
                            }
                            else
                            {
                                for (int i = _anchorIndex; i <= clickedIndex; i++)
                                {
                                    ids.Add(Items[i].___x____x__x____x_x_x___._xx____x__x__x____x__x_);
                                }
                            }
                            ClearSelection();
                            _selectedIndexes.Clear();
                            SelectItems(ids, false);
                            foreach (Guid id in ids)
                            {
                                var selectedItem = Items.FirstOrDefault(item => item.___x____x__x____x_x_x___._xx____x__x__x____x__x_ == id);
                                _selectedIndexes.Add(Items.IndexOf(selectedItem));
                            }
                        }
                        else if (!Keyboard.CurrentModifiers.HasFlag(_multiSelectModifier))
                        {
                            ClearSelection();
                            _selectedIndexes.Clear();
                            _anchorIndex = -1;
                        }

                        if (Keyboard.CurrentModifiers.HasFlag(_multiSelectModifier))
                        {
                            // CMD or CTRL multi selection!

                            //is first click
                            if (!_selectedIndexes.Contains(_lastClickedIndex) && Items.ElementAtOrDefault(_lastClickedIndex) != null && Items[_lastClickedIndex].___xx_x___xx__x____xxxx_)
                            {
                                _selectedIndexes.Add(_lastClickedIndex);
                            }

                            // A modifier click toggles the row. Deselecting clears only that row's
                            // flag. Selecting re-marks every indexed row, and the held modifier
                            // stops SelectItems from clearing.
                            if (_selectedIndexes.Contains(clickedIndex))
                            {
                                clickedItem.___xx_x___xx__x____xxxx_ = false;
                                _selectedIndexes.Remove(clickedIndex);
                            }
                            else
                            {
                                _selectedIndexes.Add(clickedIndex);
                                SelectItems(GetIdsFromIndexes(_selectedIndexes), false);
                            }
                            // The toggled row becomes the anchor for a later range click.
                            _anchorIndex = clickedIndex;
                        }
                        else
                        {
                            // This branch also runs after a range click, so the clicked row gets
                            // scrolled into view there too.
                            if (!_selectedIndexes.Contains(clickedIndex))
                                _selectedIndexes.Add(clickedIndex);
                            SelectItems(thought._xx____x__x__x____x__x_, true);
                        }

                        // we only want to highlight an item if we left click ourselves on it.
                        if (clickedItem.___xx_x___xx__x____xxxx_)
                        {
                            // A modifier click that deselected the row does not become the last
                            // clicked row.
                            _lastClickedIndex = clickedIndex;
                        }
                    }

                    ______x_xxx____xx__xx_xx.___xx__x___xxxx_______x_?._x___xx_____xxx_x_xx____?.__xx_xx__xxx_x_xxx___x_();
                }
            }

            RaiseSelectionChangedIfNeeded();
        }

        /// <summary>
        /// Every index must be a valid position in Items.
        /// </summary>
        private List<Guid> GetIdsFromIndexes(List<int> indexes)
        {
            var ids = new List<Guid>();
            foreach (int index in indexes)
            {
                ids.Add(Items[index].___x____x__x____x_x_x___._xx____x__x__x____x__x_);
            }
            return ids;
        }

        private void BuildItems(bool selectFirst)
        {
            //build the item list
            Items = new List<____xxxxx_x_xx__xx_____x>();
            // Presses an item has already marked handled are skipped, so only presses on empty
            // space clear the selection.
            ButtonPressed += (object sender, ButtonEventArgs e) => {
                if (!e.Handled)
                {
                    e.Handled = true; //need this because we don't want to trigger the click tree node when the sub item is selected

                    //reset the selection
                    //but nothing else. Not even deselect the list on the parent
                    ClearSelection();
                    RaiseSelectionChangedIfNeeded();
                }
            };
            var index = 0;
            foreach (_x__xx_x_x_xx_x_x____xxx thought in _thoughts)
            {
                ____xxxxx_x_xx__xx_____x item;
                // Only the five listed kinds get an item and a running index. Thoughts of any
                // other kind are left without a row.
                switch (thought._x_xx__xxxxxx_x_xxx_xxx_)
                {
                    case _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.TreeNode:
                    case _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.DNATreeNode:
                    case _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.BTreeNode:
                    case _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.CrossLink:
                    case _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.Thought:
                        item = new ____xxxxx_x_xx__xx_____x(thought, _showDetails, ItemHeight, index++, _allowDragDrop, this, _displayMode);
                        item.________x_x_x______x_xxx += (object sender, ___x__x________xxx____ e) => {
                            // An item action also ends any drag feedback before being passed on to
                            // the list's listeners.
                            ClearDropHighlight();
                            ItemActionRequested?.Invoke(sender, e._x_x_xx___x_x__xx___x_x_); //propagate events from items to the parent list (for search panel for example)
                        };
                        AddChild(item);
                        Items.Add(item);
                        item.ButtonPressed += (object sender, ButtonEventArgs e) => {
                            OnItemButtonPressed(item, item.___x____x__x____x_x_x___, e);
                        };
                        item.ButtonReleased += (object sender, ButtonEventArgs e) => {
                            OnItemButtonReleased(item, item.___x____x__x____x_x_x___, e);
                        };
                        break;
                }
            }

            ButtonReleased += (object sender, ButtonEventArgs e) => {
                // Only a right-click released on the canvas itself, not on an item, asks for the
                // list menu.
                if (_x__x_xx__x_x_____xxx_.___xx_x__x______x_xxx(e) && e.IsFromSource && ListContextMenuRequested != null)
                {
                    ListContextMenuRequested(this, _source);
                }
            };
            // The canvas is sized for every thought, at ItemHeight each.
            MinHeight = HeightRequest = _thoughts.Count * ItemHeight;

            //Set the background
            BackgroundColor = global::WelreLio.ThemeColors.Background;

            if (selectFirst)
            {
                //Select the first node
                var firstItem = Items.FirstOrDefault();
                if (firstItem != null)
                {
                    // This selection does not raise SelectionChanged; _lastSelectedIds is still
                    // empty, so the next check reports it.
                    SelectItems(firstItem.___x____x__x____x_x_x___._xx____x__x__x____x__x_, true);
                }
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            // The line sits at the row boundary, so index 3 draws at Y 108 with height 36, and
            // Items.Count draws along the bottom edge.
            if (_dropLineIndex >= 0)
            {
                ctx.SetLineWidth(2);
                ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__xx_x__x_xx__xx_x_x__x_); // hotlinecolor
                ctx.MoveTo(0, _dropLineIndex * ItemHeight);
                ctx.LineTo(Bounds.Width, _dropLineIndex * ItemHeight);
                ctx.Stroke();
            }
        }

        #endregion


        #region private and internal methods


        /// <summary>
        /// Ids are returned in list order, with an empty list when nothing is selected.
        /// </summary>
        internal List<Guid> GetSelectedIds()
        {
            var selectedIds = new List<Guid>();
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                if (item.___xx_x___xx__x____xxxx_)
                {
                    selectedIds.Add(item.___x____x__x____x_x_x___._xx____x__x__x____x__x_);
                }
            }
            return selectedIds;
        }

        public List<_x__xx_x_x_xx_x_x____xxx> GetSelectedThoughts()
        {
            var selectedThoughts = new List<_x__xx_x_x_xx_x_x____xxx>();
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                if (item.___xx_x___xx__x____xxxx_)
                {
                    selectedThoughts.Add(item.___x____x__x____x_x_x___);
                }
            }
            return selectedThoughts;
        }

        /// <summary>
        /// Linear search over the items; returns null when no item has the id.
        /// </summary>
        public _x__xx_x_x_xx_x_x____xxx FindThought(Guid id)
        {
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                if (item.___x____x__x____x_x_x___._xx____x__x__x____x__x_ == id)
                {
                    return item.___x____x__x____x_x_x___;
                }
            }
            return null;
        }


        /// <summary>
        /// The lists are compared as sets, so a change in order alone does not raise the event.
        /// Example: last {a, b} and now {b, a} gives nothing added or removed.
        /// </summary>
        private void RaiseSelectionChangedIfNeeded()
        {
            // get the selection
            var selectedIds = GetSelectedIds();

            // Compare the selection to the last raised event
            // For performance, we only raise events if something has changed.
            var added = selectedIds.Except(_lastSelectedIds).ToList();
            var removed = _lastSelectedIds.Except(selectedIds).ToList();
            if (added.Any() || removed.Any())
            {
                _lastSelectedIds = selectedIds;
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// A count mismatch means a rebuild. Otherwise the rows are walked in order, and each row
        /// whose id matches gets the new thought object. The first mismatch returns true, leaving
        /// the rows before it already updated.
        /// </summary>
        internal bool NeedsRebuild(List<_x__xx_x_x_xx_x_x____xxx> thoughts)
        {
            //Just because we do not rebuilt the full list each time, will do a fast check if all our ID are still present
            //and in the same order. If not we will rebuilt the list
            if (Items.Count != thoughts.Count)
                return true;

            int index = 0;
            foreach (____xxxxx_x_xx__xx_____x item in Items)
            {
                if (item.___x____x__x____x_x_x___._xx____x__x__x____x__x_ == thoughts[index]._xx____x__x__x____x__x_)
                {
                    item._x__xx_xxxxxxxx_x_xxxxx(thoughts[index]);
                }
                else
                {
                    return true;
                }

                index++;
            }

            return false;
        }

        #endregion
    }
}
