/*
 * Builds and maintains an options panel: it creates option widgets, keeps their enabled states in
 * step with the checkboxes that govern them, and applies note, zoom and calendar settings to every
 * open document. AddCheckBox and AddLabel both build widgets and record an OptionDefinition in a
 * shared static list, which FindOptions then searches by regular expression. A widget whose text
 * equals a chosen search string becomes the highlight target. StartHighlightTimer and
 * DrawHighlight then fade a rounded rectangle over it, and ClearHighlight ends the effect. The
 * notes button opens a popup of note entries, and clicks in that popup are mapped back to notes
 * through an index dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using Xwt;
using Xwt.Accessibility;
using Xwt.Backends;
using Xwt.Drawing;


namespace WelreLio.NotesEditor
{
	public partial class OptionsPanel : BasePanel, ITabbedWindow
	{
		private static string DecodeString(string text, string key)
		{
			// Summing four chars and casting to char wraps modulo 65536, so the key must have at
			// least four chars or indexing throws.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				// Because % binds tighter than ^, each char is XORed with (seed + 7i) mod 255, so
				// a seed of 100 gives 114 at index 2. Running the same key over the result
				// restores the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		void ApplyNoteVisibility()
		{
			foreach(ActiveDocumentState pad in MainWindow.GetDocuments(Guid.Empty))
			{
				// Pinned notes stay visible even when the visible option is off.
				bool active = AppSettings.NoteSettings.NotesVisible ||
					AppSettings.NoteSettings.NotesPinned;

				pad.Canvas.NotesLayer.Visible = active;
				pad.Canvas.Layout.Invalidate();
			}

			__x__x___x__xxx__xx___x_.State = AppSettings.NoteSettings.NotesVisible ? CheckBoxState.On : CheckBoxState.Off;

			// While notes are pinned, the visibility checkbox is hidden with zero opacity instead
			// of being removed, so the layout keeps its space.
			if(AppSettings.NoteSettings.NotesPinned)
			{
				_x_x_x_xxx___xx___x___x.State = CheckBoxState.Off;
				__x__x___x__xxx__xx___x_.Opacity = 0;
			}
			else
			{
				_x_x_x_xxx___xx___x___x.State = CheckBoxState.On;
				__x__x___x__xxx__xx___x_.Opacity = 1;
			}
		}

		void SetupNotesButton()
		{
			__x_xxxxxxxx_xxxx__xxxxx.Clicked += delegate(object sender, EventArgs e)
			{
				// Ignores repeat clicks while a popup from an earlier click is still open.
				if(____xxx_x_xx__xx___x____ != null)
				{
					if(____xxx_x_xx__xx___x____.IsOpen)
					{
						return;
					}
				}

				_x_x_xxxx__x_x__xxxxx_xx = KeyHandler.Notes;
				_x__xx__xx_x__xx__xxxxxx = new List<PageItem>();
				// Maps popup row index to its entry. Separator rows take an index but get no
				// entry, so OnNoteItemClicked ignores clicks on them.
				___x______xx___xx_x__x_x = new Dictionary<int, ListEntry>();

				int counter = 0;
				// A separator is added only after at least one note since the last separator.
				// Leading and doubled separators are dropped, but a trailing one can remain.
				bool isEnd = true;
				foreach(ListEntry preset in _x_x_xxxx__x_x__xxxxx_xx)
				{
					if(preset.Kind == EntryKind.Note && preset.Note.HasContent)
					{
						PageItem pad = new PageItem(
							Icons.Note,
							ItemColors.Note,
							ItemFonts.Regular,
							WelreLio.NodeModel.Attachments.DisplayMode.Default);

						// A row is checked when its note is not hidden. OnNoteItemClicked writes
						// the inverse back.
						pad.Checked = !AppSettings.NoteSettings.IsNoteHidden(preset.Note.Id);
						pad.Tooltip = NoteText.GetTitle(preset.Note);

						_x__xx__xx_x__xx__xxxxxx.Add(pad);
						___x______xx___xx_x__x_x.Add(counter, preset);
						counter++;

						isEnd = false;
					}
					else if(preset.Kind == EntryKind.Separator && isEnd == false)
					{
						PageItem pad = new PageItem(
							Icons.Separator,
							ItemColors.Separator,
							ItemFonts.Regular,
							WelreLio.NodeModel.Attachments.DisplayMode.Default);

						_x__xx__xx_x__xx__xxxxxx.Add(pad);
						counter++;

						isEnd = true;
					}
				}

				var buttonBounds = ScreenHelper.GetScreenBounds(__x_xxxxxxxx_xxxx__xxxxx);
				// Keeps the button's screen position but forces the popup width to 330.
				buttonBounds.Width = 330;

				____xxx_x_xx__xx___x____ = new LookupPopup(Content, buttonBounds, __x_xxxxxxxx_xxxx__xxxxx.ParentWindow, null, null, false, null, true, true, true);
				____xxx_x_xx__xx___x____.SetItems(_x__xx__xx_x__xx__xxxxxx);
				____xxx_x_xx__xx___x____.ItemClicked += delegate(object popupSender, ItemClickedEventArgs args)
				{
					OnNoteItemClicked(____xxx_x_xx__xx___x____, args.Selection);
				};
			};
		}

		void OnNoteItemClicked(LookupPopup popup, ItemSelection selection)
		{
			// Rows not in the dictionary, such as separators, do nothing.
			if(___x______xx___xx_x__x_x.ContainsKey(selection.Index))
			{
				bool value = !selection.Checked;

				AppSettings.NoteSettings.SetNoteHidden(___x______xx___xx_x__x_x[selection.Index].Note.Id, value);
			}
		}

		void UpdateDateFormatPreview()
		{
			// A valid format shows the current local time in that format. Otherwise the preview
			// shows fixed message text.
			if(WelreLio._x_xxxx___xx_xx_xx_x_.TextFormatter.IsValidFormat(_xxx_x__xx____xx__xx_xx.Text))
			{
				_x__xx_xxx_x_x___x_xx___.Text = System.DateTime.Now.ToString(WelreLio._x_xxxx___xx_xx_xx_x_.TextFormatter.ToDateFormat(_xxx_x__xx____xx__xx_xx.Text));
			}
			else
			{
				_x__xx_xxx_x_x___x_xx___.Text = DecodeString("Ç", "×P>\u0089ú>\"=\u0007î") +
					WelreLio.NodeModel.DateFormatter.TextStyle(
						DecodeString("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\u0002=<\"2\t/\u0013\råÁáçñÂÞÿ×Ë£¾", "ÏÚÙ7\u0083"),
						2, false) + DecodeString("§", "E¼è£hßY");
			}
		}

		void ResetZoom()
		{
			foreach(ActiveDocumentState pad in MainWindow.GetDocuments(Guid.Empty))
			{
				((WelreLio.BrainHost.BrainService)pad.Service)
					.Viewport.SetZoom(
					false,
					1f);
			}
		}

		void RedrawDocuments()
		{
			foreach(ActiveDocumentState pad in MainWindow.GetDocuments(Guid.Empty))
			{
				pad.Canvas.Redraw();
			}
		}

		void ApplyCalendarSettings()
		{
			foreach(ActiveDocumentState pad in MainWindow.GetDocuments(Guid.Empty))
			{
				TimelineCanvas timeline = pad.Timeline;

				timeline.Controller.ShowWeekNumbers = AppSettings.NoteSettings.ShowWeekNumbers;
				timeline.Calendar.FirstDayOfWeek = AppSettings.NoteSettings.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday;
			}
		}

		public static float FontSizeToSlider(float fontSize)
		{
			// Inverse of SliderToFontSize: font size 19 gives (19-8)/22 = 0.5, and 0.5 gives 8 +
			// 22·0.5 = 19. Positions 0 to 1 cover sizes 8 to 30.
			return (fontSize - 8) / (28f - 6);
		}

		public static float SliderToFontSize(double position)
		{
			return (float) (8 + (28 - 6) * position);
		}

		void UpdateServerControls()
		{
			bool enableAll = __xxx___x_xxxx___xx.State == CheckBoxState.On;
			// Location controls need both the master checkbox and the second checkbox on. The
			// other controls need only the master.
			bool enableLocation = __xxx___x_xxxx___xx.State == CheckBoxState.On && _x____xxx_xx_xx_x_x_xxx_.State == CheckBoxState.On;

			_x___x_x__x_x__x_x____.TextColor = enableAll ? ThemeColors.EnabledText : ThemeColors.DisabledText;
			____x_xx_x_xxxxx_xxx_x_.Sensitive = enableAll;

			__x__xx__x__xxxxx_xx_x.TextColor = enableAll ? ThemeColors.EnabledText : ThemeColors.DisabledText;
			_xx___x__x_x____xxxx_x_x.Sensitive = enableAll;

			_x____xxx_xx_xx_x_x_xxx_.Sensitive = enableAll;

			_____x__xx_x_xx_xxxx____.TextColor = enableLocation ? ThemeColors.EnabledText : ThemeColors.DisabledText;

			_x___xx___x__xxx_xx_xx_x.Sensitive = enableLocation;

			_x_x___x_xxxxx___xxxxx_x.TextColor = enableLocation ? ThemeColors.EnabledText : ThemeColors.DisabledText;
			__xx______xxx___x_x_.Sensitive = enableLocation;
		}

		void UpdateStartupControls()
		{
			bool start = __xxxx_x___x___xx____xx_.State == CheckBoxState.On;

			_xxxxxx__xxx__xxxx_x_xx_.TextColor = start ? ThemeColors.EnabledText : ThemeColors.DisabledText;
			_xx__x_xx___xxx_xxxx_xxx.Sensitive = start;
		}

		void UpdateCredentialControls()
		{
			// Both controls can be edited only while the governing checkbox is off.
			___x_xx__x__xx__x__xxx.Sensitive = ___xx_xx_______x_x_xxx__.State == CheckBoxState.Off;
			_xx__xx_x_xx____xx_____x.Sensitive = ___xx_xx_______x_x_xxx__.State == CheckBoxState.Off;
		}

		public void SelectNextPage()
		{
			List<Page> SchemeAsList = __x_x_______x_______x.PageList.Items;
			Page found_Theme = __x_x_______x_______x.CurrentPage;

			int preset = 0;

			// Wraps from the last page to the first. If the current page is not in the list,
			// IndexOf gives -1 and the first page is chosen. An empty list throws.
			if(SchemeAsList.IndexOf(found_Theme) < SchemeAsList.Count - 1)
			{
				preset = SchemeAsList.IndexOf(found_Theme) + 1;
			}

			__x_x_______x_______x.CurrentPage = SchemeAsList[preset];
		}

		public void SelectPreviousPage()
		{
			List<Page> SchemeAsList = __x_x_______x_______x.PageList.Items;
			Page found_Theme = __x_x_______x_______x.CurrentPage;

			int preset = SchemeAsList.Count - 1;

			// Wraps from the first page to the last, and also selects the last page when the
			// current one is not found.
			if(SchemeAsList.IndexOf(found_Theme) > 0)
			{
				preset = SchemeAsList.IndexOf(found_Theme) - 1;
			}

			__x_x_______x_______x.CurrentPage = SchemeAsList[preset];
		}

		string MaskSecret(string secret)
		{
			// Blank strings and strings of at most seven chars are returned unchanged. Longer ones
			// keep the first three and last four chars, so "abcdefghij" becomes "abcghij".
			if(string.IsNullOrWhiteSpace(secret) || secret.Length <= 7)
			{
				return secret;
			}

			string left = secret.Substring(0, 3);
			string right = secret.Substring(secret.Length - 4, 4);

			return left + "" + right;
		}

		Label CreateCaption(string text, bool small)
		{
			Label label = new FixedLabel(text);
			label.WidthRequest = 80;
			label.TextAlignment = Alignment.Center;
			label.MarginTop = 4;
			// Shrinks the inherited font to 90 percent of its size.
			label.Font = label.Font.WithSize(label.Font.Size * 0.9f);

			return label;
		}

		public static List<OptionDefinition> GetOptionDefinitions()
		{
			// Returns the shared list itself, so changes made by the caller affect later searches.
			return ___x_xxx___xx___xxx__;
		}

		public static List<OptionDefinition> FindOptions(string query)
		{
			List<OptionDefinition> result = new List<OptionDefinition>();
			// The query is read as regex syntax, not as literal text, so its metacharacters take
			// effect.
			Regex regex = new Regex(__xxxxx_x_x_x____xx_xx__ + query, RegexOptions.IgnoreCase | RegexOptions.Compiled);

			foreach(var theme in ___x_xxx___xx___xxx__)
			{
				string themeText = WelreLio.NodeModel.DateFormatter.TextStyle(
					DecodeText("", "E\nD\u0081wú®Àþ¦\u0080DS÷") +
					theme.Title,
					0, false);

				if(regex.IsMatch(themeText))
				{
					result.Add(theme);
				}
			}
			return result;
		}

		void EnsureOptionList()
		{
			if (___x_xxx___xx___xxx__ == null)
			{
				// Lazily creates the shared list that AddCheckBox and AddLabel append to.
				___x_xxx___xx___xxx__ = new List<OptionDefinition>();
			}
		}

		CheckBox AddCheckBox(OptionGroup group, string key, string text, int indent = 0)
		{
			// A definition is recorded only while this flag is false, so widget builds done with
			// the flag set do not add entries to the list.
			if (__xx____xx_x_xx_xx___xxx == false)
			{
				___x_xxx___xx___xxx__.Add(new OptionDefinition(group, key, text));
			}

			CheckBox checkbox = new LabeledCheckBox();
			checkbox.Label = WelreLio.NodeModel.DateFormatter.TextStyle(DecodeText("", "ÐÄÕ\u0017p×\r(Ö") + text, 0, false);
			checkbox.MarginTop = 4;
			checkbox.MarginLeft = indent;

			// A match with the search string makes this widget the target that DrawHighlight
			// outlines.
			if(text == __xx___xx___xx____x_x_x)
			{
				__x______xx__xxxxx_x_x_ = checkbox;
			}

			return checkbox;
		}

		ComboBox CreateComboBox()
		{
			ComboBox combobox = new StyledComboBox();
			
			if (WelreLio.NodeModel.Platform.IsMac)
			{
				combobox.MarginTop = combobox.MarginBottom = 2;
			}

			return combobox;
		}

		Label AddLabel(OptionGroup group, string key, string text, int width = 250)
		{
			string label = WelreLio.NodeModel.DateFormatter.TextStyle(DecodeText("", "¢VíKîâ\u0004\u0083Qä¢q") + text, 0, false);

			// Adds a fixed suffix unless the styled label already ends with it.
			if (!label.EndsWith(DecodeText("v", "")))
			{
				label += DecodeText("ç", "\u001D\u0098õ2\u00A0°p");
			}

			if (__xx____xx_x_xx_xx___xxx == false)
			{
				___x_xxx___xx___xxx__.Add(new OptionDefinition(group, key, text));
			}

			Label hbox_label = new FixedLabel(label);
			hbox_label.WidthRequest = width;

			if (text == __xx___xx___xx____x_x_x)
			{
				__x______xx__xxxxx_x_x_ = hbox_label;
			}

			return hbox_label;
		}

		Label CreateHeader(string text, bool isFirst = false)
		{
			Label label = new FixedLabel(WelreLio.NodeModel.DateFormatter.TextStyle(text, 0, false));

			if (isFirst == false)
			{
				label.MarginTop = 15;
			}

			label.Font = label.Font.WithWeight(FontWeight.Bold);
			return label;
		}

		void UpdateTimeoutLabel()
		{
			_x___xxx___xxx_____xx_x_.Text =
				WelreLio.NodeModel.DateFormatter.TextStyle(DecodeText("ÅáîúòÃ\u0085âË¥¡«§¹\u008D\u0089\u0094\u008B.Po{xFXu]S'4", "\r§)£!kF\u0005)\u008E"), 0, false) +
				DecodeText("ùêù", "") +
				((int)_x_xxxxxx___x_x_x__x___.Value / 1000) +
				DecodeText("ºù", "");
		}

		void UpdateFrequencyLabel()
		{
			// Rounds to the nearest multiple of 5 with banker's rounding: 37 gives 35, and 12.5
			// rounds to 10, not 15.
			int movingFrequencyMillisecond = (int)(Math.Round(_____x__x_x___x___x.Value / 5) * 5);

			_xx____________x__xx_x_.Text =
				WelreLio.NodeModel.DateFormatter.TextStyle(DecodeText("¢\u0084\u0095\u0097lm?HmCKQI''32-K8\u001B\u0015ôïçâÞËÇÇÔ®\u0090§±¨\u008B", "Yíéµ2î\r\n="), 0, false) +
				DecodeText("(9", ".Ge7\u008DûWÏù\u0017\n\"") +
				movingFrequencyMillisecond +
				DecodeText("å", "");
		}

		/// <summary>
		/// Calculates a value of log in range [5 .. 50]
		/// </summary>
		/// <param name="position">in range [0 .. 100]</param>
		double PositionToValue(double position)
		{
			// Linear position maps to an exponential value: 0 gives 5, 100 gives 50, and 50 gives
			// 5·√10 ≈ 15.81.
			var x1 = 0;
			var x2 = 100;

			var y1 = Math.Log(5);
			var y2 = (Math.Log(50) - y1) / (x2 - x1);
			return Math.Exp(y1 + y2 * (position - x1));
		}

		/// <summary>
		/// Calculates a position in range [0 .. 100] from a log value
		/// </summary>
		/// <param name="value">in range [5 .. 50]</param>
		double ValueToPosition(double value)
		{
			var y1 = Math.Log(5);
			var y2 = Math.Log(50);

			var x1 = 0;
			var x2 = 100;

			var depth = (y2 - y1) / (x2 - x1);

			// Inverse of PositionToValue, so 15.81 gives about 50. The value must be positive for
			// Math.Log.
			return (Math.Log(value) - y1) / depth + x1;
		}

        private void DrawHighlight(Context ctx, Rectangle dirtyRect)
		{
			if (__x______xx__xxxxx_x_x_ == null)
			{
				return;
			}

			if (WidgetLayout.IsVisibleOnScreen(__x______xx__xxxxx_x_x_) == false)
			{
				return;
			}

			// Target bounds are made relative to the window being drawn, then padded differently
			// for each widget type.
			var bounds = AppSettings.Screen.GetWidgetBounds(__x______xx__xxxxx_x_x_);
			if(bounds.IsEmpty)
			{
				return;
			}

			var windowBounds = AppSettings.Screen.GetWidgetBounds(__x_x_______x_______x);
			bounds.X -= windowBounds.X;
			bounds.Y -= windowBounds.Y;

			if(__x______xx__xxxxx_x_x_.GetType() == typeof(LabeledCheckBox))
			{
				bounds = bounds.Inflate(4, 2);
			}
			else if(__x______xx__xxxxx_x_x_.GetType() == typeof(FixedLabel))
			{
				bounds = bounds.Inflate(4, -3);
			}
			else if(__x______xx__xxxxx_x_x_.GetType() == typeof(HBox))
			{
				bounds = bounds.Inflate(4, 0);
				bounds = bounds.Offset(0, 2);
			}

			// Tween.Linear takes the elapsed time minus three seconds, so its input starts at zero
			// when StartHighlightTimer begins redrawing.
			double value = WelreLio.Animation.Tween.
				Linear((DateTime.UtcNow - __x_x_x_x_x__xx__x_xxx__).TotalSeconds - 3, 1, -1, 1);

			ctx.RoundRectangle(bounds, 4);
			ctx.SetColor(
				WidgetLayout.WithAlpha(ThemeColors.Highlight, value));
			ctx.Fill();
		}

		void StartHighlightTimer()
		{
			Xwt.Application.TimeoutInvoke(50, delegate()
			{
				var delta = DateTime.UtcNow - __x_x_x_x_x__xx__x_xxx__;
				// For the first three seconds the timer keeps ticking without redrawing. From
				// three to four seconds it redraws every 50 ms for the fade. After that it clears
				// the target and stops by returning false.
				if(delta.TotalSeconds < 3)
				{
					return true;
				}
				else if(delta.TotalSeconds > 4)
				{
					ClearHighlight();
					return false;
				}
				else
				{
					__x_x_______x_______x.QueueDraw();
					return true;
				}
			});
		}

		void ClearHighlight()
		{
			// Clearing the target makes DrawHighlight return early on the queued redraw, which
			// removes the rectangle.
			__x______xx__xxxxx_x_x_ = null;
			__x_x_______x_______x.QueueDraw();
		}
	} // class OptionsPanel
} // namespace WelreLio.NotesEditor
