// Gap: the macOS desktop utilities' side (NativeDesktopUtilities.cs) of the built contract it implements (015 Design/WidgetHelper.cs,
// Desktop/StartGaps.cs INativeDesktopUtilities), which MacMain.cs registers. Built with the class (its Remove line follows its file's).
// - Joined: the class holds these jobs under other names (read side by side; the note in 005 part.props pairs them): OpenFile is
//   its own (OpenFileResult), RevealFile its ShowInFileManager, NavigateBrowser its OpenLink, GetWindowRect/ResizeWindow its window
//   bounds, SetWindowTopMost its SetTopMost, SetWindowFullScreen its ToggleFullScreen while the state differs, HasFocus its
//   IsKeyWindow, SetAccessibilityInfo/SetMenuTitle/SetKeyViewLoop its SetAccessibility/SetMenuName/SetTabOrder, EmbedWindow and
//   PostEmbedWindow its custom title bar and overlay, the stage/PDF/media widgets its Create... members, GetKeyEventArgs its
//   ToKeyEventArgs, IsUnsupportedMediaFile its media check on the path's extension (the set the media view holds carries the
//   dots, as Path.GetExtension does), the key presses its Copy/Paste/Undo/Redo actions, GetSystemAppearance its dark-mode and
//   contrast checks, the absolute points its screen location and ToDesktopCoordinates, IsWindows its IsMacPlatform negated.
// - Written on AppKit where the name says the job on a Mac window or pasteboard, as the class's own members do it: the clipboard
//   text, the child windows, bringing to front, hiding, centring, the backing scale, full screen (the window's style mask),
//   the widget's position in its window (the class's own flip of AppKit's bottom-up window coordinates), focus, opacity,
//   opening a file with a given application, the folder dialog, the version (the program's assembly version).
// - Windows' jobs that the class answers as empty on the Mac (as its SetTopMost, SetWindowIcon, SetMenuItemName, SetAccessibility
//   do): the deactivable window, the pointer-grab hack, the top-most pointer, the accessibility-hidden flag, the menu item's
//   shortcut text (AppKit draws the shortcut itself), another instance's check (LaunchServices starts one instance).
// - Written for the start (DesktopApp.StartAsync), as the Windows utilities do: a pending update is the version the main window
//   installs on its first window whose updated application lies where the update logic (MacUpdateLogic) puts it; the Pro settings
//   (called in the Pro edition only) apply the connect-automatically choice (ChatSettings); the safe-mode key is Shift held at
//   launch; a debug start is requested by an attached debugger.
// - The rest stand in no version of the class nor of the other platforms' implementers under these names, and nothing built
//   calls them but StartDrag: they refuse (NotSupportedException), as the views' LoadFailed does, until their job is known. So do two whose arguments the class cannot take: GetIxlerioWrapperWidget (its
//   initializer, a bare marker, carries no document kind for CreateEditorWidget) and GetNativeAttachmentWebViewWrapper (the
//   contract's kinds Web/Pdf/Office/Media are not the views' kinds).
global using OpenFileResult = WelreLio.Design.OpenFileResult;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AppKit;
using WelreLio.Design;
using Xwt;
using Xwt.Drawing;
using Window = Xwt.Window;
using Point = Xwt.Point;
using Image = Xwt.Drawing.Image;

namespace LorroTo
{
    internal sealed partial class NativeDesktopUtilities
    {
        public bool XwtNativeExitEvent { get; set; }

        public IReadOnlyCollection<string> RecentDocumentPaths => throw new NotSupportedException();

        public bool IsFullScreen => GetIsInFullScreen();

        public bool IsWindows => !IsMacPlatform;

        public OpenFileResult RevealFile(string filePath)
        {
            ShowInFileManager(filePath);
            return OpenFileResult.Succeeded;
        }

        public void NavigateBrowser(string url) => OpenLink(url);

        public Rectangle GetWindowRect(Window window, bool adjustWindowBounds = false) => GetWindowBounds(window, adjustWindowBounds);

        public void ResizeWindow(Window window, Rectangle rect) => SetWindowBounds(window, rect);

        public void SetWindowTopMost(Window window, bool topMost) => SetTopMost(window, topMost);

        public void SetWindowFullScreen(Window window, bool fullScreen)
        {
            if (IsWindowInFullScreen(GetNativeWindow(window)) != fullScreen)
                ToggleFullScreen(window);
        }

        public bool HasFocus(Window window) => IsKeyWindow(window);

        public void SetAccessibilityInfo(Widget widget, string label, string description) => SetAccessibility(widget, label, description);

        public void SetMenuTitle(Menu menu, string title) => SetMenuName(menu, title);

        public void SetKeyViewLoop(Widget[] widgets) => SetTabOrder(widgets);

        public void EmbedWindow(Window targetWindow, Widget baseWidget, int windowXOffset, int windowYOffset,
            Func<EmbeddedMouseEventType, double, double, PointerButton, bool> mouseEventHandler,
            Func<Rectangle> baseWindowGetRectHandler)
            => SetupCustomTitlebar(targetWindow, baseWidget, windowXOffset, windowYOffset, mouseEventHandler, baseWindowGetRectHandler);

