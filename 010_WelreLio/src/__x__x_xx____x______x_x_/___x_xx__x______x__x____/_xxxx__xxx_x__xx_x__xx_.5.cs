/*
 * Lays out and draws timeline bars for events. Each event record holds its start and end times, a
 * label, an optional linked goal and an optional colour, and can work out its bar colour through a
 * context lookup. A rendering record for each event turns the event's dates into horizontal
 * positions through the owning controller. It then picks a vertical row that no earlier entry in
 * the controller's list overlaps, decides whether and where its label fits, and builds the bar
 * rectangle. A second call draws the label, a truncation mark, the bar, its shadow and an arrow,
 * setting the controller's drawing style before each draw. Layout has to run on entries in list
 * order, because the row search and the label placement both read positions already stored on
 * earlier entries.
 */
using CoreFx.System.Drawing;
using Humanizer;
using System;
using System.Numerics;
using WelreLio.__x__x_xx____x______x_x_.___x_x__xxxx_x_x__;
using WelreLio.__xx____x____xxxx_____xx;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio.__x__x_xx____x______x_x_.___x_xx__x______x__x____;

public partial class _xxxx__xxx_x__xx_x__xx_ : IStageController {

    private partial class __xxx_x__x_xx___x___xx_x {

        /// <summary>
        /// Stores all nine values as given, with no checks. The label, the linked goal and the
        /// colour may be null, and each reader below tests for that.
        /// </summary>
        public __xxx_x__x_xx___x___xx_x(
            Guid __xxx___x_xxxxxxxx_x__x,
            string? _x_x_x___x_x_xx_xx__,
            string _xx_x_xx_xxxxx__xxx__xxx,
            DateTime _xx__x______xx_xxxxxx__x,
            DateTime _x_xx______xx_x____,
            __xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___ _xxx_x__xxx____x_x_x___,
            bool _x_xxx__x_xxxx_x______,
            WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_? _xxx_____xxxx_x____x_x,
            bool __xx_xxx__xxxx__x_xx__xx
            ) {
            _xx_x___xxx__x__xxxxx__x = __xxx___x_xxxxxxxx_x__x;
            _xxxxx____________x_x = _x_x_x___x_x_xx_xx__;
            __x_xxx_xx_x_x___x__xx = _xx_x_xx_xxxxx__xxx__xxx;
            _x_x__xxxx_xx_x____xx_x = _xx__x______xx_xxxxxx__x;
            _x_xx_xx__x__x_xx__x_xxx = _x_xx______xx_x____;
            ___x_x_xx___xxx_xxx_xxx_ = _xxx_x__xxx____x_x_x___;
            ___x_xx_____xx__x_xxxx_ = _x_xxx__x_xxxx_x______;
            _____xxx_xxxxxx__x_xxx__ = _xxx_____xxxx_x____x_x;
            ___xxx_x_x_xxxx_x____x_x = __xx_xxx__xxxx__x_xx__xx;
        }

        /// <summary>
        /// Built by the outer class's static formatter from the stored start and end times and the
        /// first stored flag, with the other three switches fixed. It is rebuilt on every read.
        /// </summary>
        public string __x___xxx____xx_xxxx___x => _xxxx__xxx_x__xx_x__xx_.____xx__x____x_xxxx_x__(
            _x_x__xxxx_xx_x____xx_x,
            _x_xx_xx__x__x_xx__x_xxx,
            ___x_xx_____xx__x_xxxx_,
            true,
            false,
            false // ____xxx__xx_x_x_xx_xx_
            );

