/*
 * Exports one brain's records to per-type files in a working directory, then packs them with
 * attachment blobs and a manifest into one zip archive. Export runs a fixed sequence of stages.
 * Each stage opens a fresh connection from the connection manager, writes one record type to a
 * file under the export directory, checks the count against the store through VerifyExportedCount,
 * logs the total and reports progress. The attachment stage also decides which blobs go into the
 * archive and records a state for each in the manifest, which is written last. After the archive
 * is closed it is reopened, and the result gets the compressed file length and the summed
 * uncompressed entry sizes. Decode produces the runtime values of the literals passed to the
 * logger, to GetText, to ToString and into UncompressedExtensions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Ionic.Zlib;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x
{
    /// <summary>
    /// Holds only injected services in readonly fields. Everything about one run lives in locals of
    /// Export, so one instance keeps no state between calls.
    /// </summary>
    public class BrainExporter
    {
        /// <summary>
        /// Obtained once in the constructor; every message passes the brain, a level and a trailing
        /// number.
        /// </summary>
        private readonly IDataExchangeLogger _logger;
        /// <summary>
        /// Its _x_xx__xx___x__x_x__xx_x value is compared with Server to turn on two behaviours:
        /// pulling in extra attachments by id, and storing some extensions uncompressed.
        /// </summary>
        private readonly _____x_xxxx__xxxxx__x__x _settings;
        /// <summary>
        /// Supplies both the working directory for record files and the zip path, each derived from
        /// brain._x_xx_x_x_xx____x__xx_x.
        /// </summary>
        private readonly __x_x_x___xxxxx_x___x___ _pathProvider;
        /// <summary>
        /// Each call to _x_x_x_x____xx_x______ yields a disposable connection; Export opens a
        /// separate one per stage and disposes it before the next stage or the verification starts.
        /// </summary>
        private readonly IBrainDataConnectionManager _connectionManager;
        /// <summary>
        /// Given the export directory once, after every record file has been written and before any
        /// is read back into the archive.
        /// </summary>
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        /// <summary>
        /// Opens the stored content of each attachment chosen for the archive; the returned handle
        /// is disposed after its entry is handled.
        /// </summary>
        private readonly ICoreBlobStore _blobStore;
        /// <summary>
        /// Compared against Path.GetExtension(entryName).ToLower(), which keeps the leading dot, so
        /// an entry must be lower-case and include the dot to match. Matching entries are stored
        /// with CompressionLevel.None, but only in Server mode. The array is built once, when the
        /// type initialises.
        /// </summary>
        private static readonly string[] UncompressedExtensions = new string[]
		{
			Decode("", "\u0088Op\u0099ì_!OG¬&\u0084!"),
			Decode("3N[U", ""),
			Decode("\u001FUOr", "°\u0002c\u001B\u001Bø0\u0015"),
			Decode("E\u0002\u0017ç", ""),
			Decode("\u0007GVH", "õ\u007FîÄÙµ\u0083\u0003â¾9 UÂ"),
			Decode(".pkwl", "N\u0097^»`Ò1¨Õ¸Ø\u0080"),
			Decode("0_EC", "ÂÓí\u0099ÌÚHà")
		};

        /// <summary>
        /// Stores the dependencies as given, with no null checks, and asks loggerProvider for the
        /// logger; the provider itself is not kept.
        /// </summary>
        public BrainExporter(
            _____x_xxxx__xxxxx__x__x        settings,
            __x_x_x___xxxxx_x___x___        pathProvider,
            IBrainDataConnectionManager     connectionManager,
            IBrainFilePathResolverFactory   filePathResolverFactory,
            ICoreBlobStore                  blobStore,
            IDataExchangeLoggerProvider     loggerProvider)
        {
            _logger = loggerProvider.__xxx_xx__xx_x_x__x_x_(Decode("", ""));
            _settings = settings;
            _pathProvider = pathProvider;
            _connectionManager = connectionManager;
            _filePathResolverFactory = filePathResolverFactory;
            _blobStore = blobStore;
        }

        /// <summary>
        /// Applies a per-character XOR. The first four characters of key are summed, and the sum is
        /// cast to char, which wraps at 65536, to give a seed c. Character i of text is then XORed
        /// with (c + 7 * i) % 255, because % binds tighter than ^. For example, with c = 300 and i
        /// = 2 the mask is 314 % 255 = 59. Running the output through again with the same key gives
        /// back the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The mask grows by 7 per position and stays in 0..254, so only the low eight bits
                // of each character change.
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Compares how many entities the export should contain with a count the connection returns
        /// for type T. On a mismatch it only logs a warning; it never throws and never touches the
        /// export result. When the brain has no sync point, every exported entity is expected;
        /// otherwise only those that pass the date filter below.
        /// </summary>
        private void VerifyExportedCount<T>(
            _xxxxx___x_xx_x___xx_xxx                                        brain,
            List<__xx_xxxx__xxxxx_xxx_xx>   exported)
            where T : __xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx
        {
            IEnumerable<__xx_xxxx__xxxxx_xxx_xx> expected;
            // DateTime.MinValue means the brain has no sync point, so no date filtering applies.
            if (brain._x_xxxx___xx__x_x_x_x.NewSyncPointDateTime == DateTime.MinValue)
            {
                expected = exported;
            }
            else
            {
                // The cutoff is the sync point minus the constant
                // _x_x_xx____x_xxxx___xx_.____xxxxx_xxx___xx___x.
                var cutoff = brain._x_xxxx___xx__x_x_x_x.NewSyncPointDateTime - _x_x_xx____x_xxxx___xx_.____xxxxx_xxx___xx___x;
                // An entity passes if its _________x_x__x__xxx_x__ date is at or after the cutoff.
                // If that date is earlier, it passes only when _x_____x_x_xx_xx__xxxx_x has a
                // value at or after the cutoff. For example, with a cutoff of 10:00, a primary
                // date of 09:00 with a secondary of 10:30 passes, while 09:00 with no secondary is
                // dropped.
                expected = exported.Where(delegate(__xx_xxxx__xxxxx_xxx_xx entity)
                {
                    if (entity._________x_x__x__xxx_x__ < cutoff)
                    {
                        DateTime? secondaryDate = entity._x_____x_x_xx_xx__xxxx_x;
                        DateTime threshold = cutoff;
                        if (secondaryDate == null)
                        {
                            return false;
                        }
                        if (secondaryDate.GetValueOrDefault() < threshold)
                        {
                            return false;
                        }
                    }
                    return true;
                });
            }
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                // expected is a deferred query, so Count() runs the filter here and the connection
                // call enumerates it a second time; exported must not change between the two.
                var expectedCount = expected.Count();
                var actualCount = connection.___x_x_xx__x_x_x_______x<T>(brain, expected);
                if (actualCount != expectedCount)
                {
                    // Both counts use the "#,0" format, so 12345 is written as 12,345.
                    _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, brain, Decode("0\u0004óïòìúÂ\u008DÀÔâ¼\u00A0³¿\u0091\u0089Ó©{gsD{KXz^a')v", "") + string.Format("{0:#,0}", expectedCount) + Decode("²üÎÓÇÁÕ¦¹ýø½\u0093\u0099Ô\u009Aelt{kCI\u0014", "Ô·c¢SE") + string.Format("{0:#,0}", actualCount) + Decode(")", ""), 83);
                }
            }
        }

        /// <summary>
        /// Iterator that streams entities of one type from the brain's store and drops any whose
        /// Name is null, logging a warning with the Id for each one dropped. Because it uses yield,
        /// the connection opens only when the caller starts enumerating. It is disposed when
        /// enumeration finishes or the enumerator is disposed, which is why Export calls this
        /// without a using block of its own.
        /// </summary>
        private IEnumerable<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> GetNamedEntities(_xxxxx___x_xx_x___xx_xxx brain)
        {
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                foreach (var current in connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(brain._x_xxxx___xx__x_x_x_x))
                {
                    // Only null is rejected; an empty name is not null and is passed through.
                    if (current.Name == null)
                    {
                        _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, brain, Decode("", "ÒÂ9aË¶") + string.Format("{0}", current.Id), 96);
                    }
                    else
                    {
                        yield return current;
                    }
                }
            }
        }

        /// <summary>
        /// Passes a new empty list, so the later Count and write calls on additionalRecords never
        /// receive null.
        /// </summary>
        public ____x___xxx_x_x__xxx__ Export(_xxxxx___x_xx_x___xx_xxx brain, bool lightExport, Action<string, double> reportProgress)
        {
            return this.Export(brain, new List<__xx_xxxxx___xxxx_x__x_.__xx__xx_xx___xxx_xxxxx_>(), lightExport, reportProgress);
        }

        /// <summary>
        /// Runs the export stages in a fixed order and returns the result. Its flags mark invalid
        /// or long-path attachments, and its two size fields are set only after the archive is
        /// closed. reportProgress receives a message and a percentage. The stage values are 10, 20,
        /// 25, 34, 36, 37, 38, 39, 40, 40, 40 and 41, and zipping then reports 40 plus up to 30.
        /// Any exception from a stage propagates out of Export.
        /// </summary>
        public ____x___xxx_x_x__xxx__ Export(_xxxxx___x_xx_x___xx_xxx brain, List<__xx_xxxxx___xxxx_x__x_.__xx__xx_xx___xxx_xxxxx_> additionalRecords, bool lightExport, Action<string, double> reportProgress)
        {
            var result = new ____x___xxx_x_x__xxx__();
            // CreateDirectory also succeeds when the directory already exists, so a repeated run
            // reuses the same working directory.
            string exportDirectory = _pathProvider.____x_x__xx_x__x__xx__(brain._x_xx_x_x_xx____x__xx_x);
            Directory.CreateDirectory(exportDirectory);
            List<__xx_xxxx__xxxxx_xxx_xx> exported;
            List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> filesToZip;
            // The manifest is filled during the attachment and zip stages and written only after
            // the zip loop, so AttachmentFileStates holds the last state set for each attachment.
            _x_xxxx_xx_____x_xxx___x manifest = new _x_xxxx_xx_____x_xxx___x
            {
                BrainId = brain._x_x_x__xxx_xxx_x___x,
                ExchangeFormatVersion = 5
            };
            // Each stage follows the same pattern. The helper enumerates the source, writes it to
            // the named file, calls the callback with the running count and returns the list it
            // wrote, which then goes to VerifyExportedCount. This first stage uses
            // GetNamedEntities, which manages its own connection.
            exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(this.GetNamedEntities(brain), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.__xxx___xx___x___xx__x_x), delegate(int processed)
            {
                // The callback reports only when processed is a multiple of 10; the stage's total
                // is always reported after the helper returns.
                if (processed % 10 == 0)
                {
                    reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("\u00A0\u0094\u0083\u0095p}>RfUCAN$,\u001B>2\u0011\u000C\u001A\ró", "\u0005\"\u000C²\u0011'1"), new string[]
					{
						processed.ToString(Decode("\0e", "\u00A0\u0015¥òÜÀ;Ó\u0011"))
					}), 10.0);
                }
            });
            // Verification opens its own connection. By this point the one used for writing has
            // been released when enumeration ended.
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("Í÷æòÖß×Ýà", "î[éT0") + string.Format("{0:#,0}", exported.Count) + Decode("", "ì6<þ©\u0094N"), 136);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("ø¼»½«\u0094É«\u008D\u008Ckyf|DsFZI$\"%+", "Íy«ÊSQü\u000C"), new string[]
			{
				exported.Count.ToString(Decode("ø\u008D", ""))
			}), 10.0);
            // A fresh connection for this stage, disposed before verification opens another.
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(brain._x_xxxx___xx__x_x_x_x), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._____x_xxx_xx_____xxxx_), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("", "aý)á\u0096ÜÏO\u0015\u000EÆd$"), new string[]
						{
							processed.ToString(Decode("C$", "s÷ÍÓ\u009AE"))
						}), 20.0);
                    }
                });
            }
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("", "Ö8ÝrÆÌº") + string.Format("{0:#,0}", exported.Count) + Decode("\u0008c_S/8", "\u0085\u000C\r\u0089r"), 155);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("", ""), new string[]
			{
				exported.Count.ToString(Decode("\u0084á", "eæ\u0090í£\u0002`*|"))
			}), 20.0);
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__>(connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__>(brain._x_xxxx___xx__x_x_x_x), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._______xxxx_xxxxx_xxx_xx), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("éËÊ®º»ø\u0098\u009C\u009B\u009D\u008BumkExP_[W'4", "ò\nEj÷mî\u000F\u008C"), new string[]
						{
							processed.ToString(Decode("J;", "\u009EþX\u000EkÎVð"))
						}), 25.0);
                    }
                });
            }
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("¸}||hUMK\u0016", ">Øµ1:Zà1\u0091 [\u0085\u009Dë\u0088Xc/Æã.") + string.Format("{0:#,0}", exported.Count) + Decode("Ë¡\u009Cu|fxzW", ""), 174);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("", ""), new string[]
			{
				exported.Count.ToString(Decode("à\u0085", "\u000CíOeg0%"))
			}), 25.0);
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                // Materialised into a list because later steps add to it, sort it and filter it
                // several times.
                var attachments = connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(brain._x_xxxx___xx__x_x_x_x).ToList();
                // Only in Server mode, and only when the brain carries its own id list, are
                // attachments missing from the query result fetched by id.
                if (this._settings._x_xx__xx___x__x_x__xx_x == __xx_xxxxx___xxxx_x__x_._xxxxx_________xx_xxxxx.Server && brain.___xx_x_____xx_xx_xx__x_ != null)
                {
                    List<Guid> missingIds = new List<Guid>();
                    foreach (Guid id in brain.___xx_x_____xx_xx_xx__x_)
                    {
                        // An id already in the list is logged and not fetched again, so it is not
                        // duplicated. Any scans the whole list for each id.
                        if (attachments.Any((__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ attachment) => attachment.Id == id))
                        {
                            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("", "") + string.Format("{0}", id) + Decode(",q\u007FBIZEXd\"&y\t\u0014N\u0014\u0010ñïðüæ\u0086ÝÕÉ¶é¿±þ\u0091\u0084\u0096Úfl|c\u007F\u000B", "Í²µÕµ"), 193);
                        }
                        else
                        {
                            missingIds.Add(id);
                        }
                    }
                    // The HashSet removes repeated ids, so each missing attachment is requested
                    // once, in a single fetch call.
                    var collection = connection._____xxx__xx___xx_xx_x<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(new HashSet<Guid>(missingIds));
                    attachments.AddRange(collection);
                }
                // Sorting by Id makes the record file order and the zip entry order depend only on
                // the Ids, not on the query order.
                attachments = attachments.OrderBy((attachment) => attachment.Id).ToList<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>();
                // Attachments for which __xxx_____x_xx_x___x_() returns true set a result flag and
                // are logged with Id and Location. They stay in the list and are still written,
                // and they may still be zipped.
                List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> invalidAttachments = attachments.Where((attachment) => attachment.__xxx_____x_xx_x___x_()).ToList<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>();
                if (invalidAttachments.Count > 0)
                {
                    result._xx__xxx_x______x_x___ = true;
                    foreach (var current in invalidAttachments)
                    {
                        _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, brain, Decode("pT(.r?\u000F\u0015N4\u0008÷ëòðòÃÃÀ\u009B", "É¸·ûõ½i\r\u0099") + string.Format("{0}", current.Id) + Decode("[êèã·÷ÉÀÖÝ\u00A0¤ïµµ\u0085\u0099\u0093\u009Aum}e=ME\u0012P44n;=\u000E\u000FKX", "XRéæ\u0098\u009E¯") + current.Location, 216);
                    }
                }
                // Counts only attachments with ___x_x__xxxx__xxxx_xx___ set and a Location longer
                // than 150 characters; exactly 150 does not count. All of them are reported in one
                // warning that lists SourceId and Location for each, and they are not removed
                // either.
                List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> longPathAttachments = attachments.Where((attachment) => attachment.___x_x__xxxx__xxxx_xx___ && attachment.Location.Length > 150).ToList<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>();
                if (longPathAttachments.Count > 0)
                {
                    result.__xxx___x_x___x_xx______ = true;
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (var current2 in longPathAttachments)
                    {
                        stringBuilder.Append(Decode("åÒ±¹±¼©\u0083ÔÕ", "PNþ\u0019") + current2.SourceId.ToString() + Decode("°·³\u0085\u008CãÛµ\u00A0õö", "ùsf¼ñú?\u001A") + current2.Location + Decode("¸", ""));
                    }
                    string details = stringBuilder.ToString();
                    _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, brain, Decode("", "") + string.Format("{0}", longPathAttachments.Count) + Decode("ü\u008A\u0084\u0085\u009Drioy<B^EY\\. 15\u0016\u001AP\0\u0017ñä³öÎÆÈ\u0096Í¥¿ºªÚí", "3LC\u001AËÉ\u008FDJí") + details, 229);
                }
                // Written after the fetch by id and the sort, so the record file includes
                // attachments pulled in by id, in Id order.
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachments, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._x__xx_xx___x__xxx__xx_x), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("ÝçÖÂÆÏì\u008C¨§±\u0097\u0098\u0096\u009EC}dv}MAVT5;", "puR`&&"), new string[]
						{
							processed.ToString(Decode("\u001Ak", " \u001E¸]\u0080W¤"))
						}), 34.0);
                    }
                });
                // A light export zips only attachments with ___x_x_xxxxxx_____x____ set and marks
                // every other one ExcludedLight. A full export zips those with
                // _x__xxxxx___x_x__xxx_x set and gives the rest no manifest state at all.
                if (lightExport)
                {
                    filesToZip = new List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>();
                    foreach (var current3 in attachments)
                    {
                        if (current3.___x_x_xxxxxx_____x____)
                        {
                            filesToZip.Add(current3);
                        }
                        else
                        {
                            manifest.AttachmentFileStates[current3.Id] = __xx_xxxxx___xxxx_x__x_.__xxxxxx_x_xxxxxxxxxxxxx.ExcludedLight;
                        }
                    }
                }
                else
                {
                    filesToZip = (from attachment in attachments
                                 where attachment._x__xxxxx___x_x__xxx_x
                                 select attachment).ToList<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>();
                }
            }
            // Covers the written attachment records, including any fetched by id, so those are
            // part of the expected count.
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("RfUCAN$,o", "") + string.Format("{0:#,0}", exported.Count) + Decode("O7\tðêññÍÂÀÁÏ", "\u007FP8g9\u001D»»cà\u0083^2þS"), 261);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("CudtP]\u001ErF5#!.\u0004\u000C.\u0002\tåèúôÅÉÚÆ", "Z\u0015ÀÕ6æ\u0016;Ö"), new string[]
			{
				exported.Count.ToString(Decode("ý\u008A", "lqS\u0082__msZA"))
			}), 34.0);
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(brain._x_xxxx___xx__x_x_x_x), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._xxx_x__x_x_x__xx_xxxx_x), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("^ZY_EJk\t+*\u000E\u001A\u001B\u0013\u0019ÉäöðÆÎÍÔÈª¥¿\u0094°\u0081\u009E", "¬Ú s¿Ð\u0091\u0012¦\u00AD\"t"), new string[]
						{
							processed.ToString(Decode("¡Æ", ""))
						}), 36.0);
                    }
                });
            }
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("", "f¨öO\u0006\u0084") + string.Format("{0:#,0}", exported.Count) + Decode("Á¥\u0080\u0092\u0094cep{UA@Xq+,!", "C\u0010¬á"), 280);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("6\u0002ñçýâ³áÓÂÖ²³«±\u0091\u008C\u008E\u0098\u009EidoauLD}WX5", "O¸R\u0019X"), new string[]
			{
				exported.Count.ToString(Decode("S\u0014", ""))
			}), 36.0);
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                // Entries with UserId equal to Guid.Empty are dropped before writing. exported
                // holds only the rest, so verification compares against the filtered set.
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_.__xxxxxxxxxx_xxx____xx_x>(connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_.__xxxxxxxxxx_xxx____xx_x>(brain._x_xxxx___xx__x_x_x_x).Where((__xx_xxxxx___xxxx_x__x_.__xxxxxxxxxx_xxx____xx_x entry) => entry.UserId != Guid.Empty), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._____xx__xx__xxx_x_x___x), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("NjiOUZ\u001By;:>*+\u0003\t6\tãàþÂíÀÞÀ", ""), new string[]
						{
							processed.ToString(Decode("ðõ", "ªµ.0Xoþphp5ÆÒÊ"))
						}), 37.0);
                    }
                });
            }
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_.__xxxxxxxxxx_xxx____xx_x>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("ÔàïÉßÀÞ¦é", "1Ö[.I") + string.Format("{0:#,0}", exported.Count) + Decode("", "\u0001³k£Í"), 301);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("ÿ¹¸\u00A0¤©Ê®\u008A\u0089nz{syfYSP.\u0012=0.\u0010", "J.×j\u001A."), new string[]
			{
				exported.Count.ToString(Decode(",Y", "³4Ó¦%QQQ-\u008E"))
			}), 37.0);
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx>(connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx>(brain._x_xxxx___xx__x_x_x_x), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.__xxx__xxxxxx_xxxx_x_x_), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("\u0082¶¥³\u0091\u009Eß½xwaghFNbAQ%\u001D;2\u000C\u001D\u0003", ""), new string[]
						{
							processed.ToString(Decode("(]", ""))
						}), 38.0);
                    }
                });
            }
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("FrawmRHP\u001B", "_,?8¨\u0006q©ò") + string.Format("{0:#,0}", exported.Count) + Decode("6N]EQi/. !/", "`\u0080\u00023ÎnÁmÀ"), 320);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("dP_YO0e\u0017!\u0010\u0008\u001C\u0001\u0019çÙèöüöÂÝÕ¶º", "ê\r>ê}\u001DªËÜ'Ûä"), new string[]
			{
				exported.Count.ToString(Decode("\u0019n", "<bù¾e¯T§\u001C[²"))
			}), 38.0);
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(brain._x_xxxx___xx__x_x_x_x), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.___xxxx____xxx_xx_x_x_x_), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("IkjNZ[\u0018x<;=+\u0014\u0002\n!\u0013îèâìðÈÈÇ", "ak'\u0018O\u0098É³GKJ"), new string[]
						{
							processed.ToString(Decode(";L", ""))
						}), 39.0);
                    }
                });
            }
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("6\u0002ñçýâøÀ\u008B", "ð¬\u0013ÂÇ") + string.Format("{0:#,0}", exported.Count) + Decode("S.îåíåéËÅ×Ê", ""), 339);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("ù»º¾ª«È¨\u008C\u008Blxe}{rBYY1=?9;\u0016", "I\u0084U\u0099ñc"), new string[]
			{
				exported.Count.ToString(Decode("Ö¯", "\u0016ûä¡Â±©«\u0015^\n&"))
			}), 39.0);
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(brain._x_xxxx___xx__x_x_x_x), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.__x___x_xxx_xxx_x_____x), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("", "zÐ_\u009BS¤"), new string[]
						{
							processed.ToString(Decode("Å¢", "ws\u000B\u0095¦ürØ"))
						}), 40.0);
                    }
                });
            }
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("çÑÀØÌ±©·ú", "w\u0099'j\u0012ÎI") + string.Format("{0:#,0}", exported.Count) + Decode("Û@k}}qBLF~4,>#-", "\u0002#µ!xÌ=§7\u0007="), 358);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("\u007F98 $)J.\n\tïõúðøàËÝÝÑ¢¬¦\u009E\u0094\u008C\u009E\u0083\u008D", ""), new string[]
			{
				exported.Count.ToString(Decode("ä\u0081", "§\u0016½/Y÷d\u000C\u0086X*"))
			}), 40.0);
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_._x_xx__xxxx_xxx_xxxxx__>(connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_._x_xx__xxxx_xxx_xxxxx__>(brain._x_xxxx___xx__x_x_x_x), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._x_x_xx_xxxx_xxx_xx__), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("\u0087±\u00A0¸¬\u0091Â¶\u0082rfbc{AjZ_-,\u000B3;\r\u0005\u001B\réèàæ", "\u0089Õ¼¦À\u007F"), new string[]
						{
							processed.ToString(Decode("\u001Bl", "7°\u0093ÙÃÙ£Ô"))
						}), 40.0);
                    }
                });
            }
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_._x_xx__xxxx_xxx_xxxxx__>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("}G6\"&/\u0007\rP", "Î\u0081\u0006á°") + string.Format("{0:#,0}", exported.Count) + Decode("Â¯\u0099\u0092\u0092bIq}KGYCW*\" ", ""), 377);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("¿zy\u007Fej\u000BiKJ.:;39\"\u0002\u0017\u0015äÃëóõÍÃÅÑÐ¨", "g¶H\u0094ê]"), new string[]
			{
				exported.Count.ToString(Decode("Ø\u00AD", ""))
			}), 40.0);
            using (var connection = _connectionManager._x_x_x_x____xx_x______(brain.____xx___xxx___x_xx_x__x))
            {
                exported = _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx<__xx_xxxxx___xxxx_x__x_._x_x_xxxx______xxxxxx__>(connection.____x__x__x_xxxx__x____x<__xx_xxxxx___xxxx_x__x_._x_x_xxxx______xxxxxx__>(brain._x_xxxx___xx__x_x_x_x), Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._x____xxxx_______xx__), delegate(int processed)
                {
                    if (processed % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("aSBV23`\u0010$\u0013\u0005\u0003\u000C\u001AâËýþÎÍùÙÍ±\u00AD½¹\u0084\u009B", ""), new string[]
						{
							processed.ToString(Decode("(]", ",©â\u00ADÛM½b@\u009C"))
						}), 40.0);
                    }
                });
            }
            this.VerifyExportedCount<__xx_xxxxx___xxxx_x__x_._x_x_xxxx______xxxxxx__>(brain, exported);
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("ãÕÄÔ°½µ³þ", "¢°\nIlcÀ~ïY\u0013S\u007F") + string.Format("{0:#,0}", exported.Count) + Decode("C,\u0018\u001D\u0013âÄúèÖÈÞÔÛ¶", "ì\u0088¿.+\u000F"), 396);
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("", ""), new string[]
			{
				exported.Count.ToString(Decode("\u0083ä", "Á¤Y\u000E\u000EÒÃb÷¤¥"))
			}), 40.0);
            // The extra records go through the non-generic overload, with no progress callback and
            // no count verification. The log line uses the list's own Count.
            _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx((System.Collections.IEnumerable)additionalRecords, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.___x_xxxxx_____xx_));
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode("", "") + string.Format("{0}", additionalRecords.Count) + Decode("", "NÇ¼å^\u009BXîwØÛ?\u009F"), 402);
            // Reported at 41 just before zipping, whose first progress value falls back into the
            // 40 to 70 range.
            reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("dP_YO0e\u0017!\u0010\u0008\u001C\u0001\u0019çÈãùöÈì×Ø§º£", "Iì^\u008C×I6ã\u0014"), 0, false), 41.0);
            _filePathResolverFactory._xx__xxxxx_xxxxxx___x_(exportDirectory);
            int count = 0;
            // The archive path is separate from the working directory but is derived from the same
            // brain value.
            string zipPath = _pathProvider.__x___x__x____xx____xxx(brain._x_xx_x_x_xx____x__xx_x);
            using (ZipOutputStream zip = new ZipOutputStream(zipPath))
            {
                // A threshold of -1 turns off Ionic.Zip's parallel deflate, so entries are
                // compressed on the calling thread.
                zip.ParallelDeflateThreshold = -1L;
                // Entry names are always encoded as UTF-8, so non-ASCII text in SourceId or
                // Location is kept in the archive.
                zip.AlternateEncodingUsage = ZipOption.Always;
                zip.AlternateEncoding = System.Text.Encoding.UTF8;
                // Zip64 is forced on, so the archive can exceed 4 GB or hold more than 65535
                // entries.
                zip.EnableZip64 = Zip64Option.Always;
                // Entries are added in the Id order set earlier.
                foreach (var current5 in filesToZip)
                {
                    // The blob handle is disposed after its entry is handled; the continue for a
                    // missing blob also leaves the using block, so it is disposed then too.
                    using (___xxx_x__xx__xxxx__x__x._xxx__x_xxxx____xx_x_ blob = _blobStore.__xxxxx_xx_x_x__x_x_x(brain.____xx___xxx___x_xx_x__x, current5))
                    {
                        // A missing blob is marked ExcludedMissing and logged as an error. The
                        // continue also skips the counter, so count covers only attachments whose
                        // blob was present, and progress can stop short of 70.
                        if (!blob._xx_x_xxxxx__xx_x_x_x___)
                        {
                            manifest.AttachmentFileStates[current5.Id] = __xx_xxxxx___xxxx_x__x_.__xxxxxx_x_xxxxxxxxxxxxx.ExcludedMissing;
                            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Error, brain, Decode("", "") + string.Format("{0}", current5.Id) + Decode("", "") + current5.Location, 425);
                            continue;
                        }
                        // The entry path depends on Type. Every branch starts with SourceId and a
                        // separator, then adds one or two folder constants from
                        // _x___xx_x__xxx__xxxxxx and usually Location. The
                        // _xx____x_xxxx_x_xx_x_xx_ type ends in a constant name instead of
                        // Location.
                        string entryName;
                        if (current5.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.___x__x___x_x_xx_x__xxx || current5.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__xxxx_xx_xx___x__xx_xxx)
                        {
                            entryName = string.Format("{0}", current5.SourceId) + Decode("/", "è\u0082\u001Fu") + _x___xx_x__xxx__xxxxxx.____xx_____xx_xxx____xx + Decode("3", "(ºvÂÜ»\u0018Ê'") + current5.Location;
                        }
                        else if (current5.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x__x__x_x_____xx_xx_x__)
                        {
                            entryName = string.Format("{0}", current5.SourceId) + Decode("\u0011", "\u008F!¿Í\u0090") + _x___xx_x__xxx__xxxxxx.___xxx_x__xxx_x_xx__xxxx + Decode("\u0080", "") + _x___xx_x__xxx__xxxxxx._xx_xxx___xx_xxxxx_ + Decode("Þ", "3\u0088Ãr^ñ\u0088+Ð¢ÊÖ\u001D") + current5.Location;
                        }
                        else if (current5.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xx_xxxxx________xx_xx__)
                        {
                            entryName = string.Format("{0}", current5.SourceId) + Decode("ò", "À({y") + _x___xx_x__xxx__xxxxxx.___xxx_x__xxx_x_xx__xxxx + Decode("È", "") + current5.Location;
                        }
                        else if (current5.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xx____x_xxxx_x_xx_x_xx_)
                        {
                            entryName = string.Format("{0}", current5.SourceId) + Decode("\u000C", "ó\u000BÖMòÖÚr") + _x___xx_x__xxx__xxxxxx.___xxx_x__xxx_x_xx__xxxx + Decode("q", "ªô¡\u001DÏÜÝu") + _x___xx_x__xxx__xxxxxx.___xxx_xx___xx_x_xx_x_x;
                        }
                        else
                        {
                            entryName = string.Format("{0}", current5.SourceId) + Decode("4", "") + current5.Location;
                        }
                        // A later attachment that yields an entry name already in the archive is
                        // logged with its Id and not written, so the first entry keeps that name.
                        if (zip.ContainsEntry(entryName))
                        {
                            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, brain, Decode("bV6m15\u0016\u001B\tW\u001FéþöûÅÑ\u008FÓÅ\u00AD¸¦ªÚÇ", "") + entryName + Decode("°\u0085èÆÊ\u00AD¡¬·©\u0081Ë\u0093\u008Duil~pAEF\u00192\"-:.\u0007J\u0017\u0017\r¦ìàïÃÊØÚÛ«¸ó", "È½:ÝâÙ3lD") + string.Format("{0}", current5.Id) + Decode("\u0007", ""), 454);
                        }
                        else
                        {
                            // null is passed on unless Server mode finds the extension in
                            // UncompressedExtensions.
                            CompressionLevel? compressionLevel = default(CompressionLevel?);
                            if (this._settings._x_xx__xx___x__x_x__xx_x == __xx_xxxxx___xxxx_x__x_._xxxxx_________xx_xxxxx.Server)
                            {
                                // GetExtension keeps the dot and ToLower folds case, so
                                // "photo.JPG"-style names match a lower-case entry in the list.
                                string extension = Path.GetExtension(entryName).ToLower();
                                if (UncompressedExtensions.Contains(extension))
                                {
                                    compressionLevel = new CompressionLevel?(CompressionLevel.None);
                                }
                            }
                            _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, entryName, blob._x___x__x_x_x_xx_xxxx_, compressionLevel);
                        }
                        // Reached for both the written branch and the duplicate-name branch, so a
                        // duplicate is also recorded as Included.
                        manifest.AttachmentFileStates[current5.Id] = __xx_xxxxx___xxxx_x__x_.__xxxxxx_x_xxxxxxxxxxxxx.Included;
                    }
                    count++;
                    // Maps count onto 40–70: 50 of 200 files gives 40 + 50 / 200 * 30 = 47.5.
                    // filesToZip.Count cannot be zero here because the loop body is running.
                    if (count % 10 == 0)
                    {
                        reportProgress(_x___xx__x_____x__xxxxxx.GetText(Decode("", ""), new string[]
						{
							count.ToString(Decode("¬Ù", "")),
							filesToZip.Count.ToString(Decode("è\u009D", ""))
                        }), 40.0 + (double)count / (double)filesToZip.Count * 30.0);
                    }
                }
                // Written only now, after every attachment state has been set, and still inside
                // the using so it can be added to the open archive.
                _x_x__xx_____xx_x_x_xx__._xx_xx__xx_x_x______xxx((System.Collections.IEnumerable)new _x_xxxx_xx_____x_xxx___x[]
				{
					manifest
				}, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.__x_x___xx_x____xxxxxx_x));
                // Each record file is added under the same name it has in the working directory.
                // The entries follow the attachment entries.
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______.__x_x___xx_x____xxxxxx_x, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.__x_x___xx_x____xxxxxx_x));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______.__xxx___xx___x___xx__x_x, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.__xxx___xx___x___xx__x_x));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______._____x_xxx_xx_____xxxx_, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._____x_xxx_xx_____xxxx_));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______._______xxxx_xxxxx_xxx_xx, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._______xxxx_xxxxx_xxx_xx));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______._x__xx_xx___x__xxx__xx_x, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._x__xx_xx___x__xxx__xx_x));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______._xxx_x__x_x_x__xx_xxxx_x, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._xxx_x__x_x_x__xx_xxxx_x));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______._____xx__xx__xxx_x_x___x, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._____xx__xx__xxx_x_x___x));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______.__xxx__xxxxxx_xxxx_x_x_, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.__xxx__xxxxxx_xxxx_x_x_));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______.___xxxx____xxx_xx_x_x_x_, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.___xxxx____xxx_xx_x_x_x_));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______.__x___x_xxx_xxx_x_____x, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.__x___x_xxx_xxx_x_____x));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______.___x_xxxxx_____xx_, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______.___x_xxxxx_____xx_));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______._x_x_xx_xxxx_xxx_xx__, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._x_x_xx_xxxx_xxx_xx__));
                _x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _x___x__xxxxx_x_x_______._x____xxxx_______xx__, Path.Combine(exportDirectory, _x___x__xxxxx_x_x_______._x____xxxx_______xx__));
            }
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, brain, Decode(">úùÿåêÀÈ\u0093", "\u001F¶ÞÆI½") + string.Format("{0}", count) + Decode("G/\u0001\u0008âéùõúÈÙ\u0094ý«¥µ¤", ""), 500);
            // Read after the using block has disposed the stream, which is when the archive is
            // finished on disk, so the length is final.
            FileInfo fileInfo = new FileInfo(zipPath);
            result.__xx__x___xx_x__x_x_x_ = fileInfo.Length;
            // Reopening the finished archive gives the sum of UncompressedSize over every entry,
            // including the record files and the manifest.
            using (Ionic.Zip.ZipFile zipFile = Ionic.Zip.ZipFile.Read(zipPath))
            {
                result.____xxxx__x_xx__x__xxx = zipFile.Entries.Sum((Ionic.Zip.ZipEntry entry) => entry.UncompressedSize);
            }
            return result;
        }

    }
}
