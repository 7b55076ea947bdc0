/*
 * Base for application dialogs that keeps one static list of open dialogs, with the most recently
 * registered at the end, treated as the top. Static queries scan that list to decide whether UI,
 * stage interaction or action item commands are blocked, and to find or close the top windows.
 * Subclasses add and remove themselves through RegisterWindow and UnregisterWindow. Each instance
 * records the main window's focus when it is built and gives focus back after Dispose.
 */
namespace WelreLio.UserPanels {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using WelreLio.Diagnostics.Logging;

    using Xwt;

    public abstract class ManagedDialog : Dialog {
        protected Action CloseAction;

        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6MIB@y0(99\u001A\u000C\r\u001F\u0015æ", "\u0003çCyO@\u0002¤"));

        /// <summary>
        /// Shared by every dialog instance. Order matters: index Count - 1 is the top window for
        /// CloseTopPopups, CloseTopWindow and GetTopPopups.
        /// </summary>
        private static readonly List<ManagedDialog> OpenWindows = new List<ManagedDialog>();

        private bool wasSearchFocused;

        private bool wasStageFocused;

        public virtual bool ShouldPreventActionItemCommands => true;

        public virtual bool ShouldBlockUI => false;

        public virtual bool ShouldBlockStageInteraction => true;

        public static bool IsUIBlocked
            => OpenWindows.Any(
                window => window.ShouldBlockUI);

        private static string DecodeString(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// When false, PresentExistingWindow brings a dialog of the same runtime type forward
        /// instead of letting a second one appear.
        /// </summary>
        protected virtual bool AllowMultipleWindows => false;

        /// <summary>
        /// Focus is read here, before the dialog is shown, so RestoreFocus later knows whether the
        /// search box or the stage had it.
        /// </summary>
        protected ManagedDialog() {
            this.BackgroundColor = ThemeManager.DialogBackgroundColor;
            this.CaptureFocusState();
        }

        internal static bool CloseTopPopups() {
            if (OpenWindows.Count == 0) {
                return false;
            }

            ManagedDialog topWindow = OpenWindows[OpenWindows.Count - 1];

            // An exclusive top window is closed alone, and no popups below it are touched.
            if (topWindow is ExclusiveDialog) {
                topWindow.CloseAction();
                return true;
            }

            bool closedAny = false;

            // Walks downward from the top. Windows that are not popups are skipped without ending
            // the walk.
            for (int i = OpenWindows.Count - 1;
                 i > -1;
                 i--) {
                if (OpenWindows[i] is PopupDialog) {
                    PopupDialog popup =
                        (PopupDialog)OpenWindows[i];

                    // A popup that cannot close is left open, but it still counts for the nesting
                    // check below.
                    if (popup.CanClose) {
                        if (popup is CancellableDialog) {
                            ((CancellableDialog)popup).Cancel();
                        }

                        popup.ClosePopup(true);

                        if (WelreLio.MainWindow.Instance != null) {
                            WelreLio.MainWindow.Instance.OnPopupClosed();
                        }

                        closedAny = true;
                    }

                    // Closing stops at the first popup that is not nested. With [A popup, B
                    // nested, C nested], C then B then A are processed, and the loop breaks after
                    // A.
                    if (!(popup is NestedPopupDialog)) {
                        break;
                    }
                }
            }

            return closedAny;
        }

        public static bool IsActionItemCommandsPrevented
            => OpenWindows.Any(
                window =>
                    window.ShouldPreventActionItemCommands);

        public static bool AnyOpen => OpenWindows.Count > 0;

        public static bool HasNonToolWindowOpen
            => OpenWindows.Any(
                window => !(window is ToolWindow));

        public static bool IsStageInteractionBlocked
            => OpenWindows.Any(
                window => window.ShouldBlockStageInteraction);

        public static bool IsProgressDialogOpen
            => OpenWindows.Count(
                   window => window is ProgressDialog) >
               0;

        /// <summary>
        /// SingleOrDefault gives null when none is open and throws if two SettingsDialog instances
        /// are registered. The same holds for the search and report lookups.
        /// </summary>
        public static SettingsDialog OpenSettingsDialog
            => (SettingsDialog)OpenWindows.SingleOrDefault(
                   window => window is SettingsDialog);

        public static SearchDialog OpenSearchDialog
            => (SearchDialog)OpenWindows.SingleOrDefault(
                   window => window is SearchDialog);

        public static List<ManagedDialog> GetOpenWindows()
            => new List<ManagedDialog>(OpenWindows);

        public static ReportDialog OpenReportDialog
            => (ReportDialog)OpenWindows.SingleOrDefault(
                   window => window is ReportDialog);

        public static void CloseAllPopups() {
            // The matches are copied with ToList first, so the registry can change while each
            // CloseAction runs without breaking the enumeration.
            foreach (ManagedDialog popup in OpenWindows
                         .Where(
                             window =>
                                 window is PopupDialog).ToList()) {
                ((PopupDialog)popup).CloseAction();
            }
        }

        public static void CloseTopWindow() {
            if (AnyOpen) {
                OpenWindows.ElementAt(OpenWindows.Count - 1).CloseAction();
            }
        }

        public static bool IsTopWindowPopup {
            get {
                if (!AnyOpen) {
                    return false;
                }

                return OpenWindows.ElementAt(OpenWindows.Count - 1) is
                    PopupDialog;
            }
        }

        public static bool IsTopWindowTabbed => GetTopTabbedWindow() != null;

        public static ITabbedWindow GetTopTabbedWindow() {
            if (!AnyOpen) {
                return null;
            }

            return OpenWindows.ElementAt(OpenWindows.Count - 1) as ITabbedWindow;
        }

        /// <summary>
        /// Collects only the unbroken run of popups at the top, top first. It returns an empty list
        /// when the top window is not a popup.
        /// </summary>
        public static List<PopupDialog> GetTopPopups() {
            List<PopupDialog> popups =
                new List<PopupDialog>();

            for (int i = OpenWindows.Count - 1;
                 i > -1;
                 i--) {
                if (!(OpenWindows[i] is PopupDialog)) {
                    break;
                }

                popups.Add((PopupDialog)OpenWindows[i]);
            }

            return popups;
        }

        /// <summary>
        /// Returns null both when multiples are allowed and when no window of the exact same
        /// runtime type exists. Subclasses of this type do not match.
        /// </summary>
        protected ManagedDialog PresentExistingWindow() {
            if (AllowMultipleWindows) {
                return null;
            }

            ManagedDialog existing =
                GetOpenWindows()
                    .SingleOrDefault(window => window.GetType() == this.GetType());

            if (existing == null) {
                return existing;
            }

            existing.Present();

            return existing;
        }

        /// <summary>
        /// There is no duplicate check, and Remove in UnregisterWindow drops only the first
        /// matching entry.
        /// </summary>
        protected void RegisterWindow() { OpenWindows.Add(this); }

        protected void UnregisterWindow() {
            if (OpenWindows.Contains(this)) {
                OpenWindows.Remove(this);
            }
        }

        /// <summary>
        /// Moves the dialog back inside the screen's visible bounds, with overflow on the right or
        /// bottom checked before the left or top edge. For example, with Right 1920, Width 400 and
        /// X 1700, x becomes 1520.
        /// </summary>
        public void FitToScreen(Screen screen) {
            double x = Location.X;
            double y = Location.Y;

            if (Location.X + Width > screen.VisibleBounds.Right) {
                x = screen.VisibleBounds.Right - Width;
            } else if (Location.X < screen.VisibleBounds.Left) {
                x = screen.VisibleBounds.Left;
            }

            double top = screen.VisibleBounds.Top;

            if (WelreLio.Desktop.PlatformInfo.IsMac) {
                top += 30;
            }

            if (Location.Y + Height > screen.VisibleBounds.Bottom) {
                y = screen.VisibleBounds.Bottom - Height;
            } else if (Location.Y < top) {
                y = top;
            }

            Location = new Point(x, y);
        }

        protected void CaptureFocusState() {
            // Both flags stay false when no main window exists, so RestoreFocus then does nothing.
            wasSearchFocused = WelreLio.MainWindow.Instance != null &&
                               WelreLio.MainWindow.Instance.IsSearchFocused;
            wasStageFocused = WelreLio.MainWindow.Instance != null &&
                              WelreLio.MainWindow.Instance.IsStageFocused;
        }

        protected override void Dispose(bool disposing) {
            // A failure in base disposal is logged and not rethrown, so RestoreFocus still runs.
            try {
                base.Dispose(disposing);
            } catch (Exception ex) {
                Logger.Error(LogFormatter.Format(string.Concat(DecodeString("MtiDBE\u0018Z>.1+\u0016\0\u001F\u0019^áùáóÏÏ\u008FÒÔ·»½ª\u0085Ç\u0081\u0093ÜVd}mbUO\\R\u0007#040\u0001CT2åçÿå÷ËË\u009D\u009A\u0084°¬³\u00AD\u0090\u0082\u009D\u0097;(", "\u0016AØÝrËOç^÷"), ex.Message)), 253);
            }

            RestoreFocus();
        }

        protected void RestoreFocus() {
            if (WelreLio.MainWindow.Instance == null) {
                return;
            }

            // Focus is set on the application thread. If both flags were captured, the search box
            // wins over the stage view.
            Xwt.Application.ExecuteOnApplicationThread(() => {
                if (wasSearchFocused) {
                    WelreLio.MainWindow.Instance.SearchBox.SetFocus();
                    return;
                }

                if (!wasStageFocused) {
                    return;
                }

                WelreLio.MainWindow.Instance.StageView.SetFocus();
            }, true);
        }
    }
}
