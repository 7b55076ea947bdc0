/*
 * Part of a partial class that looks up links by id, checking the local copy in
 * _x__x_x__xx_____xxx_x before calling the remote client _x_xxxxx____x_x_x_xxxx_x with
 * __x_xx__x_x_xxxxxxx_xxx_. Links that come back in successful remote responses are written into
 * the local copy, so later lookups for them can be answered locally. Attachment requests first
 * work out which source object to use, then pass it to the remote client.
 */
using System;
using System.Collections.Generic;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
// ReSharper disable once CheckNamespace

// ReSharper disable once CheckNamespace

namespace WelreLio.__xxx_x_xxxx_____x_xxx_
{
    public abstract partial class _x_xx___xxxx__xx__xxxx_
    {
        public ___x__x_xx_x_xx_xx___x_._x__x_x___x____xxxx_xx_x _x__x_x__xxx_____x___(
            IEnumerable<Guid> __xxxxxxxx_xxx____xxxx__)
        {
            // The set drops duplicate ids, so each id is requested at most once, and it loses each
            // id that is matched locally.
            var ids = new HashSet<Guid>(
                __xxxxxxxx_xxx____xxxx__);

            var links = new List<_xx_x_x__xxxx_x_x___x__x>();

            links.AddRange(
                _x__x_x__xx_____xxx_x.__x_x_xxx___xx__x_xx_xx_(ids));

            // After this loop the set holds only ids with no local link; for example, if A, B and
            // C are requested and A and C are local, only B remains.
            foreach (var link in links)
                ids.Remove(
                    ((_xx_xxx__xxx_xx___xxxx_)link).Id);

            // Every requested id was found locally, so the remote call is skipped.
            if (ids.Count == 0)
            {
                return ___x__x_xx_x_xx_xx___x_._x__x_x___x____xxxx_xx_x.__xx_xx_x__xx_______x__x(links);
            }

            var remote = _x_xxxxx____x_x_x_xxxx_x._x_x___x_xxx__x__xxxx_xx(
                 __x_xx__x_x_xxxxxxx_xxx_,
                ids);

            // A failed remote response is returned as it is, and the local links already gathered
            // are not included.
            if (!remote._x_x_xxxxx______xxxx____())
            {
                // Failed
                return remote;
            }

            // Remote links are stored before being merged so the local copy holds them for later
            // calls; the result lists local links first, then remote ones.
            _x__x_x__xx_____xxx_x.___xxxxx_xxx___x__xxx__x(remote.Links);
            links.AddRange(remote.Links);

            return ___x__x_xx_x_xx_xx___x_._x__x_x___x____xxxx_xx_x.__xx_xx_x__xx_______x__x(links);
        }

        /// <param name="_xx_xx______xxxxxx___x_">The link.</param>
        public ___x__x_xx_x_xx_xx___x_._xx_xxx__xx_x____xxxxx_x _xx___x__xxxx____xxxx_(Guid _xx_xx______xxxxxx___x_, bool __x__xxxx___xxxxxxxxxxx_ = true)
        {
            // If the link is local, return it
            if (__x__xxxx___xxxxxxxxxxx_)
            {
                // The local copy is only checked when the flag is true; with false the lookup
                // always goes to the remote client and its result is not stored.
                var link = _x__x_x__xx_____xxx_x.__x_xx_x_xx__xxx_x__(_xx_xx______xxxxxx___x_);
                if (link != null)
                    return ___x__x_xx_x_xx_xx___x_._xx_xxx__xx_x____xxxxx_x._x_x_xxxxxxxxxx__x_xx___(link);
            }

            // Retrieve from remote
            var response = _x_xxxxx____x_x_x_xxxx_x._xxx__x_x_x_xx___x_x__x_(__x_xx__x_x_xxxxxxx_xxx_,  _xx_xx______xxxxxx___x_);

            // If the link was found, add it to the local copy
            if (__x__xxxx___xxxxxxxxxxx_ && response._x_x_xxxxx______xxxx____() && response.Link != null)
                _x__x_x__xx_____xxx_x.___xxxxx_xxx___x__xxx__x(response.Link);

            return response;
        }
        
        /// <summary>
        /// Returns the remote link only when the response reports success and null otherwise; the
        /// out flag is whatever the remote call sets.
        /// </summary>
        public _xx_x_x__xxxx_x_x___x__x __xx_xxx_xx_xxxxxx_xxxx_(
            Guid _________x__xxxx_x____xx,
            Guid __xx___x_xx__x___xx_xx__,
            out bool _xx_xx__xxxx__xxx___xxx)
        {
            var response = _x_xxxxx____x_x_x_xxxx_x.___x___x_xx__x__xx_____(__x_xx__x_x_xxxxxxx_xxx_,  _________x__xxxx_x____xx, __xx___x_xx__x___xx_xx__, out _xx_xx__xxxx__xxx___xxx);
            return response._x_x_xxxxx______xxxx____() 
                ? response.Link 
                : null;
        }

        public ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<string> _xxxx_xx______x_x_xx_x_x(
            __xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_x__xxxxxx___x_x___x ___x_x__x_x___xx_x_xxxx)
        {
            IAttachmentSource attachmentSource = null;
            // The kind field decides where the attachment source comes from; a kind matching
            // neither value leaves the source null when it is passed on.
            if (___x_x__x_x___xx_x_xxxx.___xx____x____xxxxx__xx == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.__x_x______x_x_x__x_xxx)
            {
                attachmentSource = _x_x_xxx_xxxx__xxxxxx__(___x_x__x_x___xx_x_xxxx.____xxxx___x_x_x_x__x_).Thought;
            }
            else if (___x_x__x_x___xx_x_xxxx.___xx____x____xxxxx__xx == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.__________x__xxxx_x____xx)
            {
                // Passing true means a local link is used when present, and a link found remotely
                // is cached.
                attachmentSource = _xx___x__xxxx____xxxx_(___x_x__x_x___xx_x_xxxx.____xxxx___x_x_x_x__x_, true).Link;
            }
            return _x_xxxxx____x_x_x_xxxx_x._x___x__x_x___x_x_x(__x_xx__x_x_xxxxxxx_xxx_, attachmentSource);
        }

        public ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<string> _xxxx_xx______x_x_xx_x_x(
            IAttachmentSource ___xxxx___xx___xxx__xx_x)
        {
            return _x_xxxxx____x_x_x_xxxx_x._x___x__x_x___x_x_x(__x_xx__x_x_xxxxxxx_xxx_, ___xxxx___xx___xxx__xx_x);
        }

        public ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<string> _x__x_xx__x__x__x_xx_xx(
            Guid ____x_x__xxx__x__xxxx,
            Guid ___x_x_x_xx__xxxxxx_xx_)
        {
            return _x_xxxxx____x_x_x_xxxx_x._x__x_x_x__x___x___x___x(
                __x_xx__x_x_xxxxxxx_xxx_, ____x_x__xxx__x__xxxx, ___x_x_x_xx__xxxxxx_xx_);
        }

        /// <summary>
        /// Maps an id to the first kind when _x_x_xxx_xxxx__xxxxxx__ succeeds for it and to the
        /// second kind otherwise, the same two kinds the attachment lookup branches on.
        /// </summary>
        private _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x __x_x_x__x_xx_x_x__xxx__(Guid id)
        {
            return _x_x_xxx_xxxx__xxxxxx__(id)._x_x_xxxxx______xxxx____()
                ? _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.__x_x______x_x_x__x_xxx
                : _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.__________x__xxxx_x____xx;
        }
    }
}
