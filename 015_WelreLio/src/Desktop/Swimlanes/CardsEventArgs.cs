using System.Collections.Generic;
using Xwt;
namespace WelreLio.Desktop.Swimlanes
{



	/// <summary>
	/// Handled always starts false; Items is stored as given, so later changes to that list show
	/// through.
	/// </summary>
	public class CardsEventArgs : global::System.EventArgs
	{ public CardsEventArgs(Point location,List<___xx_x_x_x_x__xx____x__.___xxxxxxxxxxx_xxxxx> items,bool option){Location = location; Items = items; Option = option; Handled = false;} public Point Location; public List<___xx_x_x_x_x__xx____x__.___xxxxxxxxxxx_xxxxx> Items;public bool Handled; public bool Option;}
}
