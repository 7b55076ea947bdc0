/*
 * Shows a picker dialog that lists image files as a scrollable thumbnail grid and hands the
 * clicked image to the brain object for the given thought. A left column of radio buttons picks
 * the source: a category folder, keyword search, suggestions from the thought's own text, a random
 * draw or recently used images. RefreshImages builds the parallel imagePaths, imageNames and
 * thumbnails arrays for the active source. The nested canvas draws and hit-tests cells from the
 * shared columnCount, cellSize and gridOffsetX, which the scroll view's resize handler keeps
 * current. Mode, search text, category and recent list are read from settings at construction and
 * written back on disposal.
 */
using Ixlerio._____x_xx____xxxxxx___x;
using Ixlerio._x_x__x_______xx_xxx___;
using Ixlerio.____x___________x____x_;
using Ixlerio.__________x__xxx____xxx_;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio;
using WelreLio._x______x__x___xx_____;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__x___xxx_x_______x_x;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio.___x____________xx_____x;
using WelreLio.___x___________xx_x_xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x__xx_xx____x___x_xx_;

/// <summary>
/// Layout and the image index load in the constructor, and clicking a cell applies the image and
/// disposes the dialog. Thumbnails are created lazily while drawing and released when far from the
/// viewport.
/// </summary>
public class ___x__xxx_xxxxxx_xx_____ : _xx_x_x_x______x_xx_x
{
	/// <summary>
	/// One member per source radio button. The active member is saved as its name and read back
	/// with Enum.TryParse, so renaming a member drops the saved choice for existing users.
	/// </summary>
	private enum IconMode
	{
		___x_______x__xx___xx__,
		_x_x_xx_xx_xxx___x_xx__x,
		_x_x_xxxxxxx_x_x___x_x,
		__x__x_x_x__x_xxxx_xx_x_,
		__xxx___xx_x___xx___x_x_
	}

	/// <summary>
	/// Draws the visible part of the owner's grid and turns pointer positions into indexes into the
	/// owner's arrays, using the owner's private layout fields directly.
	/// </summary>
	private class ImageGridCanvas : Canvas
	{
		private ___x__xxx_xxxxxx_xx_____ owner;

		/// <summary>
		/// Index of the cell under the pointer, or -1 when none; it decides which cell gets an
		/// outline and which tooltip shows.
		/// </summary>
		private int hoverIndex = -1;

		public ImageGridCanvas(___x__xxx_xxxxxx_xx_____ owner)
		{
			this.owner = owner;
			// A click on a real cell applies that image, and a click on empty space or the side
			// margin does nothing.
			ButtonReleased += delegate(object sender, ButtonEventArgs e)
			{
				int index = HitTest(e.X, e.Y);
				if (index != -1)
				{
					owner.ApplyImage(owner.imagePaths[index]);
				}
			};
			// Redraws only when the hovered cell changes, invalidating both the old and the new
			// cell; for -1 GetCellRectangle returns an empty rectangle, so that invalidation is
			// harmless.
			MouseMoved += delegate(object sender, MouseMovedEventArgs e)
			{
				int index = HitTest(e.X, e.Y);
				if (index != hoverIndex)
				{
					QueueDraw(owner.GetCellRectangle(hoverIndex));
					QueueDraw(owner.GetCellRectangle(index));
					hoverIndex = index;
					owner.ShowTooltip(hoverIndex);
				}
			};
			// Leaving the canvas clears the hover, redraws everything to remove the outline and
			// closes the tooltip.
			MouseExited += delegate
			{
				int index = -1;
				if (index != hoverIndex)
				{
					hoverIndex = index;
					QueueDraw();
					owner.ShowTooltip(hoverIndex);
				}
			};
		}

		/// <summary>
		/// Maps a point to a cell index, for example with cellSize 46, gridOffsetX 6 and 8 columns,
		/// (60, 100) gives column 54/46 = 1, row 2 and index 17. A point left of the centered grid
		/// or past the last column gives -1.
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
			// The last row is usually partly filled, so an index past the number of images is
			// rejected here.
			if (index >= owner.thumbnails.Length)
			{
				return -1;
			}
			return index;
		}

