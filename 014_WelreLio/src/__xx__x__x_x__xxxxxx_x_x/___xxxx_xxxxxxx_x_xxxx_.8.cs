/*
 * Finds an entity by id through two lookups on the context's store, recomputes one of its values
 * with the overload that takes the entity, and writes that value back only when a comparison
 * result differs from the stored one. The write runs between optional before and after hooks on
 * the context, then raises an event and passes the id on in an array. Failures come back as a
 * failed result, not an exception, unless a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x
{
    public partial class ___xxxx_xxxxxxx_x_xxxx_
    {
        public _xx_xx_x_x_x_xx_x__x____<____x__x_x_xxx_xx__xxx> _xxx___xx__x___x_x_x_x_(__x_xx_x__x_xx_x__x__xx_ context, Guid entityId, bool commit = true)
        {
            // When this context flag is off, an early result is returned without touching the
            // store.
            if (!context.___xx__x_xxxx____xx_xx.__xxxxxxxxxx_x__x_xxxx_x)
            {
                return _xxx__xxx___xxxxxx__x__<_xx_xx_x_x_x_xx_x__x____<____x__x_x_xxx_xx__xxx>>._x_x__xxx_xxx_xxx_x__xxx();
            }

            // The second lookup is tried only if the first one returns null.
            _____xxxxx______xx_x___? entity = context.__x_x_______x_xxxx__x_x._xx_x___x__xx_x_xxxx_x_<_____xxxxx______xx_x___>(entityId);
            if (entity == null)
            {
                entity = context.__x_x_______x_xxxx__x_x._x__x_x_xxxx_xx_x___xx_x<_____xxxxx______xx_x___>(entityId);
            }

            if (entity == null)
            {
                string message = _xx_xx_xxxxxx_xxx___x("", "Ð,§jj\u0086\u009Bà3") + entityId;
                _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(message, Array.Empty<object>()), 4406);
                return _xxx__xxx___xxxxxx__x__<_xx_xx_x_x_x_xx_x__x____<____x__x_x_xxx_xx__xxx>>.___xxxx__x____x_x__xxx(new[] { message });
            }

            // The overload taking the resolved entity does the computation, and its errors are
            // passed on unchanged.
            var validation = _xxx___xx__x___x_x_x_x_(context, entity);
            if (!validation._xxx__xx__x____x_x_())
            {
                return _xxx__xxx___xxxxxx__x__<_xx_xx_x_x_x_xx_x__x____<____x__x_x_xxx_xx__xxx>>.___xxxx__x____x_x__xxx(validation.Errors);
            }

            var value = validation.Item;
            // If both sides give the same result, the save, hooks and notifications are skipped
            // and the stored value is returned.
            if (entity._x_xx_____x__xxxxxx_x_x.___xx___xx___xx____xx_() != value.___xx___xx___xx____xx_())
            {
                try
                {
                    if (context.__x__xxx__x_x_xx_x_xxxxx != null)
                    {
                        // The pre-hook runs before the assignment, so it sees the old value.
                        context.__x__xxx__x_x_xx_x_xxxxx._xx_x_____x_x__x_x_xxx_(entity, _xxxx_xx__xxx_x_xxx_xxxx.Update);
                    }

                    entity._x_xx_____x__xxxxxx_x_x = value;
                    // The commit flag is forwarded, so passing false leaves committing to the
                    // caller.
                    context.__x_x_______x_xxxx__x_x._x_xxxxx___x___x_xxxxx_(entity, commit, true);

                    if (context.__x__xxx__x_x_xx_x_xxxxx != null)
                    {
                        context.__x__xxx__x_x_xx_x_xxxxx.____xx_xx___x__xxxx__xx_(entity, _xxxx_xx__xxx_x_xxx_xxxx.Update);
                        context.__x__xxx__x_x_xx_x_xxxxx._x___x___xxx_x_x___x_xxx._xx_x_x_x___x___x_x_xx_x(_x____xxxx_x_x____xxxx_x.____xx_________xx_x_x___.__x__x____x_xx__xxxxxx(entity.Id));
                    }

                    context.___x___x_x_x____x_xx__x._x__xxx___xx_x__x____xx(new[] { entity.Id });
                }
                catch (Exception ex)
                {
                    _xx____xx________xxxx__.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx_xxxxxx_xxx___x("\u0093ß\u008B", "¶#\u0096x\u00AD"), new object[] { ex }), 4438);

                    // Without a debugger the exception is logged and swallowed, and the failure
                    // carries a null error list.
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    return _xxx__xxx___xxxxxx__x__<_xx_xx_x_x_x_xx_x__x____<____x__x_x_xxx_xx__xxx>>.___xxxx__x____x_x__xxx(default(List<string>));
                }
            }

            return _xx_xx_x_x_x_xx_x__x____<____x__x_x_xxx_xx__xxx>.__xxx__xxx____xxx___x_xx(entity._x_xx_____x__xxxxxx_x_x);
        }
    }
}
