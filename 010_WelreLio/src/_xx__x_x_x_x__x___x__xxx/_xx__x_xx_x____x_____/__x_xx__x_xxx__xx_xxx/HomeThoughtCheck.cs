/*
 * Checks that a brain's home setting points at an entity that exists and, when it does not,
 * reports a problem that carries a fix. The check method skips brains whose flag is set. Otherwise
 * it looks up the one setting whose id is built from the context value and
 * BrainSettingKey.HomeThought, parses that setting's value as a Guid and looks the Guid up. If an
 * entity is found, the check ends there. If the setting is absent, or its Guid resolves to
 * nothing, the method logs a message and adds one entry holding two texts and a HomeThoughtFix.
 */
using System;
using System.Linq;

using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

namespace WelreLio._xx__x_x_x_x__x___x__xxx._xx__x_xx_x____x_____.__x_xx__x_xxx__xx_xxx;

internal sealed class HomeThoughtCheck : __x__xx_xx__x_x___xx
{
    private static readonly ILogger Logger = ___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("", "\u0097\u0016x©"));

    private readonly _xxx____xx____x____xxxxx _service;

    private readonly IBrainDataConnectionManager _connectionManager;

    public HomeThoughtCheck(_xxx____xx____x____xxxxx service, IBrainDataConnectionManager connectionManager)
    {
        _service = service;
        _connectionManager = connectionManager;
    }

    public override void __x_x___x_xx___x_xx_x_x(_xxxxx_xxxx__xxx___xx__ context)
    {
        __x____xx__xxx_x____xxxx brain = context.__x__x__x_x__xxx___xxxx.___x__xxxxxxx_x_x___;
        // A brain with this flag set gets no check at all, so nothing is logged or added for it.
        if (brain._xx__xx_xx__xxxx_x_xx___)
        {
            return;
        }

        // SingleOrDefault returns null when no setting matches, which leads to the else branch,
        // and throws InvalidOperationException if two settings share the computed id.
        _x_x_x____xx_x_xxxx__xxx homeSetting = context._xx_xxx_xx__x_xxx__x__xx._xxx____x_xxx_xxxx_<_x_x_x____xx_x_xxxx__xxx>()
            .AsEnumerable()
            .SingleOrDefault(setting => setting.Id == _x_x_x____xx_x_xxxx__xxx.___xxxxx_xx_x__xxxx__(context._xx__xxxxx__x_xxxx_xx.__xxx__xxx____x___x___xx, BrainSettingKey.HomeThought));

        if (homeSetting is not null)
        {
            // Guid.Parse throws FormatException when the stored value is not a Guid, so a
            // malformed setting stops the check here instead of producing an entry.
            Guid homeThoughtId = Guid.Parse(homeSetting.Value);
            // When an entity with this id exists, the setting is valid and nothing is reported.
            if (context._xx_xxx_xx__x_xxx__x__xx.___x_xx__x_x__xx___x_x_<_x_xx__x__x____x_x_x_x>(homeThoughtId) is not null)
            {
                return;
            }

            // This branch covers a setting whose Guid resolves to nothing, and the context value
            // is appended to the message through interpolation.
            string message = Decode("ÓøëÉÈ\u0093Ô®¼ï°´\u008A\u008FÒ\u0091nej6ILDG^(3n33\u0011J3\n\u001Eïã´", "") + $"{context._xx__xxxxx__x_xxxx_xx.__xxx__xxx____x___x___xx}";
            Logger.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(message, Array.Empty<object>()), 50);
        }
        else
        {
            // When there is no setting at all, the code takes the same reporting path with a
            // different message and a different second logger argument.
            string message = Decode("qV5+*u2\u000C\u001EQ\u001E\u0016èé´óÍÄÕ\u0097ê\u00AD£¦½\u0089\u009CÏ\u0085\u0098qxztF\u0008IYOd\t 8\t\tN", "") + $"{context._xx__xxxxx__x_xxxx_xx.__xxx__xxx____x___x___xx}";
            Logger.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(message, Array.Empty<object>()), 55);
        }

        // Both failing branches reach this point, so each failing check adds exactly one entry,
        // whose fix is bound to this instance's service and connection manager and to the context
        // value.
        context._x_x__xxxxx_x___x__x.Add(new __x_x____x_x_x____x____x
        {
            ____xxx__xx____x_____xx = ___xxx_x_xxxx_x____x___x.GetText(Decode("?ãýñÞðÑÉÔÈ¨¼¶ø\u0090\u008D\u0098\u0081\u0090ooGypA\u007FZV5 &!\u000F\u000B\u0005\u0003\u000C;ãþ÷éËÙÄÞÑ«", ""), 0, false),
            ____xxxx_xx_x_x_x__xx_x = ___xxx_x_xxxx_x____x___x.GetText(Decode("<\u001EòìÝõÖÌ×Å×±µý\u0097\u0088\u009B\u009C\u009F\u0093bD|wD|GYH##&\u0015\u000F\t\t1\u0019ðéãñïÒÄÛÕ", ""), 0, false),
            __x__x____x___x__xxx__x = new HomeThoughtFix(_service, _connectionManager, context._xx__xxxxx__x_xxxx_xx)
        });
    }

    /// <summary>
    /// Each character is XORed with (seed + 7·i) % 255, where seed is the sum of the first four key
    /// characters, and because % binds tighter than ^, the mask is always 0–254. For example, with
    /// key "ABCD" the seed is 65+66+67+68=266, so the mask is 11 at i=0 and 273%255=18 at i=1. XOR
    /// undoes itself, so applying the same key twice restores the input. A key shorter than four
    /// characters throws IndexOutOfRangeException, and a longer key uses only its first four
    /// characters.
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

    /// <summary>
    /// The fix passes the service to the base class and also keeps it in its own field, alongside
    /// the connection manager and the brain value that was taken from the failing context.
    /// </summary>
    private sealed class HomeThoughtFix : ___xxx_x_x____xxxx_x_x_x
    {
        private readonly _xxx____xx____x____xxxxx _service;

        private readonly IBrainDataConnectionManager _connectionManager;

        private readonly __x____xx__xxx_x____xxxx _brain;

        public HomeThoughtFix(_xxx____xx____x____xxxxx service, IBrainDataConnectionManager connectionManager, __x____xx__xxx_x____xxxx brain)
            : base(service)
        {
            _service = service;
            _connectionManager = connectionManager;
            _brain = brain;
        }

        public override string _xxxx_____x_x__xx___x_xx
        {
            get
            {
                // The key is decoded again on every read of the property before GetText is called.
                return ___xxx_x_xxxx_x____x___x.GetText(Decode("áÍÇÛ\u0088¦»³º\u0096\u0082\u0086\u0080/EfenMEUq/*+\u00014\u000C\u001F\u0016\u0010\u000BÇîàòÍÇäÞÊ©©", "\u0007B\u0016FÞ"), 0, false);
            }
        }

        /// <summary>
        /// This uses the same XOR scheme and the same four-character key requirement as the outer
        /// Decode.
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
}
