using System;
using System.IO;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace WelreLio.____xx_x_xxxxx_xxxxx___._x_x_x_xx_____x_x_xxx_xx.NameRules
{
    internal sealed class NameWhitespaceRule : _x_xx_xx__xxx_x_xx_xxx_<__xx___xxxx__xx__xxxxxx>
    {
        private readonly IDependencyResolver _dependencyResolver;

        private readonly _x____xxxxxx____x_x_x__x
            _brain;

        private readonly __xx_x__x_xxx__x________ _service;

        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

        private static readonly ILogger Logger =
            __x__x__x_xxx_xxxx_x_x__.GetLogger(Decode(
                "Y|~`[Q^Pk\u000F<(\u0004F+\u0017\tåÂüíÅÀÜÜÈºä\u0085¹¬\u008D\u009EÚ²m|ptvBz\\R6,#'?\u0006\t0\u0012àúîõéÁÙÁý¡³¯\u009C²\u0097\u008F\u0096\u008AiswA}PA",
                "´tmvo5¥\u00ADiL?"));

        public NameWhitespaceRule(
            IDependencyResolver dependencyResolver,
            _x____xxxxxx____x_x_x__x brain,
            __xx_x__x_xxx__x________ service,
            IBrainFilePathResolverFactory filePathResolverFactory
        )
        {
            _dependencyResolver = dependencyResolver;
            _brain = brain;
            _service = service;
            _filePathResolverFactory = filePathResolverFactory;
        }

        public override void _x_x_xx__xx_x_x___x__xx(
            _x_x_xxxxxx_x_xx_____xxx context,
            __xx___xxxx__xx__xxxxxx
                entity)
        {
            if (!entity
                    .__x_xxxxxxxx_xxx__xx__x_)
            {
                return;
            }

            var trimmedName = entity
                .Name
                ?.Trim();
            if (entity.Name != trimmedName)
            {
                Logger.____xxxxx___xx__xx_x__x_(
                    __xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        string.Concat(
                            Decode("\u0087¡£³ý\u0082\u0084\u0080Ù@|{w~LFWW4g", "Íáy\u0098È¤ócÑ"),
                            $"{entity.Id}",
                            Decode("a .%}\r\u0005\u0004\u0018ìîêµëËÃÅÝÌ¶¬·¾\u0091É\u0099\u0099Þoyg;LH]R\u0004e", "w\x02Më\u0005«= "),
                            entity.Name
                        ),
                        Array.Empty<object>()),
                    39);

                var newName = _x_xxxxx___x__x_xx_xx_x._x__xx____x__xxxx_x_(
                    Path.GetDirectoryName(
                        _filePathResolverFactory.___x__x_xxxxx_x____x__(
                            context.__xx_xxx_x_xx___x_x_x__
                        ).___xx_xx_x__x__xx__xx_x_(entity)
                    ),
                    trimmedName);

                context
                    ._xxx_xx___xxxxxxx__xx_x
                    .Add(
                        new __x__xxx_x_x__________x
                        {
                            __xxx_xxx_x___x____xx_ =
                                __x____x____x___xxx__x_x.GetText("{0} renamed",
                                    new string[] { entity.Name }),
                            ____xx_xx_xxxx___x_xxx_x =
                                __x____x____x___xxx__x_x.GetText("{0} renamed to {1}",
                                    new string[] { entity.Name, newName }),
                            __xx_xxxx____xxxx__x_xxx =
                                entity,
                            _xxx_x_x_xx______xx____x =
                                new RenameFix(_brain,
                                    _dependencyResolver,
                                    context._x__x___xxxxxxxxxx__x_xx,
                                    entity.Id,
                                    newName)
                        });
            }
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] +
                              key[2] +
                              key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length;
                 index++)
            {
                chars[index] =
                    (char)(chars[index] ^
                           (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        private sealed class RenameFix : _xxxxx___xxx___xxx_xx_
        {
            private readonly _x____xxxxxx____x_x_x__x
                _brain;

            private readonly IDependencyResolver _dependencyResolver;

            private readonly _x__xx_xxx_xxxxxx__xx_
                _target;

            private readonly Guid _entityId;

            public override string _x__x_x__x______xxxx___
            {
                get
                {
                    return __x____x____x___xxx__x_x.GetText(
                        Decode("\u0012<\u0010\n;\u0017ôâéçõ×Ó\u009FêÚ¨¬¹¾", "\u0002ÈÇÃÚ\\¢çé\u009E"), 0, false);
                }
            }

            private readonly string _newName = string.Empty;

            public RenameFix(
                _x____xxxxxx____x_x_x__x brain,
                IDependencyResolver dependencyResolver,
                _x__xx_xxx_xxxxxx__xx_ target,
                Guid entityId,
                string newName) : base(brain)
            {
                _brain = brain;
                _dependencyResolver = dependencyResolver;
                _target = target;
                _entityId = entityId;
                _newName = newName;
            }

            protected override void _xxxxx___xxxxxx_x_x___()
            {
                var operation =
                    _dependencyResolver.__xx___x_xx__x____xxx_x_<_xxx__xxx__x____x____x__>();
                operation.______x_xxx_xxxx_x_____(_target, null, false);
                operation.___xx_____xx_____xxx__x_(_newName,
                    _entityId);
                operation.___xxxx_xxx_xxx___xxx_x(true);

                _brain.__xxx_xx_xx_xxxxxxx___xx(
                    __x____x____x___xxx__x_x.GetText(
                        Decode("¿b~pQqRHSI+=)y\u001F\u0011\u0018\u0012\u0019éåêøéöÎÜØ\u00AD¢ª", "ÅÃÁô¬Õ¸Ã¿¦"), 0, false),
                    __x____x____x___xxx__x_x.GetText(
                        Decode("\t5/\u0003 \u001E\u0003\u001BâþúîØ\u0086îÂÉ¥¨º´\u0085\u0089\u009A§\u0099jj\u007F|DcKF_1#!,6\t\u0003", "Ì\u009A»*÷\u0094î"), 0, false));
            }

            private static string Decode(string text, string key)
            {
                var seed =
                    (char)(key[0] + key[1] +
                           key[2] +
                           key[3]);
                var chars = text.ToCharArray();
                for (var index = 0; index < chars.Length;
                     index++)
                {
                    chars[index] =
                        (char)(chars[index] ^
                               (seed + index * 7) % 255);
                }

                return new string(chars);
            }
        }
    }
}
