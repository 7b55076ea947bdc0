/*
 * For each model, an option decides which of two model flags enables the check. The model's file
 * path is then resolved through a resolver made for the context value. When no file exists at that
 * path, the code logs the model Id and path and tells the client logic which brain and model are
 * affected. The resolver factory, client logic and options come in through the constructor and are
 * only read.
 */
using System.IO;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;

namespace WelreLio.___x___________xx_x_xx._xx__xxx_x_x_____xxx_x__.____x____xx___x_xx__x;

internal sealed class MissingFileCheck : _x__x_x______xxx_x____xx<__xx___x___x___xx_>
{
    private static readonly ILogger Logger =
        _xx___x_xx__x___x_x_x_x.GetLogger(Unmask("£\u0096cOfzKG\u001EtQ7)}\u001E\0\u001C\u000E?\u0013ðîõëÉÓ×\u009Bè¢¹º«ñ«\u0084\u0087\u0088jdv^vJHuO6(3?3\0\u0002\u0007>àüîßóÐÎÕË©³·\u0081½\u0090\u0081", "DÀÄ.Å\u0099º³þn"));

    private readonly IBrainFilePathResolverFactory _pathResolverFactory;
    private readonly IClientLogic _clientLogic;
    private readonly _x__xxxxxxxx_xxxxxx___x_ _options;

    public MissingFileCheck(
        IBrainFilePathResolverFactory pathResolverFactory,
        IClientLogic clientLogic,
        _x__xxxxxxxx_xxxxxx___x_ options
    )
    {
        _pathResolverFactory = pathResolverFactory;
        _clientLogic = clientLogic;
        _options = options;
    }

    public override void _xxxx__xxx_x_xx__x__x__(_x_xx_x___xx_x__xx_xxx context,
        __xx___x___x___xx_ model)
    {
        // When the option is true only the first flag is consulted, otherwise only the second; a
        // false flag skips the model entirely.
        if (
            _options._x_____xx_xx_x__xx_x____
                ? model._x_x_x__xx__xx_xx_x__x_x
                : model.__xxx_x____x__x__x_x_x__
        )
        {
            // A new resolver is requested from the factory for every model checked.
            var filePath =
                _pathResolverFactory.
                    _xxx_x__x___xxx_x_x_xxx_(context.____xx_x_x____x__xx_xxxx).
                    ____x_x__xx__xx_xx___x_x(model);

            // File.Exists returns false rather than throwing for an empty or malformed path or one
            // the process cannot access, so each of these is reported as missing.
            if (!File.Exists(filePath))
            {
                Logger.___x_____xx_x__x____xx__(
                    _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                        string.Concat(
                            Unmask("", ""),
                            $"{((____xx__x_x_x_x__xxxxx_)model).Id}",
                            Unmask("", ""),
                            $"{filePath}"
                        )
                    ), 45
                );

                // The brain id and the model id are read through two different base types of the
                // same model.
                _clientLogic._x__xx_xxx____x__x_x_x__(
                    context.____xx_x_x____x__xx_xxxx._x__x_x__x__xx___xx_x_,
                    ((_xxx___x____x_)model).BrainId,
                    ((____xx__x_x_x_x__xxxxx_)model).Id
                );
            }
        }
    }

    /// <summary>
    /// Same XOR mask as the other checks: each character is XORed with (seed + index * 7) % 255,
    /// where seed is the first four key characters summed.
    /// </summary>
    private static string Unmask(string text,
        string key)
    {
        var seed =
            (char)(key[0] +
                   key[1] +
                   key[2] +
                   key[3]);

        char[] chars = text.ToCharArray();

        for (var index = 0; index < chars.Length; index++)
        {
            chars[index] =
                (char)(chars[index] ^
                       (seed + index * 7) % 255);
        }

        return new string(chars);
    }
}
