/*
 * Opens an online remote brain in a separate window when no brain is open and the opener allows
 * it; visibility follows the enable rule.
 */
using System;
using Xwt;

namespace WelreLio.Desktop.Commands
{
    [CommandDescriptor("Brain.OpenBrainInNewWindow")]
    public class OpenBrainInNewWindow : CommandBase
    {
        public override bool IsEnabledInternal(BrainScreen brainScreen)
        {
            return RemoteBrainAccess && !MenuCommand.IsBrainOpen && !Brain.IsOffline;
        }

        public override bool IsVisibleInternal(BrainScreen brainScreen)
        {
            return IsEnabledInternal(brainScreen);
        }

        protected override void RunInternal(BrainScreen brainScreen)
        {
            if (BrainsOpener.CanOpenBrain(Brain.UserId, Brain.BrainId, false))
            {
                // Passes null for both the optional Guid and the window rectangle, so
                // OpenInNewWindow gets no values for them.
                BrainsOpener.OpenInNewWindow(Brain, default(Guid?), default(Rectangle?));
            }
        }

        public override bool HideMenuCommand
        {
            get
            {
                return false;
            }
        }

        public override bool CommandAlwaysAvailable
        {
            get
            {
                return false;
            }
        }
    }
}
