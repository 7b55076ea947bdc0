namespace WelreLio.__xx__x__x_x__xxxxxx_x_x {
	using System;
	using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;

	public class EntryInfo {
		public EntryInfo(_xx_xxx_x_x__xx_xx__xx_x entryType, Guid id, string name, string label, __x_xx_x_x___x__x_xxxx__ entryKind) {
			this.EntryType = entryType;
			this.Id = id;
			this.Name = name;
			this.Label = label;
			this.EntryKind = entryKind;
		}
		public _xx_xxx_x_x__xx_xx__xx_x EntryType { get; set; }
		public __x_xx_x_x___x__x_xxxx__ EntryKind { get; set; }
		public string Name { get; set; }
		public string Label { get; set; }
		public Guid Id { get; set; }
	}
}
