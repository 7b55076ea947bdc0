/*
 * Event data that carries an Xwt point, a list of items and an option flag, plus a Handled flag.
 */
using System.Collections.Generic;
using Xwt;
namespace WelreLio.Desktop.Swimlanes
{



	/// <summary>
	/// The constructor always sets Handled to false, and every field stays public and writable
	/// afterwards.
	/// </summary>
	public class CardsEventArgs : global::System.EventArgs
	{ public CardsEventArgs(Point location,List<garvabex._x__xxx_xx_x__xxx_x_xx_> items,bool option){Location = location; Items = items; Option = option; Handled = false;} public Point Location; public List<garvabex._x__xxx_xx_x__xxx_x_xx_> Items;public bool Handled; public bool Option;}
}
