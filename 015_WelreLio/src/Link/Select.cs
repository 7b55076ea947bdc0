/*
 * Command that opens the link type menu for the link joining the main window's parent stack
 * thought and this command's model. GetLink does that lookup for both CanExecute and ExecuteImpl,
 * so the command can run only when such a link exists; ExecuteImpl repeats the lookup instead of
 * keeping the earlier result.
 */
namespace WelreLio.Links
{
    using Xwt;
    using WelreLio.Data;

    [UiCommandType("Link.Select")]
    public class Select : UiCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return GetLink() != null;
        }

        /// <summary>
        /// Scans the parent thought's links and returns the first whose two ends are the parent and
        /// the model in either order; returns null outside the main window, when there is no parent
        /// stack, or when nothing matches.
        /// </summary>
        private LinkInfo? GetLink()
        {
            if (IsMainWindowCommand)
            {
                var thought = MainWindow.ParentStack;
                if (thought == null)
                {
                    return null;
                }

                foreach (var link in Brains.GetThoughtExtra(thought.Id).Data.Links)
                {
                    if ((link.ThoughtIdA == thought.Id && this.Model.Id == link.ThoughtIdB) || (link.ThoughtIdB == thought.Id && this.Model.Id == link.ThoughtIdA))
                    {
                        return link;
                    }
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Visible only when the model is not valid, a model and an active thought both exist, and
        /// their ids differ.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            if (IsModelValid)
            {
                return false;
            }

            if (this.Model == null || MainWindow.ActiveThought == null)
            {
                return false;
            }

            var thoughtIdA = Model.Id;
            var thoughtIdB = MainWindow.ActiveThought?.Id;
            if (thoughtIdA == thoughtIdB)
            {
                return false;
            }

            return true;
        }

        protected override void ExecuteImpl(CommandContext commandContext)
        {
            var link = GetLink();
            if (link != null)
            {
                UIContext.MainView.ShowMenu(new LinkTypeMenu(link, MenuPosition.Auto));
            }
        }
    }
}
