/*
 * Turns pointer gestures on a stream segment into node pinning, focus, selection, dragging and
 * panning. Subscription objects hold the state for each gesture, and the handler objects they
 * create read and change it. All FilteredStreamHandlers made by one FilteredStreamSubscription
 * share its ParentStreamSubscription, ActiveHandler and DragDistance, so each event acts on what
 * earlier events left there. PanStreamHandler turns secondary presses and drags into calls that
 * begin, end and reset a pan.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio.Client.Windows.Layout;
using WelreLio.Client.Windows.Layout.Constraints;
using WelreLio.Core.Model;
using WelreLio.Input;

namespace WelreLio.Client.Windows.EventStream
{
    public class FilteredStreamSubscription : BaseStreamAction
    {
        /// <summary>
        /// The node pinned by the last press that was not final; the next final press clears it
        /// again.
        /// </summary>
        public ConstraintNode ParentStreamSubscription;
        /// <summary>
        /// The handler that started the current drag; only events whose target is this same
        /// instance can move a node.
        /// </summary>
        public FilteredStreamHandler ActiveHandler;
        /// <summary>
        /// The largest pointer delta length seen during the current drag, reset to zero when a drag
        /// starts.
        /// </summary>
        public double DragDistance;

        public FilteredStreamSubscription(StreamSegmentSubscription streamSubscription) : base(streamSubscription)
        {
            ParentStreamSubscription = null;
        }

        public FilteredStreamHandler CreateHandler(ConstraintNode node, LayoutController controller, bool readOnly = false)
        {
            return new FilteredStreamHandler(this, node, readOnly, controller);
        }
    }

    public class FilteredStreamHandler : StreamHandler
    {
        private FilteredStreamSubscription _subscription;
        private ConstraintNode _node;
        private bool _readOnly;
        private LayoutController _controller;

        /// <summary>
        /// Comes from the Id of the Thought behind the node; with no node or entity it falls back
        /// to default(Guid), so all such handlers share one id.
        /// </summary>
        public Guid StreamSubscriptionId
        {
            get
            {
                if (_node != null && _node.Entity != null)
                {
                    return ((Thought)_node.Entity).Id;
                }
                return default(Guid);
            }
        }

        /// <summary>
        /// Two handlers are equal when they have the same Thought id and the same read-only flag,
        /// whatever their subscription or controller.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, this))
            {
                return true;
            }

            var y = obj as FilteredStreamHandler;
            if (y == null)
            {
                return false;
            }
            if (this.StreamSubscriptionId != y.StreamSubscriptionId)
            {
                return false;
            }
            if (this._readOnly != y._readOnly)
            {
                return false;
            }
            return true;
        }

        public FilteredStreamHandler(FilteredStreamSubscription subscription, ConstraintNode node, bool readOnly, LayoutController controller)
        {
            _subscription = subscription;
            _node = node;
            _readOnly = readOnly;
            _controller = controller;
        }

        public override void OnPrimaryPress(PointerEvent e)
        {
            // A final press ends the pin: the parent node is released through the controller,
            // unpinned and dropped, and the focus steps below are skipped.
            if (e.IsFinal && _subscription.ParentStreamSubscription != null)
            {
                _subscription.ParentStreamSubscription.Release(_controller);
                _subscription.ParentStreamSubscription.Pinned = false;
                _subscription.ParentStreamSubscription = null;
                return;
            }

            // Any other press, including a final one with nothing pinned, pins the target
            // handler's node as the new parent and focuses the segment on it.
            _subscription.Segment.Invalidate();
            var target = e.Target as FilteredStreamHandler;
            _subscription.ParentStreamSubscription = target._node;
            _subscription.ParentStreamSubscription.Pinned = true;
            _subscription.Segment.Focus(target._node);
            _subscription.Segment.Refresh();
        }

        public override void OnPrimaryDrag(PointerEvent e)
        {
            var target = e.Target as FilteredStreamHandler;
            // Read-only targets are never moved; the final event of the gesture activates the node
            // instead.
            if (target._readOnly)
            {
                if (e.IsFinal)
                {
                    _controller.Activate(target._node);
                }
                return;
            }

            // An event with no elapsed time starts the drag and claims it for the target.
            if (e.Elapsed <= 0d)
            {
                _subscription.ActiveHandler = target;
                _subscription.DragDistance = 0d;
                return;
            }

            if (e.IsFinal)
            {
                // A gesture that ends while the largest delta is within ClickTolerance counts as a
                // click and selects the node's entity; a final event past the tolerance does
                // nothing further here.
                if (_subscription.DragDistance <= _controller.ClickTolerance)
                {
                    _subscription.ActiveHandler = null;
                    _subscription.Segment.Select(target._node.Entity);
                    return;
                }
            }
            else if (object.ReferenceEquals(_subscription.ActiveHandler, target))
            {
                // Delta length is Euclidean, so a delta of (3, 4) gives 5; Math.Max keeps the
                // biggest value, so the distance never shrinks during one drag.
                _subscription.DragDistance = Math.Max(_subscription.DragDistance, Math.Sqrt(e.Delta.X * e.Delta.X + e.Delta.Y * e.Delta.Y));
                // Once past the node's own DragThreshold, each further event moves the node to the
                // pointer position.
                if (_subscription.DragDistance > target._node.DragThreshold)
                {
                    _controller.MoveNode(e.Position, target._node);
                    _subscription.Segment.Invalidate();
                }
            }
        }
    }

    public class PanStreamSubscription : BaseStreamAction
    {
        public bool Panning;

        public PanStreamSubscription(StreamSegmentSubscription streamSubscription) : base(streamSubscription)
        {
            Panning = false;
        }

        public PanStreamHandler CreateHandler()
        {
            return new PanStreamHandler(this);
        }
    }

    public class PanStreamHandler : StreamHandler
    {
        private PanStreamSubscription _subscription;

        /// <summary>
        /// Any two PanStreamHandlers compare equal, whatever their subscription.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, this))
            {
                return true;
            }
            if (!(obj is PanStreamHandler))
            {
                return false;
            }
            return true;
        }

        public PanStreamHandler(PanStreamSubscription subscription)
        {
            _subscription = subscription;
        }

        public override void OnSecondaryPress(PointerEvent e)
        {
            // A press that is not final starts panning and the final one ends it, with Panning
            // following that state.
            if (e.IsFinal)
            {
                _subscription.Panning = false;
                _subscription.Segment.EndPan();
                return;
            }
            _subscription.Panning = true;
            _subscription.Segment.BeginPan();
        }

        public override void OnSecondaryDrag(PointerEvent e)
        {
            // Only the final secondary drag event acts, by resetting the pan; earlier drag events
            // are ignored.
            if (e.IsFinal)
            {
                _subscription.Segment.ResetPan();
            }
        }
    }

    public class RangeStreamSubscription : BaseStreamAction
    {
        public float Scale;
        public int Index = -1;

        public RangeStreamSubscription(StreamSegmentSubscription streamSubscription) : base(streamSubscription)
        {
        }

        /// <summary>
        /// Passes every argument unchanged to the RangeStreamHandler constructor, together with
        /// this subscription.
        /// </summary>
        public RangeStreamHandler CreateHandler(LayoutController controller, ConstraintNode node, bool flag, float x, float y, float cx, float cy, PointF origin)
        {
            return new RangeStreamHandler(this, controller, node, flag, x, y, cx, cy, origin);
        }
    }
}
