/*
 * A plain data record with a Guid identifier, a second Guid identifier, text and a kind value.
 */
namespace WelreLio.Engine.Storage.Entries
{
	public class EntryRecord
	{
		public global::System.Guid Id { get;set; }

		public global::System.Guid OwnerId { get;set; }

		/// <summary>
		/// Has no initializer, so it stays null until it is set.
		/// </summary>
		public string Text { get;set; }

		public global::WelreLio._x___xxxxxxx_x_xx___.________xx_xx___x______x Kind { get;set; }

	}

}
