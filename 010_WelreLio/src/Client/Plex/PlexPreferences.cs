/*
 * View modes run from 0 to 4; layout kinds count from 1, and Unknown is -1.
 */
namespace WelreLio.Client.Plex
{
	public enum ViewModeType
	{
		Normal = 0,
		NormalPlusOne = 1,
		Outline = 2,
		Mindmap = 3,
		Expanded = 4,
	}

	public enum LayoutType
	{
		Unknown = -1,
		CenterPlex = 1,
		Pin,
		PastThoughtList,
		Selected,
	}
}
