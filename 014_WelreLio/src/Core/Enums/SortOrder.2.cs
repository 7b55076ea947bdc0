using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

/// <summary>
/// Reverse members are not at a fixed offset from their base: Modified is 3 and ModifiedReverse 6,
/// while Name is 1 and NameReverse 9. Map each pair explicitly rather than by adding to the value.
/// 0 is not a member.
/// </summary>
public enum SortOrder
{
	/// <summary>
	/// Order by name
	/// </summary>
	[UmbraPreserve]
	Name = 1,
	/// <summary>
	/// Order by Type
	/// </summary>
	[UmbraPreserve]
	Type = 2,
	/// <summary>
	/// Order by modified date
	/// </summary>
	[UmbraPreserve]
	Modified = 3,
	/// <summary>
	/// Order by created date
	/// </summary>
	[UmbraPreserve]
	Created = 4,
	/// <summary>
	/// Order by accessed date
	/// </summary>
	[UmbraPreserve]
	Activated = 5,
	/// <summary>
	/// Order by modified date oldest first
	/// </summary>
	[UmbraPreserve]
	ModifiedReverse = 6,
	/// <summary>
	/// Order by created date oldest first
	/// </summary>
	[UmbraPreserve]
	CreatedReverse = 7,
	/// <summary>
	/// Order by accessed date oldest first
	/// </summary>
	[UmbraPreserve]
	ActivatedReverse = 8,
	/// <summary>
	/// Reverse order by name
	/// </summary>
	[UmbraPreserve]
	NameReverse = 9,
	/// <summary>
	/// Reverse order by Type
	/// </summary>
	[UmbraPreserve]
	TypeReverse = 10,
}
