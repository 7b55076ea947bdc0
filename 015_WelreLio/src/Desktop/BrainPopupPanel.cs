/*
 * Builds a borderless, fixed-width popup over a brain canvas showing the selected brain's header,
 * account, sync state and a sync button, followed by lists of the other local and cloud brains and
 * the known accounts. The constructor builds the whole widget tree once from ClientState and the
 * workspace's BrainController. Row clicks go back through OnBrainSelected and OnForgetBrain, which
 * dispose the popup before switching, opening, downloading or forgetting a brain. Refresh later
 * rewrites the label texts and fetches sync info on a background task, applying it on the UI
 * thread. Literal strings pass through Unscramble before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Sys.Logging;
using WelreLio.Client.Models;
using WelreLio.Common;
using WelreLio.Sys;
using WelreLio.Common.Sync;
using Xwt;
using Xwt.Drawing;
using WelreLio.Client;

namespace WelreLio.Desktop
{
	public sealed class BrainPopupPanel : PopupWindow
	{
		#region Constants

		/// <summary>
		/// Width reserved for a row's trailing action button; CreateBrainRow subtracts it from the
		/// name label width.
		/// </summary>
		private const int ActionIconSize = 25;
		/// <summary>
		/// Fixed popup width, also passed to CreateBrainRow as the row width so name labels fit
		/// inside the panel.
		/// </summary>
		private const int PanelWidth = 350;

		private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("", ""));

		/// <summary>
		/// Mac gets no right margin on the sync button; other platforms get 5.
		/// </summary>
		private static readonly double ButtonRightMargin = WelreLio.Common.Platform.IsMac ? 0.0 : 5.0;

		#endregion
		#region Fields

		private BrainController _brainController;
		private BrainInfo _brain;
		private Guid _brainId;
		private Label _titleLabel;
		private Label _nameLabel;
		private Label _summaryLabel;
		private Label _statusLabel;
		/// <summary>
		/// Maps each listed brain to its name label so Refresh can rewrite row text in place;
		/// CreateBrainRow fills it.
		/// </summary>
		private Dictionary<BrainInfo, Label> _brainLabels;
		private BrainCanvas _canvas;
		private VBox _infoBox;
		private VBox _contentBox;
		#endregion
		#region Constructor


		/// <summary>
		/// The brain-specific sections (name, info box, details link and sync button) are built
		/// only when brainId is not the empty id and FindBrain found it. Otherwise the popup shows
		/// just the title and the brain lists. Brains and accounts are read synchronously from
		/// ClientState here.
		/// </summary>
		public BrainPopupPanel(BrainCanvas canvas, Guid brainId) : base(canvas)
		{
			_canvas = canvas;

			Decorated = false;
			Resizable = false;
			ShowInTaskbar = false;

			Padding = 0;
			Width = PanelWidth;

			_brainId = brainId;
			_brain = FindBrain(brainId);
			_brainController = DesktopApp.MainWindow.Workspace.View.Controller as BrainController;

			_contentBox = new VBox
			{
				Margin = 1,
				BackgroundColor = Palette.Border,
			};

			var textAlignment = Alignment.Start;

			_titleLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("=éæâúû\u008DëÒÛÐ³£\u00A0õ®\u0086\u0093\u0096\u0092Icxb", ""), 0, false))
			{
				TextAlignment = Alignment.Center,
				Margin = 5,
			};
			_titleLabel.Font = _titleLabel.Font.WithWeight(FontWeight.Bold);

			var headerBox = new VBox
			{
				BackgroundColor = Palette.HeaderBackground,
				Margin = 0,
				Spacing = 0,
			};

			headerBox.PackStart(_titleLabel, true, true);

			_nameLabel = new ThemedLabel
			{
				TextAlignment = Alignment.Center,
				MarginBottom = 5,
			};

			if (brainId != BrainInfo.EmptyId && _brain != null)
			{
				_nameLabel.Text = _brain.Name;
				// The title loses its bottom margin because the name label below it supplies one.
				_titleLabel.MarginBottom = 0;

				headerBox.PackStart(_nameLabel, true, true);
			}

			var headerFrame = new VBox
			{
				BackgroundColor = Palette.PanelBackground,
			};

			headerFrame.PackStart(headerBox, true, true);

			_contentBox.PackStart(headerFrame);

			if (brainId != BrainInfo.EmptyId && _brain != null)
			{
				_infoBox = new VBox
				{
					Spacing = 2,
					MarginRight = 5,
				};

				_summaryLabel = new ThemedLabel
				{
					TextAlignment = textAlignment,
					MarginLeft = 5,
				};

				_infoBox.PackStart(_summaryLabel);

				_statusLabel = new ThemedLabel
				{
					TextAlignment = textAlignment,
					MarginLeft = 5,
				};

				_infoBox.PackStart(_statusLabel);

				// FindAccount throws if the brain's account is not among the known accounts, so
				// this label relies on it being present.
				var account = FindAccount(_brain.AccountId);

				var accountLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "ë6vN4·D¾PRâû\u0011\u0092\u0008"), new string[]
				{
					account.DisplayName,
					account.Email,
				}))
				{
					TextAlignment = textAlignment,
					MarginLeft = 5,
				};

				_infoBox.PackStart(accountLabel);

				_contentBox.PackStart(_infoBox);

				var detailsLink = new LinkLabel
				{
					Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false),
					MarginLeft = 5,
				};
				// The popup is closed before the modal details dialog runs, so it does not stay
				// open over the dialog.
				detailsLink.NavigateToUrl += (sender, e) =>
				{
					ClosePopup(false);

					var dialog = new BrainDetailsDialog(brainId);

					dialog.Run(DesktopApp.MainWindow);

					return;
				};

				_contentBox.PackStart(detailsLink);
			}

			if (brainId != BrainInfo.EmptyId && _brain != null)
			{
				var buttonRow = new HBox
				{
					Spacing = 0,
				};

				Button syncButton = new ThemedButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ãÇÔÐ¬\u00ADÿ\u0099¼\u0085\u0082\u0081\u0095w$]wxIX@", ""), 0, false))
				{
					MarginRight = ButtonRightMargin,
					MarginLeft = 5,
				};

				syncButton.Clicked += (sender, e) =>
				{
					// Starts a sync of the brain captured at construction; the popup stays open.
					ClientState.SyncBrain(_brain, false);

					return;
				};

				// textAlignment is set to Start above, so the sync button is packed at the row's
				// start.
				if (textAlignment == Alignment.End)
				{
					buttonRow.PackEnd(syncButton);
				}
				else
				{
					buttonRow.PackStart(syncButton);
				}

				_contentBox.PackStart(buttonRow);
			}


			var allBrains = ClientState.Brains.AllBrains;

			// Excludes the brain the controller currently shows, so the lists only offer other
			// brains to switch to.
			var otherBrains = allBrains.Where(brain => brain.Id != _brainController.CurrentBrainId).ToList();

			var localBrains = otherBrains.Where(brain => brain.IsLocal).ToList();
			var cloudBrains = otherBrains.Where(brain => !brain.IsLocal).ToList();

			// Each list is ordered by BrainInfo's own comparison, because List.Sort uses the
			// default comparer.
			localBrains.Sort();
			cloudBrains.Sort();
			_brainLabels = new Dictionary<BrainInfo, Label>();

			// The local section appears only when at least one other local brain exists. The cloud
			// section below is built unconditionally, so the account rows always show.
			if (localBrains.Count > 0)
			{
				var localHeader = CreateSectionHeader(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0086\u00A0±»±\u0082Â²\u0099afeyj\u000BmFN)-!\"4\u0007\n\u0006\u001CäÆíöóÖÄÅË", "*\u0006³Þ\u0013`"), 0, false));
				_contentBox.PackStart(localHeader);

				var localBrainsBox = new VBox
				{
					MarginLeft = 5,
					MarginBottom = 5,
				};

				_contentBox.PackStart(localBrainsBox);

				foreach (var brain in localBrains)
				{
					var row = CreateBrainRow(brain, PanelWidth, 30, _brainLabels, OnBrainSelected, OnForgetBrain);

					localBrainsBox.PackStart(row);
				}
			}


			{
				var cloudHeader = CreateSectionHeader(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "k4i6¿ìN\u008FZ8\u0010"), 0, false));
				_contentBox.PackStart(cloudHeader);


				var cloudBrainsBox = new VBox
				{
					MarginLeft = 5,
					MarginBottom = 5,
				};

				_contentBox.PackStart(cloudBrainsBox);

				foreach (var brain in cloudBrains)
				{
					var row = CreateBrainRow(brain, PanelWidth, 30, _brainLabels, OnBrainSelected, OnForgetBrain);

					cloudBrainsBox.PackStart(row);
				}

				// One row per account. Its button and its label both dispose the popup and then
				// open that account.
				foreach (var account in ClientState.Brains.GetAccounts())
				{
					var accountRow = new HBox();

					var accountButton = new IconButton(ImageResources.Load(Unscramble("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¼\u0091elwj\u000EfJQ} )>-1\u0012C\u0004\u0015å", "mõ÷#ö\t½\u0018\u0093"), true).WithSize(30), ButtonStyle.AlwaysBorderless);

					accountButton.Activated += (sender, e) =>
					{
						Dispose();

						DesktopApp.OpenAccount(account);
						return;
					};

					accountRow.PackStart(accountButton);

					var accountLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("dNOYS$d\u0010;<\t\u0018\u001A\u000F¬Åÿð÷ËøÜ", "\u0018lm.¶\u0018f_"), 0, false) + Unscramble("\u009F", "×\u0089§¶enú¼úX=¹\u001CJ¥U\u0005") + account.DisplayName);

					accountRow.PackStart(accountLabel);

					accountLabel.ButtonPressed += (sender, e) =>
					{
						// Marks the press as handled before the popup is disposed.
						e.Handled = true;

						Dispose();

						DesktopApp.OpenAccount(account);
						return;
					};

					// The local account's row is disabled and greyed out when the app runs
					// local-only.
					if (account.Id == Account.LocalAccountId && Account.IsLocalOnly)
					{
						accountButton.Sensitive = false;
						accountLabel.Sensitive = false;

						accountLabel.TextColor = Palette.DisabledText;
					}

					cloudBrainsBox.PackStart(accountRow);
				}

				var outerBox = new VBox
				{
					BackgroundColor = Palette.PanelBackground,
				};
				outerBox.PackStart(_contentBox);

				Content = outerBox;
			}
		}
		#endregion

		/// <summary>
		/// Wraps a centred title in a header-coloured row, then in a panel-coloured box. The
		/// 1-pixel top and bottom margins therefore show the panel colour as separator lines.
		/// </summary>
		private Widget CreateSectionHeader(String title)
		{
			var headerRow = new HBox
			{
				BackgroundColor = Palette.HeaderBackground,
				MarginTop = 1,
				MarginBottom = 1,
				MarginRight = 0,
			};

			headerRow.PackStart(new ThemedLabel(title)
			{
				TextAlignment = Alignment.Center,
				Margin = 5,
			}, true, true);

			var s = new VBox
			{
				BackgroundColor = Palette.PanelBackground,
			};

			s.PackStart(headerRow, true, true);

			return s;
		}

		/// <summary>
		/// Uses First, so it throws InvalidOperationException when no account has the id. Callers
		/// rely on every brain's AccountId being known.
		/// </summary>
		private static Account FindAccount(Guid accountId)
		{
			var account = ClientState.Brains.GetAccounts().First(candidate => candidate.Id == accountId);

			return account;
		}

		/// <summary>
		/// Returns null for the empty id without a lookup. An unknown id is logged as a warning and
		/// also returns null. SingleOrDefault throws if two brains share the id.
		/// </summary>
		private BrainInfo FindBrain(Guid brainId)
		{
			if (brainId == BrainInfo.EmptyId)
			{
				return null;
			}

			var brain = ClientState.Brains.AllBrains.SingleOrDefault(candidate => candidate.Id == brainId);

			if (brain == null)
			{
				Logger.Warning(LogText.Format(Unscramble("", "\u0095¤Ø²"), brainId));
			}

			return brain;
		}

		/// <summary>
		/// Builds one brain row: an icon, an ellipsized name label and, for a non-local brain
		/// without local copies, an action button. Releasing a mouse button anywhere on the row
		/// calls onSelected; the action button calls onAction.
		/// </summary>
		public static Widget CreateBrainRow(BrainInfo brain, int width, int iconSize, Dictionary<BrainInfo, Label> labels, Action<BrainInfo> onSelected, Action<BrainInfo> onAction)
		{
			var s = new HBox
			{
				Spacing = 5,
			};

			s.ButtonReleased += (sender, e) =>
			{
				onSelected(brain);

				return;
			};

			s.PackStart(new ImageView(ClientState.Icons.GetBrainIcon(brain.Id, iconSize, null)));

			var nameLabel = new ThemedLabel(brain.Name)
			{
				Ellipsize = EllipsizeMode.End,
				WidthRequest = width - (iconSize + ActionIconSize + 20),
			};

			// With a status set, the plain name is replaced by title, detail and status. The
			// account's display name is appended for brains outside the local account.
			if (brain.Status != null)
			{
				var account = FindAccount(brain.AccountId);

				nameLabel.Text = brain.Title + Unscramble("\u009D", "") + brain.Detail + Unscramble("('", "röi5C") + brain.Status + Unscramble("Ï", "");

				if (brain.AccountId != Account.LocalAccountId)
				{
					nameLabel.Text = nameLabel.Text + Unscramble("15?", "\n9uX\u0097c±") + account.DisplayName;
				}
			}

			// labels may be null when the caller does not need to refresh rows; a duplicate brain
			// key makes Add throw.
			labels?.Add(brain, nameLabel);

			s.PackStart(nameLabel);

			if (!brain.IsLocal && ClientState.Brains.GetLocalCopies(brain.Id, false, true, false).Count == 0)
			{
				var actionButton = new IconButton(ImageResources.Load(Unscramble("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082ú×\u00A0¯ª¥ó¶\u008E\u009F\u0096wmNu~K^\\Mn7 2", "d¨\u001A\u0015qØåÝ"), true).WithSize(ActionIconSize), ButtonStyle.AlwaysBorderless);

				actionButton.Activated += (sender, e) =>
				{
					onAction(brain);

					return;
				};

				s.PackEnd(actionButton);
			}

		    return s;

		}

		/// <summary>
		/// Rewrites the header and every listed row from the current BrainInfo values. For a found
		/// brain it also starts a background fetch of sync info and returns without waiting for it.
		/// </summary>
		public void Refresh()
		{
			if (_brainId != BrainInfo.EmptyId && _brain != null)
			{
				_titleLabel.Text = _brain.Title + Unscramble("J", "õÊÜÌ\u0096÷Ä") + _brain.Detail + Unscramble("õô", "") + _brain.Status + Unscramble("\u008F", "~O(°\u001F¤~Æýk¸\u0018j¢");
				_nameLabel.Text = _brain.Name;

				_statusLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);

				// The fetch runs on the thread pool. The continuation is scheduled on the calling
				// synchronization context, so the label updates happen on the UI thread as long as
				// Refresh is called from it.
				var refreshTask = Task.Run(() => ClientState.Brains.GetBrainClient(_brainId).GetSyncInfo().Data)
												 .ContinueWith(task =>
												 {
													 if (task.IsFaulted)
													 {
														 Logger.Error(LogText.Format(task.Exception.ToString()));
													 }

													 // A faulted task is logged and then treated like a
													 // missing result, which sets the status label to a
													 // fallback text.
													 var syncInfo = task.IsFaulted ? null : task.Result;

													 if (syncInfo != null)
													 {
														 _summaryLabel.Text = syncInfo.Summary;
														 _statusLabel.Text = syncInfo.State;

														 // Adds a heading and one indented
														 // count-and-description label per item, appended to
														 // the info box after its existing labels.
														 if (syncInfo.Items.Count > 0)
														 {
															 _infoBox.PackStart(new ThemedLabel
															 {
																 Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false) + Unscramble("\u0088", "h¯\u001D}hF\u0080¤$x]"),
																 MarginLeft = 5,
															 });

															 foreach (var item in syncInfo.Items)
															 {
																 _infoBox.PackStart(new ThemedLabel
																 {
																	 Text = $"{item.Count}{Unscramble("ýî", "p\u001A÷E")}{item.Description}",
																	 MarginLeft = 20,
																 });
															 }
														 }
													 }
													 else
													 {
														 _statusLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u000Fã~8â\u009D"), 0, false);
													 }
													 return;
												 }, TaskScheduler.FromCurrentSynchronizationContext());

			}

			foreach (var pair in _brainLabels)
			{
					// FindAccount runs for every row, including local ones whose display name is
					// not used, so each brain's account must be known.
					var account = FindAccount(pair.Key.AccountId);

					pair.Value.Text = pair.Key.Title + Unscramble("\"", "Ý\u0096\u0011|¿^") + pair.Key.Detail + Unscramble("%$", "3û@\u0095>1ë\u0018´") + pair.Key.Status + Unscramble("7", "");

					if (pair.Key.AccountId != Account.LocalAccountId)
					{
							pair.Value.Text = pair.Value.Text + Unscramble("¯»½", "kÔZôÊ") + account.DisplayName;
					}
			}

		}

		private void LogSyncInfoUnavailable()
		{
			Logger.Warning(LogText.Format(Unscramble(";\0\u0016æîâð¼ÇÃÐÔÐ¡í½¨Â\u0087\u009F\u0083Þo`dwGDUYJ (}", "")));
		}

		/// <summary>
		/// The popup is disposed before the brain is forgotten, so it is not left listing that
		/// brain.
		/// </summary>
		private void OnForgetBrain(BrainInfo brain)
		{
			Dispose();

			ClientState.Brains.ForgetBrain(brain);
		}

		/// <summary>
		/// Disposes the popup first. A local brain becomes LastBrainId and is switched to if a
		/// brain is already active, or opened otherwise. The canvas is then redrawn.
		/// </summary>
		private void OnBrainSelected(BrainInfo brain)
		{
			Dispose();

			if (brain.IsLocal)
			{
				ClientState.LastBrainId = brain.Id;

				if (_brainController.ActiveBrain != null)
				{
					_brainController.SwitchBrain(brain.Id);
				}
				else
				{
					_brainController.OpenBrain(brain.Id, false);
				}

				_canvas.QueueDraw();
			}
			else
			{
				// Has to be local...
				var downloadDialog = new DownloadBrainDialog(FindAccount(brain.AccountId), brain.Name);

				// The modal download dialog blocks until it is closed. A non-empty
				// DownloadedBrainId means a download finished and a brain should be shown.
				downloadDialog.Run(DesktopApp.MainWindow);

			    if (downloadDialog.DownloadedBrainId != Guid.Empty)
				{
					ClientState.LastBrainId = downloadDialog.DownloadedBrainId;

					if (_brainController.ActiveBrain != null)
					{
						_brainController.SwitchBrain(downloadDialog.DownloadedBrainId);
					}
					else
					{
						_brainController.OpenBrain(brain.Id, false);
					}

					_canvas.QueueDraw();
				}
			}

			return;
		}

		/// <summary>
		/// Reverses a per-character XOR. The first four key characters are summed into a char seed,
		/// and character i is XORed with (seed + 7 * i) % 255. For example, with a seed of 100 the
		/// character at index 2 is XORed with 114. Because XOR undoes itself, applying the same
		/// call twice returns the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var num = (char) (key[0] + key[1] + key[2] + key[3]);

			var chars = text.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((num + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
