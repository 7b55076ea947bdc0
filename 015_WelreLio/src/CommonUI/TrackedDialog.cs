/*
 * Keeps a static list of open dialogs in registration order, treats its last entry as the top, and
 * answers UI-wide questions from it: blocked input or stage interaction, which special dialogs are
 * open, and which popups are on top. Subclasses join and leave the list through Register and
 * Unregister. Each instance records at construction whether the notes editor or search box had
 * focus, and restores that focus after disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.CommonUI
{
	public abstract class TrackedDialog : Dialog
	{
		/// <summary>
		/// Invoked without a null check by CloseTopPopups, CancelAllPopups and CancelTopDialog, so
		/// a dialog reached by those helpers must assign it.
		/// </summary>
		protected Action CancelAction;
		private bool notesHadFocus;
		private bool searchHadFocus;

		public virtual bool ShouldPreventActionItemCommands
		{
			get
			{
				return true;
			}
		}

		public static bool IsUIBlocked => OpenDialogs.Any(dialog => dialog.ShouldBlockUI);

		public virtual bool ShouldBlockUI { get { return false; } }
		public virtual bool ShouldBlockStageInteraction { get { return true; } }

		protected virtual bool AllowMultipleWindows { get { return false; } }

		protected TrackedDialog()
		{
			BackgroundColor = WelreLio.Theme.DialogBackground;

			// Captured at construction so that Dispose can hand focus back through RestoreFocus.
			RememberFocus();
		}

		/// <summary>
		/// A ConfirmationDialog on top is only cancelled. Otherwise the list is walked from the top
		/// down, skipping non-popups. Each closable popup is cancelled if it is cancellable,
		/// closed, and focus is refreshed. The walk stops after the first popup that is not a
		/// StackedPopupDialog, so a run of stacked popups closes together. Returns true only if
		/// something was closed or cancelled.
		/// </summary>
		internal static bool CloseTopPopups()
		{
			if (OpenDialogs.Count == 0)
				return false;
			WelreLio.CommonUI.TrackedDialog topDialog = OpenDialogs[OpenDialogs.Count - 1];
			if (topDialog is WelreLio.CommonUI.ConfirmationDialog) {
				topDialog.CancelAction();

				return true;
			}
			bool closedAny = false;
			for (int index = OpenDialogs.Count - 1; index > -1; index--)
				if (OpenDialogs[index] is WelreLio.CommonUI.PopupDialog)
				{
					WelreLio.CommonUI.PopupDialog popup = (WelreLio.CommonUI.PopupDialog)OpenDialogs[index];
					if (popup.CanClose)
					{
						if (popup is WelreLio.Dialogs.CancellableDialog)
							((WelreLio.Dialogs.CancellableDialog)popup).OnCancelled();
						popup.ClosePopup(true);
						if (DesktopStage.Current != null)
							DesktopStage.Current.RefreshFocus();
						closedAny = true;
					}
					if (!(popup is WelreLio.CommonUI.StackedPopupDialog))
						break;
				}
			return closedAny;
		}

		/// <summary>
		/// Applies the same XOR scheme, with seed taken from the first four key chars; it yields
		/// the logger name and the dispose error text.
		/// </summary>
		static string Unscramble (string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray (); for (int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);	return new string (chars); }

		public static bool ShouldPreventActionItems => OpenDialogs.Any(dialog => dialog.ShouldPreventActionItemCommands);
		public static bool HasOpenDialogs => OpenDialogs.Count > 0;
		public static bool IsStageInteractionBlocked => OpenDialogs.Any(dialog => dialog.ShouldBlockStageInteraction);
		public static bool IsWaitDialogOpen => OpenDialogs.Count(dialog => dialog is WelreLio.CommonUI.WaitDialog) > 0;
		/// <summary>
		/// SingleOrDefault returns null when no such dialog is open and throws
		/// InvalidOperationException when two are; the report and welcome lookups behave the same
		/// way.
		/// </summary>
		public static WelreLio.CommonUI.FindDialog OpenFindDialog => (WelreLio.CommonUI.FindDialog)OpenDialogs.SingleOrDefault(dialog => dialog is WelreLio.CommonUI.FindDialog);
		public static WelreLio.CommonUI.ReportDialog OpenReportDialog => (WelreLio.CommonUI.ReportDialog)OpenDialogs.SingleOrDefault(dialog => dialog is WelreLio.CommonUI.ReportDialog);
		public static System.Collections.Generic.List<WelreLio.CommonUI.TrackedDialog> GetOpenDialogs() => new System.Collections.Generic.List<WelreLio.CommonUI.TrackedDialog>(OpenDialogs);
		public static WelreLio.CommonUI.WelcomeDialog OpenWelcomeDialog => (WelreLio.CommonUI.WelcomeDialog)OpenDialogs.SingleOrDefault(dialog => dialog is WelreLio.CommonUI.WelcomeDialog);
		/// <summary>
		/// ToList snapshots the popups first, so cancel actions that unregister dialogs do not
		/// break the enumeration.
		/// </summary>
		public static void CancelAllPopups() => OpenDialogs.Where(dialog => dialog is WelreLio.CommonUI.PopupDialog).ToList().ForEach(dialog => ((WelreLio.CommonUI.PopupDialog)dialog).CancelAction());

		public static void CancelTopDialog()
		{
			if (HasOpenDialogs)
				OpenDialogs.ElementAt(OpenDialogs.Count - 1).CancelAction();
		}

		public static bool IsTopDialogPopup
		{
			get
			{
				if (!HasOpenDialogs) return false;
				return OpenDialogs.ElementAt(OpenDialogs.Count - 1) is WelreLio.CommonUI.PopupDialog;
			}
		}

		public static bool IsTopDialogTabbed => GetTopTabbedWindow() != null;

		public static WelreLio.Windows.ITabbedWindow GetTopTabbedWindow()
		{
			if (!HasOpenDialogs) return null;
			return OpenDialogs.ElementAt(OpenDialogs.Count - 1) as WelreLio.Windows.ITabbedWindow;
		}

		/// <summary>
		/// Collects the unbroken run of popups from the top down and stops at the first non-popup.
		/// Unlike CloseTopPopups, it does not skip past other dialogs. The list is empty when the
		/// top dialog is not a popup.
		/// </summary>
		public static System.Collections.Generic.List<WelreLio.CommonUI.PopupDialog> GetTopPopups()
		{
			var popups = new System.Collections.Generic.List<WelreLio.CommonUI.PopupDialog>();
			for (int index = OpenDialogs.Count - 1; index > -1; index--)
			{
				if (!(OpenDialogs[index] is WelreLio.CommonUI.PopupDialog))
					break;
				popups.Add((WelreLio.CommonUI.PopupDialog)OpenDialogs[index]);
			}
			return popups;
		}

		private static readonly WelreLio.Common.Logging.ILogger Log =WelreLio.Common.Logging.LogManager.GetLogger (  (Unscramble ("ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006}YR0\t 8\t\t*\u001C\u001Dïåö","8ª\u0080T?àíP")) );
		private static readonly List<TrackedDialog> OpenDialogs = new List<TrackedDialog>();

		/// <summary>
		/// Returns null when multiple windows are allowed or no open dialog has exactly this
		/// runtime type, since subclasses do not match. Otherwise it presents that dialog and
		/// returns it. Two matches make SingleOrDefault throw.
		/// </summary>
		protected TrackedDialog PresentExistingInstance()
		{
			if (AllowMultipleWindows)
				return null;
			var existing = GetOpenDialogs().SingleOrDefault(dialog => dialog.GetType() == GetType());
			var instance = existing;
			if (instance != null)
			{
				instance.Present();
				return existing;
			}
			return existing;
		}

		protected void Register()
		{
			OpenDialogs.Add(this);
		}
		protected void Unregister()
		{
			if (OpenDialogs.Contains(this))
				OpenDialogs.Remove(this);
		}

		/// <summary>
		/// Clamps the location into the visible bounds, checking right before left and bottom
		/// before top. For example, with a right bound of 1920, width 400 and X 1700, the sum 2100
		/// exceeds 1920, so X becomes 1520. A dialog wider than the screen is right-aligned.
		/// </summary>
		public void KeepOnScreen(Screen screen)
		{
			var x = Location.X;
			var y = Location.Y;
			if (Location.X + Width > screen.VisibleBounds.Right)
				x = screen.VisibleBounds.Right - Width;
			else if (Location.X < screen.VisibleBounds.Left)
				x = screen.VisibleBounds.Left;
			var top = screen.VisibleBounds.Top;
			if (WelreLio.Core.Platform.IsMac)
				top += 30;
			if (Location.Y + Height > screen.VisibleBounds.Bottom)
				y = screen.VisibleBounds.Bottom - Height;
			else if (Location.Y < top)
				y = top;
			Location = new Point(x, y);
		}
		/// <summary>
		/// Errors from base disposal are logged rather than rethrown, so RestoreFocus still runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				base.Dispose(disposing);
			}
			catch (Exception ex)
			{
				Log.Error(WelreLio.Common.Logging.LogMessage.Format(string.Concat(Unscramble("\u0006-&=\t\u001CO\u0013\u0005çîâíÉÈÀ\u0095Ø¶¸¸¶¸Æ\u0089\u009D\u0088seb}?IK\u0014i-&$\u0015,\u0004\u0005\u001D>èéãùú\u008A\u008BûÞ®¨¼¼²\u0084ÄÑ½xdkehJE_\u0002\u001F","_«\u0084µÝèw´\"Æ~¢\u009E·lØ½"), ex.Message)));
			}
			RestoreFocus();
		}

		protected void RememberFocus()
		{
			notesHadFocus = DesktopStage.Current != null && DesktopStage.Current.NotesHaveFocus;
			searchHadFocus = DesktopStage.Current != null && DesktopStage.Current.SearchHasFocus;
		}

		/// <summary>
		/// Posted to the application thread; notes focus wins when both flags were recorded.
		/// </summary>
		protected void RestoreFocus()
		{
			if (DesktopStage.Current != null)
				Application.ExecuteOnApplicationThread(() =>
				{
					if (notesHadFocus)
						DesktopStage.Current.NotesEditor.SetFocus();
					else if (searchHadFocus)
						DesktopStage.Current.SearchBox.SetFocus();
				}, true);
		}
	}
}
