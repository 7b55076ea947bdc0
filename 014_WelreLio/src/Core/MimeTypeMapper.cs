/*
 * Maps a path to a file-type string: GetFileType returns one fixed result for an existing
 * directory and another for a path that neither exists nor has an extension, and otherwise hands
 * the lower-cased extension from Path.GetExtension to GetTypeByExtension. GetTypeByExtension drops
 * the leading character and picks a case from a fixed switch on the rest. Every returned string is
 * produced by running Decode over a literal and a key on each call, so nothing is cached. An
 * existing file without an extension falls through to the default case, while a missing file with
 * an extension is still typed by that extension.
 */
using System;
using System.IO;

namespace WelreLio.Core
{
    /// <summary>
    /// Класс для определения типов файлов
    /// </summary>
    public static class MimeTypeMapper
    {
        /// <summary>
        /// Определение типа файла по его абсолютному пути
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        /// <returns>
        /// Строка с типом файла
        /// </returns>
        public static string GetFileType(string path)
        {
            // Если это каталог - возвращаем тип каталога
            if (Directory.Exists(path)) return Decode(@"dЛ1їґ├º?Щ", @"о");

            // Определяем расширение
            string extension = Path.GetExtension(path).ToLower();

            // Если файл не найден и расширения нет - возвращаем
            if (Directory.Exists(path) == false &&
                File.Exists(path) == false &&
                string.IsNullOrEmpty(extension)) return Decode("^S,-;/-\u0001\u0018]\u001Fïëêðî\u008DÚßß", "ÉM\n\u0012I");

            // Передаём далее, в Вычислятор Типов
            return GetTypeByExtension(extension);
        }

