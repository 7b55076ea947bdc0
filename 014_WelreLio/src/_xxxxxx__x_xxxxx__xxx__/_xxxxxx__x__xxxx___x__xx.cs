/*
 * Derives GUIDs and builds preset entity objects from a single idea or Ḅrain GUID. Nearly every
 * method first maps its input through _xxx_xx___xxxxxxxxxx_x, which combines it with one seed via
 * GuidHelpers._x_x____x__x__x__xx_x__x. It then combines that result with a second, kind-specific
 * seed to get the ID of a definition or a note. Paired methods share a seed, so a note's
 * FieldDefinitionId is computed from the same inputs as the ID of the definition built for the
 * same GUID. The seed strings are produced once, during type initialization, by a private XOR
 * routine, and each entity gets a fixed UTC instant as both its creation and modification time.
 */
using System;
using System.Linq;
using Humanizer;
using WelreLio.Sys;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    /// <summary>
    /// Helper methods for IDs of classes of IxviTix namespace.
    /// </summary>
    public static class _xxxxxx__x__xxxx___x__xx
    {
        /// <summary>
        /// Determines whether a given Ḅrain's index entity has a certain ID.
        /// </summary>
        /// <param name="____xxx_xx_xx_xx___xx___">The index entity's ID.</param>
        /// <param name="_xxx__x__x____x_xx_x___x">The Ḅrain's ID.</param>
        /// <returns> <c>true</c> if the Ḅrain has that ID; otherwise, <c>false</c>.</returns>
        public static bool _xx____x_xx______xx___(Guid ____xxx_xx_xx_xx___xx___, Guid _xxx__x__x____x_xx_x___x)
        {
            // Combines the Ḅrain ID with the same seed that _xxx_xx___xxxxxxxxxx_x uses, so the
            // check compares the index ID with what that conversion would produce for the Ḅrain
            // ID.
            return ____xxx_xx_xx_xx___xx___ == _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx__x__x____x_xx_x___x, ___xx_x_xx_____x__x_x_);
        }

        private static string _x__x_xx___x___x_x__xx_(string _x__x_x___xx___xxx_xx_, string _x__xx_____x___x_____x)
        {
            // The key character is the sum of the first four characters of the second argument,
            // which must have at least four characters or IndexOutOfRangeException is thrown. The
            // cast to char wraps a sum above 65535.
            char _x__xxx___x___xx__xx_ = (char)(_x__xx_____x___x_____x[0] + _x__xx_____x___x_____x[1] + _x__xx_____x___x_____x[2] + _x__xx_____x___x_____x[3]);
            char[] ________x__x__x_____xx_ = _x__x_x___xx___xxx_xx_.ToCharArray();
            for (int _x___x_xxxxx___x___x = 0; _x___x_xxxxx___x___x < ________x__x__x_____xx_.Length; _x___x_xxxxx___x___x++)
            {
                // Since % binds tighter than ^, the mask is (key + 7·i) % 255 and only the low
                // eight bits change. Running the routine again with the same key therefore
                // restores the input. For example, a key of 300 masks index 0 with 45 and index 1
                // with 52.
                ________x__x__x_____xx_[_x___x_xxxxx___x___x] = (char)(________x__x__x_____xx_[_x___x_xxxxx___x___x] ^ (_x__xxx___x___xx__xx_ + _x___x_xxxxx___x___x * 7) % 255);
            }
            return new string(________x__x__x_____xx_);
        }

        /// <summary>
        /// Converts a Ḅrain ID into an idea.
        /// </summary>
        /// <param name="_xxx_xx__x_xx_x__x_xx__">The Ḅrain ID.</param>
        /// <returns>The idea.</returns>
        public static ____xx_xxxxx__x__xx_._x___xxx__xxx____xxxx__ __xx_xxxx__xxx_x___x_x(Guid _xxx_xx__x_xx_x__x_xx__)
        {
            // The input is passed through the idea-to-Ḅrain conversion first, so a Ḅrain ID here
            // is combined with the Ḅrain seed once more. The derived GUID is then used both
            // directly and combined with an inline-decoded seed.
            Guid _xxx__x___x__x_x_xx_xx = _xxx_xx___xxxxxxxxxx_x(_xxx_xx__x_xx_x__x_xx__);
            return ____xx_xxxxx__x__xx_._x___xxx__xxx____xxxx__.__x__xxxx__x___xxxx(
                _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx__x___x__x_x_xx_xx, _x__x_xx___x___x_x__xx_("YywQERV\u00121!5\r\u000B\u0002\u001C\r", "õòñ5)\u0099&`pîim")),
                _xxx__x___x__x_x_xx_xx,
                _x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.___xxx__xx__x_x_x___x_x);
        }

        /// <summary>
        /// Converts a Ḅrain ID into a ournal field definition.
        /// </summary>
        /// <param name="___xx__________xxxx_____">The Ḅrain ID.</param>
        /// <returns>The ournal field definition.</returns>
        public static ____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___ ___xx_x_xxx_xx___x_x___x(Guid ___xx__________xxxx_____)
        {
            Guid _xxx__x___x__x_x_xx_xx = _xxx_xx___xxxxxxxxxx_x(___xx__________xxxx_____);
            // This uses the same seed as the FieldDefinitionId of the entity built by
            // _xx_xxxx_xxxxxx_xxxx__xx, which links the two objects for one input.
            Guid _x_x_x__x_xx_x_xx = _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx__x___x__x_x_xx_xx, __x_x__x___x_x_xxxxx____);
            // Both timestamps take the same fixed UTC constant, so repeated calls give identical
            // objects apart from the decoded name string.
            return new ____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___()
            {
                Id = _x_x_x__x_xx_x_xx,
                BrainId = _xxx__x___x__x_x_xx_xx,
                CreationDateTime = __x___x__xx__xxxx_x_xx_x,
                ModificationDateTime = __x___x__xx__xxxx_x_xx_x,
                DataType = ____xx_xxxxx__x__xx_.__x_x__x__xx_xx__x____.Text,
                Name = _x__x_xx___x___x_x__xx_("_DX\". <\u000E\u0004\u000B\u0006Röùôê²ÕÈÀÏ«§·¤", "æRw~\u0088\u0005À")
            };
        }

        /// <summary>
        /// Converts an idea ID into a ournal field entity.
        /// </summary>
        /// <param name="_x____xx_xx_x_x___x_xx">The idea / Ḅrain ID.</param>
        /// <returns>The ournal field entity.</returns>
        public static ____xx_xxxxx__x__xx_.____x__x___x_____xx_ _xx_xxxx_xxxxxx_xxxx__xx(Guid _x____xx_xx_x_x___x_xx)
        {
            Guid _xx___x__xx____x_x__ = _xxx_xx___xxxxxxxxxx_x(_x____xx_xx_x_x___x_xx);
            return new ____xx_xxxxx__x__xx_.____x__x___x_____xx_()
            {
                Id = __x_x_x_xx_xxxxx_xxx___x(_x____xx_xx_x_x___x_xx),
                BrainId = _xx___x__xx____x_x__,
                CreationDateTime = __x___x__xx__xxxx_x_xx_x,
                ModificationDateTime = __x___x__xx__xxxx_x_xx_x,
                FieldDefinitionId = _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xx___x__xx____x_x__, __x_x__x___x_x_xxxxx____),
                SourceId = _xx___x__xx____x_x__,
                SourceType = ____xx_xxxxx__x__xx_.____x__x___x_____xx_._x_xxxx_xxxx___xx_xx___x.___x_______xx____x__x,
                TextValue = ""
            };
        }

        /// <summary>
        /// Calculates a ournal field ID from an ID.
        /// </summary>
        /// <param name="___x_xx___x__xx__x__xx_">The idea / Ḅrain ID.</param>
        /// <returns>The ournal field ID.</returns>
        public static Guid __x_x_x_xx_xxxxx_xxx___x(Guid ___x_xx___x__xx__x__xx_)
        {
            // The input is mapped to its Ḅrain ID first, so an idea ID and the Ḅrain ID derived
            // from it lead to the same computation only if the conversion gives the same result
            // for both.
            return _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx_xx___xxxxxxxxxx_x(___x_xx___x__xx__x__xx_), ____xxx__x_xx__x__x_x_x);
        }

        /// <summary>
        /// Converts a Ḅrain ID into a preview.
        /// </summary>
        /// <param name="___xx_xxxxx______x___x_">The Ḅrain ID.</param>
        /// <returns>The preview.</returns>
        public static ____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x __x_x______x_xxxx_x(Guid ___xx_xxxxx______x___x_)
        {
            // The factory and the Id assignment both draw on the seed __x_xx_____x_x_x__x_xx_. The
            // Id replaces whatever the factory set, and Id comes from _xxxx_xx__x__xx__x_xx__x.
            ____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x ____x_x_xxxx_x_xxx_x_ = ____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x._xxx__x_xx_xx_xxxxx_x_x_(__x_xx_____x_x_x__x_xx_);
            ____x_x_xxxx_x_xxx_x_.Id = _xxxx_xx__x__xx__x_xx__x(___xx_xxxxx______x___x_);
            ____x_x_xxxx_x_xxx_x_.CreationDateTime = _x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.___xxx__xx__x_x_x___x_x;
            ____x_x_xxxx_x_xxx_x_.ModificationDateTime = _x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.___xxx__xx__x_x_x___x_x;
            ____x_x_xxxx_x_xxx_x_.BrainId = _xxx_xx___xxxxxxxxxx_x(___xx_xxxxx______x___x_);
            ____x_x_xxxx_x_xxx_x_.Kind = ____xx_xxxxx__x__xx_.___xxxxxx__xx_x_xx_x___.System;
            // The nested value is built from constants alone, so it never depends on the input
            // GUID.
            ____x_x_xxxx_x_xxx_x_._xx__x_xxxx_xx__________ = new ____xx_xxxxx__x__xx_.__xx___xx___x____x__xx._xxxx_xxx_x_x_x____x_x__(____xx_xxxxx__x__xx_.__x_x_____xxx_x_____x_xx._x___x___x_xxx_x___x_xxx, "", 0, false, false, 0, null);
            return ____x_x_xxxx_x_xxx_x_;
        }

        /// <summary>
        /// Converts an idea ID into a Ḅrain ID.
        /// </summary>
        /// <param name="__xxxx__x__x__x_xxxxxx_">The idea ID.</param>
        /// <returns>The Ḅrain ID.</returns>
        public static Guid _xxx_xx___xxxxxxxxxx_x(Guid __xxxx__x__x__x_xxxxxx_)
        {
            // This conversion is the first step of most methods in this class. Every derived ID
            // therefore starts from this combination of the input with the Ḅrain seed.
            return _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(__xxxx__x__x__x_xxxxxx_, ___xx_x_xx_____x__x_x_);
        }

        /// <summary>
        /// Converts an idea ID into a sanitation ḞieldID.
        /// </summary>
        /// <param name="__xxxxx_____xx___x_xxx">The idea ID.</param>
        /// <returns>The sanitation ḞieldID.</returns>
        public static Guid _xxxx_xx__x__xx__x_xx__x(Guid __xxxxx_____xx___x_xxx)
        {
            // The same seed is passed to the factory in __x_x______x_xxxx_x, so the preview built
            // there is computed from these seed values too.
            return _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx_xx___xxxxxxxxxx_x(__xxxxx_____xx___x_xxx), __x_xx_____x_x_x__x_xx_);
        }

        /// <summary>
        /// Converts a Ḅrain ID into a source.
        /// </summary>
        /// <param name="__xx_xx_xx_x____xx_x_x">The Ḅrain ID.</param>
        /// <returns>The source.</returns>
        public static ____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___ __xx_x__x_x_x_x__xx___x_(Guid __xx_xx_xx_x____xx_x_x)
        {
            Guid _x_x_x__x_xx_x_xx = _xxx_xx___xxxxxxxxxx_x(__xx_xx_xx_x____xx_x_x);
            // The source definition's ID uses the seed ___x______x__xx_xxxx_, the same seed as the
            // FieldDefinitionId of the textual note built by ____xxxx_________x_.
            Guid _xxx__x___x__x_x_xx_xx = _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_x_x_x__x_xx_x_xx, ___x______x__xx_xxxx_);
            return new ____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___()
            {
                Id = _xxx__x___x__x_x_xx_xx,
                BrainId = _x_x_x__x_xx_x_xx,
                CreationDateTime = __xxx__x__xxxx_x_xx___,
                ModificationDateTime = __xxx__x__xxxx_x_xx___,
                DataType = ____xx_xxxxx__x__xx_.__x_x__x__xx_xx__x____.Text,
                Name = _x__x_xx___x___x_x__xx_("\u001EY-", "ÉÁíÜ;Lµ2\u0019Q")
            };
        }

        /// <summary>
        /// Converts a Ḅrain into a Textual Note.
        /// </summary>
        /// <param name="_xx__xx_x__x__xxxx_____x">The Ḅrain.</param>
        /// <returns>The Textual Note.</returns>
        public static ____xx_xxxxx__x__xx_.____x__x___x_____xx_ ____xxxx_________x_(Guid _xx__xx_x__x__xxxx_____x)
        {
            Guid _xxx__x___x__x_x_xx_xx = _xxx_xx___xxxxxxxxxx_x(_xx__xx_x__x__xxxx_____x);
            return new ____xx_xxxxx__x__xx_.____x__x___x_____xx_()
            {
                Id = _xxxx____xx_xxx_x__xx__(_xx__xx_x__x__xxxx_____x),
                BrainId = _xxx__x___x__x_x_xx_xx,
                CreationDateTime = __xxx__x__xxxx_x_xx___,
                ModificationDateTime = __xxx__x__xxxx_x_xx___,
                FieldDefinitionId = _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx__x___x__x_x_xx_xx, ___x______x__xx_xxxx_),
                SourceId = _xxx__x___x__x_x_xx_xx,
                SourceType = ____xx_xxxxx__x__xx_.____x__x___x_____xx_._x_xxxx_xxxx___xx_xx___x.___x_______xx____x__x,
                TextValue = ""
            };
        }

        /// <summary>
        /// Converts a Ḅrain ID into a textual note ḞieldID.
        /// </summary>
        /// <param name="__x_x___x_xxxxx__xx_xxxx">The Ḅrain ID.</param>
        /// <returns>The textual note ḞieldID.</returns>
        public static Guid _xxxx____xx_xxx_x__xx__(Guid __x_x___x_xxxxx__xx_xxxx)
        {
            // The input is treated as an idea ID and mapped to its Ḅrain ID before the
            // textual-note seed is applied.
            return _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx_xx___xxxxxxxxxx_x(__x_x___x_xxxxx__xx_xxxx), _xxxx_x__xx__x________xx);
        }

        /// <summary>
        /// Converts a Ḅrain ID into a caption source.
        /// </summary>
        /// <param name="_x_xxx___x__xx_xxxxx_">The Ḅrain ID.</param>
        /// <returns>The source.</returns>
        public static ____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___ _x_x_xxxxxxxxxx_x_xxx___(Guid _x_xxx___x__xx_xxxxx_)
        {
            Guid _x_x___x_xxxxx__xx_xxxx = _xxx_xx___xxxxxxxxxx_x(_x_xxx___x__xx_xxxxx_);
            return new ____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___()
            {
                Id = _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_x_x___x_xxxxx__xx_xxxx, __x___xx_xx__x_x_xxx_xx_),
                BrainId = _x_x___x_xxxxx__xx_xxxx,
                CreationDateTime = __xxx_x_xxxx_x____xx_,
                ModificationDateTime = __xxx_x_xxxx_x____xx_,
                DataType = ____xx_xxxxx__x__xx_.__x_x__x__xx_xx__x____.Text,
                Name = _x__x_xx___x___x_x__xx_("ÜÁß§\u00AD½³³\u0087\u008E\u0081×b}|brI\u0006BP.4", "êM/E\u001B\u000E4à")
            };
        }

        /// <summary>
        /// Converts a Ḅrain into a caption note.
        /// </summary>
        /// <param name="_xx_x__x__xx_x__xxxxxxx">The Ḅrain.</param>
        /// <returns>The caption note.</returns>
        public static ____xx_xxxxx__x__xx_.____x__x___x_____xx_ _x_x_xx_xxx____x_____xx(Guid _xx_x__x__xx_x__xxxxxxx)
        {
            Guid _xxx__x___x__x_x_xx_xx = _xxx_xx___xxxxxxxxxx_x(_xx_x__x__xx_x__xxxxxxx);
            return new ____xx_xxxxx__x__xx_.____x__x___x_____xx_()
            {
                Id = __xx_xxxx_x_x_x__x______(_xx_x__x__xx_x__xxxxxxx),
                BrainId = _xxx__x___x__x_x_xx_xx,
                CreationDateTime = __xxx_x_xxxx_x____xx_,
                ModificationDateTime = __xxx_x_xxxx_x____xx_,
                FieldDefinitionId = _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx__x___x__x_x_xx_xx, __x___xx_xx__x_x_xxx_xx_),
                SourceId = _xxx__x___x__x_x_xx_xx,
                SourceType = ____xx_xxxxx__x__xx_.____x__x___x_____xx_._x_xxxx_xxxx___xx_xx___x.___x_______xx____x__x,
                TextValue = ""
            };
        }

        /// <summary>
        /// Converts a Ḅrain ID into a caption ḞieldID.
        /// </summary>
        /// <param name="_xxxx__xxxxx__x__x_x___x">The Ḅrain ID.</param>
        /// <returns>The caption ḞieldID.</returns>
        public static Guid __xx_xxxx_x_x_x__x______(Guid _xxxx__xxxxx__x__x_x___x)
        {
            // The result depends only on the input and one static seed. The same input always
            // yields the same caption field ID provided the combining helper is deterministic.
            return _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx_xx___xxxxxxxxxx_x(_xxxx__xxxxx__x__x_x___x), __xxxx_xx_x_x_xxxxx___x_);
        }

        /// <summary>
        /// Converts a Ḅrain ID into a relation source.
        /// </summary>
        /// <param name="__xx_xx_x_xx___xxx__x">The Ḅrain ID.</param>
        /// <returns>The relation source.</returns>
        public static ____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___ __xxx_xx_xxx_x___xxxxx(Guid __xx_xx_x_xx___xxx__x)
        {
            Guid _xx_x__x__xx_x__xxxxxxx = _xxx_xx___xxxxxxxxxx_x(__xx_xx_x_xx___xxx__x);
            return new ____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___()
            {
                Id = _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xx_x__x__xx_x__xxxxxxx, _xx__x___xx_xxxx_x______),
                BrainId = _xx_x__x__xx_x__xxxxxxx,
                CreationDateTime = _xx_x__xxxxx_x_xx_xxx_x,
                ModificationDateTime = _xx_x__xxxxx_x_xx_xxx_x,
                DataType = ____xx_xxxxx__x__xx_.__x_x__x__xx_xx__x____.Text,
                Name = _x__x_xx___x___x_x__xx_("", "")
            };
        }

        /// <summary>
        /// Converts a Ḅrain ID into a relation note.
        /// </summary>
        /// <param name="_x__xxx_x___xxxxx_x_x">The Ḅrain ID.</param>
        /// <returns>The relation note.</returns>
        public static ____xx_xxxxx__x__xx_.____x__x___x_____xx_ _xxxxx_xxx_____xx__xxxx_(Guid _x__xxx_x___xxxxx_x_x)
        {
            Guid _xx_x__x__xx_x__xxxxxxx = _xxx_xx___xxxxxxxxxx_x(_x__xxx_x___xxxxx_x_x);
            return new ____xx_xxxxx__x__xx_.____x__x___x_____xx_()
            {
                Id = _x__xxx_x_x__x_xxxxxxxx(_x__xxx_x___xxxxx_x_x),
                BrainId = _xx_x__x__xx_x__xxxxxxx,
                CreationDateTime = _xx_x__xxxxx_x_xx_xxx_x,
                ModificationDateTime = _xx_x__xxxxx_x_xx_xxx_x,
                FieldDefinitionId = _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xx_x__x__xx_x__xxxxxxx, _xx__x___xx_xxxx_x______),
                SourceId = _xx_x__x__xx_x__xxxxxxx,
                SourceType = ____xx_xxxxx__x__xx_.____x__x___x_____xx_._x_xxxx_xxxx___xx_xx___x.___x_______xx____x__x,
                TextValue = ""
            };
        }

        /// <summary>
        /// Converts a Ḅrain ID into a relation note ID.
        /// </summary>
        /// <param name="___x__x_xxx_xx_xx__xx__">The Ḅrain ID.</param>
        /// <returns>The relation note ID.</returns>
        public static Guid _x__xxx_x_x__x_xxxxxxxx(Guid ___x__x_xxx_xx_xx__xx__)
        {
            // The seed here is the relation source seed itself, not a separate note seed.
            return _x_xxxx___xx_xx_xx_x_.GuidHelpers._x_x____x__x__x__xx_x__x(_xxx_xx___xxxxxxxxxx_x(___x__x_xxx_xx_xx__xx__), _xx__x___xx_xxxx_x______);
        }

        /// <summary>
        /// This fixed UTC instant serves as both creation and modification time for the journal
        /// field definition and entity.
        /// </summary>
        private static readonly DateTime __x___x__xx__xxxx_x_xx_x = new DateTime(2022, 12, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// This seed is decoded once when the type initializes and is shared by the journal field
        /// definition ID and the journal entity's FieldDefinitionId.
        /// </summary>
        private static readonly string __x_x__x___x_x_xxxxx____ = _x__x_xx___x___x_x__xx_("@DQW&d428\u000C\u0002\u001A\u000Eèçáå³ÔÙ×ß¥µ«»¿\u0086\u0099ß\u008Dsb|8oF^EQQ!>", "©ëu\u001BèD");

        /// <summary>
        /// This seed is used only for journal field IDs computed by __x_x_x_xx_xxxxx_xxx___x.
        /// </summary>
        private static readonly string ____xxx__x_xx__x__x_x_x = _x__x_xx___x___x_x__xx_("ÞÖ£¡°ö\u0094\u0088\u009C\u0082\u009Bu#diGOUE[+/6)O\u001D\u001C\u0013\u000F©ø÷íÔÎÀÒÏ", "ÏVÇÊMI\u0098S\u0087Ð");

        /// <summary>
        /// This fixed UTC instant is the timestamp for the source definition and the textual note.
        /// </summary>
        private static readonly DateTime __xxx__x__xxxx_x_xx___ = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// This seed is shared by the source definition ID and the textual note's
        /// FieldDefinitionId.
        /// </summary>
        private static readonly string ___x______x__xx_xxxx_ = _x__x_xx___x___x_x__xx_("K]^.-}3;\u0003\u0005\u001D\u0013õáàøî\u008AÛÀÜ¦¢¼°²\u0080\u008F\u0082ÖhnjqyM\u0007SJ^/#'", "\u001E½\u0016;æ{;J[I");

        /// <summary>
        /// This seed is used for textual note IDs only.
        /// </summary>
        private static readonly string _xxxx_x__xx__x________xx = _x__x_xx___x___x_x__xx_("k\"Û\v\t¿fq3d2n|", "\u009C¯®ãø-\u0007ò¯ðe\u0095y");

        /// <summary>
        /// This fixed UTC instant is the timestamp for the caption definition and the caption note.
        /// </summary>
        private static readonly DateTime __xxx_x_xxxx_x____xx_ = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// This seed is used for the caption definition ID and the caption note's
        /// FieldDefinitionId.
        /// </summary>
        private static readonly string __x___xx_xx__x_x_xxx_xx_ = _x__x_xx___x___x_x__xx_("", "\u0087wµ°ÝF[ÔÂ\u0095F");

        /// <summary>
        /// This seed is used for caption note IDs only.
        /// </summary>
        private static readonly string __xxxx_xx_x_x_xxxxx___x_ = _x__x_xx___x___x_x__xx_("", "7P\u0016ð");

        /// <summary>
        /// This fixed UTC instant is the timestamp for the relation definition and the relation
        /// note.
        /// </summary>
        private static readonly DateTime _xx_x__xxxxx_x_xx_xxx_x = new DateTime(2023, 9, 1, 0, 0, 0, DateTimeKind.Utc);

        private static readonly string __xxx__xx_xx_x__xxxxx_ = _x__x_xx___x___x_x__xx_("agppG\u0007U]Y/#=/\u000B\u0006\u001E\u0004PõþöüÄÚÊØÞ¡¸üº\u0095\u0094\u009A\u009A\u0091)i`xII\u0003FY7>868\u0015", "\u0013y\u00ADÌê°\u009Flä");

        /// <summary>
        /// This seed is shared by the relation definition ID, the relation note's FieldDefinitionId
        /// and the relation note ID.
        /// </summary>
        private static readonly string _xx__x___xx_xxxx_x______ = _x__x_xx___x___x_x__xx_("[-.>=M\u0011\u000F\u0019\tæù¿èíÃËÑÉ§§³²\u00ADË\u008F\u0086\u0089vf}:|WMZTl;*\")\r\u0005\u0015\n", "ºÐU\\\nß¶2");

        /// <summary>
        /// This is the Ḅrain seed behind _xxx_xx___xxxxxxxxxx_x and the ID check in
        /// _xx____x_xx______xx___.
        /// </summary>
        private static readonly string ___xx_x_xx_____x__x_x_ = _x__x_xx___x___x_x__xx_(",óâüØù×ËóÊÞ¯£", "t®\u0015A\u001Dy-@");

        /// <summary>
        /// This seed feeds both the preview factory and the sanitation field ID computation.
        /// </summary>
        private static readonly string __x_xx_____x_x_x__x_xx_ = _x__x_xx___x___x_x__xx_("°oj`nILDG^(3", "");
    }
}
