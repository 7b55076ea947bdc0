/*
 * Hosts one brain tab's content in a single Xwt content slot, switching between a welcome list, a
 * new-brain page and a full brain view. OpenBrainById shows the welcome list and sends a picked
 * brain to the open commands. OpenBrain builds a BrainView, links its view model's tab-name and
 * status callbacks back to this host, and may start an upgrade behind a modal progress window.
 * OpenNewBrain shows the new-brain page. Tab title and status changes go to the parent through
 * Application.Invoke, and the casts require that parent to be a BrainTabPage.
 */
using System;
using Xwt;
using WelreLio.Models;

namespace WelreLio.Views
{
    /// <summary>
    /// 负责协调 欢迎界面 和 大脑 两种Widget的显示——一次显示一个
    /// </summary>
    public class BrainHostWidget : Widget
    {
        /// <summary>
        /// 大脑视图
        /// </summary>
        public BrainView BrainPanel
        {
            get;
            private set;
        }

        /// <summary>
        /// 欢迎界面
        /// </summary>
        public WelcomeView WelcomePanel
        {
            get;
            private set;
        }

        /// <summary>
        /// 新建大脑页面
        /// </summary>
        public NewBrainView NewBrainPanel
        {
            get;
            private set;
        }

        /// <summary>
        /// 大脑是否已加载
        /// </summary>
        public bool IsBrainLoaded
        {
            get;
            private set;
        }

        /// <summary>
        /// Id of the brain this host targets. OpenBrain passes it to BrainView and uses it for the
        /// read-only check, separately from the BrainInfo argument. Only the constructor,
        /// ChangeBrainId, OpenBrainById and OpenNewBrain change it.
        /// </summary>
        public Guid BrainId
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否显示欢迎界面
        /// </summary>
        bool isShowingWelcome = true;

        /// <summary>
        /// 初始化一个新的 <see cref="BrainHostWidget"/> 类的实例。
        /// </summary>
        public BrainHostWidget(Guid brainId, bool openBrain, bool refresh = false)
        {
            BrainId = brainId;
            BackgroundColor = AppColors.Background;
            // When openBrain is false, the host stays empty until OpenBrainById, OpenBrain or
            // OpenNewBrain is called.
            if (openBrain)
            {
                OpenBrainById(brainId, refresh);
            }
        }

        /// <summary>
        /// 清空现有的所有内容
        /// </summary>
        void ClearContent()
        {
            if (Content != null)
            {
                // Content is detached before Dispose, so the widget never keeps a disposed child
                // as its content.
                var oldContent = Content;
                Content = null;
                oldContent.Dispose();
            }
        }

        /// <summary>
        /// 更新原来打开的某一个大脑
        /// </summary>
        public void ReloadBrain(BrainInfo brain)
        {
            ClearContent();
            // Dropping the welcome panel means a later OpenBrainById builds a new one, with a new
            // BrainSelected handler, instead of reusing this one.
            WelcomePanel = null;
            OpenBrain(brain, null);
            UpdateTitle();
            UpdateTabStatus(brain.Status);
            // Commands are refreshed for the owning window; the 'as' cast gives null if the parent
            // window is not a MainWindow.
            CommandManager.UpdateCommands(ParentWindow as MainWindow);
        }

        /// <summary>
        /// 改变该窗口的 brainId 以重用该窗口
        /// </summary>
        public void ChangeBrainId(Guid brainId)
        {
            // The id can only be changed while no brain view is loaded; with one loaded, the call
            // does nothing. Otherwise the welcome list is reloaded for the new id.
            if (BrainPanel != null)
            {
                return;
            }
            BrainId = brainId;
            MainWindow.SetCurrentBrainId(BrainId);
            WelcomePanel.Refresh(true);
        }

