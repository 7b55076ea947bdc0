/*
 * Records an immutable, directed link between two Elements, tagged with a kind string and an
 * untyped payload.
 */
using Ixlerio.Elements;

namespace Ixlerio.Markup {
    public class ElementRelation {
        public readonly Element Source;
        public readonly Element Target;
        public readonly object Payload;
        public readonly string Kind;
        /// <summary>
        /// The constructor takes kind before payload, the reverse of the field order.
        /// </summary>
        public ElementRelation(Element source, Element target, string kind, object payload) {
            Source = source;
            Target = target;
            Kind = kind;
            Payload = payload;
        }
    }
}
