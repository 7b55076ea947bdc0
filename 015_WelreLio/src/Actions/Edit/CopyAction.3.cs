/*
 * Stamps a serialization with the current brain as its exchange origin.
 */
using WelreLio.Data.Model.DataExchange;
using WelreLio.Data;

namespace WelreLio.Actions.Edit
{
	public partial class CopyAction
	{
		public static void SetOrigin(ISerialization serialization)
		{
			serialization.Origin = ExchangeOrigin.FromBrain(Brain);
		}
	}
}
