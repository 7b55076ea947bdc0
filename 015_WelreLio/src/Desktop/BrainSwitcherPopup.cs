/*
 * Builds an undecorated popup that shows details of one brain and lists the other brains the user
 * can switch to, split into local and remote sections, followed by one row per account for
 * creating a new brain. The constructor builds the whole widget tree from BrainApp.BrainManager
 * data, and CreateBrainRow builds each list row while recording its name label in brainLabels. Row
 * clicks go to OpenBrain or RemoveBrain, and both dispose the popup before they act. Refresh later
 * rewrites label texts and fetches the current brain's sync status on a worker task, then applies
 * the result on the caller's synchronization context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Common;
using WelreLio.Controls;
using WelreLio.UI;

namespace WelreLio.Desktop
{
    public sealed class BrainSwitcherPopup : PopupWindow
    {
        /// <summary>
        /// Width and height of the remove icon. It is also subtracted when sizing the name label,
        /// so the button still fits in the row.
        /// </summary>
        private const int RemoveButtonSize = 25;
        /// <summary>
        /// Fixed popup width. It is passed to CreateBrainRow as the row width for both brain lists.
        /// </summary>
        private const int PopupWidth = 350;

        /// <summary>
        /// Taken from the current workspace tab with an `as` cast. OpenBrain uses it to switch to
        /// or open a brain, and the brain lists use its CurrentBrainId to leave that brain out.
        /// </summary>
        private BrainMainWindow mainWindow;
        private Guid currentBrainId;
        /// <summary>
        /// Null when brainId is NoBrainId or when no brain with that id is found. Every block that
        /// shows details of the current brain checks for this.
        /// </summary>
        private WelreLio.Core.Model.BrainInfo currentBrain;
        private Label titleLabel;
        private Label brainNameLabel;
        private Label lastSyncLabel;
        private Label syncStatusLabel;
        /// <summary>
        /// Maps each listed brain to its name label, so Refresh can rewrite the texts without
        /// rebuilding the rows.
        /// </summary>
        private Dictionary<WelreLio.Core.Model.BrainInfo, Label> brainLabels;
        private BrainCanvas canvas;
        /// <summary>
        /// Created only when a current brain is shown. Refresh appends sync detail labels to it.
        /// </summary>
        private VBox infoBox;
        private VBox contentBox;

        public BrainSwitcherPopup(BrainCanvas ownerCanvas, Guid brainId)
            : base(ownerCanvas)
        {
            canvas = ownerCanvas;
            // The popup has no window frame, cannot be resized and stays out of the taskbar. Its
            // width is fixed at PopupWidth.
            base.Decorated = false;
            base.Resizable = false;
            base.ShowInTaskbar = false;
            base.Padding = 0.0;
            base.Width = PopupWidth;
            currentBrainId = brainId;
            currentBrain = FindBrain(brainId);
            mainWindow = DesktopApp.MainWindow.Workspace.CurrentTab.View as BrainMainWindow;
            contentBox = new VBox
            {
                Margin = 1,
                BackgroundColor = Theme.PopupBorderColor
            };
            // One alignment shared by the info labels and the share button placement. Because it
            // is Start here, the check before packing the share button takes its PackStart branch.
            Alignment textAlignment = Alignment.Start;
            titleLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "î\u0083\u0001_ÈÛ7bË"), 0, false))
            {
                TextAlignment = Alignment.Center,
                Margin = 5
            };
            titleLabel.Font = titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            VBox vBox = new VBox
            {
                BackgroundColor = Theme.HeaderBackgroundColor,
                Margin = 0,
                Spacing = 0.0
            };
            vBox.PackStart(titleLabel, true, true);
            brainNameLabel = new ThemedLabel
            {
                TextAlignment = Alignment.Center,
                MarginBottom = 5.0
            };
            // The brain name line appears only when a real brain was requested and found. The
            // title's bottom margin is then removed so the two lines sit close together.
            if (brainId != WelreLio.Core.Model.BrainInfo.NoBrainId && currentBrain != null)
            {
                brainNameLabel.Text = currentBrain.Name;
                titleLabel.MarginBottom = 0.0;
                vBox.PackStart(brainNameLabel, true, true);
            }
            VBox vBox2 = new VBox
            {
                BackgroundColor = Theme.PopupBackgroundColor
            };
            vBox2.PackStart(vBox, true, true);
            contentBox.PackStart(vBox2);
            // The account, properties link and share button are added only when the current brain
            // was found, because FindAccount needs currentBrain.AccountId.
            if (brainId != WelreLio.Core.Model.BrainInfo.NoBrainId && currentBrain != null)
            {
                infoBox = new VBox
                {
                    Spacing = 2,
                    MarginRight = 5
                };
                lastSyncLabel = new ThemedLabel
                {
                    TextAlignment = textAlignment,
                    MarginLeft = 5
                };
                infoBox.PackStart(lastSyncLabel);
                syncStatusLabel = new ThemedLabel
                {
                    TextAlignment = textAlignment,
                    MarginLeft = 5
                };
                infoBox.PackStart(syncStatusLabel);
                // FindAccount uses First, so it throws if the brain's account is not among
                // BrainManager.GetAccounts().
                WelreLio.Core.Model.Account brainAccount = FindAccount(currentBrain.AccountId);
                Label accountLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÖðÁËÁÒ\u0092\u0082©²·ª\u0088\u0099Ú¨fxg}m", "ñªl\u0089\u001A"), new string[] { brainAccount.DisplayName, brainAccount.Email }))
                {
                    TextAlignment = textAlignment,
                    MarginLeft = 5
                };
                infoBox.PackStart(accountLabel);
                contentBox.PackStart(infoBox);
                LinkLabel link = new LinkLabel
                {
                    Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u00A0Cú\u0017I"), 0, false),
                    MarginLeft = 5
                };
                // Dismisses the popup before running the properties dialog for brainId against the
                // main window.
                link.NavigateToUrl += delegate
                {
                    Dismiss(false);
                    BrainPropertiesDialog propertiesDialog = new BrainPropertiesDialog(brainId);
                    propertiesDialog.Run(DesktopApp.MainWindow);
                };
                contentBox.PackStart(link);
                var buttonBox = new Xwt.HBox
                {
                    Spacing = 0
                };
                Button shareButton = new ThemedButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\t\nã±Ï)\u0005èî-\u0090¨qv\u00168Ê"), 0, false))
                {
                    MarginRight = ShareButtonMarginRight
                };
                shareButton.MarginLeft = 5.0;
                shareButton.Clicked += delegate
                {
                    BrainApp.ShareBrain(currentBrain, false);
                };
                if (textAlignment == Alignment.End)
                    buttonBox.PackEnd(shareButton);
                else
                    buttonBox.PackStart(shareButton);
                contentBox.PackStart(buttonBox);
            }
            // Excludes the brain that the main window currently shows, which may differ from the
            // brainId passed in. The rest are split by IsLocal into two lists.
            List<WelreLio.Core.Model.BrainInfo> otherBrains = (from brain in BrainApp.BrainManager.Brains
                                                              where brain.Id != mainWindow.CurrentBrainId
                                                              select brain).ToList();
            List<WelreLio.Core.Model.BrainInfo> localBrains = (from brain in otherBrains
                                                              where brain.IsLocal
                                                              select brain).ToList();
            List<WelreLio.Core.Model.BrainInfo> remoteBrains = (from brain in otherBrains
                                                               where !brain.IsLocal
                                                               select brain).ToList();
            // List.Sort without a comparer relies on BrainInfo's default ordering.
            localBrains.Sort();
            remoteBrains.Sort();
            brainLabels = new Dictionary<WelreLio.Core.Model.BrainInfo, Label>();
            // The local section and its header are added only when at least one local brain
            // exists.
            if (localBrains.Count > 0)
            {
                Widget widget = CreateSectionHeader(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(")\u001D\u001Aîæ÷¹ßÆÏÜÏ¯¼á\u0097¨\u0090\u0083\u0097\u0097ualwiAOsZ#(;;(\u0010", "ºç`j`"), 0, false));
                contentBox.PackStart(widget);
                VBox vBox3 = new VBox
                {
                    MarginLeft = 5.0,
                    MarginBottom = 5.0
                };
                contentBox.PackStart(vBox3);
                foreach (WelreLio.Core.Model.BrainInfo item in localBrains)
                {
                    Widget widget2 = CreateBrainRow(item, PopupWidth, LayoutConstants.BrainIconSize, brainLabels, OpenBrain, RemoveBrain);
                    vBox3.PackStart(widget2);
                }
            }
            // The remote section is always added, even with no remote brains, because it also
            // holds the create-brain rows for each account.
            Widget widget3 = CreateSectionHeader(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "%åM\u000Cá"), 0, false));
            contentBox.PackStart(widget3);
            VBox vBox4 = new VBox
            {
                MarginLeft = 5.0,
                MarginBottom = 5.0
            };
            contentBox.PackStart(vBox4);
            foreach (WelreLio.Core.Model.BrainInfo item2 in remoteBrains)
            {
                Widget widget4 = CreateBrainRow(item2, PopupWidth, LayoutConstants.BrainIconSize, brainLabels, OpenBrain, RemoveBrain);
                vBox4.PackStart(widget4);
            }
            // A single image instance is loaded once and shared by every account's add button.
            Image addImage = ImageLoader.Load(Unscramble("\u008C·\u0083¯\u0086\u009Ajd?\\zUF@T2g\u0019:?\u0002\t\0TÀìë×þÇÄÇ×´é¾»»", ""), true);
            // Each account gets a row whose button and label both dispose the popup and start
            // brain creation for that account.
            foreach (WelreLio.Core.Model.Account account in BrainApp.BrainManager.GetAccounts())
            {
                HBox hBox = new HBox();
                hBox.HeightRequest = LayoutConstants.BrainIconSize;
                var addButton = new ImageButton(addImage, ButtonStyle.AlwaysBorderless);
                addButton.Activated += delegate
                {
                    Dispose();
                    DesktopApp.CreateBrain(account);
                };
                // Centres the image in an icon-sized column. For example, an icon size of 32 with
                // an image 16 wide gives 8 on each side.
                addButton.MarginLeft = (addButton.MarginRight = (LayoutConstants.BrainIconSize - addImage.Width) * 0.5);
                hBox.PackStart(addButton);
                Label accountLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("êÜÝ¯¥¶ö\u009E\u0085\u008E\u009B\u008Em~?TpADZo-", "ðÇ«J\u001AdÁÀÅwò"), 0, false) + Unscramble("º", "") + account.DisplayName);
                hBox.PackStart(accountLabel);
                accountLabel.ButtonPressed += delegate (object sender, ButtonEventArgs e)
                {
                    // Marks the press as handled so it does not propagate further before the popup
                    // is disposed.
                    e.Handled = true;
                    Dispose();
                    DesktopApp.CreateBrain(account);
                };
                // For the offline account, while offline use is restricted, the add button and
                // label are made insensitive and the label is greyed, so neither can start
                // creation.
                if (((WelreLio.Core.Model.AccountBase)account).Id == WelreLio.Core.Model.Account.OfflineAccountId && WelreLio.Core.Model.Account.IsOfflineRestricted)
                {
                    addButton.Sensitive = false;
                    accountLabel.Sensitive = false;
                    accountLabel.TextColor = Theme.DisabledTextColor;
                }
                vBox4.PackStart(hBox);
            }
            var vBox5 = new VBox
            {
                BackgroundColor = Theme.PopupBackgroundColor
            };
            vBox5.PackStart(contentBox);
            base.Content = vBox5;
        }

        /// <summary>
        /// Wraps a centred label in a header-coloured strip. The 1-pixel top and bottom margins let
        /// the outer popup background show as thin separators.
        /// </summary>
        private Widget CreateSectionHeader(string text)
        {
            HBox hBox = new HBox
            {
                BackgroundColor = Theme.HeaderBackgroundColor,
                MarginTop = 1,
                MarginBottom = 1,
                MarginRight = 0
            };
            hBox.PackStart(new ThemedLabel(text)
            {
                TextAlignment = Alignment.Center,
                Margin = 5
            }, true, true);
            VBox vBox = new VBox
            {
                BackgroundColor = Theme.PopupBackgroundColor
            };
            vBox.PackStart(hBox, true, true);
            return vBox;
        }

        /// <summary>
        /// Builds one clickable row: a round brain icon, a name label that is cut off at the end,
        /// and, for remote brains only, a remove button. Releasing the mouse on the row calls
        /// openAction, and the remove button calls removeAction.
        /// </summary>
        public static Widget CreateBrainRow(WelreLio.Core.Model.BrainInfo brain, int rowWidth, int iconSize, Dictionary<WelreLio.Core.Model.BrainInfo, Label> labels, Action<WelreLio.Core.Model.BrainInfo> openAction, Action<WelreLio.Core.Model.BrainInfo> removeAction)
        {
            HBox row = new HBox
            {
                Spacing = 5.0
            };
            row.ButtonReleased += delegate
            {
                openAction(brain);
            };
            row.PackStart(new RoundedImageView(BrainApp.IconCache.GetBrainIcon(brain.Id, iconSize, null), iconSize * 0.5));
            Label nameLabel = new ThemedLabel(brain.Name)
            {
                Ellipsize = EllipsizeMode.End,
                WidthRequest = rowWidth - (iconSize + RemoveButtonSize + 20.0)
            };
            // When owner details are present, the brain name is replaced by the owner's name and
            // email. The account display name is appended unless the brain belongs to the offline
            // account.
            if (brain.OwnerEmail != null)
            {
                WelreLio.Core.Model.Account brainAccount = FindAccount(brain.AccountId);
                nameLabel.Text = brain.OwnerFirstName + Unscramble("\u001D", "") + brain.OwnerLastName + Unscramble("ïþ", "Í²É\u0085\u001Ero=P") + brain.OwnerEmail + Unscramble("l", "T\r\u008AY÷aq4\n\u0011í");
                if (brain.AccountId != WelreLio.Core.Model.Account.OfflineAccountId)
                {
                    nameLabel.Text = nameLabel.Text + Unscramble("\u0006\0\u0014", "") + brainAccount.DisplayName;
                }
            }
            // A null dictionary is allowed and skips registration. Dictionary.Add throws if the
            // same brain is added twice.
            labels?.Add(brain, nameLabel);
            row.PackStart(nameLabel);
            // The remove button appears only for remote brains that GetLinkedBrains reports as
            // having no linked brains.
            if (!brain.IsLocal && BrainApp.BrainManager.GetLinkedBrains(brain.Id, false, true, false).Count == 0)
            {
                var removeButton = new ImageButton(ImageLoader.Load(Unscramble("¨lnPkAN@\u001Bx&9:,0\u0016C=\u0016ãîõä°÷ÉÞÕ·\u00AD\u008Eµ¾\u008B\u009E\u009C\u008D/xaq", "Á¸['NEWµô"), true).WithSize(25.0), ButtonStyle.AlwaysBorderless);
                removeButton.Activated += delegate
                {
                    removeAction(brain);
                };
                row.PackEnd(removeButton);
            }
            return row;
        }

        /// <summary>
        /// Throws InvalidOperationException when no account has the given id, because First does
        /// not return a default.
        /// </summary>
        private static WelreLio.Core.Model.Account FindAccount(Guid accountId) => BrainApp.BrainManager.GetAccounts().First(account => ((WelreLio.Core.Model.AccountBase)account).Id == accountId);

        /// <summary>
        /// Returns null for NoBrainId without searching. If no brain matches, it logs a warning and
        /// returns null. SingleOrDefault throws if more than one brain has the id.
        /// </summary>
        private WelreLio.Core.Model.BrainInfo FindBrain(Guid brainId)
        {
            if (brainId == WelreLio.Core.Model.BrainInfo.NoBrainId)
            {
                return null;
            }
            WelreLio.Core.Model.BrainInfo brain = BrainApp.BrainManager.Brains.SingleOrDefault(b => b.Id == brainId);
            if (brain == null)
            {
                Log.Warn(WelreLio.Sys.Logging.StringUtil.SafeFormat(Unscramble("", "0Äa\u0080\u008C!¾"), brainId));
            }
            return brain;
        }

        /// <summary>
        /// The popup is disposed before removal, so the list is not shown again with the removed
        /// brain in it.
        /// </summary>
        private void RemoveBrain(WelreLio.Core.Model.BrainInfo brain)
        {
            Dispose();
            BrainApp.BrainManager.RemoveBrain(brain);
        }

        /// <summary>
        /// A local brain is opened directly. A remote brain goes through the download dialog first.
        /// In both cases LastBrainId is recorded, the main window switches if a brain is already
        /// open and opens one otherwise, and the canvas is redrawn.
        /// </summary>
        private void OpenBrain(WelreLio.Core.Model.BrainInfo brain)
        {
            Dispose();
            if (brain.IsLocal)
            {
                BrainApp.LastBrainId = brain.Id;
                if (mainWindow.CurrentBrain != null)
                {
                    mainWindow.SwitchToBrain(brain.Id);
                }
                else
                {
                    mainWindow.OpenBrain(brain.Id, false);
                }
                canvas.QueueDraw();
                return;
            }
            DownloadBrainDialog downloadDialog = new DownloadBrainDialog(FindAccount(brain.AccountId), brain.Name);
            downloadDialog.Run(DesktopApp.MainWindow);
            // An empty Guid means nothing was downloaded, so nothing is opened and no redraw is
            // queued.
            if (downloadDialog.DownloadedBrainId != System.Guid.Empty)
            {
                BrainApp.LastBrainId = downloadDialog.DownloadedBrainId;
                if (mainWindow.CurrentBrain != null)
                {
                    mainWindow.SwitchToBrain(downloadDialog.DownloadedBrainId);
                }
                else
                {
                    mainWindow.OpenBrain(brain.Id, false);
                }
                canvas.QueueDraw();
            }
        }

        /// <summary>
        /// Must be called on a thread with a UI synchronization context, because the continuation
        /// is scheduled with FromCurrentSynchronizationContext and changes labels.
        /// </summary>
        public void Refresh()
        {
            if (currentBrainId != WelreLio.Core.Model.BrainInfo.NoBrainId && currentBrain != null)
            {
                // Shows a placeholder sync status right away, then fetches the real status on a
                // worker task.
                titleLabel.Text = currentBrain.OwnerFirstName + Unscramble("¬", "Cs\tÌjX\t\u0085\u0005\u0006D\u000C)") + currentBrain.OwnerLastName + Unscramble("l{", "\u0001®n.P\u008EÄ¤\u008Fê9©S\\") + currentBrain.OwnerEmail + Unscramble("ô", "\u008E³GöM\u009E§Í");
                brainNameLabel.Text = currentBrain.Name;
                syncStatusLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "É\u0080\u0011ökhFyN\u0081%ÄÃ"), 0, false);
                Task.Run(() => BrainApp.BrainManager.GetBrainClient(currentBrainId).GetSyncStatus().Data).ContinueWith(delegate (Task<WelreLio.Common.ServiceModels.BrainSyncStatus> statusTask)
                {
                    // A failed fetch is only logged, and the placeholder status text stays.
                    if (statusTask.IsFaulted)
                    {
                        Log.Error(WelreLio.Sys.Logging.StringUtil.SafeFormat(statusTask.Exception.ToString()));
                    }
                    else
                    {
                        WelreLio.Common.ServiceModels.BrainSyncStatus result = statusTask.Result;
                        if (result != null)
                        {
                            lastSyncLabel.Text = result.LastSync;
                            syncStatusLabel.Text = result.Status;
                            // Adds a heading label, then one indented label per detail entry,
                            // built from its key and value.
                            if (result.Details.Count > 0)
                            {
                                infoBox.PackStart(new ThemedLabel
                                {
                                    Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false) + Unscramble("h", ""),
                                    MarginLeft = 5
                                });
                                foreach (var detail in result.Details)
                                {
                                    infoBox.PackStart(new ThemedLabel
                                    {
                                        Text = $"{detail.Key}"
                                        + Unscramble("n{", "\u001Fl!§:")
                                        + detail.Value,
                                        MarginLeft = 20
                                    });
                                }
                            }
                        }
                        else
                        {
                            // A null status result replaces the placeholder with a different
                            // localized message.
                            syncStatusLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ËÿüÈÄÕ\u0097\u0081¤\u00ADº©\u008D\u009Eß»orbqRL^rWQ((7/6\u0006#\u0012\u000Cóéá", "/~\u001DÄ_¶ð¿Ã×\u000E"), 0, false);
                        }
                    }

                    return;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            // Rewrites every registered row label from the owner fields, whether or not OwnerEmail
            // is set. The account display name is appended unless the brain belongs to the offline
            // account.
            foreach (var ctrl in brainLabels)
            {
                var account = FindAccount(ctrl.Key.AccountId);
                ctrl.Value.Text = ctrl.Key.OwnerFirstName + Unscramble("â", "\u0098ë|ÁhÜÒ") + ctrl.Key.OwnerLastName + Unscramble("èç", "§|b") + ctrl.Key.OwnerEmail + Unscramble("z", "gHK=k");
                if (ctrl.Key.AccountId != WelreLio.Core.Model.Account.OfflineAccountId)
                {
                    ctrl.Value.Text += Unscramble("\u0014\u0016b", "îª¿Úþ\u0098ZL") + account.DisplayName;
                }
            }
        }

        /// <summary>
        /// XORs each character with (s + 7i) mod 255, where s is the sum of the key's first four
        /// characters and i is the character's position. For example, if s is 10, positions 0, 1
        /// and 2 use 10, 17 and 24. The key needs at least four characters.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((a + i * 7) % 255));
            }
            return new string(chars);
        }

        private void LogUnavailable()
        {
            Log.Warn(WelreLio.Sys.Logging.StringUtil.SafeFormat(Unscramble("", ",\u0081·ý£õàÑ")));
        }

        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ãµ\u0098`edvkbDUW-.", "qp\n\u0091Üë"));
        /// <summary>
        /// The share button gets no right margin on Mac and 5 on other platforms.
        /// </summary>
        private static readonly double ShareButtonMarginRight = WelreLio.Common.Platform.IsMac ? 0.0 : 5.0;
    }
}
