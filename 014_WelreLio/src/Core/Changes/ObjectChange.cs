/*
 * Records a change to one stored object as its id and entity type, plus the thought kind when the
 * object is a thought. Instances come only from the static factories, and the result can be
 * chained straight into MarkCreated or MarkDeleted.
 */
namespace WelreLio.Core.Changes
{
    public sealed class ObjectChange : ObjectChangeBase
    {
        /// <summary>
        /// ForThought copies this from the thought; every other factory stores
        /// ThoughtKind.Undefined.
        /// </summary>
        public WelreLio.Core.Model.ThoughtKind Kind { get; }
        public WelreLio.Core.EntityKind ObjectType { get; }

        public static ObjectChange ForLink(System.Guid linkId)
        {
            return new ObjectChange(linkId, WelreLio.Core.EntityKind.Link, WelreLio.Core.Model.ThoughtKind.Undefined);
        }

        public static ObjectChange ForAttachment(System.Guid attachmentId)
        {
            return new ObjectChange(attachmentId, WelreLio.Core.EntityKind.Attachment, WelreLio.Core.Model.ThoughtKind.Undefined);
        }

        public static ObjectChange ForNote(System.Guid noteId)
        {
            return new ObjectChange(noteId, WelreLio.Core.EntityKind.Note, WelreLio.Core.Model.ThoughtKind.Undefined);
        }

        /// <summary>
        /// A null thought throws NullReferenceException when Id is read.
        /// </summary>
        public static ObjectChange ForThought(WelreLio.Core.Model.Thought thought)
        {
            return new ObjectChange(thought.Id, WelreLio.Core.EntityKind.Thought, thought.Kind);
        }

        /// <summary>
        /// Private, so the factories are the only way to pair an id with an entity type.
        /// </summary>
        private ObjectChange(System.Guid id, WelreLio.Core.EntityKind objectType, WelreLio.Core.Model.ThoughtKind kind) : base(id)
        {
            ObjectType = objectType;
            Kind = kind;
        }

        /// <summary>
        /// Calls the base version and returns this, so a change can be built and marked in one
        /// expression, such as ObjectChange.ForNote(id).MarkCreated().
        /// </summary>
        public ObjectChange MarkCreated()
        {
            base.MarkCreated();
            return this;
        }

        public ObjectChange MarkDeleted()
        {
            base.MarkDeleted();
            return this;
        }
    }
}
