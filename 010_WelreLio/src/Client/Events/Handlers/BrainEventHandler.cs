using System;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio.Client.Events.Handlers
{
    internal abstract class BrainEventHandler<T> : EventHandlerBase<T> where T : _xxx_____xxxx_xx_xx_____, new()
    {
        #region Methods

        public override void Handle(_xx_xx_x_xx__x_xxxx__x_ context, T e)
        {
            if (((___x___xxx__xx___x__xx_)(object)e).Id == Guid.Empty)
            {
                context._x_x____x_xxxx____x___x_.___xx_x_xx_xxxx__xx_xx(e);
                context._xxx_x___x_____x__xx_.Add(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.___xxx__xx____xx_xx_x(DecodeString("\u009C¾\u0092\u008C½\u0095wovjvRT\u001Av+'?%\u001D\t\t\u0012\u0014ôøßóïÂÄÀÔ¥£", "¤sRn@ÑÁ¸Â\u0001\\+"), 0, false));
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
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        #endregion
    }
}
