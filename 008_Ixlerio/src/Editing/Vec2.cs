/*
 * Plain mutable 2D float point with a validity flag that defaults to true.
 */
namespace Ixlerio.Editing;

public class Vec2
{
    public float X;

    public float Y;

    public bool Valid = true;
}
