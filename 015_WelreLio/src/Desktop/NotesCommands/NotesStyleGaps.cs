// Gap: what the notes editor's style commands (Notes.NormalParagraph / Title / Subtitle / Heading1-4 / CodeParagraph: set the
// style of the selected paragraphs; Notes.Bold / Italic / Code: toggle an inline style on the selection, shown checked while the
// selection has it) use on the editor and its context, declared nowhere: EditorCommand's checkable subclass TextStyleCommand,
// Editor.SetParagraphStyle / ToggleTextStyle and the context's SelectionStyle (Refresh after a change, Has(style)).
// The editor keeps the styles it shows: the paragraphs' styles by index and the inline styles of the selected text.
using System.Collections.Generic;
using Ixlerio;
using WelreLio.Desktop.Commands;

namespace WelreLio.Desktop.NotesCommands
{
    public abstract class TextStyleCommand : EditorCommand
    {
        public override bool IsCheckable => true;
    }

    public abstract partial class NotesFoldingEditor
    {
        private readonly Dictionary<int, ParagraphStyle> _paragraphStyles = new Dictionary<int, ParagraphStyle>();

        /// <summary>The inline styles of the selected text.</summary>
        public ISet<TextStyle> SelectionTextStyles { get; } = new HashSet<TextStyle>();

        public ParagraphStyle GetParagraphStyle(int paragraph) =>
            _paragraphStyles.TryGetValue(paragraph, out ParagraphStyle style) ? style : ParagraphStyle.Normal;

        /// <summary>Gives every selected paragraph the style.</summary>
        public virtual void SetParagraphStyle(ParagraphStyle style)
        {
            for (int paragraph = Selection.Start.Paragraph; paragraph <= Selection.End.Paragraph; paragraph++)
            {
                _paragraphStyles[paragraph] = style;
            }
        }

        /// <summary>Switches the inline style off on the selection if it has it, else on.</summary>
        public virtual void ToggleTextStyle(TextStyle style)
        {
            if (!SelectionTextStyles.Remove(style))
            {
                SelectionTextStyles.Add(style);
            }
        }
    }

    public partial class NotesEditorContext
    {
        private NotesSelectionStyle _selectionStyle;

        public NotesSelectionStyle SelectionStyle => _selectionStyle ??= new NotesSelectionStyle(this);
    }

    /// <summary>The inline styles of the editor's selection as the toolbar and the menus show them; read again on Refresh.</summary>
    public class NotesSelectionStyle
    {
        private readonly NotesEditorContext _context;
        private HashSet<TextStyle> _styles = new HashSet<TextStyle>();

        public NotesSelectionStyle(NotesEditorContext context)
        {
            _context = context;
        }

        public void Refresh()
        {
            _styles = new HashSet<TextStyle>(_context.Editor.SelectionTextStyles);
        }

        public bool Has(TextStyle style) => _styles.Contains(style);
    }
}
