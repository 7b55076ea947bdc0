/*
 * Changes one stored link's meaning, direction or type, and builds a tree of all links reachable
 * from a set of root links. The three setters share one sequence: check a flag on the context,
 * load the link by id, pass the link's id and affected ids to context services, run the Update
 * hook, change the property, save, record the old and new values, run the matching Update hook,
 * and return the link wrapped in a result. Any exception in a setter is logged with a numeric
 * code. It is then rethrown under a debugger, or otherwise returned as a failure carrying the
 * exception message. The tree builder walks the links breadth-first from the ordered roots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx__xx__x_x_x___x__xxx_._x_x_x_xx__xxxx_xxxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;

namespace WelreLio._xx__xx__x_x_x___x__xxx_
{
    public partial class __xxxx_x_x__xxxx__x_____
    {
        /// <summary>
        /// Unlike the other setters this is private, so only code in this partial class can change
        /// a meaning.
        /// </summary>
        private _x__xx_x__x_x_x__xxxxx_x SetLinkMeaning(
            __x_xxx_x_x___xx_xxxx___ context, Guid linkId, _____x_____xx_x__x_xxxx meaning)
        {
            // When the context flag is false the method returns a failure result before anything
            // is loaded or changed.
            if (!context._x___x__x_x_xx___xxx._____xx_x___x_x_x_x_x__)
                return __xx_x_xx__x_xxx_x_x____<_x__xx_x__x_x_x__xxxxx_x>.____x_xxxx____x_xx_xx__();

            try
            {
                // The link is loaded by id inside the try, so a failed load ends in the catch
                // block rather than escaping.
                var link = context._x_x_______x_x___xx_xx_._xxxxxxxxx_xx_xxxx_x_xxx<_xx__x____x__xx_xxxx___x>(linkId);
                context.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("", "\u0098ËSº»pÍ*w\u009C"), Array.Empty<string>());
                // Besides the link itself, the two ids the link joins (ThoughtIdA and ThoughtIdB)
                // are also passed on below. The direction setter passes only the link id.
                context._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._xxxx_xx_x___xx_x__x__x_(
                    new _x____xxx_x__x___x_x_xx(link.Id));
                context._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._x__xxx_x_x_x_xxxx__x__x(
                    _xx_x__x__xxxx_xx_x_xx_.____xx_x_x_x__xx_x_x__x(link.ThoughtIdA));
                context._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._x__xxx_x_x_x_xxxx__x__x(
                    _xx_x__x__xxxx_xx_x_xx_.____xx_x_x_x__xx_x_x__x(link.ThoughtIdB));
                // The link id and both endpoint ids are handed over as arrays, so one call covers
                // every affected id.
                context._x_xx__xxx___xx__x___x.____xx__xxx_x____x___(new[] { linkId });
                context._x_xx__xxx___xx__x___x.____xxxxxx_xxxxxx__x__x_(new[] { link.ThoughtIdA, link.ThoughtIdB });
                // This hook runs before the property is touched. The matching hook at the end runs
                // only after the save, so together they wrap the whole change.
                context._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx(link, ___xx_xx___x_x____x_x___.Update);
                // The old value is turned into a string before the assignment. After it, the
                // property already holds the new value and the change record could no longer show
                // what it was.
                var previousMeaning = link.Meaning.ToString();
                link.Meaning = meaning;
                context._x_x_______x_x___xx_xx_._xxx_xxx_xxx__x___xx_xxx(link, true, false);
                // The change record gets the old and new values as strings, for example "A" and
                // "B" when a meaning goes from A to B.
                _x_xx___xx_x___xx_xx_xx_(context, (_x__xxx__xxxx__x__xxxxxx)link,
                    _xxx__xx_xx_____xxx___xx.___x__xxxxx__xx___xx__x.ChangedMeaning, previousMeaning,
                    link.Meaning.ToString());
                context._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____(link, ___xx_xx___x_x____x_x___.Update);
                return _x__xx_x__x_x_x__xxxxx_x.___xxx___x_x_xx_xxxx___(link);
            }
            catch (Exception exception)
            {
                // The message is built with the exception as its only argument. The number is a
                // fixed code for this method, and each setter uses a different one.
                __xxxx_x_x___x____x___x_.__xxx_x_xx__xxxxxx_(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        _xx_x_x_xxxxx____xx__xx("\u0005µñ", ""), new object[] { exception }), 6768);
                // A bare throw keeps the original stack trace while debugging. Without a debugger,
                // the caller gets a failure result holding only exception.Message.
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;
                return __xx_x_xx__x_xxx_x_x____<_x__xx_x__x_x_x__xxxxx_x>.__xx_x__x_xx____x_xx___x(
                    new[] { exception.Message });
            }
        }

        /// <summary>
        /// The direction is stored as a plain int. No range check is made here before it is
        /// assigned.
        /// </summary>
        public _x__xx_x__x_x_x__xxxxx_x SetLinkDirection(
            __x_xxx_x_x___xx_xxxx___ context,
            Guid linkId, int direction)
        {
            if (!context._x___x__x_x_xx___xxx._____xx_x___x_x_x_x_x__)
                return __xx_x_xx__x_xxx_x_x____<_x__xx_x__x_x_x__xxxxx_x>.____x_xxxx____x_xx_xx__();

            try
            {
                var link = context._x_x_______x_x___xx_xx_._xxxxxxxxx_xx_xxxx_x_xxx<_xx__x____x__xx_xxxx___x>(linkId);
                context.__x___x__x_x_x__x___x_x(
                    _xx_x_x_xxxxx____xx__xx("ÍñÂÂ\u009Aè§½\u009C¾°\u008E¨\u009A\u0088gjd~qK", "*Lu¬\u0080Ð½\u009ER,4"),
                    Array.Empty<string>());
                context._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._xxxx_xx_x___xx_x__x__x_(
                    new _x____xxx_x__x___x_x_xx(link.Id));
                // Only the link id is passed on, because changing the direction leaves the
                // endpoint ids alone.
                context._x_xx__xxx___xx__x___x.____xx__xxx_x____x___(new[] { linkId });
                context._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx(link, ___xx_xx___x_x____x_x___.Update);
                // The old direction is kept as a string and passed to the change record with the
                // new one.
                var previousDirection = link.Direction.ToString();
                link.Direction = direction;
                context._x_x_______x_x___xx_xx_._xxx_xxx_xxx__x___xx_xxx(link, true, false);
                _x_xx___xx_x___xx_xx_xx_(context, (_x__xxx__xxxx__x__xxxxxx)link,
                    _xxx__xx_xx_____xxx___xx.___x__xxxxx__xx___xx__x.ChangedDirection, previousDirection,
                    link.Direction.ToString());
                context._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____(link, ___xx_xx___x_x____x_x___.Update);
                return _x__xx_x__x_x_x__xxxxx_x.___xxx___x_x_xx_xxxx___(link);
            }
            catch (Exception exception)
            {
                __xxxx_x_x___x____x___x_.__xxx_x_xx__xxxxxx_(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        _xx_x_x_xxxxx____xx__xx("·ã§", ""), new object[] { exception }), 6803);
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;
                return __xx_x_xx__x_xxx_x_x____<_x__xx_x__x_x_x__xxxxx_x>.__xx_x__x_xx____x_xx___x(
                    new[] { exception.Message });
            }
        }

        /// <summary>
        /// The tree's root container holds one node per root link. Every deeper node keeps a
        /// reference to its parent and a list of its children.
        /// </summary>
        public _xxx_xx__x___x_xx__xxx<___xxx______xx_xxxxx<_xx__x____x__xx_xxxx___x, Guid>> GetLinkTree(
            _xxx__xxxx_xx_x_xxx____x request)
        {
            // If the request flag is false, the method returns a failure result without opening a
            // connection.
            if (!request._x_x__xx_x__x______x_)
                return __xx_x_xx__x_xxx_x_x____<_xxx_xx__x___x_xx__xxx<___xxx______xx_xxxxx<_xx__x____x__xx_xxxx___x, Guid>>>
                    .____x_xxxx____x_xx_xx__();
            // The connection is disposed when the using block ends, including when the tree is
            // returned from inside it.
            using (var connection =
                   this._x__x_x__x___x__xx______.__xxx_x___xxx_xx___xx(request))
            {
                // All links are loaded once. Every later lookup filters this in-memory list rather
                // than querying again.
                List<_xx__x____x__xx_xxxx___x> links = connection._____xx__xx____();
                // Roots are the links that pass the predicate, sorted by one property. That sort
                // fixes the order of the top-level nodes.
                List<_xx__x____x__xx_xxxx___x> roots =
                    links.Where(link => link._x_x__xx_x__x______x_())
                        .OrderBy(link => link.__x___x____xx___xx_xx)
                        .ToList();
                // The queue makes the walk breadth-first. With roots R1 and R2, both are queued
                // first, so every child of R1 is attached before any grandchild.
                var queue = new Queue<___xxx______xx_xxxxx<_xx__x____x__xx_xxxx___x, Guid>>();
                var tree = new ___xxx______xx_xxxxx<_xx__x____x__xx_xxxx___x, Guid>();

                foreach (var root in roots)
                {
                    var node = new ___xxx______xx_xxxxx<_xx__x____x__xx_xxxx___x, Guid>(root);
                    queue.Enqueue(node);
                    ((_xx__xxxxxxx__x___xx_xx_<_xx__x____x__xx_xxxx___x>)tree).__x_xx_x____xxxxxxxx____.Add(node);
                }

                // The loop ends when no queued node is left to expand.
                while (queue.Count > 0)
                {
                    var current = queue.Dequeue();

                    // A link becomes a child when one of its properties equals a property of the
                    // current node's link, and a test against the current link's other property is
                    // false. Children keep the order of the loaded list.
                    foreach (_xx__x____x__xx_xxxx___x child in
                             links.Where(
                                     link =>
                                         link.__x__xx_xxx_x_xx__xxx ==
                                         current.____x_xx_xx_x_x_x.__x___x____xx___xx_xx &&
                                         link.___x_____xxxxx_xx__.
                                         _xx_x_xx__x_xxx_x_x____(
                                             current.____x_xx_xx_x_x_x.___xx_x__xx_x__xxx
                                         ) == false)
                                .ToList())
                    {
                        // The child gets its parent reference and is added to the parent's
                        // children before being queued, so its own children can be found later.
                        var childNode = new ___xxx______xx_xxxxx<_xx__x____x__xx_xxxx___x, Guid>(child);
                        ((_xx__xxxxxxx__x___xx_xx_<_xx__x____x__xx_xxxx___x>)childNode)._____xx_____xx__x___x___ = current;
                        ((_xx__xxxxxxx__x___xx_xx_<_xx__x____x__xx_xxxx___x>)current).__x_xx_x____xxxxxxxx____.Add(childNode);
                        queue.Enqueue(childNode);
                    }
                }

                // The tree is returned whole, including the case of no roots, where the root
                // container has no nodes.
                return _xxx_xx__x___x_xx__xxx<___xxx______xx_xxxxx<_xx__x____x__xx_xxxx___x, Guid>>
                    ._xxxxxxx_xx___x__x__xx(tree);
            }
        }

        public _x__xx_x__x_x_x__xxxxx_x SetLinkType(
            __x_xxx_x_x___xx_xxxx___ context, Guid linkId,
            Guid typeId)
        {
            if (!context._x___x__x_x_xx___xxx._____xx_x___x_x_x_x_x__)
                return __xx_x_xx__x_xxx_x_x____<_x__xx_x__x_x_x__xxxxx_x>.____x_xxxx____x_xx_xx__();
            // Giving a non-empty type needs a second context flag. Clearing the type with
            // Guid.Empty is allowed without it.
            if (!context._x___x__x_x_xx___xxx._xx_x________x_____x___x && typeId != Guid.Empty)
            {
                // This call is made with TypesAndTags, and a different failure result from the
                // first check is returned.
                ___x____xxx_x_xxxxx__x__._xxxx____xx__x_x___xxx__(__x___x___x_x____xxx__xx.TypesAndTags);
                return __xx_x_xx__x_xxx_x_x____<_x__xx_x__x_x_x__xxxxx_x>.__x__xxxxx__________xxx();
            }

            try
            {
                var link = context._x_x_______x_x___xx_xx_._xxxxxxxxx_xx_xxxx_x_xxx<_xx__x____x__xx_xxxx___x>(linkId);
                context.__x___x__x_x_x__x___x_x(
                    _xx_x_x_xxxxx____xx__xx("5\t\n\u001ARÐïåÔöÈÆàÂ²¬", "õK¬rs7ç£"), Array.Empty<string>());
                context._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._xxxx_xx_x___xx_x__x__x_(
                    new _x____xxx_x__x___x_x_xx(link.Id));
                context._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx(link, ___xx_xx___x_x____x_x___.Update);
                // The previous type is loaded only when the link already has one. Otherwise it
                // stays null.
                _xx__x____x__xx_xxxx___x previousType = null;
                if (link.TypeId.HasValue)
                    previousType = context._x_x_______x_x___xx_xx_._xxxxxxxxx_xx_xxxx_x_xxx<_xx__x____x__xx_xxxx___x>(
                        link.TypeId.Value);
                // The new type is loaded even when typeId is Guid.Empty, which is why its name is
                // read through a null check below.
                var newType = context._x_x_______x_x___xx_xx_._xxxxxxxxx_xx_xxxx_x_xxx<_xx__x____x__xx_xxxx___x>(typeId);
                link.TypeId = typeId;
                context._x_x_______x_x___xx_xx_._xxx_xxx_xxx__x___xx_xxx(link, true, false);
                // Type names, not ids, go into the change record, and a null is passed for either
                // side whose type object is null.
                _x_xx___xx_x___xx_xx_xx_(context, (_x__xxx__xxxx__x__xxxxxx)link,
                    _xxx__xx_xx_____xxx___xx.___x__xxxxx__xx___xx__x.SetType,
                    previousType == null ? null : previousType.Name,
                    newType == null ? null : newType.Name);
                context._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____(link, ___xx_xx___x_x____x_x___.Update);
                // Here the link id is passed after the closing hook, whereas the other setters
                // pass it before the change.
                context._x_xx__xxx___xx__x___x.____xx__xxx_x____x___(new[] { linkId });
                return _x__xx_x__x_x_x__xxxxx_x.___xxx___x_x_xx_xxxx___(link);
            }
            catch (Exception exception)
            {
                __xxxx_x_x___x____x___x_.__xxx_x_xx__xxxxxx_(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        _xx_x_x_xxxxx____xx__xx("\u008DÍx", "ÎDòðØ\u0010¹°ü1"), new object[] { exception }), 6883);
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;
                return __xx_x_xx__x_xxx_x_x____<_x__xx_x__x_x_x__xxxxx_x>.__xx_x__x_xx____x_xx___x(
                    new[] { exception.Message });
            }
        }
    }
}
