/*
 * Builds a window for watching whether widgets and loaded files are released. Each button either
 * toggles repeated file loading, empties the yellow container and forces a full garbage
 * collection, fills the container with 100 nested boxes or 100 buttons, or swaps in a fresh scroll
 * view ten times from a timer. A 50 ms timer does the loading while the flag is set and shows the
 * load count, box count and managed heap size in a read-only entry. Every fill step calls
 * ClearContainer first, which is the only place the scroll view is disposed and the widget list
 * emptied.
 */
#nullable disable annotations
#nullable disable warnings

using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.XWTLeakFix5;

public class LeakTestWindow : Window {
    TextEntry statusEntry;

    int loadCount;
    int boxCount;

    bool loading;

    HBox container;
    int nestRound;

    const bool LeakCheckEnabled = true;

    ScrollView scrollView;
    /// <summary>
    /// Path checked by LoadFile on every load attempt.
    /// </summary>
    string filePath = Decode("l\u001F\"=-\u0015B\u001C\u0013÷îø¸°ñÄÖø³©¦¸ò\u0092ÒÝ\u00ADde\u007Fz|PNA\u0016\u00154+'s3\u000B\u0018\u0016\u000Bãé´ÈÉÐ\u009EÝÎ¢", "\u008F¥9ÔÖI=\u009AYÙ");

    /// <summary>
    /// Holds a reference to every nested box until ClearContainer empties it.
    /// </summary>
    List<Widget> widgets = new List<Widget>();

    public LeakTestWindow() {
        Title = Decode("", "é@\"\tyÈ9\u0080Ò,");
        var vb = new VBox();
        Content = vb;

        statusEntry = new LeakTestEntry { Sensitive = false };
        vb.PackStart( statusEntry );
        
        var but1 = new LeakTestButton(Decode("ÍÏÀÉÙÙã\u0083¼¹¸\u0083Í·\u0089fkeqpH", "*ÂFf¯bh9"));
        vb.PackStart(but1);
        but1.Clicked += (sender, e) => {
            loading = !loading;
        };

        var but2 = new LeakTestButton(Decode("~(.3+@3\u000B\u0006\u0008£Ëãýþ\u0086\u008B\u0094ü£»²¶¹\u0080Ì°\u0095neutj", "\u00849ïÔ¼©ÉGâ¶"));
        vb.PackStart(but2);
        but2.Clicked += (sender, e) => {
            ClearContainer();
            // A generation above GC.MaxGeneration makes the collection cover every generation; the
            // forced, blocking mode finishes it before the click handler returns.
            GC.Collect(99,GCCollectionMode.Forced,true);
        };

        var but3 = new LeakTestButton(Decode("Jbr\u007FQI\u0013x.0*%", "öê4ò^b[\u0086"));
        vb.PackStart(but3);
        but3.Clicked += (sender, e) => {
            AddNestedBoxes();
        };

        var but4 = new LeakTestButton(Decode("_±8;~Ù0ÖÆ±¯ÏÇÙùå¾ÀçÒå¡ÔÑáÐð¸<1", "ï.Â\t"));
        vb.PackStart(but4);
        but4.Clicked += (sender, e) => {
            AddButtons();
        };

        var but5 = new LeakTestButton(Decode("¶\u008Eajf|\0tMGS/&q\u0019-\u0003\u000CTSú¸\u00A0¾", "à\u0081k(\u0082h>Ü"));
        vb.PackStart(but5);
        but5.Clicked += (sender, e) => {
            int counter =0;
            TimerHelper.Repeat(100,()=>{
                AddScrollView();
                counter++;
                Console.WriteLine(Decode("6\u000Eæëåý¿ÕÎÆÔ®¥ð¶¬\u0080\u008DÓ", "eÞ\u0012\u001FÁ") + counter);
                // The callback returns false once counter reaches 10.
                return counter < 10;
            });
        };

        container = new HBox { WidthRequest = 1000, HeightRequest = 800, ExpandVertical = true, ExpandHorizontal = true };
        container.BackgroundColor = Colors.Yellow;
        vb.PackStart(container);
        Show();

        TimerHelper.Repeat(50,()=> {

            if(loading)
                LoadFile(20);

            // GetTotalMemory(false) reads the heap size without triggering a collection, so the
            // figure includes garbage not yet collected.
            statusEntry.Text = Decode("0\u0010\fsw< -+(éëäÏèåÇõçÈÆìÕ\u0088Ãø¸\u0082üÁ", "&¥\u008D~GÜfZ~") + loadCount
                + Decode("\u008E÷Ó»¯¢â", "³\u008AÅÜÑ®\u0097½ÙÎ") + boxCount
                + Decode(".8<NO\\\u0018J5(0{_I", "ù\u00A0\u0085í\u0016ýü$Öv¡ëvWþ") + System.GC.GetTotalMemory(false);

            
            return true;
        });
    }

