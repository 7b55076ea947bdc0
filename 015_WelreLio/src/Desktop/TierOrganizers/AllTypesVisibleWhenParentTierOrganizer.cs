/*
 * Clears the keep-visible-when-parent flag to 0 on each thought in the rendered brain by passing
 * ShowAll to the shared static run in KeepVisibleWhenParentTierOrganizer. It is offered only when
 * both the experimental and the tier-organizing switches are on.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.TierOrganizers
{
    [TierOrganizerKey("Thought.AllTypesVisibleWhenParent")]
    public class AllTypesVisibleWhenParentTierOrganizer : KeepVisibleWhenParentTierOrganizer
    {
        #region Field Methods

        #region Find Methods

        public override bool IsTierOrganizerVisible(AvailableRunOperationsParameters avaliableRunOperationsParameters)
        {
            return IsExperimentalEnabled && IsTierOrganizingEnabled;
        }

        /// <summary>
        /// Reports true for any thought, so unlike the base class it does not need a parent of kind
        /// Type.
        /// </summary>
        public override bool IsTierOrganizerVisibleWhenParent(AvailableRunOperationsParameters avaliableRunOperationsParameters)
        {
            return true;
        }

        /// <summary>
        /// Returns false whatever value the flag holds, so the stored flag never blocks this
        /// organizer.
        /// </summary>
        public override bool ShouldRunBasedOnFieldData(AvailableRunOperationsParameters avaliableRunOperationsParameters)
        {
            return false;
        }

        protected override void PerformRun(AvailableRunOperationsParameters avaliableRunOperationsParameters)
        {
            KeepVisibleWhenParentTierOrganizer.PerformRun(DepthChildrenVisibilityFilter.ShowAll);
        }

        #endregion

        #endregion
    }
}
