/*
 * Draws one entity row, and lays out a header bar that holds a filter check box. The row class
 * keeps a text offset built from whether an icon is present, the indent level, and whether there
 * is a secondary image or a tag entity. Both image setters and OnBoundsChanged recompute that
 * offset. OnDraw then runs a base drawing step, a separator or swatch chosen by entity type, the
 * label with its highlight, the images, and two more base steps, in that order. The bar class
 * builds its check box after the base constructor and counts selected ids against
 * DesktopMainWindow's selection to set the box's visibility and label. Layout picks a size tier by
 * width and places check boxes and labels left to right, collapsing any that overflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x._xx_xx__xxxxx_xxxxxx_x;
using WelreLio._xxxx__x___x__x______xxxx;
using WelreLio.Contracts._x_xxx_xxx__x_xxx__xxxx;
using WelreLio.Data;
using WelreLio.Data._xx_x_x_xxx_xxx__xx_x;
using WelreLio.Data._xx__x_xxxx_x_xx_xx_xx._x__xx_x_xxxx__x__xxx__;
using WelreLio.Infrastructure._xx___x___x_xx_x__x_____;
using WelreLio.Logic.Searching;
using WelreLio.Utils;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _xxx__xx_xx_x__xxxxxx_ : ____xxx_xx_____xxx_xxx_x
    {
        /// <summary>
        /// X position where the label text starts. It is rebuilt by ___xxxx_xx_x_xx___x_xxx, and
        /// DrawImages also uses it to place the secondary image.
        /// </summary>
        private double textOffset;
        private bool extraOption;
        /// <summary>
        /// Each indent level adds 16 to the text offset.
        /// </summary>
        private int indentLevel;
        private Xwt.Drawing.Image secondaryImage;
        private Xwt.Drawing.Image iconImage;
        public Guid _x__xx__x__xxx_xxxxx___ { get; set; }

        /// <summary>
        /// The setter returns early on an unchanged value, so QueueDraw runs only on a real change.
        /// DrawImages also reads this flag to force the icon to draw for the two row kinds that
        /// normally hide it.
        /// </summary>
        public override bool __xxxx_x_____x_x_______
        {
            get => base.__xxxx_x_____x_x_______;
            set
            {
                if (base.__xxxx_x_____x_x_______ == value)
                {
                    return;
                }

                base.__xxxx_x_____x_x_______ = value;
                base.QueueDraw();
            }
        }

        /// <summary>
        /// Setting the secondary image recomputes the offset because a non-null image reserves 12
        /// extra units before the text. The setter does not queue a redraw.
        /// </summary>
        public Image _xxxxx_xxxx_x_x__x_x___x
        {
            get => secondaryImage;
            set
            {
                secondaryImage = value;
                ___xxxx_xx_x_xx___x_xxx();
            }
        }

        /// <summary>
        /// A non-null icon reserves 16 units at the left, so every assignment recomputes the text
        /// offset.
        /// </summary>
        public Image ________xx_x_x_____x_x__
        {
            get => iconImage;
            set
            {
                iconImage = value;
                ___xxxx_xx_x_xx___x_xxx();
            }
        }

        private WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__ state;

        /// <summary>
        /// Maps three state values to icons. Any other state stores the value and leaves the icon
        /// as it was. Each branch returns right after its assignment, so only one icon is ever set
        /// per call.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__ _xxx_xxx__x_xx_xx__x_xx
        {
            get => state;
            set
            {
                state = value;
                if (state ==
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__
                    ._xxx__x____x___x__x)
                {
                    // In this state, tag entities get a different icon from every other entity
                    // type.
                    if (_x___xx__xx___x____x___x.SearchableEntityType ==
                        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.tag)
                    {
                        ________xx_x_x_____x_x__ =
                            ____xxx_xx_____xxx_xxx_x.___xx_xxx_xxxxx_______x;
                        return;
                    }

                    ________xx_x_x_____x_x__ =
                        ____xxx_xx_____xxx_xxx_x.__x_____x_xx_x_x_xxxxxxx;
                    return;
                }

                if (state ==
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__
                    ._x_xx_x_x_xx_x___xxxxx)
                {
                    ________xx_x_x_____x_x__ =
                        ____xxx_xx_____xxx_xxx_x.__xx___xxxx___xx_x__x_x;
                    return;
                }

                if (state ==
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__
                    ._____________xx_xxx__x)
                {
                    ________xx_x_x_____x_x__ =
                        ____xxx_xx_____xxx_xxx_x._xx_x_xx__xxxxxx_x__xx__;
                }
            }
        }

        /// <summary>
        /// The base is built with a final argument of false. The icon is chosen by the first
        /// matching rule: the first kind, then the display mode, then the second kind. Otherwise
        /// the icon stays as the base left it.
        /// </summary>
        public _xxx__xx_xx_x__xxxxxx_(___x_x__xx_x__xxx_x_xx_ kind,
                                       bool flag,
                                       ___x___x_x__x_xx___xx_x displayMode,
                                       WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ISearchableEntity entity,
                                       bool marked,
                                       int indent = 0,
                                       WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.____xx___x__x__xxxxxxx__ dataSource = null,
                                       _x__x______x____xxxx___x._xx__xxxx__x_x_x__xxx__ provider =
                                           null) : base(kind, displayMode,
            entity, dataSource, provider, false)
        {
            // The marked flag is stored on the base before the icon rules run, so the marked image
            // check below reads the same value.
            _x__xxxxx_xxxx__x__xx_x_ = marked;
            if (kind == ___x_x__xx_x__xxx_x_xx_._x_x____xxx_xxxx_xxxx___)
            {
                ________xx_x_x_____x_x__ =
                    ____xxx_xx_____xxx_xxx_x._x_xx_______xx_x_x_xxx_x;
            }
            else if (__xxxxx_xxxx_x_x_xxxx___ == ___x___x_x__x_xx___xx_x.__xxx_xx___xx_x___xx_xx)
            {
                ________xx_x_x_____x_x__ =
                    ____xxx_xx_____xxx_xxx_x._____x_x___xxxxx_xxx_x_;
            }
            else if (kind == ___x_x__xx_x__xxx_x_xx_._x_x__x_x_x____x_x_____)
            {
                ________xx_x_x_____x_x__ =
                    ____xxx_xx_____xxx_xxx_x._x_xx_______xx_x_x_xxx_x;
            }

            // The marked image is applied only when the base flag ___x_x_x__x_xx_xx__x_xx is
            // false.
            if (marked && !___x_x_x__x_xx_xx__x_xx)
            {
                __________x___xx_xxxxxx =
                    ____xxx_xx_____xxx_xxx_x._x_x_xx__xxxx__x__xx____;
            }

            extraOption = flag;
            indentLevel = indent;
            // The icon setter calls above ran while indentLevel was still 0. This final call
            // recomputes the offset with the real indent. Moving the indent assignment after it
            // would leave the text unindented.
            OnBoundsChanged();
        }

        /// <summary>
        /// The offset does not depend on the bounds, but recomputing here keeps it current whenever
        /// the row is resized.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            ___xxxx_xx_x_xx___x_xxx();
        }

        /// <summary>
        /// Example: with an icon, indent 2 and a secondary image, the offset is 16 + 32 + 12 + 4 =
        /// 64. With none of these it is just the 4-unit gap. A tag entity reserves the 12 units
        /// even with no secondary image, leaving room for its swatch.
        /// </summary>
        protected void ___xxxx_xx_x_xx___x_xxx()
        {
            var offset = 0d;
            if (________xx_x_x_____x_x__ != null)
            {
                offset += 16;
            }

            offset += indentLevel * 16;
            if (secondaryImage != null ||
                (_x___xx__xx___x____x___x != null && _x___xx__xx___x____x___x.SearchableEntityType ==
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.tag))
            {
                offset += 12;
            }

            textOffset = offset + 4;
        }

        /// <summary>
        /// The sender is cast to the row base type, so a sender of another type throws
        /// InvalidCastException. Nothing happens when no handler is set.
        /// </summary>
        private void OnActionClicked(object sender, EventArgs e)
        {
            if (_____xxxx__x__x_x____x_x != null)
            {
                _____xxxx__x__x_x____x_x.Invoke((____xxx_xx_____xxx_xxx_x) sender, 1, false);
            }
        }

        /// <summary>
        /// The order is the paint order. The separator and swatch go under the label, and the
        /// images are drawn after the highlight so icons sit on top of it.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            _x______x_x__x_x_xx_x___(ctx);
            if (_x___xx__xx___x____x___x != null)
            {
                if (_x___xx__xx___x____x___x.SearchableEntityType ==
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.site)
                {
                    DrawSeparator(ctx);
                }
                else if (_x___xx__xx___x____x___x.SearchableEntityType ==
                         WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.tag)
                {
                    DrawTagSwatch(ctx);
                }
            }

            DrawLabel(ctx);
            DrawImages(ctx);
            __x___xxxxx__x__xxx___(ctx);
            _____xxx__xxx_xxx_x_xxxx(ctx);
        }

        /// <summary>
        /// Draws a square whose side is the row height minus 14, inset 7 from top and bottom and
        /// shifted 20 right. Example: bounds at X 0 with height 30 give a 16×16 rounded square at
        /// (20, 7).
        /// </summary>
        private void DrawTagSwatch(Context ctx)
        {
            var swatch = base.Bounds;
            swatch.X += 20;
            swatch.Height -= 14;
            swatch.Width = swatch.Height;
            swatch.Y += 7;
            ctx.RoundRectangle(swatch, 2);
            ctx.SetColor(_xx_x__x_x__xx______xxx_);
            ctx.Fill();
        }

        /// <summary>
        /// Draws a thin line at mid-height across the row. When __xxx__x_x_x_xx__x____x_ is set,
        /// the line ends at the left edge of __x_______xx___x__x__ instead of at the row's right
        /// edge.
        /// </summary>
        private void DrawSeparator(Context ctx)
        {
            double left = base.Bounds.Left;
            double right = base.Bounds.Right;
            if (__xxx__x_x_x_xx__x____x_ != null)
            {
                right = __x_______xx___x__x__.Left;
            }

            ctx.MoveTo(left, base.Bounds.Top + base.Bounds.Height / 2);
            ctx.LineTo(right, base.Bounds.Top + base.Bounds.Height / 2);
            ctx.SetLineWidth(0.5);
            ctx.SetColor(____xxx__xxx_xxxxxx____);
            ctx.Stroke();
        }

        /// <summary>
        /// The icon is drawn at x 0 and centred vertically. The secondary image sits 15 units left
        /// of the text offset, so with an offset of 64 it is drawn at x 49.
        /// </summary>
        private void DrawImages(Context ctx)
        {
            double left = 0;
            if (________xx_x_x_____x_x__ != null)
            {
                // The && pair binds tighter than ||, so the icon draws when the kind is neither of
                // the two listed kinds, or when __xxxx_x_____x_x_______ is true.
                if (_x__xxx_x_xx__xxxxx_xx != ___x_x__xx_x__xxx_x_xx_._x_x__x_x_x____x_x_____ &&
                    _x__xxx_x_xx__xxxxx_xx != ___x_x__xx_x__xxx_x_xx_._x_x____xxx_xxxx_xxxx___ || __xxxx_x_____x_x_______)
                {
                    ctx.DrawImage(________xx_x_x_____x_x__, left,
                        (base.Bounds.Height - ________xx_x_x_____x_x__.Height) / 2, 1);
                }
            }

            if (_xxxxx_xxxx_x_x__x_x___x != null)
            {
                ctx.DrawImage(_xxxxx_xxxx_x_x__x_x___x,
                    textOffset - 12 - 3, (base.Bounds.Height - _xxxxx_xxxx_x_x__x_x___x.Height) / 2, 1);
            }
        }

        /// <summary>
        /// The text is measured before the trimming and width are set, so textSize holds the
        /// untrimmed size. The highlight therefore matches the full text even when the drawn text
        /// is cut with an ellipsis.
        /// </summary>
        private void DrawLabel(Context ctx)
        {
            var layout = new TextLayout
            {
                Font = base.Font.WithSize(13)
            };
            layout.Text = _xxx_xx_xx____x___x____x;
            var textSize = layout.GetSize();
            layout.Trimming = TextTrimming.WordElipsis;
            // The available width is the row width minus the text offset minus the right-side
            // reserve _xxx__xxx_xxx__x_x_x_x_.
            layout.Width = base.Bounds.Width - textOffset - _xxx__xxx_xxx__x_x_x_x_;

            var x = textOffset;
            // Centres the text vertically. Example: with a row height of 30 and a text height of
            // 16, y = 15 − 8 = 7.
            var y = base.Bounds.Height * 0.5 - textSize.Height * 0.5;
            if (_x___xx__xx___x____x___x != null)
            {
                // The highlight is the text box widened by 2 on each side and inset by 2 at the
                // top and bottom.
                var highlight = new Rectangle(x, base.Bounds.Y, textSize.Width, base.Bounds.Height);
                highlight.X -= 2;
                highlight.Width += 4;
                highlight.Y += 2;
                highlight.Height -= 4;
                if (_x___xx__xx___x____x___x.SearchableEntityType ==
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.site)
                {
                    ctx.RoundRectangle(highlight, 3);
                    ctx.SetColor(___xx__x_x_xxxx______xxx.WithAlpha(0.5));
                    ctx.Fill();
                }
                else if (_x___xx__xx___x____x___x.SearchableEntityType ==
                         WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.thought)
                {
                    var fillColor = ___xx__x_x_xxxx______xxx.WithAlpha(0.5);
                    ctx.SetColor(fillColor);
                    if (secondaryImage != null)
                    {
                        // Extends the highlight 14 units to the left so it also encloses the
                        // secondary image drawn just before the text.
                        highlight.X -= 14;
                        highlight.Width += 14;
                    }

                    // The `as` cast relies on every entity of this type being that class.
                    var thought = _x___xx__xx___x____x___x as
                        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__;
                    if (thought.Kind ==
                        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._x_x_xxxx____xxx)
                    {
                        // Draws a pill with a corner radius of 60% of its height. FillPreserve
                        // keeps the path so the same shape can be outlined in the text colour at
                        // 75% alpha.
                        ctx.RoundRectangle(highlight, highlight.Height * 0.6);
                        ctx.SetLineWidth(0.5);
                        ctx.FillPreserve();
                        ctx.SetColor(_x____xxxx_xx______x_x_.WithAlpha(0.75));
                        ctx.Stroke();
                    }
                    else if (thought.Kind ==
                             WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__
                             .__x__x_xx__x_xxxxx_x_x)
                    {
                        // Cuts a corner of 30% of the height from the top-left and bottom-right.
                        // For example, a highlight 26 high gets 7.8-unit diagonal cuts.
                        var corner = highlight.Height * 0.3;
                        ctx.MoveTo(highlight.Left, highlight.Top + corner);
                        ctx.LineTo(highlight.Left + corner, highlight.Top);
                        ctx.LineTo(highlight.Right, highlight.Top);
                        ctx.LineTo(highlight.Right, highlight.Bottom - corner);
                        ctx.LineTo(highlight.Right - corner, highlight.Bottom);
                        ctx.LineTo(highlight.Left, highlight.Bottom);
                        ctx.LineTo(highlight.Left, highlight.Top + corner);
                        ctx.ClosePath();
                        ctx.SetLineWidth(0.5);
                        ctx.FillPreserve();
                        ctx.SetColor(_x____xxxx_xx______x_x_.WithAlpha(0.75));
                        ctx.Stroke();
                    }
                    else
                    {
                        // Thought kinds other than the two above get a plain rounded fill with no
                        // outline.
                        ctx.RoundRectangle(highlight, 3);
                        ctx.Fill();
                    }
                }
            }

            ctx.SetColor(_x____xxxx_xx______x_x_);
            // The text is drawn last so it sits over any highlight. The layout is disposed right
            // after use because a new one is built on every draw.
            ctx.DrawTextLayout(layout, x, y);
            layout.Dispose();
        }

        /// <summary>
        /// Equality is by entity Id, so both rows must have a non-null entity.
        /// </summary>
        public bool __x_xx___x_xxxxxxx_xx(_xxx__xx_xx_x__xxxxxx_ other)
        {
            return _x___xx__xx___x____x___x.Id == other._x___xx__xx___x____x___x.Id;
        }
    }

    public class _x_xx____x____xxxx_____x : _xx__xxx_x_xxx_xx_xxxx__
    {
        /// <summary>
        /// Assigned only in InitializeFilterCheckBox, when a row of the matching kind is present.
        /// </summary>
        private CheckBox filterCheckBox;

        public bool _x___x__xxx________x____ => filterCheckBox.State == CheckBoxState.On;

        /// <summary>
        /// Both constructors create the check box after the base constructor, because it reads the
        /// rows the base has stored.
        /// </summary>
        public _x_xx____x____xxxx_____x(IReadOnlyCollection<__x___xx___x__x_xxxxx___> leftRows,
            IReadOnlyCollection<__x___xx___x__x_xxxxx___> rightRows,
            double height) : base(leftRows, rightRows, height)
        {
            InitializeFilterCheckBox();
        }

        public _x_xx____x____xxxx_____x(Guid id,
            _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx source,
            IReadOnlyCollection<__x___xx___x__x_xxxxx___> firstRows,
            IReadOnlyCollection<__x___xx___x__x_xxxxx___> secondRows,
            IReadOnlyCollection<__x___xx___x__x_xxxxx___> thirdRows,
            IReadOnlyCollection<__x___xx___x__x_xxxxx___> fourthRows,
            IReadOnlyCollection<__x___xx___x__x_xxxxx___> fifthRows,
            WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_
                options, double height) : base(id,
            source, firstRows, secondRows, thirdRows,
            fourthRows, fifthRows, options, height)
        {
            InitializeFilterCheckBox();
        }

        private void InitializeFilterCheckBox()
        {
            // With several matching rows, each gets its own box and is added as a child, but the
            // field keeps only the last one.
            foreach (var row in _x__x_x_xx_x_x__xxx__x_x())
            {
                if (row.__x_xxx__x_x_x___xx_x ==
                    ____x_x__x___x___xx__x__._xx_x_x__x________xxx_x_)
                {
                    int count = CountSelected(_x_xx__xx__x_xxx___x_xx_.ActiveUserId);
                    filterCheckBox = new CheckBox
                    {
                        TextColor = GuiColors.TextColor,
                        WidthRequest = WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows
                            ? 132.0
                            : 135.0
                    };
                    filterCheckBox.State = CheckBoxState.Off;
                    filterCheckBox.Toggled +=
                        (sender, e) =>
                        {
                            OnFilterToggled(sender, e);
                        };
                    // The box starts hidden when no matching selected ids exist.
                    filterCheckBox.Visible = count > 0;
                    UpdateCheckBoxLabel();
                    // Registering the box in the row-to-control map is what lets the layout
                    // override find and position it.
                    _x_x_xxx_xxx__xxx__xx_x.Add(row, filterCheckBox);
                    base.AddChild(filterCheckBox);
                }
            }
        }

        private void UpdateCheckBoxLabel()
        {
            int count = CountSelected(_x_xx__xx__x_xxx___x_xx_.ActiveUserId);
            // The label is a localized text looked up by a key that DecodeString decodes at
            // runtime, with the selected count as its single format argument.
            filterCheckBox.Label = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                DecodeString(";\u0010ëàõõÆ\u0087òÅß¬¢ý\u0089\u0089\u0087\u0098¾\u0094ahvtcZN_S7",
                    "]Þ\u0090«>\u0013Þ"),
                new[] { count.ToString(DecodeString("\u000Cy", "²\u0098ê\u000C¥Å")) });
        }

        protected override void __x_xx___x_x_x_xxx___x(out double availableWidth,
            out bool split, out double position)
        {
            // The base fills the available width, the split flag and the starting x position, and
            // this override places its controls from there.
            base.__x_xx___x_x_x_xxx___x(out availableWidth, out split, out position);

            var width = base.Bounds.Width;
            var height = base.Bounds.Height;
            if (width < 100 || height < 1)
            {
                // Not enough space, no need to prepare bounds
                return;
            }

            var maxWidth = availableWidth;
            if (split)
            {
                // A split layout gets only half the width. For example, 600 available becomes 300.
                maxWidth /= 2;
            }

            // Starts at the default tier. If the width is below what the _x__x_x___x_xxxxxxx__x_x
            // rows need, it falls to the smallest tier. If it is only below what the default
            // needs, it takes the middle tier.
            _xx__xxx_x_xxx_xx_xxxx__._xx_xx_xxx_xxxxxxx_x_x__ size =
                _xx__xxx_x_xxx_xx_xxxx__._xx_xx_xxx_xxxxxxx_x_x__.___x_x_x_xxx_x_x_xxxx__x;
            if (maxWidth < _xx_x_xx_x_x_xxxxx____(__x___x__x_xx_x__xx__x_[
                _xx__xxx_x_xxx_xx_xxxx__._xx_xx_xxx_xxxxxxx_x_x__._x__x_x___x_xxxxxxx__x_x]))
            {
                size = _xx__xxx_x_xxx_xx_xxxx__._xx_xx_xxx_xxxxxxx_x_x__._xxxx_x___x_x_xx_xxx_x_;
            }
            else if (maxWidth < _xx_x_xx_x_x_xxxxx____(__x___x__x_xx_x__xx__x_[
                _xx__xxx_x_xxx_xx_xxxx__._xx_xx_xxx_xxxxxxx_x_x__.___x_x_x_xxx_x_x_xxxx__x]))
            {
                size = _xx__xxx_x_xxx_xx_xxxx__._xx_xx_xxx_xxxxxxx_x_x__._x__x_x___x_xxxxxxx__x_x;
            }

            var rows = new List<__x___xx___x__x_xxxxx___>();
            if (__x___x__x_xx_x__xx__x_[size] != null)
            {
                rows.AddRange(__x___x__x_xx_x__xx__x_[size]);
                foreach (var row in rows)
                {
                    // Only rows accepted by the base predicate __x_x_x_xxx_xx__x_x__x_x get
                    // positioned here.
                    if (__x_x_x_xxx_xx__x_x__x_x(row))
                    {

                        if (_x_x_xxx_xxx__xxx__xx_x[row] is CheckBox)
                        {
                            var checkBox = _x_x_xxx_xxx__xxx__xx_x[row] as CheckBox;
                            // Example: at position 100, a 132-wide box with a max of 300 ends at
                            // 232, so it is placed and position moves to 232. A second one would
                            // end at 364, so it collapses to an empty rectangle and position stays
                            // put. Later, narrower controls can still fit.
                            var right = position + checkBox.WidthRequest;
                            if (right < maxWidth)
                            {
                                // Check boxes are 15 high and labels 28 high, each centred
                                // vertically in the bar.
                                double controlHeight = 15;
                                var top = height / 2 - controlHeight / 2;
                                base.SetChildBounds(checkBox,
                                    new Rectangle(position, top, checkBox.WidthRequest, controlHeight));
                                position = right;
                            }
                            else
                            {
                                base.SetChildBounds(checkBox, new Rectangle(0, 0, 0, 0));
                            }
                        }
                        else if (_x_x_xxx_xxx__xxx__xx_x[row] is Label)
                        {
                            var label = _x_x_xxx_xxx__xxx__xx_x[row] as Label;
                            var right = position + label.WidthRequest;
                            if (right < maxWidth)
                            {
                                double controlHeight = 28;
                                var top = height / 2 - controlHeight / 2;
                                base.SetChildBounds(label, new Rectangle(position, top, label.WidthRequest, controlHeight));
                                position = right;
                            }
                            else
                            {
                                base.SetChildBounds(label, new Rectangle(0, 0, 0, 0));
                            }
                        }
                    }
                }
            }

            // Refreshes the box state after layout, but only when the main window exists.
            if (DesktopMainWindow._x_x_xx__xxxxxxxxxxxxx_x != null)
            {
                _xxxx_x____x___xxxxxxx_();
            }
        }

        public void _xxxx_x____x___xxxxxxx_()
        {
            int k = CountSelected(_x_xx__xx__x_xxx___x_xx_.ActiveUserId);
            List<__x___xx___x__x_xxxxx___> moveIndexes = _x__x_x_xx_x_x__xxx__x_x();
            // Recounts on each refresh so the visibility and label follow the current selection.
            filterCheckBox.Visible = k > 0;
            UpdateCheckBoxLabel();
            if (filterCheckBox.Visible == false)
            {
                // A hidden box is forced Off, so _x___x__xxx________x____ cannot stay true while
                // the user cannot see it.
                filterCheckBox.State = CheckBoxState.Off;
            }

            // Only the last row of the __x_xxx__x_____x_x_x____ kind is tied to the same
            // visibility as the check box.
            var lastRow = moveIndexes.LastOrDefault(row =>
                row.__x_xxx__x_x_x___xx_x == ____x_x__x___x___xx__x__
                    .__x_xxx__x_____x_x_x____);
            if (lastRow != null)
            {
                var control = _x_x_xxx_xxx__xxx__xx_x[lastRow];
                (control as ___xx__xxx_x_xx____x_x_).Visible = k > 0;
            }

            ____x__xx__xx_xx__x__x_x();
        }

        /// <summary>
        /// Counts ids for the given group plus the guest ids that appear in the main window's
        /// selection. The guest ids are added only when the group is not the guest itself, which
        /// stops them being counted twice. Example: group ids {a, b}, guest ids {c} and a selection
        /// holding a and c give 2. With no window or no selection the result is 0.
        /// </summary>
        private int CountSelected(Guid groupId)
        {
            var ids = _x_xx__xx__x_xxx___x_xx_.__xx___xxxx__xxx__x_._xx__xxxxxxxx_xxx__x_xx_(groupId);
            int count = 0;
            if (groupId !=
                WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId)
            {
                ids.AddRange(_x_xx__xx__x_xxx___x_xx_.__xx___xxxx__xxx__x_
                    ._xx__xxxxxxxx_xxx__x_xx_(WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx
                        .GuestUserId));
            }

            var selected = DesktopMainWindow._x_x_xx__xxxxxxxxxxxxx_x?.__xxx_xx__xx_xx___xx_x_;
            if (selected != null)
            {
                foreach (var id in ids)
                {
                    if (selected.Any(item =>
                        item.____xxx______x_xx______x == id))
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        private void OnFilterToggled(object sender, EventArgs e)
        {
            // Delegates the whole filter change to the main window. The box state is read back
            // through _x___x__xxx________x____.
            DesktopMainWindow._x_x_xx__xxxxxxxxxxxxx_x._______x__xxx_____x____x();
        }

        /// <summary>
        /// Sums the first four key chars into a 16-bit seed, so the key needs at least four chars.
        /// Each data char is XORed with (seed + 7·i) % 255, because % binds tighter than ^.
        /// Example: with a seed of 100, position 0 uses mask 100, position 1 uses 107, and position
        /// 40 uses 380 % 255 = 125.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