    void AddButtons() {
        ClearContainer();
        for (int count =0;count<100;count++) {
            var but1 = new LeakTestButton(WelreLio.Data.Dendrite.IdFromGuid(Decode("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.FlziW\u0004AVX", "·=Ñ\u0097ëï\u0017¶Â\u0092a\u00ADfn\\")));
            container.PackStart(but1);
        }
    }

    void AddScrollView() {
        ClearContainer();
        scrollView = new LeakTestScrollView{ 
            Content = new LeakTestButton(Decode("íÉÊ", "Úû¯å\u008Fõ")) };
        container.PackStart(scrollView,true);     
    }

    /// <summary>
    /// XORs character i of s with (k + 7i) mod 255, where k is the sum of the key's first four
    /// characters. The key needs at least four characters or indexing throws.
    /// </summary>
    static string Decode(string s, string key) {
        char k = (char)(key[0] + key[1] + key[2] + key[3]);
        var cs = s.ToCharArray();
        for (int i = 0; i < cs.Length; i++) cs[i] = (char)(cs[i] ^ ((k + i * 7) % 255));
        return new string(cs);
    }

    void AddNestedBoxes() {
        ClearContainer();
        AddNestedBox(container,100);
        nestRound++;
    }

    /// <summary>
    /// Drops every reference this window holds to the previous fill: the container's children, the
    /// scroll view and the tracked boxes.
    /// </summary>
    void ClearContainer() {
        container.Clear();
        if(scrollView!=null) {
            scrollView.Dispose();
            scrollView = null;
        }
        widgets.Clear();
    } 

    /// <summary>
    /// Each level is 2 narrower than its parent, so from the 1000-wide container with depth 100 the
    /// boxes run from 998 down to 800. The colour pair switches with each call of AddNestedBoxes,
    /// and colours within a pair alternate by depth.
    /// </summary>
    void AddNestedBox(Box parent, int depth) {
        var hb = new HBox {
            Margin = 1,
            ExpandVertical = true, ExpandHorizontal = true,
            WidthRequest = parent.WidthRequest - 2
        };
        widgets.Add(hb);
        boxCount++;

        if (nestRound%2==0) {
            if (depth%2==0)
                hb.BackgroundColor = Colors.Red;
            else
                hb.BackgroundColor = Colors.Blue;
        } else {
            if (depth%2==0)
                hb.BackgroundColor = Colors.Green;
            else
                hb.BackgroundColor = Colors.Purple;
        }

        // The subscription makes each box hold a delegate that refers back to this window.
        hb.BoundsChanged += OnBoundsChanged;   
        
        parent.PackStart(hb);
        depth--;
        if (depth>0)
            AddNestedBox(hb,depth);
    }

    void OnBoundsChanged(object sender, EventArgs e) {
        _ = Decode("\u0086", "?\u008DÊP(")[0];
    }

    /// <summary>
    /// Stops at the first attempt whose file is missing, so loadCount counts only successful opens.
    /// The opened result is not stored.
    /// </summary>
    void LoadFile(int count) {
        for (int i = 0; i < count; i++) {
            if (!System.IO.File.Exists(filePath)) {
                Console.WriteLine( Decode("wÝÝÙÌÇ", "êó}¤©¬öè\u0084") + filePath + Decode("^¨¬àÿÕ\u0088ÆÛÜ£®\u0082¸\u0094\u008FÎ\u0085\u008Ek{wkL^", "½Tå\u0086½D"));
                return;
            }

            ((object)WelreLio.Data.Dendrite.Open(filePath, null)).GetType();
            loadCount++;
        }    
    }
}