        /// <summary>
        /// Gets the bar colour from the linked goal. For the Thought kind it looks the thought up
        /// by id, passes it to a context service, and returns the first of its two colours that is
        /// set. For the Link kind it does the same with the link and its single colour. If there is
        /// no goal, the lookup gives null, the kind is neither, or no colour is set, control falls
        /// through to the controller's static default.
        /// </summary>
        public WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ ____x____xxx___xxxxx____(_xxx_x_xx_xxxx_x_xxxxxx ___x__xxx__xx__xx__xx_x_) {

            // If a Goal is linked to this MindAction, it first takes the ThoughtColor it has.
            if (___x_x_xx___xxx_xxx_xxx_ != null) {
                if (___x_x_xx___xxx_xxx_xxx_.___x___x_x__xxx__x__x___ == __xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Thought) {

                    _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_? _xxxx_xx__xx__xx___x___ = ___x__xxx__xx__xx__xx_x_._xxx_x_____x_x__x_x____x(___x_x_xx___xxx_xxx_xxx_._xx_x__x_x_xxx__x_xx__xx).Thought;
                    if (_xxxx_xx__xx__xx___x___ != null) {

                        ___x__xxx__xx__xx__xx_x_._xxx_x_x_x_x_x_____x_xxx()._xxx_xx_x_x___x__x_____x(_xxxx_xx__xx__xx___x___);

                        // The first colour field wins over the second. If both are null, the
                        // method falls through to the default.
                        if (_xxxx_xx__xx__xx___x___.___xx___xx_____xxxx_x_x_ != null)
                            return _xxxx_xx__xx__xx___x___.___xx___xx_____xxxx_x_x_.Value;

                        if (_xxxx_xx__xx__xx___x___._x____x_x___xxx_x____xxx != null)
                            return _xxxx_xx__xx__xx___x___._x____x_x___xxx_x____xxx.Value;
                    }

                }
                else if (___x_x_xx___xxx_xxx_xxx_.___x___x_x__xxx__x__x___ == __xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Link) {

                    // This lookup passes true as a second argument, which the thought lookup does
                    // not. A null link also ends in the default colour.
                    _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x _xxxx_xx_xx_x_x_____ = ___x__xxx__xx__xx__xx_x_._x__x___xx______x___x__x(___x_x_xx___xxx_xxx_xxx_._xx_x__x_x_xxx__x_xx__xx, true).Link;
                    if (_xxxx_xx_xx_x_x_____ != null) {

                        // If welreLio doesn't know enough about this Mind-Action's Link, then don't go any further.
                        ___x__xxx__xx__xx__xx_x_.__x_x_____xxxx_x_xx_xx()._xxx_xx_x_x___x__x_____x(_xxxx_xx_xx_x_x_____);

                        // Only one colour is checked here. Unlike the thought branch, there is no
                        // second field to fall back on.
                        if (_xxxx_xx_xx_x_x_____.___xx___x__xxxx_x_x__xx_ != null)
                            return _xxxx_xx_xx_x_x_____.___xx___x__xxxx_x_x__xx_.Value;
                    }

                }
            }


            // Otherwise, just grab the default system Mind-Action Color.
            return _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__.___xx_x___xxx__x__xx;
        }
    }

    private partial class _______xxxxxx__x_xx__ {

        /// <summary>
        /// The MindEvent that comes attached with this RenderingData.
        /// </summary>
        public __xxx_x__x_xx___x___xx_x _xxxx_x_____x_xxxx____xx;
        /// <summary>
        /// Owning controller. It supplies the date-to-position mapping, the ordered list of all
        /// rendering entries, the selected id, the context lookups and the drawing style that the
        /// draw calls use.
        /// </summary>
        private _xxxx__xxx_x__xx_x__xx_ __xxxx___xx_______xx_x_x;

        /// <summary>
        /// The time - between __xxxx__xxx______xx_x_x.___x__x__xx_x_______ and __xxxx__xxx______xx_x_x.___x__x__xx_x_______ + _xx__xxx______xx_x_x_ - at which _xxxx_x______x_x___x__ ends.
        /// </summary>
        public float ___x___xx___xx__x_x___x_;
        /// <summary>
        /// Horizontal end of the bar, in the same units as the start. For a zero or negative
        /// duration, layout sets it to the smaller of the 15-minute point and start plus 1.54.
        /// </summary>
        public float _x_xx_xx_xxxxx__x___x___;

        /// <summary>
        /// The x for Increasing Past x Decreasing.
        /// </summary>
        public int _____xx_x_xx_x__x___xx__;
        /// <summary>
        /// Whether the label is drawn. Layout sets it, later entries read it when placing their own
        /// labels, and drawing checks it before doing any label work.
        /// </summary>
        private bool ______x_______xx__x_xxxx;
        /// <summary>
        /// Label start, and that start plus the row shift. Both are written only when layout turns
        /// the label flag on.
        /// </summary>
        private float _x_xx__xxxx__xxxx__xxx_, _xxxxx__x_xx_x_x__xx_x;
        /// <summary>
        /// Bar rectangle. Its x is the start, its width is end minus start, its height is 7, and
        /// its y is centred on the row line.
        /// </summary>
        private CoreFx.System.Drawing._xx__xxx__xx_xx____xx __xx___xxx_xx___x__x_x;
        /// <summary>
        /// This entry's position in the owner's list. The overlap checks and the label placement
        /// only scan entries at lower positions.
        /// </summary>
        public int _xx__x_x_xxx_x_x____xx__;

        /// <summary>
        /// Label shift by row, used only when the static mode flag is set. For example, row 2 gives
        /// -2 * 7 * factor, which is -14 times the scale factor. The result is zero in the other
        /// mode and on row 0.
        /// </summary>
        private float ___xx____xxx___x__x_x__() {
            if (!_xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x)
                return 0f;

            return -_____xx_x_xx_x__x___xx__ * 7 * ___xxx__x___xxx_x_xxx___;
        }

        /// <summary>
        /// Initializes the data for rendering a MindEvent.
        /// </summary>
        public _______xxxxxx__x_xx__(
            __xxx_x__x_xx___x___xx_x __xxxx__x__x_xx__x_x_xxx,
            _xxxx__xxx_x__xx_x__xx_ __x_______x________x
            ) {
            _xxxx_x_____x_xxxx____xx = __xxxx__x__x_xx__x_x_xxx;
            __xxxx___xx_______xx_x_x = __x_______x________x;
        }

