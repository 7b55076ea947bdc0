/*
 * Clears an item's source reference when the brain or thought it points to can no longer be found.
 * The lookup type follows the item's SourceType. Any source type other than Brain or Thought is
 * treated as missing. For a missing source, the method logs the item and source ids, sets SourceId
 * to null and saves the item through the context. It then passes the item id to another context
 * member and adds a text message to a context collection.
 */
using System;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xx_xx_x__xx______x____x._x____xxxxxx____xxx___._x_xx___x_xxxx_xxx___xxx;

namespace WelreLio._xx_xx_x__xx______x____x._x____xxxxxx____xxx___._x_xx___x_xxxx_xxx___xxx
{
    internal sealed class _xxxxxx_xxx_xx__x_xx_x_ : __xx______x___x__x__x_<_x__xx_x_x__xx_xxxx>
    {
        public override void _xx____x_xxxx_xxxxx__x_(_xx__x__x_____xxx___x___ context, _x__xx_x_x__xx_xxxx item)
        {
            Guid? sourceId = item.SourceId;
            // Items without a source id have nothing to check and are left unchanged.
            if (sourceId != null)
            {
                bool flag;
                if (item.SourceType == _x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.Brain)
                {
                    sourceId = item.SourceId;
                    // A null result from the typed lookup means no brain with that id exists, so
                    // the reference is considered dangling.
                    flag = (context.___x_x_xxx_xxx______xx.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxxxxxx_xxxx_xxxx>(sourceId.Value) == null);
                }
                else if (item.SourceType == _x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.Thought)
                {
                    sourceId = item.SourceId;
                    flag = (context.___x_x_xxx_xxx______xx.__x_x__x_xx__xxxxx__xx_x<__x_xxxx__x_xx_x_xx___x>(sourceId.Value) == null);
                }
                else
                {
                    // An unrecognized source type cannot be looked up, so flag is forced to true
                    // and the reference is cleared like a missing one.
                    Logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("", "") + string.Format("{0}", item.Id) + Decode("Ü", ""), Array.Empty<object>()), 19);
                    flag = true;
                }
                if (flag)
                {
                    ILogger logger = Logger;
                    // The log message joins five parts: decoded text alternating with the item id
                    // and the source id.
                    string[] array = new string[5];
                    array[0] = Decode("Elx~LMQE\u001E\0:64\u0015H", "4âÖ\u0018Ó&è9ñD¬");
                    array[1] = string.Format("{0}", item.Id);
                    array[2] = Decode("", "ú\u0008Ya8");
                    string[] array2 = array;
                    int num = 3;
                    string str = "{0}";
                    sourceId = item.SourceId;
                    // The source id has to be read here, before SourceId is cleared below. Calling
                    // .Value on a null Guid? throws InvalidOperationException.
                    array2[num] = string.Format(str, sourceId.Value);
                    array[4] = Decode("\u001D\u0018]39t(\r\u001C\u0002\u0014\u001B¥øûõÔÏÇÂ\u0092¨¢¼²À\u008E\u009DÕ\u0091mxapN@\0\u0015o&>%11\u0001M\u0011\rççä°í\u0085ßÜÏ³«ªö´\u0080Ë\u0086\u0096!fzzq\n", "}Ìtr\u001A`");
                    logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(string.Concat(array), Array.Empty<object>()), 24);
                    // Clearing the id before the save call means the saved item no longer carries
                    // the dangling reference.
                    item.SourceId = null;
                    context.___x_x_xxx_xxx______xx.__x_____x__x_xx_x__x_x__<_x__xx_x_x__xx_xxxx>(item, true, true, false);
                    // Only the id of the single item just changed is passed on, in a one-element
                    // array.
                    context.___x___x____xxxxxx_xxxx._x___x_xx_xx_xxxxx_____(new Guid[]
                    {
                        item.Id
                    });
                    context.__x___xx_____x___xx____.Add(_x___xx__x_____x__xxxxxx.GetText(Decode("nPL^\u000F# >\u0005\u001B\u0019\u0003\u0007«ÁúéÒÁÁÑþ¥§··\u0084\u0086\u009C°\u008AaefJOR\\VY", "RÛd\u0097\n"), 0, false));
                }
            }
        }

        /// <summary>
        /// Same algorithm as the Decode in the checker of attachment files. For example, key
        /// characters 'a','b','c','d' (97+98+99+100) give c = 394, so position 0 uses mask 394 mod
        /// 255 = 139.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }

        public _xxxxxx_xxx_xx__x_xx_x_()
        {
        }

        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(Decode("\u009D¸²\u009C\u0097\u008D\u009A\u0094,J\u007Fe{\u000BhRN \u0001!\"8\u0003\u0019\u001B\rù©ÚôïÈÙ\u009FõÖµ¾½µ\u0085ª\u0091\u009B\u009Bhiuig_UYJ\u0016#&(\u0002\r+\u0017\tåÂüíÅÀÜÜÈº\u009E°«´", "Ê,¹\u0019J\r\u0093"));
    }
}
