/*
 * Implements a command that asks for a name, creates a brain with it and then may show a random
 * tip. A created brain goes to a registered handler if one exists, else to the current window,
 * else it is opened directly. The tip step runs whenever a non-blank name was entered, even if
 * creation returned null.
 */
using System;
using WelreLio.______x__x________xxxx__x.___xx__x___xx__xxx____;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x__x__x__x_x_x____xx___;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____ {
    [___xx__xxxxx_xxxx_x___xx("Brain.CreateBrain")]
    public class _xx_x__xx__x_xxxx__x__x : _xxx_xx___xxxx___x_x__x {
        /// <summary>
        /// The dialog is kept in a field, so the last instance stays referenced after execution
        /// returns.
        /// </summary>
        private _x_xxxx__x___x_x_xx__xx _nameDialog;

        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x context) {
            if (__xx__xx_xxxxxxx__xxxx__.IsNoteGenerationInProgress ||
                __xx__xx_xxxxxxx__xxxx__.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }
            return __xx_x___xx_xxx_x____x.____xx__xxxx__x__xx____;
        }

        protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x context) {
            string brainName = null;
            // The dialog reports the entered name through this callback, and showing it blocks
            // until it closes. brainName is therefore set, or still null, by the next check.
            _nameDialog = new _x_xxxx__x___x_x_xx__xx(name => brainName = name);
            _nameDialog._xxxx____xx___xxx_xx__xx(_xx__x_x_xx__xxx_x_xx_);
            if (!string.IsNullOrWhiteSpace(brainName)) {
                WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xxxxx__x____xx_xx brain = __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xx___x____xx_xx__xxxxx_(__xx_x___xx_xxx_x____x.___xxx__x__xxxxxx__xxx_, brainName);
                if (brain != null) {
                    // Dispatch priority is handler first, then the window with true, then a direct
                    // open. Exactly one of the three receives the brain.
                    if (_x___x__x_xxx_xxx__x__xx.___xxx__x__x____x_xx_ != null) {
                        _x___x__x_xxx_xxx__x__xx.___xxx__x__x____x_xx_._____x__x_x_xx.Invoke(brain);
                    } else if (_xx__x_x_xx__xxx_x_xx_ != null) {
                        _xx__x_x_xx__xxx_x_xx_._x__________xxxx__xx_x(brain, true);
                    } else {
                        _x___x__x_xxx_xxx__x__xx._xxxxxx__x_xxxxxx_xx_(brain, null, null);
                    }
                }
                // When tips exist, one is picked uniformly at random; with three tips, Next(3)
                // returns 0, 1 or 2. The follow-up object is created and shown only when more than
                // one tip is available.
                var tips = _xx_x____x_xx_xx__x___.__x_xxx_x_xx_x__x__xxxx(null);
                if (tips.Length > 0) {
                    _xx_x____x_xx_xx__x___ tip = tips[new Random().Next(tips.Length)];
                    tip.___xx____xx____x_xxxxx__();
                    if (tips.Length > 1) {
                        __xx_x___xx_xxx_x____x.____xxx__xx___xx_____x_ = new _xx___x_x___xx_xx_xx___x(_xx_x_x__x__xxxx______xx,
                            _xx___x_x___xx_xx_xx___x._xxxxx_x__x_x_x_x__x_xxx._x___xx_xx_xxx___x_x, tip);
                        __xx_x___xx_xxx_x____x.____xxx__xx___xx_____x_._x_xxx___x__x______x_xxx(_xx__x_x_xx__xxx_x_xx_);
                        __xx_x___xx_xxx_x____x.____xxx__xx___xx_____x_.___xxx_x___x__xxxx__x_x_();
                    }
                }
            }
        }
    }
}
