/*
 * Holds one selectable option as four public fields: a name, a description, an icon and a string
 * value. The constructor sets all four, and they remain writable afterwards.
 */
namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class PromptOption
    {
        public string Name;
        public string Description;
        public Xwt.Drawing.Image Icon;
        public string Value;

        public PromptOption(string name, string description, Xwt.Drawing.Image icon, string value)
        {
            Name = name;
            Description = description;
            Icon = icon;
            Value = value;
        }
    }
}
