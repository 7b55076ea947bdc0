/*
 * Rule for items that have a record stored under their Id. When the context's check for the type
 * and Id is false and the record is found, SyncUpdateDateTime is set to the current UTC time. The
 * item then goes to one context call with three false flags, the record goes to a second call, and
 * an entry with two localized messages is added. Subclasses only supply the text naming the item:
 * two query the item service with the item as an IAttachmentSource, and one returns its Name.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x___xxxxxx__x_x_x___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

namespace WelreLio._x_____x_xxxxxx__xx___x._xxxx_xxx_xxxx__x_x___xx.Repairs
{
    internal abstract class _xx_x_xxxx_x____xx_x_x_<T> : _x_x__xx_xx_x_x______xx<T> where T : _xxx_x____xxxx_xxxxxxxx
    {
        private static readonly ILogger Log = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Unscramble("X{\u007FcZN_Sj\u0008=+\u0005I*\u0014\u0008âÃÿìúÁßÝÏ»ç\u0084¶\u00AD\u008E\u009FÝ³l\u007Fq{wAx\\W#;;93\u0001/\u0013\ráÎàáùÄØØÌÆ\u0092¬§°", ""));

        /// <summary>
        /// Gives the item's text for the first message; each subclass decides how it is obtained.
        /// </summary>
        protected abstract string __xxx_xxxx_x_x_xxxxx_xxx(_____x__x_x_x__xxxxx__x_ context, T item);

        public override void _xx__xx___xxxx_xx__xxx__(_____x__x_x_x__xxxxx__x_ instance, T item)
        {
            // A true result for this type and Id ends the rule before anything is fetched or
            // changed.
            if (instance._x_x_xx_____xx_xxxx_x_._x__x_x__x_x____xxxxxx__<T>(((_x___x___xx_xxxxx__x__x_)item).Id))
            {
                return;
            }
            _x_____x__x__________x taskInfo = instance._x_x_xx_____xx_xxxx_x_.___x__xxxx___xxx_x_xxx<_x_____x__x__________x>(((_x___x___xx_xxxxx__x__x_)item).Id);
            // Without a record the item is left untouched and no entry is added.
            if (taskInfo == null)
            {
                return;
            }
            Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(typeof(T).Name + Unscramble("\u0097", "3òÎÂé") + string.Format("{0}", ((_x___x___xx_xxxxx__x__x_)item).Id) + Unscramble("", ""), Array.Empty<object>()), 31);
            // The timestamp is set before the item is passed to the next call, so that call sees
            // the new value.
            item.SyncUpdateDateTime = DateTime.UtcNow;
            instance._x_x_xx_____xx_xxxx_x_._xxx____x___x_xx__x__(item, false, false, false);
            instance._x_x_xx_____xx_xxxx_x_._xxx__x__xx_x___xxx__x(taskInfo);
            List<__xx___x__xx__x___xx__xx> entries = instance.___x_xxx__x_xxx_xxxx_xxx;
            __xx___x__xx__x___xx__xx obj = new __xx___x__xx__x___xx__xx
            {
                _x______xx_x____x_xxxx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "8f\u0099,»D;\u000FÂ="), typeof(T).Name, __xxx_xxxx_x_x_xxxxx_xxx(instance, item)),
                ___xx_xxx___x___x_____x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "2>QðÕà¸-õù\u0002"), typeof(T).Name),
                _x_x_xxxx_xxxx___xx = item
            };
            entries.Add(obj);
        }

        /// <summary>
        /// The same transform as the other rule classes: each character is XORed with (sum of the
        /// first four key characters + 7*i) % 255.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }

    internal sealed class _xxx__x___xx___xx__xxx_x : _xx_x_xxxx_x____xx_x_x_<__x_x__xx_x__xxx_x_x____>
    {
        private readonly _x___xxxxxx__x_x_x___x _itemService;

        public _xxx__x___xx___xx__xxx_x(_x___xxxxxx__x_x_x___x itemService)
        {
            _itemService = itemService;
        }

        protected override string __xxx_xxxx_x_x_xxxxx_xxx(_____x__x_x_x__xxxxx__x_ context, __x_x__xx_x__xxx_x_x____ item)
        {
            // Queries the item service with the context member and the item as an
            // IAttachmentSource, and returns only the result's Item.
            return _itemService._x_x_x_____xxxxxxxxxxx__(context.__x__x_x___x_xx___x, (IAttachmentSource)item).Item;
        }
    }

    internal sealed class __x___xx__x_x_x_x_xx___ : _xx_x_xxxx_x____xx_x_x_<__x__x_xxxxxxx__xxx_xxx>
    {
        protected override string __xxx_xxxx_x_x_xxxxx_xxx(_____x__x_x_x__xxxxx__x_ context, __x__x_xxxxxxx__xxx_xxx item)
        {
            return item.Name;
        }
    }

    internal sealed class _x___x___x____x_xxxxxxx_ : _xx_x_xxxx_x____xx_x_x_<_______x____xxxx___x___>
    {
        private readonly _x___xxxxxx__x_x_x___x _itemService;

        public _x___x___x____x_xxxxxxx_(_x___xxxxxx__x_x_x___x itemService)
        {
            _itemService = itemService;
        }

        protected override string __xxx_xxxx_x_x_xxxxx_xxx(_____x__x_x_x__xxxxx__x_ context, _______x____xxxx___x___ item)
        {
            // Same lookup as the other attachment-based subclass, for this item type.
            return _itemService._x_x_x_____xxxxxxxxxxx__(context.__x__x_x___x_xx___x, (IAttachmentSource)item).Item;
        }
    }
}
