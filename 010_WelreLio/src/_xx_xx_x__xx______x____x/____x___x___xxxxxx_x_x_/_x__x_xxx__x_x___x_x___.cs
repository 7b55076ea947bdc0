/*
 * Draws one element's outline, a row of resource icons and a smaller square image through a
 * painter passed into every method, and measures how much room that icon row needs. The outline
 * method picks stroke and fill colors from the element's state and flags, builds the shape by kind
 * and submits it to a layer, either tagged with a hit target or directly. Icon placement shares
 * the _xxx_x__x__x_x_x_xxx counter field: each icon call that gets past its early exit advances it
 * by one slot, and nothing here resets it. Images are drawn only once the painter's image store
 * reports them present; otherwise they are handed to the store and skipped for that pass.
 */
using System;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.__xxxxx___xx____x__xx__;
using WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx;
using WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x_xx_x_x_____xx_x__x_;
using WelreLio._xxx___x_x_xx_xxxxxx.___xx_x___xxx___xx_xx_xx_xx_xxxx_x_x_.___x_xxxx____x_x_x_xx_x_;
using WelreLio._xxx___x_x_xx_xxxxxx.___xx_x___xxx___xx_xx_xx_xx_xxxx_x_x_.___x_xxxx____x_x_x_xx_x_._xx_xxxx_x__xx_xx___x___;

