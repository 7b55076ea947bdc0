/*
 * Specializes a shared base class for a store whose contents are attachments of kinds such as
 * File, Folder, Meta and WorkModel. Each attachment carries a source id and is read or written
 * through a data-service field held by the base. Setup records the root path and creates two
 * per-instance trackers before the move logic reads or updates them. The main path runs from the
 * public transfer entry, which packages its arguments into a request, to the protected processor.
 * The processor checks settings and local files, settles name clashes with the user, moves or
 * inserts each item, cleans up moved sources and publishes the attachments it collected. The
 * remaining members are thin lookups that turn service responses into locations, or delete
 * attachments that match a location.
 */
using System.Linq;

using WelreLio.___x___________xx_x_xx;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;
using WelreLio._xxxxx______x__xxxxx_xx;
using WelreLio._xxxx__xx_xx__x_____xxx_;

using WelreLio.___x___________xx_x_xx.____xx_x____xx____x_;

using ______xxx_xx_x____x_;

using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__x___xx____xxx__xxx_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;

using _______________x____xx_;

using _x__xxx__x_xxxxxx___xxx;

using _x_xxx____xxxxx__x____xx;

using _x__x___x_x_xx_____xx__x;

using _x_xxxxxxxx____x_xxxxxx;

using _xxx___x_xx__x_xx_xxx__;

using _x_x___xx____x__x__x_x_x;

using _xx_xxx_x___x_x____x___;

using _x_xxx_x_x_xx_x__xxxx_;

using ____x_xxxx_xxxxxx___x__;

using ___x_xxxx_x__xx_x_xx_;


#pragma warning disable 162, 219, 414

namespace WelreLio.___x___________xx_x_xx
{
    /// <summary>
    /// Declares only the static logger at the end; every other field it reads or assigns is
    /// inherited from the base type.
    /// </summary>
    public class __x_____x_x___x____x__ : _x____x_xx_____xx_xx_x_
    {
        /// <summary>
        /// Passes all fifteen dependencies to the base constructor unchanged and in the same order,
        /// and stores nothing here directly.
        /// </summary>
        public __x_____x_x___x____x__(
			WelreLio._xx__x_x__xx_x___x_xx_._x_xxxxxx_x__xx_x__x___x userInterface, 
			___x__x_x__xxxx__x______ configuration, 
			IClientLogic clientLogic, 
			WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_.ISyncDataStore syncDataStore, 
			WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx._xxxxx__xx_x_xxx_xx___ pathProvider, 
			__x_x_xxx___x__xxx notifier, 
			WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_.__x______xx_xx___x_x_xx_ transferFactory, 
			WelreLio.___x___________xx_x_xx._____x_____xxx__x_x._x_xx__xxx____x_x_xxxx__ watcher, 
			WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_ profileManager, 
			WelreLio._xx__x_x__xx_x___x_xx_.____x_x___xx_xx_x__x_xxx._x__x__x_x___x_xxxxxxx_x indexer, 
			_x__x___x_x_xx_____xx__x realTimeUpdater, 
			IFileSystemEventProcessor fileSystemEventProcessor, 
			WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.IBrainFilePathResolverFactory filePathResolverFactory, 
			WelreLio._x_xxxxxxxx____x_xxxxxx.ISearcher searcher,
			IActivationPreventer activationPreventer)
			: base(userInterface, configuration, clientLogic, syncDataStore, pathProvider, notifier, transferFactory, watcher, profileManager, indexer, realTimeUpdater, fileSystemEventProcessor, filePathResolverFactory, searcher, activationPreventer)
		{
        }

        /// <summary>
        /// Prepares the instance for a context. It replaces both tracker fields with new objects,
        /// records rootPath (null when omitted), runs a base step, logs, and then derives more
        /// state from the context. isReload is only handed on to the final listener call.
        /// </summary>
        protected override void _____x__xxx_xxxx_xxx_xxx(
				_xxxx_x__xxx__xxx____xx_ context,
				string rootPath = null,
				bool isReload = false)
        {
                // A new tracker on every call, so a reload discards the ids recorded earlier; the
                // processor reads it and writes to it after each successful move.
                _x_xxxxxxxx_xxxx_x_x___x = new ____xxxxxx______xx____x_();
                // The second tracker is given this instance; the processor updates it together
                // with the first one after moves.
                _x_xxxx__x____xxx__xxx = new ____xxxxxx_xx_xxx_x__x__(this);
                // The path helper later uses this root as the first argument to Path.Combine,
                // which rejects null, so that helper needs setup to have recorded a non-null root.
                __x_xxxxx__x____x_x_x = rootPath;
                _x_xx_xx__xxxxx_x_();

                // Logs three values, one of them from the context, through a format call on the
                // decoded template; the trailing number is passed to the logger as is.
                Logger._x__xx_x_xx__xxx_x___(WelreLio
                    ._x_______xxx_xxx__x_x_
                    ._xx__x_xxx________x_x___
                    ._x_xx_x______xxx_x___x_
                    .___x__x_xxxxxx__xxx_xx_x(
                        Decode(
                            "\u0081¡¿©\u008D\u008A\u009E\u0090{aaq=fYSP.\u0004!;(\u0006\u0012\u0005P\u0004¶ð½»àÛÑÞÐ\u008C¨û¡Ð\u0095ÆÖ¨vmt\u007FbGABX<?z\"R\u001AG",
                            "ø\u001EÇé¢Â¡ç"
                        ),
                        new object[] { 
                            ___x_______x__x__xxxx___,
                            context.__xx_x_xxxx_x_xxx_x_x__x,
                            _xxx__x_x_x____xxxxxxx_
                        }
                    ),
                    41
                );

                // Set from the context by a static helper before the conditional step below.
                __xx_xx_x__xxx_x___x = __xxxxxxx__xx._xx_x___x__xxx____x_(context);

                // Both conditions are needed: the flag in the context's settings must be on and
                // the property must be non-null, so the call below never receives null.
                if(
                    context._xxxxx_x___xxx_xx__xxxx_.____x_xx___xxx___x_x__xx
                    && context.____x_x____x____xx__x != null
                )
                {
                    __xxxx_x__xxx__x___xxx_(context.____x_x____x____xx__x);
                }

                // The null-conditional call skips notification while that field is unset;
                // otherwise the listener receives this instance and the reload flag.
                ______xxxxxx_x_xx_x_x_x_?.
                    _x_x_xxxxx_xx__xx_xx__x_(
                        this,
                        isReload
                    );
        }

