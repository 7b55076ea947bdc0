using System;

using global::System.Text;


namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_
{
    /// <summary>
    /// Mutable settings, turned into and out of the capture-extension record.
    /// </summary>
    public class CaptureExtensionSettings
    {
        public bool ____x_______x__x_______x;

        public WelreLio.CaptureExtension.Models.ApplicationCaptureType __xxx_xx_x__x_xx__xxx_;


        /// <summary>
        /// Puts the text, the enum choice and both Guids back to their declared defaults. The
        /// boolean flags and the enum field above are left unchanged.
        /// </summary>
        public void __x_x_xxxx_xx___x___x_x()
        {
            _x_x__x_______xx__xxx__x = "";
            ___xxxx____xxx___x___x__ = WelreLio.CaptureExtension.Models.AITopicModality.None;
            __x__xx_x_xxxxx__x_x_xxx = Guid.Empty;
            _xx__x__xxxx_x_xxx____ = Guid.Empty;
        }
        private static string _x_xx_x__xx___xx_xxx__(string __x__x___xx_x__x_xx__xx_, string __x_xx_x_xxxx__xxxxx_x_)
        {
            var key = (char)(__x_xx_x_xxxx__xxxxx_x_[0] + __x_xx_x_xxxx__xxxxx_x_[1] + __x_xx_x_xxxx__xxxxx_x_[2] + __x_xx_x_xxxx__xxxxx_x_[3]);
            char[] chars = __x__x___xx_x__x_xx__xx_.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }


        /// <summary>
        /// These four flags start true; the flag declared at the top defaults to false.
        /// </summary>
        public bool _xxx_xxx_x__x______x_ = true;

        public bool _xx___xxx____x_xxxx_x_x = true;

        public bool ___xx__x__xx___x__xxxxx = true;

        public bool _x_x___x_x_x_x________xx = true;

        public string _x_x__x_______xx__xxx__x = "";

        public WelreLio.CaptureExtension.Models.AITopicModality ___xxxx____xxx___x___x__ = WelreLio.CaptureExtension.Models.AITopicModality.None;

        public Guid __x__xx_x_xxxxx__x_x_xxx = Guid.Empty;

        public Guid _xx__x__xxxx_x_xxx____ = Guid.Empty;
    }
}
