// The export result of MindMapBrainDataExporter.cs, in a file of its own so that it is built while the exporters there wait.
namespace WelreLio.Desktop.DataExport
{
	public sealed class ExportResult
	{
		public bool Succeeded
		{
			get;
		}
		public string Message
		{
			get;
		}
		private ExportResult(bool succeeded, string message)
		{
			this.Succeeded = succeeded;
			this.Message = message;
		}
		
		public static ExportResult Success(string message)
		{
			return new ExportResult(true, message);
		}
		
		public static ExportResult Failure(string message)
		{
			return new ExportResult(false, message);
		}
	}
}
