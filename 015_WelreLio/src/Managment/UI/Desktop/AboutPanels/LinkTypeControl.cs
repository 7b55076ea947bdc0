/*
 * Builds a checklist of thought types and link types, read from Config, inside an editable list
 * item, and keeps their check states consistent. The constructor packs a header and rows for each
 * non-empty tree, or a warning header when both are empty; the thought types get a root row first,
 * then nested rows indented by depth. Each row's checkbox is stored in _map by type id. Clicking
 * the box or pressing its row both end in a handler that reports the new state through a callback
 * field and, for thought types, spreads Mixed, Off and disabled states up and down the tree.
 * Header and log texts are passed through Crypt before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xwt;
using Xwt.Drawing;

using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Managment.Brain.Graph;
using WelreLio.Core.Managment;
using WelreLio.Managment.UI.Desktop.AboutPanels.Controls;

using WelreLio.Core.Managment.Brain.Graph.Impl;

namespace WelreLio.Managment.UI.Desktop.AboutPanels
{
    public partial class LinkTypeControl : VBox
    {
        partial class Inner : EditableListItem
        {
            /// <summary>
            /// Signature for reporting that a link type was checked (true) or unchecked (false).
            /// </summary>
            public delegate void SelectLinkType(TreeNode<ILinkType> type, bool state);

            /// <summary>
            /// Signature for reporting a thought-type change; the node argument is null for the
            /// root row.
            /// </summary>
            public delegate void SelectThoughtType(Guid graphId, TreeNode<IThoughtType> tt, bool state);

            /// <summary>
            /// Checkbox for each type id placed so far, shared by thought and link types. It lets
            /// handlers reach parent and child rows, and it is why a repeated id is skipped, since
            /// Dictionary.Add throws on a duplicate key.
            /// </summary>
            Dictionary<Guid, CheckBox> _map = new Dictionary<Guid, CheckBox>();

            /// <summary>
            /// XORs each character with (s + 7*i) % 255, where s is the sum of the key's first four
            /// characters cast to a char and i is the position; % binds tighter than ^. The key
            /// needs at least four characters. With s = 300, character 0 is XORed with 45 and
            /// character 1 with 52. Running it again with the same key gives back the input.
            /// </summary>
            static string Crypt(string text, string key)
            {
                char num = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] data = text.ToCharArray();
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = (char)(data[i] ^ (num + i * 7) % 255);
                }
                return new string(data);
            }

            public Inner(Widget parent, List<Guid> selected) : base(parent, true)
            {
                // Ids that start out checked; the row builders only test membership in it.
                _xxx_x_xx_____xxx_x____x = selected;

                var thoughtTypes = Config.Instance.GetThoughtTypes();
                var linkTypes = Config.Instance.GetLinkTypes();

                var thoughts = thoughtTypes.Root.Children;

                if (thoughts.Count > 0)
                {
                    ItemBox.PackStart(new HeaderEntry(Lang.Get(Crypt("w\u000E{l\u00154\u0010|", "Qc\u0005\u001C/§"), 0, false))
                    {
                        BackgroundColor = UIColors.HeaderBackground
                    });

                    // The root row goes in first so it sits above every nested thought-type row.
                    _doTSTree();
                    _placeThoughtkinks(thoughts, 0);
                }

                var links = linkTypes.Root.Children;

                if (links.Count > 0)
                {
                    ItemBox.PackStart(new HeaderEntry(Lang.Get(Crypt("¼\u0090\u008Ckyf7lN@^h::4+", "ül\n{eN\u000F"), 0, false))
                    {
                        BackgroundColor = UIColors.HeaderBackground
                    });

                    _placeLinkkinks(links);
                }

                // Only when both trees are empty does a warning header stand in for the list.
                if (thoughts.Count == 0 && links.Count == 0)
                {
                    ItemBox.PackStart(new HeaderEntry(Lang.Get(Crypt("\u0005jqz²¤", "âÐnøù\u009F2À½¬"), 0, false))
                    {
                        TextColor = UIColors.Warning
                    });
                }

            }

            private void _doTSTree()
            {
                HBox hb = new HBox();

                CheckBox checkTS = new CheckBoxTS(Lang.Get(Crypt("² È5^,#@\u008at", "R\u009AjK\u00A0d\u0018Äß"), 0, false));

                if (_xxx_x_xx_____xxx_x____x.Contains(WelreLio.Core.Res.Const.RootThoughtTypeId))
                    checkTS.State = CheckBoxState.On;

                checkTS.Clicked += delegate
                {
                    // The root row passes a null node, so the handler only reports the state and
                    // does no tree updates.
                    _thoughtTypeSelected(WelreLio.Core.Res.Const.RootThoughtTypeId, null, checkTS);
                };

                // Pressing anywhere on the row toggles the box by hand; Handled marks the press as
                // consumed, and disabled boxes are left alone. Any state other than On, Mixed
                // included, becomes On.
                hb.ButtonPressed += delegate (object s, ButtonEventArgs ea)
                {
                    ea.Handled = true;

                    if (!checkTS.Sensitive)
                        return;

                    if (checkTS.State == CheckBoxState.On)
                        checkTS.State = CheckBoxState.Off;
                    else
                        checkTS.State = CheckBoxState.On;

                    _thoughtTypeSelected(WelreLio.Core.Res.Const.RootThoughtTypeId, null, checkTS);
                };

                hb.PackStart(checkTS);

                _map.Add(WelreLio.Core.Res.Const.RootThoughtTypeId, checkTS);
                ItemBox.PackStart(hb);
            }

            /// <summary>
            /// Places one row per node depth-first, so a parent's checkbox is in _map before its
            /// children are placed. The check flag marks rows under an On parent: they are shown On
            /// and disabled, unless their own id is selected, in which case they are On but stay
            /// clickable.
            /// </summary>
            private void _placeThoughtkinks(List<TreeNode<IThoughtType>> tts, int level, bool check = false)
            {
                foreach (TreeNode<IThoughtType> tt in tts)
                {
                    if (_map.ContainsKey(tt.Value.Id))
                    {
                        // A repeated id is logged with its name and skipped, keeping one row per
                        // id.
                        Logger.Warn(TextFormat.Invariant.Format(string.Concat(Crypt("éª¡¿¦´\u008A\u008CÒ\u009Dtxc\u007F~E_W\u00194>>0|\n\u000EQ", "<ûü\u0085Û«À("), $"{tt.Value.Id}", Crypt("\u001Dik", ""), tt.Value.Name), Array.Empty<object>()), 1409);
                        continue;
                    }

                    HBox hb = new HBox();

                    CheckBox checkT = new CheckBoxTS(tt.Value.Title);

                    // Indent grows with depth: a node at level 2 is offset by twice IndentStep.
                    checkT.MarginLeft = level * IndentStep;

                    if (_xxx_x_xx_____xxx_x____x.Contains(tt.Value.Id))
                    {
                        checkT.State = CheckBoxState.On;

                        // Ancestors are already in _map at this point, so each is shown Mixed to
                        // signal a selected descendant; this overrides an ancestor that was itself
                        // On.
                        foreach (var c in tt.GetAncestors())
                        {
                            CheckBox checkC = null;

                            _map.TryGetValue(c.Value.Id, out checkC);

                            if (checkC != null)
                                checkC.State = CheckBoxState.Mixed;
                        }
                    }
                    else
                    {
                        if (check)
                        {
                            checkT.State = CheckBoxState.On;
                            checkT.Sensitive = false;
                        }
                    }

                   checkT.Clicked += delegate
                    {
                        _thoughtTypeSelected(tt.Value.Id, tt, checkT);
                    };

                    hb.ButtonPressed += delegate (object s, ButtonEventArgs ea)
                    {
                        ea.Handled = true;

                        if (!checkT.Sensitive)
                            return;

                        if (checkT.State == CheckBoxState.On)
                            checkT.State = CheckBoxState.Off;
                        else
                            checkT.State = CheckBoxState.On;

                        _thoughtTypeSelected(tt.Value.Id, tt, checkT);
                    };

                    hb.PackStart(checkT);

                    _map.Add(tt.Value.Id, checkT);
                    ItemBox.PackStart(hb);

                    // Children inherit the forced, disabled state only while this row is On.
                    if (checkT.State == CheckBoxState.On)
                        _placeThoughtkinks(tt.Children, level + 1, true);
                    else
                        _placeThoughtkinks(tt.Children, level + 1);
                }
            }

            /// <summary>
            /// Link types are placed as a flat list, with no indentation or recursion into
            /// children.
            /// </summary>
            private void _placeLinkkinks(List<TreeNode<ILinkType>> lts)
            {
                foreach (TreeNode<ILinkType> lt in lts)
                {
                    if (_map.ContainsKey(lt.Value.Id))
                    {
                        // Ids are checked against the same _map that holds thought-type ids, so a
                        // link type sharing an id with one is skipped too.
                        Logger.Warn(TextFormat.Invariant.Format(string.Concat(Crypt("", "L¿à\u008CãÅ"), $"{lt.Value.Id}", Crypt("²´\u0080", "Ý>xýý \u008AðÇO\u0091d0e"), lt.Value.Name), Array.Empty<object>()), 1463);
                        continue;
                    }

                    HBox hb = new HBox();

                    CheckBox checkL = new CheckBoxTS(lt.Value.Title);

                    if (_xxx_x_xx_____xxx_x____x.Contains(lt.Value.Id))
                    {
                        checkL.State = CheckBoxState.On;
                    }

                    checkL.Clicked += delegate
                    {
                        _linkTypeSelected(lt, checkL);
                    };

                    hb.ButtonPressed += delegate (object s, ButtonEventArgs ea)
                    {
                        ea.Handled = true;

                        if (!checkL.Sensitive)
                            return;

                        if (checkL.State == CheckBoxState.On)
                            checkL.State = CheckBoxState.Off;
                        else
                            checkL.State = CheckBoxState.On;

                        _linkTypeSelected(lt, checkL);
                    };

                    hb.PackStart(checkL);

                    _map.Add(lt.Value.Id, checkL);
                    ItemBox.PackStart(hb);
                }
            }

            /// <summary>
            /// Reports the new state through the callback first, then, for real nodes, adjusts
            /// related rows. Checking marks every ancestor Mixed; unchecking turns an ancestor Off
            /// once none of its direct children's boxes is On or Mixed. In both cases direct
            /// children copy the state and are disabled while it is On, enabled otherwise.
            /// </summary>
            private void _thoughtTypeSelected(Guid graphId, TreeNode<IThoughtType> tt, CheckBox check)
            {
                if (____xxx_xxxxxx_x___xxx_x != null)
                {
                    ____xxx_xxxxxx_x___xxx_x(graphId, tt, check.State == CheckBoxState.On);
                }

                if (tt == null)
                    return;

                if (check.State == CheckBoxState.On)
                {
                    foreach (var cl in tt.GetAncestors())
                    {
                        CheckBox checkC = null;

                        _map.TryGetValue(cl.Value.Id, out checkC);

                        if (checkC != null)
                            checkC.State = CheckBoxState.Mixed;
                    }
                }
                else
                {
                    foreach (var cl in tt.GetAncestors())
                    {
                        bool onTurnOff = true;

                        // Children without a box in _map, such as skipped duplicates, do not keep
                        // the ancestor on.
                        foreach (var lc in cl.Children)
                        {
                            CheckBox checkLC = null;

                            _map.TryGetValue(lc.Value.Id, out checkLC);

                            if (checkLC != null)
                            {
                                if (checkLC.State != CheckBoxState.Off)
                                {
                                    onTurnOff = false;
                                    break;
                                }
                            }
                        }

                        if (onTurnOff)
                        {
                            CheckBox checkT = null;

                            _map.TryGetValue(cl.Value.Id, out checkT);

                            if (checkT != null)
                            {
                                checkT.State = CheckBoxState.Off;
                            }
                        }
                    }
                }

                // Only direct children are updated here; deeper descendants keep their current
                // states.
                foreach (var lc in tt.Children)
                {
                    CheckBox checkC = null;

                    _map.TryGetValue(lc.Value.Id, out checkC);

                    if (checkC != null)
                    {
                        checkC.State = check.State;

                        if (check.State == CheckBoxState.On)
                        {
                            checkC.Sensitive = false;
                        }
                        else
                        {
                            checkC.Sensitive = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Link types get no hierarchy handling; the state is only passed on when a callback is
            /// set.
            /// </summary>
            private void _linkTypeSelected(TreeNode<ILinkType> lt, CheckBox check)
            {
                if (_x____x__x__xxx_xx_xx_ != null)
                {
                    _x____x__x__xxx_xx_xx_(lt, check.State == CheckBoxState.On);
                }
            }

        }

        partial class TagInner : EditableListItem
        {
            /// <summary>
            /// Callback field for tag selection changes, set from outside the item.
            /// </summary>
            public SelectTag TagSelected;
        }
    }
}
