/*
 * Shows a to-do list panel on a canvas: a fixed-height header row holds two filter buttons, a
 * caption, a list-type combo box and a menu button, and below it sits a list widget created
 * together with its wrapper view and organizer. The constructor creates the presenter, builds the
 * layout, subscribes to a parent event and schedules a delayed step that reapplies view-model
 * parameters to the organizer before the presenter initializes. Several public methods forward to
 * the presenter or view model. The filter popups write the user's choices into presenter state and
 * then ask it to refresh, and export builds a report from presenter data while a progress record
 * is pushed to a service.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Desktop;
using Xwt.Drawing;
using WelreLioCore;
using WelreLioCore.MindMaps.Models;
using WelreLio.Client._xx__xxxxxxx______x_x;
using WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio.___xx_x_x_x_x__xx____x__;
using Ixlerio.__xxx__x_x___xxx___x__x_;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
using Xwt.__xx_x__x_;
using Xwt._x_xxx_x_x_x_xxxxxx_;
using ___xxx_x__xxxx_x___x__ = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___;
using _xxx___xx_xxx__xxxx_ = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._xxxx_xx_x__x_xxxxxxx_;
using Ixlerio.__xx_xx_xx___x_xxxxx_xxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	/// <summary>
	/// Owns the header widgets and the list widget and keeps their bounds in step with its own; the
	/// organizer is reached only through the wrapper view, so it exists only after BuildLayout has
	/// created the list widget.
	/// </summary>
	public class __x_xx_xx__x__x__xx__x__ : Canvas, IToDoListControl
	{
		/// <summary>
		/// Created in the constructor with this control and used by BuildLayout, so it must exist
		/// before the layout is built.
		/// </summary>
		private WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____.__xxxxx__x___x____x__x_ _presenter;
		/// <summary>
		/// Source of the organizer parameters and of the data shown in the filter popups.
		/// </summary>
		private _xx_x_x_x_x_x_x__xxxxx__ _viewModel = null;
		private HBox _headerBox;
		private Widget _listWidget;
		private ComboBox _listTypeCombo;
		/// <summary>
		/// Each button is given a click handler in BuildLayout; the two filter buttons have their
		/// state refreshed from presenter filters in the method after InitializeWrapperDelayed.
		/// </summary>
		private _____xx___x_____x_x__x_x _menuButton, _singleFilterButton, _multiFilterButton;
		/// <summary>
		/// At most one of these two popups is kept open, because both opening methods close any
		/// existing popup first.
		/// </summary>
		private _xxx__x_xxx_xxxx_xxx_x_x _multiFilterPopup;
		private _x_xx__x__x_x_xxxx___xx _singleFilterPopup;

		/// <summary>
		/// LayoutChildren gives the header exactly this height, and the list area starts this far
		/// below the top.
		/// </summary>
		private const int HeaderHeight = 30; // height of the panel where we display the title of the todolist...

		/// The wrapper view.
		private Ixlerio.__xxx__x_x___xxx___x__x_.IIxlerioWrapperView _wrapperView;

		/// <summary>
		/// Backing value for the cursor property; the organizer flags are recomputed from it and
		/// from settings each time the property is set.
		/// </summary>
		private bool _cursorVisible;

		public WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx _xx_x_xxx_x_xxx_x__x_xx { get; private set; }

		public WelreLio._x______xxxx_x_x__x_xx_.__xx_xxxxx___xxx__ _x_xx__x_xxx__x____xx___
		{
			get { return _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx; }
		}

		/// <summary>
		/// Gets the view of the to do list.
		/// </summary>
		/// <value>The view.</value>
		public Ixlerio.__xxx__x_x___xxx___x__x_.IIxlerioWrapperView __xxx_xx_x__x_xx__
		{
			get { return _wrapperView; }
		}

		/// Gets the organizer of the wrapper.
		private Ixlerio.__xxx__x_x___xxx___x__x_.IIxlerioOrganizer Organizer
		{
			get { return _wrapperView._x_x_xxxx_xxx_x_xxxxx_x_; }
		}

		public bool ____xxxx___xx____x__x
		{
			get { return _cursorVisible; }
			// The first organizer flag is forced true under the first setting; otherwise it
			// follows the stored value only when the second setting holds and is false when it
			// does not. The second flag is true only when the cursor is hidden and the third
			// setting holds.
			set
			{
				_cursorVisible = value;
				if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxx____x___xx__x_xx_)
				{
					// avoids to show the cursor
					Organizer.___xxx_x_____x_xx__x_xx = true;

				}
				else
				{
					Organizer.___xxx_x_____x_xx__x_xx = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_xx______x__x___x__x ? _cursorVisible : false;
				}
				Organizer.___xx__xx__x__xx_xx____ = !_cursorVisible && _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_xxx__x____x_xxxx_xxx_;

			}
		}

		/// <summary>
		/// Sets the index of the displayed todolist
		/// </summary>
		/// <param name="index">Index of the to do list.</param>
		public void _x__xxxx__x_____x__xx___(int index)
		{
			_listTypeCombo.SelectedIndex = index;
		}

		/// <summary>
		/// Shows the todolist menu.
		/// </summary>
		/// <param name="x">X position.</param>
		/// <param name="y">Y position.</param>
		/// <param name="item">Item to show the menu for.</param>
		public void ___xx_xxx___xx___xx__xxx(float x, float y, _x__x_xxx_x_x_x_xxxxxx item)
		{
			// The x and y arrive relative to the list widget, so its origin within this canvas is
			// added to place the menu in canvas coordinates.
			Rectangle rect = _listWidget.ParentBounds;

			x += (float)rect.X;
			y += (float)rect.Y;

			// The vertical position passed to the menu is y less a value read from the wrapper
			// view, not y itself.
			var height = y - _wrapperView.__x___xx__x__x___x_xx_;

			// The menu entries depend on the clicked item and on the organizer state, and are then
			// shown on the list widget's parent.
			var items = _xx_x__xx__xxx_x_xxx_x._xxxxx__xx____x____x__x_(item, Organizer);

			_xx_x__xx__xxx_x_xxx_x._x__xx_x__xxxxx_xx____x_(_listWidget.Parent, x, height, items);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="__x_xx_xx__x__x__xx__x__"/> class.
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="viewModel">View model.</param>
		public __x_xx_xx__x__x__xx__x__(
			WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx
			parent,
			_xx_x_x_x_x_x_x__xxxxx__ viewModel)
		{
			// Stored first, because the event subscription below and BuildLayout both read it.
			_xx_x_xxx_x_xxx_x__x_xx = parent;

			// model of the list displayed in this canvas
			_viewModel = viewModel;

			// creating the wrapper presenter and view.
			_presenter =
				new WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____.__xxxxx__x___x____x__x_(this);

			// Must follow the presenter creation, since the combo box index and several event
			// hookups read the presenter.
			BuildLayout();

			// The same handler is removed in Dispose, so subscription and removal stay paired.
			_xx_x_xxx_x_xxx_x__x_xx.___x_x_x_x__xxxxx_xx___x._xx__xx__xxxx_x__x__xx__ +=
				___xx_x___x_x_x_______;

			// waiting some amout of time before initializing the wrapper view to make sure it takes the new width into account.
			InitializeWrapperDelayed();
		}

		// initializes the todolist view, with a delay to make sure this gets the proper width.
		private void InitializeWrapperDelayed()
		{
			// Waits 500 ms, then reapplies the organizer parameters before initializing the
			// presenter, so the presenter starts with parameters applied after the widget has its
			// width. The callback returns false as its result.
			____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(500, () =>
			{
				___xx_x___x_x_x_______(this, EventArgs.Empty);
				_presenter.__x__x_xx_xxxx__xx____();
				return false;
			});
		}

		public void ______xx__x____x_xx_xx_x()
		{
			// A nullable single filter lights its button when it has a value; the multi filter
			// lights its button when its collection holds at least one id.
			_singleFilterButton.___xx__xx_xxx_xx_xx_x__ = _presenter._______xx_xx__xxxx_x__xx.HasValue;
			_multiFilterButton.___xx__xx_xxx_xx_xx_x__ = _presenter.__xx_____x_xx_x__xxx__xx.Count > 0;
		}

		/// <summary>
		/// Serves both as the parent event handler and as the delayed initialization step; sender
		/// and e are not read. It copies one parameter value into two others before handing the set
		/// to the organizer with false.
		/// </summary>
		public void ___xx_x___x_x_x_______(object sender, EventArgs e)
		{
			var parameters = _viewModel.__x___xx____xxxxxxxxxxxx._x_xx_x_x_xx__x__x_xx_x_();
			parameters._x____xx__x___x__x___xx_ = parameters._xx__xxxxxx_____xxxxx_x;
			parameters._____x_x____xxxx_xxx = parameters._xx__xxxxxx_____xxxxx_x;
			Organizer.__xx__x___x_x_xx____x__(parameters, false);
		}

		/// <summary>
		/// The selection flag is inverted before it reaches the parent, so true passes false as the
		/// second argument.
		/// </summary>
		internal void _x__x___xx_x___x__x_x_x(bool select)
		{
			var lst = _presenter.____x__xxx__x_x_xxx__x__();
			_xx_x_xxx_x_xxx_x__x_xx.__x__x_x__x_xxxxx_x__x.___xxx_xx__xx_____xxx_x(lst, !select, false);
		}

		public void __x_x__x_x________xxx___()
		{
			_presenter._x___x_x_xxx___x_______();
		}

		public void __x_____x_xxx__xxx_x_()
		{
			_presenter.____x_xx_x_x_xx_x_xx__x();
		}

		public void _x_x_xxx_xx____xxxxx_x_x(Guid id)
		{
			_presenter.___x_x__xx_____xx_xx_x(id);
		}

		public void _xx__x___xx_xx_xx__x_x__(Guid id)
		{
			_presenter._xx_xxxx_xx____xxxxx___(id);
		}

		private void BuildLayout()
		{
			// The header is laid out left to right as single filter button, multi filter button,
			// caption, combo box and menu button, matching the PackStart order below.
			BackgroundColor = _x_xx__xxxx_x_xxxxxxx__._____x__xxxxx__xx____;

			_headerBox = new HBox()
			{
				Spacing = 0,
			};
			_singleFilterButton = new _____xx___x_____x_x__x_x(
				Decode("\u00036\0.\u0001\u001Bèæ¡Òø×ÀÆÖ°é\u0087¸½\u0084\u008F\u0082ÖThay~BX\u001Fv^0$3:\u0016\u000C^6\u001DñååûÕÍûÏÍ¡å¢·\u0087",
				"áǺܿۛȵ­ΔˬʣྥçྪॡᇑᗌዠᥨᬑᲮ⊓⍇⒎╅☔❶ⱳⰰⴾⵔ〬㌤㐶㖌㜇㢎㨿㯾㵞㻐䁈䇕䍺䓌䪗䠿嘞婡妫婹姫媨嫿娼复娾娠婪嫳姥怴八䏼串俸串怮䜦䈋亘䀫㿺㺳㻸㩮㯽㫰㤺㶾㮤㺥㾝㢳㼝㹀㢥㻠㹤㾲㫽㤏㾿㫶㡾㸣㿺㠳㤵㵣㾠㺨㷥㲰㨪㵹㶫㳦㿼㣷㭩㠯㭷㯫㰮㡣㧸㟰㧪㲶㫸㯩㣰㱰㯿㿱㬩㭠㢠㰶㲣㮤㸻㡦޵㲧Ꮳ䏼➶⮩㼲ը⬀㨷ྲ㍢楡恲蹉ޗޭޡ೯ࣩࠌࠢࢬవﻗﮄﴌ߆ۼງ೏䏼ޒ㫺㍠ޕ⤦ྪ걗蚏ߠࡴࣕ൯ỗ㶪㹙 | &h➧啲໡恍晲晾晲晢宪痮省晴宬晠晶晵弪弝弨強弶弛弯弩弝弳弽张張帋帇帇帠帙帠帡帒帻市帛帗帔庉庉庴底废庥怺怣度廛惥奪徒怈憷崿懤捖慩慧愐戲扞抓憟感慾扔懹憽抯抽揲㐛憫懿㝪抪揭憾㝭戻手戱懢懿㝜㝻愻慡戶懫㠰慱愵愺心㠥㠽㡱㡣㝭懧挵搦ᨪஐ‮⓿✞㯜⸪ᅮᷬ䄷䓧䰾彰娷嬼擁攸捗攣搢㡔츀᧞樀瓳槨毣槽匩Ꭵᥳᮁ☐䙁䪏峐⸶➟㫶娻ᦉᴑ⊄。⡄⮫揦⇂捀㵣摤㚻挭ⱕᮞử摩敠㜣戃ᴓࡉ᨟᥁ᥬᬆᱧࡲ⑒䐒㬣㫀捴ᘆɈࡴ᐀ݤᡗᐨᨵᒴวᏰቴᗅᆙᦅ᩠ທĶᘋᷴᜐᰧᥐӿᝋǏϝ᠇ᏻӻͰϠʹ࡝ᗸᒱᔴᚹᗀ㫴֮ᤏᘕᤋᡡᓮ᠘҂ᰤᗶׄðęՃ߾ᰋᲽᘎᯅᒎᏓᎢᰢᮐ᣽᭰ᏦᓁᎮᏅᰡޖᯣᐧᤄᚳᎭᎸፎ׊հᓩᔾᧂᜇᓾᧀᛓᡨとሶᴪᱳ·ᓒὉ ៎᭎ሎύݗλʬცᗃͰϓၷဈᗽ᫵უփᲮༀᵎᓮᱬᷡࠄĪҡ۽ᨸㆡƝ͵ᆮ᚜ϸàǛʓ᫡藯ശ᠕澠⹻ല錗　⼭ƲƔⶵᵮˡᒯା粝ၿᛠח⩯⌦䚴ி᜴ᷫ慂⡩♡⯴ⅴૈ⮪ᱰޫ⭶傜ᱷɖ⏧添㭹ܴᱺ捑↣㑸ڢۃᐗࠢᷳǗ⦠岊̊ङ̊ࠁࢥȻ₧欃冏⮓⠗ᶤᮻ搠⨢⾥㑒䖺ગ䡣慴୿点ᕻ⶚⹸ᑌᒤᘊɄʵګंŝᴖྨᠪਐ⨑ጐ↔ᐺ      ⡻なⷋパᢣぷーᦾᗯ⋨⋉᰷̰ࠝᜍ提ⵥḃᫀジ➙∘ⴑ⼢⇐⇳ᩰȯᠴພᰣ瀼⩵≃⤟⪅捠みⵡᓱㄴ⧓∜☀⩲⦚冰ᘡ ጀⷀᴭⓞᰍᐔ㈈㣴挘挰仛⳻槌㟣␶㥕匚⁍≏㨋ⷲ㦶݀ᢇݩ₳ᚤ◡⏙挤ᙁ偶᪾欦挮㈲⬢⫮䳿㍯嬤ऱ姖⪵䌜反táھᑷᬡ栻匭ᱧ⬤捸ᄳ㫉ᝦᷣᇬⱻܲνᇬبৡಂ๖ݽٳ★ڀྖᜋᮄۧ㭭Őۦʠฅᇊ娠ᶙ౭횈⎵节ᐳ™ᇵ☹❢൬⡢ኑᨓ㤰⨺ⲡ嗊ᄹロ嚲ᭆࠪᬂ濵īᥤ嚧ݧᨑߌ᫱ॢᥔ⵿ͧ≣⅌⏛㫖ݦヨᙄ┿í○ᰳ滃ᩩᨺ⤑⻮⢪⦵ⅿ⢙⴫Ⱓ⵬‑⛨ⲫⲼ≮⫃⭶ῥ−≲⊟⭀ⲟⴷ⃟⊛✖‶⥵疆⊟⒡┩ᣱɃ⮉ᱞᎮ⯖⌷┑‚㍷㭰⴨݀✧⦀ࣛᩍ⭆ᱞඖ⿕  ̀"),
				null)
			{
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 24,
				MinHeight = 24,
				MarginLeft = 2,
			};
			// Under this platform setting each button gets 4 points of top and bottom margin, the
			// same margins the combo box always has.
			if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
			{
				_singleFilterButton.MarginTop = 4;
				_singleFilterButton.MarginBottom = 4;
			}
			_singleFilterButton._xx_xx__x_xx_x__x += (object sender, EventArgs e) =>
			{
				_x__xx_x_____xx_xx____x_();
			};
			_headerBox.PackStart(_singleFilterButton);

			_multiFilterButton = new _____xx___x_____x_x__x_x(
				Decode("öÁÕõÌ¤¥½ô¥\u008D\u009C\u009D\u0089j|=SLIHSNj\u001F=6\u000C\u0005\u000F\u0007RÍëçñøÇÙÑ\u0095\u0083ª¤¾¨\u0084\u0098\u0096®cn>gpB", ""),
				null)
			{
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 24,
				MinHeight = 24,
			};
			if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
			{
				_multiFilterButton.MarginTop = 4;
				_multiFilterButton.MarginBottom = 4;
			}
			_multiFilterButton._xx_xx__x_xx_x__x += (object sender, EventArgs e) =>
			{
				_x_xxx__x____xxx__x_x_x_();
			};
			_headerBox.PackStart(_multiFilterButton);

			// combo box with list of choices for displaying the ToDoLists		
			_listTypeCombo = new _x__x__x__xxxx____x_____
			{
				MarginRight = 5,
				MarginTop = 4,
				MarginBottom = 4,
			};
			if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
			{
				_listTypeCombo.WidthRequest = 130;
			}
			// Exactly two items are added, so only indices 0 and 1 are valid for the combo box.
			_listTypeCombo.Items.Add(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				Decode("/áûýëÔ\u0089àÔÑ¦", "mnso"), 0, false));
			_listTypeCombo.Items.Add(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				Decode("¿\u0091\u008Blxe6[GYQv--917\0\u0008", "ò«\u001D2¿n\u0084"), 0, false));
			// The presenter's list type is offset by one from the combo index: a value of 1
			// selects index 0, and 2 selects index 1. Setting the index before the
			// SelectionChanged handler is attached keeps this first assignment from triggering a
			// presenter refresh.
			_listTypeCombo.SelectedIndex = (int)_presenter._xx______xx_________ - 1;
			_listTypeCombo.SelectionChanged += (object sender, EventArgs e) =>
			{
				// Converts back with the same offset, so index 1 becomes value 2, and then asks
				// the presenter to reload.
				_presenter._xx______xx_________ =
					(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xxx_xxxx______x_xxx)
					(_listTypeCombo.SelectedIndex + 1);
				_presenter.___x__xxxxx_x__x();
			};
			// The caption is the localized text followed by a decoded suffix.
			_headerBox.PackStart(new _xxxx_x___xx_xxxxx___xxx(
				WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
					Decode("٫َٜٞƱۯٲكścㅀ⅓Ⱬջțڌ֊Įÿɾؒ๸ßܜٸĤĘ°࿖ԎϜဠճҬ࿐ૢந౳խ౨ց˞ɆǇԪڬÇδ՚ĺʉĻʳʳὋὥὦὕὴὛὧὪὪὼὃὶὬὋὭὗὼὤὄὤԩԠϦȈ౲෇Øʩ౳ङঢ়৐୦থୀ৐.", "T\u001E·ûl\"-\u008Dx"), 0, false)
				+ Decode("5", "Ǆs>tSmmi"))
			{
				MarginLeft = 5,
				MarginRight = 5,
			});
			_headerBox.PackStart(_listTypeCombo);

			_menuButton = new _____xx___x_____x_x__x_x(
				Decode("öÁÕõÌ¤¥½ô¥\u008D\u009C\u009D\u0089j|=SLIHSNj\u0008=4\r\u0006\0\u0011>öþå÷ñ\u0088Ì×Ï«¦¾¤ð\u0095\u0082\u0094", "ë\u008Fw¯"),
				null)
			{
				___xx__xx_xxx_xx_xx_x__ = false,
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 24,
				MinHeight = 24,
				_x_x_x_xx_x_x__x_xx_x_x = true,
			};
			if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
			{
				_menuButton.MarginTop = 4;
				_menuButton.MarginBottom = 4;
			}
			_menuButton._xx_xx__x_xx_x__x += (object sender, EventArgs e) =>
			{
				Menu menu = _xx_x__xx__xxx_x_xxx_x._x__xxx_x_xx________x_x_(_menuButton);
				// Under this platform setting the button flag is held true while its menu is open
				// and reset when the menu closes.
				if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
				{
					_menuButton.___xx__xx_xxx_xx_xx_x__ = true;
					menu.Closed += (object closedSender, EventArgs closedArgs) =>
					{
						_menuButton.___xx__xx_xxx_xx_xx_x__ = false;
					};
				}
			};
			_headerBox.PackStart(_menuButton);

			base.AddChild(_headerBox);

			// Also fills _wrapperView through the out parameter, and the Organizer property
			// depends on that field, so all the organizer setup must come after this call.
			_listWidget = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_x_xx__x_xx_xxxxx____(
				Ixlerio.__x_xxx__xxxxx___x__xxx_.ToDoList, true, out _wrapperView);
			____xx_xxxxx__x_xxxx_x.__x___xxxxx____x____(Organizer);
			Organizer.____x_x___x_x__.____xx___xxx_xxxxx_xxxxx = Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.Explorer;
			Organizer.____x_x___x_x__._x_xxx__xxx___x__x_x_x__ = !_xx_x_xxx_x_xxx_x__x_xx._x___x___xxx__xxxxx_x();
			Organizer.__x__x_xxx__x_x__xx_x___ = 90;
			Organizer.__xx__x___x_x_xx____x__(_viewModel.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_.___xx__x____xxx___xx____, false);
			Organizer._xx____xxx__xxx_xx__x_x_(15, 5, 10, 10);
			// Placed after the organizer setup because the property setter writes organizer flags.
			____xxxx___xx____x__x = true; // start displaying the cursor.
			Organizer._xx_xx_____x__x___xx____ += (object sender, EventArgs e) =>
			{
				// After this organizer event, cursor visibility follows an organizer setting, and
				// then a helper is called with this control.
				____xxxx___xx____x__x = Organizer.____x_x___x_x__._x_xxx__xxx___x__x_x_x__;

				_xx_x__xx__xxx_x_xxx_x._xxxxxx_xx_xx_xx___x_(this);
			};
			Organizer._x___xxxxx__x_xxxxx__x__ += (object sender, EventArgs e) =>
			{
				____xxxx___xx____x__x = true;
			};

			// The wrapper view's move and request events go to this control or the presenter, and
			// its menu hook is pointed at the menu method above.
			_wrapperView._x_x__xx___x__x___xxx_xx += OnWrapperViewRequest;
			_wrapperView._x___x___x_____x__x_____ += _presenter.__x___xx__xxxxxx_xxxxx_;
			_presenter.___x____xx_______x_xxxx_._x_xxxxx_xxxxx_x_xx_x_xx += _presenter._x____x_x____xxxxxx____;

			_wrapperView._x_xx__xx_xxxxxxx_x__x = ___xx_xxx___xx___xx__xxx;

			// Children are positioned only after both are added, since LayoutChildren sets bounds
			// for both.
			base.AddChild(_listWidget);
			LayoutChildren();
		}

		/// Shortcut for very short string dencryption operation.
		private static string Decode(string text, string keyText)
		{
			// The four character codes are summed into a single key, with the sum cut to 16 bits
			// by the char cast. Only the first four characters of keyText are read, and any beyond
			// them are ignored.
			char key = (char)(keyText[0] +
				keyText[1] +
				keyText[2] +
				keyText[3]
				);
			char[] tab_caracteres = text.ToCharArray();
			for (int i = 0; i < tab_caracteres.Length; i++)
			{
				// Each character is XORed with (key + 7·i) mod 255, so the mask changes along the
				// string. For a key of 300, index 0 uses 45 and index 1 uses 52. Applying the same
				// key again restores the input.
				tab_caracteres[i] = (char)(tab_caracteres[i] ^ (char)((key + i * 7) % 255));
			}
			return new string(tab_caracteres);
		}

		/// <summary>
		/// Recomputes the child bounds after every size change so the header keeps its fixed height
		/// and the list fills the rest.
		/// </summary>
		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			LayoutChildren();
		}

		public void _xxxxx_x__xxxx_xx_____x_()
		{
			// The file name is fetched once and used both for the export and for the completion
			// callback, which hands the same file to the wrapper view.
			string fileName = _x__x_x_xx____x____xx_xx.__xxxxxx_xxxxxxxxxxx_x__.__xx________x__x_xxxxxx(Decode("\u0091\u0091t diKGD\u0019N!*", "¨.·i\u0003IäßÊþçE"));
			string s = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				Decode("ڗ=́-̼ü̢ôײĪ°¥úәዂഽご×áð¸#Æò±äæєý¨ÃªŢËûſ”Ϭؿپ֦ׯԙألڵܸݧݲ۲έুභԖर泅²Çø÷Ĩû»¯¨³ļú²ù¬ѼȜͿ°Óäüݠݭѡલਜਏෙݟ֞ଜ୾Ցࡑ͖᧘᫘ء்㞞᤟年厩อ٠௨ޞߣߑࠣ", "ÁÌ¨ÝÔə¡®ªƏÏĜèà¡ý½ƼԤӥҠɿĤøҧȠȝ\n"), 0, false);
			__x_xx_xxx_xxxx_x_xxx(s, fileName, true, () =>
			{
				_wrapperView.__x___x_x_xx_______xx_x_(fileName);
			});
		}

		internal void __x_xx_xxx_xxxx_x_xxx(string title, string fileName, bool flag, Action onCompleted)
		{
			// The report is built from the presenter's data and takes the organizer's current
			// setting and parameters, so it matches what is displayed.
			var report = Ixlerio.__xxx__x_x___xxx___x__x_.__x_______x_____x_.____x_xx_xx___x__x_xxxxx(_presenter.___x____xx_______x_xxxx_);
			report.____xx_xxxxx_x___x_x____ = Organizer.____xx_xxxxx_x___x_x____;
			report.__xx__x___x_x_xx____x__(Organizer.___xx__x____xxx___xx____, flag);

			// The record is created in the No state and sent to the service before export starts,
			// and each later change is sent again with the same record.
			var record = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.___xx__xx__x__xx___x_xx(
				WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("oG[SN\u0001/;-\u000F\u0015@0\u0004óåãìöÈÊäß¤", "ç\u00A0HP"), 0, false),
				_xx_x_xxx_x_xxx_x__x_xx.__xx_x_x___xxxx_xx____,
				WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.No,
				WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.Export);

			_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(record);

			report.__xxxx_xx__x_____xx__xx_(fileName, title, _x__x_x__x__x_x_____.___x___x_xxx_x_xx_x_, 612, 792, 75, false,
				(int page, float progress) =>
				{
					// Progress arrives as a fraction and is stored as a whole percentage truncated
					// by the cast, so 0.456 becomes 45.
					record._xxx_xx__xxx___x__ = (int)(progress * 100);
					_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(record);
					Console.WriteLine(Decode("ϾʈƹϼԹ̗̋", "M×DM\u0097\u008Cæ`A\"¡¯") + string.Format("{0}", page) + Decode("\u0094Ë£®µ¤þÍ", "÷)S@¬xà\\") + (progress * 100).ToString(Decode("us", "´hLÑ©\rÍ\u0091")) + Decode("óô", "Ñéå5¤\u00A0r"));
				},
				() =>
				{
					// On completion the record moves to Yes and is sent once more, and the
					// callback runs only when one was given.
					record.___xxx_x_x____xxxxx___x = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Yes;
					_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(record);
					onCompleted?.Invoke();
				});
		}

		/// Fixes the boundaries...
		private void LayoutChildren()
		{
			// The header rectangle is these bounds with its height set to HeaderHeight (30), and
			// the list rectangle starts at HeaderHeight with HeaderHeight taken from its height.
			var tmp = base.Bounds;
			var header_rect = tmp;
			header_rect.Height = HeaderHeight;
			var todolist_rect = tmp;
			todolist_rect.Top = HeaderHeight;
			todolist_rect.Height -= HeaderHeight;

			base.SetChildBounds(_headerBox, header_rect);
			base.SetChildBounds(_listWidget, todolist_rect);
		}

		public void _x_x_xx___x___x_x_xx___x()
		{
			// Forwards directly to the view model.
			_viewModel.___x_x_xxx_xx__xxx_xxxxx();
		}

		private void OnWrapperViewRequest(object sender, Ixlerio.__xxx__x_x___xxx___x__x_.__x_x__xxxxx_x__xx_xxxx_ e)
		{
			// Passes a value from the request event to a helper along with true.
			____x___x_xx___xxx_xx_xx.__x_xxxxx_xxxx____(e.__x_xxxxxxx_x_x_______xx, true);

			// tells the wrapper view not to manage the move operations.
			e._x_xx_x_xxx_xx___xxx_x_x = true;
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Removes the parent subscription made in the constructor, after the base disposal
			// runs.
			_xx_x_xxx_x_xxx_x__x_xx.___x_x_x_x__xxxxx_xx___x._xx__xx__xxxx_x__x__xx__ -= ___xx_x___x_x_x_______;
		}

		public void __x_xxxxxx______x_xxxx_x()
		{
			// Each popup is hidden and disposed only if it exists and is not already disposed, so
			// repeated calls and calls before any popup opens are harmless.
			if (_multiFilterPopup != null && !_multiFilterPopup.IsDisposed)
			{
				_multiFilterPopup.Hide();
				_multiFilterPopup.Dispose();
			}
			if (_singleFilterPopup != null && !_singleFilterPopup.IsDisposed)
			{
				_singleFilterPopup.Hide();
				_singleFilterPopup.Dispose();
			}
		}

		public void _x_xxx__x____xxx__x_x_x_()
		{
			// Closing both popups first keeps only one filter popup open at a time.
			__x_xxxxxx______x_xxxx_x();
			var rect = _xxx___x__x_xxx_xx_xx___._xxxx_xx__xx_x_x_x_xxx__(_multiFilterButton);
			// The popup takes the button's rectangle but is always 300 wide.
			rect.Width = 300;
			_multiFilterPopup = new _xxx__x_xxx_xxxx_xxx_x_x(
				_viewModel, rect, _multiFilterButton.ParentWindow,
				_xx_x_xxx_x_xxx_x__x_xx, _presenter.__xx_____x_xx_x__xxx__xx, true, false, null);

			_multiFilterPopup._____x_xxx_xx_xx_x__xx += (object sender, _xxxx__x__xx_x_x_xxx__x e) =>
			{
				// Only events reporting a count above zero change the filter. A selected item adds
				// its id to the presenter collection, and a deselected one removes it. The popup
				// stays open so several items can be toggled.
				if (e.__x__xx_x_x____x__xx_x__ > 0)
				{
					if (e.__xx_x__x_____x___x_x.Selected)
					{
						_presenter.__xx_____x_xx_x__xxx__xx.Add(e.__xx_x__x_____x___x_x._x___x_xx__xxx__x_x_xxxx.Id);
					}
					else
					{
						_presenter.__xx_____x_xx_x__xxx__xx.Remove(e.__xx_x__x_____x___x_x._x___x_xx__xxx__x_x_xxxx.Id);
					}
					_presenter._xx_xx___x_____x_x_xxxx();
				}
			};
			// Closing the popup disposes it, so a later opening creates a new one.
			_multiFilterPopup.___x________xxx_xx_x__ = () =>
			{
				_multiFilterPopup.Dispose();
			};
		}

		public void _x__xx_x_____xx_xx____x_()
		{
			__x_xxxxxx______x_xxxx_x();
			var rect = _xxx___x__x_xxx_xx_xx___._xxxx_xx__xx_x_x_x_xxx__(_singleFilterButton);
			rect.Width = 300;
			_singleFilterPopup = new _x_xx__x__x_x_xxxx___xx(
				_viewModel, rect, _singleFilterButton.ParentWindow,
				_xx_x_xxx_x_xxx_x__x_xx, _presenter._______xx_xx__xxxx_x__xx, true, false, null);

			_singleFilterPopup._____x_xxx_xx_xx_x__xx += (object sender, _xxxx__x__xx_x_x_xxx__x e) =>
			{
				if (e.__x__xx_x_x____x__xx_x__ > 0)
				{
					// An item whose id is Guid.Empty clears the single filter to null, and any
					// other id becomes the filter. The popup is disposed after one choice, and
					// then the presenter refreshes.
					if (e.__xx_x__x_____x___x_x._x___x_xx__xxx__x_x_xxxx.Id != Guid.Empty)
					{
						_presenter._______xx_xx__xxxx_x__xx = e.__xx_x__x_____x___x_x._x___x_xx__xxx__x_x_xxxx.Id;
					}
					else
					{
						_presenter._______xx_xx__xxxx_x__xx = null;
					}
					_singleFilterPopup.Dispose();
					_presenter._xx_xx___x_____x_x_xxxx();
				}
			};

			_singleFilterPopup.___x________xxx_xx_x__ = () =>
			{
				_singleFilterPopup.Dispose();
			};
		}
	}
}
