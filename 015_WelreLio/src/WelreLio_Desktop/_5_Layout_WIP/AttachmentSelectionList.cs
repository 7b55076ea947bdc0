/*
 * Shows a thought's attachments as a vertical canvas of fixed-height item controls, one per
 * attachment of a supported type, and handles their selection, activation, context menus and
 * drag-and-drop reordering. The constructor wires a drag-drop handler whose events move a drop bar
 * and ask the project access to reorder, then builds the item controls, whose press and release
 * events come back into AttachmentControlPressed and AttachmentControlReleased. A press records
 * whether a plain single click is pending, and the matching release then raises activation and, in
 * multi-select mode, applies plain, Command/Control and Shift click selection using shared index
 * fields. The input handlers and keyboard-style navigation end with RaiseSelectionChangedIfNeeded,
 * which compares against the last notified selection so SelectionChanged fires only when the set
 * of selected ids really changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

using WelreLioCore.Model;
using ValviDex.Misc;

namespace WelreLio_Desktop._5_Layout_WIP
{
    /// <summary>
    /// Gui interface to select a list of attachments, optionally being multi select.
    /// </summary>
    public class AttachmentSelectionList : Canvas, AttachmentSelectionInfoProvider
    {
        /// <summary>
        /// Event triggered when an attachment has been left-clicked by a single user action.
        /// </summary>
        public EventHandler<AttachmentInfo> AttachmentActivated;

        /// <summary>
        /// Event triggered when a context menu has been requested on an attachment.
        /// </summary>
        public EventHandler<AttachmentInfo> AttachmentContextMenuRequested;

        /// <summary>
        /// Event triggered when a context menu has been requested on the list background.
        /// </summary>
        public EventHandler<Thought> ThoughtContextMenuRequested;

        /// <summary>
        /// Event triggered when an attachment has been double-click by a single user action.
        /// </summary>
        public EventHandler<AttachmentInfo> AttachmentDoubleClicked;

        /// <summary>
        /// Event raised when the selection has been modified.
        /// </summary>
        public EventHandler SelectionChanged;

        /// <summary>
        /// Used to reorder attachments when a drop lands on this list.
        /// </summary>
        private IProjectAccess _projectAccess;
        /// <summary>
        /// Thought passed to ThoughtContextMenuRequested when the list background is right-clicked.
        /// </summary>
        private Thought _thought;
        /// <summary>
        /// Attachments as given to the constructor; this includes any types that BuildItemControls
        /// skips, so its count drives AttachmentCount, TotalHeight and the requested height.
        /// </summary>
        private List<AttachmentInfo> _attachments;
        /// <summary>
        /// Selected ids as of the last SelectionChanged notification, used as the baseline for
        /// detecting the next change.
        /// </summary>
        private List<Guid> _lastSelectedAttachmentIds;
        private bool _displayIdsAsCaptions;
        private bool _multiSelect;
        private bool _editAttachments;
        /// <summary>
        /// Created in the constructor with this list, the project access and the thought; its
        /// DragOver, DragLeave and DragDrop events drive the drop bar and the reordering.
        /// </summary>
        private AttachmentSelectionDragDropHandler _dragDropHandler;
        /// <summary>
        /// Set by DragLeave and cleared by DragOver, so a leave followed within 50 ms by another
        /// over does not hide the drop bar.
        /// </summary>
        private bool _dragLeavePending;
        /// <summary>
        /// True between the press and release of a plain (non-context) single click; the release
        /// handler only does activation and click selection when it is set.
        /// </summary>
        private bool _singleClickPending;
        private AttachmentSelectionListCaptionControl _captionControl;

        /// <summary>
        /// Event raised when an item control reports the end of a drag of its attachment.
        /// </summary>
        public EventHandler<AttachmentInfo> AttachmentDragFinished;

        /// <summary>
        /// The item controls displayed by the list.
        /// </summary>
        public List<AttachmentSelectionInfoControl> ItemControls { get; private set; }

        /// <summary>
        /// Total height of all the items.
        /// </summary>
        public int TotalHeight
        {
            // For example, 5 attachments at the default 36 pixels give 180.
            get { return ItemHeightRequest * AttachmentCount; }
        }

        /// <summary>
        /// Number of attachments given to the list.
        /// </summary>
        public int AttachmentCount
        {
            get { return _attachments.Count; }
        }

        /// <summary>
        /// Control indexes of the current Shift range plus any Command/Control toggled items; a
        /// Command/Control click on an index already in this list deselects it.
        /// </summary>
        private List<int> _shiftSelectableControlIndexes = new List<int>();
        /// <summary>
        /// Command on Mac, Control elsewhere; holding it adds to or toggles the selection instead
        /// of replacing it.
        /// </summary>
        private ModifierKeys _selectionModifier = PlatformInfo.IsMac ? ModifierKeys.Command : ModifierKeys.Control;
        private ModifierKeys _shiftSelectionModifier = ModifierKeys.Shift;
        /// <summary>
        /// Index of the last control that ended up selected after a click, or -1 before any; it
        /// seeds the Shift anchor.
        /// </summary>
        private int _lastSelectedControlIndex = -1;
        /// <summary>
        /// Anchor for Shift ranges: set by Command/Control clicks, reset to -1 by plain clicks and
        /// by a selection reset, and left unchanged by Shift clicks so repeated Shift clicks extend
        /// from the same anchor.
        /// </summary>
        private int _lastShiftClickedControlIndex = -1;
        /// <summary>
        /// Row boundary where OnDraw draws the drop bar; -1 hides it and a value equal to the item
        /// count draws it below the last item.
        /// </summary>
        private int _selectBarIndex = -1;

        /// <summary>
        /// Height of one item row.
        /// </summary>
        public int ItemHeightRequest { get; private set; } = 36;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="projectAccess">project access</param>
        /// <param name="selectFirst">select the first attachment once built</param>
        /// <param name="thought">thought owning the attachments</param>
        /// <param name="attachments">initial list of info to display</param>
        /// <param name="displayIdsAsCaptions">display replacing captions by ids</param>
        /// <param name="multiSelect">multi select flag</param>
        /// <param name="editAttachments">edit attachments enabled</param>
        /// <param name="captionControl">caption control given to the item controls</param>
        public AttachmentSelectionList(IProjectAccess projectAccess, bool selectFirst, Thought thought,
            List<AttachmentInfo> attachments, bool displayIdsAsCaptions, bool multiSelect, bool editAttachments, AttachmentSelectionListCaptionControl captionControl)
        {
            _projectAccess = projectAccess;
            _captionControl = captionControl;
            _thought = thought;

            _attachments = attachments;

            _displayIdsAsCaptions = displayIdsAsCaptions;
            _multiSelect = multiSelect;
            _editAttachments = editAttachments;
            _lastSelectedAttachmentIds = new List<Guid>();

            // The handler gets the edit flag so reordering by drag follows the same setting as the
            // item controls.
            _dragDropHandler = new AttachmentSelectionDragDropHandler(this, projectAccess, thought);
            _dragDropHandler.EditAttachmentsEnabled = editAttachments;
            _dragDropHandler.DragOver += (sender, args) =>
            {
                // Over an item, the bar goes to the insertion boundary and each control whose
                // attachment is being dragged is marked; elsewhere on the list, the bar goes after
                // the last item.
                if (args.IsOverAttachment)
                {
                    _selectBarIndex = GetDropIndex(args.Position);
                    foreach (AttachmentSelectionInfoControl control in ItemControls)
                    {
                        if (args.Attachments.Contains(control.AttachmentInfo))
                        {
                            control.IsDragged = true;
                        }
                    }
                }
                else
                {
                    _selectBarIndex = ItemControls.Count;
                }
                QueueDraw();
                // Cancels a pending DragLeave so moving between item controls does not make the
                // bar flicker.
                _dragLeavePending = false;
            };
            _dragDropHandler.DragLeave += (sender, args) =>
            {
                _dragLeavePending = true;
                // The clear is delayed 50 ms and skipped if a DragOver arrived in the meantime.
                TimeoutHelper.Invoke(50, () =>
                {
                    if (_dragLeavePending)
                    {
                        ClearDropIndicator();
                    }
                    return false;
                });
            };
            _dragDropHandler.DragDrop += (sender, args) =>
            {
                // Drops carrying no attachments are left unhandled and move nothing.
                if (args.Attachments != null)
                {
                    int dropIndex = GetDropIndex(args.Position);
                    // The reorder goes through the project access; this list does not rearrange
                    // its own controls here.
                    MoveAttachmentsTo(dropIndex, args.Attachments);
                    args.Handled = true;
                }
            };

            // Runs last, after the drag handler exists, so the item controls can refer to a fully
            // set up list.
            BuildItemControls(selectFirst);
        }

        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="disposing">disposing flag</param>
        protected override void Dispose(bool disposing)
        {
            // The hint tied to this widget is dismissed on the application thread before the base
            // class disposes it.
            Application.ExecuteOnApplicationThread(() =>
            {
                HintsManager.DismissHint(this);
            }, true);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hides the drop indicator and the drag state of the item controls.
        /// </summary>
        private void ClearDropIndicator()
        {
            // Hides the bar and clears the dragged marks on every item; used by DragLeave and when
            // an item reports its drag has finished.
            _selectBarIndex = -1;
            foreach (AttachmentSelectionInfoControl control in ItemControls)
            {
                control.IsDragged = false;
            }
            QueueDraw();
        }

        /// <summary>
        /// Bounds changed handler to reset transform each control depending this control's height.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            // Resize each item control according my size.
            Rectangle bounds = Bounds;
            // Each child keeps this canvas's X and width, gets a height of ItemHeightRequest, and
            // is stacked by its position in ItemControls, e.g. the third child gets Y = 2 * 36 =
            // 72.
            int index = 0;
            bounds.Height = ItemHeightRequest;
            foreach (AttachmentSelectionInfoControl child in ItemControls)
            {
                bounds.Y = index * ItemHeightRequest;
                SetChildBounds(child, bounds);
                index++;
            }
        }

        /// <summary>
        /// Gets the index where dropped attachments would be inserted for the given position.
        /// </summary>
        /// <param name="position">drop position</param>
        /// <returns>insertion index</returns>
        private int GetDropIndex(Point position)
        {
            // The result is the control's index when the point is in its upper half and the next
            // index when in its lower half; with no hit it ends at the item count. With 36-pixel
            // rows, Y = 50 falls in row 1 (36 to 72, center 54) and gives 1, while Y = 60 gives 2.
            int index = 0;
            foreach (AttachmentSelectionInfoControl control in ItemControls)
            {
                Rectangle controlBounds = WidgetHelper.Instance.GetBounds(control);
                if (controlBounds.Contains(position))
                {
                    if (position.Y > controlBounds.Center.Y)
                    {
                        index++;
                    }
                    break;
                }
                index++;
            }
            return index;
        }

        /// <summary>
        /// Moves the given attachments to the given index.
        /// </summary>
        private void MoveAttachmentsTo(int index, List<AttachmentInfo> attachments)
        {
            // The index is the boundary from GetDropIndex, in the range 0 to the item count.
            _projectAccess.MoveAttachments(index, attachments);
        }

        /// <summary>
        /// Button pressed handler of an item control.
        /// </summary>
        public void AttachmentControlPressed(AttachmentSelectionInfoControl control, AttachmentInfo attachmentInfo, ButtonEventArgs e)
        {
            // Marked handled so the canvas-level press handler in BuildItemControls does not clear
            // the selection.
            e.Handled = true;
            bool contextClick = PointerHelper.IsContextMenuButton(e);
            // A context click on an unselected item first makes it the sole selection, or adds it
            // when a selection modifier is held in multi-select mode, so the menu acts on it; a
            // context click on a selected item keeps the current selection.
            if (contextClick && !control.Selected)
            {
                SelectAttachmentsAndOptionallySetScroll(control.AttachmentInfo.Id, false);
            }
            // The double-click event fires on the second press, independently of the single-click
            // handling.
            if (e.MultiplePress == 2 && AttachmentDoubleClicked != null)
            {
                AttachmentDoubleClicked(this, attachmentInfo);
            }
            // Only a plain first press arms the release handler; a double press or context click
            // leaves it false.
            _singleClickPending = !contextClick && e.MultiplePress == 1;
            RaiseSelectionChangedIfNeeded();
        }

        /// <summary>
        /// Unselect all attachments
        /// </summary>
        public void UnSelectAll()
        {
            // Changes only the controls' flags; callers raise SelectionChanged themselves if
            // needed.
            foreach (AttachmentSelectionInfoControl control in ItemControls)
            {
                control.Selected = false;
            }
        }

        /// <summary>
        /// Selects the given attachment and optionally scrolls to it.
        /// </summary>
        /// <param name="attachmentId">attachment id</param>
        /// <param name="setScroll">scroll to make the selection visible</param>
        public void SelectAttachmentsAndOptionallySetScroll(Guid attachmentId, bool setScroll)
        {
            // Wraps the id in a one-element list and uses the list overload, so modifier handling
            // and scrolling behave the same.
            List<Guid> attachments = new List<Guid>();
            attachments.Add(attachmentId);
            SelectAttachmentsAndOptionallySetScroll(attachments, setScroll);
        }

        /// <summary>
        /// Selects the given attachments and optionally scrolls to them.
        /// </summary>
        /// <param name="attachmentIds">list of attachment ids to select</param>
        /// <param name="setScroll">scroll to make the selection visible</param>
        public void SelectAttachmentsAndOptionallySetScroll(List<Guid> attachmentIds, bool setScroll)
        {
            // reset current selection if needed
            if (!_multiSelect || !(Keyboard.CurrentModifiers.HasFlag(_selectionModifier) ||
                                       Keyboard.CurrentModifiers.HasFlag(_shiftSelectionModifier)))
            {
                UnSelectAll();
                _shiftSelectableControlIndexes.Clear();
                _lastShiftClickedControlIndex = -1;
            }

            // Select the controls
            int minIndex = 0;
            // Despite their names, minIndex and maxIndex hold pixel offsets: the top of the
            // highest and the bottom of the lowest selected control, e.g. rows 3 and 5 at 36
            // pixels give 108 and 216.
            int maxIndex = 0;
            int nbSelected = 0;
            foreach (AttachmentSelectionInfoControl control in ItemControls)
            {
                // Ids not shown in this list are ignored; an empty list just leaves the selection
                // as the reset above left it.
                if (attachmentIds.Contains(control.AttachmentInfo.Id))
                {
                    control.Selected = true;

                    int height = (int)control.HeightRequest;
                    int minPixelPosition = height * ItemControls.IndexOf(control);
                    int maxPixelPosition = minPixelPosition + height;

                    if (nbSelected == 0)
                    {
                        minIndex = minPixelPosition;
                        maxIndex = maxPixelPosition;
                    }
                    else
                    {
                        if (minPixelPosition < minIndex)
                        {
                            minIndex = minPixelPosition;
                        }

                        if (maxPixelPosition > maxIndex)
                        {
                            maxIndex = maxPixelPosition;
                        }
                    }

                    nbSelected++;
                }
            }

            // Set scroll
            if (setScroll)
            {
                // Make sure the selected attachment are displayed in the parent scroll view.
                ScrollView scrollView = Parent as ScrollView;
                if (scrollView != null)
                {
                    // Scrolling applies only when the parent is a ScrollView, and only to the
                    // vertical axis.
                    var minVisibleArea = (int)scrollView.VisibleRect.Top;
                    var maxVisibleArea = (int)scrollView.VisibleRect.Bottom;
                    // Scrolls so the top of the selection is at the top of the view.
                    if (minIndex < minVisibleArea)
                    {
                        scrollView.ScrollToPoint(new Point(0, minIndex));
                    }
                    // Scrolls so the bottom of the selection meets the bottom of the view; with a
                    // visible range 0 to 150 and a bottom of 216 it scrolls to 66. When both
                    // checks hold, this later scroll is the one applied.
                    if (maxIndex > maxVisibleArea)
                    {
                        scrollView.ScrollToPoint(new Point(0, maxIndex - maxVisibleArea + minVisibleArea));
                    }
                }
            }
        }

        /// <summary>
        /// Selects the next attachment ( not build as a perform, just de select the found attachment and select the next one.
        /// </summary>
        public void SelectNextAttachment()
        {
            // The loop keeps the item that follows a selected one, ending with the item after the
            // last selected item that has a successor. With nothing selected, or only the last
            // item selected, only the first item is picked, so in a 3-item list with item 2
            // selected the choice wraps to item 0.
            AttachmentSelectionInfoControl atachmentToSelect = null;
            bool select = true;
            foreach (AttachmentSelectionInfoControl control in ItemControls)
            {
                if (select)
                {
                    atachmentToSelect = control;
                }
                select = control.Selected;
            }
            if (atachmentToSelect != null)
            {
                // Goes through the same selection path as clicks, so holding a selection modifier
                // in multi-select mode adds to the selection instead of moving it.
                SelectAttachmentsAndOptionallySetScroll(atachmentToSelect.AttachmentInfo.Id, true);
                RaiseSelectionChangedIfNeeded();
            }
        }

        /// <summary>
        /// Selects the previous attachment ( not build as a perform, just de select the found attachment and select the previous one.
        /// </summary>
        public void SelectPreviousAttachment()
        {
            AttachmentSelectionInfoControl atachmentToSelect = null;
            AttachmentSelectionInfoControl lastControl = null;
            foreach (AttachmentSelectionInfoControl control in ItemControls)
            {
                // Keeps the item before the last selected item that has a predecessor.
                if (control.Selected && lastControl != null)
                {
                    atachmentToSelect = lastControl;
                }
                lastControl = control;
            }
            // With nothing selected or only the first item selected, the choice wraps to the last
            // item.
            if (atachmentToSelect == null)
            {
                atachmentToSelect = lastControl;
            }
            if (atachmentToSelect != null)
            {
                SelectAttachmentsAndOptionallySetScroll(atachmentToSelect.AttachmentInfo.Id, true);
                RaiseSelectionChangedIfNeeded();
            }
        }

        /// <summary>
        /// Activates the last selected attachment.
        /// </summary>
        public void ActivateSelectedAttachment()
        {
            // With several items selected, the last selected one in list order is activated.
            AttachmentSelectionInfoControl attachmentControl = null;
            foreach (AttachmentSelectionInfoControl control in ItemControls)
            {
                if (control.Selected)
                {
                    attachmentControl = control;
                }
            }
            if (AttachmentActivated != null && attachmentControl != null)
            {
                AttachmentActivated(this, attachmentControl.AttachmentInfo);
            }
        }

        /// <summary>
        /// Button released handler of an item control.
        /// </summary>
        public void AttachmentControlReleased(AttachmentSelectionInfoControl control, AttachmentInfo attachmentInfo, ButtonEventArgs e)
        {
            e.Handled = true;
            // Context-menu releases only raise the attachment menu event; the selection was
            // already adjusted on press.
            if (PointerHelper.IsContextMenuButton(e))
            {
                if (AttachmentContextMenuRequested != null)
                {
                    AttachmentContextMenuRequested(this, attachmentInfo);
                }
            }
            else if (_singleClickPending)
            {
                // Activation is skipped while a selection modifier is held, so extending a
                // selection does not open items; outside multi-select mode activation is the only
                // thing a left click does here, and the selection is not changed.
                if (AttachmentActivated != null && !Keyboard.CurrentModifiers.HasFlag(_selectionModifier) &&
                    !Keyboard.CurrentModifiers.HasFlag(_shiftSelectionModifier))
                {
                    AttachmentActivated(this, attachmentInfo);
                }

                if (_multiSelect)
                {
                    int controlIndex = ItemControls.FindIndex(c => c == control);
                    if (Keyboard.CurrentModifiers.HasFlag(_shiftSelectionModifier))
                    {
                        // The Shift anchor falls back to the last selected control, then to the
                        // first item.
                        if (_lastShiftClickedControlIndex == -1)
                        {
                            _lastShiftClickedControlIndex = _lastSelectedControlIndex;
                            if (_lastShiftClickedControlIndex == -1)
                            {
                                _lastShiftClickedControlIndex = 0;
                            }
                        }

                        List<Guid> rangeIds = new List<Guid>();
                        // The range is built from the anchor to the clicked index inclusive in
                        // either direction: anchor 2 and a click on 5 give 2, 3, 4, 5, while a
                        // click on 0 gives 2, 1, 0.
                        if (controlIndex < _lastShiftClickedControlIndex)
                        {
                            for (int i = _lastShiftClickedControlIndex; i >= controlIndex; i--)
                            {
                                rangeIds.Add(ItemControls[i].AttachmentInfo.Id);
                            }
                        }
                        else
                        {
                            for (int i = _lastShiftClickedControlIndex; i <= controlIndex; i++)
                            {
                                rangeIds.Add(ItemControls[i].AttachmentInfo.Id);
                            }
                        }

                        // The range replaces the previous selection even though Shift is held, and
                        // its indexes become the new toggle set.
                        UnSelectAll();
                        _shiftSelectableControlIndexes.Clear();
                        SelectAttachmentsAndOptionallySetScroll(rangeIds, false);
                        foreach (Guid id in rangeIds)
                        {
                            AttachmentSelectionInfoControl rangeControl = ItemControls.FirstOrDefault(c => c.AttachmentInfo.Id == id);
                            _shiftSelectableControlIndexes.Add(ItemControls.IndexOf(rangeControl));
                        }
                    }
                    else if (!Keyboard.CurrentModifiers.HasFlag(_selectionModifier))
                    {
                        // A plain click in multi-select mode drops any previous selection and
                        // range state.
                        UnSelectAll();
                        _shiftSelectableControlIndexes.Clear();
                        _lastShiftClickedControlIndex = -1;
                    }

                    if (Keyboard.CurrentModifiers.HasFlag(_selectionModifier))
                    {
                        // Puts the previously selected item into the toggle set when it is still
                        // selected, so that after a plain click the first Command/Control click
                        // keeps it and a later Command/Control click on it can deselect it.
                        if (!_shiftSelectableControlIndexes.Contains(_lastSelectedControlIndex) &&
                            ItemControls.ElementAtOrDefault(_lastSelectedControlIndex) != null &&
                            ItemControls[_lastSelectedControlIndex].Selected)
                        {
                            _shiftSelectableControlIndexes.Add(_lastSelectedControlIndex);
                        }

                        // Command/Control toggles: a tracked item is deselected directly,
                        // otherwise it is added and the whole set is selected again with the
                        // modifier held, which keeps the existing selection.
                        if (_shiftSelectableControlIndexes.Contains(controlIndex))
                        {
                            control.Selected = false;
                            _shiftSelectableControlIndexes.Remove(controlIndex);
                        }
                        else
                        {
                            _shiftSelectableControlIndexes.Add(controlIndex);
                            SelectAttachmentsAndOptionallySetScroll(GetAttachmentIds(_shiftSelectableControlIndexes), false);
                        }
                        // A later Shift click will range from this item.
                        _lastShiftClickedControlIndex = controlIndex;
                    }
                    else
                    {
                        // For Shift clicks this still selects the clicked item and scrolls to it;
                        // for plain clicks it selects it after the reset above.
                        if (!_shiftSelectableControlIndexes.Contains(controlIndex))
                            _shiftSelectableControlIndexes.Add(controlIndex);
                        SelectAttachmentsAndOptionallySetScroll(attachmentInfo.Id, true);
                    }

                    // A toggled-off item does not become the last selected index.
                    if (control.Selected)
                    {
                        _lastSelectedControlIndex = controlIndex;
                    }
                }

                // Focus goes back to the active brain view after a left click.
                ApplicationState.Instance?.ActiveBrainView?.FocusView();
            }
            RaiseSelectionChangedIfNeeded();
        }

        /// <summary>
        /// Gets the attachment ids of the controls at the given indexes.
        /// </summary>
        /// <returns>list of attachment ids</returns>
        private List<Guid> GetAttachmentIds(List<int> controlIndexes)
        {
            // Each index must be within ItemControls; the ids come out in the same order as the
            // indexes.
            List<Guid> attachmentIds = new List<Guid>();
            foreach (int controlIndex in controlIndexes)
            {
                attachmentIds.Add(ItemControls[controlIndex].AttachmentInfo.Id);
            }

            return attachmentIds;
        }

        /// <summary>
        /// Method to forge the attachment item controls.
        /// </summary>
        private void BuildItemControls(bool selectFirst)
        {
            ItemControls = new List<AttachmentSelectionInfoControl>();

            // Clicking the canvas background clears the selection
            this.ButtonPressed += (sender, e1) =>
            {
                if (!e1.Handled)
                {
                    e1.Handled = true;
                    UnSelectAll();
                    RaiseSelectionChangedIfNeeded();
                }
            };

            int index = 0;
            foreach (AttachmentInfo attachmentInfo in _attachments)
            {
                // Only these five attachment types get a control; others are skipped, and the
                // index passed to each control counts only the controls created.
                if (attachmentInfo.Type == AttachmentType.ETC_LINKATTACHMENT || attachmentInfo.Type == AttachmentType.ETC_LOCALFILEATTACHMENT || attachmentInfo.Type == AttachmentType.ETC_NOTEATTACHMENT || attachmentInfo.Type == AttachmentType.ETC_SVGATTACHMENT || attachmentInfo.Type == AttachmentType.ETC_THOUGHTATTACHMENT)
                {
                    AttachmentSelectionInfoControl itemControl = new AttachmentSelectionInfoControl(attachmentInfo, _displayIdsAsCaptions, ItemHeightRequest, index++, _editAttachments, this, _captionControl);
                    // When an item's drag ends, the drop bar is removed and the end is forwarded
                    // through AttachmentDragFinished.
                    itemControl.DragFinished += (sender, args) =>
                    {
                        ClearDropIndicator();
                        AttachmentDragFinished?.Invoke(sender, args.AttachmentInfo);
                    };
                    AddChild(itemControl);
                    ItemControls.Add(itemControl);
                    itemControl.ButtonPressed += (sender, e) =>
                    {
                        this.AttachmentControlPressed(itemControl, itemControl.AttachmentInfo, e);
                    };
                    itemControl.ButtonReleased += (sender, e) =>
                    {
                        AttachmentControlReleased(itemControl, itemControl.AttachmentInfo, e);
                    };
                }
            }

            // Context menu request on the list background
            this.ButtonReleased += (sender, e) =>
            {
                // IsFromSource limits this to releases on the canvas itself rather than on an item
                // control.
                if (PointerHelper.IsContextMenuButton(e) && e.IsFromSource && ThoughtContextMenuRequested != null)
                {
                    ThoughtContextMenuRequested(this, _thought);
                }
            };

            // The requested and minimum heights count every given attachment, including skipped
            // types.
            MinHeight = HeightRequest = _attachments.Count * ItemHeightRequest;
            BackgroundColor = ThemeColors.AttachmentListBackground;

            // If requested, init focus.
            if (selectFirst)
            {
                AttachmentSelectionInfoControl first = ItemControls.FirstOrDefault();
                if (first != null)
                {
                    // The first item is selected and scrolled into view without raising
                    // SelectionChanged, so the first later check compares against an empty
                    // baseline.
                    SelectAttachmentsAndOptionallySetScroll(first.AttachmentInfo.Id, true);
                }
            }
        }

        /// <summary>
        /// On draw event handler to draw the select bar when needed.
        /// </summary>
        /// <param name="ctx">drawing context</param>
        /// <param name="r">rectangle</param>
        protected override void OnDraw(Context ctx, Rectangle r)
        {
            // The bar is a 2-pixel line across the full width at the row boundary, e.g. index 2
            // with 36-pixel rows draws at Y = 72, between the second and third items.
            if (_selectBarIndex >= 0)
            {
                ctx.SetLineWidth(2);
                ctx.SetColor(ThemeColors.DropIndicator);
                ctx.MoveTo(0, _selectBarIndex * ItemHeightRequest);
                ctx.LineTo(Bounds.Width, _selectBarIndex * ItemHeightRequest);
                ctx.Stroke();
            }
        }

        internal List<Guid> GetSelectedControlIds()
        {
            // Ids are returned in list order.
            var res = new List<Guid>();
            foreach (var ctrl in ItemControls)
            {
                if (ctrl.Selected)
                {
                    res.Add(ctrl.AttachmentInfo.Id);
                }
            }
            return res;
        }

        public List<AttachmentInfo> GetSelectedAttachments()
        {
            var res = new List<AttachmentInfo>();
            foreach (var ctrl in ItemControls)
            {
                if (ctrl.Selected)
                {
                    res.Add(ctrl.AttachmentInfo);
                }
            }
            return res;
        }

        /// <summary>
        /// Searches only the displayed controls; an id with no control returns null.
        /// </summary>
        public AttachmentInfo GetAttachmentInfo(Guid attachmentId)
        {
            foreach (var ctrl in ItemControls)
            {
                if (ctrl.AttachmentInfo.Id == attachmentId)
                {
                    return ctrl.AttachmentInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Raises the selection changed event when the selection differs from the last notified one.
        /// </summary>
        private void RaiseSelectionChangedIfNeeded()
        {
            // Order is ignored: going from selected ids {A, B} to {B, A} raises nothing, while {A}
            // to {A, C} raises once and makes {A, C} the new baseline.
            List<Guid> previousSelected = GetSelectedControlIds();
            List<Guid> added = previousSelected.Except(_lastSelectedAttachmentIds).ToList();
            List<Guid> removed = _lastSelectedAttachmentIds.Except(previousSelected).ToList();
            if (added.Any() || removed.Any())
            {
                _lastSelectedAttachmentIds = previousSelected;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Tells whether the given attachments differ from the displayed ones, refreshing the state of the matching ones.
        /// </summary>
        internal bool HasDifferentAttachments(List<AttachmentInfo> attachments)
        {
            // The count is compared with the displayed controls, which exclude skipped attachment
            // types.
            if (ItemControls.Count != attachments.Count)
            {
                return true;
            }

            int index = 0;
            foreach (AttachmentSelectionInfoControl control in ItemControls)
            {
                // Each control whose id matches by position has its state refreshed from the new
                // info; on the first mismatch it returns true, leaving the earlier controls
                // already refreshed.
                if (control.AttachmentInfo.Id == attachments[index].Id)
                {
                    control.ResetAttachmentStateInfos(attachments[index]);
                }
                else
                {
                    return true;
                }
                index++;
            }
            return false;
        }
    }
}