        public void PostEmbedWindow(Window targetWindow, Func<Rectangle> baseWindowGetRectHandler) => UpdateTitlebarOverlay(targetWindow, baseWindowGetRectHandler);

        public IStageView GetNativeStageWrapper(IStageController stageController) => CreateStageView(stageController);

        public IAttachmentWebView GetNativeAttachmentWebViewWrapper(AttachmentWebViewKind viewKind, Action<string> onSearchTextChanged)
            => throw new NotSupportedException();

        public Widget GetIxlerioWrapperWidget(Ixlerio.IIxlerioWrapperViewInitializer ixlerioView, bool suppressFocus, out Ixlerio.IIxlerioWrapperView ixlerioWrapperView)
            => throw new NotSupportedException();

        public Xwt.KeyEventArgs GetKeyEventArgs(Ixlerio.IxlerioInternals.IEventArgsInternal eventArgs) => ToKeyEventArgs((KeyEventInfo)eventArgs);

        public Widget GetNativePdfViewer(out IPdfViewer pdfViewer) => CreatePdfViewer(out pdfViewer);

        public Widget GetMediaPlayerWidget(out IMediaPlayer mediaPlayer) => CreateMediaPlayer(out mediaPlayer);

        public bool IsUnsupportedMediaFile(string selectedFilePath) => !IsMediaFileSupported(System.IO.Path.GetExtension(selectedFilePath));

        public void SendCopyKeyPress() => Copy();

        public void SendPasteKeyPress() => Paste();

        public void SendUndoKeyPress() => Undo();

        public void SendRedoKeyPress() => Redo();

        public SystemAppearance GetSystemAppearance()
        {
            if (IsHighContrastEnabled())
                return SystemAppearance.HighContrast;
            return IsSystemDarkMode() ? SystemAppearance.Dark : SystemAppearance.Light;
        }

        public Point GetWidgetAbsolutePoint(Widget widget) => GetWidgetScreenLocation(widget);

        public Point GetAbsolutePoint(Point point) => ToDesktopCoordinates(point);

        public string GetClipboardText() => NSPasteboard.GeneralPasteboard.GetStringForType(NSPasteboard.NSPasteboardTypeString);

        public void CopyToClipboard(Window window, string content)
        {
            NSPasteboard pasteboard = NSPasteboard.GeneralPasteboard;
            pasteboard.ClearContents();
            pasteboard.SetStringForType(content, NSPasteboard.NSPasteboardTypeString);
        }

        public bool OpenFileWithApplication(string filePath, string applicationPath) => NSWorkspace.SharedWorkspace.OpenFile(filePath, applicationPath);

        public Rectangle GetBoundsRelativeToWindow(Widget targetWidget)
        {
            NSView view = GetNativeView(targetWidget);
            if (view.Window == null)
                return Rectangle.Zero;
            CoreGraphics.CGRect rect = view.ConvertRectToView(view.Bounds, null);
            double height = view.Window.ContentView.Frame.Height;
            return new Rectangle(rect.X, height - rect.Y - rect.Height, rect.Width, rect.Height);
        }

        public Point GetWidgetWindowPoint(Widget widget) => GetBoundsRelativeToWindow(widget).Location;

        public void BringWindowToFront(Window window) => GetNativeWindow(window).MakeKeyAndOrderFront(null);

        public void ActivateWindow(Window window) => BringWindowToFront(window);

        public void HideWindow(Window window) => GetNativeWindow(window).OrderOut(null);

        public void CenterWindowOnScreen(Window window) => GetNativeWindow(window).Center();

        public void AttachChildWindow(Window parentWindow, Window childWindow)
            => GetNativeWindow(parentWindow).AddChildWindow(GetNativeWindow(childWindow), NSWindowOrderingMode.Above);

        public void DetachChildWindow(Window window)
        {
            NSWindow nativeWindow = GetNativeWindow(window);
            nativeWindow.ParentWindow?.RemoveChildWindow(nativeWindow);
        }

        public double GetRetinaZoomFactor(Window window) => (double)GetNativeWindow(window).BackingScaleFactor;

        public bool GetIsInFullScreen()
        {
            NSWindow keyWindow = NSApplication.SharedApplication.KeyWindow;
            return keyWindow != null && IsWindowInFullScreen(keyWindow);
        }

        private static bool IsWindowInFullScreen(NSWindow window) => (window.StyleMask & NSWindowStyle.FullScreen) != 0;

        public void FocusWidget(Widget widget) => widget.SetFocus();

        public void SetWidgetOpacity(Widget widget, float opacity) => widget.Opacity = opacity;

        public void SetTitlebarWidgetClickable(Widget widget) => SetMovesWindow(widget, false);

        public Task<string> GetFolderPathWithDialog(string title, int width, long handle)
        {
            using (var dialog = new SelectFolderDialog(title))
                return Task.FromResult(dialog.Run() ? dialog.Folder : null);
        }

        public string GetVersionString() => System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString();

