using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public class MemoryTestWindow : Window
	{
		#region Members

		//Widgets
		TextEntry _statusEntry;

		// Test and check
		int _loadCount = 0;
		int _panelCount = 0;
		bool _loadingEnabled = false;
		HBox _testArea;
		int _nestRunCount = 0;
		const bool DebugMode = true;

		string _testFilePath = Decrypt("", "®ÃD-I¾\u0089\u0086Á");
		ScrollView _scrollView;
		List<Widget> _createdWidgets = new List<Widget>();
		#endregion Members

		#region Methods

		public MemoryTestWindow()
		{
			Title = Decrypt("q&'>*&F9\u0011\u0008ö©ÔþÿÉÃÔ", "¶dj¶Ûw\u0010");

			VBox box = new VBox();
			Content = box;
			_statusEntry = new ___xxxxx_x__x__x__xx__x_
			{
				Sensitive = false,
			};
			box.PackStart(_statusEntry);
			Button toggleLoadButton = new ______x_xx____x__x__xx_(Decrypt("\u000578\u0001\u0001\u0011[Ëäñðû\u0085ïÁß\u00A0¼¦¹³", ""));

			box.PackStart(toggleLoadButton);
			toggleLoadButton.Clicked += delegate (object sender, EventArgs e)
			{
				_loadingEnabled = !_loadingEnabled;
			};

			Button collectButton = new ______x_xx____x__x__xx_(Decrypt("", ""));
			box.PackStart(collectButton);
			collectButton.Clicked += delegate (object sender, EventArgs e)
			{
				ClearTestArea();
				System.GC.Collect(99, GCCollectionMode.Forced, true);
			};


			Button nestedPanelsButton = new ______x_xx____x__x__xx_(Decrypt("\0849+\u0003M6\u0014úìã", ""));
			box.PackStart(nestedPanelsButton);
			nestedPanelsButton.Clicked += delegate (object sender, EventArgs e)
			{
				AddNestedPanels();
			};

			Button buttonsButton = new ______x_xx____x__x__xx_(Decrypt("ÒêúÇÙÑ\u009B\u008B¤±°»Å®\u0086\u008Evf~d", "Ðá´*\txVì"));
			box.PackStart(buttonsButton);
			buttonsButton.Clicked += delegate (object sender, EventArgs e)
			{
				AddButtons();
			};

			Button scrollViewButton = new ______x_xx____x__x__xx_(Decrypt("\r'9\u0002\u001E\u0014X,åÿû÷Î\u0089ñÅÛ¤ìû¢ÐØÆ", "z\tÞë\\¯\u000E\u000CÝ"));
			box.PackStart(scrollViewButton);
			scrollViewButton.Clicked += delegate (object sender, EventArgs e)
			{
				int runCount = 0;
				____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(100, delegate ()
				{
					AddScrollView();
					int previous = runCount;
					runCount = previous + 1;
					Console.WriteLine(Decrypt("¥\u009F\u0091\u009Awo1k|TBXWb(\"2?E", "") + runCount);
					return runCount < 10;
				});
			};

			_testArea = new HBox
			{
				WidthRequest = 1000,
				HeightRequest = 800,
				ExpandVertical = true,
				ExpandHorizontal = true
			};
			_testArea.BackgroundColor = Colors.Yellow;
			box.PackStart(_testArea);
			Show();

			____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(50, delegate ()
			{
				if (_loadingEnabled)
				{
					LoadFiles(20);
				}

				_statusEntry.Text = Decrypt("~S$+6)[", "") + _loadCount + Decrypt("Æ¯\u009B\u0083fy+", "v cìCçò\u008Dä£\u0088È") + _panelCount + Decrypt("rt@\n\u000B\u0018\\öùôü¿\u009B\u008D", "") + GC.GetTotalMemory(false);
				return true;
			});
		}

		private void AddButtons()
		{
			ClearTestArea();
			for (int i = 0; i < 100; i++)
			{
				Button button = new ______x_xx____x__x__xx_(_x__x_x_xx____x____xx_xx._xx______x_xx__xx_xxxx_._xx_xxxxx__xxxx_x___x_(Decrypt("", "")));
				_testArea.PackStart(button);
			}
		}
		private void AddScrollView()
		{
			ClearTestArea();

			_scrollView = new _xxx_xx_x_xx__x_x_xx__x_
			{
				Content = new ______x_xx____x__x__xx_(Decrypt("¥\u0091\u0082", "Ut%þ")),
			};
			_testArea.PackStart(_scrollView, true);

		}

		private void AddNestedPanels()
		{
			ClearTestArea();
			AddPanel(_testArea, 100);
			_nestRunCount++;
		}


		private void ClearTestArea()
		{
			_testArea.Clear();
			if (_scrollView != null)
			{
				_scrollView.Dispose();
				_scrollView = null;
			}
			_createdWidgets.Clear();
		}

		private void AddPanel(Box parent, int depth)
		{
			var pan = new HBox
			{
				Margin = 1,
				ExpandVertical = true,
				ExpandHorizontal = true,
				WidthRequest = parent.WidthRequest - 2
			};
			_createdWidgets.Add(pan);
			_panelCount = _panelCount + 1;

			if (_nestRunCount % 2 == 0)
			{
				// r
				if (depth % 2 == 0)
				{
					pan.BackgroundColor = Colors.Red;
				}
				else // b
				{
					pan.BackgroundColor = Colors.Blue;
				}

			}
			else
			{
				if (depth % 2 == 0)
				{
					pan.BackgroundColor = Colors.Green;
				}
				else
				{
					pan.BackgroundColor = Colors.Purple;
				}
			}

			pan.BoundsChanged += OnPanelBoundsChanged;
			parent.PackStart(pan);
			depth = depth - 1;

			if (depth > 0)
			{
				AddPanel(pan, depth);
			}


		}

		private void OnPanelBoundsChanged(object sender, EventArgs e)
		{
			var _ = Decrypt("®", "¦\u008Dæ´uîÒ\"n8")[0];
		}

		static string Decrypt(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private void LoadFiles(int count)
		{
			for (int i = 0; i < count; i++)
			{
				if (!File.Exists(_testFilePath))
				{
					Console.WriteLine(Decrypt("", "¨ÓNKlzX") + _testFilePath + Decrypt("¤¦²êÅÓ\u008EÜÑ¢\u00AD´\u0088¾\u0092\u0085Ô\u008Bqea}mJT", ""));
					return;
				}
				else
				{
					_x__x_x_xx____x____xx_xx._xx______x_xx__xx_xxxx_._x__xx_xxxx_x_x_xx__xx(_testFilePath, null).GetType();
				}
				_loadCount = _loadCount + 1;
			}
		}

		#endregion Methods
	}
}