        /// <summary>
        /// 要打开一个指定的 Brain
        /// </summary>
        public void OpenBrainById(Guid brainId, bool refresh = false)
        {
            // Marks the host as showing the welcome list, so IsBrainPanelValid turns false.
            isShowingWelcome = true;
            BrainId = brainId;
            MainWindow.SetCurrentBrainId(BrainId);
            // 先清空现有的所有内容
            ClearContent();

            // 因为是打开指定的 Brain，所以要确定一次显示一个 Content
            if (WelcomePanel == null)
            {
                // The welcome panel and its handler are created once and kept, so later calls only
                // refresh the existing panel.
                WelcomePanel = new WelcomeView(this);
                WelcomePanel.BrainSelected = (BrainInfo selectedBrain) =>
                {
                    // 如果是在 公开大脑 就显示登录，否则直接定位
                    if (selectedBrain.Status == BrainStatus.NotAvailable && App.Brains.IsPublicBrain(selectedBrain))
                    {
                        // A public brain whose status is NotAvailable only produces a message, and
                        // nothing is opened.
                        App.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "F\u0085ÉD"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("RC^GZ%,~\u0015,\u0004\u0005\u001D3òÊêÿóÃù×Í²®«£¹\u0087", "VPÆ±]\\Ó\u00106â]\u0088T("), 1, false));
                        return;
                    }
                    // TargetBrain is set only while the command runs and is reset afterwards.
                    // Holding Command on macOS, or Control elsewhere, opens the brain in a new tab
                    // instead.
                    CommandContext.TargetBrain = selectedBrain;
                    if (Keyboard.CurrentModifiers.HasFlag(WelreLio.Common.PlatformInfo.IsMac ? ModifierKeys.Command : ModifierKeys.Control))
                    {
                        CommandManager.Get<BrainCommands.OpenInNewTab>().Execute(new CommandArgs(CommandSource.Welcome));
                    }
                    else
                    {
                        CommandManager.Get<BrainCommands.OpenBrain>().Execute(new CommandArgs(CommandSource.Welcome));
                    }
                    CommandContext.TargetBrain = null;
                };
            }

            WelcomePanel.Refresh(refresh);
            Content = WelcomePanel;
            // Set to true even though only the welcome list is shown; this class never sets it
            // back to false.
            IsBrainLoaded = true;
            // ClearContent has already detached and disposed the old content. ClearBrain then
            // unloads any previous brain or new-brain panel and drops those references.
            ClearBrain();

            // The tab title is set through Application.Invoke.
            Application.Invoke(delegate
            {
                ((BrainTabPage)Parent).Tab.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u008A\u0090{=©Ü<-G"), 0, false);
            }, true);
            // 设置Tab栏脑状态为 ”大脑打开完成“
            UpdateTabStatus(BrainStatus.Opened);
        }

        /// <summary>
        /// 刷新当前视图的布局
        /// </summary>
        public void RefreshLayout()
        {
            // The brain view's layout takes priority; the welcome layout is updated only when no
            // brain view exists.
            if (BrainPanel != null)
            {
                BrainPanel.MainCanvas.UpdateLayout();
            }
            else if (WelcomePanel != null)
            {
                WelcomePanel.MainCanvas.UpdateLayout();
            }
        }

        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where seed is the sum of the key's first
        /// four characters. For example, key codes 10, 20, 30 and 40 give seed 100, so index 2 is
        /// XORed with 114. The key needs at least four characters, and applying the call twice with
        /// the same key returns the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// 要打开一个新创建的大脑
        /// </summary>
        public void OpenNewBrain(Guid brainId)
        {
            // Clearing the welcome flag makes IsBrainPanelValid true. The new-brain page is
            // assigned to Content directly, without going through ClearContent.
            isShowingWelcome = false;

            BrainId = brainId;

            NewBrainPanel = new NewBrainView(brainId);
            Content = NewBrainPanel;
            IsBrainLoaded = true;
        }

