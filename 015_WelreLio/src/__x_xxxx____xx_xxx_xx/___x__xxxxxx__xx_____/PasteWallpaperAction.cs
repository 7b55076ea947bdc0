/*
 * Offers pasting a wallpaper from the system clipboard. Every query rebuilds a WallpaperAction
 * descriptor from the current clipboard, and availability, title and execution all depend on
 * whether one exists. Image data is saved to a temporary JPEG, handed to the network and deleted,
 * while a Uri uses the first file path as is. Both paths then make the same two calls on each
 * server found for the network.
 */
using System;
using System.IO;
using WelreLio.______xx_xxxxx__xxx__xx_;
using Xwt;
using Xwt.Drawing;
using static WelreLio.__x___x___xx__x_x_xxxxx._xxxxxxxx_x__xx_xx__xxx_;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using static WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx__xx___x__xx__x____;
using WelreLio._xxx_____xx_x_x_xx__x;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
	/// <summary>
	/// Lets you paste a wallpaper from the system clipboard.
	/// </summary>
	[___xx__xxxxx_xxxx_x___xx("Edit.PasteWallpaper")]
	public class PasteWallpaperAction : _xxx_xx___xxxx___x_x__x
	{
		public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x ________x_xxx_x_x_xxxxxx)
		{
			// Enabled also needs an extra flag, while availability at 226 needs only the
			// descriptor.
			return GetWallpaperAction() != null && _xxx_xx___xxxx___x_x__x._xx_x_xx_xx_x_x_xxx____;
		}


		public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x ___x_xxxxx_xx_xxxx_xxxxx)
		{
			return GetWallpaperAction() != null;
		}


		public override string __x_x_xx_x__x___xx_x(____x______x__xx__x__x __xx__x_xx_x_x_xx___x_x_)
		{
			WallpaperAction act = GetWallpaperAction();
			if(act != null)
			{
				// A present descriptor supplies its own title, so image and Uri sources can be
				// labelled differently.
				return act.Title;
			}
			// The fallback title is used when the clipboard offers nothing usable.
			return _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("+\0\u001B\u0010ååö·", "Z[+\u0087\"D\u0092hÍï¦£ÚÊ") + _____xx_xxxxx____x___, 0
			);
		}

		private static string DecodeString(string encoded, string key)
		{
			char value = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (int)((value + i * 7) % 255));
			}
			return new string(array);
		}
		protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x ___x_x___x_x_xx__xx_)
		{
			// The descriptor is rebuilt at execution time, so the clipboard contents at that
			// moment decide what is applied. If nothing usable is there, the action does nothing.
			WallpaperAction wallpaper = GetWallpaperAction();
			if (wallpaper != null)
			{
				wallpaper.Apply();
			}
		}

		/// <summary>
		/// Pairs a title with a deferred apply callback. The private setters fix both once the
		/// object is built.
		/// </summary>
		private class WallpaperAction
		{
			public string Title { get; private set; }
			public Action Apply { get; private set; }

			public WallpaperAction(string title, Action apply)
			{
				Title = title;
				Apply = apply;
			}
		}

		private WallpaperAction GetWallpaperAction()
		{
			// When this flag is off, the method returns null without touching the clipboard.
			if (!_xxx_xx___xxxx___x_x__x.___xxx_xxxxx___xxx_x__x_)
			{
				return null;
			}

			__x_xx_xx_x_xx_x_x_x_x_ network = _xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx;
			WallpaperAction ret = null;
			// Image data is checked before Uri, so a clipboard holding both uses the image path.
			if (Clipboard.ContainsData(TransferDataType.Image))
			{
				// The lambda runs only on Apply, so the clipboard image is read at execution, not
				// when the descriptor is built.
				ret = new WallpaperAction(_xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", "ò\u000B{\u008EIz\u0012\u00A0¬ÑísSA>"), 0, false), () =>
				{
					Image aWiImage = Clipboard.GetImage();
					string fileName = DecodeString("", "¶1ÝÐ\u0003");
					string tempPath = __xx_x___xx_xxx_x____x._x_xxx____x_____xxxxx_xx._x__x__x_xx____xxx__xx_x(fileName);
					// The temporary file must exist while the network call at the next line reads
					// it. It is deleted right after that call.
					aWiImage.Save(tempPath, ImageFileType.Jpeg);
					((_x_x_xx__x_____xxx_xx_)network).______xxx_x_x__x___x_x(tempPath);
					File.Delete(tempPath);
					// Each server returned for the network gets the same two calls, in this order.
					foreach (_x_x_xx__x_____xxx_xx_ iServer in __xx_x___xx_xxx_x____x.__x_x_____x_x_xxx__x___x._xxx_x_______x_xx_x_(((_x_x_xx__x_____xxx_xx_)network)._x_x_xxx__xx__xx__x_xxx_._____xxx______xx_x__x___))
					{
						iServer._xx_x_x___x_xxxx__xxx__.__x_x__xxxxx__x__x____x(true);
						iServer._xx_x_x___x_xxxx__xxx__._xx_x__x__xx_x__x___x_x_();
					}
				});
			}
			else if (Clipboard.ContainsData(TransferDataType.Uri))
			{
				// temporary solution to be able to use the image if it is being copied from a browser
				try
				{
					// An empty file list makes files[0] throw, and the catch then turns this case
					// into no descriptor.
					string[] files = __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._x_xx_x_x____xx____x_xx_();
					if (______x__x_xxx_x____x_.___x__x_____x_x_x___xx_x(files[0]))
					{
						ret = new WallpaperAction(_xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", ""), 0, false), () =>
						{
							((_x_x_xx__x_____xxx_xx_)network).______xxx_x_x__x___x_x(files[0]);
							foreach (_x_x_xx__x_____xxx_xx_ iServer in __xx_x___xx_xxx_x____x.__x_x_____x_x_xxx__x___x._xxx_x_______x_xx_x_(((_x_x_xx__x_____xxx_xx_)network)._x_x_xxx__xx__xx__x_xxx_._____xxx______xx_x__x___))
							{
								iServer._xx_x_x___x_xxxx__xxx__.__x_x__xxxxx__x__x____x(true);
								iServer._xx_x_x___x_xxxx__xxx__._xx_x__x__xx_x__x___x_x_();
							}
						});
					}
				}catch(Exception)
				{
					// Any exception in the Uri branch leaves the action unavailable instead of
					// failing the query.
					ret = null;
				}
			}
			return ret;
		}
	}
}
