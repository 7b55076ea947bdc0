/*
 * Builds a confirmation dialog about one item, identified by a Guid and shown by its name, with a
 * checkbox below the message. When the dialog closes with its result equal to the Label member and
 * the box is ticked, the item's id is added to a stored id collection. That collection is read
 * from and written back to a static property.
 */
using System;
using Xwt;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class _x_x___xxx_x_xx_x____x__ : ___xxxx__xx___x_xx_x___
    {
        private readonly Guid _itemId;
        private readonly string _itemName;
        private CheckBox _dontAskAgainCheckBox;

        public _x_x___xxx_x_xx_x____x__(Guid itemId, string itemName)
        {
            _itemId = itemId;
            _itemName = itemName;
            BuildContent();
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            // Both conditions are required: the Label result alone, or a ticked box with any other
            // result, records nothing.
            if (___x_xxxxxxxxx_xx___xx == ______xxxxxxxx___xx___x.Label && _dontAskAgainCheckBox.State == CheckBoxState.On)
            {
                // The collection is assigned back after Add rather than only changed in place, so
                // the property's setter receives the updated collection.
                var ignoredIds = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x_xx_____x___x_x_x_x;
                ignoredIds.Add(_itemId);
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x_xx_____x___x_x_x_x = ignoredIds;
            }
        }

        private void BuildContent()
        {
            Title = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("¶fybyxC\u0003z^5\u001F5%-\u000C\u0003\u001D(äëàûðÁÅÖÜ¤", ""), 0, false);
            Width = 350;

            _xxxx_xx_x____xx___x_xx_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("3\r\u000Bòâúµíâ", "µ!\u000C\u008EÐÆ\u00ADÑ~"), 0, false),
	            new string[] { WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("¯\u0081\u008Fwe\u007F6\\GCW^.", ""), 0, false) });

            // The message is formatted with the item name as its single argument and wraps by word
            // within 400 pixels.
            VBox mContainer = new VBox();
            Content = mContainer;
            var lbl = new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("çÔËÌ§ª±õ¬\u008C\u0087¡\u009Bt~}tL{UTQ(!64\u0005\r\u000B", "\u001FÅzK~¥|wÜ"), 1, new string[] { _itemName }))
            {
                MarginBottom = 10,
                WidthRequest = 400,
                Wrap = WrapMode.Word
            };

            _dontAskAgainCheckBox = new __xx_x_x__x__x_x___xxx_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(DecodeString("", "BÔ\u001DÒaN6¿d"), 0, false)) { MarginLeft = 20 };

            mContainer.PackStart(lbl);
            mContainer.PackStart(_dontAskAgainCheckBox);
        }

        /// <summary>
        /// Same scheme as the other file: each character is XORed with (seed + i * 7) % 255, seeded
        /// by the sum of the key's first four characters.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed;

            char[] chars;

            seed = (char)(key[0] + key[1] + key[2] + key[3]);

            chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return (new string(chars));
        }
    }
}
