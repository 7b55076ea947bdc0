using System.Threading.Tasks;
using WelreLio.Utilities;

namespace WelreLio.Comm
{
    public static class FileKind
    {
        public static readonly string SearchPattern = Decode("G[H&8?93\\B[\u0015íýõä±ÌÁÒÝ¤»à¥\u00AD\u008D\u0085\u009C\u009Cs&h\u007F{", "");

        private static readonly HashSet<string> TextExtensions = new HashSet<string>
        {
            Decode("<&>", "\"§Õ¤Ý\nTa"),
            Decode(">(\r\u0007", "Z sf\u008C¡3")
        };

        private static readonly HashSet<string> DocumentExtensions = new HashSet<string>
        {
            Decode("HH", ""),
            Decode("25 ", "")
        };

        private static readonly HashSet<string> ArchiveExtensions = new HashSet<string>
        {
            Decode("6\u0011\u0001", "!¿W&Ç\u009Ba¾\u0098íp8y"),
            Decode("|oOE", "\u009F#aï\u0016RÔ\n"),
            Decode("¸¤¾", ""),
            Decode(" 38", "%\u001D[²Ê")
        };

        public static bool IsArchiveFile(string path)
        {
            if (!File.Exists(path)) return false;
            string extension = System.IO.Path.GetExtension(path);
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                return ArchiveExtensions.Contains(extension);
            }
            return false;
        }

