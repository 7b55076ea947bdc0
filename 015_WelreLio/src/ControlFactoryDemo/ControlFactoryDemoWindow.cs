/*
 * A stress-test window that fills a yellow test area with generated widgets and reports counters
 * and managed memory. Buttons toggle image loading, clear the area and force a garbage collection,
 * build a chain of nested boxes, add many image widgets, or rebuild a scrolling pane on a
 * repeating timer. A 50 ms timer started in the constructor loads images while loading is enabled
 * and rewrites the status line. Every builder calls ClearTestArea first, so each test replaces the
 * last one.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Client;

using WelreLio.Desktop.Controls;

namespace WelreLio.ControlFactoryDemo
{
	public class ControlFactoryDemoWindow : Window
	{
		TextEntry statusEntry;
		/// <summary>
		/// Incremented only after a load call for an existing file returns.
		/// </summary>
		int imageLoadCount;
		/// <summary>
		/// Cumulative across runs; clearing the area never resets it.
		/// </summary>
		int nestedBoxCount;
		bool imageLoadingEnabled;
		HBox testArea;
		/// <summary>
		/// Its parity chooses the colour palette in AddNestedBox.
		/// </summary>
		int nestingRunCount;
		const bool DemoMode = true;

		ScrollView scrollView;
		string imagePath = Decode("ý\u008C\u0093\u0082\u009C\u0086Ólcg~H\u0008\0aT&\u0008#96\u0008B\u0002B\u00ADÝõúîÉÍÇß²ç\u009A¥¸\u0096Ä¢\u0098hf{sy\u0004xY@n->2", 
			"");
		
		/// <summary>
		/// Keeps references to the nested boxes until ClearTestArea empties it.
		/// </summary>
		List<Widget> nestedWidgets = new List<Widget>();

		public ControlFactoryDemoWindow()
		{
			this.Title = Decode("×ÄÅÀÄÄä\u009F·ª\u0094Çª\u009C\u009Dhdu",	"");

			VBox box = new VBox();
			this.Content = box;

			// Disabled so it only displays what the status timer writes.
			statusEntry = new _x_x_xxx_x_x_xx___x_x__() { Sensitive = false };

			box.PackStart(statusEntry);


			var te
					= new _x_x__xx_xxx_xx__x___x_(Decode("ÀôÅÎÜÒ\u009E\u008C¡²½\u0084È¬\u0084\u0098dxzuO", 
						"{äu¾÷"));
			box.PackStart(te);
			te.Clicked += (sender, e) => 
			{
				imageLoadingEnabled = !imageLoadingEnabled;
			};



			var theoo
							= new _x_x__xx_xxx_xx__x___x_(Decode(";\u0013ãìæ»öÌÃÃ\u009E\u0084¾¶»ÁÎÏ±\u009Cwnr}D\u0008lYQ(.1-",
							"\u0005îv\u000E"));
						box.PackStart(theoo);

						theoo.Clicked += (sender, e) => 
						{
							ClearTestArea();
							// Runs after the clear so that reclaimable widgets are collected
							// before the next memory reading.
							GC.Collect(99, GCCollectionMode.Forced, true);

						};

			var dowwwb
										= new _x_x__xx_xxx_xx__x___x_(Decode("9óíîâø\u0084éÝÁ¥´", 
											"ì&C$"));
						box.PackStart(dowwwb);

						dowwwb.Clicked += (sender, e) => 
						{
							AddNestedBoxes();
						};



					var doowwwb
												= new _x_x__xx_xxx_xx__x___x_(Decode("PhDI[S\u001D\r&3>\u0005G,\0\u0008÷åÿë",
													"Ü§Î¿\u0084{\u0002É"));
								box.PackStart(doowwwb);

								doowwwb.Clicked += (sender, e) => 
								{
									AddManyButtons();
								};


								var ddd
															= new _x_x__xx_xxx_xx__x___x_(Decode("",
																"]6ßç^\u00AD\u000E\r"));
											box.PackStart(ddd);

											ddd.Clicked += (sender, e) => 
											{
												int tickCount = 0;
												// Rebuilds the pane on each tick; the callback
												// returns false from its tenth call onward.
												_x_x_x__xxx__x___x_x_.TimeoutInvoke(100,	() => 
												{
													AddScrollingPane();
													tickCount++;
													Console.WriteLine(Decode("¥\u009F\u0091\u009Awo1k|TBXWb(\"2?E", "\u001F @gÎ\u000E") + tickCount);
													return tickCount < 10;
												});

											};



			testArea = new HBox { WidthRequest = 1000, HeightRequest = 800, ExpandVertical = true
				, ExpandHorizontal = true
			};
			testArea.BackgroundColor = Colors.Yellow;

			box.PackStart(testArea);


			Show();

			// Returns true every time, and with loading enabled adds 20 loads per tick.
			_x_x_x__xxx__x___x_x_.TimeoutInvoke(50, () => 
			{
				if (imageLoadingEnabled)
				{
					LoadImages(20);
				}


				statusEntry.Text =
					Decode("lAR]$;u", "")
					+ imageLoadCount
					+ Decode("\u0003h^@Z5w", "(\u0098Ô\u008DRö")
					+ nestedBoxCount
					+ Decode("", "")
					+ GC.GetTotalMemory(false);

				return true;
			});

		}

		void AddManyButtons()
		{

			ClearTestArea();

			// Builds 100 widgets, each from the same decoded image name.
			for (int i = 0; i < 100; i++)
			{
				var button = new _x_x__xx_xxx_xx__x___x_(
					_xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(
					Decode("ßúüâÕÏÜÒí\u008E´«´\u0092\u0082\u0084ÕJgp\u007FzU\u0003uY-<$y.\u000B\u000B",
						"Á[0>ëù°\u007F²?d¦¬")));

				testArea.PackStart(button);



			}
		}

		void AddScrollingPane()
		{
			ClearTestArea();

			var button = new _x_x__xx_xxx_xx__x___x_(
				Decode("\u000C.+", "\u001DÕØx¬ö\u009E")
				);
			// Kept in a field so ClearTestArea can dispose it on the next rebuild.
			scrollView = new _x_xx____xx_xx__xx_x_x__ { Content = button };

			testArea.PackStart(scrollView, true);
		}

		/// <summary>
		/// Reads the first four characters of key and XORs character i with (sum + 7i) % 255. For a
		/// key summing to 300, i = 2 uses (300 + 14) % 255 = 59. Applying it twice restores the
		/// text.
		/// </summary>
		static string Decode(string text,
		string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			var charArray = text.ToCharArray();
			for (int i = 0; i < charArray.Length; i++)
			{
				charArray[i] = (char)(charArray[i] ^ (c + i * 7) % 255);
			}

			return new string(charArray);
		}

		void AddNestedBoxes()
		{
			ClearTestArea();

			// Builds 100 levels, each box packed inside the previous one.
			AddNestedBox(
				testArea
				,
				100);

			// Incremented after building, so the next run uses the other palette.
			nestingRunCount++;
		}

		void ClearTestArea()
		{
			testArea.Clear();

			// Disposed and nulled so a second clear does not dispose it again.
			if (scrollView != null)
			{
				scrollView.Dispose();
				scrollView = null;
			}

			nestedWidgets.Clear();
		}



		void AddNestedBox
			(Box parent, int depth)
		{
			// Each level is 2 narrower than its parent: 998, 996, and so on, down to 800 at the
			// hundredth box.
			var hhhhh
										= new HBox() { Margin = 1, ExpandVertical = true
				, ExpandHorizontal = true
				, WidthRequest = parent.WidthRequest - 2
			};


			nestedWidgets.Add(hhhhh);
			

			nestedBoxCount++;


			// Even runs alternate red and blue, odd runs green and purple, with the colour
			// switching at every level.
			if (nestingRunCount % 2 == 0)
			{
				if (depth % 2 == 0)
				{
					hhhhh.BackgroundColor = Colors.Red;
				}
				else
				{
					hhhhh.BackgroundColor = Colors.Blue;
				}
			}
			else
			{
				if (depth % 2 == 0)
				{
					hhhhh.BackgroundColor = Colors.Green;
				}
				else
				{
					hhhhh.BackgroundColor = Colors.Purple;
				}
			}

			hhhhh.BoundsChanged += OnNestedBoxBoundsChanged;


				parent.PackStart(hhhhh);


			// Decremented before the check, so depth n yields exactly n boxes.
			depth--;

			if (depth > 0)
			{
				AddNestedBox(hhhhh, depth);
			}

		}

		void OnNestedBoxBoundsChanged(object sender, EventArgs e)
		{
			_ = Decode("\u009D", "#Ô\u009FeÜ¤ñk\u0004/`ö#\u001B%¹B")[0];
		}

		void LoadImages(int count)
		{
				for (int i = 0; i < count; i++)
			{
				// Checked on every iteration; a missing file ends the batch without counting.
				if (!System.IO.File.Exists(imagePath))
				{
					Console.WriteLine(Decode("úÔâ\u00A0½¶¹\u0080Ì\u0095\u0093nl0qqPBW\u001A <o", "¤\u0016È1\u0090ÚdÍ7") + imagePath
						+ Decode(")=7m@X\u0013S,)(3\r\u0005\u001F\u001AYðõáåùÑÆÈ", ""));

					return;
				}



				_xxxxx_____x_xxxx___x.Images._xx_xx_xx___xxxxxx_xx(imagePath).GetType();


				imageLoadCount++;

			}


		}


	}
}
