/*
 * Builds a list of checkboxes in a chooser section so the user can pick thought links and desktop
 * resource links, and reports each pick through callbacks. The constructor fetches two link trees
 * from WelreLioInterop.Current. It adds an origin row and the thought tree (walked recursively),
 * then the flat resource list, and registers every checkbox in one id-to-checkbox map. Clicks on a
 * row or on its box both go to an emit method, which runs the callback. For thought links, that
 * method then pushes the new state down the tree through the map, marking or clearing the boxes
 * below.
 */
using System;
using Xwt;
using WelreLio;
using WelreLio.Api;
using WelreLio.Core;
using WelreLio.Core.Model;
using System.Collections.Generic;
using CalsaVia.Settings;
using Xwt.Drawing;
using Xwt.Backends;
using WelreLio.Core.DataExchange.Converters;

namespace WelreLio.UserControls
{
    public partial class ItemChooserPanel : VBox
    {
        private partial class LinkChooser : ChooserSection
        {
            public delegate void SelectLinkType(Link<Resource> link, bool isChecked);

            public delegate void SelectThoughtType(Guid thoughtId, Link<Thought> link, bool isChecked);

            /// <summary>
            /// One map is shared by the origin row, thought links and resource links. Its keys must
            /// be unique, so the populate methods check it before calling Add, which would throw on
            /// a repeated id.
            /// </summary>
            Dictionary<Guid, CheckBox> thoughtIdToCheckBoxes = new Dictionary<Guid, CheckBox>();

            /// <summary>
            /// The parent is passed to the ChooserSection base together with true. allThoughtIds is
            /// stored as is and serves as the set of ids whose boxes start checked.
            /// </summary>
            public LinkChooser(Widget parent, List<Guid> allThoughtIds) : base(parent, true)
            {
                _xx_xx_xx_x_x__xx_x_x__x = allThoughtIds;
                var foundLinksResult = WelreLioInterop.Current.FoundLinksForThought();
                var foundLinksForDesktopResult = WelreLioInterop.Current.FoundLinksForDesktop();
                // The origin row is added only when the thought tree has children. It is added
                // before Populate, so its id is already in the map and a link back to the active
                // thought is skipped as a duplicate.
                if (foundLinksResult.Root.Children.Count > 0)
                {
                    ContentBox.PackStart(new HeaderLabel(Localization.GetText(DecodeDebug("\n:\u0016\u0002\u0006\u000F¬ÝøøëÂÄÇî¸¸ª¥", "ö \u0018)cø\r%F\u008DZ\\Ñ"), 0, false)) { BackgroundColor = Style.HeaderBackgroundColor });
                    addItem();
                    this.Populate(foundLinksResult.Root.Children, 0, false);
                }
                if (foundLinksForDesktopResult.Root.Children.Count > 0)
                {
                    ContentBox.PackStart(new HeaderLabel(Localization.GetText(DecodeDebug("\u00A0\u009Cqg}b3hB\\R\u0014>>0/", "®\u0004üCÒ±-H"), 0, false)) { BackgroundColor = Style.HeaderBackgroundColor });
                    this.PopulateResources(foundLinksForDesktopResult.Root.Children);
                }
                // The hint header appears only when both the thought tree and the desktop tree are
                // empty.
                if (foundLinksResult.Root.Children.Count == 0 && foundLinksForDesktopResult.Root.Children.Count == 0)
                {
                    ContentBox.PackStart(new HeaderLabel(Localization.GetText(DecodeDebug("", "K\u009E¸à1õé"), 0, false)) { TextColor = Style.HintTextColor });
                }
            }

            /// <summary>
            /// XORs each character of a string with a mask. The first four key characters are
            /// summed into one char, truncated to 16 bits, and position i is XORed with (sum + 7*i)
            /// % 255, because % binds tighter than ^. Example: a sum of 300 gives masks 45, 52 and
            /// 59 for positions 0 to 2. The key needs at least four characters, or indexing throws.
            /// </summary>
            private static string DecodeDebug(string encodedText, string xorKey)
            {
                char decodedKey = (char)((xorKey[0] + xorKey[1] + xorKey[2] + xorKey[3]));
                char[] chars = encodedText.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)((chars[i] ^ (decodedKey + (i * 7)) % 255));
                }
                return new string(chars);
            }

