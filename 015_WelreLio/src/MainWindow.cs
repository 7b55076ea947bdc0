/*
 * Builds keyboard shortcuts and menu items for the main window. MergeDefaultKeyBindings loads the
 * default and user key-binding files and gives commands any default shortcut the user file does
 * not already cover, then reapplies and saves when something was added. ParseInputBinding splits
 * stored binding text with a regex into a type and a combination, and passes keyboard combinations
 * to ParseKeyBinding, which turns "Mod+Mod+Key" text into a KeyBinding. CreateMenuItems dispatches
 * on a menu entry's kind to helper builders, and command entries go through CreateCommandMenuItem,
 * which reads the checked state, enabled state, description and first key binding under a menu
 * command context. Sub-menus are filled lazily each time they open and are registered as open
 * while shown.
 */
using System ;
using System . Collections . Generic ;
using System . IO ;
using System . Linq ;
using System . Text . RegularExpressions ;
using WelreLio . Input ;
using WelreLio . Utilities ;
using WelreLio . Common . Logging ;
using WelreLio . Gui . Commands ;
using WelreLio . Notes ;

namespace WelreLio . Gui {
    public partial class MainWindow {

        public static void MergeDefaultKeyBindings ( ) {
            // Without a user key-binding file the method returns without loading either file, so
            // nothing is merged or saved.
            if ( File . Exists ( AppPaths . Settings . UserKeyBindingsPath ( ) ) ) { // list of keyboard shortcuts user has modified
                string userPath = AppPaths . Settings . UserKeyBindingsPath ( ) ;
                string defaultPath = AppPaths . Settings . DefaultKeyBindingsPath ( ) ;
                // Both dictionaries are keyed by Command, so each command has at most one binding
                // in each file.
                Dictionary < Command , IInputBinding > defaultBindings = LoadKeyBindings ( defaultPath ) ; // default global shortcuts
                Dictionary < Command , IInputBinding > userBindings = LoadKeyBindings ( userPath ) ;
                bool changed = false ;
                // A default is dropped when any user binding already uses the same key and
                // modifiers, whatever command it belongs to. For example, if the default is Ctrl+S
                // for one command and the user put Ctrl+S on another, the user's choice stays and
                // the default is not added.
                foreach ( var defaultBinding in defaultBindings.Values ) {
                    // Does user already use the same key combination?
                    KeyBinding defaultKeyBinding = defaultBinding as KeyBinding ;
                    bool found = false ;
                    foreach ( var userBinding in userBindings.Values ) {
                        if ( defaultKeyBinding . Key == ( userBinding as KeyBinding ) . Key && defaultKeyBinding . Modifiers == ( userBinding as KeyBinding ) . Modifiers ) {
                            found = true ;
                            break ;
                        }
                    }
                    // Yes. Skip.
                    // No.
                    if ( ! found ) {
                        // This is a reverse lookup of the command that owns this default binding.
                        // It matches by reference and scans the whole default dictionary for each
                        // binding.
                        Command command = defaultBindings . Keys . FirstOrDefault ( key => defaultBindings [ key ] == defaultBinding ) ;
                        // A default is also skipped when the user file has any entry for that
                        // command. A command the user moved to a different key therefore does not
                        // gain the default key as a second binding.
                        if ( command != null && ! userBindings.Keys.Contains ( command ) ) {
                            // The binding is added to the command's live InputBindings, which is
                            // the state that ApplyKeyBindings and SaveKeyBindings follow.
                            command . InputBindings . Add ( defaultBinding as KeyBinding ) ;
                            ________xxxxx__xx__xx__ . Info ( LogMessage . Format ( DecodeString ( "«\u0095\u009Cec.~yZH^YM\"m=5\u0012\u001C\u0004W\u001Cìâ÷óÏÏ\u008FÐÒ¶ë" , "âkã¸í·]\u0001³\u0091¿f" ) + command . Name ) ) ;
                            changed = true ;
                        }
                    }
                }
                // Reapply and save only when at least one default was added, so an unchanged user
                // file is left untouched.
                if ( changed ) {
                    ApplyKeyBindings ( ) ;
                    SaveKeyBindings ( userPath ) ;
                }
            }
        }