        /// <summary>
        /// Expects the extension as Path.GetExtension gives it, with its dot and already
        /// lower-cased, because the first character is cut off unconditionally and the switch
        /// compares case-sensitively. For example ".pdf" becomes "pdf" and matches its case, but
        /// "pdf" without the dot becomes "df" and ".PDF" becomes "PDF", and both reach the default.
        /// An empty string is left as is and also reaches the default; a null extension throws on
        /// the Length check.
        /// </summary>
        public static string GetTypeByExtension(string extension)
        {
            // Отрезаем первую точку, если она есть
            if (extension.Length >= 1) extension = extension.Substring(1);

            // Вычисляем тип
            switch (extension)
            {
                // Each group of case labels below shares one return, so adding an extension to a
                // group means adding a label, not a new branch.
                case @"eml":
                case @"pst":
                    return Decode(@"\¤Ж╘Р╬ВЕ╚Ї`f┌ ¤Й^╚цЗ≤│ ї┌ЯЗ▄ъ⌂⌂Ф╔иФ№Ця╪┌█▀∙°ёщ·√№≈┘▀Г╪эу╛Я оэфЁ©╤" +
                                  @"▐цї≥A<BCDGF@q<KDFP3.30(*хїӵ╪(о░╢▓х╖е╛ы╒╤Ш╗▓АУ╦µ╜xPDAKV@GMI3am:<_Z\___x__", "@µ\u0085Ök\u0094£!Ñ"
                                 );

                case @"mdb":
                case @"db":
                case @"mdbx":
                case @"odb":
                    return Decode(@"Ч!§XK}Зы╝йaH┐┌k`K]WOfblN`c\sTX╔┘ЁЄ·Ё╞РдСF▀▀▀OOOOOП╧П╧П╧П09╕:", "\u008B\"ÇÝïóA¾ß");

                case @"bat":
                case @"cmd":
                    return Decode("æþåï\u008CßÅÑÓ¯¹½¾\u0091Ä\u0084\u0092\u008CkdzzN\u0007@YY", @"ю∙є¤ OМоºD");

                case @"doc":
                case @"docx":
                    return Decode("\u001CóþàôÏ\u0086ÔØÝë¼½½", "öÌàÚyvüàb");

                case @"pdf":
                    return Decode(@"Я;ДAюїN=я-R`uCа;╝LяKQ╬с╤▓÷┘Ў╖`г≥▓┬┼┴хщc╪Я╤=▌▄╚єt Fц╨·шЯщ∙в", "\u00AD¢ÉMÂ4üñ°®ð");

                case @"ppt":
                case @"pot":
                case @"pptx":
                case @"pps":
                    return Decode("~QXFV-h>%(M\u001A\u001F\u001F", @"xб8Иbє");

                case @"xls":
                case @"xlsx":
                    return Decode("òíìÒÂÙ\u0094º¥£ù®\u008B\u008B", @"ЬЪЙ¤R/▓╜oЭ");

                case @"exe":
                case @"sh":
                case @"so":
                    return Decode("¯\u00A0½²ª\u009C\u009C\u0096\u0089-h`grLORN('!{%I\u000E\n\u001CãòúôþÏÏ\u009FÈÑ¡", "ìïïõ:");

                // Sounds
                case @"ogg":
                case @"mp3":
                case @"wav":
                    return Decode(@"GАоЖѕбняцдь╞ ьЩ╣УыDPMUVLGюёɤҐ∙в°∙Юs9Ё▓°╤тGГ╗+Ь :", "\u00AD\u001Dz\u001CÕÄGäv¢");

                // Pictures
                case @"bmp":
                case @"gif":
                case @"jpg":
                case @"jpeg":
                case @"png":
                case @"psd":
                case @"tif":
                case @"tiff":
                    return Decode("ôÉÊËÁÅ³¯¢÷¶\u008B\u008C\u0093\u009E.r<\u007FzHHFR!g 99", "Î¥*ú8Ó\u008B");

                // Pack
                case @"jar":
                case @"zip":
                case @"tgz":
                case @"gz":
                case @"sit":
                case @"arc":
                case @"lzh":
                case @"rar":
                    return Decode(@"ЗзхЮ∙Ёа▀▀вВ<ь░Е╬ы֟ҭнзь┘в▌рэт±▒▓р▓ь\ьх<│хa▒фз÷Юы▌≥д`rа`мх<в<`Z╦▐▄", "\r¾ö÷ÆV<Ø");

                // Web
                case @"htm":
                case @"html":
                case @"url":
                    return Decode("{tINF@0\"=z(\u0006\u0012\u0005U\u0017òàøµÒÇ×", "?V×¨\u000E\u0011o");

                // Text
                case @"txt":
                case @"properties":
                case @"textx":
                case @"me":
                case @"log":
                case @"ascii":
                    return Decode("jgxyWSA]Li91#\u0016D\u0008Z\u0019àâöèÈË\u0081ÆÓ£", @"ū:ЧЙ╒г╬S%ъ<");

                // Programming code
                case @"c":
                case @"cpp":
                case @"h":
                case @"cs":
                case @"java":
                case @"class":
                case @"js":
                    return Decode(@"□ь9И╫▓       и*8╤gперг>фШтюнЄф▄нЯЗ▐┘сяч┘ЎЇРр▀▐▄▌x43ё{┘їё╦ш№▌▄▐▀╚8; ═ё╙ь┐ ┴Ь║║и því╚┐╫^", "®@î\u008B%A#");

                // Movie
                case @"avi":
                case @"qt":
                case @"mov":
                case @"mp4":
                case @"flv":
                    return Decode(@"жјЯОѕІХАюЄњњЛЎ ыыыЫШџўцннхдд1ч▒фЩ▐▄__བད་│▓╖╒я▌▌w^DIC$h", "7\u0087°\u0081");

                // Calendar
                case @"cal":
                case @"ical":
                    return Decode(">3\u000C\r\u001B\u000F\ráø½á\u008DÈÈÓÕ\u00A0¯ü»¾\u008A\u0088\u009A\u009Fbx?hqA", @">ь┐▒▒Т'8ц╜щм╒");

                // Document
                case @"wpd":
                case @"ami":
                case @"odt":
                case @"kno":
                case @"pages":
                    return Decode("pMFWM97+&s\u001BG\u001E\u001E\u0019ïîñ¶ÆÆÓÂÓ\u00A0¢§ô\u0091\u0086\u0088", "Î\u0096,\u008B");

                // App documents and vector graphics
                case @"ai":
                case @"ps":
                case @"eps":
                case @"svg":
                case @"vsd":
                case @"mmp":
                case @"odg":
                    return Decode("ÂßÐ¡¿«©\u0085\u0094Á\u008DÑkmtpCB\u0003QN\"=868H\u001D\u001A\u001C",
                                  "\u001EuÙB>\tÎÄÍ;Y"
                                 );

                // Prs docs
                case @"odp":
                case @"key":
                case @"keynote":
                    return Decode(".#<=+\u001F\u001D\u0011\u0008\u00ADñ½øøÃÅÐßì¸½³®\u0081\u0085\u0086\u0098ua`x3TEU"
                                , "%\u0095\r{öRé¥°Þé"
                                 );

                // Spreadsheet
                case @"123":
                case @"calc":
                case @"ods":
                case @"xlc":
                case @"odf":
                case @"numbers":
                    return Decode("©¢¿¼\u0094\u009E\u009E\u0090\u008F+s?vFAGVYn9!*:\u0007\t\u0007\u0013çìä¹îËË", @"енwwng╩aнeb");

                // Ordinar file
                default:
                    // Reached by every extension not listed above, including the empty one left
                    // after a bare dot or a path without an extension.
                    return Decode(@"Отё@Кнь╬№тА——Ь═r⌠м╔╧╘рут╜ ║∙▌⌡⌠ь╠яф▀⌡щяїя╪╔╨|]т  < <AE< <A<DAE<7", "\r·\u008B.#$3|ù]£²e\u001Db\u0003");
            }
        }

        /// <summary>
        /// Applies a reversible XOR: each character is combined with (seed + index * 7) % 255,
        /// where seed is the sum of the first four key characters wrapped to 16 bits; running it
        /// again with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            int index = 0;
            // Only the first four key characters are read, so the key needs at least four; a
            // shorter one throws IndexOutOfRangeException here.
            int key0 = key[0];
            int key1 = key[1];
            int key2 = key[2];
            int key3 = key[3];

            // Worked example: if the four characters sum to 300, the masks are 300 % 255 = 45 for
            // index 0 and 307 % 255 = 52 for index 1; a sum above 65535 wraps in the char cast
            // before the modulo.
            char seed = (char) (key0 + key1 + key2 + key3);
            char[] chars = text.ToCharArray();
            foreach (char ch in chars)
            {
                // The mask never exceeds 254, so only the low eight bits of each character change
                // and the high byte passes through untouched.
                chars[index] = (char) (ch ^ ((seed + index * 7) % 255));
                index++;
            }
            return new string(chars);
        }
    }
}
