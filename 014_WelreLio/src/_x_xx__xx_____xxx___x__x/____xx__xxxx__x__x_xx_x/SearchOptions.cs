/*
 * Holds mutable search settings as public fields: four booleans that start true, a string that
 * starts empty, a modality and two Guids that start empty, plus one boolean and a capture type
 * left at their type defaults.
 */
using System;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    public class SearchOptions
    {
        public bool ____x_x__xxxxx_xxxxx_;
        public WelreLio.CaptureExtension.Models.ApplicationCaptureType __xxxxx_x_xxxxx___x__x_;

        /// <summary>
        /// Restores only the string, the modality and both Guids to their starting values; every
        /// boolean and the capture type keep their current values.
        /// </summary>
        public void __x_x__x_xx_xx_x__xx_()
        {
            _xx_x__xx_xx_x_xx__x__ = "";
            _x___x_x_xx___xx_x___xx_ = WelreLio.CaptureExtension.Models.AITopicModality.None;
            _x_____x___x__x______x_ = Guid.Empty;
            _xx_xx__xxxxx_xx_xxx = Guid.Empty;
        }

        public bool __x___xx_x___x__x__ = true;
        public bool _xxxxxx__x_x__x_xxx_xx = true;
        public bool ____x_xxxxx_x__x_x_xx__ = true;
        public bool __xx__xxx_xx___x__x_xx_ = true;
        public string _xx_x__xx_xx_x_xx__x__ = "";

        public WelreLio.CaptureExtension.Models.AITopicModality _x___x_x_xx___xx_x___xx_ =
            WelreLio.CaptureExtension.Models.AITopicModality.None;

        public Guid _x_____x___x__x______x_ = Guid.Empty;
        public Guid _xx_xx__xxxxx_xx_xxx = Guid.Empty;
    }
}
