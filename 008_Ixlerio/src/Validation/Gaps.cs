// Types that ValidationError names and no file declares; only what it uses.
namespace Ixlerio.Validation
{
    /// <summary>What a validation error is about.</summary>
    public enum ValidationErrorType
    {
        Html,
        Css,
        Element,
        Attribute
    }

    /// <summary>Where an element stands in the text: its opening tag, its content and its closing tag.</summary>
    public class ElementLocation
    {
        public readonly TextPosition TagStart;
        public readonly TextPosition ContentStart;
        public readonly TextPosition TagEnd;

        public ElementLocation(ElementLocationBuilder builder)
        {
            TagStart = builder.TagStart;
            ContentStart = builder.ContentStart;
            TagEnd = builder.TagEnd;
        }
    }

    /// <summary>The changeable form of an ElementLocation.</summary>
    public class ElementLocationBuilder
    {
        public TextPosition TagStart;
        public TextPosition ContentStart;
        public TextPosition TagEnd;

        public void CopyFrom(ElementLocation location)
        {
            TagStart = location.TagStart;
            ContentStart = location.ContentStart;
            TagEnd = location.TagEnd;
        }
    }
}
