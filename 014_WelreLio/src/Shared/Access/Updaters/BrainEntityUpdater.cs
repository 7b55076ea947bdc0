/*
 * Overwrites a brain entity's creation and modification times, display name and contents from its
 * source fields and a contents delegate, ignoring the previous version, unlike the merge updater
 * which falls back to it.
 */
using System;

namespace WelreLio.Shared.Access.Updaters
{
    public class BrainEntityUpdater : EntityUpdater<BrainEntity>
    {
        private Func<BrainEntity, EntityContents> contentsProvider;

        public BrainEntityUpdater(Func<BrainEntity, EntityContents> contentsProvider)
        {
            this.contentsProvider = contentsProvider;
        }

        protected override void Apply(BrainEntity previous, BrainEntity current)
        {
            current.CreationTime = current.SourceCreationTime;
            current.ModificationTime = current.SourceModificationTime;
            current.DisplayName = current.Label;
            current.Contents = contentsProvider.Invoke(current);
        }
    }
}
