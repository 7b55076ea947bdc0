// Gap: the platform spell checker that ClientContainer.Initialize resolves and readies on Windows (the scrambled
// Windows registration and canvas create Ixlerio.WpfEditor.WindowsSpellChecker, which stands
// nowhere). The plainest working checker: the word list of the chosen language, read from the dictionary folder the
// program names (<language>.dic, one word a line; a "/flags" suffix and a leading count line are skipped).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixlerio
{
    public class WordListSpellChecker : SpellChecker
    {
        readonly HashSet<string> words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public override void Init(string language, string applicationDataDirectory, string dictionaryLocation)
        {
            words.Clear();
            string path = Path.Combine(dictionaryLocation, language + ".dic");
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadLines(path))
            {
                string word = line.Split('/')[0].Trim();
                if (word.Length > 0 && !word.All(char.IsDigit)) words.Add(word);
            }
        }

        public override bool IsKnownWord(string word) => words.Contains(word);
    }
}
