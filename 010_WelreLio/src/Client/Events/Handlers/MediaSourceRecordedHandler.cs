/*
 * Handles a recorded media source entity. The base step first removes the entity when its Id is
 * Guid.Empty. Then, when SourceId is empty, the file service is called with the entity Id and a
 * true flag. The outcome is neither thrown nor returned: if the result's check returns false, the
 * Id and every entry of Errors are written to the static logger as one message.
 */
using System;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio.Client.Events.Handlers
{
    internal sealed class MediaSourceRecordedHandler : BrainEventHandler<_x_x__xx____xxxx___x__x>
    {
        private readonly __x_x__x_xx_______xxx_ _fileService;

        public MediaSourceRecordedHandler(__x_x__x_xx_______xxx_ fileService)
        {
            _fileService = fileService;
        }

        #region Methods

        public override void Handle(_xx_xx_x_xx__x_xxxx__x_ context, _x_x__xx____xxxx___x__x e)
        {
            base.Handle(context, e);
            // This tests SourceId, not the Id checked by the base, so it runs whether or not the
            // base deleted the entity.
            if (e.SourceId == Guid.Empty)
            {
                _x_xx____xxx__xx_xxxxxx result = _fileService._x__x___xxx___x_xxx__(context.______xxx___xxx_xx_, ((___x___xxx__xx___x__xx_)e).Id, true);
                // The cast to the generic result type exposes both the check method and Errors;
                // something is logged only when the check returns false.
                if (!((_xx__x__xx_xx__xxxxxx_<_x_xx____xxx__xx_xxxxxx>)result).___xxx___xxx__xx______x())
                {
                    // string.Join puts one separator between entries of Errors, so an empty Errors
                    // collection contributes an empty string to the message.
                    Log.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "àoÕ¦>Y\u0091") + $"{((___x___xxx__xx___x__xx_)e).Id}" + DecodeString("ÎÇ«\u0087\u008Eky(9", "v\u0084f\u007F") + string.Join(DecodeString("Í\u0088Û", "(ú÷Òl»Û\u001Eà"), ((_xx__x__xx_xx__xxxxxx_<_x_xx____xxx__xx_xxxxxx>)result).Errors), System.Array.Empty<object>()), 104);
                }
            }
        }

        #endregion

        #region Helpers

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask (seed + 7i) % 255 lies between 0 and 254, so only the low eight bits of
                // each character can change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created once, when the type is first used, from a name built by DecodeString and passed
        /// to GetLogger.
        /// </summary>
        private static readonly ILogger Log = __x__x____x_x__x__x_xx_x.GetLogger(
            DecodeString("5\0\n4\u000Fåâü·ãÈÜÐ\u0092\u0087«¥¹\u0096\u0088\u0099\u0091\u009Cqcea1rLGP1g\u0015:.\u0011\u00152\u000EõéìþðÁÅÆð¤\u0083¯¡½ª\u0084\u0085\u009DgugaewKBS", "íù:?,È7ç\u0017\u00A0\u008CÇ"));

        #endregion
    }
}
