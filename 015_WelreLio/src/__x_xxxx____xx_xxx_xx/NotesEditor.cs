/*
 * Implements link editing and image export for the notes editor. ShowLinkDialog reads the element
 * at the current cursor position and may select the surrounding note. It then opens a dialog,
 * prefills it, and on completion either expands a matching thought or inserts a drawing; on close
 * it restores the saved position. CollectNoteImages and RenderSvgImages are static: each writes
 * files into a subfolder of the given folder and returns a dictionary that maps strings found in
 * the text to new link strings. CreateTemplateEditor builds a new editor whose text is assembled
 * from settings flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
   public partial class NotesEditor : Xwt.VBox, Ixlerio._____xx__xx_xxxxxx__x_xx.IIxlerioNotesEditor
   {
      /// <summary>
      /// Runs as a fixed sequence of guards before any dialog exists: a paragraph-kind check, a
      /// file-name check and a validity check. Each guard can end the method early, and only then
      /// are the dialog and its handlers created and shown.
      /// </summary>
      internal void ShowLinkDialog()
      {
         // The check on the current position's element must return exactly
         // ________________xx_x_x_; any other result leaves the editor untouched and shows
         // nothing.
         if (_x___xx__xxxxxx_xxxxxx._x_x__xx__x_xxxxxxx_xx(
                ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__._x_x_x___xx___xx_x__x__x)
             != ________________xx_x_x_) return;
         string selection, fileName;
         Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ startNote, endNote;
         bool surround;
         // Fills five out values from the current position. Of these, this method branches only on
         // fileName.
         ___xxx_xxx_xxx_x_xx_x_x_.____x______xxxxx__xx___(
            ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__,
            out selection, out fileName, out startNote, out endNote, out surround);
         // A non-null file name means the position belongs to a file link, so it is passed to
         // _xxxx__x__x_x_x_xx__x__x_ and no dialog is shown.
         if (fileName != null)
         {
            _xxxx__x__x_x_x_xx_x__x_(
               ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__);
            return;
         }

         // refNote is looked up only when the isSurround setting is on and the position is not
         // already flagged __xx____x_x_x__xxxx____. It is reset to null when its key resolves to
         // no Thought, so any non-null refNote later on always has a Thought to read.
         Ixlerio._____xx__xx_xxxxxx__x_xx._xx__x_x_x_x_xxx_xx_xx__ refNote = null;
         bool isSurround = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____x_xx_x__xx_xxx__x___;
         if (!___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____ && isSurround)
         {
            refNote = ___xxx_xxx_xxx_x_xx_x_x_.____xx_x____x_xxx___xxxx(
               ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__);
            if (refNote != null)
            {
               // The same cast-and-lookup by key is repeated at the prefill step, so both places
               // depend on the lookup returning the same Thought for the same key.
               if (((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)
                      .__x___xx_x_xxx_xx_x_xx(refNote._xxxxx__x____x_x_xxx_xxx.Value).Thought == null)
                  refNote = null;
               else
                  ___xxx_xxx_xxx_x_xx_x_x_._xx___x___xx____x___xx_(
                     refNote._____x______xxxx_x__x, refNote._x______x_x__xx_x___x_x_, false);
            }
         }
         
         string selText = "";
         string replacementStr = "";
         // Captured before the selection calls below so that the close handler can pass this exact
         // value back with true.
         Ixlerio._x_xxxx___x____x__xx_x__.__x___x____xx______x_x_ position =
            ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x;
         // Snapshot taken before the next call may change the position's state, so the later
         // branches and the completion handler see the original flag.
         bool isSurroundAlready = ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____;
         // Same condition as the refNote lookup above: the surrounding note is selected only when
         // the setting is on and the position is not already flagged.
         if (!isSurroundAlready && isSurround)
            ___xxx_xxx_xxx_x_xx_x_x_.__xx__xxx_xxxxx__xx_xxx(true, true);
         ___xxx_xxx_xxx_x_xx_x_x_.___x_x_x___xx_x____x_xx_();
         // Read after the selection steps, so when the note was just selected, selText holds that
         // selection rather than the earlier one.
         selText = ___xxx_xxx_xxx_x_xx_x_x_._xxx_x_xx_x___x___x_x.__xxx_xx__xx__xxx__xx(
            ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x, false);
         // replacementStr is derived from two members of the position. It decides isReference
         // below and is spliced into the drawing command in the completion handler.
         replacementStr = _x___xx__xxxxxx_xxxxxx._______x__x_x_xxx__x_xxx(
            ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__,
            ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__x_x___xxxxxxxx_xx___x, 
            false);
         // When the validity check on the same two members fails, a localized title (index 0) and
         // message (index 1) are shown and the method returns before the dialog is built.
         if (!___xxx_xxx_xxx_x_xx_x_x_._xx____x___x_x__x__xxx__(
                ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__,
                ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__x_x___xxxxxxxx_xx___x))
         {
            string title = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
               __xxxx___x_x_x___x___xxx("g4s'1+£ûlyoßCWö", "\u008a°9zÈ/ÒL\b\u0083 X"), 0, false);
            string message = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
               __xxxx___x_x_x___x___xxx("êÄÆÜ³\u0082ª¼¨\u008C\u0098ß±nqoyuGyTTZ%9=4\u000C/\u001F\u00052ìâø", "\u0086ä©\u008FhWø"), 1, false);
            __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(title, message);
            return;
         }

         // The dialog is created with three true flags and then configured with a value computed
         // from the position's element with false.
         var editor = new ___xxx_xx_______x__x(
            _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_, true, true, true);
         editor._xx___x_x__xx___xxx_x_x(
            _xxxx_xx___xxxx__x___x_(
               ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__, false));
         // When replacementStr passes this check, the selected text is not used as a prefill and
         // the completion handler never expands.
         bool isReference = Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx.___xxx_xxxx______x__x_x_(replacementStr);
         // Prefill priority: first the referenced note's thought member, then the selected text
         // when it is non-empty and not a reference. With neither, the dialog field keeps its
         // default.
         if (refNote != null)
         {
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ thought =
               ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)
                  .__x___xx_x_xxx_xx_x_xx(refNote._xxxxx__x____x_x_xxx_xxx.Value).Thought;
            editor.__xxxxxxxxx_x__xx___xx_x.____xx_xx_x_x__xxxx = 
               thought.____x_xxxxxx_x__x_xx_xxx;
            editor.__xxxxxxxxx_x__xx___xx_x._x___xxxx_x_xxxxx__x();
         }
         else if (selText != "" && !isReference)
         {
            editor.__xxxxxxxxx_x__xx___xx_x.____xx_xx_x_x__xxxx
               = selText;
            // An already surrounded selection gets the same follow-up call as the refNote case.
            // Otherwise a different call runs with the cast value 10, false and true.
            if (isSurroundAlready)
            {
               editor.__xxxxxxxxx_x__xx___xx_x._x___xxxx_x_xxxxx__x();
            }
            else
            {
               editor.__xxxxxxxxx_x__xx___xx_x.____xxx_xx__xx_x__xxxx._x__________x_x_xx___x__(
                  (Ixlerio._x_x_x_x__xxx__x__xxx__)10,
                  false,
                  true);
            }
         }

         // Completion handler. Its outcomes are tested in order: exactly one result, then a
         // non-null search value, then a non-null drawing value. Only the first match acts, and a
         // case that matches none does nothing.
         editor._xx_xxx_xxxxx__x_xxxx_ += (sender, args) =>
         {
            // Expansion is requested only for a fresh selection: one that was not flagged already
            // and is not a reference.
            bool expand = !isSurroundAlready && !isReference;
            // Single result
            if (editor._xx____x__xx__x__x__x___.Count == 1)
            {
               // With one result, its key is resolved through the same lookup as refNote, and that
               // Thought is expanded directly without a search.
               WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ o =
                  ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)
                     .__x___xx_x_xxx_xx_x_xx(editor._xx____x__xx__x__x__x___[0]._x__x_x_x_x__xx___xxx__)
                     .Thought;
               __xx_xxxx_xxxxx_x_x__x_(o, expand);
               return;
            }
            // Multiple results.
            if (editor._______x_x__x__x_xx____ != null)
            {
               // Collect.
               var brain = (WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x;
               // Searches from the Id of the brain's current entity with the dialog's search
               // value, the cast mode 1, no Guid filter and two settings values. Only the first
               // thought found is expanded; an empty result ends the handler without action.
               WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.__xxxxx_xxx_xxx_x___x__ found =
                  brain._xx_____x_x_x_xx_xxxx__(
                     ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)
                        brain._x_xxx__xx_x_xx__xx__x__).Id,
                     WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____._xx_x_xx______xxx__x_x_._x_xxx__x__x__xxxx_____(),
                     editor._______x_x__x__x_xx____,
                     (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x)1,
                     default(Guid?),
                     __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____x_x_____xxx_x_x__x_x,
                     false,
                     __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xxxx_xxx_xxxx_x__x_);

               // Expand.
               if (found.Thoughts.Count > 0)
               {
                  __xx_xxxx_xxxxx_x_x__x_(found.Thoughts[0], expand);
                  return;
               }
            }
            // Drawing.
            else if (editor._xxxxxxx___xx__xx_xx_xx != null)
            {
               // For a flagged position, the drawing is sent as one composed command string that
               // embeds replacementStr and the drawing value; the handled output is not read.
               // Otherwise the raw drawing value is passed with false.
               if (___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____)
               {
                  bool handled;
                  ___xxx_xxx_xxx_x_xx_x_x_._xxxx____xx_x_x_x_x_xxxx(
                     __xxxx___x_x_x___x___xxx("\u000F", "UÁ)\u00148©P»") + replacementStr +
                        __xxxx___x_x_x___x___xxx("¶Ú", "`¯·$g1ÉXò\u009E") +
                        editor._xxxxxxx___xx__xx_xx_xx +
                        __xxxx___x_x_x___x___xxx("å", "h\u0008\u0083Ø¥"), 
                     out handled, false);
                  return;
               }
               ___xxx_xxx_xxx_x_xx_x_x_.____x__xx__xx__x__xxx_(
                  editor._xxxxxxx___xx__xx_xx_xx, false);
            }
         };
         // On close, the position saved before the dialog opened is passed back with true,
         // whatever the dialog outcome was.
         editor._x_xx____xx_xx_xx_x_x_x +=
            (sender, args)
               => ___xxx_xxx_xxx_x_xx_x_x_.__xxxxxxxxx_xx_x_xx_xx_x(
                  position,
                  true);
         ((Xwt.WindowFrame)editor).Show();
      }
      
      /// <summary>
      /// Exports the images referenced by the given notes into a subfolder of folder and returns a
      /// map from a link string to the new relative file path. Items of kind 12 are exported only
      /// when the editor text mentions them; items of kind 6 are always exported.
      /// </summary>
      internal static Dictionary<string, string> 
         CollectNoteImages(
            WelreLio.___x_xx_xx_xx_xx_x___x__.__x_xx_xx_x_xx_x_x_x_x_ brain, 
            bool absoluteLinks,
            Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__ 
               editor,
            List<WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xxxxx____xx______x__x> notes,
            string folder)
      {
         var result = new Dictionary<string, string>();

         // Reads the editor text once, from index 0 to count - 1, with a null dictionary. It
         // serves only the IndexOf checks for kind 12 items.
         string text = editor._xx____x_xx_xxxxx___xx(0,
            editor._x__xxx___xxx__xx__xxxx_ - 1, (Dictionary<string, string>)null);
         
         foreach (var note in notes)
         {
            // Image list for the note.
            var imagesResult =
               ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)brain)._____xxx__x__xx__x___x_(
                  note._x__x_x_x_x__xx___xxx__, note.__xxx_xxx____x__x_x_x__, true);
            
            // The result is cast and checked for success; a failed lookup skips the note entirely,
            // and nothing is copied for it.
            if (((WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<
                     WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<
                        List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>>>)
                  imagesResult)._xxx___x_x__x_x__x_x__x_()) 
            {
               var il = brain.__x__xxx_xx_x___xxx_xx(imagesResult.Item);
               
               // The subfolder path depends only on folder and the field, so it is the same for
               // every note. It is created only just before a file is written into it.
               var dir = Path.Combine(folder, _xx___x__xxxxx___x__x__);

               // ToList snapshots the filtered items before the loop starts its file work.
               foreach (var itl in il.Where(
                  i => i.__x__xx______xxxxxx__x__ == 
                     (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)12)
                  .ToList())
               {
                  string fname = itl.____xxxx_xxxx__x_x__xx.ToString();
                  
                  // The export happens only if the marker, the prefix and the item's name occur
                  // somewhere in the text. string.IndexOf(string) compares culture-sensitively.
                  if (text.IndexOf(__xxxx___x_x_x___x___xxx("y", "µ«_\u0095'D") +
                         WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ +
                         __xxxx___x_x_x___x___xxx("\u0096", "»\"Ð\u000Bí5") +
                         fname) != -1)
                  {
                     var urlOl = itl.__x__xx_xx__x_x_xxx__xx;
                     string ext = Path.GetExtension(urlOl);
                     bool copy = true;
                     
                     // Items with this one extension go through a conversion call first. On
                     // success, copy becomes false; on an exception, the error is logged with code
                     // 2553 and copy stays true, so the plain copy below still runs with the
                     // original extension.
                     if (ext.ToLowerInvariant() == __xxxx___x_x_x___x___xxx("\u008AÜ×Û°", "UÛÌ¦"))
                     {
                        string fileNameNuevo = fname + __xxxx___x_x_x___x___xxx("\u0084ÁÖØ", "¢/ñæ\u00829?");

                        // Make the ancillary image folder if it doesn't exist.
                        Directory.CreateDirectory(dir);

                        // Construct the full path and file name.
                        string inputFile = Path.Combine(dir, fileNameNuevo);

                        try {
                           Ixlerio.____x__xx_xx__xx___x_x_._x__x_xxxxx_____xx__x(urlOl, inputFile);
                           // Absolute keys are the constant prefix, marker and item member.
                           // Relative keys add the brain's path for the item, with backslashes
                           // turned into forward slashes, in front of them. In both cases the
                           // value is the subfolder name, a separator and the new file name.
                           if (absoluteLinks)
                           {
                              result[WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x +
                                  __xxxx___x_x_x___x___xxx("?", "îúû*îl9ú") + 
                                  WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ +
                                  __xxxx___x_x_x___x___xxx("¼", "Ë\u008A\u0017&`gã") + 
                                  itl._x______xxxxx___xx__xxxx] = 
                                 _xx___x__xxxxx___x__x__ +
                                 __xxxx___x_x_x___x___xxx("À", "") +
                                 fileNameNuevo;
                           }
                           else
                           {
                              // Relative path.
                              string dr = __xxxx___x_x_x___x___xxx("", "") + 
                                          brain._x_xx____x__x_xxx_xx_x(itl.___x____xxx___x_x____xxx).
                                             Replace('\\', '/') + 
                                          __xxxx___x_x_x___x___xxx("à", "") + 
                                          WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x + 
                                          __xxxx___x_x_x___x___xxx("$", "Ü3\u009D]·VÄ0V®\u0087t") + 
                                          WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ +
                                          __xxxx___x_x_x___x___xxx("\u0084", "\u0083ðÓcÆã\u0006*hM§") + 
                                          itl._x______xxxxx___xx__xxxx;
                              // The indexer is used rather than Add, so an item exported again
                              // under the same key overwrites the earlier entry instead of
                              // throwing.
                              result[dr] = 
                                 _xx___x__xxxxx___x__x__ +
                                 __xxxx___x_x_x___x___xxx("5", "räÃþ\u008AÔB\u0084Qµ\u0097È\u00A0") +
                                 fileNameNuevo;
                           }
                           
                           // Reached only when conversion and mapping both succeeded, which
                           // prevents the plain copy from writing a second file.
                           copy = false;
                        }
                        catch (Exception ex)
                        {
                           ___xxxx_xxxx_x______xxxx._x_xxx_xx__x__x____x___x(
                              WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                                 __xxxx___x_x_x___x___xxx("", "") +
                                 urlOl +
                                 __xxxx___x_x_x___x___xxx("Ö\u009Cv,CTf\u0008F[\\#.r-\u000FG", "Ê\u009AÍÃzaÛgji5K\u0005") +
                                 inputFile +
                                 __xxxx___x_x_x___x___xxx("ÒÔ,(jn~A[FP/)tu", "") +
                                 $"{ex}"),
                              2553);
                        }
                     }

                     if (copy)
                     {
                        // Nothing special.
                        string filenew = fname + ext;

                        // Ensure the directory exists
                        Directory.CreateDirectory(dir);

                        // Construct the full path and file name
                        string inputFile = Path.Combine(dir, filenew);

                        // Copy the file
                        File.Copy(urlOl, inputFile, true);
                        if (absoluteLinks)
                        {
                           result[WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x +
                                  __xxxx___x_x_x___x___xxx("\u0083", "") +
                                  WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ +
                                  __xxxx___x_x_x___x___xxx("x", "\u008D£ý(Ð\u0006ÓË¨") + 
                                  itl._x______xxxxx___xx__xxxx] = 
                                 _xx___x__xxxxx___x__x__ +
                                 __xxxx___x_x_x___x___xxx("\u0081", "\u009ANí×\u0081") +
                                 filenew;
                        }
                        else
                        {
                           string dr = __xxxx___x_x_x___x___xxx("", "éª=\u000B\u008F\u0007Æ") + 
                                       brain._x_xx____x__x_xxx_xx_x(itl.___x____xxx___x_x____xxx)
                                          .Replace('\\', '/') + 
                                       __xxxx___x_x_x___x___xxx("q", "è£ßñT3Z\u0002¬?") + 
                                       WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x +
                                       __xxxx___x_x_x___x___xxx("\u001F", "\"k$~ôáí \u008F") + 
                                       WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ +
                                       __xxxx___x_x_x___x___xxx("×", "[\\\u0098¨ÕsYÚj=FýïG\u001A\"") + 
                                       itl._x______xxxxx___xx__xxxx;
                           result[dr] =
                              _xx___x__xxxxx___x__x__ +
                              __xxxx___x_x_x___x___xxx("\u0005", "ã\u0081Ñò;)ØÊ") + 
                              filenew;
                        }
                     }
                  }
               }

               // Kind 6 items skip the text check. Their key is built from a fixed string plus the
               // item member, and their value from the two constant members plus the file name,
               // without the subfolder name.
               foreach (var itl in il.Where(
                  i => i.__x__xx______xxxxxx__x__ == 
                     (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x)6)
                  .ToList())
               {
                  // Save to disk and replace in text.
                  string fname = itl.____xxxx_xxxx__x_x__xx.ToString() +
                     __xxxx___x_x_x___x___xxx("\\\tîà", "«º\u0002\nµüÚ6");
                  string urlOl = itl.__x__xx_xx__x_x_xxx__xx;

                  // Make the ancillary image folder if it doesn't exist.
                  Directory.CreateDirectory(dir);

                  // Construct the full path and file name.
                  string inputFile = Path.Combine(dir, fname);

                  // Copy the file
                  File.Copy(urlOl, inputFile, true);
                  result[__xxxx___x_x_x___x___xxx("", "!i\u0001Q?Ï®Ôª?¤Ú") + 
                         itl._x______xxxxx___xx__xxxx] =
                     WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x +
                     __xxxx___x_x_x___x___xxx("\u0098", "\rû>p*Ç\u00105") + 
                     WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ +
                     __xxxx___x_x_x___x___xxx("¤", "") + 
                     fname;
               }
            }
         }

         return result;
      }

      
      /// <summary>
      /// Scans every paragraph with a regex: group 1 is an id and group 2 is data rendered to an
      /// image with color used for both color arguments at scale 1. Each new id gets a GUID-named
      /// file in the subfolder and an entry that maps the id to a link string containing that GUID.
      /// </summary>
      internal static Dictionary<string, string> RenderSvgImages(
         SKColor color, 
         WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, 
         Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__ 
            editor,
         string folder)
      {
         var result = new Dictionary<string, string>();
         
         // Counts from 0 up to the paragraph count exclusive; an editor with no paragraphs returns
         // an empty dictionary.
         for (int i = 0; i < editor._x__xxx___xxx__xx__xxxx_; i++)
         {
            string stt = editor.__x_xxxx_xxx_xxxxxxxx__x(i);
            foreach (Match match in Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx._xxxx_x__xxxxx___x_xx_x.Matches(stt))
            {
               string id = match.Groups[1].Value;

               // If we haven't already done this Id,
               // do it because maybe it's not the same note but
               // two notes share a word.
               if (!result.ContainsKey(id))
               {
                  // A fresh GUID per id keeps file names distinct even when two ids carry
                  // identical data.
                  var gu = Guid.NewGuid();

                  // Render the SVG.
                  string newSvgData;
                  // The rendered stream is disposed by the using block after it has been copied to
                  // disk.
                  using (Stream stream = 
                     Ixlerio._x_xxxx___x____x__xx_x__.____x_x___x_xx_x_xx__xx_.__x__x____x_x_____x____x(
                        match.Groups[2].Value,
                        color,
                        color,
                        1f))
                  {
                     // The target folder is joined by string concatenation rather than
                     // Path.Combine and created on every new id; CreateDirectory does nothing when
                     // the folder already exists.
                     Directory.CreateDirectory(folder +
                        __xxxx___x_x_x___x___xxx("\u001C", "") +
                        _xx___x__xxxxx___x__x__);

                     // Replace SVG with ancillary image in temporary folder
                     using (FileStream arc = File.Create(folder +
                                             __xxxx___x_x_x___x___xxx("\t", "\u00021±A®") +
                                             _xx___x__xxxxx___x__x__ +
                                             __xxxx___x_x_x___x___xxx("\u001AQ\">9u", "") +
                                             $"{gu}" +
                                             __xxxx___x_x_x___x___xxx("Z\u000Bìî", "")))
                     {
                        // Rewinds first because the stream's position may be at its end after
                        // rendering; without this, CopyTo could write an empty file. It requires a
                        // seekable stream.
                        stream.Seek(0, SeekOrigin.Begin);
                        stream.CopyTo(arc);
                     }
                  }

                  // Embeds the same GUID as the file just written, so the returned string refers
                  // to that file.
                  newSvgData = __xxxx___x_x_x___x___xxx("ý¸·Ù", "") + 
                     _xx___x__xxxxx___x__x__ +
                     __xxxx___x_x_x___x___xxx("¬çðì÷\u008B", "\u0083æu£\u0083®q'>¢\\") + 
                     $"{gu}" + 
                     __xxxx___x_x_x___x___xxx("FileNameNewFull", "SpwhınñFoll" + "Ìò÷úô\u008A");
                  // Add cannot throw on a duplicate here because of the ContainsKey check above;
                  // the first occurrence of an id wins.
                  result.Add(id, newSvgData);
               }
            }
         }
         
         return result;
      }

      /// <summary>
      /// Creates a new editor and builds its starting text from up to three optional parts, each
      /// added when its setting flag is on. The part for ________________xx_x_x_ is always added,
      /// followed by an optional group of four values. The parts are appended in this fixed order.
      /// </summary>
      private Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__ CreateTemplateEditor()
      {
         var exo = new Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__(
            _x___xx__xxxxxx_xxxxxx._____xx_x__x__x_x___x, false);
         
         StringBuilder par = new StringBuilder();
         if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__xxxx_xxxx___xx__)
         {
            par.Append(_x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(_x_x_xx_xxxxx_x____xxx_) +
               __xxxx___x_x_x___x___xxx("\u0082", "\u0011þýz¥ÄA"));
         }
         if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx___x__xxx___xx__x)
         {
            par.Append(_x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(___x_______x__x_x_) +
               __xxxx___x_x_x___x___xxx("Ç", "ö^\u000Cl\u0090³\u0005ôWú"));
         }
         if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xxx_xxxx_xxxxx_x____)
         {
            par.Append(_x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(_x___xx_xxx_xx___x_x_x__) +
               __xxxx___x_x_x___x___xxx("ß", ""));
         }

         par.Append(_x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(________________xx_x_x_));
         
         if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xxx_x_x_x_xx_xx_x)
         {
            par.Append(__xxxx___x_x_x___x___xxx("\u0097", "") + 
                       _x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(___xxxx_x_x_xxxxxx___) +
                       __xxxx___x_x_x___x___xxx("è", "+\u0008ï¿\u009E!ÇÓá") + 
                       _x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(__xxx_x_x_xxxx_xx_x____x) +
                       __xxxx___x_x_x___x___xxx("\u001D", "Ô°m$\u0088") + 
                       _x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(_xx_xx_xx____x_xxx_xxx__) +
                       __xxxx___x_x_x___x___xxx("m", "ÕÊòÓÏUwY\u00ADX") + 
                       _x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(_xx________xxxxxxxx));
         }
         
         // The text is written to the editor's member first, and a value for
         // ________________xx_x_x_ is then applied to that same member; the calls run in this
         // order.
         exo._x___x_xx_xx___x__x_xx_(
            exo.__xx_xx_xx_xxxxx__x__xx, par.ToString());
         exo.__x___x_x__xx_x_xxxxx(
            exo.__xx_xx_xx_xxxxx__x__xx,
            _x___xx__xxxxxx_xxxxxx._xxxxxx_x__x___xx___x_x_(________________xx_x_x_));
         
         return exo;
      }
   }
}
