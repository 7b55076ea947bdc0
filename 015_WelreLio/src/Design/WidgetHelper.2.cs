/*
 * Plain enumerations shared by the design layer for resync causes, embedded mouse events, native
 * dialog kinds, appearance, platform, panel sides, keys, cursors, file-open outcomes, attachment
 * view kinds, zoom, window state, docking and progress. None of them sets explicit values, so each
 * member takes its position from zero.
 */
namespace WelreLio.Design
{
    internal enum Test
    {
        TheOne,
        TheTwo,
        TheThree
    }

    /// <summary>
    /// None is the first member and so the value 0, meaning default(NeedResyncReason) reads as no
    /// resync.
    /// </summary>
    public enum NeedResyncReason
    {
        None,
        WindowReSize,
        Open,
        Close
    }

    public enum EmbeddedMouseEventType
    {
        Moved,
        ButtonPressed,
        ButtonReleased
    }

    public enum NativeDialogKind
    {
        Information,
        Warning,
        Error,
        Question,
        Confirmation
    }

    public enum SystemAppearance
    {
        Light,
        Dark,
        HighContrast
    }

    public enum PlatformKind
    {
        Unknown,
        Windows,
        MacOS,
        Linux,
        IOS,
        Android
    }

    public enum PanelSide
    {
        Left,
        Right,
        Bottom
    }

    public enum Key
    {
        RightArrow,
        Delete
    }

    public enum CursorKind
    {
        Arrow,
        Hand,
        IBeam,
        Wait,
        Move
    }

    public enum OpenFileResult
    {
        Succeeded,
        NotFound,
        AccessDenied,
        NoAssociatedApplication,
        Failed
    }

    public enum AttachmentWebViewKind
    {
        Web,
        Pdf,
        Office,
        Media
    }

    public enum ZoomMode
    {
        ActualSize,
        FitWidth,
        FitPage
    }

    public enum NativeWindowState
    {
        Normal,
        Minimized,
        Maximized,
        FullScreen
    }

    /// <summary>
    /// None is 0 here, so an unset DockPosition is undocked rather than any edge or corner.
    /// </summary>
    public enum DockPosition
    {
        None,
        Left,
        Right,
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// None is 0, so a default ProgressState shows no progress.
    /// </summary>
    public enum ProgressState
    {
        None,
        Indeterminate,
        Normal
    }
}
