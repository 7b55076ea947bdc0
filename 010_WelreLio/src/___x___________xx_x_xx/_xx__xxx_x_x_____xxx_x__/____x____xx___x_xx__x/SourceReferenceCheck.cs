/*
 * Verifies that a model's source reference still points at a stored entity, and clears the
 * reference when it does not. Photo sources are looked up as one entity type and Video sources as
 * another; any other source type is logged and treated as missing. For a missing source, the
 * reference is nulled and the model is written back through the context store. Its Id is then
 * passed to another context member, and a localized message is appended to a context list.
 */
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio.___x___________xx_x_xx._xx__xxx_x_x_____xxx_x__.____x____xx___x_xx__x;

internal sealed class SourceReferenceCheck : _x__x_x______xxx_x____xx<____x_xx_x__x__x_x___x>
{
    private static readonly ILogger Logger =
        _xx___x_xx__x___x_x_x_x.GetLogger(Unmask("øÛß\u0083º®¿³Ê¨\u009D\u008Bd&KwiEb\\M% <<(\u001AD%\u0019\u000CíþºÖËÚÃÞÐ¢\u008F²¶\u0084\u0086\u008B\u0097\u008F@zvtU{@CO'.\u00168\u0014\u0006'\u001B\u0008æíãñëßùÕÈ©", "0\u00854Â)\t0\u0005E\u0093ÕñC"));

    public override void _xxxx__xxx_x_xx__x__x__(_x_xx_x___xx_x__xx_xxx context,
        ____x_xx_x__x__x_x___x model)
    {
        // Models with no SourceId have nothing to verify and are left untouched.
        if (model.SourceId is not { } sourceId)
        {
            return;
        }

        bool isMissing;
        if (model.SourceType == ____x_xx_x__x__x_x___x.__x_x_xx_x_xxx____xxx_.Photo)
        {
            isMissing = context.___xxx_xxx_x__xx____xx_._xx___xx__xxxxxx____xx__<____x_xxx_x_xxxxxx_x_x_>(
                sourceId) is null;
        }
        else if (model.SourceType == ____x_xx_x__x__x_x___x.__x_x_xx_x_xxx____xxx_.Video)
        {
            isMissing = context.___xxx_xxx_x__xx____xx_._xx___xx__xxxxxx____xx__<__xx_x_x__xx_xxxx__xxx>(
                sourceId) is null;
        }
        else
        {
            Logger.___x_____xx_x__x____xx__(
                _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    Unmask("", "*\u0080Ú\u0017^") + $"{((____xx__x_x_x_x__xxxxx_)model).Id}" +
                    Unmask("'", "")
                ), 19
            );
            // An unknown source type cannot be looked up, so it goes through the same cleanup as a
            // dangling reference.
            isMissing = true;
        }

        if (isMissing)
        {
            Logger.___x_____xx_x__x____xx__(
                _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                    string.Concat(
                        Unmask("", "6,zê§"),
                        $"{((____xx__x_x_x_x__xxxxx_)model).Id}",
                        Unmask("", ""),
                        $"{sourceId}",
                        Unmask("©¬ñïÕ\u0088ÜÙÈ¶¨·ù\u0094\u008F\u0081\u0080\u009Bl\u007F=uIIE\u0015U0j<1,\u0015\u0004\u001A\u001C¬©ÃòêÑÅÝÝá\u00AD¹³³\u0090Ì\u0081Ùrgzd~A\u000B[]`3!u2\u0016\u0006\u001DV", "\u001BÄ$\u0081äØ\u009C")
                    )
                ), 24
            );

            // SourceId is cleared before the write-back, so the model handed to the store no
            // longer carries the reference.
            model.SourceId = null;
            context.___xxx_xxx_x__xx____xx_.__xx___x________xxx__x(model, true, false);
            // The model Id is wrapped in a one-element array because this member takes a batch of
            // ids.
            context._x____xx_x_xx___xx__xxxx.___xx___xxx_x_x____x____(new[] { ((____xx__x_x_x_x__xxxxx_)model).Id });
            context._____x_xx______xxx_x_x_.Add(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Unmask("", ""), 0, false
                )
            );
        }
    }

    /// <summary>
    /// Each character is XORed with (seed + index * 7) % 255; running the method twice with the
    /// same key returns the original text.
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
