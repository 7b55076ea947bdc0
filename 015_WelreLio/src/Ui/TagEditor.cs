/*
 * Holds the state that the other parts of the tag editor share: the public result and the header
 * and content tables. It also holds the layout constants, references to the main widgets, the
 * `groups` tree with its expansion map, the expand and collapse icons, the localized labels and
 * the theme colors. The static fields and the instance field initializers run before the
 * constructor body. This is why the labels, tables and colors are ready when the constructor and
 * AddGroup use them. Decode is static so these initializers can call it.
 */
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Editing;
using WelreLio.UI.Controls;
using WelreLio.Utilities;

namespace WelreLio.UI
{
    public partial class TagEditor : DialogWindow
    {
        #region public properties

        /// <summary>
        /// Null after a cancel, and set to a new result by ApplyChanges when the dialog is
        /// accepted. It is only assigned inside the class.
        /// </summary>
        public TagEditResult Result { get; private set; }

        #endregion
        #region private properties

        /// <summary>
        /// The width of the empty fifth header column: 1 on macOS and 18 elsewhere.
        /// </summary>
        private int CollapsedColumnWidth // Collapsed/Expanded column size
        {
            get
            {
                if (Platform.IsMacOS)
                    return 1;
                return 18;
            }
        }

        #endregion
        #region private readonly properties

        private readonly Xwt.Table headerTable = new();
        /// <summary>
        /// Created once and reused for the whole dialog life. RefreshTable clears and refills it
        /// rather than replacing it.
        /// </summary>
        private readonly Xwt.Table contentTable = new();

        #endregion

        // Fields
        private const int RowIndent = 4; // Left padding of the rows.
        private const int WindowWidth = 347; // Width of the window.
        /// <summary>
        /// The same width goes to the group header check cells built in AddGroup, so both tables
        /// use one column size.
        /// </summary>
        private const int HeaderColumnWidth = 52; // Width of the check box columns of the header.
        private const double SubTagIndent = 20d; // Indentation of the sub tags.
        private const int MaxContentHeight = 520; // Max height of the content before adding a scrollbar.

        private Xwt.VBox mainBox;
        private Xwt.VBox contentBox;
        private Xwt.Label explanationLabel;
        /// <summary>
        /// The width request of this cell is the reference that SyncColumnWidths copies to every
        /// tag row's name cell.
        /// </summary>
        private GridCell nameHeaderCell;

        // The scrolled window.
        private Xwt.ScrollView scrollView;

        // The list that contains the widget of each tag of the vbox
        private List<TreeNode<List<Xwt.Widget>>> groups;

        /// <summary>
        /// Maps each non-empty group's display name to true when its tag rows are shown. Read by
        /// RefreshTable and flipped by ToggleGroup.
        /// </summary>
        private Dictionary<string, bool> expandedGroups;

        /// <summary>
        /// Swapped on a group's expand button whenever its expansion state changes.
        /// </summary>
        private Xwt.Drawing.Image expandedIcon;
        private Xwt.Drawing.Image collapsedIcon;

        #region private readonly strings

        /// <summary>
        /// The group name strings below also serve as keys in `expandedGroups` and are compared in
        /// ApplyChanges. They must therefore be distinct from one another.
        /// </summary>
        private readonly string titleText = Localization.GetText(Decode("¼ifbz{\rzPKK#\u000E;5\u0004\u0005\u0019\u0014\n«ÄöûÅÍÝ", "#4e<BY\u008B¦"), 0, false);
        private readonly string explanationText = Localization.GetText(Decode("¼ifbz{\rzPKK#\u000E;5\u0004\u0005\u0019\u0014\n«ÄöûÅÍÝ", "#4e<BY\u008B¦"), 0, false);
        private readonly string storeText = Localization.GetText(Decode("îâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5`\\FPR.:\u007F\u0011\u0013\u0011\u0001", "è|l`Qúý¥.\u0019\tb"), 0, false);
        private readonly string typesText = Localization.GetText(Decode("îâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5`\\FZR.<|", "OÈ]f\u0085"), 0, false);
        private readonly string tagsText = Localization.GetText(Decode("µ\u0091akar2sKBLZ\u0005\":=\u000E\0\u0013\u0003PÑíôé", "Xõ\u0091\u0012ê¤DO"), 0, false);
        private readonly string standardExtendedText = Localization.GetText(Decode("dNOYS$d\u00019,\u0012\u00087\u0014ìïüþýÑ\u0082ÿÓ¯£¼", "¨ª¦&ý5<\u008DÛ/"), 0, false);
        private readonly string coreText = Localization.GetText(Decode("¤\u008E\u008F\u0099\u0093c%BxSSKvS-,=1<\u0012C8\u0012ìâÄîîÀß", "úðÖýæì\u0018ïÞ"), 0, false);
        private readonly string thingsText = Localization.GetText(Decode("îâÌçýÊÄ\u009FüÚµ¦¤¥¯½x+\u0013\u0006\u0001%]\u009C", "\u0008Þ\"qÍËù÷\""), 0, false);
        private readonly string notSupportedText = Localization.GetText(Decode("$\u000E\u000F\u0019\u0013ä¤ÁùìÒÈ÷Ô¬¯¼¾½\u0091Âµ\u0095pn\u007Fcj@B\u007FS/#<", "?Ï\u009F±R:Ç^\u000C"), 0, false);
        private readonly string nameHeaderText = Localization.GetText(Decode("\u00AD\u0099\u0096\u0092ij:KCZDR}*\"56\u0008\u000B\u001BX8üâáíÉÉÉúÞ©¯²¬", "K[³\u008FÚÑÔ¯"), 0, false);
        private readonly string showHeaderText = Localization.GetText(Decode("îâÌçýÊÄ\u009FüÚµ¬¸®®µ¥nS0\u00184S#u", "Niê\u009Clö÷<e¦"), 0, false);
        private readonly string hideHeaderText = Localization.GetText(Decode("õÑÞª¢³õ²\u0088\u0083\u0083\u009BEbz}N@SC\u0010\u0006###", "\u0003 ÌÁyí\u0008=[Ü\u0099Xj\u000C"), 0, false);
        private readonly string behaviorHeaderText = Localization.GetText(Decode("ÆàñûñÂ\u0082ãÛ²¼ª\u0095²\u008A\u008D\u009E\u0090b|!EvM[", "qÍ\u0096¬¹ñ\u0013"), 0, false);

        #endregion
        #region private static readonly fields

        private static readonly string ExpandedIconPath = Decode("", "\u009CçÕr\u0010fYÑ");
        private static readonly string CollapsedIconPath = Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5`\\DCQ+?}\u001F\u0019\u0018\u000E\u0018\u0019Åùàö×\u008AÍÙÓ°¯µö¯\u0088\u008A", "D\u0002>ô");
        /// <summary>
        /// The bottom margin under the explanation label at the top of the window.
        /// </summary>
        private static readonly int DefaultMargin = 5;
        /// <summary>
        /// The header color fills the top column titles. The even and odd colors stripe the grid
        /// rows, and the content color fills the box behind the scroll view.
        /// </summary>
        private static readonly Xwt.Drawing.Color HeaderColor = Theme.HeaderBackground;
        private static readonly Xwt.Drawing.Color EvenRowColor = Theme.EvenRowBackground;
        private static readonly Xwt.Drawing.Color OddRowColor = Theme.OddRowBackground;
        private static readonly Xwt.Drawing.Color ContentColor = Theme.ContentBackground;

        #endregion
    }
}