            /// <summary>
            /// Adds the row for the active thought itself. It starts checked when its id is in the
            /// stored list, and it emits with a null link so EmitTheSelectLinkEvent stops after the
            /// callback.
            /// </summary>
            void addItem()
            {
                var row = new HBox();
                CheckBox cb = new CheckBoxWithDragDest(Localization.GetText(DecodeDebug("\u0088º»\u008D\u0087\u0088Ø©mcf}I\\\u007FDR4. -\t\u0002\u001D[)íþèèúÂ", "\u00A0Á\u0001iøWañÚï\u001C"), 0, false));
                if (_xx_xx_xx_x_x__xx_x_x__x.Contains(ActiveNode.ThoughtId))
                {
                    cb.State = CheckBoxState.On;
                }
                cb.Clicked += delegate (object sender, EventArgs e) {
                    EmitTheSelectLinkEvent(ActiveNode.ThoughtId, null, cb);
                };

                // A click anywhere on the row toggles the box by hand and emits the same event as
                // a direct click. Handled stops further processing, and a locked (insensitive) box
                // ignores row clicks. A Mixed box becomes On, since only On is turned Off.
                row.ButtonPressed += delegate (object sender, ButtonEventArgs e) {
                    e.Handled = true;
                    if (!cb.Sensitive) return;
                    if (cb.State == CheckBoxState.On)
                    {
                        cb.State = CheckBoxState.Off;
                    }
                    else
                    {
                        cb.State = CheckBoxState.On;
                    }
                    EmitTheSelectLinkEvent(ActiveNode.ThoughtId, null, cb);
                };
                row.PackStart(cb);
                // Registered before Populate runs, so no later row can take this id.
                thoughtIdToCheckBoxes.Add(ActiveNode.ThoughtId, cb);
                ContentBox.PackStart(row);
            }

            /// <summary>
            /// Walks the thought-link tree depth first, adding one indented row per link. Example:
            /// at indentLevel 2 the left margin is 2 * identMultiplicator.
            /// </summary>
            void Populate(List<Link<Thought>> Links, int indentLevel, bool forceThoughtDragdest = false)
            {
                foreach (var child in Links)
                {
                    // An id already in the map is logged and skipped along with its whole subtree,
                    // because the recursion below runs only for rows that were added.
                    if (thoughtIdToCheckBoxes.ContainsKey(child.ChildThought.Id))
                    {
                        Log.WriteCurrentMethodError(TextHelper.Invariant.Format(DecodeDebug("ÛäÿíÔÂÜÞà£»¥°\u008A\u0089\u0090\u008Ce'zllF\nX\\\u001F", "\u0001z#é\u008DsÏ'û~") + string.Format("{0}", child.ChildThought.Id) + DecodeDebug("QU_", "\u0086X6\\ÎÉ`\u00879") + child.ChildThought.Name));
                        continue;
                    }
                    HBox row = new HBox();
                    CheckBox cb = new CheckBoxWithDragDest(child.ChildThought.Image);
                    cb.MarginLeft = indentLevel * identMultiplicator;
                    // A preselected link starts On and its descendants' boxes are set to Mixed.
                    // Only boxes already in the map are affected, because this link's own children
                    // are created afterwards.
                    if (_xx_xx_xx_x_x__xx_x_x__x.Contains(child.ChildThought.Id))
                    {
                        cb.State = CheckBoxState.On;
                        foreach (var descendant in child.GetDescendants())
                        {
                            CheckBox descendantBox = null;
                            thoughtIdToCheckBoxes.TryGetValue(descendant.ChildThought.Id, out descendantBox);
                            if (descendantBox != null)
                            {
                                descendantBox.State = CheckBoxState.Mixed;
                            }
                        }
                    }
                    else if (forceThoughtDragdest)
                    {
                        cb.State = CheckBoxState.On;
                        cb.Sensitive = false;
                    }
                    cb.Clicked += delegate (object sender, EventArgs e) {
                        EmitTheSelectLinkEvent(child.ChildThought.Id, child, cb);
                    };
                    row.ButtonPressed += delegate (object sender, ButtonEventArgs e) {
                        e.Handled = true;
                        if (!cb.Sensitive) return;
                        if (cb.State == CheckBoxState.On)
                        {
                            cb.State = CheckBoxState.Off;
                        }
                        else
                        {
                            cb.State = CheckBoxState.On;
                        }
                        EmitTheSelectLinkEvent(child.ChildThought.Id, child, cb);
                    };

                    row.PackStart(cb);
                    thoughtIdToCheckBoxes.Add(child.ChildThought.Id, cb);
                    ContentBox.PackStart(row);
                    // The forced state carries downward: below a row that is On, every level is
                    // created On. Rows whose ids are preselected stay clickable; all others are
                    // locked.
                    if (cb.State == CheckBoxState.On)
                    {
                        Populate(child.Children, indentLevel + 1, true);
                    }
                    else
                    {
                        Populate(child.Children, indentLevel + 1, false);
                    }
                }
            }

