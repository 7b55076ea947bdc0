/*
 * Builds a window of buttons that exercise widget creation, widget clearing and repeated image
 * loading, and shows running totals in a read-only entry at the top. Every button handler except
 * the toggle first calls ClearAll, which empties the yellow container and drops the scroll view
 * and the widget list; the builder methods then pack new widgets into that container. A 50 ms
 * repeating timer started by the constructor loads the image while the toggle flag is set, and it
 * rewrites the status line on every tick. All state lives in instance fields shared by the
 * handlers and the timer.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Testing
{
    using System.IO;
    using global::SkiaSharp;
    using Xwt;
    using Xwt.Drawing;

    public class StressTestWindow : Window
    {
        #region Fields

        /// <summary>
        /// Made insensitive so the user cannot edit it; only the timer writes to it.
        /// </summary>
        Xwt.TextEntry status;

        /// <summary>
        /// Both counters only grow; ClearAll does not reset them, so the status line shows totals
        /// since the window opened.
        /// </summary>
        int numBitmaps = 0;
        int widgetsCreated = 0;

        Xwt.HBox s_addRemoveContainer;
        /// <summary>
        /// Flipped by the first button and read by the 50 ms timer on each tick.
        /// </summary>
        bool run_cmd_addremove;

        #region addremove

        const bool cmdRunning_addremove = true;
        /// <summary>
        /// Incremented once per doCmd2 call; its parity picks the colour pair in add_cont.
        /// </summary>
        int addremoveCount = 0;
        /// <summary>
        /// Set by doCmd4, and disposed and set to null by ClearAll.
        /// </summary>
        ScrollView s_scrollView;
        /// <summary>
        /// Holds the nested boxes built by add_cont; buttons from doCmd3direct are not added here.
        /// </summary>
        List<Widget> widgets = new List<Widget>();

        #endregion

        /// <summary>
        /// Computed once per window and checked for existence before each load in do_addremove.
        /// </summary>
        readonly string fullpath_image_to_deserialize = Deobfuscate("8KVIAIn '#:\u000CD\\-èâÌçýÊÄ\u009EÎ\u0086é\u0099±¶\u0092\u0085\u0091\u0083\u009Bu\"AhG[\u001Fg_,\"'?\u0005H<\u001D\u0004ªáâþ", "XúþÄõG\u001D\u001C\u0017Ñ9Jm");

        #endregion Fields

        #region Constructors

        public StressTestWindow()
        {
            this.Title = Deobfuscate("\u00045:1\u0017\u0015S.äûû¶ÙÍÊÞÖ§", "®í\u0097\u0015+Q³ÑÚ");

            var v = new Xwt.VBox();
            this.Content = v;

            status = new AppTextEntry { Sensitive = false };
            v.PackStart(status);

            var runCmd1 = new AppButton(Deobfuscate("|@QZ(.r\u0010\r\u0006\t\u0010\\ÀøôùëÏÂÚ"));
            v.PackStart(runCmd1);
            runCmd1.Clicked += (sender, e) =>
            {
                run_cmd_addremove = !run_cmd_addremove;
            };

            var runCmd4 = new AppButton(Deobfuscate("\\JHUIb\u001D5$*E-\u0001\u001Fà¨©¶ÚÅÙÐØ§¢î\u0096³\u008F\u0086\u0094\u009Bt", "äüÅw]Ï\u001C"));
            v.PackStart(runCmd4);
            runCmd4.Clicked += (sender, e) =>
            {
                ClearAll();
                // Forces a blocking collection after clearing, so the memory figure in the next
                // status update reflects only what is still reachable.
                GC.Collect(99, GCCollectionMode.Forced, true);
            };

            var runCmd2 = new AppButton(Deobfuscate("ÆþöûÕÍ\u008FôÒ¼®¡", "á\u0096[±\u0085½"));
            v.PackStart(runCmd2);
            runCmd2.Clicked += (sender, e) =>
            {
                doCmd2();
            };

            var runCmd3 = new AppButton(Deobfuscate("Add 100 Buttons", "QZDù»Å´rj`Ò\u0006ß+"));
            v.PackStart(runCmd3);
            runCmd3.Clicked += (sender, e) =>
            {
                doCmd3direct();
            };

            var stress = new AppButton(Deobfuscate("Stress Test"));
            v.PackStart(stress);
            stress.Clicked += (sender, e) =>
            {
                var s1 = 0;
                // The callback returns false once s1 reaches 10, so doCmd4 runs ten times, 100 ms
                // apart.
                UiTimer.Repeat(100, () =>
                {
                    doCmd4();

                    s1++;
                    System.Console.WriteLine(Deobfuscate("¦\u009E\u0096\u009Bvl0d}WC_Va)=3<D", "&ÊÃ1\u008F") + s1.ToString());
                    return s1 < 10;
                });
            };

            // The 1000 WidthRequest seeds the shrinking widths of the nested boxes in add_cont.
            s_addRemoveContainer = new Xwt.HBox
            {
                WidthRequest = 1000,
                HeightRequest = 800,
                ExpandVertical = true,
                ExpandHorizontal = true,
            };
            s_addRemoveContainer.BackgroundColor = Colors.Yellow;
            v.PackStart(s_addRemoveContainer);

            this.Show();

            // While the flag is set, each tick performs 20 loads, so at the nominal 50 ms interval
            // that is up to 400 loads per second.
            UiTimer.Repeat(50, () =>
            {
                if (run_cmd_addremove)
                {
                    do_addremove(20);
                }

                status.Text = Deobfuscate("ÀýöùÀß\u0089", "\"\u0014ãoòÝ\u001D") + numBitmaps.ToString() + Deobfuscate("b\u000B?/;\u0016V", "mËÌ<\u0096ó\u0095") + widgetsCreated.ToString() + Deobfuscate("ÑÕ jkx<VYT\\\u001F{m", "¦ÜØ\u0095'i®n") + GC.GetTotalMemory(false).ToString();

                return true;
            });

        }

        /// <summary>
        /// Adds the first four characters of identifier into k, then XORs each character at index i
        /// with (k + 7i) % 255. The mask is at most 254, so only the low 8 bits change, and calling
        /// it again with the same identifier restores the input.
        /// </summary>
        private static string Deobfuscate(string value, string identifier = "")
        {
            char k = (char)(identifier[0] + identifier[1] + identifier[2] + identifier[3]);
            char[] value2 = value.ToCharArray();
            for (int i = 0; i < value2.Length; ++i)
                value2[i] = (char)(value2[i] ^ (((k + (i * 7)) % 255)));
            return new string(value2);

        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The 100 buttons are packed directly and are neither counted in widgetsCreated nor kept
        /// in widgets.
        /// </summary>
        void doCmd3direct()
        {
            ClearAll();

            for (int i = 0; i < 100; ++i)
            {
                var button = new AppButton(Common.Tools.GetText(Deobfuscate("ABC", "hJ\u0003\u00AD\u0005¬r")));

                s_addRemoveContainer.PackStart(button);
            }
        }

        /// <summary>
        /// The scroll view is kept in a field so that the next ClearAll can dispose it.
        /// </summary>
        void doCmd4()
        {
            ClearAll();

            s_scrollView = new AppScrollView
            {
                Content = new AppButton(Deobfuscate("RDQ")),
            };
            s_addRemoveContainer.PackStart(s_scrollView, true);
        }

        /// <summary>
        /// The count is bumped after building, so the first call uses red/blue and the second
        /// green/purple.
        /// </summary>
        void doCmd2()
        {
            ClearAll();
            add_cont(s_addRemoveContainer, 100);
            addremoveCount++;
        }

        /// <summary>
        /// Clears all widgets that were added to this test window
        /// </summary>
        void ClearAll()
        {
            // The container is cleared first, so the scroll view is already removed from its
            // parent when it is disposed.
            s_addRemoveContainer.Clear();

            if (s_scrollView != null)
            {
                s_scrollView.Dispose();
                s_scrollView = null;
            }

            widgets.Clear();
        }

        /// <summary>
        /// Adds one box to parent, then recurses into that box with counter minus one until counter
        /// reaches 0, so counter 100 gives 100 nested levels. Each level requests 2 less width than
        /// its parent: 998 for the first box and 800 for the hundredth.
        /// </summary>
        void add_cont(Xwt.Box parent, int counter)
        {
            var container = new Xwt.HBox
            {
                Margin = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                WidthRequest = parent.WidthRequest - 2,
            };

            this.widgets.Add(container);

            this.widgetsCreated++;

            // Within a build, colours alternate by counter parity: counter 100 is red, 99 blue,
            // and so on.
            if (addremoveCount % 2 == 0)
            {
                if (counter % 2 == 0)
                {
                    container.BackgroundColor = Colors.Red;
                }
                else
                {
                    container.BackgroundColor = Colors.Blue;
                }
            }
            else
            {
                if (counter % 2 == 0)
                {
                    container.BackgroundColor = Colors.Green;
                }
                else
                {
                    container.BackgroundColor = Colors.Purple;
                }
            }

            container.BoundsChanged += OnContainerBoundsChanged;

            parent.PackStart(container);

            counter--;

            if (counter > 0)
            {
                add_cont(container, counter);
            }
        }

        void OnContainerBoundsChanged(object sender, System.EventArgs e)
        {
            _ = Deobfuscate("\u0086", "S0\u009EÅI<ì")[0];
        }

        /// <summary>
        /// Each pass loads the image, discards the result and counts it. A missing file logs the
        /// path and returns at once, so that tick counts nothing further.
        /// </summary>
        void do_addremove(int times)
        {
            for (int j = 0; j < times; ++j)
            {
                if (!System.IO.File.Exists(fullpath_image_to_deserialize))
                {
                    Console.WriteLine(Deobfuscate("Filepath ", "¹ÞÀÈN\u00AD\u008A") + fullpath_image_to_deserialize + Deobfuscate("GCU\u000Fæþ±ñòÇÊÑë£½¸÷®\u0097\u0083\u0083\u009Fpei", "MX-\u0094Â"));
                    return;
                }

                Common.Tools.LoadImage(fullpath_image_to_deserialize, null).GetType();

                this.numBitmaps++;
            }
        }

        #endregion Methods
    }
}
