/*
 * Widens a notes-editor selection and hands the resulting range and its text to the command
 * context. When the start/end check holds, both ends are treated as lying in the start's
 * paragraph. The range then grows to cover every separator-delimited part of the first sentence it
 * touches, and the separator is stripped from the text. Otherwise the range runs from offset 0 of
 * the start paragraph to the end of the end paragraph.
 */
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using System;
using System.Linq;
using FocusArea = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Notes.ExtractChildThought")]
    public class ExtractChildThoughtCommand : _____x______xxxxxx_xxx_x
    {
        /// <summary>
        /// In the first case the selected text must contain the separator constant; otherwise start
        /// and end must have different paragraph indices.
        /// </summary>
        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            bool canExtract = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x___garvabex_x._xx__xx___x__xxx_x___x__(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____)
                ? _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x___garvabex_x._____xx_xxxx_x_x__xx__xx(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, false).Contains(Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_)
                : ______xx___x_xx___x__x._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx != ______xx___x_xx___x__x._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx;
         // Focus must also be on the notes area, and one more window check must pass.
         return canExtract && ______xx___x_xx___x__x._____xx_xx__xxx___xx_xx_ == FocusArea.Notes && ______xx___x_xx___x__x._xx_x_xxx_xx_x_x_x____x();
      }

      public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx commandContext)
      {
         _xx___x_xx_x_x__xxxxxxx start, end;
         string extractedText;
         if (_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x___garvabex_x._xx__xx___x__xxx_x___x__(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____))
         {
            start = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x;
            end = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____;
            string paragraphText = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x___garvabex_x.__x__x_____x_x_xx___xxx(start.__x_x_xxx_x_xxxxx__x_xx);
            int startOffset = start.__x__x___xxx_x_____xxx_, endOffset = end.__x__x___xxx_x_____xxx_;
            // Sentences are scanned in order, and the break below means only the first one that
            // overlaps the selection is used.
            foreach (string sentence in Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x_x___x_xxx__xx_xxxxxx(paragraphText, false).ToList())
            {
               // Overlap means the sentence ends at or after the start offset and begins at or
               // before the end offset, so a sentence that ends exactly at the start offset still
               // matches.
               if (paragraphText.IndexOf(sentence) + sentence.Length >= start.__x__x___xxx_x_____xxx_ && paragraphText.IndexOf(sentence) <= end.__x__x___xxx_x_____xxx_)
               {
                  foreach (string part in sentence.Split(new string[] { Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_ }, StringSplitOptions.None).ToList())
                  {
                     if (paragraphText.IndexOf(part) + part.Length >= start.__x__x___xxx_x_____xxx_ && paragraphText.IndexOf(part) <= end.__x__x___xxx_x_____xxx_)
                     {
                        // Example: with a selection from 12 to 15, a part at 10 of length 8 gives
                        // startOffset 10 and endOffset 18, while a part starting at 19 fails the
                        // second test and leaves the range alone.
                        startOffset = Math.Min(startOffset, paragraphText.IndexOf(part));
                        endOffset = Math.Max(endOffset, paragraphText.IndexOf(part) + part.Length);
                     }
                  }
                  break;
               }
            }
            start = new _xx___x_xx_x_x__xxxxxxx(start.__x_x_xxx_x_xxxxx__x_xx, startOffset);
            end = new _xx___x_xx_x_x__xxxxxxx(end.__x_x_xxx_x_xxxxx__x_xx, endOffset);
            // Separator characters are removed only from the extracted text; the positions passed
            // on still span them.
            extractedText = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x___garvabex_x._____xx_xxxx_x_x__xx__xx(start, end, true).Replace(Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_, "");
         }
         else
         {
            int endParagraph = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx;
            start = new _xx___x_xx_x_x__xxxxxxx(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, 0);
            // The end offset is the full length of the end paragraph's text, so the range includes
            // that paragraph's last character.
            end = new _xx___x_xx_x_x__xxxxxxx(endParagraph, _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x___garvabex_x.__x__x_____x_x_xx___xxx(endParagraph).Length);
            extractedText = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x___garvabex_x._____xx_xxxx_x_x__xx__xx(start, end, true);
         }
         commandContext._____xx_xx_xxxx__xx_x__(start, end, extractedText);
      }
   }
}
