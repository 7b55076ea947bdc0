// Gap: the system services that MacMain.RegisterServices registers as a singleton (its readable twin
// MacPlatformRegistration.cs: SystemServices); declared nowhere under any name (the scrambled copy of MacMain names it
// WelreLio._x_______xxx_xxx__x_x_.__x_x__xx_x_xxxx_xxxxx, declared nowhere either). The registration only makes it; the files
// that call its members (015 Desktop/BrainAction.Attachment.cs, NotesPlugins/xxxx_x_xxxx__x_x__.cs) are not built.
// Also joined in MacMain.cs (no file declares the names it gave): the typeface manager, MacSkiaTypefaceManager in the
// readable twin, is registered as the built implementation of the contract, SkiaTypefaceManager of 007; the
// spell checker (Ixlerio.____xxxxxxxx__xxx_xx_, whose language list the options dialog and the client preferences read)
// as the base the client container resolves, Ixlerio.SpellChecker, with the built WordListSpellChecker.
namespace WelreLio._x_xxxx___xx_xx_xx_x_
{
    public class SystemServices
    {
    }
}
