/*
 * Builds a window for watching memory use while widgets are created and torn down in a yellow test
 * area. Each button first empties the area, then fills it with 100 nested boxes, 100 buttons or a
 * scroll view. A 50 ms timer started in the constructor can reload a test file 20 times per tick,
 * and always writes the load count, box count and managed heap size to the status entry.
 * ClearTestArea is the shared reset: it drops the area's children, disposes the tracked scroll
 * view and empties the widget list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;

namespace WelreLio.Testing
{
    public class MemoryTestWindow : Window
    {
        TextEntry statusEntry;
        /// <summary>
        /// Counts only opens that returned; it is never reset.
        /// </summary>
        int loadCount;
        /// <summary>
        /// Running total of nested boxes ever created; clearing does not reset it.
        /// </summary>
        int boxCount;
        bool autoLoad;
        HBox testArea;
        /// <summary>
        /// Parity of this counter picks the colour pair for the next nested run.
        /// </summary>
        int nestRun;
        const bool TestsEnabled = true;
        /// <summary>
        /// Held so the next ClearTestArea can dispose the current scroll view.
        /// </summary>
        ScrollView scrollView;
        string testFilePath = Decode(":IPOCK\u0010.%!<\nF^#\u0016àÎáûÈÆ\u0080À\u0084ë\u009F·´\u0090\u008B\u008F\u0081\u0099w$GjEU\u0001e]*$%=;F>\u001F\u0002¬ãàð", "Ö\u0010#\u000B`\u0005ªw3");
        List<Xwt.Widget> createdWidgets = new List<Xwt.Widget>();
        public MemoryTestWindow()
        {
            Title = Decode("lMBYO=k\u0006<\u0013\u0013N1\u0015âæþÿ", "Ùè\u0007We¨¨");
            var layout = new VBox();
            Content = layout;
            statusEntry = new AppTextEntry()
            {
                Sensitive = false
            };
            layout.PackStart(statusEntry);
            var autoLoadButton = new AppButton(Decode("", "b¤Ñ\u0013»@v®\u008C2+"));
            layout.PackStart(autoLoadButton);
            autoLoadButton.Clicked += (sender, e) =>
            {
                autoLoad = !autoLoad;
            };
            var clearButton = new AppButton(Decode("\u008B£³¼\u0096Ë¦\u009Cr|/WoAJ\u0012\u001F`\0/'>\u0002\r\u0014X<éáøþÁÝ", "¾«1-öÆÚ"));
            layout.PackStart(clearButton);
            clearButton.Clicked += (sender, e) =>
            {
                ClearTestArea();
                // Forced, blocking collection right after clearing, so the next memory reading
                // reflects the widgets just released.
                GC.Collect(99, GCCollectionMode.Forced, true);
            };
            var nestedBoxesButton = new AppButton(Decode("", ""));
            layout.PackStart(nestedBoxesButton);
            nestedBoxesButton.Clicked += (sender, e) =>
            {
                AddNestedBoxes();
            };
            var buttonsButton = new AppButton(Decode("UÍV\u0008½\u0091«¥>", "UÍV\u0008½\u0091«¥>"));
            layout.PackStart(buttonsButton);
            buttonsButton.Clicked += (sender, e) =>
            {
                AddButtons();
            };
            var scrollViewsButton = new AppButton(Decode(":òâïáù\u0083ùÒÊÐª¡ô\u009A\u0090\u008C\u0091×Ö~<$2", ""));
            layout.PackStart(scrollViewsButton);
            scrollViewsButton.Clicked += (sender, e) =>
            {
                // Each click starts a fresh counter; the lambda returns false from its tenth call
                // on.
                var runs = 0;
                UiTimer.Repeat(100, () =>
                {
                    AddScrollView();
                    runs++;
                    Console.WriteLine(Decode("¦\u009E\u0096\u009Bvl0d}WC_Va)=3<D", "éþºBÒ\u001B´\u009E&u;û\u000Fâ") + runs);
                    return runs < 10;
                });
            };
            testArea = new HBox()
            {
                WidthRequest = 1000,
                HeightRequest = 800,
                ExpandVertical = true,
                ExpandHorizontal = true
            };
            testArea.BackgroundColor = Xwt.Drawing.Colors.Yellow;
            layout.PackStart(testArea);
            Show();
            // The status line uses GetTotalMemory(false), so reading it does not itself trigger a
            // collection.
            UiTimer.Repeat(50, () =>
            {
                if (autoLoad)
                {
                    LoadTestFile(20);
                }
                statusEntry.Text = Decode("\u0019:?\u0002\t\0@", "áÊ0sð\u009D¤ûÂå") + loadCount + Decode("µÞÌÒÔË\u0085", "Ýô3\u008FÌ)up¦") + boxCount + Decode("RT\u00A0êëø¼ÖÙÔÜ\u009Fûí", "d}5[\u0089í\t") + GC.GetTotalMemory(false);
                return true;
            });
        }
        void AddButtons()
        {
            ClearTestArea();
            for (int i = 0; i < 100; i++)
            {
                // Each of the 100 buttons gets its label through Config.Instance.Localize.
                var button = new AppButton(Config.Instance.Localize(Decode("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1o@U\\':~\u0016<\n\u0019\u0007Tñæè", "mQ'È\u000E]\u009AV¥W9jæ\u0092")));
                testArea.PackStart(button);
            }

        }
        void AddScrollView()
        {
            // Clearing first disposes any earlier scroll view, so repeated calls keep at most one
            // alive.
            ClearTestArea();
            scrollView = new AppScrollView()
            {
                Content = new AppButton(Decode("?\u001Bü", "#<\u000F\t'Ë\u001AÜÝ\u000B"))
            };
            testArea.PackStart(scrollView, true);
        }


        void AddNestedBoxes()
        {
            ClearTestArea();
            // Depth 100 yields exactly 100 boxes, one per level from 100 down to 1.
            AddNestedBox(testArea, 100);
            // Incremented after building, so consecutive runs alternate between red/blue and
            // green/purple.
            nestRun++;
        }

        void ClearTestArea()
        {
            // Order matters: children leave the area before the scroll view is disposed.
            testArea.Clear();
            if (scrollView != null)
            {
                scrollView.Dispose();
                scrollView = null;
            }
            createdWidgets.Clear();
        }

        /// <summary>
        /// Recursive: each box is packed into its parent and becomes the parent of the next. Width
        /// shrinks by 2 per level: under the 1000-wide area the first box asks for 998 and the
        /// hundredth for 800.
        /// </summary>
        void AddNestedBox(Box parent, int depth)
        {
            var box = new HBox()
            {
                Margin = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                WidthRequest = parent.WidthRequest - 2
            };
            // Keeps a reference to every box until ClearTestArea empties the list.
            createdWidgets.Add(box);
            boxCount++;
            if (nestRun % 2 == 0)
            {
                if (depth % 2 == 0)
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
                if (depth % 2 == 0)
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

            // Decrementing before the test stops recursion after the box with depth 1.
            depth--;
            if (depth > 0)
            {
                AddNestedBox(box, depth);
            }
        }

        /// <summary>
        /// Attached by AddNestedBox to every nested box, so it runs on each bounds change of any of
        /// them.
        /// </summary>
        void OnBoxBoundsChanged(object sender, EventArgs e)
        {
            var firstChar = Decode("6", "")[0];
        }

        void LoadTestFile(int times)
        {
            for (var i = 0; i < times; i++)
            {
                // Checked on every pass; a missing file logs a message and ends the loop early,
                // skipping the remaining loads.
                if (!File.Exists(testFilePath))
                {
                    Console.WriteLine(Decode("ëÃ\u0093Ó¬©¨³ý\u0082\u0082\u009E\u009C!n`cs@\u000BSM`", "J\u0088¤.H\u0084ª#") + testFilePath + Decode("& 4hG]\u0010^S$+6\n\0\u001C\u0007V\röäâüÒË×", "i\u001Bî\u0092¢·ã"));
                    return;
                }
                var loadedType = ((object)Config.Instance.Open(testFilePath)).GetType();
                loadCount++;
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, the seed being the wrapped sum of the
        /// key's first four characters. For example, seed 300 at index 2 gives (300 + 14) mod 255 =
        /// 59. The key must have at least four characters, because key[3] is always read.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

    }
}
