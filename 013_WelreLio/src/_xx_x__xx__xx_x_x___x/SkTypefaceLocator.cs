using System.IO;
using WelreLio.___xxxxx___x____x_______;
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio._xx_x__xx__xx_x_x___x;

internal sealed class SkTypefaceLocator : ITypefaceLocator
{
    public string _xxx___x_xx___x_x__x(string familyName, int weight, int width, bool italic, bool flag)
    {
        var originalFile = Ixlerio.___x_x___xx_x______xxx__.____xx_xxxx___xx__x_xxx.__x__x_xx____xxx____xxx_(familyName, weight,
            width,
            italic ? SkiaSharp.SKFontStyleSlant.Italic : SkiaSharp.SKFontStyleSlant.Upright, flag, out var found);

        if (found)
        {
            var assembly = Ixlerio.___x_x___xx_x______xxx__.____xx_xxxx___xx__x_xxx.___xx___x__x_x_xx_();
            originalFile.Substring(originalFile.LastIndexOf(DecodeString("ù", "")));
            var directory = _xx__xx__x_x_xxx_xx_x_x_.__xxx___x__xx_x___x_x_x.______x____x_x_xx__xx_x(familyName);
            Directory.CreateDirectory(directory);
            var outputPath = Path.Combine(directory, originalFile);
            using (var resourceStream = assembly.GetManifestResourceStream(originalFile))
            using (var fileStream = new FileStream(outputPath, FileMode.Create))
            {
                resourceStream.CopyTo(fileStream);
            }

            return directory;
        }

        return Directory.GetParent(originalFile).FullName;
    }


    public bool _x_x_xx_xx_x_xxx__xx(string familyName)
    {
        return Ixlerio.___x_x___xx_x______xxx__.____xx_xxxx___xx__x_xxx._x_xx__x_x_xx_xxx_x___x(familyName);
    }

    internal void _xxxx_x__xxxxxxx_xxx_x__()
    {
        _x_x__xxx_xx___x_______x._x____xxxx_xx__x_xx__xx._xx_xxx_x_xx_________._xxxx_xx__xx_xxxxxxx__(this);
    }

    private static string DecodeString(string encoded, string keyText)
    {
        char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
        char[] chars = encoded.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }

        return new string(chars);
    }
}
