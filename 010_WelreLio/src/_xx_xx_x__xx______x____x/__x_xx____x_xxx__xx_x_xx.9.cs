/*
 * Loads thoughts, links and attachments by id: each lookup tries the local cache object first,
 * falls back to the server client, and stores successful server results back into the cache.
 * Thought loads also copy their data into a field when the requested id matches the thought held
 * in another field and siblings were asked for. For entries whose names collide, a label is built
 * from a fresh thought load that appends the names of related thoughts. Attachment content
 * requests choose their source by a kind value on the request and forward it to the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xx_xx_x__xx______x____x
{
    public partial class __x_xx____x_xxx__xx_x_xx
    {
        /// <summary>
        /// Groups entries by lowercased search name, so "Alpha" and "alpha" count as duplicates
        /// while a lone "Beta" is skipped; within each duplicate group only entries whose item is
        /// the thought type get a new label.
        /// </summary>
        private void ___xx_x_xx__x__x_x__xx(List<_xxxx__x__xxx_xx_xx_x_x_._xx___xxxx_xxx_x___xx_x> entries)
        {
            foreach (IGrouping<string, _xxxx__x__xxx_xx_xx_x_x_._xx___xxxx_xxx_x___xx_x> duplicates in from x in entries group x by x.___x___xx_x__xx__xx_xxx_.NameForSearch.ToLower() into sameName where sameName.Count() > 1 select sameName)
            {
                foreach (_xxxx__x__xxx_xx_xx_x_x_._xx___xxxx_xxx_x___xx_x entry in duplicates)
                {
                    if (entry.___x___xx_x__xx__xx_xxx_ is _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)
                    {
                        entry.___xxx__xxxxx_xxx__ = _x_____xx_x_x_x_xx_x___((_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)entry.___x___xx_x__xx__xx_xxx_);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the thought without siblings, then uses its first related list, or the second only
        /// when the first is empty. For name "Notes" and related names "A" and "B" the label is
        /// "Notes\n\nA\nB"; with both lists empty the bare name is returned.
        /// </summary>
        private string _x_____xx_x_x_x_xx_x___(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought)
        {
            // The thought is cast to its base type to read the Id passed to the load.
            _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x__xx_x___xx___xxxx___ result = _____xxxxx_x_xx_xxx____(((_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)thought).Id, false, false);
            List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> related;
            if (result.Data.___x___x_xxx____xx____.Count > 0)
            {
                related = result.Data.___x___x_xxx____xx____;
            }
            else if (result.Data._xxx___xx___x_xxx_xx___x.Count > 0)
            {
                related = result.Data._xxx___xx___x_xxx_xx___x;
            }
            else
            {
                return thought._xx___x_xx_xxx__xxx_xx__;
            }
            string names = string.Join("\n", related.Select(item => item._xx___x_xx_xxx__xxx_xx__));
            return thought._xx___x_xx_xxx__xxx_xx__ + "\n\n" + names;
        }

        /// <summary>
        /// Returns the cached result when there is one, otherwise the server result; a failed
        /// result is returned before anything is cached or copied.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x__xx_x___xx___xxxx___ _____xxxxx_x_xx_xxx____(Guid thoughtId, bool includeSiblings, bool ignoreOption = false)
        {
            _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x__xx_x___xx___xxxx___ result = null;
            // The option from the field is applied only when the caller does not ask to ignore it.
            bool option = __x__xx__x__x_____xx_xx_ && !ignoreOption;
            __x_x_xx_x_xx_______xx_();
            _x_xxxx_______xx_x__x();
            // The cache is asked with the same id, sibling flag and option that the server call
            // below would receive.
            _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._x_x____xxx_xxx__x__x_x cached = _xx_x____xx__x__x___x___._xx___x___xx_x____x_x__x(thoughtId, includeSiblings, _x_x___xx__x_xxx____x_x_, false, true, option);
            if (cached != null)
            {
                result = _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x__xx_x___xx___xxxx___._xxx_x_x___xxxxxxxx___x(cached);
            }
            if (result == null)
            {
                result = _xxxx_xx___x_xxxx___x___.__xx___xx__xxx__x_xx__xx(_xx_x____xx__x__x___x___._xx__x_xxxxxxx_xxxx___xx.___xxx_xx_______xx___x__, thoughtId, includeSiblings, _x_x___xx__x_xxx____x_x_, option, true);
            }
            if (!result.Succeeded())
            {
                return result;
            }
            // Only successful data reaches the cache, including data that just came from the
            // cache.
            _xx_x____xx__x__x___x___._____xx_x_x_x_x_x_xxx_(result.Data);
            // The single & still evaluates both sides, but the left side short-circuits its own
            // null check with &&, so the cast runs only when the field is set. The data is kept
            // only when siblings were included.
            if (((__xxxx___xx_xxx____x__x != null && ((_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)__xxxx___xx_xxx____x__x).Id == thoughtId) & includeSiblings))
            {
                _x_xxx_xx__x__x_x___xxx_ = result.Data;
            }
            return result;
        }

        /// <summary>
        /// Duplicate ids collapse in the set, so each id is requested at most once.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x_xxxx___xx_x_____xxx _xx__xxxxxx__xxx_xxx_(IEnumerable<Guid> linkIds)
        {
            HashSet<Guid> missingIds = new HashSet<Guid>(linkIds);
            List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x> links = new List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>();
            links.AddRange(_xx_x____xx__x__x___x___.__xx_x_____xx____xxxxx__(missingIds));
            _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x_xxxx___xx_x_____xxx response;
            // Every id found in the cache is struck from the set, leaving only those the server
            // must supply.
            foreach (_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x link in links)
            {
                missingIds.Remove(((_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)link).Id);
            }
            // When the cache covers all ids, the response is built from cached links alone and the
            // server is not contacted.
            if (missingIds.Count == 0)
            {
                return _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x_xxxx___xx_x_____xxx._xx_xx_xxx__xx_xxxx_xx_x(links);
            }
            // The server is asked only for the missing ids, and its links
            // are appended to those found in the cache.
            response = _xxxx_xx___x_xxxx___x___._x_x_xx_xx__x_x__xx_x_xx(____x_xxxx_____xxx_xxxx_, missingIds);
            // On failure the server response is returned as it is, and the links already found in
            // the cache are dropped. For ids {a, b, c} with only a cached, the server is asked for
            // {b, c} and a success lists a, then b and c.
            if (!response.Succeeded())
            {
                return response;
            }
            _xx_x____xx__x__x___x___._____xx_x_x_x_x_x_xxx_(response.Links);
            links.AddRange(response.Links);
            return _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._x_xxxx___xx_x_____xxx._xx_xx_xxx__xx_xxxx_xx_x(links);
        }

        /// <summary>
        /// Single-link counterpart of the batch lookup: a cache hit is wrapped in a response,
        /// otherwise the server response is returned whether or not it succeeded.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._xx___xx___x_x__x__xxx__ _x_xxxxxxx_xx_xx__xx__(Guid linkId)
        {
            _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x cachedLink = null;
            cachedLink = _xx_x____xx__x__x___x___._xx__x_x_x_x_xxx_xxxx_(linkId);
            if (cachedLink != null)
            {
                return _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._xx___xx___x_x__x__xxx__._xx_xxxxxxxxxx_x_xxxxx__(cachedLink);
            }
            _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._xx___xx___x_x__x__xxx__ response = _xxxx_xx___x_xxxx___x___._x__xx_xxxx_xxxxxxxxx_x(____x_xxxx_____xxx_xxxx_, linkId);
            // The link is cached only when the call succeeded and actually returned one.
            if (response.Succeeded() && response.Link != null)
            {
                _xx_x____xx__x__x___x___._____xx_x_x_x_x_x_xxx_(response.Link);
            }
            return response;
        }

        /// <summary>
        /// The request kind decides whether the source id is loaded as a thought or as a link; any
        /// other kind leaves the source null and that null is passed to the client.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<string> ___xxx_xxxxxx__x_xx_xx__(____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____ request)
        {
            _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.IAttachmentSource source = null;
            if (request._xx__xx_x_____xx_xx__xx == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.___x_______x___x_x__x__x)
            {
                source = _x______x__xx__x_x_xxxxx(request._______x_xxx_x_x_x_x_xx_).Thought;
            }
            else if (request._xx__xx_x_____xx_xx__xx == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.____x_x__x__x_xx_x__x_)
            {
                source = _x_xxxxxxx_xx_xx__xx__(request._______x_xxx_x_x_x_x_xx_).Link;
            }
            return _xxxx_xx___x_xxxx___x___.__xxxx_xxx___xxxxxxxxx_x(____x_xxxx_____xxx_xxxx_, source);
        }

        /// <summary>
        /// Overload for callers that already hold the source, skipping the kind lookup.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<string> ___xxx_xxxxxx__x_xx_xx__(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.IAttachmentSource source)
        {
            return _xxxx_xx___x_xxxx___x___.__xxxx_xxx___xxxxxxxxx_x(____x_xxxx_____xxx_xxxx_, source);
        }

        /// <summary>
        /// Asks the server directly by source and attachment id, without consulting the cache.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<string> _xxx_x__x_x_xxx____x_x_(Guid sourceId, Guid attachmentId)
        {
            return _xxxx_xx___x_xxxx___x___.____xxx____xx_xxxxxxxx(____x_xxxx_____xxx_xxxx_, sourceId, attachmentId);
        }

        /// <summary>
        /// On a cache miss, the first attachment of a successful, non-empty server response is
        /// stored.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx _x_x__x_x_xx___x_xx__x__(Guid attachmentId)
        {
            _xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx cachedAttachment = null;
            cachedAttachment = _xx_x____xx__x__x___x___.____x____x_x__xx(attachmentId);
            if (cachedAttachment != null)
            {
                return cachedAttachment;
            }
            _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__ response = _xxxx_xx___x_xxxx___x___.___x__x___xx_x___xx_xxx(____x_xxxx_____xxx_xxxx_, attachmentId);
            if (response.Succeeded() && response.Data.Attachments != null && response.Data.Attachments.Count > 0)
            {
                _xx_x____xx__x__x___x___._____xx_x_x_x_x_x_xxx_(response.Data.Attachments.FirstOrDefault());
            }
            // The result comes from a second cache lookup, not from the response, so it reflects
            // only what the cache holds after the optional store.
            return _xx_x____xx__x__x___x___.____x____x_x__xx(attachmentId);
        }

        /// <summary>
        /// Maps an id to a kind by trying to load it as a thought: success yields the thought kind,
        /// and any failure yields the link kind.
        /// </summary>
        private _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ _x__xxx_xxxxx__xx_xx_x_x(Guid id)
        {
            if (!_x______x__xx__x_x_xxxxx(id).Succeeded())
            {
                return _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.____x_x__x__x_xx_x__x_;
            }
            return _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.___x_______x___x_x__x__x;
        }
    }
}
