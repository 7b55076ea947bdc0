/*
 * Page that switches the shared page state to per-session list mode, keeps its own margins and
 * passes them to the content list, and scrolls that list back to the top on each resize.
 */
namespace Ixlerio.Views
{
	public class KzPerSesListPage : KzWrapperPageBase
	{
		private int marginLeft;

		private int marginTop;

		private int marginRight;

		private int marginBottom;

		public KzPerSesListPage(IIxlerioWrapperView wrapperView)
			: base(wrapperView)
		{
			KzPageState.CurrentMode = KzPageState.PerSessionListMode;
			wrapperView.PrepareView();
			SetMargins(5, 15, 0, 0);
		}

		public override void OnSizeChanged(int width, int height)
		{
			base.OnSizeChanged(width, height);
			ContentList.AutoScroll = true;
			ContentList.ScrollToIndex(0);
		}

		public override void SetMargins(int left, int top, int right, int bottom)
		{
			marginLeft = left;
			marginTop = top;
			marginRight = right;
			marginBottom = bottom;
			ApplyMargins();
		}

		private void ApplyMargins()
		{
			// When ContentList is null this step is skipped, but the stored margins are kept and
			// the layout is still invalidated.
			ContentList?.SetMargins(marginLeft, marginTop, marginRight, marginBottom);
			InvalidateLayout();
		}
	}
}