        /// <summary>
        /// Calculate the start and end dates for rendering the MindEvent, incorporating stacking.
        /// </summary>
        /// <param name="_xx__x_xxxxx___xxxxx_xx">The _____x__x___xxx_xx_xxx_ to render this MindEvent onto.</param>
        public void ___xxxxx_x_x__xxx__x_xxx(CoreFx.System.Drawing._xx__xxx__xx_xx____xx _xx__x_xxxxx___xxxxx_xx) {

            // Used twice: as the smallest bar width that still gets a label, and (plus 1) as the
            // longest a zero-length event's bar may run.
            const float _xxxx______xxxx_x_x = 0.53999996f;

            // first, handle start time
            this.___x___xx___xx__x_x___x_ = __xxxx___xx_______xx_x_x._x____xx__x__x___x___(this._xxxx_x_____x_xxxx____xx._x_x__xxxx_xx_x____xx_x);

            // next, handle end time
            if (this._xxxx_x_____x_xxxx____xx._x_xx_xx__x__x_xx__x_xxx > this._xxxx_x_____x_xxxx____xx._x_x__xxxx_xx_x____xx_x) {

                // A positive duration maps its end date directly.
                this._x_xx_xx_xxxxx__x___x___ = __xxxx___xx_______xx_x_x._x____xx__x__x___x___(this._xxxx_x_____x_xxxx____xx._x_xx_xx__x__x_xx__x_xxx);

            }
            else {

                // Zero or negative duration: the bar covers at most 15 minutes' worth of width,
                // capped at start + 1.54. If 15 minutes maps to 3 units the bar is 1.54 wide; if
                // it maps to 0.8 the bar is 0.8 wide.
                float _xx__xx_x_x_x_xxx_xx_x = __xxxx___xx_______xx_x_x._x____xx__x__x___x___(this._xxxx_x_____x_xxxx____xx._x_x__xxxx_xx_x____xx_x + TimeSpan.FromMinutes(15));

                float ___xx___xx_x__x_xxxx_x = ___x___xx___xx__x_x___x_ + _xxxx______xxxx_x_x + 1;

                this._x_xx_xx_xxxxx__x___x___ = Math.Min(_xx__xx_x_x_x_xxx_xx_x, ___xx___xx_x__x_xxxx_x);

            }

            // Only bars wider than 2, or any bar once the controller's value is above 10, search
            // for a free row. Any other bar is put on row 0 with no overlap check.
            if (this._x_xx_xx_xxxxx__x___x___ - this.___x___xx___xx__x_x___x_ > 2 || __xxxx___xx_______xx_x_x.______xx_____xx_x_x_x_x_ > 10) {

                this._____xx_x_xx_x__x___xx__ = this._xx_xx_xxxx__x__xx__xxx(this.___x___xx___xx__x_x___x_, this._x_xx_xx_xxxxx__x___x___);

            }
            else {

                this._____xx_x_xx_x__x___xx__ = 0;

            }


            // A label is considered when the bar is wider than the threshold or belongs to the
            // selected event, and only if the bar ends right of zero.
            if (

                (this._x_xx_xx_xxxxx__x___x___ - this.___x___xx___xx__x_x___x_ > _xxxx______xxxx_x_x
                ||
                __xxxx___xx_______xx_x_x._x_x__xx____xx_xxxxx_x_x == this._xxxx_x_____x_xxxx____xx._xx_x___xxx__x__xxxxx__x)
                && this._x_xx_xx_xxxxx__x___x___ > 0f

            ) {

                // The label may not start left of the target rectangle's edge field, nor before
                // the bar itself.
                float _xx_xx__xxxx__xxxx__xxx_ = Math.Max(
                    _xx__x_xxxxx___xxxxx_xx._x_x__x__x___x___x_xx,
                    this.___x___xx___xx__x_x___x_
                    );

                float ___x_xx__xxx__x__xx = this.___xx____xxx___x__x_x__();


                // Walks earlier entries from nearest to farthest but acts only on the first one
                // that shows a label. Both branches below leave the loop.
                for (int __x____xx_x_x__xxx___x = 1; __x____xx_x_x__xxx___x <= this._xx__x_x_xxx_x_x____xx__; __x____xx_x_x__xxx___x++) {

                    _______xxxxxx__x_xx__ _xxx____xx_x__x_x_xxxxxxxx_ = __xxxx___xx_______xx_x_x._xx_xxxxxx__x_x__x_xxxx_[this._xx__x_x_xxx_x_x____xx__ - __x____xx_x_x__xxx___x];

                    if (!_xxx____xx_x__x_x_xxxxxxxx_.______x_______xx__x_xxxx)
                        continue;

                    if (_xxx____xx_x__x_x_xxxxxxxx_._xxxxx__x_xx_x_x__xx_x + _xx__xxx__x___x_x_xx__xx <= _xx_xx__xxxx__xxxx__xxx_ + ___x_xx__xxx__x__xx)
                        break; // From here up (since it's greater), there's no need to calculate further.

                    // Example: a previous label end of 40, spacing constant c and row shift -7
                    // move the candidate to 40 + c + 7.
                    _xx_xx__xxxx__xxxx__xxx_ = _xxx____xx_x__x_x_xxxxxxxx_._xxxxx__x_xx_x_x__xx_x + _xx__xxx__x___x_x_xx__xx - ___x_xx__xxx__x__xx; // So that this is right next to this bound.

                    break; // Stop here, since you've found one.
                }

                // The label shows if its start is still left of the bar end. The selected event
                // shows its label even when it has been pushed past that point.
                if (_xx_xx__xxxx__xxxx__xxx_ < this._x_xx_xx_xxxxx__x___x___) {

                    // We're good.
                    this.______x_______xx__x_xxxx = true;

                    this._x_xx__xxxx__xxxx__xxx_ = _xx_xx__xxxx__xxxx__xxx_;
                    this._xxxxx__x_xx_x_x__xx_x = this._x_xx__xxxx__xxxx__xxx_ + ___x_xx__xxx__x__xx;

                }

                else if (__xxxx___xx_______xx_x_x._x_x__xx____xx_xxxxx_x_x == this._xxxx_x_____x_xxxx____xx._xx_x___xxx__x__xxxxx__x) {

                    // Also good.
                    this.______x_______xx__x_xxxx = true;

                    this._x_xx__xxxx__xxxx__xxx_ = _xx_xx__xxxx__xxxx__xxx_;
                    this._xxxxx__x_xx_x_x__xx_x = this._x_xx__xxxx__xxxx__xxx_ + ___x_xx__xxx__x__xx;

                }

            }
            else {

                // not in focus, or is Thought outside of time window
                this.______x_______xx__x_xxxx = false;

            }



            float _____x_____xxx___x;
            // Row line, measured from one edge of the target rectangle or the opposite edge
            // depending on the controller's flag, at (row + 0.5) * 7 plus a gap of 2. Row 0 lies
            // 5.5 from the edge and row 1 lies 12.5.
            if (__xxxx___xx_______xx_x_x.____xx_x_x_xx_xx__xxx___) {

                _____x_____xxx___x = _xx__x_xxxxx___xxxxx_xx._xx_xxx____x_x___x_xxxx_ - (this._____xx_x_xx_x__x___xx__ + 0.5f) * 7 - 2;

            }
            else {

                _____x_____xxx___x = _xx__x_xxxxx___xxxxx_xx.___xx__xxxx______xxx____ + (this._____xx_x_xx_x__x___xx__ + 0.5f) * 7 + 2;

            }
            // With height 7 and y set to the line minus 3.5, the bar is centred on its row line.
            // Rows are 7 apart, so bars in neighbouring rows just touch.
            this.__xx___xxx_xx___x__x_x = new CoreFx.System.Drawing._xx__xxx__xx_xx____xx(
                this.___x___xx___xx__x_x___x_,
                _____x_____xxx___x - 3.5f, // Since its origin is at the bottom.
                this._x_xx_xx_xxxxx__x___x___ - this.___x___xx___xx__x_x___x_,
                7f
                );

        }

