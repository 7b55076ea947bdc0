using System.IO;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.RestoreHandlers
{
    internal sealed class AttachmentFileValidator : ___xx___x_x_x_x__x_xx__<
        WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>
    {
        private readonly
            WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.IBrainFilePathResolverFactory
            _filePathResolverFactory;

        private readonly _x_x_xxxx_x__x__x_x_x__ _attachmentService;

        private readonly
            WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__
            _settings;

        public AttachmentFileValidator(
            WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.IBrainFilePathResolverFactory
                filePathResolverFactory,
            _x_x_xxxx_x__x__x_x_x__ attachmentService,
            WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ settings)
        {
            _filePathResolverFactory = filePathResolverFactory;
            _attachmentService = attachmentService;
            _settings = settings;
        }

        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger
            Logger =
                WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(
                    Unscramble("$\0\u001C\u0012^ããáºàÜÛ×Þ¬¦··\u0094Ç", "`\t0©/n\u0094"));

        public override void _____xxxx_xxx_x__xx_xxxx(___x___x_x__xxxx__xx__x_ context,
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___
                attachment)
        {
            if (_settings._xxxxx_x__xxx_x_x_xx_x__
                    ? attachment._______xxxx_x_x___x_xxx_
                    : attachment._xx__xxxxx__x_x__x__xxx)
            {
                string path = _filePathResolverFactory.
                    _x_x___xxx___x_xxxxxx_(context.__x__xx__xx__xxx___xxxx_)
                    .___x_x_x__xxxxxx__x__xxx(attachment);
                if (!File.Exists(path))
                {
                    Logger.__x__xx__xx___xxxx_xxxx(
                        WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.
                            __xxx__x____x_xxx_xx_x__(
                                Unscramble("$\0\u001C\u0012^ããáºàÜÛ×Þ¬¦··\u0094Ç", "æÆ.\u0086#VÕ") +
                                string.Format("{0}", attachment.Id) +
                                Unscramble("\u008CÝÕµè©¹¨\u008A\u008FÒ\u0098u(cy~E_[V.g", ".:eÞ¸iç\u0093\"|\u0013GìÀ") +
                                path), 45);
                    _attachmentService._x_xxxx_x_xx___x___x__x(
                        context.__x__xx__xx__xxx___xxxx_.____x____xxxxx_xxxxxx_,
                        attachment.BrainId, attachment.Id);
                }
            }
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
