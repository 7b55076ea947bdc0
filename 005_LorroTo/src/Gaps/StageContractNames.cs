// Join: the macOS front end's views and services implement the contracts the UI declares (015 Design/WidgetHelper.cs,
// Desktop/Updates/IPlatformUpdateLogic.cs) under the same names, reached here through usings (StageContracts ...)
// that no file fills; these names hand on to them.
global using IStageView = WelreLio.Design.IStageView;
global using IStageController = WelreLio.Graphics.IStageController;
global using IAttachmentWebView = WelreLio.Design.IAttachmentWebView;
global using IMediaPlayer = WelreLio.Design.IMediaPlayer;
global using IPdfViewer = WelreLio.Design.IPdfViewer;
global using INativeDesktopUtilities = WelreLio.Design.INativeDesktopUtilities;
global using IFileTypeAccessor = WelreLio.Design.IFileTypeAccessor;
global using IInteractiveFilePreview = WelreLio.Design.IInteractiveFilePreview;
global using IPlatformUpdateLogic = WelreLio.Desktop.Updates.IPlatformUpdateLogic;
