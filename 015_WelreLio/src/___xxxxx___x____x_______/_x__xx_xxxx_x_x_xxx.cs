/*
 * Builds the whole content of the options window in one method. It sets the title and a fixed 600
 * by 650 size, creates a section container as the window content, and then fills six sections, one
 * braced block each. Five of the blocks build an Xwt VBox, and the shortcuts block uses a custom
 * object given this window. Each block registers its content with the container under a localized
 * title and packs rows of widgets whose references are kept in fields of the partial class. Some
 * rows are built only on certain platforms, or get a platform flag in place of true. At the end
 * the container's selected section is set from selectedTab, a flag field is set, and a delayed
 * redraw may be queued.
 */
using System;
using System.Linq;

namespace WelreLio.___xxxxx___x____x_______
{
	/// <summary>
	/// Options window
	/// </summary>
	public partial class _x__xx_xxxx_x_x_xxx : ___x____x_____x_xxxxxx_, ITabbedWindow
	{
		/// <summary>
		/// Both parameters are optional. The default selectedTab value matches none of the five
		/// cases in the final switch, so a call with no arguments leaves the general section
		/// selected. A non-null highlightText triggers one extra call before the text is stored in
		/// a field.
		/// </summary>
		private void _x____x_x__x_x_x__x_x_ (___xxxxxx__xx_xx_xxx___x selectedTab = ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, string highlightText = null)
		{
			// Like almost every visible string in this method, the title comes from GetText.
			// GetText is given the result of the two-string helper, a small number and false. The
			// numbers passed across the method range from 0 to 3.
			Title = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("dNOYS$d\u0001*:\0\u0008\u0006\u001Eìêõä°ñÅÇÖ¤", "SÄ\tþ\u001E\u0094"), 0, false) ;
			// With Padding at 0 and each section's VBox margin of 15 on both sides, the column
			// layouts below have 600 − 2 × 15 = 570 units of width to share.
			Width = 600 ;
			Height = 650 ;
			Padding = 0 ;
			
			// The container is created first because every block below registers its section
			// through it. The end of the method also selects a section on it. A member of this
			// class is assigned to one of its properties before it becomes the window content.
			_x_x_xxxx__xxx_x___x__x = new __x_x_x_xxx_x____x_x_x__ () ;
			_x_x_xxxx__xxx_x___x__x._xxx_x__xxxxx_x___x__x_x = ___x_x_x_x_x_x_xxx_xxxx_ ;
			Content = _x_x_xxxx__xxx_x___x__x ;
			// Runs after Content is set and before any section is built.
			_xxxxx_x_x____x_xx__ () ;
			
			// Runs only when a highlight text is supplied. It runs before the assignment two lines
			// down, so during this call the field still holds its previous value.
			if (highlightText != null)
				_x_x_xx_____x__xxxxxxx_x () ;
			
			// Assigned unconditionally, so a null argument also overwrites the field with null.
			__xxxxx_x__x___xx_x___xx = highlightText ;
			
			// One local per section. Each is assigned exactly once, by the container's
			// registration call in its own block, and only the selection logic at the end reads
			// it. The blocks run in source order: general, display, text, notes, shortcuts, types.
			_xxx_xx____x_______xx__ generalSection, section_Display, section_Text, notes_section, section_Shortcuts, section_Types ;
			
			{
				// Each VBox section follows the same pattern. A VBox with zero spacing and margin
				// 15 is registered together with a localized title and then filled row by row. The
				// surrounding braces keep vbox, hbox, box and box2 local to the block, so later
				// sections can reuse those names.
				var vbox = new Xwt.VBox () ;
				vbox.Spacing = 0 ;
				vbox.Margin = 15 ;
				// The registration call returns the section object kept in generalSection. The
				// final switch uses that object as the fallback selection.
				generalSection = _x_x_xxxx__xxx_x___x__x._xxxxx__x__xxx____xxxxx (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "e1a¸\u0005X\u00AD\u0005´äIK"), 0, false), vbox) ;
				
