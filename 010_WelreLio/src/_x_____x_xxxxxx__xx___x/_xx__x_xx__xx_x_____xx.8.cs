/*
 * Reads thoughts, links and attachments by checking a local cache object first and falling back to
 * static backend calls when the cache misses. Each lookup by id follows one pattern: query the
 * cache, call the backend on a miss, and store a successful result back into the cache so later
 * calls can be served from it. The thought lookup also refreshes a field holding the current
 * thought when the ids match. Two helpers build on that lookup: one formats a thought with the
 * values of its related items, and the other classifies an id as a thought or a link. Attachment
 * text requests resolve their source through these same lookups before going to the backend.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public partial class _xx__x_xx__xx_x_____xx
    {
        /// <summary>
        /// Returns the thought's ___x_xxx_x_xx__x__x_x value, then a colon, then that same value
        /// from each related item, joined with commas. Related items come from the first list if it
        /// has entries, otherwise from the second. For example, a thought valued T with items A and
        /// B gives "T: A, B". If both lists are empty, only T is returned.
        /// </summary>
        private string _x_xx______xx_x_x____x_x(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought)
        {
            // Both flags are false, so this call never replaces the current-thought field and the
            // field's setting is left as it is.
            var result = _____x____x______x____x_(thought.Id, false, false);
            List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> related;
            if (result.Data._xxx_xx_x_xx___x_xxx_x.Count > 0)
            {
                related = result.Data._xxx_xx_x_xx___x_xxx_x;
            }
            else if (result.Data._x_x_xx__x__xx__x_xx_x_.Count > 0)
            {
                related = result.Data._x_x_xx__x__xx__x_xx_x_;
            }
            else
            {
                return thought.___x_xxx_x_xx__x__x_x;
            }

            var names = string.Join(", ", related.Select(item =>
            {
                return item.___x_xxx_x_xx__x__x_x;
            }));

            return thought.___x_xxx_x_xx__x__x_x + ": " + names;
        }

        public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.______xxx_x___xxx___x___ _____x____x______x____x_(Guid __x____xx____x__x_x_xx_x, bool ____x___xxxxxxx_xx___xxx, bool _xx___xx_x__x_x_____xxx_ = false)
        {
            _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.______xxx_x___xxx___x___ result = null;
            // The field's setting applies unless the caller passes true as the last argument,
            // which turns it off for both the cache call and the backend call.
            var useFlag = _x___xx___x__xx_xxx_xxxx && !_xx___xx_x__x_x_____xxx_;

            _x__xx__xx___x_xx_xx___();

            ___x__xx_x___xxxx_xxx_x();
            // A non-null cache hit is wrapped into the result type, so callers get the same shape
            // whether or not the backend was reached.
            var cached = _x____x_xx____xx_____x.__x__xx__x__x__x__xx_(__x____xx____x__x_x_xx_x, ____x___xxxxxxx_xx___xxx, _xx_x__x___xxxx___xx_x, false, true, useFlag);
            if (cached != null)
            {
                result = _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.______xxx_x___xxx___x___.__x__xxx____x__xxx_____x(cached);
            }
            if (result == null)
            {
                result = __xxx_x___xx___xxxx_xx_x.__xx_xxxxxx__x_x__xxx_xx(_x____x_xx____xx_____x.____xx_x_x_x__x_x_xx_._x__xxx__x_x_xxxxx_x__xx, __x____xx____x__x_x_xx_x, ____x___xxxxxxx_xx___xxx, _xx_x__x___xxxx___xx_x, useFlag, true);
            }
            // An unsuccessful result is returned untouched and nothing is cached.
            if (!result._x_xx__x_x__x_xx____x())
            {
                return result;
            }
            // Successful data goes into the cache, so a repeated call for the same id can be
            // served from it.
            _x____x_xx____xx_____x.___xx______x__xxx_x___xx(result.Data);
            // The current-thought field is replaced only when it is set, its Id matches the
            // requested id, and the second argument is true.
            if ((_x___x_xxx___xx__x_x_x_x != null && _x___x_xxx___xx__x_x_x_x.Id == __x____xx____x__x_x_xx_x) & ____x___xxxxxxx_xx___xxx)
            {
                _x___x___x_____x_x__x__ = result.Data;
            }
            return result;
        }
        public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.______x_xx_xx_x_x_x___xx __xx___x_xx__xxx____xxx(IEnumerable<Guid> ______x_x_xxx_x__x___)
        {
            // The set drops duplicate ids. Ids found in the cache are then removed, leaving only
            // those still to fetch. For example, ids {a, b, c} with a and c cached leave {b}.
            HashSet<Guid> missingIds = new HashSet<Guid>(______x_x_xxx_x__x___);
            List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___> links = new List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>();
            links.AddRange(_x____x_xx____xx_____x.__xxxxx__xxxxx__xx__xx__(missingIds));

            foreach (var link in links)
                missingIds.Remove(link.Id);

            // Every id was found in the cache, which includes empty input, so no backend call is
            // made.
            if (missingIds.Count == 0)
            {
                return _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.______x_xx_xx_x_x_x___xx._x_x_xx___xxxxx_xxx_xxx_(links);
            }
            // The backend request receives only the missing ids.
            var fetched = __xxx_x___xx___xxxx_xx_x._x__x_xx_xx__x_xx_xx_x__(___x_x______x_x__x, missingIds);
            // A failed fetch is returned as is, and the links already found in the cache are not
            // returned.
            if (!fetched._x_xx__x_x__x_xx____x())
            {
                return fetched;
            }
            // Fetched links are cached first, then merged with the cached ones, so the result
            // holds both.
            _x____x_xx____xx_____x.___xx______x__xxx_x___xx(fetched.Links);
            links.AddRange(fetched.Links);
            return _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.______x_xx_xx_x_x_x___xx._x_x_xx___xxxxx_xxx_xxx_(links);
        }
        public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_xxx__xx___xx_xxx_x _x__xxxxxx___xx__xxxx_(Guid ____xxxxxxx__xxx_xx_____)
        {
            _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___ cachedLink = null;
            // Uses the same cache-then-backend order as the thought lookup, and a cache hit is
            // wrapped in the result type.
            cachedLink = _x____x_xx____xx_____x._x_xxx___xxx_x___xx___x(____xxxxxxx__xxx_xx_____);
            if (cachedLink != null)
            {
                return _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_xxx__xx___xx_xxx_x._xxx_xx___xx__x__x__xxx(cachedLink);
            }
            var fetched = __xxx_x___xx___xxxx_xx_x._x_x______x___xxx_x____x(___x_x______x_x__x, ____xxxxxxx__xxx_xx_____);
            // Only a successful response that carries a link is cached. Any other response is
            // still returned to the caller.
            if (fetched._x_xx__x_x__x_xx____x() && fetched.Link != null)
            {
                _x____x_xx____xx_____x.___xx______x__xxx_x___xx(fetched.Link);
            }
            return fetched;
        }
        public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<string> ______x__x__x_xxx_x_xx(_x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___ ____x_xx_xxxx_x_x___x_x_)
        {
            _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.IAttachmentSource source = null;
            // The request's source kind selects which lookup resolves the source object. For any
            // other kind, the source stays null and is passed to the backend that way.
            if (____x_xx_xxxx_x_x___x_x_._x_xx___x__x_xxxxxx__x_x == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.__x_xx___x_xx___xx__x_x__xx)
            {
                source = _____xxx__xx_____xxx____(____x_xx_xxxx_x_x___x_x_._xx___xx_x_x_x__xxx____x).Thought;
            }
            else if (____x_xx_xxxx_x_x___x_x_._x_xx___x__x_xxxxxx__x_x == _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.__xx_xxxxxxxxx___x_x_xx_)
            {
                source = _x__xxxxxx___xx__xxxx_(____x_xx_xxxx_x_x___x_x_._xx___xx_x_x_x__xxx____x).Link;
            }
            return __xxx_x___xx___xxxx_xx_x._x_xx___xx___x_x____x(___x_x______x_x__x, source);
        }
        public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<string> ______x__x__x_xxx_x_xx(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.IAttachmentSource _xx__xxx__xx_x_xxxxxx_)
        {
            return __xxx_x___xx___xxxx_xx_x._x_xx___xx___x_x____x(___x_x______x_x__x, _xx__xxx__xx_x_xxxxxx_);
        }
        public _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<string> _xxxxxxxxx_xxxxxx___xxx_(Guid _x__xxxxxx__xxxx_xx_x_, Guid __xxx_xx__xx_xxxxxx_x__x)
        {
            return __xxx_x___xx___xxxx_xx_x._xxxxxxx___x_xxx__xxx__x(___x_x______x_x__x, _x__xxxxxx__xxxx_xx_x_, __xxx_xx__xx_xxxxxx_x__x);
        }

        public _xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx _xx__________x_x__xx__x_(Guid _xx__xxxxxxxxx__x__xx___)
        {
            _xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx cachedAttachment = null;
            cachedAttachment = _x____x_xx____xx_____x._x__x_x__xxxx___xx__x___(_xx__xxxxxxxxx__x__xx___);
            if (cachedAttachment != null)
            {
                return cachedAttachment;
            }
            var fetched = __xxx_x___xx___xxxx_xx_x._xx_xxxx_xx_x__x_xx_xx_(___x_x______x_x__x, _xx__xxxxxxxxx__x__xx___);
            // Only the first attachment of a successful, non-empty response is cached.
            if (fetched._x_xx__x_x__x_xx____x() && fetched.Data.Attachments != null && fetched.Data.Attachments.Count > 0)
            {
                _x____x_xx____xx_____x.___xx______x__xxx_x___xx(fetched.Data.Attachments.FirstOrDefault());
            }
            // The value is always read back from the cache. When the fetch failed or brought no
            // attachments, the result is whatever the cache yields for that id, not the backend
            // response.
            return _x____x_xx____xx_____x._x__x_x__xxxx___xx__x___(_xx__xxxxxxxxx__x__xx___);
        }

        /// <summary>
        /// Classifies an id by running a full thought lookup. Success gives the first kind, and any
        /// unsuccessful result, whatever its cause, gives the second kind. A successful lookup also
        /// stores the thought in the cache.
        /// </summary>
        private _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x ___xxx__x__x_x_x___x__xx(Guid sourceId)
        {
            if (_____xxx__xx_____xxx____(sourceId)._x_xx__x_x__x_xx____x())
            {
                return _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.__x_xx___x_xx___xx__x_x__xx;
            }
            else
            {
                return _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.__xx_xxxxxxxxx___x_x_xx_;
            }
        }
    }
}
