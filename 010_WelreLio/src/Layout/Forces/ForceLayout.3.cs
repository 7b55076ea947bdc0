/*
 * Draws a node's small badge images and its child-count label beside the node's bounds. PlaceNode
 * maps a badge kind to an image source and asks the surface's image cache for it. It draws only
 * once the image is loaded, and frameCount moves each later badge one badge-width to the right.
 * ComputeNodeOffset works out how much space those badges and the label take. ApplyForce draws a
 * pin badge, and HighlightNeighbors draws the count with a one-unit surround.
 */
using CoreFx.System.Drawing;
using System;
using WelreLio.Graphics;
using WelreLio.Rendering.Effects;
using WelreLio.TreeLayout;

namespace WelreLio.Layout.Forces
{
	public partial class ForceLayout
	{
		private void PlaceNode(BadgeKind kind, RenderSurface surface, RectangleF bounds, int alpha, ForceLayout.DrawPass pass)
		{
			ThoughtNode.ImageSource source;
			switch (kind)
			{
			case BadgeKind.Attachment:
				source = ThoughtNode.ImageSource.AttachmentBadge;
				break;
			case BadgeKind.Icon:
				source = ThoughtNode.ImageSource.IconBadge;
				break;
			case BadgeKind.Note:
				source = ThoughtNode.ImageSource.NoteBadge;
				break;
			default:
				// An unrecognised kind throws, with the kind's name appended to the message.
				throw new Exception(XorTransform("dVZ>=18\u0016\u000C\u0014W\u0017ëèúùÀÜÀÄô§¤¼\u008D\u0099\u0097\u008BÕ", "l\u0004UkµäTó") + $"{kind}");
			}
			DrawCommand.RenderRequest request = default(DrawCommand.RenderRequest);
			request.Source = source;
			request.Size = DefaultSize;
			request.BrainId = ((ThoughtNode.Model.BrainEntity)currentThought).BrainId;
			request.Mode = DrawCommand.RequestMode.Cached;
			// Returning here also skips the frameCount increment, so a skipped badge takes no
			// slot.
			if (host is LayerHandle && pass != ForceLayout.DrawPass.Overlay)
			{
				return;
			}
			float size = bounds.Height * ScaleFactor;
			// If size is 10 and two badges came before (frameCount 2), X is the anchor plus 20,
			// and the bottom sits Margin badge-heights above bounds.Bottom.
			RectangleF badgeRect = new RectangleF(ComputeAnchorX(bounds) + frameCount * size, bounds.Bottom - size * Margin, size, size);
			surface.Cursor = Cursors.WithAlpha(alpha, Cursors.Base);
			// An image that is not yet cached is only requested on this call; frameCount still
			// advances so later badges keep their slots.
			if (!surface.Resources.Images.IsLoaded(request))
			{
				surface.Resources.Images.Request(request);
			}
			else if (kind == BadgeKind.Icon)
			{
				surface.DrawImage(request, badgeRect, false).RoundCorners(badgeRect, 0f, CornerStyle.None).WithEffect(host.GetService<BadgeEffect>().For(this)).Queue(20);
				if (settings.CustomIcons.Contains(((ThoughtNode.Model.Thought)currentThought).Id))
				{
					surface.Opacity = 1f;
					surface.Blend = BlendMode.Normal;
					surface.Cursor = Cursors.Default;
					// The custom icon is drawn on a filled background at layer 21, above the badge
					// queued at layer 20.
					surface.FillBackground(badgeRect, 1f, 0f).Commit(21);
					string iconPath = settings.UiHelper.GetCustomIcon(((ThoughtNode.Model.Thought)currentThought).Id, out int iconWidth, out int iconHeight, out bool iconChanged);
					if (!string.IsNullOrEmpty(iconPath))
					{
						if (iconChanged)
						{
							// When the helper reports a changed icon, the stale cache entry is
							// dropped so the new file is loaded.
							surface.Resources.Images.Invalidate(iconPath);
						}
						request = default(DrawCommand.RenderRequest);
						request.Source = ThoughtNode.ImageSource.FromFiles(new string[] { iconPath });
						request.Size = new FrameSize(iconWidth, iconHeight);
						request.BrainId = ((ThoughtNode.Model.BrainEntity)currentThought).BrainId;
						request.Mode = DrawCommand.RequestMode.Cached;
						DrawCommand.RenderRequest iconRequest = request;
						if (!surface.Resources.Images.IsLoaded(iconRequest))
						{
							surface.Resources.Images.Request(iconRequest);
						}
						else
						{
							// The icon sits just below the badge at half the reported pixel size.
							RectangleF iconRect = new RectangleF(badgeRect.X, badgeRect.Bottom, iconWidth / 2, iconHeight / 2);
							// The right and bottom edges are pulled back first; e.g. a right edge
							// of 120 on a surface ending at 100 moves X left by 20. The left and
							// top clamps run last, so they win when the icon is larger than the
							// surface.
							if (surface.Bounds.Right < iconRect.Right)
							{
								iconRect.X = iconRect.X - (iconRect.Right - surface.Bounds.Right);
							}
							if (surface.Bounds.Bottom < iconRect.Bottom)
							{
								iconRect.Y = iconRect.Y - (iconRect.Bottom - surface.Bounds.Bottom);
							}
							if (surface.Bounds.X > iconRect.X)
							{
								iconRect.X = surface.Bounds.X;
							}
							if (surface.Bounds.Y > iconRect.Y)
							{
								iconRect.Y = surface.Bounds.Y;
							}
							surface.Cursor = Cursors.WithAlpha(alpha, Cursors.Base);
							surface.DrawImage(iconRequest, iconRect, false).Commit(21);
						}
					}
				}
			}
			else
			{
				surface.DrawImage(request, badgeRect, false).RoundCorners(badgeRect, 0f, CornerStyle.None).Queue(20);
			}
			frameCount++;
		}

