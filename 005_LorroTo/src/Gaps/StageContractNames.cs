// Join: the macOS front end's views and services implement the contracts the UI declares (015 Design/WidgetHelper.cs,
// Desktop/Updates/IPlatformUpdateLogic.cs) under the same names, reached here through usings (StageContracts ...)
// that no file fills; these names hand on to them.
// Checked member by member: IFileTypeAccessor and IPlatformUpdateLogic are the contracts the Mac classes implement
// (MacFileTypeAccessor.2.cs, MacUpdates.cs, MacUpdateLogic.cs: the same members). The views' and utilities' contracts
// declared in Design are another version: the Mac classes implement other members under other names (MediaPlayerView
// Open/Close/SeekTo/IsPlaying, not Load/Unload/GoToPosition/Playing; the attachment web views GoBack/GoForward/Reload/
// Close/Url/CanGoBack, as 015 WebViewBox and AttachmentEditorView call them, not OnOpenContextMenu ... LoadFailed;
// StageGLView Redraw, not ProcessPendingAnimationsIfAny; NativeDesktopUtilities CreateStageView ..., not
// GetNativeStageWrapper ...), so those files stayed out with CS0535: their own contracts stand nowhere. The media view
// joins the contract the built media commands call (004 Gaps/MediaPlayerViewGaps.cs); the attachment web
// views (004 Gaps/AttachmentWebViewGaps.cs, 005 Gaps/*AttachmentWebViewGaps.cs) and the stage views (004
// Gaps/StageInputHandlerGaps.cs) join theirs too.
global using IStageView = WelreLio.Design.IStageView;
global using IStageController = WelreLio.Graphics.IStageController;
global using IAttachmentWebView = WelreLio.Design.IAttachmentWebView;
global using IMediaPlayer = WelreLio.Design.IMediaPlayer;
global using IPdfViewer = WelreLio.Design.IPdfViewer;
global using INativeDesktopUtilities = WelreLio.Design.INativeDesktopUtilities;
global using IFileTypeAccessor = WelreLio.Design.IFileTypeAccessor;
global using IInteractiveFilePreview = WelreLio.Design.IInteractiveFilePreview;
global using IPlatformUpdateLogic = WelreLio.Desktop.Updates.IPlatformUpdateLogic;
// The file type the accessors (MacFileTypeAccessor.cs and its copies) list: the UI's FileType (015 Design/WidgetHelperTypes.cs).
global using FileTypeInfo = WelreLio.Design.FileType;
