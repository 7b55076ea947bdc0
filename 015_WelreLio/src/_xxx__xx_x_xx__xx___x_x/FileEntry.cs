using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class FileEntry
	{
		public string Name;
		public string Description;
		public Image Icon;
		public string Location;

		/// <summary>
		/// Initializes a new instance of the <see cref="FileEntry"/> class.
		/// </summary>
		public FileEntry(string name, string description, Image icon, string location)
		{
			Name = name;
			Description = description;
			Icon = icon;
			Location = location;
		}
	}
}
