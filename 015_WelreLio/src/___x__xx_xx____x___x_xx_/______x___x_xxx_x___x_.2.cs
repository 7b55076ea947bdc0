/*
 * Builds the contents of a tag filter popup: a root row followed by one indented row per tag,
 * walked depth-first from a tag tree, each row starting as None, Included or Excluded according to
 * the two Guid lists passed in. Clicking a row cycles its state and reports the change with the
 * row, the shared row list and a by-user flag. The root row and the tag rows exclude each other:
 * including the root resets every tag row, and including any tag resets the root. Rows are capped
 * at a limit, and a disabled notice row comes first when the tree holds more tags than that. With
 * no tags, a single label is shown instead.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public partial class ______x___x_xxx_x___x_ : Xwt.VBox
	{
		private partial class _xxxxxx_xxxxx_xxxxx_x_x : ______x___x_xxx_x___x_._xx_x_x_xxxx__x____x___
		{
			/// <summary>
			/// Its parameters match what every row handler passes on: the changed row, the list of
			/// all tag rows (the root row excluded) and whether a click caused the change.
			/// </summary>
			public delegate void SelectTag(
				TagRow row,
				List<TagRow> rows,
				bool byUser
			);

			public _xxxxxx_xxxxx_xxxxx_x_x(
				Widget anchor,
				List<Guid> includedTagIds,
				List<Guid> excludedTagIds
			)
			: base(anchor, true)
			{
				TagRow rootRow;
				List<TagRow> rows;
				// The returned object supplies the total tag count, used for the checks below, and
				// a root node whose children are walked by AddTagRows.
				_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__xx___xxx__x_xx_xx_xxx_ tags = ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx).___x_x_________x__x_xx__();

				if (tags._xxxx_xx_xxx____xx > 0)
				{
					// The notice row is built from the limit and the real count. It has a default
					// tag object and depth 0, and is disabled so clicks never reach it.
					if (tags._xxxx_xx_xxx____xx > ______x___x_xxx_x___x_.__xxx___x_xx_x__xx__xx__)
					{
						string message = string.Format(___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¬\u008D\u009C\u0085\u009Cbi=^H[_Z\\=\"<>-\u0006\u00164\u0011ìÿÿìÐÀùÕÜ±", ""), 0, false), ______x___x_xxx_x___x_.__xxx___x_xx_x__xx__xx__, tags._xxxx_xx_xxx____xx);
						TagRow overflowRow = new TagRow(new _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_(), TagRow.TagState.None, 0, message);
						overflowRow.Sensitive = false;
						overflowRow.BackgroundColor = ___xx__x_x____x___x_x__._xxxxx__x_x_____x_x_xx__;
						___x_x_xx____x_x___xxxx_.PackStart(overflowRow);
					}

					// Collects only tag rows. Its count is the value checked against the limit, so
					// the root and notice rows never count toward it.
					rows = new List<TagRow>();
					if (includedTagIds.Contains(_xx__x_x__xx_x___x_xx_.___xx_x______x_xx___xx_x.____x_x_xxx_x_______x))
					{
						rootRow = new TagRow(null, TagRow.TagState.Included, 0);
					}
					else if (excludedTagIds.Contains(_xx__x_x__xx_x___x_xx_.___xx_x______x_xx___xx_x.____x_x_xxx_x_______x))
					{
						rootRow = new TagRow(null, TagRow.TagState.Excluded, 0);
					}
					else
					{
						rootRow = new TagRow(null, TagRow.TagState.None, 0);
					}
					___x_x_xx____x_x___xxxx_.PackStart(rootRow);
					// Resetting the tag rows raises their own handlers with byUser false. Their
					// State is then None, so they do not reset the root again, and the loop ends
					// after one pass.
					rootRow.StateChanged += delegate(bool byUser)
					{
						if (rootRow.State == TagRow.TagState.Included)
						{
							foreach (TagRow row in rows)
							{
								row.Reset();
							}
						}
						_x___x_x_____xx__x___x(rootRow, rows, byUser);
					};
					AddTagRows(tags._xxxx____xxxx_x__xx_x__x.___x___x_xx_x_xx__x_x__x, 0, includedTagIds, excludedTagIds, rows, rootRow);
					// Returning here keeps the empty-tree label below from being added.
					return;
				}
				___x_x_xx____x_x___xxxx_.PackStart(new ___xx__x_xx__xxxx__x(___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ">~SÔ¡{Ä\u0092"), 0, false)) {TextColor = ___xx__x_x____x___x_x__._x_xx___x_____x_______x_});
			}

			/// <summary>
			/// Walks the tree in pre-order, adding each node's row before its children's at depth +
			/// 1. Each level returns once the limit is reached, and the enclosing loops return on
			/// their next check. With a limit of 3 and a tree A(B, C), D, rows end as A, B, C and D
			/// is never added.
			/// </summary>
			private void AddTagRows(List<_x_______xxx_xxx__x_x_.___xx____x_x___x_xx_____<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>> nodes, int depth, List<Guid> includedTagIds, List<Guid> excludedTagIds, List<TagRow> rows, TagRow rootRow)
			{
				foreach (_x_______xxx_xxx__x_x_.___xx____x_x___x_xx_____<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_> node in nodes)
				{
					TagRow row;
					if (rows.Count >= ______x___x_xxx_x___x_.__xxx___x_xx_x__xx__xx__)
					{
						return;
					}

					_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ tag = node._xxxxxx_xxxxx_____xx__;
					if (includedTagIds.Contains(tag.Id))
					{
						row = new TagRow(tag, TagRow.TagState.Included, depth);
					}
					else if (excludedTagIds.Contains(tag.Id))
					{
						row = new TagRow(tag, TagRow.TagState.Excluded, depth);
					}
					else
					{
						row = new TagRow(tag, TagRow.TagState.None, depth);
					}
					___x_x_xx____x_x___xxxx_.PackStart(row);
					rows.Add(row);
					// The handler captures this iteration's row variable, which is declared inside
					// the loop. Each handler therefore sees its own row.
					row.StateChanged += delegate(bool byUser)
					{
						if (row.State == TagRow.TagState.Included)
						{
							// Root's Reset fires its handler with byUser false. Root is then None,
							// so the tag rows are left alone.
							rootRow.Reset();
						}
						_x___x_x_____xx__x___x(row, rows, byUser);
					};
					AddTagRows(node.___x___x_xx_x_xx__x_x__x, depth + 1, includedTagIds, excludedTagIds, rows, rootRow);
				}
			}

			private static string Unscramble(string text, string key)
			{
				// Only the first four key characters feed the seed. The loop then XORs each
				// character with (seed + 7 × index) mod 255.
				char a = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] @as = text.ToCharArray();
				for (int by = 0; by < @as.Length; by++)
				{
					@as[by] = (char)(@as[by] ^ ((a + (by * 7)) % 255));
				}
				return new string(@as);
			}

		}

		private class TagRow : HBox
		{
			public delegate void StateChange(bool byUser);

			/// <summary>
			/// A null Tag marks the root row, which can only be None or Included.
			/// </summary>
			public enum TagState : int
			{
				None = 0,
				Included = 1,
				Excluded = 2
			}

			public StateChange StateChanged;
			public TagState State
			{
				get;
				private set;
			}

			public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ Tag
			{
				get;
				set;
			}

			private Label markLabel = new ___xx__x_xx__xxxx__x
			{WidthRequest = 8d};

			private Label nameLabel = new ___xx__x_xx__xxxx__x();

			public TagRow( 
				_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ tag,
				TagState state,
				int depth,
				string text = null)
			{
				markLabel.MarginLeft = 6;
				markLabel.MarginRight = 3;
				if (state == TagState.Included)
				{
					markLabel.Text = Unscramble("ò", "(nØj¶\ra¸");
				}
				else if (state == TagState.Excluded)
				{
					// Excluded marks shift one unit right, from margins 6/3 to 7/2. The total
					// stays 9, so the name labels stay lined up.
					markLabel.Text = Unscramble("∪", "½\u0011ë}\u001EÒ®Eâ&\u0008xz");
					markLabel.MarginLeft = 7;
					markLabel.MarginRight = 2;
				}
				PackStart(markLabel);
				// An explicit text wins over the tag's name. The localized default applies only
				// when both the tag and the text are null.
				if (tag == null &&
					text == null)
				{
					nameLabel.Text = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "ÇR)Vnì\u0086ýÝ"), 0, false);
				}
				else if (text != null)
				{
					nameLabel.Text = text;
				}
				else
				{
					nameLabel.Text = tag.__x_xx__x____xx_xxx__x_;
				}
				// Indents 16 units per tree level, so a tag at depth 2 gets a left margin of 32.
				nameLabel.MarginLeft = 16 * (depth);
				if (WelreLio.Core.ClientInfo.IsMacOs)
				{
					// On macOS the name label gets the same click handler as the row itself.
					nameLabel.ButtonPressed += OnButtonPressed;
				}
				PackStart(nameLabel);
				State = state;
				Tag = tag;
				ButtonPressed += OnButtonPressed;
			}

			/// <summary>
			/// Cycles None → Included → Excluded → None. The root row has a null Tag, so it goes
			/// straight from Included back to None. The event is marked handled, and StateChanged
			/// fires with byUser true.
			/// </summary>
			private void OnButtonPressed(object sender, ButtonEventArgs e)
			{
				e.Handled = true;
				if (State == TagState.None)
				{
					SetState(TagState.Included);
				}
				else if (State == TagState.Included && Tag != null)
				{
					SetState(TagState.Excluded);
				}
				else
				{
					SetState(TagState.None);
				}
				StateChanged(true);
			}

			/// <summary>
			/// Resets the margins first so that an earlier Excluded offset never carries over to
			/// another state. It does not raise StateChanged; callers do that themselves.
			/// </summary>
			public void SetState(TagState value)
			{
				State = value;
				markLabel.MarginLeft = 6;
				markLabel.MarginRight = 3;
				if (State == TagState.Included)
				{
					markLabel.Text = Unscramble("{", "");
					return;
				}
				if (State == TagState.Excluded)
				{
					markLabel.Text = Unscramble("⊕", "3\u001C\u00071ó±,!ý\u000EüÄ´ñJ\u009DÒ");
					markLabel.MarginLeft = 7;
					markLabel.MarginRight = 2;
					return;
				}
				markLabel.Text = "";
			}

			/// <summary>
			/// Does nothing on a row that is already None, so no event is raised. Otherwise it
			/// clears the mark and raises StateChanged with byUser false.
			/// </summary>
			public void Reset()
			{
				if (State == TagState.None)
				{
					return;
				}
				State = TagState.None;
				markLabel.Text = "";
				StateChanged(false);
			}

			private static string Unscramble(string text, string key)
			{
				char a = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] @as = text.ToCharArray();
				for (int by = 0; by < @as.Length; by++)
				{
					@as[by] = (char)(@as[by] ^ ((a + (by * 7)) % 255));
				}
				return new string(@as);
			}

		}

		private partial class _x___x___x_xx_x_xx___x_ : ______x___x_xxx_x___x_._xx_x_x_xxxx__x____x___
		{
			public SelectTime TimeSelected;
			private Button timeButton;

			/// <summary>
			/// The start and end pickers are internal, so code elsewhere in the assembly, such as
			/// the enclosing class, can reach them directly.
			/// </summary>
			internal ____x__xxx__xx___x___ startPicker;
			internal ____x__xxx__xx___x___ endPicker;
			internal _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x___x__x_____xx_x__xx timeRange;
		}
	}
}
