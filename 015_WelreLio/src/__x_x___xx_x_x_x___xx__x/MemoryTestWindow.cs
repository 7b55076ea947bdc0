/*
 * Builds a window for exercising widget creation and teardown while showing memory use. The
 * constructor stacks an input-disabled status entry, five buttons and a yellow test area in a
 * vertical box. Each button either refills the test area with nested boxes, a hundred buttons or a
 * scroll view, or toggles repeated file loading. A callback registered with the value 50 loads
 * files while loading is on and rewrites the status line with counters and the managed heap size.
 * ClearTestArea runs before each refill so the previous widgets, scroll view and box references
 * are released.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;
using HEntry = WelreLio.__x_x___xx_x_x_x___xx__x._xx__x_x__x_x__xx;
using HButton = WelreLio.__x_x___xx_x_x_x___xx__x._xx__x___x__x_x__x__x_xx;
using HScrollView = WelreLio.__x_x___xx_x_x_x___xx__x._x_x_xx__x_x_x_x_xx_xx_x;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class MemoryTestWindow : Xwt.Window
    {
        HEntry 
            statusEntry
            ;
        /// <summary>
        /// Counts iterations of LoadTestFile that reached the helper call; never reset.
        /// </summary>
        int loadCount;
        /// <summary>
        /// Counts every box AddNestedBox creates, across all fills, since ClearTestArea does not
        /// reset it.
        /// </summary>
        int boxCount;
        /// <summary>
        /// Flipped by the toggle button and read by the periodic callback, so loading starts or
        /// stops on the callback's next run.
        /// </summary>
        bool loadingEnabled = false;
        private HBox testArea;
        /// <summary>
        /// Incremented after each nested fill; its parity picks the colour pair, so consecutive
        /// fills alternate between red/blue and green/purple.
        /// </summary>
        private int fillPass;
        private const bool IsDebugWindow = true;
        /// <summary>
        /// Kept so ClearTestArea can dispose the current scroll view; null when none is shown.
        /// </summary>
        private ScrollView scrollView;
        string testFilePath = "___X_X_X_XX__XXXX_X_XX_X_XXX_X___X___XX_X__XXXXXXX_XXX_XX_____X______X_XX_X___X___X_X_X_X___X_X__X";
        /// <summary>
        /// Holds a reference to each nested box until the next clear.
        /// </summary>
        private List<Widget> createdBoxes = new List<Widget>();
        public MemoryTestWindow()
        {
            Title = Decode("8\u0019îåãá¿òÈÇÏâ\u008D¹¶²\u008A\u008B", "$w\u008CM\tlK\\");
            var vbox = new VBox();
            Content = vbox;
            statusEntry = new HEntry
            {
                Sensitive = false
            };

            vbox.PackStart(statusEntry);

            var toggleLoadingButton = new HButton
            (Decode("ThirpF\nxU^!(t\u0018\u0010\u000C\u0011\u0003\u0017êâ", "k¯\u0008Ü\n"));
            vbox.PackStart(toggleLoadingButton);
            toggleLoadingButton.Clicked += (sender, e) =>
            {
                loadingEnabled = !loadingEnabled;
            };
            var clearButton = new HButton
            (
                   "________X___X_X____X_____X___XXX____X______XX___XXX_____X_XXXX______X__X_XXXX____XXXXXXXXXXXX"
            );

            vbox.PackStart(clearButton);
            clearButton.Clicked += (sender, e) =>
            {
                ClearTestArea();
                // Forces a blocking collection right after clearing, so the next status reading
                // reflects the released widgets.
                GC.Collect(99, GCCollectionMode.Forced, true);
            };

            var nestedBoxesButton
                = new HButton("_X_XX___X__xxx_xx_X_____X_x_x___x_x__xx_x___x___x_xxx_");
            vbox.PackStart(nestedBoxesButton);
            nestedBoxesButton.Clicked += (sender, e) =>
            {
                FillNestedBoxes();
            };
            var buttonsButton = new HButton
            (Decode("Jbr\u007FQI\u0013s,)(3}&\u001E\u0006\rïéý", "ó#¸9l_s\u0085HåT="));
            vbox.PackStart(buttonsButton);
            buttonsButton.Clicked += (sender, e) =>
            {
                AddButtons();
            };

            var scrollViewButton = new HButton
            (Decode("&\u001E\u0016\u001Bõí¯ÅþÖÄÞÕà\u0086¼°½ÃÂ\u0089É0.", "SbéÅ¨|¡¨\u0085Á¡\u000E"));
            vbox.PackStart(scrollViewButton);
            scrollViewButton.Clicked += (sender, e) =>
            {
                // Local to each click, so every click starts counting from zero.
                int loopCount = 0;
                ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(100, () =>
                {
                    ShowScrollView();
                    loopCount++;
                    Console.WriteLine(Decode("pH$);3}\u0017\u0008\0\u0016ìë®ôîÆË\u0091", "\u0082x\u00026e") + loopCount.ToString());

                    // The callback returns false from its tenth run onward.
                    return loopCount < 10;
                });

            };
            
            testArea = new HBox
            {
                WidthRequest = 1000,
                HeightRequest = 800,
                ExpandVertical = true,
                ExpandHorizontal = true,
            };
            testArea.BackgroundColor = Colors.Yellow;

            vbox.PackStart(testArea);
            Show();

            // Each run loads 20 files when loading is enabled, then refreshes the status text; it
            // always returns true.
            ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(50, () =>
            {

                if (loadingEnabled)
                {
                    LoadTestFile(20);
                }


                statusEntry.Text = Decode("ÔÉÊÕÜ³ý", "l:E±{wÞÉ") + loadCount + Decode("F/\u001B\u0003çúª", "uck\"µõk\u0002±^2")
                + boxCount + Decode("ÉÝ×\u0093c`4nQLT\u0017\u0003e", "C{ZÐRBrwj\u0016")
                + GC.GetTotalMemory(forceFullCollection: false);
                return true;
            });
        }
        void AddButtons()
        {
            // Clearing first makes the hundred buttons replace the current content instead of
            // adding to it.
            ClearTestArea();
            for (int i = 0; i < 100; i++)
            {
                
                Button 
                    button = new HButton
                    (__x_xx___x__xxx____xx_._xx__x_xx_x____xx_____._xx__x_xxx_xx______xxxxx(Decode("WbtZmGDZ\u0015\u0006,#<*\n\u001C]3ìéèóî\u008AêÐÖµ³à¥²\u0084", "\u0089O\u001E\u000CKy")));

                testArea.PackStart(button);
            }
        }
        void ShowScrollView()
        {
            ClearTestArea();
            scrollView = new HScrollView
            {
                Content = new HButton(Decode("ö\u00A0µ", "g!ÌiÄ9;"))
            };
            // Stored in the field before packing, so the next ClearTestArea disposes it.
            testArea.PackStart(scrollView, true);
        }
        void FillNestedBoxes()
        {
            ClearTestArea();
            // Depth 100 gives a chain of 100 boxes, each packed inside the previous one.
            AddNestedBox(testArea, 100);
            fillPass++;

        }

        void ClearTestArea()
        {
            testArea.Clear();
            if (scrollView != null)
            {
                scrollView.Dispose();
                scrollView = null;
            }
            createdBoxes.Clear();
        }

        /// <summary>
        /// XORs each character with a mask. The first four key characters are summed into a 16-bit
        /// seed, and character i uses (seed + 7i) % 255, because % binds tighter than ^, so masks
        /// run from 0 to 254. With seed 250, character 0 uses 250 and character 1 uses 257 % 255 =
        /// 2. Keys shorter than four characters throw, and decoding twice with the same key
        /// restores the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }



        void AddNestedBox(Box parent,
            int depth)
        {
            Xwt.HBox box = new Xwt.HBox
            {
                Margin = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                WidthRequest = parent.WidthRequest - 2,
            };
            createdBoxes.Add(box);
            boxCount++;

            // Within a pair, depth parity alternates the colour; depth 100 is even, so the
            // outermost box of the first fill is red.
            if (fillPass % 2 == 0)
            {

                if (depth % 2 == 0)
                    box.BackgroundColor = Colors.Red;
                else
                    box.BackgroundColor = Colors.Blue;
            }
            else
            {
                if (depth % 2 == 0)
                    box.BackgroundColor = Colors.Green;
                else
                    box.BackgroundColor = Colors.Purple;
            }
            // Every box subscribes, so one resize of the chain can raise the handler once per box.
            box.BoundsChanged +=
               OnBoxBoundsChanged;

            parent.PackStart(box);

            // Decremented before the check, so depth 1 adds one box and stops, and depth 100
            // yields exactly 100 boxes.
            depth--;

            if (depth > 0)
                AddNestedBox(box, depth);
        }

        void OnBoxBoundsChanged(object sender,
                      EventArgs e)
        {
            // Decodes a one-character string and discards its first character; the handler does
            // nothing else.
            _ = Decode("\u0096", "£\\}zE\u0005©û\u0017(d´Ä")[0];
        }
        void LoadTestFile(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Checked on every iteration; a missing file logs a message and ends the whole
                // batch without counting.
                if (!File.Exists(testFilePath))
                {
                    Console.WriteLine(@"XXXX : " + testFilePath + Decode("aeo%8\u0010K\u001B\u0014áàëÅý×Â\u0091ÈÍ©½±©\u008E\u0090", "\u0088¸¦Y\t%Id¶båç¸$"));
                    return;
                }
                // The helper's result is touched only through GetType and then dropped.
                __x_xx___x__xxx____xx_._xx__x_xx_x____xx_____.__x_xxx__xxx____xx___xx_(testFilePath, null).GetType();

                // Counted only after the helper returns, so a load that throws is not counted.
                loadCount++;
            }

        }
    }
}
