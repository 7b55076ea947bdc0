/*
 * Fetches a URL over HTTP, either reading the whole body as a string or streaming it into a file
 * while reporting whole-number percent progress. Both public methods obtain their response from
 * GetResponseAsync, which stamps each request with the current UTC date.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace WelreLio.Desktop.Web
{
	public class WebDownloader
	{
		public static async Task < string > DownloadStringAsync(string url)
		{
			var response  = await GetResponseAsync(url);
			string content = "";
			// Disposing the reader also closes the response stream it wraps.
			using (StreamReader reader = new StreamReader (response.GetResponseStream ())) {
				content = await reader.ReadToEndAsync ();
			}
			return content;
		}
		public static async Task DownloadFileAsync(
			string url,
			string filePath,
			Action<int> progressChanged
		)
		{
			int lastPercent  = 0;
			var response  = await GetResponseAsync(url);
			byte[] buffer  = new byte[20480];
			int bytesRead  = 0;
			long totalBytesRead  = 0;
			using (var responseStream = response.GetResponseStream ()) {
				using (var fileStream = File.Create (filePath)) {
					while ((bytesRead = await responseStream.ReadAsync(buffer, 0, buffer.Length)) > 0) {
						await fileStream.WriteAsync (buffer, 0, bytesRead);
						totalBytesRead += bytesRead;
						// An unknown length (ContentLength -1) still writes the file but skips
						// progress.
						if (response.ContentLength <= 0) {
							continue;
						}
						// Example: 10240 of 40960 bytes gives 25.
						var percent = (int)(totalBytesRead / (double)response.ContentLength * 100);
						// Only reports changes, so 0% is never sent.
						if (percent != lastPercent) {
							lastPercent = percent;
							progressChanged(lastPercent);
						}
					}
				}
			}
		}
		private static async Task < WebResponse > GetResponseAsync(string url)
		{
			HttpWebRequest request  = WebRequest.Create(
				url
			) as HttpWebRequest;
			request.Date = DateTime.UtcNow;
			return await request.GetResponseAsync ();
		}
	}
}
