// Gap: the base of EntityReference, declared nowhere: a reference to one entity (its id), marked as included in or
// excluded from what the reference is used for by the derived reference's Include / Exclude.
using System;

namespace WelreLio.Core.References
{
    public abstract class EntityIdentity
    {
        protected EntityIdentity(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }

        public bool IsIncluded { get; private set; }

        protected void Include()
        {
            IsIncluded = true;
        }

        protected void Exclude()
        {
            IsIncluded = false;
        }
    }
}
