/*
 * Creates and removes tag or type records through a brainData object, and reads records or the
 * link between two thoughts through an access object. The create and remove methods first check
 * flags on brainData's access object. They then change the store and record paired entries: the
 * opposite action goes to one recorder call before the change, and the action performed goes to
 * another after it. Each then raises a change event and calls a closing method on brainData. The
 * read methods check a read flag and open a disposable connection for each call. When the caller's
 * role is PublicReader, they also require both endpoint thoughts of each record to pass an extra
 * check. Every method catches exceptions, logs them and rethrows under an attached debugger;
 * otherwise it returns a failure result.
 */
using _xxxx___xxx_x_xx_xxx;
using _x___xx___x__xx_x___xx_x;
using _xxx_xxx_x_xx____xx_x_x;
using _x__x_x__xx___x____x__;
using _xxx_______x__xx_x_____;
using WelreLio._xxx_x_x__xxxx___xx__x;
using WelreLio._xxx_x_x__xxxx___xx__x._xxxxxx___xx__xx_x___;
using WelreLio._xxx___x___x__xx_x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio._x_xx__xx_____xxx___x__x._xxxx___xxx____xx__xx;
using WelreLio._x_xx__xx_____xxx___x__x._xx_____x___x_x___xxx;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x___xx____x_____xx_x_x_;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x_x___xx____xxx_x_____;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x_x___xx____xxx_x_____._xx_xx____x______xx;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x_x___xxx_x__x_xx_xxx_;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_____x__;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x___xxx_xxxxxx_x_____;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_x_____xx_x_xx_xxxx__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_x__xxx_xxxx___x_;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx_xxx_;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx_xxx_._xxxxxx__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx_xxx_.__x_xx__xxx_x_xxxx_;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx_xxx_.__xx_x__xxxx_x_xxxxxx_xx__;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx_xxx_._x_xx__x__xxx_x_xx__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx_xxx_._x_xx__xxxx____x__x_;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx_xxx_._xx_xx______xxxx_xxxx________x_x;
using WelreLio._x__x__x__xx__xxx_x___;
using WelreLio._x__xx___xx_x__xx_x_xx;
using WelreLio._x__x_x_____xx_x___x_x_;
using WelreLio.___x__x___x__x__x____x;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx_xxx_xx____x__x_;