        // Get the combination of a loaded key binding
        private static IInputBinding ParseInputBinding ( string bindingText ) {
            // When the text ends with a particular suffix, one substitution is applied to the
            // whole text before the regex runs, and another is applied to the extracted
            // combination afterwards.
            bool escaped = false ;
            if ( bindingText . EndsWith ( DecodeString ( "ó\u0082»" , "") , StringComparison . InvariantCulture ) ) {
                escaped = true ;
                bindingText = bindingText . Replace ( DecodeString ( "\u009Dà\u0099" , "ºöI»ÎÑ\u0011 ¯" ) , DecodeString ( ">`~" , "") ) ;
            }
            // The regex has named groups for the binding type and the combination. If the match
            // fails, each group's Value is an empty string, so the type is empty and falls into
            // the warning branch.
            Match match = ___x__x__xxxx__x_x_xx_x_ . Match ( bindingText ) ;
            string bindingType = match . Groups [ DecodeString ( "9\r\u000Bç" , "ææNQ\u0089Ú²@wLÝ" ) ] . Value ;
            string combination = match . Groups [ DecodeString ( "âÚ®¼µ" , "×!lO²" ) ] . Value ;
            if ( escaped ) {
                combination = combination . Replace ( DecodeString ( "\rQ" , "<ä1Ó\u0083\u0006íoq" ) , DecodeString ( "|\u0003" , "vg0Iàºëµ\u0091" ) ) ;
            }
            // Only the "Keyboard" type is handled. Any other type, including an empty one, is
            // logged as a warning and yields null, so callers must accept null.
            if ( bindingType == "Keyboard" ) {
                return ParseKeyBinding ( combination ) ;
            }
            else {
                ________xxxxx__xx__xx__ . Warning ( LogMessage . Format ( DecodeString ( "" , "") , bindingType ) ) ;
                return null ;
            }
        }

        // Get the combination of a saved key binding
        private static KeyBinding ParseKeyBinding ( string combination ) {
            KeyBinding keyBinding = new KeyBinding ( ) ;
            // Empty pieces are dropped. The last piece is the key and the earlier ones are
            // modifiers, so "Ctrl+Shift+S" gives key "S" with Control and Shift.
            string [ ] parts = combination . Split ( new char[] { '+' } , StringSplitOptions . RemoveEmptyEntries ) ;
            // Empty text, or text made only of '+', leaves no parts, so an error is logged and
            // null is returned.
            if ( parts . Length == 0 ) {
                ________xxxxx__xx__xx__ . Error ( LogMessage . Format ( DecodeString ( "hYK60p<;\u001CL\u0010\u0015ìêæøüÐÂÝ×à¡¡\u00A0²\u0087" , "æTË&]N(ü" ) ) ) ;
                return null ;
            }
            else {
                string keyName = parts [ parts . Length -1 ] ;
                // The key must match a ConfigurationString exactly. SingleOrDefault gives null
                // when no key matches, and that case is handled just below.
                keyBinding . Key = Xwt . KeyboardKey . AllKeys . SingleOrDefault ( key => key . ConfigurationString == keyName ) ;

                if ( keyBinding . Key == null ) {
                    ________xxxxx__xx__xx__ . Warning ( LogMessage . Format ( DecodeString ( "{\u001BW\u0013W\\êù±öðÒ\u008DÕ\u009B´¨¼¾ºÅ\u0087\u0096\u0083\"`trpQEUS$:" , "\u0098h\u009A½T _=÷" ) , keyName ) ) ;
                    return null ;
                }

                if ( parts . Length > 1 ) {
                    for ( int i = 0 ; i < parts . Length -1 ; i ++ ) {
                        // Modifier names are matched case-sensitively. Names not in this list are
                        // ignored without a log entry, and a repeated name sets the same flag
                        // again, so "Ctrl+Ctrl+S" equals "Ctrl+S".
                        switch ( parts [ i ] ) {
                        case "Cmd" :
                            keyBinding . Modifiers |= Xwt . KeyboardKeyModifiers . Command ;
                            break ;
                        case "Ctrl" :
                            keyBinding . Modifiers |= Xwt . KeyboardKeyModifiers . Control ;
                            break ;
                        case "Alt" :
                            keyBinding . Modifiers |= Xwt . KeyboardKeyModifiers . Alt ;
                            break ;
                        case "Shift" :
                            keyBinding . Modifiers |= Xwt . KeyboardKeyModifiers . Shift ;
                            break ;
                        }
                    }
                }

                return keyBinding ;
            }
        }

        /// <summary>
        /// Appends one piece of text per set flag in a fixed order: Alt, Shift, Command, Control.
        /// The order does not depend on how the flags were combined, and no flags give an empty
        /// string.
        /// </summary>
        private static string ModifiersToString ( Xwt . KeyboardKeyModifiers modifiers ) {
            string text = "" ;
            if ( modifiers . HasFlag ( Xwt . KeyboardKeyModifiers . Alt ) ) {
                text = text + DecodeString ( "SuT\u000C" , "") ;
            }
            if ( modifiers . HasFlag ( Xwt . KeyboardKeyModifiers . Shift ) ) {
                text = text + DecodeString ( "õÅÝÝ¶â" , "Ä\u0006\u0088SF9\u009Bs~¿Õq;Ý" ) ;
            }
            if ( modifiers . HasFlag ( Xwt . KeyboardKeyModifiers . Command ) ) {
                text = text + DecodeString ( "£\u008A\u008AÞ" , "#¥ÔC¬" ) ;
            }
            if ( modifiers . HasFlag ( Xwt . KeyboardKeyModifiers . Control ) ) {
                text = text + DecodeString ( "+\u001B\u0004\u0011¯" , "ÓÔðÎÑ\u000FU\u0007 ð" ) ;
            }
            return text ;
        }

