/*
 * Enumerations shared across the canvas editor for scrolling, cursors, hit testing, selection and
 * load states, layout and alignment, drag-and-drop positions, text blocks and boxes, shapes,
 * content kinds, key commands and canvas actions. Most number their members consecutively, while
 * DropPosition and EdgeLines use values that combine as bits. Several start at 1, so their default
 * value of 0 names no member.
 */
using WelreLio._x_x_xxx__xx__x_xxx_x___;

namespace Ixlerio;

/// <summary>
/// Starts at 1, so default(ScrollDirection), which is 0, matches no direction.
/// </summary>
public enum ScrollDirection {
    Up = 1,
    Down = 2,
    Left = 3,
    Right = 4,
}

public enum CursorKind {
    Default = 0,
    Arrow = 1,
    Hand = 2,
    IBeam = 3,
    Wait = 4,
    Cross = 5,
    SizeAll = 6,
    SizeNS = 7,
    SizeWE = 8,
    SizeNWSE = 9,
    SizeNESW = 10,
    /// <summary>
    /// Finger has the same value as Hand, so comparisons and switches cannot tell the two apart.
    /// </summary>
    Finger = Hand, // the Windows editor view's name for the hand
}

public enum HitArea {
    None = 0,
    Body = 1,
    Header = 2,
    Border = 3,
    Handle = 4,
}

public enum SelectionState {
    None = 0,
    Partial = 1,
    Full = 2,
}

public enum ToggleState {
    Off = 0,
    On = 1,
    Indeterminate = 2,
}

public enum LoadState {
    None = 0,
    Pending = 1,
    Loading = 2,
    Loaded = 3,
    Failed = 4,
}

public enum Orientation {
    Horizontal = 0,
    Vertical = 1,
}

public enum SortOrder {
    None = 0,
    Ascending = 1,
    Descending = 2,
}

public enum ZoomMode {
    None = 0,
    FitWidth = 1,
    FitHeight = 2,
    FitPage = 3,
    Custom = 4,
}

public enum EditMode {
    None = 0,
    Select = 1,
    Edit = 2,
    Move = 3,
    Resize = 4,
}

internal enum TextChangeKind {
    None = 0,
    Insert = 1,
    Delete = 2,
    Replace = 3,
}

public enum VerticalAlignment {
    Top = 0,
    Middle = 1,
    Bottom = 2,
}

public enum TextAlignment {
    /// <summary>
    /// Unknown is 0, so an unset alignment field reads as Unknown rather than Default.
    /// </summary>
    [UmbraPreserve] Unknown = 0,
    [UmbraPreserve] Default = 1,
    [UmbraPreserve] Left = 2,
    [UmbraPreserve] Center = 3,
    [UmbraPreserve] Right = 4,
}

/// <summary>
/// Values are powers of two, so positions combine with bitwise operators.
/// </summary>
public enum DropPosition {
    None = 0,
    Inside = 1,
    Before = 2,
    After = 4,
    Replace = 8,
    /// <summary>
    /// Any is 7, Inside | Before | After; Replace (8) is outside it, so Any &amp; Replace is 0.
    /// </summary>
    Any = 7,
}

public enum ImageFit {
    None = 0,
    Fill = 1,
    Contain = 2,
    Cover = 3,
}

public enum InlineStyle {
    None = 0,
    Bold = 1,
    Italic = 2,
    Underline = 3,
    Strikethrough = 4,
    Code = 5,
}

/// <summary>
/// Visible is 0, so a default value is Visible.
/// </summary>
public enum Visibility {
    Visible = 0,
    Hidden = 1,
}

public enum KeyCommand {
    None = 0,
    Left = 1,
    Right = 2,
    Up = 3,
    Down = 4,
    Home = 5,
    End = 6,
    PageUp = 7,
    PageDown = 8,
    Backspace = 9,
    Delete = 10,
    Enter = 11,
    Tab = 12,
    Escape = 13,
    SelectAll = 14,
    Copy = 15,
    Cut = 16,
    Paste = 17,
    Undo = 18,
    Redo = 19,
}

/// <summary>
/// Unknown is 0 as in TextAlignment; H1 through H6 run from 2 to 7, so a heading's level is its
/// value minus 1.
/// </summary>
public enum BlockType {
    [UmbraPreserve] Unknown = 0,
    [UmbraPreserve] Normal = 1,
    [UmbraPreserve] H1 = 2,
    [UmbraPreserve] H2 = 3,
    [UmbraPreserve] H3 = 4,
    [UmbraPreserve] H4 = 5,
    [UmbraPreserve] H5 = 6,
    [UmbraPreserve] H6 = 7,
    [UmbraPreserve] Code = 8,
    [UmbraPreserve] HR = 9,
    [UmbraPreserve] BulletUnordered = 10,
    [UmbraPreserve] BulletTodo = 11,
    [UmbraPreserve] BulletDone = 12,
    [UmbraPreserve] BulletOrdered = 13,
    /// <summary>
    /// A separate value of 14, not a sum of BulletTodo and BulletDone.
    /// </summary>
    [UmbraPreserve] BulletTodoOrDone = 14,
    [UmbraPreserve] Table = 15,
}

public enum BoxStyle {
    [UmbraPreserve] Simple = 0,
    [UmbraPreserve] Borderless = 1,
    [UmbraPreserve] AutoScaling = 2,
    [UmbraPreserve] MultiColumn = 3,
    [UmbraPreserve] SingleLine = 4,
}

/// <summary>
/// Like ShapeKind, numbering starts at 1, so 0 is no corner.
/// </summary>
public enum Corner {
    TopLeft = 1,
    TopRight = 2,
    BottomLeft = 3,
    BottomRight = 4,
}

public enum ShapeKind {
    Rectangle = 1,
    RoundedRectangle = 2,
    Ellipse = 3,
    Line = 4,
    Arrow = 5,
    Path = 6,
}

public enum EdgeLines {
    [UmbraPreserve] None = 0,
    [UmbraPreserve] Top = 1,
    [UmbraPreserve] Bottom = 2,
    /// <summary>
    /// Both is 3, Top | Bottom, so testing a value against Top or Bottom with &amp; also matches
    /// Both.
    /// </summary>
    [UmbraPreserve] Both = 3,
}

public enum ContentKind {
    None = 0,
    Text = 1,
    Markdown = 2,
    Html = 3,
    Image = 4,
    Svg = 5,
    Math = 6,
    Link = 7,
    File = 8,
    Video = 9,
    Audio = 10,
    Table = 11,
    Code = 12,
    Quote = 13,
    List = 14,
    Heading = 15,
    Divider = 16,
    Embed = 17,
    Unknown = 18,
}

/// <summary>
/// None is 0, so an action left unset reads as None; the others run consecutively from 1 to 34.
/// </summary>
public enum CanvasAction {
    None = 0,
    Click = 1,
    DoubleClick = 2,
    RightClick = 3,
    DragStart = 4,
    Drag = 5,
    DragEnd = 6,
    Drop = 7,
    Hover = 8,
    HoverEnd = 9,
    Scroll = 10,
    Zoom = 11,
    KeyDown = 12,
    KeyUp = 13,
    TextInput = 14,
    Focus = 15,
    Blur = 16,
    Select = 17,
    Deselect = 18,
    Copy = 19,
    Cut = 20,
    Paste = 21,
    Delete = 22,
    Undo = 23,
    Redo = 24,
    Insert = 25,
    Resize = 26,
    Move = 27,
    Open = 28,
    Close = 29,
    Expand = 30,
    Collapse = 31,
    LinkClick = 32,
    ContextMenu = 33,
    Refresh = 34,
}
