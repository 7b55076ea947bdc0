using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using Microsoft.Win32;
using System.Linq;
using Xwt.Drawing;

namespace WelreLio._x_x_xxxxxxxx_x_xx_xx___._xx_xx_xx___xx____xxx__
{
    class WindowsFileTypeAccessor : IFileTypeAccessor
    {
        static readonly _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger logger = _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("", "\u0006½-¬Eæ|%Ý¨"));

        static List<string> ignoredExtensions = new List<string> { Decode("/jbf", "T;ê\u0086@í$HÇ*\u001C(b"), Decode("\u0091¬£\u00A0", "Àª?\u0015ÕfÙv"), Decode("", "Õð<ÝB|z"), Decode("\u0084ÜÕÞ¶", "fÂù\u0087l") };

        public List<____x_xxxx_xx_x_xx_xx__> _xxxxxx_xx_______xx_x_xx()
        {
            List<____x_xxxx_xx_x_xx_xx__> fileTypes = new List<____x_xxxx_xx_x_xx_xx__>();
            foreach (var keyName in Registry.ClassesRoot.GetSubKeyNames())
            {
                try
                {
                    var extensionKey = Registry.ClassesRoot.OpenSubKey(keyName);
                    if (keyName.StartsWith(Decode("\n", "(&ñãØp\u000Bph\u0093")) && !keyName.StartsWith(Decode("\u0017,)%", "°\u001E=-8ïëÄ")))
                    {
                        foreach (var subKeyName in extensionKey.GetSubKeyNames())
                        {
                            var subKey = extensionKey.OpenSubKey(subKeyName);
                            if (subKeyName == Decode("ÍÍÉßÖ\u008F\u00AD¸", "D\u0098áßdWãÕ\u0092@ß"))
                            {
                                __xxxx_x__xxx_xx_xx___x_(subKey, extensionKey, keyName, fileTypes);
                            }
                            else
                            {
                                foreach (var childKeyName in subKey.GetSubKeyNames())
                                {
                                    var childKey = subKey.OpenSubKey(childKeyName);
                                    if (childKeyName == Decode("EuAG^w%0", "Íí®«àÎIö®"))
                                    {
                                        __xxxx_x__xxx_xx_xx___x_(childKey, extensionKey, keyName, fileTypes);
                                    }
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
                    logger._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(ex.Message));
                }
            }
            return fileTypes;
        }

        public static void __xxxx_x__xxx_xx_xx___x_(RegistryKey valuesKey, RegistryKey extensionKey, string extension, List<____x_xxxx_xx_x_xx_xx__> fileTypes)
        {
            if (ignoredExtensions.Contains(extension))
            {
                return;
            }
            string progId = (string)extensionKey.GetValue("");
            if (progId == null)
            {
                return;
            }
            string description = null;
            try
            {
                var progIdKey = Registry.ClassesRoot.OpenSubKey(progId);
                if (progIdKey != null)
                {
                    description = (string)progIdKey.GetValue("");
                }
                if (description != null)
                {
                    foreach (var valueName in valuesKey.GetValueNames())
                    {
                        string path = null;
                        bool isValid = true;
                        if (!string.Equals(valueName, Decode("áÃÑ¨\u008D»µ\u0085", "¡ü¢n\u009C\u0001G"), StringComparison.OrdinalIgnoreCase))
                        {
                            if (!string.Equals(valueName, Decode("d@\\Rp$!6", ""), StringComparison.OrdinalIgnoreCase))
                            {
                                isValid = false;
                            }
                            else
                            {
                                string fileName = (string)valuesKey.GetValue(valueName);
                                path = Path.Combine(Path.Combine(Environment.GetEnvironmentVariable(Decode("", "")), Decode("\u000C.(87ÌÌÇ", "")), fileName);
                                if (!File.Exists(path))
                                {
                                    path = Path.Combine(Path.Combine(Environment.SystemDirectory, Decode("\u009Anfi\u007FzxXKJ4\"#%.\u000C\u000C\u0018\u0014\u001AÚÙñöÒÅÑÃÛ¶", "; Þ¿\u008B(ai\u008C")), fileName);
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
                        if (isValid)
                        {
                            var icon = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.___xxx__xx__xx____x_x_(extension, default(int?));
                            fileTypes.Add(new ____x_xxxx_xx_x_xx_xx__(extension, description, icon, path));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(ex.Message + Decode("ÃÖ", "·ÜZ\u0001<É\u009A*ÛØÔ") + ex.StackTrace));
            }
        }
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
