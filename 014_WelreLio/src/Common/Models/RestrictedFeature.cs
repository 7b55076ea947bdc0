// Gap: the feature that FeatureRestrictedException and AppNotifier name; members as called there.
namespace WelreLio.Common.Models
{
    public enum RestrictedFeature
    {
        FileAttachments,
        FileAttachmentsMovedToDesktop,
        MultipleAttachments,
        TypesAndTags,
    }
}
