using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio._x___xx______x_x_x___x_x_xx;
using WelreLio._x__xxxxxxxx_x_x_x_x_xx__;
using WelreLio._x__x_xxx____xx____xxx__;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x__xx_____x____xx_xx_x_._xxxxx__x__x_xxxx___x__x;
using WelreLio._x__xx_____x____xx_xx_x_.__x_xxx__x_x_xxxxxx_xx__;
using WelreLio._x__xx_____x____xx_xx_x_.__xx_xxxx_xx_____xxx_xx_;
using WelreLio._x__xx_____x____xx_xx_x_.___x___xxx___x_x_xx_x__;
using WelreLio._xxx_________x___x_xx_x___xx;
using WelreLio._xxxxx_xxxx__x_xx____x;

namespace WelreLio._x__xx_____x____xx_xx_x_
{
    /// <summary>
    /// Owns the data and manipulation of a client.
    /// </summary>
    public abstract partial class ____x_____xx_x_x_xx___xx
    {
        /// <summary>
        /// Makes sure that we cleanse the list of messages of invalid local mutations.
        /// </summary>
        /// <param name="___x_x_xxx__x___xx_xx__x">The messages that we need to make sure we apply to the list.</param>
        public List<___x___xxxx_______xx_x> _xxx__xx__xxx_x__xx__xx_(List<___x___xxxx_______xx_x> ___x_x_xxx__x___xx_xx__x)
        {
            List<___x___xxxx_______xx_x> uniqueMessages = new List<___x___xxxx_______xx_x>();
            foreach (___x___xxxx_______xx_x __x__x___xx_x____x_xx_x in ___x_x_xxx__x___xx_xx__x)
            {
                ___x___xxxx_______xx_x existing = uniqueMessages.FirstOrDefault(___xxx_x___x_xx__xx_xxxx => ___xxx_x___x_xx__xx_xxxx.___x__x__xxxx_x__xxxxxx_ == __x__x___xx_x____x_xx_x.___x__x__xxxx_x__xxxxxx_ && ___xxx_x___x_xx__xx_xxxx._____x_xxxxxxx__xxxx_xx == __x__x___xx_x____x_xx_x._____x_xxxxxxx__xxxx_xx && ___xxx_x___x_xx__xx_xxxx._xxxx_______xxx__x_x__x_ == __x__x___xx_x____x_xx_x._xxxx_______xxx__x_x__x_);
                if (existing == null)
                {
                    uniqueMessages.Add(__x__x___xx_x____x_xx_x);
                }
            }

            List<___x___xxxx_______xx_x> validMessages = new List<___x___xxxx_______xx_x>();
            List<Guid> createdOrMovedIds = uniqueMessages.Where(___xxx_x___x_xx__xx_xxxx => ___xxx_x___x_xx__xx_xxxx.___x__x__xxxx_x__xxxxxx_ == __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._____xxx_x_xx__xxx_xxx__ || ___xxx_x___x_xx__xx_xxxx.___x__x__xxxx_x__xxxxxx_ == __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._x__x_x_____x_xx__x_xxx_).Select(___xxx_x___x_xx__xx_xxxx => ___xxx_x___x_xx__xx_xxxx._____x_xxxxxxx__xxxx_xx).ToList();
            foreach (___x___xxxx_______xx_x __x__x___xx_x____x_xx_x in uniqueMessages)
            {
                if (__x__x___xx_x____x_xx_x.___x__x__xxxx_x__xxxxxx_ == __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx.__x___xxxxxxx__x_xx_xx && createdOrMovedIds.Contains(__x__x___xx_x____x_xx_x._____x_xxxxxxx__xxxx_xx))
                {
                    // Drop any update messages for newly created entities that were moved
                    continue;
                }

                validMessages.Add(__x__x___xx_x____x_xx_x);
            }

            return validMessages;
        }

        /// <summary>
        /// Gets all of the networks messages since a given date.
        /// </summary>
        /// <value>The network messages to be aggregated and sent to the server.</value>
        public HashSet<Guid> __xx_____xxx_xx_x_(DateTime __xx_x____xx___xx__x__)
        {
            return this.__xx_____xx______xx_x_._x_xxxx__x_xx______x___(this.__x___xxxx__x_x______x__, this.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_, __xx_x____xx___xx__x__);
        }

        /// <summary>
        /// Purges all messages in memory that are before a given date.
        /// </summary>
        public HashSet<Guid> ___xxx____xxxxxx__x__x_x(DateTime ____xx_x_xxxxx__xx_____x)
        {
            return this.__xx_____xx______xx_x_.__x_x__x_xx_____xx___xx_(this.__x___xxxx__x_x______x__, this.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_, ____xx_x_xxxxx__xx_____x);
        }

