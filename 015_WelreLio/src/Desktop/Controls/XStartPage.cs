/*
 * Builds the start page's item list from a tree of thought types and hands it to the base page
 * once, from the constructor. Optional special entries come first. Every type node then follows in
 * depth-first order, parent before its children, each carrying its name, path, id, color,
 * thickness and selection state. The display strings for the special entries come from
 * localization lookups whose keys DecodeString produces at field initialization.
 */
using System.Collections.Generic;
using WelreLio.Collections;
using WelreLio.Core.Entities;
using WelreLio.Sessions;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Controls
{
    public class XStartPage : BaseStartPage
    {
        protected BrainSession _session;

        private string _allTypesPath = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "q³!\u009Eï.|\tÄ"), 0, false);
        private string _untypedPath = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Íâàà²íÏÆìÆ¶¨", ""), 0, false);
        private string _allTypesSelection = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ÀÏ\u00A0á//R~oí"), 0, false);

        public XStartPage(Widget parent, Rectangle bounds, WindowFrame frame, BrainSession session, List<TreeNode<ThoughtType>> types, ThoughtType selectedType, Color defaultColor, string selection, bool showSpecialItems) : base(parent, bounds, frame, session, null, true)
        {
            _session = session;
            BuildItems(types, selectedType, defaultColor, selection, showSpecialItems);
        }

        private void BuildItems(List<TreeNode<ThoughtType>> types, ThoughtType selectedType, Color defaultColor, string selection, bool showSpecialItems)
        {
            List<StartPageItem> items = new List<StartPageItem>();

            if (showSpecialItems)
            {
                // The root entry is marked selected only when the passed selection equals the
                // localized all-types selection text.
                items.Add(new StartPageItem(ItemKind.Entity, ItemLayout.Row, ItemRole.Root, EntityFlags.None){Path = _allTypesPath, IsSelected = selection == _allTypesSelection});
                items.Add(new StartPageItem(ItemKind.Label, ItemLayout.Row, ItemRole.Highlighted, EntityFlags.None){Path = _untypedPath});
            }

            AddTypeItems(items, types, "", selectedType, defaultColor);

            SetItems(items);
        }

        private void AddTypeItems(List<StartPageItem> items, List<TreeNode<ThoughtType>> nodes, string pathPrefix, ThoughtType selectedType, Color defaultColor)
        {
            foreach (TreeNode<ThoughtType> node in nodes)
            {
                StartPageItem item = new StartPageItem(ItemKind.Entity, ItemLayout.Row, ItemRole.None, EntityFlags.None);
                item.Name = node.Value.Name;
                // Each level adds one PathSeparator to the prefix passed down, and the name is
                // appended after it; top-level nodes start from an empty prefix.
                item.Path = pathPrefix + item.Name;
                item.Id = ((Entity)node.Value).Id;

                // Types without a custom color fall back to the default color passed in.
                if (node.Value.CustomColor.HasValue)
                {
                    item.Color = ColorConvert.ToXwt(node.Value.CustomColor.Value);
                }
                else
                {
                    item.Color = defaultColor;
                }

                item.Thickness = node.Value.Thickness;

                // A null selectedType leaves every type item unselected.
                if (selectedType != null && ((Entity)selectedType).Id == ((Entity)node).Id)
                {
                    item.IsSelected = true;
                }

                items.Add(item);

                AddTypeItems(items, node.Children, pathPrefix + PathSeparator, selectedType, defaultColor);
            }
        }

        /// <summary>
        /// Sums the first four key characters into one value, then XORs each data character with
        /// that value plus seven times its index, reduced modulo 255; empty data gives an empty
        /// result.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = data.ToCharArray();
            for (int i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }

        private static readonly string PathSeparator = DecodeString("\u000C\u0013\u001Aa", "£Øø¶\u0092ë\u0089ÜÌ÷");
    }
}
