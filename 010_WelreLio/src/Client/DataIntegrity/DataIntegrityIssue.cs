/*
 * One problem found during an integrity run. It carries the affected entity and up to two actions
 * the user may choose.
 */
using WelreLio.Core.Model;

namespace WelreLio.Client.DataIntegrity
{
	public sealed class DataIntegrityIssue
	{
		public string ShortDescription { get; set; }

		public string LongDescription { get; set; }

		public SyncEntityBase Entity { get; set; }

		public DataIntegrityTaskAction Action { get; set; }
		public DataIntegrityTaskAction Action2 { get; set; }
	}
}