        public void SetDeactivable(Window window, bool value)
        {
        }

        public void PerformPointerGrabHack(Window window)
        {
        }

        public void AllowTopMostPointerIfAny(Widget widget)
        {
        }

        public void SetWidgetAccessibilityHidden(Widget widget, bool value)
        {
        }

        public void SetMenuItemShortcutText(MenuItem menuItem, string shortcutText)
        {
        }

        public void CheckForOtherInstances()
        {
        }

        public void AddWindowClosedHandler(EventHandler eventHandler) => throw new NotSupportedException();

        public void RemoveWindowClosedHandler(EventHandler eventHandler) => throw new NotSupportedException();

        public bool GetIsMouseDown() => throw new NotSupportedException();

        public bool CheckAccessibilityPermission() => throw new NotSupportedException();

        public bool GetIsSandboxedApp() => throw new NotSupportedException();

        public bool RequestAccessibilityPermission(bool showPrompt) => throw new NotSupportedException();

        public bool GetListControlIsItemSelected(Widget listControl) => throw new NotSupportedException();

        public void StartDrag(WelreLio._x__xx___x_xx___xx_x____.InteractionState dragInfo) => throw new NotSupportedException();

        public bool SetIgnoreMouseEvents(nint windowHandle) => throw new NotSupportedException();

        public bool GetIsReduceMotionEnabled() => throw new NotSupportedException();

        public void SetWidgetTransparentBackground(Widget widget, bool value) => throw new NotSupportedException();

        public Point TransformPointRelative(Widget targetWidget, Point sourcePointRelativeToReferenceWidget) => throw new NotSupportedException();

        public void CloseTabbedWindow(Window window) => throw new NotSupportedException();

        public IInteractiveFilePreview GetNativeWrapper(Window window) => throw new NotSupportedException();

        public void SetTextEntryText(TextEntry textEntry, Color shadowedColor) => throw new NotSupportedException();

        public void CancellableDialogShow(Window window, Widget title) => throw new NotSupportedException();

        public void DialogShow(Window window, Widget title) => throw new NotSupportedException();

        public bool CancellableDialogRestoreBack(Window window) => throw new NotSupportedException();

        public bool HasRoomForTabs() => throw new NotSupportedException();

        public void NotesPanelShowMethod() => throw new NotSupportedException();

        public void NotesPanelHideMethod() => throw new NotSupportedException();

        public Widget GetItemCell(string cellName, int rowIndex) => throw new NotSupportedException();

        public Widget BeginSkiaTestview(Window window, out WelreLio.Testing.ISkiaTestView skiaTestView) => throw new NotSupportedException();

        public string[] GetUsedDocumentPaths() => throw new NotSupportedException();

        public void SetDockBadgeText(string text) => throw new NotSupportedException();

        public void DisplayRecentNotes(List<WelreLio.Services.SelectionInfo> selectionInfos) => throw new NotSupportedException();

        public double GetPlayerVolumeProvider() => throw new NotSupportedException();

        public void MinimizeApp() => throw new NotSupportedException();

        public void MaximizeApp() => throw new NotSupportedException();

        public void FullscreenApp() => throw new NotSupportedException();

        public void RestoreApp() => throw new NotSupportedException();

        public string[] GetPendingOpenFilePaths() => throw new NotSupportedException();

        public WelreLio.Services.Native.Keyboard.KeyboardEvent GetCurrentKeyboardEvent() => throw new NotSupportedException();

        public void FromSharedSettingAutoReveal(bool value) => throw new NotSupportedException();

        public void SetDockIcon(string base64Png) => throw new NotSupportedException();

        public void ConfigurePerformAction() => throw new NotSupportedException();

        public void ShowPopover(string title, string message, Rectangle anchorRect) => throw new NotSupportedException();

        public void ShowToolTip(string text) => throw new NotSupportedException();

        public void TrySelectNextDirtyDocument(Window window, Widget initiator) => throw new NotSupportedException();

        public Image GetCachedImageWithMaximumDimensionOf(string imageBase64, int? maxSize) => throw new NotSupportedException();

        public Image GetCachedImageWithMaximumDimensionOf(Image image) => throw new NotSupportedException();

        public Image GetResizedImage(SkiaSharp.SKBitmap bitmap) => throw new NotSupportedException();

        public void AttachClickableHeadZone(Window window) => throw new NotSupportedException();

        public bool HasPendingUpdate()
        {
            Version version = WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.Settings.__xx____x____xx___xx__xx;
            if (version == null)
                return false;
            string path = new MacUpdateLogic().GetUpdatedAppPath(version);
            return System.IO.Directory.Exists(path) || System.IO.File.Exists(path);
        }

        public void ApplyProSettings(bool connectAutomatically) => Ixlerio.ChatSettings.DoNotAutoConnect = !connectAutomatically;

        public bool IsSafeModeKeyPressed() => (NSEvent.CurrentModifierFlags & NSEventModifierMask.ShiftKeyMask) != 0;

        public bool IsDebugModeRequested() => System.Diagnostics.Debugger.IsAttached;
    }
}
