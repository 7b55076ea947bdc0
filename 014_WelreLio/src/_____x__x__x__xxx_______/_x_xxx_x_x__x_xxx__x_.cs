/*
 * Implements brain-level operations on a data-source instance: creating and renaming a brain,
 * reading and writing per-key settings, listing child and linked thoughts, and reading a thought's
 * note text. Each public method first checks a flag on the instance or the request and returns a
 * ServiceResult early when that flag is false. Work that needs the brain's store goes through a
 * scope opened by the connection manager and disposed by a using block. Setting writes are routed
 * through one method that either updates or creates the setting row and then records a change for
 * most keys. Brain creation chains the name, first-thought and home-thought steps in a fixed
 * order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        #region Constants

        private const int __x_xx__x______xx___x__x = 5;

        public const int __x_xxx__x__x_x_xxxxx = 1024;

        public const int __x_xxx_x_x__xx_x__x_xx = 140;

        public const int ___xxxx_xxxx_xx_xx_x__x_ = 40;

        public const int __x_xxxx_x_x_xxx____xx_x = 1024;

        public const int _xx___xxxxx___x_x____x_ = 1024;

        public const int _xxxxxxxxx_x_x__xxxx_xx = 4000;

        public const int __xxxx____x_xx__xxxxx_x_ = 1024;

        public const int __x_x_x__xx_xx_x_x__x__x = 1024;

        public const int _____xx__x_xxxx_xx__xxx_ = 150;

        public const int _x_xxxx_xxx_xx_____x_ = 50;

        public const int _x__x_x_x_x_xxxxx_x__x_x = 40320;

        #endregion

        #region Fields

        /// <summary>
        /// Dependencies are assigned once in the constructor and are never reassigned; the
        /// constructor does not check any of them for null.
        /// </summary>
        private readonly ____x__xxxxxxx__xxxx_ __x__xx_x__xx__x___x__xx;
        private readonly _x__xxx_x_x_____x___xx_.ICoreBlobStore _____xx__xxxxxx_x_x__xx;
        private readonly _x__xxx_x_x_____x___xx_.ICoreQueue _____x__x_____xx_xxxx_;
        private readonly _x__xxx_x_x_____x___xx_.ICoreCache ____xxxx__x_x_xxxxx__x_;
        private readonly IAttachmentSearchLogic _x_xx_xxxxx_xx_xx_x__xxx;
        private readonly ___x_____xx_x_x_xxxx___.IBrainFilePathResolverFactory __x___xx__x_xx_xxx_x_;
        private readonly ___x____xx_____x_____x_x ___x_x__x_xxx__x__x__x_;
        private readonly _x__xxx_x_x_____x___xx_.IBrainDataConnectionManager _xxxxxxx__x_x_xxxxxx_x_x;

        private const int __x__x_xxxxxx_xxxx___x_x = 1000;
        private const int _xxx_xxxx_x_x___xxx__xx_ = 1000;
        private const int ___x_x__x__xxx_xxx_x_x = 5 * 1000;
        private const int ____xx___x_x__xx__xx__xx = 20 * 1000;
        private const int _xxxxxxx_xx___x_x_xx__x = 8 * 25;
        private const int _x_____x___xxx____x__ = 4;

        private __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____ ___x__x_____x_x_x____x_x;

        /// <summary>
        /// Static logger shared by all instances; the link query uses it to record an exception
        /// before returning a failure result.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger __x__xx_xxx__xx__xx_x__;

        #endregion

        public _x_xxx_x_x__x_xxx__x_(____x__xxxxxxx__xxxx_ dataSource, _x__xxx_x_x_____x___xx_.ICoreBlobStore blobStore, _x__xxx_x_x_____x___xx_.ICoreQueue queue, _x__xxx_x_x_____x___xx_.ICoreCache cache, IAttachmentSearchLogic attachmentSearchLogic, ___x_____xx_x_x_xxxx___.IBrainFilePathResolverFactory filePathResolverFactory, ___x____xx_____x_____x_x service, _x__xxx_x_x_____x___xx_.IBrainDataConnectionManager connectionManager)
        {
            __x__xx_x__xx__x___x__xx = dataSource;
            _____xx__xxxxxx_x_x__xx = blobStore;
            _____x__x_____xx_xxxx_ = queue;
            ____xxxx__x_x_xxxxx__x_ = cache;
            _x_xx_xxxxx_xx_xx_x__xxx = attachmentSearchLogic;
            __x___xx__x_xx_xxx_x_ = filePathResolverFactory;
            ___x_x__x_xxx__x__x__x_ = service;
            _xxxxxxx__x_x_xxxxxx_x_x = connectionManager;
        }

        /// <summary>
        /// Opens a scope for the instance, returns the scope's boolean check, and disposes the
        /// scope even if the check throws.
        /// </summary>
        public bool _xxxxxxxxxx_x_xx_x__xx_(__x___x_x__x_x_xx_x_x_ instance)
        {
            using (var scr = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(instance))
            {
                return scr.__x_x__x_x_xxx_xx_x___x_();
            }
        }

        /// <summary>
        /// Turns text into text by XOR-ing each character with a mask based on its position. The
        /// first four key characters are summed into one char, which wraps past 65535, and the mask
        /// is (m + 7*i) % 255. For m = 300, index 0 uses 45 and index 1 uses 52. XOR reverses
        /// itself, so applying it twice with the same key gives back the input. The key needs at
        /// least four characters or the indexing throws.
        /// </summary>
        private static string _x____xx_x__xx_xx__xxx_(string text, string key)
        {
            char m = (char)(key[0] +
                            key[1] +
                            key[2] +
                            key[3]);
            char[] cs = text.ToCharArray();
            for (int i2 = 0; i2 < cs.Length; i2++) cs[i2] = (char)(cs[i2] ^ ((m + i2 * 7) % 255));
            return new string(cs);
        }

        /// <summary>
        /// Runs the scope's long operation with all three boolean options set to true, reporting
        /// through the caller's progress callback.
        /// </summary>
        public void _xxxx______x_xx__xx_x(__x___x_x__x_x_xx_x_x_ instance, Action<int, int, string> progress)
        {
            using (var scr = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(instance))
            {
                scr.___x_xxx__xx___xx_(progress, true, true, true);
            }
        }

        /// <summary>
        /// Acts only when the request's instance flag is set; otherwise it returns the early
        /// ServiceResult and leaves the request's data untouched. A successful call returns a
        /// result built from null.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _x_xxxxxxxx__xxxxx____x_<T>(_xx_xx_xxxxxx_x_x_x_x_x request) where T : __xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x
        {
            if (!request._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            }

            request._xx_____x___xx__xx_x_x__._x_xx__x___xx__x_xxxx_xx<T>();

            return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }

        /// <summary>
        /// Decides whether a thought's content may be read. A false instance flag denies access.
        /// Only PublicReader instances go on to a per-visibility check, and every other instance
        /// type is allowed.
        /// </summary>
        private bool ____x___xx__xxxxxx___(__x___x_x__x_x_xx_x_x_ instance, Guid thoughtId, __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ visibility)
        {
            if (!instance.__x___xxxxxxx_x_x_x__) return false;

            if (instance._x_______x_x_x__x__x_ == __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.PublicReader)
            {
                if (visibility == __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x__xxx_x____x__xx_____x)
                {
                    // This visibility requires the first lookup for the thought to succeed.
                    return _xx_x__xx_x___xx_xxxx__x(instance, thoughtId).IsSuccess();
                }

                if (visibility == __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x_x__x_xx__xx_x_xxxxxx_)
                {
                    // This visibility requires the second lookup for the thought to succeed.
                    return __xxxxxx_xx__xxxx__x___x(instance, thoughtId).IsSuccess();
                }

                // This returns the same flag that was already checked on entry, so it is true
                // here.
                if (visibility == __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._xx__x_x_xx____xx__x_x) return instance.__x___xxxxxxx_x_x_x__;

                // Any visibility value not handled above is treated as an error rather than
                // allowed or denied.
                throw new Exception(_x____xx_x__xx_xx__xxx_("\"\u0010àôãÿÂÜÊÒ\u009D·¤§«\u0083\u0082Î\u0090\u0092pbf`\0SWEY", "ï\u009EG¡/ã"));
            }
            return true;
        }

        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___xx_____xxx__x_x_x_xx(_xx_xx_xxxxxx_x_x_x_x_x request, string brainName)
        {
            // The data-source instance is prepared before the name is normalized and welrelio is
            // created.
            _xxxxxxx__x_x_xxxxxx_x_x._x___xx_x_xx__xx__xxxxx(request._xx_xx___x_x_x_x_x___x_x);

            // The name is normalized before it is stored as a setting, so the stored name and the
            // result of the rename step match.
            brainName = __xxx_______xxxx__xx____.__x_xxxxxx_x_xxx______x_(brainName);

            _x_xxxxx____x_xxxx_xx_x_(request, brainName);
            // Creates the first thought with no parent, the given relation and the Normal type.
            // The next line needs its id, so creation must come first.
            var newBrain = _x___xx___xxxxx_xx_x_x_x(request, brainName, null, __xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__.__x__xxxxxx__x__xxxxx_x_, __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Normal, default(Guid?), default(Guid?));
            // The new thought becomes the home thought, stored as a setting keyed by the brain id.
            ___x__x_xx_x__x__x__xx__(request, newBrain.Thought.Id);
            _xxxxxx_xx_x____xxxxxx_x(request);
            return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }

        /// <summary>
        /// Combines a member of the instance with the BrainSettings of the resolver obtained for
        /// that instance.
        /// </summary>
        private __xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___x____x__xx___xxxxx __x_x______x__x_xxxxx(__x___x_x__x_x_xx_x_x_ instance)
        {
            _xxxxxxxxxxx__x__x_x_x_._x_x___xx_xx_x_x___xxx resolver = _xx___x_x_xx__x_xx_x_x(instance);
            return __xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___x____x__xx___xxxxx._xx_x__xx___xx___(instance.__xx_xxx__xx_xxx__xxx_, resolver.BrainSettings);
        }

        /// <summary>
        /// Change a setting value.
        /// </summary>
        /// <param name="request">
        /// An identifier that represents this specific brain data source instance in a set of available instances.
        /// </param>
        /// <param name="key">The key of the setting to change</param>
        /// <param name="value">The new value to set</param>
        public void _xx_x_x_x___xxx_x_______(_xx_xx_xxxxxx_x_x_x_x_x request, __xxxx___x_xx___x_xx_xx_.BrainSettingKey key, string value)
        {
            // When the instance flag is false the call returns without writing anything, and the
            // caller gets no signal.
            __x___x_x__x_x_xx_x_x_ _scr = request._xx_xx___x_x_x_x_x___x_x;

            if (!_scr._xx___x______xxx_x_xx__x)
            {
                return;
            }

            // The setting id is derived from welrelio id and the key. Because of this, each key
            // maps to a single row, and it is updated here instead of duplicated.
            Guid guid = __xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_._x_xx_xx_xx_x_xx___x__x_(request.___x__x_x_xxxxxxx_x_x__, key);

            // Looks up an existing setting row by the derived id; null means this key has never
            // been set for this brain.
            var tl = request._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_>(guid);
            if (tl != null)
            {
                // The old value is captured before it is overwritten so the change record can
                // carry both values.
                string old = tl.Value;

                tl.Value = value;
                request._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_>(tl,
                    true, true, false);

                // Change records are skipped for keys the filter rejects.
                if (_____x_x_xx____xxx____x_(key))
                {
                    _xx____x_xxxxx__x_____x_(request, tl, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedSetting, old, tl.Value);
                }
            }
            else
            {
                // The new row is created for the same brain id and key, which should give it the
                // id looked up above.
                tl = __xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_.____xx_xx__x_x_xx(request.___x__x_x_xxxxxxx_x_x__, key);
                tl.Value = value;
                request._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____<__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_>(tl);

                if (_____x_x_xx____xxx____x_(key))
                {
                    // A creation is recorded with a null old value.
                    _xx____x_xxxxx__x_____x_(request, tl, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Created,
                        null, tl.Value);
                }
            }
        }

        /// <summary>
        /// Filter for change recording: every key except ThumbnailDate returns true.
        /// </summary>
        private bool _____x_x_xx____xxx____x_(__xxxx___x_xx___x_xx_xx_.BrainSettingKey key)
        {
            if (key == __xxxx___x_xx___x_xx_xx_.BrainSettingKey.ThumbnailDate) return false;
            return true;
        }

        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _x_xxxxx____x_xxxx_xx_x_(_xx_xx_xxxxxx_x_x_x_x_x request, string brainName)
        {
            if (!request._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            }

            // Normalizing here means the stored name is the normalized form, not the caller's raw
            // string.
            brainName = __xxx_______xxxx__xx____.__x_xxxxxx_x_xxx______x_(brainName);

            _xx_x_x_x___xxx_x_______(request, __xxxx___x_xx___x_xx_xx_.BrainSettingKey.BrainName, brainName);

            // After the name is saved, three follow-up calls run on the request in a fixed order;
            // the two on the request member run only after the setting is written.
            __xxxxxx____x_x__xxx_x_(request);
            request._x_xx_xx_xxx_x_xxx_xxxx_._xxx___xx_x__xxx_xx_____();
            request._x_xx_xx_xxx_x_xxx_xxxx_.__xx_x_xx_xxx__x_xxx__x();

            return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }

        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___x__x_xx_x__x__x__xx__(_xx_xx_xxxxxx_x_x_x_x_x request, Guid homeThoughtId)
        {
            if (!request._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            }

            // The Guid is stored in its default ToString form, with hyphens and 32 hex digits.
            _xx_x_x_x___xxx_x_______(request, __xxxx___x_xx___x_xx_xx_.BrainSettingKey.HomeThoughtId, homeThoughtId.ToString());

            return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }

        public _xxxxxxxxxxx__x__x_x_x_.___x__xxxx_x_x_x_x___x_x ____xx_xxxx__x__xx___x__(__x___x_x__x_x_xx_x_x_ instance, Guid parentThoughtId, bool flag1, bool flag2, bool flag3, bool flag4)
        {
            if (!instance.__x___xxxxxxx_x_x_x__)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___x__xxxx_x_x_x_x___x_x>.__xxx_xxx___x______xx_();
            }

            // For PublicReader instances the third option is forced on, whatever the caller
            // passed.
            if (instance._x_______x_x_x__x__x_ == __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.PublicReader)
            {
                flag3 = true;
            }

            __xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.____xx__xx___x_x_xx_xxx result;
            using (var rdr = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(instance))
            {
                // The helper works over the instance member and the open reader, so it must finish
                // before the using block disposes the reader.
                __xx__________x__x__xx__ x = new __xx__________x__x__xx__(instance.__xx_xxx__xx_xxx__xxx_, rdr);
                // The fourth option is always passed as false, and callers cannot change it.
                result = x.___xxx______xxxx______xx(parentThoughtId, flag1, flag2, false, flag3, flag4);
            }
            return _xxxxxxxxxxx__x__x_x_x_.___x__xxxx_x_x_x_x___x_x._x_x_xxx_____xx_x__x_x(result);
        }

        /// <summary>
        /// Collects the ids of thoughts linked to thoughtId whose relation is switched on by the
        /// matching flag. A HashSet means a thought reached by several links appears once.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<HashSet<Guid>> _xxx___xxx_xx__xx__xxx(__x___x_x__x_x_xx_x_x_ instance, Guid thoughtId, bool matchFirstRelation, bool matchSecondRelation, bool matchThirdRelation)
        {
            if (!instance.__x___xxxxxxx_x_x_x__)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<HashSet<Guid>>>.__xxx_xxx___x______xx_();
            }

            using (var _scr = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(instance))
            {
                try
                {
                    HashSet<Guid> ids = new HashSet<Guid>();

                    foreach (__xxxx___x_xx___x_xx_xx_.ThoughtLink link in _scr.__x_x_x_xxxxx_x_xxxx_xx_(thoughtId))
                    {
                        Guid otherId;
                        __xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__ relation;

                        // When thoughtId is on the B side, the other end is A and the stored
                        // relation goes through ThoughtLink's static method before matching. Links
                        // with thoughtId on the A side use the stored relation as it is.
                        if (link.ThoughtIdB == thoughtId)
                        {
                            otherId = link.ThoughtIdA;

                            relation = __xxxx___x_xx___x_xx_xx_.ThoughtLink._xx_x__x_x_xx_x___x___(link.Relation);
                        }
                        else
                        {
                            otherId = link.ThoughtIdB;
                            relation = link.Relation;
                        }

                        // The non-short-circuit & on two bools gives the same result as && here. A
                        // relation matching none of the three enabled values is skipped.
                        if (relation == __xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_ & matchFirstRelation)
                        {
                            ids.Add(otherId);
                        }
                        else if (relation == __xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__.___x__xx_xxxx_x_xxx_ & matchSecondRelation)
                        {
                            ids.Add(otherId);
                        }
                        else if (relation == __xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._x_x__xxxxxxxxxx__x__xxx & matchThirdRelation)
                        {
                            ids.Add(otherId);
                        }
                    }

                    return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<HashSet<Guid>>.__xxxxxxx____xx___x____x(ids);
                }
                catch (Exception ex)
                {
                    // Failures are logged with a message produced by the character transform
                    // above, and the exception is passed along with it.
                    __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("J\u0008B", "?ýK¨nýc\u0012þ"), ex));

                    // With a debugger attached the exception is rethrown so it surfaces; otherwise
                    // the caller gets a failure result.
                    if (Debugger.IsAttached) throw;

                    // The failure result carries a null message list.
                    return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<HashSet<Guid>>>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
                }
            }
        }

        public _xxxxxxxxxxx__x__x_x_x_._x______xx___xxx_x____x _xxxx___x__x__xx_xxxxxxx(__x___x_x__x_x_xx_x_x_ instance, Guid thoughtId, __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ visibility)
        {
            // The access check runs before anything is loaded; a denied thought returns the early
            // result without reading storage.
            if (!____x___xx__xxxxxx___(instance, thoughtId, visibility))
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._x______xx___xxx_x____x>.__xxx_xxx___x______xx_();
            }

            // Requests the note detail with an Undefined type and no extra argument.
            __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ detail = ___xxxx_xx_xx__xx_x_xx_(instance, thoughtId, __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Undefined, null);

            if (detail == null)
            {
                // A thought with no detail yields empty text typed as MarkdownText instead of a
                // failure.
                return _xxxxxxxxxxx__x__x_x_x_._x______xx___xxx_x____x._xxxxx_xx___x_xx__x_x_("", __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.MarkdownText);
            }

            string text = "";
            // Text is read only when the blob reader's flag is set; otherwise the result keeps the
            // empty string. The StreamReader reads the reader's stream to the end using its
            // default encoding detection.
            using (var string_reader = _____xx__xxxxxx_x_x__xx.__x_xx_xxxx__xx__x__x(instance, detail))
            {
                if (string_reader._x_x_xxxx_____xx___xx__)
                {
                    using (var reader = new StreamReader(string_reader._x_xxxxx_xxx_x__xxx_x_))
                    {
                        text = reader.ReadToEnd();
                    }
                }
            }

            // When no type is recorded, a location ending with the transformed suffix is treated
            // as MarkdownText. This changes the detail object in place.
            if (detail.NoteType == __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Undefined && detail.Location.EndsWith(_x____xx_x__xx_xx__xxx_("{1\u0007", "+Ý\u0010<H°")))
            {
                detail.NoteType = __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.MarkdownText;
            }

            // Returns the text together with the note type, which may have been set just above.
            return _xxxxxxxxxxx__x__x_x_x_._x______xx___xxx_x____x._xxxxx_xx___x_xx__x_x_(text, detail.NoteType);
        }
    }
}
