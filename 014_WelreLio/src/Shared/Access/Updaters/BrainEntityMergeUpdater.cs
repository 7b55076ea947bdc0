/*
 * Recomputes a brain entity's timestamps, display name, contents and description from its source
 * fields. When an earlier version exists, it then fills any gaps from that version. The contents
 * come from a delegate supplied at construction, which is invoked once on each Apply.
 */
using System;

namespace WelreLio.Shared.Access.Updaters
{
    public class BrainEntityMergeUpdater : EntityUpdater<BrainEntity>
    {
        private Func<BrainEntity, EntityContents> contentsProvider;

        public BrainEntityMergeUpdater(Func<BrainEntity, EntityContents> contentsProvider)
        {
            this.contentsProvider = contentsProvider;
        }

        /// <summary>
        /// Source values are copied first, so each check below sees only what the source supplied.
        /// For example, a null SourceCreationTime leaves CreationTime without a value, and the
        /// previous CreationTime is used instead.
        /// </summary>
        protected override void Apply(BrainEntity previous, BrainEntity current)
        {
            current.CreationTime = current.SourceCreationTime;
            current.ModificationTime = current.SourceModificationTime;
            current.DisplayName = current.Label;
            current.Contents = contentsProvider.Invoke(current);
            current.Description = current.SourceDescription;

            if (previous != null)
            {
                if (current.CreationTime.HasValue == false)
                {
                    current.CreationTime = previous.CreationTime;
                }

                if (current.ModificationTime.HasValue == false)
                {
                    current.ModificationTime = previous.ModificationTime;
                }

                if (current.DisplayName == null)
                {
                    // Falls back to the previous Name when the previous DisplayName is null or
                    // empty.
                    current.DisplayName = String.IsNullOrEmpty(previous.DisplayName) ? previous.Name : previous.DisplayName;
                }

                // When the storage format is anything other than None, non-empty previous contents
                // replace the freshly provided contents, even though the provider has already been
                // invoked.
                if (current.DataContext.StorageFormat != DataStorageFormat.None)
                {
                    if (previous.Contents.IsEmpty == false)
                    {
                        current.Contents = previous.Contents;
                    }
                }

                if (String.IsNullOrEmpty(current.Description))
                {
                    current.Description = previous.Description;
                }
            }
        }
    }
}
