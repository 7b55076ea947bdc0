// Gap: the Windows desktop utilities' side (NativeDesktopUtilities.cs beside this file) of the built contract it implements
// (015 Design/WidgetHelper.cs, Desktop/StartGaps.cs INativeDesktopUtilities), which 006's platform registration
// (WinDesktop/Platform/PlatformRegistration.cs) registers. Written as the macOS twin's (005 NativeDesktopUtilitiesContractGaps.cs).
// - Joined: the class holds these jobs under scrambled names (read side by side with its readable copy, 006
//   Desktop/Wpf/WpfNativeDesktopUtilities.cs, member for member in the same order, and with the macOS twin's joins):
//   OpenFile its OpenPath (its result is the contract's OpenFileResult, see the class's using aliases), RevealFile its
//   ShowInExplorer, NavigateBrowser its OpenUrl, ResizeWindow its SetWindowBounds (GetWindowRect it holds by name),
//   SetWindowTopMost its SetTopmost, SetWindowFullScreen its SetFullScreen, HasFocus its IsWindowActive, MinimizeWindow,
//   RestoreWindow, SetKeyViewLoop its SetTabOrder, GetWidgetBounds its bounds in the parent, GetWidgetAbsolutePoint /
//   GetWidgetScreenBounds its screen position and bounds, GetAbsolutePoint its ConvertToDevicePoint, TransformPointRelative
//   its TranslatePoint, GetRetinaZoomFactor its window scale factor, SetWidgetOpacity its SetOpacity, SetDockBadgeText its
//   SetApplicationBadge, GetNativeWrapper its file preview, the stage/PDF/media/Skia test widgets its Create... members,
//   GetKeyEventArgs its ToXwtKeyEventArgs, IsUnsupportedMediaFile its media check on the path's extension (as the macOS twin;
//   the set, the built media player's, is hidden text), the key presses its Copy/Paste/Undo/Redo, GetSystemAppearance its
//   dark-theme check (and WPF's high-contrast flag), IsWindows its IsWindows.
// - Written on WPF where the name says the job on a WPF window, widget or the clipboard, as the class's own members do it:
//   the clipboard text, the child windows (the window's owner), bringing to front, hiding, centring on the work area, the
//   widget's accessible name and help text (WPF's automation properties; the class's member taking a widget, a name and a
//   label is its ApplyStyle, as its readable copy shows), the widget's bounds in its window, focus, a title-bar widget made
//   clickable (WindowChrome's hit-test flag, as the class's own title bar sets it), opening a file with a given application,
//   the folder dialog, the version (the program's assembly version). Full screen: the class's own SetFullScreen does nothing
//   on Windows (and the main window refuses it off macOS), so no window is in full screen.
// - macOS's jobs that the twin answers as empty stay so (the deactivable window, the pointer-grab hack, the top-most pointer,
//   the accessibility-hidden flag, the menu item's shortcut text, another instance's check).
// - Written for the start (DesktopApp.StartAsync), from the Windows classes beside: a pending update is the version the main
//   window installs on its first window (the app's PendingUpdateVersion) whose installer lies, not empty, where the update
//   logic (006 WindowsUpdateLogic) puts it; the Pro settings (called in the Pro edition only) apply the connect-automatically
//   choice to the connection that reads it (ChatSettings); the safe-mode key is Shift held at launch; a debug start is
//   requested by an attached debugger (as the Windows update helper, 003 Program.xaml.cs, takes one as a request to run).
// - The rest stand in no version of the class under these names: they refuse (NotSupportedException), as the macOS twin does,
//   and so do the title-bar embedding (the class builds its title bar on its main stage instead), SetTextEntryText and
//   GetResizedImage (the class's caret colour and bitmap conversion, which the macOS twin does not join either), the
//   attachment web view and Ixlerio wrapper widget (their kinds and initializer are not the contract's) and the macOS
//   application commands.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Design;
using Xwt;
using Xwt.Drawing;
using Window = Xwt.Window;
using Point = Xwt.Point;
using Image = Xwt.Drawing.Image;

namespace WelreLio._xx__xx__x___x__xx______.WpfDesktop
{
    internal sealed partial class NativeDesktopUtilities
    {
        public bool XwtNativeExitEvent { get; set; }

        public IReadOnlyCollection<string> RecentDocumentPaths => throw new NotSupportedException();

        public bool IsFullScreen => GetIsInFullScreen();

        public bool IsWindows => ___x_xxxxxx___x__xxx_x();

