/*
 * Moves content between the organizer's document and the wrapper view in both directions. The copy
 * routine takes the selection, or text captured at its start, and widens multi-line selections
 * that touch table lines. For formatted documents it builds blocks and markup, copies linked local
 * files under new names and hands the view a form picked by a mode value. The paste routine asks
 * the view what it holds and inserts paragraph text, line text, blocks with their linked files
 * copied, entries, source text or an image through the organizer. Both reach the organizer through
 * the view on every access, and link copying repoints each link's target in place.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using System.IO;
using SkiaSharp;
using Ixlerio._x_x_x__x__x_x___x_xx_;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    /// <summary>
    /// Holds only the view, so all document and selection state lives in the view and its organizer
    /// rather than here.
    /// </summary>
    public class ___xxx__________xxx__
    {
        readonly IIxlerioWrapperView view;
        /// <summary>
        /// Re-read on every access, so if the view's organizer changes, the next call uses the new
        /// one.
        /// </summary>
        IIxlerioOrganizer organizer => view.__xxxxxx__x_xx_x_x___x_;
        public ___xxx__________xxx__(IIxlerioWrapperView _x___xxxx_xx_x_x__x__xx)
        {
            view = _x___xxxx_xx_x_x__x__xx;
        }
        
        /// <summary>
        /// With no selection nothing is copied, the organizer call is skipped and false is
        /// returned.
        /// </summary>
        public bool ________x_x_x_xxx______()
        {
            if(organizer.____x_x______xxx____x_xx.HasSelection)
            {
                _xx_x_xx_xx_x_xx__xx__x(___xx_x__xx_x_x_xx_____._xxx____x__x_xx_x__xxxx);
                organizer._x_x_x__x__x___xx______(true,false,true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when there is neither a selection nor captured text. The mode is just
        /// a starting choice: a raw range forces one mode, and the special selection path upgrades
        /// the default mode to another, so the switch below can see a value the caller did not
        /// pass.
        /// </summary>
        public bool _xx_x_xx_xx_x_xx__xx__x(___xx_x__xx_x_x_xx_____  _x____x_x_xx__x___x_xx = ___xx_x__xx_x_x_xx_____._xxx____x__x_xx_x__xxxx)
        {
        bool isRaw = organizer._x__x_x____xxxx__x_xxxxx._xxx____xx_xxx__xxx_xxx_(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,organizer.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_,out _x__xx__xx__x_x___xx_x_x._x_x_xxx_xx_____xxx_x_x_ rawInfo);
        if (isRaw) _x____x_x_xx__x___x_xx = ___xx_x__xx_x_x_xx_____._xx_x_xxx_xxx__xxxxx;
        // Queried at the selection start; the prefix, captured text and range matter only when
        // nothing is selected.
        organizer.___x__xxx__xx__x_xxxxx(organizer.____x_x______xxx____x_xx.Start,out string prefixText,out string capturedText,out _x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ rangeStart,out _x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ rangeEnd,out bool extraFlag);
        // Captured text replaces the selection only when the selection is empty and the text is
        // non-null; with a selection it is ignored.
        bool useCaptured = !organizer.____x_x______xxx____x_xx.HasSelection && capturedText != null;
        if (organizer.____x_x______xxx____x_xx.HasSelection || useCaptured)
        {
        string text; if (useCaptured) text = capturedText; 
        else if(organizer._xx__x_xx__xxxxxx_x___(organizer.____x_x______xxx____x_xx))
        {
          text = organizer.____x___xxxx_xx_x_x___();
          if(_x____x_x_xx__x___x_xx == ___xx_x__xx_x_x_xx_____._xxx____x__x_xx_x__xxxx) _x____x_x_xx__x___x_xx = ___xx_x__xx_x_x_xx_____._x__xxx_xxxxx_xx__xx_x ;
        }
        else        
        {
          // For a selection over several lines, a start on a table line moves to column 0 of that
          // line and an end on a table line moves to the position the document returns for it. The
          // organizer's selection is reset only if either end moved.
          if (organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line != organizer.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Line) {
              _x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ start = organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx;
              _x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ end = organizer.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_;
              bool changed = false;
              
              if (organizer._x__x_x____xxxx__x_xxxxx.IsTableLine(start.Line ))
              {
                  start = new _x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(start.Line,0);
                  changed = true;
              }

              if (organizer._x__x_x____xxxx__x_xxxxx.IsTableLine(end.Line ))
              {
                  end = organizer._x__x_x____xxxx__x_xxxxx.______x_x_x_xxxxxx_xxx_(end.Line);
                  changed = true;
              }

              if (changed) organizer._x___xxx______xx_x_xx__x(start, end, false);
          }

          // Read after any widening above, so the text matches the adjusted selection.
          text = organizer._x__x_x____xxxx__x_xxxxx.GetText(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,organizer.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_,true);
        }

        // Formatting support is checked only at the selection start's line.
        bool supportsFormatting = organizer._x__x_x____xxxx__x_xxxxx._x_xxxxxx__xxx_xxx__x_x_(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);
        if (_x____x_x_xx__x___x_xx != ___xx_x__xx_x_x_xx_____._xx_x_xxx_xxx__xxxxx && supportsFormatting)
        {
          // Before blocks are read, the selection is set to the captured range. When there is a
          // prefix, the range is built from rangeStart with 1 and prefix length + 1, e.g. 1 and 4
          // for a three-character prefix.
          if (useCaptured)
          {
            if (prefixText != null) organizer._x___xxx______xx_x_xx__x(_x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(rangeStart, 1), _x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(rangeStart, prefixText.Length + 1), false);
            else organizer._x___xxx______xx_x_xx__x(rangeStart, rangeEnd, false);
          }
            List<_x__xx__xx__x_x___xx_x_x.__xxxx__x_x__x_x_____x_> blocks;
            // On the special selection path the fetched text is parsed directly; otherwise blocks
            // are built from the selection.
            if (organizer._xx__x_xx__xxxxxx_x___(organizer.____x_x______xxx____x_xx)) blocks = MarkdownRegexHelper.__x__xx_x_xx__x___x__xx(text);
            else blocks = organizer._x_xxx_xx__xxx_xx___xx._xxxx__x_____x_xx_xx___x(organizer.____x_x______xxx____x_xx);

            organizer._x_xxx_xx__xxx_xx___xx._xx_xxxxx_x__x_xx____xx(blocks,organizer._x__x_x____xxxx__x_xxxxx.________xx_x___xxxxxx__(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx));
            
            // Each link run that is not excluded, whose target has no '*' and names an existing
            // file, gets that file copied into the settings directory under a new GUID name with
            // the same extension. The link is then repointed to the copy, keeping any text from
            // the first newline on, e.g. 'a.png\nx' becomes '<dir>/<guid>.png\nx'.
            foreach (var block in blocks)
            {
                foreach (var run in block._x___x_xxx_xx__x_x_xxx)
                {
                    if(run.___xx__xx_xxx__x_x_x_xx && !run._____x________x_x___xx__)
                    {
                        var link = run.___xx_x___x__x_____.Value;
                        if(!link._x_xxxx_xx___xx_xxx_xxxx.Contains("*"))
                        {
                            if(File.Exists(link._x_xxxx_xx___xx_xxx_xxxx))
                            {
                                var suffix = "";
                                var localPath = link._x_xxxx_xx___xx_xxx_xxxx;
                                if(localPath.Contains("\n"))
                                {
                                    var newlineIndex = localPath.IndexOf("\n");
                                    suffix = localPath.Substring(newlineIndex);
                                    localPath = localPath.Substring(0,newlineIndex);
                                }
                                var pathTail = localPath.Substring(localPath.IndexOf(Decrypt("\rNPL^", "EÌ¶Zvó¹²")));
                                var extension = Path.GetExtension(localPath);
                                
                                // Created before every copy; an existing directory is left as it
                                // is, and File.Copy without overwrite relies on the fresh GUID
                                // name.
                                Directory.CreateDirectory(MarkdownParserSettings._x__xx__xx_x_x_x_x_xx_);

                                var targetDirectory = MarkdownParserSettings._x__xx__xx_x_x_x_x_xx_;
                                var guid = Guid.NewGuid();
                                
                                var copyPath = Path.Combine(targetDirectory, guid.ToString() + extension);
                                File.Copy(localPath,copyPath);
                                
                                link._x_xxxx_xx___xx_xxx_xxxx = copyPath + suffix;

                                run.___xx_x___x__x_____ = link;
                            }
                        }
                    }
                }
            }

            // Markup pieces are joined with single spaces, then adjusted against the directory of
            // the selection start's line.
            string markup = string.Join(" ",organizer._x_xxx_xx__xxx_xx___xx._x__xx___xx_xx_xx_x_xxx(blocks,out _x__xx__xx__x_x___xx_x_x.SelectionStateSnapshot markupInfo));
            markup = _x__xx__xx__x_x___xx_x_x.MarkdownLineParser._x_x_x____xx__xxx_xx_xxx(markup,organizer._x__x_x____xxxx__x_xxxxx.________xx_x___xxxxxx__(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx));


            string rendered = MarkdownRegexHelper.RenderHtml(markup,false,null,null,null,null);
            string filePath = null;
            SKBitmap image = null;
            // When the text matches, each link target is visited. A download object is made
            // relative to the start line's directory. For a target whose check returns false,
            // filePath becomes that directory joined with the target cut at the first '|', and
            // text becomes that path. If the download succeeds, an image is decoded, the download
            // closed and the rendered form cleared. Later qualifying targets overwrite earlier
            // ones.
            if (_x__xx__xx__x_x___xx_x_x.MarkdownLineParser.__xxxxxx____xx__xx_xxxx_(text,out string source))
            {
         _x__xx__xx__x_x___xx_x_x.MarkdownLineParser.ForEachLinkTarget(text, (index,path) => 
         {
           var download = _x__xx__xx__x_x___xx_x_x._xx__x_xx_x__xxx__xx_x__._xx_xxx_x_xxxx__x_xx___._x__x____x_____xxxx_xxxx(path,organizer._x__x_x____xxxx__x_xxxxx.________xx_x___xxxxxx__(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx));

           if (!MarkdownRegexHelper.__x__xxx_xx_x__xx_xx___(path,out string error))
           {
             filePath = Path.Combine(organizer._x__x_x____xxxx__x_xxxxx.________xx_x___xxxxxx__(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx),path);

             int separatorIndex = filePath.IndexOf("|");
             if(separatorIndex!=-1)
             {
               filePath = filePath.Remove(separatorIndex);
             }
             string trimmedPath = filePath;

             text = trimmedPath;
             if (download.__x_____x___xx_xx___xx) {
                 image = download.__x_____x___x___x____xxx(download.__xxxx_xxxx___x____x_xx_, download._xxxxxx__xx_x____xxxx_x);

                 download._xx____xxx__x_____xxx__x();
                 rendered = null;
             }


            }
        });

        
          }
          else
          {
              // Otherwise the text goes through the organizer. It is then stripped with both flags
              // true unless the mode is the special one or the paragraph or run flags ask to keep
              // formatting.
              text = organizer.__x__x_________x_x___xxx(text);
             organizer._x_xxx_xx__xxx_xx___xx._x_x_x__xxx_xx_xx____xx(organizer.____x_x______xxx____x_xx, out _x__xx__xx__x_x___xx_x_x.__xxxxxx__xxx_x_x_x___ paragraphInfo, out _x__xx__xx__x_x___xx_x_x.___xx____xx_xxxxx__x_x_x runInfo);
             
             bool keepFormatting = paragraphInfo._xx_x___x__xx_xxxx__xx_x || runInfo._xxxx__x__x__x_x__xxx_;
             if (_x____x_x_xx__x___x_xx != ___xx_x__xx_x_x_xx_____._x__xxx_xxxxx_xx__xx_x && !keepFormatting) text = MarkdownRegexHelper._xx_x_xx__xx_xxx____(text, true, true);
          }

          

          // The default mode sends blocks, text, rendered form, file path and image. The second
          // sends only the rendered form through the same method. The other two send the rendered
          // form or the plain text alone. The raw mode never reaches here, and any other value
          // throws with the mode's name and value.
          switch (_x____x_x_xx__x___x_xx)
          {
              case ___xx_x__xx_x_x_xx_____._xxx____x__x_xx_x__xxxx: view.__xxx_xx_x_____x_xxxx_x(blocks, text, rendered, filePath, image);break;
              case ___xx_x__xx_x_x_xx_____._xxx__xxxx__xx_xxx_xx: view.__xxx_xx_x_____x_xxxx_x(null, null, rendered,null,null);break;
              case ___xx_x__xx_x_x_xx_____.__x_xx_xxxxx_xxxx___xx__: view._x_xx_xx_xx_xx___x_xxxx_(rendered);break;
              case ___xx_x__xx_x_x_xx_____._x__xxx_xxxxx_xx__xx_x: view._x_xx_xx_xx_xx___x_xxxx_(text);break;
              default:throw new Exception(nameof(_x____x_x_xx__x___x_xx) + $"{_x____x_x_xx__x___x_xx}");
          }
          // Disposed as soon as the view call returns, so the view must not hold on to the bitmap
          // itself.
          image?.Dispose();
        }
        else
        {
          // A raw range only has its tabs turned into newlines before going to the view. Non-raw
          // formatted text goes through the organizer and is stripped with flags true,false;
          // unformatted text is sent as it is.
          if(isRaw) text = text.Replace('\t','\n');
          if (supportsFormatting && !isRaw)
          {
            text = organizer.__x__x_________x_x___xxx(text);
            if(!isRaw) text = MarkdownRegexHelper._xx_x_xx__xx_xxx____(text, true, false);
            view._x_xx_xx_xx_xx___x_xxxx_(text);
          }
          else view._x_xx_xx_xx_xx___x_xxxx_(text);
        }
        return true;
      }
      return false;
        }
        
        
        /// <summary>
        /// True when the helper finds the view's source and text to match; a match stops the source
        /// from being inserted.
        /// </summary>
        bool HasMatchingContent() {
            string source = view.__x___x__xx____xxx_x_xx();
            string text = view.__x_x______xxx_x_x______();
            return MarkdownRegexHelper._x_x___x_xx__x__xxxxx__(source,text);
        }
        /// <summary>
        /// Inserts view content, trying cases in order and returning after the first that applies:
        /// paragraph flag, run flag or raw range, blocks, entries, source, image. The first flag
        /// skips the block, source and image cases. If formatting is unsupported or no case
        /// returns, the view's text is inserted, stripped first when the first flag is set. The
        /// second flag is passed only to source insertion.
        /// </summary>
        public void ____xxxx_x_x_xx___xx_x(bool _xxx_x___xx_x_xxx_x_xxx_, bool __xx_x_x__xx_____xx__x_x) {
            if (organizer._x__x_x____xxxx__x_xxxxx._x_xxxxxx__xxx_xxx__x_x_(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx)) {
                _x__xx__xx__x_x___xx_x_x.__xxxxxx__xxx_x_x_x___ paragraphInfo;
                _x__xx__xx__x_x___xx_x_x.___xx____xx_xxxxx__x_x_x runInfo;
                organizer._x_xxx_xx__xxx_xx___xx._x_x_x__xxx_xx_xx____xx(organizer.____x_x______xxx____x_xx, out paragraphInfo, out runInfo);
                bool isRaw = organizer._x__x_x____xxxx__x_xxxxx._xxx____xx_xxx__xxx_xxx_(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, organizer.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_, out _x__xx__xx__x_x___xx_x_x._x_x_xxx_xx_____xxx_x_x_ rawInfo);
                if (paragraphInfo._xx_x___x__xx_xxxx__xx_x) {
                    if (view._x___xx_xx____x_xxx_xx__()) {
                        string text = view.__x_x______xxx_x_x______();
                        organizer._xx__xxx___x__(text,true);
                    }
                    return;
                } else if (runInfo._xxxx__x__x__x_x__xxx_ || isRaw) {
                    if (view._x___xx_xx____x_xxx_xx__()) {
                        // A fixed string is substituted before the text is searched for a newline.
                        string line = view.__x_x______xxx_x_x______().Replace(Decrypt("\u001C\u0012", "\u001F(Êþñ\u0084_Âú"), Decrypt("Ê", "@\u0011½±¡MÕ³=wûW"));
                        int newlineIndex = line.IndexOf('\n');
                        // If a newline remains, a raw range keeps every line but replaces each '#'
                        // with the parser's constant. Otherwise only the text before the first
                        // newline is kept, e.g. 'ab\ncd' becomes 'ab'.
                        if (newlineIndex!=-1)
                        {
                            if(isRaw)
                            { line = line.Replace("#", _x__xx__xx__x_x___xx_x_x.MarkdownLineParser.________x__x___x_xxxx_x_);}
                            else
                            { line = line.Remove(newlineIndex); }
                        }
                        organizer._xx__xxx___x__(line,true);
                    }
                    return;
                } else if (view._xxx__x__xx_xxx__xx____() && !_xxx_x___xx_x_xxx_x_xxx_) {
                    List<_x__xx__xx__x_x___xx_x_x.__xxxx__x_x__x_x_____x_> blocks = view.___xxxx_xx_xx_xx_xxx__x_();
                    foreach (var block in blocks) {
                        foreach (var run in block._x___x_xxx_xx__x_x_xxx) {
                            if (run.___xx__xx_xxx__x_x_x_xx && !run._____x________x_x___xx__) {
                                var link = run.___xx_x___x__x_____.Value;
                                // Same link copying as the copy routine, with four differences.
                                // The target is the organizer's subfolder under the directory of
                                // the start's line block. Existing files are overwritten, and each
                                // copy is reported to the organizer. The link becomes the
                                // directory from a fixed marker onward, plus '/' and the GUID
                                // name.
                                if (!link._x_xxxx_xx___xx_xxx_xxxx.Contains("*") && File.Exists(link._x_xxxx_xx___xx_xxx_xxxx)) {
                                    string suffix = "";
                                    string localPath = link._x_xxxx_xx___xx_xxx_xxxx;
                                    if (localPath.Contains("\n")) {
                                        int newlineIndex = localPath.IndexOf("\n");
                                        suffix = localPath.Substring(newlineIndex);
                                        localPath = localPath.Substring(0, newlineIndex);
                                    }
                                    var extension = Path.GetExtension(localPath);
                                    var fileName = Guid.NewGuid().ToString() + extension;

                                    string targetDirectory = Path.Combine(organizer._x__x_x____xxxx__x_xxxxx.________xx_x___xxxxxx__(organizer._x__x_x____xxxx__x_xxxxx.GetLineBlock(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx)),  organizer.___xxxx_xxxx___xxxxxx_xx);
                                    var copyPath = Path.Combine(targetDirectory, fileName);
                                    Directory.CreateDirectory(targetDirectory);
                                    File.Copy(localPath, copyPath,true);
                                    organizer._x_xxxxxx____xx__x____x_(copyPath);
                                    string relativePath = targetDirectory.Substring(targetDirectory.IndexOf(Decrypt("g46*\u0004", "7À\u0084Ì¸\u0015Ýê\u000B")))+"/" + fileName;
                                    link._x_xxxx_xx___xx_xxx_xxxx = relativePath + suffix;
                                    run.___xx_x___x__x_____ = link;
                                }
                            }
                        }
                    }
                    organizer._x__xx__x__x__xx_x__xxxx(blocks);
                    return;
                } else if (view._x__xxx____x_x____x___xx()) {
                    foreach (string entry in view.__xx__xxxx____xxx__x__xx()) {
                        organizer._xx__xxx___x__(entry,false);
                        // A fixed separator string is inserted after each entry.
                        organizer._xx__xxx___x__(Decrypt("ù", "<Iuø\u0080Pf\u000EcÌ¯õ"),false);
                    }
                    return;
                } else if (!_xxx_x___xx_x_xxx_x_xxx_) {
                    // Source is inserted only when it differs from the view's text, and then only
                    // if the view's flag is off or the source fails the check. Otherwise the image
                    // case below is tried.
                    if (view._x_xx_xx______xx_xxx() && !HasMatchingContent()) {
                        string source = view.__x___x__xx____xxx_x_xx();
                        if (!view.__xx_x_xxx____x__xxxxxxx() || !_x_x_x__x__x_x___x_xx_.___xx__x_xxxx_xx_xx__x_._xx_____xx__x_x____xx___(source)) {
                            organizer._xxx___x_x_xxxxxx___x_x(source,__xx_x_x__xx_____xx__x_x);
                            return;
                        }
                    }
                    // The image case needs both the view's flag and the organizer's flag.
                    if (view.__xx_x_xxx____x__xxxxxxx() && organizer._xxxxxx__x__xx_xx_x___x) {
                        var image = view._x___x_______xxxx_xx__xx();
                        organizer._xx__xxx___x__(image);
                        return;
                    }
                }
            }
            if (view._x___xx_xx____x_xxx_xx__()) {
                string text = view.__x_x______xxx_x_x______();
                if (_xxx_x___xx_x_xxx_x_xxx_) text = MarkdownRegexHelper._xx_x_xx__xx_xxx____(text, true, false);
                organizer.__xxxx_xxxxxx_xxxx_xx__(text, _xxx_x___xx_x_xxx_x_xxx_);
            }
        }
        

        /// <summary>
        /// XORs each character with (seed + 7·i) % 255, where seed is the sum of the key's first
        /// four characters cut to a char; % binds before ^. If the first four characters sum to
        /// 100, positions 0, 1 and 2 are masked with 100, 107 and 114. Running it again with the
        /// same key restores the input. Keys shorter than four characters throw, and characters
        /// after the fourth are ignored.
        /// </summary>
        static string Decrypt(string value,string key)
        {
          char seed = (char)(key[0] + key[1] + key[2] + key[3]);
          char[] chars = value.ToCharArray();
          for (int i = 0; i < chars.Length; i++)
          {
              chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
          }
          return new string(chars);
        }
    }
}
