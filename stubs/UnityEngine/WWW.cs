// Stand-in for the Unity engine's WWW: reads jar:file://<dataPath>!/assets/<path> from
// <dataPath>/StreamingAssets/<path> and completes at once.
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		private byte[] m_bytes;
		private string m_error;

		public WWW(string url)
		{
			string path = url;
			string jar = "jar:file://" + Application.dataPath + "!/assets/";
			if (path.StartsWith(jar))
			{
				path = Path.Combine(Application.dataPath, "StreamingAssets", path.Substring(jar.Length));
			}
			else if (path.StartsWith("file://"))
			{
				path = path.Substring("file://".Length);
			}
			try
			{
				m_bytes = File.ReadAllBytes(path);
			}
			catch (IOException e)
			{
				// Only IOException reaches error; an UnauthorizedAccessException is thrown from
				// here, while Unity reports failures through error.
				m_error = e.Message;
			}
		}

		public bool isDone { get { return true; } }

		public byte[] bytes { get { return m_bytes; } }

		public string error { get { return m_error; } }
	}
}
