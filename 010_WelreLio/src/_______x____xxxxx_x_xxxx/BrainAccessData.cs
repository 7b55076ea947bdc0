/*
 * Defines a serializable per-brain access record and a service that works out the current user's
 * access level to a brain and builds brain contexts from it. Initialize must run before any
 * lookup, because GetBrainAccessInfo reads the user, team, role and delegate fields that only
 * Initialize sets. Every public CreateBrainContext overload gets an access info, either passed in
 * or from GetBrainAccessInfo, and hands it to the private overload. The private overload opens a
 * connection and wraps it together with the settings and store. Access is decided in order: the
 * personal-brain check, then a share lookup, then a brain setting read over a temporary
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__xx__x__xxxxx_xx_xx_x__;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;

namespace WelreLio._______x____xxxxx_x_xxxx
{
    /// <summary>
    /// Only BrainId and BrainAccess are data members. Order and UserId are ignored by the contract
    /// and can be changed only through their setter methods.
    /// </summary>
    [DataContract]
    public sealed class BrainAccessData
    {
        [DataMember(Name = nameof(BrainId))]
        public Guid BrainId { get; set; }

        [IgnoreDataMember]
        public int Order { get; private set; }

        public void SetOrder(int order)
        {
            Order = order;
        }

        [IgnoreDataMember]
        public Guid UserId { get; private set; }

        /// <summary>
        /// Computed once, when the type is initialized, by running the two literals through
        /// DecodeString.
        /// </summary>
        public static readonly string StorageKey = DecodeString("©\u0080\u0098hf!{xPJ", "ßzð\u00A0\u0019×Ë");

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Each char is XORed with (seed + index*7) % 255, where seed is the sum of the
                // key's first four chars truncated to 16 bits. Because % binds tighter than ^, the
                // mask stays in 0..254. The key must have at least four chars. At index 2, for
                // example, the mask is (seed + 14) % 255.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        public void SetUserId(Guid userId)
        {
            UserId = userId;
        }

        [DataMember(Name = "BrainAccess")]
        public Dictionary<Guid, int> BrainAccess { get; set; } = new Dictionary<Guid, int>();
    }

    public class BrainAccessService
    {
        /// <summary>
        /// These fields are set by Initialize, not by the constructor, so they stay null or empty
        /// until it runs.
        /// </summary>
        private List<Guid> _teamIds;
        private string _userName;
        private Guid _userId;
        private _____x_xx_xx___x__x_xx_x _userRole;
        private Func<Guid, string> _getBrainName;
        private Func<Guid, Guid, List<Guid>, __x_xxxxxxxx___xxxxxxx_> _findBrainShare;
        private readonly __x__xx____xx_xxxx__xx_x _settings;
        private readonly ___xxxx_x_xx___x___x_x_ _services;
        private readonly __x__xx_xxxxx__xx___x _store;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IAllowProProvider _allowProProvider;

        public BrainAccessService(__x__xx____xx_xxxx__xx_x settings, ___xxxx_x_xx___x___x_x_ services, __x__xx_xxxxx__xx___x store, IBrainDataConnectionManager connectionManager, IAllowProProvider allowProProvider)
        {
            _settings = settings;
            _services = services;
            _store = store;
            _connectionManager = connectionManager;
            _allowProProvider = allowProProvider;
        }

        public void Initialize(List<Guid> teamIds, Guid userId, _____x_xx_xx___x__x_xx_x userRole, string userName, Func<Guid, string> getBrainName, Func<Guid, Guid, List<Guid>, __x_xxxxxxxx___xxxxxxx_> findBrainShare)
        {
            // Calling Initialize when no user is set yet, or again with the same user, is allowed
            // and overwrites the other fields. Calling it with a different user on the same
            // instance throws.
            if (_userId != Guid.Empty && _userId != userId)
            {
                throw new Exception(DecodeString("[BK@CS0k;7\u0006\u0008N\u0006\u0014ìÿýü¿ÉÃØÂâ«µ÷\u00AD\u0080\u0098Ó\u0095lju7qK\u000CR\u001A\u0003:.?30\u0019\u0013\u0017óæíáõÌÄáÊÐ°¤°¾\u0090Ç", "yF&4ßY"));
            }

            _teamIds = teamIds;
            _userId = userId;
            _userRole = userRole;
            _userName = userName;
            _getBrainName = getBrainName;
            _findBrainShare = findBrainShare;
        }

        private __x_xx_x__x_xx_x__x__xx_ CreateBrainContext(_xxx____xx_____xx___x_ accessInfo, _xx___x_x__xxxxx_xx_x_xx mode)
        {
            // The connection is handed to the context and not disposed here, unlike the temporary
            // one in GetBrainAccessInfo.
            __x_xx_xx_xxxxxx__xx___ connection = _connectionManager.__x_x____x_x_x_____x_(accessInfo);
            return new __x_xx_x__x_xx_x__x__xx_(_settings._x__xx__xx__xxx___xxxxxx, accessInfo, _store, mode, connection);
        }

        public __x_xx_x__x_xx_x__x__xx_ CreateBrainContext(Guid brainId)
        {
            _xxx____xx_____xx___x_ accessInfo = GetBrainAccessInfo(brainId);
            // default is the zero value of the mode enum.
            return CreateBrainContext(accessInfo, default);
        }

        public __x_xx_x__x_xx_x__x__xx_ CreateBrainContext(Guid brainId, _xx___x_x__xxxxx_xx_x_xx mode)
        {
            _xxx____xx_____xx___x_ accessInfo = GetBrainAccessInfo(brainId);
            return CreateBrainContext(accessInfo, mode);
        }

        public __x_xx_x__x_xx_x__x__xx_ CreateBrainContext(_xxx____xx_____xx___x_ accessInfo)
        {
            return CreateBrainContext(accessInfo, default);
        }

        public _xxx____xx_____xx___x_ GetBrainAccessInfo(Guid brainId)
        {
            // This path returns Owner access for an id derived from the user rather than the
            // requested id, with an empty name and no team ids.
            if (___x_x_xx_x_x_xx___x_x._x___x_x__xx_xx_xxx____x(brainId, _userId))
            {
                Guid personalBrainId = ___x_x_xx_x_x_xx___x_x._x_x_x__xx___x_xx__x___(_userId);
                return new _xxx____xx_____xx___x_(_userId, _userName, personalBrainId, "", __x_x_xx____x_______xx__.Owner, true);
            }

            __x_xxxxxxxx___xxxxxxx_ share = _findBrainShare.Invoke(brainId, _userId, _teamIds);
            __x_x_xx____x_______xx__ access;
            if (share != null)
            {
                // An Admin role raises any share that was found to ReadWrite, whatever the share's
                // own access type.
                if (_userRole == _____x_xx_xx___x__x_xx_x.Admin)
                {
                    access = __x_x_xx____x_______xx__.ReadWrite;
                }
                else
                {
                    access = share.AccessType;
                }
            }
            else
            {
                // With no share, a short-lived Owner connection is opened only to read the brain's
                // pro-access setting. The using block disposes it before the result is built.
                using (__x_xx_xx_xxxxxx__xx___ connection = _connectionManager.__x_x____x_x_x_____x_(new _xxx____xx_____xx___x_(_userId, _userName, brainId, _getBrainName.Invoke(brainId), __x_x_xx____x_______xx__.Owner, _allowProProvider._xx__xxx___x_____xx__xx(_userId))))
                {
                    __xx_x__xx_____xx_xx__x_ setting = connection._xx_x___x__xx_x_xxxx_x_<__xx_x__xx_____xx_xx__x_>(__xx_x__xx_____xx_xx__x_._x__xx__xxx_x___xx___x_(brainId, BrainSettingKey.BrainProAccess));
                    // If the setting is missing, setting?.Value is null, so none of the three
                    // comparisons match and access falls to None. A match on any of the three
                    // listed values gives Admin.
                    if (setting?.Value == _xx_xx___xxx___x_xxxx_x.Temp.ToString(DecodeString("Â", "\u001E\u000CáyUÑ")) || setting?.Value == _xx_xx___xxx___x_xxxx_x.Inherit.ToString(DecodeString("O", "¯ã\"Rù½V")) || setting?.Value == _xx_xx___xxx___x_xxxx_x.Limited.ToString(DecodeString("F", "_YÎyg\u0086")))
                    {
                        access = __x_x_xx____x_______xx__.Admin;
                    }
                    else
                    {
                        access = __x_x_xx____x_______xx__.None;
                    }
                }
            }

            // The brain name and pro flag are looked up again for the returned info, which also
            // carries the team ids.
            return new _xxx____xx_____xx___x_(_userId, _userName, brainId, _getBrainName.Invoke(brainId), access, _allowProProvider._xx__xxx___x_____xx__xx(_userId), _teamIds);
        }

        /// <summary>
        /// This is the same routine as in BrainAccessData, private to this class and used for its
        /// exception message and format strings.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