namespace WelreLio._x_xx__xx_____xxx___x__x
{
    public partial class ____xxxxx_xx_xx___x_x_x_
    {
        /// <summary>
        /// Create tag or type
        /// </summary>
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_
            ____xxx_x____x_xx_x__(__xxxxx__x_xxxx_____x___ brainData,
                                  string name)
        {
            // The first flag on brainData's access object gates the whole method; when it is false
            // nothing is changed and the same failure variant that the read methods use for a
            // missing read flag is returned.
            if (!brainData.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           __x_xx_x_xxx__xx_x_xx_xx
                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               _x_xxx___x__x_xxxx___x_>
                           ._xxx_xx__xxxxxx_x_x___xx();

            // A second flag on the same access object must also be true; when it is false,
            // TypesAndTags is passed to a static call first, and a different failure variant is
            // returned than for the first check.
            if (!brainData.__xxx_xx_xxxxxx_xx_x__x_._x__x_x_xx__xx__x_x_xxx)
            {
                __xxxxx_x____xxxx__xxx__._x__xxxx______xx______(WelreLio._x_xx__xx_____xxx___x__x.
                                                                    ____xx__xxxx__x__x_xx_x._xxx____x___xxxx_x_x____.
                                                                    TypesAndTags);

                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           __x_xx_x_xxx__xx_x_xx_xx
                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               _x_xxx___x__x_xxxx___x_>
                           .___x___xx_xx____x_x__x__();
            }

            // From here on, any exception is logged and turned into a failure carrying its
            // message, unless a debugger is attached.
            try
            {
                // A fresh thought is built by the static factory, and its owner, kind and name are
                // filled in before anything is recorded or stored.
                WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                    _xx_xxx_xx_xxxxxxxxxx_xx
                    thought = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx.
                        _x_x__x__x____x_xxx();
                // The new thought is tied to brainData's own id, so it belongs to the brain that
                // was passed in and to no other.
                thought.BrainId = brainData._xx__x_xxx____x_xx_x_x_x;
                // The kind is always this one constant, so the method creates records of a single
                // kind whatever name is given.
                thought.Kind = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxx___x___x____x__xxxx.__x_x_xxxxxxxx__xxxxx__;

                // The incoming name is replaced by the result of this static call, so the stored
                // name and the name later passed to the event are the processed value, not the
                // caller's raw string.
                name = _xx_xx___xx_x__xx_x_xx.__xx__xxxx_____xxxxxxxx(name);

                thought.Name = name;

                // A string produced by __x_____x__xx_x__xx_xx is handed to brainData before any
                // entry is recorded for the new thought.
                brainData.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx(
                                                     "¸\u009A\u009Fl$RjzGYQw+\';\u0003\'\u0015\t",
                                                     ""));

                // This recorder call receives the opposite of what is about to happen: Delete for
                // a thought that is being inserted. The same method gets Insert when the remove
                // method deletes a record.
                brainData._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x
                    <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                    (thought, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Delete);

                // The second recorder call receives the action actually performed, Insert, after
                // the first call has been given Delete for the same thought.
                brainData._x___xx___x__xx_x___xx_x.___xx____xx_xx________
                    <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                    (thought, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Insert);

                // Called once, after both recorder calls for this thought; the remove method makes
                // the same call after all of its paired entries.
                brainData._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x.
                    _x__xxx_x_x___xx__xx();
                // The thought is only written to the store after both recorder entries exist for
                // it.
                brainData._xxx_xxx_x_xx____xx_x_x._xx___xxxxx_xxx_xxx__x_x
                    <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                    (thought);

                // Raises the Created event for the new thought; here the first trailing string is
                // null and the second is the processed name, while the remove method passes the
                // old name first and null second.
                _x_xx____xxxx________xx_(brainData,
                                         (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                                             ___x__xxx_x_xxxx_x_x_)thought,
                                         WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                                             ___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.
                                             Created, null, thought.Name);

                // This closing call on brainData ends the remove method as well, so both write
                // paths finish with it.
                brainData._xxxxx___xx_x__x__xx___.___x_x___x_xx__xxx___xxx();

                // A success result wraps the new thought itself, so the caller receives its
                // generated id and processed name.
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           _x_xxx___x__x_xxxx___x_._xx_x__xx_xx_xxx_x_____(thought);
            }
            catch (System.Exception ex)
            {
                // The exception is wrapped together with a string from __x_____x__xx_x__xx_xx and
                // passed to the static logger before the method decides whether to rethrow.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__
                    (WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x.
                         _xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("\u0093ß\u008B",
                                                                        "\rà\u0083wû©"),
                                                  ex));

                // With a debugger attached, the bare throw rethrows the exception with its
                // original stack trace, so the failure result below is returned only when no
                // debugger is attached.
                if (System.Diagnostics.Debugger
                    .IsAttached)
                    throw;

                // Without a debugger, the caller gets a failure result that carries only the
                // exception message.
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           __x_xx_x_xxx__xx_x_xx_xx
                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               _x_xxx___x__x_xxxx___x_>
                           ._x__x______xxxxx_xx__x__(ex.Message);
            }
        }

