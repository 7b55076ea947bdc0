/*
 * Client-side operations that send requests to a backend helper and then bring local state into
 * line: sending information to a chosen or active thought, switching the user, toggling a display
 * setting, creating thoughts, adding and removing links, and classifying a dropped path. Several
 * methods pass an identifier field of this class to the helper and return its response unchanged.
 * Others follow the call with local refreshes, an event, or messages shown through a notifier.
 * Creating a thought goes either through an attachment path or straight to the helper, then
 * patches links and selection state locally. The link removal calls run inside a disposable scope
 * opened with null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx;
namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    /// <summary>Primary WelreLio client, this sends requests to the WelreLio server.</summary>
    public abstract partial class _xxx__xxx__x____x____x__
    {
        /// <summary>Sends information to the server.</summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ __x__x_x_x_x_x__xx__x__(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_ _____x__xxxxx__xx__x____, __xxxx__x_x_xx_x__xx_x _xx____xx__xx___x_xxxxx, string _x____x__x_xx_xxx______x, string __x__xx_x_x_xxxxx____x_x, bool _x____xx_xx___xx_x_x___x, Guid? ____xxx_xx____xxxx__x__ = null)
        {
            // The target is chosen in order: the explicit argument, then the Id of the object held
            // as active, then that object's fallback Guid property. If no argument is given and
            // nothing is active, the fallback property is still read through the same reference.
            Guid destinationThoughtId = ____xxx_xx____xxxx__x__ ?? ___x__x_x__x_x_x_x__x_.___xxx_x__x_xxx_x___xxx_?.Id ?? ___x__x_x__x_x_x_x__x_.__xxx_xx__x__xxxxxx_xxxx;
            // The single string goes into a one-element array and into the collection passed with
            // the kind, so both describe the same item. The factory lambda captures the target
            // already resolved above, so a later change of the active thought does not change
            // where the request goes.
            return _x_xxxx__x__xxx____xxx_(new(new string[] { __x__xx_x_x_xxxxx____x_x }, __x__xx_____x__x_x__(_____x__xxxxx__xx__x____, [__x__xx_x_x_xxxxx____x_x]), _xx____xx__xx___x_xxxxx, _xx__x_xxxxxxxxx__xxxx__, _x__xxx___xxx_x__x__x_, () => new ____xx__xxxx_xx_xxx_xxxx._x___x___xx_xxx_xxxx_xxx(destinationThoughtId), WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x.None, _x____x__x_xx_xxx______x, _x____xx_xx___xx_x_x___x));
        }
        /// <summary>Called to load the active user ID for the current instance.</summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ __x_____x_x_x_x__xx_x__(string _____x_____x_____xx__xxx)
        {
            // A null or empty ID never reaches the helper and produces an error response instead.
            if (!string.IsNullOrEmpty(_____x_____x_____xx__xxx))
            {
                // The helper receives this client's identifier field together with the requested
                // user ID, and its response is returned as is.
                return ____x_x___x___xx___x____._x__xx___x__xx___x_xx__(__xx_xx_xxxxx___xx_xxx__, _____x_____x_____xx__xxx);
            }
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError([_xx__x_xxxxx_x_x_____x_x("=ôìýõ\u0082ÇÑÚÛå©¾ª\u0095\u0091Î", "6JP®@d4/\u0081")]);
        }
        /// <summary>Called to change the user ID that this client represents.</summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _xxxx___x_____x__xxx_xxx(Guid __xx_x_xx_x___xx____xx_)
        {
            // The helper call is made first. Its result is held so that the two cached user fields
            // below can be set before it is returned.
            var result = ____x_x___x___xx___x____._xx__xx____x__xx___x__(__xx_xx_xxxxx___xx_xxx__, __xx_x_xx_x___xx____xx_);
            // The new ID is written into two separate places so that both local holders report the
            // same user after the switch.
            _x_x____xxxx__xx__xxx_x.__x__xxxx_x_____xx__.__xx____x_x___xx_xx_xx_x = __xx_x_xx_x___xx____xx_;
            _x_x____xxxx__xx__xxx_x.____xx____xx__x_xx__xxx_._xx_xx__xxx__xx__xxx_xx = __xx_x_xx_x___xx____xx_;
            return result;
        }
        /// <summary>Sets the instance currently active user ID for this client.</summary>
        public void _x__x_x_xx_xxx__xx___(Guid _xxxx__x_x__x__x__x___xx)
        {
            // Setting the user is delegated entirely to the object tracked as active. This method
            // keeps no copy of the value.
            ___x__x_x__x_x_x_x__x_._xx_x_____x_x__x___xx__x(_xxxx__x_x__x__x__x___xx);
        }
        /// <summary>Called to change whether thoughts that do not link to other thoughts are hidden or not.</summary>
        public void ___xxxx_xxx_xxx___xxx_x(bool _xxx_xxxx___x_xx__xxx__x)
        {
            // The setting is recorded first, under a key built from two fields of this class. The
            // refresh, the notification and the event below only happen after the new value is
            // stored.
            _xxx___x___x____x_xx_x__._x_x__xxxxx_xxxxxxx(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("", "Â½Ä\u0012") + ____x_xx___xx_xxx_xxxx_ + _xx__x_xxxxx_x_x_____x_x("", "\u008C<§ã³;EcF") + __xx_xx_xxxxx___xx_xxx__ + _xx__x_xxxxx_x_x_____x_x("#", "ÑV/²L5ì"), []), 2332);
            // Local views are refreshed before listeners are told of the change, so they read the
            // new state.
            _x_x____xxxx__xx__xxx_x.___xxx__x_xxx_x_xxx_();
            _xxx_x_xxx____xxxxxx_xx._x_xx__x_____x_x_xxxxxx_(this, _xxx_xxxx___x_xx__xxx__x);
            // The active object is refreshed only when one is present. The event is raised either
            // way.
            ___x__x_x__x_x_x_x__x_?.___x__xxxxx__xxxxxxx_xx();
            _x_x_x_xxxx_xx__xxxxx_x(EventArgs.Empty);
        }
        /// <summary>Called to make a new thought.</summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x__xx__x________xx__x _xxxxxxxxx_xx__xx_xxx__x(Guid _xx_____xx_x___x_xx_x___, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ _x_x______x__xxxx_, string _x___x_xx_x___x_x_xx_x__, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ _x___xxxxx__x___xxx__xx_, Guid? _xxx__xxxxx___x_xx_x___x, bool _xx_x_xx_x_xx_xxx_x_xx_x, bool _xx___x_x___x___xx___, bool _xxxx_____xx____xxxx)
        {
            WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x__xx__x________xx__x reply = new();
            // A fixed substring is stripped from the name before it is tested. A name made up only
            // of that substring therefore ends up empty and takes the direct creation path below.
            string strippedName = _x___x_xx_x___x_x_xx_x__.Replace(_xx__x_xxxxx_x_x_____x_x("$", ";î¾6(\u0083"), "");
            // A non-empty name that passes the check is created through the attachment path. Any
            // other name, including an empty one, goes to the helper.
            if (!string.IsNullOrEmpty(strippedName) && WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._xxxx_______xx___x_xx_x_(strippedName, false))
            {
                // The stripped name is passed both inside the request value and as the final list.
                // The boolean is true only when the requested kind is Thought.
                WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ attachReply = _x_xx______x___xx__xx_(__x__xx_____x__x_x__(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.Thought, [strippedName]), __xxxx__x_x_xx_x__xx_x._x_______xxxxxx__xx__x_x, _x_x______x__xxxx_ == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Thought, false, [strippedName]);
                if (attachReply.Failed())
                {
                    // On failure, the attachment errors are copied into the reply. Thoughts is
                    // left untouched, and the success handling below is skipped because the reply
                    // now counts as failed.
                    reply.Errors.AddRange(attachReply.Errors);
                }
                else
                {
                    List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> createdThoughts = [];
                    foreach (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx attachment in attachReply.Data.Attachments)
                    {
                        // Each attachment is looked up by its SourceId. Lookups that yield no
                        // thought are skipped, so the reply can hold fewer thoughts than there
                        // were attachments.
                        WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx thought = _xx_xxxx_xx__x__x_xx_xx_(attachment.SourceId).Thought;
                        if (thought is not null)
                        {
                            if (_xxx__xxxxx___x_xx_x___x.HasValue)
                            {
                                // A supplied type ID is stored on the thought and also linked from
                                // the type to the thought with the ThoughtType kind.
                                thought.TypeId = _xxx__xxxxx___x_xx_x___x;
                                ___x_x_x__xx___x_x_xxx(_xxx__xxxxx___x_xx_x___x.Value, thought.Id, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.ThoughtType);
                            }
                            // The active ID is resolved the same way as for sending information:
                            // the active object's Id, or its fallback property.
                            Guid activeId = ___x__x_x__x_x_x_x__x_.___xxx_x__x_xxx_x___xxx_?.Id ?? ___x__x_x__x_x_x_x__x_.__xxx_xx__x__xxxxxx_xxxx;
                            if (activeId != _xx_____xx_x___x_xx_x___)
                            {
                                // When the requested parent is not the active thought, links into
                                // the new thought from its related thoughts are removed, except
                                // the one from the parent.
                                _x_x_xxxxxxxx___x_xxxx_x(thought.Id, _xx_____xx_x___x_xx_x___);
                            }
                            if (_x_x______x__xxxx_ != WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Thought)
                            {
                                // A parent link is added for every kind except Thought. The one
                                // exception is ThoughtType under the active parent, which gets no
                                // link here. Example: kind ThoughtType with the parent equal to
                                // the active ID adds nothing, while the same kind under another
                                // parent adds the link.
                                if (_x_x______x__xxxx_ != WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.ThoughtType || activeId != _xx_____xx_x___x_xx_x___)
                                {
                                    ___x_x_x__xx___x_x_xxx(_xx_____xx_x___x_xx_x___, thought.Id, _x_x______x__xxxx_);
                                }
                            }
                            createdThoughts.Add(thought);
                        }
                    }
                    // Thoughts is replaced with a fresh list, so only the thoughts gathered in
                    // this call are reported.
                    reply.Thoughts = [];
                    reply.Thoughts.AddRange(createdThoughts);
                }
            }
            else
            {
                // The direct path passes every argument except the last flag, which is only used
                // locally below.
                reply = ____x_x___x___xx___x____.__x_xxx_x__x__xx___xx_xx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, _x___x_xx_x___x_x_xx_x__, _x_x______x__xxxx_, _x___xxxxx__x___xxx__xx_, _xx_____xx_x___x_xx_x___, _xxx__xxxxx___x_xx_x___x, _xx_x_xx_x_xx_xxx_x_xx_x, _xx___x_x___x___xx___);
            }
            if (!reply.Failed())
            {
                // With the last flag set and at least one thought created, only the first new
                // thought is passed on, with true and null. The selection loop and the refresh
                // below are then skipped.
                if (_xxxx_____xx____xxxx && reply.Thoughts.Any())
                {
                    __xxx_x__x___x__xxx_xx__(reply.Thoughts.First().Id, true, null);
                }
                else
                {
                    // The previous value is read before the loop because each new thought replaces
                    // it.
                    Guid? previousId = _xx_xx_xx_x_x___xxx_xx._x_x_xxxx_xxx_x_xx__x_xx();
                    foreach (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx newThought in reply.Thoughts)
                    {
                        _x_x____xxxx__xx__xxx_x.__xx__x__xx_x_xxxx__x_xx._x_xxx_x_x____x__xxx__x(newThought.Id);
                        _xx_xx_xx_x_x___xxx_xx._x_xxx_x_x____x__xxx__x(newThought.Id);
                        _x_xxxx_x_x__xx__xx__x_._xx___xxxx___x_x__xx_x_x(newThought.Id);
                    }
                    // Passing the earlier value again after the loop makes it the last one given
                    // to both calls, so the new thoughts are recorded without losing it.
                    if (previousId.HasValue)
                    {
                        _xx_xx_xx_x_x___xxx_xx._x_xxx_x_x____x__xxx__x(previousId.Value);
                        _x_xxxx_x_x__xx__xx__x_._xx___xxxx___x_x__xx_x_x(previousId.Value);
                    }
                    // One refresh follows all the updates rather than one per thought.
                    _x_x____xxxx__xx__xxx_x.___xxx__x_xxx_x_xxx_();
                }
            }
            return reply;
        }
        /// <summary>Creates a new connection via the given thoughts.</summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ ___x_x_xxx__x____x_x(List<Guid> ___xxx_xxxxxxxxx_xxxx)
        {
            // The IDs are passed as a single list so that the helper links them together in one
            // request.
            ____x_x___x___xx___x____.__x_xxxxxx__x_xx__x_x_x_(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, ___xxx_xxxxxxxxx_xxxx);
            _xx_xxx_xxx____xxx___xxx();
            // The reply is a success response built from a null Hashtable, whatever the helper
            // call returned.
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_.___x__x_x_xxxxxxxx_x____(default(Hashtable));
        }
        /// <summary>Handles loading a file, assuming whatever it is (for drag and drop functionality).</summary>
        protected WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx _xxxxx_xxx_xx___xx____x(string _______x__xxx__x_x__x_, bool __xxx_x______x__xxx, bool _x_xx___xx__x_x_xx__xx__ = true)
        {
            // The type stays UnknownFile when the path is neither an existing file nor an existing
            // directory. In that case no message is shown and UnknownFile is returned.
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx type = UnknownFile;
            string newPath = "";
            if (File.Exists(_______x__xxx__x_x__x_))
            {
                type = WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xxxx_x__x_x__x_x_xx_x__(_______x__xxx__x_x__x_);
            }
            else if (Directory.Exists(_______x__xxx__x_x__x_))
            {
                // Only directory detection can supply a replacement path, through the ref
                // argument.
                type = WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_.____xxx_x_x_x_x____x__(_______x__xxx__x_x__x_, ref newPath);
            }
            // Messages are shown only for a recognised type and only when the last argument is
            // true. It defaults to true, so callers that pass false just get the type back.
            if (type != UnknownFile && _x_xx___xx__x_x_xx__xx__)
            {
                // An empty replacement path keeps the original one, so the message names whichever
                // path was actually detected.
                _______x__xxx__x_x__x_ = string.IsNullOrEmpty(newPath) ? _______x__xxx__x_x__x_ : newPath;
                string filename = Path.GetFileName(_______x__xxx__x_x__x_);
                // The second argument picks between two sets of texts. Within each set the type
                // selects Thought, Image or any other text. Each message takes its title from
                // index 1 and a format from index 0, which is filled with the file name.
                if (__xxx_x______x__xxx)
                {
                    if (type == Thought)
                    {
                        _x__xxx___xxx_x__x__x_.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("\u00023.\u0017\n\u0015\u001C®ÆúáýÀÂÜÝÑ²ã\u0099´\u0094\u008C¶\u009E\u0092cDzTW]rE_,\"", "[\u0017!»àÄþ\u009B5*È¢ë\u0015"), 1), string.Format(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("\0%?,:\u0008\u0019\"\u0012çþ¾Ñ÷ÉÉÿÕ¢£ª²", "¬e\u001C\u0015)¦p3~"), 0), filename));
                    }
                    else if (type == Image)
                    {
                        _x__xxx___xxx_x__x__x_.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", "\u0003q£qÓ"), 1), string.Format(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", "\u0084Á0h3"), 0), filename));
                    }
                    else
                    {
                        _x__xxx___xxx_x__x__x_.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("UzU^U\\'g\u0011#*\u0004\u000F\u001B\u0017äæû¸ÐËÝ×ÿ©««\u009C²¬\u009F\u0085ºrfg{", ""), 1), string.Format(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("ÉþöëÃÃÀí«¬§ù\u008B\u008B\u0087\u009D\u0095ugV~r@\u007FG[5-", "\u0010õ<HZÝË\u0095u<<\u0090ÐRÓ"), 0), filename));
                    }
                }
                else if (type == Thought)
                {
                    _x__xxx___xxx_x__x__x_.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", "¼lh\t5/\u0003ñpI½\\E"), 1), string.Format(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("\\IC@^,=\u0006>;\u0012B5\u0013ííÃùþÏÎÖ", ""), 0), filename));
                }
                else if (type == Image)
                {
                    _x__xxx___xxx_x__x__x_.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", "\u009AÑ/1:Í_H¡â"), 1), string.Format(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", ""), 0), filename));
                }
                else
                {
                    _x__xxx___xxx_x__x__x_.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", "Öv]\u001AÕÊ"), 1), string.Format(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xx__x_xxxxx_x_x_____x_x("", "í³\u00AD\u001CAëf\u001F¨Ú"), 0), filename));
                }
            }
            return type;
        }
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ __x___xxxx_x_xx___xxxx_(Guid _xx_x_x__xxx___x__xx_x)
        {
            // The helper call runs inside a scope opened with null. The scope is disposed when the
            // call returns or throws.
            using (_xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null))
            {
                // A single ID is sent as a one-element list through the same helper call that the
                // bulk removal uses.
                return ____x_x___x___xx___x____.___x__xx_xxx_xx_x_x__xx(__xx_xx_xxxxx___xx_xxx__, [_xx_x_x__xxx___x__xx_x]);
            }
        }
        /// <summary>Removes the links from the related thoughts of the given thought to it, except for the thought to keep.</summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _x_x_xxxxxxxx___x_xxxx_x(Guid _____xx_x__xx__x__x____, Guid _xxxx_xxx_xx___xxxx_x___)
        {
            // The graph of the given thought is fetched with both options off. A reply that is not
            // a success returns an error carrying a null message list.
            WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_x_x____xxx____xx__x_ graphReply = ___xx___xx_x_x__xxx__x(_____xx_x__xx__x__x____, false, false);
            if (!graphReply.Succeeded())
            {
                return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError((List<string>)null);
            }
            // The kept thought is left out of the related IDs, so no link from it is ever
            // selected.
            List<Guid> relatedIds = graphReply.Data.__xx_x__xxx___xxx_x____x.Select(thought => thought.Id).Where(id => id != _xxxx_xxx_xx___xxxx_x___).ToList();
            // Only links pointing into the given thought are chosen: A must be a related thought
            // and B must be the given thought. Example: with related P (kept) and Q, only the link
            // Q→T is selected; the links P→T and T→Q are left alone.
            List<Guid> linkIds = graphReply.Data.__x_x___xx__xx_xx____xx.Where(link => relatedIds.Contains(link.ThoughtIdA) && link.ThoughtIdB == _____xx_x__xx__x__x____).Select(link => link.Id).ToList();
            using (_xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null))
            {
                // The bulk removal opens its own scope, so this call runs with two nested scopes.
                return ___xx_xx___xxxxxx__xxxx_(linkIds);
            }
        }
        /// <summary>Preforms connection removals.</summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ ___xx_xx___xxxxxx__xxxx_(List<Guid> __x__xx_x_____xxxxxxxx__)
        {
            using (_xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null))
            {
                // The whole list goes to the helper in one call, and its response is returned
                // unchanged.
                return ____x_x___x___xx___x____.___x__xx_xxx_xx_x_x__xx(__xx_xx_xxxxx___xx_xxx__, __x__xx_x_____xxxxxxxx__);
            }
        }
        /// <summary>Deletes a connection with the specified ID.</summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ __x_xx_____xxx_xxx__xxx(Guid ___xxxxx_xxxxxxxx_xxxx_)
        {
            using (_xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null))
            {
                // One link ID is removed through a separate single-item helper call, not the list
                // call.
                return ____x_x___x___xx___x____._x___xx__xx__xxxxxx__(__xx_xx_xxxxx___xx_xxx__, ___xxxxx_xxxxxxxx_xxxx_);
            }
        }
    }
}
