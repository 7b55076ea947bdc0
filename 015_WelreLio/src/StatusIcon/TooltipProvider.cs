/*
 * Pairs a small record of an index, a position and a box with a provider that, when built, makes
 * its inherited widget sensitive and removes its left and right margins. The provider's overridden
 * string property returns fixed text decoded by a private XOR routine each time it is read.
 */
namespace WelreLio.StatusIcon;

using System;
using Ixlerio.___x____xxx___xxx______x____x.__x_x___x_xxx._x__x___x_x___x__;
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
using Ixlerio.____x_x_xxxxxx___x_x;
using IxlerioXwtFramework;
using Xwt;

public class TooltipItemInfo {
    public readonly int Index;
    public readonly float X;
    public readonly float Y;
    public readonly ContainerBox Item;

    public TooltipItemInfo(int index, float x, float y, ContainerBox item) {
        Index = index;
        X = x;
        Y = y;
        Item = item;
    }
}

public class TooltipProvider : ___xx_x_x_xx_xx_x_xx_xxx {
    public TooltipProvider(_x_xxxxxx_x_x_x_x_xx_xx parent) : base(parent) {
        ______xxxx_xxx_x__xx_.Sensitive = true;
        ______xxxx_xxx_x__xx_.MarginLeft = 0;
        ______xxxx_xxx_x__xx_.MarginRight = 0;
    }

    protected override string _xx_xxx__xx______xxxx__x {
        get {
            // The text is decoded again on every get and keeps the input's length of ten
            // characters; only four of the twelve key characters affect the result.
            return DecodeString("¯\u008d\u009d\u0099ì\u00b1¼àê³", "8\u009fá\u0091«÷Í×AÌüÛ");
        }
    }

    private static string DecodeString(string encoded, string key) {
        // The same four-character sum as in SearchTooltip, so keys shorter than four characters
        // throw here too.
        char xorKey = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] encryptedArray = encoded.ToCharArray();
        for (int i = 0; i < encryptedArray.Length; i++)
        {
            encryptedArray[i] = (char)(encryptedArray[i] ^ (xorKey + i * 7) % 255);
        }
        return new string(encryptedArray);
    }
}
