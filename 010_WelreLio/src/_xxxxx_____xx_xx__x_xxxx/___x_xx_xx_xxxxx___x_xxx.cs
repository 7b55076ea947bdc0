/*
 * Searches a brain's folder for files matching a text and turns the hits into result entries that
 * point at either a thought or an attachment. A native utility supplies the file paths, and each
 * path is checked for existence before it is handled in one of two modes. With internalOnly set,
 * the path registry splits the path into a thought id and a relative path. That relative path
 * decides whether the hit is the thought itself or must be matched against the thought's
 * attachments through the brain's data connection. Otherwise the connection is queried for
 * attachments by full path. Thought results come before attachment results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxx_xx_xx__x_xxxx_;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    internal sealed class ___x_xx_xx_xxxxx___x_xxx : IAttachmentSearchLogic
    {
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly INativeClientUtilities _nativeUtilities;
        private readonly _x_xxx_x__x_____xx__xxx _pathRegistry;

        /// <summary>
        /// Static logger shared by all instances, fetched once by name at type initialization.
        /// </summary>
        private static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger =
 _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(
                Decode("GrDj]WT*e\u00115\t\u0002\0\u0001RÀæøýñÒìÀÏ£ª¸º»\u008B\u0098\u00A0\u009Fc{s\u007FRJKZY", "êT5\u009E¿î\u001E3"));

        public ___x_xx_xx_xxxxx___x_xxx(IBrainDataConnectionManager connectionManager,
            IBrainFilePathResolverFactory filePathResolverFactory,
            INativeClientUtilities nativeUtilities,
            _x_xxx_x__x_____xx__xxx pathRegistry)
        {
            _connectionManager = connectionManager;
            _filePathResolverFactory = filePathResolverFactory;
            _nativeUtilities = nativeUtilities;
            _pathRegistry = pathRegistry;
        }

        public List<__xxxx_x__x__x__x__x_xx_> ____xx_xxx__xx_xxx_xxxxx(____xxxxx_xxxx_____xxx brain
            , string searchText
            , bool internalOnly, bool externalOnly)
        {
            // The two filters exclude each other; asking for both is rejected before any lookup.
            // With neither set, the external branch below runs.
            if (internalOnly && externalOnly)
                throw new Exception(Decode("\n190\n\u0018S\täéýõõ\u0084ÉÝÍ¨ç§»¨\u0086\u0098\u009F\u0099l'o{x\u0003OILZ4#57B\u000F\u0019\u001B\u001Bö¬òî\u0081ÇÁÕØê",
                    "UZ\u0003\u0096y·½3¡Ø\u001DÅä"));

            // Null, empty or whitespace text returns a new empty list without touching the file
            // system or resolving the brain folder.
            if (string.IsNullOrWhiteSpace(searchText))
                return new List<__xxxx_x__x__x__x__x_xx_>();
            var attachmentResults = new List<__xxxx_x__x__x__x__x_xx_>();
            var thoughtResults = new List<__xxxx_x__x__x__x__x_xx_>();
            // Throws when the factory has no folder for the brain; nothing here catches that.
            var brainFolder = _filePathResolverFactory.___xxxx_x_x__x_x_x_x_(brain);
            foreach (string filePath in
                _nativeUtilities.__xx____xx_x_________x__(brainFolder, searchText,
                    internalOnly, externalOnly))
            {
                string fileName;
                // Missing files are skipped quietly. Any exception from the existence check is
                // logged and the file is skipped, so one bad path does not stop the search.
                try
                {
                    if (!File.Exists(filePath))
                        continue;
                }
                catch (Exception e)
                {
                    Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
                        Decode("", "") + e.Message + Decode("~[¢©öþòÀüÒÎ©ò", "íÚ¼î\u0084~") + filePath, new Object[] { }), 57);
                    continue;
                }
                fileName = Path.GetFileName(filePath);
                if (internalOnly)
                {
                    string relativePath;
                    Guid thoughtId;
                    bool isInHistory, isDirectFile;
                    string firstSegment, secondSegment;
                    // Paths the registry cannot parse are logged and dropped.
                    if (
                        !_pathRegistry.__xx_______x____x_x____x(filePath,
                            out firstSegment, out secondSegment, out thoughtId,
                            out relativePath))
                    {
                        Logger.__xx_xxxxxxxx___xxxxx_xx(
                            _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
                                Decode("S}JFT\\\u001F2\"t+\u0003\u001B\u0003\u0012^äøçûÂÀÂÓÓ°ë¢¸\u0094\u008FÎ\u0093\u0093v+{wTB\\[]/j0,+\u0007\u000E\u001C\u0016ççä\u00AD¾", "")
                                + filePath, new Object[] { }), 66);
                    }
                    else if (thoughtId != brain._x_x_x_x____x_____x___x_ &&
                             !relativePath
                                 .StartsWith(___x____xx__xx___x_xx__x._________x_x_x___xx____,
                                     StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Reaching this point means the hit belongs to a thought other than the
                        // brain's own id and its relative path lacks the excluded prefix; hits
                        // failing either test are dropped without logging. isInHistory is a
                        // case-insensitive prefix test against a path built from two folder
                        // constants.
                        isInHistory = relativePath.StartsWith(Path.Combine(
                            ___x____xx__xx___x_xx__x.___x_x_xx_xx__xxxxx_____,
                            ___x____xx__xx___x_xx__x._x_xx____x_x_xx_x__xxxx +
                            Decode("Ã", "üÊÂc\u0098")), StringComparison.InvariantCultureIgnoreCase);
                        // Cutting relativePath off the end of filePath gives the base folder the
                        // registry parsed against. For example, 'C:/b/x/y.txt' (12 chars) with
                        // 'x/y.txt' (7) gives Remove(5), which leaves 'C:/b/'. This relies on
                        // relativePath being a trailing part of filePath. A history hit whose base
                        // also holds the file named for enum value 4 is only logged.
                        if (isInHistory &&
                            File.Exists(
                                Path.Combine(filePath.Remove(filePath.Length - relativePath.Length),
                                    ___x____xx__xx___x_xx__x.___xxx_xx___xx_xxx_____((_x_______x__xx___xxx_x__)4))))
                        {
                            Logger._x_x__xxx_xx_xx_xx__x_x(
                                _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
                                    Decode("ÏêúôÐÀÞÐ\u009E¶©²¨\u0082\u0080Ï\u0084\u0098vy\u007Fn\u0001N]YPd\u0005=-\u0005\u0014@\u001D\u0008îæ±þöÊÈ\u0094È«§³²þ«\u0083\u0087\u009Fq'}s>@TZI5;a", ""), new Object[] { }), 83);
                        }
                        else
                        {
                            // A history hit without that file, or an exact case-insensitive match
                            // on the direct file name, counts as a hit on the thought itself.
                            isDirectFile =
                                relativePath.Equals(
                                    ___x____xx__xx___x_xx__x._x_xx____x_x_xx_x__xxxx + Decode("]\u0017å", "O\u009A!h«\u0091Þ¿"),
                                    StringComparison.InvariantCultureIgnoreCase);
                            if (isInHistory || isDirectFile)
                                thoughtResults.Add(__xxxx_x__x__x__x__x_xx_._____x__xx___xxx____x__(thoughtId));
                            else
                            {
                                // Any other relative path must match one of the thought's
                                // attachment locations. A connection is opened per file and
                                // disposed on leaving the block, including through continue.
                                using (var connection = _connectionManager._x_x_x_xx___xx_xx_xx__x_(brain))
                                {
                                    // Both sides pass through NormalizePath, so separators and
                                    // letter case do not matter; the first match wins.
                                    var matchingAttachment =
                                        connection.___x__xxx__xxxx__x_____(thoughtId)
                                            .Where(attachment => NormalizePath(attachment.Location) ==
                                                                 NormalizePath(
                                                                     relativePath)).FirstOrDefault();
                                    if (matchingAttachment != null)
                                    {
                                        attachmentResults.Add(__xxxx_x__x__x__x__x_xx_._x_xx_x_x_____x_x_x_x_(
                                            thoughtId, fileName,
                                            ((_x_x__xx_x_x__xx_x_x_)matchingAttachment).Id));
                                        continue;
                                    }
                                    // A relative path matching no attachment is logged and yields
                                    // no result.
                                    Logger._xxxxx_xx__x_xx_xx__xxx_(
                                        _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
                                            Decode("ÊæíÁÄÆØÙ\u00AD¾ñ¾°\u0094Í", "´¡;ù« \u000EG3m")
                                            + string.Format("{0}", thoughtId) +
                                            Decode("¤üûíÈ\u0087ÞÔÈ«ê", "«\n(¦w!Áoªi")
                                            + relativePath +
                                            Decode("\u009A¢§ºº¹Ä\u0085\u009D\u008D!jj6{K^\\]n", ""), new Object[] { }), 97);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // External or unfiltered searches ask the connection for attachments by full
                    // path with selector value 2. Each returned attachment becomes a result under
                    // its SourceId, so one file can yield several results.
                    using (var connection = _connectionManager._x_x_x_xx___xx_xx_xx__x_(brain))
                    {
                        foreach (var attachment in
                            connection.___x_xx__xxxx_xx____xxx(
                                (_x__xxxxx___x____x___xxx)2, filePath))
                        {
                            attachmentResults.Add(__xxxx_x__x__x__x__x_xx_._x_xx_x_x_____x_x_x_x_(
                                attachment.SourceId, fileName,
                                ((_x_x__xx_x_x__xx_x_x_)attachment).Id));
                        }
                    }
                }
            }
            // Thought hits come first and attachment hits second, each in the order the files were
            // returned.
            var results = new List<__xxxx_x__x__x__x__x_xx_>();
            results.AddRange(thoughtResults);
            results.AddRange(attachmentResults);
            return results;
        }

        /// <summary>
        /// Backslashes become forward slashes and the text is lower-cased invariantly, so
        /// Docs\A.PDF and docs/a.pdf compare equal. A null path throws.
        /// </summary>
        private string NormalizePath(string path)
        {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }

        /// <summary>
        /// Same XOR transform as in the resolver factory: the mask is (seed + 7*index) % 255, with
        /// seed the char-truncated sum of the first four key characters. For seed 100 at index 3
        /// the mask is 121.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] +
                                  key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length;
                index++)
                chars[index] =
                    (char)(chars[index] ^
                           (seed + index * 7) % 255);
            return new string(chars);
        }
    }
}