        public OpenFileResult OpenFile(string filePath) => OpenPath(filePath);

        public OpenFileResult RevealFile(string filePath)
        {
            __xxxx__x______xx_xxxxx_(filePath);
            return OpenFileResult.Succeeded;
        }

        public void NavigateBrowser(string url) => OpenUrl(url);

        public void ResizeWindow(Window window, Rectangle rect) => SetWindowBounds(window, rect);

        public void SetWindowTopMost(Window window, bool topMost) => SetTopmost(window, topMost);

        public void SetWindowFullScreen(Window window, bool fullScreen) => SetFullScreen(window, fullScreen);

        public bool GetIsInFullScreen() => false;

        public bool HasFocus(Window window) => IsWindowActive(window);

        public void MinimizeWindow(Window window) => __x____x__xxxx__x___x__(window);

        public void RestoreWindow(Window window) => _x______x_x__x_xx_x___xx(window);

        public void SetAccessibilityInfo(Widget widget, string label, string description)
        {
            System.Windows.FrameworkElement element = GetNativeElement(widget);
            System.Windows.Automation.AutomationProperties.SetName(element, label);
            System.Windows.Automation.AutomationProperties.SetHelpText(element, description);
        }

        public void SetKeyViewLoop(Widget[] widgets) => SetTabOrder(widgets);

        public Rectangle GetWidgetBounds(Widget widget) => GetBoundsInParent(widget);

        public Point GetWidgetAbsolutePoint(Widget widget) => GetScreenPosition(widget);

        public Rectangle GetWidgetScreenBounds(Widget widget) => GetScreenBounds(widget);

        public Point GetAbsolutePoint(Point point) => ConvertToDevicePoint(point);

        public Point TransformPointRelative(Widget targetWidget, Point sourcePointRelativeToReferenceWidget)
            => TranslatePoint(targetWidget, sourcePointRelativeToReferenceWidget);

        public double GetRetinaZoomFactor(Window window) => GetWindowScaleFactor(window);

        public void SetWidgetOpacity(Widget widget, float opacity) => SetOpacity(widget, opacity);


        public void SetDockBadgeText(string text) => SetApplicationBadge(text);

        public IInteractiveFilePreview GetNativeWrapper(Window window) => CreateFilePreview(window);

        public IStageView GetNativeStageWrapper(WelreLio.Graphics.IStageController stageController) => CreateStageView(stageController);

        public Widget BeginSkiaTestview(Window window, out WelreLio.Testing.ISkiaTestView skiaTestView) => CreateSkiaTestView(window, out skiaTestView);

        public Widget GetNativePdfViewer(out IPdfViewer pdfViewer) => CreatePdfViewer(out pdfViewer);

        public Widget GetMediaPlayerWidget(out IMediaPlayer mediaPlayer) => CreateMediaPlayer(out mediaPlayer);

        public Xwt.KeyEventArgs GetKeyEventArgs(Ixlerio.IxlerioInternals.IEventArgsInternal eventArgs)
            => ToXwtKeyEventArgs((Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorKeyEventArgs)eventArgs);


        public bool IsUnsupportedMediaFile(string selectedFilePath) => !IsSupportedMediaExtension(System.IO.Path.GetExtension(selectedFilePath));

        public void SendCopyKeyPress() => Copy();

        public void SendPasteKeyPress() => Paste();

        public void SendUndoKeyPress() => Undo();

        public void SendRedoKeyPress() => Redo();

        public SystemAppearance GetSystemAppearance()
        {
            if (System.Windows.SystemParameters.HighContrast)
                return SystemAppearance.HighContrast;
            return __x__xxx___x_xxx_x_x_x_() ? SystemAppearance.Dark : SystemAppearance.Light;
        }

        public string GetClipboardText() => System.Windows.Clipboard.GetText();

        public void CopyToClipboard(Window window, string content) => System.Windows.Clipboard.SetText(content);

