/*
 * Stores panel options as public mutable fields, with four flags defaulting to true. The reset
 * method restores only the text, modality and two Guid fields, and leaves the flags and capture
 * type as they are.
 */
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

using System;
using Newtonsoft.Json;


public class PanelSettings
{
    public bool ___x_x__x_xx___xxx = true;
    
    public bool _x_xxx_x___xx_x_x______ = true;
    
    public bool _xx_xx_x_xxx____x_xx_xx = true;
    public bool _xx____x__x_x___x_x___xx = true;

    public bool _xxxxxx_xx__xxxx_xx____;
    public string _xxxx_xx__xx_x_x_x__xx_ = "";
    public WelreLio.CaptureExtension.Models.ApplicationCaptureType ____xx__xxxxx_x__x___x_;
    public WelreLio.CaptureExtension.Models.AITopicModality ____x_x_xxx_x__x___xxx_ = WelreLio.CaptureExtension.Models.AITopicModality.None;
    public Guid ___x__x_xx_xx__x___xx_x_ = Guid.Empty;
    public Guid _x___x_xx__x_xxx__x_x_xx = Guid.Empty;

    /// <summary>
    /// After this call the string is "", the modality is None and both Guids are Guid.Empty, while
    /// the five bools and the capture type keep their current values.
    /// </summary>
    public void ___x_xx_xxxxxxxxxxx_x__()
    {
        _xxxx_xx__xx_x_x_x__xx_ = "";
        ____x_x_xxx_x__x___xxx_ = WelreLio.CaptureExtension.Models.AITopicModality.None;
        ___x__x_xx_xx__x___xx_x_ = Guid.Empty;
        _x___x_xx__x_xxx__x_x_xx = Guid.Empty;
    }
}
