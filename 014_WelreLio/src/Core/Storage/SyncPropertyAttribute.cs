/*
 * Marks a property for sync, with flags for required and read-only; single use, inherited.
 */
using System;

namespace WelreLio.Core.Storage
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class SyncPropertyAttribute : Attribute
	{
		public bool IsRequired
		{
			get;
			set;
		}

		public bool IsReadOnly
		{
			get;
			set;
		}

		public SyncPropertyAttribute()
		{
		}
	}
}
