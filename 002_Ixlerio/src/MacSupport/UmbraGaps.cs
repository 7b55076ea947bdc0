// Gap: names the macOS helpers of _Umbra.cs (pasteboard ClipboardHelper, MacSpellChecker, RectExtensions) use and no
// file declares. The spell-checker base PlatformSpellChecker is the built Ixlerio.SpellChecker under its scrambled
// name (010 CoreModulesLoader readies it with the language, the data folder, the application folder and a main-thread
// invoker, as ClientContainer calls SpellChecker.Init with the first three): it derives from SpellChecker, declares the
// members MacSpellChecker overrides, and answers SpellChecker's Init and IsKnownWord through them. The pasteboard items
// type is what ClipboardHelper writes as JSON and reads back (no member is called on it); [UmbraPreserve] is
// WelreLio.Umbra.UmbraPreserveAttribute (no behaviour).
using System;
using System.Collections.Generic;

namespace Ixlerio
{
    public abstract class PlatformSpellChecker : SpellChecker
    {
        /// <summary>Readies the checker for a language, the data folder, the application folder and a main-thread invoker.</summary>
        public abstract void Initialize(string firstArgument, string secondArgument, string thirdArgument, Action<Action> invoker);

        public abstract void __xxxxxx__x__xx_x_x____x();

        /// <summary>Whether the word is spelled right.</summary>
        public abstract bool IsCorrect(string word);

        /// <summary>Ignores the word from now on.</summary>
        public abstract void IgnoreWord(string word);

        /// <summary>The guesses for a misspelled word.</summary>
        public abstract List<string> GetGuesses(string word);

        /// <summary>Learns the word.</summary>
        public abstract void LearnWord(string word);

        public override void Init(string language, string applicationDataDirectory, string dictionaryLocation)
        {
            Initialize(language, applicationDataDirectory, dictionaryLocation, null);
        }

        public override bool IsKnownWord(string word)
        {
            return IsCorrect(word);
        }
    }
}

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    /// <summary>An item the editor copies (kept on the pasteboard as JSON by ClipboardHelper.SetContent/GetItems).</summary>
    public class EditorClipboardItem
    {
    }
}

namespace WelreLio.___x_xxx_x__x_x_____xxx
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UmbraPreserveAttribute : WelreLio.Umbra.UmbraPreserveAttribute
    {
    }
}

namespace WelreLio._x_x_x_xx____xx__x_xx___
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UmbraPreserveAttribute : WelreLio.Umbra.UmbraPreserveAttribute
    {
    }
}