		/// <summary>
		/// Paints every cell that meets a band extending half a viewport above the visible area and
		/// twice its height in total, so short scrolls reuse already loaded thumbnails.
		/// </summary>
		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			int size = owner.cellSize;
			Rectangle visible = owner.scrollView.VisibleRect;
			double visibleHeight = visible.Height;
			// Clamped at 0 so the band never starts above the top of the grid.
			visible.Y = Math.Max(0.0, visible.Y - visibleHeight * 0.5);
			visible.Height = visibleHeight * 2.0;
			int firstRow = (int)visible.Y / size;
			// The extra row from the remainder check covers a cell only partly inside the band;
			// cells outside it are skipped by the intersection test below.
			int lastRow = firstRow + (int)(visible.Y + visible.Height) / size;
			if ((int)(visible.Y + visible.Height) % size != 0)
			{
				lastRow++;
			}
			for (int row = firstRow; row <= lastRow; row++)
			{
				for (int column = 0; column < owner.columnCount; column++)
				{
					int index = row * owner.columnCount + column;
					Rectangle cell = owner.GetCellRectangle(column, row);
					if (cell.IntersectsWith(visible) && index < owner.thumbnails.Length)
					{
						owner.EnsureThumbnail(index);
						// Thumbnails are loaded at twice thumbnailSize and drawn at half their
						// pixel size, giving 40x40 cells inset by cellPadding from the corner of
						// each 46-pixel cell.
						ctx.DrawImage(owner.thumbnails[index], cell.X + owner.cellPadding, cell.Y + owner.cellPadding, owner.thumbnails[index].Width / 2.0, owner.thumbnails[index].Height / 2.0, 1.0);
						if (index == hoverIndex)
						{
							// Insetting by half a pixel keeps the 0.5-wide stroke inside the cell
							// so the neighbouring cells' redraws do not clip it.
							cell.X += 0.5;
							cell.Y += 0.5;
							cell.Width -= 1.0;
							cell.Height -= 1.0;
							ctx.RoundRectangle(cell, 5.0);
							ctx.SetColor(___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx);
							ctx.SetLineWidth(0.5);
							ctx.Stroke();
						}
					}
				}
			}
			// Remembered so the viewport handler can skip redraws while the visible area stays
			// inside the painted band.
			owner.lastDrawnRect = visible;
		}
	}

	/// <summary>
	/// Upper limit on names collected from keyword matches or random picks, although the
	/// exact-match pass can exceed it.
	/// </summary>
	private const int MaxResults = 72;

	/// <summary>
	/// Caps the recent list and also the number of random draws tried in one shuffle.
	/// </summary>
	private const int MaxRecentImages = 144;

	/// <summary>
	/// Logger obtained by a name decoded at type initialization.
	/// </summary>
	private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Log = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(DecodeString("ÃöÀîÁÛ¨¦á\u0092¸\u0097\u0080\u0086\u0096q&FurJo[X,()", "¹3ïºò"));

	/// <summary>
	/// Each cell is this size plus cellPadding on both sides, giving 46 pixels with the defaults.
	/// </summary>
	private int thumbnailSize = 40;

	private int cellPadding = 3;

	private int cellSize;

	/// <summary>
	/// Horizontal margin that centers the columns in the viewport; HitTest, GetCellRectangle and
	/// drawing all add it.
	/// </summary>
	private int gridOffsetX;

	private WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought;

	private WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_ brain;

	private Xwt.ListBox categoryList;

	private __x__x____x___xxx_x____x shuffleButton;

	private Xwt.HBox mainBox;

	private Xwt.ScrollView scrollView;

	private ImageGridCanvas gridCanvas;

	/// <summary>
	/// Parallel to imagePaths; entries stay null until the cell is drawn and return to null when
	/// far from the viewport.
	/// </summary>
	private Xwt.Drawing.Image[] thumbnails;

	private Xwt.RadioButtonGroup modeGroup;

	private __x__x_xxx__xx__x_x____ categoryRadio;

	private __x__x_xxx__xx__x_x____ searchRadio;

	private __x__x_xxx__xx__x_x____ suggestRadio;

	private __x__x_xxx__xx__x_x____ randomRadio;

	private __x__x_xxx__xx__x_x____ recentRadio;

	private IconMode currentMode;

	private WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx.___x____xx___xx_xxx__xx searchBox;

	private ___xx__x_xx__xxxx__x hintLabel;

	private string imageFolder;

	private int columnCount;

	private int rowCount;

	/// <summary>
	/// Band the canvas last painted, in grid coordinates.
	/// </summary>
	private Xwt.Rectangle lastDrawnRect;

	private _xx__xx_x__xx__xx_xxxx_ tooltipWindow;

	private ___xx__x_xx__xxxx__x tooltipLabel;

	/// <summary>
	/// Static, so the names list and keyword index are read from disk once and shared by every
	/// dialog in the process.
	/// </summary>
	private static List<string> indexedImageNames = new List<string>();

	/// <summary>
	/// Maps a lowercase keyword to indexes into indexedImageNames.
	/// </summary>
	private static Dictionary<string, List<int>> keywordIndex = new Dictionary<string, List<int>>();

	private string[] imageNames = new string[0];

	/// <summary>
	/// Source files for the current grid; index i matches imageNames[i] and thumbnails[i].
	/// </summary>
	private string[] imagePaths = new string[0];

	/// <summary>
	/// Name of a file whose creation time marks the window used by IsImageFile to skip files.
	/// </summary>
	private static readonly string MarkerFileName = DecodeString("Aigx}OY\u001EzV4)txP6DOPõâô", "P\u0081ÇfµíW\u0007´");

	private List<string> recentImages = new List<string>();

	/// <summary>
	/// Both stay MinValue when the marker file is absent, which turns the time filter off.
	/// </summary>
	private DateTime installTimeStart = DateTime.MinValue;

	private DateTime installTimeEnd = DateTime.MinValue;

	public override bool _x_xxx__x_x_x__xx_xxxxx_ => true;

	/// <summary>
	/// XORs each character with (seed + 7 * i) % 255, where the seed is the sum of the key's first
	/// four characters, so an encoded character changes with its position as well as the key.
	/// </summary>
	private static string DecodeString(string encoded, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = encoded.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((seed + i * 7) % 255));
		}
		return new string(array);
	}

	/// <summary>
	/// The saved recent list is deserialized before BuildLayout because the recent radio is enabled
	/// only when that list is non-empty. RestoreState needs the widgets built first.
	/// </summary>
	public ___x__xxx_xxxxxx_xx_____(Widget parent, WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_ brain, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought)
		: base(parent)
	{
		this.thought = thought;
		this.brain = brain;
		if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__x__x____x______x__.Length > 0)
		{
			recentImages = JsonConvert.DeserializeObject<List<string>>(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__x__x____x______x__);
		}
		BuildLayout();
		RestoreState();
		Disposed += OnDisposed;
	}

	/// <summary>
	/// Settings are written before the base disposal and before thumbnails are released, while
	/// recentImages, currentMode and searchBox are still usable.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__x__x____x______x__ = JsonConvert.SerializeObject(recentImages);
		_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__x___x_xx_xx_x_ = currentMode.ToString();
		_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxxx_xxxxxx_xx_x____ = searchBox._xxx_x_______xx_x_xxx_xx;
		base.Dispose(disposing);
		ClearThumbnails();
	}

	/// <summary>
	/// Called both on disposal and before every grid rebuild, so it also closes any open tooltip;
	/// nulling the array lets ReleaseDistantThumbnails return early.
	/// </summary>
	private void ClearThumbnails()
	{
		if (thumbnails == null)
		{
			return;
		}
		foreach (Image image in thumbnails)
		{
			image?.Dispose();
		}
		thumbnails = null;
		if (tooltipWindow != null)
		{
			tooltipWindow.Dispose();
			tooltipLabel.Dispose();
			tooltipWindow = null;
			tooltipLabel = null;
		}
	}

	/// <summary>
	/// The selected category is stored from the Disposed event rather than in Dispose; a null
	/// selection is stored as null.
	/// </summary>
	private void OnDisposed(object sender, EventArgs e)
	{
		string text = (string)categoryList.SelectedItem;
		_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx__xxxx___x__xxxxxx = text;
	}

	/// <summary>
	/// The fixed window size differs by platform, and the grid takes whatever width remains beside
	/// the 180-pixel control column.
	/// </summary>
	private void BuildLayout()
	{
		base.Height = (WelreLio.Core.ClientInfo.IsWindows ? 424 : 432) + 20;
		base.Width = (WelreLio.Core.ClientInfo.IsWindows ? 590 : 570) + 20;
		// cellSize must be set before any layout event, because the viewport handler divides by
		// it.
		cellSize = thumbnailSize + cellPadding * 2;
		Canvas canvas = new Canvas();
		base.Content = canvas;
		mainBox = new HBox
		{
			Spacing = 0.0
		};
		canvas.AddChild(mainBox, new Rectangle(5.0, 5.0, base.Width - 10.0, base.Height - 10.0));
		_xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x_xxxx_xx_xx_xx__x_x_(canvas, true);
		VBox vBox = new VBox
		{
			WidthRequest = 180.0,
			Margin = 5.0
		};
		mainBox.PackStart(vBox);
		modeGroup = new RadioButtonGroup();
		categoryRadio = new __x__x_xxx__xx__x_x____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ðÒ£¥¿°ð¬\u008F\u009C\u0094,KbxiVI", "¨\u0005Ù-\u0082#Q«)êU\tà"), 0, false))
		{
			Group = modeGroup
		};
		searchRadio = new __x__x_xxx__xx__x_x____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false))
		{
			Group = modeGroup
		};
		suggestRadio = new __x__x_xxx__xx__x_x____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Uq~JBS\u0015\u000B*?9p6\u0019\u0014\u001DäûûÿòÊØ", "Õ9)Øc\u008B)mò"), 0, false))
		{
			Group = modeGroup
		};
		randomRadio = new __x__x_xxx__xx__x_x____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "·\u0013^M\u0014küÊ"), 0, false))
		{
			Group = modeGroup
		};
		recentRadio = new __x__x_xxx__xx__x_x____(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("YMJ^V'i\u000763\rD#\u001D\u001Cããà", "ó2Ì*\u009Eí¯Ë0fÏ\u001FÂ¯"), 0, false))
		{
			Group = modeGroup,
			Sensitive = (recentImages.Count > 0)
		};
		vBox.PackStart(categoryRadio);
		vBox.PackStart(searchRadio);
		vBox.PackStart(suggestRadio);
		vBox.PackStart(randomRadio);
		vBox.PackStart(recentRadio);
		searchBox = new WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx.___x____xx___xx_xxx__xx(Ixlerio.____x_xx____xxxxxx___x.___x__x_____x_xx_xx___.___xx_x_xx__x_x_x_x, true, false, true)
		{
			_xxxx_x_xxx___x____xx___ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("©\u009D\u009Aoev6VEBZ\u0015\u0011,1%=\r", ""), 0, false)
		};
		searchBox.____x__x_xx_x_x_x__xx_xx += RefreshImages;
		vBox.PackStart(searchBox);
		shuffleButton = new __x__x____x___xxx_x____x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("áÅÒÖ®¯á\u009F¾\u008B\u0085Üªi}ipqA", "\u0099YÔÝ]\u009B"), 0, false));
		shuffleButton.Clicked += OnShuffleClicked;
		vBox.PackStart(shuffleButton);
		hintLabel = new ___xx__x_xx__xxxx__x
		{
			Wrap = WrapMode.Word
		};
		vBox.PackStart(hintLabel);
		categoryList = new _xxxxx_______x_xx__x__xx
		{
			ExpandVertical = true,
			HeightRequest = (WelreLio.Core.ClientInfo.IsWindows ? 315 : 315)
		};
		vBox.PackStart(categoryList);
		scrollView = new _x_xxxx_x_x__xxxx_x___x
		{
			BackgroundColor = (_xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x ? new Color(0.25, 0.25, 0.25) : new Color(0.75, 0.75, 0.75)),
			Margin = 1.0,
			MarginLeft = 0.0,
			HorizontalScrollPolicy = ScrollPolicy.Never,
			VerticalScrollPolicy = ScrollPolicy.Automatic
		};
		// Recomputes the column layout whenever the viewport moves or resizes, for example a width
		// of 380 with cellSize 46 gives 8 columns and an offset of (380 - 368) / 2 = 6.
		scrollView.VisibleRectChanged += delegate
		{
			Rectangle visibleRect = scrollView.VisibleRect;
			// A zero height means the view is not laid out yet, and computing columns then would
			// give a zero column count.
			if (!(visibleRect.Height == 0.0))
			{
				int previousColumnCount = columnCount;
				columnCount = (int)visibleRect.Width / cellSize;
				gridOffsetX = ((int)visibleRect.Width - columnCount * cellSize) / 2;
				if (previousColumnCount != columnCount)
				{
					UpdateGridHeight();
				}
				// Index of the middle cell of the viewport's middle row, used as the center of the
				// range of thumbnails to keep.
				int centerIndex = (int)((visibleRect.Top + visibleRect.Height / 2.0) / (double)cellSize) * columnCount + columnCount / 2;
				ReleaseDistantThumbnails(centerIndex);
				// Redraws when the width changed or the viewport has moved outside the band
				// painted last time.
				if (lastDrawnRect.Width != visibleRect.Width || !lastDrawnRect.Contains(visibleRect))
				{
					gridCanvas.QueueDraw();
				}
			}
		};
		gridCanvas = new ImageGridCanvas(this);
		scrollView.Content = gridCanvas;
		mainBox.PackStart(scrollView, expand: true);
		modeGroup.ActiveRadioButtonChanged += OnModeChanged;
		categoryRadio.Active = true;
		// The event handler may not fire when Active is already true, so the mode is applied
		// directly. At this point imageFolder is still null, so Directory.Exists returns false and
		// RefreshImages exits without work.
		OnModeChanged(null, EventArgs.Empty);
	}

	private void OnShuffleClicked(object sender, EventArgs e)
	{
		RefreshImages(null, EventArgs.Empty);
	}

	/// <summary>
	/// Shows only the controls for the active source, sets its hint and focus, records the mode for
	/// saving and rebuilds the grid.
	/// </summary>
	private void OnModeChanged(object sender, EventArgs e)
	{
		searchBox.Visible = searchRadio.Active;
		hintLabel.Visible = searchRadio.Active || suggestRadio.Active || recentRadio.Active || randomRadio.Active;
		categoryList.Visible = categoryRadio.Active;
		shuffleButton.Visible = randomRadio.Active;
		if (searchRadio.Active)
		{
			hintLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("bDUW-.~\u001E=\n\u0002])äéýõõíÅÁÍ²²\u00AD¡µ\u008C\u0084\u0082", ""), 0, false);
			searchBox.SetFocus();
			searchBox.__xx_xx__x__x_x_x_x_x_xx();
			currentMode = IconMode._x_x_xx_xx_xxx___x_xx__x;
		}
		if (suggestRadio.Active)
		{
			hintLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÄîïùóÄ\u0084øÛÐ¨ã\u0087®\u0085\u008E\u0095\u0084\u008AOcgoP\\SCW*\" ", "\u009C¼Cãu"), 0, false);
			scrollView.SetFocus();
			currentMode = IconMode.___x_______x__xx___xx__;
		}
		if (randomRadio.Active)
		{
			hintLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false);
			shuffleButton.SetFocus();
			currentMode = IconMode.__x__x_x_x__x_xxxx_xx_x_;
		}
		if (recentRadio.Active)
		{
			hintLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0080¢³µ\u008F\u0080À¼\u009Fke<KEDK[H\n$\",-\u0013\u000E\0\u0012íçã", "0!\u0008k·ñ\u0082"), 0, false);
			scrollView.SetFocus();
			currentMode = IconMode.__xxx___xx_x___xx___x_x_;
		}
		if (categoryRadio.Active)
		{
			categoryList.SetFocus();
			currentMode = IconMode._x_x_xxxxxxx_x_x___x_x;
		}
		RefreshImages(null, EventArgs.Empty);
	}

	/// <summary>
	/// Categories are loaded before the selection handler is attached, so filling the list does not
	/// trigger rebuilds. Setting a radio's Active raises the group's change event, which runs
	/// OnModeChanged.
	/// </summary>
	private void RestoreState()
	{
		LoadImageIndex();
		categoryList.SelectionChanged += RefreshImages;
		searchBox._xxx_x_______xx_x_xxx_xx = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxxx_xxxxxx_xx_x____;
		if (Enum.TryParse<IconMode>(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__x___x_xx_xx_x_, out var result))
		{
			switch (result)
			{
			case IconMode._x_x_xxxxxxx_x_x___x_x:
				categoryRadio.Active = true;
				break;
			case IconMode._x_x_xx_xx_xxx___x_xx__x:
				searchRadio.Active = true;
				break;
			case IconMode.__xxx___xx_x___xx___x_x_:
				recentRadio.Active = true;
				break;
			case IconMode.___x_______x__xx___xx__:
				suggestRadio.Active = true;
				break;
			case IconMode.__x__x_x_x__x_xxxx_xx_x_:
				randomRadio.Active = true;
				break;
			}
		}
		// Falls back to the first category when the saved one no longer exists as a folder with
		// images.
		string text = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx__xxxx___x__xxxxxx;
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
	/// Fills the category list from the image folder's subfolders and, once per process, loads the
	/// shared name list and keyword index from JSON files in that folder.
	/// </summary>
	private void LoadImageIndex()
	{
		imageFolder = _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x_x_xx___xx_x___x____();
		if (!Directory.Exists(imageFolder))
		{
			Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("_pSTG[[c#271F\u000B\u001B\u0017æìâ\u00AD¾", "") + imageFolder));
			return;
		}
		string path = Path.Combine(imageFolder, MarkerFileName);
		if (File.Exists(path))
		{
			FileInfo fileInfo = new FileInfo(path);
			Log._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("", "ò") + path + DecodeString("", "") + $"{fileInfo.CreationTime}" + DecodeString("£", "(Ïþ\u0096¥")));
			// The window runs one minute either side of the marker's creation time, so a file
			// created at 10:00:30 falls inside when the marker was created at 10:00.
			installTimeStart = fileInfo.CreationTime - TimeSpan.FromMinutes(1.0);
			installTimeEnd = installTimeStart + TimeSpan.FromMinutes(2.0);
		}
		// Sorted so categories appear in path order, and folders without a single accepted image
		// file are left out.
		List<string> list = Directory.EnumerateDirectories(imageFolder).ToList();
		list.Sort();
		foreach (string item in list)
		{
			if (Directory.EnumerateFiles(item).Where(IsImageFile).Any())
			{
				string prefix = "";
				string folderName = Path.GetFileName(item);
				categoryList.Items.Add(prefix + folderName);
			}
		}
		// Checks the static name list, so later dialogs reuse the data and a missing file is
		// logged each time a dialog opens.
		if (indexedImageNames.Count == 0)
		{
			string namesPath = Path.Combine(imageFolder, DecodeString("¥kj\u007Fym\u000BF@U/", ""));
			if (File.Exists(namesPath))
			{
				indexedImageNames = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(namesPath, Encoding.UTF8));
			}
			else
			{
				Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("", "Òf:îàÍ\u009A`Õ/Í\u008EÒ|é") + namesPath));
			}
			string keywordsPath = Path.Combine(imageFolder, DecodeString("'\u000BçêçµÈÚßÙ", "ç»Ì\u0008\u007F"));
			if (File.Exists(keywordsPath))
			{
				keywordIndex = JsonConvert.DeserializeObject<Dictionary<string, List<int>>>(File.ReadAllText(keywordsPath, Encoding.UTF8));
			}
			else
			{
				Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("3ìÿàóÏÏ\u0095\u0096", "") + keywordsPath));
			}
		}
	}

	/// <summary>
	/// Files with the first extension are always accepted. Files with the second are rejected only
	/// when created inside the marker-file window, and other files are rejected.
	/// </summary>
	private bool IsImageFile(string filePath)
	{
		if (filePath.EndsWith(DecodeString("â\u00A0¬\u0086", "\u0001Ëc\u009CÑÊÍÝ}"), StringComparison.OrdinalIgnoreCase))
		{
			return true;
		}
		if (filePath.EndsWith(DecodeString("A\u0006\u0013ã", ""), StringComparison.OrdinalIgnoreCase))
		{
			if (installTimeStart != DateTime.MinValue)
			{
				FileInfo fileInfo = new FileInfo(filePath);
				if (fileInfo.CreationTime > installTimeStart && fileInfo.CreationTime < installTimeEnd)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rebuilds imagePaths, imageNames and an empty thumbnails array for the active source, then
	/// scrolls to the top and redraws.
	/// </summary>
	private void RefreshImages(object sender, EventArgs e)
	{
		if (!Directory.Exists(imageFolder))
		{
			return;
		}
		List<string> paths = new List<string>();
		List<string> names = new List<string>();
		if (categoryRadio.Active)
		{
			if (categoryList.SelectedItem == null)
			{
				return;
			}
			// Category items are folder names, trimmed here before being combined with the image
			// folder path.
			string[] folders = new string[1] { Path.Combine(imageFolder, ((string)categoryList.SelectedItem).Trim()) };
			foreach (string folder in folders)
			{
				foreach (string file in Directory.EnumerateFiles(folder).Where(IsImageFile))
				{
					paths.Add(file);
				}
			}
		}
		else if (searchRadio.Active || suggestRadio.Active)
		{
			string text = "";
			// Suggestions join two of the thought's text fields with a decoded separator, and
			// search uses the box's text.
			text = ((!searchRadio.Active) ? (thought.__x_xx__x____xx_xxx__x_ + DecodeString("v", "\u0015N³?dl") + thought.Label) : searchBox._xxx_x_______xx_x_xxx_xx);
			// Lowercased and split on spaces, so search matching ignores case and punctuation
			// stays part of a word.
			string[] words = text.ToLowerInvariant().Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string word in words)
			{
				// The first pass takes exact keyword matches with no cap. The next passes add
				// prefix matches in both directions only while fewer than MaxResults names are
				// collected.
				foreach (string keyword in keywordIndex.Keys)
				{
					if (keyword == word)
					{
						AddKeywordMatches(keyword, paths, names);
					}
				}
			}
			if (names.Count < MaxResults)
			{
				foreach (string word in words)
				{
					foreach (string keyword in keywordIndex.Keys)
					{
						if (keyword.StartsWith(word))
						{
							AddKeywordMatches(keyword, paths, names);
						}
						if (names.Count >= MaxResults)
						{
							break;
						}
					}
					if (names.Count >= MaxResults)
					{
						break;
					}
				}
			}
			if (names.Count < MaxResults)
			{
				foreach (string word in words)
				{
					foreach (string keyword in keywordIndex.Keys)
					{
						if (word.StartsWith(keyword))
						{
							AddKeywordMatches(keyword, paths, names);
						}
						if (names.Count >= MaxResults)
						{
							break;
						}
					}
					if (names.Count >= MaxResults)
					{
						break;
					}
				}
			}
		}
		else if (randomRadio.Active)
		{
			Random random = new Random();
			// Duplicates are skipped in AddIndexedImage, so the attempt cap ends the loop even
			// when there are fewer than 72 distinct images.
			for (int attempt = 0; names.Count < MaxResults && attempt < MaxRecentImages; attempt++)
			{
				int index = random.Next(indexedImageNames.Count);
				AddIndexedImage(index, paths, names);
			}
		}
		else if (recentRadio.Active)
		{
			List<string> missing = new List<string>();
			// Recent files that no longer exist are removed from the saved list as well as the
			// grid.
			foreach (string recent in recentImages)
			{
				if (File.Exists(recent))
				{
					paths.Add(recent);
				}
				else
				{
					missing.Add(recent);
				}
			}
			// The missing entries are removed after the loop because removing items while
			// iterating recentImages would throw.
			recentImages.RemoveAll((string recent) => missing.Contains(recent));
		}
		imagePaths = paths.ToArray();
		ClearThumbnails();
		thumbnails = new Image[imagePaths.Length];
		// Category and recent modes collect only paths, so their tooltip names come from the file
		// names here, keeping imageNames parallel to imagePaths.
		if (names.Count == 0)
		{
			foreach (string imagePath in imagePaths)
			{
				names.Add(Path.GetFileNameWithoutExtension(imagePath));
			}
		}
		imageNames = names.ToArray();
		// A new result set always starts at the top, and the height is recomputed only once the
		// viewport has given a column count.
		scrollView.ScrollToPoint(new Point(0.0, 0.0));
		if (columnCount != 0)
		{
			UpdateGridHeight();
		}
		gridCanvas.QueueDraw();
	}

	/// <summary>
	/// Adds every image the keyword's index entry points to, in index order.
	/// </summary>
	private void AddKeywordMatches(string keyword, List<string> paths, List<string> names)
	{
		foreach (int index in keywordIndex[keyword])
		{
			AddIndexedImage(index, paths, names);
		}
	}

	/// <summary>
	/// Builds the file path from the indexed name plus a decoded extension. Missing files are
	/// logged and skipped, and a name already collected is not added twice.
	/// </summary>
	private void AddIndexedImage(int index, List<string> paths, List<string> names)
	{
		string text = Path.Combine(imageFolder, indexedImageNames[index] + DecodeString("Uñÿ÷", "µqýV|[G\u00158\u009BV0"));
		if (File.Exists(text))
		{
			string name = Path.GetFileNameWithoutExtension(text);
			if (!names.Contains(name))
			{
				paths.Add(text);
				names.Add(name);
			}
		}
		else
		{
			Log.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("æÛÊ³®\u00A0²ü\u0090\u009E\u009E\u009Bk'gvsM\nPL\u001F", "èÞ)ºÆÌ_\u009B7\r") + text));
		}
	}

	/// <summary>
	/// Rows are rounded up, so 17 images in 8 columns give 3 rows and a canvas height of 138
	/// pixels.
	/// </summary>
	private void UpdateGridHeight()
	{
		rowCount = (int)Math.Ceiling((double)imagePaths.Length / (double)columnCount);
		gridCanvas.MinHeight = rowCount * cellSize;
	}

	/// <summary>
	/// Loads at twice thumbnailSize, so drawing at half size stays sharp on high-density screens.
	/// </summary>
	private void EnsureThumbnail(int index)
	{
		if (thumbnails[index] == null)
		{
			thumbnails[index] = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx______xxxxx_xx__x_x(imagePaths[index], thumbnailSize * 2, thumbnailSize * 2);
		}
	}

	/// <summary>
	/// Keeps thumbnails within 150 indexes of the viewport center and disposes the rest, so memory
	/// stays bounded for long lists.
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
	/// Passes the chosen image to the brain for the thought's Id, moves it to the front of the
	/// recent list and closes the dialog.
	/// </summary>
	private void ApplyImage(string imagePath)
	{
		// Images with this extension are first rendered at 200x200 and saved as a JPEG, and that
		// copy is sent instead of the original.
		if (imagePath.EndsWith(DecodeString("Ösqi", "&¥Bê\u008Bð"), StringComparison.OrdinalIgnoreCase))
		{
			Image image = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx______xxxxx_xx__x_x(imagePath, 200, 200);
			string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(imagePath);
			string path = _xxxxxxxx_xx__x___xx_x__.___xxxx_xx_xxx_xxx___xxx._xxxx_x_xxx__x__x___x_x(fileNameWithoutExtension + DecodeString("§àùù", "·Ü\u0080t}á\u009C"));
			image.Save(path, ImageFileType.Jpeg);
			brain._x__xx___x_xx__xxxx_xx__(((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)thought).Id, path);
			// The brain call runs before this delete, so the JPEG copy is needed only during that
			// call.
			File.Delete(path);
		}
		else
		{
			brain._x__xx___x_xx__xxxx_xx__(((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)thought).Id, imagePath);
		}
		// Removing the path first keeps each path once in the list, and trimming keeps at most
		// MaxRecentImages entries.
		recentImages.RemoveAll((string recent) => recent == imagePath);
		recentImages.Insert(0, imagePath);
		if (recentImages.Count > MaxRecentImages)
		{
			recentImages.RemoveRange(MaxRecentImages, recentImages.Count - MaxRecentImages);
		}
		// Disposal saves the updated recent list to settings.
		Dispose();
	}

	/// <summary>
	/// Turns an index into a cell, for example index 17 with 8 columns is column 1 and row 2. For
	/// -1 it returns an empty rectangle, which callers use when nothing is hovered.
	/// </summary>
	private Rectangle GetCellRectangle(int index)
	{
		if (index == -1)
		{
			return Rectangle.Zero;
		}
		int column = index % columnCount;
		int row = index / columnCount;
		return GetCellRectangle(column, row);
	}

	/// <summary>
	/// With cellSize 46 and offset 6, column 1 and row 2 give a 46x46 rectangle at (52, 92).
	/// </summary>
	private Rectangle GetCellRectangle(int column, int row)
	{
		int x = column * cellSize + gridOffsetX;
		int y = row * cellSize;
		return new Rectangle(x, y, cellSize, cellSize);
	}

	/// <summary>
	/// Closes any previous tooltip and, for a real index, opens one with the image name centered
	/// below the cell.
	/// </summary>
	private void ShowTooltip(int index)
	{
		if (tooltipWindow != null)
		{
			tooltipWindow.Dispose();
			tooltipLabel.Dispose();
			tooltipWindow = null;
			tooltipLabel = null;
		}
		if (index == -1)
		{
			return;
		}
		double width;
		using (TextLayout textLayout = new TextLayout(gridCanvas)
		{
			Text = imageNames[index]
		})
		{
			// The measured text width plus 10 pixels of padding sets the window and label size.
			width = textLayout.GetSize().Width + 10.0;
		}
		if (tooltipWindow == null)
		{
			tooltipWindow = new _xx__xx_x__xx__xx_xxxx_(gridCanvas, width, 22.0);
			tooltipLabel = new ___xx__x_xx__xxxx__x
			{
				TextAlignment = Alignment.Center,
				WidthRequest = width,
				HeightRequest = 26.0,
				VerticalPlacement = WidgetPlacement.Center,
				Font = gridCanvas.Font
			};
			tooltipWindow.Content = tooltipLabel;
		}
		tooltipLabel.Text = imageNames[index];
		tooltipWindow.Width = width + 10.0;
		tooltipLabel.WidthRequest = width + 10.0;
		Rectangle bounds = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx___x_xxxx____xxxx(gridCanvas);
		Point location = bounds.Location;
		Rectangle rectangle = GetCellRectangle(index);
		// Canvas screen bounds are added to the cell's grid coordinates to get a screen position,
		// then the tooltip is shifted left by half its width so it sits centered under the cell.
		location.X += rectangle.X + rectangle.Width / 2.0 - width / 2.0;
		location.Y += rectangle.Y + rectangle.Height;
		tooltipWindow.Location = location;
		tooltipWindow.Show();
	}
}
