/*
 * Handlers that bring one item in line during synchronization, each through the same override of
 * the base class's method. The generic deleted-item handler returns early if a check on the item's
 * Id succeeds or no related record is found. Otherwise it logs, stamps the item's
 * SyncUpdateDateTime, saves it, passes the related record to the context and queues an entry
 * holding two formatted texts and the item. Its subclasses differ only in how the label inside the
 * first text is built. EntryTypeSyncHandler checks an entry's TypeId and may clear it or link it
 * through a service. If anything changed it saves or notifies through the context and queues one
 * formatted message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio.Client;
using WelreLio.Client.Synchronization;
using WelreLio.Sys;

namespace WelreLio.___xx__xxx____xx_xxx___._xxx_xxxx__xx_x_x_____x_.SyncHandlers
{
    /// <summary>
    /// Subclasses supply only GetItemLabel; the base override does all checks, saving and queueing.
    /// </summary>
    internal abstract class DeletedItemSyncHandler<T> : ___x_x_______x__x___x___<T> where T : _x___x__xxx_xx_x____xx__
    {
        /// <summary>
        /// Created once per closed generic type, since a static field in a generic class is not
        /// shared across type arguments.
        /// </summary>
        private static readonly ILogger
            Log = ___x__xx_x_____x__x_x.GetLogger(Unscramble("", "Õª\u0090N"));

        /// <summary>
        /// Its result becomes the second argument of the first formatted text queued by the base
        /// override.
        /// </summary>
        protected abstract string GetItemLabel(___x_____x_______x__x context, T item);


        public override void __x_xx__xx_x__xxx___x___(___x_____x_______x__x context, T item)
        {
            // If this check on the Id returns true, nothing is logged, saved or queued.
            if (context._x_xxx_x____x_xx__xxx_._________xxx_xx___x__xx_<T>(item.Id))
            {
                return;
            }

            // The lookup uses the item's own Id as key; the result is later handed back to the
            // context and is not read here.
            var relatedRecord = context._x_xxx_x____x_xx__xxx_
                .__x_x_xx_____xx_x____x<_x_____x__x_x______xxxxx>(item.Id);

            // Without a related record the item is left unchanged.
            if (relatedRecord == null)
            {
                return;
            }

            Log._x_x__xxx_x___x_x______x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(typeof(T).Name,
                Unscramble("\u0002", "ÀF_»Ó\u0015"),
                $"{item.Id}",
                Unscramble("\r\\Z1i1w\n\n\u0001\u0011\tõçáó", "\u0097Ú.\u008C®"))), 31);

            // Set before the save so the saved item carries the new UTC time.
            item.SyncUpdateDateTime = DateTime.UtcNow;

            // Both flags are passed false, whereas EntryTypeSyncHandler passes true for the first
            // when it saves an entry.
            context._x_xxx_x____x_xx__xxx_._x____xxxxxx____xxxxx___<T>(item, false, false);

            // Runs after the item has been saved, so the two context calls happen in this order.
            context._x_xxx_x____x_xx__xxx_._xx_xxx_xx__xxx___x____(relatedRecord);

            // The queued entry pairs a text formatted with the type name and label, a second text
            // formatted with the type name only, and the item itself.
            context._x__x_x____x______x__xxx.Add(new _x__xxxx_xx_______x__x_x
            {
                _x_xx_x___xx_x____x__ =
                    _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        Unscramble("\u0013?\u0011\r:\u0014õíèäôÐÒ\u009Cð®±¯¹µ\u0087¾\u009E\u0095btzzrFyYWM2\t1(\u0001\u001B\u0019\u0007\nìãý", "»§ã\u0010sk"),
                        new string[]
                        {
                            typeof(T).Name,
                            GetItemLabel(context, item)
                        }),
                ___xx_xx_x_xx_xx_____ = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                    Unscramble("ÚÄØÒó¯¼ª±¯\u008D\u009F\u008B×HfywqMOfV-%=!3\r\u000F=\u0017\u0011áÉñèÁÛÙÇÊ¬£½", "\u0019Ô{5Áw-ù\u0014"),
                    new string[] { typeof(T).Name }),
                __x_________xx__xxxx = item
            });
        }

        /// <summary>
        /// XORs each character with a mask built from a seed, so running it again with the same key
        /// restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the first four key characters. For example, key characters
            // 65, 66, 67 and 68 give a seed of 266.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, the mask is (seed + 7i) mod 255. With seed 266,
                // position 0 gets mask 11 and position 1 gets 18. The mask stays between 0 and
                // 254, so only the low eight bits change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        protected DeletedItemSyncHandler()
        {

        }


    }

    /// <summary>
    /// Builds its label from the injected service's result, treating the entry as an
    /// IAttachmentSource.
    /// </summary>
    internal sealed class DeletedEntrySyncHandler : DeletedItemSyncHandler<_xxxx__xxx__xxxxxxx_x>
    {
        private readonly _xxx_x__xx__xxx_xx____x _labelService;

        public DeletedEntrySyncHandler(_xxx_x__xx__xxx_xx____x service)
        {
            _labelService = service;
        }

        /// <summary>
        /// Only the Item part of the service's returned value is used as the label.
        /// </summary>
        protected override string GetItemLabel(___x_____x_______x__x context, _xxxx__xxx__xxxxxxx_x item)
        {
            return
                _labelService.__x_xxx____xxx_x_xx_____(context._xx_xx___xx__x__xx_xx__x,
                    (IAttachmentSource)item).Item;
        }

    }

    /// <summary>
    /// Uses the item's Name directly and needs no service.
    /// </summary>
    internal sealed class DeletedNamedItemSyncHandler : DeletedItemSyncHandler<____x_______xxx_x_x__xxx>
    {
        protected override string GetItemLabel(___x_____x_______x__x context, ____x_______xxx_x_x__xxx item)
        {
            return
                item.Name;
        }
    }

    /// <summary>
    /// Same label logic as DeletedEntrySyncHandler, applied to a different item type.
    /// </summary>
    internal sealed class DeletedAttachmentSyncHandler : DeletedItemSyncHandler<___xx_____x_xxxx__xxxx__>
    {
        private readonly _xxx_x__xx__xxx_xx____x _labelService;

        public DeletedAttachmentSyncHandler(_xxx_x__xx__xxx_xx____x service)
        {
            _labelService = service;
        }

        protected override string GetItemLabel(___x_____x_______x__x context, ___xx_____x_xxxx__xxxx__ item)
        {
            return _labelService.__x_xxx____xxx_x_xx_____(context._xx_xx___xx__x__xx_xx__x, (IAttachmentSource)item).Item;
        }
    }

    /// <summary>
    /// Runs only for entries that have a TypeId and derives no other work from them.
    /// </summary>
    internal sealed class EntryTypeSyncHandler : ___x_x_______x__x___x___<_xxxx__xxx__xxxxxxx_x>
    {
        private static readonly ILogger Log = ___x__xx_x_____x__x_x.GetLogger(Unscramble("", "n©oI\u001DV"));

        private readonly _xxx_x__xx__xxx_xx____x _service;

        public EntryTypeSyncHandler(_xxx_x__xx__xxx_xx____x service)
        {
            _service = service;
        }

        /// <summary>
        /// Three branches run in turn: an entry kind not allowed to have a type, a failed check on
        /// the type Id, and a missing lookup result that a link attempt tries to repair.
        /// </summary>
        public override void __x_xx__xx_x__xxx___x___(___x_____x_______x__x context, _xxxx__xxx__xxxxxxx_x entry)
        {
            Guid typeId;

            var storedTypeId = entry.TypeId;

            // With no TypeId there is nothing to check, so the entry is left unchanged.
            if (storedTypeId == null)
            {
                return;
            }
            else
            {
                typeId = storedTypeId.Value;
            }

            bool changed;
            bool saveEntry;

            // Both flags start false. The first two branches set both true, a successful link sets
            // only changed, and a failed link leaves both false.
            changed = (saveEntry = false);

            // Only Indexed and TypeOnly entries may keep a TypeId; for any other kind the TypeId
            // is cleared without checking it.
            if (entry.Kind != __x______x___xxxx__x_x_x.Indexed &&
                entry.Kind != __x______x___xxxx__x_x_x.TypeOnly)
            {
                Log._x_x__xxx_x___x_x______x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string
                        .Concat(new string[]
                        {
                            Unscramble("\u001A+t<+\u001Cí··«·×Õháâid|jpeqf{KQRZBQDGy@1!5%\tùññþõÿ²²¶¸¸¥¹á¹Àæ»", "ìÅ`Ã\u00ADó\u0004/{"),
                            $"{entry.Id}",
                            Unscramble("%dri\u0001|VFXd\u0002\u0016y", "is`Ç\u00817"),
                            $"{typeId}",
                            Unscramble("'2{US\u000E\\Hc#\"x1\t\u0019T\u0014ä©ÛþðÁ\u008CýÕ³¥®ºý\u008B\u0099Ò\u00ADxxj8=pRB\\`\u000E\nu+\n\u0006\u001DX\u001Dã\u00ADçþÖ\u0089ÄØ\u009E«¹¿¶Ï", "\u0081HùGÃ²\u00941")
                        })),
                    39);

                // default for the nullable Guid is null, so the entry loses its type link.
                entry.TypeId = (storedTypeId = default);

                changed = (saveEntry = true);
            }
            else if (!context._x_xxx_x____x_xx__xxx_._xx_xx__xxxxx_xx______xx<_xxxx__xxx__xxxxxxx_x>(typeId))
            {
                Log._x_x__xxx_x___x_x______x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string
                        .Concat(new string[]
                        {
                            Unscramble("\u001Bt3y9.¤ô÷ôìò¡Ø¯ì¨¥Õ·i|kapme¨È¡£§¢4r.4,|=º¶±x¼»¤à¼¾¿¡SS¥¶©§ð¯»ÕÙýÙðëΤìê³Öíî\u001Fp", ""),
                            $"{entry.Id}",
                            Unscramble("L5xNçèÇ~l?·»¯ö¤óëëðîîäûåÜìÞïØÚÍ\u009Aß¯â¦¯c3!?s}@3#!", "çI!c°½\r¶Áè\u009F"),
                            $"{typeId}",
                            Unscramble("C\u0017b\u001A¯ðåë\u0001rç±\u009Fáù¨¼Âæ¸©¯Ó", "")
                        })), 52);

                // Same outcome as the kind branch: the TypeId is cleared and the entry will be
                // saved.
                entry.TypeId = (storedTypeId = default);
                changed = (saveEntry = true);

            }
            else if (context._x_xxx_x____x_xx__xxx_.__xx_x____xxxx_x__xxxxx_(typeId,
                         entry.Id) == null)
            {
                Log._x_x__xxx_x___x_x______x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string
                            .Concat(new string[]
                            {
                                Unscramble(",\u0017éøóóÖ\u0089", ""),
                                $"{entry.Id}",
                                Unscramble("YèæýµÈÚÚÔ\u0098ö\u0082í", ""),
                                $"{typeId}",
                                Unscramble("ðÃ\u0088\u0084\u008C sfpnF\nXK\u001F(\"t\u0017\u000B\u0007\u001BW\nê¬çòÄ\u0088ûÏÍ¡åò\u0098À«\u0087\u009B\u0097$\u007F}9TOK\u0015h::4x(\u000F\u0001\u0018[àì°ôìÀÍÇß¥æ", "µ?mz\u0086I")
                            })),
                    65);

                // Asks the service to link the entry Id to a single type Id, using the TypeObject
                // value, through a different context member.
                var linkResult =
                    _service._x_x__xx___xxx__xxxx__xx(context._xxx__x__xx_x___xxx__xx_,
                        new List<Guid> {typeId},
                        entry.Id,
                        _xxx__x_x_xx_x__x____x_.TypeObject
                    );

                if (linkResult._xx_x_xxxx__x_x_xxx_x__())
                {
                    // The entry itself is not saved here, but the notification steps below still
                    // run.
                    changed = true;
                    saveEntry = false;
                }
                else
                {
                    // On failure the errors are joined into the log message, and because changed
                    // stays false, no further steps run.
                    Log.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string
                            .Concat(new string[]
                            {
                                Unscramble("ò¬¢¸ú\u0082\u009A\u008A\u0097\u0089lc}:GIFZX k46\u0012G:\u001D\u0013öíùì¿", ":u¢l\u0094ï\u008Beí"),
                                $"{entry.Id}",
                                Unscramble("¦ìúÿ\u0082ýÉÇÛå", "úôï¦ç"),
                                $"{typeId}",
                                Unscramble("îñïä¯ø\u008A¶¤\u0097{¥cmmjfF\nNH\u001D*)p", "ly\u0090Å.w'në"),
                                string.Join(Unscramble("þ\u0099Ì", "NæÄä3!e#\r+e§\u0015"), linkResult.Errors)
                            })), 76);
                }
            }

            if (changed)
            {
                if (saveEntry)
                {
                    // This save passes true for the first flag, unlike the base deleted-item
                    // handler.
                    context._x_xxx_x____x_xx__xxx_._x____xxxxxx____xxxxx___<_xxxx__xxx__xxxxxxx_x>(
                        entry,
                        clearChildrensSyncUpdateDateTime: true,
                        updateParentKind: false);
                }

                // Runs whether or not the entry was saved, as long as something changed.
                context._xxx_xx_x____xx_x_x_x_.__x_x___xx__x_x_xxx_x_x_(entry.Id);

                // Called after the Id is passed on, keeping this order of the two calls.
                context._xxx_xx_x____xx_x_x_x_._x_xxxx_x_xxxx_x__xxx_x_();

                // Queues one formatted message; the arguments 0 and false are passed as they
                // stand.
                context._xxxx__x___xx__xx_____x_.Add(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                    Unscramble("\\~RL}U6,7%7\u0011\u0015]3ïþîúôÀÿÚÖµ\u00A0¦¡\u0088\u009A\u009A\u0094", "nM\u0083Ø#g\u0017?Nml"),
                    0,
                    false));

            }
        }

        /// <summary>
        /// Duplicate of the base class's helper, with the same XOR mask rule, which this class
        /// needs because it does not derive from that class.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
