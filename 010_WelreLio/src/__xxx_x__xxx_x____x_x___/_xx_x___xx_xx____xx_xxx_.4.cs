/*
 * Resolves links by id, first from __xxx______x_x_x__x_xxx and then through a call on
 * _x__xx______x____xx__x__, and writes fetched links back into __xxx______x_x_x__x_xxx. It also
 * routes attachment requests to a thought or link source. Every call on _x__xx______x____xx__x__
 * takes the shared field _xx__x___x__x__xx____x_ as its first argument. Fetched links are stored
 * only after the result's ___xxx_xxxxx___x_xxx_xxx check passes.
 */
using System;
using System.Collections.Generic;
using CalsaVia;
using WelreLio.__xxx_x__xxx_x____x_x___._x_xx__x___x__x_x___x_x_;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using AttachmentSourceType = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x;

namespace WelreLio.__xxx_x__xxx_x____x_x___
{
    public abstract partial class _xx_x___xx_xx____xx_xxx_
    {
        public __x__x____xxx__x__xxxx_x __xxxx_x_xx__x______xx(IEnumerable<Guid> ids) {
            // The set drops duplicate ids and shrinks as stored links are found, so only absent
            // ids are fetched; for example, ids {a, b, a} with a already stored leave {b}.
            var missingIds = new HashSet<Guid>(ids);
            var links = new List<_xx_xxx_xx_xxxxxxxxxx_xx>();
            links.AddRange(__xxx______x_x_x__x_xxx.___xxx__xxx_______x____(missingIds));
            foreach (var link in links) {
                missingIds.Remove(((______x__xx_x_x__xxx__x_)link).Id);
            }
            if (missingIds.Count == 0) {
                // Every id was found in __xxx______x_x_x__x_xxx, so no fetch is made.
                return __x__x____xxx__x__xxxx_x.__x__xx_xxxx_x_x_x_x_x_(links);
            }
            var fetched = _x__xx______x____xx__x__._x____xxx_x_xxx__x__x_x_(_xx__x___x__x__xx____x_, missingIds);
            // A failed fetch is returned as it stands, and the links already found locally are
            // dropped.
            if (!((__x_xx_x_xxx__xx_x_xx_xx<__x__x____xxx__x__xxxx_x>)fetched).___xxx_xxxxx___x_xxx_xxx()) {
                return fetched;
            }
            // Fetched links are stored before the merge, so a later call finds them without
            // fetching.
            __xxx______x_x_x__x_xxx.__x_xxx__xxxxxxxxxx_x__(fetched.Links);
            links.AddRange(fetched.Links);
            return __x__x____xxx__x__xxxx_x.__x__xx_xxxx_x_x_x_x_x_(links);
        }
        public _x_xxx___x__x_xxxx___x_ _x_x__xxx____x_x_xxxx_xx(Guid linkId, bool useCache = true) {
            _xx_xxx_xx_xxxxxxxxxx_xx cached = null;
            if (useCache) {
                cached = __xxx______x_x_x__x_xxx._xx__x_xx__x______x_x___(linkId);
                if (cached is not null) {
                    return _x_xxx___x__x_xxxx___x_._xx_x__xx_xx_xxx_x_____(cached);
                }
            }
            // This runs on a store miss or when useCache is false; with useCache false, the result
            // is never written back.
            var fetched = _x__xx______x____xx__x__._xx__xx____x_x______xx__(_xx__x___x__x__xx____x_, linkId);
            if (useCache && ((__x_xx_x_xxx__xx_x_xx_xx<_x_xxx___x__x_xxxx___x_>)fetched).___xxx_xxxxx___x_xxx_xxx() && fetched.Link is not null) {
                __xxx______x_x_x__x_xxx.__x_xxx__xxxxxxxxxx_x__(fetched.Link);
            }
            return fetched;
        }
        public _xx_xxx_xx_xxxxxxxxxx_xx __x_xx__xxxx___x__xxxx_(Guid firstThoughtId, Guid secondThoughtId, out bool flag) {
            var fetched = _x__xx______x____xx__x__._xx__xxxx_xxxx_x_x_x____(_xx__x___x__x__xx____x_, firstThoughtId, secondThoughtId, out flag);
            // On a failed check the return is null, while the out flag keeps whatever the fetch
            // set.
            if (!((__x_xx_x_xxx__xx_x_xx_xx<_x_xxx___x__x_xxxx___x_>)fetched).___xxx_xxxxx___x_xxx_xxx()) {
                return null;
            }
            return fetched.Link;
        }
        public __x_xxx___x_x_xxxxx__xx<string> _xx_xxxx_____x_xxx_x_(__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x attachmentReference) {
            IAttachmentSource source = null;
            // Any source type other than Thought or Link leaves source null, and that null is
            // passed to the overload below.
            if (attachmentReference.___x__x_x_x____x_xx___x == AttachmentSourceType.Thought) {
                source = __xxx__x____x__xx_xx___x(attachmentReference.__xx_xx_x______x__xxxxxx).Thought;
            }
            else if (attachmentReference.___x__x_x_x____x_xx___x == AttachmentSourceType.Link) {
                // Passing true lets a link already in __xxx______x_x_x__x_xxx be used without a
                // fetch.
                source = _x_x__xxx____x_x_xxxx_xx(attachmentReference.__xx_xx_x______x__xxxxxx, true).Link;
            }
            return _xx_xxxx_____x_xxx_x_(source);
        }
        public __x_xxx___x_x_xxxxx__xx<string> _xx_xxxx_____x_xxx_x_(IAttachmentSource source) {
            return _x__xx______x____xx__x__._x_x__x___xxx_x__xx_xxx(_xx__x___x__x__xx____x_, source);
        }
        public __x_xxx___x_x_xxxxx__xx<string> __x_xxx_____x_x__xx_xx_(Guid firstId, Guid secondId) {
            return _x__xx______x____xx__x__._x__x__xx___xxx_xxxxx___(_xx__x___x__x__xx____x_, firstId, secondId);
        }
        private AttachmentSourceType __xx___x__x_x____xx_x___(Guid sourceId) {
            // A failed thought lookup is taken to mean Link; the id is not checked against links.
            if (!((__x_xx_x_xxx__xx_x_xx_xx<_x__x_xx__xx_xx_xxxx_x_>)__xxx__x____x__xx_xx___x(sourceId)).___xxx_xxxxx___x_xxx_xxx()) {
                return AttachmentSourceType.Link;
            }
            return AttachmentSourceType.Thought;
        }
    }
}
