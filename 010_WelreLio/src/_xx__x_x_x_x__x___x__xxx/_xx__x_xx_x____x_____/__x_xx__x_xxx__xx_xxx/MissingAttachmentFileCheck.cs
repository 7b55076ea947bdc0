/*
 * Checks one attachment at a time. When the attachment is expected to have a file but nothing
 * exists at its resolved path, the method logs the attachment's id and path. It then calls the
 * client logic with a context value, the attachment's BrainId and its Id. An options flag chooses
 * which of two attachment flags decides whether a file is expected. The path comes from a resolver
 * that the factory creates from the context value.
 */
using System;
using System.IO;

using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

namespace WelreLio._xx__x_x_x_x__x___x__xxx._xx__x_xx_x____x_____.__x_xx__x_xxx__xx_xxx;

internal sealed class MissingAttachmentFileCheck : __x_x_x_x__x__xxx____<_xx_x___x_______xxx__>
{
    private static readonly ILogger Logger = ___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("vAUuL$%=t\"\u0007\u001D\u0013SÀêæøéÉÚÐÛ±£¥¡ñ²\u008C\u0087\u0090p$\\qlUDZ\\\u0004 <2\u001F\u0011\u0018\u0012\u0019éåêøéàÊÆØ\u0089©º°»\u0091\u0083\u0085\u0081Tf}~", "L)Jb\u0011\u008CM"));

    private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

    private readonly IClientLogic _clientLogic;

    private readonly ______x_xx___x__xxxxx_xx _options;

    public MissingAttachmentFileCheck(IBrainFilePathResolverFactory filePathResolverFactory, IClientLogic clientLogic, ______x_xx___x__xxxxx_xx options)
    {
        _filePathResolverFactory = filePathResolverFactory;
        _clientLogic = clientLogic;
        _options = options;
    }

    public override void _xx___x__x___x_x____x_x(_xxxxx_xxxx__xxx___xx__ context, _xx_x___x_______xxx__ attachment)
    {
        // Which attachment flag counts depends on the options flag, and when the chosen flag is
        // false the attachment is skipped without touching the file system.
        bool fileExpected;
        if (_options._xxx__x_x_x_xxx_xxx___xx)
        {
            fileExpected = attachment.__x____xx_xx_x_x__xx_xx_;
        }
        else
        {
            fileExpected = attachment.___x___x___x_xxxxxxx_x_;
        }

        if (!fileExpected)
        {
            return;
        }

        // Each call asks the factory for a new resolver built from the context value, then asks
        // that resolver for this attachment's path.
        string path = _filePathResolverFactory._x_xx_xx_xx_xxxx_x__xx__(context._xx__xxxxx__x_xxxx_xx)._x_xx___xxxxx____x_xx___(attachment);
        // File.Exists returns false instead of throwing for a null, invalid or inaccessible path,
        // so those cases are also handled as a missing file.
        if (!File.Exists(path))
        {
            // The message is built from a prefix, the attachment id, a second fragment and then
            // the raw path.
            string message = string.Concat(
                Decode("\u0006.\"0|\u0005\u0005\u0003X>òùõøÊÄÕÙÊå", "\u0006\u0097ÏÒy"),
                $"{attachment.Id}",
                Decode(";LFD\u0017X*9=>A\t\u001BV\u0011ëèóíÉÈÀ\u0095", "6\u001Cag>«u)ÇØ:¦M"),
                path);
            Logger.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(message, Array.Empty<object>()), 45);
            // This call runs only after logging a missing file, and it takes the attachment's own
            // BrainId together with the context value.
            _clientLogic.____xxx_____x__x_x_xxx(context._xx__xxxxx__x_xxxx_xx._x_xxxxx___xxx_x__xx_x__, attachment.BrainId, attachment.Id);
        }
    }

    /// <summary>
    /// Each character is XORed with (sum of the first four key characters + 7·i) % 255, and XOR is
    /// self-inverse. The key must have at least four characters, and any characters beyond the
    /// fourth are ignored.
    /// </summary>
    private static string Decode(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
