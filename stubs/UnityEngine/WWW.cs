// Stand-in for Unity's WWW: real HTTP with HttpClient (GET, or a form POST when given a body).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		// Polling isDone waits this long at most for the answer, so a run does not depend on the network's speed.
		const int TimeoutMilliseconds = 5000;
		static readonly HttpClient s_client = new HttpClient();

		readonly System.Threading.Tasks.Task m_request;
		readonly string m_url;
		byte[] m_bytes = new byte[0];
		string m_error;
		Dictionary<string, string> m_headers = new Dictionary<string, string>();
		bool m_done;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			m_url = url;
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			}
			m_request = System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = await s_client.SendAsync(request))
					{
						m_bytes = await response.Content.ReadAsByteArrayAsync();
						var headers = new Dictionary<string, string>();
						headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
						foreach (var h in response.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						foreach (var h in response.Content.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						m_headers = headers;
						if ((int)response.StatusCode >= 400) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					m_error = e.Message;
				}
			});
		}

		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

		public string url { get { return m_url; } }

		public bool isDone
		{
			get
			{
				if (!m_done)
				{
					if (!m_request.Wait(TimeoutMilliseconds)) m_error = "Request timeout";
					m_done = true;
				}
				return true;
			}
		}

		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes : null; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(m_bytes) : null; } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? m_headers : null; } }
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public AssetBundle assetBundle { get { return isDone && m_error == null ? AssetBundle.FromJson(m_bytes) : null; } }

		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}
}
