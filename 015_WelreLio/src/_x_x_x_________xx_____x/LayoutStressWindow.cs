/*
 * Builds a window whose test area is repeatedly filled and emptied with generated widgets, to put
 * load on layout and memory. Buttons toggle a file-load loop, clear the area and force a
 * collection, build a chain of nested boxes, add a hundred buttons, or schedule scroll-view
 * rebuilds, and each builder clears the area first. A callback registered in the constructor after
 * Show runs the load loop while it is enabled and writes the load count, box count and managed
 * memory into the read-only entry. Each string literal passes through Decode before use.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._x_x_x_________xx_____x;


public class LayoutStressWindow : Xwt.Window
{

    private Xwt.TextEntry _statusEntry;
    /// <summary>
    /// Counts successful loads across all loop passes and is never reset.
    /// </summary>
    private int _loadCount;
    /// <summary>
    /// Counts every nested box ever created, so the status line shows a running total that
    /// ClearTestArea does not reset.
    /// </summary>
    private int _boxCount;
    private bool _loadLoopEnabled;
    private Xwt.HBox _testArea;
    /// <summary>
    /// The parity of this value picks the colour palette in AddNestedBox, so consecutive builds
    /// alternate palettes.
    /// </summary>
    private int _nestRunCount;
    private const bool TestsEnabled = true;
    private string _testFilePath = Decode(
		    "\u0015\u0014;*$.K\u0003\u001A\u000Cçï¡»ÈËÏóÊÞ¯£û\u00ADÛÆ¤\u0092\u0093vauoGZ\u001FbM >|\n\0\u0001\u0001\u0002\u0018à«ÁòÙ\u0089ÄÅÛ"
		    , "L\u009DzÕ4lã=Þ\u0091¦");
    private Xwt.ScrollView _scrollView;
    /// <summary>
    /// Keeps the nested boxes referenced until the next clear, so the status memory figure includes
    /// them.
    /// </summary>
    private List<Xwt.Widget> _createdWidgets = new List<Xwt.Widget>();
    public LayoutStressWindow()
    {
        Title = Decode(
            ""
            , "³\nð¬ß\u0092ªGDÓ");
        Xwt.VBox vBox = new Xwt.VBox();
        Content = vBox;
        _statusEntry = new ______x___x_x_xx__xx___x
        {
            Sensitive = false
        };
        vBox.PackStart(_statusEntry);
        Xwt.Button button1 = new _xxxx__xx_xx_x__x_x____x(Decode(
            ""
            , "Ä\u001A¡T\u000EJ\u0019ò)±ìÊ±\n©ò\u0090"));
        vBox.PackStart(button1);
        button1.Clicked += (sender, e) =>
        {
            _loadLoopEnabled = !_loadLoopEnabled;
        };


        Xwt.Button button2 = new _xxxx__xx_xx_x__x_x____x(Decode(
            "ºmmnd=pNAM`\u0006<0=CLQ?\u001EôïõüÇ\u0089óØÒ©©°®"
            , "d\u001E\\\u001Bt³\u0007r¼"));
        vBox.PackStart(button2);
        button2.Clicked += (sender, e) =>
        {
            ClearTestArea();
            // A forced, blocking collection right after clearing lets the next status update show
            // how much memory the removed widgets released.
            GC.Collect(99, GCCollectionMode.Forced, true);
        };


        Xwt.Button button4 = new _xxxx__xx_xx_x__x_x____x(Decode(
            ""
            , ""));
        vBox.PackStart(button4);
        button4.Clicked += (sender, e) =>
        {
            BuildNestedBoxes();
        };

        Xwt.Button button5 = new _xxxx__xx_xx_x__x_x____x(Decode(
            "WiGHDR\u001E\u000C!2=\u0004H-\u0003\tðäüê"
            , "wõ¨ýlñ%½@"));
        vBox.PackStart(button5);
        button5.Clicked += (sender, e) =>
        {
            AddManyButtons();
        };


        Xwt.Button button3 = new _xxxx__xx_xx_x__x_x____x(Decode(
            "\u0010(\u0004\t\u001B\u0013]×èàöÌË\u008EôÎ¦«ñð§×ÝÝ"
            , "Ì1\u008BÉI\u008C°"));
        vBox.PackStart(button3);
        button3.Clicked += (sender, e) =>
        {
            int counter = 0;
            // The lambda returns counter < 10, so it reports false after its tenth run. By then it
            // has rebuilt the scroll view ten times, and each rebuild clears the area first.
            ___x_xx___xxxxxxx__x_x_._______xx_x_xx__xxxx_x_x(100, () =>
            {
                AddScrollView();
                counter++;
                Console.WriteLine(Decode("!\u001B\u0015\u0016\nà¬àùÓÇÃÚ\u009D¥¹·¸À", "c\u0002ºB%Içn1¶\u0095\u008C#") + counter);
                return counter < 10;
            });
        };


        _testArea = new Xwt.HBox{
            WidthRequest = 1000,
            HeightRequest = 800,
            ExpandVertical = true,
            ExpandHorizontal = true
        };
        _testArea.BackgroundColor = Xwt.Drawing.Colors.Yellow;
        vBox.PackStart(_testArea);


        Show();
        // Returning true on every run keeps this status and load callback registered. The status
        // text uses GetTotalMemory(false), which reads memory without forcing a collection.
        ___x_xx___xxxxxxx__x_x_._______xx_x_xx__xxxx_x_x(50, () =>
        {
            if (_loadLoopEnabled == true)
            {
                LoadTestFile(20);
            }
            _statusEntry.Text = Decode(
                "WHMT_2r"
                , "") + _loadCount + Decode(
                "¤ÉýáÅÔ\u0094", "££Âz") + _boxCount + Decode("", "") + GC.GetTotalMemory(false);
            return true;
        });
    }

    private void AddManyButtons()
    {
        ClearTestArea();
        for (var i = 0; i < 100; i++)
        {
            Xwt.Button button = new _xxxx__xx_xx_x__x_x____x(__x_xxx_xx_x_xxxxxxxx_._____x_x_x__xxx__x_xx_._____x_x___x_xxx__xxxxxx(Decode(
                ""
                , "ø-\"~!Ì`Ø")));
            _testArea.PackStart(button);
        }
    }

    private void AddScrollView()
    {

        ClearTestArea();

        _scrollView = new _xx_xx__x____x____x_xxx_
        {
            Content = new _xxxx__xx_xx_x__x_x____x(Decode(
            ""
            , "¦¡³`ë\u00A0=>\u0094"))
        };
        _testArea.PackStart(_scrollView, true);
    }

    private void BuildNestedBoxes()
    {

        ClearTestArea();


        // Starting at depth 100 under the 1000-wide test area produces 100 boxes, each 2 narrower
        // than its parent: 998, 996, down to 800 for the innermost.
        AddNestedBox(_testArea,


100


		);
        // Incremented after the build, so the first build uses the red and blue palette.
        _nestRunCount++;
    }

    private void ClearTestArea()
    {
        // Clearing the box only detaches its children, so the scroll view is also disposed
        // explicitly and its field nulled so it is not disposed twice.
        _testArea.Clear();
        if (_scrollView != null)
        {
            _scrollView.Dispose();
            _scrollView = null;
        }

        _createdWidgets.Clear();
    }

    private void AddNestedBox(Xwt.Box parent,
					 int depth)
    {

        Xwt.HBox box = new Xwt.HBox
        {
            Margin = 1,
            ExpandVertical = true,
            ExpandHorizontal = true,
            WidthRequest = parent.WidthRequest - 2
        };

        _createdWidgets.Add(box);
        _boxCount++;



        // Even runs colour even depths red and odd depths blue, while odd runs use green and
        // purple, so adjacent levels always differ in colour.
        if (_nestRunCount % 2 == 0)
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

        // Attached to every box, so a single resize of the test area raises this handler once for
        // each box whose bounds change.
        box.BoundsChanged += OnNestedBoxBoundsChanged;



        parent.PackStart(box);



        // Recursion stops when the decremented depth reaches zero, so a starting depth of 1 adds
        // exactly one box.
        depth--;
        if (depth > 0)
        {
            AddNestedBox(box,


depth


);
        }
    }

    private void OnNestedBoxBoundsChanged(object sender, EventArgs e)
    {

        char x = Decode("\u001E", "ØS#0>o\u008D¾Çþ:-")[0];

    }



    private void LoadTestFile(int count)
    {
        for (var i = 0; i < count; i++)
        {
            // The file check is repeated on every iteration, and a missing file ends the whole
            // pass early without counting it.
            if (System.IO.File.Exists(_testFilePath) == false)
            {
                Console.WriteLine(Decode(
                    ""
                    , "") + _testFilePath + Decode(
                    ""
                    , ""));
                return;
            }
            var loadedType = 
            __x_xxx_xx_x_xxxxxxxx_.
            _____x_x_x__xxx__x_xx_.__x__x____xx__xxx_x_xx_(_testFilePath).GetType();
            _loadCount++;
        }
    }


    /// <summary>
    /// Key must have at least four characters, or indexing it throws IndexOutOfRangeException. Seed
    /// is the char sum of the first four key characters, and character i is XORed with (seed + 7i)
    /// % 255. For example, a seed of 400 at index 2 gives (400 + 14) % 255 = 159. The mask never
    /// exceeds 254, so only the low eight bits change, and applying the same key twice restores the
    /// text.
    /// </summary>
    private static string Decode (string text, string key) {
char seed = (char) (key[0] + key[1] + key[2] + key[3]);
char[] chars = 
text.ToCharArray();
for (int index = 0; index < chars.Length; index++) chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
return new string(chars);
}
}
