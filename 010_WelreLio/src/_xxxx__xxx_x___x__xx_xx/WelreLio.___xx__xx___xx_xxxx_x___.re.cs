/*
 * Turns a brain id into connection settings and an open data connection for the configured user.
 * Configure must run first: it stores the user, active brains, access mode, data folder and two
 * callbacks that ResolveConnectionInfo reads. ResolveConnectionInfo picks the access level from
 * one of three sources: the personal-brain check, the access callback, or a setting read over a
 * short-lived connection. The public Create overloads pass its result, or given settings, to the
 * private Create, which opens the connection.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x;
using WelreLio._x_xxx__xx_xxx___.CoreStorage;
#nullable disable
namespace WelreLio._xxxx__xxx_x___x__xx_xx;

public class BrainConnectionResolver
{
    private readonly ___x___xx_xx___x______x _clientFactory;
    private readonly ___xx_x__xxx__xxx__x_ _uploadDownloadManager;
    private readonly ___xx__x____xx_x_ _dataClientFacade;
    private readonly IBrainDataConnectionManager _connectionManager;
    private readonly IAllowProProvider _allowProProvider;
    private List<Guid> _activeBrains;
    private string _dataFolder;
    private Guid _userId;
    private ___x_xx____xx____x__x_xx _accessMode;
    private Func<Guid, string> _brainNameProvider;
    private Func<Guid, Guid, List<Guid>, ____xxx____xx_xxxxx__x__> _brainAccessProvider;

    public BrainConnectionResolver(___x___xx_xx___x______x clientFactory,
        ___xx_x__xxx__xxx__x_ uploadDownloadManager, ___xx__x____xx_x_ dataClientFacade,
        IBrainDataConnectionManager connectionManager, IAllowProProvider allowProProvider)
    {
        _clientFactory = clientFactory;
        _uploadDownloadManager = uploadDownloadManager;
        _dataClientFacade = dataClientFacade;
        _connectionManager = connectionManager;
        _allowProProvider = allowProProvider;
    }

    public void Configure(List<Guid> activeBrains, Guid userId, ___x_xx____xx____x__x_xx accessMode,
        string dataFolder, Func<Guid, string> brainNameProvider, Func<Guid, Guid, List<Guid>, ____xxx____xx_xxxxx__x__> brainAccessProvider)
    {
        // Once a non-empty user is stored, a call for a different user throws; a first call, or a
        // repeat for the same user, replaces all other settings.
        if (_userId != Guid.Empty && _userId != userId)
        {
            throw new Exception(XorIntCoordinatesBasedCipher("8ãäáàò×\u008AØÖÙ©í§³\u008D\u009C\u009C\u0093Þicxb\u0002KU\u0017M 8s5\u000F\u000B\nV\u0012ê«ó¹âÕÏÜÒ\u0097¸°¶¬\u0087\u008E\u0080\u0092ldAjpPDP^0g", "´Òg\u008A¯¦\"]»£"));
        }

        _activeBrains = activeBrains;
        _userId = userId;
        _accessMode = accessMode;
        _dataFolder = dataFolder;
        _brainNameProvider = brainNameProvider;
        _brainAccessProvider = brainAccessProvider;
    }

    /// <summary>
    /// Asks the connection manager for a connection matching the settings and wraps it with the
    /// factory's client, the data facade and the requested mode.
    /// </summary>
    private ___x_____x_xxxx__xxxxxxx Create(__x_x___x_xx__xxx__x_ connectionInfo, _x_x______xx_xxx_x__x_x mode)
    {
        ______x___xx_xxx_xxxx connection = _connectionManager._xxx_x___x_xxxxxxx_____(connectionInfo);
        return new ___x_____x_xxxx__xxxxxxx(_clientFactory._x_x______x_xx_x_x__xxx, connectionInfo, _dataClientFacade, mode, connection);
    }

    /// <summary>
    /// Like the settings overload below, this one defaults the mode to ReadWrite.
    /// </summary>
    public ___x_____x_xxxx__xxxxxxx Create(Guid brainId)
    {
        __x_x___x_xx__xxx__x_ connectionInfo = ResolveConnectionInfo(brainId);
        return Create(connectionInfo, _x_x______xx_xxx_x__x_x.ReadWrite);
    }

    public ___x_____x_xxxx__xxxxxxx Create(Guid brainId, _x_x______xx_xxx_x__x_x mode)
    {
        __x_x___x_xx__xxx__x_ connectionInfo = ResolveConnectionInfo(brainId);
        return Create(connectionInfo, mode);
    }

    public ___x_____x_xxxx__xxxxxxx Create(__x_x___x_xx__xxx__x_ connectionInfo)
    {
        return Create(connectionInfo, _x_x______xx_xxx_x__x_x.ReadWrite);
    }

    /// <summary>
    /// Requires Configure to have run, since the non-personal paths call the stored callbacks; a
    /// personal brain returns early with the personal brain id, an empty name, ReadWrite access and
    /// no active-brain list.
    /// </summary>
    public __x_x___x_xx__xxx__x_ ResolveConnectionInfo(Guid brainId)
    {
        _x_xxx__xxx_xxx__xxxxxx_ access;
        if (___x_x__x___xx__xxxxx___.__xxx____xxx___x__xx_xxx(brainId, _userId))
        {
            Guid personalBrainId = ___x_x__x___xx__xxxxx___._xxx_x_xx_xxxxx_x_x__xxx(_userId);
            return new __x_x___x_xx__xxx__x_(_userId, _dataFolder, personalBrainId, "",
                _x_xxx__xxx_xxx__xxxxxx_.ReadWrite, true);
        }

        // Known access info takes precedence over the stored setting: in SingleMode access is
        // forced to ReadOnly, otherwise the record's AccessType is used.
        ____xxx____xx_xxxxx__x__ brainAccess = _brainAccessProvider(brainId, _userId, _activeBrains);
        if (brainAccess != null)
        {
            if (_accessMode == ___x_xx____xx____x__x_xx.SingleMode)
            {
                access = _x_xxx__xxx_xxx__xxxxxx_.ReadOnly;
            }
            else
            {
                access = brainAccess.AccessType;
            }
        }
        else
        {
            // With no access info, a temporary ReadWrite connection reads the brain's access-level
            // setting and is disposed before the result is built.
            using (______x___xx_xxx_xxxx connection = _connectionManager._xxx_x___x_xxxxxxx_____(
                       new __x_x___x_xx__xxx__x_(_userId, _dataFolder,
                           brainId, _brainNameProvider(brainId),
                           _x_xxx__xxx_xxx__xxxxxx_.ReadWrite, _allowProProvider._xxx_xxxxx_x__x_x_x_xx_x(_userId))))
            {
                _x__xxx____xx________xx_ setting = connection._xx___xx_x______xxxx_x<_x__xxx____xx________xx_>(
                    _x__xxx____xx________xx_.___x___x_xx_x_xx___x__x(brainId, BrainSettingKey.AccessLevel));
                // Full, Manage or Edit, each formatted with a string from the helper, map to Root;
                // any other value, or a missing setting through the null-conditional, gives
                // Unknown.
                if (setting?.Value == __xxx__x_x__xx_x_xxxx_xx.Full.ToString(XorIntCoordinatesBasedCipher("0", "kå¶o"))
                    || setting?.Value == __xxx__x_x__xx_x_xxxx_xx.Manage.ToString(XorIntCoordinatesBasedCipher("s", "iC\u009Cêoòþ¡"))
                    || setting?.Value == __xxx__x_x__xx_x_xxxx_xx.Edit.ToString(XorIntCoordinatesBasedCipher("ú", "QÉÌÕÙ")))
                {
                    access = _x_xxx__xxx_xxx__xxxxxx_.Root;
                }
                else
                {
                    access = _x_xxx__xxx_xxx__xxxxxx_.Unknown;
                }
            }
        }

        // The returned settings carry the brain's name, the chosen access, the user's pro flag and
        // the active-brain list.
        return new __x_x___x_xx__xxx__x_(_userId, _dataFolder, brainId,
            _brainNameProvider(brainId), access,
            _allowProProvider._xxx_xxxxx_x__x_x_x_xx_x(_userId), _activeBrains);
    }

    /// <summary>
    /// Same scheme as in BrainAccessInfo; without the uint cast the int sum still truncates to the
    /// same 16-bit shift, and char i is XORed with (shift + 7i) % 255, so index 3 uses shift + 21.
    /// </summary>
    private static string XorIntCoordinatesBasedCipher(string encryptedString, string keystr)
    {
        char shift = (char)(keystr[0] + keystr[1] + keystr[2] + keystr[3]);
        char[] chars = encryptedString.ToCharArray();
        for (int i = 0; i < chars.Length; ++i)
        {
            chars[i] = (char)(chars[i] ^ (shift + i * 7) % 255);
        }

        return new string(chars);
    }
}
