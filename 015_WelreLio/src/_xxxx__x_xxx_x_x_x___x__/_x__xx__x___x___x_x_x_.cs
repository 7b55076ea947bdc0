/*
 * Builds a checkbox list for choosing thought types and link types from the current brain, seeded
 * from a list of already selected ids and reporting each toggle through two callbacks. The
 * constructor reads both type trees and adds a header and rows for each non-empty tree, or a
 * single notice when both are empty. Thought types are added depth-first with indentation, so
 * ancestors always have checkboxes before their descendants. One dictionary holds every checkbox
 * by id, and the toggle handler uses it to set ancestors to Mixed or Off and copy state to direct
 * children.
 */
using System;
using System.Collections.Generic;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______;
using WelreLio.__x___x__._x_x_x_xx___x_;
using WelreLio.__x___x__.__x___x___x_x_xxx_xxx.___x_xx___xxx__;
using Xwt;
using LinkTypeInfo = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink;
using LinkTypeTree = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx___xx_x_xxx__xx__x__;
using ThoughtTypeInfo = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__;
using ThoughtTypeTree = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.____x_xxxx_x___x___xxxx_;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public partial class ___xx___x__x__x_xxxxx__x : VBox
	{
		private partial class _x__xx__x___x___x_x_x_ : _x_xxxx_xx_xx_x____x___
		{
			/// <summary>
			/// Callback for a thought-type row; thoughtType is null for the no-type row, and
			/// selected is true only when the box ends up On, so Mixed counts as not selected.
			/// </summary>
			public delegate void SelectThoughtType(Guid thoughtTypeId, _xx__xxx_xxx_xxxxx___x_x<ThoughtTypeInfo> thoughtType, bool selected);

			public delegate void SelectLinkType(_xx__xxx_xxx_xxxxx___x_x<LinkTypeInfo> linkType, bool selected);

			/// <summary>
			/// Shared by thought and link rows, so an id that appears in both trees is treated as a
			/// duplicate and gets only one row.
			/// </summary>
			private Dictionary<Guid, CheckBox> checkBoxes = new Dictionary<Guid, CheckBox>();

			public _x__xx__x___x___x_x_x_(Widget owner, List<Guid> selectedIds)
				: base(owner, true)
			{
				// The builders read this list to decide each row's initial state.
				___xx_x______x_x__xx_x_x = selectedIds;
				ThoughtTypeTree thoughtTypes = DesktopMainWindow.CurrentBrain.__x_xxxx_x___xxx_____x__();
				LinkTypeTree linkTypes = DesktopMainWindow.CurrentBrain.__x_x_x_x_x_xx_x_x___xxx();
				if (thoughtTypes._xxx______xxx_____x_.__x_xxxx___x_xxx__x__xx.Count > 0)
				{
					__x_xxxxx_xx___xxxx__x_x.PackStart(new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(DecodeString("", "\u0083¬ùO\u009f(ch8"), 0, false))
					{
						BackgroundColor = GuiColors._____xx_____x_xxx_______
					});
					// The no-type row exists only when there is at least one thought type.
					AddNoThoughtTypeCheckBox();
					AddThoughtTypeCheckBoxes(thoughtTypes._xxx______xxx_____x_.__x_xxxx___x_xxx__x__xx, 0, false);
				}
				if (linkTypes._xxx______xxx_____x_.__x_xxxx___x_xxx__x__xx.Count > 0)
				{
					__x_xxxxx_xx___xxxx__x_x.PackStart(new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(DecodeString("", "åÊè\u001eÛÁ»h"), 0, false))
					{
						BackgroundColor = GuiColors._____xx_____x_xxx_______
					});
					AddLinkTypeCheckBoxes(linkTypes._xxx______xxx_____x_.__x_xxxx___x_xxx__x__xx);
				}
				// Shown only when neither tree has any root entries.
				if (thoughtTypes._xxx______xxx_____x_.__x_xxxx___x_xxx__x__xx.Count == 0 && linkTypes._xxx______xxx_____x_.__x_xxxx___x_xxx__x__xx.Count == 0)
				{
					__x_xxxxx_xx___xxxx__x_x.PackStart(new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(DecodeString("", "üÆhQ}ºk\u001b\u00191Ý\u0086ð1"), 0, false))
					{
						TextColor = GuiColors.____xxx_x___x__x_x__xx
					});
				}
			}

			/// <summary>
			/// XORs each character with (c + i * 7) % 255, where c is the sum of the key's first
			/// four characters cast to char; % binds tighter than ^, so with c = 300 the character
			/// at i = 2 is XORed with (300 + 14) % 255 = 59.
			/// </summary>
			private static string DecodeString(string encoded, string key)
			{
				char c = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] array = encoded.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = (char)(array[i] ^ (c + i * 7) % 255);
				}
				return new string(array);
			}

			private void AddNoThoughtTypeCheckBox()
			{
				HBox hBox = new HBox();
				CheckBox checkBox = new _____x_xxx____x_xx___x(__xx__x___x__x__x_x____x.GetText(DecodeString("LfwqKL\u001cm((;24\u0017:\u0003\u0017\u000f\u00e3\u00ff\u00e0\u00f2\u00c7\u00da\u009e\u00e2\u00d0\u00b1\u00b5\u00a3\u00bf\u0085", "JxÞf<"), 0, false));
				if (___xx_x______x_x__xx_x_x.Contains(_____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_.___xx_xxx__xxx_x_x_xxx_x))
				{
					checkBox.State = CheckBoxState.On;
				}
				checkBox.Clicked += delegate
				{
					// A null thoughtType makes the handler fire the callback and stop before any
					// tree updates.
					OnThoughtTypeToggled(_____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_.___xx_xxx__xxx_x_x_xxx_x, null, checkBox);
				};
				// Clicking anywhere in the row toggles the box too; disabled boxes ignore it, and
				// a Mixed box becomes On because only On turns Off.
				hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
				{
					e.Handled = true;
					if (!checkBox.Sensitive)
					{
						return;
					}
					if (checkBox.State == CheckBoxState.On)
					{
						checkBox.State = CheckBoxState.Off;
					}
					else
					{
						checkBox.State = CheckBoxState.On;
					}
					OnThoughtTypeToggled(_____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_.___xx_xxx__xxx_x_x_xxx_x, null, checkBox);
				};
				hBox.PackStart(checkBox);
				checkBoxes.Add(_____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_.___xx_xxx__xxx_x_x_xxx_x, checkBox);
				__x_xxxxx_xx___xxxx__x_x.PackStart(hBox);
			}

			/// <summary>
			/// Recursive pre-order walk; depth sets the left margin, and parentChecked forces
			/// descendants of an On row to show On and be disabled.
			/// </summary>
			private void AddThoughtTypeCheckBoxes(List<_xx__xxx_xxx_xxxxx___x_x<ThoughtTypeInfo>> thoughtTypes, int depth, bool parentChecked = false)
			{
				foreach (_xx__xxx_xxx_xxxxx___x_x<ThoughtTypeInfo> child in thoughtTypes)
				{
					// A repeated id is reported through a static member and skipped, and its
					// subtree is not visited.
					if (checkBoxes.ContainsKey(child.__xxx___xxxxx_x_xx_x_x.Id))
					{
						___xx___x__x__x_xxxxx__x._____xx__xx___xx_x_x___x.__xx_xx_xx_x__xxxx__x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "") + $"{child.__xxx___xxxxx_x_xx_x_x.Id}" + DecodeString("73\u0005", "") + child.__xxx___xxxxx_x_xx_x_x.Name));
						continue;
					}
					HBox hBox = new HBox();
					CheckBox checkBox = new _____x_xxx____x_xx___x(child.__xxx___xxxxx_x_xx_x_x._xx__xxxxxx__x______xx);
					checkBox.MarginLeft = (double)(depth * ___xx___x__x__x_xxxxx__x.__x___x_x_x__x___x___x_);
					if (___xx_x______x_x__xx_x_x.Contains(child.__xxx___xxxxx_x_xx_x_x.Id))
					{
						checkBox.State = CheckBoxState.On;
						// Ancestors already have boxes because of the pre-order walk; each is set
						// to Mixed, even one that was itself On.
						foreach (_xx__xxx_xxx_xxxxx___x_x<ThoughtTypeInfo> ancestor in child.___x__x___x_x_x__x_x__x())
						{
							if (checkBoxes.TryGetValue(ancestor.__xxx___xxxxx_x_xx_x_x.Id, out var ancestorCheckBox))
							{
								ancestorCheckBox.State = CheckBoxState.Mixed;
							}
						}
					}
					else if (parentChecked)
					{
						checkBox.State = CheckBoxState.On;
						checkBox.Sensitive = false;
					}
					checkBox.Clicked += delegate
					{
						OnThoughtTypeToggled(child.__xxx___xxxxx_x_xx_x_x.Id, child, checkBox);
					};
					hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
					{
						e.Handled = true;
						if (!checkBox.Sensitive)
						{
							return;
						}
						if (checkBox.State == CheckBoxState.On)
						{
							checkBox.State = CheckBoxState.Off;
						}
						else
						{
							checkBox.State = CheckBoxState.On;
						}
						OnThoughtTypeToggled(child.__xxx___xxxxx_x_xx_x_x.Id, child, checkBox);
					};
					hBox.PackStart(checkBox);
					checkBoxes.Add(child.__xxx___xxxxx_x_xx_x_x.Id, checkBox);
					__x_xxxxx_xx___xxxx__x_x.PackStart(hBox);
					// An On state, whether selected or inherited, is passed down so that every
					// deeper row is locked as well.
					if (checkBox.State == CheckBoxState.On)
					{
						AddThoughtTypeCheckBoxes(child.__x_xxxx___x_xxx__x__xx, depth + 1, true);
					}
					else
					{
						AddThoughtTypeCheckBoxes(child.__x_xxxx___x_xxx__x__xx, depth + 1, false);
					}
				}
			}

			/// <summary>
			/// Flat list with no indentation or ancestor handling; link types with children are not
			/// walked.
			/// </summary>
			private void AddLinkTypeCheckBoxes(List<_xx__xxx_xxx_xxxxx___x_x<LinkTypeInfo>> linkTypes)
			{
				foreach (_xx__xxx_xxx_xxxxx___x_x<LinkTypeInfo> child in linkTypes)
				{
					if (checkBoxes.ContainsKey(child.__xxx___xxxxx_x_xx_x_x.Id))
					{
						___xx___x__x__x_xxxxx__x._____xx__xx___xx_x_x___x.__xx_xx_xx_x__xxxx__x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("ÈÉÀÀÇ×««ó¾\u0094\u0098\u0083\u009f\u009edxv:UQ_S\u001d-/r", "º\u001ag_\u0013Ó¸V)·ã") + $"{child.__xxx___xxxxx_x_xx_x_x.Id}" + DecodeString("@JN", "0ÈÔ\u0092ß\u000cJ\u008b") + child.__xxx___xxxxx_x_xx_x_x.Name));
						continue;
					}
					HBox hBox = new HBox();
					CheckBox checkBox = new _____x_xxx____x_xx___x(child.__xxx___xxxxx_x_xx_x_x._xx__xxxxxx__x______xx);
					if (___xx_x______x_x__xx_x_x.Contains(child.__xxx___xxxxx_x_xx_x_x.Id))
					{
						checkBox.State = CheckBoxState.On;
					}
					checkBox.Clicked += delegate
					{
						OnLinkTypeToggled(child, checkBox);
					};
					hBox.ButtonPressed += delegate(object sender, ButtonEventArgs e)
					{
						e.Handled = true;
						if (!checkBox.Sensitive)
						{
							return;
						}
						if (checkBox.State == CheckBoxState.On)
						{
							checkBox.State = CheckBoxState.Off;
						}
						else
						{
							checkBox.State = CheckBoxState.On;
						}
						OnLinkTypeToggled(child, checkBox);
					};
					hBox.PackStart(checkBox);
					checkBoxes.Add(child.__xxx___xxxxx_x_xx_x_x.Id, checkBox);
					__x_xxxxx_xx___xxxx__x_x.PackStart(hBox);
				}
			}

			/// <summary>
			/// Fires the callback first, then updates the tree around a real type: ancestors, then
			/// direct children.
			/// </summary>
			private void OnThoughtTypeToggled(Guid thoughtTypeId, _xx__xxx_xxx_xxxxx___x_x<ThoughtTypeInfo> thoughtType, CheckBox checkBox)
			{
				if (_x_xxx____xxxx_x__xxx__x != null)
				{
					_x_xxx____xxxx_x__xxx__x(thoughtTypeId, thoughtType, checkBox.State == CheckBoxState.On);
				}
				if (thoughtType == null)
				{
					return;
				}
				if (checkBox.State == CheckBoxState.On)
				{
					// Turning a row on marks every ancestor that has a box as Mixed.
					foreach (_xx__xxx_xxx_xxxxx___x_x<ThoughtTypeInfo> ancestor in thoughtType.___x__x___x_x_x__x_x__x())
					{
						CheckBox ancestorCheckBox = null;
						checkBoxes.TryGetValue(ancestor.__xxx___xxxxx_x_xx_x_x.Id, out ancestorCheckBox);
						if (ancestorCheckBox != null)
						{
							ancestorCheckBox.State = CheckBoxState.Mixed;
						}
					}
				}
				else
				{
					// Ancestors are checked one at a time: for parent P with children A and B,
					// turning A off sets P to Off only if B's box is also Off, and a Mixed or On B
					// keeps P unchanged.
					foreach (_xx__xxx_xxx_xxxxx___x_x<ThoughtTypeInfo> ancestor in thoughtType.___x__x___x_x_x__x_x__x())
					{
						bool allChildrenOff = true;
						foreach (_xx__xxx_xxx_xxxxx___x_x<ThoughtTypeInfo> sibling in ancestor.__x_xxxx___x_xxx__x__xx)
						{
							checkBoxes.TryGetValue(sibling.__xxx___xxxxx_x_xx_x_x.Id, out var siblingCheckBox);
							if (siblingCheckBox != null && siblingCheckBox.State != CheckBoxState.Off)
							{
								allChildrenOff = false;
								break;
							}
						}
						if (allChildrenOff)
						{
							checkBoxes.TryGetValue(ancestor.__xxx___xxxxx_x_xx_x_x.Id, out var ancestorCheckBox);
							if (ancestorCheckBox != null)
							{
								ancestorCheckBox.State = CheckBoxState.Off;
							}
						}
					}
				}
				// Only direct children get the new state and sensitivity, so On locks them and any
				// other state unlocks them; deeper rows keep what they had.
				foreach (_xx__xxx_xxx_xxxxx___x_x<ThoughtTypeInfo> child in thoughtType.__x_xxxx___x_xxx__x__xx)
				{
					checkBoxes.TryGetValue(child.__xxx___xxxxx_x_xx_x_x.Id, out var childCheckBox);
					if (childCheckBox != null)
					{
						childCheckBox.State = checkBox.State;
						if (checkBox.State == CheckBoxState.On)
						{
							childCheckBox.Sensitive = false;
						}
						else
						{
							childCheckBox.Sensitive = true;
						}
					}
				}
			}

			/// <summary>
			/// Link rows have no tree logic; the callback gets the row and whether it is now On.
			/// </summary>
			private void OnLinkTypeToggled(_xx__xxx_xxx_xxxxx___x_x<LinkTypeInfo> linkType, CheckBox checkBox)
			{
				if (__xx_x__xxxx__x__xx_____ != null)
				{
					__xx_x__xxxx__x__xx_____(linkType, checkBox.State == CheckBoxState.On);
				}
			}
		}

		private partial class __xx___xx___x_xx_x_xx_x_ : _x_xxxx_xx_xx_x____x___
		{
			/// <summary>
			/// Holds a SelectTag callback on the other nested list class; it may be null.
			/// </summary>
			public SelectTag ___x_xxxxxx_____xxx_xxx_;
		}
	}
}
