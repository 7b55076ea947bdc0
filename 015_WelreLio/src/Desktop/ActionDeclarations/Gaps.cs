// Gap: the declarations of the note actions ([Id("Notes.CreateDocument")] class ... : GenericActionDeclaration, Run(ActionArgument); none built: the Print, OpenInBrowser, MarkdownReference and ToggleShowWordCount ones are listed copies of Commands/Notes),
// the argument they run on (the note pane that shows the note) and the launcher that opens web addresses
// (WebLauncher.OpenUrl, also called by Commands/Notes/NoteCommands.cs); declared nowhere.
using System;

namespace WelreLio.Desktop.ActionDeclarations
{
    public abstract class GenericActionDeclaration
    {
        /// <summary>The id the class is marked with ([Id("Notes.Print")]).</summary>
        public string Id => ((CommandAttribute)Attribute.GetCustomAttribute(GetType(), typeof(CommandAttribute)))?.Name;
    }

    /// <summary>The note an action is run on, as the note pane hands it over.</summary>
    public abstract class ActionArgument
    {
        public abstract Guid ThoughtId { get; }
    }
}

namespace WelreLio
{
    public static class WebLauncher
    {
        /// <summary>Opens the address with the system's opener; answers whether one could be started.</summary>
        public static bool OpenUrl(string url, bool external)
        {
            return !string.IsNullOrEmpty(url) && Xwt.Desktop.OpenFile(url);
        }
    }
}
