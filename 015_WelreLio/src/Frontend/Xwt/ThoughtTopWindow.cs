/*
 * Hosts a brain workspace as a top-level Xwt window: a ThoughtSpacePanel holding a DockTabHost
 * whose tabs carry BrainTabContent. Static state (m_allWindows, ActiveWindow, set in OnBecomeMain)
 * lets the static accessors reach the focused window's active tab and, through it, its page logic,
 * brain and selection. Instances come only from the static factories; the constructor runs a
 * first-window update check, builds the UI, places the window so it does not stack exactly on
 * another, and registers it, while saved tabs are restored later from the Shown event. Fullscreen,
 * maximize toggling and on-screen clamping are managed per window, and closing unloads tabs,
 * unregisters the window and, for the last one, persists bounds. Static helpers route links,
 * dropped files and thought activation to whichever window and tab can show them, opening tabs or
 * windows when needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Xwt;
using Xwt.Drawing;
using Splitters;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Commands;
using WelreLio.Core.Settings;
using WelreLio.Frontend.XwtUi.Tabs;
using WelreLio.Frontend.XwtUi.Updates;
using WelreLio.Frontend.XwtUi.Windows;
using WelreLio.Logic;
using WelreLio.Logic.Accounts;
using WelreLio.Logic.State;

namespace WelreLio.Frontend.XwtUi
{
	public class ThoughtTopWindow : Window
	{
		/// <summary>
		/// The fullscreen state last committed by ApplyFullscreen; the IsFullscreen setter compares
		/// against this, not against WindowState.
		/// </summary>
		private bool m_isFullscreen;
		/// <summary>
		/// Both flags are captured only when fullscreen is entered, and ApplyFullscreen reads them
		/// on exit to decide whether to leave native fullscreen (Mac) or maximize again (other
		/// platforms).
		/// </summary>
		private bool m_lastMaximizedFullscreen;
		private bool m_lastMaximizedNonFullscreen;
		/// <summary>
		/// Screen bounds before fullscreen was entered; on non-Mac platforms they are put back when
		/// fullscreen is left.
		/// </summary>
		private Rectangle m_lastBounds;
		/// <summary>
		/// Set by the constructor and consumed once by OnWindowShown/RestoreState, which null it
		/// afterwards so the restore cannot run twice.
		/// </summary>
		private TopWindowState m_savedState;
		/// <summary>
		/// Set when the constructor bailed out for an update install; such a window has no UI, no
		/// TabHost and is not registered, so the factories skip adding tabs to it.
		/// </summary>
		private bool m_shouldForceUpdate;
		/// <summary>
		/// Any non-null value makes IsPopup true.
		/// </summary>
		public object PopupOwner;
		/// <summary>
		/// Time of the most recent file import; the delayed callback in ImportFilesToInbox compares
		/// against it so that a burst of drops syncs only once.
		/// </summary>
		private static DateTime m_lastDropTime;
		/// <summary>
		/// Below this panel width ThoughtSpaceBoundsChanged sets the caption height to zero.
		/// </summary>
		public const int NarrowLayoutWidth = 500;
		/// <summary>
		/// Used both as the panel's size request and as the floor in GetDefaultBounds.
		/// </summary>
		public const int MinimumWidth = 400;
		public const int MinimumHeight = 525;
		public const int TitleBarHeight = 54;
		/// <summary>
		/// Number of one-second ticks ShouldExitForUpdate waits before its single update check.
		/// </summary>
		public const int UpdateRetryCount = 10;
		/// <summary>
		/// Step, in both X and Y, by which EnsureBoundsAreVisible moves a new window off one that
		/// would sit exactly on it.
		/// </summary>
		public const int CascadeOffset = 30;
		/// <summary>
		/// EnsureOnScreen caches the screen and its visible area here and returns early when
		/// neither has changed since its previous call.
		/// </summary>
		private Screen m_lastScreen;
		private Rectangle m_lastVisibleBounds;
		/// <summary>
		/// Last bounds seen while WindowState was Normal; ToggleMaximized restores to them when
		/// leaving the maximized state.
		/// </summary>
		private Rectangle m_restoreBounds;
		private ThoughtSpacePanel m_thoughtSpacePanel;
		/// <summary>
		/// Starts as the logo width plus 4 and is later overwritten by ThoughtSpaceBoundsChanged
		/// with either 0 or the plain logo width.
		/// </summary>
		private int mCaptionHeight;
		/// <summary>
		/// On Mac, the title-bar widget that received the last mouse press; it keeps getting moves
		/// until the matching release clears it.
		/// </summary>
		private ITitleBarWidget m_mouseCaptureWidget;

		/// <summary>
		/// Assigned in OnBecomeMain and cleared in OnClosed when the closing window is the active
		/// one.
		/// </summary>
		public static ThoughtTopWindow ActiveWindow { get; private set; }

		/// <summary>
		/// Updated in OnBoundsChanged only while the window is in the Normal state, so it keeps the
		/// unmaximized geometry that is saved as LastWindowBounds when the last window closes.
		/// </summary>
		public Rectangle NormalBounds { get; private set; }

		/// <summary>
		/// Null when no window is active; otherwise whatever PageLogic returns, which is also null
		/// when the active tab does not hold BrainTabContent.
		/// </summary>
		public static BrainPageLogic ActiveWindowLogic
		{
			get
			{
				if (ThoughtTopWindow.ActiveWindow == null)
				{
					return null;
				}
				return ThoughtTopWindow.ActiveWindow.PageLogic;
			}
		}

		public static TabToolsLogic ActiveWindowTabTools
		{
			get
			{
				if (ThoughtTopWindow.ActiveWindow == null)
				{
					return null;
				}
				return ThoughtTopWindow.ActiveWindow.TabTools;
			}
		}

		/// <summary>
		/// Null unless the window has an active tab whose content is signed in. The TabHost null
		/// check matters for windows whose constructor returned before building the UI.
		/// </summary>
		public Guid? ActiveWindowUserId
		{
			get
			{
				if (this.TabHost == null || this.TabHost.ActiveTab == null)
				{
					return null;
				}
				if (this.CurrentContent != null && this.CurrentContent.IsSignedIn)
				{
					return new Guid?(this.CurrentContent.UserId);
				}
				return null;
			}
		}

		/// <summary>
		/// AsReadOnly wraps the live list rather than copying it, so a caller enumerating it while
		/// a window opens or closes gets an InvalidOperationException.
		/// </summary>
		public static IReadOnlyCollection<ThoughtTopWindow> AllTopWindows
		{
			get
			{
				return ThoughtTopWindow.m_allWindows.AsReadOnly();
			}
		}

		/// <summary>
		/// A floating window of either logic type takes priority over the active window's tab, and
		/// SingleOrDefault throws if more than one such floating window exists. Example: with one
		/// SourceFilesTabLogic open, its page is returned even when a normal top window is focused.
		/// </summary>
		public static BrainTabPage ActiveWindowBrainTab
		{
			get
			{
				FloatingWindowLogic floatingWindow = FloatingWindowLogic.GetAll().Where((FloatingWindowLogic window) =>
				{
					return window is ThoughtTopWindowLogic || window is SourceFilesTabLogic;
				}).SingleOrDefault();
				if (floatingWindow is SourceFilesTabLogic)
				{
					return ((SourceFilesTabLogic)floatingWindow).SourceFilesPageLogic;
				}
				if (floatingWindow is ThoughtTopWindowLogic)
				{
					return ((ThoughtTopWindowLogic)floatingWindow).ThoughtBrainPageLogic;
				}
				if (ThoughtTopWindow.ActivePagesLogic != null)
				{
					return ThoughtTopWindow.ActivePagesLogic.BrainTabPage;
				}
				return null;
			}
		}

		public static BrainLogic ActiveBrain
		{
			get
			{
				if (ThoughtTopWindow.ActiveWindowLogic != null)
				{
					return ThoughtTopWindow.ActiveWindowLogic.Brain;
				}
				return null;
			}
		}

		public static TabPagesLogic ActivePagesLogic
		{
			get
			{
				if (ThoughtTopWindow.ActiveWindow == null)
				{
					return null;
				}
				return ThoughtTopWindow.ActiveWindow.PagesLogic;
			}
		}

		/// <summary>
		/// Returns null both when no brain is active and when the active brain has no selection.
		/// </summary>
		public static ThoughtSelection ActiveSelection
		{
			get
			{
				BrainLogic brain = ThoughtTopWindow.ActiveBrain;
				if (brain == null || brain.Selection == null)
				{
					return null;
				}
				return brain.Selection;
			}
		}

		/// <summary>
		/// The ActiveTab check must come first because CurrentContent dereferences ActiveTab
		/// without a null check.
		/// </summary>
		public BrainPageLogic PageLogic
		{
			get
			{
				if (this.TabHost.ActiveTab == null)
				{
					return null;
				}
				if (this.CurrentContent != null)
				{
					return this.CurrentContent.PageLogic;
				}
				return null;
			}
		}

		/// <summary>
		/// Opens the brain for App.CurrentUserId with no saved per-user view state.
		/// </summary>
		public void OpenBrain(BrainInfo brain, bool select = true)
		{
			this.OpenBrainTab(brain, null, App.CurrentUserId, select);
		}

		/// <summary>
		/// Archive brains open in a separate ArchiveWindow and leave this window untouched; other
		/// brains replace the brain shown in the active tab, and nothing happens when there is no
		/// active tab.
		/// </summary>
		public void LoadBrain(BrainInfo brain)
		{
			if (brain.Kind == BrainKind.Archive)
			{
				ArchiveWindow.Open(brain);
				return;
			}
			if (this.TabHost.ActiveTab == null)
			{
				return;
			}
			this.CurrentContent?.ReplaceBrain(brain);
			MenuManager.UpdateMenus();
		}

		private static BrainTabContent ActiveContent
		{
			get
			{
				if (ThoughtTopWindow.ActiveWindow == null)
				{
					return null;
				}
				return ThoughtTopWindow.ActiveWindow.CurrentContent;
			}
		}

		/// <summary>
		/// Precondition: TabHost.ActiveTab is non-null. Gives null when the active tab holds some
		/// other kind of content.
		/// </summary>
		private BrainTabContent CurrentContent
		{
			get
			{
				return this.TabHost.ActiveTab.Content as BrainTabContent;
			}
		}

		public TabToolsLogic TabTools
		{
			get
			{
				if (this.TabHost.ActiveTab == null)
				{
					return null;
				}
				if (this.CurrentContent != null)
				{
					return this.CurrentContent.TabTools;
				}
				return null;
			}
		}

		public TabPagesLogic PagesLogic
		{
			get
			{
				if (this.TabHost.ActiveTab == null)
				{
					return null;
				}
				if (this.CurrentContent != null)
				{
					return this.CurrentContent.PagesLogic;
				}
				return null;
			}
		}

		public bool IsFullscreen
		{
			get
			{
				return this.m_isFullscreen;
			}
			// Entering fullscreen snapshots bounds and state first. On Windows a maximized window
			// is first returned to Normal, and the 100 ms delay lets the unmaximized bounds settle
			// before they are captured again and fullscreen is applied. The `!m_isFullscreen` test
			// limits that detour to entering, because after the early return a leaving call always
			// has m_isFullscreen set.
			set
			{
				if (this.m_isFullscreen == value)
				{
					return;
				}
				if (!this.m_isFullscreen)
				{
					this.m_lastBounds = this.ScreenBounds;
					this.m_lastMaximizedFullscreen = this.WindowState == WindowState.FullScreen;
					this.m_lastMaximizedNonFullscreen = this.WindowState == WindowState.Maximized;
				}
				if (PlatformInfo.IsWindows && this.WindowState == WindowState.Maximized && !this.m_isFullscreen)
				{
					this.WindowState = WindowState.Normal;
					XwtUtils.TimeoutInvoke(100, () =>
					{
						this.m_lastBounds = this.ScreenBounds;
						this.ApplyFullscreen(value);
						return false;
					});
					return;
				}
				this.ApplyFullscreen(value);
			}
		}

		/// <summary>
		/// On Mac, native fullscreen is toggled, and on leave it is toggled back only when the
		/// window was not already natively fullscreen before. Elsewhere the title bar and
		/// decorations are removed and the window is sized to its screen grown by 2 units; leaving
		/// restores the saved bounds and re-maximizes after 100 ms if it was maximized. The
		/// notification goes to the active window's logic, not necessarily this window's.
		/// </summary>
		private void ApplyFullscreen(bool value)
		{
			this.TabHost.IsFullscreen = value;
			if (PlatformInfo.IsMac)
			{
				if (value && this.WindowState != WindowState.FullScreen)
				{
					App.Platform.ToggleFullscreen(this);
				}
				else if (!this.m_lastMaximizedFullscreen && this.WindowState == WindowState.FullScreen)
				{
					App.Platform.ToggleFullscreen(this);
				}
			}
			else
			{
				App.Platform.SetTitleBarVisible(this, !value);
				this.Decorated = !value;
				if (value)
				{
					this.ScreenBounds = this.Screen.Bounds.Inflate(new Size(2.0, 2.0));
				}
				else
				{
					this.ScreenBounds = this.m_lastBounds;
					if (this.m_lastMaximizedNonFullscreen)
					{
						XwtUtils.TimeoutInvoke(100, () =>
						{
							this.WindowState = WindowState.Maximized;
							return false;
						});
					}
				}
			}
			this.m_isFullscreen = value;
			WindowTracker.Update(this);
			if (ThoughtTopWindow.ActiveWindowLogic != null)
			{
				ThoughtTopWindow.ActiveWindowLogic.OnFullscreenChanged();
			}
		}

		/// <summary>
		/// The order matters: the update check must come before any UI exists, the UI must exist
		/// before bounds are applied, and registration comes last. Because this window is not yet
		/// in m_allWindows, cascading in ApplyInitialBounds compares it only against other windows.
		/// Clearing m_isFirstWindow makes the update check run only for the first window
		/// constructed in the process.
		/// </summary>
		private ThoughtTopWindow(TopWindowState state)
		{
			if (ThoughtTopWindow.ShouldExitForUpdate())
			{
				this.m_shouldForceUpdate = true;
				return;
			}
			App.Platform.ApplyWindowStyle(this);
			this.CreateUIElements();
			this.ApplyInitialBounds(state);
			this.m_savedState = state;
			this.Shown += new EventHandler(this.OnWindowShown);
			// The new-tab button opens an account tab for the current user without selecting a
			// default brain.
			this.TabHost.NewTabRequested += (object sender, EventArgs e) =>
			{
				this.OpenUserTab(App.CurrentUserId, false);
			};
			// Each closed tab's content is unloaded here; OnClosed does the same for the tabs
			// still open when the whole window closes.
			this.TabHost.TabClosed += (object sender, TabClosedEventArgs e) =>
			{
				((BrainTabContent)e.Tab.Content).Unload();
			};
			ThoughtTopWindow.m_allWindows.Add(this);
			ThoughtTopWindow.m_isFirstWindow = false;
		}

		/// <summary>
		/// Derives a 16-bit seed from the sum of the first four key characters, then XORs character
		/// i with (seed + 7·i) mod 255 (the % binds tighter than ^), so only the low 8 bits change.
		/// Example: with a seed of 300 the masks are 45 for i = 0 and 52 for i = 1. Applying it
		/// twice with the same key gives back the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// The given state is applied to the window's bounds now, and its tabs are restored when
		/// the window is first shown.
		/// </summary>
		public static ThoughtTopWindow Create(TopWindowState state)
		{
			return new ThoughtTopWindow(state);
		}

		/// <summary>
		/// Explicit bounds are used as given. Otherwise the active window's bounds (or the centred
		/// default) are copied and passed through the cascade, so the new window lands
		/// CascadeOffset lower and to the right; example: active at (100,100) sized 800×600 gives
		/// (130,130). The window is shown before the brain tab opens, and the thought is activated
		/// last, once the page logic exists.
		/// </summary>
		public static ThoughtTopWindow OpenBrainWindow(BrainInfo brain, Guid? thoughtId, Rectangle? screenBounds = null)
		{
			ThoughtTopWindow window = new ThoughtTopWindow(null);
			Rectangle bounds;
			if (screenBounds.HasValue)
			{
				bounds = screenBounds.Value;
			}
			else
			{
				if (ThoughtTopWindow.ActiveWindow == null)
				{
					bounds = ThoughtTopWindow.GetDefaultBounds();
				}
				else
				{
					bounds = ThoughtTopWindow.ActiveWindow.ScreenBounds;
				}
				bounds = window.EnsureBoundsAreVisibleV2(bounds, false);
			}
			window.ScreenBounds = bounds;
			window.Show();
			window.OpenBrain(brain, true);
			if (thoughtId.HasValue)
			{
				window.PageLogic.Brain.ActivateThought(thoughtId.Value, true, null);
			}
			return window;
		}

		/// <summary>
		/// With no user id the current user's tab opens with its default brain selected; with an id
		/// the account tab opens without that selection. The window is returned without being
		/// shown.
		/// </summary>
		public static ThoughtTopWindow OpenUserWindow(Guid? userId)
		{
			ThoughtTopWindow window = new ThoughtTopWindow(null);
			if (!window.m_shouldForceUpdate)
			{
				if (userId.HasValue)
				{
					window.OpenUserTab(userId.Value, false);
				}
				else
				{
					window.OpenUserTab(App.CurrentUserId, true);
				}
			}
			return window;
		}

		/// <summary>
		/// Moves an existing tab into the new window and makes it active.
		/// </summary>
		public static ThoughtTopWindow OpenWindowWithTab(DockTab tab)
		{
			ThoughtTopWindow window = new ThoughtTopWindow(null);
			if (!window.m_shouldForceUpdate)
			{
				window.AttachTab(tab);
			}
			return window;
		}

		/// <summary>
		/// Despite the name, this also installs process-wide timers and handlers, and it does so
		/// only for the first window. A pending update version is cleared and recorded as the last
		/// update before installing, so a failed install is not retried on the next start; true
		/// means the install went ahead and window creation is abandoned.
		/// </summary>
		private static bool ShouldExitForUpdate()
		{
			if (ThoughtTopWindow.m_isFirstWindow)
			{
				Version pendingVersion = App.Settings.PendingUpdateVersion;
				if (pendingVersion != null)
				{
					App.Settings.PendingUpdateVersion = null;
					App.Settings.LastUpdateVersion = pendingVersion;
					if (App.Services.Get<IPlatformUpdateLogic>().InstallUpdate(pendingVersion, false))
					{
						return true;
					}
					App.MessageBox.ShowMessage(Localization.GetText(DecodeString("", "#mÝñ"), 0, false), Localization.GetText(DecodeString("ú¬\u00AD¿µ\u0086Æº\u0086\u0099dxv4gIFZX ", "d\u0097vL\u008Bó¤"), 1, false));
				}
				// The counter starts at 10 and drops once per second; ticks 1–10 return true, tick
				// 11 sees 0, runs the check, drops to −1 and returns false, so exactly one check
				// runs about 11 seconds after start.
				int remainingTries = UpdateRetryCount;
				Application.TimeoutInvoke(1000, () =>
				{
					if (remainingTries == 0)
					{
						App.Updater.CheckForUpdates();
					}
					remainingTries--;
					return remainingTries > -1;
				});
				// Registered only once; on every display change each window gets its style
				// re-applied and is pulled back onto a screen.
				Desktop.ScreensChanged += (object sender, EventArgs e) =>
				{
					ThoughtTopWindow.s_logger.Info(LogMessage.Format(DecodeString("\\uoAN\\J\u0003//;;\u0006\u000EQ\u001D\tããà»ÐÌÓÒ×³©·ôÁ¾\u008E\u009A\u0094amgsOO\u000FWQ(k\u00050\u000E\u0003\u0001\u0002\\áåäöûÕ", "}uõ&'\u00824`§Ä\u001F@8B4"), Array.Empty<object>()), 381);
					foreach (ThoughtTopWindow window in ThoughtTopWindow.m_allWindows)
					{
						App.Platform.ApplyWindowStyle(window);
						window.EnsureOnScreen();
					}
				};
			}
			return false;
		}

		/// <summary>
		/// Tabs are restored only once the window is shown. If restoring throws, the exception and
		/// the saved geometry plus the open-windows setting are logged, and the state is dropped;
		/// tabs opened before the failure stay open.
		/// </summary>
		private void OnWindowShown(object sender, EventArgs e)
		{
			if (this.m_savedState != null)
			{
				try
				{
					this.RestoreState();
				}
				catch (Exception ex)
				{
					ThoughtTopWindow.s_logger.Error(LogMessage.Format(DecodeString("", "_\u007FD*mR*è¡«ó(") + string.Format("{0}", ex), Array.Empty<object>()), 401);
					ThoughtTopWindow.s_logger.Error(LogMessage.Format(DecodeString("", "") + string.Format("{0}", this.m_savedState.X) + DecodeString("£¶", "qw÷®ö(/") + string.Format("{0}", this.m_savedState.Y) + DecodeString("MH", "K\u0082{\u0018\u00A0ã") + string.Format("{0}", this.m_savedState.Width) + DecodeString("\u008A\u008D", "\u0085¯?2\u0080l") + string.Format("{0}", this.m_savedState.Height) + DecodeString("W¿¬", "Ü>12ÓRi!\u008Dyê¡;") + JsonConvert.SerializeObject(App.Settings.OpenWindows), Array.Empty<object>()), 402);
					this.m_savedState = null;
				}
			}
		}

		/// <summary>
		/// Compares the running version (entry assembly, or the override when one is set) with the
		/// account's minimum and required versions for the brain, using built-in defaults when
		/// either text does not parse. Both must be met for an immediate true. With silent set, a
		/// failure returns false with no UI. Below the required version the user sees a message
		/// naming the higher of the two version texts. Meeting required but not minimum shows a
		/// warning dialog unless the brain was ignored before, and the result is true only if the
		/// chosen dialog answer matches the localized label.
		/// </summary>
		public static bool IsBrainVersionSupported(Guid accountId, Guid brainId, bool silent)
		{
			string minimumVersionText, requiredVersionText;
			App.Accounts.GetRequiredVersions(accountId, brainId, out minimumVersionText, out requiredVersionText);
			Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
			if (App.IsVersionOverridden)
			{
				currentVersion = new Version(App.VersionOverride);
			}
			Version minimumVersion;
			if (!Version.TryParse(minimumVersionText, out minimumVersion))
			{
				minimumVersion = new Version(DecodeString("°©¾»¬\u008D\u009A", "ÆÝpk§¥Y®H¯è"));
			}
			Version requiredVersion;
			if (!Version.TryParse(requiredVersionText, out requiredVersion))
			{
				requiredVersion = new Version(DecodeString("", ""));
			}
			bool meetsMinimum = currentVersion >= minimumVersion;
			bool meetsRequired = currentVersion >= requiredVersion;
			if (meetsRequired & meetsMinimum)
			{
				return true;
			}
			ThoughtTopWindow.s_logger.Info(LogMessage.Format(DecodeString("", "¸ÐÇÄÎoß\u008CéKÅ\u0005÷") + string.Format("{0}", brainId) + DecodeString("\u0082\u009F¥¸¦æ", "") + string.Format("{0}", currentVersion) + DecodeString("\u000EGY w", "÷$ë&H{¾Q,h") + string.Format("{0}", minimumVersion) + DecodeString("\u0085ÞÖËü", "") + string.Format("{0}", requiredVersion), Array.Empty<object>()), 426);
			if (silent)
			{
				return false;
			}
			if (!meetsRequired)
			{
				string versionText = requiredVersion > minimumVersion ? requiredVersionText : minimumVersionText;
				App.MessageBox.ShowMessage(Localization.GetText(DecodeString("", "\u0081ºf±\u001E"), 0, false), Localization.GetText(DecodeString("®\u008F\u0082\u008Ba`k;RF]g]M5$;50\u000C\u0001\u0002\u0017÷é÷", ""), 1, new string[] { versionText }));
				return false;
			}
			if (!App.Settings.IgnoredVersionWarnings.Contains(brainId))
			{
				VersionWarningDialog dialog = new VersionWarningDialog(brainId, minimumVersionText);
				return dialog.ShowDialog(ThoughtTopWindow.ActiveWindow) == Localization.GetText(DecodeString("QoU\\@X\u0013\u000B\0", ""), 0, false);
			}
			return true;
		}

		/// <summary>
		/// A minimized saved state is never re-applied, and on Mac a maximized one is applied after
		/// 2 seconds. Each saved tab opens exactly one tab, including the fallback cases, so
		/// SelectedTabIndex lines up with the restored order, and the bounds check guards against
		/// out-of-range values.
		/// </summary>
		private void RestoreState()
		{
			if (PlatformInfo.IsMac)
			{
				if (this.m_savedState.WindowState == WindowState.Maximized)
				{
					XwtUtils.TimeoutInvoke(2000, () =>
					{
						this.WindowState = WindowState.Maximized;
						return false;
					});
				}
				else if (this.m_savedState.WindowState != WindowState.Minimized)
				{
					this.WindowState = this.m_savedState.WindowState;
				}
			}
			else if (this.m_savedState.WindowState != WindowState.Minimized)
			{
				this.WindowState = this.m_savedState.WindowState;
			}
			if (this.m_savedState.Tabs.Count == 0)
			{
				this.OpenUserTab(App.CurrentUserId, false);
			}
			foreach (TabState tabState in this.m_savedState.Tabs)
			{
				// Account and inbox tabs need no version check; brain tabs failing the silent
				// version check open as the account tab instead, so the user still gets a tab.
				if (tabState.SelectBrain && !tabState.IsInboxTab)
				{
					this.OpenUserTab(tabState.UserId, false);
				}
				else if (tabState.IsInboxTab)
				{
					this.OpenInboxTab(tabState.UserId);
				}
				else
				{
					BrainPageLogic pageLogic;
					if (!ThoughtTopWindow.IsBrainVersionSupported(tabState.Brain.AccountId, tabState.BrainId, true))
					{
						this.OpenUserTab(tabState.UserId, false);
					}
					else
					{
						BrainTabContent content = (BrainTabContent)this.OpenBrainTab(tabState.Brain, tabState.PlexPersistentUserState, tabState.UserId, true).Content;
						pageLogic = content.PageLogic;
						BrainLogic brain = pageLogic.Brain;
						// Orientation and position are set before collapsing, so a later expand
						// returns to the saved position.
						pageLogic.MainSplitter.Orientation = tabState.MainSplitterIsHorizontal ? SplitterOrientation.Horizontal : SplitterOrientation.Vertical;
						pageLogic.MainSplitter.Position = tabState.MainSplitterPosition;
						if (tabState.MainSplitterState == SplitterState.FirstCollapsed)
						{
							pageLogic.MainSplitter.CollapseFirst();
						}
						else if (tabState.MainSplitterState == SplitterState.SecondCollapsed)
						{
							pageLogic.MainSplitter.CollapseSecond();
						}
						if (tabState.MainSplitterSwapped)
						{
							// On Mac the swap is deferred with a zero delay to a later main-loop
							// pass instead of running during restore.
							if (PlatformInfo.IsMac)
							{
								XwtUtils.TimeoutInvoke(0, () =>
								{
									pageLogic.MainSplitter.Swap();
									return false;
								});
							}
							else
							{
								pageLogic.MainSplitter.Swap();
							}
						}
						pageLogic.IsRightPanelOpen = tabState.RightPanelIsOpen;
						pageLogic.RightPanelSplitter.Position = tabState.RightPanelSpitterPosition;
						pageLogic.RightPanelSelectedTab = tabState.RightPanelSelectedTab;
						pageLogic.IsTimelineOpen = tabState.TimelinePanelIsOpen;
						brain.NotesZoomRatio = tabState.NotesEditorTextZoomRatio;
						if (tabState.ShowForgottenThoughts)
						{
							brain.ShowForgottenThoughts(true);
							pageLogic.ShowForgotten = true;
						}
						if (tabState.ShouldHidePrivateThoughts)
						{
							brain.HidePrivateThoughts(true);
						}
						if (tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0)
						{
							brain.Selection.Select(tabState.SelectedThoughtIds, false, true);
						}
					}
				}
			}
			// The saved tab is selected only if its index still exists.
			if (this.m_savedState.SelectedTabIndex > -1 && this.m_savedState.SelectedTabIndex < this.TabHost.TabStrip.Tabs.Count)
			{
				this.TabHost.SelectTab(this.TabHost.TabStrip.Tabs[this.m_savedState.SelectedTabIndex], true);
			}
			this.m_savedState = null;
		}

		/// <summary>
		/// Restores a single tab into this window. Unlike RestoreState, an inbox is recognized only
		/// when SelectBrain is also set, and a brain entry opens with its saved layout without a
		/// version check.
		/// </summary>
		public void RestoreTab(TabState tabState)
		{
			if (tabState.SelectBrain)
			{
				if (tabState.IsInboxTab)
				{
					this.OpenInboxTab(tabState.UserId);
				}
				else
				{
					this.OpenUserTab(tabState.UserId, false);
				}
			}
			else
			{
				BrainTabContent content = (BrainTabContent)this.OpenBrainTab(tabState.Brain, tabState.PlexPersistentUserState, tabState.UserId, true).Content;
				BrainPageLogic pageLogic = content.PageLogic;
				BrainLogic brain = pageLogic.Brain;
				pageLogic.MainSplitter.Orientation = tabState.MainSplitterIsHorizontal ? SplitterOrientation.Horizontal : SplitterOrientation.Vertical;
				pageLogic.MainSplitter.Position = tabState.MainSplitterPosition;
				if (tabState.MainSplitterState == SplitterState.FirstCollapsed)
				{
					pageLogic.MainSplitter.CollapseFirst();
				}
				else if (tabState.MainSplitterState == SplitterState.SecondCollapsed)
				{
					pageLogic.MainSplitter.CollapseSecond();
				}
				if (tabState.MainSplitterSwapped)
				{
					if (PlatformInfo.IsMac)
					{
						XwtUtils.TimeoutInvoke(0, () =>
						{
							pageLogic.MainSplitter.Swap();
							return false;
						});
					}
					else
					{
						pageLogic.MainSplitter.Swap();
					}
				}
				pageLogic.IsRightPanelOpen = tabState.RightPanelIsOpen;
				pageLogic.RightPanelSplitter.Position = tabState.RightPanelSpitterPosition;
				pageLogic.IsTimelineOpen = tabState.TimelinePanelIsOpen;
				pageLogic.RightPanelSelectedTab = tabState.RightPanelSelectedTab;
				brain.NotesZoomRatio = tabState.NotesEditorTextZoomRatio;
				if (tabState.ShowForgottenThoughts)
				{
					brain.ShowForgottenThoughts(true);
					pageLogic.ShowForgotten = true;
				}
				if (tabState.ShouldHidePrivateThoughts)
				{
					brain.HidePrivateThoughts(true);
				}
				if (tabState.SelectedThoughtIds != null && tabState.SelectedThoughtIds.Count != 0)
				{
					brain.Selection.Select(tabState.SelectedThoughtIds, false, true);
				}
			}
			MenuManager.UpdateMenus();
		}

		/// <summary>
		/// Becoming the key window is handled exactly like becoming main.
		/// </summary>
		protected override void OnBecomeKey()
		{
			this.OnBecomeMain();
		}

		/// <summary>
		/// Redraws the active window's page, if any, and the quick navigator, if open.
		/// </summary>
		public static void RefreshActiveWindow()
		{
			if (ThoughtTopWindow.ActiveWindow != null && ThoughtTopWindow.ActiveWindow.PageLogic != null)
			{
				ThoughtTopWindow.ActiveWindow.PageLogic.Refresh();
			}
			QuickNavigator.Instance?.Refresh();
		}

		public bool IsPopup
		{
			get
			{
				return this.PopupOwner != null;
			}
		}

		/// <summary>
		/// Makes this window the static active window and takes App.CurrentUserId from its active
		/// tab. The `as` cast assumes that tab holds BrainTabContent. Every other window's page is
		/// refreshed as well.
		/// </summary>
		protected override void OnBecomeMain()
		{
			ThoughtTopWindow.ActiveWindow = this;
			if (this.TabHost.ActiveTab != null)
			{
				App.CurrentUserId = (this.TabHost.ActiveTab.Content as BrainTabContent).UserId;
			}
			WindowTracker.Update(this);
			this.m_thoughtSpacePanel.QueueDraw();
			foreach (ThoughtTopWindow window in ThoughtTopWindow.m_allWindows)
			{
				if (ThoughtTopWindow.ActiveWindow != window && window.PageLogic != null)
				{
					window.PageLogic.Refresh();
				}
			}
		}

		public static int WindowCount
		{
			get
			{
				return ThoughtTopWindow.m_allWindows.Count;
			}
		}

		/// <summary>
		/// Keeps one entry per user that has had any tab opened in any window.
		/// </summary>
		public static void RememberUserId(Guid userId)
		{
			if (ThoughtTopWindow.m_openedUserIds.Contains(userId))
			{
				return;
			}
			ThoughtTopWindow.m_openedUserIds.Add(userId);
		}

		/// <summary>
		/// Notes in the currently active page are saved before the new tab becomes active; the
		/// content is loaded only after the tab has been added and activated.
		/// </summary>
		public DockTab OpenUserTab(Guid userId, bool selectDefaultBrain = false)
		{
			ThoughtTopWindow.RememberUserId(userId);
			this.SaveActiveNotes();
			BrainTabContent content = new BrainTabContent(userId, true, selectDefaultBrain);
			DockTab tab = this.TabHost.AddTab(Localization.GetText(DecodeString("", "ò\u001A²]F"), 0, false), content, BrainKind.None);
			this.TabHost.ActiveTab = tab;
			content.Load();
			MenuManager.UpdateMenus();
			return tab;
		}

		public DockTab OpenInboxTab(Guid userId)
		{
			ThoughtTopWindow.RememberUserId(userId);
			this.SaveActiveNotes();
			// The inbox view is set on the content before it is placed in a tab and loaded.
			BrainTabContent content = new BrainTabContent(userId, false, false);
			content.ShowInbox(userId);
			DockTab tab = this.TabHost.AddTab(Localization.GetText(DecodeString("0\u0015ïüêøéòÂ×Îî\u0086ª±òª\u0084\u0093\u0097x", "0a¹(¨èF\u0093F/\u0008"), 0, false), content, BrainKind.None);
			this.TabHost.ActiveTab = tab;
			content.Load();
			MenuManager.UpdateMenus();
			return tab;
		}

		/// <summary>
		/// With select false, the new tab is made active once and then the previous tab is
		/// reselected, so it ends up in the background. The brain must be opened, then initialized,
		/// then loaded, in that order.
		/// </summary>
		public DockTab OpenBrainTab(BrainInfo brain, PersistentUserState userState, Guid userId, bool select = true)
		{
			ThoughtTopWindow.RememberUserId(userId);
			this.SaveActiveNotes();
			BrainTabContent content = new BrainTabContent(userId, false, false);
			DockTab tab = this.TabHost.AddTab("", content, brain.Kind);
			if (select)
			{
				this.TabHost.ActiveTab = tab;
			}
			else
			{
				DockTab previousTab = this.TabHost.ActiveTab;
				this.TabHost.ActiveTab = tab;
				this.TabHost.ActiveTab = previousTab;
			}
			content.OpenBrain(brain, userState);
			content.InitializeBrain();
			content.Load();
			WindowTracker.Update(content.ParentWindow as ThoughtTopWindow);
			MenuManager.UpdateMenus();
			return tab;
		}

		/// <summary>
		/// Acts on the active window's page, which may belong to a different window than this one.
		/// </summary>
		private void SaveActiveNotes()
		{
			if (ThoughtTopWindow.ActiveWindowLogic != null)
			{
				ThoughtTopWindow.ActiveWindowLogic.NotesEditor.Save();
			}
		}

		public void AttachTab(DockTab tab)
		{
			this.TabHost.AttachTab(tab);
			this.TabHost.ActiveTab = tab;
		}

		/// <summary>
		/// Closes the right-clicked context tab if there is one, otherwise the active tab, in the
		/// active window's tab host, and only while this window is still registered.
		/// </summary>
		public void CloseCurrentTab()
		{
			if (ThoughtTopWindow.m_allWindows.Contains(this))
			{
				(ThoughtTopWindow.ActiveWindow.TabHost.HasContextTab ? ThoughtTopWindow.ActiveWindow.TabHost.ContextTab : ThoughtTopWindow.ActiveWindow.TabHost.ActiveTab).Close();
			}
		}

		/// <summary>
		/// Iterates over a copy because closing a tab changes the strip's list. The kept tab is the
		/// context tab when there is one, otherwise the active tab. When the active tab is about to
		/// be closed, the context tab is selected first.
		/// </summary>
		public void CloseOtherTabs()
		{
			foreach (DockTab tab in new List<DockTab>(this.TabHost.TabStrip.Tabs))
			{
				DockTab keptTab = ThoughtTopWindow.ActiveWindow.TabHost.ActiveTab;
				if (ThoughtTopWindow.ActiveWindow.TabHost.HasContextTab)
				{
					keptTab = ThoughtTopWindow.ActiveWindow.TabHost.ContextTab;
					if (tab == this.TabHost.ActiveTab)
					{
						this.TabHost.SelectTab(keptTab, true);
					}
				}
				if (tab != keptTab)
				{
					tab.Close();
				}
			}
		}

		/// <summary>
		/// Hides Window.Close; it runs the teardown in OnClosed directly, which ends by disposing
		/// the window.
		/// </summary>
		public new void Close()
		{
			this.OnClosed();
		}

		/// <summary>
		/// On Windows, closing the last window while it still has tabs switches to background mode
		/// instead of just refreshing menus, unless a close-all or quit is in progress. When the
		/// list becomes empty, the last normal bounds are saved and the settings are persisted; on
		/// Windows outside a close-all the app is then shut down. The TabHost checks cover windows
		/// whose constructor returned early.
		/// </summary>
		protected override void OnClosed()
		{
			if (App.FloatingPopup != null)
			{
				App.FloatingPopup.Close();
				App.FloatingPopup = null;
			}
			if (PlatformInfo.IsWindows && !ThoughtTopWindow.m_isClosingAll && !App.IsQuitting && ThoughtTopWindow.m_allWindows.Count == 1 && this.TabHost != null && this.TabHost.OpenTabCount != 0)
			{
				MenuManager.EnterBackgroundMode();
			}
			else
			{
				MenuManager.UpdateMenus();
			}
			if (this.TabHost != null)
			{
				foreach (DockTab tab in this.TabHost.TabStrip.Tabs)
				{
					((BrainTabContent)tab.Content).Unload();
				}
			}
			WindowTracker.Update(this);
			ThoughtTopWindow.m_allWindows.Remove(this);
			if (ThoughtTopWindow.m_allWindows.Count == 0)
			{
				App.Settings.LastWindowBounds = XwtUtils.RectangleToString(this.NormalBounds);
				App.Services.Get<SettingsStore>().Save();
				if (PlatformInfo.IsWindows && !ThoughtTopWindow.m_isClosingAll)
				{
					App.Shutdown(false, true, true, true, true);
				}
			}
			if (ThoughtTopWindow.ActiveWindow == this)
			{
				ThoughtTopWindow.ActiveWindow = null;
			}
			App.Services.Get<SessionService>().OnWindowClosed();
			this.Dispose();
		}

		public static void CloseWindowsOfUser(Guid userId)
		{
			ThoughtTopWindow.CloseWindows(new Guid?(userId), true);
		}

		public static void CloseAllWindows(bool isClosingAll)
		{
			ThoughtTopWindow.CloseWindows(null, isClosingAll);
		}

		/// <summary>
		/// Works on a snapshot because each Close removes the window from m_allWindows.
		/// m_isClosingAll is held for the whole loop so OnClosed skips background mode and
		/// shutdown, then reset. With a user filter, windows whose active user id is null or
		/// different are left open.
		/// </summary>
		private static void CloseWindows(Guid? userId, bool isClosingAll)
		{
			List<ThoughtTopWindow> windows = new List<ThoughtTopWindow>(ThoughtTopWindow.m_allWindows);
			ThoughtTopWindow.m_isClosingAll = isClosingAll;
			foreach (ThoughtTopWindow window in windows)
			{
				if (userId.HasValue && window.ActiveWindowUserId != userId)
				{
					continue;
				}
				window.Close();
			}
			ThoughtTopWindow.m_isClosingAll = false;
		}

		/// <summary>
		/// On Mac, leaving native fullscreen through the system is noticed here and mirrored into
		/// IsFullscreen when the active window's state is no longer FullScreen. NormalBounds
		/// ignores the −32000 position Windows reports for minimized windows.
		/// </summary>
		protected override void OnBoundsChanged(BoundsChangedEventArgs args)
		{
			base.OnBoundsChanged(args);
			App.Platform.OnWindowMoved();
			if (PlatformInfo.IsMac && this.m_isFullscreen && ThoughtTopWindow.ActiveWindow.WindowState != WindowState.FullScreen)
			{
				this.IsFullscreen = false;
			}
			if (this.WindowState == WindowState.Normal && !this.IsMinimized)
			{
				Rectangle bounds = App.Platform.GetWindowBounds(this);
				if (bounds.X != -32000.0 || bounds.Y != -32000.0)
				{
					this.NormalBounds = bounds;
				}
			}
			MenuManager.UpdateMenus();
		}

		/// <summary>
		/// Windows with zero opacity are left out. Two tab strips with identical screen bounds
		/// share one key, and the later window wins.
		/// </summary>
		public static Dictionary<Rectangle, ThoughtTopWindow> GetTabStripBoundsByWindow()
		{
			Dictionary<Rectangle, ThoughtTopWindow> result = new Dictionary<Rectangle, ThoughtTopWindow>();
			foreach (ThoughtTopWindow window in ThoughtTopWindow.m_allWindows)
			{
				if (window.Opacity != 0.0)
				{
					TabStrip tabStrip = window.TabHost.TabStrip;
					Rectangle bounds = App.Platform.GetScreenBounds(tabStrip);
					result[bounds] = window;
				}
			}
			return result;
		}

		public bool IsMinimized
		{
			get
			{
				return App.Platform.IsMinimized(this);
			}
		}

		public void ZoomWindow()
		{
			App.Platform.Zoom(this);
			MenuManager.UpdateMenus();
		}

		public void MinimizeWindow()
		{
			App.Platform.Minimize(this);
		}

		/// <summary>
		/// The quick navigator, when open, shows the thought; otherwise the brain activates it. On
		/// failure with handleErrors set, a synced brain whose sync is incomplete offers a download
		/// aimed at this thought, and any other case shows a generic error. With handleErrors false
		/// the exception is rethrown.
		/// </summary>
		public static void ActivateThought(BrainLogic brain, Guid thoughtId, bool handleErrors = true)
		{
			try
			{
				QuickNavigator navigator = QuickNavigator.Instance;
				if (navigator != null)
				{
					navigator.ShowThought(brain.GetThoughtItem(thoughtId).Thought, false);
				}
				else
				{
					brain.ActivateThought(thoughtId, true, null);
				}
			}
			catch (Exception)
			{
				if (!handleErrors)
				{
					throw;
				}
				if (brain.BrainInfo.Kind == BrainKind.Synced)
				{
					SyncState syncState = App.SyncManager.GetSyncState(brain.BrainInfo);
					if (syncState != null && syncState.IsIncomplete)
					{
						string title = Localization.GetText(DecodeString("ÞÿÒÛÎÑØê\u0098«·\u0083³\u0081³\u0095joFqORI]H", "&ÁJa2³ón<%¡.Rê×Ú(_"), 0, false);
						string message = Localization.GetText(DecodeString("", "åÆ\u0001Ç~Eý"), 1, false);
						string downloadButton = Localization.GetText(DecodeString("", "è\u009BÜm\u0016"), 0, false);
						string cancelButton = Localization.GetText(DecodeString("", "5\u001A\u00A0ª>\u0004ö"), 0, false);
						if (App.MessageBox.Ask(title, message, new string[] { downloadButton, cancelButton }) == downloadButton)
						{
							App.SyncManager.DownloadBrain(brain.BrainInfo, false, false, new Guid?(thoughtId));
						}
						return;
					}
				}
				App.MessageBox.ShowMessage(Localization.GetText(DecodeString("$\u0015\u0004\räëö´åÍÜÂÔªª¦°\u008F\u0089º\u009D\u0093qlzmnHZsS6$5", ""), 0, false), Localization.GetText(DecodeString("áÖÉ²©¨³ó\u00A0\u008E\u0081\u008DhfnbtKEfQ/2)=(-\u0005\u0005>\u0010óãð", ""), 1, false));
			}
		}

		/// <summary>
		/// Only links starting with the brain URL prefix are handled; the prefix is removed before
		/// the rest is passed on.
		/// </summary>
		public static bool OpenThoughtUrl(string url)
		{
			if (url.StartsWith(BrainLogic.UrlPrefix))
			{
				url = url.Substring(BrainLogic.UrlPrefix.Length);
				return ThoughtUrl.Open(url);
			}
			return false;
		}

		/// <summary>
		/// Guid.Empty means no filter, so the page logic of every loaded tab in every window is
		/// returned.
		/// </summary>
		public static List<BrainPageLogic> GetPageLogics(Guid brainId)
		{
			List<BrainPageLogic> result = new List<BrainPageLogic>();
			foreach (ThoughtTopWindow window in ThoughtTopWindow.AllTopWindows)
			{
				foreach (DockTab tab in window.TabHost.TabStrip.Tabs)
				{
					BrainTabContent content = tab.Content as BrainTabContent;
					if (content != null && content.PageLogic != null)
					{
						if (brainId == Guid.Empty || content.PageLogic.Brain.BrainId == brainId)
						{
							result.Add(content.PageLogic);
						}
					}
				}
			}
			return result;
		}

		public static List<TabToolsLogic> GetTabToolsLogics()
		{
			List<TabToolsLogic> result = new List<TabToolsLogic>();
			foreach (ThoughtTopWindow window in ThoughtTopWindow.AllTopWindows)
			{
				foreach (DockTab tab in window.TabHost.TabStrip.Tabs)
				{
					BrainTabContent content = tab.Content as BrainTabContent;
					if (content != null && content.TabTools != null)
					{
						result.Add(content.TabTools);
					}
				}
			}
			return result;
		}

		public static void RefreshAllMaps(bool force = false)
		{
			foreach (BrainPageLogic pageLogic in ThoughtTopWindow.GetPageLogics(Guid.Empty))
			{
				pageLogic.Map.Refresh(force);
			}
		}

		/// <summary>
		/// A forced refresh of every map happens only after more than 5 seconds without tracked
		/// activity.
		/// </summary>
		public static void RefreshMapsIfStale()
		{
			if (WindowTracker.TimeSinceLastActivity.TotalSeconds > 5.0)
			{
				ThoughtTopWindow.RefreshAllMaps(true);
			}
		}

		/// <summary>
		/// Only a single file is dispatched by extension, compared case-insensitively: brain
		/// archives go to the import dialog, and templates need to load and need an open brain. Any
		/// other single file, and any multi-file drop, goes to the inbox.
		/// </summary>
		public static void OpenFiles(string[] files)
		{
			BrainLogic brain = (ThoughtTopWindow.ActiveWindow?.TabHost?.ActiveTab?.Content as BrainTabContent)?.PageLogic?.Brain;
			if (files.Length == 1)
			{
				string file = files[0];
				string extension = Path.GetExtension(file);
				if (extension.Equals(SettingsStore.BrainArchiveExtension, StringComparison.OrdinalIgnoreCase))
				{
					BrainImportDialog importDialog = new BrainImportDialog(brain);
					importDialog.SetFile(file);
					importDialog.ShowDialog(ThoughtTopWindow.ActiveWindow);
					return;
				}
				if (extension.Equals(SettingsStore.TemplateExtension, StringComparison.OrdinalIgnoreCase))
				{
					if (TemplateFile.Load(file) == null)
					{
						App.MessageBox.ShowMessage(Localization.GetText(DecodeString("Uq~JBS\u0015\0;1>01\u0004\u0016\u0017ä¦ÛÿéÈÎ", "U§u\u009ER\u0016"), 0, false), Localization.GetText(DecodeString("", "\u0099\u0008§=ñ"), 0, false));
						return;
					}
					if (brain != null)
					{
						TemplateImportDialog templateDialog = new TemplateImportDialog(brain, TemplateImportDialog.ImportMode.FromFile, null);
						templateDialog.ShowDialog(ThoughtTopWindow.ActiveWindow);
						return;
					}
					App.MessageBox.ShowMessage(Localization.GetText(DecodeString("", "´ÐÞêí¦`"), 0, false), Localization.GetText(DecodeString("\u0005!.:2\u0003E0\u000BáîàÁôÆÇÔ\u0096ú¾¹±©\u008C\u0088\u009C£\u0096c`qLCZqSZ (", "§O *\u0008\u0010"), 0, false));
					return;
				}
				ThoughtTopWindow.ImportFilesToInbox(files);
				return;
			}
			ThoughtTopWindow.ImportFilesToInbox(files);
		}

		/// <summary>
		/// Needs a signed-in, non-guest user in the active window. Every drop stamps the time, and
		/// each delayed callback syncs only if 2 seconds have passed since the latest drop.
		/// Example: drops at 0 s and 1 s; the first callback at 2.1 s sees 1.1 s and skips, and the
		/// second at 3.1 s sees 2.1 s and syncs, giving one sync per burst.
		/// </summary>
		private static void ImportFilesToInbox(string[] files)
		{
			Guid? userId = ThoughtTopWindow.ActiveWindow?.ActiveWindowUserId;
			if (!userId.HasValue || userId.Value == UserAccount.GuestUserId)
			{
				App.MessageBox.ShowMessage(Localization.GetText(DecodeString("", "Ãzk3êéñ\r"), 0, false), Localization.GetText(DecodeString("{W\"(6{\u0012\u000C?\u0002\u001D\rÇûõòÎÈÒÛÛ\u0080¾¡µ\u0093", "Ó\u0085H\u0090¶g¬éY"), 1, false));
				return;
			}
			if (App.Inboxes.GetImporter(userId.Value).Import(ImportSource.Files, files).IsSuccess())
			{
				string text = files.Length > 1 ? Localization.GetText(DecodeString("", "øtÍ®\"\u0080>\u008D\u008DÞ|l¨"), new string[] { files.Length.ToString(DecodeString("Ô\u0091", "\rÂuU´\u00AD\u0083")) }) : Localization.GetText(DecodeString("", "%\u000CÈb¢^e÷"), 0, false);
				App.MessageBox.ShowNotification(Notification.Create(text, userId.Value, Notification.Kind.Import, NotificationPriority.Normal));
			}
			else
			{
				App.MessageBox.ShowMessage(Localization.GetText(DecodeString("", ""), 0, false), Localization.GetText(DecodeString("ôª©½¡Î¡\u008F\u009C\u0090aoFvaCJ", ""), 1, false));
			}
			ThoughtTopWindow.m_lastDropTime = DateTime.UtcNow;
			XwtUtils.TimeoutInvoke(2100, () =>
			{
				if ((DateTime.UtcNow - ThoughtTopWindow.m_lastDropTime).TotalSeconds >= 2.0)
				{
					App.Inboxes.Sync(userId.Value);
				}
				return false;
			});
		}

		/// <summary>
		/// The dialog is modal; only a successful sign-in switches the active tab's user and the
		/// current user.
		/// </summary>
		public static void SignInToServer(Server server)
		{
			SignInDialog dialog = new SignInDialog(server);
			dialog.ShowDialog(ThoughtTopWindow.ActiveWindow);
			if (dialog.SignedInUserId != Guid.Empty)
			{
				ThoughtTopWindow.ActiveContent.SwitchUser(dialog.SignedInUserId);
				App.CurrentUserId = dialog.SignedInUserId;
			}
		}

		/// <summary>
		/// The parser fills brainId and thoughtId by reference; the return value tells the caller
		/// whether the link was handled.
		/// </summary>
		public static bool HandleUrl(string url)
		{
			Guid brainId = default(Guid), thoughtId = default(Guid);
			UrlAction action = UrlParser.Parse(url, ref brainId, ref thoughtId);
			switch (action)
			{
				case UrlAction.SignIn:
				case UrlAction.OpenAccount:
				case UrlAction.OpenAccountInCurrentTab:
				{
					if (ThoughtTopWindow.ActiveWindow == null)
					{
						ThoughtTopWindow.OpenUserWindow(null);
					}
					// A guest or signed-out user is sent to sign in on the primary server first;
					// Single throws unless exactly one server has that type.
					Guid? userId = ThoughtTopWindow.ActiveWindow.ActiveWindowUserId;
					if (!userId.HasValue || userId.Value == UserAccount.GuestUserId)
					{
						ThoughtTopWindow.SignInToServer(App.Accounts.GetServers().Single((Server server) =>
						{
							return server.Type == Server.PrimaryServerType;
						}));
					}
					ThoughtTopWindow window = ThoughtTopWindow.ActiveWindow;
					window.Present();
					// Nothing more is done for a plain sign-in, or when the active tab already
					// shows tab tools. Otherwise the current tab is replaced, or a new account tab
					// is added.
					if (action == UrlAction.SignIn || ThoughtTopWindow.ActiveWindowTabTools != null)
					{
						return true;
					}
					if (action == UrlAction.OpenAccountInCurrentTab)
					{
						window.CloseCurrentTab();
					}
					if (ThoughtTopWindow.ActiveWindowTabTools == null)
					{
						window.OpenUserTab(App.CurrentUserId, false);
					}
					return true;
				}
				case UrlAction.OpenBrainThought:
				{
					BrainInfo archivedBrain;
					// The lookup may itself open a tab or window; a null result together with a
					// non-null archived brain means the brain exists only as an archive.
					ThoughtTopWindow window = ThoughtTopWindow.FindWindowForBrain(brainId, new Guid?(thoughtId), out archivedBrain);
					if (window != null)
					{
						ThoughtTopWindow.ActivateThought(window.PageLogic.Brain, thoughtId, true);
						return true;
					}
					if (archivedBrain != null)
					{
						string title = Localization.GetText(DecodeString("eJEN%,7w\"\u0015\u000F\u001C\u0012\u00ADßÃÔÑÇÛÝÜ£½µ\u0083±·\u0089\u009E\u0095vlRe\u007FLB", "Çï±¾`×½ëì±\u008F"), 0, false);
						string message = Localization.GetText(DecodeString("", ""), 1, false);
						string openOnlineButton = Localization.GetText(DecodeString("WnL]B]Mh\u0002$>\u000C", "ï*M\u00ADüwî\u0016\u000E\raÄ"), 0, false);
						string downloadButton = Localization.GetText(DecodeString(";õóúúò\u008DîÞÏÑª¢µ¿", ""), 0, false);
						string cancelButton = Localization.GetText(DecodeString("MciPD\\\u0017\u0003& 69\u000F", ""), 0, false);
						// Download fetches the archived brain aimed at the thought; opening online
						// builds a web link only for primary-server accounts and logs other
						// servers; cancel returns false.
						string answer = App.MessageBox.Ask(title, message, new string[] { downloadButton, openOnlineButton, cancelButton });
						if (answer == downloadButton)
						{
							App.SyncManager.DownloadBrain(archivedBrain, false, false, new Guid?(thoughtId));
							ThoughtTopWindow.s_logger.Info(LogMessage.Format(string.Concat(DecodeString("", "îC6ê¿\u0005\u008F"), string.Format("{0}", brainId), DecodeString("ni`", "èP\u0088~ÜJü")), Array.Empty<object>()), 1097);
						}
						else if (answer == openOnlineButton)
						{
							UserAccount account = App.Accounts.Users.SingleOrDefault((UserAccount user) =>
							{
								return user.Id == archivedBrain.AccountId;
							});
							Server server = App.Accounts.GetServers().Single((Server candidate) =>
							{
								return candidate.Type == account.ServerType;
							});
							if (server.Type == Server.PrimaryServerType)
							{
								XwtUtils.OpenUrl(string.Concat(Server.WebAddress, DecodeString("úíÇÄÚÈí", "þ\u0082\u009ExuKÁ"), brainId.ToString(), DecodeString("", "ü¬sJÀé"), thoughtId.ToString()), true);
							}
							else
							{
								ThoughtTopWindow.s_logger.Error(LogMessage.Format(string.Concat(DecodeString("ý¤¢½µ\u0095È\u0099\u009F\u0098r,zt\u0001J]YJ7. y\u0002\u0002\r\u0014\tðï±ì÷ÏÞ\u0094Ò±é¾¸ªÅ\u0098\u009B\u009F\"ybxzPOGS.&o33\0\u001B\u001D\u0010îó´µ", ""), server.Name), Array.Empty<object>()), 1106);
							}
						}
						else
						{
							return false;
						}
						return true;
					}
					// An unknown brain still counts as handled: the user is told, with the
					// shortened brain id, and a warning is logged.
					string notFoundMessage = Localization.GetText(DecodeString("2ãþçúÅÌ\u009EõÌ¤¥½ô´º£¸\u009Cset{UMiWT(.6", ""), new string[] { GuidFormatter.ToShortString(brainId) });
					App.MessageBox.ShowMessage(Localization.GetText(DecodeString("'\u0014\u000B\u000CçêñµàÛÑÞÐë\u0099\u0081\u0096¯\u0089\u0099°\u009Cl`GsUDJ", ""), 0, false), notFoundMessage);
					ThoughtTopWindow.s_logger.Warning(LogMessage.Format(string.Concat(DecodeString("", "W°*±\u0098\u0089"), url, DecodeString("", "\u0014y\u001B(8yf\u009F\u0098Ã¿Ýeç"), brainId.ToString(), DecodeString("", "xY\u0082\u008BÄeÍ"), thoughtId.ToString()), Array.Empty<object>()), 1117);
					return true;
				}
				// Handled only when a brain is active in a window; the window is raised unless the
				// quick navigator is showing.
				case UrlAction.ShowThought:
					if (ThoughtTopWindow.ActiveBrain != null && ThoughtTopWindow.ActiveWindowLogic != null)
					{
						ThoughtTopWindow window = ThoughtTopWindow.ActiveWindow;
						if (QuickNavigator.Instance == null)
						{
							window.Present();
						}
						ThoughtTopWindow.ActivateThought(ThoughtTopWindow.ActiveBrain, thoughtId, true);
						return true;
					}
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// Searches in this order: the active brain, each window's active page, every tab in every
		/// window (making it active), and then the brain lists of the current user followed by
		/// other signed-in users. An archive match returns null and fills archivedBrain. Other
		/// matches open in the active window, or in a new window when none is active. Only the
		/// new-window path receives the thought id; callers activate the thought themselves.
		/// </summary>
		public static ThoughtTopWindow FindWindowForBrain(Guid brainId, Guid? thoughtId, out BrainInfo archivedBrain)
		{
			archivedBrain = null;
			if (ThoughtTopWindow.ActiveBrain != null && ThoughtTopWindow.ActiveWindowLogic != null && ThoughtTopWindow.ActiveBrain.BrainId == brainId)
			{
				ThoughtTopWindow activeWindow = ThoughtTopWindow.ActiveWindow;
				if (QuickNavigator.Instance == null)
				{
					activeWindow.Present();
				}
				return activeWindow;
			}
			foreach (ThoughtTopWindow window in ThoughtTopWindow.AllTopWindows)
			{
				if (window.PageLogic != null && window.PageLogic.Brain.BrainId == brainId)
				{
					window.Present();
					return window;
				}
			}
			foreach (ThoughtTopWindow window in ThoughtTopWindow.AllTopWindows)
			{
				foreach (DockTab tab in window.TabHost.TabStrip.Tabs)
				{
					BrainTabContent content = tab.Content as BrainTabContent;
					if (content != null && content.PageLogic != null && content.PageLogic.Brain.BrainId == brainId)
					{
						window.TabHost.ActiveTab = tab;
						window.Present();
						return window;
					}
				}
			}
			List<Guid> userIds = new List<Guid>() { App.CurrentUserId };
			userIds.AddRange(App.Accounts.Users.Where((UserAccount user) =>
			{
				return user.Id != App.CurrentUserId && user.IsSignedIn;
			}).Select((UserAccount user) =>
			{
				return user.Id;
			}));
			foreach (Guid userId in userIds)
			{
				BrainInfo brain = App.Accounts.GetBrains(userId, true, true, true).SingleOrDefault((BrainInfo candidate) =>
				{
					return candidate.Id == brainId;
				});
				if (brain != null)
				{
					if (brain.Kind == BrainKind.Archive)
					{
						archivedBrain = brain;
						return null;
					}
					ThoughtTopWindow activeWindow = ThoughtTopWindow.ActiveWindow;
					if (activeWindow != null)
					{
						activeWindow.Present();
						activeWindow.OpenBrainTab(brain, null, userId, true);
						return activeWindow;
					}
					return ThoughtTopWindow.OpenBrainWindow(brain, thoughtId, null);
				}
			}
			return null;
		}

		/// <summary>
		/// Top offset of the tab host inside the panel and the height of the Mac double-click zone:
		/// 0 in fullscreen, 6 on non-Mac platforms, 12 on Mac.
		/// </summary>
		public int CaptionHeight
		{
			get
			{
				if (this.TabHost.IsFullscreen)
				{
					return 0;
				}
				if (!PlatformInfo.IsMac)
				{
					return 6;
				}
				return 12;
			}
		}

		public DockTabHost TabHost { get; private set; }

		public ThoughtSpacePanel ThoughtSpace
		{
			get
			{
				return this.m_thoughtSpacePanel;
			}
		}

		/// <summary>
		/// The stored caption height plus a fixed 60.
		/// </summary>
		public int MainUnderlyingWindowCaptionHeight
		{
			get
			{
				return this.mCaptionHeight + 60;
			}
		}

		/// <summary>
		/// The four images load once and are shared by every window, so the background chosen for
		/// the theme at first load stays for all later windows.
		/// </summary>
		private void CreateUIElements()
		{
			this.Padding = default(WidgetSpacing);
			if (ThoughtTopWindow.s_logoImage == null)
			{
				ThoughtTopWindow.s_logoImage = XwtUtils.LoadImage(DecodeText("", "\u000EKÎ-~\u000C+\u0092"), false);
				ThoughtTopWindow.s_backgroundImage = XwtUtils.LoadImage(App.IsDarkTheme ? DecodeText("Ôïë×îÂÃß\u0096û£¾¿¯\u008D\u0099Þ¾\u0093gjqh\u000Cj_EP >\u001F5\u0006\u0007'\u001F\u001AìÏóëË\u0089ÞÛÛ", "vë)ôZ·\u0084¸") : DecodeText("qDVx3)&8s \u000E\u0001\u0012ôèþ»ÕÎËÖÝÌè\u008E»©\u008C\u008C\u0082»\u0091ab\\rEA\u001EGP\"", "\u0012õ#ùqhÓä\u0013RFue"), false);
				ThoughtTopWindow.s_separatorImage = XwtUtils.LoadImage(DecodeText("", "ÚòC\u0081\u0097"), false);
				ThoughtTopWindow.s_overlayImage = XwtUtils.LoadImage(DecodeText("", ""), true);
			}
			this.mCaptionHeight = (int)ThoughtTopWindow.s_logoImage.Width + 4;
			this.m_thoughtSpacePanel = new ThoughtSpacePanel(this, ThoughtTopWindow.s_logoImage, ThoughtTopWindow.s_backgroundImage, ThoughtTopWindow.s_separatorImage, ThoughtTopWindow.s_overlayImage);
			this.m_thoughtSpacePanel.WidthRequest = MinimumWidth;
			this.m_thoughtSpacePanel.HeightRequest = MinimumHeight;
			this.TabHost = new DockTabHost(this);
			this.m_thoughtSpacePanel.AddChild(this.TabHost);
			this.m_thoughtSpacePanel.BoundsChanged += new EventHandler(this.ThoughtSpaceBoundsChanged);
			// Keeps m_restoreBounds current while the window is in the Normal state, for
			// ToggleMaximized.
			this.BoundsChanged += (object sender, EventArgs e) =>
			{
				if (this.WindowState == WindowState.Normal)
				{
					this.m_restoreBounds = this.ScreenBounds;
				}
			};
			if (PlatformInfo.IsMac)
			{
				// Forwards title-bar mouse events on Mac and returns true when one was consumed. A
				// press hit-tests the title-bar widgets and, on a hit, captures that widget. Later
				// moves and the release go to the captured widget, with coordinates shifted from
				// screen to widget-local; example: a press at (250,20) on a widget at screen
				// (200,10) arrives as (50,10). The release ends the capture.
				Func<MouseEventKind, double, double, PointerButton, bool> forwardMouseEvent = (MouseEventKind kind, double x, double y, PointerButton button) =>
				{
					if (kind == MouseEventKind.Pressed)
					{
						this.m_mouseCaptureWidget = WindowGeometry.HitTestTitleBar(this.m_thoughtSpacePanel, x, y);
						if (this.m_mouseCaptureWidget != null)
						{
							Rectangle pressedWidgetBounds = App.Platform.GetScreenBounds(this.m_mouseCaptureWidget.Widget);
							x -= pressedWidgetBounds.X;
							y -= pressedWidgetBounds.Y;
							ButtonEventArgs pressArgs = new ButtonEventArgs();
							pressArgs.X = x;
							pressArgs.Y = y;
							pressArgs.Button = button;
							this.m_mouseCaptureWidget.OnButtonPressed(this.m_mouseCaptureWidget, pressArgs);
							return true;
						}
						return false;
					}
					if (this.m_mouseCaptureWidget == null)
					{
						return false;
					}
					Rectangle widgetBounds = App.Platform.GetScreenBounds(this.m_mouseCaptureWidget.Widget);
					x -= widgetBounds.X;
					y -= widgetBounds.Y;
					if (kind == MouseEventKind.Released)
					{
						ButtonEventArgs releaseArgs = new ButtonEventArgs();
						releaseArgs.X = x;
						releaseArgs.Y = y;
						releaseArgs.Button = button;
						this.m_mouseCaptureWidget.OnButtonReleased(this.m_mouseCaptureWidget, releaseArgs);
						this.m_mouseCaptureWidget = null;
					}
					else
					{
						MouseMovedEventArgs moveArgs = new MouseMovedEventArgs(DateTime.Now.Ticks, x, y);
						this.m_mouseCaptureWidget.OnMouseMoved(this.m_mouseCaptureWidget, moveArgs);
					}
					return true;
				};
				// Unions the tabs' screen rectangles, makes the result relative to the window and
				// widens it by 25. Example: tabs spanning screen x 300–700 in a window at x 100
				// give x 200, width 425.
				Func<Rectangle> getTabsRegion = () =>
				{
					Rectangle region = Rectangle.Zero;
					for (int i = 0; i < this.TabHost.TabStrip.TabCount; i++)
					{
						DockTab tab = this.TabHost.TabStrip.GetTab(i);
						Rectangle tabBounds = App.Platform.GetScreenBounds(tab);
						if (region == Rectangle.Zero)
						{
							region = tabBounds;
						}
						else
						{
							region = region.Union(tabBounds);
						}
					}
					region.X -= this.ScreenBounds.X;
					region.Y -= this.ScreenBounds.Y;
					region.Width += 25.0;
					return region;
				};
				App.Platform.InstallCustomTitleBar(this, this.m_thoughtSpacePanel, 0, 5, forwardMouseEvent, getTabsRegion);
				// The title-bar region is recomputed whenever the tab strip lays out again, so it
				// follows added, removed or resized tabs.
				this.TabHost.TabStrip.LayoutChanged += (object sender, EventArgs e) =>
				{
					App.Platform.UpdateTitleBarRegion(this, getTabsRegion);
				};
				this.TabHost.TabStrip.ButtonPressedHandler = new TabStrip.ButtonEventDelegate(this.m_thoughtSpacePanel.OnTabStripButtonPressed);
				// Two releases within the platform double-click interval, the second inside the
				// caption height, run the title-bar double-click action, and only in the Normal or
				// Maximized state. Each release also re-checks the window's screen placement.
				long lastReleaseTicks = 0L;
				this.m_thoughtSpacePanel.ButtonReleased += (object sender, ButtonEventArgs e) =>
				{
					if (this.WindowState == WindowState.Normal || this.WindowState == WindowState.Maximized)
					{
						if (lastReleaseTicks > 0L)
						{
							if (DateTime.UtcNow.Ticks - lastReleaseTicks <= AppInfo.DoubleClickTicks && e.Y < this.CaptionHeight)
							{
								this.OnTitleBarDoubleClick();
							}
						}
					}
					lastReleaseTicks = DateTime.UtcNow.Ticks;
					this.EnsureOnScreen();
				};
				this.Title = "";
				return;
			}
			// Outside Mac the panel is the window content directly and the normal title bar shows
			// the product name.
			this.Content = this.m_thoughtSpacePanel;
			this.Title = AppInfo.ProductName;
		}

		/// <summary>
		/// Follows the platform's title-bar preference; any action other than maximize or minimize
		/// does nothing.
		/// </summary>
		public void OnTitleBarDoubleClick()
		{
			TitleBarDoubleClickAction action = App.Platform.GetTitleBarDoubleClickAction();
			if (action == TitleBarDoubleClickAction.Maximize)
			{
				this.ToggleMaximized();
				return;
			}
			if (action == TitleBarDoubleClickAction.Minimize)
			{
				this.MinimizeWindow();
			}
		}

		/// <summary>
		/// Leaving the maximized state is done by setting the remembered bounds, not by assigning
		/// WindowState.
		/// </summary>
		private void ToggleMaximized()
		{
			if (this.WindowState == WindowState.Maximized)
			{
				this.ScreenBounds = this.m_restoreBounds;
				return;
			}
			this.m_restoreBounds = this.ScreenBounds;
			this.WindowState = WindowState.Maximized;
		}

		/// <summary>
		/// Saved state geometry wins over the last-closed bounds setting, and either goes through
		/// the cascade and visibility check. An empty rectangle fails the on-screen test and falls
		/// back to the default bounds.
		/// </summary>
		private void ApplyInitialBounds(WindowBoundsState state)
		{
			Rectangle bounds;
			if (state != null)
			{
				bounds = new Rectangle(state.X, state.Y, state.Width, state.Height);
			}
			else
			{
				bounds = XwtUtils.ParseRectangle(App.Settings.LastWindowBounds);
			}
			bounds = this.EnsureBoundsAreVisibleV2(bounds, false);
			this.ScreenBounds = bounds;
			this.m_restoreBounds = bounds;
		}

		/// <summary>
		/// Cascades first. If the result is not inside any screen, it is replaced by the centred
		/// default (scaled for the primary screen when maximizing) and cascaded again.
		/// </summary>
		public Rectangle EnsureBoundsAreVisibleV2(Rectangle bounds, bool shouldMaximize)
		{
			bounds = this.EnsureBoundsAreVisible(bounds);
			if (!IsRectangleOnScreen(bounds, shouldMaximize))
			{
				bounds = ThoughtTopWindow.GetDefaultBounds();
				if (shouldMaximize)
				{
					bounds = WindowGeometry.AdjustForScale(bounds, Desktop.PrimaryScreen.ScaleFactor);
				}
				bounds = this.EnsureBoundsAreVisible(bounds);
			}
			return bounds;
		}

		/// <summary>
		/// True when the rectangle fits inside some screen's visible area grown by 10 units; an
		/// empty rectangle is always rejected.
		/// </summary>
		private static bool IsRectangleOnScreen(Rectangle extWinScreenBounds, bool shouldMaximize)
		{
			if (extWinScreenBounds.IsEmpty)
			{
				return false;
			}
			foreach (Screen screen in Desktop.Screens)
			{
				Rectangle visibleBounds = screen.VisibleBounds;
				if (shouldMaximize)
				{
					visibleBounds = WindowGeometry.AdjustForScale(visibleBounds, screen.ScaleFactor);
				}
				if (visibleBounds.Inflate(10.0, 10.0).Contains(extWinScreenBounds))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shifts the bounds by CascadeOffset while any other window has the same size and an
		/// origin within 2 units (squared distance under 4). Example: windows at (100,100) and
		/// (130,130), both 800×600; a new 800×600 at (100,100) moves to 130, then to 160, and
		/// stops.
		/// </summary>
		private Rectangle EnsureBoundsAreVisible(Rectangle realBounds)
		{
			bool flag;
			do
			{
				flag = false;
				foreach (ThoughtTopWindow window in ThoughtTopWindow.m_allWindows)
				{
					if (window != this)
					{
						double X = realBounds.X - window.ScreenBounds.X;
						double Y = realBounds.Y - window.ScreenBounds.Y;
						if (X * X + Y * Y < 4.0)
						{
							if (window.ScreenBounds.Size == realBounds.Size)
							{
								flag = true;
								break;
							}
						}
					}
				}
				if (flag)
				{
					realBounds.X += CascadeOffset;
					realBounds.Y += CascadeOffset;
				}
			}
			while (flag);
			return realBounds;
		}

		/// <summary>
		/// 80% of the primary screen's visible area, floored at the minimum size and centred.
		/// Example: a 1920×1040 area at the origin gives 1536×832 at (192,104).
		/// </summary>
		public static Rectangle GetDefaultBounds()
		{
			Rectangle visibleBounds = Desktop.PrimaryScreen.VisibleBounds;
			Rectangle result;
			result = default(Rectangle);
			result.Width = (int)Math.Max(visibleBounds.Width * 0.8f, MinimumWidth);
			result.Height = (int)Math.Max(visibleBounds.Height * 0.8f, MinimumHeight);
			result.X = (int)(visibleBounds.X + (visibleBounds.Width - result.Width) * 0.5);
			result.Y = (int)(visibleBounds.Y + (visibleBounds.Height - result.Height) * 0.5);
			return result;
		}

		/// <summary>
		/// Narrow windows drop the caption. The tab host is laid out below CaptionHeight only while
		/// this window is its parent.
		/// </summary>
		private void ThoughtSpaceBoundsChanged(object sender, EventArgs e)
		{
			if (this.m_thoughtSpacePanel.Bounds.Width < NarrowLayoutWidth)
			{
				this.mCaptionHeight = 0;
			}
			else
			{
				this.mCaptionHeight = (int)ThoughtTopWindow.s_logoImage.Width;
			}
			Rectangle bounds;
			if (this.TabHost.ParentWindow == this)
			{
				bounds = new Rectangle(0.0, this.CaptionHeight, this.m_thoughtSpacePanel.Bounds.Width, this.m_thoughtSpacePanel.Bounds.Height - this.CaptionHeight);
				this.m_thoughtSpacePanel.SetChildBounds(this.TabHost, bounds);
			}
			App.Platform.InvalidatePanel(this.m_thoughtSpacePanel);
		}

		/// <summary>
		/// Clamps only when the window's screen or that screen's visible area differs from the
		/// previous call; a hidden window is measured against the primary screen. If querying the
		/// screen throws, the error is logged and nothing moves.
		/// </summary>
		public void EnsureOnScreen()
		{
			Screen previousScreen = this.m_lastScreen;
			Rectangle previousVisibleBounds = this.m_lastVisibleBounds;
			if (this.Visible)
			{
				this.m_lastScreen = this.Screen;
			}
			else
			{
				this.m_lastScreen = null;
			}
			Rectangle visibleBounds;
			double x, y, width, height;
			Rectangle newBounds;
			try
			{
				if (this.m_lastScreen == null)
				{
					visibleBounds = Desktop.PrimaryScreen.VisibleBounds;
				}
				else
				{
					visibleBounds = this.m_lastScreen.VisibleBounds;
				}
				this.m_lastVisibleBounds = visibleBounds;
				if (this.m_lastScreen == previousScreen && visibleBounds == previousVisibleBounds)
				{
					return;
				}
			}
			catch (Exception ex)
			{
				ThoughtTopWindow.s_logger.Warning(LogMessage.Format(DecodeText("", "") + string.Format("{0}", ex), Array.Empty<object>()), 309);
				return;
			}
			x = this.ScreenBounds.X;
			y = this.ScreenBounds.Y;
			width = this.ScreenBounds.Width;
			height = this.ScreenBounds.Height;
			// An oversized window is shrunk to the visible height or width and aligned to that
			// edge. The left edge is then kept so the right edge stays inside, and the top may sit
			// as low as 90% of the visible height. Example: area 1920×1040, window 800×600 at
			// (1800,1000) moves to (1120,936).
			if (this.ScreenBounds.Height > visibleBounds.Height)
			{
				y = visibleBounds.Top;
				height = visibleBounds.Height;
			}
			if (this.ScreenBounds.Width > visibleBounds.Width)
			{
				x = visibleBounds.Left;
				width = visibleBounds.Width;
			}
			x = Math.Min(x, visibleBounds.Right - width);
			x = Math.Max(x, visibleBounds.Left);
			y = Math.Min(y, visibleBounds.Top + visibleBounds.Height * 0.9f);
			y = Math.Max(y, visibleBounds.Top);
			newBounds = new Rectangle(x, y, width, height);
			App.Platform.SetWindowBounds(this, newBounds);
		}

		/// <summary>
		/// Applies the same transform as DecodeString.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private static readonly ILogger s_logger = LogManager.GetLogger(DecodeString("", "\u0096¯Ì5\u00954\\Ã"));
		/// <summary>
		/// Every registered window, in creation order; the constructor adds to it and OnClosed
		/// removes from it.
		/// </summary>
		private static List<ThoughtTopWindow> m_allWindows = new List<ThoughtTopWindow>();
		/// <summary>
		/// True only until the first constructor call, and gates the one-time work in
		/// ShouldExitForUpdate.
		/// </summary>
		private static bool m_isFirstWindow = true;
		/// <summary>
		/// True only during CloseWindows, and read by OnClosed.
		/// </summary>
		private static bool m_isClosingAll = false;
		private static HashSet<Guid> m_openedUserIds = new HashSet<Guid>();
		private static Image s_logoImage = null;
		private static Image s_backgroundImage = null;
		private static Image s_separatorImage = null;
		private static Image s_overlayImage = null;
	}
}
