/*
 * Exports a brain, or only its selected items, as one text file written to targetPath, so
 * targetPath names a file here and not a folder. Items are fetched from the brain, an exporter is
 * built from the brain and those items and then prepared, and its string output is written as
 * UTF-8. Progress moves through 20, 50 and 80 with a report after each step. Cancellation is
 * checked twice before anything is written, and exceptions are logged and returned as a failed
 * result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x
{
    public class _x_x__xx___x_x__x__xx_x_ : IBrainDataExporter
    {
        private static readonly ILogger Log = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("%\u0093\u000EÔ§\u009C-'1\u0004\u0011jU[\u0004\u0015rY\u0004\u001Cvi\u007F", "\"\u008E\u000BÑ¤\u0099*$."));

        public string ____x_xxx_x__x_x__x__xx
        {
            get
            {
                return Decode("lHGQ786(O<\n\u000E\tËþæõÉÉË", "h²k¢³\u000CÙj%\u0082#WP\u0080\u009A");
            }
        }

        public bool _xx__x__x_xxxxxx__x_xxxx
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 * i) % 255, where the seed is the sum of the
        /// key's first four characters. For example, a seed of 200 gives masks of 200, 207 and 214
        /// for indexes 0 to 2. Keys shorter than four characters make the indexing throw.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public bool ___xx_x__x_x_x_xxxx_xx
        {
            get
            {
                return false;
            }
        }

        public string __xx_x__x_xx_x____x__
        {
            get
            {
                return Decode("ÅÀË", "IÑ\"tJ|7uO");
            }
        }

        public ExportResult _xxxx__x____xx_xxxx_x___(WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx brain, Guid brainId, string targetPath, bool selectedOnly, System.Threading.CancellationToken cancellationToken, __x__xxx_____xxxx_x__xx progress)
        {
            try
            {
                List<Guid> selectedIds;
                // Null is passed instead of a list when selectedOnly is off or nothing is
                // selected, and a copy is taken when there is a selection.
                if (selectedOnly && brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.Count != 0)
                {
                    selectedIds = new List<Guid>(brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__);
                }
                else
                {
                    selectedIds = null;
                }
                progress.__xx__x__xxxx_x_xx_x__ = _x_xx_x___xx_xx___x_x__._none;
                progress._x_x__xx_x___x___x_x_x = 20;
                progress._xxxx__xxxxx__xx___x___x = _x_xx_x___xx_xx___x_x__._still;
                progress._xx_xxxx_xx_x____x___xx_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u00040?9/\u0010/\u001B\u0018ìèé»ÌÑÏÁÙÍ¯£³", "\u0015!Ó7\u0007\\"), 0, false);
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_x____x_x__x____x___x_ items = brain._xx___x_x___x_xxx__x____(selectedIds, false).Item;
                // This value is set after the items are fetched, so 50 marks the point after that
                // call returns, not the start of it.
                progress._x_x__xx_x___x___x_x_x = 50;
                progress._xx_xxxx_xx_x____x___xx_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("1\u0003òæâãÚÌÍßÕ¦æ\u008C·±\u0087\u009E\u009E\u0098uaaqUMN@X2$&,", "SbfX¾¾@\u0003+\u000CA"), 0, false);
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);
                // Both cancellation checks come before the single write, so a cancelled export
                // never creates or changes the target file and needs no cleanup.
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.____x__x__x___x__x___xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0015/.\n\u001E\u0007>èéãùú\u008AèÓ×£¢¢¹¹\u0087", "n&*\u0091\u0089"), 0, false));
                }
                WelreLio._x_____x_xxxxxx__xx___x._x__x__xxx_xxx_x_x____x exporter = new WelreLio._x_____x_xxxxxx__xx___x._x__x__xxx_xxx_x_x____x(brain, items);
                // The preparation step must run before the string is requested below, because the
                // output is produced from the prepared exporter.
                exporter.__xxx__xxx_x_x__x_xxxxx_();
                progress._x_x__xx_x___x___x_x_x = 80;
                progress._xx_xxxx_xx_x____x___xx_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("FrawmRi]Z.&7y\r\u0004\u001A\u001A\u0014æ", ""), 0, false);
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.____x__x__x___x__x___xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u0084¾NÝ\u009D"), 0, false));
                }
                // The exporter is asked for the whole output as one string, which is then written
                // in a single call. WriteAllText overwrites an existing file, and it throws if the
                // target is read-only or its folder is missing; that error ends in the catch
                // below.
                File.WriteAllText(targetPath, exporter.___xx_x_x_x_x__x__x__xx_(true), new UTF8Encoding());
                return ExportResult.__xx_xx___xxx_x___xxxxx_(null);
            }
            catch (System.Exception ex)
            {
                // The full exception text is logged under code 91, while the caller's message gets
                // only a separator and ex.Message.
                Log._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("\u001A\u0014\u001F\u001B\t¢íåå÷ËË\u0093ß¹¸\u00A0¤©ÞË", "\u0089cÐ¡Kd»Â³\u0095") + string.Format("{0}", ex)), 91);
                return ExportResult.____x__x__x___x__x___xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("`TCU3<\u000B?<\u0008\u0004\u0015WÅõüúîçßÃÑÑ¡\u0088¬«\u008D\u009B\u0084", "I\\\u0013l\tm÷\u0094¥"), 0, false) + Decode("\u0010", "") + ex.Message);
            }
        }
    }
}
