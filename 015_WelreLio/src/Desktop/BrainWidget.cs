/*
 * Hosts one of three views inside a tab: an options view for picking a brain, a brain view for an
 * open brain, or a status view. The Show methods swap the Content widget, update the matching view
 * property and keep App.OpenBrains and the brain loader's callbacks in step with what is shown.
 * Tab header title, tooltip and brain status are written through Application.Invoke, and the code
 * casts Parent to BrainTabPage, so the widget must sit inside one.
 */
using System;
using Xwt;
using WelreLio.Core;
using WelreLio.Common;
using WelreLio.Data;
using WelreLio.Diagnostics.Logging;
using WelreLio.Desktop.Commands;

namespace WelreLio.Desktop
{
	public class BrainWidget : Widget
	{
		static readonly ILogger Log = LogFactory.GetLogger(nameof(BrainWidget));

		/// <summary>
		/// Starts true, so IsBrainMode is false until ShowBrain or ShowStatusView runs.
		/// </summary>
		bool isOptionsMode = true;

		public BrainView BrainView { get; private set; }
		public OptionsView OptionsView { get; private set; }
		public StatusView StatusView { get; private set; }

		public bool IsBrainMode => !isOptionsMode;
		public bool HasContent { get; private set; } = false;

		public Guid BrainId { get; private set; } = Guid.Empty;

		public BrainWidget(Guid brainId, bool showOptions, bool showSettings = false)
		{
			BrainId = brainId;
			BackgroundColor = AppColors.WindowBackground;

			if (showOptions)
			{
				ShowOptions(brainId, showSettings);
			}
		}

