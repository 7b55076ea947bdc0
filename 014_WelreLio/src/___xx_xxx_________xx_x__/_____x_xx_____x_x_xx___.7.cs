/*
 * Carries out four operations on stored thoughts: creating a thought of one fixed kind, deleting a
 * type thought after clearing it from every instance, and fetching one link or the links of a set
 * of thoughts. The two write methods check one flag on the context's access object. They record
 * each change twice on a tracker, first with the inverse operation and then with the forward one,
 * call a finishing method on the tracker's inner object, write to the store and log the change.
 * The two read methods check a different flag and open a disposable data manager for each call.
 * For public readers they also require that both thoughts at the ends of every link can be loaded.
 * Exceptions become failure results, except that they are rethrown while a debugger is attached.
 */
using Pluralize.NET;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using WelreLio.___xx_xxx_________xx_x__.__x___xx_x_x_____x_xx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _____x_xx_____x_x_xx___
    {
        public _____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ _xxx_xx_xxx__x_xxx_xx__x(___xxxxx__xxx___x_x___xx context, string name)
        {
            // Without this flag nothing is created or logged; the caller gets the argument-less
            // failure result.
            if (!context._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_>._xx_xx__x_x_x_xxx_x__xx_();
            try
            {
                ___xxxx___x_x_xxx_x__x__ thought = ___xxxx___x_x_xxx_x__x__._xx___x____xx__xxx_x_x__();
                thought.BrainId = context.___xxxx__xxx___xx_xx_x;
                thought.Kind = _xxxxx____xx_xx__xxxx__x.__xxxxx__x_x_x_xxxxxx;
                // The name goes through a static helper before it is assigned, so the stored and
                // logged name is the converted value, not the raw argument.
                name = (_xxxx____xxxx_xxx__x_x_x.___xxx_x_xxx__x___xx__x(name));
                thought.Name = name;
                context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("Uijz2`XTYK#\u0001=5\t=\t\u0007\u001B", "\u0097Y#ë\""));
                // Delete is recorded first as the inverse of this creation and Insert second as
                // the forward step; both are recorded before the thought is written to the store.
                context.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<___xxxx___x_x_xxx_x__x__>(thought, __xxx_____xxxx_xx_x___x.Delete);
                context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<___xxxx___x_x_xxx_x__x__>(thought, __xxx_____xxxx_xx_x___x.Insert);
                // Runs after both records are in place and before the store write.
                context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_.___x_xxx_________xx_xxxx();
                context.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__<___xxxx___x_x_xxx_x__x__>(thought);
                // Logged as Created with no previous name and the converted name as the new value.
                _x_xxxxx_xx__xx_____x_xx(context, (_x___xxxxx________x_x__x)thought, _xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.Created, null, thought.Name);
                context.__xx____x___xx__xx_x___.___xx__xx_xxxx__xx_x();
                return _____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_._xxx_xxxx_x_xxx____x_x__(thought);
            }
            catch (Exception ex)
            {
                // Logged with code 6825; with a debugger attached the exception propagates,
                // otherwise its message becomes the only error in the failure.
                ___x_xx_xx__xxxxxx___
                    ._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u0005µñ", "Ù\u008AAØzhÆñç[k\u001Az"), new object[] { ex }), 6825);
                if (Debugger.IsAttached)
                    throw;
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_>.__xx_xx_xx___x_x_xx_x_(new string[] { ex.Message });
            }
        }

        public _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx _xxxxxxx_x_x____xx__xxx(___xxxxx__xxx___x_x___xx context, Guid typeId)
        {
            ____xxxxx_xxxx_____xxx brainAccess =
                context._xx___xxx_x_x__xxx__x_x_;
            // Uses the same flag as the create method; without it no type lookup or update
            // happens.
            if (!brainAccess._____x__xxxxx__x____)
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>._xx_xx__x_x_x_xxx_x__xx_();
            try
            {
                context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("LNCA\u001Bx&&4,:*\u0004\u001A\u0010Öðàò", "E\u0013£\u001D"));
                ___xxxx___x_x_xxx_x__x__ typeThought;
                // An unknown type id fails at once with a message that ends in the id, before any
                // instance is touched.
                if ((typeThought = context.__xxxx___x___xx_xxx_x___.___xxx_xx_x_x_xx__x_x_x_<___xxxx___x_x_xxx_x__x__>(typeId)) == null)
                    return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_(new string[] { __x_xxxx___x_xxxxx_xx__x("\u0007;7\u000BG:\u000C\u000Cæªÿ÷ë\u0086ËÛÎ¬\u00ADðíþ", "F\u00A0.6\u0004") +
                                                                     typeId.ToString() });
                // Instances are loaded by the type id; an empty list skips the loop, and the type
                // thought is still deleted.
                List<___xxxx___x_x_xxx_x__x__> instances = context.__xxxx___x___xx_xxx_x___._____x_____xxxxxxx__xx_(typeId);
                foreach (___xxxx___x_x_xxx_x__x__ instance in instances)
                {
                    // Update is recorded before TypeId is cleared and again after the save, so
                    // both states of the instance are tracked; three instances give six Update
                    // records and three ids added to the tracker's inner object.
                    context.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<___xxxx___x_x_xxx_x__x__>(instance, __xxx_____xxxx_xx_x___x.Update);
                    // Guid.Empty is the value left on each former instance once its type is
                    // removed.
                    instance.TypeId = Guid.Empty;
                    context.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx<___xxxx___x_x_xxx_x__x__>(instance, true, true, false);
                    // The type's name is the old value and null the new one, so the log shows
                    // which type each instance lost.
                    _x_xxxxx_xx__xx_____x_xx(context, (_x___xxxxx________x_x__x)instance,
                        _xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.SetType, typeThought.Name, null);
                    context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<___xxxx___x_x_xxx_x__x__>(instance, __xxx_____xxxx_xx_x___x.Update);
                    context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_.____x__x___xx__xxxxxx__x(new _x____x____xxxxx____xxxx(instance.Id));
                }
                context.__xxxx___x___xx_xxx_x___._x__xxxx_xx___x_xx__x__x<___xxxx___x_x_xxx_x__x__>(typeThought);
                _x_xxxxx_xx__xx_____x_xx(context, (_x___xxxxx________x_x__x)typeThought,
                    _xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.Deleted, typeThought.Name, null);
                // A record built from the type thought is inserted into the store while the type
                // thought itself is logged as Deleted.
                _x_xx_x_x____xxxxx___xx_ typeRecord = _x_xx_x_x____xxxxx___xx_._x___x_xx_x_x____xx__(typeThought);
                context.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__<_x_xx_x_x____xxxxx___xx_>(typeRecord);
                // The inverse pair deletes the new record and inserts the type thought again, and
                // the forward pair inserts the record and deletes the type thought, mirroring the
                // store changes above.
                context.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<_x_xx_x_x____xxxxx___xx_>(typeRecord, __xxx_____xxxx_xx_x___x.Delete);
                context.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<___xxxx___x_x_xxx_x__x__>(typeThought, __xxx_____xxxx_xx_x___x.Insert);
                context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<_x_xx_x_x____xxxxx___xx_>(typeRecord, __xxx_____xxxx_xx_x___x.Insert);
                context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<___xxxx___x_x_xxx_x__x__>(typeThought, __xxx_____xxxx_xx_x___x.Delete);
                context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_.___x_xxx_________xx_xxxx();
                // The type id is passed first, then the call also made by the create method, then
                // the ids of every updated instance, taken from the list loaded before the loop.
                context.__xx____x___xx__xx_x___.___x__x__xx__x__x_x__xx_(new[] { typeId });
                context.__xx____x___xx__xx_x___.___xx__xx_xxxx__xx_x();
                context.__xx____x___xx__xx_x___._x___x__x_xxx__x_xx__(
                    (from x in instances select x.Id).ToArray());
                // Success carries no value; the deleted type is not returned.
                return _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
            }
            catch (Exception ex)
            {
                // Logged with code 6881 and rethrown when a debugger is attached; otherwise
                // control falls through to the return below.
                ___x_xx_xx__xxxxxx___
                    ._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u0093ß\u008B", "£¾U1\u0008\u008Fù"),
                        new object[] { ex }), 6881);
                if (Debugger.IsAttached)
                    throw;
            }

            // Only reached from the catch block; unlike the other methods, the failure here
            // carries a null error list instead of the exception message.
            return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
        }

        public _____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ _xx_x_x_xxxxx__xx_x_____(
            ____xxxxx_xxxx_____xxx brainAccess, Guid linkId)
        {
            // Reads check a different flag from the one the write methods check.
            if (!brainAccess._xx_xx__x_xxxx_xxx_xxxxx)
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_>._xx_xx__x_x_x_xxx_x__xx_();
            // The data manager is disposed whenever the method leaves, including returns from
            // inside the catch block.
            using (_xxxx__xx___xxxx_x___xx_ dataManager =
                _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(brainAccess))
                try
                {
                    ___xxxx___x_x_xxx_x__x__ link = dataManager.___xxx_xx_x_x_xx__x_x_x_<___xxxx___x_x_xxx_x__x__>(linkId);
                    // Only public readers need both endpoint thoughts checked; for every other
                    // role the link is returned as loaded.
                    if (brainAccess.__xx__xxxx__xx___xx___xx ==
                        _xx__x___xxxxxxx_x_xxx_.PublicReader)
                    {
                        // A HashSet holds the endpoint ids, so a link whose ends are the same id
                        // gives a set of one, a count of at most 1, and the argument-less failure.
                        var result = __xx_xx_x___x__xxx_(brainAccess,
                            new HashSet<Guid> {link.ThoughtIdA, link.ThoughtIdB}, true);
                        // Errors from the lookup are passed on unchanged.
                        if (!result.___x_x_x_______x_x_x_x__())
                            return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_>.__xx_xx_xx___x_x_xx_x_(result.Errors);
                        // A count other than 2 means at least one endpoint did not come back, so
                        // the link is withheld.
                        if (result.Thoughts.Count != 2)
                            return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_>._xx_xx__x_x_x_xxx_x__xx_();
                    }

                    return _____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_._xxx_xxxx_x_xxx____x_x__(link);
                }
                catch (Exception ex)
                {
                    // Logged with code 6913; the message becomes the failure's only error unless a
                    // debugger is attached.
                    ___x_xx_xx__xxxxxx___
                        ._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("U\u0005A", "|\u0087UÔîUþ"),
                            new object[] { ex }), 6913);
                    if (Debugger.IsAttached)
                        throw;
                    return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_>.__xx_xx_xx___x_x_xx_x_(new string[] { ex.Message });
                }
        }

        public _____xxxxx____x_x_____x_._xx____xxxx_x_x_xx___xx_ ___xxxxx__xx_xxxx______(____xxxxx_xxxx_____xxx brainAccess,
            IEnumerable<Guid> thoughtIds)
        {
            if (!brainAccess._xx_xx__x_xxxx_xxx_xxxxx)
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._xx____xxxx_x_x_xx___xx_>._xx_xx__x_x_x_xxx_x__xx_();
            using (_xxxx__xx___xxxx_x___xx_ dataManager =
                _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(brainAccess))
                try
                {
                    // Links are loaded for all the given thought ids in one call.
                    var links = dataManager._xxxx_x_x_xxxx____xxx_x<___xxxx___x_x_xxx_x__x__>(
                        thoughtIds);
                    // For public readers every link must pass the same endpoint check as the
                    // single-link method; the first link that fails ends the call, and no partial
                    // list is returned.
                    if (brainAccess.__xx__xxxx__xx___xx___xx ==
                        _xx__x___xxxxxxx_x_xxx_.PublicReader)
                        foreach (___xxxx___x_x_xxx_x__x__ link in links)
                        {
                            var result = __xx_xx_x___x__xxx_(brainAccess,
                                new HashSet<Guid> {link.ThoughtIdA, link.ThoughtIdB}, true);
                            if (!result.___x_x_x_______x_x_x_x__())
                                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._xx____xxxx_x_x_xx___xx_>.__xx_xx_xx___x_x_xx_x_(result.Errors);
                            if (result.Thoughts.Count != 2)
                                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._xx____xxxx_x_x_xx___xx_>._xx_xx__x_x_x_xxx_x__xx_();
                        }
                    // An empty set of links passes the check with no iterations and comes back as
                    // a success.
                    return _____xxxxx____x_x_____x_._xx____xxxx_x_x_xx___xx_._xx_xxxxx_x__x_x____x(links);
                }
                catch (Exception ex)
                {
                    // Logged with code 6938; the failure returned here carries a null error list,
                    // not the exception message.
                    ___x_xx_xx__xxxxxx___
                        ._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u0095Å\u0081", ">gnÚ¶¨[zýf"),
                            new object[] { ex }), 6938);
                    if (Debugger.IsAttached)
                        throw;
                    return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._xx____xxxx_x_x_xx___xx_>.__xx_xx_xx___x_x_xx_x_((List<string>)null);
                }
        }
    }
}
