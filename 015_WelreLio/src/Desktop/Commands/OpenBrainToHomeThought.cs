/*
 * Opens an online remote brain in the current tab after clearing its stored history. It uses the
 * same enable rule and open-limit check as the other open commands.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Desktop.Commands
{
    [CommandDescriptor("Brain.OpenBrainToHomeThought")]
    public class OpenBrainToHomeThought : CommandBase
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
                // The history is cleared before Open so the brain opens without its stored list;
                // the cast types the null as a List<Guid>.
                App.Brains.SetHistory(Brain.BrainId, Brain.UserId, (List<Guid>)null);
                BrainsOpener.Tabs.Open(Brain);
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
