/*
 * Feature identifiers numbered 0 to 5 in declared order; TypesAndTags is zero, so an unset field
 * holds it.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum BrainFeature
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
        AdvancedLayouts = 5,
    }
}
