using CoreFx.System.Drawing;
using WelreLio.Scene;
using WelreLio.TreeLayout;

namespace WelreLio.Rendering.Effects
{
    /// <summary>
    /// Drives one of six value slots of a layer owner, either pinned to a position around the
    /// anchor's center or stepped toward a target.
    /// </summary>
    public class SpriteAnimator : EffectBase
    {
        private ElementStore _store;
        private int _slot;
        private RectangleF _bounds;
        private RectangleF _anchorBounds;
        private bool _pinned;
        private LayerOwner _owner;

        public SpriteAnimator(ElementStore store, LayerOwner owner, int slot, RectangleF anchorBounds, RectangleF bounds, bool pinned)
        {
            _owner = owner;
            _slot = slot;
            _bounds = bounds;
            _anchorBounds = anchorBounds;
            _pinned = pinned;
            _store = store;
        }

        /// <summary>
        /// Only the pinned flag and slot take part in equality; store, owner and both rectangles
        /// are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            SpriteAnimator other = obj as SpriteAnimator;
            if (other == null)
                return false;

            if (_pinned != other._pinned)
                return false;

            if (_slot != other._slot)
                return false;
            return true;
        }

        public override void Detach(IVisitor visitor)
        {
            // Uses the visitor's entity, not this instance, so visitor.SkinEntity must be a
            // SpriteAnimator.
            SpriteAnimator animator = visitor.SkinEntity as SpriteAnimator;

            bool previous = _store.Flags[animator._slot];
            _store.Flags[animator._slot] = !visitor.Controllable;

            // Resume only when the flag actually flipped, e.g. false to true when the visitor
            // stops being controllable.
            if (previous != _store.Flags[animator._slot])
            {
                _store.Host.TryResume();
            }
        }

        public override void Update(IVisitor visitor)
        {
            SpriteAnimator animator = (SpriteAnimator)visitor.OwnerEntity;
            LayerOwner owner = animator._owner;
            if (owner == null)
                return;

            // Clamp to the six slots 0..5: -2 becomes 0, 9 becomes 5.
            int slot = animator._slot;
            if (slot < 0)
                slot = 0;
            if (slot > 5)
                slot = 5;
            if (animator._pinned)
            {
                ColorValue offset;
                // The center is recomputed only on the last frame; other frames reuse the stored
                // one. Anchor 10..30 by 20..60 gives center (20, 40).
                if (visitor.Frame == visitor.LastFrame)
                {
                    RectangleF anchor = animator._anchorBounds;
                    _store.Center = new ColorValue(anchor.Left * 0.5f + anchor.Right * 0.5f, anchor.Top * 0.5f + anchor.Bottom * 0.5f);
                }
                offset = new ColorValue(visitor.Offset.X + _store.Center.X, visitor.Offset.Y + _store.Center.Y);
                _store.Host.SetValue(owner, _store.Host.Channel, owner.Evaluate(animator._bounds, animator._anchorBounds, slot, offset), slot);
            }
        }

        public override void AdvanceFrame(IVisitor visitor)
        {
            SpriteAnimator animator = visitor.SkinEntity as SpriteAnimator;
            if (animator == null)
                return;

            LayerOwner owner = animator._owner;
            if (!_store.Host.IsActiveLayer(owner))
                return;

            int slot = animator._slot;
            if (slot < 0)
                slot = 0;
            if (slot > 5)
                slot = 5;

            if (!animator._pinned)
            {
                // Steps happen only at the very start (Elapsed up to 1) or after 490; in between
                // the value is left alone.
                if (visitor.Elapsed <= 1d || visitor.Elapsed > 490d)
                {
                    float target = owner.Evaluate(animator._bounds, animator._anchorBounds, slot, visitor.Position);
                    int value = _store.Host.GetValues(owner, _store.Host.Channel)[slot];
                    int step = owner.GetStep(animator._bounds, animator._anchorBounds, slot);
                    // At least 1 so the value always moves toward the target. Target 10.4, value
                    // 8, step 3 gives 11; an equal target leaves it unchanged.
                    if (step < 1)
                        step = 1;

                    if (target > value)
                        value += step;
                    else if (target < value)
                        value -= step;

                    _store.Host.SetValue(owner, _store.Host.Channel, value, slot);
                }
            }
        }
    }
}
