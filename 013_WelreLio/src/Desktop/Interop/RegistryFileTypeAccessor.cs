/*
 * Builds FileTypeEntry records by scanning HKEY_CLASSES_ROOT keys and the application entries
 * beneath them. GetFileTypes filters top-level subkey names by prefix, walks their child keys, and
 * passes selected ones to AddEntriesFromKey along with the parent key and its name.
 * AddEntriesFromKey follows the parent's default value to another root key for a display name. It
 * then turns each accepted value of the child key into an entry, checking executable paths in
 * several directories. A failure on one key is logged at debug level and the scan continues.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace WelreLio.Desktop.Interop;

internal class RegistryFileTypeAccessor : IFileTypeAccessor
{
    public List<FileTypeEntry> GetFileTypes()
    {
        var extMap = new List<FileTypeEntry>();
        // A snapshot of every root subkey name; each gets its own try block, so one unreadable key
        // does not end the scan.
        var regKeys = Registry.ClassesRoot.GetSubKeyNames();
        foreach (var regSubKeyName in regKeys)
        {
            try
            {
                var helperKey = Registry.ClassesRoot.OpenSubKey(regSubKeyName);
                // Keeps names starting with one prefix, minus those starting with a second prefix.
                if (regSubKeyName.StartsWith(Decode("ß", "ghý$M«^³\u0083¡\u00AD*\u0001fe¸\u0084Ã\u0013ÏM")) && !regSubKeyName.StartsWith(Decode("\u0008AZP", "")))
                {
                    var openWithNames = helperKey.GetSubKeyNames();
                    foreach (var name in openWithNames)
                    {
                        var openWithKey = helperKey.OpenSubKey(name);
                        // One child name is passed on directly; other children are searched one
                        // level deeper for a fixed subkey name.
                        if (name == Decode("", ""))
                        {
                            AddEntriesFromKey(openWithKey, helperKey, regSubKeyName, extMap);
                        }
                        else
                        {
                            var apps = openWithKey.GetSubKeyNames();
                            foreach (var app in apps)
                            {
                                var appOpenWithKey = openWithKey.OpenSubKey(app);
                                if (app == Decode("ÐâôôóèÈÃ", "\u009936\u0080"))
                                {
                                    AddEntriesFromKey(appOpenWithKey, helperKey, regSubKeyName, extMap);
                                }

                                appOpenWithKey.Close();
                            }
                        }

                        openWithKey.Close();
                    }
                }

                helperKey.Close();
            }
            catch (Exception ex)
            {
                // Only the message is logged; the scan moves to the next name.
                log.Debug(LogText.Format(ex.Message));
            }
        }

        // Holds one entry per accepted value, so a type can appear several times, and the list is
        // empty when nothing matches.
        return extMap;
    }

    private static string Decode(string s, string key)
    {
        char k = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = s.ToCharArray();
            
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((k + (i * 7)) % 255));
        }
            
        return new string(chars);
    }
        
    public static void AddEntriesFromKey(RegistryKey openWithKey, RegistryKey helperKey, string fileType, List<FileTypeEntry> extAssociations)
    {
        // Exact, case-sensitive match against ignoredExtensions.
        if (ignoredExtensions.Contains(fileType)) return;
        // The parent's default value names another root key; without it nothing is added.
        var classesRootOpenWithKeyReference = (string)helperKey.GetValue("");
        if (classesRootOpenWithKeyReference == null) return;
        string app = null;
        try
        {
            var classesRootReference = Registry.ClassesRoot.OpenSubKey(classesRootOpenWithKeyReference);
            if (classesRootReference != null)
            {
                // That key's default value becomes the application name stored in every entry; if
                // it is null, no entries are made.
                app = (string)classesRootReference.GetValue("");
            }

            if (app != null)
            {
                foreach (var valueName in openWithKey.GetValueNames())
                {
                    string appPath = null;
                    bool execValue = true; 
                    // Values under the first name are added with a null path, those under the
                    // second name are added only if a file is found, and all others are skipped.
                    if (!string.Equals(valueName, Decode("", "T½¯\tL6A:"), StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.Equals(valueName, Decode("ÖþòÀâÒ×¤", ""), StringComparison.OrdinalIgnoreCase))
                        {
                            execValue = false;
                        }
                        else
                        {
                            var execPath = (string)openWithKey.GetValue(valueName);
                            // Looks in a folder under a directory taken from an environment
                            // variable, then in a folder under the system directory, then at the
                            // value as given; the first existing file wins.
                            appPath = Path.Combine(Path.Combine(Environment.GetEnvironmentVariable(Decode("\u00103\",:\u000B?\u001B\u0014ö", "ß\u008Fâð£\u009D\u00ADð\u0013Ã±èÂ")),
                                Decode("¢°EKB[Yt", "")), execPath);
                            if (!File.Exists(appPath))
                            {
                                appPath = Path.Combine(Path.Combine(Environment.SystemDirectory, Decode("", "\u008A8qþ©")), execPath);
                                if (!File.Exists(appPath))
                                {
                                    appPath = execPath;
                                    if (!File.Exists(appPath))
                                    {
                                        execValue = false;
                                    }
                                }
                            }
                        }
                    }


                    if (execValue)
                    {
                        // The icon is fetched by type name for each added entry.
                        var img = FileIconService.GetIcon(fileType, null);
                        extAssociations.Add(new FileTypeEntry(fileType, app, img, appPath));
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Entries added before the failure stay in the list.
            log.Debug(LogText.Format(ex.Message + Decode("»¾", "") + ex.StackTrace));
        }
    }

    private static readonly ILogger log = LogFactory
        .GetLogger(Decode("òÅÑù°¨¹¹ð²\u0085\u009D\u009Em~c9_U\\\u001D|($*\u0002$\u0014\u000E3\u001AãâýæóÑ", "ZóG\u0011Z,ÙææJÄåÊ@`"));
    /// <summary>
    /// Type names AddEntriesFromKey returns early for.
    /// </summary>
    private static List<string> ignoredExtensions = new List<string> { Decode("Ðd`d", "Áî\u0091¼ò*þai\u0089py\u0012"), Decode("ø·\u008A\u009F", "y´°÷:¬\u001A·\u0005ù"), Decode("", "Á^\u008B\u0089Ü"), Decode("^\u001A\u0013äü", "") };
}
