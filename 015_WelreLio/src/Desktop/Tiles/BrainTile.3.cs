/*
 * Resolves and loads a brain's thumbnail and handles presses on a tile. Loading asks the brain
 * service for the path when the entry is available and otherwise uses the path stored on the
 * entry. An image that fails to load is logged and its file deleted. Presses are routed by
 * position to the properties dialog or to OpenRequested.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Long = System.Int64;
using WelreLio.Sys;
using WelreLio.Desktop;
using WelreLio.Model;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Tiles {
    public partial class BrainTile : Xwt.Canvas {

        public static async Task<Image> LoadThumbnailAsync(BrainEntry brainEntry) {
            if (brainEntry == null) {
                return null;
            }

            // Only available entries go through the service. Unavailable ones fall back to
            // whatever path the entry already carries.
            var thumbnailPath = brainEntry.IsAvailable
                    ? await DesktopApp.BrainService.GetThumbnailPathAsync(brainEntry)
                    : brainEntry.ThumbnailPath;

            Image thumbnail = null;
            if (File.Exists(thumbnailPath)) {
                try {
                    thumbnail = DesktopApp.Images.LoadImage(thumbnailPath, -1, -1);
                }
                catch (Exception ex) {
                    // The warning includes the failing path and the full exception text.
                    Log.WarnThrottled(
                        WelreLio.Diagnostics.Logging.TextFormatter.Format(string.Concat(Decode("û½¯¶ª\u0095\u0081\u0080\u0098Ýicr~HFH\u0016I,>?;\u000E\u0006\u0007\u0019\\®ª÷ñóÃ\u008DÃÒ®¥ðµ»Å\u0088\u0096\u0096g}us>C^\\Wa", "K\u008B5²\u0008ý(áÏ"), thumbnailPath, Decode("", "Í¶¥·\u0006«"), $"{ex}"), Array.Empty<object>())
                        , 180);

                    // Removing the unreadable file means a later load of the same path finds no
                    // file and returns null instead of failing again.
                    File.Delete(thumbnailPath);
                }
            }
            // Null when the entry is null, when the file does not exist, or when loading threw.
            return thumbnail;
        }

        private void OnButtonPressed(object sender, ButtonEventArgs args) {
            // The press is marked handled before any check, so even ignored presses on unavailable
            // tiles stop here.
            args.Handled = true;

            if (!brain.IsAvailable) {
                return;
            }

            // Manage double press: open the properties.
            if (InputHelper.IsDoublePress(args)) {
                // Checked before the left-button test, so a double press opens properties whatever
                // the icon position.
                SelectedBrain = brain;
                BrainPropertiesDialog.Open();
                return;
            }

            // Only left button press.
            if (args.Button == PointerButton.Left && args.MultiplePress == 1) {
                // if the click is on the status,icon : it does not propagate.
                if (statusIconBounds.Contains(args.X, args.Y) || shareIconBounds.Contains(args.X, args.Y)) {
                }
                else if (propertiesIconBounds.Contains(args.X, args.Y)) {
                    SelectedBrain = brain;
                    BrainPropertiesDialog.Open();
                }
                else {
                    // Reached only when the press falls outside the share, status and properties
                    // rectangles.
                    OpenRequested.Invoke(brain);
                }
            }
        }

        static readonly WelreLio.Diagnostics.Logging.ILogger Log =
            WelreLio.Diagnostics.Logging.LogManager.GetLogger(Decode("\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V=ôìýõîÀÃÃ÷±©¾", "¶\u009EéÈ\u0091Üßé"));

    }

}
