using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx_x_x_xxxx__xx__;
using WelreLio;
using WelreLio.___xx_x_x_x_x__xx____x__._xx_x_x_xx____xxxx__x_x;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    /// <summary>
    /// Helpers de la classe Attachment
    /// </summary>
    public static class AttachmentHelpers
    {
        public static readonly string _xxxxxx_xx_x_xxx____x___ = Unmask("", "\u001E\u0098ôËb8Dk=X");

        /// <summary>
        /// Extensions de les imatges Exif
        /// </summary>
        private static readonly HashSet<string> ExifExtensions = new HashSet<string>
        {
            Unmask("\u0001íë", "ÙK¦\u00AD+²Rå\u0096\u008D@ "),
            Unmask("ÇÇÔ¬", "")
        };

        /// <summary>
        /// Extensions de les imatges RAW
        /// </summary>
        private static readonly HashSet<string> RawExtensions = new HashSet<string>
        {
            Unmask("\0\u0010", ""),
            Unmask("ñôç", "IÝ\u0098Å\u000B¦\u009EÄ{k")
        };

        /// <summary>
        /// Extensions d'imatge
        /// </summary>
        private static readonly HashSet<string> ImageExtensions = new HashSet<string>
        {
            Unmask("'\"0", ""),
            Unmask("hscy", "\\\u0085f·i\u000B·å¸"),
            Unmask("ÔØÒ", "ö´w\u0084#$"),
            Unmask("\u0006\u0019â", ")\u0017Äq+åZ\u00A0P")
        };

        /// <summary>
        /// Comprova si la url es directament una imatge.
        /// </summary>
        /// <param name="path">Ruta que cal comprovar</param>
        /// <returns>Si la ruta es una imatge</returns>
        public static bool __x_x_xx__xxxxxxxxxxx(string path)
        {
            // Si no existeix, no es ni carpeta ni imatge.
            if (!System.IO.File.Exists(path))
            {
                return false;
            }

            // Obté l'extensió
            string extension = System.IO.Path.GetExtension(path);

            // Si no hi ha extensió no s'ha d'analitzar. Evita errors de substring
            if (extension.Length > 1)
            {
                // Elimina el pare inicial (.cs ->cs)
                extension = extension.Substring(1).ToLower();

                // Comprova que la extensió sigui al grup
                return AttachmentHelpers.ImageExtensions.Contains(extension);
            }

            return false;
        }

        /// <summary>
        /// Comprova si la url es una imatge Exif
        /// </summary>
        /// <param name="path">Ruta de fitxer</param>
        /// <returns>True si s'ingestiona com a EXIF</returns>
        public static bool _xx_xx___x__xx____xx__x_(string path)
        {
            // Si no existeix, no es ni carpeta ni imatge.
            if (!System.IO.File.Exists(path))
            {
                return false;
            }

            // Obté l'extensió
            string extension = System.IO.Path.GetExtension(path);

            // Si no hi ha extensió no s'ha d'analitzar. Evita errors de substring
            if (extension.Length > 1)
            {
                // Elimina el pare inicial (.cs ->cs)
                extension = extension.Substring(1).ToLower();

                // Comprova que la extensió sigui al grup
                return AttachmentHelpers.ExifExtensions.Contains(extension);
            }

            return false;
        }

        /// <summary>
        /// Comprova si l'arxiu és una imatge RAW
        /// </summary>
        public static bool __xx_xx_xxxxx_x___x__x(string path)
        {
            // Si no existeix, no es imatge.
            if (!System.IO.File.Exists(path))
            {
                return false;
            }

            // Obté l'extensió
            string extension = System.IO.Path.GetExtension(path);

            // Si no hi ha extensió no s'ha d'analitzar. Evita errors de substring
            if (extension.Length > 1)
            {
                // Elimina el pare inicial (.cs ->cs)
                extension = extension.Substring(1).ToLower();

                // Comprova que la extensió sigui al grup
                return AttachmentHelpers.RawExtensions.Contains(extension);
            }

            return false;
        }

        /// <summary>
        /// Comprova si l'arxiu és un RAW Dng
        /// </summary>
        public static bool _x__x_x__x_xx__x__xx_(string path)
        {
            return path.EndsWith(Unmask("·ÐÃÈ", "ùÆ®*«"), StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Comprova si l'arxiu és un html
        /// </summary>
        public static bool _x_x_xxxx_x_xx__xxx___(string path)
        {
            string mimeType = WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.__x____xx_xxxx___xxx_x(path);
            return mimeType == Unmask("", "\u001F%ò/äôí\u0013ºÒ")
                || mimeType == Unmask("", "")
                || mimeType == Unmask("", "");
        }

        /// <summary>
        /// Comprova si la url d'una web es un media
        /// </summary>
        /// <param name="url">Ruta que cal comprovar</param>
        /// <returns>Si la ruta es una imatge</returns>
        public static bool __xxxx___x_x_xxx_xx_x_(string url)
        {
            string lowerUrl = url.ToLower();

            if (
                   lowerUrl.EndsWith(Unmask("\u0091¤\u00A0¤", ""))
                || lowerUrl.EndsWith(Unmask("\u0018Z--", ""))
                || lowerUrl.EndsWith(Unmask("ï¸¡±", "\u0017cÝid,¯2d½\u008Fvh6"))
                || lowerUrl.EndsWith(Unmask("\u0018W4.5", ""))
                || lowerUrl.EndsWith(Unmask("", "0¾µ¼\u009AZ"))
                || lowerUrl.EndsWith(Unmask("]\t÷ï", "6\u000CÎb£«\u001B"))
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Obté el mimetype per a aquest tipus de fitxer
        /// </summary>
        /// <param name="contentType">Extensió del fitxer</param>
        /// <returns>Mimetype o null si no ho troba</returns>
        public static string _xx__xxxx__xx__x_x______(string contentType)
        {
            string mimeType = null;

            if (contentType.Contains(Unmask("NCT[&e;(:\u0001", "òT\u0096IÕ\u0011L")))
            {
                mimeType = Unmask("\u000BFC]", "<\u000CC\u0099DÌ");
            }
            if (contentType.Contains(Unmask(";4\u0001\0\u000BZ\u000Cíí", "")))
            {
                mimeType = Unmask("Ü\u0089oo", "lÌqH\u008B{F");
            }
            if (contentType.Contains(Unmask("XU^!({<\u000B\u000F", "")))
            {
                mimeType = Unmask("\u0090¢¥µ", "\u0017Ufë¶\u001D¾«×½ë\u0097[»æÒ");
            }
            if (contentType.Contains(Unmask("®·®", "þî¼ú\u001B²Ì")))
            {
                mimeType = Unmask("+n~j", "R\u0088\u001Fr·\u001A¨V");
            }
            if (contentType.Contains(Unmask("e~{FM\0EK#`*4\u000C", "mÝE{çË26I\u001F:")))
            {
                mimeType = Unmask("!ekC", "n\"\u0018f¥Êµ\u0016");
            }

            return mimeType;
        }

        /// <summary>
        /// Pretén obtenir la ruda de la miniatura per a extreure una captura del vídeo i no simplement
        /// un paràmetre.
        /// </summary>
        /// <param name="videoUrl">Url del video</param>
        public static string _xxxxxxx_x_xx_xxxx___(string videoUrl)
        {
            // Cadena buida per defecte
            string thumbnail = null;

            // Obté el paràmetre que desitgi capturar
            string videoId, player;
            videoId = WelreLio._xxxxxx__xx__xx_xxxxxx._x___xx_xx_x__x__x__xx_.____x______x__x_____x__x(videoUrl, out player);

            // Obté el paràmetre de qualitat
            int quality = GetQualityParameter(videoUrl);

            // Compon la caràtula
            if (videoId != null)
            {
                if (player == Unmask("ËÖµ³»û¾\u0086", "·5vO²Éªªã"))
                {
                    thumbnail = Unmask("", "É§â\u0091H\u000C;<JçH\u0004") + videoId
                        + Unmask("·üâüÖß\u008F", "d\u0097CI»RîBU.") + quality.ToString()
                        + Unmask("!-riCDUUQ7(6(\\O_QC¸¤ûÿÒÆÃÐ\u0082", "\u008AQ=ì°\u0099yÛzP");
                }
                else if (player == Unmask("\0\tò¢êõÔÜÚÔØê¨½´", "/E\u001BçK\u00AD´!\u0087Y\u008Bª\u0010Ù"))
                {
                    thumbnail = Unmask("\u000FS':.;8D\u001C\u001B\u001Dôï³²\u00AD\u0093\u009A\u0094\u009F\u009F®¨½¼\u008A\u009DÍÐÏ6=1<\u0002ZBT\u0003b$'.\u0011\u001BUYRóüå·ÙÈÛÁÉ¡¯ÿ»°\u008BÂ\u0091\u0096aou7", "\u0010d*YL6[\u008Ex1")
                        + videoId
                        + Unmask("9~`zP]\r", "v\net<\u008FmÆoU\u001Cq")
                        + quality.ToString()
                        + Unmask("X¦ëæúÏÌÒØÌ¡©¡çÆØÈÈÁ*euh@EJ\u0008", "0¸j,¡\u009Fç\u009FEo");
                }
                else if (player == Unmask("hLAVUo+ ;", "UÙ}q3L0g$\u0090"))
                {
                    thumbnail = Unmask("\\\u000E\u0008\u0007\u001Dîï±ëíÅ\u0090\u0093Ó¶½\u00A0¤äÊÃ\u0083\u0096cpue0SE^_.f,90K\u001D\u001B\u001Dåè¡", "·u?\u0085?rwH)/=1ïÆ\u0080:àØ6Jì±")
                        + videoId
                        + Unmask("\u008DÍ©³¢°áÓÌ\u0090\u0095p<llpJDT\u0005\u000F`,9+Y\u0019\u001F\u0005\n÷íúî\u009C\u0098\u0088\u0096Ê\u00AD¯¦±ÝÀßÅÌ!,2qENI]H~m`hoCJT\u001DðèýòüÊÞ×ß³õèæúÚ×Ý\u0090gzn{x\u001A", "¬¤\u0097É\\Y²@°");
                }
            }
            return thumbnail;
        }

        /// <summary>
        /// Obté el valor del paràmetre q (qualitat). Si no hi és retorna 0.
        /// </summary>
        /// <param name="url">Url de l'imatge</param>
        private static int GetQualityParameter(string url)
        {
            int quality = 0;

            int position = url.IndexOf(Unmask("6t", "¼ío(ò\u009Cf¼¹B\u008D"), StringComparison.InvariantCultureIgnoreCase);

            if (position == -1)
            {
                // no existeix, retorna el valor per defecte
                return quality;
            }

            // Rectifica en 2 (q=)
            position = position + 2;

            // Converteix a enter (no s'esperen valors extranys)
            int.TryParse(url.Substring(position), out quality);

            return quality;
        }

        /// <summary>
        /// Obté si un arxiu es directament un media (comprova la capçalera)
        /// </summary>
        /// <param name="url">Url del recurs</param>
        /// <param name="timeout">Temps que s'espera</param>
        /// <returns>True si l'arxiu es un media</returns>
        public static bool _xx__x____________x_x(string url, int timeout)
        {
            // Atén que sigui un media amb prou paciència
            System.Net.HttpWebResponse response = WelreLio._xxxxxx__xx__xx_xxxxxx._x___xx_xx_x__x__x__xx_._x_x__x_x__xx_xx____xx__(url, timeout);
            if (response == null)
            {
                return false;
            }

            // Obté el tipus de resposta
            string contentType = response.ContentType;

            // Allibera recursos
            response.Close();

            // El tipus de missatge és correcte per a un media
            if (AttachmentHelpers._xx__xxxx__xx__x_x______(contentType) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rota un text amb una clau simple
        /// </summary>
        /// <param name="text">Text a protegir</param>
        /// <param name="password">Password</param>
        /// <returns>Text encriptat</returns>
        private static string Unmask(string text, string password)
        {
            // Calcule el nombre secret (obligo que superi els 256 caràcters)
            char secret = (char)(
                password[0] +
                password[1] +
                password[2] +
                password[3]
                );

            // Obté la matriu de caràcters de l'string
            char[] characters = text.ToCharArray();

            // Desenmascara amb la clau secreta
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ ((secret + index * 7) % 255));
            }

            // Crea el text desmascarat
            return new string(characters);
        }

        /// <summary>
        /// Extén els paràmetres d'un attach
        /// </summary>
        /// <param name="attachment">Attach extés</param>
        /// <param name="removeQueryString">Indica si es vol eliminar el query string de l'url del vídeo (el podria necessitar per a estadístiques de visionat o extracció de caràtula)</param>
        public static AttachmentHelpers.AttachmentViewerKind __xxx_x__x____x__x___x(___xxxxxxxxxxx_xxxxx attachment, bool removeQueryString, Func<string, bool> firstResolver, Func<string, bool> secondResolver)
        {
            // Obté l'extensió
            string extension = System.IO.Path.GetExtension(attachment.________x________xxx_xx).ToLowerInvariant();
            if (extension.Length > 1)
            {
                extension = extension.Substring(1);
            }

            // Aquests grups es fan emprant bloc funcions de resolució
            bool isSharedImage = (extension == Unmask("´¯´", "uÝW\u001A\u008CÐ\r¯W"));
            bool inFirstGroup = extension.Length > 0 && firstResolver.Invoke(extension);
            bool inSecondGroup = extension.Length > 0 && secondResolver.Invoke(extension);

            bool isWebDocument = extension == __x__xx__x_x_x__x_x_xxxx.RestrictedExtension.Substring(1);

            // Resol g inicialment. Fins que no es resolgui un g, la resta són fitxer de media (v)
            if (
                (attachment._x_xxx___xxxxx_____xx__ == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x__xx___xxxx_xxx__xxxx)
                && // Es un post
                WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.__xxx__x_xx_____x_xx__x(attachment.__xxx_x____xxxxxxx_x_xx_)
                ) // Es un @#tag
            {
                // Illegal per a la indexació o web. S'ha de canviar el nom del recurs. LINUX i caràcters especials sempre falla
                if (removeQueryString)
                {
                    if (inSecondGroup) { return AttachmentHelpers.AttachmentViewerKind._____xxx_x__xx_xx___x; }
                    if (inFirstGroup) { return AttachmentHelpers.AttachmentViewerKind.__xxx_x_x__x_xx__x____; }
                    if (_x__x_x__x_xx__x__xx_(attachment.__xxx_x____xxxxxxx_x_xx_)) { return AttachmentHelpers.AttachmentViewerKind.__xxxx__xxx___x__x_xx__; }
                    if (_x_x_xxxx_x_xx__xxx___(attachment.__xxx_x____xxxxxxx_x_xx_)) { return AttachmentHelpers.AttachmentViewerKind._x_x__x_xxxxx__xx__x___; }
                    return AttachmentHelpers.AttachmentViewerKind.____xx_x_xxx___x_xxxx_;
                }
                return AttachmentHelpers.AttachmentViewerKind._xxx_xxxxxxx__xx__x_x___;
            }

            // Obté si pot ser una imatge o video
            bool isMedia = (attachment._x_xxx___xxxxx_____xx__ == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____xx___x__xxxxxxxx_x_x
                || attachment._x_xxx___xxxxx_____xx__ == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___
                || attachment._x_xxx___xxxxx_____xx__ == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._xxx_x_xxx_xxxx_xx_x_x_
                || attachment._x_xxx___xxxxx_____xx__ == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___xx_____xxx_xx__xxxx_
                || attachment._x_xxx___xxxxx_____xx__ == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____xx_xx___xxx____x_xx
                || attachment._x_xxx___xxxxx_____xx__ == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x_____xxxxx__x_x_xx__xx
                );

            // Mira si el recurs local no existeix. En, aquest cas, mala cosa.
            if (isMedia && !System.IO.File.Exists(attachment.________x________xxx_xx))
            {
                return AttachmentHelpers.AttachmentViewerKind._x__x__x_x_x___xxxxxx_;
            }

            // Tema d'imatge compartit
            if (isMedia & isSharedImage) { return AttachmentHelpers.AttachmentViewerKind.__xxxx__xxx___x__x_xx__; }
            if (isMedia & inSecondGroup) { return AttachmentHelpers.AttachmentViewerKind._____xxx_x__xx_xx___x; }
            if (isMedia & inFirstGroup) { return AttachmentHelpers.AttachmentViewerKind.__xxx_x_x__x_xx__x____; }

            // Tema d'imatge RAW
            if (isMedia && __xx_xx_xxxxx_x___x__x(attachment.________x________xxx_xx)) { return AttachmentHelpers.AttachmentViewerKind._x_____xxx_x_xxx_xx_x__; }

            // Tema de imatge Exif
            if (isMedia && _xx_xx___x__xx____xx__x_(attachment.________x________xxx_xx) || __x_x_xx__xxxxxxxxxxx(attachment.________x________xxx_xx))
            {
                // Exif
                if (_xx_xx___x__xx____xx__x_(attachment.________x________xxx_xx))
                {
                    return AttachmentHelpers.AttachmentViewerKind._x___x_x_xxxxxxxx___xxx;
                }
                // Jukebox
                else
                {
                    return AttachmentHelpers.AttachmentViewerKind.____xx_x_xxx___x_xxxx_;
                }
            }

            // Tema dels documents de webs
            if (isMedia & isWebDocument)
            {
                return AttachmentHelpers.AttachmentViewerKind.__x_x_xx_x__xxx__xxx___;
            }

            return AttachmentHelpers.AttachmentViewerKind._xxx_xxxxxxx__xx__x_x___;
        }

        /// <summary>
        /// Tipus d'attach
        /// </summary>
        public enum AttachmentViewerKind
        {
            /// <summary>
            /// Sense definir
            /// </summary>
            _xxx_xxxxxxx__xx__x_x___,
            /// <summary>
            /// Arxiu del repositori
            /// </summary>
            ____xx_x_xxx___x_xxxx_,
            _x_____xxx_x_xxx_xx_x__,
            /// <summary>
            /// Imatge de tercer
            /// </summary>
            __xxxx__xxx___x__x_xx__,
            _x_x__x_xxxxx__xx__x___,
            /// <summary>
            /// El tipus de relació és un enllaç a un document
            /// </summary>
            __xxx_x_x__x_xx__x____,
            /// <summary>
            /// Tipus de relació desconegut o incorrecte
            /// </summary>
            _____xxx_x__xx_xx___x,
            /// <summary>
            /// Document extern a la web i pot ser video
            /// </summary>
            __x_x_xx_x__xxx__xxx___,
            __xx_xxxxx__xx__x__xx__,
            _x___x_x_xxxxxxxx___xxx,
            /// <summary>
            /// S'intenta accedir a una imatge per mitjà de la carpeta d'intercanvi i aquesta no existeix.
            /// </summary>
            _x__x__x_x_x___xxxxxx_,
        }
    }
}
