/*
 * Holds an immutable snapshot of a PanelSettings object and can turn it back into one. The
 * constructor that takes a PanelSettings copies each of its ten fields into a matching init-only
 * property. The conversion method copies them back the same way. Because this is a record and
 * every property is a bool, string, enum or Guid, two snapshots with the same values compare
 * equal.
 */
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

using Newtonsoft.Json;
using System;

public record CaptureExtensionUISettingsRecord
{
    /// <summary>
    /// Each property keeps its initializer, and those match the PanelSettings field defaults, so
    /// converting a snapshot made here gives the same values as a new PanelSettings().
    /// </summary>
    public CaptureExtensionUISettingsRecord() { }

    /// <summary>
    /// The copy is one-to-one, field by field, and it reads settings right away, so passing null
    /// throws a NullReferenceException.
    /// </summary>
    public CaptureExtensionUISettingsRecord(PanelSettings settings)
    {
        ______xxx_xx_xx__x___xx_ = settings.___x_x__x_xx___xxx;
        __x_x__x__x____x_xx___x_ = settings._x_xxx_x___xx_x_x______;
        _xxx_x__xxxx__xxx__x___ = settings._xx_xx_x_xxx____x_xx_xx;
        _x___x_x_______x_x_xx___ = settings._xx____x__x_x___x_x___xx;
        ____xx_x___x__x___xx__x_ = settings._xxxxxx_xx__xxxx_xx____;
        _____xxx_x_x__xxx__x_xx = settings.____xx__xxxxx_x__x___x_;
        __x____xx__x__xxx_x = settings._xxxx_xx__xx_x_x_x__xx_;
        ____x__xxxx__x_x_xxx____ = settings.____x_x_xxx_x__x___xxx_;
        _xxx_x_x_xx___x____x__x_ = settings.___x__x_xx_xx__x___xx_x_;
        __xxxx_____xxx___xx___ = settings._x___x_xx__x_xxx__x_x_xx;
    }

    public bool ______xxx_xx_xx__x___xx_ { get; init; } = true;
    public bool __x_x__x__x____x_xx___x_ { get; init; } = true;
    public bool _xxx_x__xxxx__xxx__x___  { get; init; } = true;
    public bool _x___x_x_______x_x_xx___ { get; init; } = true;
    /// <summary>
    /// Without an initializer this property is false, and the capture type below is the enum's zero
    /// value, the same as the uninitialized PanelSettings fields.
    /// </summary>
    public bool ____xx_x___x__x___xx__x_ { get; init; }
    public WelreLio.CaptureExtension.Models.ApplicationCaptureType _____xxx_x_x__xxx__x_xx { get; init; }
    public string __x____xx__x__xxx_x { get; init; } = "";
    public WelreLio.CaptureExtension.Models.AITopicModality ____x__xxxx__x_x_xxx____ { get; init; } = WelreLio.CaptureExtension.Models.AITopicModality.None;
    public Guid _xxx_x_x_xx___x____x__x_ { get; init; } = Guid.Empty;
    public Guid __xxxx_____xxx___xx___ { get; init; } = Guid.Empty;

    /// <summary>
    /// Each call builds a new PanelSettings, so later changes to the returned object, such as
    /// resetting it, never touch this snapshot.
    /// </summary>
    public PanelSettings _xx___x__x___x__xxx___x_() => new ()
    {
        ___x_x__x_xx___xxx = ______xxx_xx_xx__x___xx_,
        _x_xxx_x___xx_x_x______ = __x_x__x__x____x_xx___x_,
        _xx_xx_x_xxx____x_xx_xx = _xxx_x__xxxx__xxx__x___,
        _xx____x__x_x___x_x___xx = _x___x_x_______x_x_xx___,
        _xxxxxx_xx__xxxx_xx____ = ____xx_x___x__x___xx__x_,
        ____xx__xxxxx_x__x___x_ = _____xxx_x_x__xxx__x_xx,
        _xxxx_xx__xx_x_x_x__xx_ = __x____xx__x__xxx_x,
        ____x_x_xxx_x__x___xxx_ = ____x__xxxx__x_x_xxx____,
        ___x__x_xx_xx__x___xx_x_ = _xxx_x_x_xx___x____x__x_,
        _x___x_xx__x_xxx__x_x_xx = __xxxx_____xxx___xx___
    };
}
