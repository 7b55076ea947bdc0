// Join: the Windows front end's views and services implement the contracts the UI declares (015 Design/WidgetHelper.cs)
// under the same names, reached here through usings that no file of this project fills; these names hand on to them.
// The file type accessor (WindowsPlatform/WindowsFileTypeAccessor.cs) lists the UI's FileType (015 Design/WidgetHelperTypes.cs).
global using IFileTypeAccessor = WelreLio.Design.IFileTypeAccessor;
global using FileTypeInfo = WelreLio.Design.FileType;
global using IMediaPlayer = WelreLio.Design.IMediaPlayer;
global using IInteractiveFilePreview = WelreLio.Design.IInteractiveFilePreview;
global using IAttachmentWebView = WelreLio.Design.IAttachmentWebView;
global using IPdfViewer = WelreLio.Design.IPdfViewer;
global using IStageView = WelreLio.Design.IStageView;
global using IStageController = WelreLio.Graphics.IStageController;
