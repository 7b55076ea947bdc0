/*
 * Three exporters write a brain's data to disk and report the outcome through a small
 * success-or-failure result type. Two of them follow the same path: they resolve an optional list
 * of selected ids, load thoughts through the brain, run a builder over them, and update the shared
 * progress object between steps, checking the cancellation token at each step. The first writes a
 * folder tree through callbacks. The third writes one text file. The second instead has a resolved
 * service produce a zip file inside the export folder, extracts it in place and deletes the
 * archive.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio.Desktop.Export;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._x___x_x__xx____x_xxx__x
{
    /// <summary>
    /// Immutable outcome of an export, holding a success flag and a message; the private
    /// constructor means instances come only from the two factory methods below.
    /// </summary>
    public sealed class _xx__xxxx_x_xx_x_xxxxxxx
    {
        /// <summary>
        /// True only for instances made by the success factory.
        /// </summary>
        public bool _x__xx_xx_x_x___x_x__x_
        {
            get;
        }
        /// <summary>
        /// For failures this carries the error text. Every success path in these exporters passes
        /// null here, so callers must not assume it is non-empty.
        /// </summary>
        public string _____xx_x_x_xxx_xxxx_x_x
        {
            get;
        }
        private _xx__xxxx_x_xx_x_xxxxxxx(
            bool success,
            string message
        )
        {
            _x__xx_xx_x_x___x_x__x_ = success;
            _____xx_x_x_xxx_xxxx_x_x = message;
        }
        /// <summary>
        /// Builds a successful result carrying the given message unchanged.
        /// </summary>
        public static _xx__xxxx_x_xx_x_xxxxxxx __x__x_x_xx__xxxx___xxx(string message)
        {
            return new _xx__xxxx_x_xx_x_xxxxxxx(true, message);
        }
        /// <summary>
        /// Builds a failed result whose message is the given error text.
        /// </summary>
        public static _xx__xxxx_x_xx_x_xxxxxxx __x__xx_x____x_x_x_x_xxx(string error)
        {
            return new _xx__xxxx_x_xx_x_xxxxxxx(false, error);
        }
    }
    /// <summary>
    /// Exporter that writes thoughts into a folder structure under the export path, copying files
    /// and writing one note file per entry folder through callbacks handed to the builder.
    /// </summary>
    public class __x_xx__xx__xxxx__xx___x : IBrainDataExporter
    {
        public string __xx_x_x_x__x__xxxx__xxx
        {
            get
            {
                return Decode("", "");
            }
        }
        public bool _xx_______x__xx__xx___
        {
            get
            {
                return false;
            }
        }
        public bool ___xx__x__x__xxxx_xxx_x_
        {
            get
            {
                return false;
            }
        }
        public string _x___xx______xxxxx
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Returns a failure result on cancellation or on any caught exception rather than
        /// throwing. If cancellation is seen after the builder has written, the whole export
        /// directory is deleted first.
        /// </summary>
        public _xx__xxxx_x_xx_x_xxxxxxx _x___x____xxxx_x__x____(__xxx_xx___x_xxxx brain, Guid brainId, string exportPath, bool selectedOnly, CancellationToken cancellationToken, _x_xx__xxxx_xx_x___x__xx progress)
        {
            try
            {
                // A null list means the load step takes all thoughts. The selection is used only
                // when requested and non-empty. It is copied into a new list so the loader works
                // on a snapshot of the selection.
                List<Guid> selectedIds; if (selectedOnly && ((_x_xx___xxxx__xx__xxxx_)brain)._xxxxxx_x__x_x__xxxxx___.____x__x___xx__xxxx_xx__.Count != 0) selectedIds = new List<Guid>(((_x_xx___xxxx__xx__xxxx_)brain)._xxxxxx_x__x_x__xxxxx___.____x__x___xx__xxxx_xx__); else selectedIds = null;

                // The progress object is configured before the first text update. The value set
                // here is raised to 4 after loading, so the counter only increases across the
                // steps.
                progress.Owner = ___x__xxx__xx___x_x_x.Nested;
                progress._x_xx__x_x__xx___xxx__xx = 2;

                progress.______xxx_xx_xx_____xx_x = ___x__xxx__xx___x_x_x.Overall;
                // Each progress text change is followed by a notify call on the same shared
                // service, so observers see every step.
                progress.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("", "ËMüh#ç\u0017"), 0, false); _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(progress);

                WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x._xxx____xx_xx_xxx__x thoughts;
                var loadResult = ((_x_xx___xxxx__xx__xxxx_)brain)._xxx_xx__x__xxxxx__xxxx(selectedIds, false);

                thoughts = loadResult.Item;

                // This first cancellation check comes after loading and before anything is
                // written, so returning here needs no cleanup.
                if (cancellationToken.IsCancellationRequested == true)
                {
                    return _xx__xxxx_x_xx_x_xxxxxxx.__x__xx_x____x_x_x_x_xxx(_xxx_xxxx_x____xx_x____.GetText(Decode("KmlLXE|V'!;<L*\u0011\u0019\u001DààÿÿÅ", ""), 0, false));
                }

                progress._x_xx__x_x__xx___xxx__xx = 4;

                progress.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("", "K\u000C£í!"), 0, false); _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(progress);

                // The builder has to be prepared by this call before it writes anything to the
                // export path below.
                __x_xx___xx_x_x___x_xx__ builder = new __x_xx___xx_x_x___x_xx__(brain, thoughts);
                builder._xxxxx_____x__x_x_xxxx__();

                if (cancellationToken.IsCancellationRequested)
                {
                    return _xx__xxxx_x_xx_x_xxxxxxx.__x__xx_x____x_x_x_x_xxx(_xxx_xxxx_x____xx_x____.GetText(Decode("\x001a>\x00245>\x00175(<9ÚæÊÏÅâöþ\x000edoeg@Wpbi_^R,7,& \x0019=\x000413Ë§ÈÎéçäðÒíùõüþûÆ¶·ÀÇ¿Ö", "ÏnQB/q"), 0, false));
                }

                // The first callback copies one file. A copy failure is logged with the source and
                // destination paths and then swallowed, so one bad file does not stop the rest of
                // the export.
                builder._x_x____x___x_xxxxx_xx__(exportPath, progress, _x__x_x__x_xxxx________x.__x___xx__xx_________x_, cancellationToken,
                    (sourcePath, destinationPath) =>
                    {
                        try
                        {
                            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._______x_____xxx_x__x_(sourcePath, destinationPath);
                        }
                        catch (Exception ex) { Logger._xxxx_xx_x_x__x_x(
                            WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                            Decode("ÿ¡®¢°¸Ã\u009E\u009EØcukthFN\u0011TV(&t:\u0016IR", "0M\u0098£") + sourcePath + Decode("àé¤¸þÇ", "²Áöí«³±º") + destinationPath + Decode("", "È9ZL\u0011¦") + ex.Message), 80);}

                        return;
                    }
                    , (entry, folderPath, name) =>
                    {
                            // noteText stays empty, and no note file is written, unless the entry
                            // passes the check below and has non-empty notes.
                            var noteText = "";
                            if (((WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._____x____x__xx__xxxxxx_>)entry)._x_x_xxxxx______xxxx____() &&
                                entry.Notes != "")
                            {
                                // Plain and rich notes both go through the same converter. Its
                                // second argument is true only for plain text, so it can tell the
                                // two formats apart.
                                if (entry.NoteType == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.PlainText ||
                                    entry.NoteType == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.RichText)
                                {
                                    noteText = Ixlerio._xx__xxx__xx___x_xx___xx._x_x__xxx__x__x_x____xx._____x___xxx___xxx_x___x(entry.Notes, entry.NoteType == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.PlainText, true, false);
                                }
                                else if (entry.NoteType == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.Url)
                                {
                                    // Url notes are written out verbatim, with no conversion.
                                    noteText = entry.Notes;
                                }
                                else if (entry.NoteType == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.File)
                                {
                                    // File notes raise an exception from inside the callback
                                    // instead of being written.
                                    throw new Exception(Decode("u@RS/<*.)D\u0005\u001D\råô®ôîÆ\u008Aß×Ëæ¾¡«\u0092\u0086\u0082\u0083\u009Bb", ""));
                                }}

                            if (noteText.Length > 0)
                            {
                                // Two placeholder tokens in the note text are replaced with
                                // strings built around the entry's name, so the written file
                                // refers to its own entry.
                                noteText = noteText.Replace(Decode("\u00A0-\"w{UI\0[Yi\"?8\u0007\u0002\u001DZ", "P\u008C;åG"), Decode("ãí", "Ñd~\n") + name + Decode("Z", ""));
                                noteText = noteText.Replace(Decode("»Åº\u0094wob7", "bÒv;Õ!"), Decode("D\u0008", "®´ÉMß¾£") + name + Decode("\t", "¢?B\u0002\u008F_Ï¹Ì±eVò;"));

                                // The file name comes from a helper called with the Url note type
                                // for every entry. Each entry folder therefore gets a note file
                                // with the same name, and a rerun overwrites it.
                                var notePath = System.IO.Path.Combine(folderPath,
                                    WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.__xx_xxx___x_xxxx___x__(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.Url));

                                // An existing read-only file would make WriteAllText throw, so its
                                // read-only flag is cleared first.
                                if (System.IO.File.Exists(notePath))
                                {
                                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(notePath);
                                    fileInfo.IsReadOnly = false;
                                }

                                // A parameterless UTF8Encoding writes no byte-order mark.
                                System.IO.File.WriteAllText(notePath, noteText, new UTF8Encoding());
                            }

                        return;
                    });

                // Cancellation detected after writing removes the whole export directory
                // recursively, so no partial export is left behind.
                if (cancellationToken.IsCancellationRequested)
                {
                    System.IO.Directory.Delete(exportPath, true);
                    return _xx__xxxx_x_xx_x_xxxxxxx.__x__xx_x____x_x_x_x_xxx(_xxx_xxxx_x____xx_x____.GetText(Decode("nJI/5:\u00115\u0002\u0006\u001E\u001FQÅìúøÇÅÜÒÚ", "ÃR«~Yç5v"), 0, false));
                }

                return _xx__xxxx_x_xx_x_xxxxxxx.__x__x_x_xx__xxxx___xxx(null);
            }
            catch (Exception ex)
            {
                Logger.__xx_xxx_x_xxxxx__xxxx(
                    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                    Decode("\u0004:=9/D\u000F\u0007\u000BéééµùÛÚÞÊËüí", "É\u009B\u0099BÍÑ|") + $"{ex}"), 118);
                return _xx__xxxx_x_xx_x_xxxxxxx.__x__xx_x____x_x_x_x_xxx(_xxx_xxxx_x____xx_x____.GetText(Decode("\x0015µÒÉÐíÚ\x007fšؼ½\x0084\u008dÔ¶", "Õ«ü¯£ïñ^\x0099c"), 0, false) + Decode("¥", "6\u0083$Ñò&\r\u0084") + ex.Message);}
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each character with a mask. The key must have at least four
        /// characters, or indexing throws. The seed is the sum of the first four key characters,
        /// wrapped to 16 bits. The mask for position i is (seed + 7i) % 255, because % binds
        /// tighter than ^. For key "ABCD" the seed is 266, so position 0 uses 11 and position 1
        /// uses 18. XOR is its own inverse, so applying the method twice with the same key returns
        /// the input.
        /// </summary>
        static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// One logger is shared by all calls of this exporter and is created once, when the class
        /// is initialized.
        /// </summary>
        static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Decode("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082öÂ±§½¢¸\u0096\u0098Ü¿ndksofYSP.\u0003/!=&\u0012\u0001\u0017\ròèæ", "ÐF`x{ÛÅiùu")
            );
    }
    /// <summary>
    /// Exporter that has a resolved service write a zip of the brain's data into the export folder,
    /// then unpacks that zip in place and deletes it.
    /// </summary>
    public class _xxxx__xx_xx_x__xx__x : IBrainDataExporter
    {
        public string __xx_x_x_x__x__xxxx__xxx
        {
            get
            {
                return Decode("", "");
            }
        }
        public bool _xx_______x__xx__xx___
        {
            get
            {
                return false;
            }
        }
        public bool ___xx__x__x__xxxx_xxx_x_
        {
            get
            {
                return true;
            }
        }
        public string _x___xx______xxxxx
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// There is no catch block and no cancellation check here, so any exception from these
        /// steps reaches the caller, and a call can only end in success.
        /// </summary>
        public _xx__xxxx_x_xx_x_xxxxxxx _x___x____xxxx_x__x____(__xxx_xx___x_xxxx brain, Guid brainId, string exportPath, bool selectedOnly, CancellationToken cancellationToken, _x_xx__xxxx_xx_x___x__xx progress)
        {
            // The zip is written inside exportPath, so the folder must exist first.
            // CreateDirectory does nothing if it already exists.
            System.IO.Directory.CreateDirectory(exportPath);
            // The archive is named after the brain id, so different brains exported into one
            // folder do not collide.
            var zipPath = Path.Combine(exportPath,
                brainId.ToString() + Decode("", "*PìÒ¹\x001bÁ\u007fö"));

            // The service is looked up by type on each call and writes the zip to zipPath,
            // reporting through the same progress object.
            _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<_xxx_x_x___xx__xxxxxx_x_>()._x__xxxxxx_x_x_xxx____xx(((_x_xx___xxxx__xx__xxxx_)brain)._xx__x_xx______x_x_x_._xx_x_xx_x_x____xx__x___, zipPath, true, progress);

            progress.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("", "\x0014\u0090Ò?Ýºy8\u00ad"), 0, false); _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(progress);

            // The archive's contents are extracted into the same folder that holds the archive.
            _x_x_x_xx____xx__x_xx___.___xx_x__xxx__xx_x_x.____xx_x___xx_x_____xxx_(zipPath, exportPath, false);

            // The archive is removed after extraction, so only the unpacked files remain in
            // exportPath.
            File.Delete(zipPath);

            progress.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("", "\x0014\u0090Ò?Ýºy8\u00ad"), 0, false); _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(progress);

            return _xx__xxxx_x_xx_x_xxxxxxx.__x__x_x_xx__xxxx___xxx(null);
        }

        /// <summary>
        /// Same character mask as the first exporter's Decode: the seed is the sum of four key
        /// characters, and position i uses (seed + 7i) % 255.
        /// </summary>
        static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Exporter that renders the loaded thoughts into a single text document written directly at
    /// the export path. It is the only one of the three whose first flag returns true.
    /// </summary>
    public class _xxx__xxx_xxx_xxx__xxx_ : IBrainDataExporter
    {
        public string __xx_x_x_x__x__xxxx__xxx
        {
            get
            {
                return Decode("", "\u008Açõ\u0019\u00A0");
            }
        }
        public bool _xx_______x__xx__xx___
        {
            get
            {
                return true;
            }
        }
        public bool ___xx__x__x__xxxx_xxx_x_
        {
            get
            {
                return false;
            }
        }
        public string _x___xx______xxxxx
        {
            get
            {
                return Decode("õðû", "p\u0083Þ®Éª|;wÞ");
            }
        }
        /// <summary>
        /// Here exportPath is treated as a file path, not a folder. Progress advances through 20,
        /// 50 and 80 around loading and building.
        /// </summary>
        public _xx__xxxx_x_xx_x_xxxxxxx _x___x____xxxx_x__x____(__xxx_xx___x_xxxx brain, Guid brainId, string exportPath, bool selectedOnly, CancellationToken cancellationToken, _x_xx__xxxx_xx_x___x__xx progress)
        {
            try
            {
                // Same rule as the first exporter: all thoughts are exported unless a non-empty
                // selection is requested, in which case a snapshot copy of the selection is used.
                List<Guid> selectedIds; if (selectedOnly && ((_x_xx___xxxx__xx__xxxx_)brain)._xxxxxx_x__x_x__xxxxx___.____x__x___xx__xxxx_xx__.Count != 0) selectedIds = new List<Guid>(((_x_xx___xxxx__xx__xxxx_)brain)._xxxxxx_x__x_x__xxxxx___.____x__x___xx__xxxx_xx__); else selectedIds = null;

                progress.Owner = ___x__xxx__xx___x_x_x.Nested;
                progress._x_xx__x_x__xx___xxx__xx = 20;

                progress.______xxx_xx_xx_____xx_x = ___x__xxx__xx___x_x_x.Overall;
                progress.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("\x0008,+\r\x001b\x00043\x0017äàüý\u008føÝÓÍ¥¹»·\u0087", "º¤?®\u0096âT\x000a"), 0, false); _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(progress);

                WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x._xxx____xx_xx_xxx__x thoughts;
                var loadResult = ((_x_xx___xxxx__xx__xxxx_)brain)._xxx_xx__x__xxxxx__xxxx(selectedIds, false);

                thoughts = loadResult.Item;
                progress._x_xx__x_x__xx___xxx__xx = 50;

                progress.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("", ""), 0, false); _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(progress);

                // Both cancellation checks come before the file write, so a cancelled export
                // leaves nothing on disk and needs no cleanup.
                if (cancellationToken.IsCancellationRequested)
                {
                    return _xx__xxxx_x_xx_x_xxxxxxx.__x__xx_x____x_x_x_x_xxx(_xxx_xxxx_x____xx_x____.GetText(Decode("\x0007ôõ\x0008\u000fü¦", "ñ³R[}F2²}\u0012¬"), 0, false));
                }

                // The builder is prepared here and queried once below for the complete text.
                __x_xx___xx_x_x___x_xx__ builder = new __x_xx___xx_x_x___x_xx__(brain, thoughts);
                builder._xxxxx_____x__x_x_xxxx__();

                progress._x_xx__x_x__xx___xxx__xx = 80;

                progress.Text = _xxx_xxxx_x____xx_x____.GetText(Decode("", "2R«²F\u0019YOÙÊ"), 0, false); _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(progress);

                if (cancellationToken.IsCancellationRequested)
                {
                    return _xx__xxxx_x_xx_x_xxxxxxx.__x__xx_x____x_x_x_x_xxx(_xxx_xxxx_x____xx_x____.GetText(Decode("ÕïîÊÞÇþ¨©£¹ºÊ¨\u0093\u0097bmczx@", "¢=¥\u000BD\u0015E"), 0, false));
                }

                // The whole document is produced in memory and written in one call. It replaces
                // any existing file at the path and uses UTF-8 without a byte-order mark.
                System.IO.File.WriteAllText(exportPath, builder._____x_x_xx_x_______x_x(true), new System.Text.UTF8Encoding());

                return _xx__xxxx_x_xx_x_xxxxxxx.__x__x_x_xx__xxxx___xxx(null);
            }
            catch (Exception ex)
            {
                // Errors are logged with the full exception and reported as a failure whose
                // message ends with ex.Message.
                Logger.__xx_xxx_x_xxxxx__xxxx(
                    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                    Decode("\u00A0\u009E\u0081\u0095p)tblLBT\u001A$0?9/\u0010QR", "@´úo\x00135z1") + $"{ex}"), 81);
                return _xx__xxxx_x_xx_x_xxxxxxx.__x__xx_x____x_x_x_x_xxx(_xxx_xxxx_x____xx_x____.GetText(Decode("}G6\"&/&\0\u0011\u001B\u0011â¢ÖèÓÇÝòÈ¶¢¼¾¥\u009F\u009E\u009A\u008Ep", "X¡zÃ\u001FapT¢,`9\u000B\u000E\u001Dx["), 0, false) + Decode("\u0098", "R\u008DÔÝ\u008D{dH") + ex.Message);
            }
        }

        /// <summary>
        /// Same XOR decoding as the other two classes. Its key also needs at least four characters.
        /// </summary>
        static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static logger shared by every call of this exporter.
        /// </summary>
        static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Decode("\u0011$6\u0018\u0013\t\u0006\u0018SÀîáòÔÈÞ\u009Bù»º¾ª«\u0083\u009F\u0087ÕWoilPSYXR,,\u0012%?\u000C\u00027\u001BõéÊîíËÙÆÜ²", "GRÀêó")
            );
    }
}