        /// <summary>
        /// Calculate the x for Increasing Past x Decreasing.
        /// </summary>
        private int _xx_xx_xxxx__x__xx__xxx(float ______xxx_xx_x_x_xxxxx, float ___x_xxxxxxx___xxx_xxx_x) {

            /*

            The Mind-Events are sorted from closest to furthest,
            so the furthest would be the last to be parsed.

            Start there.

            */

            for (int __x____xx_x_x__xxx___x = 5; ; __x____xx_x_x__xxx___x--) {

                // Scans rows from 5 down. The first row found occupied gives the row above it: if
                // rows 0 and 2 are taken, the result is 3. If no row is taken the index reaches -1
                // and the method returns 0; the -1 test runs first, so no lookup is made for it.
                if (__x____xx_x_x__xxx___x == -1 || this.____xx____xxxx_xx_x_x_(______xxx_xx_x_x_xxxxx, ___x_xxxxxxx___xxx_xxx_x, __x____xx_x_x__xxx___x) != null) {

                    // If row 5 itself is taken, the answer lies above it, so control moves on to
                    // an upward sweep.
                    if (__x____xx_x_x__xxx___x == 5)
                        break;
                    // 0 -------------------------------- 1 -------------------------------- 2 -------------------------------- etc.
                    return __x____xx_x_x__xxx___x + 1;

                }

            }


            /*

            Sweep down until you reach an open slot.

            */
            int openSlot = 5;
            // Climbs from row 5 until a row has no overlapping earlier entry. It always stops,
            // because each earlier entry holds only one row and there are finitely many of them.
            for (
                ;
                this.____xx____xxxx_xx_x_x_(______xxx_xx_x_x_xxxxx, ___x_xxxxxxx___xxx_xxx_x, openSlot) != null;
                openSlot++
                ) { }

            return openSlot;

        }

