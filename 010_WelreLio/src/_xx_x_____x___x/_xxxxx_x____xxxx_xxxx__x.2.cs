/*
 * Exports stored records to files, keeps a cloud-server entry present in storage, and resolves
 * users, items, names and access levels. Each storage-backed method opens its own session in a
 * using block, so sessions are never shared between calls. The user list and the item list are
 * held as instance fields. The user list is only read here. The item list is reloaded from storage
 * when a name lookup misses the cache. A private XOR routine turns the string literals into the
 * text used in error messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace WelreLio._xx_x_____x___x
{
    using WelreLio._____x__x__x__xxx_______;
    using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
    using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;
    using WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x;

    public partial class _xxxxx_x____xxxx_xxxx__x
    {
        /// <summary>
        /// Writes one file per stored item and then one file per stored user, all inside a single
        /// session. Each record is handled in its own try block, so a failing record is reported
        /// and the loop moves on to the next.
        /// </summary>
        public void ________xxx_x__x____x_x()
        {
            using (_x_x_x_xxx__x__x_x_xx_x _____xxx__x_x___xxxx_x = this._x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                foreach (____xx_x_____x_x_xx__x__ _xxx__x____x__xx___x__xx in _____xxx__x_x___xxxx_x.__xx_xx_x_x_xxx_xx_x_xxx<____xx_x_____x_x_xx__x__>())
                {
                    try
                    {

                        // Resolves the owner's name from the cached user list. An unknown
                        // non-guest id throws, and that exception is caught below, so the record
                        // produces no file.
                        string _x_xx_x_x_x__xxxxxxx_x__xx = this.__xx_x_xx___xxx_x__xxxx(_xxx__x____x__xx___x__xx.___x___x_xx_x__x__xxxx_);

                        // The item name is looked up first in the cached item list. On a miss, the
                        // cached list is reloaded from storage. If the name is still not found, an
                        // exception is thrown and caught below.
                        string _xx__x__xxx__xx___xx_xxx = this._xx_x_x__x_x_____xx_x_xx(_xxx__x____x__xx___x__xx.___x___x_xx_x__x__xxxx_, _xxx__x____x__xx___x__xx._xxx___x___xxxxxxx___xxx);
                        // The view object is built with access None and the final flag true. The
                        // access level is not consulted in this export.
                        __x___x_x__x_x_xx_x_x_ _____xx_xx_xxx_xx___x_xx = new __x___x_x__x_x_xx_x_x_(_xxx__x____x__xx___x__xx.___x___x_xx_x__x__xxxx_, _x_xx_x_x_x__xxxxxxx_x__xx, _xxx__x____x__xx___x__xx._xxx___x___xxxxxxx___xxx, _xx__x__xxx__xx___xx_xxx, __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.None, true);

                        // Records whose view reports this flag are skipped, and no file is written
                        // for them.
                        if (_____xx_xx_xxx_xx___x_xx._xxx_x____x__xxxxxx__xx_)
                        {
                            continue;
                        }

                        // The target path is the item folder chosen for this view, combined with
                        // the fixed file-name constant of the export type.
                        string ___xx__x_xxx_xxx__xxx_x = Path.Combine(this.__xx_xxx_x_xx__xxx_x_x._x_xxxx__x___x_____xx___(_____xx_xx_xxx_xx___x_xx), __x_xxxxxx___x__xx___xx_.____x___xx_x__x_xxx_x_);
                        __x_xxxxxx___x__xx___xx_ _xx__xx_x__x_xx__xxx_xx = new __x_xxxxxx___x__xx___xx_();
                        _xx__xx_x__x_xx__xxx_xx.BrainId = _xxx__x____x__xx___x__xx._xxx___x___xxxxxxx___xxx;

                        // Access entries are fetched by item id. Each entry stores its enum access
                        // level as its numeric int value under the entry's user or group id.
                        foreach (____xxx__x_xxxxx___x_xxx _xx_x__xxxx_xx__x_ in _____xxx__x_x___xxxx_x.__xx__xx_x_xxx_x__xxx(_xxx__x____x__xx___x__xx._xxx___x___xxxxxxx___xxx))
                        {
                            _xx__xx_x__x_xx__xxx_xx.BrainAccess[_xx_x__xxxx_xx__x_._xx_xxxxx_x_x_xxx__x_xx] = (int)_xx_x__xxxx_xx__x_._xx_xxx__x__x_x_x_x__x__;
                        }

                        String _xx__x__xxx__xx___xx_xxx_Folder = Path.GetDirectoryName(___xx__x_xxx_xxx__xxx_x);
                        // The file is written only when its folder already exists. No directory is
                        // created here, unlike in the user loop below.
                        if(Directory.Exists(_xx__x__xxx__xx___xx_xxx_Folder))
                        File.WriteAllText(___xx__x_xxx_xxx__xxx_x, _x__x__xx__x___x_x_x___.__x__xxxx__x_xxxx__xx(_xx__xx_x__x_xx__xxx_xx));
                    }
                    catch (Exception _xx_x___xx___x___x_xxxx)
                    {
                        // The report message is built from decoded text, the item id and the
                        // exception text, with code 582.
                        _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(
                            __x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("Ãç°òæÆÉÃÎ¨§¡öª\u0085\u0098Ò\u009A`}h~i\u0004\\ZP,\"n!.\u001A\u0003\u001F\u001F_òâ´ìÐÀÄÒ\u009E¨©§»Á\u008C\u008E\u0082\u009C%j|h\u0001KC_X*?\u0010+\u0001\u000E\0U", "¡á¿´Ðýóø") + string.Format("{0}", _xxx__x____x__xx___x__xx._xxx___x___xxxxxxx___xxx) + _xxx__xx__xxx__xx_xx_x("FO", "é´¯¿×¿ïÌë¾ì³²") + string.Format("{0}", _xx_x___xx___x___x_xxxx)),
                            582);
                    }
                }

                foreach (___x____xxxx_x_xxx____xx ____xx__xxxx_xx___x_ in _____xxx__x_x___xxxx_x.__xx_xx_x_x_xxx_xx_x_xxx<___x____xxxx_x_xxx____xx>())
                {
                    try
                    {
                        // The user file path is the base folder, then the user's name property as
                        // a subfolder, then the fixed file-name constant.
                        string _xx_x__x_x__xxxxx___x = Path.Combine(Path.Combine(__xx_x__x_x_xxx_x_xxx_x_._xxxxxx_x_____xx__xxxxx(), ____xx__xxxx_xx___x_.__xx_x__xxx__x___x___x_x), ____xxx__x_x___x_xx____x.__x______x__xxx_x__x__);

                        ____xxx__x_x___x_xx____x _____x__xx_xx___xxx__xx_x = new ____xxx__x_x___x_xx____x();
                        _____x__xx_xx___xxx__xx_x.UserId = ____xx__xxxx_xx___x_.UserId;
                        _____x__xx_xx___xxx__xx_x.Username = ____xx__xxxx_xx___x_.__x____xxx___xxx_x_xxxx_;
                        _____x__xx_xx___xxx__xx_x.EmailAddress = ____xx__xxxx_xx___x_._x_xxx____x_xxxx_x_xx_x;
                        _____x__xx_xx___xxx__xx_x.FirstName = ____xx__xxxx_xx___x_._x__x__xx_x_x___xx_x_x;
                        _____x__xx_xx___xxx__xx_x.LastName = ____xx__xxxx_xx___x_.____x__x___xxxxxxx_xxxx;

                        // Directory.CreateDirectory creates any missing parent folders and does
                        // nothing if the folder is already there.
                        Directory.CreateDirectory(Path.GetDirectoryName(_xx_x__x_x__xxxxx___x));//Ensure it exists
                        File.WriteAllText(_xx_x__x_x__xxxxx___x, _x__x__xx__x___x_x_x___.__x__xxxx__x_xxxx__xx(_____x__xx_xx___xxx__xx_x));
                    }
                    catch (Exception ___x___x___xx_xx__xxxx)
                    {
                        // The report message is built from decoded text, the user id and the
                        // exception text, with code 608.
                        _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(
                            __x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("[O\u0008JN^!;&0\u000F\tN\u0002\u001DðªòùêÁÅÀ\u009Bµ¡¹»»Å\u0098\u0081\u0083kgw7jJ\u000CDH(<*v0\u0001\u001F\u0013Yäæúô¼ÅÅÃ\u0098Þ¥®»®\u008C\u009DÐ", "Í\u000E0\u000E\u00ADT\u00A0eå") + string.Format("{0}", ____xx__xxxx_xx___x_.UserId) + _xxx__xx__xxx__xx_xx_x("\u0095â", "ZÖ\r}5ïròÚ") + string.Format("{0}", ___x___x___xx_xx__xxxx)),
                            608);
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure storage holds a cloud-server entry with the expected name, then commits.
        /// SingleOrDefault throws if more than one entry has the cloud-server type. The return
        /// value is the count read before any insert. For example, an empty table gets one entry
        /// inserted and the method still returns 0.
        /// </summary>
        public int __xx____x_x___x_xxx_x()
        {
            using (_x_x_x_xxx__x__x_x_xx_x _____xxx__x_x___xxxx_x = this._x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                List<_x_x_xxxxxxx___xxx__> _xxx___x___x_______xx = _____xxx__x_x___xxxx_x.__xx_xx_x_x_xxx_xx_x_xxx<_x_x_xxxxxxx___xxx__>();
                _x_x_xxxxxxx___xxx__ ___x____x_x___xx_x_x___x = _xxx___x___x_______xx.SingleOrDefault(_xx___xxxxx___xxx__x__ => _xx___xxxxx___xxx__x__.___xxx_x___x_xx____x_ == _x_x_xxxxxxx___xxx__.CloudServer);
                if (___x____x_x___xx_x_x___x == null)
                {
                    // A new entry gets a decoded string for its first property, the cloud-server
                    // type and the current name constant.
                    _x_x_xxxxxxx___xxx__ _xxx__xxxx__x__xx__xx = new _x_x_xxxxxxx___xxx__() { _xx__xx__x___x__x_xx_x_ = _xxx__xx__xxx__xx_xx_x("FqEe\\TU-j\u001240\u0013\t", "Ü-t\u0093tÐ}úÐ\u009F"), ___xxx_x___x_xx____x_ = _x_x_xxxxxxx___xxx__.CloudServer, Name = _x_x_xxxxxxx___xxx__.___x____xxxxxxxx___x__xx };
                    _____xxx__x_x___xxxx_x.___xx__xx_xxxx___xxxx___<_x_x_xxxxxxx___xxx__>(_xxx__xxxx__x__xx__xx);
                }
                else if (___x____x_x___xx_x_x___x.Name == _x_x_xxxxxxx___xxx__.__xxxxxx___x_x_____xx___)
                {
                    // An entry that still carries the other name constant is renamed in place and
                    // written back. Any other name is left as it is.
                    ___x____x_x___xx_x_x___x.Name = _x_x_xxxxxxx___xxx__.___x____xxxxxxxx___x__xx;
                    _____xxx__x_x___xxxx_x._x___x_xxx_xxx___x_x_xx<_x_x_xxxxxxx___xxx__>(___x____x_x___xx_x_x___x);
                }
                // Runs on every path: after an insert, after a rename, or when nothing changed.
                _____xxx__x_x___xxxx_x.__________xx___x_xx__xx();

                return _xxx___x___x_______xx.Count;
            }
        }

        /// <summary>
        /// Reverses or applies a character mask. The key must have at least four characters, or
        /// indexing throws. Because XOR undoes itself, running the output through again with the
        /// same key restores the input.
        /// </summary>
        private static string _xxx__xx__xxx__xx_xx_x(string _xx_x__xx__x__x__x__x_xx, string _x___xx_____xxx__xxxxx_)
        {

            // The seed is the sum of the first four key characters, held as a char, so the sum
            // wraps at 65536.
            char ___x_xx______x_x__x = (char)(_x___xx_____xxx__xxxxx_[0] + _x___xx_____xxx__xxxxx_[1] + _x___xx_____xxx__xxxxx_[2] + _x___xx_____xxx__xxxxx_[3]);
            char[] _______x_xx___x__x_x = _xx_x__xx__x__x__x__x_xx.ToCharArray();
            for (int _x___xx_xx_xx_x_x__x = 0; _x___xx_xx_xx_x_x__x < _______x_xx___x__x_x.Length; _x___xx_xx_xx_x_x__x++)
            {
                // The % operator binds tighter than ^, so each character is XORed with (seed + 7 ×
                // index) % 255. For example, a seed of 300 at index 2 gives (300 + 14) % 255 = 59
                // as the mask.
                _______x_xx___x__x_x[_x___xx_xx_xx_x_x__x] = (char)(_______x_xx___x__x_x[_x___xx_xx_xx_x_x__x] ^ (___x_xx______x_x__x + (_x___xx_xx_xx_x_x__x * 7)) % 255);
            }
            return new string(_______x_xx___x__x_x);
        }

        /// <summary>
        /// Returns a new list read from storage. When the static server entry is set, it is
        /// appended to that list only and is not saved.
        /// </summary>
        public List<_x_x_xxxxxxx___xxx__> GetServers()
        {
            using (_x_x_x_xxx__x__x_x_xx_x _____xxx__x_x___xxxx_x = this._x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                List<_x_x_xxxxxxx___xxx__> _xx_x___xx___x_x___x = _____xxx__x_x___xxxx_x.__xx_xx_x_x_xxx_xx_x_xxx<_x_x_xxxxxxx___xxx__>();
                if (_x_x_xxxxxxx___xxx__.__xxx__xx__xx_x______x != null)
                {
                    _xx_x___xx___x_x___x.Add(_x_x_xxxxxxx___xxx__.__xxx__xx__xx_x______x);
                }
                return _xx_x___xx___x_x___x;
            }
        }

        /// <summary>
        /// Picks a server in this order: the static entry, then the first stored or appended entry
        /// of cloud-server type, then the first entry of any type. It returns null only when the
        /// list is empty.
        /// </summary>
        public _x_x_xxxxxxx___xxx__ ___xxx_xxx_x__xx_x__()
        {
            if (_x_x_xxxxxxx___xxx__.__xxx__xx__xx_x______x != null)
            {
                return _x_x_xxxxxxx___xxx__.__xxx__xx__xx_x______x;
            }
            List<_x_x_xxxxxxx___xxx__> _____xx_x_x___xxxx___ = this.GetServers();
            _x_x_xxxxxxx___xxx__ ___x____x_x___xx_x_x___x = _____xx_x_x___xxxx___.FirstOrDefault(_xx___xxxxx___xxx__x__ => _xx___xxxxx___xxx__x__.___xxx_x___x_xx____x_ == _x_x_xxxxxxx___xxx__.CloudServer);
            if (___x____x_x___xx_x_x___x == null && _____xx_x_x___xxxx___.Count > 0)
            {
                ___x____x_x___xx_x_x___x = _____xx_x_x___xxxx___[0];
            }
            return ___x____x_x___xx_x_x___x;
        }

        /// <summary>
        /// Maps a user name to an id. The guest name constant maps directly to the guest id without
        /// searching. Any other name is searched in the cached user list, and SingleOrDefault
        /// throws if two users share the name. A miss returns false with Guid.Empty.
        /// </summary>
        public bool _x__x_x___xxx___x__xx_x(string _x__x___xxxxxxx___x_xx_, out Guid _x_xxx_______xx_x_x__)
        {
            if (_x__x___xxxxxxx___x_xx_ == ___x____xxxx_x_xxx____xx.__x____x__xx_xx_x__x_x)
            {
                _x_xxx_______xx_x_x__ = ___x____xxxx_x_xxx____xx.GuestUserId;
                return true;
            }
            ___x____xxxx_x_xxx____xx _____xx_xxx___x__xx__x_ = this.__xx___x_xxx_x_x_x__x_x_.SingleOrDefault(___xxx_xx_xx_xxx_x__x_xx => ___xxx_xx_xx_xxx_x__x_xx.__xx_x__xxx__x___x___x_x == _x__x___xxxxxxx___x_xx_);

            if (_____xx_xxx___x__xx__x_ == null)
            {
                _x_xxx_______xx_x_x__ = Guid.Empty;
                return false;
            }

            _x_xxx_______xx_x_x__ = _____xx_xxx___x__xx__x_.UserId;
            return true;
        }

        /// <summary>
        /// Finds a cached item by name and owner id and returns its id. SingleOrDefault throws on
        /// duplicate matches, and a miss gives Guid.Empty and false. Unlike the name lookup below,
        /// this does not reload from storage.
        /// </summary>
        public bool ___xx_x_x__x_xx___x___xx(Guid _xxx_xx_x_xx__xx_x__x_x_, string ___x__xx____x_xxxxx___x, out Guid _xxx_xxx_x____xx_xxxxx_x)
        {
            ____xx_x_____x_x_xx__x__ _x_xx_xxxx___xx__x_ = this._____xx_xx___x_____xx_xx.SingleOrDefault(_xxxx_xxxx_x_x_xxxx___x_ => _xxxx_xxxx_x_x_xxxx___x_._xxx_xx____x_x__x__xxx == ___x__xx____x_xxxxx___x && _xxxx_xxxx_x_x_xxxx___x_.___x___x_xx_x__x__xxxx_ == _xxx_xx_x_xx__xx_x__x_x_);
            if (_x_xx_xxxx___xx__x_ == null)
            {
                _xxx_xxx_x____xx_xxxxx_x = Guid.Empty;
                return false;
            }
            _xxx_xxx_x____xx_xxxxx_x = _x_xx_xxxx___xx__x_._xxx___x___xxxxxxx___xxx;
            return true;
        }

        /// <summary>
        /// Maps a user id to a name. The guest id maps to the guest name constant. Other ids must
        /// be in the cached user list, otherwise an exception is thrown.
        /// </summary>
        public string __xx_x_xx___xxx_x__xxxx(Guid __x_____xxxxxx_x__xxx_x_)
        {
            String _x_x_x__xx_x_______xxx;
            if (__x_____xxxxxx_x__xxx_x_ == ___x____xxxx_x_xxx____xx.GuestUserId)
            {
                _x_x_x__xx_x_______xxx = ___x____xxxx_x_xxx____xx.__x____x__xx_xx_x__x_x;
            }
            else
            {
                ___x____xxxx_x_xxx____xx _____xx_xxx___x__xx__x_ = this.__xx___x_xxx_x_x_x__x_x_.SingleOrDefault(___xxx_xx_xx_xxx_x__x_xx => ___xxx_xx_xx_xxx_x__x_xx.UserId == __x_____xxxxxx_x__xxx_x_);
                if (_____xx_xxx___x__xx__x_ == null)
                {
                    // The message is decoded text followed by the unknown id.
                    string _____xxx_xx_x_xxx__x_ = _xxx__xx__xxx__xx_xx_x("r,j0;<\t\u0018\u001A\u000F¢ïÿâðÁ\u008CÕÕ³è", "¦ÁïÎñìÍÌ®÷ÁÆ¼Ý") + string.Format("{0}", __x_____xxxxxx_x__xxx_x_);
                    throw new Exception(_____xxx_xx_x_xxx__x_);
                }
                _x_x_x__xx_x_______xxx = _____xx_xxx___x__xx__x_.__xx_x__xxx__x___x___x_x;
            }
            return _x_x_x__xx_x_______xxx;
        }

        /// <summary>
        /// Returns the name of welrelio specified
        /// </summary>
        public string _xx_x_x__x_x_____xx_x_xx(Guid __xxx_xx_x__xxx_xx___x_, Guid _x_x_x__xx_x_______xxx)
        {
            string _xx__x__xxx__xx___xx_xxx;

            // Delegates to the try-lookup below, which may reload the cached item list before it
            // gives up.
            if (this.__x_xx_xx___xx__xx____x_(__xxx_xx_x__xxx_xx___x_, _x_x_x__xx_x_______xxx, out _xx__x__xxx__xx___xx_xxx))
            {
                return _xx__x__xxx__xx___xx_xxx;
            }
            // The exception text names both the item id and the owner id.
            throw new Exception(_xxx__xx__xxx__xx_xx_x("5\u001Bèäêò½ÐÄ\u0092ß©©ªõ·\u0086\u0093Ñ\u009Eou.WnBC_\u0018", "5d½\u001C³U") + string.Format("{0}", _x_x_x__xx_x_______xxx) + _xxx__xx__xxx__xx_xx_x("¼ÂÄÕ\u0098êµ¨¦û", "\u008Aññ.]ÖËà") + string.Format("{0}", __xxx_xx_x__xxx_xx___x_));
        }

        /// <summary>
        /// The first Guid is the owner and the second is the item id. The cached list is searched
        /// first. On a miss, the whole list is replaced from storage and searched again, so every
        /// later lookup sees the refreshed list. A second miss yields an empty string and false.
        /// </summary>
        public bool __x_xx_xx___xx__xx____x_(Guid __xxx_x____xxxxxx___x___, Guid ___xxxxx_____x__x_x__x_, out string _xxx_x_x__x_x_x____x)
        {
            ____xx_x_____x_x_xx__x__ _____x_xx___x___x__xx = this._____xx_xx___x_____xx_xx.SingleOrDefault(_xxxx_xxxx_x_x_xxxx___x_ => _xxxx_xxxx_x_x_xxxx___x_._xxx___x___xxxxxxx___xxx == ___xxxxx_____x__x_x__x_ && _xxxx_xxxx_x_x_xxxx___x_.___x___x_xx_x__x__xxxx_ == __xxx_x____xxxxxx___x___);

            if (_____x_xx___x___x__xx != null)
            {
                _xxx_x_x__x_x_x____x = _____x_xx___x___x__xx._xxx_xx____x_x__x__xxx;
                return true;
            }

            using (_x_x_x_xxx__x__x_x_xx_x _____xxx__x_x___xxxx_x = this._x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                this._____xx_xx___x_____xx_xx = _____xxx__x_x___xxxx_x.__xx_xx_x_x_xxx_xx_x_xxx<____xx_x_____x_x_xx__x__>();
            }

            _____x_xx___x___x__xx = this._____xx_xx___x_____xx_xx.SingleOrDefault(_xxxx_xxxx_x_x_xxxx___x_ => _xxxx_xxxx_x_x_xxxx___x_._xxx___x___xxxxxxx___xxx == ___xxxxx_____x__x_x__x_ && _xxxx_xxxx_x_x_xxxx___x_.___x___x_xx_x__x__xxxx_ == __xxx_x____xxxxxx___x___);
            if (_____x_xx___x___x__xx != null)
            {
                _xxx_x_x__x_x_x____x = _____x_xx___x___x__xx._xxx_xx____x_x__x__xxx;
                return true;
            }

            _xxx_x_x__x_x_x____x = "";
            return false;
        }

        /// <summary>
        /// Builds a view of one item for one user. When the flag is true, the item id string stands
        /// in for the name. Otherwise the name lookup runs, and it throws when the item cannot be
        /// found.
        /// </summary>
        public __x___x_x__x_x_xx_x_x_ _x____xxx_x_x_xxxxxxx__(Guid _xx__x__xxx__xx___xx_xxx, Guid ____x__xxxxx_x__xxx__, bool _xx__x_xx__xx__x_x_x_xx)
        {
            string _x_xx_x_x_x__xxxxxxx_x__xx;
            if (_xx__x_xx__xx__x_x_x_xx)
            {
                _x_xx_x_x_x__xxxxxxx_x__xx = ____x__xxxxx_x__xxx__.ToString();
            }
            else
            {
                _x_xx_x_x_x__xxxxxxx_x__xx = this._xx_x_x__x_x_____xx_x_xx(_xx__x__xxx__xx___xx_xxx, ____x__xxxxx_x__xxx__);
            }

            __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_ _____xx_xxx___x__xx__x_ = __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.None;
            List<Guid> _____xx__xx_x___x___x = new List<Guid>();
            using (_x_x_x_xxx__x__x_x_xx_x _____xxx__x_x___xxxx_x = this._x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                // This call takes the item id and then the user id, in the same session, before
                // the access entries are read.
                _____xxx__x_x___xxxx_x.___x___xx__x_xxxx___xxxx(____x__xxxxx_x__xxx__, _xx__x__xxx__xx___xx_xxx);

                List<____xxx__x_xxxxx___x_xxx> _____xx_xx__x_xxxx___ = _____xxx__x_x___xxxx_x.__xx__xx_x_xxx_x__xxx(____x__xxxxx_x__xxx__);
                // The guest keeps an empty group list. Any other user must be in the cached list,
                // or Single throws.
                if (_xx__x__xxx__xx___xx_xxx != ___x____xxxx_x_xxx____xx.GuestUserId)
                {
                    _____xx__xx_x___x___x = this.__xx___x_xxx_x_x_x__x_x_.Single(___xxx_xx_xx_xxx_x__x_xx => ___xxx_xx_xx_xxx_x__x_xx.UserId == _xx__x__xxx__xx___xx_xxx)._x_xxxxxxxx__x___xxx__x_;
                }
                ____xxx__x_xxxxx___x_xxx _____x____xxx___x____ = null;
                foreach (____xxx__x_xxxxx___x_xxx ____xxxxx__x___ in _____xx_xx__x_xxxx___)
                {
                    // An entry counts if it names the user directly or names one of the user's
                    // groups.
                    if (____xxxxx__x___._xx_xxxxx_x_x_xxx__x_xx == _xx__x__xxx__xx___xx_xxx || _____xx__xx_x___x___x.Contains(____xxxxx__x___._xx_xxxxx_x_x_xxx__x_xx))
                    {
                        // A ReadWrite entry ends the search at once, since nothing ranks above it
                        // here.
                        if (____xxxxx__x___._xx_xxx__x__x_x_x_x__x__ == __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.ReadWrite)
                        {
                            _____x____xxx___x____ = ____xxxxx__x___;
                            break;
                        }

                        if (_____x____xxx___x____ == null)
                        {
                            _____x____xxx___x____ = ____xxxxx__x___;
                        }
                        else if (_____x____xxx___x____._xx_xxx__x__x_x_x_x__x__ == __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.Read && ____xxxxx__x___._xx_xxx__x__x_x_x_x__x__ == __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.Write)
                        {
                            // Write replaces an earlier Read, and otherwise the first matching
                            // entry is kept. For example, entries Read then Write give Write,
                            // while Write then Read also give Write.
                            _____x____xxx___x____ = ____xxxxx__x___;
                        }
                    }
                }
                // With no matching entry, the access level is None.
                _____xx_xxx___x__xx__x_ = _____x____xxx___x____ != null ? _____x____xxx___x____._xx_xxx__x__x_x_x_x__x__ : __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.None;
            }

            // The owner's name is resolved here, so an unknown non-guest user id throws even after
            // the access level has been computed.
            return new __x___x_x__x_x_xx_x_x_(_xx__x__xxx__xx___xx_xxx, this.__xx_x_xx___xxx_x__xxxx(_xx__x__xxx__xx___xx_xxx), ____x__xxxxx_x__xxx__, _x_xx_x_x_x__xxxxxxx_x__xx, _____xx_xxx___x__xx__x_, this.__xxxx_x__xx_xx___xx_xx._xx__xxx__x_xx__xxx____x, _____xx__xx_x___x___x);
        }

        public void ___x__x_xxxx__x_x__xx_x(_xxxxxxxxxxx__x__x_x_x_._x____x_x_____xxx__x_x _xxx__xxxx__x___x___xxx_, Guid _xx_x_x___x____xxxx___, string ___xx__xx__x_xxxxx__xxx_)
        {
            // Forwards the account info, the item id, the token id and the string to the shared
            // method, with the flag set to true.
            this.___x_xx_x_______xx_x_xx(_xxx__xxxx__x___x___xxx_.AccountInfo, _xx_x_x___x____xxxx___, _xxx__xxxx__x___x___xxx_.AuthenticationTokenId, ___xx__xx__x_xxxxx__xxx_, true);
        }

        public void __x_xx_x___x_xxxxxx__xxx(__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xx___xxxx__x_xxxx_xxxx ______x_x__xx_____x_, Guid _x_xxxxx_x_xx_x__xx__xx_)
        {
            // Forwards with an empty token id, a null string and the flag set to false.
            this.___x_xx_x_______xx_x_xx(______x_x__xx_____x_, _x_xxxxx_x_xx_x__xx__xx_, Guid.Empty, null, false);
        }
    }
}
