/*
 * Collects the parts of one server call and turns them into either a download URL or a signed POST
 * message. The parts are base URL, resource path, JSON-encoded parameters, files and streams.
 * Builder methods return the same instance for chaining, and adding a file or stream forces the
 * type to Post. GetHttpRequestMessageAsync builds the body and hashes it with MD5. It passes that
 * hash, the method, URL, session id and a timestamp to the Authorization header, and puts the same
 * timestamp in the Date header.
 */
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Core;

namespace WelreLio.Client
{
	/// <summary>
	/// Encapsulates all components of a request that we make against the server
	/// </summary>
	public class RemoteRequest
	{
		private readonly string baseUrl;
		private readonly string resource;
		private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
		private readonly List<Tuple<string, byte[], int>> files = new List<Tuple<string, byte[], int>>();
		private readonly Dictionary<string, Stream> streams = new Dictionary<string, Stream>();

		public Guid SessionId { get; set; }

		public RemoteRequestType RequestType { get; private set; }

		public string Url
		{
			get
			{
				// Slashes at the join are trimmed so one separates the parts. Example: base
				// "x/api/" and resource "/ServerLogic/IsAvailable" give
				// "x/api/ServerLogic/IsAvailable". For a Download, a string parameter q = "a" adds
				// "?q=%22a%22", because values are stored as JSON.
				var url = string.Join("/", baseUrl.TrimEnd('/'), resource.Trim('/'));

				if (RequestType == RemoteRequestType.Download)
				{
					if (parameters.Count > 0)
					{
						url += "?" + string.Join("&", parameters.Select(p => p.Key + "=" + WebUtility.UrlEncode(p.Value)));
					}
				}

				return url;
			}
		}

		public RemoteRequest(string baseUrl, string methodName, RemoteRequestType requestType)
		{
			this.baseUrl = baseUrl;
			resource = methodName;
			RequestType = requestType;
		}

		public RemoteRequest WithParameter(string key, object value)
		{
			// Setting the same key again replaces the earlier value.
			parameters[key] = JsonConvert.SerializeObject(value);
			return this;
		}

		/// <summary>
		/// For uploaded files, set the request to post
		/// </summary>
		public RemoteRequest WithFile(string fileName, byte[] buffer, int length)
		{
			RequestType = RemoteRequestType.Post;
			files.Add(new Tuple<string, byte[], int>(fileName, buffer, length));
			return this;
		}

		/// <summary>
		/// For uploaded files, set the request to post
		/// </summary>
		public RemoteRequest WithStream(string fileName, Stream stream)
		{
			RequestType = RemoteRequestType.Post;
			// Dictionary.Add throws if the same file name is added twice.
			streams.Add(fileName, stream);
			return this;
		}

		public async Task<HttpRequestMessage> GetHttpRequestMessageAsync(PlatformInfo platformInfo, bool continueOnCapturedContext)
		{
			var httpMethod = HttpMethod.Post;
			var request = new HttpRequestMessage(httpMethod, Url);

			request.Content = GetHttpContent();

			string md5String;
			// The body is read once to hash it, then rewound so HttpClient sends it from the
			// start; the hash is lowercase hex without dashes.
			var md5Stream = await request.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);

			using (var md5 = MD5.Create())
			{
				md5.ComputeHash(md5Stream);
				md5String = BitConverter.ToString(md5.Hash).ToLower().Replace("-", "");
			}

			md5Stream.Position = 0;

			var timestamp = DateTimeOffset.UtcNow;

			var encryptString = WelreLio.___xx_xxx_________xx_x__.RequestHeader.Create(platformInfo, httpMethod.ToString().ToUpper(), new Uri(Url), SessionId, timestamp, md5String);

			request.Headers.Date = timestamp;
			request.Headers.Authorization = new AuthenticationHeaderValue("TB1", encryptString);

			return request;
		}

		private HttpContent GetHttpContent()
		{
			if (RequestType == RemoteRequestType.Download)
			{
				//No content required
				return new StringContent("");
			}

			// Any file or stream makes the body multipart form data, with one part per parameter.
			// Otherwise the parameters go as a single JSON object, or an empty body is sent when
			// there are none.
			if (files.Count > 0 || streams.Count > 0)
			{
				var content = new MultipartFormDataContent();

				foreach (var keyValuePair in this.parameters)
				{
					content.Add(new StringContent(keyValuePair.Value), "\"" + keyValuePair.Key + "\"");
				}

				foreach (var file in files)
				{
					// Only the first length bytes of the buffer are sent.
					var content2 = new ByteArrayContent(file.Item2, 0, file.Item3);
					content2.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") {FileName = " " + file.Item1};
					content2.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
					content.Add(content2);
				}

				foreach (var keyValuePair in streams)
				{
					var content2 = new StreamContent(keyValuePair.Value);
					content2.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") {FileName = " " + keyValuePair.Key};
					content2.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
					content.Add(content2);
				}

				return content;
			}

			if (this.parameters.Count > 0)
			{
				return new StringContent(JsonConvert.SerializeObject(this.parameters));
			}

			return new StringContent("");
		}
	}
}
