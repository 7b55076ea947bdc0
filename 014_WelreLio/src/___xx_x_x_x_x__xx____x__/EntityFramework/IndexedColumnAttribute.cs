/*
 * Marks an entity property for an index built by EnsureIndexes; IsUnique and IgnoreCase each add a
 * fixed fragment to the generated command.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class IndexedColumnAttribute : Attribute
	{
		public bool IsUnique { get; set; }

		public bool IgnoreCase { get; set; }
	}
}
