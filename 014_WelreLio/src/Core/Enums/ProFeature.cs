/*
 * Pro features numbered 0 to 5 explicitly; TypesAndTags, at zero, is what an unset field holds.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    public enum ProFeature
    {
        [UmbraPreserve]
        TypesAndTags = 0,
        [UmbraPreserve]
        MultipleAttachments = 1,
        [UmbraPreserve]
        FileAttachments = 2,
        [UmbraPreserve]
        FileAttachmentsMovedToDesktop = 3,
        [UmbraPreserve]
        ImportBrainArchive = 4,
        [UmbraPreserve]
        AdvancedLayouts = 5
    }
}
