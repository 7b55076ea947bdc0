// Gap: the base of ObjectChange, declared nowhere: a change of one object (its id), marked as a creation or a deletion
// by the derived change's MarkCreated / MarkDeleted.
using System;

namespace WelreLio.Core.Changes
{
    public abstract class ObjectChangeBase
    {
        protected ObjectChangeBase(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }

        public bool IsCreated { get; private set; }

        public bool IsDeleted { get; private set; }

        protected void MarkCreated()
        {
            IsCreated = true;
        }

        protected void MarkDeleted()
        {
            IsDeleted = true;
        }
    }
}
