using System;
using WelreLio.Client.Integrity.Checks;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace WelreLio.____xx_x_xxxxx_xxxxx___._x_x_x_xx_____x_x_xxx_xx.NameRules
{
    internal sealed class NameLengthRule : IntegrityCheck<WelreLio.Core.Model.Link>
    {
        private const int MaxNameLength = 1024;

        private static readonly ILogger Logger =
            __x__x__x_xxx_xxxx_x_x__.GetLogger(Decode(
                "¼\u0087\u0093¿wmzt\u000Fk@DXj\u000F3-\u0001.\0\u0001\u0019äøøìæ\u0088ùÕÈ©ºþ\u009B·\u008B\u0087½\u009BolTvjDe]N$/=?)\u001D?\u0013\në",
                "nËJd.ByÏ\u0082Æà\u0001ë="));

        public override void Check(
            IntegrityCheckContext context,
            WelreLio.Core.Model.Link entity)
        {
            var truncated = false;

            var originalName =
                entity.Name;
            if (!string.IsNullOrWhiteSpace(entity.Name) &&
                entity.Name.Length > 1024)
            {
                Logger.____xxxxx___xx__xx_x__x_(
                    __xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        string.Concat(
                            Decode("èÂÜÒà©¯¸¹Ã\u008F\u0089\u009Bebjf<", "i\u0091«ý\u000Cw"),
                            $"{MaxNameLength}",
                            Decode("A³.mMO", "-'rø\u001AA9"),
                            $"{entity.Id}",
                            Decode("_", "FC")),
                        Array.Empty<object>()),
                    22);

                entity.Name = entity.Name
                    .Remove(MaxNameLength);

                truncated = true;
            }

            if (truncated)
            {
                context
                    .Repository
                    .Save
                    <WelreLio.Core.Model.Link>(entity, true, false);

                context
                    .ChangeTracker
                    .MarkModified(entity.Id);
            }

            if (truncated)
            {
                context
                    .Issues
                    .Add(
                        new IntegrityIssue
                        {
                            Description =
                                Localization.GetText(
                                    Decode("ðÚ¶¨\u0099¹ª\u0080\u008B\u0081\u0093vp>ClLA^_%\u0004&86*\n\u001F\u001CÓïáçèçÏÂÛÍ¯½\u00A0²\u008D\u0087", "{\u0010¨\u0080U^kH?¡`Ç\r"),
                                    0, false),
                            Resolution =
                                Localization.GetText("Name exceeds limit by {0}",
                                    new string[] { (originalName.Length - MaxNameLength).ToString() }),
                            Entity =
                                entity
                        }
                    );
            }
        }

        private static string Decode(string text, string key)
        {
            var seed =
                (char)(key[0] + key[1] + key[2] +
                       key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] =
                    (char)(chars[index] ^
                           (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
