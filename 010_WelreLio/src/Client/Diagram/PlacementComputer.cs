/*
 * Works out where a label and its rollover appear inside a RolloverledPicture.
 * GetLocalRolloverObject measures the label, builds a grid-aligned box with the label's aspect
 * ratio, and stores the outer and inner rectangles in mLayoutBounds and mLabelBounds. It then sets
 * the label colour and hands the placement and baby bounds to the picture. SetRolloverPlacement
 * grows the target rectangle by how much wider the rollover text is than the label.
 * FindFreeRolloverBounds picks a spot that stays in view and clears the label.
 */
using System;

using CoreFx.System.Drawing;

using WelreLio.Common;
using WelreLio.Common.Items;
using WelreLio.Model.Thoughts;
using WelreLio.Client.Diagram.Rendering;
using WelreLio.Client.Diagram.Layouts.Alternate;

namespace WelreLio.Client.Diagram
{
	public partial class PlacementComputer
	{
		private void GetLocalRolloverObject(LabelItem item, RolloverledPicture r, bool isDimmed, bool isFaded, SizeF areaSize, int alpha, int babyCount, float originX, float originY, float scale, float factor, float spread, int bubbleSize, bool mShowBabyIcons) {
			SizeF labelSize = r.TextMeasurer.Labels.MeasureLabel(item);

			// This must run before GetInnerLayoutBounds, which centres and sizes its result from
			// mLayoutBounds.
			mLayoutBounds = GetGlobalLayoutBounds(r, labelSize, areaSize, originX, originY, scale, factor, spread);

			mLabelBounds = GetInnerLayoutBounds(r, labelSize);

			// The 10x10 size has aspect ratio 1, so this takes the height branch and gives a
			// square with side scale*factor*spread.
			RectangleF babyBounds = GetGlobalLayoutBounds(r, new SizeF(10f, 10f), areaSize, originX, originY, scale, factor, spread);

			// Alpha is scaled by the inventory opacity, then halved for each flag. For example,
			// 200 at opacity 1.0 with both flags set gives 100, then 50.
			alpha = (int)(mInventory.Opacity * alpha);
			if (isDimmed) {
				alpha /= 2;
			}
			if (isFaded) {
				alpha /= 2;
			}

			r.LabelColor = DrawColor.FromArgb(alpha, DrawColor.Black);
			if (IsDiagramWithNodeOnTop()) {
				r.LabelColor = DrawColor.Transparent;
			}

			RolloverledPicture.Placement b = r.GetPlacement(item, mLayoutBounds, false);

			if (!mShowBabyIcons) {
				b.SetBubbleSize(bubbleSize);
			} else {
				PointF cb = Florent.GetCenterOfTarget(mLayoutBounds);

				// The baby bounds become a square on the layout centre with the longer side, so a
				// 40x20 box gives a 40x40 square.
				var maxsz = Math.Max(mLayoutBounds.Width, mLayoutBounds.Height);

				b.SetComputedBabyBounds(new RectangleF(cb.X - maxsz / 2f, cb.Y - maxsz / 2f, maxsz, maxsz), 0f, BubbleShape.None).WithTag(ServiceLocator.Get<BabyTagFactory>().Create(this)).WithBubbleSize(bubbleSize);
			}

			ComputeBabies(r, false, babyBounds, BabyPlacement.Direction.Below, 20);
			SetBabyDisplayInfos(r, babyBounds, babyCount, 20);

			mInventory.SetMargin(3f);
		}

