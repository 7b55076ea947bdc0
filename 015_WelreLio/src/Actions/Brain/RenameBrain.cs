/*
 * Lets the user rename the current brain: a single-line dialog collects the new name, then a
 * BrainInfo copied from the brain gets that name and is renewed.
 */
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Extension;

namespace WelreLio.Actions.Brains
{
    [Extension.App.Action("Brain.RenameBrain")]
    public class RenameBrain : BrainAction
    {
        public override bool IsActive(AppContext appContext)
        {
            // Local brains and brains the user cannot modify keep the action visible but disabled,
            // because IsVisible only checks Enabled.
            return Enabled && !CurrentBrain.IsLocal && CanModify;
        }

        public override bool IsVisible(AppContext appContext)
        {
            return Enabled;
        }

        protected override void Execute(AppContext context)
        {
            // The brain is captured before the dialog runs, so the rename applies to the brain
            // that was current when the action started.
            WelreLio.Client.Brain brain = CurrentBrain;
            string newBrainName = null;
            var single = new LineEditSingle(Res.Get(ResStrings.NewBrainName, 0, false), Res.Get(ResStrings.EnterNewBrainName, 0, false),
                CurrentBrain.Name, 1024, newName => newBrainName = newName, false);
            single.Run(AppAction.ParentWindow);
            // newBrainName stays null unless the dialog's callback ran, so a cancelled or blank
            // entry leaves the brain unchanged.
            if (!string.IsNullOrWhiteSpace(newBrainName))
            {
                var brainInfo = ValviDex.IoC.Get<BrainInfo>();
                brainInfo.CopyFrom(brain);
                brainInfo.SetName(newBrainName);
                brainInfo.Renew(false);
            }
        }
    }
}
