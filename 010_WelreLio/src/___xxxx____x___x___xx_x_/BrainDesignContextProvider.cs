/*
 * Works out the access a caller has to an item of one brain and builds contexts over connections
 * for it. Initialize stores the brain id, name, group ids, access mode and two delegates.
 * GetBrainInfo picks an access type from a static check, the permission delegate or the item's
 * stored sharing mode. The CreateContext overloads pair such a result with a connection.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;

namespace WelreLio.___xxxx____x___x___xx_x_;

public class BrainDesignContextProvider
{
    private readonly AppDescription _context;
    private readonly IClientDependencies _dependency;
    private readonly ISettingsStore _store;
    private readonly _x___x__x_x__xx_____x___.IBrainDataConnectionManager _connectionManager;
    private readonly IAllowProProvider _allowProProvider;
    private List<Guid> _groupIds;
    private string _brainName;
    private Guid _brainId;
    private ____xx_xxxxx__x__xx_.___x___xxxx__x___xx__x_x _accessMode;
    private Func<Guid, string> _getName;
    private Func<Guid, Guid, List<Guid>, ____xx_xxxxx__x__xx_._______xx_x__x__xxx_x__x>
        _getPermission;

    public BrainDesignContextProvider(AppDescription context,
        IClientDependencies dependency,
        ISettingsStore store,
        _x___x__x_x__xx_____x___.IBrainDataConnectionManager connectionManager,
        IAllowProProvider allowProProvider)
    {
        _context=context;
        _dependency=dependency;
        _store=store;
        _connectionManager=connectionManager;
        _allowProProvider=allowProProvider;
    }
    
    /// <exception cref="Exception"></exception>
    public void Initialize(List<Guid> groupIds, Guid brainId,
        ____xx_xxxxx__x__xx_.___x___xxxx__x___xx__x_x accessMode, string brainName, Func<Guid, string> getName, Func<Guid, Guid, List<Guid>, ____xx_xxxxx__x__xx_._______xx_x__x__xxx_x__x> getPermission)
    {
        // A brain id, once set, may only be passed again unchanged. A fresh provider (Guid.Empty)
        // takes any id, and a call with the same id replaces all other fields.
        if (_brainId != Guid.Empty && _brainId != brainId) {
            throw new Exception(Decode("(\u0013\u0014\u0011ðâçºÈÆÉÙ\u009D·£½¬\u008C\u0083Î\u009A\u0092hr2{E\u0007]PHc%?;:F\u0002\u001A[ã©ÒåÿÌÂçÈ\u00A0¦¼·¾\u0090\u0082\u009D\u0097Qz``t@N@\u0017", ""));
        }
        _groupIds=groupIds;
        _brainId=brainId;
        _accessMode=accessMode;
        _brainName=brainName;
        _getName=getName;
        _getPermission=getPermission;
        
    }

    /// <summary>
    /// Each char is XORed with (seed + index * 7) % 255, seed being the first four key chars
    /// summed; for example, seed 300 gives masks 45, 52 and 59 for the first three chars.
    /// </summary>
    private static string Decode(string value, string key) {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int index = 0; index < chars.Length; index++) {
            int mask = (seed + index * 7) % 255;
            chars[index] = (char)(chars[index] ^ mask);
        }
        return new string(chars);
    }

    /// <summary>
    /// Opens a connection for brainInfo through the connection manager and passes it, the store and
    /// the mode into the new context.
    /// </summary>
    private _xx_xxxx___xx_x_xxxxxx_x CreateContext(_x_xxx_xxx_x_xx__xx____ brainInfo, ____xx_xxxxx__x__xx_.__xxx_______x_______xxx_ contextMode) { 
        var connection = _connectionManager.__xxxx_x__x___x_____xx__(brainInfo);
        return new _xx_xxxx___xx_x_xxxxxx_x(_context._xx_x_x____x__x_xxx_xx_,brainInfo,_store, contextMode,connection);
    }

    public _xx_xxxx___xx_x_xxxxxx_x CreateContext(Guid itemId) {
        var brainInfo = GetBrainInfo(itemId);
        // Without a mode argument, the mode type's default value is used.
        return CreateContext(brainInfo, default(____xx_xxxxx__x__xx_.__xxx_______x_______xxx_));
    }

    public _xx_xxxx___xx_x_xxxxxx_x CreateContext(Guid itemId, ____xx_xxxxx__x__xx_.__xxx_______x_______xxx_ contextMode) { 
        var brainInfo = GetBrainInfo(itemId);
        return CreateContext(brainInfo,contextMode);
    }

    public _xx_xxxx___xx_x_xxxxxx_x CreateContext(_x_xxx_xxx_x_xx__xx____ brainInfo) {
        return CreateContext(brainInfo,default(____xx_xxxxx__x__xx_.__xxx_______x_______xxx_));
    }
    
    public _x_xxx_xxx_x_xx__xx____ GetBrainInfo(Guid itemId) {
        ____x_x__x___xxx_x_xx_ accessType;
        _______xx_x__x__xxx_x__x permission;
        // When the static check on itemId and _brainId passes, the brain's owner id takes the
        // place of itemId, with an empty name, Full access, no group ids and no delegate calls.
        if (_xxxxxx__x__xxxx___x__xx._xx____x_xx______xx___(itemId, _brainId)) {
            var ownerId = _xxxxxx__x__xxxx___x__xx._xxx_xx___xxxxxxxxxx_x(_brainId);
            return new _x_xxx_xxx_x_xx__xx____(_brainId, _brainName, ownerId, "", ____x_x__x___xxx_x_xx_.Full, true);
        }
        // The delegate may return null, meaning no direct permission, which falls back to the
        // sharing setting below.
        permission = _getPermission(itemId, _brainId, _groupIds);
        if (permission != null) {
            // A ReadOnly access mode caps any granted permission at Read; otherwise the
            // permission's own access type is kept.
            if (_accessMode==____xx_xxxxx__x__xx_.___x___xxxx__x___xx__x_x.ReadOnly) {
                accessType=____x_x__x___xxx_x_xx_.Read;
            }
            else {
                accessType=permission.AccessType;
            }
        }
        else {
            // This connection, built for itemId with Full access, is used only to read the item's
            // sharing-mode setting and is disposed afterwards.
            using (var connection = _connectionManager.__xxxx_x__x___x_____xx__(new _x_xxx_xxx_x_xx__xx____(_brainId,
                       _brainName, itemId, _getName.Invoke(itemId), ____x_x__x___xxx_x_xx_.Full,
                       _allowProProvider.____x__x_x____x_x_x_xx_x(_brainId)))) {
                var sharingSetting = connection.__xxx____x_x_x_x___x___x<____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x>(____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x._x_xxx_____x__x_xxx_(itemId,____xx_xxxxx__x__xx_.BrainSettingKey.SharingMode));
                // Public, PublicReadOnly and Shared sharing values all give Public access. A
                // missing setting makes each ?. comparison null and false, so it and any other
                // value give None.
                if (sharingSetting?.Value==____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_.Public.ToString(Decode("C", "B²s\u009B\u0099{%Ì\u00ADNÀÖ-Y")) ||
                    sharingSetting?.Value==____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_.PublicReadOnly.ToString(Decode("`", "")) ||
                    sharingSetting?.Value==____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_.Shared.ToString(Decode("&", "\u0089]-M\u0093¼Qü"))) {
                    accessType=____x_x__x___xxx_x_xx_.Public;
                }
                else {
                    accessType=____x_x__x___xxx_x_xx_.None;
                }
            }
        }
        // The usual result carries itemId, its name from the delegate, the chosen access type, the
        // allow-pro provider's value for the brain and the group ids.
        return new _x_xxx_xxx_x_xx__xx____(_brainId, _brainName, itemId,_getName.Invoke(itemId), accessType,_allowProProvider.____x__x_x____x_x_x_xx_x(_brainId), _groupIds);
    }
    
} 
