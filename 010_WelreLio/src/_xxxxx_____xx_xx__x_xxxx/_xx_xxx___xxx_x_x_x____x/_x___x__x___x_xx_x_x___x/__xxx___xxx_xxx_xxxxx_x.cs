/*
 * Defines a generic check and four classes built on a shared base. The check repairs an entity
 * whose Id fails a store test but matches a record of another type: it stamps the entity's sync
 * time, passes the entity and the record to store calls, and logs a repair entry. Three subclasses
 * only supply the label shown in that entry: two ask the injected patcher through an
 * IAttachmentSource cast, and one uses Name. A separate check validates an item's TypeId as a
 * parent link. It either clears the link and flags the item for removal, or asks the patcher to
 * add the missing link, then reports the change through context calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._x___x__x___x_xx_x_x___x;
using WelreLio._xxxxx_____xx_xx__x_xxxx.__x____x______x_xx_xxx;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._x_x_xx____xx__xx___x_;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._x___x__x___x_xx_x_x___x
{
    /// <summary>
    /// Labels items by asking the patcher, given a value from the context, for a result whose Item
    /// is the label; the item is cast to IAttachmentSource, so an item that does not implement it
    /// makes the cast throw.
    /// </summary>
    sealed class __xxx___xxx_xxx_xxxxx_x : ___x__xxx_xx__x_x_xxxx<_xxx_x__x_x_x_____xx__x>
    {
        readonly _____x_xx_____x_x_xx___ _patcher;

        public __xxx___xxx_xxx_xxxxx_x(_____x_xx_____x_x_xx___ patcher)
        {
            _patcher = patcher;
        }

        protected override string GetItemLabel(_xxx_xx_xx_xx___xx_x_x__            context, _xxx_x__x_x_x_____xx__x                item)
        {
            return _patcher.__x_xxx_xxx____xxx_x_xx(context.__x__xxx_x_xx_xx_x___, (IAttachmentSource) item).Item;
        }

    }

    /// <summary>
    /// Labels items by their Name alone, so it needs no patcher.
    /// </summary>
    sealed class __x____xx_xx_____xxx_x__ : ___x__xxx_xx__x_x_xxxx<_x____x____x_xx_x___x_xx>
    {
        protected override string GetItemLabel(_xxx_xx_xx_xx___xx_x_x__            context, _x____x____x_xx_x___x_xx                item)
        {
            return item.Name;
        }

    }

    /// <summary>
    /// Same patcher-based labelling as the first label class, applied to a different item type.
    /// </summary>
    sealed class _xx_xx_______x______ : ___x__xxx_xx__x_x_xxxx<___xxxx___x_x_xxx_x__x__>
    {
        readonly _____x_xx_____x_x_xx___ _patcher;

        public _xx_xx_______x______(_____x_xx_____x_x_xx___ patcher)
        {
            _patcher = patcher;
        }

        protected override string GetItemLabel(_xxx_xx_xx_xx___xx_x_x__            context, ___xxxx___x_x_xxx_x__x__                item)
        {
            return _patcher.__x_xxx_xxx____xxx_x_xx(context.__x__xxx_x_xx_xx_x___, (IAttachmentSource) item).Item;
        }

    }

    sealed class _x_x_x_xxxx__x_xx__xxx_ : _xx__x_x_xx_x_x_xx____x<_xxx_x__x_x_x_____xx__x>
    {
        readonly _____x_xx_____x_x_xx___ _patcher;

        public _x_x_x_xxxx__x_xx__xxx_(_____x_xx_____x_x_xx___ patcher)
        {
            _patcher = patcher;
        }

        /// <summary>
        /// Validates the item's TypeId as a parent reference; three cases are tried in order and
        /// only the first that matches applies: a disallowed Kind, a parent that fails the store
        /// check, or a missing parent-item link, which is added through the patcher.
        /// </summary>
        public override void __x____x_xxxxxx__xxx_x_(_xxx_xx_xx_xx___xx_x_x__ context, _xxx_x__x_x_x_____xx__x attachment)
        {
            var typeId = attachment.TypeId;
            // Items with no TypeId have no parent to check and are left unchanged.
            if (!typeId.HasValue)
                return;

            typeId = attachment.TypeId;
            Guid parentId = typeId.Value;
            Boolean changed = false;
            Boolean remove = false;

            // Only the two listed kinds may carry a TypeId; an item of any other kind gets TypeId
            // cleared with changed and remove both true.
            if (attachment.Kind != _x_xxx_x_x__x_xx_x_x_xx.Item && attachment.Kind != _x_xxx_x_x__x_xx_x_x_xx.___xxxx_xxxx_x___xx_xx___x)
            {
                Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode(")ìäçþÈÓ\u008E", "") + String.Format("{0}", ((_x_x__xx_x_x__xx_x_x_) attachment).Id) + Decode("", ",â²ò\u009AÒ") + String.Format("{0}", parentId) + Decode("", "@\u0018\u0085ÄÜ&ø\u0097½#´cßâaë\u0083"), Array.Empty<object>()), 39);
                typeId = null;
                attachment.TypeId = typeId;
                changed = true;
                remove = true;
            }
            else if (!context._x_____x_x_xxx___xx___._xx_x_xx_x_xx_____xxxx_<_xxx_x__x_x_x_____xx__x>(parentId))
            {
                // Reached when the kind is allowed but the store call for parentId returns false;
                // the item is handled the same way as a disallowed kind.
                Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("", "Ìô@X\u0006nÎ\u0016wñ[ß") + String.Format("{0}", ((_x_x__xx_x_x__xx_x_x_) attachment).Id) + Decode("", "4\u0013\u009FV×~ë±ËÖÛÛ\t") + String.Format("{0}", parentId) + Decode("²\u0085ÎÆÎá¼§³ý°\u0092\u0082\u009C!knxsK_\u0012[%g(:)\r\u000E_X+ÿýñ»ëí\u0090À×©\u00A0ó¸\u0084È\u009C\u0093\u0089%x|:O]CZ\u0013", "ÄxhøW"), Array.Empty<object>()), 52);
                typeId = null;
                attachment.TypeId = typeId;
                changed = true;
                remove = true;
            }
            else if (context._x_____x_x_xxx___xx___.___xxx_x_xxxxx__xx___xx(parentId, ((_x_x__xx_x_x__xx_x_x_) attachment).Id) == null)
            {
                // Reached when the parent passes but the lookup of parent and item Id returns
                // null; instead of clearing, the code asks the patcher to add the item under a
                // one-element parent list.
                Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("'\u0012îýèþé\u0084", "\n«\n³®") + String.Format("{0}", ((_x_x__xx_x_x__xx_x_x_) attachment).Id) + Decode("o><\u0017K&\0ðâ®ÜØ\u0083", "") + String.Format("{0}", parentId) + Decode("»¾ÇÙÇ\u009Aµ\u00A0ª¤¸Ä\u0082\u0081Ùog/ZtJ@\u0012M/g:=9C>\u0008\u0008\u001A¨\u00ADÕ»îÀÞÜ\u009E±£ó®\u0089\u008DÏ¢\u0084ui3mHDC\u0016_!k1+\u0005\u0006\u001A\u0010\u0018\u00AD", "âXC\u0019vaLd"), Array.Empty<object>()), 65);
                ____xx_x_x_xxxx___xxx<List<Guid>> addResult = _patcher._xxx_x_xx__xxxxx____xx(context._xxx_x___x____x__xxx_, new List<Guid> { parentId }, ((_x_x__xx_x_x__xx_x_x_) attachment).Id, _x_xxx__xxxx__xx__x_x__x.Attachment);
                // On success the item counts as changed but is kept, so remove stays false.
                if (addResult.___x_x_x_______x_x_x_x__())
                {
                    changed = true;
                    remove = false;
                }
                else
                {
                    // On failure nothing is flagged, so the finishing block below is skipped and
                    // only the joined error list is logged.
                    Logger._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("¯\u0083\u009F\u0093 d|p}WC^V\u001F ,=7\u0007\rP\u0011\u0011÷¬ÇòÎÝÈÞÉä", "") + String.Format("{0}", ((_x_x__xx_x_x__xx_x_x_) attachment).Id) + Decode("", "AÙ\u0001I%z\nC8õ©Pá") + String.Format("{0}", parentId) + Decode("8=aY@V2}n", "<áî\tB¦\u00AD\u001C\u00ADÉ") + String.Join(Decode("£ö±", "lzÔÇ5OÌ³È\u009F\u00083"), addResult.Errors), Array.Empty<object>()), 76);
                }
            }

            // Runs only when a branch changed the item; remove decides whether the store call with
            // flags true, true, false runs before the follow-up calls.
            if (changed)
            {
                if (remove)
                    context._x_____x_x_xxx___xx___.__________x__xx_xxxxxxx<_xxx_x__x_x_x_____xx__x>(attachment, true, true, false);

                // Every change, kept or removed, passes the item's Id to these two calls in this
                // order and then adds one text entry.
                context._xxxx___xxxx_xxxx_xx___._xx_xx_x_xx___x_xx_xx_(new[] { ((_x_x__xx_x_x__xx_x_x_) attachment).Id });
                context._xxxx___xxxx_xxxx_xx___.___xx__xx_xxxx__xx_x();
                context._x_____xxx_xx_____x_x___.Add(_x_x_xx___xxx_x_x_x___.GetText(Decode("", ""), 0, false));
            }
        }
        /// <summary>
        /// Character-wise XOR: the seed is the sum of the key's first four characters, and
        /// character i is XORed with (seed + 7i) mod 255, so for seed 400 the character at index 2
        /// is XORed with 414 mod 255 = 159; applying it twice with the same key restores the input.
        /// </summary>
        static String Decode(String encoded, String key)
        {
            Char seed = (Char) (key[0] + key[1] + key[2] + key[3]);
            Char[] chars = encoded.ToCharArray();
            for (Int32 i = 0; i < chars.Length; i++)
                chars[i] = (Char) (chars[i] ^ ((seed + i * 7) % 255));
            return new String(chars);
        }

        /// <summary>
        /// One logger shared by all instances, created once when the type initializes.
        /// </summary>
        static readonly ILogger Logger = _x____xxxx_xxxx__x___.GetLogger(Decode("ýØÒü·\u00ADº´Ï«\u0080\u0084\u0098+Hrn@aABX#9;-\u0019I:\u0014\u000Fèù¿ÑñÐÌØÒ¦\u009D©§»¡\u008D\u0087\u009BKgdryWEGC\u0015)<=", "ÁÄ\u008F\u0093rE"));
    }

    /// <summary>
    /// Base check that subclasses specialise only by supplying a label; T must derive from the
    /// constrained base type.
    /// </summary>
    internal abstract class ___x__xxx_xx__x_x_xxxx<T> : _xx__x_x_xx_x_x_xx____x<T> where T : _xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x
    {
        protected abstract String GetItemLabel(_xxx_xx_xx_xx___xx_x_x__ context, T item);

        /// <summary>
        /// Returns early when the store call for T and the Id returns true, or when no record of
        /// the other type exists under the same Id; only otherwise does it repair.
        /// </summary>
        public override void __x____x_xxxxxx__xxx_x_(_xxx_xx_xx_xx___xx_x_x__ context, T entity)
        {
            if (context._x_____x_x_xxx___xx___._______xxx__x__x_x____xx<T>(((_x_x__xx_x_x__xx_x_x_) entity).Id))
                return;
            

            _xx_xxxx___xx_x____xxx_._x_xx_x_x____xxxxx___xx_ existingRecord = context._x_____x_x_xxx___xx___.___xxx_xx_x_x_xx__x_x_x_<_xx_xxxx___xx_x____xxx_._x_xx_x_x____xxxxx___xx_>(((_x_x__xx_x_x__xx_x_x_) entity).Id);
            if (existingRecord == null)
                return;

            Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(typeof(T).Name + Decode("¢", "aÝxÊqÖ") + String.Format("{0}", ((_x_x__xx_x_x__xx_x_x_) entity).Id) + Decode("", "ù\u00A0Ü?¢r_åCN"), Array.Empty<object>()), 31);
            // The sync time is set to UtcNow before the entity goes to the store call, so that
            // call receives the new stamp.
            entity.SyncUpdateDateTime = DateTime.UtcNow;
            context._x_____x_x_xxx___xx___.__________x__xx_xxxxxxx<T>(entity, false, false, false);
            // The found record goes to a second store call after the entity, in this order.
            context._x_____x_x_xxx___xx___._x__xxxx_xx___x_xx__x__x<_xx_xxxx___xx_x____xxx_._x_xx_x_x____xxxxx___xx_>(existingRecord);
            var repairs = context.______xx___xx_x_xx_x___;
            // The repair entry holds two texts built from the type name, one of them also holding
            // the subclass label, plus the entity itself.
            repairs.Add(new _xxxxx_x__x__xxxx__xx_
            {
                ____xx_x__xx_x____xxxx = _x_x_xx___xxx_x_x_x___.GetText(Decode("", ""), typeof(T).Name, GetItemLabel(context, entity)),
                _x__x_x_x_x_____xx_xxx_x = _x_x_xx___xxx_x_x_x___.GetText(Decode("dFZTu->4?-\u000F\u0019\rUËçæöòÌÈçÕ¬ª¼¢²\u008A\u008E¾\u0096ooKsnGY[I4.!;", "\u001Dh\u001E|´AbeÛÅ"), typeof(T).Name),
                __x_xxxxxxxx_xxx___x_x__ = entity
            });

        }

        /// <summary>
        /// Same XOR routine as in the attachment check, kept as a private copy in this class.
        /// </summary>
        static String Decode(String encoded, String key)
        {
            Char seed = (Char) (key[0] + key[1] + key[2] + key[3]);
            Char[] chars = encoded.ToCharArray();
            for (Int32 i = 0; i < chars.Length; i++)
                chars[i] = (Char) (chars[i] ^ ((seed + i * 7) % 255));
            return new String(chars);
        }

        static readonly ILogger Logger = _x____xxxx_xxxx__x___.GetLogger(Decode("fQ%\u0005<45\rD2\u0017\rã£ÐúÖÈùÙÊ\u00A0«¡³\u0095\u0091Á¢\u009Cvg`4hFYWQ-/\u00066\r\u0005\u001D\u0001\u0013íïÕùëÇäÚÏ§®¢¾ª\u009C¸\u0092\u0089i", "ì\u0090ÅîÃ"));
    }
}
