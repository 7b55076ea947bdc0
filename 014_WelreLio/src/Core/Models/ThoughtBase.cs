/*
 * Holds the identifying data of a thought, namely its source id and access context, kind, type,
 * access level and a created flag, all set through one constructor that also assigns a new random
 * id.
 */
using System;
using WelreLio.Infrastructure;
using WelreLio.Sync;

namespace WelreLio.Core.Models
{
    public class ThoughtBase
    {
        public Guid Id { get; set; }

        public string SourceThoughtId { get; set; }

        public string SourceAccessContext { get; set; }

        public ThoughtKinds.Kind Kind { get; set; }

        public Guid TypeId { get; set; }

        public ThoughtType ThoughtType { get; set; }

        public AccessLevel AccessLevel { get; set; }

        public bool IsCreated { get; set; }

        public ThoughtBase(string sourceThoughtId, string sourceAccessContext, ThoughtKinds.Kind kind, Guid typeId, ThoughtType thoughtType, AccessLevel accessLevel, bool isCreated)
        {
            // Id is never taken from the arguments, so two thoughts built from the same source
            // values still get distinct ids.
            Id = Guid.NewGuid();
            SourceThoughtId = sourceThoughtId;
            SourceAccessContext = sourceAccessContext;
            Kind = kind;
            TypeId = typeId;
            ThoughtType = thoughtType;
            AccessLevel = accessLevel;
            IsCreated = isCreated;
        }
    }
}
