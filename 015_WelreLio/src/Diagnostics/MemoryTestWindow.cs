/*
 * Builds a diagnostic window whose buttons fill a yellow test area with widgets in bulk, so memory
 * use can be watched as widgets are created, cleared and collected. Each filling action first
 * calls ClearTestArea, which empties the area, disposes any current scroll view and drops the
 * nested-box list, so only one test layout is alive at a time. A repeating timer started in the
 * constructor can load a strings file twenty times per tick, and it refreshes a read-only status
 * line with load count, box count and managed heap size.
 */
using System.Collections.Generic;
using WelreLio.Sys;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Diagnostics
{
    public class MemoryTestWindow: Window
    {
        TextEntry statusEntry;
        /// <summary>
        /// Counts completed file loads across all ticks and is never reset.
        /// </summary>
        int loadCount;
        /// <summary>
        /// Total nested boxes created since the window opened; ClearTestArea leaves it unchanged,
        /// so it grows across runs.
        /// </summary>
        int boxCount;
        /// <summary>
        /// Toggled by the first button and read by the status timer on each tick.
        /// </summary>
        bool autoLoad = false;
        HBox testArea;
        string testFilePath = MemoryTestWindow.Decode("", "F\\îÊóxrµ\u0082\u0004");
        /// <summary>
        /// Incremented after each nested build, so alternate runs use a different color pair.
        /// </summary>
        int nestRun = 0;
        const bool StressModeEnabled = true;
        ScrollView scrollView;
        /// <summary>
        /// Keeps each nested box reachable from the window until ClearTestArea empties the list.
        /// </summary>
        List<Widget> createdWidgets = new List<Widget>();
        public MemoryTestWindow()
        {
            Title = MemoryTestWindow.Decode("", "Éïw`\u009AK\u0004");
            var vbox = new VBox();
            Content = vbox;
            statusEntry = new TestTextEntry();
            // Disabled so the entry only displays status and can't be edited.
            statusEntry.Sensitive = false;
            vbox.PackStart(statusEntry);
            var autoLoadButton = new TestButton(MemoryTestWindow.Decode("\u0016&702\0L:\u0017àïê¶ÞÖÎÓÍ©¨\u00A0", "\u007F¢ªu²\u000Fm²"));
            vbox.PackStart(autoLoadButton);
            autoLoadButton.Clicked += (sender, e) =>
            {
                autoLoad = !autoLoad;
            };


            var collectButton = new TestButton(MemoryTestWindow.Decode("", "[\u008DÑ!ßot\u001C¦"));
            vbox.PackStart(collectButton);
            collectButton.Clicked += (sender, e) =>
            {
                // Clearing first drops this window's references to the test widgets, so the
                // forced, blocking collection of all generations can reclaim them.
                ClearTestArea();
                System.GC.Collect(99, System.GCCollectionMode.Forced, true);
            };


            var nestedButton = new TestButton(MemoryTestWindow.Decode("±\u008Bdi{s=fDJ\\3", "\u0085x»9\u000B\u0089\u0003J.¢JXÖ"));
            vbox.PackStart(nestedButton);
            nestedButton.Clicked += (sender, e) =>
            {
                BuildNestedBoxes();
            };
            
            
            var manyButtonsButton = new TestButton(MemoryTestWindow.Decode("ÏáÿÀÜÊ\u0096ô©ªµ¼À¥\u009B\u0081\u0088kea", "\u009Bjq\u0015>â"));
            vbox.PackStart(manyButtonsButton);
            manyButtonsButton.Clicked += (sender, e) =>
            {
                AddManyButtons();
            };


            var scrollButton = new TestButton(MemoryTestWindow.Decode("", "U\u0006\u0002Jw"));
            vbox.PackStart(scrollButton);
            scrollButton.Clicked += (sender, e) =>
            {
                // Declared per click, so each click drives its own ten-step sequence.
                int count = 0;
                UiTimer.Schedule(100, () =>
                {
                    AddScrollView();
                    System.Console.WriteLine(MemoryTestWindow.Decode("", "") + (++count).ToString());
                    // Returns true for the first nine calls and false on the tenth; each call
                    // replaces the previous scroll view.
                    return count < 10;
                });
            };
            testArea = new HBox() { WidthRequest = 1000, HeightRequest = 800, ExpandVertical = true, ExpandHorizontal = true, };
            testArea.BackgroundColor = Colors.Yellow;
            vbox.PackStart(testArea);

            Show();

            // The callback always returns true, and when auto-load is on each tick performs twenty
            // loads before updating the text.
            UiTimer.Schedule(50, () =>
            {
                if (autoLoad)
                {
                    LoadFileRepeatedly(20);
                }
                // GetTotalMemory(false) reports the current managed heap size without forcing a
                // collection first.
                statusEntry.Text = MemoryTestWindow.Decode("", "ûmÑ\u008A\u0098øõ") + loadCount.ToString() + MemoryTestWindow.Decode("\u0082ëßÏÛ¶ö", "\u009FêNÉ`úTmd§\u007F") + boxCount.ToString() + MemoryTestWindow.Decode("_«\u00ADùþÏ\u0089ÅÄÛ¡ìîú", "Ö\u009A%èT¡rÆ~±+") + System.GC.GetTotalMemory(false);
                return true;
            });
        }

        void AddManyButtons()
        {
             ClearTestArea();

             // These buttons go straight into the area and are not tracked in createdWidgets.
             for (int i = 0; i < 100; i++)
             {
                var button = new TestButton(ResourceHelper.Strings.Localize(MemoryTestWindow.Decode("°\u0083\u0097»sifx3`NAR4(>{\u0015\u000E\u000B\u0016\u001D\u000C¨Ìöô×Ý\u009EÇÐ¢", "")));
                testArea.PackStart(button); 
             }
        }

        void AddScrollView()
        {
            ClearTestArea();
            // Kept in a field so ClearTestArea can dispose it before the next layout.
            scrollView = new TestScrollView() { Content = new TestButton(MemoryTestWindow.Decode("u!2", "±.0-\u0090 ,-¶ù\u0008")) };
            testArea.PackStart(scrollView, true);
        }

        void BuildNestedBoxes()
        {
            ClearTestArea();
            // With depth 100 this nests exactly 100 boxes, each inside the previous one.
            AddNestedBox(testArea, 100);
            nestRun++;
        }

        void ClearTestArea()
        {
            testArea.Clear();
            if (scrollView is not null)
            {
                scrollView.Dispose();
                scrollView = null;
            }
            createdWidgets.Clear();
        }

        /// <summary>
        /// Recursively packs one box per level into its parent; a depth of 1 or less still adds one
        /// box and stops.
        /// </summary>
        void AddNestedBox(Box parent , int depth)
        {

        // Each level asks for 2 less width than its parent: from the test area's 1000, the first
        // box requests 998 and the hundredth 800.
        var box = new HBox()
        {
            Margin = 1,
            ExpandVertical = true,
            ExpandHorizontal = true,
            WidthRequest = parent.WidthRequest - 2,
        };
        createdWidgets.Add(box);
        boxCount++;

        // Even runs use red and blue, odd runs green and purple, alternating by depth; the first
        // box of run 0 has depth 100 and is red.
        if (nestRun % 2 == 0)
        {
            if (depth % 2 == 0)
            {
                box.BackgroundColor = Colors.Red;
            }
            else
            {
                box.BackgroundColor = Colors.Blue;
            }
        }
        else
        {
            if (depth % 2 == 0)
            {
                box.BackgroundColor = Colors.Green;
            }
            else
            {
                box.BackgroundColor = Colors.Purple;
            }
        }
        // Every box gets the handler, so one layout change can run it once per box.
        box.BoundsChanged += OnBoxBoundsChanged;
        parent.PackStart(box);
        // Decrementing after packing stops the recursion once the count reaches zero.
        depth--;

        if (depth > 0)
        {
            AddNestedBox(box, depth);
        }
        }

        private void OnBoxBoundsChanged(object   sender, System.EventArgs   e )
        {
            // Builds a short string and discards its first character, allocating on every bounds
            // change.
            _ = MemoryTestWindow.Decode("ë", "$\u0005\u0092Îcpã")[0];
        }

        void LoadFileRepeatedly(int times)
        {
            for (int i = 0; i < times; i++)
            {
                // Checked on every iteration; if the file is missing, a message is printed and the
                // remaining loads are skipped.
                if(!System.IO.File.Exists(testFilePath))
                {
                    System.Console.WriteLine(MemoryTestWindow.Decode("Kc3sLIHS\u001D\"\"><@\u0001\u0001\0\u0012çªðì¿", "") + testFilePath + MemoryTestWindow.Decode("\u009Aìè¼³©Ä\u0082\u009F\u0098fm_wiL\u000BBK/7+'0\u001A", "qçôl\u0088L¾"));
                    return;
                }
                ((object)ResourceHelper.Strings.LoadFromFile(testFilePath, null)).GetType();
                // The loaded result is discarded and only the count is kept.
                loadCount++;
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the key's first
        /// four characters wrapped to a char, so applying it twice with the same key restores the
        /// text. Example: with seed 10, index 2 is XORed with 24. The mask never exceeds 254, so
        /// only the low eight bits change.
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
    }
}