        /// <summary>
        /// 要打开一个大脑，可能是新建，也可能是已经存在的大脑
        /// </summary>
        public void OpenBrain(BrainInfo brain, WelreLio.Models.BrainLaunch.Options options = null)
        {
            isShowingWelcome = false;

            BrainSkin.Layout skin;
            // With no size yet, the skin is Auto. Otherwise it is horizontal when width*0.8
            // exceeds height: 1000x700 gives 800 > 700, so Horizontal, while 800x700 gives 640, so
            // Vertical.
            if (Size.Width == 0 || (Size.Height == 0))
                skin = BrainSkin.Layout.Auto;
            else
                skin = Size.Width * 0.8 > Size.Height ? BrainSkin.Layout.Horizontal : BrainSkin.Layout.Vertical;

            // Counted before the new view exists, so it reflects tabs already open for this brain.
            // It blocks the Shift-triggered progress window when such tabs exist.
            var hasOpenTabs = MainWindow.GetBrainTabs(brain.Id).Count > 0;
            BrainPanel = new BrainView(brain, BrainId, options, skin);
            // These delegates let the view model rename this tab and change its status; both
            // handlers apply their changes through Application.Invoke.
            BrainPanel.ViewModel.UpdateTabName = new WelreLio.Models.BrainViewModel.UpdateTabNameHandler(UpdateTabName);
            BrainPanel.ViewModel.UpdateTabBrainStatus = new WelreLio.Models.BrainViewModel.UpdateTabBrainStatusHandler(UpdateTabStatus);

            // The view is set as Content before Load runs.
            Content = BrainPanel;
            BrainPanel.Load();

            if (App.Services.Get<WelreLio.Models.IReadOnlyBrainService>().IsReadOnly(BrainId))
            {
                BrainPanel.IsReadOnly = true;
            }
            IsBrainLoaded = true;

            // 如果大脑需要升级 或 按住Shift打开的，显示进度窗口
            if (BrainPanel.ViewModel.NeedsUpgrade() || (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) && !hasOpenTabs))
            {
                // After a 100 ms delay, the upgrade runs in Task.Run while the progress window is
                // shown modally. The task is passed to EnableExceptionLogging.
                Scheduler.Delay(100, delegate
                {
                    var progressWindow = new ProgressWindow();
                    progressWindow.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("J|}OEV\u0016}3>-u$\0\u0002\u0004\nÐÿöÊÓÍß×Ï¥¿»¶\u008E", "*üT\u0092ßI"), 0, false);
                    var label = new WrappedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "£\u0010~¨\u00121î"), 0, false))
                    { Margin = 10, Wrap = WrapMode.Word, WidthRequest = 300, TextAlignment = Alignment.Center };
                    progressWindow.Content = label;
                    WelreLio.Diagnostics.TaskExtensions.EnableExceptionLogging(System.Threading.Tasks.Task.Run(delegate
                    {
                        // Each progress callback comes from the worker task and goes through
                        // Application.Invoke before it touches the window or the label.
                        BrainPanel.ViewModel.Upgrade(delegate(int progress, int total, string message)
                        {
                            Application.Invoke(delegate
                            {
                                // A progress value of -1 marks completion: closing is allowed,
                                // then the window is closed and disposed. Any other value rewrites
                                // the label from progress, total and the message.
                                if (progress == -1)
                                {
                                    progressWindow.AllowClose = true;

                                    progressWindow.Close();
                                    progressWindow.Dispose();
                                }
                                else
                                {
                                    label.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u007F+(<89K.\u0006\tø¦ßäòÃÙ×Ê³\u008E\u00A0³³", ""), new string[] { progress.ToString(DecodeString("G ", "Ã}YnS")), total.ToString(DecodeString("\n{", "Ð\u000F\u0092Ñ:SÊB")), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("I}zNFW\u0019|0?*t", "6\tÝï){E") + message, 0, false) });
                                }
                            }, true);
                        });
                    }));
                    progressWindow.ShowModal(MainWindow.Current);
                    return false;
                });
            }
        }

        /// <summary>
        /// 更新标题
        /// </summary>
        public void UpdateTitle()
        {
            // There is no title to build while the welcome list or the new-brain page is shown.
            if (BrainPanel == null)
            {
                return;
            }
            WelreLio.Models.BrainViewModel viewModel = BrainPanel.ViewModel;
            BrainTab tab = ((BrainTabPage)Parent).Tab;
            string title = viewModel.Info.Name;
            WelreLio.Common.ThoughtModel.Thought activeThought = viewModel.ActiveThought;
            // With ShowThoughtNameOnly set, only the active thought's name is shown. Otherwise the
            // brain name, a decoded separator and the thought name are joined.
            if (App.Settings.ShowThoughtNameOnly)
            {
                title = activeThought.Name;
            }
            else
            {
                title = title + DecodeString("\u001C?j", "+VØáìî") + activeThought.Name;
            }
            tab.Title = title;
        }

        /// <summary>
        /// 更新Tab名称
        /// </summary>
        void UpdateTabName(string name)
        {
            // The name is stored and the title rebuilt inside Application.Invoke; SaveTabs is
            // called after that call returns.
            Application.Invoke(delegate
            {
                BrainPanel.ViewModel.Info.Name = name;
                UpdateTitle();
            }, true);
            SessionManager.SaveTabs();
        }

        /// <summary>
        /// 更新Tab栏的大脑状态
        /// </summary>
        void UpdateTabStatus(WelreLio.Models.BrainStatus status)
        {
            Application.Invoke(delegate
            {
                ((BrainTabPage)Parent).Tab.Status = status;
            }, true);
        }

        /// <summary>
        /// 清空现有的大脑
        /// </summary>
        public void ClearBrain()
        {
            // Each panel is unloaded before its reference is cleared; either one, or both, may be
            // null.
            if (BrainPanel != null)
            {
                BrainPanel.Unload();
                BrainPanel = null;
            }
            if (NewBrainPanel != null)
            {
                NewBrainPanel.Unload();
                NewBrainPanel = null;
            }
        }

        /// <summary>
        /// 当前加载的大脑面板是否有效
        /// </summary>
        public bool IsBrainPanelValid
        {
            // True after OpenBrain or OpenNewBrain; false at construction and after OpenBrainById.
            get { return !isShowingWelcome; }
        }
    }
}
