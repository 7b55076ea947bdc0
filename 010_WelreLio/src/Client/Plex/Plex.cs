using CoreFx.System.Drawing;

using Newtonsoft.Json;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using WelreLio.Client.Plex.Interaction;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Core;
using WelreLio.Core.Integration;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Date;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Performance;
using WelreLio.Core.Response;
using WelreLio.Graphics;
using WelreLio.Graphics.Imaging;
using WelreLio.Graphics.Primitives;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

using EntityType = WelreLio.Core.Model.Attachment.SourceKind;

namespace WelreLio.Client.Plex
{
	/// <summary>
	/// Stage controller that owns one Stage plus the layout queue, the side layouts and the hover,
	/// focus, context, keyboard-navigation and selection state that the action commands act on.
	/// </summary>
	public class Plex : IStageController
	{
		public const float DEFAULT_FONT_SIZE = 16f;

		private const bool DIAGNOSTIC_FPS = false;

		/// <summary>
		/// Lower bound, in seconds, for a layout's animEnd after AnimateLayouts shares the
		/// remaining time among queued layouts. Roughly one thirtieth of a second, so no queued
		/// layout gets a zero or near-zero duration.
		/// </summary>
		private const float MIN_FRAME_TIME = 0.033333335f;

		/// <summary>
		/// Largest progress value passed to AddToStage since LoadThoughtGraph last reset it. The
		/// side layouts are drawn with it, so their animation never steps backwards while the main
		/// layout's eased time moves.
		/// </summary>
		private float minTime;

		/// <summary>
		/// Keyboard-navigation indicator position that has been committed. The indicator animates
		/// from here toward oldKBNavAnim_TempLoc.
		/// </summary>
		private PointF? oldKBNavAnim_Loc;

		/// <summary>
		/// Target or in-progress indicator position, passed by ref to MaybeDrawKBNavIndicator. It
		/// is copied into oldKBNavAnim_Loc once a frame reaches progress 0.999.
		/// </summary>
		private PointF? oldKBNavAnim_TempLoc;

		/// <summary>
		/// Speed factor used for keyboard-navigation relayouts, selection changes and
		/// TryScrollDelta. These animations run at one eighth of a normal cycle.
		/// </summary>
		public const float KeyNavCycleRatio = 0.125f;

		/// <summary>
		/// ExpandedLayout animations last CycleSeconds times this value, which leaves the physics
		/// worker time to settle the layout.
		/// </summary>
		public const float AnimatedLayoutCycles = 5f;

		/// <summary>
		/// Eased progress (0 to 1) of the last frame drawn. AnimateLayouts(layout, ...) reads it to
		/// retime the layout in flight and to shorten the new layout's duration.
		/// </summary>
		private float lastTime = 0f;
		/// <summary>
		/// Set when a layout is queued onto an empty queue, so the next frame switches to it at
		/// once without cleaning up the outgoing layout.
		/// </summary>
		private bool pleaseDequeue;

		private const float extraMaxTimeSeconds = 3f;

		/// <summary>
		/// Wall-clock end of the current "extra animation" window. It is null until the window is
		/// first requested, and SmartStopAnimation and the extra-animation action read it.
		/// </summary>
		private DateTime? extraAnimationEnd;

		/// <summary>
		/// True while frames are driven by the extra-animation action rather than by layout
		/// animation. Any layout animation clears it first.
		/// </summary>
		private bool isExtraAnimating;

		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.Plex.Plex");

		private readonly CoreSettings coreSettings;

		/// <summary>
		/// Each PlexInteractionFactory subclass paired with its constructor that takes a Plex.
		/// Filled once per process by the static constructor.
		/// </summary>
		private static readonly List<Tuple<Type, ConstructorInfo>> plexInteractionFactoryTypes;

		/// <summary>
		/// Brain settings last given to LoadThoughtGraph or Init. Colors and the font name are read
		/// from here on every restage.
		/// </summary>
		private BrainSettings brainSettingsCache;

		public BrainSettings.ColorSettings Colors { get; private set; }

		/// <summary>
		/// Rebuilds the whole stage for one frame at progress time (0 to 1). It draws the
		/// background, the main layout, the keyboard indicator, the side-layout panels, the pins,
		/// past-thought and selected lists, the dragged gate link and the long-press indicator,
		/// then clears needsAddToStage.
		/// </summary>
		private void AddToStage(float time)
		{
			Colors = brainSettingsCache.Colors;
			stage.Clear();

			stage.BackgroundGradientEdgeColor = Colors.PlexBackgroundTopBottom;
			stage.BackgroundGradientCenterColor = Colors.PlexBackgroundCenter;

			// With no main layout, only the background gradient is drawn.
			if (CurrentLayout == null)
			{
				return;
			}

			CurrentLayout.AddToStage(stage, time);

			// draw keynav indicator
			var expLayout = CurrentLayout as ExpandedLayout;
			// ExpandedLayout supplies its own keyboard-navigation progress, because its animation
			// runs for several cycles while the physics settles.
			CurrentLayout.MaybeDrawKBNavIndicator(CurrentKeyNavTuple,
				oldKBNavAnim_Loc,
				ref oldKBNavAnim_TempLoc,
				expLayout != null ? expLayout.KeyNavTime() : time);

			// Commit the indicator's position only when the frame is effectively finished.
			// PanLayout's default progress of 0.9975 stays below this threshold, so panning never
			// commits it.
			if (time >= 0.999f)
			{
				oldKBNavAnim_Loc = oldKBNavAnim_TempLoc;
			}

			DrawWhitePanelRectanglesForPinsAndPastThoughts();
			// The pan interaction's drag area always tracks the current main layout bounds, which
			// change as the side lists appear or disappear.
			GetFactory<PanInteractFactory>().AddDragRect(stage, CurrentMainLayoutBounds);

			// Side layouts use the highest progress seen, so a smaller time from a restarted
			// animation does not rewind them.
			minTime = Math.Max(minTime, time);
			if (PlexUiHelper.ShouldShowPastThoughts() && pastThoughts != null)
			{
				pastThoughts.AddToStage(stage, minTime);
			}

			if (PlexUiHelper.ShouldShowPins() && pins != null)
			{
				pins.AddToStage(stage, minTime);
			}

			if (selectedThoughtsLayout != null)
			{
				selectedThoughtsLayout.AddToStage(stage, minTime);
			}

			GetFactory<IconInteractFactory>().AddMouseOverIcon(stage);
			// While a gate link is being dragged, two circles are drawn at its far gate on layer
			// 7: one at the normal gate radius and one at the enlarged highlighted radius.
			if (GetFactory<GateInteractFactory>().interactiveLink != null)
			{
				var link = GetFactory<GateInteractFactory>().interactiveLink;
				link.AddToStage(CurrentLayout.PanOffset, this, stage);
				stage.StrokeColor = Color.FromArgb(255, Colors.GateNormal);
				stage.FillColor = Color.Transparent;
				stage.CreateCircle(link.ThoughtRepB.GetGate(link.gateB), link.ThoughtRepA.GateCircleRadius)
					.AddToLayer(7);
				stage.StrokeColor = Color.FromArgb(255, Colors.GateHighlighted);
				stage.CreateCircle(link.ThoughtRepB.GetGate(link.gateB),
						link.ThoughtRepA.GateCircleRadius * ThoughtRep.GATE_HIGHLIGHTED_RADIUS_MULTIPLIER)
					.AddToLayer(7);
			}

			GetFactory<ThoughtInteractFactory>().MaybeDrawLongPressIndicator(stage);

			needsAddToStage = false;
		}

		/// <summary>
		/// Draws translucent white backdrops for the pins strip (from y 0 down to the top of the
		/// main bounds) and the past-thoughts strip (from the main bottom to the stage height).
		/// Each gets two 1px separator lines, darker at the edge and lighter one pixel inward. For
		/// example, with a main top of 60 the pin strip is (left, 0, width, 60), with lines at y 60
		/// and y 61.
		/// </summary>
		public void DrawWhitePanelRectanglesForPinsAndPastThoughts()
		{
			if (PlexUiHelper.ShouldShowPins() && pins != null && pins.LayoutThoughtCount > 0)
			{
				stage.StrokeColor = Color.Transparent;
				stage.FillColor = Color.FromArgb(84, Color.White);
				stage.StrokeWidth = 1.5f;
				float bottom = CurrentMainLayoutBounds.Top;
				float left = CurrentMainLayoutBounds.Left;
				float right = CurrentMainLayoutBounds.Right;
				// Layer 0 puts the backdrop beneath everything, and layer 12 keeps the separator
				// lines above the thoughts.
				stage.CreateRectangle(new RectangleF(left, 0, right - left, bottom), 0, 0).AddToLayer(0);

				stage.StrokeWidth = 1;
				stage.FillColor = stage.StrokeColor = Color.FromArgb(64, Color.Black);

				PathBuilder.CreateLine(left, bottom + 0, right, bottom + 0, stage).AddToLayer(12);

				stage.FillColor = stage.StrokeColor = Color.FromArgb(32, Color.Black);
				PathBuilder.CreateLine(left, bottom + 1, right, bottom + 1, stage).AddToLayer(12);
			}

			if (PlexUiHelper.ShouldShowPastThoughts() && pastThoughts != null && pastThoughts.LayoutThoughtCount > 0)
			{
				stage.StrokeColor = Color.Transparent;
				stage.FillColor = Color.FromArgb(84, Color.White);
				stage.StrokeWidth = 1.5f;
				float top = CurrentMainLayoutBounds.Bottom;
				float left = CurrentMainLayoutBounds.Left;
				float right = CurrentMainLayoutBounds.Right;
				stage.CreateRectangle(new RectangleF(left, 0 + top, right - left, this.stage.Height - top), 0, 0)
					.AddToLayer(0);

				stage.StrokeWidth = 1;
				stage.FillColor = stage.StrokeColor = Color.FromArgb(64, Color.Black);

				PathBuilder.CreateLine(left, top - 0, right, top - 0, stage).AddToLayer(12);

				stage.FillColor = stage.StrokeColor = Color.FromArgb(32, Color.Black);
				PathBuilder.CreateLine(left, top - 1, right, top - 1, stage).AddToLayer(12);
			}
		}

		public bool IsValidScrollLayout(ScrollLayout target)
		{
			// Only the central layout or the selected-thoughts list may be scrolled, and a null
			// target never counts even when both are null.
			return (CurrentLayout == target || selectedThoughtsLayout == target) && target != null;
		}

		/// <summary>
		/// Drops any special or suppressing animation mode, clears the icon interaction's pending
		/// state and restarts the animation clock, so normal layout animation resumes from time
		/// zero. Nothing happens when neither mode is active.
		/// </summary>
		public void ResetSpecialAnimation()
		{
			if (SuppressNormalAnimation
			    || (SpecialAnimationAction != null))
			{
				SuppressNormalAnimation = false;
				SpecialAnimationAction = null;
				GetFactory<IconInteractFactory>().iconInteractContract = false;
				GetFactory<IconInteractFactory>().ThoughtRep = null;
				StartAnimation();
			}
		}

		/// <summary>
		/// Throws away every queued layout except the newest. If any were dropped, the current
		/// layout is marked done so the next frame moves straight to the remaining one. Returns
		/// whether anything was dropped.
		/// </summary>
		public bool DequeueExtraLayouts()
		{
			var deQ = false;
			while (layoutQ.Count > 1)
			{
				layoutQ.Dequeue();
				deQ = true;
			}

			if (deQ)
			{
				CurrentLayout.doneAnimating = true;
				CurrentLayout.AnimationCleanup();
			}

			return deQ;
		}

		/// <summary>
		/// True only for layout-driven animation, not while a special action or the extra-animation
		/// window is producing frames.
		/// </summary>
		public bool IsNormallyAnimating => IsAnimating && SpecialAnimationAction == null && !isExtraAnimating;
		public Action<double> SpecialAnimationAction { get; set; }
		public bool SuppressNormalAnimation { get; set; }

		public float CycleSeconds => coreSettings.PlexCycleSeconds;

		public bool CurvedLinks => coreSettings.CurvedLinks;

		/// <summary>
		/// Per-frame step. The time is seconds since the last StartAnimation, and a special action,
		/// when set, replaces normal animation for this frame.
		/// </summary>
		private void Animate()
		{
			var time = DateTime.UtcNow.Subtract(animationStartTime).TotalSeconds;
			if (SpecialAnimationAction != null)
			{
				SpecialAnimationAction(time);
				return;
			}

			if (SuppressNormalAnimation)
			{
				return;
			}

			AnimateLayouts(time);
		}

		/// <summary>
		/// Restarts physics for an ExpandedLayout and makes sure frames are running so the physics
		/// can be seen. Other layouts are left alone.
		/// </summary>
		public void WakeCurrentLayout()
		{
			if (CurrentLayout is ExpandedLayout)
			{
				(CurrentLayout as ExpandedLayout).RefreshAnimationAndPhysics();

				if (!IsAnimating)
				{
					StartAnimation();
				}
			}
		}

		/// <summary>
		/// While animating, every frame restages anyway, so only an idle plex needs the restage
		/// flag and a redraw.
		/// </summary>
		public void RestageAndRender()
		{
			if (!IsAnimating)
			{
				NeedsAddToStage();
			}
		}

		/// <summary>
		/// Requests the default three-second window of extra frames.
		/// </summary>
		public void RequestALittleExtraAnimation()
		{
			RequestALittleExtraAnimation(extraMaxTimeSeconds);
		}

		/// <summary>
		/// Sets the extra-animation window to end deltaSeconds from now. If layouts are animating
		/// normally, only the end time changes, and SmartStopAnimation turns what is left into
		/// extra frames when they finish. Otherwise a per-frame action restages until the window
		/// passes. If a special action is already installed, only the end moves; an existing extra
		/// action reads the new end on its next frame.
		/// </summary>
		public void RequestALittleExtraAnimation(double deltaSeconds)
		{
			var ts = new TimeSpan((long)(deltaSeconds * TimeSpan.TicksPerSecond));
			extraAnimationEnd = DateTime.UtcNow.Add(ts);

			if (IsNormallyAnimating)
			{
				return;
			}

			if (SpecialAnimationAction == null)
			{
				if (!SuppressNormalAnimation)
				{
					SuppressNormalAnimation = true;
					isExtraAnimating = true;
					StartAnimation();

					// The argument is ignored; the action compares the wall clock with
					// extraAnimationEnd, so later requests extend a running window.
					SpecialAnimationAction = dummyTime =>
					{
						if ((float)DateTime.UtcNow.Subtract(extraAnimationEnd.Value).TotalSeconds > 0f)
						{
							ClearExtraAnimation();
							return;
						}

						NeedsAddToStage();
					};
				}
			}
		}

		/// <summary>
		/// Ends the extra window and stops all frames. Layout animation restarts later through
		/// StartAnimation.
		/// </summary>
		public void ClearExtraAnimation()
		{
			SpecialAnimationAction = null;
			SuppressNormalAnimation = false;
			isExtraAnimating = false;
			StopAnimation();
		}

		/// <summary>
		/// Stops normal animation, then keeps frames running for whatever is left of an extra
		/// window, unless layouts are still queued. The sign is reversed: remaining is now minus
		/// end, so it is negative while time is left. For example, 1.2 s left gives remaining -1.2
		/// and a new 1.2 s request.
		/// </summary>
		public void SmartStopAnimation()
		{
			if (IsNormallyAnimating)
			{
				StopAnimation();
			}

			if (extraAnimationEnd == null || layoutQ.Count > 0)
			{
				return;
			}

			var remaining = (float)DateTime.UtcNow.Subtract(extraAnimationEnd.Value).TotalSeconds;
			if (remaining >= 0)
			{
				return;
			}

			RequestALittleExtraAnimation(-remaining);
		}

