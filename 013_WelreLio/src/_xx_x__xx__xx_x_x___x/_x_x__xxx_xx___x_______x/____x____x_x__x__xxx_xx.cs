/*
 * Reads a server name, a server address and two boolean flags from the local machine registry,
 * under a key whose name ends with the entry assembly's major version. It tries the 32-bit
 * registry view first and falls back to the 64-bit view only when all four values are blank there.
 * A name and an absolute address with the expected scheme are turned into a base URL and
 * registered together. The flags are then parsed into two static settings, and each rejected input
 * is logged. Any exception is caught and logged, so the caller never sees a failure.
 */
using System;
using Microsoft.Win32;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.___xxxxx___x____x_______;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace WelreLio._xx_x__xx__xx_x_x___x._x_x__xxx_xx___x_______x;

internal static class ____x____x_x__x__xxx_xx
{
    public static void __xxxx___x__xxx__xx____x()
    {
        try
        {
            var fileVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            // The major version keeps each release line's settings apart: for version 3.2.1 only
            // the 3 is appended, so 3.0 and 3.9 share one key.
            var registryFolder = DecodeString("", "åRfiù\u0096<·") + fileVersion.Major;
            // Each of the four reads targets the 32-bit registry view of HKLM, under the same
            // folder with a different value name.
            var serverName = __xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(RegistryHive.LocalMachine, RegistryView.Registry32, registryFolder,
                DecodeString("", "|;¶E\u001CRM\u008EÌMk´"));
            var serverAddress = __xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(RegistryHive.LocalMachine, RegistryView.Registry32, registryFolder,
                DecodeString("", ""));
            var serverFlag = __xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(RegistryHive.LocalMachine, RegistryView.Registry32, registryFolder,
                DecodeString("âÄÇÚ\u00A0¥µ\u0093»\u0083\u008D\u0086\u0096vL~snJE]N", ""));
            var featureFlag = __xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(RegistryHive.LocalMachine, RegistryView.Registry32, registryFolder,
                DecodeString("ÂäçúÀÅÕâÎ¡\u00AD§¿¢\u0080\u008A\u0095\u0096", "9\u000CCýU¢¦Z"));
            // The fallback runs only when every value is blank in the 32-bit view; if even one is
            // set there, the 64-bit view is never consulted.
            if (string.IsNullOrWhiteSpace(serverName) &&
                string.IsNullOrWhiteSpace(serverAddress) &&
                string.IsNullOrWhiteSpace(serverFlag) &&
                string.IsNullOrWhiteSpace(featureFlag))
            {
                serverName = __xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(
                    RegistryHive.LocalMachine, RegistryView.Registry64, registryFolder, DecodeString("", "xBÓDEê"));
                serverAddress = __xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(RegistryHive.LocalMachine, RegistryView.Registry64,
                    registryFolder,
                    DecodeString("", ""));
                serverFlag = __xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(
                    RegistryHive.LocalMachine, RegistryView.Registry64, registryFolder, DecodeString("\u0083§¦½\u0081\u0086\u0094¼eao`pWo_\\O)$:/", "\u0001h¡¼´t4C"));
                featureFlag = __xx___x_x_x_x___x___x_x._xxx_xxxx_xxxxxx_xxx_xxx<string>(
                    RegistryHive.LocalMachine, RegistryView.Registry64, registryFolder,
                    DecodeString("\u001C6\u0015\u000C\u0016\u0017çÜàóÿÑÉðÒ¤«¤", "/hÔëèL\u0006"));
                // Nothing is configured in either view, so the method leaves silently without
                // logging.
                if (string.IsNullOrWhiteSpace(serverName) && string.IsNullOrWhiteSpace(serverAddress) &&
                    string.IsNullOrWhiteSpace(serverFlag) && string.IsNullOrWhiteSpace(featureFlag)) return;
            }

            // Name and address are both required; the flags alone are not applied when either one
            // is missing.
            if (!string.IsNullOrWhiteSpace(serverName) && !string.IsNullOrWhiteSpace(serverAddress))
            {
                var lowerAddress = serverAddress.ToLower();
                // UriKind.Absolute rejects relative input, so an address such as "server/path"
                // with no scheme fails here and nothing is registered.
                if (!Uri.TryCreate(lowerAddress, UriKind.Absolute, out var uri))
                {
                    Logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        DecodeString("\u0016<\n\u001E\u0007\u0013ïï¯óóÀÛÝÐ®³î¶³\u008D\u008C\u0098\u009FuuoauLD\u0011\\V5.;-\u0007\u001B\tW\u001Aðé³îÎ\u0088ÆØË¥§»½À²¼¹Æ$", "äìk\u001A\u0097ob") + lowerAddress,
                        Array.Empty<object>()));
                    return;
                }

                // Uri reports its scheme in lowercase, and this comparison is ordinal, so only an
                // exact match with the decoded scheme is accepted.
                if (uri.Scheme != DecodeString("", "\u009Aò¥.\u0004Âwß"))
                {
                    Logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        DecodeString("3\u001BïõúüòÄ\u008AÔÖÛ¶¢½µ\u0096É\u0093\u0098\u0090`dsnPHD^Q+l73\u0012\u000B\0\0\u0018öò²ýÕÂ\u008EÁÓã£¿®¾\u008A\u0084\u0090ÛVX]8lEEQV'sp", "}K7rr&Õ") +
                        uri.Scheme,
                        Array.Empty<object>()));
                    return;
                }

                ____xx_____x_xxxx_xxxxx.__x_x_____x____x_x__x_x.__x_x_x_x__xx_xxxx____xx(serverName,
                    uri.Scheme + DecodeString("^D]", "áª\u009C;Má\t;¦àð\u0093") + uri.Host +
                    (uri.IsDefaultPort ? "" : DecodeString("Î", "\u0090¹?køn") + $"{uri.Port}") +
                    DecodeString("~", ""));

                // bool.TryParse accepts "true" or "false" in any letter case. Blank or other text
                // leaves the static setting unchanged and logs the raw value.
                if (bool.TryParse(serverFlag, out var serverFlagValue))
                    ____xx_____x_xxxx_xxxxx.__x_x_____x____x_x__x_x._xxx__x____xxxx________ = serverFlagValue;
                else
                    Logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        DecodeString("ÂüïÁËÇÑ\u009Cµ«½\u00ADºÆ\u008B\u009B\u0089#Nxk~DAQ\u007F'/1\"2\u0011)\u001D\u001Eñçæøé\u009E\u008B", "\u009Eè%Þ§\u0013w") + serverFlag,
                        Array.Empty<object>()));

                // Same handling as the server flag, but the result goes to a separate static
                // setting.
                if (bool.TryParse(featureFlag, out var featureFlagValue))
                    _x__x_x____xxxxx_x_xx_._x__xx__x___x__xxx_xx___._x_______x_xx__x_xxxxxx_ = featureFlagValue;
                else
                    Logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        DecodeString("YyhD@Z^a>.:(\u0001K\u0014\u0016ò§ÊüïÂÈÝÝê¶©µ¯\u0087ª\u0098\u0092\u009Dm74", "-\u009BUñÝ\u0093Á»") + featureFlag,
                        Array.Empty<object>()));

                // The summary reads back the values just registered and assigned, so it shows what
                // actually took effect rather than the raw registry strings.
                Logger.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    DecodeString("\0\"7*\u000E\u0001\u0001\u0002]çäüÿÉÀÛÇÝ·£¾¶ÿ\u0082\u0084\u0087\u0098l|tjf\u0006_QH7%$mSoe=\u001Bìíµ¶", "6Ð\u0018&") +
                    ____xx_____x_xxxx_xxxxx.__x_x_____x____x_x__x_x.__xx_x_x__x___x_xxxxx__._xxx_xxxx__x_xx__x_x___ +
                    DecodeString("", "") + ____xx_____x_xxxx_xxxxx.__x_x_____x____x_x__x_x.__xx_x_x__x___x_xxxxx__._xx__xxx_____xxxxx__x_xx +
                    DecodeString("¨¦ºþ¨»®´±\u0081Ë¶\u009Cgizzi\u0004n\\]0(';(YJ", "N\u0002ø\\ì\u0090ò}y:ï\u000B") + $"{____xx_____x_xxxx_xxxxx.__x_x_____x____x_x__x_x._xxx__x____xxxx________}" +
                    DecodeString("%%?y-83;\u000C\u0002N \u000Cçëåý¿åÅÑØ©óð", "Ny\u0092ÍßÜdÛTb") + $"{_x__x_x____xxxxx_x_xx_._x__xx__x___x__xxx_xx___._x_______x_xx__x_xxxxxx_}",
                    Array.Empty<object>()));
            }
            else
            {
                // Reached when some value exists but the name or the address is blank; all four
                // raw values are logged to show which part is missing.
                Logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    DecodeString("ÛÃÇÝÂÔª¬ò¼\u008E\u0083\u009E\u009A\u0095j\u007F2zOIH\\[680,6\t\u0003T\u001FëúóøèÀÞÊ\u009A¥½ªö©\u008BË\u009B\u0097wic\u007Fy\u0004]SU5\"=oQic0\r\u000BéÈúÿÒÆÙÙÊ\u008B\u00AD¾¿ÛÈ", "\u0085QçÛME\u000Bz\u0014Ä") +
                    serverName +
                    DecodeString("w\u008B\u0081ÎãéËîÜÝ°¨§»¨¶\u0098\u009DÂ ", "?ÓA&I\u00ADlY\u009EÍ\u0004") + serverAddress +
                    DecodeString("{w\u008DÏûêÁÅÂÐø¦¬°\u00AD³\u0092¨\u009A\u009Fsexvk\u001C\r", "") +
                    serverFlag +
                    DecodeString("", "") +
                    featureFlag,
                    Array.Empty<object>()));
            }
        }
        catch (Exception ex)
        {
            // The catch covers registry access, the version lookup and URI handling, so the method
            // has no outcome other than returning.
            Logger.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                DecodeString("cUW^2=980E\u0008\u001A\tîþêäôÊÌ\u0092Ü®£¾ºµ\u008D\u009EÑ\u009Boih|{VXPLV)#n{",
                    "æoúÔ\u0097\u008B©-") + $"{ex}",
                Array.Empty<object>()));
        }
    }


    /// <summary>
    /// Adds the first four chars of keyText into one key (so keyText needs at least four), then
    /// XORs each char with (key + 7·index) mod 255. For a key of 300, index 0 uses 45 and index 1
    /// uses 52.
    /// </summary>
    private static string DecodeString(string encoded, string keyText)
    {
        char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
        char[] chars = encoded.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// Because this is a static field initializer, it runs during type initialization, before the
    /// public method first logs.
    /// </summary>
    private static readonly ILogger Logger =
        _x_x_xxxx_x__xxxxx____x_.GetLogger(DecodeString("\u008A\u008D\u0089±\u0088c`~9ILBWU6;a\u0017-\u0014E7\u0017ä÷áüò×îØËÜ©»±©\u009B", "ö\u000FK\u008Df&ñ"));
}
