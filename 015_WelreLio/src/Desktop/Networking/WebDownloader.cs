/*
 * Fetches a URL over HTTP, either returning the whole body as text or streaming it into a file
 * while reporting whole-percent progress. Both public methods get their response from one private
 * helper that sets the request's Date header.
 */
namespace WelreLio.Desktop.Networking {

	public class
		WebDownloader {

		public static async System.Threading.Tasks.Task<string> DownloadStringAsync(string url) {
			System.Net.WebResponse response =
				await GetResponseAsync(url);
			// The body is decoded by StreamReader's default UTF-8 handling, which switches
			// encoding if a byte-order mark is found.
			string text = "";
			using (System.IO.StreamReader
				reader =
				new System.IO.StreamReader(response.GetResponseStream()))
				text =
					await
					reader.ReadToEndAsync();

			return text;
		}

		public static async System.Threading.Tasks.Task
			DownloadFileAsync(
			string url,
			string filePath,
			System.Action<int> progressChanged) {
			System.Net.WebResponse response =
				await GetResponseAsync(url);
			using (System.IO.Stream
				responseStream =
				response.GetResponseStream())

			using (System
				.IO.FileStream
					fileStream =
					System.IO.File.Create(filePath)) {
				// Copying in 20480-byte chunks keeps memory use fixed, however large the file is.
				byte[]
					buffer =
					new
						byte[20480];
				int
					bytesRead =
					  0;
				long
					totalBytesRead =
						0;
				int
					lastPercent =
						0;
				while
				((
					bytesRead =
						await
						responseStream.ReadAsync(
							buffer,
							0,
							 buffer.Length)) > 0) {
					await fileStream
					.WriteAsync(
						 buffer,
						0,
						bytesRead);
					totalBytesRead +=
						bytesRead;
					// ContentLength is -1 when the server sends no length, so progress is skipped
					// but the copy still finishes.
					if (response.ContentLength <= 0)
						continue;
					// For example, 30720 of 102400 bytes gives 0.3 × 100 = 30, and the int cast
					// truncates any fraction.
					int
						percent =
							(int)(totalBytesRead /
									((double)
										response
										.
										ContentLength) *
									100);
					// The callback fires only when the whole-number percent changes, and a value
					// of 0 is never reported.
					if
					(
						percent !=
						lastPercent) {
						lastPercent =
							percent;
						progressChanged(
							lastPercent);
					}
				}
			}
		}

		private static async System.Threading.Tasks.Task<System.Net.WebResponse> GetResponseAsync(
			string
				url) {
			System.DateTime now = System.DateTime.UtcNow;
			System.Net.HttpWebRequest request =
				System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
			// The Date header is set to the current UTC time just before the request is sent.
			request.Date =
				now; return
				await
				request.GetResponseAsync();
		}
	}
}
