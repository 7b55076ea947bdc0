// Stand-in for Xamarin.Mac's Foundation registration attributes (Register, Export, Outlet, Action): they name what the host connects.
using System;

namespace Foundation
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) { Name = name; }
		public string Name { get; set; }
	}

	[AttributeUsage (AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
	public class ExportAttribute : Attribute
	{
		public ExportAttribute () { }
		public ExportAttribute (string selector) { Selector = selector; }
		public string Selector { get; set; }
	}

	[AttributeUsage (AttributeTargets.Property)]
	public sealed class OutletAttribute : ExportAttribute
	{
		public OutletAttribute () { }
	}

	[AttributeUsage (AttributeTargets.Method)]
	public sealed class ActionAttribute : ExportAttribute
	{
		public ActionAttribute (string selector) : base (selector) { }
	}
}
