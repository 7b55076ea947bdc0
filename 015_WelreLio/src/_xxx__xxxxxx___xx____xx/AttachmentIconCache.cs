/*
 * Maps an attachment to an icon path and caches one icon path per key in a static dictionary
 * shared across all callers. GetIconPath first chooses a key: a fixed key for URLs, Special
 * entries and the three directory kinds, otherwise the file extension. It then looks the key up
 * under a lock, or builds the icon once from a 64-pixel image and stores it. Every returned path
 * gets the same decoded prefix.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx {
    public class AttachmentIconCache {
        /// <summary>
        /// Guards iconPathsByExtension, since callers on different threads share the one static
        /// dictionary.
        /// </summary>
        static readonly object cacheLock=new object();
        /// <summary>
        /// Maps each lookup key to an icon path without the returned prefix, so a cached entry
        /// returns the same text as the call that created it.
        /// </summary>
        static readonly Dictionary<string,string> iconPathsByExtension=new Dictionary<string,string>();

        public static string GetIconPath(_x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx attachment) {
            string extension;
            // URL attachments never use their own extension: one URL prefix gets a fixed key, and
            // any other URL first tries a file path derived from the URL.
            if(attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.ExternalUrl) {
                if(attachment._xx_x____xxx_x_x_x_xxx_.StartsWith(DecodeString("«¬½·\u0096\u0086Ê","\u0098®\u008Bó^8kt¤\u009F<`~Î"))) {
                    extension=DecodeString("_\u0014áîâáó","â\"@-Þ\u001A\u0086");
                }
                else {
                    string path=__x__x_xx__x_x_xx___x_x._____x__xxxx__x___xx_x_._x_____x__x___xxx____x(WelreLio._x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx._xx_x__xx__x______xxx_x(attachment._xx_x____xxx_x_x_x_xxx_));
                    // An existing derived file is returned straight away and never enters the
                    // cache.
                    if(File.Exists(path)) {
                        return DecodeString("jzvD\u0012\0\u0019","\u0003ÎõD\u0003ëy\tAÄ")+path;
                    }
                    extension=DecodeString("è¹¡¶","ñ\nZo\u008Aß");
                }
            }
            else if(attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.Special) {
                extension=DecodeString("\u0007RYS","¥\u009Asv;%M7çÜ\u0087");
            }
            else if(attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.InternalDirectory||
                    attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.ExternalDirectory||
                    attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.LinkedDirectory) {
                extension=DecodeString("?\u007FOKJPN","\u008BÉ8\u0084l¦ÑË");
            }
            else {
                extension=Path.GetExtension(attachment._xx_x____xxx_x_x_x_xxx_);
            }
            // The lock stays held while a missing icon is built, so only one thread can Add a
            // given key and Add never meets a duplicate.
            lock(cacheLock) {
                if(iconPathsByExtension.Keys.Contains(extension)) {
                    string cachedPath=iconPathsByExtension[extension];
                    return DecodeString("(£¸¶§£¬¬¸@¸¶²¾¶¡","")+cachedPath;
                }
                else {
                    string id;
                    // A one-character leading prefix is dropped from the key before it names the
                    // temporary file.
                    if(extension.StartsWith(DecodeString("÷",".åñÓ\u000FÑY\u0093b>"))) {
                        id=extension.Substring(1);
                    }
                    else {
                        id=extension;
                    }
                    string dummyFilePath=__x__x_xx__x_x_xx___x_x._____x__xxxx__x___xx_x_.__xxx_xxx_x___x_____(DecodeString("¿¾\u008B\u0085\u00AD","")+id);
                    // The icon path is built from the attachment's 64-pixel image plus the
                    // temporary file path, so every later attachment with the same key reuses this
                    // first attachment's icon.
                    string iconPath=__x__x___x_xx_x__xxx__x_._xx_____x___x__xxx_(_x____xxx_x_x_xxxxxx__._xxxxxx_____x______xx_x_(attachment,64),dummyFilePath,-1);
                    iconPathsByExtension.Add(extension,iconPath);
                    return DecodeString("(£¸¶§£¬¬¸@¸¶²¾¶¡","")+iconPath;
                }
            }
        }
        /// <summary>
        /// XORs character i with (salt + 7*i) % 255, where salt is the sum of the first four key
        /// characters; with salt 10, character 0 is XORed with 10 and character 1 with 17.
        /// </summary>
        static string DecodeString(string text,string key) {
            char salt=(char)(key[0]+key[1]+key[2]+key[3]);
            var input=text.ToCharArray();
            for(int i=0;i<input.Length;i++) {
                input[i]=(char)(input[i]^(salt+(i*7))%255);
            }
            return new string(input);
        }
    }
}
