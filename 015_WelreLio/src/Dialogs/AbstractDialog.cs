/*
 * Keeps a process-wide list of open dialogs that every subclass joins through AddToGlobalList and
 * leaves through RemoveFromGlobalList. The last entry is treated as the topmost dialog. Static
 * queries scan this list and use per-dialog virtual flags to answer whether something blocks,
 * whether a session download may run, or which singleton dialog is open. A dialog's constructor
 * records where main-window focus should return, and disposal restores that focus even if the base
 * disposal throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Dialogs;
using Xwt;
using Xwt.Drawing;
using WelreLio.Business;
using WelreLio.Data;
using WelreLio.Logging;
using WelreLio.Logging.Extensions;

namespace WelreLio.Dialogs
{
	public abstract class AbstractDialog : Xwt.Dialog
	{
		/// <summary>
		/// Invoked by the static close and cancel helpers below to close this dialog from outside.
		/// </summary>
		protected Action _closeAction;
		static readonly ILogger _logger = LoggerFactory.Create(nameof(AbstractDialog));
		/// <summary>
		/// Shared by all instances and not locked, so it is only consistent when touched from one
		/// thread.
		/// </summary>
		private static readonly List<AbstractDialog> currentDialogs = new List<AbstractDialog>();

		private bool ShouldFocusOnFind;
		private bool ShouldFocusOnBrainList;

		/// <summary>
		/// Focus state is captured at construction, before this dialog can take focus, so it
		/// reflects the main window's state at that moment.
		/// </summary>
		protected AbstractDialog()
		{
			BackgroundColor = Brain.DialogBackgroundColor;
			SetFocusInfos();
		}

		public virtual bool ShouldOnlyShowOnSingleScreen
		{
			get
			{
				return true;
			}
		}

		public virtual bool IsChildDialog
		{
			get
			{
				return false;
			}
		}

		public virtual bool BlocksSessionDownload
		{
			get
			{
				return true;
			}
		}

		public static bool HasAChildDialog
		{
			get
			{
				if (AbstractDialog.currentDialogs.Any((AbstractDialog dialog) => dialog.IsChildDialog))
				{
					return true;
				}
				return false;
			}
		}

		protected virtual bool ShouldShowOnFixedPosition
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true if a close or cancel was triggered. A BaseActionDialog on top is simply
		/// closed. Otherwise the walk runs from the top down and cancels every overlap-capable
		/// cancellable dialog. It stops after the first cancellable dialog that is not a tentacle
		/// dialog, and non-cancellable entries are skipped without stopping the walk.
		/// </summary>
		internal static bool CloseAboutToBeClosedDialogAndShowNewIfOverlap()
		{
			bool result;
			if (AbstractDialog.currentDialogs.Count == 0)
			{
				result = false;
			}
			else
			{
				AbstractDialog abstractDialog = AbstractDialog.currentDialogs[AbstractDialog.currentDialogs.Count - 1];
				if (abstractDialog is BaseActionDialog)
				{
					abstractDialog._closeAction();
					result = true;
				}
				else
				{
					bool flag = false;
					for (int i = AbstractDialog.currentDialogs.Count - 1; i > -1; i--)
					{
						if (AbstractDialog.currentDialogs[i] is ICancellableDialog)
						{
							ICancellableDialog cancellableDialog = (ICancellableDialog)AbstractDialog.currentDialogs[i];
							if (cancellableDialog.SupportsCloseIfOverlap)
							{
								// The cancel request is raised before the internal cancel, and
								// only for concrete CancellableDialog instances.
								if (cancellableDialog is CancellableDialog)
								{
									((CancellableDialog)cancellableDialog)._requestCancelAction();
								}
								cancellableDialog._internalCancel(true);
								if (GlobalFrontend.Windows != null)
								{
									GlobalFrontend.Windows.ReflectOpenDialogChanges();
								}
								flag = true;
							}
							if (!(cancellableDialog is ITentacleDialog))
							{
								break;
							}
						}
					}
					result = flag;
				}
			}
			return result;
		}

		/// <summary>
		/// Counts only dialogs whose ShouldOnlyShowOnSingleScreen is true, which is the default
		/// unless a subclass overrides it.
		/// </summary>
		public static bool HasADialog
		{
			get
			{
				return System.Linq.Enumerable.Any<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, (AbstractDialog dialog) =>
				{
					return dialog.ShouldOnlyShowOnSingleScreen;
				});
			}
		}

		public static bool HasOpenDialogs
		{
			get
			{
				return currentDialogs.Count > 0;
			}
		}

		public static bool HasABlockingDialog
		{
			get
			{
				return System.Linq.Enumerable.Any<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, (AbstractDialog dialog) =>
				{
					return !(dialog is INonBlockingDialog);
				});
			}
		}

		private static string DecodeString(string encoded, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// BlocksSessionDownload defaults to true, so any open dialog that does not override it
		/// makes this true.
		/// </summary>
		public static bool HasASessionDownloadRunning
		{
			get
			{
				return System.Linq.Enumerable.Any<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, (AbstractDialog dialog) =>
				{
					return dialog.BlocksSessionDownload;
				});
			}
		}

		/// <summary>
		/// SingleOrDefault returns null when none is open and throws if two such dialogs are open
		/// at once.
		/// </summary>
		public static CanCancelReminder CanCancelReminderInstance
		{
			get
			{
			    return (CanCancelReminder) System.Linq.Enumerable
			        .SingleOrDefault<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>) currentDialogs,
			            (AbstractDialog dialog) => { return dialog is CanCancelReminder; });
			}
		}

		public static ActionBarDialogWindow ThinBarDialogWindowInstance
		{
			get
			{
				return (ActionBarDialogWindow)System.Linq.Enumerable.SingleOrDefault<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, (AbstractDialog dialog) => dialog is ActionBarDialogWindow);
			}
		}

		/// <summary>
		/// Returns a copy, so callers can iterate while dialogs are added or removed.
		/// </summary>
		public static System.Collections.Generic.List<AbstractDialog> GetOpenDialogs()
		{
			return new System.Collections.Generic.List<AbstractDialog>(currentDialogs);
		}

		public static ProgressBarReminder ProgressBarReminderInstance
		{
			get
			{
				return (ProgressBarReminder)System.Linq.Enumerable.SingleOrDefault<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, (AbstractDialog dialog) => dialog is ProgressBarReminder);
			}
		}

		/// <summary>
		/// Despite the name, this closes every ICancellableDialog; ToList snapshots them so the
		/// loop does not enumerate currentDialogs while close actions run.
		/// </summary>
		public static void ExecuteCancelActionOnBaseActionDialog()
		{
			foreach (AbstractDialog item in System.Linq.Enumerable.ToList<AbstractDialog>(System.Linq.Enumerable.Where<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, (AbstractDialog dialog) => dialog is ICancellableDialog)))
			{
				item._closeAction();
			}
		}

		public static void ExecuteCancelActionOnTopMostDialog()
		{
			if (AbstractDialog.HasOpenDialogs)
			{
				((AbstractDialog)System.Linq.Enumerable.ElementAt<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, AbstractDialog.currentDialogs.Count - 1))._closeAction();
			}
		}

		public static ITabbedWindow GetTabbedWindowIfOnTopMost()
		{
			if (!AbstractDialog.HasOpenDialogs)
			{
				return null;
			}
			return ((AbstractDialog)System.Linq.Enumerable.ElementAt<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, AbstractDialog.currentDialogs.Count - 1)) as ITabbedWindow;
		}

		/// <summary>
		/// True exactly when the topmost dialog implements ITabbedWindow.
		/// </summary>
		public static bool IsBaseActionDialogTopMost
		{
			get
			{
				return AbstractDialog.GetTabbedWindowIfOnTopMost() != null;
			}
		}

		public static bool IsTopMostDialogACancellableDialog
		{
			get
			{
				return AbstractDialog.HasOpenDialogs && ((AbstractDialog)System.Linq.Enumerable.ElementAt<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, AbstractDialog.currentDialogs.Count - 1)) is ICancellableDialog;
			}
		}

		public static bool IsIdleDialogVisible
		{
			get
			{
				return System.Linq.Enumerable.Count<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)currentDialogs, (AbstractDialog dialog) => dialog is IdleDialog) > 0;
			}
		}

		/// <summary>
		/// Collects the unbroken run of cancellable dialogs from the top down. For example, with
		/// [plain, B, C] where B and C are cancellable, it returns [C, B].
		/// </summary>
		public static List<ICancellableDialog> GetTentacleCancellableDialogs()
		{
			List<ICancellableDialog> list = new List<ICancellableDialog>();
			for (int i = AbstractDialog.currentDialogs.Count - 1; i > -1; i--)
			{
				if (!(AbstractDialog.currentDialogs[i] is ICancellableDialog))
				{
					break;
				}
				list.Add((ICancellableDialog)AbstractDialog.currentDialogs[i]);
			}
			return list;
		}

		/// <summary>
		/// Returns null when fixed positioning is on. Otherwise it presents and returns the already
		/// open dialog of exactly this runtime type, or null if there is none. It throws if several
		/// of that type are open.
		/// </summary>
		protected AbstractDialog OpenUniqueInstance()
		{
			if (ShouldShowOnFixedPosition)
			{
				return null;
			}
			AbstractDialog abstractDialog = System.Linq.Enumerable.SingleOrDefault<AbstractDialog>((System.Collections.Generic.IEnumerable<AbstractDialog>)GetOpenDialogs(), (AbstractDialog dialog) => dialog.GetType() == base.GetType());
			AbstractDialog abstractDialog2 = abstractDialog;
			if (abstractDialog2 == null)
			{
				return abstractDialog;
			}
			abstractDialog2.Present();
			return abstractDialog;
		}

		protected void AddToGlobalList()
		{
			AbstractDialog.currentDialogs.Add(this);
		}

		protected void RemoveFromGlobalList()
		{
			if (AbstractDialog.currentDialogs.Contains(this))
			{
				AbstractDialog.currentDialogs.Remove(this);
			}
		}

		/// <summary>
		/// Clamps the dialog into the screen's visible bounds, and the right and bottom checks win
		/// over the left and top ones. For example, with bounds 0–1080, a height of 300 and Y 900,
		/// Y becomes 780. With the toolbar switch on, the top limit is 30 below the visible top, so
		/// Y 10 with a top of 0 becomes 30.
		/// </summary>
		public void CalculatePosition(Screen screen)
		{
			double x = base.Location.X;
			double y = base.Location.Y;
			if (base.Location.X + base.Width > screen.VisibleBounds.Right)
			{
				x = screen.VisibleBounds.Right - base.Width;
			}
			else if (base.Location.X < screen.VisibleBounds.Left)
			{
				x = screen.VisibleBounds.Left;
			}
			double num = screen.VisibleBounds.Top;
			if (RequiredSwitches.MustHideToolbarsOnFullscreen)
			{
				num += 30d;
			}
			if (base.Location.Y + base.Height > screen.VisibleBounds.Bottom)
			{
				y = screen.VisibleBounds.Bottom - base.Height;
			}
			else if (base.Location.Y < num)
			{
				y = num;
			}
			base.Location = new Xwt.Point(x, y);
		}

		/// <summary>
		/// The find box takes priority over the brain list when focus is restored.
		/// </summary>
		protected void SetFocusInfos()
		{
			ShouldFocusOnFind = GlobalFrontend.Windows != null && GlobalFrontend.Windows.IsInternalFindDefaultState;
			ShouldFocusOnBrainList = GlobalFrontend.Windows != null && GlobalFrontend.Windows.ShouldPreselectBrainListForPeek;
		}

		/// <summary>
		/// Exceptions from base disposal are logged and swallowed so that focus restoration still
		/// runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				base.Dispose(disposing);
			}
			catch (System.Exception ex)
			{
				AbstractDialog._logger.LogException(LogFormat.Format(System.String.Concat(DecodeString("öÝ¶\u00AD¹¬ÿ\u0083\u0095\u0097\u009Es~xwq\u0006IAI+'7w:\u000C\u001F\u0003\u0015òí¯ùû\u0084ùÝÖ´\u0085¼´µ\u008D®\u0098\u0099lhi;<jM_WM/#3uB,\u0008\u0014\u001BõøúõÏ\u0092\u008F", ")x.,\0é\u008F\u0096¶«»\u009F®Ñ"), ex.Message), Array.Empty<object>()), 253);
			}
			RestoreMainWindowFocus();
		}

		/// <summary>
		/// Runs on the application thread because it touches main-window widgets.
		/// </summary>
		protected void RestoreMainWindowFocus()
		{
			if (GlobalFrontend.Windows != null)
			{
				Application.ExecuteOnApplicationThread(delegate
				{
					if (ShouldFocusOnFind)
					{
						GlobalFrontend.Windows.FindBox.SetFocus();
					}
					else if (ShouldFocusOnBrainList)
					{
						GlobalFrontend.Windows.BrainListView.SetFocus();
					}
				}, true);
			}
		}
	}
}