        // Converts the command of a menu entry to a MenuItem, labelled
        // by the entry.
        private static Xwt.MenuItem CreateCommandMenuItem ( MenuEntry entry ) {
            // Every query on the command uses this Menu-sourced context, so a command can answer
            // differently for menus than for other sources.
            CommandContext context = new CommandContext ( CommandSource . Menu ) ;
            Xwt . MenuItem menuItem = null ;
            // A checked command becomes a check item that is set to checked. An unchecked command
            // becomes a plain item, not an unchecked check item.
            if ( entry . Command . IsChecked ( context ) ) {
                menuItem = MenuFactory . CreateCheckItem ( entry . GetLabel ( context ) , false ) ;
                ( menuItem as Xwt . CheckBoxMenuItem ) . Checked = true ;
            }
            else {
                menuItem = new Xwt . MenuItem ( entry . GetLabel ( context ) ) ;
            }
            // CanExecute is checked once, when the item is built. A command that cannot run gets a
            // disabled item with no click handler, and the handler reuses the same context.
            if ( entry . Command . CanExecute ( context ) ) {
                menuItem . Clicked += ( object sender , EventArgs e ) => {
                    entry . Command . Execute ( context ) ;
                } ;
            }
            else {
                menuItem . Sensitive = false ;
            }
            string description = entry . Command . GetDescription ( context ) ;
            // A tooltip is set only when the description adds something beyond the label.
            if ( description != menuItem . Label ) {
                menuItem . ToolTip = description ;
            }
            // Only the first KeyBinding is shown as the shortcut. Other bindings, and bindings of
            // other types, do not appear on the menu item.
            KeyBinding keyBinding = entry . Command . InputBindings . OfType < KeyBinding > ( ) . FirstOrDefault ( ) ;
            if ( keyBinding != null ) {
                Xwt . KeyShortcut shortcut = new Xwt . KeyShortcut ( keyBinding . Key , keyBinding . Modifiers ) ;
                menuItem . Shortcut = shortcut ;
            }

            return menuItem ;
        }

