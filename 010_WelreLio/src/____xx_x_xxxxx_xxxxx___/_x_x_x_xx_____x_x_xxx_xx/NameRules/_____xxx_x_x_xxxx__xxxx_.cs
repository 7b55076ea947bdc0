/*
 * Handles synchronized items in two ways. A generic base skips an item when a context check on its
 * Id is true, or when no database record of a related type exists under that Id. Otherwise it
 * stamps the item's sync time, stores it, passes the found record to a further context call and
 * appends a processed entry; that entry's texts carry the type name and an item name that each
 * subclass supplies. Three subclasses supply that name, two through an injected provider and one
 * from the item's own Name. A separate class checks a note's assigned type, clears it when the
 * note's kind or a context check rejects it, links it through a service when no link exists, then
 * stores and refreshes through the context.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Text.Json;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

namespace WelreLio.____xx_x_xxxxx_xxxxx___._x_x_x_xx_____x_x_xxx_xx.NameRules
{
    // Base class for synchronization types

    abstract class _____xxx_x_x_xxxx__xxxx_<T> : _x_xx_xx__xxx_x_xx_xxx_<T>
        where T : _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___
    {
        #region Constructor

        /// <summary>
        /// Only subclasses can construct it, and it holds no instance state; the static logger is
        /// its only shared member.
        /// </summary>
        protected _____xxx_x_x_xxxx__xxxx_() { }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Processes the specified item.
        /// </summary>
        /// <param name="context">The synchronization context.</param>
        /// <param name="item">The processed object.</param>
        public override void _x_x_xx__xx_x_x___x__xx(_x_x_xxxxxx_x_xx_____xxx context, T item)
        {
            // An item for which the context's generic check on T and its Id returns true is left
            // untouched: nothing is logged, stored or added to the processed list.
            if (context._xxxx__x__x_x___xx__xx.__xxxxxxxx_xxx__x____xx_<T>(item.Id))
            {
                return;
            }

            // Attempt to get database item

            var existing = context._xxxx__x__x_x___xx__xx.__xx_x_______x___xxx__xx<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x__xx_____xx_xx___x>(item.Id);

            // No database item was found

            if (existing == null)
            {
                // Without a database record of that other type under the same Id there is nothing
                // to pair with, so the item is skipped silently and produces no processed entry.
                return;
            }

            // Notify log

            Logger.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(typeof(T).Name + Decode("Ö", "\u0019OµØW") + $"{item.Id}" + Decode("×\u0096g~4z\u0002}_Z\\68<4\u0004", "Ó²:S\u001D_")));

            // Stamped before the store call below, so the stored item carries the current UTC time
            // rather than its previous sync time.
            item.SyncUpdateDateTime = DateTime.UtcNow;

            // Store in database

            context._xxxx__x__x_x___xx__xx._xxx___x_xx_x_x__x_x_xxx(item, false, false);

            // Runs only after the item has been stored, and receives the record fetched earlier
            // rather than the item itself.
            context._xxxx__x__x_x___xx__xx.___x_xxx_xxx___xx<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x__xx_____xx_xx___x>(existing);

            // Add processed object

            context._xxx_xx___xxxxxxx__xx_x.Add(new __x__xxx_x_x__________x
            {
                __xxx_xxx_x___x____xx_ = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                    Decode(">àüîßóÐÎÕË©³·û\u0095\u008D\u009C\u0090\u0094icZzqAYEWQ#\u001E<4\u0010\u001D4\u0012\ræþúêÕÁÀØ", "\u0084ôB¾ñ)§Ád@A72EQ_"),
                    typeof(T).Name, GetItemName(context, item)),

                ____xx_xx_xxxx___x_xxx_x = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                    Decode("éööøðÄ×ä¼z«µ¡}\u0001Óí}íýÙÝÁ \u007F÷ÈOÕÅü\0Ñûÿ­", "R@xA¥µUQõ"),
                    typeof(T).Name),

                // Entity

                __xx_xxxx____xxxx__x_xxx = item

            });
        }

        /// <summary>
        /// Retrieves attachment name.
        /// </summary>
        /// <param name="context">The <see cref="_x_x_xxxxxx_x_xx_____xxx"/>.</param>
        /// <param name="item">The attachment.</param>
        /// <returns>The attachment name.</returns>
        protected abstract string GetItemName(

            // Parameters

            _x_x_xxxxxx_x_xx_____xxx context,
            T item

            // End of parameters
            );

        /// <summary>
        /// Turns a stored string back into text with a key-dependent XOR, so the same input with
        /// the same key always gives the same output.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The seed is the sum of the first four key characters, cast to char. Characters after
            // the fourth are ignored, and a key shorter than four characters throws
            // IndexOutOfRangeException.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7 × index)
                // % 255, a value from 0 to 254. With a seed of 300, the first character is XORed
                // with 45 and the second with 52. XOR is its own inverse, so applying the same key
                // twice restores the input.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        #endregion Methods

        #region Static

        /// <summary>
        /// Gets the logger.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("8(¯rãÊÀ\u00171Ù|rR7¡", "á#rÊ?µNPòv*²ñE%Ñ\u0098"));

        #endregion Static
    }

    #region Entity Notes

    /// <summary>
    /// Synchronization entity for notes.
    /// </summary>

    sealed class ___xx_x_____x_x_x__xx___ : _____xxx_x_x_xxxx__xxxx_<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>
    {
        #region Fields

        /// <summary>
        /// Name provider, set once by the constructor and never replaced afterwards.
        /// </summary>
        private readonly _xxxxxx___xxx____xx_x__x.__xx_x__x_xxx__x________ _nameProvider;

        #endregion Fields

        #region Constructor

        public ___xx_x_____x_x_x__xx___(_xxxxxx___xxx____xx_x__x.__xx_x__x_xxx__x________ nameProvider)
        {
            _nameProvider = nameProvider;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Asks the provider for a name using the context's value and the item viewed as
        /// IAttachmentSource, and returns only the result's Item. The explicit cast throws
        /// InvalidCastException if the runtime item does not implement that interface.
        /// </summary>
        protected override string GetItemName(_x_x_xxxxxx_x_xx_____xxx context, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx item)
        {
            return _nameProvider.__x_xx__x_x_xx__xxx___(

                // Parameters

                context.__xx_xxx_x_xx___x_x_x__,
                (_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.IAttachmentSource)item

                // End of parameters

                ).Item;
        }

        #endregion Methods
    }

    #endregion Entity Notes

    #region Entity Attachments

    /// <summary>
    /// Synchronization entity for attachments.
    /// </summary>

    sealed class __xxxxx_x_xxx_x__x_x_x_ : _____xxx_x_x_xxxx__xxxx_<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>
    {
        #region Methods

        protected override string GetItemName(_x_x_xxxxxx_x_xx_____xxx context, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx item)
        {
            // Attachments need no lookup: the name comes straight from the item, and a null Name
            // is passed on as is.
            return item.Name;
        }

        #endregion Methods
    }

    /// <summary>
    /// Synchronization entity for note attachments.
    /// </summary>

    sealed class _x_x__x_____x_x_x__x_xx : _____xxx_x_x_xxxx__xxxx_<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_>
    {
        #region Fields

        /// <summary>
        /// Same role as the provider field in the notes class, assigned once in the constructor.
        /// </summary>
        private readonly _xxxxxx___xxx____xx_x__x.__xx_x__x_xxx__x________ _nameProvider;

        #endregion Fields

        #region Constructor

        public _x_x__x_____x_x_x__x_xx(_xxxxxx___xxx____xx_x__x.__xx_x__x_xxx__x________ nameProvider)
        {
            _nameProvider = nameProvider;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Same lookup as for notes: cast to IAttachmentSource, ask the provider with the context's
        /// value, and return the result's Item.
        /// </summary>
        protected override string GetItemName(_x_x_xxxxxx_x_xx_____xxx context, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_ item)
        {
            return _nameProvider.__x_xx__x_x_xx__xxx___(

                // Parameters

                context.__xx_xxx_x_xx___x_x_x__,
                (_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.IAttachmentSource)item

                // End of parameters

                ).Item;
        }

        #endregion Methods
    }

    #endregion Entity Attachments

    #region Entity use cases

    /// <summary>
    /// Synchronization entity for use cases.
    /// </summary>

    sealed class _x_xxxx_xx_x__x__xxx___x : _x_xx_xx__xxx_x_xx_xxx_<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>
    {
        #region Fields

        /// <summary>
        /// Used only to create a missing link between a note and its type.
        /// </summary>
        private readonly _xxxxxx___xxx____xx_x__x.__xx_x__x_xxx__x________ _linkService;

        #endregion Fields

        #region Constructor

        public _x_xxxx_xx_x__x__xxx___x(_xxxxxx___xxx____xx_x__x.__xx_x__x_xxx__x________ linkService)
        {
            _linkService = linkService;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// The checks run in priority order, and at most one of them applies: the note's kind, then
        /// the context's check on the type Id, then whether a link exists. Only the first two clear
        /// the type.
        /// </summary>
        public override void _x_x_xx__xx_x_x___x__xx(_x_x_xxxxxx_x_xx_____xxx context, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx note)
        {
            // No type assigned

            if (!note.TypeId.HasValue)
            {
                // A note without a type needs no checks, so it causes no store, refresh or
                // processed entry.
                return;
            }

            // Type Id

            var typeId = note.TypeId.Value;

            // Flags

            var requiresUpdate = false;
            // requiresUpdate gates the refresh and the processed entry at the end. requiresStore
            // additionally saves the note, which is needed only when this method has cleared its
            // TypeId.
            var requiresStore = false;

            // Reset type when invalid

            if (note.Kind != _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_._T && note.Kind != _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_._P)
            {
                // Only kinds _T and _P may carry a type. Any other kind loses its type even if
                // that type exists and is linked.
                Logger.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("i,$'>\u0008\u0013N", ",÷2æ\u0002") + $"{note.Id}" + Decode("*yyl\u0006yMK'i\u0019\u0013~", "HÌîô\u007Fâ?çíÉK") + $"{typeId}" + Decode("\u008A\u008DÖÎ¶é¹£þ\u008C\u009FÓ\u0094m}0xx\u0005gZT%h\u00019/\t\n\u001EYïõ®ÁåÓÏ\u009F\u0098ë¿½±û«\u00ADÐ\u0080\u0097ja4yG\tCRJe8<z\u000F\u001D\u0003\u001AS", "\u0097f·ð5·ÚÕ")));

                // Reset

                note.TypeId = null;

                // Set flags

                requiresUpdate = true;

                requiresStore = true;
            }

            // When not granted

            else if (!context._xxxx__x__x_x___xx__xx.___x_xx__xx_xxxxxxxx___x<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(typeId))
            {
                // Reached only for kind _T or _P. When the context's generic check on the type Id
                // is false, the type is cleared exactly as for an invalid kind.
                Logger.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("ÿÚÖµ\u00A0¦¡ü", "¸ÓÃ[") + $"{note.Id}" + Decode("ºÉÉÜ\u0096é½»·ù©£Î", ")þ\reN2\u001BÚ°þ") + $"{typeId}" + Decode("\u008Fé¥éîØ¸äÜ®³À¨d@%{¸><+\u0080xû}\u008ARå|ÆÆÜÜÏðÿÝÆÐü\u001F÷13MfSgKÙ.Á]0v¦¶¯\t\u008B~Éâ¾Ðüøý¼¼õÚÄÍËÌÝ·", "\u00AFíÀÎÿHÙÎÇòý\u0094¯_=aðð")));

                // Reset

                note.TypeId = null;

                // Set flags

                requiresUpdate = true;

                requiresStore = true;
            }

            // When not linked

            else if (context._xxxx__x__x_x___xx__xx.______xxxx_xx_x_x__xxx(typeId, note.Id) == null)
            {
                // Reached only when the kind and the check both pass but the context finds no link
                // between this type and note. The link is then requested instead of the type being
                // cleared.
                Logger.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("¢\u0095jytrU\u0008", "Åô\u0001;4Ê.d") + $"{note.Id}" + Decode("ñ°¾\u0095Í\u00A0\u0082so1Q[\u0006", "\u0011èìêÊôXí") + $"{typeId}" + Decode("\u001B\u001E'9'z\u0015\0\n\u0004\u0018¤âá¹ÎÈ\u008EùÕ\u00AD¡ñ¬°Æ\u0099\u009C\u009E#^hhz\u0008\ru\u001B\u000E ><~\u0011\u0003S\u000Eéí¯ÂäÔÎ\u0092Î©«¢õ¾\u0086Ê\u0092\u008Aefzpx\r", "0000")));

                // Link to type

                WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<List<Guid>>> result = _linkService._xx_xxxx___x_xx______xx_(context.___xxx___xx_xxxxxxxx_, new List<Guid> { typeId }, note.Id, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Child);

                // On success TypeId stays as it was, and this method changes no note field on this
                // path. The closing steps therefore run without storing the note.
                if (result.Succeeded())
                {
                    requiresUpdate = true;
                    requiresStore = false;
                }
                else
                {
                    // On failure both flags stay false, so nothing is stored, refreshed or
                    // reported. The errors are only logged, joined by a separator.
                    Logger.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("", "6'*Næ\u0088") + $"{note.Id}" + Decode("j06;F9\r\u000Bç©", "\\\t\u0014Ð") + $"{typeId}" + Decode("µ\u0082ìÂÅÑ·öó", "ÃåW\u009A\u008F%§Á") + string.Join(Decode("\u009Fºí", "0000"), result.Errors)));
                }
            }

            // Perform update

            if (requiresUpdate)
            {
                // Store in database

                if (requiresStore)
                {
                    // Passes true as the first flag, whereas the base class passes false for both.
                    context._xxxx__x__x_x___xx__xx._xxx___x_xx_x_x__x_x_xxx(note, true, false);
                }

                // The note's Id is handed over in a one-element array, followed by the second
                // context call. Both run on every update path, whether or not the note was stored.
                context._x_xx_xx_x______x__x_x.__________x__________xx(new System.Guid[] { note.Id });

                context._x_xx_xx_x______x__x_x.__xx_xx_xx_xx_xxx_xxxxx();

                // Add processed object

                context._xx_x_x_xxxx_____x_x__x_.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("\u009F\u0005\u001D[!I'õý\u00135PüJP\r[%\u0014 xC\t\u0084\u0086á\u00024%(_-*<æïÒ\u000F=HOBEÌäÆ", "Üâ\u0093½s%wñ\u0011\u0091="), 0, false));
            }
        }

        /// <summary>
        /// Same routine as the base class's Decode, repeated here because that one is private to
        /// its own class.
        /// </summary>
        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        #endregion Methods

        #region Static

        /// <summary>
        /// Gets the logger.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("ILNpK!. {\u001F\u000C\u0018\u0014V;çùõÒÌÝÕÐÌ¬¸ªôµ\u0089\u009C\u009D\u008E+E}l@DFRi=;7\u001D\u0001\u0013\u000F<\u0012÷ïöêöÒÔàÚ±¢", "Á-\u001B\u0013\u0098W"));

        #endregion Static
    }

    #endregion Entity use cases
}
