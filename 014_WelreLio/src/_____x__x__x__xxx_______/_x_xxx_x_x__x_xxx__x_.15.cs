/*
 * Methods on this partial class change one stored thought link (its meaning, its direction or its
 * type), and one method reads every link into a tree. Each change method runs the same steps. It
 * checks a flag on the brain and loads the link by id. It calls a method with Update, then changes
 * and saves the link. It records the old and new values through a shared helper, calls a second
 * method with Update, and wraps the link in a result. Exceptions are logged with a numeric code
 * per method, rethrown under a debugger, and otherwise returned as a failure result with the
 * exception message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using WelreLio._____x__x__x__xxx_______._xx_x_xx__x_x_x_x___xx_x;

using WelreLio._____x__x__x_xx___x_x_;

using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;


namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        private _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _xx__x_x_xxx_xx_xx___xx_(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid linkId, __xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___ meaning)
        {
            // When this flag on the brain is false, the method returns this result without loading
            // or changing the link.
            if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxx_xxx___x______xx_();

            try
            {
                var link = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(linkId);
                brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("", "YÒfü×&À"));

                brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new _xxxx_xxxx_________x_x(link.Id));
                // Both thought ids of the link go through the same conversion and the same call,
                // so the two linked thoughts are handled alike.
                brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(link.ThoughtIdA));
                brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(link.ThoughtIdB));

                // The link id and then both thought ids are passed as arrays. Meaning is the only
                // change that passes the thought ids here.
                brain._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new[] {linkId});
                brain._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new[] { link.ThoughtIdA, link.ThoughtIdB });

                // This call and the matching call after the save both take Update and bracket the
                // change, save and recording steps.
                brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                // The old meaning is kept as a string before it is overwritten, so the recording
                // call gets both the previous and the new text.
                var oldMeaning = link.Meaning.ToString();
                link.Meaning = meaning;
                // The save uses the flags true, false, false, the same as in the direction and
                // type methods.
                brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, true, false, false);
                _xx____x_xxxxx__x_____x_(brain, (__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)link, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedMeaning, oldMeaning, link.Meaning.ToString());

                brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                return _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___.___x_x__xx_xxxx__x___x(link);
            }
            catch (Exception ex)
            {
                // Each method logs with its own numeric code (6683 here, 6718 and 6798 in the
                // others).
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("´æ\u00A0", "\u009BÁE-o"), ex), 6683);
                // Under an attached debugger the exception propagates. Otherwise it becomes a
                // failure result that carries the exception message.
                if (Debugger.IsAttached) throw;

                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxxx_xx_xxxxx_xx_x__(ex.Message);
            }
        }

        /// <summary>
        /// Works like the meaning change but stores an integer direction. Only the link id is
        /// passed to the calls before the change, not the thought ids.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ __xxx___xx______xxx_xx_x(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid linkId, int direction)
        {
            if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxx_xxx___x______xx_();

            try
            {
                var link = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(linkId);
                brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("æÔ¥§á\u0085¸\u0090§\u009B\u0097jLfdxG_[V.", ""));

                brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new _xxxx_xxxx_________x_x(link.Id));

                brain._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new[] { linkId});
                brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                // The direction is recorded in its string form both before and after the
                // assignment.
                var oldDirection = link.Direction.ToString();
                link.Direction = direction;
                brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, true, false, false);
                _xx____x_xxxxx__x_____x_(brain, (__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)link, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedDirection, oldDirection, link.Direction.ToString());

                brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                return _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___.___x_x__xx_xxxx__x___x(link);
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("Ñ\u0081Å", ""), ex), 6718);
                if (Debugger.IsAttached) throw;

                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxxx_xx_xxxxx_xx_x__(ex.Message);
            }
        }

        /// <summary>
        /// Loads every link once through the connection and builds a tree breadth-first in memory.
        /// The root node wraps no link and only holds the top-level nodes.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____xx_xx_x____xx_xx_xx<__xxxx___x_xx___x_xx_xx_.ThoughtLink, Guid>> _xxxxx_xx_x__xx____x__x_(__x___x_x__x_x_xx_x_x_ connectionInfo)
        {
            if (!connectionInfo.__x___xxxxxxx_x_x_x__)
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____xx_xx_x____xx_xx_xx<__xxxx___x_xx___x_xx_xx_.ThoughtLink, Guid>>>.__xxx_xxx___x______xx_();

            // The using block disposes the connection once the tree is built, because all items
            // are already in memory.
            using (var connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(connectionInfo))
            {
                var allItems = connection.___xx_x____x___xxx_x_x_x();

                // Top-level items are those with PartOrder 0, sorted by the text of their meaning.
                // For example, meanings "b" and "a" come out as a, then b.
                var topItems = allItems.Where(dx => dx.PartOrder == 0)
                    .OrderBy(item => item.Meaning.ToString()).ToList();

                var queue = new Queue<_____xx_xx_x____xx_xx_xx<__xxxx___x_xx___x_xx_xx_.ThoughtLink, Guid>>();
                var root = new _____xx_xx_x____xx_xx_xx<__xxxx___x_xx___x_xx_xx_.ThoughtLink, Guid>(); // root of the tree

                foreach (var item in topItems)
                {
                    var node = new _____xx_xx_x____xx_xx_xx<__xxxx___x_xx___x_xx_xx_.ThoughtLink, Guid>(item);

                    // Top-level nodes are queued so their children are found level by level. They
                    // get no parent set, unlike the nodes added below.
                    queue.Enqueue(node);
                    root.__x_xxxx___x_xxx__x__xx.Add(node);
                }

                while (queue.Count > 0)
                {

                    // Dequeue node and make it current
                    var current = queue.Dequeue();

                    // Children are items whose PartOrder and PartMasterThoughtId both equal the
                    // same value taken from the current node. They keep the order of allItems and
                    // are not sorted. Each search scans the whole list.
                    var children = allItems.Where(dw => dw.PartOrder == current.__x_xxx____x_x___x_.__x___x____xxx___x__ && dw.PartMasterThoughtId == current.__x_xxx____x_x___x_.__x___x____xxx___x__).ToList();

                    foreach (var item in children)
                    {
                        var child = new _____xx_xx_x____xx_xx_xx<__xxxx___x_xx___x_xx_xx_.ThoughtLink, Guid>(item);
                        // Each child points back to its parent and is queued, so its own children
                        // are searched later. An item that matches several parents gets a node
                        // under each one.
                        child.__x__x__xxxxxx_xx_xx_xxx = current;

                        current.__x_xxxx___x_xxx__x__xx.Add(child);

                        queue.Enqueue(child);
                    }

                }

                // Returns the root node. When there are no top-level items, the root has no
                // children.
                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_____xx_xx_x____xx_xx_xx<__xxxx___x_xx___x_xx_xx_.ThoughtLink, Guid>>.__xxxxxxx____xx___x____x(root);
                
            }
        }
        
        public _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___ _x_x_x_x_xxxx___xx(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid linkId, Guid typeId)
        {
            if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxx_xxx___x______xx_();

            // A non-empty type id needs a second flag on the brain. Passing Guid.Empty clears the
            // type and skips this check. Without the flag, a call is made with TypesAndTags and a
            // different result is returned.
            if (!brain._xx_xx___x_x_x_x_x___x_x._xx_x___xxxxx_x_xxxx___x && typeId != Guid.Empty)
            {
                ___x_x__x_xxx__x__x__x_._xx_x_______xx_x___xx_x(__xxxx___x_xx___x_xx_xx_._xx_x_xx__x__xx_x_x_x___.TypesAndTags);
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.____x_xx_xxxxxxx__xx__x();
            }


            try
            {
                var link = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(linkId);
                brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("", "\u0087oY7ËMê"));

                brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new _xxxx_xxxx_________x_x(link.Id));

                brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                // The old type is looked up only when the link already has a type id. Otherwise a
                // null old name is recorded.
                __xxxx___x_xx___x_xx_xx_.ThoughtLink oldType = null;
                if (link.TypeId.HasValue)
                {
                    oldType = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link.TypeId.Value);
                }

                // The new type is looked up by typeId even when it is Guid.Empty. A null result is
                // recorded as a null name.
                var newType = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(typeId);
                link.TypeId = typeId;


                brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, true, false, false);
                // Unlike the meaning and direction changes, the recorded values are the names of
                // the type links, not the stored ids.
                _xx____x_xxxxx__x_____x_(brain, 
                    (__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)link, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.SetType,
                    oldType == null ? null : oldType.Name, 
                    newType == null ? null : newType.Name);

                brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(link, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                // In this method the call with the link id array comes after the save and the
                // second Update call. The meaning and direction methods make it before the change.
                brain._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new[] { linkId });

                return _xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___.___x_x__xx_xxxx__x___x(link);
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("]\u001DI", ":\u0017saÇ8¢\u0092O©Dâ"), ex), 6798);
                if (Debugger.IsAttached) throw;

                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>.__xxxx_xx_xxxxx_xx_x__(ex.Message);
            }
        }

    }
}
