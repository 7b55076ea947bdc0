/*
 * Presents either one item or a list of items as a single selection, so other code can query both
 * the same way. Each property reads Item when it is set; otherwise it falls back to the first
 * entry of Items or to a fixed default. The display name has two layers: a base value set by the
 * constructor or the setter, and an override that wins in DisplayName once it is non-null.
 * OriginalDisplayName always returns the base value.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public class ItemSelection
    {
        /// <summary>
        /// Item stays settable after construction, so every Item-first property switches to it as
        /// soon as it is assigned.
        /// </summary>
        public _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx Item { get; set; }

        public List<_xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x> Items { get; }

        public _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx ItemType
        {
            get
            {
                // A null Item maps to a fixed fallback type, so ItemType never dereferences null.
                if (this.Item == null)
                {
                    return _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._xx_xxx_xxx____xxx_x___;
                }
                return this.Item.Type;
            }
        }

        public bool IsText
        {
            get
            {
                // The && means Item.Name is read only after ItemType matches the second value. In
                // that case the name must equal the text looked up for MarkdownText.
                return this.ItemType == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__x__xx_xxxxxx___xx_x_ || (this.ItemType == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x_x_xxxxxx_x___x___xxx_ && this.Item.Name == __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x.___xxx_xx___xx_xxx_____(_xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__.MarkdownText));
            }
        }

        public Guid Id
        {
            get
            {
                if (this.Item != null)
                {
                    return this.Item.Id;
                }
                // Guid.Empty stands for "no single item".
                return ItemSelection.EmptyId;
            }
        }

        public Guid SourceId
        {
            get
            {
                if (this.Item != null)
                {
                    return this.Item.SourceId;
                }
                // Expects Items to hold at least one entry whose SourceId has a value. Reading
                // .Value on an empty nullable throws InvalidOperationException.
                return this.Items[0].SourceId.Value;
            }
        }

        public string Name
        {
            get
            {
                if (this.Item != null)
                {
                    return this.Item.Name;
                }
                // Exactly one list entry gives a prefix plus a looked-up label.
                if (this.Items.Count == 1)
                {
                    return ItemSelection.Unscramble("L¤", "") + _x_x_xx___xxx_x_x_x___.GetText(ItemSelection.Unscramble("ÐâÿüÌÎÀÐ\u0092\u0086¼´¶«", ""), 0, false);
                }
                // Any other count, including zero, is formatted and followed by a separator and a
                // looked-up label. For three items, the number 3 leads the text.
                return this.Items.Count.ToString(ItemSelection.Unscramble("\u008Aû", "")) + ItemSelection.Unscramble("@", "|£ã\\") + _x_x_xx___xxx_x_x_x___.GetText(ItemSelection.Unscramble("", ""), 0, false);
            }
        }

        public string Location
        {
            get
            {
                if (this.Item != null)
                {
                    return this.Item.Location;
                }
                return null;
            }
        }

        public string DisplayLocation
        {
            get
            {
                // Only this one item type shows its Location. Every other case shows DisplayName,
                // which may be the override.
                if (this.ItemType == _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__xx_xx_xxx__x_xx_x_xx)
                {
                    return this.Location;
                }
                return this.DisplayName;
            }
        }

        public double Position
        {
            get
            {
                if (this.Item != null)
                {
                    return this.Item.Position;
                }
                // A list selection reports the fixed position 0.5.
                return 0.5;
            }
        }

        public _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ SourceType
        {
            get
            {
                if (this.Item != null)
                {
                    return this.Item.SourceType;
                }
                // Casts the first list entry's source type into the item's nested type, so Items
                // needs at least one entry here as well.
                return (_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_)this.Items[0].SourceType;
            }
        }

        public string DisplayName
        {
            get
            {
                // A non-null override hides the base name but does not replace it.
                if (this.displayNameOverride != null)
                {
                    return this.displayNameOverride;
                }
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        public string OriginalDisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        public void OverrideDisplayName(string displayName)
        {
            // Passing null clears the override, and DisplayName falls back to the base name.
            this.displayNameOverride = displayName;
        }

        public override string ToString()
        {
            // Evaluates all eight properties eagerly and passes them to string.Format in this
            // order. For a list selection, SourceId and SourceType read Items[0].
            return string.Format(ItemSelection.Unscramble("ÓÝóîËÇÄÜ¤\u0086º¡½\u0080\u0082\u009C\u009Dns45]W^P[W+(:/_\u0012@\nR¥ØêêÄ\u0095Ô\u0087Àèë\u009B½Ý\u009CÜ\u0088Ð$X}lRDK|X~1b%sF#\u0015\u0016ç´ë£ã\u0089\u008CÿÕ¢©»¿²\u008AÖ\u0089Ì|$/ErQYQ\\\u0014>>0a\u0018\\\u000CT_Êâ÷úÎïÙÛÛ\u0095\u00AD§²Ü\u0093Ø\u008B\u00A0", ""), new object[]
            {
                this.Item,
                this.ItemType,
                this.Id,
                this.SourceId,
                this.Name,
                this.Location,
                this.SourceType,
                this.DisplayName
            });
        }

        /// <summary>
        /// Leaves Item, Items and both names null.
        /// </summary>
        public ItemSelection()
        {
        }

        public ItemSelection(_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx item, string displayName)
        {
            this.Item = item;
            this.DisplayName = displayName;
            // Items has only a getter, so the constructors are the only place it can be set.
            this.Items = null;
        }

        public ItemSelection(List<_xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x> items)
        {
            this.Item = null;
            // A list selection starts without a base name, so DisplayName is null until it is set
            // or overridden.
            this.DisplayName = null;
            this.Items = items;
        }

        private static readonly Guid EmptyId = Guid.Empty;

        private string displayName;

        private string displayNameOverride;

        /// <summary>
        /// Same XOR scheme as in the other files. The seed sums key[0..3], and each character is
        /// XORed with (seed + 7·i) % 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
