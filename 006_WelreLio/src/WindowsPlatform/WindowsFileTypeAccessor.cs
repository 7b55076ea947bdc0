/*
 * Builds a list of registered file types by walking the subkeys of the Windows classes root
 * registry hive. GetFileTypes filters top-level key names by prefix. It then looks for a handler
 * key either directly under each key or one level deeper, and passes each match to AddFileType.
 * AddFileType treats the extension key's default value as a ProgID and uses that ProgID's default
 * value as the description. It adds one entry per accepted value name on the handler key, with an
 * icon and possibly a resolved file path. String literals pass through Decode before use.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using WelreLio;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Diagnostics;
using WelreLio.Platform;

namespace WelreLio.WindowsPlatform 
{
    internal class WindowsFileTypeAccessor : IFileTypeAccessor 
    {
 
        public List<FileTypeInfo> GetFileTypes() 
        {
            List<FileTypeInfo> fileTypes = new List<FileTypeInfo>() 
            {
            };
            foreach (string keyName in Registry.ClassesRoot.GetSubKeyNames()) 
            {
                // Each top-level key is handled inside its own try, so a failure on one key is
                // logged and the walk continues with the next.
                try 
                {
                    RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(keyName);
                    // Only names that start with one decoded prefix and not with another are
                    // examined. Keys that fail the test are still opened above and closed below.
                    if (keyName.StartsWith(Decode("c", "")) && !keyName.StartsWith(Decode("\u0019R+'", ""))) 
                    {
                        foreach (string subKeyName in extensionKey.GetSubKeyNames()) 
                        {
                            RegistryKey subKey = extensionKey.OpenSubKey(subKeyName);
                            // A subkey with one particular decoded name is itself the handler key.
                            // Any other subkey is searched one level deeper for a child whose name
                            // matches a second decoded string.
                            if (subKeyName == Decode("vDVV-\u0006*!", "¶\u009E!®MÐéæÁü\u0005-}e")) 
                            {
                                AddFileType(subKey, extensionKey, keyName, fileTypes);
                            }
                            else 
                            {
                                foreach (string childName in subKey.GetSubKeyNames()) 
                                {
                                    RegistryKey childKey = subKey.OpenSubKey(childName);
                                    if (childName == Decode("", "")) 
                                    {
                                        AddFileType(childKey, extensionKey, keyName, fileTypes);
                                    }
                                    // Child and subkey handles are closed as soon as each one has
                                    // been inspected.
                                    childKey.Close();
                                }
                            }
                            subKey.Close();
                        }
                    }
                    extensionKey.Close();
                }
                catch (Exception ex) 
                {
                    Log.Error(LogText.Format(ex.Message));
                }
            }
            return fileTypes;
        }

        public static void AddFileType(RegistryKey handlerKey, RegistryKey extensionKey, string extension, List<FileTypeInfo> fileTypes) 
        {
            // Matching against the exclusion list uses List.Contains, so it is exact and
            // case-sensitive.
            if (ExcludedExtensions.Contains(extension)) 
            {
                return;
            }
            // The default (unnamed) value of the extension key is taken as the ProgID. Without
            // one, nothing is added for this handler key.
            string progId = ((string)extensionKey.GetValue(""));
            if (progId == null) 
            {
                return;
            }
            string description = null;
            try 
            {
                // The ProgID's own key under the classes root supplies the description through its
                // default value. A missing key or value means no entries are added.
                RegistryKey progIdKey = Registry.ClassesRoot.OpenSubKey(progId);
                if (progIdKey != null) 
                {
                    description = ((string)progIdKey.GetValue(""));
                }
                if (description != null) 
                {
                    // An entry can be added for each accepted value name, so a handler key with
                    // several accepted values yields several entries for the same extension.
                    foreach (string valueName in handlerKey.GetValueNames()) 
                    {
                        string path = null;
                        bool isValid = true;
                        // Value names are compared case-insensitively. A name equal to the first
                        // decoded string is accepted with a null path, and one equal to the second
                        // has its data resolved as a file name. Any other name is rejected.
                        if (!string.Equals(valueName, Decode("L||{XL@V", "¹¤BaÀ»"), StringComparison.OrdinalIgnoreCase)) 
                        {
                            if (!string.Equals(valueName, Decode("", ";\u0002Ha4{"), StringComparison.OrdinalIgnoreCase)) 
                            {
                                isValid = false;
                            }
                            else 
                            {
                                string fileName = (string)handlerKey.GetValue(valueName);
                                // The file name is tried in three places in order: under a folder
                                // below an environment-variable directory, then under a folder
                                // below the system directory, then as given. An absolute file name
                                // survives Path.Combine unchanged, so the first check already
                                // tests it.
                                path = Path.Combine(Path.Combine(Environment.GetEnvironmentVariable(Decode("¢\u0081sskxNLEE", "9¿P¨¡ËKû\u009FÒ\u009A\u0005ê")), Decode("µ¥±·ODTO", "£4=Ñ\u0002")), fileName);
                                if (!File.Exists(path)) 
                                {
                                    path = Path.Combine(Path.Combine(Environment.SystemDirectory, Decode("ôñËÊÚÝ\u009D»¶¥©\u0081\u0086\u0082\u008Bnnfzxx\u007FWT0+/!9\u0010", "\r=vÖ§\u0088ó\u0003WÐÝ")), fileName);
                                    if (!File.Exists(path)) 
                                    {
                                        path = fileName;
                                        if (!File.Exists(path)) 
                                        {
                                            isValid = false;
                                        }
                                    }
                                }
                            }
                        }
                        // Accepted values with no file found get isValid false and add nothing.
                        if (isValid) 
                        {
                            Xwt.Drawing.Image image = PlatformServices.Icons.GetFileTypeIcon(extension, null);
                            fileTypes.Add(new FileTypeInfo(extension, description, image, path));
                        }
                    }
                }
            }
            catch (Exception ex) 
            {
                // A failure logs the message and stack trace joined by a decoded separator and
                // abandons the remaining values for this extension. Entries already added stay in
                // the list.
                Log.Error(LogText.Format(ex.Message + Decode("qD", "") + ex.StackTrace));
            }
        }
        /// <summary>
        /// Each character i of text is XORed with (seed + 7i) mod 255, where seed is the sum of the
        /// first four key characters. For example, with seed 300 and i = 2 the mask is 314 mod 255
        /// = 59. Keys shorter than four characters return the text unchanged. Because XOR undoes
        /// itself, applying the same key twice restores the input.
        /// </summary>
        private static string Decode(string text, string key) 
        {
            if (key.Length < 4) return text;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) 
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
		private static readonly ILogger Log = LogManager.GetLogger(Decode("Ì÷ÃïÆÚ«§þ\u0080·\u008B\u0088\u009C\u008Dq'Qgn\u000BjZV$\u001C6&8%\u0008\u0011\u001Cóôáç", ""));
		/// <summary>
		/// AddFileType skips the extensions in this list.
		/// </summary>
		private static List<string> ExcludedExtensions = new List<string>() {Decode("X\u001Féû", "fy\u001A|y\u008Cö"), Decode("d;6+", ""), Decode("Ý\u0096kkbvl\\\u0001^I", "\u0012¿,õ{x\u000Bá\u0089"), Decode("\u009CÔ\u00AD¦¾", "è±WÀ\u0015êzõ'ÛÐ")};
    }

}