        /// <summary>
        /// Removes the type record with the given id. Every thought that carries this TypeId is
        /// cleared and saved first. The record is then deleted from the store and replaced by a
        /// converted object, and paired recorder entries are made for each change. The same access
        /// flag as the create method gates it.
        /// </summary>
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                ___x_xxx___x___xx_x_x___
            _x______x_xxxxx_xx_x_x_(__xxxxx__x_xxxx_____x___ brainData,
                                    System.Guid typeId)
        {
            // The access object is read once into a local and used for the permission check that
            // follows.
            ________x__xxx_x____x_ access = brainData.__xxx_xx_xxxxxx_xx_x__x_;

            // Without this flag no change is made, and the same denied variant as the create
            // method is returned.
            if (!access.___xxx___x___x_xxxxx_xx)
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           __x_xx_x_xxx__xx_x_xx_xx
                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               ___x_xxx___x___xx_x_x___>
                           ._xxx_xx__xxxxxx_x_x___xx();

            try
            {
                // A string produced by __x_____x__xx_x__xx_xx is passed to brainData before the
                // type record is looked up.
                brainData.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx(
                                                     "\u000B\u000B\u0008\u001CTÅíãóéÁçÛ×«\u0093·¥¹",
                                                     "\u009FzXë\u000B\u0093þñgk"));

                // The type record is fetched by its id from brainData's store; an unknown id gives
                // null.
                WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                    _xx_xxx_xx_xxxxxxxxxx_xx
                    thought = brainData._xxx_xxx_x_xx____xx_x_x.
                        __x_xx__xxx_xx_x__x_xxx_
                        <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                        (typeId);

                // When no record has this id, the failure message ends with the id itself, for
                // example "...<message>3f2c...": the decoded text followed by the Guid's default
                // string form.
                if (thought == null)
                    return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               __x_xx_x_xxx__xx_x_xx_xx
                               <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                   ___x_xxx___x___xx_x_x___>
                               ._x__x______xxxxx_xx__x__(__x_____x__xx_x__xx_xx(
                                                             "v(&$v\t\u001D\u001B\u0017YîèúµúÌßßÜ\u009Füí",
                                                             "") + typeId);

                // Collects every thought whose TypeId equals the id being removed; this list also
                // supplies the ids passed to brainData after the loop.
                System.Collections.Generic.List
                        <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                            _xx_xxx_xx_xxxxxxxxxx_xx>
                    typedThoughts = brainData._xxx_xxx_x_xx____xx_x_x.
                        _xxxxx_x___x_x__xx__x___(typeId);

                // Each affected thought is handled completely, with its recorder entries, store
                // update, event and notification, before the next one; if the list is empty the
                // loop does nothing and the type is still removed.
                foreach (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                             _xx_xxx_xx_xxxxxxxxxx_xx
                             typed in typedThoughts)
                {
                    // Update is recorded before TypeId changes, so this call sees the thought
                    // while it still points to the type being removed.
                    brainData._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x
                        <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                            _xx_xxx_xx_xxxxxxxxxx_xx>
                        (typed, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                             _x____x__xx_xxx_x_x__xx_.Update);

                    // Clearing TypeId to Guid.Empty detaches the thought from the type before the
                    // type record itself is deleted further down.
                    typed.TypeId = System.Guid.Empty;

                    // The changed thought is saved back to the store with the two fixed flags true
                    // and false.
                    brainData._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_
                        <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                            _xx_xxx_xx_xxxxxxxxxx_xx>
                        (typed, true, false);

                    // Raises the SetType event with the removed type's name as the first trailing
                    // string and null as the second.
                    _x_xx____xxxx________xx_(brainData,
                                             (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                                                 ___x__xxx_x_xxxx_x_x_)typed,
                                             WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                                                 ___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.
                                                 SetType, thought.Name, null);

                    // The second Update entry is made after the change and the store save, so it
                    // pairs with the one made before TypeId was cleared.
                    brainData._x___xx___x__xx_x___xx_x.___xx____xx_xx________
                        <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                        (typed, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                             _x____x__xx_xxx_x_x__xx_.Update);

                    // A new object built from the thought's id is passed to the same recorder
                    // member that is called without arguments at the end of create.
                    brainData._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x.
                        __x_______x_x_x______xxx(new WelreLio._x_xx__xx_____xxx___x__x.
                            _x_____x__x____xx__x__x_.__xxx__xx______xxxxx_x_x(typed.Id));
                }

                // The Thing Thought Itself
                brainData._xxx_xxx_x_xx____xx_x_x.
                    ___xxxx______x_xx__xxxxx
                    <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                    (thought);

                // The Deleted event is raised after the type record has been removed from the
                // store, with its name first and null second.
                _x_xx____xxxx________xx_(brainData,
                                         (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                                             ___x__xxx_x_xxxx_x_x_)thought,
                                         WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                                             ___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.
                                             Deleted, thought.Name, null);

                // The removed record is turned into an object of a different class by a static
                // method, and that object is the one inserted into the store next.
                WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                    _xx__xxx_x____x_xxx__xxx converted =
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx__xxx_x____x_xxx__xxx.
                        __x______xxxxxxxx_x_x_x_(thought);

                // The converted object is inserted right after the original record was deleted.
                brainData._xxx_xxx_x_xx____xx_x_x.
                    _xx___xxxxx_xxx_xxx__x_x
                    <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx__xxx_x____x_xxx__xxx>
                    (converted);

                // The four recorder calls mirror each other: this first call gets the opposite
                // actions (Delete for the inserted converted object, Insert for the deleted
                // record), and the second call gets the actions performed.
                brainData._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x
                    <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                        _xx__xxx_x____x_xxx__xxx>
                    (converted, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                        _x____x__xx_xxx_x_x__xx_.Delete);

                // Insert is the opposite of what happened to the type record, which was deleted.
                brainData._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x
                    <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                    (thought, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.
                            Insert);

                // The actions actually performed are now given to the second recorder call: Insert
                // for the converted object...
                brainData._x___xx___x__xx_x___xx_x.___xx____xx_xx________
                    <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx__xxx_x____x_xxx__xxx>
                    (converted, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                        _x____x__xx_xxx_x_x__xx_.Insert);

                // ...and Delete for the original type record.
                brainData._x___xx___x__xx_x___xx_x.___xx____xx_xx________
                    <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                    (thought, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.
                            Delete);

                // Called once, after every paired entry, including those made inside the loop.
                brainData._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x.
                    _x__xxx_x_x___xx__xx();

                // The removed type's id is passed to brainData inside a one-element array.
                brainData._xxxxx___xx_x__x__xx___._____x_x__x__xx_x___x_x_(
                    new System.Guid[] {typeId});

                // The same closing call that ends the create method.
                brainData._xxxxx___xx_x__x__xx___.___x_x___x_xx__xxx___xxx();

                // Passes the ids of all thoughts whose TypeId was cleared; with no such thoughts
                // the array is empty.
                brainData._xxxxx___xx_x__x__xx___.__xx_xxxx_xxx_x_xxx_xxx_(
                    System.Linq.Enumerable.ToArray
                        (System.Linq.Enumerable
                            .Select
                                <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                                    _xx_xxx_xx_xxxxxxxxxx_xx, System.Guid>(
                                typedThoughts, item => item.Id)));

                // The success result carries null, so the caller gets no record back on success.
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           ___x_xxx___x___xx_x_x___.__x______x_xx__xx_x_xxx(null);
            }
            catch (System.Exception ex)
            {
                // The exception is logged with a string from __x_____x__xx_x__xx_xx; unlike the
                // create method, no return statement follows inside this catch.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__
                    (WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x.
                         _xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("w#g", "$KVFDF"), ex));

