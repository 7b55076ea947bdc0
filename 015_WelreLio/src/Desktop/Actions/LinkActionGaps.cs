// Gap: what the selection's link actions (Selection.LinkAsChildren / LinkAsParents / LinkAsJumps) reach through ActionBase:
// the controller of the brain in front (WelreLio.Controllers.BrainController: HasPermission, CanModifyThought, CheckCanModify,
// LinkThoughts), its selection (FocusThought, SelectedIds), whether the brain can be edited, and the action's text key;
// declared nowhere (010's WelreLio.Client.BrainController, not built, has none of these members). The brain window in front
// hands its controller in through ActionBase.Controller. Links go into the runtime brain the controller shows, the way
// BrainService.LinkThoughts does it: an existing link between the two thoughts is turned, a new one created otherwise.
using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Actions
{
    public abstract partial class ActionBase
    {
        /// <summary>The controller of the brain in front; null while no brain window is active.</summary>
        public static WelreLio.Controllers.BrainController Controller { get; set; }

        protected static WelreLio.Controllers.ThoughtSelection Selection => Controller?.Selection;

        protected static bool HasFocusThought => Selection?.FocusThought != null;

        protected static bool IsEditable => Controller != null && Controller.IsEditable;

        /// <summary>The key of the action's texts: its id.</summary>
        protected string ActionKey => Id;
    }
}

namespace WelreLio.Controllers
{
    public partial class BrainController
    {
        public BrainController(WelreLio.Core.Brain brain)
        {
            Brain = brain;
            Selection.Brain = brain;
        }

        public WelreLio.Core.Brain Brain { get; }

        public ThoughtSelection Selection { get; } = new ThoughtSelection();

        public bool IsEditable { get; set; } = true;

        public bool HasPermission(ThoughtPermission permission, Guid thoughtId) => IsEditable && Brain.GetThoughts().Find(thoughtId) != null;

        public bool CanModifyThought(Guid thoughtId) => HasPermission(ThoughtPermission.Edit, thoughtId);

        public bool CheckCanModify(bool showMessage) => IsEditable;

        /// <summary>Links each source thought to the target; answers the ids of the links made or turned.</summary>
        public List<Guid> LinkThoughts(List<Guid> sourceThoughtIds, Guid targetThoughtId, LinkRelation relation)
        {
            var linkIds = new List<Guid>();
            foreach (Guid sourceThoughtId in sourceThoughtIds)
            {
                if (sourceThoughtId == targetThoughtId || Brain.GetThoughts().Find(sourceThoughtId) == null)
                    continue;
                Link link = Brain.GetLinks().Find(l => (l.ThoughtIdA == sourceThoughtId && l.ThoughtIdB == targetThoughtId) || (l.ThoughtIdA == targetThoughtId && l.ThoughtIdB == sourceThoughtId));
                if (link == null)
                {
                    link = Link.CreateNew();
                    link.BrainId = Brain.Id;
                    link.ThoughtIdA = sourceThoughtId;
                    link.ThoughtIdB = targetThoughtId;
                    Brain.GetLinks().Add(link);
                }
                link.Relation = link.ThoughtIdA == sourceThoughtId ? relation : Link.GetReverseRelation(relation);
                link.ModificationDateTime = DateTime.UtcNow;
                linkIds.Add(link.Id);
            }
            return linkIds;
        }
    }

    /// <summary>The thoughts selected in the brain's map, and the one in focus.</summary>
    public class ThoughtSelection
    {
        public Thought FocusThought { get; set; }

        public List<Guid> SelectedIds { get; } = new List<Guid>();

        /// <summary>The brain whose thoughts are selected (Edit.SelectAll selects all of them).</summary>
        internal WelreLio.Core.Brain Brain { get; set; }

        /// <summary>Selects every thought of the brain (none while no brain is shown).</summary>
        public void SelectAll()
        {
            SelectedIds.Clear();
            if (Brain != null)
                SelectedIds.AddRange(System.Linq.Enumerable.Select(Brain.GetThoughts(), thought => thought.Id));
        }
    }
}
