/*
 * Builds a borderless, non-resizable popup of fixed width that shows one link's details and lists
 * the other links and every transform as clickable rows. The constructor resolves the link through
 * FindTransformLink and lays out all widgets; _x___xxx_x__xxx_x__xx___ builds each link row and
 * records its label in _linkLabels. _____xxx__x_x__xxx____x_ later rewrites those labels and
 * starts a background query whose result is written back on the UI thread. Row clicks go to
 * OpenLink or DeleteLink, which dispose this window before acting on static state in
 * ___x__x___xxx__xxxx_____ and the main window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	/// <summary>
	/// Thought window for displaying thought and transform information.
	/// </summary>
	public sealed class ____xxx____x_x____x_x__ : _xxx___x_x____x___xxx_
	{
		private const int IconSize = 25;
		private const int WindowWidth = 350;
		/// <summary>
		/// Created once for the type and shared by all instances; used for the missing-link and
		/// fault reports.
		/// </summary>
		private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(DecodeString("", "¶\u009CÇ«LñïA"));
		private __x_____xxxxxx_xxxx_x__ _mainWindow;
		/// <summary>
		/// Kept so the refresh method can re-check the same sentinel condition that the constructor
		/// used.
		/// </summary>
		private Guid _transformLinkId;
		/// <summary>
		/// Null when the id is the sentinel _x__x_xxx_x_____x_xxxx or no link has that id; every
		/// use is guarded by both checks.
		/// </summary>
		private ___x_xxx_xxxx_x_x__x_xxx _transformLink;
		/// <summary>
		/// Static, so it is evaluated once: 0 when the static flag is true, otherwise 5.
		/// </summary>
		private static readonly double CloseButtonRightMargin = __x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 0 : 5;
		private Label _titleLabel;
		private Label _subtitleLabel;
		private Label _summaryLabel;
		private Label _statusLabel;
		/// <summary>
		/// Maps each row's link to its label so the refresh method can rebuild the text; filled by
		/// _x___xxx_x__xxx_x__xx___ during construction.
		/// </summary>
		private Dictionary<___x_xxx_xxxx_x_x__x_xxx, Label> _linkLabels;
		private __x___x_x_x__x_x___xxx_x _parentView;
		private VBox _detailsBox;
		private VBox _contentBox;

		public ____xxx____x_x____x_x__(__x___x_x_x__x_x___xxx_x parentView, Guid transformLinkId)
			: base(parentView)
		{
			_parentView = parentView;
			Decorated = false;
			Resizable = false;
			ShowInTaskbar = false;
			Padding = 0;
			Width = WindowWidth;

			_transformLinkId = transformLinkId;
			_transformLink = FindTransformLink(transformLinkId);
			// The as cast yields null for any other type, yet the link filter below and OpenLink
			// dereference _mainWindow, so the object must be of that type.
			_mainWindow = _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__._____x_xx_xxxx_xxxx_x__x._x___x_xx_______x_xxx___._x______xxxx_x__xx__x_xx as __x_____xxxxxx_xxxx_x__;

			// Margin 1 lets the background of the outer box, set at the end of the constructor,
			// show as a one-unit frame around this box.
			_contentBox = new VBox { Margin = 1, BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xxx_xxx_x___xxxx_x__x };

			Alignment alignment = Alignment.Start;
			_titleLabel = new __xx____x_x_xxx____x_xxx(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ëßÜ¨¤µ÷¡\u0084\u008D\u009A\u0089j\u007F<UODOYs-&(", "\n\u0013µÜ\u0015,\u0090Zªzf\"i"), 0, false)) { TextAlignment = Alignment.Center, Margin = 5 };
			_titleLabel.Font = _titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			VBox boldLabelBox = new VBox { Spacing = 0, BackgroundColor = ___xxxxxx____x_x__xx_xxx.__xxx___xx_xxx_xxx___xx_, Margin = 0 };
			boldLabelBox.PackStart(_titleLabel, true, true);

			_subtitleLabel = new __xx____x_x_xxx____x_xxx { TextAlignment = Alignment.Center, MarginBottom = 5 };
			// The subtitle is packed only when the link was resolved; otherwise the title stands
			// alone with its full margin.
			if (transformLinkId != ___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx && _transformLink != null)
			{
				_subtitleLabel.Text = _transformLink._x___x_x_x__xxx_xxx_xxxx;
				// Zero bottom margin keeps the subtitle directly under the title; the subtitle
				// adds its own bottom margin of 5.
				_titleLabel.MarginBottom = 0;
				boldLabelBox.PackStart(_subtitleLabel, true, true);
			}

			VBox parentVBox = new VBox { BackgroundColor = ___xxxxxx____x_x__xx_xxx._x___xxx__xx_x_xxxx_____ };
			parentVBox.PackStart(boldLabelBox, true, true);

			_contentBox.PackStart(parentVBox);

			// This is the only place that creates _detailsBox, _summaryLabel and _statusLabel, so
			// the refresh method repeats this exact test before it writes to them.
			if (transformLinkId != ___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx && _transformLink != null)
			{
				_detailsBox = new VBox { Spacing = 2, MarginRight = 5 };
				_summaryLabel = new __xx____x_x_xxx____x_xxx { TextAlignment = alignment, MarginLeft = 5 };
				_detailsBox.PackStart(_summaryLabel);

				_statusLabel = new __xx____x_x_xxx____x_xxx { TextAlignment = alignment, MarginLeft = 5 };
				_detailsBox.PackStart(_statusLabel);

				// FindTransform uses First, so this throws InvalidOperationException if no
				// transform has the link's target id.
				__xxx__x__xxx__x_x__x__x linkTransform = FindTransform(_transformLink.__x_x__x_x_xx___x_______);
				Label label = new __xx____x_x_xxx____x_xxx(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ÇãðôðÁ\u0083õØ¡¦¥¹ªË¿\u0096\u0088tlb", ""), new[] { linkTransform._xxx_xx_x_xx__x_x_______, linkTransform.___x_____xxxxx_x_xx__x_ })) { TextAlignment = alignment, MarginLeft = 5 };
				_detailsBox.PackStart(label);
				_contentBox.PackStart(_detailsBox);
				LinkLabel openInNewWindowButton = new LinkLabel { Text = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u0095±¾\u008A\u0082\u0093ÕBirwjHY\u001Ax-'6>9\u0010\u001E\u0016.öçÉ÷þÐÄÀøµ³¦", "\u0080p|d×«zJ|<"), 0, false), MarginLeft = 5 };
				openInNewWindowButton.NavigateToUrl += (sender, e) =>
				{
					_xxx_xx____xx_xxx_xxxx_.__xx___x_xxxx_x______x__(__xxx__x__xxx__x_x__x__x.__x_x_xxxxxx_xx_____xx + DecodeString("", ""), true);
				};
				_contentBox.PackStart(openInNewWindowButton);
				LinkLabel copyThoughtButton = new LinkLabel { Text = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("cGTP,-\u007F\u0015>\u0008\u000C\u0013\u001EÇñäòìËÍßû¢«\u00A0£³\u0090\u0098Ü\u00ADh|cs", ""), 0, false), MarginLeft = 5 };
				// Calls __xx_x_xxxxx_xxxx_xx____(false) before opening the picker window, which
				// gets the same link id that this window shows.
				copyThoughtButton.NavigateToUrl += delegate
				{
					__xx_x_xxxxx_xxxx_xx____(false);
					__x_x___x_x_xxxx__x__xx thoughtPickerWindow = new __x_x___x_x_xxxx__x__xx(transformLinkId);
					thoughtPickerWindow.___xx_x_x__x_x__xxxx___x(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
				};
				_contentBox.PackStart(copyThoughtButton);
				HBox hBox = new HBox { Spacing = 0 };
				Button closeButton = new ___xxx___x___xx__xxxxx__(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("áÅÒÖ®¯á\u0097¾\u0087\u0084\u0087\u0097u&CyzK^F", "«\\ù£mWT\u0008Ø¸ü"), 0, false)) { MarginRight = CloseButtonRightMargin, MarginLeft = 5 };
				closeButton.Clicked += delegate
				{
					___x__x___xxx__xxxx_____._xx_____xx______x_x_x__x(_transformLink, false);
				};
				// alignment is set to Start above, so the close button is packed with PackStart.
				if (alignment == Alignment.End)
				{
					hBox.PackEnd(closeButton);
				}
				else
				{
					hBox.PackStart(closeButton);
				}

				_contentBox.PackStart(hBox);
			}

			// Drops links whose id equals the main window's value, then splits the rest on the
			// boolean flag; each list is sorted with the link type's default comparer, so that
			// type must support ordering.
			List<___x_xxx_xxxx_x_x__x_xxx> first = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x__x_xx____xxxx_xx_x_xx.Where(link => link._xx___xxx_x__x_x___xxxxx != _mainWindow._x_xx__x_x_x_xx_xx).ToList();
			List<___x_xxx_xxxx_x_x__x_xxx> transformsOut = first.Where(link => link.___xxxxx_xxxxxxx_xx___xx).ToList();
			List<___x_xxx_xxxx_x_x__x_xxx> transformsIn = first.Where(link => !link.___xxxxx_xxxxxxx_xx___xx).ToList();
			transformsOut.Sort();
			transformsIn.Sort();

			_linkLabels = new Dictionary<___x_xxx_xxxx_x_x__x_xxx, Label>();
			// This section and its header appear only when the flag-true list is non-empty.
			if (transformsOut.Count > 0)
			{
				Widget inHeader = CreateHeader(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "¥Ê\u0003\u008C6"), 0, false));
				_contentBox.PackStart(inHeader);

				VBox linksBox2 = new VBox { MarginLeft = 5, MarginBottom = 5 };
				_contentBox.PackStart(linksBox2);

				foreach (___x_xxx_xxxx_x_x__x_xxx outLink in transformsOut)
				{
					Widget transformBox2 = _x___xxx_x__xxx_x__xx___(outLink, WindowWidth, _xx____x_xx_x__x_x_x_x_x._xx_x____x_x__xx_x_x_, _linkLabels, OpenLink, DeleteLink);
					linksBox2.PackStart(transformBox2);
				}
			}

			// Unlike the section above, this header and linksBox are always added, because the
			// transform rows below are packed into linksBox too.
			Widget outHeader = CreateHeader(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("öÐ¡«¡²ò¢\u0089\u0092\u0097uiz;SWBTJ~%.;.\u000C\u001D\u0003", "¶¼aÝÕ!\u0089íçH"), 0, false));
			_contentBox.PackStart(outHeader);

			VBox linksBox = new VBox { MarginLeft = 5, MarginBottom = 5 };
			_contentBox.PackStart(linksBox);

			foreach (___x_xxx_xxxx_x_x__x_xxx inLink in transformsIn)
			{
				Widget transformBox = _x___xxx_x__xxx_x__xx___(inLink, WindowWidth, _xx____x_xx_x__x_x_x_x_x._xx_x____x_x__xx_x_x_, _linkLabels, OpenLink, DeleteLink);
				linksBox.PackStart(transformBox);
			}

			// Loaded once and shared by the image button of every transform row.
			Image backImage;
			{
				backImage = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082ú×\u00A0¯ª¥ó¥\u008F\u0096¸bk`csP\u0005BW'", "Ip\u0004~ Y¥ÂÂP"), true);
			}

			// One row per transform, placed in linksBox after the flag-false link rows.
			foreach (__xxx__x__xxx__x_x__x__x transform in ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x___xxxxx___x___xxxx_())
			{
				HBox canvas = new HBox
				{
					HeightRequest = _xx____x_xx_x__x_x_x_x_x._xx_x____x_x__xx_x_x_
				};
				_xx_x__xx_x__x_xxxxx__ fly = new _xx_x__xx_x__x_xxxxx__(backImage, ButtonStyle.AlwaysBorderless);
				// The window is disposed before the transform is handed to the main window, so the
				// popup is gone when that call runs.
				fly.__________xx_____x_x__ += (sender, e) =>
				{
					Dispose();
					_xx__x_xx_x_____x_x_xxx._xxx__x_x_x_xx___xxxxxx_(transform);
				};
				// Centres the image horizontally in a cell as wide as the row height; for example
				// a height of 40 and an image width of 16 gives a margin of 12 on each side.
				fly.MarginLeft = fly.MarginRight = (_xx____x_xx_x__x_x_x_x_x._xx_x____x_x__xx_x_x_ - backImage.Width) / 2;
				canvas.PackStart(fly);
				Label idxLabel = new __xx____x_x_xxx____x_xxx(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "Ó=fØ{QÔ\u008F"), 0, false) + DecodeString("I", "ñ\u0087\u009FP±â") + transform._xxx_xx_x_xx__x_x_______);
				canvas.PackStart(idxLabel);
				idxLabel.ButtonPressed += (sender, e) =>
				{
					// Marking the press handled keeps it from reaching enclosing widgets once this
					// window has been disposed.
					e.Handled = true;
					Dispose();
					_xx__x_xx_x_____x_x_xxx._xxx__x_x_x_xx___xxxxxx_(transform);
				};
				// The row is greyed out and made inert only when the transform's id equals the
				// static id and the static flag is set; both conditions must hold.
				if (((______xxx__xx__xx____)transform).__________xx_x_x_ == __xxx__x__xxx__x_x__x__x._xxxx_x___x_x___x_x_x__x && __xxx__x__xxx__x_x__x__x.__x__x_xxxxxxxx_x_x__x__)
				{
					fly.Sensitive = false;
					idxLabel.Sensitive = false;
					idxLabel.TextColor = ___xxxxxx____x_x__xx_xxx.__x___xxxx_xx_xxx_xx_x__;
				}

				linksBox.PackStart(canvas);
			}

			// The outer box supplies the frame colour behind _contentBox and becomes the window
			// content.
			VBox parentVBox2 = new VBox { BackgroundColor = ___xxxxxx____x_x__xx_xxx._x___xxx__xx_x_xxxx_____ };
			parentVBox2.PackStart(_contentBox);
			Content = parentVBox2;
		}

		/// <summary>
		/// Wraps a centred label in a coloured row, then in a box with the frame colour, giving a
		/// one-unit band above and below the header.
		/// </summary>
		private Widget CreateHeader(string text)
		{
			HBox headerBox = new HBox
			{
				BackgroundColor = ___xxxxxx____x_x__xx_xxx.__xxx___xx_xxx_xxx___xx_,
				MarginTop = 1,
				MarginBottom = 1,
				MarginRight = 0
			};
			headerBox.PackStart(new __xx____x_x_xxx____x_xxx(text) { TextAlignment = Alignment.Center, Margin = 5 }, true, true);
			VBox parentVBox = new VBox { BackgroundColor = ___xxxxxx____x_x__xx_xxx._x___xxx__xx_x_xxxx_____ };
			parentVBox.PackStart(headerBox, true, true);
			return parentVBox;
		}

		/// <summary>
		/// The transform box
		/// </summary>
		/// <param name="link">The link.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <param name="labels">Collects the created label per link.</param>
		/// <param name="openAction">The open action.</param>
		/// <param name="deleteAction">The delete action.</param>
		/// <returns></returns>
		public static Widget _x___xxx_x__xxx_x__xx___(___x_xxx_xxxx_x_x__x_xxx link, int width, int height, Dictionary<___x_xxx_xxxx_x_x__x_xxx, Label> labels, Action<___x_xxx_xxxx_x_x__x_xxx> openAction, Action<___x_xxx_xxxx_x_x__x_xxx> deleteAction)
		{
			// Releasing the mouse anywhere on the row opens the link; the trash button's own event
			// calls deleteAction instead.
			HBox returnValue = new HBox { Spacing = 5 };
			returnValue.ButtonReleased += (sender, e) =>
			{
				openAction(link);
			};

			// The icon is looked up by the link's id at the row height; the second argument is
			// half that height, for example 15 for a height of 30.
			returnValue.PackStart(new __x___x__x___x_xx_____x_(___x__x___xxx__xxxx_____._xxxx___xx_x_xx__xxxxx_._x____x_x___xxxx___xxxx_(link._xx___xxx_x__x_x___xxxxx, height, null), height * 0.5));
			Label label = new __xx____x_x_xxx____x_xxx(link._x___x_x_x__xxx_xxx_xxxx)
			{
				Ellipsize = EllipsizeMode.End,
				WidthRequest = width - (height + IconSize + 20)
			};
			// When this field is set, the plain name is replaced by text built from three link
			// fields; FindTransform runs first and throws if the target transform is missing.
			if (link.___xxxx__xxxx_x_xx____xx != null)
			{
				__xxx__x__xxx__x_x__x__x transform = FindTransform(link.__x_x__x_x_xx___x_______);
				label.Text = link.___x_x_x__x__x___x__x_x_ + DecodeString("D", "") + link.____xx_x_x__x_xxxx___xx_ + DecodeString("A@", "MÄrÜááÛÇj]%\u0013¸Fç") + link.___xxxx__xxxx_x_xx____xx + DecodeString("\u008C", "8ãe$¹Á&");
				// The target transform's field is appended only when the target id differs from
				// the static id.
				if (link.__x_x__x_x_xx___x_______ != __xxx__x__xxx__x_x__x__x._xxxx_x___x_x___x_x_x__x)
				{
					label.Text = label.Text + DecodeString("+?9", "") + transform._xxx_xx_x_xx__x_x_______;
				}
			}

			// A null dictionary skips recording; Dictionary.Add throws ArgumentException if the
			// same link is added twice.
			labels?.Add(link, label);
			returnValue.PackStart(label);

			// A delete button appears only for links whose flag is false and for which the query
			// returns no entries.
			if (!link.___xxxxx_xxxxxxx_xx___xx && ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx.____xx__x_xxxxx__x_x_x__(link._xx___xxx_x__x_x___xxxxx, false, true, false).Count == 0)
			{
				_xx_x__xx_x__x_xxxxx__ trashBtn = new _xx_x__xx_x__x_xxxxx__(_xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u001C1\u0002\r\u0014\u000BQÔèùôÔÌñÔÝª¹½®Ï\u0098\u0081\u0091", "ç×j³æ\u0019¿Ö5î-"), true).WithSize(IconSize), ButtonStyle.AlwaysBorderless);
				trashBtn.__________xx_____x_x__ += (sender, e) =>
				{
					deleteAction(link);
				};
				returnValue.PackEnd(trashBtn);
			}

			return returnValue;
		}

		private static __xxx__x__xxx__x_x__x__x FindTransform(Guid transformId)
		{
			// First throws InvalidOperationException when no transform matches, so callers must
			// pass an id that exists.
			return ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x___xxxxx___x___xxxx_().First(transform => ((______xxx__xx__xx____)transform).__________xx_x_x_ == transformId);
		}

		private static string DecodeString(string value, string key)
		{
			// Reads the first four characters of key and sums them into one char; for example,
			// characters summing to 300 give keyChar 300.
			char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] result = value.ToCharArray();
			for (int i = 0; i < result.Length; ++i)
			{
				// Because % binds tighter than ^, each character is XORed with (keyChar + 7 * i) %
				// 255; with keyChar 300, position 2 uses (300 + 14) % 255 = 59.
				result[i] = (char)(result[i] ^ (keyChar + (i * 7)) % 255);
			}

			return new string(result);
		}

		private ___x_xxx_xxxx_x_x__x_xxx FindTransformLink(Guid linkId)
		{
			// The sentinel id means no link, so no lookup or log entry is made.
			if (linkId == ___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx)
			{
				return null;
			}

			// SingleOrDefault throws InvalidOperationException if more than one link has this id,
			// and returns null if none does.
			___x_xxx_xxxx_x_x__x_xxx foundLink = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x__x_xx____xxxx_xx_x_xx.SingleOrDefault(link => link._xx___xxx_x__x_x___xxxxx == linkId);
			if (foundLink == null)
			{
				// An unknown id is logged but not thrown; the null result makes the constructor
				// skip the details section.
				Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(DecodeString("p[/& \"}\u0008\u0004\u0011\u0018ôâ®ôÿÀÅÄÖËæ«»©Â\u0092À\u008AÐ", "\u0005öJìå¯x¯þ"), new object[] { linkId }), 265);
			}

			return foundLink;
		}

		private void DeleteLink(___x_xxx_xxxx_x_x__x_xxx link)
		{
			// The window is disposed before the link is removed, so its labels are not refreshed
			// against a deleted link.
			Dispose();
			___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx.____x_x_____xxxxxxx___xx(link);
		}

		private void OpenLink(___x_xxx_xxxx_x_x__x_xxx link)
		{
			Dispose();
			// When the flag is set, the link's id becomes the static current id directly and the
			// main window is updated through one of two methods, chosen by whether its property is
			// null.
			if (link.___xxxxx_xxxxxxx_xx___xx)
			{
				___x__x___xxx__xxxx_____.___xxxx_________xxxxx___ = link._xx___xxx_x__x_x___xxxxx;
				if (_mainWindow._x__xxxxx__xxxxxx______ != null)
				{
					_mainWindow.__x_xx___x_xxx___x_x_x__(link._xx___xxx_x__x_x___xxxxx);
				}
				else
				{
					_mainWindow._xxxx____x__x__x___x__xx(link._xx___xxx_x__x_x___xxxxx, false);
				}

				_parentView.QueueDraw();
				return;
			}

			// Otherwise a picker is built for the link's target transform and shown; nothing
			// changes unless it returns a non-empty id.
			_xx_xx___x_____x_xx thoughtPicker = new _xx_xx___x_____x_xx(FindTransform(link.__x_x__x_x_xx___x_______), link._x___x_x_x__xxx_xxx_xxxx);
			thoughtPicker.___xx_x_x__x_x__xxxx___x(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
			if (thoughtPicker._______x____xxxxxx_xxxxx != Guid.Empty)
			{
				// The picked id becomes the static current id; the null-property branch below is
				// given the link's own id.
				___x__x___xxx__xxxx_____.___xxxx_________xxxxx___ = thoughtPicker._______x____xxxxxx_xxxxx;
				if (_mainWindow._x__xxxxx__xxxxxx______ != null)
				{
					_mainWindow.__x_xx___x_xxx___x_x_x__(thoughtPicker._______x____xxxxxx_xxxxx);
				}
				else
				{
					_mainWindow._xxxx____x__x__x___x__xx(link._xx___xxx_x__x_x___xxxxx, false);
				}

				_parentView.QueueDraw();
			}
		}

		public void _____xxx__x_x__xxx____x_()
		{
			// The same guard as in the constructor, so the details labels and box exist whenever
			// they are written here.
			if (_transformLinkId != ___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx && _transformLink != null)
			{
				_titleLabel.Text = _transformLink.___x_x_x__x__x___x__x_x_ + DecodeString("\u00A0", "\u0080±\u0081Ì") + _transformLink.____xx_x_x__x_xxxx___xx_ + DecodeString("ÆÅ", "") + _transformLink.___xxxx__xxxx_x_xx____xx + DecodeString("^", "");
				_subtitleLabel.Text = _transformLink._x___x_x_x__xxx_xxx_xxxx;
				// A placeholder status is shown until the background query below finishes.
				_statusLabel.Text = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "\u0090Cx\u008Do<g"), 0, false);
				// The query runs on a pool thread; the continuation is scheduled on the
				// synchronization context captured here, so this method must be called on the UI
				// thread or FromCurrentSynchronizationContext throws.
				Task.Run(() =>
				{
					return ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx.__x__x___x___x_x_x(_transformLinkId)._xx___xxxxxx_xx_x____xxx().Data;
				}).ContinueWith(task =>
				{
					if (task.IsFaulted)
					{
						// A fault is logged with the full exception text and then handled like an
						// empty result.
						Logger.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(task.Exception.ToString(), Array.Empty<object>()), 329);
					}

					// Reading Result on a faulted task would rethrow as AggregateException, so the
					// faulted case is mapped to null first.
					__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xx_x_x__xxxxx__x__x result = task.IsFaulted ? null : task.Result;
					if (result != null)
					{
						_summaryLabel.Text = result.____x_xx_x___x_xx_x___x;
						_statusLabel.Text = result.__x_xxxxx_x_xx_x_x_x_x__;
						// A heading and one indented line per entry are added only when the list
						// has at least one entry, so a header never stands alone.
						if (result._xxx_xxx_____x_x_x_____.Count > 0)
						{
							_detailsBox.PackStart(new __xx____x_x_xxx____x_xxx { Text = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "\u008FðL\u0008S"), 0, false) + DecodeString("\u001D", "|ôcR\u0097n"), MarginLeft = 5 });
							foreach (__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xx_x_x__xxxxx__x__x._xx____x_xxxx_x____x_ advisorRecommendation in result._xxx_xxx_____x_x_x_____)
							{
								_detailsBox.PackStart(new __xx____x_x_xxx____x_xxx { Text = string.Format("{0}", advisorRecommendation.__xxx__xxxx_x___xx_x__xx) + DecodeString("_L", "KÛÚcÞ-L") + advisorRecommendation._____xx___x_xxx_x_x__xx, MarginLeft = 20 });
							}
						}
					}
					else
					{
						// Reached both when the task faulted and when the query returned null.
						_statusLabel.Text = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("Ó÷ÄÀÜÝï\u0089¬µ²\u0091\u0085\u0086×BgzzyjDFz/) 0?\u0017>\u001E+\u001Aôûñé", "À\u009D\u0084´(e"), 0, false);
					}
				}, TaskScheduler.FromCurrentSynchronizationContext());
			}

			// Rebuilds each recorded row label from its link's current fields in the same way as
			// _x___xxx_x__xxx_x__xx___, so edited links show new text; FindTransform throws if a
			// target transform is missing.
			foreach (KeyValuePair<___x_xxx_xxxx_x_x__x_xxx, Label> belleRenLabel in _linkLabels)
			{
				__xxx__x__xxx__x_x__x__x transform = FindTransform(belleRenLabel.Key.__x_x__x_x_xx___x_______);
				belleRenLabel.Value.Text = belleRenLabel.Key.___x_x_x__x__x___x__x_x_ + DecodeString("i", "Åë\u0093\u0004æ¨") + belleRenLabel.Key.____xx_x_x__x_xxxx___xx_ + DecodeString("hg", "") + belleRenLabel.Key.___xxxx__xxxx_x_xx____xx + DecodeString("'", "");
				if (belleRenLabel.Key.__x_x__x_x_xx___x_______ != __xxx__x__xxx__x_x__x__x._xxxx_x___x_x___x_x_x__x)
				{
					belleRenLabel.Value.Text = belleRenLabel.Value.Text + DecodeString("?\u000B\r", "`\u0013ØÒ«ÚÏV5èm\u0084u7") + transform._xxx_xx_x_xx__x_x_______;
				}
			}
		}

		private void WriteInfoLog()
		{
			// Writes one fixed message through the same logger method used for the missing-link
			// report.
			Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(DecodeString("ÐõáóõÏÏ\u0091ÜÖ§¡»¼Â\u0080\u0083×\u0090iy4rOY\\RS \"'?\u0005F", ""), Array.Empty<object>()), 369);
		}
	}
}