        public bool OpenFileWithApplication(string filePath, string applicationPath)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(applicationPath, "\"" + filePath + "\""));
            return true;
        }

        public Rectangle GetBoundsRelativeToWindow(Widget targetWidget)
        {
            System.Windows.FrameworkElement element = GetNativeElement(targetWidget);
            System.Windows.Window window = System.Windows.Window.GetWindow(element);
            if (window == null)
                return Rectangle.Zero;
            System.Windows.Rect rect = element.TransformToAncestor(window).TransformBounds(new System.Windows.Rect(0, 0, element.ActualWidth, element.ActualHeight));
            return new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public Point GetWidgetWindowPoint(Widget widget) => GetBoundsRelativeToWindow(widget).Location;

        public void BringWindowToFront(Window window) => GetWpfWindow(window).Activate();

        public void ActivateWindow(Window window) => BringWindowToFront(window);

        public void HideWindow(Window window) => GetWpfWindow(window).Hide();

        public void CenterWindowOnScreen(Window window)
        {
            System.Windows.Window wpfWindow = GetWpfWindow(window);
            System.Windows.Rect workArea = System.Windows.SystemParameters.WorkArea;
            wpfWindow.Left = workArea.Left + (workArea.Width - wpfWindow.ActualWidth) / 2;
            wpfWindow.Top = workArea.Top + (workArea.Height - wpfWindow.ActualHeight) / 2;
        }

        public void AttachChildWindow(Window parentWindow, Window childWindow) => GetWpfWindow(childWindow).Owner = GetWpfWindow(parentWindow);

        public void DetachChildWindow(Window window) => GetWpfWindow(window).Owner = null;

        public void FocusWidget(Widget widget) => widget.SetFocus();

        public void SetTitlebarWidgetClickable(Widget widget)
            => GetNativeElement(widget).SetValue(System.Windows.Shell.WindowChrome.IsHitTestVisibleInChromeProperty, true);

        public Task<string> GetFolderPathWithDialog(string title, int width, long handle)
        {
            using (var dialog = new SelectFolderDialog(title))
                return Task.FromResult(dialog.Run(null) ? dialog.Folder : null);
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

        public void EmbedWindow(Window targetWindow, Widget baseWidget, int windowXOffset, int windowYOffset,
            Func<EmbeddedMouseEventType, double, double, PointerButton, bool> mouseEventHandler,
            Func<Rectangle> baseWindowGetRectHandler) => throw new NotSupportedException();

        public void PostEmbedWindow(Window targetWindow, Func<Rectangle> baseWindowGetRectHandler) => throw new NotSupportedException();

        public IAttachmentWebView GetNativeAttachmentWebViewWrapper(AttachmentWebViewKind viewKind, Action<string> onSearchTextChanged)
            => throw new NotSupportedException();

        public Widget GetIxlerioWrapperWidget(Ixlerio.IIxlerioWrapperViewInitializer ixlerioView, bool suppressFocus, out Ixlerio.IIxlerioWrapperView ixlerioWrapperView)
            => throw new NotSupportedException();

        public void SetMenuTitle(Menu menu, string title) => throw new NotSupportedException();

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

        public void CloseTabbedWindow(Window window) => throw new NotSupportedException();

        public void SetTextEntryText(TextEntry textEntry, Color shadowedColor) => throw new NotSupportedException();

        public Image GetResizedImage(SkiaSharp.SKBitmap bitmap) => throw new NotSupportedException();

        public void CancellableDialogShow(Window window, Widget title) => throw new NotSupportedException();

        public void DialogShow(Window window, Widget title) => throw new NotSupportedException();

        public bool CancellableDialogRestoreBack(Window window) => throw new NotSupportedException();

        public bool HasRoomForTabs() => throw new NotSupportedException();

        public void NotesPanelShowMethod() => throw new NotSupportedException();

        public void NotesPanelHideMethod() => throw new NotSupportedException();

        public Widget GetItemCell(string cellName, int rowIndex) => throw new NotSupportedException();

        public string[] GetUsedDocumentPaths() => throw new NotSupportedException();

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

        public void AttachClickableHeadZone(Window window) => throw new NotSupportedException();

        public void HideApplication() => throw new NotSupportedException();

        public void HideOtherApplications() => throw new NotSupportedException();

        public void ShowAllApplications() => throw new NotSupportedException();

        public bool Restart(bool keepSession) => throw new NotSupportedException();

        public bool HasPendingUpdate()
        {
            Version version = WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.Settings.__xx____x____xx___xx__xx;
            if (version == null)
                return false;
            var installer = new System.IO.FileInfo(new WelreLio.WinDesktop.Platform.WindowsUpdateLogic().GetInstallerPath(version));
            return installer.Exists && installer.Length > 0;
        }

        public void ApplyProSettings(bool connectAutomatically) => Ixlerio.ChatSettings.DoNotAutoConnect = !connectAutomatically;

        public bool IsSafeModeKeyPressed() => (System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) != 0;

        public bool IsDebugModeRequested() => System.Diagnostics.Debugger.IsAttached;
    }
}
