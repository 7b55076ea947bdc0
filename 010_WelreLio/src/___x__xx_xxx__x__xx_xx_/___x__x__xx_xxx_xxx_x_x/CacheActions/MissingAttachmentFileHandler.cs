using System;
using System.IO;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x.CacheActions;

internal sealed class MissingAttachmentFileHandler : _x___xx____xx__x__x__x_<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>
{
    private readonly WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.IBrainFilePathResolverFactory _pathResolverFactory;
    private readonly IClientLogic _clientLogic;
    private readonly WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x _settings;

    public MissingAttachmentFileHandler(
        WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.IBrainFilePathResolverFactory pathResolverFactory,
        IClientLogic clientLogic,
        WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x settings)
    {
        _pathResolverFactory = pathResolverFactory;
        _clientLogic = clientLogic;
        _settings = settings;
    }

    public override void _x__xx__x___x_x_xx__xxxx(_x_x____x_x____xxxx_x_xx context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x attachment)
    {
        if (!(_settings._x_xxx_xx_xx_x__xxxx_x_
            ? attachment.__x_x_x___xxx_____x_xx__
            : attachment._x_________xx_x_xx_x__x_))
        {
            return;
        }

        var path = _pathResolverFactory.__x_xxxxxxx__x__xxxxx_xx(context.__xx__x___xx_x___xxxxxx_).__xx_x__xx_____xxxx____(attachment);
        if (!File.Exists(path))
        {
            Logger.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                DecodeString("", "&êÍÉ'à¡Â}\u00892f(\u0093\u001B_ò") + attachment.Id + DecodeString("", "îúò\u008E\npÌ") + path,
                Array.Empty<object>()), 45);
            _clientLogic._xxx__xx__xx__x_x__xx_(context.__xx__x___xx_x___xxxxxx_.___xx_xxxxx__x_x__xxxx_, attachment.BrainId, attachment.Id);
        }
    }

    private static string DecodeString(string encoded, string keySource)
    {
        char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
        char[] chars = encoded.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }
        return new string(chars);
    }

    private static readonly ILogger Logger = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(DecodeString("öÁÕõÌ¤¥½ô¢\u0087\u009D\u0093ÓAmg{hF[SZ6\"& N3\u000F\u0006\u0017ð¤ÜñìÕÄÚÜ\u0084\u00A0¼²\u009F\u0091\u0098\u0092\u0099jduyjaMG[\u0008&;3:\u0016\u0002\u0006\0Ôæýþ", "Äw[\u000BÆ\u001DñÀ&~"));
}
