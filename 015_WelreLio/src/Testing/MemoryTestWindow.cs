/*
 * Stress-tests widget and memory behaviour by repeatedly rebuilding the contents of one yellow
 * test panel and reporting counters. Each button handler replaces the panel with a new layout: a
 * scroll view, a chain of 100 nested boxes, or 100 buttons. ClearTestPanel always runs first. A 50
 * ms timer runs for the window's lifetime. On each tick it can load a file 20 times, then writes
 * the load count, box count and GC total memory into the status entry.
 */
namespace WelreLio.Testing;

using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;

    public class MemoryTestWindow : Window
    {
        /// <summary>
        /// Read-only display (Sensitive is false), rewritten on every timer tick.
        /// </summary>
        private TextEntry _statusEntry;
        private int _loadCount;
        /// <summary>
        /// Cumulative across runs, because ClearTestPanel never resets it.
        /// </summary>
        private int _boxCount;
        private bool _autoLoad;
        private HBox _testPanel;
        /// <summary>
        /// Its parity picks which colour pair the next nested run uses.
        /// </summary>
        private int _nestRunCount;
        private const bool IsTestMode = true;
        /// <summary>
        /// Of the widgets removed on clear, only this one is explicitly disposed.
        /// </summary>
        private ScrollView _scrollView;
        private string _testFilePath = Decode("", "");
        /// <summary>
        /// Keeps the nested boxes referenced until the next clear.
        /// </summary>
        private List<Widget> _createdWidgets = new List<Widget>();
        public MemoryTestWindow()
            : base()
        {
            this.Title = Decode("", "/wÞêI\u000F!\u001C");
            VBox mainLayout = new VBox();
            Content = mainLayout;

            this._statusEntry = new CustomTextEntry() { Sensitive = false };
            mainLayout.PackStart(this._statusEntry);
            var button = new CustomButton(Decode("Å÷øÁÁÑ\u009B\u008B¤±°»Å¯\u0081\u009Fc}yxp", "àÏC\u009D\u0096W~"));
            mainLayout.PackStart(button);
            button.Clicked += (sender, args) =>
            {
                this._autoLoad = !this._autoLoad;
            };

            var button2 = new CustomButton(Decode("¾iirh\u0001|JEId\n <\u0001GHU;âøóùøÃ\u008D÷Ô®¥µ´ª", "\u0097Tã.Ùô"));
            mainLayout.PackStart(button2);
            button2.Clicked += (sender, args) =>
            {
                this.AddScrollView();
                // A forced, blocking collection right after the rebuild, so the next status
                // readout reflects what the old panel released.
                GC.Collect(99, GCCollectionMode.Forced, true);
            };

            var button3 = new CustomButton(Decode("", "îð´?ÂaÊ³¢ë|\u0015ÓùN\u0002\u008F¼\u0083Ì"));
            mainLayout.PackStart(button3);
            button3.Clicked += (sender, args) =>
            {
                this.AddNestedBoxes();
            };

            var button4 = new CustomButton(Decode("\u0087¹·¸\u0094\u0082Î¼\u0091elw9bRZAS-9", "¿ÇîNç×"));
            mainLayout.PackStart(button4);
            button4.Clicked += (sender, args) =>
            {
                this.AddButtons();
            };

            var button5 = new CustomButton(Decode("", "\t.\\\u0094ßqÍEð"));
            mainLayout.PackStart(button5);
            button5.Clicked += (sender, args) =>
            {
                // Captured by the closure, so the count survives between timer callbacks.
                int i = 0;
                // The callback repeats while it returns true: i reaches 10 on the tenth call,
                // giving ten rebuilds 100 ms apart.
                UiDispatcher.TimeoutInvoke(100, () =>
                {
                    AddScrollView();
                    i++;
                    Console.WriteLine(Decode("*\u0002\u0012\u001Fñé³éÂÚÀÚÑäª\u00A0¼\u0081Ç", "\u001FâÚ\u008Cçoûèé") + i);
                    return i < 10;
                });
            };

            // The nested boxes derive their widths from this request: the first child asks for 998
            // and each deeper level asks for 2 less.
            _testPanel = new HBox()
            {
                WidthRequest = 1000d,
                HeightRequest = 800d,
                ExpandVertical = true,
                ExpandHorizontal = true,
            };
            _testPanel.BackgroundColor = Xwt.Drawing.Colors.Yellow;
            mainLayout.PackStart(_testPanel);

            this.Show();
            // Always returns true, so it keeps firing; with auto-load on, each tick performs up to
            // 20 loads.
            UiDispatcher.TimeoutInvoke(50, () =>
            {
                if (this._autoLoad)
                {
                    LoadFileRepeatedly(20);
                }
                this._statusEntry.Text = Decode("", "") + this._loadCount.ToString() + Decode("\u0012{/?+&f", "") + this._boxCount.ToString() + Decode("", "Á\u000F´Ë\u000F®") + GC.GetTotalMemory(false).ToString();
                return true;
            });
        }

        private void AddButtons()
        {
            // Clearing first makes each click replace the panel rather than add to it.
            ClearTestPanel();
            for (int i = 0; i < 100; i++)
            {
                Button button = new CustomButton(AppResources.Instance.GetText(Decode("x[_\u0003:.?3J/\u0017\nëóáå²êÇÐßÚµã\u0095¹\u008D\u009C\u0084Ù\u008Ehj", "\\+.v")));
                this._testPanel.PackStart(button);
            }
        }

        private void AddScrollView()
        {
            ClearTestPanel();
            this._scrollView = new CustomScrollView() { Content = new CustomButton(Decode("Ùýæ", "")) };
            this._testPanel.PackStart(this._scrollView, true);
        }

        private void AddNestedBoxes()
        {
            ClearTestPanel();
            // Depth 100 yields 100 boxes, each packed inside the previous one.
            AddNestedBox(this._testPanel, 100);
            // Incremented after building, so the first run (count 0) uses red/blue and the next
            // uses green/purple.
            this._nestRunCount++;
        }

        private static string Decode(string text, string key)
        {
            // The sum of the key's first four characters, truncated to a char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255, so applying the same key twice
                // restores the text; e.g. seed 10 at i = 2 gives mask 24.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void ClearTestPanel()
        {
            this._testPanel.Clear();
            if (this._scrollView != null)
            {
                this._scrollView.Dispose();
                this._scrollView = null;
            }
            // Drops the references to the nested boxes so they can be collected.
            this._createdWidgets.Clear();
        }

        private void AddNestedBox(Box parent, int depth)
        {
            var hBox = new HBox()
            {
                Margin = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                WidthRequest = parent.WidthRequest - 2,
            };
            this._createdWidgets.Add(hBox);

            this._boxCount++;
            // Depth parity alternates the two colours of the pair; in the first run, depth 100 is
            // red and depth 99 is blue.
            if (_nestRunCount % 2 == 0)
            {
                if (depth % 2 == 0)
                {
                    hBox.BackgroundColor = Colors.Red;
                }
                else
                {
                    hBox.BackgroundColor = Colors.Blue;
                }
            }
            else
            {
                if (depth % 2 == 0)
                {
                    hBox.BackgroundColor = Colors.Green;
                }
                else
                {
                    hBox.BackgroundColor = Colors.Purple;
                }
            }
            // Every box created gets this handler, so each layout pass can raise up to one event
            // per box.
            hBox.BoundsChanged += OnBoxBoundsChanged;

            parent.PackStart(hBox);
            // Decrementing before the check means depth n produces exactly n boxes; depth 1
            // produces one.
            depth--;
            if (depth > 0)
            {
                AddNestedBox(hBox, depth);
            }
        }

        private void OnBoxBoundsChanged(object sender, EventArgs args)
        {
            // Runs on every bounds change and allocates a short string each time.
            _ = Decode("¾", "\u0081Ëî£¤9B")[0];
        }

        private void LoadFileRepeatedly(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Checked on each iteration; a missing file prints a message and ends the whole
                // batch.
                if (!File.Exists(this._testFilePath))
                {
                    Console.WriteLine(Decode("t.h&;<\u0003\u000ER\u001FéëëµúÌßßÜ\u009F§¹ô", "") + this._testFilePath + Decode("", "Gô\u001FÕ\u000Ck¥\u0083"));
                    return;
                }
                ((object)AppResources.Instance.LoadFile(this._testFilePath, null)).GetType();
                // Counts only loads that were reached, so it trails the requested count when the
                // file is absent.
                this._loadCount++;
            }
        }
    }
