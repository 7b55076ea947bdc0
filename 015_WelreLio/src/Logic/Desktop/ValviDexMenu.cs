/*
 * Runs a borderless popup window that lists chosen items for a toolbar item. The list is drawn by
 * a ValviDexMenuPresenter held inside a ValviDexModel, which paints the rounded background. The
 * constructor builds the presenter, hooks global menu actions and key presses, and sizes the
 * window; key presses go to the presenter while the window has focus. When a menu action touches
 * the page stack showing the toolbar thought in the active brain, the items are fetched again and
 * the presenter is rebuilt, or the window closes if nothing is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Toolbar;

namespace WelreLio.Logic.Desktop {

    public class ValviDexMenu : PopupWindow {

        private bool ShowIcons;
        private const int WideWidth = 500;
        private const int NarrowWidth = 300;
        private ValviDexModel Model;
        private IConfiguration Configuration;
        private ValviDexMenuPresenter ManModel;
        private ToolBarItem ToolBarItem;
        /// <summary>
        /// Caller's callback, invoked with the chosen item just before the window is disposed; the
        /// name OnSelection already belongs to the menu-action handler.
        /// </summary>
        private System.Action<IChosenItem> OnSelection2;
        private bool ShowArrows;
        /// <summary>
        /// Number of leading items dropped from each refreshed list.
        /// </summary>
        private int Offset;
        private ICacheManager CacheManager;
        /// <summary>
        /// Rows shown before a scroll view is used; tripled to 21 when arrows are shown.
        /// </summary>
        private int Count = 7;

        public ValviDexMenu(IConfiguration Configuration, ICacheManager CacheManager, ToolBarItem ToolBarItem, System.Action<IChosenItem> OnSelection, List<IChosenItem> Items, bool ShowIcons, bool ShowArrows, int Offset) : base(CacheManager) {

            this.Configuration = Configuration;
            this.CacheManager = CacheManager;
            this.ToolBarItem = ToolBarItem;
            this.ShowArrows = ShowArrows;
            this.Offset = Offset;
            this.OnSelection2 = OnSelection;

            EnableUserEvents(Items);

            // Unsubscribed on Disposed so the static event stops calling into a disposed window.
            PageStacks.MenuActionPerformed += this.OnSelection;
            this.Disposed += (sender, e) => {
                PageStacks.MenuActionPerformed -= this.OnSelection;
            };

            this.ShowIcons = ShowIcons;

            // Must run before Init, since Init sizes the window from Count.
            if (ShowArrows) {
                Count *= 3;
            }

            Init();

            // Removed on Hidden or Closed, whichever comes first; in C#, removing a handler that
            // is no longer attached does nothing.
            DesktopInput.KeyPressed += this.OnKeyPressed;
            this.Hidden += (sender, e) => {
                DesktopInput.KeyPressed -= this.OnKeyPressed;
            };
            this.Closed += (sender, e) => {
                DesktopInput.KeyPressed -= this.OnKeyPressed;
            };
        }

        protected void OnKeyPressed(object sender, DesktopKeyEventArgs evt) {
            // Keys are ignored unless this window has focus. When it has focus, every key is
            // marked handled, including keys that trigger nothing.
            if (!this.HasFocus) {
                return;
            }

            if (evt.KeyData.ConsoleKey == ConsoleKey.DownArrow || evt.KeyData.ConsoleKey == ConsoleKey.RightArrow) {
                ManModel.OnDownArrow();
            } else if (evt.KeyData.ConsoleKey == ConsoleKey.UpArrow || evt.KeyData.ConsoleKey == ConsoleKey.LeftArrow) {
                ManModel.OnUpArrow();
            } else if (evt.KeyData.ConsoleKey == ConsoleKey.Spacebar || evt.KeyData.ConsoleKey == ConsoleKey.Enter) {
                ManModel.OnSpace();
            }
            evt.Handled = true;
        }

        protected override float HasDesktopBg => 0;

        private void OnLostFocus() {
            Dispose();
        }

        private void DrawBackground(Xwt.Drawing.Context ctx, Xwt.Rectangle offsetBounds, Xwt.Rectangle backgroundBounds) {
            // Insetting by half a unit and shrinking by one keeps the rounded fill half a unit
            // inside each edge. A 300-wide area becomes 299 wide and starts at X + 0.5.
            backgroundBounds.X += 0.5;
            backgroundBounds.Y += 0.5;
            backgroundBounds.Width -= 1.0;
            backgroundBounds.Height -= 1.0;
            ctx.RoundRectangle(backgroundBounds, 5);
            ctx.SetColor(Skin.BackgroundColor);
            ctx.Fill();
        }

        private void OnSelection(object sender, MenuAction menuAction) {
            PageStack ps = menuAction.PageStack;
            // Only actions on a page stack that shows this toolbar thought and belongs to the
            // active brain cause a refresh.
            if (!ps.IsShowing(this.ToolBarItem.Thought) || ps.Brain != this.Configuration.ActiveBrain) {
                return;
            }
            List<IChosenItem> chosenItems = this.Configuration.GetChosenItems(this.ToolBarItem.Thought, this.ToolBarItem.Direction);
            chosenItems.RemoveRange(0, Offset);

            if (chosenItems.Count() == 0) {
                // Window work is run on the UI thread through Application.Invoke; with no items
                // left, the window closes and is disposed.
                Xwt.Application.Invoke(new Action(() => {
                    this.Close();
                    this.Dispose();
                }), true);
            } else {
                Xwt.Application.Invoke(new Action(() => {
                    // A fresh presenter replaces the old one, then the layout is recomputed from
                    // its item count.
                    EnableUserEvents(chosenItems);
                    ShowHideArrows();
                }), true);
            }
        }

        private void EnableUserEvents(List<IChosenItem> Items)
        {
            // Each call builds a new presenter and wires its close and select requests;
            // ShowHideArrows must follow to put the presenter into the window.
            this.ManModel = new ValviDexMenuPresenter(this.Configuration, true, this.ToolBarItem, Items, this.ShowIcons, true, false, null);
            this.ManModel.OnRequestPopUpClose += new System.EventHandler<Logic.IChosenItem>((sender2, i) => {
                this.OnSelection2(i);
                this.Dispose();
            });

            this.ManModel.OnRequestSelect += this.ManModelOnRequestSelect;
        }

        private void ManModelOnRequestSelect(object sender, IChosenItem i)
        {
            // Records the item as the desktop's SlowModel and calls TryToForceMouseOver with no
            // target before the window goes away.
            this.CacheManager.Desktop.SlowModel = i;
            DesktopInput.TryToForceMouseOver(null, false);
            // Unless the UT flag is set, disposal is deferred through UiTimer.Run with WideWidth
            // (500) as its first argument, and the callback returns false after disposing. With UT
            // set, this path leaves the window open.
            if (!MockXwtPlatform.UT)
            {
                UiTimer.Run(WideWidth, new Func<bool>(() => {
                    this.Dispose();
                    return false;
                }));
            }
        }

        /// <summary>
        /// Reads from the current presenter, so it reflects the latest refresh.
        /// </summary>
        public List<ICachedThought> Thoughts {
            get {
                return ManModel.Thoughts;
            }
        }

        private void ShowHideArrows() {
            // Height fits up to Count rows. With FullHeight 30, Count 7 and 10 items, the height
            // is 30 * 7 = 210, and because 10 > 7 the presenter is wrapped in a vertically
            // scrolling view.
            Width = (ShowIcons ? WideWidth : NarrowWidth);
            Height = ManModel.FullHeight * Math.Min(ManModel.NbItems, Count);
            Padding = 0.0;
            if (ManModel.NbItems > Count) {
                Xwt.ScrollView scrollView = new MyFocusCatchingScrollView() { HorizontalScrollPolicy = Xwt.ScrollPolicy.Never, VerticalScrollPolicy = Xwt.ScrollPolicy.Automatic, Content = ManModel, BorderVisible = false };
                Model.Content = scrollView;
            } else {
                Model.Content = ManModel;
            }
        }

        private void Init() {
            // Removes window chrome and the taskbar entry, gives DrawBackground to the model as
            // its painter, and lays out the presenter. EnableUserEvents must already have run,
            // because ShowHideArrows reads ManModel.
            GenericBrain.Xwt.WindowButtonsController.HideMinMax(this);
            GenericBrain.Xwt.WindowButtonsController.SuppressTaskbarIcon(this);
            this.ShowInTaskbar = false;
            this.Decorated = false;
            this.Resizable = false;
            Model = new ValviDexModel(DrawBackground);

            this.Content = Model;
            ShowHideArrows();
        }

        public void SetPosition(ICacheManager CacheManager, ToolBarButton Button) {
            Xwt.Point point = GenericBrain.Xwt.WindowButtonsController.GetPosition(CacheManager.ParentWidget);
            // Centres the window on the button: parent widget position plus button location, minus
            // half the window size. A parent at (100,50), a button at (40,20) and a 300 x 210
            // window give (-10,-35).
            double po = point.X + Button.Location.X - this.Width / 2.0;
            double xwtPoint = point.Y + Button.Location.Y - this.Height / 2.0;
            this.Location = new Xwt.Point(po, xwtPoint);
        }

        public void SetPosition(ICacheManager CacheManager, ToolBarLink Link) {
            // Same centring as the button overload, using the link's point instead of a button
            // location.
            Xwt.Point point = GenericBrain.Xwt.WindowButtonsController.GetPosition(CacheManager.ParentWidget);
            double po = point.X + Link.Point.X - this.Width / 2.0;
            double xwtPoint = point.Y + Link.Point.Y - this.Height / 2.0;
            this.Location = new Xwt.Point(po, xwtPoint);
        }

        public void SetPosition(Xwt.Point POINT) {
            double po = POINT.X - this.Width / 2.0;
            double xwtPoint = POINT.Y - this.Height / 2.0;
            this.Location = new Xwt.Point(po, xwtPoint);
            // Only this overload, which takes an absolute point, calls FixPasteLocation with the
            // main window's screen.
            FixPasteLocation(DesktopApp.MainWindow.Screen);
        }

    }
}
