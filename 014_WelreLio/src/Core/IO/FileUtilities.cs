/*
 * Provides file helpers around brain storage: deletes, moves and copies that log failures and
 * return a bool instead of throwing, chunked writes into partial files at a given offset,
 * unique-path generation, and adding files or streams to a DotNetZip output stream. Most strings
 * here, including constants, log messages, search patterns and format strings, are produced at
 * runtime by the private Unscramble routine rather than written as plain literals. Instance
 * members need a BrainPathProvider for locations and an INativeCoreUtilities to show folders,
 * while the static members need neither.
 */
namespace WelreLio.Core.IO {
    using System;
    using System.IO;
    using Ionic.Zip;
    using Ionic.Zlib;
    using WelreLio.Sys.Logging;
    public class FileUtilities {
        public const int MaxPathLength = 260;
        public const int MaxDirectoryPathLength = 247;

        private readonly BrainPathProvider pathProvider;
        private readonly INativeCoreUtilities nativeUtilities;
        private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("åÐÚ\u0084¿µ²\u008CÇ³\u0098\u008Cc#RrNLcNM1)>t'\u0001\u0003\u00130ååóþÅÕ", "ïçº\u001F«Ì?µ"));
        /// <summary>
        /// Each token is computed once, during type initialization, by passing its two arguments
        /// through Unscramble.
        /// </summary>
        public static readonly string Token01 = Unscramble(":yPS", "êú\u0085¨");
        public static readonly string Token02 = Unscramble("", "\u001A>÷\u0005{`é");
        public static readonly string Token03 = Unscramble("\u0084ÕÙË§", "Ï¼UÈq÷I-«Æ");
        public static readonly string Token04 = Unscramble("tD\nGX]$/\"", "ÀñA%\u007FUh");
        public static readonly string Token05 = Unscramble("", "");
        public static readonly string NoteFileBaseName = Unscramble("£\u009B\u008Ffy", "[û^8\u008A\u0084eòAã}Å[ârà");
        public static readonly string Token06 = Unscramble("", "\u0084UÎ*Õ³hÉtÈSb\u0088\u0086Ö");
        public static readonly string Token07 = Unscramble("ÁÇÙÙùåþ", "");
        public static readonly string Token08 = Unscramble("îæóöò\u008BÎÁÀ", "mB6\u009C³õW´2hË\u008A\u0011");
        public static readonly string Token09 = Unscramble(":", "\u0007gØ/Å");
        public static readonly string Token10 = Unscramble("", "ø©æ(\u009CI£");
        public static readonly string Token11 = Unscramble("ü", "T(_ÒF");
        public static readonly string Token12 = Unscramble("\u0094", "\u0093%×I'\u0087WÞÈ");
        public static readonly string Token13 = Unscramble("©", "à¥*0\u001DãùcÞ");
        public static readonly string Token14 = Unscramble("w", "");
        public static readonly string Token15 = Unscramble("kBF]H^6(&", "¹0\u008B¦2S");
        public static readonly string Token16 = Unscramble("", "à\u0017ÖvçòùÙu");
        public static readonly string Token17 = Unscramble("ÄØ´¤\u00A0\u00AD¿", "c¡ìÄ\u001EÓ\r");
        public static readonly string Token18 = Unscramble("", "OÉ\u009E-ãk");
        public static readonly string Token19 = Unscramble("ÐD\u007FurL\u0010d_[()", "");
        public static readonly string Token20 = Unscramble("Þµ\u008CgdzOJL]R", "ÐK\\x®A°ðÀ®°");
        public static readonly string Token21 = Unscramble("ï÷ïÉÄË\u009BÕ\u00AD¬¾", "ûÌ^d÷±ÔÐ²¹");

        /// <summary>
        /// The markdown and plain-text formats return NoteFileBaseName plus a format-specific
        /// extension. The two rich formats return an Unscramble result directly, without the base
        /// name. Any other enum value throws, with the format appended to the message.
        /// </summary>
        public static string GetNoteFileName(Notes.NoteFormat format) {
            string extension = null;
            switch (format) {
                case Notes.NoteFormat.MarkdownText:
                    extension = Unscramble("\u0081ÛÙ", "\u0094ûã;u£è");
                    break;
                case Notes.NoteFormat.PlainText:
                    extension = Unscramble("Óqtg", "iÚ}<LkÞ\u000F");
                    break;
                case Notes.NoteFormat.RichNoteWithNoParagraphGaps:
                case Notes.NoteFormat.RichNoteWithParagraphGaps:
                    return Unscramble("", "");
                default:
                    throw new Exception(Unscramble("\u00ADnl`zkM\n\u007FWK#\u0019-+\u0007I", "") + string.Format("{0}", format));
            }
            return NoteFileBaseName + extension;
        }

