/*
 * A window for watching memory use: buttons refill a yellow host box with a chosen widget set (100
 * nested boxes, 100 image buttons, or a scroll view), and another empties it and forces a garbage
 * collection. Every fill first calls ClearHost, so the host, the scrollView field and the
 * nestedBoxes list only ever hold the current set. A 50 ms timer started after Show optionally
 * loads images and writes the load count, the box count and the managed heap size to the status
 * entry. All visible text comes from Decode.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.MemoryTesting
{
    public class MemoryTestWindow : Window
    {
        #region Private fields

        private TextEntry statusEntry;
        private int imageLoadCount;
        private int boxCount;
        private bool loadImagesEnabled;
        private HBox hostBox;
        private int nestingRound = 0;
        private const bool DebugEnabled = true;
        private ScrollView scrollView;
        private string imagePath = Decode("", "");
        /// <summary>
        /// Holds a reference to every nested box built since the last ClearHost.
        /// </summary>
        private List<Widget> nestedBoxes = new();

        #endregion Private fields

        #region Public constructors

        public MemoryTestWindow()
        {
            Title = Decode("", "«é\u0016Öâ¥»þ¨ÀAªpv");

            var mainBox = new VBox();
            Content = mainBox;

            statusEntry = new StatusTextEntry { Sensitive = false };
            mainBox.PackStart(statusEntry);

            var toggleImagesButton = new AppButton(Decode(
                "i+,55\u0005G'\u0018\u001Däï±ÛíÃÌÀÒ\u00AD§",
                ""));
            mainBox.PackStart(toggleImagesButton);
            // Only flips the flag; the status timer reads it on its next tick and then loads 20
            // images per tick.
            toggleImagesButton.Clicked += delegate {
                loadImagesEnabled = !loadImagesEnabled;
            };

            var collectButton = new AppButton(Decode(
                "Nx~C[\u0010c[68s\u001B\u0013\r\u000EV[¤ÌóëÂÆÉÐ\u009C\u0080¥½´º\u0085\u0099", "T<ªÑ=Ò/\u0017À\u0019ð2\u0001È"));
            mainBox.PackStart(collectButton);
            collectButton.Clicked += delegate {
                ClearHost();

                // Empties the host first so the collection can reclaim its widgets; the third
                // argument makes the collection blocking.
                System.GC.Collect(99, System.GCCollectionMode.Forced, true);
            };

            var nestedBoxesButton = new AppButton(Decode("/\u0001\u001Fàüê¶ßËÓ×Ê", "[À\u0097¸"));
            mainBox.PackStart(nestedBoxesButton);
            nestedBoxesButton.Clicked += delegate {
                AddNestedBoxes();
            };

            var imageButtonsButton = new AppButton(Decode("", ""));
            mainBox.PackStart(imageButtonsButton);
            imageButtonsButton.Clicked += delegate {
                AddImageButtons();
            };

            var scrollViewButton = new AppButton(Decode("", "Å\u00AD$ô}}pþýãå¾"));
            mainBox.PackStart(scrollViewButton);
            scrollViewButton.Clicked += delegate {
                var repeatCount = 0;
                // Each tick replaces the previous scroll view with a new one; the callback returns
                // true for the first nine ticks and false on the tenth, and repeatCount is fresh
                // for every click.
                UiTimer.AddTimeout(100, delegate {
                    AddScrollView();
                    System.Console.WriteLine(Decode("", "_¹\u0080Gµþ)") + ++repeatCount);

                    return repeatCount < 10;
                });
            };

            hostBox = new HBox { WidthRequest = 1000, HeightRequest = 800, ExpandVertical = true, ExpandHorizontal = true };
            hostBox.BackgroundColor = Colors.Yellow;
            mainBox.PackStart(hostBox);

            // The status timer is started only after the window is shown.
            Show();

            UiTimer.AddTimeout(50, delegate {
                if (loadImagesEnabled)
                {
                    LoadImages(20);
                }

                statusEntry.Text = Decode("", "sG¥k\u0018¹\u0096O3 ")
                                   + imageLoadCount
                                   + Decode("®×óÛÏÂ\u0082", "ÔvÊx")
                                   + boxCount
                                   + Decode(" *.xyN\nDKZ\"mi{", "Àöeâ\u008B\u00806B")
                                   + System.GC.GetTotalMemory(false);

                return true;
            });
        }

        #endregion Public constructors

        #region Private methods

        private void AddImageButtons()
        {
            ClearHost();

            for (var index = 0; index < 100; index++)
            {
                var imageButton = new AppButton(ImageCache.Instance.GetImage(
                    Decode("\u0004?;'\u001E\u0012\u0013ï¦ËóîÏßÝÉî\u008E£´»\u0086\u0099ß¹bh{a2SDV",
                    "ã¢*\u009FKu\u0098")));
                hostBox.PackStart(imageButton);
            }
        }

        private void AddScrollView()
        {
            ClearHost();

            scrollView = new AppScrollView { Content = new AppButton(
                Decode(";\u001Fø", "gÔ¿w8ë")) };
            hostBox.PackStart(scrollView, true);
        }

        private void AddNestedBoxes()
        {
            ClearHost();
            // Depth 100 yields a chain of 100 boxes, each packed inside the previous one.
            AddNestedBox(hostBox, 100);
            // Incremented after building, so the next click uses the other colour palette.
            nestingRound++;
        }

        private void ClearHost()
        {
            // The scroll view is also disposed, not just detached, and the list is emptied so it
            // no longer keeps the removed boxes reachable.
            hostBox.Clear();
            if (scrollView != null)
            {
                scrollView.Dispose();
                scrollView = null;
            }

            nestedBoxes.Clear();
        }

        private void AddNestedBox(Box parent, int depth)
        {
            // Each level is 2 narrower than its parent: with the 1000-wide host the first box asks
            // for 998 and the 100th for 800.
            var box = new HBox {
                Margin = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                WidthRequest = parent.WidthRequest - 2
            };
            nestedBoxes.Add(box);
            // Never reset, so it counts every box built since the window opened, growing by 100
            // per click.
            boxCount++;

            // Even rounds alternate red and blue, odd rounds green and purple; depth 100 is even,
            // so the outermost box of round 0 is red.
            if (nestingRound % 2 == 0)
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

            // This subscription gives every nested box a delegate that refers to this window.
            box.BoundsChanged += OnBoxBoundsChanged;
            parent.PackStart(box);

            depth--;

            if (depth > 0)
            {
                AddNestedBox(box, depth);
            }
        }

        private static string Decode(string text, string key)
        {
            // The key needs at least four characters; their code points are summed into a single
            // seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                // Each character is XORed with (seed + 7 × position) mod 255; for example a seed
                // of 400 at position 2 gives (400 + 14) mod 255 = 159. Running the same key over
                // the result restores the input.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        private void OnBoxBoundsChanged(object sender, System.EventArgs e)
        {
            _ = Decode("è", "")[0];
        }

        private void LoadImages(int count)
        {
            for (var index = 0; index < count; index++)
            {
                // Stops the whole batch at the first check that finds no file, after printing the
                // path, so the counter below is not advanced.
                if (!System.IO.File.Exists(imagePath))
                {
                    System.Console.WriteLine(
                        Decode("", "") + imagePath + Decode("[¯©ãòê\u0085ÅÞÛ¦\u00AD\u009F·©\u008CË\u0082\u008Bnxjdq]", ""));
                    return;
                }

                ((object)ImageCache.Instance.LoadImage(imagePath, default(int?))).GetType();

                // Counts each load that went through, across all ticks.
                imageLoadCount++;
            }
        }

        #endregion Private methods
    }
}
