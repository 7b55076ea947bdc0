using System;

namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
/// <summary>
/// Immutable copy of the capture settings. Its defaults match the mutable class, so a new record
/// and a new settings object agree.
/// </summary>
public record CaptureExtensionUISettingsRecord
{
    public bool __x_x_x__xxxxxx___x_x__ { get; init; } = true;
    public bool _x__x__x__x__x_xxxxxxx__ { get; init; } = true;
    public bool _x_x_x_xxx_x___x_x_xx___ { get; init; } = true;
    public bool __xxxxx_xxx____xx___x { get; init; } = true;
    /// <summary>
    /// Left at false, unlike the four flags above.
    /// </summary>
    public bool _xx____x_x__x_xxx__x__x { get; init; }
    public WelreLio.CaptureExtension.Models.ApplicationCaptureType ___xxxx_xx_xx_xx_x_xx_x { get; init; }
    public string ___x_x__x_x_x_x_xxx_x_xx { get; init; } = "";
    public WelreLio.CaptureExtension.Models.AITopicModality _x__xx_x_xx_xxx__x__xxxx { get; init; } = WelreLio.CaptureExtension.Models.AITopicModality.None;
    public Guid _xxxxx__xxx_xx_____x_xxx { get; init; } = Guid.Empty;
    public Guid __x____xx_xxxxx_xx__x_x { get; init; } = Guid.Empty;

    public CaptureExtensionUISettingsRecord()
    {
    }

    /// <summary>
    /// Copies field by field. A field added to the settings class must also be added here and in
    /// the method below, or it is lost on a round trip.
    /// </summary>
    public CaptureExtensionUISettingsRecord(CaptureExtensionSettings _xx__x_x__x_xx_x__x_)
    {
        __x_x_x__xxxxxx___x_x__ = _xx__x_x__x_xx_x__x_._xxx_xxx_x__x______x_;
        _x__x__x__x__x_xxxxxxx__ = _xx__x_x__x_xx_x__x_._xx___xxx____x_xxxx_x_x;
        _x_x_x_xxx_x___x_x_xx___ = _xx__x_x__x_xx_x__x_.___xx__x__xx___x__xxxxx;
        __xxxxx_xxx____xx___x = _xx__x_x__x_xx_x__x_._x_x___x_x_x_x________xx;
        _xx____x_x__x_xxx__x__x = _xx__x_x__x_xx_x__x_.____x_______x__x_______x;
        ___xxxx_xx_xx_xx_x_xx_x = _xx__x_x__x_xx_x__x_.__xxx_xx_x__x_xx__xxx_;
        ___x_x__x_x_x_x_xxx_x_xx = _xx__x_x__x_xx_x__x_._x_x__x_______xx__xxx__x;
        _x__xx_x_xx_xxx__x__xxxx = _xx__x_x__x_xx_x__x_.___xxxx____xxx___x___x__;
        _xxxxx__xxx_xx_____x_xxx = _xx__x_x__x_xx_x__x_.__x__xx_x_xxxxx__x_x_xxx;
        __x____xx_xxxxx_xx__x_x = _xx__x_x__x_xx_x__x_._xx__x__xxxx_x_xxx____;
    }

    /// <summary>
    /// Builds a new settings object from the record and leaves the record unchanged.
    /// </summary>
    public CaptureExtensionSettings _x____xx____xxx___xxxx()
    {
        return new CaptureExtensionSettings
        {
            _xxx_xxx_x__x______x_ = __x_x_x__xxxxxx___x_x__,
            _xx___xxx____x_xxxx_x_x = _x__x__x__x__x_xxxxxxx__,
            ___xx__x__xx___x__xxxxx = _x_x_x_xxx_x___x_x_xx___,
            _x_x___x_x_x_x________xx = __xxxxx_xxx____xx___x,
            ____x_______x__x_______x = _xx____x_x__x_xxx__x__x,
            __xxx_xx_x__x_xx__xxx_ = ___xxxx_xx_xx_xx_x_xx_x,
            _x_x__x_______xx__xxx__x = ___x_x__x_x_x_x_xxx_x_xx,
            ___xxxx____xxx___x___x__ = _x__xx_x_xx_xxx__x__xxxx,
            __x__xx_x_xxxxx__x_x_xxx = _xxxxx__xxx_xx_____x_xxx,
            _xx__x__xxxx_x_xxx____ = __x____xx_xxxxx_xx__x_x
        };
    }
}
