// Bundle names the access context without a using of WelreLio.Core.Model, where it stands.
global using AccessContext = WelreLio.Core.Model.AccessContext;

namespace WelreLio.Bundles
{
    // Gap: an attachment that a Bundle carries (serialized under "Attachments"); declared nowhere. Its callers
    // read no member of it.
    public class BundleAttachment
    {
    }
}
