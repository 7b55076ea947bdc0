using WelreLio.Layout.Forces;
using WelreLio.Scene;

namespace WelreLio.Rendering.Effects
{
    public class ResetFactory : FactoryBase
    {
        public ResetFactory(ContextHost host) : base(host) { }

        public ResetModifier CreateResetModifier() => new ResetModifier(this);
    }

    public class ResetModifier : EffectBase
    {
        private ResetFactory _factory;

        /// <summary>
        /// Any two ResetModifiers compare equal, whatever their factory.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            if (!(obj is ResetModifier))
                return false;

            return true;
        }

        public ResetModifier(ResetFactory factory)
        {
            _factory = factory;
        }

        public override void Apply(IVisitor visitor)
        {
            // Only a controllable visitor resets the interface.
            if (visitor.Controllable)
                _factory.Host.UiHelper.Reset();
        }
    }
}
