// Stand-in for the Unity engine's art and sound assets and their players: nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public sealed class Sprite : Object
	{
		public Rect rect { get; internal set; }
		public Rect textureRect { get; internal set; }
		public Texture texture { get; internal set; }
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class Font : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
	}

	// Keeps the clip and the playing state; a clip plays until it is stopped or paused.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public struct AnimatorStateInfo
	{
		private readonly string m_Name;

		internal AnimatorStateInfo(string name, float normalizedTime) { m_Name = name; this.normalizedTime = normalizedTime; }

		public float normalizedTime { get; }
		public bool IsName(string name) { return name == m_Name; }
	}

	// There is no controller: each change of a parameter starts a new state, named "Parameter=value",
	// whose clip lasts one second of game time.
	public sealed class Animator : Behaviour
	{
		private const float ClipLength = 1f;

		[System.NonSerialized]
		private Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		private string m_State = "";
		private float m_StateStart;

		public void SetInteger(string name, int value)
		{
			int old;
			if (!m_Ints.TryGetValue(name, out old) || old != value)
			{
				m_Ints[name] = value;
				m_State = name + "=" + value;
				m_StateStart = Time.time;
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(m_State, (Time.time - m_StateStart) / ClipLength);
		}
	}
}
