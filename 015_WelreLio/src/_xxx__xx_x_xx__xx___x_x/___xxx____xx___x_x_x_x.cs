/*
 * Filters a list of attachments into a static holder in copy or cut mode, then passes single
 * attachments to a service that builds a location-based path for them. A private cut flag links
 * the steps: _xxxx_____xxxx_xx_x_x__ clears it and ___xx_x_xx____xx__x___x sets it. The clipboard
 * clear and both service methods read that flag, so one of those two calls must run first. Two
 * small classes carry a string tag on classes and one settable value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._x_____x_xxxxxx__xx___x;
using _x_________xxx___xx_xxx_ = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using ______xx_____xx______xxx = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class ___xx__xx__xx___xxx_x_x
    {
        /// <summary>
        /// Explicit values 0 to 3 fix each member's number, so reordering members does not change
        /// stored or cast integers.
        /// </summary>
        public enum ___x__x_x____xxxxx______
        {
            _x_xx_____x_xx__xx_x_xxx = 0,
            __xxxx__x_xxxx_xx_x_x___ = 1,
            __xx_x_____x_x__xx_____x = 2,
            _x__xx__xx__xxx_x_xx_xx_ = 3,
        }
    }

    public class __x_xx_xxxxxxx__x_xx_xxx
    {
        /// <summary>
        /// Set by the last copy or cut call and read afterwards. It is false until either runs, so
        /// by default the follow-up steps after a service call are skipped.
        /// </summary>
        private bool _isCut;
        private void SetClipboardAttachments(List<_x_xx_x___x__x___xxxxx> attachments)
        {
            // Only attachments whose type is one of the five listed values are kept. Others are
            // dropped, so an input holding none of them passes an empty list.
            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__x__x_____x_xx__x____x_(attachments.Where(item => item._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x__xx_xx_x___xxxx__ || item._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x__x_xxx__x__xx_x__ || item._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x___x_x____xx_xx___ || item._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x__xx__xx_xx_x__x_ || item._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._x__xx____xx__xx_x_x_x).ToList());
        }

        public void _xxxx_____xxxx_xx_x_x__(List<_x_xx_x___x__x___xxxxx> attachments)
        {
            _isCut = false;
            SetClipboardAttachments(attachments);
        }

        public void ___xx_x_xx____xx__x___x(List<_x_xx_x___x__x___xxxxx> attachments)
        {
            _isCut = true;
            SetClipboardAttachments(attachments);
        }

        public void __x_xx_x_x__x_xxx_x____x()
        {
            // Empties the Xwt clipboard only in cut mode. After a copy it is left as it is.
            if (_isCut)
            {
                Xwt.Clipboard.Clear();
            }
        }

        public void __x_xxx_x_x___xxxxxxxx_x(_x_xx_x___x__x___xxxxx attachment)
        {
            _xx__x_xx__xx_x_____xx service = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
            ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_ location;
            // Three of the five types kept by SetClipboardAttachments select the first location.
            // Every other type, including the remaining two, selects the second.
            if (attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x___x_x____xx_xx___ || attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x__x_xxx__x__xx_x__ || attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x__xx__xx_xx_x__x_)
            {
                location = ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_.____x_______x_x___x__x;
            }
            else
            {
                location = ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_.____x__xx_x__x__x____x;
            }
            // Compares the attachment's BrainId with the value held by __x_xx__xx__xxxx_x_x__xx
            // and passes the outcome to the service along with the built path.
            Boolean isSameBrain = attachment.__xxx__x_x____x_x____xx.BrainId == __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xx_xx_x__x_x__xx____xx;
            _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx result = service.___xx___xxx__xxx_xxx__(__x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x._____xx__xxxxx____x___x_(location, attachment._x_x_x_x_xx__x___xxx____), ___xx__xx_x_xx___x_xxx_.____x_xx_x__x_xxx____x__x, false, isSameBrain, attachment._x_x_x_x_xx__x___xxx____);
            // The follow-up calls run only when the result check passes, the returned data holds
            // at least one attachment, and the flag marks a cut. A copy, a failed check or an
            // empty result skips all three.
            if (result._x_xx__x_x__x_xx____x() && result.Data.Attachments.Count > 0 && _isCut)
            {
                __x_x__x_x___x__xxx__x__.__xxx_xx_xxx_x_xx___(attachment._x_x_x_x_xx__x___xxx____);
                _xx_x_xx_xx_x__xx_xx.__xxxx___xx___________x(attachment._x_x_x_x_xx__x___xxx____);
                // The last step passes the attachment's other member with true, after the two
                // static calls keyed by the same member used for the path.
                service.___xx__xxxxx_x_xx_xx_xx_(attachment.__xx_xx_____xxxx__x_____, true);
            }
        }

        public _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx _xx__x__x__xxxxxxx__xxxx(______xx_____xx______xxx.IAttachmentSource source, _x_xx_x___x__x___xxxxx attachment)
        {
            _xx__x_xx__xx_x_____xx service = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
            ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_ location;
            if (attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x___x_x____xx_xx___ || attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x__x_xxx__x__xx_x__ || attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.____x__xx__xx_xx_x__x_)
            {
                location = ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_.____x_______x_x___x__x;
            }
            else
            {
                location = ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_.____x__xx_x__x__x____x;
            }
            // Here the comparison is against the given source's BrainId rather than the static
            // value used by the method above.
            Boolean isSameBrain = attachment.__xxx__x_x____x_x____xx.BrainId == source.BrainId;
            _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx result = service.__xx____xxx___xxxx___x_x(source, __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x._____xx__xxxxx____x___x_(location, attachment._x_x_x_x_xx__x___xxx____), ___xx__xx_x_xx___x_xxx_.____x__x_x_x_x_x_x_xx, isSameBrain, attachment._x_x_x_x_xx__x___xxx____);
            // Unlike the method above, only the service call follows a successful cut. The result
            // is returned whatever the outcome.
            if (result._x_xx__x_x__x_xx____x() && result.Data.Attachments.Count > 0 && _isCut)
            {
                service.___xx__xxxxx_x_xx_xx_xx_(attachment.__xx_xx_____xxxx__x_____, true);
            }
            return result;
        }
    }

    /// <summary>
    /// Can only be applied to classes. It holds one string given at construction, publicly readable
    /// but set only by the constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class _x_xx_xxx____x__xxxx_xxxAttribute : Attribute
    {
        public String _xxxxx_x_xx__x_x_____xx_ {
            get;
            private set;
        }

        public _x_xx_xxx____x__xxxx_xxxAttribute(String value)
        {
            _xxxxx_x_xx__x_x_____xx_ = value;
        }
    }

    /// <summary>
    /// Wraps one value passed to the constructor, and the public setter allows replacing it later.
    /// </summary>
    public class ____x____xx____x_x_xxx_x
    {
        public ______xx__xxx___xx____x_ ___x_x______x_xx_______x { get; set; }

        public ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_ value)
        {
            ___x_x______x_xx_______x = value;
        }
    }
}
