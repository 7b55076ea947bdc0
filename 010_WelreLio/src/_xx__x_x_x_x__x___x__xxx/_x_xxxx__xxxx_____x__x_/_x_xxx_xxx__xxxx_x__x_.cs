/*
 * Drives a stage controller through polling. A caller keeps invoking _x_xx_____xxx_x___xx_x, which
 * returns true and advances the timed interpolations and a decaying rate while any tween flag, the
 * dirty flag or a nonzero rate is set, or once more than 60 seconds have passed since the last
 * step. Every change goes through __xx__xx__x___x_xx_x___, which sets the dirty flag
 * _x_____x__x_xxx_xx_x___x, and _xx_x_xxxxx__xxxxx_x_x_x turns that flag into one full rebuild.
 * The timestamp __x_xxx_xx__x__xxxx__ is shared by the idle check and the step, so each step
 * consumes the time since the previous one.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xxxx__xxxx_____x__x_ {
    public partial class _x_xxx_xxx__xxxx_x__x_ : WelreLio.____x___xx__xxxxx__xxxxx.IStageController {
        public System.Nullable<System.Guid> _xx_x____x__x_xx__x_xx_x { get; private set; }
        /// <summary>
        /// Writing here also overwrites _xx_x____x__x_xx__x_xx_x, which has no public setter, and
        /// then marks the controller dirty, so the two ids match right after such a write.
        /// </summary>
        public System.Nullable<System.Guid> _xxxxx__xx_xxxx____xx_x {
            get => this.__x_xx_x__xxx_x__xxxx_x_;
            set {
                this.__x_xx_x__xxx_x__xxxx_x_ = value;
                this._xx_x____x__x_xx__x_xx_x = value;
                this.__xx__xx__x___x_xx_x___();
            }
        }

        private bool _x_xx_xx__x__xx_xxxxx___ {
            get => this.___x_x__x__xxx_xxxxxxxx_;
            set {
                // Returning early on an unchanged value keeps repeated assignments from re-running
                // the range adjustment below.
                if (this.___x_x__x__xxx_xxxxxxxx_ == value) return;
                this.___x_x__x__xxx_xxxxxxxx_ = value;

                // Only when _xx_x___x___xx_______x_x is set is _xx__xxxx___xxx_xxxxx_x_ checked.
                // Turning on with it below _x_x_xxxxx_xxxxx___ passes that bound to
                // __x_xx_xxxx_xxx_x_xxx_x. Turning off with it above __x__xxx__xxxxxx_x__xxx
                // passes that bound instead. Both calls use _xx__x__xxxx__xx_x___xx_ as the second
                // argument.
                if (this._xx_x___x___xx_______x_x) {
                    if (this.___x_x__x__xxx_xxxxxxxx_ && this._xx__xxxx___xxx_xxxxx_x_ < _x_xxx_xxx__xxxx_x__x_._x_xxxx_xxx___x__x__xx._x_x_xxxxx_xxxxx___) {
                        this.__x_xx_xxxx_xxx_x_xxx_x(_x_xxx_xxx__xxxx_x__x_._x_xxxx_xxx___x__x__xx._x_x_xxxxx_xxxxx___,
                        _x_xxx_xxx__xxxx_x__x_._x_xxxx_xxx___x__x__xx._xx__x__xxxx__xx_x___xx_);
                    } else if (!this.___x_x__x__xxx_xxxxxxxx_ && this._xx__xxxx___xxx_xxxxx_x_ > _x_xxx_xxx__xxxx_x__x_._x_xxxx_xxx___x__x__xx.__x__xxx__xxxxxx_x__xxx) {
                        this.__x_xx_xxxx_xxx_x_xxx_x(_x_xxx_xxx__xxxx_x__x_._x_xxxx_xxx___x__x__xx.__x__xxx__xxxxxx_x__xxx,
                        _x_xxx_xxx__xxxx_x__x_._x_xxxx_xxx___x__x__xx._xx__x__xxxx__xx_x___xx_);
                    }
                }
            }
        }

        private bool _xxx_x_x_xx_xx___x_x_x_x() {
            // Any of the four tween flags, a pending rebuild or a nonzero rate counts as work that
            // needs another step.
            if (this._xxx_xxxxx_____x_xxx_xx_ ||
            this._xx_xx__x___x_x___xxxxx_ ||
            this.___x__xx____x_xx_x____x_ ||
            this._x______xx___x__xxx__xxx ||
            this._x_____x__x_xxx_xx_x___x ||
            this._xxx_xxx_xx_xxxxxxx_xx__ != 0.0) return true;

            // With nothing active, a gap of over 60 seconds still returns true, so one step runs
            // and resets the timestamp; for example, a last step 75 s ago gives true and one 30 s
            // ago gives false.
            if ((System.DateTime.UtcNow - this.__x_xxx_xx__x__xxxx__).TotalSeconds > 60.0) {
                return true;
            }

            return false;
        }

        public void _x_x_x__xx_x_xxx_x__xx() {
            this.__xx__xx__x___x_xx_x___();
        }

        /// <summary>
        /// This is the shared change hook for the setters and tween blocks here; the rebuild itself
        /// waits until _xx_x_xxxxx__xxxxx_x_x_x is called.
        /// </summary>
        private void __xx__xx__x___x_xx_x___() {
            this._x_____x__x_xxx_xx_x___x = true;
            this.___x__x___xxxxx__xx_x__x();
        }

        public System.Action ____xx_____x___xxx__x_x_ { get; set; }

        public void ___x__x___xxxxx__xx_x__x() {
            // The callback runs only when it and __x_x__x_x_xxx_xx_x_x___ are both non-null and
            // the idle check returns false, meaning no tween, no rate, no pending rebuild and a
            // step within the last 60 seconds.
            if (this.____xx_____x___xxx__x_x_ != null && this.__x_x__x_x_xxx_xx_x_x___ != null) {
                if (this._xxx_x_x_xx_xx___x_x_x_x()) return;

                this.____xx_____x___xxx__x_x_?.Invoke();
            }
        }

        private void _xx____x____xxx_x__xx_x_() {
            this.__x_x__x_x_xxx_xx_x_x___._x_x_x_xxxx______xxx_x_x();

            this._x__xx_xxx___xx_____();
            this._x_xxx__xx_xx__xxxxx_x_(this.___x_________xx___x____, this.__xx_xx_x__x__x__xx__, this.____x_x__xx_xx__x_xxx_x);
            this.____x_xx_xx_x_xx_____xxx(this.____x_x__xx_xx__x_xxx_x);
            this.____xx_x___x__xx___xx___(this.____x_x__xx_xx__x_xxx_x);
            this._x____x__xxxxx_xx__xx_x();
            this._xx______xxx___xx____x__();

            // The flag is cleared only after every step has returned, so if one throws it stays
            // set and the next _xx_x_xxxxx__xxxxx_x_x_x repeats the whole rebuild.
            this._x_____x__x_xxx_xx_x___x = false;
        }

        public void _xx_x_xxxxx__xxxxx_x_x_x() {
            if (this._x_____x__x_xxx_xx_x___x) {
                this._xx____x____xxx_x__xx_x_();
            }
        }

        /// <summary>
        /// Returns true while work remains, so the caller knows to keep polling; false means the
        /// step was skipped.
        /// </summary>
        public bool _x_xx_____xxx_x___xx_x() {
            if (this._xxx_x_x_xx_xx___x_x_x_x()) {
                this.__xxx____x_x_x_xxx_x_xxx(); //animate.
                return true;
            }
            return false;
        }

        private void __xxx____x_x_x_xxx_x_xxx() {
            System.DateTime utcNow = System.DateTime.UtcNow;
            // These are the seconds since the previous step and are used only by the rate block;
            // the tweens measure from their own start times.
            double elapsedSeconds = (utcNow - this.__x_xxx_xx__x__xxxx__).TotalSeconds;

            if (this._xxx_xxxxx_____x_xxx_xx_) {
                // The tween blocks share one pattern. While start plus duration is still in the
                // future, the helper gets the elapsed time, the start value, the change and the
                // duration. Once the tween expires, the value snaps to its target and the flag is
                // cleared, so the last frame lands exactly on the target.
                if (this._xx_xx_xx__x____x___xxxx + System.TimeSpan.FromSeconds(this.__x_x_x______x__xxxx) > utcNow) {
                    this.__x_xxx___xx_x_x___x__ =
                    WelreLio.____x___xx__xxxxx__xxxxx._x_______x____xx_x__xxx_._xx__xxx__x_x_x_x_xx___x((utcNow - this._xx_xx_xx__x____x___xxxx).TotalSeconds,
                    this.__xx__xx___xx_xxxx_x_xx, // From
                    this.__x_____x_xx_x__x__x____ - this.__xx__xx___xx_xxxx_x_xx, //difference
                    this.__x_x_x______x__xxxx); //over duration
                } else {
                    this.__x_xxx___xx_x_x___x__ = this.__x_____x_xx_x__x__x____;
                    this._xxx_xxxxx_____x_xxx_xx_ = false;
                }
                // Marking dirty even on the expiring frame means the snapped final value is also
                // rebuilt.
                this.__xx__xx__x___x_xx_x___();
            }

            if (this._xx_xx__x___x_x___xxxxx_) {
                if (this._xxxx_x__x_x___x_xx_xx_x + System.TimeSpan.FromSeconds(this._x_x_____x_x_____xxxx_) > utcNow) {
                    this._____xxx__xx__x__x_xx_xx =
                    WelreLio.____x___xx__xxxxx__xxxxx._x_______x____xx_x__xxx_._xx__xxx__x_x_x_x_xx___x((utcNow - this._xxxx_x__x_x___x_xx_xx_x).TotalSeconds,
                    this._xx_xxxxx____xx_xx___x_, // From
                    this._xxxxx___x_x_x_x__xx_ - this._xx_xxxxx____xx_xx___x_, //difference
                    this._x_x_____x_x_____xxxx_); //over duration
                } else {
                    this._____xxx__xx__x__x_xx_xx = this._xxxxx___x_x_x_x__xx_;
                    this._xx_xx__x___x_x___xxxxx_ = false;
                }
                this.__xx__xx__x___x_xx_x___();
            }

            if (this._x______xx___x__xxx__xxx) {
                // This tween starts at 1 with a change of -1, so it heads toward 0. On expiry only
                // the flag is cleared, and the value keeps the last computed result.
                if (this._xxx_x__x____xx____x__ + System.TimeSpan.FromSeconds(this.__xx_x_x_xx____x_x_x_x_) > utcNow) {
                    this._xxx__________x_xxx_xx__ =
                    WelreLio.____x___xx__xxxxx__xxxxx._x_______x____xx_x__xxx_._xx__xxx__x_x_x_x_xx___x((utcNow - this._xxx_x__x____xx____x__).TotalSeconds,
                    1, // From
                    -1, //difference
                    this.__xx_x_x_xx____x_x_x_x_); //over duration
                } else {
                    this._x______xx___x__xxx__xxx = false;
                }
                this.__xx__xx__x___x_xx_x___();
            }

            if (this.___x__xx____x_xx_x____x_) {
                if (this.____xx___xx___x_x__xxxxx + System.TimeSpan.FromSeconds(this.___x_x_x_x_____x__xx___) > utcNow) {
                    this._x__xx____________xx_x =
                    WelreLio.____x___xx__xxxxx__xxxxx._x_______x____xx_x__xxx_._xx__xxx__x_x_x_x_xx___x((utcNow - this.____xx___xx___x_x__xxxxx).TotalSeconds,
                    this._xxxx__x_____xx_xxx_xxxx, // From
                    this._xx__xxxx___xxx_xxxxx_x_ - this._xxxx__x_____xx_xxx_xxxx, //difference
                    this.___x_x_x_x_____x__xx___); //over duration
                } else {
                    this._x__xx____________xx_x = this._xx__xxxx___xxx_xxxxx_x_;
                    this.___x__xx____x_xx_x____x_ = false;
                }
                this.__xx__xx__x___x_xx_x___();
            }

            // The rate adds elapsedSeconds * rate / __x_xxx___xx_x_x___x__, the field the first
            // tween drives; for example, 0.5 s at rate 2 with a divisor of 4 adds 0.25.
            if (this._xxx_xxx_xx_xxxxxxx_xx__ != 0) {
                this._____xxx__xx__x__x_xx_xx +=
                elapsedSeconds *
                this._xxx_xxx_xx_xxxxxxx_xx__ /
                this.__x_xxx___xx_x_x___x__;

                // With __x_xx__x_x_xx_x__xx___ at zero, the rate decays in steps. The countdown
                // loses the elapsed time, and each period that has run out multiplies the rate by
                // __x_x__x_x_xxxxxxx_x_x_ and adds __x___xx__xx_x_xxx_x_x__ back, so a long gap
                // applies several decays in one step.
                if (this.__x_xx__x_x_xx_x__xx___ == 0) {
                    this.__xx__x_x___x__x_x_xxx_x -= elapsedSeconds;

                    while (this.__xx__x_x___x__x_x_xxx_x <= 0) {
                        this._xxx_xxx_xx_xxxxxxx_xx__ *= _x_xxx_xxx__xxxx_x__x_._x_xxxx_xxx___x__x__xx.__x_x__x_x_xxxxxxx_x_x_;
                        this.__xx__x_x___x__x_x_xxx_x += _x_xxx_xxx__xxxx_x__x_._x_xxxx_xxx___x__x__xx.__x___xx__xx_x_xxx_x_x__;
                    }

                    // Snapping to exactly zero ends the decay; any nonzero rate, however small,
                    // keeps the idle check returning true.
                    if (System.Math.Abs(this._xxx_xxx_xx_xxxxxxx_xx__) < _x_xxx_xxx__xxxx_x__x_._x_xxxx_xxx___x__x__xx._x__x____x_xx__xx___) {
                        this._xxx_xxx_xx_xxxxxxx_xx__ = 0; //Too small to notice.
                    }
                } else if (this._x___xxx_x__xx_xx_xxx__ != null) {
                    // In this branch the rate is not decayed, and when _x___xxx_x__xx_xx_xxx__ is
                    // set, _________x_xxxx___xxx's _x__x_xxxx_xx_____xx_x_ is passed on.
                    this._x_x__xxxx_xx_x_xxxxx_xx(
                    this._________x_xxxx___xxx._x__x_xxxx_xx_____xx_x_);
                }

                this.__xx__xx__x___x_xx_x___();
            }
            // The timestamp is stored last, so the next step's elapsedSeconds and the 60-second
            // check both count from this step.
            this.__x_xxx_xx__x__xxxx__ = utcNow;
        }

        public bool _x_x__x__x_____x__xx_xx_() { return true; }

        /// <summary>
        /// Applies a new selection. The bool is assigned through its property so the range
        /// adjustment runs, and _x___xxx_x__xx_xx_xxx__ is set or nulled according to the runtime
        /// type of ____x_x_x_xx_x____x__x, which decides whether the rate block calls
        /// _x_x__xxxx_xx_x_xxxxx_xx.
        /// </summary>
        private void _x_xxx____x_x_x__x_xxx(WelreLio.____x___xx__xxxxx__xxxxx.__xx____x____x__________ ____x___x_x_x___x___x__) {
            this._x_xx_xx__x__xx_xxxxx___ = this.__xx_xxx__xx_xx__x_x.__xx_x__x_xxx_x_xxxx___(____x___x_x_x___x___x__.____xx__x_xxxxxx____x__x);
            this._____xx_xx_xxxx_xxxxxxx = ____x___x_x_x___x___x__.____xx__x_xxxxxx____x__x;
            this.__x____xxxx_xx_____xx_ = this.___x_____x____xx_x__xx_x(
            this.____xxx____xx___xxxxx__x(this._____xx_xx_xxxx_xxxxxxx._x__x_xxxx_xx_____xx_x_));
            if (____x___x_x_x___x___x__.____x_x_x_xx_x____x__x is _x_xxx_xxx__xxxx_x__x_._x__xx_xxx_x_xx_____xx_x) {
                _x_xxx_xxx__xxxx_x__x_._x__xx_xxx_x_xx_____xx_x worldMarkedPoint = ____x___x_x_x___x___x__.____x_x_x_xx_x____x__x as _x_xxx_xxx__xxxx_x__x_._x__xx_xxx_x_xx_____xx_x;
                this._x___xxx_x__xx_xx_xxx__ = worldMarkedPoint._x_xxx_x____x__x___xx___;
            } else this._x___xxx_x__xx_xx_xxx__ = null;
            // Dirty is marked once, after all fields are updated, so the single rebuild sees the
            // complete selection.
            this.__xx__xx__x___x_xx_x___();
        }
    }
}