        // Results in a selection of MenuItem objects based on the kind
        // of the passed entry.
        private static System.Collections.Generic.List < Xwt . MenuItem > CreateMenuItems ( MenuOwner owner , MenuEntry entry ) {
            // The method returns a list because a single entry can expand to zero, one or many
            // items.
            System . Collections . Generic . List < Xwt . MenuItem > items = new System . Collections . Generic . List < Xwt . MenuItem > ( ) ;
            Xwt . MenuItem menuItem = null ;
            CommandContext context = new CommandContext ( CommandSource . Menu ) ;
            switch ( entry . Kind ) {
            case MenuItemKind . Command :
                // Two particular command names expand into generated item lists instead of a
                // single item. They differ only in the flag passed to CreateDynamicItems.
                if ( entry . Command . Name == DecodeString ( "JrtP\u0005gW$(" , "") ) {
                    items . AddRange ( CreateDynamicItems ( entry , true ) ) ;
                }
                else if ( entry . Command . Name == DecodeString ( "" , "\";\u001Bo\u0081pÐ¦\u000C|" ) ) {
                    items . AddRange ( CreateDynamicItems ( entry , false ) ) ;
                }
                else {
                    menuItem = CreateCommandMenuItem ( entry ) ;
                    items . Add ( menuItem ) ;
                }
                break ;
            case MenuItemKind . Placeholder :
                menuItem = CreatePlaceholderItem ( ) ;
                items . Add ( menuItem ) ;
                break ;
            case MenuItemKind . History :
                items . AddRange ( CreateHistoryItems ( ) ) ;
                break ;
            case MenuItemKind . NoteGeneration :
                // While note generation is running or awaiting confirmation, this entry adds no
                // items.
                if ( ! IsNoteGenerationInProgress && ! IsNoteGenerationPendingConfirmation ) {
                    items . AddRange ( CreateNoteGenerationItems ( ) ) ;
                }
                break ;
            case MenuItemKind . Caption :
                menuItem = new Xwt . MenuItem ( DecodeString ( "" , "") ) ;
                items . Add ( menuItem ) ;
                break ;
            case MenuItemKind . Layout :
                // Layout and Theme both go through CreateChoiceItem with the entry's kind, and a
                // null result adds nothing.
                Xwt . MenuItem layoutItem = CreateChoiceItem ( entry , entry . Kind ) ;
                if ( layoutItem != null ) {
                    items . Add ( layoutItem ) ;
                }
                break ;
            case MenuItemKind . Theme :
                Xwt . MenuItem themeItem = CreateChoiceItem ( entry , entry . Kind ) ;
                if ( themeItem != null ) {
                    items . Add ( themeItem ) ;
                }
                break ;
            case MenuItemKind . Zoom :
                Xwt . MenuItem zoomItem = CreateZoomItem ( entry ) ;
                if ( zoomItem != null ) {
                    items . Add ( zoomItem ) ;
                }
                break ;
                // The Following Cases Share Similar Code
            case MenuItemKind . TextColor :
            case MenuItemKind . HighlightColor :
                WelreLio . Notes . TextFormat format = null ;
                // A focused editor supplies the format of its selection. Otherwise the current
                // command target's format is used, falling back to FormatDefaults.Default when the
                // target is null or has no format.
                if ( MenuOwner . Current . NoteEditor . HasFocus ) {
                    format = MenuOwner . Current . NoteEditor . Selection . Format ;
                }
                else {
                    format = ( ( WelreLio . Notes . NoteView ) ( Command . CurrentTarget ) ) ? . CurrentFormat ?? FormatDefaults . Default ;
                }
                if ( format != null ) {
                    // The last argument is true only for HighlightColor, so one builder serves
                    // both colour kinds.
                    Xwt . MenuItem colorItem = CreateColorItem ( entry , format , entry . Kind == MenuItemKind . HighlightColor ) ;
                    if ( colorItem != null ) {
                        items . Add ( colorItem ) ;
                    }
                }
                break ;
            case MenuItemKind . Style :
                items . Add ( CreateStyleItem ( entry ) ) ;
                break ;
            case MenuItemKind . Alignment :
                items . Add ( CreateAlignmentItem ( entry ) ) ;
                break ;
            case MenuItemKind . Font : // Font
                items . Add ( CreateFontItem ( entry ) ) ;
                break ;
            case MenuItemKind . FontSize : // FontSize
                // A null font size item is left out rather than added to the list.
                Xwt . MenuItem fontSizeItem = CreateFontSizeItem ( entry ) ;
                if ( fontSizeItem != null ) {
                    items . Add ( fontSizeItem ) ;
                }
                break ;
            case MenuItemKind . Heading :
                items . Add ( CreateHeadingItem ( entry ) ) ;
                break ;
            case MenuItemKind . SubMenu :
                menuItem = new Xwt . MenuItem ( entry . GetLabel ( context ) ) ;
                // The sub-menu starts with only a placeholder so that it shows as a sub-menu. Its
                // real children are built by PopulateMenu each time it opens.
                menuItem . SubMenu = new LazyMenu ( ) ;
                // This id tracks the sub-menu in the open-menu registry. It is registered on
                // Opening and unregistered on Closed or Disposed, so an unregister can happen more
                // than once.
                System . Guid menuId = Guid . NewGuid ( ) ;
                // This handler is subscribed before the populating handler, so with ordinary
                // multicast events the menu is registered as open before its items are built.
                menuItem . SubMenu . Opening += ( object sender , EventArgs e ) => {
                    RegisterOpenMenu ( menuId ) ;
                    if ( WelreLio . Platform . PlatformInfo . IsLinux ) {
                        // On Linux the open state is also polled every 250 ms. The callback
                        // unregisters the menu and returns false to stop the timer once
                        // IsSubMenuOpen is false, and returns true to keep polling.
                        UiTimer . Repeat ( 250 , ( ) => {
                            if ( ! menuItem . IsSubMenuOpen ) {
                                UnregisterOpenMenu ( menuId ) ;
                                return false ;
                            }
                            return true ;
                        } ) ;
                    }
                } ;
                menuItem . SubMenu . Closed += ( object sender , EventArgs e ) => {
                    UnregisterOpenMenu ( menuId ) ;
                } ;
                menuItem . SubMenu . Disposed += ( object sender , EventArgs e ) => {
                    UnregisterOpenMenu ( menuId ) ;
                } ;
                menuItem . SubMenu . Items . Add ( CreatePlaceholderItem ( ) ) ;
                menuItem . SubMenu . Opening += ( object sender , EventArgs e ) => {
                    // PopulateMenu rebuilds the children on every opening from entry.Children, so
                    // the items reflect the commands' state at that moment.
                    PopulateMenu ( entry , menuItem . SubMenu , entry . Children , owner , true , true ) ;
                } ;
                items . Add ( menuItem ) ;
                break ;
            }
            return items ;
        }
    }
}
