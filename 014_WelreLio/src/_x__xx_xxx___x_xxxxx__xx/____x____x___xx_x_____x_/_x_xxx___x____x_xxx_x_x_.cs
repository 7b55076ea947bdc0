/*
 * Provides file-system helpers: deleting a file, deleting a folder tree, copying or moving a file,
 * moving a folder with a copy fallback, and writing a stream into a zip entry. Instance methods
 * use the folder locator, sync data store and native utilities passed to the constructor to open
 * folders and to write a source stream into stored data at a given offset. A static constructor
 * sets the logger and the public string fields through DecodeString before any member runs. Most
 * helpers catch their own exceptions, log them and return false, while the zip writer and the
 * stored-data write let a final failure propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using ICSharpCode.SharpZipLib.Zip;

using Newtonsoft.Json;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_
{
    public class _x_xxx___x____x_xxx_x_x_
    {
        /// <summary>
        /// Shared by every static and instance method for warnings and errors; it is assigned once
        /// in the static constructor.
        /// </summary>
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Log;

        /// <summary>
        /// These public strings are filled only by the static constructor, so reading them from
        /// outside before the type is initialised still triggers that constructor first.
        /// </summary>
        public static readonly string __xx____x______xxxxx___;

        public static readonly string _xx____x_x_xx_x_x___x___;

        public static readonly string __x_x_x_x_xx_x__xx__x__x;

        public static readonly string ___xxx_xxxx__xx___xxx_x_;

        public static readonly string _xxxxxx_xxxx____x__x_xxx;

        public static readonly string __x___x_xx_______xxx____;

        public static readonly string ___xx__x_xxxxxx__x_x___;

        public static readonly string _xx__x_xx_x_xxx_x__xxxxx;

        public static readonly string __x_x_xx________xxxxx_xx;

        public static readonly string __x_x__xx_x_x_x__xxxxx;

        public static readonly string _x_____xx________xxxx;

        public static readonly string _xxxx_xxx_x_xxxxx_x_x_xx;

        public static readonly string _xx_xxxxx_xxxxxxxx_xxxx_;

        public static readonly string ____x_xxxx_xx____x_____;

        public static readonly string _x_xx___xxxxxx_xx_x_;

        public static readonly string ____xx___xx_x__xx_xxx_xx;

        public static readonly string ____x__xx___x_x__xxxxx;

        public const int _x_x_x______x__x_____xxx = 260;

        public const int _xx_x__xx____x_xx_x_x__ = 247;

        /// <summary>
        /// Gives the folder paths opened by the two folder-opening methods.
        /// </summary>
        private readonly ___xxxxxxx_xxxxxx_xx_x_x _folderLocator;

        /// <summary>
        /// Gives the writable stream used by the positional write method.
        /// </summary>
        private readonly WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___.ISyncDataStore _syncDataStore;

        private readonly INativeCoreUtilities _nativeCoreUtilities;

        /// <summary>
        /// Runs once per process before first use of the type; each string field is produced by
        /// DecodeString from two literal arguments.
        /// </summary>
        static _x_xxx___x____x_xxx_x_x_()
        {
            Log = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("", ""));
            __xx____x______xxxxx___ = DecodeString("", "\u0089Ë6Ú");
            _xx____x_x_xx_x_x___x___ = DecodeString("LxtzU", "lþ<bôØ&»Myn\u009EÜ\u007Fw");
            __x_x_x_x_xx_x__xx__x__x = DecodeString("", "");
            ___xxx_xxxx__xx___xxx_x_ = DecodeString("\u009E\u009E/`}vy@_", ",¿×0&");
            _xxxxxx_xxxx____x__x_xxx = DecodeString("", "");
            __x___x_xx_______xxx____ = DecodeString("B|nD[", "");
            ___xx__x_xxxxxx__x_x___ = DecodeString("ÇöóÍ\u0084ÁÖØ", "åNÖ\u0083dÈ²}éÍfàÆ");
            _xx__x_xx_x_xxx_x__xxxxx = DecodeString("", "N¨Ë(Ó\u001D2");
            __x_x_xx________xxxxx_xx = DecodeString("\u0013éîõ÷\u008CËÂÍ", "");
            __x_x__xx_x_x_x__xxxxx = DecodeString("", "");
            _x_____xx________xxxx = DecodeString("ÙÔÐ¯º°¨º\u0094", "\u009FÑFö*`");
            _xxxx_xxx_x_xxxxx_x_x_xx = DecodeString("I$ ?*\0\u0018\n\u0004Sôåõ", "À@ôHj©6cÕJà¡L");
            _xx_xxxxx_xxxxxxxx_xxxx_ = DecodeString("A_1'=\"\u0002", "\\Cr!ü\u009E\u007Fr1È1R\u0082");
            ____x_xxxx_xx____x_____ = DecodeString("ÉÕÏ£çº¤±\u008B", "");
            _x_xx___xxxxxx_xx_x_ = DecodeString("", "ÍÃ\u0097\u0003Â¨/¦õ");
            ____xx___xx_x__xx_xxx_xx = DecodeString("ÐD\u007FurL}XRS ", "®èôrv");
            ____x__xx___x_x__xxxxx = DecodeString("\u001AàúúùÄ\u0086ÆØÛ«", "qÝ]Ñ£Ó\u008E");
            // Registers the code-pages provider process-wide, so Encoding.GetEncoding can return
            // legacy code-page encodings that .NET Core does not include by default.
            global::System.Text.Encoding.RegisterProvider(global::System.Text.CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Maps a note format to a string suffix. Markdown and plain text get their piece prepended
        /// with the shared static field; both rich formats return their own string with no prefix.
        /// Any other enum value, including an undefined cast integer, throws.
        /// </summary>
        public static string _x_xx_xxxxx____x__x____x(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxxx____x_x_x___xx_ noteFormat)
        {
            string text = null;
            switch (noteFormat)
            {
                case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxxx____x_x_x___xx_.MarkdownText:
                    text = DecodeString("ºöÆ", "SüHûá¾¼Ó");
                    break;
                case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxxx____x_x_x___xx_.PlainText:
                    text = DecodeString("2WRE", "");
                    break;
                case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxxx____x_x_x___xx_.RichNoteWithNoParagraphGaps:
                case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxxx____x_x_x___xx_.RichNoteWithParagraphGaps:
                    // Returns at once, so the shared prefix added after the switch is skipped for
                    // rich formats.
                    return DecodeString("", "&\u001EÖ6Z\u0012r");
                default:
                    // The message ends with the enum's text form, which is its number when the
                    // value is undefined.
                    throw new global::System.Exception(string.Concat(DecodeString("ZxvJDEW`\t!!97\u0013\u0001\u001D_", "·\u0011Yìé\u0005³\rL"), $"{noteFormat}"));
            }
            return __x___x_xx_______xxx____ + text;
        }

        public _x_xxx___x____x_xxx_x_x_(___xxxxxxx_xxxxxx_xx_x_x folderLocator, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___.ISyncDataStore syncDataStore, INativeCoreUtilities nativeCoreUtilities)
        {
            _folderLocator = folderLocator;
            _syncDataStore = syncDataStore;
            _nativeCoreUtilities = nativeCoreUtilities;
        }

        /// <summary>
        /// Returns true when File.Delete completes, which includes a missing file because
        /// File.Delete does not throw in that case; any exception is logged with the path and turns
        /// into false.
        /// </summary>
        public static bool ___xx_____x_x_xxxx_xx_x(string filePath)
        {
            try
            {
                global::System.IO.File.Delete(filePath);
            }
            catch (global::System.Exception ex)
            {
                Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(DecodeString("£\u0087Ð²\u0086ehdoKF^\u0017I$?s9\0\u001D\u0008\u001E\t¤üúðÌÂ\u008EÁÎº£¿¿ÿ\u0092\u0082Ô\u009Ffftlz\u0006K]W'i\u000B", "i\u0098\u0095K"), filePath, DecodeString("o\u0003`", "!»Ûy\u0093à;"), $"{ex}"), global::System.Array.Empty<object>()), 78);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A folder that does not exist counts as success. Otherwise it tries a recursive delete,
        /// and on an access error it clears the read-only flag on matching files and tries once
        /// more. Every other failure is logged and returns false.
        /// </summary>
        public static bool __x__x_x_x_xxxxx___xxx__(string folderPath, bool clearReadOnly = true)
        {
            if (global::System.IO.Directory.Exists(folderPath))
            {
                try
                {
                    global::System.IO.Directory.Delete(folderPath, recursive: true);
                }
                catch (global::System.UnauthorizedAccessException)
                {
                    try
                    {
                        if (!clearReadOnly)
                        {
                            // The rethrow happens inside the inner try, so it is caught by the
                            // inner handler below, logged, and the method returns false instead of
                            // propagating.
                            throw;
                        }
                        foreach (string file in global::System.IO.Directory.EnumerateFiles(folderPath, DecodeString("ìãþ", "xJq\u0092"), global::System.IO.SearchOption.AllDirectories))
                        {
                            // Setting IsReadOnly on a FileInfo changes the file's attributes at
                            // once; the object itself is not needed afterwards.
                            global::System.IO.FileInfo fileInfo = new global::System.IO.FileInfo(file)
                            {
                                IsReadOnly = false
                            };
                        }
                        // Only one retry is made. If the delete still fails, the inner handler
                        // logs it and returns false.
                        global::System.IO.Directory.Delete(folderPath, recursive: true);
                    }
                    catch (global::System.Exception ex2)
                    {
                        Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(DecodeString("èÞ\u0097û½¯¶ª\u0095\u0081\u0080\u0098Ýrm`:BIZQU0k%1\t\u000B\u000BU\u0008ñóøöø\u0086ÙÛ\u009B¦¬¼²ª\u0080Ì\u0097\u0093plscqWU\u0013a", ""), folderPath, DecodeString("\taB", "»Ì'¤qß\u008C|c)\u008E×"), $"{ex2}"), global::System.Array.Empty<object>()), 100);
                        return false;
                    }
                }
                catch (global::System.Exception ex3)
                {
                    Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(DecodeString("qY\u001E\040?\u0011\u001C\u0006\u0019\u0013¤üóê\u0080ÄÏÀÛ«¾ñ¯·\u008F\u0081\u0091ÛwxhqqA\r@Tb-5;;\u0011\tS\u001EèúêõéËÙË\u0099\u009B", ""), folderPath, DecodeString("÷\u008B\u0098", "7åh%\u008AùÛ"), $"{ex3}"), global::System.Array.Empty<object>()), 104);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Performs up to maxRetries + 1 attempts and sleeps after every failure, including the
        /// last. For example, maxRetries 5 with a 100 ms delay gives six attempts and 600 ms of
        /// sleeping before the sixth exception is rethrown.
        /// </summary>
        private static void RetryAction(int maxRetries, int delayMilliseconds, global::System.Action action)
        {
            int num = 0;
            while (true)
            {
                try
                {
                    action();
                }
                catch (global::System.Exception)
                {
                    global::System.Threading.Thread.Sleep(delayMilliseconds);
                    num++;
                    if (num > maxRetries)
                    {
                        throw;
                    }
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Opens a write stream for the given id, retrying the open. It then seeks to position and
        /// copies the whole source from its current position. The stream is always disposed, and
        /// exceptions from the open or the copy propagate to the caller.
        /// </summary>
        public void _xxxxxxx__x_xxxxxx__xxxx(global::System.Guid id, long position, global::System.IO.Stream source)
        {
            global::System.IO.Stream stream = null;
            try
            {
                RetryAction(5, 100, delegate
                {
                    // The lambda assigns the captured local, so after RetryAction returns normally
                    // the stream is the one from the successful attempt.
                    stream = _syncDataStore._x_xx_x_____x_x_x___xx(id, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xx__x_x_xx_x_x___.____x___xx__xx__x_x__x__, __x_x__xx_x_x_x__xxxxx, global::System.IO.FileAccess.Write, 0L, 0L);
                });
                // A stream already longer than the target offset is only logged with its length,
                // the byte excess and the offset. The write still goes ahead and overwrites from
                // that offset.
                if (stream.Length > position)
                {
                    Log.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(new string[] { DecodeString("ÏéñìÒÄÚÜâ\u00ADµ»ª\u0084Ì\u0095\u0093nl0{{KKGRa!<v", "¹Þ\u0084m1¸"), $"{stream.Length:#,0}", DecodeString("qF$\u0013\u0015íûùùù\u0085ÀÒÉµè", ""), $"{stream.Length - position:#,0}", DecodeString("\u0014Y;=5$~\u0003\u0003\u0001Zà¨ÿùîÍßÛÖ®ç¡³ü", "[BÎÇØÑ§ù"), $"{position:#,0}", DecodeString("3", "") }), global::System.Array.Empty<object>()), 137);
                }
                stream.Position = position;
                source.CopyTo(stream);
            }
            finally
            {
                // The null check is needed because every open attempt may have thrown before the
                // stream was assigned.
                stream?.Dispose();
            }
        }

        /// <summary>
        /// Sums the key's first four characters into one char c, then XORs each character i with (c
        /// + 7·i) mod 255. With c = 300, for example, character 0 is XORed with 45 and character 1
        /// with 52. Applying it again with the same key restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((uint)array[i] ^ (uint)((c + i * 7) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// Asks the native utilities to open the folder the locator returns from its parameterless
        /// method.
        /// </summary>
        public void _____x_x_x__x__x___x___()
        {
            _nativeCoreUtilities.OpenFolder(_folderLocator.__x_x__xxxx_x___xxxx__x());
        }

        /// <summary>
        /// Opens the folder the locator derives from a single property of the item.
        /// </summary>
        public void ____xxx__x_x____xxxxx_(_xx_x___xx__xx___x__ item)
        {
            _nativeCoreUtilities.OpenFolder(_folderLocator._xx__x___x_xx_____x__x_(item._xx_xx__xxx___xxxx_xxx_x));
        }

        /// <summary>
        /// File.Copy and File.Move are called without an overwrite flag, so an existing destination
        /// raises an exception. That exception is logged with both paths and returned as false.
        /// </summary>
        public static bool _x_xx___x_x__x_x__x__x_(string sourcePath, string destinationPath, bool move)
        {
            try
            {
                if (move)
                {
                    global::System.IO.File.Move(sourcePath, destinationPath);
                }
                else
                {
                    global::System.IO.File.Copy(sourcePath, destinationPath);
                }
                return true;
            }
            catch (global::System.Exception ex)
            {
                Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("?âäÿ÷ë\u0086ÀÛÍ§é\u008B¬î\u0098±Ó\u008Em)Kl/Xq\u0013a:z2\u000B", "\u001C6ê?ô*\u0012À"), new object[3] { sourcePath, destinationPath, ex.ToString() }), 176);
                return false;
            }
        }

        /// <summary>
        /// Rejects the call with a logged false when the source is a file or missing, or when the
        /// destination already exists as a folder or file. It then tries a rename-style
        /// Directory.Move. It falls back to a per-file copy when forced to or after an IOException.
        /// On success it removes the source if asked; on failure it removes whatever destination
        /// was created.
        /// </summary>
        public static bool __x____xxxxx______xxxxxx(string sourceFolder, string destinationFolder, bool deleteSource = true, bool noCopyFallback = false, bool forceCopy = false)
        {
            if (global::System.IO.File.Exists(sourceFolder))
            {
                Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("x#'>8*E\u0001\u001C\u000Cä¨Ôí\u00ADÙö\u0092Í¯ç\u0095®í\u009E·ßØSh{g\u007FF\nXK\u001F'm22\u000E\u000C^", "\r\u0008×N\u0088O=÷"), new object[2] { sourceFolder, destinationFolder }), 184);
                return false;
            }
            if (!global::System.IO.Directory.Exists(sourceFolder))
            {
                Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "Û\u0080\u0001ã|¥é"), new object[2] { sourceFolder, destinationFolder }), 188);
                return false;
            }
            if (global::System.IO.Directory.Exists(destinationFolder))
            {
                Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "g\u0095\u001DX}´ºgKÙ\u0002C2Ï"), new object[2] { sourceFolder, destinationFolder }), 192);
                return false;
            }
            if (global::System.IO.File.Exists(destinationFolder))
            {
                Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString(">ååüöÔ\u0087ÃÚÊ¦ê\u008A£ï\u009B°Ô\u008Fl*Jc.[p\u001A\u001B\u0006,##7\u000B\r\u0007\u0013îæ¯óåÍØÆÊà¦\u00A0±ü\u008A\u0099Ñ\u0099 agyy\r", "¥ç\u0086izèÖ\u0004"), new object[2] { sourceFolder, destinationFolder }), 196);
                return false;
            }
            global::System.IO.DirectoryInfo directoryInfo = new global::System.IO.DirectoryInfo(sourceFolder);
            global::System.IO.DirectoryInfo directoryInfo2 = new global::System.IO.DirectoryInfo(destinationFolder);
            bool flag = false;
            global::System.IO.IOException ex = null;
            // Keeping the source can only be done by copying, because a move would remove it.
            if (!deleteSource)
            {
                forceCopy = true;
            }
            if (!forceCopy)
            {
                try
                {
                    global::System.IO.Directory.Move(sourceFolder, destinationFolder);
                    flag = true;
                }
                catch (global::System.IO.IOException ex2)
                {
                    // Only an IOException is remembered, and only that opens the copy fallback.
                    // Any other exception is logged and leaves the result false.
                    ex = ex2;
                    Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", ""), new object[3] { sourceFolder, destinationFolder, ex.Message }), 217);
                }
                catch (global::System.Exception ex3)
                {
                    Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "X;W\u009Ev±TÄ\u0094K"), new object[3] { sourceFolder, destinationFolder, ex3.Message }), 219);
                }
            }
            // The copy runs when forced, or after an IOException from the move unless
            // noCopyFallback is set.
            if (forceCopy || (!noCopyFallback && ex != null))
            {
                global::System.IO.Directory.CreateDirectory(directoryInfo2.FullName);
                try
                {
                    // Subfolders are created first so that empty folders also appear at the
                    // destination and every file copy below has its parent folder.
                    foreach (string text in global::System.IO.Directory.EnumerateDirectories(sourceFolder, DecodeString("\u0003", "\u0002E\\\u00851"), global::System.IO.SearchOption.AllDirectories))
                    {
                        // Strips the source root and its separator. For example, with source C:\a
                        // (length 4) and entry C:\a\b\c.txt, Substring(5) gives b\c.txt, which is
                        // then joined onto the destination root.
                        string path = text.Substring(directoryInfo.FullName.Length + 1);
                        global::System.IO.Directory.CreateDirectory(global::System.IO.Path.Combine(directoryInfo2.FullName, path));
                    }
                    foreach (string text2 in global::System.IO.Directory.EnumerateFiles(sourceFolder, DecodeString("á", ""), global::System.IO.SearchOption.AllDirectories))
                    {
                        string path2 = text2.Substring(directoryInfo.FullName.Length + 1);
                        string text3 = global::System.IO.Path.Combine(directoryInfo2.FullName, path2);
                        // Copies without overwrite. Any failure stops the whole copy, leaves the
                        // result false, and the partial destination is deleted below.
                        global::System.IO.File.Copy(text2, text3);
                    }
                    flag = true;
                }
                catch (global::System.Exception ex4)
                {
                    Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", ""), new object[3] { sourceFolder, destinationFolder, ex4.Message }), 242);
                }
            }
            // When the move or copy succeeded, the source is removed unless it is being kept. When
            // it failed, the destination tree is deleted, and that delete returns true if the
            // folder was never created.
            if (flag)
            {
                if (deleteSource)
                {
                    __x__x_x_x_xxxxx___xxx__(sourceFolder);
                }
            }
            else
            {
                __x__x_x_x_xxxxx___xxx__(destinationFolder);
            }
            return flag;
        }

        /// <summary>
        /// Opens the file read-only and writes it as one entry at compression level 6. The using
        /// declaration closes the file when the method returns, including when the write throws.
        /// </summary>
        public static void ___x__x_xxxxx____xxxx_(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, string entryName, string filePath)
        {
            using global::System.IO.FileStream fileStream = global::System.IO.File.OpenRead(filePath);
            ___x__x_xxxxx____xxxx_(zipStream, entryName, fileStream, 6);
        }

        /// <summary>
        /// Starts a new entry, sets the level, copies the source in 50,000-byte chunks and closes
        /// the entry. The zip stream stays open for more entries and remains the caller's to finish
        /// and dispose.
        /// </summary>
        public static void ___x__x_xxxxx____xxxx_(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, string entryName, global::System.IO.Stream source, int compressionLevel = 6)
        {
            // ZipEntry.CleanName turns the given name into zip form, with forward slashes and no
            // drive or leading separator.
            ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(ICSharpCode.SharpZipLib.Zip.ZipEntry.CleanName(entryName));
            zipStream.PutNextEntry(zipEntry);
            zipStream.SetLevel(compressionLevel);
            byte[] array = new byte[50000];
            int num;
            while ((num = source.Read(array, 0, array.Length)) > 0)
            {
                int num2 = 0;
                bool flag = false;
                int num3 = 1000;
                // Each chunk gets up to nine write attempts. The waits after the first eight
                // failures are 1, 2, 4, 8, 16, 30, 30 and 30 seconds (32 capped to 30), 121 s in
                // total, before the ninth failure is rethrown.
                while (num2 <= 8 && !flag)
                {
                    try
                    {
                        zipStream.Write(array, 0, num);
                        flag = true;
                    }
                    catch (global::System.Exception ex)
                    {
                        // The ninth failure is not logged or slept on; it propagates and leaves
                        // the entry unfinished.
                        if (num2 == 8)
                        {
                            throw;
                        }
                        Log.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(new string[] { DecodeString("", ""), $"{ex}", DecodeString("1wq\u0006_QO00p", "'\u0002?¨"), $"{num2}", DecodeString("", "XWý\u000CFøà"), $"{num3}", DecodeString("w?\u000B\u0008S\rèäã¶ïÁßÀÀî", "t\u000B»\u001CÆðÔ¨Ã\u00AD") }), global::System.Array.Empty<object>()), 294);
                        global::System.Threading.Thread.Sleep(num3);
                        num2++;
                        num3 = global::System.Math.Min(num3 * 2, 30000);
                    }
                }
                // Logs only for chunks that needed at least one retry, and reports how many
                // retries were made.
                if (num2 > 0)
                {
                    Log.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(DecodeString("[A_yH0;'-3\u0013\u001C\u0010\u001Dî¤ÆêöÒÈ\u0094É§ª¿¡»\u0097\u0089\u0097Úwzyyy\u0005", "\u008C/µ¯"), $"{num2}", DecodeString("", "\u0004duåñu\u008Bµ6")), global::System.Array.Empty<object>()), 302);
                }
            }
            // Closing the entry finishes its compressed data, so the next PutNextEntry on the same
            // stream starts cleanly.
            zipStream.CloseEntry();
        }
    }
}