        /// <summary>
        /// Lists the attachments strictly below a location, for one source and attachment type, in
        /// display order.
        /// </summary>
        public System.Collections.Generic.List<
			WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_
		> _x______x_x_x___________(
			System.Guid sourceId,
			WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ attachmentType,
			string location)
        {
            // Queries attachments using the same field that the data-source delete below also
            // uses, together with the given source and type.
            WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x response = _xxx_xx_x_____x_xx____.___xxxx__xxxx__x__x_xx_x(
                __x__xxx__xx_x_xx____,
                sourceId,
                attachmentType
            );

            // A failed query yields an empty list rather than null or an exception, so callers can
            // iterate the result directly.
            if(response.____xxxx__xxxxxx_x_xxxx())
            {
                return new System.Collections.Generic.List<
					WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_
				>();
            }

            // Sorts by Position and then Name before filtering, and Where keeps that order.
            // StartsWith with a single string argument compares using the current culture. The
            // inequality drops the entry at the location itself: for location "docs", "docs/a"
            // stays and "docs" goes.
            return response.
                Data.
                Attachments.
                OrderBy(
                    attachment => attachment.Position).
                ThenBy(attachment => attachment.Name).
                ToList().
                Where(attachment =>
                    attachment.
					Location.
					StartsWith(location)
                    && attachment.
					Location != location).
                ToList();
        }

        /// <summary>
        /// Creates a link for an attachment set and accepts only the Binary link type; extraPath is
        /// rewritten twice before the service call.
        /// </summary>
        public override WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx _xx_xx_xx__x___xxxxxx_x(
				System.Guid sourceId,
				WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ attachmentType,
				string extraPath,
				bool isFollowedByReindex,
				WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_ linkType
		)
        {
            // Any other link type throws a plain exception whose message ends with the rejected
            // value, so nothing reaches the service.
            if(linkType != WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_.Binary)
            {
                throw new System.Exception(
                    Decode("\u000C$=!\u007F\u000B\u000C\u0006\u0010ææçù¾ËÃÇß²è®¤¸Ä\u0098\u0087\u0089qg}bx@\u0005\u0012W/3+\u0001%\u0013\u000FKX", "§g\u001B\u0019fE¡þ\u0010Ï")
                    + $"{linkType}");
            }

            // The first rewrite combines the source, type and given path through a base helper;
            // its result feeds the second rewrite.
            extraPath = __x___xx_x_xx______xxx__(
                sourceId,
                attachmentType,
                extraPath,
                Decode("", "\u008CaþDuY\u0016}7")
            );

            // The second rewrite runs on the combined path. The service then receives the context
            // value, source, type, final path and the link type, which can only be Binary at this
            // point.
            extraPath = _x_xxxxx_xx_xxx_x__x_xx_(extraPath);
            return _xxx_xx_x_____x_xx____.___xx_x__x__xxxxxx_xxxx_(
                _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                sourceId,
                attachmentType,
                extraPath,
                linkType
            );
        }

/// <summary>
/// Maps a text to another of the same length by XOR. The mask base is the sum of the key's first
/// four character codes, truncated to 16 bits by the char cast, and position i adds 7*i. Example:
/// if those codes sum to 300, position 0 uses mask 300 % 255 = 45 and position 2 uses (300 + 14) %
/// 255 = 59.
/// </summary>
private static string Decode(string text, string key)
{
    char q = (char)((uint)key[0] + key[1] + key[2] + key[3]);
    char[] h = text.ToCharArray();
    for (int i = 0; i < h.Length; i++)
    {
        // % binds tighter than ^, so each character is XORed with (q + 7*i) % 255, a value from 0
        // to 254. Only the low byte of a character changes; a character above 255 keeps its high
        // byte.
        h[i] = (char)(h[i] ^ unchecked(q + i * 7) % 255);
    }

    return new string(h);
}

        /// <summary>
        /// Gives the location for a file in this store: an absolute folder under the recorded root,
        /// and a relative path built from the same two constant segments plus fileName.
        /// </summary>
        protected override void _xxx__x_xx__xx__xx___x_(
				System.Guid sourceId,
				string fileName,
				out string folderPath,
				out string relativePath
		)
        {
            // Joins the root recorded at setup with two constant segments, and Path.Combine adds
            // separators where needed.
            folderPath = System.IO.Path.
                Combine(
                    __x_xxxxx__x____x_x_x,
                    WelreLio._xx__x_x__xx_x___x_xx_
                    .__xxxx__x_xx__xxx_xx__xx.
                        ___xxxxx___xx____xxxx_x_.____x__xx_x_xxx_x_x___x_,
                    WelreLio._xx__x_x__xx_x___x_xx_
                    .__xxxx__x_xx__xxx_xx__xx.
                        ___xxxxx___xx____xxxx_x_._x___xx__xx_xx_____xx_x
                );
            // Built by plain concatenation of decoded separators, the same two segments and
            // fileName, so unlike the folder path it does not depend on the root.
            relativePath = 
					(Decode("\u008B","") 
                    + WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_.____x__xx_x_xxx_x_x___x_ 
                    + Decode("g","") 
                    + WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_._x___xx__xx_xx_____xx_x 
                    + Decode("\u0007","¨÷$c") 
                    + fileName);
        }

        /// <summary>
        /// Empty override: calls through the base type do nothing for this class, and the base
        /// version is not invoked.
        /// </summary>
        public override void ____xx__xxx_____xxx_x__x(
				System.Guid sourceId,
				WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ attachmentType)
        {
        }

