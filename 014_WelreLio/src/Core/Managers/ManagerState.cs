/*
 * Lifecycle states for a manager, numbered 0 to 2: closed, opening, open.
 */
namespace WelreLio.Core.Managers {
    public enum ManagerState : int {
        Closed = 0,
        Opening = 1,
        Open = 2,
    }
}
