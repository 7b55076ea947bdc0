/*
 * Searches a brain's files for text through a native utility and turns each hit into a result.
 * Hits that are missing on disk, or whose existence check fails, are dropped. Internal hits are
 * parsed into a thought id and a relative path. They are then skipped, reported at thought level,
 * or matched against that thought's database attachments by normalized location. External hits
 * become one result per matching external-file attachment in the database. Thought-level results
 * come before all others in the returned list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;

namespace WelreLio._xx_xx_x__xx______x____x
{
    internal sealed class __xxx_xx_x__x__x_xx__x : IAttachmentSearchLogic
    {
        private readonly IBrainDataConnectionManager _connectionManager;

        private readonly IBrainFilePathResolverFactory _pathResolverFactory;

        private readonly INativeClientUtilities _nativeUtilities;

        private readonly _____xxxx_xxxx___x_x_x__ _pathParser;

        /// <summary>
        /// Created once for the type and shared by every instance.
        /// </summary>
        private static readonly ILogger Log =
            _xx_x_x__xxx____x_x__.GetLogger(Unscramble("µ\u0080\u008A´\u008Fde}4bDFSS0e\u00115\t\u0002\0\u0001=÷þðû÷ËÈÚÏ\u0091¬±¥½\u008D\u00A0\u009C\u009Dkj", "æÑË]\u0082Ô"));

        public __xxx_xx_x__x__x_xx__x(IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory pathResolverFactory, INativeClientUtilities nativeUtilities, _____xxxx_xxxx___x_x_x__ pathParser)
        {
            _connectionManager = connectionManager;
            _pathResolverFactory = pathResolverFactory;
            _nativeUtilities = nativeUtilities;
            _pathParser = pathParser;
        }

        /// <summary>
        /// Same routine as in the folder resolver: the key needs four or more characters, and each
        /// char is XORed with (seed + 7i) mod 255.
        /// </summary>
        private static string Unscramble(string text,
                                         string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i*7)%255));
            }
            return new string(chars);
        }

        public List<_xx___xxxx_xxx_x___xx_x> _x_x_xx_x__x_x_____x_(_x_x______x_x__xx_xxx__ brain,
                                                                     string searchText,
                                                                     bool internalFiles,
                                                                     bool externalFiles)
        {
            // Asking for both kinds at once throws; both false is not rejected here and is passed
            // on to the native search.
            if (internalFiles && externalFiles)
            {
                throw new Exception(Unscramble("ÓöðËÃÇ\u009A²\u00AD®¤¾\u008CË\u0090\u0096u`/\u007FsPN@W!+n42\u0007J\u0014\0\u000BãÿúúÎ\u0089ÖÞÒ\u00A0¿ó»\u0095È\u0080\u0098\u009E`\"",
                                                            "kÞiÜhpXÓ¨"));
            }

            // Null, empty or whitespace text returns an empty list before any folder, file or
            // database access.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return new List<_xx___xxxx_xxx_x___xx_x>();
            }

            var results = new List<_xx___xxxx_xxx_x___xx_x>();
            var thoughtResults = new List<_xx___xxxx_xxx_x___xx_x>();

            // This may throw when the factory cannot resolve the brain's folder.
            string brainFolder = _pathResolverFactory._xxx___x___xxxxxxx_xxxxx(brain);

            foreach (string filePath in
                _nativeUtilities._xxxx_____xx_xxxxxxxx__x(brainFolder, searchText,
                                                                    internalFiles, externalFiles))
            {
                try
                {
                    // Hits no longer on disk are skipped without logging; only an exception from
                    // the check is logged.
                    if (!File.Exists(filePath))
                        continue;
                }
                catch (Exception ex)
                {
                    Log.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("", "") +
                                                                                        ex.Message +
                                                                                        Unscramble(
                                                                                            "ÿÜ$+tpLB~TH+p", "") + filePath));
                    continue;
                }

                string fileName = Path.GetFileName(filePath);

                if (internalFiles)
                {
                    Guid thoughtId;

                    string relativePath;
                    
                    // A path that cannot be parsed into a thought id and relative path is logged
                    // and skipped.
                    if (
                        !_pathParser._x___x__x_x__x____x__(filePath, out _, out _, out thoughtId,
                                                                        out relativePath))
                    {
                        Log.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble(
                            "0\u001Cíç÷ý\u0080ÓÁ\u0095Ì¢¸¢½ÿ\u0087\u0099\u0080\u009A`b|}qR\rDZ6!p11\u0017L\u001A\u0014õíýøüÈ\u008BÓÍ´¦\u00AD½±\u0086\u0084\u0085Â ",
                            "") + filePath));
                        continue;
                    }

                    // Hits in the thought whose id equals the brain's own id are ignored.
                    if (thoughtId == brain.__xxx_xxxx_x_x_xxxxxxxx)
                       continue;

                    // Relative paths under this prefix are skipped, compared case-insensitively.
                    if (relativePath.StartsWith(_x___xx_x__xxx__xxxxxx.___xxx_x__xxx_x_xx__xxxx, 
                        StringComparison.InvariantCultureIgnoreCase))
                        continue;

                    bool isInNotesFolder = relativePath.StartsWith(Path.Combine(_x___xx_x__xxx__xxxxxx.____xx_____xx_xxx____xx, _x___xx_x__xxx__xxxxxx._xxx__xx_____xxxx_xx___ + Unscramble("Z","hf;j7(p\"½")),
                                                        StringComparison.InvariantCultureIgnoreCase);

                    // Removing the relative path's length leaves its root, e.g. "D:\b\t\x\y.txt"
                    // with "x\y.txt" leaves "D:\b\t\". That root plus the Notes file name is
                    // checked, and if the file exists the hit is dropped. relativePath must be a
                    // suffix of filePath, or Remove throws ArgumentOutOfRangeException.
                    if (isInNotesFolder && 
                        System.IO.File.Exists(System.IO.Path.Combine(
                            filePath.Remove(
                                filePath.Length - relativePath.Length), 
                            _x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(
                                _x_x_x___x__x___x__x_xx.Notes)))
                    )
                    {
                        Log._xxxxxxx__xxxxxxx____xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble(
                            "ÍìüöÒÎÀÒ\u009C°¯°ª¼\u008EÍ\u0086\u009Ep\u007F}l?@_[Vb\u0007?#;\u0016B\u001B\u000Eìä¯ðôÈÎ\u0092Ê©©\u00AD°ü\u00AD\u0085\u0085\u009Ds)cq<FRXKK5c",
                            "ú\u0084>Æ*\u0098Ì5n")));
                        continue;
                    }
                    
                    // Unlike the folder test above, this needs the relative path to equal the name
                    // exactly, ignoring case.
                    bool isNotesFile =
                        relativePath.Equals(
                         _x___xx_x__xxx__xxxxxx._xxx__xx_____xxxx_xx___ + Unscramble("@\u0018\u0018", "#1Z¿ï²"),
                            StringComparison.InvariantCultureIgnoreCase);

                    // Both flags are already computed, so the non-short-circuit | behaves like ||.
                    // Each matching hit adds one entry with no attachment id, so several hits in
                    // one thought give repeated entries.
                    if (isInNotesFolder | isNotesFile)
                    {
                        thoughtResults.Add(_xx___xxxx_xxx_x___xx_x.___x_xxxxx_____xxxxx_(thoughtId));
                    }
                    else
                    {
                        // A new connection is opened and disposed for every internal hit that
                        // reaches this branch.
                        using (__xx_xxxxxx__xx_x_x____ database = _connectionManager._x_x_x_x____xx_x______(brain))
                        {
                            // Only the first attachment whose normalized location equals the
                            // normalized relative path is used; a null location would throw inside
                            // NormalizePath.
                            _x__xx_x_x_x_xxx_x______ attachment = database._xxx___x_xx_xxx____x_x_x(thoughtId)
                                .Where(candidate => NormalizePath(candidate.Location) ==
                                                                   NormalizePath(relativePath))
                                .FirstOrDefault();
                            
                            if (attachment != null)
                            {
                                results.Add(_xx___xxxx_xxx_x___xx_x._xx______xxxx_xx_xx____(thoughtId, fileName, attachment.Id));
                                continue;
                            }
                            
                            // A file with no matching attachment is logged and yields no result.
                            Log._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble(
                                "ÖêÑÍÐÒ¬\u00AD¡¢ý\u0082\u0084\u0080Ù", "kâQ÷×") + string.Format("{0}", thoughtId) + Unscramble(
                                 "/atPC\u0012I!3&u", "") +
                                                                                          relativePath +
                                                                                          Unscramble(
                                                                                              "", "¦\u0014\\Z+ß\u009F¡ÛØøt")));
                        }
                    }
                    
                }
                else
                {
                    using (__xx_xxxxxx__xx_x_x____ database = _connectionManager._x_x_x_x____xx_x______(brain))
                    {
                        // Every external-file attachment recorded for this path adds a result,
                        // keyed by the attachment's SourceId rather than by a parsed thought id.
                        foreach (_x__xx_x_x_x_xxx_x______ attachment in
                            database._xxxx_xxx__xx_x__xx_xx__(_x_xx__x___x_x_x_x____x_.ExternalFile, filePath))
                               results.Add(_xx___xxxx_xxx_x___xx_x._xx______xxxx_xx_xx____(attachment.SourceId, fileName, attachment.Id));
                        continue;
                    }
                }
            }

            // Thought-level results come first, then attachment results, each in the order they
            // were found.
            var combined = new List<_xx___xxxx_xxx_x___xx_x>();
            combined.AddRange(thoughtResults);
            combined.AddRange(results);
            return combined;
        }


        /// <summary>
        /// Makes the comparison separator- and case-insensitive, e.g. "Sub\File.PDF" becomes
        /// "sub/file.pdf"; a null path throws NullReferenceException.
        /// </summary>
        private string NormalizePath(string path)
        {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }
    }
}
