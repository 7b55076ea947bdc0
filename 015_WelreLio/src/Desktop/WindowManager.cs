/*
 * Runs the app's top-level desktop windows. Each window hosts a tab strip, and each tab holds a
 * TabContent showing a brain view, an inbox, a dialog or a search panel. A static list of windows
 * and the static Current, set when a window becomes main, let static helpers reach the active
 * tab's brain, editor, selection and search from anywhere. Windows come from static factories that
 * call the private constructor; on the first window it may hand off to a pending update install,
 * and otherwise it builds the layout, fits the bounds to a screen and defers restoring saved tabs
 * until Shown. Opening tabs, full-screen changes, bounds changes and closing all schedule a
 * session save through WindowSession, and link and file handlers route requests to existing
 * windows or open brains in new tabs or windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Files;
using WelreLio.Core.Notifications;
using WelreLio.Desktop.Editing;
using WelreLio.Desktop.Updates;
using WelreLio.Model;
using WelreLio.Model.Accounts;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;
using PlatformInfo = WelreLio.Common.PlatformInfo;

namespace WelreLio.Desktop
{
	public class WindowManager : Window
	{
		/// <summary>
		/// App-level full-screen flag, written only at the end of ApplyFullScreen after the
		/// platform changes are made, so readers see the new state only once it is applied.
		/// </summary>
		private bool isFullScreen;
		/// <summary>
		/// Captured when entering full screen so that leaving it on Mac does not toggle a window
		/// that was already natively full screen beforehand.
		/// </summary>
		private bool wasNativeFullScreen;
		/// <summary>
		/// Captured when entering full screen so that leaving it on other platforms re-maximizes
		/// the window after its old bounds are restored.
		/// </summary>
		private bool wasMaximized;
		/// <summary>
		/// Bounds reapplied when leaving full screen on non-Mac platforms; on Windows they are
		/// re-captured after un-maximizing.
		/// </summary>
		private Rectangle boundsBeforeFullScreen;
		/// <summary>
		/// Saved window state handed to the constructor; OnShown consumes it through RestoreState,
		/// and it is set to null afterwards on success and on failure.
		/// </summary>
		private WindowManagerCreationParameter pendingRestore;
		/// <summary>
		/// Set when the constructor returns early because an update install started; the layout is
		/// then never built and TabSelector stays null, so the factories check this before opening
		/// tabs.
		/// </summary>
		private bool isRestartingForUpdate;
		/// <summary>
		/// A non-null value is what makes IsUserVisible true.
		/// </summary>
		public object VisibilityToken;
		/// <summary>
		/// Time of the most recent AttachFiles call, used to collapse a burst of attachments into
		/// one sync request.
		/// </summary>
		private static DateTime lastAttachTime;
		/// <summary>
		/// Below this container width the menu button width drops to zero in
		/// OnContainerBoundsChanged.
		/// </summary>
		public const int MenuCollapseWidth = 500;
		public const int MinWindowWidth = 400;
		public const int MinWindowHeight = 525;
		public const int MaxDefaultWidth = 2400;
		public const int MaxDefaultHeight = 1600;
		public const int TabBarHeight = 54;
		public const int UpdateCheckDelaySeconds = 10;
		/// <summary>
		/// Step in pixels that Cascade adds to X and Y for each window found at the same place and
		/// size.
		/// </summary>
		public const int CascadeOffset = 30;
		/// <summary>
		/// Screen and visible bounds seen by the last EnsureOnScreen call; it returns early while
		/// neither has changed.
		/// </summary>
		private Screen lastScreen;
		private Rectangle lastScreenBounds;
		/// <summary>
		/// Last ScreenBounds seen while the window state was Normal; ToggleMaximize sets it back to
		/// leave the maximized state.
		/// </summary>
		private Rectangle normalBounds;
		private WindowContainer container;
		/// <summary>
		/// Width of the menu button: the icon width plus 4 after BuildLayout, then 0 or the bare
		/// icon width depending on container width.
		/// </summary>
		private int menuButtonWidth;
		/// <summary>
		/// Mac title bar widget that received the last button press; later move and release events
		/// are sent to it until the release clears it.
		/// </summary>
		private ITitleBarWidget pressedTitleBar;

		/// <summary>
		/// The window that last became main or key; OnClosed clears it when that window closes.
		/// </summary>
		public static WindowManager Current { get; private set; }

		/// <summary>
		/// Frame bounds recorded in OnBoundsChanged only while the window is Normal and not
		/// minimized; the last window to close writes them to settings.
		/// </summary>
		public Rectangle LastNormalBounds { get; private set; }

		public static BrainView CurrentBrainView
		{
			get
			{
				if (Current == null)
					return null;
				return Current.BrainView;
			}
		}

		public static DialogView CurrentDialog
		{
			get
			{
				if (Current == null)
					return null;
				return Current.Dialog;
			}
		}

		/// <summary>
		/// Null unless there is an active tab whose content has finished loading; CloseWindows uses
		/// this to pick a user's windows.
		/// </summary>
		public Guid? CurrentUserId
		{
			get
			{
				if (TabSelector == null || TabSelector.ActiveTab == null)
					return null;
				if (ActiveTabContent != null && ActiveTabContent.IsLoaded)
					return ActiveTabContent.UserId;
				return null;
			}
		}

		/// <summary>
		/// A read-only wrapper over the live list, so it reflects windows added or closed later.
		/// </summary>
		public static IReadOnlyCollection<WindowManager> Windows => windows.AsReadOnly();

		public static NoteEditor ActiveEditor
		{
			get
			{
				// Prefers the editor of an open report or note tool window over the search query
				// editor; SingleOrDefault expects at most one such tool window.
				var toolWindow = BaseWindow.GetAll()
					.Where(candidate => candidate is NoteWindow || candidate is ReportWindow)
					.SingleOrDefault();
				if (toolWindow is ReportWindow)
					return (toolWindow as ReportWindow).Editor;
				if (toolWindow is NoteWindow)
					return (toolWindow as NoteWindow).NotesEditor;
				if (CurrentSearch != null)
					return CurrentSearch.QueryEditor;

				return null;
			}
		}

		public static LiveBrain CurrentBrain
		{
			get
			{
				if (CurrentBrainView != null)
					return CurrentBrainView.Brain;
				return null;
			}
		}

		/// <summary>
		/// XORs each character with (seed + index * 7) % 255, where seed is the sum of the first
		/// four key characters; the modulo binds tighter than the XOR. With a seed of 300, index 0
		/// uses mask 45 and index 1 uses mask 52. Applying it twice with the same key gives back
		/// the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
			}
			return new string(chars);
		}

		public static SearchPanel CurrentSearch
		{
			get
			{
				if (Current == null)
					return null;
				return Current.Search;
			}
		}

		public static Controllers.ThoughtSelection CurrentSelection
		{
			get
			{
				// Goes through CurrentBrain, so it is null whenever there is no current window,
				// active tab or brain view.
				Brain brain = CurrentBrain;
				if (brain == null || brain.Selection == null)
					return null;
				return brain.Selection;
			}
		}

		public BrainView BrainView
		{
			get
			{
				// Reads TabSelector without a null check, so this must not be called on a window
				// that diverted to an update install.
				if (TabSelector.ActiveTab == null)
					return null;
				if (ActiveTabContent != null)
					return ActiveTabContent.BrainView;
				return null;
			}
		}

		public void OpenBrain(BrainInfo brain, bool selectTab = true)
		{
			OpenBrainTab(brain, null, App.ActiveUserId, selectTab);
		}

		public void OpenBrainInActiveTab(BrainInfo brain)
		{
			// Pending brains go to PendingBrainOpener and no tab is touched; otherwise the active
			// tab's content switches to the brain in place.
			if (brain.Availability == BrainAvailability.Pending)
			{
				PendingBrainOpener.Instance.Open(brain);
				return;
			}
			if (TabSelector.ActiveTab == null)
				return;
			ActiveTabContent?.OpenBrain(brain, true);
			WindowSession.ScheduleSave();
		}

		private static TabContent CurrentTabContent
		{
			get
			{
				if (Current == null)
					return null;
				return Current.ActiveTabContent;
			}
		}

		/// <summary>
		/// Dereferences ActiveTab directly; every caller in this class checks ActiveTab for null
		/// first.
		/// </summary>
		private TabContent ActiveTabContent => TabSelector.ActiveTab.Content as TabContent;

		public DialogView Dialog
		{
			get
			{
				if (TabSelector.ActiveTab == null)
					return null;
				if (ActiveTabContent != null)
					return ActiveTabContent.Dialog;
				return null;
			}
		}

		public SearchPanel Search
		{
			get
			{
				if (TabSelector.ActiveTab == null)
					return null;
				if (ActiveTabContent != null)
					return ActiveTabContent.Search;
				return null;
			}
		}

		public bool IsFullScreen
		{
			get { return isFullScreen; }
			set
			{
				// Setting the current value again does nothing, which also keeps a second call
				// from overwriting the saved bounds.
				if (isFullScreen == value)
					return;
				// State is captured only on entry, so leaving full screen does not replace the
				// bounds it must restore.
				if (!isFullScreen)
				{
					boundsBeforeFullScreen = ScreenBounds;
					wasNativeFullScreen = WindowState == Xwt.WindowState.FullScreen;
					wasMaximized = WindowState == Xwt.WindowState.Maximized;
				}
				// On Windows a maximized window is first returned to Normal, and 100 ms later the
				// un-maximized bounds are captured and full screen is applied; until then
				// isFullScreen keeps its old value. wasMaximized was already recorded as true, so
				// leaving full screen re-maximizes it.
				if (PlatformInfo.IsWindows && WindowState == Xwt.WindowState.Maximized && !isFullScreen)
				{
					WindowState = Xwt.WindowState.Normal;
					UiHelper.Timeout(100, () =>
					{
						boundsBeforeFullScreen = ScreenBounds;
						ApplyFullScreen(value);
						return false;
					});
					return;
				}
				ApplyFullScreen(value);
			}
		}

		private void ApplyFullScreen(bool value)
		{
			// The tab selector is told first so that its own full-screen layout matches the
			// window's.
			TabSelector.IsFullScreen = value;
			if (PlatformInfo.IsMac)
			{
				// Mac uses the native full-screen toggle; when leaving, the toggle is sent only if
				// the window was not already natively full screen before entering.
				if (value && WindowState != Xwt.WindowState.FullScreen)
					App.Platform.ToggleFullScreen(this);
				else if (!wasNativeFullScreen && WindowState == Xwt.WindowState.FullScreen)
					App.Platform.ToggleFullScreen(this);
			}
			else
			{
				// Other platforms fake full screen by hiding the title bar and decorations and
				// covering the screen.
				App.Platform.SetTitleBarVisible(this, !value);
				Decorated = !value;
				if (value)
				{
					// Example: screen bounds (0, 0, 1920, 1080) with the Windows offset become
					// (-5, -5, 1920, 1080), and Inflate(2, 2) then gives (-7, -7, 1924, 1084).
					var bounds = Screen.Bounds;
					if (PlatformInfo.IsWindows && App.OffsetFullScreenBounds)
					{
						bounds.X -= 5;
						bounds.Y -= 5;
					}
					bounds = bounds.Inflate(2, 2);
					ScreenBounds = bounds;
				}
				else
				{
					ScreenBounds = boundsBeforeFullScreen;
					if (wasMaximized)
					{
						// Re-maximizing is deferred 100 ms so that it runs after the restored
						// bounds have been applied.
						UiHelper.Timeout(100, () =>
						{
							WindowState = Xwt.WindowState.Maximized;
							return false;
						});
					}
				}
			}
			isFullScreen = value;
			// Runs after the flag is stored so that the menu and the brain layout read the new
			// state.
			MainMenu.UpdateFor(this);
			if (CurrentBrainView != null)
				CurrentBrainView.UpdateLayout();
		}

		private WindowManager(WindowManagerCreationParameter parameter)
		{
			// Only the first window can divert here; on true the window is neither registered nor
			// added to the list, and isFirstWindow stays true.
			if (CheckPendingUpdate())
			{
				isRestartingForUpdate = true;
				return;
			}
			App.Platform.Register(this);
			BuildLayout();
			ApplyInitialBounds(parameter);
			// Applied later in OnShown, once the window is on screen and tabs can be created
			// against it.
			pendingRestore = parameter;
			Shown += OnShown;
			TabSelector.NewTabRequested += (sender, e) =>
			{
				OpenBrainTab(App.ActiveUserId, false);
			};
			// Closing a tab closes its content; OnClosed does the same for every tab still open
			// when the window closes.
			TabSelector.TabClosed += (object sender, TabEventArgs e) =>
			{
				((TabContent)e.Tab.Content).Close();
			};
			windows.Add(this);
			// Later windows skip the update check, the update timer and the screen-change
			// subscription in CheckPendingUpdate.
			isFirstWindow = false;
		}

		public static WindowManager Create(WindowManagerCreationParameter parameter)
		{
			return new WindowManager(parameter);
		}

		/// <summary>
		/// Given bounds are used as they are. Otherwise it starts from the current window's bounds,
		/// or defaults when there is none, and FitToScreen cascades them 30 px so the new window
		/// does not sit exactly on top. These bounds replace the ones the constructor applied.
		/// </summary>
		public static WindowManager OpenInNewWindow(BrainInfo brain, Guid? thoughtId, Rectangle? bounds = null)
		{
			var window = new WindowManager(null);
			Rectangle windowBounds;
			if (bounds.HasValue)
			{
				windowBounds = bounds.Value;
			}
			else
			{
				if (Current == null)
					windowBounds = GetDefaultBounds();
				else
					windowBounds = Current.ScreenBounds;
				windowBounds = window.FitToScreen(windowBounds, false);
			}

			window.ScreenBounds = windowBounds;

			window.Show();

			window.OpenBrain(brain, true);

			if (thoughtId.HasValue)
			{
				// BrainView here is the new tab's view, because OpenBrain was called with
				// selectTab true.
				window.BrainView.Brain.SelectThought(thoughtId.Value, true, (Plex.SelectionContext)null);
			}

			return window;
		}

		/// <summary>
		/// Replaces the constructor's bounds with centered default bounds, without cascading. With
		/// a user ID the brain tab opens with forceVisual false; without one it opens for the
		/// active user with forceVisual true.
		/// </summary>
		public static WindowManager CreateWithBrain(Guid? userId)
		{
			var window = new WindowManager(null);
			var bounds = GetDefaultBounds();
			window.ScreenBounds = bounds;

			if (!window.isRestartingForUpdate)
			{
				if (userId.HasValue)
				{
					window.OpenBrainTab(userId.Value, false);
				}
				else
				{
					window.OpenBrainTab(App.ActiveUserId, true);
				}
			}

			return window;
		}

		public static WindowManager CreateWithTab(Tab tab)
		{
			var window = new WindowManager(null);
			if (!window.isRestartingForUpdate)
			{
				window.AddTab(tab);
			}

			return window;
		}

		/// <summary>
		/// Has an effect only for the first window. The pending version is moved to
		/// InstalledUpdateVersion before installing, so it is not retried on the next launch even
		/// if the install fails. Returns true only when InstallUpdate reports true, which stops the
		/// constructor. On failure a message is shown and startup continues.
		/// </summary>
		private static bool CheckPendingUpdate()
		{
			if (isFirstWindow)
			{
				var version = App.Settings.PendingUpdateVersion;
				if (version != null)
				{
					App.Settings.PendingUpdateVersion = null;
					App.Settings.InstalledUpdateVersion = version;

					if (App.Services.Get<IPlatformUpdateLogic>().InstallUpdate(version, false))
						return true;

					App.Dialogs.ShowMessage(
					Localization.GetText(DecodeString("", "\u0097%=z_ë¬{º"), 0, false),
					Localization.GetText(DecodeString("ÄÏÑÕÈÔã>8*5#53\u000026\u001f\u00175\u0019\u00129'sx|X[niv", "È¤6Ød\u000B"), 1, false));
				}

				int secondsLeft = UpdateCheckDelaySeconds;
				// Ticks every 1000 ms. secondsLeft goes 10, 9, … 0, and the check runs on the tick
				// that sees 0, about 11 s after the first window. That tick returns -1 > -1, which
				// is false and stops the timer, so the check runs once.
				Application.TimeoutInvoke(1000, () =>
				{
					if (secondsLeft == 0)
					{
						App.Updater.CheckForUpdates();
					}

					return --secondsLeft > -1;
				});

				// Subscribed once, in the first window's branch; on any screen change every window
				// is registered with the platform again and moved back into view.
				Xwt.Desktop.ScreensChanged += (sender, e) =>
				{
					log.Info(LogFormat.Format(DecodeString("\u007FPH$-!%\u001E\u000C\n\u001C\u001Eåã®ðêÆÄÅ\u0098Í£®±²\u0094\u008C\u0094ÙÞPlxrFHD^P\"l26\rH8\u001F\u0013àäå¹ÂÈÛÛØ°", "A@BC"), Array.Empty<object>()), 382);

					foreach (var window in windows)
					{
						App.Platform.Register(window);
						window.EnsureOnScreen();
					}
				};
			}
			return false;
		}

		/// <summary>
		/// A restore failure is logged together with the saved bounds and the serialized screen
		/// layout, and the saved state is dropped so it is not applied again.
		/// </summary>
		private void OnShown(object sender, EventArgs e)
		{
			if (pendingRestore != null)
			{
				try
				{
					RestoreState();
				}
				catch (Exception ex)
				{
					log.Error(LogFormat.Format(DecodeString("", "kAPÅÖ\u0012*à") + ex, Array.Empty<object>()), 402);
					log.Error(LogFormat.Format(DecodeString("ÅëøôúÂ\u008DÕË²¥¹´¿\u0091\u0085\u009C\u0094\"zdvj@\u000C\u001B", "")
						+ pendingRestore.Left
						+ DecodeString("\u0085\u0090", "M'Pä¶\u001C\u008Bê")
						+ pendingRestore.Top
						+ DecodeString("3\u0006", "I[\u008Eë\u0019")
						+ pendingRestore.Width
						+ DecodeString("ËÎ", "")
						+ pendingRestore.Height
						+ DecodeString(">$\u0005", "kÒ½\u001B\u009B»Î\u001Ed02")
						+ JsonConvert.SerializeObject(App.Settings.ScreenLayout), Array.Empty<object>()), 403);
					pendingRestore = null;
				}
			}
		}

		/// <summary>
		/// Compares the entry assembly's version with a brain's minimum and required versions; text
		/// that does not parse falls back to a fixed default version. Returns true when both are
		/// met. With silent, any shortfall returns false without UI, which RestoreState relies on.
		/// </summary>
		public static bool CheckBrainVersion(Guid userId, Guid brainId, bool silent)
		{
			App.Brains.GetRequiredVersions(userId, brainId, out string minimumVersionText, out string requiredVersionText);
			Version appVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
			if (!Version.TryParse(minimumVersionText, out Version minimumVersion))
			{
				minimumVersion = new Version(DecodeString("", ""));
			}
			if (!Version.TryParse(requiredVersionText, out Version requiredVersion))
			{
				requiredVersion = new Version(DecodeString("êÏØÁÆÓ5", ",ÀX\u0095Ù©Udë"));
			}
			bool meetsMinimum = appVersion >= minimumVersion;
			bool meetsRequired = appVersion >= requiredVersion;
			// A non-short-circuit AND; both flags are computed above anyway, so the result is the
			// same as with &&.
			if (meetsRequired & meetsMinimum)
				return true;

			log.Info(LogFormat.Format(DecodeString("öÔ¦©º\u009A\u00AD\u0087\u0084\u009A¶jdxujK{QI1 ?9\u0013\0\u0018S\u001Càáãóù\u0084ÍÝËà", "")
				+ brainId
				+ DecodeString("\u001A\u0007M@N~", "")
				+ appVersion
				+ DecodeString("»ÐÌÓ\u008A", "Ú³ð\u001Cpc\u001A¢")
				+ minimumVersion
				+ DecodeString("\u000B@\\1z", "Ø-\u00A0\u0084@(Y")
				+ requiredVersion, Array.Empty<object>()), 424);

			if (silent)
				return false;

			if (!meetsRequired)
			{
				// The message names the larger of the two versions. Example: minimum 2.1 and
				// required 3.0 give the required text "3.0"; if the minimum were the larger one,
				// its text would be used.
				string neededVersion = requiredVersion > minimumVersion ? requiredVersionText : minimumVersionText;
				App.Dialogs.ShowMessage(
					Localization.GetText(DecodeString("ýÒÍ¶\u00AD´¿Ï¦\u008A\u0081«`~`sNF}SL1\" <\u0004", "#_Ñ\\"), 0, false),
					Localization.GetText(DecodeString("xY090?:H#\u0011\u000CÔìâä÷ÊÂáß°½¦¤¸\u0080", "Óê«Ê\u000E=\u0010&ôJ"), 1, new string[] { neededVersion }));
				return false;
			}

			// When only the minimum is missed, brains in TrustedBrainIds open without asking;
			// others open only if the user picks the dialog's accepting button, compared by
			// localized label.
			if (!App.Settings.TrustedBrainIds.Contains(brainId))
			{
				var dialog = new UpgradeRequiredDialog(brainId, minimumVersionText);
				return dialog.Run(Current) == Localization.GetText(DecodeString("c][BR*e\u001D\u0012", ""), 0, false);
			}
			return true;
		}

		private void RestoreState()
		{
			// On Mac, maximizing is delayed 2 s. On every platform a saved minimized state is
			// never restored.
			if (PlatformInfo.IsMac)
			{
				if (pendingRestore.WindowState == Xwt.WindowState.Maximized)
				{
					UiHelper.Timeout(2000, () =>
					{
						WindowState = Xwt.WindowState.Maximized;
						return false;
					});
				}
				else if (pendingRestore.WindowState != Xwt.WindowState.Minimized)
				{
					WindowState = pendingRestore.WindowState;
				}
			}
			else if (pendingRestore.WindowState != Xwt.WindowState.Minimized)
			{
				WindowState = pendingRestore.WindowState;
			}

			// With no saved tabs the window still gets one brain tab for the active user.
			if (pendingRestore.Tabs.Count == 0)
				OpenBrainTab(App.ActiveUserId, false);

			// Inbox tabs win over SelectBrain. A tab with no brain, or one whose brain fails the
			// silent version check, becomes a plain brain tab for its user instead.
			foreach (var tabState in pendingRestore.Tabs)
			{
				if (tabState.SelectBrain && !tabState.IsInboxTab)
				{
					OpenBrainTab(tabState.UserId, false);
				}
				else if (tabState.IsInboxTab)
				{
					OpenInboxTab(tabState.UserId);
				}
				else if (tabState.Brain == null)
				{
					OpenBrainTab(tabState.UserId, false);
				}
				else
				{
					if (!CheckBrainVersion(tabState.Brain.UserId, tabState.BrainId, true))
					{
						OpenBrainTab(tabState.UserId, false);
					}
					else
					{
						// Only the tab at ActiveTabIndex is selected as it opens; IndexOf finds
						// this tabState's position in the saved list.
						var tab = OpenBrainTab(tabState.Brain, tabState.PlexPersistentUserState, tabState.UserId, pendingRestore.ActiveTabIndex == pendingRestore.Tabs.IndexOf(tabState));
						tab.Title = tabState.Title;
						var content = (TabContent)tab.Content;
						BrainView view = content.BrainView;
						Brain brain = view.Brain;
						view.MainSplitter.Orientation = tabState.MainSplitterIsHorizontal ? SplitPanel.SplitOrientation.Horizontal : SplitPanel.SplitOrientation.Vertical;
						view.MainSplitter.Position = tabState.MainSplitterPosition;
						if (tabState.MainSplitterState == SplitPanel.SplitState.FirstCollapsed)
						{
							view.MainSplitter.CollapseFirst();
						}
						else if (tabState.MainSplitterState == SplitPanel.SplitState.SecondCollapsed)
						{
							view.MainSplitter.CollapseSecond();
						}
						if (tabState.MainSplitterSwapped)
						{
							if (PlatformInfo.IsMac)
							{
								// On Mac the swap is deferred with a zero-delay timeout so that it
								// runs on a later main-loop pass; elsewhere it runs immediately.
								UiHelper.Timeout(0, () =>
								{
									view.MainSplitter.Swap();
									return false;
								});
							}
							else
							{
								view.MainSplitter.Swap();
							}
						}
						view.RightPanelIsOpen = tabState.RightPanelIsOpen;
						view.RightSplitter.Position = tabState.RightPanelSpitterPosition;
						view.RightPanelSelectedTab = tabState.RightPanelSelectedTab;
						view.TimelinePanelIsOpen = tabState.TimelinePanelIsOpen;
						// Zoom and the forgotten and private filters are applied to the brain; the
						// forgotten flag is also mirrored on the view.
						brain.NotesZoom = tabState.NotesEditorTextZoomRatio;
						if (tabState.ShowForgottenThoughts)
						{
							brain.SetShowForgotten(true);
							view.ShowForgotten = true;
						}
						if (tabState.ShouldHidePrivateThoughts)
						{
							brain.SetHidePrivate(true);
						}
						if (tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0)
						{
							brain.Selection.Select(tabState.SelectedThoughtIds, false, true);
						}
					}
				}
			}

			// Guards against a stale index. Example: with 3 tabs open, a saved index of 3 is
			// ignored, and -1 means no selection.
			if (pendingRestore.ActiveTabIndex > -1 && pendingRestore.ActiveTabIndex < TabSelector.Strip.Tabs.Count)
			{
				TabSelector.Select(TabSelector.Strip.Tabs[pendingRestore.ActiveTabIndex], true);
			}
			pendingRestore = null;
		}

		/// <summary>
		/// Unlike RestoreState, this skips the version check, always selects the new tab, and sends
		/// inbox tabs through the SelectBrain branch only. When SelectBrain is false,
		/// tabState.Brain must be non-null.
		/// </summary>
		public void RestoreTab(TabState tabState)
		{
			if (tabState.SelectBrain)
			{
				if (tabState.IsInboxTab)
				{
					OpenInboxTab(tabState.UserId);
				}
				else
				{
					OpenBrainTab(tabState.UserId, false);
				}
			}
			else
			{
				var content = (TabContent)OpenBrainTab(tabState.Brain, tabState.PlexPersistentUserState, tabState.UserId, true).Content;
				BrainView view = content.BrainView;
				Brain brain = view.Brain;
				view.MainSplitter.Orientation = tabState.MainSplitterIsHorizontal ? SplitPanel.SplitOrientation.Horizontal : SplitPanel.SplitOrientation.Vertical;
				view.MainSplitter.Position = tabState.MainSplitterPosition;
				if (tabState.MainSplitterState == SplitPanel.SplitState.FirstCollapsed)
				{
					view.MainSplitter.CollapseFirst();
				}
				else if (tabState.MainSplitterState == SplitPanel.SplitState.SecondCollapsed)
				{
					view.MainSplitter.CollapseSecond();
				}
				if (tabState.MainSplitterSwapped)
				{
					if (PlatformInfo.IsMac)
					{
						UiHelper.Timeout(0, () =>
						{
							view.MainSplitter.Swap();
							return false;
						});
					}
					else
					{
						view.MainSplitter.Swap();
					}
				}
				view.RightPanelIsOpen = tabState.RightPanelIsOpen;
				view.RightSplitter.Position = tabState.RightPanelSpitterPosition;
				view.TimelinePanelIsOpen = tabState.TimelinePanelIsOpen;
				view.RightPanelSelectedTab = tabState.RightPanelSelectedTab;
				brain.NotesZoom = tabState.NotesEditorTextZoomRatio;
				if (tabState.ShowForgottenThoughts)
				{
					brain.SetShowForgotten(true);
					view.ShowForgotten = true;
				}
				if (tabState.ShouldHidePrivateThoughts)
				{
					brain.SetHidePrivate(true);
				}
				if (tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0)
				{
					brain.Selection.Select(tabState.SelectedThoughtIds, false, true);
				}
			}
			WindowSession.ScheduleSave();
		}

		/// <summary>
		/// Becoming key is treated the same as becoming main.
		/// </summary>
		protected override void OnBecomeKey()
		{
			OnBecomeMain();
		}

		public static void RefreshAll()
		{
			if (Current != null && Current.BrainView != null)
			{
				Current.BrainView.Redraw();
			}
			EmbeddedHost.Instance?.Refresh();
		}

		public bool IsUserVisible => VisibilityToken != null;

		/// <summary>
		/// Makes this the window that the static accessors read, switches the app's active user to
		/// the active tab's user, and redraws every other window's brain view.
		/// </summary>
		protected override void OnBecomeMain()
		{
			Current = this;
			if (TabSelector.ActiveTab != null)
			{
				App.ActiveUserId = (TabSelector.ActiveTab.Content as TabContent).UserId;
			}

			MainMenu.UpdateFor(this);

			container.QueueDraw();

			foreach (var window in windows)
			{
				if (Current != window
					&& window.BrainView != null)
				{
					window.BrainView.Redraw();
				}
			}
		}

		public static int WindowCount => windows.Count;

		/// <summary>
		/// Records every user that ever had a tab opened; nothing shown here removes entries.
		/// </summary>
		public static void RememberUser(Guid userId)
		{
			if (openedUserIds.Contains(userId))
				return;
			openedUserIds.Add(userId);
		}

		/// <summary>
		/// Pending edits in the current brain view are committed before a new tab becomes active;
		/// the tab is added and activated before its content loads.
		/// </summary>
		public Tab OpenBrainTab(Guid userId, bool forceVisual = false)
		{
			RememberUser(userId);
			CommitPendingEdits();

			var content = new TabContent(userId, true, forceVisual);

			var tab = TabSelector.AddTab(Localization.GetText(DecodeString("", ""), 0, false), content, null, null);
			TabSelector.ActiveTab = tab;

			content.Load();

			WindowSession.ScheduleSave();

			return tab;
		}

		public Tab OpenInboxTab(Guid userId)
		{
			RememberUser(userId);
			CommitPendingEdits();

			var content = new TabContent(userId, false, false);
			content.InitializeInbox(userId);

			var tab = TabSelector.AddTab(Localization.GetText(DecodeString("ÐõÏÜÊØÉ\u0092¢·®Î¦\u008A\u0091ÒMepvX", "Õ<4M,¡\u0006\u0085íc"), 0, false), content, null, null);
			TabSelector.ActiveTab = tab;

			content.Load();

			WindowSession.ScheduleSave();

			return tab;
		}

		/// <summary>
		/// brain must be non-null, since its ID and owner pick the tab theme. With selectTab false,
		/// the new tab is activated once and the previous tab is reactivated, so it ends up
		/// inactive. Initialize, Attach and Load run in that order after the tab is in the strip.
		/// </summary>
		public Tab OpenBrainTab(BrainInfo brain, Client.Plex.PlexPersistentUserState state, Guid userId, bool selectTab = true)
		{
			RememberUser(userId);
			CommitPendingEdits();

			var content = new TabContent(userId, false, false);
			var tab = TabSelector.AddTab("", content, brain, App.BrainService.GetBrainTheme(brain.Id, brain.UserId));

			if (selectTab)
			{
				TabSelector.ActiveTab = tab;
			}
			else
			{
				var previousTab = TabSelector.ActiveTab;
				TabSelector.ActiveTab = tab;
				TabSelector.ActiveTab = previousTab;
			}

			content.Initialize(brain, state, selectTab);

			content.Attach();
			content.Load();

			// The menu is updated for the window the content reports as its parent, which may
			// differ from this one.
			MainMenu.UpdateFor(content.ParentWindow as WindowManager);
			WindowSession.ScheduleSave();

			return tab;
		}

		private void CommitPendingEdits()
		{
			// Uses the global current brain view, which can belong to a different window than the
			// one opening the tab.
			if (CurrentBrainView != null)
				CurrentBrainView.Editor.CommitPendingChanges();
		}

		public void AddTab(Tab tab)
		{
			TabSelector.Insert(tab);
			TabSelector.ActiveTab = tab;
		}

		/// <summary>
		/// Only acts while this window is still registered, but it reloads Current's pinned tab or,
		/// without one, Current's active tab, not necessarily a tab of this window.
		/// </summary>
		public void ReloadActiveTab()
		{
			if (windows.Contains(this))
			{
				(Current.TabSelector.HasPinnedTab ? Current.TabSelector.PinnedTab : Current.TabSelector.ActiveTab).Reload();
			}
		}

		public void ReloadAllTabs()
		{
			// Iterates over a copy of the strip's tabs. Every tab except Current's pinned or
			// active tab is reloaded, and when a pinned tab exists and the loop reaches this
			// window's active tab, the pinned tab is selected first.
			foreach (var tab in new List<Tab>(TabSelector.Strip.Tabs))
			{
				var activeTab = Current.TabSelector.ActiveTab;
				if (Current.TabSelector.HasPinnedTab)
				{
					activeTab = Current.TabSelector.PinnedTab;
					if (tab == TabSelector.ActiveTab)
					{
						TabSelector.Select(activeTab, true);
					}
				}
				if (tab != activeTab)
				{
					tab.Reload();
				}
			}
		}

		/// <summary>
		/// Hides the base Close and runs the closing logic directly.
		/// </summary>
		public new void Close()
		{
			OnClosed();
		}

		protected override void OnClosed()
		{
			if (App.PopupWindow != null)
			{
				((WindowFrame)App.PopupWindow).Close();
				App.PopupWindow = null;
			}
			// When the last Windows window closes on its own with brains open, the session is
			// saved synchronously, because the app quits below; every other case only schedules a
			// save.
			if (PlatformInfo.IsWindows && !isClosingAll && !App.IsQuitting && windows.Count == 1 && TabSelector != null && TabSelector.OpenBrainCount != 0)
			{
				WindowSession.SaveNow();
			}
			else
			{
				WindowSession.ScheduleSave();
			}
			if (TabSelector != null)
			{
				foreach (var tab in TabSelector.Strip.Tabs)
				{
					((TabContent)tab.Content).Close();
				}
			}
			MainMenu.UpdateFor(this);
			windows.Remove(this);
			// The last window to close stores its normal bounds for the next launch and releases
			// all brain files. On Windows the app quits, unless a CloseWindows call is in
			// progress.
			if (windows.Count == 0)
			{
				App.Settings.LastWindowBounds = UiHelper.SerializeRectangle(LastNormalBounds);
				App.Services.Get<BrainFiles>().ReleaseAll();
				if (PlatformInfo.IsWindows && !isClosingAll)
				{
					App.Quit(false, true, true, true, true);
				}
			}
			if (Current == this)
			{
				Current = null;
			}
			App.Services.Get<WindowRegistry>().NotifyChanged();
			// Disposes after the registry is notified, so nothing should use this window
			// afterwards.
			Dispose();
		}

		public static void CloseWindowsForUser(Guid userId)
		{
			CloseWindows(userId, true);
		}

		public static void CloseAll(bool keepRunning)
		{
			CloseWindows(null, keepRunning);
		}

		/// <summary>
		/// Works on a snapshot because Close removes each window from the list. isClosingAll holds
		/// keepRunning for the loop, so with true no close quits the app. Windows whose
		/// CurrentUserId is null never match a user filter.
		/// </summary>
		private static void CloseWindows(Guid? userId, bool keepRunning)
		{
			var windowsToClose = new List<WindowManager>(windows);
			isClosingAll = keepRunning;
			foreach (var window in windowsToClose)
			{
				if (userId.HasValue)
				{
					if (window.CurrentUserId != userId)
						continue;
				}
				window.Close();
			}
			isClosingAll = false;
		}

		protected override void OnBoundsChanged(BoundsChangedEventArgs args)
		{
			base.OnBoundsChanged(args);
			App.Platform.OnWindowBoundsChanged();
			// On Mac, leaving native full screen through the system clears the app flag to match.
			if (PlatformInfo.IsMac && isFullScreen && WindowState != Xwt.WindowState.FullScreen)
			{
				IsFullScreen = false;
			}
			if (WindowState == Xwt.WindowState.Normal && !IsMinimized)
			{
				var bounds = App.Platform.GetFrameBounds(this, false);
				// Recorded unless both X and Y equal -32000.
				if (bounds.X != -32000 || bounds.Y != -32000)
				{
					LastNormalBounds = bounds;
				}
			}
			WindowSession.ScheduleSave();
		}

		/// <summary>
		/// Keys each window by the screen rectangle of its tab strip; windows with zero opacity are
		/// left out, and if two strips share a rectangle the later window wins.
		/// </summary>
		public static Dictionary<Rectangle, WindowManager> GetTabStripBounds()
		{
			var result = new Dictionary<Rectangle, WindowManager>();
			foreach (var window in windows)
			{
				if (window.Opacity != 0)
				{
					var strip = window.TabSelector.Strip;
					var bounds = App.Platform.GetScreenBounds(strip);
					result[bounds] = window;
				}
			}
			return result;
		}

		public bool IsMinimized => App.Platform.IsMinimized(this);

		public void Hide()
		{
			App.Platform.Hide(this);
			WindowSession.ScheduleSave();
		}

		public void Minimize()
		{
			App.Platform.Minimize(this);
		}

		/// <summary>
		/// Looks the ID up as a thought and, if none is found, as a link. An embedded host opens it
		/// instead of the brain activating it. On failure it rethrows only when handleErrors is
		/// false. For a remote brain with pending sync changes it offers to sync to that thought;
		/// otherwise it shows an error message.
		/// </summary>
		public static void OpenThought(Brain brain, Guid thoughtId, bool handleErrors = true)
		{
			try
			{
				IAttachmentSource source = brain.FindThought(thoughtId).Thought;
				if (source == null)
				{
					source = brain.FindLink(thoughtId, true).Link;
				}
				var host = EmbeddedHost.Instance;
				if (host != null)
				{
					host.Open(source, false);
				}
				else
				{
					brain.Activate(source);
				}
			}
			catch (Exception)
			{
				if (!handleErrors)
				{
					throw;
				}
				if (brain.Info.Availability == BrainAvailability.Remote)
				{
					var syncStatus = App.Sync.GetStatus(brain.Info);
					if (syncStatus != null && syncStatus.HasPendingChanges)
					{
						string title = Localization.GetText(DecodeString("ÓÀßÀÛ¦\u00ADá\u0085¤\u008A\u0088¦\u0096GaarILDG^(3", ""), 0, false);
						string text = Localization.GetText(DecodeString("", "\u00174Ð¼\u00A0ñ0"), 1, false);
						string syncButton = Localization.GetText(DecodeString("ÒâêÑÃÝ\u0094\u0092±¡µ", ""), 0, false);
						string cancelButton = Localization.GetText(DecodeString("", ""), 0, false);
						if (App.Dialogs.Ask(title, text, new string[] { syncButton, cancelButton }) == syncButton)
						{
							App.Sync.Synchronize(brain.Info, false, false, thoughtId);
						}
						return;
					}
				}
				App.Dialogs.ShowMessage(
					Localization.GetText(DecodeString("", "1Ó^íÌf'«3\u001C\u0018\u0018A"), 0, false),
					Localization.GetText(DecodeString("", "sý<\u0014±\u008E.\u00A0\nç7"), 1, false));
			}
		}

		public static bool TryHandleBrainUrl(string url)
		{
			// Only URLs with the brain prefix are routed; the rest of the URL goes to UrlRouter.
			if (url.StartsWith(Brain.UrlPrefix))
			{
				url = url.Substring(Brain.UrlPrefix.Length);
				return UrlRouter.Route(url);
			}
			return false;
		}

		public static List<BrainView> GetBrainViews(Guid brainId)
		{
			var result = new List<BrainView>();
			foreach (var window in Windows)
			{
				foreach (var tab in window.TabSelector.Strip.Tabs)
				{
					var content = tab.Content as TabContent;
					if (content != null && content.BrainView != null)
					{
						// Guid.Empty acts as a wildcard that matches every brain view in every tab
						// of every window.
						if (brainId == Guid.Empty || content.BrainView.Brain.Id == brainId)
						{
							result.Add(content.BrainView);
						}
					}
				}
			}
			return result;
		}

		public static List<DialogView> GetDialogs()
		{
			var result = new List<DialogView>();
			foreach (var window in Windows)
			{
				foreach (var tab in window.TabSelector.Strip.Tabs)
				{
					var content = tab.Content as TabContent;
					if (content != null && content.Dialog != null)
					{
						result.Add(content.Dialog);
					}
				}
			}
			return result;
		}

		public static void RefreshTiles(bool force = false)
		{
			foreach (var view in GetBrainViews(Guid.Empty))
			{
				view.Tiles.Refresh(force);
			}
		}

		public static void RefreshTilesIfIdle()
		{
			// Forces a tile refresh only when the user has been idle for more than 5 seconds.
			if (MainMenu.IdleTime.TotalSeconds > 5)
			{
				RefreshTiles(true);
			}
		}

		public static void OpenFiles(string[] paths)
		{
			// Null when there is no current window or its active tab has no brain view.
			LiveBrain brain = (Current?.TabSelector?.ActiveTab.Content as TabContent)?.BrainView?.Brain;
			// Only a single path is checked for the import or archive extensions, compared without
			// regard to case; several paths are always attached as files.
			if (paths.Length == 1)
			{
				string path = paths[0];
				string extension = System.IO.Path.GetExtension(path);
				if (extension.Equals(BrainFiles.ImportExtension, StringComparison.OrdinalIgnoreCase))
				{
					var importDialog = new BrainImportDialog(brain);
					importDialog.SetFile(path);
					importDialog.Run(Current);
					return;
				}
				if (extension.Equals(BrainFiles.ArchiveExtension, StringComparison.OrdinalIgnoreCase))
				{
					// The archive is validated first; a valid one runs the import wizard only when
					// a brain is open, and otherwise a message explains the problem.
					if (BrainArchive.TryOpen(path) == null)
					{
						App.Dialogs.ShowMessage(
							Localization.GetText(DecodeString("O{xLHI\u001B~1+86\u000B\u000E\u0008\u0019\u001E¬ÝùãòÀ", ""), 0, false),
							Localization.GetText(DecodeString(".\u0018\u0019\u0013éêºÙÐÈÙÙê\u00AD©¾¿Ï¡\u0081\u0080\u009CiewXSIFXi,.?<&\u000E\u0002\u0010", ""), 0, false));
						return;
					}
					if (brain != null)
					{
						var wizard = new ImportWizard(brain, ImportWizard.ImportMode.Archive, null);
						wizard.Run(Current);
						return;
					}
					App.Dialogs.ShowMessage(
						Localization.GetText(DecodeString("", "?óð<3È_äí\u0019½÷$¾`"), 0, false),
						Localization.GetText(DecodeString("hZ[-'(x\u001F\u0016\n\u001B\u0017Ôïëøù\u008DïÉÌÚ´£µ·¶\u0081\u0095\u009A\u009BQlgZFMUS", "Äá\u0008}¸£â"), 0, false));
					return;
				}
				AttachFiles(paths);
				return;
			}
			AttachFiles(paths);
		}

		private static void AttachFiles(string[] paths)
		{
			Guid? userId = Current?.CurrentUserId;
			// Attaching needs a loaded tab in the current window whose user is not the guest
			// account.
			if (!userId.HasValue || userId.Value == UserAccount.GuestUserId)
			{
				App.Dialogs.ShowMessage(
					Localization.GetText(DecodeString("", "tÖLÌüFàÍ\u0086¨<"), 0, false),
					Localization.GetText(DecodeString("ÔÊÉÝÁî\u0089¡\u0080¯\u0086\u0098°\u008Eanbt~OOtJM)?", ":Ï5^ÇüÒÈkW"), 1, false));
				return;
			}
			if (App.BrainService.GetAttachmentStore(userId.Value).Attach(AttachmentKind.File, paths).IsSuccess())
			{
				// The success text names the file count when more than one path was attached.
				string message = paths.Length > 1
					? Localization.GetText(DecodeString("TJI]An\u000E:01\u0010+\u0015\u001C\u001AâÙûÙÐÈÙÙüª´", "@QZ1\u0084ñv\rÞÛ"), new string[] { paths.Length.ToString(DecodeString("Á¦", "*\u0011\"2Ì\u0098M¼")) })
					: Localization.GetText(DecodeString("OcvtZ\u0007yC[(\r7>\u0004\u000C;\u0019?öêû÷âÈÖ", "¯\u0097ÈõqÅd\u0011_ão¨"), 0, false);
				App.Dialogs.ShowNotification(Notification.Create(message, userId.Value, NotificationLevel.Success, NotificationAction.None));
			}
			else
			{
				App.Dialogs.ShowMessage(
					Localization.GetText(DecodeString("ÅýøÎÐ\u0081ðÜ\u00AD§·½´\u0088¯\u0091\u0098", ""), 0, false),
					Localization.GetText(DecodeString("\u0002<;\u000F\u001F@3\u001DêæôüËÉìÐß", ""), 1, false));
			}
			// Every call restarts the debounce. Example: attaches at t = 0 s and t = 1.5 s. The
			// first timer fires at 2.1 s, sees 0.6 s since the last attach and skips; the second
			// fires at 3.6 s, sees 2.1 s and requests one sync. The sync runs whether or not the
			// attach succeeded.
			lastAttachTime = DateTime.UtcNow;
			UiHelper.Timeout(2100, () =>
			{
				if ((DateTime.UtcNow - lastAttachTime).TotalSeconds >= 2)
				{
					App.BrainService.RequestSync(userId.Value);
				}
				return false;
			});
		}

		public static void SignIn(Server server)
		{
			// Runs the dialog modally; a UserId of Guid.Empty means nobody signed in.
			// CurrentTabContent must be non-null for the new user to open.
			var dialog = new SignInDialog(server);
			dialog.Run(Current);
			if (dialog.UserId != Guid.Empty)
			{
				CurrentTabContent.OpenSignedInUser(dialog.UserId);
				App.ActiveUserId = dialog.UserId;
			}
		}

		public static bool HandleLink(string url)
		{
			Guid brainId = default, thoughtId = default;
			LinkKind kind = UrlParser.Parse(url, ref brainId, ref thoughtId);
			switch (kind)
			{
				case LinkKind.ShowApp:
				case LinkKind.OpenBrain:
				case LinkKind.ReloadBrain:
				{
					// ShowApp, OpenBrain and ReloadBrain make sure a window exists, ask a guest or
					// missing user to sign in on the default server, and bring the window forward.
					// ShowApp, or an open dialog, ends there.
					if (Current == null)
					{
						CreateWithBrain(null);
					}
					Guid? currentUserId = Current.CurrentUserId;
					if (!currentUserId.HasValue || currentUserId.Value == UserAccount.GuestUserId)
					{
						SignIn(App.Brains.GetServers().Single(server => server.Url == Server.DefaultServerUrl));
					}
					var window = Current;
					window.Present();
					if (kind == LinkKind.ShowApp || CurrentDialog != null)
						return true;
					if (kind == LinkKind.ReloadBrain)
					{
						window.ReloadActiveTab();
					}
					if (CurrentDialog == null)
					{
						// A brain-selection tab for the active user is opened, including after a
						// reload, unless a dialog is showing.
						window.OpenBrainTab(App.ActiveUserId, false);
					}
					return true;
				}
				case LinkKind.BrainThought:
				{
					// A brain already open or found in an account is shown and the thought opened.
					// A pending brain produces a three-way question: sync, open in the web app, or
					// cancel, where cancel returns false.
					var foundWindow = FindOrOpenBrain(brainId, thoughtId, out BrainInfo pendingBrain);
					if (foundWindow != null)
					{
						OpenThought(foundWindow.BrainView.Brain, thoughtId, true);
						return true;
					}
					if (pendingBrain != null)
					{
						string title = Localization.GetText(DecodeString("\u008D¢½¦½\u0084\u008Fßºrfg{2vx}v^0$3:\u0016\u000C$\u0018,àáüîÄêÝ×Ôª", "[&ÜbICÏF¶\u0008<è"), 0, false);
						string text = Localization.GetText(DecodeString("Âóî×ÊÕÜî\u0085¼´µ\u008DÄ¤ªLIocuDKE]k)\u001F16\r\u001D\u00155\u000Cäåý", "8Ú£Øè"), 1, false);
						string openInWebButton = Localization.GetText(DecodeString("?öäåêÅÕ\u0080úÌ¦¤", ""), 0, false);
						string syncButton = Localization.GetText(DecodeString("?ñÿæöÎ\u0089êÚË\u00AD¦¾¹»", "Ï5'Q\u008Eß°CC\u0084Çãü"), 0, false);
						string cancelButton = Localization.GetText(DecodeString("\u000C (\u0017\u0005\u001FV<çã÷þÎ", ""), 0, false);
						string choice = App.Dialogs.Ask(title, text, new string[] { syncButton, openInWebButton, cancelButton });
						if (choice == syncButton)
						{
							App.Sync.Synchronize(pendingBrain, false, false, thoughtId);
							log.Info(LogFormat.Format(DecodeString(":êûýöÎÉËßÓ£ë\u0090«\u0081\u008E\u0080Õ", "Îö\u000F©\u001B¤") + brainId + DecodeString("Õ-$", "\u008En¡]S\t["), Array.Empty<object>()), 1101);
						}
						else if (choice == openInWebButton)
						{
							var account = App.Brains.Accounts.SingleOrDefault(candidate => candidate.Id == pendingBrain.UserId);
							// Accounts on the default server use the fixed web app URL; other
							// servers are asked for their web address, and a failed request is
							// only logged.
							if (App.Brains.GetServers().Single(server => server.Url == account.ServerUrl).Url == Server.DefaultServerUrl)
							{
								UiHelper.OpenUrl(Server.WebAppUrl + DecodeString("1G^RS/;`", "") + brainId + DecodeString("", "&Ò;°\u0093Ü2=qÔÏ") + thoughtId, true);
							}
							else
							{
								var webAddress = App.Brains.GetServerClient(account.Id).GetWebAddress();
								if (webAddress.IsSuccess())
								{
									UiHelper.OpenUrl(webAddress.Item + DecodeString("", "") + brainId + DecodeString("½íÈÈÛÒÔ·¹þ", "") + thoughtId, true);
								}
								else
								{
									log.Error(LogFormat.Format(DecodeString("´\u009Fhc{o\u0002_YRIe%=z\u0003\u001A\0\u0001\u000Eáù²´\u0080àËÁú±¥¿¬\u009A\u0088\u0089¶\u009ApoDjs\u0006KUR.,4m~", "QZ#)´Yg\u001Fã")
										+ webAddress.Status
										+ DecodeString("ÅÁÓ", "")
										+ webAddress.Errors.FirstOrDefault(), Array.Empty<object>()), 1116);
								}
							}
						}
						else
						{
							return false;
						}
						return true;
					}
					// No window and no pending brain means the brain was not found; the user gets
					// a message with the shortened ID and the link is still reported as handled.
					string message = Localization.GetText(DecodeString("ÅêåîÅÌ×\u0097\u0082µ¯¼²Í¿£´Nfx|{B^T~^/!1?", ""), new string[] { GuidText.Shorten(brainId) });
					App.Dialogs.ShowMessage(Localization.GetText(DecodeString("\u008C\u00AD¼¥¼\u0083\u008EÜ»sifx3qy~w!1\u000845\u000F>\u0018\u000C\u0013ã", ""), 0, false), message);
					log.Warn(LogFormat.Format(DecodeString("E|tuM\n_WKf+;.\u000C\r^W7ëúòöÈÌ\u008Fãï\u0088ñò", "")
						+ url
						+ DecodeString("]æùóðÎ\u008AÇÑ\u0086ã", "ùBæZ7å÷\u0015")
						+ brainId
						+ DecodeString(";VA_BY-8~3\u0005RO", "")
						+ thoughtId, Array.Empty<object>()), 1128);
					return true;
				}
				case LinkKind.Thought:
				{
					// A plain thought link opens only in the current brain; the window is brought
					// forward unless an embedded host is active.
					if (CurrentBrain != null && CurrentBrainView != null)
					{
						var window = Current;
						if (EmbeddedHost.Instance == null)
						{
							window.Present();
						}
						OpenThought(CurrentBrain, thoughtId, true);
						return true;
					}
					return false;
				}
				default:
					return false;
			}
		}

		/// <summary>
		/// Searches in order: the current brain, each window's active brain, any tab of any window
		/// (activating it), and then the brains of the active user and of other signed-in accounts.
		/// A pending brain is returned through pendingBrain with a null result. Otherwise the brain
		/// opens as a new tab in Current, or in a new window when there is no current window.
		/// </summary>
		public static WindowManager FindOrOpenBrain(Guid brainId, Guid? thoughtId, out BrainInfo pendingBrain)
		{
			pendingBrain = null;
			if (CurrentBrain != null && CurrentBrainView != null && CurrentBrain.Id == brainId)
			{
				var currentWindow = Current;
				if (EmbeddedHost.Instance == null)
				{
					currentWindow.Present();
				}
				return currentWindow;
			}

			foreach (var window in Windows)
			{
				if (window.BrainView != null && window.BrainView.Brain.Id == brainId)
				{
					window.Present();
					return window;
				}
			}

			foreach (var window in Windows)
			{
				foreach (var tab in window.TabSelector.Strip.Tabs)
				{
					var content = tab.Content as TabContent;
					if (content != null && content.BrainView != null && content.BrainView.Brain.Id == brainId)
					{
						window.TabSelector.ActiveTab = tab;
						window.Present();
						return window;
					}
				}
			}

			var userIds = new List<Guid> { App.ActiveUserId };
			userIds.AddRange(App.Brains.Accounts
				.Where(account => account.Id != App.ActiveUserId && account.IsSignedIn)
				.Select(account => account.Id));

			foreach (var userId in userIds)
			{
				var brain = App.Brains.GetBrains(userId, true, true, true).SingleOrDefault(candidate => candidate.Id == brainId);

				if (brain != null)
				{
					if (brain.Availability == BrainAvailability.Pending)
					{
						pendingBrain = brain;
						return null;
					}
					var currentWindow = Current;
					if (currentWindow != null)
					{
						currentWindow.Present();
						currentWindow.OpenBrainTab(brain, null, userId, true);
						return currentWindow;
					}

					OpenInNewWindow(brain, thoughtId);
					return currentWindow;
				}
			}
			return null;
		}

		/// <summary>
		/// Used to offset the tab selector below the title bar and to limit the Mac double-click
		/// zone: 0 in full screen, 2 off Mac, 12 on Mac.
		/// </summary>
		public int TitleBarHeight
		{
			get
			{
				if (TabSelector.IsFullScreen)
					return 0;
				if (!PlatformInfo.IsMac)
					return 2;
				return 12;
			}
		}

		public TabSelector TabSelector { get; private set; }

		public WindowContainer Container => container;

		/// <summary>
		/// Menu button width plus a margin on each side.
		/// </summary>
		public int MenuAreaWidth => menuButtonWidth + 2 * DesktopConstants.MenuButtonMargin;

		private void BuildLayout()
		{
			Padding = default(WidgetSpacing);

			// The icons are static and loaded by the first window to build its layout; later
			// windows share them.
			if (menuIcon == null)
			{
				menuIcon = UiHelper.LoadImage(DecodeText("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É§\u0098\u009Dcna7cH\\[Y1\u0006>?0H\u001D\u001A\u001C", ""), false);
				logoIcon =
					UiHelper.LoadImage(App.IsDarkTheme ? DecodeText("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖIjoryP\u0004rWM((&\u0017\r\u000E\u001F?\u0017âä×ûÓÃ\u0081ÆÓ£", "") : DecodeText("\u0084¿»§\u009E\u0092\u0093l'TrmNX\\Jo\u0001\"7:\u0001\u0018\\:ïõàðîïÅÖ×÷¯ª¼õ\u0092\u0087\u0097", "_CfÇ\t\u0087pC:\u008C"), false);
				addTabIcon = UiHelper.LoadImage(DecodeText("\u008B\u008E\u0088¶\u0089bc\u007F6[C^_O-9~\u001E3\u0004\u000B\u0016\t¯ÁáôòÜâÑÖ®é¾»»", ""), false);
				closeIcon = UiHelper.LoadImage(DecodeText("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u0095\u008D\u0088\u009E\u0080Ida{TJMY\u0016O(*", "À\u0098\u009F;°Ê\u0017\u00866:Q±ÅºÂêÔ"), true);
			}

			//Menu item buttons
			menuButtonWidth = (int)menuIcon.Width + 4;

			// The container's size request also sets the window's minimum size of 400 × 525.
			container = new WindowContainer(this, menuIcon, logoIcon, addTabIcon, closeIcon)
			{
				WidthRequest = MinWindowWidth,
				HeightRequest = MinWindowHeight
			};

			TabSelector = new TabSelector(this);

			container.AddChild(TabSelector);

			container.BoundsChanged += OnContainerBoundsChanged;

			// Tracks the latest bounds in Normal state for ToggleMaximize.
			BoundsChanged += (object sender, EventArgs e) =>
			{
				if (WindowState == Xwt.WindowState.Normal)
				{
					normalBounds = ScreenBounds;
				}
			};

			if (PlatformInfo.IsMac)
			{
				// Receives title bar mouse events with screen coordinates. A press looks up the
				// title bar widget under the point and sends it a capture in that widget's own
				// coordinates; moves and the release go to the same widget, and the release clears
				// it. It returns true when a widget took the event.
				Func<Design.EmbeddedMouseEventType, double, double, PointerButton, bool> sendMessage =
					(titleBarEvent, x, y, button) =>
					{
						if (titleBarEvent == Design.EmbeddedMouseEventType.ButtonPressed)
						{
							pressedTitleBar = LayoutHelper.FindTitleBar(container, x, y);

							if (pressedTitleBar != null)
							{
								var titleBarBounds = App.Platform.GetScreenBounds(pressedTitleBar.TitlebarWidget);
								x -= titleBarBounds.X;
								y -= titleBarBounds.Y;

								var pressedArgs = new ButtonEventArgs();
								pressedArgs.X = x;
								pressedArgs.Y = y;
								pressedArgs.Button = button;

								pressedTitleBar.TitlebarWidget_MouseCaptured(pressedTitleBar, pressedArgs);
								return true;
							}
							return false;
						}

						if (pressedTitleBar == null)
							return false;

						var widgetBounds = App.Platform.GetScreenBounds(pressedTitleBar.TitlebarWidget);
						x -= widgetBounds.X;
						y -= widgetBounds.Y;

						if (titleBarEvent == Design.EmbeddedMouseEventType.ButtonReleased)
						{
							var releasedArgs = new ButtonEventArgs();
							releasedArgs.X = x;
							releasedArgs.Y = y;
							releasedArgs.Button = button;

							pressedTitleBar.TitlebarWidget_MouseButtonReleased(pressedTitleBar, releasedArgs);
							pressedTitleBar = null;
						}
						else
						{
							var movedArgs = new MouseMovedEventArgs(DateTime.Now.Ticks, x, y);
							pressedTitleBar.TitlebarWidget_MouseMoved(pressedTitleBar, movedArgs);
						}

						return true;
					};

				// Union of all tab screen rectangles, made relative to the window and widened by
				// 25. Example: tabs spanning screen X 100 to 300 in a window at X 50 give X 50 and
				// width 225.
				Func<Rectangle> getTabBounds = () =>
					{
						var tabsBounds = Rectangle.Zero;
						for (int n = 0; n < TabSelector.Strip.Count; ++n)
						{
							var tab = TabSelector.Strip.GetTab(n);
							var tabBounds = App.Platform.GetScreenBounds(tab);
							if (tabsBounds == Rectangle.Zero)
								tabsBounds = tabBounds;
							else
								tabsBounds = tabsBounds.Union(tabBounds);
						}
						tabsBounds.X -= ScreenBounds.X;
						tabsBounds.Y -= ScreenBounds.Y;
						tabsBounds.Width += 25; // for circle plus buttons
						return tabsBounds;
					};

				// On Mac the container goes into a custom title bar instead of becoming Content,
				// and the title bar region follows the tab bounds whenever the strip's layout
				// changes.
				App.Platform.InstallCustomTitleBar(this, container, 0, 0, sendMessage, getTabBounds);

				TabSelector.Strip.LayoutChanged += (object sender, EventArgs e) =>
				{
					App.Platform.UpdateTitleBarRegion(this, getTabBounds);
				};

				TabSelector.Strip.EmptyAreaButtonPressed = container.OnEmptyAreaButtonPressed;
				// One timestamp per window, kept in this closure, lets consecutive releases be
				// compared.
				var lastReleaseTicks = 0L;
				container.ButtonReleased += (object sender, ButtonEventArgs e) =>
					{
						if (WindowState == Xwt.WindowState.Normal || WindowState == Xwt.WindowState.Maximized)
						{
							// If fast double-click (will catch up easily triple and quadruple clicks too)
							if (lastReleaseTicks > 0L)
							{
								// A release counts as a double-click when it comes within
								// DoubleClickTicks of the previous release and above
								// TitleBarHeight; rapid triple clicks trigger again.
								if ((DateTime.UtcNow.Ticks - lastReleaseTicks) <= DesktopConstants.DoubleClickTicks && e.Y < TitleBarHeight)
								{
									OnTitleBarDoubleClick();
								}
							}
						}
						lastReleaseTicks = DateTime.UtcNow.Ticks;

						// After every release the window is pulled back into the visible area if
						// its screen changed.
						EnsureOnScreen();
					};

				Title = "";
				return;
			}

			Content = container;
			Title = DesktopConstants.ApplicationName;
		}

		public void OnTitleBarDoubleClick()
		{
			// Follows the platform's title bar double-click preference; actions other than zoom
			// and minimize do nothing.
			var action = App.Platform.GetTitleBarDoubleClickAction();
			if (action == TitleBarDoubleClickAction.Zoom)
			{
				ToggleMaximize();
				return;
			}
			if (action == TitleBarDoubleClickAction.Minimize)
			{
				Minimize();
			}
		}

		private void ToggleMaximize()
		{
			// Leaves the maximized state by applying the saved normal bounds rather than by
			// setting WindowState.
			if (WindowState == Xwt.WindowState.Maximized)
			{
				ScreenBounds = normalBounds;
				return;
			}
			normalBounds = ScreenBounds;
			WindowState = Xwt.WindowState.Maximized;
		}

		/// <summary>
		/// Saved creation bounds win; otherwise the last window bounds from settings are used, and
		/// either is fitted and cascaded before being applied.
		/// </summary>
		private void ApplyInitialBounds(WindowManagerCreationParameter parameter)
		{
			Rectangle bounds;
			if (parameter != null)
			{
				bounds = new Rectangle(parameter.Left, parameter.Top, parameter.Width, parameter.Height);
			}
			else
			{
				bounds = UiHelper.ParseRectangle(App.Settings.LastWindowBounds);
			}
			bounds = FitToScreen(bounds, false);
			ScreenBounds = bounds;
			normalBounds = bounds;
		}

		/// <summary>
		/// Cascades first. If the result is not within any screen's visible area, it falls back to
		/// default bounds, scaled by the primary screen's factor when scaled is true, and cascades
		/// those too.
		/// </summary>
		public Rectangle FitToScreen(Rectangle bounds, bool scaled)
		{
			bounds = Cascade(bounds);
			if (!IsOnScreen(bounds, scaled))
			{
				bounds = GetDefaultBounds();
				if (scaled)
				{
					bounds = LayoutHelper.ScaleRectangle(bounds, Xwt.Desktop.PrimaryScreen.ScaleFactor);
				}
				bounds = Cascade(bounds);
			}
			return bounds;
		}

		/// <summary>
		/// Empty bounds always fail. Example: a visible area of (0, 0, 1920, 1040) grows to (-10,
		/// -10, 1940, 1060), so a window at (-5, 0, 800, 600) fits but one at (-20, 0, 800, 600)
		/// does not.
		/// </summary>
		private static bool IsOnScreen(Rectangle bounds, bool scaled)
		{
			if (bounds.IsEmpty)
				return false;
			foreach (var screen in Xwt.Desktop.Screens)
			{
				var visibleBounds = screen.VisibleBounds;
				if (scaled)
				{
					visibleBounds = LayoutHelper.ScaleRectangle(visibleBounds, screen.ScaleFactor);
				}
				if (visibleBounds.Inflate(10, 10).Contains(bounds))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Shifts the bounds while another window's origin lies within 2 px (squared distance under
		/// 4) and has exactly the same size. Example: a window at (100, 100), 800 × 600, moves
		/// identical bounds to (130, 130), and a second such window at (130, 130) moves them on to
		/// (160, 160).
		/// </summary>
		private Rectangle Cascade(Rectangle bounds)
		{
			bool overlaps;
			do
			{
				overlaps = false;
				foreach (var window in windows)
				{
					if (window != this)
					{
						double dx = bounds.X - window.ScreenBounds.X;
						double dy = bounds.Y - window.ScreenBounds.Y;
						if (dx * dx + dy * dy < 4)
						{
							if (window.ScreenBounds.Size == bounds.Size)
							{
								overlaps = true;
								break;
							}
						}
					}
				}
				if (overlaps)
				{
					bounds.X += CascadeOffset;
					bounds.Y += CascadeOffset;
				}
			} while (overlaps);
			return bounds;
		}

		/// <summary>
		/// Takes 80% of the primary screen's visible area, clamped between the minimum and maximum
		/// defaults, and centered. Examples: 1920 × 1040 gives 1536 × 832 at (192, 104); 1280 × 600
		/// raises the height to 525 at Y 37; 3840 × 2160 caps the size at 2400 × 1600 at (720,
		/// 280).
		/// </summary>
		public static Rectangle GetDefaultBounds()
		{
			var screenBounds = Xwt.Desktop.PrimaryScreen.VisibleBounds;
			var bounds = default(Rectangle);
			bounds.Width = (int)Math.Min(Math.Max(screenBounds.Width * 0.8f, MinWindowWidth), MaxDefaultWidth);
			bounds.Height = (int)Math.Min(Math.Max(screenBounds.Height * 0.8f, MinWindowHeight), MaxDefaultHeight);
			bounds.X = (int)(screenBounds.X + (screenBounds.Width - bounds.Width) * 0.5);
			bounds.Y = (int)(screenBounds.Y + (screenBounds.Height - bounds.Height) * 0.5);
			return bounds;
		}

		private void OnContainerBoundsChanged(object sender, EventArgs e)
		{
			// A narrow container hides the menu button by giving it zero width.
			if (container.Bounds.Width < MenuCollapseWidth)
				menuButtonWidth = 0;
			else
				menuButtonWidth = (int)menuIcon.Width;

			// The tab selector is placed below the title bar only while it belongs to this window.
			if (TabSelector.ParentWindow == this)
			{
				var bounds = new Rectangle(0, TitleBarHeight, container.Bounds.Width, container.Bounds.Height - TitleBarHeight);
				LayoutHelper.PlaceTabSelector(container, TabSelector, bounds);
			}

			App.Platform.InvalidateLayout(container);
		}

		public void EnsureOnScreen()
		{
			// Uses the window's screen when visible, or the primary screen, and does nothing when
			// both the screen and its visible bounds match the previous call, so it only acts when
			// those change.
			var previousScreen = lastScreen;
			var previousScreenBounds = lastScreenBounds;
			if (Visible)
			{
				lastScreen = Screen;
			}
			else
			{
				lastScreen = null;
			}
			Rectangle screenBounds;
			try
			{
				if (lastScreen == null)
				{
					screenBounds = Xwt.Desktop.PrimaryScreen.VisibleBounds;
				}
				else
				{
					screenBounds = lastScreen.VisibleBounds;
				}
				lastScreenBounds = screenBounds;
				if (lastScreen == previousScreen && screenBounds == previousScreenBounds)
					return;
			}
			catch (Exception ex)
			{
				log.Warn(LogFormat.Format(DecodeText("", "\u009FJ¦;}Ej7&ßû") + ex, Array.Empty<object>()), 311);
				return;
			}
			double x = ScreenBounds.X;
			double y = ScreenBounds.Y;
			double width = ScreenBounds.Width;
			double height = ScreenBounds.Height;
			// A window larger than the screen is shrunk to the screen's size and moved to its
			// edge.
			if (ScreenBounds.Height > screenBounds.Height)
			{
				y = screenBounds.Top;
				height = screenBounds.Height;
			}
			if (ScreenBounds.Width > screenBounds.Width)
			{
				x = screenBounds.Left;
				width = screenBounds.Width;
			}
			// X is kept between the left edge and right minus width. Y may go down to 90% of the
			// screen height, so the top edge stays on screen while the bottom can hang off.
			// Example: on (0, 0, 1920, 1080), a window at (1500, -50, 800, 600) moves to (1120,
			// 0).
			x = Math.Min(x, screenBounds.Right - width);
			x = Math.Max(x, screenBounds.Left);
			y = Math.Min(y, screenBounds.Top + screenBounds.Height * 0.9f);
			y = Math.Max(y, screenBounds.Top);
			var bounds = new Rectangle(x, y, width, height);
			if (bounds != ScreenBounds)
			{
				App.Platform.MoveWindow(this, bounds);
			}
		}

		/// <summary>
		/// Same transformation as DecodeString: an XOR with (seed + index * 7) % 255, where seed is
		/// the sum of the first four key characters.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
			}
			return new string(chars);
		}

		private static readonly ILogger log = LogManager.GetLogger(DecodeString("", "$\u0084AÎÞ@Ü"));
		/// <summary>
		/// Each constructed window that did not divert to an update install; OnClosed removes it.
		/// </summary>
		private static List<WindowManager> windows = new List<WindowManager>();
		/// <summary>
		/// Cleared by the first constructor that gets past the update check.
		/// </summary>
		private static bool isFirstWindow = true;
		/// <summary>
		/// True only inside CloseWindows when keepRunning is set; it stops OnClosed from quitting
		/// the app or saving synchronously.
		/// </summary>
		private static bool isClosingAll = false;
		private static HashSet<Guid> openedUserIds = new HashSet<Guid>();
		private static Xwt.Drawing.Image menuIcon = null;
		private static Xwt.Drawing.Image logoIcon = null;
		private static Xwt.Drawing.Image addTabIcon = null;
		private static Xwt.Drawing.Image closeIcon = null;
	}
}