        /// <summary>
        /// Deletes every Model-type attachment whose location equals the given one exactly. The
        /// lookup passes the context value as both of its first two arguments.
        /// </summary>
        protected override void ____x__xxx__xx_x_x_xxxx(string location)
        {
            WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x response = _xxx_xx_x_____x_xx____.___xxxx__xxxx__x__x_xx_x(
                _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Model
            );

            // A failed query deletes nothing and reports nothing back.
            if(response._x___x_x__x___xxxxx_x())
            {
                // Matches with ==, an ordinal case-sensitive comparison, unlike the data-source
                // variant below, which ignores case and stops at the first hit.
                foreach(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_ attachment in
                    response.
                        Data.
                        Attachments.
                        Where(candidate =>
                            candidate.
							Location == location))
                {
                    // The cast to the derived type is needed to reach Id and throws
                    // InvalidCastException for an attachment of another runtime type. The second
                    // argument is true in every delete call in this class.
                    _xx__xxxx_x_xxxx_x__x_(((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)attachment).Id, true);
                }
            }
        }

        /// <summary>
        /// Deletes at most one attachment of the given type whose location matches, for the source
        /// named by the data source.
        /// </summary>
        protected override void __x_xx_x____x_x____x_xxx(
				WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.___x____x_xxxxxxx__xxx_ dataSource,
				string location,
				WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ attachmentType)
        {
            // The source id comes from the data source, not from the context value that the other
            // lookups use.
            WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x response = _xxx_xx_x_____x_xx____.____xxxx__x__x__x_x__xxx(
                __x__xxx__xx_x_xx____,
                dataSource.Data.__xx_x__xx__xx_xxxx_.Value,
                attachmentType
            );

            // On failure the method returns quietly and deletes nothing.
            if(!response._x___x_x__x___xxxxx_x())
            {
                return;
            }

            // Walks a ToList copy, so the loop is independent of the response's own collection
            // while deletes happen.
            foreach(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_ attachment in 
                response.
                    Data.
                    Attachments.
                    ToList())
            {
                // Invariant, case-insensitive comparison, so "Docs" and "docs" both match.
                if(attachment.Location.Equals(
                        location, 
                        System.StringComparison.InvariantCultureIgnoreCase))
                {
                    _xx__xxxx_x_xxxx_x__x_(((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)attachment).Id, true);
                    // Returns after the first match, so further entries that differ only in case
                    // stay in place.
                    return;
                }
            }
        }

        /// <summary>
        /// Entry point for a copy or cut. It refuses when locked items are found and the setting
        /// grants no override; otherwise it packages the arguments into a request for the processor
        /// below.
        /// </summary>
        public override WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x _x_xx___x_xx_x__x_xxxx_(
				string targetPath,
				WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_._x__xxx______xx__x_xxx__ transfer,
				System.Collections.Generic.Dictionary<
					string,
					WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx> mergeActions,
				________x_xx_x_x_x__x__x conflictAction,
				bool option,
				params string[] paths)
        {
            // Refuses only when both conditions hold: the setting flag is off and the lookup over
            // the transfer's two values yields any item. With the flag on, short-circuit
            // evaluation skips the lookup entirely.
            if(
                !_x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_._xx___x_x_x_x___x__x_xx
                && System.Linq.Enumerable.Any(
                    _____xx_____xx_x__xx___x(
                        transfer.___xx__xx_xx__xxx_xxx_,
                        transfer._xxx_x_x______x__x_x___x,
                        false).Item))
            {
                // The user is told about LockedItems before the failure is returned, and no
                // request is built.
                _____x__xxx_xx_______._xxxxx___x__x___xx_xxx(
                    WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x___x_xx_xxxx_____x_xxx.LockedItems);

                return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_
                    <WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>
                        ._xx__x__x_xx___x_x____xx(
                            Decode("YOAQ\u001B#=$6=\r\u0001\u0016\u0014õû¯÷ïÁ\u008BÖÐ³¦¬¹¹\u0087", "\u000C}\u008D\u0008I")
                        );
            }

            // Copies the params array into a list for the request; an empty call yields an empty
            // list.
            System.Collections.Generic.List<string> pathList = paths.ToList();

            // A non-null targetPath means Copy and null means Cut; the same targetPath is also
            // passed into the request.
            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx status = targetPath != null ? 
				WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx.Copy : 
				WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx.Cut;

            // Passes a lambda rather than an instance, so the request decides when the object is
            // built from the transfer's two values. The processor's response is returned
            // unchanged.
            return __xxx_xx_xx___x___xx____(
                new WelreLio
					.___x___________xx_x_xx
					.__xx___xx_x____x_xxxx
					.__x__x_xxx____x_x_x_(
                    pathList,
                    mergeActions,
                    conflictAction,
                    __x_xxxx___x__x__x_x_xx,
                    _____x__xxx_xx_______,
                    () => new WelreLio
						.___x___________xx_x_xx
						.__xx___xx_x____x_xxxx
						.__xxx__xx_x_____x__(
                        transfer.___xx__xx_xx__xxx_xxx_,
                        transfer._xxx_x_x______x__x_x___x),
                    status,
                    targetPath,
                    option)
            );
        }

