/*
 * Three members of a panel class: one opens an editor window for the current item and acts on what
 * it reports back, and two static helpers build dictionaries that map keys to relative file paths
 * for export. The editor method runs two guards that can end it early. It then picks a prefill (a
 * linked note's thought, else page content, else nothing), attaches handlers to two editor events,
 * and only then shows the window. The first helper copies or converts the attachments of each
 * listed item into a subfolder of targetFolder and maps reference keys to the new paths. The
 * second helper renders each distinct regex match in the media text to a file with a random Guid
 * name. Both helpers write into the subfolder named by __xx_____xx_xx_xx_xx_xx_ and create it only
 * when they are about to write.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio.__xxxxx__x______x____xx;
using Ixlerio._xxx_x__xxx___x___x_xxx;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x__xx_____x____xx_xx_x_;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class _xx_____x____x_xxx__x_x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Builds and shows an editor for the current item; the two early returns and the message
        /// branch at the bad-check path all leave without creating an editor, so no handlers are
        /// attached in those cases.
        /// </summary>
        internal void _xxxx___xx_xxx___x___x__()
        {
            #region Check

            // Nothing runs unless the lookup on the current item's property yields exactly the
            // value held in _x__x___xxx__xxxxxxxxxxx; any other result ends the method silently.
            if (__x_x_xxxx_xxx___xx__x__.___x_xxx_x___x_x__x_xxxx(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx) !=
                _x__x___xxx__xxxxxxxxxxx)
            {
                return;
            }

            #endregion


            // Of the out values, only blockingText decides what happens next: null lets the method
            // go on, anything else diverts it to the call below.
            _x_xxx_xxx_x__x_xx_x_x._xx__x__x___x_xx_____x_x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, out string detailText, out string blockingText, out var firstState, out var secondState, out bool stateFlag);

            #region Check

            if (blockingText is not null)
            {
                // The same property that was passed to the lookup is handed on here, and the
                // method stops before any prefill or editor work.
                __x_xxx_x_xx_x_x_x_xxx__(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_);

                return;
            }

            #endregion


            var linkedNote = (___xx___x__x_xxx_x_xxxx_)null;
            var noteOptionEnabled = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_x_xxx__x____xxxxx_;

            if (!_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx___xxx_x_xxxx_x__xx__ && noteOptionEnabled)
            {
                #region Implementation

                // Looked up only when the current item's flag is false and the option is enabled.
                linkedNote = _x_xxx_xxx_x__x_xx_x_x.__xxx_x_xxxxx_xx_x_xx_(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_);


                if (linkedNote is not null)
                {
                    #region Check

                    // A note whose id resolves to no Thought is dropped, so the prefill falls back
                    // to page content. The else belongs to this if even though it sits past the
                    // #endregion directive, so the call with the note's two values and false runs
                    // only for a note that resolved.
                    if (_xx___xx_x_x_x_xx_x_x.____x__xxxxxx___x_xxx(linkedNote.___x__xx__x_x__x_xx_xx).Thought is null)
                    {
                        linkedNote = null;
                    }
                    else
#endregion
                    _x_xxx_xxx_x__x_xx_x_x._xxx__xxxxxx________x_x_(
                        linkedNote._xx_x___x_xxxx_xx_x_x,
                        linkedNote._xx_x_x____x____xx__x,
                        false);
                }

                #endregion
            }

            var pageContent = "";
            var sourceText = "";

            var activeItem = _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__;
            bool itemFlag = _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx___xxx_x_xxxx_x__xx__;

            if (!itemFlag && noteOptionEnabled)
            {
                #region Implementation

                // Runs under the same condition as the linked-note lookup: the flag is false and
                // the option is on.
                _x_xxx_xxx_x__x_xx_x_x.__xx__xxxxxxx_xxxxxx_xx_(true, true);

                #endregion
            }


            // Comes before pageContent and sourceText are read, so those values reflect whatever
            // this call has done.
            _x_xxx_xxx_x__x_xx_x_x._xx__x_x_xxxxx_xxx__x_xx();

            pageContent = _x_xxx_xxx_x__x_xx_x_x._xxx_xx_x_x__x_xx_x_x___.____x_xx___x_xx__xx_(
                _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__,
                false);
            sourceText = __x_x_xxxx_xxx___xx__x__.__xx___x_xx____xxxxx___x(
                _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_,
                _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx,
                false);

            // When this check fails, the user sees a message instead of an editor. Title and
            // button text come from GetText with indices 0 and 1.
            if (!_x_xxx_xxx_x__x_xx_x_x._x___xx_xx_xxxxxxx_x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx))
            {
                var title = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    __xxx_x_x_x_x__x_x_xx_x(
                        "äÞÌÚµ\u0088°²\u0096\u0086\u0082Ù·h{uwKMcRR /'3\u000E\u0006)\u0019\u000FÈâüò",
                        @""),
                    0,
                    false);

                var buttonText = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    __xxx_x_x_x_x__x_x_xx_x(
                        "4îüêåØÀÂÆÖ²é\u0087»ª\u0082\u0086\u0098\u009CSbbp\u007FWC^Vy)?\u00182\u000C\u0002",
                        "\u00AD7\t\u008CÒ\u000C«´z\u0086\u0083ª\u00ADËÛ"),
                    1,
                    false);

                __x_xx___x__xxx____xx_._xx_xxx_______x____x__._xxxxxxxx__x_x_x_x___x_x(
                    title,
                    buttonText);

                return;
            }

            var editor = new _____xx_xxxx_x_x_xx(__xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_, true, true, true);

            #region Implementation

            // Gives the editor the result of __x____xxx___x__x for the current item's property,
            // computed with false.
            editor._x___xxx___xxxxx__x(
                __x____xxx___x__x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, false));

            // A static check on sourceText. When it is true, page content is not used as prefill,
            // and activateFlag in the handler becomes false.
            var sourceFlag = Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____.__xx_xx_x_xxx____xx_xxxx(
                sourceText);

            // Prefill priority: the linked note's thought value wins; page content is used only if
            // it is non-empty and sourceFlag is false; otherwise the editor starts as created.
            if (linkedNote is not null)
            {
                var thought = _xx___xx_x_x_x_xx_x_x.____x__xxxxxx___x_xxx(linkedNote.___x__xx__x_x__x_xx_xx).Thought;

                editor.___xx_______x____xx____._xx_x___x_____x__x__xx_x =
                    thought.__x_xx_x___xxxx_xx_x;

                editor.___xx_______x____xx____._xx_xx____xx____x__xxx();
            }
            else if (pageContent != "" && !sourceFlag)
            {
                editor.___xx_______x____xx____._xx_x___x_____x__x__xx_x = pageContent;

                if (itemFlag)
                {
                    editor.___xx_______x____xx____._xx_xx____xx____x__xxx();
                }
                else
                {
                    editor.___xx_______x____xx____._xxx__xx_xx___xx__x__._xxxx_x_xxxxxx__x___(
                        Ixlerio.__x___x_x_xx_xxx_x__x_x_._xx__x_xx_x__x__xx_xxx__x,
                        false,
                        true);
                }
            }

            // Handles one editor event in order: a single selected entry wins, else a non-null
            // first property triggers a search, else a non-null second property is inserted; if
            // all fail, nothing happens.
            editor.___x___xxxx_x_x___xx_xx_ += (sender, args) =>
            {
                var activateFlag = !itemFlag &&
                                   !sourceFlag;

                #region Implementation

                // Exactly one entry is required. Zero entries, or two or more, fall through to the
                // property checks below.
                if (editor._____xx_xxx___x____x_xx_.Count == 1)
                {
                    var selectedThought = _xx___xx_x_x_x_xx_x_x
                        .____x__xxxxxx___x_xxx(
                            editor._____xx_xxx___x____x_xx_[0]
                                ._x_x_x_____x________xxx)
                        .Thought;

                    _____x_x__xxx_x__xx___(selectedThought, activateFlag);

                    return;
                }

                #endregion

                if (editor._x_xx_xxxxxxxxxx_____x is not null)
                {
                    #region Implementation

                    // Searches by name for the editor's text in the brain whose Id comes from the
                    // cast object, with no Guid filter and with two option values and false as the
                    // remaining arguments.
                    var searchResult = _xx___xx_x_x_x_xx_x_x
                        .__xxx_x____x_xxxxx_(((_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)_xx___xx_x_x_x_xx_x_x._xx__xx_xxxxx__x_xxx__x).Id,
                        _xxxx__x__xxx_x_x__x_x_x._xxxxxxxx__x_xx___x_____._x_x__xx_xx__xxxx_xx_x__(),
                        editor._x_xx_xxxxxxxxxx_____x,
                        _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.ByName,
                        default(Guid?),
                        __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.___xxx____xxxx__xx___x_,
                        false,
                        __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx_xx_x__x__xxxxx__x___);

                    #region Check

                    // Only the first hit is used; an empty result leaves the handler without any
                    // effect.
                    if (searchResult.Thoughts.Count > 0)
                    {
                        _____x_x__xxx_x__xx___(searchResult.Thoughts[0], activateFlag);
                    }

                    #endregion

                    #endregion
                }
                else if (editor._xxxxxxx__xxxxx_xxxxx__ is not null)
                {
                    #region Implementation

                    // This reads the current item's flag live rather than using itemFlag. When it
                    // is true, a string is joined from decoded pieces around sourceText and the
                    // editor value, passed on, and the handler returns.
                    if (_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx___xxx_x_xxxx_x__xx__)
                    {
                        _x_xxx_xxx_x__x_xx_x_x._xxxxxxx_xx_x__x___x(__xxx_x_x_x_x__x_x_xx_x("¶", @"") + sourceText + __xxx_x_x_x_x__x_x_xx_x("\u009Cà", @"") + editor._xxxxxxx__xxxxx_xxxxx__ + __xxx_x_x_x_x__x_x_xx_x("\u0014", @""), out _, false);

                        return;
                    }

                    // Reached only when the live flag is false; the editor value is passed on
                    // directly with false.
                    _x_xxx_xxx_x__x_xx_x_x.__xx_x_xxxx_x____xxx_(editor._xxxxxxx__xxxxx_xxxxx__, false);

                    #endregion
                }
            };

            editor.___xx_____x_xxxxx_x_xx__ += (sender, args) =>
            {
                _x_xxx_xxx_x__x_xx_x_x._x__xxxxxx_x__x_x_____x(activeItem, true);
            };


            // Shown last so that the prefill and both handlers are in place before the window
            // appears.
            editor.Show();

            #endregion
        }

        /// <summary>
        /// Returns a map from reference keys to relative paths under the __xx_____xx_xx_xx_xx_xx_
        /// subfolder, copying or converting each attachment it maps. Items whose lookup fails
        /// contribute nothing, so an empty list or no successful lookup gives an empty dictionary.
        /// </summary>
        internal static Dictionary<string, string> _x_x_x__xxx_xxxx_xxxxxxx(
            __xx_x_xxx___x_xxxxxxx_x brain,
            bool useIndexKeys,
            _xx_____xxxxxxx__x_xxx mediaAccessor,
            List<_x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx.__x_xxxx_xxxxx_xx_x_xxx_> items,
            string targetFolder)
        {
            var replacements = new Dictionary<string, string>();

            #region Check

            // Reads the text for the whole index range 0 through count − 1 once, so every
            // attachment below is matched against the same snapshot.
            var allText = mediaAccessor.__xx_xxxxx___xxxxx_x__(0,
                mediaAccessor.____x_x_x_x_xx_x_xx_x__ - 1,
                default(Dictionary<string, string>));

            #endregion

            foreach (var item in items)
            {
                // Lookup per item with true; only a lookup whose check method returns true leads
                // to any copying.
                var lookup = brain._x_xxx__x__xxx___x__x_x(item._x_x_x_____x________xxx, item._xx_xxx_xx__x__xxx___x, true);

                if (lookup._x___xxx_x_x__x_x_x__x_())
                {
                    var attachments = brain._xxxx_x___xxxx_____xx___(lookup.Item);

                    // The same subfolder path for every item; the directory is created only just
                    // before a file is written.
                    var outputFolder = System.IO.Path.Combine(targetFolder, __xx_____xx_xx_xx_xx_xx_);

                    // The filtered attachments are materialized into a list before the loop runs.
                    foreach (var attachment in attachments.Where(x => x.__x___x___x_xxxx_xxx_xx_ == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.____xx_x__xxxx__x__xxxx_).ToList())
                    {
                        // The attachment index serves both as the reference searched for in
                        // allText and as the base name of the output file; index 7 gives files
                        // named 7 plus a suffix.
                        var indexText = attachment._xxx_x_x_x___x__xx_xxx_x.ToString();

                        // An attachment whose built reference string does not occur in allText
                        // (IndexOf returns −1) is skipped entirely: no file and no dictionary
                        // entry.
                        if (allText.IndexOf(__xxx_x_x_x_x__x_x_xx_x("È", "Ñþ\u00A0v") + _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._xxx___xxx____x_x___x + __xxx_x_x_x_x__x_x_xx_x("T", "#\u0008ô[") + indexText) != -1)
                        {
                            #region Implementation

                            var sourcePath = attachment._x_xx___x__xxxx__x___x;
                            var extension = System.IO.Path.GetExtension(sourcePath);

                            // Cleared only after a successful conversion; if conversion throws, it
                            // stays true, so the original file is copied instead.
                            var copyOriginal = true;

                            // The extension is lowercased first, so the comparison ignores case.
                            if (extension.ToLowerInvariant() == __xxx_x_x_x_x__x_x_xx_x("Òsnpi", ",Tó\u0088\u008Dc±"))
                            {
                                #region Implementation

                                // The converted file is named from the index plus a fixed decoded
                                // suffix, whatever the source name was.
                                var pngName = indexText + __xxx_x_x_x_x__x_x_xx_x("ß\u0088n`", "");
                                System.IO.Directory.CreateDirectory(outputFolder);

                                var pngPath = System.IO.Path.Combine(outputFolder, pngName);

                                try
                                {
                                    // A failure in this call skips the dictionary entry and the
                                    // clearing of copyOriginal and goes to the catch.
                                    Ixlerio.___x_xxx____xx______xx__._xxxx__xxxx_x___x___x_(sourcePath, pngPath);

                                    // useIndexKeys chooses the key form: built from two constants
                                    // and the attachment property, or from the brain's path to the
                                    // attachment. In both cases the value is the subfolder name, a
                                    // separator and the new file name.
                                    if (useIndexKeys)
                                    {
                                        replacements[_xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x +
                                          __xxx_x_x_x_x__x_x_xx_x("\u0004", "ëë\u0089É±6u_ñ¸\n|") +
                                          _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._xxx___xxx____x_x___x +
                                          __xxx_x_x_x_x__x_x_xx_x("Ó", "u»G\u0084í\u0087") +
                                          attachment.__x_xx_____xxx___x_x___] = __xx_____xx_xx_xx_xx_xx_ +
                                                                __xxx_x_x_x_x__x_x_xx_x("\u0085", "w\u0006?íS%ÄEÒ¶6\u0004|\u000CØ") +
                                                                pngName;
                                    }
                                    else
                                    {
                                        // The path from the brain has backslashes turned into
                                        // forward slashes before it becomes part of the key.
                                        var imageKey = __xxx_x_x_x_x__x_x_xx_x(
                                                "\u0098oaq!\r\u0006",
                                                "ÎVØ\u0001ûÀ")
                                            +
                                            brain.__x__x___xx______x__(attachment._xx_xx__x_xx_x__x___xx_)
                                                .Replace(
                                                    '\\',
                                                    '/') +
                                            __xxx_x_x_x_x__x_x_xx_x("y", "¯Ú\u0014·D¥2ª~Ê\u001Fªs") +
                                            _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x +
                                            __xxx_x_x_x_x__x_x_xx_x("k", ":KpN") +
                                            _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._xxx___xxx____x_x___x +
                                            __xxx_x_x_x_x__x_x_xx_x("ã", "{c¤IOI\u0015") +
                                            attachment.__x_xx_____xxx___x_x___;

                                        // Assigned through the indexer, so an equal key from an
                                        // earlier attachment is overwritten rather than raising an
                                        // error.
                                        replacements[imageKey] =
                                            __xx_____xx_xx_xx_xx_xx_ +
                                            __xxx_x_x_x_x__x_x_xx_x("0", "-ô\u0081{\u001B|ÔmÊb!°ò") +
                                            pngName;
                                    }

                                    copyOriginal = false;
                                }
                                catch (Exception ex)
                                {
                                    // Logs the source path, target path and exception with code
                                    // 2544, then lets the copy branch below run as a fallback.
                                    _____x_xx_______x__x__._xx___x__x_x__x___x_x__(
                                        _x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.
                                        ____x_______xx____xxxx_x(
                                            __xxx_x_x_x_x__x_x_xx_x(@"Error in converting SVG image from '", "pÑÌXí\u009AýS8") + sourcePath +
                                            __xxx_x_x_x_x__x_x_xx_x("K\u0013\n\u00A0×ÀÒ¼ÊÇÐßÚæ¹»û", "//:ÒÔ4Ó") + pngPath + __xxx_x_x_x_x__x_x_xx_x(@"'", "-#5Ω᠊ⲁړ୬ಿᦺⶫᦿఱొ᐀ᥑѤỽᕺ⹥쁣꿅\uDF54潝⣡\uEB00쭱ဥ㉻⾽좹ኣ\uADDC떙䡼㉛鹏సྫྷ춱䑐웦ꄦ\uA88B⻴䥘࣬䅺⢭켲ኬ魡\u2AAF\uD936琜㑺痉዗뛻䁼쌑﮹鸴歁೬㫡粁酅") + ex),
                                        2544);
                                }

                                #endregion
                            }

                            if (copyOriginal)
                            {
                                // Keeps the original extension: index 3 with extension ".jpg"
                                // becomes "3.jpg".
                                var fileName = indexText + extension;

                                System.IO.Directory.CreateDirectory(outputFolder);

                                var targetPath = System.IO.Path.Combine(outputFolder, fileName);

                                // Overwrite is true, so a file already at the target path is
                                // replaced.
                                System.IO.File.Copy(
                                    sourcePath,
                                    targetPath,
                                    true);

                                // Same two key forms as the conversion branch, with the plain
                                // copied file name as the target.
                                if (useIndexKeys)
                                {
                                    replacements[_xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x +
                                      __xxx_x_x_x_x__x_x_xx_x("o", "\u0096î\u000F«¶5ßý") +
                                      _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._xxx___xxx____x_x___x +
                                      __xxx_x_x_x_x__x_x_xx_x("¼", "t\u0091r\u001B:\u0090\r3²Ê3H") + attachment.__x_xx_____xxx___x_x___] =
                                        __xx_____xx_xx_xx_xx_xx_ +
                                        __xxx_x_x_x_x__x_x_xx_x("U", "ƝʥR\u0004̦\u0003C|") +
                                        fileName;
                                }
                                else
                                {
                                    var imageKey = __xxx_x_x_x_x__x_x_xx_x(
                                            @"img src='",
                                            "XuT\\¸Ô:") +
                                        brain.__x__x___xx______x__(attachment._xx_xx__x_xx_x__x___xx_)
                                            .Replace(
                                                '\\',
                                                '/') +
                                        __xxx_x_x_x_x__x_x_xx_x(
                                            "\u008D",
                                            "\u0085L") +
                                        _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x +
                                        __xxx_x_x_x_x__x_x_xx_x("â", "\"º\u0001ï5,|6ºèT£3") +
                                        _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._xxx___xxx____x_x___x +
                                        __xxx_x_x_x_x__x_x_xx_x("¶", "÷ãþ¾kDò") +
                                        attachment.__x_xx_____xxx___x_x___;

                                    replacements[imageKey] =
                                        __xx_____xx_xx_xx_xx_xx_ +
                                        __xxx_x_x_x_x__x_x_xx_x(@"2", "᪡") +
                                        fileName;
                                }
                            }

                            #endregion
                        }
                    }


                    // Attachments of this second type are not checked against allText; each one is
                    // copied and mapped as long as its item's lookup succeeded.
                    foreach (var textAttachment in attachments.Where(x => x.__x___x___x_xxxx_xxx_xx_ == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x._xx__xxxx__x_xxxx_x_xx_x_xxxx_))
                    {
                        #region Implementation

                        // The output name is the index plus a fixed decoded suffix and ignores the
                        // source file's extension.
                        var textFileName = textAttachment._xxx_x_x_x___x__xx_xxx_x.ToString() + __xxx_x_x_x_x__x_x_xx_x(
                                "\u0090µ¢´",
                                "÷,}\u001Dè\u0085qÀÌ¯\\å");

                        var textSourcePath = textAttachment._x_xx___x__xxxx__x___x;

                        System.IO.Directory.CreateDirectory(outputFolder);

                        var textTargetPath = System.IO.Path.Combine(outputFolder, textFileName);

                        // Overwrite is true here as well, so repeated runs into the same folder
                        // replace earlier copies.
                        System.IO.File.Copy(
                            textSourcePath,
                            textTargetPath,
                            true);

                        // Keyed by a decoded prefix plus the attachment property, and valued with
                        // two constants, a separator and the file name.
                        replacements[
                                __xxx_x_x_x_x__x_x_xx_x(
                                    "²k\u007Fwj\u000F",
                                    "R8\u0082ï$hRzª³¯0¦") +
                                textAttachment.__x_xx_____xxx___x_x___] =
                            _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x +
                            __xxx_x_x_x_x__x_x_xx_x("1", @"") +
                            _xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._xxx___xxx____x_x___x +
                            __xxx_x_x_x_x__x_x_xx_x("æ", "m½ÁÜ\u008EmÓDá)Ð") +
                            textFileName;

                        #endregion
                    }
                }
            }

            return replacements;
        }
        /// <summary>
        /// Scans every media text entry with a regex, renders each distinct match key once into a
        /// new file, and returns key-to-relative-path pairs. With no entries or no matches, no file
        /// is written and the dictionary is empty.
        /// </summary>
        internal static Dictionary<string, string> _x_______xx___xx_xxx_x_x(
            SKColor color,
            ____x_____xx_x_x_xx___xx brain,
            _xx_____xxxxxxx__x_xxx mediaAccessor,
            string targetFolder)
        {


            var replacements = new Dictionary<string, string>();


            // Visits each index from 0 up to but not including the count; a count of 0 skips the
            // loop.
            for (var index = 0; index < mediaAccessor.____x_x_x_x_xx_x_xx_x__; index++)
            {
                var text = mediaAccessor.__x_xxxx_xx_xxx__x_x___(index);

                // Group 1 of each match becomes the dictionary key, and group 2 is the input for
                // rendering.
                foreach (System.Text.RegularExpressions.Match match in Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____._x_x__x_xxx_____x__xx__x.Matches(text))
                {
                    var key = match.Groups[1].Value;

                    if (!replacements.ContainsKey(key))
                    {
                        // A fresh Guid per key gives every render its own file name, so runs never
                        // collide with earlier files.
                        var imageId = System.Guid.NewGuid();

                        string imagePath;

                        // Renders group 2 with the given color passed for both color arguments and
                        // 1 as the last argument; the stream is disposed when the block ends.
                        using (var imageStream = Ixlerio._xxx_x__xxx___x___x_xxx._x_x__x____x_xx__x___xxx._xx______xx__xx_x_xx__xx(match.Groups[2].Value, color, color, 1))
                        {
                            #region Check

                            // The directory is recreated for each new key; CreateDirectory does
                            // nothing when the folder already exists.
                            System.IO.Directory.CreateDirectory(
                                targetFolder +
                                __xxx_x_x_x_x__x_x_xx_x("Æ", "£;HÂ!") +
                                __xx_____xx_xx_xx_xx_xx_);

                            #endregion

                            // The path is joined by string concatenation, not Path.Combine, so the
                            // separator comes from the decoded piece between targetFolder and the
                            // folder name.
                            using (var fileStream = System.IO.File.Create(targetFolder + __xxx_x_x_x_x__x_x_xx_x("ª", @"")
                                                                  + __xx_____xx_xx_xx_xx_xx_ +
                                                                  __xxx_x_x_x_x__x_x_xx_x("#~{U@\u0002", "R)r\u001E\u0096") +
                                                                  imageId +
                                                                  __xxx_x_x_x_x__x_x_xx_x("|)\u000E\0", "¯©É/\u0084Ï ±")))
                            {
                                #region Implementation

                                // Rewinds the rendered stream before copying, so CopyTo starts
                                // from the beginning even if rendering left the position at the
                                // end.
                                imageStream.Seek(0L, System.IO.SeekOrigin.Begin);

                                imageStream.CopyTo(fileStream);

                                #endregion
                            }
                        }


                        // The relative path stored in the map uses the same folder name and Guid
                        // as the file just written, so each key points to its own render.
                        imagePath = __xxx_x_x_x_x__x_x_xx_x("r\u0001<@", "\u001B!2ä2m\u0006\u001Eç") +
                              __xx_____xx_xx_xx_xx_xx_ +
                              __xxx_x_x_x_x__x_x_xx_x("Òhmgr\u000C", "W^hßý\u000E<\u0090ÊÃ") +
                              imageId +
                              __xxx_x_x_x_x__x_x_xx_x("o8!1t", "þ\u0088jOCæð\u0095<\r,ª@\u00A0×ð");

                        replacements.Add(key, imagePath);
                    }
                }
            }


            return replacements;
        }
    }
}
