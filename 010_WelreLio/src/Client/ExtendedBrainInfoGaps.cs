// Gap: ExtendedBrainInfo.UpdateFromSettings hands a brain's settings to the brain header it wraps (BrainInfo, the built
// WelreLio.Core.Brains.BrainHeader), which has no such member (BrainContext.8.cs, not built, does the same to the
// in-memory brain after each settings write, "so the in-memory brain follows whatever settings are now current").
// Written as the header's own Update(Brain) takes a brain's values: the name, home thought, thumbnail date,
// visibility and the hide-tags flag, here from the settings that hold them (WelreLio.Core.BrainSettings). The header's
// embed mode is left as it is: the settings' EmbedWebPagesMode and the header's EmbedLinkedWebPagesMode share no values.
using WelreLio.Core;
using WelreLio.Core.Brains;

namespace WelreLio.Client
{
    public static class BrainHeaderSettingsExtensions
    {
        public static void UpdateFromSettings(this BrainHeader brainHeader, BrainSettings brainSettings)
        {
            brainHeader.Name = brainSettings.BrainName;
            brainHeader.HomeThoughtId = brainSettings.HomeThoughtId;
            brainHeader.ThumbnailDate = brainSettings.ThumbnailDate;
            brainHeader.BrainVisibility = brainSettings.Visibility;
            brainHeader.HideTagsInPlex = brainSettings.HideTagsInPlex;
        }
    }
}
