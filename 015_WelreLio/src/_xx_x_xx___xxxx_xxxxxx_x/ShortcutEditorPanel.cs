using Ixlerio;
using Ixlerio._xx_xxx_x_xxxxx_xx__x_x;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio._xx_xxx_x_x_x_xxxx_x__x_x___x__xx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public class ShortcutEditorPanel : VBox
	{
		private static ShortcutEditorPanel _instance;

		private const int ListHeight = 390;

		private const int DescriptionHeight = 40;

		private const double Spacing = 15.0;

		private CommandRow _selectedRow;

		private CommandRow _recentlyChangedRow;

		private _xxx__x_____x___x__x_x_x _commandList;

		private ScrollView _scrollView;

		private Label _promptLabel;

		private Label _errorLabel;

		private Label _descriptionLabel;

		private Button _expandAllButton;

		private Button _collapseAllButton;

		private _xxx_x__x__xxxx_x__xx_x_.__xxxxx_xx__xx_xx__xx_x_ _searchBox;

		private string _acceptedResult = DecodeString("\u00064\u000C\u0018\u0005\u001B\nòÄçÍÃÅÙÓ", "ÑNAóDD¶c\u0089");

		private string _cancelledResult = DecodeString("", "¶a´þúö");

		private readonly Dictionary<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_, CommandRow> _rowsByCommand = new Dictionary<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_, CommandRow>();

		public ShortcutEditorPanel(_x__xx_x___x_x__xx__xxx_ window)
		{
			_instance = this;
			_promptLabel = new _xxxx_x___xx_xxxxx___xxx
			{
				TextColor = _x_xx__xxxx_x_xxxxxxx__.___xx_xxx_xx_x_xxxxx,
				TextAlignment = Alignment.Center,
				MarginTop = Spacing
			};
			PackStart(_promptLabel);
			_promptLabel.Opacity = 0.0;
			_errorLabel = new _xxxx_x___xx_xxxxx___xxx("")
			{
				TextColor = _x_xx__xxxx_x_xxxxxxx__._x__xx__xx_xx_xx_x__xx__,
				TextAlignment = Alignment.Center
			};
			PackStart(_errorLabel);
			_errorLabel.Opacity = 0.0;
			HBox buttonBar = new HBox
			{
				MarginLeft = Spacing,
				MarginRight = Spacing
			};
			_expandAllButton = new ______x_xx____x__x__xx_(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Ûý\u0002É\u000BÜº^C"), 0, false))
			{
				VerticalPlacement = WidgetPlacement.Center
			};
			_expandAllButton.Clicked += delegate
			{
				__x_xxxxx_x__x_x_xx__xxx();
				_commandList.__x_xx__x_xx_xx_x_xxx__x();
			};
			_collapseAllButton = new ______x_xx____x__x__xx_(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false))
			{
				VerticalPlacement = WidgetPlacement.Center
			};
			_collapseAllButton.Clicked += delegate
			{
				__x_xxxxx_x__x_x_xx__xxx();
				_commandList._x___x_xxxx_xxx_xxx_x__();
			};
			_searchBox = new _xxx_x__x__xxxx_x__xx_x_.__xxxxx_xx__xx_xx__xx_x_(____xxx__x____xx___x_x_x.Custom, true, false, true)
			{
				WidthRequest = 200.0,
				VerticalPlacement = WidgetPlacement.Center,
				__x__x__xx_xx_x_x_xxxxxx = ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("})&\":;M:\u0003\u001D\u0019ãÿñõÁÌÃ\u0099í\u00A0\u00AD¡¹\u0089«\u0080\u009B\u0090dbwi", "uürTój\u0093Å4"), 0, false),
				MarginRight = Spacing
			};
			_searchBox._xxx__xxx_xxx________x__ += delegate
			{
				__x_xxxxx_x__x_x_xx__xxx();
				_searchBox.SetFocus();
			};
			int pendingSearches = 0;
			_searchBox._x_x____xx_x_x_xx___xx__ += delegate
			{
				pendingSearches++;
				____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(500, delegate
				{
					pendingSearches--;
					if (pendingSearches == 0)
					{
						try
						{
							_xxx_____x___x_xx_xx__xx(_searchBox._____xx_x_xxxxx_x_x__xxx);
						}
						catch (ObjectDisposedException)
						{
						}
					}
					return false;
				});
			};
			buttonBar.PackStart(_searchBox);
			buttonBar.PackStart(_expandAllButton);
			buttonBar.PackStart(_collapseAllButton);
			_____xx___x_____x_x__x_x menuButton = new _____xx___x_____x_x__x_x(DecodeString("", ""), DecodeString("\r962\n\u000B].éçúñõÐûÀÖ°¢¼¡µ\u0086\u0099ß¹csgzrP", "í÷\u008AØ\u0093JH"))
			{
				ExpandHorizontal = false,
				___xx__xx_xxx_xx_xx_x__ = false,
				_x_x_x_xx_x_x__x_xx_x_x = true,
				MinWidth = 24.0,
				MinHeight = 24.0,
				VerticalPlacement = WidgetPlacement.Center
			};
			buttonBar.PackEnd(menuButton);
			menuButton._xx_xx__x_xx_x__x += delegate
			{
				__x_xxxxx_x__x_x_xx__xxx();
				Menu menu = _xx_x__xx__xxx_x_xxx_x.__xxxxx_xxx_x___x_xx____(menuButton);
				if (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
				{
					menuButton.___xx__xx_xxx_xx_xx_x__ = true;
					menu.Closed += delegate
					{
						menuButton.___xx__xx_xxx_xx_xx_x__ = false;
					};
				}
			};
			_descriptionLabel = new _xxxx_x___xx_xxxxx___xxx(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0083§´°\u008C\u008Dß¨rbhpnFDR]Lh\u00061\"\0\u0006\u0011\u0005\u001AÕþü÷ÑÜ", "±¯íxÁOñ¸"), 1, false))
			{
				TextColor = _x_xx__xxxx_x_xxxxxxx__.________xx__xxx_xx_____x,
				TextAlignment = Alignment.Center,
				MarginLeft = Spacing,
				MarginRight = Spacing,
				Wrap = WrapMode.Word,
				HeightRequest = DescriptionHeight
			};
			_descriptionLabel.Opacity = 0.0;
			PackStart(_descriptionLabel);
			_commandList = new _xxx__x_____x___x__x_x_x();
			VBox listFrame = new VBox
			{
				MarginLeft = Spacing,
				MarginRight = Spacing,
				MarginBottom = Spacing
			};
			listFrame.BackgroundColor = _x_xx__xxxx_x_xxxxxxx__.___xx_x_x___x_xxx___x__;
			PackStart(listFrame);
			_scrollView = new _xxx_xx_x_xx__x_x_xx__x_
			{
				CanGetFocus = false
			};
			_scrollView.Margin = 1.0;
			_scrollView.Content = _commandList;
			_scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
			_scrollView.VerticalScrollPolicy = ScrollPolicy.Always;
			_scrollView.HeightRequest = ListHeight;
			_commandList._x_x_x___xxxx_____xx___x += delegate(object sender, double contentBottom)
			{
				if (_scrollView.VisibleRect.Bottom > contentBottom)
				{
					_scrollView.ScrollToPoint(new Point(0.0, contentBottom - _scrollView.VisibleRect.Height));
				}
			};
			listFrame.PackStart(_scrollView);
			PackStart(buttonBar);
			window.Closed += OnWindowClosed;
			_xxx_____x___x_xx_xx__xx("");
			base.WidthRequest = 1.0;
		}

		public void _xxx_____x___x_xx_xx__xx(string filter)
		{
			filter = filter.ToLower().Trim();
			Dictionary<string, List<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>> commandsByCategory = new Dictionary<string, List<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>>();
			foreach (_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command in _xx_x__xx__xxx_x_xxx_x.__x_xxx__xxxx__x__x_xx__)
			{
				if (command._xxx__xxxx_xxxx___xxxxx_)
				{
					string key = __x__x__xxxx__xx_xxxx_x(command);
					if (!commandsByCategory.ContainsKey(key))
					{
						commandsByCategory.Add(key, new List<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>
						{
							command
						});
					}
					else
					{
						commandsByCategory[key].Add(command);
					}
				}
			}
			IOrderedEnumerable<KeyValuePair<string, List<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>>> categories = commandsByCategory.OrderBy((KeyValuePair<string, List<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>> category) => category.Key);
			_rowsByCommand.Clear();
			_commandList._x_xxx_xx__x___xx__xx_();
			int shownCategories = 0;
			foreach (KeyValuePair<string, List<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>> category in categories)
			{
				CommandRow categoryRow = new CommandRow(this, _commandList, category.Key, null)
				{
					___x__xx__x_xxx________ = true
				};
				IOrderedEnumerable<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_> commands = category.Value.OrderBy((_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command) => __x_xxx_x_x_x_xxxxxxx__(command));
				bool hasMatches = false;
				foreach (_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command in commands)
				{
					if (category.Key.ToLower().Contains(filter) || __x_xxx_x_x_x_xxxxxxx__(command).ToLower().Contains(filter) || _xx_xxx___x_xxxxxxxxxx_(command).ToLower().Contains(filter))
					{
						CommandRow row = new CommandRow(this, _commandList, __x_xxx_x_x_x_xxxxxxx__(command), command);
						categoryRow.___x__x_x_xx_xx_____xxx(row);
						hasMatches = true;
						_rowsByCommand.Add(command, row);
					}
				}
				if (hasMatches)
				{
					_commandList._xx__x_____xxxx_xx_x_xx(categoryRow);
					shownCategories++;
				}
			}
			if (shownCategories == 0)
			{
				string text = ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\\vGA[\\l\u0019\"28\0\u001E\u0016\u0014âíü¸ÓËèÝÔ\u00AD¦\u00A0±¯¥\u0085\u0084\u0096dDa{hBC_QQ!", "õ1^\u0092dîAÙË"), 0, false);
				text = string.Format(text, filter);
				CommandRow emptyRow = new CommandRow(this, _commandList, text, null);
				_commandList._xx__x_____xxxx_xx_x_xx(emptyRow);
			}
			if (filter.Length == 0)
			{
				_commandList._x___x_xxxx_xxx_xxx_x__();
			}
		}

		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((seed + i * 7) % 255));
			}
			return new string(array);
		}

		public bool __x_x__x__xx__xx__x__x_x
		{
			get
			{
				return _selectedRow != null;
			}
		}

		private void SelectRow(CommandRow row)
		{
			HideError();
			if (_selectedRow != null)
			{
				_selectedRow.IsSelected = false;
			}
			_selectedRow = row;
			if (_selectedRow != null)
			{
				_selectedRow.IsSelected = true;
				if (_xx_x__xx__xxx_x_xxx_x._x____x__xxxxx__xxx_ == null)
				{
					_xx_x__xx__xxx_x_xxx_x._x____x__xxxxx__xxx_ += OnKeyPressed;
				}
				_searchBox.___x__x_x_x_xx__xx_x_x_ = true;
				if (_selectedRow.Command._x___xxxx__xxx_x____)
				{
					_promptLabel.Text = ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¶\u0090`d`q3tYW_%5+;?\u0006\u0019_3\u001AÿïûúÐÍàÅÑ¨¼§", "\"\u001FcN¦º"), 0, false);
				}
				else
				{
					_promptLabel.Text = ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("k_\\($5w0\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083ÿÞ»«¿¶¬\u0081¿\u009B\u0095p}sbjfM]T.<\r3\u001E\u000C\n\u001C\u001Eåã", ""), 0, false);
				}
				_promptLabel.Opacity = 1.0;
				_descriptionLabel.Opacity = 1.0;
				_descriptionLabel.Text = _xx_xxx___x_xxxxxxxxxx_(row.Command);
			}
			else
			{
				__x_xxxxx_x__x_x_xx__xxx();
			}
		}

		private void OnKeyPressed(object sender, _xx__x___xxxx_xxx___x_x_ args)
		{
			if (_selectedRow == null)
			{
				return;
			}
			if (args._xx_______x____x__x_x_x_.ConsoleKey == ConsoleKey.Escape && args.__x_xxxx___x_x_xx_xx__x_ == KeyboardKeyModifiers.None)
			{
				__x_xxxxx_x__x_x_xx__xxx();
				args.__x_xx__x__xx___x_xx_xx = true;
			}
			else if (!_selectedRow.Command._x___xxxx__xxx_x____)
			{
				ShowError(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("x*+=78H=\u0006\u001EäìâòðÆÉÀ\u0094\u008A\u00AD¶´²\u0085\u0099\u0096ªig}b~Q_qX.)!!\u001E\u0006)\u0019\u0019\u0011áèð", "ÎBZÐ\u000Fò÷"), 0, false));
				args.__x_xx__x__xx___x_xx_xx = true;
			}
			else if ((args._xx_______x____x__x_x_x_.ConsoleKey == ConsoleKey.Backspace || args._xx_______x____x__x_x_x_.ConsoleKey == ConsoleKey.Delete) && args.__x_xxxx___x_x_xx_xx__x_ == KeyboardKeyModifiers.None)
			{
				ClearBindings(GetSelectedCommand(), false);
				__x_xxxxx_x__x_x_xx__xxx();
				HideError();
				args.__x_xx__x__xx___x_xx_xx = true;
			}
			else
			{
				CommandedKeyBinding binding = new CommandedKeyBinding(args.__x_xxxx___x_x_xx_xx__x_, args._xx_______x____x__x_x_x_);
				HideError();
				string result = ValidateBinding(binding);
				if (result != _acceptedResult && result != _cancelledResult)
				{
					ShowError(result);
				}
				else if (result == _acceptedResult)
				{
					AssignBinding(binding);
					__x_xxxxx_x__x_x_xx__xxx();
				}
				args.__x_xx__x__xx___x_xx_xx = true;
			}
		}

		private string ValidateBinding(CommandedKeyBinding binding)
		{
			if (binding.___x___x___x_x_x__xx_x__ == KeyboardKeyModifiers.None && !IsFunctionKey(binding.___xx___x_xx__xxxx__xxx_))
			{
				return ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0008:;\r\u0007\u0008X-öîôüÒÂÀÖÙ°ä\u009A½¦\u0084\u0082\u0095\u0089gG~|v@DQI\u0015(\"97\u000B\u000B", "!¶¡ÒIÉ"), 0, false);
			}
			if (char.IsLetterOrDigit(binding.___xx___x_xx__xxxx__xxx_.ConfigurationString, 0) && binding.___xx___x_xx__xxxx__xxx_.ConfigurationString.Length == 1 && binding.___x___x___x_x_x__xx_x__ == KeyboardKeyModifiers.Shift)
			{
				return ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("öÐ¡«¡²ò³\u0098\u0094\u009Eeuk{\u007FFY\u001FsZ?/;:\u0010\r1\u0013\u001AìøúõÏÉÃûÒ\u00A0¢´°\u0085\u0095¹\u0094\u008Ejb|~", ""), 0, false);
			}
			foreach (_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command in _xx_x__xx__xxx_x_xxx_x.__x_xxx__xxxx__x__x_xx__)
			{
				foreach (IInputBinding inputBinding in command._x______xxxxx_xx_xx_xxxx)
				{
					CommandedKeyBinding keyBinding = inputBinding as CommandedKeyBinding;
					if (keyBinding != null && ReferenceEquals(keyBinding.___xx___x_xx__xxxx__xxx_, binding.___xx___x_xx__xxxx__xxx_) && keyBinding.___x___x___x_x_x__xx_x__ == binding.___x___x___x_x_x__xx_x__ && command.__x_x_x_xx__x_x__xxx_xxx != GetSelectedCommand().__x_x_x_xx__x_x__xxx_xxx)
					{
						if (command._x___xxxx__xxx_x____)
						{
							if (_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._x__x___x_xx_xxx__x__x_(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false), ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÞÈÉÃÙÚê\u009B\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7kBWWS\"85\u001A6\u0008\t\u001D\u0015åÀþÂíÀûÒÈ¯¡¡±", ""), new string[] { __x__x__xxxx__xx_xxxx_x(command) + DecodeString("1&?", "&Ï\u0010\u000Bèz\u000E2\u0010{(¢\râ") + __x_xxx_x_x_x_xxxxxxx__(command) }), new string[]
							{
								___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u008Aº¢©\u008B\u0085Ü«dxcw~A", "¾ot&÷\tùù£"), 0, false),
								___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "í1º\u0085;\u0010p\u0095Ç»/eêÜ"), 0, false)
							}) == DecodeString("", ""))
							{
								ClearBindings(command, true);
								return _acceptedResult;
							}
						}
						else
						{
							_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("×óÀÄÀÑ\u0093\u008F®«»\u008F\u0086\u009C\u0091¾mevpN@]\u001Bh*>==", ""), 0, false), ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("÷Ó\u00A0¤\u00A0±ó´\u0099\u0097\u009Fdzjx~AX\u001Cr%>,:=\u0011\u000E3\u0011\u0011âäúüëÇåÄÛ\u0092\u00AD¡´\u0088\u0086\u0088µ\u009Ckb|ncMl^\\*,7=", ""), new string[] { __x__x__xxxx__xx_xxxx_x(command) + DecodeString("ÀÙÎ", "ê$Ì\u0005K]\u001B\u0089ÐYç") + __x_xxx_x_x_x_xxxxxxx__(command) }));
						}
						return _cancelledResult;
					}
				}
			}
			return _acceptedResult;
		}

		private void AssignBinding(CommandedKeyBinding binding)
		{
			_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command = _selectedRow.Command;
			foreach (IInputBinding inputBinding in command._x______xxxxx_xx_xx_xxxx.ToArray())
			{
				if (binding != null)
				{
					command._x______xxxxx_xx_xx_xxxx.Remove(inputBinding);
				}
			}
			CommandedKeyBinding newBinding = new CommandedKeyBinding(binding.___x___x___x_x_x__xx_x__, binding.___xx___x_xx__xxxx__xxx_);
			command._x______xxxxx_xx_xx_xxxx.Add(newBinding);
			_xx_x__xx__xxx_x_xxx_x._x__x__xxxx_x_x___x__x_x();
			_xx_x__xx__xxx_x_xxx_x._xxx__xx__x___x_xx_x___x();
			_selectedRow.UpdateShortcut(command);
			_recentlyChangedRow = _selectedRow;
		}

		private void ClearBindings(_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ otherCommand, bool clearOther)
		{
			_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command = ((!clearOther) ? GetSelectedCommand() : otherCommand);
			foreach (IInputBinding inputBinding in command._x______xxxxx_xx_xx_xxxx.ToArray())
			{
				if (inputBinding is CommandedKeyBinding)
				{
					command._x______xxxxx_xx_xx_xxxx.Remove(inputBinding);
				}
			}
			_xx_x__xx__xxx_x_xxx_x._x__x__xxxx_x_x___x__x_x();
			_xx_x__xx__xxx_x_xxx_x._xxx__xx__x___x_xx_x___x();
			if (clearOther)
			{
				if (_rowsByCommand.TryGetValue(command, out var row))
				{
					row.UpdateShortcut(command);
				}
			}
			else
			{
				_selectedRow.UpdateShortcut(command);
			}
		}

		public void __x_xxxxx_x__x_x_xx__xxx()
		{
			if (_selectedRow != null)
			{
				_selectedRow.IsSelected = false;
			}
			_selectedRow = null;
			_xx_x__xx__xxx_x_xxx_x._x____x__xxxxx__xxx_ -= OnKeyPressed;
			_promptLabel.Opacity = 0.0;
			_descriptionLabel.Opacity = 0.0;
			HideError();
			_searchBox.___x__x_x_x_xx__xx_x_x_ = false;
		}

		private void ShowError(string message)
		{
			_errorLabel.Text = message;
			_errorLabel.Opacity = 1.0;
		}

		private void HideError()
		{
			_errorLabel.Opacity = 0.0;
		}

		public static string __x__x_xxxx__x_x______xx(CommandedKeyBinding binding)
		{
			if (binding == null)
			{
				return "";
			}
			string text = "";
			if (binding.___x___x___x_x_x__xx_x__.HasFlag(KeyboardKeyModifiers.Alt))
			{
				text = text + AltSymbol + ModifierSeparator;
			}
			if (binding.___x___x___x_x_x__xx_x__.HasFlag(KeyboardKeyModifiers.Shift))
			{
				text = text + ShiftSymbol + ModifierSeparator;
			}
			if (binding.___x___x___x_x_x__xx_x__.HasFlag(KeyboardKeyModifiers.Command))
			{
				text = text + CommandSymbol + ModifierSeparator;
			}
			if (binding.___x___x___x_x_x__xx_x__.HasFlag(KeyboardKeyModifiers.Control))
			{
				text = text + ControlSymbol + ModifierSeparator;
			}
			return text + ((___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x && HasMenuCharacter(binding.___xx___x_xx__xxxx__xxx_)) ? new string(new char[1] { binding.___xx___x_xx__xxxx__xxx_.MacMenuCharacter }) : binding.___xx___x_xx__xxxx__xxx_.ConfigurationString);
		}

		private void OnWindowClosed(object sender, EventArgs args)
		{
			__x_xxxxx_x__x_x_xx__xxx();
			_instance = null;
		}

		public static string __x__x__xxxx__xx_xxxx_x(_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command)
		{
			string[] parts = command.__x_x_x_xx__x_x__xxx_xxx.Split(new char[1] { '.' }, 2);
			return ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "") + parts[0], 0, false);
		}

		public static string __x_xxx_x_x_x_xxxxxxx__(_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command)
		{
			return ___xx_xxx_________xx_x__.Localization.GetText(command._xx_____xx__xxx_xxxx_x, 0, false).Replace(DecodeString("6?_\u001BO\u001B`", "và(\u0096¥rÀ\u0096p"), "").Replace(DecodeString("È\u0094Æ\u0080%", "ë\u000C{uz"), "")
				.Replace(DecodeString("ÌÑ\u00812t2", ""), "")
				.Replace(DecodeString("Æ\u0096Ä\u0086", ""), "")
				.Replace(DecodeString("", "ûñ\u008A\u001F©¾f¤"), "")
				.Replace(DecodeString("Þ\u009CÎ\u009A", "Ñ³TË"), "");
		}

		public static string _xx_xxx___x_xxxxxxxxxx_(_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command)
		{
			return ___xx_xxx_________xx_x__.Localization.GetText(command._xx_____xx__xxx_xxxx_x, 1, false).Replace(DecodeString("Þ$v$f\0\t", "\u0012øÌ'"), "").Replace(DecodeString("®î¬Þ\u008A", ""), "")
				.Replace(DecodeString("¡ªô¦à\u0086", "ö\u0099U\u009Bòo\u000C"), "")
				.Replace(DecodeString("\u001C8z,", "\u0091Ã÷îïã£VGË"), "")
				.Replace(DecodeString("\u001F?{/{@", "\u009A|#\u0003¥iiò¾äq"), "")
				.Replace(DecodeString("\u0006´ö²", "eØóK"), "");
		}

		private static bool IsFunctionKey(KeyboardKey key)
		{
			return key.ConsoleKey == ConsoleKey.F1 || key.ConsoleKey == ConsoleKey.F2 || key.ConsoleKey == ConsoleKey.F3 || key.ConsoleKey == ConsoleKey.F4 || key.ConsoleKey == ConsoleKey.F5 || key.ConsoleKey == ConsoleKey.F6 || key.ConsoleKey == ConsoleKey.F7 || key.ConsoleKey == ConsoleKey.F8 || key.ConsoleKey == ConsoleKey.F9 || key.ConsoleKey == ConsoleKey.F10 || key.ConsoleKey == ConsoleKey.F11 || key.ConsoleKey == ConsoleKey.F12 || key.ConsoleKey == ConsoleKey.F13 || key.ConsoleKey == ConsoleKey.F14 || key.ConsoleKey == ConsoleKey.F15;
		}

		private static bool HasMenuCharacter(KeyboardKey key)
		{
			if (!IsFunctionKey(key) && key.ConsoleKey != ConsoleKey.Home && key.ConsoleKey != ConsoleKey.End && key.ConsoleKey != ConsoleKey.PageDown && key.ConsoleKey != ConsoleKey.PageUp)
			{
				return key.ConsoleKey != ConsoleKey.Spacebar;
			}
			return false;
		}

		public static void _xx___xxx__xxxx____xxxxx()
		{
			if (_instance != null)
			{
				_instance._xxx_____x___x_xx_xx__xx("");
			}
		}

		private _xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ GetSelectedCommand()
		{
			if (_selectedRow == null)
			{
				return null;
			}
			return _selectedRow.Command;
		}

		public void _xxxxxx___xxx__xx_xxxxxx()
		{
			____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(200, delegate
			{
				_searchBox.SetFocus();
				return false;
			});
		}

		private static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Log = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(DecodeString("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FãÊÏß«ª\u00A0½³\u008F\u0081\u0087\u0088g~fjcH@AN,&", "\u0005wÜ×\rL\u0096ä"));

		private static readonly string CommandSymbol = (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? '⌘'.ToString() : DecodeString("\u0002%+", "]ýÝ\u0008@"));

		private static readonly string AltSymbol = (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? '⌥'.ToString() : DecodeString("±\u009B\u008A", "\u008Céº¿Q¡"));

		private static readonly string ShiftSymbol = (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? '⇧'.ToString() : DecodeString("", ".\nÅâ~âU\u0013ÅÓ"));

		private static readonly string ControlSymbol = (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? '⌃'.ToString() : DecodeString("\u0086¸¡¶", "\u00A0\u00058çvìÛí\u0093"));

		private static readonly string ModifierSeparator = ___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? "" : DecodeString("\u008D", "\u001BÛR]\u0014");

		private static readonly int ShortcutColumnWidth = (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? 110 : 170);

		private class CommandRow : _xxxx_xx_x_xxx__xxxxx
		{
			private string _title;

			private string _shortcutText;

			private _xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ _command;

			private bool _isSelected;

			private ShortcutEditorPanel _owner;

			public _xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ Command => _command;

			public bool IsSelected
			{
				get
				{
					return _isSelected;
				}
				set
				{
					if (_isSelected != value)
					{
						_isSelected = value;
						_xx__x_x_xxxxxx_xxx___xx.QueueDraw();
					}
				}
			}

			public CommandRow(ShortcutEditorPanel owner, _xxx__x_____x___x__x_x_x list, string title, _xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command)
				: base(list, 20.0, 20.0)
			{
				_owner = owner;
				_title = title;
				_command = command;
				UpdateShortcut(_command);
			}

			public void UpdateShortcut(_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command)
			{
				if (command != null)
				{
					CommandedKeyBinding keyBinding = null;
					foreach (IInputBinding inputBinding in command._x______xxxxx_xx_xx_xxxx)
					{
						if (inputBinding is CommandedKeyBinding)
						{
							keyBinding = inputBinding as CommandedKeyBinding;
							break;
						}
					}
					if (keyBinding != null)
					{
						_shortcutText = __x__x_xxxx__x_x______xx(keyBinding);
					}
					else
					{
						_shortcutText = null;
					}
					_xx__x_x_xxxxxx_xxx___xx.QueueDraw();
				}
			}

			public override void ___xxx__xx_x_xxx_xx__x__(Context context, Rectangle bounds, bool __x_xxxxx__xx___xx_x__x_)
			{
				bool highlighted = IsSelected && _command != null;
				bool recentlyChanged = !highlighted && _owner._recentlyChangedRow == this;
				if (highlighted)
				{
					context.Rectangle(new Rectangle(0.0, bounds.Y, bounds.Right, bounds.Height));
					context.SetColor(_x_xx__xxxx_x_xxxxxxx__.___xx_xxx_xx_x_xxxxx);
					context.Fill();
				}
				if (recentlyChanged)
				{
					context.Rectangle(new Rectangle(1.0, bounds.Y + 1.0, bounds.Right - 2.0, bounds.Height - 2.0));
					context.SetColor(__x___xxxx__x_xxx_x__xxx._x__x__xx_xxxx_x_xxx__(_x_xx__xxxx_x_xxxxxxx__.___xx_xxx_xx_x_xxxxx, 0.3));
					context.Stroke();
				}
				using (TextLayout textLayout = new TextLayout(_xx__x_x_xxxxxx_xxx___xx))
				{
					textLayout.Text = _title;
					if (_command == null)
					{
						textLayout.Font = textLayout.Font.WithWeight(FontWeight.Bold);
					}
					context.SetColor(highlighted ? _x_xx__xxxx_x_xxxxxxx__._xxx_xx__x__xx__xx__xx__ : _x_xx__xxxx_x_xxxxxxx__._____x___xxx_x_xxx_xxx_);
					double height = textLayout.GetSize().Height;
					textLayout.Height = height;
					context.DrawTextLayout(textLayout, bounds.X, bounds.Y + (bounds.Height - height) / 2.0);
				}
				bounds.X = bounds.Right - ShortcutColumnWidth;
				bounds.Width = ShortcutColumnWidth;
				context.MoveTo(bounds.Left, bounds.Top);
				context.LineTo(bounds.Left, bounds.Bottom);
				context.SetColor(_x_xx__xxxx_x_xxxxxxx__.________xx__xxx_xx_____x);
				context.Stroke();
				if (_command != null && _shortcutText != null)
				{
					context.SetColor(_command._x___xxxx__xxx_x____ ? (highlighted ? _x_xx__xxxx_x_xxxxxxx__._______x__xx_xx__xx_ : _x_xx__xxxx_x_xxxxxxx__._____x___xxx_x_xxx_xxx_) : _x_xx__xxxx_x_xxxxxxx__.________xx__xxx_xx_____x);
					__x___xxxx__x_xxx_x__xxx._x___xxx__x__xxxx_x__xxx(context, _xx__x_x_xxxxxx_xxx___xx, bounds, _shortcutText, 14.0);
				}
			}

			public override void __xx_xxx_x___x__xxxx__xx()
			{
				base.__xx_xxx_x___x__xxxx__xx();
				if (_command != null)
				{
					_owner.SelectRow(this);
				}
				else
				{
					_owner.SelectRow(null);
				}
			}
		}
	}
}
