/*
 * Lists the supported cloud providers; Google, numbered 1, is the only member.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums;

public enum CloudProvider
{
    [UmbraPreserve]
    Google = 1, // Google Drive
}
