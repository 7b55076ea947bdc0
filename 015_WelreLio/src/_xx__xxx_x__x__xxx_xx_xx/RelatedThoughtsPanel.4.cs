using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;


namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public partial class RelatedThoughtsPanel : VBox
	{
		private partial class _x____xxxx_x_xx_x__xxx_ : RelatedThoughtsPanel._x___x_x_____xx_x__xxx_x
		{
			public delegate void SelectThoughtType(Guid thoughtTypeId, WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> node, bool selected);

			public delegate void SelectLinkType(WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_> node, bool selected);

			private Dictionary<Guid, CheckBox> checkBoxes = new Dictionary<Guid, CheckBox>();

			public _x____xxxx_x_xx_x__xxx_(Widget parent, List<Guid> selectedIds)
				: base(parent, true)
			{
				__xx_x_xx_xx_xxxx_xx_x_x = selectedIds;
				WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__x___x___xxxx_x__xxxx_x thoughtTypes = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x._x_xx_xx__x___x______();
				WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._______x_xxx_xx__xx__x linkTypes = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x._xx____x_x__xxxx_();
				if (((WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>)((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx______xx__x_xx_xx_xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>)thoughtTypes).__xxxx_xxx__xx_x__x_)._xxx_xxxx____xxx__x_xx_.Count > 0)
				{
					((Box)_____xxx_xx_xxx_xx_x_).PackStart(new _xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("BrnJ^G\u0014\u0015  #:\u000C\u001F&\0ðâý", "Ý8\u001AßM÷ZK"), 0, false))
					{
						BackgroundColor = _x__x_xx__xxx_x_xx___._x_x__xxx__x___x___xx__
					});
					AddDefaultTypeRow();
					AddThoughtTypeRows(((WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>)((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx______xx__x_xx_xx_xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>)thoughtTypes).__xxxx_xxx__xx_x__x_)._xxx_xxxx____xxx__x_xx_, 0, false);
				}
				if (((WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_>)((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx______xx__x_xx_xx_xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_>)linkTypes).__xxxx_xxx__xx_x__x_)._xxx_xxxx____xxx__x_xx_.Count > 0)
				{
					((Box)_____xxx_xx_xxx_xx_x_).PackStart(new _xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("bRN*>'t-\u0001\u0001\u001D)ýû÷ê", "¸J¬\u0080¯G"), 0, false))
					{
						BackgroundColor = _x__x_xx__xxx_x_xx___._x_x__xxx__x___x___xx__
					});
					AddLinkTypeRows(((WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_>)((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx______xx__x_xx_xx_xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_>)linkTypes).__xxxx_xxx__xx_x__x_)._xxx_xxxx____xxx__x_xx_);
				}
				if (((WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>)((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx______xx__x_xx_xx_xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>)thoughtTypes).__xxxx_xxx__xx_x__x_)._xxx_xxxx____xxx__x_xx_.Count == 0 && ((WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_>)((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx______xx__x_xx_xx_xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_>)linkTypes).__xxxx_xxx__xx_x__x_)._xxx_xxxx____xxx__x_xx_.Count == 0)
				{
					((Box)_____xxx_xx_xxx_xx_x_).PackStart(new _xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "\u0008á¸=\u009AqÀ\u009D¡Ò×SU1"), 0, false))
					{
						TextColor = _x__x_xx__xxx_x_xx___.SecondaryText
					});
				}
			}

			private void AddDefaultTypeRow()
			{
				HBox row = new HBox();
				CheckBox checkBox = new ____xx_x_x_xx___xx_x_x_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("üÖ§¡»¼Ì½\u0098\u0098\u008Bae`KPF@RL1%6)O=\u0001\u0002\u0004ôîö", "⊸\udf11\udb98犛⅜"), 0, false));
				if (__xx_x_xx_xx_xxxx_xx_x_x.Contains(WelreLio.____x___xxxxx_x_xx_xxxx.__x__x_x__x____xxx__xx.____xxx__x_x_xx__x_x___x))
				{
					checkBox.State = CheckBoxState.On;
				}
				checkBox.Clicked += delegate
				{
					OnThoughtTypeToggled(WelreLio.____x___xxxxx_x_xx_xxxx.__x__x_x__x____xxx__xx.____xxx__x_x_xx__x_x___x, null, checkBox);
				};
				((Widget)row).ButtonPressed += delegate(object sender, ButtonEventArgs e)
				{
					e.Handled = true;
					if (((Widget)checkBox).Sensitive)
					{
						if (checkBox.State == CheckBoxState.On)
						{
							checkBox.State = CheckBoxState.Off;
						}
						else
						{
							checkBox.State = CheckBoxState.On;
						}
						OnThoughtTypeToggled(WelreLio.____x___xxxxx_x_xx_xxxx.__x__x_x__x____xxx__xx.____xxx__x_x_xx__x_x___x, null, checkBox);
					}
				};
				((Box)row).PackStart(checkBox);
				checkBoxes.Add(WelreLio.____x___xxxxx_x_xx_xxxx.__x__x_x__x____xxx__xx.____xxx__x_x_xx__x_x___x, checkBox);
				((Box)_____xxx_xx_xxx_xx_x_).PackStart(row);
			}

			private void AddThoughtTypeRows(List<WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>> nodes, int depth, bool parentSelected = false)
			{
				foreach (WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> child in nodes)
				{
					Guid id = ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)child.___x__xxxx_xx_x_x__xxx__).Id;
					if (checkBoxes.ContainsKey(id))
					{
						RelatedThoughtsPanel._x__x_xxxx__x___xx_xx__x.Warn(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("", "Ü´Ipï&Ðc¤ò\u0017~") + string.Format("{0}", id) + DecodeString("@JN", "X$\u001FÄ\u008CJ") + child.___x__xxxx_xx_x_x__xxx__.Name, Array.Empty<object>()), 1411);
					}
					else
					{
						HBox row = new HBox();
						CheckBox checkBox = new ____xx_x_x_xx___xx_x_x_x(child.___x__xxxx_xx_x_x__xxx__._x_x___xx__x_xxxxx_x_x_);
						((Widget)checkBox).MarginLeft = depth * RelatedThoughtsPanel._xx_x___x_xxx__xxxxx____;
						if (__xx_x_xx_xx_xxxx_xx_x_x.Contains(id))
						{
							checkBox.State = CheckBoxState.On;
							foreach (WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> ancestor in child._x___x__xxxxxx____xxxxxx())
							{
								CheckBox ancestorBox = null;
								checkBoxes.TryGetValue(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)ancestor.___x__xxxx_xx_x_x__xxx__).Id, out ancestorBox);
								if (ancestorBox != null)
								{
									ancestorBox.State = CheckBoxState.Mixed;
								}
							}
						}
						else if (parentSelected)
						{
							checkBox.State = CheckBoxState.On;
							((Widget)checkBox).Sensitive = false;
						}
						checkBox.Clicked += delegate
						{
							OnThoughtTypeToggled(id, child, checkBox);
						};
						((Widget)row).ButtonPressed += delegate(object sender, ButtonEventArgs e)
						{
							e.Handled = true;
							if (((Widget)checkBox).Sensitive)
							{
								if (checkBox.State == CheckBoxState.On)
								{
									checkBox.State = CheckBoxState.Off;
								}
								else
								{
									checkBox.State = CheckBoxState.On;
								}
								OnThoughtTypeToggled(id, child, checkBox);
							}
						};
						((Box)row).PackStart(checkBox);
						checkBoxes.Add(id, checkBox);
						((Box)_____xxx_xx_xxx_xx_x_).PackStart(row);
						if (checkBox.State == CheckBoxState.On)
						{
							AddThoughtTypeRows(child._xxx_xxxx____xxx__x_xx_, depth + 1, true);
						}
						else
						{
							AddThoughtTypeRows(child._xxx_xxxx____xxx__x_xx_, depth + 1, false);
						}
					}
				}
			}

			private void AddLinkTypeRows(List<WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_>> nodes)
			{
				foreach (WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_> child in nodes)
				{
					Guid id = ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)child.___x__xxxx_xx_x_x__xxx__).Id;
					if (checkBoxes.ContainsKey(id))
					{
						RelatedThoughtsPanel._x__x_xxxx__x___xx_xx__x.Warn(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("", "") + string.Format("{0}", id) + DecodeString("UQ£", ",ï\u0017B") + child.___x__xxxx_xx_x_x__xxx__.Name, Array.Empty<object>()), 1465);
					}
					else
					{
						HBox row = new HBox();
						CheckBox checkBox = new ____xx_x_x_xx___xx_x_x_x(child.___x__xxxx_xx_x_x__xxx__._x_x___xx__x_xxxxx_x_x_);
						if (__xx_x_xx_xx_xxxx_xx_x_x.Contains(id))
						{
							checkBox.State = CheckBoxState.On;
						}
						checkBox.Clicked += delegate
						{
							OnLinkTypeToggled(child, checkBox);
						};
						((Widget)row).ButtonPressed += delegate(object sender, ButtonEventArgs e)
						{
							e.Handled = true;
							if (((Widget)checkBox).Sensitive)
							{
								if (checkBox.State == CheckBoxState.On)
								{
									checkBox.State = CheckBoxState.Off;
								}
								else
								{
									checkBox.State = CheckBoxState.On;
								}
								OnLinkTypeToggled(child, checkBox);
							}
						};
						((Box)row).PackStart(checkBox);
						checkBoxes.Add(id, checkBox);
						((Box)_____xxx_xx_xxx_xx_x_).PackStart(row);
					}
				}
			}

			private void OnThoughtTypeToggled(Guid id, WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> node, CheckBox checkBox)
			{
				if (_xx____x_x__xx______ != null)
				{
					_xx____x_x__xx______(id, node, checkBox.State == CheckBoxState.On);
				}
				if (node == null)
				{
					return;
				}
				if (checkBox.State == CheckBoxState.On)
				{
					foreach (WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> ancestor in node._x___x__xxxxxx____xxxxxx())
					{
						CheckBox ancestorBox = null;
						checkBoxes.TryGetValue(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)ancestor.___x__xxxx_xx_x_x__xxx__).Id, out ancestorBox);
						if (ancestorBox != null)
						{
							ancestorBox.State = CheckBoxState.Mixed;
						}
					}
				}
				else
				{
					foreach (WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> ancestor in node._x___x__xxxxxx____xxxxxx())
					{
						bool allChildrenOff = true;
						foreach (WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> sibling in ancestor._xxx_xxxx____xxx__x_xx_)
						{
							CheckBox siblingBox = null;
							checkBoxes.TryGetValue(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)sibling.___x__xxxx_xx_x_x__xxx__).Id, out siblingBox);
							if (siblingBox != null && siblingBox.State != CheckBoxState.Off)
							{
								allChildrenOff = false;
								break;
							}
						}
						if (allChildrenOff)
						{
							CheckBox ancestorBox = null;
							checkBoxes.TryGetValue(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)ancestor.___x__xxxx_xx_x_x__xxx__).Id, out ancestorBox);
							if (ancestorBox != null)
							{
								ancestorBox.State = CheckBoxState.Off;
							}
						}
					}
				}
				foreach (WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> childNode in node._xxx_xxxx____xxx__x_xx_)
				{
					CheckBox childBox = null;
					checkBoxes.TryGetValue(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)childNode.___x__xxxx_xx_x_x__xxx__).Id, out childBox);
					if (childBox != null)
					{
						childBox.State = checkBox.State;
						if (checkBox.State == CheckBoxState.On)
						{
							((Widget)childBox).Sensitive = false;
						}
						else
						{
							((Widget)childBox).Sensitive = true;
						}
					}
				}
			}

			private void OnLinkTypeToggled(WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_> node, CheckBox checkBox)
			{
				if (_xxx__xxx_xxxxxxx_xxx_xx != null)
				{
					_xxx__xxx_xxxxxxx_xxx_xx(node, checkBox.State == CheckBoxState.On);
				}
			}

			private static string DecodeString(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}
		}

		private partial class __xxxx____xxxx_xxx___ : RelatedThoughtsPanel._x___x_x_____xx_x__xxx_x
		{
			public __xxxx____xxxx_xxx___.SelectTag _xxxx_x_xxx_x____x__x__;
		}
	}
}
