using System;
using WelreLio.Client.Integrity.Checks;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x.CacheActions;

internal abstract class RefreshCacheAction<T> : CacheAction<T>
where T : WelreLio.Core.Model.SyncEntityBase, new() {
    public override void Execute(IntegrityCheckContext context, T entity) {
        if (entity.Id == Guid.Empty)
        {
            context.Repository.Insert<T>(entity);
            context.Messages.Add(Localization.GetText(Decode("", "O\u009E`Ú\u0089%"), 0, false));
        }
    }

    private static string Decode(string text, string key) {
        char seed = (char) (key [0] + key [1] + key [2] + key [3]);
        char [] chars = text.ToCharArray ();
        for (int i = 0; i < chars.Length; i++) {
            chars [i] = (char) (chars [i] ^ ((seed + i * 7) % 255));
        }
        return new string (chars);
    }
}
