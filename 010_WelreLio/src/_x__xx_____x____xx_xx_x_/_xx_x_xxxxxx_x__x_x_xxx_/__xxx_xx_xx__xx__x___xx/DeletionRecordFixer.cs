namespace WelreLio._x__xx_____x____xx_xx_x_._xx_x_xxxxxx_x__x_x_xxx_.__xxx_xx_xx__xx__x___xx;
using System;
using WelreLio.Client.Database.Repair;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
internal abstract class DeletionRecordFixer<T> : EntityFixer<T>
    where T : WelreLio.Core.Model.SyncEntityBase
{
    private static readonly ILogger Logger = _xxxx__x____x____xxx_x_.GetLogger(Unscramble("¦\u0091dJ}wtJ\u0005qV2\"`\u0011=\u0017\u000B8\u0016\u000BãêæòÖÐ\u009Eãß¶§\u00A0ô¨\u0086\u0099\u0097\u0091lhGuLJ\\BR*.\u00168\u0014\u0006'\u001B\u0008æíãñëßùÕÈ©", ""));
    protected abstract string GetDisplayName(RepairContext context, T item);
    public override void Fix(RepairContext context, T item)
    {
        if (context.Repository.IsDeleted<T>(((WelreLio.Core.Model.SyncEntityBase)(object)item).Id))
        {
            return;
        }
        WelreLio.Core.Model.Tombstone deletion = context.Repository.Find<WelreLio.Core.Model.Tombstone>(((WelreLio.Core.Model.SyncEntityBase)(object)item).Id);
        if (deletion == null)
        {
            return;
        }
        Logger.___x__xx___xxxxxxx_x____(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(typeof(T).Name + Unscramble("±", "ÕØvl\tÙè±½!;¨") + $"{((WelreLio.Core.Model.SyncEntityBase)(object)item).Id}" + Unscramble("É\u0098\u0096\u008D&l4OMDRDJ*\"6", "")), 31);
        ((WelreLio.Core.Model.SyncEntityBase)item).SyncUpdateDateTime = new DateTime?(DateTime.UtcNow);
        context.Repository.Save<T>(item, false, false);
        context.Repository.Delete<WelreLio.Core.Model.Tombstone>(deletion);
        context.RepairLog.Add(new RepairLogEntry
        {
            LogId = Localizer.GetText(Unscramble("", "åÁ1ÖG"), new string[]{
        typeof(T).Name,
        GetDisplayName(context, item)
    }),
            Message = Localizer.GetText(Unscramble("ÏóíÁîÀÁÙ¤¸¸¬¦È¤\u009A\u008Dbfx|KI@VH6&>2\u0012\n\u0002\u0014>äûìäôÔßÛÖ®", "\u001B}ú÷\tKàÊ]ø\u0093"), new string[]{
        typeof(T).Name
    }),
            Attachment = (WelreLio.Core.Model.SyncEntityBase)item
        });
    }
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
