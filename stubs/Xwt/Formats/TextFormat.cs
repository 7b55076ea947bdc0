// Stand-in for the Xwt UI toolkit (headless): text formats of rich text (the project imports Xwt.Formats).
namespace Xwt.Formats
{
	public class TextFormat
	{
		TextFormat (string name)
		{
			Name = name;
		}

		public string Name { get; }

		public static readonly TextFormat Plain = new TextFormat ("plain");
		public static readonly TextFormat Markdown = new TextFormat ("markdown");
	}
}
