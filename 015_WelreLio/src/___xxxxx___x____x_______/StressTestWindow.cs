/*
 * Builds a window whose buttons fill a yellow test area with deeply nested boxes, a hundred
 * buttons or a scroll view, and each of these actions first empties the area through
 * ClearTestArea. A callback registered at the end of the constructor, which always returns true,
 * calls LoadTestFile while loading is toggled on and then rewrites the disabled status entry with
 * the load count, the box count and the managed heap size. The counters loadCount, boxCount and
 * nestRunCount are shared by the handlers and are never reset. All displayed and logged text is
 * produced by Decode at run time.
 */
using System;
using Shared = WelreLio.__x_____xxxxx_xxx_xx_x___xx___x.___x___xx_xx_x__x;

namespace WelreLio.___xxxxx___x____x_______
{
    /// <summary>
    /// Test window that creates and clears many widgets and shows counters and memory use.
    /// </summary>
    public class StressTestWindow: Xwt.Window
	{
        Xwt.TextEntry statusEntry;
        /// <summary>
        /// Counts only the LoadTestFile iterations that found the file, so it stops growing while
        /// the file is absent.
        /// </summary>
        int loadCount = 0;
        /// <summary>
        /// Grows by 100 for each nested-box run and is not reduced when the area is cleared.
        /// </summary>
        int boxCount = 0;
        bool loadingEnabled = false;
        Xwt.HBox testArea;
        /// <summary>
        /// Its parity selects the colour pair for the next nested-box run.
        /// </summary>
        int nestRunCount = 0;
        const bool TestEnabled = true;
        Xwt.ScrollView scrollView;
        string testFilePath = Decode("\u0098ë¶©¡©Î\u0080\u0087\u0083\u009Am#=NIMmD\\-%}/YH:\u0010\u0011óæðìúÕ\u0082áÈ§»ÿ\u0087¿\u008C\u0082\u0087\u009Ff)C|g\u000BFC]", "dX\u0082x¯¬");
        /// <summary>
        /// Holds the nested boxes of the current run, and ClearTestArea empties it.
        /// </summary>
        System.Collections.Generic.List<Xwt.Widget> createdWidgets = new System.Collections.Generic.List<Xwt.Widget>();

        public StressTestWindow()
        {
            Title = Decode("", "");

            var container = new Xwt.VBox();

            Content = container;
            
            statusEntry = new __x__x_x___x_xx_xxxx___x()
            {
                Sensitive = false
            };

            container.PackStart(statusEntry);

            var toggleLoadingButton = new __x__x__x___x______xxxx_(Decode("gU&/#3}-\u0006\u0013\u001Eå§ÍçùÂÞØ×Ñ", "\u0093è\u000B« "));

            container.PackStart(toggleLoadingButton);

            toggleLoadingButton.Clicked += (sender, e) =>
            {
                loadingEnabled = !loadingEnabled;
            };

            var clearButton = new __x__x__x___x______xxxx_(Decode("6\u0010æëã¸ËÃÞÀ\u009B\u0083»µ¶þÃÌ´\u009Bpkqp{\u0005o\\V--,\"", ""));

            container.PackStart(clearButton);

            clearButton.Clicked += (sender, e) =>
            {
                ClearTestArea();

                // The third argument requests a blocking forced collection, so the heap figure
                // shown next reflects the cleared widgets.
                GC.Collect(99, GCCollectionMode.Forced, true);
            };

            var nestedBoxesButton = new __x__x__x___x______xxxx_(Decode("", "ÈJØ)»ûÏ\u000CF\u0010"));

            container.PackStart(nestedBoxesButton);

            nestedBoxesButton.Clicked += (sender, e) =>
            {
                AddNestedBoxes();
            };

            var manyButtonsButton = new __x__x__x___x______xxxx_(Decode("", ""));

            container.PackStart(manyButtonsButton);

            manyButtonsButton.Clicked += (sender, e) =>
            {
                AddManyButtons();
            };

            var scrollViewButton = new __x__x__x___x______xxxx_(Decode("", "àDEE¶n\u0083Á"));

            container.PackStart(scrollViewButton);

            scrollViewButton.Clicked += (sender, e) =>
            {
                // Declared inside the handler, so each click gets its own counter, and the
                // callback returns false once its tenth run is done.
                var runCount = 0;

                ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(100, ()=>
                {
                    AddScrollView();

                    Console.WriteLine(Decode("", ";\u0008ºåTØ\u0011xE") + (++runCount).ToString());

                    return runCount < 10;
                });
            };

            testArea = new Xwt.HBox()
            {
                WidthRequest = 1000,
                HeightRequest = 800,
                ExpandHorizontal = true,
                ExpandVertical = true,
                BackgroundColor = Xwt.Drawing.Colors.Yellow
            };

            container.PackStart(testArea);

            Show();
            
            ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(50, () =>
            {
                if (loadingEnabled)
                {
                    // With loading on, each callback run attempts 20 loads, and it stops early if
                    // the file is missing.
                    LoadTestFile(20);
                }

                // GetTotalMemory(false) reads the current heap size without waiting for a
                // collection.
                statusEntry.Text = Decode("ÑòÇÊÑÈø", "") + loadCount.ToString() + Decode("1Zp^HG\u0001", "") + boxCount.ToString() + Decode("µ±\u0083ÇÔÕ\u009F³¾±¿ÂÔÐ", "") + GC.GetTotalMemory(false).ToString();

                return true;
            });
        }

