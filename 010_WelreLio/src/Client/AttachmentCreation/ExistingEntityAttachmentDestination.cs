/*
 * Points an attachment at an entity that already exists, identified by the id and type given to
 * the constructor. Prepare does no work and returns true, IsNewEntity is false, and reading
 * ParentThoughtId throws NotSupportedException.
 */
using System;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment; // its nested types

namespace WelreLio.Client.AttachmentCreation
{
    public sealed class ExistingEntityAttachmentDestination : IAttachmentDestination
    {
        public ExistingEntityAttachmentDestination(Guid entityId, EntityType entityType)
        {
            EntityId = entityId;
            EntityType = entityType;
        }

        public Guid EntityId { get; private set; }
        public EntityType EntityType { get; private set; }
        public bool IsNewEntity { get { return false; } }
        public Guid ParentThoughtId { get { throw new NotSupportedException(); } }
        public bool Prepare(BrainContext brainContext, string proposedThoughtName, bool activateLastCreatedThought)
        {
            return true;
        }
    }
}
