/*
 * Holds the type, kind, id, name and label of one entry as settable properties.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x {
	using System;
	using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;

	public class EntryInfo {
		/// <summary>
		/// entryKind is stored in EntryKind, whose type is EntryState.
		/// </summary>
		public EntryInfo(WelreLio.Common.EntryType entryType, Guid id, string name, string label, WelreLio.Common.EntryState entryKind) {
			this.EntryType = entryType;
			this.Id = id;
			this.Name = name;
			this.Label = label;
			this.EntryKind = entryKind;
		}
		public WelreLio.Common.EntryType EntryType { get; set; }
		public WelreLio.Common.EntryState EntryKind { get; set; }
		public string Name { get; set; }
		public string Label { get; set; }
		public Guid Id { get; set; }
	}
}
