/*
 * Implements four operations on ThoughtEntity records: creating one from a name, deleting one by
 * id after detaching the thoughts listed for it, and reading one or many by id. Each starts with a
 * boolean check on the context and returns the factory's __xxx_xxx___x______xx_ result when it is
 * false. The two writing methods work through the session: the change tracker is called before and
 * after each change, the entity store saves or removes, _xx____x_xxxxx__x_____x_ records the
 * modification, and _x_xx_xx_xxx_x_xxx_xxxx_ is called last. The two reading methods open their
 * own connection per call and, for the PublicReader role, require _x_x_xx_x___xxxxxx__x__x to
 * return both end thoughts of each link. Each method turns an exception into a failure result
 * unless a debugger is attached, in which case it rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._____x__x__x__xxx_______
{
    using BrainDataConnection = WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__;
    using ChangeNotification = WelreLio._____x__x__x__xxx_______._xx_x_xx__x_x_x_x___xx_x._xxxx_xxxx_________x_x;
    using ChangeOperation = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx;
    using DeletedEntityRecord = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______;
    using DeleteResult = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx;
    using DeleteResultFactory = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>;
    using EntitiesResult = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx__x___xx___;
    using EntitiesResultFactory = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx__x___xx___>;
    using LogText = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x;
    using ModificationType = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx;
    using ThoughtEntity = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink;
    using ThoughtKind = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._____xx__xxx__xxxx__xxxx;
    using ThoughtResult = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___;
    using ThoughtResultFactory = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xxx_x__xx____xxx___x___>;
    using ThoughtsResult = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____;
    using UserRole = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_;

    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// Builds a new entity from the session's brain id, a fixed Kind and the processed name,
        /// saves it, and returns that same instance inside a success result.
        /// </summary>
        public ThoughtResult __x_x__xxxxx__xx__xxx_xx(
    _xx_xx_xxxxxx_x_x_x_x_x session,
    string name)
        {
            if (!session._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return ThoughtResultFactory.__xxx_xxx___x______xx_();
            }

            try
            {
                ThoughtEntity thoughtType = ThoughtEntity._x_xx_xxxxx_x____x_xxxxx();
                thoughtType.BrainId = session.___x__x_x_xxxxxxx_x_x__;
                thoughtType.Kind = ThoughtKind._xxx_xxx_xxx_xxx_x_x;
                // The parameter is overwritten with the helper's output, so the stored Name and
                // every later use of name see the processed value, not the caller's input.
                name = __xxx_______xxxx__xx____.__x_xxxxxx_x_xxx______x_(name);
                thoughtType.Name = name;
                
                session.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("", "øÁðÁË\u009C"));
                
                // For the new entity the first tracker method receives Delete and the second
                // receives Insert; both run before the store call below, followed by
                // _xxxxxxx_xxxxx_xx__xx on the tracker's inner member.
                session._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(thoughtType, ChangeOperation.Delete);
                session._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(thoughtType, ChangeOperation.Insert);
                session._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._xxxxxxx_xxxxx_xx__xx();
                
                session._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____(thoughtType);
                
                // Created is recorded with null as the previous name and the stored Name as the
                // new one.
                _xx____x_xxxxx__x_____x_(session,
                    thoughtType,
                    ModificationType.Created,
                    null,
                    thoughtType.Name);

                // Runs only after the save and the modification record have completed; an
                // exception here still reaches the catch and yields a failure.
                session._x_xx_xx_xxx_x_xxx_xxxx_._xxx_x_x______xx__xxxxx_();
                return ThoughtResult.___x_x__xx_xxxx__x___x(thoughtType);
            }
            catch (Exception ex)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(LogText.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_(";w3", ""), ex), 6833);
                
                // With a debugger attached the original exception propagates to the caller;
                // otherwise the caller gets a failure result carrying only ex.Message.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                
                return ThoughtResultFactory.__xxxx_xx_xxxxx_xx_x__(new[] { ex.Message });
            }
        }

        /// <summary>
        /// Removes the entity with id typeId after clearing the type reference on every thought
        /// returned for that id, then stores a deleted-entity record built from it.
        /// </summary>
        public DeleteResult _x_xxx__xxxx__x__x_x___(
            _xx_xx_xxxxxx_x_x_x_x_x session,
            Guid typeId)
        {
            __x___x_x__x_x_xx_x_x_ context = session._xx_xx___x_x_x_x_x___x_x;
            if (!context._xx___x______xxx_x_xx__x)
            {
                return DeleteResultFactory.__xxx_xxx___x______xx_();
            }

            try
            {
                session.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("¨kh|4eMCSI!\u0007;7\u000B3\u0017\u0005\u0019", "\u0093ÈUL"));

                ThoughtEntity thoughtType = session._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<ThoughtEntity>(typeId);
                
                // A missing id returns a failure whose message ends with the id text, before
                // anything has been changed.
                if (thoughtType == null)
                {
                    return DeleteResultFactory.__xxxx_xx_xxxxx_xx_x__(new[] { _x____xx_x__xx_xx__xxx_("v(&$v\t\u001D\u001B\u0017YîèúµúÌßßÜ\u009Füí", "\u0085\u001BKNP*Ý\u0003È$ÇH") + typeId.ToString() });
                }

                List<ThoughtEntity> thoughtsInType = session._xx_____x___xx__xx_x_x__._x_x_x_x_x_xxxx__xxxx__x(typeId);
                
                // Each thought gets its own tracker calls before and after its change, so each
                // update is recorded separately; with an empty list the loop does nothing and the
                // removal still proceeds.
                foreach (ThoughtEntity thought in thoughtsInType)
                {
                    session._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(thought, ChangeOperation.Update);
                    // Guid.Empty clears the reference before the save; the three boolean flags
                    // passed to the save are fixed for every thought.
                    thought.TypeId = Guid.Empty;
                    session._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x(thought, true, true, false);
                    
                    // SetType is recorded with the removed entity's Name as the old value and null
                    // as the new one, since the thought is left with no type.
                    _xx____x_xxxxx__x_____x_(session,
                        thought,
                        ModificationType.SetType,
                        thoughtType.Name,
                        null);

                    session._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(thought, ChangeOperation.Update);
                    session._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x__x_xx_x_x___x__xx__x(new ChangeNotification(thought.Id));
                }
                
                // The entity is removed only after all of its thoughts have been saved without the
                // reference.
                session._xx_____x___xx__xx_x_x__.__x_x_xxx_____x_x__x_x__(thoughtType);

                _xx____x_xxxxx__x_____x_(session,
                    thoughtType,
                    ModificationType.Deleted,
                    thoughtType.Name,
                    null);

                // The record is built from the entity object still held in memory, so it can use
                // that object after the store has removed it.
                DeletedEntityRecord deletedRecord = DeletedEntityRecord._x__xx_x_x__xx______xx_x(thoughtType);
                session._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____(deletedRecord);
                
                // The four tracker calls mirror each other: the first method receives Delete for
                // the record and Insert for the entity, the second receives Insert for the record
                // and Delete for the entity, the reverse of the pairing used when creating.
                session._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(deletedRecord,
                    ChangeOperation.Delete
                );

                session._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(thoughtType,
                    ChangeOperation.Insert
                );

                session._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(deletedRecord,
                    ChangeOperation.Insert
                );
                session._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(thoughtType,
                    ChangeOperation.Delete
                );

                session._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._xxxxxxx_xxxxx_xx__xx();

                // typeId is passed as a one-element array; the affected thought ids are passed
                // after _xxx_x_x______xx__xxxxx_, and ToArray materialises them at that point.
                session._x_xx_xx_xxx_x_xxx_xxxx_._____x__xxxx_x____x_x_(new Guid[]{ typeId });

                session._x_xx_xx_xxx_x_xxx_xxxx_._xxx_x_x______xx__xxxxx_();
                session._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(
                    thoughtsInType.Select(item => item.Id).ToArray());

                // Success is returned with null as its argument.
                return DeleteResult._xx_______xx__x__x______(null);
            }
            catch (Exception x)
            {
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(LogText.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\u0018Z\u000C", ""), x), 6889);
                // This catch has no return of its own: without a debugger, control falls through
                // to the failure below, which passes a null list and so carries no message, not
                // even ex.Message.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }

            return DeleteResultFactory.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
        }

        /// <summary>
        /// Returns one entity by id; its access check reads __x___xxxxxxx_x_x_x__ on the context, a
        /// different flag from the one the writing methods check.
        /// </summary>
        public ThoughtResult __xxxxxx_xx__xxxx__x___x(
    __x___x_x__x_x_xx_x_x_ context,
    Guid linkId)
        {
            if (!context.__x___xxxxxxx_x_x_x__)
            {
                return ThoughtResultFactory.__xxx_xxx___x______xx_();
            }

            // The connection is created for this call and disposed when the using block exits,
            // including on the early returns inside the try.
            using (BrainDataConnection c = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(context))
            {

                try
                {
                    ThoughtEntity link = c.__xx________x_x_x___x_<ThoughtEntity>(linkId);
                    // Only the PublicReader role gets the extra check; other roles receive the
                    // link exactly as loaded.
                    if (context._x_______x_x_x__x__x_ == UserRole.PublicReader)
                    {
                        // The two end ids go into a HashSet, so a link whose two ends are the same
                        // id sends a one-element set to the helper.
                        ThoughtsResult result = _x_x_xx_x___xxxxxx__x__x(context,
                            new HashSet<Guid>(new[] { link.ThoughtIdA, link.ThoughtIdB }), true);

                        if (!result.IsSuccess())
                        {
                            return ThoughtResultFactory.__xxxx_xx_xxxxx_xx_x__(result.Errors);
                        }

                        // A count other than two produces the same result as a failed access
                        // check, not an error list.
                        if (result.Thoughts.Count != 2)
                        {
                            return ThoughtResultFactory.__xxx_xxx___x______xx_();
                        }
                    }
                    
                    return ThoughtResult.___x_x__xx_xxxx__x___x(link);
                }
                catch (Exception ex)
                 {
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(LogText.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\tIý", ""), ex), 6921);
                    
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    
                    return ThoughtResultFactory.__xxxx_xx_xxxxx_xx_x__(new[] { ex.Message });
                }
            }
        }

        /// <summary>
        /// Bulk form of the single lookup: loads all ids in one call, then applies the PublicReader
        /// end check to each link in turn.
        /// </summary>
        public EntitiesResult
            _x___xxx__xx___x___x_x_x(__x___x_x__x_x_xx_x_x_ context, IEnumerable<Guid> ids)
        {
            if (!context.__x___xxxxxxx_x_x_x__)
            {
                return EntitiesResultFactory.__xxx_xxx___x______xx_();
            }

            using (BrainDataConnection connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(context))
            {
                try
                {
                    var links = connection._x__xxxx_xxx_xxx__xxxx_x<ThoughtEntity>(ids);
                    if (context._x_______x_x_x__x__x_ == UserRole.PublicReader)
                    {
                        // The first link that fails the check ends the loop and the whole call
                        // fails, so no partial list is returned.
                        foreach (ThoughtEntity link in links)
                        {
                            ThoughtsResult result = _x_x_xx_x___xxxxxx__x__x(context,
                                new HashSet<Guid>(new[] { link.ThoughtIdA, link.ThoughtIdB }), true);

                            if (!result.IsSuccess())
                            {
                                return EntitiesResultFactory.__xxxx_xx_xxxxx_xx_x__(result.Errors);
                            }

                            if (result.Thoughts.Count != 2)
                            {
                                return EntitiesResultFactory.__xxx_xxx___x______xx_();
                            }
                        }
                    }

                    return EntitiesResult._xxx_xx_x_x__x__xx___(links);
                }
                catch (Exception x)
                {
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(LogText.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("j(b", ""), x), 6946);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    // The failure carries a null error list, so unlike the single lookup
                    // ex.Message is not passed on.
                    return EntitiesResultFactory.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
                }
            }
        }
    }
}
