/*
 * Sets up a panel that wraps text by words, switches the shared layout mode to its alternate, then
 * requests layout; each layout pass reapplies padding and scrolls back to the top.
 */
using SkiaSharp;

using DocumentRendering.Formatting;
using DocumentRendering.Views;
using DocumentRendering.Layout;

namespace DocumentRendering.Sheets
{
	public class ContentPanel : ViewControlBase
	{
		public ContentPanel(
			IIxlerioWrapperView wrapperView
		) : base(
			wrapperView
		)
		{
			renderer = new Hyphenator(
				WrapMode.Words, true
			);
			// This is static, so the change reaches every reader of CurrentMode, not only this
			// panel.
			LayoutSettings.
			   CurrentMode =
			  LayoutSettings.
				AlternateMode;

		   wrapperView.
			RequestLayout();
		}

		public override void OnLayout(
			int width,
			int height
		)
		{
			base.OnLayout(
				width,
				height
			);

			textView.SetPadding(
				5,
				15,
				4,
				5
			);
			textView.AutoScroll = true;
			// Runs on every layout, so a resize also discards the user's scroll position.
			textView.SetScrollOffset(
				0
			);
		}

		public override bool IsReady { get; set; }
	}
}
