/*
 * Resolves a directory holding a requested font through FontLibrary. When the lookup reports a
 * match, the returned name is read as an embedded resource of FontLibrary's assembly, copied into
 * a per-family font directory, and that directory is returned; otherwise the returned value is
 * treated as a file path and its parent directory is returned. Release removes this instance from
 * TypefaceLocators.Shared.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using WelreLio.Core.Diagnostics;
using WelreLio.Core;
using SkiaSharp;

namespace WelreLio.WinApp
{
	internal sealed class SkTypefaceLocator : ITypefaceLocator
	{
		public string GetTypefaceDirectory(string familyName, int weight, int width, bool italic, bool allowFallback)
		{
			var filename = Ixlerio._xx_x_xx____x_xxxx___x_.FontLibrary.GetTypefacePath(
				familyName,
				weight,
				width,
				italic ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright,
				allowFallback,
				out bool found);

			if (found)
			{
				var assembly = Ixlerio._xx_x_xx____x_xxxx___x_.FontLibrary.GetAssembly();
				filename.Substring(filename.LastIndexOf(Decode("ò", "")));
				var path = WelreLio.Desktop.DesktopEnvironment.Paths.GetFontDirectory(familyName);

				Directory.CreateDirectory(path);

				var localFilename = Path.Combine(path, filename);

				// The same name serves as the resource name and the local file name, and
				// FileMode.Create overwrites any earlier copy on each call.
				using (var stream = assembly.GetManifestResourceStream(filename))
				using (var file = new FileStream(localFilename, FileMode.Create))
				{
					stream.CopyTo(file);
				}

				return path;
			}
			else
			{
				// For a path with no parent directory, Directory.GetParent returns null and this
				// line throws.
				return Directory.GetParent(filename).FullName;
			}
		}

		public bool HasTypeface(string familyName)
		{
			return Ixlerio._xx_x_xx____x_xxxx___x_.FontLibrary.HasFamily(familyName);
		}

		private static string Decode(string text, string key)
		{
			char keyToo = (char)((int)key[0] + (char)key[1] + (char)key[2] + (char)key[3]);
			char[] outp = text.ToCharArray();
			for (int i = 0; i < outp.Length; i++)
			{
				outp[i] = (char)(outp[i] ^ ((keyToo + i * 7) % 255));
			}

			return new string(outp);
		}

		#region IDisposable Support

		internal void Release()
		{
			WelreLio.WinApp.Platform.TypefaceLocators.Shared.
				 Remove(this);
		}


		#endregion
	}
}
