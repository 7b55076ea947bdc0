/*
 * Registered as Thought.RememberThought, this command acts only on a thought that has been
 * forgotten. Availability needs a base-class flag, a found thought and a set ForgottenDateTime.
 * Visibility adds a further check on the current item's property and Id. The label is a localised
 * text given the item's property as its argument. Running it passes the item's Id to the model and
 * then calls an optional follow-up object if one exists.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    using WelreLio.__xxxx_x__xx_x_xx_x_x___;

    [_xx_xxxx_x__x_x______xx_("Thought.RememberThought")]
    public class _xx_xx_x_x_xx__x___x_x : ________x__x_x_x_xx__x_
    {
        /// <summary>
        /// Visibility builds on availability, so an unavailable command is never visible.
        /// </summary>
        public override bool ______xxxxxx_xx__x_xx__(___xxxxx____x_____xxx__x context) =>
            _x_xx__xxxx___xxxx_xxxxx(context) &&
            _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.__xx__xx___x_xx____x_xxx(________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____._____xxxxxx__x_____xx_x, ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id);

        public override bool _x_xx__xxxx___xxxx_xxxxx(___xxxxx____x_____xxx__x context)
        {
            if (!________x__x_x_x_xx__x_._x___x__xxxx__xx_xxxxxx_)
                return false;

            WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___
                thought = ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xxxxx_x_x_x______xx__(________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id).Thought;
            // A missing thought counts as not applicable instead of throwing. A thought whose
            // ForgottenDateTime is null is not forgotten, so the command stays off for it.
            return thought == null ? false : thought.ForgottenDateTime.HasValue;
        }

        public override string _xxxx_______x_xx__xxxx__(___xxxxx____x_____xxx__x context)
            => WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
                DecodeString("/\u001C\u0017ìéáò³", "\u0011EÑD\"\u001FÖÒïHY") + _xxx_x_x_xxxxxx____x_x,
                new string[] { ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____ == null ? "" : ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____._x_x___xx__x_xxxxx_x_x_ });

        static string DecodeString(string encoded, string key)
        {
            char chKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chArray = encoded.ToCharArray();
            for (int i = 0; i < chArray.Length; i++) chArray[i] = (char)(chArray[i] ^ (chKey + i * 7) % 255);
            return new string(chArray);
        }

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xxx_x___x___x____x_x_xx(________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id);
            // The follow-up object may be absent, so the call is guarded; the main call on the
            // preceding line runs either way.
            if (________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xx_x_____xx_x_x___xxx__ != null)
                ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xx_x_____xx_x_x___xxx__._xxx_x_xxx__x_x_x__x_x();
        }
    }
}
