/*
 * Shows a dialog for picking an image from a pictures folder and passes the chosen file, with the
 * Id of the given thought, to a method on brain. Five radio buttons in the side panel choose where
 * the list comes from: a subfolder, a keyword search, the thought's own text, a random draw, or
 * recently chosen images. Every change of source ends in RefreshImages, which refills the parallel
 * imagePaths and imageTitles arrays and resets the thumbnail cache. The nested ImageGrid canvas
 * draws those thumbnails in a centred grid and loads them lazily, while the scroll view's handler
 * frees thumbnails far from view. Clicking a cell calls ApplyBackground, which records the image
 * as recent and disposes the dialog; Dispose and the Disposed handler then write the recent list,
 * the source, the search text and the category back to stored settings.
 */
using Ixlerio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
	public class _x__xxx__x___x_x__xxx_xx : _xxxx___x___xx__x__xx__x
	{
		/// <summary>
		/// Member names are persisted as text by Dispose and read back with Enum.TryParse in
		/// LoadSettings, so renaming a member makes a stored choice fail to parse, and the dialog
		/// keeps the folder source.
		/// </summary>
		private enum ImageSource
		{
			__x_____x___xx_x__x____,
			____xx____xxx_x__xx__x_,
			____xxx__x_x_x_xxxxx_,
			__xx__xx___xx_x_xx__x_,
			___x__xxx_xxx____xx___x
		}

		private const int MaxSearchResults = 72;

		private const int MaxRecentImages = 144;

		private const bool ExtendedSearch = false;

		private const int MaxRandomResults = 72;

		private const int MinSearchResults = 5;

		private const bool ShowFileNames = false;

		/// <summary>
		/// Width and height of one grid cell in pixels: the thumbnail plus padding on both sides,
		/// 40 + 3 * 2 = 46 with the defaults.
		/// </summary>
		private int cellSize;

		/// <summary>
		/// Left margin that centres the columns inside the visible width; HitTest and GetCellRect
		/// both subtract or add it, so they must stay in step.
		/// </summary>
		private int gridOffsetX;

		private WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thought;

		private WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx brain;

		private Xwt.ListBox categoryList;

		private _xxx__xxxx__xxxx_xx_xx__ shuffleButton;

		private Xwt.HBox mainBox;

		private Xwt.ScrollView scrollView;

		private _x__xxx__x___x_x__xxx_xx.ImageGrid imageGrid;

		private const int CachedImageRange = 300;

		/// <summary>
		/// Parallel to imagePaths; a null slot means the thumbnail is not loaded yet or was
		/// released by ReleaseDistantThumbnails.
		/// </summary>
		private Xwt.Drawing.Image[] thumbnails;

		private Xwt.RadioButtonGroup sourceGroup;

		private __x_xxxxx__xx_x___xx_ folderRadio;

		private __x_xxxxx__xx_x___xx_ searchRadio;

		private __x_xxxxx__xx_x___xx_ thoughtRadio;

		private __x_xxxxx__xx_x___xx_ randomRadio;

		private __x_xxxxx__xx_x___xx_ recentRadio;

		private _x__xxx__x___x_x__xxx_xx.ImageSource currentSource;

		private WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_._x_x__xx_xx_x_x__xx_x__x searchBox;

		private ___xx_____x_x_x__xx_x_ hintLabel;

		private string picturesFolder;

		private int columnCount;

		private int rowCount;

		/// <summary>
		/// The band OnDraw last painted, which reaches half a screen above and below the visible
		/// area; the scroll handler redraws only when the view leaves this band or its width
		/// changes.
		/// </summary>
		private Xwt.Rectangle lastDrawnRect;

		private ____x__x_xx_x___xx_x___x tooltipWindow;

		private ___xx_____x_x_x__xx_x_ tooltipLabel;

		private int thumbnailSize = 40;

		private int cellPadding = 3;

		private string[] imageTitles = new string[0];

		private string[] imagePaths = new string[0];

		/// <summary>
		/// Paths in most-recently-used order, newest first, capped at MaxRecentImages by
		/// ApplyBackground.
		/// </summary>
		private List<string> recentImages = new List<string>();

		/// <summary>
		/// Creation-time window around the marker file; picture files created inside it are
		/// rejected by IsPictureFile, and MinValue means no window is active.
		/// </summary>
		private DateTime excludedFrom = DateTime.MinValue;

		private DateTime excludedUntil = DateTime.MinValue;

		private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("", ""));

		/// <summary>
		/// Static, so the names list and keywordIndex load only once per process; keywordIndex maps
		/// a keyword to positions in pictureNames, which AddPicture turns into file paths.
		/// </summary>
		private static List<string> pictureNames = new List<string>();

		private static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();

		private static readonly string MarkerFileName = Decode("ZL@]VR6c\u00113\u0013\u000COUOÛ¿ª·ÐÉÉ", "");

		public override bool ____x__xxx_xxxx_xxxxx__
		{
			get
			{
				return true;
			}
		}

		public _x__xxx__x___x_x__xxx_xx(Xwt.Widget ___xx__xxxxx_______x___x, WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx ____x__xx_x_x_x_xxxx__x, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ _x__xx____xxx__xxx___x__)
            : base(___xx__xxxxx_______x___x)
		{

			thought = _x__xx____xxx__xxx___x__;
			brain = ____x__xx_x_x_x_xxxx__x;
			// The recent list is restored from stored JSON only when something was saved.
			if (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._____x__xx_x__x_x_____.Length > 0)
			{
				recentImages = JsonConvert.DeserializeObject<List<string>>(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._____x__xx_x__x_x_____);
			}
			// BuildLayout runs OnSourceChanged before picturesFolder is set; Directory.Exists
			// returns false for null, so that first RefreshImages returns without work, and
			// LoadSettings then fills the categories and restores the saved state.
			BuildLayout();
			LoadSettings();
			((Component)this).Disposed += new EventHandler(OnDisposed);

		}

		protected override void Dispose(bool disposing)
		{

			// Saves the recent list, the active source name and the search text so the next dialog
			// can restore them in the constructor and in LoadSettings.
			_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._____x__xx_x__x_x_____ = JsonConvert.SerializeObject(recentImages);
			_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxx__xxx_x_x_x__xx_xx = currentSource.ToString();
			_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._____xxxx___xxx_x_xxx___ = searchBox._xxx_x_xx_xx____xx____x;
            base.Dispose(disposing);
			DisposeThumbnails();

		}

		/// <summary>
		/// Disposes every loaded thumbnail, drops the array and closes any open title tooltip;
		/// RefreshImages calls it before creating a fresh array for new results.
		/// </summary>
		private void DisposeThumbnails()
		{
			if (thumbnails == null)
			{
				return;
			}
			Image[] images = thumbnails;
			foreach (Image image in images)
			{
				image?.Dispose();
			}
			thumbnails = null;
			if (tooltipWindow != null)
			{
				((Component)tooltipWindow).Dispose();
				((Component)tooltipLabel).Dispose();
				tooltipWindow = null;
				tooltipLabel = null;
			}

		}

		/// <summary>
		/// Stores the selected category so LoadSettings can reselect it next time.
		/// </summary>
		private void OnDisposed(object sender, EventArgs e)
		{

			string text = (string)categoryList.SelectedItem;
			_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__xxx__xx_x_xxxx___ = text;

		}

		private void BuildLayout()
		{
			((Widget)this).Height = (double)((WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ? 424 : 432) + 20);
			((Widget)this).Width = (double)((WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ? 590 : 570) + 20);
			// Cell size must be set before the scroll handler divides by it.
			cellSize = thumbnailSize + cellPadding * 2;
			Xwt.Canvas canvas = new Xwt.Canvas();
			((Widget)this).Content = canvas;
			mainBox = new HBox
			{
				Spacing = 0.0
			};
			canvas.AddChild(mainBox, new Rectangle(5.0, 5.0, ((Widget)this).Width - 10.0, ((Widget)this).Height - 10.0));
			_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_._xxx___x__xxxx__xx____xx(canvas, true);
			VBox sidePanel = new VBox
			{
				WidthRequest = 180.0,
				Margin = 5.0
			};
			mainBox.PackStart(sidePanel, false, false);
			sourceGroup = new RadioButtonGroup();
			folderRadio = new __x_xxxxx__xx_x___xx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode(",\u0006\u0017\u0011ëì¼ÐÃÈÀ\u009Bþ±¥¦«º", ">êmÑáY"), 0, false))
			{
				Group = sourceGroup
			};
			searchRadio = new __x_xxxxx__xx_x___xx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("\u000B?<\u0008\u0004\u0015WÉäáû²ðÏÐÊÜ®", ""), 0, false))
			{
				Group = sourceGroup
			};
			thoughtRadio = new __x_xxxxx__xx_x___xx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("\u0084®¯¹³\u0084Ä¸\u009Boi FiDMTKK/\":(", "¨Û3\tÊ`\u0088a¥\u000Eë"), 0, false))
			{
				Group = sourceGroup
			};
			randomRadio = new __x_xxxxx__xx_x___xx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("\u0002$57\r\u000E^>\u001Dêâ½ÈÀÆËÙÐ", "{µEÏ?fþâ"), 0, false))
			{
				Group = sourceGroup
			};
			recentRadio = new __x_xxxxx__xx_x___xx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("èÚÛ\u00AD§¨ø\u0094\u0087\u0084\u009C×SmlssP", ""), 0, false))
			{
				Group = sourceGroup,
				Sensitive = (recentImages.Count > 0)
			};
			sidePanel.PackStart(folderRadio, false, false);
			sidePanel.PackStart(searchRadio, false, false);
			sidePanel.PackStart(thoughtRadio, false, false);
			sidePanel.PackStart(randomRadio, false, false);
			sidePanel.PackStart(recentRadio, false, false);
			searchBox = new WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_._x_x__xx_xx_x_x__xx_x__x((Ixlerio.__xxxx__xx__x_xxxxxx___.__x__xxx___x_x_x_x_xxxx_)1, true, false, true);
			searchBox.___xx____x_x___xxxxxx__x = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("(\u001A\u001Bíçè¸ÔÇÄÜ\u0097\u0093¢¯§¿\u008B", ""), 0, false);
			searchBox._x_x_____xx__x_xx_x_xxxx += RefreshImages;
			sidePanel.PackStart(searchBox, false, false);
			shuffleButton = new _xxx__xxxx__xxxx_xx_xx__(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "$ËÁB\\ôÀ/e£"), 0, false));
			shuffleButton.Clicked += new EventHandler(OnShuffleClicked);
			sidePanel.PackStart(shuffleButton, false, false);
			hintLabel = new ___xx_____x_x_x__xx_x_
			{
				Wrap = Xwt.WrapMode.Word
			};
			sidePanel.PackStart(hintLabel, false, false);
			categoryList = new ____xx_x_xxxxx_x__xxx_x_
			{
				ExpandVertical = true,
				HeightRequest = ((double)((!WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac) ? 315 : 315))
			};
			sidePanel.PackStart(categoryList);
			scrollView = new __x_____xx_x__xxxxxx_x_x
			{
				BackgroundColor = ((!_xx_____xx_xxxx_xx__xxx_.__xxx_xxxx_xxxxxx__xxx__) ? new Color(0.75, 0.75, 0.75) : new Color(0.25, 0.25, 0.25)),
				Margin = 1.0,
				MarginLeft = 0.0,
				HorizontalScrollPolicy = Xwt.ScrollPolicy.Never,
				VerticalScrollPolicy = Xwt.ScrollPolicy.Automatic
			};
			((Widget)scrollView).VisibleRectChanged += delegate
			{
				// The handler skips a zero-height rectangle, which the view can report before it
				// is laid out.
				Rectangle visibleRect = scrollView.VisibleRect;
				if (!(visibleRect.Height == 0.0))
				{
					int previousColumns = columnCount;
					// Example: a visible width of 500 with 46-pixel cells gives 10 columns and a
					// centring offset of (500 - 460) / 2 = 20.
					columnCount = (int)visibleRect.Width / cellSize;
					gridOffsetX = ((int)visibleRect.Width - columnCount * cellSize) / 2;
					if (previousColumns != columnCount)
					{
						UpdateRowCount();
					}
					// Index of the cell nearest the middle of the view: with Top 100, Height 300
					// and 10 columns, row (100 + 150) / 46 = 5, so the index is 5 * 10 + 5 = 55.
					int centerIndex = (int)(visibleRect.Top + visibleRect.Height / 2.0) / cellSize * columnCount + columnCount / 2;
					ReleaseDistantThumbnails(centerIndex);
					if (lastDrawnRect.Width != visibleRect.Width || !lastDrawnRect.Contains(visibleRect))
					{
						imageGrid.QueueDraw();
					}
				}
			};
			imageGrid = new ImageGrid(this);
			scrollView.Content = imageGrid;
			mainBox.PackStart(scrollView, expand: true);
			// The handler is attached before the folder radio is activated, and it is also called
			// directly so the panel visibility matches the initial state.
			sourceGroup.ActiveRadioButtonChanged += OnSourceChanged;
			folderRadio.Active = true;
			OnSourceChanged(null, EventArgs.Empty);

		}

		private void OnShuffleClicked(object sender, System.EventArgs e)
		{

			RefreshImages(null, EventArgs.Empty);

		}

		/// <summary>
		/// Shows only the controls the active source needs, sets the hint and focus, records the
		/// source in currentSource and reloads the images; when several checks run, the last
		/// matching branch sets currentSource.
		/// </summary>
		private void OnSourceChanged(object sender, System.EventArgs e)
		{

			((Widget)searchBox).Visible = searchRadio.Active;
			((Widget)hintLabel).Visible = (searchRadio.Active || thoughtRadio.Active || recentRadio.Active || randomRadio.Active);
			((Widget)categoryList).Visible = folderRadio.Active;
			((Widget)shuffleButton).Visible = randomRadio.Active;
			if (searchRadio.Active)
			{
				hintLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false);
				searchBox.SetFocus();
				searchBox.__x___x_xxxxx_____x_x_x();
				currentSource = _x__xxx__x___x_x__xxx_xx.ImageSource.____xx____xxx_x__xx__x_;
			}
			if (thoughtRadio.Active)
			{
				hintLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("¶\u0090`d`q3mH]Wn\u0014;2;\u0006\u0019\u00051\u0011õùæîÁÝÙØÐ¶", ""), 0, false);
				((Widget)scrollView).SetFocus();
				currentSource = _x__xxx__x___x_x__xxx_xx.ImageSource.__x_____x___xx_x__x____;
			}
			if (randomRadio.Active)
			{
				hintLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("SwD@\\]o\u0001,93J9\u0013\u0017äèãÜòÐÞÃÍÜ²¤»µ\u0091", "@\n¥'"), 0, false);
				((Widget)shuffleButton).SetFocus();
				currentSource = _x__xxx__x___x_x__xxx_xx.ImageSource.__xx__xx___xx_x_xx__x_;
			}
			if (recentRadio.Active)
			{
				hintLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "%\rbË"), 0, false);
				((Widget)scrollView).SetFocus();
				currentSource = _x__xxx__x___x_x__xxx_xx.ImageSource.___x__xxx_xxx____xx___x;
			}
			if (folderRadio.Active)
			{
				((Widget)categoryList).SetFocus();
				currentSource = _x__xxx__x___x_x__xxx_xx.ImageSource.____xxx__x_x_x_xxxxx_;
			}
			RefreshImages(null, EventArgs.Empty);

		}

		private void LoadSettings()
		{
			LoadPictureFolders();
			// SelectionChanged is hooked only after LoadPictureFolders has filled the list, so
			// adding the folder names does not refresh the images.
			categoryList.SelectionChanged += new EventHandler(RefreshImages);
			searchBox._xxx_x_xx_xx____xx____x = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._____xxxx___xxx_x_xxx___;
			_x__xxx__x___x_x__xxx_xx.ImageSource source;
			// Activating the saved radio can raise ActiveRadioButtonChanged, which reloads the
			// images for that source; an unknown or empty value leaves the folder source active.
			if (Enum.TryParse<_x__xxx__x___x_x__xxx_xx.ImageSource>(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxx__xxx_x_x_x__xx_xx, out source))
			{
				switch (source)
				{
					case _x__xxx__x___x_x__xxx_xx.ImageSource.____xxx__x_x_x_xxxxx_:
						folderRadio.Active = true;
						break;
					case _x__xxx__x___x_x__xxx_xx.ImageSource.____xx____xxx_x__xx__x_:
						searchRadio.Active = true;
						break;
					case _x__xxx__x___x_x__xxx_xx.ImageSource.___x__xxx_xxx____xx___x:
						recentRadio.Active = true;
						break;
					case _x__xxx__x___x_x__xxx_xx.ImageSource.__x_____x___xx_x__x____:
						thoughtRadio.Active = true;
						break;
					case _x__xxx__x___x_x__xxx_xx.ImageSource.__xx__xx___xx_x_xx__x_:
						randomRadio.Active = true;
						break;
				}
			}
			string text = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__xxx__xx_x_xxxx___;
			// Falls back to the first category when the saved one no longer exists, and leaves
			// nothing selected when there are no categories.
			if (categoryList.Items.Contains(text))
			{
				categoryList.SelectedItem = text;
			}
			else if (categoryList.Items.Count > 0)
			{
				categoryList.SelectRow(0);
			}

		}

		/// <summary>
		/// Finds the pictures folder, sets the exclusion window from the marker file, lists each
		/// subfolder that holds at least one picture file, and loads the static name list and
		/// keyword index the first time.
		/// </summary>
		private void LoadPictureFolders()
		{
			picturesFolder = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._x___x__x___xx____xxx_x_();
			if (!Directory.Exists(picturesFolder))
			{
				Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "V,ò\u0092\u0010[") + picturesFolder, new object[0]), 316);
				return;
			}
			string markerPath = Path.Combine(picturesFolder, MarkerFileName);
			if (File.Exists(markerPath))
			{
				FileInfo fileInfo = new FileInfo(markerPath);
				Logger.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(Decode("", "l;*\u008A2\u000C!*\u00062ª"), markerPath, Decode("", "ï!v£¤Îa"), string.Format("{0}", fileInfo.CreationTime), Decode("ú", "")), new object[0]), 323);
				// The window runs from one minute before to one minute after the marker's creation
				// time; a file created 30 seconds after the marker falls inside it.
				excludedFrom = fileInfo.CreationTime - TimeSpan.FromMinutes(1.0);
				excludedUntil = excludedFrom + TimeSpan.FromMinutes(2.0);
			}
			// The subfolders are sorted so the categories appear in name order.
			List<string> list = Directory.EnumerateDirectories(picturesFolder).ToList();
			list.Sort();
			foreach (string item in list)
			{
				if (Enumerable.Any(Enumerable.Where(Directory.EnumerateFiles(item), file => IsPictureFile(file))))
				{
					string prefix = Decode("", "4\u009F§Iéî\u0097");
					string fileName = Path.GetFileName(item);
					categoryList.Items.Add(prefix + fileName);
				}
			}
			// Returns early once the names are loaded, so the keyword index is read only when
			// pictureNames is loaded too.
			if (pictureNames.Count != 0)
			{
				return;
			}
			string path = Path.Combine(picturesFolder, Decode("", "4\u009F§Iéî\u0097"));
			if (File.Exists(path))
			{
				pictureNames = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(path, Encoding.UTF8));
			}
			else
			{
				Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("GxklOCS\u0001b", "") + path, new object[0]), 346);
			}
			string path2 = Path.Combine(picturesFolder, Decode("xZT[0d;+0\u0008", ""));
			if (File.Exists(path2))
			{
				keywordIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(path2, Encoding.UTF8));
			}
			else
			{
				Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("ÕöÕÞÝÕ¥óð", "\u00AD\u008AF\u001A") + path2, new object[0]), 353);
			}

		}

		/// <summary>
		/// Accepts two file extensions, ignoring case; files with the second extension are rejected
		/// when their creation time lies strictly inside the exclusion window.
		/// </summary>
		private bool IsPictureFile(string path)
		{
			if (path.EndsWith(Decode("|*\u0016\0", "\u0008v¯$\u0012ó"), StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			if (path.EndsWith(Decode("ºëÌÎ", "S\u0016<î\u001ENü"), StringComparison.OrdinalIgnoreCase))
			{
				if (excludedFrom != DateTime.MinValue)
				{
					FileInfo fileInfo = new FileInfo(path);
					if (fileInfo.CreationTime > excludedFrom && fileInfo.CreationTime < excludedUntil)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rebuilds the result list for the active source; titles is filled only by AddPicture, so
		/// folder and recent results get their titles from the file names further down.
		/// </summary>
		private void RefreshImages(object sender, System.EventArgs e)
		{

			if (!Directory.Exists(picturesFolder))
			{
				return;
			}
			List<string> list = new List<string>();
			List<string> titles = new List<string>();
			if (folderRadio.Active)
			{
				if (categoryList.SelectedItem == null)
				{
					return;
				}
				// The selected text is trimmed before it is joined to the pictures folder.
				string path = ((string)categoryList.SelectedItem).Trim();
				string[] folders = new string[1]
				{
					Path.Combine(picturesFolder, path)
				};
				foreach (string item in folders)
				{
					foreach (string item2 in Enumerable.Where(Directory.EnumerateFiles(item), file => IsPictureFile(file)))
					{
						list.Add(item2);
					}
				}
			}
			else if (searchRadio.Active || thoughtRadio.Active)
			{
				string text = string.Empty;
				if (searchRadio.Active)
				{
					text = searchBox._xxx_x_xx_xx____xx____x;
				}
				else if (thoughtRadio.Active)
				{
					text = thought.__x_xx_x__x_x_xx__x___x + Decode("Ø", "+\u0005(\u00A0Ö\u008B") + thought.Label;
				}
				// Words are lowercased and split on spaces; the keys in keywordIndex are compared
				// as stored, without changing their case.
				string[] array = text.ToLowerInvariant().Split(new char[1]
				{
					' '
				}, StringSplitOptions.RemoveEmptyEntries);
				string[] array2 = array;
				// The first pass adds every exact keyword match with no limit; the two later
				// passes run only while fewer than 72 titles are collected.
				foreach (string item3 in array2)
				{
					foreach (string key in keywordIndex.Keys)
					{
						if (key == item3)
						{
							AddKeywordPictures(key, list, titles);
						}
					}
				}
				if (titles.Count < 72)
				{
					string[] array3 = array;
					foreach (string text2 in array3)
					{
						foreach (string key2 in keywordIndex.Keys)
						{
							// Second pass: keywords that start with a search word, so "cat" also
							// matches a key "cats".
							if (key2.StartsWith(text2))
							{
								AddKeywordPictures(key2, list, titles);
							}
							if (titles.Count >= 72)
							{
								break;
							}
						}
						if (titles.Count >= 72)
						{
							break;
						}
					}
				}
				if (titles.Count < 72)
				{
					string[] array4 = array;
					foreach (string text3 in array4)
					{
						foreach (string key3 in keywordIndex.Keys)
						{
							// Third pass: search words that start with a keyword, so "cats" also
							// matches a key "cat".
							if (text3.StartsWith(key3))
							{
								AddKeywordPictures(key3, list, titles);
							}
							if (titles.Count >= 72)
							{
								break;
							}
						}
						if (titles.Count >= 72)
						{
							break;
						}
					}
				}
			}
			else if (randomRadio.Active)
			{
				Random random = new Random();
				// At most 144 draws and 72 titles; AddPicture skips duplicate titles, so the draw
				// count bounds the loop even when few distinct pictures exist.
				for (int l = 0; titles.Count < 72 && l < MaxRecentImages && pictureNames.Count > 0; l++)
				{
					int randomPictureIndex = random.Next(pictureNames.Count);
					AddPicture(randomPictureIndex, list, titles);
				}
			}
			else if (recentRadio.Active)
			{
				List<string> list2 = new List<string>();
				foreach (string item4 in recentImages)
				{
					if (File.Exists(item4))
					{
						list.Add(item4);
					}
					else
					{
						list2.Add(item4);
					}
				}
				// Recent entries whose files no longer exist are removed for good, and are written
				// out when the dialog is disposed.
				recentImages.RemoveAll(recent => list2.Contains(recent));
			}
			imagePaths = list.ToArray();
			DisposeThumbnails();
			// A fresh null-filled thumbnail array, one slot per path, is filled lazily by
			// EnsureThumbnail while drawing.
			thumbnails = new Image[imagePaths.Length];
			if (titles.Count == 0)
			{
				string[] array5 = imagePaths;
				foreach (string path2 in array5)
				{
					titles.Add(Path.GetFileNameWithoutExtension(path2));
				}
			}
			imageTitles = titles.ToArray();
			scrollView.ScrollToPoint(new Point(0.0, 0.0));
			// Before the first layout the column count is zero; the scroll handler computes the
			// row count once columns are known.
			if (columnCount != 0)
			{
				UpdateRowCount();
			}
			imageGrid.QueueDraw();

		}

		private void AddKeywordPictures(string keyword, List<string> paths, List<string> titles)
		{
			foreach (int item in keywordIndex[keyword])
			{
				AddPicture(item, paths, titles);
			}
		}

		/// <summary>
		/// Builds a file path from the indexed name plus a fixed suffix, and adds it only if the
		/// file exists and its title is not already present, keeping paths and titles aligned; a
		/// missing file is only logged.
		/// </summary>
		private void AddPicture(int pictureIndex, List<string> paths, List<string> titles)
		{
			string path = Path.Combine(picturesFolder, pictureNames[pictureIndex] + Decode("(~b|", "\u0087ôÒ¶5§\u0080þ"));
			if (File.Exists(path))
			{
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
				if (!titles.Contains(fileNameWithoutExtension))
				{
					paths.Add(path);
					titles.Add(fileNameWithoutExtension);
				}
			}
			else
			{
				Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("êÇÆÏª¤¶ø¬\u0092\u0082\u0097\u0090#crwq\u0006L@\u001B", "") + path, new object[0]), 524);
			}

		}

		private void UpdateRowCount()
		{
			// Rows round up: 73 images in 10 columns need 8 rows, so the canvas asks for 8 * 46 =
			// 368 pixels of height.
			rowCount = (int)Math.Ceiling((double)imagePaths.Length / (double)columnCount);
			((Widget)imageGrid).MinHeight = rowCount * cellSize;
		}

		private void EnsureThumbnail(int index)
		{
			if (thumbnails[index] == null)
			{
				// Thumbnails are loaded at twice the thumbnail size and drawn at half their pixel
				// size in OnDraw.
				thumbnails[index] = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._xx_x_xxxx___xxxx__x____(imagePaths[index], thumbnailSize * 2, thumbnailSize * 2);
			}
		}

		/// <summary>
		/// Frees every thumbnail more than 150 positions from the centre index, so at most 301 stay
		/// loaded; they reload on demand when scrolled back into view.
		/// </summary>
		private void ReleaseDistantThumbnails(int centerIndex)
		{
			if (thumbnails == null)
			{
				return;
			}
			for (int i = 0; i < imagePaths.Length; i++)
			{
				if (i < centerIndex - 150 || i > centerIndex + 150)
				{
					thumbnails[i]?.Dispose();
					thumbnails[i] = null;
				}
			}
		}

		/// <summary>
		/// For one extension, the image is scaled to 200x200, saved as a JPEG under a path built
		/// from its name and passed on, then the temporary file is deleted; other files are passed
		/// by their own path.
		/// </summary>
		private void ApplyBackground(string imagePath)
		{
			if (imagePath.EndsWith(Decode(",zfp", "éu>dà"), StringComparison.OrdinalIgnoreCase))
			{
				Image image = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._xx_x_xxxx___xxxx__x____(imagePath, 200, 200);
				string name = Path.GetFileNameWithoutExtension(imagePath);
				string text = _xx_____xx_xxxx_xx__xxx_.____x_xx_xxx_x_x_xx__xx_._xxx__x_xx___x___x_x_xx(name + Decode("o8!1", "#mu;[@\\3â±"));
				image.Save(text, ImageFileType.Jpeg);
				brain._xx_xx_x____x__x___xxxx(((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id, text);
				File.Delete(text);
			}
			else
			{
				brain._xx_xx_x____x__x___xxxx(((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id, imagePath);
			}
			// Moves the chosen path to the front without duplicates, trims the list to 144 entries
			// and closes the dialog.
			recentImages.RemoveAll(recent => recent == imagePath);
			recentImages.Insert(0, imagePath);
			if (recentImages.Count > MaxRecentImages)
			{
				recentImages.RemoveRange(MaxRecentImages, recentImages.Count - MaxRecentImages);
			}
			((Component)this).Dispose();

		}

		/// <summary>
		/// Index -1 means no cell and yields an empty rectangle, so the hover redraw calls can pass
		/// it directly.
		/// </summary>
		private Rectangle GetCellRect(int index)
		{
			if (index == -1)
			{
				return Rectangle.Zero;
			}
			int column = index % columnCount;
			int row = index / columnCount;
			return GetCellRect(column, row);
		}

		private Rectangle GetCellRect(int column, int row)
		{
			int x = column * cellSize + gridOffsetX;
			int y = row * cellSize;
			return new Rectangle(x, y, cellSize, cellSize);
		}

		/// <summary>
		/// Closes any open tooltip, then opens a new one centred under the cell; -1 just closes it.
		/// </summary>
		private void ShowTitleTooltip(int index)
		{
			if (tooltipWindow != null)
			{
				((Component)tooltipWindow).Dispose();
				((Component)tooltipLabel).Dispose();
				tooltipWindow = null;
				tooltipLabel = null;
			}
			if (index == -1)
			{
				return;
			}
			double width;
			using (Xwt.Drawing.TextLayout layout = new Xwt.Drawing.TextLayout(imageGrid))
			{
				layout.Text = imageTitles[index];
				// The width is measured with the grid's font plus 10 pixels; the horizontal
				// centring uses this value.
				width = layout.GetSize().Width + 10.0;
			}
			if (tooltipWindow == null)
			{
				tooltipWindow = new ____x__x_xx_x___xx_x___x(imageGrid, width, 22.0);
				tooltipLabel = new ___xx_____x_x_x__xx_x_
				{
					TextAlignment = Xwt.Alignment.Center,
					WidthRequest = width,
					HeightRequest = 26.0,
					VerticalPlacement = WidgetPlacement.Center,
					Font = ((Widget)imageGrid).Font
				};
				tooltipWindow.Content = tooltipLabel;
			}
			tooltipLabel.Text = imageTitles[index];
            tooltipWindow.Width = width + 10.0;
			tooltipLabel.WidthRequest = width + 10.0;
			Rectangle screenBounds = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetScreenBounds(imageGrid);
			Point location = screenBounds.Location;
			Rectangle cell = GetCellRect(index);
			// Example: a cell at X 66 and 46 wide with a measured width of 70 puts the tooltip at
			// 66 + 23 - 35 = 54 pixels right of the grid's screen origin, just below the cell.
			location.X += cell.X + cell.Width / 2.0 - width / 2.0;
			location.Y += cell.Y + cell.Height;
			tooltipWindow.Location = location;
            tooltipWindow.Show();

		}

		/// <summary>
		/// Sums the first four characters of key into c, then XORs character i of text with (c + i
		/// * 7) % 255; with c equal to 300, position 2 uses (300 + 14) % 255 = 59.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		private class ImageGrid : Xwt.Canvas
		{
			private _x__xxx__x___x_x__xxx_xx owner;

			/// <summary>
			/// Index of the cell under the pointer, or -1 when there is none; OnDraw outlines this
			/// cell.
			/// </summary>
			private int hoverIndex = -1;

			public ImageGrid(_x__xxx__x___x_x__xxx_xx picker)
			{
				owner = picker;
                base.ButtonReleased += new System.EventHandler<Xwt.ButtonEventArgs>(this.OnButtonReleased);
                base.MouseMoved += new System.EventHandler<Xwt.MouseMovedEventArgs>(this.OnMouseMoved);
                base.MouseExited += new System.EventHandler(this.OnMouseExited);
			}

			/// <summary>
			/// Maps a point in canvas coordinates to a cell index: with offset 20, the point (130,
			/// 100) gives column 110 / 46 = 2 and row 2, so index 22 with 10 columns; points left
			/// of the grid, past the last column, or past the last image give -1.
			/// </summary>
			private int HitTest(double x, double y)
			{
				int column = (int)(x - owner.gridOffsetX) / owner.cellSize;
				int row = (int)y / owner.cellSize;
				int index;
				if (x < owner.gridOffsetX || column >= owner.columnCount)
				{
					index = -1;
				}
				else
				{
					index = row * owner.columnCount + column;
				}
				if (index >= owner.thumbnails.Length)
				{
					return -1;
				}
				return index;
			}

			protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
			{
				int num = owner.cellSize;
				Rectangle rect = owner.scrollView.VisibleRect;
				double height = rect.Height;
				// Widens the visible rectangle into a band from half a screen above to 1.5 screens
				// below the top, clamped at zero; with Y 400 and height 300 the band covers 250 to
				// 850.
				rect.Y = System.Math.Max(0.0, rect.Y - height * 0.5);
				rect.Height = height * 2.0;
				int num2 = (int)rect.Y / num;
				int num3 = num2 + (int)(rect.Y + rect.Height) / num;
				if ((int)(rect.Y + rect.Height) % num != 0)
				{
					num3++;
				}
				for (int i = num2; i <= num3; i++)
				{
					for (int j = 0; j < owner.columnCount; j++)
					{
						int num4 = i * owner.columnCount + j;
						Rectangle rect2 = owner.GetCellRect(j, i);
						// Cells outside the band or past the last image are skipped, so only
						// nearby thumbnails are loaded and drawn.
						if (!rect2.IntersectsWith(rect) || num4 >= owner.thumbnails.Length)
						{
							continue;
						}
						owner.EnsureThumbnail(num4);
						ctx.DrawImage(owner.thumbnails[num4], rect2.X + owner.cellPadding, rect2.Y + owner.cellPadding, owner.thumbnails[num4].Width / 2.0, owner.thumbnails[num4].Height / 2.0, 1.0);
						if (num4 == hoverIndex)
						{
							// The outline is inset by half a pixel so the 0.5-wide stroke stays
							// inside the cell.
							rect2.X += 0.5;
							rect2.Y += 0.5;
							rect2.Width -= 1.0;
							rect2.Height -= 1.0;
							ctx.RoundRectangle(rect2, 5.0);
							ctx.SetColor(_x_x_____x____xx___xx_.Text);
							ctx.SetLineWidth(0.5);
							ctx.Stroke();
						}
					}
				}
				owner.lastDrawnRect = rect;
			}

            private void OnButtonReleased(System.Object sender, Xwt.ButtonEventArgs e) {
                int num = this.HitTest(e.X, e.Y);
                if (num != -1) {
                    // A click on a cell applies that image, which disposes the dialog.
                    owner.ApplyBackground(owner.imagePaths[num]);
                }
            }

            private void OnMouseExited(System.Object sender, System.EventArgs e) {
                int num = -1;
                if (num != this.hoverIndex) {
                    this.hoverIndex = num;
                    base.QueueDraw();
                    owner.ShowTitleTooltip(this.hoverIndex);
                }
            }

            private void OnMouseMoved(System.Object sender, Xwt.MouseMovedEventArgs e) {
                int num = this.HitTest(e.X, e.Y);
                if (num != this.hoverIndex) {
                    // Only the previous and the new hover cells are redrawn, which removes the old
                    // outline and draws the new one.
                    base.QueueDraw(owner.GetCellRect(this.hoverIndex));
                    base.QueueDraw(owner.GetCellRect(num));
                    this.hoverIndex = num;
                    owner.ShowTitleTooltip(this.hoverIndex);
                }
            }
        }
	}
}
