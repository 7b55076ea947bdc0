using WelreLio.Layout.Forces;
using WelreLio.Scene;
using WelreLio.ThoughtNode.Models;

namespace WelreLio.Rendering.Effects
{
    public class LinkFactory : FactoryBase
    {
        public DrawSurface Owner;

        public LinkFactory(ContextHost host) : base(host) { }

        public NodeLink CreateLink(ForceLayout layout, IThought thought)
        {
            return new NodeLink(this, layout, thought);
        }
    }

    public class NodeLink : EffectBase
    {
        private LinkFactory _factory;
        private ForceLayout _layout;
        private IThought _thought;

        public NodeLink(LinkFactory factory, ForceLayout layout, IThought thought)
        {
            _factory = factory;
            _layout = layout;
            _thought = thought;
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            NodeLink other = obj as NodeLink;
            if (other == null)
            {
                return false;
            }

            // Equal only for the same layout instance and the same thought Id; the casts throw
            // when an IThought is not a Thought.
            return ReferenceEquals(_layout, other._layout) && ((Thought)_thought).Id == ((Thought)other._thought).Id;
        }

        public override void Update(IVisitor visitor)
        {
            if (visitor.Controllable)
                _factory.Host.Select(((Thought)_thought).Id);
        }

        public override void Apply(IVisitor visitor)
        {
            if (visitor.Controllable)
                _factory.Host.UiHelper.ShowLink(_thought, _layout.Root);
        }

        public override void Attach(IVisitor visitor)
        {
            // Icon models attach even when not controllable. The surface is keyed by the thought's
            // Id and added before the connection is made.
            if (visitor.Controllable || visitor.ModelType == ModelType.Icon)
            {
                _factory.Host.AddSurface(new DrawSurface(((Thought)_thought).Id, Account.SurfaceKind.Shared, DrawDefaults.Palette));
                _factory.Host.Connect(_layout.Anchor, _thought);
            }
        }

        public override void Detach(IVisitor visitor)
        {
            // visitor.SkinEntity must be a NodeLink; its layout root is released and its thought
            // removed before resuming.
            NodeLink link = visitor.SkinEntity as NodeLink;
            _factory.Host.Graph.Release(((Thought)link._layout.Root).Id);
            _factory.Host.Graph.Remove(((Thought)link._thought).Id);
            _factory.Host.TryResume();
        }
    }
}