        /// <summary>
        /// Runs a transfer request. It checks settings and local files, shows messages as the
        /// request's flags require, then moves or inserts each item and handles name clashes.
        /// Afterwards it deletes moved sources and publishes the attachments gathered. Any failed
        /// check or service call returns a failure at once, and work done before that point is not
        /// undone.
        /// </summary>
        protected override WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x __xxx_xx_xx___x___xx____(
				WelreLio.___x___________xx_x_xx.__xx___xx_x____x_xxxx.__x__x_xxx____x_x_x_ request)
        {
            // Filled by successful moves and inserts, and returned inside the success response.
            System.Collections.Generic.List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_> results;

            // Read once from the context; its flag lifts the destination restriction and the
            // locked-item refusal.
            WelreLio._xx__x_x__xx_x___x_xx_._x_x_x_____xxxxxxxxx__xx settings = _x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_;

            if(!settings._xx___x_x_x_x___x__x_xx)
            {
                // The restriction is skipped when the request holds exactly one item whose target
                // kind is Model. Two items aimed at Model, or one aimed elsewhere, still go on to
                // the check below.
                if(
                    !(request.
                        __x_____x__x___x__x___.
                        Count == 1 &&
                    request.
                        __x_____x__x___x__x___.
                        Single().
                    __xxx__x_x__x__x_xxxxxx.
                    ___x___xx___xxxxx_x___ == 
						WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.
						__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Model))
                {
                    // Only File and WorkModel items are refused, so a request made solely of other
                    // kinds passes even with the flag off.
                    if(
                        request.
                            __x_____x__x___x__x___.
                            Any(
                                item => 
                                    item._xx_xxxxxxxx_x_xxx_xx_ == 
										WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.File ||
                                    item._xx_xxxxxxxx_x_xxx_xx_ == 
										WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.WorkModel
                            )
                    )
                    {
                        // Reports ForbiddenDestination to the user before returning the failure.
                        _____x__xxx_xx_______._xxxxx___x__x___xx_xxx(
                            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x___x_xx_xxxx_____x_xxx.ForbiddenDestination);

                        return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_
                            <WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>
                            	._xx__x__x_xx___x_x____xx(
                            		Decode("V~r@\u000CRN5),>0\u0001\u0005\u0006\n\u00A0æüð¼ÇÃÂÙÝª¨°", ">gä\u0085\u0098Î'å")
                            	);
                    }
                }
            }

            // Probes File items only: opening each one for reading and disposing it at once
            // catches a file that another process holds, before anything is written.
            foreach(WelreLio.___x___________xx_x_xx.__xx___xx_x____x_xxxx._x___x__xx____x__x_x_xxx item in
                request.__x_____x__x___x__x___.Where(
                    candidate => candidate._xx_xxxxxxxx_x_xxx_xx_ == 
                        WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.File))
            {
                try
                {
                    // Items whose flag is false are not probed; the same flag later decides which
                    // items are listed as missing.
                    if(item._____xx___xxx___xx___x_)
                    {
                        System.IO.File.OpenRead(item._____xx_x_xxx___xx_x_x_x).Dispose();
                    }
                }
                catch(System.IO.IOException)
                {
                    // Shows a localized title, message and one button text; the 0 or 1 argument is
                    // passed to the text lookup unchanged.
                    _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("¯\u0083\u008Aou PnQECy\\%('(\u000B\u0007\u00171\u0017éé", "TîÏ×"),
                            0,
                            false),
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("éÁÈ®ºá\u0093¯\u0096\u0084\u0080¸bkjenMEU\u007F)++", "&Ü=lDå§Å\r\u008E"),
                            1,
                            false),
                        new string[] {
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("°\u008Cu|`x3k`", "r\u0004\u001Ba¸"),
                                0,
                                false)
                        });

                    // Logs the blocked path after the decoded prefix, with a fixed trailing
                    // number.
                    Logger.___x_____xx_x__x____xx__(
                        WelreLio
                        ._x_______xxx_xxx__x_x_
                        ._xx__x_xxx________x_x___
                        ._x_xx_x______xxx_x___x_
                        .___x__x_xxxxxx__xxx_xx_x(
                            Decode("':\\ÆòòýïÒÄÛÕâ¾¸¾²\u0080Ì\u0087\u0088{`~p>QC\u0013H$)+v;\u0016\u0004\u001FY", "A©Æ¼YÛaÑ") +
                            item._____xx_x_xxx___xx_x_x_x),
                        186);

