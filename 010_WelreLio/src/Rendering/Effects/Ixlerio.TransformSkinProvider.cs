using System;
using WelreLio.Layout.Forces;
using WelreLio.Scene;
using WelreLio.TreeLayout;

namespace WelreLio.Rendering.Effects
{
    public class EffectFactory : FactoryBase
    {
        public EffectFactory(ContextHost host) : base(host)
        {
        }

        public EffectInstance CreateEffect(int frameIndex, LayerOwner target)
        {
            return new EffectInstance(this, frameIndex, target);
        }
    }

    public class EffectInstance : EffectBase
    {
        private EffectFactory _factory;
        public LayerOwner Target;
        public int frameIndex = -1;

        public EffectInstance(EffectFactory factory, int frameIndex, LayerOwner target)
        {
            _factory = factory;
            this.frameIndex = frameIndex;
            Target = target;
        }

        /// <summary>
        /// Equality uses frameIndex only; Target is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            EffectInstance other = obj as EffectInstance;
            if (other == null)
                return false;

            if (frameIndex != other.frameIndex)
                return false;
            return true;
        }

        public override void Render(IVisitor visitor)
        {
            EffectInstance effect = (EffectInstance)visitor.SkinEntity;
            LayerOwner target = effect.Target;
            if (!_factory.Host.IsActiveLayer(target))
                return;

            // Pending state is cleared before any scroll is applied.
            if (_factory.Host.Pending != null)
                _factory.Host.ResetState();

            // Clamp to 0..5, as in the other effects.
            int frame = effect.frameIndex;
            if (frame < 0)
                frame = 0;
            if (frame > 5)
                frame = 5;

            float delta = visitor.Position.Y;
            // Frames 1 and 3 mix both axes, dropping vertical when horizontal dominates: (5, -2)
            // gives 5, (1, 3) gives 4. Other frames scroll by Y alone.
            if (frame == 1 || frame == 3)
            {
                float vertical = visitor.Position.Y;
                if (visitor.Position.X > 0f || visitor.Position.X < 0f)
                {
                    if (Math.Abs(visitor.Position.X) > Math.Abs(visitor.Position.Y))
                    {
                        vertical = 0f;
                    }
                }
                delta = vertical + visitor.Position.X;
            }

            if (target != null && _factory.Host.Settings.IsDirty)
            {
                _factory.Host.Refresh();
            }

            // A zero delta never scrolls; it only hides the view when FlushQueue reports true.
            if (delta == 0f)
            {
                if (_factory.Host.FlushQueue())
                    _factory.Host.SetVisible(false, 1f);
                return;
            }

            _factory.Host.Scroll(target, delta, frame, _factory.Host.Channel);
        }
    }
}
