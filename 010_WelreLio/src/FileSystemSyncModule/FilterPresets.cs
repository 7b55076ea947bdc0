/*
 * Holds a fixed table of filter presets, decoded when the class initializes. Entries alternate
 * name and pattern, so preset n has its name at slot 2n and its pattern at slot 2n+1. `GetPattern`
 * maps a null pattern to `FilterPattern.None`, and otherwise creates a pattern with the default
 * flags.
 */
using WelreLio.Filters;

namespace WelreLio.FileSystemSyncModule;

public static class FilterPresets
{
    private static string[] Entries =
    {
        Decode("l (", "¶ÚiCp\u0001"), Decode("\rSZszah", "«æ÷£ï²\u001D"), Decode("", "Éi\u0096\u0011´\u0098½%çqOg}"), Decode("U\u001Bâ½¤©\u0090", "j(®5è\u0003ù"), Decode("YbbysT", ""), Decode("\u0018&}1goR", "]à\u0086vY\u008EÓ"), Decode("t. &2", "c¡Âs\u0085úM\u0018yIq"), Decode("=\u001D\u001C\u000B\nqx", "^´6Ôý\tvÜÑ\u0081#H"), Decode("÷ÅÛ\u00A0¢", "\u007FhC\u0085íÍNÊÕ("), Decode("LFM¼»¢©", ""), Decode("áÙ¢¦", ""), Decode("úÐ×ÖÅÄ4", ""), Decode("Cdzs", "dëÁîÝ©0°$í"), Decode("", ""), Decode("ÜòÇÃÖ×", "\u0008Å\n½ëM/\u0088L"), Decode("Áß\u0091ÇÎd>", ""), Decode("k-$><\u0014", ""), Decode("\u009Fúóâë¼\u0085", "M9\\ÙÈK"), Decode("XrJN", ""), null
    };

    /// <summary>
    /// Two slots make up each preset.
    /// </summary>
    public static int Count => Entries.Length / 2;

    public static string GetName(int index)
    {
        return Entries[index * 2];
    }

    private static string Decode(string encoded, string key)
    {
        // Each char is XORed with `(seed + 7*i) % 255`, where `seed` is the sum of the key's first
        // four chars. For example, the third char uses `(seed + 14) % 255`.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    public static FilterPattern GetPattern(int index)
    {
        var pattern = Entries[index * 2 + 1];

        return pattern == null
            ? FilterPattern.None
            : FilterPattern.Create(pattern,
                FilterPattern.DefaultFlags);
    }
}
