/*
 * Builds and maintains the groups. AddGroup creates a header row with an expand button and three
 * options, plus one child row per item, and wires the header options to SelectColumn and the
 * button to ToggleGroup. When a group collapses, GetSelectedColumns reads the children's option
 * states and SetGroupHeaderState mirrors them on the header before RebuildList redraws.
 * CollectChoices later reads each child's first selected option into a Guid-keyed dictionary, and
 * Decode produces the logger name and icon paths held in the static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _xx_xxx__xxx_xx_x_x_xx__
	{
		/// <summary>
		/// Column is 0 to 2, offset by one because cell 0 holds the title; the call reaches each
		/// child's option in that column, not the header option itself.
		/// </summary>
		private void SelectColumn(int groupIndex, int column)
		{
			foreach (var child in groups[groupIndex]._xxx___xxx_xxx_x______xx)
			{
				((__x________x__xxxxxxx___)((_x__xx__xx__x_x_xxx___)child.__x___x_x_xxxx___xxx_xx[column + 1]).___xxx__x__x__xxxx_x_xxx)._x__xx_x__x__xx_x__xxxxx();
			}
		}

		/// <summary>
		/// Each child contributes at most the first of its options in the __x_xxx___x_____xx___xx
		/// state, and each column appears once, in the order first met. Example: children matching
		/// in columns 2, 2 and 0 give [2, 0]; with no matches the list is empty. Once all three
		/// columns are found, the rest are skipped.
		/// </summary>
		private List<__xxxxxxx__xx__xxx__x___> GetSelectedColumns(int groupIndex)
		{
			var selectedColumns = new List<__xxxxxxx__xx__xxx__x___>();
			foreach (var child in groups[groupIndex]._xxx___xxx_xxx_x______xx)
			{
				var cells = child.__x___x_x_xxxx___xxx_xx;
				for (var column = 0; column < 3; column++)
				{
					if (((__x________x__xxxxxxx___)((_x__xx__xx__x_x_xxx___) cells[column + 1]).___xxx__x__x__xxxx_x_xxx).____x_x__x______xxxxxx_ == ___xx____xxxxx_xx_xx__xx.__x_xxx___x_____xx___xx)
					{
						if (!selectedColumns.Contains((__xxxxxxx__xx__xxx__x___)column))
						{
							selectedColumns.Add((__xxxxxxx__xx__xxx__x___)column);
						}
						if (selectedColumns.Count >= 3)
						{
							return selectedColumns;
						}
						break;
					}
				}
			}

			return selectedColumns;
		}

		/// <summary>
		/// Exactly one column gets the same state the children use and the others
		/// __x__xx_______xx__xx. Any other count marks listed columns __x__x___x___x_____xxx_ and
		/// the rest __x__xx_______xx__xx, so an empty list clears all three.
		/// </summary>
		private void SetGroupHeaderState(int groupIndex, List<__xxxxxxx__xx__xxx__x___> selectedColumns, bool notify = false)
		{
			var groupCells = groups[groupIndex].__x___x_x_xxxx___xxx_xx;

			if (selectedColumns.Count == 1) {
				for (var column = 0; column < 3; column++) {
					var option = (__x________x__xxxxxxx___) ((_x__xx__xx__x_x_xxx___) groupCells[column + 1]).___xxx__x__x__xxxx_x_xxx;
					if (column == (int)selectedColumns[0]) {
						option.____x_x__x______xxxxxx_ = ___xx____xxxxx_xx_xx__xx.__x_xxx___x_____xx___xx;
					} else {
						option.____x_x__x______xxxxxx_ = ___xx____xxxxx_xx_xx__xx.__x__xx_______xx__xx;
					}
				}
				return;
			}
			for (var column = 0; column < 3; column++) {
				var option = (__x________x__xxxxxxx___) ((_x__xx__xx__x_x_xxx___) groupCells[column + 1]).___xxx__x__x__xxxx_x_xxx;
				if (selectedColumns.Contains((__xxxxxxx__xx__xxx__x___)column)) {
					option.____x_x__x______xxxxxx_ = ___xx____xxxxx_xx_xx__xx.__x__x___x___x_____xxx_;
				} else {
					option.____x_x__x______xxxxxx_ = ___xx____xxxxx_xx_xx__xx.__x__xx_______xx__xx;
				}
			}
		}

		/// <summary>
		/// Items maps each Guid to its display text; defaultColumn goes to every option set built
		/// here, header and children alike.
		/// </summary>
		private void AddGroup(Dictionary<Guid, string> items, string groupTitle, bool allowSecondOption, int defaultColumn)
		{
			// An empty set adds no group, so its title gets no row, no expandedGroups entry and no
			// result entries.
			if (items.Count <= 0) {
				return;
			}

			var groupOptions = new ___x____xxx__x_xx__xx_x_(3, defaultColumn).___xx__x_xx_x_x_x__x__xx;

			if (!allowSecondOption) {
				HideOption(groupOptions[1]);
			}

			// Read before groups.Add, so it equals the index this group gets there; the handlers
			// below capture it.
			var groupIndex = groups.Count;

		    for (var optionIndex = 0; optionIndex < groupOptions.Count; optionIndex++) {
				switch (optionIndex) {
					case 0:
						groupOptions[optionIndex]._x_xxxx______x_xx___xxxx +=
							(sender, e) => SelectColumn(groupIndex, 0);
						break;
					case 1 when !allowSecondOption:
						break;
					case 1:
						groupOptions[optionIndex]._x_xxxx______x_xx___xxxx +=
							(sender, e) => SelectColumn(groupIndex, 1);
						break;
				    case 2:
				        groupOptions[optionIndex]._x_xxxx______x_xx___xxxx +=
			                (sender, e) => SelectColumn(groupIndex, 2);
			            break;
				}
		    }

		    var header = new HBox();

		    var expandButton = new _xx__xx_____xxxx_(collapsedIcon, ButtonStyle.AlwaysBorderless);

		    // The button must stay the first child and the label the second, since RebuildList and
		    // ApplyChoices read Children[1] as the title.
		    header.PackStart(expandButton);

			expandButton._x_xxxx______x_xx___xxxx +=
					(sender, e) => ToggleGroup(groupTitle, expandButton, groupIndex);


			var titleLabel = new _x_x__xxxx_x_xx_xx_x____(groupTitle);
			header.PackStart(titleLabel);

			var groupCells = new List<Widget> {
				new _x__xx__xx__x_x_xxx___(header, 0,
					_x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x.____xxx_x_x_x__xxx_x_xxx, -1, 5),
				new _x__xx__xx__x_x_xxx___(groupOptions[0], 0,
					_x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x._xxx_x___x____xx___x_xx, OptionColumnWidth, 5),
				new _x__xx__xx__x_x_xxx___(groupOptions[1], 0,
					_x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x._xxx_x___x____xx___x_xx, OptionColumnWidth, 5),
				new _x__xx__xx__x_x_xxx___(groupOptions[2], 0,
					_x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x._xxx_x___x____xx___x_xx, OptionColumnWidth, 5)
			};
			// A group with exactly one item starts expanded. Dictionary.Add throws on a title
			// already present, so group titles must differ.
			expandedGroups.Add(groupTitle, items.Count == 1);

			var group = new ___x___xx_x_x_x_x_x_x___<List<Widget>>(groupCells);
		    groups.Add(group);

		    expandButton._x__x_____x__x_xxx_xxx_ = expandedGroups[groupTitle] ? expandedIcon : collapsedIcon;

		    foreach (var item in items) {
			    var options =
				    new ___x____xxx__x_xx__xx_x_(3, defaultColumn).___xx__x_xx_x_x_x__x__xx;

			    if (!allowSecondOption) {
				    HideOption(options[1]);
			    }

			    // Child rows have five cells: indented title, three options and a label with the
			    // Guid text; RebuildList places only the first four.
			    var itemCells =
			        new List<Widget>() {
			            new _x__xx__xx__x_x_xxx___(
							new _x_x__xxxx_x_xx_xx_x____(item.Value)
							, OptionIndentation, _x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x.____xxx_x_x_x__xxx_x_xxx, -1, 5),
			            new _x__xx__xx__x_x_xxx___(options[0], 0,
			                _x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x._xxx_x___x____xx___x_xx, -1, 5),
			            new _x__xx__xx__x_x_xxx___(options[1], 0,
			                _x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x._xxx_x___x____xx___x_xx, -1, 5),
			            new _x__xx__xx__x_x_xxx___(options[2], 0,
			                _x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x._xxx_x___x____xx___x_xx, -1, 5),
			            new _x_x__xxxx_x_xx_xx_x____(item.Key.ToString())
			        };

				group._xxx___xxx_xxx_x______xx.Add(new ___x___xx_x_x_x_x_x_x___<List<Widget>>(itemCells));
			}
		}

		/// <summary>
		/// On collapse the header options are refreshed from the children before RebuildList shows
		/// them.
		/// </summary>
		private void ToggleGroup(string groupTitle, _xx__xx_____xxxx_ expandButton, int groupIndex)
		{
		    expandedGroups[groupTitle] = !expandedGroups[groupTitle];
		    expandButton._x__x_____x__x_xxx_xxx_ = expandedGroups[groupTitle] ? expandedIcon : collapsedIcon;

			if (!expandedGroups[groupTitle]) {
				var selectedColumns = GetSelectedColumns(groupIndex);
				SetGroupHeaderState(groupIndex, selectedColumns, false);
			}

			RebuildList();
		}

		/// <summary>
		/// With opacity 0 the option keeps its cell, so the column stays in place while it shows
		/// nothing and takes no input.
		/// </summary>
		private void HideOption(__x________x__xxxxxxx___ option)
		{
			option.Opacity = 0;
			option.Sensitive = false;
		}

		/// <summary>
		/// Adds one entry per child with a selected option, keyed by the Guid parsed from cell 4;
		/// the value is the 1-based cell column, unlike the 0-based columns of GetSelectedColumns.
		/// The first selected column wins, and column 2 counts only with allowSecondOption.
		/// Guid.Parse throws on non-Guid text, and Add throws if one Guid reaches the same
		/// dictionary twice, even from two groups.
		/// </summary>
		private void CollectChoices(Dictionary<Guid, __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_> choices, ___x___xx_x_x_x_x_x_x___<List<Widget>> group, bool allowSecondOption)
		{
			for (var childIndex = 0; childIndex < group._xxx___xxx_xxx_x______xx.Count; childIndex++) {
				var cells = group._xxx___xxx_xxx_x______xx[childIndex].__x___x_x_xxxx___xxx_xx;
				for (var column = 1; column < ColumnCount; column++) {
					bool selected;
					switch (column) {
						case 1:
						case 3:
							selected = ((__x________x__xxxxxxx___)((_x__xx__xx__x_x_xxx___)cells[column]).___xxx__x__x__xxxx_x_xxx).____x_x__x______xxxxxx_ == ___xx____xxxxx_xx_xx__xx.__x_xxx___x_____xx___xx;
							break;
						case 2:
							selected = allowSecondOption && ((__x________x__xxxxxxx___)((_x__xx__xx__x_x_xxx___)cells[column]).___xxx__x__x__xxxx_x_xxx).____x_x__x______xxxxxx_ == ___xx____xxxxx_xx_xx__xx.__x_xxx___x_____xx___xx;
							break;
						default:
							Logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("£\u0093`tc\u007FB\\JR\u001D'$>,\r\tN\u001C\u0012çïé¢¿Ý\u009DÉ", "+Õk\u008A\u0089í«"), new object[] { column }), 462);
							selected = false;
							break;
					}

					if (selected) {
						choices.Add(Guid.Parse(((Label)cells[4]).Text), (__xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_)column);
						break;
					}
				}
			}
		}

		/// <summary>
		/// XORs each character with (seed + 7 * index) % 255, where seed is the sum of the key's
		/// first four characters, so the key needs at least four. Example: with seed 100, index 1
		/// uses 107 and index 36 uses 352 % 255 = 97. Running it again with the same key restores
		/// the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);

			var chars = text.ToCharArray();

			for (var index = 0; index < chars.Length; index++) {
				chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
			}

			return new string(chars);
		}

		private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(Decode("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¥\u009Dw\u007FwZOIHYU >\u00151>\n\u0002\u0013", ""));

		private static readonly string ExpandedIconPath = Decode("\u0095\u00A0ª\u0094¯\u0085\u0082\u009C×Em|}iK[\u001Cp-&)0/M(\u0004\u000C\u000BéãçµçÑÀÖÐ¡\u008D¡¨\u008E\u009FÂ\u0099\u008D`b=jOO", "");

		private static readonly string CollapsedIconPath = Decode("ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006f[\\#.!w\"\u0012\u001A\u0001\u0013íù¿ÝçÖÌÚß\u0083»¢¸©È\u008F\u009F\u0095qlt9nKK", "¹U\u0001§É{w\u008FÇà");

		/// <summary>
		/// Space below the description label.
		/// </summary>
		private static readonly int LabelMargin = 5;

		/// <summary>
		/// HeaderColor fills header cells, RebuildList alternates the row colours, and
		/// GroupBackgroundColor sits on listBox behind the scroll view.
		/// </summary>
		private static readonly Xwt.Drawing.Color HeaderColor = _x__xx__xx__xxxx_xx__x_._x_x_xxx_x_x_____xx___x;
		private static readonly Xwt.Drawing.Color EvenRowColor = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;
		private static readonly Xwt.Drawing.Color OddRowColor = _x__xx__xx__xxxx_xx__x_._x___xxxxxx____x___x___;

		private static readonly Xwt.Drawing.Color GroupBackgroundColor = _x__xx__xx__xxxx_xx__x_.Separator;
	}
}
