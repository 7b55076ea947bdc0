/*
 * Copies data migration settings from the machine registry into the service and desktop settings.
 * Apply builds a key path from the entry assembly's major version, reads four string values from
 * the 32-bit view and falls back to the 64-bit view only when all four are blank. When both
 * locations are present, the destination must be an absolute URI with an expected scheme and is
 * cut down to scheme, host and optional port before it is stored with the source; the two trust
 * flags are then parsed and applied. Problems are logged rather than thrown.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

using Microsoft.Win32;

namespace WelreLio.Windows.Platform
{
    using WelreLio.Common.Logging;
    using WelreLio.Desktop;
    using WelreLio.Services;

    internal static class MigrationSettings
    {
        private static readonly ILogger Log = LogManager.GetLogger(Decode("\u008E\u0089\u008D\u00AD\u0084\u009Clb=MHFKYJ7e\u0013)\u0010I+\u001B\u0018óåøöëâÄÇØ\u00AD¿µ¥§", "48\\\u0012ñS\u009AtJ"));

        public static void Apply()
        {
            try
            {
                // Versão do WelreLio
                Version version = Assembly.GetEntryAssembly().GetName().Version;
                // The major version is appended, so version 5.2 reads the key named by the prefix
                // plus 5, and a different major version reads a different key.
                string registryKey = Decode("", "") + version.Major.ToString();

                // Se existirem as instruções de migração de dados de outra versão, essa versão apenas atualiza os locais do backup e restore. Note que essas informações podem ser vazias.
                string sourcePath = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry32, registryKey, Decode("UnVFuYZ5#:4\u0015&\u000E\u001B\u0018", ""));
                string destinationPath = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry32, registryKey, Decode("<ñÿýÜÎÃÞÚÕ\u00AD¾\u0084ª³", "cèò>b=\u000Cý"));
                string trustWebDownloads = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry32, registryKey, Decode("", "\u0012o¯ªîÈL¥ôËÚª"));
                string trustSslErrors = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry32, registryKey, Decode("\u0004.=4>\u000F\u000F$\u0008\u001BçùñØÊÌÓÜ", "¤©ä\ræF73ç:4"));

                // Se não houver dados de migração na versão atual, tenta outras arquiteturas
                if (string.IsNullOrWhiteSpace(sourcePath) && string.IsNullOrWhiteSpace(destinationPath) && string.IsNullOrWhiteSpace(trustWebDownloads) && string.IsNullOrWhiteSpace(trustSslErrors))
                {
                    // All four values are re-read together, so a result never mixes the two views.
                    sourcePath = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, registryKey, Decode("", ""));
                    destinationPath = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, registryKey, Decode("¶\u008BrbQuFY_^P1\u0019!6", "\u00053D{\u0082u¿EÞÑ¾\u001E°"));
                    trustWebDownloads = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, registryKey, Decode("", ""));
                    trustSslErrors = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, registryKey, Decode("·\u0093qhr{{p\\W[5-\u000C>8\u0007\0", ";ð\u0012µ\rÊ\u009A©"));

                    // With nothing in either view, migration is skipped silently.
                    if (string.IsNullOrWhiteSpace(sourcePath) && string.IsNullOrWhiteSpace(destinationPath) && string.IsNullOrWhiteSpace(trustWebDownloads) && string.IsNullOrWhiteSpace(trustSslErrors))
                        return;
                }

                // The trust flags are applied only inside this branch, so they are ignored
                // whenever either location is missing.
                if (!string.IsNullOrWhiteSpace(sourcePath) && !string.IsNullOrWhiteSpace(destinationPath))
                {
                    string normalizedDestinationPath = destinationPath.ToLower();

                    // A relative or malformed destination aborts the whole migration, leaving
                    // locations and flags unchanged.
                    if (!Uri.TryCreate(normalizedDestinationPath, UriKind.Absolute, out Uri destinationUri))
                    {
                        Log.
                            Warning(LogMessage.
                            Format(Decode("", "") + normalizedDestinationPath));

                        return;
                    }
                    else if (destinationUri.Scheme != Decode("\u0091u|\u007Fe", "k)xìö0 \u007FÈ"))
                    {
                        Log.
                            Warning(LogMessage.
                            Format(Decode("\u00159\r\u001B\u0004\u001E\u0010â¬öôÅØÀßÓ°ë±¶\u008E\u0081\u0087\u0092\u0089vjfpOI\u000EQU0)>.:\u0014\u0014T\u001F÷ì°ãñ\u0085ÅÝÌ\u00A0¤¦²ý±¹¾ÙrkgspA\u0011\u0012", "þÇj#\u0004ªx\u0003") + destinationUri.Scheme));

                        return;
                    }

                    // Only scheme, host and a port suffix are kept, the port only when it is not
                    // the scheme's default: a destination on port 8443 keeps it, one on the
                    // default port has none, and any path or query is dropped.
                    ServiceSettings.Current.SetMigrationLocations(sourcePath, $"{destinationUri.Scheme}{Decode("", "g½6ÒMÌ¨Ú±&")}{destinationUri.Host}{(destinationUri.IsDefaultPort ? string.Empty : $"{Decode("ç", "óÐÑG0AÈH")}{destinationUri.Port}")}{Decode("ÿ", "9¿\u000EÉ²ýÄã#ºû")}");

                    // bool.TryParse accepts True or False in any case with surrounding whitespace;
                    // anything else, including a missing value, keeps the current setting and logs
                    // a warning.
                    if (bool.TryParse(trustWebDownloads, out bool trustWebDownloadsValue))
                        ServiceSettings.Current.TrustWebDownloads = trustWebDownloadsValue;
                    else
                    {
                        Log.
                            Warning(LogMessage.
                            Format($"{Decode("", "")}{trustWebDownloads}"));
                    }

                    // Parsed on its own, so a bad download flag does not stop this one.
                    if (bool.TryParse(trustSslErrors, out bool trustSslErrorsValue))
                        DesktopSettings.Network.TrustSslErrors = trustSslErrorsValue;
                    else
                    {
                        Log.
                            Warning(LogMessage.
                            Format(Decode("ØöéÇÁÝßâ¿±»«\u0080Ì\u0095\u0095p)T~mDN__\u00148+7)\u0001(\u001A\u001Cãì´µ", "") + trustSslErrors));
                    }

                    // Values are read back from the settings, so the log shows what was actually
                    // stored.
                    Log.Info(LogMessage.Format(string.Concat(Decode("$\u0006\u000B\u0006\u0012íåæ¹ÃÈÀÓÕ¤¿£¹«\u008F\u0082\u009AÛgcb{pPHFBb;5$+\t\u0018Iw\u008B\u0081Á÷ðÁ\u0091\u0092", ""), ServiceSettings.Current.Migration.BackupLocation, Decode("dz~+×À©º", "O!°Hs"), ServiceSettings.Current.Migration.RestoreLocation, Decode("¹±Ë\u008D¹¤¿\u0087\u0080\u0096ÚFlvvkIX\u0013\u007F/,?94\n\u001FHY", ";Cù<E\u001AÉN2Ì"), $"{
                        ServiceSettings.
                        Current.TrustWebDownloads}", Decode("ÎÀØ\u009C¶\u0095\u008C\u0096\u0097f*Dh{GYQ\u001B\u0001!545_L", "Öal\u001F\u0080\u000B"), $"{DesktopSettings.Network.TrustSslErrors}")));
                }
                else
                {
                    // Reached when only one location, or only trust flags, exist; the raw values
                    // are logged and nothing is applied.
                    Log.Warning(LogMessage.Format(Decode("AeaghJDV\u0018Z()$4\u000B\u0007\u0004W\u001DêâõóÆÝÝ×É\u00AD¤¼ù\u0084\u008E\u009D\u0096\u0093rn``\0C[P\u001C7%q11\u0010\u000C\u0018\u0012æ©æöòÐÉÀ\u0080ÌÂÆ\u0097¨\u0090\u0084·\u0097ex`\u007FsPeST%}n", "") + sourcePath + Decode("", "\u0004¨¦^ÑV«,!\u0001ú°äí¢") + destinationPath + Decode("", "") + trustWebDownloads + Decode("aysÅáü÷ÿÈÎçÉ¤¦º°\u009F\u008B\u008F\u0092\u0093:'", "bS\u008A,¾!\u008F%Nó") + trustSslErrors));
                }
            }
            catch (Exception _)
            {
                // Registry, parsing and settings errors all end here, so no exception from the
                // body leaves Apply.
                Log.
                    Error(LogMessage.Format(Decode(">úêõçêÌÃÝ\u009A¥¡¼¹«\u0081\u0099\u009B\u0097f(jxyTD[W4g-:2\u0005\u0003\u0016\r\rçùýôÌ\u0093\u0090", "áH\u0008IWRb\u0094Ì") + $"{_}"));
            }
        }

        private static string Decode(string input, string key)
        {
            // Character i is XORed with (seed + 7i) % 255, where seed is the char sum of the first
            // four key characters; seed 300 gives 45, 52, 59.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