namespace WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_ {
    public partial class _x__x_xxx__x_x___x_x___ {
        /// <summary>
        /// Thin wrapper that turns encoded literals in this class back into text through
        /// EncodedStringTable.Decode with their paired key.
        /// </summary>
        private static string _xxxx______x___xxxxx__x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The stroke color is settled in order: state rules, then fading, then the
        /// _xxx__xx_xx__x_x__xx override. The override therefore ends fully opaque whatever faded
        /// is. The fill is always fillColor.
        /// </summary>
        private void _x__xxx__x____x_xx_x_xx_(WelreLio.__xxxxx___xx____x__xx__._xxxx___xxx___xxx_xx_x painter, _x__x_xxx__x_x___x_x___._x_x___x__xx__x_x_xxx___ state, int layer, CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____ bounds, float strokeWidth, float size, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x fillColor, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x activeColor, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x inactiveColor, bool highlighted, bool faded, bool withTarget, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x kind) {
            // In this state nothing is drawn at all, not even the fill.
            if (state == _x__x_xxx__x_x___x_x___._x_x___x__xx__x_x_xxx___.__xx_xxxxxx_xxxxxx_xxxx_) {
                return;
            }
            // Any state other than _xxxx__x_x__xx__x_______ starts from the base color, and only
            // highlighted elements or kinds other than 1 replace it. A non-highlighted kind 1
            // keeps the base color and the current stroke width. activeColor is used solely for
            // the _xxxx__x_x__xx__x_______ state.
            if (state != _x__x_xxx__x_x___x_x___._x_x___x__xx__x_x_xxx___._xxxx__x_x__xx__x_______) {
                painter.__x___x_xx_xx_xx_xx___x = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x._x__xx______xx_x_x__;
                if (highlighted) {
                    painter.__x___x_xx_xx_xx_xx___x = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(255, __xx_____xx__xx___xxxx_.__x___x_xx___x__xxxx_x);
                } else if (kind != (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x)1) {
                    // Non-highlighted elements of other kinds get a 0.75 stroke width and
                    // inactiveColor at alpha 192 out of 255.
                    painter.___x_xxxx_______xx_x__x_ = 0.75f;
                    painter.__x___x_xx_xx_xx_xx___x = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(192, inactiveColor);
                }
            } else {
                painter.__x___x_xx_xx_xx_xx___x = activeColor;
            }
            // Halves the current stroke alpha with integer division, so 192 becomes 96 and 255
            // becomes 127.
            if (faded) {
                painter.__x___x_xx_xx_xx_xx___x = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(painter.__x___x_xx_xx_xx_xx___x._xx__xxx_x___x_x_xx_xx_ / 2, painter.__x___x_xx_xx_xx_xx___x);
            }
            painter._x____xxxxx___x_x____xxx = fillColor;
            if (_xxx__xx_xx__x_x__xx) {
                painter.__x___x_xx_xx_xx_xx___x = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(255, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__xx_xx__xxx___x_xxxxx__);
            }
            WelreLio.__xxxxx___xx____x__xx__._xxxx___xxx___xxx_xx_x._____x__x___x__x___x__x_ shape = _xx_x_xxxx___x___xx_x_x(painter, bounds, strokeWidth, size, kind);
            // The same flag that forced the opaque stroke also passes 1 and a second color to the
            // built shape.
            if (_xxx__xx_xx__x_x__xx) {
                shape.______x__x__x_x____x_xx(1, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x._xx__xxxxxx__x____xx__x);
            }
            // With a target, the shape is tagged with the object from _xxxxxx_xxxxxxxx__x___xx and
            // submitted through that chain. The return keeps it from being submitted a second time
            // below.
            if (withTarget) {
                shape.__xx__x_x_x_____x__x_x__(bounds, strokeWidth, (WelreLio.__xxxxx___xx____x__xx__._xx__________x__xxx___x)0)._____xxx_xxxx_____xxx_xx((object)_xxxxxx_xxxxxxxx__x___xx()).__x_x_x__xxx_x__x___x___(layer);
                return;
            }
            shape._xxx_xxxxxxx_x__x_xxx(layer);
        }
        /// <summary>
        /// Builds the outline for a kind. Every kind except 4 uses the same painter call, differing
        /// only in the second argument: size × 0.6 for kind 2 and size × 0.2 for the rest. Kind 4
        /// gets an explicit path instead.
        /// </summary>
        private WelreLio.__xxxxx___xx____x__xx__._xxxx___xxx___xxx_xx_x._____x__x___x__x___x__x_ _xx_x_xxxx___x___xx_x_x(WelreLio.__xxxxx___xx____x__xx__._xxxx___xxx___xxx_xx_x painter, CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____ bounds, float strokeWidth, float size, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x kind) {
            WelreLio.__xxxxx___xx____x__xx__._xxxx___xxx___xxx_xx_x._____x__x___x__x___x__x_ shape;
            if (kind == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x)2) {
                shape = painter.___xxxx__xx_x___xx__x_(bounds, size * 0.6f, strokeWidth);
            } else if (kind == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x)4) {
                // Kind 4 is a closed six-point path with two diagonally opposite corners cut by
                // 0.4 × size. For size 10, each cut runs 4 units along both edges meeting at that
                // corner. The path ends on its starting point before being closed.
                float cut = size * 0.4f;
                shape = painter.__xx_xx_x__xx_xxx__x___(WelreLio.__xxxxx___xx____x__xx__._____xx_x_x_x____x___xx._x__x__xxxxxxxx_x_x_____.__x__x_xx___x_x_x_____xx().__x_x_x__x______xxxxxx_(bounds._x___xxx_xxx_xx_xxxxx__, bounds._x_____xxx_xxx__x__xxxx_ + cut)._x_x______x____xxxxxxx(bounds._x___xxx_xxx_xx_xxxxx__ + cut, bounds._x_____xxx_xxx__x__xxxx_)._x_x______x____xxxxxxx(bounds.___xx_xxx__x_xxxxxxx, bounds._x_____xxx_xxx__x__xxxx_)._x_x______x____xxxxxxx(bounds.___xx_xxx__x_xxxxxxx, bounds.__xx___x__x_x_xxxxxx__x_ - cut)._x_x______x____xxxxxxx(bounds.___xx_xxx__x_xxxxxxx - cut, bounds.__xx___x__x_x_xxxxxx__x_)._x_x______x____xxxxxxx(bounds._x___xxx_xxx_xx_xxxxx__, bounds.__xx___x__x_x_xxxxxx__x_)._x_x______x____xxxxxxx(bounds._x___xxx_xxx_xx_xxxxx__, bounds._x_____xxx_xxx__x__xxxx_ + cut).__xxx__x___x_xxxx_x());
            } else {
                shape = painter.___xxxx__xx_x___xx__x_(bounds, size * 0.2f, strokeWidth);
            }
            return shape;
        }
        /// <summary>
        /// Fetches the instance of the _x_xxx__xxx__xx_____xxxx type through the field's generic
        /// accessor. It then asks that instance for the tag object for this element's Id and this
        /// instance.
        /// </summary>
        private WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._______xxxx___xx_x__x._x___x_xx_xx___xxx__xxx_ _xxxxxx_xxxxxxxx__x___xx() {
            return _x____x___x__xxxxx_xxxx_.__xx____x_x_xxxxxx___xx_<WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._______xxxx___xx_x__x._x_xxx__xxx__xx_____xxxx>().__x__xxxxx_____xx_x(((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)__xxx_x__x__x_x_x_x_x_).Id, this);
        }
        /// <summary>
        /// Returns where the icon row starts relative to the label size, with the bounds'
        /// _x_xxxxxx_xxx_xx__xx_xx as spacing. Flags are tested in order and the first one set
        /// wins. The subtracting form (label extent minus _x__xx__x_xx_xx__xxx_x__ minus spacing)
        /// applies for the first flag, or for the third flag with value 2 or 3. Every other case
        /// adds the spacing, e.g. label 100 and spacing 12 give 112.
        /// </summary>
        private float __xxx_xxxx____x__xx_x_(CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____ bounds) {
            CoreFx.System.Drawing._x_xx__x__x_xx_____xxx_x labelSize = _____x__xx_xxx__x_xxxx__;
            float offset = bounds._x_xxxxxx_xxx_xx__xx_xx;
            if (_xxx__x_xx___xxx_xx_x___) {
                return labelSize.___x____xxxx___x__xxx_x_ - _x__xx__x_xx_xx__xxx_x__ - offset;
            }
            if (_xx_x_x_xxx__x_x_xxx____) {
                return labelSize.___x____xxxx___x__xxx_x_ + offset;
            }
            if (_x__xx__x_x_x__x_x_xx__x) {
                if (__x__xx_x________x_x___ == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_)2 || __x__xx_x________x_x___ == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_)3) {
                    return labelSize.___x____xxxx___x__xxx_x_ - _x__xx__x_xx_xx__xxx_x__ - offset;
                }
                return labelSize.___x____xxxx___x__xxx_x_ + offset;
            }
            return labelSize.___x____xxxx___x__xxx_x_ + offset;
        }
        /// <summary>
        /// Draws one resource icon in the next free slot of the row. An unknown resource kind
        /// throws before anything is drawn, with the kind appended to the decoded message.
        /// </summary>
        private void ______x_xxxx_x_x_xxxx_xx(__xxx__x___x_xxx___xx__x resourceKind, WelreLio.__xxxxx___xx____x__xx__._xxxx___xxx___xxx_xx_x painter, CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____ bounds, int alpha, _x__x_xxx__x_x___x_x___._x_x___x__xx__x_x_xxx___ state) {
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_x____x_x_xxx__x__ icon;
            switch (resourceKind) {
            case __xxx__x___x_xxx___xx__x._xxx_xx__x_x_x_____xx:
                icon = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_x____x_x_xxx__x__._xx_____x_x_____x_x_xxx;
                break;
            case __xxx__x___x_xxx___xx__x.____xxx__xx__x_xx__:
                icon = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_x____x_x_xxx__x__._x_x___x_xxxx__x_xx_x__;
                break;
            case __xxx__x___x_xxx___xx__x.___xx_xxx____x_xxx__xx_x:
                icon = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_x____x_x_xxx__x__.__x_x______x__x_xx_x_xxx;
                break;
            default:
                throw new System.Exception(_xxxx______x___xxxxx__x_("Vdt`oCN@^&i99:\u000C\u000F\u0012\u000EîúÆõòÊÿËÉ¥ç", "\u008E\u009A8¡Ò{kÕ") + string.Format("{0}", (object)resourceKind));
            }
            WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.___xx_xxxxx__x_x__x_xxx_ image;
            float iconSize;
            CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____ iconBounds;
            WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.___xx_xxxxx__x_x__x_xxx_ request;
            // The request carries the icon, the _x_x_x___x_x___x____x_xx value, the owner's
            // BrainId and mode 1. A request of the same form is rebuilt later for the overlay
            // image.
            request = default(WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.___xx_xxxxx__x_x__x_xxx_);
            request._____x__x_x_____x_xx___x = icon;
            request.__xxx_xx__xx__xxx_xxx___ = _x_x_x___x_x___x____x_xx;
            request._x__x_x__xx____x_x_____x = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)__xxx_x__x__x_x_x_x_x_).BrainId;
            request.__xxx__xx_x___xx__xxxxx = (WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.__xx_x__xx_x_x___x_x__xx)1;
            image = request;
            // This return comes before the counter update, so a skipped icon leaves no gap in the
            // row.
            if ((object)_x____x___x__xxxxx_xxxx_ is WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x_xx_x_x_____xx_x__x_._xxx____x__xx_x__xxx____ && state != _x__x_xxx__x_x___x_x___._x_x___x__xx__x_x_xxx___.__xx_xxxxxx_xxxxxx_xxxx_) {
                return;
            }
            // The icon side is the bounds' _x_xxxxxx_xxx_xx__xx_xx scaled by
            // __xx_xx___xxx__xx__x___. The measuring method below uses the same scale per slot.
            iconSize = bounds._x_xxxxxx_xxx_xx__xx_xx * __xx_xx___xxx__xx__x___;
            // Slot n starts at the row start plus n × iconSize, e.g. start 112, iconSize 8 and
            // counter 2 give 128. The other coordinate sits iconSize × _xx___xx__xx___x_______x
            // back from the bounds' __xx___x__x_x_xxxxxx__x_ edge.
            iconBounds = new CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____(__xxx_xxxx____x__xx_x_(bounds) + _xxx_x__x__x_x_x_xxx * iconSize, bounds.__xx___x__x_x_xxxxxx__x_ - iconSize * _xx___xx__xx___x_______x, iconSize, iconSize);
            painter._x____xxxxx___x_x____xxx = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(alpha, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x._xx__xxxxxx__x____xx__x);
            // If the store does not report the image as present, the image is handed to it and
            // nothing is drawn now. The counter still advances, so the slot stays reserved.
            if (!painter.____xx___xx_x____xxx__x._x_x___x__xx__xxx_xxx__x.______xxx__x____xx_x___x(image)) {
                painter.____xx___xx_x____xxx__x._x_x___x__xx__xxx_xxx__x.__x__xxxxx___xxxxx_xxx(image);
            } else if (resourceKind == __xxx__x___x_xxx___xx__x.____xxx__xx__x_xx__) {
                // Only this kind gets a hit target tagged by the _xx_x______xxxx__x_x_x_x lookup,
                // at layer 20, plus the optional overlay below.
                painter.________xxx___xxxxx___xx(image, iconBounds, false).__xx__x_x_x_____x__x_x__(iconBounds, 0f, (WelreLio.__xxxxx___xx____x__xx__._xx__________x__xxx___x)0)._____xxx_xxxx_____xxx_xx((object)_x____x___x__xxxxx_xxxx_.__xx____x_x_xxxxxx___xx_<WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._______xxxx___xx_x__x._xx_x______xxxx__x_x_x_x>().__xxx____x_xxx_x_xxx(this)).__x_x_x__xxx_x__x___x___(20);
                // When the static check for this Id passes, a framed square is drawn over the icon
                // at layer 21. A second image is then requested from the path returned for the Id.
                if (__x_x_xx_xx_x__x___xx_xx._x___x___x_xxxxxxx_xxx_x.___xx__x_x__x___xxx_x(((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)__xxx_x__x__x_x_x_x_x_).Id)) {
                    painter.___x_xxxx_______xx_x__x_ = 1f;
                    painter.__x___x_xx_xx_xx_xx___x = __xx_____xx__xx___xxxx_._xxxx_x__xxxx___xxx_____;
                    painter._x____xxxxx___x_x____xxx = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x._x__xx______xx_x_x__;
                    painter.___xxxx__xx_x___xx__x_(iconBounds, 1f, 0f)._xxx_xxxxxxx_x__x_xxx(21);
                    int width, height;
                    string path;
                    bool register;
                    path = __x_x_xx_xx_x__x___xx_xx.___x_xxxxxxx_xxx_xx__x.__x__xxx_x__x__x__x__x__(((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)__xxx_x__x__x_x_x_x_x_).Id, out width, out height, out register);
                    // A null or empty path skips the overlay entirely. When register is set, the
                    // path is given to the store before the request is built.
                    if (!string.IsNullOrEmpty(path)) {
                        if (register) {
                            painter.____xx___xx_x____xxx__x._x_x___x__xx__xxx_xxx__x.______xx_____x_xxx(path);
                        }
                        request = default(WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.___xx_xxxxx__x_x__x_xxx_);
                        request._____x__x_x_____x_xx___x = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_x____x_x_xxx__x__.___x_x__xx_x__xx_x_x_x_(new string[]{path});
                        request.__xxx_xx__xx__xxx_xxx___ = new CoreFx.System.Drawing.__x__x_x_x_xxx_xxxxx_((float)width, (float)height);
                        request._x__x_x__xx____x_x_____x = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)__xxx_x__x__x_x_x_x_x_).BrainId;
                        request.__xxx__xx_x___xx__xxxxx = (WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.__xx_x__xx_x_x___x_x__xx)1;
                        WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.___xx_xxxxx__x_x__x_xxx_ overlayImage = request;
                        if (!painter.____xx___xx_x____xxx__x._x_x___x__xx__xxx_xxx__x.______xxx__x____xx_x___x(overlayImage)) {
                            painter.____xx___xx_x____xxx__x._x_x___x__xx__xxx_xxx__x.__x__xxxxx___xxxxx_xxx(overlayImage);
                        } else {
                            // The overlay uses half the returned width and height with integer
                            // division, so 31 × 20 becomes 15 × 10. It is then pushed inside the
                            // painter's ____xx_xxx__x__xxxxx__ rectangle.
                            CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____ overlayBounds = new CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____(iconBounds._x___x_xx_x_x___x_x____, iconBounds.__xx___x__x_x_xxxxxx__x_, (float)(width / 2), (float)(height / 2));
                            // The ___xx_xxx__x_xxxxxxx and __xx___x__x_x_xxxxxx__x_ edges are
                            // clamped first by shifting back by the overflow, so an edge at 120
                            // against a limit of 100 moves 20 back. The two checks after them snap
                            // the position to the rectangle's own position. When the overlay is
                            // larger than the rectangle, those later checks win.
                            if (painter.____xx_xxx__x__xxxxx__.___xx_xxx__x_xxxxxxx < overlayBounds.___xx_xxx__x_xxxxxxx) {
                                overlayBounds._x___x_xx_x_x___x_x____ = overlayBounds._x___x_xx_x_x___x_x____ - (overlayBounds.___xx_xxx__x_xxxxxxx - painter.____xx_xxx__x__xxxxx__.___xx_xxx__x_xxxxxxx);
                            }
                            if (painter.____xx_xxx__x__xxxxx__.__xx___x__x_x_xxxxxx__x_ < overlayBounds.__xx___x__x_x_xxxxxx__x_) {
                                overlayBounds._xx_x_xx_x_x_xx____xx_ = overlayBounds._xx_x_xx_x_x_xx____xx_ - (overlayBounds.__xx___x__x_x_xxxxxx__x_ - painter.____xx_xxx__x__xxxxx__.__xx___x__x_x_xxxxxx__x_);
                            }
                            if (painter.____xx_xxx__x__xxxxx__._x___x_xx_x_x___x_x____ > overlayBounds._x___x_xx_x_x___x_x____) {
                                overlayBounds._x___x_xx_x_x___x_x____ = painter.____xx_xxx__x__xxxxx__._x___x_xx_x_x___x_x____;
                            }
                            if (painter.____xx_xxx__x__xxxxx__._xx_x_xx_x_x_xx____xx_ > overlayBounds._xx_x_xx_x_x_xx____xx_) {
                                overlayBounds._xx_x_xx_x_x_xx____xx_ = painter.____xx_xxx__x__xxxxx__._xx_x_xx_x_x_xx____xx_;
                            }
                            painter._x____xxxxx___x_x____xxx = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(alpha, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x._xx__xxxxxx__x____xx__x);
                            painter.________xxx___xxxxx___xx(overlayImage, overlayBounds, false)._xxx_xxxxxxx_x__x_xxx(21);
                        }
                    }
                }
            } else {
                // Every other kind gets a target with no tag object, at layer 20.
                painter.________xxx___xxxxx___xx(image, iconBounds, false).__xx__x_x_x_____x__x_x__(iconBounds, 0f, (WelreLio.__xxxxx___xx____x__xx__._xx__________x__xxx___x)0).__x_x_x__xxx_x__x___x___(20);
            }
            // Moves to the next slot. Only the early return above skips this.
            _xxx_x__x__x_x_x_xxx++;
        }
        /// <summary>
        /// Returns the room the icon row needs. Each of three conditions that holds (ACType 1, then
        /// two flag pairs) adds one icon side. The result of _x_x_xxxx__xx___x___ is added unless
        /// Kind is 4. Example: with two conditions true, an extent of 20 and a scale of 0.4, this
        /// gives 16 plus that extra. measureOnly is only forwarded.
        /// </summary>
        private float __xxx_____xx__x_x_x_xx_(WelreLio.__xxxxx___xx____x__xx__._xxxx___xxx___xxx_xx_x painter, _x__x_xxx__x_x___x_x___._x_x___x__xx__x_x_xxx___ state, CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____ bounds, float size, bool measureOnly) {
            int count = 0;
            if (__xxx_x__x__x_x_x_x_x_.ACType == 1) {
                count++;
            }
            if (__x_x_xx_xx_x__x___xx_xx._xxx_xxxx___xxxx_x_x_x_ && __xxx_x__x__x_x_x_x_x_.__x_xxx_x_____x_xx__xx._x__xx____x_xx_xx_xxxxxx) {
                count++;
            }
            if (__x_x_xx_xx_x__x___xx_xx.__x___x_x_x___x_xxxx_xx && __xxx_x__x__x_x_x_x_x_.__x_xxx_x_____x_xx__xx._xx__xxx_xxx___x_______ > 0) {
                count++;
            }
            float extra = 0f;
            if (__xxx_x__x__x_x_x_x_x_.Kind != (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x)4) {
                extra = _x_x_xxxx__xx___x___(painter, measureOnly, state, bounds, size);
            }
            float iconSize = bounds._x_xxxxxx_xxx_xx__xx_xx * __xx_xx___xxx__xx__x___;
            return count * iconSize + extra;
        }
        /// <summary>
        /// Draws a single image in a smaller square cut from bounds, and only when the
        /// ____x_x__xxxxx___x__xx_ flag is set.
        /// </summary>
        public void __x__xxxxx_x_x_x______x_(WelreLio.__xxxxx___xx____x__xx__._xxxx___xxx___xxx_xx_x painter, CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____ bounds, int alpha, int layer) {
            if (!__xxx_x__x__x_x_x_x_x_.__x_xxx_x_____x_xx__xx.____x_x__xxxxx___x__xx_) {
                return;
            }
            // The position is shifted by the old extent, both extents shrink, and the position
            // shifts back by the new extent, which keeps the far edge fixed. Example: position 10
            // and extents 40 and 20, with a cap above 14, give a side of 14 and position 36, so
            // the far edge stays at 50.
            bounds._xx_x_xx_x_x_xx____xx_ += bounds._x_xxxxxx_xxx_xx__xx_xx;
            bounds._x_________xx__x_x_xx___ = bounds._x_xxxxxx_xxx_xx__xx_xx = System.Math.Min(System.Math.Max(bounds._x_________xx__x_x_xx___, bounds._x_xxxxxx_xxx_xx__xx_xx) * 0.35f, _xx___xxx_xxxx_x_x_xx);
            bounds._xx_x_xx_x_x_xx____xx_ -= bounds._x_xxxxxx_xxx_xx__xx_xx;
            painter._x____xxxxx___x_x____xxx = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(alpha, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x._xx__xxxxxx__x____xx__x);
            WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.___xx_xxxxx__x_x__x_xxx_ image = new WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.___xx_xxxxx__x_x__x_xxx_(){_____x__x_x_____x_xx___x = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_x____x_x_xxx__x__._____xx_xxx_x____xx___, __xxx_xx__xx__xxx_xxx___ = _x_x_x___x_x___x____x_xx, _x__x_x__xx____x_x_____x = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)__xxx_x__x__x_x_x_x_x_).BrainId, __xxx__xx_x___xx__xxxxx = (WelreLio.__xxxxx___xx____x__xx__._____xx____xx____x_x_xx.__xx_x__xx_x_x___x_x__xx)1};
            // An image not yet in the store is handed over, and this call draws nothing.
            if (!painter.____xx___xx_x____xxx__x._x_x___x__xx__xxx_xxx__x.______xxx__x____xx_x___x(image)) {
                painter.____xx___xx_x____xxx__x._x_x___x__xx__xxx_xxx__x.__x__xxxxx___xxxxx_xxx(image);
                return;
            }
            painter.________xxx___xxxxx___xx(image, bounds, false)._xxx_xxxxxxx_x__x_xxx(layer);
        }
    }
}
