/*
 * Each class below is a view command bound by its ViewCommand attribute to one "View.Arrange.*"
 * identifier. It overrides only InboxSortMode, choosing one ThoughtViewArrangeSort value, and has
 * an empty constructor. Any arranging behaviour the commands share comes from
 * BaseInboxArrangeViewCommand. The forward and reverse variants differ only in the enum member
 * they return.
 */
using WelreLio.Common.ThoughtView;

namespace WelreLio.Desktop.View
{
    [ViewCommand("View.Arrange.DateCreated")]
    public class ArrangeByDateCreatedCommand : BaseInboxArrangeViewCommand
    {
        /// <summary>
        /// Read-only expression-bodied property: it returns the same constant on every read, so the
        /// instance holds no state.
        /// </summary>
        protected override ThoughtViewArrangeSort InboxSortMode => ThoughtViewArrangeSort.DateCreated;

        public ArrangeByDateCreatedCommand()
        {
        }
    }

    [ViewCommand("View.Arrange.DateActivated")]
    public class ArrangeByDateActivatedCommand : BaseInboxArrangeViewCommand
    {
        /// <summary>
        /// Same pattern as ArrangeByDateCreatedCommand, with the activation-date key.
        /// </summary>
        protected override ThoughtViewArrangeSort InboxSortMode => ThoughtViewArrangeSort.DateActivated;

        public ArrangeByDateActivatedCommand()
        {
        }
    }

    [ViewCommand("View.Arrange.NameReverse")]
    public class ArrangeByNameReverseCommand : BaseInboxArrangeViewCommand
    {
        /// <summary>
        /// The only member that separates this class from its siblings is this enum value; the same
        /// holds for the reverse-order classes that follow.
        /// </summary>
        protected override ThoughtViewArrangeSort InboxSortMode => ThoughtViewArrangeSort.NameReverse;

        public ArrangeByNameReverseCommand()
        {
        }
    }

    [ViewCommand("View.Arrange.TypeReverse")]
    public class ArrangeByTypeReverseCommand : BaseInboxArrangeViewCommand
    {
        protected override ThoughtViewArrangeSort InboxSortMode => ThoughtViewArrangeSort.TypeReverse;

        public ArrangeByTypeReverseCommand()
        {
        }
    }

    [ViewCommand("View.Arrange.DateModifiedReverse")]
    public class ArrangeByDateModifiedReverseCommand : BaseInboxArrangeViewCommand
    {
        protected override ThoughtViewArrangeSort InboxSortMode => ThoughtViewArrangeSort.DateModifiedReverse;

        public ArrangeByDateModifiedReverseCommand()
        {
        }
    }

    [ViewCommand("View.Arrange.DateCreatedReverse")]
    public class ArrangeByDateCreatedReverseCommand : BaseInboxArrangeViewCommand
    {
        protected override ThoughtViewArrangeSort InboxSortMode => ThoughtViewArrangeSort.DateCreatedReverse;

        public ArrangeByDateCreatedReverseCommand()
        {
        }
    }

    [ViewCommand("View.Arrange.DateActivatedReverse")]
    public class ArrangeByDateActivatedReverseCommand : BaseInboxArrangeViewCommand
    {
        protected override ThoughtViewArrangeSort InboxSortMode => ThoughtViewArrangeSort.DateActivatedReverse;

        public ArrangeByDateActivatedReverseCommand()
        {
        }
    }
}
