/*
 * Works with items identified by Guid that the code calls thoughts, along with the links between
 * them and the content attached to them, plus one check of a path on disk. Attaching and creating
 * build a request or pass input to static creation calls, and creation then adjusts links, type
 * and focus for each item it creates. Delete-style calls pass ids to static methods inside a using
 * scope that is opened with null and released when the call returns. The instance Guid field
 * _x_x_xxxxx_xx___x_x_____ is passed to most static calls. Two static holders are written by the
 * lookup by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._x____xx_x__x_____x__._xxxx_________x_x__x_xx;

namespace WelreLio._x____xx_x__x_____x__
{
    public abstract partial class __xx__x__xx____x__xx_x
    {
        /// <summary>
        /// Wraps the single location in a one-element array, used both as the request's source list
        /// and to derive the second request argument with attachmentType, then hands the request to
        /// the shared attach method.
        /// </summary>
        public __xx____xx__xxxxx_x___xx ___xx______xx_x__xxx__x_(_xxxxxxxx___xxxxx_xx_x_ attachmentType, _x__x___xx_x_xxxxxx__xx mode, string name, string location, bool flag, Guid? thoughtId = null)
        {
            // Destination falls back in order: explicit thoughtId, then the Id of the nullable
            // current member, then the fallback property. With thoughtId null and no current
            // member, the fallback wins.
            Guid destinationId = (thoughtId ?? __x_xxx_x__x_x__x_x_._____x_x_xxx__xx__xxx?.Id ?? __x_xxx_x__x_x__x_x_._x_xx____x____x___xx_x__);
            // The destination object is created in a lambda, so it is built only if the attach
            // method invokes it. The captured Guid is fixed here.
            return _x__xxx_____x_xx__xxxx(new __x__x__x____x____x__x_(new string[] { location }, ____xxxxxxxxxxxx_x_x_xx(attachmentType, new string[] { location }), mode, ____x__x_x___x_xx_xxx_xx, __xx___xxxx_x__x___xxx, () => new _xxx_x__xx_____x__xx_x__(destinationId), default(_xxx_xxxxx__xxx__xxxx___.__x_x_xx_x__x___xx__xx), name, flag));
        }

        public __xxx_xx_x__x_x______xx_ _______xx_x_x_x_x_x__x(string value)
        {
            // Null and empty input both skip the static call and get the result built from the
            // one-element message array.
            if (!string.IsNullOrEmpty(value))
            {
                return __x__x_x____x__x__x_xx_x.___x_xxx_x_____xxxx_x___(_x_x_xxxxx_xx___x_x_____, value);
            }

            return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__(new string[] { __x_xxxx____xxxxxx____x_("âÕÏÜÒã¤°µºÆ\u0088\u0099\u008Bws0", "!C¶\u0085Ã¯") });
        }

        public __xxx_xx_x__x_x______xx_ ____x_xx_xxx__xx__xxx_(Guid id)
        {
            // The result is fetched before the two static properties are updated, so the lookup
            // runs while they still hold their previous values.
            __xxx_xx_x__x_x______xx_ result = __x__x_x____x__x__x_xx_x.__x___xxx___xxxx____xxx_(_x_x_xxxxx_xx___x_x_____, id);
            __xx_x__xxx_x__xx_xxx_x._x___xx____x_x_xx_xx_xxx._x__xx_xxxx__xx_x_xx_xxx = id;
            __xx_x__xxx_x__xx_xxx_x._xxx__x_x_x___xxx_xx_xxx._xx____xx_x_xx_xx___ = id;
            return result;
        }

        public void ___x___xx__x_xx_xxx_xx(Guid id)
        {
            __x_xxx_x__x_x__x_x_.__x_xx_x_x_xx__xx_x_xx__(id);
        }

        public void _x__x__x__x_x_____xx_(bool flag)
        {
            // Logs a message that embeds two field values, then refreshes, passes this and the
            // flag on, notifies the current member if it is not null, and raises the event last
            // with EventArgs.Empty.
            ___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(_xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("", "½}Í7p\u0091Ìì") + $"{__x__x___x____x___x_x_x_}" + __x_xxxx____xxxxxx____x_("^^ÇþòóÏáË\u009E", "ûÈ¸ù.\u00936ö\u0016\u000C") + $"{_x_x_xxxxx_xx___x_x_____}" + __x_xxxx____xxxxxx____x_("¯", "©\u0019\u0015®¦·Yanue)"), Array.Empty<object>()), 2332);
            __xx_x__xxx_x__xx_xxx_x.__xx_x_x__xxx_x__x_____();
            ___xxxx_xxx_xxx_xxx_x_._xx_x_xxxxx__x_x__x__x(this, flag);
            __x_xxx_x__x_x__x_x_?._x_x__x__x__x__x_x_xx_x_();
            _x___xxxxx____xx_x(EventArgs.Empty);
        }

        public ___xxx__x_xxxx_xxx_xxxx _xxxx____xx_x_x_xxx____(Guid thoughtId, _x_x_______xxx_xx_____ relation, string input, _xx_x__xx__xxxx_x_x__xxx kind, Guid? typeId, bool firstOption, bool secondOption, bool activateFirst)
        {
            ___xxx__x_xxxx_xxx_xxxx result = new ___xxx__x_xxxx_xxx_xxxx();
            // The character sequence is removed only for the path test and the attach branch. The
            // other branch still receives the unchanged input.
            string text = input.Replace(__x_xxxx____xxxxxx____x_("~", "M\r±9k"), "");
            // Text that is non-empty after stripping and passes the check is attached as content.
            // Anything else goes to plain creation below.
            if (!string.IsNullOrEmpty(text) && _xx____xx_xx__x_x__x_._x__x_xxxx_x__xx__x_x__x(text, false))
            {
                // The third argument is true only when no relation was requested.
                __xx____xx__xxxxx_x___xx attachResult = __xxxxxxx____x__xx_x_xxx(____xxxxxxxxxxxx_x_x_xx(default(_xxxxxxxx___xxxxx_xx_x_), new string[] { text }), _x__x___xx_x_xxxxxx__xx.__xxxxx_____x_x_x_xx__, relation == default(_x_x_______xxx_xx_____), false, new string[] { text });
                // When the attach reports errors, they are copied into the result and no thoughts
                // are set. The post-processing below then sees the errors and skips.
                if (attachResult.___x__x__xxx_x_xx__xx__())
                {
                    result.Errors.AddRange(attachResult.Errors);
                }
                else
                {
                    List<______x_x_x_xxxxx_x__x_x> thoughts = new List<______x_x_x_xxxxx_x__x_x>();
                    foreach (__x__xx___xx_xx_x_x_____ attachment in attachResult.Data.Attachments)
                    {
                        // Each attachment's SourceId is resolved. Items that resolve to no thought
                        // are skipped and not added to the result.
                        ______x_x_x_xxxxx_x__x_x thought = __x_xxx_x_xxx___x_x_xx_(attachment.SourceId).Thought;
                        if (thought != null)
                        {
                            if (typeId.HasValue)
                            {
                                thought.TypeId = typeId;
                                // Setting a type also creates a link from the type id to the new
                                // thought, using the same relation value tested below.
                                _xx_x_x_x__x_x___xxx_xx_(typeId.Value, thought.Id, _x_x_______xxx_xx_____._xx______x___x__x_);
                            }
                            Guid activeId = (__x_xxx_x__x_x__x_x_._____x_x_xxx__xx__xxx?.Id ?? __x_xxx_x__x_x__x_x_._x_xx____x____x___xx_x__);
                            if (activeId != thoughtId)
                            {
                                // When the target is not the active item, this removes links that
                                // point into the new thought from its related items, keeping only
                                // the link from thoughtId.
                                _xx_xx__x_xxx_x_x_x_xx_(thought.Id, thoughtId);
                            }
                            if (relation != default(_x_x_______xxx_xx_____))
                            {
                                // The link is skipped only when the relation equals that special
                                // value and the target is the active item. For example, relation
                                // set to that value with activeId equal to thoughtId creates no
                                // link, while any other relation always does.
                                if (relation != _x_x_______xxx_xx_____._xx______x___x__x_ || activeId != thoughtId)
                                {
                                    _xx_x_x_x__x_x___xxx_xx_(thoughtId, thought.Id, relation);
                                }
                            }
                            thoughts.Add(thought);
                        }
                    }
                    result.Thoughts = new List<______x_x_x_xxxxx_x__x_x>();
                    result.Thoughts.AddRange(thoughts);
                }
            }
            else
            {
                // Plain creation receives the relation, kind, target, type and both options, and
                // its result replaces the empty one.
                result = __x__x_x____x__x__x_xx_x._xxxx_xx_xx_xx_xx_xxxx_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, input, relation, kind, thoughtId, typeId, firstOption, secondOption);
            }
            if (!result.___x__x__xxx_x_xx__xx__())
            {
                // With activateFirst and at least one thought, only the first is activated. An
                // empty list falls through to the loop, which then does nothing for items.
                if (activateFirst && result.Thoughts.Any())
                {
                    __xxx__x_______x_x___xx_(result.Thoughts.First().Id, true, null);
                }
                else
                {
                    // The previous value is read before the loop, because the loop calls the same
                    // setter on this holder for every new thought.
                    Guid? previousId = ____x__xxxxxxxx__xxxx_xx._x______xxx_x_____x_xx_x();
                    foreach (______x_x_x_xxxxx_x__x_x item in result.Thoughts)
                    {
                        __xx_x__xxx_x__xx_xxx_x._x__x_x__xx____x___x___x.__x_x____x__x___xx_xxx__(item.Id);
                        ____x__xxxxxxxx__xxxx_xx.__x_x____x__x___xx_xxx__(item.Id);
                        _xx_xxx__x_xx_x______._x__x__x__xx__xxxxx_x__(item.Id);
                    }
                    // Re-applying the previous id after the loop leaves it as the last one passed
                    // to both calls.
                    if (previousId.HasValue)
                    {
                        ____x__xxxxxxxx__xxxx_xx.__x_x____x__x___xx_xxx__(previousId.Value);
                        _xx_xxx__x_xx_x______._x__x__x__xx__xxxxx_x__(previousId.Value);
                    }
                    __xx_x__xxx_x__xx_xxx_x.__xx_x_x__xxx_x__x_____();
                }
            }
            return result;
        }

        public __xxx_xx_x__x_x______xx_ _xx_xx_x____x___x_xx_x_(List<Guid> thoughtIds)
        {
            // Deletes the ids through the static call, then runs the instance follow-up, and
            // always returns the result built from null, whatever the deletion did.
            __x__x_x____x__x__x_xx_x.__xx_xx__x_x___x___x_xx_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtIds);
            __xx__x_x__xx__xxxx();
            return __xxx_xx_x__x_x______xx_._xx_x__x_____x_x_xxxxxxx(null);
        }

        protected ____x_x__xxxxx_x___xxxx_ __xx__x_xxxxx___x____x_x(string path, bool detailed, bool showMessage = true)
        {
            // R1 is the starting value and is kept when the path is neither an existing file nor
            // an existing directory. In that case no message is shown.
            ____x_x__xxxxx_x___xxxx_ result = ____x_x__xxxxx_x___xxxx_.R1;
            string outPath = "";
            if (File.Exists(path))
            {
                result = _x____x_x_xxxx_x_xx__xx.__xx_xx_x____x__xxxx_xx_(path);
            }
            else if (Directory.Exists(path))
            {
                // The directory check can also return a different path through outPath, which the
                // message then uses.
                result = _x____x_x_xxxx_x_xx__xx._xxxx__x_x_xxx__xxx___x_(path, out outPath);
            }
            // A message is shown for any result other than R1, unless showMessage is false.
            if (result != ____x_x__xxxxx_x___xxxx_.R1 && showMessage)
            {
                // If outPath was filled by the directory check, the file name shown comes from it.
                // Otherwise it comes from the path that was passed in.
                path = (string.IsNullOrEmpty(outPath) ? path : outPath);
                string fileName = Path.GetFileName(path);
                // Detailed and non-detailed modes each choose among three message pairs: one for
                // R2, one for R3, and one for every other non-R1 result. Each pair is a title text
                // plus a second text formatted with the file name.
                if (detailed)
                {
                    if (result == ____x_x__xxxxx_x___xxxx_.R2)
                    {
                        __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("eJEN%,7w!\u0013\u001A\u0014\u001Fëçôöë\u0088àÛÍ§\u008F¹»»¬\u0082¼\u008FvKbvwK", ""), 1, false), string.Format(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("mZR7/?,\t\u000F\u0008\u0003UÄàüòÒÊÏØß¥", "\\Æ\u0093wï,e"), 0, false), fileName));
                    }
                    else if (result == ____x_x__xxxxx_x___xxxx_.R3)
                    {
                        __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "X;\u0005åÉÆ\u0088"), 1, false), string.Format(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("èÝ×´¢\u00A0¡\u008A\u008A\u008F\u0086ÖRboqSMFH~V*(", "½{\u0002p§ãB:¶"), 0, false), fileName));
                    }
                    else
                    {
                        __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("VGZCVY b\u0012.\u0015\t\u000C\u001E\u0010áåæ·íÈØÐúª¦´\u0091±©\u0098\u0080¹qkxv", "c/M;/*í"), 1, false), string.Format(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("_LDE]Q2\u001B=>\u0015G%\u0019\u0015ëãäôçÁÃÓî°ª¦¼", "º\u0080üã\u0098&_"), 0, false), fileName));
                    }
                }
                else if (result == ____x_x__xxxxx_x___xxxx_.R2)
                {
                    __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("o\\T5-!\"\u000B\r\u000E\u0005WÄââðèÆ", "'åLÒõ|Ñq¾"), 1, false), string.Format(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("ÝÊÂÇß¯¼\u0099¿¸\u0093Å´\u0090mmCy~ONV", ""), 0, false), fileName));
                }
                else if (result == ____x_x__xxxxx_x___xxxx_.R3)
                {
                    __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("þ«¥¦¼\u008E\u0093¸\u009C\u0099s%V|LBZP", "n&É_/"), 1, false), string.Format(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("ÙÎÆÛÓÓ°\u009D»¼\u0097É¼\u0090\u009D`D|uYaGYY", "\u0089V0\u008A"), 0, false), fileName));
                }
                else
                {
                    __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "Ñb¾Ù\u008E«=\u0095Õ"), 1, false), string.Format(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("$\u0001\u001B\u0008æäåÎöÃÚ\u009Aî¬¢¾¸©\u008Bª\u009A\u0096gZdvj@", "\u0089Ý#ÜK\u00AD"), 0, false), fileName));
                }
            }
            return result;
        }

        public __xxx_xx_x__x_x______xx_ _xxxxxxxx_xx_xx___x_x(Guid id)
        {
            // The scope opened with null wraps only the static call and is disposed when the
            // method returns.
            using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
            {
                return __x__x_x____x__x__x_xx_x._x_x_____xx__xx_x_x_x__(_x_x_xxxxx_xx___x_x_____, new List<Guid> { id });
            }
        }

        public __xxx_xx_x__x_x______xx_ _xx_xx__x_xxx_x_x_x_xx_(Guid thoughtId, Guid excludedId)
        {
            // Loads the details of thoughtId. If the check on them fails, no links are removed and
            // a result built from a null list is returned.
            __xxxx_x____xxx_xx_x___ details = ______x_x_xxxx___x_x_x__(thoughtId, false, false);
            if (!details.___x__x____x__x_xxx_x___())
            {
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__((List<string>)null);
            }
            // Collects the ids of the related thoughts, leaving out excludedId.
            List<Guid> otherIds = (from thought in details.Data._xxx_xxxx_xxx__x____x_x_
                                   select thought.Id into id
                                   where id != excludedId
                                   select id).ToList();
            // Only links from those related thoughts into thoughtId are picked. Links going out of
            // thoughtId, and the one from excludedId, remain.
            List<Guid> linkIds = (from link in details.Data._x_x___x____xxxx__x_
                                  where otherIds.Contains(link.ThoughtIdA) && link.ThoughtIdB == thoughtId
                                  select link.Id).ToList();
            using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
            {
                // The batch removal opens its own scope as well, so the scopes are nested.
                return _xxxx_x___xxx_x_xx_____x(linkIds);
            }
        }

        public __xxx_xx_x__x_x______xx_ _xxxx_x___xxx_x_xx_____x(List<Guid> ids)
        {
            using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
            {
                // Removes every id in the list with one static call. An empty list is passed
                // through unchanged.
                return __x__x_x____x__x__x_xx_x._x_x_____xx__xx_x_x_x__(_x_x_xxxxx_xx___x_x_____, ids);
            }
        }

        public __xxx_xx_x__x_x______xx_ _x___xx__x_xx___x_x___x(Guid id)
        {
            using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
            {
                // Removes a single id through a different static call from the one used by the
                // batch removal.
                return __x__x_x____x__x__x_xx_x._xx__x_xxx_x__x_____x__(_x_x_xxxxx_xx___x_x_____, id);
            }
        }
    }
}
