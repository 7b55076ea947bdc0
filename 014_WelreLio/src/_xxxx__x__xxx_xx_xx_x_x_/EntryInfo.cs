/*
 * Holds one entry's kind, id, name, description and status as settable properties; the constructor
 * fills all five from its arguments without checking them.
 */
using System;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
	public class EntryInfo
	{
		public EntryInfo(WelreLio.Common.EntryType kind,
			Guid id, string name, string description,
			WelreLio.Core.EntryKind status)
		{
			Kind = kind;
			Id = id;
			Name = name;
			Description = description;
			Status = status;
		}

		public WelreLio.Common.EntryType Kind { get; set; }

		public WelreLio.Core.EntryKind Status { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public Guid Id { get; set; }
	}
}
