/*
 * Keeps the current visual state and a snapshot of it, and notifies the host only when the state
 * differs from the snapshot. TakeSnapshot has to run before the changes so that CommitChanges
 * compares against the earlier state.
 */
namespace WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_
{
    public partial class VisualStateManager
    {
        private _xx__x__xxx_x_xxxxxxx_ _host;

        private VisualStateManager.StateData _current;

        private VisualStateManager.StateData _snapshot;

        public VisualStateManager(_xx__x__xxx_x_xxxxxxx_ host)
        {
            _host = host;
            _snapshot = new VisualStateManager.StateData();
            _current = new VisualStateManager.StateData();
        }

        public void TakeSnapshot()
        {
            _snapshot.CopyFrom(_current);
        }

        public void CommitChanges()
        {
            // Without a prior TakeSnapshot, the snapshot is still in its cleared state, so any
            // non-empty current state triggers both host calls.
            if (!_current.IsSameAs(_snapshot))
            {
                _host.___x___xx___xxx__x____x_();
                _host.__xx_xxx_xx____xxx__xx();
            }

            _snapshot.Clear();
        }

        public void Reset()
        {
            // Only _current is cleared; a pending snapshot is kept, so a later CommitChanges sees
            // the difference.
            _current.Clear();
        }

        public void ResetThoughtState(CanvasThoughtItem thought)
        {
            SetThoughtState(thought, CanvasThoughtItem.ThoughtVisualState.____x__x__xx_xxx_x_xxx_x);
        }
    }
}
