/*
 * Imports file paths as attachments, opens and closes items by name or id, creates linked thoughts
 * from text, deletes ids, and classifies a path on disk. Both import entry points build a request
 * from paths, attachments, a kind and a parent-id factory, and hand it to one shared import call.
 * Without an explicit parent they fall back to the current item's Id, or to a default id from the
 * same holder when there is no current item. Thought creation either sends text that passes a
 * check through that import path and then moves and links each result, or passes the raw text to a
 * separate creation call. Afterwards it either activates the first thought or refreshes each one
 * and finally re-applies the id held before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.____xxxxx_x_x__x_x___._xxxx_xx_xxx__xxx_______;
using ___x__x__xx__xxxx_x__x = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;

namespace WelreLio.____xxxxx_x_x__x_x___
{
    public abstract partial class _x_x_x__xx_xxxx_xx__x_xx
    {
        /// <summary>
        /// withoutParent forces Guid.Empty as the parent. The parent id is worked out once before
        /// the request exists, so the factory lambda captures that one value on every call. Unlike
        /// the single-path variant, it passes the Standard mode and a null display name.
        /// </summary>
        public ___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx _x____xxxxxx_x_x_xxxxxx(Dictionary<string, _x___x_xx_x___xxxx__x__x> attachments, 
            __xxx__x__xx_xxxx___xx_ kind, 
            bool withoutParent, 
            bool option, 
            params string[] sourcePaths)
        {
            // If the current item is null, ?. yields null and ?? picks the holder's fallback id
            // instead.
            var parentId = withoutParent
                ? Guid.Empty
                : ___xx_x_xx____xxxx__x__x.____x____x____xx_____?.Id ?? ___xx_x_xx____xxxx__x__x.__x______xx_xx__xxx_x_;

            return ___x_x__x___xxxx_xx__(new _x_x_xx__________x_xx_(
                sourcePaths,
                attachments,
                kind,
                ___xx_____x_xx_x_x___,
                _x_xxx_x_xx___x_x__xxxx,
                () => new _xxxx_x__x__x___xxx__x(parentId),
                _x_xx_x_xx___x_xx_x__x_.___x__xx____xx_xxxxxx__.Standard,
                null,
                option));
        }

        /// <summary>
        /// Single-path variant: the attachments dictionary is built from attachmentKind and the one
        /// path. The Default mode and displayName are passed where the multi-path method uses
        /// Standard and null.
        /// </summary>
        public ___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx ___x_xx_x_x_xx__x__x__(
            _x___x_xx_x___xxxx__x__x attachmentKind,
            __xxx__x__xx_xxxx___xx_ kind,
            string displayName, 
            string path,
            bool option, 
            Guid? parentId = null)
        {
            // The parentheses make the current-item fallback apply only when parentId is null. An
            // explicit Guid.Empty has a value, so it is kept as given.
            var resolvedParentId = parentId ??
                                   (___xx_x_xx____xxxx__x__x.____x____x____xx_____?.Id ??
                                    ___xx_x_xx____xxxx__x__x.__x______xx_xx__xxx_x_);

            return ___x_x__x___xxxx_xx__(new _x_x_xx__________x_xx_(
                new[] { path },
                _x____x_xxx_x_x___xx__x(attachmentKind, new[] { path }),
                kind,
                ___xx_____x_xx_x_x___,
                _x_xxx_x_xx___x_x__xxxx,
                () => new _xxxx_x__x__x___xxx__x(resolvedParentId),
                _x_xx_x_xx___x_xx_x__x_.___x__xx____xx_xxxxxx__.Default, 
                displayName,
                option));
        }

        public ___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ __x_x____x__xxxx____(string name)
        {
            // A null or empty name never reaches the lookup. The result is instead built from a
            // one-element array holding a value from the string helper.
            return !string.IsNullOrEmpty(name)
                ? __x____x__xx_xxx__xxxx__._x_xxxx_xx_x__xx_x__(_xxxx____x__xx____x_x_x, name)
                : ___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x(new[] { _x_x_xxxxxx_xxxxxx__xxx_("", "") });
        }

        public ___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ _x___x__xxxx__x__xx_x(Guid id)
        {
            var result = __x____x__xx_xxx__xxxx__._xx__x_xxx_xx__x_x_x___x(_xxxx____x__xx____x_x_x, id);

            // Both fields receive the requested id after the lookup, whatever the lookup's result
            // holds.
            _x_x_xx_xx_x__x_____x_x_.____x__xx___x_xxxxx_xx_x._x__x_xxx____x_xx_x_xx_ = id;
            _x_x_xx_xx_x__x_____x_x_.___xxxxxx_______xxx_x.__xx____xx_x_x___x__xxx    = id;                     

            return result;
        }

        public void ___xxx____x__x__xxx___(Guid id)
        {
            ___xx_x_xx____xxxx__x__x._x__x__xx_xx_x___x(id);
        }

        public void _x_xxx__xxx_x__xx___x_x(bool closing)
        {
            // The message passed on is three helper strings joined with two of this instance's
            // values, together with a fixed numeric argument. The close steps after it run in this
            // order: a refresh, a static call given this instance and the closing flag, a call on
            // the current-item holder only when it is not null, and last an event raised with
            // EventArgs.Empty.
            _xxx___x_xxx_x__x_x_x_._x__x_xx_x_xxx__x_xx_xxx(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                _x_x_xxxxxx_xxxxxx__xxx_("", "V|ú\u0013<#\u001B!²«Á\u000C") + $"{___xxxx___xxxxxx____x_xx}" + _x_x_xxxxxx_xxxxxx__xxx_("", "") + $"{_xxxx____x__xx____x_x_x}" +  _x_x_xxxxxx_xxxxxx__xxx_("R", "_\u000Cr\u009D^a-\r½ÌÇ\u0089¦")), 2286);

            _x_x_xx_xx_x__x_____x_x_.__x___xx__x_xxxx_x__xx();
            __xxxx______xx_x_x___x._xxx_xxxx___x____xxxx_x(this, closing);
            ___xx_x_xx____xxxx__x__x?._xx__x_xx_x_x___xxxx___();
            __x__xxx__xxx__x_x____x_(EventArgs.Empty);
        }

        /// <summary>
        /// Returns one result carrying either errors or the thoughts that were made. The check at
        /// the start decides whether the text is imported as a source path or created as plain
        /// text.
        /// </summary>
        public ___x__x__xx__xxxx_x__x.____xx_xx_xx_x_xxxxx_x__ __x__xx___xxx_x_xxx_x___(Guid targetId, 
            _xx___x_xxx_xxxx_x__xx linkKind,
            string text,
            ___x_xxxx_x_xx_xx__x____ thoughtKind, 
            Guid? typeId,
            bool firstOption, 
            bool secondOption,
            bool activate)
        {
            var result = new ___x__x__xx__xxxx_x__x.____xx_xx_xx_x_xxxxx_x__();
            // Every occurrence of the helper string is removed for the import check only. The
            // plain-creation branch still gets the original text.
            var cleanedText = text.Replace(_x_x_xxxxxx_xxxxxx__xxx_("C",
                ""), "");

            if (!string.IsNullOrEmpty(cleanedText) && ____xxxxxx_x__xx________._xx__xx__x___x__x___xx(cleanedText, false))
            {
                // withoutParent is true only when linkKind is None, so the import is placed under
                // Guid.Empty then and under the current item otherwise. The cleaned text serves as
                // both the attachment source and the single source path.
                var importResult = _x____xxxxxx_x_x_xxxxxx(
                    _x____x_xxx_x_x___xx__x(_x___x_xx_x___xxxx__x__x.Created, new[] { cleanedText }),
                    __xxx__x__xx_xxxx___xx_.__x____xxxxx___x__x_____,
                    linkKind == _xx___x_xxx_xxxx_x__xx.None,
                    false,
                    new[] { cleanedText });

                // On failure only the errors are copied, and result.Thoughts stays as the new
                // result object left it.
                if (importResult.___xxx_x____xxx_xxx__xx_())
                {
                    result.Errors.AddRange(importResult.Errors);
                }
                else
                {
                    var created = new List<_xx_xxx_x_xxxxxxx__x_x_>();

                    foreach (var attachment in importResult.Data.Attachments)
                    {
                        // Attachments whose looked-up Thought is null are skipped, so created can
                        // end up shorter than the attachment list, or empty.
                        var thought = __x_x____xxx___xxx_x_xxx(attachment.SourceId).Thought;

                        if (thought is not null)
                        {
                            // A given type id is stored on the thought and also linked to it as
                            // Child, with the type as the source.
                            if (typeId.HasValue)
                            {
                                thought.TypeId = typeId;
                                _xx__x__x__x___xx_xxx___(typeId.Value, thought.Id, _xx___x_xxx_xxxx_x__xx.Child);
                            }

                            // currentId is re-read for each attachment, after any type link has
                            // been made.
                            var currentId = ___xx_x_xx____xxxx__x__x.____x____x____xx_____?.Id ?? ___xx_x_xx____xxxx__x__x.__x______xx_xx__xxx_x_;

                            if (currentId != targetId)
                            {
                                _xxxx_xx_xx_x__xx_xxxx_x(thought.Id,
                                    targetId);
                            }

                            if (linkKind != _xx___x_xxx_xxxx_x__xx.None)
                            {
                                // Example: Child with targetId equal to currentId makes no link,
                                // while Child with a different target does. Any other kind except
                                // None always links.
                                if (linkKind != _xx___x_xxx_xxxx_x__xx.Child ||
                                    currentId != targetId)
                                {
                                    _xx__x__x__x___xx_xxx___(targetId,
                                        thought.Id, linkKind);
                                }
                            }

                            created.Add(thought);
                        }
                    }

                    // A fresh list replaces whatever Thoughts held, so only this call's thoughts
                    // are returned.
                    result.Thoughts = new List<_xx_xxx_x_xxxxxxx__x_x_>();
                    result.Thoughts.AddRange(created);
                }
            }
            else
            {
                result = __x____x__xx_xxx__xxxx__.__xx_x_xxxx____x_xxxxx(
                    __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___,
                    text,
                    linkKind,
                    thoughtKind,
                    targetId,
                    typeId,
                    firstOption,
                    secondOption);
            }

            // Covers both branches: when errors are present, nothing is activated or refreshed.
            if (!result.___xxx_x____xxx_xxx__xx_())
            {
                if (activate)
                {
                    // First needs at least one thought and throws InvalidOperationException on an
                    // empty list.
                    _x___xxx____x_x_xxxxxx(System.Linq.Enumerable.First(result.Thoughts).Id, true, null);
                }
                else
                {
                    // The id is read before the loop so it can be given to the same two calls
                    // after the loop, making it the last id they receive.
                    var previousId = _xx_x_____xxx_xx_x_xx.__x_x___xxx___xx_xx_xx_();
                    foreach (var thought in result.Thoughts)
                    {
                        _x_x_xx_xx_x__x_____x_x_._x_x__x__xxx__xx__x__xx._xx___x___x_xx_x__xx_x_x(thought.Id);
                        _xx_x_____xxx_xx_x_xx._xx___x___x_xx_x__xx_x_x(thought.Id);
                        _xx__x___x_xxxx__xx_x._xx_xx_xxxx___xx_____xx(thought.Id);
                    }

                    if (previousId.HasValue)
                    {
                        _xx_x_____xxx_xx_x_xx._xx___x___x_xx_x__xx_x_x(previousId.Value);
                        _xx__x___x_xxxx__xx_x._xx_xx_xxxx___xx_____xx(previousId.Value);
                    }

                    // A single refresh after all thoughts, the same call the close sequence starts
                    // with.
                    _x_x_xx_xx_x__x_____x_x_.__x___xx__x_xxxx_x__xx();
                }
            }

            return result;
        }

        public ___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ ___xx_xxxxxx_x___xx_x_x(List<Guid> ids)
        {
            //don't run on another thread, *too* many issues come with it
            __x____x__xx_xxx__xxxx__._____xxxx___x_x__x_x_x__(__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, ids);
            // The returned result is built from a null Hashtable cast and does not depend on the
            // deletion call.
            __xx_x_xx_x__x_x_xxx();

            return ___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x((System.Collections.Hashtable)null);
        }

        /// <summary>
        /// Returns the detected kind whether or not notify is set. notify only controls whether a
        /// message is shown for a recognised kind.
        /// </summary>
        protected _xx_____x_xxx___xx _xx______xxx_x__x__x____(
            string path, 
            bool asLink, 
            bool notify = true)
        {
            // A path that is neither an existing file nor an existing directory stays Unknown and
            // shows no message.
            _xx_____x_xxx___xx kind = _xx_____x_xxx___xx.Unknown;
            var redirectPath = "";

            if (File.Exists(path))
            {
                kind = ____x___x_x_xxxxxx_x.__x___x__x_x___xx_x_xxx(path);
            }
            else if (Directory.Exists(path))
            {
                // redirectPath starts empty and is passed by ref. Only the directory check can
                // fill it.
                kind = ____x___x_x_xxxxxx_x.__xx_xxxxxx__x_x___x_x_x(path,
                    ref redirectPath);
            }

            if (kind != _xx_____x_xxx___xx.Unknown && notify)
            {
                // When a redirect was set, the shown file name comes from the redirect target, not
                // from the path given.
                path = string.IsNullOrEmpty(redirectPath) ? path : redirectPath;
                var fileName = Path.GetFileName(path);

                // asLink and kind (Voice, Video or anything else) pick one of six title and body
                // pairs. Each body is a format string with fileName as its {0} argument.
                if (asLink)
                {
                    if (kind == _xx_____x_xxx___xx.Voice)
                    {
                        _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                            _xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("'\u0014\u000B\u000CçêñµãÝÄÖÝ\u00AD¡¶´\u0095Æ¢\u0099\u008B`JzvDaAyH0\t 8\t\t",
                                "¦EÔ©,\tî\u0005\u0086Ð"), 1, false),
                            string.Format(_xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("öÓ\u00AD¾´¶«°\u0084\u0091\u008C-LxtzjBWP'-",
                                "µ¤\u0093Ç%"), 0, false),
                                fileName));
                    }
                    else if (kind == _xx_____x_xxx___xx.Video)
                    {
                        _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                            _xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("®\u008F\u0082\u008Ba`k;]W^P[W+(:/L$\u001F\u0001\u001BÃåÿÿèÆàÃÉ\u0086¹³°\u008E",
                                "\u00A0ì¹\u009C¿\u008Bª,"), 1, false),
                            string.Format(_xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("", ""), 0, false),
                                fileName));
                    }
                    else
                    {
                        _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                            _xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("=\u0012\röíôÿ\u008FéÛÂÜ§£¿¼\u008E\u0093À¸\u0093rnTpLBg[s6>\u0013*>\u000F\u0003",
                                ""), 1, false),
                            string.Format(_xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("ÎûõÖÌÞÃè¬©¤ô´\u0086\u0084\u0098\u0092rbUsMM|B\\0.",
                                ""), 0, false),
                                fileName));
                    }
                }
                else
                {
                    if (kind == _xx_____x_xxx___xx.Voice)
                    {
                        _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                            _xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("lYS0.<-6\u000E\u000B\u0002RÇïýýëÃ",
                                ""), 1, false), 
                            string.Format(_xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("ìÙÓ°®¼\u00AD¶\u008E\u008B\u0082ÒBb~|lHM^Y'",
                                "\u009EÓ\t4¾"), 0, false),
                                fileName));
                    }
                    else if (kind == _xx_____x_xxx___xx.Video)
                    {
                        _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                            _xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("§\u0084\u009C\u008Ddf{@tA\\\u001C}%++!9", 
                                ""), 1, false), 
                            string.Format(_xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("ù®¦»³³\u0090½\u009B\u009Cv&]s|@d\\U9\u0001'99",
                                "$ê@kV_\u0014>t\u001DO"), 0, false),
                                fileName));
                    }
                    else
                    {
                        _x_xxx_x_xx___x_x__xxxx._xxx__xxxxxx_x___xxxx_(
                            _xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("sXP1)=.7\u0001\n\u0001SÀîþüÔÂ",
                                "Ç©æ×^TrFÕ1"), 1, false),
                            string.Format(
                                _xxxx_x_x__xx_x___x____.GetText(_x_x_xxxxxx_xxxxxx__xxx_("ZOIZPR7\u001C8=(H8\u001A\u0010ìæçùØÌÀÖéµ©»³",
                                    "Tª\u0010\n±^@N\u0096"), 0, false),
                                fileName));
                    }
                }
            }

            return kind;
        }

        public ___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ _xxx____xxxxx_xx__x__xxx(
            Guid id)
        {
            // The lookup runs inside a using scope opened with a null argument, so the scope is
            // disposed even if the lookup throws. The id is wrapped in a one-element list.
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                return __x____x__xx_xxx__xxxx__.__x_x_xx_x__x__x_x_x___(_xxxx____x__xx____x_x_x,
                    new List<Guid> { id });
            }
        }
    }
}
