/*
 * Defines the context-menu actions that operate on a single thought: opening it in the web client,
 * restoring a forgotten thought, setting or clearing its dynamic wallpaper, showing its history or
 * properties window, and swapping its name with its label. Each action gates itself through
 * IsVisible and CanExecute and does its work in Execute. All of them read shared state from
 * TargetedAction's static members (Target, Brain, Selection, MainWindow, Session). Several classes
 * carry an identical private Decode that turns stored strings into logger names, localization
 * keys, URL pieces and file-filter text.
 */
using System;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Accounts;
using WelreLio.Client.Sharing;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.TargetedActions
{
    /// <summary>
    /// Usable only when the user is signed in, the cloud session is connected, and the main
    /// window's brain has a matching account entry. Only the default host gets a browser URL; any
    /// other server is logged instead.
    /// </summary>
    [ActionType( "Thought.OpenThoughtInWebClient" )]
    public class OpenThoughtInWebClientAction : CloudTargetedAction
    {
        /// <summary>
        /// The logger name comes from Decode and is computed once, at type initialization.
        /// </summary>
        static readonly ILogger Logger = LogManager.GetLogger(
            Decode( "gR$\n=74\nE6\u001Cóìúúì\u008DéÞÕÒ§£°¨Ì¦\u0080\u0092\u0090Re{nEAD~P\u0012)1\u0019\r\u0001\n\u0018\tÇäÿôÁÉÊ",
                    "" ) );

        public override bool CanExecute( ActionContext context )
        {
            // Both conditions must hold before the lookup runs; in every other case the action is
            // disabled.
            if( TargetedAction.IsSignedIn &&
                CloudSession.Status == ConnectionStatus.Connected )
            {
                return FindBrainEntry(
                    TargetedAction.MainWindow.BrainId.Value ) != null;
            }

            return false;
        }

        protected override void Execute( ActionContext context )
        {
            // Execute repeats the CanExecute lookup and uses the entry without a null check, so it
            // expects CanExecute to have returned true.
            BrainEntry brainEntry =
                FindBrainEntry(
                    TargetedAction.MainWindow.BrainId.Value );

            // Enumerable.Single throws when no server, or more than one, has the entry's host, so
            // exactly one configured server per host is expected.
            CloudServer server = System.Linq.Enumerable.Single(
                App.Accounts.GetServers( ),
                candidate =>
                    ( candidate.Host
                      == brainEntry.ServerHost ) );

            if( server.Host
                == CloudServer.DefaultHost )
            {
                // The URL joins the web client base, the session's brain id and the active
                // thought's id, separated by two decoded segments.
                Browser.Open(
                    CloudServer.WebClientUrl +
                    Decode(
                        "\x419\x4166\x422\x42a\x41d\x44f", "чюмыьэ" ) +
                    CloudSession.BrainId.ToString( ) +
                    Decode(
                        "\x42d\x430\x42f\x41e\x426\x434", "CøCÁûlT\u0014o" ) +
                    TargetedAction.Brain.ActiveThought.Id.ToString( ),
                    true );

                // Returning here keeps the default-host case out of the log call below.
                return;
            }

            // For any non-default server, the decoded message with the server's name appended is
            // logged, and nothing is opened.
            Logger.Log(
                LogText.Format(
                    Decode(
                        "êÑÙÐª¸ó¬\u0088\u008D\u0098Ö\u0094k,qhN_\\SOd)7:\u0001\u0012\u001D\u0010\\÷âøë¿ÏÞ\u0094Õ\u00AD½ð£¶\u0080Ì\u0083\u0088mmetjLC]\u001A$&+&2\r\u0005\u0006C\u00A0",
                        "щепьы" ) +
                    server.Name ),
                27 );
        }

        /// <summary>
        /// Returns null for NoBrainId or for an id with no match. SingleOrDefault throws if two
        /// account entries share the same id.
        /// </summary>
        static BrainEntry FindBrainEntry( Guid brainId )
        {
            if( brainId == BrainEntry.NoBrainId )
            {
                return null;
            }

            return System.Linq.Enumerable.SingleOrDefault(
                App.Accounts.Brains,
                entry =>
                    ( entry.Id ==
                      brainId ) );
        }

        /// <summary>
        /// Requires a key of at least four characters. The seed is the sum of the first four key
        /// characters, truncated to a char.
        /// </summary>
        static string Decode(
            string text,
            string key )
        {
            char seed = (Char)(
                key[0] + key[1] +
                key[2] + key[3] );

            char[] chars = text.ToCharArray( );

            for( Int32 i = 0; i < chars.Length; ++i )
            {
                // Each character is XORed with (seed + 7·i) mod 255, so the mask is in 0..254. For
                // example, a seed of 300 gives a mask of 45 at index 0 and 52 at index 1. Because
                // XOR undoes itself, running the output through again with the same key restores
                // the input.
                chars[i] = (Char)( chars[i] ^ ( ( seed + ( i * 7 ) ) % 255 ) );
            }

            return new String( chars );
        }
    }

    /// <summary>
    /// Shown only for thoughts that have a ForgottenDateTime. Execute brings the thought back and
    /// refreshes the brain view.
    /// </summary>
    [ActionType( "Thought.RememberThought" )]
    public class RememberThoughtAction : TargetedAction
    {
        public override bool CanExecute( ActionContext context )
        {
            // Permission is checked only after visibility passes; the short-circuit also skips it
            // for targets that are not thoughts.
            return IsVisible( context ) &&
                   DesktopApp.Permissions.
                     CanEdit( TargetedAction.Target.BrainId,
                              TargetedAction.Target.Id );
        }

        public override bool IsVisible( ActionContext context )
        {
            if( !TargetedAction.IsThoughtTarget )
            {
                return false;
            }

            // A thought entry whose Thought is null is treated as not forgotten, so the action
            // stays hidden.
            Thought thought = TargetedAction.Brain.GetThoughtEntry(
                TargetedAction.Target.Id ).Thought;

            if( thought != null )
            {
                return thought.ForgottenDateTime.HasValue;
            }

            return false;
        }

        public override string GetTitle(
            ActionContext context )
        {
            // The localization key is a decoded prefix plus TitleKeySuffix. Its single format
            // argument is the target's title, or an empty string when there is no target.
            return Localizer.GetText(
                Decode( "¸lg|yqB\u0003", "Ú\u00904\\ZW9" ) + TitleKeySuffix,
                new String[]
                {
                    TargetedAction.Target == null ? "" : TargetedAction.Target.Title,
                } );
        }

        protected override void Execute( ActionContext context )
        {
            TargetedAction.Brain.RememberThought( TargetedAction.Target.Id );

            // The view is optional; without one, the change is made in the brain but nothing is
            // redrawn here.
            if( TargetedAction.Brain.View != null )
            {
                TargetedAction.Brain.View.Refresh();
            }
        }

        static string Decode(
            string text,
            string key )
        {
            char seed = (Char)( key[0] + key[1] +
                                key[2] + key[3] );

            char[] chars = text.ToCharArray( );

            for( Int32 i = 0; i < chars.Length; ++i )
            {
                chars[i] = (Char)( chars[i] ^ ( ( seed + ( i * 7 ) ) % 255 ) );
            }

            return new String( chars );
        }
    }

    /// <summary>
    /// Common gating for the wallpaper actions: a full version, an editable brain, and a thought
    /// target of kind Normal. Subclasses supply Execute, and the remove action narrows visibility.
    /// </summary>
    public abstract class DynamicWallpaperAction : TargetedAction
    {
        protected static readonly ILogger WallpaperLogger = LogManager.GetLogger(
            Decode( "qDVx3)&8s \u000E\u0001\u0012ôèþ»ßÌÇÜÙÑ¢¾ú\u009F\u009B\u0087\u0091\u009A\u0097eZuwNYQG[7\u000F<7\u000C\t\u0001\u0012?åø÷",
                    "_÷¡,Ï\"\u000C" ) );

        public override bool CanExecute( ActionContext context )
        {
            return App.IsFullVersion &&
                   TargetedAction.CanEditBrain &&
                   IsVisible( context );
        }

        public override bool IsVisible( ActionContext context )
        {
            // The cast to Thought relies on IsThoughtTarget meaning the target is a Thought.
            return TargetedAction.IsThoughtTarget &&
                   ( TargetedAction.Target as Thought ).Kind
                   ==
                   ThoughtKind.Normal;
        }

        /// <summary>
        /// Reads the thought from the repository by id rather than using Target. Returns false when
        /// the thought is missing or its wallpaper string is null or empty.
        /// </summary>
        protected bool HasWallpaper()
        {
            Thought thought =
                TargetedAction.Brain.GetThoughtRepository( ).GetById(
                    TargetedAction.Target.Id );

            return thought != null && !System.String.IsNullOrEmpty(
                       thought.DynamicWallpaper );
        }

        static string Decode(
            string text,
            string key )
        {
            char seed = (Char)( key[0] + key[1] +
                                key[2] + key[3] );

            char[] chars = text.ToCharArray( );

            for( Int32 i = 0; i < chars.Length; ++i )
            {
                chars[i] = (Char)( chars[i] ^ ( ( seed + ( i * 7 ) ) % 255 ) );
            }

            return new String( chars );
        }
    }

    [ActionType( "Thought.SetDynamicWallpaper" )]
    public class SetDynamicWallpaperAction : DynamicWallpaperAction
    {
        protected override void Execute( ActionContext context )
        {
            System.Guid thoughtId =
                TargetedAction.Target.Id;

            // The thought is loaded before the dialog opens, and its Id is what gets passed to
            // SetWallpaper afterward.
            Thought thought =
                TargetedAction.Brain.GetThoughtRepository( ).GetById(
                    thoughtId );

            Xwt.OpenFileDialog dialog = new Xwt.OpenFileDialog(

                 Localizer.GetText(
                    Decode(
                        "\x420\x430\x431\x43e\x447\x438\x439" +
                          "\x441\x442\x43e\x43b\x204\x444\x430\x439\x43b",
                        "" ),
                    0, false ) );

            NativeDialogs.Prepare();
            // The dialog starts in the folder saved after the last successful pick (see below).
            dialog.CurrentFolder = App.Settings.LastWallpaperFolder;
            Xwt.FileDialogFilter filter;

            // macOS and other platforms get separate filter definitions, each with a name and
            // three patterns.
            if( Platform.IsMacOS )
            {
                filter = new Xwt.FileDialogFilter(
                    Decode( "dYZ%,#", "\u007FYÙzv¼e®\u00AD" ),
                    new[]
                    {
                        Decode( "*7)", "\u000Bì\u0001GUSLE" ),
                        Decode( "tUIT", ".\u0008Å\"ïn\u0007" ),
                        Decode( "\u0007\u0010â", "æ»\u001C¸ÖSØ" )
                    } );
            }
            else
            {
                filter = new Xwt.FileDialogFilter(
                    Decode( "w(-4?\u0012", "" ),
                    new[]
                    {
                        Decode( "xw\n\u0017\t", "" ),
                        Decode( "×+fc\u007FF", "ÜDH\u0094uF\\A×Ù\u0089î" ),
                        Decode( "»¶ïÈÊ", "ËÆ\u0011í¯¦\u0096ObòÐ\u000BÊ" )
                    } );
            }

            // Adding the filter and also making it active means it is preselected when the dialog
            // opens.
            dialog.Filters.Add( filter );
            dialog.ActiveFilter = filter;

            // If the dialog is cancelled or returns an empty name, both the wallpaper and the
            // saved folder stay unchanged.
            if( dialog.Run( ) && !string.IsNullOrEmpty( dialog.FileName ) )
            {
                TargetedAction.Brain.SetWallpaper(
                    thought.Id, dialog.FileName );

                // GetParent gives the file's containing directory; for example, C:\Pics\a.png
                // stores C:\Pics.
                App.Settings.LastWallpaperFolder =
                    System.IO.Directory.GetParent( dialog.FileName ).FullName;
            }
        }

        static string Decode(
            string text,
            string key )
        {
            char seed = (Char)( key[0] + key[1] +
                                key[2] + key[3] );

            char[] chars = text.ToCharArray( );

            for( Int32 i = 0; i < chars.Length; ++i )
            {
                chars[i] = (Char)( chars[i] ^ ( ( seed + ( i * 7 ) ) % 255 ) );
            }

            return new String( chars );
        }
    }

    /// <summary>
    /// Visible only when the base rules hold and the thought already has a wallpaper. Passing null
    /// to SetWallpaper clears it.
    /// </summary>
    [ActionType( "Thought.RemoveDynamicWallpaper" )]
    public class RemoveDynamicWallpaperAction : DynamicWallpaperAction
    {
        public override bool IsVisible( ActionContext context )
        {
            return base.IsVisible( context ) && HasWallpaper();
        }

        protected override void Execute( ActionContext context )
        {
            TargetedAction.Brain.SetWallpaper( TargetedAction.Target.Id,
                                               null );
        }
    }

    [ActionType( "Thought.ShowThoughtHistory" )]
    public class ShowThoughtHistoryAction : TargetedAction
    {
        public override bool CanExecute( ActionContext context )
        {
            return TargetedAction.IsThoughtTarget;
        }

        /// <summary>
        /// Closes popups first, then builds the history window for the selected thought. It loads
        /// from the share when the selection is shared and from local data otherwise. Finally it
        /// places the window on the main window's screen and shows it.
        /// </summary>
        protected override void Execute( ActionContext context )
        {
            DesktopApp.DismissPopups( false );

            HistoryWindow historyWindow =
                new HistoryWindow(
                    TargetedAction.Session,
                    TargetedAction.Brain,
                    TargetedAction.Selection.Thought.Id,
                    HistoryTarget.Thought );

            Share share =
                TargetedAction.Selection.Share;

            if( share != null )
            {
                historyWindow.LoadFromShare(
                    TargetedAction.Session,
                    share );
            }
            else
            {
                historyWindow.LoadLocal();
            }

            historyWindow.PlaceOnScreen(
                TargetedAction.MainWindow.Screen );

            historyWindow.Show( );
        }
    }

    /// <summary>
    /// Only one properties window is allowed at a time.
    /// </summary>
    [ActionType( "Thought.ShowThoughtProperties" )]
    public class ShowThoughtPropertiesAction : TargetedAction
    {
        public override bool CanExecute( ActionContext context )
        {
            return TargetedAction.IsThoughtTarget;
        }

        /// <summary>
        /// Expression-bodied, so the text is decoded again on every read.
        /// </summary>
        public override string Description =>
            Decode("\x41d\x430\x43b\x430\x434\x43a\x430. ", "аїфѓє");

        protected override void Execute( ActionContext context )
        {
            ThoughtPropertiesWindow openWindow = ThoughtPropertiesWindow.Current;

            if( openWindow != null )
            {
                // If a window is already open, Execute returns without opening another or changing
                // the open one.
                return;
            }

            bool isReadOnly = false;

            Share share =
                TargetedAction.Selection.Share;

            // Only shared thoughts can be read-only: it requires a share whose access level for
            // the selection is ReadOnly. Local thoughts are always editable here.
            if( share != null )
            {
                isReadOnly =
                    TargetedAction.Selection.GetAccessLevel(
                        share.Id ) ==
                    AccessLevel.ReadOnly;
            }

            ThoughtPropertiesWindow propertiesWindow =
                new ThoughtPropertiesWindow(
                    TargetedAction.Session,
                    TargetedAction.Brain,
                    TargetedAction.Selection.Thought.Id,
                    isReadOnly );

            // A shared window is set up from the share; a local one loads from the brain.
            if( share != null )
            {
                propertiesWindow.InitializeShared(
                    TargetedAction.Session,
                    share );
            }
            else
            {
                propertiesWindow.LoadLocal();
            }

            propertiesWindow.PlaceOnScreen(
                TargetedAction.MainWindow.Screen );

            propertiesWindow.Show( );
        }

        static string Decode(
            string text,
            string key )
        {
            char seed = (Char)( key[0] + key[1] +
                                key[2] + key[3] );

            char[] chars = text.ToCharArray( );

            for( Int32 i = 0; i < chars.Length; ++i )
            {
                chars[i] = (Char)( chars[i] ^ ( ( seed + ( i * 7 ) ) % 255 ) );
            }

            return new String( chars );
        }
    }

    [ActionType( "Thought.SwitchNameAndLabel" )]
    public class SwitchNameAndLabelAction : TargetedAction
    {
        public override bool CanExecute( ActionContext context )
        {
            // When a properties window is open and the brain is editable, that window decides
            // whether the swap is possible.
            if( ThoughtPropertiesWindow.Current != null &&
                TargetedAction.CanEditBrain )
            {
                return ThoughtPropertiesWindow.Current.CanSwitchNameAndLabel;
            }

            if( TargetedAction.IsThoughtTarget &&
                TargetedAction.CanEditBrain )
            {
                Thought thought =
                    (Thought)TargetedAction.Target;

                // Without a label there is nothing to swap.
                if( System.String.IsNullOrEmpty( thought.Label ) )
                {
                    return false;
                }

                // Both the name and the label must keep some non-whitespace text once emoji are
                // removed. For example, a name that is only an emoji fails.
                return TextUtil.RemoveEmoji( thought.Name ).
                         Trim( ).Length > 0 &&
                       TextUtil.RemoveEmoji( thought.Label ).
                         Trim( ).Length > 0;
            }

            return false;
        }

        protected override void Execute( ActionContext context )
        {
            // An open properties window handles the swap itself, so the direct rename below is
            // skipped.
            if( ThoughtPropertiesWindow.Current != null )
            {
                ThoughtPropertiesWindow.Current.SwitchNameAndLabel();

                return;
            }

            Thought thought =
                (Thought)TargetedAction.Target;

            string name = thought.Name;
            string label = thought.Label;
            // plainName is the name with emoji removed. If RemoveEmoji turned "★Plan" into "Plan",
            // namePrefix would be "★", so the emoji stay at the front of the new name.
            string plainName = TextUtil.RemoveEmoji( name );
            string namePrefix = System.String.Empty;

            // This guard matters because String.Replace throws ArgumentException when oldValue is
            // empty.
            if( plainName.Length > 0 )
            {
                namePrefix = name.Replace( plainName, System.String.Empty );
            }

            // The new name is the prefix followed by the old label. The old name and plainName are
            // passed along too.
            ThoughtPropertiesWindow.Rename(
                TargetedAction.Brain, thought.Id,
                thought.Kind, namePrefix + label,
                name, plainName );

            // The label becomes the emoji-free old name, and this happens after the rename.
            TargetedAction.Brain.SetLabel(
                plainName, thought.Id );
        }
    }
}