        public FileUtilities(BrainPathProvider pathProvider, INativeCoreUtilities nativeUtilities) {
            this.pathProvider = pathProvider;
            this.nativeUtilities = nativeUtilities;
        }

        /// <summary>
        /// Any exception from File.Delete is logged and turned into false. A path that does not
        /// exist does not throw in File.Delete, so it yields true.
        /// </summary>
        public static bool TryDeleteFile(string path) {
            try {
                File.Delete(path);
            } catch (Exception ex) {
                Logger.Error(LogMessage.Format(Unscramble("", "") + path + Unscramble("è\u0086ã", "") + string.Format("{0}", ex), Array.Empty<object>()));
                return false;
            }
            return true;
        }

        /// <summary>
        /// A directory that does not exist counts as success. A recursive delete is tried first,
        /// and only an UnauthorizedAccessException leads to a second attempt; any other failure is
        /// logged and returns false.
        /// </summary>
        public static bool TryDeleteDirectory(string path, bool clearReadOnly = true) {
            if (Directory.Exists(path)) {
                try {
                    Directory.Delete(path, true);
                } catch (UnauthorizedAccessException) {
                    try {
                        if (!clearReadOnly) {
                            // This rethrows the access error inside the inner try, so the inner
                            // catch logs it and returns false without touching any file
                            // attributes.
                            throw;
                        }
                        // Clears the read-only flag on every file in the tree, found through an
                        // unscrambled search pattern, because read-only files can block the
                        // recursive delete that follows.
                        foreach (string file in Directory.EnumerateFiles(path, Unscramble("\u007FrI", ""), SearchOption.AllDirectories)) {
                            FileInfo fileInfo = new FileInfo(file);
                            fileInfo.IsReadOnly = false;
                        }
                        Directory.Delete(path, true);
                    } catch (Exception ex) {
                        Logger.Error(LogMessage.Format(Unscramble("\u0090¶ÿ£\u0095\u0097\u009Es~xwq\u0006ZUHb*1\"9\r\u0018S\réáãó½ÐÙËÐ®\u00A0î¡³Ã\u008E\u0094\u0094esk5xJXT[K)?-{9", "óøÝ\u0007,=²") + path + Unscramble("8VS", "") + string.Format("{0}", ex), Array.Empty<object>()));
                        return false;
                    }
                } catch (Exception ex) {
                    Logger.Error(LogMessage.Format(Unscramble("\u007F+l\u0016\"\u0002\r\u001F\u0002\u0014ëå²îÁÔ\u008EÖÝ¶\u00AD¹¬ÿ\u0091\u0085\u009D\u0097f*ejfOCS\u001B6&p3;\t\t\u0007\u001F¡ìæäøÇßÝË¹ç\u0095", "") + path + Unscramble("\u0001YJ", "WÇñKÌT@8!ÉÄõ½*\"\u008C¿") + string.Format("{0}", ex), Array.Empty<object>()));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Derives a seed by adding the first four key characters and then XORs each character with
        /// (seed + index * 7) % 255; the % binds tighter than ^. For example, a seed of 100 gives
        /// index 2 the mask 114. Applying it again with the same key restores the input, since XOR
        /// undoes itself.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char c = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);

            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Writes content starting at position, so chunks can arrive in any order. The folder is
        /// created first because FileStream will not create missing directories.
        /// </summary>
        public void WriteFileChunk(Guid fileId, long position, Stream content) {
            Directory.CreateDirectory(pathProvider.GetPartialFileFolder(fileId));
            // OpenOrCreate does not truncate, so bytes beyond the written range stay in the file.
            // FileShare.None makes a concurrent writer to the same partial file fail instead of
            // interleaving.
            using (FileStream stream = new FileStream(pathProvider.GetPartialFilePath(fileId), FileMode.OpenOrCreate, FileAccess.Write, FileShare.None)) {
                // An existing file longer than position means earlier data is being overwritten.
                // This is only logged, with the current length, the overlap and the position, and
                // the write still goes ahead.
                if (stream.Length > position) {
                    Logger.Warning(LogMessage.Format(Unscramble("ÉëóÒÜÆØÚä¯·µ\u0094\u0086Î\u0093\u0095hn2uEIIATc#\"x", "^ç\u009E§\u000FÌ") + string.Format("{0:#,0}", stream.Length) + Unscramble("", "\u0003\u008DfØµGç]Q") + string.Format("{0:#,0}", stream.Length - position) + Unscramble("", "") + string.Format("{0:#,0}", position) + Unscramble("\u0086", "\"Õºõ¡"), Array.Empty<object>()));
                }
                // A position past the current end makes the file grow to reach it. Content is
                // copied from its own current position to its end.
                stream.Position = position;
                content.CopyTo(stream);
            }
        }

        public void OpenBrainsFolder() {
            nativeUtilities.OpenInFileBrowser(pathProvider.GetBrainsRootPath());
        }

        public void OpenBrainFolder(Brain brain) {
            nativeUtilities.OpenInFileBrowser(pathProvider.GetBrainFolderPath(brain.Id));
        }

        /// <summary>
        /// Returns the path unchanged when neither a file nor a directory exists there. Otherwise
        /// it tries numbered names, starting at 2, built from the name without extension, the
        /// number and the extension through an unscrambled format string, until one is free. For
        /// example, an existing "a.txt" leads to candidates numbered 2, 3 and so on.
        /// </summary>
        public static string GetUniquePath(string path) {
            if (!File.Exists(path) && !Directory.Exists(path)) {
                return path;
            }

            string directoryName = Path.GetDirectoryName(path);
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
            string extension = Path.GetExtension(path);
            string candidatePath;
            int number = 1;
            do {
                number++;
                string candidateName = string.Format(Unscramble("«ç£Å\u0097Â\u0087y;m", "\n3\u0098ú^³îm3£5\u0084"), fileNameWithoutExtension, number, extension);
                candidatePath = Path.Combine(directoryName, candidateName);
            } while (File.Exists(candidatePath) || Directory.Exists(candidatePath));
            return candidatePath;
        }

        /// <summary>
        /// Neither call overwrites, so an existing destination makes the call fail. That failure,
        /// like any other, is logged with both paths and returns false.
        /// </summary>
        public static bool TryMoveOrCopyFile(string sourcePath, string destinationPath, bool move) {
            try {
                if (move) {
                    File.Move(sourcePath, destinationPath);
                } else {
                    File.Copy(sourcePath, destinationPath);
                }
                return true;
            } catch (Exception ex) {
                Logger.Error(LogMessage.Format(Unscramble("", "²R{I%¥w1"), new object[] { sourcePath, destinationPath, ex.ToString() }));
                return false;
            }
        }

        /// <summary>
        /// Refuses a source that is a file or missing, and a destination that already exists as a
        /// directory or a file. Because of these checks, the cleanup at the end only ever deletes a
        /// destination this call created.
        /// </summary>
        public static bool TryMoveDirectory(string sourcePath, string destinationPath, bool deleteSource = true, bool disableCopyFallback = false, bool forceCopy = false) {
            if (File.Exists(sourcePath)) {
                Logger.Error(LogMessage.Format(Unscramble("åÌÚÕ\u00AD½ðº±\u0093\u0089Ó¡y9mJ>QC\u0013a:y2\u000BsD8\u001D\u000CòäëµõÐ\u008AÐ\u0098Ù¯¡±õ", "¿Ì\u0084\u0095ë?-b©\\iic:"), new object[] { sourcePath, destinationPath }));
                return false;
            }
            if (!Directory.Exists(sourcePath)) {
                Logger.Error(LogMessage.Format(Unscramble(":áéàúè\u0083ÇÞÎÚæ\u0096¯ë\u009F´Ð\u0083\u0091&Vo*_t\u001E\u0017m*9!9\u0004H\u000B\u0019\u0018÷«üöÔ\u0087ËÍÕ°¾ÿ", ""), new object[] { sourcePath, destinationPath }));
                return false;
            }
            if (Directory.Exists(destinationPath)) {
                Logger.Error(LogMessage.Format(Unscramble("\u0016=\r\u0004\u001E\u000C_ëââþ\u0082òË\u0087Ã\u0098ì§µÁ³\u0094Ç\u0080X\"3^D[[_S%?;6\u000EG\u000B\r\u0015ðþâ¶", ""), new object[] { sourcePath, destinationPath }));
                return false;
            }
            if (File.Exists(destinationPath)) {
                Logger.Error(LogMessage.Format(Unscramble("ÝÄÂÝÕµè¢¹«\u0081Ë©\u00821uR6iK\u000BiBq:\u0013{|'\u000F\u0002\u000C\u0016èìàòÍÇ\u0090ÒÆ¬¿§©Á\u0089\u0081\u0092Ýl\u007F3{\u0001NFZXj", "âç»\u0018o´Ôc\u00ADö9L"), new object[] { sourcePath, destinationPath }));
                return false;
            }
            DirectoryInfo sourceInfo = new DirectoryInfo(sourcePath);
            DirectoryInfo destinationInfo = new DirectoryInfo(destinationPath);
            bool success = false;
            IOException moveException = null;
            // Keeping the source rules out a rename, so the copy path is used.
            if (!deleteSource) {
                forceCopy = true;
            }
            if (!forceCopy) {
                try {
                    Directory.Move(sourcePath, destinationPath);
                    success = true;
                } catch (IOException ex) {
                    moveException = ex;
                    Logger.Error(LogMessage.Format(Unscramble("\u0098À´\u0097\u0081\u0099i%[Ve_MPL7#>6\u007F\u0011\u000C\u0007[áèåðöÑ\u008CÄÒ¨¤ªö©\u0096\u0092\u009B\u0097f({y=IDD\\`\u001C5e!>J\u0005\u0017_Ýö¥æÿ\u0087\u0090çÑ¶¿º¸\u008D\u0091Ï\u0098\u0092q,grD\u0008\\WP!k$6\u000C\u0012\u0003\u0010R£ËåìúËÝÀÒ¬®ð£±Å\u0081\u009C\u008Cg)uyjLXZ_2h&89\r\u001D\u001B\u001Dõæâùå\u008D\u008AôÀÜ£½\u00A0²\u008D\u0087Ð\u009A\u009Bu~u|G\u0013\u0010L\u000C8", "\u0098£Å×¸³m\u009F\u0085ôè¤È"), new object[] { sourcePath, destinationPath, moveException.Message }));
                } catch (Exception ex) {
                    Logger.Error(LogMessage.Format(Unscramble("", "Æó\u0088`O"), new object[] { sourcePath, destinationPath, ex.Message }));
                }
            }
            // && binds tighter than ||, so copying runs when forced, or when the rename hit an
            // IOException and the fallback is allowed.
            if (forceCopy || !disableCopyFallback && moveException != null) {
                Directory.CreateDirectory(destinationInfo.FullName);
                try {
                    foreach (string directory in Directory.EnumerateDirectories(sourcePath, Unscramble("\u000E", "8\t\u0006ÜK"), SearchOption.AllDirectories)) {
                        // The relative part is cut from the enumerated path by skipping the
                        // source's full path and one separator. For example, "C:\s\x\y" under
                        // "C:\s" gives "x\y".
                        string relativePath = directory.Substring(sourceInfo.FullName.Length + 1);
                        Directory.CreateDirectory(Path.Combine(destinationInfo.FullName, relativePath));
                    }
                    foreach (string file in Directory.EnumerateFiles(sourcePath, Unscramble("\u000E", ""), SearchOption.AllDirectories)) {
                        string relativePath = file.Substring(sourceInfo.FullName.Length + 1);
                        string destFileName = Path.Combine(destinationInfo.FullName, relativePath);
                        // File.Copy without overwrite throws if a target already exists, which
                        // ends the copy as a failure.
                        File.Copy(file, destFileName);
                    }
                    success = true;
                } catch (Exception ex) {
                    Logger.Error(LogMessage.Format(Unscramble("\u009F\u008BÌ¶\u0082al`cwJB\u0013M ;o5<\u0011\u000C\u001A\r\u00A0ðæüðÆ\u008AÅÊÆ¯£³û\u0096\u0086Ð\u009A\u0091ph4rLMYAW!926A\r\u0001\u0002\u0014ðâ÷ê\u0080ÁÜÚÑã\u0091ªè¢»Í\u0080\u0094#Qj)b{\u0003\u0014~:*5'*\u000C\u0003\u001DZìíüåüÃÎ\u0088\u0099»õ³", "µ7\u0011à#F\u0095+"), new object[] { sourcePath, destinationPath, ex.Message }));
                }
            }
            // On success the source is removed only when deleteSource is set, and the result of
            // that delete is ignored. On failure, the partly built destination is removed.
            if (success) {
                if (deleteSource) {
                    TryDeleteDirectory(sourcePath);
                }
            } else {
                TryDeleteDirectory(destinationPath);
            }
            return success;
        }

        /// <summary>
        /// The file stream stays open only while its bytes are copied into the entry.
        /// </summary>
        public static void AddZipEntry(ZipOutputStream zipStream, string entryName, string filePath) {
            using (FileStream fileStream = File.OpenRead(filePath)) {
                AddZipEntry(zipStream, entryName, fileStream);
            }
        }

        /// <summary>
        /// PutNextEntry starts a new entry, and the bytes written afterwards become its data. The
        /// compression level is set only when one is given; otherwise the entry keeps the level the
        /// stream assigned. Content is read in 4096-byte blocks from its current position until
        /// Read returns 0.
        /// </summary>
        public static void AddZipEntry(ZipOutputStream zipStream, string entryName, Stream content, CompressionLevel? compressionLevel = null) {
            ZipEntry zipEntry = zipStream.PutNextEntry(entryName);
            if (compressionLevel.HasValue) {
                zipEntry.CompressionLevel = compressionLevel.Value;
            }
            byte[] buffer = new byte[4096];
            int bytesRead;
            while ((bytesRead = content.Read(buffer, 0, buffer.Length)) > 0) {
                zipStream.Write(buffer, 0, bytesRead);
            }
        }
    }
}
