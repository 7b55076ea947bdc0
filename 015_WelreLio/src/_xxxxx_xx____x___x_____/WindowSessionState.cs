/*
 * Saves the layout of open windows and their tabs into a settings list and rebuilds windows from
 * that list. A save request goes through a shared static timer, whose callback runs SaveWindows on
 * the Xwt UI loop; SaveWindows builds one entry per window with bounds, state, active tab index
 * and per-tab state from CreateTabState. RestoreWindows reads the same list and drops the whole
 * session when it is missing, refused in the dialog or holds a tab with no user. It then matches
 * each tab's brain against brains loaded per user, retrying once with a refreshed load, removes
 * tabs still unmatched, and falls back to ResetWindows when no window is left.
 */
using CoreFx.___x___xxxx__x_xx;
using CoreFx.System._x___xx_x___x_x_xx_x___x;
using CoreFx.System.Collections._x_x_x_xx_x____x___x__x;
using CoreFx.System.Drawing;
using CoreFx.System.Windows;
using CoreFx.UI._x_xxxx__xxx__x_xx_xxxx__;
using CoreFx.UI._xx_x__xxxxx__x;
using CoreFx.ViewModels;
using CoreFx.ViewModels._x__xx_xxxxx_x_x_x______;
using CoreFx.ViewModels._xx__xxxxxx_x_xxx____xx;
using CoreFx.ViewModels._xxx___xxx_x_x___xxxx_;
using CoreFx.ViewModels._xxxx__x_xxx__x_x_x_x__;
using CoreFx.ViewModels.SelectedThoughtIds;
using CoreFx.ViewModels._xxxxxx__x_xxxxx__xxx__;
using System;
using System.Collections.Generic;
using System.IO._xxx__x_xxxx__xxx_____;
using System.Linq;
using WelreLio;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.___xxxx____x___x___xx_x_._x_x__x_xxx___xxxxxx_xx_;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using WelreLio.___xxxx____x___x___xx_x_.OpenBrainInfo;
using Rectangle = Xwt.Rectangle;
using WindowState = Xwt.WindowState;
namespace WelreLio._xxxxx_xx____x___x_____
{
	public class WindowSessionState
	{
		/// <summary>
		/// Passed to the saveTimer constructor together with OnSaveTimer; the save itself happens
		/// in that callback, not in RequestSave.
		/// </summary>
		private const int SaveDelayMilliseconds = 5000;

		private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(DecodeString("¡\u0094aI`xII\0qY0!%7/H=\u0011\tñàããûËØòÊ±¤¦µ¼\u0090\u0082\u009D\u0097R|nbx", "ø46\u0092»H\ri~N"));

		/// <summary>
		/// One timer for the whole process; its callback receives a bool that OnSaveTimer ignores,
		/// and false is the value given at construction.
		/// </summary>
		private static WelreLio._x_xxxx___xx_xx_xx_x_._____xxxx___x___xx_xx_<bool> saveTimer = new WelreLio._x_xxxx___xx_xx_xx_x_._____xxxx___x___xx_xx_<bool>(SaveDelayMilliseconds, OnSaveTimer, false);

		/// <summary>
		/// One entry per window in the order SaveWindows met them; SaveWindows fills this on a
		/// fresh instance and hands the list to the settings property that RestoreWindows reads.
		/// </summary>
		public List<_x_x_____xx_xxxx_x_x_x> Windows = new List<_x_x_____xx_xxxx_x_x_x>();

		/// <summary>
		/// Writes nothing itself: it passes a DecodeString result and true to saveTimer, and the
		/// layout is written later through OnSaveTimer.
		/// </summary>
		public static void RequestSave()
		{
			saveTimer.___xx_xxxx___xxxx__x___(DecodeString("", "C+O\u0015+"), true);
		}

		/// <summary>
		/// The bool is ignored; SaveWindows reads window objects, so it is run through
		/// Xwt.Application.Invoke, which executes the delegate on the UI loop.
		/// </summary>
		private static void OnSaveTimer(bool value)
		{
			Xwt.Application.Invoke(delegate
			{
				SaveWindows();
			}, true);
		}

