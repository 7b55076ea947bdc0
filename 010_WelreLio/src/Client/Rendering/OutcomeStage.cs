using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Client.Rendering.Nodes;
using WelreLio.Client.Rendering.Nodes.Neurons;
using WelreLio.Client.Rendering.Renderers;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Results;
using WelreLio.Core.Responses;
using WelreLio.Sys;

namespace WelreLio.Client.Rendering
{
    /// <summary>
    /// It arranges the renderers for the outcome stage.
    /// </summary>
    public partial class OutcomeStage : IStageController
    {
        private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Attaches a neuron to the current group node at its center coordinate.
        /// </summary>
        /// <param name="neuron">The neuron to attach.</param>
        public void AttachNeuron(NeuronVisual neuron)
        {
            // Fails when the current node is not a group node, because the cast yields null.
            neuron.AttachTo(Node as GroupNode, GetCenterCoordinate(neuron.Data.Id));
        }

        /// <summary>
        /// Initializes the renderers of this stage.
        /// </summary>
        public void InitializeRenderers()
        {
            // Initialization order is normal neurons, then outcome neurons, then focus.
            Renderer<NormalNeuronsRenderer>().Initialize();
            Renderer<OutcomeNeuronsRenderer>().InitializeOutcomeNeurons();
            Renderer<FocusRenderer>().InitializeFocus();
        }

        /// <summary>
        /// Tries to get the renderer of this stage.
        /// </summary>
        /// <typeparam name="T">The type of the renderer.</typeparam>
        /// <returns></returns>        
        public T Renderer<T>() where T : IRenderer => (T)_renderersByType[typeof(T)];

        /// <summary>
        /// Deinitialize this instance.
        /// </summary>
        public void Deinitialize()
        {
            // The stimuli score is hidden only while a node is set; without a node there is
            // nothing to deinitialize.
            if (Node != null)
            {
                _selectedOutcomeNeuron?.HideStimuliScore();
            }
        }

        /// <summary>
        /// When the user taps down.
        /// </summary>
        /// <param name="neuron">The neuron the user pressed.</param>
        public void OnPointerDown(NeuronData neuron)
        {
            OutcomeNeuronInfo outcomeNeuron = null;
            if (TryFindOutcomeNeuron(neuron.Id, out outcomeNeuron, SearchKind.ByHierarchy))
            {
                outcomeNeuron.UpdateStimuliScore();
            }
        }

        /// <summary>
        /// Resume and update requests are only queued here; nothing in this method applies them.
        /// </summary>
        public void TryResumeThoughts(Guid outcomeNeuronId) => _outcomesToResume.Add(new(outcomeNeuronId, null));
        public void UpdateNode(Guid outcomeNeuronId, NeuronNode updatedNode) => _nodesToUpdate.Add(new(outcomeNeuronId, updatedNode));

        /// <summary>
        /// Used to identify if the app is currently outcome thinking.
        /// </summary>
        public bool IsOutcomeThinking => Renderer<ConnectionsRenderer>()._isOutcomeThinking;

        /// <summary>
        /// Used to identify if the app is currently in position of outcome reflection.
        /// </summary>
        public bool IsOutcomeReflecting => Renderer<ConnectionsRenderer>()._isOutcomeReflection;

        public bool HasHighlights => Renderer<HighlightRenderer>()._hasHighlights;

        public bool IsLayerVisible(int layer) => Renderer<LayerRenderer>().IsLayerVisible(layer);

        public bool IsActiveOutcome(OutcomeNeuronInfo outcomeNeuron) => Renderer<NormalNeuronsRenderer>().ActiveOutcome == outcomeNeuron;

        /// <summary>
        /// Used to identify if the canvas is ready and has a size.
        /// </summary>
        public bool IsInitialized => _canvas != null && _viewportSize.Width > 0f && _viewportSize.Height > 0f;

        /// <summary>
        /// Used to identify or not if the outcome neuron of the entered id is the same as the outcome neuron's info.
        /// </summary>
        /// <param name="outcomeNeuronId">The id of the outcome neuron.</param>
        public bool IsSameAsInfoNeuron(Guid outcomeNeuronId) => Renderer<InfoRenderer>().Info != null && Renderer<InfoRenderer>().Info.OutcomeNeuronId == outcomeNeuronId;

