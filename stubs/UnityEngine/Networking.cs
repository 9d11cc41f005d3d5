// Stand-in for the Unity engine's UnityWebRequest: real HTTP through HttpClient. The hosts that the
// code names are sent to the base address in GAME_SERVER_BASE (the game server stand-in on this
// machine); with it unset a request fails instead of leaving the machine.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";

		/// <summary>
		/// Requests are abandoned after 30 seconds; Unity's timeout defaults to 0, which sets no
		/// limit.
		/// </summary>
		private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private readonly HttpRequestMessage m_Request;
		private AsyncOperation m_Operation;
		private string m_ContentType;

		public UnityWebRequest(string url, string method)
		{
			m_Request = new HttpRequestMessage(new HttpMethod(method), url);
		}

		public UploadHandler uploadHandler { get; set; }

		public DownloadHandler downloadHandler { get; set; }

		public string error { get; private set; }

		public long responseCode { get; private set; }

		public bool isDone
		{
			get { return m_Operation != null && m_Operation.isDone; }
		}

		public void SetRequestHeader(string name, string value)
		{
			if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
			{
				m_ContentType = value;
			}
			else
			{
				m_Request.Headers.TryAddWithoutValidation(name, value);
			}
		}

		// Runs the request to its end, so the simulated frames stay repeatable.
		public AsyncOperation Send()
		{
			m_Operation = new AsyncOperation();
			try
			{
				m_Request.RequestUri = Redirect(m_Request.RequestUri);
				if (uploadHandler != null)
				{
					m_Request.Content = new ByteArrayContent(uploadHandler.data);
					if (m_ContentType != null)
					{
						m_Request.Content.Headers.TryAddWithoutValidation("Content-Type", m_ContentType);
					}
				}
				// Unity lets the request finish over later frames, but here the call blocks until
				// the whole response is read, so isDone is already true when Send returns.
				using (HttpResponseMessage response = s_Client.Send(m_Request))
				{
					responseCode = (long)response.StatusCode;
					byte[] body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (downloadHandler != null)
					{
						downloadHandler.m_Data = body;
					}
					if (responseCode >= 400)
					{
						error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
				Debug.LogWarning("UnityWebRequest " + m_Request.RequestUri + ": " + e.Message);
			}
			m_Operation.m_Done = true;
			return m_Operation;
		}

		private static Uri Redirect(Uri uri)
		{
			if (uri.IsLoopback)
			{
				return uri;
			}
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_BASE");
			if (string.IsNullOrEmpty(server))
			{
				throw new InvalidOperationException("GAME_SERVER_BASE is not set; no request leaves this machine");
			}
			return new Uri(server.TrimEnd('/') + uri.PathAndQuery);
		}
	}

	public class UploadHandler
	{
		internal byte[] m_Data;

		public byte[] data
		{
			get { return m_Data; }
		}
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data)
		{
			m_Data = data;
		}
	}

	public class DownloadHandler
	{
		internal byte[] m_Data;

		public byte[] data
		{
			get { return m_Data; }
		}

		public string text
		{
			get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); }
		}
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}
}
