/*
 * Lists the thoughts that a request's links point to, and changes one property of a stored block:
 * its name, color, thickness or relation. The listing method opens its own connection, collects
 * the ThoughtIdB of each matching link in order of modification, loads those thoughts and keeps
 * only the ids that loaded. The four edit methods all work on the context passed in and follow the
 * same order. They check a context flag and fetch the block. They register the block's id and an
 * Update entry with the context, then change the property and save. They write a synchronization
 * entry that holds the old and new values as strings, and end with a second Update call. In every
 * method, an exception is logged and turned into a failure result, unless a debugger is attached,
 * in which case it is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._x_____xx_x___x_x_xx_;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_x__x___x___x_x______;
using WelreLio.___x_xxxxx___x_x_xxxxx_x;
using WelreLio._____xxxxxx__x__x_;
using WelreLio._x_xxxxxxxxxx__x_x_xxx;
namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public partial class __xx_x___x_x___xx_x__xx
    {
        /// <summary>
        /// Result order follows the oldest change per thought. For example, links to t2 at 10:00,
        /// t1 at 11:00 and t2 again at 12:00 sort to t2, t1, t2, and Distinct keeps the first
        /// occurrence, giving [t2, t1]. If t1 then fails to load, the intersection leaves [t2].
        /// </summary>
        public _x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<List<Guid>> _x_xxxxxxx______x_xxxx(______x_x___xx______xx request)
        {
            // When the request flag is false, the method returns the shared failure result at
            // once, before any connection is opened.
            if (!request.___xxx__xxx_xxxx_x__x__x) return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<List<Guid>>>.___xx_x_xxxx_x__x_x__x__();
            // The using block disposes the connection on both return paths, including the early
            // failure return inside it.
            using (var connection = ____xxx___x___xx_xx__._x__xxx_xxxxx__xxxxx__x(request))
            {
                // Get the linked thoughts, oldest change first.
                var thoughtIds = connection.__xxxx___x__x__xxxxxx(_xxx__x_xx____x__x___xxx._xxx_x___xxxxxxxxx__xx(request._x_xxx___x_xxx_x_xx_x_x))
                    .AsEnumerable()
                    .OrderBy(link => link.ModificationDateTime)
                    .Select(link => link.ThoughtIdB)
                    .Distinct()
                    .ToList();

                // Load these thoughts.
                var brain = _x_xx___x______xx___x___(request, new HashSet<Guid>(thoughtIds), true);
                // If the loaded set fails this check, no partial list is returned. The method logs
                // the problem and returns a failure result instead.
                if (!brain._x___xxx_x_x__x_x_x__x_())
                {
                    // Log.
                    ____x__x_xxxxxxxxx_xx_xx._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____("", "\u0094ç\u008BÔ¸¹cå")), 6586);

                    // The connection is still disposed after this return, because the return sits
                    // inside the using block.
                    return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<List<Guid>>>._xxx_______x____x_x_xxxx(__x_x___x_______x____("ËõòÎÌÔ\u0097Êªì¿µ\u0080\u008CÏ\u0082\u0095jytrU[", "g½¤ÃB\u000C£\u0004"));
                }

                // Keep only the thoughts that were loaded.
                thoughtIds = thoughtIds.Intersect(brain.Thoughts.Select(thought => thought.Id)).ToList();

                // Return result.
                return _x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<List<Guid>>._x_xx_x__x___xxx__xx___(thoughtIds);
            }

        } // _x_xxxxxxx______x_xxxx()

        /// <summary>
        /// Renames one block. The incoming name is decoded by ImportHelpers before it is stored, so
        /// the saved name and the new value in the synchronization entry are both in decoded form.
        /// The method returns a success result that wraps the saved block.
        /// </summary>
        public _x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x __x_xx_x__x_x_xxx__xx__(__x_xx___x____xxx_x_x context, Guid blockId, string name)
        {
            // When the context flag is false, nothing is fetched or changed, and the shared
            // failure result is returned without entering the try block.
            if (!context._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____) return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x>.___xx_x_xxxx_x__x_x__x__();

            // Every step below, from the fetch to the final synchronization call, sits in one try
            // block. An error at any step skips the remaining steps and reaches the catch.
            try
            {
                // Get block.
                var block = context._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(blockId);

                // Decode.
                name = ImportHelpers._xxx______xxxx_x______(name);

                // Update block.
                context._xx__x___x__x___x_x___x(__x_x___x_______x____("\t\r\u000E\u001EV,ãùØòÌÂþÖÓ\u00A0", "{\u009CÛhÚ|\u0010y.YêÔ"));
                // These context calls run while the block still holds its old name. Each call gets
                // the block id or the block itself, and the Update kind is paired with the
                // identical call made after the save.
                context._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._xxx_x__xx_xxx___x_x_xx_(
                    new ___x_xx__xx__xxxx__x_._xx___xx_xx__xxx__x_xxx_(block.Id));
                context.__xx__xxx_____xxxxx_._______x___xx_____x__xx(blockId);
                context._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(block,
                    __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Update);

                // Rename.
                var oldValue = block.Name;
                // The old name is read before this assignment. The new value for the
                // synchronization entry is read back from block.Name after the save, so the entry
                // pairs the before and after text.
                block.Name = name;

                // Save.
                context._xxxxxx___x___x___x___.__x____x__xxxxx_x______<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(block, true, false);

                // Write to synchronization table.
                __xxx_x_x__xx__x_x_xx_(context, (__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____)block, __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedName, oldValue, block.Name);

                // Update synchronization table.
                context._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(block, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Update);

                // Return result.
                return (_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x._x_xxxxxx____x_x_xxxxx__(block));
            }
            catch (Exception ex)
            {
                // Log exception.
                ____x__x_xxxxxxxxx_xx_xx._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____("p\"d", "\"Ö#î¨\u0014J¼}â"), ex), 6622);

                // Break into debugger.
                if (Debugger.IsAttached) throw;

                // Return result. 
                return (_x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x>._xxx_______x____x_x_xxxx(ex.Message));
            }
        } // __x_xx_x__x_x_xxx__xx__()

        /// <summary>
        /// Changes a block's color to the nullable value given, null included. The old and new
        /// colors are both turned into strings through the same helper, so the synchronization
        /// entry compares values in one format.
        /// </summary>
        public _x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x __x___x_xxxxxx_xx___xxxx(__x_xx___x____xxx_x_x context, Guid blockId, _x_____xx_x___x_x_xx_._____x____xx_xxxxxxxxx_? color)
        {
            // A false context flag returns the shared failure result before the block is fetched.
            if (!context._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____) return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x>.___xx_x_xxxx_x__x_x__x__();

            // An exception anywhere below is logged. It is then rethrown only when a debugger is
            // attached; otherwise the caller gets a failure result that carries the exception
            // message.
            try
            {
                // Get block.
                var block = context._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(blockId);

                // Update block.
                context._xx__x___x__x___x_x___x(__x_x___x_______x____("æÔ¥§á\u0085¸\u0090§\u009B\u0097jK`zrV", ""));
                // Registration happens before the color is assigned, in the same order as the
                // rename method: block id, the block id call on the context, then the Update
                // entry.
                context._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._xxx_x__xx_xxx___x_x_xx_(
                    new WelreLio._xxxxx_xxxx__x_xx____x.___x_xx__xx__xxxx__x_._xx___xx_xx__xxx__x_xxx_(block.Id));
                context.__xx__xxx_____xxxxx_._______x___xx_____x__xx(blockId);
                context._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(
                    block,
                    __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Update);

                // Change color.
                var oldValue = __xx_x_x___x_x_xx___x__(block.__x_______x_x__x__xxxxx);
                // The old value was captured on the line above, before this assignment. Swapping
                // the two lines would record the new color as both the old and the new value.
                block.__x_______x_x__x__xxxxx = color;

                // Save.
                context._xxxxxx___x___x___x___.__x____x__xxxxx_x______<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(block, true, false);

                // Write to synchronization table.
                __xxx_x_x__xx__x_x_xx_(context, (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____)block, __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedColor, oldValue, __xx_x_x___x_x_xx___x__(block.__x_______x_x__x__xxxxx));

                // Update synchronization table.
                context._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(block, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Update);

                // Return result.
                return (_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x._x_xxxxxx____x_x_xxxxx__(block));
            }
            catch (Exception ex)
            {
                // Log exception.
                ____x__x_xxxxxxxxx_xx_xx._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____("\u001C^\u0008", "MÀa÷sp\u000B°^\u008CÊØÅ±}K\u001Eø"), ex), 6657);

                // Break into debugger.
                if (Debugger.IsAttached) throw;

                // Return result. 
                return (_x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x>._xxx_______x____x_x_xxxx(ex.Message));
            }
        } // __x___x_xxxxxx_xx___xxxx()

        /// <summary>
        /// Sets a block's thickness to the int given, which is stored as is. Both values go into
        /// the synchronization entry through ToString; for example, a change from 3 to 5 is
        /// recorded as "3" and "5".
        /// </summary>
        public _x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x ___x___x____x_x_x_(__x_xx___x____xxx_x_x context, Guid blockId, int thickness)
        {
            // If the context flag is false, the block is left untouched and the shared failure
            // result is returned.
            if (!context._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____) return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x>.___xx_x_xxxx_x__x_x__x__();

            // On failure, the log call and the debugger check run before the failure result is
            // built from ex.Message.
            try
            {
                // Get block.
                var block = context._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(blockId);

                // Update block.
                context._xx__x___x__x___x_x___x(__x_x___x_______x____("î¬\u00AD¿ù\u008D\u0080\u0098¿\u0093lbD\u007FwFG]_2;", "SD\u000B\u0019·\u008EO±Ñ\u0004JûD"));
                // As in the other edit methods, these registrations must come before the property
                // change and the save.
                context._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._xxx_x__xx_xxx___x_x_xx_(
                    new WelreLio._xxxxx_xxxx__x_xx____x.___x_xx__xx__xxxx__x_._xx___xx_xx__xxx__x_xxx_(block.Id));
                // The block id is passed to the context here, before the Update entry for the
                // block itself is registered.
                context.__xx__xxx_____xxxxx_._______x___xx_____x__xx(blockId);
                // This Update entry is made before the change; the matching call at the end is
                // made after the save.
                context._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(
                    block,
                    __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Update);

                // Change thickness.
                var oldValue = block.Thickness.ToString();
                // oldValue was taken as a string before this line, so the synchronization entry
                // keeps the previous thickness.
                block.Thickness = thickness;

                // Save.
                context._xxxxxx___x___x___x___.__x____x__xxxxx_x______<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(block, true, false);

                // Write to synchronization table.
                __xxx_x_x__xx__x_x_xx_(context, (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____)block, __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedThickness, oldValue, block.Thickness.ToString());

                // Update synchronization table.
                context._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(block, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Update);

                // Return result.
                return (_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x._x_xxxxxx____x_x_xxxxx__(block));
            }
            catch (Exception ex)
            {
                // Log exception.
                ____x__x_xxxxxxxxx_xx_xx._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____(">|.", "Áó\u0005\u008A¾Úie"), ex), 6692);

                // Break into debugger.
                if (Debugger.IsAttached) throw;

                // Return result. 
                return (_x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x>._xxx_______x____x_x_xxxx(ex.Message));
            }
        } // ___x___x____x_x_x_()

        /// <summary>
        /// Changes the relation of a block and, unlike the other edit methods, also registers both
        /// thoughts at its ends, ThoughtIdA and ThoughtIdB. The old and new relations are recorded
        /// as ToString text.
        /// </summary>
        private _x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x ____x__xxx__x__xxxx___xx(__x_xx___x____xxx_x_x context, Guid blockId, __x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_ relation)
        {
            // A false context flag returns the shared failure result, and none of the
            // registrations below take place.
            if (!context._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____) return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x>.___xx_x_xxxx_x__x_x__x__();

            // All work, including the registration of both endpoint thoughts, happens inside the
            // try block. A failure at any step is logged and returned as a failure result.
            try
            {
                // Get block.
                var block = context._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(blockId);

                // Update block.
                context._xx__x___x__x___x_x___x(__x_x___x_______x____("", "\u008B'kY1p\u0092<"));
                // First the block itself is registered by its id.
                context._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._xxx_x__xx_xxx___x_x_xx_(
                    new WelreLio._xxxxx_xxxx__x_xx____x.___x_xx__xx__xxxx__x_._xx___xx_xx__xxx__x_xxx_(block.Id));
                // Next an entry is added for the thought at the A end of the block.
                context._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._x_xxxx_______xxxxxx_xx_(
                    ___x_xx__xx__xxxx__x_._x____xxxxx_x_xx___x___x._xx_xx_xx_____xx______x(block.ThoughtIdA));
                // The same is done for the thought at the B end, so both ends are registered
                // before the change.
                context._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._x_xxxx_______xxxxxx_xx_(
                    ___x_xx__xx__xxxx__x_._x____xxxxx_x_xx___x___x._xx_xx_xx_____xx______x(block.ThoughtIdB));
                // The block id is passed to the context in the same way as in the other edit
                // methods.
                context.__xx__xxx_____xxxxx_._______x___xx_____x__xx(blockId);
                // Both endpoint ids are passed together in one array. Unlike the rename, color and
                // thickness methods, this one passes more than the block id.
                context.__xx__xxx_____xxxxx_._x____xx___xx____xxx__xx(
                    new Guid[] { block.ThoughtIdA, block.ThoughtIdB });
                // The Update entry is registered before the relation changes, matching the closing
                // call after the save.
                context._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(
                    block,
                    __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Update);

                // Change relation.
                var oldValue = block.Relation.ToString();
                // The old relation text was taken on the line above. The new text is read from
                // block.Relation again when the synchronization entry is written.
                block.Relation = relation;

                // Save.
                context._xxxxxx___x___x___x___.__x____x__xxxxx_x______<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(block, true, false);

                // Write to synchronization table.
                __xxx_x_x__xx__x_x_xx_(context, (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____)block, __x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedRelation, oldValue, block.Relation.ToString());

                // Update synchronization table.
                context._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x>(block, __x__xx__x_xxxxxx_xx__x._x_x__xx__x_xx_xx_____xx.Update);

                // Return result.
                return (_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x._x_xxxxxx____x_x_xxxxx__(block));
            }
            catch (Exception ex)
            {
                // Log exception.
                ____x__x_xxxxxxxxx_xx_xx._xx___x__x_x__x___x_x__(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____("\u009B×\u0093", "ù8\u0006¨²7"), ex), 6730);

                // Break into debugger.
                if (Debugger.IsAttached) throw;

                // Return result. 
                return (_x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x>._xxx_______x____x_x_xxxx(ex.Message));
            }
        } // ____x__xxx__x__xxxx___xx()

    } // public partial class __xx_x___x_x___xx_x__xx

} // namespace WelreLio._xxxxx_xxxx__x_xx____x
