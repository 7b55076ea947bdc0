/*
 * Creates a Normal thought to receive an attachment. The thought is linked as a child of the given
 * parent, or left floating when the parent id is Guid.Empty. EntityId holds the first returned
 * thought's id once creation succeeds.
 */
using System;
using System.Linq;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment; // its nested types
using WelreLio.Core.Response;

namespace WelreLio.Client.AttachmentCreation
{
    public sealed class NewThoughtAttachmentDestination : IAttachmentDestination
    {
        private readonly Guid parentId;
        private bool isPrepared;

        public NewThoughtAttachmentDestination(Guid parentId)
        {
            this.parentId = parentId;
        }

        public Guid EntityId { get; private set; }
        public EntityType EntityType { get { return EntityType.Thought; } }
        public bool IsNewEntity { get { return true; } }
        public Guid ParentThoughtId { get { return parentId; } }
        public bool Prepare(BrainContext brainContext, string proposedThoughtName, bool activateLastCreatedThought)
        {
            // A second call returns true without creating again, even after a failed first
            // attempt, because the flag is set before CreateThought runs.
            if (isPrepared)
                return true;
            isPrepared = true;

            var result = brainContext.CreateThought(parentId, parentId != Guid.Empty ? LinkRelation.Child : LinkRelation.Floating, proposedThoughtName, ThoughtKind.Normal, activateLastCreatedThought: activateLastCreatedThought);
            if (result.IsSuccess())
                this.EntityId = result.Thoughts.First().Id;
            return result.IsSuccess();
        }
    }
}