		private RectangleF GetGlobalLayoutBounds(RolloverledPicture r, SizeF labelSize, SizeF areaSize, float originX, float originY, float scale, float factor, float spread) {
			float x;
			float direction = -1f;
			if (mIsVertical) {
				direction = 1f;
			}

			if (mIsCentered) {
				// The centred case ignores direction. With scale 1, factor 2, width 100 and spread
				// 8, x is originX + 100 + 4.
				x = originX + scale * factor * areaSize.Width / 2f + scale * spread * factor / 4f;
			} else {
				x = originX + direction * scale * factor * (areaSize.Width - 0.35f * r.LabelHeight) / 2f + direction * scale * spread * factor / 4f;
			}

			PointF center = new PointF(x, originY);
			center = AlignPointToLogicalGrid(center);

			// The label's longer side is set to twice this radius and the other side keeps the
			// aspect ratio. A 60x20 label with radius 10 gives 20x6.67.
			float radius = scale * factor * spread / 2f;
			float w = 0f;
			float h = 0f;

			if (labelSize.Width / labelSize.Height > 1f) {
				w = radius * 2f;
				h = w * labelSize.Height / labelSize.Width;
			} else {
				h = radius * 2f;
				w = h * labelSize.Width / labelSize.Height;
			}

			return new RectangleF(center.X - w / 2f, center.Y - h / 2f, w, h);
		}

		private RectangleF GetInnerLayoutBounds(RolloverledPicture r, SizeF labelSize) {
			PointF center = Florent.GetCenterOfTarget(mLayoutBounds);
			float rollLabel_w = 0; // w for width
			float rollLabel_h = 0; // h for height

			// Fits the label into the picture by its limiting dimension, capped at the measured
			// size, and keeps the aspect ratio.
			if (labelSize.Width / labelSize.Height > r.Width / r.Height) {
				rollLabel_w = Math.Min (r.Width, labelSize.Width);
				rollLabel_h = rollLabel_w * labelSize.Height / labelSize.Width;
			} else {
				rollLabel_h = Math.Min (r.Height, labelSize.Height);
				rollLabel_w = rollLabel_h * labelSize.Width / labelSize.Height;
			}

			// If either side is smaller than the layout bounds, both sides are replaced by the
			// layout size, so the result is never narrower or shorter than mLayoutBounds.
			if (rollLabel_w < mLayoutBounds.Width || rollLabel_h < mLayoutBounds.Height) {
				rollLabel_w = mLayoutBounds.Width;
				rollLabel_h = mLayoutBounds.Height;
			}

			RectangleF rollLabel = new RectangleF (center.X - rollLabel_w / 2, center.Y - rollLabel_h / 2, rollLabel_w, rollLabel_h);

			float offsetx = 0;
			float offsety = 0;

			if (rollLabel.X < 0) {
				offsetx = -rollLabel.X;
			}

			// This check comes after the left check, so when a rectangle overflows both edges, the
			// right-edge shift wins. The same applies to bottom over top.
			if (rollLabel.Right > r.Width) {
				offsetx = r.Width - rollLabel.Right;
			}

			if (rollLabel.Y < 0) {
				offsety = -rollLabel.Y;
			}

			if (rollLabel.Bottom > r.Height) {
				offsety = r.Height - rollLabel.Bottom;
			}

			rollLabel = Florent.OffsetRectangle (rollLabel, new PointF(offsetx, offsety));
			return rollLabel;
		}

		public void PlacementForSize (RolloverledPicture r, SizeF labelSize) {
			// This reuses whatever mLayoutBounds holds from the last GetLocalRolloverObject call.
			mFittedBounds = GetInnerLayoutBounds(r, labelSize);
		}

