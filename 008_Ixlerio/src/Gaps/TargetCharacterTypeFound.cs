// Gap: the callback of the character finders (MarkerCharacters.FindMarkers and its listed copies MarkerChars,
// WheelPart.SearchInSetCore, CalsaVia.Text.FindLineCharacters ...), which callers hand (index, length) of each character found; no file declares it.
// Callers reach it unqualified, through these namespaces that no file declares (one type for all of them).

namespace Ixlerio
{
    public delegate void TargetCharacterTypeFound(int index, int length);
}

namespace WelreLio._xx_x___xx___xxx______x_.______xxxx_xxxxxxxxxx_x { }
