/*
 * Defines the selection-related commands, each an Action subclass whose CanRun gates availability
 * from focus, selection size or how it was triggered, and whose RunImpl hands the real work to the
 * ThoughtManager, the main window or the current window. Most read the shared selection through
 * CurrentWindow.ThoughtIdSelection, so their results depend on what the current window holds when
 * they are asked. The unlink command also exposes a static Unlink that removes the links between
 * the cross-hair thought and a given set of ids.
 */
using System.Linq;
using WelreLio.Data;
using WelreLio.Logic;
using Xwt;

namespace WelreLio.Desktop.Actions
{
    [Description("Selection.RememberSelection")]
    public class RememberSelection : Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            if (SelectionIsInFocus == true)
            {
                // True only when no selected thought lacks a ForgottenDateTime, so every selected
                // thought must already be forgotten; an empty selection also counts zero and
                // passes.
                var ret = ThoughtManager.GetThoughtDictionary(CurrentWindow.ThoughtIdSelection.ToList(), true).Thoughts.Where(tfp => tfp.ForgottenDateTime.HasValue == false).Count() == 0;
                return ret;
            }

            return false;
        }

        public override bool IsContextActionEnabled(IEnumerable<object> _dataItems)
        {
            // The context menu enables this entry under exactly the same conditions as running it.
            return CanRun(_dataItems);
        }


        public override string GetLabel(IEnumerable<object> _dataItems)
        {
            var count = CurrentWindow.ThoughtIdSelection.Count;
            // A single selection puts that thought's name into the label, while larger counts use
            // the count-specific label with the number filled in.
            if (count == 1)
            {
                var th = ThoughtManager.ThoughtCache.GetThoughts(CurrentWindow.ThoughtIdSelection.ToList(), true).ElementAt(0);

                return Util.TranslateFormat(Label, th.Name);
            }

            return Util.TranslateFormat(GetLabelForCount(count, null), count.ToString());
        }

        public override string GetLabelWithoutNumber(IEnumerable<object> dataItems)
        {
            var count = CurrentWindow.ThoughtIdSelection.Count;
            // Counts of zero and one share the singular label.
            if (count <= 1)
            {
                return Util.TranslateFormat(Label, 1, false);
            }

            return Util.TranslateFormat(GetLabelForCount(count, null), 1, count.ToString());
        }


        protected override void RunImpl(IEnumerable<object> dataItems)
        {

            // The forget dialog opens only if the delete preparation succeeds; otherwise nothing
            // happens.
            if (ThoughtManager.PrepareForDelete(false))
            {
                ThoughtManager.NewForgetSelectionDialog(CurrentWindow.ThoughtIdSelection.ToList());
            }

        }
    }

    [Description("Selection.AddSearchResultsToSelection")]
    public class AddSearchResultsToSelection : Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            // Both search actions are offered only from a keyboard shortcut while the search
            // instance is visible.
            return TriggeredByKeyboardShortcut == true && MainWindow.IsSearchInstanceVisible == true;
        }

        protected override void RunImpl(IEnumerable<object> dataItems)
        {
            // The exclude flag is set before DisplayOnlyResults is called, so the results shown
            // reflect the new option; true here removes the results, false in the sibling action
            // adds them.
            MainWindow.SetSearchOptionExcludeResults(false);
            MainWindow.SearchWindow.DisplayOnlyResults();
        }
    }

    [Description("Selection.RemoveSearchResultsFromSelection")]
    public class RemoveSearchResultsFromSelection : Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            return TriggeredByKeyboardShortcut == true && MainWindow.IsSearchInstanceVisible == true;
        }

        protected override void RunImpl(IEnumerable<object> dataItems)
        {
            MainWindow.SetSearchOptionExcludeResults(true);
            MainWindow.SearchWindow.DisplayOnlyResults();
        }
    }

    [Description("Selection.SelectPathBetween")]
    public class SelectPathBetween : Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            // A path needs exactly two endpoints, so one or three selected thoughts disable the
            // action.
            return GraphIsInFocus == true && CurrentWindow.ThoughtIdSelection.Count == 2;
        }

        protected override void RunImpl(IEnumerable<object> dataItems)
        {
            ThoughtManager.AddPath();
        }
    }

    [Description("Selection.SelectRelated")]
    public class SelectRelated : Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            return GraphIsInFocus == true;
        }

        protected override void RunImpl(IEnumerable<object> dataItems)
        {
            SmartBlobManager smartBlobManager = new SmartBlobManager(ThoughtManager);

            // The subgraph is added only when the current blob text equals the translated
            // related-operation text; any other blob makes the action do nothing. Depth and every
            // include option come from SmartBlobManager's static related settings, centred on the
            // active thought.
            if (smartBlobManager.GetBlob(ParentWindow) == Util.TranslateFormat(WelreLioLang.FILTERBY_OPERATION_RELATED, 0, false))
                ThoughtManager.AddSubGraphWithPath(ThoughtManager.ActiveThought.Id, SmartBlobManager.RelatedDepth, SmartBlobManager.RelatedIncludeParents, SmartBlobManager.RelatedIncludeChildren, SmartBlobManager.RelatedIncludeJumps, SmartBlobManager.RelatedIncludeSiblings, SmartBlobManager.RelatedIncludeForgotten, SmartBlobManager.RelatedSelectResults, SmartBlobManager.RelatedExpandFirstLevel, SmartBlobManager.RelatedKeepExisting);
        }
    }

    [Description("Selection.ShowCommonChildren")]
    public class ShowCommonChildren : Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            return GraphIsInFocus == true && CurrentWindow.ThoughtIdSelection.Count > 0;
        }

        protected override void RunImpl(IEnumerable<object> dataItems)
        {
            var mouseLocation = Xwt.Desktop.MouseLocation;
            // A 300-pixel-wide, zero-height strip centred horizontally on the mouse, e.g. a mouse
            // at (500, 200) gives a strip from X 350 to 650 at Y 200, used to place the helper
            // window.
            var mouseAreaRect = new Rectangle(mouseLocation.X - 150, mouseLocation.Y, 300, 0);
            new ShowCommonChildrenHelperWindow(MainWindow, mouseAreaRect, ParentWindow, ThoughtManager);
        }
    }

    [Description("Selection.ToggleSelection")]
    public class ToggleSelection : Actions.Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            return TriggeredByCrossHairKeyboardShortcut;
        }

        public override string GetLabel(IEnumerable<object> dataItems)
        {
            // The unselect wording appears only when the cross-hair object is already in the
            // selection; every other case shows the select wording.
            if (TriggeredByCrossHairKeyboardShortcut && IsSelected(CurrentWindow.CrossHairPointedObject.Id))
            {
                return Util.TranslateFormat(WelreLioLang.ACTION_SELECTION_TOGGLE_SELECTION_UNSELECT, 0, false);
            }
            else
            {
                return Util.TranslateFormat(WelreLioLang.ACTION_SELECTION_TOGGLE_SELECTION_SELECT, 0, false);
            }
        }

        protected override void RunImpl(IEnumerable<object> dataItems)
        {
            ToggleSelect(CurrentWindow.CrossHairPointedObject.Id);
        }

        private void ToggleSelect(Guid id)
        {
            // CurrentWindow.ToggleSelect takes a list, so the single cross-hair id is wrapped in
            // one.
            List<Guid> ids = new List<Guid>();
            ids.Add(id);

            CurrentWindow.ToggleSelect(ids, false, true);
        }

        bool IsSelected(Guid id)
        {
            return CurrentWindow.ThoughtIdSelection.Contains(id);
        }
    }

    [Description("Selection.UnlinkSelection")]
    public class UnlinkSelection : Actions.Action
    {
        public override bool CanRun(IEnumerable<object> dataItems)
        {
            // Requires all three conditions: the selection has focus, the cross-hair shortcut
            // triggered it, and a thought is in focus.
            return SelectionIsInFocus == true && TriggeredByCrossHairKeyboardShortcut && ThoughtIsInFocus;
        }

        protected override void RunImpl(IEnumerable<object> dataItems)
        {
            // Checked again here because RunImpl can be reached without going through CanRun.
            if (SelectionIsInFocus == false)
                return;

            Unlink(CurrentWindow.ThoughtIdSelection);
        }

        public static void Unlink(IReadOnlyList<Guid> pIds)
        {
            Thought pointedTh = CurrentWindow.CrossHairPointedThought;
            // Only links in the pointed thought's own subgraph are examined, so links elsewhere in
            // the graph are never touched.
            var subGraph = ThoughtManager.GetSubGraphDictionary(pointedTh.Id).Data;


            List<Guid> linksToDelete = new List<Guid>();

            foreach (Vector item in subGraph.Vectors)
            {
                // A link matches whichever end holds the pointed thought, as long as its other end
                // is one of the given ids; a link to a thought outside pIds stays.
                if ((item.ThoughtIdA == pointedTh.Id && pIds.Contains(item.ThoughtIdB)) || (item.ThoughtIdB == pointedTh.Id && pIds.Contains(item.ThoughtIdA)))
                {
                    linksToDelete.Add(item.Id);
                }
            }

            // With no matching links, the permission check and the delete preparation are skipped
            // entirely.
            if (linksToDelete.Count > 0)
            {
                // Either refusal returns before anything is deleted, so the links are removed all
                // together or not at all.
                if (!ThoughtManager.CanDeleteThoughtOrLink(pointedTh.Id))
                    return;

                if (!ThoughtManager.PrepareForDelete(false))
                    return;

                ThoughtManager.DeleteLinksFromGraph(linksToDelete);
            }
        }
    }
}