        /// <summary>
        /// Returns whether there is a Thought or Link rendered in this positional space. Assumes __xxxx__xxx______xx_x_x__xxx_ is __xx___xxxxx___xxx_xx__xx_.
        /// </summary>
        private _xxxx__xxx_x__xx_x__xx_._______xxxxxx__x_xx__? ____xx____xxxx_xx_x_x_(float _xxx_x___xxx____x_x__x_, float _xx_____x___xx_____xx__, int _xx_x_xx__xxxxxxxxxxx_x) {

            // Checks only entries earlier in the owner's list, nearest first, and returns the
            // first overlap it finds.
            for (int __x____xx_x_x__xxx___x = this._xx__x_x_xxx_x_x____xx__ - 1; __x____xx_x_x__xxx___x >= 0; __x____xx_x_x__xxx___x--) {

                _xxxx__xxx_x__xx_x__xx_._______xxxxxx__x_xx__ _xxx____xx_x__x_x_xxxxxxxx_ = this.__xxxx___xx_______xx_x_x._xx_xxxxxx__x_x__x_xxxx_[__x____xx_x_x__xxx___x];

                if (_xx_x_xx__xxxxxxxxxxx_x != _xxx____xx_x__x_x_xxxxxxxx_._____xx_x_xx_x__x___xx__) // If not the same x, ignore.
                    continue;

                // Both tests allow 0.1 of tolerance at the end. An entry spanning 10 to 20 blocks
                // a start at 19.8 (19.9 > 19.8) but not one at 19.95. The second test catches a
                // span that begins before the entry's start and runs past it.
                if (_xxx____xx_x__x_x_xxxxxxxx_.___x___xx___xx__x_x___x_ <= _xxx_x___xxx____x_x__x_ // If found, that is above,
                        && _xxx____xx_x__x_x_xxxxxxxx_._x_xx_xx_xxxxx__x___x___ - 0.1f > _xxx_x___xxx____x_x__x_) // and points on this
                    return _xxx____xx_x__x_x_xxxxxxxx_; // , return it.
                else if (_xxx_x___xxx____x_x__x_ <= _xxx____xx_x__x_x_xxxxxxxx_.___x___xx___xx__x_x___x_ // OR, If this point is found, above,
                        && _xx_____x___xx_____xx__ - 0.1f > _xxx____xx_x__x_x_xxxxxxxx_.___x___xx___xx__x_x___x_ ) // and this points on it
                    return _xxx____xx_x__x_x_xxxxxxxx_;


            }

            return null; // No Mind-Events are above this point.
        }

