/*
 * Keeps the selection of thought ids, the group layer built from that selection and six-slot
 * per-thought counters, and turns each change into a layout pass. Selection calls (Select,
 * ApplySelection, ClearSelection) edit orderedIds, then RebuildGroupLayer builds tertiaryLayer and
 * UpdateLayout or Relayout hands bounds and model to ApplyLayout. Counter edits from AdjustValue,
 * ApplyNodeOffset and ApplyCountChangeFor all go through TrySetValue. That method writes either a
 * small most-recent-first cache keyed by thought id or the shared ActiveCount. The dirty flag,
 * isRendering and isReady decide when ChangedHandler fires and which render path Toggle takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio.TreeLayout;
using RenderSurface = WelreLio.IStageController2.RenderSurface;
using Thought = WelreLio.ThoughtNode.ConnectionStatus.Thought;
using Thought2 = WelreLio.ThoughtNode.ConnectionStatus.Thought2;

namespace WelreLio.Layout.Forces
{
    public partial class ContextHost : IStageController2.IStageController
    {
        /// <summary>
        /// Builds the group layer for the current selection; preserveState false resets and
        /// collapses every group after copying state from the previous layer.
        /// </summary>
        private void RebuildGroupLayer(bool preserveState)
        {
            // An empty selection leaves tertiaryLayer and lastLayer untouched; ClearSelection
            // relies on this when it calls in with nothing selected.
            if (orderedIds.Count == 0)
            {
                return;
            }
            if (renderContext.Width < 0f || renderContext.Height < 0f)
            {
                return;
            }

            // The layer covers a left strip whose width is the render width times HoverThreshold,
            // truncated to an int, e.g. 1000 × 0.25 gives 250.
            RectangleF area = new RectangleF(0f, 0f, (int)(renderContext.Width * HoverThreshold), renderContext.Height);
            tertiaryLayer = new LayerStyle(
                this,
                area,
                renderContext,
                orderedIds,
                ThoughtNode.Messages.Get(DecodeString("Pkkm2pO]]\\2(0", "Y\u0004h:\u0002ßJ¼-è¬ÝVé~]"), 0, false),
                stageModel.Style,
                ActiveCount,
                new Func<List<Guid>, List<Thought2>>(ids => Layout.GetThoughts(ids, true).Thoughts));

            // Carrying state over from the old layer runs before the reset, so the reset acts on
            // the copied state.
            if (lastLayer != null)
            {
                tertiaryLayer.CopyStateFrom(renderContext, lastLayer);
                if (!preserveState)
                {
                    foreach (ForceLayout group in tertiaryLayer.Groups)
                    {
                        group.Reset();
                        if (group.IsExpanded)
                        {
                            group.Collapse();
                        }
                    }
                }
            }

            // Remembered so the next rebuild can copy from it, even after ClearSelection nulls
            // tertiaryLayer.
            lastLayer = tertiaryLayer;
            if (!IsDirty)
            {
                MarkDirty();
            }
        }

        /// <summary>
        /// Each char is XORed with (seed + i * 7) % 255, where seed is the 16-bit sum of the key's
        /// first four chars; the key needs at least four chars or indexing throws.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void SetPendingOpacity(float value)
        {
            pendingOpacity = value;
        }

        /// <summary>
        /// A pending opacity from SetPendingOpacity is used for one layout only and then cleared;
        /// otherwise full opacity 1 is used.
        /// </summary>
        public void Relayout()
        {
            isInitialized = false;
            if (pendingOpacity.HasValue)
            {
                ApplyLayout(Layout.Bounds, Layout.Model, true, pendingOpacity.Value, false);
                pendingOpacity = null;
            }
            else
            {
                ApplyLayout(Layout.Bounds, Layout.Model, true, 1f, false);
            }
            isInitialized = false;
            UiHelper?.OnLayoutCompleted();
        }

        /// <summary>
        /// Top and bottom are pushed in by the secondary and overlay extents when asked; with
        /// withHover the left edge moves past the hover strip. For example, width 1000, left and
        /// right 10, threshold 0.2: left becomes 10 + ceil(0.2 × 980) = 206 and width 1000 − 216 =
        /// 784.
        /// </summary>
        public RectangleF ComputeBounds(RenderSurface surface, float fade, bool withSecondary, bool withOverlay, bool withHover)
        {
            float top = surface.Top + (withSecondary ? (secondaryLayer != null ? secondaryLayer.Extent : 0) : 0);
            float bottom = surface.Bottom + (withOverlay ? (layerOverlay != null ? layerOverlay.Extent : 0) : 0);
            float left = surface.Left;
            float right = surface.Right;
            if (withHover)
            {
                left += (float)Math.Ceiling(HoverThreshold * (surface.Width - (left + right)));
            }
            return new RectangleF(left, top, surface.Width - (left + right), surface.Height - (top + bottom));
        }

        /// <summary>
        /// The hover inset applies whenever a group layer exists, and the side layers count only
        /// when shown and not empty.
        /// </summary>
        public RectangleF Viewport
        {
            get
            {
                return ComputeBounds(
                    renderContext,
                    fadeAmount,
                    UiHelper.ShowsSecondary() && secondaryLayer != null && secondaryLayer.Count > 0,
                    UiHelper.ShowsOverlay() && layerOverlay != null && layerOverlay.Count > 0,
                    tertiaryLayer != null);
            }
        }

        /// <summary>
        /// Compares by length first, then element by element, and stops at the first difference.
        /// </summary>
        private static bool ArraysEqual(int[] first, int[] second)
        {
            if (first.Length != second.Length)
            {
                return false;
            }
            for (int i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns a fresh copy, so callers cannot change the cached counters. The group layer
        /// reports ActiveCount in all six slots, and any other owner, or an uncached thought, gets
        /// six zeros.
        /// </summary>
        public int[] GetCounts(LayerOwner owner, Guid thoughtId)
        {
            if (owner == null)
            {
                return new int[6];
            }
            if (ReferenceEquals(owner, CurrentTarget))
            {
                foreach (KeyValuePair<Guid, int[]> pair in keyIndexPairs)
                {
                    if (pair.Key == thoughtId)
                    {
                        return new int[] { pair.Value[0], pair.Value[1], pair.Value[2], pair.Value[3], pair.Value[4], pair.Value[5] };
                    }
                }
            }
            if (ReferenceEquals(owner, tertiaryLayer))
            {
                return new int[] { ActiveCount, ActiveCount, ActiveCount, ActiveCount, ActiveCount, ActiveCount };
            }
            return new int[6];
        }

        /// <summary>
        /// Scales a raw input delta to whole steps and applies them as a relative change. Unsnapped
        /// input divides by 10, or by 0.1 for deltas under 1, so 25 becomes 2.5 and 0.5 becomes 5.
        /// Snapped input divides by the target's step size, tripled for layers 1 and 3.
        /// </summary>
        public void AdjustValue(LayerOwner target, float delta, int layerIndex, Guid thoughtId)
        {
            if (delta == 0f)
            {
                return;
            }
            if (target == null)
            {
                return;
            }

            float step = 1f;
            if (Options.SnapToSteps)
            {
                step = target.StepSize;
                if (layerIndex == 1 || layerIndex == 3)
                {
                    step *= 3f;
                }
            }
            if (!Options.SnapToSteps)
            {
                step = 10f;
                if (Math.Abs(delta) < 1f)
                {
                    step = 0.1f;
                }
            }
            delta /= step;

            // While more than six commands are queued, the input is dropped and its fraction is
            // not accumulated.
            if (commandQueue.Count > 6)
            {
                return;
            }

            // The delta is capped at half the layer size with its sign kept, e.g. limit 4 and
            // delta 10 gives 10 / 2.5 = 4.
            float limit = target.LayerSizes[layerIndex] / 2f;
            if (Math.Abs(delta) > limit)
            {
                delta /= Math.Abs(delta / limit);
            }

            // Fractions build up across calls and the rounded whole part is taken out. For
            // example, 0.6 gives one step and leaves −0.4 for the next call. Math.Round rounds
            // midpoints to even. Targets other than the current one or the group layer get zero
            // steps.
            int steps = 0;
            if (ReferenceEquals(target, CurrentTarget))
            {
                if (sampleBuffer == null)
                {
                    sampleBuffer = new float[6];
                }
                sampleBuffer[layerIndex] += delta;
                steps = (int)Math.Round(sampleBuffer[layerIndex]);
                sampleBuffer[layerIndex] -= steps;
            }
            else if (ReferenceEquals(target, tertiaryLayer))
            {
                lastSample += delta;
                steps = (int)Math.Round(lastSample);
                lastSample -= steps;
            }

            if (TrySetValue(target, layerIndex, steps, true, thoughtId))
            {
                isInitialized = false;
                bool rebuild = true;
                // Changing the group layer's count needs no scene rebuild.
                if (target is LayerStyle)
                {
                    rebuild = false;
                }
                UpdateLayout(rebuild, 1f);
                RaiseChanged();
            }
        }

        /// <summary>
        /// Applies a relative change to the current target's counters for its node's thought, with
        /// a rebuild at ZoomStep scale.
        /// </summary>
        public void ApplyNodeOffset(int layerIndex, int delta)
        {
            if (CurrentTarget == null || CurrentTarget.Node == null || CurrentTarget.Node.Data == null)
            {
                return;
            }
            Guid thoughtId = ((Thought)CurrentTarget.Node.Data).Id;
            if (TrySetValue(CurrentTarget as LayerOwner, layerIndex, delta, true, thoughtId))
            {
                isInitialized = false;
                UpdateLayout(true, ZoomStep);
                RaiseChanged();
            }
        }

        /// <summary>
        /// Sets an absolute value; the scene cache is cleared here because UpdateLayout(false)
        /// would not clear it.
        /// </summary>
        public void ApplyCountChangeFor(LayerOwner owner, Guid thoughtId, int value, int layerIndex)
        {
            if (TrySetValue(owner, layerIndex, value, false, thoughtId))
            {
                isInitialized = false;
                sceneCache.Clear();
                UpdateLayout(false, 1f);
                RaiseChanged();
            }
        }

        /// <summary>
        /// Returns true only when a stored value changes, except that an owner of neither handled
        /// type always yields true. Relative values are subtracted, so a positive step lowers the
        /// counter. Results are clamped to 0 through owner.GetMaxIndex(layerIndex).
        /// </summary>
        private bool TrySetValue(LayerOwner owner, int layerIndex, int value, bool isRelative, Guid thoughtId)
        {
            if (owner == null || CurrentTarget == null)
            {
                return false;
            }

            if (owner is ThoughtGroupElement)
            {
                KeyValuePair<Guid, int[]>? entry = null;
                foreach (KeyValuePair<Guid, int[]> pair in keyIndexPairs)
                {
                    if (pair.Key == thoughtId)
                    {
                        entry = pair;
                        break;
                    }
                }

                // A hit moves the entry to the front. A new entry is inserted at the front after the
                // last entry is dropped, so the list never exceeds six.
                if (entry.HasValue)
                {
                    keyIndexPairs.Remove(entry.Value);
                    keyIndexPairs.Insert(0, entry.Value);
                }
                else
                {
                    if (keyIndexPairs.Count >= 6)
                    {
                        keyIndexPairs.RemoveAt(keyIndexPairs.Count - 1);
                    }
                    entry = new KeyValuePair<Guid, int[]>(thoughtId, new int[6]);
                    keyIndexPairs.Insert(0, entry.Value);
                }

                // The array is held by reference inside the cached pair, so writing to it updates
                // the cache in place.
                int[] values = entry.Value.Value;
                int before = values[layerIndex];
                if (isRelative)
                {
                    values[layerIndex] -= value;
                }
                else
                {
                    // An equal absolute value exits before clamping, though the entry has already
                    // been moved to or added at the front.
                    if (value == values[layerIndex])
                    {
                        return false;
                    }
                    values[layerIndex] = value;
                }

                if (values[layerIndex] < 0)
                {
                    values[layerIndex] = 0;
                }

                int maxValue = owner.GetMaxIndex(layerIndex);
                if (values[layerIndex] > maxValue)
                {
                    values[layerIndex] = maxValue;
                }

                if (before == values[layerIndex])
                {
                    return false;
                }
            }

            // The group layer shares one ActiveCount, no matter which thought id was passed.
            if (owner is LayerStyle)
            {
                int before = ActiveCount;
                if (isRelative)
                {
                    ActiveCount -= value;
                }
                else
                {
                    ActiveCount = value;
                }

                if (ActiveCount < 0)
                {
                    ActiveCount = 0;
                }

                int maxValue = owner.GetMaxIndex(layerIndex);
                if (ActiveCount > maxValue)
                {
                    ActiveCount = maxValue;
                }

                if (before == ActiveCount)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The current target's own colour index wins; the group layer is checked only when the
        /// target has no match.
        /// </summary>
        public int GetIndexOf(ColorValue color)
        {
            if (CurrentTarget is LayerOwner owner)
            {
                int index = owner.IndexOf(color);
                if (index != -1)
                {
                    return index;
                }
            }
            if (tertiaryLayer != null)
            {
                return tertiaryLayer.IndexOf(color);
            }
            return -1;
        }

        internal RenderSurface Source
        {
            get
            {
                return renderContext;
            }
        }

        public RenderSurface GetSource()
        {
            return renderContext;
        }

        public float Margin
        {
            get
            {
                return renderContext.Margin;
            }
        }

        public bool IsActive()
        {
            return UiHelper.IsActive(this);
        }

        public Action ChangedHandler { get; set; }

        /// <summary>
        /// Change notifications are held back while dirty or before a render context exists.
        /// </summary>
        public void RaiseChanged()
        {
            if (ChangedHandler != null && renderContext != null && !IsDirty)
            {
                ChangedHandler.Invoke();
            }
        }

        public void Expand()
        {
            UpdateLayout(true, 1f);
        }

        public void UpdateLayout()
        {
            UpdateLayout(false, 1f);
        }

        /// <summary>
        /// The lowercase isDirty field only records whether this pass rebuilds, for RestoreScale to
        /// reuse; it is separate from the IsDirty property. The cache is cleared even when there
        /// are no bounds to lay out.
        /// </summary>
        public void UpdateLayout(bool rebuild = false, float scale = 1f)
        {
            isDirty = rebuild;
            if (rebuild)
            {
                sceneCache.Clear();
            }
            if (layoutBounds == null)
            {
                return;
            }
            ApplyLayout(layoutBounds, stageModel, rebuild, scale, false);
        }

        private void RestoreScale()
        {
            ApplyLayout(layoutBounds, stageModel, isDirty, 1f, false);
            isReady = false;
        }

        /// <summary>
        /// When isReady is set, layout is run again at scale 1 and the flag cleared; otherwise a
        /// frame is rendered and the pending-render flag cleared.
        /// </summary>
        public void Toggle()
        {
            if (isReady)
            {
                RestoreScale();
                return;
            }
            RenderFrame(1f);
            isRendering = false;
        }

        /// <summary>
        /// Runs only after Invalidate has set isRendering.
        /// </summary>
        public void RenderIfPending()
        {
            if (isRendering)
            {
                Toggle();
            }
        }

        /// <summary>
        /// Records the UTC time of the change along with the flag.
        /// </summary>
        public void MarkDirty()
        {
            lastFrameUtc = DateTime.UtcNow;
            IsDirty = true;
        }

        public void ClearDirty()
        {
            IsDirty = false;
        }

        public bool IsDirty { get; protected set; }

        public bool TryRefresh()
        {
            if (IsDirty)
            {
                NotifyTick();
                return true;
            }
            return false;
        }

        public void Invalidate()
        {
            isRendering = true;
            RaiseChanged();
        }

        public void SetViewMode(ViewState state)
        {
            view = state;
        }

        /// <summary>
        /// Returns the live list, so later selection changes show through it.
        /// </summary>
        public IReadOnlyList<Guid> SelectedIds
        {
            get
            {
                return orderedIds;
            }
        }

        /// <summary>
        /// A new list of the visible thoughts' ids on each read, empty while no overlay layer
        /// exists.
        /// </summary>
        public IReadOnlyList<Guid> NodeIds
        {
            get
            {
                if (layerOverlay == null)
                {
                    return new List<Guid>();
                }
                return new List<Guid>(Layout.GetVisibleThoughts().Select<Thought2, Guid>(thought => ((Thought)thought).Id));
            }
        }

        /// <summary>
        /// The layout is rebuilt only when both a group layer and selected ids existed before
        /// clearing.
        /// </summary>
        public void ClearSelection()
        {
            bool hadSelection = true;
            if (tertiaryLayer == null || orderedIds.Count == 0)
            {
                hadSelection = false;
            }
            orderedIds.Clear();
            tertiaryLayer = null;
            ActiveCount = 0;
            lastSample = 0f;
            if (hadSelection)
            {
                UpdateLayout(true, 1f);
            }
        }

        public bool IsSelected(Guid id)
        {
            return orderedIds.Contains(id);
        }

        /// <summary>
        /// An empty ids counts as all selected. When toggle is off, the call returns early if every
        /// id is already selected and remove is not set. Otherwise ids are added unless all are
        /// already selected or remove is set, and then they are removed, so toggling an already
        /// selected set deselects it.
        /// </summary>
        public void Select(IEnumerable<Guid> ids, bool remove = false, bool toggle = true)
        {
            bool allSelected = true;
            foreach (Guid id in ids)
            {
                if (!orderedIds.Contains(id))
                {
                    allSelected = false;
                    break;
                }
            }
            if (!toggle & allSelected && !remove)
            {
                return;
            }
            ApplySelection(ids, !(allSelected | remove));
        }

        /// <summary>
        /// In remove mode, every id counts as a change even when it was not selected. Emptying the
        /// list clears the selection first, so the rebuild that follows returns early and only the
        /// layout is refreshed.
        /// </summary>
        public void ApplySelection(IEnumerable<Guid> ids, bool add)
        {
            bool changed = false;
            if (!add)
            {
                foreach (Guid id in ids)
                {
                    changed = true;
                    orderedIds.Remove(id);
                }
            }
            else
            {
                foreach (Guid id in ids)
                {
                    if (!orderedIds.Contains(id))
                    {
                        changed = true;
                        orderedIds.Add(id);
                    }
                }
            }
            if (orderedIds.Count == 0)
            {
                ClearSelection();
            }
            if (changed)
            {
                RebuildGroupLayer(true);
                UpdateLayout(true, ZoomStep);
            }
        }

        /// <summary>
        /// Each selected group's thought is removed by id and then looked up again through
        /// FindEnabledNode, and one relayout follows.
        /// </summary>
        private void RestoreSelection()
        {
            foreach (ForceLayout group in selectedGroups)
            {
                RemoveNode(((Thought)group.Thought).Id);
                FindEnabledNode(group.Thought);
            }
            Relayout();
        }

        /// <summary>
        /// Default switches to Collapsed and lays out again. Expanded, Focused and Detached restore
        /// the selection, and Collapsed does nothing. The second check cannot match right after the
        /// first branch runs, because Collapsed is not among its modes.
        /// </summary>
        public void ToggleView()
        {
            if (view.ViewMode == ViewMode.Default)
            {
                view.ViewMode = ViewMode.Collapsed;
                SetExpanded(false);
                Relayout();
            }
            if (view.ViewMode == ViewMode.Expanded || view.ViewMode == ViewMode.Focused || view.ViewMode == ViewMode.Detached)
            {
                RestoreSelection();
            }
        }
    }
}
