/*
 * Keeps the state of one brain tile and loads its thumbnail in the background. The state is the
 * entry it shows, the hit rectangles of its small icons and its child widgets. The instance loader
 * awaits the static LoadThumbnailAsync. If an image comes back, it sets the image on thumbnailView
 * through Application.Invoke, so the widget is changed on the UI thread.
 */
using System;
using System.Threading.Tasks;
using WelreLio.Sys;
using WelreLio.Desktop;
using WelreLio.Model;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Tiles {
    public partial class BrainTile : Canvas {
        public const int TileSize = 256;
        public const int TileMargin = 20;

        BrainEntry brain;
        BrainProperties.Appearance appearance;
        bool useAlternateStyle;
        /// <summary>
        /// OnButtonPressed calls this with the current entry for a left single press outside all
        /// three icon areas.
        /// </summary>
        public Action<BrainEntry> OpenRequested;
        /// <summary>
        /// Set once by the constructor and read by OnButtonPressed, which tests press coordinates
        /// against these rectangles.
        /// </summary>
        Rectangle statusIconBounds;
        Rectangle shareIconBounds;
        Rectangle propertiesIconBounds;
        ColorDot colorDot;

        /// <summary>
        /// Static and shared by every tile, so the last tile to open the properties dialog decides
        /// which entry it shows.
        /// </summary>
        public static WelreLio.Model.BrainEntry SelectedBrain { get; set; }

        public Guid BrainId => brain.Id;
        public Guid HomeThoughtId => brain.HomeThoughtId;

        ImageView statusIcon;
        ImageView shareIcon;

        ImageView thumbnailView = new ImageView() ;

        async System.Threading.Tasks.Task LoadThumbnailAsync() {
            var image = await LoadThumbnailAsync(brain);
            if (image != null) {
                Xwt.Application.Invoke(() => {
                    thumbnailView.Image = image.WithSize(256);
                }, true);
            }
        }

        /// <summary>
        /// Adds the first four key characters into one char, then XORs each character i with (that
        /// sum + 7·i) % 255. For example, a key sum of 100 gives masks 100, 107 and 114 for the
        /// first three characters. The key must have at least four characters.
        /// </summary>
        private static string Decode(string encoded, string key) {
            char cons = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] genX = encoded.ToCharArray();

            for (int i = 0; i < genX.Length; i++) {
                genX[i] = (char)(genX[i] ^ ((cons + i * 7) % 255));
            }

            return new string(genX);
        }

    }
}
