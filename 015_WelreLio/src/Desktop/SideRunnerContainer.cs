using Xwt;

namespace WelreLio.Desktop {
	/// <summary>
	/// The side runner container.
	/// </summary>
	public class SideRunnerContainer : Widget {
		private _xxxx__x___xxxx___x___x_ desktop;

		/// <value>
		/// Gets the desktop.
		/// </value>
		public _xxxx__x___xxxx___x___x_ Desktop {
			get {
				return desktop;
			}
		}

		/// <summary>
		/// Constructs this object.
		/// </summary>
		/// <param name="desktop">The desktop.</param>
		public SideRunnerContainer(_xxxx__x___xxxx___x___x_ desktop) {
			this.desktop = desktop;
		}

		/// <summary>
		/// Sets the view of this object.
		/// </summary>
		/// <param name="view">The view of this object.</param>
		public void SetView(Widget view) {
			if ((object) Content == view) return;

			Content = view;
		}
	}
}
