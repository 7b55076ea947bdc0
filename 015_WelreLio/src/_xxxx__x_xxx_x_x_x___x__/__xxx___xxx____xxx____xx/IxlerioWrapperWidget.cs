/*
 * Xwt VBox that hosts a platform-created editor widget and exposes its wrapper view, whose
 * organizer and text box back the text, font, color and flag properties. The constructor
 * subscribes private handlers to wrapper view and text box events, and those handlers re-raise
 * them as this widget's events; Dispose removes those subscriptions. Content changes may trim the
 * text to a maximum length before ContentChanged fires. The context menu offers spelling items for
 * the word at the clicked position.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx
{
	public class IxlerioWrapperWidget : VBox
	{
		private readonly Widget _editorWidget;
		private readonly Ixlerio.IIxlerioWrapperView _wrapperView;
		public readonly bool AlwaysEditable;
		public event EventHandler<__xx_x______xx_xxxxx____> AddingBrains;
		public event EventHandler<Ixlerio.______x__xx___xxx______._xx__________x__x__xxxx> ContentChanged;
		public event EventHandler<KeyEventArgs> KeyPressed;
		public string Text
		{
			get { return TextBox.__x_x_xxx_x__xx_x__xxx(TextBox._xxxxx__x_x_xx_xx_); }

			set { TextBox._xxx_xxxxx__xx_x_x_x___(TextBox._xxxxx__x_x_xx_xx_, value); }
		}

		public void ProcessDocument() => Organizer.__xxx____x_x_x__xxx_x_x(TextBox._xxxxx__x_x_xx_xx_);

		public string LineText {
			get { return TextBox._xx_x______x_x__x__x_x_(TextBox._xxxxx__x_x_xx_xx_); }

			set { TextBox._xxx_xx___x___xx_x___x_x(TextBox._xxxxx__x_x_xx_xx_, value); }
		}
		public event EventHandler<Ixlerio.______x_xx____xxx_xx_x_.__xx_x____x_x_____xxx__x> WrapperViewEvent;

		public Ixlerio.IIxlerioWrapperView WrapperView => _wrapperView;
		public Ixlerio.IIxlerioOrganizer Organizer => _wrapperView._xxx_xx__x___x_x_x____x;
		public Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__ TextBox => Organizer._x___x____x_xx__xx_xxx_x;
		/// <summary>
		/// A value of -1 means no limit; SetMaxLength sets it and OnTextBoxContentChanged enforces
		/// it.
		/// </summary>
		private int _maxLength = -1;
		public IxlerioWrapperWidget(Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_ settings, bool hideScrollbars, bool alwaysEditable,
			bool useUnitScale)
		{
			AlwaysEditable = alwaysEditable;
			// This call assigns _wrapperView through its out parameter, so it must run before
			// anything that reads Organizer or TextBox, because both go through _wrapperView.
			_editorWidget = _x_xx__xx__x_xxx___x_xx_.Platform._x_x_xx_x__xx_x___x_x(hideScrollbars ? Ixlerio.__xx__xxxx_x_____xxxxxx.None : Ixlerio.__xx__xxxx_x_____xxxxxx.Auto, false,
				out _wrapperView);
			___xxx__xx_____x_x_xxxxx.______x___xxx_xx________(_wrapperView._xxx_xx__x___x_x_x____x);
			if (alwaysEditable)
			{
				_wrapperView._xxx_xx__x___x_x_x____x._xxx____x_x_____x_x_x_x();
			}
			TextBox._xxx____xx____x__xxx_ = settings;
			_wrapperView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx = 90;
			PackStart(_editorWidget);
			if (useUnitScale)
			{
				_wrapperView.__x_xxx_x_x__x_x___xx___ = 1f;
			}
			// The four handlers subscribed here are removed again in Dispose.
			_wrapperView.____x___xx___xxxx__xx___ += OnWrapperViewEvent;
			TextBox._xxx___x_x__xxx__xx__x_ += OnTextBoxContentChanged;
			_wrapperView.___x__x_x_x_xxxx_xxx += OnAddingBrains;
			_wrapperView._x____xx___x_x___x_x += OnWrapperKeyEvent;
			_wrapperView._xx_x__x___x___xxx__xx__ = ShowContextMenu;
			// Runs last so the read-only state reflects AlwaysEditable and the current settings.
			UpdateReadOnly();
		}

		public void UpdateReadOnly()
		{
			// Read-only only when AlwaysEditable is false and the platform setting is true;
			// callers can call this again after that setting changes.
			_wrapperView._xxx_xx__x___x_x_x____x.____xx_xxxx_____xx_xx___ = !AlwaysEditable && _x_xx__xx__x_xxx___x_xx_.Settings.__xxxxx__x___x_xxxx__xxx;
		}

		private void OnWrapperKeyEvent(object sender, Ixlerio.______x_xx____xxx_xx_x_.__xxxxx_xxx___xx__x__x_ args)
		{
			var a = _x_xx__xx__x_xxx___x_xx_.Platform._xxx___x___x_x_xx_x_x__(args);
			// When the platform gives no converted args, KeyPressed is not raised and the original
			// handled state is left as is; otherwise a subscriber's Handled value is copied back.
			if (a == null) return;
			KeyPressed?.Invoke(this, a);
			args._xxxx_x_x__x__xx___x__x = a.Handled;
		}

		private void OnAddingBrains(object sender, Ixlerio.______x_xx____xxx_xx_x_.____xxxxxx_xx_x_____x__x args)
		{
			// Copies three values into the widget's own args, raises AddingBrains, then writes the
			// result back so subscribers can affect the wrapper view.
			var a = new __xx_x______xx_xxxxx____(args.___x____xxx_xxxx__x_xx_x, args.__xxx_x_x___xxx__x_xx___,
				args._xxx_x_x_x_____xx__xx__x);
			AddingBrains?.Invoke(this, a);
			args._xxx__xxxx_xxx_xxx__x_xx = a._xxx_xx___xx__x__x;
		}

		private void OnWrapperViewEvent(object sender, Ixlerio.______x_xx____xxx_xx_x_.__xx_x____x_x_____xxx__x args)
		{
			WrapperViewEvent?.Invoke(this, args);
		}

		public void SetFocus() => _wrapperView._____xx_xxxx_xx_x_xx_x_x();

		public void ShowContextMenu(float x, float y,
			Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position)
		{
			// Stays null unless the spelling branch runs, so the menu call receives null for other
			// positions.
			List<MenuItem> menuItems = null;
			var word = Organizer._x___x____x_xx__xx_xxx_x._x__x__xx__xx_x_xxxx_xx(position, out var start, out var end);

			var isAdding = Organizer._x___x____x_xx__xx_xxx_x.____x_xx_x_xxx_xx_x_(position, position, true, false);
			var item = Organizer.__xxx_x_xx_x_x__xxx_xxxx(position);
			// Spelling items appear only when the first text box check is false, no item exists at
			// the position and the organizer accepts the word.
			if (isAdding == false && item == null && Organizer._x_x_xx__x_x_xx__x_x_xx(word))
			{
				if (Organizer.__xxx___x___xx_x___xxx_.__x____xxx_xxxx____x_x_x == false)
				{
					var spellChecker = WrapperView.__x__xxxxxx___x___x_xx_x();
					var suggestions = spellChecker._x_xxxx_x___x_xxx_x_x(word);
					menuItems = new List<MenuItem>();
					if (suggestions.Count > 0)
					{
						foreach (var suggestion in suggestions)
						{
							var menuItem = new MenuItem(suggestion);
							// Each lambda captures its own suggestion plus the start and end found
							// when the menu was built, and replaces that range with it.
							menuItem.Clicked += (sender, args) =>
							{
								bool replaced;
								Organizer.______xxxxxxxxxxx___x_x_(suggestion, start, end, out replaced, false);
							};
							menuItems.Add(menuItem);
						}
					}
					else
					{
						// With no suggestions, one disabled item is shown in their place.
						var menuItem = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("«\u0083\u0087\u009FqLt~jJ^\u001Di1-#:>\u000C\u000E\u0011\u0012®ÉáÆéÄÍÔËË¯¢º¨", "áÑ\u00ADæÌÇ"), 0, false));
						menuItem.Sensitive = false;
						menuItems.Add(menuItem);
					}

					var addWordItem = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("hB@^1\u000C4>*\n\u001E])ñíãúþÌÎÑÒî\u008E©»³\u0091\u008F°\u0094l", "\u000BðDåêé"), 0, false));
					// Both add and ignore update the spell checker first, then make the same text
					// box call at the clicked position with the Char unit.
					addWordItem.Clicked += (sender, args) =>
					{
						spellChecker.__x___xxx___x_xxxxx____(word);
						Organizer._x___x____x_xx__xx_xxx_x._xx_x___xx__x_xxx_x_xx(position.__xxx_x_xxx_xxx_x_____xx, Ixlerio.__x___xxx__xx_xxx____x.Char, Organizer.__xxx___x___xx_x___xxx_);
					};
					var ignoreWordItem = new MenuItem(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("Ïá·Óߨ¾¥bF\u000E\u0007àÓ", "ÐÁå\u0087§"), 0, false));
					ignoreWordItem.Clicked += (sender, args) =>
					{
						spellChecker._x__x_xxxx____x_x_x_xx(word);
						Organizer._x___x____x_xx__xx_xxx_x._xx_x___xx__x_xxx_x_xx(position.__xxx_x_xxx_xxx_x_____xx, Ixlerio.__x___xxx__xx_xxx____x.Char, Organizer.__xxx___x___xx_x___xxx_);
					};
					menuItems.Add(addWordItem);
					menuItems.Add(ignoreWordItem);
				}
			}
			MainMenu._x_x____x___xx_xxx_xx___(this, x, y, menuItems);
		}
		public Color TextColor
		{
			get => TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Organizer.______xxxxx__xxxxxx__x_.___x____xx_x___xx__x__x);

			set => Organizer.______xxxxx__xxxxxx__x_.___x____xx_x___xx__x__x = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(value);
		}

		public Color BackgroundColor
		{
			get => TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Organizer.______xxxxx__xxxxxx__x_._xx__x___x_____x___x__);

			set
			{
				// Unlike TextColor, this setter makes a further call on the same object after
				// assigning the converted color.
				Organizer.______xxxxx__xxxxxx__x_._xx__x___x_____x___x__ = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(value);
				Organizer.______xxxxx__xxxxxx__x_.______xx_x_x____x_xx___();
			}
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, so the key needs at least four;
		/// each character is XORed with (seed + 7i) % 255, because % binds tighter than ^. With
		/// seed 10, index 2 uses mask 24.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public Font Font
		{
			// The getter builds a Font from the organizer's family and size; the setter narrows
			// the double size to float.
			get => Font.FromName(Organizer.___xx_x__x____x_x_xxx_).WithSize(Organizer.__x_x_xxxxx_xxxxxxx_x);
			set
			{
				Organizer.___xx_x__x____x_x_xxx_ = value.Family;
				Organizer.__x_x_xxxxx_xxxxxxx_x = (float)value.Size;
			}
		}

		public string FontFamily
		{
			get => Organizer.___xx_x__x____x_x_xxx_;
			set => Organizer.___xx_x__x____x_x_xxx_ = value;
		}

		public float FontSize
		{
			get => Organizer.__x_x_xxxxx_xxxxxxx_x;
			set => Organizer.__x_x_xxxxx_xxxxxxx_x = value;
		}

		private void OnTextBoxContentChanged(object sender, Ixlerio.______x__xx___xxx______._xx__________x__x__xxxx args)
		{
			// With a limit of 10 and new text of 13 characters, 3 characters are deleted from the
			// position built from 0 and 10; ContentChanged is raised afterwards with the original
			// args in either case.
			if (_maxLength != -1)
			{
				var text = Text;
				if (text.Length > _maxLength)
				{
					bool deleted;
					TextBox._x_x_______xxxxxxxx____(new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(0, _maxLength)
						, text.Length - _maxLength, Organizer.__xxx___x___xx_x___xxx_, out deleted);
				}
			}
			ContentChanged?.Invoke(this, args);
		}

		protected override void Dispose(bool disposing)
		{
			// Handlers are removed and the wrapper view gets one final call before base disposal.
			if (_wrapperView != null)
			{
				_wrapperView.____x___xx___xxxx__xx___ -= OnWrapperViewEvent;
				TextBox._xxx___x_x__xxx__xx__x_ -= OnTextBoxContentChanged;
				_wrapperView.___x__x_x_x_xxxx_xxx -= OnAddingBrains;
				_wrapperView._x____xx___x_x___x_x -= OnWrapperKeyEvent;
				_wrapperView._x___xx__x_____x_x____();
            }
			base.Dispose(disposing);
		}
		public bool WrapperViewFlag => WrapperView._x__x_x_x__x_x_xx_x__xxx;

		public bool IsSingleLine => TextBox._x___xx_xxx___xxx_x__x < 2
			? true
			: TextBox._x___xx_xxx___xxx_x__x > 2
				? false
				: TextBox.__x_x__xx_xxxxxxx__xxx(1).Length == 0 || TextBox.__x_x__xx_xxxxxxx__xxx(1)[0] == '\uF406';

		/// <summary>
		/// Takes effect at the next content change; the current text is not trimmed here.
		/// </summary>
		public void SetMaxLength(int maxLength) => _maxLength =
			maxLength;

		public bool PrimaryOrganizerFlag
		{
			get => _wrapperView._xxx_xx__x___x_x_x____x.______xx__x___xx_x_x_x__;
			set => _wrapperView._xxx_xx__x___x_x_x____x.______xx__x___xx_x_x_x__ = value;
		}

		public bool SecondaryOrganizerFlag
		{
			get => _wrapperView._xxx_xx__x___x_x_x____x._______xx________xx___xx;
			set => _wrapperView._xxx_xx__x___x_x_x____x._______xx________xx___xx = value;
		}
	}
}
