/*
 * Gathers file-system helpers for a storage layer. Static methods delete, move or copy files and
 * directories, and report failure as a false result plus a log entry instead of an exception. One
 * instance method writes a stream into sync data at an offset, and two static helpers add stream
 * contents to a SharpZipLib zip archive, retrying failed writes. Every literal text, from the
 * public name fields to log messages, is produced at run time by DecodeString from a pair of
 * strings. The constructor sets the instance collaborators once; TryMoveDirectory relies on
 * TryDeleteDirectory to clean up either side after a move or copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.DataAccess;
using WelreLio.NativeCore.Sys;
using WelreLio.Utilities;

namespace WelreLio.DataAccess
{
    public class StorageFileUtilities
    {
        /// <summary>
        /// Shared by every static and instance method; it is created during type initialization,
        /// before the static constructor body runs, because field initializers come first.
        /// </summary>
        private static readonly _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Logger = _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(DecodeString("", "H:<\u001F¶\u007Fo±Ä"));

		/// <summary>
		/// These public names are decoded once, in textual order, when the type is first
		/// initialized. SyncDataFileName is the file name WriteSyncDataAt asks the sync store to
		/// open, and NotesFileBaseName is the prefix GetNotesFileName puts before the plain and
		/// Markdown suffixes.
		/// </summary>
		public static readonly string KnownName01 = DecodeString("Ý\u0098ps", "");
		public static readonly string KnownName02 = DecodeString("ÙÏÁÑÈ", "õ4Æ®ªv\t\u0080à9\u001E8");
		public static readonly string KnownName03 = DecodeString(",mqc\u007F", "");
		public static readonly string KnownName04 = DecodeString("ÊÊ\u0098Õ®«¶½¬", "");
		public static readonly string KnownName05 = DecodeString("E}mET", "ô\u0014<ÅI");
		public static readonly string NotesFileBaseName = DecodeString("Ûó×ÏÂ", "Ê+NQ/¿");
		public static readonly string KnownName07 = DecodeString("On{u\u000CY^P", "\"7TX7\u0093i\u0086&b5Ïºü");
		public static readonly string KnownName08 = DecodeString("", "ÔÆÞóg");
		public static readonly string KnownName09 = DecodeString("", "(ðõÖâÐ3\u000B\u001D\u009D");
		public static readonly string SyncDataFileName = DecodeString("", "");
		public static readonly string KnownName11 = DecodeString("}ptsVLD^0", "Ù¹\u009AÛ¥X\u00016ó");
		public static readonly string KnownName12 = DecodeString("", "");
		public static readonly string KnownName13 = DecodeString("hDX@DI\u001B", "RæÍ\u0013Ù£\u00856");
		public static readonly string KnownName14 = DecodeString("óÿÑÍ\u009DÐ²§¡", "·\u0017²\u0016ó;§´a");
		public static readonly string KnownName15 = DecodeString("I,\u0007\u001Dêä¨Ì÷ÃÀÑ", "\u008Ed\u001EV«<:»o");
		public static readonly string KnownName16 = DecodeString(")Lg}JDePZ+(", "");
		public static readonly string KnownName17 = DecodeString("ÃËÃÕ\u00A0¯ÿ±±\u0080\u0082", "");
		/// <summary>
		/// 260 equals the classic Windows MAX_PATH length for a full path.
		/// </summary>
		public const int MaxPathLength = 260;
		public const int MaxDirectoryPathLength = 247;

        private readonly _xxxxx_x__xx___xxxx_ _storage;
        /// <summary>
        /// Only WriteSyncDataAt uses it, to open the sync data stream for writing.
        /// </summary>
        private readonly _xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.ISyncDataStore _syncDataStore;
        private readonly INativeCoreUtilities _nativeCoreUtilities;

		static StorageFileUtilities()
		{
			// Registers the code-page encoding provider so Encoding.GetEncoding can return legacy
			// code pages on .NET Core and later; it runs once per process, after the static field
			// initializers above.
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		}

		/// <summary>
		/// Plain and Markdown kinds get NotesFileBaseName plus a kind-specific suffix. Both rich
		/// kinds share one fixed name, and any other value throws with the kind appended to the
		/// message.
		/// </summary>
		public static string GetNotesFileName(_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind format)
        {
            string text = null;
            switch (format)
            {
                case _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.MarkdownText:
                    text = DecodeString("Ðki", "¥ø¤»h©\u008DØ");
                    break;
                case _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.PlainText:
                    text = DecodeString("H\u0019\u000C\u000F", "M½âxÎåÜ=");
                    break;
                case _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.RichNoteWithNoParagraphGaps:
                case _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.RichNoteWithParagraphGaps:
                    // Returns directly, so the rich kinds skip the NotesFileBaseName prefix added
                    // below.
                    return DecodeString("\u009F\u0097tb};tWG]", "ÂB¶6t.\u0089");
                default:
                    throw new Exception(DecodeString("¦\u0094ig\u007F`p\u0005b\\N$\u001C6&8D", "\u008F\u0003â~") + format);
            }

            return NotesFileBaseName + text;
        }
        /// <summary>
        /// XORs each character with a mask built from the key, so applying it twice with the same
        /// key gives back the input. Only the sum of the key's first four characters matters, cut
        /// to 16 bits by the char cast. The mask at position i is (sum + 7i) mod 255, so only the
        /// low byte of a character changes; a key sum of 300 gives masks 45, 52 and 59 for
        /// positions 0, 1 and 2.
        /// </summary>
        private static string DecodeString(string encoded, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}


        /// <summary>
        /// Keeps the three collaborators for the instance methods; the static members work without
        /// an instance.
        /// </summary>
        public StorageFileUtilities(_xxxxx_x__xx___xxxx_ storage, _xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.ISyncDataStore syncDataStore, INativeCoreUtilities nativeCoreUtilities)
        {
            _storage = storage;
            _syncDataStore = syncDataStore;
            _nativeCoreUtilities = nativeCoreUtilities;
        }

        /// <summary>
        /// Returns false only when File.Delete throws, after logging the path and the exception.
        /// File.Delete does not throw for a missing file, so a path that is already gone counts as
        /// success.
        /// </summary>
        public static bool TryDeleteFile(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception ex)
            {
                Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("\u00173D.\n\u001Aå÷úüóÍ\u008AÆÙÌæ®µ®\u0085\u0081\u0084×\u0089ndx~\u0002]BNW++s.\u000EH\u000B\u0013\u0011áÿ÷¹ÆÎÂÐ\u009C\u0098", "#89Á\u008A£Àì¹_") + path + DecodeString("\u0007[H", "=MO\u0080ü°Ð") + ex.ToString(), new object[0]));
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns true when the directory does not exist or is removed with all its contents. On a
        /// first UnauthorizedAccessException with clearReadOnly set, it clears the read-only flag
        /// on every matching file in the tree and tries one more recursive delete. Any other
        /// failure is logged and gives false.
        /// </summary>
        public static bool TryDeleteDirectory(string path, bool clearReadOnly = true)
        {
            if (Directory.Exists(path))
            {
                try
                {
                    Directory.Delete(path, recursive: true);
                }
                catch (UnauthorizedAccessException)
                {
                    try
                    {
                        if (!clearReadOnly)
                        {
                            // Rethrows into the catch just below, not to the caller, so with
                            // clearReadOnly false the access error is logged and false is
                            // returned.
                            throw;
                        }

                        // Only files are touched; attributes on directories are left as they are.
                        foreach (string item in Directory.EnumerateFiles(path, DecodeString("©¤»", "+\u0080O\u0088çæÌ"), SearchOption.AllDirectories))
                        {
                            FileInfo fileInfo = new FileInfo(item);
                            fileInfo.IsReadOnly = false;
                        }

                        Directory.Delete(path, recursive: true);
                    }
                    catch (Exception ex2)
                    {
                        Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "") + path + DecodeString("Ð®»", "BCÞ)z6\u000CY?\u0007É") + ex2.ToString(), new object[0]));
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("Ëÿ¸ÚÞÎÑË¶\u00A0¿¹þ\u0092\u008D\u0080ÚahepvQ\u000CDR($*v)\u0016\u0012\u001B\u0017ç§úú¼ÇÏÝÝË£í°²\u0090\u008C\u0093\u0083\u0091tt4@", "") + path + DecodeString("\u001Epq", "FÌ»t{J^a4H\u0004ÍÚ") + ex.ToString(), new object[0]));
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Runs action until it succeeds, sleeping delayMilliseconds after each failure, for
        /// maxRetries + 1 attempts in total. With 5 and 100, the sixth failure is rethrown after
        /// six sleeps, 600 ms in all, because the sleep comes before the count check.
        /// </summary>
        private static void Retry(int maxRetries, int delayMilliseconds, Action action)
        {
            int num = 0;
            while (true)
            {
                try
                {
                    action();
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(delayMilliseconds);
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
        /// Opens the sync data stream for id with up to six attempts, then writes all of source
        /// starting at offset. Bytes from offset on are overwritten as far as source reaches;
        /// nothing shortens the stream, so older bytes past the new data stay.
        /// </summary>
        public void WriteSyncDataAt(Guid id, long offset, Stream source)
        {
            Stream target = null;
            try
            {
                // If every attempt fails, Retry rethrows, target stays null and the finally block
                // skips disposal.
                Retry(5, 100, delegate
                {
                    target = _syncDataStore.__xxx_xx_xx_x__x_x____x(id, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x_xx_xx___x_xxx__xxxx.__x__x_xx___x_____xxx_x_, SyncDataFileName, System.IO.FileAccess.Write, 0L, 0L);
                });
				// When the stream is already longer than offset, this logs the length, the count
				// of bytes at or beyond offset, and the offset, each with group separators. For
				// example, length 1,000 and offset 600 reports 400. The write proceeds anyway.
				if (target.Length > offset)
				{
					Logger._x__xxx___xx_xxx_x__xx_x(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("Y[CBLV(*t?\u0007\u0005\u0004\u0016^ãåÿÿ\u0081ÄÊØÚ°£ò°\u0093Ç", "©ÕØÃzg=ç'\\\u0082*") + target.Length.ToString("#,0") + DecodeString("", "â\u0010SuHì\u001FÉÖ") + (target.Length - offset).ToString("#,0") + DecodeString("!jvbxW\u000BTV2g/u,\u000C\u0019\u0018\u000C\u0016éã´ôÄ\u0089", "\u0017®ìN\u009BHí\"£³o!") + offset.ToString("#,0") + DecodeString("r", ""), new object[0]));
				}
                target.Position = offset;
                source.CopyTo(target);
            }
            finally
            {
                // Disposes the stream whether the copy succeeds or throws.
                target?.Dispose();
            }
        }


        public void InvokeNativeForBrain()
        {
            _nativeCoreUtilities._xxx_xx_x__x_x_x_x_xx_(_storage._xxxx_xx___xxxxx_x___x());
        }


        /// <summary>
        /// Looks up a value in _storage by one member of item and passes it to the same native call
        /// InvokeNativeForBrain uses.
        /// </summary>
        public void InvokeNativeForItem(_x_xxx_xxx_x_xx__xx____ item)
        {
            _nativeCoreUtilities._xxx_xx_x__x_x_x_x_xx_(_storage._____x_xxxxxxxx__x_xx_x(item.___x__xxx_xxx_x_x_xxxxxx));
        }


        /// <summary>
        /// File.Copy here does not overwrite, so an existing destination makes the copy fail and
        /// return false; File.Move also refuses an existing destination.
        /// </summary>
        public static bool TryMoveOrCopyFile(string sourcePath, string destinationPath, bool move)
        {
            try
            {
                if (move)
                {
                    File.Move(sourcePath, destinationPath);
                }
                else
                {
                    File.Copy(sourcePath, destinationPath);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", ""), sourcePath, destinationPath, ex.ToString()));
                return false;
            }
        }


        /// <summary>
        /// Returns whether the destination now holds the tree. The source must be an existing
        /// directory, and the destination must not exist as a file or directory; each of these four
        /// checks logs and returns false. Directory.Move is tried first. An IOException from it
        /// falls back to a copy unless noCopyFallback is set, while other exceptions are only
        /// logged.
        /// </summary>
        public static bool TryMoveDirectory(string sourcePath, string destinationPath, bool deleteSource = true, bool noCopyFallback = false, bool forceCopy = false)
        {
            if (File.Exists(sourcePath))
            {
                Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "\u007F\u0087þÓé0\n¶"), sourcePath, destinationPath));
                return false;
            }

            if (!Directory.Exists(sourcePath))
            {
                Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "÷·äcÖ\u001B\u001B\u0084,\u0017"), sourcePath, destinationPath));
                return false;
            }

            if (Directory.Exists(destinationPath))
            {
                Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("9àæáùé\u0084ÆÝÏ¥ç\u0095®ì\u009E·Ñ\u008Co'Un-^w\u001F\u0018{#> 2\u000C\u0008\u0004\u001E\u0011ë¬öâÈÛÛÅ\u0093", ""), sourcePath, destinationPath));
                return false;
            }

            if (File.Exists(destinationPath))
            {
                Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("ÉðöñÉÙ\u0094Ö\u00AD¿µ÷\u0085\u009EÜ\u008E§\"}\u007F7E^\u001DNgoh\u000B3.\u0010\u0002\u001C\u0018ôîáû¼ÆÒØËËµíµµ\u0086É\u0099\u0084Þg-rrNL\u001E", "¸À\u007F\u0091ë-"), sourcePath, destinationPath));
                return false;
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(sourcePath);
            DirectoryInfo directoryInfo2 = new DirectoryInfo(destinationPath);
            bool flag = false;
            IOException ex = null;
            // Keeping the source is possible only by copying, so deleteSource false overrides
            // forceCopy.
            if (!deleteSource)
            {
                forceCopy = true;
            }

            if (!forceCopy)
            {
                try
                {
                    Directory.Move(sourcePath, destinationPath);
                    flag = true;
                }
                catch (IOException ex2)
                {
                    // Only an IOException is remembered, and that remembered exception is what
                    // enables the copy fallback below.
                    ex = ex2;
                    Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("ûá\u009B¶¢¸\u0089Å»¶DplsmPB]W`0/&|\0\u000B\u0004\u001F\u0017ò\u00ADãóËÅÕ\u0097Ê·µº´\u0086È\u009B\u0099Ýhce\u007F\u0001sT\u0006@\u0019k&6@<\u0015D\u0001Þ¤±ÈðÕÞÝÙ®°ð¹±\u0091Ì\u0087\u0092g)cvs@\u000CEU-=\"3sD*\u0006\råêþáõÍÍ\u0091ÌÐæ\u00A0»\u00AD\u0087É\u0095\u0099\u008Aoy}~Q\tYYZ,::>\u0014\t\u0003\u001A\u0004ª«×áÃÂÞÁÕ¬¤ñµº\u0095\u009E\u0095\u009Cf01c-[", "öï³ \u000E©en!\u000B"), sourcePath, destinationPath, ex.Message));
                }
                catch (Exception ex3)
                {
                    Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", ""), sourcePath, destinationPath, ex3.Message));
                }
            }

            if (forceCopy || (!noCopyFallback && ex != null))
            {
                // Creating the root first means an empty source still yields an empty destination
                // directory.
                Directory.CreateDirectory(directoryInfo2.FullName);
                try
                {
                    // Directories are recreated before files are copied, so every File.Copy target
                    // folder exists and empty subdirectories survive.
                    foreach (string text in Directory.EnumerateDirectories(sourcePath, DecodeString("J", "þ=1òP\u0010S\u0015¸"), SearchOption.AllDirectories))
                    {
                        // The relative path drops the source full path plus one separator; for
                        // example, source C:\a and entry C:\a\b\c gives b\c, which is then
                        // combined under the destination.
                        string path = text.Substring(directoryInfo.FullName.Length + 1);
                        Directory.CreateDirectory(Path.Combine(directoryInfo2.FullName, path));
                    }

                    foreach (string text2 in Directory.EnumerateFiles(sourcePath, DecodeString("O", ""), SearchOption.AllDirectories))
                    {
                        string path = text2.Substring(directoryInfo.FullName.Length + 1);
                        string text3 = Path.Combine(directoryInfo2.FullName, path);
                        File.Copy(text2, text3);
                    }

                    flag = true;
                }
                catch (Exception ex4)
                {
                    Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("®\u0098Ý@tp\u007FQ\\FYSd<3*@\u0004\u000F\0\u001Bëþ±ï÷ÏÁÑ\u009B¶»©¾°\u0082Ì\u0087\u0095\"d\u007Fa{\u0005E]^(>&2(\u0005\u0007R\u001CîóçáõÆÙ\u0091ÞÍ©\u00A0ô\u0080\u0099Ù\u008DªÞrb4@Y\u0018Mj\u0010e\t+9\u0004\u0018\u001B\u001F\u0012ê«ÿüÓÔÏÒÙùêªê¢", "µ%\u0016þÏ"), sourcePath, destinationPath, ex4.Message));
                }
            }

            // On success the source is removed only when deleteSource is set. On failure the
            // destination is deleted; since an existing destination was refused at the start, this
            // removes what the move or copy left there. The cleanup results are not checked, so an
            // undeletable source still returns true.
            if (flag)
            {
                if (deleteSource)
                {
                    TryDeleteDirectory(sourcePath);
                }
            }
            else
            {
                TryDeleteDirectory(destinationPath);
            }

            return flag;
        }

		/// <summary>
		/// Writes a whole file as one zip entry at compression level 6; the file stream is closed
		/// once the entry is written or writing throws.
		/// </summary>
		public static void AddZipEntry(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, string entryName, string filePath)
		{
			using System.IO.FileStream fileStream = System.IO.File.OpenRead(filePath);
			AddZipEntry(zipStream, entryName, fileStream, 6);
		}

		/// <summary>
		/// Starts an entry named through ZipEntry.CleanName, copies source in chunks of up to
		/// 50,000 bytes, then closes the entry. Each chunk gets up to nine write attempts, with
		/// waits doubling from 1 s to a 30 s cap. A chunk that keeps failing waits
		/// 1+2+4+8+16+30+30+30 = 121 s before the ninth failure is rethrown.
		/// </summary>
		public static void AddZipEntry(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, string entryName, System.IO.Stream source, int compressionLevel = 6)
		{
			ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry = new(ICSharpCode.SharpZipLib.Zip.ZipEntry.CleanName(entryName));
			zipStream.PutNextEntry(zipEntry);
			zipStream.SetLevel(compressionLevel);
			byte[] array = new byte[50000];
			int num;
			while ((num = source.Read(array, 0, array.Length)) > 0)
			{
				// The counter and delay reset for every chunk, so retries spent on one chunk do
				// not shorten those of the next.
				int num2 = 0;
				bool flag = false;
				int num3 = 1000;
				while (num2 <= 8 && !flag)
				{
					try
					{
						((System.IO.Stream)zipStream).Write(array, 0, num);
						flag = true;
					}
					catch (Exception ex)
					{
						// The ninth failure, at attempt index 8, is rethrown without sleeping;
						// earlier failures log the exception, attempt count and coming delay.
						if (num2 == 8)
						{
							throw;
						}

						Logger._x__xxx___xx_xxx_x__xx_x(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("`HX`CI4>&\n\u0014\u0015\u000B\u0014\u0011\u00ADÝãñëÃ\u008DÑÃ¡¬\u00A0£·\u008A\u0082Ó", "Ì¯þ\u009Eó?Z(") + ex.ToString() + DecodeString("", "\u000B\u008A½\u001Eº;") + num2.ToString() + DecodeString("", "") + num3.ToString() + DecodeString("", ""), new object[0]));
						System.Threading.Thread.Sleep(num3);
						num2++;
						num3 = Math.Min(num3 * 2, 30000);
					}
				}

				// Logs how many retries a chunk needed before its write succeeded.
				if (num2 > 0)
				{
					Logger._x__xxx___xx_xxx_x__xx_x(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("", "}\u008D`S\u0094Ê?") + num2 + DecodeString("", "\u001Fó\u000BÒoYG"), new object[0]));
				}
			}
			// Finishes the entry so a following PutNextEntry or the end of the archive can come
			// next.
			zipStream.CloseEntry();
		}
    }
}
