/*
 * Defines the notes editor's menu commands, each bound to a command id through the Command
 * attribute and built on one of the shared notes command bases. The host asks each class about
 * IsVisible, IsEnabled, IsChecked, GetTitle or Tooltip, and the class answers from the notes
 * model, the text editor selection and the brain. Execute then passes the work to the NotesEditor
 * or its panel. Several commands build localization keys, tooltip suffixes or a URL through an
 * identical private Decode helper. The commands that export or open notes save them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using WelreLio;
using WelreLio.Client;
using WelreLio.Client.Links;
using WelreLio.Core;
using WelreLio.Core.Results;
using Ixlerio;
using Ixlerio.Markup;
using Ixlerio.RichText;
using WelreLio.Data;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[Command("Notes.PopUpTOC")]
    public class PopUpTocCommand : NotesCommand
    {
	    /// <summary>
	    /// The base check runs first, so a command the base disables stays off whatever the model
	    /// holds.
	    /// </summary>
	    public override bool IsEnabled(CommandContext context)
	    {
		    if (!base.IsEnabled(context)) return false;
		    var value = NotesModel.Properties.GetValue(
			    NotesModel.PropertyKeys.TableOfContents, 0);
		    // Enabled only when the table-of-contents property is set and holds at least one
		    // entry; an unset value or a zero-length one both disable the popup.
		    return value != PropertyValues.NotSet && value.Length > 0;
	    }

	    public override void Execute(NotesEditor editor)
	    {
		    var popup = new TableOfContentsPopup(NotesModel);
		    popup.Open();
	    }
    }

	[Command("Notes.ActivateMentionedThought")]
    public class ActivateMentionedThoughtCommand : NotesCommand
    {
	    /// <summary>
	    /// Visible only when the model holds a mentioned link and that link's thought is loaded in
	    /// the brain.
	    /// </summary>
	    public override bool IsVisible(CommandContext context)
	    {
		    return (NotesModel.MentionedLink != null &&
		            App.Brain.GetThought(NotesModel.MentionedLink.ThoughtId).IsLoaded());
	    }

	    public override bool AppendsEllipsis
	    {
		    get { return false; }
	    }

	    public override string GetTitle(CommandContext context)
	    {
		    string name = "";
		    ThoughtResult thought = App.Brain.GetThought(
			    NotesModel.MentionedLink.ThoughtId);
		    // If the thought is not loaded, the title is still built, with an empty name passed to
		    // the localized format.
		    if (thought.IsLoaded()) name = thought.Thought.Name;
		    return Localization.GetText(
			    Decode("PuLENXYj", "") + TitleSuffix, name);
	    }

	    public override void Execute(NotesEditor editor)
	    {
		    // The editor resolves the mentioned thought and gives its id to the callback, which
		    // asks the brain to activate it.
		    editor.WithMentionedThought(
			    thoughtId => App.Brain.ActivateThought(thoughtId, true, null));
	    }

	    /// <summary>
	    /// Turns an encoded string back into text: a seed char is summed from the key's first four
	    /// characters, then each character is XORed with a value that moves by 7 per position. Any
	    /// key characters after the fourth play no part.
	    /// </summary>
	    private static string Decode(string text, string key)
	    {
		    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		    char[] chars = text.ToCharArray();
		    // The % binds tighter than ^, so each char is XORed with (seed + i*7) % 255. For
		    // example, with seed 10 at i = 2 the mask is (10 + 14) % 255 = 24, and the mask wraps
		    // back past 254.
		    for (int i = 0; i < chars.Length; i++)
			    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		    return new string(chars);
	    }
    }

	[Command("Notes.LinkMentionedThought")]
    public class LinkMentionedThoughtCommand : NotesLinkCommand
    {
	    /// <summary>
	    /// Visible when the caret sits on a mention of a loaded thought, or when the model already
	    /// has a link target, even with no mention.
	    /// </summary>
	    public override bool IsVisible(CommandContext context)
	    {
		    var link = App.TextEditor.GetMentionAt(
			    App.TextEditor.Selection.Start);
		    return ((link != null && App.Brain.GetThought(
			    link.ThoughtId).IsLoaded()) ||
		            NotesModel.LinkTarget != null);
	    }

	    public override string Tooltip
	    {
		    get { return base.Tooltip + Decode("ÄäúÿËÇ×", "a1²Aã¡Ü\u0008¯Ó"); }
	    }

	    public override bool IsEnabled(CommandContext context)
	    {
		    if (!base.IsEnabled(context)) return false;

		    App.TextEditor.GetMentionAt(App.TextEditor.Selection.Start);
		    CharacterStyle characterStyle;
		    ParagraphStyle paragraphStyle;
		    App.TextEditor.Formatting.GetStyles(
			    App.TextEditor.Selection, out characterStyle, out paragraphStyle);
		    // Code blocks and text already styled as a link both disable linking; the style of the
		    // current selection decides.
		    return !paragraphStyle.IsCodeBlock && !characterStyle.IsLink;
	    }

	    public override string GetTitle(CommandContext context)
	    {
		    // The mention at the caret takes priority over the model's link target when choosing
		    // the title.
		    var link = App.TextEditor.GetMentionAt(App.TextEditor.Selection.Start);
		    if (link != null)
		    {
			    string name = "";
			    ThoughtResult thought = App.Brain.GetThought(link.ThoughtId);
			    if (thought.IsLoaded())
				    name = thought.Thought.Name;
			    return Localization.GetText(
				    Decode("", "2<\u009AÍj\u001F£êö") + TitleSuffix, name);
		    }

		    // With no mention, only a Web link target gets a title, and that title has no name
		    // argument.
		    if (NotesModel.LinkTarget.Kind == LinkTargetKind.Web)
			    return Localization.GetText(
				    Decode("y.%\"73\0E<\u0016ôâý»ÐÊÄÚì×¯¾\u0099¾\u008C\u009D\u0099\u0098\u0090", "ðÔm\u0007n\u0090"), 0, false);
		    // Any other target kind ends in an exception whose message carries the kind's name.
		    throw new Exception(Decode("±\u0085\u0097\u0081qmlbx@\u000BQV-*/;8C", "VÝfJ") +
		                        $"{NotesModel.LinkTarget.Kind}");
	    }

	    public override bool RequiresSelection
	    {
		    get { return false; }
	    }

	    public override void Execute(NotesEditor editor)
	    {
		    editor.LinkMentionedThought();
	    }

	    /// <summary>
	    /// Same transform as the Decode in ActivateMentionedThoughtCommand, with the same rule that
	    /// only the first four key characters form the seed.
	    /// </summary>
	    private static string Decode(string text, string key)
	    {
		    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		    char[] chars = text.ToCharArray();
		    for (int i = 0; i < chars.Length; i++)
			    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		    return new string(chars);
	    }
    }

	[Command("Notes.InsertLink")]
    public class InsertLinkCommand : NotesInsertCommand
    {
	    public override bool IsVisible(CommandContext context)
	    {
		    return NotesModel != null;
	    }

	    public override bool IsEnabled(CommandContext context)
	    {
		    // A read-only editor disables insertion before the caret's link is parsed.
		    if (!base.IsEnabled(context) ||
		        App.TextEditor.IsReadOnly)
			    return false;
		    string text;
		    string url;
		    LinkInfo webdata;
		    LinkInfo id;
		    bool isWebLink;
		    // Only isWebLink is used from the parse; the text, URL and link info outputs are
		    // discarded.
		    NotesModel.LinkParser.ParseLink(
			    App.TextEditor.Selection.Start,
			    out text, out url, out webdata, out id, out isWebLink);
		    // A caret on a web link disables this command; otherwise the result depends on whether
		    // notes can be edited.
		    if (isWebLink) return false;
		    return App.CanEditNotes;
	    }

	    public override string GetTitle(CommandContext context)
	    {
		    LinkInfo webdata;
		    // One title applies when a model exists and the selected range has no link yet. In
		    // every other case, including a null model, the second title is used.
		    if (NotesModel != null &&
		        !NotesModel.TryGetLink(NotesModel.SelectedRange,
			        out webdata))
			    return Localization.GetText(
				    Decode("SxsHM]^o\u0006 \"8\u0017E;\u0017óâüáÐÊÄÚ", "\u001Bq÷\u008Bëù%T\n"), 0, false);
		    return Localization.GetText(
			    Decode("", "\u0098OÙ¢\u00800üº"), 0, false);
	    }

	    public override string Tooltip
	    {
		    get { return base.Tooltip + Decode("}/#02\u000C\u000E", "sK\u008CóÅFY|:wOx\u0089\u0094"); }
	    }

	    public override bool ShowsDialog
	    {
		    get { return true; }
	    }

	    public override void Execute(NotesEditor editor)
	    {
		    editor.InsertLink();
	    }

	    /// <summary>
	    /// Same character transform as the other Decode helpers in this file.
	    /// </summary>
	    private static string Decode(string text, string key)
	    {
		    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		    char[] chars = text.ToCharArray();
		    for (int i = 0; i < chars.Length; i++)
			    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		    return new string(chars);
	    }
    }

	[Command("Notes.InsertTable")]
    public class InsertTableCommand : NotesInsertCommand
    {
	    public override bool IsEnabled(CommandContext context)
	    {
		    // Tables cannot be nested: if the caret's paragraph already belongs to a table, the
		    // command is disabled.
		    if (!base.IsEnabled(context) ||
		        App.TextEditor.Tables.Contains(
			        App.TextEditor.Selection.Start.Paragraph)) return false;
		    return App.CanEditNotes;
	    }

	    public override void Execute(NotesEditor editor)
	    {
		    // The popup is anchored to the panel's insert-table button and receives the editor it
		    // inserts into.
		    WindowFrame window = new InsertTablePopup(
			    editor.Panel.InsertTableButton, editor);
		    Point loc = DesktopServices.Screen.GetScreenLocation(
			    editor.Panel.InsertTableButton);
		    // Moves the popup just below the button. A button at screen Y = 100 with height 24
		    // puts the popup's top at 124.
		    loc.Y += (editor.Panel.InsertTableButton.ScreenBounds.
			    Height);
		    window.Location = loc;
		    window.Show();
	    }
    }

	[Command("Notes.InsertMathematicalExpression")]
    public class InsertMathematicalExpressionCommand : NotesInsertCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.InsertMathExpression();
	    }
    }

	[Command("Notes.InsertImage")]
    public class InsertImageCommand : NotesInsertCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.InsertImage();
	    }
    }

	[Command("Notes.InsertTOC")]
    public class InsertTocCommand : NotesInsertCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.InsertTableOfContents();
	    }
    }

	[Command("Notes.FindReplace")]
    public class FindReplaceCommand : NotesEditorCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.Panel.ShowFindReplace();
	    }
    }

	[Command("Notes.FindNext")]
    public class FindNextCommand : NotesEditorCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.Panel.Find(true);
	    }
    }

	[Command("Notes.FindPrevious")]
    public class FindPreviousCommand : NotesEditorCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.Panel.Find(false);
	    }
    }

	[Command("Notes.ReplaceNext")]
    public class ReplaceNextCommand : NotesEditorCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.Panel.Replace(true);
	    }
    }

	[Command("Notes.ReplacePrevious")]
    public class ReplacePreviousCommand : NotesEditorCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.Panel.Replace(false);
	    }
    }

    #region Analysis

	[Command("Notes.ToggleShowWordCount")]
    public class ToggleShowWordCountCommand : NotesEditorCommand
    {
	    /// <summary>
	    /// The panel flips the display; IsChecked below reads the preference back, so the menu
	    /// check mark follows that setting.
	    /// </summary>
	    public override void Execute(NotesEditor editor)
	    {
		    editor.Panel.ToggleWordCount();
	    }

	    public override bool IsChecked(CommandContext context)
	    {
		    return DesktopServices.Preferences.ShowWordCount;
	    }
    }

    #endregion

    #region Export

	[Command("Notes.OpenInBrowser")]
    public class OpenInBrowserCommand : NotesCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    // Notes are saved before the browser is opened, so the save must stay first.
		    editor.SaveNotes(false);
		    editor.OpenInBrowser();
	    }
    }

	[Command("Notes.CreateDocument")]
    public class CreateDocumentCommand : NotesEditorCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.SaveNotes(false);
		    // The exporter takes a list of thought ids; here the list holds only the thought being
		    // edited.
		    List<Guid> things = new List<Guid>();
		    things.Add(editor.ThoughtId);
		    // Export options come from the app settings, and the main window is passed to Export.
		    DocumentExporter Brain = new DocumentExporter(
			    App.Brain,
			    things, App.Settings.GetExportOptions());
		    Brain.Export(App.MainWindow);
	    }
    }

	[Command("Notes.Print")]
    public class PrintCommand : NotesEditorCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    editor.Print();
	    }
    }

	[Command("Notes.MarkdownReference")]
    public class MarkdownReferenceCommand : NotesEditorCommand
    {
	    public override void Execute(NotesEditor editor)
	    {
		    // The URL is decoded at call time and passed with true to the platform's opener.
		    Platform.OpenUrl(
			    Decode(
				    "ÀÛÂÍ·ñýö\u0097\u0090\u0099Û\u0088lnpkAN@\u001B_,'~<0\u0005\u001E[\u0016ãûûóñÒÂ\u009EÓ¯®\u00A0", ""),
			    true);
	    }

	    /// <summary>
	    /// Identical transform to the other Decode helpers: a seed from four key characters, then a
	    /// per-position XOR mask that steps by 7 and wraps at 255.
	    /// </summary>
	    private static string Decode(string text, string key)
	    {
		    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		    char[] chars = text.ToCharArray();
		    for (int i = 0; i < chars.Length; i++)
			    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		    return new string(chars);
	    }
    }
    #endregion
}
