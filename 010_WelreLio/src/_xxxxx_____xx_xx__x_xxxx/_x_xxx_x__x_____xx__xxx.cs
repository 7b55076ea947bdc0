/*
 * Reads three record types through short-lived client connections and turns some of them into data
 * connections. The load pass reads all three record sets on one connection, closes it, and then
 * handles each reference. A reference whose status is NeedsUpgrade is upgraded; the others have
 * their status logged. It then resolves a data connection for every link. The mismatch listing
 * reads the same reference list, so it only sees results after the load pass has run. A separate
 * method runs a step only when two record tables are both empty, and it reports conflicting folder
 * pairs through a dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx_xx_x_xxxxx_xxx_x;
using WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxx_xx_xx__x_xxxx_;
using WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using WelreLio.___xx_xxx_________xx_x__._xxxx_xxx_x__xx_x_x__xx;
using WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public partial class _x_xxx_x__x_____xx__xxx
    {
        #region Private Fields

        /// <summary>
        /// Set once in the constructor from a builder loop and never reassigned afterwards.
        /// </summary>
        private readonly string __xx__x_xx_xxx_x__x__xxx;
        /// <summary>
        /// Resolved from the dependency resolver on first access to Value, not at construction
        /// time.
        /// </summary>
        private readonly Lazy<_x____xxxxxxx_xx_xx_xxx_> __xxxx_x_xx_x__xxx_xx;

        private readonly ___xx_xx__xxxxxxxxxxx_x_ __x_x__x__x_xx_xx_xxxx;
        private readonly IBrainDataConnectionManager __xxx__x_x_xx___xxx___x;
        private readonly _xx_x_xx_x_xx___xxx__x_x _____x___x__x_x_x_xxx__;
        private readonly IBrainFilePathResolverFactory __xx_x_______x__x_____x;
        private readonly _xx_x_xx_x_x_xx____xxxx _x__xxxx__x_xx_x_xx_xx;
        private readonly IServerLogicConnectorFactory _x_x__xx_xx____xx;
        private readonly IDependencyResolver ______xx_x_xx_x__xx_xx;
        private readonly _x___xxxxx_xxxxx__x__x_ ___x_xxxx____x____xxx_x_;
        private readonly IClientDataConnectionManager _xxx_____x_x___x_xx_xxx;
        private readonly ICoreBlobStore ___xx___x_x__x_xxx_____x;

        /// <summary>
        /// Stays null until one of the loading methods assigns it, which is why the matching
        /// property uses a null-conditional.
        /// </summary>
        private List<__xx___x_x__xxxx___x_x> __xxx_x_xxx___xxx__x_xxx;
        /// <summary>
        /// Filled by the load pass from the link records. Entries are appended and the list is
        /// never cleared, so repeated load passes add to the entries from earlier ones.
        /// </summary>
        private readonly List<____xxxxx_xxxx_____xxx> __x_xxxxx_x_xx_xxxxx_x_x;

        #endregion

        #region Public Properties

        public IReadOnlyCollection<____xxxxx_xxxx_____xxx> _____xx__xx____x_____xx => __x_xxxxx_x_xx_xxxxx_x_x.AsReadOnly();
        /// <summary>
        /// Returns null, not an empty collection, while the backing list has not been loaded yet.
        /// </summary>
        public IReadOnlyCollection<__xx___x_x__xxxx___x_x> ___xxxx_x__xx____xxx => __xxx_x_xxx___xxx__x_xxx?.AsReadOnly();
        public IReadOnlyCollection<_x_xxx____x_x__xxxx_x__x> _x__x__xxxxxxx___x_x__xx => _x___xxxx_x_x____x_x__xx.AsReadOnly();

        #endregion

        #region Private Fields

        /// <summary>
        /// Replaced wholesale by the load pass, so read-only views taken earlier keep wrapping the
        /// old list.
        /// </summary>
        private List<_x_xxx____x_x__xxxx_x__x> _x___xxxx_x_x____x_x__xx = new List<_x_xxx____x_x__xxxx_x__x>();
        private readonly object _x__x_x_x___x___x_xxxx = new object();

        private readonly Dictionary<Guid, ___x___x_xx__xxx___x_x> _xx___x_x__x_x_____xx_ = new Dictionary<Guid, ___x___x_xx__xxx___x_x>();
        private readonly Dictionary<Guid, _x_x_xx__x___x_x_x___x_x> _____x____x_xx_xxxx_x__x = new Dictionary<Guid, _x_x_xx__x___x_x_x___x_x>();
        private readonly Dictionary<Guid, _xxx_xx_xxx__x____xx_x_x> _xxxx_xx___xxx_xx_xx__xx = new Dictionary<Guid, _xxx_xx_xxx__x____xx_x_x>();

        #endregion

        #region Constructor

        public _x_xxx_x__x_____xx__xxx(___xx_xx__xxxxxxxxxxx_x_ settings, IBrainDataConnectionManager dataConnectionManager, _xx_x_xx_x_xx___xxx__x_x storage, IBrainFilePathResolverFactory filePathResolverFactory, _xx_x_xx_x_x_xx____xxxx dialogs, IServerLogicConnectorFactory serverLogicConnectorFactory, IDependencyResolver dependencyResolver, _x___xxxxx_xxxxx__x__x_ platform, IClientDataConnectionManager clientDataConnectionManager, ICoreBlobStore blobStore)
        {
            __x_x__x__x_xx_xx_xxxx = settings;
            __xxx__x_x_xx___xxx___x = dataConnectionManager;
            _____x___x__x_x_x_xxx__ = storage;
            __xx_x_______x__x_____x = filePathResolverFactory;
            _x__xxxx__x_xx_x_xx_xx = dialogs;
            _x_x__xx_xx____xx = serverLogicConnectorFactory;
            ______xx_x_xx_x__xx_xx = dependencyResolver;
            ___x_xxxx____x____xxx_x_ = platform;
            _xxx_____x_x___x_xx_xxx = clientDataConnectionManager;
            ___xx___x_x__x_xxx_____x = blobStore;

            // The lambda captures the constructor argument, so resolution waits until the lazy
            // value is first read.
            __xxxx_x_xx_x__xxx_xx = new Lazy<_x____xxxxxxx_xx_xx_xxx_>(() => dependencyResolver.__xx_xx_xxxx___xx_x___x<_x____xxxxxxx_xx_xx_xxx_>());

            __x_xxxxx_x_xx_xxxxx_x_x = new List<____xxxxx_xxxx_____xxx>();

            var builder = new StringBuilder(_xxxxx_xx_xxxx_x_______x);
            var index = 0;
            var separators = _xx_x_x_xxx_x_x_xx___x_("\\", "kÏ9_");
            // The loop runs for x = 69302, 61978, 54654 and 47330. The next value, 40006, fails
            // the bound, so there are four passes with index 0 to 3.
            for (int x = 69302; x > 42329; x -= 7324)
            {
                builder.Append(x.ToString());
                builder.Append(separators[index]);
                index   += 1;
            }
            __xx__x_xx_xxx_x__x__xxx = builder.ToString();


        }

        #endregion

        /// <summary>
        /// Inserts a link only if no entity with the same key is already stored, so calling it
        /// twice with the same ids writes once.
        /// </summary>
        public void _xx_xx_xx_xx__xx______xx(Guid firstId, Guid secondId, Guid thirdId)
        {
            using (var connection = _xxx_____x_x___x_xx_xxx._x_x_x_xxx_xx___xxxx__xx())
            {
                var new_link = __x__x__x__x_xx____xx___.__xx_x_x_xx_x__x_xxxx(firstId, secondId, thirdId);

                // The key lookup returns null when nothing is stored under that key, which marks
                // the link as new.
                bool is_new = connection._xxxxxxxxx____xx_x__x__<__x__x__x__x_xx____xx___>(new_link.___x_xx_xx__xxxxx_x_xxx_) == null;

                if (is_new)
                {
                    connection._x_x_xxxx___xxxx_x_x<__x__x__x__x_xx____xx___>(new_link);
                    // The commit happens only inside the insert branch, so an existing link causes
                    // no write at all.
                    connection.____xx_xx_x_x__xxxx__x();
                }
            }
        }

        /// <summary>
        /// Determines whether if the path is a valid data folder.
        /// </summary>
        /// <returns><c>true</c>, if the path is a valid data folder, <c>false</c> otherwise.</returns>
        /// <param name="path">Path.</param>
        public static bool _xxx_x____x_xx_x_xxx_x_x(string path)
        {
            // Stays false unless a qualifying second-level folder is found. A missing path also
            // gives false, because Directory.Exists is false for it.
            bool x_is_valid_data_folder = false;

            if (Directory.Exists(path))
            {
                // The structure checked is path, then a subfolder matching the first pattern, then
                // a folder inside it matching the second pattern.
                var data_sub_folders = Directory.EnumerateDirectories(path);

                foreach (var data_sub_folder in data_sub_folders)
                {
                    var data_sub_folder_name = Path.GetFileName(data_sub_folder);

                    bool sub_folder_name_matches = ___x___x_xxx____xx_x_x_x.IsMatch(data_sub_folder_name);

                    if (sub_folder_name_matches)
                    {
                        var data_folders = Directory.EnumerateDirectories(data_sub_folder);

                        foreach (var data_folder in data_folders)
                        {
                            var data_folder_name = Path.GetFileName(data_folder);

                            bool data_folder_name_is_valid = _x___xx_x_x_x___x__x__x_.IsMatch(data_folder_name);

                            if (data_folder_name_is_valid)
                            {
                                //We break because we just want to find, and not validate.
                                x_is_valid_data_folder = true;
                                // This break only leaves the inner loop. The outer loop keeps
                                // scanning, but the result cannot go back to false.
                                break;
                            }
                        }
                    }
                }
            }

            return x_is_valid_data_folder;
        }

        public void _xx___x__xxx__xxxx___x_()
        {
            using (var connection = _xxx_____x_x___x_xx_xxx._x_x_x_xxx_xx___xxxx__xx())
            {
                // Replaces the list with a fresh read, and the connection is disposed right after.
                __xxx_x_xxx___xxx__x_xxx = connection._xx_x_xxxxx__xx_xx_xx_xx<__xx___x_x__xxxx___x_x>();
            }
        }

		public bool ____x_x_x_x______x__()
		{
            using (var connection = _xxx_____x_x___x_xx_xxx._x_x_x_xxx_xx___xxxx__xx())
            {
                // Both tables are counted on the same connection. If either one holds a row, the
                // method skips its work and returns true.
                bool has_any_files = connection._xx_x_xxxxx__xx_xx_xx_xx<__xx___x_x__xxxx___x_x>().Count > 0 ||
                                     connection._xx_x_xxxxx__xx_xx_xx_xx<_x_xxx____x_x__xxxx_x__x>().Count > 0;

                if (!has_any_files)
                {
                    __xxxx_xxx__xxxx__xx__._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("", ""), Array.Empty<object>()));
                    try
                    {
                        // The overload works on this same open connection. Returning true here
                        // means it finished without throwing.
                        ____x_x_x_x______x__(connection);
                        return true;
                    }
                    catch (_x_xxx_x__x_____xx__xxx._xx_xx_x_xxxxx__x__x___ ex)
                    {
                        var output_builder = new StringBuilder();
                        // The storage path is the root under which both folder paths in the report
                        // are built.
                        string file_path = _____x___x__x_x_x_xxx__._xx___x___xx_x_x__x_x_x();

                        var index = 0;
                        string separator = _x_x_xx___xxx_x_x_x___.GetText(_xx_x_x_xxx_x_x_xx___x_("", "zôwðÀ}\u0017K7ë¶Óuäs"), 1, false);

                        // The pair ids and the original ids are read in parallel by position, so
                        // both collections must line up index for index.
                        foreach (Tuple<int, int> id in ex._x_xx_xxx_xx_xx_x_xxxxxx)
                        {
                            int original_pair_id = ex._xx_xx_xx_x_x_xxxxx_xx_[index];
                            index++;

                            // Numbers are zero-padded to two digits, so 3 becomes "03" and 12
                            // stays "12". The first path uses Item2 and the second uses the
                            // original id from the same index.
                            string pair_folder = Path.Combine(file_path, _xx_x_x_xxx_x_x_xx___x_("\n", "\u0012ú¥¬P\u0018w") + string.Format("{0:D2}", id.Item1), _xx_x_x_xxx_x_x_xx___x_("ñ", "\u0095]nRR") + string.Format("{0:D2}", id.Item2));
                            string wanted_pair_folder = Path.Combine(file_path, _xx_x_x_xxx_x_x_xx___x_("Ô", "E\u0005?÷\u009C\"") + string.Format("{0:D2}", id.Item1), _xx_x_x_xxx_x_x_xx___x_("®", "§h\rÏSdM-ù¸{") + string.Format("{0:D2}", original_pair_id));

                            output_builder.Append(pair_folder + _xx_x_x_xxx_x_x_xx___x_("Æ", "©©l'ëQÜ") + separator + _xx_x_x_xxx_x_x_xx___x_("\r", "") + wanted_pair_folder + _xx_x_x_xxx_x_x_xx___x_("/", "|#_&¢"));
                        }

                        __xxxx_xxx__xxxx__xx__._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("", "ãã´Ï\nÎ_\u007Fþ") + string.Format("{0}", output_builder), Array.Empty<object>()));
                        // The user sees the same text that was logged, passed as the single format
                        // argument.
                        _x__xxxx__x_xx_x_xx_xx._xx_x____xxxx_x_x____xx(_x_x_xx___xxx_x_x_x___.GetText(_xx_x_x_xxx_x_x_xx___x_("PnQEC\u0016z4?;)6\0\u0004\u001B\u001B", "=«n½³5\u0011\u0085"), 0, false), _x_x_xx___xxx_x_x_x___.GetText(_xx_x_x_xxx_x_x_xx___x_("©\u0081\u0088m{>UlDE]q$1\u000C93\u0002\u0007\u001B\u001Aôô", "£\u0090\u00817ü"), new string[] { output_builder.ToString() }));
                        return false;
                    }
                    catch (Exception ex)
                    {
                        __xxxx_xxx__xxxx__xx__._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("", "yE)Ï\u0019:l\u0084^ÀÞ¬§") + string.Format("{0}", ex), Array.Empty<object>()));
                        _x__xxxx__x_xx_x_xx_xx._xx_x____xxxx_x_x____xx(_x_x_xx___xxx_x_x_x___.GetText(_xx_x_x_xxx_x_x_xx___x_("", ";\u0086ýå\\"), 0, false), _x_x_xx___xxx_x_x_x___.GetText(_xx_x_x_xxx_x_x_xx___x_("òÌ·£¡ô¤\u009A\u009D\u0099\u008FQ~jsOO{Yo!8&6\u0012\u0002#\u0010\u0008âÎðìþ", "ÄeHEÓÀG\u008FGN¬â\u0012K"), new string[] { ex.Message }));
                        // Any other failure is logged in full, but only its message reaches the
                        // dialog, and the method reports false.
                        return false;
                    }
                }
            }

            return true;
        }

        public void _xxx_xxx_x_____xx____()
		{
            // Declared outside the using block so the link records outlive the connection they
            // were read on.
            List<____x_x__x__x___xxx__x_> links;

            using (var connection = _xxx_____x_x___x_xx_xxx._x_x_x_xxx_xx___xxxx__xx())
            {
                __xxx_x_xxx___xxx__x_xxx = connection._xx_x_xxxxx__xx_xx_xx_xx<__xx___x_x__xxxx___x_x>();
                // The reference list is built from the open connection by a helper. The later
                // loops iterate it after the connection is closed.
                _x___xxxx_x_x____x_x__xx = ______x_x_____xxxxxxxxx(connection);
                links = connection._xx_x_xxxxx__xx_xx_xx_xx<____x_x__x__x___xxx__x_>();
            }

            // Runs after the connection is disposed and before any reference is checked.
            _xxx____x_xxx_x_x___x__();

            foreach (var reference in _x___xxxx_x_x____x_x__xx)
            {
                // Each reference has its own try, so one failing reference is logged and the loop
                // goes on to the next.
                try
                {
                    // check to see if this link is up to date
                    var current_link = _x__xxx_xx_xxx___xxx___(reference._____xx_x_xxx__xx___xxx, reference._x_xx___x___x___x_x_xxx_, false);

                    // The status comes from the data connection manager, and the same call is used
                    // by the mismatch listing below.
                    var result = __xxx__x_x_xx___xxx___x._xx__x_xxxxx__xx__xxxx_x(current_link);

                    if (result == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx_xx___xxx_xxx___x__x.NeedsUpgrade)
                    {
                        using (var store = __xxx__x_x_xx___xxx___x._x_x_x_xx___xx_xx_xx__x_(current_link))
                        {
                            // The store is disposed right after the upgrade. The continue then
                            // skips the status log line for this reference.
                            store.__xxx_xx_xxx____xxx__x_x();
                        }

                        continue;
                    }

                    __xxxx_xxx__xxxx__xx__.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("", "") + string.Format("{0}", reference._x_xx___x___x___x_x_xxx_) + _xx_x_x_xxx_x_x_xx___x_("\u0082ÏßÅ\u009E°¿¶¨Á", "ÄÌºV\u0096Á8\u0086c¼ÔÙ") + string.Format("{0}", reference._____xx_x_xxx__xx___xxx) + _xx_x_x_xxx_x_x_xx___x_("ER=áóï÷ýÐÏ\u0091ËË§¹±áÂ", "n!µ&[lzuø") + string.Format("{0}", result) + _xx_x_x_xxx_x_x_xx___x_("°", "ÆZ©Ó\u0099íºå\u000CU"), Array.Empty<object>()));
                }
                catch (Exception ex)
                {
                    __xxxx_xxx__xxxx__xx__._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("", "\u000CPIº_\u001E·X\u0010æ{\u0013h\u0092¾A5") + string.Format("{0}", reference._x_xx___x___x___x_x_xxx_) + _xx_x_x_xxx_x_x_xx___x_("\\ååã¸êÕÈÆ\u009B", ")ßð\u0082ÉCm&°d\u0012ò\u0016<") + string.Format("{0}", reference._____xx_x_xxx__xx___xxx) + _xx_x_x_xxx_x_x_xx___x_("", "") + string.Format("{0}", ex), Array.Empty<object>()));
                }
            }

            foreach (var link in links)
            {
                try
                {
                    // Each link is resolved independently. A failure is logged and that link is
                    // left out of the list.
                    var data_connection = _x__xxx_xx_xxx___xxx___(link._x__xx_____x__x__xxxxxxx, link._x______xx__x___x__xx_x_, false);
                    __x_xxxxx_x_xx_xxxxx_x_x.Add(data_connection);
                }
                catch (Exception ex)
                {
                    __xxxx_xxx__xxxx__xx__._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("", "Ø¦Å -"), new object[] { ex }));
                }
            }
        }

		// Decodes an obfuscated string.
		private static string _xx_x_x_xxx_x_x_xx___x_(string value, string key)
		{
			// Gets the sum of the characters of the key.
			char key_sum = (char)(key[0] + key[1] + key[2] + key[3]);

			// The key must have at least four characters, otherwise reading key[3] throws. The
			// char cast keeps only the low 16 bits of the sum.
			char[] chars = value.ToCharArray();

			for (int x = 0; x < chars.Length; x++)
			{
				// Each character is XORed with a mask that grows by 7 per position and is reduced
				// modulo 255. For example, with a key sum of 300, position 0 uses 45 and position
				// 1 uses 52. The mask is at most 254, so only the low 8 bits change, and applying
				// the same key twice restores the input.
				chars[x] = (char)(chars[x] ^ ((key_sum + (x * 7)) % 255));
			}

			// The output has the same length as the input value.
			return new string(chars);
		}

        #region Listing data connections

        /// <summary>
        /// Finds the referenced data connections whose status shows a mismatch.
        /// </summary>
        /// <returns>A list of the file paths of those data connections.</returns>
        public List<string> _x_xxxxx_x_______x_x_xx()
        {
            // Stays empty when the reference list is empty, as it is before the load pass has
            // filled it.
            var user_read_message = new List<string>();

            foreach (var garbage_potential_str_container in _x___xxxx_x_x____x_x__xx)
            {
                try
                {
                    // Resolves the same data connection the load pass would, without the upgrade
                    // step.
                    var client_data_connection = _x__xxx_xx_xxx___xxx___(garbage_potential_str_container._____xx_x_xxx__xx___xxx, garbage_potential_str_container._x_xx___x___x___x_x_xxx_, false);

                    var status = __xxx__x_x_xx___xxx___x._xx__x_xxxxx__xx__xxxx_x(client_data_connection);

                    // if there's a mismatch.
                    if (status == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx_xx___xxx_xxx___x__x.VersionMismatch || status == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx_xx___xxx_xxx___x__x.IdentityMismatch)
                    {
                        // Only a version or identity mismatch adds an entry. NeedsUpgrade and
                        // other statuses add nothing, and the entry is the file path from the
                        // resolver factory.
                        user_read_message.Add(__xx_x_______x__x_____x.___xxxx_x_x__x_x_x_x_(client_data_connection));
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged with the reference's values and exception, and that
                    // reference is skipped, so the list may be shorter than the reference count.
                    __xxxx_xxx__xxxx__xx__._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_x_x_xxx_x_x_xx___x_("Ao|pFN\u0011LPf;57\u000B\r\u0011\u0003\u001B¥îáûÈÆ\u008FÒÜ°ªò¿\u008F\u0095Î\u0097\u008Eeb|9", "ä! àQ\u0015;") + string.Format("{0}", garbage_potential_str_container._x_xx___x___x___x_x_xxx_) + _xx_x_x_xxx_x_x_xx___x_("", "ö)å=\u008C!lXÂU@Þm") + string.Format("{0}", garbage_potential_str_container._____xx_x_xxx__xx___xxx) + _xx_x_x_xxx_x_x_xx___x_("", "ülue\u009EL\u001E") + string.Format("{0}", ex), Array.Empty<object>()));
                }
            }

            return user_read_message;
        }

        #endregion
    }
}
