/*
 * Holds the shared interaction state for thoughts in a plex and creates ThoughtInteract objects
 * that point back to this factory. Drag fields are read by CrossedThoughtDragDist, which compares
 * the farthest pointer travel against the layout's thought height; ClearDraggedThoughtState and
 * TryCancelDrag reset or flag that state. Long-press fields drive MaybeDrawLongPressIndicator,
 * which eases a ring with up to four labelled arrows in and out, and ResetLongPressVisuals clears
 * them. Hovering marks the thought and, through TryHighlightRelatedLinks, its links and
 * neighbours, while drops and pokes are passed on to background work, the brain context or the
 * current layout.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Client.General;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Graphics;
using WelreLio.Graphics.Primitives;
using WelreLio.Sys;
using Color = WelreLio.Graphics.Color;
using Layout = WelreLio.Client.Plex.Layouts.Layout;

namespace WelreLio.Client.Plex.Interaction
{
	public class ThoughtInteractFactory : PlexInteractionFactory
	{
		public PointF thoughtInteractDragStartLoc;
		public RectangleF oldThoughtInteractDragRect;
		public ThoughtRep thoughtInteractDragThoughtRep;
		public bool thoughtInteractDragged;
		public NodeRep thoughtInteractNodeHover_Animated;
		public Thought lastThoughtHighlight;
		public AttachmentSourceInfo prehoverItem;
		/// <summary>
		/// Also the centre of the long-press ring; while it is null MaybeDrawLongPressIndicator
		/// draws nothing.
		/// </summary>
		public PointF? longPressStart;
		public GateInteract longPressGateInteract;
		public bool needsLongPressVisual;
		public Fader longPressFader;
		public CardinalDirection longPressSelectedDirection;
		public string longPressExpandCollapseChosen;
		/// <summary>
		/// MaybeDrawLongPressIndicator reads regimeNames by index: 0 is drawn above (North), 1 left
		/// (West), 2 right (East), 3 below (South). A null entry skips that arrow, and the array
		/// needs at least four entries.
		/// </summary>
		public GateInteract[] regimeGates;
		public string[] regimeNames;

		public bool draggedThought;
		public LinkRep dragBelleRenRep;
		public LinkRelation dragBelleRenDir;
		public int dragThoughtGateNum;
		/// <summary>
		/// -1 is both the starting value and the value ClearDraggedThoughtState restores.
		/// </summary>
		public int dragThoughtZone = -1;

		public LinkRelation dragThoughtOldDir;
		public Guid dragThoughtMoving;

		public ThoughtRep dragParentIfSibling;
		public bool dragNotificationSent;
		public bool dragCancelled;
		public bool dragCancelHandled;
		/// <summary>
		/// CrossedThoughtDragDist only ever raises this value, so once a gesture passes the
		/// threshold it stays past it even if the pointer comes back.
		/// </summary>
		public float persistentMaxDistanceSquared;

		public ThoughtInteractFactory(Plex plex)
			: base(plex)
		{
		}

		/// <summary>
		/// The interact gets this factory so all interacts share the drag, hover and long-press
		/// state above.
		/// </summary>
		public ThoughtInteract Create(Guid id, ThoughtRep trep)
		{
			return new ThoughtInteract(this, id, trep);
		}

		/// <summary>
		/// longPressFader is dereferenced unconditionally, so it must be set before this runs.
		/// Clearing longPressStart and needsLongPressVisual is enough to stop the indicator from
		/// drawing.
		/// </summary>
		public void ResetLongPressVisuals()
		{
			longPressStart = null;
			longPressGateInteract = null;
			longPressExpandCollapseChosen = null;
			needsLongPressVisual = false;
			longPressFader.Reset();
			longPressSelectedDirection = CardinalDirection.Unknown;
		}

		public void ClearDraggedThoughtState()
		{
			dragBelleRenRep = null;
			dragBelleRenDir = LinkRelation.Unknown;
			dragThoughtZone = -1;
			dragThoughtOldDir = LinkRelation.Unknown;
			// new Guid() is Guid.Empty.
			dragThoughtMoving = new Guid();
			dragThoughtGateNum = 0;
			dragParentIfSibling = null;
			dragNotificationSent = false;
		}

		public void TryCancelDrag()
		{
			// Outside an active drag the call does nothing.
			if (draggedThought)
			{
				dragCancelled = true;
			}
		}

		/// <summary>
		/// Squared distances avoid a square root. Example: start (10,10) and current (40,50) give
		/// dx 30, dy 40, dist 2500; with a thoughtHeight of 40 the threshold is 1600, so this
		/// returns true.
		/// </summary>
		public bool CrossedThoughtDragDist(StageInputEvent sie)
		{
			float dx = sie.CurLocation.X - thoughtInteractDragStartLoc.X;
			float dy = sie.CurLocation.Y - thoughtInteractDragStartLoc.Y;
			float dist = dx * dx + dy * dy;
			persistentMaxDistanceSquared = Math.Max(dist, persistentMaxDistanceSquared);
			return persistentMaxDistanceSquared > Plex.CurrentLayout.thoughtHeight * Plex.CurrentLayout.thoughtHeight;
		}


		/// <summary>
		/// The sign arguments mirror the offsets around (cx, cy), so one set of offsets can draw
		/// the same stroke in any quadrant. Every line goes on layer 22.
		/// </summary>
		private static void LineHelper(float cx, float cy, float signx, float signy, float ox1, float oy1, float ox2, float oy2, Stage stage)
		{
			PathBuilder.CreateLine(cx + signx * ox1, cy + signy * oy1, cx + signx * ox2, cy + signy * oy2, stage).AddToLayer(22);
		}

		/// <summary>
		/// Centres horizontally by the measured width, but vertically by half the font size rather
		/// than a measured height.
		/// </summary>
		private static void CenterText(float x, float y, float fontSize, string text, Stage stage)
		{
			SizeF size = stage.PlatformGraphics.MeasureText(text, stage.FontName, fontSize);
			stage.CreateText(new PointF(x - 0.5f * size.Width, y - 0.5f * fontSize), stage.FontName, fontSize, text, 0f).AddToLayer(22);
		}

		private static float unitRaw(Stage stage)
		{
			// Base unit scaled by density, e.g. 48 at density 2, which makes CirclePopupRadius
			// 168.
			return 24.0f * stage.Density;
		}

		public static float CirclePopupRadius(Stage stage)
		{
			return unitRaw(stage) * 3.5f;
		}

		public void MaybeDrawLongPressIndicator(Stage stage)
		{
			if (!(needsLongPressVisual && longPressStart.HasValue))
			{
				return;
			}
			// The fader value is read before FadeUp or FadeDown below, so each frame shows the
			// level reached by the previous call.
			float v = longPressFader.Value;
			if (v > 1) v = 1;
			if (v < 0) v = 0;
			float f = (float) MathEx.Ease(v);
			// A redraw is requested on every call while the indicator is active, which keeps the
			// animation running.
			Plex.NeedsRedraw();
			if (longPressGateInteract == null && longPressExpandCollapseChosen == null)
			{
				// Fades in while no gate or expand/collapse choice is set, and fades out four
				// times faster once one is chosen.
				longPressFader.FadeUp(1.0f);
			}
			else
			{
				longPressFader.FadeDown(4.0f);
			}

			if (f <= 0.0f)
			{
				return;
			}

			var alphaEff = (int) (f * 255);
			var black = Color.FromArgb(alphaEff, 0, 0, 0);
			var white = Color.FromArgb(alphaEff, 255, 255, 255);

			stage.StrokeWidth = 1f;
			var blackAlpha = (int) (100 * f);
			stage.StrokeColor = Color.Transparent;
			stage.FillColor = Color.FromArgb(blackAlpha, 0, 0, 0);
			PointF center = longPressStart.Value;
			// r1 grows with f, and r2 = (3 - 2f) units moves the other way: at f = 1 both are one
			// unit; at f = 0.5, r1 is 0.5 and r2 is 2 units. While fading out after a choice, the
			// selected arrow grows as the others shrink.
			float r1 = f * unitRaw(stage);
			float r2 = (3.0f - 2.0f * f) * unitRaw(stage);
			// At full fade the outer disc radius 3.5 * r1 equals CirclePopupRadius; the inner disc
			// has radius r1.
			stage.CreateCircle(center, r1 * 3.5f).AddToLayer(22);
			stage.CreateCircle(center, r1 * 1).AddToLayer(22);

			// x = r1·√2/2, so the four diagonal strokes run at 45° from radius r1 to 3.5·r1 and
			// separate the four arrow sectors.
			float x = (float) (Math.Sqrt(2) * 0.5 * r1);
			stage.StrokeColor = Color.FromArgb(blackAlpha, 0, 0, 0);
			stage.FillColor = Color.FromArgb(blackAlpha, 0, 0, 0);
			PathBuilder.CreateLine(center.X - x * 1f, center.Y - x * 1f, center.X - x * 3.5f, center.Y - x * 3.5f, stage).AddToLayer(22);
			PathBuilder.CreateLine(center.X + x * 1f, center.Y + x * 1f, center.X + x * 3.5f, center.Y + x * 3.5f, stage).AddToLayer(22);
			PathBuilder.CreateLine(center.X + x * 1f, center.Y - x * 1f, center.X + x * 3.5f, center.Y - x * 3.5f, stage).AddToLayer(22);
			PathBuilder.CreateLine(center.X - x * 1f, center.Y + x * 1f, center.X - x * 3.5f, center.Y + x * 3.5f, stage).AddToLayer(22);

			if (regimeNames == null)
				return;
			// Pass 1 draws black shifted one pixel down and right as a shadow; pass 0 then draws
			// white on top.
			for (int pass = 1; pass >= 0; pass--)
			{
				stage.StrokeColor = pass == 1 ? black : white;
				stage.FillColor = pass == 1 ? black : white;

				if (regimeNames[2] != null)
				{
					float s = longPressSelectedDirection == CardinalDirection.East ? r2 : r1;
					// Shaft from 1.5s to 2.8s along the axis, then two head strokes meeting at its
					// tip; the other directions repeat this with swapped signs or axes.
					LineHelper(center.X + pass, center.Y + pass, +1, +1,         s * 1.5f, 0, s * 2.8f, 0, stage);
					LineHelper(center.X + pass, center.Y + pass, +1, +1f, s * 2.55f, s * .25f, s * 2.8f, 0, stage);
					LineHelper(center.X + pass, center.Y + pass, +1, -1f, s * 2.55f, s * .25f, s * 2.8f, 0, stage);
					CenterText(center.X + s * 2.2f + pass, center.Y + s * .5f + pass, s * .5f, regimeNames[2], stage);
				}

				if (regimeNames[1] != null)
				{
					float s = longPressSelectedDirection == CardinalDirection.West ? r2 : r1;
					LineHelper(center.X + pass, center.Y + pass, -1, +1, s * 1.5f, 0, s * 2.8f, 0, stage);
					LineHelper(center.X + pass, center.Y + pass, -1, +1, s * 2.55f, s * .25f, s * 2.8f, 0, stage);
					LineHelper(center.X + pass, center.Y + pass, -1, -1, s * 2.55f, s * .25f, s * 2.8f, 0, stage);
					CenterText(center.X - s * 2.2f + pass, center.Y + s * .5f + pass, s * .5f, regimeNames[1], stage);
				}

				if (regimeNames[0] != null)
				{
					float s = longPressSelectedDirection == CardinalDirection.North ? r2 : r1;
					LineHelper(center.X + pass, center.Y + pass, +1, -1, 0, s * 1.5f, 0, s * 2.5f, stage);
					LineHelper(center.X + pass, center.Y + pass, +1, -1, s * .25f, s * 2.25f, 0, s * 2.5f, stage);
					LineHelper(center.X + pass, center.Y + pass, -1, -1, s * .25f, s * 2.25f, 0, s * 2.5f, stage);
					CenterText(center.X + pass, center.Y - s * 3f + pass, s * .5f, regimeNames[0], stage);
				}

				if (regimeNames[3] != null)
				{
					float s = longPressSelectedDirection == CardinalDirection.South ? r2 : r1;
					LineHelper(center.X + pass, center.Y + pass, +1, +1, 0, s * 1.5f, 0, s * 2.5f, stage);
					LineHelper(center.X + pass, center.Y + pass, +1, +1, s * .25f, s * 2.25f, 0, s * 2.5f, stage);
					LineHelper(center.X + pass, center.Y + pass, -1, +1, s * .25f, s * 2.25f, 0, s * 2.5f, stage);
					CenterText(center.X + pass, center.Y + s * 2.9f + pass, s * .5f, regimeNames[3], stage);
				}
			}
		}

		public void TryHighlightRelatedLinks(Thought thought, LinkRep.DisplayStyle style, bool onlyLeaf = false, LinkRelation relationFilter = LinkRelation.Unknown)
		{
			// Returns quietly when there is no current layout.
			Layout layout = Plex.CurrentLayout;
			if (layout == null) return;
			if(Plex.CurrentLayout is Client.Plex.Layouts.ExpandedLayout)
				Plex.WakeCurrentLayout();
			Related related = Plex.GetFastRelated(thought, false);
			IReadOnlyList<Link> links = related.Links;

			foreach (Link link in links)
			{
				if (!Plex.HasLinkRep(link.Id)) continue;
				// Links that have no rep, or that do not touch this thought, are skipped.
				if (link.ThoughtIdA != thought.Id && link.ThoughtIdB != thought.Id) continue;

				Guid otherID = link.ThoughtIdA;
				if (otherID == thought.Id) otherID = link.ThoughtIdB;

				Plex.TryGetThoughtRep(otherID, out ThoughtRep otherRep, LayoutType.CenterPlex);

				if (relationFilter != LinkRelation.Unknown)
				{
					LinkRelation rel = link.Relation;
					// A Parent link whose B end is this thought matches a Child filter, not a
					// Parent filter; other relations are compared unchanged.
					if (rel == LinkRelation.Parent && link.ThoughtIdB == thought.Id) rel = LinkRelation.Child;

					if (rel != relationFilter)
					{
						continue;
					}

					if (otherRep != null && style == LinkRep.DisplayStyle.Highlighted)
					{
						Plex.Highlighter.MouseOverThought(otherRep, ThoughtRep.DisplayStyle.HalfOpaque);
					}
				}

				// Normal style also clears the neighbour's highlight, undoing the hover state.
				if (style == LinkRep.DisplayStyle.Normal)
				{
					if (otherRep != null)
					{
						Plex.Highlighter.MouseOverThought(otherRep, ThoughtRep.DisplayStyle.NoHighlight);
					}
				}

				// With onlyLeaf set, a link is kept only if at least one end is a leaf and its
				// spring, if any, is not slack.
				if (onlyLeaf)
				{
					int num = 0;
					if (Plex.IsLeaf(link.ThoughtIdA)) ++num;
					if (Plex.IsLeaf(link.ThoughtIdB)) ++num;
					if (num < 1) continue;
					Plex.TryGetSpringRep(link.Id, out SpringRep springRep);
					if (springRep != null && springRep.Slack) continue;
				}

				Plex.TryGetLinkRep(link.Id, out LinkRep linkRep);
				Plex.Highlighter.TrySetLinkStyle(linkRep, style);
			}
		}

		public void DragDropReleased(StageInputEvent sie)
		{
			// Only a release that carries a payload counts as a drop.
			if (!sie.Released || sie.Payload == null)
			{
				return;
			}

			if (sie.CurTag is ThoughtInteract || sie.CurTag is IconInteract)
			{
				// The tag is tested again inside the delegate to pick the target thought. sie is
				// captured, so the work uses the event as it stands when it runs.
				Plex.EnqueueBackgroundThreadWork(delegate
				{
					if (sie.CurTag is ThoughtInteract thoughtInteract)
					{
						Plex.PlexUiHelper.HandleDropOnThought(thoughtInteract.trep.Thought, sie.Payload, sie.PayloadDisposition);
					}
					else if (sie.CurTag is IconInteract iconInteract)
					{
						Plex.PlexUiHelper.HandleDropOnThought(iconInteract.ThoughtRep.Thought, sie.Payload, sie.PayloadDisposition);
					}

					// Highlights are cleared with Guid.Empty after the drop, on the same
					// background work item.
					Plex.ClearHighlights(new Guid());
					Plex.NeedsRedraw();
				});
			}
			else
			{
				Plex.EnqueueBackgroundThreadWork(delegate
				{
					Plex.PlexUiHelper.HandleDropOnPlex(sie.Payload, sie.PayloadDisposition);
					Plex.ClearHighlights(new Guid());
					Plex.NeedsRedraw();
				});
			}
		}


		public void PokeThought(ThoughtRep trep, bool hasBeenEnqueuedDuringAnimation, bool isKeyboardInteraction)
		{
			Guid id = trep == null ? Guid.Empty : trep.Thought.Id;
			// The first poke after a drag is swallowed and only clears the flag, so releasing a
			// drag does not also activate the thought.
			if (thoughtInteractDragged)
			{
				thoughtInteractDragged = false;
				return;
			}

			if (Plex.HasLinkRep(id))
			{
				Plex.ClearHighlights(id);
				Plex.NeedsRedraw();
				return;
			}

			// A thought from another layout is activated in the brain context instead of being
			// poked in place.
			if (trep.ParentLayout != Plex.CurrentLayout)
			{
				try
				{
					Plex.BrainContext.ActivateThought(id, true, null);
				}
				catch (PrivateThoughtException)
				{
					// A PrivateThoughtException is ignored only for thoughts in a VerticalLayout;
					// from any other layout it is rethrown.
					if (!(trep.ParentLayout is WelreLio.Client.Plex.Layouts.VerticalLayout))
					{
						throw;
					}
				}

				return;
			}

			Plex.CurrentLayout.PokeThought(trep, hasBeenEnqueuedDuringAnimation, isKeyboardInteraction);
		}

		public void DoThoughtInteractHover(ThoughtRep trep, bool onlyLeaf = false, LinkRelation relation = LinkRelation.Unknown)
		{
			thoughtInteractNodeHover_Animated = trep as NodeRep;
			if (thoughtInteractNodeHover_Animated != null)
			{
				// Setting Fixed on a hovered node keeps it pinned while it is highlighted.
				thoughtInteractNodeHover_Animated.Fixed = true;
				Plex.Highlighter.MouseOverThought(thoughtInteractNodeHover_Animated, ThoughtRep.DisplayStyle.Highlighted);
			}

			Guid id = trep.Thought.Id;
			Thought thought = trep.Thought;
			Plex.ClearHighlights(id);
			if (Plex.IsInAnyOfFourLayouts(id))
			{
				// The factory is looked up through Plex, so lastThoughtHighlight is stored on the
				// registered instance.
				ThoughtInteractFactory factory = Plex.GetFactory<ThoughtInteractFactory>();
				factory.lastThoughtHighlight = thought;
				Plex.ChangeThoughtHighlight(id, ThoughtRep.DisplayStyle.HalfOpaque);
				Plex.Highlighter.MouseOverThought(trep, ThoughtRep.DisplayStyle.Highlighted);
				bool found = Plex.TryGetThoughtRep(id, out ThoughtRep thoughtRepToHighlight, LayoutType.CenterPlex);

				// Related links are highlighted only when the CenterPlex rep for this id is the
				// hovered rep itself.
				if (found && thoughtRepToHighlight == trep)
				{
					TryHighlightRelatedLinks(thought, LinkRep.DisplayStyle.Highlighted, onlyLeaf, relation);
				}

				Plex.TryShowExpandCollapseStyle(id);
			}
		}
	}
}
