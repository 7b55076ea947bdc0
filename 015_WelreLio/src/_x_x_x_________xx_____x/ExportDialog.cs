/*
 * Builds an export window that turns a list of items into a document, previews it, and saves it as
 * PDF, Word, HTML or Markdown. BuildUi creates the option controls, and each control reads its
 * starting state from a shared static settings object and writes back to it when changed. Most
 * option changes call RebuildPreviewAsync, which rebuilds the preview document from the items, and
 * UpdateFormat, which picks the pane and option groups for the chosen format. OnSave asks for a
 * path, and ExportAsync then optionally rewrites links in every page before handing off to one of
 * the four format writers. The exporters read the preview document or the text view as they stand,
 * so the preview must be current before saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace WelreLio._x_x_x_________xx_____x
{
	/// <summary>
	/// Layout is an options column on the left and a preview column on the right; the preview
	/// column holds a formatted preview pane and a plain text pane, and only one of them is visible
	/// at a time.
	/// </summary>
	public class ExportDialog : _x__xxx___xxx_xx__x_x_
	{
		/// <summary>
		/// Ids of the items to export. Count decides which multi-item controls are built, and order
		/// decides the order of content in the output.
		/// </summary>
		IReadOnlyList<Guid> itemIds;
		WelreLio.__x__x_xx____x______x_x_.__x_x___x__x_x___xx____ brain;
		Ixlerio._xx__xx___x___xx__x_xx_x.IIxlerioWrapperView previewView;
		Ixlerio._xx__xx___x___xx__x_xx_x.IIxlerioWrapperView textView;
		Xwt.FrameBox previewFrame;
		Xwt.FrameBox textFrame;
		Xwt.Widget previewWidget;
		Xwt.Widget textWidget;
		Xwt.VBox previewBox;
		Xwt.VBox textBox;
		Ixlerio._xx__xx___x___xx__x_xx_x.__xxx____x___xxxx_xxx___ styleSet;
		Xwt.ListBox formatList;
		Xwt.ComboBox styleCombo;
		Xwt.ComboBox modeCombo;
		Xwt.CheckBox imagesCheck;
		/// <summary>
		/// State of the images check box saved just before UpdateFormat forces it off, so it can be
		/// put back when a format that allows images is chosen again.
		/// </summary>
		bool imagesCheckWasOn;
		/// <summary>
		/// Height given to whichever pane is visible; the hidden pane gets height zero.
		/// </summary>
		const int PreviewHeight = 600;
		_______xx__xx_xx____xx_x zoomButton;
		Xwt.CheckBox dividerCheck;
		__xx_xx___xx_xx__xx___ zoomLabel;

		/// <summary>
		/// The preview view's document. RebuildPreviewAsync fills it, UpdateFormat reads it for the
		/// text pane, and the PDF and Word exporters render it directly.
		/// </summary>
		Ixlerio._x_xx__xxxx_x__x__x___.____xx___xx_xx__xxxx_x__ Document
		{
			get
			{
				return previewView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x;
			}
		}

		/// <summary>
		/// Field initializers run before the constructor body, so this title is set when BuildUi
		/// assigns it.
		/// </summary>
		string dialogTitle = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("£\u0087\u0094\u0090kl<ZRBOAY\u0007%2-2\u0003\u0003\0UÖàäûû", "\u001A\u00AD¸gñó²Þ"), 0, false);

		/// <summary>
		/// Controls that are only shown for PDF. UpdateFormat toggles them all together.
		/// </summary>
		List<Xwt.Widget> documentOptionWidgets = new List<Xwt.Widget>();
		/// <summary>
		/// Controls that are only shown for HTML. UpdateFormat toggles them all together.
		/// </summary>
		List<Xwt.Widget> htmlOptionWidgets = new List<Xwt.Widget>();

		public ExportDialog(WelreLio.__x__x_xx____x______x_x_.__x_x___x__x_x___xx____ brain, IReadOnlyList<Guid> itemIds, Ixlerio._xx__xx___x___xx__x_xx_x.__xxx____x___xxxx_xxx___ styleSet)
		{
			this.brain = brain;
			this.itemIds = itemIds;
			this.styleSet = styleSet;
			// BuildUi reads itemIds and styleSet, so both must be assigned before this call.
			BuildUi();
		}

		/// <summary>
		/// Makes a fixed 24 by 24 icon button with no label; only the tooltip text goes through the
		/// shared text call.
		/// </summary>
		static _______xx__xx_xx____xx_x CreateZoomButton(string icon, string tooltip)
		{
			return new _______xx__xx_xx____xx_x(icon, (string)null)
			{
				TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(tooltip, 0, false),
				WidthRequest = 24d,
				HeightRequest = 24d
			};
		}

		/// <summary>
		/// Label text for the zoom row, made by joining fixed strings around the preview view's
		/// current zoom value. It is rebuilt after each zoom change.
		/// </summary>
		string ZoomText
		{
			get
			{
				return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), 0, false) + Unscramble("pq", "t¨Ká\u0096+Ìú\u0088|<j\u0018Ã") + previewView.___x_xx_x_x_xx_____xx__x.__x_xxxx__x_xx_x___.ToString() + Unscramble("\u009B", "Sß»ÏÜ\u001FË]vÅ\u001Bu£ws");
			}
		}

		/// <summary>
		/// Builds a style from the stored style name and the stored mode flag and applies it to the
		/// preview view, passing the same style member for all four arguments. Called once while
		/// the UI is built and again from RefreshStyle.
		/// </summary>
		void ApplyStyle()
		{
			var style = Ixlerio._x_xx__xxxx_x__x__x___._xxx_xxx_x_x_xx_x___xx_x.__xx____x__x__xx__xxxxx_(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx_xx_x___x_x_x_x_, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x___x_xxxx_x_x_);
			// The preview document is not rebuilt here, so a style change does not reload the item
			// content.
			previewView.___x_xx_x_x_xx_____xx__x._x__xx_xxxxx_xxxx_x__xx_(style._x__xxxxxxx_xx_x_x_xx___, style._x__xxxxxxx_xx_x_x_xx___, style._x__xxxxxxx_xx_x_x_xx___, style._x__xxxxxxx_xx_x_x_xx___);
		}

		void RefreshStyle()
		{
			ApplyStyle();
		}

		/// <summary>
		/// Turns a string into another string with a key-derived XOR mask. Applying it twice with
		/// the same key gives back the input, because XOR undoes itself.
		/// </summary>
		static string Unscramble(string text, string key)
		{
			// Only the first four key characters count, and their sum is truncated to 16 bits by
			// the char cast. Any further key characters are ignored.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				// The % binds tighter than ^, so each character is XORed with (seed + 7·i) mod
				// 255. The mask is always between 0 and 254, so only the low 8 bits of a character
				// can change. For example, with a seed of 100 the first three masks are 100, 107
				// and 114.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// Creates every control in a fixed order, wires each one to the shared settings, sets up
		/// both preview panes, and then calls UpdateFormat once so the first display matches the
		/// stored format.
		/// </summary>
		void BuildUi()
		{
			// Title must be set here; setting it before this point would have no effect on the
			// window.
			base.Title = dialogTitle;

			// The root box is horizontal, so the options column is packed first and sits to the
			// left of the preview column.
			var root = new Xwt.HBox();
			Content = root;

			var optionsColumn = new Xwt.VBox();

			root.PackStart(optionsColumn);

			var previewColumn = new Xwt.VBox()
			{
				Spacing = 0d
			};

			root.PackStart(previewColumn);

			// The count label, the divider, the combine option and the page break option only
			// exist when more than one item is exported.
			if (itemIds.Count > 1)
			{
				var countLabel = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÉýúÎÆ×\u0099ý·©²®\u0084¬\u0080\u0095\u0088hi}n\u000FaAEI6>1-\t\u0008\0\u0006", "'ß\u0014rã\u00ADl³\u0097JS"), 0, false))
				{
					MarginBottom = 20d
				};

				optionsColumn.PackStart(countLabel);
			}

			var contentHeading = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("¯\u009B\u0098mgh8^VNSM%\u0003!6)\u000E\u000F\u001F\u000CQÉýàòÍÇÃ", "\u0004ôÅ-m\\LÉ¹\u0010ý"), 0, false));

			contentHeading.Font = contentHeading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

			optionsColumn.PackStart(contentHeading);

			Xwt.CheckBox titleCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("9íêþöÇ\u0089íÇÙ¢¾´\u009C°\u0085\u0098\u0099\u009Em~?LwIXSS6\u001D9#2\0\u001F", ""), 0, false));

			optionsColumn.PackStart(titleCheck);
			// Each check box follows the same pattern: its starting state comes from a settings
			// flag, and its Toggled handler writes the flag back and then rebuilds the preview so
			// the change shows.
			titleCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x___xxxx_x_x_x_xxx__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			// RebuildPreviewAsync is started without being awaited, so the handler returns while a
			// rebuild that exports images may still be running.
			titleCheck.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x___xxxx_x_x_x_xxx__x = titleCheck.State == Xwt.CheckBoxState.On;
				RebuildPreviewAsync();
			};

			Xwt.CheckBox labelCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u000F;8\u000C\u0008\t[?ñïðìúâÂ×Î¯¬¾£ð±\u0084\u009C\u008Fead[\u007FGI_I", "n^Ä¹èõ'H"), 0, false));

			optionsColumn.PackStart(labelCheck);
			labelCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx____xx_xxx_xx___xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			labelCheck.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx____xx_xxx_xx___xx = labelCheck.State == Xwt.CheckBoxState.On;
				RebuildPreviewAsync();
			};

			imagesCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("¡\u0085\u0092\u0096mn>Tl@MG_\u0005',#0\u0001\u0005\u0006WÌîàþïâÄÕõÚ¨¹½´\u008C\u009A", "ÔT8\u0084}+"), 0, false));

			optionsColumn.PackStart(imagesCheck);
			imagesCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__x_x_xxx_x_xxx_xx__ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			imagesCheck.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__x_x_xxx_x_xxx_xx__ = imagesCheck.State == Xwt.CheckBoxState.On;
				RebuildPreviewAsync();
			};

			// dividerCheck stays null for a single item. The only other code that uses it is the
			// page break handler, which is built under the same condition.
			if (itemIds.Count > 1)
			{
				dividerCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("MyvrJK\u001Dy3-.\"8 \u0004\u0011\u000Cíâàá²ëÅÃÑÅ©£\u00A0º\u008E»\u0085\u009B\u009Bu", "ÃG\u0096gü"), 0, false));

				optionsColumn.PackStart(dividerCheck);
				dividerCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx__x___x__xxx_x__xx_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
				dividerCheck.Toggled += (sender, e) =>
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx__x___x__xxx_x__xx_x = dividerCheck.State == Xwt.CheckBoxState.On;
					RebuildPreviewAsync();
				};
			}

			// The links flag is only stored here, with no rebuild, because link rewriting happens
			// only in ExportAsync at save time.
			Xwt.CheckBox linksCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u00A0\u0082\u0093\u0095no!UoAJF\\\u0004(- 1\u0006\u0004\u0005V*õèÃþÀýØØË¢¤§\u008F³¤\u009C", ""), 0, false));

			optionsColumn.PackStart(linksCheck);
			linksCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxxx_xx_xx___x___x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			// Unlike most check boxes, this handler does not refresh the preview.
			linksCheck.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxxx_xx_xx___x___x = linksCheck.State == Xwt.CheckBoxState.On;
			};

			// The background option is applied directly to both views and their boxes rather than
			// through a rebuild.
			Xwt.CheckBox backgroundCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("Âäõ÷ÍÎ\u009EôÌ\u00A0\u00AD§¿¥\u0087\u008C\u0083\u0090`bg4v@FBX\u0014*5<", "Ç\u0094@é"), 0, false));

			optionsColumn.PackStart(backgroundCheck);
			backgroundCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x__x_x_x_xx__xxx___ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			// The box background colours are taken back from the views after the styleSet update
			// so the frame around each pane matches the view's new colour.
			backgroundCheck.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x__x_x_x_xx__xxx___ = backgroundCheck.State == Xwt.CheckBoxState.On;
				// Both views get the same styleSet and flag so switching between panes keeps the
				// same look.
				previewView.___x_xx_x_x_xx_____xx__x.________x__xxxx__x______(styleSet, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x__x_x_x_xx__xxx___);
				textView.___x_xx_x_x_xx_____xx__x.________x__xxxx__x______(styleSet, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x__x_x_x_xx__xxx___);
				previewBox.BackgroundColor = _xx_x_xxx___xx____xx._x_xx____xxx_xxxx_x(previewView.___x_xx_x_x_xx_____xx__x._x_xx__x____xxx__x__xxx._x__xxxxxxxxx__xx_x__x_x);
				textBox.BackgroundColor = _xx_x_xxx___xx____xx._x_xx____xxx_xxxx_x(textView.___x_xx_x_x_xx_____xx__x._x_xx__x____xxx__x__xxx._x__xxxxxxxxx__xx_x__x_x);
			};

			// The combine flag feeds the perItem decision in RebuildPreviewAsync, which is why
			// this handler rebuilds.
			if (itemIds.Count > 1)
			{
				Xwt.CheckBox combineCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÊüýÏÅÖ\u0096ü´¨µ¯\u0087\u00AD\u009F\u0094\u008Bkhzo\u000CdE[J,\u0018;5\u0014\u000F\u0007\u0002)åéþüïÁíÚÒ·¯¿¬¬", "Z\u0094,sa\u0014IÎî3"), 0, false));

				optionsColumn.PackStart(combineCheck);
				combineCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xxx_xx_xxx__x_____ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
				combineCheck.Toggled += (sender, e) =>
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xxx_xx_xxx__x_____ = combineCheck.State == Xwt.CheckBoxState.On;
					RebuildPreviewAsync();
				};
			}

			var formatHeading = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), 0, false))
			{
				MarginTop = 20d
			};

			formatHeading.Font = formatHeading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

			optionsColumn.PackStart(formatHeading);

			// The list holds format enum values as items with display text. Both SelectedFormat
			// and OnSave cast SelectedItem back to that enum.
			formatList = new _x____x_x_x___xx_x_xxxxx();
			formatList.WidthRequest = 200d;
			formatList.HeightRequest = 80d;

			// The list is given more height on every platform except macOS.
			if (!WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
			{
				formatList.HeightRequest = 108d;
			}

			formatList.Items.Add(Ixlerio.__x____x_x_x__x_xx_xxx_.Pdf, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u0007#040\u0001C7\tçèäòÚÊÏÆ×¤¦»ø\u008D\u00A0\u00AD", ""), 0, false));
			formatList.Items.Add(Ixlerio.__x____x_x_x__x_xx_xxx_.Word, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\t=:\u000E\u0006\u0017Y=÷éòîÄìÀÕÈ©®¼\u00ADÎ¯º¸°", ""), 0, false));
			formatList.Items.Add(Ixlerio.__x____x_x_x__x_xx_xxx_.Html, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("?ëèüøù\u008BïÁß\u00A0¼ª\u0092²\u0087\u009E\u009F\u009Co|![|V@VV7)", "\u0086\u0093¶ª¥üx"), 0, false));
			formatList.Items.Add(Ixlerio.__x____x_x_x__x_xx_xxx_.Markdown, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("/\u001B\u0018ìèé»ßÑÏÐÌÚ\u0082¢·®\u008F\u008C\u009E\u0083ÐRhlo", "Ìb\u009D\u009EO9£"), 0, false));
			// The stored format is selected before the SelectionChanged handler is attached, so
			// this assignment does not trigger OnFormatSelectionChanged.
			formatList.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_x_xxx_xxxxxx_____x__;
			formatList.SelectionChanged += OnFormatSelectionChanged;

			optionsColumn.PackStart(formatList);

			var styleHeading = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("·\u0093ce\u007Fp0f^V[5-\u000B9>\u0011\u0006\u0017\u0017ô©ÞÑÚìÚÅÑÐ¨¾", "hg³p\u0018WM*\u0006'ñò"), 0, false))
			{
				MarginTop = 30d
			};

			styleHeading.Font = styleHeading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

			optionsColumn.PackStart(styleHeading);

			var styleRow = new Xwt.HBox();

			var styleLabel = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u008E¸¹³\u0089\u008AÚ«qow}mCCW^1g\069\0?\u001A\0ä", "Ñöñ\u0010ÖÉ·ï»"), 0, false) + Unscramble("N", "}\u000E\u0003å"));

			styleRow.PackStart(styleLabel);

			// The style combo holds the names of all entries in the static style collection. The
			// stored name is selected, and changes are saved as SelectedText.
			styleCombo = new __xxx___xx_x__x__xx_xx();

			// Style names come from the same collection that ApplyStyle looks names up in.
			foreach (string styleName in Ixlerio._x_xx__xxxx_x__x__x___._xxx_xxx_x_x_xx_x___xx_x._xxx__xxx_x_xx__xxx_____.Select(style => style._x_____x__xx_xxxxxxx_x_x))
			{
				styleCombo.Items.Add(styleName);
			}

			styleCombo.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx_xx_x___x_x_x_x_;
			// A style change only restyles the existing preview through RefreshStyle, with no
			// content rebuild.
			styleCombo.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx_xx_x___x_x_x_x_ = styleCombo.SelectedText;
				RefreshStyle();
			};

			styleRow.PackStart(styleCombo);

			optionsColumn.PackStart(styleRow);

			// The mode combo stores a single flag that ApplyStyle passes along with the style
			// name.
			var modeRow = new Xwt.HBox();

			var modeLabel = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "j\tË\\ªD1\u0085\u0003i\u00AD"), 0, false) + Unscramble("ñ", ""));

			modeRow.PackStart(modeLabel);

			modeCombo = new __xxx___xx_x__x__xx_xx();
			modeCombo.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("PrCE_P\u0010\u0015>6<\u0004\u001A\n\u0018\u001Eáø¼ÉÏÕÚÇÝª¾", "!\u0013mr\r"), 0, false));
			modeCombo.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), 0, false));
			// The shown entry is chosen from the stored flag.
			modeCombo.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x___x_xxxx_x_x_ ? WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), 0, false) : WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("6\u0010áëáò²óØÔÞÚ´¨º¸\u0087\u009AÞ§\u0091tyfzK]", ""), 0, false);
			modeCombo.SelectionChanged += (sender, e) =>
			{
				// The flag is true only when the selected text equals one specific entry, so a
				// match is by text, not by index.
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x___x_xxxx_x_x_ = modeCombo.SelectedText == WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ßËÈÜØÙë\u009C¡¿\u0087\u008D\u009D\u0093\u0093fi`4mIARN'*\"<", "±í\u0011ê\u0017¿"), 0, false);
				RefreshStyle();
			};

			modeRow.PackStart(modeCombo);

			optionsColumn.PackStart(modeRow);

			var zoomRow = new Xwt.HBox();

			zoomLabel = new __xx_xx___xx_xx__xx___("");

			// The zoom button opens the popup in OnZoomClicked; the true assigned on the next line
			// is a button property set before the click event is hooked up.
			zoomButton = CreateZoomButton(Unscramble(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¯\u0080\u0095\u009Cfy?LpIAVZ0g\u0006>;\u0012B#\u0016äðÛóåÐøÛÃ¥é¾»»", "òÂÔä°"), Unscramble("", ""));
			zoomButton._x__x___xxx_x_x__x = true;
			zoomButton._x_xx_xx_xxx____x_x_xx += OnZoomClicked;

			zoomRow.PackStart(zoomLabel);
			zoomRow.PackStart(zoomButton);

			optionsColumn.PackStart(zoomRow);

			// The style, mode and zoom rows are PDF-only options and are hidden for the other
			// formats.
			documentOptionWidgets.Add(styleHeading);
			documentOptionWidgets.Add(styleRow);
			documentOptionWidgets.Add(modeRow);
			documentOptionWidgets.Add(zoomRow);

			// The page break option is also PDF-only and is registered in the same group.
			if (itemIds.Count > 1)
			{
				Xwt.CheckBox pageBreakCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "\u001AÇØqH?Çºrö"), 0, false));

				optionsColumn.PackStart(pageBreakCheck);

				documentOptionWidgets.Add(pageBreakCheck);

				pageBreakCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xx______xxx__xxxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
				// Turning page breaks on disables the divider box, because RebuildPreviewAsync
				// inserts its separator when either flag is set, which makes the divider setting
				// irrelevant while page breaks are on.
				pageBreakCheck.Toggled += (sender, e) =>
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xx______xxx__xxxx = pageBreakCheck.State == Xwt.CheckBoxState.On;
					// This dividerCheck access is safe because this block only runs for more than
					// one item, which is the same condition under which dividerCheck is created.
					dividerCheck.Sensitive = !__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xx______xxx__xxxx;
					RebuildPreviewAsync();
				};
			}

			// The scale flag is only read by ExportPdf, so toggling it does not touch the preview.
			Xwt.CheckBox scaleCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("vP!+!2r \u0018\u0014\u0019\u000BãÉûø×ÄÕÙÊë\u009C²½\u0084¦\u009A\u009B\u009F`~UuN\\JD", ""), 0, false));

			optionsColumn.PackStart(scaleCheck);

			documentOptionWidgets.Add(scaleCheck);

			scaleCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx___x_xxxx_x__xx____ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			// This handler only stores the value; there is no rebuild.
			scaleCheck.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx___x_xxxx_x__xx____ = scaleCheck.State == Xwt.CheckBoxState.On;
			};

			var htmlHeading = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\0\"35\u000F\0@6\u000EæëåýÛÉÎÁÖ§§¤ù\u0093\u0084\u009E\u0098\u009Em~~XnQE\\T2", "Ûct\u0090@\u00878"), 0, false))
			{
				MarginTop = 30d
			};

			htmlHeading.Font = htmlHeading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

			optionsColumn.PackStart(htmlHeading);

			// The embed style option changes how UpdateFormat builds the HTML text, so its handler
			// calls UpdateFormat instead of just rebuilding.
			Xwt.CheckBox embedStyleCheck = new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÉýúÎÆ×\u0099ý·©²®\u0084¬\u0080\u0095\u0088hi}n\u000Fk@XK!9&\r\u000F$\u0001\u0018\u0011ìäÜùíÍ", ""), 0, false));

			optionsColumn.PackStart(embedStyleCheck);

			embedStyleCheck.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx_xx_x_xxx_x_x_x___x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			// UpdateFormat also starts a rebuild, so the HTML text pane is filled again from the
			// rebuilt document.
			embedStyleCheck.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx_xx_x_xxx_x_x_x___x = embedStyleCheck.State == Xwt.CheckBoxState.On;
				UpdateFormat();
			};

			htmlOptionWidgets.Add(htmlHeading);

			htmlOptionWidgets.Add(embedStyleCheck);

			// Creates the native preview view and its widget. The view comes back through the out
			// parameter, so previewView can only be used after this call.
			previewWidget = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities._x_x_x___xx__x_xx__(Ixlerio.___xx_x_x___xxxx______xx.Default, true, out previewView);
			previewView.___x_xx_x_x_xx_____xx__x.________x__xxxx__x______(styleSet, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x__x_x_x_xx__xxx___);
			previewView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x._x_xxx___x_xx___xx_xx__x = Ixlerio._x_xx__xxxx_x__x__x___.__x___xxxx__xxxx_x___x_.Formatted;
			previewView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x._xx_xxx___x_x____xxxx_x_ = true;
			previewView.___x_xx_x_x_xx_____xx__x.______xxx___x_xxx_x__x_x = true;
			previewView.___x_xx_x_x_xx_____xx__x._xx_xx_x_x_xx_x__xx_xxxx = false;
			// Zoom starts from the stored zoom value. OnZoomClicked keeps this value and the
			// setting in step.
			previewView.___x_xx_x_x_xx_____xx__x.__x_xxxx__x_xx_x___ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx_x_xxxx___x_xx__xxx_;
			// Both panes get this same width, 612 plus twice a shared margin constant, so
			// switching panes does not change the dialog width.
			double previewWidth = 612 + 2 * Ixlerio._xx__xx___x___xx__x_xx_x.__x___xx___x_xxx_xxxxx._x_xx_x_x_xx_x_xx_x____x;
			previewWidget.WidthRequest = previewWidth;
			previewWidget.HeightRequest = PreviewHeight;

			// ApplyStyle needs previewView, so it can only run after the view has been created
			// above.
			ApplyStyle();

			previewBox = new Xwt.VBox()
			{
				BackgroundColor = _xx_x_xxx___xx____xx._x_xx____xxx_xxxx_x(previewView.___x_xx_x_x_xx_____xx__x._x_xx__x____xxx__x__xxx._x__xxxxxxxxx__xx_x__x_x)
			};
			previewBox.PackStart(previewWidget);

			previewFrame = new Xwt.FrameBox(previewBox)
			{
				BorderWidth = 1d,
				BorderColor = _xxx__xx__x_xxxxxxxx_x__._xx__x_xx___x_xx____
			};

			previewColumn.PackStart(previewFrame, true, true);

			// ZoomText reads the view's zoom, so the label is filled only after the view exists.
			zoomLabel.Text = ZoomText;

			// The second view shows generated HTML or Markdown as plain text.
			textWidget = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities._x_x_x___xx__x_xx__(Ixlerio.___xx_x_x___xxxx______xx.Default, true, out textView);
			textView.___x_xx_x_x_xx_____xx__x.________x__xxxx__x______(styleSet, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x__x_x_x_xx__xxx___);
			textView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x._x_xxx___x_xx___xx_xx__x = Ixlerio._x_xx__xxxx_x__x__x___.__x___xxxx__xxxx_x___x_.Plain;
			textView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x._xx_xxx___x_x____xxxx_x_ = true;
			textView.___x_xx_x_x_xx_____xx__x.______xxx___x_xxx_x__x_x = true;
			textView.___x_xx_x_x_xx_____xx__x._xx_xx_x_x_xx_x__xx_xxxx = false;
			textView.___x_xx_x_x_xx_____xx__x._xx_x__x_xxxx_x__x_xxxx = true;
			// The text view's zoom is fixed at 80 here rather than taken from the stored zoom.
			textView.___x_xx_x_x_xx_____xx__x.__x_xxxx__x_xx_x___ = 80;

			textWidget.WidthRequest = previewWidth;
			textWidget.HeightRequest = PreviewHeight;

			textBox = new Xwt.VBox()
			{
				BackgroundColor = _xx_x_xxx___xx____xx._x_xx____xxx_xxxx_x(textView.___x_xx_x_x_xx_____xx__x._x_xx__x____xxx__x__xxx._x__xxxxxxxxx__xx_x__x_x)
			};
			textBox.PackStart(textWidget);

			textFrame = new Xwt.FrameBox(textBox)
			{
				BorderWidth = 1d,
				BorderColor = _xxx__xx__x_xxxxxxxx_x__._xx__x_xx___x_xx____
			};

			previewColumn.PackStart(textFrame, true, true);

			// Adds two buttons: the first saves through OnSave, and the second only closes the
			// dialog.
			_x____x_xx_xxxx_xxx_xx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "qÔ\u008B\u008EQ\nÐÒì"), 0, false), new Action(OnSave));

			___x_____xxxx__x__x_xx__(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble(")\u0007\rôèà»ßÏÅÂÝ", "4qòÒæ\".Þ\u0090l"), 0, false), new Action(() => { base.Close(); }));

			// Runs once after every control exists, because UpdateFormat reads imagesCheck, both
			// widgets, both frames and both option groups.
			UpdateFormat();

			base.Shown += OnShown;
		}

		/// <summary>
		/// Saves the newly chosen format to the settings before UpdateFormat reads SelectedFormat.
		/// </summary>
		void OnFormatSelectionChanged(object sender, EventArgs e)
		{
			__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_x_xxx_xxxxxx_____x__ = (Ixlerio.__x____x_x_x__x_xx_xxx_)formatList.SelectedItem;
			UpdateFormat();
		}

		Ixlerio.__x____x_x_x__x_xx_xxx_ SelectedFormat
		{
			get { return (Ixlerio.__x____x_x_x__x_xx_xxx_)formatList.SelectedItem; }
		}

		/// <summary>
		/// Adjusts the UI for the chosen format: it locks or unlocks the images option, rebuilds
		/// the preview, fills the text pane for HTML and Markdown, and shows only the pane and
		/// option groups that fit that format.
		/// </summary>
		void UpdateFormat()
		{
			if (SelectedFormat == Ixlerio.__x____x_x_x__x_xx_xxx_.Html || SelectedFormat == Ixlerio.__x____x_x_x__x_xx_xxx_.Markdown)
			{
				// The Sensitive check makes the save happen only on the first switch into HTML or
				// Markdown. Repeated calls while the box is already disabled do not overwrite the
				// saved state with Off.
				if (imagesCheck.Sensitive)
				{
					imagesCheckWasOn = imagesCheck.State == Xwt.CheckBoxState.On;
					imagesCheck.State = Xwt.CheckBoxState.Off;
					imagesCheck.Sensitive = false;
				}
			}
			else if (!imagesCheck.Sensitive)
			{
				// Restores the state saved when the box was disabled. Sensitive is set first so
				// the box is usable again.
				imagesCheck.Sensitive = true;
				imagesCheck.State = imagesCheckWasOn ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			}

			// All three flags start false, so Word shows the formatted pane with no option group.
			bool showDocumentOptions = false;
			bool showHtmlOptions = false;
			bool showText = false;

			// The rebuild runs synchronously until its first await, and it only awaits when the
			// images option is on. Without images, the document is already rebuilt when the switch
			// below reads it.
			RebuildPreviewAsync();

			switch (SelectedFormat)
			{
				case Ixlerio.__x____x_x_x__x_xx_xxx_.Pdf:
					showDocumentOptions = true;
					break;

				// HTML is produced from the preview document and shown as text, and ExportHtml
				// later writes that shown text.
				case Ixlerio.__x____x_x_x__x_xx_xxx_.Html:
					showHtmlOptions = true;
					string html;
					// With the embed option, the document first fills two out values and the HTML
					// is built from one member of each, with no dictionary. Otherwise the text of
					// the document's current page is used as is.
					if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx_xx_x_xxx_x_x_x___x)
					{
						Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx first, second;
						Document.___x_xx_xx___x___xxxxx__(Document.______xx_x_____xx_____, false, out first, out second);
						html = Document._x__xxxxx___xxxx___x_x(first.__x_xxx__x____xxx_x_xxx, second.__x_xxx__x____xxx_x_xxx, (Dictionary<string, string>)null);
					}
					else
					{
						html = Document._xxxxxx_xx_x__xxxxx_xx__(Document.______xx_x_____xx_____);
					}

					ShowText(html);
					showText = true;
					break;

				// Markdown takes the current page text and passes it through two transforms before
				// showing it; ExportMarkdown writes the result exactly as shown.
				case Ixlerio.__x____x_x_x__x_xx_xxx_.Markdown:
				{
					string text = Document._xxxxxx_xx_x__xxxxx_xx__(Document.______xx_x_____xx_____);
					text = Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._x_x_xxxx__x__x__xx__x_x(text);
					text = Ixlerio.___xx_xx___xx_xx__x_xxx._x___xxxxx_x__x_xxxxxx_x(text, true, false);
					ShowText(text);
					showText = true;
					break;
				}
			}

			// The hidden pane gets zero height and a zero border as well as being made invisible,
			// so it takes no room in the preview column.
			if (showText)
			{
				previewWidget.HeightRequest = 0d;
				textWidget.HeightRequest = PreviewHeight;
				previewFrame.BorderWidth = 0d;
				textFrame.BorderWidth = 1d;
			}
			else
			{
				previewWidget.HeightRequest = PreviewHeight;
				textWidget.HeightRequest = 0d;
				previewFrame.BorderWidth = 1d;
				textFrame.BorderWidth = 0d;
			}

			textWidget.Visible = showText;
			previewWidget.Visible = !showText;

			// Since showDocumentOptions is true only for PDF, the PDF-only rows and check boxes
			// disappear for the other three formats.
			foreach (Xwt.Widget widget in documentOptionWidgets)
			{
				widget.Visible = showDocumentOptions;
			}

			foreach (Xwt.Widget widget in htmlOptionWidgets)
			{
				widget.Visible = showHtmlOptions;
			}
		}

		/// <summary>
		/// Replaces the text of the text view document's current page. This is the only way the
		/// text pane is filled.
		/// </summary>
		void ShowText(string text)
		{
			textView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x.__xxxx___x_x_____x_xx(textView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x.______xx_x_____xx_____, text);
		}

		/// <summary>
		/// Opens a zoom popup below the zoom button. Its slider value is the zoom percentage
		/// divided by 100, minus 0.5, so a zoom of 100 starts the slider at 0.5.
		/// </summary>
		void OnZoomClicked(object sender, EventArgs args)
		{
			Xwt.WindowFrame popup = new ____x___xx__xxxx__xxxxx(zoomButton, previewView.___x_xx_x_x_xx_____xx__x.__x_xxxx__x_xx_x___ * 0.01 - 0.5, (double value) =>
				{
					// This converts back from the slider value and truncates. For example, 0.25
					// gives 75, and 0.9 or 1.0 gives 140 or 150, which the check below caps at
					// 140. No lower limit is applied here.
					var zoom = (int)((value + 0.5) * 100d);
					if (zoom > 140)
					{
						zoom = 140;
					}

					previewView.___x_xx_x_x_xx_____xx__x.__x_xxxx__x_xx_x___ = zoom;
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx_x_xxxx___x_xx__xxx_ = zoom;

					zoomLabel.Text = ZoomText;
					RefreshStyle();
				});
			// The popup is placed at the button's screen position and then moved down by the
			// button's height, so it opens just under the button.
			Xwt.Point location = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.___xxx___xx_xx____x___x(zoomButton);
			location.Y = location.Y + zoomButton.ScreenBounds.Height;
			popup.Location = location;

			popup.Show();
		}

		/// <summary>
		/// Clears the preview document and fills it with the items' titles, labels, notes and
		/// optional images. Each item gets its own page when perItem is true; otherwise all items
		/// go into one text written to the current page at the end.
		/// </summary>
		async Task RebuildPreviewAsync()
		{
			// Clearing first means repeated rebuilds replace the content rather than add to it.
			Document.__xx___xx__xxxx______x();
			previewView.___x_xx_x_x_xx_____xx__x._xx____xx___xx___xxx___();
			// The page break flag chooses between a shared constant and a fixed short string as
			// the separator text.
			string divider = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xx______xxx__xxxx ? Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._x_x_xxxxxx_xxx_x_x__x : Unscramble("LEB", "");

			// Separate pages are only used when items are not combined and the format is PDF or
			// Word. HTML and Markdown always get a single combined text.
			var perItem = !__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xxx_xx_xxx__x_____ && (SelectedFormat == Ixlerio.__x____x_x_x__x_xx_xxx_.Pdf || SelectedFormat == Ixlerio.__x____x_x_x__x_xx_xxx_.Word);
			// When checked at the top of the loop, atStart tells whether the previous item added
			// anything. It starts true so no separator goes before the first item.
			var atStart = true;
			StringBuilder builder = new StringBuilder();
			int index = 0;

			// The image exporter is created once and reused for every item, and only when the
			// images flag is on. The same flag guards its use below.
			_xx__x_x_x__xx__xxx___xx imageExporter = null;
			if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__x_x_xxx_x_xxx_xx__)
			{
				imageExporter = new _xx__x_x_x__xx__xxx___xx(brain, null, Ixlerio._x_xx__xxxx_x__x__x___.__x___xxxx__xxxx_x___x_.Formatted, Ixlerio.___xx_x_x___xxxx______xx.Default, false, false, false);
			}

			foreach (Guid itemId in itemIds)
			{
				Guid pageId = Guid.Empty;
				// In perItem mode the first item reuses the document's existing current page and
				// every later item gets a new page. The builder is cleared so each page holds only
				// its own item.
				if (perItem)
				{
					if (index == 0)
					{
						pageId = Document.______xx_x_____xx_____;
					}
					else
					{
						pageId = Document._x_x_x_x_xxx_x___x_xxxx_(0, null);
					}

					// This clear happens before the separator is added, so in perItem mode the
					// separator ends up at the top of the new page.
					builder.Clear();
				}

				// A separator is added only between items, only after an item that produced
				// output, and only when the divider or page break flag is on. For example, with
				// items A with a note, B empty and C with a note, a separator goes before B, and C
				// gets none because B added nothing.
				if (!atStart)
				{
					if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx__x___x__xxx_x__xx_x || __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xx______xxx__xxxx)
					{
						builder.Append(Unscramble("È", "") + divider + Unscramble("%<", "ÈÇ\u00A0ý`ÌÅSÆ"));
					}
				}

				// This resets the marker so it reflects only what this item adds.
				atStart = true;

				// The title is added only when the looked-up item's Thought is not null, and it is
				// passed through the shared encoder with false before being wrapped in fixed
				// strings.
				if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x___xxxx_x_x_x_xxx__x)
				{
					var thought = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)brain)._xxx_x_____x_x__x_x____x(itemId).Thought;
					if (thought is not null)
					{
						builder.Append(Unscramble("ÒØ", "îò4Û\u0090\u0084") + Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.___x_______x_xx___xxxx__(thought._______xx______xx_______, false) + Unscramble("®", "§zé\u0098¸@<ü"));
						atStart = false;
					}
				}

				if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx____xx_xxx_xx___xx)
				{
					var thought = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)brain)._xxx_x_____x_x__x_x____x(itemId).Thought;
					if (thought.Label != null)
					{
						builder.Append(Unscramble("T]¦¬", "õ\u001Be\u0001?[j÷\u0087") + Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.___x_______x_xx___xxxx__(thought.Label, false) + Unscramble("\u00AD", ""));
						atStart = false;
					}
				}

				string noteTitle;
				DateTime modified;
				// The note is fetched as HTML; its title and modified-time out values are not used
				// further.
				string note = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)brain).__x_xx__x___xxxx_xx_x_xx(itemId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Html, out noteTitle, out modified, true);

				// Every occurrence of a marker built from two constants is replaced by a version
				// that also contains the string the brain returns for this item, with backslashes
				// changed to forward slashes.
				note = note.Replace(
					Unscramble("ß¡", "\u008BtH:5Ù¨BfÊ}") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x__xx_______x_x_x__x + Unscramble("d", "Í\u009A^\u0084N¼¢Ï") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_x__xx_xx_xxx_x__xx_ + Unscramble("\u000F", "\u001B¬côOÒË\tê:Ô@L"),
					Unscramble("K5BB^\\zha", "¸+\u00020\u008AeÎ¾îó±Ð") + brain.__xxxx__x_xxxxxx_x__xx(itemId).Replace('\\', '/') + Unscramble(",", "O¹ªOþ\u0001\\") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x__xx_______x_x_x__x + Unscramble("|", "í/\u001B\u001Be7]\n\u008BiôÚX") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_x__xx_xx_xxx_x__xx_ + Unscramble("\u000E", "\u0091È\\j¯\u008Dæ"));

				// Empty or whitespace-only notes add nothing and leave atStart true, so they also
				// suppress the next separator.
				if (!string.IsNullOrWhiteSpace(note))
				{
					builder.Append(note);
					// A fixed one-character ending is appended when the note does not already end
					// with the checked string.
					if (!note.EndsWith(Unscramble("\"", "")))
					{
						builder.Append(Unscramble("\u009A", "\u0087QTcCx)2"));
					}

					atStart = false;
				}

				// For each item the exporter runs one synchronous call and one awaited call, then
				// its collected output is appended after the note.
				if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__x_x_xxx_x_xxx_xx__)
				{
					imageExporter.__xxx___xx_xxxxxx__x_x_(itemId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Html, false);
					await imageExporter.___xxx_________x_x______._xxx_x_xxxx_x___x_xx_(itemId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Html, false, false);
					string images = imageExporter.___xxx_________x_x______.__x_x___xxx_____xxx__xx_();
					builder.Append(images);
				}

				// In perItem mode each page's text is written as soon as its item is finished.
				if (perItem)
				{
					Document.__xxxx___x_x_____x_xx(pageId, builder.ToString());
				}

				index++;
			}

			// In combined mode all items go into the document's current page in a single write.
			if (!perItem)
			{
				Document.__xxxx___x_x_____x_xx(Document.______xx_x_____xx_____, builder.ToString());
			}
		}

		void OnShown(object sender, EventArgs args)
		{
		}

		/// <summary>
		/// Picks the file extension and filter name from the selected format, asks for a save path,
		/// fixes up the extension, and then either reports a problem with an existing file or
		/// starts the export. The dialog closes in both cases.
		/// </summary>
		void OnSave()
		{
			string extension = null;
			string filterName = null;

			// If the selection is not a format value, extension and filterName stay null and the
			// later string concatenations treat null as empty.
			object selected = formatList.SelectedItem;

			if (selected is Ixlerio.__x____x_x_x__x_xx_xxx_)
			{
				switch ((Ixlerio.__x____x_x_x__x_xx_xxx_)selected)
				{
					case Ixlerio.__x____x_x_x__x_xx_xxx_.Pdf:
						extension = Unscramble("B\u0003\u001Eç", "¤X¹µ\u0090¦");
						filterName = Unscramble("", "");
						break;

					case Ixlerio.__x____x_x_x__x_xx_xxx_.Word:
						extension = Unscramble("@\u001D\u0008îæ", "Üpd¼|QG¶kè");
						filterName = Unscramble("", "");
						break;

					case Ixlerio.__x____x_x_x__x_xx_xxx_.Html:
						extension = Unscramble("\u0093©¯", "OT¡x\u0015");
						filterName = Unscramble("", "7\u0085Þ/");
						break;

					case Ixlerio.__x____x_x_x__x_xx_xxx_.Markdown:
						extension = Unscramble("¥æáÔ", "NáN\r");
						filterName = Unscramble("Umwb=bB^\\", "©ª\u009C\u0010¤ûxó(");
						break;

					default:
						break;
				}
			}

			var dialog = new Xwt.SaveFileDialog(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u0019\u001B\u001A\u001E\n\u000BÂäõ÷ÍÎ\u009EäÛ©©°®§\u0081\u0083\u0093¹lm\u007FuF|FBQ!", "\u008Cìýä"), 0, false));

			var fileName = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("GcptpA\u0003wI'($2\u001A\n\u000F\u0006\u0017äæû¸ÈÊßÛÍ¬¢ª", "Bòàì}:^o"), 0, false);

			// A single item uses its Thought's member as the suggested file name instead of the
			// generic default.
			if (itemIds.Count == 1)
			{
				fileName = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)brain)._xxx_x_____x_x__x_x____x(itemIds[0]).Thought._______xx______xx_______;
			}

			// The extension is added both to the suggested name and, below, to the chosen path
			// when it is missing.
			dialog.InitialFileName = fileName + extension;

			var filter = new Xwt.FileDialogFilter(filterName, Unscramble("ú", "") + extension);

			dialog.Filters.Add(filter);
			dialog.ActiveFilter = filter;

			if (dialog.Run(__x_xx__xxxx_x___xxxx__.Current))
			{
				string path = dialog.FileName;
				// The comparison ignores case, so a path already ending in the extension in any
				// letter case is left unchanged.
				if (!path.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase))
				{
					path += extension;
				}

				// An existing file whose status check on the path is anything other than Available
				// gets a message naming the path, and no export is started.
				if (File.Exists(path) && WelreLio._xx__xx__x_x_x___x__xxx_._x_xx__xxx__x__x___x__._xx_x_xxx___x_x_x_xx__x(path) != WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x___x_x_x__x_xxx_xx.Available)
				{
					__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("!\u0019\0\u0016ò©ËçîÌØåÑËª¨", "T\u009F\u00ADÂ"), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÔñËØÖÔµ\u009E¦³ªÊ\u00AD\u009B\u0095dD`uvAO", "ÑÜ\nÞr°"), new string[] { path }));
				}
				else
				{
					string name = Path.GetFileNameWithoutExtension(path);

					// ExportAsync is not awaited, so the dialog closes right after this while link
					// resolution and writing continue.
					ExportAsync(formatList.SelectedItem, path, name);
				}

				base.Close();
			}
		}

		/// <summary>
		/// Optionally rewrites link tokens in every page of the preview document, reports how many
		/// links could not be resolved, and then calls the writer for the format. Link rewriting
		/// changes the preview document itself, so the format writers below see the rewritten text.
		/// </summary>
		async Task ExportAsync(object format, string path, string name)
		{
			int unresolvedLinks = 0;

			if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxxx_xx_xx___x___x)
			{
				// Each page is handled on its own, and a page without matches is left untouched.
				foreach (Guid pageId in Document.___x___x__x___xxxx_x____)
				{
					string text = Document._xxxxxx_xx_x__xxxxx_xx__(pageId);
					MatchCollection matches = Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._____xx___x_xxxx__x__xxx.Matches(text);
					if (matches.Count > 0)
					{
						var builder = new StringBuilder();
						int position = 0;

						foreach (Match match in matches)
						{
							// The text is rebuilt piece by piece: the part before each match, then
							// the rewritten match, then, after the loop, whatever follows the last
							// match. For a match at index 10 with length 8, the text from position
							// up to index 10 is copied, the link is the 6 characters from index
							// 11, and position moves to 18.
							builder.Append(text.Substring(position, match.Index - position));
							// The first and last characters of the match are dropped, so the link
							// is only what lies between them.
							string link = text.Substring(match.Index + 1, match.Length - 2);

							// Both ids start empty, and the parse fills them through ref.
							Guid brainId = default, thoughtId = default;
							WelreLio._xx__xx__x_x_x___x__xxx_._x_xx__xxx__x__x___x__.___x___x_xx_xxx_xx__xx_x(link, ref brainId, ref thoughtId);
							// A link that gives no brain id is resolved against the current brain.
							if (brainId == default(Guid))
							{
								brainId = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)brain).______xx_x_x_x_xxxx__x;
							}

							string replacement = link;
							// Resolution is awaited one link at a time, so the pages are processed
							// in order.
							var result = await ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)brain)._xxx_x____x__xxxxx_x___.__xx____x__x_____xxx___x._x__xx__x___xxx_xx_x___(brainId, thoughtId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx___x__xx____xx_.Any);
							// The link is replaced only when the result reports success and
							// carries a non-null item. Otherwise the original link text is kept
							// and counted as unresolved.
							if (result.__xx_x__x____xx__x_x__xx() && result.Item != null)
							{
								replacement = result.Item;
							}
							else
							{
								unresolvedLinks++;
							}

							// The replacement is wrapped in one fixed character before it and
							// another after it.
							builder.Append(Unscramble("\u0002", "") + replacement + Unscramble("\u0094", "fÛ\u0012i"));
							position = match.Index + match.Length;
						}

						builder.Append(text.Substring(position));
						Document.__xxxx___x_x_____x_xx(pageId, builder.ToString());
					}
				}
			}

			// The count is passed twice, each with its own format string, and the number 1 given
			// to the shared text call goes along with these arguments.
			if (unresolvedLinks > 0)
			{
				__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("(\u001A\u001Bíçè¸ÞÖÎÓÍ¥\u0083¡¶©\u008E\u008F\u009F\u008C.Ao|pFNeWx#9\03\r\u001C\u0017\u001F\nÒéñÏÓÄÜ", ""), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÒôÅÇÝÞî\u0084¼°½\u0097\u008Fµ\u0097crcprW\u0004wYV*(0\u000F\r.\u0015\u0003*íãæýÉÜøÓß\u0091¹¾ª", ""), 1, new string[] { unresolvedLinks.ToString(Unscramble("/X", "0ß\u001D4\rYm")), unresolvedLinks.ToString(Unscramble("\u00ADÚ", "")) }));
			}

			// Dispatch happens only after link rewriting, so every writer sees the rewritten
			// pages.
			if (format is Ixlerio.__x____x_x_x__x_xx_xxx_)
			{
				switch ((Ixlerio.__x____x_x_x__x_xx_xxx_)format)
				{
					case Ixlerio.__x____x_x_x__x_xx_xxx_.Pdf:
						ExportPdf(name, path);
						break;

					case Ixlerio.__x____x_x_x__x_xx_xxx_.Word:
						ExportWord(name, path);
						break;

					case Ixlerio.__x____x_x_x__x_xx_xxx_.Html:
						ExportHtml(name, path);
						break;

					case Ixlerio.__x____x_x_x__x_xx_xxx_.Markdown:
						ExportMarkdown(name, path);
						break;

					default:
						break;
				}
			}
		}

		/// <summary>
		/// Renders the preview document to a PDF file with the current style, zoom and scale
		/// setting, and reports progress through a job object that is posted when created, on every
		/// progress callback, and when finished.
		/// </summary>
		internal void ExportPdf(string name, string path)
		{
			// The renderer is built from the same Document the preview shows and takes over one
			// member from the preview view before styleSet and the background flag are applied.
			var renderer = Ixlerio._xx__xx___x___xx__x_xx_x.__x____xx_xx__xxxxx_x_x_.__x____xx_xxx_____x__x_x(Document);
			((Ixlerio._xx__xx___x___xx__x_xx_x.___xxx___x__xx___xx_xx_x)renderer).__x_x__xxx__x_x_xxxxxx_x = previewView.___x_xx_x_x_xx_____xx__x.__x_x__xxx__x_x_xxxxxx_x;
			((Ixlerio._xx__xx___x___xx__x_xx_x.___xxx___x__xx___xx_xx_x)renderer).________x__xxxx__x______(styleSet, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x__x_x_x_xx__xxx___);

			// The job starts in the Running state under the Export category and is posted right
			// away so progress can be shown before the first page.
			var job = WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx._xx___xxx_x___x_xx_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "IìØS×ª\u0082² 0"), 0, false), ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)brain).__x_x__xxx_xx_x_xx__x_x_, WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Running, WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx.Export);
			__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(job);

			// The style is built in the same way as in ApplyStyle, so the PDF matches the
			// preview's style and mode.
			var style = Ixlerio._x_xx__xxxx_x__x__x___._xxx_xxx_x_x_xx_x___xx_x.__xx____x__x__xx__xxxxx_(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx_xx_x___x_x_x_x_, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x___x_xxxx_x_x_);

			// The preview's zoom value and the stored scale flag are passed to the renderer, so
			// the output uses the zoom chosen in the dialog.
			renderer.__xx____xxx___x_xx____x(path, name, _xx_x_x_xx__x_x__x______._x_x_xx_______x_x_x___, style, previewView.___x_xx_x_x_xx_____xx__x.__x_xxxx__x_xx_x___, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx___x_xxxx_x__xx____,
				(int page, float progress) =>
				{
					// Progress arrives as a fraction; for example 0.5 becomes 50 after multiplying
					// by 100 and truncating to int.
					job.__x__xx_xx____x_xx____ = (int)(progress * 100f);
					__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(job);
					Console.WriteLine(Unscramble("¨DA.pdSECLZ\"m", "IìÌõ\u0017\u000F") + page + Unscramble("[òè÷òí\u0085\u0084", "") + (progress * 100f).ToString(Unscramble("¿É", "Fu\\Ù\u0015\u0010}Iv")) + Unscramble("\u000E\u001B", "¸D8õûc"));
				},
				() =>
				{
					// The completion callback marks the job Completed, posts it again, and then
					// calls a method with the output path.
					job._xxxx__x_xx_x__xx__xx_x_ = WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Completed;
					__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(job);
					___x_xx___xxxxxxx__x_x_._xx_xx__xx_x__xx___x_x(path);
				});
		}

		/// <summary>
		/// Writes a Word file next to the chosen path. It prepares image and style dictionaries for
		/// the output folder from the items and the preview document and then asks the document to
		/// write itself.
		/// </summary>
		internal void ExportWord(string name, string path)
		{
			// The output folder is passed to both dictionary builders so images and styles are
			// prepared relative to the same folder as the file.
			string folder = Path.GetDirectoryName(path);
			var items = new List<WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___>();

			// Each item is added with the HTML note type and the All option, in itemIds order.
			foreach (Guid itemId in itemIds)
			{
				items.Add(new WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___(itemId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Html, WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x.______x_x__xxxx_xx__x__x.All));
			}

			Dictionary<string, string> images = _xx__x_x_x__xx__xxx___xx._xxxx_x_x__xxx_x_xx__xxx(brain, false, previewView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x, items, folder);
			Dictionary<string, string> styles = _xx__x_x_x__xx__xxx___xx.__xx_xxx_x__x_x_xx_x_x_x(previewView.___x_xx_x_x_xx_____xx__x._x_x______xx_x_xx__x_x_x.__x______x_____x__x_x__, brain, Document, folder);

			// The document writes the file using the preview view's member, the styles and the
			// images.
			Document._xxxxx_xx_xxx___x_x_x__x(path, name, previewView.___x_xx_x_x_xx_____xx__x._x_xx__x____xxx__x__xxx, styles, images);

			// After writing, the path is opened with a fixed prefix prepended.
			___x_xx___xxxxxxx__x_x_.OpenUrl(Unscramble("ÀÄØÞøæÿ", "") + path, true);
		}

		/// <summary>
		/// Writes the HTML currently shown in the text view's current page, not a freshly generated
		/// copy, so it depends on UpdateFormat having filled the pane.
		/// </summary>
		internal void ExportHtml(string name, string path)
		{
			string text = textView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x._xxxxxx_xx_x__xxxxx_xx__(textView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x.______xx_x_____xx_____);
			// UTF8Encoding(true) writes a byte order mark at the start of the file.
			File.WriteAllText(path, text, new UTF8Encoding(true));
			___x_xx___xxxxxxx__x_x_._xx_xx__xx_x__xx___x_x(path);
		}

		/// <summary>
		/// Same as ExportHtml: the Markdown text shown in the text pane is written with a UTF-8
		/// byte order mark, and the same method is then called with the path.
		/// </summary>
		internal void ExportMarkdown(string name, string path)
		{
			string text = textView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x._xxxxxx_xx_x__xxxxx_xx__(textView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x.______xx_x_____xx_____);
			File.WriteAllText(path, text, new UTF8Encoding(true));
			___x_xx___xxxxxxx__x_x_._xx_xx__xx_x__xx___x_x(path);
		}
	}
}
