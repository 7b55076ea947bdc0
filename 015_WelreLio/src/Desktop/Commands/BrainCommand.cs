/*
 * Base class for brain commands. It resolves the current brain from the active session and gives
 * subclasses checks to combine in CanExecute.
 */
using WelreLio.Core.Settings;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
    public abstract class BrainCommand : AppCommand
    {
        protected Brain CurrentBrain
        {
            get
            {
                // This falls back to BrainContext.CurrentBrain when there is no active session or
                // it has no brain; the hard cast throws if the active session is of another type.
                return ((BrainSession)AppCommand.ActiveSession)?.Brain ?? BrainContext.CurrentBrain;
            }
        }

        protected bool HasBrain
        {
            get
            {
                return CurrentBrain != null;
            }
        }

        protected bool CanEdit
        {
            get
            {
                if (!HasBrain || CurrentBrain.IsReadOnly)
                {
                    return false;
                }
                // Any access other than Owner yields false, even for a writable brain.
                return CurrentBrain.Info.Access == BrainAccess.Owner;
            }
        }
    }
}
