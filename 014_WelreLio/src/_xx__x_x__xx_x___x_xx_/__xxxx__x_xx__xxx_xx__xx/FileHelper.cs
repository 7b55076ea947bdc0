/*
 * Provides file-system and zip helpers. It deletes files and directories, logging failures instead
 * of throwing. It moves or copies files and whole directory trees, with a copy fallback when a
 * move fails. It writes a stream into a sync data store entry at a given offset, opens folders
 * through native utilities, and adds streams to zip archives with retried writes. The static
 * constructor fills the public string fields through Decode once, before any member runs. The
 * instance members use only the paths object, sync store and native utilities given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxx___x__xx___xxxx_x__;
using WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__x_xxxx_x_x____x__xx__x;
using WelreLio.Core;
using WelreLio.Engines._x_x_x__x_xxxx__xx_____;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;

/// <summary>
/// Combines static helpers that need no instance with instance members that depend on injected
/// collaborators.
/// </summary>
public class FileHelper
{
    /// <summary>
    /// Shared by every static and instance member for warnings and errors; created in the static
    /// constructor.
    /// </summary>
    private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger;
    public static readonly string Constant01;
    public static readonly string Constant02;
    public static readonly string Constant03;
    public static readonly string Constant04;
    public static readonly string Constant05;
    public static readonly string ExportSuffixPrefix;
    public static readonly string Constant07;
    public static readonly string Constant08;
    public static readonly string Constant09;
    public static readonly string ContentFileName;
    public static readonly string Constant11;
    public static readonly string Constant12;
    public static readonly string Constant13;
    public static readonly string Constant14;
    public static readonly string Constant15;
    public static readonly string Constant16;
    public static readonly string Constant17;
    /// <summary>
    /// 260 matches the classic Windows MAX_PATH limit.
    /// </summary>
    public const int MaxPathLength = 260;
    public const int MaxDirectoryLength = 247;
    private readonly _xxxxx__xx_x_xxx_xx___ _paths;
    private readonly WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_.ISyncDataStore _syncDataStore;
    private readonly INativeCoreUtilities _nativeUtilities;

    /// <summary>
    /// Runs once, before the first access to any member, so the public strings and Logger are ready
    /// for every caller.
    /// </summary>
    static FileHelper()
    {
        Logger = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Decode("", ""));
        Constant01 = Decode("ê©\u00A0£", "1\u0085þ\u000F·/`©");
        Constant02 = Decode("", "\u00AD¦Ö½ÆY");
        Constant03 = Decode("#pzVH", "");
        Constant04 = Decode("", "\u0013×T\u009C·1\u000B$");
        Constant05 = Decode("\u00191\u0011\t\0", "»~\u008F\u008D");
        ExportSuffixPrefix = Decode("p*86)", "");
        Constant07 = Decode("", "");
        Constant08 = Decode("xL@V\0ng", "+\u0082<4.");
        Constant09 = Decode("#9>\u0005\u0007\\\u001Bòý", "");
        ContentFileName = Decode("\u000Båêááù\u008DÈÃÂ", "");
        Constant11 = Decode("", "\u0013+\u0013üÞ2_2ÆÙÉ");
        Constant12 = Decode("", "\"\u009CË×y¡\u0087");
        Constant13 = Decode("DX4$ -?", "");
        Constant14 = Decode("\n\u0014\u0008â¤ûëðÈ", "");
        Constant15 = Decode("G2\u0005\u001FìâªÎÉÍÂÓ", "");
        Constant16 = Decode("", "Ú\u0096#\u008Cõp2ß");
        Constant17 = Decode("(6,\u0008\u000B\nX\u0014êíý", "ù\\$Ñp");
        // Registers the code-pages provider so Encoding.GetEncoding can resolve legacy code pages
        // that .NET Core does not include by default.
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
    }

    /// <summary>
    /// Markdown and plain text get ExportSuffixPrefix followed by their own suffix, both rich note
    /// formats return a value with no prefix, and any other value throws.
    /// </summary>
    public static string GetExportSuffix(___xx__x___xx_x_ format)
    {
        var suffix = "";
        switch (format)
        {
            case ___xx__x___xx_x_.MarkdownText:
                suffix = Decode("ç½³", "V\u000B\\\u000C/>");
                break;
            case ___xx__x___xx_x_.PlainText:
                suffix = Decode("|-\u0018\u0013", "");
                break;
            case ___xx__x___xx_x_.RichNoteWithNoParagraphGaps:
            case ___xx__x___xx_x_.RichNoteWithParagraphGaps:
                // Returns early, so these formats skip the prefix added at the end.
                return Decode("", "");
            default:
                // The message ends with the enum value's name, so unexpected formats show up in
                // the exception text.
                throw new Exception(Decode("úØÖª¤¥·À©\u0081\u0081\u0099Prb|\0", "<è,^8§é\u0092yL\u001C") +
                                    $"{format}");
        }

        return ExportSuffixPrefix + suffix;
    }

    public FileHelper(
        _xxxxx__xx_x_xxx_xx___ paths,
        WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_.ISyncDataStore syncDataStore,
        INativeCoreUtilities nativeUtilities)
    {
        _paths = paths;
        _syncDataStore = syncDataStore;
        _nativeUtilities = nativeUtilities;
    }

    /// <summary>
    /// Returns true on success and false after logging the exception. File.Delete does not throw
    /// for a missing file, so a missing file still gives true.
    /// </summary>
    public static bool DeleteFile(string path)
    {
        try
        {
            File.Delete(path);
            return true;
        }
        catch (Exception e)
        {
            Logger.___x_____xx_x__x____xx__(
                WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    Decode(":ì©ÕïýÀÜÇÓ®¦ï¡¼\u0097Ë\u0091\u0098togb=SC[U%g:'%\n\u0004\u0016X\u000Bé\u00ADðþÎÌÄÒ\u009E£¥¿¿Á³", "") + path +
                    Decode("É¡\u0082", "") +
                    $"{e}"));
            return false;
        }
    }

    /// <summary>
    /// Returns true when the directory is gone afterwards, including when it never existed. A first
    /// recursive delete that is refused is retried once after clearing read-only flags; all other
    /// failures are logged and give false.
    /// </summary>
    public static bool DeleteDirectory(string path, bool clearReadOnly = true)
    {
        if (Directory.Exists(path))
        {
            try
            {
                // The recursive delete can be refused with UnauthorizedAccessException, for
                // example when files are read-only; that case is handled separately from other
                // errors.
                Directory.Delete(path, true);
            }
            catch (UnauthorizedAccessException)
            {
                try
                {
                    // The rethrow happens inside the inner try, so the inner catch logs it and
                    // returns false; the caller never sees the exception.
                    if (!clearReadOnly)
                    {
                        throw;
                    }

                    // Searches all subdirectories so read-only files at any depth are cleared
                    // before the second delete.
                    var enumerateFiles =
                        Directory.EnumerateFiles(path,
                            Decode("ytK", ""),
                            SearchOption.AllDirectories);
                    foreach (var file in enumerateFiles)
                    {
                        var fileInfo = new FileInfo(file);
                        fileInfo.IsReadOnly = false;
                    }

                    // Second and last attempt; if it fails too, the catch below logs it and
                    // returns false.
                    Directory.Delete(path, true);
                }
                catch (Exception e)
                {
                    Logger.___x_____xx_x__x____xx__(
                        WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                            Decode("¡\u0089Î°\u0084gnbmIH@\u0015K\"9q;>\u0013\n\u001C\u000F¢þøþòÀ\u008CÇÈ¸¡¡±ý\u0090\u0084Ò\u009Dddjbx\u0004O[K%$::.\u001AJ*", "n\u008D\u0094PNÅ") +
                            path +
                            Decode("¶ÈÙ", "ÍOVxy\u0086\u008A$^\r7") +
                            $"{e}"));
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.___x_____xx_x__x____xx__(
                    WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        Decode("", "") +
                        path +
                        Decode("\u0002\\M", "ÑÂsWUÜ") +
                        $"{e}"));
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Runs the action until it succeeds and rethrows the last exception once retries exceeds
    /// maxRetries. The sleep comes before the check, so the final failure also sleeps. With
    /// Retry(5, 100), six attempts fail, each followed by a 100 ms sleep, and the sixth exception
    /// is rethrown after about 600 ms in total.
    /// </summary>
    private static void Retry(int maxRetries, int delayMilliseconds,
        Action action)
    {
        int retries = 0;
        while (true)
        {
            try
            {
                action.Invoke();
                break;
            }
            catch (Exception)
            {
                Thread.Sleep(delayMilliseconds);
                retries++;
                if (retries > maxRetries)
                {
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Opens the content entry for id in write mode, seeks to position and appends the whole source
    /// from there. Only opening the stream is retried. Nothing here truncates the target, so if the
    /// old data is longer than position plus the copied length, the old tail stays.
    /// </summary>
    public void WriteContent(Guid id,
        long position, Stream source)
    {
        // Declared outside the lambda so the lambda can assign it and the finally block can
        // dispose it.
        Stream target = null;
        try
        {
            // Up to six open attempts 100 ms apart, because a failed open is rethrown only after
            // the sixth.
            Retry(5, 100,
                () =>
                {
                    target = _syncDataStore.___xx__xx_xx__x_xx___xx_(
                        id, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x__x__x_xx___xxx_x_____.__x___xx_xx__x_x___xx_,
                        ContentFileName, FileAccess.Write, 0, 0);
                });
            // Writing at a position before the current end overwrites existing bytes. With a
            // length of 1000 and a position of 600, the warning reports 400 bytes.
            if (target.Length > position)
            {
                Logger._x_xxx______x_xx___x__x(
                    WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        Decode("", "") +
                        $"{target.Length:#,0}" +
                        Decode("8=mL\\V2. 2|\u000F\u000B\u0002\u000C_", "ò\u001F^¥Fë") +
                        $"{target.Length - position:#,0}" +
                        Decode("Þdt`~Q\tVXLe-s*\u000E\u001B\u0006\u0002\u0014ëå²öÆ\u0087", "") +
                        $"{position:#,0}" + Decode("¬", "")));
            }

            // Position can also be past the end; the copy then starts at that offset.
            target.Position = position;
            source.CopyTo(target);
        }
        finally
        {
            // Stays null when every open attempt failed, so only a stream that was actually opened
            // is disposed, even if the copy throws.
            if (target != null)
            {
                target.Dispose();
            }
        }
    }

    /// <summary>
    /// XORs each character with a mask built from the key. The seed is the sum of the key's first
    /// four characters, and character i uses (seed + i * 7) % 255. With a seed of 400, character 0
    /// uses 145 and character 1 uses 152. Because XOR reverses itself, applying the same key twice
    /// gives back the input.
    /// </summary>
    private static string Decode(string value, string key)
    {
        int seed = key[0] + key[1] + key[2] +
                   key[3];
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^
                              ((char)seed + i * 7) % 255);
        }

        return new string(chars);
    }


    /// <summary>
    /// Asks the native utilities to open the folder whose path the paths object returns.
    /// </summary>
    public void OpenDataFolder()
    {
        _nativeUtilities.OpenFolder(_paths.__xxxxxx__x_x__xxx__x__x());
    }

    /// <summary>
    /// The folder is resolved by the paths object from one member of the item, then opened
    /// natively.
    /// </summary>
    public void OpenFolder(_x_x_x_____xxxxxxxxx__xx item)
    {
        _nativeUtilities.OpenFolder(
            _paths.__x_x___xxx___xx_____x__(item
                ._xx___x_xx____x___));
    }

    /// <summary>
    /// Neither File.Move nor File.Copy is called with overwrite, so an existing destination makes
    /// it fail. Every failure is logged with both paths and gives false.
    /// </summary>
    public static bool MoveOrCopyFile(string source, string destination,
        bool move)
    {
        try
        {
            if (move)
            {
                File.Move(source, destination);
            }
            else
            {
                File.Copy(source, destination);
            }

            return true;
        }
        catch (Exception e)
        {
            Logger.___x_____xx_x__x____xx__(
                WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    Decode("{^(#;/B\u0004\u001F\u0001\u001B¥×èªÜõ\u008FÂÒä\u0090©è\u009DºÎ®\u00876vO",
                        "²\u0094ø÷Ð"),
                    source, destination, e.ToString()));
            return false;
        }
    }

    /// <summary>
    /// Moves the source tree to a new destination, or copies it. Returns false without touching
    /// anything if the source is a file or missing, or if the destination already exists as a
    /// directory or file. On success the source is deleted when deleteSource is set. On failure the
    /// destination is deleted, which also removes a partial copy.
    /// </summary>
    public static bool MoveDirectory(string source, string destination,
        bool deleteSource = true, bool noCopyFallback = false, bool forceCopy = false)
    {
        if (File.Exists(source))
        {
            Logger.___x_____xx_x__x____xx__(
                WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    Decode(
                        "º`fayi\u0004F]O%g\u0015.l\u001E7Q\u000C\u0010¦Öïªßô\u009E\u0097íª¹¡¹\u0084È\u0086\u0085Ýd,usMM\u0001",
                        "$2é¹\"åÔ\u0098ö\u0013"), source, destination));
            return false;
        }

        if (!Directory.Exists(source))
        {
            Logger.___x_____xx_x__x____xx__(
                WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    Decode(
                        "²\u0099niaa<NEG]\u001F\u001D6d&?I\u0004\u0018^Þ÷¢çü\u0086\u008FåÒ±¹±¼À\u0083\u0081\u0090\u008F$e}m\0BV\\O7d",
                        "U¤T£½ Ô¡¸q¦øR"), source, destination));

            return false;
        }

        if (Directory.Exists(destination))
        {
            Logger.___x_____xx_x__x____xx__(
                WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    Decode("", "^\u0092\u000FãøÍ"), source, destination));
            return false;
        }

        if (File.Exists(destination))
        {
            Logger.___x_____xx_x__x____xx__(
                WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    Decode(
                        "z!) :(C\u0007\u001E\u000E\u001A¦Öï«ßô\u0090ÃÑå\u0097¨ë\u009CµÁÖ¹`\u007FgsOI[_R*k7!\t\u0014\u001A\u0006\\âäõ¸öÕ\u008DÕ\u009B¤\u00A0¼²ð",
                        ""), source, destination));
            return false;
        }

        var sourceInfo = new DirectoryInfo(source);
        var destinationInfo = new DirectoryInfo(destination);
        var done = false;
        IOException? moveException = null;

        // Keeping the source rules out a move, so a copy is forced.
        if (!deleteSource)
        {
            forceCopy = true;
        }

        // Directory.Move is tried first. An IOException, for example from a move across volumes,
        // is recorded so the copy fallback can run.
        if (!forceCopy)
        {
            try
            {
                Directory.Move(source, destination);
                done = true;
            }
            catch (IOException e)
            {
                // Only an IOException is recorded, so only it enables the fallback below.
                moveException = e;

                Logger.___x_____xx_x__x____xx__(
                    WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        Decode(
                            "µÛPse}r\u0008d{~:*5'*\u000C\u0003\u001DZöéü¶þÅÞÕÑ´ç¹½µ\u008F\u008FÑ\u008Cr~g{{\u0003^^\u0018R);1{9\u0012@\n#¥øüºúÓ\u009EËàêë\u0082¶\u0093\u0094\u0087\u0097\u0090}+|vT\u0007Z]Yc905:F\u001B\u001B\u0017÷äõ¹¾äØÇß¬¸»¿³\u0083Ë\u0086\u0096!e``x\u0004N\\M)3'0/C\u0003\u001F\u001C\u0016ðäðîÃÅÜÎ\u0090å\u0089«¹\u0084\u0098\u009B\u009F\u0092k,~\u007FR[NQX~k)k\u001D",
                            ""), source, destination, e.Message));
            }
            catch (Exception e)
            {
                // Other exceptions leave moveException null, so no copy runs and done stays false.
                Logger.___x_____xx_x__x____xx__(
                    WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        Decode(
                            "^\u0006~MO'$~\u0012&\u0006\t\u0003\u000Eèçá¶êÅØ\u0092Ú¡²©½¨Ã\u009D\u0099\u0091lb.anZC__\u001F2\"t6\r\u001F\u0015W%þ¼îÇ\u0081ÜÀ\u0096æ¿ú¯\u0084ÎÇ«\u008D\u009Fa{fpOI\u000EXY090?:\\M\u000FIÿ",
                            ""), source, destination, e.Message));
            }
        }

        // Copies when forced, or when the move failed with an IOException and the fallback is
        // allowed.
        if (forceCopy || (!noCopyFallback && moveException != null))
        {
            // Creates the root first, because the loop below only recreates subdirectories.
            Directory.CreateDirectory(destinationInfo.FullName);

            try
            {
                // Recreates every subdirectory before any file is copied, so each file's parent
                // folder already exists.
                foreach (var directory in Directory.EnumerateDirectories(source,
                             Decode("&", "ÍçÊ\u008B&$Î\n"), SearchOption.AllDirectories))
                {
                    // Strips the source prefix and its separator. With source C:\a, the path
                    // C:\a\b\c gives b\c.
                    var relativePath = directory.Substring(sourceInfo.FullName.Length + 1);
                    Directory.CreateDirectory(Path.Combine(destinationInfo.FullName, relativePath));
                }

                foreach (var file in Directory.EnumerateFiles(source,
                             Decode("@", "È}Ä_a?"), SearchOption.AllDirectories))
                {
                    var relativeFilePath = file.Substring(sourceInfo.FullName.Length + 1);
                    var targetPath = Path.Combine(destinationInfo.FullName,
                        relativeFilePath);
                    // Copies without overwrite; the destination was new, so a clash only comes
                    // from outside changes. Any exception stops the copy and leaves done false.
                    File.Copy(file, targetPath);
                }

                done = true;
            }
            catch (Exception e)
            {
                Logger.___x_____xx_x__x____xx__(
                    WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        Decode(
                            "¶\u0090&HlxGYD^Q+l$;\u0012H\u000C\u0017\u0008ããæ¹×ÏÇÙÙã¾£¡¶\u0088\u008AÔ\u008Fl*|wiC\r]U& &>:\u0010\r\u001FZäæûÿéÍÎÁ\u0099¦µ¡¸ü¸\u0091Á\u0085]'zz<xQ\0Ebhm\u0011#\u0001\u000C\0\u0003\u0017êâ³÷ÄÛÜ×Ú¡ñò¢Ò\u009A",
                            ""), source, destination, e.Message));
            }
        }

        // DeleteDirectory's result is ignored, so the method returns true even if the source
        // cannot be removed. After a real move the source no longer exists, and DeleteDirectory
        // simply returns true.
        if (done)
        {
            if (deleteSource)
            {
                DeleteDirectory(source);
            }
        }
        else
        {
            // Rolls back: removes whatever the failed copy created. If the move failed and no copy
            // ran, the destination does not exist and DeleteDirectory returns true.
            DeleteDirectory(destination);
        }


        return done;
    }

    /// <summary>
    /// The file stays open until the entry has been fully written, then the using declaration
    /// disposes it.
    /// </summary>
    public static void AddToZip(ZipOutputStream zip,
        string entryName,
        string filePath)
    {
        using var fileStream = File.OpenRead(filePath);
        AddToZip(zip,
            entryName, fileStream);
    }

    /// <summary>
    /// Writes the source as one new entry in chunks, retrying each chunk's write.
    /// ZipEntry.CleanName makes the name zip-style: drive and share prefixes and leading slashes
    /// are removed, and backslashes become forward slashes.
    /// </summary>
    public static void AddToZip(ZipOutputStream zip,
        string entryName,
        Stream source, int level = 6)
    {
        var entry = new ZipEntry(ZipEntry.CleanName(entryName));
        zip.PutNextEntry(entry);
        // Sets the compression level for the data that follows; 6 is the deflate default.
        zip.SetLevel(level);
        // Reads the source in blocks of up to 50,000 bytes.
        var buffer = new byte[50000];
        int count;
        while ((count = source.Read(buffer, 0,
                   buffer.Length)) > 0)
        {
            var attempt = 0;
            var written = false;
            var delay = 1000;
            // Allows up to nine tries per chunk, attempts 0 to 8. The delay starts at 1 s, doubles
            // and is capped at 30 s, so the sleeps are 1, 2, 4, 8, 16, 30, 30 and 30 s. That is
            // 121 s of waiting before the ninth failure is rethrown.
            while (attempt <= 8 && !written)
            {
                try
                {
                    zip.Write(buffer, 0, count);
                    written = true;
                }
                catch (Exception e)
                {
                    // The ninth failure is rethrown, so the entry is left open and CloseEntry is
                    // not reached.
                    if (attempt == 8)
                    {
                        throw;
                    }

                    Logger._x_xxx______x_xx___x__x(
                        WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                            Decode("", "\u0097nÂjßÊ×«ÀLàu§\u001D^") + $"{e}" +
                            Decode("5sM\nC]K44t", "") + $"{attempt}" +
                            Decode("", "©\u0007*b÷óu¬:") + $"{delay}" +
                            Decode("×\u009Fhi4lKE\\\u0017L 8!#O", "£TV©cÒubp")));
                    Thread.Sleep(delay);
                    attempt++;
                    delay = Math.Min(delay * 2, 30000);
                }
            }

            // A nonzero attempt here means the chunk was written after at least one failure,
            // because otherwise the exception would have been rethrown.
            if (attempt > 0)
            {
                Logger._x_xxx______x_xx___x__x(
                    WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        Decode(";!?\u0019(\u0010\u001B\u0007\rÓóüðýÎ\u0084æÊÖ²¨ô©\u0087\u008A\u009F\u0081\u009Bthp;WZYYYe",
                            "") + $"{attempt}" +
                        Decode("5nF^CQZ5c", "Êä:+;¥¼$")));
            }
        }

        // Runs only after the source reports end of data, finishing this entry before the next
        // PutNextEntry.
        zip.CloseEntry();
    }
}