                // A bare throw keeps the original stack trace while debugging; otherwise control
                // falls out of the catch to the final return.
                if (System.Diagnostics.Debugger
                    .IsAttached)
                    throw;
            }

            // Reached only after an exception without a debugger, because every path in the try
            // returns. The cast on null picks the overload that takes a List<string>, since the
            // same method is called with a string elsewhere, so the caller gets no message here.
            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                       __x_xx_x_xxx__xx_x_xx_xx
                       <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           ___x_xxx___x___xx_x_x___>
                   ._x__x______xxxxx_xx__x__((System.Collections.Generic.List<string>)null);

        }

        /// <summary>
        /// Read Tag or Type
        /// </summary>
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_
            __xx__xxxxxx__xx_x_x_(________x__xxx_x____x_ access,
                                  System.Guid id)
        {
            // Reading requires the read flag on the access object; without it the denied variant
            // is returned before any connection is opened.
            if (!access.____x__xxxxxxxx_xx_x_x_)
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           __x_xx_x_xxx__xx_x_xx_xx
                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               _x_xxx___x__x_xxxx___x_>
                           ._xxx_xx__xxxxxx_x_x___xx();

            // The using block disposes the connection on every exit, including the early returns
            // and the catch.
            using (WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.
                       _x____xxxx___x_xx_x_xxx connection =
                       __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(access))
            {
                try
                {
                    // The record is looked up through this connection rather than through a
                    // brainData store.
                    WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.
                        _xx_xxx_xx_xxxxxxxxxx_xx
                        thought = connection.__x_xx__xxx_xx_x__x_xxx_
                        <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                        (id);

                    // For an unknown id, the id is placed between two strings from
                    // __x_____x__xx_x__xx_xx.
                    if (thought == null)
                        return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                   __x_xx_x_xxx__xx_x_xx_xx
                                   <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                       _x_xxx___x__x_xxxx___x_>
                                   ._x__x______xxxxx_xx__x__(__x_____x__xx_x__xx_xx("",
                                                                                    "Q^u°;ùZÂ\u0015") +
                                                             $"{id}" +
                                                             __x_____x__xx_x__xx_xx(
                                                                 "",
                                                                 "\u009AÁ\u0094å©ß4è"));

                    // Only callers with the PublicReader role get the extra check on both endpoint
                    // thoughts; any other role receives the record as soon as it is found.
                    if (access._x_xx_x__xx_x_x__xxx__x_ ==
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_x__xxxxx____x_x
                            .PublicReader)
                    {
                        // ThoughtIdA and ThoughtIdB go into a HashSet, so when both ids are equal
                        // the set holds a single id. The final true is passed unchanged in each of
                        // the three read methods.
                        WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x____xx_xxx_____xxx__x
                            result = ______x_xx_xxx_xxxx__(access,
                                             new System.Collections.Generic.HashSet<System.Guid>(
                                                 new System.Guid[]
                                                     {thought.ThoughtIdA, thought.ThoughtIdB}),
                                             true);

                        // When the endpoint check itself reports failure, its errors are passed
                        // through as this method's failure.
                        if (!result.___xxx_xxxxx___x_xxx_xxx())
                            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                       __x_xx_x_xxx__xx_x_xx_xx
                                       <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                           _x_xxx___x__x_xxxx___x_>
                                       ._x__x______xxxxx_xx__x__(result.Errors);

                        // A successful check that does not return exactly two thoughts still ends
                        // the read, with the same variant as a missing read flag, so the caller
                        // cannot tell the two cases apart.
                        if (result.Thoughts.Count != 2)
                            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                       __x_xx_x_xxx__xx_x_xx_xx
                                       <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                           _x_xxx___x__x_xxxx___x_>
                                       ._xxx_xx__xxxxxx_x_x___xx();

                    }

                    // The record is returned only after the role check has passed or been skipped
                    // for non-PublicReader roles.
                    return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               _x_xxx___x__x_xxxx___x_._xx_x__xx_xx_xxx_x_____(thought);
                }
                catch (System.Exception ex)
                {
                    // The exception is logged with a string from __x_____x__xx_x__xx_xx before the
                    // debugger check.
                    _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__
                        (WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x.
                             _xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("p\"d", "«Dñ)¢\u0019\u0012"),
                                                      ex));

                    // A bare throw rethrows with the original stack trace while a debugger is
                    // attached.
                    if (System.Diagnostics.Debugger
                        .IsAttached)
                        throw;

                    // Otherwise the failure carries the exception message, as in the create
                    // method.
                    return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               __x_xx_x_xxx__xx_x_xx_xx
                               <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                   _x_xxx___x__x_xxxx___x_>
                               ._x__x______xxxxx_xx__x__(ex.Message);


                }
            }
        }

        /// <summary>
        /// Read all Types with the given ids
        /// </summary>
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                __x__x____xxx__x__xxxx_x _xxx_x_x_____x__x_xx_xx(________x__xxx_x____x_
                    access,
                                 System.Collections.Generic.IEnumerable<System.Guid>
                                     ids)
        {
            // The same read flag as the single-record read gates the whole batch.
            if (!access.____x__xxxxxxxx_xx_x_x_)
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           __x_xx_x_xxx__xx_x_xx_xx
                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               __x__x____xxx__x__xxxx_x>
                           ._xxx_xx__xxxxxx_x_x___xx();

            // One connection serves the whole batch and is disposed when the block exits.
            using (WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.
                       _x____xxxx___x_xx_x_xxx connection =
                       __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(access))
            {
                try
                {
                    // All records for the given ids are fetched in one call; ids with no record
                    // are not reported individually here.
                    var thoughts = connection._x_xx___xxx_xxx__xxxxx
                        <WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>
                        (ids);

                    // As in the single-record read, only the PublicReader role triggers endpoint
                    // checks, here once for each fetched record.
                    if (access._x_xx_x__xx_x_x__xxx__x_ ==
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_x__xxxxx____x_x
                            .PublicReader)
                    {
                        // The loop stops at the first record that fails, so one record whose
                        // endpoints fail the check means no records are returned at all.
                        foreach (var thought in thoughts)
                        {
                            // Each record's two endpoint ids are checked separately, with a
                            // HashSet that holds a single id when both ids are equal.
                            WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x____xx_xxx_____xxx__x
                                result = ______x_xx_xxx_xxxx__(access,
                                                 new System.Collections.Generic.HashSet<System.Guid>(
                                                     new System.Guid[]
                                                         {thought.ThoughtIdA, thought.ThoughtIdB}),
                                                 true);

                            // The errors from the first failing check become the result for the
                            // whole batch.
                            if (!result.___xxx_xxxxx___x_xxx_xxx())
                                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                           __x_xx_x_xxx__xx_x_xx_xx
                                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                               __x__x____xxx__x__xxxx_x>
                                           ._x__x______xxxxx_xx__x__(result.Errors);

                            // Fewer or more than two returned thoughts for any single record gives
                            // the denied variant for the whole batch.
                            if (result.Thoughts.Count != 2)
                                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                           __x_xx_x_xxx__xx_x_xx_xx
                                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                               __x__x____xxx__x__xxxx_x>
                                           ._xxx_xx__xxxxxx_x_x___xx();
                        }
                    }

                    // Success wraps the whole collection exactly as the connection returned it.
                    return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               __x__x____xxx__x__xxxx_x.__x__xx_xxxx_x_x_x_x_x_
                               (thoughts);
                }
                catch (System.Exception ex)
                {
                    // The exception is logged with a string from __x_____x__xx_x__xx_xx; as in the
                    // remove method, there is no return inside this catch.
                    _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__
                        (WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x.
                             _xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("\u0019Y\r",
                                                                            "\t|Í\u000F\u0085\u00ADyáÛ¹"),
                                                      ex));

                    // A bare throw keeps the stack trace under a debugger; otherwise execution
                    // leaves the catch.
                    if (System.Diagnostics.Debugger
                        .IsAttached)
                        throw;

                }
                // Reached only after a caught exception, because the try block always returns; the
                // null list gives the caller no exception message.
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           __x_xx_x_xxx__xx_x_xx_xx
                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               __x__x____xxx__x__xxxx_x>
                       ._x__x______xxxxx_xx__x__((System.Collections.Generic.List<string>)null);
            }
        }

        /// <summary>
        /// Finds the record that links two thoughts, looking in both directions. isReversed is true
        /// only when the link was found with the ids swapped, that is, stored as (thoughtIdB,
        /// thoughtIdA).
        /// </summary>
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_
            __x_x___xx__x_x_xxxxx___(________x__xxx_x____x_ access,
                                     System.Guid thoughtIdA, System.Guid thoughtIdB,
                                     out bool isReversed)
        {
            // An out parameter must be assigned before any return, so it starts as false and stays
            // false on the denied, failure and not-found paths.
            isReversed = false;

            // Without the read flag no connection is opened and isReversed stays false.
            if (!access.____x__xxxxxxxx_xx_x_x_)
                return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                           __x_xx_x_xxx__xx_x_xx_xx
                           <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               _x_xxx___x__x_xxxx___x_>
                           ._xxx_xx__xxxxxx_x_x___xx();

            // The using block disposes the connection after the lookups on every exit.
            using (WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.
                       _x____xxxx___x_xx_x_xxx connection =
                       __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(access))
            {
                try
                {
                    // The endpoint check runs before either lookup, and only for the PublicReader
                    // role.
                    if (access._x_xx_x__xx_x_x__xxx__x_ ==
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_x__xxxxx____x_x
                            .PublicReader)
                    {
                        // The two ids passed by the caller are checked together; when they are
                        // equal the HashSet keeps just one.
                        WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x____xx_xxx_____xxx__x
                            result = ______x_xx_xxx_xxxx__(access,
                                                      new System.Collections
                                                          .Generic.HashSet<System.Guid>(new[]
                                                          {
                                                              thoughtIdA,
                                                              thoughtIdB
                                                          }),
                                                      true);

                        // A failing endpoint check passes its errors on, and no lookup is made.
                        if (!result.___xxx_xxxxx___x_xxx_xxx())
                            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                       __x_xx_x_xxx__xx_x_xx_xx
                                       <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                           _x_xxx___x__x_xxxx___x_>
                                       ._x__x______xxxxx_xx__x__(result.Errors);

                        // Anything other than exactly two returned thoughts ends the call with the
                        // denied variant before the lookup.
                        if (result.Thoughts.Count != 2)
                            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                       __x_xx_x_xxx__xx_x_xx_xx
                                       <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                           _x_xxx___x__x_xxxx___x_>
                                       ._xxx_xx__xxxxxx_x_x___xx();


                    }

                    // The first lookup uses the ids in the order given.
                    WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx
                        link = connection._x____x__x___xx_xxxx___x(thoughtIdA,
                                                                   thoughtIdB);

                    // The swapped lookup runs only when the direct one finds nothing, so a direct
                    // match wins and leaves isReversed false.
                    if (link == null)
                    {
                        // The same lookup with the arguments swapped.
                        link = connection._x____x__x___xx_xxxx___x(thoughtIdB,
                                                                   thoughtIdA);

                        // For example, a link stored as (B, A) and asked for as (A, B) misses on
                        // the first lookup and is found here, which sets isReversed to true; when
                        // neither lookup finds a link, it stays false.
                        isReversed = link != null;
                    }


                    // A missing link still comes back as a success holding null, so callers must
                    // test the value rather than the result state.
                    return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               _x_xxx___x__x_xxxx___x_._xx_x__xx_xx_xxx_x_____(link);
                }
                catch (System.Exception ex)
                {
                    // The exception is logged with a string from __x_____x__xx_x__xx_xx before the
                    // debugger check.
                    _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__
                        (WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x.
                             _xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("b\u0010Z", "\\x\u001B)Ó"),
                                                      ex));

                    // A bare throw rethrows with the original stack trace while a debugger is
                    // attached.
                    if (System.Diagnostics.Debugger
                        .IsAttached)
                        throw;

                    // Without a debugger, the failure carries the exception message; isReversed
                    // may already be true if the exception came after the swapped lookup found a
                    // link.
                    return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                               __x_xx_x_xxx__xx_x_xx_xx
                               <WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.
                                   _x_xxx___x__x_xxxx___x_>
                               ._x__x______xxxxx_xx__x__(ex.Message);
                }
            }
        }
    }
}
