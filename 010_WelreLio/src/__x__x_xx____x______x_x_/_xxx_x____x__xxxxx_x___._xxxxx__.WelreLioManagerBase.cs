using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio.__x__x_xx____x______x_x_.__xx__x__xxx_x__x_x_;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace WelreLio.__x__x_xx____x______x_x_
{
    public abstract partial class _xxx_x_xx_xxxx_x_xxxxxx
    {
        private static string _xxxxx_xxxx______xxxx_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Opens an attachment transaction whose attachments go to the current target brain,
        /// or to no brain when requested.
        /// </summary>
        /// <param name="entries">Entries passed on to the transaction.</param>
        /// <param name="mode">Mode of the transaction.</param>
        /// <param name="useEmptyBrain">Whether attachments are stored without a brain.</param>
        /// <param name="option">Option passed on to the transaction.</param>
        /// <param name="names">Names handled by the transaction.</param>
        /// <returns>Transaction context for attachment operations.</returns>
        public ___x__xxx____xxxxx_x__xx _x_x____x___x_x__x_xxx(Dictionary<string, __xx____x__x__x_x_xxx_xx> entries, __xx__x_x___xxxxx_____x_ mode, bool useEmptyBrain, bool option, params string[] names)
        {
            Guid brainId;
            if (useEmptyBrain)
            {
                brainId = Guid.Empty;
            }
            else
            {
                brainId = _xx_xx__xx___xxxxxx_xx_x.___xx_x_x___xx___xx__x_x?.Id
                                                              ?? _xx_xx__xx___xxxxxx_xx_x._x_x__xx_x__x__xxx_xxx_x;
            }
            return _xx_x_x_xxxxx_xx__x_xx__(new _x_xxxxx_xx_xxx_xxx____(names, entries, mode, ___xxxx_xxxx_xx__xxx__x_, _xx__xx__xxxxx__xxxxx_xx, () => new _xxx___xxx_________x___(brainId), (__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx)2, null, option));
        }

        /// <summary>
        /// Opens an attachment transaction for a single name, bound to the given brain
        /// or, if none is given, to the current target brain.
        /// </summary>
        /// <param name="kind">Kind used to build the transaction entries.</param>
        /// <param name="mode">Mode of the transaction.</param>
        /// <param name="text">Text passed on to the transaction.</param>
        /// <param name="name">Name handled by the transaction.</param>
        /// <param name="option">Option passed on to the transaction.</param>
        /// <param name="brainId">Optional brain ID override.</param>
        /// <returns>Transaction context bound to welrelio.</returns>
        public ___x__xxx____xxxxx_x__xx _x__x_x_xx___xx_xx__x_xx(__xx____x__x__x_x_xxx_xx kind, __xx__x_x___xxxxx_____x_ mode, string text, string name, bool option, Guid? brainId = default)
        {
            Guid targetBrainId = brainId
                                 ?? _xx_xx__xx___xxxxxx_xx_x.___xx_x_x___xx___xx__x_x?.Id
                                 ?? _xx_xx__xx___xxxxxx_xx_x._x_x__xx_x__x__xxx_xxx_x;
            return _xx_x_x_xxxxx_xx__x_xx__(new _x_xxxxx_xx_xxx_xxx____(new[] { name }, _x_xx_x_x_x____xxxx__x__(kind, new[] { name }), mode, ___xxxx_xxxx_xx__xxx__x_, _xx__xx__xxxxx__xxxxx_xx, () => new _xxx___xxx_________x___(targetBrainId), (__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx)0, text, option));
        }

        public _x_xx_x__x___x___x_xx_ _x_xx_x__x_xx_x_xx__xx_(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return __xx_xx_x_x_xx________x_._x___xx_xxxx__xxx__x____(______xx_x_x_x_xxxx__x, name);
            }
            return __xx_x_xx__x_xxx_x_x____<_x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x(new[] { _xxxxx_xxxx______xxxx_("", "") });
        }

        public _x_xx_x__x___x___x_xx_ _xx_xx_xxxx_xx_xxx____xx(Guid thoughtId)
        {
            var result = __xx_xx_x_x_xx________x_.__x___x___xxx___x__xxxx_(______xx_x_x_x_xxxx__x, thoughtId);
            _xxx_xxx_____x___xxxx_._x_x_x_____xxx____x_xx__.__x__xx__x___xxxx__xx = thoughtId;
            _xxx_xxx_____x___xxxx_.___x__xx____xxx____x_x_.___x__xx_x_x__x_x_xxx__x = thoughtId;
            return result;
        }

        public void _x__x_x__xx____xxx__x_xx(Guid thoughtId)
        {
            _xx_xx__xx___xxxxxx_xx_x.______xx___xxxxx_x__x___(thoughtId);
        }

        /// <summary>
        /// Commits an attachment transaction and notifies subscribers.
        /// </summary>
        /// <param name="flag">Flag passed on to the cache manager.</param>
        public virtual void _xxxxx_x_xx_xxx__x_xx___(bool flag)
        {
            __x_x_____x_xx_xxxxx_x__._x__xx_x_xxxx_x__x_x_x_x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("", "\u0010ü\u008CÐ÷") + __x_x__xxx_xx_x_xx__x_x_ + _xxxxx_xxxx______xxxx_("Ð!J}wtJbV\u0011", "") + ______xx_x_x_x_xxxx__x + _xxxxx_xxxx______xxxx_("¬", ""), Array.Empty<object>()), 2332);
            _xxx_xxx_____x___xxxx_.__x__xxx_xx___x__x_x___();
            _xxxx____xxx__x__x__xxxx.__xxxx_x___xx_xx__x__x(this, flag);
            _xx_xx__xx___xxxxxx_xx_x?._xxx_xxx_xxxxxxxxx__xx_();
            // Notify subscribers of the commit
            __xxxxxxxxx_xx__x__x(EventArgs.Empty);
        }

        /// <summary>
        /// Saves an attachment into the target brain and records the change.
        /// </summary>
        /// <param name="targetBrainId">Brain the attachment is saved to.</param>
        /// <param name="operation">Kind of operation being performed.</param>
        /// <param name="text">Text of the attachment.</param>
        /// <param name="linkKind">Kind of link for the attachment.</param>
        /// <param name="typeId">Optional type to assign to the saved thoughts.</param>
        /// <param name="firstOption">First option passed on when saving.</param>
        /// <param name="secondOption">Second option passed on when saving.</param>
        /// <param name="selectFirst">Whether to select the first saved thought.</param>
        /// <returns>Transaction result containing operation status and errors</returns>
        public ____xx_x__xx___xx_xxxxx _xx__xx____x_xx_xx__x_xx(Guid targetBrainId, _xx_xxxxx__xxx_xx_x_xx_x operation, string text, _xx__x__x__x_xxx___xxxx_ linkKind, Guid? typeId, bool firstOption, bool secondOption, bool selectFirst)
        {
            var result = new ____xx_x__xx___xx_xxxxx();
            string name = text.Replace(_xxxxx_xxxx______xxxx_("#", "\u008FS¾vR+¤<Êô\u0097"), "");
            if (!string.IsNullOrEmpty(name) && __x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.__x__x___xxx_xx__xxxx___(name, false))
            {
                var transaction = _x_x____x___x_x__x_xxx(_x_xx_x_x_x____xxxx__x__((__xx____x__x__x_x_xxx_xx)0, new[] { name }), __xx__x_x___xxxxx_____x_.__x_xx___x_xxx____xx_xxx, operation == (_xx_xxxxx__xxx_xx_x_xx_x)0, false, name);
                if (transaction._x__x____x___x___x__xx_())
                {
                    result.Errors.AddRange(transaction.Errors);
                }
                else
                {
                    List<_xx_xx_x__x_x_xx_xx_xxx_> thoughts = new List<_xx_xx_x__x_x_xx_xx_xxx_>();
                    foreach (var attachment in transaction.Data.Attachments)
                    {
                        var thought = _xxx_x_____x_x__x_x____x(attachment.SourceId).Thought;
                        if (thought is not null)
                        {
                            if (typeId.HasValue)
                            {
                                thought.TypeId = typeId;
                                __x___xx___xxxxx_x_____x(typeId.Value, thought.Id, (_xx_xxxxx__xxx_xx_x_xx_x)1);
                            }
                            // Use target brain if available, otherwise use default attachment brain
                            var currentBrainId = _xx_xx__xx___xxxxxx_xx_x.___xx_x_x___xx___xx__x_x?.Id
                                                 ?? _xx_xx__xx___xxxxxx_xx_x._x_x__xx_x__x__xxx_xxx_x;
                            if (currentBrainId != targetBrainId)
                            {
                                _x___x__xxxxx_x_x______x(thought.Id, targetBrainId); // Only move if it's different
                            }
                            if (operation != (_xx_xxxxx__xxx_xx_x_xx_x)0 && (operation != (_xx_xxxxx__xxx_xx_x_xx_x)1 || currentBrainId != targetBrainId))
                            {
                                __x___xx___xxxxx_x_____x(targetBrainId, thought.Id, operation);
                            }
                            thoughts.Add(thought);
                        }
                    }
                    result.Thoughts = new List<_xx_xx_x__x_x_xx_xx_xxx_>();
                    result.Thoughts.AddRange(thoughts);
                }
            }
            else
            {
                result = __xx_xx_x_x_xx________x_._x______xxx___xx___xxx__(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, text, operation, linkKind, targetBrainId, typeId, firstOption, secondOption);
            }
            if (!result._x__x____x___x___x__xx_())
            {
                if (selectFirst && result.Thoughts.Any())
                {
                    _x__x__xxx__x____xxxxxxx(result.Thoughts.First().Id, true, null);
                }
                else
                {
                    Guid? previousId = __xx___x_xxxx__x_x_x__x_._____x_xxxxx__x__x_xxx();
                    foreach (var thought in result.Thoughts)
                    {
                        _xxx_xxx_____x___xxxx_._x__xx_x_x___xx___xxx_x._x___x_x_x_x_x_xxx__(thought.Id);
                        __xx___x_xxxx__x_x_x__x_._x___x_x_x_x_x_xxx__(thought.Id);
                        __x___xx_xxx__xx_xxx_x_._x___x_x__x__x_xxxxx____(thought.Id);
                    }
                    if (previousId.HasValue)
                    {
                        __xx___x_xxxx__x_x_x__x_._x___x_x_x_x_x_xxx__(previousId.Value);
                        __x___xx_xxx__xx_xxx_x_._x___x_x__x__x_xxxxx____(previousId.Value);
                    }
                    _xxx_xxx_____x___xxxx_.__x__xxx_xx___x__x_x___();
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes multiple attachment thoughts.
        /// </summary>
        /// <param name="thoughtIds">List of thought IDs to delete.</param>
        /// <returns>Result of the deletion.</returns>
        public _x_xx_x__x___x___x_xx_ _____xxx_xxxx_x___x_xx__(List<Guid> thoughtIds)
        {
            __xx_xx_x_x_xx________x_.____xxxxxxx_xxxxxx__x_(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, thoughtIds);
            _x___xx_xx_x___x();
            return _x_xx_x__x___x___x_xx_._x_xx_x_x____xxxx___x___((Hashtable)null);
        }

        /// <summary>
        /// Handles an external file or folder by copying or moving it, depending on the chosen action.
        /// </summary>
        /// <param name="path">Path of the file or folder.</param>
        /// <param name="useFirstMessages">Whether the first set of messages is used.</param>
        /// <param name="process">Whether the chosen action is carried out.</param>
        /// <returns>The chosen action.</returns>
        protected _xx__x___x_x_x__x_xxx_xx _xx_xx_x_x_xxxxxx_xx____(string path, bool useFirstMessages, bool process = true)
        {
            var choice = (_xx__x___x_x_x__x_xxx_xx)1;
            string updatedPath = "";
            if (File.Exists(path))
            {
                choice = _x_xx__xxx__x__x___x__._xx_x_xxx___x_x_x_xx__x(path);
            }
            else if (Directory.Exists(path))
            {
                choice = _x_xx__xxx__x__x___x__._xxxx__x____xx__xxxx___(path, ref updatedPath);
            }
            if (choice != (_xx__x___x_x_x__x_xxx_xx)1 && process)
            {
                // Use updated path if provided, otherwise original
                path = string.IsNullOrEmpty(updatedPath) ? path : updatedPath;
                string fileName = Path.GetFileName(path);
                if (useFirstMessages)
                {
                    if (choice == (_xx__x___x_x_x__x_xxx_xx)2)
                    {
                        _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(
                            _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("ÌíüåüÃÎ\u009Cø´³¯¶´\u008E\u008F\u009F\u008C.JacyeC]]v(\u0002!/ \u001B\u0011\u001E\u0010", "\u0001>õL"), 1, false),
                            string.Format(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", "\u00965\u0090pHS"), 0, false), fileName));
                    }
                    else if (choice == (_xx__x___x_x_x__x_xxx_xx)3)
                    {
                        _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(
                            _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", ""), 1, false),
                            string.Format(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", "\u0013/\u0010&4&®*»¼"), 0, false), fileName));
                    }
                    else
                    {
                        _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(
                            _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("ð¡¸¡¸\u0087\u0082À´\u0088pjqqMB@A\u0012\u000E%'=\u0019\u000F\u0001\u00112ìÆåãÜ×ÍÚÔ", "\u0012\u0090=Ý]->Îvë"), 1, false),
                            string.Format(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", "´ò\u0002E;Ï\u00872x`r"), 0, false), fileName));
                    }
                }
                else if (choice == (_xx__x___x_x_x__x_xxx_xx)2)
                {
                    _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(
                        _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("þ«¥¦¼\u008E\u0093¸\u009C\u0099s%V|LBZP", ""), 1, false),
                        string.Format(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", "ýÌ£~ùøÑ\u0015"), 0, false), fileName));
                }
                else if (choice == (_xx__x___x_x_x__x_xxx_xx)3)
                {
                    _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(
                        _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", ""), 1, false),
                        string.Format(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", "¶\u0093àÊ\u0004ê"), 0, false), fileName));
                }
                else
                {
                    _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(
                        _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", ""), 1, false),
                        string.Format(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("ÀåÿìúÈÙâÒ§¾þ\u0082°\u008E\u0082\u009C\u008DlOy{{vXRN$", ""), 0, false), fileName));
                }
            }
            return choice;
        }

        /// <summary>
        /// Looks up the attachment of a thought while file system events are held back.
        /// </summary>
        /// <param name="thoughtId">ID of the thought.</param>
        /// <returns>Result containing the attachment information.</returns>
        public _x_xx_x__x___x___x_xx_ _x_xxx__x_xx__x_xxxx____(Guid thoughtId)
        {
            using var suspension = _xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null);
            return __xx_xx_x_x_xx________x_._x__x_x__xxx_xxxxxxx_xx_(______xx_x_x_x_xxxx__x, new List<Guid> { thoughtId });
        }
    }
}
