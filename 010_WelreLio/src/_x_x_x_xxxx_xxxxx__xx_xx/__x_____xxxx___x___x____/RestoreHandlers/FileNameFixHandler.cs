using System;
using System.IO;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.RestoreHandlers
{
    internal sealed class FileNameFixHandler : ___xx___x_x_x_x__x_xx__<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>
    {
        private readonly WelreLio.Core.IDependencyResolver _dependencyResolver;

        private readonly WelreLio._x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx _notifier;

        private readonly WelreLio._x__x__xx_______xxxxx__x.______x___x_______x__ _fileService;

        private readonly WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.IBrainFilePathResolverFactory _pathResolverFactory;

        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Logger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(Decode("", "èÐ*^3\\"));

        public FileNameFixHandler(WelreLio.Core.IDependencyResolver dependencyResolver, WelreLio._x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx notifier, WelreLio._x__x__xx_______xxxxx__x.______x___x_______x__ fileService, WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.IBrainFilePathResolverFactory pathResolverFactory)
        {
            _dependencyResolver = dependencyResolver;
            _notifier = notifier;
            _fileService = fileService;
            _pathResolverFactory = pathResolverFactory;
        }
        public override void _____xxxx_xxx_x__xx_xxxx(___x___x_x__xxxx__xx__x_ context, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___ file)
        {
            if (file._x_xx_x____xx_x_x__x_())
            {
                Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("µ\u0093nl0qqW\u000CrN5),>0\u0001\u0005\u0006Y", "") + string.Format("{0}", file.Id) + Decode("", "") + file.Location));
                SyncNameWithLocation(context, file);
                if (file.Name != WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx._x____xxx__xxx___x____xx(file.Name, false, true))
                {
                    string newLocation = WelreLio._x__x_xx___x___xxx__xxx_._x__xx__xxx__x__x_x____x.__x__x__xx_xxxx_xxx_x___(Path.GetDirectoryName(_pathResolverFactory._x_x___xxx___x_xxxxxx_(context.__x__xx__xx__xxx___xxxx_).___x_x_x__xxxxxx__x__xxx(file)), WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx._x____xxx__xxx___x____xx(file.Name, false, true));
                    global::System.Collections.Generic.List<__xx__x__xxxx_x_xx___xx> issues = context._xxxxxxx__xx__x___xxx_;
                    __xx__x__xxxx_x_xx___xx issue = new __xx__x__xxxx_x_xx___xx();
                    issue._x__xxxx_x__x_xxx_xxxx_ = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("\u00168\u0014\u0006'\u001B\u0008æíãñëß\u0083ý×®¬·¶²¦\u0084\u0092\u0088cjdrlVe]{5<.55\t\u000E\u001C\rÓïáçè", "â\n¸¬\u008E@T0"), new string[]
                    {
                        file.Name
                    });
                    issue._x___xx__xxxxx_x____x_ = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("ÔöêÄåÝÎ¤¯½¿©\u009DÅ»\u0095mmhwqgCSK!$:0.\u0010#\u001F9\u000Bòì÷óÏÌÞÃòª¢´", "\u0094ß\u009E}å"), new string[]
                    {
                        file.Name,
                        newLocation
                    });
                    issue._x__x_x_xxx_xxxxxxx__x__ = file;
                    issue._x_xx_x___xx_x_xxx__x_ = new FileNameFixHandler.FileNameResolution(_notifier, _dependencyResolver, context.__xxxxxxxx_x_x__x_xx_xx_, file.Id, "");
                    issue.__x_x_x_x___x_____x_x_x_ = new FileNameFixHandler.FileNameResolution(_notifier, _dependencyResolver, context.__xxxxxxxx_x_x__x_xx_xx_, file.Id, newLocation);
                    issues.Add(issue);
                }
            }
        }
        private void SyncNameWithLocation(___x___x_x__xxxx__xx__x_ context, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___ file)
        {
            int slashIndex = file.Location.LastIndexOf('/');
            string locationName = file.Location.Substring(slashIndex + 1);
            if (file.Name == locationName)
            {
                return;
            }
            Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("", "¬á\u0013¥6\u0004R\"#L") + string.Format("{0}", file.Id) + Decode("9HF]\u0015]c$05:I\u0001\u001B\u0018ãýùøð\u0085ÈÚÉ¢ºª¦¼\u008A\u0088\u008B×!KgwsCB\\^`)/89C\u000C\u0003\u0017\u0012¦¯", "") + file.Name + Decode("-6iK\u000B\u0010", "a\u000BÚÇ²S]_ñlÉw¡\u00A0") + locationName + Decode("P", "¿UÃ\u0099")));
            _fileService.__x___x__xx_x___xxx_xx_x(context.__x__x__xx_xxx_x_xx__x, file.Id, locationName);
            file.Name = locationName;
        }
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        private sealed class FileNameResolution : _x_x_x_x__xx___x_xxxxx_x
        {
            private readonly WelreLio._x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx _notifier;

            private readonly WelreLio.Core.IDependencyResolver _dependencyResolver;

            private readonly _x_x___xxx__xx_x_x_xx__ _target;

            private readonly Guid _fileId;

            private readonly string _newLocation = "";

            public override string _x__xx__xxxxxx___xx_____
            {
                get
                {
                    if (string.IsNullOrEmpty(_newLocation))
                    {
                        return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "ÓShYr\u007F\u0099E³Ø"), 0, false);
                    }
                    return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", ""), 0, false);
                }
            }

            public FileNameResolution(WelreLio._x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx notifier, WelreLio.Core.IDependencyResolver dependencyResolver, _x_x___xxx__xx_x_x_xx__ target, Guid fileId, string newLocation) : base(notifier)
            {
                _notifier = notifier;
                _dependencyResolver = dependencyResolver;
                _target = target;
                _fileId = fileId;
                _newLocation = newLocation;
            }

            protected override void __x_xx__x__x_xxxxxx__x_()
            {
                _x__xx_______xx____xx_x restorer = _dependencyResolver.__xx_xxx_x__xxxx_xx_xx<_x__xx_______xx____xx_x>();
                restorer._x__x_x_xxxxx___xx_xx_x_(_target);
                if (string.IsNullOrEmpty(_newLocation))
                {
                    restorer._xxxxxxxx_x__x__xxxxxxx(_fileId, true);
                    restorer._xxxxxx_x_xx____xxx_x_(true);
                    _notifier._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "ëXE%´íHâ7ã"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("UykGdZO'.\">*\u001CB2\u000EõéìþðÁÅÆý¥««¡¹\u0087®\u0094\u008BcugehJE_", "iX4\u001Bã a®×@n"), 0, false));
                    return;
                }
                restorer._x_xx_x_xxxxx__x_x__xx__(_newLocation, _fileId);
                restorer._xxxxxx_x_xx____xxx_x_(true);
                _notifier._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "\u00A0ìøÉ\u0013Ê×\u001DÈ"), 1, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("vX4&\u0007;(\u0006\r\u0003\u0011\u000Bÿ£ÕïÖÈÓßÓ\u00A0¢§\u0088\u0084\u0086\u008E\u009B\u0098aHviBZFFI-$<", ""), 0, false));
            }

            private static string Decode(string encoded, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }
    }
}