		/// <summary>
		/// Queues a new main layout and retimes the animations in flight so the queue drains
		/// quickly. Every queued layout's animEnd is divided by the queue length and the current
		/// layout's by the length plus one, each floored at MIN_FRAME_TIME. The current layout's
		/// animStart is then moved so that its present progress is kept.
		/// </summary>
		public void AnimateLayouts(Layout layout, bool animate, float speed)
		{
			if (isExtraAnimating)
			{
				ClearExtraAnimation();
			}

			if (CurrentLayout != null && CurrentLayout.doneAnimating)
				lastTime = 0;

			float denom = (CurrentLayout == null)
				?
				1
				: (CurrentLayout.animEnd - CurrentLayout.animStart);

			float oldLastTime = (CurrentLayout == null)
				?
				0f
				: ((lastTime - CurrentLayout.animStart) / denom);

			// A zero-length span would make the ratio above a division by zero, so progress is
			// treated as zero instead.
			if (CurrentLayout != null && CurrentLayout.animStart == CurrentLayout.animEnd)
			{
				oldLastTime = 0;
			}

			foreach (var l in layoutQ)
			{
				if (CurrentLayout != l)
				{
					l.animEnd /= layoutQ.Count;
					if (l.animEnd < MIN_FRAME_TIME)
					{
						l.animEnd = MIN_FRAME_TIME;
					}
				}
			}

			if (CurrentLayout != null)
			{
				CurrentLayout.animEnd /= layoutQ.Count + 1;
				if (CurrentLayout.animEnd < MIN_FRAME_TIME)
				{
					CurrentLayout.animEnd = MIN_FRAME_TIME;
				}

				// Solve for the start that keeps progress at oldLastTime with the shorter end.
				// Example: start 0, end 1, lastTime 0.5 and one queued layout give end 0.5 and
				// start (0.5 - 0.25) / 0.5 = 0.5.
				CurrentLayout.animStart = lastTime - CurrentLayout.animEnd * oldLastTime;
				CurrentLayout.animStart /= (1 - oldLastTime);
			}

			// The new layout gets only the unfinished share of a cycle. For example, speed 0.125,
			// CycleSeconds 1 and lastTime 0.2 give animEnd 0.1 s.
			layout.animEnd = speed * CycleSeconds * (1 - lastTime);

			// Expanded layouts ignore speed, run for five cycles, and replace any pending physics
			// work with their own first step.
			if (layout is ExpandedLayout)
			{
				layout.animEnd = CycleSeconds * AnimatedLayoutCycles;
				physicsWorker.ClearQueue();
				physicsWorker.AddWork(layout as ExpandedLayout);
			}

			layout.animStart = 0f;

			// Only a layout queued onto an empty queue is switched to immediately; a layout queued
			// behind others waits its turn.
			if (layoutQ.Count == 0)
			{
				pleaseDequeue = true;
			}
			else
			{
				pleaseDequeue = false;
			}

			if (!animate)
			{
				layout.animEnd = 0;
				layout.animStart = 0;
			}

			layoutQ.Enqueue(layout);

			// Without animation the queue is drained at once. Each layout computes its changes
			// against the one before it, so the final CurrentLayout's state is correct even though
			// no frames were shown.
			if (!animate)
			{
				var prevLayout = CurrentLayout;
				while (layoutQ.Count > 1)
				{
					var nextLayout = layoutQ.Dequeue();
					nextLayout.CalculateLayoutAnimationChanges(stage, prevLayout);
					prevLayout = nextLayout;
				}

				CurrentLayout = prevLayout;
			}

			if (!IsAnimating)
			{
				StartAnimation();
			}
		}

		/// <summary>
		/// Frame driver for layout animation. It switches to the next queued layout when the
		/// current one has finished, is marked done, is missing, or a switch was requested. Then it
		/// computes linear progress t and eased progress t2, draws at t2, and runs the completion
		/// work once the queue is empty and time has passed animEnd.
		/// </summary>
		private void AnimateLayouts(double time)
		{
			if (isExtraAnimating)
			{
				ClearExtraAnimation();
			}

			var resetClick = true;
			var dequeueTime = (double)0;
			if (pleaseDequeue || CurrentLayout == null || time >= CurrentLayout.animEnd || CurrentLayout.doneAnimating)
			{
				// An immediate switch skips cleanup of the outgoing layout. Otherwise it is
				// cleaned up, and frames stop if its time is over, although the restart below
				// resumes them when more layouts are queued.
				if (CurrentLayout != null && !pleaseDequeue)
				{
					CurrentLayout.AnimationCleanup();
					if (time >= CurrentLayout.animEnd)
						SmartStopAnimation();
				}

				if (layoutQ.Count > 0)
				{
					// Restarting the clock makes the time on the next frame count from this
					// switch.
					StartAnimation();
					var oldLayout = CurrentLayout;
					Layout newLayout = null;
					newLayout = layoutQ.Dequeue();
					if (newLayout != null)
					{
						CurrentLayout = newLayout;
						PlexUiHelper.RefreshUi();

						time = 0;
						var startTime = DateTime.UtcNow;
						CurrentLayout.CalculateLayoutAnimationChanges(stage, oldLayout);
						// The time spent diffing against the old layout is measured so both
						// animation bounds can be shifted by it below, which keeps a slow diff
						// from eating into the visible animation.
						dequeueTime += Math.Max(0, DateTime.UtcNow.Subtract(startTime).TotalSeconds);

						// When more layouts are waiting, easing is skipped for this layout, so
						// chained transitions run linearly instead of slowing at each step.
						if (layoutQ.Count >= 1)
						{
							resetClick = false;
						}
					}
				}
			}

			if (CurrentLayout != null)
			{
				CurrentLayout.animEnd += (float)dequeueTime;
				CurrentLayout.animStart += (float)dequeueTime;
			}

			var done = false;
			if ((CurrentLayout == null) || (layoutQ.Count == 0 && (time >= CurrentLayout.animEnd)))
			{
				SmartStopAnimation();
				done = true;
			}

			if (CurrentLayout == null)
			{
				return;
			}

			var t = (double)1;
			if (CurrentLayout.animEnd != CurrentLayout.animStart)
			{
				// Linear progress through [animStart, animEnd]. An empty span leaves it at 1, and
				// a non-positive animEnd (an unanimated layout) forces 1.
				t = (time - CurrentLayout.animStart) / (CurrentLayout.animEnd - CurrentLayout.animStart);
			}

			if (t < 0)
			{
				t = 0;
			}

			if (CurrentLayout.animEnd <= 0)
			{
				t = 1;
			}

			// Reaching the end marks the layout done and cleans it up, which lets the next frame
			// switch to a queued layout.
			if (t >= 1)
			{
				t = 1;
				CurrentLayout.doneAnimating = true;
				CurrentLayout.AnimationCleanup();
			}

			// The visual progress t2 completes within one cycle even when animEnd is longer, such
			// as an expanded layout's five cycles. Example: CycleSeconds 0.5, animEnd 2.5, time
			// 0.25 give t 0.1 but t2 0.5.
			var killTime = CurrentLayout.animEnd;
			if (killTime > CycleSeconds)
			{
				killTime = CycleSeconds;
			}

			var t2 = (double)1;
			if (killTime != CurrentLayout.animStart)
			{
				t2 = (time - CurrentLayout.animStart) / (killTime - CurrentLayout.animStart);
			}

			if (t2 < 0)
			{
				t2 = 0;
			}

			if (CurrentLayout.animEnd <= 0)
			{
				t2 = 1;
			}

			if (t2 >= 1)
			{
				t2 = 1;
			}


			if (resetClick)
			{
				t2 = WelreLio.Sys.MathEx.Ease(t2);
			}

			// The eased value is kept, because AnimateLayouts(layout, ...) retimes the next queued
			// layout against what was actually drawn.
			lastTime = (float)t2;

			AddToStage(lastTime);

			if (done)
			{
				// Completion work (gate refresh, wandering, pinpoint, pending link focus) runs
				// only after the queue is empty and the last layout has finished.
				DoneAnimating_LoadStuff();
			}
		}

		public PlexUiHelper PlexUiHelper { get; set; }

		public BrainContext BrainContext { get; private set; }

		/// <summary>
		/// Reports false until brain colours are loaded. After that, the stage's average background
		/// brightness below 128 counts as dark.
		/// </summary>
		public bool IsBackgroundTopDark()
		{
			if (brainSettingsCache == null || brainSettingsCache.Colors == null)
			{
				return false;
			}

			if (stage.AverageBackgroundColor.Brightness < 128)
			{
				return true;
			}

			return false;
		}

		public Color BackgroundColorForLists => stage.AverageBackgroundColor;

		/// <summary>
		/// Only changes of state have side effects: turning wandering on starts the UI mode and
		/// jumps to a random thought at once, and turning it off ends the UI mode.
		/// </summary>
		public bool IsWandering
		{
			get => isWandering;
			set
			{
				if (isWandering == false && value != false)
				{
					PlexUiHelper.StartWander();
					wanderer.ActivateRandomThought();
				}
				else if (isWandering && value == false)
				{
					PlexUiHelper.EndWander();
				}

				isWandering = value;
			}
		}

		private Wanderer wanderer;

		private bool isWandering;

		public IImageManager ImageManager => stage.PlatformGraphics.ImageManager;

		private AttachmentSourceInfo focusedItem;

		private AttachmentSourceInfo hoverItem;

		/// <summary>
		/// Set by the host. While it returns true, HoverItem reports nothing, so actions fall
		/// through to the keyboard, context or focused item.
		/// </summary>
		public Func<bool> IsNotesViewFocused;

		private AttachmentSourceInfo contextItem;

		public PlatformInfo PlatformInfo { get; }
		public NotificationManager NotificationManager { get; }

		public string DefaultFont { get; }

		private KeyNavTuple CurrentKeyNavTuple = KeyNavTuple.InvisibleActive;
		/// <summary>
		/// Button-up events that arrive during normal animation, held for replay once frames stop.
		/// Created on first use.
		/// </summary>
		private ConcurrentQueue<StageInputEvent> eventQueue;

		/// <summary>
		/// Thought to refocus when a focused link is cleared with refocusing requested.
		/// </summary>
		private Guid lastFocusedThoughtId;

		/// <summary>
		/// Hover debounce: a candidate hover item must stay the same for
		/// HOVER_ITEM_MINIMUM_SWITCH_TIME_SECONDS before it becomes the hover item, and the two
		/// flags stop the commit and the UI refresh from repeating.
		/// </summary>
		private DateTime lastSameHover = DateTime.UtcNow;
		private bool noHoverUpdateNeeded;
		private bool noHoverItemChangeNeeded;
		private AttachmentSourceInfo potentialHoverItem;
		private const float HOVER_ITEM_MINIMUM_SWITCH_TIME_SECONDS = 0.15f;

		private const float ANIMATION_END = 1f;

		/// <summary>
		/// Thought ids captured from a layout and added to SafeOneWayLinkSources until cleared.
		/// </summary>
		private HashSet<Guid> extraSafeOneWaySources = new HashSet<Guid>();

		private Dictionary<Type, PlexInteractionFactory> plexInteractionFactories;

		private DateTime lastScaleEvent = DateTime.UtcNow;

		/// <summary>
		/// Most-recently-used list of per-active-thought scroll offsets, one int per scroll zone,
		/// holding at most MAX_SCROLL_EVENTS entries. ChangeScrollOffset moves entries to the front
		/// and GetScrollOffsets reads them back.
		/// </summary>
		private List<KeyValuePair<Guid, int[]>> scrollPositions;

		/// <summary>
		/// Layouts waiting to become CurrentLayout. Keyboard navigation is ignored while it is
		/// non-empty, and scrolling is dropped once it grows beyond MAX_SCROLL_EVENTS.
		/// </summary>
		private Queue<Layout> layoutQ;
		/// <summary>
		/// Thought id and layout pairs waiting for a pinpoint or ripple animation. A null layout
		/// means whatever layout is current when the animation starts.
		/// </summary>
		private HashSet<Tuple<Guid, Layout>> needPinpoint = new HashSet<Tuple<Guid, Layout>>();

		private HashSet<Tuple<Guid, Layout>> needRipple = new HashSet<Tuple<Guid, Layout>>();
		private Layout currentLayout;
		private LinearLayout pastThoughts;
		private LinearLayout pins;

		private List<Guid> selectedThoughtIds = new List<Guid>();
		private HashSet<Guid> deletedThoughtIds = new HashSet<Guid>();

		private VerticalLayout selectedThoughtsLayout;

		public const float MIN_FONT_SIZE = 8f;
		public const float MAX_FONT_SIZE = 30f;

		/// <summary>
		/// Snapshots from the last LoadThoughtGraph. Side layouts diff against the old lists, and
		/// the size, font, ratio, graph and scroll values decide whether anything has changed.
		/// </summary>
		private Layout oldPastThoughts;
		private int[] lastScrollOffsets;
		private PointF? oldWH;
		private float oldFontSize;
		private float oldActiveThoughtRatio;
		private ThoughtGraph lastThoughtGraph;
		private LinearLayout oldPins;

		/// <summary>
		/// Progress value used while a pan drag is in progress. It is below AddToStage's 0.999
		/// commit threshold, so the keyboard indicator is not committed mid-drag.
		/// </summary>
		public const float PAN_LAYOUT_CURRENTLY_PANNING = 0.9975f;
		public const float PAN_LAYOUT_DONE_PANNING = 1f;

		/// <summary>
		/// Creates the stage, the layout queue, the highlighter and one instance of every
		/// interaction factory. BrainContext, the workers and UserState do not exist until Init.
		/// </summary>
		public Plex(IGraphicsManager graphicsManager, CoreSettings coreSettings, PlatformInfo platformInfo,
			NotificationManager notificationManager, INativeClientUtilities nativeClientUtilities)
		{
			stage = graphicsManager.CreateStage();
			this.coreSettings = coreSettings;
			PlatformInfo = platformInfo;
			NotificationManager = notificationManager;
			DefaultFont = nativeClientUtilities.GetDefaultFont();
			layoutQ = new Queue<Layout>();
			Highlighter = new Highlighter(this);
			InitializePlexInteractionFactories();
			ClearScrollPositions();
		}

		public PlexPersistentUserState UserState { get; private set; }

		/// <summary>
		/// The settings cache and UserState must exist before the workers start, and the workers
		/// before RefreshWallpaper, which queues onto genericWorker.
		/// </summary>
		public void Init(BrainContext ctx)
		{
			BrainContext = ctx;
			brainSettingsCache = BrainContext.CurrentBrainSettings;
			UserState = new PlexPersistentUserState();

			wanderer = new Wanderer(ctx);
			logger.Debug(LogMessage.Create("loading brain plex for brainId: {0}", BrainContext.Brain.Id));

			InitializeWorkers();
			RefreshWallpaper();
			ImageManager.ImageLoaded += HandleImageLoaded;
		}

		public void Uninitialize()
		{
			ImageManager.ImageLoaded -= HandleImageLoaded;
		}

		/// <summary>
		/// Only images tagged with this brain's id (such as the wallpaper key) cause a restage plus
		/// a short extra animation to show them.
		/// </summary>
		private void HandleImageLoaded(object sender, ImageLoadedEventArgs e)
		{
			if (e.SourceId == BrainId)
			{
				RestageAndRender();
				RequestALittleExtraAnimation();
			}
		}

		public bool EventsIndicators => coreSettings.EventsIndicators;

		public bool NotesIndicators => coreSettings.NotesIndicators;

		public TagPresentPreferences TagPresentation => coreSettings.TagPresentation;

		public TagPresentPreferences TagIconPresentation => coreSettings.TagIconPresentation;

		/// <summary>
		/// Creates one instance of every discovered factory subclass, keyed by its exact type.
		/// GetFactory&lt;T&gt; therefore works only for concrete subclasses, and an unknown T
		/// throws KeyNotFoundException.
		/// </summary>
		private void InitializePlexInteractionFactories()
		{
			plexInteractionFactories = new Dictionary<Type, PlexInteractionFactory>();
			foreach (var t in plexInteractionFactoryTypes)
			{
				var interaction = t.Item2.Invoke(new object[] { this }) as PlexInteractionFactory;
				plexInteractionFactories.Add(t.Item1, interaction);
			}
		}

		/// <summary>
		/// Scans the assembly that holds PlexInteractionFactory once per process and records each
		/// subclass with its constructor that takes a single Plex. Instance creation later invokes
		/// that constructor.
		/// </summary>
		static Plex()
		{
			plexInteractionFactoryTypes = new List<Tuple<Type, ConstructorInfo>>();
			foreach (var type in Assembly.GetAssembly(typeof(PlexInteractionFactory)).GetTypes())
			{
				if (type.IsSubclassOf(typeof(PlexInteractionFactory)))
				{
					var ctor = type.GetConstructor(new Type[] { typeof(Plex) });
					plexInteractionFactoryTypes.Add(new Tuple<Type, ConstructorInfo>(type, ctor));
				}
			}
		}

		public object CollidePrimitives(PointF pt, Modality modality)
		{
			return stage.Collide(pt, modality);
		}

		public LayoutType GetLayoutType(Layout layout)
		{
			if (layout == pastThoughts)
			{
				return LayoutType.PastThoughtList;
			}

			if (layout == pins)
			{
				return LayoutType.Pin;
			}

			if (layout == selectedThoughtsLayout)
			{
				return LayoutType.Selected;
			}

			return LayoutType.CenterPlex;
		}

