/*
 * Command registered as "Timeline.AttachEventToThought". Its availability check matches the
 * action-item attach command but is gated on a different shared flag. Running it opens a chooser
 * dialog whose parent is the open event dialog or else the timeline's widget. When the chooser
 * raises its event, the chosen item's id, or the id of an item newly created from typed text, goes
 * to the inherited attach method with source type Thought.
 */
using System;
using Xwt;
using WelreLio.__x_xxx_x_x___xx___x_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Timeline.AttachEventToThought")]
    public class _x_xx_____________xxx_xx : _xx_x____xxx_x_xx___x_xx
    {
        /// <summary>
        /// True only when an id is set and the flag is on. With no calendar entry it then needs an
        /// open dialog whose flag is false; otherwise the entry must lack a SourceId.
        /// </summary>
        public override bool _x_xx__x_______xx_xxxx(___x_x_x__x____x__xxxx__ context)
        {
            if (_xxxxx_xxx__xx__x.HasValue && _x__xx__x__xx_x_x____x_._x_x__x__x__x__xx_____xx)
            {
                var calendarEvent = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx__xx_xx_xxxxx__xxxxxx(_xxxxx_xxx__xx__x.Value).CalendarEvent;
                if (calendarEvent == null)
                {
                    var eventDialog = ______xx_x_x___________;
                    return (null != eventDialog) && (!eventDialog._xxxx_x_x_x_x_x___xx_);
                }
                return (!calendarEvent.SourceId.HasValue);
            }
            return false;
        }

        public override bool __x__xxx_xx__xxx_x__x_x => false;

        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context) => _x__xx__x__xx_x_x____x_.___xx__x___x___xxx_xxx_;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            var eventDialog = _xxxxxx___xx___x_x__x__;
            var chooseDialog = new _x_xx__x_xx__x_x_x__x__x(__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x, true, false, true);
            // Parenting prefers the event dialog's widget and uses the timeline's widget only when
            // no dialog is open.
            Xwt.Widget parentWidget = (null != eventDialog) ? eventDialog.____xx__x__xxxx_x__xx_ : _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xxxx_x________x______x;
            chooseDialog.__xxxx_xx___x_______xx(parentWidget);
            chooseDialog.____xx___x_xx_xx___xxx_ += (sender, args) =>
            {
                // With exactly one selected item its id is attached and the handler returns; with
                // zero or several selections control falls through to the text path.
                if (chooseDialog._x__x__x_xx___x__xxx_x_.Count == 1)
                {
                    // The lookup's result is discarded; only the call itself runs here.
                    _ = _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xx_x_xxxxxx_xxx__x_x_xx._xxx_x_____x_x__x_x____x(chooseDialog._x__x__x_xx___x__xxx_x_[0]._xx_x__x_x_xxx__x_xx__xx).Thought;
                    _x___xxx___xx_x_x___xxxx(chooseDialog._x__x__x_xx___x__xxx_x_[0]._xx_x__x_x_xxx__x_xx__xx, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___._x___xx__xx_xxx__xx.Thought);
                    return;
                }
                // When the text property is non-null, a new item is created from it and only the
                // first returned thought is attached; an empty result attaches nothing.
                if (chooseDialog.___x__xxx__xx___x_xx != null)
                {
                    var result = _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xx_x_xxxxxx_xxx__x_x_xx._xx__xx____x_xx_xx__x_xx(Guid.Empty, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x.None, chooseDialog.___x__xxx__xx___x_xx, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Normal, default(Guid?), __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx____xx_xx___xx_x_, false, true);
                    if (result.Thoughts.Count > 0)
                    {
                        // The cast to the base type is only needed to read Id.
                        _x___xxx___xx_x_x___xxxx(((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)result.Thoughts[0]).Id, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___._x___xx__xx_xxx__xx.Thought);
                    }
                }
            };
            chooseDialog.Show();
        }
    }
}
