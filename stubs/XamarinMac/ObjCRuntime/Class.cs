// Stand-in for Xamarin.Mac's ObjCRuntime.Class and Selector: a registered class is its managed type; a selector is its name.
using System;

namespace ObjCRuntime
{
	public class Class
	{
		public Class (Type type) { Type = type; }
		public Type Type { get; }
	}

	public class Selector
	{
		public Selector (string name) { Name = name; }
		public string Name { get; }
	}
}
