/*
 * Turns an entity's text into search words, stored one row per word, with each row tying a term to
 * its brain, its source entity and the source property it came from. SearchTokenizer.CreateTokens
 * picks which properties to read by the source's runtime type and runs each one through Tokenize.
 * It then wraps every word in a SearchToken, whose constructor cuts terms longer than 128
 * characters. ConfigureModel must be applied to the model builder so that the key matching the
 * chosen schema is the one mapped.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
// The column index attribute under its scrambled name (as 010's Account.cs names it); its flag here is the index's IgnoreCase (a search term repeats across sources, so not IsUnique).
using _xx___xxxxxxx_x_x_xx = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx
{
    [Table("SearchTokens")]
    public class SearchToken
    {
        /// <summary>
        /// Longest term that is stored; the constructor logs any longer term and cuts it to this
        /// length.
        /// </summary>
        const int MaxTermLength = 128;

        /// <summary>
        /// Chooses between two key layouts. The legacy schema keys rows on the int property and
        /// stores both Guids as strings, while the current schema keys on the long property.
        /// </summary>
        public static void ConfigureModel(bool legacySchema, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<SearchToken>();
            // In each branch the other key property is ignored, so exactly one key is mapped.
            if (legacySchema)
            {
                entity.Ignore(token => token._x__x____xxx);
                entity.HasKey(token => token._xxxxx__x__x____xx_xxx__);
                // The column name is produced by Decode while the model is built, and the database
                // generates the key value on insert.
                entity.Property(token => token._xxxxx__x__x____xx_xxx__).HasColumnName(Decode("#\u0015", "»ø\u0003²")).ValueGeneratedOnAdd();

                // Legacy tables hold Guid columns as text, so these conversions must match the
                // stored format.
                entity.Property<Guid>(token => token.SourceId).HasConversion<string>();
                entity.Property<Guid>(token => token.BrainId).HasConversion<string>();
            }
            else
            {
                entity.Ignore(token => token._xxxxx__x__x____xx_xxx__);
                entity.HasKey(token => token._x__x____xxx);
                entity.Property(token => token._x__x____xxx).HasColumnName(Decode(":\u001E", "\u008Eä\u0004ûÄ.V²")).ValueGeneratedOnAdd();
            }
        }

        /// <summary>
        /// Applies an XOR mask. The seed is the sum of the key's first four characters, so a key
        /// shorter than four characters throws and any later characters are ignored. Character i is
        /// XORed with (seed + 7·i) % 255. For example, with a seed of 100 the character at index 2
        /// is XORed with (100 + 14) % 255 = 114. The mask never exceeds 254, so only the low eight
        /// bits of a character change, and masking the result again with the same key gives back
        /// the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            // The sum is cast to char, so it wraps modulo 65536 before the per-index arithmetic.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Key under the current schema; ignored under the legacy one.
        /// </summary>
        public long _x__x____xxx { get; set; }
        /// <summary>
        /// Key under the legacy schema, where its column name comes from Decode; ignored otherwise.
        /// </summary>
        public int _xxxxx__x__x____xx_xxx__ { get; set; }

        [_xx___xxxxxxx_x_x_xx(IgnoreCase = true), Column("Term")] public string Term { get; set; }
        [_xx___xxxxxxx_x_x_xx, Column("SourceId")] public Guid SourceId { get; set; }
        [Column("BrainId")] public Guid BrainId { get; set; }
        /// <summary>
        /// Records which source property produced the term; CreateTokens sets a different value for
        /// each property it reads.
        /// </summary>
        [Column("SourceField")] public SourceField __xxx_xxx_x_x__x__x_x__x { get; set; }

        public SearchToken() { }

        /// <summary>
        /// The term must not be null, because its Length is read first. For example, a
        /// 200-character term is logged together with its length and the limit, then stored as its
        /// first 128 characters. A term of exactly 128 characters is stored unchanged.
        /// </summary>
        public SearchToken(Guid brainId, string term, SourceField sourceField, Guid sourceId)
        {
            BrainId = brainId;
            __xxx_xxx_x_x__x__x_x__x = sourceField;
            SourceId = sourceId;

            if (term.Length > MaxTermLength)
            {
                Logger._xxx__x__x____xxx__x__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "IcB?*²ßé\u0090s") + $"{term.Length}" + Decode("<<LL\u0011LZ4 ts", "Ô`\nÕÖ½î\u0010®'") + term + Decode("õÃ\u0083\u0082ØgukthFX\u0011LW'#t/\n\u000CP\u001A\u001FýåþïÌ\u0088\u0087", "ñ]u\u0018") + $"{MaxTermLength}" + Decode("Ô", "¬§\u008E\u001B7Î")), 91);
                Term = term.Substring(0, MaxTermLength);
            }
            else
            {
                Term = term;
            }
        }

        /// <summary>
        /// Shared by all instances; within this class it is used only for the truncation warning.
        /// </summary>
        static readonly ILogger Logger = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("ÛþøæÙÓÐ®é\u008Dº®\u0086Ä¼\u0097dbb;OFKC[W\u0012\"?>\u000C", "\u008C-dqÍð;ÁR\rËmû"));


        /// <summary>
        /// CreateTokens writes each value from a single branch: 1 for the first type's Name, 2 for
        /// its Label, 3 for the second type's Name, 4 for Summary, 5 for Description and 6 for
        /// Location. The numbers are stored, so existing members must keep them.
        /// </summary>
        public enum SourceField
        {
            ___xx____xx____x__x_x_ = 1,
            __xx__x__x_x_xx__x____x_ = 2,
            __x_xx_x_x_xx__xx__xxx__ = 3,
            ____xxxxxxx___xx_xxx_xxx = 4,
            _x_x_____x_xx__x__ = 5,
            _xx_xx_x_x___x_x_xx_xxx = 6
        }
    }

    public class SearchTokenizer
    {
        /// <summary>
        /// The type tests run in order, so a source that matches more than one type is handled by
        /// the first match alone, and any other type throws. Only the first type's Name is
        /// tokenized with simplify set, which sends it through RemoveDiacritics. Every token gets
        /// the source's BrainId and Id. The result is empty when every property read is null.
        /// </summary>
        public static List<SearchToken> CreateTokens(_xxx_x____xxxx_xxxxxxxx source)
        {
            var tokens = new List<SearchToken>();

            if (source is __x_x__xx_x__xxx_x_x____)
            {
                var labeledEntity = source as __x_x__xx_x__xxx_x_x____;

                foreach (var word in Tokenize(labeledEntity.Name, true))
                {
                    tokens.Add(new SearchToken(labeledEntity.BrainId, word, SearchToken.SourceField.___xx____xx____x__x_x_, source.Id));
                }

                if (labeledEntity.Label != null)
                {
                    foreach (var word in Tokenize(labeledEntity.Label, false))
                    {
                        tokens.Add(new SearchToken(labeledEntity.BrainId, word, SearchToken.SourceField.__xx__x__x_x_xx__x____x_, source.Id));
                    }
                }
            }
            else if (source is _______x____xxxx___x___)
            {
                var namedEntity = source as _______x____xxxx___x___;

                if (namedEntity.Name != null)
                {
                    foreach (var word in Tokenize(namedEntity.Name, false))
                    {
                        tokens.Add(new SearchToken(namedEntity.BrainId, word, SearchToken.SourceField.__x_xx_x_x_xx__xx__xxx__, source.Id));
                    }
                }
            }
            else if (source is _____xx___xxx_x__xxxxx)
            {
                var describedEntity = source as _____xx___xxx_x__xxxxx;

                if (describedEntity.Summary != null)
                {
                    foreach (var word in Tokenize(describedEntity.Summary, false))
                    {
                        tokens.Add(new SearchToken(describedEntity.BrainId, word, SearchToken.SourceField.____xxxxxxx___xx_xxx_xxx, source.Id));
                    }
                }

                if (describedEntity.Description != null)
                {
                    foreach (var word in Tokenize(describedEntity.Description, false))
                    {
                        tokens.Add(new SearchToken(describedEntity.BrainId, word, SearchToken.SourceField._x_x_____x_xx__x__, source.Id));
                    }
                }

                if (describedEntity.Location != null)
                {
                    foreach (var word in Tokenize(describedEntity.Location, false))
                    {
                        tokens.Add(new SearchToken(describedEntity.BrainId, word, SearchToken.SourceField._xx_xx_x_x___x_x_xx_xxx, source.Id));
                    }
                }
            }
            else
            {
                throw new Exception(Decode("wYTVJ \u001F6;\u0013\u000B\u0007\"\u0012ïîüê\u0080ÈÀÙÅã«²»º\u0096\u0099\u0087Ûb*EppSJ\\Oni\u001C>0\u000E@S\u0015ó¨Ì÷ñÁÅÖØ²\u0082¸°²\u0097", "µ¢úÎ;>"));
            }

            return tokens;
        }

        static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Returns the split words after ToLowerInvariant, then one initials word when there are at
        /// least two words, then the leading token if there is one. For example, if the split
        /// yields alpha, beta and gamma, the word abg is appended. Null text gives an empty list.
        /// </summary>
        static List<string> Tokenize(string text, bool simplify)
        {
            var words = new List<string>();

            if (text != null)
            {
                if (simplify)
                {
                    text = _____x__x___x_xxxx__x__.RemoveDiacritics(text);
                }

                foreach (var word in SplitWords(text, true))
                {
                    if (word.Length > 0)
                    {
                        words.Add(_____x__x___x_xxxx__x__.ToLowerInvariant(word));
                    }
                }

                if (words.Count() > 1)
                {
                    words.Add(JoinInitials(words));
                }

                // The leading token comes from the unsplit text and is not passed through
                // ToLowerInvariant.
                var leadingWord = GetLeadingToken(text);

                if (leadingWord != null)
                {
                    words.Add(leadingWord);
                }
            }

            return words;
        }

        /// <summary>
        /// Returns the first space-delimited chunk only when the text starts with a WordSeparators
        /// character other than a space; otherwise, including for null or empty text, it returns
        /// null. Because the first character is not a space, the split always has a first entry, so
        /// indexing [0] cannot fail.
        /// </summary>
        public static string GetLeadingToken(string text)
        {
            if (text != null && text.Length > 0 && _____x__x___x_xxxx__x__.WordSeparators.Contains(text[0]) && text[0] != ' ')
            {
                return text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[0];
            }
            return null;
        }

        /// <summary>
        /// Unlike Tokenize, this lowers case before RemoveDiacritics and always splits hyphens. It
        /// appends the first character of each non-empty word, so words split as alpha, beta and
        /// gamma give abg.
        /// </summary>
        public static string GetInitials(string text)
        {
            var initials = new System.Text.StringBuilder();

            text = _____x__x___x_xxxx__x__.ToLowerInvariant(text);
            text = _____x__x___x_xxxx__x__.RemoveDiacritics(text);

            foreach (var word in SplitWords(text, true))
            {
                if (word.Length > 0)
                {
                    initials.Append(word[0]);
                }
            }

            return initials.ToString();
        }

        /// <summary>
        /// Called by Tokenize only when there are two or more words, so a single word never gets a
        /// duplicate one-letter token.
        /// </summary>
        static string JoinInitials(List<string> words)
        {
            var initials = new System.Text.StringBuilder();

            foreach (var word in words)
            {
                if (word.Length > 0)
                {
                    initials.Append(word[0]);
                }
            }

            return initials.ToString();
        }

        /// <summary>
        /// Text must not be null. Hyphens optionally become spaces, and the final split uses
        /// WordSeparators with empty entries dropped.
        /// </summary>
        public static string[] SplitWords(string text, bool splitHyphens)
        {
            if (splitHyphens)
            {
                text = text.Replace('-', ' ');
            }

            // The ideographic comma, fullwidth comma, fullwidth semicolon and ideographic full
            // stop become spaces.
            text = text.Replace('、', ' ').Replace('，', ' ').Replace('；', ' ').Replace('。', ' ');

            var builder = new System.Text.StringBuilder();
            var previous = '\0';

            // A space is put before a CJK character unless the previous character is numeric, and
            // after every CJK character. For example, "3月份" becomes "3月 份" before the split: 月
            // follows the digit 3, so it gets no space, while 份 follows 月, so it does. The
            // starting value '\0' is neither numeric nor CJK.
            foreach (var current in text)
            {
                if (IsCjk(current) && !char.IsNumber(previous))
                {
                    builder.Append(' ');
                }
                else if (IsCjk(previous))
                {
                    builder.Append(' ');
                }

                builder.Append(current);
                previous = current;
            }

            return builder.ToString().Split(_____x__x___x_xxxx__x__.WordSeparators, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 4E00–9FCC is the CJK Unified Ideographs block and 3400–4DB5 is Extension A; the other
        /// ranges are the supplementary-plane Extensions B, C and D.
        /// </summary>
        static bool IsCjk(char character)
        {
            var code = character;
            if (code >= 0x4e00 && code <= 0x9FCC ||
                code >= 0x3400 && code <= 0x4db5 ||
                code >= 0x20000 && code <= 0x2a6d6 ||
                code >= 0x2a700 && code <= 0x2b734 ||
                code >= 0x2b740 && code <= 0x2b81d)
                { return true; }
            return false;
        }
    }
}