        /// <summary>
        /// Gets all of the history messages for forgetting purposes.
        /// </summary>
        /// <returns>Ids representing the message for the client that can be forgotten.</returns>
        public HashSet<Guid> _x_x__xx_____x___x____x(DateTime _x_x__xx_x__xxxxx__)
        {
            return this.__xx_____xx______xx_x_._x_x_xx_xx_x__x_xxxx_xx_(this.__x___xxxx__x_x______x__, this.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_, _x_x__xx_x__xxxxx__);
        }

        /// <summary>
        /// Gets all of the history messages for visual purposes.
        /// </summary>
        /// <returns>Ids representing the message for the client that need to be forgotten.</returns>
        public HashSet<Guid> _xx_x_x__x_xxx__x_xxx_xx(DateTime ____xxxxxxxxxx___xx_xxx_)
        {
            return this.__xx_____xx______xx_x_.__x_x__xx__xxxx_xx_xx_(this.__x___xxxx__x_x______x__, this.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_, ____xxxxxxxxxx___xx_xxx_);
        }

        /// <summary>
        /// Gets any client messages that would fall into a given date range.
        /// </summary>
        /// <param name="__xxx_x___xxx_____x_x__x">The start of the range.</param>
        /// <returns>The messages that fall within the range.</returns>
        public HashSet<Guid> _xx_xx_xxx___xx_xxx_(DateTime __xxx_x___xxx_____x_x__x)
        {
            return this.__xx_____xx______xx_x_.__x__x___x______xxx_x__x(this.__x___xxxx__x_x______x__, this.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_, __xxx_x___xxx_____x_x__x);
        }

        public void _xx_xx_xx__x_x_x__xx_x(Action<__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> __x_x_xx__x_xx___x_x_x_x, CancellationTokenSource _x__xxx__xxxxx_xxxx_x_xx)
        {
            this.__xx_____xx______xx_x_.__x_xxxxxxx_xxxxxxxxx_(this.__x___xxxx__x_x______x__, __x_x_xx__x_xx___x_x_x_x, _x__xxx__xxxxx_xxxx_x_xx);
        }

        public void ___x_xxxx_xx_x_xx_x_____(Guid _xxx_x_x______x__xx_x, Action<__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> _x_____x_x___xxx_x_xx, CancellationTokenSource _x_xxx__x____x_____x_)
        {
            this.__xx_____xx______xx_x_._____x_xxx_x_____x_x_x_x(this.__x___xxxx__x_x______x__, _xxx_x_x______x__xx_x, _x_____x_x___xxx_x_xx, _x_xxx__x____x_____x_);
        }

        public void _xx___x_x_xx_____xx_xx(Guid __x_x__x_xx_____x__xx_xx, Action<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x> _xxx_x_x_x_x_x____x, CancellationTokenSource ______xxx_x__x_____xx___)
        {
            this.__xx_____xx______xx_x_.___x____x__xx_xx_x_____(this.__x___xxxx__x_x______x__, __x_x__x_xx_____x__xx_xx, _xxx_x_x_x_x_x____x, ______xxx_x__x_____xx___);
        }

        public void _x_x_xx_____xxxxxx_xxxx_(Guid ___x__xxxxx_xxxx___xx_x, Action<__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x> __x_xx_xxx___xx__xxxxx__, CancellationTokenSource _xx__x_x_xx_xxxxx_x___x_)
        {
            this.__xx_____xx______xx_x_._x_x__x_____x____xxxxxxx(this.__x___xxxx__x_x______x__, ___x__xxxxx_xxxx___xx_x, __x_xx_xxx___xx__xxxxx__, _xx__x_x_xx_xxxxx_x___x_);
        }

        public void _xx__x___x_____xx____xxx(Guid _xxxxxxxxxx_x_x___x___x, Action<__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_> _xx_x_x_xxxxxx___x___, CancellationTokenSource __xx__xx___xx____xx_x_x_)
        {
            this.__xx_____xx______xx_x_._x_xxxx_xxxxxxx__x__xx_x(this.__x___xxxx__x_x______x__, _xxxxxxxxxx_x_x___x___x, _xx_x_x_xxxxxx___x___, __xx__xx___xx____xx_x_x_);
        }

        /// <summary>
        /// Gets whether an attachment should be used (we don't want forgotten scopes/attachments).
        /// </summary>
        /// <param name="_xx__xxxx__xxx__xx_x____">The attachment to check.</param>
        private bool IsAttachmentUsable(__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x _xx__xxxx__xxx__xx_x____)
        {
            // There is a scenario where we are gathering on a new client, so we shouldn't be checking anything for this new client
            if (_x___xxxxxxxx_xxxxx_x___ || !_xx__xxxx__xxx__xx_x____.ForgottenDateTime.HasValue)
            {
                return _x__x__xxx_x_x__x_xx_xx_ ? _xx__xxxx__xxx__xx_x____.ACType != ___x_xx________x__xx____x.__x__x__x__x____x_xx._x__xxxx__x_xx___x___x : true;
            }

            return false;
        }
    }
}
