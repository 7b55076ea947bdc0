/*
 * Pairs a TextRange with its text and a source string; holds data with no behaviour.
 */
namespace Ixlerio.Content
{
    public class TextAnchor
    {
        public TextRange Range
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }

        public string Source
        {
            get;
            set;
        }
    }
}
