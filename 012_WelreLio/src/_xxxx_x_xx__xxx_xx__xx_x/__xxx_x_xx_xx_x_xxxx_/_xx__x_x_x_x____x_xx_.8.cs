/*
 * Holds part of a searcher: a method that processes an attachment entity with its items, and a
 * background loop that expires tracked ids. The attachment method stops early on a flag or a mode
 * and resolves an access type from the source. It then runs its work between a call taking the
 * entity's Id and a closing call. The loop keeps a first-seen UTC time per id and acts on ids
 * older than a limit.
 */
using System;
using System.Threading.Tasks;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;

namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x.__xxx_x_xx_xx_x_xxxx_
{
    public partial class _xx__x_x_x_x____x_xx_ : ISearcher, IDisposable
    {
        private enum SearchFieldScope
        {
            ____x_xx__xx_xxx_x_xxxxx,
            _x__x___xx___xxx________,
            _x__x__xxx_____x_x__xxx,
            _x_x__xx_x__x_x_,
            ____x____x_x_x_xxx_xx__,
        }

        private async Task _xx__xx___x_x__x_xx__x(AttachmentEntity voucher, IAttachmentSource source, __xxxxx_xxx__x_x_xxx_xxx items)
        {
            if (_xxx__xx_x_xx___xx_x__x)
                return;
            // Skips when the mode is Disabled, or when it is OnRequest and the entity's flag is
            // false; any other mode goes on.
            if (_x_xxx_____xxx_xx_x_x___ == _xx_x_xxx__x___x___x_x__.Disabled || (_x_xxx_____xxx_xx_x_x___ == _xx_x_xxx__x___x___x_x__.OnRequest && !voucher._xxxx__x__x_x_x_xxx___))
                return;
            // A null source, or one not of the cast type, gets access type 1.
            int accessType = (source as ___x______x_xx__x__x__)?.ACType ?? 1;
            _xxx_xx_xx___xxxx___x__x(((_xx_xx__xxx____xxx__x)voucher).Id);
            this.__xx__xx__xx_____x__x___(voucher, items, source?.____xxxx____xx___x_xxx_x ?? "", accessType, __x__x__x_xx_xxx__xx_x);
            _x_x_xxxx__x__xxx_x_xx_x();
        }

        private async Task __xxxx_x_x_x___xx_xxx_()
        {
            while (true)
            {
                foreach (Guid id in _xx_x_xx_xxx_x____xx____)
                {
                    // An id met for the first time gets the current UTC time and is only checked
                    // for expiry on a later pass, at least two minutes on.
                    if (_xxxxx_xxx_x_xxx__x_x.TryGetValue(id, out DateTime firstSeen))
                    {
                        if (DateTime.UtcNow - firstSeen > _xxx__xxx_xxxx_xx___xxxx)
                        {
                            ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
                                _xx_xx__x_____x___xxx_x("¦\u0080Ö\u0094khvb\u0001X]YZ6.!*@\u000E\0U", "\u001EaôtOþJ\u001Cú\t4")
                                + $"{_xxx__xxx_xxxx_xx___xxxx}"
                                + _xx_xx__x_____x___xxx_x("ì¾³\u008F\u009D\u009B\u0093\u008E+,^{SCFXZd) 8\t\tN", "Ícì®\u008Eó")
                                + $"{id}"
                                + _xx_xx__x_____x___xxx_x("Q\u0019\u000C¦þàîÁÂ\u009E", "êû£æ\u0089#ß"),
                                Array.Empty<object>()), 2150);
                            await __x__x_xxx__x__x_x_x_x_x(id);
                            _xx_xx__xx__xxxx_x_xxxx._xx_x____xx___x_xx_xxxx_(id);
                        }
                    } else
                        _xxxxx_xxx_x_xxx__x_x.TryAdd(id, DateTime.UtcNow);
                }
                _xx_xx__xxxx_________xxx();
                // Waits 120000 ms, two minutes, between passes; the loop never exits.
                await Task.Delay(120000);
            }
        }
    }
}