        public static bool IsCodeFile(string path)
        {
            if (!File.Exists(path)) return false;
            string extension = System.IO.Path.GetExtension(path);
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                return TextExtensions.Contains(extension);
            }
            return false;
        }

        public static bool IsDocumentFile(string path)
        {
            if (!File.Exists(path)) return false;
            string extension = System.IO.Path.GetExtension(path);
            if (extension.Length > 1)
            {
                extension = extension.Substring(1).ToLower();
                return DocumentExtensions.Contains(extension);
            }
            return false;
        }

        public static bool IsMediaFile(string path)
        {
            return path.EndsWith(Decode("(}p}", ""), StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool UnknownTypeExists(string path)
        {
            string extension = TextScrape.GetFileExtension(path);
            return extension == ".bin" || extension == Decode("\u008Bs|<`ORZ@^&d272", "f.Ê\u009DQR\u008AªÀ+ðl\u0085") || extension == Decode("=jOO'O", "");
        }

        private static string Decode(string encoded, string nonce)
        {
            char key = (char)(nonce[0] + nonce[1] + nonce[2] + nonce[3]);
            char[] data = encoded.ToCharArray();

            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (char)(data[i] ^ (key + i * 7) % 255);
            }

            return new string(data);
        }

        public static bool FileCanBeRecognized(string path)
        {
            string lowerPath = path.ToLower();
            if (lowerPath.EndsWith(Decode("·ÂÊÞ", "ÝÐ¸2m\u0087\u000C\u0083®¼#ùÓâ"))
                || lowerPath.EndsWith(Decode("4FAI", "Ø¥ÌÎxväíÇº¬"))
                || lowerPath.EndsWith(Decode("a&3\u0003", "t´\u0094\u0091æ¾v§L²"))
                || lowerPath.EndsWith(Decode("n->0;", "+~GO±µ"))
                || lowerPath.EndsWith(Decode("í\u00A0¡¿", "-ó3o¬±\u009DDl\u0090"))
                || lowerPath.EndsWith(Decode("¨þâü", ""))
               )
            {
                return true;
            }

            return false;
        }

        public static string GetHttpMimeType(string lowerPath)
        {
            string? mime = null;

            if (lowerPath.Contains(Decode("henqx\u000BAB\\'", "")))
            {
                mime = Decode("Ø\u0097uk", "ºÛA\u001FW");
            }
            if (lowerPath.Contains(Decode("\\Q\"-4w/\u0008\n", "¹§âð9\u00920|}Ù\u009B@>")))
            {
                mime = Decode("=jOO", "");
            }
            if (lowerPath.Contains(Decode("}vCNU\u0018Y,*", "Rk\u0097¾")))
            {
                mime = Decode("\u0008J]]", "3×YÁÌJ");
            }
            if (lowerPath.Contains(Decode("", "|órÞÒ\u001Dk{-h²\\\u008BqÊ")))
            {
                mime = Decode("Ðd`d", "\u0018Fy'¯");
            }
            if (lowerPath.Contains(Decode("Ò¯¨·²ñ\u0096\u009A\u0094Ñzd|", "\u000E?±¼ÒÑÞÈ")))
            {
                mime = Decode("\u0084ÂÎØ", "T\u0091\u0083Aäv");
            }
            return mime;
        }

        public static string? GetRedirectMessage(string url)
        {
            string? message = null;
            string? location, status;
            location = HttpApi.ReadLocationHeader(url, out status);
            int markerValue = GetHttp304MarkerValue(url);

            if (location != null)
            {
                if (status == Decode("\u008F\u0092pxf4CM", ""))
                {
                    message = Decode("", ")\u009C&p\u0016ùÉÞ") + location + Decode("Î\u008Btf|a!", "µ\u007F+\u0091^l&") + markerValue.ToString() + Decode("\u0006\u0008ID\\).06\u0012\u0003\u000B\u0007A¤º¶¦£\u0089ÄÒÉ£¤µé", "HD\u0095þ¨\u0005ðA");
                }
                else if (status == Decode("", "\u000Eªµ&Ö\u0096ª"))
                {
                    message = Decode("", "ÜMY9Ôôx\u000B") + location + Decode("Ãw\u007FskT\u001A", ";G»¾3\u001BÂUÅ\u0008\u00040QÎ") + markerValue.ToString() + Decode("", "»V\n\u008Eyûuåö²\u0003");
                }
                else if (status == Decode("ÇÑÒ£¢ú¸\u008D\u0084", ""))
                {
                    message = Decode("N\u0010æõïøù\u0083ÙÃÛ\u0082á¥\u00A0¯\u0092\u009AÊØÑvaubG[\u001EAW()<t\u0002\u0007\u0002Y\u000Bíï÷ö\u008F", "") + location + Decode("\u00A0ÒÄÀ×§ôàñ¿\u0088\u009CÈ\u0098{eyy{\u0018\u001C\u0015[,8t&2\u0016\u001F\0\u0018éó³¥»\u0083ÝØÜË®ðóêÒÙÕÐÞnh}|J]\r\u0010\u000Fu|v}A\u000E\u001D\u0017\u0010áéýëÄÂÜ\u0088\u009Bóíïäð\u008F\u008B\u0086\u009Ano/", "");
                }
            }
            return message;
        }

        private static int GetHttp304MarkerValue(string input)
        {
            int value = 0;
            int markerIndex = input.IndexOf(Decode("d*", "\u0095ÄLi¿e^?Ç\u00A0ñ\u009C"), StringComparison.InvariantCultureIgnoreCase);
            if (markerIndex == -1) return value;

            markerIndex += 2;
            int.TryParse(input.Substring(markerIndex), out value);
            return value;
        }

        public static async Task<bool> IsMimePossibleProblem(string url, int tryCount)
        {
            var response = await HttpApi.TryReadUrlHttpHeaders(url, tryCount);

            if (response == null)
                return false;

            string mimeType = response.ContentType;
            response.Close();

            if (GetHttpMimeType(mimeType) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines which scraping and transfer actions to add for a file.
        /// </summary>
        public static ScrapeAndTransferActions DetermineActionsToAdd(
            FileInformationModel fileInfo,
            bool addOcr,
            bool isTextScrapingEnabled,
            Func<string, bool> extensionUpdateSema,
            Func<string, bool> extensionAddSema)
        {
            string extension = Path.GetExtension(fileInfo.FullPath).ToLowerInvariant();
            if (extension.Length > 1)
            {
                extension = extension.Substring(1);
            }

            bool isMediaExtension = extension == Decode("3.7", "ISPV\u0092\u000C");
            bool updateSemaClause = extension.Length > 0 && extensionUpdateSema(extension);
            bool addSemaClause = extension.Length > 0 && extensionAddSema(extension);
            bool isPdf = extension == Text_extensions.pdf.Substring(1);

            if (fileInfo.Mode == Enums.Sync_state.AddNewFile && TextScrape.CanBeScraped(fileInfo.Name))
            {
                if (addOcr)
                {
                    if (addSemaClause)
                        return ScrapeAndTransferActions.Add;

                    if (updateSemaClause)
                        return ScrapeAndTransferActions.Update;

                    if (IsMediaFile(fileInfo.Name))
                        return ScrapeAndTransferActions.Media;

                    if (!Encryption_level.BlobsDisabled && UnknownTypeExists(fileInfo.Name))
                        return ScrapeAndTransferActions.Blob;

                    if (IsIgnoredFile(fileInfo.Name))
                        return ScrapeAndTransferActions.None;

                    return ScrapeAndTransferActions.Scrape;
                }
                return ScrapeAndTransferActions.None;
            }

            bool fileMustExist = fileInfo.Mode == Enums.Sync_state.UpdateFile
                || fileInfo.Mode == Enums.Sync_state.RenameFile
                || fileInfo.Mode == Enums.Sync_state.MoveFile
                || fileInfo.Mode == Enums.Sync_state.CopyFile
                || fileInfo.Mode == Enums.Sync_state.RestoreFile
                || fileInfo.Mode == Enums.Sync_state.ReplaceFile;

            if (fileMustExist && !File.Exists(fileInfo.FullPath))
                return ScrapeAndTransferActions.FileMissing;

            if (fileMustExist & isMediaExtension)
            {
                if (!isTextScrapingEnabled)
                    return ScrapeAndTransferActions.None;
                return ScrapeAndTransferActions.Media;
            }

            if (fileMustExist & addSemaClause)
                return ScrapeAndTransferActions.Add;

            if (fileMustExist & updateSemaClause)
                return ScrapeAndTransferActions.Update;

            if (fileMustExist && IsDocumentFile(fileInfo.FullPath))
                return ScrapeAndTransferActions.Document;

            if (fileMustExist && IsCodeFile(fileInfo.FullPath) || IsArchiveFile(fileInfo.FullPath))
            {
                if (IsCodeFile(fileInfo.FullPath))
                    return ScrapeAndTransferActions.Code;
                return ScrapeAndTransferActions.Scrape;
            }

            if (fileMustExist & isPdf)
                return ScrapeAndTransferActions.Pdf;

            return ScrapeAndTransferActions.None;
        }

        public static bool IsIgnoredFile(string path)
        {
            return false;
        }

        public enum ScrapeAndTransferActions
        {
            None,
            Scrape,
            Document,
            Media,
            Blob,
            Update,
            Add,
            Pdf,
            Transfer,
            Code,
            FileMissing
        }
    }
}
