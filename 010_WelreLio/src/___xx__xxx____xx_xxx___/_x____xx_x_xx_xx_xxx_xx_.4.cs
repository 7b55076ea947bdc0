/*
 * Creates thoughts from sources, attaches files, selects or reloads thoughts, links new thoughts
 * to a target and checks paths before use, all in one abstract partial class. Creating and
 * attaching both wrap their inputs in one request object. Its parent id comes from an explicit id,
 * the Id of the current member of _xxxx_xxx_xxx_xxxxx, or that object's fallback id, and the
 * request is handed to _x__xxxxx___x_x___xxx_x_. The linking method reuses the creation path for
 * text that passes a check, and otherwise delegates to __x__xxxxx__x___x_xx_x_x. It then either
 * activates the first result or feeds every result id to three collections, restoring an id held
 * beforehand. Shared state lives in _xxxx_xxx_xxx_xxxxx and ____x_xxx__x___xx_xx____, which
 * several methods read or write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Guid = System.Guid;

namespace WelreLio.___xx__xxx____xx_xxx___;

public abstract partial class _x____xx_x_xx_xx_xxx_xx_
{
        /// <summary>
        /// Builds thoughts from every given source in one request tagged CreateThoughts, with no
        /// label. When withoutParent is true the parent is Guid.Empty. Otherwise it is the current
        /// member's Id, or the fallback id when that member is null. The result is returned exactly
        /// as _x__xxxxx___x_x___xxx_x_ gives it.
        /// </summary>
        public WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x __xxx_x___xxxx____x_x__x(
            Dictionary<string, WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x_xx_x_x_x_xxx_> attachments,
            _xxxxx_x_x__xx_x_xxxxx origin, bool withoutParent, bool silent,
            params string[] sources)
        {
            Guid parentId;
            if (withoutParent)
            {
                parentId = System.Guid.Empty;
            }
            else
            {
                // This is a direct cast, so a non-null member of another type throws
                // InvalidCastException. Only a null member reaches the fallback through ?. and ??.
                parentId = ((WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)_xxxx_xxx_xxx_xxxxx._x_x__xx__x_x__xx_x__xxx)?.Id ?? _xxxx_xxx_xxx_xxxxx.__x______x_x_xx_xxxx_xx;
            }

            // The parent factory is a lambda that captures parentId, so the parent object is built
            // only when the request invokes it, and always with the id fixed above.
            return _x__xxxxx___x_x___xxx_x_(new WelreLio.___xx__xxx____xx_xxx___._x_xxx_____xxx__x_xx___x.___xx_x____x__x_xx__x_x(sources,
                attachments, origin, _x_xx____xx_x__xxx__x___, ___x_xx_xxxx_xxx______xx,
                () => new WelreLio.___xx__xxx____xx_xxx___._x_xxx_____xxx__x_xx___x._xx____x__x____x__x_x_x(
                    parentId),
                WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx.__xx_xxx_x_x_x__x_____x_.CreateThoughts,
                null, silent));
        }

        /// <summary>
        /// Attaches a single location as the only source of a request tagged Attach that carries
        /// the label.
        /// </summary>
        public WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x ___xxx__x__x_xxx__xx__x_(
            WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x_xx_x_x_x_xxx_
                kind, _xxxxx_x_x__xx_x_xxxxx origin, string label,
            string location, bool silent, Guid? parentId = null)
        {
            // An explicit parentId wins, then the current member's Id, then the fallback. For
            // example, passing null while no thought is current resolves to
            // __x______x_x_xx_xxxx_xx.
            Guid targetId = parentId ??
                            ((WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)_xxxx_xxx_xxx_xxxxx._x_x__xx__x_x__xx_x__xxx)?.Id ??
                            _xxxx_xxx_xxx_xxxxx.__x______x_x_xx_xxxx_xx;

            // The location array is passed twice: once as the source list and once, together with
            // kind, to _x___x_______x_x_x_x_x to build the attachments dictionary.
            return _x__xxxxx___x_x___xxx_x_(new WelreLio.___xx__xxx____xx_xxx___._x_xxx_____xxx__x_xx___x.___xx_x____x__x_xx__x_x(new[] { location },
                _x___x_______x_x_x_x_x(kind, new[] { location }),
                origin, _x_xx____xx_x__xxx__x___, ___x_xx_xxxx_xxx______xx,
                () => new WelreLio.___xx__xxx____xx_xxx___._x_xxx_____xxx__x_xx___x._xx____x__x____x__x_x_x(
                    targetId),
                WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx.__xx_xxx_x_x_x__x_____x_.Attach,
                label, silent));
        }

        public WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___
            _x_xx____xxx_____x__x_x_(string name)
        {
            // A null or empty name is never sent to __x__xxxxx__x___x_xx_x_x. A result is built
            // instead from a single message string.
            if (!string.IsNullOrEmpty(name))
            {
                return __x__xxxxx__x___x_xx_x_x.__xx_xxx_______xx__x_x_x(_______x__xxx__xx_x_x__, name);
            }
            else
            {
                return WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.________x______xxx__x__
                    <WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(
                        new string[]
                            { _xx__x___x_xxx_x_x_xxx("¿wmzt\u0001FN[Xd.?)\u0014\u001EO", " ÉIÊ¤\u0082ù\u0097\u0087:¿·ø") });
            }
        }

        public WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___ _xxxx_______xx_x_____(
            Guid thoughtId)
        {
            // The result is fetched first, then thoughtId is stored in two properties. The result
            // is never inspected, so those stores happen whether or not it reports errors.
            var result =
                __x__xxxxx__x___x_xx_x_x.__xx___x_xxxxx_x___x_x_(_______x__xxx__xx_x_x__, thoughtId);
            ____x_xxx__x___xx_xx____.____x_x___x_x_xx__xxxxx._____xxx__x____x__x_x_xx = thoughtId;
            ____x_xxx__x___xx_xx____._xx_xxxx_______xx_x__xxx._x_xxxxxx__x_x_xxxxx = thoughtId;
            return result;
        }

        public void _xxx___x_x_xx__x_x_____x(Guid thoughtId)
        {
            // Passes the id straight to _xxxx_xxx_xxx_xxxxx with no checks of its own.
            _xxxx_xxx_xxx_xxxxx.____x__x___xx_x_x__x(thoughtId);
        }

        public void _x__xx__xxxxx_x_xx______(bool full)
        {
            // Writes a formatted message that includes two member values, with code 2286, before
            // any state changes.
            _x___x__xxx_x___xx_xx_._xx_x_x__xx_xx___xxx___x(
                WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(
                    _xx__x___x_xxx_x_x_xxx("", "\\ô?Ì.)H") + ___xxx_x__________x___xx +
                    _xx__x___x_xxx_x_x_xxx("", "àq@¹\u008B^8") + _______x__xxx__xx_x_x__ +
                    _xx__x___x_xxx_x_x_xxx(";", "Ë¶\u0093û!úr"),
                    Array.Empty<object>()), 2286);
            ____x_xxx__x___xx_xx____.____xxx_x_xxx__xxx_x_xx();
            // Passes this instance and the full flag on. The following call runs only when
            // _xxxx_xxx_xxx_xxxxx is not null, and the event is raised last, after every update
            // above.
            _x_xx_xxx__xxxxxxx__xx_x.___x____xx__x___xxxxxx(this, full);
            _xxxx_xxx_xxx_xxxxx?._x___xx_x_xxxx_x__xxx_x();
            __xx__xx_x____xx_xxx____(EventArgs.Empty);
        }

        /// <summary>
        /// Links text to targetId by one of two paths and returns a result holding either Errors or
        /// Thoughts. Side effects on ids run only when the result has no errors.
        /// </summary>
        public WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._x_x_xx___xx___xxxxx_x_
            __x_x___x_x__x___x_xx_x(Guid targetId,
                WelreLio.garvabex._x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_ relation,
                string text,
                WelreLio.garvabex._x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x
                    options, Guid? typeId,
                bool firstFlag, bool secondFlag, bool activate)
        {
            var result = new WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._x_x_xx___xx___xxxxx_x_();
            // Every occurrence of a fixed substring is removed before the check. If nothing is
            // left, the delegate path below runs with the original text, not the stripped value.
            string url = text.Replace(
                _xx__x___x_xxx_x_x_xxx("T", "\r«`V3]FñfmS"), "");
            if (!string.IsNullOrEmpty(url) &&
                WelreLio._x__x____xx___x__x_xx_x_._xxxx______x_xx___xx_xx._x___xxx_x__x_xx_xx_x_x_(url, false))
            {
                // withoutParent is true only when relation is None, so that case creates thoughts
                // under Guid.Empty. Every other relation uses the current or fallback parent.
                // silent is always false here.
                WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x creation =
                    __xxx_x___xxxx____x_x__x(_x___x_______x_x_x_x_x(WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x_xx_x_x_x_xxx_.None,
                            new[] { url }),
                        _xxxxx_x_x__xx_x_xxxxx._x________xxxxxxx_x__,
                        relation == WelreLio.garvabex._x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.None,
                        false, url);
                // On errors only the error list is copied. Thoughts is not assigned on this
                // branch.
                if (creation._xxxx__x_x___xx______xx_())
                {
                    result.Errors.AddRange(creation.Errors);
                }
                else
                {
                    var thoughts = new List<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>();
                    foreach (WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx attachment in
                             creation.Data.Attachments)
                    {
                        // An attachment whose lookup yields a null Thought is skipped entirely: it
                        // is not typed, linked or added to the results.
                        WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x? thought = ___x_xxxx____x_x_xxx_xx(attachment.SourceId)
                            .Thought;
                        if (thought != null)
                        {
                            Guid thoughtId = ((WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)thought).Id;
                            // With a typeId, the thought's TypeId is set and a Child relation is
                            // recorded from the type id to the thought.
                            if (typeId.HasValue)
                            {
                                thought.TypeId = typeId.Value;
                                ___x__xxx____xxx__x_xxx(typeId.Value, thoughtId,
                                    WelreLio.garvabex._x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.Child);
                            }

                            // This uses as rather than a direct cast, so a current member of
                            // another type falls back to the fallback id instead of throwing.
                            Guid currentId =
                                (_xxxx_xxx_xxx_xxxxx._x_x__xx__x_x__xx_x__xxx as WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)?.Id ??
                                _xxxx_xxx_xxx_xxxxx.__x______x_x_xx_xxxx_xx;
                            // The call with the thought and target ids is made only when the
                            // target is not the current thought.
                            if (currentId != targetId)
                            {
                                _xxxxxxx____x___x_x__x_(thoughtId, targetId);
                            }

                            if (relation != WelreLio.garvabex._x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.None)
                            {
                                // A Child relation is recorded only when the target is not
                                // current. Example: relation Child with currentId equal to
                                // targetId records nothing, while relation Child with a different
                                // target records one. Any other relation except None is always
                                // recorded.
                                if (relation != WelreLio.garvabex._x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.Child ||
                                    currentId != targetId)
                                {
                                    ___x__xxx____xxx__x_xxx(targetId, thoughtId,
                                        relation);
                                }
                            }

                            thoughts.Add(thought);
                        }
                    }

                    // A fresh list replaces whatever Thoughts held, so it holds exactly the
                    // non-null thoughts collected above.
                    result.Thoughts = new List<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>();
                    result.Thoughts.AddRange(thoughts);
                }
            }
            else
            {
                // The delegate's result replaces the empty one made at the top. It receives the
                // unstripped text, the relation, the options, the target as a nullable id, the
                // type id and both flags.
                result =
                    __x__xxxxx__x___x_xx_x_x.___xxxxxxxx___xx__xxx___(__xx_x_xx_x_xxxxxxxx__x_._xx_x___xxxx________xx__,
                        text, relation, options,
                        new Guid?(targetId), typeId, firstFlag,
                        secondFlag);
            }

            if (!result._xxxx__x_x___xx______xx_())
            {
                if (activate)
                {
                    // First() throws InvalidOperationException when Thoughts is empty, for example
                    // when every attachment on the first path had a null Thought.
                    ______xx_x_x____x__x___(
                        ((WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)result.Thoughts
                            .First()).Id, true, null);
                }
                else
                {
                    // previousId is read before the loop because the loop hands each new id to the
                    // same member. Restoring it afterwards makes it the last id passed to both
                    // members.
                    Guid? previousId = _xx___x_x___xx_xx____x.___xxx_x_xx_____xx();
                    foreach (WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x bbi in result.Thoughts)
                    {
                        ____x_xxx__x___xx_xx____.___xx__xxxx___x__x_x_x_.____xx_x_xx_x___xxxx___(
                            ((WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)bbi).Id);
                        _xx___x_x___xx_xx____x.____xx_x_xx_x___xxxx___(
                            ((WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)bbi).Id);
                        __x_xxx_x___x____xx___xx._xxxxx__x____xx__x_x_x__(
                            ((WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___)bbi).Id);
                    }

                    if (previousId.HasValue)
                    {
                        _xx___x_x___xx_xx____x.____xx_x_xx_x___xxxx___(previousId.Value);
                        __x_xxx_x___x____xx___xx._xxxxx__x____xx__x_x_x__(previousId.Value);
                    }

                    // This call runs once, after every id has been handed on, not once per
                    // thought.
                    ____x_xxx__x___xx_xx____.____xxx_x_xxx__xxx_x_xx();
                }
            }

            return result;
        }

        public WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___
            _x__xxx_x______x___x__x_(List<Guid> ids)
        {
            // Hands the whole id list on in one call, then calls _xxx_xxxxxx_xx__xxxxxxxx. The
            // returned result is built from a null Hashtable, and the cast picks that overload.
            __x__xxxxx__x___x_xx_x_x.__x_x_x_x_____x____x___x(
                __xx_x_xx_x_xxxxxxxx__x_._xx_x___xxxx________xx__, ids);
            _xxx_xxxxxx_xx__xxxxxxxx();
            return WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___
                ._x_xx___xxx__xx___x_x___((Hashtable)null);
        }

        /// <summary>
        /// Returns Valid for a path that is neither an existing file nor an existing directory,
        /// because status starts Valid and only the two existence branches change it.
        /// </summary>
        protected WelreLio.garvabex._x____x___x__x__xx_xx__.____xx_xxx_xx_x_x__x___
            _x____x_x__x_____xxxxxx_(string path, bool forThought,
                bool showMessage = true)
        {
            WelreLio.garvabex._x____x___x__x__xx_xx__.____xx_xxx_xx_x_x__x___ status =
                WelreLio.garvabex._x____x___x__x__xx_xx__.____xx_xxx_xx_x_x__x___.Valid;
            string offendingPath = "";
            if (File.Exists(path))
            {
                status =
                    WelreLio.garvabex.__x_____xxxx__xxxx_xxxx_._x_xx__x_xx___xx_xx_x__x(
                        path);
            }
            else if (Directory.Exists(path))
            {
                // Only the directory check can set offendingPath. When it does, the message below
                // names that path instead of the one passed in.
                status =
                    WelreLio.garvabex.__x_____xxxx__xxxx_xxxx_._xxx___xx_xx___x_x__xx_(
                        path, out offendingPath);
            }

            // Messages appear only when showMessage is true and the status is not Valid. The
            // status is returned either way.
            if (status != WelreLio.garvabex._x____x___x__x__xx_xx__.____xx_xxx_xx_x_x__x___.Valid && showMessage)
            {
                path =
                    string.IsNullOrEmpty(offendingPath) ? path : offendingPath;
                // For a directory path without a trailing separator this yields the last segment,
                // e.g. C:\a\b gives b.
                string fileName = Path.GetFileName(path);
                // forThought and the status together select one of six message pairs. Each pair is
                // a text lookup with argument 1, shown as the first part, and a lookup with
                // argument 0 formatted with the file name.
                if (forThought)
                {
                    if (status ==
                        WelreLio.garvabex._x____x___x__x__xx_xx__.____xx_xxx_xx_x_x__x___.InvalidFile)
                    {
                        ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(
                            WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                _xx__x___x_xxx_x_x_xxx("\u0088©\u00A0©\u0080\u008F\u008AØ¼qxryIEJXIj\u0006=/\u0005!\u0007\u0019\u0019ÊäÞíëäßÕÒ¬", "F]«v\u000C\u0094Ü"),
                                1, false),
                            string.Format(
                                WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                    _xx__x___x_xxx_x_x_xxx("ÿ¬¤¥½±\u0092»\u009D\u009Et$WqsCa[X),4", ""), 0, false),
                                fileName));
                    }
                    else if (status ==
                             WelreLio.garvabex._x____x___x__x__xx_xx__.____xx_xxx_xx_x_x__x___.InvalidFolder)
                    {
                        ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(
                            WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                _xx__x___x_xxx_x_x_xxx("\u009B¸\u0097\u0098\u0093\u009Ed&NbiEHZT%):{\u0011\u000C\u001C\u0014>\u0016êèÝõíÜÄõÌ¤¥½", ""),
                                1, false),
                            string.Format(
                                WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                    _xx__x___x_xxx_x_x_xxx("", "'*¡äÀ\u0015\u0015F"), 0, false), fileName));
                    }
                    else
                    {
                        ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(
                            WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                _xx__x___x_xxx_x_x_xxx("ÔÅÔÝÔÛ¦ä\u0090¬«\u0087\u008E\u009C\u0096fde6RI[Q}+%5\u001E0*\u0019\u00078óéæø", ""),
                                1, false),
                            string.Format(
                                WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                    _xx__x___x_xxx_x_x_xxx("8íçäòðÑúÚß¶æ\u009A¸¶\u008A\u0084\u0085\u0097GacsNPJF\\", "µ\u001A1zN¡"),
                                    0, false), fileName));
                    }
                }
                else if (status ==
                         WelreLio.garvabex._x____x___x__x__xx_xx__.____xx_xxx_xx_x_x__x___.InvalidFile)
                {
                    ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(
                        WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                            _xx__x___x_xxx_x_x_xxx("fC]N$&;\04\u0001\u001C\\=åëëáù", "6&ôÓ¸"), 1, false),
                        string.Format(
                            WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                _xx__x___x_xxx_x_x_xxx("eBZO''$\u00017\0\u001B]<èäêÚòÇÀ×Ý", "\u0090à^V"), 0, false),
                            fileName));
                }
                else
                {
                    if (status ==
                        WelreLio.garvabex._x____x___x__x__xx_xx__.____xx_xxx_xx_x_x__x___.InvalidFolder)
                    {
                        ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(
                            WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                _xx__x___x_xxx_x_x_xxx("LysPN\\M\u0016.+\"r'\u000F\u001D\u001D\u000Bã", ""), 1,
                                false),
                            string.Format(
                                WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                    _xx__x___x_xxx_x_x_xxx("", "ØO\u0089¤O\u000E$Ð"), 0, false), fileName));
                    }
                    else
                    {
                        ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(
                            WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                _xx__x___x_xxx_x_x_xxx("", ""), 1, false),
                            string.Format(
                                WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                    _xx__x___x_xxx_x_x_xxx("", ""), 0, false), fileName));
                    }
                }
            }

            return status;
        }

        public WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___
            _x_xxxxxx__x______x(Guid thoughtId)
        {
            // The using block wraps only the call, so the object it creates is disposed as soon as
            // the result is returned.
            using (_x__x____xx___x_x____x_x._xx_x_x_x___x____x_x____(null))
            {
                // The single id is wrapped in a one-element list to fit a method that takes many
                // ids.
                return __x__xxxxx__x___x_xx_x_x._xxx__xxxxxx_xxx____xxx(_______x__xxx__xx_x_x__,
                    new List<Guid> { thoughtId });
            }
        }
}
