/*
 * Sets the brain's wallpaper from the clipboard. The source is either image data or the first URI
 * when it points to an image file. GetWallpaperItem inspects the clipboard and returns a
 * WallpaperItem holding a display name and a deferred Apply action, or null. Each of CanExecute,
 * IsAvailable, GetMenuText and Execute builds a fresh item, so all of them follow the clipboard at
 * the moment of the call. Applying the item sets the wallpaper and refreshes the image of every
 * thought that uses the same image file.
 */
using System;
using System.Text;
using WelreLio.Core;
using WelreLio.Model;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.BrainTool.Operations.Edit
{
    [MenuName("Edit.PasteWallpaper")]
    public class PasteWallpaperOperation : OperationBase
    {
        #region implemented abstract members of OperationBase

        public override bool CanExecute(IOperationArguments args)
        {
            // Availability plus write access; the item is built again here rather than reused.
            return GetWallpaperItem() != null && IsBrainWriteable;
        }

        /// <summary>
        /// Can we execute this op.
        /// </summary>
        /// <param name="args">Op arguments.</param>
        /// <returns><c>true</c> if op can be executed; otherwise, <c>false</c>.</returns>
        public override bool IsAvailable(IOperationArguments args)
        {
            return GetWallpaperItem() != null;
        }

		public override string GetMenuText(IOperationArguments args)
        {
            WallpaperItem wallpaper = GetWallpaperItem();
            if (wallpaper != null)
            {
				// When a paste is possible, the menu shows the item's own name.
				return wallpaper.Name;
            }
            return TheResourceHelper.GetString(Decode("", "È¥£²\u0091zØøÂ\u0014(²!") + MenuKeySuffix, 0, false);
        }

        /// <summary>
        /// Execute the specified operation.
        /// </summary>
        /// <param name="args">Op arguments</param>
        protected override void Execute(IOperationArguments args)
        {
            // The item is rebuilt at execution time, so it reflects the clipboard as it is now,
            // not as it was when the menu was drawn.
            WallpaperItem wallpaper = GetWallpaperItem();
            if (wallpaper != null)
            {
                wallpaper.Apply();
            }
        }

        WallpaperItem GetWallpaperItem()
        {
            // With no brain open there is nothing to apply, so null also makes the operation
            // unavailable.
            if (!IsBrainOpen)
            {
                return null;
            }
            // The model is captured in a local so the Apply lambdas use the model that was current
            // when the item was built.
            IModelObject model = Model;
            WallpaperItem item = null;
            // Image data is checked before URIs, so it wins when the clipboard holds both.
            if (Clipboard.ContainsData(TransferDataType.Image))
            {
                item = new WallpaperItem(TheResourceHelper.GetString(Decode("", ""), 0, false), () =>
                    {
                        // The image is fetched only when Apply runs, not when the item is built.
                        Image image = Clipboard.GetImage();

                        string filePart = Decode("8\u000E\u0005\táï²ÎÁËÂÅÝ³¯£ö¯\u0088\u008A", "jîV¸h;u,+j\u0016");
                        // The image is written to a temporary JPEG file, passed to SetWallpaper,
                        // and deleted right after. The model must therefore be done with the path
                        // by the time SetWallpaper returns.
                        string filePath = DesktopServices.TempFiles.GetPath(filePart);
                        image.Save(filePath, ImageFileType.Jpeg);
                        model.SetWallpaper(filePath);
                        System.IO.File.Delete(filePath);
                        // Thoughts whose image file matches the new wallpaper file have their
                        // cached image invalidated and set active again.
                        foreach (IModelObject thought in DesktopServices.ThoughtFinder.FindByImageFile(model.Wallpaper.ImageFile))
                        {
                            thought.Image.InvalidateCache(true);
                            thought.Image.SetAsActive();
                        }
                    });
            }
            else if (Clipboard.ContainsData(TransferDataType.Uri))
            {

                // Any exception while reading URIs leaves item null, so the operation is
                // unavailable and no error is raised.
                try
                {
                    string[] uris = DesktopServices.UriClipboard.Read();

                    // Only the first URI is considered; later URIs are ignored even if they are
                    // images.
                    if (ClipboardHelper.IsImageFile(uris[0]))
                    {
                        item = new WallpaperItem(TheResourceHelper.GetString(Decode("\u000F,>\"p5\r\0\u000EäßîúñÔÊÂÜ²", "Ò¨ÚëP\u000CªL9þ"), 0, false), () =>
                           {
                               model.SetWallpaper(uris[0]);

                               foreach (IModelObject thought in DesktopServices.ThoughtFinder.FindByImageFile(model.Wallpaper.ImageFile))
                               {
                                   thought.Image.InvalidateCache(true);
                                   thought.Image.SetAsActive();
                               }
                           });
                    }
                }
                catch (Exception)
                {
                    item = null;
                }
            }

            return item;
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

		/// <summary>
		/// Pairs a display name with a deferred action; the private setters fix both at
		/// construction.
		/// </summary>
		private class WallpaperItem
		{
			public string Name
			{
				get;
				private set;
			}

			public Action Apply
			{
				get;
				private set;
			}

			public WallpaperItem(string name, Action apply)
			{
				Name = name;
				Apply = apply;
			}
		}

        #endregion
    }
}
