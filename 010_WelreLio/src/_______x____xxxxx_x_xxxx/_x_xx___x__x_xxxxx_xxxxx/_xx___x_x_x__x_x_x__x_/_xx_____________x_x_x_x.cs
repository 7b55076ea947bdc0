/*
 * Handles one entity type: it runs the base handling first, then, for entities with an empty
 * SourceId, asks an integrity service to check the entity by its Id, passing a context value and a
 * true flag. A failed check only logs the entity Id and its errors and lets processing continue.
 */
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using static WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______;

namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx._xx___x_x_x__x_x_x__x_;

/// <summary>
/// The generic base type gives this class a base with type arguments, which the registrar's
/// entity-handler check requires.
/// </summary>
internal sealed class _xx_____________x_x_x_x : BrainEventHandler<_x_x_xxx_xxx___x____xxxx>
{
    private readonly ___xxxx_xxxxxxx_x_xxxx_ _integrityService;

    public _xx_____________x_x_x_x(___xxxx_xxxxxxx_x_xxxx_ integrityService)
    {
        this._integrityService = integrityService;
    }

    /// <summary>
    /// This two-parameter public void override is the method the registrar finds and calls once per
    /// entity.
    /// </summary>
    public override void _x____xxxx__xxxxxxx_____(_xxxxxxxxxx_x_x_xxxxx_x context, _x_x_xxx_xxx___x____xxxx entity)
    {
        base._x____xxxx__xxxxxxx_____(context, entity);

        // Only entities without a source id are checked.
        if (entity.SourceId == Guid.Empty)
        {
            var result = this._integrityService._x__xx_xxx__xx__xx_xxxx_(
                context.___x__x_x_xx_____x_x__xx,
                ((__xxxx___xxx_xx_xxx_xx__)entity).Id,
                true
            );

            // Failure is logged with the errors joined by a separator; nothing is thrown, so the
            // next entity is still processed.
            if (!result._xxx__xx__x____x_x_())
            {
                Logger.__xx_xx_xxxxxx_x_____xxx(FormatMessage(DecodeString("", "") +
                    $"{((__xxxx___xxx_xx_xxx_xx__)entity).Id}" + DecodeString("\u0003\u0014~0;?%dE", "") +
                    string.Join(DecodeString("\u0002U\u0010", "Ü3T½±ÌÓf"), result.Errors)));
            }
        }
    }

    /// <summary>
    /// Same decoder as the registrar: each character is XORed with (seed + 7i) % 255.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = encoded.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }

    private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(DecodeString(
        "ÆñÅåÜÔÕ\u00ADä\u0092·\u00AD\u0083Ã°\u009AwkXvkCJFR60~\u0003?\u0016\u0007\0TÄåÿâäåßÆØ£¯£°²\u0097£\u0095¼aso\\rWOVJV24\0:\u0011\u0002",
        ""));
}
