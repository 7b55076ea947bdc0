/*
 * Gives brain menu commands a current brain and two guards on it: whether one exists, and whether
 * it is writable over a local connection.
 */
namespace WelreLio.Desktop.BrainCommands
{
    public abstract class ABrainExplorerMenuCommand: ABrainMenuCommand
    {
        /// <summary>
        /// Prefers the active explorer's brain and falls back to the brain list selection when
        /// there is no explorer or it holds no brain.
        /// </summary>
        protected WelreLio.Model.Brain CurrentBrain =>ABrainMenuCommand.ActiveExplorer?.Brain ?? BrainList.SelectedBrain;

        protected bool HasBrain
        {
            get
            {
                return CurrentBrain != null;
            }
        }

        protected bool IsLocalEditableBrain
        {
            get
            {
                if(!HasBrain ||
                CurrentBrain.IsReadOnly)
                return false;

                return CurrentBrain.Connection.Kind == Common.BrainConnection.ConnectionKind.Local;
            }
        }
    }
}