		private void ClearScrollPositions()
		{
			scrollPositions = new List<KeyValuePair<Guid, int[]>>();
		}

		public void SetContextItemToFocusedItem()
		{
			SetContextItem(focusedItem);
		}

		/// <summary>
		/// Resolves stored item info to a live entity by asking BrainContext each time. Thoughts go
		/// through a one-element GetThoughts request and links through GetLink; other kinds and
		/// null info give null.
		/// </summary>
		private IAttachmentSource GetIAttachmentSource(AttachmentSourceInfo itemInfo)
		{
			if (itemInfo == null)
			{
				return null;
			}

			if (itemInfo.SourceType == EntityType.Thought)
			{
				var thoughtIds = new List<Guid> { itemInfo.Id };
				var response = BrainContext.GetThoughts(thoughtIds);
				var thought = response.Thoughts.FirstOrDefault();
				return thought;
			}

			if (itemInfo.SourceType == EntityType.Link)
			{
				var linkInfo = BrainContext.GetLink(itemInfo.Id);
				return linkInfo.Link;
			}

			return null;
		}

		public void SetHoverItem(AttachmentSourceInfo hoverItemInfo)
		{
			hoverItem = hoverItemInfo;
		}

		public IAttachmentSource HoverItem => ShouldPreventHover ? null : GetIAttachmentSource(hoverItem);
		public Guid? HoveredTagId { get { return Highlighter.HoveredTag; } }
		public Guid? ThoughtIdWithHoveredTag { get { return Highlighter.ThoughtWithHoveredTag; } }


		private bool ShouldPreventHover => IsNotesViewFocused?.Invoke() ?? false;

		/// <summary>
		/// Keyboard target lookup. It prefers the head of the queue over CurrentLayout, so the key
		/// target matches the layout about to be shown.
		/// </summary>
		private ThoughtRep keyItemThoughtRep()
		{
			if (currentLayout == null)
			{
				return null;
			}

			Layout selectedLayout = CurrentLayout;
			if (layoutQ.Count > 0)
			{
				selectedLayout = layoutQ.Peek();
			}

			if (selectedLayout == null)
			{
				return null;
			}

			return selectedLayout.GetKBSelectedThoughtRep(CurrentKeyNavTuple);
		}

		private AttachmentSourceInfo keyItem
		{
			get
			{
				var rep = keyItemThoughtRep();
				if (rep == null)
				{
					return null;
				}

				return new AttachmentSourceInfo(rep.Thought.Id, EntityType.Thought, GetLayoutType(rep.ParentLayout));
			}
		}

		public IAttachmentSource KeyItem => keyItemThoughtRep()?.Thought;

		/// <summary>
		/// A non-null context item clears hover and cancels keyboard navigation. Because ActionItem
		/// checks hover, then key, then context, this makes the context item the one that actions
		/// use.
		/// </summary>
		public void SetContextItem(AttachmentSourceInfo contextItemInfo)
		{
			contextItem = contextItemInfo;
			if (contextItemInfo != null)
			{
				SetHoverItem(null);
				CancelKeyboardNav();
			}
		}

		public void SetContextItem(ThoughtRep rep)
		{
			SetContextItem(new AttachmentSourceInfo(rep.Thought.Id, EntityType.Thought, GetLayoutType(rep.ParentLayout)));
		}

		public void SetContextItem(LinkRep rep)
		{
			SetContextItem(new AttachmentSourceInfo(rep.Link.Id, EntityType.Link, LayoutType.CenterPlex));
		}

		public IAttachmentSource ContextItem => GetIAttachmentSource(contextItem);

		public Guid? ContextTagId { get; set; }

		public Guid? ThoughtIdWithContextTag { get; set; }

		public Thought ContextThought =>
			contextItem != null && contextItem.SourceType == EntityType.Thought ? ContextItem as Thought : null;

		public ThoughtRep ContextThoughtRep
		{
			get
			{
				if (contextItem != null && contextItem.SourceType == EntityType.Thought)
				{
					ThoughtRep rep;
					TryGetThoughtRep(contextItem.Id, out rep, contextItem.Layout);
					return rep;
				}

				return null;
			}
		}


		public Link ContextLink => contextItem != null && contextItem.SourceType == EntityType.Link
			? ContextItem as Link
			: null;

		/// <summary>
		/// Searches the central layout, past thoughts, pins and the selected list in that order and
		/// reports the first layout holding the id. Returns null if none does.
		/// </summary>
		public Tuple<AttachmentSourceInfo, ThoughtRep> GetThoughtAttachmentInfoAndThoughtRepById(Guid id)
		{
			AttachmentSourceInfo asi = null;
			ThoughtRep rep = null;

			if (TryGetThoughtRep(id, out rep))
			{
				asi = new AttachmentSourceInfo(id, EntityType.Thought, LayoutType.CenterPlex);
			}
			else if ((pastThoughts != null) && pastThoughts.TryGetThoughtRep(id, out rep))
			{
				asi = new AttachmentSourceInfo(id, EntityType.Thought, LayoutType.PastThoughtList);
			}
			else if ((pins != null) && pins.TryGetThoughtRep(id, out rep))
			{
				asi = new AttachmentSourceInfo(id, EntityType.Thought, LayoutType.Pin);
			}
			else if ((selectedThoughtsLayout != null) && selectedThoughtsLayout.TryGetThoughtRep(id, out rep))
			{
				asi = new AttachmentSourceInfo(id, EntityType.Thought, LayoutType.Selected);
			}

			if ((asi != null) && (rep != null))
			{
				return new Tuple<AttachmentSourceInfo, ThoughtRep>(asi, rep);
			}

			return null;
		}

		public void ActivateThought(Guid thoughtId)
		{
			BrainContext.ActivateThought(thoughtId);
		}

		public void SetFocusedItem(Thought thought)
		{
			SetFocusedItem(new AttachmentSourceInfo(thought.Id, EntityType.Thought, LayoutType.CenterPlex));
		}

		/// <summary>
		/// A non-null item also becomes the context item, and a thought records
		/// lastFocusedThoughtId and tells BrainContext. Passing null clears focus but leaves the
		/// context item.
		/// </summary>
		public void SetFocusedItem(AttachmentSourceInfo itemInfo)
		{
			if (itemInfo != null)
			{
				SetContextItem(itemInfo);
				if (itemInfo.SourceType == EntityType.Thought)
				{
					lastFocusedThoughtId = itemInfo.Id;
					BrainContext.ThoughtFocused(itemInfo.Id);
				}
			}

			focusedItem = itemInfo;
			PlexUiHelper?.RefreshMainMenu();

			// With the main area collapsed to zero size, the content source shown elsewhere has to
			// be refreshed explicitly.
			if (!IsVisible)
			{
				PlexUiHelper?.RefreshContentSourceId();
			}
		}


		public IAttachmentSource FocusedItem => GetIAttachmentSource(focusedItem);

		public Thought FocusedThought => (focusedItem != null) && (focusedItem.SourceType == EntityType.Thought)
			? FocusedItem as Thought
			: null;

		public Guid? FocusedThoughtId => (focusedItem != null) && (focusedItem.SourceType == EntityType.Thought)
			? focusedItem.Id
			: default(Guid?);

		public Link FocusedLink => (focusedItem != null) && (focusedItem.SourceType == EntityType.Link)
			? FocusedItem as Link
			: null;

		/// <summary>
		/// Precedence for actions: hover, then keyboard target, then context, then focus. Each is
		/// resolved fresh from BrainContext.
		/// </summary>
		public IAttachmentSource ActionItem => HoverItem ?? KeyItem ?? ContextItem ?? FocusedItem;

		public Thought ActionThought => ActionItem as Thought;

		public ThoughtRep ActionThoughtRep
		{
			get
			{
				// Follows the same precedence as ActionItem, but uses the stored layout type so
				// the rep comes from the right side layout.
				var itemInfo = hoverItem ?? keyItem ?? contextItem ?? focusedItem;
				ThoughtRep rep = null;
				if (TryGetThoughtRep(itemInfo.Id, out rep, itemInfo.Layout))
				{
					return rep;
				}

				return null;
			}
		}

		public Link ActionLink => ActionItem as Link;

		public void CaptureCurrentLayoutAsExtraSafeSources()
		{
			extraSafeOneWaySources = new HashSet<Guid>(ThoughtReps.Select(tr => tr.Thought.Id));
		}

		public void ClearExtraSafeSources()
		{
			extraSafeOneWaySources = new HashSet<Guid>();
		}

		/// <summary>
		/// Rebuilt on every read from the focused link's two endpoints, the thought at index 1 of
		/// InstancePtl when there is one, and the captured extra sources.
		/// </summary>
		public HashSet<Guid> SafeOneWayLinkSources
		{
			get
			{
				var safeSources = new HashSet<Guid>();

				var focused = FocusedItem as Link;
				if (focused != null)
				{
					safeSources.Add(focused.ThoughtIdA);
					safeSources.Add(focused.ThoughtIdB);
				}

				if (BrainContext.InstancePtl != null)
				{
					var instance = BrainContext.InstancePtl.ThoughtIdAtIndex(1);
					if (instance.HasValue)
					{
						safeSources.Add(instance.Value);
					}
				}

				safeSources.UnionWith(extraSafeOneWaySources);

				return safeSources;
			}
		}

		/// <summary>
		/// Stores the size on the stage, in core settings and in user state. Expanded layouts are
		/// told the stage's resulting font size, and the ratio clamp then relayouts.
		/// </summary>
		public void SetFontSize(float fontSize)
		{
			stage.DeviceIndependentFontSize = fontSize;
			coreSettings.FontSize = fontSize;
			UserState.FontSize = fontSize;

			if (CurrentLayout is ExpandedLayout)
			{
				(CurrentLayout as ExpandedLayout).FontSizeChanged(stage.FontSize);
			}

			ClampActiveThoughtRatioLimitsAndRelayout();
		}

		/// <summary>
		/// Pending gate lookups are dropped and keyboard navigation is reset before activation,
		/// because the reps they refer to are about to be replaced.
		/// </summary>
		public void ThoughtWillActivate(Guid id)
		{
			gatesWorker.ClearQueue();
			CurrentKeyNavTuple = KeyNavTuple.InvisibleActive;
			GetFactory<LinkInteractFactory>().LastLinkFocused = null;
		}

		/// <summary>
		/// When the activated thought is already active, reloads the same graph with a bounce in
		/// place so the activation is still visible.
		/// </summary>
		public void ThoughtDidActivate(Guid id)
		{
			if (ActiveThoughtId == id)
			{
				LoadThoughtGraph(lastThoughtGraph, brainSettingsCache, true, 1f, true);
			}
		}

		public void RightClick()
		{
			if (CurrentLayout != null)
			{
				PlexUiHelper.InspectPlex();
			}
		}

		public void TryInspectThought(Layout thoughtParentLayout, Thought thought)
		{
			var isSelectedThought = false;
			if ((selectedThoughtsLayout != null) && (thoughtParentLayout == selectedThoughtsLayout))
			{
				isSelectedThought = true;
			}

			var isPin = false;
			if ((pins != null) && (thoughtParentLayout == pins))
			{
				isPin = true;
			}

			if (isSelectedThought)
			{
				PlexUiHelper.InspectSelection();
				return;
			}

			PlexUiHelper.InspectThought(thought, isPin);
		}

		public void AlterThought(Layout thoughtParentLayout, Thought thought)
		{
			var isPin = false;
			if ((pins != null) && (thoughtParentLayout == pins))
			{
				isPin = true;
			}

			PlexUiHelper.AlterThought(thought, isPin);
		}

		public void PokeThoughtIcon(Layout thoughtParentLayout, Thought thought)
		{
			PlexUiHelper.PokeThoughtIcon(thought, thoughtParentLayout);
		}

		/// <summary>
		/// The done callback always runs: at once when there is no layout or the source is not in
		/// it, otherwise when the ripple animation ends.
		/// </summary>
		public void Ripple(Guid sourceId, Layout layout, Action done)
		{
			if (layout == null)
			{
				layout = CurrentLayout;
			}

			if (layout == null)
			{
				done();
				return;
			}

			var haveSource = layout.HasThoughtRep(sourceId);

			if (haveSource)
			{
				RequestALittleExtraAnimation();
				RippleAttachmentSourceById(sourceId, layout);
				StartRippleOutAnimation(done);
			}
			else
			{
				done();
			}
		}

		public void InspectLink()
		{
			PlexUiHelper.InspectLink();
		}

		public void AlterLink()
		{
			PlexUiHelper.AlterLink();
		}

		public Guid BrainId => BrainContext.BrainId;

		public void ForgetThought()
		{
			if (ActionItem == null || ActionItem.SourceType != EntityType.Thought)
			{
				return;
			}

			// A forgotten thought is removed from the selection only when forgotten thoughts are
			// hidden from view.
			BrainContext.ForgetThoughts(new List<Guid> { ActionItem.Id });
			if (SelectedThoughtIds.Contains(ActionItem.Id)
			    && !BrainContext.IncludeForgottenThoughts)
			{
				ChangeSelection(new List<Guid> { ActionItem.Id }, false);
			}
		}

		public void CreatePin()
		{
			if (ActionItem == null || ActionItem.SourceType != EntityType.Thought)
			{
				return;
			}

			BrainContext.CreatePin(ActionItem.Id);
		}

		public void RemovePin()
		{
			if (ActionItem == null || ActionItem.SourceType != EntityType.Thought)
			{
				return;
			}

			BrainContext.RemovePin(ActionItem.Id);
		}

		public void SetHomeThought()
		{
			if (ActionItem == null || ActionItem.SourceType != EntityType.Thought)
			{
				return;
			}

			BrainContext.SetHomeThought(ActionItem.Id);
		}

		public void Unlink()
		{
			if (ActionItem == null || ActionItem.SourceType != EntityType.Link)
			{
				return;
			}

			GetFactory<LinkInteractFactory>().LastLinkFocused = null;
			// The id is read before focus moves, because SetFocusedItem also changes the context
			// item, and ActionItem may then resolve to the thought instead of the link.
			var linkId = ActionItem.Id;
			if (FocusedLink == ActionItem)
			{
				SetFocusedItem(ActiveThoughtRep.Thought);
			}

			BrainContext.DeleteLink(linkId);
		}

		public bool IsLinkDead(Guid linkId)
		{
			if (BrainContext.BrainGraph == null)
			{
				return true;
			}

			return BrainContext.BrainGraph.ContainsLink(linkId) == false;
		}

		public void ChangeViewModeType(ViewModeType vmt)
		{
			if (UserState.ViewMode != vmt)
			{
				DequeueExtraLayouts();
			}

			UserState.ViewMode = vmt;
			CurrentKeyNavTuple = KeyNavTuple.InvisibleActive;

			Refresh();
		}

		/// <summary>
		/// Looks the id up in the layout named by the layout type; the central layout is the
		/// default. A missing side layout gives false with a null rep.
		/// </summary>
		public bool TryGetThoughtRep(Guid id, out ThoughtRep thoughtRep, LayoutType layout = LayoutType.CenterPlex)
		{
			if (layout == LayoutType.PastThoughtList)
			{
				if (pastThoughts == null)
				{
					thoughtRep = null;
					return false;
				}

				return pastThoughts.TryGetThoughtRep(id, out thoughtRep);
			}

			if (layout == LayoutType.Pin)
			{
				if (pins == null)
				{
					thoughtRep = null;
					return false;
				}

				return pins.TryGetThoughtRep(id, out thoughtRep);
			}

			if (layout == LayoutType.Selected)
			{
				if (selectedThoughtsLayout == null)
				{
					thoughtRep = null;
					return false;
				}

				return selectedThoughtsLayout.TryGetThoughtRep(id, out thoughtRep);
			}

			if (CurrentLayout == null)
			{
				thoughtRep = null;
				return false;
			}

			return CurrentLayout.TryGetThoughtRep(id, out thoughtRep);
		}

		public bool HasThoughtRep(Guid id)
		{
			if (CurrentLayout == null)
			{
				return false;
			}

			return CurrentLayout.HasThoughtRep(id);
		}

		public bool TryGetLinkRep(Guid id, out LinkRep linkRep)
		{
			if (CurrentLayout == null)
			{
				linkRep = null;
				return false;
			}

			return CurrentLayout.TryGetLinkRep(id, out linkRep);
		}