		/// <summary>
		/// Character XOR: the seed is the sum of the first four key characters, and character i is
		/// XORed with (seed + 7i) mod 255, so each mask lies in 0..254. Example with a key whose
		/// first four characters sum to 400: index 0 uses 400 % 255 = 145, index 2 uses 414 % 255 =
		/// 159. XOR undoes itself, so the same key turns the result back; characters after the
		/// fourth in the key have no effect.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}
			return new string(array);
		}

		public static void SaveWindows()
		{
			WindowSessionState sessionState = new WindowSessionState();
			// Works on a copy of the static window collection.
			List<_xx_x___xxx__x_x_x_xx_x_> list = new List<_xx_x___xxx__x_x_x_xx_x_>(_xx_x___xxx__x_x_x_xx_x_._xx___xx___x__xx__x___);
			// With no open windows it returns before touching settings, so the previously saved
			// layout stays rather than being replaced by an empty list.
			if (list.Count == 0)
			{
				return;
			}
			for (int i = 0; i < list.Count; i++)
			{
				_xx_x___xxx__x_x_x_xx_x_ window = list[i];
				_x_x_____xx_xxxx_x_x_x windowState = new _x_x_____xx_xxxx_x_x_x();
				windowState._xxxxxxx___xx_x_x__x_x__ = window.WindowState;
				// A minimized or maximized window's current bounds are not the size to return to,
				// so RestoreBounds is stored; RestoreWindows applies bounds only for states other
				// than these two. The int cast truncates, e.g. 100.7 becomes 100.
				if (window.WindowState != WindowState.Normal)
				{
					windowState.__x_x_xx_x__x___x_xx__ = (int)window.RestoreBounds.X;
					windowState.__x_xxx__xxxxx____x_x___ = (int)window.RestoreBounds.Y;
					windowState._x___x_______xxxxxx____x = (int)window.RestoreBounds.Width;
					windowState.__x_______xxxxxx_x__x_ = (int)window.RestoreBounds.Height;
				}
				else
				{
					windowState.__x_x_xx_x__x___x_xx__ = (int)window._xxx__xxx___xx_xxxxxx_x.X;
					windowState.__x_xxx__xxxxx____x_x___ = (int)window._xxx__xxx___xx_xxxxxx_x.Y;
					windowState._x___x_______xxxxxx____x = (int)window._xxx__xxx___xx_xxxxxx_x.Width;
					windowState.__x_______xxxxxx_x__x_ = (int)window._xxx__xxx___xx_xxxxxx_x.Height;
				}
				// The active tab is stored as its position in the same tab list that is saved
				// below in order, so on restore it indexes the restored tab list.
				windowState.__xxxx____x_x_xx_xx_xx__ = window._xxx___xxxx_xxxxx___x___._xx_xx_x_xx_x_x____xx_x._xx_x____x_xxx__x_x__xx.IndexOf(window._xxx___xxxx_xxxxx___x___._xxxxxxx_xxx_xx_xxx_x__x);
				// Only the window equal to Current is flagged; RestoreWindows sorts on this flag
				// so that window is created last.
				if (window == _xx_x___xxx__x_x_x_xx_x_.Current)
				{
					windowState.___x__x__x__xxx_x_xxx___ = true;
				}
				for (int j = 0; j < window._xxx___xxxx_xxxxx___x___._xx_xx_x_xx_x_x____xx_x._xx_x____x_xxx__x_x__xx.Count; j++)
				{
					______x___x_xx__x__xxxx tabState = CreateTabState(window._xxx___xxxx_xxxxx___x___._xx_xx_x_xx_x_x____xx_x._xx_x____x_xxx__x_x__xx[j]);
					windowState.___x_xxxxxx_x___xxx__xxx.Add(tabState);
				}
				sessionState.Windows.Add(windowState);
			}
			try
			{
				// Assigning the list replaces the whole saved session; an exception here is logged
				// and not rethrown, so a failed save does not escape the timer callback.
				_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_____xxxxx___xxx_x = sessionState.Windows;
			}
			catch (Exception ex)
			{
				Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("dHY[[!l'5A\u0018\n\u0004\u000Eíøæ¹Á×ÞÙÕ\u00A0«¥±°\u0088Í\u0087\u008Fb~t\"?", "§Yô,ÝbØ\u0082¿") + ex, Array.Empty<object>()));
			}
		}

		/// <summary>
		/// Tab content is cast directly, so a tab holding content of another type throws
		/// InvalidCastException. Every tab gets its user id; the inbox flag and the brain fields
		/// are set independently, so a tab may carry neither, either or both. SelectBrain is saved
		/// as false; only ResolveBrains sets it true, for a brain that is found but fails its flag
		/// check.
		/// </summary>
		public static ______x___x_xx__x__xxxx CreateTabState(_xxx__xx_x____xxx___x___ tab)
		{
			______x___x_xx__x__xxxx tabState = new ______x___x_xx__x__xxxx();
			_x__xx_x___x__x__x____xx content = (_x__xx_x___x__x__x____xx)tab._xxxx_xxxx________xxxxx;
			tabState.UserId = content.____xxx_x____x__xx_x__x_;
			if (content._x_____x__xxx___xxxx_x != null)
			{
				tabState.IsInboxTab = true;
			}
			if (content._____xx_xx_____x_____x__ != null)
			{
				__x__xx__x__xxx____xxx brainView = content._____xx_xx_____x_____x__;
				WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx brain = brainView._x_xx__x__x___xxxx_x___x;
				tabState.BrainId = brain.BrainId;
				tabState._x_x__x_xxx__xx__xxxxx__ = tab._x_x___xx_xxx_xx______x;
				tabState.SelectBrain = false;
				tabState.MainSplitterState = brainView._xxx_x_xxxx_xx______x_.______xxxx_xxx_xx_xx__x_;
				tabState.MainSplitterIsHorizontal = brainView._xxx_x_xxxx_xx______x_.___xx_______x_x_xx__xx == _x__x__xx_xxx_x_xx__x_xx._x_xx___xxxx_x__x_xxx__x.____xxx___xxx__x____x___;
				tabState.MainSplitterPosition = brainView._xxx_x_xxxx_xx______x_._xx__xxxxxxxxx__xxx___xx;
				tabState.MainSplitterSwapped = brainView._xxx_x_xxxx_xx______x_._x__x__xx___xx_xxxxx__x_;
				tabState.RightPanelIsOpen = brainView._xx_x_xx____xxxx___xx__x;
				tabState.RightPanelSpitterPosition = brainView._xxxx__xxx___xxx_x_xx__x._xx__xxxxxxxxx__xxx___xx;
				tabState.TimelinePanelIsOpen = brainView._xx_x___xx___x____x__x__;
				tabState.RightPanelSelectedTab = brainView._xx____xxxx_xxx_____x__x;
				tabState.ShowForgottenThoughts = brain._x___xxxxxxxxxx_x_xx_xxx;
				tabState.ShouldHidePrivateThoughts = brain._x__xx__x_xxx_xx_xxx___x;
				// Focused item, active thought and past thoughts are written onto the state object
				// taken from the view; ToList gives SelectedThoughtIds a list of its own.
				tabState.PlexPersistentUserState = brain.View.___xxxxx__xx____x_x_xxxx;
				tabState.PlexPersistentUserState.FocusedItemId = brain.View.__xxx__xx__x_____x_____.Id;
				tabState.PlexPersistentUserState.FocusedItemType = brain.View.__xxx__xx__x_____x_____._x__xxx_____x___xx_xx___;
				tabState.PlexPersistentUserState.ActiveThoughtId = brain.View.___x__xxxx__xxxx___xxxx;
				tabState.PlexPersistentUserState.PastThoughtIds = brain.ThoughtSelection._xxx_xxx____x__xx_xx_xx();
				tabState.SelectedThoughtIds = brain.View.SelectedThoughtIds.ToList();
				tabState.NotesEditorTextZoomRatio = brain._xxxx__xxx___xxxxx____x_;
			}
			return tabState;
		}

		/// <summary>
		/// Runs only while the settings flag is set, and does nothing when the current window's
		/// brain view already has its flag set. Otherwise it queues, with a delay argument of 200,
		/// a command run with the same open arguments RestoreWindows and ResetWindows use.
		/// </summary>
		private static void ScheduleStartScreen()
		{
			if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x_x_xx__x__x_x____x_)
			{
				if (_xx_x___xxx__x_x_x_xx_x_.Current != null && _xx_x___xxx__x_x_x_xx_x_.Current.BrainView != null && _xx_x___xxx__x_x_x_xx_x_.Current.BrainView._xxx_xxxxx_x____xxxx)
				{
					return;
				}
				_x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(200, delegate
				{
					AppController.__xx_x__xx__xxxx_xx_xxx_<_x_xx_x_x__xx_xxx_xx__._____xxxx____x__x_xx_x__>().__xx___x__x_x____x_xx_x_(new _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_.___x____x_x_xxxx_xxx_x_x));
					return false;
				});
			}
		}

		/// <summary>
		/// silent only suppresses the new window on the empty-session path; every later reset still
		/// opens one through ResetWindows.
		/// </summary>
		public static void RestoreWindows(bool verifyAccess, bool silent)
		{
			_xx_xx___x_xxxxx_xx__x__ openArgs = new _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_.___x____x_x_xxxx_xxx_x_x);
			Logger.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("ÿÑËÂÐû£¹±¸\u0096\u008C\u0094Í", "") + verifyAccess + DecodeString("", "¯aXÞ\u0013yw¥U") + silent, Array.Empty<object>()));
			// A null list and an empty list are treated alike.
			if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_____xxxxx___xxx_x == null || _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_____xxxxx___xxx_x.Count == 0)
			{
				Logger._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "Þæ\u0013{9\u0008GùÚeÈ"), Array.Empty<object>()));
				if (!silent)
				{
					AppController.__xx_x__xx__xxxx_xx_xxx_<_x_xx_x_x__xx_xxx_xx__.NewMainWindowCommand>().__xx___x__x_x____x_xx_x_(openArgs);
					ScheduleStartScreen();
				}
				return;
			}
			if (verifyAccess && !_xx____xx_xx_x_xxx__x___.___x_x__xxx__x_____x_xx)
			{
				string text = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "\u0083\u0008uÁ"), 0, false);
				string text2 = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("÷É·¾¾¶ñ¨\u0082", "kuQ\u0083\u009CKF¦BQB"), 0, false);
				// Any answer other than the first button's text discards the saved session.
				if (_x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("&\0\u0011\u001B\u0011â¢ÐèÀÛÇ\u0098é\u00AD¿¾¼", "ÒÛmF7"), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "\u0087\"\u000C¤ñ$ó"), 0, false), new string[] { text, text2 }) != text)
				{
					ResetWindows();
					return;
				}
			}
			// A single tab with an empty user id anywhere resets the whole layout instead of
			// restoring it partly.
			if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_____xxxxx___xxx_x.SelectMany((_x_x_____xx_xxxx_x_x_x savedWindow) => savedWindow.___x_xxxxxx_x___xxx__xxx).Count((______x___x_xx__x__xxxx savedTab) => savedTab.UserId == Guid.Empty) > 0)
			{
				Logger._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "y!1\n®"), Array.Empty<object>()));
				ResetWindows();
				return;
			}
			// Each distinct user id across all tabs is collected once, however many tabs share it.
			List<Guid> userIds = new List<Guid>();
			List<_xx_x_x___xxxx_x_xx__x_x> windowStates = new List<_xx_x_x___xxxx_x_xx__x_x>();
			foreach (_x_x_____xx_xxxx_x_x_x savedWindow in _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_____xxxxx___xxx_x)
			{
				windowStates.Add(new _xx_x_x___xxxx_x_xx__x_x(savedWindow));
				foreach (______x___x_xx__x__xxxx item in savedWindow.___x_xxxxxx_x___xxx__xxx)
				{
					if (!userIds.Contains(item.UserId))
					{
						userIds.Add(item.UserId);
					}
				}
			}
			// Keeps an id only if it equals the special account value or some account with that id
			// has its flag set. Tabs of removed users get no entry in brainsByUser, stay
			// unresolved and are dropped below.
			userIds.RemoveAll((Guid userId) => userId != WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_._xx_xx_xxx__x___xx_x__x_ && _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.___x_x_xx__x__x_xxx___.Count((WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_ account) => account.__x_______x__xxx__x_ == userId && account._x__xxxx_xx_x_______x_x) == 0);
			Dictionary<Guid, List<WelreLio.___xxxx____x___x___xx_x_.OpenBrainInfo>> brainsByUser = new Dictionary<Guid, List<WelreLio.___xxxx____x___x___xx_x_.OpenBrainInfo>>();
			foreach (Guid userId in userIds)
			{
				brainsByUser.Add(userId, _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._xx_xx_x__x_x___x_xxxx(userId, true, true, false));
			}
			ResolveBrains(windowStates, brainsByUser);
			// The first load passes false as the last argument; only if a tab stays unresolved is
			// every user loaded again with true and matched a second time.
			if (HasUnresolvedTabs(windowStates))
			{
				Dictionary<Guid, List<WelreLio.___xxxx____x___x___xx_x_.OpenBrainInfo>> refreshedBrainsByUser = new Dictionary<Guid, List<WelreLio.___xxxx____x___x___xx_x_.OpenBrainInfo>>();
				foreach (Guid userId in userIds)
				{
					refreshedBrainsByUser.Add(userId, _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._xx_xx_x__x_x___x_xxxx(userId, true, true, true));
				}
				ResolveBrains(windowStates, refreshedBrainsByUser);
				if (HasUnresolvedTabs(windowStates))
				{
					foreach (_xx_x_x___xxxx_x_xx__x_x windowState in windowStates)
					{
						// Walks from the end so a removal does not shift indexes still to visit.
						// The active index follows its tab: with A B C D and active 2 (C),
						// removing B makes it 1, still C; removing C sets it to 0; removing D
						// leaves 2.
						for (int num = windowState._xx___x__xx__x___x_xx_x_.Count - 1; num >= 0; num--)
						{
							__x_xx_xx____x_xx_x__ tabState = windowState._xx___x__xx__x___x_xx_x_[num];
							if (tabState.__xx__xx_xx_xx_xx_xx_x == null && !tabState.SelectBrain)
							{
								if (num < windowState.__xxxx____x_x_xx_xx_xx__)
								{
									windowState.__xxxx____x_x_xx_xx_xx__--;
								}
								else if (num == windowState.__xxxx____x_x_xx_xx_xx__)
								{
									windowState.__xxxx____x_x_xx_xx_xx__ = 0;
								}
								windowState._xx___x__xx__x___x_xx_x_.Remove(tabState);
							}
						}
					}
					// Iterates a copy because windowStates changes inside the loop; windows left
					// without tabs are not restored.
					foreach (_xx_x_x___xxxx_x_xx__x_x windowState in new List<_xx_x_x___xxxx_x_xx__x_x>(windowStates))
					{
						if (windowState._xx___x__xx__x___x_xx_x_.Count == 0)
						{
							windowStates.Remove(windowState);
						}
					}
				}
			}
			// Also reached when every window lost all its tabs above.
			if (windowStates.Count == 0)
			{
				Logger._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("\u009C¶À\u0091\u008F\u0099\u0095`+EpNCABOc,>-1\u0002CT8îìñå÷ËË\u0093Éµ©»³ó", ""), Array.Empty<object>()));
				ResetWindows();
				return;
			}
			// OrderBy puts false before true and is stable, so other windows keep their saved
			// order and the previously current window is created and shown last.
			List<_xx_x_x___xxxx_x_xx__x_x> orderedStates = (from state in windowStates
				orderby state.___x__x__x__xxx_x_xxx___
				select state).ToList();
			foreach (_xx_x_x___xxxx_x_xx__x_x windowState in orderedStates)
			{
				_xx_x___xxx__x_x_x_xx_x_ window = _xx_x___xxx__x_x_x_xx_x_._xx__x_xxx_x___x__x_xx_x(windowState);
				window.Show();
				if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows)
				{
					// On Windows the saved bounds are applied after Show with a delay argument of
					// 10; the rectangle passes through a window method with true before
					// WindowManager sets it. Each delegate captures its own window and
					// windowState, as foreach variables are fresh per iteration.
					_x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(10, delegate
					{
						if (windowState._xxxxxxx___xx_x_x__x_x__ != WindowState.Minimized && windowState._xxxxxxx___xx_x_x__x_x__ != WindowState.Maximized)
						{
							Rectangle rectangle = new Rectangle(windowState.__x_x_xx_x__x___x_xx__, windowState.__x_xxx__xxxxx____x_x___, windowState._x___x_______xxxxxx____x, windowState.__x_______xxxxxx_x__x_);
							rectangle = window.__x_xxx_x__x_x___xxxxxxx(rectangle, true);
							_x_xxx____x___x__x_____x.WindowManager._xxxxx_xx__xxx_xx_x__x(window, rectangle);
						}
						return false;
					});
				}
			}
			ScheduleStartScreen();
			// The null-conditional operators let this pass quietly when there is no current window
			// or active panel.
			_x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(50, delegate
			{
				_xx_x___xxx__x_x_x_xx_x_.Current?.ActivePanel?.FocusTarget.SetFocus();
				return false;
			});
		}

		/// <summary>
		/// Attaches the first brain in the tab's user list with the same id if that brain's flag is
		/// set, and sets SelectBrain when it is not; a missing user or brain leaves the tab
		/// unresolved. The list is changed in place and returned as is; callers here ignore the
		/// result.
		/// </summary>
		private static List<_xx_x_x___xxxx_x_xx__x_x> ResolveBrains(List<_xx_x_x___xxxx_x_xx__x_x> windowStates, Dictionary<Guid, List<WelreLio.___xxxx____x___x___xx_x_.OpenBrainInfo>> brainsByUser)
		{
			foreach (_xx_x_x___xxxx_x_xx__x_x windowState in windowStates)
			{
				foreach (__x_xx_xx____x_xx_x__ tabState in windowState._xx___x__xx__x___x_xx_x_)
				{
					if (brainsByUser.ContainsKey(tabState.UserId))
					{
						WelreLio.___xxxx____x___x___xx_x_.OpenBrainInfo brain = brainsByUser[tabState.UserId].FirstOrDefault((WelreLio.___xxxx____x___x___xx_x_.OpenBrainInfo candidate) => candidate.Id == tabState.BrainId);
						if (brain != null)
						{
							if (brain.___xxx___xx_x______xx__)
							{
								tabState.__xx__xx_xx_xx_xx_xx_x = brain;
							}
							else
							{
								tabState.SelectBrain = true;
							}
						}
					}
				}
			}
			return windowStates;
		}

		/// <summary>
		/// Stops at the first tab with neither an attached brain nor SelectBrain; no windows or no
		/// tabs gives false.
		/// </summary>
		private static bool HasUnresolvedTabs(List<_xx_x_x___xxxx_x_xx__x_x> windowStates)
		{
			foreach (_xx_x_x___xxxx_x_xx__x_x windowState in windowStates)
			{
				foreach (__x_xx_xx____x_xx_x__ tabState in windowState._xx___x__xx__x___x_xx_x_)
				{
					if (tabState.__xx__xx_xx_xx_xx_xx_x == null && !tabState.SelectBrain)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Sets the saved list to null, so the next RestoreWindows takes its empty path, after
		/// setting another setting to a fixed value; then opens one new main window regardless of
		/// silent and schedules the start screen.
		/// </summary>
		private static void ResetWindows()
		{
			_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_xx___xx___xx____xx = _xx_xx__x_xxx_xx_____x_x._x__xx_xxx___x_x__xx_x__;
			_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_____xxxxx___xxx_x = null;
			AppController.__xx_x__xx__xxxx_xx_xxx_<_x_xx_x_x__xx_xxx_xx__.NewMainWindowCommand>().__xx___x__x_x____x_xx_x_(new _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_.___x____x_x_xxxx_xxx_x_x));
			ScheduleStartScreen();
		}
	}
}
