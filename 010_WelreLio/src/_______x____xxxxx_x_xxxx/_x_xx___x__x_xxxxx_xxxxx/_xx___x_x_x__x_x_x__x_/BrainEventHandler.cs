using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;

namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx._xx___x_x_x__x_x_x__x_;

internal abstract class BrainEventHandler<T> : EntityCheck<T>
    where T : WelreLio.Core.Model.SyncEntityBase, new()
{
    public override void _x____xxxx__xxxxxxx_____(WelreLio.Client.Integrity.Checks.IntegrityCheckContext context, T entity)
    {
        if (((WelreLio.Core.Model.SyncEntityBase)(object)entity).Id == Guid.Empty)
        {
            context.Repository.Delete<T>(entity);

            context.Messages.Add(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("!\r\u0007\u001BÈæûóúÖÂÆÀî\u008A§»³\u0091©\u009D\u009Dai{eLFXWWM+(0", "\u0084b\u0080ý"), 0, false));
        }
    }

    private static string DecodeString(string encoded, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = encoded.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }

    protected BrainEventHandler()
    {
    }
}
