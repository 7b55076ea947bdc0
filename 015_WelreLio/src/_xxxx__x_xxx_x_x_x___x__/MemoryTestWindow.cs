/*
 * A window for exercising widget and image memory use: buttons fill a yellow test area with 100
 * nested boxes, 100 buttons or a scroll view, or clear it and force a garbage collection. Every
 * builder first calls ClearTestArea, which empties the area, disposes the current scroll view and
 * drops the references held in nestedBoxes. A recurring timer started in the constructor loads
 * images while the toggle is on, then writes the load and box counts and the managed heap size
 * into a disabled entry. Text literals pass through Decode, an XOR with a mask derived from a key.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__ {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using Xwt;
    using Xwt.Drawing;
    
    
    public class MemoryTestWindow : Window {
        
        private TextEntry statusEntry;

        /// <summary>
        /// Counts successful image loads only, since LoadImages returns before incrementing when
        /// the file is missing.
        /// </summary>
        private int imageLoadCount;

        /// <summary>
        /// Cumulative across nest runs: ClearTestArea never resets it, while nestedBoxes is
        /// emptied.
        /// </summary>
        private int boxCount;

        private bool imageLoadingEnabled;

        private HBox testArea;

        /// <summary>
        /// Its parity picks the colour pair in AddNestedBox; it is incremented only after a tree is
        /// built, so the first tree is red and blue and the second is green and purple.
        /// </summary>
        private int nestRunCount;

        private const bool DebugOnly = true;

        /// <summary>
        /// Kept so that ClearTestArea can dispose the current scroll view; null when none exists.
        /// </summary>
        private ScrollView scrollView;

        private string imagePath = Decode(
                "#FiDZ\\\u0019U,>51OI:\u001D\u0019Áøðññ\u0089Û\u008D\u0094\u0096¬½§²\u0084\u0098\u0096\u0089-\\crl\n|RS/<*2}7\0\u000BWê÷é", 
                "iÖrY\u0097\u009F;");

        private System.Collections.Generic.List<Widget> nestedBoxes = new System.Collections.Generic.List<Widget>();

        public MemoryTestWindow() {
            base.Title = Decode("", "");
            VBox mainBox = new VBox();
            base.Content = mainBox;
            this.statusEntry = new __x_xxx__x__x_x__xxxxx_x{
                    Sensitive = false,};
            mainBox.PackStart(this.statusEntry);
            _xxx___x__xx_xx_xxxxx_xx toggleButton = new _xxx___x__xx_xx_xxxxx_xx(Decode(
                        "", 
                        "\x009Eû¬\x001BBºÓÛÏ"));
            mainBox.PackStart(toggleButton);
            toggleButton.Clicked += delegate (object sender, EventArgs e) {
                this.imageLoadingEnabled = !this.imageLoadingEnabled;
            };
            _xxx___x__xx_xx_xxxxx_xx collectButton = new _xxx___x__xx_xx_xxxxx_xx(Decode(
                        "ãËËÔÎã\u009E´««Æ¬\u0086\u009Eb*78XG_VZ%,p\u00141\t\0\u0016\u0019õ", 
                        "F(oÂ\x009FFÔ"));
            mainBox.PackStart(collectButton);
            collectButton.Clicked += delegate (object sender, EventArgs e) {
                this.ClearTestArea();
                // A forced, blocking collection that also compacts, run after the test area has
                // been emptied so its widgets can be reclaimed.
                System.GC.Collect(99, System.GCCollectionMode.Forced, true);
            };
            _xxx___x__xx_xx_xxxxx_xx nestButton = new _xxx___x__xx_xx_xxxxx_xx(Decode(
                        "", 
                        "\x0091È/Ìm÷vg¡ê"));
            mainBox.PackStart(nestButton);
            nestButton.Clicked += delegate (object sender, EventArgs e) {
                this.AddNestedBoxes();
            };
            _xxx___x__xx_xx_xxxxx_xx buttonsButton = new _xxx___x__xx_xx_xxxxx_xx(Decode(
                        "", 
                        "\x0096X\x009DP¤É"));
            mainBox.PackStart(buttonsButton);
            buttonsButton.Clicked += delegate (object sender, EventArgs e) {
                this.AddManyButtons();
            };
            _xxx___x__xx_xx_xxxxx_xx scrollButton = new _xxx___x__xx_xx_xxxxx_xx(Decode(
                        "", 
                        ""));
            mainBox.PackStart(scrollButton);
            scrollButton.Clicked += delegate (object sender, EventArgs e) {
                // Declared inside the click handler, so each click gets its own counter for its
                // own timer callbacks.
                int runs = 0;
                _xx_x_x______x____xx__.TimeoutInvoke(100, delegate {
                    this.AddScrollView();
                    int previousRuns = runs;
                    runs = (previousRuns + 1);
                    Console.WriteLine((Decode(
                                    "©\x0083\x009Dask5o@X^TSf,&>\x0003I", 
                                    "í»Æz#¹SÅÍî\x008A") + runs.ToString()));
                    // False once this click's counter reaches 10, after the tenth scroll view has
                    // been built.
                    return (runs < 10);
                });
            };
            this.testArea = new HBox{
                    WidthRequest = 1000,
                    HeightRequest = 800,
                    ExpandVertical = true,
                    ExpandHorizontal = true,};
            this.testArea.BackgroundColor = Colors.Yellow;
            mainBox.PackStart(this.testArea);
            base.Show();
            // The timer starts only after Show. Each tick loads 20 images if the toggle is on and
            // always refreshes the status line.
            _xx_x_x______x____xx__.TimeoutInvoke(50, delegate {
                if (this.imageLoadingEnabled) {
                    this.LoadImages(20);
                }
                this.statusEntry.Text = (Decode(
                            "Kdqp{V\x0016", 
                            "") + 
                        (this.imageLoadCount + 
                        (Decode(
                            "\x0084éÝÁ¥´ô", 
                            "\x0007nëCd\x009D\x000B(\\÷É\x007FCw") + 
                        (this.boxCount + 
                        (Decode(
                            "*<8rC@\x0014N1,4wcE", 
                            "") + 
                        System.GC.GetTotalMemory(false).ToString())))));
                return true;
            });
        }

        private void AddManyButtons() {
            this.ClearTestArea();
            // Each of the 100 controls gets the result of the Images call as its argument;
            // boxCount is not changed here.
            for (int i = 0; (i < 100); i++) {
                _xxx___x__xx_xx_xxxxx_xx button = new _xxx___x__xx_xx_xxxxx_xx(_x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx(Decode(
                                "ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006f[\\#.!w!\u0005\u0001\0\u0008\u00ADúÿÿ", 
                                "è88^¦")));
                this.testArea.PackStart(button);
            }
        }

        private void AddScrollView() {
            this.ClearTestArea();
            this.scrollView = new _x__x__xxx__xx__x___xx_x{Content = new _xxx___x__xx_xx_xxxxx_xx(Decode(
                            "gSD", 
                            "l\x0006Isøé")),};
            // The second argument asks the test area to let the scroll view expand into its free
            // space.
            this.testArea.PackStart(this.scrollView, true);
        }

        private void AddNestedBoxes() {
            this.ClearTestArea();
            this.AddNestedBox(this.testArea, 100);
            this.nestRunCount = (this.nestRunCount + 1);
        }

        private void ClearTestArea() {
            // Clear removes the children, but only the scroll view is disposed explicitly.
            this.testArea.Clear();
            if ((this.scrollView != null)) {
                this.scrollView.Dispose();
                this.scrollView = null;
            }
            this.nestedBoxes.Clear();
        }

        /// <summary>
        /// Recurses until depth reaches zero, so a call with 100 creates 100 boxes, each nested in
        /// the one before. Each box requests 2 less width than its parent: under the 1000-wide test
        /// area the widths run 998, 996, and so on down to 800 for the innermost.
        /// </summary>
        private void AddNestedBox(Box parent, int depth) {
            HBox box = new HBox{
                    Margin = 1,
                    ExpandVertical = true,
                    ExpandHorizontal = true,
                    WidthRequest = (parent.WidthRequest - 2),};
            this.nestedBoxes.Add(box);
            this.boxCount = (this.boxCount + 1);
            // Colour depends on the run parity and on depth before it is decremented: on an even
            // run, depth 100 gives red and depth 99 gives blue.
            if (((this.nestRunCount % 2) == 0)) {
                if (((depth % 2) == 0)) {
                    box.BackgroundColor = Colors.Red;
                }
                else {
                    box.BackgroundColor = Colors.Blue;
                }
            }
            else {
                if (((depth % 2) == 0)) {
                    box.BackgroundColor = Colors.Green;
                }
                else {
                    box.BackgroundColor = Colors.Purple;
                }
            }
            // Every nested box shares this handler, so it runs on each bounds change of each box.
            box.BoundsChanged += this.OnBoxBoundsChanged;
            parent.PackStart(box);
            depth--;
            if ((depth > 0)) {
                this.AddNestedBox(box, depth);
            }
        }

        private static string Decode(string text, string key) {
            // Keys shorter than four characters leave the text unchanged.
            if (key.Length < 4) return text;
            // The sum of the first four key characters is truncated to 16 bits by the char cast.
            char seed = ((char)((((key[0] + key[1]) 
                            + key[2]) + key[3])));
            char[] chars = text.ToCharArray();
            for (int i = 0; (i < chars.Length); i++) {
                // The mask is recomputed per position and stays in 0..254; for example, a seed of
                // 300 at i = 2 gives (300 + 14) % 255 = 59. XOR is its own inverse, so the same
                // key both encodes and decodes.
                chars[i] = ((char)((chars[i] 
                            ^ ((seed 
                            + (i * 7)) % 255))));
            }
            return new string(chars);
        }

        private void OnBoxBoundsChanged(object sender, EventArgs e) {
            // The key is long enough for decoding, and the one-character text makes index 0 valid;
            // the character is discarded.
            _ = Decode(
                    "í", 
                    "Ê\x0096\x0085¥-VËµ")[0];
        }

        private void LoadImages(int count) {
            for (int i = 0; (i < count); i++) {
                // The file is checked again on every iteration. A missing file logs the path and
                // ends the whole batch.
                if ((File.Exists(this.imagePath) == false)) {
                    Console.WriteLine((Decode(
                                    "ò¬ê¸µ¾\u0081\u0088Ô\x009Djft8yIXZ_b($w", 
                                    "ú{\x0017/q4\x000F%ù") + 
                                (this.imagePath + Decode(
                                    "", 
                                    ""))));
                    return;
                }
                _x_xx__xx__x_xxx___x_xx_.Images._x___xx___x__x__xxxxxxx(this.imagePath, default(int?)).GetType();
                imageLoadCount++;
            }
        }
    }
}
