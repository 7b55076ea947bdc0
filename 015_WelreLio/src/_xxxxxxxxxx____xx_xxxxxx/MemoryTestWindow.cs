using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using CalsaVia;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class MemoryTestWindow : Window
{

    private TextEntry               statusEntry;

    private int                     loadCount = 0;

    private int                     boxCount  = 0;

    private bool                    loadingEnabled = false;

    private HBox                    testArea;

    private int                     nestingRounds   = 0;

    private const bool              TestEnabled   = true;

    private ScrollView              scrollView;
    private string                  testFilePath = DecodeString("\u000E}\\SO7d:1\u0015\0\u0006ZR×âôÚíÇÄÚ\u0094´ðÿ\u0083»\u0088\u009C\u009F\u009Bvlc8KVIA\u0015\u0011)&8)\u0001\u000FR*ëþ\u00A0ÿìÄ", "");
    private List<Widget>            createdWidgets = new List<Widget>();

    public MemoryTestWindow() {
        Title = DecodeString("âÓÐ«¹«ù´\u0082\u009D\u0081Ü@bsuO@", "Ìø\\\u008D¨#æv");
        VBox box = new VBox();
        Content = box;
        statusEntry = new _____xx_xxxx______xx_xx
        {
            Sensitive = false,
        };
        box.PackStart( statusEntry );

        Button button = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("øÜÝ¦¤ªö\u0094\u0089\u008A\u0095\u009C!K}s|PB]W", "³\u001flÁèC"));
        box.PackStart( button );
        button.Clicked += (sender, args) =>
        {
            loadingEnabled = !loadingEnabled;
        };
        Button btnShowAlert = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("uQ!* y4\u0002\u001D\u0001\\Âøôù¿\u0080\u008DóÚ°«±°»Å¯\u009C\u0096nlsc", "[\u008E`ëÉq"));
        box.PackStart( btnShowAlert );
        btnShowAlert.Clicked += (sender, args) =>
        {
            ClearTestArea();
            GC.Collect(99, GCCollectionMode.Forced, true);
        };
        Button button3 = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("/4j`X$yEâìãÙËÜêÂÞå", "Ù*9¬ñN¬k©3"));
        box.PackStart( button3 );
        button3.Clicked += (sender, args) =>
        {
            BuildNestedBoxes();
        };
        Button button2 = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("\0849+\u0003M=\u0016ãîõ·ÜÐØÇÕ¯»", "tÃ\"è\u0094Üã"));
        box.PackStart( button2 );
        button2.Clicked += (sender, args) =>
        {
            AddButtons();
        };
        Button btn02 = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("guîôùæ5jáºµÅ\u008Eß¼èÕâ", "\u0088m\u007f&\u0019¥¢çõ"));
        box.PackStart( btn02 );
        btn02.Clicked +=  (sender, args) =>
        {
            int rebuildCount = 0;
            _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(100, () => {
                     RecreateScrollView();
                    Console.WriteLine(DecodeString("\r8\x0006A\x0005\0Ç¦½\x1dØÔ±¿Î°Ö", "¢e6¦ÀæÎ¬\x1c%") + ++rebuildCount);
                    bool keepRunning =  rebuildCount < 10;
                    return keepRunning;
            });
        };
        this.testArea = new HBox()
        {

            WidthRequest = 1000,
            HeightRequest = 800,
            ExpandVertical = true,
            ExpandHorizontal = true,
        };
        (testArea as Widget).BackgroundColor = Colors.Yellow;
        box.PackStart( testArea );
        this.Show();
        _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(50, () => {
            if ( loadingEnabled ) {
                LoadTestFile(20);
            }
            statusEntry.Text = DecodeString("\t*/29\u0010P", "äN1kW") + loadCount.ToString() + DecodeString("8]IUQHx", "\u009Fiõ\u0019©ãèj8") + boxCount.ToString() + DecodeString("bqedaj}", "¤ÌD\u001FY@Ýï") + GC.GetTotalMemory(forceFullCollection: false)
                .ToString();
            return true;
        });
    }

    private void AddButtons() {
        ClearTestArea();
        for ( int i = 0; i < 100; i++ ) {
            Button btn = new _x_x_xx__x_xxxx_x__xxxxx(__x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x.____xxxx_xx_x____xx(DecodeString("\x001a\x0005ªÁº¿Í°\u0084óìíûÔ", "£Ä\u0088×â")));
            testArea.PackStart( btn );
        }
    }
    private void RecreateScrollView() {
        ClearTestArea();
        scrollView = new _xx_x_xx___x__xxxx__() {
            Content = new _x_x_xx__x_xxxx_x__xxxxx(DecodeString("¥\u0091\u0082", "]ª\u0008Ý0[5Æ\u0082Í")),
        };
        testArea.PackStart( scrollView, true );
    }
    private void BuildNestedBoxes() {
        ClearTestArea();
        AddNestedBox(testArea, 100);
        nestingRounds++;
    }

    private void ClearTestArea() {
        testArea.Clear();
        if ( scrollView is not null ) {
            scrollView.Dispose();
            scrollView = null;
        }
        createdWidgets.Clear();

    }

    private void AddNestedBox( Box parent, int depth ) {
        HBox nestedBox = new HBox(){
            Margin = 1,
            ExpandVertical = true,
            ExpandHorizontal = true,
            WidthRequest = (parent as Widget).WidthRequest - 2,
        };
        

        createdWidgets.Add( nestedBox );

        boxCount++;
        if ( nestingRounds % 2 == 0 ) {
            if ( depth % 2 == 0 ) {
                (nestedBox as Widget).BackgroundColor = Colors.Red;
            }
            else {
                (nestedBox as Widget).BackgroundColor = Colors.Blue;
            }
        }
        else {
            if ( depth % 2 == 0 ) {
                (nestedBox as Widget).BackgroundColor = Colors.Green;
            }
            else {
                (nestedBox as Widget).BackgroundColor = Colors.Purple;
            }
        }
        (nestedBox as Widget).BoundsChanged += OnBoxBoundsChanged;
        parent.PackStart( nestedBox );
        depth--;
        if ( depth > 0 ) {
            AddNestedBox( nestedBox, depth );
        }

    }

    private void OnBoxBoundsChanged( object sender, EventArgs e ) {
        _ = DecodeString("M", "æ\x0019£")[0];
    }
    private void LoadTestFile( int count ) {
        for ( int i = 0; i < count; i++ ) {
            if ( !File.Exists( testFilePath ) ) {
                Console.WriteLine( DecodeString("îÈ\u008EÜÑ¢\u00AD´ø¹\u008F\u0081\u0091Ûeedv{\u0006L@\u001B", "ì¹Þ\u001B\u0099Ðú¢¼w\n") + testFilePath + DecodeString("ÃÇÑ\u008Bes.|qBMTh^2%t+\u0010\u0006\0\u0012\u000Céõ", "h*¤mÆzòÒ"));
                return;
            }
            ((object)__x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x._____x_xx_x_x_x___xx__x_( testFilePath, default(int?) )).GetType();
            loadCount++;
        }
    }

    private static string DecodeString( string text, string key ) {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for ( int i = 0; i < chars.Length; i++ ) {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string( chars );
    }
}
