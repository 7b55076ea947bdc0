/*
 * Holds one user's id, name, groups, access policy and two lookup callbacks, and turns a brain id
 * into a context that carries the access level it resolves, then opens sessions over such
 * contexts. The setter method must run before any context is resolved, because the resolver reads
 * every field it sets. Each session overload either resolves a context or takes one as given, and
 * then goes through CreateSession, which gets a connection from the connection manager. Access is
 * resolved in this order: the user's own brain is Owner, then a non-null access record applies,
 * then the brain's archive setting decides between RestrictedWrite and None.
 */
using System;
using System.Collections.Generic;

using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_;

namespace WelreLio._xx_x_____x___x
{
    public class __x__x_xx__xx_x___x__x
    {
        List<Guid> _groupIds;
        String _userName;
        /// <summary>
        /// Starts as Guid.Empty, which marks that no user has been set yet.
        /// </summary>
        Guid _userId;
        __xxxx___x_x_x_xxxx__x _accessPolicy;
        Func<Guid, String> _getBrainName;
        Func<Guid, Guid, List<Guid>, _xx__xxx_x__xxxx__x_x> _getBrainAccess;
        /// <summary>
        /// The readonly dependencies come only from the constructor, while the six fields above are
        /// filled later by the setter method.
        /// </summary>
        readonly ____x__xxxxxxx__xxxx_ _environment;
        readonly _x_x__x_x__xxx___x_x___ _options;
        readonly _xx_x_xxxxxx____x____xx_ _services;
        readonly IBrainDataConnectionManager _connectionManager;

        public __x__x_xx__xx_x___x__x(
            ____x__xxxxxxx__xxxx_ environment,
            _x_x__x_x__xxx___x_x___ options,
            _xx_x_xxxxxx____x____xx_ services,
            IBrainDataConnectionManager connectionManager)
        {
            _environment = environment;
            _options = options;
            _services = services;
            _connectionManager = connectionManager;
        }

        public void _x__x__xxxxxx__xx_xxx_x_(
            List<Guid> groupIds,
            Guid userId,
            __xxxx___x_x_x_xxxx__x accessPolicy,
            String userName,
            Func<Guid, String> getBrainName,
            Func<Guid, Guid, List<Guid>, _xx__xxx_x__xxxx__x_x> getBrainAccess)
        {
            // The first call may set any user, and later calls with the same id replace every
            // other field. Once a user is stored, any call with a different id throws and leaves
            // the state unchanged.
            if (_userId != Guid.Empty && _userId != userId)
            {
                throw new Exception(Decode(
                    "\u0089¬µ²\u0091\u0085\u0086Ùhfiy=WC]L,#n:2\u000F\u0013Q\u001A\u001A¦þñï\u0082ÆÞÔÛå£½ú\u0080È\u00AD\u0084\u009ClbGh@F\\W^0\"=70\u0015\u0001\u0003\u0015çïã¶",
                    "[\rûd"
                ));
            }
            _groupIds = groupIds;
            _userId = userId;
            _accessPolicy = accessPolicy;
            _userName = userName;
            _getBrainName = getBrainName;
            _getBrainAccess = getBrainAccess;
        }

        /// <summary>
        /// Asks the connection manager for a connection for the context and passes it, with the
        /// environment value, services and mode, to the new session. Nothing here disposes the
        /// connection.
        /// </summary>
        _xx_xx_xxxxxx_x_x_x_x_x CreateSession(__x___x_x__x_x_xx_x_x_ context, ___xxxx___x___x__x_xx___ mode)
        {
            __xx___x_xxx__x__x_x__ connection = _connectionManager._xxxxxx____xxx__x_xx_xxx(context);
            return new _xx_xx_xxxxxx_x_x_x_x_x(_environment.___x___x_______x________, context, _services, mode, connection);
        }
        /// <summary>
        /// Passes 0, the mode enum's zero value, as in the context overload below.
        /// </summary>
        public _xx_xx_xxxxxx_x_x_x_x_x _x_x_____x_x__x__x_x___(Guid brainId)
        {
            __x___x_x__x_x_xx_x_x_ context = __xxx_x__xxxxx_x___xxx__(brainId);
            return CreateSession(context, 0);
        }
        public _xx_xx_xxxxxx_x_x_x_x_x _x_x_____x_x__x__x_x___(Guid brainId, ___xxxx___x___x__x_xx___ mode)
        {
            __x___x_x__x_x_xx_x_x_ context = __xxx_x__xxxxx_x___xxx__(brainId);
            return CreateSession(context, mode);
        }
        /// <summary>
        /// Uses the given context as it is and does not resolve access.
        /// </summary>
        public _xx_xx_xxxxxx_x_x_x_x_x _x_x_____x_x__x__x_x___(__x___x_x__x_x_xx_x_x_ context)
        {
            return CreateSession(context, 0);
        }