				// The boolean passed to this row helper is true only for the first such call in
				// each column of a section. Every later call in the same column passes false, and
				// that pattern holds in every section of this method.
				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("èÚÛ\u00AD§¨ø\u008D\u0096\u008E\u0094\u009CsmauxW\u0005eP.#!\"", ""), true) ;
				
				{
					// Two-column layout: a horizontal box holding two vertical boxes. The left
					// column is 336 wide and the right one about 233.33 wide.
					var hbox = new Xwt.HBox () ;
					hbox.Spacing = 0 ;
					vbox.PackStart (hbox) ;
					var box = new Xwt.VBox () ;
					box.Spacing = 0 ;
					box.WidthRequest = 336 ;
					var box2 = new Xwt.VBox () ;
					box2.Spacing = 0 ;
					// 233.33… is 700 / 3. Together with the left column's 336 this gives about
					// 569.33, just inside the 570 units available. Both columns are packed with
					// expand set to true, so any spare width is shared between them.
					box2.WidthRequest = 233.33333333333334 ;
					hbox.PackStart (box, true) ;
					hbox.PackStart (box2, true) ;
					
					// Entries are appended in call order, so the position of each entry matches
					// the order of the Add calls below.
					___x__xx_x__x_x_xx__xx_x = _x_xxx__x__x_x__x_x_xxxx () ;
					// This first entry is added only when the check returns true. With it, the two
					// entries that always follow sit at positions 1 and 2; without it they sit at
					// 0 and 1. Any code that maps a position to a meaning has to allow for both
					// layouts.
					if (_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._xx_xxx_x__xxx______x ())
						___x__xx_x__x_x_xx__xx_x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "µå9\u008Be£@"), 0, false)) ;
					___x__xx_x__x_x_xx__xx_x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß´i`fa", ""), 0, false)) ;
					___x__xx_x__x_x_xx__xx_x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "ù-?\u0005cgoD"), 0, false)) ;
					// Combo rows in a section pass the enum value that the final switch ties to
					// that section. The general section uses the value the switch has no case for.
					// The sixth argument is a field shared by the combo rows of one column, and 20
					// is passed on every such call in this method.
					__xx__x___x____xxx_xx (box, ___x__xx_x__x_x_xx__xx_x, ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("", "\u008B\t(\u0003Óh\u00A0"), _x_x_xxx_xxx__xx__xxxx_ ("", "\u009F Ì§T¤"), _x_xxx_x_____xx_x_xx_x, 20) ;

					// The widget factory always takes an enum value, two helper strings and 0. The
					// result is kept in a field so it can be reached after construction, and it
					// gets a bottom margin of 5 here.
					___x___x__xxxxxx_x____x_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("-\u000CãÿÝõÖÌÂÑß¦©", "ªÞr|YG"), _x_x_xxx_xxx__xx__xxxx_ ("³\u0098\u0093vlwou@^SQ2\u0018:.\r\r", ""), 0) ;
					___x___x__xxxxxx_x____x_.MarginBottom = 5 ;
					// The widget is created and stored on every platform. Only the third argument
					// of the adding helper changes: elsewhere it is usually true, here it is
					// SupportsAccessibleText.
					__x_x_xx___xx_xx_xx_x__x (box2, ___x___x__xxxxxx_x____x_, WelreLio.Common.PlatformInfo.SupportsAccessibleText) ;
					
					// This row is in the general section but is tagged with the enum value that
					// the final switch maps to the display section.
					__x_xxxxx__x____xxxx__x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("\u0085¥°º\u0094", ""), _x_x_xxx_xxx__xx__xxxx_ ("?\u0017áéÑèÀÁÁøÜ©®\u009B·´\u0086\u008C", ">Ö\u0092Ï-"), 0) ;
					__x_x_xx___xx_xx_xx_x__x (box2, __x_xxxxx__x____xxxx__x, true) ;
				}
				
				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("", "Q}/Ñû\u009A"), false) ;
				
				// Four entries are added without keys, so each entry's value is its own localized
				// text.
				___x___xx_xxx_xxx_x_x_xx = _x_xxx__x__x_x__x_x_xxxx () ;
				___x___xx_xxx_xxx_x_x_xx.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("\\vGA[\\l\u0019\"28\0\u001E\u0016\u0014âíü¸ÓËÙßØ¬", "Íþ$'ÐÇ¹Y"), 0, false)) ;
				___x___xx_xxx_xxx_x_x_xx.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "ÆÎAxÖ%\u0008¿Uî¬\u0010"), 0, false)) ;
				___x___xx_xxx_xxx_x_x_xx.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("6\u0010áëáò²óØÔÞÚ´¨º¸\u0087\u009AÞº\u0097hiYzR", "Dµ§ÐN\"%¦HV"), 0, false)) ;
				___x___xx_xxx_xxx_x_x_xx.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "§Ñ\u0080¼k¥H8?´HÊEÉ.éÝóÃÒR©º¤,"), 0, false)) ;
				__xx__x___x____xxx_xx (vbox, ___x___xx_xxx_xxx_x_x_xx, ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("ÉÌÂÖ", ""), _x_x_xxx_xxx__xx__xxxx_ ("TrxDY_N\r)69(\u0010", "Q.£ì"), _x_xxx_x_____xx_x_xx_x, 20) ;
				
				// The first slider ranges from 0 to 10. No StepIncrement is set, so it keeps its
				// type's default step.
				var slider = new _xxxxxxx___xxxx_x_x__x__ () ;
				slider.MinimumValue = 0 ;
				slider.MaximumValue = 10 ;
				slider.MarginTop = 8 ;
				_xxxx___xx_x___x_xxxxx = slider ;
				// The slider row helper receives no extra widget here. The next two sliders pass a
				// width-140 widget as a further argument.
				___xx___xxx_x__xx_x__x__ (vbox, _xxxx___xx_x___x_xxxxx, ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("ïª¨¬", ""), _x_x_xxx_xxx__xx__xxxx_ ("ÈþþóÄØÚÕ¯\u009B¿³¸\u0080", "(s«BÀ\u0019ú")) ;
				
				var slider2 = new _xxxxxxx___xxxx_x_x__x__ () ;
				slider2.MinimumValue = 0 ;
				// 0 to 20000 in steps of 500 gives 41 step positions: 0, 500, 1000 and so on up to
				// 20000.
				slider2.MaximumValue = 20000 ;
				slider2.StepIncrement = 500 ;
				slider2.MarginTop = 8 ;
				_xxx___xxx__xx_xx_____x_ = slider2 ;
				// The handler runs on every change of the slider's value.
				_xxx___xxx__xx_xx_____x_.ValueChanged += (sender, e) => _xx_xx_x__x____x__xxx__x () ;
				// The width-140 widget is assigned to its field before the direct call below, so
				// that call already finds the field set.
				_x_xxx___xxxx__xxxx___x = new __xx___xxx__x___x__xx__x () {WidthRequest = 140} ;
				// Called once directly, so its effect is in place before the user moves the
				// slider. After this, only the ValueChanged subscription above triggers it.
				_xx_xx_x__x____x__xxx__x () ;
				___xx___xxx_x__xx_x__x__ (vbox, _xxx___xxx__xx_xx_____x_, ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("ÂõÅß", "÷ø\u001C\u0085WSíz+=U"), _x_x_xxx_xxx__xx__xxxx_ ("", "¬áò)b÷\u000E±ªQ¥Ä"), _x_xxx___xxxx__xxxx___x) ;
				
				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("@bsuO@\0eN&,4*:\u0008\u000E\u0011\u0008¬ÝøøëÂÄÇÉ", ";\u0098JåÐ"), false) ;
				
				var slider3 = new _xxxxxxx___xxxx_x_x__x__ () ;
				slider3.MinimumValue = 0 ;
				// 0 to 100 in steps of 1 gives 101 positions.
				slider3.MaximumValue = 100 ;
				slider3.StepIncrement = 1 ;
				slider3.MarginTop = 8 ;
				_xx_x___xxxxx_xx_xx_x__x = slider3 ;
				// Unlike the previous slider, this handler is not also called directly during
				// construction. The companion widget's starting text is set explicitly on the next
				// line instead.
				_xx_x___xxxxx_xx_xx_x__x.ValueChanged += (sender, e) => _xx______x_xxxx__xxxxx () ;
				_xx_xx_xxx____x________ = new __xx___xxx__x___x__xx__x () {WidthRequest = 140} ;
				// The starting text joins four parts: a localized string, a helper string, a
				// formatted value of a setting, and another helper string. The interpolation only
				// turns the formatting result into a string.
				_xx_xx_xxx____x________.Text = string.Concat (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("¨\u009A\u009Bnfw9NWIU_3-!58\u0017E&\u0011ïòéýèàÅÝÍÒ¨\u009A½¿\u0096\u0081", ""), 0, false), _x_x_xxx_xxx__xx__xxxx_ ("\u001D\u000E", "¯ó7L@Ö\u0095"), $"{_x_x__x__xx__xxxx__x__xx (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx_x__x_x_x__xxxx______)}", _x_x_xxx_xxx__xx__xxxx_ ("\u0085", "gË\u0015X6\u001DÑ3")) ;
				___xx___xxx_x__xx_x__x__ (vbox, _xx_x___xxxxx_xx_xx_x__x, ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("", "Ô!`tÑ\u0095n)Äè"), _x_x_xxx_xxx__xx__xxxx_ ("\u000500\u0013\n\u001C\u000FÁæüâóËûÚÞµ\u00A0", "ÝÒ\u0080 °é·&hÉÌ¿þG\u009B"), _xx_xx_xxx____x________) ;
				
				var slider4 = new _xxxxxxx___xxxx_x_x__x__ () ;
				slider4.MinimumValue = 0 ;
				slider4.MaximumValue = 10 ;
				slider4.MarginTop = 8 ;
				_xx_x_xx__x__x_xxxx__x_ = slider4 ;
				// The slider helper returns the row it built, and here that return value gets a
				// bottom margin of 6. The other slider calls ignore the return value.
				___xx___xxx_x__xx_x__x__ (vbox, _xx_x_xx__x__x_xxxx__x_, ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("", "\u000B\u0091ØÚ\u0006§"), _x_x_xxx_xxx__xx__xxxx_ ("lW)833\u0016:\0\u0016\u001Dìâô", "ý3Þ(KFÃ")) .MarginBottom = 6 ;
				
				___xx_____xx___x_xxx__xx = _x_xxx__x__x_x__x_x_xxxx () ;
				// The numeric GetText argument runs 1, 2, 3 across these three entries, while most
				// other calls pass 0.
				___xx_____xx___x_xxx__xx.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("ëßÜ¨¤µ÷°\u0095\u008B\u0093\u0099vn|zET\0a]$\u001A#=,\u0003\u0003\0\u001Aöàÿù", "\u0010Ýé×\n÷\u0082ì"), 1, false)) ;
				___xx_____xx___x_xxx__xx.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "tÈ\u00AD®q\u0085"), 2, false)) ;
				___xx_____xx___x_xxx__xx.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ©dkChD[JXI%?;6\u000E", ""), 3, false)) ;
				__xx__x___x____xxx_xx (vbox, ___xx_____xx___x_xxx__xx, ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("óÆÚÉ¤¢¥«", ""), _x_x_xxx_xxx__xx__xxxx_ ("", "_1ÌHK\u0087\u0098ìÏ "), _x_xxx_x_____xx_x_xx_x, 20) ;
				
				____x_xxxxxx_x_xxxx__x_ = _x_xxx__x__x_x__x_x_xxxx () ;
				____x_xxxxxx_x_xxxx__x_.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("rT%'=>N7\u001C\u0010\u001AæøôöüÃÞ\u009Aï£®\u0099´±\u008B¼\u0081\u009Fql~c\u007FQE\\T", ""), 1, false)) ;
				____x_xxxxxx_x_xxxx__x_.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("\u0003'40\u000C\r_(\rãëñéÇÇÓÒÍë\u0098²½¨\u008B\u0080\u0098\u00ADwi`\u007FO\\NBT+%", "ö\u0019ZÜèbR"), 2, false)) ;
				____x_xxxxxx_x_xxxx__x_.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("½hicyz\n{@\\&\"<02\0\u000F\u0002V+çêÝøÍÇàÅÛ¶©½®\u0080\u009C\u0086\u0099\u0093", "ô\u001F£B ç"), 3, false)) ;
				__xx__x___x____xxx_xx (vbox, ____x_xxxxxx_x_xxxx__x_, ___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("ÃöÊÙÔÒµ»", "É}_ð\u008DKÛ¯y\u0087x×"), _x_x_xxx_xxx__xx__xxxx_ ("¨el[zOI~GY0/?,>\u0012\u0004\u001B\u0015", ""), _x_xxx_x_____xx_x_xx_x, 20) ;
				
				{
					// Second two-column layout. It has a top margin of 5, and each column is 280
					// wide with expand set to true, so 560 of the 570 units are requested.
					var hbox = new Xwt.HBox () ;
					hbox.Spacing = 0 ;
					hbox.MarginTop = 5 ;
					vbox.PackStart (hbox) ;
					var box = new Xwt.VBox () ;
					box.Spacing = 0 ;
					box.WidthRequest = 280 ;
					var box2 = new Xwt.VBox () ;
					box2.Spacing = 0 ;
					box2.WidthRequest = 280 ;
					hbox.PackStart (box, true) ;
					hbox.PackStart (box2, true) ;
				
					// Every widget in this layout comes from the same factory with the general
					// enum value and 0. The first four go to the left column and the last four to
					// the right.
					__x_x___xxx__xxx_x_x___x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("ÊÍÃÆÝ©¼¼", "Ý\u0004Íîò"), _x_x_xxx_xxx__xx__xxxx_ ("", "~¾m'\u001Cü"), 0) ;
					__x_x_xx___xx_xx_xx_x__x (box, __x_x___xxx__xxx_x_x___x, true) ;

					__xx_xx____x___xxxx__x_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("", "qú\u0002ðëÀ"), _x_x_xxx_xxx__xx__xxxx_ ("", "ÌH\u000B+"), 0) ;
					__x_x_xx___xx_xx_xx_x__x (box, __xx_xx____x___xxxx__x_x, true) ;

					__xx__x_xxx_x__xx_xxxx_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("*íãæýÉÜÜ", "¨<ØÀÎ~lAey"), _x_x_xxx_xxx__xx__xxxx_ (">òùõøÊÄÕÙÊ\u0086£¦´\u0095¡\u0081\u0092\u0094fmguS[", "\u008Ae®à\u0010K]"), 0) ;
					__x_x_xx___xx_xx_xx_x__x (box, __xx__x_xxx_x__xx_xxxx_x, true) ;

					__x_x___x_xxxx_xx_xx_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("", "zx\u000CØúÔ"), _x_x_xxx_xxx__xx__xxxx_ ("DvJ[`S#$&8:\u0017\"\u001C", ""), 0) ;
					__x_x_xx___xx_xx_xx_x__x (box, __x_x___x_xxxx_xx_xx_, true) ;

					_x_x_____xxx__xx_x_xxxx_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("GrN]H^I7", ""), _x_x_xxx_xxx__xx__xxxx_ ("|^R3\u00073;\u0005\u000B(\u001A\u000EÂéåñéÃùÜÔ·®¸£", "ÞÇÝª©P£¡\u0016"), 0) ;
					__x_x_xx___xx_xx_xx_x__x (box2, _x_x_____xxx__xx_x_xxxx_, true) ;

					_xx__xx____x__x_xx___xxx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("?\u001A\u0016õàæáï", ""), _x_x_xxx_xxx__xx__xxxx_ ("", "\u0001\u000F\u0014\u0003\t\u0002¶"), 0) ;
					__x_x_xx___xx_xx_xx_x__x (box2, _xx__xx____x__x_xx___xxx, true) ;

					_xxx__x__x__xxxx_x___xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("m((;24\u0017\u0019", ""), _x_x_xxx_xxx__xx__xxxx_ ("ÇÿÙÜüÞÜ\u00A0¤¥ª", "³l(Kä¨|ÄåQiv"), 0) ;
					__x_x_xx___xx_xx_xx_x__x (box2, _xxx__x__x__xxxx_x___xx, true) ;

					_xxx_x___x_x_xx____x_x_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("Va\u007FbyMX@", ""), _x_x_xxx_xxx__xx__xxxx_ ("", "üM(×îôS\u000C~û#a"), 0) ;
					// As at the top of the section, the widget is always created; only the adding
					// helper's flag depends on SupportsAccessibleText.
					__x_x_xx___xx_xx_xx_x__x (box2, _xxx_x___x_x_xx____x_x_x, WelreLio.Common.PlatformInfo.SupportsAccessibleText) ;
				}
			
				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("", "Y7åmu\u007F"), false) ;
				
				// These rows go straight into the section's VBox, below the two-column block, so
				// they span the full width.
				_x_x__xxxx__xxxx_x___x_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("1íåùê", "\u0003ø\u000Bv4²Ò\u0088"), _x_x_xxx_xxx__xx__xxxx_ ("", "(äÉ\u00883ÄmXTû"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, _x_x__xxxx__xxxx_x___x_x, true) ;
				
				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("", "à\u0083ÔtÛ"), false) ;

				_x_xx_xx_____x_x_x___xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("~XUZ*$:>", "ÎfA³Ò\u0017iÍ"), _x_x_xxx_xxx__xx__xxxx_ ("ÎúêÅÒÁê¨¨¹\u0081´\u008C\u009F\u0096\u0090tH`PjFDE", "H«}\u001EIn\u00AD¥Lj"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, _x_xx_xx_____x_x_x___xx, true) ;
				
				__x___xx__xxxx__x___x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___xx_____x__xxx___xxx_, _x_x_xxx_xxx__xx__xxxx_ ("", "Öu_°~"), _x_x_xxx_xxx__xx__xxxx_ ("", "3=ö¥\u0093"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, __x___xx__xxxx__x___x, true) ;
			}

			{
				var vbox = new Xwt.VBox () ;
				vbox.Spacing = 0 ;
				vbox.Margin = 15 ;
				// The display section registers its VBox the same way. Its rows pass the enum
				// value that the final switch maps to section_Display.
				section_Display = _x_x_xxxx__xxx_x___x__x._xxxxx__x__xxx____xxxxx (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("i]Z.&7y\u000E\u0017\t\u0015\u001Fóíáõø×\u0085ðÜ¨¦¸¼³\u0091", ""), 0, false), vbox) ;

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("ßËÈÜØÙë\u009C¡¿\u0087\u008D\u009D\u0093\u0093fi`4u@@CZ,?!", ""), true) ;

				_xx_xx_xxx__xx_x___x_xx = _x_xxx__x__x_x__x_x_xxxx () ;
				// Both entry texts are stored in fields before being added, in this order, so the
				// field values and the two entries are the same strings.
				_x_xx__x_xx__x_xx_x_ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ (")\u001D\u001Aîæ÷¹Î×ÉÕß³\u00AD¡µ¸\u0097Å½\u0097BdfuveHFP6\"\u001A=3\u0016\r\u0019\u000C", "\u0011/y³¦Ð\u0019üÙ=\u0087ÚÊ"), 1, false) ;
				_xx______x_xxxx_x____x_ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("\t=:\u000E\u0006\u0017Y.÷éõÿÓÍÁÕØ·å\u009D·£\u008B\u0087\u0096\u0097EhfpVBz]S6-9,", "¦L\u0007S@"), 2, false) ;
				_xx_xx_xxx__xx_x___x_xx.Items.Add (_x_xx__x_xx__x_xx_x_) ;
				_xx_xx_xxx__xx_x___x_xx.Items.Add (_xx______x_xxxx_x____x_) ;
				__xx__x___x____xxx_xx (vbox, _xx_xx_xxx__xx_x___x_xx, ___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "qrÐÍ"), _x_x_xxx_xxx__xx__xxxx_ ("", "Hûùû"), _xxxx_x_xx____x_x___x_x_, 20) ;

				// Indented row with a 20-unit left margin. It holds a widget fixed at width 200
				// and, after it, a widget built from a localized string. The hbox is packed into
				// the section only after both children are inside it.
				var hbox = new Xwt.HBox () ;
				hbox.MarginLeft = 20 ;
				___x_x_xx_xx___xx___xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "\u000F\t«\u001C]"), _x_x_xxx_xxx__xx__xxxx_ ("", "æc6ì?\u000C\u009D\u008B"), 0) ;
				___x_x_xx_xx___xx___xx.WidthRequest = 200 ;
				hbox.PackStart (___x_x_xx_xx___xx___xx) ;
				_x_x_x_x_x__x____x_____ = new __x__x__x___x______xxxx_ (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("§\u0083\u0090\u0094o` EnFLTJZ(.1(L=\u001F\u0010\u0019ééÐõÌÅÎØÙ·", ""), 0, false)) ;
				hbox.PackStart (_x_x_x_x_x__x____x_____) ;
				vbox.PackStart (hbox) ;

				_x__xx_x__xx__x_x__x__x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("ÍÈÈÛÒÔ·¹", ""), _x_x_xxx_xxx__xx__xxxx_ ("", "I`àÌv¥2àl\u001E¢\u00A0"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, _x__xx_x__xx__x_x__x__x, true) ;

				__x_xx_xxx_xx_x_x_xx_x_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("Va\u007FbyMX@", "¨ì*B\u0082r´\u0087HÐz"), _x_x_xxx_xxx__xx__xxxx_ ("®\u0095\u0089lzrnDdNEI\u0007978\u0014\u0002\n!\u0014ìÿöðë", "xnj\u009E*\t)"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, __x_xx_xxx_xx_x_x_xx_x_x, true) ;

				___x_x_xx____xx_xxxxxx_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("D\u007FqPK[N2", ""), _x_x_xxx_xxx__xx__xxxx_ ("\0$%7\u000C\u0008\u000F\u0011;ñëçñëÇßÇ", "\r\u0004\"\u0011jí"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, ___x_x_xx____xx_xxxxxx_x, true) ;

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("\u000E893\t\nZ+ðìöòìÀÂÐß²æ\u008C¹³\u0090\u008E\u009C\u008D", "Lý\nõE3l"), false) ;

				// Three localized strings, with GetText numbers 1 to 3, are kept in fields and
				// added as the three entries, in field order.
				_x__x__x__x_x_xx_xxxxx = _x_xxx__x__x_x__x_x_xxxx () ;
				__xx__xxx_x_x__x_xx_xx_x = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001At,\r\"69$\u0002\u0017>óçÿÐôÈÎÁ", "\u0094¾4.#"), 1, false) ;
				_xxxx________x_x_x_x__ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("\r962\n\u000B]*óíéóïÁÅÑÜ³é\u0081»\u0098\u0091\u008B\u0096¹ncJgsSlXTZ5", "G_ú§\u0097ðCªÔ»\u0002òð\u0094\u001A³Ë"), 2, false) ;
				__x__xxx__x_x_x_xx_x__x = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ (">èéãùú\u008AûÀÜ¦¢¼°²\u0080\u008F\u0082ÖOiJg}Dk_\\{4\"$\u001D\u000B\u0005\u0015\u0004", ""), 3, false) ;
				_x__x__x__x_x_xx_xxxxx.Items.Add (__xx__xxx_x_x__x_xx_xx_x) ;
				_x__x__x__x_x_xx_xxxxx.Items.Add (_xxxx________x_x_x_x__) ;
				_x__x__x__x_x_xx_xxxxx.Items.Add (__x__xxx__x_x_x_xx_x__x) ;
				__xx__x___x____xxx_xx (vbox, _x__x__x__x_x_xx_xxxxx, ___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "uiÚ,#hæ:\u0097:"), _x_x_xxx_xxx__xx__xxxx_ ("", "ÙHð\u0008K\u0004(."), _xxxx_x_xx____x_x___x_x_, 20) ;

				_x____x___x___xx___xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("vS->46+", "ówoZ»\u0001Â"), _x_x_xxx_xxx__xx__xxxx_ ("FjEI[S~+%&<\u000E\u0013!\u001B4ìüôê", "ÎVööa¼1»"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, _x____x___x___xx___xx, true) ;

				__x_xx___x_xxx_x_x__x_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("MzrWO_L", "\n8ìÞWj\u009EÞnÈGõgnq"), _x_x_xxx_xxx__xx__xxxx_ ("", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, __x_xx___x_xxx_x_x__x_x, true) ;

				__x_xx_xxxx_x_xx___x____ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "ó`:;Nä¿\u0091Ó*º8\u000C"), _x_x_xxx_xxx__xx__xxxx_ ("^|tUhDC_&$>?\u000F\u001C8\u001E\u0018êÅýíÅÔçÆù®º¥¡", "r2Æ¡bí\u00A0Ô"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, __x_xx_xxxx_x_xx___x____, true) ;

				__xxxx__xxx_xx_xxx_xxxx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "å§¾|'&r"), _x_x_xxx_xxx__xx__xxxx_ ("uE[L\u0003=$6=\r\u0001\u0016\u0014õûÎåÑÍØÆ", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, __xxxx__xxx_xx_xxx_xxxx, true) ;

				_x__xx__x___xxxxxxx_xxx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "\u00114r¡%t\u0093"), _x_x_xxx_xxx__xx__xxxx_ ("FtL]pLK'.<6\u0007\u0007\u0004:\u0011áåõóÂÉÛßÒª\u008F³\u00AD\u0085¦\u0080\u0091¨mfwPNkGFH", ""), 0) ;
				// A left margin of 20 places this row under the row before it.
				_x__xx__x___xxxxxxx_xxx.MarginLeft = 20 ;
				__x_x_xx___xx_xx_xx_x__x (vbox, _x__xx__x___xxxxxxx_xxx, true) ;
			
				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ (":ìíÿõÆ\u0086ÿÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒGd|mEIZeN&<8=(\u0015", ""), false) ;

				// Two strings are kept in fields and added as the only two entries, so both
				// entries have their text as their value.
				_______x_x_xx___xx_____ = _x_xxx__x__x_x__x_x_xxxx () ;
				_xxxxxxxxx____x_xx_xx___ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "M7¾\u0088r\u0081"), 0, false) ;
				_x__x____xx___xxx_x_xx_x = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("LfwqKL\u001Ci2\"(0.\u0006\u0004\u0012\u001D\u000C¨ÂäþÌ", ""), 0, false) ;
				_______x_x_xx___xx_____.Items.Add (_xxxxxxxxx____x_xx_xx___) ;
				_______x_x_xx___xx_____.Items.Add (_x__x____xx___xxx_x_xx_x) ;
				__xx__x___x____xxx_xx (vbox, _______x_x_xx___xx_____, ___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ (";\u0010èùñõÖùÂÒÈ¬©¤©", "\u0086Ùa¶L\u009BË¦Zö¤Áäj"), _x_x_xxx_xxx__xx__xxxx_ ("q+\u000F?3\u0002\u0003.\u0002\tåèúôÅÉÚ", "þ-ú\u0017§Þv"), _xxxx_x_xx____x_x___x_x_, 20) ;

				_____x_x_xx__x___xx_xx_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("2\u0017\u0011òèúïòÛÕÁ×\u00A0»\u00A0", "Ã¦ÃCÔ;Xl\u0011Úxmø\u0008"), _x_x_xxx_xxx__xx__xxxx_ ("", "\u0088M\nD´¹ý*Ý"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, _____x_x_xx__x___xx_xx_x, true) ;

				____xxx__x__x_xx_xxx_xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "#\u001EåkÓ\u0085"), _x_x_xxx_xxx__xx__xxxx_ ("", ""), 0) ;
				// Indented by 20, like the earlier nested row in this section.
				____xxx__x__x_xx_xxx_xx.MarginLeft = 20 ;
				__x_x_xx___xx_xx_xx_x__x (vbox, ____xxx__x__x_xx_xxx_xx, true) ;

				_xx_xx__xx_x_x_____xx_xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "Aò-±¡\u0083z\u007Fü\u009CpO?Sh"), _x_x_xxx_xxx__xx__xxxx_ ("", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, _xx_xx__xx_x_x_____xx_xx, true) ;

				__x_x_____xxxxx____xxx_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("ú¯©º°²\u0097º\u0083\u009Dvnkbo", "Ì½}±>ÌEJ^\r\u0098Ä*\u00A0\u0098\u008BØ"), _x_x_xxx_xxx__xx__xxxx_ ("", "Í«>þ7ÊI®\u0089x"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, __x_x_____xxxxx____xxx_x, true) ;

				_x_xxxx_____x__xxxxx___x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("ÊÿùêÀÂÇê³\u00AD¹¿¸\u0093\u0098", "AðÕ\u0081\u0089î©y«?\u0098½)"), _x_x_xxx_xxx__xx__xxxx_ ("³\u0090giw~DLmDR387+", "ØH&¯ÚAe"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, _x_xxxx_____x__xxxxx___x, true) ;

				___x_x__x_x____x___xxxx_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "h5;¿O¤\u0088¼6Â"), _x_x_xxx_xxx__xx__xxxx_ ("gDRRZ!)7\u001B\u0015\u001C\u000E\u0015\u0015éîüíðÕËÃÕ¦½", "©Ë_M\u000B"), 0) ;
				// The widget is created everywhere, but the adding helper is given IsGtk instead
				// of true.
				__x_x_xx___xx_xx_xx_x__x (vbox, ___x_x__x_x____x___xxxx_, WelreLio.Common.PlatformInfo.IsGtk) ;

				_____xxx__xxx_x_x__x_xx_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "\u0093<=Ó"), _x_x_xxx_xxx__xx__xxxx_ ("{@\\6.+\"\u0013\r+\u0005\u000C\u001Eåå", "QY\u009Fà\u001A~F\u00ADá"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, _____xxx__xxx_x_x__x_xx_, true) ;

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("k_\\($5w0\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083ûÏª¬¢", "áÄ¬Û"), false) ;

				// Third two-column layout of 280 plus 280, packed with expand set to true. It fits
				// within the 570 available units.
				var hbox2 = new Xwt.HBox () ;
				hbox2.Spacing = 0 ;
				vbox.PackStart (hbox2) ;
				var box = new Xwt.VBox () ;
				box.Spacing = 0 ;
				box.WidthRequest = 280 ;
				var box2 = new Xwt.VBox () ;
				box2.Spacing = 0 ;
				box2.WidthRequest = 280 ;
				hbox2.PackStart (box, true) ;
				hbox2.PackStart (box2, true) ;

				_____x_x__x__xxxx_x__x__ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", "b¶=þ"), _x_x_xxx_xxx__xx__xxxx_ ("", "Q®R\u0098.\u001B"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _____x_x__x__xxxx_x__x__, true) ;

				_x_x_x__xx___x__xxxx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("¡\u0081\u0094ay", ">Ñ¬2ËU+ûi¨+ô"), _x_x_xxx_xxx__xx__xxxx_ ("ÜùçÏÀÝÁ§\u0099¼²¦¤\u0082\u0097¹mgdrpQc]~.=-:8'\u0007\u001B\u001Aë", "Gb\u0014Ó\u0098%xÆU"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _x_x_x__xx___x__xxxx, true) ;

				// The whole row, including the link, is built only when SupportsAccessibleText is
				// true. Otherwise neither the widget field nor the link field is assigned by this
				// method.
				if (WelreLio.Common.PlatformInfo.SupportsAccessibleText) {
					var hbox3 = new Xwt.HBox () ;
					___x_x_x_xxxxx_x__x_x_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("¼\u008Ejlb", ""), _x_x_xxx_xxx__xx__xxxx_ ("", ".0\u008Cw\u0001¶ÇQ5m"), 0) ;
					hbox3.PackStart (___x_x_x_xxxxx_x__x_x_x) ;
					
					_xxxx__xx_____x_xx__x = new Xwt.LinkLabel () ;
					_xxxx__xx_____x_xx__x.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("cGTP,-\u007F\u0008-\u0003\u000B\u0011\tççóòí\u008BøÜÏ¢\u00A0ª¥\u009C\u0097¦\u009D\u008CrmJ`xJ_A", "\u009D&»§¦ígÓ\u0005"), 1, false) ;
					// The link is centered vertically beside the widget and separated from it by a
					// left margin of 5.
					_xxxx__xx_____x_xx__x.VerticalPlacement = Xwt.WidgetPlacement.Center ;
					_xxxx__xx_____x_xx__x.MarginLeft = 5 ;
					_xxxx__xx_____x_xx__x.Visible = true ;
					// Clicking the link passes a fixed helper string and true to a static method.
					// The link's own Uri is not set in this method.
					_xxxx__xx_____x_xx__x.NavigateToUrl += (sender, e) => ___xxxxx_xxxxxx_x_xxx___.__x_xxxx_x__x_xx__x_x_x (_x_x_xxx_xxx__xx__xxxx_ ("", "\u0019m],:`û\u0019÷à"), true) ;
					hbox3.PackStart (_xxxx__xx_____x_xx__x) ;
					// The whole horizontal box is handed to the adding helper as one widget, with
					// true.
					__x_x_xx___xx_xx_xx_x__x (box2, hbox3, true) ;
				}

				__xxxx___x____xxxx_xxx__ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x, _x_x_xxx_xxx__xx__xxxx_ ("", " \u008A3ûàG"), _x_x_xxx_xxx__xx__xxxx_ ("j((9\u0014?\0\u0005\u0004\u0016\u000BõÂúÙÐÈÙÙÍ\u0089¥\u00A0®", "Ì&Íx:l{\u009B"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, __xxxx___x____xxxx_xxx__, true) ;
			}

			{
				var vbox = new Xwt.VBox () ;
				vbox.Spacing = 0 ;
				vbox.Margin = 15 ;
				// In the text section the two columns are packed without the expand flag, so each
				// stays at its requested width of 280. The other layouts share spare width.
				section_Text = _x_x_xxxx__xxx_x___x__x._xxxxx__x__xxx____xxxxx (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "ÈÍKIxã¦E\u000F"), 0, false), vbox) ;

				var hbox = new Xwt.HBox () ;
				hbox.Spacing = 0 ;
				vbox.PackStart (hbox) ;
				var box = new Xwt.VBox () ;
				box.Spacing = 0 ;
				box.WidthRequest = 280 ;
				var box2 = new Xwt.VBox () ;
				box2.Spacing = 0 ;
				box2.WidthRequest = 280 ;
				hbox.PackStart (box) ;
				hbox.PackStart (box2) ;

				_x_x_x_xx__xxxxx_x__x__ (box, _x_x_xxx_xxx__xx__xxxx_ ("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001A|''5%?\t", "üÓ<¨\u0091¤\u0014Ww"), true) ;

				_xx_x__x__xx_xxxxxx__xx = _x_xxx__x__x_x__x_x_xxxx () ;
				// Entries are added with keys, so the selected value is the key and not the text.
				// Only the underlying values 0 and 3 of the Ixlerio enum are offered.
				_xx_x__x__xx_xxxxxx__xx.Items.Add ((Ixlerio._______x_x_xx_xxx_x__x__)0, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ (")\u001D\u001Aîæ÷¹Î×ÉÕß³\u00AD¡µ¸\u0097Å¡\u0090lxcs", "¼¶\u00A0Y0\u001CáÔÂ"), 0, false)) ;
				_xx_x__x__xx_xxxxxx__xx.Items.Add ((Ixlerio._______x_x_xx_xxx_x__x__)3, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("¶\u0090`d`q3tYW_%5+;?\u0006\u0019_5\nêùýØÍÅÅÚÐ", ""), 0, false)) ;
				__xx__x___x____xxx_xx (box, _xx_x__x__xx_xxxxxx__xx, ___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("%\u000C\u001E\u0012\u000Cäà", "¡ëãðv\u0088DVbTb2\u0007"), _x_x_xxx_xxx__xx__xxxx_ ("+\u000F\u000C\u0013öþ", "b¬Þyi\u000E3"), ___xx__x___xxxxx___, 20) ;

				__x__xxx_x_xx____x___x_ = _x_xxx__x__x_x__x_x_xxxx () ;
				// Five text entries, 1.2, 1.4, 1.6, 1.8 and 2, each turned into text by ToString
				// with a format string from the helper. The first four are doubles, the last is an
				// int literal, and no keys are given, so each entry's value is its formatted text.
				__x__xxx_x_xx____x___x_.Items.Add (1.2.ToString (_x_x_xxx_xxx__xx__xxxx_ ("", ""))) ;
				__x__xxx_x_xx____x___x_.Items.Add (1.4.ToString (_x_x_xxx_xxx__xx__xxxx_ ("êÏØ", "\u009EG~vÞ:â%"))) ;
				__x__xxx_x_xx____x___x_.Items.Add (1.6.ToString (_x_x_xxx_xxx__xx__xxxx_ ("ÁÖ0", ""))) ;
				__x__xxx_x_xx____x___x_.Items.Add (1.8.ToString (_x_x_xxx_xxx__xx__xxxx_ ("Mª»", "\u0008º@z-¼á"))) ;
				__x__xxx_x_xx____x___x_.Items.Add (2.ToString (_x_x_xxx_xxx__xx__xxxx_ ("ÅÒ4", "¨\u000BÄ}\u0095"))) ;
				__xx__x___x____xxx_xx (box, __x__xxx_x_xx____x___x_, ___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "88Côçõ\0\u0004\u0014\u000b\u0014\u000bÔ¹ £¤    \u0080;ÁT"), _x_x_xxx_xxx__xx__xxxx_ ("ZtJNaI!$';;", ""), ___xx__x___xxxxx___, 20) ;

				__xxx______xx_xx__xxx = _x_xxx__x__x_x__x_x_xxxx () ;
				// Keyed by enum values. Three are named members and the third is the member with
				// underlying value 2, reached by a cast, so the selection gives back the enum
				// value whatever the entry text is.
				__xxx______xx_xx__xxx.Items.Add (WelreLio.__xxx_x__xxx_x____x_x___.__xx_xx__xxxx_x__xxxx__.Text_only, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("\u008E¸¹³\u0089\u008AÚ«qow}mCCW^1g\u0018>:\0", ""), 0, false)) ;
				__xxx______xx_xx__xxx.Items.Add (WelreLio.__xxx_x__xxx_x____x_x___.__xx_xx__xxxx_x__xxxx__.Draw, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("ó×¤\u00A0¼½Ï¸\u009D\u0093\u009B`~vtBM\\\u0018|&$$<", ""), 0, false)) ;
				__xxx______xx_xx__xxx.Items.Add ((WelreLio.__xxx_x__xxx_x____x_x___.__xx_xx__xxxx_x__xxxx__)2, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("Hz{MGH\u0018m6.4<\u0012\u0002\0\u0016\u0019ð¤ÓýóÉÚ", "Á¿é\u00A0\u0089Â7:)"), 0, false)) ;
				__xxx______xx_xx__xxx.Items.Add (WelreLio.__xxx_x__xxx_x____x_x___.__xx_xx__xxxx_x__xxxx__.Thumbnails_only, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("\0\"35\u000F\0@%\u000EæìôêúÈÎÑÈì\u0080¾»·\u008B\u0089", "¼\u001AA,ÝÏè\u0090TËý"), 0, false)) ;
				__xx__x___x____xxx_xx (box, __xxx______xx_xx__xxx, ___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("îÕÙÛ·\u00AD¿", "ß\u0082óSG"), _x_x_xxx_xxx__xx__xxxx_ ("Z}sVMYLv%\":", "4\u009EËoã\t\u009C("), ___xx__x___xxxxx___, 20) ;

				_xx_x_xx___xx_x___x_x_xx = _x_xxx__x__x_x__x_x_xxxx () ;
				// Keys are floats 1, 1.3 and 1.6, so a selection yields one of these numbers
				// instead of the label.
				_xx_x_xx___xx_x___x_x_xx.Items.Add (1f, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "!\u0083²g\u009A"), 0, false)) ;
				_xx_x_xx___xx_x___x_x_xx.Items.Add (1.3f, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "³5&Âééq\u0019\u007FØ\u0096\"WR"), 0, false)) ;
				_xx_x_xx___xx_x___x_x_xx.Items.Add (1.6f, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("äÎÏÙÓ¤ä\u0081ªº\u0080\u0088\u0086\u009Emitk1jLF\\'", "`8¬[_<~ì\u008DÙ"), 0, false)) ;
				__xx__x___x____xxx_xx (box, _xx_x_xx___xx_x___x_x_xx, ___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("ÐûËÉÁÛ\u00AD", "\u009E+Yt¿"), _x_x_xxx_xxx__xx__xxxx_ ("", "áÜ\u0011NEF"), ___xx__x___xxxxx___, 20) ;

				______x_x_x__xx__xx____ = _x_xxx__x__x_x__x_x_xxxx () ;
				// The first key comes from a field whose value this method does not set; the other
				// keys are the integers 100 and 120. The GetText numbers run 1 to 3.
				______x_x_x__xx__xx____.Items.Add (__x_xx_xx_xx_xx_xxx_____, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "áþ\u0019\u000E-"), 1, false)) ;
				______x_x_x__xx__xx____.Items.Add (100, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("rT%'=>N7\u001C\u0010\u001AæøôöüÃÞ\u009Aú¶½±´¶\u0088\u0089\u009D\u008EqO\u007FyjvEI_", "E\u0095\u0004WêÅ"), 2, false)) ;
				______x_x_x__xx__xx____.Items.Add (120, WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("\u0080¢³µ\u008F\u0080À¥\u008EamwkEIMPOm\u000B%,>\u0005\u0005\u0019\u001EìýãÑñËØàÓ»\u00AD", ""), 3, false)) ;
				__xx__x___x____xxx_xx (box, ______x_x_x__xx__xx____, ___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("æÍÁÓÏ¥§", "\u0090*$Â¦¸y"), _x_x_xxx_xxx__xx__xxxx_ ("[U\\NUU).<-\u0013!\u0001\u001B\u0008Ðãëý", "òï\u001F\u0018,@0@L\u0085oú½8Va"), ___xx__x___xxxxx___, 20) ;

				// Indented by 20: a widget from the factory followed by a link. The link's hbox
				// goes into the left column, not into the section VBox.
				var hbox2 = new Xwt.HBox () ;
				hbox2.MarginLeft = 20 ;
				_xx__xxxxxx_x_x____xxx_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "[,þûÇ\u009D£\u008B±"), _x_x_xxx_xxx__xx__xxxx_ ("ViP^^U{'91\u001D\r\u001B\u001D\u0016\nËãçÿÒ", ""), 0) ;
				hbox2.PackStart (_xx__xxxxxx_x_x____xxx_) ;
				box.PackStart (hbox2) ;

				var link = new Xwt.LinkLabel () ;
				// The link is kept in a field as well as in the local. The handler is attached
				// through the field, which holds the same object at this point.
				_____xxxxxxxxx_xx__x___x = link ;
				link.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã·\u008Ep~~u[GYQ}-;=6*+\u0003\u0007\u001Fò", "îv\u0096sKPÃé$"), 1, false) ;
				link.VerticalPlacement = Xwt.WidgetPlacement.Center ;
				link.MarginLeft = 5 ;
				link.MarginTop = 2 ;
				_____xxxxxxxxx_xx__x___x.NavigateToUrl += (sender, e) => ___xxxxx_xxxxxx_x_xxx___.__x_xxxx_x__x_xx__x_x_x (_x_x_xxx_xxx__xx__xxxx_ ("¶\u0091\u0098\u0083À-&g`i\u000BX[_#:.?3J\u0008\u001D\u0014¯ãáöï\u008CÎÐÌÚë¹½¶\u0087Ä\u0096\u0098\u008Ckl`6KGVX", "\u007FÕV3"), true) ;
				hbox2.PackStart (link) ;
				
				// Widget 150 wide with margins of 40 left and right and 2 top and bottom.
				__x__xxx____x_x________x = new __x__x_x___x_xx_xxxx___x () ;
				__x__xxx____x_x________x.WidthRequest = 150 ;
				__x__xxx____x_x________x.MarginLeft = 40 ;
				__x__xxx____x_x________x.MarginRight = 40 ;
				__x__xxx____x_x________x.MarginTop = 2 ;
				__x__xxx____x_x________x.MarginBottom = 2 ;
				// On Gtk the top and bottom margins of 2 just set are replaced by 5 and 7. On
				// other platforms they stay at 2.
				if (WelreLio.Common.PlatformInfo.IsGtk) {
					__x__xxx____x_x________x.MarginTop = 5 ;
					__x__xxx____x_x________x.MarginBottom = 7 ;
				}
				box.PackStart (__x__xxx____x_x________x) ;

				// Its left margin of 40 matches the left margin of the widget above, so the two
				// line up.
				__x_x__x_xxxx__xx____xxx = new __xx___xxx__x___x__xx__x () {MarginLeft = 40} ;
				box.PackStart (__x_x__x_xxxx__xx____xxx) ;

				_x_x_x_xx__xxxxx_x__x__ (box, _x_x_xxx_xxx__xx__xxxx_ ("", "Ü\u000EýÞ\u0015\u00A0"), false) ;

				___xxx_xx_x___x_x_xxx___ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("NxtIJFP/)", "öhãË\u0093l3"), _x_x_xxx_xxx__xx__xxxx_ ("M}sLI[S~19!6\u0012", "0\u0089\u000EDvá\u000Bt¾UN@"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, ___xxx_xx_x___x_x_xxx___, true) ;

				_xxxx_xxx__x_x_xx__xxx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "$¶Ë¬"), _x_x_xxx_xxx__xx__xxxx_ ("", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _xxxx_xxx__x_x_xx__xxx, true) ;

				__x____xx_xx___x___xx_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("=íãüùëÏÂÚ", "^.i\u0086\u0083m"), _x_x_xxx_xxx__xx__xxxx_ ("ÕÍÌÚÍ¬®©½¨¯\u0083\u009F\u009DsH`]sUOC", "cM'Å\u009AÎË7"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, __x____xx_xx___x___xx_x, true) ;

				_x_x_x_xx__xxxxx_x__x__ (box, _x_x_xxx_xxx__xx__xxxx_ ("", ""), false) ;

				____x___x___xx_x_x____xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", ""), _x_x_xxx_xxx__xx__xxxx_ ("", "ðY¹º+îuÀ¶äÛ\u0087Ó²Z"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, ____x___x___xx_x_x____xx, true) ;

				_x_xx__x___x_x_xxx_x__x_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "Z!z\u00AD\"ìÚU\u0019\u009E"), _x_x_xxx_xxx__xx__xxxx_ ("Ïã÷÷×ÍÕûß§©¿", "à#j\u0018õ\u0091ü"), 0) ;
				// A left margin of 20 nests this row under the one before it.
				_x_xx__x___x_x_xxx_x__x_.MarginLeft = 20 ;
				__x_x_xx___xx_xx_xx_x__x (box, _x_xx__x___x_x_xxx_x__x_, true) ;

				____x_x___x_x________xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("\u00A0\u008A\u0097\u0099`~RtEn@YI!9", ""), _x_x_xxx_xxx__xx__xxxx_ ("ÞûÑØÊÒñ\u00AD¥¹ª", "Ã\u001BHl'ì\u000C\u0007"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, ____x_x___x_x________xx, true) ;

				_x_xx__x_x__x_____xxxx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("»\u009Fcmue_KHuU.<*$", ""), _x_x_xxx_xxx__xx__xxxx_ ("", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _x_xx__x_x__x_____xxxx, true) ;

				_x_xx_xx____x___x__x__ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("õ¡ª¶¼\u0092¦\u0080\u0091ºkdf|R", "\u00A0$-Ë\u008B£PÖ"), _x_x_xxx_xxx__xx__xxxx_ ("", "¡Ù\u000CU£ËÄ\u0002¾R"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _x_xx_xx____x___x__x__, true) ;

				__xxxx___x__xx_x__xx_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("±diksoeEV\u007F/(:0.", "\u008CFë;Fû\u0019¹\u008FÁ'»3É"), _x_x_xxx_xxx__xx__xxxx_ ("îÄÐÞ\u0092»¹¡¿\u0091\u0089±\u009Bab|~pN_rT%\u001D!:4\n\0\u0017\u001DÍâàáõÌÄÂ", ")$wáØª½\u001A\u001CT"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, __xxxx___x__xx_x__xx_, true) ;

				_x_x_x_xx__xxxxx_x__x__ (box, _x_x_xxx_xxx__xx__xxxx_ ("ÀâóõÏÀ\u0080åÎ¦¬´ªº\u0088\u008E\u0091\u0088-EalvICG", "ûî]<¿7J"), false) ;

				_xx_xx__x_xxxx__xxx_xx_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "\"´´6uþ{\u0088YÓ"), _x_x_xxx_xxx__xx__xxxx_ ("", "fû¡fH\u00A0"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _xx_xx__x_xxxx__xxx_xx_x, true) ;

				_xxx_x_xx_x_xxx__x__xx_x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "üç\u001BXû"), _x_x_xxx_xxx__xx__xxxx_ ("", "\u0006âYÐJêòË8[P\u009E¹"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _xxx_x_xx_x_xxx__x__xx_x, true) ;

				__x__xx__x__x_xx_xxx_x_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("êÜÇÓ®¦¼", "IÊ¼Ô\tb\u008D&"), _x_x_xxx_xxx__xx__xxxx_ (")\u001A\u0002\u0012ÖîüøÍÎÀÒðª¤º«", "ö'\u009Fª\u009CÉ="), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, __x__xx__x__x_xx_xxx_x_, true) ;

				_x_x__x_xx__x__x__xx___x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("0öùýôÌÚ", ""), _x_x_xxx_xxx__xx__xxxx_ ("", "uPà«ù"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _x_x__x_xx__x__x__xx___x, true) ;

				_xx_xxxx_x__x_xx_x___xx_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "v\u00955\u009Cyìh"), _x_x_xxx_xxx__xx__xxxx_ ("ÕúÿÌÀòÔ¥\u0098§¹³\u0081¥\u0087\u0094cm}DxGDUW)3':2", "&À=lxçLæ\u0091\u001Fz;½^N\u001Cú"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _xx_xxxx_x__x_xx_x___xx_, true) ;

				_x_x__x________x____xx__ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("H~auLDB", "I\u001Bâ¿8\t\u0012\u0016*"), _x_x_xxx_xxx__xx__xxxx_ ("", "w¾*H~"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box, _x_x__x________x____xx__, true) ;

				// The right column starts its own run of rows, so its first row helper call passes
				// true again.
				_x_x_x_xx__xxxxx_x__x__ (box2, _x_x_xxx_xxx__xx__xxxx_ ("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç´\u009E\u008Dvaub", "\u0008Ø*`B\u0090Û?¡â=\u008A=%Ö"), true) ;

				_x__xx___xx__x_____x_xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("¸mxbuA^", "Ò\u009B\u001Bs\u008F"), _x_x_xxx_xxx__xx__xxxx_ ("¦\u0094flb{wKI}U3%.:\u0011\r\u0005\u0019\n", "Ê¾Ó\u0096(ÄÜÅ>4"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, _x__xx___xx__x_____x_xx, true) ;

				__x____xxxxx__x___x_x__ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ (".\u0018\u000B\u000Fêìí", "Û\u0091+Ñ@j>"), _x_x_xxx_xxx__xx__xxxx_ ("ÒâàñùÑÿßÜÚ´¾·´\u0090\u008C±\u0084·rlxrAZ", "×çB~j×Ì\u0098"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, __x____xxxxx__x___x_x__, true) ;

				____xxxx_x__xxxx__x__x__ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", ""), _x_x_xxx_xxx__xx__xxxx_ ("@rN_bWO//=.\u000E", "\u008C\u0090Ú\u001Bõa"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, ____xxxx_x__xxxx__x__x__, true) ;

				__xx__x_xx___x__xxxx__x_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("#\u0007\u0006\u000Cïëè", "\u0012ÆÒ»²\u000BÑD"), _x_x_xxx_xxx__xx__xxxx_ ("\0&28)\n\0\u0012äèùûËËÏßñÑ§®\u00A0²\u0094\u008C", "SÔ®q"), 0) ;
				// Indented by 20 under the rows above it in the right column.
				__xx__x_xx___x__xxxx__x_.MarginLeft = 20 ;
				__x_x_xx___xx_xx_xx_x__x (box2, __xx__x_xx___x__xxxx__x_, true) ;

				_x_x_x_xx__xxxxx_x__x__ (box2, _x_x_xxx_xxx__xx__xxxx_ ("", "æuñ\u0086"), false) ;

				_______x_x__x__x__x_x__x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("\n\u0015\u0008\u00062ìýõåøÄÏÖ", "\u0084*íÂ"), _x_x_xxx_xxx__xx__xxxx_ ("", "Ê±Ö_Qý\u0002"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, _______x_x__x__x__x_x__x, true) ;

				__x_x_x_______xxxx____xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "¾mt¤\u000Fê»g>]\u0097v"), _x_x_xxx_xxx__xx__xxxx_ ("", "\u0080ô\u007FTço»ûi"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, __x_x_x_______xxxx____xx, true) ;

				___xxx_xx__x_____x_xxx_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("¤\u008BeuG{hFXWY\\#", "gÍÛàRzZ8"), _x_x_xxx_xxx__xx__xxxx_ ("àÜ³³¡§¹\u00A0\u009F\u0083\u008BouO{xpICWS*\u007F", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, ___xxx_xx__x_____x_xxx_, true) ;

				// A different helper builds a label-like row from an enum value, two helper
				// strings and the shared right-column field. The result is given 3-unit top and
				// bottom margins and added with the generic adding helper.
				var label = __x__xxxx__x_xxxx_xx_x_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("ÀïÆØøÖË£¿²º\u0081\u008C", "¾É\u0008\u0005B\"ÝO"), _x_x_xxx_xxx__xx__xxxx_ ("", ""), _xxxxxx__xxx_x_xx_x_x_x_) ;
				label.MarginBottom = 3 ;
				label.MarginTop = 3 ;
				__x_x_xx___xx_xx_xx_x__x (box2, label, true) ;

				// This control is added with the generic adding helper instead of the combo row
				// helper, with a left margin of 20. Its three entries use GetText numbers 1 to 3.
				__xx__xx__xxx_______x_x = _x_xxx__x__x_x__x_x_xxxx () ;
				__xx__xx__xxx_______x_x.MarginLeft = 20 ;
				__xx__xx__xxx_______x_x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "NX\u008F¨¶n\täà+\u0004"), 1, false)) ;
				__xx__xx__xxx_______x_x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("\u0006 1;1\u0002B#\u0008äîêäøÊÈ×Êî\u008A«»¨\u008A\u0085\u009F\u009DdSfziDBEv^+('", "XÛ-àOb¡\u0017\u009A"), 2, false)) ;
				__xx__xx__xxx_______x_x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", ""), 3, false)) ;
				__x_x_xx___xx_xx_xx_x__x (box2, __xx__xx__xxx_______x_x, true) ;

				var label2 = __x__xxxx__x_xxxx_xx_x_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("¼\u0083\u0092\u008COc`~POQT[", ""), _x_x_xxx_xxx__xx__xxxx_ ("", "=\u009E\u009Dp\r"), _xxxxxx__xxx_x_xx_x_x_x_) ;
				label2.MarginBottom = 3 ;
				label2.MarginTop = 3 ;
				__x_x_xx___xx_xx_xx_x__x (box2, label2, true) ;

				// Same layout as the earlier indented control in this column, with two entries
				// using GetText numbers 1 and 2.
				__xxx____xxx__x_xx_x__x = _x_xxx__x__x_x__x_x_xxxx () ;
				__xxx____xxx__x_xx_x__x.MarginLeft = 20 ;
				__xxx____xxx__x_xx_x__x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", ""), 1, false)) ;
				__xxx____xxx__x_xx_x__x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("ÛÏÌØÔ¥ç\u0080¥»\u0083\u0089\u0081\u009Fljud0f@ZY*!!1\u0011\r\u0005\u0019\nÉéÀúèÆÙ", ""), 2, false)) ;
				__x_x_xx___xx_xx_xx_x__x (box2, __xxx____xxx__x_xx_x__x, true) ;

				_x_x_x_xx__xxxxx_x__x__ (box2, _x_x_xxx_xxx__xx__xxxx_ ("ßËÈÜØÙë\u009C¡¿\u0087\u008D\u009D\u0093\u0093fi`4qZFXI-%5", ""), false) ;

				___x_____xxx_xx__xxxx_x_ = _x_xxx__x__x_x__x_x_xxxx () ;
				// One entry per element of the font collection, in that collection's order, using
				// the name taken by the Select projection. An empty collection leaves the control
				// with no entries.
				foreach (string name in Ixlerio._xx_xxxxxxxx__xxxx___xx._x___x__x__x_x_x__xx_xx_._xx_x___xxx__x_xx_x_x.Select (font => font._xxxx_x_xx___xxx__x_x_x_))
					___x_____xxx_xx__xxxx_x_.Items.Add (name) ;
				__xx__x___x____xxx_xx (box2, ___x_____xxx_xx__xxxx_x_, ___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("$\tëçäþðÂ", "»\u0086¢\u008F3ÔôDÝ "), _x_x_xxx_xxx__xx__xxxx_ ("l\"-4\u000B6\u001C\u0008", ""), _x_x__xxx__xxxxx_xxxxxx_, 20) ;

				// Two unkeyed entries, so each entry's value is its text.
				_x___x_____x_xx___x__xxx = _x_xxx__x__x_x__x_x_xxxx () ;
				_x___x_____x_xx___x__xxx.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "À\tBÉ?ÕW"), 0, false)) ;
				_x___x_____x_xx___x__xxx.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", ""), 0, false)) ;
				__xx__x___x____xxx_xx (box2, _x___x_____x_xx___x__xxx, ___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("^guM^XVX", ""), _x_x_xxx_xxx__xx__xxxx_ ("", "ç{\u001ANÔ¸Ü>"), _x_x__xxx__xxxxx_xxxxxx_, 20) ;

				__x_x__xx__x____xxx_xxxx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "ÛS|°ídOÅ;Ô"), _x_x_xxx_xxx__xx__xxxx_ ("0îäâàøÆþØÌÓ£", "^öø+´~\u008F³Ê\u0019"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, __x_x__xx__x____xxx_xxxx, true) ;

				__xxxx___xxx___x___x__ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("=\u0006\u0012ìýùùù", "\u0099Ú»=ºÍ·¥¤"), _x_x_xxx_xxx__xx__xxxx_ ("Xv|JXP^\u000E(222", "\"+ÐòÛ"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, __xxxx___xxx___x___x__, true) ;

				__x___xxx_x_xx_____xx__ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("~GU->868", ""), _x_x_xxx_xxx__xx__xxxx_ ("", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, __x___xxx_x_xx_____xx__, true) ;

				_x__xxx_xxx___xx_x_x___x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", ""), _x_x_xxx_xxx__xx__xxxx_ ("", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, _x__xxx_xxx___xx_x_x___x, true) ;

				_x__xxx__xxxx__x___x____ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "Ä¬¡FÒ×³\u0090Wr}\u007Fï/"), _x_x_xxx_xxx__xx__xxxx_ ("", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, _x__xxx__xxxx__x___x____, true) ;

				_xxx_______x__xxxxxx__x_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", "R(£EÀû\u0086@Ä"), _x_x_xxx_xxx__xx__xxxx_ ("", "Ìi\u0003ð8·°\u0006/"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, _xxx_______x__xxxxxx__x_, true) ;

				_x_x_x_xx__xxxxx_x__x__ (box2, _x_x_xxx_xxx__xx__xxxx_ ("Hz{MGH\u0018m6.4<\u0012\u0002\0\u0016\u0019ð¤ÒôöÖÏÛÚ°\u00AD", "\u009EU\u001CûÂu="), false) ;

				__x___xx_x_xx____xxxx___ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("", ""), _x_x_xxx_xxx__xx__xxxx_ ("", "RÚÅä~+"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, __x___xx_x_xx____xxxx___, true) ;

				_xxx____xxxx_x_x_xx_x_xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("Gg{iBHOGX", "¨¾.n©v,¥8"), _x_x_xxx_xxx__xx__xxxx_ ("\u0081¹¬\u0092\u0088£\u0092wb~mk`BFV#=$>0\u0002", "è\u00ADÇsj\u0004\"Þ\u0008»¼ªo5"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, _xxx____xxxx_x_x_xx_x_xx, true) ;

				_x_x_____xxx_xxxxxx__xxx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx, _x_x_xxx_xxx__xx__xxxx_ ("ÝÉÅÃØ®©½²", ""), _x_x_xxx_xxx__xx__xxxx_ ("", ""), 0) ;
				__x_x_xx___xx_xx_xx_x__x (box2, _x_x_____xxx_xxxxxx__xxx, true) ;
			}

			{
				var vbox = new Xwt.VBox () ;
				vbox.Spacing = 0 ;
				vbox.Margin = 15 ;
				// The notes section registers its VBox the same way. Its rows pass the enum value
				// that the final switch maps to notes_section.
				notes_section = _x_x_xxxx__xxx_x___x__x._xxxxx__x__xxx____xxxxx (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "\u0096\u009BÓ×ëk\"FØ\u00ADNÉ"), 0, false), vbox) ;

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("ÔþÿÉÃÔ\u0094\u0091ºª°¸\u0096\u008E\u009C\u009Ad{!Cm@JF\\3", "]\\!µÇF"), true) ;

				____x_x__xx_x__xxxxxx_x = _x_xxx__x__x_x__x_x_xxxx () ;
				____x_x__xx_x__xxxxxx_x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA7\u0011óêëê", "áÜÕ\\$¶?ÉWì!"), 0, false)) ;
				____x_x__xx_x__xxxxxx_x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "S\u001CäUI\u001Bª¥\r"), 0, false)) ;
				____x_x__xx_x__xxxxxx_x.Items.Add (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß¶eqkg", "\u001B¬äÆüx-"), 0, false)) ;
				__xx__x___x____xxx_xx (vbox, ____x_x__xx_x__xxxxxx_x, ___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x, _x_x_xxx_xxx__xx__xxxx_ ("", "Jû]-P©È"), _x_x_xxx_xxx__xx__xxxx_ ("", "\u008Dç,ªAì°ä\u000F"), _xxxxxx__xxx_x_xx_x_x_x_, 20) ;

				_xx_xxx_x___xx_x_xx_x__x = _x_xxx__x__x_x__x_x_xxxx () ;
				// items is read again from the same control before each Add, so every entry lands
				// in the same collection in the order written.
				Xwt.ItemCollection items = _xx_xxx_x___xx_x_xx_x__x.Items ;
				{
					// The first three entries are always present. Each is the ToString text of a
					// value of the same type, so the entry text is that text and not a localized
					// label.
					var _onlyshowday1 = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xx___x__x__xxxxx__xx.__x_x_xxx_x___x__x_xxx_x ;
					items.Add (_onlyshowday1.ToString ()) ;
					items = _xx_xxx_x___xx_x_xx_x__x.Items ;
					var _onlyshowday2 = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xx___x__x__xxxxx__xx.___xxxxxx__xxxxxx__x_ ;
					items.Add (_onlyshowday2.ToString ()) ;
					items = _xx_xxx_x___xx_x_xx_x__x.Items ;
					var _onlyshowday3 = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xx___x__x__xxxxx__xx.__x__x_x_____xx_x_xxx_x ;
					items.Add (_onlyshowday3.ToString ()) ;
					// A fourth entry is added only when the current setting is not the excluded
					// constant and the matching collection entry has its flag set.
					if (_xx__xx__x_x_xxx_xx_x_x_.___xxx_x_x_xx____xxxx_ != WelreLio.__xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_._xxx_xxx_xxxxx___xxxxx) {
						// Single requires exactly one entry whose key equals the setting and
						// throws InvalidOperationException for none or for several. The collection
						// must therefore hold each such setting exactly once for this window to
						// open.
						if (_xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___.Single ((WelreLio.__xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_ __xxx__x_x_x____x____x_) => __xxx__x_x_x____x____x_.__xx_x_x___x_xx_x___xx_ == _xx__xx__x_x_xxx_xx_x_x_.___xxx_x_x_xx____xxxx_).__x_xx_x_____xxx___x_x__) {
							items = _xx_xxx_x___xx_x_xx_x__x.Items ;
							var _onlyshowday4 = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xx___x__x__xxxxx__xx.__xx____x_____x_xxx_x__x__ ;
							items.Add (_onlyshowday4.ToString ()) ;
						}
					}
				}
				__xx__x___x____xxx_xx (vbox, _xx_xxx_x___xx_x_xx_x__x, ___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x, _x_x_xxx_xxx__xx__xxxx_ ("ðÜ×Ûµ\u00AD¼", ""), _x_x_xxx_xxx__xx__xxxx_ ("ÖúõùëÃîÜÚ¬§µ»", "6ß\u0002k_ÉX&ßö\u000B:"), _xxxxxx__xxx_x_xx_x_x_x_, 20) ;
				
				// The heading, the widget row and the note row are all built only on Gtk.
				// Elsewhere the widget field is not assigned by this method.
				if (WelreLio.Common.PlatformInfo.IsGtk) {
					_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("ÏûøÌÈÉ\u009Bì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$A}m@BFV#'32", ""), false) ;

					__x__x____xx_xxx___x_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x, _x_x_xxx_xxx__xx__xxxx_ ("5\t\u0001\u001Cîúâ÷óÇÎ", "Ü¯bvóc"), _x_x_xxx_xxx__xx__xxxx_ ("", "»ÀÈ\u009BÎ\u008F'¿c@"), 0) ;
					__x_x_xx___xx_xx_xx_x__x (vbox, __x__x____xx_xxx___x_, true) ;

					___x_x___x_x__xx___xxxxx (vbox, _x_x_xxx_xxx__xx__xxxx_ ("\u0004./93\u0004D!\n\u001AàèæþÌÊÕÄ\u0090\u0086£½©\u0084\u009A\u0099\u0093¸kia}XmWFQ%\"<<\u0004", "üÁY($WcR")) ;
				}

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("", "\u0093\neÑB\u0099"), false) ;
				
				__x____x_x__x_____xxx___ = _x_xxx__x__x_x__x_x_xxxx () ;
				foreach (string name in WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.__xx__x_x_xxxxx_x___x_x) {
					// For the entry equal to the special name, the label is the GetText result of
					// the helper string joined with that name. Every other name is shown as its
					// CultureInfo English name, so each must be a culture name the runtime
					// accepts; CultureInfo's constructor throws for names it does not know.
					__x____x_x__x_____xxx___.Items.Add (name == WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.___xx_xx__x__xxx_x____x ? WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "") + WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.___xx_xx__x__xxx_x____x, 0, false) : new System.Globalization.CultureInfo (name).EnglishName) ;
				}
				// The labels are display text only: entries are added without keys, so the culture
				// names themselves are not stored as values.
				__xx__x___x____xxx_xx (vbox, __x____x_x__x_____xxx___, ___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x, _x_x_xxx_xxx__xx__xxxx_ ("SINUW+31#7\n\u0002", "\u008Aû2f"), _x_x_xxx_xxx__xx__xxxx_ ("}U6,\"1?\u0006\t?\u001Bïïú÷úÁ", "\u0086\u000En1"), _xxxxxx__xxx_x_xx_x_x_x_, 20) ;

				__xx_x___xxxx___x_xxxx = _x_xxx__x__x_x__x_x_xxxx () ;
				foreach (string name in Ixlerio._x__x____x__x___xx_xx__x._xxxx___xxx___x____x_x) {
					// Same labeling rule as the list above, applied to a second collection of
					// names.
					__xx_x___xxxx___x_xxxx.Items.Add (name == WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.___xx_xx__x__xxx_x____x ? WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "'¢\u009CÆ\u009F") + WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.___xx_xx__x__xxx_x____x, 0, false) : new System.Globalization.CultureInfo (name).EnglishName) ;
				}
				__xx__x___x____xxx_xx (vbox, __xx_x___xxxx___x_xxxx, ___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x, _x_x_xxx_xxx__xx__xxxx_ ("", "Sh\u0084ù\u001E l"), _x_x_xxx_xxx__xx__xxxx_ ("?\u0003\u001FíäìþøÇÀþØ®\u00A0»´»\u0086", "Ï¡Æ4bGÌØ"), _xxxxxx__xxx_x_xx_x_x_x_, 20) ;
				// On Gtk the second list is still built and filled, but it is made insensitive and
				// a note row is added below it.
				if (WelreLio.Common.PlatformInfo.IsGtk) {
					__xx_x___xxxx___x_xxxx.Sensitive = false ;
					___x_x___x_x__xx___xxxxx (vbox, _x_x_xxx_xxx__xx__xxxx_ ("&\0\u0011\u001B\u0011â¢ÃèÄÎÊÄØª¨·ªÎª\u008F\u0096¯tn~uCOKVW\u00062!4>\u000F\u0003\u0011\u001F", "^7½\u000Fe+j8l")) ;
				}

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("ÈúûÍÇÈ\u0098í¶®´¼\u0092\u0082\u0080\u0096\u0099w%AmOUORY", "ut\u0090\u0012"), false) ;
				___x_x___x_x__xx___xxxxx (vbox, _x_x_xxx_xxx__xx__xxxx_ ("ª\u009C\u009Dhdu7pUKSY1/?;:\u0015C6\tãàþÑñÉÈÖÈ\u008D§¬·©\u008D\u0084\u009C", "")) ;

				// Indented by 20: a read-only widget 400 wide beside a widget built from a
				// localized string. The Gtk margin override of 5 and 7 applies here too.
				var hbox = new Xwt.HBox () ;
				hbox.MarginLeft = 20 ;
				_x_xxxxx_xxxx__xx_x____x = new __x__x_x___x_xx_xxxx___x () ;
				_x_xxxxx_xxxx__xx_x____x.WidthRequest = 400 ;
				if (WelreLio.Common.PlatformInfo.IsGtk) {
					_x_xxxxx_xxxx__xx_x____x.MarginTop = 5 ;
					_x_xxxxx_xxxx__xx_x____x.MarginBottom = 7 ;
				}
				// ReadOnly is set so the text can be shown but not typed into directly.
				_x_xxxxx_xxxx__xx_x____x.ReadOnly = true ;
				hbox.PackStart (_x_xxxxx_xxxx__xx_x____x) ;
				_xxx_x_x___xxx_x_x_x_ = new __x__x__x___x______xxxx_ (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("-\u0019\u0016\u0012êë½ÊÓÍÉÓÏ¡¥±¼\u0093É½\u0090\u0090ahf_OKJPN", ""), 0, false)) ;
				hbox.PackStart (_xxx_x_x___xxx_x_x_x_) ;
				vbox.PackStart (hbox) ;

				var hbox2 = new Xwt.HBox () ;
				hbox2.MarginLeft = 20 ;
				___x_xxxx_xxx__x__xx_xxx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x, _x_x_xxx_xxx__xx__xxxx_ ("ØæöÒÆÉÐ", "9©u3Ú-7"), _x_x_xxx_xxx__xx__xxxx_ ("Ufb|wKKwS3-,\"2\u0016\u0012", "/®¦}Ê\u0004"), 0) ;
				hbox2.PackStart (___x_xxxx_xxx__x__xx_xxx) ;
				vbox.PackStart (hbox2) ;
				// The bottom margin is 5 when SupportsAccessibleText is true and 0 otherwise. The
				// same rule is used for the later rows of this section and for the link row in the
				// types section.
				hbox2.MarginBottom = WelreLio.Common.PlatformInfo.SupportsAccessibleText ? 5 : 0 ;

				// Second read-only row of the same shape: width 400, the Gtk margin override, and
				// a companion widget built from a localized string.
				var hbox3 = new Xwt.HBox () ;
				hbox3.MarginLeft = 20 ;
				_x_x_x_x__xxxxxxxx_xx__ = new __x__x_x___x_xx_xxxx___x () ;
				_x_x_x_x__xxxxxxxx_xx__.WidthRequest = 400 ;
				if (WelreLio.Common.PlatformInfo.IsGtk) {
					_x_x_x_x__xxxxxxxx_xx__.MarginTop = 5 ;
					_x_x_x_x__xxxxxxxx_xx__.MarginBottom = 7 ;
				}
				_x_x_x_x__xxxxxxxx_xx__.ReadOnly = true ;
				hbox3.PackStart (_x_x_x_x__xxxxxxxx_xx__) ;
				_x_x__x__xxxxx_xxxx_xx = new __x__x__x___x______xxxx_ (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "\u0016L\u000BnC,"), 0, false)) ;
				hbox3.PackStart (_x_x__x__xxxxx_xxxx_xx) ;
				vbox.PackStart (hbox3) ;

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("\u0006 1;1\u0002B#\u0008äîêäøÊÈ×Êî\u0097¼º¤\u009A¹\u0094\u008Ctn`ro", " \u0006b¹"), false) ;

				var hbox4 = new Xwt.HBox () ;
				hbox4.MarginLeft = 20 ;
				__x__xx________x_x____x = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x, _x_x_xxx_xxx__xx__xxxx_ ("[`vX^}PH7#??,", "\u009Aj¼I\u001D"), _x_x_xxx_xxx__xx__xxxx_ ("", "\u008B'Ò57¶\u0091"), 0) ;
				hbox4.PackStart (__x__xx________x_x____x) ;
				vbox.PackStart (hbox4) ;
				hbox4.MarginBottom = WelreLio.Common.PlatformInfo.SupportsAccessibleText ? 5 : 0 ;

				// Nested one level deeper, with a left margin of 40. It holds, in order, a
				// localized label, a widget 300 wide, a second label and a widget 45 wide.
				var hbox5 = new Xwt.HBox () ;
				hbox5.MarginLeft = 40 ;
				____xxxxx_xxx____xxxx_xx = new __xx___xxx__x___x__xx__x (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "\u0081\u0096å9\u000CF¿~\u00A0<ó\u0099}"), 0, false)) ;
				hbox5.PackStart (____xxxxx_xxx____xxxx_xx) ;
				_x_xx_xx_xx_____xxx_ = new __x__x_x___x_xx_xxxx___x () {WidthRequest = 300} ;
				hbox5.PackStart (_x_xx_xx_xx_____xxx_) ;
				___xx_x_x__xxx_xx_xxx_x_ = new __xx___xxx__x___x__xx__x (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("ºolxtE\u0007`E[#)!?\u000F\u000B\n\u0005SÔùýáÙ÷ÁÇÈ", "i=Ã\u0094¼A1"), 0, false)) ;
				hbox5.PackStart (___xx_x_x__xxx_xx_xxx_x_) ;
				____x__xx____x____xxx_x_ = new __x__x_x___x_xx_xxxx___x () {WidthRequest = 45} ;
				hbox5.PackStart (____x__xx____x____xxx_x_) ;
				vbox.PackStart (hbox5) ;

				var hbox6 = new Xwt.HBox () ;
				hbox6.MarginLeft = 20 ;
				____xxx_x__x_xx____xxxx_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x, _x_x_xxx_xxx__xx__xxxx_ ("¢\u008BnpvExP_[W'4", "-AT09\u0094d"), _x_x_xxx_xxx__xx__xxxx_ ("ÈíÉÕÍé§¸¥¾¬\u0080\u009F²\u008FvauyjLORN('!", "ðmWâì\nT\nÞÇ"), 0) ;
				hbox6.PackStart (____xxx_x__x_xx____xxxx_) ;
				vbox.PackStart (hbox6) ;
				hbox6.MarginBottom = WelreLio.Common.PlatformInfo.SupportsAccessibleText ? 5 : 0 ;

				// Same nesting of 40. The final widget is of a different type from the other
				// 180-wide widget in this row.
				var hbox7 = new Xwt.HBox () ;
				hbox7.MarginLeft = 40 ;
				__xx_x_xxxx_xxx__xxx__x_ = new __xx___xxx__x___x__xx__x (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "¦Õ5cðÐ(\"»W"), 0, false)) ;
				hbox7.PackStart (__xx_x_xxxx_xxx__xxx__x_) ;
				_x__x_xx__x_x_xx_______x = new __x__x_x___x_xx_xxxx___x () {WidthRequest = 180} ;
				hbox7.PackStart (_x__x_xx__x_x_xx_______x) ;
				___x_x_x___xxx_xxx____xx = new __xx___xxx__x___x__xx__x (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("ª\u009C\u009Dhdu7pUKSY1/?;:\u0015C$\tíñéÇÿÖßÄÕ³¬", "Û-\u0099L\u001B\u001A÷O"), 0, false)) ;
				hbox7.PackStart (___x_x_x___xxx_xxx____xx) ;
				__x___xx_x_x__xx_xxxx_xx = new _x____xxx_x_x___x_xxxx_x () {WidthRequest = 180} ;
				hbox7.PackStart (__x___xx_x_x__xx_xxxx_xx) ;
				vbox.PackStart (hbox7) ;
			}

			{
				// The shortcuts section uses a custom object constructed with this window as its
				// content instead of a VBox. The object is created before registration so it can
				// be passed to the container.
				__x___x___x_xx___x_xx__ = new _xxxxx_x__x_x___x_xx_xx_ (this) ;
				section_Shortcuts = _x_x_xxxx__xxx_x___x__x._xxxxx__x__xxx____xxxxx (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("", "í!\u0008²R9jß;"), 0, false), __x___x___x_xx___x_xx__) ;
				// The lambda reads the field when the event fires, not when it is subscribed, so
				// the call goes to whatever object the field then holds.
				section_Shortcuts._x_xx_xxxx_____x___xx_x_ += (sender, e) => __x___x___x_xx___x_xx__._xxx_xxxxx_xx_x____xx___ () ;
			}

			{
				var vbox = new Xwt.VBox () ;
				vbox.Spacing = 0 ;
				vbox.Margin = 15 ;
				// The types section registers its VBox the same way. Its rows pass the enum value
				// that the final switch maps to section_Types.
				section_Types = _x_x_xxxx__xxx_x___x__x._xxxxx__x__xxx____xxxxx (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("·\u0093ce\u007Fp0u^V\\$:*8>\u0001\u0018\\<ø÷ëçõÎÏßÌÞª", "á\u00A03>Ç[Ô@\""), 0, false), vbox) ;

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("", ""), true) ;
				___x_x___x_x__xx___xxxxx (vbox, _x_x_xxx_xxx__xx__xxxx_ ("\u0001%26\u000E\u000FA&\u000Fáí÷ëÅÉÍÐÏí\u008F©¨º\u0094\u0084\u0099\u009Em~ptZ^]XZ+'53", "\u000FH¸5V")) ;

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("", "\u0080*³îO?úd^"), false) ;

				_x____xx__x_x___x_xx__xx = _x_xxx__x__x_x__x_x_xxxx () ;
				// Each entry is an object built from an enum value and a helper string. The values
				// used are 1, 5 and 7, so the offered choices are not consecutive underlying
				// values.
				_x____xx__x_x___x_xx__xx.Items.Add (new _x___x___xxxx____xxxxxx_ ((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx__x_x_x_x__x__xxx_x)1, _x_x_xxx_xxx__xx__xxxx_ ("", "\u0003ÔJ<×N:\nÁ/"))) ;
				_x____xx__x_x___x_xx__xx.Items.Add (new _x___x___xxxx____xxxxxx_ ((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx__x_x_x_x__x__xxx_x)5, _x_x_xxx_xxx__xx__xxxx_ ("", "C}\u008EWX\u0019'þé7"))) ;
				_x____xx__x_x___x_xx__xx.Items.Add (new _x___x___xxxx____xxxxxx_ ((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx__x_x_x_x__x__xxx_x)7, _x_x_xxx_xxx__xx__xxxx_ ("÷çêèø¼", "Þ8é¯\u0084b¶>õ¼\u0086º"))) ;
				// This is the only combo row in the method whose returned row is kept in a field;
				// all other calls ignore it.
				_x__x_xx__x__xx__x_x__xx = __xx__x___x____xxx_xx (vbox, _x____xx__x_x___x_xx__xx, ___xxxxxx__xx_xx_xxx___x._xxx__xx__xx_x___xxx, _x_x_xxx_xxx__xx__xxxx_ ("<íØ÷íÔÎÀÒÏ", ""), _x_x_xxx_xxx__xx__xxxx_ ("°\u0091Mhjpp", "\u0085\tyé×\u000E4@×"), _x_x__xxx__xxxxx_xxxxxx_, 20) ;

				// Indented row holding a factory widget and a link. The link is centered
				// vertically with a 5-unit gap, and clicking it passes a fixed helper string and
				// true to the same static method as the other links.
				var hbox = new Xwt.HBox () ;
				hbox.MarginLeft = 20 ;
				____x__xx___x_xx____xx = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x, _x_x_xxx_xxx__xx__xxxx_ ("O|OF^EQQ!>", "q\u0002¯ê8/è"), _x_x_xxx_xxx__xx__xxxx_ ("", "a4\u0085&ªã_"), 0) ;
				hbox.PackStart (____x__xx___x_xx____xx) ;
				var link = new Xwt.LinkLabel () ;
				link.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("\u0093·\u0084\u0080\u009C\u009D,Ybrx@^VT\"-<x\u0008\u0017\u000E1\u000CóóáøÓÓÏßùÖ\u008D¨\u00AD", "*¥\u009Dj\u0080¤"), 1, false) ;
				link.VerticalPlacement = Xwt.WidgetPlacement.Center ;
				link.MarginLeft = 5 ;
				link.Visible = true ;
				link.NavigateToUrl += (sender, e) => ___xxxxx_xxxxxx_x_xxx___.__x_xxxx_x__x_xx__x_x_x (_x_x_xxx_xxx__xx__xxxx_ ("PK2=ntM\u001E\u0007\0PñäöøÓÉÆØ\u0093§¤¿ö\u0084\u0088\u008D\u0086Ók{wwAN\u0003TL*g:=&K\u0005\u0011\u0017ò", ""), true) ;
				hbox.PackStart (link) ;
				vbox.PackStart (hbox) ;
				hbox.MarginBottom = WelreLio.Common.PlatformInfo.SupportsAccessibleText ? 5 : 0 ;

				// Nested by 40 under the row above: a localized label and a widget 300 wide.
				var hbox2 = new Xwt.HBox () ;
				hbox2.MarginLeft = 40 ;
				__xx_x________xxxx_xxxxx = new __xx___xxx__x___x__xx__x (WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText (_x_x_xxx_xxx__xx__xxxx_ ("qU\"&>?q6\u001F\u0011\u001DçûõùýÀß\u009Dõ±\u00AD¡\u0097´¥\u009B\u009B²dq", "dÏ-Ó0"), 0, false)) ;
				hbox2.PackStart (__xx_x________xxxx_xxxxx) ;
				__xx_xxxxx__x_xxxxx__xx = new __x__x_x___x_xx_xxxx___x () {WidthRequest = 300} ;
				hbox2.PackStart (__xx_xxxxx__x_xxxxx__xx) ;
				vbox.PackStart (hbox2) ;

				_x_x_x_xx__xxxxx_x__x__ (vbox, _x_x_xxx_xxx__xx__xxxx_ ("·\u0093ce\u007Fp0u^V\\$:*8>\u0001\u0018\\-òèû÷ðÆÙÙ×Ð²¤º¼", ""), false) ;
				___x_x___x_x__xx___xxxxx (vbox, _x_x_xxx_xxx__xx__xxxx_ ("#\u0007\u0014\u0010ìí¿ÈíÃËÑÉ§§³²\u00ADË¸\u0081\u0095wk|rmMC\\N(&(\u0013%\u0014\u0007\u0013\u0010îâê", "")) ;

				// Each widget here is followed by a note row added by the same helper used for
				// notes earlier in the method.
				__x_xx__xx_x____xxx____ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xxx__xx__xx_x___xxx, _x_x_xxx_xxx__xx__xxxx_ ("", ""), _x_x_xxx_xxx__xx__xxxx_ ("ÑõÐËÓÔÚ\u008E¬¦¿\u0095\u0088\u0082\u0092¬ccp~P@^P", "~FÃ\re"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, __x_xx__xx_x____xxx____, true) ;
				___x_x___x_x__xx___xxxxx (vbox, _x_x_xxx_xxx__xx__xxxx_ ("\u007F+(<89K<\u0001\u001FçíýóóÇÎÁ\u0097\u0084®½´¾\u008F\u008F¹\u0099rcytnFxTV[#?=5\u0005,\u0008\u0007\u0012äåýÿÅ", "Á\u000C M\u0097 \u0013v]")) ;

				__x___x_x_x_xxx_x____x_ = _xx__x__xxxxx_x_xxx_ (___xxxxxx__xx_xx_xxx___x._xxx__xx__xx_x___xxx, _x_x_xxx_xxx__xx__xxxx_ ("ÕúàãÿÈÎÁÑ¯¨º¼²\u0084", "ãbÏkÊ\u0094ÃgQ\u0017"), _x_x_xxx_xxx__xx__xxxx_ ("J|oBH]]k)\t;\u0017\u000B\u001A\u0004", "ÀX\u001BÙ¹·va\u0013"), 0) ;
				__x_x_xx___xx_xx_xx_x__x (vbox, __x___x_x_x_xxx_x____x_, true) ;
				___x_x___x_x__xx___xxxxx (vbox, _x_x_xxx_xxx__xx__xxxx_ ("\u0006 1;1\u0002B#\u0008äîêäøÊÈ×Êî\u0083§¦½\u0081\u0086\u0094¬oCaYuP^t@O*,=5\u0007\r", "<5&ªh1ûì²")) ;
			}

			// The general section is assigned first as a fallback, before the switch may replace
			// it.
			_x_x_xxxx__xxx_x___x__x.__x__x_x____xx_x_x_xxxx_ = generalSection ;
			// Maps five enum values to their sections. Any other value, including the parameter's
			// default, keeps the general section chosen just above.
			switch (selectedTab)
			{
				case ___xxxxxx__xx_xx_xxx___x.______x__xx_x__x______x: _x_x_xxxx__xxx_x___x__x.__x__x_x____xx_x_x_xxxx_ = section_Display; break;
				case ___xxxxxx__xx_xx_xxx___x._xx_xxxxx__x_x___x_xxx: _x_x_xxxx__xxx_x___x__x.__x__x_x____xx_x_x_xxxx_ = section_Text; break;
				case ___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x: _x_x_xxxx__xxx_x___x__x.__x__x_x____xx_x_x_xxxx_ = notes_section; break;
				case ___xxxxxx__xx_xx_xxx___x._x_x____xxx__x__xxx_: _x_x_xxxx__xxx_x___x__x.__x__x_x____xx_x_x_xxxx_ = section_Shortcuts; break;
				case ___xxxxxx__xx_xx_xxx___x._xxx__xx__xx_x___xxx: _x_x_xxxx__xxx_x___x__x.__x__x_x____xx_x_x_xxxx_ = section_Types; break;
			}
			// Set only after every section exists and the selection has been made.
			_xxxxxxx__x_x__x_xx_xxx_ = true;
			// Only when this field is non-null, a redraw of the container is scheduled 50 ms
			// later. Returning false from the delegate makes TimeoutInvoke run it once and not
			// repeat it.
			if (_x_xxx_x______x_x_x_x___ != null)
				Xwt.Application.TimeoutInvoke (50, delegate
				{
					_x_x_xxxx__xxx_x___x__x.QueueDraw ();
					return false;
				});
		}
	}
}
