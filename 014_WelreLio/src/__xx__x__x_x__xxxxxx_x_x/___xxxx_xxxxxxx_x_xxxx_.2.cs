/*
 * Writes and removes one kind of record held in the context's store and keyed by Guid. The first
 * method checks whether a record with the definition's Id exists and takes a create path or an
 * update path. The second finds a record by id, passes it to one store method and adds a record
 * built from it to the store. Both return early when a context flag is false, log through the
 * context, and register each change with two methods on another context member. They then pass a
 * change kind and the old and new names to a shared helper. Any exception is logged with a number
 * and ends in a result built from a null list.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x
{
    public partial class ___xxxx_xxxxxxx_x_xxxx_
    {
        #region Police type
        /// <summary>
        /// The outcome of the lookup by definition.Id sets changes, and policeType stays null on
        /// the create path.
        /// </summary>
        public _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _x_x_x__xx___x__xxxxx_x(__x_xx_x__x_xx_x__x__xx_ context, __x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_ definition)
        {
            // When this flag is false nothing is read or written, and the caller gets the
            // factory's result with no arguments.
            if (!context.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
                    ._x_x__xxx_xxx_xxx_x__xxx();
            try
            {
                var policeType = context.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(definition.Id);
                // Both branches assign this, so it is always set before the helper call.
                __x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx changes;

                if (policeType == null)
                {
                    context._xxx__x_x_xxxx___xxxxx_x(
                                    _xx_xx_xxxxxx_xxx___x("Ç÷ÄÈ\u0080öÎ¦«¥½\u0099\u008F\u0088\u0098\u009FGowqqOY]T,", ""), Array.Empty<string>());

                    // In every path the first registration method gets the reverse of the
                    // operation given to the second one: here Delete and then Insert for the same
                    // definition.
                    context.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(
                       definition,
                       __x_xxxxx____xxxx_x_xx_._xxxx_xx__xxx_x_xxx_xxxx.Delete
                   );

                    context.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(
                       definition,
                       __x_xxxxx____xxxx_x_xx_._xxxx_xx__xxx_x_xxx_xxxx.Insert
                   );

                    // Only reached when no record was found, and it comes after both
                    // registrations.
                    context.__x_x_______x_xxxx__x_x.__x__x_x__x_x__xxxx__<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(definition);

                    changes = __x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.CreatedFieldDefinition;
                }
                else
                {
                    context._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("¹\u009D\u009Em']xzLJJ|(-#2\u0019\u0001\r\u001B\u0017éóçúò", "^NyÆ\u0094IÂ6"), Array.Empty<string>());

                    // The record read before the write is registered here with Update, while the
                    // second registration gets the incoming definition.
                    context.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(
                        policeType,
                        __x_xxxxx____xxxx_x_xx_._xxxx_xx__xxx_x_xxx_xxxx.Update
                    );

                    // The two flags are literals, true and then false, and this is the only store
                    // write on the update path.
                    context.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(
                        definition,
                        true,
                        false
                    );

                    context.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(
                        definition,
                        __x_xxxxx____xxxx_x_xx_._xxxx_xx__xxx_x_xxx_xxxx.Update
                    );

                    changes = __x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedFieldDefinition;
                }


                // policeType?.Name gives null on the create path, so the helper gets no old name
                // there, and the new name always comes from definition.
                _xxxxxxxxx_xx_x_x_x_x_xx(
                    context,

                    definition.Id,
                    __x_xxxxx____xxxx_x_xx_.__xx___xxx_____x___x_xx._xxxxx_xxx_x__xxx_x_x__,

                    changes,

                    policeType?.Name,
                    definition.Name
                                    );

                // Reached only if nothing above threw.
                return _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x.___x_____xxxxx___x_x_x_x(null);

            }
            catch (Exception ex)
            {
                // Only the exception message is formatted and logged, with the number 1825, and
                // execution then falls through to the return below.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(ex.Message, Array.Empty<object>()), 1825);
            }

            // Only reached from the catch block, since every path in the try returns.
            return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
                            .___xxxx__x____x_x__xxx((List<string>)null);
        }

        public _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x _xx__x__xx__xx_xxx_x_x_(__x_xx_x__x_xx_x__x__xx_ context, Guid id)
        {
            if (!context.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
                return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
                    ._x_x__xxx_xxx_xxx_x__xxx();
            try
            {
                // Logged before the lookup, so it appears even when the id is not found.
                context._xxx__x_x_xxxx___xxxxx_x(_xx_xx_xxxxxx_xxx___x("]arr\noWU%3+\u00135\u0006\u0006\u0015<\u001AàäúòÖÀßÙ", ""), Array.Empty<string>());

                var policeType = context.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(id);

                // A missing id gives a one-element array holding fixed text followed by the Guid's
                // string form, and nothing is registered or passed to the helper.
                if (policeType == null)
                    return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
                                .___xxxx__x____x_x__xxx(new string[] { _xx_xx_xxxxxx_xxx___x("±\u0097cap;fLV^P,8:5\u000FH\u0001\u0019\t¤íýìÎÃ\u008E\u008F\u009C", "\t#H\u0083\u001D\"") + id });

                context.__x_x_______x_xxxx__x_x.__x_xxxxx__x_______xx_x<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(policeType);

                // Built by a static factory from the record found above, after that record was
                // passed to the store call.
                var policeField = __x_xxxxx____xxxx_x_xx_.___xx____xxxxxxxx___
                            ._xxxx_xxx_xx_xx_xxx_x(policeType);


                // The same store method that the create path uses for a new definition.
                context.__x_x_______x_xxxx__x_x.__x__x_x__x_x__xxxx__<__x_xxxxx____xxxx_x_xx_.___xx____xxxxxxxx___>(policeField);


                // The first method gets field Delete and type Insert, and the second gets field
                // Insert and type Delete, so each is the reverse of its counterpart.
                context.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xxxxx____xxxx_x_xx_.___xx____xxxxxxxx___>(
                    policeField,
                    __x_xxxxx____xxxx_x_xx_._xxxx_xx__xxx_x_xxx_xxxx.Delete
                    );

                context.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(
                    policeType,
                    __x_xxxxx____xxxx_x_xx_._xxxx_xx__xxx_x_xxx_xxxx.Insert
                    );


                context.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xxxxx____xxxx_x_xx_.___xx____xxxxxxxx___>(
                    policeField,
                    __x_xxxxx____xxxx_x_xx_._xxxx_xx__xxx_x_xxx_xxxx.Insert
                    );

                context.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_<__x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(
                    policeType,
                    __x_xxxxx____xxxx_x_xx_._xxxx_xx__xxx_x_xxx_xxxx.Delete
                    );


                // This mirrors the create path: here the found record's name is the old name and
                // the new name is null.
                _xxxxxxxxx_xx_x_x_x_x_xx(
                    context,

                    policeType.Id,
                    __x_xxxxx____xxxx_x_xx_.__xx___xxx_____x___x_xx._xxxxx_xxx_x__xxx_x_x__,

                    __x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.DeletedFieldDefinition,

                    policeType.Name,
                    null
                                    );

                return _x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x.___x_____xxxxx___x_x_x_x(null);

            }
            catch (Exception ex)
            {
                // Handled the same way as in the first method, but with the number 1864.
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(ex.Message, Array.Empty<object>()), 1864);
            }

            // Only reached from the catch block above.
            return _x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<_x_xxx_x_x_x__xx_xx__xx_._____x___x_x_x__xx___x>
                            .___xxxx__x____x_x__xxx((List<string>)null);
        }


        #endregion
    }
}
