/*
 * Contract for an attachment's target entity: call Prepare before reading EntityType and EntityId;
 * IsNewEntity and ParentThoughtId describe a created thought.
 */
using System;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment; // its nested types

namespace WelreLio.Client.AttachmentCreation
{
    public interface IAttachmentDestination
    {
        bool Prepare(BrainContext brainContext, string proposedThoughtName, bool activateLastCreatedThought);
        EntityType EntityType { get; }
        Guid EntityId { get; }
        bool IsNewEntity { get; }

        Guid ParentThoughtId { get; }
    }
}
