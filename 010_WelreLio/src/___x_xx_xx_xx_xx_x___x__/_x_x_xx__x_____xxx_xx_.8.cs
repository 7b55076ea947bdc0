using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public abstract partial class _x_x_xx__x_____xxx_xx_
    {
        /// <summary>
        /// Gets links from their IDs.
        /// </summary>
        /// <param name="ids">An IEnumerable containing the IDs of all the links.</param>
        /// <returns>A LinkListResult with all the links that were found or null.</returns>
        public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.___x_xx__xx__xxx_x___x_ GetLinks(System.Collections.Generic.IEnumerable<System.Guid> ids)
        {
            // The HashSet drops duplicate IDs, so each link is looked up and returned at most
            // once. A null sequence throws here.
            var remainingIds = new HashSet<System.Guid>(ids);
            var links = new System.Collections.Generic.List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>();
            links.AddRange(_x_x_xxx__xx__xx__x_xxx_._x_x__x_x__xx___x____xx(remainingIds));

            // Whatever the cache returned is removed from the set, so only uncached IDs go to the
            // server.
            foreach (var link in links)
            {
                remainingIds.Remove(link.Id);
            }

            // With nothing left to fetch, the server is not contacted. An empty input therefore
            // returns an empty list without a request.
            if (remainingIds.Count == 0)
                return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.___x_xx__xx__xxx_x___x_.___x__xx_xxxx__xxxx_x__(links);

            var result = __xxxxxxx____x___xxx.__x_x___x_____xxx__x_x__(__x_xxx__xxx_xx_x__x___, remainingIds);

            // On failure, the server result is returned as is, and the links already found in the
            // cache are not included.
            if (!result._xxx___x_x__x_x__x_x__x_())
                return result;

            // Fetched links are cached before returning, so the next call for the same IDs is
            // served locally.
            _x_x_xxx__xx__xx__x_xxx_.______x_xx__xxx__x_xx_x_(result.Links);

            // The order is cached links first, then fetched ones. It does not follow the order of
            // the input IDs.
            links.AddRange(result.Links);

            return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.___x_xx__xx__xxx_x___x_.___x__xx_xxxx__xxxx_x__(links);
        }

        /// <summary>
        /// Gets a link from the ID.
        /// </summary>
        /// <param name="linkId">The ID of the link.</param>
        /// <returns>A LinkResult with the result of the search.</returns>
        public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.____x___x_x___xxx___x__x GetLink(System.Guid linkId, bool useCache = true)
        {
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx cachedLink = null;

            // When useCache is false, the cache is neither read nor written.
            if (useCache)
            {
                cachedLink = _x_x_xxx__xx__xx__x_xxx_._x_x___xxxxxxxxxx___xxx(linkId);

                if (cachedLink != null)
                    return WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.____x___x_x___xxx___x__x._xx___xxx__x_x__x_x____(cachedLink);
            }

            var result = __xxxxxxx____x___xxx.__x______xxxx_x__xxx_x__(__x_xxx__xxx_xx_x__x___, linkId);

            // Only a successful result with a non-null link is cached, so failures and empty
            // results are retried on the next call.
            if (useCache && result._xxx___x_x__x_x__x_x__x_() && result.Link != null)
                _x_x_xxx__xx__xx__x_xxx_.______x_xx__xxx__x_xx_x_(result.Link);

            return result;
        }

        /// <summary>
        /// Gets the link between two items.
        /// </summary>
        /// <param name="mainId">The ID of the main item.</param>
        /// <param name="relativeId">The ID of the relative item.</param>
        /// <param name="direction">The direction of the link.</param>
        /// <returns>A link or null.</returns>
        public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx GetLinkBetween(System.Guid mainId, System.Guid relativeId, out bool direction)
        {
            // direction is set by this call even when it fails and null is returned.
            var result = __xxxxxxx____x___xxx.___x___x_xxxx____x_xx__x(__x_xxx__xxx_xx_x__x___, mainId, relativeId, out direction);

            if (!result._xxx___x_x__x_x__x_x__x_())
                return null;

            return result.Link;
        }

        /// <summary>
        /// Gets the image URL for the address.
        /// </summary>
        /// <param name="address">The address of the image.</param>
        /// <returns>An Optional that may contain the URL of the address.</returns>
        public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<string> GetImageUrl(WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xxxxx____xx______x__x address)
        {
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.IAttachmentSource source = null;

            // If the address type matches neither branch, source stays null and is still passed
            // on.
            if (address.__xxx_xxx____x__x_x_x__ == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.________x______x_x_x_x_x__x)
                source = __x___xx_x_xxx_xx_x_xx(address._x__x_x_x_x__xx___xxx__).Thought;
            else if (address.__xxx_xxx____x__x_x_x__ == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.______________x_xx______x__x)
                source = GetLink(address._x__x_x_x_x__xx___xxx__, true).Link;

            return __xxxxxxx____x___xxx.__x__xxx__x______x_x____(__x_xxx__xxx_xx_x__x___, source);
        }

        /// <summary>
        /// Gets the image URL for a source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>An Optional that may contain the URL of the source.</returns>
        public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<string> GetImageUrl(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.IAttachmentSource source)
        {
            return __xxxxxxx____x___xxx.__x__xxx__x______x_x____(__x_xxx__xxx_xx_x__x___, source);
        }

        /// <summary>
        /// Gets the URL of an attachment of a link.
        /// </summary>
        /// <param name="linkId">The ID of the link.</param>
        /// <param name="attachmentId">The ID of the attachment.</param>
        /// <returns>An Optional that may contain the URL of the attachment.</returns>
        public WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<string> GetAttachmentUrl(System.Guid linkId, System.Guid attachmentId)
        {
            return __xxxxxxx____x___xxx.__xxxxx__x__xx__xx_x___(__x_xxx__xxx_xx_x__x___, linkId, attachmentId);
        }

        private WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x GetAddressType(System.Guid id)
        {
            // Any ID for which this lookup fails gets the value that GetImageUrl routes to
            // GetLink.
            if (!__x___xx_x_xxx_xx_x_xx(id)._xxx___x_x__x_x__x_x__x_())
                return WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.______________x_xx______x__x;

            return WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.________x______x_x_x_x_x__x;
        }
    }
}
