/*
 * Holds the storage, queue, cache, path-resolver and connection dependencies for a partial service
 * class and uses them to gate work on the caller's session, store per-brain settings, read links
 * and notes, and bootstrap a new brain. Most public methods first check a flag on the session
 * taken from the context and return a failure result when it is off. Setting writes go through one
 * upsert method that records a change entry for every key except ThumbnailDate and then commits on
 * the context. Reads open a connection from the connection manager per call and dispose it before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using WelreLio._x_xxx__xx_xxx___.CoreStorage;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

namespace WelreLio._x_xxx__xx_xxx___ {
    public partial class ___xx_x_x_x_x_xxxxxx__x_ {
        private const int _xxxxxxx_xxxxx__x__xx_x = 5;
        public const int _x_x___x_xx___x_x__x__xx = 1024;
        public const int _____x_xxx_x_xx__xx_xx__ = 140;
        public const int ___x___x_x_x__x__x_x_x__ = 40;
        public const int _xxxx_x_x_x_x_x_____x = 1024;
        public const int ___x_____x_x_____xx_x_x = 1024;
        public const int ____x__x__x_xx_xxx_x_xxx = 4000;
        public const int _xx____xxx__x_xxxxx_x_ = 1024;
        public const int _x_x__xxx_x_xx_xx_____x_ = 1024;
        public const int _x__xx__xxx__xxx__x_x___ = 150;
        public const int _x__xx_xxxxx____x__xx_x = 50;
        public const int __x_xxxxxxxxx__x_xx_x_x = 20000000;
        public const int __xx_x_x_xx_xxx_x_xxx = 40320;
        private readonly ___x___xx_xx___x______x ___xx______xxxx__x__x_xx;
        private readonly ICoreBlobStore _x__x___x____x____xx_x_x;
        private readonly ICoreQueue __x_x__x__xx_xxx_xxx____;
        private readonly ICoreCache __xxxx___xxx_xxxx_xx____;
        private readonly IBrainFilePathResolverFactory ____xxxxxx_xx_xx_x___x_;
        private readonly __x_xx__xxxx_x_x_x_x_x__ _x_x_xxx_xxx_____x_x____;
        private readonly IBrainDataConnectionManager _xx_x_x__x___xx_____x_x;
        private _xxx_xx_xxxxx____x___x ____x_x__xxxxx__xx__xx_;

        /// <summary>
        /// Stores each dependency as given with no null checks, so a missing dependency only fails
        /// later when a method uses it.
        /// </summary>
        public ___xx_x_x_x_x_xxxxxx__x_(___x___xx_xx___x______x options, ICoreBlobStore blobStore, ICoreQueue queue, ICoreCache cache, IBrainFilePathResolverFactory filePathResolverFactory, __x_xx__xxxx_x_x_x_x_x__ service, IBrainDataConnectionManager connectionManager)
        {
            ___xx______xxxx__x__x_xx = options;
            _x__x___x____x____xx_x_x = blobStore;
            __x_x__x__xx_xxx_xxx____ = queue;
            __xxxx___xxx_xxxx_xx____ = cache;
            ____xxxxxx_xx_xx_x___x_ = filePathResolverFactory;
            _x_x_xxx_xxx_____x_x____ = service;
            _xx_x_x__x___xx_____x_x = connectionManager;
        }

        /// <summary>
        /// Transforms text character by character: a seed is built from the key, and each character
        /// is XORed with a value that depends on the seed and its position. Applying it twice with
        /// the same key gives back the input, because XOR with the same value undoes itself.
        /// </summary>
        private static string ___x_xx_x___x_x___xx_xx_(string text, string key)
        {
            // Adds the first four characters of the key, so the key needs at least four
            // characters; the sum is truncated to a char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % is applied before the ^, so each character is XORed with (seed + i*7) %
                // 255; for example, a seed of 100 at i = 2 gives 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Returns a failure result when the session flag is off; otherwise it runs the context
        /// store's generic operation for type T and returns a success result with no payload.
        /// </summary>
        public __xx____x__xxxx_xx_xxxx _xxx____xxxxx__xx_xxxx__<T>(___x_____x_xxxx__xxxxxxx context) where T : __xxx_xx________xx_x__xx
        {
            if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return ServiceResultBase<__xx____x__xxxx_xx_xxxx>._xxx_x_xx_xx_x_xx_x___x();
            }
            context._xxx__xx_x_x_x___x._xx__x_x_____xx_xx___<T>();
            return __xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
        }

        /// <summary>
        /// Any session without the base flag is refused. Roles other than PublicReader are allowed
        /// every access kind, while a PublicReader is checked separately for each access kind.
        /// </summary>
        private bool _x____xxx__xx__x_xxxxxx_(__x_x___x_xx__xxx__x_ session, Guid thoughtId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ access)
        {
            if (!session._x__x_x_x___x_x_xx_xx_xx)
            {
                return false;
            }
            if (session._xxx__xx___x__xxxx_x == _x_xxx__xxx_xxx__xxxxxx_.PublicReader)
            {
                if (access == _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_xxxx_xx_xxxxxxxxx__x)
                {
                    // For this access kind, the answer is whether the per-thought check for this
                    // session succeeds.
                    return _x_xxx_xx__x_x_x____xx_(session, thoughtId).Succeeded();
                }
                else if (access == _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.__x_xxxx_xx___x_x_xx____)
                {
                    return __xxxxx__xxx____x_xxxx(session, thoughtId).Succeeded();
                }
                else if (access == _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.____x_x_xx____x___x_x__x)
                {
                    // The flag was already checked at the top, so this branch always returns true.
                    return session._x__x_x_x___x_x_xx_xx_xx;
                }
                // Any access value not matched above ends here, with the value appended to the
                // exception message.
                throw new Exception($"{___x_xx_x___x_x___xx_xx_("ÝáóåÔÎÑÍ¥£î¦³\u0096\u0098\u0092\u009D b`auWS\u0011LF6(n{", "")}{access}");
            }
            return true;
        }

        /// <summary>
        /// Sets up a brain in a fixed order: register the session with the connection manager,
        /// normalize and store the name, create the first thought, make it the home thought, then
        /// run the final step. The home thought must be set after creation because it needs the new
        /// thought's Id. The result of the naming call is ignored.
        /// </summary>
        public __xx____x__xxxx_xx_xxxx ____xxx___x__xx_x_xx_x_x(___x_____x_xxxx__xxxxxxx context, string brainName)
        {
            _xx_x_x__x___xx_____x_x.___xxx__x____xx_xxxxxxx(context.__x_xx_x__xxxxxx_xxx_xx);
            brainName = __x_xxxxx__xxx__x_____._x_xx_xx_x__x_xx____x(brainName);
            ___xxx_xxxxx_x_____xxxx_(context, brainName);
            __x_x_xx_x_x__x_xxxx_x_x created = ___x_xxx__xx_xxxx(context, brainName, null, __x_xx____x_xx__x_xx_._x___xx__xxxx__x_x__xxx, __x_xx_____x___xx_x____x.Normal, default, default);
            __x_xxx_xxxx_xx_xx_xxxxx(context, created.Thought.Id);
            _x__x_xxxx__x_x_x_x_x___(context);
            return __xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
        }

        /// <summary>
        /// Loads the brain for the session and combines the session's value with the brain's
        /// BrainSettings.
        /// </summary>
        private __x__x_xxxxx_x__x__x_xx._xxx__xx____xxx_xxx_xxx_ _x_xx_xxxxxx_xxxxx_(__x_x___x_xx__xxx__x_ session)
        {
            _x_x_xxx___xxxxxxxxxxx brain = ___x_x_x__xxx_x_xx_x__x_(session);
            return __x__x_xxxxx_x__x__x_xx._xxx__xx____xxx_xxx_xxx_._xxx___xx_xx__xx_____x__(session._x__x__xxxxxxxxxx_x, brain.BrainSettings);
        }

        /// <summary>
        /// Inserts or updates one setting and returns silently if the session flag is off. The
        /// setting Id is derived from the context's id and the key, so each key maps to one record
        /// per brain and repeated calls update that record rather than adding new ones.
        /// </summary>
        public void ____xxxxx__x_xxx__x_x__(___x_____x_xxxx__xxxxxxx context, BrainSettingKey key, string value)
        {
            __x_x___x_xx__xxx__x_ session = context.__x_xx_x__xxxxxx_xxx_xx;
            if (!session.__xx____x_xx_xxx__xxx___)
            {
                return;
            }
            Guid settingId = _x__xxx____xx________xx_.___x___x_xx_x_xx___x__x(context.___x_x__xxxxx_x_x__xxx_, key);
            _x__xxx____xx________xx_ setting = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<_x__xxx____xx________xx_>(settingId);
            if (setting != null)
            {
                string oldValue = setting.Value;
                setting.Value = value;
                context._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<_x__xxx____xx________xx_>(setting, true, false);
                // On update, the change entry records both the previous and new values, except for
                // keys excluded below.
                if (____x_xxxx__xx_xx___x_x_(key))
                {
                    ___xxxxx_xxx___x__xxx(context, setting, _xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ChangedSetting, oldValue, setting.Value);
                }
            }
            else
            {
                // When no record exists yet, a new setting is built for the same key and added.
                // Its change entry is marked Created and has no old value.
                setting = _x__xxx____xx________xx_.__x_xxx___xx_xx_x_(context.___x_x__xxxxx_x_x__xxx_, key);
                setting.Value = value;
                context._xxx__xx_x_x_x___x._xx_xxxxx____xx__x__x__<_x__xxx____xx________xx_>(setting);
                if (____x_xxxx__xx_xx___x_x_(key))
                {
                    ___xxxxx_xxx___x__xxx(context, setting, _xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.Created, null, setting.Value);
                }
            }
            // Both the update branch and the insert branch end with this call on the context.
            context.____xxxx__x__x____x_x_x.__x_x__x__xxxx_xx__xx_x_();
        }

        /// <summary>
        /// ThumbnailDate is the only key that produces no change entry; every other key returns
        /// true.
        /// </summary>
        private bool ____x_xxxx__xx_xx___x_x_(BrainSettingKey key)
        {
            if (key == BrainSettingKey.ThumbnailDate)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Renames the brain: it normalizes the name, stores it as the BrainName setting, runs a
        /// follow-up step, then makes two more calls on the same context member that the upsert
        /// also uses.
        /// </summary>
        public __xx____x__xxxx_xx_xxxx ___xxx_xxxxx_x_____xxxx_(___x_____x_xxxx__xxxxxxx context, string name)
        {
            if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return ServiceResultBase<__xx____x__xxxx_xx_xxxx>._xxx_x_xx_xx_x_xx_x___x();
            }
            name = __x_xxxxx__xxx__x_____._x_xx_xx_x__x_xx____x(name);
            ____xxxxx__x_xxx__x_x__(context, BrainSettingKey.BrainName, name);
            __x_xx_xx_x__x_x__x____(context);
            context.____xxxx__x__x____x_x_x.__x_x__x__xxxx_xx__xx_x_();
            context.____xxxx__x__x____x_x_x._xx____xxx___x__x___x_();
            return __xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
        }

        public __xx____x__xxxx_xx_xxxx __x_xxx_xxxx_xx_xx_xxxxx(___x_____x_xxxx__xxxxxxx context, Guid thoughtId)
        {
            if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return ServiceResultBase<__xx____x__xxxx_xx_xxxx>._xxx_x_xx_xx_x_xx_x___x();
            }
            // The home thought is stored as the Guid's string form in the generic string-valued
            // setting.
            ____xxxxx__x_xxx__x_x__(context, BrainSettingKey.HomeThoughtId, thoughtId.ToString());
            return __xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
        }

        /// <summary>
        /// Reads notes for a thought through a reader built on a fresh connection. A PublicReader
        /// always gets restrictToPublic set to true, whatever the caller passes. The fourth reader
        /// argument is always false.
        /// </summary>
        public __xxxxx_xxxxxxx_xx_xxx_ ___xx_x_x__x___x__x_xxx_(__x_x___x_xx__xxx__x_ session, Guid thoughtId, bool flagA, bool flagB, bool restrictToPublic, bool flagD)
        {
            if (!session._x__x_x_x___x_x_xx_xx_xx)
            {
                return ServiceResultBase<__xxxxx_xxxxxxx_xx_xxx_>._xxx_x_xx_xx_x_xx_x___x();
            }
            if (session._xxx__xx___x__xxxx_x == _x_xxx__xxx_xxx__xxxxxx_.PublicReader)
            {
                restrictToPublic = true;
            }
            __x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x notes;
            using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(session))
            {
                ___x___x_xxxx_xx__x___x_ reader = new ___x___x_xxxx_xx__x___x_(session._x__x__xxxxxxxxxx_x, connection);
                notes = reader.__xx______x___x__x__xxx_(thoughtId, flagA, flagB, false, restrictToPublic, flagD);
            }
            // The connection is disposed before the notes are wrapped into the result.
            return __xxxxx_xxxxxxx_xx_xxx_._x_x_xxxx__x____x_x____x(notes);
        }

        /// <summary>
        /// Collects the Ids of thoughts linked to the given thought, filtered by three relation
        /// kinds. Each kind has its own include flag.
        /// </summary>
        public _x_xxx_x_x__xxx_x_xx____<HashSet<Guid>> _xx___x____xxx_xxx_xxx_x(__x_x___x_xx__xxx__x_ session, Guid thoughtId, bool includeFirstKind, bool includeSecondKind, bool includeThirdKind)
        {
            if (!session._x__x_x_x___x_x_xx_xx_xx)
            {
                return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<HashSet<Guid>>>._xxx_x_xx_xx_x_xx_x___x();
            }
            using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(session))
            {
                try
                {
                    HashSet<Guid> result = new HashSet<Guid>();
                    foreach (___xxx__xx_x_x_x_xxxx_x link in connection.__xxxx_xx_x_xx_xx_x__x_x(thoughtId))
                    {
                        Guid otherId;
                        __x_xx____x_xx__x_xx_ relation;
                        // A link can list the thought on either side. When it is side B, the other
                        // end is side A, and the stored relation is first passed through the
                        // static conversion before comparing. When it is side A, the stored
                        // relation is used as is.
                        if (link.ThoughtIdB == thoughtId)
                        {
                            otherId = link.ThoughtIdA;
                            relation = ___xxx__xx_x_x_x_xxxx_x.____________xxx__xx_xx_x(link.Relation);
                        }
                        else
                        {
                            otherId = link.ThoughtIdB;
                            relation = link.Relation;
                        }
                        // The & on two bools evaluates both sides but gives the same result as &&.
                        // A link whose relation matches none of the three enabled kinds is
                        // skipped.
                        if (relation == __x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x & includeFirstKind)
                        {
                            // The HashSet keeps each other thought once, even when several links
                            // reach it.
                            result.Add(otherId);
                        }
                        else if (relation == __x_xx____x_xx__x_xx_._xx____xx_xx__x___x_ & includeSecondKind)
                        {
                            result.Add(otherId);
                        }
                        else if (relation == __x_xx____x_xx__x_xx_.____x__x___xxxxx__x__x_ & includeThirdKind)
                        {
                            result.Add(otherId);
                        }
                    }
                    return _x_xxx_x_x__xxx_x_xx____<HashSet<Guid>>._xx_xxx_x_xx_x__x____x_(result);
                }
                catch (Exception ex)
                {
                    // On any failure, the exception is logged with code 0x103. It is rethrown only
                    // when a debugger is attached; otherwise an error result with a null message
                    // list is returned.
                    __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("ß\u009BÏ", ""), new object[] { ex }), 0x103);
                    if (Debugger.IsAttached)
                        throw;
                    return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<HashSet<Guid>>>.CreateError((List<string>)null);
                }
            }
        }

        /// <summary>
        /// Returns a note's text and type after the access check. A thought with no note gives
        /// empty text typed as MarkdownText.
        /// </summary>
        public _x_x__xx_x__xxx_x___x_ __x_x__x_x__xxxx_xx_x__(__x_x___x_xx__xxx__x_ session, Guid thoughtId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ access)
        {
            if (!_x____xxx__xx__x_xxxxxx_(session, thoughtId, access))
            {
                return ServiceResultBase<_x_x__xx_x__xxx_x___x_>._xxx_x_xx_xx_x_xx_x___x();
            }
            // The note is looked up with type Undefined.
            _x___x___x_xxxx__xxxx__ note = _x____xxx_x_____x___x_x(session, thoughtId, __xxx_____xxx_xxx_x_x___.Undefined, default);
            if (note == null)
            {
                return _x_x__xx_x__xxx_x___x_.____xx___x__x____xxxxxx("", __xxx_____xxx_xxx_x_x___.MarkdownText);
            }
            string text = "";
            using (___x__xxx_x__xxx_xx__xx blob = _x__x___x____x____xx_x_x.___xx_______xxx_xx_xxx__(session, note))
            {
                // Text stays empty when the blob reports its flag as false, so a missing blob and
                // an empty blob return the same text.
                if (blob._______xxxxxx__xx__xx_)
                {
                    using (StreamReader reader = new StreamReader(blob._xx_x_xxx__xx____xxxxxx_))
                    {
                        text = reader.ReadToEnd();
                    }
                }
            }
            // A note whose type is 0 and whose location ends with the given suffix is reported as
            // MarkdownText. Only the object held here is changed; this method makes no save call.
            if (note.NoteType == 0 && note.Location.EndsWith(___x_xx_x___x_x___xx_xx_("\u009D×¥", "Tx\u001CÊ\u0010y`QÀK\u001B")))
            {
                note.NoteType = __xxx_____xxx_xxx_x_x___.MarkdownText;
            }
            return _x_x__xx_x__xxx_x___x_.____xx___x__x____xxxxxx(text, note.NoteType);
        }
    }
}
