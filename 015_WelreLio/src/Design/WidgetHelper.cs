/*
 * Interfaces through which the Xwt-based design code reaches native platform features: title-bar
 * mouse handling, stage animations, PDF viewing, tabbed windows, a broad desktop-utilities
 * contract, attachment web views, media playback, file types, interactive file previews and dialog
 * cancellation. IPdfViewer carries default interface members that express convenience zoom
 * operations through its core zoom members, so an implementer that supplies only the core set
 * still answers them. Several desktop-utility factories return an Xwt widget for layout while
 * handing back a separate controlling interface through an out parameter. INativeDesktopUtilities
 * is declared partial, so its members may be split across several declarations.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SkiaSharp;

using Xwt;
using Xwt.Drawing;

using Window = Xwt.Window;
using Point = Xwt.Point;

namespace WelreLio.Design
{

    /// <summary>
    /// The three handlers have the exact signatures of Xwt button and mouse-moved event handlers,
    /// so an implementer can subscribe them straight to the events of TitlebarWidget.
    /// </summary>
    public interface ITitleBarWidget
    {
        void TitlebarWidget_MouseCaptured(object sender, ButtonEventArgs e);
        void TitlebarWidget_MouseButtonReleased(object sender, ButtonEventArgs e);
        void TitlebarWidget_MouseMoved(object sender, MouseMovedEventArgs e);
        Widget TitlebarWidget { get; }
    }
    public interface IStageView
    {
        void ProcessPendingAnimationsIfAny();
    }
    public interface IPdfViewer
    {
        void Load(string pdfFilePath);
        void PageIndexIncrease();
        void PageIndexDecrease();
        void ZoomLevelIncrease();
        void ZoomLevelDecrease();
        void ZoomToFit();
        void ZoomToActualSize();
        /// <summary>
        /// Zoom mode, markup and colour inversion are settable flags, while CurrentPageIndex and
        /// NumberOfPages are read-only and PageIndexChanged reports page moves.
        /// </summary>
        bool IsFitToWidthZoomMode { get; set; }
        bool IsFitToHeightZoomMode { get; set; }
        bool IsToggleMarkupMode { get; set; }
        bool IsToggleInvertColors { get; set; }
        float ZoomFactor { get; set; }
        void SetMetadata(string citationKey, bool isFavorite);
        void SetIsFavorite(bool isFavorite);
        void InvalidateIndex();
        int CurrentPageIndex { get; }
        int NumberOfPages { get; }
        event EventHandler PageIndexChanged;
        string SelectedText { get; }
        // The zoom as the PDF commands of Desktop/Plugins call it: the macOS viewer (004 PdfViewer.cs) holds ZoomIn / ZoomOut
        // itself and answers actual size while its scale is 1; these forward to the contract's own zoom where a viewer doesn't.
        void ZoomIn() => ZoomLevelIncrease();
        void ZoomOut() => ZoomLevelDecrease();
        /// <summary>
        /// Returns ZoomFactor unchanged, so it stays in step with whatever scale the implementer
        /// holds.
        /// </summary>
        float CurrentScale => ZoomFactor;
        bool IsActualSize
        {
            // Exact float comparison: a factor of 1.0001 reads false.
            get => ZoomFactor == 1f;
            set
            {
                // Only true acts. With a factor of 1.5, setting true calls ZoomToActualSize;
                // setting false does nothing and leaves the zoom as it is.
                if (value)
                    ZoomToActualSize();
            }
        }
    }

    /// <summary>
    /// These match the calls the Window.NextTab and Window.PreviousTab menu actions make on a shown
    /// dialog's tabbed window before they fall back to the main tabs.
    /// </summary>
    public interface ITabbedWindow
    {
        void SelectNextTabIfAny();
        void SelectPreviousTabIfAny();
    }

    public partial interface INativeDesktopUtilities
    {
        /// <summary>
        /// Registration is by delegate, so removal needs the same handler instance that was added.
        /// </summary>
        void AddWindowClosedHandler(System.EventHandler eventHandler);
        void RemoveWindowClosedHandler(System.EventHandler eventHandler);
        bool XwtNativeExitEvent { get; set; }
        bool GetIsMouseDown();
        bool CheckAccessibilityPermission();
        bool GetIsSandboxedApp();
        bool RequestAccessibilityPermission(bool showPrompt);
        bool GetIsInFullScreen();
        bool OpenFileWithApplication(string filePath, string applicationPath);
        IReadOnlyCollection<string> RecentDocumentPaths { get; }
        string GetClipboardText();
        Xwt.Point GetWidgetAbsolutePoint(Widget widget);
        Rectangle GetWidgetBounds(Widget widget);
        /// <summary>
        /// adjustWindowBounds defaults to false, so callers that omit it get the rectangle without
        /// that adjustment.
        /// </summary>
        Xwt.Rectangle GetWindowRect(Window window, bool adjustWindowBounds = false);
        void ResizeWindow(Window window, Xwt.Rectangle rect);
        void SetDeactivable(Window window, bool value);
        /// <summary>
        /// The mouse callback receives the event type, two coordinates and the pointer button and
        /// returns a bool; the rectangle callback lets the implementation read the base window's
        /// current bounds on demand rather than from a fixed value.
        /// </summary>
        void EmbedWindow(Window targetWindow, Widget baseWidget, 
            int windowXOffset, int windowYOffset, 
            Func<EmbeddedMouseEventType, double, double, Xwt.PointerButton, bool> mouseEventHandler,
            Func<Rectangle> baseWindowGetRectHandler);
        /// <summary>
        /// Takes the same kind of rectangle callback as EmbedWindow for the target window.
        /// </summary>
        void PostEmbedWindow(Window targetWindow, Func<Rectangle> baseWindowGetRectHandler);
        bool GetListControlIsItemSelected(Widget listControl);
        Xwt.Point GetWidgetWindowPoint(Widget widget);
        Rectangle GetBoundsRelativeToWindow(Widget targetWidget);
        Xwt.Point GetAbsolutePoint(Xwt.Point point);
        void CopyToClipboard(Window window, string content);
        void BringWindowToFront(Window window);
        void StartDrag(WelreLio._x__xx___x_xx___xx_x____.InteractionState dragInfo);
        void SetAccessibilityInfo(Widget widget, string label, string description);
        void SetMenuTitle(Menu menu, string title);
        void SetMenuItemShortcutText(MenuItem menuItem, string shortcutText);
        void AllowTopMostPointerIfAny(Widget widget);
        void SetTitlebarWidgetClickable(Widget widget);
        /// <summary>
        /// Works on a raw native handle (nint) rather than an Xwt Window, unlike the neighbouring
        /// window members.
        /// </summary>
        bool SetIgnoreMouseEvents(nint windowHandle);
        void FocusWidget(Widget widget);
        bool GetIsReduceMotionEnabled();
        double GetRetinaZoomFactor(Window window);
        void SetWidgetAccessibilityHidden(Widget widget, bool value);
        void SetWidgetTransparentBackground(Widget widget, bool value);
        void SetWidgetOpacity(Widget widget, float opacity);
        void PerformPointerGrabHack(Window window);
        Xwt.Point TransformPointRelative(Widget targetWidget, Xwt.Point sourcePointRelativeToReferenceWidget);
        void CloseTabbedWindow(Window window);
        void MinimizeWindow(Window window);
        void SetWindowFullScreen(Window window, bool fullScreen);
        void ActivateWindow(Window window);
        /// <summary>
        /// Asynchronous: the folder path arrives through the Task, and the owning window is passed
        /// as a long handle together with the title and width.
        /// </summary>
        System.Threading.Tasks.Task<string> GetFolderPathWithDialog(string title, int width, long handle);
        IInteractiveFilePreview GetNativeWrapper(Xwt.Window window);
        void SetTextEntryText(TextEntry textEntry, Color shadowedColor);
        void CancellableDialogShow(Window window, Widget title);
        void DialogShow(Window window, Widget title);
        bool CancellableDialogRestoreBack(Window window);
        bool HasRoomForTabs();
        void NotesPanelShowMethod();
        void NotesPanelHideMethod();
        void HideWindow(Window window);
        void SetWindowTopMost(Window window, bool topMost);
        /// <summary>
        /// These report the outcome through OpenFileResult, which separates not found, access
        /// denied, no associated application and general failure, whereas OpenFileWithApplication
        /// returns only a bool.
        /// </summary>
        OpenFileResult OpenFile(string filePath);
        OpenFileResult RevealFile(string filePath);
        void NavigateBrowser(string url);
        Widget GetItemCell(string cellName, int rowIndex);
        IStageView GetNativeStageWrapper(WelreLio.Graphics.IStageController stageController);
        IAttachmentWebView GetNativeAttachmentWebViewWrapper(AttachmentWebViewKind viewKind, Action<string> onSearchTextChanged);
        /// <summary>
        /// Factory pattern shared with GetIxlerioWrapperWidget, GetNativePdfViewer and
        /// GetMediaPlayerWidget: the returned widget goes into the layout, and the out parameter is
        /// the handle for driving it.
        /// </summary>
        Xwt.Widget BeginSkiaTestview(Window window, out WelreLio.Testing.ISkiaTestView skiaTestView);
        Xwt.Widget GetIxlerioWrapperWidget(Ixlerio.IIxlerioWrapperViewInitializer ixlerioView, bool suppressFocus, out Ixlerio.IIxlerioWrapperView ixlerioWrapperView);
        Xwt.KeyEventArgs GetKeyEventArgs(Ixlerio.IxlerioInternals.IEventArgsInternal eventArgs);
        Widget GetNativePdfViewer(out IPdfViewer pdfViewer);
        Widget GetMediaPlayerWidget(out IMediaPlayer mediaPlayer);
        bool IsUnsupportedMediaFile(string selectedFilePath);
        string[] GetUsedDocumentPaths();
        void SetDockBadgeText(string text);
        /// <summary>
        /// Takes the same SelectionInfo list type that AttachmentSelectionInfoProvider supplies.
        /// </summary>
        void DisplayRecentNotes(List<WelreLio.Services.SelectionInfo> selectionInfos);
        double GetPlayerVolumeProvider();
        void MinimizeApp();
        void MaximizeApp();
        void FullscreenApp();
        void RestoreApp();
        string[] GetPendingOpenFilePaths();
        bool IsFullScreen { get; }
        bool IsWindows { get; }
        WelreLio.Services.Native.Keyboard.KeyboardEvent GetCurrentKeyboardEvent();
        void FromSharedSettingAutoReveal(bool value);
        void SetDockIcon(string base64Png);
        void CheckForOtherInstances();
        void ConfigurePerformAction();
        void ShowPopover(string title, string message, Xwt.Rectangle anchorRect);
        void ShowToolTip(string text);
        void AttachChildWindow(Window parentWindow, Window childWindow);
        void DetachChildWindow(Window window);
        void TrySelectNextDirtyDocument(Window window, Widget initiator);
        /// <summary>
        /// Two overloads: one starts from base64 image text with a nullable size limit, the other
        /// from an existing Xwt image.
        /// </summary>
        Image GetCachedImageWithMaximumDimensionOf(string imageBase64, int? maxSize);
        Xwt.Drawing.Image GetCachedImageWithMaximumDimensionOf(Image image);
        Xwt.Drawing.Image GetResizedImage(SKBitmap bitmap);
        void SetKeyViewLoop(Widget[] widgets);
        void AttachClickableHeadZone(Window window);
        void CenterWindowOnScreen(Window window);
        void RestoreWindow(Window window);
        bool HasFocus(Window window);
        void SendCopyKeyPress();
        void SendPasteKeyPress();
        void SendUndoKeyPress();
        void SendRedoKeyPress();
        /// <summary>
        /// Returns one of the SystemAppearance values: Light, Dark or HighContrast.
        /// </summary>
        SystemAppearance GetSystemAppearance();
        // The members below are held by the macOS implementer (005 NativeDesktopUtilities.cs) and called through
        // this contract by the Application commands of _x_x_x_________xx_____x.
        void HideApplication();
        void HideOtherApplications();
        void ShowAllApplications();
        bool Restart(bool keepSession);
        Xwt.Rectangle GetWidgetScreenBounds(Widget widget);
    }

    /// <summary>
    /// Supplies the SelectionInfo list that DisplayRecentNotes on the desktop utilities accepts.
    /// </summary>
    public interface AttachmentSelectionInfoProvider
    {
        List<WelreLio.Services.SelectionInfo> GetSelectionInfos();
    }

    public interface IAttachmentWebView
    {
        void OnOpenContextMenu();
        void OnNavigated();
        void OnNavigating();
        void OnFileDialogRequest();
        /// <summary>
        /// Loaded and PageLoadSucceeded are separate events; LoadStatus can be written, while
        /// LoadSucceeded and LoadFailed are read-only.
        /// </summary>
        event EventHandler<EventArgs> Loaded;
        string LoadStatus { get; set; }
        bool LoadSucceeded { get; }
        bool LoadFailed { get; }
        event EventHandler<EventArgs> PageLoadSucceeded;
    }
    /// <summary>
    /// Loading goes through Load and Unload and transport through Play, Pause, Stop, Reset and
    /// GoToPosition, with times exposed as TimeSpan values.
    /// </summary>
    public interface IMediaPlayer
    {
        void Load(string filePath);
        void Play();
        bool Playing { get; }
        void Pause();
        void Stop();
        void Reset();
        void Unload();
        void GoToPosition(double position);
        void SetVolumeMarker(double value);
        TimeSpan CurrentTime { get; }
        TimeSpan TotalDuration { get; }
        TimeSpan CurrentDuration { get; }
        bool HasRandomSeekPosition { get; }
        /// <summary>
        /// A HashSet, so checking whether an extension is in MediaExtensions is a constant-time
        /// lookup.
        /// </summary>
        HashSet<string> MediaExtensions { get; }
        /// <summary>
        /// A settable delegate property rather than an event, so assigning it replaces any handler
        /// set before instead of adding to it.
        /// </summary>
        EventHandler PlayingChangedHandler { get; set; }
        double Progress { get; }
        bool HasAnyMedia { get; }
    }
    public interface IFileTypeAccessor
    {
        List<FileType> GetFileTypes();
    }
    public interface IInteractiveFilePreview
    {
        /// <summary>
        /// Asynchronous; the bool result reports whether the preview opened the file.
        /// </summary>
        Task<bool> TryOpen(string fileName);
        void OpenInTextEditor();
    }
    public interface CancellableDialog
    {
        void Cancel();
    }
}
