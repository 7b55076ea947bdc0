/*
 * An immutable, init-only snapshot of CaptureExtensionSettings. The constructor copies all ten
 * settings fields into properties, and _x____xx____xxx___xxxx builds a new settings object from
 * those properties. A round trip therefore yields a separate object with equal values, and `with`
 * expressions can change single values without touching the source.
 */
using System;

namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
public record CaptureExtensionUISettingsRecord
{
    public bool __x_x_x__xxxxxx___x_x__ { get; init; } = true;
    public bool _x__x__x__x__x_xxxxxxx__ { get; init; } = true;
    public bool _x_x_x_xxx_x___x_x_xx___ { get; init; } = true;
    public bool __xxxxx_xxx____xx___x { get; init; } = true;
    /// <summary>
    /// This property defaults to false, unlike the four flags above. That matches the settings
    /// field, which has no initializer.
    /// </summary>
    public bool _xx____x_x__x_xxx__x__x { get; init; }
    public WelreLio.CaptureExtension.Models.ApplicationCaptureType ___xxxx_xx_xx_xx_x_xx_x { get; init; }
    public string ___x_x__x_x_x_x_xxx_x_xx { get; init; } = "";
    public WelreLio.CaptureExtension.Models.AITopicModality _x__xx_x_xx_xxx__x__xxxx { get; init; } = WelreLio.CaptureExtension.Models.AITopicModality.None;
    public Guid _xxxxx__xxx_xx_____x_xxx { get; init; } = Guid.Empty;
    public Guid __x____xx_xxxxx_xx__x_x { get; init; } = Guid.Empty;

    /// <summary>
    /// Leaves every property at its initializer. This equals what a freshly constructed settings
    /// object would carry.
    /// </summary>
    public CaptureExtensionUISettingsRecord()
    {
    }

    /// <summary>
    /// A field-by-field copy. A null argument throws at the first read. Any field added to the
    /// settings class needs a matching property here and a line in both this constructor and the
    /// converter below, or its value is silently dropped.
    /// </summary>
    public CaptureExtensionUISettingsRecord(CaptureExtensionSettings _xx__x_x__x_xx_x__x_)
    {
        __x_x_x__xxxxxx___x_x__ = _xx__x_x__x_xx_x__x_.ClipInformationControlEnabled;
        _x__x__x__x__x_xxxxxxx__ = _xx__x_x__x_xx_x__x_.ActionListControlEnabled;
        _x_x_x_xxx_x___x_x_xx___ = _xx__x_x__x_xx_x__x_.ActionButtonControlEnabled;
        __xxxxx_xxx____xx___x = _xx__x_x__x_xx_x__x_.TeamsControlEnabled;
        _xx____x_x__x_xxx__x__x = _xx__x_x__x_xx_x__x_.OneNoteUsageEnabled;
        ___xxxx_xx_xx_xx_x_xx_x = _xx__x_x__x_xx_x__x_.ApplicationCaptureType;
        ___x_x__x_x_x_x_xxx_x_xx = _xx__x_x__x_xx_x__x_.UseOneNoteForAITopicName;
        _x__xx_x_xx_xxx__x__xxxx = _xx__x_x__x_xx_x__x_.AITopicModality;
        _xxxxx__xxx_xx_____x_xxx = _xx__x_x__x_xx_x__x_.AITopicSetId;
        __x____xx_xxxxx_xx__x_x = _xx__x_x__x_xx_x__x_.AITopicSelectedItemSetId;
    }

    /// <summary>
    /// Uses an object initializer, so each of the ten settings fields gets its property value. A
    /// field missing from this list would keep its default from the settings class.
    /// </summary>
    public CaptureExtensionSettings _x____xx____xxx___xxxx()
    {
        return new CaptureExtensionSettings
        {
            ClipInformationControlEnabled = __x_x_x__xxxxxx___x_x__,
            ActionListControlEnabled = _x__x__x__x__x_xxxxxxx__,
            ActionButtonControlEnabled = _x_x_x_xxx_x___x_x_xx___,
            TeamsControlEnabled = __xxxxx_xxx____xx___x,
            OneNoteUsageEnabled = _xx____x_x__x_xxx__x__x,
            ApplicationCaptureType = ___xxxx_xx_xx_xx_x_xx_x,
            UseOneNoteForAITopicName = ___x_x__x_x_x_x_xxx_x_xx,
            AITopicModality = _x__xx_x_xx_xxx__x__xxxx,
            AITopicSetId = _xxxxx__xxx_xx_____x_xxx,
            AITopicSelectedItemSetId = __x____xx_xxxxx_xx__x_x
        };
    }
}
