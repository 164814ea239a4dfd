// Stand-in for Unity's WWW: real HTTP with HttpClient (GET, or a form POST when given a body).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		// The first poll of isDone waits this long at most for the answer, so a run does not depend on the network's speed;
		// later polls only look. A request with no answer stays not done, as in Unity, which has no timeout of its own.
		const int FirstWaitMilliseconds = 2000;
		static readonly HttpClient s_client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

		class Answer
		{
			public byte[] bytes = new byte[0];
			public string error;
			public Dictionary<string, string> headers = new Dictionary<string, string>();
		}

		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		readonly System.Threading.Tasks.Task<Answer> m_request;
		Answer m_answer;
		bool m_polled;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			m_request = System.Threading.Tasks.Task.Run(() => Send(url, postData, m_cancel.Token));
		}

		static async System.Threading.Tasks.Task<Answer> Send(string url, byte[] postData, CancellationToken token)
		{
			var answer = new Answer();
			try
			{
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				}
				using (HttpResponseMessage response = await s_client.SendAsync(request, token))
				{
					answer.bytes = await response.Content.ReadAsByteArrayAsync(token);
					int status = (int)response.StatusCode;
					answer.headers["STATUS"] = "HTTP/" + response.Version + " " + status + " " + response.ReasonPhrase;
					foreach (var h in response.Headers) answer.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in response.Content.Headers) answer.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					if (status >= 400) answer.error = status + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				answer.error = e.Message;
			}
			return answer;
		}

		/// <summary>
		/// Ignores version and crc and always downloads, where Unity first looks in its own cache
		/// for that version of the file.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

		public bool isDone
		{
			get
			{
				if (m_answer == null && m_request.Wait(m_polled ? 0 : FirstWaitMilliseconds)) m_answer = m_request.Result;
				m_polled = true;
				return m_answer != null;
			}
		}

		/// <summary>
		/// Gives only 0 or 1 here, where Unity reports the fraction received so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_answer.error : null; } }
		public byte[] bytes { get { return isDone ? m_answer.bytes : null; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(m_answer.bytes) : null; } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? m_answer.headers : null; } }
		/// <summary>
		/// Always gives a new blank 2x2 texture whatever was downloaded, where Unity decodes the
		/// downloaded image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public AssetBundle assetBundle { get { return isDone && m_answer.error == null ? AssetBundle.FromJson(m_answer.bytes) : null; } }

		public void Dispose() { m_cancel.Cancel(); }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}
}