		private float ComputeNodeOffset(RenderSurface surface, ForceLayout.DrawPass pass, RectangleF bounds, float scale, bool selected)
		{
			// Counts badge slots; with two slots, a badge size of 10 and a label offset of 30 the
			// result is 50. Labels get no label offset.
			int num = 0;
			if (currentThought.ACType == 1)
			{
				num++;
			}
			if (settings.ShowNotes && currentThought.Info.HasNotes)
			{
				num++;
			}
			if (settings.ShowTags && currentThought.Info.TagCount > 0)
			{
				num++;
			}
			float num2 = 0f;
			if (currentThought.Kind != ThoughtNode.Model.ThoughtKind.Label)
			{
				num2 = ComputeLabelOffset(surface, selected, pass, bounds, scale);
			}
			float num3 = bounds.Height * ScaleFactor;
			return (float)num * num3 + num2;
		}

		public void ApplyForce(RenderSurface surface, RectangleF bounds, int alpha, int layer)
		{
			if (!currentThought.Info.IsPinned)
			{
				return;
			}
			// Shrinks to a square while keeping the bottom edge fixed; a 40×20 box becomes 14×14
			// if MaxSpeed is at least 14.
			bounds.Y += bounds.Height;
			bounds.Width = (bounds.Height = Math.Min(Math.Max(bounds.Width, bounds.Height) * 0.35f, MaxSpeed));
			bounds.Y -= bounds.Height;
			surface.Cursor = Cursors.WithAlpha(alpha, Cursors.Base);
			DrawCommand.RenderRequest request = new DrawCommand.RenderRequest
			{
				Source = ThoughtNode.ImageSource.PinBadge,
				Size = DefaultSize,
				BrainId = ((ThoughtNode.Model.BrainEntity)currentThought).BrainId,
				Mode = DrawCommand.RequestMode.Cached
			};
			if (!surface.Resources.Images.IsLoaded(request))
			{
				surface.Resources.Images.Request(request);
			}
			else
			{
				surface.DrawImage(request, bounds, false).Commit(layer);
			}
		}

		public void HighlightNeighbors(RenderSurface surface, bool expanded, RectangleF bounds, int count, int layer)
		{
			// Nothing is drawn when the setting is off, there are no children, or a collapsed node
			// has just one child; the text shown is count, not ChildCount.
			if (!settings.ShowChildCount || currentThought.Info.ChildCount == 0 || (!expanded && currentThought.Info.ChildCount == 1))
			{
				return;
			}
			float num = Math.Min(Math.Max(bounds.Height, bounds.Width) * 0.5f, host.FontSize * BaseRadius);
			// The text size is capped by the bounds and font, but never below 0.4 of the font
			// size.
			num = Math.Max(num, host.FontSize * 0.4f);
			string text = count.ToString();
			float num2 = surface.Resources.MeasureText(text, surface.Font, num).Width;
			float num3 = 2f;
			// Places the text in the bottom-right corner, inset by 2 units.
			float num4 = bounds.Right - num2 * 1f - num3;
			float num5 = bounds.Bottom - num * 1f - num3;
			surface.Cursor = __x__xx_x__x_xxxxxx_x_x;
			// Eight copies offset by one unit around the centre form a surround, and the centre
			// copy is then drawn over them with DefaultCursor.
			for (int i = -1; i < 2; i++)
			{
				for (int j = -1; j < 2; j++)
				{
					if (i != 0 || j != 0)
					{
						surface.DrawText(new ColorValue(num4 + (float)i, num5 + (float)j), surface.Font, num, text, 0f).Commit(layer);
					}
				}
			}
			surface.Cursor = DefaultCursor;
			surface.DrawText(new ColorValue(num4, num5), surface.Font, num, text, 0f).Commit(layer);
		}
	}
}
