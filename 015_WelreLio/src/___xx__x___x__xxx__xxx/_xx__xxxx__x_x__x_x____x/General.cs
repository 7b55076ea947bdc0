/*
 * Five toggle commands. Each flips one boolean on the shared object
 * _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_ and then walks the views returned by
 * _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty), so each view picks up the new
 * value. The _x_x_xx__xxx__xxx_xx_ override reports the flag's current value. The
 * ___x_xxxxx_xxx__x_xx_xx_ override writes the negated value before any view is touched. Four
 * commands then call __x_x_x___x_xx__x___xx_ on each view's _x_x_xxxx___x_x_x_xxx, while the
 * toolbar command calls _x__xx_______x__xxx__x_(true) instead.
 */
using System;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_.____x_xxxxxx_x__x_xx___;
using Xwt;
using static WelreLio.___x__xx_xxx__x__xx_xx_._xx__xxx__xx__xxx;
using static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x_xx___x_xx_xx_xx;
using static WelreLio._x_x___xxx_xx___xxx__x_.____x_xxxxxx_x__x_xx___._x__x_x_x____xx__xx____x;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Notes.ShowLabel")]
    public class ShowLabelCommand : _x___xx_x_xx__xxx___xx_x
    {
        /// <summary>
        /// Reports true only when the flag is set and _xx_x_xx_____xx_x__xxx_x also returns true,
        /// so a set flag reads as false wherever this command is unavailable.
        /// </summary>
        public override bool _x_x_xx__xxx__xxx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            return _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xxx__xx__xx__xxxx_x && _xx_x_xx_____xx_x__xxx_x(context);
        }

        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            // Refuses when the base class refuses or when the current value read from
            // _x_xxx____x_x_x_xxxx_xxx equals TreeRoot; in every other case the answer is a
            // second, separate settings flag.
            if (!base._xx_x_xx_____xx_x__xxx_x(context)
                || _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__._xxxxxx_xxx_xxxxxx_x__xx._x___xx__x_x___xxx___x._x_xx__xxxx_xxxx____x__ == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.TreeRoot)
                return false;

            return _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xxx_xxx____xx__xx___x;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            // The flag must be written before the loop below, because the views refresh from the
            // shared setting and would otherwise redraw with the old value.
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xxx__xx__xx__xxxx_x = !_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xxx__xx__xx__xxxx_x;
            // Every command in this file passes Guid.Empty to the same lookup and refreshes each
            // view it returns.
            foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                view._x_x_xxxx___x_x_x_xxx.__x_x_x___x_xx__x___xx_();
        }
    }

    [___x_________xxxx______x("Notes.CompactToolbar")]
    public class CompactToolbarCommand : _x___xx_x_xx__xxx___xx_x
    {
        public override bool _x_x_xx__xxx__xxx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            return _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__x__x_____x_x__x__xx_;
        }

        /// <summary>
        /// Overridden to return true unconditionally, with no base-class check, unlike
        /// ShowLabelCommand.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            return true;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__x__x_____x_x__x__xx_ = !_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__x__x_____x_x__x__xx_;
            foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                view._x_x_xxxx___x_x_x_xxx._x__xx_______x__xxx__x_(true);
        }
    }

    [___x_________xxxx______x("Notes.ShowMappedLinks")]
    public class ShowMappedLinksCommand : _x___xx_x_xx__xxx___xx_x
    {
        public override bool _x_x_xx__xxx__xxx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            // Has no _xx_x_xx_____xx_x__xxx_x override, so availability comes entirely from the
            // base class; the same holds for the two commands below.
            return _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x____x_x_x_xxx_xx;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x____x_x_x_xxx_xx = !_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x____x_x_x_xxx_xx;
            foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                view._x_x_xxxx___x_x_x_xxx.__x_x_x___x_xx__x___xx_();
        }
    }

    [___x_________xxxx______x("Notes.ShowBacklinks")]
    public class ShowBacklinksCommand : _x___xx_x_xx__xxx___xx_x
    {
        public override bool _x_x_xx__xxx__xxx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            return _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__x_x_xx_xxxxx_____x;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__x_x_xx_xxxxx_____x = !_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__x_x_xx_xxxxx_____x;
            foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                view._x_x_xxxx___x_x_x_xxx.__x_x_x___x_xx__x___xx_();
        }
    }

    [___x_________xxxx______x("Notes.ShowUnlinkedMentions")]
    public class ShowUnlinkedMentionsCommand : _x___xx_x_xx__xxx___xx_x
    {
        public override bool _x_x_xx__xxx__xxx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            return _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx__xx__xx_x_x___xx;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx__xx__xx_x_x___xx = !_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx__xx__xx_x_x___xx;
            foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                view._x_x_xxxx___x_x_x_xxx.__x_x_x___x_xx__x___xx_();
        }
    }
}
