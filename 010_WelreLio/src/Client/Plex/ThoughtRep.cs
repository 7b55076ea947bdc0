/*
 * Draws one thought of a plex map onto a Stage and keeps the geometry that other code uses to
 * attach links, tabs and hit tests to it. A layout creates a ThoughtRep through a constructor or
 * LayoutThoughtCentered and sets its target rectangle, gate counts and style flags. On each
 * animation frame the layout calls AddToStage with a time from 0 to 1. AddToStage blends the start
 * state (RectOld, FontSizeOld, the Old ellipsified names) into the target state, then emits the
 * background, text, icon, gates, label, indicators, tags and expand/collapse tabs onto numbered
 * layers, each with its own collider and interaction. SaveOldAnimationFields or
 * CopyAnimationFieldsFrom must run before a new layout's frames so there is a start state to
 * animate from. RectLast, written during drawing, is the rectangle that gate, centre and rotation
 * calculations read afterwards.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Core;
using WelreLio.Core.BrainSettings;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;
using WelreLio.Graphics.Imaging;
using WelreLio.Graphics.Primitives;
using WelreLio.Sys;
using static WelreLio.Core.Model.Thought;

namespace WelreLio.Client.Plex
{
	/// <summary>
	/// Represents a single thought in plex.
	/// </summary>
	public class ThoughtRep
	{
		/// <summary>
		/// Used as the MaxSize of the image keys for the external-file badge, the indicator icons
		/// and, through Thought's own constant, the fallback tag icon.
		/// </summary>
		public static readonly SizeF MAX_ICON_SIZE = new SizeF(100, 100);
		/// <summary>
		/// Size bound for the placeholder icon drawn while a thought's own small icon is still
		/// queued in the image manager.
		/// </summary>
		public static readonly SizeF MAX_PLACEHOLDER_ICON_SIZE = new SizeF(32, 32);
		/// <summary>
		/// Upper bound for the side of the square external-attachment badge.
		/// MaybeAddExternalAttachmentIndicator takes the smaller of this and 35% of the icon
		/// reference rectangle's larger side.
		/// </summary>
		public static readonly float MAX_EXTERNAL_FILE_ICON_SIZE = 32;

		/// <summary>
		/// The attachment count is drawn in this colour on top of eight copies in
		/// AttachmentCountBackColor, each offset by one unit, which gives the digits an outline.
		/// </summary>
		public static readonly Color AttachmentCountColor = Color.Black;
		public static readonly Color AttachmentCountBackColor = Color.White;
		/// <summary>
		/// The ring around a hovered gate has a radius of the gate radius times the gate's
		/// highlight fader value times this factor.
		/// </summary>
		public static readonly float GATE_HIGHLIGHTED_RADIUS_MULTIPLIER = 3;

		//this icon image will be used
		//until the real thought icon is loaded from the remote system.
		public static readonly ImageKey PlaceholderIconImageKey = new ImageKey
		{
			ImageRequest = ImageRequest.PlaceholderIcon,
			MaxSize = MAX_PLACEHOLDER_ICON_SIZE,
			SourceId = Guid.Empty,
			ScaleStyle = ImageScaleStyle.ScaleDown
		};

		/// <summary>
		/// Drawn between consecutive tag texts only when tag icons are hidden, and its measured
		/// width advances the tag cursor.
		/// </summary>
		private static readonly string TAG_SEPARATOR = ", ";

		/// <summary>
		/// Shared by every ThoughtRep. It is created lazily on the first AddToStage call from any
		/// instance.
		/// </summary>
		private static Hotspotter hotspotter = null;

		/// <summary>
		/// Picked for each frame by plex.Highlighter.GetThoughtStyle. Highlighted raises the
		/// background fader and draws the full text and its rectangle. HalfOpaque pins the fader at
		/// 0.5. NoHighlight lowers the fader.
		/// </summary>
		public enum DisplayStyle
		{
			NoHighlight = 0,
			Highlighted = 1,
			HalfOpaque = 2
		};

		/// <summary>
		/// Tells AddPlusOrMinusTab which tab to draw, and tells AddBall which sign to draw over a
		/// hovered NodeRep ball.
		/// </summary>
		public enum ExpandStyle
		{
			None = 0,
			Expand = 1,
			Collapse = 2
		}

		#region Icon rectangle accessors
		/// <summary>
		/// AddGates overwrites this on every call with scale × font size / 5.4, so the initial 1
		/// only holds until the first draw.
		/// </summary>
		public float GateCircleRadius = 1;
		#endregion Icon rectangle accessors

		#region Text Measuring Helpers
		/// <summary>
		/// A zero width or height means the full name has not been measured yet.
		/// CheckComputeTextSizes and AddRectangleAndFullText measure it lazily, and
		/// ResetTextAndRecomputeWhenDrawn zeroes it to force a new measurement.
		/// </summary>
		private SizeF fullStringSize = new SizeF(0, 0);
		/// <summary>
		/// Measured size of Label at 80% of FontSize, filled lazily by CheckComputeTextSizes.
		/// AddLabel only draws the label box while both sides exceed 1.
		/// </summary>
		private SizeF labelStringSize = new SizeF(0, 0);
		#endregion

		public List<ThoughtRep> Children;
		public List<ThoughtRep> Parents;
		public List<ThoughtRep> Jumps;
		/// <summary>
		/// CopyAnimationFieldsFrom and the copy constructor assign the other rep's list reference,
		/// so both reps then share one list instance.
		/// </summary>
		public List<Thought> Tags { get; set; }

		/// <summary>
		/// Name override supplied by the layout. Null makes the DisplayName properties fall back to
		/// the thought's cleaned-up name, and they strip any ordering prefix before use.
		/// </summary>
		public string displayName { get; private set; }
		/// <summary>
		/// Together with NeedParentsTabs, this decides whether the child or parent gate counts make
		/// this rep eligible for an expand or collapse tab.
		/// </summary>
		public bool NeedChildrenTabs;
		public bool NeedParentsTabs;

		/// <summary>
		/// Set to zero in AddToStage before the indicators are drawn. Each AddIndicatorIcon call
		/// that gets past its early return places its icon one icon width further right and then
		/// increments this. AddTags starts after that many icons.
		/// </summary>
		private int indicatorIconsCount;
		/// <summary>
		/// Total width of indicator icons plus tags for the current frame. IndicatorsXStart
		/// subtracts it when the row has to end at the bottom gate instead of starting there.
		/// </summary>
		private float indicatorsAndTagsWidth;

		/// <summary>
		/// Display name of the rep this one replaced, copied in CopyAnimationFieldsFrom. CalcText
		/// compares it with the current name to tell a renamed thought from a mere change in
		/// truncation.
		/// </summary>
		private string oldThoughtName = "";

		/// <summary>
		/// Generation the layout assigns to this thought. Zero makes every DisplayName property
		/// return the full thought name. SyncThoughtRepGateCounts compares other reps' generations
		/// against this one.
		/// </summary>
		public int LayoutGeneration { get; private set; }

		private Layout parentLayout;
		/// <summary>
		/// Kept in step with parentLayout by the ParentLayout setter, so assigning the field
		/// directly would leave this value stale.
		/// </summary>
		private Plex Plex;

		/// <summary>
		/// The rectangle actually drawn in the last frame, after interpolation, offset and
		/// rounding. Gates, Center and the pivot of PossiblyRotate read it, so they trail Rect
		/// until a frame has been drawn.
		/// </summary>
		protected RectangleF RectLast;
		protected float StringHeight;
		protected float FontSize;
		/// <summary>
		/// Font size the animation starts from. AddToStage sets it to FontSize once a frame with
		/// time 1 has been drawn.
		/// </summary>
		private float FontSizeOld;
		protected float StringWidth;
		/// <summary>
		/// Text width at the start of the animation. CalcText blends it with StringWidth while the
		/// ellipsified length is changing.
		/// </summary>
		private float StringWidthOld;
		private string FontName;
		/// <summary>
		/// The Old pair holds the text the animation starts from. NameEllipsified is derived from
		/// the thought's own name, and displayNameEllipsified from the layout override. Both are
		/// truncated to the width passed to Layout.GetStrSize.
		/// </summary>
		private string NameEllipsifiedOld;
		private string displayNameEllipsifiedOld;
		private string NameEllipsified;
		private string displayNameEllipsified;

		/// <summary>
		/// With the highlight fader at its full value of 1, the background fill reaches 0.95 × 255
		/// ≈ 242, compared with 140 when not highlighted.
		/// </summary>
		private const float mouseOverBgOpacity = .95f;
		/// <summary>
		/// Both opacities are on the 0 to 255 byte scale. Code divides by thoughtBGStrokeOpacity to
		/// turn alpha values into 0 to 1 factors.
		/// </summary>
		private const float thoughtBGFillOpacity = 140f;
		private const float thoughtBGStrokeOpacity = 255f;
		private const float LabelFontSizeModifier = .8f;
		/// <summary>
		/// A NodeRep name measured wider than eight times the stage font size is truncated again to
		/// that width in CheckComputeTextSizes.
		/// </summary>
		private const float ExpandedThoughtRepMultiple = 8f;
		/// <summary>
		/// Indicator and tag icons are square, with a side equal to 55% of the height of the
		/// rectangle they are placed under.
		/// </summary>
		private const float IndicatorIconSize = .55f;
		private const float DistantThoughtFontSize = .7f;
		/// <summary>
		/// Used throughout as a 0.25 spacing factor: screen-edge margins in CalcText, the gap
		/// between tag icons and text, the label text inset, and how far icons overlap the
		/// rectangle's bottom edge.
		/// </summary>
		public const float DistantThoughtLineSpacing = .25f;

		/// <summary>
		/// iconFader scales the icon's alpha and is raised on every icon draw.
		/// CopyAnimationFieldsFrom carries it over from the old rep so an icon that is already
		/// visible does not fade in again.
		/// </summary>
		private Fader iconFader;
		private Fader labelFader;
		/// <summary>
		/// Interaction created for the background in the last AddRectangleAndFullText call.
		/// AddGates attaches each gate's interaction to it so that hovering the expanded text can
		/// reach the gates.
		/// </summary>
		private ThoughtInteract LastThoughtInteract;
		/// <summary>
		/// Background rectangle of the expanded text in its highlighted state, widened by the extra
		/// width of the full name and shifted by the same amount as the text.
		/// </summary>
		private RectangleF fullTextRect;

		public Layout ParentLayout
		{
			get
			{
				return parentLayout;
			}
			private set
			{
				// Setting the layout also caches its Plex, and setting null clears the cached Plex
				// as well.
				parentLayout = value;
				Plex = parentLayout == null ? null : parentLayout.Plex;
			}
		}

		/// <summary>
		/// Relation of this thought to the focus. Parent and Jump flip the outline-style gates,
		/// tabs and indicators to the right-hand end of the rectangle.
		/// </summary>
		public LinkRelation Direction { get; private set; }
		public Thought Thought { get; private set; }

		private void SetThought(Thought t, Layout layout)
		{
			// Stores a copy made by CreateCopy, so changes to the caller's Thought after this call
			// do not reach this rep.
			Thought = t.CreateCopy();
		}

		/// <summary>
		/// Rebinds the rep to a thought, which may have a different id. When the id changes, every
		/// cached truncated name is cleared so it is measured again. The layout's override name and
		/// generation are refreshed even when the id is the same. A non-positive fontsize,
		/// including the default -1, keeps the current FontSize.
		/// </summary>
		public void ResetThought(Thought t, Layout layout, bool hasMarchingAnts, float fontsize = -1)
		{
			// Reads the current Thought, so a Thought must already be assigned, which every
			// constructor does.
			if (Thought.Id != t.Id)
			{
				SetThought(t, layout);
				displayName = null;
				displayNameEllipsified = null;
				displayNameEllipsifiedOld = null;
				NameEllipsifiedOld = null;
				NameEllipsified = null;
			}

			if (layout != null)
			{
				// Without an override from the layout, the cleaned-up name is used, so displayName
				// is non-null after this branch.
				displayName = layout.DisplayNameForThoughtId(t.Id) ?? Thought.CleanedUpName;
				LayoutGeneration =
					layout.LayoutGenerationForThoughtId(Thought.Id);
			}

			HasMarchingAnts = hasMarchingAnts;
			if (fontsize > 0)
			{
				FontSize = fontsize;
			}
		}

		#region For mindmap style
		/// <summary>
		/// Swaps the X and Y of the top-left corner and keeps the size, so a rectangle at (10, 40)
		/// moves to (40, 10). Setting RectLast and RectOld to the same rectangle means no move is
		/// animated. Rotate then becomes a quarter turn of -π/2.
		/// </summary>
		public void RotateAndTranspose()
		{
			Rect = new RectangleF(
				new PointF(Rect.Top, Rect.Left), Rect.Size);
			RectLast = Rect;
			RectOld = Rect;
			Rotate = (float) (-(Math.PI/2));
		}
		#endregion For mindmap style

		/// <summary>
		/// Holds the bulgeScale of the last drawn frame, which runs from 0 (collapsed) to 1 (full
		/// size).
		/// </summary>
		public float LastOpacity { get; private set; }

		#region Rectangle
		/// <summary>
		/// Target rectangle set by the layout. Frames move from RectOld towards it as time goes
		/// from 0 to 1.
		/// </summary>
		public RectangleF Rect { get; protected set; }
	
		/// <summary>
		/// Start rectangle for the animation. Null makes AddToStage grow the rep from zero size at
		/// the centre of Rect.
		/// </summary>
		public RectangleF? RectOld { get; protected set; }
		#endregion

		/// <summary>
		/// Set if the ThoughtRep should call DetachStolenTabsControls on update.
		/// Will be set if the ThoughtRep is being shown in a zoom layer, and it has
		/// just stolen one or more attachments from its parent layout.
		/// </summary>
		public bool StolenThoughts { get; set; }

		/// <summary>
		/// An alpha above 1 makes AddToStage draw the NodeRep ball. An alpha of at least 1 also
		/// lets the expiry check run before time reaches DONE_TIME.
		/// </summary>
		public Color BallColor { get; protected set; }

		/// <summary>
		/// Be the center point specified by the layout 
		/// and be used to calculate the visually displayed ball position in the user's actual display (e.g. LCD)
		/// including appropriate rotation.
		/// </summary>
		public PointF BallDisplayCenter { get; protected set; }

		public RectangleF NormalSmallIconRectangle { get; private set; }
		public RectangleF MaxSmallIconRectangle { get; private set; }
		/// <summary>
		/// Set through CalculateFullSizeIconRectangle: the image fitted to the stage, centred on
		/// the small icon and kept on screen.
		/// </summary>
		public RectangleF FullSizeIconRectangle { get; private set; }

		public bool HasMarchingAnts { get; private set; }

		public bool IsOutlineLayoutStyle { get; private set; }

		public bool IsActiveThoughtStyle { get; private set; }

		public bool IsHideGatesStyle { get; private set; }

		public bool IsHalfThought { get; private set; }
		public bool IsRightIcon { get; private set; }

		/// <summary>
		/// The wide gate styles move the top and bottom gates to 1.5 rectangle heights from
		/// opposite ends, instead of half a height either side of the centre. LR puts the top gate
		/// near the left end and RL puts it near the right end.
		/// </summary>
		public bool IsWideGateStyleLR { get; set; }
		public bool IsWideGateStyleRL { get; set; }

		/// <summary>
		/// When set, AddPlusOrMinusTab returns before drawing anything, so neither the expand tab
		/// nor the collapse tab appears.
		/// </summary>
		public bool ShouldRepressPlusMinusTabs { get; set; }

		private bool IsHovered(Thought plexHoverItem)
		{
			// Matches by Id rather than by reference, because this rep holds its own copy of the
			// thought.
			return plexHoverItem != null && plexHoverItem.Id == Thought.Id;
		}

		public void SetRightIcon(bool rightSide)
		{
			IsRightIcon = rightSide;
		}

		public void MakeActiveThoughtStyle()
		{
			IsActiveThoughtStyle = true;
		}

		/// <summary>
		/// Takes the current values as the start of the next animation. MeasureTextForSingleLine
		/// calls it right after setting Rect, so a freshly measured rep draws at its target with no
		/// transition.
		/// </summary>
		public void SaveOldAnimationFields()
		{
			RectOld = Rect;
			NameEllipsifiedOld = NameEllipsified;
			displayNameEllipsifiedOld = displayNameEllipsified;
			ActiveThoughtStyleOld = IsActiveThoughtStyle;
		}

		public void TryExpire()
		{
			// Only a rep already marked by MakeDisappearToCenterOf can expire here, and any other
			// rep is left unchanged.
			if (IsDisappearing)
			{
				IsExpired = true;
			}
		}
		
		/// <summary>
		/// The target becomes a 1×1 square at the centre of rect: (0, 0, 100, 40) gives (50, 20, 1,
		/// 1). With IsDisappearing set, AddToStage shrinks bulgeScale from 1 to 0 and fades the
		/// text.
		/// </summary>
		public void MakeDisappearToCenterOf(RectangleF rect)
		{
			IsDisappearing = true;
			Rect = new RectangleF((rect.Left + rect.Right)/2, (rect.Top + rect.Bottom)/2, 1, 1);
		}

		/// <summary>
		/// Starts the animation from a 1×1 square at the centre of rect, so the rep grows outwards
		/// from there towards Rect.
		/// </summary>
		public void MakeAppearFromCenterOf(RectangleF rect)
		{
			IsAppearing = true;
			RectOld = new RectangleF((rect.Left + rect.Right)/2, (rect.Top + rect.Bottom)/2, 1, 1);
		}

		/// <summary>
		/// Moves only Rect. RectLast and RectOld stay where they were, so the move is animated on
		/// the next frames.
		/// </summary>
		public void ShiftLocation(float dx, float dy)
		{
			Rect = new RectangleF(Rect.Left + dx, Rect.Top + dy, Rect.Width, Rect.Height);
		}

		/// <summary>
		/// Copies the rectangles and the layout-style flags that decide gate positions. It does not
		/// copy RectOld, names or fonts, so this rep's own animation start state is kept.
		/// </summary>
		public void CopyRect(ThoughtRep other)
		{
			Rect = other.Rect;
			RectLast = other.RectLast;
			IsOutlineLayoutStyle = other.IsOutlineLayoutStyle;
			IsRightIcon = other.IsRightIcon;
			IsActiveThoughtStyle = other.IsActiveThoughtStyle;
			IsWideGateStyleLR = other.IsWideGateStyleLR;
			IsWideGateStyleRL = other.IsWideGateStyleRL;
			Direction = other.Direction;
		}

		/// <summary>
		/// Sets both the target and the last-drawn rectangle, so gate positions are right even
		/// before any frame is drawn.
		/// </summary>
		public void CopyFakeRect(RectangleF rect)
		{
			Rect = rect;
			RectLast = rect;
		}

		#region Expire
		public bool IsDisappearing { get; private set; }
		public bool IsAppearing { get; private set; }
		public bool IsExpired { get; private set; }
		#endregion

		#region Continuity Helpers
		/// <summary>
		/// Takes the old rep's drawn state as this rep's starting point, so a layout change
		/// animates smoothly from it. The rectangle, names, widths, font size, active style,
		/// gates-hidden flag and the effect faders all carry over.
		/// </summary>
		public void CopyAnimationFieldsFrom(ThoughtRep old)
		{
			// Between two NodeReps the animation starts from a 1×1 square at the old ball centre
			// rather than from the old rectangle.
			if (old is WelreLio.Client.Plex.Layouts.Expanded.NodeRep && this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep)
			{
				RectOld =
					new RectangleF(
						new PointF(
							old.BallDisplayCenter.X - .5f, old.BallDisplayCenter.Y - .5f),
						new SizeF(1, 1));
			}
			else
			{
				RectOld = old.Rect;
			}
			NameEllipsifiedOld = old.NameEllipsified;
			displayNameEllipsifiedOld = old.displayNameEllipsified;
			StringWidthOld = old.StringWidth;
			ActiveThoughtStyleOld = old.IsActiveThoughtStyle;
            IsHideGatesStyle = old.IsHideGatesStyle;
			FontSizeOld = old.FontSize;
			// A rep that had no gate counts of its own inherits the old one's. Non-null counts on
			// the old rep replace this rep's array reference.
			if (old.gateCounts != null)
			{
				gateCounts = old.gateCounts;
			}

			Tags = old.Tags;
			oldThoughtName = old.displayName;

			// Outside linear and vertical layouts, when the shown name differs from the raw name
			// or the active style changed, the start rectangle is resized about the old centre.
			// The factor is old font / new font. For example, old font 10, new font 20 and Rect
			// 200×40 give a 100×20 RectOld.
			if (
				!(ParentLayout is LinearLayout) &&
				!(ParentLayout is VerticalLayout))
			{
				if ((displayName != Thought.Name || ActiveThoughtStyleOld != IsActiveThoughtStyle))
				{
					// Start text is set to the new display text, so CalcText sees equal lengths
					// and does not animate truncation.
					displayNameEllipsifiedOld = DisplayNameEllipsified;
					//We push the display name "inside" so that the new and old name make dimensional sense.
					var scale = old.FontSize/FontSize;
					var nw = Rect.Size.Width*scale;
					var nh = Rect.Size.Height*scale;
					RectOld =
						new RectangleF(
							Geometry.Center(RectOld.Value).X - nw/2,
							Geometry.Center(RectOld.Value).Y - nh/2,
							nw, nh);
					// The start text width follows the rescaled rectangle, so the width blend in
					// CalcText starts from the same size.
					StringWidthOld = RectOld.Value.Width;
				}
			}

			//We want the thought rep to appear fresh and unfaded
			fader = new Fader ();

			// The icon, focus-ring and pinpoint faders are taken over as they are, so an effect in
			// progress continues on the new rep.
			iconFader = old.iconFader;
			focusRingFader = old.focusRingFader;
			pinpointRingFader = old.pinpointRingFader;
		}
		#endregion Continuity Helpers

		#region Text Size Recovery From Memory
		/// <summary>
		/// Makes the rep show the thought's own full name. Setting generation 0 makes DisplayName
		/// and DisplayNameEllipsified fall back to ThoughtName.
		/// </summary>
		public void UseFullName()
		{
			displayName = ThoughtName;
			LayoutGeneration = 0;
			NameEllipsified = ThoughtName;
		}

		#endregion Text Size Recovery From Memory

		public override string ToString()
		{
			// Checks both the thought and its name, so this can be called on a partly built rep
			// without throwing.
			if (Thought != null && Thought.Name != null)
			{
				return "ThoughtRep, Name = " + Thought.Name;
			}
			return "ThoughtRep with no Thought assigned";
		}

		/// <summary>
		/// Builds an unplaced rep with a zero Rect and no RectOld. displayName has not been
		/// assigned yet at this point, so the ellipsified names start null, and AddToStage turns
		/// them into empty strings before measuring.
		/// </summary>
		public ThoughtRep(Thought thought, LinkRelation dir, ColorSettings colors, Layout layout, string fontname, float fontsize, bool halfThought = false, bool activeThoughtStyle = false, bool hideGatesStyle = false, bool outlineStyle = false)
		{
			ParentLayout = layout;

			IsActiveThoughtStyle = activeThoughtStyle;
			IsHalfThought = halfThought;

			IsOutlineLayoutStyle = outlineStyle;
			IsHideGatesStyle = hideGatesStyle;

			Tags = new List<Thought>();

			BallColor = Color.Transparent;
			Colors = colors;
			SetThought(thought, layout);
			LastOpacity = 1.0f;

			Direction = dir;
			FontName = fontname;

			// The old and current font sizes start equal, so the font size does not animate on the
			// first frames.
			FontSize = FontSizeOld = fontsize;

			Rect = new RectangleF(0, 0, 0, 0);

			NameEllipsified = NameEllipsifiedOld = displayName;
		}

		/// <summary>
		/// Builds a placed rep from text that is already measured and truncated. RectOld is null,
		/// so the first frames grow it from its centre.
		/// </summary>
		public ThoughtRep(Thought thought, LinkRelation dir, ColorSettings colors, string name, RectangleF rect, float fontsize, string fontname, float stringWidth, float stringHeight, Layout layout, bool halfThought = false, bool activeThoughtStyle = false, bool hideGatesStyle = false, bool outlineStyle = false)
		{
			ParentLayout = layout;

			IsActiveThoughtStyle = activeThoughtStyle;
			IsHalfThought = halfThought;

			IsOutlineLayoutStyle = outlineStyle;
			IsHideGatesStyle = hideGatesStyle;

			Tags = new List<Thought>();

			BallColor = Color.Transparent;

			Colors = colors;

			SetThought(thought, layout);
			Direction = dir;
		
			LastOpacity = 1.0f;

			Rect = rect;
			RectLast = rect;
			RectOld = null;

			StringWidth = stringWidth;
			StringHeight = stringHeight;

			NameEllipsified = name;
			NameEllipsifiedOld = name;
			displayNameEllipsifiedOld = displayName;
			FontSize = fontsize;
			FontSizeOld = fontsize;
			FontName = fontname;
		}

		/// <summary>
		/// Copies the drawn state of another rep: geometry, text sizes and fonts. It does not copy
		/// the layout or the style flags. The thought is copied again, the Tags list is shared, and
		/// the other rep's current display text becomes this rep's start text.
		/// </summary>
		public ThoughtRep (ThoughtRep other)
		{
			Tags = other.Tags;

			BallColor = other.BallColor;

			Colors = other.Colors;

			SetThought (other.Thought, other.ParentLayout);
			Direction = other.Direction;

			Rect = other.Rect;
			RectLast = other.RectLast;
			RectOld = other.RectOld;

			StringWidth = other.StringWidth;
			StringHeight = other.StringHeight;

			NameEllipsified = other.NameEllipsified;
			NameEllipsifiedOld = other.NameEllipsifiedOld;
			displayNameEllipsifiedOld = other.displayNameEllipsified;

			FontSize = other.FontSize;
			FontSizeOld = other.FontSizeOld;
			FontName = other.FontName;
			LastOpacity = 1.0f;
		}

		public bool IsIconMouseOver()
		{
			// Needs a ParentLayout. The layout decides whether the pointer is over this rep's
			// icon.
			return ParentLayout.IsIconMouseOver(this);
		}

		public void MakeInvisible()
		{
			LastOpacity = 1.0f;
		}

		public void MakeOpaque()
		{
			LastOpacity = thoughtBGStrokeOpacity;
		}

		#region Gates
		/// <summary>
		/// Used for linear layouts, which only tell none (0) from more hidden (2). A null or empty
		/// list gives 0.
		/// </summary>
		private int GetGateCountPTLOrPins(List<Thought> thoughts)
		{
			return thoughts == null || thoughts.Count == 0 ? 0 : 2;
		}

		/// <summary>
		/// Returns [child, parent, jump] gate codes, each 0 (none), 1 (all neighbours shown) or 2
		/// (some hidden). A null thought or graph gives all zeros.
		/// </summary>
		private int[] GetGateCounts(Thought t, ThoughtGraph tg)
		{
			var ans = new int[3];
			if (t == null || tg == null)
			{
				return ans;
			}

			// Linear layouts skip the one-way link filter and only check whether each neighbour
			// list is empty.
			if (ParentLayout != null &&
				ParentLayout is LinearLayout)
			{
				ans[0] = GetGateCountPTLOrPins(tg.Children);
				ans[1] = GetGateCountPTLOrPins(tg.Parents);
				ans[2] = GetGateCountPTLOrPins(tg.Jumps);
				return ans;
			}

			// Collects the source end of every one-way link that touches this thought. The source
			// is ThoughtIdA unless the cached direction is B to A.
			var oneWaySources = new HashSet<Guid>();
			foreach (var link in tg.Links)
			{
				if (Link.IsOneWay(link.CachedDir))
				{
					//means that 'me' in one way, link, and need to shift it.
					if (link.ThoughtIdA == t.Id || link.ThoughtIdB == t.Id)
					{
						var source = link.ThoughtIdA;
						if (Link.IsDirectionBA(link.CachedDir))
						{
							source = link.ThoughtIdB;
						}
						oneWaySources.Add(source);
					}
				}
			}

			ans[0] = GetGateCount(tg.Children, oneWaySources);
			ans[1] = GetGateCount(tg.Parents, oneWaySources);
			ans[2] = GetGateCount(tg.Jumps, oneWaySources);
			return ans;
		}

		/// <summary>
		/// Example: children A, B and C, reps exist for A and B, and C is a one-way source. Before
		/// filtering, 2 are shown. After C is removed the list is [A, B] with 2 shown, which equals
		/// its count, so the result is 1. If C is not a one-way source, 2 shown against a count of
		/// 3 gives 2.
		/// </summary>
		private int GetGateCount(List<Thought> thoughts, HashSet<Guid> oneWaySources)
		{
			// Also returns 0 for a linear layout, which takes the GetGateCountPTLOrPins path in
			// GetGateCounts anyway.
			if (ParentLayout == null || ParentLayout is LinearLayout)
			{
				return 0;
			}

			var activeConnectedThoughtsCount = 0;
			foreach (var thought in thoughts)
			{
				if (ParentLayout.HasThoughtRep(thought.Id))
				{
					activeConnectedThoughtsCount++;
				}
			}

			// Don't count one-way links that come into the center of the map.
			thoughts.RemoveAll((t) => oneWaySources.Contains(t.Id));

			var activeGateConnectedThoughtsCount = 0;
			foreach (var thought in thoughts)
			{
				if (ParentLayout.HasThoughtRep(thought.Id))
				{
					activeGateConnectedThoughtsCount++;
				}
			}

			// if no bubbles are showing at both ends, then return 0.
			if (thoughts.Count == 0 && activeConnectedThoughtsCount == 0)
			{
				return 0;
			}

			if (activeGateConnectedThoughtsCount != thoughts.Count)
			{
				return 2;
			}

			return 1;
		}

		/// <summary>
		/// Flags the rep when a thought in the graph has a rep of a newer layout generation that is
		/// not linked to this thought by a primary link. The gate counts are then recomputed.
		/// Nothing here resets the flag to false.
		/// </summary>
		public void SyncThoughtRepGateCounts(ThoughtGraph tg)
		{
			foreach (var t in tg.Thoughts)
			{
				ThoughtRep t2 = null;
				var get = ParentLayout.TryGetThoughtRep(t.Id, out t2);
				if (get && t2.LayoutGeneration > LayoutGeneration )
				{
					if (!ParentLayout.IsPrimaryLink(t.Id, Thought.Id))
					{
						missingAnyPrimaryLinks = true;
					}
				}
			}

			var gc = GetGateCounts(Thought, tg);
			SetGateCounts(gc);
		}

		private bool ActiveThoughtStyleOld;

		/// <summary>
		/// Copies the first three values into this rep's own array, so the caller's array is not
		/// kept. The argument must have at least three elements.
		/// </summary>
		public void SetGateCounts(int[] gateCounts)
		{
			if (this.gateCounts == null)
				this.gateCounts = new int[3];
			this.gateCounts[0] = gateCounts[0];
			this.gateCounts[1] = gateCounts[1];
			this.gateCounts[2] = gateCounts[2];
		}

		public void SetGateCounts(int g0, int g1, int g2)
		{
			if (gateCounts == null)
				gateCounts = new int[3];
			gateCounts [0] = g0;
			gateCounts [1] = g1;
			gateCounts [2] = g2;
		}

		private bool missingAnyPrimaryLinks;
		/// <summary>
		/// Gate codes read by SetGateColor: NONE draws an outline only, ALL_VISIBLE a filled normal
		/// colour, and MORE_HIDDEN or higher a filled highlight colour.
		/// </summary>
		private const int NONE = 0;
		private const int ALL_VISIBLE = 1;
		private const int MORE_HIDDEN = 2;

		private float rotate;
		private bool isExpandCollapseTabHighlighted;

		/// <summary>
		/// GateCount array is [child, parent, jump]
		/// </summary>
		private int[] gateCounts;

		/// <summary>
		/// True when the collapse tab may be shown: a child or parent gate has a code of at least 1
		/// and its tabs are wanted, or the jump gate does outside mindmap and outline layouts.
		/// Stolen attachments also make it true. In mindmap and outline layouts, missing primary
		/// links make it true on their own.
		/// </summary>
		public bool AppropriateGateAnyVisibleToCollapse
		{
			get
			{
				if (ParentLayout is MindmapLayout || ParentLayout is OutlineLayout)
				{
					if (missingAnyPrimaryLinks)
					{
						return true;
					}
				}

				if (gateCounts != null)
				{
					var hasChildren = NeedChildrenTabs &&
						!(gateCounts[0] < 1);
					var hasParents = NeedParentsTabs &&
						!(gateCounts[1] < 1);
					var hasJumps = !(ParentLayout is OutlineLayout) &&
						!(ParentLayout is MindmapLayout) &&
							!(gateCounts[2] < 1);
					return StolenThoughts || hasChildren || hasParents || hasJumps;
				}
				return false;
			}
		}

		/// <summary>
		/// The same test as the collapse case, but with a threshold of 2, so only gates with hidden
		/// neighbours make the expand tab eligible.
		/// </summary>
		public bool AppropriateGateMoreHidden
		{
			get
			{
				if (ParentLayout is MindmapLayout || ParentLayout is OutlineLayout)
				{
					if (missingAnyPrimaryLinks)
					{
						return true;
					}
				}

				if (gateCounts != null)
				{
					var hasChildren = NeedChildrenTabs &&
						!(gateCounts[0] < 2);
					var hasParents = NeedParentsTabs &&
						!(gateCounts[1] < 2);
					var hasJumps = !(ParentLayout is OutlineLayout) &&
						!(ParentLayout is MindmapLayout) &&
						!(gateCounts[2] < 2);
					return StolenThoughts || hasChildren || hasParents || hasJumps;
				}
				return false;
			}
		}

		private Fader[] gateHighlightFaders;

		/// <summary>
		/// "turn left"
		/// </summary>
		public bool LeftAligned
		{
			get
			{
				// In outline style, children and other non-parent, non-jump reps are left-aligned.
				// AddToStage and MeasureTextForSingleLine then reserve icon width even when the
				// thought has no icon.
				return IsOutlineLayoutStyle &&
					(Direction != LinkRelation.Parent &&
						Direction != LinkRelation.Jump);
			}
		}

		/// <summary>
		/// Makes sure an array exists, filled with -1 values that draw transparent gates, before
		/// copying from other. A null other keeps whatever this rep already had.
		/// </summary>
		public void CopyGateCounts(ThoughtRep other)
		{
			if (gateCounts == null)
			{
				gateCounts = new [] {-1, -1, -1};
			}

			if (other == null)
				return;
			if (other.gateCounts != null)
			{
				SetGateCounts(other.gateCounts);
			}
		}
		#endregion

		/// <summary>
		/// Where CalcText last placed the first line of text, after any shift made to keep
		/// multi-line text on screen.
		/// </summary>
		public PointF ThoughtTextLocation { get; private set; }

		#region Multi-line fitting animation
		/// <summary>
		/// Zeroes every measured size, so CheckComputeTextSizes measures again on the next draw.
		/// Old and current display text are set equal, so that redraw does not animate truncation.
		/// </summary>
		public void ResetTextAndRecomputeWhenDrawn()
		{
			NameEllipsified = DisplayNameEllipsified;
			labelStringSize = new SizeF(0, 0);
			displayNameEllipsifiedOld = DisplayNameEllipsified;
			StringWidth = 0;
			StringHeight = 0;
			fullStringSize = new SizeF(0, 0);
		}

		#endregion Multi-line fitting animation

		#region Animation helpers

		private Fader fader;

		/// <summary>
		/// Times from this value upwards count as finished, so a frame time that falls just short
		/// of 1 still shows the final text and tabs.
		/// </summary>
		private const float DONE_TIME = .99999f;

		#endregion Animation helpers

		private ThoughtRep.DisplayStyle lastDisplayStyle = DisplayStyle.NoHighlight;

		#region Label
		/// <summary>
		/// Tags are drawn at 70% of the base font size, and LayoutThoughtCentered uses the same
		/// factor for thoughts of a generation above 0.
		/// </summary>
		private const float TAG_FONT_SIZE_SCALE_FACTOR = .7f;
		private const float LABEL_ROUNDED_RECT_CORNER_RADIUS = 0f;
		private const float LABEL_BACKGROUND_ALPHA = .9f;
		/// <summary>
		/// 0.55 × 255 = 140.25, which the cast truncates to 140.
		/// </summary>
		public const byte SHADOW_OPACITY = (byte) (.55f*255);
		public string Label
		{
			get
			{
				// A rep with no thought has no label. Otherwise a cached label fetched from the
				// remote system is preferred over the thought's own label.
				if (Thought == null)
				{
					return null;
				}
				//use cached label if we got one from the remote system.
				if (Thought.CachedLabel != null)
					return Thought.CachedLabel;
				
				return Thought.Label;
			}
		}

		#endregion Label

		private const float HALF_THOUGHT_ALPHA = .5f;

		public float Rotate
		{
			get
			{
				// A NodeRep keeps its angle in Angle, so reading and writing Rotate go there, and
				// the rotate field is only used by other reps.
				if (this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep)
				{
					return (this as WelreLio.Client.Plex.Layouts.Expanded.NodeRep).Angle;
				}
				return rotate;
			}
			set
			{
				if (this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep)
				{
					(this as WelreLio.Client.Plex.Layouts.Expanded.NodeRep).Angle = value;
				} else {
					rotate = value;
				}
			}
		}

		/// <summary>
		/// The highlight flag only changes the tab's stroke colour, from tabFGCol to tabFGCol2.
		/// </summary>
		public void SetExpandCollapseStyle(ExpandStyle style, bool highlight)
		{
			expandCollapseTabStyle = style;
			isExpandCollapseTabHighlighted = highlight;
		}

		/// <summary>
		/// The text is moved sideways by half of icon width × 1.19, which leaves room for the icon
		/// next to it.
		/// </summary>
		private const float WITH_ICON_LEFT_RIGHT_ADJUST = 1.19f;

		#region Text Drawing Option #1 - Dynamic fit to available space
		/// <summary>
		/// Measures the display text and the full name against the available width, builds Rect at
		/// topLeft, and saves it as the start state as well. FontSize is multiplied by extraScale
		/// in place, so two calls with 1.5 leave it at 2.25 times the original.
		/// </summary>
		public void MeasureTextForSingleLine(Layout layout, Stage stage, float leftRightPadding, float vertPadding, PointF topLeft, float extraScale, float maxWid = -1, bool center = false)
		{
			// A negative maxWid means no given limit, and twice the stage width is used instead.
			if (maxWid < 0) maxWid = stage.Width*2;
			FontSize *= extraScale;
			float iconWidth = 0;
			if (Thought.WillHaveIcon() || LeftAligned)
			{
				iconWidth = FontSize;
			}

			// The layout's override wins over the stored display name, which in turn falls back to
			// the raw name.
			var displayOverride = layout.DisplayNameForThoughtId(Thought.Id);
			string strB = displayOverride ?? DisplayName;

			if (strB == null)
			{
				strB = ThoughtName;
			}

			// Example: maxWid 300, an icon width of 12 and extraScale 1 give 288 units for the
			// text.
			var availableWidthForText = extraScale * (maxWid - iconWidth);

			var r =
				Layout.GetStrSize(stage, availableWidthForText, strB, FontName, FontSize);
			StringWidth = r.Key.Width;
			StringHeight = r.Key.Height;
			displayNameEllipsified = r.Value;
			var r2 =
				Layout.GetStrSize(stage, availableWidthForText, ThoughtName, FontName, FontSize);
			NameEllipsified = r2.Value;

			// The width is the text plus FontSize × (padding + stage font padding) plus the icon
			// width. The height is the text height plus FontSize × (vertical padding + stage font
			// padding).
			var width = StringWidth +
			            (FontSize)*(leftRightPadding + stage.FontPadding) + iconWidth;
			var height = StringHeight + (FontSize)*(vertPadding + stage.FontPadding);

			var r3 = new RectangleF(topLeft, new SizeF(width, height));

			// Centring moves the rectangle right by half of the space the text leaves unused
			// within the available width.
			if (center)
			{
				var removedFromEachSideX = (availableWidthForText - r3.Width)/2;
				r3 = new RectangleF(r3.Left + removedFromEachSideX, r3.Top,
					r3.Width, r3.Height);
			}

			Rect = r3;
			SaveOldAnimationFields();
		}
		#endregion Text Drawing Option #1 - Dynamic fit to available space

		#region Static Creation Constructor
		/// <summary>
		/// Factory that measures and truncates a thought's text, sizes a rectangle around it, and
		/// returns a rep centred on (centerX, centerY) with no start rectangle.
		/// </summary>
		public static ThoughtRep LayoutThoughtCentered(Layout layout, float centerX, float centerY, float fontsize, 
			string fontname, Stage stage, ColorSettings colors, float leftRightPadding, float vertPadding, 
			Layout parent, float maxWid, float extraScale, Thought thought, int gen, LinkRelation dir, bool halfThought, 
			bool activeThoughtStyle)
		{
			float nameWidth = 0;
			float nameHeight = 0;

			var curFontsize = fontsize*extraScale;
			// Thoughts of a generation above 0 are drawn at 70% of the font size.
			if (gen > 0)
				curFontsize *= TAG_FONT_SIZE_SCALE_FACTOR;

			float iconWidth = 0;
			if (thought.WillHaveIcon())
			{
				iconWidth = curFontsize;
			}

			// 1.3 icon widths are taken from the width limit before measuring, so the icon and its
			// gap fit beside the text.
			maxWid -= iconWidth*1.3f;

			var str = thought.CleanedUpName;
			string strB = str;
			// The active thought ignores the layout's override and shows its cleaned-up name.
			if (layout.DisplayNameForThoughtId(thought.Id) != null && !activeThoughtStyle)
				strB = layout.DisplayNameForThoughtId(thought.Id);

			var r = Layout.GetStrSize(stage, maxWid*extraScale, strB, fontname, curFontsize);
			nameWidth = r.Key.Width;
			nameHeight = r.Key.Height;

			var r2 = Layout.GetStrSize(stage, maxWid*extraScale, str, fontname, curFontsize);
			var nameEllipsified = r2.Value;

			var width = nameWidth + (curFontsize) * (leftRightPadding + stage.FontPadding) + iconWidth;
			var height = nameHeight + (curFontsize) * (vertPadding + stage.FontPadding);
			// Example: a width of 120 and a height of 30 centred on (200, 100) give a top-left
			// corner of (140, 85).
			var r3 = new RectangleF((float)(centerX - width / 2), (float)(centerY - height / 2), (float)width, (float)height);

			// The object initializer sets the truncated display text after the constructor has
			// run, because no constructor takes it.
			return new ThoughtRep(thought, dir, colors, nameEllipsified, r3, curFontsize, fontname, nameWidth, nameHeight,
				parent, halfThought, activeThoughtStyle)
			{
				displayNameEllipsified = r.Value
			};
		}
		#endregion Static Creation Constructor

		private float shadowOffsetPoints
		{
			get
			{
				// Text shadows are offset by one unit, or by half a unit for half thoughts.
				float shadowOffset = 1;
				if (IsHalfThought)
				{
					shadowOffset = .5f;
				}
				return shadowOffset;
			}
		}

		/// <summary>
		/// Height of one line of stage-font text plus its vertical padding, all scaled by the stage
		/// font size.
		/// </summary>
		public static float MeasureHeight(Stage stage, float vertPadding)
		{
			return stage.FontSize + stage.FontSize*(vertPadding + stage.FontPadding);
		}

		/// <summary>
		/// Keeps the current size unless a positive squareWidthHeight is given, in which case the
		/// rep becomes a square of that side about newCenter.
		/// </summary>
		public void RepositionCenter(PointF newCenter, float squareWidthHeight = -1)
		{
			var size = Rect;
			if (squareWidthHeight > 0)
			{
				size = new RectangleF(0, 0, squareWidthHeight, squareWidthHeight);
			}
			Rect = new RectangleF(newCenter.X - size.Width/2, newCenter.Y - size.Height/2, size.Width, size.Height);
		}

		public PointF GetGate(LinkRep.GateLocation gateNews)
		{
			switch (gateNews)
			{
				case LinkRep.GateLocation.North:
					return TopGate;
				case LinkRep.GateLocation.South:
					return BottomGate;
				case LinkRep.GateLocation.East:
					return RightGate;
				case LinkRep.GateLocation.West:
					return LeftGate;
				// Any gate location other than the four compass points falls back to the left
				// gate.
				default:
					return LeftGate;
			}
		}

		#region Collision Geometry
		/// <summary>
		/// Midpoint between the top and bottom gate positions, computed from Rect rather than
		/// RectLast, so keyboard navigation targets where the rep is going. The rotation pivot
		/// still comes from RectLast.
		/// </summary>
		public virtual PointF KeyNavCenter
		{
			get
			{
				PointF c2, c3;

				if (IsOutlineLayoutStyle)
				{
					if (Direction == LinkRelation.Parent || Direction == LinkRelation.Jump)
					{
						c2 = PossiblyRotate(new PointF(Rect.Right - FontSize*3, Rect.Top));
					}
					else
					{
						c2 = PossiblyRotate(new PointF(Rect.Left + FontSize*1, Rect.Top));
					}
				}
				else
				{
					c2 = PossiblyRotate(new PointF(.5f*Rect.Left + .5f*Rect.Right - Rect.Height*.5f, Rect.Top));
				}

				if (IsOutlineLayoutStyle)
				{
					if (Direction == LinkRelation.Parent || Direction == LinkRelation.Jump)
					{
						c3 = PossiblyRotate(new PointF(Rect.Right - FontSize*1, Rect.Bottom));
					}
					else
					{
						c3 = PossiblyRotate(new PointF(Rect.Left + FontSize*3, Rect.Bottom));
					}
				}
				else
				{
					c3 = PossiblyRotate(new PointF(.5f*Rect.Left + .5f*Rect.Right + Rect.Height*.5f, Rect.Bottom));
				}

				// The RL wide style replaces both points with a spot 1.5 heights in from the right
				// end.
				if (IsWideGateStyleRL)
				{
					c2 = PossiblyRotate(new PointF(Rect.Right - Rect.Height*1.5f, Rect.Top));
					c3 = PossiblyRotate(new PointF(Rect.Right - Rect.Height*1.5f, Rect.Bottom));
				}

				return new PointF(.5f*c2.X + .5f*c3.X, .5f*c2.Y + .5f*c3.Y);
			}
		}

		public Point TopLeftCorner
		{
			get
			{
				// The coordinates are truncated towards zero by the int casts.
				return new Point((int) RectLast.Left, (int) RectLast.Top);
			}
		}

		public virtual PointF Center
		{
			get
			{
				// Comes from RectLast, so it is the centre as last drawn. FinalCenter gives the
				// centre of the target Rect.
				return new PointF((RectLast.Left + RectLast.Right)/2,
					(RectLast.Bottom + RectLast.Top)/2);
			}
		}

		public PointF FinalCenter
		{
			get
			{
				return PossiblyRotate(new PointF((Rect.Left + Rect.Right)/2, (Rect.Bottom + Rect.Top)/2));
			}
		}

		public PointF LeftGate
		{
			get
			{
				return PossiblyRotate(
					new PointF(RectLast.Left, .5f * (RectLast.Top + RectLast.Bottom)));
			}
		}

		public PointF RightGate
		{
			get
			{
				return PossiblyRotate(new PointF(RectLast.Right, .5f * (RectLast.Top + RectLast.Bottom)));
			}
		}

		public PointF TopGate
		{
			get
			{
				// Precedence is RL wide, then LR wide, then outline style, then the default.
				// Example default: RectLast (0, 0, 100, 20) puts the top gate at x = 50 − 10 = 40.
				// BottomGate puts the bottom gate at 60, so parent and child links leave at
				// different points.
				if (IsWideGateStyleRL)
				{
					return PossiblyRotate(new PointF(RectLast.Right - RectLast.Height*1.5f, RectLast.Top));
				}
				if (IsWideGateStyleLR)
				{
					return PossiblyRotate(new PointF(RectLast.Left + RectLast.Height*1.5f, RectLast.Top));
				}
				if (IsOutlineLayoutStyle)
				{
					if (Direction == LinkRelation.Parent || Direction == LinkRelation.Jump)
					{
						return PossiblyRotate(new PointF(RectLast.Right - RectLast.Height*2.5f, RectLast.Top));
					}
					return PossiblyRotate(new PointF(RectLast.Left + RectLast.Height*1.5f, RectLast.Top));
				}
				return PossiblyRotate(new PointF(.5f*RectLast.Left + .5f*RectLast.Right - RectLast.Height*.5f, RectLast.Top));
			}
		}

		public PointF BottomGate
		{
			get
			{
				// Mirrors TopGate: in each wide style the bottom gate sits at the opposite end
				// from the top gate.
				if (IsWideGateStyleLR)
				{
					return PossiblyRotate(new PointF(RectLast.Right - RectLast.Height*1.5f, RectLast.Bottom));
				}
				if (IsWideGateStyleRL)
				{
					return PossiblyRotate(new PointF(RectLast.Left + RectLast.Height*1.5f, RectLast.Bottom));
				}
				if (IsOutlineLayoutStyle)
				{
					if (Direction == LinkRelation.Parent || Direction == LinkRelation.Jump)
					{
						return PossiblyRotate(new PointF(RectLast.Right - RectLast.Height*1.5f, RectLast.Bottom));
					}
					return PossiblyRotate(new PointF(RectLast.Left + RectLast.Height*2.5f, RectLast.Bottom));
				}
				return PossiblyRotate(new PointF(.5f*RectLast.Left + .5f*RectLast.Right + RectLast.Height*.5f, RectLast.Bottom));
			}
		}

		/// <summary>
		/// Rotates a point about RectLast's top-left corner by minus Rotate, using polar
		/// coordinates. Example: Rotate = -π/2 sends a point 10 units right of the pivot (angle 0)
		/// to angle π/2, which is 10 units below it.
		/// </summary>
		public PointF PossiblyRotate(PointF pt)
		{
			if (Rotate == 0)
			{
				return pt;
			}

			var cnt = RectLast.Location;

			var midPt = pt;
			var dx = midPt.X - cnt.X;
			var dy = midPt.Y - cnt.Y;

			var dist = Math.Sqrt(dx*dx + dy*dy);
			var ang = Math.Atan2(dy, dx) - Rotate;

			return newPoint(cnt.X + dist*Math.Cos(ang), cnt.Y + dist*Math.Sin(ang));
		}

		public static PointF newPoint(double x, double y)
		{
			return new PointF((float) x, (float) y);
		}

		public PointF CollapseTabLoc
		{
			get
			{
				// The collapse tab sits on the bottom edge and the expand tab on the top edge. In
				// the RL wide style and the outline style they sit 1 or 3 font sizes in from one
				// end. Other reps return the last-drawn centre.
				if (IsWideGateStyleRL)
				{
					return new PointF(RectLast.Right - FontSize * 1.0f, RectLast.Bottom);
				}
				if (IsOutlineLayoutStyle)
				{
					if (Direction == LinkRelation.Parent || Direction == LinkRelation.Jump)
					{
						return new PointF(RectLast.Right - FontSize * 3.0f, RectLast.Bottom);
					}
					return new PointF(RectLast.Left + FontSize * 1.0f, RectLast.Bottom);
				}
				return Center;
			}
		}

		public PointF ExpandTabLoc
		{
			get
			{
				if (IsWideGateStyleRL)
				{
					return new PointF(RectLast.Right - FontSize * 3.0f, RectLast.Top);
				}
				if (IsOutlineLayoutStyle)
				{
					if (Direction == LinkRelation.Parent || Direction == LinkRelation.Jump)
					{
						return new PointF(RectLast.Right - FontSize * 1.0f, RectLast.Top);
					}
					return new PointF(RectLast.Left + FontSize * 3.0f, RectLast.Top);
				}
				return Center;
			}
		}
		#endregion

		#region Animation Method Helpers

		protected ColorSettings Colors { get; private set; }

		/// <summary>
		/// Builds a tab shape with a rounded top and a square bottom. Each curve starts 20% of the
		/// height below the top and ends at the top centre, with control points 20% in from the
		/// sides.
		/// </summary>
		private Stage.PrimitiveBuilder MakeUpTab(Stage stage, RectangleF r)
		{
			var w = r.Width*.2f;
			var h = r.Height*.2f;
	
			var midX = .5f*r.Left + .5f*r.Right;
			var midY = .5f*r.Top + .5f*r.Bottom;
	
			return stage.CreatePath(PathBuilder.Create()
				.MoveTo(r.Left, midY)
				.CurveTo(r.Left, r.Top + h, r.Left + w, r.Top, midX, r.Top)
				.CurveTo(r.Right - w, r.Top, r.Right, r.Top + h, r.Right, midY)
				.LineTo(r.Right, r.Bottom)
				.LineTo(r.Left, r.Bottom)
				.LineTo(r.Left, midY)
				.ClosePath());
		}

		private Stage.PrimitiveBuilder MakeDownTab(Stage stage, RectangleF rold)
		{
			// A negative height starts the rectangle at the bottom edge and flips it, so
			// MakeUpTab's rounded side points down.
			var r = new RectangleF(rold.Left, rold.Bottom, rold.Width, -rold.Height);
			return MakeUpTab(stage, r);
		}

		#endregion Animation Method Helpers

		#region UI components

		private ExpandStyle expandCollapseTabStyle = ExpandStyle.None;

		/// <summary>
		/// Draws at most one tab per call. An expand tab goes above ExpandTabLoc when some
		/// neighbours are hidden. A collapse tab goes below CollapseTabLoc when any neighbour is
		/// shown. Each collider is larger than the drawn shape, so the tab is easier to hit.
		/// </summary>
		private void AddPlusOrMinusTab(Stage stage, float scale, float curFontsize, Color tabFGCol, Color tabFGCol2, Color tabBGCol, int layer)
		{
			if (ShouldRepressPlusMinusTabs) 
			{
				return;
			}

			var tabSize = curFontsize*1.5f;

			stage.StrokeColor = isExpandCollapseTabHighlighted ? tabFGCol2 : tabFGCol;
			stage.StrokeWidth = 1.2f*scale;
			// The tab background keeps tabBGCol's RGB values with a fixed alpha of 160.
			stage.FillColor = Color.FromArgb(160, (int)tabBGCol.R, (int)tabBGCol.G, (int)tabBGCol.B);
			if (expandCollapseTabStyle == ExpandStyle.Expand && AppropriateGateMoreHidden)
			{
				var r = new RectangleF(ExpandTabLoc.X - tabSize/2, ExpandTabLoc.Y - tabSize, tabSize, tabSize);
				var r2 = new RectangleF(ExpandTabLoc.X - tabSize/2, ExpandTabLoc.Y - tabSize, tabSize*1.5f, tabSize*1.2f);
				var b = MakeUpTab(stage, r)
					.WithRectCollider(r2)
					.WithInteraction(ParentLayout.GetFactory<ExpandCollapseFactory>().Create(this, true));
				b.AddToLayer(layer);
				stage.StrokeColor = tabFGCol;
				stage.FillColor = tabFGCol;

				PathBuilder.CreatePlus(ExpandTabLoc.X, ExpandTabLoc.Y-curFontsize/1.5f, curFontsize*.85f, stage).AddToLayer(layer);
				// Returning here keeps a collapse tab from also being drawn on the same frame.
				return;
			}

			if (expandCollapseTabStyle == ExpandStyle.Collapse && AppropriateGateAnyVisibleToCollapse)
			{
				var r = new RectangleF(CollapseTabLoc.X - tabSize / 2, CollapseTabLoc.Y, tabSize, tabSize);
				var r2 = new RectangleF(CollapseTabLoc.X - tabSize, CollapseTabLoc.Y, tabSize*2, tabSize);
				var b = MakeDownTab(stage, r)
					.WithRectCollider(r2)
					.WithInteraction(ParentLayout.GetFactory<ExpandCollapseFactory>().Create(this, false));
				b.AddToLayer(layer);
				stage.StrokeColor = tabFGCol;
				stage.FillColor = tabFGCol;

				PathBuilder.CreateMinus(CollapseTabLoc.X, CollapseTabLoc.Y + curFontsize / 1.6f, curFontsize*.85f, stage).AddToLayer(layer);
			}
		}

		private void AddTab (Stage stage, float time, float scale, float curFontsize, Color highlightCol, Color tabFGCol, Color tabFGCol2, Color tabBGCol, int layer) {

			// Tabs only appear in outline style, and only once the animation has finished, or at
			// any time for a NodeRep.
			if ((time >= DONE_TIME || this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep)) {
				if (IsOutlineLayoutStyle) {
				AddPlusOrMinusTab (stage, scale, curFontsize, tabFGCol, tabFGCol2, tabBGCol, layer);
				}
			}
		}

		private void SetGateColor(Stage stage, bool isDim, bool isForgotten, DisplayStyle outlineStyle, int color)
		{
			// Both colours are reset to transparent first. A rep in hidden-gates style with no
			// highlight, or with an unknown code, therefore gets an invisible gate that still
			// receives its collider.
			stage.FillColor = Color.Transparent;
			stage.StrokeColor = Color.Transparent;
			if (IsHideGatesStyle && outlineStyle == DisplayStyle.NoHighlight)
			{
				return;
			}
			// Alpha starts at 255 and is halved for dim and again for forgotten thoughts: 255,
			// then 127, then 63.
			var a = isDim ? (byte)(thoughtBGStrokeOpacity * .5f) : (byte)thoughtBGStrokeOpacity;
			if (isForgotten)
			{
				a = (byte) (a*.5f);
			}

			if (color == NONE)
			{
				stage.FillColor = Color.Transparent;
				stage.StrokeColor = Color.FromArgb(a, Colors.GateNormal);
				return;
			}
			if (color == ALL_VISIBLE)
			{
				stage.FillColor = Color.FromArgb(a, Colors.GateNormal);
				stage.StrokeColor = Color.FromArgb(a, Colors.GateNormal);
				return;
			}
			if (color >= MORE_HIDDEN)
			{
				stage.FillColor = Color.FromArgb(a, Colors.GateHighlighted);
				stage.StrokeColor = Color.FromArgb(a, Colors.GateHighlighted);
			}
		}

		private bool ParentGateVisible
		{
			get
			{
				return true;
			}
		}

		private bool JumpGateVisible
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Draws the child gate at BottomGate, the parent gate at TopGate and the jump gate at the
		/// side, each with a hover ring and a collider of twice its radius. Half thoughts return
		/// after the radius and faders are set up, so they get no gates.
		/// </summary>
		private void AddGates (DisplayStyle outlineStyle, bool isDim, Plex plex, Stage stage, float time, float scale, float curFontsize, 
			Color highlightCol, Color tabFGCol, Color tabFGCol2, Color tabBGCol, int layer) 
		{
			// Example: scale 1 and font size 16 give a radius of 16 / 5.4 ≈ 2.96.
			var radius = scale*curFontsize/5.4f;
			GateCircleRadius = radius;
			stage.StrokeWidth = 1.2f*scale;

			if (gateCounts == null)
			{
				gateCounts = new [] {-1, -1, -1};
			}

			// Indices 0, 1 and 2 are the child, parent and jump gates, the same order as
			// gateCounts and the index passed to each gate interaction.
			var mousingOver = new []
			{
				plex.Highlighter.IsMousingOverGate(this, 0),
				plex.Highlighter.IsMousingOverGate(this, 1),
				plex.Highlighter.IsMousingOverGate(this, 2)
			};

			if (gateHighlightFaders == null)
			{
				gateHighlightFaders = new Fader[3];
			}

			if (IsHalfThought)
			{
				return;
			}

			for (var i = 0; i < 3; i++)
			{
				if (mousingOver[i])
				{
					gateHighlightFaders[i].FadeUp((HALF_THOUGHT_ALPHA));
				}
				else if (!mousingOver[i])
				{
					gateHighlightFaders[i].FadeDown(1);
				}
			}

			if (gateHighlightFaders[0].Value > 0)
			{
				var easedHighlightOpacity = gateHighlightFaders[0].Value;
				stage.StrokeColor = Color.FromArgb((byte) (thoughtBGStrokeOpacity*easedHighlightOpacity), highlightCol);
				stage.FillColor = Color.Transparent;
				stage.CreateCircle(BottomGate, radius*easedHighlightOpacity*GATE_HIGHLIGHTED_RADIUS_MULTIPLIER).AddToLayer(layer);
			}

			SetGateColor(stage, isDim, Thought.ForgottenDateTime != null, outlineStyle, gateCounts[0]);

			// The child gate interaction links south to north and carries index 0 and
			// LinkRelation.Child.
			var childGateInteractFactory = ParentLayout.GetFactory<GateInteractFactory>();
			var childGateInteract = childGateInteractFactory.Create(LinkRep.GateLocation.South, LinkRep.GateLocation.North, 0, IsHideGatesStyle,
				LinkRelation.Child, this);

			if (LastThoughtInteract != null)
			{
				LastThoughtInteract.ChildGate = childGateInteract;
			}

			stage
				.CreateCircle(BottomGate, radius)
				.WithCircleCollider(BottomGate, radius*2, default(Modality), default(Provenance))
				.WithInteraction(childGateInteract)
				.AddToLayer(layer);

			if (ParentGateVisible)
			{
				if (gateHighlightFaders[1].Value > 0)
				{
					var easedHighlightOpacity = gateHighlightFaders[1].Value;
					stage.StrokeColor = Color.FromArgb((byte) (thoughtBGStrokeOpacity*easedHighlightOpacity), highlightCol);
					stage.FillColor = Color.Transparent;
					    stage.CreateCircle(TopGate, radius*easedHighlightOpacity*GATE_HIGHLIGHTED_RADIUS_MULTIPLIER).AddToLayer(layer);
				}
				SetGateColor(stage, isDim, Thought.ForgottenDateTime != null, outlineStyle, gateCounts[1]);

				var parentGateInteractFactory = ParentLayout.GetFactory<GateInteractFactory>();
				var parentGateInteract = parentGateInteractFactory.Create(LinkRep.GateLocation.North, LinkRep.GateLocation.South, 1,
					IsHideGatesStyle, LinkRelation.Parent, this);

				if (LastThoughtInteract != null)
				{
					LastThoughtInteract.ParentGate = parentGateInteract;
				}

				stage
					.CreateCircle(TopGate, radius)
					.WithCircleCollider(TopGate, radius*2, default(Modality), default(Provenance))
					.WithInteraction(parentGateInteract)
					.AddToLayer(layer);
			}

			if (JumpGateVisible)
			{
				// The jump gate is on the right for jump reps and in the LR wide style, otherwise
				// on the left. In mindmap layouts, parents and jumps use the left side.
				var jumpGateLocation = Direction == LinkRelation.Jump ? RightGate : LeftGate;
				if (IsWideGateStyleLR)
				{
					jumpGateLocation = RightGate;
				}
				if (ParentLayout is MindmapLayout)
				{
					if (Direction == LinkRelation.Jump || Direction == LinkRelation.Parent)
					{
						jumpGateLocation = LeftGate;
					}
				}

				if (gateHighlightFaders[2].Value > 0)
				{
					var easedHighlightOpacity = gateHighlightFaders[2].Value;
					stage.StrokeColor = Color.FromArgb((byte) (thoughtBGStrokeOpacity*easedHighlightOpacity), highlightCol);
					stage.FillColor = Color.Transparent;
					stage.CreateCircle(jumpGateLocation, radius*easedHighlightOpacity*GATE_HIGHLIGHTED_RADIUS_MULTIPLIER).AddToLayer(layer);
				}

				SetGateColor(stage, isDim, Thought.ForgottenDateTime != null, outlineStyle, gateCounts[2]);

				// The gate-location pair handed to the jump interaction is chosen by the same
				// rules as the drawn side, so the two agree.
				var ala1 = Direction == LinkRelation.Jump ? LinkRep.GateLocation.East : LinkRep.GateLocation.West;
				var ala2 = Direction == LinkRelation.Jump ? LinkRep.GateLocation.West : LinkRep.GateLocation.East;

				if (IsWideGateStyleLR)
				{
					ala1 = LinkRep.GateLocation.East;
					ala2 = LinkRep.GateLocation.West;
				}

				if (ParentLayout is MindmapLayout)
				{
					if (Direction == LinkRelation.Jump || Direction == LinkRelation.Parent)
					{
						ala1 = LinkRep.GateLocation.West;
						ala2 = LinkRep.GateLocation.East;
					}
				}

				var jumpGateInteract = ParentLayout.GetFactory<GateInteractFactory>().Create(ala1, ala2, 2,
					IsHideGatesStyle, LinkRelation.Jump, this);

				if (LastThoughtInteract != null)
				{
					LastThoughtInteract.JumpGate = jumpGateInteract;
				}

				stage
					.CreateCircle(jumpGateLocation, radius)
					.WithCircleCollider(jumpGateLocation, radius*2, default(Modality), default(Provenance))
					.WithInteraction(jumpGateInteract)
					.AddToLayer(layer);
			}
		}
		#endregion UI components

		#region Rings around focused thought
		/// <summary>
		/// Starts the focus ring at full size. AddFocusedThoughtStyle lowers the fader on every
		/// frame it draws.
		/// </summary>
		public void AnimateFocusedItemRing() 
		{
			focusRingFader.SetMaxValue();
		}

		private Fader focusRingFader;

		#endregion Rings around focused thought

		#region Pinpoint effect (e.g. for search result)
		public void PinpointWithShrinkingCircle ()
		{
			pinpointRingFader.SetMaxValue();
		}

		private Fader pinpointRingFader;

		/// <summary>
		/// Draws a ring around the rep whose eased fader value p sets its radius to height × 6p,
		/// its stroke width to 1 + 7p and its opacity to 255 × (1 − p). As p falls the ring shrinks
		/// and becomes more visible. Example p = 0.5: radius 3 heights, stroke 4.5, opacity 127.
		/// </summary>
		private void MaybeAddPinpointRing(Stage stage, float centerX, float centerY, RectangleF rect, PointF offset, int layer) {
			if (pinpointRingFader.Value <= 0) {
				return;
			}
			var oldStrokeWidth = stage.StrokeWidth;
			stage.FillColor = Color.Transparent;
			var c = Colors.ThoughtHighlightOutline;

			// A NodeRep's position already includes the offset, so the offset is dropped to avoid
			// applying it twice.
			if (this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep) {
				offset = new PointF(0, 0);
			}
			var center = new PointF(centerX + offset.X, centerY + offset.Y);

			var p =pinpointRingFader.Value;

			p = MathEx.Ease(p);

			var dilateRate = 6f * p;

			stage.StrokeWidth = 1 + 7f * p;

			var opacity = (byte) (thoughtBGStrokeOpacity * (1 - p));

			stage.StrokeColor = Color.FromArgb(opacity, c);

			stage.CreateCircle(center, rect.Height * dilateRate).AddToLayer(layer);
			pinpointRingFader.FadeDown(9);

			// The stroke width is restored because later primitives read it from the stage.
			stage.StrokeWidth = oldStrokeWidth;
		}
		#endregion

		/// <summary>
		/// Single small rectangle to show that there is a focused render group
		/// </summary>
		private void AddFocusedThoughtStyle(Stage stage, bool isDim, float centerX, float centerY, RectangleF newRect, 
			float strokeOpacity, Color bgCol, PointF offset, int layer) {
			// Same idea as the pinpoint ring, but the radius is height × (1 + 5p), so the ring
			// never goes below one rect height. With the fader at 0 it is drawn as a steady circle
			// of radius one height, stroke 1 and full opacity, halved when dim.
			var oldStrokeWidth = stage.StrokeWidth;
			stage.FillColor = Color.Transparent;
			stage.StrokeColor = Colors.ThoughtActiveResizeCircle;

			if (this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep) {
				offset = new PointF(0, 0);
			}
			var center = new PointF(centerX + offset.X, centerY + offset.Y);

			var p = focusRingFader.Value;

			p = MathEx.Ease(p);

			var dilateRate = 1 + 5f * p;

			stage.StrokeWidth = 1 + 7f * p;

			var opacity = (byte) (thoughtBGStrokeOpacity * (1 - p));

			if (isDim)
			{
				opacity = (byte)(opacity * .5f);
			}

			stage.StrokeColor = Color.FromArgb(opacity, Colors.ThoughtActiveResizeCircle);

			stage.CreateCircle(center, newRect.Height * dilateRate).AddToLayer(layer);

			focusRingFader.FadeDown(3);

			stage.StrokeWidth = oldStrokeWidth;
		}

	    #region Text Drawing Option #2 - Bulge into active thought area

	    #region Display name (computed)
	    /// <summary>
	    /// Linear and vertical layouts always show the raw name. Otherwise a missing override or
	    /// generation 0 also gives the raw name, and an override has its ordering prefix stripped.
	    /// </summary>
	    private string DisplayName
	    {
		    get
		    {
			    if (ParentLayout is LinearLayout || ParentLayout is VerticalLayout)
			    {
				    return ThoughtName;
			    }
			    if (displayName == null)
				    return ThoughtName;
			    if (LayoutGeneration == 0)
				    return ThoughtName;
			    return Utils.MaybeStripOrderingPrefix(displayName);
		    }
	    }

	    /// <summary>
	    /// Same precedence applied to the truncated texts. When neither truncated text exists, the
	    /// untruncated raw name is returned.
	    /// </summary>
	    private string DisplayNameEllipsified
	    {
		    get
		    {
			    if (ParentLayout is LinearLayout || ParentLayout is VerticalLayout)
			    {
				    return ThoughtNameEllipsified;
			    }
			    if (displayNameEllipsified == null && NameEllipsified != null)
				    return ThoughtNameEllipsified;
			    if (LayoutGeneration == 0 && NameEllipsified != null)
				    return ThoughtNameEllipsified;
			    if (displayNameEllipsified != null)
				    return Utils.MaybeStripOrderingPrefix(displayNameEllipsified);
			    return ThoughtName;
		    }
	    }

	    /// <summary>
	    /// The start-text version of the same precedence, used as the source of truncation
	    /// animations.
	    /// </summary>
	    private string DisplayNameEllipsifiedOld
	    {
		    get
		    {
			    if (ParentLayout is LinearLayout || ParentLayout is VerticalLayout)
			    {
				    return ThoughtNameEllipsifiedOld;
			    }
			    if (displayNameEllipsifiedOld == null)
			    {
				    return ThoughtNameEllipsifiedOld;
			    }
			    if (LayoutGeneration == 0)
			    {
				    return ThoughtNameEllipsifiedOld;
			    }
			    return Utils.MaybeStripOrderingPrefix(displayNameEllipsifiedOld);
		    }
	    }

		private string ThoughtName
	    {
		    get
		    {
			    return Thought.CleanedUpName;
		    }
	    }

	    private string ThoughtNameEllipsified
	    {
		    get
		    {
			    return Utils.MaybeStripOrderingPrefix(NameEllipsified);
		    }
	    }

	    private string ThoughtNameEllipsifiedOld
	    {
		    get
		    {
			    return Utils.MaybeStripOrderingPrefix(NameEllipsifiedOld);
		    }
	    }

	    #endregion Display name (computed)

	    /// <summary>
	    /// Works out and draws the thought's text for one frame. It animates a change in truncation
	    /// length and, once time is done and fullText is asked for, wraps or moves long names to
	    /// keep them on screen. It returns the drawn size and puts any screen-edge correction in
	    /// shift.
	    /// </summary>
	    private SizeF CalcText(Stage stage, DisplayStyle outlineStyle, out PointF shift, 
			float time, PointF offset, float curFontsize, float rotate, PointF at, 
		    float centerX, float centerY, 
		    float scale, float bulgeScale, float iconWidth, int layer, Color textFillColor, Color textShadowColor, bool fullText=false)
      {
            stage.FillColor = textFillColor;
            shift = new PointF (0,0); 
		    var invTime = 1 - time;

		    float strWidth = 1;
		    float strHeight = 0;
		    float strNewWidth = 0;

            // Only a non-empty old name counts as a rename. A rep with no predecessor leaves
            // oldThoughtName empty and so never takes this path.
            bool nameChange = DisplayName != Utils.MaybeStripOrderingPrefix(oldThoughtName) && Utils.MaybeStripOrderingPrefix(oldThoughtName) != "";
            var new_name = DisplayNameEllipsified;

		    // When the start and end texts differ in length, the width and the character count are
		    // both blended by time. Example: 20 old characters, 10 new ones and time 0.5 give 15
		    // characters.
		    if (DisplayNameEllipsifiedOld.Length != DisplayNameEllipsified.Length)
		    {
			    // We need to display an animation of the string length changing.
			    var len = DisplayNameEllipsifiedOld.Length > DisplayNameEllipsified.Length
				    ? DisplayNameEllipsifiedOld
				    : DisplayNameEllipsified;

			    strWidth =
				    (StringWidthOld*invTime + StringWidth*time);
			    var lenChars =
				    DisplayNameEllipsifiedOld.Length*invTime + DisplayNameEllipsified.Length*time;

				// For a rename, a growing prefix of the new full name is shown, clamped to between
				// 0 and its length.
				if (nameChange == true)
				{
					var overallchars = DisplayName.Length;
					new_name = DisplayName.Substring(0, Math.Min(overallchars, Math.Max(0, (int)lenChars)));
				}
				else
				{

				    // For a truncation change, the cut is three characters short of the blended
				    // count, taken from the longer text and followed by an ellipsis. With 15
				    // characters this keeps 12 plus the ellipsis. The count never drops below
				    // three, so the cut index is never negative.
				    if (lenChars < 3) lenChars = 3;

				    var cutPoint = stage.PlatformGraphics.ValidateCutPoint(len,
					    Math.Max(0, (int) (lenChars - 3)));

				    new_name =
					    len.Substring(0, cutPoint);
				    new_name += "…";
				}
		    }

            new_name = Utils.TrimInvalidUnicodeCharacters(new_name);

		    // An animated text takes the blended width. An unchanged text keeps its width scaled
		    // by the blended font size.
		    strNewWidth = StringWidth;
		    if (new_name != DisplayNameEllipsified)
			    strNewWidth = strWidth;
		    else
		    {
			    // Example: FontSizeOld 10, FontSize 20 and time 0.5 give (5 + 10) / 20 = 0.75 of
			    // StringWidth.
			    strNewWidth = StringWidth*((invTime*FontSizeOld + time*FontSize)/FontSize);
		    }

		    strHeight = StringHeight*curFontsize/FontSize;

		    // With -1 the text moves right to leave room for an icon on its left. The RL wide
		    // style flips the sign.
		    var iconAdjust = -1f;
		    if (IsWideGateStyleRL)
		    {
			    iconAdjust = 1;
		    }

            // The text box is centred on (centerX, centerY) using the bulged and scaled width and
            // height, with the icon adjustment folded into the width.
            var strLocation =
                new PointF(
                    (float) (centerX - bulgeScale*(scale*(strNewWidth) + iconAdjust*scale*iconWidth*WITH_ICON_LEFT_RIGHT_ADJUST)/2),
                    (float) (centerY - bulgeScale*scale*strHeight/2));

		    // The text must stay a quarter thought height inside the left and right screen edges.
		    // At the bottom it must stay a quarter height up in linear layouts, or 1.4 heights up
		    // elsewhere, which leaves room for the active thought bar.
		    var MIN_SHIFT_X_AMOUNT_FROM_SCREEN_EAST = (stage.Width - ParentLayout.thoughtHeight*DistantThoughtLineSpacing);
		    var MIN_SHIFT_X_AMOUNT_FROM_SCREEN_WEST = ParentLayout.thoughtHeight*DistantThoughtLineSpacing;
		    var MIN_SHIFT_Y_AMOUNT = stage.Height;
		    if (this.ParentLayout is LinearLayout)
		    {
			    MIN_SHIFT_Y_AMOUNT -= ParentLayout.thoughtHeight*DistantThoughtLineSpacing;
		    }
		    else
		    {
			    MIN_SHIFT_Y_AMOUNT -= ParentLayout.thoughtHeight*1.4f; // miscellaneous active thought bar
		    }
		    bool multiLine = false;
		    float extraWidth = 0;
            // Wrapping and screen-edge moves only happen on a finished frame with fullText set, so
            // text in motion is drawn on one line.
            if (time >= DONE_TIME)
            {
                new_name = DisplayNameEllipsified;
                if (fullText)
                {
				    // Text starting left of the margin is always wrapped, with the overshoot kept
				    // in extraWidth and used to push it right later.
				    if (strLocation.X < MIN_SHIFT_X_AMOUNT_FROM_SCREEN_WEST)
				    {
					    extraWidth = MIN_SHIFT_X_AMOUNT_FROM_SCREEN_WEST - strLocation.X;
					    multiLine = true;
				    }

				    var realWidth = fullStringSize.Width;
                    // Text running past the right edge is wrapped too, except on NodeReps, which
                    // handle their own placement.
                    if ((!(this is NodeRep) && strLocation.X + realWidth > stage.Width) || multiLine)
                    {
                        // Do multi-line thing
	                    var longest = stage.PlatformGraphics.MeasureText(ThoughtNameEllipsified, FontName, FontSize);

			            var wrapWidth = longest.Width;

					    if (strLocation.X + wrapWidth > MIN_SHIFT_X_AMOUNT_FROM_SCREEN_EAST)
					    {
						    wrapWidth = MIN_SHIFT_X_AMOUNT_FROM_SCREEN_EAST - strLocation.X;
					    }

					    if (multiLine)
					    {
						    wrapWidth -= extraWidth;
					    }

					    // The wrap width is the full truncated text width, cut back to the right
					    // margin and by any left overshoot, but never below three thought heights.
					    wrapWidth = Math.Max(ParentLayout.thoughtHeight*3, wrapWidth);

                        // Greedy word wrap on spaces in the raw name. A word is added while the
                        // line fits. A word that alone is wider than the wrap width still gets a
                        // line of its own.
                        var words = new Queue<string> (ThoughtName.Split (' '));
                        string str_stage = "";
                        float str_stage_width = 0;
                        var strings_entire_name = new List<string> ();
	                    var widest = 0f;
                        while (true) {
                            if (words.Count < 1) {
								// The final line is kept, and its measured width counts towards
								// the widest line.
								if (str_stage != "")
						         {
						            var p = stage.PlatformGraphics.MeasureText(str_stage, FontName, FontSize);
						            widest = Math.Max (Math.Max (widest, str_stage_width), p.Width);
	                                strings_entire_name.Add (str_stage);
	                            }
	                            break;
	                        }

                            var word = words.Dequeue ();

		                    var s = str_stage + (str_stage == "" ? word : " " + word);

		                    var sz2 = stage.PlatformGraphics.MeasureText(s, FontName, FontSize);

		                    if (sz2.Width > wrapWidth && str_stage != "")
		                    {
		                        // Too long
		                        widest = Math.Max(widest, str_stage_width);
								strings_entire_name.Add(str_stage);
								str_stage = word;
		                    } else {
								str_stage = s;
								str_stage_width = (float) sz2.Width;
		                    }
		                }

					    // In the RL wide style the box grows to keep its right end in place, by a
					    // constant 0.75 thought height and by at least the distance from the right
					    // end to the left margin.
					    if (IsWideGateStyleRL)
					    {
						    widest += 0.75f*ParentLayout.thoughtHeight;
						    // The right hand side must be in the same place, not the left hand side, as with other types.
						    var shifted = (float)(Rect.Right + offset.X - MIN_SHIFT_X_AMOUNT_FROM_SCREEN_WEST);
						    shifted -= iconWidth;
						    widest = Math.Max(widest, shifted);
					    }

		                var multiLineSize = new SizeF (widest, strings_entire_name.Count * strHeight);

				        // Text on the right is only moved up or left, never right or down, because
				        // positive shifts are clamped to 0.
				        if (!multiLine)
				        {
	                        // Compute shifted positions for text if at right and down
	                        float real_r = strLocation.X + multiLineSize.Width;
	                        float real_b = strLocation.Y + multiLineSize.Height;
	                        var shiftX = MIN_SHIFT_X_AMOUNT_FROM_SCREEN_EAST - real_r;
	                        var shiftY = MIN_SHIFT_Y_AMOUNT - real_b;
	                        if (shiftX > 0)
	                            shiftX = 0;
	                        if (shiftY > 0)
	                            shiftY = 0;
	                        shift = new PointF (shiftX, shiftY);
	                        strLocation = new PointF (strLocation.X + shiftX, strLocation.Y + shiftY);
	                        ThoughtTextLocation = strLocation;
				        }
				        else
				        {
					        // Compute shifted positions for text if at left and down
					        float real_l = strLocation.X;
					        float real_b = strLocation.Y + multiLineSize.Height;
					        var shiftX = real_l - MIN_SHIFT_X_AMOUNT_FROM_SCREEN_WEST;
					        var shiftY = MIN_SHIFT_Y_AMOUNT - real_b;
					        if (shiftX > 0)
						        shiftX = 0;
					        if (shiftY > 0)
						        shiftY = 0;
		                    // Text that hit the left margin is moved right by its overshoot and up
		                    // when it runs past the bottom. The shift returned to the caller
		                    // carries the same sign as the move.
		                    shift = new PointF (-shiftX, shiftY);
		                    strLocation = new PointF (strLocation.X - shiftX, strLocation.Y + shiftY);
		                    ThoughtTextLocation = strLocation;
				        }

	                    foreach (var str_entire in strings_entire_name)
	                    {
                            stage.FillColor = textFillColor;
	                        stage
	                            .CreateText(strLocation, FontName, FontSize, str_entire, rotate)
	                            .AddToLayer(layer);
                            // The shadow is a copy one layer below, offset by shadowOffsetPoints.
                            if (this.Plex.ShowTextShadows)
                            {
                                stage.FillColor = textShadowColor;
                                stage
                                    .CreateText(Geometry.Shift(strLocation, shadowOffsetPoints, shadowOffsetPoints), FontName, FontSize,
                                        str_entire, rotate)
                                    .AddToLayer(layer - 1);
                            }

	                        strLocation = new PointF(strLocation.X, strLocation.Y + strHeight);
	                    }

                        return multiLineSize;
                    }

                    // Resize string to be shown on full screen
                    new_name = ThoughtName;
                    strNewWidth = realWidth;
                }
            }

            // A position computed by the caller replaces the centred one, but only when both of
            // its coordinates are non-zero.
            if (at.X != 0 && at.Y != 0)
            {
                strLocation = at;
            }

	        // A highlighted rep's normal text is skipped here because AddRectangleAndFullText
	        // draws the full text in its place.
	        if (outlineStyle != ThoughtRep.DisplayStyle.Highlighted || fullText==true)
	        {
		        ThoughtTextLocation = strLocation;
                stage.FillColor = textFillColor;
                stage.CreateText(strLocation, FontName, curFontsize*scale*bulgeScale, new_name, rotate).AddToLayer(layer);

                if (this.Plex.ShowTextShadows)
                {
                    stage.FillColor = textShadowColor;
                    stage.CreateText(Geometry.Shift(strLocation, shadowOffsetPoints, shadowOffsetPoints), FontName, curFontsize * scale * bulgeScale, new_name, rotate).AddToLayer(layer-1);
                }
	        }
            return new SizeF (strNewWidth, strHeight);
	    }
	    #endregion Text Drawing Option #2 - Bulge into active thought area

		#region Icon
		/// <summary>
		/// Draws the thought's small icon if the image manager has it. Otherwise it queues the icon
		/// and draws the placeholder, or queues the placeholder too when that is also missing. A
		/// thought without an icon key draws nothing.
		/// </summary>
		private void AddIcon(Stage stage, SizeF newStringSize, int textOpacity, 
			float centerX, float centerY, float bulgeScale, float scale, float curFontsize, int layer, bool isDim, bool isHovered, bool addCollider = false)
		{
			if (Thought.SmallIconImageKey.IsEmpty)
			{
				return;
			}

			// Half thoughts that are not hovered get half alpha, which is 127 after the int cast.
			var targetOpacity = IsHalfThought && !isHovered ? HALF_THOUGHT_ALPHA*255 : 255;

			if (stage.PlatformGraphics.ImageManager.HasImage(Thought.SmallIconImageKey))
			{
				AddIcon (Thought.SmallIconImageKey, stage, isDim, Thought.ForgottenDateTime.HasValue, 
					newStringSize, (int)targetOpacity, textOpacity, centerX, centerY, bulgeScale, scale, curFontsize, layer, addCollider);
			} 
			else
			{
				stage.PlatformGraphics.ImageManager.EnqueueImage(Thought.SmallIconImageKey);

				//thought image is still being loaded, use placeholder image instead.
				if (stage.PlatformGraphics.ImageManager.HasImage(PlaceholderIconImageKey))
				{
					AddIcon (PlaceholderIconImageKey, stage, isDim, Thought.ForgottenDateTime.HasValue, 
						newStringSize, (int)targetOpacity, textOpacity, centerX, centerY, bulgeScale, scale, curFontsize, layer, addCollider);
				} else
				{
					stage.PlatformGraphics.ImageManager.EnqueueImage(PlaceholderIconImageKey);
				}
			}
		}

		/// <summary>
		/// Places the icon next to the text, records the small and the stage-fitted rectangles, and
		/// draws the image with its collider, the attachment count and the external-file badge.
		/// Alpha is scaled by the icon fader, then halved for dim and again for forgotten thoughts.
		/// </summary>
		private void AddIcon (ImageKey key, Stage stage, bool isDim, bool isForgotten, SizeF newStringSize, int alpha,
			int textOpacity, float centerX, float centerY, float bulgeScale, float scale, float curFontsize, int layer, bool addCollider) {
			SizeF sz = stage.PlatformGraphics.ImageManager.GetSize(key);
			NormalSmallIconRectangle =
				GetSmallIconRectangle(stage, sz, newStringSize, centerX, centerY, bulgeScale, scale, curFontsize);
			MaxSmallIconRectangle = GetLargeIconRectangle(stage, sz);

			// The badges are placed against a rectangle computed for a 10×10 image, so their
			// position does not depend on the icon's aspect ratio.
			var r =
				GetSmallIconRectangle(stage, new SizeF(10f, 10f), newStringSize, centerX, centerY, bulgeScale, scale, curFontsize);

			alpha = (int)(iconFader.Value * alpha);

			if (isDim)
			{
				alpha /= 2;
			}

			if (isForgotten)
			{
				alpha /= 2;
			}

			stage.FillColor = Color.FromArgb(alpha, Color.White);

			// While the pointer is over the icon, the image is drawn with a transparent fill
			// colour.
			if (IsIconMouseOver())
			{
				stage.FillColor = Color.Transparent;
			}

			var created = stage.CreateImage (key, NormalSmallIconRectangle, false);

			if (!addCollider) {
				created.AddToLayer (layer);
			} else {
				// The collider is a square as wide as the icon's larger side, centred on the icon.
				var c = Geometry.Center (NormalSmallIconRectangle);
				var m = Math.Max (NormalSmallIconRectangle.Width, NormalSmallIconRectangle.Height);
				created
					.WithRectCollider (new RectangleF (c.X - m / 2, c.Y - m / 2, m, m))
				     .WithInteraction (ParentLayout.GetFactory<IconInteractFactory> ().Create (this))
					.AddToLayer (layer);
			}

			MaybeAddAttachmentCount(stage, false, r, Thought.ThoughtIconInfo.AttachmentCount, 20);
			MaybeAddExternalAttachmentIndicator(stage, r, textOpacity, 20);

			iconFader.FadeUp(3);
		}

		/// <summary>
		/// Places the icon left of the text, or right of it when IsRightIcon is set, and fits it in
		/// a square of side bulge × scale × font size, keeping its aspect ratio. Example: font 16
		/// with scale and bulge 1 gives 16, so a 200×100 image becomes 16×8.
		/// </summary>
		private RectangleF GetSmallIconRectangle(Stage stage, SizeF iconSize, SizeF newStringSize, 
			float centerX, float centerY, float bulgeScale, float scale, float currentFontSize)
		{
			float iconLocationX, iconLocationY;

			var iconAdjust = -1f;
			if (IsWideGateStyleRL)
			{
				iconAdjust = 1;
			}

			// A right-hand icon starts a quarter font size (times bulge and scale) past the text's
			// right end.
			if (IsRightIcon)
			{
				iconLocationX =
					(float) (centerX + bulgeScale*scale*newStringSize.Width/2) + bulgeScale*currentFontSize*(scale*.5f)*.5f;
			}
			else
			{
				// A left-hand icon sits left of the text centre by half of (text width − 0.35
				// stage font), plus a quarter font size, and the RL wide style mirrors it to the
				// right.
				iconLocationX =
					(float)
						(centerX +
						 iconAdjust*bulgeScale*scale*(newStringSize.Width - .35f*stage.FontSize)/2) +
					   iconAdjust*bulgeScale*currentFontSize*(scale*.5f)*.5f;
			}

			iconLocationY = centerY;
			var loc = new PointF(iconLocationX, iconLocationY);
			loc = PossiblyRotate(loc);
			var centerAdjust = bulgeScale* scale*currentFontSize / 2;
			var siz = 0f;
			var w = 0f;
			var h = 0f;
			if (iconSize.Width/iconSize.Height > 1)
			{
				siz = centerAdjust*2;
				var ratio = siz*iconSize.Height/iconSize.Width;
				w = siz;
				h = ratio;
			}
			else
			{
				h = centerAdjust*2;
				var ratio = h*iconSize.Width/iconSize.Height;
				w = ratio;
			}

			var sucker = new RectangleF(loc.X - w/2, loc.Y - h/2, w, h);
			return sucker;
		}
		/// <summary>
		/// Fits the image inside the stage while keeping its aspect ratio, never smaller than the
		/// small icon rectangle, centred on the small icon and shifted back onto the screen.
		/// Example: stage 800×600 and image 1600×400 give a ratio of 4, which is above 1.33, so the
		/// width is the tight side: 800×200.
		/// </summary>
		private RectangleF GetLargeIconRectangle(Stage stage, SizeF size)
		{
			var iconCenter =
				Geometry.Center(NormalSmallIconRectangle);
			float w, h;
			if (size.Width/size.Height > stage.Width/stage.Height)
			{
				// Width tight
				w = Math.Min (stage.Width, size.Width);
				h = w*size.Height/size.Width;
			}
			else
			{
				// Height tight
				h = Math.Min (stage.Height, size.Height);
				w = h*size.Width/size.Height;
			}

			if (w < NormalSmallIconRectangle.Width ||
				h < NormalSmallIconRectangle.Height)
			{
				w = NormalSmallIconRectangle.Width;
				h = NormalSmallIconRectangle.Height;
			}

			var r =
				new RectangleF (
					iconCenter.X - w / 2,
					iconCenter.Y - h / 2,
					w,
					h);

			// The right and bottom checks run after the left and top checks, so for a rectangle
			// larger than the stage the right and bottom edges win.
			var shiftX = 0f;
			var shiftY = 0f;
			if (r.Left < 0)
			{
				shiftX = -r.Left;
			}
			if (r.Right > stage.Width)
			{
				shiftX = stage.Width - r.Right;
			}
			if (r.Top < 0)
			{
				shiftY = -r.Top;
			}
			if (r.Bottom > stage.Height)
			{
				shiftY = stage.Height - r.Bottom;
			}
			r = Geometry.Shift(r, new PointF(shiftX, shiftY));
            return r;
		}

		public void CalculateFullSizeIconRectangle(Stage stage, SizeF size)
		{
			FullSizeIconRectangle = GetLargeIconRectangle(stage, size);
		}
		#endregion Icon

		#region Rectangle and label
		/// <summary>
		/// Draws the expanded state of a highlighted rep: it measures the full name, lets CalcText
		/// place it, and grows the background by however much larger the text came out, including
		/// its screen-edge shift. It then draws the label with the new rectangle.
		/// </summary>
		private void AddRectangleAndFullText(Stage stage, Thought plexHoverItem, bool isDim, 
			DisplayStyle outlineStyle, float curFontsize, float time, float scale, Color textFillColor, Color textShadowColor,
			Color defaultThoughtBGCol, Color thoughtBGCol, Color opaqueBGCol, 
			Color highlightCol, SizeF newStringSize, PointF offset, 
			RectangleF newRect, float angle, float unitHeight, PointF rectAt, PointF fullAt, 
			float centerX, float centerY, float bulgeScale, float iconWidth, int layer, bool withTag, ThoughtKind kind)
		{
			// Compute and add full text rectangle
			if (fullStringSize.Width == 0 || fullStringSize.Height == 0)
			{
				fullStringSize = stage.PlatformGraphics.MeasureText(ThoughtName, FontName, curFontsize);
			}

			stage.StrokeWidth = 2.2f*scale;
			stage.StrokeColor = Color.FromArgb(255, highlightCol);

			// Extra width the full name needs beyond the truncated text, added to the background
			// before CalcText runs.
			var w0 = fullStringSize.Width - newStringSize.Width;

			fullTextRect =
				new RectangleF(newRect.Left, newRect.Top, newRect.Width + w0, newRect.Height);

			// A NodeRep with a computed rectangle position uses it, plus the offset, in place of
			// the interpolated one.
			if (this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep && rectAt.X != 0 && rectAt.Y != 0)
			{
				fullTextRect = new RectangleF(rectAt.X + offset.X, rectAt.Y + offset.Y, fullTextRect.Width, fullTextRect.Height);
			}

			PointF shift;
			var fullStringSize2 = CalcText(stage, outlineStyle, out shift, time, offset, curFontsize, angle, 
				fullAt, centerX, centerY, scale, bulgeScale, 
				iconWidth, 15, textFillColor, textShadowColor, true);

            stage.FillColor = opaqueBGCol;            
            stage.StrokeColor = Color.FromArgb(255, highlightCol);

			// The final size uses the size CalcText returned, which may be a wrapped block that is
			// wider or taller than one line.
			fullTextRect = new RectangleF(fullTextRect.Left + shift.X, fullTextRect.Top + shift.Y, 
				newRect.Width + fullStringSize2.Width - newStringSize.Width, 
				fullTextRect.Height + fullStringSize2.Height - newStringSize.Height);

			var b = GetThoughtBackgroundBuilder(stage, fullTextRect, angle, unitHeight, kind);
			if (HasMarchingAnts)
			{
				b.WithMarchingAnts(1, Color.White);
			}
			if (withTag)
			{
				// The interaction is kept in LastThoughtInteract so that AddGates, which runs
				// later in the same frame, can link its gate interactions to it.
				LastThoughtInteract = CreateTag();
				b
					.WithRectCollider(newRect, angle)
					.WithInteraction(LastThoughtInteract)
					.AddToLayer (layer);
			} else
			{
				b.AddToLayer (layer);
			}

			AddLabel(stage, isDim, outlineStyle, fullTextRect, plexHoverItem, defaultThoughtBGCol, newRect.Size, angle, iconWidth, 20);
			// END full text rectangle
		}

		/// <summary>
		/// Tries the label where it was placed, then just below the text, then just above it. The
		/// first spot that lies vertically within the stage (with 2 units of slack) and does not
		/// overlap the text wins. If none fits, the original spot is used.
		/// </summary>
		private RectangleF ChooseBestLabelLocation(Stage stage, RectangleF labelTextRect, RectangleF fullTextRect)
		{
			var stageRect = new RectangleF(-2, -2, stage.Width + 4, stage.Height + 4);

			var fudgeDownRect = new RectangleF(
				new PointF(labelTextRect.X, fullTextRect.Bottom + labelTextRect.Height * .35f), labelTextRect.Size);
			var fudgeUpRect = new RectangleF(
				new PointF(labelTextRect.X, fullTextRect.Top - labelTextRect.Height * 1.35f), labelTextRect.Size);

			var rs = new[] {labelTextRect, fudgeDownRect, fudgeUpRect};
			foreach (var rO in rs)
			{
				if (Geometry.InsideYs(rO, stageRect) && !fullTextRect.IntersectsWith(rO))
				{
					return rO;
				}
			}

			return labelTextRect;
		}

		/// <summary>
		/// Updates the label fader, then draws the label box and text when the fader is above zero.
		/// The active thought in a normal layout with no focused link keeps its label unless
		/// another thought is hovered. A highlighted rep fades its label in, and any other rep
		/// fades it out.
		/// </summary>
		private void AddLabel(Stage stage, bool isDim, DisplayStyle outlineStyle, RectangleF fullTextRect, 
			Thought plexHoverItem, Color thoughtBGCol, SizeF newStringSize, float rotate, float iconWidth, 
			int layer)
		{
			var labelActive = Plex.ShowLabelForActiveThought && ParentLayout is NormalLayout && IsActiveThoughtStyle && this.ParentLayout.Plex.FocusedLink == null;
			if (labelActive)
			{
				if (plexHoverItem != null && plexHoverItem.Id != Thought.Id)
				{
					labelFader.FadeDown(4);
				}
				else if (labelFader.lastDirection == FadeDirection.Defined)
				{
					labelFader.SetMaxValue();
				}
				else
				{
					labelFader.FadeUp(4);
				}
			}
			else if (outlineStyle == DisplayStyle.Highlighted)
			{
				labelFader.FadeUp(HALF_THOUGHT_ALPHA);
			}
			else
			{
				labelFader.FadeDown(1);
			}

			// The fader is updated before this check, so a label keeps fading even on frames where
			// it is not drawn.
			if (labelFader.Value <= 0 || Label == null)
			{
				return;
			}

			// Use the colors from this thoughtPres
			var strokeCol = Color.FromArgb((byte) (labelFader.Value * thoughtBGStrokeOpacity), Colors.ThoughtText);
			// Constant fill alpha of 255 × 0.9 = 229.5, scaled by the fader value and halved for
			// forgotten thoughts.
			const float fillOpacity = thoughtBGStrokeOpacity * LABEL_BACKGROUND_ALPHA;
            var fOpacity = fillOpacity*labelFader.Value;

			var font = FontSize*LabelFontSizeModifier;
			var iconWidthUsed = FontSize* ((this is NodeRep) ? 2.2f : 1.9f);
			var offsetX = 1f;
			var offsetY = .5f;

		    var sucker = labelStringSize.Width + font*.5f;
		    var heightish = labelStringSize.Height + font*DistantThoughtLineSpacing;

			if (labelStringSize.Width > 1 && labelStringSize.Height > 1)
			{
				PointF offset;
				// Ordinary reps centre the label under the text, about two font sizes down.
				// Rotated NodeReps place it 2.5 label font sizes away along their angle and turn
				// the text inset with it.
				if (!(this is NodeRep) || IsActiveThoughtStyle)
				{
					offset = new PointF((newStringSize.Width - sucker) / 2, 0);
				}
				else
				{
					offset =
						new PointF((float)(Math.Sin(rotate) * 2.5 * font), (float)(Math.Cos(rotate) * 2.5 * font));
					iconWidthUsed = 0;
					offsetX = (float)Math.Cos(-rotate + Math.PI * .125);
					offsetY = (float)Math.Sin(-rotate + Math.PI * .125);
				}

				var r = new RectangleF(fullTextRect.Left + offset.X,
					offset.Y + fullTextRect.Top + iconWidthUsed,
					sucker, heightish);

				r = ChooseBestLabelLocation(stage, r, fullTextRect);
				var lab = Label;
				if (labelActive && outlineStyle != DisplayStyle.Highlighted)
				{
					// An active-thought label wider than 90% of the active area is truncated to
					// that width and centred under the text.
					var maxa = stage.Width*((NormalLayout) ParentLayout).activeThoughtAreaWidth*LABEL_BACKGROUND_ALPHA;
					if (r.Width > maxa)
					{
						var str2a = Layout.GetStrSize(stage, maxa, Label, FontName, font);
						lab = str2a.Value;
						r.Width = (float) str2a.Key.Width + font*.5f;
						r.X = Geometry.Center(fullTextRect).X - maxa/2;
					}
				}
                if (Thought.ForgottenDateTime.HasValue)
                {
                    fOpacity /= 2;
                }
				stage.FillColor = Color.FromArgb((byte) fOpacity, thoughtBGCol);

				stage.StrokeColor = strokeCol;
				stage.StrokeWidth = 1;

				stage
					.CreateRectangle(
						r,
						0,
						rotate)
					.AddToLayer(layer);

			    // Label text alpha follows the fader and is halved for forgotten and again for dim
			    // thoughts.
			    var c = thoughtBGStrokeOpacity * labelFader.Value;
                if (Thought.ForgottenDateTime.HasValue)
                {
                    c /= 2;
                }
				if (isDim)
				{
					c /= 2;
				}
                stage.FillColor = Color.FromArgb((byte)c, strokeCol);

				stage
					.CreateText(
						new PointF(r.Location.X + offsetX * font * DistantThoughtLineSpacing, r.Location.Y + offsetY * font * DistantThoughtLineSpacing), FontName, font, lab,
						rotate)
					.AddToLayer(layer);
			}
		}
		#endregion Rectangle and label

		#region Indicators
		/// <summary>
		/// Runs AddTags in measuring mode with zero alpha and no rotation, so it returns the tag
		/// row width without drawing.
		/// </summary>
		private float CalcTagsWidth(Stage stage, bool isHovered, DisplayStyle outlineStyle, RectangleF thoughtNameRectangle, float baseFontSize) {
			return AddTags (stage, outlineStyle, thoughtNameRectangle, 0, baseFontSize, 0, isHovered, false, true);
		}

		/// <summary>
		/// Example: 200 for an unhovered half thought gives 100, then 50 when dim, then 25 when the
		/// thought is forgotten.
		/// </summary>
		private int AdjustAlpha(int startAlpha, bool isDim, bool isHovered) {
			var thoughtAlpha = IsHalfThought && !isHovered ? (int)(startAlpha*HALF_THOUGHT_ALPHA) : startAlpha;
			if (isDim)
			{
				thoughtAlpha /= 2;
			}
            if (Thought.ForgottenDateTime.HasValue)
            {
                thoughtAlpha /= 2;
            }
			return thoughtAlpha;
		}

		/// <summary>
		/// Draws tag icons and tag texts to the right of the indicator icons and returns the width
		/// they take. In measuring mode only the cursor moves. Linear and vertical layouts,
		/// NodeReps and reps without tags return 0 unless highlighted.
		/// </summary>
		private float AddTags(Stage stage, DisplayStyle outlineStyle, RectangleF thoughtNameRectangle, float rotate, float baseFontSize, int textAlpha, bool isHovered, bool isDim, bool calcWidthOnly = false) {
			if ((ParentLayout is LinearLayout || ParentLayout is VerticalLayout || this is NodeRep || Tags.Count <= 0))
			{
				if (outlineStyle != DisplayStyle.Highlighted) return 0;
			}

			var tagHeight = (baseFontSize * TAG_FONT_SIZE_SCALE_FACTOR);
			var iconWidth = thoughtNameRectangle.Height * IndicatorIconSize;
			// Tags start after the indicator icons already placed in this frame, so
			// indicatorIconsCount must be current before this is called.
			var limitRight = IndicatorsXStart(thoughtNameRectangle) + (indicatorIconsCount * iconWidth);
			var strX = limitRight;

			var strY = thoughtNameRectangle.Bottom - tagHeight * .2f;
			var tagIconHighlightedOffset = thoughtNameRectangle.Bottom - iconWidth*DistantThoughtLineSpacing;

			var thoughtAlpha = AdjustAlpha (textAlpha, isDim, isHovered);

			var measure = stage.PlatformGraphics.MeasureText(TAG_SEPARATOR, FontName, tagHeight);
            Color tagTextColor = Color.FromArgb(thoughtAlpha, Colors.ThoughtText);
            Color tagDefaultBkgColor = Color.FromArgb(thoughtAlpha, Colors.ThoughtBackground);
			// Plex preferences decide whether tag icons and texts show always or only on
			// highlight. Only the Always text setting adds a collider to the tag box.
			var tagIconShowMode = this.Plex.TagIconPresentation;
			var showTagIcons = tagIconShowMode == TagPresentPreferences.Always
			                   || (tagIconShowMode == TagPresentPreferences.OnHover
								&& outlineStyle == DisplayStyle.Highlighted);
			var tagPresentation = this.Plex.TagPresentation;
			var tagRectCollider = tagPresentation == TagPresentPreferences.Always;
			var showTagText = tagRectCollider
			                  || (tagPresentation == TagPresentPreferences.OnHover
								&& outlineStyle == DisplayStyle.Highlighted);

			var highlighted = outlineStyle == DisplayStyle.Highlighted;
			// Highlighted tags go on layer 16, an active thought's on 11 and others on 7. A
			// hovered tag moves up one layer, and its outline one more.
			var layer = highlighted ? 16 : (IsActiveThoughtStyle ? 11 : 7);

			var tagCount = 0;
			var addedTagLastTime = false;
			foreach (var tag in Tags)
			{
				var tagResHovered = this.Plex.Highlighter.IsTagHovered(
					this.Thought.Id, tag.Id);
				var tagImageLayer = tagResHovered ? layer + 1 : layer;

				if (showTagIcons)
				{
					var imageKey =
						default(ImageKey);

					if (tag.ThoughtIconInfo.ThoughtIconType != ThoughtIconType.None
						&& tag.ThoughtIconInfo.ThoughtIconType != ThoughtIconType.Unknown)
					{
						imageKey = tag.SmallIconImageKey;
					}

					// A tag without an icon of its own gets the generic tag icon.
					if (imageKey.IsEmpty)
					{
	                    imageKey = new WelreLio.Graphics.Imaging.ImageKey
		                {
			                ImageRequest = WelreLio.Core.ImageRequest.TagIcon,
			                MaxSize = Thought.MAX_ICON_SIZE,
			                SourceId = Thought.BrainId,
			                ScaleStyle = ImageScaleStyle.ScaleDown
		                };
					}

	                // if displayed a tag text already, then leave a gap before the next icon
					if (addedTagLastTime)
					{
						strX += iconWidth * DistantThoughtLineSpacing;
					}

					if (!calcWidthOnly)
					{
						if (!stage.PlatformGraphics.ImageManager.HasImage(imageKey))
						{
							stage.PlatformGraphics.ImageManager.EnqueueImage(imageKey);
						}
						else
						{
							stage.FillColor = Color.FromArgb(thoughtAlpha, Color.White);
							var img = stage.PlatformGraphics.ImageManager.GetSize(imageKey);
							float ratio;

							// The image is scaled to fit its larger side in the icon square and
							// then centred within the square.
							if (img.Width > img.Height)
							{
								ratio = iconWidth/img.Width;
							}
							else
							{
								ratio = iconWidth/img.Height;
							}

							var rect = new RectangleF(strX + (iconWidth - img.Width*ratio)/2,
								tagIconHighlightedOffset + (iconWidth - img.Height*ratio)/2, img.Width*ratio,
								img.Height*ratio );

							stage.CreateImage(imageKey, rect, false)
								 .WithRectCollider(rect)
								 .WithInteraction(
									 ParentLayout.GetFactory<TagInteractFactory>().Create(this, tag))
								 .AddToLayer(tagImageLayer);
							if (tagResHovered)
							{
								stage.StrokeWidth = 1;
								stage.StrokeColor = Colors.ThoughtHighlightOutline;
								stage.FillColor = Color.Transparent;
								stage.CreateRectangle(rect, 1, 0)
								     .AddToLayer(tagImageLayer + 1);
							}
						}
					}

	                strX += iconWidth;
				}

				if (showTagText || tagResHovered)
				{
					// With icons hidden, tag texts after the first are separated by TAG_SEPARATOR.
					if (!showTagIcons && tagCount > 0)
					{
                        if (!calcWidthOnly)
                        {
                            stage.FillColor = tagTextColor;

                            stage.CreateText(new PointF(strX, strY), FontName, tagHeight, TAG_SEPARATOR, rotate)
                                .AddToLayer(tagImageLayer);
                        }
                        
						strX += (float)measure.Width;
						tagCount += 1;
					}

				    var tagText = tag.CleanedUpName;
 
					// Outside highlight, a tag's label replaces its name when the label is not
					// blank.
					if (outlineStyle != DisplayStyle.Highlighted 
						&& !String.IsNullOrWhiteSpace (tag.Label)) {
						tagText = tag.Label;
					}
 
                    if (!String.IsNullOrEmpty(tagText))
                    {
                        var tagTextMeasurement = stage.PlatformGraphics.MeasureText(tagText, FontName, tagHeight);

                        if (!calcWidthOnly)
                        {
                            stage.StrokeColor = Color.Transparent;
                            stage.FillColor = Color.FromArgb(thoughtAlpha/2, tag.CachedBackgroundColor != null ? tag.CachedBackgroundColor.Value : tagDefaultBkgColor);

                            var r2 = new RectangleF(strX - 1, strY - 1, tagTextMeasurement.Width + 2, tagTextMeasurement.Height - 1);

                            if (tagRectCollider)
                            {
                                stage.CreateRectangle(r2, 2, 0)
                                     .WithRectCollider(r2)
                                     .WithInteraction(
                                         ParentLayout.GetFactory<TagInteractFactory>().Create(this, tag))
                                     .AddToLayer(tagImageLayer);
                            }
                            else {
								stage.CreateRectangle(r2, 2, 0)
                                 .AddToLayer(tagImageLayer);
                            }

                            var tagTextColorToUse = tagTextColor;
							if (tag.CachedForegroundColor != null) {
                                tagTextColorToUse =
                                Color.FromArgb(thoughtAlpha, tag.CachedForegroundColor.Value);
							}
                            stage.FillColor = tagTextColorToUse;
                            stage.CreateText(new PointF(strX, strY - 1), FontName, tagHeight, tagText, rotate)
                                .AddToLayer(tagImageLayer);
                        }

                        strX += (float)tagTextMeasurement.Width;

                        // we can now show the separator at the start
                        addedTagLastTime = true;
                    }
                    else
                    {
                        addedTagLastTime = false;
                    }

				    tagCount += 1;
				}
			}

	        // Width from the start of the tags to the end of the last one drawn or measured.
	        var result = strX - limitRight;

			return result;
		}

		/// <summary>
		/// Draws a NodeRep's ball with its collider, a close-drag tab when asked for, and a plus or
		/// minus sign when its expand or collapse style is highlighted. Other reps return at once.
		/// The local LabelFontSizeModifier holds the ball radius and hides the class constant of
		/// the same name.
		/// </summary>
		private void AddBall(Stage stage, PointF offset, Color color)
		{
			var LabelFontSizeModifier = stage.FontSize;

			var n = this as NodeRep;
			if (n == null) return;
			var imgFontSize = stage.FontSize * 1.2f;

			LabelFontSizeModifier = n.BallRadius;
			var ballCenter = n.ScaledBallCenter(offset);

			var ballRadius = LabelFontSizeModifier * 1.2f;

			// The close-drag tab runs from two ball radii plus the ball size left of the centre,
			// is two radii tall, and reaches the ball's right side.
			var closeDragMarker =
				new RectangleF(
					ballCenter.X - LabelFontSizeModifier - ballRadius*2,
					ballCenter.Y - ballRadius,
					LabelFontSizeModifier + ballRadius*3,
					ballRadius*2);
			if (n.ShowCloseDragTab)
			{
				stage.FillColor = color;
				stage.StrokeColor = color;
				stage.CreateRectangle(closeDragMarker, ballRadius)
					 .WithRectCollider(closeDragMarker)
					 .WithInteraction(ParentLayout.GetFactory<BallFactory>().Create(n, ParentLayout as ExpandedLayout, true))
					 .AddToLayer(4);
				stage.FillColor = Color.White;
				stage.StrokeColor = Color.White;

				PathBuilder.CreateX(ballCenter.X - ballRadius - LabelFontSizeModifier, ballCenter.Y, imgFontSize, stage).AddToLayer(4);
			}

			var isMouseOver = n.expandOrCollapseHighlightStyle != ExpandStyle.None;
		    stage.StrokeWidth = 1.5f;
			stage.FillColor = color;
			stage.StrokeColor = color;

			// An active thought never shows the plus or minus sign over its ball.
			if (IsActiveThoughtStyle) {
				isMouseOver = false;
			}

			stage.CreateCircle (ballCenter, LabelFontSizeModifier)
				.WithCircleCollider (ballCenter, LabelFontSizeModifier)
					.WithInteraction(ParentLayout.GetFactory<BallFactory>().Create(n, ParentLayout as ExpandedLayout, false))
					.AddToLayer(4);

			if (isMouseOver)
			{
				stage.StrokeColor = color;
				stage.FillColor = Color.White;
				stage.CreateCircle(ballCenter, stage.FontSize*LABEL_BACKGROUND_ALPHA).AddToLayer(4);

			    if (n.expandOrCollapseHighlightStyle == ExpandStyle.Expand)
			    {
			        stage.FillColor = color;
			        PathBuilder.CreatePlus(ballCenter.X, ballCenter.Y, imgFontSize*LABEL_BACKGROUND_ALPHA, stage).AddToLayer(4);
			    }
			    if (n.expandOrCollapseHighlightStyle == ExpandStyle.Collapse)
			    {
			        stage.FillColor = color;
			        PathBuilder.CreateMinus(ballCenter.X, ballCenter.Y, imgFontSize*LABEL_BACKGROUND_ALPHA, stage).AddToLayer(4);
			    }

			}
		}

		/// <summary>
		/// Fills in every measurement that is still zero: the full name, the truncated display text
		/// and the label. Before that, a NodeRep wider than eight stage font sizes is truncated
		/// again. AddToStage calls this on every frame, so measuring only happens when a value has
		/// been reset.
		/// </summary>
		public void CheckComputeTextSizes (Stage stage)
		{
			if (fullStringSize.Width == 0 || fullStringSize.Height == 0)
			{
				fullStringSize = stage.PlatformGraphics.MeasureText(ThoughtName, FontName, FontSize);
			}

			// Check if we need to calc
			if (StringWidth <= 0 || StringHeight <= 0)
			{
				var mez = stage.PlatformGraphics.MeasureText(DisplayNameEllipsified, FontName, FontSize);
				StringWidth = mez.Width;
				StringHeight = mez.Height;
			}

			// Reads stage.FontName and stage.FontSize rather than the rep's own font when
			// truncating a NodeRep.
			if (this is NodeRep && StringWidth > ExpandedThoughtRepMultiple * stage.FontSize)
			{
				var u = Layout.GetStrSize (stage, ExpandedThoughtRepMultiple * stage.FontSize, DisplayName, stage.FontName, stage.FontSize);
				NameEllipsified = u.Value;
				StringWidth = (float)u.Key.Width;
				StringHeight = (float)u.Key.Height;
			}

			var actlabel = Label;
			if (!String.IsNullOrEmpty(actlabel)) {
				if (labelStringSize.Width <= 0 || labelStringSize.Height <= 0) {
					labelStringSize = stage.PlatformGraphics.MeasureText (actlabel, FontName, FontSize*LabelFontSizeModifier);
				}
			}
		}

		/// <summary>
		/// Draws the background shape for non-highlighted reps. The stroke is the active outline
		/// colour when focused, a 75%-opacity text colour for non-normal kinds, and transparent
		/// otherwise. Half-opaque reps use the given stroke colour, and marching ants force a black
		/// stroke.
		/// </summary>
		private void AddSimpleRect(Stage stage, DisplayStyle outlineStyle, int layer, RectangleF newRect, 
			float angle, float unitHeight, Color fillColor, Color strokeColor, Color textColor, bool isFocused, bool isDim,
			bool withTag, ThoughtKind kind)
		{
			if (outlineStyle == DisplayStyle.Highlighted)
			{
				return; // background is drawn elsewhere
			}

			if (outlineStyle != DisplayStyle.HalfOpaque)
			{
				stage.StrokeColor = Color.Transparent;
				if (isFocused)
				{
					stage.StrokeColor = Color.FromArgb(255, Colors.ThoughtActiveOutline);
				}
				else if (kind != ThoughtKind.Normal)
				{
					stage.StrokeWidth = .75f;
					stage.StrokeColor = Color.FromArgb(192, textColor);
				}
			}
			else
			{
				stage.StrokeColor = strokeColor;
			}

		    if (isDim)
		    {
                // Dimming halves whatever stroke alpha was chosen above.
                stage.StrokeColor = Color.FromArgb(stage.StrokeColor.A/2, stage.StrokeColor);
            }

			stage.FillColor = fillColor;

			if (HasMarchingAnts)
			{
				stage.StrokeColor = Color.FromArgb(255, Color.Black);
			}

			var b = GetThoughtBackgroundBuilder(stage, newRect, angle, unitHeight, kind);
			if (HasMarchingAnts)
			{
				b.WithMarchingAnts(1, Color.White);
			}
			// Only a rep with a real target width gets a collider and a ThoughtInteract, so
			// collapsed reps cannot be clicked.
			if (withTag)
			{
				b
					.WithRectCollider(newRect, angle)
					.WithInteraction(CreateTag())
					.AddToLayer(layer);
			} else
			{
				b.AddToLayer(layer);
			}
		}

		/// <summary>
		/// Jump thoughts get a corner radius of 0.6 unit height and containers get clipped diagonal
		/// corners of 0.4 unit height. Every other kind gets a 0.2 radius.
		/// </summary>
		private Stage.PrimitiveBuilder GetThoughtBackgroundBuilder(Stage stage, RectangleF newRect, float angle, float unitHeight, ThoughtKind kind)
		{
			Stage.PrimitiveBuilder ans;
			if (kind == ThoughtKind.Jump)
			{
				ans = stage.CreateRectangle(newRect, unitHeight * .6f, angle);
			} else if (kind == ThoughtKind.Container)
			{
				var nib = unitHeight * .4f;

				ans = stage.CreatePath(PathBuilder.Create()
					.MoveTo(newRect.Left, newRect.Top + nib)
					.LineTo(newRect.Left + nib, newRect.Top)
					.LineTo(newRect.Right, newRect.Top)
					.LineTo(newRect.Right, newRect.Bottom - nib)
					.LineTo(newRect.Right - nib, newRect.Bottom)
					.LineTo(newRect.Left, newRect.Bottom)
					.LineTo(newRect.Left, newRect.Top + nib)
					.ClosePath());
			}
			else
			{
				ans = stage.CreateRectangle(newRect, unitHeight * .2f, angle);
			}
			return ans;
		}

		private ThoughtInteract CreateTag()
		{
			// Builds a ThoughtInteract for this thought's id through the layout's factory.
			return ParentLayout.GetFactory<ThoughtInteractFactory>()
				.Create(this.Thought.Id, this);
		}

		/// <summary>
		/// Indicators appear next to the bottom gate of the thought, followed by the tags.
		/// Return value is being used to position indicators and tags.
		/// </summary>
		/// <returns>The start x.</returns>
		/// <param name="thoughtNameRect">Thought name rect.</param>
		private float IndicatorsXStart(RectangleF thoughtNameRect) {
			var point = BottomGate;

			var h = thoughtNameRect.Height;

			// When the row must end at the bottom gate (LR wide, or outline parents and jumps),
			// its start is its full width plus one rect height left of the gate. Otherwise it
			// starts one height to the right of the gate.
			if (IsWideGateStyleLR)
			{
				return point.X - indicatorsAndTagsWidth - h;
			}
			if (IsWideGateStyleRL)
			{
				return point.X + h;
			}
			if (IsOutlineLayoutStyle)
			{
				if (Direction == LinkRelation.Parent || Direction == LinkRelation.Jump)
				{
					return point.X - indicatorsAndTagsWidth - h;
				}
				return point.X + h;
			}
			return point.X + h;
		}

		#region ExternalAttachment
		/// <summary>
		/// Draws a small external-file badge in the bottom-left corner of rect. Example: a 10×10
		/// rect at y gives a 3.5 side, and after moving down by 10 and back up by 3.5 the badge
		/// sits at y + 6.5, its bottom level with rect's.
		/// </summary>
		public void MaybeAddExternalAttachmentIndicator(Stage stage, RectangleF rect, int textOpacity, int layer) {
			if (!Thought.ThoughtIconInfo.HasExternalAttachment)
				return;

			rect = new RectangleF (rect.X, rect.Y+rect.Height, rect.Width, rect.Height);
			rect.Width = rect.Height = (float) Math.Min (Math.Max (rect.Width, rect.Height) * .35f, MAX_EXTERNAL_FILE_ICON_SIZE);
			rect.Y -= rect.Height;

			stage.FillColor = Color.FromArgb(textOpacity, Color.White);
			var key = new WelreLio.Graphics.Imaging.ImageKey
			{
				ImageRequest = WelreLio.Core.ImageRequest.ExternalFileIcon,
				MaxSize = MAX_ICON_SIZE,
				SourceId = Thought.BrainId,
				ScaleStyle = ImageScaleStyle.ScaleDown
			};
			if (!stage.PlatformGraphics.ImageManager.HasImage(key))
			{
				stage.PlatformGraphics.ImageManager.EnqueueImage(key);
			} else {
				stage.CreateImage(key, rect, false).AddToLayer(layer);
			}
		}
		#endregion ExternalAttachment

		#region Attachment Count
		/// <summary>
		/// Draws the count in the bottom-right corner of rect. The decision to show it reads the
		/// thought's own attachment count: nothing for 0, and nothing for 1 unless hovered. AddIcon
		/// passes isHovered false, so there only counts of 2 or more appear.
		/// </summary>
		public void MaybeAddAttachmentCount(Stage stage, bool isHovered, RectangleF rect, int count, int layer) {
			//the attachment count is displayed if there's more than 1 attachment, or any attachment while hovered

			string text;

			if (Thought.ThoughtIconInfo.AttachmentCount == 0
			    || (!isHovered && Thought.ThoughtIconInfo.AttachmentCount == 1))
			{
				return;
			}
			// Half of rect's larger side, clamped between 0.4 and 0.8 of the layout's thought
			// height.
			var size2 = Math.Min(Math.Max(rect.Height, rect.Width) * .5f,
				ParentLayout.thoughtHeight*LabelFontSizeModifier);

			size2 = Math.Max(size2, ParentLayout.thoughtHeight * .4f);

			text = count.ToString();

			var textWidth = stage.PlatformGraphics.MeasureText(text, stage.FontName, size2).Width;

			var padding = 2;

			var x = rect.Right - textWidth * 1 - padding;
			var y = rect.Bottom - size2 * 1 - padding;

			stage.FillColor = AttachmentCountBackColor;
			// The eight copies offset by one unit around the centre, skipping (0, 0), form the
			// outline behind the count.
			for (var i = -1; i < 2; i++)
			{
				for (var j = -1; j < 2; j++)
				{
					if (i != 0 || j != 0)
					{
						stage.CreateText(new PointF(x + i, y + j), stage.FontName, size2, text, 0)
							.AddToLayer(layer);
					}
				}
			}

			stage.FillColor = AttachmentCountColor;
			stage.CreateText(new PointF(x, y), stage.FontName, size2, text, 0)
			     .AddToLayer(layer);
		}
		#endregion Attachment Count

		#region Icons (Indicators)
		/// <summary>
		/// Draws one indicator icon at the next free slot of the indicator row and counts it. Types
		/// other than Private, Notes and Event throw. In linear layouts, reps that are not
		/// highlighted return before the count, and no icon is drawn.
		/// </summary>
		private void AddIndicatorIcon(IndicatorIconType indicatorIconType, Stage stage,
			RectangleF thoughtNameRect, int textOpacity, DisplayStyle outlineStyle)
		{
			ImageRequest imageRequest;
			switch (indicatorIconType)
			{
				case IndicatorIconType.Private:
					imageRequest = ImageRequest.IsPrivateIndicatorIcon;
					break;
				case IndicatorIconType.Notes:
					imageRequest = ImageRequest.HasNotesIndicatorIcon;
					break;
				case IndicatorIconType.Event:
					imageRequest = ImageRequest.HasEventIndicatorIcon;
					break;
				default:
					throw new Exception(string.Format("Unexpected indicatorIconType {0}", indicatorIconType));
			}

			var imageKey = new ImageKey
			{
				ImageRequest = imageRequest,
				MaxSize = MAX_ICON_SIZE,
				SourceId = Thought.BrainId,
				ScaleStyle = ImageScaleStyle.ScaleDown
			};

			if (ParentLayout is LinearLayout)
			{
                if (outlineStyle != DisplayStyle.Highlighted)
				{
					return;
				}
			}

			var iconWidth = thoughtNameRect.Height * IndicatorIconSize;
			var indicatorIconRect = new RectangleF((IndicatorsXStart(thoughtNameRect)) + (indicatorIconsCount * iconWidth),
				 thoughtNameRect.Bottom - iconWidth*DistantThoughtLineSpacing, iconWidth, iconWidth);
			stage.FillColor = Color.FromArgb(textOpacity, Color.White);

			if (!stage.PlatformGraphics.ImageManager.HasImage(imageKey))
			{
				stage.PlatformGraphics.ImageManager.EnqueueImage(imageKey);
			}
			else
			{
				if (indicatorIconType == IndicatorIconType.Notes)
				{
					// Only the notes indicator gets an interaction. Hovering it outlines the icon
					// and shows a note preview image under it.
					stage.CreateImage(imageKey, indicatorIconRect, false)
						 .WithRectCollider(indicatorIconRect)
						 .WithInteraction(
							 ParentLayout.GetFactory<NoteIconInteractFactory>().Create(this))
						 .AddToLayer(20);

					if (this.Plex.Highlighter.IsNoteIconHovered(this.Thought.Id))
					{
						stage.StrokeWidth = 1;
						stage.StrokeColor = Colors.ThoughtHighlightOutline;
						stage.FillColor = Color.Transparent;
						stage.CreateRectangle(indicatorIconRect, 1, 0)
						     .AddToLayer(21);

						// Show a preview of the notes below the hovered notes icon.
						int previewWidth, previewHeight;
						bool previewChanged;
						var previewPath = this.Plex.PlexUiHelper.GetPathToNotePreview(this.Thought.Id,
							out previewWidth, out previewHeight, out previewChanged);
						if (!String.IsNullOrEmpty(previewPath))
						{
							if (previewChanged)
							{
								// When the preview has changed, the cached image for its path is
								// removed, so the key below is loaded again.
								stage.PlatformGraphics.ImageManager.RemoveImage(previewPath);
							}

							var previewKey = new ImageKey
							{
								ImageRequest = ImageRequest.ForFile(new[] { previewPath }),
								MaxSize = new SizeF(previewWidth, previewHeight),
								SourceId = Thought.BrainId,
								ScaleStyle = ImageScaleStyle.ScaleDown
							};

							if (!stage.PlatformGraphics.ImageManager.HasImage(previewKey))
							{
								stage.PlatformGraphics.ImageManager.EnqueueImage(previewKey);
							}
							else
							{
								// The preview is drawn at half its reported size, then moved
								// inside the stage. The left and top checks come last, so they win
								// for a preview larger than the stage.
								var previewRect = new RectangleF(indicatorIconRect.X, indicatorIconRect.Bottom,
									previewWidth / 2, previewHeight / 2);
								if (stage.Bounds.Right < previewRect.Right)
								{
									previewRect.X = previewRect.X - (previewRect.Right - stage.Bounds.Right);
								}
								if (stage.Bounds.Bottom < previewRect.Bottom)
								{
									previewRect.Y = previewRect.Y - (previewRect.Bottom - stage.Bounds.Bottom);
								}
								if (stage.Bounds.X > previewRect.X)
								{
									previewRect.X = stage.Bounds.X;
								}
								if (stage.Bounds.Y > previewRect.Y)
								{
									previewRect.Y = stage.Bounds.Y;
								}
								stage.FillColor = Color.FromArgb(textOpacity, Color.White);
								stage.CreateImage(previewKey, previewRect, false).AddToLayer(21);
							}
						}
					}
				}
				else
				{
					stage.CreateImage(imageKey, indicatorIconRect, false)
						 .WithRectCollider(indicatorIconRect)
						 .AddToLayer(20);
				}
			}
			// The count grows even when the image is only queued, so later icons and tags keep
			// their places while images load.
			indicatorIconsCount++;
		}

		/// <summary>
		/// Predicts the width of the indicator and tag row using the same conditions AddToStage
		/// uses to draw it, so IndicatorsXStart can right-align the row. The two sets of conditions
		/// must be kept in step.
		/// </summary>
		private float CalcIndicatorsAndTagsWidth(Stage stage, DisplayStyle outlineStyle, 
			RectangleF thoughtNameRect, float fontSize, bool isHovered) {
			var indicatorsCount = 0;

			if (Thought.ACType == 1)
			{
				indicatorsCount++;
			}

			if (Plex.NotesIndicators
				&& Thought.ThoughtIconInfo.HasNotes)
			{
				indicatorsCount++;
			}

			if (Plex.EventsIndicators && Thought.ThoughtIconInfo.EventCount > 0)
			{
				indicatorsCount++;
			}

			float tagsWidth = 0;
			if (Thought.Kind != ThoughtKind.Container)
			{
				tagsWidth = CalcTagsWidth (stage, isHovered, outlineStyle, thoughtNameRect, fontSize);
			}

			var iconWidth = thoughtNameRect.Height * IndicatorIconSize;

			return (indicatorsCount * iconWidth) + tagsWidth;
		}

		#endregion Icons (Indicators)
		#endregion Indicators

		#region Master animation method AddToStage
        /// <summary>
        /// Draws the rep for one animation frame at the given time and offset. It works out the
        /// interpolated rectangle, font size and opacity, then draws rings, the ball, the
        /// background, text, the full-text box, the icon, gates, the label, indicators, tags and
        /// tabs in that order. It also updates RectLast, LastOpacity and expiry.
        /// </summary>
        public virtual void AddToStage(Layout parent, Plex plex, Thought plexHoverItem, Stage stage, float time, 
			PointF offset, int layer = 4, int highlightStyle = 0)
		{
			// Define basic colors
			var thoughtBGCol = Colors.ThoughtBackground;
            var defaultThoughtBGCol = Colors.ThoughtBackground;
		    var thoughtTextColor =  Colors.ThoughtText;
		    var thoughtHighlightCircleColor = Colors.ThoughtHighlightOutline;
		    var highlightCol = Colors.GateHighlighted;
		    var tabBGCol = Color.Black;
		    var tabFGCol = Color.Yellow;
		    var tabFGCol2 = Color.LimeGreen;
			var thoughtShadowColor = Color.FromArgb(140, Colors.ThoughtTextShadow);

			// Settings
	        var highlightStyleToUse = plex.Highlighter.GetThoughtStyle(this);

			if (Thought.CachedForegroundColor != null)
			{
				thoughtTextColor = Thought.CachedForegroundColor.Value;
			}

			if (Thought.CachedBackgroundColor != null)
			{
				thoughtBGCol = Thought.CachedBackgroundColor.Value;
			}

			if (hotspotter == null)
			{
				hotspotter = new Hotspotter();
			}

			// Null names become empty strings, so the measuring and length comparisons that follow
			// have something to work on.
			if (NameEllipsified == null)
				NameEllipsified = "";
			if (NameEllipsifiedOld == null)
				NameEllipsifiedOld = "";

			CheckComputeTextSizes(stage);

			// Time is clamped to 0 to 1, because every blend below assumes that range.
			if (time < 0)
				time = 0;
			if (time > 1)
				time = 1;

			var opaqueTime = 1 - time;

			// Example: FontSizeOld 10, FontSize 20 and time 0.25 give 12.5.
			var curFontsize = (time)*FontSize + opaqueTime*FontSizeOld;

			// Compute old/new rectangles
	        var centerX = (Rect.Left + Rect.Right)/2;
			var centerY = (Rect.Top + Rect.Bottom)/2;

			// An appearing rep scales up with time. When the start rectangle was a real size
			// (width above 1), it stays at full scale and only moves. A disappearing rep scales
			// down with 1 − time.
			var bulgeScale = time;

			int strOpacity = (int)(thoughtBGStrokeOpacity * time);

			if (!IsDisappearing)
			{
				if (RectOld != null)
				{
					if (RectOld.Value.Width > 1)
						bulgeScale = 1;
				}
			}

			if (IsDisappearing)
			{
				bulgeScale = 1 - time;
				// A disappearing rep fades from 255 towards 0. A move between two real-size
				// rectangles keeps full opacity throughout.
				strOpacity = 255 - (int)(thoughtBGStrokeOpacity * time);
			}

			if (!IsDisappearing)
			{
				if (RectOld != null)
				{
					if (RectOld.Value.Width > 1)
					{
					    if (Rect.Width > 1)
					    {
							strOpacity = 255;
						}
					}
				}
			}

			// Turns the 0 to 255 opacity into a 0 to 1 factor for the stroke (255) and fill (140)
			// colours.
			var opacityScale = strOpacity / thoughtBGStrokeOpacity;
			var thoughtStrokeCol = Color.FromArgb((int)(thoughtBGStrokeOpacity * opacityScale), (int)thoughtBGCol.R, (int)thoughtBGCol.G, (int)thoughtBGCol.B);
			var thoughtFillCol = Color.FromArgb((int)(thoughtBGFillOpacity * opacityScale), (int)thoughtBGCol.R, (int)thoughtBGCol.G, (int)thoughtBGCol.B);
			stage.StrokeWidth = 1.2f * bulgeScale;
			var activeOutlineCol = Colors.ThoughtActiveOutline;

			float iconWidth = 0;
			if (Thought.WillHaveIcon() || LeftAligned)
			{
				iconWidth = curFontsize;
			}

		    RectangleF newRect;

			// The centre and size move linearly from RectOld to Rect. Example: at time 0.5, from
			// 100×20 centred at (0, 0) to 200×40 centred at (100, 0), the result is 150×30 centred
			// at (50, 0).
			if (RectOld != null)
			{
			    var rox = (RectOld.Value.Left + RectOld.Value.Right)/2;
				var roy = (RectOld.Value.Top + RectOld.Value.Bottom)/2;

				var nw = RectOld.Value.Width*opaqueTime + Rect.Width*time;
				var nh = RectOld.Value.Height*opaqueTime + Rect.Height*time;
				newRect = new RectangleF(rox*(opaqueTime) + centerX*time - nw/2,
					roy*(opaqueTime) + centerY*time - nh/2,
					nw, nh);
			} else
			{
				// With no start rectangle the rep grows about Rect's centre from zero size.
				var nw = Rect.Width*(time);
                var nh = Rect.Height*(time);
				newRect = new RectangleF(centerX - nw/2, centerY - nh/2, 
                    nw, nh);
			}

			centerX = (newRect.Left + newRect.Right)/2;
			centerY = (newRect.Top + newRect.Bottom)/2;

            // The active thought bounces with a scale of 1 + 2.4 × (0.5 − 2(t − 0.5)²): 1 at t =
            // 0, 2.2 at t = 0.5 and 1 at t = 1. This runs only when the thought just became active
            // or the layout asks for the bounce in place.
            var thoughtScale = 1.0f;
            if (!ActiveThoughtStyleOld || ParentLayout.NeedsActiveThoughtBounceInPlace)
            {
                if (IsActiveThoughtStyle)
		        {
					thoughtScale = 1 + 2.4f * (.5f - (2*(time - .5f)*(time - .5f)));
                    var ntw = newRect.Width * thoughtScale;
                    var nth = newRect.Height * thoughtScale;
                    newRect = new RectangleF(centerX - ntw/2,
                        centerY - nth/2,
                        ntw, nth);
				}
            }

			// An active thought always draws four layers up, whatever layer was passed in. Other
			// reps draw relative to the given layer, whose base is 4.
			var layerOffset = layer - 4;
			if (IsActiveThoughtStyle)
			{
				layerOffset = 4;
			}

			// The ball colour's alpha is scaled by the same text opacity factor.
			var bgAlpha = BallColor.A * strOpacity / thoughtBGStrokeOpacity;

			var angle = Rotate;

            var dimDraw = plex.Highlighter.IsDim(this);
            // The focus ring is drawn for the layout's focused thought, except in linear and
            // vertical layouts.
            var needsFocusedThingy = parent.FocusedThoughtId == Thought.Id 
				&& 	!(parent is LinearLayout) && !(parent is VerticalLayout);
	        if (needsFocusedThingy) {
					AddFocusedThoughtStyle(stage, dimDraw, centerX, centerY, newRect, opacityScale, thoughtBGCol, offset, layer + layerOffset);
            }
            MaybeAddPinpointRing(stage, centerX, centerY, newRect, offset, layer + layerOffset);

		    // Adjusts the alpha of whatever fill colour the ring code left on the stage, for
		    // half-thought and forgotten dimming.
		    var alphaAt = AdjustAlpha(stage.FillColor.A, false, IsHovered(plexHoverItem));
			if (alphaAt != stage.FillColor.A)
			{
				stage.FillColor = Color.FromArgb(alphaAt, stage.FillColor);
			}

            if (BallColor.A>1) {
                AddBall(stage, offset, Color.FromArgb((int)bgAlpha, BallColor));
            }
            // A NodeRep's rectangle already includes the offset. Other reps add it here.
            if (!(this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep)) {
                newRect = new RectangleF(newRect.Left + offset.X, newRect.Top + offset.Y, newRect.Width, newRect.Height);
            }
			var unitHeight = bulgeScale * curFontsize * thoughtScale;

			// The origin is snapped to a .5 coordinate and the size to whole units.
			newRect.X = (float)Math.Round(newRect.X) - .5f;
			newRect.Y = (float)Math.Round(newRect.Y) - .5f;

			newRect.Width = (float)Math.Round(newRect.Width);
			newRect.Height = (float)Math.Round(newRect.Height);

			if (lastDisplayStyle != highlightStyleToUse)
            {
                lastDisplayStyle = highlightStyleToUse;
            }

            var backingOriginal = thoughtFillCol;
			var backingActive = IsActiveThoughtStyle ? activeOutlineCol : thoughtStrokeCol;

			// Highlighted raises the background fader, no highlight lowers it, and half-opaque
			// sets it directly to 0.5.
			if (highlightStyleToUse == DisplayStyle.Highlighted)
			{
				fader.FadeUp(HALF_THOUGHT_ALPHA);
			} else if (highlightStyleToUse == DisplayStyle.NoHighlight)
			{
				fader.FadeDown(1);
			} else if (highlightStyleToUse == DisplayStyle.HalfOpaque)
			{
				fader.Value = HALF_THOUGHT_ALPHA;
			}

			var alpha = fader.Value;
			var invAlpha = 1 - fader.Value;
			// The fill blends from 140 towards 0.95 × 255 as the fader rises. Example: a fader
			// value of 0.5 gives 121.1 + 70 ≈ 191.
			var fillOpacity = mouseOverBgOpacity*thoughtBGStrokeOpacity*alpha + thoughtBGFillOpacity*invAlpha;

			if (Thought.ForgottenDateTime != null)
			{
				// A forgotten thought keeps only 30% of the fill. Half thoughts that are not
				// hovered, and dim reps, halve fill and stroke. A rep being dragged gets the full
				// highlight fill whatever came before.
				fillOpacity = fillOpacity*.3f;
			}

			var strokeOpacity = thoughtBGStrokeOpacity;
			if ((IsHalfThought && !IsHovered(plexHoverItem)) || dimDraw)
			{
				fillOpacity = fillOpacity*HALF_THOUGHT_ALPHA;
				strokeOpacity = strokeOpacity*HALF_THOUGHT_ALPHA;
			}
			if (plex.IsDragging(this))
			{
				fillOpacity = mouseOverBgOpacity*thoughtBGStrokeOpacity;
			}

			backingOriginal = Color.FromArgb((byte) (fillOpacity), thoughtBGCol);
			// The stroke colour is blended from the normal or active outline towards the highlight
			// outline colour by the fader value.
			backingActive = Color.FromArgb((byte) strokeOpacity,
				(byte) (thoughtHighlightCircleColor.R*alpha + backingActive.R*invAlpha),
				(byte) (thoughtHighlightCircleColor.G*alpha + backingActive.G*invAlpha),
				(byte) (thoughtHighlightCircleColor.B*alpha + backingActive.B*invAlpha));

			AddSimpleRect(stage, highlightStyleToUse, 4 + layerOffset,
				newRect, angle, 
				unitHeight,
                backingOriginal,
                backingActive,
                thoughtTextColor, needsFocusedThingy, dimDraw, Rect.Width > 1, Thought.Kind);

			// From here on a NodeRep uses half the offset, while other reps move their text centre
			// by the full offset.
			if (this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep)
			{
				offset
					=
					new PointF(.5f*offset.X, .5f*offset.Y);
			} else
			{
				centerX += offset.X;
				centerY += offset.Y;
			}

			// RectLast is updated before the gates and tabs are drawn, so they use this frame's
			// rectangle.
			RectLast = newRect;
			LastOpacity = bulgeScale;

			// A rep whose target has collapsed to width 1 or less expires once the frame is done,
			// or at once when it has a visible ball.
			if (time >= DONE_TIME || BallColor.A >= 1)
			{
				if (Rect.Width <= 1)
				{
					IsExpired = true;
				}
			}

			var mp = new PointF(0,0);
			var kp = new PointF(0,0);
			var kp2 = new PointF(0,0);
			// A non-active NodeRep works out rotated text positions: mp for the truncated text, kp
			// for the full text, and kp2 for the full-text box with padding for the icon. These
			// are passed to CalcText and AddRectangleAndFullText as fixed positions.
			if (this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep 
				&& !IsActiveThoughtStyle)
			{
				var saffy = this as WelreLio.Client.Plex.Layouts.Expanded.NodeRep;
				var frfrd = new SizeF(StringWidth, StringHeight);
				if (fullStringSize.Width == 0 || fullStringSize.Height == 0)
				{
					fullStringSize = stage.PlatformGraphics.MeasureText(ThoughtName, FontName, curFontsize);
				}
				mp = saffy.CalcRotatedText(frfrd, stage, Color.FromArgb(strOpacity, thoughtTextColor), layer, offset);
				if (mp.X != 0 && mp.Y != 0)
				{
					mp = new PointF(mp.X + offset.X, mp.Y + offset.Y);
				}
				kp = saffy.CalcRotatedText(fullStringSize, stage, Color.FromArgb(strOpacity, thoughtTextColor), layer, offset);
				if (kp.X != 0 && kp.Y != 0)
				{
					kp = new PointF(kp.X + offset.X, kp.Y + offset.Y);
				}
				var icn = iconWidth > 0 ? iconWidth + FontSize*.2f : 0;
				var size3 = new SizeF((fullStringSize.Width + stage.FontSize + icn) * 1, saffy.thoughtHeight * 1.3f);
				kp2 = saffy.CalcRotatedText(fullStringSize, stage, Color.FromArgb(strOpacity, thoughtTextColor), layer, offset, size3);
			}

			// Rotated reps other than NodeReps move the text centre by one rect height left and
			// down.
			if (Rotate != 0 && !(this is WelreLio.Client.Plex.Layouts.Expanded.NodeRep))
			{
				centerX -= Rect.Height;
				centerY += Rect.Height;
			}

			var opacityAdjusted = AdjustAlpha(strOpacity, dimDraw, IsHovered(plexHoverItem));
			
			PointF offsetArt;
			// Text, the full-text box and the icon are skipped entirely while the scale is 0.
			if (bulgeScale > 0)
			{
				var textColor = Color.FromArgb(opacityAdjusted, (int)thoughtTextColor.R, (int)thoughtTextColor.G, (int)thoughtTextColor.B);
                var newStringSize = CalcText(stage, highlightStyleToUse, out offsetArt, time, offset, 
				    curFontsize, angle, mp, centerX, centerY, bulgeScale, thoughtScale, iconWidth,
				    6 + layerOffset, textColor,
                    thoughtShadowColor);

				// Add full string when highlighted
				if (highlightStyleToUse == DisplayStyle.Highlighted)
				{
					AddRectangleAndFullText(stage, plexHoverItem, dimDraw, highlightStyleToUse, curFontsize, time, bulgeScale,
						textColor,
						thoughtShadowColor,
						defaultThoughtBGCol,
						thoughtBGCol,
						Color.FromArgb((byte) (mouseOverBgOpacity*(dimDraw ? HALF_THOUGHT_ALPHA : 1)*thoughtBGStrokeOpacity), thoughtFillCol),
						thoughtHighlightCircleColor,
						 newStringSize,
						offset,
						newRect, angle, unitHeight, kp2, kp, centerX, centerY, thoughtScale, iconWidth,
						13, (Rect.Width > 1), Thought.Kind);
				}

				// The icon goes on layer 12 normally and on 16 when highlighted or dragged, so it
				// stays above the expanded text box.
				var iconLayer = highlightStyleToUse != DisplayStyle.Highlighted && !plex.IsDragging(this)
					? 12
					: 16;
				AddIcon(stage, newStringSize, strOpacity,
                    centerX, centerY, thoughtScale, bulgeScale, curFontsize, iconLayer,
                    dimDraw, IsHovered(plexHoverItem), 
                    // force overlay
                    true
                    );
            }

			// add all the gate/disconnects
			var adjust = highlightStyleToUse == DisplayStyle.Highlighted
				? 16
				: (7 + layerOffset);
			AddGates (highlightStyleToUse, dimDraw, plex, stage, time, bulgeScale, curFontsize, highlightCol, tabFGCol, tabFGCol2, tabBGCol, adjust);

			// A highlighted rep's label is drawn by AddRectangleAndFullText, so this path only
			// covers the other styles.
			if (this.Label != null && highlightStyleToUse != DisplayStyle.Highlighted)
			{
				AddLabel(stage, dimDraw, highlightStyleToUse, newRect, plexHoverItem,
					defaultThoughtBGCol, newRect.Size, angle, iconWidth, 20);
			}

			if (!IsHalfThought && !(parent is WelreLio.Client.Plex.Layouts.VerticalLayout))
			{
				// The counter is reset and the row width computed before any indicator is drawn,
				// because IndicatorsXStart needs the width for right-aligned rows.
				indicatorIconsCount = 0;
				indicatorsAndTagsWidth = CalcIndicatorsAndTagsWidth(stage, highlightStyleToUse, newRect, curFontsize*bulgeScale, IsHovered(plexHoverItem));

				if (Thought.ACType == 1)
				{
					AddIndicatorIcon(IndicatorIconType.Private, stage, newRect, opacityAdjusted, highlightStyleToUse);
				}

				if (Plex.NotesIndicators
					&& Thought.ThoughtIconInfo.HasNotes)
				{
					AddIndicatorIcon(IndicatorIconType.Notes, stage, newRect, opacityAdjusted, highlightStyleToUse);
				}

				if (Plex.EventsIndicators && Thought.ThoughtIconInfo.EventCount > 0)
				{
					AddIndicatorIcon(IndicatorIconType.Event, stage, newRect, opacityAdjusted, highlightStyleToUse);
				}

				if (Thought.Kind != ThoughtKind.Container)
				{
					AddTags(stage, highlightStyleToUse, newRect, angle, curFontsize*bulgeScale, opacityAdjusted, IsHovered(plexHoverItem), dimDraw);
				}

				// Expand and collapse tabs are hidden while a link is being dragged.
				if (!plex.Highlighter.IsDraggingLink)
				{
					AddTab(stage, time, bulgeScale, curFontsize, thoughtHighlightCircleColor, tabFGCol, tabFGCol2, tabBGCol, 17);
				}
			}
			// Refresh the old font size once the animation is complete
			if (time >= 1)
			{
				FontSizeOld = FontSize;
			}
		}
	    #endregion Master animation method AddToStage
	}
}
