/*
 * Handles entities that arrive with an empty Guid Id: it passes the entity to a connection method
 * and records a message, whose lookup text is rebuilt by Decrypt.
 */
using System;
using System.Collections.Concurrent;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio.___xxxx____x___x___xx_x_.EntityProcessing.
_x____xxxxx___x____x_xx_;
internal abstract class MissingIdModule<T> : EntityProcessingModule<T> where
    T : ____xx_xxxxx__x__xx_.IBrainEntity, new()
{
    public override void Process(ProcessingContext context, T entity)
    {
        if (((____xx_xxxxx__x__xx_.IIdEntity)entity).Id == Guid.Empty)
        {
            context.Connection._____x__xxx__x____x____x(entity);
            context.Messages.Add(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(MissingIdModule<T>.Decrypt("#\u000F\u0001\u001DÊäåýøÔÄÀÂì\u0084¹¹±\u0097¯\u009F\u009FcgegN@^UU3%*2", "\u0005º»ëàÌ\u000F"), 0, false));
        }
    }
    private static string Decrypt(string text, string key)
    {
        // The seed sums the first four key characters, so the key needs at least four characters.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
