namespace WelreLio.___x____x_x__x_x_x__xxx_ {

	public class XTabBar : Xwt.Canvas {

		public bool __x___x_xx__xx_x___x_x_x;
		public System.Action<Xwt.Drawing.Context, Xwt.Rectangle> ______x_xx_xx_x__xx__;
		public TabSelected _xxx_x_____xxx____xxxxx;
		private _x_xxx_x_x_xxx__xxxx__xx tabStrip;
		private Xwt.HBox contentBox;
		private ___xxx__xxx____xxxx__x_ selectedTab;

		public Xwt.Rectangle _xxxx__x_xx____x__xx_ { get { return _xxxxx_____x_xxxx___x.Platform._x__x__xxxx_x_xx__x_x__x(contentBox); } }
		public int _xxx__x__x_x___xxxx_x_x_ { get { return tabStrip.____x__xxx__xx__x__x_xxx; } }
		public _x_xxx_x_x_xxx__xxxx__xx __x_xxxx___xx_x__x_x___x { get { return tabStrip; } }

		protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect) {
			______x_xx_xx_x__xx__?.Invoke(context, dirtyRect);
		}

		public bool _xx__xxxxxxxxx_xx_x___x { get; set; }
		public delegate void TabSelected();

		public System.Collections.Generic.List<___xxx__xxx____xxxx__x_> __xx__x__xxx__xxx__x_xxx() {
			System.Collections.Generic.List<___xxx__xxx____xxxx__x_> tabs = new System.Collections.Generic.List<___xxx__xxx____xxxx__x_>();
			foreach (Xwt.Widget child in tabStrip.Children) {
				if (child is ___xxx__xxx____xxxx__x_) {
					tabs.Add((___xxx__xxx____xxxx__x_) child);
				}
			}
			return tabs;
		}

		public XTabBar() {
			tabStrip = new _x_xxx_x_x_xxx__xxxx__xx(this);
			_xx__xxxxxxxxx_xx_x___x = false;

			contentBox = new Xwt.HBox();
			base.AddChild(tabStrip);
			base.AddChild(contentBox);
		}

		protected override void OnBoundsChanged() {
			Xwt.Rectangle bounds = base.Bounds;
			bounds.Height = tabStrip.HeightRequest;
			base.SetChildBounds(tabStrip, bounds);

			bounds.Y = tabStrip.HeightRequest;
			bounds.Bottom = base.Bounds.Bottom;

			base.SetChildBounds(contentBox, bounds);
		}

		public ___xxx__xxx____xxxx__x_ _xx_xxxxxxx______x__xx__ { get { return selectedTab; } set { ____xx_x_x_x____x____xx(value); } }

		public void ___xxx_xx__x__xx_xxxx__x(___xxx__xxx____xxxx__x_ tab) {
			contentBox.PackStart(tab.____x_xxxxxxx__xx__xx__, true);
			tabStrip._______x_x__xx____x___xx(tab);

			if (selectedTab == null) {
				____xx_x_x_x____x____xx(tab);
			}
		}

		public ___xxx__xxx____xxxx__x_ _x__xx_x__xxx____x_x_(string title, Xwt.Widget content) {
			___xxx__xxx____xxxx__x_ newTab = new ___xxx__xxx____xxxx__x_(title, tabStrip, content, _xx__xxxxxxxxx_xx_x___x);
			contentBox.PackStart(newTab.____x_xxxxxxx__xx__xx__, true);
			tabStrip._______x_x__xx____x___xx(newTab);
			____xx_x_x_x____x____xx(newTab);
			return newTab;
		}

		public void ____xx_x_x_x____x____xx(___xxx__xxx____xxxx__x_ tab) {
			if (selectedTab == tab){
				return;
			}
			if (selectedTab != null){
				___xxx__xxx____xxxx__x_ previous = selectedTab;
				previous._xx_x__x__x_x______x___ = false;
				previous.____x_xxxxxxx__xx__xx__.Visible = false;
			}
			tab._xx_x__x__x_x______x___ = true;
			tab.____x_xxxxxxx__xx__xx__.Visible = true;
			selectedTab = tab;
			if (_xxx_x_____xxx____xxxxx != null){
				_xxx_x_____xxx____xxxxx(); 
			}
			QueueDraw();
		}
	}

	public static class _x_xx_x_____x_xx_x__xxx_ {

		public static void _x_x_xx____x_x________xx(this Ixlerio.IIxlerioOrganizer organizer) {
			if (
				_xxxxx_____x_xxxx___x.Platform.__xxxx_x_x__x__x__xxx_x_() ||
				_xxxxx_____x_xxxx___x.IsDarkTheme) {
				InvertLightColors(organizer.___x__x______x__xx__x_x_);
			}

			organizer.___x__x______x__xx__x_x_.__x__x_x______xx_xxxx_x_ = organizer.___x__x______x__xx__x_x_.___xxx__x__xxx___x____x = _x_x_x_x_x_xxx_xx_____x._xxx_x_xx_x___xx_x____x(_x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_);

			SyncSecondaryColor(organizer.___x__x______x__xx__x_x_);

			organizer._x__x__xx__xx_xx_xxx_x_();
		}

		private static bool InvertLightColors(this Ixlerio._x___x_x____x___x____x__._x__xx_x__xxxx_x__xxx___ colors) {
			if (
				_xxxxx_____x_xxxx___x.Platform.__xxxx_x_x__x__x__xxx_x_() ||
				_xxxxx_____x_xxxx___x.IsDarkTheme) {
				if (Ixlerio._x___x_x____x___x____x__.__xx_xxxxx_xxx___x___xxx.____x__x___xxxx_x_xx___x(colors.__x__x_x______xx_xxxx_x_) > 230 && Ixlerio._x___x_x____x___x____x__.__xx_xxxxx_xxx___x___xxx.____x__x___xxxx_x_xx___x(colors._xxxxxxx_xxxx____xx_x_x_) < 25) {
					SkiaSharp.SKColor background = colors.__x__x_x______xx_xxxx_x_;
					colors.__x__x_x______xx_xxxx_x_ = colors._xxxxxxx_xxxx____xx_x_x_;
					colors.___xxx__x__xxx___x____x = colors._xxxxxxx_xxxx____xx_x_x_;
					colors._xxxxxxx_xxxx____xx_x_x_ = background;
					colors.__x_xx_xx__xxx_xx_x_x___ = Ixlerio._x___x_x____x___x____x__.___x___xxx_____x__x_____.___xxxx__x___xx______x__;
					return true;
				}
			}
			return false;
		}

		private static void SyncSecondaryColor(this Ixlerio._x___x_x____x___x____x__._x__xx_x__xxxx_x__xxx___ colors) {
			colors.___xxx__x__xxx___x____x = colors.__x__x_x______xx_xxxx_x_;
		}


	}
}
