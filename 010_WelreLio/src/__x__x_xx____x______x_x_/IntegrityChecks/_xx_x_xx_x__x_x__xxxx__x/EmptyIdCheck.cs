/*
 * Deletes a checked entity whose Id is the empty Guid and logs a message for it. The delete
 * through the context repository comes before the message, whose text Unscramble builds with a
 * per-character XOR.
 */
using System;

using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio.__x__x_xx____x______x_x_.IntegrityChecks._xx_x_xx_x__x_x__xxxx__x
{
    internal abstract class EmptyIdCheck<T> : EntityCheck<T> where T : _x__xxx__xxxx__x__xxxxxx, new()
    {
        public override void Check(WelreLio.Client.Integrity.Checks.IntegrityCheckContext context, T entity)
        {
            if (((_x__xxx__xxxx__x__xxxxxx)entity).Id == Guid.Empty)
            {
                context.Repository.Delete<T>(entity);
                context.Messages.Add(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "Ö\u0017\u000FM(oHu"), 0, false));
            }
        }
        private static string Unscramble(string text, string key)
        {
            // The key needs at least four characters, and the char sum wraps modulo 65536 when
            // cast back.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