        /// <summary>
        /// Builds the context for a brain with the access level worked out for the stored user. It
        /// needs the setter to have run, since it calls both callbacks.
        /// </summary>
        public __x___x_x__x_x_xx_x_x_ __xxx_x__xxxxx_x___xxx__(Guid brainId)
        {
            // When the static check ties brainId to the user, the context points at the user's own
            // brain id from the second lookup, with an empty name and Owner access, and neither
            // callback is called.
            if (___x__x_xx_x_x___x__x__x._x_xx_xxx___xxxxx_x_x_xx(brainId, _userId))
            {
                var ownBrainId = ___x__x_xx_x_x___x__x__x._xxxx_xx____x____x___x__(_userId);
                return new __x___x_x__x_x_xx_x_x_(
                    _userId,
                    _userName,
                    ownBrainId,
                    "",
                    _x_xxxxxxx__x_x_x___xxx_.Owner,
                    true);
            }
            _x_xxxxxxx__x_x_x___xxx_ access;
            // The callback gets the brain, user and group ids, and a null result means there is no
            // access record.
            var retVal = _getBrainAccess(brainId, _userId, _groupIds);
            if (retVal != null)
            {
                // AllowAll raises access to Full only when a record exists. Without a record the
                // policy is not consulted.
                if (_accessPolicy == __xxxx___x_x_x_xxxx__x.AllowAll)
                {
                    access = _x_xxxxxxx__x_x_x___xxx_.Full;
                }
                else
                {
                    access = retVal.AccessType;
                }
            }
            else
            {
                // With no record, it opens a short-lived Owner connection just to read the brain's
                // IsArchived setting. The using block disposes it before the context is built.
                using (var brain = _connectionManager._xxxxxx____xxx__x_xx_xxx(new __x___x_x__x_x_xx_x_x_(_userId, _userName, brainId, _getBrainName(brainId), _x_xxxxxxx__x_x_x___xxx_.Owner, _options._xx__xxx__x_xx__xxx____x)))
                {
                    _x___x_xx_xx___xxx__xx_ data_IsArchived = brain.__xx________x_x_x___x_<_x___x_xx_xx___xxx__xx_>(_x___x_xx_xx___xxx__xx_._x_xx_xx_xx_x_xx___x__x_(brainId, BrainSettingKey.IsArchived));
                    // A missing setting gives null through ?. and matches neither archived state,
                    // so access falls to None.
                    if (data_IsArchived?.Value == _xx___xx_x_x_____x___xxx.ArchivedReadOnly.ToString(Decode("ÿ", "¾Üo\u00AD{P\u008Fh\u0003")
                        ) || data_IsArchived?.Value == _xx___xx_x_x_____x___xxx.Archived.ToString(Decode("ç", "¡\u0095´´;ãÕ´!Å&»\u0080Ö")))
                    {
                        access = _x_xxxxxxx__x_x_x___xxx_.RestrictedWrite;
                    }
                    else
                    {
                        access = _x_xxxxxxx__x_x_x___xxx_.None;
                    }
                }
            }
            // _getBrainName is called here again, so on the no-record path it runs twice for the
            // same brain.
            return new __x___x_x__x_x_xx_x_x_(_userId,
                _userName, brainId, _getBrainName(brainId), access, _options._xx__xxx__x_xx__xxx____x, _groupIds);
        }

        /// <summary>
        /// Sums the first four key chars into a seed and XORs char i with (seed + 7i) % 255. A key
        /// shorter than four chars throws IndexOutOfRangeException, and because XOR undoes itself,
        /// the same call also encodes.
        /// </summary>
        static
        String Decode(String text, String key)
        {
            var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                // % binds tighter than ^, so the mask is in 0..254. For example, a key "ABCD"
                // gives seed 266 and masks 11, 18 and 25 for i = 0, 1 and 2.
                array[i] = (Char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new String(array);
        }
    }
}
