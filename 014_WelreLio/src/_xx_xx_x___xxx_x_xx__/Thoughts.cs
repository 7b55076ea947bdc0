/*
 * Changes a link's meaning or direction or a thought's type inside a context, and builds a tree of
 * all types from their parent ids. Each setter runs the same sequence: check a context flag and
 * return early, load the entity by id, write a log entry, pass ids to context services, call a
 * generic method with Update, capture the old value as text, assign the new one, hand the entity
 * back with true and false, record the change with old and new text, then call the generic method
 * with Update again. Any exception is reported with a numeric code, rethrown when a debugger is
 * attached, and otherwise turned into a result carrying the exception message. GetTypeHierarchy
 * works on a brain object rather than a context and builds its tree breadth-first over one list of
 * types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._xx_x__x_xxxxx__xx_x__;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public partial class Thoughts
    {
        /// <summary>
        /// Set the meaning of a link.
        /// </summary>
        private WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__ SetLinkMeaning(__x__xxx_x__xxxx___x___x brainContext, System.Guid linkId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx meaning)
        {
            // When this flag on the context is false, the method returns a result from a
            // parameterless factory before anything is loaded, so nothing below runs.
            if (!brainContext._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__>._xx__xx_xxxx__x_xx_xx_();

            try
            {
                // The link is loaded once and that same object is mutated and passed to every
                // later call.
                var link = brainContext.____x_xx_xx__x_x_xxxxxx_._x_x_xx_xxxx_xxx_______<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(linkId);

                brainContext._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("¿\u009F\u009Co)]phoC_Sr#,:2\u000C\u000E", "\u009B0)õ*û;F©D\u0096è\u007Féº"));

                // A wrapper around the link id, then one built from each endpoint id through the
                // same static factory, goes to the same service, so both thoughts on either side
                // of the link get a call as well as the link.
                brainContext._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx.__x_x_xx__xx__xxx____x__(new WelreLio._xx_xx_x___xxx_x_xx__.____x_x___x_xxx___xxx__x._xx_xxx___xxxxx_xxxx_xxx(link.Id));

                brainContext._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx.__xxx___x_xx_xxxx___x_xx(WelreLio._xx_xx_x___xxx_x_xx__.____x_x___x_xxx___xxx__x._xx_xxxx_x__x_xx_x._x_x_x_x__x_x_____x__x_x(link.ThoughtIdA));

                brainContext._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx.__xxx___x_xx_xxxx___x_xx(WelreLio._xx_xx_x___xxx_x_xx__.____x_x___x_xxx___xxx__x._xx_xxxx_x__x_xx_x._x_x_x_x__x_x_____x__x_x(link.ThoughtIdB));

                brainContext.__xx_x_x_x_x_xxx__x__x.__xxx__x_x__x_____x_xx__(new System.Guid[] { linkId });

                // Both endpoint ids go in one array, after the single-element array that holds the
                // link id.
                brainContext.__xx_x_x_x_x_xxx__x__x._x______x__x__xx_xxx__(new System.Guid[] { link.ThoughtIdA, link.ThoughtIdB });

                // This call with Update and the matching call after the change record bracket the
                // mutation, and both receive the same link object.
                brainContext._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(link, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);

                // The old meaning is captured as text before the assignment; read afterwards, it
                // would equal the new value and the change record would show no difference.
                string oldMeaning = link.Meaning.ToString();

                link.Meaning = meaning;

                // Runs after the assignment, so it receives the link already holding the new
                // meaning.
                brainContext.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(link, true, false);

                // Records a ChangedMeaning entry with both texts; a change between two enum values
                // yields their two ToString names.
                __xxxx_xxx____x__x_x__xx(brainContext, link, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.ChangedMeaning, oldMeaning, link.Meaning.ToString());

                brainContext._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(link, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);

                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__._xxxxx___x____xxxx__xxx(link);
            }
            catch (System.Exception ex)
            {
                // Any exception from the steps above lands here. It is wrapped with a string from
                // the same helper used for the log entry and passed on with a numeric code that
                // differs per method.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx("ªè¢", "F\u0017Ä¯\u0010ê´"), ex), 6763);
                // With a debugger attached the exception is rethrown unchanged; otherwise the
                // caller gets a result built from ex.Message, and steps completed before the throw
                // are not undone here.
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__>._x_xxx_x__xx____xx_xxx__(ex.Message);
            }
        }

        /// <summary>
        /// Set the direction of a link.
        /// </summary>
        public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__ SetLinkDirection(__x__xxx_x__xxxx___x___x brainContext, System.Guid linkId, int direction)
        {
            // Uses the same early-return guard as SetLinkMeaning; this method is public while that
            // one is private.
            if (!brainContext._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__>._xx__xx_xxxx__x_xx_xx_();

            try
            {
                var link = brainContext.____x_xx_xx__x_x_xxxxxx_._x_x_xx_xxxx_xxx_______<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(linkId);

                brainContext._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("úØÙ«å\u0081¼\u0094«\u0087\u009B\u0097@b`|CSGZR", "=ãÜ±²\u0084\u001E®£"));

                brainContext._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx.__x_x_xx__xx__xxx____x__(new WelreLio._xx_xx_x___xxx_x_xx__.____x_x___x_xxx___xxx__x._xx_xxx___xxxxx_xxxx_xxx(link.Id));

                // Unlike SetLinkMeaning, only the link's own id is passed, and the endpoint
                // thoughts get no calls in this method.
                brainContext.__xx_x_x_x_x_xxx__x__x.__xxx__x_x__x_____x_xx__(new System.Guid[] { linkId });

                brainContext._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(link, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);

                // Any int is accepted, because nothing here checks its range; assigning -1 over 1
                // records the texts "1" and "-1".
                string oldDirection = link.Direction.ToString();

                link.Direction = direction;

                brainContext.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(link, true, false);

                __xxxx_xxx____x__x_x__xx(brainContext, link, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.ChangedDirection, oldDirection, link.Direction.ToString());

                brainContext._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(link, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);

                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__._xxxxx___x____xxxx__xxx(link);
            }
            catch (System.Exception ex)
            {
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx("0b$", "\u0097\u001D,j®"), ex), 6798);
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__>._x_xxx_x__xx____xx_xxx__(ex.Message);
            }
        }

        /// <summary>
        /// Returns a forest of type nodes whose top level holds every type without a parent and
        /// whose children are found by matching TypeId to a parent's Id.
        /// </summary>
        public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<WelreLio._xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x, System.Guid>> GetTypeHierarchy(_xxxxxxxxxxxx__xx__xxx_ brain)
        {
            // When this flag on the brain is false, the method returns early without opening a
            // connection.
            if (!brain._xxxx_xx_xx_xx_xxxxx)
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<WelreLio._xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x, System.Guid>>>._xx__xx_xxxx__x_xx_xx_();

            // The connection stays open until the tree is returned, so every read of allTypes
            // below happens while it is open.
            using (var connection = __x___xxx_x_xx_x_x_x_xx_.___x__x__xxxxx_xxx_x_x__(brain))
            {
                var allTypes = connection.___x_x___x__xxx_______();
                // A type is a root when its TypeId is null or Guid.Empty. Only the roots are
                // sorted by Name; children keep the order of allTypes.
                var rootTypes = allTypes.Where(type => type.TypeId == null || type.TypeId == System.Guid.Empty).OrderBy(type => type.Name).ToList();
                var queue = new System.Collections.Generic.Queue<WelreLio._xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x, System.Guid>>();

                // The top-level node is created without a value and serves only as a holder for
                // the root nodes.
                var tree = new WelreLio._xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x, System.Guid>();

                // Each root becomes a top-level entry of tree and is queued, so the first level is
                // processed before any child.
                foreach (var rootType in rootTypes)
                {
                    var node = new WelreLio._xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x, System.Guid>(rootType);
                    queue.Enqueue(node);
                    tree.__xxxxx_xxxxxx_x_xx__xx_.Add(node);
                }

                // Example: A has no TypeId, B points to A and C points to B. The queue starts as
                // [A], A adds B, B adds C, and C adds nothing, which leaves the chain A, B, C.
                while (queue.Count > 0)
                {
                    var current = queue.Dequeue();

                    // Because each type has a single TypeId, a type reached from a root can only
                    // hang under one parent, so the loop ends when Ids are unique. Types in a
                    // parent loop with no root, or pointing to a missing Id, never appear.
                    foreach (var childType in allTypes.Where(type => type.TypeId == current.T.Id).ToList())
                    {
                        var node = new WelreLio._xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x, System.Guid>(childType);
                        // The parent reference is set as the child is attached, so the tree can be
                        // walked upward as well as downward.
                        node._x_xxx_x_xxxxx_xxxxx_x_ = current;
                        current.__xxxxx_xxxxxx_x_xx__xx_.Add(node);
                        queue.Enqueue(node);
                    }
                }

                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<WelreLio._xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x, System.Guid>>._x_xx__xxx___xx________(tree);
            }
        }

        /// <summary>
        /// This thought is now of this type
        /// </summary>
        public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__ SetThoughtType(__x__xxx_x__xxxx___x___x brainContext, System.Guid thoughtId, System.Guid typeId)
        {
            if (!brainContext._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__>._xx__xx_xxxx__x_xx_xx_();

            // A non-empty typeId needs this second flag; when the flag is false, a notice is
            // raised with TypesAndTags and a different result is returned. Guid.Empty skips the
            // check, so clearing a type works without the flag.
            if (!brainContext._xx____x__x_xx_x_xx_.__xxx_____xx__x_x_xxx && typeId != System.Guid.Empty)
            {
                _xxx_x____x__x____x.__xxxxxx_xxx_x_xx_____xx(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xx___xxx_x___x__.TypesAndTags);
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__>.__xx_x___x__x_xx_xx__xx_();
            }

            try
            {
                WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x thought = brainContext.____x_xx_xx__x_x_xxxxxx_._x_x_xx_xxxx_xxx_______<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(thoughtId);

                // The log text is built by concatenation with a member of this class instead of
                // through the string helper.
                brainContext._xxxx__xxxxx___x__x_x("thought.Update(" + this.__x___xxx_x_xx_x_x_x_xx_.__x__x__xx__x_x_______x + ")");

                brainContext._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx.__x_x_xx__xx__xxx____x__(new WelreLio._xx_xx_x___xxx_x_xx__.____x_x___x_xxx___xxx__x._xx_xxx___xxxxx_xxxx_xxx(thought.Id));

                brainContext._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);

                WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x oldType = null;
                // oldType is loaded only when the thought has a TypeId, so a thought without one
                // reports null as its old name.
                if (thought.TypeId.HasValue)
                    oldType = brainContext.____x_xx_xx__x_x_xxxxxx_._x_x_xx_xxxx_xxx_______<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(thought.TypeId.Value);

                // newType is looked up even for Guid.Empty, and the null checks in the change
                // record let either type be missing.
                WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x newType = brainContext.____x_xx_xx__x_x_xxxxxx_._x_x_xx_xxxx_xxx_______<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(typeId);

                // typeId is a non-nullable Guid, so clearing stores Guid.Empty rather than null,
                // and a later call then sees HasValue as true.
                thought.TypeId = typeId;

                brainContext.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(thought, true, false);

                // The change record holds type names, not ids.
                __xxxx_xxx____x__x_x__xx(brainContext, thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.SetType, oldType == null ? null : oldType.Name, newType == null ? null : newType.Name);

                brainContext._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>(thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);


                // Here the id-array call comes after the closing Update call, whereas both link
                // setters make it before their opening Update call.
                brainContext.__xx_x_x_x_x_xxx__x__x.__xxx__x_x__x_____x_xx__(new System.Guid[] { thoughtId });

                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__._xxxxx___x____xxxx__xxx(thought);
            }
            catch (System.Exception ex)
            {
                // Handled as in the link setters, with its own numeric code.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx(":x2", "Ñ\"\u009A²\u007FµµS"), ex), 6878);
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x_xxxx____xx_xxx__>._x_xxx_x__xx____xx_xxx__(ex.Message);
            }
        }
    }
}
