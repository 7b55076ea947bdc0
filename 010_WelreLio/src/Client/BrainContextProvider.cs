/*
 * Builds per-brain contexts for one user. The constructor receives shared services, and Initialize
 * must then supply the user, member ids, account type and two lookup callbacks, because
 * GetBrainInfo invokes those callbacks unguarded. The CreateContext overloads turn a brain id or
 * brain info into a context by opening a connection from the connection manager. GetBrainInfo
 * picks the access type in three ways: a static check on brain and user gives Owner access; a
 * record returned by the access callback gives the record's type or an account-type override;
 * otherwise a stored AllowProValue setting is read to choose between two types.
 */
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.Client
{
    public class BrainContextProvider
    {
        private System.Collections.Generic.List<System.Guid>
            _memberIds;

        private string _userName;
        private System.Guid _userId;

        private WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
            _xx___xx__xx__xxx______ _accountType;

        /// <summary>
        /// Maps a brain id to the name placed into every brain info that GetBrainInfo builds
        /// outside the first branch.
        /// </summary>
        private System.Func<System.Guid, string> _getBrainName;

        /// <summary>
        /// Called with brain id, user id and member ids; a null result means no access record was
        /// found and sends GetBrainInfo down the settings branch.
        /// </summary>
        private System.Func<System.Guid, System.Guid,
                System.Collections.Generic.List<System.Guid>,
                WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                _xx__x_x_xxx_x_x__xx_x>
            _findBrainAccess;

        private readonly WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_
            _environment;

        private readonly ___xxxxx__xxxxx_xx______ _accountService;

        private readonly WelreLio._xx_xx_x___xxx_x_xx__._x_x__x_xxx__x_xxxx_x__
                .___xxxxx_xx___xxx_xx__
            _services;

        private readonly WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__
            .IBrainDataConnectionManager _connectionManager;

        private readonly WelreLio._xx_xx_x___xxx_x_xx__.IAllowProProvider
            _allowProProvider;

        public BrainContextProvider(
            WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_
                environment,
            ___xxxxx__xxxxx_xx______ accountService,
            WelreLio._xx_xx_x___xxx_x_xx__._x_x__x_xxx__x_xxxx_x__.
            ___xxxxx_xx___xxx_xx__ services,
            WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__.
            IBrainDataConnectionManager connectionManager,
            WelreLio._xx_xx_x___xxx_x_xx__.IAllowProProvider
                allowProProvider)
        {
            this._environment = environment;
            this._accountService = accountService;
            this._services = services;
            this._connectionManager = connectionManager;
            this._allowProProvider = allowProProvider;
        }

        /// <summary>
        /// May be called again to refresh state, but only for the same user; the first call, while
        /// the stored user id is still Guid.Empty, accepts any id. Every field is overwritten,
        /// including the callbacks, so a null callback passed here surfaces later as an exception
        /// inside GetBrainInfo.
        /// </summary>
        public void Initialize(
            System.Collections.Generic.List<System.Guid> memberIds,
            System.Guid userId,
            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xx__xx__xxx______ accountType,
            string userName,
            System.Func<System.Guid, string> getBrainName,
            System.Func<System.Guid, System.Guid,
                    System.Collections.Generic.List<System.Guid>,
                    WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                    _xx__x_x_xxx_x_x__xx_x>
                findBrainAccess)
        {
            // Passing Guid.Empty after a user is set also throws, since only the stored id is
            // tested for emptiness.
            if (this._userId != System.Guid.Empty &&
                this._userId != userId)
            {
                throw new System.Exception(Decode("", ""));
            }

            this._memberIds = memberIds;
            this._userId = userId;
            this._accountType = accountType;
            this._userName = userName;
            this._getBrainName = getBrainName;
            this._findBrainAccess = findBrainAccess;
        }

        /// <summary>
        /// Same transform as in the record class: the seed is the 16-bit sum of key characters 0 to
        /// 3, and each data character is XORed with (seed + index * 7) % 255. With a one-character
        /// data string only index 0 is used, so the mask is seed % 255.
        /// </summary>
        private static string Decode(string data,
            string key)
        {
            char seed = (char)(key[0] +
                               key[
                                   1] +
                               key[
                                   2] +
                               key[
                                   3]);
            char[] chars = data.ToCharArray();
            for (int index = 0;
                 index < chars.Length;
                 index++)
            {
                chars[index] =
                    (char)(chars[
                               index] ^
                           (seed +
                            index * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// The connection is not disposed here; it is handed to the new context together with a
        /// value from the environment, the shared services and the status.
        /// </summary>
        private
            WelreLio._xx_xx_x___xxx_x_xx__.__x__xxx_x__xxxx___x___x
            CreateContext(
                WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_
                    brainInfo,
                WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xxxxxxx_xxx____x
                    status)
        {
            WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__._x_xx___x_xx__x_xxx___xx connection =
                this._connectionManager.___x__x__xxxxx_xxx_x_x__(
                    brainInfo);
            return new
                WelreLio._xx_xx_x___xxx_x_xx__.__x__xxx_x__xxxx___x___x(this.
                        _environment._xxx_xx__x_xx_x__xx__x_x,
                    brainInfo, this._services,
                    status, connection);
        }

        /// <summary>
        /// Resolves access through GetBrainInfo and uses the default status member _xxx_x____OK.
        /// </summary>
        public
            WelreLio._xx_xx_x___xxx_x_xx__.__x__xxx_x__xxxx___x___x
            CreateContext(
                System.Guid brainId)
        {
            WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_
                brainInfo = this.GetBrainInfo(
                    brainId);
            return
                this.CreateContext(
                    brainInfo,
                    WelreLio
                        ._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                        _xx___xxxxxxx_xxx____x.
                        _xxx_x____OK);
        }

        /// <summary>
        /// Like the single-argument overload, but the caller chooses the status.
        /// </summary>
        public
            WelreLio._xx_xx_x___xxx_x_xx__.__x__xxx_x__xxxx___x___x
            CreateContext(
                System.Guid brainId,
                WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xxxxxxx_xxx____x
                    status)
        {
            WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_
                brainInfo = this.GetBrainInfo(
                    brainId);
            return
                this.CreateContext(
                    brainInfo,
                    status
                );
        }

        /// <summary>
        /// Skips the GetBrainInfo lookup, so the caller's brain info and access type are used as
        /// given.
        /// </summary>
        public
            WelreLio._xx_xx_x___xxx_x_xx__.__x__xxx_x__xxxx___x___x
            CreateContext(
                WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ brainInfo)
        {
            return
                this.CreateContext(
                    brainInfo,
                    WelreLio
                        ._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                        _xx___xxxxxxx_xxx____x.
                        _xxx_x____OK);
        }

        public WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_
            GetBrainInfo(System.Guid brainId)
        {
            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx____xxx__x__x_xx__ accessType;
            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx__x_x_xxx_x_x__xx_x
                brainAccess;
            // When this static check on the brain and user passes, the method returns at once with
            // the id derived from the user, Owner access and true, without calling either callback
            // or adding member ids.
            if (WelreLio._xx_xx_x___xxx_x_xx__._xxx___x___xx___x_x__xxx.
                ___x__x__xx_x__x_xxx__x_(
                    brainId, _userId))
            {
                System.Guid personalBrainId = WelreLio._xx_xx_x___xxx_x_xx__._xxx___x___xx___x_x__xxx.
                    _xx_x__x___x_x____xxxxx_(_userId);
                return new
                    WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_(
                        _userId, _userName,
                        personalBrainId, "",
                        WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                        _xx____xxx__x__x_xx__.
                        Owner,
                        true);
            }

            // Looks up an access record that may come through the user or through any of the
            // member ids.
            brainAccess = this._findBrainAccess.Invoke(
                brainId, _userId,
                this._memberIds);
            if (brainAccess != null)
            {
                // For this one account type the record's own access type is ignored and a fixed
                // type is used.
                if (this._accountType ==
                    WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                    _xx___xx__xx__xxx______.___xx_xx_xx_xx_x__xxx)
                {
                    accessType = WelreLio
                        ._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                        _xx____xxx__x__x_xx__._xx_xxx________xx__x__;
                }
                else
                {
                    accessType = brainAccess.AccessType;
                }
            }
            else
            {
                // Without a record, a temporary brain info that claims Owner access for this user
                // is built only to open a connection for reading settings; the using block
                // disposes it before the final brain info is built.
                using (WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__._x_xx___x_xx__x_xxx___xx connection =
                       this._connectionManager.___x__x__xxxxx_xxx_x_x__(
                           new WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_(
                               _userId, _userName,
                               brainId,
                               this._getBrainName.Invoke(
                                   brainId),
                               WelreLio
                                   ._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                                   _xx____xxx__x__x_xx__.Owner,
                               this._allowProProvider.__x_xx_x_xxx_x_xxx_xx__x(
                                   _userId))))
                {
                    // Reads the AllowProValue setting stored for this brain id.
                    WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                    __________x____xx___x___ allowProSetting =
                        connection.
                            _x_x_xx_xxxx_xxx_______<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                                __________x____xx___x___>(WelreLio
                            ._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                            __________x____xx___x___.
                            ______xx___xx__x__x__x_x(brainId,
                                WelreLio
                                    ._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                                    BrainSettingKey.AllowProValue));
                    // The setting is compared with the string forms of three members, each
                    // produced by ToString with a Decode result as its argument. A missing setting
                    // yields null through ?. and matches none of them, so it falls to the else
                    // branch.
                    if (allowProSetting?.Value ==
                        WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                        _____xx__x_x___xxxx__xxx._xx___x_xxxx__x
                            .ToString(Decode("\u00A0", "¢\u0001\n:Z9")) ||
                        (allowProSetting?.Value ==
                         WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                         _____xx__x_x___xxxx__xxx._xx_x_x_x_x_xx_x__xx__x_
                             .ToString(Decode("é", "\u000Fº\u0017Íª×¾@iµ÷î²d¨")) ||
                         allowProSetting?.Value ==
                         WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                         _____xx__x_x___xxxx__xxx._xxx_xx__x_xx_x__xx__x_x
                             .ToString(Decode(
                                 "\u001B",
                                 "q§\u0004³ÊÙ#ÍÐïàüÜíOÞ]Æ\u0016Éå\x0096\u0005")))
                       )
                    {
                        accessType = WelreLio
                            ._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                            _xx____xxx__x__x_xx__.__xxx____x_x_xx___xx_xx_;
                    }
                    else
                    {
                        accessType = WelreLio
                            ._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.
                            _xx____xxx__x__x_xx__.
                            ___xxx_x__xx___xx_xx_xx_x;
                    }
                }
            }

            // Every path except the early return ends here. The name callback and the allow-pro
            // provider are called again, and the member ids are attached to the result.
            return new WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_(
                _userId, _userName,
                brainId, this._getBrainName.Invoke(
                    brainId),
                accessType,
                this._allowProProvider.__x_xx_x_xxx_x_xxx_xx__x(
                    _userId),
                this._memberIds);
        }
    }
}
