namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.RestoreHandlers
{
    internal abstract class MissingEntityRestoreHandler<T> : WelreLio.Client.Database.Repair.EntityFixer<T> where T : WelreLio.Core.Model.SyncEntityBase
    {
        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Logger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(MissingEntityRestoreHandler<T>.Decode("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕ@ec}1bL@Z\u000B'$29\u0017\u0005\u0007\u0003¯Üîåö×\u0085û×¶¦¢¼¸·\u0085\u009C\u009Assa{ygKEYv(91<\u0010\0\u0004\u000E*äÿø", "È'H\u008B*íêX7áy%\u008C"));

        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        protected abstract string GetDisplayName(WelreLio.Client.Database.Repair.RepairContext context, T entity);

        public override void Fix(WelreLio.Client.Database.Repair.RepairContext context, T entity)
        {
            if (context.Repository.IsDeleted<T>(entity.Id))
            {
                return;
            }
            WelreLio.Core.Model.Tombstone deletion = context.Repository.Find<WelreLio.Core.Model.Tombstone>(entity.Id);
            if ((object)deletion == null)
            {
                return;
            }
            MissingEntityRestoreHandler<T>.Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(typeof(T).Name + MissingEntityRestoreHandler<T>.Decode("\"", "¢ã%Vã.Ò.\u0003Z") + string.Format("{0}", entity.Id) + MissingEntityRestoreHandler<T>.Decode("", "\\Ãú\u0014hññ'câ-Ó")));
            entity.SyncUpdateDateTime = global::System.DateTime.UtcNow;
            context.Repository.Save(entity);
            context.Repository.Delete(deletion);
            global::System.Collections.Generic.List<WelreLio.Client.Database.Repair.RepairLogEntry> issues = context.RepairLog;
            WelreLio.Client.Database.Repair.RepairLogEntry issue = new WelreLio.Client.Database.Repair.RepairLogEntry();
            issue.LogId = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(MissingEntityRestoreHandler<T>.Decode("", "\u0098\u000B:ùíB\u0005çâ2¬³<"), new string[]
            {
                typeof(T).Name,
                GetDisplayName(context, entity)
            });
            issue.Message = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(MissingEntityRestoreHandler<T>.Decode("KwiEb\\M% <<(\u001AD8\u0016\tçáýÿöÆÝÕÍ±£½¿\u00AD\u0087\u0081\u0091¹`\u007FphHX[_R*", "o³Ö\u0015X&4z\u008FÚ"), new string[]
            {
                typeof(T).Name
            });
            issue.Attachment = entity;
            issues.Add(issue);
        }

        protected MissingEntityRestoreHandler()
        {
        }
    }
}
