    /*
     * Maps a path, or a bare extension, to a category string; every returned string is decoded at
     * run time. Checks run in a fixed order: an existing directory wins first, then null or empty
     * input, then a missing path without an extension, and only then the extension switch.
     * Directory.Exists returns false for null, so a null path reaches the IsNullOrEmpty branch
     * instead of failing. GetFileTypeForExtension can also be called directly with an extension,
     * with or without its dot, and maps it through a switch whose default covers anything
     * unlisted.
     */
    namespace WelreLio._xx__x_x__xx_x___x_xx_
    {
        using System.IO;

        public static class FileTypes
        {
            public static string GetFileType(string path)
            {
                // Directories are tested before the extension, so a folder named "data.zip" gets
                // the directory result and not the archive one.
                if (Directory.Exists(path))
                {
                    return DecodeString("µ¶\u008B\u0088\u0080\u0082sob7yIAP^0g 99", "½\u00AD.?Íð");
                }

                if (string.IsNullOrEmpty(path))
                {
                    return DecodeString("0/\u0012\u001C\0\u001BRàîôøÕËÚ\u009BÌ\u00AD\u00AD", "ô¢Hs\u009BBqÒÈ");
                }

                // Path.GetExtension keeps the dot, so "Report.DOCX" becomes ".docx" here; a name
                // without an extension gives "".
                string extension = Path.GetExtension(path).ToLower();
                // An existing file without an extension is not caught here; it reaches the switch
                // with "" and falls to default.
                if (!File.Exists(path) && extension == "")
                {
                    return DecodeString("", "¥rêë");
                }

                return GetFileTypeForExtension(extension);
            }

            /// <summary>
            /// ".jpg" and "jpg" reach the same case. Matching is case-sensitive, so direct callers
            /// must lowercase; GetFileType already does.
            /// </summary>
            public static string GetFileTypeForExtension(string extension)
            {
                // The length check keeps extension[0] from being read on an empty string.
                if (extension.Length >= 1 && extension[0] == '.')
                {
                    extension = extension.Substring(1);
                }

                switch (extension)
                {
                    // A literal "folder" extension has its own case, separate from the
                    // Directory.Exists branch in GetFileType.
                    case "folder":
                        return DecodeString("", "");
                    case "eml":
                    case "pst":
                        return DecodeString("", "/fÂ\u000Fì¬\u0005\\LÞ");
                    case "mdb":
                    case "db":
                    case "mdbx":
                    case "odb":
                        return DecodeString("ÌÄË±æ£®\u00AD\u0091\u0089\u009E×d`|r3HM][&-=x-\n\u000C", "");
                    case "bat":
                    case "cmd":
                        return DecodeString("", "§Z]\u00191O");
                    case "doc":
                    case "docx":
                        return DecodeString("cr}asN\u0005UW\\h=:<", "?0ÃÌÄR\u0097");
                    case "pdf":
                        return DecodeString("2-,\u0012\u0002\u0019Tòíö¹îËË", "");
                    case "ppt":
                    case "pot":
                    case "pptx":
                    case "pps":
                        return DecodeString("ÍÀÏ·¥¼÷¯\u0096\u0099Ú\u008Bmm", "yN\u0005á·º\n\u001D");
                    case "xls":
                    case "xlsx":
                        return DecodeString("", "\u0017DÍ.\n\u0083");
                    // Several extensions share one result; "exe", "sh" and "so" all return the
                    // same string.
                    case "exe":
                    case "sh":
                    case "so":
                        return DecodeString("×¨¥ª¢¤\u0094\u008E\u0081Ö`x\u007FztGJFP/)c-q\u0006\u0012\u0014\u001B\nòìö÷Ç\u0087ÀÙÙ", "s=Y°2#\u008Cë\u000BãZ\u008F\u0014");
                    case "ogg":
                    case "mp3":
                    case "wav":
                        return DecodeString("uvKH@B2,#x?\u0010\u0008\u001A\u0015¬ð¢ñøÊÎÀÐ£é¾»»", "X\u00ADWº:Oæçf@");
                    case "bmp":
                    case "gif":
                    case "jpg":
                    case "jpeg":
                    case "png":
                    case "psd":
                    case "tif":
                    case "tiff":
                        return DecodeString("", "");
                    case "jar":
                    case "zip":
                    case "tgz":
                    case "gz":
                    case "sit":
                    case "arc":
                    case "lzh":
                    case "rar":
                        return DecodeString("âÿðÁßËÉ¥´á¥½\u0080\u0081\u0090\u009Fe*v8{FDTJV%c$5\u0005", "");
                    case "htm":
                    case "html":
                    case "url":
                        return DecodeString("ÙÒ¯¬¤®®\u0080\u009FÜ\u008Egqd:vQA_\u00141&(", "^{N\u008C:\u0019");
                    case "txt":
                    case "properties":
                    case "textx":
                    case "me":
                    case "log":
                    case "ascii":
                        return DecodeString("ÀÝÖ§½©§»\u0096Ã\u0087\u009Fz}=o3BI]_3!,x-\n\u000C", "\u008ETçâï$`\u009Aê");
                    case "c":
                    case "cpp":
                    case "h":
                    case "cs":
                    case "java":
                    case "class":
                    case "js":
                        return DecodeString("\u0094hejbdTNA\u00164\"6!q\u001BG\u0002\u001B\rïýàµÒÇ×", "-y±¡¦m\u0017ª©\u008A");
                    case "avi":
                    case "qt":
                    case "mov":
                    case "mp4":
                    case "flv":
                        return DecodeString("NC\\]K?=1(M\u001F\u0019\u0013\u001Bê¡ë·ÆÍÁÓÏ\u00AD¨ü©\u008E\u0080", "");
                    case "cal":
                    case "ical":
                        return DecodeString("F[T%37%9\u0010E\tU\u0010àëýøÇ\u0084ÓÖÒ\u00A0¢·»\u0093Æ\u009F\u0098\u009A", "");
                    case "wpd":
                    case "ami":
                    case "odt":
                    case "kno":
                    case "pages":
                        return DecodeString("wHEJBD4.!v\u0018J\u0001\u0013\u001AêéôµûÉÎÁÖ§§¤ù®\u008B\u008B", "Gî\u0017Ì\u00A0ù");
                    case "ai":
                    case "ps":
                    case "eps":
                    case "svg":
                    case "vsd":
                    case "mmp":
                    case "odg":
                        return DecodeString("", "!V\u000Bg~Gy\u000EYq\"");
                    case "odp":
                    case "key":
                    case "keynote":
                        return DecodeString("\u001E\u0013ìíûïíÁØ\u009DÁí¨¨³µ\u0080\u008FÜ\u0088rb}prWKEQP(c$5\u0005", "wO®ý3");
                    // "123" is matched as text, so a file named "budget.123" lands in this group.
                    case "123":
                    case "calc":
                    case "ods":
                    case "xlc":
                    case "odf":
                    case "numbers":
                        return DecodeString("", "{\u0099¬\u0014ué1\u000B");
                    // Any extension not listed above returns this value, including the "" that an
                    // existing file without an extension produces.
                    default:
                        return DecodeString("ÏÆÉµ§¢ù¹\u0081\u008D\u0093\u008Cm|!fsC", "");
                }
            }

            /// <summary>
            /// Uses the same XOR scheme as FileDownloader; the mask stays below 255, so only the
            /// low eight bits of each character change.
            /// </summary>
            private static string DecodeString(string encoded, string key)
            {
                char xor_key = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] stringChars = encoded.ToCharArray();

                for (int i = 0; i < stringChars.Length; i++)
                {
                    stringChars[i] = (char)(stringChars[i] ^ ((xor_key + (i * 7)) % 255));
                }

                return new string(stringChars);
            }
        }
    }
