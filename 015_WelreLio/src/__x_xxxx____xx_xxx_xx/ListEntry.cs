/*
 * Holds the id, title, icon and detail text of one entry as public fields filled by the
 * constructor.
 */
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public class ListEntry
	{
		public string Id;
		public string Title;
		public Image Icon;
		public string Detail;

		public ListEntry(string id, string title, Image icon,
			string detail)
		{
			Id = id;
			Title = title;
			Icon = icon;
			Detail = detail;
		}
	}
}
