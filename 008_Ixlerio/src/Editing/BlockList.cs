/*
 * Moves content between an organizer and a clipboard reached through a wrapper view, and defines
 * two small length types. ClipboardController looks the organizer up through the view on every
 * access. Cut runs Copy and then calls the organizer. Copy gathers plain text, HTML markup and
 * sometimes a snapshot path and bitmap, then hands them to the view according to a copy mode.
 * Paste tries clipboard sources in a fixed order and inserts the first that applies.
 * MeasuredLength adds a base length to the running sum held in a LengthList.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.Editing
{
    /// <summary>
    /// Has no state of its own beyond the view; every read or write of editor content goes through
    /// Organizer and every clipboard access through _wrapperView.
    /// </summary>
    public class ClipboardController
    {
        /// <summary>
        /// Only dependency; the constructor stores it as given without a null check, so a null view
        /// fails on the first Organizer access.
        /// </summary>
        private readonly IIxlerioWrapperView _wrapperView;

        /// <summary>
        /// Expression-bodied, so the organizer is re-read from the view on each use; if the view
        /// swaps organizers, later calls follow the new one.
        /// </summary>
        private IIxlerioOrganizer Organizer => _wrapperView.____x_x_xxx__xxxx_xx_xx_;

        public ClipboardController(IIxlerioWrapperView wrapperView)
        {
            _wrapperView = wrapperView;
        }
        /// <summary>
        /// Returns false and changes nothing unless the flag tested first holds. Copy's own result
        /// is ignored, and the organizer call with (true, false, true) runs only after the
        /// clipboard has been written.
        /// </summary>
        public bool Cut()
        {
            if (Organizer.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
            {
                Copy(____xxxxx_xxx_xxxxxxxx.__x_xxx___xxxx__xx_x_);
                Organizer.__xx_x_xx__xxx__xx__xx__(true, false, true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false without touching the clipboard when there is neither the flag tested in
        /// Cut nor element text at the position read below. Otherwise it builds clipboardText, then
        /// takes the rich path (blocks, markup, snapshot) or the plain path, and returns true.
        /// </summary>
        public bool Copy(____xxxxx_xxx_xxxxxxxx mode = ____xxxxx_xxx_xxxxxxxx.__x_xxx___xxxx__xx_x_)
        {
            string clipboardText;
            string snapshotPath;
            SkiaSharp.SKBitmap snapshotBitmap;
            string clipboardHtml;
            // Computed from the same start and end pair that the later adjusting code calls
            // selectionStart and selectionEnd; only the discarded out value is unused.
            bool isCellSelection = Organizer._x_x__x_xxx___x____xxxx._x_x__xxx__x___xx__xx_xx(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, Organizer.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out Ixlerio.__xxxx__xx__x_xxxxxx___._xx__xx__x__x______x___ _);
            // Overriding mode here sends every cell selection to the plain branch, because the
            // rich branch requires mode to differ from this value.
            if (isCellSelection)
            {
                mode = ____xxxxx_xxx_xxxxxxxx.__x_x_x___xxx____x___x;
            }
            Organizer._xxxx_x__x_x__x_xx_x__x_(Organizer.__x__xxx__x_____x_xx_x._x_xxx____xxxxx___xx__x_, out string elementLabel, out string elementText, out Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx elementStart, out Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx elementEnd, out bool _);
            // The element is copied only when the flag tested in Cut is off; if that flag is on,
            // the element data fetched above is ignored.
            bool copyElementAtCaret = !Organizer.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx && elementText != null;
            if (Organizer.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx || copyElementAtCaret)
            {
                if (copyElementAtCaret)
                {
                    // Element text takes priority; the two other text sources are consulted only
                    // when it is not being used.
                    clipboardText = elementText;
                }
                else if (Organizer.__xxxx_x___xxx___xxx_xx(Organizer.__x__xxx__x_____x_xx_x))
                {
                    // For this source, a default-mode copy is narrowed to the text-only mode, so
                    // the final switch passes just the text to the view.
                    clipboardText = Organizer._xx_x__xxx___xxx__xxx();

                    if (mode == ____xxxxx_xxx_xxxxxxxx.__x_xxx___xxxx__xx_x_)
                    {
                        mode = ____xxxxx_xxx_xxxxxxxx._xxx__xx_x__x_x_xxx_x___;
                    }
                }
                else
                {
                    // Trimming is attempted only when start and end differ in this member; a pair
                    // equal in it is copied as is.
                    if (Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_ != Organizer.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_.___x____x__x__x_x_xx__x_)
                    {
                        Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx selectionStart = Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx;
                        Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx selectionEnd = Organizer.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_;

                        bool selectionAdjusted = false;
                        if (Organizer._x_x__x_xxx___x____xxxx._xx_____xx_x__xx_xxx__x_(selectionStart.___x____x__x__x_x_xx__x_))
                        {
                            // There's an undesired newline at the beginning of the selection
                            selectionStart = new Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx(selectionStart.___x____x__x__x_x_xx__x_, 0);
                            selectionAdjusted = true;
                        }

                        if (Organizer._x_x__x_xxx___x____xxxx._xx_____xx_x__xx_xxx__x_(selectionEnd.___x____x__x__x_x_xx__x_))
                        {
                            // There's an undesired newline at the end of the selection
                            selectionEnd = Organizer._x_x__x_xxx___x____xxxx.__xx___xxxxx__xxxxxxx_(selectionEnd.___x____x__x__x_x_xx__x_);
                            selectionAdjusted = true;
                        }

                        // The text extraction below rereads the positions from Organizer rather
                        // than using these locals, so the trimmed range takes effect only through
                        // this call.
                        if (selectionAdjusted)
                        {
                            // Fix the cursor and paragraph to match the corrected selection
                            Organizer._xx_x_x___xxx_xx____x__(selectionStart, selectionEnd, accountForUndesiredNewlines: false);
                        }
                    }

                    clipboardText = Organizer._x_x__x_xxx___x____xxxx.____xxx___x____x______xx(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, Organizer.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, true);
                }

                // Evaluated at the start position and shared by both branches: it gates the rich
                // path and, in the plain path, the extra text processing.
                bool richContentAllowed = Organizer._x_x__x_xxx___x____xxxx._x____x_xx__xx__xx__x__x(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx);
                if (mode != ____xxxxx_xxx_xxxxxxxx.__x_x_x___xxx____x___x && richContentAllowed)
                {
                    if (copyElementAtCaret)
                    {
                        // With a label, the range is built from elementStart with 1 and label
                        // length + 1, for example 1 and 5 for a four-character label; without one,
                        // the element's own start and end are used.
                        if (elementLabel != null)
                        {
                            Organizer._xx_x_x___xxx_xx____x__(Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx.__x____x___x____xxxxx__x(elementStart, 1), Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx.__x____x___x____xxxxx__x(elementStart, elementLabel.Length + 1), accountForUndesiredNewlines: false);
                        }
                        else
                        {
                            Organizer._xx_x_x___xxx_xx____x__(elementStart, elementEnd, accountForUndesiredNewlines: false);
                        }
                    }

                    List<Ixlerio.__xxxx__xx__x_xxxxxx___._xxxx__x_xxxxxxxx_x_xxxx> blocks;
                    // Uses the same organizer test that chose the text source above, so blocks
                    // come from the extracted text in that case and from the organizer otherwise.
                    if (Organizer.__xxxx_x___xxx___xxx_xx(Organizer.__x__xxx__x_____x_xx_x))
                    {
                        blocks = _xx__xxx___x__x______.___x__x___xx___x_xx___xx(clipboardText);
                    }
                    else
                    {
                        blocks = Organizer.__xxxx___x__xx_x____x__.___xx__xxx_____xxx_x__x(Organizer.__x__xxx__x_____x_xx_x);
                    }

                    // The directory value passed here is derived from the start position; the same
                    // value later serves as the base for snapshot paths.
                    Organizer.__xxxx___x__xx_x____x__._____x__xxxx___x_x_x(blocks, Organizer._x_x__x_xxx___x____xxxx._xx_xxx_xx_____xx_xxx___(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx));

                    foreach (Ixlerio.__xxxx__xx__x_xxxxxx___._xxxx__x_xxxxxxxx_x_xxxx block in blocks)
                    {
                        foreach (Ixlerio.__xxxx__xx__x_xxxxxx___.__xx_xxxx_xxx__x_x___xx item in block.__x_xx__x__xxxxxxxxxx_xx)
                        {
                            // Only items with the first flag set and the second clear are
                            // considered; any other item keeps its image path unchanged.
                            if (item._x___x_xxx_x_x_x_xx_xx__ && !item._xxx_x___x__x________)
                            {
                                // Reading .Value of the nullable gives a copy, which is why the
                                // changed image is assigned back to the item at the end.
                                Ixlerio.__xxxx__xx__x_xxxxxx___._x_x_x__xx_x_x__x__x_x__ image = item.__xxxxx____x_x_xxxx___x_.Value;
                                // The file is copied only if its path lacks the tested substring
                                // and exists on disk, so a missing file leaves the block pointing
                                // at its old path.
                                if (!image.___x_x_x_xx_x_xxx__x__xx.Contains(Unscramble("v|u", ">\u009CG*É\u0010>")) && System.IO.File.Exists(image.___x_x_x_xx_x_xxx__x__xx))
                                {
                                    string pathSuffix = "";
                                    string imagePath = image.___x_x_x_xx_x_xxx__x__xx;
                                    // When the path contains the marker, everything from the
                                    // marker on is kept aside and re-attached after copying. For
                                    // path P followed by the marker and tail T, P is copied and
                                    // the stored path becomes newPath + marker + T.
                                    if (imagePath.Contains(Unscramble("\n", "Û0ÚBLæÌ\u0081B")))
                                    {
                                        int suffixIndex = imagePath.IndexOf(Unscramble("È", "\u008BÇDTKB"));
                                        pathSuffix = imagePath.Substring(suffixIndex);
                                        imagePath = imagePath.Substring(0, suffixIndex);
                                    }
                                    _ = imagePath.Substring(imagePath.IndexOf(Unscramble("\u0091¢¬\u00A0º", "\u00AD\u0095#YÒ")));
                                    string extension = System.IO.Path.GetExtension(imagePath);
                                    // CreateDirectory does nothing if the directory exists, so
                                    // repeated copies reuse it.
                                    System.IO.Directory.CreateDirectory(_x_x_xx_xxx_x___xx_._xx_____xx_x______x);
                                    // A fresh GUID name with the original extension keeps copies
                                    // from colliding with each other or with the source file.
                                    string copiedPath = System.IO.Path.Combine(_x_x_xx_xxx_x___xx_._xx_____xx_x______x, Guid.NewGuid().ToString() + extension);
                                    System.IO.File.Copy(imagePath, copiedPath);
                                    image.___x_x_x_xx_x_xxx__x__xx = copiedPath + pathSuffix;
                                    item.__xxxxx____x_x_xxxx___x_ = image;
                                }
                            }
                        }
                    }
                    string markup;
                    {
                        // The markup pieces for all blocks are joined with a fixed separator
                        // before being post-processed against the same directory value.
                        markup = string.Join(Unscramble("Ð", "dEú6V\u008EÚe"), Organizer.__xxxx___x__xx_x____x__.__x__xxx___xx_____xxx_x_(blocks, out Ixlerio.__xxxx__xx__x_xxxxxx___._xx___x___xxx_xx_xx_xx_ _));

                        markup = Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__.____x_____xx___xx_x_x(markup, Organizer._x_x__x_xxx___x____xxxx._xx_xxx_xx_____xx_xxx___(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx));
                        clipboardHtml = _xx__xxx___x__x______.___xx_x__xx___x__x___xx(markup, inverseLineBreaks: false);
                        // Defaults for the common case; the snapshot callback below may replace
                        // them, and it clears the HTML when it renders a bitmap.
                        snapshotPath = null;
                        snapshotBitmap = null;
                    }
                    // When the test on the text passes, the text is replaced by a snapshot path
                    // instead of being processed as normal text.
                    if (Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._xx_xxxxxx_x_____xx_x__x(clipboardText, out _))
                    {
                        // The callback writes the captured locals; if it runs for several files,
                        // each qualifying file overwrites the previous values, so the last one
                        // wins.
                        Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._xx__xx_xx_xx_____xx_xxx(clipboardText, (int index, string fileName) =>
                        {
                            Ixlerio.__xxxx__xx__x_xxxxxx___._x_x_x_xxx_xx_x_x__x snapshot = Ixlerio.__xxxx__xx__x_xxxxxx___.____xxx_x__xx__x_x__x_xx.__xx_xxx__xxxx___x_xxx.__xx____xxx___xxx_xx_x__(fileName, Organizer._x_x__x_xxx___x____xxxx._xx_xxx_xx_____xx_xxx___(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx));
                            // The snapshot object is fetched before this check, but the path,
                            // bitmap and text changes happen only when the helper returns false.
                            if (_xx__xxx___x__x______._x__x__xx__xx_xx__xxx_x_(fileName, out _) is false)
                            {
                                snapshotPath = System.IO.Path.Combine(Organizer._x_x__x_xxx___x____xxxx._xx_xxx_xx_____xx_xxx___(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx), fileName);

                                // Cuts the path at the first occurrence of the marker; when the
                                // marker is absent, IndexOf gives -1 and the path is kept whole.
                                int suffixIndex = snapshotPath.IndexOf(Unscramble("ð", "N£íó\u0001"));
                                if (suffixIndex != -1)
                                {
                                    snapshotPath = snapshotPath.Remove(suffixIndex);
                                }

                                // The clipboard's plain text becomes the snapshot file path.
                                clipboardText = snapshotPath;

                                if (snapshot._xx___x_x_x___x___xxx___)
                                {
                                    snapshotBitmap = snapshot._x_x___xx_x__xx__x_xx__(snapshot._____x__x_xxx_x____xx___, snapshot._x____xxx__xx_____x_x_xx);
                                    snapshot._xx__x___x___xx_xxxx__x_();
                                    clipboardHtml = null;
                                }
                            }
                        });
                    }
                    else
                    {
                        clipboardText = Organizer._xx__xx_x__xxxxx___xx_xx(clipboardText);
                        Organizer.__xxxx___x__xx_x____x__._xx_xxx_xx_xxx_x_xx_x(Organizer.__x__xxx__x_____x_xx_x, out Ixlerio.__xxxx__xx__x_xxxxxx___._x_x______xx_xx________x caretState, out Ixlerio.__xxxx__xx__x_xxxxxx___.__xx_xxxx_xxx__x_x___xx caretItem);
                        // Either flag suppresses the helper call below, leaving the transformed
                        // text as the organizer produced it.
                        bool keepTextAsIs = caretState.__xxxx_xxx__xx_xx__xx_ || caretItem._xx_x___xxx__xxx_x___xx;

                        if (mode != ____xxxxx_xxx_xxxxxxxx._xxx__xx_x__x_x_xxx_x___ && !keepTextAsIs)
                        {
                            clipboardText = _xx__xxx___x__x______.__x___x_x_x__xxx_xx_x_x(clipboardText, true, true);
                        }
                    }

                    // The value forced for cell selections cannot reach this switch, because the
                    // enclosing branch excludes it; any other unlisted value throws with the mode
                    // name appended.
                    switch (mode)
                    {
                        case ____xxxxx_xxx_xxxxxxxx.__x_xxx___xxxx__xx_x_:
                            // Default mode is the only case that hands the view every piece:
                            // blocks, text, HTML, snapshot path and bitmap.
                            _wrapperView.____xxx_x_x_x__xxx_x_xx_(blocks, clipboardText, clipboardHtml, snapshotPath, snapshotBitmap);
                            break;
                        case ____xxxxx_xxx_xxxxxxxx._____xx___x____xx__x:
                            _wrapperView.____xxx_x_x_x__xxx_x_xx_(null, null, clipboardHtml, null, null);
                            break;
                        case ____xxxxx_xxx_xxxxxxxx._x_x_xx_xxxx_x__xx__xxxx:
                            _wrapperView.__xx_x_x_x___xxx___x_xx_(clipboardHtml);
                            break;
                        case ____xxxxx_xxx_xxxxxxxx._xxx__xx_x__x_x_xxx_x___:
                            _wrapperView.__xx_x_x_x___xxx___x_xx_(clipboardText);
                            break;
                        default:
                            throw new Exception(Unscramble("", "5Î\u000C¸q") + $"{mode}");
                    }
                    // The bitmap is disposed right after the hand-off, so whatever the view does
                    // with it has to be complete before the view call returns.
                    snapshotBitmap?.Dispose();
                }
                else
                {
                    if (isCellSelection)
                    {
                        // Cells separated by tabs become separate lines, for example "a\tb"
                        // becomes "a\nb".
                        clipboardText = clipboardText.Replace('\t', '\n');
                    }

                    // Cell selections and positions where rich content is not allowed skip the
                    // organizer transform and helper, and their text goes to the view unchanged
                    // apart from the tab replacement.
                    if (richContentAllowed && !isCellSelection)
                    {
                        clipboardText = Organizer._xx__xx_x__xxxxx___xx_xx(clipboardText);
                        if (!isCellSelection)
                        {
                            clipboardText = _xx__xxx___x__x______.__x___x_x_x__xxx_xx_x_x(clipboardText, cutUserInformation: true);
                        }
                        _wrapperView.__xx_x_x_x___xxx___x_xx_(clipboardText);
                    }
                    else
                    {
                        _wrapperView.__xx_x_x_x___xxx___x_xx_(clipboardText);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Paste uses this to skip the HTML source when the helper reports that the HTML and the
        /// plain text match, letting the image or plain-text fallback run instead.
        /// </summary>
        private bool HtmlMatchesPlainText()
        {
            string html = _wrapperView.___x__xxxxx_x_x____x_xx_();
            string text = _wrapperView._x_xx___x_xxx_x__xx_xxxx();
            return _xx__xxx___x__x______._xx___xxxxxx______x_x_x_(html, text);
        }

        /// <summary>
        /// Sources are tried in order and the first applicable one returns. The caret-state case,
        /// the text-item or cell case, blocks, the list of entries, HTML and then bitmap are tried
        /// only where the organizer check at the start position passes; otherwise plain text is
        /// inserted directly. keepSourceFormatting affects only the HTML case.
        /// </summary>
        public void Paste(bool pastePlainText, bool keepSourceFormatting)
        {
            if (Organizer._x_x__x_xxx___x____xxxx._x____x_xx__xx__xx__x__x(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx))
            {
                Organizer.__xxxx___x__xx_x____x__._xx_xxx_xx_xxx_x_xx_x(Organizer.__x__xxx__x_____x_xx_x, out Ixlerio.__xxxx__xx__x_xxxxxx___._x_x______xx_xx________x caretState, out Ixlerio.__xxxx__xx__x_xxxxxx___.__xx_xxxx_xxx__x_x___xx caretItem);
                bool isCellSelection = Organizer._x_x__x_xxx___x____xxxx._x_x__xxx__x___xx__xx_xx(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, Organizer.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out Ixlerio.__xxxx__xx__x_xxxxxx___._xx__xx__x__x______x___ _);
                // This case returns even when the view has no text, so no later source is tried.
                if (caretState.__xxxx_xxx__xx_xx__xx_)
                {
                    if (_wrapperView.____xxx___xx_x_xxxxxx___())
                    {
                        string text = _wrapperView._x_xx___x_xxx_x__xx_xxxx();
                        Organizer._x_xxxxxx_x__x__x_x__xxx(text, plainText: true);
                    }
                    return;
                }
                else if (caretItem._xx_x___xxx__xxx_x___xx || isCellSelection)
                {
                    // Pasting text
                    if (_wrapperView.____xxx___xx_x_xxxxxx___())
                    {
                        // Only the text before the first line break survives outside cell
                        // selections. For "ab\ncd", IndexOf gives 2 and Remove(2) keeps "ab". For
                        // cell selections, the line-break text is replaced with a shared static
                        // string instead.
                        string text = _wrapperView._x_xx___x_xxx_x__xx_xxxx().Replace(Unscramble("<2", "hLR*«ð'È±Ó"), Unscramble("O", "¤Ç½\u001BIj\u0093"));
                        int lineBreakIndex = text.IndexOf('\n');
                        if (lineBreakIndex != -1)
                        {
                            if (isCellSelection)
                            {
                                text = text.Replace(Unscramble("ö", ""), Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__.__x_x_xxx_____x__x__x___);
                            }
                            else
                            {
                                text = text.Remove(lineBreakIndex);
                            }
                        }
                        Organizer._x_xxxxxx_x__x__x_x__xxx(text, plainText: true);
                    }
                    return;
                }
                else if (_wrapperView._xx__x__xx______x_x___x() && !pastePlainText)
                {
                    // Pasting blocks
                    List<Ixlerio.__xxxx__xx__x_xxxxxx___._xxxx__x_xxxxxxxx_x_xxxx> pastedBlocks = _wrapperView.__x__xx_________xxx__x();

                    // Uses the same item filter as Copy, but targets a directory built from
                    // organizer values and stores a shorter, rebuilt path rather than the full
                    // copied path.
                    foreach (Ixlerio.__xxxx__xx__x_xxxxxx___._xxxx__x_xxxxxxxx_x_xxxx block in pastedBlocks)
                    {
                        foreach (Ixlerio.__xxxx__xx__x_xxxxxx___.__xx_xxxx_xxx__x_x___xx item in block.__x_xx__x__xxxxxxxxxx_xx)
                        {
                            if (item._x___x_xxx_x_x_x_xx_xx__ && !item._xxx_x___x__x________)
                            {
                                Ixlerio.__xxxx__xx__x_xxxxxx___._x_x_x__xx_x_x__x__x_x__ image = item.__xxxxx____x_x_xxxx___x_.Value;
                                if (!image.___x_x_x_xx_x_xxx__x__xx.Contains(Unscramble("0>7", "·\\\u0010åqEéz?´")) && System.IO.File.Exists(image.___x_x_x_xx_x_xxx__x__xx))
                                {
                                    string pathSuffix = "";
                                    string imagePath = image.___x_x_x_xx_x_xxx__x__xx;
                                    if (imagePath.Contains(Unscramble("÷", "")))
                                    {
                                        int suffixIndex = imagePath.IndexOf(Unscramble("\u0013", ""));
                                        pathSuffix = imagePath.Substring(suffixIndex);
                                        imagePath = imagePath.Substring(0, suffixIndex);
                                    }
                                    string extension = System.IO.Path.GetExtension(imagePath);
                                    string newFileName = System.Guid.NewGuid().ToString() + extension;
                                    string newLocation = System.IO.Path.Combine(Organizer._x_x__x_xxx___x____xxxx._xx_xxx_xx_____xx_xxx___(Organizer._x_x__x_xxx___x____xxxx._x_xx_xxx_x____xx___(Organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx)), Organizer.__xxx_xx__x___x_xxx__xx_);
                                    string newPath = System.IO.Path.Combine(newLocation, newFileName);
                                    System.IO.Directory.CreateDirectory(newLocation);
                                    // Overwrite is allowed here, unlike in Copy, so an existing
                                    // file at the GUID path would be replaced.
                                    System.IO.File.Copy(imagePath, newPath, true);
                                    // Registers the new file with the organizer before the block
                                    // paths are rewritten and the blocks are inserted.
                                    Organizer._xx__xx__x___x__x_x__x_(newPath);
                                    // The stored path keeps only the part of newLocation from the
                                    // marker on, followed by a separator, the GUID file name and
                                    // any suffix split off earlier.
                                    string relativePath = newLocation.Substring(newLocation.IndexOf(Unscramble("X\u0019åÿó", "\u0083j2Vfj!¤/«·"))) + Unscramble("þ", "Kà+z\u0005Ç\u0004ÚÒÊ]") + newFileName;
                                    image.___x_x_x_xx_x_xxx__x__xx = relativePath + pathSuffix;
                                    item.__xxxxx____x_x_xxxx___x_ = image;
                                }
                            }
                        }
                    }
                    Organizer.___xxx_xxx_xx__xx____x__(pastedBlocks);
                    return;
                }
                else if (_wrapperView.___xxxx___x_xxx_xx_x_x_())
                {
                    // Each entry is inserted as non-plain content followed by a fixed separator
                    // string, so the entries stay apart.
                    foreach (string entry in _wrapperView._xx__x__x__x_x__xxx_xx())
                    {
                        Organizer._x_xxxxxx_x__x__x_x__xxx(entry, plainText: false);
                        Organizer._x_xxxxxx_x__x__x_x__xxx(Unscramble("ß", "TòÉÄæû¿\u00059ô[\u008D"), plainText: false);
                    }
                    return;
                }
                else if (!pastePlainText)
                {
                    if (_wrapperView._xxx___xx_xxx__xx_xxx_x() && !HtmlMatchesPlainText())
                    {
                        string html = _wrapperView.___x__xxxxx_x_x____x_xx_();
                        // HTML is inserted unless the view's check passes and the static test
                        // accepts the HTML; in that case control moves on to the bitmap attempt.
                        if (!_wrapperView._x_xx_x_x_xx_x_x_xx_xxx_() || !Ixlerio._x_x__xx_xxxx___xxx_x_x._xxxx__x_____xxx___x__x._x____xxxxxx__x_xxx_x___(html))
                        {
                            Organizer.______x__x____x_xx_x____(html, keepSourceFormatting);
                            return;
                        }
                    }
                    // A bitmap is inserted only when both the view check and the organizer flag
                    // hold; if either fails, control drops to the plain-text fallback.
                    if (_wrapperView._x_xx_x_x_xx_x_x_xx_xxx_() && Organizer._____xx_x__x____xx__xx_x)
                    {
                        SkiaSharp.SKBitmap bitmap = _wrapperView._x_xx_x____x__x__x___xxx();
                        Organizer._x_xxxxxx_x__x__x_x__xxx(bitmap);
                        return;
                    }
                }
            }
            // Reached when no earlier source returned. If the view has no text, Paste ends without
            // inserting anything.
            if (_wrapperView.____xxx___xx_x_xxxxxx___())
            {
                string text = _wrapperView._x_xx___x_xxx_x__xx_xxxx();
                if (pastePlainText)
                {
                    text = _xx__xxx___x__x______.__x___x_x_x__xxx_xx_x_x(text, cutUserInformation: true);
                }
                Organizer.__xxx__xx_xx_x_xx_____xx(text, pastePlainText);
                return;
            }
        }
        /// <summary>
        /// XOR is its own inverse, so applying the same key twice restores the input. Only the
        /// first four key characters matter: their sum, cast to char, is the seed. Each character
        /// is XORed with (seed + 7 × index) mod 255; for seed 100, index 0 uses 100, index 1 uses
        /// 107 and index 23 uses 261 mod 255 = 6.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The four code units are added as ints and the cast to char keeps the result modulo
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
    /// <summary>
    /// TotalLength combines the measured Length with the extra lengths; Length, Additions and
    /// Position can change after construction, but IsLocked cannot.
    /// </summary>
    public class MeasuredLength
    {
        public float Length;
        public LengthList Additions;
        public readonly bool IsLocked;
        /// <summary>
        /// Not set by the constructor, so it starts at 0 until assigned.
        /// </summary>
        public float Position;
        /// <summary>
        /// A null Additions counts as 0, so a MeasuredLength built without additions reports just
        /// Length.
        /// </summary>
        public float AdditionalLength => Additions != null ? Additions.Total : 0.0f;
        /// <summary>
        /// For Length 10 with additions 2 and 3, this gives 10 + 5 = 15.
        /// </summary>
        public float TotalLength => Length + AdditionalLength;
        public MeasuredLength(float length, LengthList additions, bool isLocked)
        {
            Length = length;
            Additions = additions;
            IsLocked = isLocked;
        }
    }

    public class LengthList
    {
        private List<float> _lengths;
        public LengthList()
        {
            _lengths = new List<float>();
        }

        /// <summary>
        /// Re-summed on every read with no caching, so the cost grows with Count; an empty list
        /// gives 0.
        /// </summary>
        public float Total
        {
            get
            {
                float total = 0;
                foreach (float length in _lengths)
                {
                    total += length;
                }
                return total;
            }
        }
        public int Count => _lengths.Count;

        public void Add(float length)
        {
            _lengths.Add(length);
        }

        /// <summary>
        /// No bounds check of its own; an index outside 0..Count-1 throws the List indexer's
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal float GetAt(int index)
        {
            return _lengths[index];
        }
    }
}
