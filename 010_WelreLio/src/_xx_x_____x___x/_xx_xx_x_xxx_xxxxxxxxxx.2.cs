/*
 * Builds attachment operations for three cases: attachments taken from a brain source, a set of
 * attachments into the current selection or an empty destination, and a single attachment. Each
 * method chooses a key list, a destination factory, a kind and a source path, packs them with the
 * shared members _xx_xxx_xxxx__xx_xx__x and ___xx___x____x___xx__x__ into one
 * _xx__xx___xx_x_xx__x_x_ object, and passes that to _x___x____x_xx_xx_xx__x, whose result is
 * returned.
 */
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx;
using WelreLio._xx_x_____x___x._xxxxxxxxx_____x__x__xxx;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xx_xx_x_xxx_xxxxxxxxxx
    {
        public ___xx__x_xx___x__x_xx___ CreateBrainAttachmentOperation(
            string sourcePath,
            ___xxxxx__xx_x_x_x__x_xx source,
            Dictionary<string, _x__x__x__x____x__xx__> attachments,
            ___xx_x___xxxx__x_x_x_xx context,
            bool overwrite,
            params string[] attachmentKeys)
        {
            // When the _xx_x___xxxxx_x_xxxx___x flag is off and the lookup for this source's two
            // identifiers yields any item, the method refuses: it shows a message and returns
            // without building an operation.
            if (!_xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_._xx_x___xxxxx_x_xxxx___x &&
                _x_xxxxx_xx_x_xx__xx_xx_(source.__xxxx_______x_xx_xxx__, source._xx_xx__x___xx_x__xx____, false, false).Item.Count() > 0)
            {
                ___xx___x____x___xx__x__.ShowMessage(
                    WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("", ""), 0, false),
                    WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("\u0091¬\u0080\u0089¶\u009Ek}yxp\u000BaFV5!?:8%\u001F\u0006\u0018ãïãðò×ÙøÖï´¢", ""), 0, false));

                // The returned result carries a single text and no operation.
                return ServiceResult<___xx__x_xx___x__x_xx___>.__xxxx_xx_xxxxx_xx_x__(new[] { ___xxx_xxx____xxxxx____("ÈüðÆ\u008AÐÌË§®¼¶\u0087\u0087\u0084\u0084Þg\u007Fq;F@CV\\))7", "") });
            }

            var filteredKeys = new List<string>();
            foreach (var key in attachmentKeys)
            {
                // A key is kept if it cannot be parsed, or if its brain id, user hash or signature
                // differs from this source and the current user. Only keys that match all three
                // are left out, so an empty result is still passed on.
                if (!__xx_x__xx__x_xx__xx____.__xxxxxx__x__xx___xx__(key,
                    out var hash, out var signature, out var brainId,
                    out var remainder) || source.__xxxx_______x_xx_xxx__ !=
                    brainId || __xx_x__xx__x_xx__xx____.__xx_x_xx___xxx_x__xxxx(
                        _xx_x_xx___xx____xxxxx.UserId) != hash ||
                        __xx_x__xx__x_xx__xx____._xx_x_x__x_x_____xx_x_xx(
                        _xx_x_xx___xx____xxxxx.UserId, ___x__x_xxxx__x__xxx__x_) !=
                        signature)
                {
                    filteredKeys.Add(key);
                }
            }

            // A null sourcePath selects the _x__xxx__xxx_____x_x_x kind, and any other path
            // selects ___xxx_xx____x__x_xxx__x__.
            var kind = sourcePath == null ?
                __x__xxx___xx_xxxx_x_xxx._x__xxx__xxx_____x_x_x :
                __x__xxx___xx_xxxx_x_xxx.___xxx_xx____x__x_xxx__x__;

            // The destination is passed as a factory, so its object is built only when the lambda
            // is invoked, not here.
            return _x___x____x_xx_xx_xx__x(new _xxxxxxxxx_____x__x__xxx._xx__xx___xx_x_xx__x_x_(filteredKeys,
                attachments, context, _xx_xxx_xxxx__xx_xx__x, ___xx___x____x___xx__x__,
                () => new _xxxxxxxxx_____x__x__xxx._x_______x_x__x_x___xxx(source.__xxxx_______x_xx_xxx__, source._xx_xx__x___xx_x__xx____),
                kind, sourcePath, overwrite));
        }

        public ___xx__x_xx___x__x_xx___ CreateAttachmentOperation(Dictionary<string, _x__x__x__x____x__xx__> attachments,
            ___xx_x___xxxx__x_x_x_xx context,
            bool useEmptyDestination,
            bool overwrite,
            params string[] attachmentKeys)
        {
            // With useEmptyDestination set, Guid.Empty is used and Selection is not read.
            // Otherwise the Id of the selected item is taken, or the Selection fallback when that
            // item is null. The hard cast throws if the item is not null and of another type.
            var destinationId =
                useEmptyDestination ? Guid.Empty : ((_x_x___xxxx__xxx__xx__x)Selection._xx__xxxx_x_____x__x)?.Id ??
                Selection.___x_xxx_xxx_x_____x__x_;

            // Keys go through unfiltered, with a fixed kind and no source path.
            return _x___x____x_xx_xx_xx__x(new _xxxxxxxxx_____x__x__xxx._xx__xx___xx_x_xx__x_x_(attachmentKeys, attachments,
                context, _xx_xxx_xxxx__xx_xx__x, ___xx___x____x___xx__x__,
                () => new _xxxxxxxxx_____x__x__xxx.__xx_x_xxxx__x_x_x___x__(destinationId),
                __x__xxx___xx_xxxx_x_xxx._xx__x__xx_x__x_x,
                null, overwrite));
        }

        public ___xx__x_xx___x__x_xx___ CreateSingleAttachmentOperation(_x__x__x__x____x__xx__ attachment,
            ___xx_x___xxxx__x_x_x_xx context,
            string sourcePath,
            string attachmentKey,
            bool overwrite, Guid? destinationId = null)
        {
            // An explicit destinationId wins, even Guid.Empty. Only a null one falls back to the
            // same selection lookup as in CreateAttachmentOperation.
            var resolvedDestinationId =
                destinationId ?? ((_x_x___xxxx__xxx__xx__x)Selection._xx__xxxx_x_____x__x)?.Id ??
                Selection.___x_xxx_xxx_x_____x__x_;

            // The single key is wrapped in a one-item array, and its dictionary is built by
            // __x__xx_xxxxxx_xx___x. The kind is ___xxx_xx____x__x_xxx__x__ whether sourcePath is
            // null or not.
            return _x___x____x_xx_xx_xx__x(new _xxxxxxxxx_____x__x__xxx._xx__xx___xx_x_xx__x_x_(new[] { attachmentKey },
                __x__xx_xxxxxx_xx___x(attachment, new[] { attachmentKey }), context, _xx_xxx_xxxx__xx_xx__x,
                ___xx___x____x___xx__x__, () => new _xxxxxxxxx_____x__x__xxx.__xx_x_xxxx__x_x_x___x__(resolvedDestinationId),
                __x__xxx___xx_xxxx_x_xxx.___xxx_xx____x__x_xxx__x__,
                sourcePath, overwrite));
        }
    }
}