            /// <summary>
            /// Adds a flat list of resource links with no indentation or recursion. Their ids share
            /// the thought map, so a resource whose id is already registered is logged and skipped.
            /// </summary>
            void PopulateResources(List<Link<Resource>> Links)
            {
                foreach (var child in Links)
                {
                    if (thoughtIdToCheckBoxes.ContainsKey(child.ChildThought.Id))
                    {
                        Log.WriteCurrentMethodError(TextHelper.Invariant.Format(DecodeDebug("\u0012#&&-\r\u0005\u0015YäòþùõÀËÅÝ\u009F²´¤¾Â\u0080\u0094×", "ß7\u0013\u0017Ý³/O") + string.Format("{0}", child.ChildThought.Id) + DecodeDebug("\u0017\u0013e", "W¤#\u0018?â/¦|\u0014Wä") + child.ChildThought.Name));
                        continue;
                    }
                    HBox row = new HBox();
                    CheckBox cb = new CheckBoxWithDragDest(child.ChildThought.Image);
                    if (_xx_xx_xx_x_x__xx_x_x__x.Contains(child.ChildThought.Id))
                    {
                        cb.State = CheckBoxState.On;
                    }
                    // Resource boxes report only through the resource callback and change no other
                    // boxes.
                    cb.Clicked += delegate (object sender, EventArgs e) {
                        EmitSelectResourceLinkEvent(child, cb);
                    };
                    row.ButtonPressed += delegate (object sender, ButtonEventArgs e) {
                        e.Handled = true;
                        if (!cb.Sensitive) return;
                        if (cb.State == CheckBoxState.On)
                        {
                            cb.State = CheckBoxState.Off;
                        }
                        else
                        {
                            cb.State = CheckBoxState.On;
                        }
                        EmitSelectResourceLinkEvent(child, cb);
                    };

                    row.PackStart(cb);
                    thoughtIdToCheckBoxes.Add(child.ChildThought.Id, cb);
                    ContentBox.PackStart(row);
                }
            }

            /// <summary>
            /// Reports the box's new state, then updates related boxes for thought links. Example
            /// for A→B→C when A is checked: B and C become Mixed, then the final loop sets B, a
            /// direct child, to On and locks it, leaving C Mixed.
            /// </summary>
            void EmitTheSelectLinkEvent(Guid thoughtId, Link<Thought> link, CheckBox ca) // link is null for the origin item
            {
                // The callback gets true only for On; Mixed counts as unchecked.
                if (_xxx__x_xxxx_xx____xxxx_ != null)
                {
                    _xxx__x_xxxx_xx____xxxx_(thoughtId, link, ca.State == CheckBoxState.On);
                }
                // The origin row has no link, so no other boxes are updated for it.
                if (link == null) return;

                if (ca.State == CheckBoxState.On)
                {
                    foreach (var descendant in link.GetDescendants())
                    {
                        CheckBox childBox = null;

                        thoughtIdToCheckBoxes.TryGetValue(descendant.ChildThought.Id, out childBox);

                        if (childBox != null)
                        {
                            childBox.State = CheckBoxState.Mixed;
                        }
                    }
                }
                else
                {
                    // On uncheck, a descendant is reset to Off only when none of its children's
                    // boxes is On or Mixed, so a leaf such as C is reset. Whether B is reset here
                    // depends on whether C was already Off when B is visited, which follows the
                    // order GetDescendants returns.
                    foreach (var parentLink in link.GetDescendants())
                    {
                        bool canUndo = true;
                        foreach (var childLink in parentLink.Children)
                        {
                            CheckBox childBox = null;

                            thoughtIdToCheckBoxes.TryGetValue(childLink.ChildThought.Id, out childBox);

                            if (childBox != null && childBox.State != CheckBoxState.Off)
                            {
                                canUndo = false;
                                break;
                            }
                        }

                        if (canUndo)
                        {
                            CheckBox childBoxx = null;
                            thoughtIdToCheckBoxes.TryGetValue(parentLink.ChildThought.Id, out childBoxx);
                            if (childBoxx != null)
                            {
                                childBoxx.State = CheckBoxState.Off;
                            }
                        }
                    }
                }

                // Direct children copy the new state, locked while it is On and unlocked
                // otherwise. So after A is unchecked, B ends Off and clickable whatever the loop
                // above did.
                foreach (var childLink in link.Children)
                {
                    CheckBox childBox = null;

                    thoughtIdToCheckBoxes.TryGetValue(childLink.ChildThought.Id, out childBox);

                    if (childBox != null)
                    {
                        childBox.State = ca.State;
                        if (ca.State == CheckBoxState.On)
                        {
                            childBox.Sensitive = false;
                        }
                        else
                        {
                            childBox.Sensitive = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Resource links only forward the checked state: On gives true, while Off or Mixed
            /// gives false.
            /// </summary>
            void EmitSelectResourceLinkEvent(Link<Resource> link, CheckBox ca)
            {
                if (_x____xx__xxxx____xx_xxx != null)
                {
                    _x____xx__xxxx____xx_xxx(link, ca.State == CheckBoxState.On);
                }
            }
        }

        private partial class TagChooser : ChooserSection
        {
            /// <summary>
            /// A public field, so code outside this nested class can assign or read the callback
            /// directly.
            /// </summary>
            public SelectTag SelectTagCallback;
        }
    }
}
