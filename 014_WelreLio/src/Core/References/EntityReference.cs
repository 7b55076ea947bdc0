/*
 * Identifies an entity by id together with its entity type and, for thoughts, the thought kind.
 * Instances come only from the static factories, which fix the type. Include and Exclude return
 * the same instance as EntityReference so calls can be chained.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Core.References
{
  public sealed class EntityReference : EntityIdentity
  {
    public ThoughtKind Kind
    {
      get;
    }

    public EntityType Type
    {
      get;
    }

    public static EntityReference ForLink(Guid id)
    {
      return new EntityReference(id, EntityType.Link, ThoughtKind.Undefined);
    }

    public static EntityReference ForAttachment(Guid id)
    {
      return new EntityReference(id, EntityType.Attachment, ThoughtKind.Undefined);
    }

    public static EntityReference ForBrain(Guid id)
    {
      return new EntityReference(id, EntityType.Brain, ThoughtKind.Undefined);
    }

    public static EntityReference ForThought(Model.Thought thought)
    {
      return new EntityReference(thought.Id, EntityType.Thought, thought.Kind);
    }

    private EntityReference(Guid id, EntityType type, ThoughtKind kind) : base(id)
    {
      this.Type = type;
      this.Kind = kind;
    }

    /// <summary>
    /// The new modifier hides the base method, so a call through an EntityIdentity variable runs
    /// only the base version.
    /// </summary>
    public new EntityReference Include()
    {
      base.Include();
      return this;
    }

    public new EntityReference Exclude()
    {
      base.Exclude();
      return this;
    }
  }
}
