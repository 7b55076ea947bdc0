/*
 * Defines ten concrete arrange commands, one for each order: Name, Type, DateModified, DateCreated
 * and DateActivated, plus a Reverse form of each. Every class overrides only Order, so enabling,
 * checked state and execution all come from ArrangeCommand. ArrangeCommand saves the order's name
 * as the brain's child-arrange setting and rearranges the view. Each class is registered under a
 * View.Arrange identifier that matches its order.
 */
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	[Command("View.Arrange.Name")]
	public class ArrangeByNameCommand : ArrangeCommand
	{
		/// <summary>
		/// Order is read in two places: on execution, where Order.ToString() becomes the stored
		/// setting value, and when IsChecked compares it with the brain's current arrange order.
		/// </summary>
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.Name;
			}
		}
	}

	[Command("View.Arrange.Type")]
	public class ArrangeByTypeCommand : ArrangeCommand
	{
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.Type;
			}
		}
	}

	[Command("View.Arrange.DateModified")]
	public class ArrangeByDateModifiedCommand : ArrangeCommand
	{
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.DateModified;
			}
		}
	}

	[Command("View.Arrange.DateCreated")]
	public class ArrangeByDateCreatedCommand : ArrangeCommand
	{
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.DateCreated;
			}
		}
	}

	[Command("View.Arrange.DateActivated")]
	public class ArrangeByDateActivatedCommand : ArrangeCommand
	{
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.DateActivated;
			}
		}
	}

	/// <summary>
	/// Each reverse variant maps to its own enum value rather than flipping a flag. IsChecked
	/// therefore tells, for example, Name apart from NameReverse, so at most one of the pair
	/// appears checked.
	/// </summary>
	[Command("View.Arrange.NameReverse")]
	public class ArrangeByNameReverseCommand : ArrangeCommand
	{
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.NameReverse;
			}
		}
	}

	[Command("View.Arrange.TypeReverse")]
	public class ArrangeByTypeReverseCommand : ArrangeCommand
	{
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.TypeReverse;
			}
		}
	}

	[Command("View.Arrange.DateModifiedReverse")]
	public class ArrangeByDateModifiedReverseCommand : ArrangeCommand
	{
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.DateModifiedReverse;
			}
		}
	}

	[Command("View.Arrange.DateCreatedReverse")]
	public class ArrangeByDateCreatedReverseCommand : ArrangeCommand
	{
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.DateCreatedReverse;
			}
		}
	}

	/// <summary>
	/// This class mirrors ArrangeByDateActivatedCommand but supplies the reversed order value.
	/// </summary>
	[Command("View.Arrange.DateActivatedReverse")]
	public class ArrangeByDateActivatedReverseCommand : ArrangeCommand
	{
		protected override WelreLio.Common.BrainSettings.ArrangeOrder Order
		{
			get
			{
				return WelreLio.Common.BrainSettings.ArrangeOrder.DateActivatedReverse;
			}
		}
	}
}
