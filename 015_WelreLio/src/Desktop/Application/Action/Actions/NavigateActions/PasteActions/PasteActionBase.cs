/*
 * Inspects the clipboard and turns what it holds into a PasteData, which pairs a menu label with a
 * callback that pastes either onto the plex or onto a given attachment source. Sources are checked
 * in a fixed priority order: the application's own clipboard items, the internal rich-content
 * format, an image, URIs or file paths, and finally plain text. The first match wins. Text
 * produces paste data only when it parses as a URL. The derived actions call GetPasteData each
 * time they are queried or executed, so no result is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Application.PluginCore.Actions;
using WelreLio.Core;
using WelreLio.Core.Application;
using WelreLio.Core.Symt;
using WelreLio.Core.Utility;
using WelreLio.Core.Utility.Logging;
using Xwt;

namespace WelreLio.Desktop.ApplicationActions.Action.Actions.NavigateActions.PasteActions
{
    public abstract class PasteActionBase : GUIAction
    {
        private static readonly ILogger Log = LogManager.GetLogger( "<unreadable:logger>" );

        protected PasteActionBase()
        {
        }

        /// <summary>
        /// Returns null when no brain is open, when nothing pasteable is found, or when any step
        /// throws, and callers treat null as paste being unavailable. The returned callback does
        /// the actual work only when it is invoked, and it uses the attachment source passed in
        /// here.
        /// </summary>
        public static PasteData GetPasteData( IAttachmentSource attachmentSource )
        {
            // The handler is captured up front so the callbacks below can use it when they run
            // later.
            AttachmentHandler handler = GUIAction.AttachmentHandler;
            if ( !GUIAction.IsBrainOpen )
                return null;

            // The URI and text branches set pasteText, and the URL check after the chain reads it;
            // that closure reads it again when the paste runs.
            string pasteText = null;
            PasteData pasteData = null;
            try
            {
                if ( BrainApp.ClipboardManager.HasItems )
                {
                    ClipboardData.Content content = BrainApp.ClipboardManager.GetContent();
                    HashSet<ClipboardItem> items = content.Items;
                    string text;
                    // A single item gets a label naming its kind. Any other count, including zero,
                    // gets a label formatted with the count, so three items pass "3".
                    if ( items.Count == 1 )
                    {
                        ClipboardItem item = items.Single();
                        switch ( item.Kind )
                        {
                            case ItemKind.Attachment:
                                text = Localizer.GetText( "<unreadable:1>", 0, false );
                                break;
                            case ItemKind.Thought:
                                text = Localizer.GetText( "<unreadable:2>", 0, false );
                                break;
                            case ItemKind.Link:
                                text = Localizer.GetText( "<unreadable:3>", 0, false );
                                break;
                            case ItemKind.Type:
                                text = Localizer.GetText( "<unreadable:4>", 0, false );
                                break;
                            case ItemKind.Tag:
                                text = Localizer.GetText( "<unreadable:5>", 0, false );
                                break;
                            // An unexpected kind still gets a generic label and a working paste,
                            // but it is logged.
                            default:
                                text = Localizer.GetText( "<unreadable:6>", 0, false );
                                Log.Error( LogMessage.Format( "<unreadable:7>", item.Kind ), 72 );
                                break;
                        }
                    }
                    else
                    {
                        text = Localizer.GetText( "<unreadable:8>", new string[] { items.Count.ToString() } );
                    }

                    // The same set of items is pasted in either mode, and Complete is called once
                    // after all of them.
                    pasteData = new PasteData( text, actionType =>
                    {
                        if ( actionType == PasteData.PasteActionType.PasteOnPlex )
                        {
                            foreach ( ClipboardItem item in items )
                                BrainApp.PasteHandler.PasteOnPlex( item );
                        }
                        else
                        {
                            foreach ( ClipboardItem item in items )
                                BrainApp.PasteHandler.PasteOnItem( attachmentSource, item );
                        }
                        BrainApp.PasteHandler.Complete();
                    }, false );
                }
                else if ( Clipboard.ContainsData( BrainApp.InternalDataType ) )
                {
                    pasteData = new PasteData( RichContentPaster.GetLabel(), actionType =>
                    {
                        RichContentPaster.Paste( attachmentSource );
                    }, true );
                }
                else if ( Clipboard.ContainsData( TransferDataType.Image ) )
                {
                    pasteData = new PasteData( Localizer.GetText( "<unreadable:9>", 0, false ), actionType =>
                    {
                        // The image is written to a temporary file only when the paste runs, not
                        // while the label is being built.
                        string imagePath = ImageFiles.SaveToTempFile( Clipboard.GetImage(), Localizer.GetText( "<unreadable:10>", 0, false ), -1 );
                        if ( actionType == PasteData.PasteActionType.PasteOnPlex )
                        {
                            handler.CreateNewThought( AttachmentHandler.Describe( AttachmentType.Image, new string[] { imagePath } ), AttachMode.CreateThought, false, false, new string[] { imagePath } );
                            return;
                        }
                        handler.AttachToItem( attachmentSource, AttachmentHandler.Describe( AttachmentType.Image, new string[] { imagePath } ), AttachMode.CreateThought, false, new string[] { imagePath } );
                    }, false );
                }
                else if ( Clipboard.ContainsData( TransferDataType.Uri ) )
                {
                    // A URI payload is first treated as file paths. Only when no paths come back
                    // does it fall back to a single URL or to the clipboard text.
                    string[] filePaths = BrainApp.ClipboardManager.GetFilePaths();
                    if ( filePaths != null && filePaths.Length != 0 )
                    {
                        // Pasted onto the plex, the files create a new thought; pasted onto an
                        // item, they are added to that existing item.
                        pasteData = new PasteData( Localizer.GetText( filePaths.Length == 1 ? "<unreadable:11>" : "<unreadable:12>", 0, false ), actionType =>
                        {
                            if ( actionType == PasteData.PasteActionType.PasteOnPlex )
                            {
                                handler.CreateNewThought( AttachmentHandler.Describe( AttachmentType.File, filePaths ), AttachMode.CreateThought, false, false, filePaths );
                                return;
                            }
                            handler.AttachToItem( attachmentSource, AttachmentHandler.Describe( AttachmentType.File, filePaths ), AttachMode.AddToExisting, false, filePaths );
                        }, false );
                    }
                    else
                    {
                        Uri uri = (Uri)ClipboardHelper.GetData( TransferDataType.Uri );
                        // Relative URIs are skipped, and the code falls back to clipboard text if
                        // there is any.
                        if ( uri != null && uri.IsAbsoluteUri )
                            pasteText = uri.AbsoluteUri;
                        else if ( Clipboard.ContainsData( TransferDataType.Text ) )
                            pasteText = Clipboard.GetText();
                    }
                }
                else if ( Clipboard.ContainsData( TransferDataType.Text ) )
                {
                    pasteText = Clipboard.GetText();
                }

                // Reached only when no earlier branch built paste data. Text that is not a URL
                // leaves pasteData null, so plain text is not pasteable here.
                if ( pasteData == null && !string.IsNullOrEmpty( pasteText ) && UrlUtils.IsUrl( pasteText, false ) )
                {
                    pasteData = new PasteData( Localizer.GetText( "<unreadable:13>", 0, false ), actionType =>
                    {
                        if ( actionType == PasteData.PasteActionType.PasteOnPlex )
                        {
                            handler.CreateNewThought( AttachmentHandler.Describe( AttachmentType.Url, new string[] { pasteText } ), AttachMode.CreateThought, false, false, new string[] { pasteText } );
                            return;
                        }
                        handler.AttachToItem( attachmentSource, AttachmentHandler.Describe( AttachmentType.Url, new string[] { pasteText } ), AttachMode.AddToExisting, false, new string[] { pasteText } );
                    }, false );
                }
                return pasteData;
            }
            catch ( Exception ex )
            {
                // Clipboard failures are swallowed and reported as no paste data, which hides and
                // disables the paste actions instead of throwing.
                Log.Error( LogMessage.Format( "<unreadable:14>" + ex.Message ), 148 );
                return null;
            }
        }
    }
}