		public bool HasLinkRep(Guid id)
		{
			if (CurrentLayout == null)
			{
				return false;
			}

			return CurrentLayout.HasLinkRep(id);
		}

		public bool TryGetSpringRep(Guid id, out SpringRep rep)
		{
			if (CurrentLayout == null)
			{
				rep = null;
				return false;
			}

			return CurrentLayout.TryGetSpringRep(id, out rep);
		}

		public IEnumerable<LinkRep> LinkReps => CurrentLayout == null ? new List<LinkRep>() : CurrentLayout.LinkReps;

		public IEnumerable<ThoughtRep> ThoughtReps => CurrentLayout == null
			? new List<ThoughtRep>()
			: CurrentLayout.ThoughtReps;

		/// <summary>
		/// The central reps come first, then the other lists. Union drops duplicates by equality.
		/// </summary>
		public IEnumerable<ThoughtRep> AllThoughtReps
		{
			get
			{
				var reps = ThoughtReps;

				reps = pastThoughts == null ? reps : reps.Union(pastThoughts.ThoughtReps);
				reps = pins == null ? reps : reps.Union(pins.ThoughtReps);
				reps = selectedThoughtsLayout == null ? reps : reps.Union(selectedThoughtsLayout.ThoughtReps);

				return reps;
			}
		}

		/// <summary>
		/// Moves the keyboard target with directionFunc, but only while no layouts are queued. The
		/// result is applied only if directionFunc did not already change CurrentKeyNavTuple. The
		/// indicator's last position is committed so it animates from there, and then physics is
		/// woken or a quick relayout is run.
		/// </summary>
		private void TryKeyPress(Func<KeyNavTuple, KeyNavTuple> directionFunc)
		{
			if (CurrentLayout == null)
			{
				return;
			}

			if (layoutQ.Count > 0)
			{
				return;
			}

			var origKeyNav = CurrentKeyNavTuple;
			var newKeyNav = directionFunc(origKeyNav);

			// we maybe moved to a new thing
			if (origKeyNav.IsEqual(CurrentKeyNavTuple))
			{
				CurrentKeyNavTuple = newKeyNav;
			}

			oldKBNavAnim_Loc = oldKBNavAnim_TempLoc;

			if (CurrentLayout is ExpandedLayout)
			{
				WakeCurrentLayout();
			}
			else
			{
				Relayout(true, KeyNavCycleRatio);
			}

			PlexUiHelper.RefreshContentSourceId();
		}

		public void NavigateRight()
		{
			if (CurrentLayout == null)
			{
				return;
			}

			TryKeyPress(CurrentLayout.KeyRight);
		}

		public void NavigateLeft()
		{
			if (CurrentLayout == null)
			{
				return;
			}

			TryKeyPress(CurrentLayout.KeyLeft);
		}

		public void NavigateUp()
		{
			if (CurrentLayout == null)
			{
				return;
			}

			TryKeyPress(CurrentLayout.KeyUp);
		}

		public void NavigateDown()
		{
			if (CurrentLayout == null)
			{
				return;
			}

			TryKeyPress(CurrentLayout.KeyDown);
		}

		public void NavigateEscape()
		{
			if (IsKeyboardNavActive)
			{
				CancelKeyboardNav();
			}
			else
			{
				TryClearFocusedLink(true);
			}
		}

		public bool IsKeyboardNavActive => CurrentKeyNavTuple.Visible;

		/// <summary>
		/// Hides the indicator and snaps both positions to the focused or active thought, so the
		/// next navigation starts from there rather than the old key target.
		/// </summary>
		public void CancelKeyboardNav()
		{
			if (IsKeyboardNavActive)
			{
				CurrentKeyNavTuple = KeyNavTuple.InvisibleActive;
				oldKBNavAnim_Loc = oldKBNavAnim_TempLoc = FocusedOrActiveThoughtRep.KeyNavCenter;
				Relayout(true, ANIMATION_END);
				PlexUiHelper.RefreshContentSourceId();
			}
		}

		public ThoughtRep FocusedOrActiveThoughtRep
		{
			get
			{
				if (FocusedThought != null)
				{
					var attachInfo = GetThoughtAttachmentInfoAndThoughtRepById(FocusedThought.Id);
					if (attachInfo != null)
					{
						return attachInfo.Item2;
					}
				}

				return ActiveThoughtRep;
			}
		}

		public ThoughtRep ActiveThoughtRep
		{
			get
			{
				ThoughtRep rep;
				if (TryGetThoughtRep(ActiveThoughtId, out rep))
				{
					return rep;
				}

				return null;
			}
		}

		public void NavigateToggle()
		{
			if (CurrentLayout == null)
			{
				return;
			}

			// Expand/collapse toggling applies only to the tree-style layouts, and it needs a
			// keyboard target or hover item; the keyboard target wins.
			if (!((CurrentLayout is MindmapLayout) || (CurrentLayout is OutlineLayout) ||
			      (CurrentLayout is ExpandedLayout)) || ((KeyItem == null) && (HoverItem == null)))
			{
				return;
			}

			var item = KeyItem ?? HoverItem;
			if (item.SourceType == EntityType.Thought)
			{
				ToggleExpandCollapse(item.Id);
				Refresh();
			}
		}

		public void NavigateEnter()
		{
			if (CurrentLayout == null)
			{
				return;
			}

			// Enter acts on the keyboard target, or falls back to the focused thought in the
			// central layout.
			var rep = CurrentLayout.GetKBSelectedThoughtRep(CurrentKeyNavTuple);
			if (rep == null && FocusedThought != null)
			{
				ThoughtRep ptr;
				if (TryGetThoughtRep(FocusedThought.Id, out ptr))
				{
					rep = ptr;
				}
			}

			if (rep != null)
			{
				CurrentKeyNavTuple = KeyNavTuple.InvisibleActive;
				oldKBNavAnim_Loc = oldKBNavAnim_TempLoc = FocusedOrActiveThoughtRep.KeyNavCenter;
				GetFactory<ThoughtInteractFactory>().PokeThought(rep, false, true);
			}
		}

