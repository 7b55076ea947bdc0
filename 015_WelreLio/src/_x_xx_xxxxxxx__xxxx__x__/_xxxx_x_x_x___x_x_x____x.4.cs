/*
 * Builds a panel of checkbox rows for thought types and link types read from a shared source,
 * pre-checking rows whose Id is in the given list, and keeps the thought-type rows consistent as
 * they are toggled. The constructor adds a header and rows for each non-empty collection, or a
 * single message label when both are empty. Thought-type rows are packed depth-first and indented
 * by depth, while link-type rows are a flat list. Each checkbox and its surrounding HBox send
 * clicks to a toggle handler, which reports the new state through a callback field and then
 * updates related rows found through the shared checkBoxes dictionary.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxxxx_x_x__x__xx_.___x__xxx__xx_x__x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx_xx_xx_xxx_xxxx_.___x__xx_x__x_xx;
using WelreLio._xx_xx_xx_xxx_xxxx_.__xx__x__x___xx;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio.__xxx_x_xxxx_____x_xxx_._x____xx_____x__xxx_;
using WelreLio.__xxx_x_xxxx_____x_xxx_._x_x_x_xx___xxx__xx_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	public partial class _xxxx_x_x_x___x_x_x____x : VBox
	{
		private partial class _x_x_x_x__xxx__xx___ : _x____xxx_xx_xxxxx_x__x_
		{
			/// <summary>
			/// Shared by root, thought-type and link-type rows and keyed by Id. It catches
			/// duplicate ids and lets the toggle handler find the checkbox of any related node.
			/// </summary>
			private Dictionary<Guid, CheckBox> checkBoxes = new Dictionary<Guid, CheckBox>();

			/// <summary>
			/// Matches what OnThoughtTypeToggled passes: the id, the node (null for the root row)
			/// and whether the box is now On.
			/// </summary>
			public delegate void SelectThoughtType(Guid thoughtTypeId, __xx___xxxx__xx___x_xx_<_xx__x_x_x_x___xx__> node, bool selected);

			public delegate void SelectLinkType(__xx___xxxx__xx___x_xx_<_xx_x_x__xxxx_x_x___x__x> node, bool selected);

			/// <summary>
			/// selectedIds is stored as a reference, not copied, before any row is built, because
			/// every row reads it to set its starting state.
			/// </summary>
			public _x_x_x_x__xxx__xx___(Widget parent, List<Guid> selectedIds)
				: base(parent, true)
			{
				__xxx______x________x__x = selectedIds;
				var thoughtTypes = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxxx__x__x___xx_xxx____.__x____xxx_xxxx_xx_xx__).__x_x_xx__x__x___x___xx();
				var linkTypes = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxxx__x__x___xx_xxx____.__x____xxx_xxxx_xx_xx__)._xxx_____x_x__xxx____();
				if (thoughtTypes.__x___x__x_x_x____xxxxxx._x_x__x_xxxxx_xx_x_xx___.Count > 0)
				{
					_x__x_x_x_xxx_xx_x__x__.PackStart(new ____xx_x______x_xx__x_(_xxx_xxxx_x____xx_x____.GetText(Decode("", "j\"÷\u0003G\"{"), 0, false))
					{
						BackgroundColor = _xxxxx_x_x_xx___xxxx.__xx__xx__x_xxxx_xx_xx
					});
					// The root row is registered before the tree rows, so a tree node whose Id
					// equals the root constant would be logged and skipped.
					AddRootThoughtTypeRow();
					AddThoughtTypeRows(thoughtTypes.__x___x__x_x_x____xxxxxx._x_x__x_xxxxx_xx_x_xx___, 0);
				}
				if (linkTypes.__x___x__x_x_x____xxxxxx._x_x__x_xxxxx_xx_x_xx___.Count > 0)
				{
					_x__x_x_x_xxx_xx_x__x__.PackStart(new ____xx_x______x_xx__x_(_xxx_xxxx_x____xx_x____.GetText(Decode("", "u\u0016k\\ú"), 0, false))
					{
						BackgroundColor = _xxxxx_x_x_xx___xxxx.__xx__xx__x_xxxx_xx_xx
					});
					AddLinkTypeRows(linkTypes.__x___x__x_x_x____xxxxxx._x_x__x_xxxxx_xx_x_xx___);
				}
				// A message label is shown only when both collections are empty.
				if (thoughtTypes.__x___x__x_x_x____xxxxxx._x_x__x_xxxxx_xx_x_xx___.Count == 0 && linkTypes.__x___x__x_x_x____xxxxxx._x_x__x_xxxxx_xx_x_xx___.Count == 0)
				{
					_x__x_x_x_xxx_xx_x__x__.PackStart(new ____xx_x______x_xx__x_(_xxx_xxxx_x____xx_x____.GetText(Decode("r#>':\u0005\u000C^9\u0011ÑõãÿÒí×ßÎ°", "¤\u009F÷\u0003¹úv\u000B4"), 0, false))
					{
						TextColor = _xxxxx_x_x_xx___xxxx.__x__xxx__xx_____xxx____
					});
				}
			}

			/// <summary>
			/// Adds an unindented row for the root constant. Its toggles pass a null node, so
			/// OnThoughtTypeToggled raises the callback and changes no other rows.
			/// </summary>
			private void AddRootThoughtTypeRow()
			{
				HBox hBox = new HBox();
				CheckBox checkBox = new _xx__xx_xxx__xxxx_____xx(_xxx_xxxx_x____xx_x____.GetText(Decode("", ""), 0, false));
				if (__xxx______x________x__x.Contains(_x_x_x_x___xx_____xxxxx._x_x_x__xxx______xx_))
				{
					checkBox.State = CheckBoxState.On;
				}
				checkBox.Clicked += delegate
				{
					OnThoughtTypeToggled(_x_x_x_x___xx_____xxxxx._x_x_x__xxx______xx_, null, checkBox);
				};
				// A press anywhere on the row flips the box and calls the handler directly.
				// Handled marks the press as consumed, and an insensitive box ignores the press,
				// just as it blocks its own clicks.
				hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
				{
					e.Handled = true;
					if (checkBox.Sensitive)
					{
						if (checkBox.State == CheckBoxState.On)
						{
							checkBox.State = CheckBoxState.Off;
						}
						else
						{
							checkBox.State = CheckBoxState.On;
						}
						OnThoughtTypeToggled(_x_x_x_x___xx_____xxxxx._x_x_x__xxx______xx_, null, checkBox);
					}
				};
				hBox.PackStart(checkBox);
				checkBoxes.Add(_x_x_x_x___xx_____xxxxx._x_x_x__xxx______xx_, checkBox);
				_x__x_x_x_xxx_xx_x__x__.PackStart(hBox);
			}

			/// <summary>
			/// A node's row is packed before its children's rows, so the panel follows tree order.
			/// When checkedByParent is true, each descendant that is not itself selected starts On
			/// and insensitive.
			/// </summary>
			private void AddThoughtTypeRows(List<__xx___xxxx__xx___x_xx_<_xx__x_x_x_x___xx__>> nodes, int depth, bool checkedByParent = false)
			{
				foreach (__xx___xxxx__xx___x_xx_<_xx__x_x_x_x___xx__> node in nodes)
				{
					// A duplicate id is logged and skipped, and its whole subtree is never
					// visited.
					if (checkBoxes.ContainsKey(node._xxxx______xxx_____xx__x.Id))
					{
						___x_xx_xxx____xx_xxxxx_._xxxx_xx_x_x__x_x(__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("", "") + $"{node._xxxx______xxx_____xx__x.Id}" + Decode("´¶\u0082", "/£;\u0086\u009C") + node._xxxx______xxx_____xx__x.Name));
						continue;
					}
					HBox hBox = new HBox();
					CheckBox checkBox = new _xx__xx_xxx__xxxx_____xx(node._xxxx______xxx_____xx__x.__xxx_xxxx_x_xxx___x__x_);
					// For example, depth 0 gives no margin, and depth 3 gives three times
					// _xxxx_x_x_x___x_x_x____x._xxx_x_x_xx_xx___x_.
					checkBox.MarginLeft = (double)(depth * _xxxx_x_x_x___x_x_x____x._xxx_x_x_xx_xx___x_);
					if (__xxx______x________x__x.Contains(node._xxxx______xxx_____xx__x.Id))
					{
						checkBox.State = CheckBoxState.On;
						// Ancestors were packed earlier in this walk, so their boxes already exist
						// and are set to Mixed. TryGetValue skips any ancestor that has no row.
						foreach (__xx___xxxx__xx___x_xx_<_xx__x_x_x_x___xx__> ancestor in node._x___xx__x_x_xx__x__xx())
						{
							if (checkBoxes.TryGetValue(ancestor._xxxx______xxx_____xx__x.Id, out var value))
							{
								value.State = CheckBoxState.Mixed;
							}
						}
					}
					else if (checkedByParent)
					{
						checkBox.State = CheckBoxState.On;
						checkBox.Sensitive = false;
					}
					checkBox.Clicked += delegate
					{
						OnThoughtTypeToggled(node._xxxx______xxx_____xx__x.Id, node, checkBox);
					};
					hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
					{
						e.Handled = true;
						if (checkBox.Sensitive)
						{
							if (checkBox.State == CheckBoxState.On)
							{
								checkBox.State = CheckBoxState.Off;
							}
							else
							{
								checkBox.State = CheckBoxState.On;
							}
							OnThoughtTypeToggled(node._xxxx______xxx_____xx__x.Id, node, checkBox);
						}
					};
					hBox.PackStart(checkBox);
					checkBoxes.Add(node._xxxx______xxx_____xx__x.Id, checkBox);
					_x__x_x_x_xxx_xx_x__x__.PackStart(hBox);
					// Passing true makes the children inherit the On state, which then carries on
					// down the subtree through the same check.
					if (checkBox.State == CheckBoxState.On)
					{
						AddThoughtTypeRows(node._x_x__x_xxxxx_xx_x_xx___, depth + 1, true);
					}
					else
					{
						AddThoughtTypeRows(node._x_x__x_xxxxx_xx_x_xx___, depth + 1);
					}
				}
			}

			/// <summary>
			/// Link types get no indentation, no recursion and no cascading. Because they share
			/// checkBoxes with thought types, an id already used by a thought-type row is logged
			/// and skipped.
			/// </summary>
			private void AddLinkTypeRows(List<__xx___xxxx__xx___x_xx_<_xx_x_x__xxxx_x_x___x__x>> nodes)
			{
				foreach (__xx___xxxx__xx___x_xx_<_xx_x_x__xxxx_x_x___x__x> node in nodes)
				{
					if (checkBoxes.ContainsKey(node._xxxx______xxx_____xx__x.Id))
					{
						___x_xx_xxx____xx_xxxxx_._xxxx_xx_x_x__x_x(__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("", "V¦\u0083O\u001A") + $"{node._xxxx______xxx_____xx__x.Id}" + Decode("", "ybÎ\u0086QM9q") + node._xxxx______xxx_____xx__x.Name));
						continue;
					}
					HBox hBox = new HBox();
					CheckBox checkBox = new _xx__xx_xxx__xxxx_____xx(node._xxxx______xxx_____xx__x.__xxx_xxxx_x_xxx___x__x_);
					if (__xxx______x________x__x.Contains(node._xxxx______xxx_____xx__x.Id))
					{
						checkBox.State = CheckBoxState.On;
					}
					checkBox.Clicked += delegate
					{
						OnLinkTypeToggled(node, checkBox);
					};
					hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
					{
						e.Handled = true;
						if (checkBox.Sensitive)
						{
							if (checkBox.State == CheckBoxState.On)
							{
								checkBox.State = CheckBoxState.Off;
							}
							else
							{
								checkBox.State = CheckBoxState.On;
							}
							OnLinkTypeToggled(node, checkBox);
						}
					};
					hBox.PackStart(checkBox);
					checkBoxes.Add(node._xxxx______xxx_____xx__x.Id, checkBox);
					_x__x_x_x_xxx_xx_x__x__.PackStart(hBox);
				}
			}

			/// <summary>
			/// By the time this runs, the box's State has already been flipped by its own click or
			/// by the row handler. The callback therefore receives the new state before any related
			/// rows are updated.
			/// </summary>
			private void OnThoughtTypeToggled(Guid thoughtTypeId, __xx___xxxx__xx___x_xx_<_xx__x_x_x_x___xx__> node, CheckBox checkBox)
			{
				if (__xx_xx_x_x___x___xxx___ != null)
				{
					__xx_xx_x_x___x___xxx___(thoughtTypeId, node, checkBox.State == CheckBoxState.On);
				}
				if (node == null)
				{
					return;
				}
				// Checking a node marks each node from _x___xx__x_x_xx__x__xx() Mixed.
				if (checkBox.State == CheckBoxState.On)
				{
					foreach (__xx___xxxx__xx___x_xx_<_xx__x_x_x_x___xx__> ancestor in node._x___xx__x_x_xx__x__xx())
					{
						if (checkBoxes.TryGetValue(ancestor._xxxx______xxx_____xx__x.Id, out var value))
						{
							value.State = CheckBoxState.Mixed;
						}
					}
				}
				else
				{
					// An ancestor is turned Off only when none of its children is On or Mixed. For
					// example, take parent P with children A and B: unchecking A while B is Off
					// sets P Off, but if B is On, P keeps its state.
					foreach (__xx___xxxx__xx___x_xx_<_xx__x_x_x_x___xx__> ancestor in node._x___xx__x_x_xx__x__xx())
					{
						var flag = true;
						foreach (__xx___xxxx__xx___x_xx_<_xx__x_x_x_x___xx__> sibling in ancestor._x_x__x_xxxxx_xx_x_xx___)
						{
							if (checkBoxes.TryGetValue(sibling._xxxx______xxx_____xx__x.Id, out var value2) && value2.State != CheckBoxState.Off)
							{
								flag = false;
								break;
							}
						}
						if (flag && checkBoxes.TryGetValue(ancestor._xxxx______xxx_____xx__x.Id, out var value3))
						{
							value3.State = CheckBoxState.Off;
						}
					}
				}
				// Only direct children are updated here. Each copies the new state and is
				// insensitive while On and sensitive otherwise; deeper rows are not visited.
				foreach (__xx___xxxx__xx___x_xx_<_xx__x_x_x_x___xx__> child in node._x_x__x_xxxxx_xx_x_xx___)
				{
					if (checkBoxes.TryGetValue(child._xxxx______xxx_____xx__x.Id, out CheckBox value4))
					{
						value4.State = checkBox.State;
						if (checkBox.State == CheckBoxState.On)
						{
							value4.Sensitive = false;
						}
						else
						{
							value4.Sensitive = true;
						}
					}
				}
			}

			/// <summary>
			/// This only forwards the node and its new state to the callback, so no other rows
			/// change.
			/// </summary>
			private void OnLinkTypeToggled(__xx___xxxx__xx___x_xx_<_xx_x_x__xxxx_x_x___x__x> node, CheckBox checkBox)
			{
				if (___x____x_xxxxxx_x___x__ != null)
				{
					___x____x_xxxxxx_x___x__(node, checkBox.State == CheckBoxState.On);
				}
			}

			/// <summary>
			/// Each character is XORed with (c + i * 7) % 255, where c is the sum of the first four
			/// key characters, so key needs at least four characters. For example, with c = 100,
			/// index 2 uses the mask 114. Since XOR undoes itself, decoding the result again with
			/// the same key gives back the input.
			/// </summary>
			private static string Decode(string text, string key)
			{
				char c = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] array = text.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = (char)(array[i] ^ (c + i * 7) % 255);
				}
				return new string(array);
			}
		}

		private partial class ___x_____xx_x___x_xx___x : _x____xxx_xx_xxxxx_x__x_
		{
			public SelectTag _x___xxx__xx_xx_x_x____x;
		}
	}
}
