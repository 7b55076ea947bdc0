using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
public class MemoryTestWindow : Window
	{
	TextEntry _statusEntry;
	int _loadCount;
	int _boxCount;
	bool _loadEnabled;
	HBox _testArea;
	int _pass;
	ScrollView _scrollView;
	string _testFilePath = Unscramble("^-\u000Cãÿç´ÊÁÅÐÖêâ\u0087²\u0084ª\u009D\u0097\u0094k#e#\u000E|J[M(*&<\u0013H;\u0006\u0019ñ¥ÁùöÈÙÑßâ\u009A»®ð\u008F\u009C\u0094", "");

	//---

	public MemoryTestWindow ()
		{
		Title = Unscramble("", "â\u0003s$§éæ·\u0003Î");
		var vbox = new VBox ();
		Content = vbox;

		_statusEntry = new _______x____x__xx_xx_xx () { Sensitive = false };
		vbox.PackStart (_statusEntry);

		var toggleButton = new ___xxx___x___xx__xxxxx__ (Unscramble("@tEN\\R\u001E\u000C!2=\u0004H,\u0004\u0018åÿûöÎ", "¸\u0083Ê\rÙóÈx"));
		vbox.PackStart (toggleButton);
		toggleButton.Clicked += (object sender, EventArgs e) =>
			{
			_loadEnabled = !_loadEnabled;
            };

		var clearButton = new ___xxx___x___xx__xxxxx__ (Unscramble("", "3q\u009F\u000E\u001Calî~¿²Ì¾"));
        vbox.PackStart (clearButton);
        clearButton.Clicked += (object sender, EventArgs e) =>
            {
            ClearTestArea ();
			GC.Collect (99, GCCollectionMode.Forced, true);
            };

		var boxesButton = new ___xxx___x___xx__xxxxx__ (Unscramble("\"\u001A\n\u0017\tá«ÐöØÂÝ", "\u0008òÓ\u0092~<DEø\u00A0"));
		vbox.PackStart (boxesButton);
        boxesButton.Clicked += (object sender, EventArgs e) =>
            {
			AddNestedBoxes ();
            };

			var buttonsButton = new ___xxx___x___xx__xxxxx__ (Unscramble("", ""));
		vbox.PackStart (buttonsButton);
		buttonsButton.Clicked += (object sender, EventArgs e) =>
			{
			AddManyButtons ();
			};

		var scrollButton = new ___xxx___x___xx__xxxxx__ (Unscramble("", "ÞOýh\u0081Åí{¤y\u0006"));
		vbox.PackStart (scrollButton);
		scrollButton.Clicked += (object sender, EventArgs e) =>
			{
			int count = 0;

			_xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(100,
				() =>
				{
				ShowScrollView ();
				count++;
				System.Console.WriteLine(Unscramble("", "'\u008E0íºçy¶") + count.ToString());
				return count < 10;
				});
			};

		//---

		_testArea = new HBox() { WidthRequest = 1000, HeightRequest = 800, ExpandVertical = true, ExpandHorizontal = true };
		_testArea.BackgroundColor = Colors.Yellow;
		vbox.PackStart (_testArea);

		//---

		Show ();

		//---

		_xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(50,
			() =>
			{
			if (_loadEnabled)
				LoadTestFile (20);
			
            _statusEntry.Text = Unscramble("\\qBMTK\u0005", "\u0017oIE¹\u0080/¸EW") + _loadCount.ToString () + Unscramble("", "â\u001F\u0019´") + _boxCount.ToString () + Unscramble("", "") + GC.GetTotalMemory (false).ToString ();
			return true;
			});
		}

    void AddManyButtons()
		{
		ClearTestArea ();
		const int ButtonCount = 100;
		for (int i = 0; i < ButtonCount; i++)
			{
			var button = new ___xxx___x___xx__xxxxx__ (___x__x___xxx__xxxx_____.Images.__x_____x___xx_xxxx___ (Unscramble("\u008E\u0089\u008D\u00AD\u0084\u009Clb=^D[DBR4e\u001B4\u0001\0\u000B\u0006RÂèþíë\u0088ÝÚÜ", "{vÞ\n\u001C\u001Feð")));

			_testArea.PackStart (button);
			}
		}

	//---

	void ShowScrollView()
		{
		ClearTestArea ();

        var scrollView = new _x_x__x__x____x____xxx_ ();

        _scrollView = scrollView;
        scrollView.Content = new ___xxx___x___xx__xxxxx__ (Unscramble("\u0016\0\u0015", ":\u0011ÃO]ûs\u009E"));
        _testArea.PackStart (scrollView, true);
		}

    void AddNestedBoxes()
		{
		ClearTestArea ();
		AddBoxes (_testArea, 100);
		_pass++;
		}

    void ClearTestArea ()
		{
		_testArea.Clear ();
		if (_scrollView != null)
			{
			_scrollView.Dispose ();
			_scrollView = null;
			}
        _boxes.Clear ();
		}

	//---
    public readonly List<Widget> _boxes = new List<Widget>();
    void AddBoxes(Box parent, int depth)
		{
        var box = new HBox()
		{
		Margin = 1,
		ExpandVertical = true, ExpandHorizontal = true,
        WidthRequest = parent.WidthRequest - 2
		};

        _boxes.Add (box);
        _boxCount++;

		if ( _pass % 2 == 0)
            box.BackgroundColor = depth % 2 == 0 ? Colors.Red : Colors.Blue;
		else
            box.BackgroundColor = depth % 2 == 0 ? Colors.Green : Colors.Purple;

        box.BoundsChanged += OnBoxBoundsChanged;
        parent.PackStart (box);

        depth--;
		if (depth > 0)
            AddBoxes (box, depth);
		}


    void OnBoxBoundsChanged(
        object sender, 
        EventArgs e)
		{
        var _ = Unscramble("\u0085", "")[0];
		}
	//---

    void LoadTestFile(int count)
		{
		for (int i = 0; i < count; i++)
			{
            if (!System.IO.File.Exists(_testFilePath))
				{
                Console.WriteLine(Unscramble("", "#7¥Pü\u000EÍ") + _testFilePath + Unscramble ("/;=WNF\u0019)*/293\u000B\u0005\u0010_öÿûëÇÛÜÎ", "¬øT\u0015×¿\u000E"));
				return;
				}


            ((object)___x__x___xxx__xxxx_____.Images._x_x_x_x____xx__xxxxxx_(_testFilePath, null)).GetType ();
            _loadCount++;
			}
		}

    static string Unscramble(string text, string key)
		{
		var seed = (char)(key [0] + key [1] + key [2] + key [3]);
		var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
			{
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

        return new string(chars);
		}
	}
}