		/// <summary>
		/// The first rep under the point decides, checking the central layout, then past thoughts,
		/// then pins: editable means dragging is allowed. Off every rep, the active thought's
		/// editability decides.
		/// </summary>
		public bool ShouldPreventDragByLocation(PointF pt)
		{
			foreach (var tr in ThoughtReps)
			{
				if (tr.Rect.Contains(pt))
				{
					if (BrainContext.CanEditEntity(Core.Model.EntityType.Thought, tr.Thought.Id))
					{
						return false;
					}

					return true;
				}
			}

			foreach (var tr in pastThoughts.ThoughtReps)
			{
				if (tr.Rect.Contains(pt))
				{
					if (BrainContext.CanEditEntity(Core.Model.EntityType.Thought, tr.Thought.Id))
					{
						return false;
					}

					return true;
				}
			}

			foreach (var tr in pins.ThoughtReps)
			{
				if (tr.Rect.Contains(pt))
				{
					if (BrainContext.CanEditEntity(Core.Model.EntityType.Thought, tr.Thought.Id))
					{
						return false;
					}

					return true;
				}
			}

			if (BrainContext.CanEditEntity(Core.Model.EntityType.Thought, ActiveThoughtId))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Shows a temporary link from the source thought's gate to a 1x1 rectangle at endPoint for
		/// a thought being created. Child links go south to north, parent links north to south and
		/// other links west to east; any other relation keeps uninitialized gates and index -1. The
		/// out callback finishes the gate interaction when the creation UI closes.
		/// </summary>
		public void ShowLinkRepForCreateThoughtFromCommand(ThoughtRep sourceThoughtRep, LinkRelation relation,
			PointF endPoint, out Action ctdClosedCallback)
		{
			var factory = GetFactory<GateInteractFactory>();

			LinkRep.GateLocation gateFrom = LinkRep.GateLocation.Uninitialized;
			LinkRep.GateLocation gateTo = LinkRep.GateLocation.Uninitialized;
			int normalIndex = -1;
			switch (relation)
			{
				case LinkRelation.Child:
					gateFrom = LinkRep.GateLocation.South;
					gateTo = LinkRep.GateLocation.North;
					normalIndex = 0;
					break;
				case LinkRelation.Parent:
					gateFrom = LinkRep.GateLocation.North;
					gateTo = LinkRep.GateLocation.South;
					normalIndex = 1;
					break;
				case LinkRelation.Other:
					gateFrom = LinkRep.GateLocation.West;
					gateTo = LinkRep.GateLocation.East;
					normalIndex = 2;
					break;
			}

			var gateInteract = factory.Create(gateFrom, gateTo, normalIndex, false, relation, sourceThoughtRep);

			factory.MakeLinklessLinkRep(gateInteract, new RectangleF(endPoint.X, endPoint.Y, 1, 1));
			factory.Plex.RestageAndRender();

			ctdClosedCallback = () => { factory.GateInteractionFinished(true); };
		}

		/// <summary>
		/// Central input entry point. It debounces scale events, ends wandering on any input other
		/// than move or wheel, applies an overdue pan redraw, queues button-ups during normal
		/// animation or replays one queued event when idle, handles each modality, forwards the
		/// event to its start and current interaction tags, updates the debounced hover item, and
		/// brackets all of this with highlighter snapshots. noRecurse marks a replayed event: it
		/// skips the snapshots and further replay.
		/// </summary>
		public void RegisterRawInputEvent(StageInputEvent sie, bool noRecurse = false)
		{
			// ignore further scale events shortly after an active scale
			if (sie.Modality == Modality.Scale)
			{
				// A scale event within 0.15 s of the last accepted one is dropped and does not
				// extend the window.
				if (DateTime.UtcNow.Subtract(lastScaleEvent).TotalSeconds < 0.15)
				{
					return;
				}

				lastScaleEvent = DateTime.UtcNow;
			}

			if ((sie.Modality != Modality.Move) && (sie.Modality != Modality.ScrollWheel) && IsWandering)
			{
				IsWandering = false;
			}

			// A pan that scheduled a redraw for later gets a full restage at progress 1 once its
			// due time has passed.
			if (GetFactory<PanInteractFactory>().PanLayoutRedrawDueDate.HasValue && DateTime.UtcNow > GetFactory<PanInteractFactory>().PanLayoutRedrawDueDate.Value)
			{
				GetFactory<PanInteractFactory>().PanLayoutRedrawDueDate = null;
				AddToStage(1);
				NeedsRedraw();
			}

			if (!noRecurse)
			{
				Highlighter.Snapshot();
			}

			if (eventQueue == null)
			{
				eventQueue = new ConcurrentQueue<StageInputEvent>();
			}

			// Queueing applies outside expanded layouts and scroll bars, and never to the
			// button-up that ends a pan.
			if (!(CurrentLayout is ExpandedLayout) && !(sie.StartTag is ScrollBarInteract))
				if (!(sie.StartTag is PanInteract) || sie.Modality != Modality.ButtonUp)
				{
					// Button-ups that arrive during layout animation are held rather than applied
					// to reps that are still moving, and they are marked as enqueued.
					if ((IsNormallyAnimating) && (sie.Modality == Modality.ButtonUp))
					{
						eventQueue.Enqueue(sie);
						sie.HasBeenEnqueuedDuringAnimation = true;
						return;
					}

					if (!IsNormallyAnimating && !noRecurse)
					{
						TryDequeueAnyEvents();
					}
				}

			switch (sie.Modality)
			{
				case Modality.Scale:
					// The gesture's scale arrives in CurLocation.X. For example, X 0.1 gives a
					// factor of 1.3, so 16 pt becomes 20.8 pt before clamping.
					var scale = sie.CurLocation.X * 3f + 1;
					ScaleFontSize(scale);
					break;
				case Modality.Move:
					// Moving the pointer clears fractional scroll remainders and every factory's
					// pre-hover candidate, which the factories set again while handling this
					// event.
					scrollLeftovers = null;
					if (!(sie.StartTag is IconInteract))
					{
						GetFactory<IconInteractFactory>().iconInteractStartTime = DateTime.UtcNow;
					}

					GetFactory<ThoughtInteractFactory>().prehoverItem = null;
					GetFactory<LinkInteractFactory>().prehoverItem = null;
					GetFactory<GateInteractFactory>().preHoverItem = null;
					GetFactory<IconInteractFactory>().preHoverItem = null;
					ClearHighlights(new Guid());

					if (GetFactory<IconInteractFactory>().ThoughtRep != null && !(sie.CurTag is IconInteract))
					{
						GetFactory<IconInteractFactory>().IconHover_End();
					}

					GetFactory<GateInteractFactory>().HoverOccurredSoPleaseResetDragLink();
					break;
				case Modality.Leave:
					if (sie.CurTag == null)
					{
						ClearHighlights(new Guid());
					}

					break;
				case Modality.ButtonUp:
					PokeToClearSelection(sie);
					break;
			}

			if (!(sie.CurTag is GateInteract && sie.Modality == Modality.ButtonUp)
			    && (sie.Modality == Modality.ButtonUp))
			{
				// Any button-up except one released over a gate ends special or suppressing
				// animation modes.
				ResetSpecialAnimation();
			}

			if (sie.StartTag is PlexInteraction)
			{
				(sie.StartTag as PlexInteraction).OnStart(sie);
			}

			if (sie.CurTag is PlexInteraction)
			{
				(sie.CurTag as PlexInteraction).OnCur(sie);
			}

			// calculate the hover item with a delay
			if (!stage.Bounds.Contains(sie.CurLocation))
			{
				SetHoverItem(null);
				potentialHoverItem = null;
				PlexUiHelper.RefreshContentSourceId();
				noHoverUpdateNeeded = true;
				noHoverItemChangeNeeded = true;
			}
			else
			{
				var newHover = GetFactory<ThoughtInteractFactory>().prehoverItem ??
				               GetFactory<LinkInteractFactory>().prehoverItem ??
				               GetFactory<GateInteractFactory>().preHoverItem ??
				               GetFactory<IconInteractFactory>().preHoverItem;

				var newHoverId = newHover != null ? newHover.Id : Guid.Empty;
				var oldHoverId = potentialHoverItem != null ? potentialHoverItem.Id : Guid.Empty;


				if (newHoverId != oldHoverId)
				{
					lastSameHover = DateTime.UtcNow;
					noHoverUpdateNeeded = false;
					noHoverItemChangeNeeded = false;
					potentialHoverItem = newHover;
				}
				else
				{
					if (DateTime.UtcNow.Subtract(lastSameHover).TotalSeconds >= HOVER_ITEM_MINIMUM_SWITCH_TIME_SECONDS)
					{
						if (!noHoverItemChangeNeeded)
						{
							SetHoverItem(potentialHoverItem);
							noHoverItemChangeNeeded = true;
						}

						if (!noHoverUpdateNeeded && !IsNormallyAnimating)
						{
							PlexUiHelper.RefreshContentSourceId();
							noHoverUpdateNeeded = true;
						}
					}
				}
			}

			// Releasing a drag outside any tag finishes it as a drop through the thought factory.
			if (sie.Released && sie.Modality == Modality.Leave && sie.CurTag == null)
			{
				GetFactory<ThoughtInteractFactory>().DragDropReleased(sie);
			}

			if (sie.Modality == Modality.Move && selectedThoughtIds.Count > 0)
			{
				NeedsRedraw();
			}

			if (CurrentLayout is ExpandedLayout)
			{
				(CurrentLayout as ExpandedLayout).FixDraggedNodes();
			}

			if (sie.Modality == Modality.ScrollWheel)
			{
				GetFactory<PanInteractFactory>().lastPanOffset = null;
				Highlighter.ClearAll();
			}

			if (!noRecurse)
			{
				Highlighter.CompareSnapshot();
			}
		}

		/// <summary>
		/// Replays at most one queued event: the first one that is not a move and not over a pan.
		/// Earlier ones that fail the test are discarded. The replay passes noRecurse so it does
		/// not replay again.
		/// </summary>
		private void TryDequeueAnyEvents()
		{
			StageInputEvent sie = null;
			while (eventQueue.Count > 0)
			{
				var res = eventQueue.TryDequeue(out sie);

				if (res && (sie.Modality != Modality.Move) && !(sie.CurTag is PanInteract))
				{
					RegisterRawInputEvent(sie, true);
					return;
				}
			}
		}

		public Highlighter Highlighter { get; private set; }

		/// <summary>
		/// Applies the style to the thought in the central layout and also to copies of it in the
		/// selected, past-thoughts and pins lists.
		/// </summary>
		public void ChangeThoughtHighlight(Guid tid, ThoughtRep.DisplayStyle style)
		{
			ThoughtRep found = null;

			var isFound = TryGetThoughtRep(tid, out found);

			if (isFound)
			{
				Highlighter.MouseOverThought(found, style);
			}

			ChangeOnLayout(selectedThoughtsLayout, tid, style, found);
			ChangeOnLayout(pastThoughts, tid, style, found);
			ChangeOnLayout(pins, tid, style, found);
		}

		public void ChangeOnLayout(Layout layout, Guid tid, ThoughtRep.DisplayStyle style, ThoughtRep found)
		{
			ThoughtRep secondaryFound = null;
			if (layout != null && layout.TryGetThoughtRep(tid, out secondaryFound))
			{
				Highlighter.MouseOverThought(secondaryFound, style);
			}
		}

		public void ClearHighlights()
		{
			if (GetFactory<LinkInteractFactory>().LastLinkHighlight != null)
			{
				ChangeLinkHighlight(GetFactory<LinkInteractFactory>().LastLinkHighlight.Value,
					LinkRep.DisplayStyle.Normal);
				NeedsRedraw();
				GetFactory<LinkInteractFactory>().LastLinkHighlight = null;
			}

			if (GetFactory<ThoughtInteractFactory>().lastThoughtHighlight != null)
			{
				ChangeThoughtHighlight(GetFactory<ThoughtInteractFactory>().lastThoughtHighlight.Id,
					ThoughtRep.DisplayStyle.NoHighlight);
				NeedsRedraw();
				GetFactory<ThoughtInteractFactory>().lastThoughtHighlight = null;
			}

			if (Highlighter.IsAnyTagHovered)
			{
				Highlighter.ClearHoveredTag();
				NeedsRedraw();
			}

			if (Highlighter.IsAnyNoteIconHovered)
			{
				Highlighter.ClearHoveredNoteIcon();
				NeedsRedraw();
			}
		}

		/// <summary>
		/// Like ClearHighlights(), but leaves the link or thought highlight alone when it belongs
		/// to newGuid. A PrivateThoughtException while un-highlighting related links is ignored so
		/// the rest of the clearing still runs.
		/// </summary>
		public void ClearHighlights(Guid newGuid)
		{
			if (GetFactory<LinkInteractFactory>().LastLinkHighlight != null &&
			    newGuid != GetFactory<LinkInteractFactory>().LastLinkHighlight)
			{
				ChangeLinkHighlight(GetFactory<LinkInteractFactory>().LastLinkHighlight.Value,
					LinkRep.DisplayStyle.Normal);
				GetFactory<LinkInteractFactory>().LastLinkHighlight = null;
			}

			if (GetFactory<ThoughtInteractFactory>().lastThoughtHighlight != null &&
			    newGuid != GetFactory<ThoughtInteractFactory>().lastThoughtHighlight.Id)
			{
				GetFactory<ExpandCollapseFactory>().ExpandCollapseEndHover();
				ChangeThoughtHighlight(GetFactory<ThoughtInteractFactory>().lastThoughtHighlight.Id,
					ThoughtRep.DisplayStyle.NoHighlight);
				try
				{
					GetFactory<ThoughtInteractFactory>().TryHighlightRelatedLinks(GetFactory<ThoughtInteractFactory>().lastThoughtHighlight,
						LinkRep.DisplayStyle.Normal, false);
				}
				catch (PrivateThoughtException) { }

				GetFactory<ThoughtInteractFactory>().lastThoughtHighlight = null;
			}

			if (Highlighter.IsAnyTagHovered)
			{
				Highlighter.ClearHoveredTag();
				NeedsRedraw();
			}

			if (Highlighter.IsAnyNoteIconHovered)
			{
				Highlighter.ClearHoveredNoteIcon();
				NeedsRedraw();
			}
		}

		/// <summary>
		/// Styles the link and its endpoint thoughts together: a normal link returns them to no
		/// highlight, and any other style marks them as link-highlighted.
		/// </summary>
		public void ChangeLinkHighlight(Guid linkId, LinkRep.DisplayStyle style)
		{
			LinkRep rep;
			if (TryGetLinkRep(linkId, out rep))
			{
				Highlighter.TrySetLinkStyle(rep, style);
				Highlighter.SetThoughtRepStyles(rep,
					style == LinkRep.DisplayStyle.Normal
						? ThoughtRep.DisplayStyle.NoHighlight
						: ThoughtRep.DisplayStyle.Link);
			}
		}

		/// <summary>
		/// Does nothing unless a link is focused. It can optionally move focus back to the last
		/// focused thought, then resets the link's style and forgets it.
		/// </summary>
		public void TryClearFocusedLink(bool shouldSetFocusedThoughtToLastThought)
		{
			if (GetFactory<LinkInteractFactory>().LastLinkFocused == null)
			{
				return;
			}

			if (shouldSetFocusedThoughtToLastThought)
			{
				SetFocusedItem(new AttachmentSourceInfo(lastFocusedThoughtId, EntityType.Thought, LayoutType.CenterPlex));
			}

			Highlighter.TrySetLinkStyle(GetFactory<LinkInteractFactory>().LastLinkFocused, LinkRep.DisplayStyle.Normal);
			GetFactory<LinkInteractFactory>().LastLinkFocused = null;
			PlexUiHelper.RefreshContentSourceId();
		}

		/// <summary>
		/// Clears scroll remainders. A null event or a released pan clears the focused link and
		/// refocuses the last thought. Any release that did not start on a link clears it without
		/// refocusing, which is a no-op when the first call already cleared it.
		/// </summary>
		public void PokeToClearSelection(StageInputEvent sie)
		{
			scrollLeftovers = null;
			selectedThoughtsScollLeftovers = 0;

			if (sie == null || (sie.Released && (sie.StartTag is PanInteract)))
			{
				TryClearFocusedLink(true);
			}

			if (sie == null || (sie.Released && !(sie.StartTag is LinkInteract)))
			{
				TryClearFocusedLink(false);
			}
		}

		public void TryMouseOverNodeRep(NodeRep node)
		{
			node.MouseOver(CurrentLayout as ExpandedLayout, GetExpandCollapseStyle(node.Thought.Id));
		}

		public void CancelPlexInteractions()
		{
			GetFactory<ThoughtInteractFactory>().TryCancelDrag();
			GetFactory<GateInteractFactory>().TryCancelDrag();
			GetFactory<PanInteractFactory>().TryCancelToggle();
		}

		/// <summary>
		/// Lookup by exact type in the dictionary built at construction.
		/// </summary>
		public T GetFactory<T>() where T : PlexInteractionFactory
		{
			return (T)plexInteractionFactories[typeof(T)];
		}

		public void MakeActiveThoughtLookActive()
		{
			if (CurrentLayout != null)
			{
				var activeThought = ActiveThoughtRep;
				if (activeThought != null)
				{
					activeThought.MakeActiveThoughtStyle();
				}
			}
		}

		public void AnimateFocusedItemRing(Thought thought)
		{
			ThoughtRep tr;
			if (TryGetThoughtRep(thought.Id, out tr))
			{
				tr.AnimateFocusedItemRing();
			}
		}

		/// <summary>
		/// Queued with a null layout, so the thought is looked up in whatever layout is current
		/// when the pinpoint animation starts after layout animation ends.
		/// </summary>
		public void PinpointNewThought(Guid thoughtId)
		{
			needPinpoint.Add(new Tuple<Guid, Layout>(thoughtId, null));
		}

		public void RippleAttachmentSourceById(Guid id, Layout layout)
		{
			needRipple.Add(new Tuple<Guid, Layout>(id, layout));
		}

		public bool IsLeftPTLArrowHighlighted => GetFactory<PastThoughtsArrowFactory>().IsLeftHighlighted;

		public bool IsRightPTLArrowHighlighted => GetFactory<PastThoughtsArrowFactory>().IsRightHighlighted;

		public bool IsCancelButtonHighlighted => GetFactory<CancelButtonFactory>().IsHighlighted;

		public bool IsScrollZoneHighlighted(int zone)
		{
			return GetFactory<ScrollBarFactory>().IsScrollZoneHighlighted(zone);
		}

		public bool IsDragging(ThoughtRep tr)
		{
			return GetFactory<ThoughtInteractFactory>().thoughtInteractDragThoughtRep == tr;
		}

		/// <summary>
		/// The main area counts as visible only when both dimensions of the current main bounds are
		/// positive.
		/// </summary>
		public bool IsVisible
		{
			get
			{
				if (CurrentMainLayoutBounds.Width <= 0f)
				{
					return false;
				}

				if (CurrentMainLayoutBounds.Height <= 0f)
				{
					return false;
				}

				return true;
			}
		}

		public bool IsLinkSelected(Guid linkId)
		{
			return (GetFactory<LinkInteractFactory>().LastLinkFocused != null) &&
			       (GetFactory<LinkInteractFactory>().LastLinkFocused.linkId == linkId);
		}

		public HashSet<Guid> DepthFirstSearch(Guid startId, ICollection<Guid> linkGuids, ICollection<Thought> thoughts
			, Action<Thought> onThought, Action<Guid, Guid> onParent)
		{
			return BrainContext.BrainGraph.DepthFirstSearch(startId, linkGuids, thoughts, onThought, onParent);
		}

		/// <summary>
		/// True when the thought is the ball-hover node or the animated hover node, or when a
		/// different thought holds the gate highlight and the mouse is over one of its gates.
		/// </summary>
		public bool IsMousingOverThought(Guid id)
		{
			var node = GetFactory<BallFactory>().ballInteractHoverNode;
			if ((node != null) && (node.Thought.Id == id))
			{
				return true;
			}

			if ((GetFactory<ThoughtInteractFactory>().thoughtInteractNodeHover_Animated != null) &&
			    (id == GetFactory<ThoughtInteractFactory>().thoughtInteractNodeHover_Animated.Thought.Id))
			{
				return true;
			}

			if ((GetFactory<GateInteractFactory>().currentHighlightThoughtRep != null) &&
			    id != GetFactory<GateInteractFactory>().currentHighlightThoughtRep.Thought.Id &&
			    Highlighter.CurrentlyMousingOverAnyGate(GetFactory<GateInteractFactory>()
				    .currentHighlightThoughtRep))
			{
				return true;
			}

			return false;
		}

		public void TryShowExpandCollapseStyle(Guid guid)
		{
			// The factory's field is the out target, so a miss overwrites it with null.
			if (TryGetThoughtRep(guid, out GetFactory<ExpandCollapseFactory>().lastExpandCollapseThoughtRep))
			{
				GetFactory<ExpandCollapseFactory>().lastExpandCollapseThoughtRep.SetExpandCollapseStyle(
					GetExpandCollapseStyle(GetFactory<ExpandCollapseFactory>().lastExpandCollapseThoughtRep.Thought.Id),
					false);
			}
		}

		/// <summary>
		/// Non-expanded thoughts get a new empty graph instead of a lookup.
		/// </summary>
		public ThoughtGraph GetFastExpandedRelated(Thought thought)
		{
			if (IsThoughtExpanded(thought.Id))
			{
				return BrainContext.MaybeGetRelated(thought.Id);
			}

			return new ThoughtGraph(true);
		}

		public void PokeFocusedThought(bool isKeyboardInteraction)
		{
			if (FocusedThought == null)
			{
				return;
			}

			ThoughtRep rep;
			if (TryGetThoughtRep(FocusedThought.Id, out rep))
			{
				PlexUiHelper.PokeThought((int)rep.ThoughtTextLocation.X, (int)rep.ThoughtTextLocation.Y, rep,
					isKeyboardInteraction);
			}
		}

		public ThoughtGraph GetFastRelated(Thought thought, bool shouldIncludePrivateThoughts = false)
		{
			return BrainContext.MaybeGetRelated(thought.Id, true, shouldIncludePrivateThoughts);
		}

		/// <summary>
		/// Lazily yields central, pin and past-thought reps in that order; the selected list is not
		/// included.
		/// </summary>
		private IEnumerable<ThoughtRep> ThoughtRepsFromThreeLayouts()
		{
			foreach (var thoughtRep in ThoughtReps)
			{
				yield return thoughtRep;
			}

			if (pins != null)
			{
				foreach (var thoughtRep in pins.ThoughtReps)
				{
					yield return thoughtRep;
				}
			}

			if (pastThoughts != null)
			{
				foreach (var thoughtRep in pastThoughts.ThoughtReps)
				{
					yield return thoughtRep;
				}
			}
		}

		public float ThoughtSpacing => coreSettings.ThoughtSpacing;

		public bool ShowSiblings => coreSettings.ShowSiblings;

		public bool ShowTextShadows => coreSettings.ShowTextShadows;

		public bool ContextSensitive => coreSettings.ContextSensitive;

		public bool ShowLabelForActiveThought => coreSettings.ShowLabelForActiveThought;

		public bool IsInAnyOfFourLayouts(Guid guid)
		{
			if (HasThoughtRep(guid))
			{
				return true;
			}

			if (pastThoughts != null)
			{
				if (pastThoughts.HasThoughtRep(guid))
				{
					return true;
				}
			}

			if (pins != null)
			{
				if (pins.HasThoughtRep(guid))
				{
					return true;
				}
			}

			if (selectedThoughtsLayout != null)
			{
				if (selectedThoughtsLayout.HasThoughtRep(guid))
				{
					return true;
				}
			}

			return false;
		}

		public bool IsLeaf(Guid tid)
		{
			var currentLayout = CurrentLayout as ExpandedLayout;
			if (currentLayout == null)
			{
				return false;
			}

			if (!currentLayout.HasThoughtRep(tid))
			{
				return false;
			}

			NodeRep rep;
			if (!currentLayout.TryGetNodeRep(tid, out rep))
			{
				return false;
			}

			return rep.IsLeaf;
		}

		/// <summary>
		/// Outline and mindmap reps are stored without the pan offset, so their rects are shifted
		/// by it before testing. Example: a rep at (10, 10) with pan (5, -3) is tested at (15, 7).
		/// Rotation is taken into account.
		/// </summary>
		public List<Thought> IntersectThoughtRepsInRect(RectangleF rect)
		{
			var thoughts = new List<Thought>();

			foreach (var tr in ThoughtRepsFromThreeLayouts())
			{
				var chkRect = tr.Rect;
				if ((tr.ParentLayout == CurrentLayout) &&
				    ((CurrentLayout is OutlineLayout) || (CurrentLayout is MindmapLayout)))
				{
					chkRect = new RectangleF(tr.Rect.Left + CurrentLayout.PanOffset.X,
						tr.Rect.Top + CurrentLayout.PanOffset.Y, tr.Rect.Width, tr.Rect.Height);
				}

				if (Geometry.IntersectsRotatedRectangle(rect, chkRect, tr.Rotate))
				{
					thoughts.Add(tr.Thought);
				}
			}

			return thoughts;
		}

		public ThoughtGraph GetExpandedThoughtGraph(Thought thought)
		{
			if (!IsThoughtExpanded(thought.Id))
			{
				return null;
			}

			var graphResponse = BrainContext.GetRelated(thought.Id);
			if (graphResponse.IsSuccess())
			{
				return graphResponse.Data;
			}

			return null;
		}

		public BrainSettings GetBrainSettings()
		{
			return brainSettingsCache;
		}

		/// <summary>
		/// Copies the leaf scroll offset saved for this thought by the leaf-scroll factory into the
		/// node and reports whether one existed.
		/// </summary>
		public bool ShouldCopyOldLeafScrollOffset(NodeRep nr)
		{
			var oldLeafScrollFactor = GetFactory<LeafScrollFactory>().leafScrollOffsets;
			if (oldLeafScrollFactor != null
			    && oldLeafScrollFactor.ContainsKey(nr.Thought.Id))
			{
				nr.leafScrollOffset = oldLeafScrollFactor[nr.Thought.Id];
				return true;
			}

			return false;
		}

		/// <summary>
		/// Once a layout has been set it can be replaced but never cleared. Entering an
		/// ExpandedLayout from any other type wakes its physics.
		/// </summary>
		public Layout CurrentLayout
		{
			get => currentLayout;
			private set
			{
				var oldCurrentLayout = currentLayout;
				if (oldCurrentLayout == null)
				{
					currentLayout = value;
				}
				else if ((oldCurrentLayout != null) && (value != null))
				{
					currentLayout = value;
				}
				else
				{
					throw new Exception("CurrentLayout attempting to be set to null");
				}

				if (!(oldCurrentLayout is ExpandedLayout) && (currentLayout is ExpandedLayout))
				{
					WakeCurrentLayout();
				}
			}
		}


		/// <summary>
		/// The pan offset is the drag delta added to the offset recorded when the drag started.
		/// Without that recorded start, nothing happens.
		/// </summary>
		public void PanLayout(PointF deltaLocation, float time = 0.9975f)
		{
			if (CurrentLayout == null)
			{
				return;
			}

			var lastPan = GetFactory<PanInteractFactory>().lastPanOffset;
			if (!lastPan.HasValue)
			{
				return;
			}

			CurrentLayout.PanOffset = new PointF(deltaLocation.X + lastPan.Value.X, deltaLocation.Y + lastPan.Value.Y);
			AddToStage(time);
			NeedsRedraw();
		}

		/// <summary>
		/// Clearing lastThoughtGraph and didRelayout makes the next load treat the graph as changed
		/// and rebuild the layout.
		/// </summary>
		public void ToggleAndReload(Guid thoughtId)
		{
			ToggleExpandCollapse(thoughtId);
			lastThoughtGraph = null;
			BrainContext.GetThoughtGraph(thoughtId);
			didRelayout = false;
			LoadThoughtGraph(BrainContext.CurrentThoughtGraph);
		}

		/// <summary>
		/// Scales the device-independent size and clamps it to 8 to 30. For example, 25 times 1.5
		/// is 37.5, which becomes 30. An unchanged size after clamping skips the relayout.
		/// </summary>
		public void ScaleFontSize(float scale)
		{
			var oldFontSize = stage.DeviceIndependentFontSize;
			var scaleFontSize = oldFontSize;
			scaleFontSize *= scale;

			if (scaleFontSize <= MIN_FONT_SIZE)
			{
				scaleFontSize = MIN_FONT_SIZE;
			}

			if (scaleFontSize >= MAX_FONT_SIZE)
			{
				scaleFontSize = MAX_FONT_SIZE;
			}

			if (oldFontSize == scaleFontSize)
			{
				return;
			}

			SetFontSize(scaleFontSize);
		}

		/// <summary>
		/// Only NormalLayout has ratio limits. Any other layout always relayouts, even when
		/// relayout is false.
		/// </summary>
		public void ClampActiveThoughtRatioLimitsAndRelayout(bool relayout=true)
		{
			var normalLayout = CurrentLayout as NormalLayout;
			if (normalLayout == null)
			{
				Relayout();
				NeedsRedraw();
				return;
			}

			UserState.ActiveThoughtRatio = Math.Max(UserState.ActiveThoughtRatio,
				normalLayout.MinActiveThoughtRatio());
			UserState.ActiveThoughtRatio = Math.Min(UserState.ActiveThoughtRatio,
				normalLayout.MaxActiveThoughtRatio());

			if (relayout)
			{
				Relayout();
				NeedsRedraw();
			}
		}

		private Guid oldActiveThoughtId;
		private Guid oldfocusedThoughtId;

		/// <summary>
		/// Builds the main layout for a graph and updates the side lists. It compares the stage
		/// size, font size, active-thought ratio, scroll offsets, view mode and graph with the
		/// previous call to decide between restaging only, building a new layout, or just
		/// refreshing the lists. It returns early on a null graph, a missing active thought or a
		/// zero-sized stage.
		/// </summary>
		private void LoadThoughtGraph(ThoughtGraph tg,
			BrainSettings brainSettings = null,
			bool animate = true,
			float speed = 1f,
			bool bounceInPlace = false)
		{
			if (tg == null)
			{
				return;
			}

			if (tg.ActiveThought == null)
			{
				return;
			}

			if (brainSettings != null)
			{
				brainSettingsCache = brainSettings;
			}

			if (!String.IsNullOrEmpty(brainSettingsCache.FontName))
			{
				stage.FontName = brainSettingsCache.FontName;
			}
			else
			{
				stage.FontName = BrainSettings.DefaultFontName;
			}

			var newActiveThought = false;
			var activeThoughtIsDifferent = true;
			// A different active thought resets the past-thoughts scroll. A new active or focused
			// thought later repositions the keyboard indicator.
			if (oldActiveThoughtId == tg.ActiveThought.Id)
			{
				activeThoughtIsDifferent = false;
			}

			if (tg.ActiveThought != null & activeThoughtIsDifferent)
			{
				GetFactory<PastThoughtsArrowFactory>().pastThoughtsOffset = 0;
				newActiveThought = true;
			}

			oldActiveThoughtId = tg.ActiveThought.Id;
			if (FocusedThought != null)
			{
				if (FocusedThought.Id != oldfocusedThoughtId)
				{
					newActiveThought = true;
				}

				oldfocusedThoughtId = FocusedThought.Id;
			}

			// diagW is true when the stage is the same size as on the previous call.
			var diagW = false;
			var actualBounds = new PointF(stage.Width, stage.Height);
			if (oldWH != null)
			{
				if (actualBounds.X == oldWH.Value.X)
				{
					if (actualBounds.Y == oldWH.Value.Y)
					{
						diagW = true;
					}
				}
			}

			// Despite its name, this also turns false when the active-thought ratio changed or a
			// thought was just dragged.
			var fontSizeUnchanged = true;
			if (oldFontSize != stage.FontSize)
			{
				fontSizeUnchanged = false;
			}

			if (oldActiveThoughtRatio != UserState.ActiveThoughtRatio)
			{
				fontSizeUnchanged = false;
			}

			if (GetFactory<ThoughtInteractFactory>().draggedThought)
			{
				fontSizeUnchanged = false;
			}

			var listsUpdated = false;
			var currentLayoutIsDifferentLayout = false;
			Type oldLayoutType = null;
			if (CurrentLayout != null)
			{
				oldLayoutType = CurrentLayout.GetType();
			}

			Type newLayoutType = null;
			switch (UserState.ViewMode)
			{
				case ViewModeType.Normal:
				case ViewModeType.NormalPlusOne:
					newLayoutType = typeof(NormalLayout);
					break;
				case ViewModeType.Outline:
					newLayoutType = typeof(OutlineLayout);
					break;
				case ViewModeType.Mindmap:
					newLayoutType = typeof(MindmapLayout);
					break;
				case ViewModeType.Expanded:
					newLayoutType = typeof(ExpandedLayout);
					break;
			}

			currentLayoutIsDifferentLayout = newLayoutType != oldLayoutType;

			oldFontSize = stage.FontSize;
			oldWH = actualBounds;
			var scrollOffsets = GetScrollOffsets(CurrentLayout as ScrollLayout, tg.ActiveThought.Id);

			var sameScrollOffsets = false;
			if (lastScrollOffsets != null)
			{
				sameScrollOffsets = SameArr(lastScrollOffsets, scrollOffsets);
			}

			// Nothing relevant changed, so the side lists are refreshed first and listsUpdated
			// stops a second refresh at the end.
			if ((tg == lastThoughtGraph) && diagW && fontSizeUnchanged && sameScrollOffsets &&
			    !currentLayoutIsDifferentLayout && !needsRelayout)
			{
				UpdatePastThoughts(animate);
				UpdatePins(animate);
				UpdateSelectedThoughts(animate);
				listsUpdated = true;
			}

			// A resize invalidates every stored scroll position.
			if (!diagW)
			{
				selectedThoughtsScrollOffset = 0;
				ClearScrollPositions();
			}

			GetFactory<ThoughtInteractFactory>().draggedThought = false;
			oldActiveThoughtRatio = UserState.ActiveThoughtRatio;
			var panLoc = new PointF(0, 0);
			if (CurrentLayout != null)
			{
				panLoc = CurrentLayout.PanOffset;
			}
			else
			{
				panLoc = UserState.PanOffset;
			}

			// A stage with no font yet takes the user's saved size, or the core setting if none is
			// saved.
			if (stage.FontSize == 0f)
			{
				if (UserState.FontSize > 0)
				{
					stage.DeviceIndependentFontSize = UserState.FontSize;
				}
				else
				{
					stage.DeviceIndependentFontSize = coreSettings.FontSize;
				}
			}

			// The active thought always counts as expanded, and it moves to the back of the prune
			// order.
			ExpandThought(tg.ActiveThought.Id);
			minTime = 0;
			lastThoughtGraph = tg;
			lastScrollOffsets = scrollOffsets;

			if (stage.Width <= 0f || stage.Height <= 0f)
			{
				return;
			}

			Layout newLayout = null;
			var mainLayoutThoughtRingCount = 1;
			if (UserState.ViewMode == ViewModeType.NormalPlusOne)
			{
				mainLayoutThoughtRingCount = 2;
			}

			var activeThoughtRatio = UserState.ActiveThoughtRatio;
			var havePins = BrainContext.BrainGraph.PinIds != null && BrainContext.BrainGraph.PinIds.Count > 0;
			// Space for past thoughts is always reserved in the bounds calculation, while pins and
			// selection are reserved only when present.
			var havePTL = true;
			var haveSelectedThoughts = selectedThoughtIds != null && selectedThoughtIds.Count > 0;
			var mainLayoutBounds = CalculateMainLayoutBounds(stage, stage.FontSize, havePins, havePTL,
				haveSelectedThoughts);

			// A resize applies immediately: no animation, keyboard navigation reset, and the
			// indicator repositioned as for a new active thought.
			if (!diagW)
			{
				CurrentKeyNavTuple = KeyNavTuple.InvisibleActive;
				newActiveThought = true;
				animate = false;
			}

			// A resize that this layout can handle without recomputing only restages it.
			if (!diagW && currentLayoutIsDifferentLayout == false && CurrentLayout != null &&
			    CurrentLayout.RelayoutNeededOnResize() == false)
			{
				logger.Debug(
					LogMessage.Create(
						"resize occurred AND oldLayoutType == newLayoutType AND relayout not needed on resize"));
				AddToStage();
			}
			else if (fontSizeUnchanged || (CurrentLayout == null) || CurrentLayout.RelayoutNeededOnResize())
			{
				var ttt = BrainContext.GetThoughtTypeTree();
				switch (UserState.ViewMode)
				{
					case ViewModeType.Normal:
					case ViewModeType.NormalPlusOne:
						newLayout = (NormalLayout)Layout.FromThoughtGraph<NormalLayout>(this, stage, scrollOffsets, tg, panLoc,
							mainLayoutThoughtRingCount, activeThoughtRatio, brainSettingsCache.Colors,
							coreSettings.ThoughtSpacing, mainLayoutBounds, activeThoughtIsDifferent,
							brainSettingsCache.ThoughtSortMethod, ttt);
						break;
					case ViewModeType.Outline:
						newLayout = (OutlineLayout)Layout.FromThoughtGraph<OutlineLayout>(this, stage, scrollOffsets, tg, panLoc, 0
							, activeThoughtRatio, brainSettingsCache.Colors, coreSettings.ThoughtSpacing,
							mainLayoutBounds, activeThoughtIsDifferent, brainSettingsCache.ThoughtSortMethod, ttt);
						break;
					case ViewModeType.Mindmap:
						newLayout = (MindmapLayout)Layout.FromThoughtGraph<MindmapLayout>(this, stage, scrollOffsets, tg, panLoc, 0
							, activeThoughtRatio, brainSettingsCache.Colors, coreSettings.ThoughtSpacing,
							mainLayoutBounds, activeThoughtIsDifferent, brainSettingsCache.ThoughtSortMethod, ttt);
						break;
					case ViewModeType.Expanded:
						newLayout = (ExpandedLayout)Layout.FromThoughtGraph<ExpandedLayout>(this, stage, scrollOffsets, tg, panLoc, 0
							, activeThoughtRatio, brainSettingsCache.Colors, coreSettings.ThoughtSpacing,
							mainLayoutBounds, activeThoughtIsDifferent, brainSettingsCache.ThoughtSortMethod, ttt);
						break;
				}

				newLayout.ShouldUseClipRectangle = true;
				newLayout.NeedsActiveThoughtBounceInPlace = bounceInPlace;

				// pins depends on speed
				if ((oldPins == null) || (oldPins.LayoutThoughtCount != BrainContext.GetPins().Count))
				{
					speed *= 0.4f;
				}

				AnimateLayouts(newLayout, animate, speed);

				// In normal and outline views, focus falls back to the new active thought unless a
				// link is focused.
				if ((newLayout is NormalLayout) || (newLayout is OutlineLayout))
				{
					if (focusedItem == null || focusedItem.SourceType != EntityType.Link)
					{
						focusedItem = new AttachmentSourceInfo(newLayout.ActiveThoughtId, EntityType.Thought,
							LayoutType.CenterPlex);
					}
				}

				if (newLayout is NormalLayout)
				{
					var origKeyNav = CurrentKeyNavTuple;
					// fix up keyNav location
					CurrentKeyNavTuple = (newLayout as NormalLayout).TryFixKeyNav(CurrentKeyNavTuple);
					if (!(origKeyNav.IsEqual(CurrentKeyNavTuple)))
					{
						var newKeyNavRtor = newLayout.ThoughtRepFromID(newLayout.KeyNavToThoughtId(CurrentKeyNavTuple));
						if (newKeyNavRtor == null)
						{
							oldKBNavAnim_TempLoc = null;
						}
						else
						{
							oldKBNavAnim_TempLoc = newKeyNavRtor.KeyNavCenter;
						}
					}
				}

				// ActiveThoughtRep reads CurrentLayout, which during an animated load is still the
				// previous layout. Mindmaps prefer the rep in the new layout for the focused or
				// active thought.
				if (newActiveThought)
				{
					oldKBNavAnim_Loc = oldKBNavAnim_TempLoc = null;
					var activeRep = ActiveThoughtRep;

					if (newLayout is MindmapLayout && FocusedOrActiveThoughtRep != null)
					{
						var newThoughtRep = newLayout.ThoughtRepFromID(FocusedOrActiveThoughtRep.Thought.Id);
						if (newThoughtRep != null)
						{
							activeRep = newThoughtRep;
						}
					}

					if (activeRep != null)
					{
						oldKBNavAnim_Loc = oldKBNavAnim_TempLoc = activeRep.KeyNavCenter;
					}
				}
			}

			if (!listsUpdated)
			{
				UpdatePastThoughts(animate);
				UpdatePins(animate);
				UpdateSelectedThoughts(animate);
			}
		}

		/// <summary>
		/// Rebuilds the past-thoughts strip within the current main bounds. The layout may adjust
		/// the scroll offset, which is written back to the arrow factory. The strip diffs against
		/// the previous strip and makes sure frames are running.
		/// </summary>
		public void UpdatePastThoughts(bool animate)
		{
			if (stage.Width < 0f || stage.Height < 0f)
			{
				return;
			}

			var scrollPos = GetFactory<PastThoughtsArrowFactory>().pastThoughtsOffset;
			var pastThoughtList = BrainContext.GetPastThoughts();
			pastThoughts = new LinearLayout(CurrentMainLayoutBounds, this, stage, pastThoughtList, ref scrollPos);
			GetFactory<PastThoughtsArrowFactory>().pastThoughtsOffset = scrollPos;
			if (oldPastThoughts != null)
			{
				pastThoughts.CalculateLayoutAnimationChanges(stage, oldPastThoughts);
			}

			oldPastThoughts = pastThoughts;
			if (!IsAnimating)
			{
				StartAnimation();
			}
		}

		/// <summary>
		/// Rebuilds the pins strip, diffs it against the previous pins and makes sure frames are
		/// running.
		/// </summary>
		private void UpdatePins(bool animate)
		{
			if (stage.Width < 0f || stage.Height < 0f)
			{
				return;
			}

			pins = new LinearLayout(CurrentMainLayoutBounds, this, stage, BrainContext.GetPins());
			if (oldPins != null)
			{
				pins.CalculateLayoutAnimationChanges(stage, oldPins);
			}

			oldPins = pins;
			if (!IsAnimating)
			{
				StartAnimation();
			}
		}

		/// <summary>
		/// Rebuilds the selected-thoughts column, which is 20% of the stage width (200 px on a 1000
		/// px stage) and runs the full height. Without animation, each rep's animation fields are
		/// saved, so it starts settled, and reps that are disappearing expire at once.
		/// </summary>
		private void UpdateSelectedThoughts(bool animate)
		{
			if (selectedThoughtIds.Count == 0)
			{
				return;
			}

			if (stage.Width < 0f || stage.Height < 0f)
			{
				return;
			}

			var selectedThoughtsBounds = new RectangleF(0, 0, (int)(stage.Width * SELECTED_THOUGHTS_RATIO), stage.Height);
			selectedThoughtsLayout = new VerticalLayout(this, selectedThoughtsBounds, stage, selectedThoughtIds,
				global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Plex.Selected"), brainSettingsCache.Colors,
				selectedThoughtsScrollOffset,
				thoughtIds => BrainContext.GetThoughts(thoughtIds).Thoughts);

			if (oldSelectedThoughtsLayout != null)
			{
				selectedThoughtsLayout.CalculateLayoutAnimationChanges(stage, oldSelectedThoughtsLayout);
				if (!animate)
				{
					foreach (var trep in selectedThoughtsLayout.ThoughtReps)
					{
						trep.SaveOldAnimationFields();
						if (trep.IsDisappearing)
						{
							trep.TryExpire();
						}
					}
				}
			}

			oldSelectedThoughtsLayout = selectedThoughtsLayout;
			if (!IsAnimating)
			{
				StartAnimation();
			}
		}

		/// <summary>
		/// One-shot speed consumed and cleared by the next Refresh.
		/// </summary>
		private float? desiredAnimationSpeed;

		private const float SELECTED_THOUGHTS_RATIO = 0.2f;
		/// <summary>
		/// Number of scroll zones per entry, the maximum number of remembered scroll entries, and
		/// the queue length beyond which scrolling is dropped.
		/// </summary>
		private const int MAX_SCROLL_EVENTS = 6;
		private const int MAX_THOUGHTS_SCROLL_POSITION_SAVES = 7;
		private float[] scrollLeftovers;
		private float selectedThoughtsScollLeftovers;
		public int selectedThoughtsScrollOffset;
		private const bool ABSOLUTE = false;

		/// <summary>
		/// gatesWorker fetches related graphs for each rep; genericWorker runs queued actions one
		/// at a time; physicsWorker runs single physics steps.
		/// </summary>
		private MultiThreadedWorkerPool<ThoughtRep> gatesWorker;
		private MultiThreadedWorkerPool<Action> genericWorker;

		private MultiThreadedWorkerPool<IPhysicsLayout> physicsWorker;
		private AttachmentSourceInfo pendingFocusItem;

		public void SetDesiredAnimationSpeedForNextRefresh(float speed)
		{
			desiredAnimationSpeed = speed;
		}

		/// <summary>
		/// Reloads the brain's current graph, applying a speed requested once. didRelayout is
		/// cleared on both sides so a later NeedsRelayout can set its flags again.
		/// </summary>
		public void Refresh()
		{
			didRelayout = false;
			if (desiredAnimationSpeed.HasValue)
			{
				LoadThoughtGraph(BrainContext.CurrentThoughtGraph, BrainContext.CurrentBrainSettings, true,
					desiredAnimationSpeed.Value);
				desiredAnimationSpeed = null;
			}
			else
			{
				LoadThoughtGraph(BrainContext.CurrentThoughtGraph, BrainContext.CurrentBrainSettings);
			}

			didRelayout = false;
			PlexUiHelper?.RefreshUi();
		}


		/// <summary>
		/// Main area between the insets, below the pins strip and above the past-thoughts strip,
		/// and to the right of the selected column when present. Example: on a 1000x800 stage with
		/// zero insets, pins 60 high, past thoughts 80 high and a selection, the result is (200,
		/// 60, 800, 660).
		/// </summary>
		public RectangleF CalculateMainLayoutBounds(Stage stage, float oldFontSize, bool havePins, bool havePTL,
			bool haveSelectedThoughts)
		{
			var top = stage.TopInset + (havePins ? (pins != null ? pins.Height : 0) : 0);
			var bottom = stage.BottomInset + (havePTL ? (pastThoughts != null ? pastThoughts.Height : 0) : 0);
			var left = stage.LeftInset;
			var right = stage.RightInset;
			if (haveSelectedThoughts)
			{
				left += (float)Math.Ceiling(SELECTED_THOUGHTS_RATIO * (stage.Width - (left + right)));
			}

			return new RectangleF(left,
				top,
				stage.Width - (left + right),
				stage.Height - (top + bottom));
		}

		/// <summary>
		/// Recomputed on every read from the side layouts currently present and shown.
		/// </summary>
		public RectangleF CurrentMainLayoutBounds => CalculateMainLayoutBounds(stage, oldFontSize,
			PlexUiHelper.ShouldShowPins() && pins != null && pins.LayoutThoughtCount > 0,
			PlexUiHelper.ShouldShowPastThoughts() && pastThoughts != null && pastThoughts.LayoutThoughtCount > 0,
			selectedThoughtsLayout != null);

		private static bool SameArr(int[] a, int[] b)
		{
			if (a.Length != b.Length)
			{
				return false;
			}

			for (var i = 0; i < a.Length; ++i)
			{
				if (a[i] != b[i])
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns a copy of the stored offsets for this active thought when scrolling the central
		/// layout, so later changes to the stored entry do not alter lastScrollOffsets. The
		/// selected list puts its single offset in every zone, and any other case gives a zeroed
		/// array.
		/// </summary>
		public int[] GetScrollOffsets(ScrollLayout scroll, Guid id)
		{
			if (scroll == null)
			{
				return new int[MAX_SCROLL_EVENTS];
			}

			if (scroll == CurrentLayout)
			{
				foreach (var kvp in scrollPositions)
				{
					if (kvp.Key == id)
					{
						return new[]
						{
							kvp.Value[0], kvp.Value[1], kvp.Value[2], kvp.Value[3], kvp.Value[4]
						};
					}
				}
			}

			if (scroll == selectedThoughtsLayout)
			{
				return new[]
				{
					selectedThoughtsScrollOffset, selectedThoughtsScrollOffset, selectedThoughtsScrollOffset,
					selectedThoughtsScrollOffset, selectedThoughtsScrollOffset, selectedThoughtsScrollOffset
				};
			}

			return new int[MAX_SCROLL_EVENTS];
		}

		/// <summary>
		/// Turns a raw scroll delta into whole rows. On mobile the delta is divided by the row
		/// height, tripled for zones 1 and 3. On desktop it is divided by 10, or by 0.1 for deltas
		/// under 1. The result is capped at half the zone's rows, and fractions carry over between
		/// calls. Example: desktop delta 25 gives 2.5; with 4 zone rows the cap is 2.
		/// </summary>
		public void DoScroll(ScrollLayout scroll, float delta, int zone, Guid actid)
		{
			if (delta == 0f)
			{
				return;
			}

			if (scroll == null)
			{
				return;
			}

			var zoomScale = 1.0f;
			if (PlatformInfo.IsMobileOs)
			{
				zoomScale = (CurrentLayout as ScrollLayout).thoughtHeight;
				if ((zone == 1) || (zone == 3))
				{
					zoomScale *= 3;
				}
			}

			if (!PlatformInfo.IsMobileOs)
			{
				zoomScale = 10f;
				if (Math.Abs(delta) < 1)
				{
					zoomScale = 0.1f;
				}
			}

			delta /= zoomScale;

			// Scrolling is dropped while too many layouts are queued, so fast wheel input cannot
			// pile up relayouts.
			if (layoutQ.Count > MAX_SCROLL_EVENTS)
			{
				return;
			}

			var rows = scroll.zoneRows[zone] / 2f;
			if (Math.Abs(delta) > rows)
			{
				delta /= (float)Math.Abs(delta / rows);
			}

			var wholeDelta = 0;
			if (scroll == CurrentLayout)
			{
				if (scrollLeftovers == null)
				{
					scrollLeftovers = new float[MAX_SCROLL_EVENTS];
				}

				scrollLeftovers[zone] += delta;
				// Math.Round rounds halves to even, so 2.5 gives 2 and leaves 0.5 carried toward
				// the next event.
				wholeDelta = (int)Math.Round(scrollLeftovers[zone]);
				scrollLeftovers[zone] -= wholeDelta;
			}
			else if (scroll == selectedThoughtsLayout)
			{
				selectedThoughtsScollLeftovers += delta;
				wholeDelta = (int)Math.Round(selectedThoughtsScollLeftovers);
				selectedThoughtsScollLeftovers -= wholeDelta;
			}

			if (ChangeScrollOffset(scroll, zone, wholeDelta, true, actid))
			{
				didRelayout = false;
				var relayoutAnimate = true;
				// The selected-thoughts column relayouts without animation while scrolling.
				if (scroll is VerticalLayout)
				{
					relayoutAnimate = false;
				}

				Relayout(relayoutAnimate);
				NeedsRedraw();
			}
		}

		public void TryScrollDelta(int zone, int idelta)
		{
			if (CurrentLayout == null || CurrentLayout.ThoughtGraph == null || CurrentLayout.ThoughtGraph.ActiveThought == null) return;
			var actid = CurrentLayout.ThoughtGraph.ActiveThought.Id;

			if (ChangeScrollOffset(CurrentLayout as ScrollLayout, zone, idelta, true, actid))
			{
				didRelayout = false;
				var relayoutAnimate = true;
				Relayout(relayoutAnimate, KeyNavCycleRatio);
				NeedsRedraw();
			}
		}

		public void DoScrollAbsolute(ScrollLayout scroll, Guid actid, int scrollOffset, int zone)
		{
			if (ChangeScrollOffset(scroll, zone, scrollOffset, false, actid))
			{
				didRelayout = false;
				gatesWorker.ClearQueue();
				Relayout();
				NeedsRedraw();
			}
		}

		/// <summary>
		/// Applies a relative or absolute offset to one zone, clamped to [0, GetMaxScroll(zone)],
		/// and reports whether it changed. NormalLayout entries are keyed by active thought: an
		/// existing entry moves to the front of the MRU list, while a new one is appended after the
		/// last entry is evicted when the list is full. Other scroll layouts always report a
		/// change.
		/// </summary>
		private bool ChangeScrollOffset(ScrollLayout scroll, int zone, int arg, bool relative, Guid actid)
		{
			if (scroll == null)
			{
				return false;
			}

			if (CurrentLayout == null)
			{
				return false;
			}

			if (scroll is NormalLayout)
			{
				KeyValuePair<Guid, int[]>? scrollPosRtor = null;
				foreach (var kvp in scrollPositions)
				{
					if (kvp.Key == actid)
					{
						scrollPosRtor = kvp;
						break;
					}
				}

				if (scrollPosRtor != null)
				{
					scrollPositions.Remove(scrollPosRtor.Value);
					scrollPositions.Insert(0, scrollPosRtor.Value);
				}
				else
				{
					if (scrollPositions.Count >= MAX_SCROLL_EVENTS)
					{
						scrollPositions.RemoveAt(scrollPositions.Count - 1);
					}

					scrollPosRtor = new KeyValuePair<Guid, int[]>(actid, new int[MAX_SCROLL_EVENTS]);
					scrollPositions.Add(scrollPosRtor.Value);
				}

				var lastScrollOffset = scrollPosRtor.Value.Value[zone];
				if (relative)
				{
					// Relative changes subtract, so a positive delta moves toward offset zero.
					scrollPosRtor.Value.Value[zone] -= arg;
				}
				else
				{
					if (arg == scrollPosRtor.Value.Value[zone])
					{
						return false;
					}

					scrollPosRtor.Value.Value[zone] = arg;
				}

				if (scrollPosRtor.Value.Value[zone] < 0)
				{
					scrollPosRtor.Value.Value[zone] = 0;
				}

				var max = scroll.GetMaxScroll(zone);

				if (scrollPosRtor.Value.Value[zone] > max)
				{
					scrollPosRtor.Value.Value[zone] = max;
				}

				if (lastScrollOffset == scrollPosRtor.Value.Value[zone])
				{
					return false;
				}
			}

			if (scroll is VerticalLayout)
			{
				var currentScrollOffset = selectedThoughtsScrollOffset;
				if (relative)
				{
					selectedThoughtsScrollOffset -= arg;
				}
				else
				{
					selectedThoughtsScrollOffset = arg;
				}

				if (selectedThoughtsScrollOffset < 0)
				{
					selectedThoughtsScrollOffset = 0;
				}

				var max = scroll.GetMaxScroll(zone);

				if (selectedThoughtsScrollOffset > max)
				{
					selectedThoughtsScrollOffset = max;
				}

				if (currentScrollOffset == selectedThoughtsScrollOffset)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The main layout's zone wins when the point falls in one; otherwise the selected column
		/// is asked, and -1 means no zone.
		/// </summary>
		public int GetZoneRect(PointF curLocation)
		{
			if (CurrentLayout is ScrollLayout)
			{
				var rtor = (CurrentLayout as ScrollLayout).GetZoneRect(curLocation);
				if (rtor != -1)
				{
					return rtor;
				}
			}

			if ((selectedThoughtsLayout != null) && (selectedThoughtsLayout != null))
			{
				return selectedThoughtsLayout.GetZoneRect(curLocation);
			}

			return -1;
		}

		internal Stage Stage => stage;

		public Stage GetStage()
		{
			return stage;
		}

		public float FontSize => stage.FontSize;

		public bool IsActive()
		{
			return PlexUiHelper.IsActiveTab(this);
		}

		public Action NeedsRedraw_Raw { get; set; }

		/// <summary>
		/// While animating, every frame already redraws, so the raw redraw callback is used only
		/// when idle.
		/// </summary>
		public void NeedsRedraw()
		{
			if (NeedsRedraw_Raw == null)
			{
				return;
			}

			if (stage == null)
			{
				return;
			}

			if (!IsAnimating)
			{
				NeedsRedraw_Raw();
			}
		}

		/// <summary>
		/// Sets the flags at most once until didRelayout is cleared. AddToStage() then performs the
		/// relayout instead of a restage.
		/// </summary>
		private void NeedsRelayout()
		{
			if (didRelayout)
			{
				return;
			}

			NeedsRedraw();
			needsAddToStage = true;
			needsRelayout = true;
			didRelayout = true;
		}

		public void RelayoutAndAnimate()
		{
			Relayout(true);
		}

		public void Relayout()
		{
			Relayout(false, 1f);
		}

		/// <summary>
		/// Stores the animate flag for a deferred RelayoutNow. Animated relayouts also drop pending
		/// gate work, since the reps are about to be replaced.
		/// </summary>
		public void Relayout(bool animate = false, float speed = 1)
		{
			relayoutAnimate = animate;
			if (animate)
			{
				gatesWorker.ClearQueue();
			}

			if (lastThoughtGraph == null)
			{
				return;
			}

			LoadThoughtGraph(lastThoughtGraph, brainSettingsCache, animate, speed);
		}

		private void RelayoutNow()
		{
			LoadThoughtGraph(lastThoughtGraph, brainSettingsCache, relayoutAnimate);
			needsRelayout = false;
		}

		/// <summary>
		/// Performs a pending relayout, or otherwise restages at full progress and clears the flag.
		/// </summary>
		public void AddToStage()
		{
			if (needsRelayout)
			{
				RelayoutNow();
			}
			else
			{
				AddToStage(1);
				needsAddToStage = false;
			}
		}

		public void AddToStageIfNeeded()
		{
			if (needsAddToStage)
			{
				AddToStage();
			}
		}

		/// <summary>
		/// Each call restarts the time origin that Animate measures from.
		/// </summary>
		public void StartAnimation()
		{
			animationStartTime = DateTime.UtcNow;
			IsAnimating = true;
		}

		public void StopAnimation()
		{
			IsAnimating = false;
		}

		public bool IsAnimating { get; protected set; }

		/// <summary>
		/// Host frame hook: runs one animation step and reports whether frames should keep coming.
		/// </summary>
		public bool ProcessAnimation()
		{
			if (IsAnimating)
			{
				Animate();
				return true;
			}

			return false;
		}

		public void NeedsAddToStage()
		{
			needsAddToStage = true;
			NeedsRedraw();
		}

		private bool didRelayout;

		private bool needsRelayout;

		private bool needsAddToStage;
		private readonly Stage stage;
		private bool relayoutAnimate;
		private DateTime animationStartTime;
		private VerticalLayout oldSelectedThoughtsLayout;

		public void SetUserState(PlexPersistentUserState userState)
		{
			UserState = userState;
		}

		public IReadOnlyList<Guid> SelectedThoughtIds => selectedThoughtIds;
		public IReadOnlyList<Guid> PastThoughtsListIds => pastThoughts == null ? new List<Guid>() : new List<Guid>(BrainContext.GetPastThoughts().Select(t => t.Id));

		/// <summary>
		/// Empties the selection and its scroll state. It relayouts only if a selected column was
		/// actually showing.
		/// </summary>
		public void CancelSelectedThoughts()
		{
			var needsRelayout = true;

			if ((selectedThoughtsLayout == null) || (selectedThoughtIds.Count == 0))
			{
				needsRelayout = false;
			}

			selectedThoughtIds.Clear();
			selectedThoughtsLayout = null;
			selectedThoughtsScrollOffset = 0;
			selectedThoughtsScollLeftovers = 0;
			if (needsRelayout)
			{
				Relayout(true);
			}
		}

		public bool IsThoughtSelected(Guid thoughtId)
		{
			return selectedThoughtIds.Contains(thoughtId);
		}

		/// <summary>
		/// Removes the ids when all are already selected or unselectAll is set; otherwise it adds
		/// them. With toggleIfAllSelected false, a selection that is already complete is left as it
		/// is.
		/// </summary>
		public void ToggleThoughts(IEnumerable<Guid> thoughtIds,
			bool unselectAll = false,
			bool toggleIfAllSelected = true)
		{
			var allSelected = true;
			foreach (var id in thoughtIds)
			{
				if (!selectedThoughtIds.Contains(id))
				{
					allSelected = false;
					break;
				}
			}

			if (!toggleIfAllSelected && allSelected && !unselectAll)
			{
				return;
			}

			ChangeSelection(thoughtIds, !(allSelected || unselectAll));
		}

		/// <summary>
		/// Removing ids always requests a relayout, while adding requests one only when an id is
		/// new. An emptied selection is cancelled.
		/// </summary>
		public void ChangeSelection(IEnumerable<Guid> thoughtIds, bool addIdsToSelection)
		{
			var needsRelayout = false;
			if (!addIdsToSelection)
			{
				foreach (var id in thoughtIds)
				{
					needsRelayout = true;
					selectedThoughtIds.Remove(id);
				}
			}
			else
			{
				foreach (var id in thoughtIds)
				{
					if (!selectedThoughtIds.Contains(id))
					{
						needsRelayout = true;
						selectedThoughtIds.Add(id);
					}
				}
			}

			if (selectedThoughtIds.Count == 0)
			{
				CancelSelectedThoughts();
			}

			if (needsRelayout)
			{
				UpdateSelectedThoughts(true);
				Relayout(true, KeyNavCycleRatio);
			}
		}

		/// <summary>
		/// Marks every central thought as expanded, fetches its related graph, then reloads.
		/// </summary>
		private void ExpandAllPossible()
		{
			foreach (var thoughtRep in ThoughtReps)
			{
				ExpandThought(thoughtRep.Thought.Id);
				GetExpandedThoughtGraph(thoughtRep.Thought);
			}

			Refresh();
		}

		/// <summary>
		/// Normal view gains a second ring. Tree-style views expand every visible thought.
		/// </summary>
		public void ExpandAll()
		{
			if (UserState.ViewMode == ViewModeType.Normal)
			{
				UserState.ViewMode = ViewModeType.NormalPlusOne;
				ClampActiveThoughtRatioLimitsAndRelayout(false);
				Refresh();
			}

			if ((UserState.ViewMode == ViewModeType.Outline) || (UserState.ViewMode == ViewModeType.Mindmap) ||
			    (UserState.ViewMode == ViewModeType.Expanded))
			{
				ExpandAllPossible();
			}
		}

		/// <summary>
		/// NormalPlusOne drops back to one ring. Tree views collapse only the deepest generation;
		/// for example, with 3 generations the reps at generation 2 or deeper.
		/// </summary>
		public void CollapseAll()
		{
			if (UserState.ViewMode == ViewModeType.NormalPlusOne)
			{
				UserState.ViewMode = ViewModeType.Normal;
				ClampActiveThoughtRatioLimitsAndRelayout(false);
				Refresh();
			}

			if ((CurrentLayout is OutlineLayout) || (CurrentLayout is MindmapLayout))
			{
				var maxGeneration = CurrentLayout.Generations - 1;
				foreach (var thoughtRep in ThoughtReps)
				{
					if (thoughtRep.LayoutGeneration >= maxGeneration)
					{
						CollapseThought(thoughtRep.Thought.Id);
					}
				}

				Relayout(true);
			}
		}

		public bool CanCollapseAll()
		{
			if (UserState.ViewMode == ViewModeType.NormalPlusOne)
			{
				return true;
			}

			if ((CurrentLayout is OutlineLayout) || (CurrentLayout is MindmapLayout))
			{
				if (CurrentLayout.Generations > 1)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Collapses and returns the thought expanded longest ago, taken from the front of the
		/// prune order.
		/// </summary>
		public Guid PruneFirst()
		{
			var id = new Guid();
			if (UserState.PruneOrder.Count > 0)
			{
				id = UserState.PruneOrder.First.Value;
				UserState.PruneOrder.RemoveFirst();
				CollapseThought(id);
			}

			return id;
		}

		private void CollapseThought(Guid tid)
		{
			if (UserState.ExpandedThoughts.Contains(tid))
			{
				UserState.ExpandedThoughts.Remove(tid);
			}

			UserState.PruneOrder.Remove(tid);
		}

		/// <summary>
		/// Moving the id to the back keeps PruneOrder ordered from least to most recently expanded.
		/// </summary>
		public void ExpandThought(Guid tid)
		{
			UserState.ExpandedThoughts.Add(tid);
			UserState.PruneOrder.Remove(tid);
			UserState.PruneOrder.AddLast(tid);
		}

		public bool IsThoughtExpanded(Guid tid)
		{
			return UserState.ExpandedThoughts.Contains(tid);
		}

		private bool IsThoughtCollapsed(Guid tid)
		{
			return UserState.ExpandedThoughts.Contains(tid) == false;
		}

		/// <summary>
		/// A collapsed thought can be expanded when it has no rep in the current layout or its rep
		/// shows hidden content behind a gate.
		/// </summary>
		public bool CanExpandThought(Guid tid)
		{
			if (!IsThoughtCollapsed(tid))
			{
				return false;
			}

			ThoughtRep rep;
			return (currentLayout == null) || !currentLayout.TryGetThoughtRep(tid, out rep) ||
			       rep.AppropriateGateMoreHidden;
		}

		/// <summary>
		/// Reports true for a thought that is not expanded. An expanded one can be collapsed when
		/// it has no rep or its rep has visible content that collapsing would hide.
		/// </summary>
		public bool CanCollapseThought(Guid tid)
		{
			if (!IsThoughtExpanded(tid))
			{
				return true;
			}

			ThoughtRep rep;
			return (currentLayout == null) || !currentLayout.TryGetThoughtRep(tid, out rep) ||
			       rep.AppropriateGateAnyVisibleToCollapse;
		}

		private void ToggleExpandCollapse(Guid tid)
		{
			if (IsThoughtExpanded(tid))
			{
				CollapseThought(tid);
			}
			else
			{
				ExpandThought(tid);
			}
		}

		public ThoughtRep.ExpandStyle GetExpandCollapseStyle(Guid id)
		{
			if (CurrentLayout is NormalLayout)
			{
				return ThoughtRep.ExpandStyle.None;
			}

			return IsThoughtCollapsed(id) ? ThoughtRep.ExpandStyle.Expand : ThoughtRep.ExpandStyle.Collapse;
		}

		/// <summary>
		/// Read from the current layout's graph. Before any layout exists it is a new Guid().
		/// </summary>
		public Guid ActiveThoughtId =>
			CurrentLayout != null ? CurrentLayout.ThoughtGraph.ActiveThought.Id : new Guid();

		public IEnumerable<Guid> DraggedThoughts()
		{
			if (UserState.DraggedNodes == null)
			{
				yield break;
			}

			foreach (var k in UserState.DraggedNodes.Keys)
			{
				yield return k;
			}
		}

		public PointF? IsDraggedThought(Guid tid)
		{
			if (UserState.DraggedNodes == null)
			{
				return null;
			}

			if (UserState.DraggedNodes.ContainsKey(tid))
			{
				return UserState.DraggedNodes[tid];
			}

			return null;
		}

		/// <summary>
		/// Pinned positions for dragged nodes are kept in user state and created on first use.
		/// </summary>
		public void DragThought(Guid tid, PointF location)
		{
			if (UserState.DraggedNodes == null)
			{
				UserState.DraggedNodes = new ConcurrentDictionary<Guid, PointF>();
			}

			UserState.DraggedNodes[tid] = location;
		}

		public void ReleaseDraggedThought(Guid tid)
		{
			if (UserState.DraggedNodes == null)
			{
				UserState.DraggedNodes = new ConcurrentDictionary<Guid, PointF>();
			}

			UserState.DraggedNodes.TryRemove(tid);
		}

		/// <summary>
		/// The gates pool (4 threads) fetches each rep's related graph to update its tags, its gate
		/// counts (except half thoughts) and missing links, then restages. Reps of deleted
		/// thoughts, and private thoughts while they are hidden, are skipped. The pool's second
		/// callback relayouts multi-generation normal layouts or just redraws, then forgets the
		/// deleted ids.
		/// </summary>
		private void InitializeWorkers()
		{
			gatesWorker = new MultiThreadedWorkerPool<ThoughtRep>(4,
				(trep) =>
				{
					ThoughtGraph tg = null;
					if (deletedThoughtIds.Contains(trep.Thought.Id)
					    || (trep.Thought.ACType == ACType.Private.AsInt() && BrainContext.ShouldHidePrivateThoughts))
					{
						return;
					}

					var graphResponse = BrainContext.GetRelated(trep.Thought.Id);
					if (graphResponse.IsSuccess())
					{
						tg = graphResponse.Data;
						trep.Tags = tg.Tags;
						if (!trep.IsHalfThought)
						{
							trep.SyncThoughtRepGateCounts(tg);
						}

						if (CurrentLayout != null)
						{
							SyncMissingLinks(tg);
						}

						RestageAndRender();
					}
				},
				() =>
				{
					if (CurrentLayout is NormalLayout && CurrentLayout.Generations > 1)
					{
						NeedsRelayout();
					}
					else
					{
						NeedsRedraw();
					}

					deletedThoughtIds.Clear();
				});
			genericWorker = new MultiThreadedWorkerPool<Action>(1, (work) => work());
			// Physics runs on one thread, and callers clear the queue before adding, so at most
			// one step is pending.
			physicsWorker = new MultiThreadedWorkerPool<IPhysicsLayout>(1, (layout) =>
			{
				if (layout != null)
				{
					layout.SinglePhysicsStep();
				}
			});
		}

		public void EnqueueBackgroundThreadWork(Action t)
		{
			genericWorker.AddWork(t);
		}

		/// <summary>
		/// Runs on the generic worker: a wallpaper path sets a new image key tagged with this
		/// brain's id and removes any image held under that path, while no path clears the
		/// wallpaper.
		/// </summary>
		public void RefreshWallpaper()
		{
			genericWorker.AddWork(() =>
			{
				var wpPath = BrainContext.GetWallpaperPath();

				if (!string.IsNullOrEmpty(wpPath))
				{
					stage.WallpaperImageKey = new ImageKey
					{
						ImageRequest = ImageRequest.ForFile(wpPath),
						MaxSize = new SizeF(3840f, 2160f),
						ScaleStyle = ImageScaleStyle.Full,
						SourceId = BrainId
					};

					Stage.WallpaperImageLocation = BrainContext.CurrentBrainSettings.WallpaperImageLocation;
					stage.PlatformGraphics.ImageManager.RemoveImage(wpPath);
				}
				else
				{
					stage.WallpaperImageKey = ImageKey.Empty;
				}

				NeedsRedraw();
			});
		}

		/// <summary>
		/// Only layouts that keep a link cache can add the links found in the fetched graph, and a
		/// change triggers a restage.
		/// </summary>
		private void SyncMissingLinks(ThoughtGraph tg)
		{
			if (!CurrentLayout.HasLinkLayoutCache)
			{
				return;
			}

			if (CurrentLayout.SyncMissingLinks(tg))
			{
				RestageAndRender();
			}
		}

		public void StopGates()
		{
			gatesWorker.ClearQueue();
		}

		/// <summary>
		/// Marks ids that gate work should skip until the gates pool's second callback clears the
		/// set.
		/// </summary>
		public void StopGatesWorkerForDeletedThoughts(IEnumerable<Guid> thoughtGuids)
		{
			foreach (var guid in thoughtGuids)
			{
				deletedThoughtIds.Add(guid);
			}
		}

		private void StartPinpointNewThoughtsAnimation()
		{
			StartThoughtRepAnimation(needPinpoint, trep => trep.PinpointWithShrinkingCircle());
		}

		private void StartRippleOutAnimation(Action done)
		{
			StartThoughtRepAnimation(needRipple,
				trep => GetFactory<IconInteractFactory>().StartRippleOutAnimation(trep.Rect,
					CurrentLayout != null && !(trep is NodeRep) ? CurrentLayout.PanOffset : new PointF(0, 0), done));
		}

		/// <summary>
		/// Runs the animation on each id's rep in its layout (current layout when null) and skips
		/// ids that have no rep, then empties the set. Extra frames are requested only when
		/// needPinpoint still has entries; Ripple requests its own.
		/// </summary>
		private void StartThoughtRepAnimation(HashSet<Tuple<Guid, Layout>> idSet,
			Action<ThoughtRep> animateThoughtRep)
		{
			foreach (var pairItem in idSet)
			{
				ThoughtRep tr = null;
				var layout = pairItem.Item2;
				if (layout == null)
				{
					layout = CurrentLayout;
				}

				if (layout.TryGetThoughtRep(pairItem.Item1, out tr))
				{
					animateThoughtRep(tr);
				}
			}

			if (needPinpoint.Count > 0)
			{
				RequestALittleExtraAnimation();
			}

			idSet.Clear();
		}

		public void SetPendingFocusItem(AttachmentSourceInfo item)
		{
			pendingFocusItem = item;
		}

		/// <summary>
		/// Runs when layout animation finishes. It queues gate refreshes for the central reps, when
		/// nothing is queued, and for all side lists. A pending link focus is applied now, because
		/// the link rep exists only in the settled layout. MaybeWander runs without being awaited.
		/// </summary>
		public void DoneAnimating_LoadStuff()
		{
			MaybeWander();
			StartPinpointNewThoughtsAnimation();
			if (layoutQ.Count == 0)
			{
				gatesWorker.ClearQueue();
				foreach (var thoughtRep in CurrentLayout.ThoughtReps)
				{
					gatesWorker.AddWork(thoughtRep);
				}
			}

			if (selectedThoughtsLayout != null)
			{
				foreach (var thoughtRep in selectedThoughtsLayout.ThoughtReps)
				{
					gatesWorker.AddWork(thoughtRep);
				}
			}

			if (pins != null)
			{
				foreach (var thoughtRep in pins.ThoughtReps)
				{
					gatesWorker.AddWork(thoughtRep);
				}
			}

			if (pastThoughts != null)
			{
				foreach (var thoughtRep in pastThoughts.ThoughtReps)
				{
					gatesWorker.AddWork(thoughtRep);
				}
			}

			if (pendingFocusItem != null && pendingFocusItem.SourceType == EntityType.Link)
			{
				SetFocusOnLink(pendingFocusItem);
				pendingFocusItem = null;
			}

			PlexUiHelper?.RefreshContentSourceId();
		}

		/// <summary>
		/// Focus is set before Refresh so LoadThoughtGraph sees a focused link and keeps it, then
		/// set again afterwards. A link without a rep in the current layout is ignored.
		/// </summary>
		public void SetFocusOnLink(AttachmentSourceInfo linkInfo)
		{
			LinkRep linkRep;
			TryGetLinkRep(linkInfo.Id, out linkRep);
			if (linkRep != null)
			{
				GetFactory<LinkInteractFactory>().LastLinkFocused = linkRep;
				SetFocusedItem(linkInfo);
				Refresh();
				SetFocusedItem(linkInfo);
			}
		}

		/// <summary>
		/// Waits the configured delay and wanders only if wandering is still on by then.
		/// </summary>
		private async Task MaybeWander()
		{
			if (IsWandering)
			{
				await Task.Delay(coreSettings.WanderDelay);
				if (!IsWandering)
				{
					return;
				}

				wanderer.ActivateRandomThought();
			}
		}

		/// <summary>
		/// Only the current layout may step, and a new step replaces any pending one.
		/// </summary>
		public void EnqeueSingleStepPhysics(IPhysicsLayout layout)
		{
			if (CurrentLayout != layout)
			{
				return;
			}

			physicsWorker.ClearQueue();
			physicsWorker.AddWork(layout);
		}

		public void StopPhysics()
		{
			physicsWorker.ClearQueue();
		}

		/// <summary>
		/// The toggle and its synchronous graph reload run on the generic worker instead of the
		/// caller's thread.
		/// </summary>
		public void EnqueueToggleAndReload(Thought thought)
		{
			genericWorker.AddWork(() => ToggleAndReload(thought.Id));
		}
	}
}
