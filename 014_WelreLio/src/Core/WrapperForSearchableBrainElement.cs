/*
 * Presents entities, queries, tags and redirects in one shape for search. A private constructor
 * fixes Id and DataType, and each kind gets its own factory method. Name is computed from DataType
 * when read. Entities and queries use an assigned name, else the entity's NameForSearch, else an
 * empty string. Tags join their label and that name with Separator. Redirects return only their
 * label. The redirect setters drop any value unless DataType is Redirect.
 */
using System;
using ISearchableEntity = WelreLio.Core.Model.ISearchableEntity;
using WelreLio.Core.PersistableObjects;

namespace WelreLio.Core
{
    #region Searchable Entities

    public class WrapperForSearchableBrainElement
    {
        private string _redirectTarget;
        private string _redirectLabel;
        private string _name;

        public Guid Id { get; set; }
        public ISearchableEntity Entity { get; set; }
        public BrainElementDataType DataType { get; set; }
        private string Label { get; set; }
        public Guid IncrementalId { get; private set; }

        public string RedirectTarget
        {
            get { return _redirectTarget; }
            set
            {
                // On a non-redirect wrapper the assignment is silently ignored and the getter
                // keeps returning null.
                if (DataType == BrainElementDataType.Redirect)
                {
                    _redirectTarget = value;
                }
            }
        }

        public string RedirectLabel
        {
            get { return _redirectLabel; }
            set
            {
                if (DataType == BrainElementDataType.Redirect)
                {
                    _redirectLabel = value;
                }
            }
        }

        /// <summary>
        /// A name assigned through Name wins. An unnamed query wrapper has no Entity, so it yields
        /// "".
        /// </summary>
        private string NameOrIncremental => _name ?? Entity?.NameForSearch ?? "";
        
        public string Name
        {
            get
            {
                if (DataType == BrainElementDataType.Entity)
                {
                    return NameOrIncremental;
                }
                
                if (DataType == BrainElementDataType.Query)
                {
                    return NameOrIncremental;
                }
                if (DataType == BrainElementDataType.Tag)
                {
                    // For example, Label "Color" and an assigned name "Red" give "Color" +
                    // Separator + "Red".
                    return Label + Separator + NameOrIncremental;
                }
                if (DataType == BrainElementDataType.Redirect)
                {
                    // A redirect ignores any name assigned through the setter.
                    return Label;
                }
                // Any DataType not handled above falls back to text from TextProvider.
                return TextProvider.GetText(Unscramble("6\t\u0012\u0008âàÝóîÑÇÆ\u0097\u0095©¥»³\u0094\u0084Ñ¾ikk", ""), 0, false);
            }
            // Stored for every kind, but only the entity, query and tag branches read it.
            set { _name = value; }
        }
 
        private WrapperForSearchableBrainElement(Guid idArg, BrainElementDataType typeArg)
        {
            Id = idArg;
            DataType = typeArg;
        }
        
        public static WrapperForSearchableBrainElement NewEntity(ISearchableEntity entityArg)
        {
            // Id is taken from the entity, so a null entityArg throws here.
            return new WrapperForSearchableBrainElement(entityArg.Id, BrainElementDataType.Entity) {Entity = entityArg};
        }

        public static WrapperForSearchableBrainElement NewForQuery(Guid queryIdArg)
        {
            return new WrapperForSearchableBrainElement(queryIdArg, BrainElementDataType.Query);
        }

        public static WrapperForSearchableBrainElement NewForTag(Guid idArg, string nameArg, Guid incremetalIdArg)
        {
            // Only tag wrappers set IncrementalId; all other kinds keep Guid.Empty.
            return new WrapperForSearchableBrainElement(idArg, BrainElementDataType.Tag)
                {Label = nameArg, IncrementalId = incremetalIdArg};
        }

        public static WrapperForSearchableBrainElement NewForRedirect(string labelArg)
        {
            // Every redirect wrapper has Guid.Empty as Id, so Id cannot tell redirects apart.
            return new WrapperForSearchableBrainElement(Guid.Empty, BrainElementDataType.Redirect){Label = labelArg};
        }
        
        /// <summary>
        /// Same character transform as the copy in BuiltInTags: the first four key characters are
        /// summed, and each character is XORed with (sum + i * 7) % 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var sufix = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; ++i)
                chars[i] = (char) (chars[i] ^ (sufix + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Computed once when the type initializes, then placed between label and name in tag
        /// wrapper names.
        /// </summary>
        public static readonly string Separator = Unscramble("·₼\u0085", "\n¯ôè\u0082pë");
    }
    #endregion
}
