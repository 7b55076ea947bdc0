/*
 * Draws one row of a searchable-entity list in an Xwt canvas: an optional icon at the far left, an
 * optional badge, a label on a background shape chosen by the entity's type and kind, and for two
 * entity types a colour swatch or a horizontal connector line. The icon, badge, indent and entity
 * type together set `textLeft`, the x offset where the label starts. That offset is recomputed
 * whenever bounds or either image change, and the drawing methods read it. Setting the row's state
 * or constructing the row picks the icon from static images on the base type.
 * `__xxxxxx__x__x__xxx____x` compares two rows by the ids of their entities.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.core.GeneralSearch;
using WelreLio._x___x_x__xx_x_x__xx_x___x_xx_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___._x___x_xx_x____xx_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x__x_xx_xxx__x_xx___;
using WelreLio._xxx__xxxxxx___xx____xx;
using WelreLio._xxx__xxxxxxxxxx__xx_____x;
using WelreLio._x___x__x_xx_xxxx_x_x_x;
using static WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x__x_xx_xxx__x_xx___._xxx_x_x___x_x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class _xxxxx____x_x_x_x_x_x__x : __xx__xxxxxx_x_xx_xxx_x
    {
        /// <summary>
        /// X offset where the label starts, set only by `___x___xxx_x_x_xxx__x__x`. `DrawLabel`
        /// uses it for the text, and `DrawImages` uses it to place the badge.
        /// </summary>
        private double textLeft;
        private bool optionFlag;
        /// <summary>
        /// Each level shifts the label 16 px to the right.
        /// </summary>
        private int indentLevel;
        private Image badgeImage;
        private Image iconImage;
        private __x__xx_xxxxx__xx_x_x__x entryState;

        public Guid _x____xxxx_xx____xxxxx { get; set; }
        public override bool _garvabex_xx____
        {
            get
            {
                return base._garvabex_xx____;
            }
            set
            {
                // An unchanged value returns early, so no repaint is queued. `DrawImages` reads
                // this flag to decide whether the icon is drawn.
                if (base._garvabex_xx____ == value) return;
                base._garvabex_xx____ = value;
                QueueDraw();
            }
        }

        public Image ______x_xxx__x_xx___x_xx
        {
            get { return badgeImage; }
            set
            {
                badgeImage = value;
                // The layout is recomputed because a badge reserves 12 extra pixels before the
                // label.
                ___x___xxx_x_x_xxx__x__x();
            }
        }
        public Image ___xxx_xxxxxxxxxx_x_x__x
        {
            get { return iconImage; }
            set
            {
                iconImage = value;
                // The layout is recomputed because an icon reserves 16 pixels at the left.
                ___x___xxx_x_x_xxx__x__x();
            }
        }
        public __x__xx_xxxxx__xx_x_x__x __x__x__x_xxxx_x_xxxxx__
        {
            get
            {
                return entryState;
            }
            set

            { 
                // The state chooses the icon by assigning through the icon property, which also
                // recomputes the layout. States not tested below leave the current icon in place.
                entryState = value;
                if (entryState == __x__xx_xxxxx__xx_x_x__x._xxx_x_xx_x_x_____xx
                    || entryState == __x__xx_xxxxx__xx_x_x__x._x__xxx_xxx___xx_x__)
                {
                    // Either entity being of the swatch type selects a different icon for these
                    // two states.
                    if ((___x_xxx_xx_x_xx___xxxx != null && ___x_xxx_xx_x_xx___xxxx.SearchableEntityType == ____x__x_x__x___x_x_xx_x._x_x_xxx__xx_xx_xxxxx___ ||
                        _x_x__x_x___xx__x_x_xx_x != null && _x_x__x_x___xx__x_x_xx_x.SearchableEntityType == ____x__x_x__x___x_x_xx_x._x_x_xxx__xx_xx_xxxxx___))
                    {
                        ___xxx_xxxxxxxxxx_x_x__x = __xx__xxxxxx_x_xx_xxx_x._x__x_x_xx__x____xx____x;
                    }
                    else
                    {
                        ___xxx_xxxxxxxxxx_x_x__x = __xx__xxxxxx_x_xx_xxx_x._xxxxxx__xxx_xx__xxxxxxx;
                    }
                }
                else if (entryState == __x__xx_xxxxx__xx_x_x__x._x____xxx_x__xx_x_x_xx)
                {
                    ___xxx_xxxxxxxxxx_x_x__x = __xx__xxxxxx_x_xx_xxx_x.___x_x_xx__x__xxxx_xxxxx;
                }
                else if (entryState == __x__xx_xxxxx__xx_x_x__x._x_xxx__xx_xx__x_x_x___)
                {
                    ___xxx_xxxxxxxxxx_x_x__x = __xx__xxxxxx_x_xx_xxx_x._xx__xxxxx_x__xxxx___x;
                }
            }
        }

        public _xxxxx____x_x_x_x_x_x__x(_xxx____x_x__xxx__x__xx_ ___xxxxx_____xx_x__x_xxx,
                                        bool _xx__x__xx_xx_xxxxxx_xx,
                                        __x_xxx__xxxxx_x_x_x__x _xxx___xxxx_xxx_____xx__,
                                        ISearchableEntity _xxx__xxxxx___xx_xx_____,
                                        bool __x_xx_x__x_____x_xx_x__,
                                        int _x___xx_x_x_xxxxx_x__xx_ = 0,
                                        _x____x__xx_xx__xxxxxx_._x_x_x__xx__xxx___x_xx__ ___x_x__xx__x_xxx_x_x = null,
                                        __xxx__x_x_xxx__xx_xx_x._xxxx_xxx__xxx__x_xxx_xx _x_x_xx__x___x_xxxx___x = null,
                                        ISearchableEntity _x___x__x_xx_xxxx_x_x_x = null)
            : base(___xxxxx_____xx_x__x_xxx, _xxx___xxxx_xxx_____xx__, _xxx__xxxxx___xx_xx_____, _x___x__x_xx_xxxx_x_x_x, ___x_x__xx__x_xxx_x_x, _x_x_xx__x___x_xxxx___x, false)
        {
            // The constructor's bool argument is copied into a base member before the images are
            // chosen.
            _xxx_xxxx__xxxx____xxx_x = __x_xx_x__x_____x_xx_x__;

            // The icon assignments below run while `indentLevel` is still 0, so the layout they
            // trigger is provisional.
            if (___xxxxx_____xx_x__x_xxx == _xxx____x_x__xxx__x__xx_._x__xxx__xxx__x_xxx_x_xx)
            {
                ___xxx_xxxxxxxxxx_x_x__x = __xx__xxxxxx_x_xx_xxx_x.____xxxxx______x_xx_x_x_;
            }
            else if (_x__xx__xxx_x_x________x == __x_xxx__xxxxx_x_x_x__x._x_xxxxx__x_____x_xx__x_)
            {
                ___xxx_xxxxxxxxxx_x_x__x = __xx__xxxxxx_x_xx_xxx_x.___x__xxx_xx__x___x_x;
            }
            else if (___xxxxx_____xx_x__x_xxx == _xxx____x_x__xxx__x__xx_.____xxx_xx_xxxx_xx_xxx__)
            {
                ___xxx_xxxxxxxxxx_x_x__x = __xx__xxxxxx_x_xx_xxx_x.____xxxxx______x_xx_x_x_;
            }  

            // The extra image is assigned only when the flag is true and the base member
            // `___xxxxxxx_x__xx_xx_xxx` is false.
            if (__x_xx_x__x_____x_xx_x__ && !___xxxxxxx_x__xx_xx_xxx)
            {
                _____x_x_x__x__x_x_xx = __xx__xxxxxx_x_xx_xxx_x._x__x_xxxx____xxxx_xx__x;
            }

            optionFlag = _xx__x__xx_xx_xxxxxx_xx;
            indentLevel = _x___xx_x_x_xxxxx_x__xx_;
            // Called explicitly so that `textLeft` includes the real `indentLevel`, which is set
            // after the icon setter has already recomputed the layout.
            OnBoundsChanged();
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            ___x___xxx_x_x_xxx__x__x();
        }

        /// <summary>
        /// Example: with an icon, indent 2 and a badge, the offset is 16 + 32 + 12 = 60, so
        /// `textLeft` is 64. With none of these it is 4.
        /// </summary>
        protected void ___x___xxx_x_x_xxx__x__x()
        {
             double left 
                =
                 0;
          
            if (___xxx_xxxxxxxxxx_x_x__x != null)
               left+=16;

            left+= indentLevel*16;


            // An entity of the swatch type reserves the same 12 px as a badge, even when no badge
            // image is set.
            if (badgeImage != null ||
                   (___x_xxx_xx_x_xx___xxxx != null && ___x_xxx_xx_x_xx___xxxx.SearchableEntityType == ____x__x_x__x___x_x_xx_x._x_x_xxx__xx_xx_xxxxx___ ||
                        _x_x__x_x___xx__x_x_xx_x != null && _x_x__x_x___xx__x_x_xx_x.SearchableEntityType == ____x__x_x__x___x_x_xx_x._x_x_xxx__xx_xx_xxxxx___))
            {
                left += 12;
            }
            textLeft = left + 4;
        }

        void OnItemActivated(object sender, EventArgs args)
        {
            if (___xx______xxxxx__x_xx__ != null)
            {
                // The cast throws if the sender is not the base row type. The call passes 1 and
                // false.
                ___xx______xxxxx__x_xx__((__xx__xxxxxx_x_xx_xxx_x)sender, 1, false);
            }
        }

        /// <summary>
        /// Painting order matters because later calls paint over earlier ones: the type-specific
        /// line or swatch comes first, then the label background and text, then the images, then
        /// the two base helpers.
        /// </summary>
        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            _____xxx_xx_xxxx_xx_x_(context);

            // The primary entity wins, and the secondary entity is used only when the primary one
            // is null.
            ISearchableEntity entity = ___x_xxx_xx_x_xx___xxxx ?? _x_x__x_x___xx__x_x_xx_x;

            if (entity != null)
            {
                if (entity.SearchableEntityType == ____x__x_x__x___x_x_xx_x._xx__x_x______xxx__x)
                {
                    DrawConnectorLine(context);
                }
                else if (entity.SearchableEntityType == ____x__x_x__x___x_x_xx_x._x_x_xxx__xx_xx_xxxxx___)
                {
                    DrawColorSwatch(context);
                }
            }

            DrawLabel(context);

            DrawImages(context);

            ____x_x_xxx_____x_x_xxx_(context);

            _x_x_xxx__xxx_x________(context);
        }

        private void DrawColorSwatch(Context context)
        {
            // The swatch is a square of side `Bounds.Height - 14`, inset 7 px top and bottom and
            // 20 px from the left. Example: a row 30 px high gets a 16×16 square.
            Rectangle swatch = Bounds;
            swatch.X += (20);
            swatch.Height -= (14);
            swatch.Width = swatch.Height;
            swatch.Y += 7;
            context.RoundRectangle(swatch, 2);

            context.SetColor(___xxxxx_xx_______xx_x__);
            context.Fill();
        }

        private void DrawConnectorLine(Context context)
        {
            double startX;
            double endX;
            startX = Bounds.Left;
            endX=Bounds.Right;

            // When `_xx_x_xxx_xx_x_x__x___xx` is set, the line stops at the left edge of
            // `_xxxxx______x__xxxx__xx` instead of running to the row's right edge.
            if (_xx_x_xxx_xx_x_x__x___xx!=null)
            {
                endX=_xxxxx______x__xxxx__xx.Left;
            }

            // A 0.5 px horizontal line is drawn through the vertical middle of the row.
            context.MoveTo(startX, Bounds.Top+Bounds.Height/2);
            context.LineTo(endX, Bounds.Top + Bounds.Height / 2);
            context.SetLineWidth(0.5);
            context.SetColor(_x___________xx_x__x___);
            context.Stroke();
        }

        private void DrawImages(Context context)
        {
            double left = 0;

            if (___xxx_xxxxxxxxxx_x_x__x != null)
            {
                // `&&` binds tighter than `||`. The icon is drawn when the type is neither of the
                // two listed values, or whenever the overridden flag is true.
                if (_xxx_x_xxx_x_xxxxx_xxx_x != _xxx____x_x__xxx__x__xx_.____xxx_xx_xxxx_xx_xxx__ && 
                    _xxx_x_xxx_x_xxxxx_xxx_x != _xxx____x_x__xxx__x__xx_._x__xxx__xxx__x_xxx_x_xx || 
                    _garvabex_xx____)
                {
                    context.DrawImage(___xxx_xxxxxxxxxx_x_x__x, left,
                        (Bounds.Height - ___xxx_xxxxxxxxxx_x_x__x.Height) / 2, 1.0);
                }
            }

            if (______x_xxx__x_xx___x_xx != null)
            {
                // The badge is placed 15 px left of the label. Example: 16 px icon plus 12 px
                // badge slot gives `textLeft` 32, so the badge starts at x 17, just after the
                // icon.
                context.DrawImage(______x_xxx__x_xx___x_xx, textLeft - 12 - 3,
                                  (Bounds.Height - ______x_xxx__x_xx___x_xx.Height) / 2, 1.0);
            }
        }

        private void DrawLabel(Context context)
        {
            TextLayout layout = new TextLayout()
            {
                Font = Font.WithSize(13),
                Text = __x_x_x_x____x______x
            };
            // The size is measured before the width and trimming are set, so it is the untrimmed
            // size. The background rectangle below uses that full width, even when the drawn text
            // is cut with an ellipsis.
            Size textSize = layout.GetSize();
            layout.Trimming = TextTrimming.WordElipsis;

            // The text width shrinks by the label offset and by the right margin held in
            // `____x_xx__x_x_x___xxx__x`.
            layout.Width = Bounds.Width - textLeft -
                                         ____x_xx__x_x_x___xxx__x;
            double textX = textLeft;

            double textY = Bounds.Height * 0.5 - textSize.Height * 0.5;
            ISearchableEntity entity = ___x_xxx_xx_x_xx___xxxx ?? _x_x__x_x___xx__x_x_xx_x;

            if (entity != null)
            {
                // The background is padded 2 px left and right and inset 2 px top and bottom.
                // Example: `textLeft` 20, text 50 wide, row 24 high gives x 18, width 54 and
                // height 20.
                Rectangle backRect = new Rectangle(textX, Bounds.Y,
                    textSize.Width, Bounds.Height);

                backRect.X -= 2;
                backRect.Width += 4;
                backRect.Y += 2;
                backRect.Height -= 4;

                if (entity.SearchableEntityType == ____x__x_x__x___x_x_xx_x._xx__x_x______xxx__x)
                {
                    context.RoundRectangle(backRect, 3);
                    context.SetColor(_xxx_xxx__xxxx___x___x_x.WithAlpha(0.5));

                    context.Fill();
                }
                else if (entity.SearchableEntityType == ____x__x_x__x___x_x_xx_x._xxxxxxxxxxx_x_x___x_)
                {

                    Color fillColor = _xxx_xxx__xxxx___x___x_x.WithAlpha(0.5);
                    context.SetColor(fillColor);

                    // With a badge, the background is widened 14 px to the left so that it
                    // encloses the badge.
                    if (badgeImage != null)
                    {
                        backRect.X -= 14;
                        backRect.Width += 14;
                    }

                    ___xxxxx_x_xx___xx__xx_ kindEntity = entity as ___xxxxx_x_xx___xx__xx_;

                    // The entity's Kind chooses the outline: a pill, a notched shape, or a plain
                    // rounded rectangle.
                    if (kindEntity.Kind == __x_xx_____x___xx_x____x._xx__x___xxx__x_____x__x)
                    {
                        // A corner radius of 0.6 of the height gives fully rounded ends.
                        // `FillPreserve` keeps the path so the same shape can be stroked.
                        context.RoundRectangle(backRect,
                            backRect.Height * 0.6);
                        context.SetLineWidth(0.5);
                        context.FillPreserve();
                        context.SetColor(__xxx___x_xxx_xxxx_xxxx.WithAlpha(0.75));
                        context.Stroke();
                    }
                    else if (kindEntity.Kind == __x_xx_____x___xx_x____x._x_____x_xx_xx_x_xx__xxx_)
                    {
                        // The top-left and bottom-right corners are cut diagonally by 30% of the
                        // height. Example: a 20 px high background gets 6 px cuts.
                        double notch = backRect.Height * 0.3;

                        context.MoveTo(backRect.Left,
                            backRect.Top + notch);
                        context.LineTo(backRect.Left + notch,
                            backRect.Top);
                        context.LineTo(backRect.Right, backRect.Top);

                        context.LineTo(backRect.Right,
                            backRect.Bottom - notch);
                        context.LineTo(backRect.Right - notch,
                            backRect.Bottom);

                        context.LineTo(backRect.Left, backRect.Bottom);
                        context.LineTo(backRect.Left,
                            backRect.Top + notch);
                        context.ClosePath();

                        context.SetLineWidth(0.5);
                        context.FillPreserve();
                        context.SetColor(__xxx___x_xxx_xxxx_xxxx.WithAlpha(0.75));
                        context.Stroke();
                    }
                    else
                    {
                        // The remaining kinds are filled only, with no outline.
                        context.RoundRectangle(backRect, 3);
                        context.Fill();
                    }
                }
            }
            context.SetColor(__xxx___x_xxx_xxxx_xxxx);
            context.DrawTextLayout(layout, textX, textY);
            // A new layout is built on every draw, so it is disposed after drawing.
            layout.Dispose();
        }

        /// <summary>
        /// Returns true when the primary entity ids match and the secondary entities are either
        /// both absent or have equal ids. A secondary entity present on only one row gives false.
        /// </summary>
        public bool __xxxxxx__x__x__xxx____x(_xxxxx____x_x_x_x_x_x__x ______xxx_xxx____xxxx__)
        {
            if (___x_xxx_xx_x_xx___xxxx.Id == ______xxx_xxx____xxxx__.___x_xxx_xx_x_xx___xxxx.Id) {
                
                Guid? secondaryId = _x_x__x_x___xx__x_x_xx_x?.Id;
                Guid? otherSecondaryId = ______xxx_xxx____xxxx__._x_x__x_x___xx__x_x_xx_x?.Id;

                if (secondaryId.HasValue != otherSecondaryId.HasValue) {
                    return false;
                }
                if (!secondaryId.HasValue) {
                    return true;
                }
                return secondaryId.GetValueOrDefault() == otherSecondaryId.GetValueOrDefault();
            }
            return false;
        }
    }
}
