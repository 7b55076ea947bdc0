/*
 * Holds one search hit in one of four shapes fixed by its factory: wrapped entity, bare id, nested
 * hit with a prefix and owner id, or free text. The constructor is private, so only the factories
 * set OwnerId and Text. DisplayName then builds its text from Type, the stored name, the entity
 * and the prefix.
 */
using System;
using ISearchableEntity = WelreLio.Core.Model.ISearchableEntity;
using WelreLio.Core.Models;

namespace WelreLio.Core
{
    public class SearchResult
    {
        /// <summary>
        /// Keys under four characters skip decoding, so this literal is kept as is.
        /// </summary>
        public static readonly string Separator = Decode("t⁹B", "");

        private string _description;
        private string _hint;
        private string _displayName;

        public Guid Id { get; set; }
        public ISearchableEntity Entity { get; set; }

    /// <summary>
    /// XORs each character with (sum of the first four key characters + 7 × position) mod 255; for
    /// example, the offset at position 2 is that sum plus 14.
    /// </summary>
    private static string Decode(string encoded, string key)
    {
    if (key.Length < 4) return encoded;
    char decryptKey = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = encoded.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
        chars[i] = (char)(chars[i] ^ ((decryptKey + i * 7) % 255));
    }
    return new string(chars);
    }

        public SearchResultType Type { get; set; }

        private string Text { get; set; }

        public Guid OwnerId { get; private set; }

        public string Description
        {
            get { return _description; }
            set
            {
                // Writes are silently dropped unless Type is Text, and Hint below follows the same
                // rule.
                if (Type == SearchResultType.Text)
                    _description = value;
            }
        }

        public string Hint
        {
            get { return _hint; }
            set
            {
                if (Type == SearchResultType.Text)
                    _hint = value;
            }
        }

        public string DisplayName
        {
            get
            {
                // A name set through DisplayName wins, then the entity's search name, then an
                // empty string, as for FromId results.
                var name = _displayName != null
                               ? _displayName
                               : (Entity != null ? Entity.NameForSearch : "");
                if (Type == SearchResultType.Entity)
                    return name;
                if (Type == SearchResultType.Id)
                    return name;
                if (Type == SearchResultType.Nested)
                    return Text + Separator + name;
                if (Type == SearchResultType.Text)
                    return Text;
                // Reached only when Type holds a value other than the four handled above, which
                // its public setter allows.
                return ResourceText.Get(Decode("", ")\u0083\"Þw\u001A"), 0, false);
            }
            set { _displayName = value; }
        }

        private SearchResult(Guid id, SearchResultType type)
        {
            Id = id;
            Type = type;
        }

        public static SearchResult FromEntity(ISearchableEntity entity)
        {
            // Throws on a null entity, because its Id is read before anything else.
            return new SearchResult(entity.Id, SearchResultType.Entity)
            {
                Entity = entity
            };
        }

        public static SearchResult FromId(Guid id)
        {
            return new SearchResult(id, SearchResultType.Id);
        }

        public static SearchResult FromNested(Guid id, string prefix, Guid ownerId)
        {
            return new SearchResult(id, SearchResultType.Nested)
            {
                Text = prefix,
                OwnerId = ownerId
            };
        }

        public static SearchResult FromText(string text)
        {
            return new SearchResult(Guid.Empty, SearchResultType.Text)
            {
                Text = text
            };
        }
    }
}
