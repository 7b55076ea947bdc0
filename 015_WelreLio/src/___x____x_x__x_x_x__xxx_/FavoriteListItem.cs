/*
 * Draws one list row: an optional leading icon, an indent, an optional secondary icon or colour
 * swatch, and a text label whose background shape depends on the entity's type. The label's x
 * position is kept in textOffset. UpdateTextOffset recomputes it whenever either icon or the
 * bounds change. DrawLabel and DrawIcons both read that value, so each drawing step relies on it
 * being current. The constructor and EntryState only choose which image goes into PrimaryIcon, and
 * OnDraw paints all layers in a fixed back-to-front order.
 */
using System;
using _xx_xx_x__xx______x____x;
using _xx_xx_x__xx______x____x._x__x_x__x__xx_x_x___x;
using _xx_xx_x__xx______x____x._xx__x__x___x_xxx__x__;
using _xx_xx_x__xx______x____x._xx__x__x___x_xxx__x__._x_xx_x__xxx____xxxxx_;
using WelreLio;
using WelreLio.___x____x_x__x_x_x__xxx_;
using WelreLio.___x____x_x__x_x_x__xxx_._xx_x__x__x_x__x__x____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxxx__xx____x_____;
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
	public class FavoriteListItem : __x_x_xx__x_____xxxxx_x {
		/// <summary>
		/// Left x of the label in row coordinates; it also places the secondary icon, which is
		/// drawn 15 px before it.
		/// </summary>
		private double textOffset;
		private bool displayFlag;
		private int indentLevel;
		private Xwt.Drawing.Image secondaryIcon;
		private Xwt.Drawing.Image primaryIcon;
		private __xx___x_x_x__x__xx__x_x entryState;
		public Guid ItemId {
			get;
			set;
		}
		public override bool Selected {
			get {
				return base.Selected;
			}
			set {
				// An unchanged value returns early, so selecting an already selected row queues no
				// redraw.
				if (base.Selected == value)
					return;
				base.Selected = value;
				base.QueueDraw();
			}
		}
		public Xwt.Drawing.Image SecondaryIcon {
			get {
				return secondaryIcon;
			}
			set {
				// Changing an icon changes the space reserved before the label, so the offset is
				// recomputed; no redraw is queued here.
				secondaryIcon = value;
				UpdateTextOffset();
			}
		}
		public Xwt.Drawing.Image PrimaryIcon {
			get {
				return primaryIcon;
			}
			set {
				primaryIcon = value;
				UpdateTextOffset();
			}
		}
		public __xx___x_x_x__x__xx__x_x EntryState {
			get {
				return entryState;
			}
			set {
				entryState = value;
				// Only three states map to an icon, and any other value leaves PrimaryIcon as it
				// was; the first state picks between two images by the entity's type.
				if (entryState == __xx___x_x_x__x__xx__x_x._xxxxx_x_x_xx__x_xx_x_)
					if (_xx_____xxxx_x_x_x_xx_x.SearchableEntityType == _xxx_xx_x_xxxx__x_x_x.__xxxx_x___xx___xxx_x_)
						PrimaryIcon = __x_x_xx__x_____xxxxx_x._xx_x_x_xxxx__xx____x__;
					else
						PrimaryIcon = __x_x_xx__x_____xxxxx_x._xxx____x_x_x__x_xx_xx;
				else if (entryState == __xx___x_x_x__x__xx__x_x.__xx__x_x___xxxx_x_x_x_xx)
					PrimaryIcon = __x_x_xx__x_____xxxxx_x.__x_xxx_xxxx___x_x____x_;
				else if (entryState == __xx___x_x_x__x__xx__x_x.__xx_x_x__x_xxx__xx__x_xx)
					PrimaryIcon = __x_x_xx__x_____xxxxx_x._x___xxx_x_x_x_xxx____x_;
			}
		}

		public FavoriteListItem(__xx_xxx__x_xx__x__xxx mode, bool flag, __xx_x___x__x__x_xx_x style, ISearchableEntity entity, bool showPinIcon, int indent = 0, ___x__xxx___x_x___x__x_x._xxxxxxx_x__xxxx___xx parent = null, _xx_xxx__x___x_xx_x___x._xxx__xxx_xxx____x__xxx_ context = null) : base(mode, style, entity, parent, context, false) {
			__xxx_x___xx______xxxx = showPinIcon;
			// Mode is checked first, then the style field; if neither matches, PrimaryIcon stays
			// null and no 16 px icon slot is reserved.
			if (mode == __xx_xxx__x_xx__x__xxx.___x_x_xx_xxxxx_xx_xxx_x)
				PrimaryIcon = __x_x_xx__x_____xxxxx_x._x_xxxxxx_xx__xxxx__xx_x;
			else if (___xxxxx_xx_xxx_x_xxxx__ == __xx_x___x__x__x_xx_x.___xx_x__x_______xxx____)
				PrimaryIcon = __x_x_xx__x_____xxxxx_x.__xx_xx_x_xx___x__x__x_x;
			else if (mode == __xx_xxx__x_xx__x__xxx.__xx_xxxx_x_____xx__xxx_)
				PrimaryIcon = __x_x_xx__x_____xxxxx_x._x_xxxxxx_xx__xxxx__xx_x;
			if (showPinIcon && !__xxxx_x__x___x_xx__xx__)
				_xx_x__x_x__x_xxx____ = __x_x_xx__x_____xxxxx_x.__x____xx_xxx__x____x__x;
			displayFlag = flag;
			indentLevel = indent;
			// UpdateTextOffset already ran inside the PrimaryIcon setter, but before indentLevel
			// was assigned; this final call recomputes the offset with the real indent.
			OnBoundsChanged();
		}

		protected override void OnBoundsChanged() {
			base.OnBoundsChanged();
			UpdateTextOffset();
		}

		/// <summary>
		/// Adds 16 px for a primary icon, 16 px per indent level, 12 px when a secondary icon
		/// exists or the entity is of the swatch-drawing type, then a 4 px gap. Example: an icon,
		/// indent 2 and a secondary icon give 16 + 32 + 12 + 4 = 64, while a bare row at indent 0
		/// gives 4.
		/// </summary>
		protected void UpdateTextOffset() {
			var offset = 0.0d;
			if (PrimaryIcon != null)
				offset += 16;
			offset += indentLevel * 16;
			if (secondaryIcon != null || (_xx_____xxxx_x_x_x_xx_x != null && _xx_____xxxx_x_x_x_xx_x.SearchableEntityType == _xxx_xx_x_xxxx__x_x_x.__xxxx_x___xx___xxx_x_))
				offset += 12;
			textOffset = offset + 4;
		}

		private void OnItemActivated(object sender, EventArgs e) {
			// The handler is raised only when one is attached, with the sender cast to the base
			// row type and fixed arguments 1 and false.
			if (_xx_x_xxxx_x__x______xx_ != null)
				_xx_x_xxxx_x__x______xx_((__x_x_xx__x_____xxxxx_x) sender, 1, false);
		}

		/// <summary>
		/// Layers are painted back to front: the first helper call, then a separator or colour
		/// swatch for two entity types, then the label, the icons and two final helper calls, so
		/// later steps cover earlier ones.
		/// </summary>
		protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect) {
			_x_x__xx_____xxx_x___x(context);
			if (_xx_____xxxx_x_x_x_xx_x != null)
				if (_xx_____xxxx_x_x_x_xx_x.SearchableEntityType == _xxx_xx_x_xxxx__x_x_x.__xxx_x___xx___xxx_x_)
					DrawSeparatorLine(context);
				else if (_xx_____xxxx_x_x_x_xx_x.SearchableEntityType == _xxx_xx_x_xxxx__x_x_x.__xxxx_x___xx___xxx_x_)
					DrawColorSwatch(context);
			DrawLabel(context);
			DrawIcons(context);
			__x__xxxxx_xxxx__xxxx_x_(context);
			_x_x__xxx_x_xx_x__xxxxxx(context);
		}

		/// <summary>
		/// The square is sized from the row height, with 7 px margins top and bottom, 20 px in from
		/// the left edge. Example: a 30 px row gives a 16 x 16 square at Y + 7 with corner radius
		/// 2.
		/// </summary>
		private void DrawColorSwatch(Xwt.Drawing.Context context) {
			var swatchBounds = base.Bounds;
			swatchBounds.X += 20;
			swatchBounds.Height -= 14;
			swatchBounds.Width = swatchBounds.Height;
			swatchBounds.Y += 7;
			context.RoundRectangle(swatchBounds, 2);
			context.SetColor(__x_x___xx_xx_x__xx__x__);
			context.Fill();
		}

		private void DrawSeparatorLine(Xwt.Drawing.Context context) {
			var left = base.Bounds.Left;
			var right = base.Bounds.Right;
			// The line ends at the Left of another rectangle when the checked field is set;
			// otherwise it spans the full row width at half the row height.
			if (__x_xx____x_x__xx__x != null)
				right = __x_xxx_xx__x_xx_xxxx__.Left;
			context.MoveTo(left, base.Bounds.Top + base.Bounds.Height / 2);
			context.LineTo(right, base.Bounds.Top + base.Bounds.Height / 2);
			context.SetLineWidth(0.5);
			context.SetColor(_xx_xxxxx__xxxxxxx__xxx);
			context.Stroke();
		}

		private void DrawIcons(Xwt.Drawing.Context context) {
			var left = 0.0d;
			if (PrimaryIcon != null) {
				// Under the two listed modes the primary icon is drawn only while the row is
				// selected; in every other mode it is always drawn, at x 0 and centred vertically.
				if (_x_____xx_x_xxx___xx__x_ != __xx_xxx__x_xx__x__xxx.__xx_xxxx_x_____xx__xxx_ && _x_____xx_x_xxx___xx__x_ != __xx_xxx__x_xx__x__xxx.___x_x_xx_xxxxx_xx_xxx_x || Selected)
					context.DrawImage(PrimaryIcon, left, (base.Bounds.Height - PrimaryIcon.Height) / 2, 1);
			}
			// Drawn 15 px left of textOffset, that is, inside the 12 px slot UpdateTextOffset
			// reserved plus 3 px more, so it sits just before the label.
			if (SecondaryIcon != null)
				context.DrawImage(SecondaryIcon, textOffset - 12 - 3, (base.Bounds.Height - SecondaryIcon.Height) / 2, 1);
		}

		private void DrawLabel(Xwt.Drawing.Context context) {
			var layout = new Xwt.Drawing.TextLayout() {Font = base.Font.WithSize(13), Text = _xx__x_x_x__xxx_x_x__x__};
			// Size is measured before trimming and width are set, so textSize is the full
			// untrimmed text; the background box below uses that natural width even when the drawn
			// text ends in an ellipsis.
			var textSize = layout.GetSize();
			layout.Trimming = Xwt.Drawing.TextTrimming.WordElipsis;
			// The visible text width is the row width minus the label offset and a right-hand
			// margin field.
			layout.Width = base.Bounds.Width - textOffset - __xx____xxx__xx_x__x___x;
			var textX = textOffset;
			var textY = base.Bounds.Height * 0.5 - textSize.Height * 0.5;
			if (_xx_____xxxx_x_x_x_xx_x != null) {
				// The box follows the measured text, widened 2 px on each side and inset 2 px top
				// and bottom. Example: 80 px of text at offset 36 in a 30 px row gives x 34, width
				// 84 and height 26.
				var backgroundBounds = new Xwt.Rectangle(textX, base.Bounds.Y, textSize.Width, base.Bounds.Height);
				backgroundBounds.X -= 2;
				backgroundBounds.Width += 4;
				backgroundBounds.Y += 2;
				backgroundBounds.Height -= 4;
				if (_xx_____xxxx_x_x_x_xx_x.SearchableEntityType == _xxx_xx_x_xxxx__x_x_x.__xxx_x___xx___xxx_x_) {
					context.RoundRectangle(backgroundBounds, 3);
					context.SetColor(_x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(__x_xxx_x__x_x_xxxx__xxx, 0.5));
					context.Fill();
				} else if (_xx_____xxxx_x_x_x_xx_x.SearchableEntityType == _xxx_xx_x_xxxx__x_x_x.Tag) {
					var backgroundColor = _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(__x_xxx_x__x_x_xxxx__xxx, 0.5);
					context.SetColor(backgroundColor);
					// With a secondary icon, the tag shape is extended 14 px to the left to
					// enclose it.
					if (secondaryIcon != null) {
						backgroundBounds.X -= 14;
						backgroundBounds.Width += 14;
					}
					var tagEntity = _xx_____xxxx_x_x_x_xx_x as __xx_xxxxxxxxx_xxxx_xxxx;
					if (tagEntity.Kind == _xxx_xxxxxx_x__xx_x_x_x.Rounded) {
						// A radius of 0.6 of the height rounds the ends fully; FillPreserve keeps
						// the path so the same outline can then be stroked in the text colour at
						// 0.75 alpha.
						context.RoundRectangle(backgroundBounds, backgroundBounds.Height * 0.6);
						context.SetLineWidth(0.5);
						context.FillPreserve();
						context.SetColor(_x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_xx____x__x_x_x_xx_x_x__, 0.75));
						context.Stroke();
					} else if (tagEntity.Kind == _xxx_xxxxxx_x__xx_x_x_x.Cut) {
						// Cuts the top-left and bottom-right corners diagonally by 30% of the
						// height. Example: a 26 px high box gets 7.8 px cuts.
						var cornerSize = backgroundBounds.Height * 0.3;
						context.MoveTo(backgroundBounds.Left, backgroundBounds.Top + cornerSize);
						context.LineTo(backgroundBounds.Left + cornerSize, backgroundBounds.Top);
						context.LineTo(backgroundBounds.Right, backgroundBounds.Top);
						context.LineTo(backgroundBounds.Right, backgroundBounds.Bottom - cornerSize);
						context.LineTo(backgroundBounds.Right - cornerSize, backgroundBounds.Bottom);
						context.LineTo(backgroundBounds.Left, backgroundBounds.Bottom);
						context.LineTo(backgroundBounds.Left, backgroundBounds.Top + cornerSize);
						context.ClosePath();
						context.SetLineWidth(0.5);
						context.FillPreserve();
						context.SetColor(_x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_xx____x__x_x_x_xx_x_x__, 0.75));
						context.Stroke();
					} else {
						context.RoundRectangle(backgroundBounds, 3);
						context.Fill();
					}
				}
			}
			context.SetColor(_xx____x__x_x_x_xx_x_x__);
			context.DrawTextLayout(layout, textX, textY);
			// A new layout is built on every call, so it is disposed after drawing.
			layout.Dispose();
		}

		/// <summary>
		/// Two rows match when their entities share the same Id, regardless of the rows' own
		/// ItemId.
		/// </summary>
		public bool RefersToSameEntity(FavoriteListItem other) {
			return _xx_____xxxx_x_x_x_xx_x.Id == other._xx_____xxxx_x_x_x_xx_x.Id;
		}
	}
}
