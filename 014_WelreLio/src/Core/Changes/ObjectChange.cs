namespace WelreLio.Core.Changes
{
    public sealed class ObjectChange : ObjectChangeBase
    {
        public WelreLio.Core.Model.ThoughtKind Kind { get; }
        public WelreLio.Core.Model.ObjectType ObjectType { get; }

        public static ObjectChange ForLink(System.Guid linkId)
        {
            return new ObjectChange(linkId, WelreLio.Core.Model.ObjectType.Link, WelreLio.Core.Model.ThoughtKind.Undefined);
        }

        public static ObjectChange ForAttachment(System.Guid attachmentId)
        {
            return new ObjectChange(attachmentId, WelreLio.Core.Model.ObjectType.Attachment, WelreLio.Core.Model.ThoughtKind.Undefined);
        }

        public static ObjectChange ForNote(System.Guid noteId)
        {
            return new ObjectChange(noteId, WelreLio.Core.Model.ObjectType.Note, WelreLio.Core.Model.ThoughtKind.Undefined);
        }

        public static ObjectChange ForThought(WelreLio.Core.Model.Thought thought)
        {
            return new ObjectChange(thought.Id, WelreLio.Core.Model.ObjectType.Thought, thought.Kind);
        }

        private ObjectChange(System.Guid id, WelreLio.Core.Model.ObjectType objectType, WelreLio.Core.Model.ThoughtKind kind) : base(id)
        {
            ObjectType = objectType;
            Kind = kind;
        }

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