                    // Stops the whole request at the first blocked file, with that path in the
                    // failure text.
                    return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_
                        <WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>
                            ._xx__x__x_xx___x_x____xx(
                                Decode("", "") + item._____xx_x_xxx___xx_x_x_x
                            );
                }
            }

            // Created only after every early exit that carries no data.
            results = new System.Collections.Generic.List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_>();

            // The item loop and the folder cleanup run inside this scope, which is disposed even
            // on the early returns below.
            using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx(null))
            {
                // Each Contains test reads the request's set of flags; several can apply, and each
                // shows its own message.
                if(request.______xx__x_x_xx_x_xx_.Contains(_x__x___x_x_____x_._xx_____x_xxxx_x_x_xx))
                {
                    // When the flag checked again before the item loop is off, a dialog is shown;
                    // when it is on, only a warning notification is posted and processing
                    // continues.
                    if(!request._x__x_x_x__x_x_xx__xx)
                    {
                        _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("", "n:ý\u000CÝø\nâ"),
                                0,
                                false),
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("", "§6\u0004Ý0'\u008E±"),
                                0,
                                false));
                    }
                    else
                    {
                        // Builds a Warning notification from a localized text and an instance
                        // value, tagged with the File category, and hands it to the user
                        // interface.
                        WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx notification =
                            WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._____x__x__x__xx_xxx__x_(
                                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Decode("ØÖÙÝËî\u0092¼¹\u0099\u009B\u0089\u0094\u009DdbjX}[fTVX2%", "ç\rö±Ã\u001B\u0002ø ¡"),
                                    0,
                                    false),
                                ___x_______x__x__xxxx___,
                                WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Warning,
                                WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x.File);

                        _____x__xxx_xx_______._xx____x____xx_xx___x__x(notification);
                    }
                }

                if(request.______xx__x_x_xx_x_xx_.Contains(_x__x___x_x_____x_.__x_x_xxx____x_x_xx__x))
                {
                    // This case only shows a dialog and does not stop the request by itself.
                    _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("", "\rÎ\u0090íÉ\u008DèP«ý"),
                            0,
                            false),
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("«\u0087\u008Eky<\\RUAG} )4+,\u000F\u0003\u0013=ëåõ", "¿÷\t.îÉ\r\u0086\u00ADU*¡§\u001B"),
                            1,
                            false));
                }

                if(request.______xx__x_x_xx_x_xx_.Contains(_x__x___x_x_____x_.__xxx__x________x__x))
                {
                    // Collects File and WorkModel items whose probe flag is false, each one
                    // followed by a decoded separator.
                    System.Text.StringBuilder missingItems = new System.Text.StringBuilder();

                    foreach(WelreLio.___x___________xx_x_xx.__xx___xx_x____x_xxxx._x___x__xx____x__x_x_xxx item in
                        request.__x_____x__x___x__x___.Where(
                            candidate =>
                                candidate._xx_xxxxxxxx_x_xxx_xx_ == 
                                    WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.File ||
                                candidate._xx_xxxxxxxx_x_xxx_xx_ == 
                                    WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.WorkModel))
                    {
                        if(!item._____xx___xxx___xx___x_)
                        {
                            missingItems.Append(item.___x_xx__xx_xxxx______x + Decode("<", "*\u0080\u0095õèÃ\u00A0"));
                        }
                    }

                    // 150 is formatted into the localized message text, and nothing else in this
                    // method uses it.
                    int maximum = 150;
                    _____x__xxx_xx_______.___xx_x_xxx_____xxx____x(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("µ\u0085\u008Ci\u007F:^P[_Ej,8??", " ×A·|wÑ\u00A0\u0091-"),
                            0,
                            false),
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("", "\u0082K)b\u0004d"),
                            0,
                            new string[] { maximum.ToString() })
                        + Decode("\u0002\u0005", "z&8/}FtoAÞÓ\u0080\u0008\u00ADMv")
                        + missingItems.ToString());
                }

                // When the request's flag is off, the request ends here before any item is
                // written; the messages above have already been shown.
                if(!request._x__x_x_x__x_x_xx__xx)
                {
                    return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_
                        <WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>
                            ._xx__x__x_xx___x_x____xx(
                                Decode("F@RL$8:5\u000F/\u001D\u0019\u0008ô¥ÑøÎäÁÛÈª¤¤½ÿ\u0091\u008C\u0087Ûek}kz", "\u0093\u0086ÄJÓ")
                            );
                }

                // Puts WorkModel items with _xxxxx__x_xx__xxxxxx___ false first, because true
                // sorts first when descending; OrderByDescending is stable, so the rest keep their
                // order. Handling these parents first lets a clash rename or skip their flagged
                // children before the loop reaches them.
                foreach(WelreLio.___x___________xx_x_xx.__xx___xx_x____x_xxxx._x___x__xx____x__x_x_xxx item in
                    request.__x_____x__x___x__x___.OrderByDescending(
                        candidate =>
                            !candidate._xxxxx__x_xx__xxxxxx___ &&
                            candidate._xx_xxxxxxxx_x_xxx_xx_ == 
                                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.WorkModel))
                {
                    // Passes over items marked skipped by an earlier clash choice or a failed
                    // move.
                    if(item.____x_x_x_xx__x___xx_x__)
                    {
                        continue;
                    }

                    // Item-kind entries and entries whose merge action is Move take the move path
                    // and never reach the clash or insert steps. The dictionary indexer throws
                    // KeyNotFoundException for a missing path, so every item path must be a key.
                    if(
                        item._xx_xxxxxxxx_x_xxx_xx_ == 
                            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.Item ||
                        request._x__________xx_____x__x[item._____xx_x_xxx___xx_x_x_x] == 
                            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.Move)
                    {
                        // The target's flag chooses which of its two ids the move uses.
                        System.Guid targetId = item.__xxx__x_x__x__x_xxxxxx.___x__xxxx___xx___x___x
                            ? item.__xxx__x_x__x__x_xxxxxx._x_x_x______x_xx_x___xx_
                            : item.__xxx__x_x__x__x_xxxxxx._____xxx__xx__xxx__x___;

                        // Passes the item's name, path, target kind and id, item kind, target
                        // flag, a request value and an item value to the base move helper.
                        WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x moveResponse =
                            ___x_xx__x_______x_xx_xx(
                                item._xx_xx__xxx_xx_xxx_xxxx,
                                item._____xx_x_xxx___xx_x_x_x,
                                item.__xxx__x_x__x__x_xxxxxx.___x___xx___xxxxx_x___,
                                targetId,
                                item._xx_xxxxxxxx_x_xxx_xx_,
                                item.__xxx__x_x__x__x_xxxxxx.___x__xxxx___xx___x___x,
                                request.____x_x___x_xxx__xxxx__,
                                item._xxxx___x___x__xxx___xxx);

                        if(moveResponse._x___x_x__x___xxxxx_x())
                        {
                            // Read before the update, so the previous id can be recorded again
                            // after the new one.
                            System.Guid? previousSourceId = _x_xxxxxxxx_xxxx_x_x___x._x_xxxxx_xxx___xxx__xxx_();

                            // Indexing [0] requires the successful response to carry at least one
                            // attachment; that attachment's SourceId goes into both trackers.
                            results.AddRange(moveResponse.Data.Attachments);
                            _x_xxxxxxxx_xxxx_x_x___x.____x__x_x_x__x_xx__x_(moveResponse.Data.Attachments[0].SourceId);
                            _x_xxxx__x____xxx__xxx._xxxx__xxx__x_____xxx_xx(moveResponse.Data.Attachments[0].SourceId);

                            // When a previous id existed, it is recorded again after the new one,
                            // in both trackers.
                            if(previousSourceId.HasValue)
                            {
                                _x_xxxxxxxx_xxxx_x_x___x.____x__x_x_x__x_xx__x_(previousSourceId.Value);
                                _x_xxxx__x____xxx__xxx._xxxx__xxx__x_____xxx_xx(previousSourceId.Value);
                            }

                            // Signals the listener with true after each successful move.
                            ______xxxxxx_x_xx_x_x_x_.___xx_x____x_x_x_x____xx(true);
                        }
                        else
                        {
                            // A failed move does not stop the request; the item is only marked
                            // skipped and the loop continues.
                            item.____x_x_x_xx__x___xx_x__ = true;
                        }

                        continue;
                    }

                    // The clash check applies only to items whose _xxxxx__x_xx__xxxxxx___ flag is
                    // false, whose target flag is off, and whose merge action is not Move.
                    if(
                        !item._xxxxx__x_xx__xxxxxx___ && 
                        !item.__xxx__x_x__x__x_xxxxxx.___x__xxxx___xx___x___x && 
                        request._x__________xx_____x__x[item._____xx_x_xxx___xx_x_x_x] != 
                            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.Move)
                    { 
                        System.Guid destinationId;
                        string destinationPath = null;

                        // Lists what already exists at the item's target, using the context value,
                        // target id and target kind.
                        WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x
                            destinationResponse = _xxx_xx_x_____x_xx____.___xxxx__xxxx__x__x_xx_x(
                                _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                                item.__xxx__x_x__x__x_xxxxxx._____xxx__xx__xxx__x___,
                                item.__xxx__x_x__x__x_xxxxxx.___x___xx___xxxxx_x___);

                        // A failed listing ends the request with the service's errors.
                        if(destinationResponse.____xxxx__xxxxxx_x_xxxx())
                        {
                            return WelreLio
                                ._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_
                                    <WelreLio
                                        ._xx__x_x__xx_x___x_xx_
                                        .___xx_xxxxxxxxx____xx__x
                                        .__x__xxx_x_x_x_xx_xxxx_x>
                                            ._xx__x__x_xx___x_x____xx(destinationResponse.Errors);
                        }

                        // Looks for a File or Meta attachment with the item's name, compared after
                        // ToLower; SingleOrDefault throws InvalidOperationException when more than
                        // one matches.
                        WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_ destinationAttachmentInfo =
                            destinationResponse.Data.Attachments.SingleOrDefault(
                                attachment =>
                                    (attachment.Type == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.File ||
                                     attachment.Type == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.Meta) &&
                                    attachment.Name.ToLower() == item.__xxx_x_x________x__xx__.ToLower());

                        // With no match, destinationPath stays null, so the clash block is skipped
                        // and the item is inserted normally.
                        if(destinationAttachmentInfo != null)
                        {
                            destinationId = ((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)(destinationAttachmentInfo)).Id;
                            destinationPath = destinationAttachmentInfo.Location;
                        }
                        else
                        {
                            // Assigned so the variable is definitely set; it is read only when a
                            // match was found.
                            destinationId = System.Guid.Empty;
                        }

                        // A match whose Location is empty is treated as no clash.
                        if(!string.IsNullOrEmpty(destinationPath))
                        {
                            // Starts from the request's clash action, and only AskWhenConflict is
                            // settled by asking the user.
                            ________x_xx_x_x_x__x__x action = request._xxxx_____x___x__xxx_xx_;

                            if(action == ________x_xx_x_x_x__x__x.AskWhenConflict)
                            {
                                string title =
                                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("5\u0011\u001EêâóµäÀÜÒû½¥\u00A0®¢\u0087\u0081\u0090\u0091log4uA[ZX", ""),
                                        0,
                                        false);
                                string message =
                                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode(";ïìøôÅ\u0087öÞÒ\u00A0\u0089«³\u0092\u009C¬\u0099\u0093c`zyU\u0006{SE0", ""),
                                        new string[] { item._xx_xx__xxx_xx_xxx_xxxx });
                                string replaceOption =
                                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("", "©ÞÙºÅèÃ"),
                                        0,
                                        false);
                                string skipOption =
                                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("/\u001B\u0018ìèé»ÚÊÆÔýÇ¯¾\u00A0\u0098\u008D\u0087\u0096\u009B\u0097ey:HVF@", "`*J\u0096Ñ"),
                                        0,
                                        false);
                                string keepBothOption =
                                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("z,-?5\u0006F)\u001F\u0011áÎêðÓÓíÚÒ¥¦¸»«È¦\u0091\u009EsH~lw", ""),
                                        0,
                                        false);

                                // Offers skip, keep-both and replace in that order, then compares
                                // the returned text with each option.
                                string choice = _____x__xxx_xx_______._xx_xx__x_x_xx_x_x___x_x(
                                    title,
                                    message,
                                    new string[] { skipOption, keepBothOption, replaceOption });

                                // Any answer other than replace or keep-both, including text that
                                // matches neither, becomes the skip action.
                                if(choice == replaceOption)
                                {
                                    action = ________x_xx_x_x_x__x__x.____xx__x__x__x_x___xxx_;
                                }
                                else if(choice == keepBothOption)
                                {
                                    action = ________x_xx_x_x_x__x__x._x____xx_xxxx_x_x_;
                                }
                                else
                                {
                                    action = ________x_xx_x_x_x__x__x.____xxx_x__xx_xx__x_xx__;
                                }
                            }

                            // Replace deletes the existing destination first, so the insert
                            // further down writes the item in its place.
                            if(action == ________x_xx_x_x_x__x__x.____xx__x__x__x_x___xxx_)
                            {
                                WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x
                                    deleteResponse = _xx__xxxx_x_xxxx_x__x_(destinationId, true);

                                // A failed delete ends the request with its errors.
                                if(deleteResponse.____xxxx__xxxxxx_x_xxxx())
                                {
                                    return WelreLio
                                        ._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_
                                            <WelreLio
                                                ._xx__x_x__xx_x___x_xx_
                                                .___xx_xxxxxxxxx____xx__x
                                                .__x__xxx_x_x_x_xx_xxxx_x>
                                                    ._xx__x__x_xx___x_x____xx(deleteResponse.Errors);
                                }
                            }
                            else if(action == ________x_xx_x_x_x__x__x._x____xx_xxxx_x_x_)
                            {
                                // Keep-both takes a file name that a helper derives from the
                                // existing destination's location.
                                string destinationName =
                                    System.IO.Path.GetFileName(
										WelreLio
											._x_______xxx_xxx__x_x_
											._xx___x__x___x__x_x___xx
											.__xx____xxxx_x__xx_xxx_(destinationPath));

                                // For a WorkModel, flagged items under its path are re-prefixed so
                                // they land under the new name. Example: if the item's value
                                // "Model" gets destinationName "New", the child "Model/a.txt"
                                // becomes "New/a.txt".
                                if(
                                    item._xx_xxxxxxxx_x_xxx_xx_ == 
                                        WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.WorkModel)
                                {
                                    foreach(WelreLio.___x___________xx_x_xx.__xx___xx_x____x_xxxx._x___x__xx____x__x_x_xxx child in
                                        request.__x_____x__x___x__x___.Where(
                                            candidate => 
                                                candidate._xxxxx__x_xx__xxxxxx___ && 
                                                candidate.___x_xx__xx_xxxx______x.StartsWith(item.___x_xx__xx_xxxx______x)))
                                    {
                                        child.___x_xx__xx_xxxx______x = destinationName +
                                            child.___x_xx__xx_xxxx______x.Substring(item.___x_xx__xx_xxxx______x.Length);
                                    }
                                }

                                // Set after the child loop, because Substring there still needs
                                // the length of the old value.
                                item.___x_xx__xx_xxxx______x = destinationName;
                                item._xx_xx__xxx_xx_xxx_xxxx = destinationName;
                            }
                            else
                            {
                                // Skip: for a WorkModel, its flagged items under its path are
                                // marked as well, then the item itself, and the loop moves on
                                // without inserting.
                                if(
                                    item._xx_xxxxxxxx_x_xxx_xx_ == 
                                        WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.WorkModel)
                                {
                                    foreach(WelreLio.___x___________xx_x_xx.__xx___xx_x____x_xxxx._x___x__xx____x__x_x_xxx child in
                                        request.__x_____x__x___x__x___.Where(
                                            candidate => 
                                                candidate._xxxxx__x_xx__xxxxxx___ && 
                                                candidate.___x_xx__xx_xxxx______x.StartsWith(item.___x_xx__xx_xxxx______x)))
                                    {
                                        child.____x_x_x_xx__x___xx_x__ = true;
                                    }
                                }

                                item.____x_x_x_xx__x___xx_x__ = true;
                                continue;
                            }
                        }
                    }

                    // A validation on the item, with this instance and a constant, must pass
                    // before insertion; failure ends the request.
                    if(!item._______x_x_x_x__x_xx__x_(this, _xx___x_x__xxxx_x_xx___._x_xx_xx_x_x_xx_xx____x_))
                    {
                        return WelreLio
                            ._xx__x_x__xx_x___x_xx_
                            .___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_
                            <WelreLio
                                ._xx__x_x__xx_x___x_xx_
                                .___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>
                                    ._xx__x__x_xx___x_x____xx(
                                        Decode(
                                            "ÐõëåýÑÏõÝÌ²¤ºº\u0096\u0080\u009F\u0099Þ`l}wGM", 
                                            "Ó\u00063s|\u000F¸o"));
                    }

                    // Maps the item kind and its flag to the attachment type: File gives Folder or
                    // File, and any other kind gives WorkModel or Meta.
                    WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_ sourceType;

                    if(
                        item._xx_xxxxxxxx_x_xxx_xx_ == 
                            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.File)
                    {
                        sourceType = item._xxxxx__x_xx__xxxxxx___
                            ? WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.Folder
                            : WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.File;
                    }
                    else
                    {
                        sourceType = item._xxxxx__x_xx__xxxxxx___
                            ? WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.WorkModel
                            : WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.Meta;
                    }

                    // Takes one less than the value the service returns for the target; for
                    // example, a returned 5 gives 4.0.
                    double position = _xxx_xx_x_____x_xx____._xx_xx_xxx_xx_xx_x_xx_xx(
                        _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                        item.__xxx__x_x__x__x_xxxxxx._____xxx__xx__xxx__x___,
                        item.__xxx__x_x__x__x_xxxxxx.___x___xx___xxxxx_x___).
                    Item - 1d;

                    // Builds the attachment from the context value, target ids, name, paths and
                    // other item values, the mapped type and the position.
                    WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_ sourceAttachment =
                        new WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_(
                            _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                            item.__xxx__x_x__x__x_xxxxxx._____xxx__xx__xxx__x___,
                            item.__xxx__x_x__x__x_xxxxxx.___x___xx___xxxxx_x___,
                            item.__xxx_x_x________x__xx__,
                            item.___x_xx__xx_xxxx______x,
                            item._xx_x_x____x__xx___x_xx_,
                            item.______xx_x__x__x_____,
                            sourceType,
                            position);

                    WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x insertResponse;

                    if(
                        item._xx_xxxxxxxx_x_xxx_xx_ == 
                            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.File)
                    {
                        // File items stream their content from disk, and the stream is closed as
                        // soon as the insert returns.
                        using (System.IO.FileStream sourceStream = System.IO.File.OpenRead(item._____xx_x_xxx___xx_x_x_x))
                        {
                            insertResponse = _xxx_xx_x_____x_xx____._x_xx_x_xxxxx_xx__x_x__(
                                _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                                sourceAttachment,
                                true,
                                request._x__________xx_____x__x[item._____xx_x_xxx___xx_x_x_x],
                                sourceStream,
                                item._____xx_x_xxx___xx_x_x_x);
                        }

                        // With MoveToSource, the local file is deleted only after a successful
                        // insert.
                        if(
                            insertResponse._x___x_x__x___xxxxx_x() && 
                            request._x__________xx_____x__x[item._____xx_x_xxx___xx_x_x_x] == 
                                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.MoveToSource)
                        {
                            // A failed delete is logged with the exception text and does not fail
                            // the request.
                            try
                            {
                                System.IO.File.Delete(item._____xx_x_xxx___xx_x_x_x);
                            }
                            catch(System.Exception ex)
                            {
                                Logger.___x_____xx_x__x____xx__(
                                    WelreLio
                                    ._x_______xxx_xxx__x_x_
                                    ._xx__x_xxx________x_x___
                                    ._x_xx_x______xxx_x___x_
                                    .___x__x_xxxxxx__xxx_xx_x(
                                        Decode(
                                            "î¬¬¨§»\u0086\u0098\u0096\u009E\"lht{UXZU/h8>4\u0008\u000ER\u001DåëëáõÍÍ\u0091",
                                            "") +
                                        item._____xx_x_xxx___xx_x_x_x +
                                        Decode("¢¿", "\u001Aµ6\u0092¼cB.") +
                                        $"{ex}"), 
                                    358);
                            }
                        }
                    }
                    else
                    {
                        // Other kinds are inserted with no content stream, passing only their
                        // path.
                        insertResponse = _xxx_xx_x_____x_xx____._x_xx_x_xxxxx_xx__x_x__(
                            _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                            sourceAttachment,
                            true,
                            request._x__________xx_____x__x[item._____xx_x_xxx___xx_x_x_x],
                            null,
                            item._____xx_x_xxx___xx_x_x_x);
                    }

                    // A failed insert returns its own response directly; items inserted earlier
                    // stay inserted and are not reported.
                    if(insertResponse._x___x_x__x___xxxxx_x())
                    {
                        results.AddRange(insertResponse.Data.Attachments);
                    }
                    else
                    {
                        return insertResponse;
                    }
                }

                // After all inserts, WorkModel source folders that were moved with MoveToSource
                // and not skipped are deleted recursively from disk.
                foreach(WelreLio.___x___________xx_x_xx.__xx___xx_x____x_xxxx._x___x__xx____x__x_x_xxx item in
                    request.__x_____x__x___x__x___.Where(
                        candidate => 
                            candidate._xx_xxxxxxxx_x_xxx_xx_ == 
                                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.WorkModel &&
                            !candidate._xxxxx__x_xx__xxxxxx___ &&
                            !candidate.____x_x_x_xx__x___xx_x__ &&
                            request._x__________xx_____x__x[candidate._____xx_x_xxx___xx_x_x_x] == 
                                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.MoveToSource))
                {
                    System.IO.Directory.Delete(item._____xx_x_xxx___xx_x_x_x, true);
                }
            }

            // The follow-up steps run only for a request that has items.
            if(request.__x_____x__x___x__x___.Any())
            {
                // Only the first item's target flag is read; when it is set, each distinct
                // SourceId among the results is processed once.
                if(request.__x_____x__x___x__x___.First().__xxx__x_x__x__x_xxxxxx.___x__xxxx___xx___x___x)
                {
                    foreach(System.Guid sourceId in results.Select(attachment => attachment.SourceId).Distinct())
                    {
                        _x_x_xx________xxx_x___x(sourceId);
                    }
                }

                // Publishes the collected attachments through a base method with a fixed kind.
                __x_x____xxx_xx_xx___x(
                    new _xxxx_xx_______xxx_x_x__(){
                        __xxxx_x___xxxx_xxx_x_xx = _x___x_x_x_xxx__xx_x_xxx.__xx__xxx__x__x_x___xxxx,
                        ___xx___xxxx_x__xx____xx = results
                    }
                );
            }

            // Raises the base event with this instance and the request if any handler is attached,
            // then returns success with the results.
            _x____x_xx_____xx_xx_x_._xx_x_x_x_x_xx__xx__xx__?.Invoke(this, request);
            return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x
                ._xxxxx_x___xxx__xxxx_x(results);
        }

        /// <summary>
        /// Single-id form: wraps the id in a one-element list and calls the same service method as
        /// the list form.
        /// </summary>
        public override WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx __xx_x__x_x_xx_x___xxxxx(System.Guid sourceId)
        {
            return _xxx_xx_x_____x_xx____._xxx____x___x__x_____(
                _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                new System.Collections.Generic.List<System.Guid>{sourceId}
            );
        }

        /// <summary>
        /// Hands the list on unchanged, together with the context value.
        /// </summary>
        public override WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx _x___x_xx__x__x____xx__(
				System.Collections.Generic.List<System.Guid> sourceIds)
        {
            return _xxx_xx_x_____x_xx____._xxx____x___x__x_____(
                _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                sourceIds
            );
        }

        /// <summary>
        /// Returns the Location of the match for name, or null when the lookup finds nothing.
        /// </summary>
        protected override string ____xxx_x____xxxxxx__x_(string name)
        {
            return _x_xxxxxxxx_x____x___x__(name)?.Location;
        }

        /// <summary>
        /// Discards the lookup's out value and returns only the location of its result, or null.
        /// </summary>
        public override string _xxxxxx_xxxxx_xx__x__x_(bool refresh = false)
        {
            bool _;

            return _xx_xx_xx_xx_x__x_xx___(
                refresh,
                out _
            )?.Location;
        }

        /// <summary>
        /// Refreshes the cached content attachment: when an id is known it looks the attachment up,
        /// then replaces, keeps or clears the cached field.
        /// </summary>
        protected override void ___xxx_xxxxx__x_xx__x__(
				bool force)
        {
            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_
                cacheItem = null;


            // Without an id no lookup happens and cacheItem stays null, which leads to the
            // clearing branch below.
            if(_____x_xx_xxxxx__xx___x_._xxx_x__xx_x__x__xxxx_x_.HasValue)
            {
                WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x response 
                    = _xxx_xx_x_____x_xx____.____xxxx__x__x__x_x__xxx(
                        _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
                        _____x_xx_xxxxx__xx___x_.
                            _xxx_x__xx_x__x__xxxx_x_.Value, 
                        WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.
							__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Content);

                // A failed lookup is handled the same way as finding nothing.
                if(
                    response.
                        _x___x_x__x___xxxxx_x()
                )
                {
                    // Picks the one Content attachment whose name starts with a decoded prefix;
                    // StartsWith here is culture-sensitive, and SingleOrDefault throws if two
                    // names match.
                    cacheItem =
                        System.Linq.Enumerable.SingleOrDefault(
                            response.Data.Attachments,
                            attachment => 
                                attachment.Name.StartsWith(
									Decode(
											"2C>", 
											"°·\u008Aí\u001C"))
                        );
                }
            }

            if(cacheItem != null)
            {
                // Assigns when a different instance was found, or whenever force is set, in which
                // case even the same instance is assigned again.
                if(
                    !ReferenceEquals(cacheItem, ____xxxxx_x___xx_xxx_x_x) ||
                    force
                )
                {
                    ____xxxxx_x___xx_xxx_x_x = cacheItem;
                }
            }
            else if(____xxxxx_x___xx_xxx_x_x != null)
            {
                // Reached only when nothing was found and the field is set, so a field that is
                // already null is not written.
                ____xxxxx_x___xx_xxx_x_x = null;
            }
        }

        /// <summary>
        /// Maps a source id to its Location through the base lookup, or returns null when none is
        /// found.
        /// </summary>
        protected override string __x___xx_x__xxxx_x_xx_xx(System.Guid sourceId)
        {
            return ____xxxxx_xx_xx__xxxx(sourceId)?.Location;
        }

        /// <summary>
        /// Public form that always passes true as the third argument of the overload.
        /// </summary>
        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x _x___xx__xx_x__xx__x_(string location, System.Guid sourceId)
        {
			return _x___xx__xx_x__xx__x_(
				location, 
				sourceId, 
				true);
        }

        /// <summary>
        /// One logger shared by all instances, created at type initialization from a decoded name.
        /// </summary>
        protected static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger
            Logger = 
                WelreLio
                ._x_______xxx_xxx__x_x_
                ._xx__x_xxx________x_x___
                ._xx___x_xx__x___x_x_x_x
                .GetLogger(
                    Decode(
                        "¨lnPkAN@\u001B\u007F/#46+H;\u0001\u0017áèþÕìÄÅÝù®¦»³¥\u0090",
                        "*\u0086)#Ç/Ò"
                    )
                );

        }
}