        /// <summary>
        /// (Re-)Renders the _______xxxxxx__x_xx__ to its _____x__x___xxx_xx_xxx_.
        /// </summary>
        /// <param name="_xx__xxx__xx__x_xxxx___">The _____x__x___xxx_xx_xxx_ to render this MindEvent onto.</param>
        public void __x___x________x_____x_x(CoreFx.System.Drawing._xx__xxx__xx_xx____xx _xx__xxx__xx__x_xxxx___) {

            // Turns the bar rectangle into a point with a static helper. That point's coordinate
            // is the line used for the label, the mark and the bar.
            CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx _x_x_x_x_xxxxxx_xx____x = WelreLio.__xx____x____xxxx_____xx._x____xxx___x__x___xxx._x__xx___xx_x__x_x_x_x__(this.__xx___xxx_xx___x__x_x);

            float _xx__xxx__x_x_x_x_x_xx = _x_x_x_x_xxxxxx_xx____x._xxx_xxxx___x_xx_xxx__x_;

            float _xx_xxx_____xx_x_x_xx; // The offset x on which to render the target _xx______xxxxx_x_x_x__, which slides DOWN before its creator if behind.

            float _xx_xxxx_x_x_____xx; // The offset y on which to render the target _xx______xxxxx_x_x_x__, which __xx___x__x_x___xxx_x shifts UP before its creator if behind.
            float _xxxxxx___xxx____xx; // The offset x on which to render the ___xxxx___x__xxx___x_xxx _____x__x___xxx_xx_xxx_.
            // Label offsets depend on the static mode flag. The y offset is mirrored below when
            // the controller's flip flag is set.
            if (_xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x) {

                _xx_xxxx_x_x_____xx = 12.679999f;
                _xxxxxx___xxx____xx = 2.6999998f;

            }
            else {

                _xx_xxxx_x_x_____xx = 5.5f;
                _xxxxxx___xxx____xx = -1.0799999f;

            }
            if (__xxxx___xx_______xx_x_x.____xx_x_x_xx_xx__xxx___) {

                _xx_xxxx_x_x_____xx = _xx_xxxx_x_x_____xx * -1; // Makes this shift down, if behind.

            }

            // Stays null unless a label is drawn, and a null value also suppresses the arrow.
            _xxxx__xxx_x__xx_x__xx_.__x_xx_xx_x_x__xx_xxx__? _xx_xx__x_x__x_x_xx__x = null;

            // Opacity starts at 255 and drops to 92 when another event is selected. The event's
            // last flag halves it by integer division (92 to 46, 255 to 127), and a forgotten
            // thought divides it by 3.
            int ___xxx_xxxx___x_xxxx_xxx = 255;


            if (__xxxx___xx_______xx_x_x._x_x__xx____xx_xxxxx_x_x != null && __xxxx___xx_______xx_x_x._x_x__xx____xx_xxxxx_x_x != this._xxxx_x_____x_xxxx____xx._xx_x___xxx__x__xxxxx__x)
                ___xxx_xxxx___x_xxxx_xxx = 92;


            if (this._xxxx_x_____x_xxxx____xx.___xxx_x_x_xxxx_x____x_x)
                ___xxx_xxxx___x_xxxx_xxx /= 2;


            if (this.______x_______xx__x_xxxx) {

                if (__xxxx___xx_______xx_x_x.____xx_x_x_xx_xx__xxx___) {

                    _xx_xxx_____xx_x_x_xx = this.__xx___xxx_xx___x__x_x.___xx__xxxx______xxx____ - _xx__xxx__xx__x_xxxx___.___xx__xxxx______xxx____;

                }
                else {

                    _xx_xxx_____xx_x_x_xx = _xx__xxx__xx__x_xxxx___._xx_xxx____x_x___x_xxxx_ - this.__xx___xxx_xx___x__x_x._xx_xxx____x_x___x_xxxx_;

                }
                // Space for the label is the gap between the bar and the target rectangle, on the
                // side chosen by the flip flag, less 4. In the static mode it is also multiplied
                // by the scale factor.
                _xx_xxx_____xx_x_x_xx -= 4;
                float _xxxxxx__x_xxxxxxx = _xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x ? _xx_xxx_____xx_x_x_xx * ___xxx__x___xxx_x_xxx___ : _xx_xxx_____xx_x_x_xx;
                // Starts as the event's own label, which the goal name below may replace or
                // prefix.
                string _xxxx_xxx_x____x_xxx = this._xxxx_x_____x_xxxx____xx._xxxxx____________x_x;

                // Render the ThoughtLabel.
                if (this._xxxx_x_____x_xxxx____xx.___x_x_xx___xxx_xxx_xxx_ != null) {

                    _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_? _xx_x____x__x_x____xxx_ = this.__xxxx___xx_______xx_x_x._xx__x_x_x_x_xx_x_____xx._xxx_x_____x_x__x_x____x(this._xxxx_x_____x_xxxx____xx.___x_x_xx___xxx_xxx_xxx_._xx_x__x_x_xxx__x_xx__xx).Thought;

                    // If the Thought was Forgotten.
                    if (_xx_x____x__x_x____xxx_?.ForgottenDateTime is not null) {

                        ___xxx_xxxx___x_xxxx_xxx /= 3; // Make it 3x_ less opaque

                    }

                    // Goal name fetched from the owner's context, then compared by value with the
                    // current label.
                    string __x_xxx_xxxx_______x_ = this.__xxxx___xx_______xx_x_x._xx__x_x_x_x_xx_x_____xx._xx______x___xx___x__x_(this._xxxx_x_____x_xxxx____xx.___x_x_xx___xxx_xxx_xxx_).Item;

                    // If there's a different x than the Goal's name, make it the relevanttitle
                    if (__x_xxx_xxxx_______x_ != _xxxx_xxx_x____x_xxx) {

                        // With the owner's flag set, the name is prefixed as "name - label", or
                        // used alone if the label is empty. Without the flag, the name only fills
                        // an empty label.
                        if (this.__xxxx___xx_______xx_x_x.______x_x__x_x_xx___x_) {

                            // Put the Goal below the relevanttitle
                            if (_xxxx_xxx_x____x_xxx.Length > 0)
                                _xxxx_xxx_x____x_xxx = __x_xxx_xxxx_______x_ + " - " + _xxxx_xxx_x____x_xxx;
                            else
                                _xxxx_xxx_x____x_xxx = __x_xxx_xxxx_______x_;

                        }
                        else if (_xxxx_xxx_x____x_xxx.Length == 0) {
                            _xxxx_xxx_x____x_xxx = __x_xxx_xxxx_______x_;
                        }

                    }

                }

                // Sets the owner's style colour before the text is drawn. The bar steps below
                // overwrite the same style, so this must stay ahead of the text call.
                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._x_x_xx____x__x__xx____x = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(___xxx_xxxx___x_xxxx_xxx, _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._xxx__xxx_x_____xxx_xxx_);




                // Parenthesis Block
                if (!_xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x._x__x_x_xx______x_xx__x)
                    _xx_xx__x_x__x_x_xx__x = this.__xxxx___xx_______xx_x_x._xx___x_xxx_x__xxx_xx__x(_xxxx_xxx_x____x_xxx, this._x_xx__xxxx__xxxx__xxx_ + _xxxxxx___xxx____xx, _xx__xxx__x_x_x_x_x_xx + _xx_xxxx_x_x_____xx, -1, -1, 10.799999f, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx._xx_x_xxx___x___xxxxxxx_, _xxxxxx__x_xxxxxxx, false, true, MathF.PI / 2, this._xxxx_x_____x_xxxx____xx);

                // Test Block under.
                else {

                    // Same call as the other mode but at a 45-degree angle (pi/4), positioned at
                    // the label start plus the x offset and the line plus the y offset.
                    _xx_xx__x_x__x_x_xx__x = this.__xxxx___xx_______xx_x_x._xx___x_xxx_x__xxx_xx__x(_xxxx_xxx_x____x_xxx, this._x_xx__xxxx__xxxx__xxx_ + _xxxxxx___xxx____xx, _xx__xxx__x_x_x_x_x_xx + _xx_xxxx_x_x_____xx, -1, -1, 10.799999f, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx._xx_x_xxx___x___xxxxxxx_, _xxxxxx__x_xxxxxxx, false, true, MathF.PI / 4, this._xxxx_x_____x_xxxx____xx);

                    // A short diagonal from (label start + 2, line) to (label start + 8, line - 6)
                    // is drawn at width 1.5 in the default colour, on layer 1001.
                    if (_xx_xx__x_x__x_x_xx__x.___xxxx_x___x____xx_xxxx != null) { // If this was retruncated

                        this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._xx_xxx_x__x_xxxxx__x_ = 1.5f; // Widen it.
                        this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x__xx_xx__xxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(___xxx_xxxx___x_xxxx_xxx, _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__.___xx_x___xxx__x__xx); // Red it.
                        this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x_x_xx_xx__xx__x_x_(WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__().____x_xx_x_x__x____x_xx_(this._x_xx__xxxx__xxxx__xxx_ + 2, _xx__xxx__x_x_x_x_x_xx)._x_x_x_x_xxx_xx__x_xxxx_(this._x_xx__xxxx__xxxx__xxx_ + 2 + 6, _xx__xxx__x_x_x_x_x_xx - 6).__xx_xx__xx_x_x_x_x__x_())._xxx__xx_xxxxxxx_xxx__(1001);

                    }

                }

            }

            WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _x______xx_xx_x_x;
            // The event's own colour is used when set; otherwise the colour is resolved through
            // the linked goal as above.
            if (this._xxxx_x_____x_xxxx____xx._____xxx_xxxxxx__x_xxx__ != null)
                _x______xx_xx_x_x = this._xxxx_x_____x_xxxx____xx._____xxx_xxxxxx__x_xxx__.Value;
            else
                _x______xx_xx_x_x = this._xxxx_x_____x_xxxx____xx.____x____xxx___xxxxx____(this.__xxxx___xx_______xx_x_x._xx__x_x_x_x_xx_x_____xx);

            // Derived colour: the first component is kept and the other three are halved by
            // integer division, so 200, 100, 50 become 100, 50, 25.
            WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ __xxxxx_xx_xx_x_x_____ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(
                (int)_x______xx_xx_x_x._x______x_____x_x_xxx, // The Initial Color
                _x______xx_xx_x_x.___xxx__xx_xx___x___xxx / 2, // The Sub-Initial Color
                _x______xx_xx_x_x.___xx_xx_______x_____xxx / 2,
                _x______xx_xx_x_x._xxxxx_x_x_x_____x_x___ / 2
                ); // The Ending _x_x_x__x_x__xx_xx_xx__x_ for the Bar and Bar Shadow.

            // A bar wider than 2.5 gets a 2.5-wide line in the base colour plus end caps at width
            // 5 in the derived colour. A shorter bar gets one width-5 line in the derived colour.
            if (this._x_xx_xx_xxxxx__x___x___ - this.___x___xx___xx__x_x___x_ > 2.5f) {

                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._xx_xxx_x__x_xxxxx__x_ = 2.5f; // Make the Bar 2.5x_.
                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x__xx_xx__xxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(___xxx_xxxx___x_xxxx_xxx, _x______xx_xx_x_x); // The Initial Color


                // Drawn with the bar rectangle, a 0 argument and a static mode, tagged with the
                // event and placed on layer 1001.
                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x_x_xx_xx__xx__x_x_( // Render the Bar Shadow.
                    WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__()
                        .____x_xx_x_x__x____x_xx_(this.___x___xx___xx__x_x___x_, _xx__xxx__x_x_x_x_x_xx) // From this _x_x_x__x_
                        ._x_x_x_x_xxx_xx__x_xxxx_(this._x_xx_xx_xxxxx__x___x___, _xx__xxx__x_x_x_x_x_xx) // To this _x_x_x__x_
                        .__xx_xx__xx_x_x_x_x__x_() // Confirm
                        )
                    .___xxxx_xx____xx__xx_xx(__xx___xxx_xx___x__x_x, 0, WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__.__xx____x____x_xxxx__x_xxxx) // Use the __xx___xxxxx___xxxxx_xx.___x_x_x_xx_x
                    ._xx__xxx____x__x__xxxx_(this._xxxx_x_____x_xxxx____xx)
                    ._xxx_xxx___xx_xxx_xx__(1001);

                // The style is switched before the end caps are drawn, so they take the derived
                // colour and width 5.
                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x__xx_xx__xxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(___xxx_xxxx___x_xxxx_xxx, __xxxxx_xx_xx_x_x_____); // The Ending _x_x_x__x_
                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._xx_xxx_x__x_xxxxx__x_ = 5f; // Make the Bar its prior x_.

                // Two segments covering the first and the last 2.5 units of the bar.
                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x_x_xx_xx__xx__x_x_( // Render the Bar Shadow Edges.
                    WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__()
                        .____x_xx_x_x__x____x_xx_(this.___x___xx___xx__x_x___x_, _xx__xxx__x_x_x_x_x_xx) // From this _x_x_x__x_
                        ._x_x_x_x_xxx_xx__x_xxxx_(this.___x___xx___xx__x_x___x_ + 2.5f, _xx__xxx__x_x_x_x_x_xx) // To this _x_x_x__x_
                        .____x_xx_x_x__x____x_xx_(this._x_xx_xx_xxxxx__x___x___ - 2.5f, _xx__xxx__x_x_x_x_x_xx) // From this _x_x_x__x_
                        ._x_x_x_x_xxx_xx__x_xxxx_(this._x_xx_xx_xxxxx__x___x___, _xx__xxx__x_x_x_x_x_xx) // To this _x_x_x__x_
                        .__xx_xx__xx_x_x_x_x__x_() // Confirm
                        )
                    ._xxx__xx_xxxxxxx_xxx__(1001);


            }
            else {

                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x__xx_xx__xxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(___xxx_xxxx___x_xxxx_xxx, __xxxxx_xx_xx_x_x_____); // The Ending _x_x_x__x_
                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._xx_xxx_x__x_xxxxx__x_ = 5f; // Make the Bar its prior x_.
                // The rectangle passed on to the draw call has one field lowered by 1 and another
                // raised by 2 from the bar rectangle's values.
                CoreFx.System.Drawing._xx__xxx__xx_xx____xx __xxxx_x___xx__x__x__xx = this.__xx___xxx_xx___x__x_x;
                __xxxx_x___xx__x__x__xx._x_x__x__x___x___x_xx -= 1;
                __xxxx_x___xx__x__x__xx._x_xxx_____x__x_xxx___x_ += 2;

                this.__xxxx___xx_______xx_x_x._xxx__x___xx___x__x_x_._____x_x_xx_xx__xx__x_x_( // Render the Bar Shadow.
                    WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__()
                        .____x_xx_x_x__x____x_xx_(this.___x___xx___xx__x_x___x_, _xx__xxx__x_x_x_x_x_xx) // From this _x_x_x__x_
                        ._x_x_x_x_xxx_xx__x_xxxx_(this._x_xx_xx_xxxxx__x___x___, _xx__xxx__x_x_x_x_x_xx) // To this _x_x_x__x_
                        .__xx_xx__xx_x_x_x_x__x_() // Confirm
                        )
                    .___xxxx_xx____xx__xx_xx(__xxxx_x___xx__x__x__xx, 0, WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__.__xx____x____x_xxxx__x_xxxx) // Use the __xx___xxxxx___xxxxx_xx.___x_x_x_xx_x
                    ._xx__xxx____x__x__xxxx_(this._xxxx_x_____x_xxxx____xx)
                    ._xxx_xxx___xx_xxx_xx__(1001);

            }

            // Render the Arrow
            if (
                    __xxxx___xx_______xx_x_x._x_x__xx____xx_xxxxx_x_x == this._xxxx_x_____x_xxxx____xx._xx_x___xxx__x__xxxxx__x &&
                    _xx_xx__x_x__x_x_xx__x != null
                ) {

                // The arrow is drawn only for the selected event whose label was drawn, anchored
                // at the target rectangle's edge field.
                _x______x__x___xx___x__x(_xx_xx__x_x__x_x_xx__x, _xx__xxx__xx__x_xxxx___.___xx__xxxx______xxx____);

            }

        }

    }

}
