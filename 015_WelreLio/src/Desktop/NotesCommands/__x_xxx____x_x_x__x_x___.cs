/*
 * Nine menu commands set left, center or right text alignment for a table column, a row or the
 * whole table. The column and row commands depend on TableHeader. When a header is set, they are
 * always visible and are enabled only if the header matches their kind. They also append a suffix
 * to Title and, on single-only calls, act at the header's Position instead of the selection start.
 * Without a header, they fall back to base enablement, and to base visibility combined with notes
 * focus. Every class has its own private Decode, which rebuilds the Title and Text suffixes from
 * stored strings on each property read, while the table commands extend only Text and always act
 * at the selection start.
 */
using WelreLio.Commands;
using WelreLio.Notes;
namespace WelreLio.Desktop.NotesCommands
{
    /// <summary>
    /// Left-aligns a column; the column, row and table classes below follow this pattern and differ
    /// only in the editor call, the alignment and the header test.
    /// </summary>
    [MenuCommand("NotesTable.JustifyColumnLeft")]
    public class JustifyColumnLeftCommand : NotesCommand
    {
        /// <summary>
        /// With no header the title is the base title unchanged; otherwise a decoded suffix is
        /// appended, and it is decoded again on every read.
        /// </summary>
        public override string Title {
            get {
                return base.Title + (TableHeader is null ? string.Empty : Decode("}/#02\u000C\u000E", "^\u008DÇ\u008Bõ;\u000C`aá\u008D%Ñ\u00A0B\u000B"));
            }
        }
        /// <summary>
        /// The suffix is decoded on every read of Text, whether or not a header is set.
        /// </summary>
        public override string Text {
            get {
                return base.Text + Decode("", "\u00AD_Ñ\u000Büp");
            }
        }
        /// <summary>
        /// A present header decides alone: a column header enables this command, a row header
        /// disables it, and base enablement is consulted only when no header is set.
        /// </summary>
        public override bool IsEnabled(MenuItem item) {
            if (!(TableHeader is null)) {
                return TableHeader.IsColumn;
            }
            return base.IsEnabled(item);
        }
        /// <summary>
        /// A header makes the command visible even when the notes area lacks focus; without one,
        /// both base visibility and focus are required.
        /// </summary>
        public override bool IsVisible(MenuItem item) {
            return !(TableHeader is null) || (base.IsVisible(item) && IsNotesFocused);
        }
        /// <summary>
        /// The target is the selection start unless the call is single-only and a header exists, in
        /// which case it is the header's position; when singleOnly is false, a present header is
        /// ignored.
        /// </summary>
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            Ixlerio.TextModel.TextPosition span = arg.NotesEditor.Selection.Start;
            if (singleOnly && !(TableHeader is null)) {
                span = TableHeader.Position;
            }
            arg.NotesEditor.JustifyColumn(span, Ixlerio.TextAlignment.Left);
        }
        /// <summary>
        /// Decode XORs each character of text with a mask built from key, so the output always has
        /// the same length as text.
        /// </summary>
        private static string Decode(string text, string key) {
            // The four character codes are summed as an int and cast back to char, so the seed
            // wraps modulo 65536; for example, four characters of code 100 give a seed of 400.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // Because % binds tighter than ^, the mask is (seed + 7i) mod 255, which always
                // lies between 0 and 254, so only the low eight bits of a character change; with
                // seed 400 the masks for i = 0, 1, 2 are 145, 152 and 159.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Center-aligns a column, with the same header-driven title, enablement, visibility and target
    /// choice as the left column command.
    /// </summary>
    [MenuCommand("NotesTable.JustifyColumnCenter")]
    public class JustifyColumnCenterCommand : NotesCommand
    {
        public override string Title {
            get {
                return base.Title + (TableHeader is null ? string.Empty : Decode("r^P!%==", "QâÄ7ØÔ,"));
            }
        }
        public override string Text {
            get {
                return base.Text + Decode("äÄÚß«§·", "^>·R\u0019½¾#n?\u001DxÃÉ");
            }
        }
        public override bool IsEnabled(MenuItem item) {
            if (!(TableHeader is null)) {
                return TableHeader.IsColumn;
            }
            return base.IsEnabled(item);
        }
        public override bool IsVisible(MenuItem item) {
            return !(TableHeader is null) || (base.IsVisible(item) && IsNotesFocused);
        }
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            Ixlerio.TextModel.TextPosition span = arg.NotesEditor.Selection.Start;
            if (singleOnly && !(TableHeader is null)) {
                span = TableHeader.Position;
            }
            arg.NotesEditor.JustifyColumn(span, Ixlerio.TextAlignment.Center);
        }
        /// <summary>
        /// Uses the same decoding as every other copy in this file: the seed is the sum of the
        /// key's first four characters and each mask is (seed + 7i) mod 255.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Right-aligns a column; as with the other column commands, only a column header enables it.
    /// </summary>
    [MenuCommand("NotesTable.JustifyColumnRight")]
    public class JustifyColumnRightCommand : NotesCommand
    {
        public override string Title {
            get {
                return base.Title + (TableHeader is null ? string.Empty : Decode("i[W$. 2", ""));
            }
        }
        public override string Text {
            get {
                return base.Text + Decode("³\u0091ncg{{", "5¼·HJ8º?\u0015û");
            }
        }
        public override bool IsEnabled(MenuItem item) {
            if (!(TableHeader is null)) {
                return TableHeader.IsColumn;
            }
            return base.IsEnabled(item);
        }
        public override bool IsVisible(MenuItem item) {
            return !(TableHeader is null) || (base.IsVisible(item) && IsNotesFocused);
        }
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            Ixlerio.TextModel.TextPosition span = arg.NotesEditor.Selection.Start;
            if (singleOnly && !(TableHeader is null)) {
                span = TableHeader.Position;
            }
            arg.NotesEditor.JustifyColumn(span, Ixlerio.TextAlignment.Right);
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Left-aligns a row; unlike the column commands, a header enables it only when that header is
    /// not a column.
    /// </summary>
    [MenuCommand("NotesTable.JustifyRowLeft")]
    public class JustifyRowLeftCommand : NotesCommand
    {
        public override string Title {
            get {
                return base.Title + (TableHeader is null ? string.Empty : Decode("]OCPR,.", "@mÜ\u0094wÆ"));
            }
        }
        public override string Text {
            get {
                return base.Text + Decode("", "V B\u0094Þäw");
            }
        }
        /// <summary>
        /// The negated IsColumn test mirrors the column commands, so for any set header exactly one
        /// of the two groups is enabled, while the other is shown but disabled.
        /// </summary>
        public override bool IsEnabled(MenuItem item) {
            if (!(TableHeader is null)) {
                return !TableHeader.IsColumn;
            }
            return base.IsEnabled(item);
        }
        public override bool IsVisible(MenuItem item) {
            return !(TableHeader is null) || (base.IsVisible(item) && IsNotesFocused);
        }
        /// <summary>
        /// JustifyRow gets the same target choice as the column commands: the header's position
        /// only for single-only calls with a header set.
        /// </summary>
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            Ixlerio.TextModel.TextPosition span = arg.NotesEditor.Selection.Start;
            if (singleOnly && !(TableHeader is null)) {
                span = TableHeader.Position;
            }
            arg.NotesEditor.JustifyRow(span, Ixlerio.TextAlignment.Left);
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Center-aligns a row under the same row-header rules as the left row command.
    /// </summary>
    [MenuCommand("NotesTable.JustifyRowCenter")]
    public class JustifyRowCenterCommand : NotesCommand
    {
        public override string Title {
            get {
                return base.Title + (TableHeader is null ? string.Empty : Decode("ÝÏÃÐÒ¬®", ""));
            }
        }
        public override string Text {
            get {
                return base.Text + Decode("dDZ_+'7", "¹(\u0002Bªh\u0010ægà\u008A\u000B0n");
            }
        }
        public override bool IsEnabled(MenuItem item) {
            if (!(TableHeader is null)) {
                return !TableHeader.IsColumn;
            }
            return base.IsEnabled(item);
        }
        public override bool IsVisible(MenuItem item) {
            return !(TableHeader is null) || (base.IsVisible(item) && IsNotesFocused);
        }
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            Ixlerio.TextModel.TextPosition span = arg.NotesEditor.Selection.Start;
            if (singleOnly && !(TableHeader is null)) {
                span = TableHeader.Position;
            }
            arg.NotesEditor.JustifyRow(span, Ixlerio.TextAlignment.Center);
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Right-aligns a row under the same row-header rules as the left row command.
    /// </summary>
    [MenuCommand("NotesTable.JustifyRowRight")]
    public class JustifyRowRightCommand : NotesCommand
    {
        public override string Title {
            get {
                return base.Title + (TableHeader is null ? string.Empty : Decode("WuMNXVX", ""));
            }
        }
        public override string Text {
            get {
                return base.Text + Decode("", "");
            }
        }
        public override bool IsEnabled(MenuItem item) {
            if (!(TableHeader is null)) {
                return !TableHeader.IsColumn;
            }
            return base.IsEnabled(item);
        }
        public override bool IsVisible(MenuItem item) {
            return !(TableHeader is null) || (base.IsVisible(item) && IsNotesFocused);
        }
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            Ixlerio.TextModel.TextPosition span = arg.NotesEditor.Selection.Start;
            if (singleOnly && !(TableHeader is null)) {
                span = TableHeader.Position;
            }
            arg.NotesEditor.JustifyRow(span, Ixlerio.TextAlignment.Right);
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Left-aligns the whole table at the selection start; without IsEnabled, IsVisible or Title
    /// overrides, the table commands ignore TableHeader and rely on base behaviour.
    /// </summary>
    [MenuCommand("NotesTable.JustifyTableLeft")]
    public class JustifyTableLeftCommand : NotesCommand
    {
        public override string Text {
            get {
                return base.Text + Decode("\u0001#?<6\u0008\n", "¥¢¶D\u0011ÀK");
            }
        }
        /// <summary>
        /// singleOnly has no effect here, because the target is always the selection start.
        /// </summary>
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            arg.NotesEditor.JustifyTable(arg.NotesEditor.Selection.Start, Ixlerio.TextAlignment.Left);
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Center-aligns the whole table, differing from the left table command only in alignment.
    /// </summary>
    [MenuCommand("NotesTable.JustifyTableCenter")]
    public class JustifyTableCenterCommand : NotesCommand
    {
        public override string Text {
            get {
                return base.Text + Decode("qS/,&8:", "1ø_©x'\u0002¶\u008D\u00187Ïv");
            }
        }
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            arg.NotesEditor.JustifyTable(arg.NotesEditor.Selection.Start, Ixlerio.TextAlignment.Center);
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Right-aligns the whole table, differing from the left table command only in alignment.
    /// </summary>
    [MenuCommand("NotesTable.JustifyTableRight")]
    public class JustifyTableRightCommand : NotesCommand
    {
        public override string Text {
            get {
                return base.Text + Decode("", "J-Â(xÔæÌÓ¼\u00159^");
            }
        }
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            arg.NotesEditor.JustifyTable(arg.NotesEditor.Selection.Start, Ixlerio.TextAlignment.Right);
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
