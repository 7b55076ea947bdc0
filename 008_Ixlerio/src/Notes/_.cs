/*
 * Holds optional table colors and per-column widths for a node and moves them between
 * NCAttributes, the organizer and memory. 载 reads each color through 色 and rebuilds the width
 * table from a comma-separated string. 存 writes back only the colors that are set, and writes
 * widths only on request. 适用 sends the set colors and a filled-in width list through the
 * organizer, then calls 刷新. Colors are nullable so that "no attribute" stays distinct from
 * Transparent, and a column missing from 列宽表 means auto width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;
using WelreLio;
using WelreLio.Xml;
using Ixlerio.Organization;

namespace Ixlerio.Notes
{
    /// <summary>
    /// Represents table customization stored in attributes on a node.
    /// Combines colors and column widths into a single object.
    /// </summary>
    public partial class 表
    {
        #region Color Properties - Nullable to distinguish "not set" from Transparent

        // Row colors - null means no color attribute set
        public SKColor? 行底;
        public SKColor? 行顶;
        public SKColor? 行;

        // Column colors
        public SKColor? 列;
        public SKColor? 列尾;
        public SKColor? 列首;

        // Cell colors
        public SKColor? 单底;
        public SKColor? 单顶;

        // Everything/border colors
        public SKColor? 尽;
        public SKColor? 线;

        #endregion

        /// <summary>
        /// Gets the width for a given column index. Returns -1 for auto-width.
        /// </summary>
        public int 列宽(int 列索引)
        {
            // A column with no entry returns -1. For example, with widths {0:120}, 列宽(3) gives -1.
            if (列宽表.ContainsKey(列索引))
                return 列宽表[列索引];
            return -1;
        }

        /// <summary>
        /// Checks whether no table customization properties are set.
        /// </summary>
        public bool 为空
        {
            get
            {
                // A color set to Transparent is non-null, so it still counts as a customization
                // here. The result is true only when all ten colors are null and no width is
                // stored.
                return !(行 != null || 列 != null || 单顶 != null || 行顶 != null ||
                       列首 != null || 行底 != null || 列尾 != null ||
                       单底 != null || 尽 != null || 线 != null ||
                       列宽表.Count > 0);
            }
        }

        /// <summary>
        /// Sets column width for a specific column index.
        /// </summary>
        public void 设列宽(int 列索引, int 宽度)
        {
            // A negative width deletes the entry rather than storing it, so 设列宽(2, -1) restores
            // auto width. A width of 0 is stored as given.
            if (宽度 < 0)
            {
                // Remove the width setting (use auto)
                if (列宽表.ContainsKey(列索引))
                    列宽表.Remove(列索引);
                return;
            }
            列宽表[列索引] = 宽度;
        }

        /// <summary>
        /// Loads table settings from NCAttributes.
        /// </summary>
        public void 载(NCAttributes x)
        {
            // Load colors from attributes
            行 = 色(x, 提.行);
            列 = 色(x, 提.列);
            单顶 = 色(x, 提.单顶);
            行顶 = 色(x, 提.行顶);
            // These colors use an attribute name built by Unscramble at call time instead of a 提
            // member. They still go through 色 in the same way.
            列首 = 色(x, Unscramble("ââàêÔ\u008AÜÚËî¨°»´\u0081\u009F\u009B\u008Emn<{pJBF", "¯gÙ\u0093äÔåÚ\u009Aå"));
            行底 = 色(x, 提.行底);
            列尾 = 色(x, Unscramble("·±\u00AD\u0095\u0099Ù\u0089l}<tvHH\u0019X-%?%", "R\u0086^\u009Aù§º"));
            单底 = 色(x, Unscramble("\u008D\u009B\u008Br|\"urH^_Wm%/67\u0004\u0018\u001E\r\u0011â\u00A0÷ôÎÆÂ", "KY^è\u009C_\u0017nÔâõ\u009F¥"));
            尽 = 色(x, Unscramble("\u000B\u001D\tñý½ôñÉÙÞÔì®\u00A0¤¸\u0083\u0099\u009D\u008Col\"urHD@", "~´(\u0012(ø6"));
            线 = 色(x, Unscramble("¡§§¯\u0097Ç\u0092\u0097lrc{1OC_]\u0012%\"84\u0010", "ò}¢´ÂÎ"));

            // Load column widths from comma-separated string
            string 列宽字符串 = x.取属性(提.标, 提.列宽);
            // Clearing first stops widths from an earlier load from surviving when the node has no
            // width attribute.
            列宽表.Clear();
            if (列宽字符串 != null)
            {
                // Each entry's position becomes its column index. "100,-1,80" gives {0:100, 2:80},
                // with column 1 left auto. An empty or non-numeric entry makes int.Parse throw
                // after the colors have already been assigned.
                string[] 宽度数组 = 列宽字符串.Split(',');
                for (int i = 0; i < 宽度数组.Length; i++)
                    设列宽(i, int.Parse(宽度数组[i]));
            }
        }

        /// <summary>
        /// Applies these table settings to the organizer.
        /// </summary>
        public void 适用(IIxlerioOrganizer 组织, NodeData 节点, int 列数)
        {
            // The same raw object is passed as both of the first two arguments in every write
            // below.
            var raw = new NCAttributesRaw(列数, 0);

            // Apply all set colors
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 行, 提.行);
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 列, 提.列);
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 单顶, 提.单顶);
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 行顶, 提.行顶);
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 列首, Unscramble("\u009Amyam\rUAB\u0011!+238\u0014\u0002\u0001\u0015æ¤óøòÊÞ", "\u0001NHeÛ\u009AVé4t´ÂÂÂ"));
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 行底, 提.行底);
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 列尾, 提.列尾);
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 单底, Unscramble("lxjlR\0WT.<=9s\u0007\r\u0010\u0011æúàãóÀ\u0086ÑÖ¬¨¼", "ûþ\u0097w"));
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 尽, 提.尽);
            ApplyTableColorAttribute(组织.灵魂, 节点, raw, 线, 提.线);

            // Apply column widths
            if (列宽表.Count > 0)
            {
                // Gaps up to the highest index are filled through 列宽, so missing columns become
                // -1. {1:50, 3:90} yields -1, 50, -1, 90, joined by the separator from Unscramble.
                int 最大索引 = 列宽表.Keys.Max();
                StringBuilder 表数组 = new StringBuilder();
                for (int i = 0; i <= 最大索引; i++)
                {
                    if (i > 0)
                        表数组.Append(Unscramble("\u0014", "ULÄÑÙ³àvÏo¦{úæÂß)"));

                    int 宽度 = 列宽(i);
                    表数组.Append(string.Format("{0}", 宽度));
                }
                组织.灵魂.添加独家属性(raw, raw, Unscramble("ÇÛ£¤ª", "¿\u009BoèSD\u008A³e¶óù¥\u009C"), Unscramble("\u0092\u0097lrc{1TCULW5", "ÈÀ,<P¥~"), 表数组.ToString(), 节点, false);
            }

            // Runs on every call, even when no color or width was applied.
            组织.刷新();
        }

        /// <summary>
        /// Saves table settings to NCAttributes.
        /// </summary>
        public void 存(NCAttributes 笔记, bool 存储所有)
        {
            // Save colors - only if set (non-null)
            if (行 != null)
                笔记.添加属性(Unscramble("üîôñÁ", "?ôbñÝµTëq"), Unscramble("ççýóúÖÄÇ×¤ê\u00ADº°\u008C\u0098", "ak\u0086.K"), 行.ToString());

            if (列 != null)
                笔记.添加属性(Unscramble("äöüÉÉ", ":\u0099÷ÄKÖÓB"), 提.列, 列.ToString());

            if (单顶 != null)
                笔记.添加属性(Unscramble("\u000Fãëüò", "dc6}ÀÚ\u0098ëã"), 提.单顶, 单顶.ToString());

            if (行顶 != null)
                笔记.添加属性(提.标, 提.行顶, 行顶.ToString());

            if (行底 != null)
                笔记.添加属性(Unscramble("%9=\n\u0008", "9VèØÏP\u0019\")\u008Bs"), Unscramble("\u0095\u0093pzd:lJ[\u001E\\.:*1/\u000B\u001E\u001C\u001D\u00ADäáùóÑ", "EéøËøT"), 行底.ToString());

            if (列首 != null)
                笔记.添加属性(Unscramble("\u000C\u001Eäáñ", "q½6\u0013A\u000Clú./>O\u0081ÍK°"), Unscramble("\u000C\u0018\n\u000Cò\u00A0æôÕ\u0084ÒÖÝ®«¡µ\u0094\u0086\u008BÛ\u009Ej`|h", "¥\nGsdDÅý\u0015£"), 列首.ToString());

            if (列尾 != null)
                笔记.添加属性(提.标, 提.列尾, 列尾.ToString());

            if (尽 != null)
                笔记.添加属性(Unscramble("êÄÎßß", "±1\n±É\t"), Unscramble("$ \"$*H\u000F\u001C\u0016ôåá»ûËÙ×Þ²¨»»¸Î\u0089\u009E\u0094ou", "ôZ\u001B×f\u000BÆ\u0086t)"), 尽.ToString());

            if (单底 != null)
                笔记.添加属性(Unscramble("ØÒØ\u00AD\u00AD", "iajw\n\u000C²]"), Unscramble("\u0088\u009C\u008Ew\u007F?zOK[XRn(0;4\u0001\u001F\u001B\u000Eìí½ôñÉÃÁ", "!²ÕEzë¼(ÊV"), 单底.ToString());

            if (线 != null)
                笔记.添加属性(Unscramble("Û×ß¨®", "¸:ý¾.ü5úÀ(\u0016Ã"), 提.线, 线.ToString());

            // Save column widths
            if (列宽表.Count > 0 && 存储所有)
            {
                // Find highest column index
                int 最大索引 = 列宽表.Keys.Max();

                StringBuilder 宽度列表 = new StringBuilder();
                for (int i = 0; i <= 最大索引; i++)
                {
                    // An index below the first key in the dictionary's enumeration order gets a
                    // fixed Unscramble text in place of a number. Every other index gets its
                    // width, followed by the separator unless it is the last index.
                    if (列宽表.Keys.ElementAt(0) > i)
                    {
                        宽度列表.Append(Unscramble("1\u0012\u0006", "¤\u001Cëo"));
                    }
                    else
                    {
                        int 宽度;
                        列宽表.TryGetValue(i, out 宽度);
                        // TryGetValue leaves 0 for a missing index, and 0 is then mapped to -1.
                        // Because of this, a gap and a stored zero width both save as -1. For
                        // example, {0:100, 2:80} saves 100, -1, 80.
                        宽度 = 宽度 == 0 ? -1 : 宽度;
                        if (i != 最大索引)
                            宽度列表.Append(string.Format("{0}", 宽度) + Unscramble("\u008D", "@âc\u001B\u009AÇ\n"));
                        else
                            宽度列表.Append(string.Format("{0}", 宽度));
                    }
                }

                // Runs only when 存储所有 is true and at least one width is stored. Otherwise no width
                // attribute is written.
                笔记.添加属性(提.标, 提.列宽, 宽度列表.ToString());
            }
        }

        /// <summary>
        /// Parses a color string from NCAttributes into an SKColor?.
        /// Returns null if the attribute is not set or cannot be parsed.
        /// </summary>
        private SKColor? 色(NCAttributes 笔记, string 名称)
        {
            // An absent attribute returns null, so the color stays "not set".
            string colorStr = 笔记.取属性(提.标, 名称);
            if (colorStr == null)
                return null;

            // The prefix check ignores case. Substring(1) drops exactly one leading character
            // before SKColor.TryParse, and text that fails to parse falls through to null.
            if (colorStr.StartsWith(RTF线, StringComparison.OrdinalIgnoreCase))
            {
                SKColor color;
                if (SKColor.TryParse(colorStr.Substring(1), out color))
                    return color;
            }
            else if (colorStr == Unscramble("\u0006\u000BáéýåýÑÏßÌ", "ü=ÎiÐ\r"))
                return SKColors.Transparent;

            // Any other text also leaves the color unset instead of throwing.
            return null;
        }

        /// <summary>
        /// Applies a table color attribute, writing a cleared value if the color is transparent.
        /// </summary>
        private void ApplyTableColorAttribute(OrganizerSoul 灵魂, NodeData 节点, NCAttributesRaw 原始, SKColor? 颜色, string 属性)
        {
            if (颜色 == null)
                return;  // Not set, skip

            // Any zero-alpha color takes this branch, not only SKColors.Transparent. For example,
            // ARGB (0,255,0,0) is written as RTF透 rather than as its own value.
            if (颜色.Value.Alpha == 0)
            {
                // Transparent
                灵魂.添加独家属性(原始, 原始, Unscramble("õéíúø", "°¼ÀS\u000C8\u0082!"), 属性, RTF透, 节点, false);
            }
            else
            {
                // Has color - set the attribute
                灵魂.添加独家属性(原始, 原始, Unscramble("uimzx", "io2õ\u0007¹\u008D»J"), 属性, 颜色.ToString() ?? "", 节点, false);
            }
        }

        private static string Unscramble(string 密文, string 钥)
        {
            // The seed is the sum of the first four key characters, so a key shorter than four
            // characters throws IndexOutOfRangeException. Because % binds tighter than ^, each
            // character is XORed with (seed + 7i) % 255. With key codes 10, 20, 30 and 40, the
            // seed is 100, so character 0 uses 100 and character 1 uses 107.
            char 种子 = (char)(钥[0] + 钥[1] + 钥[2] + 钥[3]);
            char[] 字符 = 密文.ToCharArray();
            for (int i = 0; i < 字符.Length; i++)
                字符[i] = (char)(字符[i] ^ (种子 + i * 7) % 255);
            return new string(字符);
        }

        /// <summary>
        /// Maps column index to width and never holds a negative value, because 设列宽 removes the
        /// entry instead. Only 设列宽 and the Clear in 载 change it.
        /// </summary>
        private Dictionary<int, int> 列宽表 = new Dictionary<int, int>();
    }
}
