/*
 * Lays out tab widgets side by side on a canvas, giving each visible tab the same width between a
 * left inset and a right inset, and places a drop-down button just after the last visible tab.
 * Tabs whose Opacity is 0 are left out of both the layout and the width calculation. While the
 * pointer is inside the strip, the width getter keeps returning the width it last computed;
 * leaving the strip re-lays out the tabs if the width changed meanwhile. MoveTab places a dragged
 * tab at a screen X, works out which slot that X falls in, reorders the list and re-lays out the
 * other tabs.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Desktop
{
	public class TabStrip : Xwt.Canvas
	{
		readonly TabStripDecoratorBox decorator;
		readonly TabsDropDownButton decoratorBtn;

		/// <summary>
		/// decorationSize is the drop-down button's width and tabMargin its height.
		/// </summary>
		const int decorationSize = 30;
		const int tabMargin = 20;

		/// <summary>
		/// Negative Right Margin
		/// </summary>
		const int tabMarginR = -4;
		/// <summary>
		/// tabMaxWidth and tabMinWidth are the upper and lower clamps applied in widthForTabs.
		/// </summary>
		const int tabMaxWidth = 325;

		const int tabMinWidth = 60;


		/// <summary>
		/// Set by MouseEntered and MouseExited; freezes widthForTabs and decides whether layout
		/// forces a tab's hover state.
		/// </summary>
		bool mouseIsInside;

		double mouseX, mouseY;
		public TabStripDecoratorBox Decorator {
			get {
				return decorator;
			}
		}


		public List<BrainEntryTab> Tabs { get; private set; }

		public ButtonEventDelegate OnButtonPress { get; set; }

		public event EventHandler TabsCountChanged;

		/// <summary>
		/// With custom window sizing this is 54 for the window buttons plus 14, so 68 normally and
		/// 14 when maximized; otherwise it is 8.
		/// </summary>
		public int TabStartX {
			get {
				if (AppShared.supportCustomWindowSizeChanging) {
					int windowButtonsWidth;
					if (ParentWindow != null) {
						windowButtonsWidth = (ParentWindow.WindowState == Xwt.WindowState.Maximized ? 0 : 54);
					} else {
						windowButtonsWidth = 54;
					}

					return windowButtonsWidth + 10 + 4;
				}
				return 8;
			}
		}

		public int TabEndX {
			get {
				return decorator.ButtonsBar.ButtonsWidth + 25;
			}
		}

		protected override void OnButtonPressed(Xwt.ButtonEventArgs args)
		{
			base.OnButtonPressed(args);
			if (OnButtonPress != null)
				OnButtonPress(args, this);
		}

		public TabStrip(TabStripDecoratorBox decorator)
		{
			this.decorator = decorator;
			HeightRequest = 23;
			Tabs = new List<BrainEntryTab>();

			decoratorBtn = new TabsDropDownButton(string.Empty, Xwt.ButtonStyle.AlwaysBorderless);
			decoratorBtn.CanGetFocus = false;
			decoratorBtn.OnClick += delegate (object sender, EventArgs e) {
				TabDropDownMenuRequestedEvent tabDropDownMenuRequestedEvent = new TabDropDownMenuRequestedEvent(TabMenuSource.TabStrip);
				DataEventHub.GetEvent<UiEvents.TabDropDownMenuRequested>().Publish(tabDropDownMenuRequestedEvent);
			};
			AddChild(decoratorBtn);

			UpdateTabsLayout();

			this.BoundsChanged += delegate {
				UpdateTabsLayout();
			};

			ThemeEngine.Theme.OnThemeChanged(this);

			MouseEntered += delegate {
				mouseIsInside = true;
			};

			MouseExited += delegate {
				mouseIsInside = false;
				// The width may have changed while it was frozen, so catch up now that the pointer
				// has left.
				if (lastWidth != currentWidth) {
					UpdateTabsLayout();
				}
			};

			MouseMoved += (sender, e) => {
				mouseX = e.X;
				mouseY = e.Y;
			};

			if (AppShared.supportCustomWindowSizeChanging) {
				long lastClickTime = 0;
				// Marks every press as handled; a press within DoubleClickTicks of the previous
				// one toggles maximize. The time is stored after every press, so three quick
				// presses toggle twice.
				ButtonPressed += delegate (object sender, Xwt.ButtonEventArgs e) {
					e.Handled = true;
					if (lastClickTime > 0)
					{
						if ((DateTime.UtcNow.Ticks - lastClickTime) <= InputSettings.DoubleClickTicks)
						{
							(ParentWindow as MainScreen)?.MaximizeRestore();
						}
					}

					lastClickTime = DateTime.UtcNow.Ticks;
				};
			}
		}

		protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			// Two bottom border lines: a half-alpha one 1.5 from the bottom, then a full-colour
			// one 0.5 from the bottom; the .5 offsets put 1-pixel strokes on pixel centres.
			ctx.MoveTo(0, Bounds.Height - 1.5);
			ctx.LineTo(Bounds.Width, Bounds.Height - 1.5);
			ctx.SetColor(GuiColors.WindowBorders.WithAlpha(.5));
			ctx.Stroke();
			ctx.MoveTo(0, Bounds.Height - .5);
			ctx.LineTo(Bounds.Width, Bounds.Height - .5);
			ctx.SetColor(GuiColors.WindowBorders);
			ctx.Stroke();
		}

		public void AddTab(BrainEntryTab tab)
		{
			AddChild(tab);
			Tabs.Add(tab);
			tab.ParentStrip = this;
			UpdateSelectedTab();
			UpdateTabsLayout();
			TabStripEvents.NotifyTabAdded();
		}

		/// <summary>
		/// Reading widthForTabs refreshes currentWidth for the new tab count, and copying it into
		/// lastWidth applies it even while the pointer is inside.
		/// </summary>
		void UpdateSelectedTab()
		{
			_ = widthForTabs;
			lastWidth = currentWidth;
		}

		public void MoveTab(BrainEntryTab tab, double screenX)
		{
			// Converts the screen X into strip-local coordinates before positioning the tab.
			double stripX = ThemeEngine.Theme.GetScreenLocation(this).X;
			double newX = screenX - stripX;
			Xwt.Rectangle bounds = GetChildBounds(tab);
			bounds.X = newX;
			SetChildBounds(tab, bounds);
			UpdateTabWidth(tab, bounds.X);
		}

		public void AddWidget(Xwt.Widget widget)
		{
			AddChild(widget, 500, 0);
		}

		public void RemoveTab(BrainEntryTab tab)
		{
			RemoveChild(tab);
			Tabs.Remove(tab);
			UpdateTabsLayout();
		}

		public void SetTabSelected(BrainEntryTab tab, bool updateLayout = true)
		{
			// Opacity 0 makes layout and SelectedTabsCount skip this tab.
			tab.Opacity = 0;
			UpdateTabsLayout(updateLayout: updateLayout);
		}

		public void ReplaceTab(BrainEntryTab tab)
		{
			RemoveChild(tab);
			AddChild(tab);
			UpdateTabsLayout(updateLayout: false);
		}

		public BrainEntryTab GetTabAt(int index)
		{
			return Tabs[index];
		}

		/// <summary>
		/// Returns the tab after the given one. For the last of A, B, C it returns B; for an absent
		/// tab it returns the last tab; with a single tab it returns null.
		/// </summary>
		public BrainEntryTab GetNextTab(BrainEntryTab tab)
		{
			BrainEntryTab lastTab = null;
			bool nextTabFound = false;
			foreach (BrainEntryTab t in Tabs)
			{
				if (t != tab)
				{
					lastTab = t;
					if (nextTabFound)
						break;
				}
				else
				{
					nextTabFound = true;
				}
			}

			return lastTab;
		}

		public int TabsCount { get { return Tabs.Count; } }

		int SelectedTabsCount {
			get {
				int i = Tabs.Count;
				foreach (BrainEntryTab tab in Tabs)
				{
					if (tab.Opacity == 0)
						i--;
				}
				return i;
			}
		}

		/// <summary>
		/// The sender keeps its own bounds but still takes a slot. Each visible tab advances x by
		/// the truncated width plus 4, and hidden tabs take no slot. TabsCountChanged is raised
		/// after every pass.
		/// </summary>
		public void UpdateTabsLayout(BrainEntryTab sender = null, bool updateLayout = true)
		{
			int x = TabStartX;
			foreach (BrainEntryTab tab in Tabs)
			{
				if (tab.Opacity == 0.0) continue;
				if (tab != sender)
				{
					Xwt.Rectangle bounds = new Xwt.Rectangle(x, 0, widthForTabs, 23);
					SetChildBounds(tab, bounds);
					if (updateLayout)
					{
						if (mouseIsInside && bounds.Contains(mouseX, mouseY))
						{
							tab.TabMouseEntered(this, null); //force tab mouse entered
						}
						else
						{
							tab.TabMouseExited(this, null); //force tab mouse exited
						}
					}
				}
				x += (int)widthForTabs - tabMarginR;
			}

			SetChildBounds(decoratorBtn, new Xwt.Rectangle(x - 3, 0, decorationSize, tabMargin));

			if (TabsCountChanged != null)
			{
				TabsCountChanged(this, EventArgs.Empty);
			}
		}

		int IndexOf(BrainEntryTab tabToFind)
		{
			int index = 0;
			bool tabFound = false;
			foreach (BrainEntryTab tab in Tabs)
			{
				if (tab == tabToFind)
				{
					tabFound = true;
					break;
				}
				else
					index++;
			}

			if (!tabFound)
				return -1;

			return index;
		}

		void UpdateTabWidth(BrainEntryTab sender, double newX)
		{
			// IndexOf returns -1 when the tab is not in the list.
			int prevTabIndex = IndexOf(sender);
			int x = TabStartX;
			int tabDestIndex = 0;
			// Counts the slots whose midpoint lies left of newX. With a start of 8 and width 100,
			// the midpoints are 58, 162, 266…, so newX 170 gives index 2. Hidden tabs are counted
			// here too.
			foreach (BrainEntryTab tab in Tabs)
			{
				if (newX < (x + widthForTabs / 2))
					break;
				x += (int)widthForTabs - tabMarginR;
				tabDestIndex++;
			}
			if (tabDestIndex >= Tabs.Count - 1)
				tabDestIndex = Tabs.Count - 1;
			if (tabDestIndex != prevTabIndex)
			{
				SwapTabs(prevTabIndex, tabDestIndex);
				UpdateTabsLayout(sender, updateLayout: true);
			}
		}

		void SwapTabs(int t1, int t2)
		{
			// Moves the tab from t1 to t2 and shifts the tabs in between, rather than exchanging
			// the two.
			BrainEntryTab temp = Tabs[t1];
			Tabs.Remove(temp);
			Tabs.Insert(t2, temp);
		}

		double lastWidth;
		double currentWidth;
		public double widthForTabs {
			get {
				// Space left after the insets, adjusted by 2×tabMarginR, divided by the visible
				// count, then reduced by 4 and clamped to 60–325. For example, bounds 1000, start
				// 68, end 125 and 3 tabs give 815/3 − 4 ≈ 267.7.
				currentWidth = Math.Min(tabMaxWidth, SelectedTabsCount > 0 ? (Bounds.Width - (TabStartX + TabEndX + 2 * tabMarginR)) / SelectedTabsCount + tabMarginR : tabMaxWidth);
				currentWidth = Math.Max(currentWidth, tabMinWidth);
				if (lastWidth == 0 || !mouseIsInside)
				{
					lastWidth = currentWidth;
					return currentWidth;
				} else {
					return lastWidth;
				}
			}
		}

		public delegate void ButtonEventDelegate(Xwt.ButtonEventArgs args, Xwt.Widget sender);
	}
}
