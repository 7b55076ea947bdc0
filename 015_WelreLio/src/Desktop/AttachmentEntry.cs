/*
 * Holds the name, description, icon image and link of one attachment as public fields, all set
 * once by the constructor.
 */
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class AttachmentEntry
    {
        public string Name;
        public string Description;
        public Image Icon;
        public string Link;

        public AttachmentEntry(string name, string description, Image icon, string link)
        {
            Name = name;
            Description = description;
            Icon = icon;
            Link = link;
        }
    }
}
