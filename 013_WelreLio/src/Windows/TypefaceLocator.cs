/*
 * Finds the directory holding a requested typeface, mapping the italic flag to a SkiaSharp slant.
 * FontLocator returns either a file path, whose parent directory is returned, or for custom fonts
 * a manifest resource name, whose stream is copied into a per-font directory that is returned
 * instead. Register adds this instance to the shared TypefaceRegistry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using SkiaSharp;

namespace WelreLio.Windows
{
    using Ixlerio.Fonts;
    using WelreLio.Common;
    using WelreLio.Desktop;
    using WelreLio.Windows.Platform;

    internal sealed class TypefaceLocator : ITypefaceLocator
    {
        public string GetTypefaceDirectory(string fileName, int weight, int stretch, bool italic, bool monospace)
        {
            string res = FontLocator.Locate(fileName, weight, stretch,
                italic ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright,
                monospace, out bool isCustom);

            if (isCustom)
            {
                Assembly assembly = FontLocator.GetResourceAssembly();
                res.Substring(res.LastIndexOf(Decode("¡", "üýµ1")));
                string tempPath = DesktopHost.Paths.GetFontDirectory(fileName);
                Directory.CreateDirectory(tempPath);

                // The resource name becomes the file name, and FileMode.Create overwrites any copy
                // from an earlier call.
                string filePath = Path.Combine(tempPath, res);
                using (Stream resourceStream = assembly.GetManifestResourceStream(res))
                using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
                    resourceStream.CopyTo(fileStream);

                return tempPath;
            }

            return Directory.GetParent(res).FullName;
        }

        public bool IsCustomTypeface(string familyName) => FontLocator.IsCustomFont(familyName);

        internal void Register() => TypefaceRegistry.Instance.Register(this);

        private static string Decode(string input, string key)
        {
            // Character i is XORed with (seed + 7i) % 255, with seed the char sum of the first
            // four key characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
