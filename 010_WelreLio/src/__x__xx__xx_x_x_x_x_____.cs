/*
 * Moves user, brain and access data between the session-backed store and metadata files under one
 * root folder, and answers server, user and brain lookups. The import method reads user and brain
 * metadata from that root. It adds users not already stored, a brain entity for each brain entry,
 * and access entries and brain records where none exist, then makes one closing session call. The
 * export method walks every stored brain and user and writes their metadata files, logging and
 * skipping any item that throws. The server methods keep an entry with the constant default server
 * id in place and fall back to a static server when one is set, while the two out-parameter
 * lookups search collections held by the class rather than a session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x____xx_x__x_____x__._____x__xxx__xxxx_x_x_x;
using WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;

namespace WelreLio
{
    namespace _x____xx_x__x_____x__
    {
        public partial class __x__xx__xx_x_x_x_x_____ : IClientLogic
        {
            /// <summary>
            /// Every encoded literal below goes through here: the text and key pair is passed
            /// unchanged to the shared string table's Decode, and its result is used directly.
            /// </summary>
            private static string _x___xxxxxxxx__x_x_____(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

            /// <summary>
            /// Imports metadata read from the root folder into the given session, which the caller
            /// owns and which is not disposed here. Users are matched on UserId, so users already
            /// in the session are not added again, while a new brain entity with a fresh Guid is
            /// added for each brain metadata entry. Access entries are gathered in a local list and
            /// added to the session only after all brains are processed, and the closing session
            /// call comes after every add.
            /// </summary>
            private void _____xx__x_x_xx_xxxxx_xx(__xxxx_x_x_xxx_x___xxx_ session)
            {
                List<_xx_____x_x_xxx_x_xx_x_> users;
                List<_x_____xx__x____xxx_xxx_> brains;
                // When the read fails, the method logs the root path and returns before touching
                // the session, so nothing is added.
                if (!_xxxxx_xx___xx______x__(_xx_xx__x___x__xx_x_xx.__x_xx_xx_xx___xx_xxxx_(), out users, out brains))
                {
                    _xxxx_x__________x___x_._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("q)m9>\u0016\u0008P\u0013\u001Fñí³üÎÝÁÒ\u009D¥¿ò", "") + _xx_xx__x___x__xx_x_xx.__x_xx_xx_xx___xx_xxxx_() + _x___xxxxxxxx__x_x_____("Í", "6*\u0011re×ü©\u0017eBOý"), Array.Empty<object>()), 550);
                    return;
                }
                _xxxx_x__________x___x_._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("", "ü\u0003Týçs\u0086²V]") + _xx_xx__x___x__xx_x_xx.__x_xx_xx_xx___xx_xxxx_() + _x___xxxxxxxx__x_x_____("", "") + users.Count + _x___xxxxxxxx__x_x_____("¨íäüÍÅöØ´¦ôõ", "") + brains.Count, Array.Empty<object>()), 554);
                // These four counters only feed the summary log at the end.
                int usersAdded = 0;
                int brainsAdded = 0;
                int brainRecordsAdded = 0;
                int accessEntriesAdded = 0;
                List<_x___xx____x_____x___x> accessEntries;
                foreach (_xx_____x_x_xxx_x_xx_x_ userMetaData in users)
                {
                    // Queries all stored users and matches on UserId; SingleOrDefault throws
                    // InvalidOperationException if two stored users share that id, and nothing
                    // here catches it, so the whole import stops.
                    __x_x__x__xxx__xxx______ user = session.__x___x_xxx___xx_x___x_<__x_x__x__xxx__xxx______>().SingleOrDefault((__x_x__x__xxx__xxx______ existing) => existing._xxxxxx_x_x______xx__xx_ == userMetaData.UserId);
                    if (user == null)
                    {
                        user = new __x_x__x__xxx__xxx______();
                        // The entity gets its own new Guid key, separate from UserId, which stays
                        // the identity used for matching; the user is tied to the constant default
                        // server id.
                        user.__x_x__x_x_x__xx__xxxxx_ = Guid.NewGuid();
                        user._____x_x_____xxx_x_x___x = ___x_____xx_xx__xx__x__x.____x__xxxx__x__xx_xx_;
                        user._xxxxxx_x_x______xx__xx_ = userMetaData.UserId;
                        user.______xxxx_____xx__x_ = userMetaData.Username;
                        user._x_x__xx____xxxx_xx_xx = userMetaData.EmailAddress;
                        user._x_____x__xx_xx_x__x = userMetaData.FirstName;
                        user._x__xxx_xx___x_xxx__xx_ = userMetaData.LastName;
                        user._xxxx_xxx_xxx_xx__xx_xx = userMetaData._xx_xx__x_____x_x___x_;
                        session.__xx_x_x___xxxx__x__xx__(user);
                        usersAdded++;
                        _xxxx_x__________x___x_._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("c_KZ491?B(\u0013\u0014\u0011ðâçº", "áü +\u000Bæ»?ãã\u001D©q") + user._xxxxxx_x_x______xx__xx_ + _x___xxxxxxxx__x_x_____("\u0002\u0001", "") + user._xxxx_xxx_xxx_xx__xx_xx + _x___xxxxxxxx__x_x_____("ÊÄÑÕ bctuO\u0010\u0011", "\u00043_M\\f¿Ö") + user._x_x__xx____xxxx_xx_xx, Array.Empty<object>()), 581);
                    }
                }
                accessEntries = new List<_x___xx____x_____x___x>();
                foreach (_x_____xx__x____xxx_xxx_ brainMetaData in brains)
                {
                    // The brain entity's own Guid key is new each run, while the BrainId from the
                    // metadata is what the lookups and access entries use.
                    _xx_x__x_x__x__x__xx__ brain = new _xx_x__x_x__x__x__xx__();
                    brain.__x_x__x_x_x__xx__xxxxx_ = Guid.NewGuid();
                    brain._xxxx__xx________x______ = brainMetaData.BrainId;
                    brain._xx_xxxx__xxx___x____ = brainMetaData.______x_xxxxxx_x_xxxx_xx;
                    brain._xxx____x_xxxxx__x__x_ = brainMetaData._xxxx_____xx__xx__xx_;
                    brain.__x_xx___xxxx_x____x__xx = __xxx__x__xxxx__xx__xx_x._________xx_x__x_xx__;
                    session.__xx_x_x___xxxx__x__xx__(brain);
                    brainsAdded++;
                    _xxxx_x__________x___x_._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("", "«zD÷~öã3m") + brain._xxxx__xx________x______ + _x___xxxxxxxx__x_x_____("²±", "³¥äTwH\u00A0T\u0015+È=Ç°") + brain._xxx____x_xxxxx__x__x_ + _x___xxxxxxxx__x_x_____("ÙÙÞs~qi\u0018\t", "Í³S\u001CÛ`¿C¢Ä") + brain._xx_xxxx__xxx___x____, Array.Empty<object>()), 601);
                    // Each pair maps a user key to a permission held as an int. Entries are keyed
                    // by user key and BrainId together, and the list spans all brains. So if the
                    // same pair appears again, here or under another metadata entry with the same
                    // BrainId, the later value overwrites the earlier one: pairs (u,1) then (u,3)
                    // for brain b leave one entry with permission 3.
                    foreach (KeyValuePair<Guid, int> pair in brainMetaData.BrainAccess)
                    {
                        _x___xx____x_____x___x access = accessEntries.SingleOrDefault((_x___xx____x_____x___x entry) => {
                            return entry._x__xxxx_xxx__xxxx_xxx_x == pair.Key && entry._xxx___x_xxx_x__xxxxxxx_ == brainMetaData.BrainId;
                        });
                        if (access == null)
                        {
                            access = new _x___xx____x_____x___x();
                            access.__x_x__x_x_x__xx__xxxxx_ = Guid.NewGuid();
                            access._x__xxxx_xxx__xxxx_xxx_x = pair.Key;
                            access._xxx___x_xxx_x__xxxxxxx_ = brainMetaData.BrainId;
                            // C# enum casts do not check the value, so an int outside the enum's
                            // named values is stored as is.
                            access.___xx__x_xx__x_x_x___xx_ = (_xx____xxx__x__x_xx__)pair.Value;
                            accessEntries.Add(access);
                        }
                        else
                        {
                            access.___xx__x_xx__x_x_x___xx_ = (_xx____xxx__x__x_xx__)pair.Value;
                        }
                    }
                    // Looks for an existing brain record by BrainId first through the class
                    // helper, with no second Guid and false as the flag, then by a direct fetch
                    // from the session. Only when both return null is a new Active record created,
                    // and its id is the BrainId itself.
                    __xx__xx__x_xxxx_x_xxx__ brainRecord = _x_________xxxx_x__xxx_x(session, brainMetaData.BrainId, default(Guid?), false);
                    if (brainRecord == null)
                    {
                        brainRecord = session._xxxxx_x_x______xx_xxxx<__xx__xx__x_xxxx_x_xxx__>(brainMetaData.BrainId);
                        if (brainRecord == null)
                        {
                            brainRecord = new __xx__xx__x_xxxx_x_xxx__(){__x_x__x_x_x__xx__xxxxx_ = brainMetaData.BrainId, _x______x_x___x___x__ = _xxxx____xxxx__xxx__xx.Active};
                            session.__xx_x_x___xxxx__x__xx__(brainRecord);
                            brainRecordsAdded++;
                            _xxxx_x__________x___x_._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("", "\u009EìoJ+#\u009D") + brainRecord.__x_x__x_x_x__xx__xxxxx_, Array.Empty<object>()), 641);
                        }
                    }
                }
                // Access entries reach the session only here, after merging across every brain is
                // complete.
                foreach (_x___xx____x_____x___x access in accessEntries)
                {
                    session.__xx_x_x___xxxx__x__xx__(access);
                    accessEntriesAdded++;
                    _xxxx_x__________x___x_._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("âÜÊ¥µº°¸Ã©\u009D\u0091eizWnBC_y\\%('('\u0007\u0004\u0005\u0007«¬ñèÀÁÁ\u008C\u009D", "íñ\u0010»>³Óv") + access._xxx___x_xxx_x__xxxxxxx_ + _x___xxxxxxxx__x_x_____("", "\u0087\u0014DðåÚñÖ¡") + access._x__xxxx_xxx__xxxx_xxx_x, Array.Empty<object>()), 650);
                }
                // The one session call made after all adds; the summary log that follows reports
                // the four counters.
                session.____xxxx_x___x_();
                _xxxx_x__________x___x_._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("", "ÚÈ©+\u001F}ÂùZ") + usersAdded + _x___xxxxxxxx__x_x_____("a+#?8\n\u001F0\u000BáîàæÕÍÙÔÊË£©îû", "º\ne\u0017\u0096>Ö") + brainsAdded + _x___xxxxxxxx__x_x_____("¬ñèÀÁÁÅôª¸·«\u0094\u0082\u008AÏÜ", "\u007F\u001Bf\u008BÞ¯íÀ\u009EÆü§ïÓ") + brainRecordsAdded + _x___xxxxxxxx__x_x_____("¨íäüÍÅóÚ£¢½¦\u0099\u008D\u009E\u0083\u0091etG{oFXE][|m", "É\u0003eV:w") + accessEntriesAdded, Array.Empty<object>()), 655);
            }
            /// <summary>
            /// Exports stored data to files, the opposite direction of the import method, using a
            /// session it opens and disposes itself. Each brain and each user has its own try, so a
            /// failure is logged with that item's id and the exception, and the loop moves on to
            /// the next item.
            /// </summary>
            public void _xx____x__xx__x_x_xx__x()
            {
                using (__xxxx_x_x_xxx_x___xxx_ session = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
                {
                    foreach (_xx_x__x_x__x__x__xx__ brain in session.__x___x_xxx___xx_x___x_<_xx_x__x_x__x__x__xx__>())
                    {
                        try
                        {
                            // The server address and brain location are derived from the brain's
                            // server id and BrainId; the request built from them, with the default
                            // permission value and true, supplies the folder the metadata file
                            // goes in.
                            string serverAddress = _x_x______x_____x__xx_x_(brain._xx_xxxx__xxx___x____);
                            string brainLocation = _xx__xx__x_x___xx____x__(brain._xx_xxxx__xxx___x____, brain._xxxx__xx________x______);
                            _xxxxxxxxxxxx__xx__xxx_ request = new _xxxxxxxxxxxx__xx__xxx_(brain._xx_xxxx__xxx___x____, serverAddress, brain._xxxx__xx________x______, brainLocation, default(_xx____xxx__x__x_xx__), true);
                            // Brains whose request has this flag set are skipped and get no
                            // metadata file.
                            if (request._x_______xxxxxx_x__x_xx_)
                            {
                                continue;
                            }
                            string metaDataPath = Path.Combine(__x__xxxx_xxxxx_xx____._xx_x_x_x_____x_xxxx_x_x(request), _x_____xx__x____xxx_xxx_.__xx____xxxxxxx____x_xxx);
                            _x_____xx__x____xxx_xxx_ brainMetaData = new _x_____xx__x____xxx_xxx_();
                            brainMetaData.BrainId = brain._xxxx__xx________x______;
                            // Fills BrainAccess by user key with each stored entry's permission as
                            // an int, the same shape the import casts back to the enum.
                            foreach (_x___xx____x_____x___x access in ___xx__x_x_x_x_x__x_xx__._x_xx__x_x____xxx_xx_x__(brain._xxxx__xx________x______))
                            {
                                brainMetaData.BrainAccess[access._x__xxxx_xxx__xxxx_xxx_x] = (int)access.___xx__x_xx__x_x_x___xx_;
                            }
                            // The brain folder is not created here: when it is missing, no file is
                            // written and nothing is logged. User files below differ, because
                            // their folder is created first.
                            if (Directory.Exists(Path.GetDirectoryName(metaDataPath)))
                            {
                                File.WriteAllText(metaDataPath, ___x__xx_x___x_x_______._x_____x____x__xx___xxxx(brainMetaData));
                            }
                        }
                        catch (Exception ex)
                        {
                            _xxxx_x__________x___x_.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("", "*\u009E©Kéhå") + brain._xxxx__xx________x______ + _x___xxxxxxxx__x_x_____("¡¶", "") + ex, Array.Empty<object>()), 695);
                        }
                    }
                    foreach (__x_x__x__xxx__xxx______ user in session.__x___x_xxx___xx_x___x_<__x_x__x__xxx__xxx______>())
                    {
                        try
                        {
                            // User files go under the root folder, then a subfolder named by the
                            // same user field the name lookup matches against, then the fixed user
                            // metadata file name; root R and field value n give R/n/ followed by
                            // that file name.
                            string userMetaDataPath = Path.Combine(Path.Combine(_xx_xx__x___x__xx_x_xx.__x_xx_xx_xx___xx_xxxx_(), user._x_xx_xxx_x___xx_xxx__xx), _xx_____x_x_xxx_x_xx_x_._x_xx_x_xxx_xxxxx_xxxx__);
                            // Only these five fields are copied into the file.
                            _xx_____x_x_xxx_x_xx_x_ userMetaData = new _xx_____x_x_xxx_x_xx_x_();
                            userMetaData.UserId = user._xxxxxx_x_x______xx__xx_;
                            userMetaData.Username = user.______xxxx_____xx__x_;
                            userMetaData.EmailAddress = user._x_x__xx____xxxx_xx_xx;
                            userMetaData.FirstName = user._x_____x__xx_xx_x__x;
                            userMetaData.LastName = user._x__xxx_xx___x_xxx__xx_;
                            Directory.CreateDirectory(Path.GetDirectoryName(userMetaDataPath));
                            File.WriteAllText(userMetaDataPath, ___x__xx_x___x_x_______._x_____x____x__xx___xxxx(userMetaData));
                        }
                        catch (Exception ex)
                        {
                            _xxxx_x__________x___x_.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("Äâ³ÿÙËÊÆÉ\u00AD¤¼ù\u0097\u0086\u009DÕ\u009Fe~uqT\u0007Y]U//q,-\u001F\u0004\u001A\u001C¢ýÿ·é×ÅÇßá¥ª¢¼Ä\u008F\u0093\u008D`(iyo\u0004JQZ/2 !|", "¨Ê\"ïðIB\u0099\u001C") + user._xxxxxx_x_x______xx__xx_ + _x___xxxxxxxx__x_x_____("`u", "\u009FëRpíÚI5") + ex, Array.Empty<object>()), 721);
                        }
                    }
                }
            }
            /// <summary>
            /// Keeps a server with the constant default id in the store, using a session it opens
            /// and disposes itself. If the server is missing, it is added with the default id and
            /// one of the class's constant values. If it holds one particular constant value, that
            /// is switched to the other and the server updated, and any other value is left as is.
            /// The count comes from the list fetched at the start, with no refetch after the add.
            /// </summary>
            public int _x__xxx__xxxxx_x_xxxx___()
            {
                using (__xxxx_x_x_xxx_x___xxx_ session = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
                {
                    List<___x_____xx_xx__xx__x__x> servers = session.__x___x_xxx___xx_x___x_<___x_____xx_xx__xx__x__x>();
                    // SingleOrDefault throws if two stored servers share the default id.
                    ___x_____xx_xx__xx__x__x defaultServer = servers.SingleOrDefault((___x_____xx_xx__xx__x__x server) => {
                        return server.__x_x__x_x_x__xx__xxxxx_ == ___x_____xx_xx__xx__x__x.____x__xxxx__x__xx_xx_;
                    });
                    if (defaultServer == null)
                    {
                        ___x_____xx_xx__xx__x__x newServer = new ___x_____xx_xx__xx__x__x(){__x___x___x__x__x_x_x_xx = _x___xxxxxxxx__x_x_____("", ""), __x_x__x_x_x__xx__xxxxx_ = ___x_____xx_xx__xx__x__x.____x__xxxx__x__xx_xx_, __xx_x_x__x_xxxx___xx = ___x_____xx_xx__xx__x__x.___x_xxxx_xx_x__xx____x_};
                        session.__xx_x_x___xxxx__x__xx__(newServer);
                    }
                    else if (defaultServer.__xx_x_x__x_xxxx___xx == ___x_____xx_xx__xx__x__x.____xxxx____xx_xx__x_xxx)
                    {
                        defaultServer.__xx_x_x__x_xxxx___xx = ___x_____xx_xx__xx__x__x.___x_xxxx_xx_x__xx____x_;
                        session._xxx_x___xx_x_xx___xx__x(defaultServer);
                    }
                    session.____xxxx_x___x_();
                    return servers.Count;
                }
            }
            /// <summary>
            /// Returns the stored servers plus the static server when one is set; that static
            /// server is only appended to the returned list and is never added to the session.
            /// </summary>
            public List<___x_____xx_xx__xx__x__x> __x____x___x______xx__x_()
            {
                using (__xxxx_x_x_xxx_x___xxx_ session = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
                {
                    List<___x_____xx_xx__xx__x__x> servers = session.__x___x_xxx___xx_x___x_<___x_____xx_xx__xx__x__x>();
                    if (___x_____xx_xx__xx__x__x.____xxx_x_x____x_____xx != null)
                    {
                        servers.Add(___x_____xx_xx__xx__x__x.____xxx_x_x____x_____xx);
                    }
                    return servers;
                }
            }
            /// <summary>
            /// Resolution order is: the static server if set, then the stored server with the
            /// default id, then the first server in the list, and null when the list is empty. By
            /// the time the list is fetched, the static server is known to be null, so the list
            /// holds only stored servers.
            /// </summary>
            public ___x_____xx_xx__xx__x__x __xx___x_xx__xxxx_x___x_()
            {
                if (___x_____xx_xx__xx__x__x.____xxx_x_x____x_____xx != null)
                {
                    return ___x_____xx_xx__xx__x__x.____xxx_x_x____x_____xx;
                }
                List<___x_____xx_xx__xx__x__x> servers = __x____x___x______xx__x_();
                ___x_____xx_xx__xx__x__x server = servers.FirstOrDefault((___x_____xx_xx__xx__x__x candidate) => {
                    return candidate.__x_x__x_x_x__xx__xxxxx_ == ___x_____xx_xx__xx__x__x.____x__xxxx__x__xx_xx_;
                });
                if (server == null && servers.Count > 0)
                {
                    server = servers[0];
                }
                return server;
            }
            /// <summary>
            /// Resolves a user name to a UserId. The special name constant returns a fixed id
            /// without searching. Otherwise the class's user collection is searched with ordinal,
            /// case-sensitive string equality on the field used for user folder names. A missing
            /// name gives Guid.Empty and false, and two users with that name make SingleOrDefault
            /// throw.
            /// </summary>
            public bool _xx__xxx_x___xxxxx_x___x(string userName, out Guid userId)
            {
                if (userName == __x_x__x__xxx__xxx______.__x___x_xx_x_x___x__xxxx)
                {
                    userId = __x_x__x__xxx__xxx______.__xx___x____x__x_x__x_;
                }
                else
                {
                    __x_x__x__xxx__xxx______ user = _xxx_x_x_xxx_x___x_x___.SingleOrDefault((__x_x__x__xxx__xxx______ candidate) => {
                        return candidate._x_xx_xxx_x___xx_xxx__xx == userName;
                    });
                    if (user == null)
                    {
                        userId = Guid.Empty;
                        return false;
                    }
                    userId = user._xxxxxx_x_x______xx__xx_;
                }
                return true;
            }
            /// <summary>
            /// Matches on name and server id together, so the same name under two servers resolves
            /// separately. It returns the brain's BrainId, not its own Guid key. No match gives
            /// Guid.Empty and false, and more than one match throws.
            /// </summary>
            public bool _xx___x___x__xx__x_x_xxx(Guid serverId, string brainName, out Guid brainId)
            {
                _xx_x__x_x__x__x__xx__ brain = ____xxx_x_xxx_x__xxxxx.SingleOrDefault((_xx_x__x_x__x__x__xx__ candidate) => {
                    return candidate.__xx__xx_xx___x_xxx_xx == brainName && candidate._xx_xxxx__xxx___x____ == serverId;
                });
                if (brain == null)
                {
                    brainId = Guid.Empty;
                    return false;
                }
                brainId = brain._xxxx__xx________x______;
                return true;
            }
        }
    }
}
