/*
 * Runs synchronously despite being async: after the early exits, it passes the item's id to one
 * helper, then the item with brain and attachment data to another, then calls a third.
 */
using System;
using System.Threading.Tasks;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;

namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x.__xxx_x_xx_xx_x_xxxx_;

public partial class _xx__x_x_x_x____x_xx_ : ISearcher, IDisposable
{
    public async Task UpdateItemIndexAsync(__xxxxx_xxx__x_x_xxx_xxx? brain, IAttachmentSource? attachmentSource, ___xxx___xx_x_x____x_x_ item)
    {
        if (_xxx__xx_x_xx___xx_x__x)
            return;

        // Also returns when brain, or any link in the chain down to its value, is null.
        if (!___xxxx__x____x__x_xx___ || brain?.__x____x__xx_x_xx_xx__x?._xxxxxx__x__x_xxx___x_xx == null)
            return;

        // Zero when attachmentSource is null or is another type.
        int acType = (attachmentSource as ___x______x_xx__x__x__)?.ACType ?? 0;

        _xxx_xx_xx___xxxx___x__x(((_xx_xx__xxx____xxx__x)item).Id);
        __xx__x_xxxx____x___x_xx(item, brain.__x____x__xx_x_xx_xx__x._xxxxxx__x__x_xxx___x_xx, attachmentSource?.____xxxx____xx___x_xxx_x, acType);
        _x_x_xxxx__x__xxx_x_xx_x();
    }
}
