using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______;

public partial class RelatedThoughtsPanel : VBox
{
    private partial class __xx__xx__x___x_xxxx_x_ : ____x__x_xx_x_x_xxxxx_x_
    {
        public delegate void SelectThoughtType(Guid thoughtTypeId, WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> thoughtType, bool selected);

        public delegate void SelectLinkType(WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx> linkType, bool selected);

        private Dictionary<Guid, CheckBox> checkBoxesById = new Dictionary<Guid, CheckBox>();

        public __xx__xx__x___x_xxxx_x_(Widget parent, List<Guid> selectedIds)
            : base(parent, true)
        {
            _x_x___x_xx_x____xx___xx = selectedIds;
            var thoughtTypeTree = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx._x__xx__xxxxx______x__x_();
            var linkTypeTree = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx._xxx__xx__xxx___x____x_();
            if (thoughtTypeTree._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_.Count > 0)
            {
                ((Box)_xxxx_xxx_xxx_x_x_x_xxx).PackStart((Widget)new __xx___xxx__x___x__xx__x(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("Pl`xlQ\u0002gR.=(>)0\u0012\u0002\u001Có", ""), 0, false)) { BackgroundColor = __xx___xx__xx_xxxxx_x_.____x___x_xx_____x_x_x_x });
                AddNoTypeCheckBox();
                AddThoughtTypeCheckBoxes(thoughtTypeTree._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_, 0);
            }
            if (linkTypeTree._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_.Count > 0)
            {
                ((Box)_xxxx_xxx_xxx_x_x_x_xxx)
           .PackStart((Widget)new __xx___xxx__x___x__xx__x(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", "]\u0087Lß"), 0, false)) { BackgroundColor = __xx___xx__xx_xxxxx_x_.____x___x_xx_____x_x_x_x });
                AddLinkTypeCheckBoxes(linkTypeTree._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_);
            }
            if (thoughtTypeTree._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_.Count == 0 && linkTypeTree._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_.Count == 0)
            {
                ((Box)_xxxx_xxx_xxx_x_x_x_xxx).PackStart((Widget)new __xx___xxx__x___x__xx__x(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", ""), 0, false))
                {
                    TextColor = __xx___xx__xx_xxxxx_x_.__xxx__x____x_x__xxxxxx
                });
            }
        }

        private void AddNoTypeCheckBox()
        {
            HBox row = new HBox();
            CheckBox noTypeCheckBox = new ______xx___x__x_x__x_xxx(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", "z0Ö\u008DzfZ\u000F»"), 0, false));
            if (_x_x___x_xx_x____xx___xx.Contains(_x_xx__xx_____xxx___x__x.____xxxxx_xx_xx___x_x_x_._x__x__x____xxx_xx_x_x_))
            {
                noTypeCheckBox.State = CheckBoxState.On;
            }
            noTypeCheckBox.Clicked += delegate
            {
                OnThoughtTypeToggled(_x_xx__xx_____xxx___x__x.____xxxxx_xx_xx___x_x_x_._x__x__x____xxx_xx_x_x_, null, noTypeCheckBox);
            };
            row.ButtonPressed += delegate (object sender, ButtonEventArgs e)
            {
                e.Handled = true;
                if (!noTypeCheckBox.Sensitive)
                {
                    return;
                }
                if (noTypeCheckBox.State == CheckBoxState.On)
                {
                    noTypeCheckBox.State = CheckBoxState.Off;
                }
                else
                {
                    noTypeCheckBox.State = CheckBoxState.On;
                }
                OnThoughtTypeToggled(_x_xx__xx_____xxx___x__x.____xxxxx_xx_xx___x_x_x_._x__x__x____xxx_xx_x_x_, null, noTypeCheckBox);
            };
            ((Box)row).PackStart((Widget)noTypeCheckBox);
            checkBoxesById.Add(_x_xx__xx_____xxx___x__x.____xxxxx_xx_xx___x_x_x_._x__x__x____xxx_xx_x_x_, noTypeCheckBox);
            ((Box)_xxxx_xxx_xxx_x_x_x_xxx).PackStart((Widget)row);
        }

        private void AddThoughtTypeCheckBoxes(List<__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>> thoughtTypes, int depth, bool parentChecked = false)
        {
            using List<__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>>.Enumerator enumerator = thoughtTypes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var thoughtType = enumerator.Current;
                if (checkBoxesById.ContainsKey(thoughtType.__xxxxxxxx__x___x__x_x__.Id))
                {
                    RelatedThoughtsPanel.___x_x_xxx__xxx__x___x._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(string.Concat(DecodeString("aR)7><2\u0004J\u0015\r\u000Fêä÷úÖÌ\u0090ÃÇµ©ó³\u0085È", "\u0006ÀÁ©Í"), $"{thoughtType.__xxxxxxxx__x___x__x_x__.Id}", DecodeString("wsE", "¾g·yõ?\u008Aï"), thoughtType.__xxxxxxxx__x___x__x_x__.Name), Array.Empty<object>()), 1408);
                }
                else
                {
                    HBox row = new HBox();
                    var item = (new ______xx___x__x_x__x_xxx(thoughtType.__xxxxxxxx__x___x__x_x__.__xxxxx_____x_x_x_x__x_)
                    {
                        MarginLeft = depth * RelatedThoughtsPanel.__xx_x_xxx_xx_x_xxx_
                    });
                    if (_x_x___x_xx_x____xx___xx.Contains(thoughtType.__xxxxxxxx__x___x__x_x__.Id))
                    {
                        item.State = CheckBoxState.On;
                        foreach (var ancestor in thoughtType._xx_x___xxx__xx___xxx_xx())
                        {
                            CheckBox value = null;
                            checkBoxesById.TryGetValue(ancestor.__xxxxxxxx__x___x__x_x__.Id, out value);
                            if (value != null)
                            {
                                value.State = CheckBoxState.Mixed;
                            }
                        }
                    }
                    else if (parentChecked)
                    {
                        item.State = CheckBoxState.On;
                        item.Sensitive = false;
                    }
                    item.Clicked += delegate
                    {
                        OnThoughtTypeToggled(thoughtType.__xxxxxxxx__x___x__x_x__.Id, thoughtType, item);
                    };
                    row.ButtonPressed += delegate (object sender, ButtonEventArgs e)
                    {
                        e.Handled = true;
                        if (!item.Sensitive)
                        {
                            return;
                        }
                        if (item.State == CheckBoxState.On)
                        {
                            item.State = CheckBoxState.Off;
                        }
                        else
                        {
                            item.State = CheckBoxState.On;
                        }
                        OnThoughtTypeToggled(thoughtType.__xxxxxxxx__x___x__x_x__.Id, thoughtType, item);
                    };
                    ((Box)row).PackStart((Widget)item);
                    checkBoxesById.Add(thoughtType.__xxxxxxxx__x___x__x_x__.Id, item);
                    ((Box)_xxxx_xxx_xxx_x_x_x_xxx).PackStart((Widget)row);
                    if (item.State == CheckBoxState.On)
                    {
                        AddThoughtTypeCheckBoxes(thoughtType.__xxx____x____xxxx_x__x_, depth + 1, parentChecked: true);
                    }
                    else
                    {
                        AddThoughtTypeCheckBoxes(thoughtType.__xxx____x____xxxx_x__x_, depth + 1);
                    }
                }
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void AddLinkTypeCheckBoxes(List<__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>> linkTypes)
        {
            using List<__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>>.Enumerator enumerator = linkTypes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var linkType = enumerator.Current;
                if (checkBoxesById.ContainsKey(linkType.__xxxxxxxx__x___x__x_x__.Id))
                {
                    RelatedThoughtsPanel.___x_x_xxx__xxx__x___x._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(string.Concat(DecodeString("×àûéÐÎÀÒ\u009C§¿¡´¶\u0085\u008C\u0080\u009E#~hhz\u0006DP\u001B", "Ã\u001Aç¾0í\u0094g/Ø"), $"{linkType.__xxxxxxxx__x___x__x_x__.Id}", DecodeString("SW¡", ""), linkType.__xxxxxxxx__x___x__x_x__.Name), Array.Empty<object>()), 1463);
                    continue;
                }
                HBox row = new HBox();
                CheckBox item2 = new ______xx___x__x_x__x_xxx(linkType.__xxxxxxxx__x___x__x_x__.__xxxxx_____x_x_x_x__x_);
                if (_x_x___x_xx_x____xx___xx.Contains(linkType.__xxxxxxxx__x___x__x_x__.Id))
                {
                    item2.State = CheckBoxState.On;
                }
                item2.Clicked += delegate
                {
                    OnLinkTypeToggled(linkType, item2);
                };
                row.ButtonPressed += delegate (object sender, ButtonEventArgs e)
                {
                    e.Handled = true;
                    if (!item2.Sensitive)
                    {
                        return;
                    }
                    if (item2.State == CheckBoxState.On)
                    {
                        item2.State = CheckBoxState.Off;
                    }
                    else
                    {
                        item2.State = CheckBoxState.On;
                    }
                    OnLinkTypeToggled(linkType, item2);
                };
                ((Box)row).PackStart((Widget)item2);
                checkBoxesById.Add(linkType.__xxxxxxxx__x___x__x_x__.Id, item2);
                ((Box)_xxxx_xxx_xxx_x_x_x_xxx).PackStart((Widget)row);
            }
        }

