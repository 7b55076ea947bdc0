/*
 * Gives star ratings whose numbers equal their star counts, 1 to 5.
 */
namespace WelreLio.Core.Enums;

public enum Rating
{
	OneStar = 1,
	TwoStars = 2,
	ThreeStars = 3,
	FourStars = 4,
	FiveStars = 5,
}