		/// <summary>
		/// Aktuellen Content entfernen (wenn vorhanden).
		/// </summary>
		private void RemoveContent()
		{
			if (Content != null)
			{
				// Content is detached before Dispose, so the widget never holds a disposed child.
				var widget = Content;
				Content = null;
				widget.Dispose();
			}
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
		/// key characters. For example, seed 400 gives 145 for i = 0 and 152 for i = 1. Applying it
		/// twice with the same key returns the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		public void SwitchToBrain(BrainInfo brain, bool restoreState)
		{
			// Vorhandene Widgets entsorgen.
			RemoveContent();
			// RemoveContent may just have disposed the options view, so the reference is dropped
			// and the next ShowOptions builds a new one.
			OptionsView = null;

			ShowBrain(brain, null, restoreState);

			UpdateTabText();
			UpdateTabBrainStatus(brain);

			UiServices.RefreshMenu(ParentWindow as MainWindow);
		}

		/// <summary>
		/// Einstellungen anzeigen.
		/// </summary>
		public void ShowSettings(Guid brainId)
		{
			// Settings are only reachable from the options view. Without a brain view, OptionsView
			// must already exist from ShowOptions.
			if (BrainView != null)
			{
				return;
			}
			BrainId = brainId;
			MainWindow.SelectBrain(BrainId);
			OptionsView.Show(true);
		}

		/// <summary>
		/// Optionsview anzeigen.
		/// </summary>
		public void ShowOptions(Guid brainId, bool showSettings = false)
		{
			isOptionsMode = true;
			BrainId = brainId;
			MainWindow.SelectBrain(BrainId);

			RemoveContent();

			// An existing options view is reused, so the BrainSelected handler is attached only
			// once.
			if (OptionsView == null)
			{
				OptionsView = new OptionsView(this);

				OptionsView.BrainSelected = (BrainInfo brain) =>
				{
					// A blocked remote brain only produces a message and is not opened.
					if (brain.State == BrainState.Remote && App.RemoteAccess.IsBlocked(brain))
					{
						App.Notifier.ShowMessage(Localizer.GetText(DecodeString("®\u008F\u0082\u008Ba`k;^QKXVv5\u000F12\u000C\u000E\"\u0012\n÷åöìÄÌ", ""), 0, false),
							Localizer.GetText(DecodeString("ÔÅÔÝÔÛ¦ä\u0093ª¾\u008F\u0083½\u0088AoxvxtH@I+,&2:", ""), 1, false));
						return;
					}
					// BrainOpenContext.Brain is set only while the command runs and is cleared
					// afterwards. Holding Command on macOS or Control elsewhere opens the brain in
					// a new tab.
					BrainOpenContext.Brain = brain;
					if (Keyboard.CurrentModifiers.HasFlag(PlatformInfo.IsMac ? ModifierKeys.Command : ModifierKeys.Control))
					{
						UiServices.Get<OpenInNewTabHandler>().Execute(new MenuCommand(MenuCommandId.OpenBrain));
					}
					else
					{
						UiServices.Get<OpenBrainHandler>().Execute(new MenuCommand(MenuCommandId.OpenBrain));
					}
					BrainOpenContext.Brain = null;
				};
			}
			OptionsView.Show(showSettings);

			Content = OptionsView;

			HasContent = true;

			// Brain and status views are closed after the options view has replaced them. This
			// also takes their brains out of App.OpenBrains.
			CloseViews();

			Application.Invoke(() => ((BrainTabPage)Parent).Header.Title = Localizer.GetText(DecodeString("÷Î¢£¿\u0094¶\u0095\u0099Ú¹qkxvl", "_äp\u0001&Ï"), 0, false), true);

			// Null clears the brain shown in the tab header.
			UpdateTabBrainStatus(null);
		}

		/// <summary>
		/// Suche anzeigen.
		/// </summary>
		public void FocusSearch()
		{
			// The brain view's search bar takes priority over the options view's field.
			if (BrainView != null)
			{
				BrainView.SearchBar.Activate();
				return;
			}
			if (OptionsView != null)
			{
				OptionsView.SearchField.Activate();
			}
		}

		public void ShowStatusView(Guid brainId)
		{
			isOptionsMode = false;
			BrainId = brainId;
			StatusView = new StatusView(brainId);
			Content = StatusView;

			HasContent = true;

			// Passing false clears the loader's callbacks for this brain. The brain is still added
			// to App.OpenBrains.
			RegisterLoadHandlers(StatusView.Model.Source.Brain, false);
		}

		/// <summary>
		/// BrainView anzeigen.
		/// </summary>
		public void ShowBrain(BrainInfo brain, BrainNavigation.StartPoint startPoint = null, bool restoreState = false)
		{
			isOptionsMode = false;

			ViewLayout.Orientation orientation;
			// A zero size means the widget has not been laid out yet, so vertical is the default.
			// Otherwise the layout is horizontal when 80% of the width exceeds the height. For
			// example, 1000x700 gives 800 > 700, which is horizontal, while 800x700 gives 640,
			// which is vertical.
			if ((Size.Width == 0) || (Size.Height == 0))
			{
				orientation = ViewLayout.Orientation.Vertical;
			}
			else
			{
				orientation = Size.Width * 0.8 > Size.Height ? ViewLayout.Orientation.Horizontal : ViewLayout.Orientation.Vertical;
			}

			_ = MainWindow.FindTabs(brain.BrainId).Count;

			BrainView = new BrainView(brain, BrainId, startPoint, orientation);
			// The tab callbacks are assigned before Initialize, so calls made during
			// initialization already reach this widget.
			BrainView.Controller.UpdateTabName = UpdateTabName;
			BrainView.Controller.UpdateTabBrainStatus = UpdateTabBrainStatus;
			Content = BrainView;

			BrainView.Initialize(restoreState);

			// Read-only access is applied after Initialize has run.
			if (App.Settings.Get<BrainAccessSettings>().IsReadOnly(BrainId))
			{
				BrainView.IsReadOnly = true;
			}

			HasContent = true;

			RegisterLoadHandlers(brain, true);
		}

		private void RegisterLoadHandlers(BrainInfo brain, bool register)
		{
			Notifier notifier;
			Notification notification;
			var sessionId = brain.SessionId;
			var brainId = brain.BrainId;
			if (!register)
			{
				App.BrainLoader.SetHandlers(
					sessionId,
					brainId,
					null,
					null,
					null,
					null);
			}
			else
			{
				var itemCount = BrainStatistics.CountItems(brain);
				var brainName = brain.Name;

				// One notification object is shared by all four callbacks: start, completion,
				// progress and error. Each callback changes it and posts it again.
				notifier = App.Notifier;
				notification = Notification.Create(string.Format(Localizer.GetText(DecodeString("HcyvH~QZ0*82,K.\u0001\u001BèæÆøùÁÓÛ×§", ""), 0, false), brainName), brainId, sessionId, Notification.Phases.Running, NotificationDisplay.Persistent);
				App.BrainLoader.SetHandlers(
					sessionId,
					brainId,
					(Guid id) =>
					{
						notifier.Post(notification);
					},
					(Guid id, int thoughts, int links, int attachments) =>
					{
						notification.Phase = Notification.Phases.Completed;
						notifier.Post(notification);
						var message = string.Format(Localizer.GetText("TabName.LoadDuration", 0, false), thoughts, links, attachments);
						App.Notifier.Post(Notification.Create(message, brainId, sessionId, Notification.Phases.Message, NotificationDisplay.Transient));
					},
					(Guid id, int thoughts, int links, int attachments) =>
					{
						// Progress is the share of loaded thoughts, links and attachments in the
						// pre-counted total. For example, 30 + 10 + 5 of 90 gives 50.
						var percent = (thoughts + links + attachments) * 100d / itemCount;
						Log.Debug(LogFormat.Format(DecodeString("", "X\u0019çmjENè\u0008&¼þ\u0018C)\u0095ë{c") + brainId
							+ DecodeString("li", "\u0081·¨`ìÌUh\u001Fæ") + thoughts + links
							+ DecodeString("á¤¦¸¶\u0097ÇÒ", "Z:ãI(\u008B\u0001ò\u000B^}Ïm&") + attachments
							+ DecodeString("2xTSOVT.$46+\u0015CTS", "") + percent.ToString("N2")
							+ DecodeString("\u000F\u0018", "xë\u0007¾½óKØh+")), 195);
						// The value is capped at 99, so only the completion or error callback
						// finishes the notification. A full 90 of 90 still shows 99.
						notification.Progress = (int)Math.Min(percent, 99d);
						App.Notifier.Post(notification);
					},
					(Guid id, string error) =>
					{
						notification.Phase = Notification.Phases.Completed;
						notifier.Post(notification);
						Log.Error(LogFormat.Format(DecodeString("·Ýu~|xMMB\u0016R'('+\u0012\u0002\nU\u001Díî±ì÷Ã\u008DÝÕ¦¬¨÷³\u0084\u0095Ó\u0094m}0\u007F\u007FSI\u0013Y.%?:8\u0010\u000E\u0016W\u00A0ÂööùÓÞØ×Ñüí", "O\u0003¬÷Ïp\u001B\u0092¥#\"")
							+ error + DecodeString("\u0012", "X\u008C1& 3kC")), 201);

						var msg = string.Format(Localizer.GetText(DecodeString("´\u008Fde}IDI]UU!9|\u001B\u0012\u0006\u0007\u001B5íîôàÖÈÎÛÖ²¥µ£»", ".`§À"), 0, false), brainName);
						App.Notifier.Post(Notification.Create(msg, brainId, sessionId, Notification.Phases.Message, NotificationDisplay.Transient));
					});
			}

			// With the null-conditional call, nothing is tracked when App.OpenBrains is null.
			App.OpenBrains?.Add(brain);
		}

		/// <summary>
		/// TabText und ToolTip aktualisieren.
		/// </summary>
		public void UpdateTabText()
		{
			if (BrainView == null)
			{
				return;
			}

			var header = ((BrainTabPage)Parent).Header;
			var brainName = BrainView.Controller.Brain.Name;
			var status = BrainView.Controller.Status;
			var title = brainName;
			// In compact mode the title shows only the status, and the brain name moves to the
			// tooltip. Otherwise the title is the name, a separator and the status.
			if (App.Preferences.CompactTabTitles)
			{
				title = status.Text;
				header.TooltipText = BrainView.Controller.Brain.Name;
			}
			else
			{
				title += DecodeString("\u009D", "") + status.Text;
			}
			header.Title = title;
		}

		/// <summary>
		/// TabText für den Brain im TabView aktualisieren.
		/// </summary>
		private void UpdateTabName(string tabName)
		{
			// The rename and title refresh run through Application.Invoke.
			Application.Invoke(() =>
			{
				BrainView.Controller.Brain.Name = tabName;
				UpdateTabText();
			}, true);

			TabNotifier.InformMainWindowAboutTabName();
		}

		/// <summary>
		/// Status im Tab ändern.
		/// </summary>
		private void UpdateTabBrainStatus(BrainInfo brain)
		{
			Application.Invoke(() =>
			{
				((BrainTabPage)Parent).Header.Brain = brain;
			}, true);
		}

		/// <summary>
		/// Each view is removed from App.OpenBrains, closed and set to null. Content itself is left
		/// unchanged.
		/// </summary>
		public void CloseViews()
		{
			if (BrainView != null)
			{
				App.OpenBrains?.Remove(((BrainController)BrainView.Controller).Brain);
				BrainView.Close();
				BrainView = null;
			}

			if (StatusView != null)
			{
				App.OpenBrains?.Remove(StatusView.Model.Source.Brain);
				StatusView.Close();
				StatusView = null;
			}
		}
	}
}
