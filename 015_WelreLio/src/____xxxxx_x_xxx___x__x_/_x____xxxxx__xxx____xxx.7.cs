/*
 * Partial class code that drives a notes-editor link dialog and prepares image files and property
 * text for export. _x_x___x_x_xxxx___xxx_ runs only when this instance matches the active editor
 * id. It gathers the selection, file path and any existing link from the editor, fills a dialog,
 * and in the dialog's handlers either opens a chosen or newly created thought, or sends the typed
 * text back to the editor. The two static helpers copy or render images into a folder under the
 * target folder and return a dictionary from link keys to new file paths. _____xxxx___x____xxx_xx
 * builds a property block from option flags.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp;
using OpenAI;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.____________xx_x_xxx__x;
using WelreLio.______x___x___x_xx__xx.x_____x__xxx__;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_x___xxx__xx___xx_;
using WelreLio.__x__x___xxx_xxxxxx_xx;
using WelreLio.__xx___x_xxx_xx____xx_;
using WelreLio.____x__xxxx_x__x______xx;
using WelreLio.___xxx_xxxxx_x_xx__;
using WelreLio.__xxxxxxxxx______xx_x_x;
using WelreLio.__x_x____xxxx_x__xx_;
using WelreLio.____xx_x_x_x_xxx__xx_xx_;
using WelreLio.__x_xxx_xx_x__xx_copy_;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using Ixlerio.TextWnd;
using Ixlerio._x_x;
using System.IO;
using WelreLio._______x____xxxxx_x_xxxx._x_x__x_xxxx___x_x__xxx;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using Ixlerio._x__x__x_x_xx_x_xxxx___;
using Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___;
using Ixlerio._x__x__x_x_xx_x_xxxx___._xxx___xxxx__xx_xx_____;
using Ixlerio._x__x__x_x_xx_x_xxxx___._x__________x_xx_xx____;
using Ixlerio._x_x._x_x___x;
using Ixlerio.__x_x___xx__x_x_x__x___;
using Ixlerio.COMMON_____x_xxx_x;
using Ixlerio.IO;
using Ixlerio.IO._x___x__x;
using Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx;
using Ixlerio.X_____xx_x_xxx;
using Ixlerio.X_____xx_x_xxx._x_x___x;
using SkiaSharp.Views.Desktop;
using WelreLio.___xxx__x__x_xxx___x_x_;
using WelreLio.__x___xx__xx____x_x_x_x;
using WelreLio.__x___xx__xx____x_x_x_x._x_xxxxx_x_x;
using static WelreLio.__xxx_xxxxx_xxxx__xxx_.WelreLioComponent;
using _____x__xxxx_x_x_x__xx.__x_x__x_xxx_x_x_x_x;
using WelreLio.__x___xx__xx____x_x_x_x.x____xx__x_x_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._______x__xxx__xx_;
using xxxx_x___xx_xx__xxx___xxxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._______xxx____x_xxxx;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
   public partial class _x____xxxxx__xxx____xxx : VBox, IIxlerioNotesEditor
   {
      /// <summary>
      /// Sets up and shows the dialog for the active editor. Control returns early in three cases:
      /// this instance is not the active editor, the status query reports an error, or the path
      /// check at the end of setup fails. Otherwise the result is delivered later, through the
      /// dialog's event handlers.
      /// </summary>
      internal void _x_x___x_x_xxxx___xxx_()
         {
         Guid activeEditorId = _x_x______xx_x_xxx__xxx.___xxx__xx_x__x_xx_xx_( __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___);
         // The id is compared with _xx_x_xxx_x_xx____x____, the same member that
         // _____xxxx___x____xxx_xx writes into the property block, so other editor instances do
         // nothing here.
         if (activeEditorId != _xx_x_xxx_x_xx____x____)
            {
            return;
            }

         // Only errorText is used after this call; statusText, the two position infos and handled
         // are read but ignored.
         __xx__xxxxx_x__xx___xxx_.__x____xxx_xxx__x_x_____(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx,
            out string statusText,
            out string errorText,
            out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx startInfo,
            out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx endInfo,
            out bool handled);
         // Any non-null errorText, even an empty one, goes to the error handler and stops the
         // method before any editor state is changed.
         if (errorText != null)
            {
            _xx_x_x_x_xxx__x_x_xxx__(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx);
            return;
            }

         Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_x__x_x__xx__x_x___x_x linkInfo = null;
         // linkMode is read once and used twice: for the link lookup and for the state switch
         // before the selection is read.
         bool linkMode = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x____xx__xx_x___xx_x_xx;
         // An existing link is looked for only when the editor's flag is false and link mode is
         // on. The non-short-circuit & evaluates both operands, which here are plain reads.
         if (!__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x & linkMode)
            {
            linkInfo = __xx__xxxxx_x__xx___xxx_.____x_____x___x_xxxx_xxx(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx);
            if (linkInfo != null)
               {
               // A link whose id no longer resolves to a thought is dropped, so the dialog later
               // falls back to the selected text.
               if (((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._x__xxx_x_x__x_xxxx_xx_((Guid)linkInfo.__xxx____x_x____x__x__x_).Thought == null)
                  {
                  linkInfo = null;
                  }
               else
                  {
                  // With a valid link, the editor is given the link's two stored values with
                  // false; this runs before the selection is read at 115, so the selection
                  // reflects this call.
                  __xx__xxxxx_x__xx___xxx_._x__xxxx_xx_x_xxx_x_xxxx(linkInfo._x__x_____xxx_xx_xx_xx_x,
                      linkInfo._x______x___x_xx_xx___x, false);
                  }
               }
            }

         string selectedText = "";
         string filePath = "";
         // savedState and wasActive are captured before the editor is changed below; the dialog's
         // second handler passes savedState back so the editor can be returned to how it was when
         // the dialog was opened.
         Ixlerio._x__x__x_x_xx_x_xxxx___._xxx___xxxx__xx_xx_____ savedState = __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_;
         bool wasActive = __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x;
         // The same condition as at 85, but on the captured flag. It switches the editor only when
         // it was not already in that state.
         if (!wasActive
            & linkMode)
            {
            __xx__xxxxx_x__xx___xxx_.____x_x__x___x__xx__xxxx(
                   true,
                   true);
            }

         // This must run before the selection text and path are read from the editor's current
         // state.
         __xx__xxxxx_x__xx___xxx_.__xxx__xx_xxx_xxx_____x();
         selectedText = __xx__xxxxx_x__xx___xxx_.__xxx__xx__xx_xxx__x_xx.___x___x__x__xx_xx_xx__x(
             __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_,
             false);
         filePath = _x_x______xx_x_xxx__xxx.__x_xx_xxxx_x_xxxxx_____(
            __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx,
            __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__,
            false);

         // When the check on the current item and path fails, a localized title and message are
         // shown and no dialog is created.
         if (!__xx__xxxxx_x__xx___xxx_.__xxxx_x_xxx_x_x_x_x__(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx,
                __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__))
            {
            string title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("", "²}·à\u0089}\u0099kÄ"), 0, false);
            string message = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("D~lzUhPR6&\"y\u0017\u000B\u001A\u0012\u0016èìÜóñÁÈÆÐ¯©\u0088º®¯\u0083\u009F\u0093", ""), 1, false);
            ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(title, message);
            return;
            }

         {
            // The dialog is configured below but not shown until every handler is attached, at the
            // end of the method.
            _xx_x_x___x_x__xxxx_xx__ dialog = new (_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_, true, true, true);

            dialog.___x__xx___x_______x_xxx(_x_____xxx___x_xx_x___x(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, false));

            // isSpecialPath stops the selected text from being prefilled and also stops the chosen
            // thought from being opened in place.
            bool isSpecialPath = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._xxxx___xx___x______x(filePath);
            // The prefill order is: first the linked thought's value, then the selected text (only
            // if non-empty and not a special path), and otherwise nothing.
            if (linkInfo != null)
               {
               var linkedThought = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._x__xxx_x_x__x_xxxx_xx_((Guid)linkInfo.__xxx____x_x____x__x__x_).Thought;
               dialog.___x_x__x_xx__x_x_x_xx_x.__xx__xx__x_x___xx_xxx_x = linkedThought.__xxxx_xx_xxxx__xx__x_;
               dialog.___x_x__x_xx__x_x_x_xx_x.___x_xx___xxxxxx_x_x__xx();
               }
            else
               if (selectedText != "" && !isSpecialPath)
               {
               dialog.___x_x__x_xx__x_x_x_xx_x.__xx__xx__x_x___xx_xxx_x = selectedText;

               // Whether the editor was already in the captured state decides between the dialog's
               // plain call and the call with explicit arguments.
               if (wasActive)
                  {
                  dialog.___x_x__x_xx__x_x_x_xx_x.___x_xx___xxxxxx_x_x__xx();
                  }
               else
                  {
                  dialog.___x_x__x_xx__x_x_x_xx_x.__x_x__xx____x__x_xxx__x.__xxxxxxxx____x_x_x_x__(Ixlerio.____x_xx_x_x_xxx__xx_xx_._xxx_xx_____xxx_xxx_x_x_x_x,
                     false,
                     true);
                  }
               }

            // This handler decides what the dialog's result does. A single chosen item wins.
            // Otherwise non-null text in the first field creates thoughts and opens the first one.
            // Non-null text in the second field is used only when the first field is null. Every
            // other case does nothing.
            dialog.__x___xxxx__x_x______xx += (sender,
               args) =>
               {
                  // Example: wasActive false and a normal path give openInPlace true; wasActive
                  // true or a special path give false.
                  bool openInPlace = !wasActive && !isSpecialPath;

                  // Exactly one chosen item is needed. With zero or several items, control falls
                  // through to the text fields.
                  if (dialog._xx___xx_____x_xxxxxx_xx.Count == 1)
                  {
                  var chosenThought = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._x__xxx_x_x__x_xxxx_xx_(dialog._xx___xx_____x_xxxxxx_xx[0]._xx_x_xx_xx_xx_____x_x__).Thought;
                  ___x__x_xx_x_x__xx_____x(chosenThought, openInPlace);
                  return;
                  }

                  if (dialog._xxxxx_x__xx__x_x_x_x__x != null)
                  {
                  // Thoughts are created through the brain from the current item's Id, a newly
                  // generated value, the dialog text and fixed settings; null is passed for one
                  // argument.
                  var result = ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)
                            __x_x_x_xxxx_____x____x_).__xxxxx__x__x_______xxx_(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)
                            ( (WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)
                                  __x_x_x_xxxx_____x____x_
                            )._x_x_x_xx_xx_____xxx_xxx).Id
                            , WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__.__xxxxxx_x___x__xx_xxx._xxxxx___x__xxx_x_x_x_xx(),
                            dialog._xxxxx_x__xx__x_x_x_x__x, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.___xx__x_______x__x_xxxxx, null, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____, false, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x___x______xx_x__x_x_);
                  // When creation returns no thoughts, nothing is opened and the second text field
                  // is not tried either, because it sits in the else branch.
                  if (result.Thoughts.Count > 0)
                     {
                     ___x__x_xx_x_x__xx_____x(result.Thoughts[0], openInPlace);
                     return;
                     }
                  }
               else
                  if (dialog._xxxx_x_x_____xxx___xx != null)
                  {
                  // The editor's flag is read again at event time, not from wasActive, so it
                  // reflects the state after the dialog was opened.
                  if (__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
                     {
                     // The text built from fixed strings, the captured filePath and the dialog
                     // text is sent to the editor. The discarded out flag is never checked.
                     __xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx(
                        _xx_xx__x_______xxxx_("V", "BéÉ\u0017a\u0094") + filePath + _xx_xx__x_______xxxx_("F\n", "")
                        + dialog._xxxx_x_x_____xxx___xx + _xx_xx__x_______xxxx_("\u0004", "ÈM\u000C\u000Bªp"),
                        out bool _,
                        false);
                     return;
                     }

                  // When the editor's flag is false, the dialog text is passed on directly, with
                  // no file path.
                  __xx__xxxxx_x__xx___xxx_._xx_______x_xx___x__xx__(dialog._xxxx_x_x_____xxx___xx,false);
                  }
               return;
            };

               // This handler restores the editor from savedState with true; it does not check
               // whether the first handler ran.
               dialog._x__xxxx_x__xx__xxx_x_xx
             += (sender,
                 args) =>
                  { 
                  __xx__xxxxx_x__xx___xxx_.__xxx_x___x_xx_x_x_____x(savedState,
                      true);
                  return;
               };
            // Show is the last step, so both handlers are in place before any user action can fire
            // them.
            dialog.Show();
         }
      }

      /// <summary>
      /// Copies the image files referenced by the document into an image folder under targetFolder
      /// and returns a map from link key to new file name. Entries whose lookup fails add nothing.
      /// compactKeys picks between a short key and a key that includes the brain's path for the
      /// attachment. Assignments use the indexer, so a later image with the same key replaces the
      /// earlier one. An empty entries list returns an empty map.
      /// </summary>
      internal static Dictionary<string, string> __xxxxxxx___xx__x_xx_x(WelreLio._______x____xxxxx_x_xxxx._x_x__x_xxxx___x_x__xxx brain
         ,

         bool compactKeys
         , Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___ document
         , List<WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____> entries
         , string targetFolder)
         {
         Dictionary <string,string> result = new ();
         // The whole document text is read once, up front, so the reference test at 246 is a plain
         // substring search over that text.
         string documentText = document.__xxxx_x_x_xxx__x___x___(0, document._xx_xx__x_x_xx_x___x_xx - 1, null);
         foreach (WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____ entry in entries)
         {
            var lookup =
                  ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)
                   brain).__xxxxxxx__xxx__x_x_x_x(
                     entry._xx_x_xx_xx_xx_____x_x__,
                     entry.___xxxxx_x__xx_xx__xx,
                     true);
            // Only lookups that pass this check are used; other entries are skipped with no error.
            if (((WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>>>)lookup)._xxx__xx__x____x_x_())
               {
               List <WelreLio.__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx> attachments = brain._xxx_x_x_xxxx_x_xx__xxxx(lookup.Item);

               // The folder path is built here but only created just before a file is written, so
               // no folder is made when nothing is copied.
               string imageFolder = System.IO.Path.Combine(targetFolder, ____x_xxx_xx_x_x__xx__x);

               // For attachments of this first kind, a file is copied only if its id appears in
               // the document after the fixed marker text.
               foreach (var image in attachments.Where(item => item._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.x___xxxx__x_x_xxx_xxxx_xx).ToList())
                  {
                  string imageId = image.__x__xxx_xxxxxxx_x__xx_x.ToString();

                  // The search combines two fixed strings, a constant and the attachment id. A
                  // reference written any other way is not found, and that image is not exported.
                  if (documentText.IndexOf(_xx_xx__x_______xxxx_(")", "E'\u0005\u0094¡") + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__ + _xx_xx__x_______xxxx_("¥", "Uo\t¼\u0008\u000C-Îl0\u0082¨\u000CW") + imageId) != -1)
                     {
                     string sourcePath = image.___x__x_xx___x_xxxx_x_xx;

                     string extension = System.IO.Path.GetExtension(sourcePath);
                     // copyOriginal stays true unless the conversion below succeeds, so a failed
                     // conversion still ends in a plain copy of the source file.
                     bool copyOriginal = true;
                     // Only files with this one extension, in any letter case, go through the
                     // conversion helper and get a new suffix; all others keep their own
                     // extension.
                     if (extension.ToLowerInvariant() == _xx_xx__x_______xxxx_("é¹°¾\u0093", "bìÐ§"))
                        {
                        string convertedName = imageId + _xx_xx__x_______xxxx_("A\u0006\u0013ã", "\u0096(\u0087)Y¾}ãó");

                        // CreateDirectory does nothing if the folder exists, so calling it for
                        // every file is harmless.
                        Directory.CreateDirectory( imageFolder);

                        string dest = System.IO.Path.Combine(imageFolder, convertedName);
                        try
                           {
                           Ixlerio.__x_x___xx__x_x_x__x___.__x__x_xxx___xx____x__xx(sourcePath, dest);
                           // Both key forms contain the constants and the attachment's
                           // ____x___xx__x_____ value. The long form also includes the brain's
                           // path for the attachment, with backslashes turned into forward
                           // slashes.
                           if (compactKeys)
                              {
                              result[WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__ + _xx_xx__x_______xxxx_("\u0005", "") + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__ + _xx_xx__x_______xxxx_("ý", "w¸>drP\rü") + image.____x___xx__x_____] = ____x_xxx_xx_x_x__xx__x + _xx_xx__x_______xxxx_("º", "\u008BëÕH\u008FüÈÌ") + convertedName;
                              }
                           else
                              {
                              string linkKey = _xx_xx__x_______xxxx_("\u0012\u0012îìª¸±", "B\u0092×Ç") + brain._xx___x____xxx_xx__xx__x(image.__xx___xxx_x__x_x_x_xx_).Replace('\\', '/')
                                 + _xx_xx__x_______xxxx_("f", "")
                                 + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__
                                 + _xx_xx__x_______xxxx_("?", "")
                                 + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__
                                 + _xx_xx__x_______xxxx_("\u001A", "¿YÇTÍ~åW\u009AuÓk")
                                 + image.____x___xx__x_____;
                              result[linkKey] = ____x_xxx_xx_x_x__xx__x
                                 + _xx_xx__x_______xxxx_("å", "")
                                 + convertedName;
                              }

                           // This runs only if the helper did not throw. Any exception skips it
                           // and is logged instead.
                           copyOriginal = false;
                           }
                        catch (Exception ex)
                           {
                           // The log message includes source path, destination and the exception.
                           // The exception is not rethrown, so one bad file does not stop the
                           // export.
                           __x_x_x_x_x__x__x___x__x.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx__x_______xxxx_("`L]W'-p#1E\u001B\u0001\u0013õí¯ùèÐ\u008B", "¹t¿8(\u0090û·Ò") + sourcePath + _xx_xx__x_______xxxx_("ü\u0082\u0099Ñ¨N@.|qBMT\u0018K)m", " \u000F4yoÙ=É\u0019¹") + dest + _xx_xx__x_______xxxx_("Þ+ 4~ZJUGJ,#=`A", "") + ex));
                           }
                        }

                     // File.Copy with overwrite true replaces a file of the same name from an
                     // earlier export. A failure here is not caught and ends the method.
                     if (copyOriginal)
                        {
                        string copiedName = imageId + extension;

                        Directory.CreateDirectory(imageFolder);

                        string dest = System.IO.Path.Combine(imageFolder, copiedName);

                        File.Copy(sourcePath, dest, true);
                        if (compactKeys)
                           {
                           result[WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__ + _xx_xx__x_______xxxx_("\u0090", "ø\u0093Àr\tN.\u001A") + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__ + _xx_xx__x_______xxxx_("á", "$þ>m\u001C¿&\u008C") + image.____x___xx__x_____] = ____x_xxx_xx_x_x__xx__x + _xx_xx__x_______xxxx_(",", "æ\u000EÑ<\u0014¬>Ö") + copiedName;
                           }
                        else
                           {
                           string linkKey = _xx_xx__x_______xxxx_("", "0\u000CMÖ¸") + brain._xx___x____xxx_xx__xx__x(image.__xx___xxx_x__x_x_x_xx_).Replace('\\', '/')
                                       + _xx_xx__x_______xxxx_("%", "GöÔöÀ#J¡")
                                       + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__
                                       + _xx_xx__x_______xxxx_("\u0092", "å\u008EÔt³Ê¸§\u008E×õ¥")
                                       + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__
                                       + _xx_xx__x_______xxxx_("e", "\u0087^×\u008C<£Òp\u001Bò")
                                       + image.____x___xx__x_____;
                           result[linkKey] = ____x_xxx_xx_x_x__xx__x + _xx_xx__x_______xxxx_("°", "`\u008ENb(\r5YËÕ\u0019") + copiedName;
                           }
                        }
                     }
                  }

               // Every attachment of the second kind is copied, with no check against the document
               // text, and gets a fixed suffix instead of its own extension.
               foreach (var custom in attachments.Where(item => item._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.x____xxx__xx_).ToList())
               {
               string customName = custom.__x__xxx_xxxxxxx_x__xx_x.ToString() + _xx_xx__x_______xxxx_("\u0095²§·", "\u0003tl×Å\u0094D");
               string sourcePath = custom.___x__x_xx___x_xxxx_x_xx;

               Directory.CreateDirectory( imageFolder);

               string dest = System.IO.Path.Combine(imageFolder, customName);

               File.Copy(sourcePath, dest, true);
               // The key here is a fixed string plus ____x___xx__x_____, so compactKeys does not
               // affect these entries.
               result[_xx_xx__x_______xxxx_("\u000B#'?\u0012G", "ö{\u008FCsaK+Êg«º") + custom.____x___xx__x_____] = WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__ + _xx_xx__x_______xxxx_("Ã", "") + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__ + _xx_xx__x_______xxxx_("?", "ý\u001Bz|»£\u008B¸") + customName;
               }
            }
            }
         // Mapped values hold only the folder field and file name, not targetFolder.
         return result;
         }

      /// <summary>
      /// Scans every line of the document with a shared regex. Each new capture-group-1 key is
      /// turned into an image file named by a fresh GUID under targetFolder, and the key is mapped
      /// to a link string for that file. The image stream is built from group 2 with the given
      /// color passed twice and a scale of 1.
      /// </summary>
      internal static Dictionary<string, string> __xxx_xxxxx_xx_xx_x__x(SKColor color,
         WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x brain,
         Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___ document,
         string targetFolder)
         {
         Dictionary <string,string> result = new ();
         for (int lineIndex = 0; lineIndex < document._xx_xx__x_x_xx_x___x_xx; lineIndex++)
            {
            string line = document._xx_xxx__x_xx_x_x___x_(lineIndex);
            foreach (Match match in Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._x_____x_xxxxxx_xx___x_.Matches(line))
               {
               string key = match.Groups[1].Value;
               // Duplicate keys in the document are rendered once; later matches with the same key
               // reuse the first link and create no new file.
               if (!result.ContainsKey(key))
                  {
                  // A new GUID per key keeps file names unique across calls, so output from
                  // earlier runs is never overwritten.
                  Guid imageId = Guid.NewGuid();
                  string imageLink ;
                  // The stream is disposed by the using block after it has been copied to the
                  // file.
                  using (Stream imageStream = Ixlerio._x__x__x_x_xx_x_xxxx___._x_____xxxxx_xxxxxxx_x__.____xx_x_x____x_x__xxxxx(match.Groups[2].Value, color, color, 1f))
                     {
                     Directory.CreateDirectory(targetFolder + _xx_xx__x_______xxxx_("·", "KÅR5á\u009F:ì0") + ____x_xxx_xx_x_x__xx__x);
                     using (FileStream file = File.Create(targetFolder + _xx_xx__x_______xxxx_("[", "\u00955I`\u00979") + ____x_xxx_xx_x_x__xx__x + _xx_xx__x_______xxxx_("Sîëåð²", "ü*B\u0013<N,FY") + imageId + _xx_xx__x_______xxxx_("æ¿¸º", "C¯òâ²\u0017¼c")))
                        {
                        // The stream is rewound before copying, because its position after
                        // rendering may not be at the start.
                        imageStream.Seek(0, System.IO.SeekOrigin.Begin);

                        // Copy the input stream to the output file
                        imageStream.CopyTo(file);
                        }
                     }

                  // The link uses the same folder field and GUID as the file path, but not
                  // targetFolder.
                  imageLink = _xx_xx__x_______xxxx_("ù\u0084»Å", "") + ____x_xxx_xx_x_x__xx__x + _xx_xx__x_______xxxx_("c>;\u0015\0B", "~¸HÌú°>½§") + imageId + _xx_xx__x_______xxxx_("¼éÎÀ\u0087", "");

                  result.Add(key,imageLink);
                  }
               }
            }

         return result;
   }

   /// <summary>
   /// Builds a new property object and sets one property to text built from option flags. A second
   /// property is set from _xx_x_xxx_x_xx____x____, the member that _x_x___x_x_xxxx___xxx_ compares
   /// with the active editor id.
   /// </summary>
   Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___ _____xxxx___x____xxx_xx()
      {
      Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___ properties = new Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___(_x_x______xx_x_xxx__xxx._x_x___xx____xxxxx_xx__, false);
      StringBuilder builder = new StringBuilder();
      // Each of the three optional parts is added only when its flag is set, and each is followed
      // by its own fixed string, so the text begins with whichever of them are on.
      if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxx_x_xxx__xx_x_x_)
         {
         builder.Append(_x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_x_x_xxxx__xx_____xx____) + _xx_xx__x_______xxxx_("C", ""));
         }

      if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxxx__xxx_xx______x_)
         {
         builder.Append(_x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_x______x_x_xxx_xx_x_x) + _xx_xx__x_______xxxx_("Ê", ""));
         }

      if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx__x_x____x__x__x__x_)
         {
         builder.Append(_x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_x____x_______xx___xx__x) + _xx_xx__x_______xxxx_("\u000B", ""));
         }

      // This part is always added, so the text is never empty even when every flag is off.
      builder.Append(_x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx_x_xxx_x_xx____x____));
      // When this flag is set, four more values are added, with fixed strings between them.
      if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xxxxxx__x_xx__xx_x___)
         {
         builder.Append(_xx_xx__x_______xxxx_("\u0010", "") + _x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(__x_x_xxx___x___x_x___xx) + _xx_xx__x_______xxxx_("Û", "")
            + _x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_x_x__x_x_x__x__xxx__xxx) + _xx_xx__x_______xxxx_("s", "ÕÊ\u009F9Ò\u009C?ëeð")
            + _x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx_xxxxxx____xxx____x_x) + _xx_xx__x_______xxxx_("\u0011", "Î÷ãp\u0007T\u008C") + _x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx___xx_xxx_xxx_xxxx_xx));
         }

      // Both setters target the same property index, __xx____x______x___, with different methods.
      properties.__xx__xx__x_xx_xx_x__x_(properties.__xx____x______x___, builder.ToString());
      properties._____x__xxx___x__x_xxxx(properties.__xx____x______x___, _x_x______xx_x_xxx__xxx._xxxx_____xx_x___xxxxx_(_xx_x_xxx_x_xx____x____));
      return properties;
      }
   }
}
