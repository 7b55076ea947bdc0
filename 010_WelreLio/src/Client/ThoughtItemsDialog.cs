/*
 * Commits the dialog's item edits to the parent view and the thought cache. An invalid holder
 * stops everything, and edit mode only revalidates tags and pushes each successful item update to
 * the service. Otherwise the parent's outcomes and properties are adjusted, then related thoughts
 * are reloaded and the layout is refreshed if needed. After that the selection and the active
 * thought are reconciled, link and unlink updates go to the tags box, and the view is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Controls;
using WelreLio.Client.Updates;

namespace WelreLio.Client
{
    public partial class ThoughtItemsDialog
    {
        /// <summary>
        /// Commits the edited items and refreshes the thought views
        /// </summary>
        public void Commit(ThoughtItemsDataHolder dataHolder)
        {
            // A failed validation returns before the parent, the service or the cache is touched.
            if (!dataHolder.Validate()) return;

            // Edit mode returns after the item loop, so none of the association, layout or
            // activation steps below run for it.
            if (dataHolder.IsEdit)
            {
                if (Parent != null)
                {
                    Parent.TagsBox.ValidateTags(dataHolder.BackColor, dataHolder.ItemsWithData);
                    foreach (var item in dataHolder.ItemsWithData)
                    {
                        var itemType = GetItemType(item);
                        // Only a successful update result is forwarded to the service, together
                        // with its notes; a failed item is skipped and the loop goes on.
                        var info = ItemUpdate(item, itemType, false, false, false,
                            GetString("Lfdrm", ""));
                        if (info.IsSuccess()) ThoughtItemsService.Instance.UpdateThoughtItem(__x_x_xxxx_xxx_xx__x_xx, item, itemType, info.Notes);
                    }
                }
                return;
            }

            // The associated ids, leaving out deleted entries and the entry that matches the
            // field; the query runs when the parent enumerates it.
            var otherIds = dataHolder.AssociationItems
                .Where(t => t.ItemId != __x_x_xxxx_xxx_xx__x_xx && !t.IsDeleted)
                .Select(t => t.ItemId);
            Parent?.CreateThoughtItemOutcomes(otherIds, false, true);

            var removedIds = dataHolder.AssociationItems.Where(t => t.IsDeleted).Select(t => t.ItemId);
            Parent?.RemoveThoughtItemOutcomes(removedIds);

            // Properties are rebuilt only when the holder reports a change.
            if (dataHolder.PropertiesChanged) Parent?.CreateProperties(true);

            var activeThought = _xxx_____xx___x_xxx_xx__;
            // Without an active thought the method returns here and skips even the final refresh.
            if (activeThought == null) return;

            // Union drops ids that appear in both sources, so each thought is loaded once.
            var ids = _x_x_xxxxx__x_x_x_xx___.GetThoughtIds().Union(_xxx_x_x_____x__xxx_x_xx.GetIds()).ToList();
            var loaded = LoadThoughts(ids, ShowForgotten);
            ThoughtCache.AddRange(loaded.Thoughts);

            var searchObject = SearchObject;
            // With a search object, only ids it contains are reloaded; without one, every
            // associated id except the active thought is reloaded.
            foreach (var id in dataHolder.AssociationItems.Where(t => t.ItemId != activeThought.Id)
                         .Select(t => t.ItemId).ToArray())
            {
                if (searchObject == null || searchObject.ContainsAny(new[] { id }))
                {
                    try
                    {
                        // A thought that is not found is ignored, so the remaining ids still load.
                        LoadThought(id, false, false);
                    }
                    catch (ThoughtNotFoundException)
                    {
                    }
                }
            }

            var oldRemovedIds = dataHolder.OldAssociationItems.Where(t => t.IsDeleted).Select(t => t.ItemId);
            RemoveItems(oldRemovedIds);

            if (dataHolder.LayoutChanged)
            {
                _xxx_x_____xxxx_x__xx_xx.Layout = _x__xxxx_x__xxx_x_xx___x.Layout;
                RefreshLayout();
            }

            var selectedId = Parent?.SelectedThoughtId;
            if (selectedId.HasValue)
            {
                selectedId = Parent.SelectedThoughtId;
                // The selection falls back to the active thought when the selected id is
                // associated and the action is Forget, or when its association is deleted.
                if (selectedId != activeThought.Id)
                {
                    bool selectedForgotten = dataHolder.AssociationItems.Count(t => t.ItemId == Parent.SelectedThoughtId) != 0
                                             && dataHolder.Action == ThoughtItemAction.Forget;
                    bool selectedDeleted = dataHolder.AssociationItems.Count(t => t.ItemId == Parent.SelectedThoughtId && t.IsDeleted) != 0;
                    if (selectedForgotten | selectedDeleted)
                    {
                        Parent.SelectThought(activeThought);
                    }
                }
            }

            bool activeForgotten = dataHolder.AssociationItems.Any(t => t.ItemId == activeThought.Id)
                                   && dataHolder.Action == ThoughtItemAction.Forget;
            bool activeDeleted = dataHolder.AssociationItems.Any(t => t.ItemId == activeThought.Id && t.IsDeleted);
            // Unlinked ids come from old associations not flagged new, and linked ids from current
            // associations flagged new. Both go into one batch, with the linked entries first.
            var unlinkedIds = dataHolder.OldAssociationItems.Where(t => !t.IsNew).Select(t => t.ItemId).ToList();
            var linkedIds = dataHolder.AssociationItems.Where(t => t.IsNew).Select(t => t.ItemId).ToList();

            if (unlinkedIds.Count > 0 || linkedIds.Count > 0)
            {
                var list = new List<ThoughtUpdate>();
                foreach (var id in linkedIds)
                {
                    list.Add(new ThoughtUpdate(id, ThoughtItemType.Linked, ThoughtUpdateSource.ItemsDialog));
                }
                foreach (var id in unlinkedIds)
                {
                    list.Add(new ThoughtUpdate(id, ThoughtItemType.Unlinked, ThoughtUpdateSource.ItemsDialog));
                }
                Parent?.TagsBox?.TryUpdateWithResultCheck(list);
            }

            // The cursor skips ids that fail to load and stops at an id outside the associations
            // or at no id. For example, with a deleted A, an unloadable B and then C, C is
            // activated. A null id falls back to the default thought.
            if (activeDeleted)
            {
                Guid? nextId;
                while (true)
                {
                    _x_x_xxxxx__x_x_x_xx___.MoveNext();
                    nextId = _x_x_xxxxx__x_x_x_xx___.GetCurrentId();
                    if (nextId.HasValue && !GetThought(nextId.Value).IsSuccess()) continue;
                    if (!nextId.HasValue || dataHolder.AssociationItems.Count(t => t.ItemId == nextId) == 0) break;
                }
                ActivateThought(nextId ?? _xxx_x_____xxxx_x__xx_xx.DefaultThoughtId, true, null);
            }
            else if (activeForgotten && !ShowForgotten)
            {
                // The cursor skips unloadable thoughts and stops at the first one without a
                // forgotten time, or at the end.
                Guid? nextId;
                while (true)
                {
                    _x_x_xxxxx__x_x_x_xx___.MoveNext();
                    nextId = _x_x_xxxxx__x_x_x_xx___.GetCurrentId();
                    if (nextId.HasValue && !GetThought(nextId.Value).IsSuccess()) continue;
                    if (!nextId.HasValue) break;
                    if (!GetThought(nextId.Value).Thought.ForgottenDateTime.HasValue) break;
                }
                ActivateThought(nextId ?? _xxx_x_____xxxx_x__xx_xx.DefaultThoughtId, true, null);
            }
            else
            {
                var result = LoadThought(activeThought.Id, true, false);
                // An active thought that the holder lacks and the search filter rejects is
                // deselected in the holder.
                if (!dataHolder.HasThought(activeThought.Id) && searchObject != null && result.IsSuccess()
                    && !searchObject.Filter(result.Data))
                {
                    dataHolder.SelectThought(activeThought.Id, false);
                }
                if (Parent != null)
                {
                    // The tags box is updated once: it is validated when items changed, and
                    // otherwise it is refreshed after the graph is activated.
                    bool tagsRefreshed = false;
                    if (dataHolder.ItemsChanged)
                    {
                        Parent.TagsBox?.ValidateTags(dataHolder.BackColor, dataHolder.ItemsWithData);
                        tagsRefreshed = true;
                    }
                    Parent.ThoughtActivateGraph();
                    if (!tagsRefreshed)
                    {
                        Parent.TagsBox?.Refresh();
                    }
                }
            }
            // Runs after any of the three branches above, but not after the early returns.
            Refresh(false);
        }

        public IEditThoughtItemControl GetActiveEditItemControl()
        {
            // The control of the item stored under the current item key.
            return ____xx_xxxx_x_x_x_____xx.GetItem(_xxx_x_____xxxx_x__xx_xx.CurrentItemKey).Item;
        }
    }
}