        public HashSet<Guid> CollectConnectedNeurons(Guid rootNeuronId, ICollection<Guid> visitedIds, ICollection<NeuronData> collectedNeurons, Action<NeuronData> onNeuronFound, Action<Guid, Guid> onConnectionFound)
        {
            return BrainManager.Connections.CollectConnectedNeurons(rootNeuronId, visitedIds, collectedNeurons, onNeuronFound, onConnectionFound);
        }

        /// <summary>
        /// Used to find if the neuron is hovered, selected or pinned and expanded.
        /// </summary>
        /// <param name="outcomeNeuronId">The id of the outcome neuron.</param>
        public bool HasMousePointerOnNode(Guid outcomeNeuronId)
        {
            NeuronVisual hoveredNeuron = Renderer<HoverRenderer>().HoveredNeuron;
            if (hoveredNeuron != null && hoveredNeuron.Data.Id == outcomeNeuronId)
            {
                return true;
            }
            if (Renderer<NormalNeuronsRenderer>().SelectedNeuron != null && outcomeNeuronId == Renderer<NormalNeuronsRenderer>().SelectedNeuron.Data.Id)
            {
                return true;
            }
            // This check is true when the queried neuron is the pinned neuron and that pinned
            // neuron is expanded.
            if (Renderer<OutcomeNeuronsRenderer>().PinnedNeuron != null && outcomeNeuronId == Renderer<OutcomeNeuronsRenderer>().PinnedNeuron.Data.Id && NeuronVisualHelper.IsExpanded(Renderer<OutcomeNeuronsRenderer>().PinnedNeuron))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries to separate.
        /// </summary>
        /// <param name="outcomeNeuronId">The outcome neuron id to get.</param>
        public void TrySeparate(Guid outcomeNeuronId)
        {
            // The out argument writes the found neuron straight into the separation renderer's
            // field, so that field is overwritten even when the search fails.
            if (TryFindOutcomeNeuron(outcomeNeuronId, out Renderer<SeparationRenderer>()._separatingNeuron, SearchKind.ByHierarchy))
            {
                Renderer<SeparationRenderer>()._separatingNeuron.PreSeparate(GetCenterCoordinate(Renderer<SeparationRenderer>()._separatingNeuron.Data.Id), false);
            }
        }

        /// <summary>
        /// Activates the neuron when it is known to welrelio.
        /// </summary>
        /// <param name="neuron">The neuron to activate.</param>
        public NeuronResult TryActivateNeuron(NeuronData neuron)
        {
            // Unknown neurons are not sent to welrelio manager; a result constructed with true is
            // returned for them instead.
            if (IsKnownNeuron(neuron.Id))
            {
                return BrainManager.SelectNeuron(neuron.Id, true, false);
            }
            return new NeuronResult(true);
        }

        /// <summary>
        /// Shows the last activated neuron again at its position.
        /// </summary>
        /// <param name="animate">Whether the neuron is shown animated.</param>
        public void RestoreActivatedNeuron(bool animate)
        {
            // With no neuron activated before there is nothing to restore.
            if (_lastActivatedNeuron == null)
            {
                return;
            }
            OutcomeNeuronInfo outcomeNeuron = null;
            if (TryFindOutcomeNeuron(_lastActivatedNeuron.Id, out outcomeNeuron, SearchKind.ByHierarchy))
            {
                // The position is truncated to whole pixels before it is passed to the canvas.
                _canvas.ShowNeuron((int)outcomeNeuron.Position.X, (int)outcomeNeuron.Position.Y, outcomeNeuron, animate, null);
            }
        }

        public NeuronResult ActivateNeuron(NeuronData neuron, bool wasAutomated = false)
        {
            return BrainManager.SelectNeuron(neuron.Id, true, wasAutomated);
        }

        /// <summary>
        /// Loose outcome neurons come first, then those of the outcome group and then those of the
        /// neuron group; null groups are skipped and the sequence is produced lazily on each
        /// enumeration.
        /// </summary>
        private IEnumerable<OutcomeNeuronInfo> GetAllOutcomes()
        {
            foreach (var node in _outcomeNeurons)
            {
                yield return node;
            }
            if (_outcomeGroup != null)
            {
                foreach (var node in _outcomeGroup.OutcomeNeurons)
                {
                    yield return node;
                }
            }
            if (_neuronGroup != null)
            {
                foreach (var node in _neuronGroup.OutcomeNeurons)
                {
                    yield return node;
                }
            }
        }

        public float BrainScale => Settings.BrainScale;
        public int ActiveNeuronAreaRadius => (int)Settings.ActiveNeuronAreaRadius;
        public bool ActiveNeuronPic => Settings.ActiveNeuronPic;
        public bool ActiveNeuronFrame => Settings.ActiveNeuronFrame;
        public bool ActiveNeuronFrameMousePointerColor => Settings.ActiveNeuronFrameMousePointerColor;
        public bool ActiveNeuronOuterBorder => Settings.ActiveNeuronOuterBorder;

        public bool IsHighlighted(Guid outcomeNeuronId)
        {
            // A neuron counts as highlighted if it is highlightable or contained in the neuron
            // group, the outcome group or the root group; each group is skipped when it is null.
            if (!IsHighlightable(outcomeNeuronId))
            {
                if (_neuronGroup == null || !_neuronGroup.ContainsNeuron(outcomeNeuronId))
                {
                    if (_outcomeGroup == null || !_outcomeGroup.ContainsNeuron(outcomeNeuronId))
                    {
                        return _rootGroup != null && _rootGroup.ContainsNeuron(outcomeNeuronId);
                    }
                }
            }

            return true;
        }

        public bool IsOutcomeNodeSelected(Guid outcomeNeuronId)
        {
            // False when the current node is not a group node, does not contain the neuron, or
            // cannot return its visual.
            GroupNode groupNode = Node as GroupNode;
            if (groupNode == null)
            {
                return false;
            }
            if (!groupNode.ContainsNeuron(outcomeNeuronId))
            {
                return false;
            }
            NeuronVisual neuron;
            if (!groupNode.TryGetNeuron(outcomeNeuronId, out neuron))
            {
                return false;
            }
            return neuron.IsSelected;
        }        

        /// <summary>
        /// Used to get the data of all visible Outcome Neurons. This method is called in the rendering.
        /// </summary>
        /// <param name="visibilityScreenSpace">The area to look.</param>
        /// <returns></returns>
        public List<NeuronData> GetVisibleThoughts(RectangleF visibilityScreenSpace)
        {
            List<NeuronData> result = new();
            foreach (var node in GetAllOutcomes())
            {
                var targetRect = node.Rectangle;

                // Neurons attached to any other node keep their stored rectangle unchanged.
                if (node.Node == Node)
                {
                    if (Node is OutcomeNode || Node is NormalNode)
                    {
                        // Neurons that belong to the current node are stored relative to it, so
                        // for outcome and normal nodes the node's offset is added to get a
                        // rectangle in the same space as the visibility area. For example, a
                        // rectangle at (10, 20) with node offset (100, 50) is tested at (110, 70).
                        targetRect = new RectangleF(node.Rectangle.Left + Node.Offset.X, node.Rectangle.Top + Node.Offset.Y, node.Rectangle.Width, node.Rectangle.Height);
                    }
                }
                if (RectangleHelper.ContainsWithPadding(visibilityScreenSpace, targetRect, node.PaddingVisibility))
                {
                    result.Add(node.Data);
                }
            }
            return result;
        }

        /// <summary>
        /// Used to find info about an outcome neuron.
        /// </summary>
        /// <param name="outcome">The outcome neuron.</param>
        public NeuronResult FindOutcome(NeuronData outcome)
        {
            // Both an unknown neuron and a failed lookup give null, so callers cannot tell the two
            // cases apart.
            if (!IsKnownNeuron(outcome.Id))
            {
                return null;
            }
            NeuronResponse response = BrainManager.FindNeuron(outcome.Id);
            if (response.IsSuccess())
            {
                return response.Data;
            }
            return null;
        }

        public OutcomeNeuronData GetOutcomeData()
        {
            return _outcomeData;
        }

        /// <summary>
        /// Applies the stored order to the neuron when there is one.
        /// </summary>
        /// <param name="neuron">The neuron to order.</param>
        public bool TryApplyOrder(NeuronVisual neuron)
        {
            Dictionary<Guid, int> neuronOrders = Renderer<OrderRenderer>().NeuronOrders;
            // A null order table is treated the same as having no entry for this neuron, and the
            // neuron's order is left unchanged.
            if (neuronOrders != null && neuronOrders.ContainsKey(neuron.Data.Id))
            {
                neuron.Order = neuronOrders[neuron.Data.Id];
                return true;
            }
            return false;
        }

        public NeuronNode Node
        {
            get
            {
                return _node;
            }
            private set
            {
                NeuronNode previousNode = _node;
                if (previousNode == null)
                {
                    _node = value;
                }
                else if (previousNode != null && value != null)
                {
                    _node = value;
                }
                else
                {
                    // Reaching this branch means a node was already set and the new value is null,
                    // so a set node can be replaced but never cleared.
                    throw new Exception(DecryptString("PoSZJXI\u0008*+6\u0015\u0013N\u0014\u0008÷ïüèëÏÃÓ\u009B¶¦ðµ»Å\u009F\u0096\u008E\"}\u007F7pP@_", "ù\u0002÷\u001FýÊéf"));
                }
                // OnGroupNodeEntered runs only when moving from a non-group node (or none) into a
                // group node; replacing one group node with another does not raise it again.
                if (_node is GroupNode && !(previousNode is GroupNode))
                {
                    OnGroupNodeEntered();
                }
            }
        }

        /// <summary>
        /// Moves the current node to the entered position, keeping the grab offset.
        /// </summary>
        /// <param name="position">The new position.</param>
        /// <param name="damping">The damping of the movement.</param>
        public void MoveNodeTo(PointF position, float damping = 0.9975f)
        {
            if (Node == null)
            {
                return;
            }
            PointF? grabOffset = Renderer<FocusRenderer>().GrabOffset;
            // Without a grab offset no drag is in progress, so the node is not moved.
            if (!grabOffset.HasValue)
            {
                return;
            }
            // The grab offset keeps the point of the node that was grabbed under the pointer.
            // Position (200, 150) with grab offset (-30, -10) places the node offset at (170,
            // 140).
            Node.Offset = new PointF(position.X + grabOffset.Value.X, position.Y + grabOffset.Value.Y);
            // Inertia is applied before the surface is refreshed so the redraw shows the damped
            // position.
            ApplyInertia(damping);
            UpdateSurface();
        }

        /// <summary>
        /// Deletes the outcome neuron.
        /// </summary>
        /// <param name="outcomeNeuronId">The id of the outcome neuron to be erased.</param>
        public void DeleteOutcomeNeuron(Guid outcomeNeuronId)
        {
            // The neuron is taken off the stage before it is queued for removal, and the camera
            // then returns to the active neuron.
            RemoveOutcomeNeuron(outcomeNeuronId);
            _pendingOutcomeNeuron = null;
            BrainManager.AddOutcomeNeuronToRemovalList(outcomeNeuronId, true, false);
            _isOutcomePinned = false;
            GoTo(BrainManager.ActiveNeuronId, null, true, 1f, false);
        }

        /// <summary>
        /// Multiplies the zoom by the entered factor, keeping it between the limits.
        /// </summary>
        /// <param name="factor">The zoom factor.</param>
        public void ZoomBy(float factor)
        {
            float zoom = Camera.Zoom;
            float previousZoom = zoom;
            zoom *= factor;
            // The lower limit is 8 and the upper limit is _maxZoom. If _maxZoom were below 8 the
            // upper clamp wins because it runs second.
            if (zoom <= 8f)
            {
                zoom = 8f;
            }
            if (zoom >= _maxZoom)
            {
                zoom = _maxZoom;
            }
            // Nothing is applied when clamping leaves the zoom where it was, for example a further
            // zoom-in while already at _maxZoom.
            if (previousZoom == zoom)
            {
                return;
            }
            SetZoom(zoom);
        }

        public void UpdateActiveThoughtRatio(bool updateScale = true)
        {
            ZoomableNode zoomableNode = Node as ZoomableNode;
            // Nodes that cannot zoom always reset the origin and refresh the surface, whatever
            // updateScale is.
            if (zoomableNode == null)
            {
                ResetOrigin(false, 1f);
                UpdateSurface();
                return;
            }
            // The ratio is clamped first to the node's minimum and then to its maximum, so the
            // maximum wins if the two overlap.
            ViewSettings.ActiveThoughtRatio = Math.Max(ViewSettings.ActiveThoughtRatio, zoomableNode.GetMinimumThoughtRatio());
            ViewSettings.ActiveThoughtRatio = Math.Min(ViewSettings.ActiveThoughtRatio, zoomableNode.GetMaximumThoughtRatio());
            if (updateScale)
            {
                ResetOrigin(false, 1f);
                UpdateSurface();
            }
        }
    }
}
