// Stand-in for the Unity engine: WWW, a real HTTP GET sent to the host UNITY_WWW_HOST (default 127.0.0.1)
// with the URL's scheme, port, path and query kept.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		string body = "", failure;

		public WWW(string url)
		{
			Task.Run(async () =>
			{
				try
				{
					var uri = new UriBuilder(url) { Host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST") ?? "127.0.0.1" }.Uri;
					using (var response = await client.GetAsync(uri))
					{
						body = await response.Content.ReadAsStringAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e) { failure = e.InnerException?.Message ?? e.Message; }
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		public string text { get { return done ? body : ""; } }
		public string error { get { return done ? failure : null; } }

		// Like Unity: UTF-8 bytes, space as '+', reserved and non-printable bytes as lower-case %xx.
		public static string EscapeURL(string s)
		{
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				if (b == ' ') sb.Append('+');
				else if (b < 32 || b > 126 || "@&;:<>=?\"'/\\!#%+$,{}|^[]`".IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
				else sb.Append((char)b);
			}
			return sb.ToString();
		}
	}
}
