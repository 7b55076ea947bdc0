/*
 * This is the abstract base for thought commands tied to a dynamic wallpaper. It gates
 * availability on a static flag, on a thought being selected and on the current item's Kind being
 * Type. It also gives subclasses a check for whether the thought already has a stored value, plus
 * a shared logger.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    using System;
    using WelreLio.__xxxx_x__xx_x_xx_x_x___;

    public abstract class _xxx__xx___x_xxxxxxx_xx : ________x__x_x_x_xx__x_
    {
        /// <summary>
        /// All three conditions must hold, and IsVisible is checked last, so availability always
        /// implies visibility.
        /// </summary>
        public override bool CanExecute(CommandContext context) =>
            __x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______ &&
            ________x__x_x_x_xx__x_.IsThoughtSelected &&
            IsVisible(context);

        public override bool IsVisible(CommandContext context)
            => ________x__x_x_x_xx__x_._x___x__xxxx__xx_xxxxxx_ && (________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____ as WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___).Kind == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Type;

        /// <summary>
        /// This returns true only when the active brain resolves the current item's Id to a thought
        /// whose string property is non-empty; a null or empty value counts as none.
        /// </summary>
        protected bool HasDynamicWallpaper()
        {
            var thought = ________x__x_x_x_xx__x_.ActiveBrain._x_xx_xx__x___x______()._x_xxx__xx_xxxxxx_xxxx_x(
                    ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id);
            return thought != null && !string.IsNullOrEmpty(thought._xx__x___x_xxx____xxx__);
        }

        static string DecodeString(string encoded, string key)
        {
            char chKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chArray = encoded.ToCharArray();
            for (int i = 0; i < chArray.Length; i++) chArray[i] = (char)(chArray[i] ^ (chKey + i * 7) % 255);
            return new string(chArray);
        }

        /// <summary>
        /// This static logger is created once, when the type is initialised, and every subclass
        /// shares it.
        /// </summary>
        protected static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(
            DecodeString("äßÛ\u0087¾²³\u008FÆ«\u0093\u008Enx|j\u000Fk@[P%%6*N#\u0017\u001B\u001DîãòÏþÊÁÄÚ²¬¢\u0094±\u0088\u0081\u0092\u0094fKqd{", "-äÕÈ·M\u0003"));
    }
}
