/*
 * Holds one displayed node for a thought: its links to parent, child and jump nodes, its current
 * and previous bounds, its scale, label, caption, colours and display flags. The constructors
 * attach the thought, view and link and seed bounds and scale. Update refreshes the thought,
 * display name and link count from the owning view. Several calls work in pairs over the same
 * fields: SavePreviousState, TransitionFrom and ArriveFrom fill PreviousBounds and the previous
 * texts, while Bounds, SetBounds, Offset and LeaveToward set the current side. A caller therefore
 * has to set both sides before code reads them together.
 */
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__;
using WelreLio._x_xxx__xx_xxx___;
namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____;
public partial class _x_x___x__xxxx____xxxx
{
	public List<_x_x___x__xxxx____xxxx> ParentNodes;
	public List<_x_x___x__xxxx____xxxx> ChildNodes;
	public List<_x_x___x__xxxx____xxxx> JumpNodes;
	public bool IsVisited;
	public bool IsPlaced;
	/// <summary>
	/// Layout bookkeeping kept per node; the layout code that reads these is not in this class.
	/// </summary>
	private int layoutIndex;
	private float layoutAngle;
	/// <summary>
	/// Set only through the View property, so viewContext always matches view.
	/// </summary>
	private __x__x_xxx__xx_xx_xxxxx view;
	private _xxx_xx_x__xxxx_xxx_xx viewContext;
	protected RectangleF baseBounds;
	protected float labelHeight;
	protected float scale;
	/// <summary>
	/// Scale of the node this one replaced, copied in TransitionFrom so old and new sizes can be
	/// related.
	/// </summary>
	private float previousScale;
	protected float labelWidth;
	private float previousLabelWidth;
	public override string ToString()
	{
		// Both the thought and its name must be present before the name is used; otherwise the
		// fallback string is returned.
		if ((object)Thought != null && Thought.Name != null)
		{
			return Decrypt("x[U4/'\"\u000F\u0001\u001B^YÎæãð¼\u009E\u008A", ".\u0089zùl\u0097üòfs\u0003He") + Thought.Name;
		}
		return Decrypt("", "");
	}
	public List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> LinkedThoughts
	{
		get;
		set;
	}
	private string styleKey;
	private string previousLabel;
	private string previousCaption;
	private string label;
	private string caption;
	private ___x_xxxx____xx_xxx___x blendColor;
	public string DisplayName
	{
		get;
		private set;
	}
	public int LinkCount
	{
		get;
		private set;
	}
	private _xxx____xx_xx________xx_ layoutState;
	private int[] colorIndices;
	private bool wasCollapsed;
	/// <summary>
	/// Each character is XORed with (seed + i*7) % 255, where seed is the sum of the key's first
	/// four characters, so the same call with the same key reverses itself. The key must have at
	/// least four characters.
	/// </summary>
	private static string Decrypt(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
	public __x__x_xxx__xx_xx_xxxxx View
	{
		get
		{
			return view;
		}

		private set
		{
			view = value;
			// Caches the view's context alongside it, or null when the view is cleared, so the two
			// never go out of step.
			viewContext = view == null ? null : view._xx__xx_xxx_xxx___x__;
		}
	}
	public _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ Link
	{
		get;
		private set;
	}
	public _xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ Thought
	{
		get;
		private set;
	}
	private void SetThought(_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought, __x__x_xxx__xx_xx_xxxxx ownerView)
	{
		// The ownerView argument is not read here; only the thought is transformed and stored.
		Thought = thought.__xxx_xxxx___x_xxxxxx_x();
	}
	public void Update(_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought, __x__x_xxx__xx_xx_xxxxx ownerView, bool inView, float newScale = -1f)
	{
		// A different Id means the node now shows another thought, so every cached label and
		// caption is cleared to be rebuilt rather than carried over.
		if (((_xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)Thought).Id != ((_xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)thought).Id)
		{
			SetThought(thought, ownerView);
			DisplayName = null;
			caption = null;
			previousCaption = null;
			previousLabel = null;
			label = null;
		}
		if (ownerView != null)
		{
			// Prefers the name the view holds for this Id and falls back to the thought's own
			// value when the view returns null.
			DisplayName = ownerView._xxx___x__xx_xx_xxx_xxx_(((_xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)thought).Id) ?? Thought._xxx___x_x___x__x_xxxx_x;
			LinkCount = ownerView._xx_xx_x_x_x__x__x_xx_x_(((_xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)Thought).Id);
		}
		IsInView = inView;
		// The default of -1 means "keep the current scale"; zero and negative values are ignored
		// in the same way.
		if (newScale > 0f)
		{
			scale = newScale;
		}
	}
	public void Transpose()
	{
		// Swaps the coordinates of the top-left corner (X takes Top, Y takes Left) and keeps the
		// size, then makes base and previous bounds match so no stale position remains.
		Bounds = new RectangleF(new PointF(Bounds.Top, Bounds.Left), Bounds.Size);
		baseBounds = Bounds;
		PreviousBounds = new RectangleF?(Bounds);
		// -1.5707964 is -π/2.
		__x___x__x___xx__xx_x_xx = -1.5707964f;
	}
	public float Opacity
	{
		get;
		private set;
	}
	public RectangleF Bounds
	{
		get;
		protected set;
	}
	public RectangleF? PreviousBounds
	{
		get;
		protected set;
	}
	public bool IsSelected
	{
		get;
		set;
	}
	public _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ DisplayState
	{
		get;
		protected set;
	}
	private float pulse;
	private bool isDirty;
	public PointF Center
	{
		get;
		protected set;
	}
	public RectangleF LabelBounds
	{
		get;
		private set;
	}
	private _x__xxx_x_x_xx_xx_x_xxxx shapeData;
	public RectangleF IconBounds
	{
		get;
		private set;
	}
	public RectangleF HitBounds
	{
		get;
		private set;
	}
	public bool IsInView
	{
		get;
		private set;
	}
	public bool IsGhost
	{
		get;
		private set;
	}
	public bool IsCollapsed
	{
		get;
		private set;
	}
	public bool IsDimmed
	{
		get;
		private set;
	}
	private ___x_xxxx____xx_xxx___x[] gradientColors;
	public bool IsPrimary
	{
		get;
		private set;
	}
	public bool IsExpanded
	{
		get;
		private set;
	}
	public bool IsDragged
	{
		get;
		set;
	}
	public bool IsHovered
	{
		get;
		set;
	}
	public bool IsPinned
	{
		get;
		set;
	}
	private bool IsSameThought(_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ other)
	{
		// A null argument gives false; otherwise thoughts are matched by Id, not by reference.
		return (object)other != null && ((_xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)other).Id == ((_xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)Thought).Id;
	}
	public void SetExpanded(bool expanded)
	{
		IsExpanded = expanded;
	}
	public void MarkWasCollapsed()
	{
		wasCollapsed = true;
	}
	public void SavePreviousState()
	{
		// Snapshots the current state into the previous fields before the caller changes Bounds,
		// label or collapse state.
		PreviousBounds = new RectangleF?(Bounds);
		previousLabel = label;
		previousCaption = caption;
		wasCollapsed = IsCollapsed;
	}
	public void CompleteLeave()
	{
		// HasLeft is set only after LeaveToward has marked the node as leaving.
		if (IsLeaving)
		{
			HasLeft = true;
		}
	}
	public void LeaveToward(RectangleF target)
	{
		IsLeaving = true;
		// Shrinks the node to a 1×1 rectangle whose top-left corner sits at the target's centre.
		// For example, a target of (0,0,100,50) gives (50,25,1,1).
		Bounds = new RectangleF((target.Left + target.Right) / 2f, (target.Top + target.Bottom) / 2f, 1f, 1f);
	}
	public void ArriveFrom(RectangleF source)
	{
		IsArriving = true;
		// Same 1×1 rule as LeaveToward, but applied to the starting bounds, so Bounds keeps the
		// node's real destination.
		PreviousBounds = new RectangleF?(new RectangleF((source.Left + source.Right) / 2f, (source.Top + source.Bottom) / 2f, 1f, 1f));
	}
	public void Offset(float dx, float dy)
	{
		// Moves only Bounds; baseBounds keeps its value, unlike SetBounds.
		Bounds = new RectangleF(Bounds.Left + dx, Bounds.Top + dy, Bounds.Width, Bounds.Height);
	}
	public void CopyLayoutFrom(_x_x___x__xxxx____xxxx other)
	{
		// Copies geometry, flags and the link, but not the thought, texts or colours.
		Bounds = other.Bounds;
		baseBounds = other.baseBounds;
		IsGhost = other.IsGhost;
		IsExpanded = other.IsExpanded;
		IsCollapsed = other.IsCollapsed;
		IsDragged = other.IsDragged;
		IsHovered = other.IsHovered;
		Link = other.Link;
	}
	public void SetBounds(RectangleF bounds)
	{
		Bounds = bounds;
		baseBounds = bounds;
	}
	private ___x_xxxx____xx_xxx___x fillColor;
	private ___x_xxxx____xx_xxx___x borderColor;
	private ___x_xxxx____xx_xxx___x textColor;
	private __xx____x_xxx_x_xxxxxxxx.__x_xxx____x_xx_xx__xx_x textLayout;
	private RectangleF lastDrawnBounds;
	private ___x_xxxx____xx_xxx___x shadowColor;
	private bool needsRefresh;
	private const int PhaseIdle = 0;
	private const int PhaseActive = 1;
	private const int PhaseDone = 2;
	private const float AlmostOne = 0.99999f;
	private const float FadeFactor = 0.7f;
	private const float ZeroOffset = 0f;
	private const float ShrinkFactor = 0.9f;
	/// <summary>
	/// Same value as DimmedAlphaValue; one is a byte, the other a float.
	/// </summary>
	public const byte DimmedAlpha = 140;
	private const float HalfFactor = 0.5f;
	private const float GrowFactor = 1.19f;
	private const float HighlightFactor = 0.95f;
	private const float DimmedAlphaValue = 140f;
	private const float OpaqueAlpha = 255f;
	private const float TextScaleFactor = 0.8f;
	private const float CornerRadius = 8f;
	private const float LabelOffsetFactor = 0.55f;
	private const float SecondaryFadeFactor = 0.7f;
	public const float MinimumScale = 0.25f;
	public bool IsLeaving {
		get;
		private set;
	}
	public bool IsArriving {
		get;
		private set;
	}
	public bool HasLeft {
		get;
		private set;
	}
	public void TransitionFrom(_x_x___x__xxxx____xxxx previous)
	{
		// When both nodes are of this subtype, the start is a 1×1 box centred on the old centre
		// instead of the old full bounds.
		if (previous is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx && this is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx)
		{
			PreviousBounds = new RectangleF?(new RectangleF(new PointF(previous.Center.X - 0.5f, previous.Center.Y - 0.5f), new SizeF(1f, 1f)));
		}else
		{
			PreviousBounds = new RectangleF?(previous.Bounds);
		}
		previousLabel = previous.label;
		previousCaption = previous.caption;
		previousLabelWidth = previous.labelWidth;
		wasCollapsed = previous.IsCollapsed;
		IsDimmed = previous.IsDimmed;
		previousScale = previous.scale;
		if (previous.colorIndices != null)
		{
			colorIndices = previous.colorIndices;
		}
		LinkedThoughts = previous.LinkedThoughts;
		previousDisplayName = previous.DisplayName;
		// For the two excluded view types, the start bounds chosen above stay as they are.
		if (!((object)View is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______) && !((object)View is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__xx_x_x_x_x_xxxx__x_xx_))
		{
			// A renamed or collapse-toggled node gets start bounds of its own new size rescaled to
			// the old scale.
			if (DisplayName != Thought.Name || wasCollapsed != IsCollapsed)
			{
				previousCaption = _xxxxxx_xxxx_x_x___x__;
				// Example: previous.scale 2 and scale 1 give ratio 2, so 100×40 bounds become
				// 200×80, placed 100 left and 40 above the point the helper returns for the old
				// previous bounds.
				float ratio = previous.scale / scale;
				float width = Bounds.Size.Width * ratio;
				float height = Bounds.Size.Height * ratio;
				PreviousBounds = new RectangleF?(new RectangleF(_x__x_xxxxx__xxx_xx.__x_____x_x_xx_xx__x__xx.___x_xxx____xx__xx__xxx(PreviousBounds.Value).X - width / 2f, _x__x_xxxxx__xxx_xx.__x_____x_x_xx_xx__x__xx.___x_xxx____xx__xx__xxx(PreviousBounds.Value).Y - height / 2f, width, height));
				// The previous label width follows the rescaled box rather than the old node's
				// label width.
				previousLabelWidth = PreviousBounds.Value.Width;
			}
		}
		// The blend colour restarts at its default, while the text, fill and border colours carry
		// over from the old node.
		blendColor = default(___x_xxxx____xx_xxx___x);
		textColor = previous.textColor;
		fillColor = previous.fillColor;
		borderColor = previous.borderColor;
	}
	public void ResetDisplayName()
	{
		DisplayName = _x_x__x__xxx_x______xx_x;
		LinkCount = 0;
		label = _x_x__x__xxx_x______xx_x;
	}
	public float ZoomFactor = 1f;
	private SizeF labelSize = new SizeF(0f, 0f);
	private SizeF previousLabelSize = new SizeF(0f, 0f);
	private string previousDisplayName = "";
	/// <summary>
	/// Starts with empty bounds at the origin. The label and previous label both take DisplayName
	/// as it stands after SetThought.
	/// </summary>
	public _x_x___x__xxxx____xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ link, ___x_xx_x_x_x___x_____xx.__x____xxxx___xxx_x_x___ kind, __x__x_xxx__xx_xx_xxxxx ownerView, string key, float initialScale, bool primary = false, bool collapsed = false, bool dimmed = false, bool ghost = false)
	{
		View = ownerView;
		IsCollapsed = collapsed;
		IsPrimary = primary;
		IsGhost = ghost;
		IsDimmed = dimmed;
		LinkedThoughts = new List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>();
		DisplayState = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
		_xx___x__x_x____xx_x_xxx = kind;
		SetThought(thought, ownerView);
		Opacity = 1f;
		Link = link;
		styleKey = key;
		// Old and current scale start equal, so no size change shows until TransitionFrom or
		// Update changes one of them.
		scale = previousScale = initialScale;
		Bounds = new RectangleF(0f, 0f, 0f, 0f);
		label = previousLabel = DisplayName;
	}
	/// <summary>
	/// Takes explicit bounds and label size. Base bounds match the given bounds, and there are no
	/// previous bounds, so nothing carries over from another node.
	/// </summary>
	public _x_x___x__xxxx____xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ link, ___x_xx_x_x_x___x_____xx.__x____xxxx___xxx_x_x___ kind, string text, RectangleF bounds, float initialScale, string key, float width, float height, __x__x_xxx__xx_xx_xxxxx ownerView, bool primary = false, bool collapsed = false, bool dimmed = false, bool ghost = false)
	{
		View = ownerView;
		IsCollapsed = collapsed;
		IsPrimary = primary;
		IsGhost = ghost;
		IsDimmed = dimmed;
		LinkedThoughts = new List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>();
		DisplayState = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
		_xx___x__x_x____xx_x_xxx = kind;
		SetThought(thought, ownerView);
		Link = link;
		Opacity = 1f;
		Bounds = bounds;
		baseBounds = bounds;
		PreviousBounds = default(RectangleF?);
		labelWidth = width;
		labelHeight = height;
		label = text;
		previousLabel = text;
		previousCaption = DisplayName;
		scale = initialScale;
		previousScale = initialScale;
		styleKey = key;
	}
}
