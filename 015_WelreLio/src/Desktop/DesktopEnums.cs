/*
 * Defines seven enums. Every member has an explicit integer value running up from zero without
 * gaps, so each member's number matches its suffix, and default(T) for any of these enums is the
 * zero member.
 */
namespace WelreLio.Desktop
{
    /// <summary>
    /// Twenty-five members, 0 through 24. Casting an int outside that range still compiles and
    /// yields an unnamed value.
    /// </summary>
    public enum DesktopAction
    {
        Action0 = 0,
        Action1 = 1,
        Action2 = 2,
        Action3 = 3,
        Action4 = 4,
        Action5 = 5,
        Action6 = 6,
        Action7 = 7,
        Action8 = 8,
        Action9 = 9,
        Action10 = 10,
        Action11 = 11,
        Action12 = 12,
        Action13 = 13,
        Action14 = 14,
        Action15 = 15,
        Action16 = 16,
        Action17 = 17,
        Action18 = 18,
        Action19 = 19,
        Action20 = 20,
        Action21 = 21,
        Action22 = 22,
        Action23 = 23,
        Action24 = 24,
    }

    public enum DesktopState
    {
        State0 = 0,
        State1 = 1,
        State2 = 2,
        State3 = 3,
        State4 = 4,
    }

    /// <summary>
    /// Six members, 0 through 5.
    /// </summary>
    public enum DesktopMode
    {
        Mode0 = 0,
        Mode1 = 1,
        Mode2 = 2,
        Mode3 = 3,
        Mode4 = 4,
        Mode5 = 5,
    }

    public enum DesktopStatus
    {
        Status0 = 0,
        Status1 = 1,
        Status2 = 2,
        Status3 = 3,
        Status4 = 4,
    }

    /// <summary>
    /// Nine members, 0 through 8.
    /// </summary>
    public enum DesktopView
    {
        View0 = 0,
        View1 = 1,
        View2 = 2,
        View3 = 3,
        View4 = 4,
        View5 = 5,
        View6 = 6,
        View7 = 7,
        View8 = 8,
    }

    /// <summary>
    /// Three members, 0 through 2, which is the fewest of the seven enums.
    /// </summary>
    public enum DesktopLevel
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
    }

    public enum DesktopKind
    {
        Kind0 = 0,
        Kind1 = 1,
        Kind2 = 2,
        Kind3 = 3,
    }
}
