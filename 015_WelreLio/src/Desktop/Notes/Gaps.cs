// Gap: the notes editor's key and toolbar actions of WelreLio.Desktop.Notes ([RegisterControl("Notes.FindNext")] class ...
// : ShortcutSelectionAction / HotTextBoxAction, OnSelectionChanged(NoteEditorContext)) and the editor context they act on
// (MainWindow.Find / FindReplaceWhole / ReplaceFind, InsertImageFromFile, InsertToC, DisplayMathEditor); declared nowhere.
// The notes editor's window hands itself in as the context's MainWindow; the context's editing calls go to that window.
// The action base is the command base under another name: the project writes these eight actions as commands too
// ([Command("Notes.FindNext")] class FindNextCommand : NotesEditorCommand in Desktop/Notes/_xxx___xx__x__xxx____x_.cs, beside commands
// on NotesCommand overriding IsEnabled/IsVisible(CommandContext); [Command("Notes.FindNext")] class FindNextCommand : NoteFindCommand in Notes.xwt.cs), each by the
// same id, and its scrambled copy of Notes.InsertImage runs the action through the commands' execute (as LinkToUrlCommand beside it).
// So an action is an AppCommand: run by its id, it acts on the notes editor in front (NoteEditorAction.ActiveEditor), only while one is.
using System;

namespace WelreLio.Desktop.Notes
{
    /// <summary>Names a notes editor action for the editor's keys and toolbar ("Notes.FindNext").</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegisterControlAttribute : Attribute
    {
        public RegisterControlAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>An action of the notes editor, run on the editor's context when its key or button is used.</summary>
    public abstract class NoteEditorAction : WelreLio.Desktop.Commands.AppCommand
    {
        /// <summary>The notes editor in front (its window hands itself in); null while none is.</summary>
        public static NoteEditorContext ActiveEditor { get; set; }

        public abstract void OnSelectionChanged(NoteEditorContext editorContext);

        public override bool CanExecute(CommandContext context) => ActiveEditor != null;

        protected override void Execute(CommandContext context) => OnSelectionChanged(ActiveEditor);
    }

    /// <summary>An action bound to a key of the notes editor (find, replace).</summary>
    public abstract class ShortcutSelectionAction : NoteEditorAction
    {
    }

    /// <summary>An action of the notes editor's insert bar (image, table of contents, formula).</summary>
    public abstract class HotTextBoxAction : NoteEditorAction
    {
    }
}

namespace WelreLio.Desktop
{
    /// <summary>The notes editor an action acts on.</summary>
    public class NoteEditorContext
    {
        /// <summary>The notes editor's window (its find bar and insert tools).</summary>
        public INoteEditorWindow MainWindow { get; set; }

        public void InsertImageFromFile() => MainWindow.InsertImageFromFile();

        public void InsertToC() => MainWindow.InsertToC();

        public void DisplayMathEditor() => MainWindow.DisplayMathEditor();
    }

    public interface INoteEditorWindow
    {
        /// <summary>Finds the find bar's text again, forward or backward.</summary>
        void Find(bool forward);

        /// <summary>Opens the find bar with replace, over the whole note.</summary>
        void FindReplaceWhole();

        /// <summary>Replaces the found text and finds the next (or previous) one.</summary>
        void ReplaceFind(bool forward);

        void InsertImageFromFile();

        void InsertToC();

        void DisplayMathEditor();
    }
}
