/*
 * Names the two kinds of shareable item, numbered 1 and 2.
 */
namespace WelreLio.Core.Enums;

public enum ShareableItemType
{
    BrainAccessEntry = 1,
    Calendar = 2,
}
