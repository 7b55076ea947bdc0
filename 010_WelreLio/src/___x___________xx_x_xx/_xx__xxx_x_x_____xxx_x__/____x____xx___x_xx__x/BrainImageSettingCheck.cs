/*
 * Checks that a brain has an authorization setting pointing at a stored image entity, and reports
 * a problem with a repair action when it does not. The run method reads the brain from the context
 * and skips it when its flag is set. It then finds the one setting whose Id is derived from a
 * context value and BrainSettingKey.BrainAuthorizationKey, and parses that setting's value as a
 * Guid to look the entity up. If the setting or the entity is absent, it logs one of two messages
 * and adds an entry with two localized texts and a RepairAction to a context collection.
 */
using System;
using System.Linq;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio.___x___________xx_x_xx._xx__xxx_x_x_____xxx_x__.____x____xx___x_xx__x;

internal sealed class BrainImageSettingCheck : _xx_x___x_xx_____xx__x_
{
    private static readonly ILogger Logger =
        _xx___x_xx__x___x_x_x_x.GetLogger(Unmask("cV \u000E!;\u0008\u0006A5\u0012öî¼ÝÁÓÏüÒ·¯¶ª¶\u0092\u0094Ú¯byzk1kDGH+'7\u001F1\u0008\t'\u0012îýèþéàÊÆØ\u0089©º°»\u0091\u0083\u0085\u0081Tf}~", "WÉ3â"));

    private readonly _x_xxxxxx_x__xx_x__x___x _brainService;
    private readonly IBrainDataConnectionManager _connectionManager;

    public BrainImageSettingCheck(_x_xxxxxx_x__xx_x__x___x brainService, IBrainDataConnectionManager connectionManager)
    {
        _brainService = brainService;
        _connectionManager = connectionManager;
    }

    public override void __xxxxxx__x____x___x__x_(_x_xx_x___xx_x__xx_xxx context)
    {
        _x_x_x_____xxxxxxxxx__xx brain = context.___xxxx____xxx_xx_x_xxx_._xxxxx_x___xxx_xx__xxxx_;
        // When this flag on the brain is true, the check ends here without logging or adding an
        // entry.
        if (brain.__xx_xxx______x__xx__x__)
        {
            return;
        }

        // SingleOrDefault yields null when no stored setting has the derived Id, and throws if
        // more than one does; the cast to the base type exposes Id for the comparison.
        ___xx_xxx_xx_xx_____x__? setting =
            context.___xxx_xxx_x__xx____xx_.__x____xx_xx__xx_x__x_<___xx_xxx_xx_xx_____x__>()
                .AsEnumerable()
                .SingleOrDefault(candidate =>
                    ((____xx__x_x_x_x__xxxxx_)candidate).Id ==
                    ___xx_xxx_xx_xx_____x__.__xxxx_x_x_xxxx_x__x_x(
                        context.____xx_x_x____x__xx_xxxx._xx___x_xx____x___,
                        BrainSettingKey.BrainAuthorizationKey
                    )
                );

        Guid? imageId;
        // The check returns only when the setting exists, its value parses, and the store finds an
        // entity of that type with the parsed id; any other outcome falls through to reporting.
        if (setting != null &&
            (imageId = Guid.Parse(setting.Value)) != null &&
            context.___xxx_xxx_x__xx____xx_._xx___xx__xxxxxx____xx__<____x_xxx_x_xxxxxx_x_x_>(
                imageId.Value) is not null)
        {
            return;
        }

        // The branches differ only in the message and the number passed to the logger, so the log
        // tells a missing setting apart from a setting whose entity is not found.
        if (setting == null)
        {
            Logger.___x_____xx_x__x____xx__(
                _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    Unmask("LyhHO\u0012W/3n35\r\u000EQ\u0010\u0010ëè´ÏÊÆÅÐÖ±ì\u00A0¿\u0095\u009C\u0086\u0098\u009A%j|h\u0001j]WT*k",
                            "") +
                    $"{context.____xx_x_x____x__xx_xxxx._xx___x_xx____x___}"
                ), 55
            );
        }
        else
        {
            Logger.___x_____xx_x__x____xx__(
                _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    Unmask("³\u0098\u008Bji4uM]\u0010QW+(s2\u000E\u0005\nV)ìäçþÈÓ\u008EÓÓ±ê\u0093ª¾\u008F\u0083Ô", "") +
                    $"{context.____xx_x_x____x__xx_xxxx._xx___x_xx____x___}"
                ), 50
            );
        }

        // The entry holds a RepairAction bound to the same services and context value, so the
        // entry itself carries what a fix needs.
        context._xxx__xxxx__x_xx_____.Add(
            new __x___xx_xxxx__x_x_xx_
            {
                _____xx__x__xx____x_xxxx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Unmask("", ""), 0, false
                ),
                __xxxxxxx_x_x_x___ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Unmask("", "a&Wm\u0004Ì\u001EÞ"), 0, false
                ),
                _xxxx____xxxx___xxx_x = new RepairAction(
                    _brainService, _connectionManager,
                    context.____xx_x_x____x__xx_xxxx
                )
            }
        );
    }

    /// <summary>
    /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the key's
    /// first four characters cut to a char; because XOR undoes itself, the same call both masks and
    /// unmasks.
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
            // Example: with seed 300, index 0 uses mask 45 and index 3 uses (300 + 21) % 255 = 66,
            // so every mask lies between 0 and 254.
            chars[index] =
                (char)(chars[index] ^
                       (seed + index * 7) % 255);
        }

        return new string(chars);
    }
    
    /// <summary>
    /// Repair step for one brain; it keeps its own copies of the services and also passes the brain
    /// service to the base constructor.
    /// </summary>
    private sealed class RepairAction : ___x_xxxxx_x_x____x_x_x
    {
        private readonly _x_xxxxxx_x__xx_x__x___x _brainService;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly _x_x_x_____xxxxxxxxx__xx _brain;

        /// <summary>
        /// The label is fetched from the localization table each time the property is read, not
        /// stored.
        /// </summary>
        public override string _xx___xxxxxx_x___x_xxx__ =>
            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unmask("", "¬\u008AÆv7è))\u0093"), 0, false);

        public RepairAction(_x_xxxxxx_x__xx_x__x___x brainService, IBrainDataConnectionManager connectionManager,
            _x_x_x_____xxxxxxxxx__xx brain) :
            base(brainService)
        {
            _brainService = brainService;
            _connectionManager = connectionManager;
            _brain = brain;
        }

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
}
