/*
 * Remembers whether the most recent clipboard action was a cut or a copy, and uses that when items
 * are later pasted. Copy and cut both send their items through CopyItems, which passes on only
 * five item kinds. Both also set the shared _isCut flag, which stays in force for every later
 * paste until the next copy or cut. The two paste methods pick a kind and a same-brain flag, ask
 * the store to do the work, and act further only when the result succeeded, holds at least one
 * attachment and the last action was a cut.
 */
using System.Collections.Generic;
using System.Linq;

using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._x____xx_x__x_____x__;

using __xxx_xx_x_x_xx_x____x_x = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x;
using _xxxxxxxx___xxxxx_xx_x_ = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxxxxxxx___xxxxx_xx_x_;
using _x____xxxx_x__x__xxx_x__ = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__;
using IAttachmentSource = WelreLio.Core.Model.IAttachmentSource;
using __xx____xx__xxxxx_x___xx = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    /// <summary>
    /// Helps copying to the clipboard.
    /// </summary>
    public class _____x_x_x___x_xxxxxx_
    {

        /// <summary>
        /// Set by each copy or cut call and read by every later paste; it is never reset by a
        /// paste, so one cut governs all pastes until the next copy or cut.
        /// </summary>
        bool _isCut;

        void CopyItems(List<_xxxxx____xxx___x____> items)
        {
            // Items whose kind is not one of these five values are dropped before reaching the
            // clipboard helper, so an input list made only of other kinds gives an empty list.
            _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.______xxx_x_x____x____x_(items.Where(item => item.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x._______x__x_xx_x_ || item.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.__x_x_xx__xxx_xxx__x_ || item.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.___x_xx______x__x || item.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.__x__x_xx__xxxxxxx_x_ || item.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.__x__x_xx___________x_x).ToList());
        }

        public void ____x_x_xx__x_xx__x(List<_xxxxx____xxx___x____> __x__xx_x_____x__xxxxxxx)
        {
            // The flag is set before the items are handed on, so it already matches this action
            // when a paste follows.
            _isCut = false;
            CopyItems(__x__xx_x_____x__xxxxxxx);
        }

        public void _x__x___xxx_____x_x(List<_xxxxx____xxx___x____> _xxx_xxxxx___xxx_xxxxxx)
        {
            _isCut = true;
            CopyItems(_xxx_xxxxx___xxx_xxxxxx);
        }

        public void ____xx_x_x_x_xxx_____xx_()
        {
            // After a copy the clipboard keeps its contents, so the same items can be pasted
            // again.
            if (_isCut)
            {
                // clear the clipboard if that was a cut command, which would remove the items 
                Xwt.Clipboard.Clear();
            }
        }

        public void ____x_xx___xx___xx_xxxx(_xxxxx____xxx___x____ _x___xx__xx_x__xx___xx_)
        {
            var store = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;
            // Three item kinds map to the first kind value, and every other kind falls back to the
            // second.
            _xxxxxxxx___xxxxx_xx_x_ kind =
                _x___xx__xx_x__xx___xx_.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.__x__x_xx___________x_x || _x___xx__xx_x__xx___xx_.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.__x_x_xx__xxx_xxx__x_
                || _x___xx__xx_x__xx___xx_.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.__x__x_xx__xxxxxxx_x_
                ? _xxxxxxxx___xxxxx_xx_x_.___xx__xxx_xxx_____xx
                : _xxxxxxxx___xxxxx_xx_x_.______xxxx___xxx__x_;
            // The cast assumes the item's field holds that type. Otherwise it throws
            // InvalidCastException.
            bool sameBrain = ((_x____xxxx_x__x__xxx_x__)_x___xx__xx_x__xx___xx_._______xx_x___xxx_xx_x_).BrainId == _x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx.___xx__xxx_xxxxx__x__x__;
            // The item's single value goes into one-element arrays, so each call handles exactly
            // one item.
            var result = store.__xxxxxxx____x__xx_x_xxx(__xx__x__xx____x__xx_x.____xxxxxxxxxxxx_x_x_xx(kind, new string[] { _x___xx__xx_x__xx___xx_.__xxx__x____xx___x__xx }), _x__x___xx_x_xxxxxx__xx.__xxx__x___x__x_x_x___x_, false, sameBrain, new string[] { _x___xx__xx_x__xx___xx_.__xxx__x____xx___x__xx });
            // All three conditions must hold. A failed result, an empty attachment list or a plain
            // copy skips the follow-up calls.
            if (result.___x__x____x__x_xxx_x___() && result.Data.Attachments.Count > 0 && _isCut)
            {
                _xx____xx__x__x__x_xx_x_._xx___xx___xxx__xx___x_(_x___xx__xx_x__xx___xx_.__xxx__x____xx___x__xx);
                __xx_____xx_xx_xx____xx_._____xx_xx__x__xx_xx__(_x___xx__xx_x__xx___xx_.__xxx__x____xx___x__xx);
                store.__x__x__xx_xxx_x_xxxxx_x(_x___xx__xx_x__xx___xx_.__xx_x__x_x__xx_____x__x, true);
            }
        }

        public __xx____xx__xxxxx_x___xx ___________xxxx__xx___(IAttachmentSource _xxx___xx_x_x_x_x____x_, _xxxxx____xxx___x____ _x_x_x____x__x___x_xx_x_)
        {
            var store = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;
            _xxxxxxxx___xxxxx_xx_x_ kind =
                _x_x_x____x__x___x_xx_x_.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.__x__x_xx___________x_x || _x_x_x____x__x___x_xx_x_.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.__x_x_xx__xxx_xxx__x_
                || _x_x_x____x__x___x_xx_x_.__xx_xxx_xxxx___xx_x___ == __xxx_xx_x_x_xx_x____x_x.__x__x_xx__xxxxxxx_x_
                ? _xxxxxxxx___xxxxx_xx_x_.___xx__xxx_xxx_____xx
                : _xxxxxxxx___xxxxx_xx_x_.______xxxx___xxx__x_;
            // Unlike the paste above, this compares the item's brain with the given source's
            // BrainId rather than with a static one.
            bool sameBrain = ((_x____xxxx_x__x__xxx_x__)_x_x_x____x__x___x_xx_x_._______xx_x___xxx_xx_x_).BrainId == _xxx___xx_x_x_x_x____x_.BrainId;
            // The third argument is passed as its type's default value.
            var result = store._x__x__x_xx_xx_xx___x_x(_xxx___xx_x_x_x_x____x_, __xx__x__xx____x__xx_x.____xxxxxxxxxxxx_x_x_xx(kind, new string[] { _x_x_x____x__x___x_xx_x_.__xxx__x____xx___x__xx }), default(_x__x___xx_x_xxxxxx__xx), sameBrain, new string[] { _x_x_x____x__x___x_xx_x_.__xxx__x____xx___x__xx });
            if (result.___x__x____x__x_xxx_x___() && result.Data.Attachments.Count > 0 && _isCut)
            {
                store.__x__x__xx_xxx_x_xxxxx_x(_x_x_x____x__x___x_xx_x_.__xx_x__x_x__xx_____x__x, true);
            }
            // The result is returned whether or not it succeeded, so callers must check it
            // themselves.
            return result;
        }
    }

}