        private void OnThoughtTypeToggled(Guid thoughtTypeId, __xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> thoughtType, CheckBox checkBox)
        {
            if (_xxx__x_x____xxxx_xxxxx != null)
            {
                _xxx__x_x____xxxx_xxxxx(thoughtTypeId, thoughtType, checkBox.State == CheckBoxState.On);
            }
            if (thoughtType == null)
            {
                return;
            }
            if (checkBox.State == CheckBoxState.On)
            {
                foreach (var ancestor in thoughtType._xx_x___xxx__xx___xxx_xx())
                {
                    CheckBox value = null;
                    checkBoxesById.TryGetValue(ancestor.__xxxxxxxx__x___x__x_x__.Id, out value);
                    if (value != null)
                    {
                        value.State = CheckBoxState.Mixed;
                    }
                }
            }
            else
            {
                foreach (var ancestor in thoughtType._xx_x___xxx__xx___xxx_xx())
                {
                    bool allChildrenOff = true;
                    foreach (var sibling in ancestor.__xxx____x____xxxx_x__x_)
                    {
                        CheckBox value2 = null;
                        checkBoxesById.TryGetValue(sibling.__xxxxxxxx__x___x__x_x__.Id, out value2);
                        if (value2 != null && value2.State != CheckBoxState.Off)
                        {
                            allChildrenOff = false;
                            break;
                        }
                    }
                    if (!allChildrenOff)
                    {
                        continue;
                    }
                    CheckBox value3 = null;
                    checkBoxesById.TryGetValue(ancestor.__xxxxxxxx__x___x__x_x__.Id, out value3);
                    if (value3 != null)
                    {
                        value3.State = CheckBoxState.Off;
                    }
                }
            }
            foreach (var child in thoughtType.__xxx____x____xxxx_x__x_)
            {
                CheckBox value4 = null;
                checkBoxesById.TryGetValue(child.__xxxxxxxx__x___x__x_x__.Id, out value4);
                if (value4 != null)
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

        private void OnLinkTypeToggled(__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx> linkType, CheckBox checkBox)
        {
            if (__xx_xx___x_xx__x_______ != null)
            {
                __xx_xx___x_xx__x_______(linkType, checkBox.State == CheckBoxState.On);
            }
        }
    }

    private partial class _xxx_x__x___xx___x___xx_ : ____x__x_xx_x_x_xxxxx_x_ {
        public SelectTag _xx__xx_xx__xx______xxxx;
    }
}