        private void AddManyButtons()
        {
            ClearTestArea();

            for (var i = 0; i < 100; i++)
            {
                var button = new __x__x__x___x______xxxx_(Shared._xxxxxxx__xxxx__xx___x__._xxx__xxxxx_x_xxx_x__x__(Decode("sFP~1+86q\"\u0008\u0007\u0010öæà¹×ÈÍÔß²æ\u008E´²\u0091\u009FÜ\u0089oo", "²yÖ$\u009Fá Ô")));

                ((Xwt.Box)testArea).PackStart(button);
            }
        }

        private void AddScrollView()
        {
            // Clearing first disposes the previous scroll view, so repeated runs keep only one
            // alive.
            ClearTestArea();

            scrollView = new _xxx_x_xxxxxx__x___xxxxx()
            {
                Content = new __x__x__x___x______xxxx_(Decode("", "\u0082Æ³ÝJÇb¼ÝX\u001D"))
            };

            ((Xwt.Box)testArea).PackStart(scrollView, true);
        }

        private void AddNestedBoxes()
        {
            ClearTestArea();

            // Starts the recursion at depth 100 from the 1000-wide test area, producing 100 nested
            // boxes.
            AddNestedBox(testArea, 100);

            // Incremented after building, so the first run uses red and blue and the second uses
            // green and purple.
            nestRunCount++;
        }

        private void ClearTestArea()
        {
            ((Xwt.Box)testArea).Clear();

            if (scrollView != null)
            {
                ((System.ComponentModel.Component)scrollView).Dispose();

                scrollView = null;
            }

            createdWidgets.Clear();
        }

        private void AddNestedBox(Xwt.Box parent, int remaining)
        {
            // The width is two less than the parent's request, so with a 1000-wide area the first
            // box asks for 998 and the hundredth for 800.
            Xwt.HBox box = new Xwt.HBox()
            {
                Margin = 1,
                ExpandHorizontal = true,
                ExpandVertical = true,
                WidthRequest = parent.WidthRequest - 2
            };

            createdWidgets.Add(box);

            boxCount++;

            if (nestRunCount % 2 == 0)
            {
                // The colours alternate by depth: with nestRunCount even, remaining 100 gives red
                // and 99 gives blue.
                if (remaining % 2 == 0)
                {
                    box.BackgroundColor = Xwt.Drawing.Colors.Red;
                }
                else
                {
                    box.BackgroundColor = Xwt.Drawing.Colors.Blue;
                }
            }
            else
            {
                if (remaining % 2 == 0)
                {
                    box.BackgroundColor = Xwt.Drawing.Colors.Green;
                }
                else
                {
                    box.BackgroundColor = Xwt.Drawing.Colors.Purple;
                }
            }

            box.BoundsChanged += OnBoxBoundsChanged;

            parent.PackStart(box);
            
            remaining--;

            // Each level adds one box inside the previous one until remaining reaches zero.
            if (remaining > 0)
            {
                AddNestedBox(box, remaining);
            }
        }

        void OnBoxBoundsChanged(object sender, EventArgs e)
        {
            int value = Decode("W", "")[0];
        }

        static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char, so other
            // key characters have no effect.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // The modulo applies before the XOR, so position i is XORed with (seed + 7i) mod
                // 255. For example, with a seed of 300, position 2 uses 314 mod 255 = 59. Applying
                // the same key twice restores the input.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7)) % 255);
            }

            return new string(chars);
        }


        void LoadTestFile(int times)
        {
            for (var i = 0; i < times; i++)
            {
                if (!System.IO.File.Exists(testFilePath))
                {
                    Console.WriteLine(Decode("Öð\u0086ÄÙÚ¥¬ð±·\u0089\u0089Ó\u009Cm|~s>DX\u0013", "ÔÙå\u0004\u001BEÃ3\u001BÌËCSÌ\u0096n") + testFilePath + Decode("", "hFLÂü`\u00ADÄÒ"));

                    // Returning skips the remaining iterations, so loadCount is not increased.
                    return;
                }

                 // The returned object is discarded, and only its creation is exercised before the
                 // counter is increased.
                 Shared._xxxxxxx__xxxx__xx___x__._x_x__x___xx__x___xx___x(testFilePath).GetType();

                loadCount++;
            }
        }
    }
}
