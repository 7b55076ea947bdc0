using System;
using System.IO;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxx___xx___x_x__x_x___x.__xxxx_x__x_x_x____x___x;

internal sealed class MissingAttachmentFileCheck : _xx_xxx___x__xxxx_xxxx_x<_____xx_xx_xxx___xx_x> {
    private static readonly ILogger Log =
        ____x_xxx__xx_x___xxx_x.GetLogger(DecryptString("ÀóÇëÂÖ×«â\u0090µ\u0093\u008DÁ²\u009CqmZtUMHDT02|\r\u0001\u0014\u0005\u0006RÎãâëöÈÊòÒ®¬\u0091£ª\u0084\u008F\u009B\u0097ggdS\u007FQMzT5-($4\u0010\u0012&\u0018óì", ""));

    private readonly IBrainFilePathResolverFactory _pathResolverFactory;
    private readonly IClientLogic _clientLogic;
    private readonly __x_x_xx__x__xx__xxxx_x_ _settings;

    public MissingAttachmentFileCheck(
        IBrainFilePathResolverFactory pathResolverFactory,
        IClientLogic clientLogic,
        __x_x_xx__x__xx__xxxx_x_ settings)
    {
        _pathResolverFactory = pathResolverFactory;
        _clientLogic = clientLogic;
        _settings = settings;
    }

    public override void ___xx_x___xx_x__x__x___x(_xx_xxx_x___xxx___x_x_xx context, _____xx_xx_xxx___xx_x attachment)
    {
        bool shouldCheck;

        if (_settings._xx_x__xx_x____x_x__xxx_)
        {
            shouldCheck = attachment._____x____x_x__xxxx__xx;
        }
        else
        {
            shouldCheck = attachment._x_xx__xx___xxxx_xxx_x__;
        }

        if (shouldCheck)
        {
            var filePath = _pathResolverFactory._x_xx___x__xx_x___xx_x__(context._____xx__x_xxxxx___xxxx_).__xx_xx_xx___x_x__x_xx_(attachment);

            if (!File.Exists(filePath))
            {
                Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecryptString("\u00AD\u009B\u0095d(iyo\u0004jFM!$&89\r\u001EQ", "") + $"{attachment.Id}" + DecryptString("", "") + filePath, Array.Empty<object>()), 45);

                _clientLogic.__xxxxx____xx_x___xx_xx_(context._____xx__x_xxxxx___xxxx_._x__x___xx_x_x__x__xx__,
                    attachment.BrainId, attachment.Id);
            }
        }
    }

    private static string DecryptString(string value, string key)
    {
        char seed = (char)(key[0] +
            key[1] +
            key[2] +
            key[3]);

        char[] chars = value.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
