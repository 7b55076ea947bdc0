// Stand-in for the Xwt UI toolkit (headless): accessibility roles (the project imports Xwt.Accessibility).
namespace Xwt.Accessibility
{
	public enum Role { None }
}
