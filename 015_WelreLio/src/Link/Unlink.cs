/*
 * Command that removes links in one of two modes chosen by IsModelValid. With a valid model it is
 * always visible and asks the main view to unlink. Otherwise it is visible for a model whose id
 * differs from the active thought's, and unlinks only that model's id through BrainActions.
 * CanExecute decides separately: in the main window it needs a link between the parent stack
 * thought and the model that the brain allows unlinking, and elsewhere it checks only IsEnabled.
 */
namespace WelreLio.Links
{
    using System;
    using System.Collections.Generic;
    using WelreLio.Data;

    [UiCommandType("Link.Unlink")]
    public class Unlink : UiCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            if (IsMainWindowCommand)
            {
                var thought = MainWindow.ParentStack;
                if (thought == null)
                {
                    return false;
                }

                // Only the first matching link, in either direction, is tested with CanUnlink; any
                // later match is never consulted.
                foreach (var link in Brains.GetThoughtExtra(thought.Id).Data.Links)
                {
                    if ((link.ThoughtIdA == thought.Id && this.Model.Id == link.ThoughtIdB) || (link.ThoughtIdB == thought.Id && this.Model.Id == link.ThoughtIdA))
                    {
                        return Brains.CanUnlink(LinkDirection.Both, link.Id);
                    }
                }

                return false;
            }

            return IsEnabled;
        }

        public override bool IsVisible(CommandContext context)
        {
            if (IsModelValid)
            {
                return true;
            }

            if (Model == null || MainWindow.ActiveThought == null)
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
            if (IsModelValid)
            {
                UIContext.MainView.UnlinkThoughts();
            }
            else
            {
                // The call takes a read-only collection of ids, so the single model id is wrapped
                // in a one-item list.
                BrainActions.UnlinkThoughts(new List<Guid> { Model.Id }.AsReadOnly());
            }
        }
    }
}