		private void SetRolloverPlacement(RolloverledPicture r, Thought thought, bool isReversed, LayoutInfo info, float fontSize, float lineSpacing, float brightness, DrawColor textColor, DrawColor backColor, DrawColor babyColor, DrawColor borderColor, DrawColor labelColor, DrawColor rolloverColor, SizeF labelSize, PointF centerOffset, RectangleF targetBounds, float bubbleScale, float bubbleMargin, PointF mCenterTP, PointF contentOffset, float rectx_factor, float rectx_offset, float recty_factor, float recty_offset, int bubbleSize, bool hasDrawingParameters, RolloverStyle style) {
			// The rollover text size is measured once and cached until either dimension reads
			// zero.
			if (mRolloverLabelSize.Width == 0f || mRolloverLabelSize.Height == 0f) {
				mRolloverLabelSize = r.TextMeasurer.MeasureText(mLayoutNameSuffix, mLayoutName, fontSize);
			}

			r.ColorBrightening = 2.2f * brightness;
			r.HighlightColor = DrawColor.FromArgb(255, rolloverColor);
			float dw = mRolloverLabelSize.Width - labelSize.Width;
			mRolloverObject = new RectangleF (targetBounds.X, targetBounds.Y, targetBounds.Width + dw, targetBounds.Height);

			// Alternate layouts anchor the rollover at mCenterTP plus centerOffset, but only when
			// both of its coordinates are nonzero.
			if (this is AltLayoutComputer && mCenterTP.X != 0f && mCenterTP.Y != 0f) {
				mRolloverObject = new RectangleF (mCenterTP.X + centerOffset.X, mCenterTP.Y + centerOffset.Y, mRolloverObject.Width, mRolloverObject.Height);
			}

			PointF offset;
			SizeF rolloverSize = ComputeRolloverLabelSize(r, info, out offset, lineSpacing, centerOffset, fontSize, bubbleScale, contentOffset, rectx_factor, rectx_offset, brightness, recty_factor, recty_offset, 15, textColor, backColor, true);

			r.LabelColor = labelColor;
			r.HighlightColor = DrawColor.FromArgb(255, rolloverColor);
			// Shifts by the computed offset and widens and heightens the target by the
			// rollover-versus-label size difference.
			mRolloverObject = new RectangleF (mRolloverObject.X + offset.X, mRolloverObject.Y + offset.Y, targetBounds.Width + rolloverSize.Width - labelSize.Width, mRolloverObject.Height + rolloverSize.Height - labelSize.Height);

			RolloverledPicture.Placement efl = CreateRolloverPlacement(r, mRolloverObject, bubbleScale, bubbleMargin, style);

			if (mShowArrowOnRollover) {
				efl.SetArrowInfo (1, DrawColor.White, DrawColor.Black);
			}

			if (hasDrawingParameters) {
				dp = CreateDrawingParameters();
				efl.SetComputedBabyBounds(targetBounds, bubbleScale, BubbleShape.None).WithTag(dp).WithBubbleSize(bubbleSize);
			} else {
				efl.SetBubbleSize(bubbleSize);
			}

			ComputeRolloverBabies(r, isReversed, info, mRolloverObject, thought, babyColor, targetBounds.Size, bubbleScale, recty_offset, 20);
		}

		private RectangleF FindFreeRolloverBounds(RolloverledPicture r, RectangleF rolloverBounds, RectangleF labelBounds) {
			// The view is padded by 2 on each side, so candidates may touch the picture edges
			// slightly.
			RectangleF viewBounds = new RectangleF(-2f, -2f, r.Width + 4f, r.Height + 4f);
			// Below leaves a gap of 0.35 rollover heights under the label. Above sets its top at
			// 1.35 heights above the label top, giving the same gap.
			RectangleF below = new RectangleF(new PointF(rolloverBounds.Left, labelBounds.Bottom + rolloverBounds.Height * 0.35f), rolloverBounds.Size);
			RectangleF above = new RectangleF(new PointF(rolloverBounds.Left, labelBounds.Y - rolloverBounds.Height * 1.35f), rolloverBounds.Size);

			// Candidates are tried in order: the original, then below, then above. The first one
			// inside the view that does not overlap the label is returned, or the original if none
			// qualifies.
			foreach (RectangleF candidate in new RectangleF[] { rolloverBounds, below, above }) {
				if (Florent.DoesTargetFitInside(candidate, viewBounds) && !labelBounds.IntersectsWith(candidate)) {
					return candidate;
				}
			}

			return rolloverBounds;
		}

	}
}
