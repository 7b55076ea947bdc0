/*
 * Loads, looks up and saves the nodes, links and per-user records of a brain data store, and wraps
 * every outcome in a result object. Link and record reads open a short-lived connection from the
 * brain data and dispose of it on exit. Saving a node first checks its location and name length.
 * It can then record paired history entries, including attachment moves, before storing the node
 * and refreshing other state according to the node's source type. A further method finds a node by
 * Guid, runs a per-node routine on it, and for two node types runs the same routine on nodes that
 * share its SourceId.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _____x_xx_____x_x_xx___
    {
        /// <summary>
        /// Returns the links for sNodeIds from a connection opened on brainData, and passes the
        /// bool straight to the link query.
        /// </summary>
        public __xx_x__x__x__xx__x___ __xx_xx_x___x__xxx_(____xxxxx_xxxx_____xxx brainData, HashSet<Guid> sNodeIds, bool ____x_x_xx_x____x_xxxx_x)
        {
            // When this flag is false, no connection is opened and an early result is returned.
            if (!brainData._xx_xx__x_xxxx_xxx_xxxxx)
                return _____xx_xxxxxxx__x__xx<__xx_x__x__x__xx__x___>._xx_xx__x_x_x_xxx_x__xx_();
 
            // The using block disposes of the connection on every exit, including the return from
            // the catch block.
            using (var testconnection = _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(brainData))
            {
                try
                {
                    List<_xxx_x__x_x_x_____xx__x> links = testconnection.____xxx_____xxx__x___xx(sNodeIds, ____x_x_xx_x____x_xxxx_x);
 
                    // For the PublicReader role, links whose ACType is 1 are dropped before
                    // wrapping. For example, five links of which two have ACType 1 give a result
                    // with three links.
                    if (brainData.__xx__xxxx__xx___xx___xx == _xx__x___xxxxxxx_x_xxx_.PublicReader)
                    {
                        links.RemoveAll(l => l.ACType == 1);
                    }
 
                    return __xx_x__x__x__xx__x___._x_xxx__xx_x__x_xxx_xx(links);
 
                }
                catch (Exception x)
                {
                    // Logs the exception with code 798. The exception is rethrown only under an
                    // attached debugger; otherwise a failure result with a null message list is
                    // returned.
                    ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("c/[", "àkùÑ\u0084\u0082Äôv"), new object[] { x }), 798);
                    if (Debugger.IsAttached)
                        throw;
 
                    return _____xx_xxxxxxx__x__xx<__xx_x__x__x__xx__x___>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
                }
            }
 
        }
        /// <summary>
        /// Validates and saves one node. A non-null stream takes priority over the type-based call
        /// that follows it. The last two parameters choose whether attachment history uses a given
        /// path or a new Guid.
        /// </summary>
        public __x_x____xxx_x______xxx __xx_xx__x_xx_xx___x__(___xxxxx__xxx___x_x___xx _xxx_xx_x__xxx__xx_x_x__, _x____x____x_xx_x___x_xx node, bool _x___xx_xxx_xxx_x___xx, Stream ____xx__x__xx_xxxxxx__ = null, bool _xxxx__x___x_xx__xx____x = true, string __x__xx_xxx___x____xx_xx = "")
        {
            // A location longer than 1024 characters is rejected before anything else is checked
            // or written, with a single message.
            if (node.Location.Length > 1024)
            {
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>.__xx_xx_xx___x_x_xx_x_(new string[] { __x_xxxx___x_xxxxx_xx__x("îÂÉ¥¨º´\u0085\u0089\u009AÕ\u0099|hw|DBJ\u0015Q\"2q40\u0005\u000C\0\u0012íç°ûûËËÇÒï", "") });
            }
 
            // The name length limit applies only to these two node types, so a long name on any
            // other type passes. The message includes the limit and the node's location.
            if (node.Name != null && node.Name.Length > _x____x_x__xx_x__x_x__)
            {
                if (node.Type == _x__xxxxx___x____x___xxx._x_x_xxxxxx_x___x___xxx_ || node.Type == _x__xxxxx___x____x___xxx._x_x_x__xx_x_x_____xx__x)
                {
                    return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>.__xx_xx_xx___x_x_xx_x_(new string[] {
                    __x_xxxx___x_xxxxx_xx__x("l@O#*8:;\u000B\u0018S\u001FùëêóùÁÏ\u0092Ô¡¿î¼²\u0097\u008F\u0083\u0096ak.{}NO\u0011TZ(* 3B\u0006\u0016W", "\u0080d\u001F)5W<") + string.Format("{0}", _x____x_x__xx_x__x_x__) + __x_xxxx___x_xxxxx_xx__x("$\u001B\u0012", "") + node.Location
                    });
                }
            }
 
            // This flag is checked after validation, so invalid input still gets its validation
            // message when the flag is false.
            if (!_xxx_xx_x__xxx__xx_x_x__._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>._xx_xx__x_x_x_xxx_x__xx_();
 
            try
            {
 
                // When the bool is set, one of five branches passes its own built string to the
                // same call before anything is stored. The non-icon branches, except the fourth,
                // also act on nested members, and two of them use the node's SourceId.
                if (_x___xx_xxx_xxx_x___xx)
                {
                    if (node.IsWallpaper)
                    {
                        _xxx_xx_x__xxx__xx_x_x__.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("\u0010\"75O;\n\u0002*åçþéÁ×ËÇ", "ß\u00187\u00164"));
                        _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xxx__xxxxxxx__x_xx_x_();
                    }
                    else if (node.IsBrainIcon)
                    {
                        _xxx_xx_x__xxx__xx_x_x__.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x(":\u0018\u0019ë¥ÁüÔåÜÔÕ\u00AD\u0083²·±", ""));
                    }
                    else if (node._x__xxx___xx___x__xxxxxx)
                    {
                        _xxx_xx_x__xxx__xx_x_x__.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("", "²p!Ö^I"));
                        _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(WelreLio.___xx_xxx_________xx_x__.__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(node.SourceId));
                    }
                    else if (node.Type == _x__xxxxx___x____x___xxx._x_____xxxxx___xx__x___x)
                    {
                        _xxx_xx_x__xxx__xx_x_x__.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("3\u0003\u0010\u0014¬Úñáû÷ÉÃÕ³¼", "üâ\u0008~éÎ"));
                    }
                    else
                    {
                        _xxx_xx_x__xxx__xx_x_x__.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("{[X,d\u0010<;'\u0019\0\u001AááýòðÑ", "fPþxË[\tÈT¸\u0018+¨"));
                        _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(WelreLio.___xx_xxx_________xx_x__.__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(node.SourceId));
                        _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._x___xx____x__xx__x___();
                    }
                }
 
                // Every type except these three has its Name passed through a transform before
                // saving.
                if (node.Type != _x__xxxxx___x____x___xxx.__x__xx_xxxxxx___xx_x_ && node.Type != _x__xxxxx___x____x___xxx._xxxxxxxx_xxx_______xxx_ && node.Type != _x__xxxxx___x____x___xxx._x___x__xxxxx_____)
                {
                    node.Name = _xxxx____xxxx_xxx__x_x_x.___xxx_x_xxx__x___xx__x(node.Name);
                }
 
                // A supplied stream is written with the node and false. Without a stream, only the
                // two listed types trigger the second call.
                if (____xx__x__xx_xxxxxx__ != null)
                {
                    __x____xx_xx___xx__xx_.______xx_xxxx_xxxx__x_xx(_xxx_xx_x__xxx__xx_x_x__._xx___xxx_x_x__xxx__x_x_, node, ____xx__x__xx_xxxxxx__, false);
                }
                else if (node.Type == _x__xxxxx___x____x___xxx._x_x_x__xx_x_x_____xx__x || node.Type == _x__xxxxx___x____x___xxx.__xx__xx__xx_x_xxxx_x___)
                {
                    __x____xx_xx___xx__xx_._x_xx__xx___xxx_x_x____x(_xxx_xx_x__xxx__xx_x_x__._xx___xxx_x_x__xxx__x_x_, node);
                }
                // The node is stored here, after name transformation and any stream or type
                // handling.
                _xxx_xx_x__xxx__xx_x_x__.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__<_x____x____x_xx_x___x_xx>(node);
 
 
                // Passes the node, a value built from the node with Created, a null string and the
                // node's Name.
                _x_xxxxx_xx__xx_____x_xx(_xxx_xx_x__xxx__xx_x_x__,
                    (_x___xxxxx________x_x__x)node,
                    _xxxx_x__xx_x_xx_____(node, _xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.Created), (string)null, node.Name);
 
                // When the bool is set, history entries are added in pairs. The first call of each
                // pair gets the Move or Delete entry and the second gets the matching Restore or
                // Insert entry.
                if (_x___xx_xxx_xxx_x___xx)
                {
                    if (!node.IsWallpaper && !node.IsBrainIcon)
                    {
                        // Attachment entries apply only to these four types, and never to
                        // wallpaper or brain-icon nodes.
                        if (node.Type == _x__xxxxx___x____x___xxx._x_x_xxxxxx_x___x___xxx_ || node.Type == _x__xxxxx___x____x___xxx.__xx__x__xx_x___xx_x___x || node.Type == _x__xxxxx___x____x___xxx._x_x_x__xx_x_x_____xx__x || node.Type == _x__xxxxx___x____x___xxx._x_____xxxxx___xx__x___x)
                        {
                            // The path variant needs both the flag and a non-empty path. Otherwise
                            // a new Guid is created once and given to both entries of the pair, so
                            // the move and the restore carry the same key.
                            if (_xxxx__x___x_xx__xx____x && !string.IsNullOrEmpty(__x__xx_xxx___x____xx_xx))
                            {
                                _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<_x____x____x_xx_x___x_xx>(node, __xxx_____xxxx_xx_x___x.MoveAttachmentToPath, __x__xx_xxx___x____xx_xx);
                                _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<_x____x____x_xx_x___x_xx>(node, __xxx_____xxxx_xx_x___x.RestoreAttachmentFromPath, __x__xx_xxx___x____xx_xx);
                            }
                            else
                            {
                                Guid ___xx_xx__xxx_xx_xx___ = Guid.NewGuid();
                                _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<_x____x____x_xx_x___x_xx>(node, __xxx_____xxxx_xx_x___x.MoveAttachmentToTrash, ___xx_xx__xxx_xx_xx___);
                                _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<_x____x____x_xx_x___x_xx>(node, __xxx_____xxxx_xx_x___x.RestoreAttachmentFromTrash, ___xx_xx__xxx_xx_xx___);
                            }
                        }
                    }
 
                    // The Delete and Insert pair is added for every node when the bool is set,
                    // whatever its type. Insert also receives node.Type.
                    _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<_x____x____x_xx_x___x_xx>(node, __xxx_____xxxx_xx_x___x.Delete);
                    _xxx_xx_x__xxx__xx_x_x__.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<_x____x____x_xx_x___x_xx>(node, __xxx_____xxxx_xx_x___x.Insert, node.Type);
                }
 
                // Wallpaper and brain-icon nodes get a single call. All other nodes, except two
                // types, are handled according to their SourceType, and a SourceType matching none
                // of the three cases gets no further call.
                if (node.IsWallpaper || node.IsBrainIcon)
                {
                    _x__x_xx__x___x________(_xxx_xx_x__xxx__xx_x_x__);
                }
                else if (node.Type != _x__xxxxx___x____x___xxx._xxxxxxxx_xxx_______xxx_ && node.Type != _x__xxxxx___x____x___xxx._x___x__xxxxx_____)
                {
                    if (node.SourceType == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x_xx_x____xxxxx__x__xx)
                    {
                        // This SourceType case passes the SourceId to a call with true, then to a
                        // call with a one-element array. The last call is skipped when the node's
                        // flag is set.
                        _xx_xx_____xx__xxx___x__(_xxx_xx_x__xxx__xx_x_x__, node.SourceId, true);
                        _xxx_xx_x__xxx__xx_x_x__.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(new Guid[] { node.SourceId });
                        if (!node._x__xxx___xx___x__xxxxxx)
                        {
                            _xxx_xx_x__xxx__xx_x_x__.__xx____x___xx__xx_x___._x__xx___xx_x__xx_xx_x(node.SourceId, false);
                        }
 
                    }
                    else if (node.SourceType == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___xxxx____xxx___xx_xx)
                    {
                        // Chains a call taking a one-element array with a second call taking
                        // SourceId and false.
                        _xxx_xx_x__xxx__xx_x_x__.__xx____x___xx__xx_x___._x___x__x_xxx__x_xx__(new Guid[] { node.SourceId })
                            ._x__xx___xx_x__xx_xx_x(node.SourceId, false);
                    }
                    else if (node.SourceType == _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___x_x___x___xxxx_x___x_)
                    {
                        _xxx_xx_x__xxx__xx_x_x__.__xx____x___xx__xx_x___._x__x_xxx__x_x_x____x_xx();
                    }
 
                }
 
                // Success wraps a new list holding only this node.
                return __x_x____xxx_x______xxx._x__x__xx__x_x_x_x_xxxx(new List<_x____x____x_xx_x___x_xx> { node });
            }
            catch (Exception x)
            {
                // Logs with code 898. Unless a debugger is attached, it returns a failure whose
                // single message is the exception's full text.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\\\u001EH", ""), new object[] { x }), 898);
                if (Debugger.IsAttached)
                    throw;
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>.__xx_xx_xx___x_x_xx_x_(new string[] { x.ToString() });
            }
        }
        /// <summary>
        /// Looks up one record by Guid through a disposed connection. A found record is wrapped as
        /// success, and null gives a failure with a code and a message.
        /// </summary>
        public ____xx_x_x_xxxx___xxx<_xxxxx_x__x_x___xx_xx_x> _xxx_xx_____xx__x_x____(____xxxxx_xxxx_____xxx _x__xxx_________x___x_x_, Guid __x_____xxx___x___xxx__)
        {
            if (!_x__xxx_________x___x_x_._xx_xx__x_xxxx_xxx_xxxxx)
                return _____xx_xxxxxxx__x__xx<____xx_x_x_xxxx___xxx<_xxxxx_x__x_x___xx_xx_x>>._xx_xx__x_x_x_xxx_x__xx_();
 
            using (var testconnection = _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(_x__xxx_________x___x_x_))
            {
                _xxxxx_x__x_x___xx_xx_x n = testconnection._x____x__xxxxx__x_x_x_(__x_____xxx___x___xxx__);
                if (n != null)
                    return ____xx_x_x_xxxx___xxx<_xxxxx_x__x_x___xx_xx_x>.__x_xx_x____xx_xx____xxx(n);
                return _____xx_xxxxxxx__x__xx<____xx_x_x_xxxx___xxx<_xxxxx_x__x_x___xx_xx_x>>.__xx_xx_xx___x_x_xx_x_(_xx__x_xxxxx_____xx_xx._x__xxxx_x_xxxx__x_xxxx, __x_xxxx___x_xxxxx_xx__x("kCG\u001A'':89", "(ª\u001E4kL¿"));
            }
        }
        /// <summary>
        /// Inserts or updates the record keyed by its UserId. Both the no-change path and the write
        /// paths return the same result built from null.
        /// </summary>
        public _x__x__xx__xxxx___xxx _xxx_x_xxxx_xx__xx_x_xx(___xxxxx__xxx___x_x___xx _xxx_xx_x__xxx__xx_x_x__, _xxxxx_x__x_x___xx_xx_x __xx_x_x_____xx__x_x_x_)
        {
            if (!_xxx_xx_x__xxx__xx_x_x__._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
                return _____xx_xxxxxxx__x__xx<_x__x__xx__xxxx___xxx>._xx_xx__x_x_x_xxx_x__xx_();
 
            // The lookup runs on the store's brain data using the incoming record's UserId rather
            // than its Id.
            ____xx_x_x_xxxx___xxx<_xxxxx_x__x_x___xx_xx_x> n = _xxx_xx_____xx__x_x____(_xxx_xx_x__xxx__xx_x_x__._xx___xxx_x_x__xxx__x_x_, __xx_x_x_____xx__x_x_x_.UserId);
            if (n.___x_x_x_______x_x_x_x__())
            {
                // Copies the stored Id onto the incoming record before comparing. This lets the
                // comparison and the later update refer to the existing record.
                __xx_x_x_____xx__x_x_x_.Id = n.Item.Id;
                // When the stored and incoming records compare equal after the Id copy, nothing is
                // written.
                if (n.Item.Equals(__xx_x_x_____xx__x_x_x_))
                {
                    return _x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
                }
                // Updates the existing record with the flags false, true, false.
                _xxx_xx_x__xxx__xx_x_x__.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx<_xxxxx_x__x_x___xx_xx_x>(__xx_x_x_____xx__x_x_x_, false, true, false);
            }
            else
            {
                // Without an existing record for this UserId, the incoming record is inserted with
                // its current Id.
                _xxx_xx_x__xxx__xx_x_x__.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__<_xxxxx_x__x_x___xx_xx_x>(__xx_x_x_____xx__x_x_x_);
            }
            return _x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
        }
        /// <summary>
        /// Finds a node by Guid and runs the per-node routine on it with true, then on related
        /// nodes with false. It stops at the first result whose check is true.
        /// </summary>
        public __x_x____xxx_x______xxx ___xx_xxxxx__x_xxxx_x__(___xxxxx__xxx___x_x___xx __x_xx_xx__xxx_xxx___xx_, Guid ___x___xx_xx___xx_xx__xx, bool __xxxxxx_xxx_____x_____)
        {
            ____xxxxx_xxxx_____xxx ___x_x_x_x__x__x___ = __x_xx_xx__xxx_xxx___xx_._xx___xxx_x_x__xxx__x_x_;
            if (!___x_x_x_x__x__x___._____x__xxxxx__x____)
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>._xx_xx__x_x_x_xxx_x__xx_();
 
            _x____x____x_xx_x___x_xx node = __x_xx_xx__xxx_xxx___xx_.__xxxx___x___xx_xxx_x___.___xxx_xx_x_x_xx__x_x_x_<_x____x____x_xx_x___x_xx>(___x___xx_xx___xx_xx__xx);
            if (node == null)
            {
                // A Guid that matches no node gives a failure with a single message.
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>.__xx_xx_xx___x_x_xx_x_(new string[] { __x_xxxx___x_xxxxx_xx__x("\u000C /\u0003\n\u0018\u001A\u001Bëø³ôÎÜ\u008FÐÒ±¥¶", "\u0088úm\\AõD") });
            }
 
            __x_x____xxx_x______xxx rn = _xx______x__xx__xxx__x(__x_xx_xx__xxx_xxx___xx_, node, __xxxxxx_xxx_____x_____, true);
            // A result whose check is true is returned at once, so the related nodes are not
            // visited.
            if (rn._xxx____xxx_xxx_xx___xx_())
                return rn;
 
            // Only these two types go on to visit other nodes that share the node's SourceId.
            if (node.Type == _x__xxxxx___x____x___xxx._x_x_x__xx_x_x_____xx__x || node.Type == _x__xxxxx___x____x___xxx.__xx__xx__xx_x_xxxx_x___)
            {
                // Both this location and each candidate's location are lower-cased and given the
                // same suffix before comparison. Nodes whose location matches the parent's are
                // therefore skipped regardless of case.
                string parentLocation = node.Location.ToLower() + __x_xxxx___x_xxxxx_xx__x("=", "");
 
                // ToList fixes the candidate set before the loop, so the routine runs over the
                // nodes found at that moment.
                foreach (_x____x____x_xx_x___x_xx child in __x_xx_xx__xxx_xxx___xx_.__xxxx___x___xx_xxx_x___.___x__xxx__xxxx__x_____(node.SourceId).Where(candidate => parentLocation != candidate.Location.ToLower() + __x_xxxx___x_xxxxx_xx__x("=", "")).ToList())
                {
                    rn = _xx______x__xx__xxx__x(__x_xx_xx__xxx_xxx___xx_, child, __xxxxxx_xxx_____x_____, false);
                    if (rn._xxx____xxx_xxx_xx___xx_())
                        return rn;
                }
            }
            // When no check triggers an early return, the result is a success with an empty list.
            return __x_x____xxx_x______xxx._x__x__xx__x_x_x_x_xxxx(new List<_x____x____x_xx_x___x_xx>());
        }
 
    }
}
